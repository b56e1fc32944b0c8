using System;
using System.Reflection;

namespace LANBEREX.Infrastructure.Library
{
    /// <summary>
    /// Sets a property of an object by its name (a property the object lacks raises
    /// MissingMemberException); finds the most specific declaration of a property.
    /// </summary>
    public static class ReflectionExtensions
    {
        public static void SetProperty(this object target, string propertyName, object value)
        {
            SetProperty(target, propertyName, BindingFlags.Public | BindingFlags.Instance, value);
        }

        public static void SetProperty(this object target, string propertyName, BindingFlags bindingFlags, object value)
        {
            PropertyInfo property = target.GetType().GetProperty(propertyName, bindingFlags);
            if (property == null || !property.CanWrite)
            {
                throw new MissingMemberException(target.GetType().FullName, propertyName);
            }
            property.SetValue(target, value, null);
        }

        /// <summary>
        /// The public instance property of that name declared nearest the type itself: a derived
        /// class that redeclares it (with a narrower type) hides its base's, which GetProperty
        /// would find ambiguous. Null when no class of the type's chain declares it.
        /// </summary>
        public static PropertyInfo GetMostSpecificProperty(this Type type, string propertyName)
        {
            for (Type declaring = type; declaring != null; declaring = declaring.BaseType)
            {
                PropertyInfo property = declaring.GetProperty(propertyName, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
                if (property != null)
                {
                    return property;
                }
            }
            return null;
        }
    }
}

using System;
using System.Reflection;

namespace LANBEREX.Infrastructure.Library
{
    /// <summary>
    /// Sets a property of an object by its name; a property the object lacks raises MissingMemberException.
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
    }
}

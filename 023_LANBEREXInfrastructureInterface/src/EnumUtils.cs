using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace LANBEREX.Infrastructure.Interface
{
    /// <summary>
    /// Utility class for enums
    /// </summary>
    public static class EnumUtils
    {
        /// <summary>
        /// Retrieve the description on the enum, e.g.
        /// [EnumInfo("Bright Pink")]
        /// BrightPink = 2,
        /// Then when you pass in the enum, it will retrieve the description
        /// </summary>
        /// <param name="constValue">The constant value</param>
        /// <returns>A string representing the friendly name</returns>
        public static string GetDescription<TEnum>(string constValue)
        {
            // Maps each public static field's value to its field; the cast needs every such field
            // to hold a string, and duplicate values make ToDictionary throw.
            var targets = typeof(TEnum).GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.FlattenHierarchy).ToDictionary(fi => (string)fi.GetValue(typeof(TEnum)), fi => fi);
            FieldInfo fieldInfo = null;

            // ContainsKey throws when constValue is null.
            if (targets.ContainsKey(constValue))
            {
                fieldInfo = targets[constValue];
            }

            if (fieldInfo == null)
            {
                // The parameter name reported here does not match constValue.
                throw new ArgumentException(string.Format("Cannot find an enumeration value matching the given name '{0}'", constValue), "constName");
            }

            return GetDescription(fieldInfo);
        }

        /// <summary>
        /// Retrieve the description on the enum, e.g.
        /// [EnumInfo("Bright Pink")]
        /// BrightPink = 2,
        /// Then when you pass in the enum, it will retrieve the description
        /// </summary>
        /// <typeparam name="TEnum">The Enumeration type</typeparam>
        /// <param name="value">The enumeration value</param>
        /// <returns>A string representing the friendly name</returns>
        public static string GetDescription<TEnum>(this TEnum value)
        {
            return GetDescription(typeof(TEnum), value);
        }

        /// <summary>
        /// Retrieve the description on the enum, e.g.
        /// [EnumInfo("Bright Pink")]
        /// BrightPink = 2,
        /// Then when you pass in the enum, it will retrieve the description
        /// </summary>
        /// <param name="TEnum">The enumeration type</param>
        /// <param name="value">The enumeration value</param>
        /// <returns>A string representing the friendly name</returns>
        public static string GetDescription(Type TEnum, object value)
        {
            if (value == null)
            {
                throw new ArgumentNullException("value");
            }

            // Get the field name for the enum value
            string name = Enum.GetName(TEnum, value);
            if (string.IsNullOrEmpty(name))
            {
                return null;
            }

            return GetDescription(TEnum.GetField(name));
        }

        public static string GetDisplayName<TEnum>(this string constValue)
        {
            // Same lookup as GetDescription<TEnum>(string); the same string-only and unique-value
            // rules apply.
            var targets = typeof(TEnum).GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.FlattenHierarchy).ToDictionary(fi => (string)fi.GetValue(typeof(TEnum)), fi => fi);
            FieldInfo fieldInfo = null;

            if (targets.ContainsKey(constValue))
            {
                fieldInfo = targets[constValue];
            }

            if (fieldInfo == null)
            {
                throw new ArgumentException(string.Format("Cannot find an enumeration value matching the given name '{0}'", constValue), "constValue");
            }

            return GetDisplayName(fieldInfo);
        }

        public static string GetDisplayName<TEnum>(this TEnum value)
        {
            return GetDisplayName(typeof(TEnum), value);
        }

        public static string GetDisplayName(Type TEnum, object value)
        {
            if (value == null)
            {
                throw new ArgumentNullException("value");
            }

            // Get the field name for the enum value
            string name = Enum.GetName(TEnum, value);
            if (string.IsNullOrEmpty(name))
            {
                return null;
            }

            return GetDisplayName(TEnum.GetField(name));
        }


        /// <summary>
        /// Works for real enums and for classes of string constants, yielding one descriptor per
        /// member in declaration order.
        /// </summary>
        public static IList<TDescriptor> ToBindingList<TEnum, TDescriptor>() where TDescriptor : EnumInfo, new()
        {
            IList<TDescriptor> ret = new List<TDescriptor>();

            if (typeof(TEnum).IsSubclassOf(typeof(Enum)))
            {
                string[] names = Enum.GetNames(typeof(TEnum));
                // GetNames and GetValues are both ordered by value, so index i pairs each name
                // with its value.
                object[] values = Enum.GetValues(typeof(TEnum)).OfType<object>().ToArray();
                for (int i = 0; i < names.Length; i++)
                {
                    ret.Add(new TDescriptor()
                        {
                            Name = names[i],
                            DisplayName = GetDisplayName<TEnum>((TEnum)values[i]),
                            InternalValue = values[i],
                            Description = GetDescription<TEnum>((TEnum)values[i])
                        });
                }
            }
            else
            {
                // use reflection to get constant values since it isn't a standard vanilla Enumeration
                FieldInfo[] values = typeof(TEnum).GetFields(BindingFlags.Static | BindingFlags.Public);
                string[] names = values.Where(fi => fi.IsLiteral).Select(fi => fi.Name).ToArray();
                // Same IsLiteral filter as names, so both arrays stay index-aligned;
                // GetValue(null) works because the fields are static.
                string[] rawValues = values.Where(fi => fi.IsLiteral).Select(fi => fi.GetValue(null).ToString()).ToArray();

                for (int i = 0; i < names.Length; i++)
                {
                    ret.Add(new TDescriptor()
                    {
                        Name = names[i],
                        DisplayName = GetDisplayName<TEnum>(rawValues[i]),
                        InternalValue = rawValues[i],
                        Description = GetDescription<TEnum>(rawValues[i])
                    });
                }
            }

            return ret;
        }

        /// <summary>
        /// Throws unless enumType is an enum; entries follow GetValues order, one per declared
        /// member.
        /// </summary>
        public static IList<string> GetDisplayNames(Type enumType)
        {
            if (!enumType.IsSubclassOf(typeof(Enum)))
            {
                throw new ArgumentException("TEnum must be an enumeration", "TEnum");
            }

            IList<string> ret = new List<string>();

            object[] values = Enum.GetValues(enumType).OfType<object>().ToArray();
            for (int i = 0; i < values.Length; i++)
            {
                ret.Add(GetDisplayName(enumType, values[i]));
            }

            return ret;
        }

        public static IList<string> GetDescriptions(Type enumType)
        {
            if (!enumType.IsSubclassOf(typeof(Enum)))
            {
                throw new ArgumentException("TEnum must be an enumeration", "TEnum");
            }

            IList<string> ret = new List<string>();

            object[] values = Enum.GetValues(enumType).OfType<object>().ToArray();
            for (int i = 0; i < values.Length; i++)
            {
                ret.Add(GetDescription(enumType, values[i]));
            }

            return ret;
        }

        #region Private helpers

        private static string GetDisplayName(FieldInfo fieldInfo)
        {

            // With no attribute, the field name itself is the display name.
            string display = fieldInfo.Name;

            // Retrieve the attribute 
            var nameAttributes = (EnumInfoAttribute[])fieldInfo.GetCustomAttributes(typeof(EnumInfoAttribute), false);

            if (nameAttributes != null && nameAttributes.Length > 0)
            {
                display = nameAttributes[0].DisplayName;

                try
                {
                    // Check to see if a localized resource is available.
                    var displayKey = nameAttributes[0].DisplayNameKey;
                    if (!string.IsNullOrEmpty(displayKey))
                    {
                        var items = displayKey.Split(new string[] { "::" }, StringSplitOptions.None);
                        if (items.Length == 2)
                        {
                            // Turn the path of the Resource property into a PropertyInfo object that can be read
                            var pathToResourceProperty = items[1].Split('.');
                            if (pathToResourceProperty.Length >= 2)
                            {
                                var propertyName = pathToResourceProperty.Last();
                                var typeName = string.Join(".", pathToResourceProperty.Take(pathToResourceProperty.Length - 1).ToArray());
                                // Type.GetType returns null when the type cannot be resolved, and
                                // the dereference then throws into the catch below, which leaves
                                // the attribute's DisplayName in place.
                                var propertyInfo = Type.GetType(string.Format("{0}.{1}, {0}", items[0], typeName)).GetProperty(propertyName, BindingFlags.Public | BindingFlags.Static);
                                // A resolved type without that static property gives null, not the
                                // attribute's DisplayName.
                                display = (propertyInfo == null ? null : (string)propertyInfo.GetValue(null, null));
                            }
                        }
                    }
                }
                catch
                {
                    // Error getting localized resource, so just use the display name instead without doing anything else.
                }
            }

            return display;
        }

        private static string GetDescription(FieldInfo fieldInfo)
        {
            string description = fieldInfo.Name;

            // Retrieve the attribute 
            var descriptionAttributes = (EnumInfoAttribute[])fieldInfo.GetCustomAttributes(typeof(EnumInfoAttribute), false);


            if (descriptionAttributes != null && descriptionAttributes.Length > 0)
            {
                // Fallback order: attribute Description, then the (possibly localized) display
                // name, then the field name.
                description = string.IsNullOrEmpty(descriptionAttributes[0].Description) ? GetDisplayName(fieldInfo) : descriptionAttributes[0].Description;
            }

            return description;
        }

        #endregion
    }
}

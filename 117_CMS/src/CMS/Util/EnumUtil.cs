using System;
using System.ComponentModel;
using System.Globalization;
using System.Collections.Generic;

namespace CMS.Util
{
	/// <summary>
	/// Util class taht allows for extension of the enum having a description with the value.
	/// </summary>
	public static class EnumUtil 
	{
		/// <summary>
		/// Gets thedescription attached to the enum.
		/// </summary>
		/// <param name="value">the enum to lookup description for.</param>
		/// <returns>the description of the enum.</returns>
		public static string GetDescription(this Enum value)
		{
			System.Reflection.FieldInfo fi = value.GetType().GetField(value.ToString());
			// Combined flag values such as "A, B" have no matching field, so the plain ToString
			// text is returned.
			if (fi == null)
			{
				return value.ToString();
			}
            
            DescriptionAttribute[] attributes = (DescriptionAttribute[])(fi.GetCustomAttributes(typeof(DescriptionAttribute), false));
			return attributes.Length > 0 ? attributes[0].Description : value.ToString();
		}


        /// <summary>
        /// Gets an enum of the Enum Type by the description text.
        /// </summary>
        /// <param name="description">the description.</param>
        /// <param name="enumType">the enum type.</param>
        /// <returns>the parsed enum.</returns>
        /// <exception cref="CMS.Business.Exceptions.CMSException">thrown when the description / type relationship is not found.</exception>
        public static Enum GetEnum(this string description, Type enumType)
        {
            System.Reflection.FieldInfo[] fields = enumType.GetFields();

            foreach (var fi in fields)
            {
                DescriptionAttribute[] attributes = (DescriptionAttribute[])(fi.GetCustomAttributes(typeof(DescriptionAttribute), false));
                // The description match ignores case and uses the first DescriptionAttribute of
                // each field. Fields without a description never match.
                if (attributes.Length > 0 && string.Compare(description, attributes[0].Description, true) == 0)
                {
                    return Enum.Parse(enumType, fi.Name) as Enum;
                }
            }
            
            // Throws rather than returning a default when no description matches.
            throw new Business.Exceptions.CMSException(string.Format("Failed to resolve enum '{0}' for type {1}", description, enumType));
        }
        
        /// <summary>
        /// Get all selected items from an enum.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="value"></param>
        /// <returns></returns>
        public static IEnumerable<T> GetAllSelectedItems<T>(Enum value)
        {
            int valueAsInt = Convert.ToInt32(value, CultureInfo.InvariantCulture);

            foreach (object item in Enum.GetValues(typeof(T)))
            {
                int itemAsInt = Convert.ToInt32(item, CultureInfo.InvariantCulture);

                // A member counts as selected when all its bits are set in value. A zero-valued
                // member always matches, since x & 0 == 0. For value 5, members 1 and 4 match but
                // 2 does not.
                if (itemAsInt == (valueAsInt & itemAsInt))
                {
                    yield return (T)item;
                }
            }
        }
    }
}

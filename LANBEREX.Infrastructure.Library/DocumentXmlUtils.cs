using System;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Xml;

namespace LANBEREX.Infrastructure.Library
{
    /// <summary>
    /// Writes business entities as the XML that documents are merged from: each simple value of
    /// an entity becomes an attribute of its element.
    /// </summary>
    public static class DocumentXmlUtils
    {
        /// <summary>
        /// Writes the public readable properties of simple type (text, numbers, dates, flags,
        /// enums, identifiers) as attributes of the open element; properties without a value are
        /// left out.
        /// </summary>
        public static void WriteAttributes(XmlWriter writer, object source)
        {
            foreach (var property in source.GetType().GetProperties().Where(p => p.CanRead && p.GetIndexParameters().Length == 0))
            {
                Type type = Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType;
                if (!(type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(decimal) || type == typeof(DateTime) || type == typeof(Guid)))
                    continue;
                object value = property.GetValue(source, null);
                if (value == null)
                    continue;
                writer.WriteAttributeString(NormElemName(property.Name), value is DateTime ? XmlConvert.ToString((DateTime)value, XmlDateTimeSerializationMode.RoundtripKind) : Convert.ToString(value, CultureInfo.InvariantCulture));
            }
        }

        /// <summary>
        /// A valid XML name made from a display name: letters, digits, '_', '-' and '.' are kept,
        /// anything else is dropped, and a name that would not start with a letter gets a leading '_'.
        /// </summary>
        public static string NormElemName(string name)
        {
            var result = new StringBuilder();
            foreach (char c in name ?? string.Empty)
            {
                if (char.IsLetterOrDigit(c) || c == '_' || c == '-' || c == '.')
                    result.Append(c);
            }
            if (result.Length == 0 || !(char.IsLetter(result[0]) || result[0] == '_'))
                result.Insert(0, '_');
            return result.ToString();
        }
    }
}

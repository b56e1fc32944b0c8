/*
 * Describes an extra grid column: type, caption, name, display format, tag and default visibility,
 * plus a FieldID that the constructor sets to a new GUID string for each instance.
 */
using System;

namespace LANBEREX.SmartClient.Infrastructure.Interface.UI
{
    public class ExtensionColumnInfo
    {
        public ExtensionColumnInfo()
        {
            this.FieldID = Guid.NewGuid().ToString();
        }

        public string FieldID { get; private set; }
        public Type DataType { get; set; }
        public string Caption { get; set; }
        public string Name { get; set; }
        public string DisplayFormat { get; set; }
        public object Tag { get; set; }
        public bool DefaultVisible { get; set; }
    }
}

/*
 * Serializable text style for a grid row: three font flags plus a fore colour and a back colour.
 */
using System.Drawing;
using System.Runtime.Serialization;
using LANBEREX.Infrastructure.Interface;

namespace LANBEREX.SmartClient.Accounting.Configurations
{
    [DataContract]
    public class RowStyleSet
    {
        [DataMember]
        public bool Bold { get; set; }

        [DataMember]
        public bool Italic { get; set; }

        [DataMember]
        public bool Underline { get; set; }

        [DataMember]
        public Color Color { get; set; }

        [DataMember]
        public Color BackColor { get; set; }

        public FontStyle GetFontStyle()
        {
            // Each flag adds its own FontStyle bit. Bold and Underline give Bold|Underline, and no
            // flags give 0, which is FontStyle.Regular.
            return (Bold ? FontStyle.Bold : 0)|(Italic ? FontStyle.Italic : 0)|(Underline ? FontStyle.Underline : 0);
        }
    }
}

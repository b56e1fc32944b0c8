/*
 * Lists page-number positions with fixed values 0 to 4, each carrying a readable label in its
 * Description attribute for display.
 */
using CMS.Business.Util;
using System.ComponentModel;

namespace CMS.Business.Doc.Booklet
{
    public enum BookletPageNumberLocations
    {
        [Description("Bottom Middle")]
        BottomMiddle = 0,
        [Description("Bottom Right")]
        BottomRight = 1,
        [Description("Upper Right")]
        UpperRight = 2,
        [Description("Sides Right")]
        SidesRight = 3,
        [Description("Upper Middle")]
        UpperMiddle = 4,
    }
}

/*
 * Sorts an age into four day ranges, the last open-ended, each labelled for display through the
 * standard Description attribute.
 */
using System.ComponentModel;

namespace LANBEREX.SmartClient.Accounting.Constants
{
    public enum AgeOfMatter
    {
        [Description("0 to 29 days")]
        ZeroToTwentyNineDays,
        [Description("30 to 59 days")]
        ThirtyToFiftyNineDays,
        [Description("60 to 89 days")]
        SixtyToEigtyNineDays,
        [Description("90 days and older")]
        NinetyDaysAndOlder
    }
}

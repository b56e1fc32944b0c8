/*
 * Enumerates whole-hour spans from one to twenty-three, each member's integer value equal to its
 * hour count, with a Description label such as "5 hours" for display.
 */
using System.ComponentModel;

namespace CMS.Ui.Diary.Sync
{
    /// <summary>
    /// No member has value zero, so an unset HourEnum holds 0, which matches no named hour; casting
    /// the int 5 yields FiveHours directly.
    /// </summary>
    public enum HourEnum
    {
        [Description("1 hour")]
        OneHour = 1,

        [Description("2 hours")]
        TwoHours = 2,

        [Description("3 hours")]
        ThreeHours = 3,

        [Description("4 hours")]
        FourHours = 4,

        [Description("5 hours")]
        FiveHours = 5,

        [Description("6 hours")]
        SixHours = 6,

        [Description("7 hours")]
        SevenHours = 7,

        [Description("8 hours")]
        EightHours = 8,

        [Description("9 hours")]
        NineHours = 9,

        [Description("10 hours")]
        TenHours = 10,

        [Description("11 hours")]
        ElevenHours = 11,

        [Description("12 hours")]
        TwelveHours = 12,

        [Description("13 hours")]
        ThirteenHours = 13,

        [Description("14 hours")]
        FourteenHours = 14,

        [Description("15 hours")]
        FifteenHours = 15,

        [Description("16 hours")]
        SixteenHours = 16,

        [Description("17 hours")]
        SeventeenHours = 17,

        [Description("18 hours")]
        EightteenHours = 18,

        [Description("19 hours")]
        NineteenHours = 19,

        [Description("20 hours")]
        TwentyHours = 20,

        [Description("21 hours")]
        TwentyoneHours = 21,

        [Description("22 hours")]
        TwentytwoHours = 22,

        /// <summary>
        /// The list stops at 23, so a full 24-hour span has no member here.
        /// </summary>
        [Description("23 hours")]
        TwentythreeHours = 23
    }
}

using LANBEREX.Infrastructure.Interface;

namespace LANBEREX.SmartClient.Accounting.Constants
{
    /// <summary>
    /// Indicates how old the date of an invoice is.
    /// Provides a number of days range. 
    /// </summary>
    public enum AgeOfInvoice
    {
        /// <summary>
        /// Ranges are whole days and do not overlap. Day 90 and beyond all fall into Over90.
        /// </summary>
        [EnumInfo("0 to 29 days")]
        Between0And29 = 0, 

        [EnumInfo("30 to 59 days")]
        Between30And59 = 1, 

        [EnumInfo("60 to 89 days")]
        Between60And89 = 2,

        [EnumInfo("90 days and older")]
        Over90 = 3
    }
}

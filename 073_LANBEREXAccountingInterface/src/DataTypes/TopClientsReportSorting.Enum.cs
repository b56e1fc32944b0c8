using LANBEREX.Infrastructure.Interface;

namespace LANBEREX.Accounting.Interface.DataTypes
{
    /// <summary>
    /// The way to sorting in a top clients report.
    /// </summary>
    public enum TopClientsReportSorting
    {

        /// <summary>
        /// Sort by fees billed.
        /// </summary>
        [EnumInfo("Fees Billed")]
        FeesBilled,

        /// <summary>
        /// Sort by chargeable value.
        /// </summary>
        [EnumInfo("Chargeable Value")]
        ChargeableValue,

        /// <summary>
        /// Sort by fees collected.
        /// </summary>
        [EnumInfo("Fees Collected")]
        FeesCollected,

        /// <summary>
        /// Sort by debtor outstanding.
        /// </summary>
        [EnumInfo("Debtor Outstanding")]
        DebtorOutstanding
    }
}

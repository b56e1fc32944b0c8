using LANBEREX.Infrastructure.Interface;

namespace LANBEREX.Accounting.Interface.Constants
{

    /// <summary>
    /// Represents the adjustment type available for a reconciliation.
    /// </summary>
    public enum ReconciliationAdjustmentType
    {

        /// <summary>
        /// Unallocated debit/credit.
        /// </summary>
        [EnumInfo("Unallocated")]
        Unallocated = 0,

        /// <summary>
        /// General ledger adjustment; its value 1 follows Unallocated as 0, and stored values
        /// should not be renumbered.
        /// </summary>
        [EnumInfo("General Ledger")]
        GeneralLedger = 1
    }
}

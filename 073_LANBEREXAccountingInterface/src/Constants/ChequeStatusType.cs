using LANBEREX.Infrastructure.Interface;

namespace LANBEREX.Accounting.Interface.Constants
{
    /// <summary>
    /// Represents the status of a cheque.
    /// </summary>
    public enum ChequeStatusType
    {
        /// <summary>
        /// The cheque has been created and is waiting to be printed and issued.
        /// </summary>
        [EnumInfo("Requested")] Requested = 0,

        /// <summary>
        /// The cheque has been printed and issued.
        /// </summary>
        [EnumInfo("Issued")] Issued = 1,

        /// <summary>
        /// The cheque has not been deposited.
        /// </summary>
        [EnumInfo("Undeposited")] Undeposited = 2,

        /// <summary>
        /// The cheque has been banked.
        /// </summary>
        [EnumInfo("Banked")] Banked = 3,

        // The names another version's callers use.
        Prepare = Requested,
        ChequePrepared = Requested,
        ChequeIssued = Issued,
        Printed = Issued,
        NotSent = Requested,
        AutoPrinting = Requested,
        Confirmed = Issued
    }
}

using LANBEREX.Infrastructure.Interface;

namespace LANBEREX.Accounting.Interface.Constants
{

    /// <summary>
    /// Represent the state of a EFT payment. When a payment has not been processed, its status is 'Requested', once it has been processed, its status is 'Processed'.
    /// </summary>
    public enum EftProcessStatus
    {

        /// <summary>
        /// EFT Payment Requested.
        /// </summary>
        [EnumInfo("Requested")]
        Requested,

        /// <summary>
        /// EFT Payment Processed.
        /// </summary>
        [EnumInfo("Processed")]
        Processed,

        // The names another version's callers use: a requested payment is received for processing.
        Received = Requested,
        EftProcessNotProcessed = Requested,
        EftProcessExported = Processed,
        AutoExporting = Requested,
        Confirmed = Processed
    }
}

using LANBEREX.Accounting.Interface.Constants;

namespace LANBEREX.Infrastructure.Domain
{
    /// <summary>
    /// The invoice statuses that Invoice.UpdateStatus reads and sets, under the values of
    /// InvoiceStatusType where that enum has the same status.
    /// </summary>
    public enum InvoiceStatuses : short
    {
        Draft = (short)InvoiceStatusType.Draft,
        Sent = (short)InvoiceStatusType.Issued,
        Paid = (short)InvoiceStatusType.Closed,
        Voided = (short)InvoiceStatusType.Cancelled,
        /// <summary>
        /// An invoice voided because it was split into other invoices.
        /// </summary>
        SplitVoided = 6
    }
}

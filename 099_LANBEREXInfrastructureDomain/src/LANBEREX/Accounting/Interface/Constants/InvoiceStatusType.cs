using System;
using LANBEREX.Infrastructure.Interface;
// ReSharper disable RedundantNameQualifier

namespace LANBEREX.Accounting.Interface.Constants
{
    /// <summary>
    /// Represents the different types of invoice status in the system.
    /// </summary>
    public enum InvoiceStatusType
    {
        [EnumInfo("Draft")]
        Draft = 0,

        [EnumInfo("Issued")]
        Issued = 1,

        /// <summary>
        /// Kept so stored value 2 still maps; new code should use Issued.
        /// </summary>
        [EnumInfo("Partially Paid")]
        [Obsolete("Partially Paid is not used (replaced by Issued)")]
        PartiallyPaid = 2,

        /// <summary>
        /// Value 2 stays reserved by PartiallyPaid, so new statuses must not reuse it.
        /// </summary>
        [EnumInfo("Closed")]
        Closed = 3,

        [EnumInfo("Cancelled")]
        Cancelled = 4,

        /// <summary>
        /// Invoice is waiting for approval before being advanced to DraftInvoice status.
        /// Not found in database
        /// </summary>
        [EnumInfo("Pending Approval")]
        PendingApproval = 5,

        // 6 is the stored status InvoiceStatuses.SplitVoided, so the members below start at 7.

        /// <summary>
        /// Approved through the approval stream (InvoiceListView's action rules).
        /// </summary>
        [EnumInfo("Approved")]
        Approved = 7,

        /// <summary>
        /// Rejected in the approval stream (InvoiceListView's action rules).
        /// </summary>
        [EnumInfo("Rejected")]
        Rejected = 8,

        /// <summary>
        /// Finalised but not yet issued (InvoiceListViewPresenter.CancelInvoice cancels it without a reason; the invoice adjustment sets it when its finalise box is ticked).
        /// </summary>
        [EnumInfo("Finalised")]
        Finalised = 9,

        /// <summary>
        /// Issued and past its due date (InvoiceListViewPresenter.CancelInvoice asks for a reason).
        /// </summary>
        [EnumInfo("Overdue")]
        Overdue = 10,

        /// <summary>
        /// Replaced by a later invoice (InvoiceNotificationUIController dismisses its notification a day on).
        /// </summary>
        [EnumInfo("Superceded")]
        Superceded = 11,

        /// <summary>
        /// Reversed (InvoiceNotificationUIController dismisses its notification a day on).
        /// </summary>
        [EnumInfo("Reversed")]
        Reversed = 12
    }
}

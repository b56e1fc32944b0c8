using LANBEREX.Accounting.Interface.Constants;

namespace LANBEREX.Infrastructure.Domain
{
    /// <summary>
    /// The payment statuses of a disbursement set that DisbursementSet.UpdateStatus reads and sets,
    /// under the values of PaymentStatusType where that enum has the same status.
    /// </summary>
    public enum DisbursementPaymentStatus : short
    {
        Outstanding = (short)PaymentStatusType.Unpaid,
        /// <summary>
        /// Payment has been promised (the value PaymentStatusType leaves unused).
        /// </summary>
        Promised = 2,
        PaidInFull = (short)PaymentStatusType.Paid,
        Paid = PaidInFull,
        Writeoff = 5
    }
}

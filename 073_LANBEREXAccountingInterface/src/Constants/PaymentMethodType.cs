using LANBEREX.Infrastructure.Interface;

namespace LANBEREX.Accounting.Interface.Constants
{

    /// <summary>
    /// Represents the method of payment type.
    /// </summary>
    public enum PaymentMethodType
    {

        /// <summary>
        /// General payment method.
        /// </summary>
        [EnumInfo("General")]
        General,

        /// <summary>
        /// Cheque Payment.
        /// </summary>
        [EnumInfo("Cheque")]
        ChequePayment,

        /// <summary>
        /// EFT Payment.
        /// </summary>
        [EnumInfo("EFT")]
        EFTPayment,

        /// <summary>
        /// Credit card payment.
        /// </summary>
        [EnumInfo("Credit Card")]
        CreditCard,

        /// <summary>
        /// Cash.
        /// </summary>
        [EnumInfo("Cash")]
        CashPayment,

        /// <summary>
        /// Direct deposit.
        /// </summary>
        [EnumInfo("Direct Deposit")]
        DirectDeposit,

        /// <summary>
        /// Other payment.
        /// </summary>
        [EnumInfo("Other")]
        OtherPayment,

        /// <summary>
        /// IFT payment.
        /// </summary>
        [EnumInfo("IFT")]
        IFTPayment,

        // the methods 107's statutory transfer offers
        [EnumInfo("Payment In Trust")]
        PaymentInTrust,

        [EnumInfo("Refund")]
        Refund,

        // 107's lodgement editor offers a bank draft beside a cheque
        [EnumInfo("Draft")]
        Draft,

        // 107's journal configuration posts a closing entry as a journal, no payment
        [EnumInfo("Journal")]
        Journal
    }
}

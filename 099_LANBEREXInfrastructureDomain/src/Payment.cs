/*
 * Stores one payment as a data-contract entity: an amount, status codes and groups of optional
 * fields for each way of paying. The groups cover bank transfer, card, cheque, cash and foreign
 * transfer, and every instance carries all of them whatever PaymentMethodID is. Navigation
 * properties link the payment to its account, its payment method and the records that reference
 * it. None of those properties is a DataMember, so they stay out of the serialized contract.
 * Initialise creates four of the link sets, on construction and again before deserialization.
 */
#pragma warning disable 1591

namespace LANBEREX.Infrastructure.Domain
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using System.Runtime.Serialization;
    using LANBEREX.Infrastructure.Interface;
	
	[DataContract]
    public class Payment : EntityBase, IFiresValidationEvent
    {
        [DataMember]
        public long PaymentID { get; set; }
        [DataMember]
        public long PaymentMethodID { get; set; }
        /// <summary>
        /// AccountID is nullable, so a payment can exist without an account.
        /// </summary>
        [DataMember]
        public Nullable<long> AccountID { get; set; }
        [DataMember]
        public short PaymentStatus { get; set; }
        [DataMember]
        public short ReceiptStatus { get; set; }
        [DataMember]
        public string Memo { get; set; }
        [DataMember]
        public decimal Amount { get; set; }
        [DataMember]
        public System.DateTime CreatedOn { get; set; }
        [DataMember]
        public string CreatedBy { get; set; }
        [DataMember]
        public System.DateTime LastUpdatedOn { get; set; }
        [DataMember]
        public string LastUpdatedBy { get; set; }
        [DataMember]
        public byte[] Timestamp { get; set; }
        /// <summary>
        /// BSB, EFT and account fields are plain strings and are not checked against each other or
        /// against the payment method here.
        /// </summary>
        [DataMember]
        public string BSBCode { get; set; }
        [DataMember]
        public string EFTReference { get; set; }
        [DataMember]
        public string EFTNumber { get; set; }
        [DataMember]
        public string EFTBankReference { get; set; }
        [DataMember]
        public string AccountNumber { get; set; }
        [DataMember]
        public string AccountName { get; set; }
        /// <summary>
        /// Card number, type, name and expiry are kept as given and are serialized with the rest of
        /// the contract.
        /// </summary>
        [DataMember]
        public string CreditCardNumber { get; set; }
        [DataMember]
        public string CreditCardType { get; set; }
        [DataMember]
        public Nullable<System.DateTime> CreditCardExpiry { get; set; }
        [DataMember]
        public string CreditCardName { get; set; }
        /// <summary>
        /// The cheque fields, from ChequeNumber through ClearanceDate, are mostly nullable and may
        /// stay empty for other payment methods.
        /// </summary>
        [DataMember]
        public string ChequeNumber { get; set; }
        [DataMember]
        public string BankBranch { get; set; }
        [DataMember]
        public string Drawer { get; set; }
        [DataMember]
        public string Payee { get; set; }
        [DataMember]
        public string Institution { get; set; }
        [DataMember]
        public Nullable<short> ChequeType { get; set; }
        [DataMember]
        public Nullable<System.DateTime> IssueDate { get; set; }
        [DataMember]
        public Nullable<int> DaysToClear { get; set; }
        [DataMember]
        public Nullable<short> ChequeStatus { get; set; }
        [DataMember]
        public Nullable<System.DateTime> ClearanceDate { get; set; }
        [DataMember]
        public string RequesterName { get; set; }
        /// <summary>
        /// CashNotes and CashCoins are separate nullable decimals. Nothing here requires them to
        /// add up to Amount.
        /// </summary>
        [DataMember]
        public Nullable<decimal> CashNotes { get; set; }
        [DataMember]
        public Nullable<decimal> CashCoins { get; set; }
        [DataMember]
        public Nullable<short> EftProcessStatus { get; set; }
        [DataMember]
        public System.Guid UniqueID { get; set; }
        /// <summary>
        /// Foreign transfer details sit beside Amount. ForeignAmount and ExchangeRate are stored,
        /// not derived from each other.
        /// </summary>
        [DataMember]
        public string ForeignBank { get; set; }
        [DataMember]
        public string ForeignCurrency { get; set; }
        [DataMember]
        public string ForeignCountry { get; set; }
        [DataMember]
        public string IFTReference { get; set; }
        [DataMember]
        public Nullable<decimal> ForeignAmount { get; set; }
        [DataMember]
        public Nullable<decimal> ExchangeRate { get; set; }
        [DataMember]
        public string SWIFTCode { get; set; }
        [DataMember]
        public string EFTPurposeCode { get; set; }
        // Navigation properties
        public virtual Account Account { get; set; }
        public virtual ObservableSet<ChequeRequisition> ChequeRequisitions { get; set; }
        public virtual ObservableSet<DepositSlipPayment> DepositSlipPayments { get; set; }
        public virtual PaymentMethod PaymentMethod { get; set; }
        public virtual ObservableSet<PaymentSlipPayment> PaymentSlipPayments { get; set; }
        public virtual ObservableSet<Transaction> Transactions { get; set; }
        public virtual ObservableSet<Lodgement> Lodgements { get; set; }

        /// <summary>
        /// The suppression covers Initialise assigning virtual navigation sets from the
        /// constructor.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public Payment() {
            this.Initialise();
        }

        /// <summary>
        /// Runs Initialise because data contract deserialization does not call the constructor.
        /// </summary>
        [OnDeserializing]
        void OnDeserializing(StreamingContext sc) {
            this.Initialise();
        }

        void Initialise() {
            this.ChequeRequisitions = new ObservableSet<ChequeRequisition>();
            this.DepositSlipPayments = new ObservableSet<DepositSlipPayment>();
            this.PaymentSlipPayments = new ObservableSet<PaymentSlipPayment>();
            this.Transactions = new ObservableSet<Transaction>();
        }
    }
}

/*
 * Models one accounting transaction for reports. TransactionData holds the header, the
 * payment-method details and two child collections: the LedgerEntryData lines and the
 * CashbookTransactionAllocation journal entries. Nothing here enforces which payment fields go
 * with which method. PaymentType is nullable, and every cheque, EFT and IFT field is an
 * independent string. LedgerEntryData gives each line its matter, client, invoice and supplier
 * text and marks its side with IsDebit.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using LANBEREX.Accounting.Interface.DataTypes;
using LANBEREX.Accounting.Interface.Constants;

namespace LANBEREX.WebService.ServiceContracts.DataTypes.Accounting.Reports
{
    [DataContract]
    public class TransactionData
    {
        /// <summary>
        /// LedgerEntries is an array and JournalEntries is an IList. Neither is initialised, so
        /// both are null until assigned or read from the payload.
        /// </summary>
        [DataMember]
        public LedgerEntryData[] LedgerEntries { get; set; }

        [DataMember]
        public IList<CashbookTransactionAllocation> JournalEntries { get; set; }

        [DataMember]
        public long TransactionID { get; set; }

        [DataMember]
        public DateTime TransactionDate { get; set; }

        [DataMember]
        public DateTime OriginalDate { get; set; }

        [DataMember]
        public TransactionType TransactionType { get; set; }

        [DataMember]
        public string Description { get; set; }

        [DataMember]
        public string OtherEntityName { get; set; }

        [DataMember]
        public string TransactionReference { get; set; }

        [DataMember]
        public decimal Amount { get; set; }

        /// <summary>
        /// This is nullable, so a transaction can carry no payment method at all.
        /// </summary>
        [DataMember]
        public PaymentMethodType? PaymentType { get; set; }

        [DataMember]
        public string ChequePayee { get; set; }

        [DataMember]
        public string ChequeDrawer { get; set; }

        [DataMember]
        public string ChequeNumber { get; set; }

        [DataMember]
        public string EFTAccountNumber { get; set; }

        [DataMember]
        public string EFTBSBCode { get; set; }

        [DataMember]
        public string EFTAccountName { get; set; }

        [DataMember]
        public string EFTReference { get; set; }

        [DataMember]
        public string EFTNumber { get; set; }

        [DataMember]
        public bool RequiresBanking { get; set; }

        [DataMember]
        public DateTime CreatedOn { get; set; }

        [DataMember]
        public string CreatedBy { get; set; }

        [DataMember]
        public string EFTBankReference { get; set; }

        [DataMember]
        public string IFTReference { get; set; }

        [DataMember]
        public string ForeignBank { get; set; }

        [DataMember]
        public string SWIFTCode { get; set; }

        [DataMember]
        public string IFTAccountNumber { get; set; }
    }

    [DataContract]
    public class LedgerEntryData
    {
        [DataMember]
        public DateTime EntryDate { get; set; }

        [DataMember]
        public string MatterNumber { get; set; }

        [DataMember]
        public string MatterDetails { get; set; }

        [DataMember]
        public string ClientName { get; set; }

        [DataMember]
        public string InvoiceNumber { get; set; }

        [DataMember]
        public string SupplierName { get; set; }

        [DataMember]
        public string Description { get; set; }

        /// <summary>
        /// The side of the entry is carried by IsDebit, alongside Amount.
        /// </summary>
        [DataMember]
        public bool IsDebit { get; set; }

        [DataMember]
        public decimal Amount { get; set; }

        [DataMember]
        public string SupplierRef { get; set; }
    }
}

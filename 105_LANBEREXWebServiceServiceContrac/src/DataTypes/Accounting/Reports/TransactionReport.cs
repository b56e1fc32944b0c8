/*
 * Holds the criteria and result types for two accounting reports: a journal transaction listing
 * and a cashbook. Each criteria class selects a journal and optional account and date limits. Each
 * data class returns header details, balances and arrays of transaction rows. These are plain data
 * contracts with no logic.
 */
using LANBEREX.Accounting.Interface.Constants;
using System;
using System.Runtime.Serialization;

namespace LANBEREX.WebService.ServiceContracts.DataTypes.Accounting.Reports
{
    [DataContract]
    public class TransactionReportCriteria
    {
        /// <summary>
        /// JournalID is a non-nullable long, so it always has a value and defaults to 0 when unset.
        /// </summary>
        [DataMember]
        public long JournalID { get; set; }

        [DataMember]
        public bool CashBasis { get; set; }

        [DataMember]
        public long? AccountID { get; set; }

        /// <summary>
        /// Nullable bool, so it has three states: true, false, or unset.
        /// </summary>
        [DataMember]
        public bool? IsDebit { get; set; }

        [DataMember]
        public TransactionType[] TransactionTypes { get; set; }

        /// <summary>
        /// MinDate and MaxDate bound the transaction date. MinEnteredDate and MaxEnteredDate bound
        /// a second, entry-date range.
        /// </summary>
        [DataMember]
        public DateTime? MinDate { get; set; }

        [DataMember]
        public DateTime? MaxDate { get; set; }

        [DataMember]
        public DateTime? MinEnteredDate { get; set; }

        [DataMember]
        public DateTime? MaxEnteredDate { get; set; }

        /// <summary>
        /// Both criteria carry a StartPage, but this one is a long? while the cashbook one is an
        /// int?; changing either type changes the wire contract.
        /// </summary>
        [DataMember]
        public long? StartPage { get; set; }
    }

    [DataContract]
    public class CashbookReportCriteria
    {
        [DataMember]
        public long JournalID { get; set; }

        /// <summary>
        /// For the cashbook, unlike the transaction criteria, the account is required rather than
        /// optional.
        /// </summary>
        [DataMember]
        public long AccountID { get; set; }

        [DataMember]
        public DateTime? MinDate { get; set; }

        [DataMember]
        public DateTime? MaxDate { get; set; }

        [DataMember]
        public int? StartPage { get; set; }
    }

    [DataContract]
    public class CashTransactionReportData
    {
        [DataMember]
        public string JournalName { get; set; }

        [DataMember]
        public string AccountName { get; set; }

        [DataMember]
        public string AccountCode { get; set; }

        [DataMember]
        public string BankDetails { get; set; }

        [DataMember]
        public DateTime? PeriodStart { get; set; }

        [DataMember]
        public DateTime? PeriodEnd { get; set; }

        /// <summary>
        /// The entered-date range echoes MinEnteredDate and MaxEnteredDate from the transaction
        /// criteria.
        /// </summary>
        [DataMember]
        public DateTime? EnteredPeriodStart { get; set; }

        [DataMember]
        public DateTime? EnteredPeriodEnd { get; set; }

        [DataMember]
        public decimal OpeningBalance { get; set; }

        [DataMember]
        public decimal ClosingBalance { get; set; }

        [DataMember]
        public TransactionData[] Transactions { get; set; }
    }

    [DataContract]
    public class CashbookReportData
    {
        [DataMember]
        public string JournalName { get; set; }

        [DataMember]
        public string AccountName { get; set; }

        [DataMember]
        public string AccountCode { get; set; }

        [DataMember]
        public string BankDetails { get; set; }

        [DataMember]
        public DateTime? PeriodStart { get; set; }

        [DataMember]
        public DateTime? PeriodEnd { get; set; }

        [DataMember]
        public decimal OpeningBalance { get; set; }

        [DataMember]
        public decimal TotalReceipts { get; set; }

        [DataMember]
        public decimal TotalPayments { get; set; }

        [DataMember]
        public decimal ClosingBalance { get; set; }

        /// <summary>
        /// Receipts, banked receipts and payments are returned as separate arrays, each alongside
        /// its own total or balance fields.
        /// </summary>
        [DataMember]
        public TransactionData[] Receipts { get; set; }

        [DataMember]
        public TransactionData[] BankedReceipts { get; set; }

        [DataMember]
        public TransactionData[] Payments { get; set; }

        [DataMember]
        public int? StartPage { get; set; }

        [DataMember]
        public long JournalID { get; set; }
    }
}

/*
 * Defines the serializable transaction entity, with its data members, navigation collections and a
 * Validate override called before save. For an added transaction that is not a ledger transfer and
 * has journal entries, Validate requires debits and credits to cancel out to two decimals. Then,
 * for every added transaction, it calls AdjustTransactionTime to put the current time of day onto
 * a TransactionDate at midnight. GetJournalEntry and ToString read JournalEntries and each entry's
 * Account. The constructor and OnDeserializing both call Initialise, so every collection starts
 * non-null.
 */
using LANBEREX.Accounting.Interface;
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.Infrastructure.Interface;
using System;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.Infrastructure;
using System.Data.Entity.Validation;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Runtime.Serialization;
using System.Collections.Generic;
using LANBEREX.Accounting.Interface.Exceptions;

namespace LANBEREX.Infrastructure.Domain
{
    [DataContract]
    public class Transaction : EntityBase, IFiresValidationEvent
    {
        /// <summary>
        /// Performs entity validation before saving the changeset
        /// </summary>
        public override DbEntityValidationResult Validate(DbEntityEntry entry)
        {
            var errors = new System.Collections.Generic.List<DbValidationError>();

            // Only inserts are checked, so a modified transaction is neither rebalanced nor
            // time-adjusted here.
            if (entry.State == System.Data.Entity.EntityState.Added)
            {
                // Ledger transfers and transactions without journal entries skip the balance check
                // entirely.
                if ((this.TransactionType != (short)LANBEREX.Accounting.Interface.Constants.TransactionType.LedgerTransfer) &&
                     (this.JournalEntries.Count > 0 ))
                {
                    // Debits count negative and credits positive, so a balanced set sums to zero:
                    // a debit of 100.00 and a credit of 100.00 give -100 + 100 = 0.
                    var amount = this.JournalEntries.Sum( je =>
                        (je.IsDebit ? -1 : 1) * je.Amount );
                    // Rounding to two places before comparing lets sub-cent residue through: a net
                    // of 0.004 rounds to 0.00 and passes, while 0.006 rounds to 0.01 and is
                    // rejected.
                    amount = Math.Round( amount, 2 );
                    if ( amount != decimal.Zero )
                    {
                        errors.Add( new DbValidationError( "JournalEntries",
                            EnumUtils.GetDescription<AccountingErrorCode>( AccountingErrorCode.DebitCreditAmountMismatch ) ) );
                    }
                }

                // Runs after the balance check whether or not it added an error, so the date is
                // adjusted even on a failing insert.
                AdjustTransactionTime();
            }

            return new DbEntityValidationResult(entry, errors);
        }

        /// <summary>
        /// A time of exactly 00:00:00 is read as no time given. The day is kept and the local
        /// clock's current time is added, so a midnight date saved at 14:30:05 becomes that day at
        /// 14:30:05. A transaction truly meant for midnight is treated the same way.
        /// </summary>
        private void AdjustTransactionTime()
        {
            // needed to correctly update DateTime fields
            if ( this.TransactionDate.TimeOfDay == TimeSpan.Zero )
            {
                // this is the common case: no time specified for Date
                // get the current time
                this.TransactionDate =
                    this.TransactionDate.Date.Add( System.DateTime.Now.TimeOfDay );
            }
        }


        #region Helper methods

        /// <summary>
        /// SingleOrDefault returns null when no journal entry's account has a journal account of
        /// the given type, and throws InvalidOperationException when more than one entry matches.
        /// </summary>
        public virtual JournalEntry GetJournalEntry( AccountType accountType )
        {
            return JournalEntries.SingleOrDefault( je => je.Account.JournalAccounts.Any( ja => ja.AccountType == (short)accountType ) );
        }

        /// <summary>
        /// Lists debit lines before credit lines, each as DR or tab-indented CR with the account
        /// name, or the AccountID when Account is not loaded, and the amount to four decimals.
        /// </summary>
        public override string ToString()
        {
            string[] debitEntriesAsString = this.JournalEntries.Where( je => je.IsDebit ).Select(je => string.Format("DR {0}\t{1:n4}", je.Account != null ? je.Account.AccountName : je.AccountID.ToString(), je.Amount)).ToArray();
            string[] creditEntriesAsString = this.JournalEntries.Where( je => je.IsDebit == false ).Select(je => string.Format("\tCR {0}\t{1:n4}", je.Account != null ? je.Account.AccountName : je.AccountID.ToString(), je.Amount)).ToArray();
            return string.Format("Transaction[{0}] {1} {2} {3:n4} \r\n{4}\r\n{5}", TransactionID, TransactionDate, Amount, Description, string.Join(Environment.NewLine, debitEntriesAsString), string.Join(Environment.NewLine, creditEntriesAsString));
        }

        #endregion Helper methods

        public Transaction()
        {
            Initialise();
        }

        /// <summary>
        /// Runs before member values are read in, because deserialization skips the constructor and
        /// the collections would otherwise be null.
        /// </summary>
        [OnDeserializing]
        private void OnDeserializing( StreamingContext sc )
        {
            Initialise();
        }

        /// <summary>
        /// Replaces every collection with a new empty set, so any contents present before the call
        /// are dropped.
        /// </summary>
        private void Initialise()
        {
            this.AccountingEntries = new ObservableSet<AccountingEntry>();
            this.ChequeRequisitions = new ObservableSet<ChequeRequisition>();
            this.DepositSlips = new ObservableSet<DepositSlip>();
            this.DisbursementSets = new ObservableSet<DisbursementSet>();
            this.Invoices = new ObservableSet<Invoice>();
            this.JournalEntries = new ObservableSet<JournalEntry>();
            this.LedgerEntries = new ObservableSet<LedgerEntry>();
            this.ReversedBy = new ObservableSet<Transaction>();
            this.Lodgements = new ObservableSet<Lodgement>();
            this.UnallocatedEntries = new ObservableSet<UnallocatedEntry>();
            this.TransactionLabels = new ObservableSet<TransactionLabel>();
            this.PurchasePrepayments = new ObservableSet<PurchasePrepayment>();
        }

        #region Persistent Properties


        [DataMember]
        public long TransactionID { get; set; }

        [DataMember]
        public long JournalID { get; set; }

        [DataMember]
        public string ReferenceNumber { get; set; }

        [DataMember]
        public decimal Amount { get; set; }

        [DataMember]
        public bool IsReversal { get; set; }

        [DataMember]
        public short TransactionType { get; set; }

        [DataMember]
        public DateTime TransactionDate { get; set; }


        /// <summary>
        /// Stays null until OriginalDate is assigned; until then OriginalDate mirrors
        /// TransactionDate, including changes made by AdjustTransactionTime, and after assignment
        /// it no longer follows it.
        /// </summary>
        private DateTime? _originalDate;
        [DataMember]
        public DateTime OriginalDate
        {
            get => _originalDate ?? TransactionDate;
            set => _originalDate = value;
        }

        [DataMember]
        public long? OtherEntityID { get; set; }

        [DataMember]
        public string OtherEntityName { get; set; }

        [DataMember]
        public string OtherEntityAddress { get; set; }


        [DataMember]
        public string Description { get; set; }

        [DataMember]
        public string AuthorisedBy { get; set; }

        [DataMember]
        public DateTime CreatedOn { get; set; }

        [DataMember]
        public string CreatedBy { get; set; }

        [DataMember]
        public DateTime LastUpdatedOn { get; set; }

        [DataMember]
        public string LastUpdatedBy { get; set; }

        [DataMember]
        public byte[] Timestamp { get; set; }

        [DataMember]
        public string Memo { get; set; }

        [DataMember]
        public long? DivisionID { get; set; }

        [DataMember]
        public long? AccountID { get; set; }

        [DataMember]
        public long? ReversesID { get; set; }

        [DataMember]
        public long? PaymentID { get; set; }

        [DataMember]
        public Guid UniqueID { get; set; }

        [DataMember]
        public string LabelIDs { get; set; }

        [DataMember]
        public string StorageID { get; set; }

        [DataMember]
        public long CrossJournalID { get; set; }


        // this property is not stored in the database
        // however, it is used by the business logic
        // it is only used to indicate that a table has 
        // granted the current user an exception to transact
        // in a prohibited jurisdiction.
        [NotMapped]
        [DataMember]
        public bool ExemptFromRestrictions { get; set; }

        #endregion
        #region Foreign Key Navigation Properties

        /// <summary>
        /// Navigation collections without DataMember, which is all of them except
        /// TransactionLabels, are left out of serialized output under the opt-in data contract
        /// rules.
        /// </summary>
        public virtual ObservableSet<AccountingEntry> AccountingEntries { get; set; }

        public virtual ObservableSet<ChequeRequisition> ChequeRequisitions { get; set; }

        public virtual ObservableSet<DepositSlip> DepositSlips { get; set; }

        public virtual ObservableSet<DisbursementSet> DisbursementSets { get; set; }

        /// <summary>
        /// This is the only navigation collection marked for serialization, so labels travel with
        /// the transaction.
        /// </summary>
        [DataMember]
        public virtual ObservableSet<TransactionLabel> TransactionLabels { get; set; }

        public virtual ObservableSet<Invoice> Invoices { get; set; }

        public virtual Journal Journal { get; set; }

        public virtual ObservableSet<JournalEntry> JournalEntries { get; set; }

        public virtual ObservableSet<LedgerEntry> LedgerEntries { get; set; }

        public virtual Entity OtherEntity { get; set; }

        public virtual Payment Payment { get; set; }

        public virtual ObservableSet<Transaction> ReversedBy { get; set; }

        public virtual Transaction Reverses { get; set; }

        public virtual ObservableSet<Lodgement> Lodgements { get; set; }

        public virtual ObservableSet<UnallocatedEntry> UnallocatedEntries { get; set; }

        public virtual ObservableSet<PurchasePrepayment> PurchasePrepayments { get; set; }

        #endregion
    }
}

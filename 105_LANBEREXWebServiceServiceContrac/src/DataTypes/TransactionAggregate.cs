/*
 * Describes a full accounting transaction. It holds the transaction with its other party, payment
 * and payment method, the journal and its entries, ledger entries, ledgers, accounts,
 * reconciliations, invoices, disbursements and disbursement sets, plus the creator and a payment
 * account. Journal entries come as JournalEntryData items, each pairing a journal entry with its
 * own ledger entries, while a separate flat LedgerEntries list sits at the top level. Every member
 * is a plain settable property, so nothing keeps the nested and flat lists in step.
 */
using LANBEREX.Infrastructure.Domain;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace LANBEREX.WebService.ServiceContracts.DataTypes
{
    [DataContract]
    public class TransactionAggregate
    {
        [DataMember]
        public Transaction Transaction { get; set; }

        [DataMember]
        public EntitySimpleAggregate OtherParty { get; set; }

        [DataMember]
        public Payment Payment { get; set; }

        [DataMember]
        public PaymentMethod PaymentMethod { get; set; }

        [DataMember]
        public Journal Journal { get; set; }

        [DataMember]
        public IList<JournalEntryData> JournalEntries { get; set; }

        /// <summary>
        /// Nested data contract, so each journal entry travels with the ledger entries grouped
        /// under it.
        /// </summary>
        [DataContract]
        public class JournalEntryData
        {
            [DataMember]
            public JournalEntry JournalEntry { get; set; }

            [DataMember]
            public IList<LedgerEntry> LedgerEntries { get; set; }
        }

        [DataMember]
        public IList<LedgerEntry> LedgerEntries { get; set; }

        [DataMember]
        public IList<LedgerAggregate> Ledgers { get; set; }

        [DataMember]
        public IList<Account> Accounts { get; set; }

        [DataMember]
        public IList<Reconciliation> Reconciliations { get; set; }

        [DataMember]
        public IList<Invoice> Invoices { get; set; }

        [DataMember]
        public IList<Disbursement> Disbursements { get; set; }

        [DataMember]
        public IList<DisbursementSetSimpleAggregate> DisbursementSets { get; set; }

        /// <summary>
        /// Optional. A transaction might refer to a specific AccountingEvent from PE.
        /// The AccountingEvent might hold all the necessary information for the Transaction
        /// creation such as Date, LedgerEntries etc.
        /// </summary>
        [DataMember]
        public long? AccountingEventID { get; set; }

        [DataMember]
        public EmployeeSimpleAggregate CreatedBy { get; set; }

        [DataMember]
        public Account PaymentAccount { get; set; }

        [DataMember]
        public string StorageID { get; set; }
    }
}

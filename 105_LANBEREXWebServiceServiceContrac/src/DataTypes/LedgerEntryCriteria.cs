/*
 * Filters ledger entries by transaction, matter, supplier, ledger type, invoice, entry date, entry
 * type, accounts and disbursement. Bool switches cover reversals, applied credit notes or funds,
 * historical entries and breakdown, and each defaults to false when not sent.
 */
using System;
using System.Runtime.Serialization;
using LANBEREX.Accounting.Interface.Constants;

namespace LANBEREX.WebService.ServiceContracts.DataTypes
{
    [DataContract, Serializable]
    public class LedgerEntryCriteria
    {
        [DataMember]
        public Nullable<long> TransactionID { get; set; }

        [DataMember]
        public Nullable<long> MatterID { get; set; }

        [DataMember]
        public Nullable<long> SupplierID { get; set; }

        [DataMember]
        public Nullable<LedgerType> LedgerType { get; set; }

        [DataMember]
        public Nullable<long> InvoiceID { get; set; }

        /// <summary>
        /// Neither bound is marked as a start or an end here, so callers must not assume an order
        /// between them. Either bound can be null.
        /// </summary>
        [DataMember]
        public Nullable<DateTime> EntryDateBound1 { get; set; }

        [DataMember]
        public Nullable<DateTime> EntryDateBound2 { get; set; }

        /// <summary>
        /// Holds a single nullable enum value rather than a collection.
        /// </summary>
        [DataMember]
        public Nullable<LedgerEntryType> LedgerEntryTypes { get; set; }

        [DataMember]
        public bool ShowReversal { get; set; }

        [DataMember]
        public long[] AccountIDs { get; set; }

        [DataMember]
        public bool HideAppliedCreditNote { get; set; }

        [DataMember]
        public bool HideAppliedFunds { get; set; }

        [DataMember]
        public bool HideHistoricalEntries { get; set; }

        [DataMember]
        public bool ShowLedgerEntryBreakdown { get; set; }

        [DataMember]
        public Nullable<long> DisbursementID { get; set; }
    }
}

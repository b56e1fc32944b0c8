/*
 * Gathers the data for reconciling one account and journal. It holds the unreconciled and
 * reconciled journal entries, the adjustment entries, a map of account codes, the last
 * reconciliation date and the reconciliation record.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using LANBEREX.Accounting.Interface.DataTypes;
using LANBEREX.Infrastructure.Domain;

namespace LANBEREX.WebService.ServiceContracts.DataTypes
{
    [DataContract]
    public class ReconciliationAggregate
    {
        [DataMember]
        public Account Account { get; set; }

        [DataMember]
        public Journal Journal { get; set; }

        [DataMember]
        public JournalEntrySimpleAggregate[] UnreconciledEntries { get; set; }

        /// <summary>
        /// Keyed by a long ID with an account code string as each value. DataContractSerializer
        /// sends it as a list of key/value pairs.
        /// </summary>
        [DataMember]
        public Dictionary<long, string> TransactionAccountCodes { get; set; }

        [DataMember]
        public AdjustmentEntryData[] AdjustmentEntries { get; set; }

        [DataMember]
        public JournalEntrySimpleAggregate[] ReconciledEntries { get; set; }

        /// <summary>
        /// Not nullable, so an unset value is sent as DateTime.MinValue.
        /// </summary>
        [DataMember]
        public DateTime LastReconciliationDate { get; set; }

        [DataMember]
        public Reconciliation Reconciliation { get; set; }
    }
}

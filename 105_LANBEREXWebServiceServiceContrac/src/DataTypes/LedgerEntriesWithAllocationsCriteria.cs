/*
 * Filters ledger entries by matter, matter statuses, client, client labels, last-updated and
 * creation ranges, ledger type and invoice.
 */
using System;
using System.Runtime.Serialization;
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.BusinessCore.Interface.Constants;
using LANBEREX.Infrastructure.Library.DataTypes;

namespace LANBEREX.WebService.ServiceContracts.DataTypes
{
    [DataContract, Serializable]
    public class LedgerEntriesWithAllocationsCriteria
    {
        [DataMember]
        public Nullable<long> MatterID { get; set; }

        [DataMember]
        public MatterStatusType[] MatterStatusTypes { get; set; }

        [DataMember]
        public Nullable<long> ClientID { get; set; }

        [DataMember]
        public long[] ClientLabelIDs { get; set; }

        /// <summary>
        /// Range is a struct, so these two properties are never null. Nullable ends let either side
        /// of the last-updated or creation range stay open.
        /// </summary>
        [DataMember]
        public Range<Nullable<DateTime>> LastUpdated { get; set; }

        [DataMember]
        public Range<Nullable<DateTime>> CreatedOn { get; set; }

        [DataMember]
        public Nullable<LedgerType> LedgerType { get; set; }

        [DataMember]
        public Nullable<long> InvoiceID { get; set; }
    }
}

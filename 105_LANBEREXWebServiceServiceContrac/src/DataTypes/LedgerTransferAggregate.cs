/*
 * Describes a move from source matters to target matters, each given as an array of allocation
 * targets, for one journal and account on an entry date, with a description and a storage ID. The
 * two arrays are set separately and may differ in length.
 */
using System;
using System.Runtime.Serialization;
using LANBEREX.Accounting.Interface.DataTypes;

namespace LANBEREX.WebService.ServiceContracts.DataTypes
{
    [DataContract, Serializable]
    public class LedgerTransferAggregate
    {

        [DataMember]
        public long JournalID { get; set; }

        [DataMember]
        public long AccountID { get; set; }

        [DataMember]
        public DateTime EntryDate { get; set; }

        [DataMember]
        public string Description { get; set; }

        [DataMember]
        public AllocationTarget[] SourceMatters { get; set; }

        [DataMember]
        public AllocationTarget[] TargetMatters { get; set; }

        [DataMember]
        public string StorageID { get; set; }
    }
}

/*
 * Links a required accounting event to an optional transaction and an optional ledger entry. It
 * has no collections, so Initialise is empty. None of its three navigation properties is
 * serialized, so only the IDs and GUIDs are written.
 */
using System;
using Unity;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;
using LANBEREX.Infrastructure.Interface;

namespace LANBEREX.Infrastructure.Domain
{
    [DataContract]
    public class AccountingEntry : EntityBase
    {
        public AccountingEntry()
        {
            Initialise();
        }

        [OnDeserializing]
        private void OnDeserializing(StreamingContext sc)
        {
            Initialise();
        }

        private void Initialise()
        {
        }


        [DataMember] public long AccountingEntryID {get; set;}
        [DataMember] public long AccountingEventID {get; set;}
        [DataMember] public long? TransactionID {get; set;}
        /// <summary>
        /// Not nullable, unlike TransactionID, so a serialized entry always includes this GUID even
        /// when the numeric transaction ID is null.
        /// </summary>
        [DataMember] public Guid TransactionUniqueID {get; set;}
        [DataMember] public long? LedgerEntryID {get; set;}
        [DataMember] public DateTime CreatedOn {get; set;}
        [DataMember] public string CreatedBy {get; set;}
        [DataMember] public DateTime LastUpdatedOn {get; set;}
        [DataMember] public string LastUpdatedBy {get; set;}
        [DataMember] public byte[] Timestamp {get; set;}
        [DataMember] public Guid UniqueID {get; set;}
        public virtual AccountingEvent AccountingEvent { get; set; }
        public virtual LedgerEntry LedgerEntry { get; set; }
        public virtual Transaction Transaction { get; set; }
	}
}

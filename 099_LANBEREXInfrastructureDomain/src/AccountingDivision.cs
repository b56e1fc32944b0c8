/*
 * Holds a division's accounting settings: two journal references (OfficeJournalID and
 * TrustJournalID), an invoice footer, an optional cost centre, and lockdown and posting-period
 * dates. Initialise runs on construction and before deserialization, so the JournalAccounts set,
 * which is serialized, is never null.
 */
using System;
using Unity;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;
using LANBEREX.Infrastructure.Interface;

namespace LANBEREX.Infrastructure.Domain
{
    [DataContract]
    public class AccountingDivision : EntityBase
    {
        public AccountingDivision()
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
            JournalAccounts = new ObservableSet<JournalAccount>();
        }


        [DataMember] public long AccountingDivisionID {get; set;}
        [DataMember] public long DivisionID {get; set;}
        /// <summary>
        /// The office and trust journal IDs are required longs that both refer to the Journal type.
        /// The matching OfficeJournal and TrustJournal navigation properties are not serialized, so
        /// only the IDs are written.
        /// </summary>
        [DataMember] public long OfficeJournalID {get; set;}
        [DataMember] public long TrustJournalID {get; set;}
        [DataMember] public string InvoiceFooter {get; set;}
        [DataMember] public DateTime CreatedOn {get; set;}
        [DataMember] public string CreatedBy {get; set;}
        [DataMember] public DateTime LastUpdatedOn {get; set;}
        [DataMember] public string LastUpdatedBy {get; set;}
        [DataMember] public byte[] Timestamp {get; set;}
        /// <summary>
        /// Nullable and, unlike DivisionID, has no navigation property in this class.
        /// </summary>
        [DataMember] public long? CostCentreID {get; set;}
        [DataMember] public Guid UniqueID {get; set;}
        [DataMember] public DateTime? LockdownDate {get; set;}
        [DataMember] public DateTime? PostingPeriod {get; set;}
        public virtual Division Division { get; set; }
        [DataMember] public virtual ObservableSet<JournalAccount> JournalAccounts { get; set; }
        public virtual Journal OfficeJournal { get; set; }
        public virtual Journal TrustJournal { get; set; }
	}
}

using System;
using System.Data.Entity.Spatial;
using System.Linq;
using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations.Schema;

namespace LANBEREX.Infrastructure.Domain
{
    /// <summary>
    /// A ledger's balance is computed from its loaded entries and is not stored.
    /// </summary>
    [DataContract]
    public class Ledger : EntityBase
    {

        /// <summary>
        /// Gets the balance for this ledger.
        /// </summary>
        [NotMapped]
        public decimal? Balance
        {
            get
            {
                // Debits add and credits subtract. For example, a debit of 100 and a credit of 30
                // give 70. An empty entry set gives 0, because Sum over nullable decimals returns
                // 0 for no elements. The sum covers only the entries loaded into LedgerEntries.
                return LedgerEntries.Sum(le  => (decimal?)(le.IsDebit ? 1 : -1) * le.Amount);
            }
        }
       
        /// <summary>
        /// Object constructor
        /// </summary>
        public Ledger()
        {
            Initialise();
        }

        /// <summary>
        /// Deserialization skips the constructor, so the collections are created here. Otherwise
        /// Balance and the collection members would start out null.
        /// </summary>
        [OnDeserializing]
        private void OnDeserializing(StreamingContext sc)
        {
            Initialise();
        }

        /// <summary>
        /// Every collection starts empty so that callers and Balance never see null sets on a new
        /// or deserialized ledger.
        /// </summary>
        private void Initialise()
        {
            
            ControlledMoneyLedgers = new ObservableSet<ControlledMoneyLedger>();
            DisbursementAccountingMatters = new ObservableSet<AccountingMatter>();            
            LedgerEntries = new ObservableSet<LedgerEntry>();
            OfficeAccountingMatters = new ObservableSet<AccountingMatter>();
            Suppliers = new ObservableSet<Supplier>();
            TrustAccountingMatters = new ObservableSet<AccountingMatter>();
            TrustInterestAccountingMatters = new ObservableSet<AccountingMatter>();
        }

        
        /// <summary>
        /// Gets or sets the LedgerID property value.
        /// </summary>
        [DataMember]
        public long LedgerID { get; set; }

        /// <summary>
        /// Gets or sets the Title property value.
        /// </summary>
        [DataMember]
        public string Title { get; set; }

        /// <summary>
        /// Gets or sets the LedgerType property value.
        /// </summary>
        [DataMember]
        public short LedgerType { get; set; }

        /// <summary>
        /// Gets or sets the Timestamp property value.
        /// </summary>
        [DataMember]
        public byte[] Timestamp { get; set; }

        /// <summary>
        /// Gets or sets the CreatedOn property value.
        /// </summary>
        [DataMember]
        public System.DateTime CreatedOn { get; set; }

        /// <summary>
        /// Gets or sets the CreatedBy property value.
        /// </summary>
        [DataMember]
        public string CreatedBy { get; set; }

        /// <summary>
        /// Gets or sets the LastUpdatedOn property value.
        /// </summary>
        [DataMember]
        public System.DateTime LastUpdatedOn { get; set; }

        /// <summary>
        /// Gets or sets the LastUpdatedBy property value.
        /// </summary>
        [DataMember]
        public string LastUpdatedBy { get; set; }

        /// <summary>
        /// Gets or sets the UniqueID property value.
        /// </summary>
        [DataMember]
        public System.Guid UniqueID { get; set; }

        /// <summary>
        /// Gets or sets the ControlledMoneyLedgers property value.
        /// </summary>
        [DataMember]
        public virtual ObservableSet<ControlledMoneyLedger> ControlledMoneyLedgers { get; set; }

        /// <summary>
        /// Gets or sets the DisbursementAccountingMatters property value.
        /// </summary>
        [DataMember]
        public virtual ObservableSet<AccountingMatter> DisbursementAccountingMatters { get; set; }

        /// <summary>
        /// Gets or sets the LedgerEntries property value.
        /// </summary>
        [DataMember]
        public virtual ObservableSet<LedgerEntry> LedgerEntries { get; set; }

        /// <summary>
        /// Gets or sets the OfficeAccountingMatters property value.
        /// </summary>
        [DataMember]
        public virtual ObservableSet<AccountingMatter> OfficeAccountingMatters { get; set; }

        /// <summary>
        /// Gets or sets the Suppliers property value.
        /// </summary>
        [DataMember]
        public virtual ObservableSet<Supplier> Suppliers { get; set; }

        /// <summary>
        /// Gets or sets the TrustAccountingMatters property value.
        /// </summary>
        [DataMember]
        public virtual ObservableSet<AccountingMatter> TrustAccountingMatters { get; set; }

        /// <summary>
        /// Gets or sets the TrustInterestAccountingMatters property value.
        /// </summary>
        [DataMember]
        public virtual ObservableSet<AccountingMatter> TrustInterestAccountingMatters { get; set; }

    }
}

using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Domain.DataTypes;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace LANBEREX.WebService.ServiceContracts.DataTypes
{
    /// <summary>
    /// Class to Store all MatterAccountSummaries for a given matter
    /// </summary>
    [DataContract()]
    public class MatterAccountSummary
    {
        /// <summary>
        /// MatterAccountSummary Contructor
        /// </summary>
        public MatterAccountSummary() : base()
        {
            // Initialization lives in one method so the constructor and the deserialization hook
            // create the same three dictionaries.
            this.Initialize();
        }

        /// <summary>
        /// this is called when de-serializing this class
        /// </summary>
        [OnDeserializing()]
        private void OnDeserializing(StreamingContext sc)
        {
            // The data contract serializer does not run constructors, so without this hook the
            // dictionaries would be null until their data members are read in.
            this.Initialize();
        }

        /// <summary>
        /// initializes this instance
        /// </summary>
        private void Initialize()
        {
            // Each call replaces the dictionaries, so any entries added before Initialize runs are
            // dropped.
            this.summaryAmounts = new Dictionary<SummaryAmountType, Amount>();
            // Keys are trust account ids; this dictionary has no setter, so callers fill it
            // through the getter rather than swapping it out.
            this.trustAccountAmounts = new Dictionary<long, Amount>();
            this.clearedTrustAccountAmounts = new Dictionary<long, Amount>();
        }

        /// <summary>
        /// the matter for which the trust account detail is stored
        /// </summary>
        [DataMember]
        public virtual MatterReportAggregate Matter { get; set; }

        /// <summary>
        /// sets/gets the ref number of the matter aggregate
        /// </summary>
        [DataMember]
        public virtual long MatterID { get; set; }

        /// <summary>
        /// Dictionary to hold <see cref="SummaryAmounts"/> based on
        /// each landing page view sections
        /// </summary>
        [DataMember]
        private IDictionary<SummaryAmountType, Amount> summaryAmounts;

        /// <summary>
        /// collection of summaries
        /// </summary>
        public IDictionary<SummaryAmountType, Amount> SummaryAmounts
        {
            get
            {
                return this.summaryAmounts;
            }
            // The setter accepts null, and callers reading SummaryAmounts afterwards must then
            // handle a null dictionary.
            set
            {
                this.summaryAmounts = value;
            }
        }

        /// <summary>
        /// Stores the amounts of the <see cref="Matter"/> for each
        /// corresponding <see cref="Infrastructure.Domain.TrustAccount"/>
        /// </summary>
        [DataMember]
        private IDictionary<long, Amount> trustAccountAmounts;

        /// <summary>
        /// collection of summaries by trust account
        /// </summary>
        public IDictionary<long, Amount> TrustAccountAmounts
        {
            get
            {
                return this.trustAccountAmounts;
            }
        }

        /// <summary>
        /// Stores the cleared amounts of the <see cref="Matter"/> for each
        /// corresponding <see cref="Infrastructure.Domain.TrustAccount"/>
        /// </summary>
        [DataMember]
        private IDictionary<long, Amount> clearedTrustAccountAmounts;

        /// <summary>
        /// collection of cleared summaries by trust account
        /// </summary>
        public IDictionary<long, Amount> ClearedTrustAccountAmounts
        {
            get
            {
                return this.clearedTrustAccountAmounts;
            }
        }

        /// <summary>
        /// the total estimated for the matter
        /// </summary>
        [DataMember()]
        public virtual decimal? EstimatedFee { get; set; }
        /// <summary>
        /// the estimated disbursements for the matter
        /// </summary>
        [DataMember()]
        public virtual decimal? EstimatedDisbursement { get; set; }

        /// <summary>
        /// Gets/Sets Pending fees
        /// </summary>
        [DataMember()]
        public virtual decimal? PendingFees { get; set; }

        /// <summary>
        /// the last billed on date for the matter
        /// </summary>
        [DataMember()]
        public virtual DateTime? LastBilledOn { get; set; }

        /// <summary>
        /// the last time a work item entry was added to this matter
        /// </summary>
        [DataMember()]
        public virtual DateTime? LastWorkItemEntryOn { get; set; }

        /// <summary>
        /// last activity as defined in <see cref="MatterAggregate.LastActivityOn"/>
        /// </summary>
        [DataMember()]
        public virtual DateTime? LastActivityOn { get; set; }
        /// <summary>
        /// last office ledger activity for this matter
        /// </summary>
        [DataMember()]
        public virtual DateTime? LastOfficeLedgerActivity { get; set; }
        /// <summary>
        /// last trust ledger activity for this matter
        /// </summary>
        [DataMember()]
        public virtual DateTime? LastTrustLedgerActivity { get; set; }
        /// <summary>
        /// last office statement sent for this matter
        /// </summary>
        [DataMember()]
        public virtual DateTime? LastOfficeStatementSent { get; set; }
        /// <summary>
        /// last trust statement sent for this matter
        /// </summary>
        [DataMember()]
        public virtual DateTime? LastTrustStatementSent { get; set; }

        /// <summary>
        /// unbilled hours for this matter
        /// </summary>
        [DataMember()]
        public Decimal? UnbilledHours { get; set; }
    }
}

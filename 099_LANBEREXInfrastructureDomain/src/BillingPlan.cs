/*
 * Serializable billing plan that holds its flags, name, audit fields, stages, clients and
 * accounting matters. Initialise creates the stage and accounting-matter sets and runs from both
 * the constructor and the deserialization hook, because the serializer does not call constructors.
 */
using System;
using System.Runtime.Serialization;

#region Legal.Infrastructure.Domain

namespace LANBEREX.Infrastructure.Domain
{
    [DataContract]
    public class BillingPlan : EntityBase
    {
        public BillingPlan()
        {
            Initialise();
        }

        [OnDeserializing]
        void OnDeserializing(StreamingContext sc)
        {
            // This runs before data members are read, so BillingPlanStages is non-null even if the
            // payload leaves it out.
            Initialise();
        }

        /// <summary>
        /// Called from constructor and WCF Deserialisation OnDeserializing method to initialise collection properties and anything else that needs to be set up.
        /// </summary>
        private void Initialise()
        {
            BillingPlanStages = new ObservableSet<BillingPlanStage>();
            // AccountingMatters is not a data member, so after deserialization it still holds this
            // empty set.
            AccountingMatters = new ObservableSet<AccountingMatter>();
        }

        #region Properties (15)

        [DataMember]
        public long BillingPlanID
        { get; set; }

        [DataMember]
        public bool Enabled
        { get; set; }

        [DataMember]
        public bool OpenBilling
        { get; set; }

        [DataMember]
        public bool MandatoryStages
        { get; set; }

        [DataMember]
        public string PlanName
        { get; set; }

        [DataMember]
        public bool IsDeleted
        { get; set; }

        [DataMember]
        public byte[] Timestamp
        { get; set; }

        [DataMember]
        public DateTime CreatedOn
        { get; set; }

        [DataMember]
        public string CreatedBy
        { get; set; }

        [DataMember]
        public DateTime LastUpdatedOn
        { get; set; }

        [DataMember]
        public string LastUpdatedBy
        { get; set; }

        [DataMember]
        public Guid UniqueID
        { get; set; }

        /// <summary>
        /// Of the three collections, only this one is a data member; Clients and AccountingMatters
        /// are not serialized.
        /// </summary>
        [DataMember]
        public virtual ObservableSet<BillingPlanStage> BillingPlanStages
        { get; set; }

        public virtual ObservableSet<Client> Clients
        { get; set; }

        public virtual ObservableSet<AccountingMatter> AccountingMatters
        { get; set; }

        #endregion Properties
    }
}

#endregion Legal.Common.Domain

using System;
using System.Runtime.Serialization;

#region Legal.Infrastructure.Domain

namespace LANBEREX.Infrastructure.Domain
{
    /// <summary>
    /// Data contract for an automatic billing rule. It pairs optional thresholds with a scheduled
    /// job.
    /// </summary>
    [DataContract]
    public class AutoBillingSchedule : EntityBase
    {
        public AutoBillingSchedule()
        {
            // There are no collections, but the same setup path is kept so the constructor and
            // deserialisation stay in step.
            Initialise();
        }

        /// <summary>
        /// Called by WCF Deserialiser when an object is created from data being read from serialised data.
        /// </summary>
        /// <param name="sc">The StreamingContext of the operation.</param>
        [OnDeserializing]
        void OnDeserializing(StreamingContext sc)
        {
            Initialise();
        }

        /// <summary>
        /// Called from constructor and WCF Deserialisation OnDeserializing method to initialise collection properties and anything else that needs to be set up.
        /// </summary>
        private void Initialise()
        {

        }

        #region Properties (12) 

        [DataMember]
        public long AutoBillingScheduleID
        { get; set; }

        [DataMember]
        public string BillingScheduleName
        { get; set; }

        [DataMember]
        public string MatterType
        { get; set; }

        /// <summary>
        /// Null means no work-in-progress threshold is set.
        /// </summary>
        [DataMember]
        public decimal? MinimumWIP
        { get; set; }

        /// <summary>
        /// Holds how the two thresholds are combined. The stored text is read elsewhere.
        /// </summary>
        [DataMember]
        public string LogicOperator
        { get; set; }

        [DataMember]
        public string InvoiceTemplateID
        { get; set; }

        /// <summary>
        /// Null means no disbursement threshold is set.
        /// </summary>
        [DataMember]
        public decimal? MinimumDisbursements
        { get; set; }

        /// <summary>
        /// Not nullable, so every schedule carries a job identifier, though it may be Guid.Empty.
        /// </summary>
        [DataMember]
        public Guid ScheduledJobID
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

        #endregion Properties 
    }
}

#endregion Legal.Common.Domain

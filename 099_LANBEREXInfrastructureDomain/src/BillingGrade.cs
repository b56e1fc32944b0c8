using System;
using System.Runtime.Serialization;

#region Legal.Infrastructure.Domain
// LANBEREX.Infrastructure.Domain
namespace LANBEREX.Infrastructure.Domain
{
    /// <summary>
    /// Data contract for a billing grade, referenced by employees, plan stages, matter stages and
    /// rates.
    /// </summary>
    [DataContract]
    public class BillingGrade : EntityBase
    {
        public BillingGrade()
        {
            // Creates all four sets so a new grade never exposes a null collection.
            Initialise();
        }

        /// <summary>
        /// Called by WCF Deserialiser when an object is created from data being read from serialised data.
        /// </summary>
        /// <param name="sc">The StreamingContext of the operation.</param>
        [OnDeserializing]
        void OnDeserializing(StreamingContext sc)
        {
            // Needed because deserialisation skips the constructor. These sets are not
            // DataMembers, so without this they would be null on every received grade.
            Initialise();
        }

        /// <summary>
        /// Called from constructor and WCF Deserialisation OnDeserializing method to initialise collection properties and anything else that needs to be set up.
        /// </summary>
        private void Initialise()
        {
            // On a received grade these four stay empty, because none is serialised.
            EmployeeBillingGrades = new ObservableSet<EmployeeBillingGrade>();
            BillingPlanStages = new ObservableSet<BillingPlanStage>();
            MatterBillingStages = new ObservableSet<MatterBillingStage>();
            RateDefinitions = new ObservableSet<RateDefinition>();
        }

        #region Properties (14) 

        [DataMember]
        public long BillingGradeID
        { get; set; }

        [DataMember]
        public string BillingGradeName
        { get; set; }

        [DataMember]
        public string BillingGradeDescription
        { get; set; }

        /// <summary>
        /// Soft delete flag. The grade stays in place for the rows that still refer to it.
        /// </summary>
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
        /// None of these four sets is a DataMember, so receivers never get them.
        /// </summary>
        public virtual ObservableSet<EmployeeBillingGrade> EmployeeBillingGrades
        { get; set; }

        public virtual ObservableSet<BillingPlanStage> BillingPlanStages
        { get; set; }

        public virtual ObservableSet<MatterBillingStage> MatterBillingStages
        { get; set; }

        public virtual ObservableSet<RateDefinition> RateDefinitions
        { get; set; }

        #endregion Properties 
    }
}

#endregion Legal.Common.Domain

using System;
using System.Linq;
using Unity;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;
using LANBEREX.Infrastructure.Interface;

namespace LANBEREX.Infrastructure.Domain
{
    /// <summary>
    /// One step of an approval stream, taken in OrderIndex order.
    /// </summary>
    [DataContract]
    public class ApprovalStep : EntityBase
    {
        public ApprovalStep()
        {
            Initialise();
        }

        /// <summary>
        /// Initialise creates nothing, so Tasks stays null until something else assigns it.
        /// </summary>
        [OnDeserializing]
        private void OnDeserializing(StreamingContext sc)
        {
            Initialise();
        }

        private void Initialise()
        {
        }


        [DataMember] public long ApprovalStepID {get; set;}
        [DataMember] public long ApprovalStreamID {get; set;}
        [DataMember] public string Name {get; set;}
        [DataMember] public string Description {get; set;}
        [DataMember] public long OrderIndex {get; set;}
        /// <summary>
        /// AssigneeType is a short code; AssigneeSID is null when the type does not name a specific
        /// identity.
        /// </summary>
        [DataMember] public short AssigneeType {get; set;}
        [DataMember] public Guid? AssigneeSID {get; set;}
        /// <summary>
        /// Condition is the form the code reads; RawCondition is kept alongside it as text.
        /// </summary>
        [DataMember] public string Condition {get; set;}
        [DataMember] public string RawCondition {get; set;}
        /// <summary>
        /// nullable = not set, false = does not apply to private matters (<c>MatterType.RequiredForTimeEntry</c>), true = Applies to private matters.
        /// </summary>
        [DataMember] public bool? AppliesToMatterRelated {get; set;}
        /// <summary>
        /// Yes if the initial assignee comes from the same department of the requester.
        /// </summary>
        [DataMember] public bool AssigneeInDepartment {get; set;}
        [DataMember] public DateTime CreatedOn {get; set;}
        [DataMember] public String CreatedBy {get; set;}
        [DataMember] public DateTime LastUpdatedOn {get; set;}
        [DataMember] public String LastUpdatedBy {get; set;}
        [DataMember] public byte[] Timestamp {get; set;}
        [DataMember] public Guid UniqueID {get; set;}
        /// <summary>
        /// Checked, deleted. Does not appear in UI.
        /// </summary>
        [DataMember] public bool IsDeleted {get; set;}
        /// <summary>
        /// Controls whether tasks for this step maybe reassinged.
        /// </summary>
        [DataMember] public bool CanReassign {get; set;}
        /// <summary>
        /// Neither navigation property is serialised.
        /// </summary>
        public virtual ApprovalStream ApprovalStream { get; set; }
        public virtual ObservableSet<ApprovalTask> Tasks { get; set; }
	}
}

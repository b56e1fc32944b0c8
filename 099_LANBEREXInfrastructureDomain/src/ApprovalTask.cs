/*
 * Entity for one approval task within an approval job, with assignment, decision and audit columns
 * and an optional access control list. It implements IAccessControlledResource, exposing a display
 * name through an explicit interface member. The navigation properties carry no DataMember
 * attribute, so only their ID values are serialized.
 */
using System;
using System.Linq.Expressions;
using System.Runtime.Serialization;

namespace LANBEREX.Infrastructure.Domain
{
    [DataContract]
    public class ApprovalTask : EntityBase, IAccessControlledResource
    {
        public ApprovalTask()
        {
            Initialise();
        }

        /// <summary>
        /// Runs Initialise on deserialization because DataContractSerializer skips the constructor.
        /// Initialise is empty for this type.
        /// </summary>
        [OnDeserializing]
        private void OnDeserializing(StreamingContext sc)
        {
            Initialise();
        }

        private void Initialise()
        {
        }
        /// <summary>
        /// This explicit implementation is reachable only through the interface. An unsaved task
        /// with ApprovalTaskID 0 reads "Approval Task New"; once the ID is 42 it reads "Approval
        /// Task 42".
        /// </summary>
        string IAccessControlledResource.ResourceName => $"Approval Task {(ApprovalTaskID == 0 ? "New" : ApprovalTaskID.ToString())}";

        [DataMember]
        public string Name { get; set; }
        [DataMember]
        public long ApprovalTaskID { get; set; }
        [DataMember]
        public long ApprovalJobID { get; set; }
        [DataMember]
        public long? ApprovalStepID { get; set; }
        [DataMember]
        public DateTime AssignedOn { get; set; }
        [DataMember]
        public Guid? ACLGuid { get; set; }
        [DataMember]
        public string AssigneeDepartment { get; set; }
        [DataMember]
        public long? ApproverID { get; set; }
        [DataMember]
        public DateTime? DecisionDate { get; set; }
        [DataMember]
        public DateTime? RequiredBefore { get; set; }
        [DataMember]
        public short Status { get; set; }
        [DataMember]
        public bool IsFinalState { get; set; }
        [DataMember]
        public bool CanReassign { get; set; }
        [DataMember]
        public string Memo { get; set; }
        [DataMember]
        public string RequestedBy { get; set; }
        [DataMember]
        public byte[] Timestamp { get; set; }
        [DataMember]
        public DateTime CreatedOn { get; set; }
        [DataMember]
        public string CreatedBy { get; set; }
        [DataMember]
        public DateTime LastUpdatedOn { get; set; }
        [DataMember]
        public string LastUpdatedBy { get; set; }
        [DataMember]
        public System.Guid UniqueID { get; set; }
        public virtual ApprovalJob ApprovalJob { get; set; }
        public virtual ApprovalStep ApprovalStep { get; set; }
        public virtual Employee Approver { get; set; }
        public virtual ResourceACL ACL { get; set; }
    }
}

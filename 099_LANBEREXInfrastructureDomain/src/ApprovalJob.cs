using System;
using System.Linq;
using Unity;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;
using LANBEREX.Infrastructure.Interface;

namespace LANBEREX.Infrastructure.Domain
{
    /// <summary>
    /// One approval request running through a stream, with one task per step.
    /// </summary>
    [DataContract]
    public class ApprovalJob : EntityBase
    {
        public ApprovalJob()
        {
            Initialise();
        }

        /// <summary>
        /// Recreates Tasks, which is not serialised and would otherwise be null after transfer.
        /// </summary>
        [OnDeserializing]
        private void OnDeserializing(StreamingContext sc)
        {
            Initialise();
        }

        private void Initialise()
        {
            Tasks = new ObservableSet<ApprovalTask>();
        }


        [DataMember] public long ApprovalJobID {get; set;}
        [DataMember] public long ApprovalStreamID {get; set;}
        [DataMember] public long RequesterID {get; set;}
        [DataMember] public DateTime RequestedOn {get; set;}
        /// <summary>
        /// Type of approval request. i.e: Matter, MatterCommencementRequest, WIPWriteOff, etc
        /// </summary>
        [DataMember] public string SubjectType {get; set;}
        /// <summary>
        /// ID of the request. If exists. Otherwise, select <code>null</code> from <code>dual</code> at creation.
        /// </summary>
        [DataMember] public long SubjectID {get; set;}
        /// <summary>
        /// The name of the request. Some text to tell the world what this is!
        /// </summary>
        [DataMember] public string SubjectName {get; set;}
        [DataMember] public string SubjectDescription {get; set;}
        /// <summary>
        /// Completion is stored on the job rather than worked out from its tasks.
        /// </summary>
        [DataMember] public bool IsCompleted {get; set;}
        [DataMember] public byte[] Timestamp {get; set;}
        [DataMember] public DateTime CreatedOn {get; set;}
        [DataMember] public String CreatedBy {get; set;}
        [DataMember] public DateTime LastUpdatedOn {get; set;}
        [DataMember] public String LastUpdatedBy {get; set;}
        [DataMember] public Guid UniqueID {get; set;}
        /// <summary>
        /// Tasks, stream and requester are not DataMembers; load them separately after transfer.
        /// </summary>
        public virtual ObservableSet<ApprovalTask> Tasks { get; set; }
        public virtual ApprovalStream ApprovalStream { get; set; }
        public virtual Employee Requester { get; set; }
	}
}

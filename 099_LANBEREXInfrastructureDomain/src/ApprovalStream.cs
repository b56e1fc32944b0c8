/*
 * Holds an approval stream definition with a type, a name, an optional text condition, an order
 * index and an effective date. It owns approval steps and the jobs raised against it. Initialise
 * creates empty Steps and Jobs sets on construction and before deserialization.
 */
using System;
using Unity;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;
using LANBEREX.Infrastructure.Interface;

namespace LANBEREX.Infrastructure.Domain
{
    [DataContract]
    public class ApprovalStream : EntityBase
    {
        public ApprovalStream()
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
            Steps = new ObservableSet<ApprovalStep>();
            Jobs = new ObservableSet<ApprovalJob>();
        }


        [DataMember] public long ApprovalStreamID {get; set;}
        [DataMember] public bool Enabled {get; set;}
        [DataMember] public string StreamType {get; set;}
        [DataMember] public string Name {get; set;}
        [DataMember] public string Description {get; set;}
        /// <summary>
        /// The condition is stored as text; this class never evaluates it.
        /// </summary>
        [DataMember] public string Condition {get; set;}
        /// <summary>
        /// [DEPRECATED] Condition represented as plain English string
        /// </summary>
        [DataMember] public string RawCondition {get; set;}
        [DataMember] public long OrderIndex {get; set;}
        [DataMember] public DateTime? EffectiveDate {get; set;}
        [DataMember] public DateTime CreatedOn {get; set;}
        [DataMember] public String CreatedBy {get; set;}
        [DataMember] public DateTime LastUpdatedOn {get; set;}
        [DataMember] public String LastUpdatedBy {get; set;}
        [DataMember] public byte[] Timestamp {get; set;}
        [DataMember] public Guid UniqueID {get; set;}
        /// <summary>
        /// A flag kept on the row; this class does not filter on it.
        /// </summary>
        [DataMember] public bool IsDeleted {get; set;}
        /// <summary>
        /// Steps are serialized with the stream but Jobs are not, and ApprovalStep.ApprovalStream
        /// is not a data member either. A serialized stream therefore carries its steps with no
        /// reference back to itself.
        /// </summary>
        [DataMember] public virtual ObservableSet<ApprovalStep> Steps { get; set; }
        public virtual ObservableSet<ApprovalJob> Jobs { get; set; }
	}
}

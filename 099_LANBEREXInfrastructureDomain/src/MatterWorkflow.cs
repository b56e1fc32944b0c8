/*
 * Records one workflow run against a matter, keyed by a long id, with the matter's id, audit
 * stamps and a unique Guid; only the [DataMember] properties are serialized.
 */
using System;
using System.Runtime.Serialization;

namespace LANBEREX.Infrastructure.Domain
{
    /// <summary>
    /// A workflow run for a matter.
    /// </summary>
    [DataContract]
    public class MatterWorkflow : EntityBase
    {
        public MatterWorkflow()
        {
            Initialise();
        }

        /// <summary>
        /// DataContractSerializer does not run constructors, so this callback repeats the
        /// constructor's setup before the members are read in.
        /// </summary>
        [OnDeserializing]
        private void OnDeserializing(StreamingContext sc)
        {
            Initialise();
        }

        private void Initialise()
        {
        }

        [DataMember]
        public long MatterWorkflowID { get; set; }

        [DataMember]
        public long MatterID { get; set; }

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
        public Guid UniqueID { get; set; }

        /// <summary>
        /// This is not a [DataMember], so a serialized run carries the matter only as MatterID. It
        /// is virtual so Entity Framework can lazy-load it through a proxy when proxies are
        /// enabled.
        /// </summary>
        public virtual Matter Matter { get; set; }
    }
}

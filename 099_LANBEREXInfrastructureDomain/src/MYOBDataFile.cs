/*
 * A data-contract entity with audit fields and a unique ID, holding a set of transaction mappings.
 * Both construction and deserialisation call Initialise, so the mapping set is never null at the
 * start.
 */
using System;
using System.Runtime.Serialization;

namespace LANBEREX.Infrastructure.Domain
{
    /// <summary>
    /// An MYOB data file that transactions are mapped to.
    /// </summary>
    [DataContract]
    public class MYOBDataFile : EntityBase
    {
        public MYOBDataFile()
        {
            Initialise();
        }

        /// <summary>
        /// DataContractSerializer does not run constructors, so this hook creates the mapping set
        /// that the constructor would otherwise have made.
        /// </summary>
        [OnDeserializing]
        private void OnDeserializing(StreamingContext sc)
        {
            Initialise();
        }

        private void Initialise()
        {
            MYOBTransactionMappings = new ObservableSet<MYOBTransactionMapping>();
        }

        [DataMember]
        public long MYOBDataFileID { get; set; }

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
        /// The set has no DataMember attribute, so it is not serialised and a deserialised file
        /// arrives with an empty set. Being virtual lets an ORM proxy override it.
        /// </summary>
        public virtual ObservableSet<MYOBTransactionMapping> MYOBTransactionMappings { get; set; }
    }
}

/*
 * Serializable label with a name, a description, a type code, and deleted and enabled flags.
 * Initialise sets Enabled to true from both the constructor and the pre-deserialization callback,
 * so new labels start enabled.
 */
using System;
using System.Runtime.Serialization;

namespace LANBEREX.Infrastructure.Domain
{
    [DataContract(Name = "Label")]
    public class Label : EntityBase
    {
        public Label()
        {
            Initialise();
        }

        /// <summary>
        /// Runs before members are read, so a payload that omits Enabled leaves it true, while one
        /// that includes Enabled overwrites the default.
        /// </summary>
        [OnDeserializing]
        void OnDeserializing(StreamingContext sc)
        {
            Initialise();
        }

        private void Initialise()
        {
            Enabled = true;
        }

        [DataMember]
        public long LabelID { get; set; }
        [DataMember]
        public string Name { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public short Type { get; set; }
        /// <summary>
        /// IsDeleted and Enabled are independent; nothing here keeps them consistent, so a label
        /// can be both deleted and enabled.
        /// </summary>
        [DataMember]
        public bool IsDeleted { get; set; }
        [DataMember]
        public byte[] Timestamp { get; set; }
        [DataMember]
        public System.DateTime CreatedOn { get; set; }
        [DataMember]
        public string CreatedBy { get; set; }
        [DataMember]
        public System.DateTime LastUpdatedOn { get; set; }
        [DataMember]
        public string LastUpdatedBy { get; set; }
        [DataMember]
        public System.Guid UniqueID { get; set; }
        [DataMember]
        public bool Enabled { get; set; }
    }
}

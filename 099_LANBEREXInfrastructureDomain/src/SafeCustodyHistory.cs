/*
 * SafeCustodyHistory is a flat data-contract record of one action on a document: an optional event
 * date, action type, activity and notes, the document and packet IDs, an optional employee ID and
 * audit fields. With no collections, Initialise is empty and construction and deserialization add
 * nothing.
 */
#region --- Using ---
using System;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

#endregion

namespace LANBEREX.Infrastructure.Domain
{
    [DataContract]
    public class SafeCustodyHistory : EntityBase
    {
        #region Constructor
        public SafeCustodyHistory()
        {
            Initialise();
        }


        #region IDeserializationCallback members

        [OnDeserializing()]
        private void OnDeserializing(StreamingContext sc)
        {
            Initialise();
        }

        private void Initialise()
        {
        }

        #endregion

        #endregion

        #region Properties
        [DataMember]
        public long SafeCustodyHistoryID { get; set; }
        /// <summary>
        /// Nullable, unlike CreatedOn, so a history row can exist without an event date.
        /// </summary>
        [DataMember]
        public DateTime? EventDate { get; set; }
        [DataMember]
        public string Notes { get; set; }
        [DataMember]
        public string ActionType { get; set; }
        [DataMember]
        public long? EmployeeID { get; set; }
        [DataMember]
        public long DocumentID { get; set; }
        [DataMember]
        public DateTime CreatedOn { get; set; }
        [DataMember]
        public string CreatedBy { get; set; }
        [DataMember]
        public DateTime LastUpdatedOn { get; set; }
        [DataMember]
        public string LastUpdatedBy { get; set; }
        [DataMember]
        public long PacketID { get; set; }
        [DataMember]
        public Guid UniqueID { get; set; }
        [DataMember]
        public string Activity { get; set; }

        /// <summary>
        /// Not serialized; after a round trip EmployeeID is the only link left, and it may itself
        /// be null.
        /// </summary>
        public virtual Employee Employee { get; set; }


        #endregion
    }
}

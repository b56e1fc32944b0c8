/*
 * Subscription is a data-contract entity linking a notification, by NotificationID, to an
 * Entitlement string and to optional RoleID, GroupID and UserID keys, with audit fields. It has no
 * collections, so Initialise is empty and both the constructor and the OnDeserializing hook leave
 * every field at its default.
 */
#region --- Using ---
using System;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

#endregion

namespace LANBEREX.Infrastructure.Domain
{
    [DataContract]
    public class Subscription : EntityBase
    {
        #region Constructor
        public Subscription()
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
        public long SubscriptionID { get; set; }
        [DataMember]
        public Guid NotificationID { get; set; }

        /// <summary>
        /// RoleID, GroupID and UserID are each nullable; this class requires none of them and does
        /// not limit how many are set.
        /// </summary>
        [DataMember]
        public long? RoleID { get; set; }

        [DataMember]
        public long? GroupID { get; set; }

        [DataMember]
        public long? UserID { get; set; }

        [DataMember]
        public string Entitlement { get; set; }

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
        /// Outside the data contract, so a deserialized subscription has only NotificationID to
        /// find its notification.
        /// </summary>
        public virtual Notification Notification { get; set; }


        #endregion
    }
}

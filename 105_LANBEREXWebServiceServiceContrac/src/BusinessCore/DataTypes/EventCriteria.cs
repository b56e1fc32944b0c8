/*
 * Filter for event searches: a topic-name pattern, a set of event types, separate minimum and
 * maximum bounds on event time and on create time, and two user-id fields.
 */
using LANBEREX.Infrastructure.Domain.Constants.BusinessCore;

namespace LANBEREX.WebService.ServiceContracts.BusinessCore.DataTypes
{
    using System;
    using System.Runtime.Serialization;


    #region class EventCriteria
    [DataContract]
    public class EventCriteria
    {
        #region properties
        [DataMember]
        public string                    EventTopicNamePattern  { get; set; }

        /// <summary>
        /// An array, so one criteria object can name several event types; the type resolves to the
        /// EventTypes enum from the imported constants namespace.
        /// </summary>
        [DataMember]
        public EventTypes[]              EventTypes             { get; set; }

        /// <summary>
        /// Each time bound is a nullable DateTime of its own, so a range can be left open at either
        /// end.
        /// </summary>
        [DataMember]
        public DateTime?                 MinEventTime           { get; set; }

        [DataMember]
        public DateTime?                 MaxEventTime           { get; set; }
        [DataMember]
        public DateTime?                 MinCreateTime          { get; set; }

        [DataMember]
        public DateTime?                 MaxCreateTime          { get; set; }

        [DataMember]
        public long?                     UserID                 { get; set; }

        /// <summary>
        /// UserID and ExceptUserID are independent nullable ids; nothing in this type stops both
        /// from being set.
        /// </summary>
        [DataMember]
        public long?                     ExceptUserID           { get; set; }
        #endregion
    }
    #endregion
}

/*
 * Data contract for a matter approaching estimate notification: a notification type name, the
 * matter number as a long rather than text, the client name and the actioning user's name.
 */
using System;
using System.Runtime.Serialization;

namespace LANBEREX.Accounting.Interface.DataTypes
{
   [DataContract]
    public class MatterApproachingEstimateNotificationState
    {
        [DataMember]
        public String NotificationType { get; set; }

        [DataMember]
        public long MatterNumber { get; set; }

        [DataMember]
        public String ClientName { get; set; }

        [DataMember]
        public String ActionedBy { get; set; }
    }
}

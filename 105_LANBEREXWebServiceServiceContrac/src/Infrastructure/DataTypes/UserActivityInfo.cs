/*
 * Snapshot of one logged-on user's session: logon time, user id and names, last activity text and
 * time, last heartbeat, a system-admin flag and the user's BDSecurityToken.
 */
using LANBEREX.Infrastructure.Security;

namespace LANBEREX.WebService.ServiceContracts.Infrastructure.DataTypes
{
    using System;
    using System.Runtime.Serialization;

    [DataContract]
    public class UserActivityInfo
    {
        [DataMember]
        public DateTime LoggedOnAt { get; set; }
        [DataMember]
        public long UserID { get; set; }
        [DataMember]
        public string UserName { get; set; }
        [DataMember]
        public string FullName { get; set; }

        [DataMember]
        public string LastActivity { get; set; }

        [DataMember]
        public DateTime LastActivityOn { get; set; }
        /// <summary>
        /// Non-nullable DateTime, as are LoggedOnAt and LastActivityOn, so an unset value
        /// serializes as DateTime.MinValue.
        /// </summary>
        [DataMember]
        public DateTime LastHeartbeat { get; set; }
        [DataMember]
        public bool IsSystemAdmin { get; set; }
        [DataMember]
        public BDSecurityToken SecurityToken { get; set; }
    }
}

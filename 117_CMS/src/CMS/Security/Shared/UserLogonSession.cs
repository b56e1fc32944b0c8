using System;

namespace CMS.Security.Shared
{
    /// <summary>
    /// An individual unique session of a logon
    /// </summary>
    [Serializable]
    public class UserLogonSession
    {
        /// <summary>
        /// The StartTime of the logon
        /// </summary>
        public DateTime LogonTime;
        /// <summary>
        /// The last time of the server call
        /// </summary>
        public DateTime LastPingTime;
        /// <summary>
        /// The id of the user db row
        /// </summary>
        public int UserId;
        /// <summary>
        /// The username
        /// </summary>
        public string UserName;
        /// <summary>
        /// The user friendly name
        /// </summary>
        public string UserFriendlyName;
        /// <summary>
        /// The machine name that signed on from
        /// </summary>
        public string MachineName;
        /// <summary>
        /// The application name that signed on from
        /// </summary>
        public string ApplicationName;
        /// <summary>
        /// The Unique session id
        /// </summary>
        public string SessionId;
        /// <summary>
        /// Wether this is a concurrent license
        /// </summary>
        public bool IsConcurrent;
    }
}

/*
 * Pairs a logged-on user's IUserInfo with a session identifier and exposes both as read-only after
 * construction.
 */
using System;

namespace CMS.Business.User
{
    /// <summary>
    /// Implementer of ILogonContext interface
    /// </summary>
    [Serializable]
    public class LogonContext : ILogonContext
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="userInfo"></param>
        /// <param name="sessionId"></param>
        public LogonContext(IUserInfo userInfo, string sessionId)
        {
            _sessionId = sessionId;
            _userInfo = userInfo;
        }

        /// <summary>
        /// Both fields are set only in the constructor, which stores null arguments without
        /// checking them.
        /// </summary>
        private IUserInfo _userInfo;
        private string _sessionId;

        public string SessionId { get { return _sessionId; } }
        public IUserInfo UserInfo { get { return _userInfo; } }
    }
}

using System.Collections.Concurrent;
using CMS.Security.Shared;

namespace CMS.Remoting.Shared
{
    /// <summary>
    /// The logon sessions active in this server process, keyed by session id.
    /// </summary>
    public static class UserSessions
    {
        public static readonly ConcurrentDictionary<string, UserLogonSession> ActiveSessions = new ConcurrentDictionary<string, UserLogonSession>();
    }
}

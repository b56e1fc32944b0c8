/*
 * Builds a UserLogonContext for an internal administrator session, keyed by a session id. The
 * first call for a given id looks up the user named Admin, registers a new session in
 * UserSessions.ActiveSessions and returns a context for it. Later calls with the same id rebuild
 * the context from that stored session. When no Admin user exists, the method returns null and
 * registers nothing.
 */
using System;
using CMS.Business.Security.Shared;
using CMS.Remoting.Shared;

namespace CMS.Business.Security
{
    public class AdminUserLogonContext
    {
        /// <summary>
        /// Default session id: every caller of the one-argument overload shares this single entry
        /// in UserSessions.ActiveSessions.
        /// </summary>
        public static string ADMIN_SESSION_ID = "ServiceSession";

        public UserLogonContext CreateContext(string applicationName)
        {
            return CreateContext(applicationName, ADMIN_SESSION_ID);
        }

        public UserLogonContext CreateContext(string applicationName, string sessionId)
        {

            // On reuse, the user name and id come from the stored session, but the context carries
            // the applicationName passed now, not the one the session was created with.
            if (UserSessions.ActiveSessions.ContainsKey(sessionId))
            {
                CMS.Security.Shared.UserLogonSession session = UserSessions.ActiveSessions[sessionId];
                return new UserLogonContext(new UserLogonIdentity(session.UserName, session.SessionId, session.UserId), new string[0], applicationName);
            }

            AdminUserLogonContextDataSession sessionDB = new AdminUserLogonContextDataSession();

            int adminUserId = sessionDB.GetAdminUserId();

            // GetAdminUserId returns -1 when no user named Admin exists.
            if (adminUserId == -1)
                return null;

            CMS.Security.Shared.UserLogonSession newSession = new CMS.Security.Shared.UserLogonSession();
            newSession.LastPingTime = newSession.LogonTime = System.DateTime.Now;
            newSession.UserId = adminUserId;
            newSession.UserName = "Admin";
            newSession.UserFriendlyName = "User Administrator";
            newSession.MachineName = "Internal Session";
            newSession.ApplicationName = applicationName;
            newSession.SessionId = sessionId;
            newSession.IsConcurrent = true;  // so no critical sections are done

            // The session is stored under sessionId, so the lookup above finds it on later calls.
            UserSessions.ActiveSessions[sessionId] = newSession;

            return new Shared.UserLogonContext(new UserLogonIdentity("Admin", 
                newSession.SessionId, newSession.UserId), new string[0], applicationName);
        }

    }
}

/*
 * Serves a client's user-management calls. Each change to a user, group or role follows the same
 * order: run the pre hook, write through the data session, run the post hook, then fire a
 * notification stamped with the calling user's id. Saving a user who would become active first
 * passes the licence check. A logon passes both the licence check and a count of the distinct
 * users already holding sessions. Logon sessions live in the shared UserSessions.ActiveSessions
 * map, keyed by session id: the logon methods add to it, Logoff removes from it and the query
 * methods read it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using CMS.Business.DataDriven;
using CMS.Business.Exceptions;
using CMS.Business.JalteDor;
using CMS.Business.Notification;
using CMS.Business.Process;
using CMS.Business.Security;
using CMS.Business.Security.Data;
using CMS.Business.Security.Shared;
using CMS.Business.Util;
using CMS.Config;
using CMS.Data.User;
using CMS.Remoting.Shared;
using CMS.Security.Shared;

namespace CMS.Business.User
{
    /// <summary>
    /// Server session "UserMgmtSession": users, user groups and roles on their data sessions, with
    /// the authentication hooks around each change, and the logon sessions of this server. A logon
    /// needs a readable licence file (cms.license.file) that has not expired; its counts limit the
    /// active users and the users logged on at once.
    /// </summary>
    public class UserMgmtSession : AMgmtSession, IUserMgmtSession
    {
        public const string LICENSE_FILE_CONFIG = "cms.license.file";

        /// <summary>
        /// Built on first use by the UserGroups property, then reused for the life of this session
        /// object.
        /// </summary>
        private UserGroupDataSession userGroups = null;
        /// <summary>
        /// Resolved lazily in Notify and then kept. If resolving throws, it stays null, so the next
        /// Notify tries again.
        /// </summary>
        private INotificationPullSource notificationSession = null;

        public override string Name
        {
            get { return UserMgmtSessionName.NAME; }
        }

        private UserGroupDataSession UserGroups
        {
            get { return userGroups ?? (userGroups = new UserGroupDataSession()); }
        }

        /// <summary>
        /// Id of the user on whose behalf the current call runs; change notifications record it as
        /// their originator.
        /// </summary>
        private int CallerId
        {
            get { return UserLogonContextHelper.LoggedOnUserId; }
        }

        private void Notify(NotificationClass notificationClass, NotificationType type, object changed, int userId)
        {
            // Failures to resolve the notification session or to fire are logged and swallowed. A
            // change that is already stored is therefore never reported as failed because of its
            // notification.
            try
            {
                if (notificationSession == null)
                {
                    notificationSession = SessionResolver.Resolve<INotificationPullSource>("NotificationMgmtSession");
                }
                notificationSession.Fire(new ObjectEventArgs(notificationClass, type, changed, userId));
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error("Failed to send the user notification", e);
            }
        }

        #region Licence

        /// <summary>
        /// The licence this server runs under, or a NoLicenseLogonException when the file is
        /// missing, unreadable or past its subscription expiry.
        /// </summary>
        private JalteDor.JalteDor ValidLicense()
        {
            // The configured path wins; when no path is configured, license.xml in the
            // application's base directory is used.
            string file = CMSConfigurationSettings.GetConfigString(LICENSE_FILE_CONFIG, Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "license.xml"));
            JalteDor.JalteDor license = null;
            // A read failure is only logged here. It leaves license null, so the check below
            // throws NoLicenseLogonException.
            try
            {
                if (File.Exists(file))
                {
                    license = new LicenseReader().GetLicense(file);
                }
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error("The licence file " + file + " could not be read", e);
            }
            // Expiry is compared with local time, and only an expiry strictly earlier than now is
            // refused.
            if (license == null || license.SubscriptionExpiry < DateTime.Now)
            {
                throw new NoLicenseLogonException("No valid licence is installed on the server.");
            }
            return license;
        }

        /// <summary>
        /// Refuses to make a user active when the licence's count of active users is reached.
        /// </summary>
        private void CheckActiveUserLicense(IUserInfo userInfo)
        {
            // Inactive users never count against the licence, so saving one skips the licence
            // entirely, even when no licence file exists.
            if (!userInfo.Active)
            {
                return;
            }
            // A user without a stored id is new. Otherwise the stored record tells whether the
            // user is already active.
            IUserInfo stored = userInfo.ID == InfoBase.INVALID_ID ? null : UserDataSession.Instance.FindByPrimaryKey(userInfo.ID);
            // A user already active in the store keeps its seat, so updating an active user never
            // hits the limit. Only a new active user, or an inactive one being activated, is
            // counted.
            if (stored != null && stored.ID == userInfo.ID && stored.Active)
            {
                return;
            }
            JalteDor.JalteDor license = ValidLicense();
            // Loads every stored user and counts the active ones. With TotalActiveUsers 10 and 10
            // active users stored, activating another throws; with 9 stored, it passes.
            int active = UserDataSession.Instance.FindAll().Cast<IUserInfo>().Count(u => u.Active);
            // A negative TotalActiveUsers skips the limit altogether.
            if (license.TotalActiveUsers >= 0 && active >= license.TotalActiveUsers)
            {
                throw new LicenseException(string.Format("The licence allows {0} active users.", license.TotalActiveUsers));
            }
        }

        #endregion

        #region Users

        public DateTime ServerTime
        {
            get { return DateTime.Now; }
        }

        public bool CreateUser(ref IUserInfo userInfo)
        {
            // No data driven entity is created alongside the user.
            IDataDrivenInfo entityInfo = null;
            return CreateUserEx(ref userInfo, ref entityInfo);
        }

        /// <summary>
        /// The user's data driven entity is stored under the user's id.
        /// </summary>
        public bool CreateUserEx(ref IUserInfo userInfo, ref IDataDrivenInfo entityInfo)
        {
            // The licence check comes before the pre hook, so a refused activation runs no hooks.
            CheckActiveUserLicense(userInfo);
            AuthenticationHookHelper.RunPreCreateUserHook(userInfo);
            // On a failed create the method returns false before the entity create, the post hook
            // and the notification; the pre hook has already run by then.
            if (!UserDataSession.Instance.Create(ref userInfo))
            {
                return false;
            }
            if (entityInfo != null)
            {
                // userInfo is the object handed back through ref by the create above, so its ID is
                // the stored user's. This step must follow that create.
                entityInfo.ID = userInfo.ID;
                EntityUtil.Instance.Session.Create(ref entityInfo);
            }
            AuthenticationHookHelper.RunPostCreateUserHook(userInfo);
            Notify(NotificationClass.USER, NotificationType.CREATE, userInfo, CallerId);
            return true;
        }

        public bool UpdateUser(IUserInfo userInfo)
        {
            // Passing null leaves any data driven entity of the user untouched.
            return UpdateUserEx(userInfo, null);
        }

        public bool UpdateUserEx(IUserInfo userInfo, IDataDrivenInfo entityInfo)
        {
            CheckActiveUserLicense(userInfo);
            AuthenticationHookHelper.RunPreUpdateUserHook(userInfo);
            // The result of Update is not checked; the method returns true unless a call throws.
            UserDataSession.Instance.Update(userInfo);
            if (entityInfo != null)
            {
                EntityUtil.Instance.Session.Update(ref entityInfo);
            }
            AuthenticationHookHelper.RunPostUpdateUserHook(userInfo);
            Notify(NotificationClass.USER, NotificationType.UPDATE, userInfo, CallerId);
            return true;
        }

        public bool DeleteUser(IUserInfo userInfo)
        {
            AuthenticationHookHelper.RunPreDeleteUserHook(userInfo);
            // The delete uses the id alone. The other fields of userInfo reach only the hooks and
            // the notification.
            UserDataSession.Instance.Delete(userInfo.ID);
            AuthenticationHookHelper.RunPostDeleteUserHook(userInfo);
            Notify(NotificationClass.USER, NotificationType.DELETE, userInfo, CallerId);
            return true;
        }

        private UserIterator Users(Func<IUserInfo, bool> match)
        {
            // Loads every user and filters in memory. The iterator gets a newly built list, so
            // adding or removing entries in it does not affect later calls.
            return new UserIterator(new ArrayList(UserDataSession.Instance.FindAll().Cast<IUserInfo>().Where(match).ToList()));
        }

        public UserIterator GetAllActiveUsers(string userRole)
        {
            return Users(u => u.Active && u.HasRole(userRole));
        }

        public UserIterator GetAllActiveUsers()
        {
            return Users(u => u.Active);
        }

        public UserIterator GetAllInactiveUsers()
        {
            return Users(u => !u.Active);
        }

        private static IUserInfo Found(IUserInfo user)
        {
            // A result whose ID equals that of UserInfo.EmptyUser is treated like null, so callers
            // need only test for null.
            return user == null || user.ID == UserInfo.EmptyUser.ID ? null : user;
        }

        public IUserInfo GetUserByName(string emailID)
        {
            // The argument is matched as a user name through FindByName.
            return Found(UserDataSession.Instance.FindByName(emailID));
        }

        public IUserInfo GetUserByEmailID(string emailID)
        {
            return Found(UserDataSession.Instance.FindByEmailID(emailID));
        }

        public IUserInfo GetUserByID(int userID)
        {
            return Found(UserDataSession.Instance.FindByPrimaryKey(userID));
        }

        public IUserInfo GetUserByFriendlyName(string friendlyName)
        {
            return Found(UserDataSession.Instance.FindByFriendlyName(friendlyName));
        }

        #endregion

        #region Groups

        public List<IUserGroupInfo> GetAllUserGroups()
        {
            return UserGroups.FindAll();
        }

        public IUserGroupInfo CreateUserGroup(IUserGroupInfo userGroup)
        {
            AuthenticationHookHelper.RunPreCreateUserGroupHook(userGroup);
            // The post hook, the notification and the caller all receive the object Create
            // returns, not the one passed in.
            IUserGroupInfo created = UserGroups.Create(userGroup);
            AuthenticationHookHelper.RunPostCreateUserGroupHook(created);
            Notify(NotificationClass.USER_GROUP, NotificationType.CREATE, created, CallerId);
            return created;
        }

        public IUserGroupInfo UpdateUserGroup(IUserGroupInfo userGroup)
        {
            AuthenticationHookHelper.RunPreUpdateUserGroupHook(userGroup);
            IUserGroupInfo updated = UserGroups.Update(userGroup);
            AuthenticationHookHelper.RunPostUpdateUserGroupHook(updated);
            Notify(NotificationClass.USER_GROUP, NotificationType.UPDATE, updated, CallerId);
            return updated;
        }

        public void DeleteUserGroup(IUserGroupInfo userGroupId)
        {
            AuthenticationHookHelper.RunPreDeleteUserGroupHook(userGroupId);
            // Only the group's ID is used for the delete; the whole object goes to the hooks and
            // the notification.
            UserGroups.Delete(userGroupId.ID);
            AuthenticationHookHelper.RunPostDeleteUserGroupHook(userGroupId);
            Notify(NotificationClass.USER_GROUP, NotificationType.DELETE, userGroupId, CallerId);
        }

        public List<int> FindAllGroupsForUser(int userId)
        {
            return UserGroups.FindAllGroupsForUser(userId);
        }

        #endregion

        #region Roles

        public bool CreateUserRole(ref IUserRoleInfo userRoleInfo)
        {
            AuthenticationHookHelper.RunPreCreateRoleHook(userRoleInfo);
            UserRoleDataSession.Instance.Create(ref userRoleInfo);
            AuthenticationHookHelper.RunPostCreateRoleHook(userRoleInfo);
            Notify(NotificationClass.USER_ROLE, NotificationType.CREATE, userRoleInfo, CallerId);
            return true;
        }

        public bool DeleteUserRole(IUserRoleInfo userRoleInfo)
        {
            AuthenticationHookHelper.RunPreDeleteRoleHook(userRoleInfo);
            // Links between users and this role are deleted before the role row, so no link row
            // outlives its role.
            UserUserRoleSqlDataSession.Instance.DeleteByUserRoleID(userRoleInfo.ID);
            UserRoleDataSession.Instance.Delete(userRoleInfo.ID);
            AuthenticationHookHelper.RunPostDeleteRoleHook(userRoleInfo);
            Notify(NotificationClass.USER_ROLE, NotificationType.DELETE, userRoleInfo, CallerId);
            return true;
        }

        public bool UpdateUserRole(IUserRoleInfo userRoleInfo)
        {
            AuthenticationHookHelper.RunPreUpdateRoleHook(userRoleInfo);
            // Update takes the info by ref, so the post hook and the notification see whatever the
            // data session put back.
            UserRoleDataSession.Instance.Update(ref userRoleInfo);
            AuthenticationHookHelper.RunPostUpdateRoleHook(userRoleInfo);
            Notify(NotificationClass.USER_ROLE, NotificationType.UPDATE, userRoleInfo, CallerId);
            return true;
        }

        public UserRoleIterator GetAllUserRoles()
        {
            return new UserRoleIterator(UserRoleDataSession.Instance.FindAll());
        }

        public List<int> GetUsersForRole(int userRoleId)
        {
            return UserRoleDataSession.Instance.GetUsersForRole(userRoleId);
        }

        #endregion

        #region Logon sessions

        public void SetUserSession(UserLogonSession session)
        {
            // Adds the session, or replaces an existing entry with the same session id.
            UserSessions.ActiveSessions[session.SessionId] = session;
        }

        public bool IsLoggedOn(string userName, string applicationName)
        {
            // User and application names are compared ignoring case. The same user logged on to
            // another application does not count.
            return UserSessions.ActiveSessions.Values.Any(s => string.Compare(s.UserName, userName, true) == 0
                && string.Compare(s.ApplicationName, applicationName, true) == 0);
        }

        public ILogonContext Logon(string userName, string password, string machineName, string applicationName)
        {
            // The licence is checked before the user lookup. With no valid licence, every logon
            // fails with NoLicenseLogonException, even one with wrong credentials.
            JalteDor.JalteDor license = ValidLicense();
            IUserInfo user = GetUserByName(userName);
            // One message covers an unknown user, an inactive one and a wrong password. The stored
            // password is compared with a salted hash of the given one, computed with the user's
            // SecurityGuid; a null password is hashed as the empty string.
            if (user == null || !user.Active || user.Password != PasswordAuthenticationUtil.ComputeSaltedHash(password ?? string.Empty, user.SecurityGuid))
            {
                throw new InvalidLogonException(string.Format("The user name or password of '{0}' is not valid.", userName));
            }
            return StartSession(license, user, machineName, applicationName);
        }

        public ILogonContext LogonByJWTToken(string emailID, string machineName, string applicationName)
        {
            JalteDor.JalteDor license = ValidLicense();
            // Only the user's existence and active flag are tested; no credential is checked in
            // this method.
            IUserInfo user = GetUserByEmailID(emailID);
            if (user == null || !user.Active)
            {
                throw new InvalidLogonException(string.Format("No active user has the e-mail ID '{0}'.", emailID));
            }
            return StartSession(license, user, machineName, applicationName);
        }

        /// <summary>
        /// Opens a logon session unless the licence's count of users logged on at once is
        /// reached by other users (the server's own session aside).
        /// </summary>
        private ILogonContext StartSession(JalteDor.JalteDor license, IUserInfo user, string machineName, string applicationName)
        {
            // Counts distinct users holding sessions, leaving out the admin session and the user
            // now logging on, so a second session for the same user takes no extra licence. With
            // FloatingLicenses 5 and sessions of users 1, 2, 2, 3, 4 and 5, user 2 may log on
            // again (others = 4), but user 6 is refused (others = 5).
            int others = UserSessions.ActiveSessions.Values
                .Where(s => s.SessionId != AdminUserLogonContext.ADMIN_SESSION_ID && s.UserId != user.ID)
                .Select(s => s.UserId).Distinct().Count();
            // A negative FloatingLicenses skips the limit.
            if (license.FloatingLicenses >= 0 && others >= license.FloatingLicenses)
            {
                throw new NoLicenseLogonException(string.Format("All {0} licences are in use.", license.FloatingLicenses));
            }
            // The pre hook runs after the licence count and before anything is stored, so a
            // throwing hook leaves no session behind.
            AuthenticationHookHelper.RunPreLogonHook(user);
            UserLogonSession session = new UserLogonSession();
            // Both times take one DateTime.Now value, so a new session's last ping equals its
            // logon time.
            session.LastPingTime = session.LogonTime = DateTime.Now;
            session.UserId = user.ID;
            session.UserName = user.Name;
            session.UserFriendlyName = user.FriendlyName;
            session.MachineName = machineName;
            session.ApplicationName = applicationName;
            // A fresh GUID string keys the session in ActiveSessions and is the id returned in the
            // LogonContext, to be passed back to Logoff.
            session.SessionId = Guid.NewGuid().ToString();
            session.IsConcurrent = true;
            UserSessions.ActiveSessions[session.SessionId] = session;
            // The notification is stamped with the id of the user logging on rather than CallerId.
            Notify(NotificationClass.ACTIVEUSER, NotificationType.USER_LOGON, session, user.ID);
            AuthenticationHookHelper.RunPostLogonHook(user);
            return new LogonContext(user, session.SessionId);
        }

        public void Logoff(string sessionId)
        {
            UserLogonSession session;
            // A null or unknown session id is ignored, so a second Logoff with the same id does
            // nothing.
            if (sessionId == null || !UserSessions.ActiveSessions.TryGetValue(sessionId, out session))
            {
                return;
            }
            // If the user was deleted since logon, GetUserByID gives null and the hooks receive
            // null.
            IUserInfo user = GetUserByID(session.UserId);
            AuthenticationHookHelper.RunPreLogoffHook(user);
            UserSessions.ActiveSessions.TryRemove(sessionId, out session);
            Notify(NotificationClass.ACTIVEUSER, NotificationType.USER_LOGOFF, session, session.UserId);
            AuthenticationHookHelper.RunPostLogoffHook(user);
        }

        public new ServerStatus Ping()
        {
            return PingServerStatus();
        }

        public Dictionary<string, UserLogonSession> GetLoggedOnUsers()
        {
            // Returns a copy of the map, so the caller's dictionary does not change as sessions
            // come and go.
            return new Dictionary<string, UserLogonSession>(UserSessions.ActiveSessions);
        }

        /// <summary>
        /// Sends the message as an active-user notification to the users of the listed sessions.
        /// </summary>
        public void SendUserMessage(UserMessage message, List<string> sessionIds)
        {
            // Ids with no active session are skipped silently. A user with several listed sessions
            // gets one notification per session.
            foreach (string sessionId in sessionIds)
            {
                UserLogonSession session;
                if (UserSessions.ActiveSessions.TryGetValue(sessionId, out session))
                {
                    Notify(NotificationClass.ACTIVEUSER, NotificationType.UPDATE, message, session.UserId);
                }
            }
        }

        #endregion
    }
}

/*
 * Server-side contract for user administration and logon sessions. It covers user groups, users,
 * user roles, logon by password or by token, logoff, a ping, a list of logged-on sessions and
 * messages pushed to chosen sessions. SetUserSession takes a UserLogonSession. The Ex variants
 * create or update a user together with a data-driven entity.
 */
using System;
using System.Collections.Generic;
using CMS.Business.Process;
using CMS.Business.Util;
using CMS.Security.Shared;

namespace CMS.Business.User
{
    public interface IUserMgmtSession
    {
        void SetUserSession(UserLogonSession session);
        DateTime ServerTime { get; }
        List<IUserGroupInfo> GetAllUserGroups();
        IUserGroupInfo CreateUserGroup(IUserGroupInfo userGroup);
        IUserGroupInfo UpdateUserGroup(IUserGroupInfo userGroup);
        /// <summary>
        /// Takes the whole group info, even though the parameter is named userGroupId.
        /// </summary>
        void DeleteUserGroup(IUserGroupInfo userGroupId);
        List<int> FindAllGroupsForUser(int userId);
        /// <summary>
        /// Because the parameter is ref, an implementation can hand a different IUserInfo object
        /// back to the caller; the same holds for both arguments of CreateUserEx.
        /// </summary>
        bool CreateUser(ref IUserInfo userInfo);
        bool UpdateUser(IUserInfo userInfo);
        bool DeleteUser(IUserInfo userInfo);
        bool CreateUserEx(ref IUserInfo userInfo, ref DataDriven.IDataDrivenInfo entityInfo);
        bool UpdateUserEx(IUserInfo userInfo, DataDriven.IDataDrivenInfo entityInfo);
        UserIterator GetAllActiveUsers(string userRole);
        UserIterator GetAllActiveUsers();
        UserIterator GetAllInactiveUsers();
        /// <summary>
        /// The parameter is named emailID, the same as in GetUserByEmailID.
        /// </summary>
        IUserInfo GetUserByName(string emailID);
        IUserInfo GetUserByEmailID(string emailID);
        IUserInfo GetUserByID(int userID);
        bool CreateUserRole(ref IUserRoleInfo userRoleInfo);
        bool DeleteUserRole(IUserRoleInfo userRoleInfo);
        bool UpdateUserRole(IUserRoleInfo userRoleInfo);
        UserRoleIterator GetAllUserRoles();
        List<int> GetUsersForRole(int userRoleId);
        bool IsLoggedOn(string userName, string applicationName);
        ILogonContext Logon(string userName, string password, string machineName, string applicationName);
        /// <summary>
        /// Unlike Logon, it takes no password, only the email ID.
        /// </summary>
        ILogonContext LogonByJWTToken(string emailID, string machineName, string applicationName);
        void Logoff(string sessionId);
        ServerStatus Ping();
        Dictionary<string, UserLogonSession> GetLoggedOnUsers();
        void SendUserMessage(UserMessage message, List<string> sessionIds);
    }
}

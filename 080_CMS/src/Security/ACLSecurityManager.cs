/*
 * Keeps in memory the data for two access checks on records: role-based exclusion of whole models,
 * and per-record allow lists that can name users or user groups. A single instance is created when
 * the class is first used, and every user group is loaded at that point. The ACL and exclusion
 * maps start empty and are filled through the public properties. HasPermission grants access only
 * when both checks pass, and it denies on null input or on any exception.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CMS.Business.Security.Data;
using CMS.Business.User;
using CMS.Business.Notification;
using CMS.Business.DataDriven;
using System.Collections.Concurrent;
using CMS.Business;
using CMS.Business.Util;

namespace CMS.Security
{
    public class ACLSecurityManager
    {
        private static ACLSecurityManager INSTANCE = new ACLSecurityManager();

        /// <summary>
        /// Per-record permissions keyed by record ID; a record with no entry is open to every user.
        /// </summary>
        private ConcurrentDictionary<int, CasePermissions> aclList = new ConcurrentDictionary<int, CasePermissions>();

        /// <summary>
        /// Maps a role name, matched ignoring case, to the model IDs that users in that role may
        /// not see.
        /// </summary>
        private ConcurrentDictionary<string, List<string>> userRolesToExcludedCaseModels = new ConcurrentDictionary<string, List<string>>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// Group membership, used to expand a user into their groups for the per-record check.
        /// </summary>
        private ConcurrentDictionary<int, IUserGroupInfo> userGroupCache = new ConcurrentDictionary<int,IUserGroupInfo>();

        private ACLSecurityManager()
        {
            // Groups are loaded once here; after that the cache changes only through
            // UpdateUserGroup and DeleteUserGroup.
            foreach (IUserGroupInfo group in new UserGroupDataSession().FindAll())
            {
                userGroupCache.GetOrAdd(group.ID, group);
            }
        }

        /// <summary>
        /// Get the single in instance of the singleton class
        /// </summary>
        public static ACLSecurityManager Instance
        {
            get { return INSTANCE; }
        }

        public ConcurrentDictionary<int, CasePermissions> ACLPermissions
        {
            get { return aclList; }
        }

        public ConcurrentDictionary<string, List<string>> UserRoleExcludeModels
        {
            get { return userRolesToExcludedCaseModels; }
        }

        public bool HasPermission(IUserInfo userInfo, IDDInfoDescriptor infoDes)
        {
            if (userInfo == null || infoDes == null)
            {
                return false;
            }

            try
            {
                // Model exclusion is checked first, and the ACL lookup runs only if it passes; any
                // exception is logged and becomes a denial.
                return HasModelPermission(userInfo, infoDes.ModelId) && HasWhiteListBlackListPermission(userInfo.ID, infoDes.ID);
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(string.Format("Failed to lookup security permission for user {0} on case {1}", userInfo, infoDes.ID), e);

                return false;
            }
        }

        public bool HasPermission(int userId, IDDInfoDescriptor infoDes)
        {
            // A user ID that finds no user gives a null user, which the other overload denies.
            return HasPermission(CMS.Data.User.UserDataSession.Instance.FindByPrimaryKey(userId), infoDes);
        }

        public bool HasPermissionOnCaseType(int userId, ICaseInfoDescriptor caseDes)
        {
            return HasPermissionOnCaseType(CMS.Data.User.UserDataSession.Instance.FindByPrimaryKey(userId), caseDes);
        }

        public bool HasPermissionOnCaseType(IUserInfo userInfo, ICaseInfoDescriptor caseDes)
        {
            // Checks only model exclusions; per-record ACL entries are not consulted.
            return userInfo != null && caseDes != null && HasModelPermission(userInfo, caseDes.ModelId);
        }

        public bool HasWhiteListBlackListPermission(int userId, int infoId)
        {
            List<int> userGroups = new List<int>();
            foreach (IUserGroupInfo group in userGroupCache.Values)
            {
                if (group.UserIds.Contains(userId))
                {
                    userGroups.Add(group.ID);
                }
            }
            // The user is checked alongside each group that contains them, and access is granted
            // if any one of these checks passes. For example, user 7 is in groups 3 and 5, and
            // record 100 has an entry that allows only 5. The checks give false, true and false,
            // so access is granted. With no entry for 100, every check is true.
            List<int> usersToCheck = new List<int>(userGroups);
            usersToCheck.Add(userId);
            List<bool> result = new List<bool>();
            foreach (int userToCheck in usersToCheck)
            {
                result.Add(aclList.ContainsKey(infoId) ? aclList[infoId].HasPermission(userToCheck) : true);
            }

            bool hasPermission = result.Count == 0 ? true : result.Any(p => p);

            return hasPermission;
        }

        public bool HasModelPermission(IUserInfo userInfo, string modelId)
        {
            if (userInfo == null)
            {
                return false;
            }

            // With no exclusions configured, every model is allowed without looking at the user's
            // roles.
            if (userRolesToExcludedCaseModels.Count == 0)
            {
                return true;
            }

            // One role that excludes the model is enough to deny access, whatever the user's other
            // roles are; model IDs are compared ignoring case.
            foreach (IUserRoleInfo role in userInfo.UserRoles)
            {
                if (userRolesToExcludedCaseModels.ContainsKey(role.Name))
                {
                    List<string> excludedModels = userRolesToExcludedCaseModels[role.Name];

                    foreach (string excludedModel in excludedModels)
                    {
                        if (string.Compare(excludedModel, modelId, true) == 0)
                        {
                            return false;
                        }
                    }
                }
            }

            return true;
        }

        public void UpdateUserGroup(IUserGroupInfo userGroup)
        {
            // A new group is added. A known one is removed and re-added, so the cache holds the
            // object passed in. If another thread removes it between the check and TryRemove, the
            // new group is not added.
            if (!userGroupCache.ContainsKey(userGroup.ID))
            {
                userGroupCache.GetOrAdd(userGroup.ID, userGroup);
            }
            else
            {
                IUserGroupInfo outputGroup = null;
                if (userGroupCache.TryRemove(userGroup.ID, out outputGroup))
                {
                    userGroupCache.GetOrAdd(userGroup.ID, userGroup);
                }
            }

            // An update notification is fired whether the group was added or replaced.
            NotificationMgmtSessionSingleton.Session.Fire(new ObjectEventArgs(NotificationClass.USER_GROUP, NotificationType.UPDATE, userGroup, -1));
        }

        public void DeleteUserGroup(IUserGroupInfo userGroup)
        {
            // Only the cache entry is removed; no notification is fired and ACL entries that name
            // the group are left as they are.
            if (userGroupCache.ContainsKey(userGroup.ID))
            {
                IUserGroupInfo outputGroup = null;
                userGroupCache.TryRemove(userGroup.ID, out outputGroup);
            }
        }
    }
}

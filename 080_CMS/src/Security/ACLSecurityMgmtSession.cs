/*
 * Serves case and client access-control data from the in-memory maps held by ACLSecurityManager,
 * with ACLAuthorisationDataSession as the store behind them. In startup phase 1 it copies every
 * stored permission into ACLPermissions, then parses the role-exclusion setting into
 * UserRoleExcludeModels. Lookups read only those maps. SetPermissions writes the store first, runs
 * post-update hooks, then updates the map and fires a security notification followed by a case or
 * client notification. Whitelist and ACL map calls go straight to the data session.
 */
using System;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Linq;
using System.Data.SqlClient;

using CMS.Business.Exceptions;
using CMS.Business.Util;
using CMS.Business.Notification;
using CMS.Config;
using CMS.Data;
using CMS.Business.Case;
using CMS.Business.Client;
using CMS.Business.DataDriven;
using CMS.Data.User;
using CMS.Business.User;
using CMS.Data.Case;

namespace CMS.Security
{
    public class ACLSecurityMgmtSession : CMS.Business.AMgmtSession, IACLSecurityMgmtSession
    {
        public ACLSecurityMgmtSession() 
        {
        }
        public override string Name
        {
            // This name matches the string CaseSecurityMgmtSession passes to SessionResolver.
            get { return "ACLSecurityMgmtSession"; }
        }

        public override bool ComponentStartupPhase1()
        {
            // Both loads finish before startup phase 1 reports success. They use separate sources,
            // the data session and the configuration with the model cache.
            PrimeCache();
            LoadCaseInstancePermissions();
            return true;
        }

        public override void RegisterProcessStarted()
        {
            base.RegisterProcessStarted();
            // Reading Instance and discarding the result makes sure the manager exists once the
            // process has started.
            var _ = ACLSecurityManager.Instance;
        }

        //
        // All we want to supply here is a custom "Info" object that
        // is added to RTA and IC output.
        //
        public override Dictionary<string, string> GetComponentInfo()
        {
            try
            {
                var info = new Dictionary<string, string>();
                // Any failure here produces an empty dictionary rather than an exception.
                info.Add("Info Id to user list cache count", ACLSecurityManager.Instance.ACLPermissions.Count.ToString());
                return info;
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
                return new Dictionary<string, string>(0);
            }
        }
        //
        // Create an entry for mapping info_id from external id
        //
        public void CreateACLMap(int id, string externalId)
        {
            CMS.Data.Case.ACLAuthorisationDataSession.Instance.InsertACLMap(id, externalId);
        }
        //
        // Get AclMap id and type
        //
        public Tuple<int, string> GetACLMap(string externalId)
        {
            return CMS.Data.Case.ACLAuthorisationDataSession.Instance.GetACLMap(externalId);
        }

        //
        // Gets UserRoleExcludeModels, indicating model types that are excluded from a given user's role
        //
        public Dictionary<string, List<string>> GetUserRolesToExcludedCaseModels()
        {
            // Only the outer dictionary is new and case-insensitive; each value is the list object
            // the manager holds.
            Dictionary<string, List<string>> modelIdsByRoles = new Dictionary<string, List<string>>(StringComparer.OrdinalIgnoreCase);

            foreach (string key in ACLSecurityManager.Instance.UserRoleExcludeModels.Keys)
            {
                modelIdsByRoles[key] = ACLSecurityManager.Instance.UserRoleExcludeModels[key];
            }

            return modelIdsByRoles;
        }

        private bool HasPermissionOnCaseType(int userId, ICaseInfoDescriptor caseDes)
        {
            return ACLSecurityManager.Instance.HasPermissionOnCaseType(userId, caseDes);
        }

        public bool HasPermission(int userId, IDDInfoDescriptor infoDes)
        {
            return ACLSecurityManager.Instance.HasPermission(userId, infoDes);
        }

        /// <summary>
        /// Updates DB and manager static state to reflect the newly set permission
        /// </summary>
        public bool SetPermissions(IDDInfoDescriptor infoDes, CasePermissions permissions, int userId)
        {
            if (infoDes == null || permissions == null)
            {
                var error = "Invalid arguments to SetPermission";
                CMSLogger.Logger.Error(error);
                throw new ArgumentException(error);
            }
            try
            {
                // The store is updated first. A false result returns at once, with the cache and
                // notifications left untouched.
                bool result = ACLAuthorisationDataSession.Instance.Update(infoDes.ID, permissions);
                if (!result)
                    return false;

                IDataDrivenInfo dataDrivenInfo = null;
                // Only case and client descriptors get an info object, so other descriptor types
                // skip the hooks.
                if (infoDes is ICaseInfoDescriptor)
                    dataDrivenInfo = DDCaseMgmtSession.Session.GetCaseByCaseID(infoDes.ID) as IDataDrivenInfo;
                else if (infoDes is IClientInfoDescriptor)
                    dataDrivenInfo = ClientMgmtSession.Session.GetClientByID(infoDes.ID);

                if (dataDrivenInfo != null)
                {
                    // If the hooks fail, the method returns false before the cache update and both
                    // notifications.
                    if (CMS.Ui.DataDriven.Hooks.DDHooksHelper.RunPostUpdateHooks(dataDrivenInfo,  UserMgmtSingleton.Session.GetUserByID(userId), typeof(IDDServerCrudHook)) == false)
                    {
                        CMSLogger.Logger.Warn(string.Format("ACLSecurityRemoteMgmtSession: Update - post hooks failed for info {0}", infoDes.ID));
                        return false;
                    }
                }

                // The cache entry is written only after the store update and the hooks have
                // succeeded.
                ACLSecurityManager.Instance.ACLPermissions[infoDes.ID] = permissions;

                NotificationMgmtSessionSingleton.Session.Fire(new ObjectEventArgs(
                    NotificationClass.SECURITY, NotificationType.UPDATE, infoDes, userId));

                // A second event goes to the case or client class so listeners there see the
                // change too. Any descriptor that is not a case is sent as a client event.
                var clientOrCaseNotificationClass = infoDes is ICaseInfoDescriptor ? NotificationClass.CASE : NotificationClass.CLIENT;
                NotificationMgmtSessionSingleton.Session.Fire(new ObjectEventArgs(
                    clientOrCaseNotificationClass, NotificationType.UPDATE, infoDes, userId));

            }

            catch (Exception ex)
            {
                // An exception from any step above is logged and turned into a false result.
                CMSLogger.Logger.Error("Failed to set case security for id-" + infoDes.ID, ex);
                return false;
            }
            return true;
        }

        public Dictionary<int, CasePermissions> GetAllCasePermissions()
        {
            try
            {
                // Returns a copy of the cache as it stood during the loop. A null result means
                // reading it failed.
                var permissionsMap = new Dictionary<int, CasePermissions>();
                foreach (var key in ACLSecurityManager.Instance.ACLPermissions.Keys)
                {
                    CasePermissions permissions = ACLSecurityManager.Instance.ACLPermissions[key];
                    permissionsMap[key] = permissions;
                }
                return permissionsMap;
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error("Failed to lookup security permission all case permissions", ex);
            }
            return null;
        }

        public bool GetPermissions(IDDInfoDescriptor infoDes, out CasePermissions permissions)
        {
            // The out value is a fresh empty CasePermissions whenever the id is not cached or the
            // lookup fails, so callers must check the return value.
            permissions = new CasePermissions();

            try
            {
                if (!ACLSecurityManager.Instance.ACLPermissions.ContainsKey(infoDes.ID))
                {
                    return false;
                }

                permissions = ACLSecurityManager.Instance.ACLPermissions[infoDes.ID];

                return true;
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error("Failed to lookup security permission for case-" + infoDes.ID, ex);
                return false;
            }
        }

        private void PrimeCache()
        {
            // Stored entries overwrite cached ones with the same id. Ids already cached but
            // missing from the store stay in the cache.
            Dictionary<int, CasePermissions> allCasePermissions = ACLAuthorisationDataSession.Instance.FindAll();

            foreach (int caseID in allCasePermissions.Keys)
            {
                ACLSecurityManager.Instance.ACLPermissions[caseID] = allCasePermissions[caseID];
            }
        }

        private void LoadCaseInstancePermissions()
        {
            // A missing or empty setting leaves UserRoleExcludeModels unchanged.
            string configVal = CMSConfigurationSettings.GetConfigString("cms.case.security.roles.exclude",string.Empty);
            if (string.IsNullOrEmpty(configVal))
                return;

            /* Parse config value
             * <ACL_user_role><#-><model_category><#~><model_instance>;<ACL_user_role><#-><model_category><#~><model_instance>
                perm01-BO#~CASE
               Parse config value
            */
            string[] rows = configVal.Split(new[] { ";" }, StringSplitOptions.RemoveEmptyEntries);
            foreach (string row in rows)
            {
                // For "perm01-BO~CASE" this gives role "perm01" and remainder "BO~CASE", then
                // category "BO" and instance "CASE". A row with a second '-' splits into more than
                // two parts and is skipped.
                string[] cols = row.Split(new[] { "-" }, StringSplitOptions.RemoveEmptyEntries);
                if (cols.Length != 2) continue;
                string role = cols[0];
                string remainder = cols[1];
                string[] modelInfo = remainder.Split(new[] { "~" }, StringSplitOptions.RemoveEmptyEntries);
                string modelCategory = modelInfo[0];
                string modelInstance = modelInfo[1];

                string modelId = string.Empty;
                // The model list is read once for every row, not once for the whole
                // value.
                var models = DDMdlCache.Instance.GetModels(true);
                // The first model whose category and instance both match, ignoring case, supplies
                // the id. With no match the row is dropped.
                foreach (IDataDrivenModel model in models.Values)
                {
                    if (string.Compare(model.Category, modelCategory, true) == 0 &&
                        string.Compare(model.Instance, modelInstance, true) == 0)
                    {
                        modelId = model.ID;
                        break;
                    }
                }

                if (string.IsNullOrEmpty(modelId))
                    continue;

                // GetOrAdd returns the existing list for a role, so several rows for one role add
                // to the same list.
                ACLSecurityManager.Instance.UserRoleExcludeModels.GetOrAdd(role, new List<string>()).Add(modelId);
            }
        }

        public void SetDefaultWhitelistResources(List<ISecurityEntity> whitelistEntities)
        {
            CMS.Data.Case.ACLAuthorisationDataSession.Instance.SetDefaultWhitelistEntities(whitelistEntities);
        }

        public List<ISecurityEntity> GetDefaultWhitelistResources()
        {
            List<ISecurityEntity> whitelistResources = new List<ISecurityEntity>();
            // Each stored id is matched first against all users, active and inactive, then against
            // groups. An id that matches a user is never checked as a group, and an id that
            // matches neither is left out. The output follows the stored id order.
            List<int> defaultWhitelistEntityIds = CMS.Data.Case.ACLAuthorisationDataSession.Instance.GetDefaultWhitelistEntities();
            List<IUserInfo> allUsers = IteratorUtil.GetAllAndRelease<IUserInfo>(UserMgmtSingleton.Session.GetAllActiveUsers());
            allUsers.AddRange(IteratorUtil.GetAllAndRelease<IUserInfo>(UserMgmtSingleton.Session.GetAllInactiveUsers()));

            List<IUserGroupInfo> allUserGroups = UserMgmtSingleton.Session.GetAllUserGroups();
            foreach (int id in defaultWhitelistEntityIds)
            {
                IUserInfo info = allUsers.Where(x => x.ID == id).FirstOrDefault();
                if (info != null)
                {
                    whitelistResources.Add(info);
                    continue;
                }

                IUserGroupInfo groupInfo = allUserGroups.Where(x => x.ID == id).FirstOrDefault();
                if (groupInfo != null)
                {
                    whitelistResources.Add(groupInfo);
                    continue;
                }

            }

            return whitelistResources;
        }
    }
}

using System;
using System.Collections.Generic;
using System.Collections.Concurrent;
using CMS.Business.DataDriven;
using CMS.Business.Notification;
using CMS.Security;
using CMS.Business.Util;
using CMS.Business.User;
using System.Linq;
using CMS.Util;
using CMS.Ui.Notification;

namespace CMS.Ui.Proxie
{
    /// <summary>
    /// Security Class caches DD object permissions for rapid permission queries
    /// Converts cache to security sent by security admin
    /// </summary>
    public class ACLSecurityMgmtSessionProxy : IACLSecurityMgmtSession, INotificationSink
    {
        #region Member Variables

        private IACLSecurityMgmtSession aggregateSession = null;

        // Base Permissions and role based exceptions
        private ConcurrentDictionary <int, CasePermissions> caseIdToUsersList = null;  // caseid to a list of users
                                                                                        // with permissions

        // Definition of users with exceptions based on the role
        // UserRoleName : List of Case Model names.
        // Private cases whose case model is included in the exception list can not be seen by this user/role.
        // Public cases are always visible.  Public child cases by definition of a public case are also visible.
        private Dictionary<string, List<string>> _userRolesToExcludedCaseModels =
								new Dictionary<string, List<string>>(StringComparer.OrdinalIgnoreCase);

        // List of known user groups - cache to reduce network traffic
        private ConcurrentBag<IUserGroupInfo> userGroupCache = new ConcurrentBag<IUserGroupInfo>();

        #endregion

        #region Constructors

        public ACLSecurityMgmtSessionProxy(IACLSecurityMgmtSession session)
        {
            aggregateSession = session;

            // pre load the datasets for rapid reference
            try
            {
                // Copied entry by entry into a concurrent map because notification callbacks
                // replace entries while permission checks read them.
                Dictionary<int, CasePermissions> temp = aggregateSession.GetAllCasePermissions();
                caseIdToUsersList = new ConcurrentDictionary<int, CasePermissions>();

                foreach (int key in temp.Keys)
                {
                    caseIdToUsersList.TryAdd(key, temp[key]);
                }

                // This replaces the empty case-insensitive dictionary built at field
                // initialization, so role-name lookups ignore case only if the returned dictionary
                // was built that way.
                _userRolesToExcludedCaseModels = aggregateSession.GetUserRolesToExcludedCaseModels();

                // Sometimes a case id may be repeated but that's okay. Don't try to optimize with a HashSet<int> here.

                int notificationStandardId = Ui.Util.BusinessAdapter.Instance.Notification.Register(this,
                    EnumUtil.GetDescription(NotificationClass.SECURITY)
                    , NotificationType.UPDATE
                    , Priority.Normal);

                // Loaded last, after registering for notifications, so a failure here still throws
                // even though the proxy is already registered as a sink.
                userGroupCache = new ConcurrentBag<IUserGroupInfo>(Ui.Util.BusinessAdapter.Instance.User.GetAllUserGroups());
            }
            catch(Exception e)
            {
                string msg = "Failed to init SecurityMgmtSessionProxy";
                CMSLogger.Logger.Error(msg, e);
                // Any failure during preload is rethrown as TypeInitializationException, so
                // callers never receive a partly loaded proxy.
                throw new TypeInitializationException(msg, e);
            }
        }

        #endregion

        #region INotificationSink Members

        public void OnEvent(ObjectEventArgs securityEvent)
        {
            if (securityEvent == null)
                return;

            // The proxy is subscribed to security events; by the time an event arrives here
            // the aggregate session has already been updated, so it can be queried for the new permissions.
            if (NotificationHelper.IsEqual(securityEvent.EventClass, NotificationClass.SECURITY) && 
                securityEvent.EventType == NotificationType.UPDATE)
            {
                // We're only catering for case security.
                IDDInfoDescriptor iEntry = (IDDInfoDescriptor)securityEvent.EventObject;

                // The cast throws InvalidCastException for a non-descriptor event object; only a
                // null object is ignored quietly.
                if (iEntry == null)
                {
                    return;
                }

                CasePermissions newSecurityPermissions = null;
                // If the lookup fails, the old cached entry stays in place rather than being
                // removed.
                if (!aggregateSession.GetPermissions(iEntry, out newSecurityPermissions))
                {
                    return;  // failed update.
                }

                // replace the cached permissions
                // Replaced in one atomic step so a concurrent HasPermission never misses the key.
                caseIdToUsersList[iEntry.ID] = newSecurityPermissions;
                CMSLogger.Logger.Debug("Security- Received security event for case-" + iEntry.ID.ToString());
            }
        }

        #endregion

        #region IACLSecurityMgmtSession Members

        // If one of the user's roles excludes the case's model then return false;
        // Otherwise return true.
        private bool HasPermissionOnCaseType(int userId, ICaseInfoDescriptor caseDes)
        {
            // Most users to do not have these exclusions 
            if (_userRolesToExcludedCaseModels.Count == 0)
            {
                // With no exclusions at all, the user lookup is skipped entirely.
                return true;
            }

            // We need the user and the user roles
            IUserInfo user = UserMgmtSingleton.Session.GetUserByID(userId);
            // Every role is checked; a single excluding role denies the case even if other roles
            // of the same user do not exclude it.
            foreach (IUserRoleInfo userRoleInfo in user.UserRoles)
            {
                if (_userRolesToExcludedCaseModels.ContainsKey(userRoleInfo.Name))
                {
                    foreach (string caseModelName in _userRolesToExcludedCaseModels[userRoleInfo.Name])
                    {
                        // Case-insensitive match of model names, consistent with the
                        // case-insensitive role-name keys.
                        if (String.Compare(caseModelName, caseDes.ModelId, true) == 0)
                        {
                            return false;
                        }
                    }
                }
            }
            return true;
        }

         public Dictionary<string, List<string>> GetUserRolesToExcludedCaseModels()
          {
 				// Returns the live cached dictionary, not a copy, so callers that change it change
 				// the proxy's exclusions.
 				return _userRolesToExcludedCaseModels;
          }

        /// <summary>
        /// Order matters: role-based case-type exclusion first, then user-level lists, then
        /// group-level lists. A deny at any stage returns false; reaching the end returns true.
        /// </summary>
        public bool HasPermission(int userId, IDDInfoDescriptor infoDes)
        {
            try
            {
                // Do we have access from the case type?
                if(infoDes is ICaseInfoDescriptor && !HasPermissionOnCaseType(userId, infoDes as ICaseInfoDescriptor))
                {
                    return false;
                }

                // Now look for specific permissions
                // no authorization or legacy data hasn't been updated
                if (!caseIdToUsersList.ContainsKey(infoDes.ID))
                {
                    // No cached entry means the case is treated as open to everyone, so a missing
                    // entry grants access.
                    return true;  
                }

                // First check if the user is specifically excluded or authorized
                if (caseIdToUsersList[infoDes.ID].OnBlackOrWhiteList(userId))
                {
                    // Being on a list and permitted does not return early; group lists can still
                    // deny the user.
                    if (!caseIdToUsersList[infoDes.ID].HasPermission(userId))
                    {
                        return false;
                    }
                }

                // Then check if the user is excluded or authorized at the user group/role level
                List<int> groupIds = UserMgmtSingleton.Session.FindAllGroupsForUser(userId);
                foreach (int groupId in groupIds)
                {
                    if (caseIdToUsersList[infoDes.ID].OnBlackOrWhiteList(groupId))
                    {
                        // A user in groups 3 and 7 is denied if either group is denied on this
                        // case, regardless of the other.
                        if (!caseIdToUsersList[infoDes.ID].HasPermission(groupId))
                        {
                            return false;
                        }
                    }
                }

                return true;
            }
            catch(Exception e)
            {
                CMSLogger.Logger.Error(string.Format("Failed to lookup security permission for user {0} on case {1}", userId,
                    infoDes == null ? "null" : infoDes.ID.ToString()), e);

                // Any lookup error denies access rather than granting it.
                return false;
            }
        }

        public bool SetPermissions(IDDInfoDescriptor infoDes, CasePermissions permissions, int userId)
        {
            // A null userId cannot occur; only the descriptor and permissions are validated before
            // calling the server.
            if (infoDes == null || permissions == null)
            {
                string msg = "Invalid arguments to SetUnauthorised";
                CMSLogger.Logger.Error(msg);
                throw new ArgumentException(msg);
            }

            try
            {
                bool result = aggregateSession.SetPermissions(infoDes, permissions, userId);

                if (! result)
                {
                    // It has failed.  We won't update our local cache.
                    CMSLogger.Logger.Error("Failed to set case security for caseid-" + infoDes.ID.ToString());
                    // The cache and local listeners are left untouched when the server rejects the
                    // change.
                    return false;
                }

                //Make the permission local.  Don't wait for the notification to return
                EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(NotificationClass.SECURITY, NotificationType.UPDATE, infoDes));
                // The local security event makes OnEvent refresh this cache from the aggregate
                // session immediately; the indexing event is chosen by descriptor kind, client
                // versus case.
                NotificationClass targetLabel = infoDes is IClientInfoDescriptor ? NotificationClass.CLIENT : NotificationClass.CASE;
                EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(targetLabel, NotificationType.UPDATE, infoDes));
            }
            catch(Exception e)
            {
                CMSLogger.Logger.Error("Failed to set case security for id-" + infoDes.ID.ToString(), e);
                // Returns false even if the server update succeeded but a local notification
                // threw.
                return false;
            }

            return true;
        }

        public Dictionary<int, CasePermissions> GetAllCasePermissions()
        {
            // Returns a snapshot copy; changes to the returned dictionary do not affect the cache,
            // though the CasePermissions objects are shared.
            Dictionary<int, CasePermissions> result = new Dictionary<int, CasePermissions>();

            foreach (int key in caseIdToUsersList.Keys)
            {
                result[key] = caseIdToUsersList[key];
            }

            return result;
        }

        public bool GetPermissions(IDDInfoDescriptor infoDes, out CasePermissions permissions)
        {
            // A case with no cached entry yields an empty CasePermissions and true, matching
            // HasPermission's treatment of uncached cases as unrestricted.
            permissions = new CasePermissions();

            try
            {
                if (! caseIdToUsersList.ContainsKey(infoDes.ID))
                {
                    return true;
                }

                permissions = caseIdToUsersList[infoDes.ID];

                return true;
            }
            catch(Exception e)
            {
                // A null infoDes throws again here when building the message, so that exception
                // escapes instead of returning false.
                CMSLogger.Logger.Error("Failed to lookup security permission for case-" + infoDes.ID.ToString(), e);
                return false;
            }
        }

        public void CreateACLMap(int id, string externalId)
        {
            aggregateSession.CreateACLMap(id, externalId);
        }

        public Tuple<int, string> GetACLMap(string externalId)
        {
            return aggregateSession.GetACLMap(externalId);
        }

        public void SetDefaultWhitelistResources(List<ISecurityEntity> whitelistEntities)
        {
            aggregateSession.SetDefaultWhitelistResources(whitelistEntities);
        }

        public List<ISecurityEntity> GetDefaultWhitelistResources()
        {
            return aggregateSession.GetDefaultWhitelistResources();
        }

        #endregion

        private class CategoryAndInstance
        {
            public string Category { get; private set; }
            public string Instance { get; private set; }

            public CategoryAndInstance(string category, string instance)
            {
                Category = category;
                Instance = instance;
            }
        }
    }
}

/*
 * Connects the user-management view to role and user persistence, holding unsaved edits in two
 * private in-memory caches with a dirty flag per item. The constructor wires the view's events and
 * registers for USER_ROLE notifications; Shutdown, or the finalizer as a fallback, undoes that
 * registration. UserUpdated and RoleToFeatureUpdated edits are stored dirty and flag the view
 * dirty. Selections read the caches first, so unsaved edits stay visible. Save writes the dirty
 * mappings through the role controller and the dirty users through the user session, publishes
 * update notifications, clears the flags, and OnUiEvent forwards role notifications to the
 * user-to-role view.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using CMS.Business.Notification;
using CMS.Business.User;
using CMS.Business.Util;
using CMS.Business.Security.Shared;
using CMS.Ui.Util;
using log4net;
using CMS.Ui.Notification;
using NotificationMgmtSessionSingleton = CMS.Ui.Notification.NotificationMgmtSessionSingleton;
using CMS.Ui.User;

namespace CMS.User.Ui
{
    /// <summary>
    /// The SynchronizationContext goes to the UiEventSink base, and OnUiEvent is the override that
    /// receives the registered notifications.
    /// </summary>
    public class UserManagementViewController : UiEventSink
    {
        /// <summary>
        /// The view must already expose non-null UserToRoleView and RoleToFeatureView, because both
        /// are dereferenced at once. The five handlers attached here are exactly the five Shutdown
        /// detaches.
        /// </summary>
        public UserManagementViewController(IUserManagementView view, CMS.Business.Security.Shared.RoleController roleController, System.Threading.SynchronizationContext context)
            : base(context)
        {
            _view = view;
            _roleController = roleController;
            _view.TabSelected += OnViewTabSelected;
            _view.UserToRoleView.UserSelected += OnUserToRoleViewUserSelected;
            _view.UserToRoleView.UserUpdated += OnUserUpdated;
            _view.RoleToFeatureView.RoleSelected += OnRoleToFeatureRoleSelected;
            _view.RoleToFeatureView.RoleToFeatureUpdated += OnRoleToFeatureUpdated;
            // Registers for every notification type of the USER_ROLE class. The returned cookie
            // replaces the -1 that the cleanup paths treat as not registered.
            _roleCookie = NotificationMgmtSessionSingleton.Session.Register(this, CMS.Util.EnumUtil.GetDescription(NotificationClass.USER_ROLE), NotificationType.ALL);
        }

        /// <summary>
        /// Fallback unregistration when Shutdown was never called. Once Shutdown has reset the
        /// cookie to -1, this does nothing, so the registration is never released twice.
        /// </summary>
        ~UserManagementViewController()
        {
            // Clean up if session dies
            if (_roleCookie != -1)
                NotificationMgmtSessionSingleton.Session.Unregister(_roleCookie);
        }

        /// <summary>
        /// Unregisters first and then detaches the handlers. An exception skips the remaining steps
        /// but is only logged, never passed to the caller.
        /// </summary>
        public void Shutdown()
        {
            try
            {
                // Clean up
                if (_roleCookie != -1)
                {
                    NotificationMgmtSessionSingleton.Session.Unregister(_roleCookie);
                    // Resetting the cookie stops the finalizer from unregistering again.
                    _roleCookie = -1;
                }

                // Unassociated events
                _view.TabSelected -= OnViewTabSelected;
                _view.UserToRoleView.UserSelected -= OnUserToRoleViewUserSelected;
                _view.UserToRoleView.UserUpdated -= OnUserUpdated;
                _view.RoleToFeatureView.RoleSelected -= OnRoleToFeatureRoleSelected;
                _view.RoleToFeatureView.RoleToFeatureUpdated -= OnRoleToFeatureUpdated;
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
            }
        }

        /// <summary>
        /// Replaces any cached copy of this user with the given instance, flagged dirty, so later
        /// selection and Save use the edited object.
        /// </summary>
        private void OnUserUpdated(IUserInfo userInfo)
        {
            _userCache.Update(userInfo);
            _view.MarkDirty(true);
        }

        public void LoadView()
        {
            _view.LoadView();
        }

        /// <summary>
        /// progress must be non-null, because SaveDirty calls it unconditionally.
        /// </summary>
        public void Save(IProgressCallback progress)
        {
            // Save all dirty information that is not yet saved
            SaveDirty(progress);
        }

        /// <summary>
        /// Snapshots both dirty lists before writing, so the progress range is their combined
        /// count. For example, 3 dirty mappings and 2 dirty users give a range of 0 to 5. Mappings
        /// are written before users.
        /// </summary>
        private void SaveDirty(IProgressCallback progress)
        {
            // Save Roles To Features
            ReadOnlyCollection<IRoleToFeature> dirtyrolesToFeatures = _roleToFeatureCache.GetDirty();

            // Save dirty users
            ReadOnlyCollection<IUserInfo> dirtyUsers = _userCache.GetDirty();

            progress.SetRange(0, dirtyrolesToFeatures.Count + dirtyUsers.Count);
            progress.Begin();

            foreach (IRoleToFeature roleToFeature in dirtyrolesToFeatures)
            {
                // A null result is treated as the mapping no longer existing, so the entry is
                // dropped from the cache instead of being marked clean. That branch does not call
                // StepTo.
                IRoleToFeature updatedRole = _roleController.UpdateRoleToFeature(roleToFeature);
                if (updatedRole == null)
                {
                    // It was deleted
                    _roleToFeatureCache.Remove(roleToFeature.RoleId, roleToFeature.FeatureId);
                }
                else
                {
                    // notify that the feature mapping of this role has been changed
                    EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(NotificationClass.ROLE_TO_FEATURE.ToString(), NotificationType.UPDATE, updatedRole));

                    // Mark it clean
                    _roleToFeatureCache.SetDirty(roleToFeature.RoleId, roleToFeature.FeatureId, false);
                    progress.StepTo(1);
                }
            }

            // Saved users stay in the cache after their flag is cleared, so reselecting one still
            // shows the saved object.
            foreach (IUserInfo userInfo in dirtyUsers)
            {
                // Save the user
                UserMgmtSessionSingleton.Session.UpdateUser(userInfo);

                // Alert that a user has been updated
                EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(NotificationClass.USER.ToString(), NotificationType.UPDATE, userInfo));

                // Mark it clean
                _userCache.SetDirty(userInfo.ID, false);

                progress.StepTo(1);
            }

            // This is guaranteed to be saved already
            _view.MarkDirty(false);            
        }

        /// <summary>
        /// True when either cache holds at least one dirty entry. Each call builds fresh lists
        /// under the caches' locks.
        /// </summary>
        public bool IsDirty()
        {
            return _roleToFeatureCache.GetDirty().Count > 0 || _userCache.GetDirty().Count > 0;
        }

        /// <summary>
        /// Collects the friendly names of users affected by unsaved changes: users edited directly,
        /// plus every active user holding a role whose mappings are dirty. For example, edited user
        /// A and a dirty mapping for role 7, held by active users B and C, give [A, B, C].
        /// </summary>
        public List<String> GetDirtyUserNames()
        {
            List<String> userNames = new List<string>();

            foreach (IUserInfo userInfo in _userCache.GetDirty())
            {
                // Duplicates are detected by FriendlyName, so two users sharing a name appear
                // once.
                if (!userNames.Contains(userInfo.FriendlyName))
                {
                    userNames.Add(userInfo.FriendlyName);
                }
            }

            // Distinct role ids of dirty mappings, used below to find users affected only through
            // a role.
            List<int> dirtyRoleIds = new List<int>();
            foreach (IRoleToFeature roleToFeature in _roleToFeatureCache.GetDirty())
            {
                if (!dirtyRoleIds.Contains(roleToFeature.RoleId))
                {
                    dirtyRoleIds.Add(roleToFeature.RoleId);
                }
            }

            // The full active-user fetch happens only when some mapping is dirty.
            if (dirtyRoleIds.Count > 0)
            {
                // We need to search for users with this role and add them in as well
                ArrayList allUsers = IteratorUtil.GetAllAndRelease(UserSessionProxy.Instance.GetAllActiveUsers());
                // Each ArrayList element is cast to IUserInfo by the foreach.
                foreach (IUserInfo userInfo in allUsers)
                {
                    foreach (IUserRoleInfo roleInfo in userInfo.UserRoles)
                    {
                        if (dirtyRoleIds.Contains(roleInfo.ID) && !userNames.Contains(userInfo.FriendlyName))
                            userNames.Add(userInfo.FriendlyName);
                    }
                }
            }

            return userNames;
        }

        /// <summary>
        /// Stores the edit under its own RoleId: it replaces the entry with the same FeatureId or
        /// is appended, and either way it is flagged dirty.
        /// </summary>
        private void OnRoleToFeatureUpdated(IRoleToFeature roleToFeature)
        {
            _view.MarkDirty(true);
            _roleToFeatureCache.Update(roleToFeature.RoleId, roleToFeature);
        }

        /// <summary>
        /// The view receives the role's mappings and then the active users holding that role.
        /// </summary>
        private void OnRoleToFeatureRoleSelected(IUserRoleInfo roleInfo)
        {
            // Get the RoleToFeatures from the cache (or database if it's not in the cache)
            // Note: we load from the cache if there is anything there because that is also
            // storing things that have been marked dirty in the class. If it not there, we
            // have to load from the database.
            ReadOnlyCollection<IRoleToFeature> rolesToFeatures = _roleToFeatureCache.GetRolesToFeaturesForRole(roleInfo.ID);

            if (rolesToFeatures == null)
            {
                // Only results whose RoleId equals the selected role are kept; anything else
                // returned is discarded before caching.
                List<IRoleToFeature> allRolesToFeatures = _roleController.GetRolesToFeatures(roleInfo.ID);

                // Make this only have features for this role in it
                List<IRoleToFeature> currentRolesToFeatures = new List<IRoleToFeature>();
                foreach (IRoleToFeature rtf in allRolesToFeatures)
                {
                    if (rtf.RoleId == roleInfo.ID)
                        currentRolesToFeatures.Add(rtf);
                }

                rolesToFeatures = currentRolesToFeatures.AsReadOnly();

                // Stored clean. The cache builds its own wrapper list, so later edits do not
                // change the read-only collection already handed to the view.
                _roleToFeatureCache.Add(roleInfo.ID, currentRolesToFeatures);
            }

            _view.RoleToFeatureView.LoadFeaturesForRole(roleInfo, rolesToFeatures);

            // Load users for this role
            ArrayList users = IteratorUtil.GetAllAndRelease(UserSessionProxy.Instance.GetAllActiveUsers(roleInfo.Name));
            _view.RoleToFeatureView.LoadUsersForRole(roleInfo, users.Cast<IUserInfo>().ToList());
        }

        /// <summary>
        /// Properties come from the instance the view passed in. Roles come from the cached edited
        /// copy if one exists, so unsaved role changes for that user survive reselection.
        /// </summary>
        private void OnUserToRoleViewUserSelected(IUserInfo userInfo)
        {
            // A null selection leaves the view unchanged.
            if (userInfo == null) return; // Sanity check

            _view.UserToRoleView.SetUserProperties(userInfo);

            // Use the cached version of this user
            IUserInfo dirtyUserInfo = _userCache.GetUser(userInfo.ID);
            if (dirtyUserInfo != null)
            {
                userInfo = dirtyUserInfo;
            }

            _view.UserToRoleView.LoadRolesForUser(userInfo);
        }

        private void OnViewTabSelected(String tabName)
        {
            _view.LoadSubView(tabName);
        }

        /// <summary>
        /// Returns only cached mappings, matched by each mapping's RoleId across all buckets. A
        /// role never selected or edited yields an empty collection, and the database is not
        /// queried.
        /// </summary>
        public ReadOnlyCollection<IRoleToFeature> GetRoleToFeatures(int roleId)
        {
            return _roleToFeatureCache.Get(roleId);
        }

        /// <summary>
        /// Events whose payload is not an IUserRoleInfo are ignored. CREATE, UPDATE and DELETE map
        /// to AddRole, UpdateRole and RemoveRole. Any other type does nothing, and view exceptions
        /// are logged, not propagated.
        /// </summary>
        public override void OnUiEvent(Business.Notification.ObjectEventArgs e)
        {
            IUserRoleInfo userRoleInfo = e.EventObject as IUserRoleInfo;
            if (userRoleInfo == null) return;

            try
            {
                switch (e.EventType)
                {
                    case NotificationType.CREATE:
                        _view.UserToRoleView.AddRole(userRoleInfo);
                        break;
                    case NotificationType.UPDATE:
                        _view.UserToRoleView.UpdateRole(userRoleInfo);
                        break;
                    case NotificationType.DELETE:
                        _view.UserToRoleView.RemoveRole(userRoleInfo);
                        break;
                }
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
            }
        }

        /// <summary>
        /// Holds mappings per role id, each with a dirty flag. Database loads start clean, edits
        /// arrive dirty, and saving clears the flags or removes entries. Each public member takes
        /// _cacheLocker, and each read returns a newly built list, so callers can iterate it while
        /// the cache changes.
        /// </summary>
        private class RoleToFeatureCache
        {
            /// <summary>
            /// Pairs a mapping with its unsaved-changes flag. The one-argument constructor leaves
            /// Dirty false.
            /// </summary>
            private class RoleToFeatureDirtyWrapper
            {
                public RoleToFeatureDirtyWrapper(IRoleToFeature roleToFeature)
                {
                    RoleToFeature = roleToFeature;
                }

                public RoleToFeatureDirtyWrapper(IRoleToFeature roleToFeature, bool dirty)
                {
                    RoleToFeature = roleToFeature;
                    Dirty = dirty;
                }

                public IRoleToFeature RoleToFeature { get; set; }
                public bool Dirty { get; set; }
            }

            /// <summary>
            /// Keyed by role id. Add and Update store under the caller's roleId, while Get and
            /// GetDirty scan every list regardless of key.
            /// </summary>
            private Dictionary<int, List<RoleToFeatureDirtyWrapper>> _cache = new Dictionary<int, List<RoleToFeatureDirtyWrapper>>();
            private object _cacheLocker = new object();
            
            private IRoleToFeature ConvertToRoleToFeature(RoleToFeatureDirtyWrapper wrapper)
            {
                return wrapper.RoleToFeature;
            }

            /// <summary>
            /// Gives every mapping the same dirty flag. The caller's list is not kept, only its
            /// elements.
            /// </summary>
            private List<RoleToFeatureDirtyWrapper> ToWrapperList(List<IRoleToFeature> rolesToFeature, bool dirty)
            {
                List<RoleToFeatureDirtyWrapper> wrappedFeatures = new List<RoleToFeatureDirtyWrapper>();
                foreach (IRoleToFeature rtf in rolesToFeature)
                {
                    wrappedFeatures.Add(new RoleToFeatureDirtyWrapper(rtf, dirty));
                }
                return wrappedFeatures; 
            }


            public ReadOnlyCollection<IRoleToFeature> Get(int roleId)
            {
                List<IRoleToFeature> rtfs = new List<IRoleToFeature>();
                lock (_cacheLocker)
                {
                    foreach (List<RoleToFeatureDirtyWrapper> rtfDirtyWrapperList in _cache.Values)
                    {
                        foreach (RoleToFeatureDirtyWrapper rtfDirtyWrapper in rtfDirtyWrapperList)
                        {
                            // Filters on the mapping's own RoleId, not on the dictionary key.
                            if (rtfDirtyWrapper.RoleToFeature.RoleId == roleId)
                            {
                                rtfs.Add(rtfDirtyWrapper.RoleToFeature);
                            }
                        }
                    }
                }
                return rtfs.AsReadOnly();
            }

            /// <summary>
            /// Results follow dictionary enumeration and then list order, which sets the order in
            /// which Save writes the mappings.
            /// </summary>
            public ReadOnlyCollection<IRoleToFeature> GetDirty()
            {
                List<IRoleToFeature> rtfs = new List<IRoleToFeature>();
                lock (_cacheLocker)
                {
                    foreach (List<RoleToFeatureDirtyWrapper> rtfDirtyWrapperList in _cache.Values)
                    {
                        foreach (RoleToFeatureDirtyWrapper rtfDirtyWrapper in rtfDirtyWrapperList)
                        {
                            if (rtfDirtyWrapper.Dirty)
                            {
                                rtfs.Add(rtfDirtyWrapper.RoleToFeature);
                            }
                        }
                    }
                }
                return rtfs.AsReadOnly();
            }

            /// <summary>
            /// Null means the role was never cached, which the caller uses as the cue to load from
            /// the controller. An empty cached list comes back as an empty collection, not null.
            /// </summary>
            public ReadOnlyCollection<IRoleToFeature> GetRolesToFeaturesForRole(int roleId)
            {
                lock (_cacheLocker)
                {
                    if (_cache.ContainsKey(roleId))
                        return _cache[roleId].ConvertAll<IRoleToFeature>(ConvertToRoleToFeature).AsReadOnly();
                }
                return null;
            }

            /// <summary>
            /// Replaces the role's whole list with clean wrappers, discarding any dirty edits held
            /// for that role.
            /// </summary>
            public void Add(int roleId, List<IRoleToFeature> mappings)
            {
                lock (_cacheLocker)
                {
                    if (_cache.ContainsKey(roleId))
                    {
                        _cache[roleId] = ToWrapperList(mappings, false);
                    }
                    else
                    {
                        _cache.Add(roleId, ToWrapperList(mappings, false));
                    }
                }
            }

            /// <summary>
            /// Null is ignored. Within the role's list, matching is by FeatureId only. For example,
            /// if role 3 holds F1 and F2 clean, updating F2 leaves two entries with F2 dirty, and
            /// updating F9 appends a third. An unknown role gets a new one-item dirty list.
            /// </summary>
            public void Update(int roleId, IRoleToFeature roleToFeature)
            {
                if (roleToFeature == null) return;

                lock (_cacheLocker)
                {
                    if (!_cache.ContainsKey(roleId))
                    {
                        _cache.Add(roleId, ToWrapperList(new List<IRoleToFeature>() { roleToFeature }, true));
                    }
                    else
                    {
                        int index = _cache[roleId].FindIndex(x => x.RoleToFeature.FeatureId == roleToFeature.FeatureId);
                        if (index < 0)
                        {
                            _cache[roleId].Add(new RoleToFeatureDirtyWrapper(roleToFeature, true));
                        }
                        else
                        {
                            _cache[roleId][index].RoleToFeature = roleToFeature;
                            _cache[roleId][index].Dirty = true;
                        }
                    }
                }
            }

            /// <summary>
            /// Matches on both the RoleId and the FeatureId of the mapping. It does nothing when
            /// the role or the pair is absent.
            /// </summary>
            public void SetDirty(int roleId, Guid featureId, bool dirty)
            {
                lock (_cacheLocker)
                {
                    if (_cache.ContainsKey(roleId))
                    {
                        int index = _cache[roleId].FindIndex(x => x.RoleToFeature.RoleId == roleId && x.RoleToFeature.FeatureId == featureId);
                        if (index != -1)
                        {
                            _cache[roleId][index].Dirty = dirty;
                        }
                    }
                }
            }

            /// <summary>
            /// Removes the first entry matching both ids. It does nothing when the role or the pair
            /// is absent.
            /// </summary>
            public void Remove(int roleId, Guid featureId)
            {
                lock (_cacheLocker)
                {
                    if (_cache.ContainsKey(roleId))
                    {
                        int index = _cache[roleId].FindIndex(x => x.RoleToFeature.RoleId == roleId && x.RoleToFeature.FeatureId == featureId);
                        if (index != -1)
                        {
                            _cache[roleId].RemoveAt(index);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// One wrapper per user id holding the latest edited IUserInfo. Entries enter only through
        /// Update, so each cached user was edited at some point, and saving clears the flag without
        /// removing the entry.
        /// </summary>
        private class UserCache
        {
            private class UserDirtyWrapper
            {
                public UserDirtyWrapper(IUserInfo userInfo)
                {
                    UserInfo = userInfo;
                }

                public UserDirtyWrapper(IUserInfo userInfo, bool dirty)
                {
                    UserInfo = userInfo;
                    Dirty = dirty;
                }

                public IUserInfo UserInfo { get; set; }
                public bool Dirty { get; set; }
            }

            private Dictionary<int, UserDirtyWrapper> _cache = new Dictionary<int, UserDirtyWrapper>();
            private object _cacheLocker = new object();

            private IUserInfo ConvertToRoleToFeature(UserDirtyWrapper wrapper)
            {
                return wrapper.UserInfo;
            }

            /// <summary>
            /// Does nothing for users that are not in the cache.
            /// </summary>
            public void SetDirty(int userId, bool dirty)
            {
                lock (_cacheLocker)
                {
                    if (_cache.ContainsKey(userId))
                    {
                        _cache[userId].Dirty = dirty;
                    }
                }
            }


            /// <summary>
            /// Returns a new list of the users whose flag is still set.
            /// </summary>
            public ReadOnlyCollection<IUserInfo> GetDirty()
            {
                List<IUserInfo> users = new List<IUserInfo>();
                lock (_cacheLocker)
                {
                    foreach (UserDirtyWrapper userWrapper in _cache.Values)
                    {
                        if (userWrapper.Dirty)
                        {
                            users.Add(userWrapper.UserInfo);
                        }
                    }
                }
                return users.AsReadOnly();
            }

            /// <summary>
            /// Returns the cached object even when it is clean, because saved users stay cached.
            /// Null means the user was never edited.
            /// </summary>
            public IUserInfo GetUser(int userId)
            {
                lock (_cacheLocker)
                {
                    if (_cache.ContainsKey(userId))
                        return _cache[userId].UserInfo;
                }
                return null;
            }

            /// <summary>
            /// Null is ignored. Otherwise a new dirty wrapper always replaces any earlier one, so
            /// the latest instance wins.
            /// </summary>
            public void Update(IUserInfo userInfo)
            {
                if (userInfo == null) return;

                lock (_cacheLocker)
                {
                    if (_cache.ContainsKey(userInfo.ID))
                    {
                        _cache[userInfo.ID] = new UserDirtyWrapper(userInfo, true);
                    }
                    else
                    {
                        _cache.Add(userInfo.ID, new UserDirtyWrapper(userInfo, true));
                    }
                }
            }
        }

        IUserManagementView _view = null;
        /// <summary>
        /// Mappings loaded or edited during this session, read before going to the role controller.
        /// </summary>
        private RoleToFeatureCache _roleToFeatureCache = new RoleToFeatureCache();
        private UserCache _userCache = new UserCache();
        private CMS.Business.Security.Shared.RoleController _roleController = null;
        /// <summary>
        /// -1 means no notification registration is active. The constructor sets it and Shutdown
        /// resets it.
        /// </summary>
        private int _roleCookie = -1;
    }
}

/*
 * Keeps a role-to-feature cache in step with notifications. Register subscribes this object to a
 * notification source twice, once for role-to-feature events and once for user events, and stores
 * each returned cookie; Unregister releases each registration whose cookie is set. OnEvent handles
 * the events: any event carrying an object clears the cache's per-user permission data, and
 * role-to-feature events also add, replace or remove the changed entry.
 */
using System;

using CMS.Security.Shared;
using CMS.Business.Notification;
using CMS.Business.Util;
using CMS.Util;

namespace CMS.Business.Security
{
	/// <summary>
	/// Summary description for RoleToFeatureServerCacheEvenkSink.
	/// </summary>
	public class RoleToFeatureServerCacheEvenkSink : Shared.IRoleToFeatureCacheEventSink, INotificationSink
	{
		private Shared.IRoleToFeatureCache _roleToFeatureCache = null;
		private INotificationSource _notifySource = null;

		/// <summary>
		/// -1 means not registered. Register only subscribes for a cookie still at -1, so a second
		/// call makes no second subscription.
		/// </summary>
		private int _cookie = -1, _userCookie = -1;


		public RoleToFeatureServerCacheEvenkSink(Shared.IRoleToFeatureCache cache,
			INotificationSource notifySession)
		{
			_roleToFeatureCache = cache;
			_notifySource = notifySession;
		}

		#region IRoleToFeatureCacheEventSink Members

		/// <summary>
		/// OnEvent
		/// </summary>
		/// <param name="e"></param>
		public void OnEvent(ObjectEventArgs e)
		{
			if (e == null || e.EventObject == null)
				return;

            
			try
			{
				// This runs before the class is checked, so a user event, which gets no further
				// handling, still drops the cached permissions.
				_roleToFeatureCache.ClearUserPermissionCache();

				if (NotificationHelper.IsEqual(e.EventClass, NotificationClass.USER))
			    {
                    
			        // Do nothing
			    }
                else if (NotificationHelper.IsEqual(e.EventClass, NotificationClass.ROLE_TO_FEATURE))
                {
                    Shared.IRoleToFeature roleToFeature = e.EventObject as Shared.IRoleToFeature;
                    
                    // An event object of another type is ignored, though the permission cache has
                    // already been cleared.
                    if (roleToFeature == null)
                        return;

                    switch (e.EventType)
                    {
                        // CREATE and UPDATE are handled alike: an entry missing from the cache is
                        // added and an existing one replaced.
                        case NotificationType.CREATE:
                        case NotificationType.UPDATE:
                            _roleToFeatureCache.UpdateOrAdd(roleToFeature);
                            break;
                        case NotificationType.DELETE:
                            _roleToFeatureCache.Remove(roleToFeature);
                            break;

                        default: break;
                    }
                }

			}
			catch (Exception sqlex)
			{

				// Errors are logged and not rethrown, so a failed update leaves the cache entry
				// unchanged and the exception does not reach the caller of OnEvent.
				CMSLogger.Logger.Error(sqlex);
			}
		}

		#endregion

		#region IDataDrivenService Member
		public void Register()
		{
			if (_cookie == -1)
			{
				// The two classes are named differently: ToString for role-to-feature and
				// EnumUtil.GetDescription for user. Switching either changes the string handed to
				// the source.
				_cookie = _notifySource.Register(
						this, NotificationClass.ROLE_TO_FEATURE.ToString(), NotificationType.ALL);
			}

			if (_userCookie == -1)
			{
				_userCookie = _notifySource.Register(
						this, EnumUtil.GetDescription(NotificationClass.USER), NotificationType.ALL);
			}

		}

		public void Unregister()
		{
			if (_cookie != -1)
				_notifySource.Unregister(_cookie);
			if (_userCookie != -1)
				_notifySource.Unregister(_userCookie);
		}

		#endregion
	} // End RoleToFeatureServerCacheEvenkSink class
}

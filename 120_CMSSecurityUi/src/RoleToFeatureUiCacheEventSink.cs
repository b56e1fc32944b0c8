/*
 * Keeps a role-to-feature cache in step with change notifications by subscribing to
 * role-to-feature and user events through a notification source. Register starts both
 * subscriptions and Unregister releases them. Every event that carries an object clears cached
 * user permissions, and role-to-feature events also add, update or remove that entry.
 */
using System;
using System.Collections.Generic;
using System.Threading;

using log4net;

using CMS.Util;
using CMS.Business.Util;
using CMS.Business.Notification;
using CMS.Business.Security.Shared;

using CMS.Ui.Notification;

namespace CMS.Security.Ui
{
	public class RoleToFeatureUiCacheEventSink : UiEventSink, IRoleToFeatureCacheEventSink
	{
		private INotificationSource _notifySession = null;
		private IRoleToFeatureCache _roleToFeatureCache = null;

		public RoleToFeatureUiCacheEventSink( IRoleToFeatureCache roleToFeatureCache, INotificationSource notifySession, SynchronizationContext context )
			:base(context)
		{
			_roleToFeatureCache = roleToFeatureCache;
			_notifySession = notifySession;
		}

		/// <summary>
		/// A value of -1 means not subscribed. Otherwise it holds the cookie from Register, so
		/// repeat calls don't subscribe twice and Unregister knows what to release.
		/// </summary>
		private int _cookie = -1;
		private int _userCookie = -1;
		public void Register()
		{
			if (_cookie == -1)
			{
				_cookie = _notifySession.Register(this, NotificationClass.ROLE_TO_FEATURE.ToString(), NotificationType.ALL);
			}
			if (_userCookie == -1)
			{
				_userCookie = _notifySession.Register(this, EnumUtil.GetDescription(NotificationClass.USER), NotificationType.ALL);
			}
		}

		public void Unregister()
		{
			if (_cookie != -1)
			{
				_notifySession.Unregister(  _cookie );
				_cookie = -1;
			}

			if (_userCookie != -1)
			{
				_notifySession.Unregister(_userCookie);
				_userCookie = -1;
			}
		}

		public override void OnUiEvent( CMS.Business.Notification.ObjectEventArgs e )
		{
			if (e == null || e.EventObject == null)
				return;
			try
			{
				// This runs for every event class, so user events need nothing more. The empty
				// USER branch only keeps them out of the role-to-feature handling.
				_roleToFeatureCache.ClearUserPermissionCache();

				if (NotificationHelper.IsEqual(e.EventClass, NotificationClass.USER))
				{
				}
				else if (NotificationHelper.IsEqual(e.EventClass, NotificationClass.ROLE_TO_FEATURE))
				{
					//If a RoleToFeature object is changed then update the RoleToFeatureCache
					IRoleToFeature roleToFeature = e.EventObject as IRoleToFeature;
					if (roleToFeature == null)
						return;

					// Any other event type leaves the cache entry unchanged.
					switch (e.EventType)
					{
						case NotificationType.CREATE:
						case NotificationType.UPDATE:
							_roleToFeatureCache.UpdateOrAdd(roleToFeature);
							break;
						case NotificationType.DELETE:
							_roleToFeatureCache.Remove(roleToFeature);
							break;
					}
				}
			}
			catch (Exception ex)
			{
				// Failures are logged and swallowed rather than passed back to the caller that
				// raised the event.
				CMSLogger.Logger.Error(ex);
			}
		}

	}
}

using System.Collections.Generic;
using System.Collections.Concurrent;

using CMS.Business.Notification;
using CMS.Business.Security.Shared;
using CMS.Business.User;
using CMS.Business.Util;

namespace CMS.Business.DataDriven
{
	/// <summary>
	/// Process-wide store of the newest known timestamp, descriptor and user for each record ID.
	/// </summary>
	public class DataDrivenVersionManager
	{
		// Methods
		private DataDrivenVersionManager() { }

		// Properties
		public static DataDrivenVersionManager Instance { get { return instance; } }

		private ConcurrentDictionary<int, DataDrivenVersionData> cache = new ConcurrentDictionary<int, DataDrivenVersionData>();

		public DataDrivenVersionData GetData(IDataDrivenInfo info)
		{
			// Returns null when no version data has been stored for the record.
			DataDrivenVersionData data;
			return cache.TryGetValue(info.ID, out data) ? data : null;
		}

		/// <summary>
		/// Attempts to store the associated version data for the given IDataDrivenInfo.
		/// We only store the version data only if the desc has a higher timestamp.
		/// </summary>
		/// <param name="info"></param>
		/// <param name="desc"></param>
		/// <returns>true if the desc timestamp was used, false otherwise</returns>
		public bool Set(IDataDrivenInfo info, IDDInfoDescriptor desc, int userId, NotificationClass notificationClass, NotificationType notificationType)
		{
			IDataDrivenAttribute attr = EntityUtil.GetAttribute(
				new List<string>() { KnownEntityAttributeRoles.TIMESTAMP, "timestamp" },
				info);

			// Only a long timestamp found under the timestamp role or "timestamp" name can be
			// stored.
			if (attr == null || !(attr.Value is long))
			{
				return false;
			}

			return Set((long)attr.Value, desc, userId, notificationClass, notificationType);
		}

		/// <summary>
		/// Attempts to store the associated version data for the given IDataDrivenInfo.
		/// We only store the version data only if the desc has a higher timestamp.
		/// </summary>
		/// <param name="timestamp"> the timestamp of the assocated IDataDrivenInfo instance</param>
		/// <param name="desc"></param>
		/// <returns>true if the desc timestamp was used, false otherwise</returns>
		public bool Set(long timestamp, IDDInfoDescriptor desc, int userId, NotificationClass notificationClass, NotificationType notificationType)
		{
			// An equal or older timestamp is rejected, so the stored version only moves forward;
			// check and write are separate steps.
			DataDrivenVersionData data;
			if (cache.TryGetValue(desc.ID, out data) && timestamp <= data.timestamp)
			{
				return false;
			}
			UserLogonContext logonContext = UserLogonContextHelper.LogonContext;

			// The user stored is the logged-on user, not the userId argument.
			cache[desc.ID] = new DataDrivenVersionData(timestamp, desc, UserLogonContextHelper.LoggedOnUserId, notificationClass, notificationType);
			return true;
		}

		public void Remove(IDataDrivenInfo info)
		{
			DataDrivenVersionData unused = null;
			cache.TryRemove(info.ID, out unused);
		}

		public bool Newer(IDataDrivenInfo info)
		{
			IDataDrivenAttribute attr = EntityUtil.GetAttribute(
				new List<string>() { KnownEntityAttributeRoles.TIMESTAMP, "timestamp" },
				info);

			// True when no version is stored or the record's timestamp is equal or newer; false
			// when it has no long timestamp.
			DataDrivenVersionData data;
			return (attr != null && attr.Value is long && (!cache.TryGetValue(info.ID, out data) || ((long)attr.Value) >= data.timestamp));
		}

		// Data
		private static DataDrivenVersionManager instance = new DataDrivenVersionManager();
	}

	public class DataDrivenVersionData
	{
		// Constructors
		public DataDrivenVersionData() { }

		public DataDrivenVersionData(long timestamp, IDDInfoDescriptor desc, int userId, NotificationClass notificationClass, NotificationType notificationType) 
		{
			this.timestamp = timestamp;
			this.desc = desc;
			this.userId = userId;
			this.notificationClass = notificationClass;
			this.notificationType = notificationType;
		}

		// Data
		public NotificationClass notificationClass;
		public NotificationType notificationType;
		public IDDInfoDescriptor desc;
		public long timestamp = 0;
		/// <summary>
		/// Defaults to the empty user's ID until a real user is set.
		/// </summary>
		public int userId = UserInfo.EmptyUser.ID;
	}
}

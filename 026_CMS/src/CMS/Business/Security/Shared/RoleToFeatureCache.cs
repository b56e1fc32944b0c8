/*
 * Keeps an in-memory copy of all role-to-feature mappings, loaded from the security session at
 * construction. It also keeps a second map from a user-and-feature key to that user's computed
 * CRUD permissions, and one _locker object guards both. Get, Remove and UpdateOrAdd work on the
 * mapping list and log and swallow any exception. RoleController.Check fills and reads the user
 * permission maps, testing HasUserPermissionCache before calling GetUserPermissionCache.
 */
using System;
using CMS.Business.Util;
using System.Collections.Generic;

namespace CMS.Business.Security.Shared
{
	public class RoleToFeatureCache : IRoleToFeatureCache
	{
		protected List<IRoleToFeature> _mappings = null;
		protected object _locker = new object();
		protected int _cookie = -1;

		private ISecurityMgmtSession _securityMgmtSession = null;

		/// <summary>
		/// The key is the user id as text followed by the feature name, so user 12 and "Tasks" give
		/// "12Tasks". Comparison ignores case.
		/// </summary>
		Dictionary<string, Dictionary<string, bool>> _keyToUserPermCache = new Dictionary<string, Dictionary<string, bool>>(System.StringComparer.OrdinalIgnoreCase);

		IRoleToFeatureCacheEventSink _sink = null;

		#region public interface
		public RoleToFeatureCache(ISecurityMgmtSession securityMgmtSession)
		{
			_securityMgmtSession = securityMgmtSession;
			_mappings = securityMgmtSession.GetRolesToFeatures();
		}

		public void ClearUserPermissionCache()
		{
			lock (_locker)
			{
				_keyToUserPermCache.Clear();
			}
		}
		public bool HasUserPermissionCache(int user, string feature)
		{
			lock (_locker)
			{
				return _keyToUserPermCache.ContainsKey(user.ToString() + feature);
			}
		}

		public Dictionary<string, bool> GetUserPermissionCache(int user, string feature)
		{
			lock (_locker)
			{
				// Throws KeyNotFoundException when no entry was set, which is why callers test
				// HasUserPermissionCache first.
				return _keyToUserPermCache[user.ToString() + feature];
			}
		}

		public void SetUserPermissionCache(int user, string feature, Dictionary<string, bool> userPermissions)
		{
			lock (_locker)
			{
				_keyToUserPermCache[user.ToString() + feature] = userPermissions;
			}
		}

		public IRoleToFeatureCacheEventSink EventSink
		{
			get { return _sink; }
			set
			{
				// The sink is registered as soon as it is assigned; assigning null throws
				// NullReferenceException at Register.
				_sink = value;
				_sink.Register();
			}
		}

		/// <summary>
		/// Returns an empty list when the role has no mappings, and null only when an exception is
		/// caught and logged. The list is new, but its items are the cached objects.
		/// </summary>
		public List<IRoleToFeature> Get(int roleId)
		{
			try
			{
				List<IRoleToFeature> items = new List<IRoleToFeature>();
				lock (_locker)
				{
					foreach (IRoleToFeature mapping in _mappings)
					{
						if (mapping.RoleId == roleId) items.Add(mapping);
					}
				}
				return items;
			}
			catch (Exception exception)
			{
				CMSLogger.Logger.Error(exception);
				return null;
			}
		}

		/// <summary>
		/// Linear scan that returns the first mapping for the pair, or null if none matches.
		/// </summary>
		public IRoleToFeature Get(int roleId, Guid featureId)
		{
			try
			{
				lock (_locker)
				{
					foreach (IRoleToFeature mapping in _mappings)
					{
						if (mapping.FeatureId == featureId && mapping.RoleId == roleId)
						{
							return mapping;
						}
					}
				}
				return null;
			}
			catch (Exception exception)
			{
				CMSLogger.Logger.Error(exception);
				return null;
			}
		}

		public void Remove(IRoleToFeature roleToFeature)
		{
			try
			{
				lock (_locker)
				{
					// Matches on role and feature only, so any instance with the same pair removes
					// the cached one. Only the first match is removed.
					int index = _mappings.FindIndex(delegate (IRoleToFeature x)
					{
						return x.RoleId == roleToFeature.RoleId && x.FeatureId == roleToFeature.FeatureId;
					});
					if (index != -1) _mappings.RemoveAt(index);
				}
			}
			catch (Exception exception)
			{
				CMSLogger.Logger.Error(exception);
			}
		}

		public void UpdateOrAdd(IRoleToFeature roleToFeature)
		{
			try
			{
				lock (_locker)
				{
					int index = _mappings.FindIndex(delegate (IRoleToFeature x)
					{
						return x.RoleId == roleToFeature.RoleId && x.FeatureId == roleToFeature.FeatureId;
					});
					// Replaces in place when the role and feature pair already exists and appends
					// otherwise, so no second entry for a pair is added here.
					if (index == -1)
						_mappings.Add(roleToFeature);
					else
						_mappings[index] = roleToFeature;
				}
			}
			catch (Exception exception)
			{
				CMSLogger.Logger.Error(exception);
			}
		}

		#endregion
	}
}

/*
 * Loads every feature from the security management session once, into a map from name to feature
 * that ignores case, and serves lookups from that map for the life of the process. The single
 * shared instance is built on first access to Instance. Its constructor fills the map under the
 * writer lock, and GetFeature and IsFeature read it under the reader lock. A duplicate name,
 * compared without case, aborts construction with CMSException, so no instance is stored and the
 * next Instance access tries again.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Linq;
using CMS.Business.Security.Shared;
using CMS.Business.Util;
using CMS.Business.Exceptions;

namespace CMS.Business.Feature.Shared
{
	public class FeatureCache
	{
		/// <summary>
		/// Lock wait in milliseconds: 360000 is six minutes, and ReaderWriterLock throws
		/// ApplicationException when the wait runs out.
		/// </summary>
		private const int MILLISECONDS_TIMEOUT = 360000;

		private static FeatureCache _instance;
		/// <summary>
		/// OrdinalIgnoreCase makes "Tasks" and "tasks" the same key, both for lookups and for the
		/// duplicate check below.
		/// </summary>
		private Dictionary<string, IFeature> _cache = new Dictionary<String, IFeature>(StringComparer.OrdinalIgnoreCase);
		private ReaderWriterLock _rwLock = null;

		#region Initializer

		private FeatureCache()
		{
			_rwLock = new ReaderWriterLock();
			_rwLock.AcquireWriterLock(MILLISECONDS_TIMEOUT);
			try
			{
				_cache.Clear();
				ISecurityMgmtSession securitySession =
						SessionResolver.Resolve<ISecurityMgmtSession>(
								SecurityMgmtSessionName.NAME);

				List<IFeature> features = securitySession.GetFeatures();
				foreach (IFeature feat in features)
				{
					if (_cache.ContainsKey(feat.Name))
					{
						throw new CMSException(
								"FeatureCache detected duplicate feature name " + feat.Name);
					}
					_cache.Add(feat.Name, feat);
				}
			}
			finally
			{
				if (_rwLock.IsWriterLockHeld)
				{
					_rwLock.ReleaseWriterLock();
				}
			}
		}
		#endregion

		public IFeature GetFeature(string name)
		{
			try
			{
				_rwLock.AcquireReaderLock(MILLISECONDS_TIMEOUT);
				// A null name makes ContainsKey throw ArgumentNullException. An unknown name
				// returns null, which RoleController treats as an unsecured feature and allows.
				if (!_cache.ContainsKey(name)) { return null; }
				return _cache[name];
			}
			finally
			{
				// The acquire sits inside the try, so a timed-out acquire reaches this finally
				// without the lock, and this check keeps ReleaseReaderLock from throwing then.
				if (_rwLock.IsReaderLockHeld)
				{
					_rwLock.ReleaseReaderLock();
				}
			}
		}

		public List<IFeature> Features
		{
			get
			{
				// Builds a new list on each call, so callers may change the list, but the features
				// in it are the shared cached objects.
				return _cache.Values.ToList();
			}
		}

		public bool IsFeature(string featureName)
		{
			// Unlike GetFeature, a null or empty name returns false without touching the lock.
			if (string.IsNullOrEmpty(featureName)) return false;
			try
			{
				_rwLock.AcquireReaderLock(MILLISECONDS_TIMEOUT);
				return _cache.ContainsKey(featureName);
			}
			finally
			{
				if (_rwLock.IsReaderLockHeld)
				{
					_rwLock.ReleaseReaderLock();
				}
			}
		}

		public static FeatureCache Instance
		{
			get
			{
				if (_instance == null)
				{
					_instance = new FeatureCache();
				}
				return _instance;
			}
		}
	}
}

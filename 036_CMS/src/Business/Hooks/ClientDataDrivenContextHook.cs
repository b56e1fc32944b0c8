/*
 * Routes client lifecycle events to ClientDataDrivenContextHookQueueManager, passing the same
 * record as both ancestor and info and the client model display name as decorator. The context is
 * prefixed with "Archived " when the client is closed or being archived. Separately, the class
 * keeps a static cache of client IDs with a one-minute sliding expiry, which static Update uses as
 * a toggle. The cache and policy are assigned only by the instance constructor, so an instance
 * must exist before the static methods are called. Each new instance replaces the shared cache
 * with an empty one.
 */
using CMS.Business.DataDriven;
using CMS.Business.User;
using CMS.Config;
using CMS.Data.Hooks;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Runtime.Caching;

namespace CMS.Business.Hooks {
    public class ClientDataDrivenContextHook : DataDrivenContextHook {
        private static MemoryCache cache;
        private static CacheItemPolicy policy;
        /// <summary>
        /// Works as a toggle. Example: for client 7, the first call caches the ID and returns
        /// false, and a second call within a minute removes it and returns true. An entry left idle
        /// for a minute expires and counts as absent. With addIfMissing false, a miss returns false
        /// and nothing is stored.
        /// </summary>
        public static bool Update(int clientId, bool addIfMissing = true) {
            if (cache.Contains(clientId.ToString())) {
                cache.Remove(clientId.ToString());
                return true;
            }
            if (addIfMissing) {
                cache.Set(clientId.ToString(), clientId, policy);
            }
            return false;
        }
        public static void Remove(int clientId) {
            cache.Remove(clientId.ToString());
        }
        public ClientDataDrivenContextHook() {
            ClientDataDrivenContextHook.cache = new MemoryCache("ClientDataContextCache");
            ClientDataDrivenContextHook.policy = new CacheItemPolicy() {
                SlidingExpiration = TimeSpan.FromMinutes(1)
            };
        }

        public override bool PostCreateHook(IDataDrivenInfo ddInfo, IUserInfo userInfo) {
            // The queue manager's Create never consults the worker flag, so a new client's context
            // is always written inline.
            return ClientDataDrivenContextHookQueueManager.Instance.Create(ddInfo, ddInfo, DataDrivenContextHook.ClientModelDisplayName, DataDrivenContextHook.ClientModelDisplayName, userInfo);
        }
        public override bool PostUpdateHook(IDataDrivenInfo ddInfo, IUserInfo userInfo) {
            return ClientDataDrivenContextHookQueueManager.Instance.Update(
                ddInfo, ddInfo, 
                (ClientDataDrivenPersistence.Instance.IsClosed(ddInfo.ID))
                    ? string.Format("Archived {0}", DataDrivenContextHook.ClientModelDisplayName)
                    : DataDrivenContextHook.ClientModelDisplayName,
                DataDrivenContextHook.ClientModelDisplayName,
                userInfo);
        }
        public override bool PostDeleteHook(IDataDrivenInfo ddInfo, IUserInfo userInfo) {
            // IsClosed is checked here, before any removal is queued; the client delete path
            // itself acts only on the ancestor.
            return ClientDataDrivenContextHookQueueManager.Instance.Delete(
                ddInfo, ddInfo,
                (ClientDataDrivenPersistence.Instance.IsClosed(ddInfo.ID))
                    ? string.Format("Archived {0}", DataDrivenContextHook.ClientModelDisplayName)
                    : DataDrivenContextHook.ClientModelDisplayName,
                DataDrivenContextHook.ClientModelDisplayName,
                userInfo);
        }
        public override bool PostArchiveHook(IDataDrivenInfo ddInfo, IUserInfo userInfo) {
            return ClientDataDrivenContextHookQueueManager.Instance.Update(
                ddInfo, ddInfo,
                 string.Format("Archived {0}", DataDrivenContextHook.ClientModelDisplayName),
                 DataDrivenContextHook.ClientModelDisplayName,
                 userInfo);
        }
        public override bool PostReactivateHook(IDataDrivenInfo ddInfo, IUserInfo userInfo) {
            return ClientDataDrivenContextHookQueueManager.Instance.Update(
                ddInfo, ddInfo,
                DataDrivenContextHook.ClientModelDisplayName, 
                DataDrivenContextHook.ClientModelDisplayName, 
                userInfo);
        }
    }
}

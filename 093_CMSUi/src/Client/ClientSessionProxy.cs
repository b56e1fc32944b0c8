/*
 * Stands in front of a data-driven client session, passing most calls straight through while
 * keeping two local caches: full client objects by ID, and active client descriptors by ID. The
 * descriptor dictionary is filled from the service either at construction or on the first
 * GetActiveClientDescriptors call, depending on configuration. Client notifications arrive through
 * OnEvent, which evicts or replaces entries so that later reads fetch fresh data. Readers and the
 * notification handler take the same lock on the instance. Several lookup wrappers log failures
 * and return null or false instead of throwing.
 */
using System;
using System.Collections.Generic;
using CMS.Business.Notification;
using CMS.Business.Client;
using CMS.Business.Util;
using CMS.Business.DataDriven;
using CMS.Business.User;
using CMS.Ui.Util;

namespace CMS.Ui.Client
{
    public class ClientSessionProxy : IDataDrivenClientMgmtSession, INotificationSink
    {
        /// <summary>
        /// Every call this class does not answer from its caches goes to this session, which is
        /// resolved once in the constructor.
        /// </summary>
        private IDataDrivenClientMgmtSession aggregateSession = null;
        /// <summary>
        /// Full client objects, looked up and evicted by client ID. Only objects fetched without an
        /// attribute list are added, so partial objects never enter it.
        /// </summary>
        private Cache.InfoCache clientCache = Cache.InfoCache.GetCache(typeof(IClientInfo));
        /// <summary>
        /// Active client descriptors by ID. GetActiveClientDescriptors and GetClientDescriptor read
        /// it, and OnEvent keeps it current.
        /// </summary>
        private Dictionary<int, IClientInfoDescriptor> idToclientDesDict = null;
        /// <summary>
        /// True once the descriptor dictionary has been bulk-loaded. It starts from the
        /// configuration value; when that is false, the first GetActiveClientDescriptors call does
        /// the load and sets the flag.
        /// </summary>
        private bool _cachedAll = true;
        public ClientSessionProxy()
        {
            aggregateSession = Business.Util.SessionResolver.Resolve(typeof(IDataDrivenClientMgmtSession), "DataDrivenClientMgmtSession") as IDataDrivenClientMgmtSession;
            // Subscribes this instance to every notification type of the client class, which is
            // what feeds OnEvent.
            int registered = BusinessAdapter.Instance.Notification.Register(this, CMS.Util.EnumUtil.GetDescription(NotificationClass.CLIENT), NotificationType.ALL, Priority.Normal);
            // Defaults to true, so without the setting the service is asked for all active
            // descriptors during construction.
            _cachedAll = Config.CMSConfigurationSettings.GetConfigBoolean("cms.client.des.cache.all", true);
            // Created before LoadCache can run, since LoadCache writes into it.
            idToclientDesDict = new Dictionary<int, IClientInfoDescriptor>();
            if (_cachedAll)
            {
                LoadCache();
            }
        }

        private void LoadCache()
        {
            DateTime befor = DateTime.Now;
            List<IClientInfoDescriptor> allClientInfoDescriptors = aggregateSession.GetActiveClientDescriptors();
            foreach (IClientInfoDescriptor current in allClientInfoDescriptors)
            {
                // Null entries and entries carrying the invalid ID are dropped, so the dictionary
                // holds no key for a client that does not exist.
                if (current == null || current.ID == InfoBase.INVALID_ID)
                {
                    continue;
                }
                // Indexer assignment rather than Add, so a repeated ID overwrites the earlier
                // descriptor instead of throwing; the last one in the list wins.
                idToclientDesDict[current.ID] = current;
            }
            if (CMSLogger.Logger.IsDebugEnabled)
            {
                // Elapsed time is the tick difference wrapped in a TimeSpan; for example
                // 15,000,000 ticks prints as 00:00:01.5000000.
                CMSLogger.Logger.Debug("Loaded client descriptor cache in " + new TimeSpan(DateTime.Now.Ticks - befor.Ticks));
            }
        }

        #region IDataDrivenClientMgmtSession Members

        /// <summary>
        /// The counts are always asked of the service; neither cache is used.
        /// </summary>
        public int ActiveClientCount
        {
            get { return aggregateSession.ActiveClientCount; }
        }

        public int InactiveClientCount
        {
            get { return aggregateSession.InactiveClientCount; }
        }

        public IClientInfo MakeClientInstance()
        {
            return aggregateSession.MakeClientInstance();
        }

        public bool CreateClient(IClientInfo clientInfo, out IClientInfo savedClientInfo)
        {
            savedClientInfo = null;
            return aggregateSession.CreateClient(clientInfo, out savedClientInfo);
        }

        public bool CreateClient(ref IClientInfo clientInfo, IUserInfo userInfo)
        {
            return aggregateSession.CreateClient(ref clientInfo, userInfo);
        }

        public bool DeleteClient(IClientInfo client, IUserInfo userInfo)
        {
            return aggregateSession.DeleteClient(client, userInfo);
        }

        public IClientInfo GetClientByID(int id)
        {
            return GetClientByID(id, null);
        }

        /// <summary>
        /// With attributes null the whole object is wanted and may be cached; with a list, only
        /// those attributes are returned.
        /// </summary>
        public IClientInfo GetClientByID(int id, List<string> attributes)
        {
            lock (this)
            {
                IClientInfo info = null;
                if (clientCache.Contains(id))
                {
                    info = (clientCache[id] as IClientInfo);
                    if (attributes != null)
                    {
                        // The cached object is deep-copied before stripping, so the shared cached
                        // instance keeps all its attributes for later callers.
                        info = EntityUtil.Strip(EntityUtil.DeepCopy<IClientInfo>(info), attributes, true) as IClientInfo;
                    }
                }
                else
                {
                    info = aggregateSession.GetClientByID(id, attributes);
                    // Only a complete object is cached; a stripped one would hand missing
                    // attributes to later full reads.
                    if (attributes == null)
                    {
                        clientCache.Add(info);
                    }
                }
                return info;
            }
        }

        public IClientInfoDescriptor GetClientByReference(string clientReference)
        {
            return aggregateSession.GetClientByReference(clientReference);
        }

        public IClientInfo GetClientInfoByReference(string clientReference)
        {
            return aggregateSession.GetClientInfoByReference(clientReference);
        }

        public bool UpdateClient(IClientInfo clientInfo, out IClientInfo savedClientInfo)
        {
            savedClientInfo = null;
            return aggregateSession.UpdateClient(clientInfo, out savedClientInfo);
        }

        public bool UpdateClient(ref IClientInfo client, IUserInfo userInfo)
        {
            return aggregateSession.UpdateClient(ref client, userInfo);
        }

        public bool MergeClient(IClientInfo sourceInfo, ref IClientInfo destinationInfo)
        {
            return aggregateSession.MergeClient(sourceInfo, ref destinationInfo);
        }

        /// <summary>
        /// On any exception the error is logged and null is returned, so callers must handle null.
        /// </summary>
        public List<IClientInfoDescriptor> GetActiveClientDescriptors()
        {
            try
            {
                lock (this)
                {
                    if (!_cachedAll)
                    {
                        // Lazy bulk load for the configuration that skipped it at construction;
                        // setting the flag keeps it to a single load.
                        LoadCache();
                        _cachedAll = true;
                    }
                    // Returns a new list on each call, so callers can alter it without touching
                    // the dictionary.
                    return new List<IClientInfoDescriptor>(idToclientDesDict.Values);
                }
            }
            catch (Exception ex)
            {
                CMSLogger.Logger
                    .Error("Failed to call GetActiveClientDescriptors", ex);
            }
            finally
            {
            }
            return null;
        }

        /// <summary>
        /// Not cached. Like the other wrapped lookups below, it turns any exception into a logged
        /// error and a null result.
        /// </summary>
        public List<IClientInfoDescriptor> GetClientDescriptors(List<int> clientIds)
        {
            try
            {
                return aggregateSession.GetClientDescriptors(clientIds);
            }
            catch (Exception ex)
            {
                CMSLogger.Logger
                    .Error("Failed to call GetClientDescriptors", ex);
            }
            finally
            {
            }
            return null;
        }

        public IClientInfoDescriptor GetClientDescriptor(int clientId)
        {
            try
            {
                lock (this)
                {
                    // Descriptors missing from the dictionary are fetched from the service each
                    // time and are not stored. Entries arrive only from LoadCache or from update
                    // notifications.
                    if (!idToclientDesDict.ContainsKey(clientId))
                    { //直接从服务上获取
                        return aggregateSession.GetClientDescriptor(clientId);
                    }
                    return idToclientDesDict[clientId];
                }
            }
            catch (Exception ex)
            {
                CMSLogger.Logger
                 .Error("Failed to call GetClientDescriptor", ex);
            }
            finally
            {
            }
            return null;
        }

        public List<IClientInfoDescriptor> GetAllInactiveClientDescriptors()
        {
            try
            {
                return aggregateSession.GetAllInactiveClientDescriptors();
            }
            catch (Exception ex)
            {
                CMSLogger.Logger
                   .Error("Failed to call GetAllInactiveClientDescriptors", ex);
            }
            finally
            {
            }
            return null;
        }

        public List<int> GetParentIDsWhereAssociate(int clientID)
        {
            try
            {
                return aggregateSession.GetParentIDsWhereAssociate(clientID);
            }
            catch (Exception ex)
            {
                CMSLogger.Logger
                   .Error("Failed to call GetParentIDsWhereAssociate", ex);
            }
            finally
            {
            }
            return null;
            }

        public List<int> GetClientsByDDAttribute(string modelId, string aModelName, string queryVaue)
        {
            try
            {
                return aggregateSession.GetClientsByDDAttribute(modelId, aModelName, queryVaue);
            }
            catch (Exception ex)
            {
                CMSLogger.Logger
                   .Error("Failed to call GetClientsByDDAttribute", ex);
            }
            finally
            {
            }
            return null;
        }

        public bool IsEnitySelfClient(string entityID, string parentAttributeName)
        {
            try
            {
                return aggregateSession.IsEnitySelfClient(entityID, parentAttributeName);
            }
            catch (Exception ex)
            {
                CMSLogger.Logger
                   .Error("Failed to call IsEnitySelfClient", ex);
            }
            finally
            {
            }
            // On failure this returns false, the same value as a genuine negative answer.
            return false;
        }

        #endregion

        #region INotificationSink Members

        public void OnEvent(ObjectEventArgs clientEvent)
        {
            // Events of other classes are ignored here, even though the registration asked only
            // for the client class.
            if (clientEvent == null || NotificationHelper.IsNotEqual(clientEvent.EventClass, NotificationClass.CLIENT))
            {
                return;
            }
            // Only events carrying a descriptor can be handled, since its ID and Closed flag drive
            // the cache changes.
            IClientInfoDescriptor data = clientEvent.EventObject as IClientInfoDescriptor;
            if (data == null)
            {
                return;
            }
            // The caches are changed under the lock that their readers take, as the notification
            // comes on a thread of its own.
            lock (this)
            {
                switch(clientEvent.EventType)
                {
                    case NotificationType.UPDATE:
                    case NotificationType.Assign:
                        // Both caches drop the entry first. The next GetClientByID then refetches,
                        // and the Add below cannot hit a duplicate key.
                        RemoveFromCache(data.ID);
                        RemoveClientDescriptor(data.ID);
                        // A closed client is no longer active, so it stays out of the descriptor
                        // dictionary; for example, an UPDATE for client 42 with Closed true just
                        // removes 42.
                        if (!data.Closed)
                        {
                            idToclientDesDict.Add(data.ID, data);
                        }
                        return;
                    // Deletion only evicts; nothing is re-added.
                    case NotificationType.DELETE:
                        RemoveFromCache(data.ID); //远程客户端有删除操作
                        RemoveClientDescriptor(data.ID);
                        return;
                    // Other event types leave both caches untouched.
                    default:
                        return;
                }
            }
        }

        /// <summary>
        /// Both removal helpers are called only from OnEvent while it holds the instance lock.
        /// </summary>
        private void RemoveClientDescriptor(int clientId)
        {
            if (idToclientDesDict.ContainsKey(clientId))
            {
                idToclientDesDict.Remove(clientId);
            }
        }

        private void RemoveFromCache(int clientID)
        {
            if (clientCache.Contains(clientID))
            {
                clientCache.Remove(clientID);
            }
        }

        #endregion

        #region IDataDrivenClientMgmtSession Members


        /// <summary>
        /// Entity and case lookups are plain pass-throughs with no caching or exception handling.
        /// </summary>
        public int GetClientIdForEntity(int entityId)
        {
            return aggregateSession.GetClientIdForEntity(entityId);
        }

        public List<int> GetClientIdsForEntity(int entityId)
        {
            return aggregateSession.GetClientIdsForEntity(entityId);
        }

        public int GetClientIdForCase(int caseId)
        {
            return aggregateSession.GetClientIdForCase(caseId);
        }


        public bool IsActionAllowedForClient(string clientStatus, string actionName)
        {
            return true;
        }

        #endregion
    }
}

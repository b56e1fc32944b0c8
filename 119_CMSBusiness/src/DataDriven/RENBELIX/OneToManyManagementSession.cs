/*
 * Provides the one-to-many management session that creates, updates, deletes and finds child
 * entities linked to a parent by a foreign key id. Startup loads every pkid/fkid pair from the
 * dd_manytomany table into DataDrivenRoutingCache, and each write keeps that cache in step. Find
 * can then resolve child ids from memory and fetch the entities in chunks. Writes to known entity
 * models also produce a create, update or delete notification. It is committed at once, or, when
 * the async-on-thread setting is on, queued by entity ID for a background thread that commits it
 * until shutdown drains the queue.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CMS.Business.Util;
using CMS.Business.Exceptions;
using System.Data.SqlClient;
using CMS.Data;
using CMS.Business.Security.Shared;
using CMS.Ui.DataDriven.Hooks;
using CMS.Data.User;
using System.Collections.Concurrent;
using System.Threading;
using CMS.Business.Notification;
using CMS.Config;

namespace CMS.Business.DataDriven.RENBELIX
{
    /// <summary>
    /// Holds a singleton entry to the service API
    /// </summary>
    public class GenericOneToManyMgmtSessionSingleton
    {  
        private static IDataDrivenOneToManyMgmtSession instance;

        private GenericOneToManyMgmtSessionSingleton()
        {
        }

        /// <summary>
        /// Resolves once on first access, by the default session name. Any failure, including a
        /// CMSException thrown inside the try, is caught below, logged again and rethrown wrapped
        /// in a new CMSException.
        /// </summary>
        public static IDataDrivenOneToManyMgmtSession Session
        {
            get
            {
                if (instance == null)
                {
                    try
                    {
                        Type type = typeof(IDataDrivenOneToManyMgmtSession);
                        if (type == null)
                        {
                            string msg = "Failed to resolve IDataDrivenOneToManyMgmtSession";
                            CMSLogger.Logger.Error(msg);
                            throw new CMSException(msg);
                        }
                        instance = SessionResolver.Resolve(type, OneToManyConstants.DEFAULT_SESSION_NAME) as IDataDrivenOneToManyMgmtSession;
                        if (instance == null)
                        {
                            string msg = "Failed to resolve IDataDrivenOneToManyMgmtSession";
                            CMSLogger.Logger.Error(msg);
                            throw new CMSException(msg);
                        }
                    }
                    catch (Exception ex)
                    {
                        string msg = "Failed to resolve IDataDrivenOneToManyMgmtSession";
                        CMSLogger.Logger.Error(msg, ex);
                        throw new CMSException(msg, ex);
                    }
                }
                return instance;
            }
        }
    }

    /// <summary>
    /// Builds 1-Many Objects
    /// </summary>
    public class GenericOneToManyMgmtSession : ADataDrivenMgmtSession, 
        IDataDrivenOneToManyMgmtSession
    {
        #region Fields

        /// <summary>
        /// Created in ComponentStartupPhase1. Every CRUD method below relies on it, so none of them
        /// may run before that phase.
        /// </summary>
        private DataDrivenOneToManyPersistence persistence = null;
        private static IDataDrivenOneToManyMgmtSession singleton = null;

        /// <summary>
        /// Holds pending notification arguments keyed by entity ID. A later write for the same ID
        /// overwrites the earlier one, so if entity 42 is created and then updated before the
        /// thread runs, only the UPDATE is committed.
        /// </summary>
        ConcurrentDictionary<int, object[]> queueData = new ConcurrentDictionary<int, object[]>();
        private Thread queueThread = null;
        /// <summary>
        /// ProcessQueue uses this as its loop condition. It is true only while the queue thread
        /// should keep running.
        /// </summary>
        bool processQueue = false;
        #endregion

        #region Properties

        /// <summary>
        /// Returns singleton for the GenericDataDrivenMgmtSession singleton
        /// </summary>
        internal static IDataDrivenOneToManyMgmtSession Singleton
        {
            get { return GenericOneToManyMgmtSession.singleton; }
            set { GenericOneToManyMgmtSession.singleton = value; }
        }

        internal DataDrivenOneToManyPersistence Persistence
        {
            get { return this.persistence; }
        }
        #endregion

        #region Component Lifecycle Methods

        public override bool ComponentStartupPhase1()
        {
            this.persistence = new DataDrivenOneToManyPersistence();
            return true;
        }

        public override bool ComponentStartupPhase2()
        {
            if (!base.ComponentStartupPhase2())
            {
                return false;
            }

            // All stored links are loaded into the routing cache before this session is published
            // as the singleton.
            using (SqlConnection conn = ConnectionManager.NewConnection)
            using (SqlCommand cmd = new SqlCommand("SELECT pkid, fkid from [dd_manytomany]", conn))
            {
                CMSLogger.Logger.Debug("Caching the ManyToMany table...");
                // CommandTimeout is in seconds, and the maximum value lets a large link table load
                // without timing out.
                cmd.CommandTimeout = Int32.MaxValue;
                cmd.Connection.Open();
                SqlDataReader reader = cmd.ExecuteReader();
                while (reader.Read())
                {
                    DataDrivenRoutingCache.Instance.Add((int)reader["pkid"], (int)reader["fkid"]);
                }
                reader.Close();
                cmd.Connection.Close();
            }

            singleton = this;

            // With the flag on, a low-priority background thread commits queued notifications.
            // With it off, each write commits its notification inline.
            if (CMSConfigurationSettings.GetConfigBoolean(
                EntityUtil.ASYNC_ON_THREAD_CONFIG,
                EntityUtil.ASYNC_ON_THREAD_CONFIG_DEFAULT
                ))
            {
                queueThread = new Thread(
                    new ThreadStart(
                        this.ProcessQueue
                        )
                    );
                queueThread.IsBackground = true;
                queueThread.Priority = ThreadPriority.Lowest;
                processQueue = true;
                queueThread.Start();
            }
            return true;
        }

        public override bool ComponentShutdown()
        {
            // Polls until the queue thread has emptied the queue, sleeping between checks. Only
            // then does it clear the flag and abort the thread, so queued notifications are
            // committed before shutdown continues.
            if (queueThread != null && processQueue)
            {
                while (queueData.Count != 0)
                {
                    CMSLogger.Logger.DebugFormat(
                        "Waiting on GenericDataDrivenMgmtSession Asynchronous update queue to complete {0} items",
                        queueData.Count
                        );
                    Thread.Sleep(EntityUtil.ASYNC_ON_THREAD_QUEUE_SHUTDOWN_WAIT);
                }
                processQueue = false;
                queueThread.Abort();
            }
            return base.ComponentShutdown(); ;
        }
        #endregion

        #region IDataDrivenMgmtSession methods

        public override string Name
        {
            get { return OneToManyConstants.DEFAULT_SESSION_NAME; }
        }

        /// <summary>
        /// The steps run in this order: role check, pre-create hooks, persistence, routing cache,
        /// notification, post-create hooks. Info is passed by ref, so the ID and FKID read
        /// afterwards are the ones persistence left on it. A failing post-create hook returns false
        /// after the entity has already been stored and notified.
        /// </summary>
        public bool Create(string modelId, ref IDataDrivenOneToManyInfo info,
            string parentModelId, string parentAttribute)
        {
            try
            {
                UserLogonContext context = UserLogonContextHelper.LogonContext;

                IDataDrivenModel model = DDMdlCache.Instance.GetModel(modelId);

                if (RoleController.Instance.IsSecurityModel(model))
                {
                    // Throws NotAuthorizedException when the user lacks CREATE. The handler below
                    // rethrows that exception, while every other failure is logged and turns into
                    // false.
                    RoleController.Instance.Check(model.ModelName, new string[] { "CREATE" }, context.UserId);
                }

                try
                {
                    if (!CMS.Ui.DataDriven.Hooks.DDHooksHelper.RunPreCreateHooks(
                        info,
                        UserDataSession.Instance.FindByPrimaryKey(context.UserId),
                        typeof(IDDServerCrudHook)
                        )
                    )
                    {
                        CMSLogger.Logger.Warn("GenericOneToManyMgmtSession: Create - pre hooks failed");
                        return false;
                    }
                }
                catch (Exception ex)
                {
                    // Rethrown unchanged, so a hook exception reaches the outer handlers.
                    throw;
                }

                bool rc = persistence.Create(model, ref info, parentModelId, parentAttribute);
                if (!rc)
                {
                    CMSLogger.Logger.ErrorFormat("It was not possible to persist {0}:{1}", info.ID, info.Name);
                    return false;
                }

                // Links the new child to its parent, so Find and FindPrimaryKeysByFKId return it.
                DataDrivenRoutingCache.Instance.Add(info.ID, info.FKID);

                // Only models whose lower-cased id is in KnownDataDrivenEntities.ALL get
                // notifications. _AsyncCommit receives this args layout (info, model, user id,
                // notification type, empty list) either inline or from the queue.
                if (KnownDataDrivenEntities.ALL.Contains(modelId.ToLower()))
                {
                    object[] args = new object[] { info, model, context.UserId, 
                        NotificationType.CREATE, new List<int>() };
                    if (!CMSConfigurationSettings.GetConfigBoolean(
                        EntityUtil.ASYNC_ON_THREAD_CONFIG,
                        EntityUtil.ASYNC_ON_THREAD_CONFIG_DEFAULT
                        ))
                    {
                        DataDrivenEntityMgmtSession.EntityAsyncCommit._AsyncCommit(args);
                    }
                    else
                    {
                        queueData[info.ID] = args;
                    }
                }

                try
                {
                    if (!CMS.Ui.DataDriven.Hooks.DDHooksHelper.RunPostCreateHooks(
                        info,
                        UserDataSession.Instance.FindByPrimaryKey(context.UserId),
                        typeof(IDDServerCrudHook)
                        )
                    )
                    {
                        CMSLogger.Logger.Warn(string.Format(
                            "EntityDataDrivenMgtSession: Create - post hooks failed for case {0}",
                             info.ID)
                             );
                        return false;
                    }
                }
                catch (Exception ex)
                {
                    throw;
                }
            }
            catch (NotAuthorizedException)
            {
                throw;
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error("GenericOneToManyMgmtSession : Failed to create the object", e);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Follows the same order as Create, with UPDATE in place of CREATE. It has no separate
        /// NotAuthorizedException handler, so a failed role check is logged and returns false
        /// instead of propagating.
        /// </summary>
        public bool Update(string modelId, IDataDrivenOneToManyInfo info,
            string parentModelId, string parentAttribute)
        {
            try
            {
                UserLogonContext context = UserLogonContextHelper.LogonContext;

                IDataDrivenModel model = DDMdlCache.Instance.GetModel(modelId);

                if (RoleController.Instance.IsSecurityModel(model))
                {
                    RoleController.Instance.Check(model.ModelName, new string[] { "UPDATE" }, context.UserId);
                }

                try
                {
                    if (!CMS.Ui.DataDriven.Hooks.DDHooksHelper.RunPreUpdateHooks(
                        info,
                        UserDataSession.Instance.FindByPrimaryKey(context.UserId),
                        typeof(IDDServerCrudHook)
                        )
                    )
                    {
                        CMSLogger.Logger.Warn("EntityDataDrivenMgtSession: Update - pre hooks failed");
                        return false;
                    }
                }
                catch (Exception ex)
                {
                    throw;
                }

                // If persistence reports no update, the call falls back to Create. Create then
                // runs its own CREATE role check, create hooks and create notification in place of
                // the update ones.
                bool rc = persistence.Update(model, ref info, parentModelId, parentAttribute);
                if (!rc)
                {
                    return Create(modelId, ref info, parentModelId, parentAttribute);
                }

                // Adding a link that already exists does no harm, because FkId removes duplicates
                // on read.
                DataDrivenRoutingCache.Instance.Add(info.ID, info.FKID);
               
                if (KnownDataDrivenEntities.ALL.Contains(modelId.ToLower()))
                {
                    object[] args = new object[] { info, model, context.UserId, 
                        NotificationType.UPDATE, new List<int>() };
                    if (!CMSConfigurationSettings.GetConfigBoolean(
                        EntityUtil.ASYNC_ON_THREAD_CONFIG,
                        EntityUtil.ASYNC_ON_THREAD_CONFIG_DEFAULT
                        ))
                    {
                        DataDrivenEntityMgmtSession.EntityAsyncCommit._AsyncCommit(args);
                    }
                    else
                    {
                        queueData[info.ID] = args;
                    }
                }

                try
                {
                    if (!CMS.Ui.DataDriven.Hooks.DDHooksHelper.RunPostUpdateHooks(
                        info,
                        UserDataSession.Instance.FindByPrimaryKey(context.UserId),
                        typeof(IDDServerCrudHook)
                        )
                    )
                    {
                        CMSLogger.Logger.Warn("EntityDataDrivenMgtSession: Update - pre hooks failed");
                        return false;
                    }
                }
                catch (Exception ex)
                {
                    throw;
                }
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error("GenericOneToManyMgmtSession : Failed to update the object", e);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Called when parent relations are dropped
        /// </summary>
        public bool Delete(string modelId, int fkId, List<int> infoIds, bool purge)
        {
            // Any failure, including a failed DELETE role check, is logged and returns false
            // rather than propagating.
            try
            {
                UserLogonContext context = UserLogonContextHelper.LogonContext;

                IDataDrivenModel model = DDMdlCache.Instance.GetModel(modelId);
                if (RoleController.Instance.IsSecurityModel(model))
                {
                    RoleController.Instance.Check(model.ModelName, new string[] { "DELETE" }, context.UserId);
                }

                // persistence.Delete works on this copy by ref, so the caller's list stays
                // unchanged. Routing entries are removed for every requested id, while
                // notifications go only to the ids left in the copy. With infoIds [3, 4] and a
                // copy left as [3], both links are dropped but only 3 gets a DELETE.
                List<int> l = new List<int>(infoIds);

                if (!persistence.Delete(model, fkId, ref l, purge))
                {
                    return false;
                }

                foreach (int id in infoIds)
                {
                    DataDrivenRoutingCache.Instance.Remove(id, fkId);
                }

                if (l.Count > 0 && KnownDataDrivenEntities.ALL.Contains(modelId.ToLower())) 
                {
                    foreach(int id in l)
                    {
                        // The notified entity is a fresh instance that carries only the ID.
                        IDataDrivenInfo info = DDMdlCache.Instance.MakeInstance(model, false);
                        info.ID = id;
                        object[] args = new object[] { info, model, context.UserId, 
                            NotificationType.DELETE, new List<int>() };
                        if (!CMSConfigurationSettings.GetConfigBoolean(
                            EntityUtil.ASYNC_ON_THREAD_CONFIG,
                            EntityUtil.ASYNC_ON_THREAD_CONFIG_DEFAULT
                            ))
                        {
                            DataDrivenEntityMgmtSession.EntityAsyncCommit._AsyncCommit(args);
                        }
                        else
                        {
                            queueData[id] = args;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(string.Format("Failed to delete orphans for {0}", fkId), ex);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Persists the child's parent link and, on success, records it in the routing cache.
        /// </summary>
        public bool UpdateLink(string modelId, IDataDrivenOneToManyInfo info,
            string parentModelId, string parentAttribute)
        {
            if (!persistence.UpdateLink(
                DDMdlCache.Instance.GetModel(modelId),
                info, parentModelId, parentAttribute))
            {
                return false;
            }
            DataDrivenRoutingCache.Instance.Add(info.ID, info.FKID);
            return true;
        }

        /// <summary>
        /// Builds the collection from the routing cache's child ids. Each id becomes an ID equality
        /// parameter joined with OR, and they go to FindAll in chunks of at most 2000, so 4500 ids
        /// mean queries of 2000, 2000 and 500. An unknown fkId gives an empty collection. Any
        /// exception also returns an empty collection for fkId, with nothing logged.
        /// </summary>
        public OneToManyCollection Find(string modelId, int fkId, ConcurrentDictionary<int,IInfo> existing)
        {
            try
            {
                OneToManyCollection collection = new OneToManyCollection(fkId);

                Queue<DDQueryParameter> parameters = new Queue<DDQueryParameter>();

                foreach (int pkid in FindPrimaryKeysByFKId(modelId, fkId))
                {
                    parameters.Enqueue(new DDQueryParameter(KnownEntityAttributeProperties.ID, pkid, " OR ", " = "));
                }

                while (parameters.Count > 0)
                {
                    List<DDQueryParameter> chunk = new List<DDQueryParameter>();
                    for (int i = 0; i < 2000; i++)
                    {
                        if (parameters.Count == 0) break;
                        chunk.Add(parameters.Dequeue());
                    }
                    
                    foreach (IDataDrivenInfo info in DataDrivenEntityPersistence.Instance.FindAll<IDataDrivenOneToManyInfo>(
                        DDMdlCache.Instance.GetModel(modelId),
                        chunk, null, null, existing, false
                        )
                        )
                    {
                        collection.Add(info);
                    }
                }

                return collection;
            }
            catch (Exception ex)
            {
                return new OneToManyCollection(fkId);
            }
        }

        /// <summary>
        /// The ids come only from the routing cache entry for fkId, and modelId is not consulted.
        /// The returned list is a copy that the caller may change.
        /// </summary>
        public List<int> FindPrimaryKeysByFKId(string modelId, int fkId)
        {
            return new List<int>(DataDrivenRoutingCache.Instance.FkId(fkId));
        }

        /// <summary>
        /// Throws CMSException for an unknown model id, and returns null if the new instance is not
        /// an IDataDrivenOneToManyInfo.
        /// </summary>
        public IDataDrivenOneToManyInfo MakeInstance(string modelId)
        {
            IDataDrivenModel model = DDMdlCache.Instance.GetModel(modelId);
            if (model == null)
            {
                throw new CMSException(
                    string.Format(
                        "Cannot make Generic One To Many. Failed to lookup model for {0}",
                        modelId));
            }
            return DDMdlCache.Instance.MakeInstance(model, true) as IDataDrivenOneToManyInfo;
        }

        /// <summary>
        /// Choke time and batch size are read once when the thread starts, while the sleep interval
        /// is re-read on every pass. Each pass snapshots the queued ids and commits at most
        /// maxIteration of them, pausing chokeTime milliseconds before each. With a batch size of
        /// 100 and 250 items queued, three passes empty the queue if nothing new arrives.
        /// </summary>
        private void ProcessQueue()
        {
            int chokeTime = CMSConfigurationSettings.GetConfigInt(
                EntityUtil.ASYNC_ON_THREAD_QUEUE_CHOKE,
                EntityUtil.ASYNC_ON_THREAD_QUEUE_CHOKE_DEFAULT
                );
            int maxIteration = CMSConfigurationSettings.GetConfigInt(
                EntityUtil.ASYNC_ON_THREAD_QUEUE_MAX_ITERATION,
                EntityUtil.ASYNC_ON_THREAD_QUEUE_MAX_ITERATION_DEFAULT
                );

            while (processQueue)
            {
                try
                {
                    Thread.Sleep(CMSConfigurationSettings.GetConfigInt(
                        EntityUtil.ASYNC_ON_THREAD_QUEUE_SLEEP,
                        EntityUtil.ASYNC_ON_THREAD_QUEUE_SLEEP_DEFAULT
                        ));

                    if (queueData == null || queueData.Count == 0)
                    {
                        continue;
                    }

                    CMSLogger.Logger.Debug(
                        string.Format(
                        "PQ: GenericProcessQueue for {0} items",
                        queueData.Count
                        ));

                    List<int> keys = new List<int>(queueData.Keys);
                    List<int> length = new List<int>();
                    for (int i = 0; i < maxIteration && i < keys.Count; i++)
                    {
                        length.Add(keys[i]);
                    }

                    foreach (int id in length)
                    {
                        if (chokeTime != 0)
                        {
                            Thread.Sleep(chokeTime);
                        }

                        object[] data = null;
                        // TryRemove takes whatever arguments are queued at that moment. A write
                        // that replaced the entry after the snapshot is therefore committed in its
                        // newer form, and an id already gone is skipped.
                        if (queueData.ContainsKey(id) && queueData.TryRemove(id, out data))
                        {
                            DataDrivenEntityMgmtSession.EntityAsyncCommit._AsyncCommit(data);
                        }
                    } //for 
                }
                catch (Exception e)
                {
                    // A failure is logged and the loop continues with the next pass. The failed
                    // item has already left the queue.
                    CMSLogger.Logger.Error(e);
                }
            }//while
        }

        #endregion
    }
}

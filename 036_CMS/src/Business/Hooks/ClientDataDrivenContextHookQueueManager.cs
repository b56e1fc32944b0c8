/*
 * Performs client context writes on one of two paths. Update and Delete either run inline or are
 * queued for a low-priority background thread, chosen once from the async-on-thread setting when
 * the singleton is built. Create always runs inline. Queued items sit in a dictionary keyed by
 * action and record ID. ProcessQueue wakes after a configured sleep, takes a batch of keys,
 * removes each entry and dispatches it by action. Every private method logs and swallows its
 * exception, so the public methods return true regardless of the outcome.
 */
using CMS.Business.DataDriven;
using CMS.Config;
using CMS.Data.Hooks;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Caching;
using System.Threading;

namespace CMS.Business.Hooks {
    public class ClientDataDrivenContextHookQueueManager {
        /// instance
        private static ClientDataDrivenContextHookQueueManager instance = new ClientDataDrivenContextHookQueueManager();
        public static ClientDataDrivenContextHookQueueManager Instance { get { return instance; } }

        /// QueueData
        public class QueueData {
            public QueueDataAction action = QueueDataAction.Create;
            public IDataDrivenInfo ancestor = null;
            public IDataDrivenInfo info = null;
            public string context = string.Empty;
            /// <summary>
            /// Second label passed to SaveClientContext alongside context; the hooks pass the
            /// client model display name.
            /// </summary>
            public string decorator = string.Empty;
            public CMS.Business.User.IUserInfo userInfo = null;
            public QueueData() {
            }
            public QueueData(QueueDataAction action, IDataDrivenInfo ancestor, IDataDrivenInfo info, string context, string decorator, CMS.Business.User.IUserInfo userInfo) {
                this.action = action;
                this.ancestor = ancestor;
                this.info = info;
                this.context = context;
                this.decorator = decorator;
                this.userInfo = userInfo;
            }
        };
        public enum QueueDataAction {
            Create, Update, Delete
        };

        /// queue lookup
        private ConcurrentDictionary<string, QueueData> queueData = new ConcurrentDictionary<string, QueueData>(StringComparer.OrdinalIgnoreCase);

        /// queue thread logic
        private Thread queueThread = null;

        /// <summary>
        /// Set only in the constructor, just before the worker starts; Update and Delete branch on
        /// it, while Create does not.
        /// </summary>
        private bool processQueue = false;

        /// ctor
        private ClientDataDrivenContextHookQueueManager() {
            // The async-on-thread setting is read once. If it is off, no thread is created and
            // processQueue stays false.
            if (!CMSConfigurationSettings.GetConfigBoolean(EntityUtil.ASYNC_ON_THREAD_CONFIG, EntityUtil.ASYNC_ON_THREAD_CONFIG_DEFAULT)) {
                return;
            }
            queueThread = new Thread(new ThreadStart(ProcessQueue));
            queueThread.IsBackground = true;
            queueThread.Priority = ThreadPriority.Lowest;
            processQueue = true;
            queueThread.Start();
        }
        /// <summary>
        /// Keys join the action and the ID, e.g. "Update:42" and "Delete:42", so an Update and a
        /// Delete for one record can be pending together, each entry replacing an earlier one with
        /// the same action. A Delete first drops any pending Update for that record, so a queued
        /// Update cannot recreate the context after the Delete has run.
        /// </summary>
        private void Enqueue(QueueData data) {
            QueueData pending;
            if (data.action == QueueDataAction.Delete) {
                queueData.TryRemove(string.Format("{0}:{1}", QueueDataAction.Update, data.info.ID), out pending);
            }
            queueData[string.Format("{0}:{1}", data.action, data.info.ID)] = data;
        }

        /// operations
        public bool Create(IDataDrivenInfo ancestor, IDataDrivenInfo info, string context, string decorator, CMS.Business.User.IUserInfo userInfo) {
            // Runs on the caller's thread even when the worker is running, because processQueue is
            // not checked here.
            _Create(ancestor, info, context, decorator, userInfo);
            return true;
        }
        private void _Create(IDataDrivenInfo ancestor, IDataDrivenInfo info, string context, string decorator, CMS.Business.User.IUserInfo userInfo) {
            try {
                DataDrivenContextHook.SaveClientContext(ancestor, info, context, decorator, userInfo);
            }
            catch (Exception any) {
                CMS.Business.Util.CMSLogger.Logger.Error(any);
            }
        }

        public bool Update(IDataDrivenInfo ancestor, IDataDrivenInfo info, string context, string decorator, CMS.Business.User.IUserInfo userInfo) {
            if (!processQueue) {
                _Update(ancestor, info, context, decorator, userInfo);
            }
            else {
                Enqueue(new QueueData(QueueDataAction.Update, ancestor, info, context, decorator, userInfo));
            }
            return true;
        }
        /// <summary>
        /// Deletes the ancestor's context entries, then saves new ones for ancestor and info. The
        /// hooks pass the same record as both.
        /// </summary>
        private void _Update(IDataDrivenInfo ancestor, IDataDrivenInfo info, string context, string decorator, CMS.Business.User.IUserInfo userInfo) {
            try {
                EntityContextPersistence.Instance.Delete(ancestor);
                DataDrivenContextHook.SaveClientContext(ancestor, info, context, decorator, userInfo);
            }
            catch (Exception any) {
                CMS.Business.Util.CMSLogger.Logger.Error(any);
            }
        }

        public bool Delete(IDataDrivenInfo ancestor, IDataDrivenInfo info, string context, string decorator, CMS.Business.User.IUserInfo userInfo) {
            if (!processQueue) {
                _Delete(ancestor, info, context, decorator, userInfo);
            }
            else {
                Enqueue(new QueueData(QueueDataAction.Delete, ancestor, info, context, decorator, userInfo));
            }
            return true;
        }
        /// <summary>
        /// Removes the context entries held for the ancestor; a failure is logged, and Delete still
        /// reports true.
        /// </summary>
        private void _Delete(IDataDrivenInfo ancestor, IDataDrivenInfo info, string context, string decorator, CMS.Business.User.IUserInfo userInfo) {
            try {
                EntityContextPersistence.Instance.Delete(ancestor);
            }
            catch (Exception any) {
                CMS.Business.Util.CMSLogger.Logger.Error(any);
            }
        }

        private void ProcessQueue() {
            // The pause between items and the batch size are fixed when the thread starts. The
            // outer sleep is looked up again on every pass.
            int chokeInterval = CMSConfigurationSettings.GetConfigInt(EntityUtil.ASYNC_ON_THREAD_QUEUE_CHOKE, EntityUtil.ASYNC_ON_THREAD_QUEUE_CHOKE_DEFAULT);
            int maxIteration = CMSConfigurationSettings.GetConfigInt(EntityUtil.ASYNC_ON_THREAD_QUEUE_MAX_ITERATION, EntityUtil.ASYNC_ON_THREAD_QUEUE_MAX_ITERATION_DEFAULT);
            // The worker writes under its own admin logon principal; each item's userInfo is still
            // passed through to the writes.
            Thread.CurrentPrincipal = new CMS.Business.Security.AdminUserLogonContext().CreateContext("ClientDataContextHooks");
            while (processQueue) {
                try {
                    Thread.Sleep(CMSConfigurationSettings.GetConfigInt(EntityUtil.ASYNC_ON_THREAD_QUEUE_SLEEP, EntityUtil.ASYNC_ON_THREAD_QUEUE_SLEEP_DEFAULT));
                    if (queueData == null || queueData.Count == 0) {
                        continue;
                    }
                    CMS.Business.Util.CMSLogger.Logger.Debug(string.Format("PQ: ClientDataDrivenContextHook for {0} items", queueData.Count));
                    // Snapshots the keys so that items enqueued during this batch wait for a later
                    // pass. Example: with maxIteration 50, a queue of 80 keys takes two passes.
                    List<string> keys = new List<string>(queueData.Keys);
                    List<string> iteratingKeys = new List<string>();
                    for (int n = 0; n < maxIteration && n < keys.Count; n++) {
                        iteratingKeys.Add(keys[n]);
                    }
                    foreach (string iteratingKey in iteratingKeys) {
                        if (chokeInterval != 0) {
                            Thread.Sleep(chokeInterval);
                        }
                        QueueData data = null;
                        // The entry removed is the latest one under that key; a key already taken
                        // is skipped.
                        if (queueData.ContainsKey(iteratingKey) && queueData.TryRemove(iteratingKey, out data)) {
                            switch (data.action) {
                                case QueueDataAction.Create:
                                    _Create(data.ancestor, data.info, data.context, data.decorator, data.userInfo);
                                    break;
                                case QueueDataAction.Update:
                                    _Update(data.ancestor, data.info, data.context, data.decorator, data.userInfo);
                                    break;
                                case QueueDataAction.Delete:
                                    _Delete(data.ancestor, data.info, data.context, data.decorator, data.userInfo);
                                    break;
                            }
                        }
                    }
                }
                catch (Exception any) {
                    // Catching inside the loop keeps the worker alive, and keys not yet reached
                    // remain queued for the next pass.
                    CMS.Business.Util.CMSLogger.Logger.Error(any);
                }
            }
        }
    }
}

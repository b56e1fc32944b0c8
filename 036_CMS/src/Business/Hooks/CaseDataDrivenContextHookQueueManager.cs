/*
 * Performs case context writes either inline or on a single low-priority background thread. The
 * async-on-thread setting, read once when the singleton is built, decides which. Public Create,
 * Update and Delete either call the matching private method at once or store a QueueData under the
 * record's ID. ProcessQueue wakes after a configured sleep, takes a batch of keys, removes each
 * entry and runs the private method for its action. Each private method logs and swallows its
 * exception, so the public methods return true whether or not the write succeeded.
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
    public class CaseDataDrivenContextHookQueueManager {
        /// instance
        private static CaseDataDrivenContextHookQueueManager instance = new CaseDataDrivenContextHookQueueManager();
        public static CaseDataDrivenContextHookQueueManager Instance { get { return instance; } }

        /// QueueData
        public class QueueData {
            public QueueDataAction action = QueueDataAction.Create;
            public IDataDrivenInfo info = null;
            public CMS.Business.User.IUserInfo userInfo = null;
            /// <summary>
            /// Label handed to SaveCaseContext, such as "Case" or "Archived Case"; a Delete leaves
            /// it empty because _Delete never reads it.
            /// </summary>
            public string context = string.Empty;
            public QueueData() {
            }
            public QueueData(QueueDataAction action, IDataDrivenInfo info, CMS.Business.User.IUserInfo userInfo, string context) {
                this.action = action;
                this.info = info;
                this.userInfo = userInfo;
                this.context = context;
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
        /// Set to true only in the constructor, just before the worker starts; nothing in this
        /// class sets it back. Each public operation branches on it to choose between an inline
        /// write and the queue.
        /// </summary>
        private bool processQueue = false;

        /// ctor
        private CaseDataDrivenContextHookQueueManager() {
            // The setting is read once here to decide whether a worker thread exists. Create,
            // Update and Delete queue only while that thread runs.
            if (!CMSConfigurationSettings.GetConfigBoolean(EntityUtil.ASYNC_ON_THREAD_CONFIG, EntityUtil.ASYNC_ON_THREAD_CONFIG_DEFAULT)) {
                return;
            }
            queueThread = new Thread(new ThreadStart(ProcessQueue));
            queueThread.IsBackground = true;
            queueThread.Priority = ThreadPriority.Lowest;
            processQueue = true;
            queueThread.Start();
        }
        private void Enqueue(QueueData data) {
            // Keying by record keeps a single pending entry per record, so the latest Create,
            // Update or Delete replaces any earlier one that has not yet run.
            queueData[string.Format("{0}", data.info.ID)] = data;
        }

        /// operations
        public bool Create(IDataDrivenInfo info, CMS.Business.User.IUserInfo userInfo, string context) {
            if (!processQueue) {
                // With no worker thread the write runs synchronously on the caller's thread. With
                // one, the call returns before the write happens.
                _Create(info, userInfo, context);
            }
            else {
                Enqueue(new QueueData(QueueDataAction.Create, info, userInfo, context));
            }
            return true;
        }
        /// <summary>
        /// Saves the case context under the given label; an exception is logged and not rethrown.
        /// </summary>
        private void _Create(IDataDrivenInfo info, CMS.Business.User.IUserInfo userInfo, string context) {
            try {
                DataDrivenContextHook.SaveCaseContext(info, userInfo, context);
            }
            catch (Exception any) {
                CMS.Business.Util.CMSLogger.Logger.Error(any);
            }
        }

        public bool Update(IDataDrivenInfo info, CMS.Business.User.IUserInfo userInfo, string context) {
            if (!processQueue) {
                _Update(info, userInfo, context);
            }
            else {
                Enqueue(new QueueData(QueueDataAction.Update, info, userInfo, context));
            }
            return true;
        }
        /// <summary>
        /// Deletes the record's existing context entries before saving new ones, so a move from
        /// "Case" to "Archived Case" replaces the label instead of adding a second one.
        /// </summary>
        private void _Update(IDataDrivenInfo info, CMS.Business.User.IUserInfo userInfo, string context) {
            try {
                EntityContextPersistence.Instance.Delete(info);
                DataDrivenContextHook.SaveCaseContext(info, userInfo, context);
            }
            catch (Exception any) {
                CMS.Business.Util.CMSLogger.Logger.Error(any);
            }
        }

        public bool Delete(IDataDrivenInfo info, CMS.Business.User.IUserInfo userInfo) {
            if (!processQueue) {
                // Goes through the singleton Instance, which is this same object, so the effect
                // matches a direct call.
                CaseDataDrivenContextHookQueueManager.Instance._Delete(info, userInfo);
            }
            else {
                Enqueue(new QueueData(QueueDataAction.Delete, info, userInfo, string.Empty));
            }
            return true;
        }
        private void _Delete(IDataDrivenInfo info, CMS.Business.User.IUserInfo userInfo) {
            try {
                EntityContextPersistence.Instance.Delete(info);
            }
            catch (Exception any) {
                CMS.Business.Util.CMSLogger.Logger.Error(any);
            }
        }

        private void ProcessQueue() {
            // The pause between items and the batch size are read once when the thread starts. The
            // outer sleep setting is looked up again on every pass of the loop.
            int chokeInterval = CMSConfigurationSettings.GetConfigInt(EntityUtil.ASYNC_ON_THREAD_QUEUE_CHOKE, EntityUtil.ASYNC_ON_THREAD_QUEUE_CHOKE_DEFAULT);
            int maxIteration = CMSConfigurationSettings.GetConfigInt(EntityUtil.ASYNC_ON_THREAD_QUEUE_MAX_ITERATION, EntityUtil.ASYNC_ON_THREAD_QUEUE_MAX_ITERATION_DEFAULT);
            // The worker runs under an admin logon principal created here. The userInfo stored
            // with each item is still passed through to the writes.
            Thread.CurrentPrincipal = new CMS.Business.Security.AdminUserLogonContext().CreateContext("CaseDataContextHooks");
            while (processQueue) {
                try {
                    Thread.Sleep(CMSConfigurationSettings.GetConfigInt(EntityUtil.ASYNC_ON_THREAD_QUEUE_SLEEP, EntityUtil.ASYNC_ON_THREAD_QUEUE_SLEEP_DEFAULT));
                    if (queueData == null || queueData.Count == 0) {
                        continue;
                    }
                    CMS.Business.Util.CMSLogger.Logger.Debug(string.Format("PQ: CaseDataDrivenContextHook for {0} items", queueData.Count));
                    // Copies the keys so that items enqueued during the batch do not disturb
                    // iteration; they wait for a later pass. Example: with maxIteration 50 and 120
                    // pending keys, this pass takes 50 of them, in the dictionary's enumeration
                    // order, which is not insertion order.
                    List<string> keys = new List<string>(queueData.Keys);
                    List<string> iteratingKeys = new List<string>();
                    for (int n = 0; n < maxIteration && n < keys.Count; n++) {
                        iteratingKeys.Add(keys[n]);
                    }
                    foreach (string iteratingKey in iteratingKeys) {
                        if (chokeInterval != 0) {
                            // A non-zero choke pauses before every item, spreading the batch out:
                            // 50 items at 100 ms take at least five seconds.
                            Thread.Sleep(chokeInterval);
                        }
                        QueueData data = null;
                        // TryRemove claims whatever entry sits under the key at that moment, so a
                        // newer replacement enqueued after the snapshot is the one that runs. A
                        // key already removed is skipped.
                        if (queueData.ContainsKey(iteratingKey) && queueData.TryRemove(iteratingKey, out data)) {
                            switch (data.action) {
                                case QueueDataAction.Create:
                                    _Create(data.info, data.userInfo, data.context);
                                    break;
                                case QueueDataAction.Update:
                                    _Update(data.info, data.userInfo, data.context);
                                    break;
                                case QueueDataAction.Delete:
                                    _Delete(data.info, data.userInfo);
                                    break;
                            }
                        }
                    }
                }
                catch (Exception any) {
                    // Catching inside the loop keeps the thread alive. Keys the batch had not
                    // reached are still in the dictionary and are picked up on a later pass.
                    CMS.Business.Util.CMSLogger.Logger.Error(any);
                }
            }
        }
    }
}

/*
 * Queues objects for search indexing through the first ISearchQueueDataSession plugin found,
 * either on the caller's thread or through a background worker fed by a concurrent queue.
 * AsyncAddToIndexQueue only enqueues and signals an event. The worker started in the constructor
 * drains the queue into InternalAddToIndexQueue, the same path AddToIndexQueue uses synchronously.
 * After a successful store, the object may also be kept in an in-memory map keyed "model:id", from
 * which TryGet takes it out once. Shutdown waits for the queue to drain before stopping the
 * worker.
 */
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Linq;
using System.Threading;
using CMS.Business.Exceptions;
using CMS.Business.DataDriven;
using CMS.Business.Util;
using CMS.Business.Plugin;
using CMS.Search.Data.Shared;
using CMS.Config;

namespace CMS.Business.Search
{
    //the goal of this class is to index without busting the index query limit or wasting time on items that will be updated in seconds
    public class CMSIndexQueueUtility
    {
        private static CMSIndexQueueUtility instance = null;
        public static CMSIndexQueueUtility Instance {
            // The instance is created on first access, which loads plugins, reads configuration
            // and starts the worker thread; if no plugin exists the constructor throws and the
            // next access tries again.
            get { if (instance == null) { instance = new CMSIndexQueueUtility(); } return instance; }
        }

        /// <summary>
        /// Set whenever items are enqueued and on shutdown; the worker blocks on it while the queue
        /// is empty.
        /// </summary>
        private ManualResetEvent datainqueue = null;
        private ISearchQueueDataSession dataSession = null;
        private ConcurrentQueue<ISearchQueueItem> queueData = new ConcurrentQueue<ISearchQueueItem>();
        private Thread queueThread = null;
        private bool processQueue = false;
        /// <summary>
        /// Maps "model:id" to the last object stored for it, compared case-insensitively, so
        /// "Page:5" and "page:5" are one entry.
        /// </summary>
        private ConcurrentDictionary<string, object> memoryQueue = new ConcurrentDictionary<string, object>(StringComparer.OrdinalIgnoreCase);
        private int memoryQueueMax = 0;
        private bool memoryQueueEnabled = true;

        private SearchQueueConfigState queueConfigState = null;

        private CMSIndexQueueUtility()
        {
            PluginManager mgr = new PluginManager();
            mgr.InterfacePlugin = true;
            mgr.PluginType = typeof(ISearchQueueDataSession);
            ArrayList plugins = mgr.GetPlugins();
            if (plugins.Count == 0)
            {
                // Throws before any thread is started, so no worker runs without a data session.
                throw new CMSException("No ISearchQueueDataSession found");
            }

            memoryQueueEnabled = CMSConfigurationSettings.GetConfigBoolean("cms.index.memoryqueue.enabled", true);
            memoryQueueMax = CMSConfigurationSettings.GetConfigInt("cms.search.memory.queue.max", 5000);
            queueConfigState = SearchQueueConfigState.Instance;
            datainqueue = new ManualResetEvent(false);

            // Only the first plugin returned is used when several are found.
            dataSession = plugins[0] as ISearchQueueDataSession;
            queueThread = new Thread(new ThreadStart(ProcessQueue));
            // Set before Start so the worker's loop condition is already true when it begins.
            processQueue = true;
            queueThread.Start();
        }

        public bool MemoryQueueEnabled { get { return memoryQueueEnabled; } set { memoryQueueEnabled = value; } }

        public void Shutdown()
        {
            if (queueThread != null && processQueue)
            {
                // Polls until the worker has dequeued everything; items enqueued during this wait
                // extend it.
                while (queueData.Count != 0)
                {
                    CMSLogger.Logger.Debug(String.Format("Waiting on CMSIndexQueueUtility Asynchronous update queue to complete {0} items", queueData.Count));
                    Thread.Sleep(EntityUtil.ASYNC_ON_THREAD_QUEUE_SHUTDOWN_WAIT);
                }
                processQueue = false;
                // Wakes a worker blocked in WaitOne so it sees processQueue is false and leaves
                // its loop.
                datainqueue.Set();
                queueThread.Abort();
            }
        }

        public object TryGet(string model, int id)
        {
            string key = string.Format("{0}:{1}", model, id);
            if (memoryQueue.ContainsKey(key))
            {
                object value = null;
                // TryRemove makes the read destructive: a second call for the same model and id
                // returns null until the object is stored again, and losing a race to another
                // remover also yields null.
                if (memoryQueue.TryRemove(key, out value))
                {
                    return value;
                }
            }

            return null;
        }

        public void AsyncAddToIndexQueue(int id, string modelId, string name, string eventType, object objectToIndex)
        {
            try
            {
                // Priority 0 is passed, which InOptimalTimeRange(priority) accepts whenever
                // BuzyMaxPriority is 0 or more (default 3). These items can therefore enter the
                // memory map at any hour.
                queueData.Enqueue(new SearchQueueItem(
                    InfoBase.INVALID_ID,
                    name,
                    id,
                    modelId,
                    eventType,
                    0,
                    objectToIndex));
                // Errors here are logged and swallowed; the caller gets no sign that the item was
                // not queued.
                datainqueue.Set();
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(String.Format("Failed to asynchronously add object to index queue {0} {1}", id, modelId), ex);
            }
        }

        public void AddToIndexQueue(int id, string modelId, string name, string eventType, object objectToIndex)
        {
            try
            {
                InternalAddToIndexQueue(new SearchQueueItem(
                    InfoBase.INVALID_ID,
                    name,
                    id,
                    modelId,
                    eventType,
                    0,
                    objectToIndex));
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(String.Format("Failed to add object to index queue {0} {1}", id, modelId), ex);
            }
        }

        private void ProcessQueue()
        {
            while (processQueue)
            {
                try
                {
                    if (queueData == null || queueData.Count == 0)
                    {
                        // Reset first, then check the count again. If an item was enqueued and the
                        // event set just before the Reset, this second check sees it and skips the
                        // wait, so the item is not left until the next signal.
                        datainqueue.Reset();
                        if (queueData.Count == 0)
                        {
                            datainqueue.WaitOne();
                        }
                        if (!processQueue)
                        {
                            break;
                        }
                    }
                    else
                    {
                        for (int i = 0; i < queueData.Count; i++)
                        {
                            ISearchQueueItem queueItem = null;
                            if (!queueData.TryDequeue(out queueItem))
                            {
                                continue;
                            }

                            if (queueItem == null)
                            {
                                continue;
                            }

                            try
                            {
                                // Each item's failure is logged on its own so one bad item does
                                // not stop the rest of the pass.
                                InternalAddToIndexQueue(queueItem);
                            }
                            catch (Exception ex)
                            {
                                CMSLogger.Logger.Error(ex);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    CMSLogger.Logger.Error(ex);
                }
            }
        }

        private bool InternalAddToIndexQueue(ISearchQueueItem queueItem)
        {
            if (queueItem == null)
            {
                return false;
            }

            try
            {
                // The store comes first and the memory map is filled only when it succeeded, so
                // TryGet never returns an object whose queue item failed to store.
                bool success = dataSession.SetQueueItem(queueItem);
                if (memoryQueueEnabled)
                {
                    if (success && 
                        memoryQueue.Count != memoryQueueMax && 
                        queueItem.Object != null && 
                        queueConfigState.InOptimalTimeRange(queueItem.Priority))
                    {
                        // The indexer overwrites an existing entry, so repeated updates to one
                        // object keep only the newest.
                        memoryQueue[string.Format("{0}:{1}", queueItem.Modeld, queueItem.ObjectId)] = queueItem.Object;
                    }
                }
                return success;
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(String.Format("Failed to add object to index queue {0} {1}", queueItem.ObjectId, queueItem.Modeld), ex);
                return false;
            }
        }
    }
}

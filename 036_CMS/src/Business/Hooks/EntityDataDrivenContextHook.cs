/*
 * Routes post-create, post-update and post-delete events for data-driven records to a singleton
 * that maintains each record's saved entity context. Creates are always saved on the calling
 * thread. When the async setting is on at startup, updates and deletes go into a keyed dictionary
 * that a low-priority background thread drains in batches; otherwise they also run on the calling
 * thread. Errors from the context work are logged and never reach the caller, and each hook
 * reports success.
 */
using CMS.Business.DataDriven;
using CMS.Business.Security;
using CMS.Business.Util;
using CMS.Business.User;
using CMS.Config;
using CMS.Data.Hooks;
using System;
using System.Collections.Concurrent;
using System.Security.Principal;
using System.Threading;

namespace CMS.Business.Hooks
{
	public class EntityDataDrivenContextHook : DataDrivenContextHook
	{
		public EntityDataDrivenContextHook()
		{
		}

		public override bool PostCreateHook(IDataDrivenInfo ddInfo, IUserInfo userInfo)
		{
			return EntityDataDrivenContextHookQueueManager.Instance.Create(ddInfo, userInfo);
		}

		public override bool PostUpdateHook(IDataDrivenInfo ddInfo, IUserInfo userInfo)
		{
			return EntityDataDrivenContextHookQueueManager.Instance.Update(ddInfo, userInfo);
		}

		public override bool PostDeleteHook(IDataDrivenInfo ddInfo, IUserInfo userInfo)
		{
			return EntityDataDrivenContextHookQueueManager.Instance.Delete(ddInfo, userInfo);
		}
	}

	public class EntityDataDrivenContextHookQueueManager
	{

		public static EntityDataDrivenContextHookQueueManager Instance
		{
			get { return instance; }
		}
		/// <summary>
		/// The static initializer runs once, so the configuration check and the thread start in the
		/// constructor happen a single time.
		/// </summary>
		private static EntityDataDrivenContextHookQueueManager instance = new EntityDataDrivenContextHookQueueManager();

		/// <summary>
		/// Keyed by "action:id", case-insensitive, so repeated updates to one record before a drain
		/// collapse into the latest entry. Queuing a delete drops any pending update for the
		/// same record.
		/// </summary>
		private ConcurrentDictionary<string, QueueData> queueData = new ConcurrentDictionary<string, QueueData>(StringComparer.OrdinalIgnoreCase);

		private Thread queueThread = null;
		/// <summary>
		/// Set true only when the thread is started; Update, Delete and the drain loop all read it.
		/// </summary>
		private bool processQueue = false;
		public enum QueueDataAction
		{
			Create,
			Update,
			Delete
		}
		public class QueueData
		{
			public QueueDataAction action = QueueDataAction.Create;
			public IDataDrivenInfo info = null;
			public IUserInfo userInfo = null;

			public QueueData()
			{ }
			public QueueData(QueueDataAction action, IDataDrivenInfo info, IUserInfo userInfo)
			{
				this.action = action;
				this.info = info;
				this.userInfo = userInfo;
			}
		}

		/// <summary>
		/// The setting is read here once. Update and Delete follow the state chosen here, so items
		/// are only enqueued while the thread is running.
		/// </summary>
		private EntityDataDrivenContextHookQueueManager()
		{
			// test for config setting and start the thread if enabled
			if (CMSConfigurationSettings.GetConfigBoolean(EntityUtil.ASYNC_ON_THREAD_CONFIG, EntityUtil.ASYNC_ON_THREAD_CONFIG_DEFAULT))
			{
				queueThread = new Thread(new ThreadStart(ProcessQueue));
				// A background thread does not keep the process alive at shutdown, and the lowest
				// priority lets other threads go first.
				queueThread.IsBackground = true;
				queueThread.Priority = ThreadPriority.Lowest;
				processQueue = true;
				queueThread.Start();
			}
		}

		private void Enqueue(QueueData data)
		{
			// Example: a delete for record 42 removes a pending "Update:42" and then stores
			// "Delete:42"; a later update stores "Update:42" again alongside it.
			if (data.action == QueueDataAction.Delete)
			{
				QueueData pending;
				queueData.TryRemove(string.Format("{0}:{1}", QueueDataAction.Update, data.info.ID), out pending);
			}
			queueData[string.Format("{0}:{1}", data.action, data.info.ID)] = data;
		}

		public bool Create(IDataDrivenInfo info, IUserInfo userInfo)
		{
			// Creates are not queued even while the thread runs, so the context is saved before
			// the hook returns and any error is only logged.
			_Create(info, userInfo);
			return true;
		}
		private void _Create(IDataDrivenInfo info, IUserInfo userInfo)
		{
			try
			{
				DataDrivenContextHook.SaveEntityContext(info, userInfo);
			}
			catch (Exception ex)
			{
				CMSLogger.Logger.Error(ex);
			}
		}

		public bool Update(IDataDrivenInfo info, IUserInfo userInfo)
		{
			if (!processQueue)
			{
				_Update(info, userInfo);
			}
			else
			{
				Enqueue(new QueueData(QueueDataAction.Update, info, userInfo));
			}
			return true;
		}

		private void _Update(IDataDrivenInfo info, IUserInfo userInfo)
		{
			try
			{
				// The old context is deleted before the new one is saved, so an update replaces
				// context rows rather than adding them; if the delete throws, the save is skipped.
				EntityContextPersistence.Instance.Delete(info);
				DataDrivenContextHook.SaveEntityContext(info, userInfo);
			}
			catch (Exception ex)
			{
				CMSLogger.Logger.Error(ex);
			}
		}

		public bool Delete(IDataDrivenInfo info, IUserInfo userInfo)
		{
			if (!processQueue)
			{
				_Delete(info, userInfo);
			}
			else
			{
				Enqueue(new QueueData(QueueDataAction.Delete, info, userInfo));
			}
			return true;
		}
		private void _Delete(IDataDrivenInfo info, IUserInfo userInfo)
		{
			try
			{
				EntityContextPersistence.Instance.Delete(info);
			}
			catch (Exception ex)
			{
				CMSLogger.Logger.Error(ex);
			}
		}

		private void ProcessQueue()
		{
			// Choke and batch size are read once when the thread starts, while the sleep interval
			// is read again on every pass.
			int queueChoke = CMSConfigurationSettings.GetConfigInt(EntityUtil.ASYNC_ON_THREAD_QUEUE_CHOKE, EntityUtil.ASYNC_ON_THREAD_QUEUE_CHOKE_DEFAULT);
			int queueMaxIteration = CMSConfigurationSettings.GetConfigInt(EntityUtil.ASYNC_ON_THREAD_QUEUE_MAX_ITERATION, EntityUtil.ASYNC_ON_THREAD_QUEUE_MAX_ITERATION_DEFAULT);

			// context to perform all the background events
			Thread.CurrentPrincipal = new AdminUserLogonContext().CreateContext("EntityDataContextHooks");

			while (processQueue)
			{
				try
				{
					Thread.Sleep(CMSConfigurationSettings.GetConfigInt(EntityUtil.ASYNC_ON_THREAD_QUEUE_SLEEP, EntityUtil.ASYNC_ON_THREAD_QUEUE_SLEEP_DEFAULT));
					if (queueData == null || queueData.Count == 0)
					{
						continue;
					}
					CMSLogger.Logger.Debug(string.Format("PQ: EntityDataDrivenContextHook for {0} items", queueData.Count));
					// Keys are copied first, so entries added during a batch wait for a later
					// pass. Example: with 250 pending and a max iteration of 100, 100 are handled
					// now and the rest on later passes.
					var keys = new System.Collections.Generic.List<string>(queueData.Keys);
					System.Collections.Generic.List<string> keysToDelete = new System.Collections.Generic.List<string>();
					for (int i = 0; i < queueMaxIteration && i < keys.Count; i++)
					{
						keysToDelete.Add(keys[i]);
					}
					foreach (string key in keysToDelete)
					{
						if (queueChoke != 0)
						{
							// queueChoke pauses that many milliseconds before each item; a value
							// of 0 skips the pause.
							Thread.Sleep(queueChoke);
						}
						QueueData data = null;
						// TryRemove fails if the entry is already gone, for example an update
						// removed by a newer delete, and the key is then skipped.
						if (queueData.ContainsKey(key) && queueData.TryRemove(key, out data))
						{
							switch (data.action)
							{
								case QueueDataAction.Create:
									_Create(data.info, data.userInfo);
									break;
								case QueueDataAction.Update:
									_Update(data.info, data.userInfo);
									break;
								case QueueDataAction.Delete:
									_Delete(data.info, data.userInfo);
									break;
							}
						}
					}
				}
				catch (Exception ex)
				{
					// Catching here keeps the loop alive after any failure during a pass.
					CMSLogger.Logger.Error(ex);
				}
			}
		}

	}
}

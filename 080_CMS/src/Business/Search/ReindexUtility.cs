/*
 * Holds the registry and the live list of re-index jobs. The constructor instantiates every
 * AAysncReindexTask plug-in once to read its Name and ModelId, filling a name-to-type map and a
 * model-id-to-names map. StartReindexTask builds a fresh instance by name, copies in the
 * throttling settings, assigns the next id and starts it. The task then stays in _tasks until its
 * TaskCompleted event reaches OnTaskCompleted. Every access to _tasks goes through _locker.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.SqlClient;
using CMS.Business.Doc.Impl;
using CMS.Business.Exceptions;
using CMS.Business.Plugin;
using CMS.Business.Util;
using CMS.Tag;
using CMS.Business.DataDriven;
using CMS.Business.Notification;

namespace CMS.Business.Search
{
    public class ReindexUtility
    {
        private List<AAysncReindexTask> _tasks = null;
        private int _maxId = 0;
        private object _locker = new object();
        private ILibraryDocumentIndexUtility _libraryIndexUtil = null;

        private Dictionary<string, Type> _taskNameToType = null;
        private Dictionary<string, List<string>> _modelIdsToTaskNames = null;

        /// <summary>
        /// Returns the names listed for an exact, case-sensitive key match, or an empty list; a
        /// null modelId matches nothing.
        /// </summary>
        public List<string> GetTaskNamesForModelId(string modelId)
        {
            List<string> taskNames = new List<string>();
            foreach (KeyValuePair<string, List<string>> pair in _modelIdsToTaskNames)
            {
                if (String.Compare(modelId, pair.Key) == 0)
                {
                    taskNames.AddRange(pair.Value);
                }
            }
            return taskNames;
        }

        public ReindexUtility()
        {
            _tasks = new List<AAysncReindexTask>();
            _modelIdsToTaskNames = new Dictionary<string, List<string>>();

            PluginManager pluginManager = new PluginManager();
            pluginManager.InterfacePlugin = true;
            pluginManager.PluginType = typeof(ILibraryDocumentIndexUtility);

            System.Collections.ArrayList pluginList = pluginManager.GetPlugins();

            if (pluginList.Count > 0)
            {
                _libraryIndexUtil = pluginList[0] as ILibraryDocumentIndexUtility;
            }


            _taskNameToType = new Dictionary<string, Type>();

            pluginManager = new PluginManager();
            pluginManager.InterfacePlugin = false;
            pluginManager.PluginType = typeof(AAysncReindexTask);

            System.Collections.ArrayList tasks = pluginManager.GetPlugins();

            // A duplicate name keeps the first type found, but each instance's name is still
            // appended to its model id's list, so a duplicated name appears there twice.
            foreach (AAysncReindexTask task in tasks)
            {
                if (!_taskNameToType.ContainsKey(task.Name))
                {
                    _taskNameToType.Add(task.Name, task.GetType());
                }


                if (!_modelIdsToTaskNames.ContainsKey(task.ModelId))
                {
                    _modelIdsToTaskNames.Add(task.ModelId, new List<string>() { task.Name });
                }
                else
                {
                    _modelIdsToTaskNames[task.ModelId].Add(task.Name);
                }
            }
        }


        /// <summary>
        /// Throws CMSException for an unknown name. sleepForQuiet comes before sleepForBusy in this
        /// signature. The handler is attached and the task listed before Start, so a completion
        /// raised straight away still finds and removes the task.
        /// </summary>
        public void StartReindexTask(string taskName, int sleepForQuiet, int sleepForBusy, TimeSpan quietStart, TimeSpan quietEnd)
        {
            if (!_taskNameToType.ContainsKey(taskName))
            {
                throw new CMSException(String.Format("No Re-Index task with name {0} found", taskName));
            }

            Type type = _taskNameToType[taskName];
            AAysncReindexTask task = Activator.CreateInstance(type) as AAysncReindexTask;
            // Ids start at 1 for the first task started by this instance.
            task.Id = ++_maxId;
            task.SleepQuiet = sleepForQuiet;
            task.SleepBusy = sleepForBusy;
            task.QuietStart = quietStart;
            task.QuietEnd = quietEnd;

            task.TaskCompleted += new IndexTaskCompletedEventArgs(OnTaskCompleted);
            
            lock (_locker)
            {
                _tasks.Add(task);    
            }
            
            task.Start();
           
        }

        /// <summary>
        /// Aborts a snapshot copied under the lock, so OnTaskCompleted can take the lock while
        /// aborts run. Tasks are not removed here, and an exception ends the remaining aborts and
        /// is logged.
        /// </summary>
        public void AbortAllTasks()
        {
            try
            {
                List<AAysncReindexTask> tasksToAbort;
                lock (_locker)
                {
                    tasksToAbort = new List<AAysncReindexTask>(_tasks);
                }
                foreach (AAysncReindexTask task in tasksToAbort)
                {
                    task.Abort();
                }
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
            }
        }


        /// <summary>
        /// Returns the StateMessage of each listed task whose IsRunning is true.
        /// </summary>
        public List<string> GetTaskStatuses()
        {
            List<string> statuses = new List<string>();
            lock (_locker)
            {
                foreach (AAysncReindexTask task in _tasks)
                {
                    if (null != task && task.IsRunning)
                    {
                        statuses.Add(task.StateMessage);
                    }
                }
            }

            return statuses;
        }


        /// <summary>
        /// Removes the task with the given id and logs its name; an id not in the list is ignored.
        /// </summary>
        private void OnTaskCompleted(int taskId)
        {
            AAysncReindexTask completedTask = null;
            lock (_locker)
            {
                foreach (AAysncReindexTask task in _tasks)
                {
                    if (null != task && task.Id == taskId)
                    {
                        completedTask = task;
                        break;
                    }
                }

                if (null != completedTask)
                {
                    CMSLogger.Logger.InfoFormat("Reindex Task '{0}' complete", completedTask.Name);
                    _tasks.Remove(completedTask);
                }
            }
        }
    }


}

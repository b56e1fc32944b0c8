/*
 * Hosts one shared Windows Workflow Foundation runtime for the application and keeps each workflow
 * instance in step with its data record in WorkflowInstanceDataManager. Start builds the runtime,
 * releases stale ownership locks in the InstanceState table, adds tracking, SQL persistence and an
 * optional scheduler, wires the runtime events, and then starts it. The other members all reach
 * that runtime through the Runtime property. The Start overloads and StartDynamic create an
 * instance from XOML, cache its data record, and then start it; Stop tears down an instance and
 * its running children. The event handlers pause, save or stop the matching record, and a finished
 * child is handed to its parent by enqueuing its record on a background thread.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Data;
using System.Data.SqlTypes;
using System.Threading;
using System.Diagnostics;
using System.IO;
using System.Xml;
using System.Workflow.Runtime;
using System.Workflow.Runtime.Hosting;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.ComponentModel;

using CMS.Business.Doc;
using CMS.Business.Doc.Transfer;
using CMS.Business.Case;
using CMS.Business.Client;
using CMS.Business.User;
using CMS.Business.DataDriven;
using CMS.Business.Util;

using CMS.Ui.Util;
using CMS.Config;

namespace CMS.Business.Workflow
{
    /// <summary>
    /// Singleton engine: the private constructor and static field give all callers one object,
    /// while the runtime itself is held by WorkflowRuntimeSingleton and read through Runtime.
    /// </summary>
    public class WorkflowEngine
    {
        /// <summary>
        /// Single instance of this class
        /// </summary>
        public static WorkflowEngine Instance { get { return instance; } }

        /// <summary>
        /// Get the runtime instance
        /// </summary>
        public WorkflowRuntime Runtime { get { return WorkflowRuntimeSingleton.Runtime; } }



        /// <summary>
        /// Created eagerly by the static initializer, which the CLR runs once, so no locking is
        /// needed to share it.
        /// </summary>
        private static WorkflowEngine instance = new WorkflowEngine();

        private WorkflowEngine() {
        }

        /// <summary>
        /// Start the workflow engine
        /// </summary>
        /// <returns>True if the engine started</returns>
        public bool Start() {
            
            // Every call builds a fresh runtime and stores it where the Runtime property reads it,
            // so the rest of this method configures the new runtime.
            WorkflowRuntimeSingleton.Runtime = new WorkflowRuntime();

            // make sure no running instances are locked from the previous running session
            try {
                // Runs before the persistence service is added, so it can release every
                // InstanceState row still owned by a host or carrying an ownership expiry;
                // instances saved by an earlier process then become loadable here.
                using (SqlConnection conn = ConnectionManager.NewConnection) {
                    using (SqlCommand command = new SqlCommand("UPDATE InstanceState Set ownerID=null, ownedUntil=null, unlocked=1 WHERE (NOT ownerID is NULL) or (NOT owneduntil is null)", conn)) {
                        command.Connection.Open();
                        command.ExecuteNonQuery();
                        command.Connection.Close();
                    }
                }
            } catch (Exception ex) {
                // A database failure is only logged and startup carries on, so stale locks may
                // remain.
                CMSLogger.Logger.Error(ex);
            }

            // add services for the custom workflow host
            Runtime.AddService(new WorkflowTrackingService());
            // The arguments are connection string, unload-on-idle (true, so idle instances are
            // persisted and unloaded), instance ownership duration (unlimited) and the 30-second
            // interval for polling expired timers.
            Runtime.AddService(new SqlWorkflowPersistenceService(CMSConfigurationSettings.GetConfigString("cms.database.connection", string.Empty), true, TimeSpan.MaxValue, new TimeSpan(0, 0, 30)));

            // A missing setting gives 0. Zero or a negative value keeps the runtime's default
            // scheduler; for example, 4 adds a DefaultWorkflowSchedulerService limited to 4
            // instances running at once.
            int maxWorkflows = CMSConfigurationSettings.GetConfigInt("cms.workflow.maxconcurrent", 0);
            if (maxWorkflows > 0) {
                DefaultWorkflowSchedulerService schedulerService = new DefaultWorkflowSchedulerService(maxWorkflows);
                Runtime.AddService(schedulerService);

                CMSLogger.Logger.Info(string.Format("Max workflow instances - {0}", schedulerService.MaxSimultaneousWorkflows));
            }
            
            // handle engine events
            Runtime.WorkflowPersisted += new EventHandler<WorkflowEventArgs>(OnWorkflowPersisted);
            // All handlers are attached before StartRuntime, so no event raised once the runtime
            // is running goes unseen.
            Runtime.WorkflowLoaded += new EventHandler<WorkflowEventArgs>(OnWorkflowLoaded);
            Runtime.WorkflowIdled += new EventHandler<WorkflowEventArgs>(OnWorkflowIdled);
            Runtime.WorkflowCompleted += new EventHandler<WorkflowCompletedEventArgs>(OnWorkflowCompleted);
            Runtime.WorkflowTerminated += new EventHandler<WorkflowTerminatedEventArgs>(OnWorkflowTerminated);
            Runtime.WorkflowStarted += new EventHandler<WorkflowEventArgs>(OnWorkflowStarted);
            Runtime.WorkflowAborted += new EventHandler<WorkflowEventArgs>(OnWorkflowAborted);
            Runtime.WorkflowCreated += new EventHandler<WorkflowEventArgs>(OnWorkflowCreated);
            Runtime.WorkflowResumed += new EventHandler<WorkflowEventArgs>(OnWorkflowResumed);
            Runtime.WorkflowSuspended += new EventHandler<WorkflowSuspendedEventArgs>(OnWorkflowSuspended);
            Runtime.WorkflowUnloaded += new EventHandler<WorkflowEventArgs>(OnWorkflowUnloaded);

            // Starting the runtime also starts the services added above.
            Runtime.StartRuntime();

            // Every path that reaches here returns true; exceptions from adding services or from
            // StartRuntime propagate to the caller instead of producing false.
            return true;
        }

        /// <summary>
        /// Shutdown the workflow engine
        /// </summary>
        public void Shutdown() {
            // Loaded instance ids are only written to the debug log before the runtime stops; they
            // are not unloaded or changed here.
            IList<WorkflowInstance> instances = Runtime.GetLoadedWorkflows();
            foreach (WorkflowInstance item in instances) {
                CMSLogger.Logger.Debug(item.InstanceId.ToString());
            }

            // shutdown the runtime
            Runtime.StopRuntime();
            
        }

        /// <summary>
        /// Stop a workflow instance using the instance id
        /// </summary>
        /// <param name="instanceId">Instance of the workflow to stop</param>
        /// <returns>True if the workflow instance was stopped</returns>
        public bool Stop(Guid instanceId) {
            // The order is: flag the record as terminating, stop running children depth-first,
            // terminate the runtime instance if found, then let the data manager mark the record
            // stopped. Any uncaught exception gives false.
            try {

                // make sure that state is updated so we don't try and reload
                WorkflowInstanceData instanceData = WorkflowInstanceDataManager.Instance.GetInstance(instanceId);
                // The attributes are saved as the string "True" before Terminate is called, so the
                // record is already flagged when the WorkflowTerminated handler runs.
                if (instanceData != null) {
                    instanceData.Attributes["Terminating"] = bool.TrueString;
                    instanceData.Attributes["StopActivity.Terminated"] = bool.TrueString;
                    WorkflowInstanceDataManager.Instance.SaveInstance(instanceData);
                }

                // call for sub trees
                List<WorkflowInstanceData> children = WorkflowInstanceDataManager.Instance.GetChildInstances(instanceId);
                // Only children whose record is Running are stopped, and each recursive call
                // handles that child's own children, so the whole subtree is brought down.
                foreach (WorkflowInstanceData child in children) {
                    if (child != null && child.State == WorkflowInstanceState.Running) {
                        Stop(child.InstanceId);
                    }
                }

                // get the instance but fail silently
                WorkflowInstance instance = null;
                // GetWorkflow throws when the instance is neither loaded nor persisted; that is
                // logged and instance stays null, so the record is still stopped below.
                try {
                    instance = Runtime.GetWorkflow(instanceId);
                } catch (Exception ex) {
                    CMSLogger.Logger.Error(ex);
                }

                // terminate the instance                       
                if (instance != null)
                    instance.Terminate("Cancelled by the owner");

                // make sure teminating if terminate fails
                return WorkflowInstanceDataManager.Instance.StopInstance(instanceId);

            } catch (Exception ex) {
                CMSLogger.Logger.Error(ex);
                return false;
            }
        }

        /// <summary>
        /// Compile the synamic xoml file
        /// </summary>
        /// <param name="xomlFilename">Filename of the xoml to compile</param>
        /// <param name="errors">List of compiler errors</param>
        /// <returns>True if the compile is successful</returns>
        public bool Compile(string xomlFilename, ref List<string> errors) {

            // Validation works by creating an instance: CreateWorkflow validates the XOML and
            // throws on errors, and a valid instance is terminated at once so it never runs.
            // errors is passed by ref so a null list can be replaced with one the caller sees.
            XmlReader reader = null;
            WorkflowInstance instance = null;
            try {
                if (errors == null)
                    errors = new List<string>();

                reader = XmlReader.Create(xomlFilename);

                instance = Runtime.CreateWorkflow(reader);
                instance.Terminate(string.Format("'{0}' Compilation", xomlFilename));
                
                // no exception so that means it compiled so its valid
                return true;

            } catch (WorkflowValidationFailedException ex) {
                // pull out all the compiler errors
                foreach (ValidationError error in ex.Errors) {
                    // Each validation message is cut down to the text after the "validation
                    // failed:" marker by ExtractErrorText.
                    errors.Add(ExtractErrorText(error.ErrorText));
                }
            } catch (ArgumentException ex) {
                // An ArgumentException gets a fixed explanatory sentence in front of its own
                // message.
                string key = "Cannot create a Workflow or any Workflow steps with invalid characters.";
                errors.Add(key + " " + ex.Message);
            } catch (Exception ex) {
                // Any other failure, such as a missing file or malformed XML, adds just the
                // exception message.
                errors.Add(ex.Message);
            } finally {
                // Runs on the success path too, after return true; errors raised while closing are
                // ignored.
                if (reader != null) {
                    try { reader.Close(); } catch (Exception) { }
                }
            }

            // failed 
            return false;
        }

        /// <summary>
        /// Start a workflow instance
        /// </summary>
        /// <param name="documentInfo">Document info object</param>
        /// <param name="sourceObject">Source object ie. client or case</param>
        /// <param name="instanceOwner">Instance owner</param>
        /// <param name="users">Default users for the workflow instance</param>
        /// <param name="startAt">List of uids in the xoml template from which the workflow execution should start</param>
        /// <returns>WorkflowInstanceData object on success or null on failure</returns>
        public WorkflowInstanceData Start(IDDInfoDescriptor sourceObject, IUserInfo instanceOwner, List<WorkflowInstanceUser> users, IDocumentInfo documentInfo, List<string> startAt) {
            // Guid.Empty as the parent id means the instance has no parent, so its completion is
            // never enqueued to another instance.
            return Start(Guid.Empty, sourceObject, instanceOwner, users, documentInfo, startAt);
        }

        /// <summary>
        /// Start a workflow instance
        /// </summary>
        /// <param name="parentInstanceId">Parent workflow instance id for child processes or Guid.Empty if not a child process</param>
        /// <param name="documentInfo">Document info object</param>
        /// <param name="sourceObject">Source object ie. client or case</param>
        /// <param name="instanceOwner">Instance owner</param>
        /// <param name="users">Default users for the workflow instance</param>
        /// <param name="startAt">List of uids in the xoml template from which the workflow execution should start</param>
        /// <returns>WorkflowInstanceData object on success or null on failure</returns>
        public WorkflowInstanceData Start(Guid parentInstanceId, IDDInfoDescriptor sourceObject, IUserInfo instanceOwner, List<WorkflowInstanceUser> users, IDocumentInfo documentInfo, List<string> startAt) {
            // Flow: work out the archive location from the document's ids and version, download it
            // to a temp file, create the instance, record its start-at uids, create the data
            // record, then start it. Every failure returns null.
            XmlReader reader = null;
            WorkflowInstance instance = null;
            WorkflowInstanceData data = null;
            string xoml_file_templatePath = string.Empty;
            try {
                // get the archive location
                string sourceLocation = ServerDocumentHelper.GetArchiveLocation(documentInfo.FSID, documentInfo.InfoID, documentInfo.ID, documentInfo.Version);

                // get the local temp location
                xoml_file_templatePath = FileSystemLayer.GetTempFileName();

                try {
                    // download remote file
                    FileTransferClient client = new FileTransferClient(false);
                    // A download failure returns null before any instance exists, so there is
                    // nothing to clean up.
                    client.Download(xoml_file_templatePath, sourceLocation, null);
                } catch (Exception ex) {
                    CMSLogger.Logger.Error(string.Format("It was not possible to obtain the Workflow Definition for {0}.", documentInfo.Name), ex);
                    return null;
                }

                // Guards against a download that returns without leaving a file at the temp path.
                if (!FileSystemLayer.FileExists(xoml_file_templatePath)) {
                    CMSLogger.Logger.Error(string.Format("The XOML Template File '{0}' does not exists in location '{1}'", documentInfo.Name, xoml_file_templatePath));
                    return null;
                }

                reader = XmlReader.Create(xoml_file_templatePath);
                instance = Runtime.CreateWorkflow(reader);
                // Closed as soon as the definition has been read; the second Close in the finally
                // block is wrapped in a catch.
                reader.Close();

                //Cache the uids from which the Workflow should start at.
                WorkflowStartAtManager.Instance.Add(instance.InstanceId, startAt);

                // cache the instance data block
                data = WorkflowInstanceDataManager.Instance.Start(parentInstanceId, FileSystemLayer.GetFileNameWithoutExtension(documentInfo.Name), instance.InstanceId, documentInfo, sourceObject, instanceOwner, users);
                // Without a record the instance would exist but never be tracked, so it is
                // terminated before it ever runs.
                if (data == null) {
                    instance.Terminate("Failed to cache Workflow Instance Data");
                    return null;
                }

                // start the instance
                instance.Start();

                // instance.Start schedules execution and does not wait for it, so the record is
                // returned while the workflow may still be running.
                return data;
            } catch (Exception ex) {
                // Cleanup depends on how far startup got: once a record exists, Stop tears down
                // both the record and the instance; otherwise only the instance is terminated.
                // Cleanup errors are swallowed so the caller always gets null.
                CMSLogger.Logger.Error(ex);

                // cleanup by stopping the workflow...which will clean up all of the resources we have created
                // in order to start this instance.
                if (data != null) {
                    try {
                        Stop(data.InstanceId);
                    } catch (Exception) { }
                } else if (instance != null) {
                    try {
                        instance.Terminate(string.Format("An unexpected error occurred while attempting to start the workflow {0}. ", xoml_file_templatePath));
                    } catch (Exception) { }
                }

                return null;

            } finally {

                // Covers the paths where an exception is thrown before the early Close.
                if (reader != null) {
                    try { reader.Close(); } catch (Exception) { }
                }
            }
        }

        /// <summary>
        /// Start a workflow instance in a dynamic style
        /// </summary>
        /// <param name="parentInstanceId">Parent workflow instance id for child processes or Guid.Empty if not a child process</param>
        /// <param name="sourceObject">Source object ie. client or case</param>
        /// <param name="instanceOwner">Instance owner</param>
        /// <param name="users">Default users for the workflow instance</param>
        /// <param name="xoml">Temp Xoml that will be used to create the workflow (Note: this will be deleted after the workflow is created)</param>
        /// <returns>WorkflowInstanceData object on success or null on failure</returns>
        public WorkflowInstanceData StartDynamic(Guid parentInstanceId, IDDInfoDescriptor sourceObject, IUserInfo instanceOwner, List<WorkflowInstanceUser> users, string xoml) {

            // Needs an existing local file: a null or empty path, or a path to no file, returns
            // null before anything is created.
            if (string.IsNullOrEmpty(xoml) || !FileSystemLayer.FileExists(xoml)) {
                CMSLogger.Logger.Error("The dynamic xoml was invalid");
                return null;
            }

            XmlReader reader = null;
            WorkflowInstance instance = null;
            WorkflowInstanceData data = null;
            try {
                // The reader is closed right after creation, as in Start, and closed again in the
                // finally block with errors ignored.
                reader = XmlReader.Create(xoml);
                instance = Runtime.CreateWorkflow(reader);
                reader.Close();

                // cache the instance data block
                data = WorkflowInstanceDataManager.Instance.Start(parentInstanceId, GetName(xoml), instance.InstanceId, sourceObject, instanceOwner, users);                
                // The record is named by GetName, which uses the root element's x:Name or else the
                // file name.
                if (data == null) {
                    instance.Terminate("Failed to cache Workflow Instance Data");
                    return null;
                }

                //If this Dynamic Instance is a child of another instance
                //then copy existing WorkflowStartAtManager UIDS to this instance
                if (parentInstanceId != Guid.Empty && WorkflowStartAtManager.Instance.Contains(parentInstanceId))
                {
                    // A dynamic child takes the value stored for its parent under its own instance
                    // id; the parent's entry is left in place.
                    WorkflowStartAtManager.Instance.Add(instance.InstanceId, WorkflowStartAtManager.Instance.Get(parentInstanceId));
                }

                // start the instance
                instance.Start();

                return data;

            } catch (Exception ex) {
                CMSLogger.Logger.Error(ex);

                // cleanup by stopping the workflow...which will clean up all of the resources we have created
                // in order to start this instance.
                if (data != null) {
                    try {
                        Stop(data.InstanceId);
                    } catch (Exception) { }
                } else if (instance != null) {
                    try {
                        instance.Terminate(string.Format("An unexpected error occurred while attempting to start the workflow {0}. ", xoml));
                    } catch (Exception) { }
                }

                return null;

            } finally {

                if (reader != null) {
                    try {
                        reader.Close();
                    } catch (Exception) { }
                }
            }
        }

        #region Event handlers

        /// <summary>
        /// Because persistence unloads idle instances, this usually follows OnWorkflowIdled; the
        /// record is paused again, and a failure is only logged.
        /// </summary>
        void OnWorkflowUnloaded(object sender, WorkflowEventArgs e) {
            try {
                WorkflowInstanceDataManager.Instance.PauseInstance(e.WorkflowInstance.InstanceId);
                CMSLogger.Logger.Debug(string.Format("Workflow Instance Unloaded {0}.", e.WorkflowInstance.InstanceId));
            } catch (Exception ex) {
                CMSLogger.Logger.Error(ex);
            }
        }

        /// <summary>
        /// Suspension is recorded the same way as unloading: the record is paused.
        /// </summary>
        void OnWorkflowSuspended(object sender, WorkflowSuspendedEventArgs e) {
            try {
                WorkflowInstanceDataManager.Instance.PauseInstance(e.WorkflowInstance.InstanceId);
                CMSLogger.Logger.Debug(string.Format("Workflow Instance Suspended {0}.", e.WorkflowInstance.InstanceId));
            } catch (Exception ex) {
                CMSLogger.Logger.Error(ex);
            }
        }

        /// <summary>
        /// Log only; the record is not changed on resume.
        /// </summary>
        void OnWorkflowResumed(object sender, WorkflowEventArgs e) {
            CMSLogger.Logger.Debug(string.Format("Workflow Instance Resumed {0}.", e.WorkflowInstance.InstanceId));
        }
        
        /// <summary>
        /// Log only.
        /// </summary>
        void OnWorkflowCreated(object sender, WorkflowEventArgs e) {
            CMSLogger.Logger.Debug(string.Format("Workflow Instance Created {0}.", e.WorkflowInstance.InstanceId));
        }

        /// <summary>
        /// An aborted instance has its InstanceState row released, as Start does for all rows, so
        /// it can be loaded again; then its record is paused.
        /// </summary>
        void OnWorkflowAborted(object sender, WorkflowEventArgs e) {
            try {
                CMSLogger.Logger.Debug(string.Format("Workflow Instance Aborted {0}.", e.WorkflowInstance.InstanceId));

                // make sure no running instances are locked from the previous running session
                try {
                    using (SqlConnection conn = ConnectionManager.NewConnection) {
                        using (SqlCommand command = new SqlCommand("UPDATE InstanceState SET ownerID=null, ownedUntil=null, unlocked=1 WHERE uidInstanceID=@instanceid", conn)) {
                            // The parameterized query releases only this instance's row.
                            command.Parameters.Add("@instanceid", SqlDbType.UniqueIdentifier).Value = e.WorkflowInstance.InstanceId;
                            command.Connection.Open();
                            command.ExecuteNonQuery();
                            command.Connection.Close();
                        }
                    }
                } catch (Exception ex2) {
                    // A failed release is logged on its own so PauseInstance still runs.
                    CMSLogger.Logger.Error(ex2);
                }

                // Pausing, not stopping, keeps the record in a state from which the instance can
                // resume.
                WorkflowInstanceDataManager.Instance.PauseInstance(e.WorkflowInstance.InstanceId);
            } catch (Exception ex) {
                CMSLogger.Logger.Error(ex);
            }
        }

        /// <summary>
        /// Log only.
        /// </summary>
        void OnWorkflowStarted(object sender, WorkflowEventArgs e) {
            CMSLogger.Logger.Debug(string.Format("Workflow Instance Started {0}.", e.WorkflowInstance.InstanceId));
        }

        /// <summary>
        /// A terminated child still reports to its parent, as a completed one does. The enqueue
        /// runs on its own thread so this handler does not wait through retries, and the child's
        /// record is stopped at once.
        /// </summary>
        void OnWorkflowTerminated(object sender, WorkflowTerminatedEventArgs e) {
            try {
                CMSLogger.Logger.Debug(string.Format("Workflow Instance Terminated {0}.", e.WorkflowInstance.InstanceId));

                WorkflowInstanceData insData = WorkflowInstanceDataManager.Instance.GetInstance(e.WorkflowInstance.InstanceId);
                // Nothing is enqueued for a top-level instance (Guid.Empty parent) or when the
                // parent's record cannot be found.
                if (insData != null && insData.ParentInstanceId != Guid.Empty) {
                    WorkflowInstanceData parentInstanceData = WorkflowInstanceDataManager.Instance.GetInstance(insData.ParentInstanceId);
                    if (parentInstanceData != null) {
                        Thread t = new Thread(new ParameterizedThreadStart(EnqueueChildItem));
                        t.Start(new object[] { insData, parentInstanceData });
                    }
                }

                WorkflowInstanceDataManager.Instance.StopInstance(e.WorkflowInstance.InstanceId);

            } catch (Exception ex) {
                CMSLogger.Logger.Error(ex);
            }
        }

        /// <summary>
        /// Same steps as OnWorkflowTerminated: notify the parent, if any, then stop the child's
        /// record.
        /// </summary>
        void OnWorkflowCompleted(object sender, WorkflowCompletedEventArgs e) {
            try {
                CMSLogger.Logger.Debug(string.Format("Workflow Instance Completed {0}.", e.WorkflowInstance.InstanceId));

                WorkflowInstanceData insData = WorkflowInstanceDataManager.Instance.GetInstance(e.WorkflowInstance.InstanceId);
                if (insData != null && insData.ParentInstanceId != Guid.Empty) {
                    WorkflowInstanceData parentInstanceData = WorkflowInstanceDataManager.Instance.GetInstance(insData.ParentInstanceId);
                    if (parentInstanceData != null) {
                        Thread t = new Thread(new ParameterizedThreadStart(EnqueueChildItem));
                        t.Start(new object[] { insData, parentInstanceData });
                    }
                }

                WorkflowInstanceDataManager.Instance.StopInstance(e.WorkflowInstance.InstanceId);

            } catch (Exception ex) {
                CMSLogger.Logger.Error(ex);
            }
        }
        
        /// <summary>
        /// Thread entry point; threadData must be an object array of {child record, parent record}.
        /// A bad cast yields null, and the resulting exception is caught and logged below.
        /// </summary>
        void EnqueueChildItem(object threadData) {
            string insDataId = string.Empty;
            string parentInsDataId = string.Empty;
            try {
                object[] args = threadData as object[];
                // Guards against a null or wrongly sized argument array, which is logged and
                // dropped.
                if (args == null || args.Length != 2) {
                    CMSLogger.Logger.Error("Invalid args in EnqueueChildItem");
                    return;
                }

                WorkflowInstanceData insData = args[0] as WorkflowInstanceData;
                insDataId = insData.InstanceId.ToString();

                WorkflowInstanceData parentInsData = args[1] as WorkflowInstanceData;
                parentInsDataId = parentInsData.InstanceId.ToString();
                
                // Attempts are retried up to five times, with a 5-second sleep after each failure.
                int retries = 0;
                bool repeat = true;
                while (repeat) {
                    try {
                        WorkflowInstance parentInstance = Runtime.GetWorkflow(parentInsData.InstanceId);
                        if (parentInstance != null) {
                            // Delivers the child's record onto the parent's queue named by the
                            // child's QueueName. A null parentInstance ends the loop with nothing
                            // enqueued.
                            parentInstance.EnqueueItem(insData.QueueName, insData, null, null);
                            CMSLogger.Logger.Info(string.Format("Enqueued child item instance {0} on parent instance {1}", insDataId, parentInsDataId));
                        }

                        repeat = false;

                    } catch (Exception ex) {
                        // Worked count: failures 1 to 5 each sleep 5 seconds; the sixth failure
                        // makes retries 6, which is above 5, so it rethrows. That is six attempts
                        // over about 25 seconds.
                        retries++;
                        if (retries > 5)
                            throw;

                        CMSLogger.Logger.Warn(string.Format("Workflow enque of child {0} (parent instance={1}) item failed on attempt {2}. Error-{3}", insDataId, parentInsDataId, retries, ex.Message));

                        Thread.Sleep(5000);
                    }
                }

            } catch (InvalidOperationException ex) {
                // InvalidOperationException, which GetWorkflow and EnqueueItem raise when the
                // instance or queue is unavailable, is logged apart from other errors. Neither
                // path retries again.
                CMSLogger.Logger.Error(string.Format("InvalidOperationException: Failed to get or enqueue child item instance {0} on parent instance {1}", insDataId, parentInsDataId), ex);
            } catch (Exception ex) {
                CMSLogger.Logger.Error(string.Format("Failed to get or enqueue child item instance {0} on parent instance {1}", insDataId, parentInsDataId), ex);
            }
        }

        /// <summary>
        /// The record is saved, then paused, so its latest state is stored before the instance is
        /// unloaded.
        /// </summary>
        void OnWorkflowIdled(object sender, WorkflowEventArgs e) {
            try {
                CMSLogger.Logger.Debug(string.Format("Workflow Instance Idled {0}.", e.WorkflowInstance.InstanceId));

                WorkflowInstanceData instance = WorkflowInstanceDataManager.Instance.GetInstance(e.WorkflowInstance.InstanceId);
                if (instance != null) {
                    WorkflowInstanceDataManager.Instance.SaveInstance(instance);
                }

                WorkflowInstanceDataManager.Instance.PauseInstance(e.WorkflowInstance.InstanceId);

            } catch (Exception ex) {
                CMSLogger.Logger.Error(ex);
            }
        }

        /// <summary>
        /// Log only; loading does not change the record.
        /// </summary>
        void OnWorkflowLoaded(object sender, WorkflowEventArgs e) {
            CMSLogger.Logger.Debug(string.Format("Workflow Instance Loaded {0}.", e.WorkflowInstance.InstanceId));
        }

        /// <summary>
        /// Saves the data record each time the runtime persists the instance, so the two stores
        /// stay in step.
        /// </summary>
        void OnWorkflowPersisted(object sender, WorkflowEventArgs e) {
            try {
                WorkflowInstanceData instance = WorkflowInstanceDataManager.Instance.GetInstance(e.WorkflowInstance.InstanceId);
                if (instance != null) {
                    WorkflowInstanceDataManager.Instance.SaveInstance(instance);
                }
                CMSLogger.Logger.Debug(string.Format("Workflow Instance Persisted {0}.", e.WorkflowInstance.InstanceId));

            } catch (Exception ex) {
                CMSLogger.Logger.Error(ex);
            }
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Returns the text after the first "validation failed:" marker, trimmed. For example,
        /// "Activity 'a1' validation failed: Property X is not set" gives "Property X is not set".
        /// Null or empty input gives empty, and text without the marker is returned whole.
        /// </summary>
        private string ExtractErrorText(string compilerError) {
            if (string.IsNullOrEmpty(compilerError))
                return string.Empty;

            string lookupText = "validation failed:";
            // The match is case-sensitive, so a marker in any other casing leaves the message
            // unchanged.
            int index = compilerError.IndexOf(lookupText);
            if (index == -1)
                return compilerError;

            // If the marker ends the string, startPos equals the length, and Substring below
            // returns an empty string.
            int startPos = index + lookupText.Length;

            if (startPos >= compilerError.Length + 1)
                return string.Empty;

            try {
                return compilerError.Substring(startPos, compilerError.Length - startPos).Trim();
            } catch (Exception) {
                return string.Empty;
            }

        }

        /// <summary>
        /// Uses the x:Name attribute of the root element of the XOML. If that is empty or
        /// cannot be read, the file name without its extension is used instead.
        /// </summary>
        private string GetName(string xomlFilename) {

            string name = null;
            XmlTextReader reader = null;
            try {
                reader = new XmlTextReader(xomlFilename);
                // With no resolver, external DTDs and entities referenced by the XOML are not
                // fetched.
                reader.XmlResolver = null;
                // MoveToContent skips the declaration, comments and whitespace, so the check is on
                // the root element.
                if (!reader.EOF && reader.MoveToContent() == XmlNodeType.Element) {
                    // If the attribute is absent, the reader stays on the element, whose Value is
                    // empty, so the file-name fallback applies.
                    reader.MoveToAttribute("x:Name");

                    name = reader.Value;
                }
            } catch (Exception ex) {
                CMSLogger.Logger.Error(string.Format("Failed to extract name from XOML template '{0}'", xomlFilename), ex);
            } finally {
                if (reader != null) {
                    reader.Close();
                }
            }

            if (string.IsNullOrEmpty(name)) {
                // For example, "approval.xoml" gives the name "approval".
                name = Path.GetFileNameWithoutExtension(xomlFilename);
            }

            return name;
        }


        #endregion
    }
}

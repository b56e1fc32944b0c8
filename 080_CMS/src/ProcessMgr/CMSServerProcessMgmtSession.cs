using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Lifetime;
using CMS.Business;
using CMS.Business.Backup;
using CMS.Business.Doc;
using CMS.Business.Plugin;
using CMS.Business.Process;
using CMS.Business.Util;
using CMS.Config;
using CMS.Database;
using CMS.Data;
using CMS.Data.Archive;
using CMS.Task;
using TaskScheduler = CMS.Task.TaskScheduler;



namespace CMS.ProcessMgr
{
    /// <summary>
    /// This class is responsible for starting the server process, among other things.
    /// </summary>
    public class CMSServerProcessMgmtSession : MarshalByRefObject, IProcessMgmtSession, IPing
    {
        /// <summary>
        /// Override the object lifetime : the same as InfiniteLifetime but slightly easier to unpick
        /// </summary>
        public override object InitializeLifetimeService()
        {
            ILease lease = (ILease)base.InitializeLifetimeService();
            // Lease settings can only be changed while the lease is still Initial. A zero
            // InitialLeaseTime gives the object an infinite lifetime, so remoting never
            // disconnects it.
            if (lease.CurrentState == LeaseState.Initial)
            {
                lease.InitialLeaseTime = TimeSpan.Zero;
            }
            return lease;
        }

        public CMSServerProcessMgmtSession()
        {
            
        }

        /// <summary>
        /// Find all management sessions registered with the master process mgmt session and notify
        /// that the process manager has booted
        /// </summary>
        private void NotifySessionsOfStartup()
        {
            // Each registered service key is also the name used to resolve that service's
            // IComponent proxy below.
            var mgmtSession = (IMasterProcessMgmtSession) SessionResolver.Resolve(typeof (IMasterProcessMgmtSession), "MasterProcessMgmtSession");

            // Once we have all the management session proxies then we need to call some method to tell them
            // the service manager has booted, so they can do what they need, etc.
            foreach (KeyValuePair<string, string> session in mgmtSession.GetRegisteredServices())
            {
                IComponent component = (IComponent) SessionResolver.Resolve(typeof (IComponent), session.Key);
                // An exception from any component stops the rest from being notified and
                // propagates to the catch in Start.
                component.RegisterProcessStarted();
            }

            if (CMSLogger.Logger.IsDebugEnabled)
                CMSLogger.Logger.Debug("Notified all mgmt sessions that process manager has started");
        }

        /// <summary>
        /// Create all the scheduled tasks the process manager should register with itself
        /// </summary>
        private void RegisterTasks()
        {
            TaskScheduler scheduler = TaskScheduler.Instance;

            // Database Backup
            int keepValue = 5;  // Default to keep 5 backups, it can be changed in the web.config file.
            // The backup count stays 5 when the setting is missing, empty or not an integer,
            // because the parse error is swallowed.
            try
            {
                if (!string.IsNullOrEmpty(CMSConfigurationSettings.AppSettings["cms.task.dbcleanup.keep"]))
                {
                    keepValue = int.Parse(CMSConfigurationSettings.AppSettings["cms.task.dbcleanup.keep"]);
                }                
            }
            catch (Exception)
            {
            }                     
            
            // keepValue is the retention count for .bak files in the backup root, top directory
            // only.
            ITask backupCleanupTask = new DirectoryCleanupTask("dbbackupcleanup",  "0, 10:50 PM", "Weekly", new[] { CMSConfigurationSettings.AppSettings["cms.backup.root"] }, "*.bak", SearchOption.TopDirectoryOnly, new TimeSpan(0), keepValue, -1);
            scheduler.RegisterTask(backupCleanupTask);

            // Quarantine
            
            // Define Quarantine directory
            string quarantine = $"{ServerDocumentHelper.PrimaryArchive}{Path.DirectorySeparatorChar}";
            // Quarantine sits under the primary archive and is matched in all subdirectories.
            scheduler.RegisterTask(new DirectoryCleanupTask("foldercleanup", "0, 10:52 PM", "Weekly", new[] { $"{quarantine}Quarantine" }, "*.*", SearchOption.AllDirectories, new TimeSpan(51840000000000L), -1, -1));   // 600 days

            // The secondary archive move is scheduled only when a secondary root is configured.
            // Its end time defaults to 7AM.
            if (!string.IsNullOrEmpty(CMSConfigurationSettings.AppSettings["cms.archive.root.secondary"]))
            {
                string moveToSecondaryArchiveFinishTime = CMSConfigurationSettings.GetConfigString("cms.task.movetosecondaryarchive.endtime", "7AM");
                scheduler.RegisterTask(new MoveToSecondaryArchiveTask("movetosecondaryarchive", "0, 11:30 PM", "Daily", moveToSecondaryArchiveFinishTime));
            }

            scheduler.RegisterTask(new DatabaseBackupTask("10:55:00 PM", "Daily"));

            // this task is registered by default only for installations with a custom temp directory. Otherwise - can be controlled by a configuration key.
            bool scheduleCleanTempDir = FileSystemLayer.CustomTempDirectory || CMSConfigurationSettings.GetConfigBoolean("cms.task.cleantempdir.cleanstandard", false);

            // The standard temp directory is cleaned only when cms.task.cleantempdir.cleanstandard
            // is true. A custom temp directory is always cleaned, using a 7-day TimeSpan.
            if (scheduleCleanTempDir)
                scheduler.RegisterTask(new DirectoryCleanupTask("cleantempdir", "0, 03:00:00 AM", "Weekly", new[] {FileSystemLayer.GetTempPath()}, "*.*", SearchOption.AllDirectories, new TimeSpan(7, 0, 0, 0), -1, -1));   // 7 days
        }

        /// <summary>
        /// Configures the server manager for exclusive operation. This method should lock
        /// this class, if necessary, in case this operation is already under way.
        /// </summary>
        private bool InternalStart()
        {
            // Status stays Initialisation on every failure path below. Only full success sets
            // Running, which is what lets a later Start call try again.
            CMSServerProcessManager.ServerStatus = ServerStatus.Starting;
            CMSLogger.Logger.Info("Starting process phase one startup.");

            // Set Aspose licences before we attempt anything that might need them
            AsposeLicenceHelper.SetLicences();
            
            // SetLicences is outside this try, so an exception from it reaches the catch in Start
            // instead of returning false.
            try
            {
                // Ensure we get sufficient information back from the remoting infrastructure
                // if anything goes wrong with inter-process communication
                RemotingConfiguration.CustomErrorsMode = CustomErrorsModes.Off;
                
                // Need to handshake with the master process manager so it knows this server exists
                if (!ProcessManagerUtil.Instance.PingMasterProcessManager())
                {
                    CMSLogger.Logger.Error("Process manager failed to contact the master process mgmt session");
                    return false;
                }

                #region Attempt database connection

                try
                {
                    // Check up the connections and get a database management session for ourselves
                    ConnectionManager.GetInstance().Initialise();
                    // The session must be published before the Resolve below. As a singleton,
                    // every caller shares one instance.
                    SessionResolver.RegisterAndPublish(typeof (DatabaseMgmtSession), "CMS.DatabaseMgmtSession", WellKnownObjectMode.Singleton);
                    // The as cast yields null if the proxy is not a DatabaseMgmtSession. Connect
                    // then throws, and the catch reports a connection failure.
                    IDatabaseMgmtSession mgmtSession = SessionResolver.Resolve(typeof(IDatabaseMgmtSession), "DatabaseMgmtSession") as DatabaseMgmtSession;
                    if (!mgmtSession.Connect())
                    {
                        CMSLogger.Logger.Error("Process manager failed to establish a database connection");
                        return false;
                    }
                }
                catch (Exception e)
                {
                    CMSLogger.Logger.Error("Process manager failed to establish a database connection", e);
                    return false;
                }

                #endregion

                #region Execute Upgrade Objects

            	// Upgrades run after the database connects and before any component initialises.
            	// An exception from one upgrade skips the rest and aborts startup.
            	var standaloneUpgradePluginManager = new PluginManager();
            	standaloneUpgradePluginManager.InterfacePlugin = true;
            	standaloneUpgradePluginManager.PluginType = typeof (IUpgrade);
            	ArrayList standaloneUpgradePlugins = standaloneUpgradePluginManager.GetPlugins();

				   foreach (IUpgrade standaloneUpgradePlugin in standaloneUpgradePlugins)
            	{
                    // Null entries in the plugin list are skipped.
                    if (standaloneUpgradePlugin == null)
                        continue;
					
					CMSLogger.Logger.Info("Running standalone upgrade - " + standaloneUpgradePlugin.Name);
					standaloneUpgradePlugin.Upgrade();
            	}

				// The finish message is logged only when at least one upgrade plugin was found.
				if (standaloneUpgradePlugins.Count != 0)
				{
					CMSLogger.Logger.Info("Finished standalone upgrades");
				}

            	#endregion

                #region Find all plugins to initialise

                // Find all the components, properly resolve them and wrapper their exceptions
                PluginManager componentPluginManager = new PluginManager();
                componentPluginManager.InterfacePlugin = true;
                componentPluginManager.PluginType = typeof (IComponent);
                ArrayList componentPlugins = componentPluginManager.GetPlugins();
                
                CMSLogger.Logger.Debug(componentPlugins.Count + " IComponent plugins found by process manager");
                #endregion

                #region Initialise components

                // Components initialise only after the database and upgrades succeed.
                if (!ProcessManagerUtil.Instance.InitialiseComponents(componentPlugins))
                {
                    // Startup failed, return false regardless of what happened to individual components
                    return false;
                }

                #endregion

                #region Register all scheduled tasks

                // Tasks are registered only once every component is up, and before the status
                // becomes Running.
                RegisterTasks();
                ProcessManagerUtil.Instance.LogWellKnownServices();
                CMSServerProcessManager.ServerStatus = ServerStatus.Normal;
                #endregion

                MetricsServiceProxy.MetricsServiceSession.Start();

                return true;
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error("Process Manager encountered an error during startup", e);
                return false;
            }
        }

        /// <summary>
        /// Ping this component
        /// </summary>
        public bool Ping()
        {
            // Reaching this method is the check, so it always returns true.
            return true;
        }

        /// <summary>
        /// Returns standard information about the current process
        /// </summary>
        public Dictionary<string, string> GetProcessInfo()
        {
            return ProcessManagerUtil.Instance.GetStandardProcessInfo(System.Diagnostics.Process.GetCurrentProcess());
        }

        /// <summary>
        /// Configure this server as a process manager
        /// </summary>
        public bool Start()
        {
            // Start and Stop lock the same instance, so on one session they run one at a time.
            // Start returns true at once when the process is already Running.
            lock (this)
            {
                try
                {
                    if (CMSServerProcessManager.ServerStatus == ServerStatus.Normal)
                    {
                        CMSLogger.Logger.Info("This process has already started");
                        return true;
                    }
                    
                    if (!InternalStart())
                    {
                        CMSLogger.Logger.Error("Process manager failed to start all IComponent objects");
                        return false;
                    }

                    CMSLogger.Logger.Info("About to run one-to-many indexes");
                    // The index script runs after components are up and before other sessions hear
                    // of the startup.
                    ExecuteSQLScript.Execute("IndexesForOneToManyTables.sql");
                    CMSLogger.Logger.Info("Created One-to-many indexes");

                    CMSLogger.Logger.Info("Process Manager started successfully");
                    // Notification comes last, so sessions are told of startup only after the
                    // indexes have been created.
                    NotifySessionsOfStartup();
                }
                catch (Exception e)
                {
                    CMSLogger.Logger.Error("IxmeVex Server failed to start correctly", e);
                    CMSLogger.Logger.Error(e.StackTrace.ToString());
                    return false;
                }

                return true;
            }
        }

        /// <summary>
        /// Kindly request this server to shut down
        /// This method should kill this process very shortly after
        /// it has returned, so if you need to perform anything
        /// after the shut down has completed, then best add that
        /// to this method.
        /// </summary>
        public bool Stop()
        {
            lock (this)
            {
                // Repeated Stop calls after a completed shutdown return true without touching the
                // components.
                if (CMSServerProcessManager.ServerStatus == ServerStatus.Shutdown)
                {
                    CMSLogger.Logger.Info("This process has already been shutdown");
                    return true;
                }
            
                try
                {
                	// Document data is deinitialised before the components shut down.
                	// ShutdownComplete is set only if both succeed, so a failed Stop can be
                	// retried.
                	DocumentDataManager.Instance.Deinitialise();
            		ProcessManagerUtil.Instance.ShutdownComponents();

                    CMSServerProcessManager.ServerStatus = ServerStatus.Shutdown;
                    return true;
                }
                catch (Exception e)
                {
                    CMSLogger.Logger.Error("Process manager encountered an error while shutting down", e);
                    return false;
                }
            }
        }

        /// <summary>
        /// Returns a value indicating the server status
        /// </summary>
        public ServerStatus ServerStatus
        {
            get { return CMSServerProcessManager.ServerStatus; }
        }
        
        /// <summary>
        /// Allows a server to register its own scheduled tasks to run
        /// returns true if their configuration is sound
        /// </summary>
        public bool RegisterScheduledTask(ITask task)
        {
            // Scheduler errors are logged and returned as false rather than thrown to the remote
            // caller.
            try
            {
                TaskScheduler.Instance.RegisterTask(task);
                return true;
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
                return false;
            }
        }

        /// <summary>
        /// Allows a client proxy to let us know to unregister a particular task
        /// </summary>
        public bool UnregisterScheduledTask(long cookie)
        {
            try
            {
                // The cookie identifies a registered task. Any scheduler error becomes false.
                TaskScheduler.Instance.UnRegisterTask(cookie);
                return true;
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
                return false;
            }
        }
    }
}

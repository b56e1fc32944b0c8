using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.Remoting;
using System.Text;
using System.Threading;


using CMS.Business.Exceptions;
using CMS.Business.Util;
using CMS.Config;

namespace CMS.Business.Process
{
    /// <summary>
    /// Starts service components for this process in two phases and registers them with the master
    /// process manager. It also looks up the master process from configuration.
    /// </summary>
    public class ProcessManagerUtil
    {
        // The master process host
        private string _masterProcHost = string.Empty;
        // The master process port
        private string _masterProcPort = string.Empty;
        // For locking the register and getting available services
        private object _locker = new object();
        /// <summary>
        /// Lazily created without a lock, so two threads that reach Instance first at the same time
        /// can each build an instance.
        /// </summary>
        private static ProcessManagerUtil _instance;
        public static ProcessManagerUtil Instance
        {
            get
            {
                if (_instance == null) { _instance = new ProcessManagerUtil(); }
                return _instance;
            }
        }
        /// <summary>
        /// The master host and port come from taldaren.masterprocess.*. If either is blank, both
        /// fall back to taldaren.hostname and taldaren.port. If either is still blank the
        /// constructor throws, so the first access to Instance fails.
        /// </summary>
        private ProcessManagerUtil()
        {            
            _masterProcHost = CMSConfigurationSettings.GetConfigString("cms.masterprocess.host", string.Empty);
            _masterProcPort = CMSConfigurationSettings.GetConfigString("cms.masterprocess.port", string.Empty);
            if (string.IsNullOrEmpty(_masterProcHost) || string.IsNullOrEmpty(_masterProcPort))
            {
                // Use the Process Manager hostname and port as were not defined, just for easier configuration
                _masterProcHost = CMSConfigurationSettings.GetConfigString("cms.hostname", string.Empty);
                _masterProcPort = CMSConfigurationSettings.GetConfigString("cms.port", string.Empty);
            }
            if (string.IsNullOrEmpty(_masterProcHost) || string.IsNullOrEmpty(_masterProcPort))
            {
                throw new CMSException("It is not possible to resolve the master process manager the hostname or port cannot be found");
            }
        }

        // Get the currently registered services
        public Dictionary<string, string> GetRegisteredServices()
        {
            // Holding the lock means only one caller at a time polls the master. The wait below
            // has no limit, so every other caller blocks for as long as the master keeps returning
            // null.
            lock (_locker)
            {
                try
                {
                    IMasterProcessMgmtSession session = (IMasterProcessMgmtSession)SessionResolver.Resolve(typeof(IMasterProcessMgmtSession), _masterProcHost, _masterProcPort, ProcessConstants.MASTER_PROCESS_MGT_SESSION);
                    Dictionary<string, string> dict = null;

                    // A null dictionary means the master is still waiting for other processes to
                    // register. The loop retries every 5 seconds and never gives up.
                    while (dict == null)
                    {
                        dict = session.GetRegisteredServices();
                        if (dict == null)
                        {
                            CMSLogger.Logger.Info("Master Process Manager is waiting for other processes to register...");
                            System.Threading.Thread.Sleep(5000);
                        }
                        else
                        {
                            break;
                        }
                    }

                    CMSLogger.Logger.Debug("Identified Master Process Manager as started");

                    return dict;
                }
                catch (Exception ex)
                {
                    CMSLogger.Logger.Error(ex);
                    // Any failure to resolve the session or to query it is logged and turned into
                    // null, so callers must handle a null table.
                    return null;
                }
            }
        }

        // Register Services with the Master Process Manager
        public bool RegisterServices(string processName, List<string> sessions)
        {
            try
            {
                // Services are registered under this process's own hostname and port, not the
                // master's. Without both values nothing is registered and the method returns
                // false.
                IMasterProcessMgmtSession session = (IMasterProcessMgmtSession)SessionResolver.Resolve(typeof(IMasterProcessMgmtSession), _masterProcHost, _masterProcPort, ProcessConstants.MASTER_PROCESS_MGT_SESSION);
                string hostName = CMSConfigurationSettings.GetConfigString("cms.hostname", string.Empty);
                string port = CMSConfigurationSettings.GetConfigString("cms.port", string.Empty);
                if (string.IsNullOrEmpty(hostName) || string.IsNullOrEmpty(port))
                {
                    CMSLogger.Logger.Warn(string.Format("Cannot register services for process {0} as host or port cannot be found", processName));
                    return false;
                }

                session.RegisterServices(processName, hostName, port, sessions);
                return true;
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
                return false;
            }
        }

        // For the master process manager, returns true if it has been found and can be communicated with
        public bool PingMasterProcessManager()
        {
            try
            {
                // Configuration is read again here instead of using the cached fields, and unlike
                // the constructor this method does not throw when both lookups come back blank.
                string masterHost = CMSConfigurationSettings.GetConfigString("cms.masterprocess.host", string.Empty);
                string masterPort = CMSConfigurationSettings.GetConfigString("cms.masterprocess.port", string.Empty);
                if (string.IsNullOrEmpty(masterHost) || string.IsNullOrEmpty(masterPort))
                {
                    // Default this to using just the host and port
                    masterHost = CMSConfigurationSettings.GetConfigString("cms.hostname", string.Empty);
                    masterPort = CMSConfigurationSettings.GetConfigString("cms.port", string.Empty);
                }

                int pingPeriod = CMSConfigurationSettings.GetConfigInt("cms.masterprocess.ping.interval", 5000);
                // maxPingTime is in milliseconds and is compared against elapsed seconds after
                // integer division. For example, the default 20000000 gives 20000 seconds. The
                // loop can also run one sleep period past the limit.
                int maxPingTime = CMSConfigurationSettings.GetConfigInt("cms.masterprocess.ping.time", 20000000);

                IMasterProcessMgmtSession session = (IMasterProcessMgmtSession)SessionResolver.Resolve(typeof(IMasterProcessMgmtSession), masterHost, masterPort, ProcessConstants.MASTER_PROCESS_MGT_SESSION);
                // Ping until we get a response, or until we timeout
                Stopwatch timer = new Stopwatch();

                timer.Start();
                bool found = false;
                // A failed ping is only logged and then retried after pingPeriod. The method
                // returns false only after the whole time budget has passed without a successful
                // ping.
                while (timer.Elapsed.TotalSeconds < (maxPingTime / 1000))
                {
                    try
                    {
                        CMSLogger.Logger.Debug("Pinging MasterProcessMgmtSession...");
                        found = session.Ping();
                    }
                    catch (Exception )
                    {
                        CMSLogger.Logger.Warn("Failed to ping MasterProcessMgmtSession");
                    }
                    if (found) { break; } // The ping period can be exited before the elapsed time so we must check here
                    System.Threading.Thread.Sleep(pingPeriod);
                }
                timer.Stop();
                if (!found)
                {
                    CMSLogger.Logger.Error("Failed to contact master process mgmt session");
                    return false;
                }
                else
                {
                    CMSLogger.Logger.Info("Successfully pinged master process mgmt session");
                    return true;
                }
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error("Failed to ping MasterProcessMgmtSession",ex);
                return false;
            }
        }

        public void LogWellKnownServices()
        {
            WellKnownServiceTypeEntry[] entries = RemotingConfiguration.GetRegisteredWellKnownServiceTypes();
            CMSLogger.Logger.Info(entries.Length.ToString() + " registered remote objects located by Process Manager  ");
            // write out all the well known types
            foreach (WellKnownServiceTypeEntry wk in entries)
            {
                if (CMSLogger.Logger.IsInfoEnabled)
                {
                    StringBuilder message = new StringBuilder();
                    message.Append("Assembly: ");
                    message.Append(wk.AssemblyName);
                    message.Append("\nMode: ");
                    message.Append(wk.Mode);
                    message.Append("\nURI: ");
                    message.Append(wk.ObjectUri);
                    message.Append("\nType: ");
                    message.Append(wk.TypeName);
                    message.Append("\n");
                    CMSLogger.Logger.Info(message.ToString());
                }
            }
        }

        /// <summary>
        /// Phase 2 runs in two passes: core components first, then every other component that is
        /// not excluded. Whether the result is true or false, it returns on the first failure or
        /// exception.
        /// </summary>
        private bool InitialiseComponentsPhase2(IEnumerator componentIter, List<string> excludeSessions)
        {
            // For the first loop this will initialise all the core components, then for the second loop it 
            // will initialise all the others
            while (componentIter.MoveNext())
            {
                IComponent component = componentIter.Current as IComponent;

                // This first pass has no null check. A collection item that is not an IComponent
                // throws here and is not caught, unlike the second pass.
                if (excludeSessions.Contains(component.Name))
                {
                    // Whole process is excluded from starting
                    continue;
                }
               
                if (component is ICoreComponent)
                {
                    try
                    {
                        // Initialise the instance using the session against the master process manager
                        component = SessionResolver.Resolve(component.GetType(), component.Name) as IComponent;
                        // This is now resolved to the session on the ProcessManager no need to call into any of the session resolution stuff
                        if (component.ComponentStartupPhase2())
                        {
                            CMSLogger.Logger.Info("Core Component '" + component.Name + "' Phase 2 startup succeeded");
                        }
                        else
                        {
                            CMSLogger.Logger.Error("Core Component '" + component.Name + "' Phase 2 startup failed");
                            return false;
                        }
                    }
                    catch (Exception ex)
                    {
                        CMSLogger.Logger.Error("Core Component start up failed for - " + component.Name, ex);
                        return false;                        
                    }
                }
            }

            // Revert the iterator again
            componentIter.Reset();
            // Now go through the full list of components and call phase 2
            while (componentIter.MoveNext())
            {
                IComponent component = componentIter.Current as IComponent;

                if (component == null)
                {
                    CMSLogger.Logger.Warn("Process manager found a null IComponent during Phase 2 startup ");
                    continue;
                }
                // Skip components that have the same name as the excludeSessions, they will not be started
                if (excludeSessions.Contains(component.Name))
                {
                    continue;
                }
                // Block this being done again if its a core component
                if (component is ICoreComponent)
                {
                    continue;
                }
                // Initialise the instance using the session against the master process manager
                component = SessionResolver.Resolve(component.GetType(), component.Name) as IComponent;
                try
                {
                    // This is now resolved to the session on the ProcessManager no need to call into any of the session resolution stuff
                    if (component.ComponentStartupPhase2())
                    {
                        CMSLogger.Logger.Info("Component '" + component.Name + "' Phase 2 startup succeeded");
                    }
                    else
                    {
                        CMSLogger.Logger.Error("Component '" + component.Name + "' Phase 2 startup failed");
                        return false;
                    }
                }
                catch (Exception ex)
                {
                    CMSLogger.Logger.Error("Component start up failed for - " + component.Name, ex);
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Returns each type configured for this process (from the remoting config) cast as an IComponent
        /// </summary>        
        public static List<IComponent> GetComponents(WellKnownServiceTypeEntry[] serviceEntries)
        {
            List<IComponent> components = new List<IComponent>(serviceEntries.Length);
            foreach (WellKnownServiceTypeEntry wkEntry in serviceEntries)
            {
                // We use the names of the services to differentiate the correct service to startup.
                string type = string.Format("{0},{1}", wkEntry.TypeName, wkEntry.AssemblyName);
                Type configuredType = Type.GetType(type);
                if (configuredType == null)
                {
                    continue;
                }
                
                IComponent component = Activator.CreateInstance(configuredType) as IComponent;
                if (component == null)
                {
                    continue;
                }

                components.Add(component);
            }
            return components;
        }
        
        /// <summary>
        /// Phase 1 publishes and starts core components first, then the rest. Next it registers the
        /// successful sessions with the master and loads the session table. Only then does it run
        /// phase 2. Any failure stops start-up and returns false.
        /// </summary>
        public bool InitialiseComponents(System.Collections.ICollection components)
        {      
            try
            {
                // We need this to register the successful session with the process manager, we can't until the
                // whole process is registered to ensure the available sessions list is correct
                List<string> successfulSessionRegistrations = new List<string>();
                // The exclusion list is semicolon-separated. An unset key gives a single empty
                // entry, which matches only a component whose Name is empty.
                string[] excludedProcessesArray = CMSConfigurationSettings.GetConfigString("cms.remoting.exclude", string.Empty).Split(';');
                List<string> excludedProcesses = new List<string>();
                foreach (string s in excludedProcessesArray)
                {
                    excludedProcesses.Add(s);
                }
                
                IEnumerator componentIter = components.GetEnumerator();
            
                // Initialise the core components (which are just the session and data manager 
                // for the moment) it is important these are started in the correct order as 
                // the session is used to determine what objects are started by this process
                while (componentIter.MoveNext())
                {
                    IComponent component = componentIter.Current as IComponent;

                    // This first loop has no null check, so an item that is not an IComponent
                    // throws and is reported by the outer catch.
                    if (excludedProcesses.Contains(component.Name))
                    {
                        // Whole process is excluded from starting
                        CMSLogger.Logger.Info("Process Manager excluded session " + component.Name);
                        continue;
                    }

                    if (component is ICoreComponent)
                    {
                        try
                        {
                            // Only register these once the whole process is available on the session, to stop calls in from happening before its ready
                            SessionResolver.RegisterAndPublish(component.GetType(), "CMS." + component.Name, WellKnownObjectMode.Singleton);
                            // Initialise the instance using the session against the master process manager
                            component = SessionResolver.Resolve(typeof(IComponent), component.Name) as IComponent;
                            // This is now resolved to the session on the ProcessManager no need to call into any of the session resolution stuff
                            if (component.ComponentStartupPhase1())
                            {
                                successfulSessionRegistrations.Add(component.Name);
                                CMSLogger.Logger.Info("Core Component '" + component.Name+"' Phase 1 startup succeeded");
                            }
                            else
                            {
                                CMSLogger.Logger.Error("Core Component '" + component.Name + "' Phase 1 startup failed");
                                return false;
                            }
                        }
                        catch (Exception ex)
                        {
                            CMSLogger.Logger.Error("Core Component start up failed for - " + component.Name, ex);
                            return false;
                        }
                    }
                }
                // Revert the iterator again
                componentIter.Reset();

                // Now run through the components, these first need locating 
                while (componentIter.MoveNext())
                {
                    IComponent component = componentIter.Current as IComponent;
                    if (component == null)
                    {
                        CMSLogger.Logger.Warn("Process manager found a null IComponent while during Phase 1 startup");
                        continue;
                    }
                    if (excludedProcesses.Contains(component.Name))
                    {
                        // Whole process is excluded from starting
                        CMSLogger.Logger.Info("Process Manager excluded session " + component.Name);
                        continue;
                    }
                    // Ignore the core components as they have already been initialised
                    if (component is ICoreComponent)
                    {
                        continue;
                    }

                    try
                    {
                        // Only register these once the whole process is available on the session, to stop calls in from happening before its ready
                        SessionResolver.RegisterAndPublish(component.GetType(), "CMS." + component.Name, WellKnownObjectMode.Singleton);
                        // Initialise the instance using the session against the master process manager
                        component = SessionResolver.Resolve(typeof(IComponent), component.Name) as IComponent;
                        // This is now resolved to the session on the ProcessManager no need to call into any of the session resolution stuff
                        if (component.ComponentStartupPhase1())
                        {
                            successfulSessionRegistrations.Add(component.Name);
                            CMSLogger.Logger.Info("Component '" + component.Name + "' Phase 1 startup succeeded");
                        }
                        else
                        {
                            CMSLogger.Logger.Error("Component '" + component.Name + "' Phase 1 startup failed");
                            return false;
                        }
                    }
                    catch (Exception ex)
                    {
                        CMSLogger.Logger.Error("Component start up failed for - " + component.Name, ex);
                        return false;
                    }
                }
                CMSLogger.Logger.Info("Ending process phase one startup successfully.");
                // Only components whose phase 1 succeeded are reported. The return value is
                // ignored, so start-up continues even if registration fails.
                Instance.RegisterServices(System.Diagnostics.Process.GetCurrentProcess().ProcessName, successfulSessionRegistrations);
                // Add the processes  registered to the session table
                SessionTable.Instance.Table = GetRegisteredServices();
                // All the sessions we should connect to
                CMSLogger.Logger.Info("Starting process phase two startup.");
                // This resets the enumerator so we can start the phase 2 startup
                componentIter.Reset();
                bool success = InitialiseComponentsPhase2(componentIter, excludedProcesses);
                if (!success)
                {
                    CMSLogger.Logger.Warn("Phase 2 startup failed");
                    return false;
                }
                else
                {
                    CMSLogger.Logger.Info("Ending process phase two startup successfully.");
                }
                return true;
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error("ProcessManagerUtil failed to initialise components", ex);
                return false;
            }
        }

        /// <summary>
        /// This is fundamentally locally based on registration time so is a bad
        /// mechanism for determining actual process state.
        /// </summary>
        /// <returns></returns>
        public bool ShutdownComponents()
        {
            try
            {                
                WellKnownServiceTypeEntry[] entries = RemotingConfiguration.GetRegisteredWellKnownServiceTypes();
                
                foreach (WellKnownServiceTypeEntry wk in entries)
                {
                    if (wk == null)
                    {
                        continue;
                    }
                    try
                    {
                        // Types that cannot be loaded or inspected are treated as non-components
                        // and skipped.
                        if (wk.ObjectType == null || wk.ObjectType.GetInterface("IComponent") == null)
                        {
                            // This means its not a component for the process manager
                            continue;
                        }
                    }
                    catch (Exception )
                    {
                        // Assume any errors mean its not a component for the process manager
                        continue;
                    }
                    // A failed shutdown of one component is only logged. The loop goes on, and the
                    // method still returns true.
                    IComponent component;
                    try
                    {
                        component = (IComponent)SessionResolver.Resolve(typeof(IComponent), wk.ObjectUri.Replace("CMS.", string.Empty));
                        if (component == null)
                        {
                            continue;
                        }
                        // Shutdown the component
                        if (component.ComponentShutdown())
                        {
                            CMSLogger.Logger.Info("Component '" + component.Name + "' shutdown successful");
                        }
                        else
                        {
                            CMSLogger.Logger.Error("Component '" + component.Name + "' shutdown failed");
                        }
                    }
                    catch (Exception sessionException)
                    {
                        CMSLogger.Logger.Error(" Error - " + sessionException.Message);
                    }
                }

                return true;
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error("Process manager encountered an error while shutting down", ex);
                return false;
            }
        }

         
        /// <summary>
        /// Code that should be consistent for all processes, created to reduce redundant code
        /// </summary>                
        public Dictionary<string, string> GetStandardProcessInfo(System.Diagnostics.Process process)
        {
            try
            {
                Dictionary<string, string> infoResults = new Dictionary<string, string>();
                infoResults.Add("Process Name", process.ProcessName);
                infoResults.Add("Status", process.ToString());
                infoResults.Add("Start Time", process.StartTime.ToString());
                infoResults.Add("Number of threads", process.Threads.Count.ToString());
                infoResults.Add("Total Processor Time", process.TotalProcessorTime.ToString());
                infoResults.Add("Working Set (Physical memory allocated to this process, in bytes)", process.WorkingSet64.ToString());

                return infoResults;
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
                return new Dictionary<string, string>(0);
            }
        }
    }
}

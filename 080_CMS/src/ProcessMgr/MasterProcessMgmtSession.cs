/*
 * Acts as a remotable registry where server processes announce the services they host.
 * RegisterServices records each process's host:port, builds a tcp URI per service and counts
 * registrations from required processes. Once that count reaches the required total, status moves
 * from Starting to Normal. GetRegisteredServices hands out the URI table only after that point,
 * and only if a CMSServer or CMSService process is known. The tables and counters are guarded by
 * one lock object.
 */
using CMS.Business.Util;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using System.Runtime.Remoting.Lifetime;
using System.Runtime.Serialization.Formatters;
using System.Security.Principal;
using System.Text;
using CMS.Config;
using CMS.Business.Process;
using System.Linq;
using CMS.Business.Security;
using CMS.Data;
using CMS.Task;

namespace CMS.ProcessMgr
{
    public class MasterProcessMgmtSession : System.MarshalByRefObject, IMasterProcessMgmtSession
    {
		/// <summary>
		/// To live for ever we need to specify the initial lease time as zero for this object
		/// </summary>
		/// <returns>zero unless no lease service already instantiated</returns>
		public override object InitializeLifetimeService()
		{
			// Lease settings can only be changed while the lease is still Initial, so an already
			// active lease is returned unchanged.
			ILease lease = (ILease)base.InitializeLifetimeService();
			if (lease.CurrentState == LeaseState.Initial)
			{
				lease.InitialLeaseTime = TimeSpan.Zero;
			}
			return lease;
		}

		#region Class Variables

		private ServerStatus status = ServerStatus.Starting;

		private List<string> requiredProcesses = new List<string>();

		private Dictionary<String, String> sessionTable = null;		// contains the session URIs

        private Dictionary<String, String> processTable = null;		// contains the process: host/port info

        /// <summary>
        /// A process that registers twice while required is counted twice.
        /// </summary>
        private int registered = 0;                             // Used to keep track of the required processes registered.

		/// <summary>
		/// Never below 1, so with no required processes configured the first registration alone
		/// sets status to Normal.
		/// </summary>
		private int requiredProcessCount = 0;

		private object locker = new object();

		#endregion

		public MasterProcessMgmtSession()
        {
			ResetCaches();
		}

		private void ResetCaches()
        {
			lock(locker)
            {
				sessionTable = new Dictionary<string, string>();
				processTable = new Dictionary<String, String>();
				requiredProcesses = GetRequiredProcesses();
				// Example: "A;B" gives a count of 2, while an empty or missing setting gives no
				// required processes and a count of 1.
				requiredProcessCount = requiredProcesses.Count > 0 ? requiredProcesses.Count : 1;
				registered = 0;
            }
		}

		private List<string> GetRequiredProcesses()
        {
            // setup required processes
			try
			{
				List<string> result = new List<string>();
				string requiredProcesses = CMSConfigurationSettings.GetConfigString("cms.processes.required", string.Empty);
                // Empty segments are skipped, so "A;;B;" yields A and B; names are kept as
                // written, without trimming.
                string[] requiredProcessesArray = requiredProcesses.Split(new char[] { ';' });
                foreach (string requiredProcess in requiredProcessesArray)
				{
					if (String.IsNullOrEmpty(requiredProcess))
						continue;
					result.Add(requiredProcess);
				}
				return result;
			}
			catch (Exception ex)
			{
				// On failure an empty list comes back, which makes every registering process count
				// as required.
				CMSLogger.Logger.Error(ex);
				return new List<string>(0);
			}
		}
        
        public GenericPrincipal GetAdminUserLogonContext(string applicationName)
        {
            AdminUserLogonContext context = new AdminUserLogonContext();
            return context.CreateContext(applicationName);
        }

		public Dictionary<string, string> GetRegisteredServices()
        {
            lock(locker)
            {
                // Returns null while too few required registrations have arrived, or while neither
                // a CMSServer nor a CMSService process is recorded. Otherwise it returns the
                // internal session dictionary itself, not a copy.
                return (registered < requiredProcessCount)
					|| (!processTable.ContainsKey("CMSServer") && !processTable.ContainsKey("CMSService"))
						? null
						: sessionTable;
            }
        }

		public void RegisterServices(string processName, string host, string port, List<string> services)
		{
            lock(locker)
            {
                try
				{
					// A repeat registration keeps the first host:port recorded for that process
					// name.
					if (!processTable.ContainsKey(processName))
						processTable.Add(processName,host + ":" + port);

					bool isRequired = requiredProcesses.Count > 0
						? requiredProcesses.Contains(processName)
						: true;

					foreach (string s in services)
					{
						if (!sessionTable.ContainsKey(s))
						{
							StringBuilder sb = new StringBuilder();
							sb.Append("tcp://");
							sb.Append(host);
							sb.Append(":");
							sb.Append(port);
							sb.Append("/");
							sb.Append(CMSConfigurationSettings.AppSettings["cms.domain"]);
							sb.Append(".");
							sb.Append(s);
							sessionTable.Add(s,sb.ToString());
						}
						else
						{
							CMSLogger.Logger.Warn("Duplicate service name detected : " + s);
						}
					}

					CMSLogger.Logger.Debug("Master Process Management session registered " + services.Count.ToString() + " services for process " + processName);

					if(isRequired)
						registered++;

					CMSLogger.Logger.Debug(string.Format("{0} of {1} processes have registered their services", registered, requiredProcessCount));
					if(registered >= requiredProcessCount)
					{
						CMSLogger.Logger.Info("All required processes have registered their sessions");
						status = ServerStatus.Normal;
					}
				}
				catch(Exception ex)
				{
					// The error is logged and not rethrown, so the caller gets no signal, and
					// entries added before the failure stay in the tables.
					CMSLogger.Logger.Error(ex);
				}
			}
		}

		public bool Ping()
		{
			return true;
		}

		public Dictionary<string, string> GetProcessInfo()
		{
			Process process = Process.GetCurrentProcess();
			return ProcessManagerUtil.Instance.GetStandardProcessInfo(process);
		}

		public bool Start()
		{
			try
			{
				// Every path returns true, including after a logged exception; once status is
				// Normal, Start only logs.
				if (status == ServerStatus.Normal)
				{
					CMSLogger.Logger.Info("This process has already started");
					return true;
				}

				CMSLogger.Logger.Info("Master Process Manager started and awaiting connections...");
			}
			catch (Exception ex)
			{
				CMSLogger.Logger.Error("Master Process Manager failed to start correctly", ex);
				CMSLogger.Logger.Error(ex.StackTrace.ToString());
			}

			return true;
		}

		public bool Stop()
		{
			return true;
		}

		public ServerStatus ServerStatus
		{
			get
			{
				return status;
			}
		}

        /// <summary>
        /// Register new scheduled task 
        /// </summary>
        /// <param name="task">ITask implementation</param>
        public bool RegisterScheduledTask(ITask task)
        {
            try
            {
                // Scheduler exceptions are logged and reported as false rather than thrown to the
                // caller.
                TaskScheduler.Instance.RegisterTask(task);
                return true;
            }
            catch (Exception ex)
            {
                CMS.Business.Util.CMSLogger.Logger.Error(ex);
                return false;
            }
        }

        /// <summary>
        /// Un register scheduled task
        /// </summary>
        /// <param name="cookie">task id</param>
        public bool UnregisterScheduledTask(long cookie)
        {
            try
            {
                // The cookie is passed to the scheduler as given; any exception becomes a false
                // result.
                TaskScheduler.Instance.UnRegisterTask(cookie);
                return true;
            }
            catch (Exception ex)
            {
                CMS.Business.Util.CMSLogger.Logger.Error(ex);
                return false;
            }
        }
    }
}

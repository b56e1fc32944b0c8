using System;
using System.IO;
using System.Runtime.Remoting;
using System.Threading;
using CMS.Business.Process;
using CMS.Business.Util;
using CMS.ProcessMgr;
using log4net;
using log4net.Config;

namespace CMS.Server
{
    /// <summary>
    /// The CMS server's start: one process that is both the master process and the CMS server process.
    /// It opens the remoting channel of its config (with the CMSRemotingSharedLibrary sink providers),
    /// publishes the master process session and the server process session, starts the master, and
    /// then starts the server process through CMSServerProcessManager. That Start connects to the
    /// database (it waits there until the database answers), runs the upgrades, publishes the
    /// IComponent sessions that PluginLoader finds in the *Library.dll files beside this program and
    /// registers the scheduled tasks.
    /// </summary>
    public static class CMSServer
    {
        static void Main()
        {
            string configFile = AppDomain.CurrentDomain.SetupInformation.ConfigurationFile;
            XmlConfigurator.Configure(new FileInfo(configFile));
            CMSLogger.CreateInstance(LogManager.GetLogger("CMS"));
            ExecutionSpace.ServerSide = true;

            RemotingConfiguration.Configure(configFile, false);
            SessionResolver.RegisterAndPublish(typeof(MasterProcessMgmtSession), "CMS." + ProcessConstants.MASTER_PROCESS_MGT_SESSION, WellKnownObjectMode.Singleton);
            SessionResolver.RegisterAndPublish(typeof(CMSServerProcessMgmtSession), "CMS." + ProcessConstants.CMS_SERVER_PROCESS_MGMT_SESSION, WellKnownObjectMode.Singleton);
            ProcessManagerUtil.Instance.LogWellKnownServices();

            MasterProcessManager.Instance.Start();
            if (!CMSServerProcessManager.Session.Start())
            {
                CMSLogger.Logger.Error("The CMS server process did not start");
                return;
            }
            ProcessManagerUtil.Instance.LogWellKnownServices();
            Thread.Sleep(Timeout.Infinite);
        }
    }
}

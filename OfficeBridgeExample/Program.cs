using System;
using System.ServiceModel;
using System.Threading;
using CMS.Business.Util;
using CMS.Ui.Office.AddIns;
using CMS.Ui.Outlook;
using log4net;

namespace OfficeBridgeExample
{
    /// <summary>
    /// Plays an Office add-in's part: the desktop's Word bridge host (016) is started as the online desktop starts
    /// it, then the add-ins' Word proxy (044) asks it for a setting over its named pipe on this machine, and the
    /// host's answer is printed.
    /// </summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
            CMSLogger.CreateInstance(LogManager.GetLogger("CMS"));
            string key = args.Length > 0 ? args[0] : "cms.hostname";

            WordBridgeHost host = new WordBridgeHost();
            host.Start();
            try
            {
                // The host names its pipe and opens it on a thread of its own; until then the proxy has no address or
                // finds no endpoint.
                for (int tries = 1; tries < 50 && WordBridgeConstants.PIPENAME == null; tries++)
                {
                    Thread.Sleep(100);
                }
                for (int tries = 1; ; tries++)
                {
                    try
                    {
                        Console.WriteLine("{0} = {1}", key, new WordBridgeProxy().GetConfigValue(key));
                        return;
                    }
                    catch (EndpointNotFoundException) when (tries < 50)
                    {
                        Thread.Sleep(200);
                    }
                    catch (FaultException<ExceptionDetail> fault)
                    {
                        Console.WriteLine("The host answered with a fault: {0}: {1}", fault.Detail.Type, fault.Detail.Message);
                        return;
                    }
                }
            }
            finally
            {
                host.Stop();
            }
        }
    }
}

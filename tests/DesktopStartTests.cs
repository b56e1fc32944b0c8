using System;
using System.Net;
using System.Net.Sockets;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using System.ServiceModel;
using System.Threading;
using CMS.Business.User;
using CMS.Business.Util;
using CMS.Config;
using CMS.Ui.Office.AddIns;
using CMS.Ui.Outlook;
using Xunit;

namespace Program.Tests
{
    // What the desktop's start stands on: the session addresses while the server does not answer, and the Office
    // bridge that the desktop hosts for the add-ins.
    [Collection("CMS settings")]
    public class DesktopStartTests
    {
        static DesktopStartTests()
        {
            CMSLogger.CreateInstance(log4net.LogManager.GetLogger(typeof(DesktopStartTests)));
        }

        // The desktop's first server calls (the notification hub, the user session's ping) resolve their sessions
        // while nothing answers: each gets the address its settings name, so the start goes on to the offline
        // service or the warning instead of failing there.
        [Fact]
        public void WhileTheMasterDoesNotAnswerASessionResolvesToItsConfiguredAddress()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            string port = ((IPEndPoint)listener.LocalEndpoint).Port.ToString();
            listener.Stop();
            if (ChannelServices.GetChannel("desktop-start") == null)
                ChannelServices.RegisterChannel(new TcpClientChannel("desktop-start", null), false);
            var settings = CMSConfigurationSettings.AppSettings;
            string hostname = settings["cms.hostname"], oldPort = settings["cms.port"];
            settings["cms.hostname"] = "localhost";
            settings["cms.port"] = port;
            settings["cms.domain"] = "CMS";
            SessionTable.Instance.Table = null;
            try
            {
                var session = (IUserMgmtSession)SessionResolver.Resolve(typeof(IUserMgmtSession), "UserMgmtSession");
                Assert.NotNull(session);
                Assert.Empty(SessionTable.Instance.Table);
                Assert.ThrowsAny<Exception>(() => session.Ping());
            }
            finally
            {
                settings["cms.hostname"] = hostname;
                settings["cms.port"] = oldPort;
                SessionTable.Instance.Table = null;
            }
        }

        // An add-in's call (044's Word proxy) crosses the named pipe to the Word host (016) started as the desktop
        // starts it, and comes back with the host's answer (here its fault: no server answers for the user).
        [Fact]
        public void TheWordHostAnswersTheAddInsProxyOnItsPipe()
        {
            var host = new WordBridgeHost();
            Assert.True(host.Start());
            try
            {
                for (int i = 0; i < 50 && WordBridgeConstants.PIPENAME == null; i++)
                    Thread.Sleep(100);
                FaultException<ExceptionDetail> fault = null;
                for (int i = 0; i < 50 && fault == null; i++)
                {
                    try
                    {
                        new WordBridgeProxy().GetConfigValue("cms.hostname");
                    }
                    catch (EndpointNotFoundException)
                    {
                        Thread.Sleep(200);
                    }
                    catch (FaultException<ExceptionDetail> e)
                    {
                        fault = e;
                    }
                }
                Assert.NotNull(fault);
            }
            finally
            {
                host.Stop();
            }
        }
            // The Outlook add-in's proxy reaches the Outlook host (016) started as the desktop starts it.
        [Fact]
        public void TheOutlookHostAnswersTheAddInsProxyOnItsPipe()
        {
            var host = new OutlookBridgeHost();
            Assert.True(host.Start());
            try
            {
                FaultException<ExceptionDetail> fault = null;
                for (int i = 0; i < 50 && fault == null; i++)
                {
                    try
                    {
                        new OutlookBridgeProxy().GetConfigValue("cms.hostname");
                    }
                    catch (Exception e) when (e is EndpointNotFoundException || e is ArgumentException || e is UriFormatException)
                    {
                        Thread.Sleep(200);
                    }
                    catch (FaultException<ExceptionDetail> e)
                    {
                        fault = e;
                    }
                }
                Assert.NotNull(fault);
            }
            finally
            {
                host.Stop();
            }
        }
    }
}

#region using directives
using System;
using System.ServiceProcess;
using System.Configuration;
using System.Configuration.Install;
using System.Xml;
using System.IO;
using System.Reflection;
using System.Runtime.Remoting;
using System.Text;
using CMS.Business.Util;
using log4net;
using log4net.Config;

#endregion

namespace CMS.Service
{
    /// <summary>
    /// Summary description for OfflineService.
    /// </summary>
    public class CMSOfflineService : System.ServiceProcess.ServiceBase
    {
        #region Private variables

        // Required designer variable.
        private System.ComponentModel.Container components = null;
		#endregion

		#region public methods

        public CMSOfflineService()
        {

			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

        }
        // This method starts the service.
        static void Main()
        {
            // To run more than one service you have to add them here
            ServiceBase[] ServicesToRun = new ServiceBase[] { new CMSOfflineService() };
            // Run blocks until every service in the array has stopped.
            ServiceBase.Run(ServicesToRun);
        }

       

		#endregion

		#region Component Designer generated code
		
		/// <summary> 		
		/// Required method for Designer support - do not modify 		
		/// the contents of this method with the code editor. 		
		/// </summary> 		
		private void InitializeComponent()
		{
			this.ServiceName = "CMSOfflineService";
		}

		/// <summary> 		
		/// Clean up any resources being used. 		
		/// </summary> 	
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if ( components != null )
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

        static void UpdateRemotingConfiguration()
        {
            // Load the configuration file of this application. It is read and written as XML:
            // Mono's configuration API neither returns nor saves the raw XML of the remoting section.
            Configuration configuration = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
            XmlDocument doc = new XmlDocument();
            doc.Load(configuration.FilePath);

            // Get the channel nodes
            // By specifying // instead of / we do not need the exact path to the channel.
            XmlNodeList channelNodes = doc.SelectNodes("//channel");
            // An empty or channel-less section stops startup of remoting. OnStart logs the error
            // and returns.
            if (channelNodes.Count == 0)
            {
                throw new Exception("No channel nodes found");
            }

            // Only the first channel found gets the client providers. Any other channels are left
            // as they are.
            XmlNode channelNode = channelNodes[0];
            // Get the clientProviders node
            XmlNodeList clientProvidersNodeList = doc.SelectNodes("//clientProviders");

            // If there is no clientProviders node, add it with the client provider
            if (clientProvidersNodeList.Count == 0)
            {
                XmlNode clientProvidersNode = doc.CreateNode(XmlNodeType.Element, "clientProviders", null);

                // At this point it is important to use the clientProvidersNode with the AppendChild call
                // because the clientProvidersNode does not yet exists on channelNode
                channelNode.AppendChild(clientProvidersNode);

                // Child order sets the sink chain order, so the formatter is placed before the
                // custom provider. The "binary" ref names a formatter template from the remoting
                // configuration.
                XmlNode formatterNode = doc.CreateNode(XmlNodeType.Element, "formatter", null);
                XmlAttribute refAttribute = doc.CreateAttribute("ref");
                refAttribute.Value = "binary";
                formatterNode.Attributes.Append(refAttribute);
                // Add the formatter node to the clientProviders node
                clientProvidersNode.AppendChild(formatterNode);

                // Prepare the provider node
                XmlNode providerNode = doc.CreateNode(XmlNodeType.Element, "provider", null);
                XmlAttribute typeAttribute = doc.CreateAttribute("type");
                // This assembly-qualified type name must resolve when Configure runs, so the
                // shared library has to be deployable next to the service.
                typeAttribute.Value = "CMS.Remoting.Util.ClientSinkSerializerProvider, CMSRemotingSharedLibrary";
                providerNode.Attributes.Append(typeAttribute);

                // Add the provider node to the clientProviders node
                clientProvidersNode.AppendChild(providerNode);

                channelNode.AppendChild(clientProvidersNode);

                // Saving rewrites the exe config in the install folder, so the service account
                // needs write access there.
                doc.Save(configuration.FilePath);
                // Refresh the configuration section so the updated configuration will be used from this point on
                ConfigurationManager.RefreshSection("system.runtime.remoting");
            }

            // Add the ServerSinkProvider to the serverProviders node
            XmlNodeList serverProviderNodeList = doc.SelectNodes("//serverProviders");
            // Any clientProviders change has already been saved by now, so throwing here leaves
            // that part written. The exception is caught and logged in OnStart, and the service
            // keeps running without remoting configured.
            if (serverProviderNodeList.Count == 0)
            {
                // This should never happen:
                // that a clientProviders nodes exists but a serverProviders node does not
                throw new Exception("No serverProvidersNodeList found");
            }

            // Check if a ServerSinkProvider node already exists in the serverProviders node
            XmlNode serverSinkProviderNode = null;
            // Only the first serverProviders node is searched. The match is an exact string
            // compare on the type attribute, so the same type written with other spacing or extra
            // version details is not recognised and gets added again.
            foreach (XmlNode serverProvider in serverProviderNodeList[0].ChildNodes)
            {
                if (serverProvider.Name == "provider")
                {
                    foreach (XmlAttribute attribute in serverProvider.Attributes)
                    {
                        if (attribute.Name == "type" &&
                            attribute.Value == "CMS.Remoting.Util.ServerSinkProvider, CMSRemotingSharedLibrary")
                        {
                            serverSinkProviderNode = serverProvider;
                            break;
                        }
                    }

                    if (serverSinkProviderNode != null)
                    {
                        break;
                    }
                }
            }

            // Returning here skips the save, so a restart with the provider already present leaves
            // the file untouched.
            if (serverSinkProviderNode != null)
            {
                // ServerSinkProviderNode already exists, nothing to do here
                return;
            }

            // Prepare ServerSinkProviderNode
            XmlAttribute typeAttribute2 = doc.CreateAttribute("type");
            typeAttribute2.Value = "CMS.Remoting.Util.ServerSinkProvider, CMSRemotingSharedLibrary";
            serverSinkProviderNode = doc.CreateNode(XmlNodeType.Element, "provider", null);
            serverSinkProviderNode.Attributes.Append(typeAttribute2);

            // Add the ServerSinkProvider node to the serverProviders node
            serverProviderNodeList[0].AppendChild(serverSinkProviderNode);

            doc.Save(configuration.FilePath);
            // Refresh the configuration section so the updated configuration will be used from this point on
            ConfigurationManager.RefreshSection("system.runtime.remoting");
        }

		/// <summary>
		/// start here
		/// </summary>
		/// <param name="args"></param>
		protected override void OnStart(string[] args)
		{
            try
            {
                // This must run before line 218, because RemotingConfiguration.Configure reads the
                // config file from disk. The providers written here only take effect if they are
                // saved before that call.
                UpdateRemotingConfiguration(); 
                // The same exe config file feeds both log4net (line 204) and remoting (line 218).
                // This path must match the file that UpdateRemotingConfiguration saves through
                // OpenExeConfiguration.
                string baseDirectory = AppDomain.CurrentDomain.BaseDirectory+"\\CMSOfflineService.exe.config";
                FileInfo fileInfo = new FileInfo(baseDirectory);

                // Watching the file means later edits to it reload the log4net settings while the
                // service keeps running.
                XmlConfigurator.ConfigureAndWatch(fileInfo);

                // The logger is created only after log4net has been configured from the file, so
                // it picks up those settings.
                CMSLogger.CreateInstance(LogManager.GetLogger("CMS"));

                if (CMSLogger.Logger.IsInfoEnabled)
                {
                    StringBuilder buff = new StringBuilder();
                    buff.Append("Evolve Offline Service started ");
                    buff.Append(System.DateTime.Now.ToLongDateString());
                    buff.Append(":");
                    buff.Append(System.DateTime.Now.ToLongTimeString());
                    CMSLogger.Logger.Info(buff.ToString());
                }

                // This registers the channels and well-known types from the saved file, including
                // the sink providers added at startup. The false argument turns off the
                // ensureSecurity option.
                RemotingConfiguration.Configure(baseDirectory, false);

                CMSOfflineService.ShowWellKnownServices();
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error("Solicitor Case Manager Offline Service", ex);
            }

		}

		/// <summary>
		/// Displays all registered server well known services.
		/// </summary>
		protected static void ShowWellKnownServices()
		{
			WellKnownServiceTypeEntry[] entries = RemotingConfiguration.GetRegisteredWellKnownServiceTypes();

            foreach (WellKnownServiceTypeEntry entry in entries)
			{
				if(CMSLogger.Logger.IsInfoEnabled)
				{
					StringBuilder buff = new StringBuilder();
					buff.Append("Assembly: ");
					buff.Append(entry.AssemblyName);
					buff.Append("\nMode: ");
					buff.Append(entry.Mode);
					buff.Append("\nURI: ");
					buff.Append(entry.ObjectUri);
					buff.Append("\nType: ");
					buff.Append(entry.TypeName);
					buff.Append("\n");
					CMSLogger.Logger.Info(buff.ToString());
				}
			}
		}


		/// <summary>
		/// shut down here
		/// </summary>
		protected override void OnStop()
		{
			if(CMSLogger.Logger.IsInfoEnabled)
			{
				StringBuilder buff = new StringBuilder();
				buff.Append("CMS Offline Service stopped ");
				buff.Append(System.DateTime.Now.ToLongDateString());
				buff.Append(":");
				buff.Append(System.DateTime.Now.ToLongTimeString());
				CMSLogger.Logger.Info(buff.ToString());
			}
		}
		#endregion

	}
}

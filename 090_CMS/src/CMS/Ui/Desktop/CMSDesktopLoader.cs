/*
 * Client entry point. Main applies any pending Velopack update and parses name=value arguments. If
 * the exe config's remoting section has no clientProviders, Main upgrades it, either in process or
 * through an elevated helper. It then sets up logging, settings, the single-instance guard and
 * remoting. After that it either hands control to a configured CAB application type through
 * reflection, or pings the online and then the offline service and runs Init, behind a splash form
 * when online. Init picks the online or offline desktop, gets a user verified through the splash
 * when needed, and shows that desktop modally.
 */
using System;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using CMS.Business.Exceptions;
using CMS.Business.Util;
using CMS.Config;
using CMS.Remoting.Shared;
using CMS.Ui.Util;
using log4net;
using log4net.Config;
using CMS.Business.Doc;
using System.Threading;
using System.Security.Principal;
using Velopack;

namespace CMS.Ui.Desktop
{
	public class CMSDesktopLoader
	{
		/// <summary>
		/// Holds the desktop that Init creates; ShowDialog keeps Init waiting until this form
		/// closes.
		/// </summary>
		static Form desktopForm;
        public CMSDesktopLoader()
		{
		}

		/// <summary>
		/// Returns true when the config has a channels element but no clientProviders element
		/// anywhere; a config with no channels element throws instead of returning.
		/// </summary>
		private static bool IsRemotingConfigUpgradeRequired()
		{
			// The file is read as XML: Mono's configuration API neither returns nor saves the raw XML of the remoting
			// section.
			var configuration = System.Configuration.ConfigurationManager.OpenExeConfiguration(System.Configuration.ConfigurationUserLevel.None);
			var doc = new XmlDocument();
			doc.Load(configuration.FilePath);

			var channels = doc.SelectNodes("//channels");
			if (channels.Count == 0)
			{
				throw new Exception("No channels node found");
			}

			var clientProviders = doc.SelectNodes("//clientProviders");
			if (clientProviders.Count == 0)
			{
				// upgrade required - no clientProviders node
				return true;
			}

			return false;
		}

		/// <summary>
		/// Rewrites the first child of the first channels element in place: a tcp channel on port 0
		/// whose client sink chain is the binary formatter followed by a custom provider. It then
		/// saves the file. Returning early when clientProviders already exists means a second call
		/// changes nothing.
		/// </summary>
		private static void UpdateRemotingConfiguration()
		{
			// The file is read as XML: Mono's configuration API neither returns nor saves the raw XML of the remoting
			// section.
			var configuration = System.Configuration.ConfigurationManager.OpenExeConfiguration(System.Configuration.ConfigurationUserLevel.None);
			var doc = new XmlDocument();
			doc.Load(configuration.FilePath);

			var channels = doc.SelectNodes("//channels");
			if (channels.Count == 0)
			{
				throw new Exception("No channels node found");
			}

			var clientProviders = doc.SelectNodes("//clientProviders");
			if (clientProviders.Count > 0)
			{
				return;
            }

            var firstChannel = channels[0].ChildNodes[0];
            // RemoveAll drops the existing attributes as well as the child nodes, so the channel's
            // old settings are fully replaced by the ones appended below.
            firstChannel.RemoveAll();
	
			var ref2 = doc.CreateAttribute("ref");
			ref2.Value = "tcp";
			firstChannel.Attributes.Append(ref2);

			var port = doc.CreateAttribute("port");
			port.Value = "0";
			firstChannel.Attributes.Append(port);
			// first channel changed

            // add clientProviders
			var clientProvidersNode = doc.CreateNode(XmlNodeType.Element,	"clientProviders", null);
            firstChannel.AppendChild(clientProvidersNode);

			var formatter = doc.CreateNode(XmlNodeType.Element, "formatter", null);
			var formatterRef = doc.CreateAttribute("ref");
			formatterRef.Value = "binary";
			formatter.Attributes.Append(formatterRef);
			clientProvidersNode.AppendChild(formatter);

			var provider = doc.CreateNode(XmlNodeType.Element, "provider", null);
			var providerType = doc.CreateAttribute("type");
			providerType.Value = "CMS.Remoting.Util.ClientSinkSerializerProvider, CMSRemotingSharedLibrary";
			provider.Attributes.Append(providerType);
			clientProvidersNode.AppendChild(provider);
            // clientProviders added
   

			doc.Save(configuration.FilePath);
			// Refreshing the section makes later ConfigurationManager reads load it again from the
			// saved file instead of the cached copy.
			ConfigurationManager.RefreshSection("system.runtime.remoting");
		}

		/// <summary>
		/// Keeps only arguments that split into exactly two parts on '='. Names match without
		/// regard to case, and a later duplicate overwrites an earlier one. For example,
		/// sessionid=ab12 sets SessionId, while user=a=b, or a bare word, is ignored.
		/// </summary>
		static TalneViaDesktopArgs ParseApplicationArgs(string[] args)
		{
			var result = new TalneViaDesktopArgs();

			foreach (var p in args)
			{
				var pair = p.Split('=');
				if (pair.Length == 2)
				{
					if (string.Compare(pair[0], "username", true) == 0)
					{
						result.UserName = pair[1];
					}
					else if (string.Compare(pair[0], "sessionid", true) == 0)
					{
						result.SessionId = pair[1];
					}
				}
			}

			return result;
		}

		[STAThread]
		static void Main(string[] args)
		{
			try
			{
				// Velopack updater apply EARLY, before forms/ settings / db etc
				VelopackApp.Build()
					.Run();

				var applicationArgs = ParseApplicationArgs(args);

				// NoPrincipal stops the runtime from filling the thread principal from the Windows
				// account; the administrator check below reads WindowsIdentity directly.
				AppDomain.CurrentDomain.SetPrincipalPolicy(PrincipalPolicy.NoPrincipal);

				if (CMSConfigurationSettings.GetConfigBoolean("ixmevex.IllegalCrossThreadExceptions.enabled", false))
				{
					// This line can only turn the check on, so a false or missing flag leaves the
					// framework default in place.
					Control.CheckForIllegalCrossThreadCalls = true;
				}

				// Passing a session id on the command line skips the config upgrade altogether.
				if (string.IsNullOrEmpty(applicationArgs.SessionId) && IsRemotingConfigUpgradeRequired())
				{
					// upgrade required
					if (new WindowsPrincipal(WindowsIdentity.GetCurrent())
							.IsInRole(WindowsBuiltInRole.Administrator)
						|| CMSConfigurationSettings.GetConfigBoolean("cms.application.update.user.runasstandard", false))
					{
						// Administrators, and users allowed by the runasstandard setting, rewrite
						// the config inside this process.
						UpdateRemotingConfiguration();
					}
					else
					{
						var executingPath = FileSystemLayer.GetFilePath(Application.ExecutablePath);
						var path = FileSystemLayer.CombinePaths(executingPath, "TalneViaDesktopConfigUpdater.exe");
						var si = new ProcessStartInfo(path);
						si.WorkingDirectory = Environment.CurrentDirectory;
						si.WindowStyle = ProcessWindowStyle.Hidden;
						// The runas verb asks Windows to start the helper elevated, with the
						// quoted config path as its only argument; Main then blocks until the
						// helper ends and stops startup on any non-zero exit code.
						si.Verb = "runas";
						si.Arguments = string.Format("\"{0}\"",
							AppDomain.CurrentDomain.SetupInformation.ConfigurationFile);
						var process = Process.Start(si);
						process.WaitForExit();

						if (process.ExitCode != 0)
						{
							MessageBox.Show("An error occurred updating the application configuration. Please contact a member of Technical Support.");
							return;							
						}
					}
				}

				Application.EnableVisualStyles();
				Application.ThreadException += OnUnhandledException;

				// Logging is configured from the exe config before the CMS logger singleton is
				// created from the CMS log.
				XmlConfigurator.Configure(new FileInfo(AppDomain.CurrentDomain.SetupInformation.ConfigurationFile));
				CMSLogger.CreateInstance(LogManager.GetLogger("CMS"));

				string localConfig =
					Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) +
					@"\Jalravel\TalneVia\Client\TalneViaDesktop.exe.config";

				// Settings come from the exe config beside the executable plus a per-user file
				// under the roaming application data folder.
				CMSConfigurationSettings.InitWithConfigFile(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "TalneViaDesktop.exe.config"), localConfig);
				string launchAsSingleton = CMSConfigurationSettings.AppSettings["launch.as.singleton"];

				// A missing or empty launch.as.singleton counts as true, so only an explicit false
				// allows a second copy; when another copy is running, this one returns without a
				// message. Convert.ToBoolean throws on text other than true or false.
				if (launchAsSingleton == null || launchAsSingleton == string.Empty || Convert.ToBoolean(launchAsSingleton))
				{
					if (SingletonApplication.IsAlreadyRunning())
					{
						return;
					}
				}

				// Runs after any upgrade above, so remoting reads the rewritten channel settings
				// from the file.
				System.Runtime.Remoting.RemotingConfiguration.Configure(AppDomain.CurrentDomain.SetupInformation.ConfigurationFile, false);
                
                CMS.Business.Util.AsposeLicenceHelper.SetLicences();

				// If this setting names a type that loads and no session id was given, startup
				// goes to that type's public instance Run method instead of the splash and
				// desktop. An unknown name gives null and falls through to the normal path.
				string cabApplicationType = CMSConfigurationSettings.GetConfigString("cms.use.cabapplication.type", null);
				Type type = string.IsNullOrEmpty(cabApplicationType) ? null : Type.GetType(cabApplicationType, false);
				    
				if(string.IsNullOrEmpty(applicationArgs.SessionId) && type != null)
				{
					try 
					{
						object o = Activator.CreateInstance(type);

						var run = o.GetType().GetMethod("Run", BindingFlags.Public | BindingFlags.Instance);
						if (run == null) throw new NotSupportedException(string.Format("CAB Application type '{0}' does not have a Run() method.", type.FullName));
						run.Invoke(o, null);
					}
					catch( TargetInvocationException ex) 
					{
						// Invoke wraps exceptions thrown inside Run in TargetInvocationException;
						// rethrowing the inner one lets the outer handler log and report the real
						// failure.
						CMSLogger.Logger.Error("Failed to start IxmeVex.", ex);
						throw ex.InnerException;
					}	
				}
				else
				{
					
					// Test comms
					try
					{
						// The online service is tried first: the splash form receives Init as a
						// delegate along with the parsed arguments. If only the offline service
						// answers, Init runs straight away with no splash.
						if (BusinessAdapter.Instance.Ping)
						{
							SplashForm myForm = new SplashForm(Init, applicationArgs);
							Splasher.Form = myForm;
							Application.Run(myForm);
						}
						else if (OfflineAdapter.Instance.Ping)
						{
							Init();															// Launching offline 
                            
						}
						else
						{
							CMSLogger.Logger.Error("Failed to contact online/offline server");
							MessageBox.Show(string.Format("Failed to contact the {0} service. Please ensure that your network connection is available and that the {0} process is running.", "IxmeVex"), "IxmeVex", MessageBoxButtons.OK, MessageBoxIcon.Warning);
						}
					}
					catch(Exception ex)
					{
						CMSLogger.Logger.Error("Failed initial contact to server", ex);
						MessageBox.Show(string.Format("Failed to contact the {0} service. Please ensure that your network connection is available and that the {0} process is running.", "IxmeVex"), "IxmeVex", MessageBoxButtons.OK, MessageBoxIcon.Warning);
					}
				}
			}
            catch(Exception ex)
            {
                // Ends any failure the inner blocks do not handle, including one rethrown from a
                // CAB Run method.
                CMSLogger.Logger.Error("An unexpected exception occurred in Client startup", ex);
				MessageBox.Show(string.Format("An unexpected error occurred while loading the client.", "IxmeVex"), "IxmeVex", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                Application.Exit();
            }
		}

		/// <summary>
		/// Online, this loads remote configuration and, whenever no user is logged on, has the
		/// splash verify one; a cancelled verification closes the splash and returns with no
		/// desktop. Offline needs no verification here, because the offline desktop sets its own
		/// user. The chosen desktop type is then created through reflection and shown modally.
		/// </summary>
		[STAThread]
		public static void Init()
		{
			try
			{
				Type type = null;
				bool offline = false;

				if (BusinessAdapter.Instance.Ping)
				{
					type = typeof(OnlineCMSDesktop);

					CMSConfigurationSettings.LoadRemoteConfig(null);

					string promptForUser =  CMSConfigurationSettings.AppSettings[UiConstants.PROMPT_FOR_USER_KEY];

					if (CMS.Ui.Util.Authentication.Instance.LoggedOnUser == null)
					{
						if (promptForUser.Length > 0 && Convert.ToBoolean(promptForUser))
						{
						    
							if (Splasher.Verify() != DialogResult.OK)
							{
								Splasher.Close();
								return;
							}
						}
					}

					if (CMS.Ui.Util.Authentication.Instance.LoggedOnUser == null)
					{
							if (Splasher.Verify() != DialogResult.OK)
							{
								Splasher.Close();
								return;
							}
					}
				}
				else if (OfflineAdapter.Instance.Ping)
				{
					type = typeof(OfflineCMSDesktop);
					offline = true;
				}
				else
				{
					Splasher.Close();
					MessageBox.Show("IxmeVex was unable to contact the central server. Please ensure that the server computer is running and that you have a live connection to that server, otherwise contact Technical Support to resolve this problem.", "IxmeVex",
						MessageBoxButtons.OK,
						MessageBoxIcon.Information);
					
					return;
				}

				// Invalid is checked only when the offline service does not answer, so a machine
				// whose offline service answers skips this check even on the online path.
				if (!OfflineAdapter.Instance.Ping && Authentication.Instance.Invalid)
				{
					Splasher.Close();
					MessageBox.Show("IxmeVex was unable to authentication the user credentials.", "IxmeVex",
						MessageBoxButtons.OK,
						MessageBoxIcon.Information);

					return;
				}
                
				desktopForm = (Form) Activator.CreateInstance(type);

				if (!offline)
				{
					// Online, the splash is hidden while the desktop runs and closed once
					// ShowDialog returns.
					Splasher.Visible = false;
				}
              
				desktopForm.ShowDialog();

				if (!offline)
				{
					Splasher.Close();
				}
			}
			catch (NoLicenseLogonException)
			{
				// Logon failures close the splash with no message; NotInitialisedException below
				// is swallowed without any action.
				Splasher.Close();
			}
			catch (NotInitialisedException )
			{

			}
			catch ( InvalidLogonException)
			{
				Splasher.Close();
			}
			catch (System.ComponentModel.Win32Exception we)
			{
				MessageBox.Show("Your system has exceeded its resources and needs to close.", "IxmeVex", MessageBoxButtons.OK, MessageBoxIcon.Information);
				CMSLogger.Logger.Error("Unexpected error occurred. ", we);
			}
			catch (Exception ex)
			{
				// The full exception text, stack trace included, is shown to the user and also
				// logged.
				MessageBox.Show("Unexpected error occurred. " + ex.ToString());
				CMSLogger.Logger.Error("Unexpected error occurred. ", ex);
			}
		}

		/// <summary>
		/// Handles exceptions that escape the UI thread: it logs, tries a server logoff whose
		/// failure is only logged as a warning, tells the user, and exits. Null event arguments
		/// still log, with a null exception.
		/// </summary>
		static void OnUnhandledException(object sender, System.Threading.ThreadExceptionEventArgs e)
		{
			Exception ex = null;

			if (e != null)
			{
				ex = e.Exception;
			}

			CMSLogger.Logger.Error("UNHANDLED EXCEPTION - Application has existed", ex);

			try
			{
				BusinessAdapter.Instance.User.Logoff(null);
			}
			catch (Exception lex)
			{
				CMSLogger.Logger.Warn("Failed to cleanly logoff.", lex);
			}

			MessageBox.Show(string.Format("An unexpected error occurred and {0} has to close. Please contact technical support for further assistance.", "IxmeVex"), "IxmeVex", MessageBoxButtons.OK, MessageBoxIcon.Stop);
            Application.Exit();
		}
	}
}

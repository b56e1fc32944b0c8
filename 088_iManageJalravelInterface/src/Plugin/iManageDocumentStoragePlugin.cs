/*
 * Document storage plugin that connects the host case system to iManage Cloud. Login checks that
 * the active plugin is enabled, decrypts the admin password, and signs the user in through an
 * iManage Work host session. It can also get an admin token by password grant, then starts a
 * background renewal thread and pushes tokens and metadata into the management session.
 * DoiManageLogin fills the user and admin AuthResult fields that UpdateSessionTokens reads, so
 * sign-in must happen before the update. The session created at sign-in is kept in
 * iManageSessionSingleton, where the renewal thread picks it up.
 */
using CMS.Business.DataDriven;
using CMS.Business.Doc;
using CMS.Business.Notification;
using CMS.Business.Util;
using CMS.Config;
using CMS.Ui.Doc.Controller;
using CMS.Ui.Notification;
using CMS.Ui.Util;
using CalnoTec;
using iManage.Jalravel.Client;
using iManage.Jalravel.Interface.Consts;
using log4net;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Caching;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using iManage.Work.Tools.Host;
using GARVARO.Integrations.iManageCloud;

namespace iManage.Jalravel.Interface.Plugin
{
	public class iManageDocumentStoragePlugin : IDocumentStoragePlugin
	{
		private Thread _iManageSessionTokenThread;
		/// <summary>
		/// Filled by DoiManageLogin after a cloud sign-in; its expires_in holds milliseconds of
		/// remaining lifetime, not seconds.
		/// </summary>
		public AuthResult iManageAuthResult;
		/// <summary>
		/// Stays null unless admin user and password are both configured; UpdateSessionTokens skips
		/// the admin updates while it is null.
		/// </summary>
		public AuthResult iManageAdminAuthResult;

		public iManageDocumentStoragePlugin() {}

		public string Name
		{
			get
			{
				return "iManage Plugin";
			}
		}

		private static iManageDocumentStoragePlugin instance;
		public static iManageDocumentStoragePlugin Instance
		{
			get
			{
				if (instance == null)
				{
					instance = new iManageDocumentStoragePlugin();
				}
				return instance;
			}
		}

		public bool IsEventRequired(ObjectEventArgs e)
		{
			return true;
		}

		/// <summary>
		/// When blankConflictCheck is true, nothing is imported and null is returned. Otherwise the
		/// "ID" attribute must hold an int entity ID. The file is imported into the named folder,
		/// or "Documents", and named documentName or "Conflict Search Results" plus the file's
		/// extension; for example "x.pdf" gives "Conflict Search Results.pdf". A create
		/// notification is raised, and the document and entity IDs are written back to
		/// conflictCheckInfo and saved.
		/// </summary>
		public IDocumentInfo SupportsBlankConflictCheck(bool blankConflictCheck, string documentName, string folderName, string filename, ref IDataDrivenInfo conflictCheckInfo)
		{
			if (blankConflictCheck)
			{
				return null;
			}

			IDocumentInfo conflictCheckDocument;
			int entity = (int)conflictCheckInfo.AttributePairs["ID"].Value;

			int folderId = BusinessAdapter.Instance.DocumentFolder.GetFolderPath(entity, -1, string.IsNullOrWhiteSpace(folderName) ? "Documents" : folderName, true).LeafFolder.ID;
			conflictCheckDocument = DocumentController.Import(entity, entity, folderId, string.Format("{0}{1}", string.IsNullOrWhiteSpace(documentName) ? "Conflict Search Results" : documentName, FileSystemLayer.GetExtension(filename)), filename, null);

			EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(NotificationClass.DOCUMENT, NotificationType.CREATE, conflictCheckDocument));

			EntityUtil.SetAttributeValue("Document", conflictCheckInfo, conflictCheckDocument.ID);
			EntityUtil.SetAttributeValue("Entity", conflictCheckInfo, entity.ToString());
			EntityUtil.Instance.Session.Update(ref conflictCheckInfo);

			return conflictCheckDocument;
		}

		/// <summary>
		/// Calls GetDocuments once per distinct folder, so documents in folders 4, 4 and 7 give two
		/// calls; the returned documents are not kept.
		/// </summary>
		public void UpdateDocumentsForHistory(List<IDocumentInfo> documentInfos)
		{
			var documents = documentInfos.Select((f) => f.FolderID).Distinct().ToList();
			foreach (var folderId in documents.ToList())
			{
				DocumentMgmtSessionSingleton.MasterSession.GetDocuments(folderId, null, new DataDrivenPageDetail(), false, false);
			}
		}

		/// <summary>
		/// Falls back to a file named after docInfo.Name in the same directory; for example, a
		/// missing C:\t\a.tmp leads to a check for C:\t\ plus that name.
		/// </summary>
		public bool DocuSignFileLocationExists(string fileLocation, IDocumentInfo docInfo)
		{
			if (!FileSystemLayer.FileExists(fileLocation))
			{
				fileLocation = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(fileLocation), docInfo.Name);
				if (!FileSystemLayer.FileExists(fileLocation))
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// False when no management session resolves. Otherwise the integration flag is cached in
		/// MemoryCache with a 10-hour sliding expiration, so a change to it is seen only once the
		/// entry goes unread for 10 hours.
		/// </summary>
		public bool IsEnabled
		{
			get
			{
				if(iManageMgmtSession == null)
				{
					return false;
				}

				bool? val = (MemoryCache.Default.Get("IsiManageIntegrated") as bool?);

				if (val != null && val.HasValue)
				{
					return val.Value;
				}

				val = iManageMgmtSession.IsiManageIntegrated();

				MemoryCache.Default.Set("IsiManageIntegrated", val, new CacheItemPolicy { SlidingExpiration = TimeSpan.FromHours(10) });

				return val.Value;
			}
		}

		public IiManageInterface iManageMgmtSession { get { return (IiManageInterface)SessionResolver.Resolve(typeof(IiManageInterface), "iManageMgmtSession"); } }

		/// <summary>
		/// Returns true on success, and also after a failed sign-in when HandleLoginFailure lets
		/// the user carry on without document features; in that case IMANAGE_CANCELLED is left
		/// true. Any exception is logged and gives false.
		/// </summary>
		public bool Login()
		{
			var output = string.Empty;

			// Cleared at the start so a cancellation from an earlier attempt does not carry over
			// into this one.
			CMSConfigurationSettings.AppSettings[iManageConfigurationKeys.IMANAGE_CANCELLED] = bool.FalseString;

			try
			{
				// Checks the plugin currently registered with the manager, which need not be this
				// instance.
				if (!DocumentStoragePluginManager.Instance.Plugin.IsEnabled)
				{
					return false;
				}

				var iManageConfig = iManageMgmtSession.GetiManageConfig();

				// Must come before DoiManageLogin, which passes AdminPassword as it stands to the
				// password grant.
				DecryptAdminCredentials(iManageConfig);

				iManageMgmtSession.ResetAdminUseriManageCache();

				if (!DoiManageLogin(iManageConfig, ref output))
				{
					return HandleLoginFailure(output);
				}

				// The thread sleeps before its first renewal (10 minutes by default), so
				// UpdateSessionTokens below runs before any renewal.
				StartSessionTokenThread();

				UpdateSessionTokens();

				return true;
			}
			catch (Exception ex)
			{
				CMSLogger.Logger.Error(string.Format("Failed to login into iManage. {0}", ex.Message));
				ImanageLoggerHelper.Instance.LogError($"Failed to login into iManage. \n {ex}");
			}

			return false;
		}

		/// <summary>
		/// The user name is normalised from null to empty; the password is decrypted only when one
		/// is stored.
		/// </summary>
		private void DecryptAdminCredentials(Interface.iManageConfig iManageConfig)
		{
			iManageConfig.AdminUser = !string.IsNullOrEmpty(iManageConfig.AdminUser) ? iManageConfig.AdminUser : string.Empty;

			iManageConfig.AdminPassword = !string.IsNullOrEmpty(iManageConfig.AdminPassword) ? iManageMgmtSession.Decrypt(iManageConfig.AdminPassword) : string.Empty;
		}

		/// <summary>
		/// Clears both token caches and marks the login cancelled. With no output text it returns
		/// true without asking; otherwise Yes in the dialog returns true and No returns false.
		/// </summary>
		private bool HandleLoginFailure(string iManageOutput)
		{
			iManageMgmtSession.ResetUseriManageCache();
			iManageMgmtSession.ResetAdminUseriManageCache();

			CMSConfigurationSettings.AppSettings[iManageConfigurationKeys.IMANAGE_CANCELLED] = bool.TrueString;

			if (!string.IsNullOrEmpty(iManageOutput))
			{
				var result = MessageBox.Show("iManage Login Failed \n" + iManageOutput + "\nWould you like to continue to use the system without document features?",
					"iManage Login", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation);

				if (result == DialogResult.No)
				{
					return false;
				}
			}

			return true;
		}

		/// <summary>
		/// Dereferences iManageAuthResult, so it needs a prior successful DoiManageLogin. Any
		/// exception, including a null result, is logged and stops the remaining updates. Visible
		/// fields are loaded only when none are configured yet.
		/// </summary>
		private void UpdateSessionTokens()
		{
			try
			{
				iManageMgmtSession.UpdateUseriManageToken(iManageAuthResult.access_token, iManageAuthResult.expires_in);
				iManageMgmtSession.UpdateUseriManageUserName(iManageAuthResult.user_name.Trim());

				if (string.IsNullOrEmpty(iManageMgmtSession.GetImanageConfigString(iManageConfigurationKeys.IMANAGE_DOCUMENT_VISIBLE_FIELDS, string.Empty)))
				{
					iManageMgmtSession.UpdateVisibleFields();
				}

				iManageMgmtSession.UpdateiManageClasses();
				iManageMgmtSession.UpdateiManageCaptions();
				iManageMgmtSession.UpdateiManageTemplates();

				if (iManageAdminAuthResult != null)
				{
					iManageMgmtSession.UpdateAdminUseriManageToken(iManageAdminAuthResult.access_token, iManageAdminAuthResult.refresh_token, iManageAdminAuthResult.expires_in);
					iManageMgmtSession.UpdateAdminUseriManageUserName(iManageAdminAuthResult.user_name.Trim());
				}				
			}
			catch (Exception ex)
			{
				CMSLogger.Logger.Error(ex);
			}
		}

		private void StartSessionTokenThread()
		{
			// Keeps a single renewal thread, and starts a new one only when none exists or the
			// previous one has ended.
			if (_iManageSessionTokenThread == null || !_iManageSessionTokenThread.IsAlive)
			{
				// Background, so the thread does not keep the process running at exit.
				_iManageSessionTokenThread = new Thread(CheckSessionAuthTokenExpiry)
				{
					IsBackground = true
				};
				_iManageSessionTokenThread.Start();
			}
		}

		/// <summary>
		/// Loops for the life of the process. Each pass sleeps the configured number of minutes,
		/// times 60000, so the default 10 gives 600000 ms. If a session exists, it renews the token
		/// and stores the new token with its remaining lifetime in milliseconds; an expiry 45
		/// minutes away gives 2700000, capped at int.MaxValue.
		/// </summary>
		private void CheckSessionAuthTokenExpiry()
		{
			while (true)
			{
				try
				{
					var delay = iManageMgmtSession.GetImanageConfigInt(iManageConfigurationKeys.IMANAGE_SESSION_TOKEN_EXPIRY, 10) * 60000;
					Thread.Sleep(delay);

					var session = iManageSessionSingleton.Instance.GetSession();

					if (session != null)
					{
						var tokenExpiry = session.AuthTokenExpiry;

						session.RenewAuthToken();
						CMSLogger.Logger.Info("Refreshing iManage Session Auth Token");
						ImanageLoggerHelper.Instance.LogInfo("Refreshing iManage Session Auth Token");
						int delayInMs = 36000;

						var miliseconds = (session.AuthTokenExpiry - DateTime.Now).TotalMilliseconds;
						delayInMs = miliseconds > int.MaxValue ? int.MaxValue : (int)miliseconds;
						iManageMgmtSession.UpdateUseriManageToken(session.AuthToken, delayInMs);
					}
				}
				catch (Exception e)
				{
					CMSLogger.Logger.Error("CheckSessionAuthTokenExpiry() terminated due to error", e);
					ImanageLoggerHelper.Instance.LogError(e);
					Thread.Sleep(60000); // Avoid flooding
				}
			}
		}

		/// <summary>
		/// Only the cloud path signs in: it needs IMANAGE_LOGINCLOUD true and a non-empty cloud
		/// URL, otherwise it returns false with no output. The configured client ID is passed as
		/// the sign-in client ID. An exception appends its message to iManageOutput and gives
		/// false.
		/// </summary>
		internal bool DoiManageLogin(iManageConfig iManageConfig, ref string iManageOutput)
		{
			var mgmtSession = SessionResolver.Resolve<IiManageInterface>("iManageMgmtSession");

			var iManageCloud = mgmtSession.GetImanageConfigBoolean(iManageConfigurationKeys.IMANAGE_LOGINCLOUD, false);
			var oauth = mgmtSession.GetImanageConfigBoolean(iManageConfigurationKeys.IMANAGE_OAUTH, false);
			var cloudUrl = mgmtSession.GetImanageConfigString(iManageConfigurationKeys.IMANAGE_CLOUDURL, "");
			var userName = mgmtSession.GetImanageConfigString(iManageConfigurationKeys.IMANAGE_CLIENTID, "");

			try
			{

				if (iManageCloud && cloudUrl != string.Empty)
				{
					var authToken = string.Empty;
					var customerId = string.Empty;
					var iUserEmail = string.Empty;
					var iUserId = string.Empty;
					DateTime? authTokenExpiry = null;

					if (iManageLoginProcess(cloudUrl, userName, ref authToken, ref customerId, ref iUserEmail, ref iUserId, ref authTokenExpiry, ref iManageOutput, oauth))
					{
						// Used as the token lifetime in milliseconds when the session reports no
						// expiry; otherwise the remaining time is converted and capped at
						// int.MaxValue.
						var delayInMs = 36000;
						if (authTokenExpiry != null)
						{
							var miliseconds = (authTokenExpiry - DateTime.Now).Value.TotalMilliseconds;
							delayInMs = miliseconds > int.MaxValue ? int.MaxValue : (int)miliseconds;
						}
						iManageAuthResult = new AuthResult
						{
							user_name = iUserEmail,
							access_token = authToken,
							expires_in = delayInMs
						};

						// Starts empty, so the check after the admin request flags bad credentials
						// only when they were supplied and GetAuth returned no access token.
						var user = new AuthResult();
						if (!string.IsNullOrEmpty(iManageConfig.AdminUser) && !string.IsNullOrEmpty(iManageConfig.AdminPassword))
						{
							user = iManageAuthentication.GetAuth(iManageConfig, iManageConfig.AdminUser, iManageConfig.AdminPassword, ref iManageOutput);
							// Set whenever admin credentials are present, including when GetAuth
							// returned its empty result.
							iManageAdminAuthResult = new AuthResult
							{
								access_token = user.access_token,
								refresh_token = user.refresh_token,
								expires_in = user.expires_in,
								user_name = user.user_name,
								token_type = user.token_type
							};
						}

						if (!string.IsNullOrEmpty(iManageConfig.AdminUser) && !string.IsNullOrEmpty(iManageConfig.AdminPassword) && string.IsNullOrEmpty(user.access_token))
						{
							// The dialog does not fail the login: the stored admin user and
							// password are cleared and the method still returns true.
							MessageBox.Show("The iManage Admin credentials are not correct. \n \n Please contact IT Support", "iManage Admin Credentials", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
							mgmtSession.SetImanageConfigString(iManageConfigurationKeys.IMANAGE_ADMINUSER, string.Empty);
							mgmtSession.SetImanageConfigString(iManageConfigurationKeys.IMANAGE_ADMINPASSWORD, string.Empty); ;
						}

						return true;
					}
					else
					{
						return false;
					}
				}
				else
				{
					// When cloud login is off or no URL is set, there is no sign-in to attempt.
					return false;
				}
			}
			catch (Exception ex)
			{
				iManageOutput = iManageOutput + ex.Message;
				return false;
			}
		}

		private delegate bool InvokeiManageDelegate(iManageConfig iManageConfig, ref string iManageOutput);

		/// <summary>
		/// Loads log4net_iManage.dll from this assembly's folder before creating the session. The
		/// oauth flag picks an OAuth2 session bound to the client ID, and an empty URL gives an
		/// empty session. On success it fills the ref values, stores the session in
		/// iManageSessionSingleton and leaves output untouched. On failure, output gets the
		/// collected messages.
		/// </summary>
		public bool iManageLoginProcess(string iManageCloudUrl, string iManageClientid, ref string Authtoken, ref string CustomerId, ref string userEmail, ref string UserId, ref DateTime? AuthTokenExpiry, ref string output, bool oauth = false)
		{
			StringBuilder sb = new StringBuilder();

			try
			{
				Assembly.LoadFrom(Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "log4net_iManage.dll"));

				WHostSession2 session;
				if (oauth)
				{
					session = string.IsNullOrEmpty(iManageCloudUrl)
						? (WHostSession2)WHostFactory.CreateEmptyOAuth2Session(iManageClientid)
						: (WHostSession2)WHostFactory.CreateOAuth2Session(iManageCloudUrl, iManageClientid);
				}
				else
				{
					session = string.IsNullOrEmpty(iManageCloudUrl)
						? (WHostSession2)WHostFactory.CreateEmptySession2()
						: (WHostSession2)WHostFactory.CreateSession2(iManageCloudUrl);
				}

				// Only records a message; Connect is still attempted, and the message reaches
				// output only if connecting then fails.
				if (!session.IsServerReachable)
				{
					sb.AppendLine("iManage Server is not reachable, connection attempt aborted.");
				}

				if (session.Connect())
				{
					Authtoken = session.AuthToken;
					CustomerId = session.CustomerId;

					// For Cloud
					AuthTokenExpiry = session.AuthTokenExpiry;

					userEmail = session.UserEmail;
					UserId = session.UserId;

					if (session != null)
					{
						Client.iManageSessionSingleton.Instance.SetSession(session);
					}

					return true;
				}
				else
				{
					sb.AppendLine(string.Format("connection failed\nError code: {0}\nError: {1}", session.LastErrorCode, session.LastError));
					output = sb.ToString();
					return false;
				}
			}
			catch (Exception e)
			{
				sb.AppendLine(e.Message);
				output = sb.ToString();
				return false;
			}

		}
	}
}

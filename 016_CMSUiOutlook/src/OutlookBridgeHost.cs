/*
 * Hosts a WCF named-pipe service through which the Outlook add-in asks the desktop client for
 * users, settings, preferences and filing recommendations, and asks it to file emails and their
 * attachments as documents in cases, folders or a shared library. Start opens the service on a
 * background thread and replays pending conversation files, and a timer then keeps replaying them.
 * Each file passes through one lock into a path that either registers a conversation or files one
 * of its emails. Conversation properties live both in a local store (MailItemUtil) and in the
 * remote add-in management session, and the code keeps the two in step by copying properties from
 * whichever one has them. Most bridge methods set the calling thread's principal from the
 * logged-on user and take and return strings encoded with BridgeUtil.
 */
using CMS.Business;
using CMS.Business.Case;
using CMS.Business.Client;
using CMS.Business.DataDriven;
using CMS.Business.DataDriven.Archive;
using CMS.Business.Doc;
using CMS.Business.Doc.Audit;
using CMS.Business.Doc.Folder;
using CMS.Business.Domain;
using CMS.Business.Notification;
using CMS.Business.OfficeAddIn;
using CMS.Business.Plugin;
using CMS.Business.Security.Shared;
using CMS.Business.User;
using CMS.Business.Util;
using CMS.Config;
using CMS.Data.Archive;
using CMS.Remoting.Util;
using CMS.Ui.Archive;
using CMS.Ui.DataDriven;
using CMS.Ui.Doc;
using CMS.Ui.Doc.Controller;
using CMS.Ui.DragAndDrop;
using CMS.Ui.Forms;
using CMS.Ui.InternalEmail;
using CMS.Ui.Notification;
using CMS.Ui.Office.AddIns;
using CMS.Ui.Preference;
using CMS.Ui.User;
using CMS.Ui.Util;
using ValvaTor;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Principal;
using System.ServiceModel;
using System.ServiceModel.Description;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Timers;
using System.Windows.Forms;
using Aspose.Email;
using Timer = System.Timers.Timer;
using CMSLogger = CMS.Business.Util.CMSLogger;

namespace CMS.Ui.Outlook
{
    /// <summary>
    /// Runs as a single service instance because the ServiceHost is built around this very object,
    /// and WCF only accepts a service instance with InstanceContextMode.Single. All add-in calls
    /// therefore share these fields, the timer and the lock.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single)]
    public class OutlookBridgeHost : BridgeHostBase, IOfficeOutlookBridgeActual
    {
        /// <summary>
        /// Created and opened in _Start. Stop closes it unless it is already closed.
        /// </summary>
        private ServiceHost host = null;
        /// <summary>
        /// Set only after the host has opened and the timer has started. Start and _Start return
        /// early while it is true, and Stop clears it.
        /// </summary>
        private bool started = false;
        /// <summary>
        /// The remote add-in management session, resolved once in the constructor. Conversation
        /// registration, activation, filing checks and saved filings all go through it.
        /// </summary>
        private IOutlookAddInMgmtSession session = null;
        /// <summary>
        /// Replays pending conversation files at a configured interval. It is enabled only after
        /// the service host opens.
        /// </summary>
        private Timer timer = null;
        /// <summary>
        /// Serialises OnConversationFileCreated, so the timer thread and the startup sync task
        /// never handle conversation files at the same time.
        /// </summary>
        private object lockObject = new object();

        /// <summary>
        /// Wires the timer without starting it, so nothing is replayed until _Start has opened the
        /// host. The interval comes from configuration and falls back to 15000 ms, which is one
        /// replay every 15 seconds. The email queue processor starts here only when it is enabled,
        /// and the session is resolved by name before any bridge call can arrive.
        /// </summary>
        public OutlookBridgeHost()
        {
            timer = new Timer();
            timer.Interval = CMSConfigurationSettings.GetConfigInt("cms.outlook.bridge.timer.interval", 15000);
            timer.Elapsed += new ElapsedEventHandler(OnTimerElapsed);

            if (EmailQueueProcessor.Enabled)
            {
                // starting an email queue processor
                EmailQueueProcessor.Instance.Start();
            }

            session = SessionResolver.Resolve<IOutlookAddInMgmtSession>("OutlookAddInMgmtSession");
        }

        /// <summary>
        /// Timer handler that retries every conversation file still listed as pending. The timer is
        /// switched off while the handler runs, so a slow pass cannot overlap the next tick. The
        /// finally block turns it back on even when a pass throws. Files that cannot be accessed
        /// yet are skipped and picked up on a later tick.
        /// </summary>
        private void OnTimerElapsed(object sender, ElapsedEventArgs e)
        {
            try
            {
                CMSLogger.Logger.Debug("OutlookBridgeHost timer elapsed");
                timer.Enabled = false;

                List<string> existingConversations = MailItemUtil.PendingConversations;
                CMSLogger.Logger.DebugFormat("OutlookBridgeHost Timer elapsed existing conversations: {0}", existingConversations.Count);
                for (int i = 0; i < existingConversations.Count; ++i)
                {
                    string filename = existingConversations[i];
                    if (!FileSystemLayer.CanAccess(filename))
                    {
                        // in case it was being processed
                        continue;
                    }
                    CMSLogger.Logger.InfoFormat("OutlookBridgeHost Timer syncing existing conversation {0}", filename);
                    // Builds the same event arguments a file watcher would send, so replayed files
                    // take the normal path through the lock in OnConversationFileCreated.
                    OnConversationFileCreated(this, new FileSystemEventArgs(WatcherChangeTypes.Created, Path.GetDirectoryName(filename), Path.GetFileName(filename)));
                }
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
            }
            finally
            {
                timer.Enabled = true;
            }
        }

        /// <summary>
        /// Returns true once startup has been dispatched, not once the host is open. _Start runs on
        /// its own thread and only logs a failure, which leaves started false. Pending
        /// conversations are synced on a thread-pool task so this call does not wait for filing.
        /// Only a failure before that task is queued lands in the catch, which shows an error box
        /// and returns false.
        /// </summary>
        public bool Start()
        {
            if (this.started)
            {
                return started;
            }

            Thread starter = new Thread(new ParameterizedThreadStart(_Start));
            starter.Start();

            try
            {
                List<string> existingConversations = MailItemUtil.PendingConversations;
                if (existingConversations.Count > 0)
                {
                    Cursor.Current = Cursors.WaitCursor;
                    System.Threading.Tasks.Task.Run(() => SyncExistingConversations(existingConversations));
                }

                return true;
            }
            catch (Exception ex)
            {
                Cursor.Current = Cursors.Default;
                CMSLogger.Logger.Error(ex);
                MessageBox.Show("Failed to Sync Email(s).", DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            finally
            {
                // The wait cursor is reset here as soon as the task is queued, whatever the
                // outcome.
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Replays each pending file through OnConversationFileCreated in list order. Unlike the
        /// timer, it does not skip files that cannot be accessed yet. A null or empty list does
        /// nothing.
        /// </summary>
        public void SyncExistingConversations(List<string> existingConversations)
        {
            Cursor.Current = Cursors.WaitCursor;
            if (existingConversations == null || existingConversations.Count == 0)
            {
                return;
            }

            for (int i = 0; i < existingConversations.Count; ++i)
            {
                string filename = existingConversations[i];
                OnConversationFileCreated(this, new FileSystemEventArgs(WatcherChangeTypes.Created, Path.GetDirectoryName(filename), Path.GetFileName(filename)));
            }
        }

        /// <summary>
        /// Opens the service. Fresh GUIDs for the pipe name and the URI are written to environment
        /// variables at user level, where a later Outlook process can read them, and at process
        /// level. The method then builds the host around this instance, widens fault details and
        /// message limits, and adds the named-pipe endpoint. Only after Open succeeds does it start
        /// the timer and set started. Any failure is logged and leaves started false.
        /// </summary>
        private void _Start(object state)
        {
            try
            {
                // Checked again here because this code runs on a separate thread, after Start has
                // already made its own check.
                if (started)
                {
                    return;
                }

                // Set Environment Variable for Outlook Process
                string addinPipeName = string.Format("{0}", Guid.NewGuid());
                Environment.SetEnvironmentVariable(OutlookBridgeConstants.PIPEENV, addinPipeName, EnvironmentVariableTarget.User);
                // Mono keeps no user-level variables: the process's own carry the pipe there.
                Environment.SetEnvironmentVariable(OutlookBridgeConstants.PIPEENV, addinPipeName);

                string uri = string.Format("net.pipe://localhost/{0}", Guid.NewGuid());
                Environment.SetEnvironmentVariable(OutlookBridgeConstants.URIENV, uri, EnvironmentVariableTarget.User);
                Environment.SetEnvironmentVariable(OutlookBridgeConstants.URIENV, uri);

                this.host = new ServiceHost(this, new Uri(OutlookBridgeConstants.URI));
                // Server exceptions are sent to the add-in inside faults, whether or not a debug
                // behaviour was already configured. Callers see the details of the exceptions that
                // GetRecommendations and GetDefaultRecommendations rethrow.
                ServiceDebugBehavior debug = host.Description.Behaviors.Find<ServiceDebugBehavior>();
                if (debug == null)
                {
                    host.Description.Behaviors.Add(new ServiceDebugBehavior() { IncludeExceptionDetailInFaults = true });
                }
                else
                {
                    if (!debug.IncludeExceptionDetailInFaults)
                    {
                        debug.IncludeExceptionDetailInFaults = true;
                    }
                }

                NetNamedPipeBinding pipeBinding = new System.ServiceModel.NetNamedPipeBinding();

                // Mono's named-pipe transport carries only streamed messages; the add-ins' proxies use the same mode.

                pipeBinding.TransferMode = TransferMode.Streamed;
                // Every size limit is raised to Int32.MaxValue, so large serialized mail lists,
                // preferences and recommendation payloads are not rejected by the binding's
                // default quotas.
                pipeBinding.ReaderQuotas.MaxStringContentLength = Int32.MaxValue;
                pipeBinding.ReaderQuotas.MaxArrayLength = Int32.MaxValue;
                pipeBinding.MaxReceivedMessageSize = Int32.MaxValue;
                pipeBinding.MaxBufferSize = Int32.MaxValue;
                pipeBinding.MaxBufferPoolSize = Int32.MaxValue;

                // Exposes the IOfficeOutlookBridgeActual contract at the pipe name, relative to
                // the host's base URI.
                host.AddServiceEndpoint(typeof(IOfficeOutlookBridgeActual), pipeBinding, OutlookBridgeConstants.PIPENAME);
                host.Open();
                // The timer starts only once the host is open, so replays never run against a
                // service that has not opened.
                timer.Enabled = true;
                timer.Start();
                started = true;
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
                this.started = false;
            }
        }

        /// <summary>
        /// Stops the timer and closes the host. It can be called before Start or more than once,
        /// because the timer is null-checked and the host is checked for null and for an
        /// already-closed state. Clearing started lets a later Start open a new host.
        /// </summary>
        public void Stop()
        {
            if (timer != null)
            {
                timer.Stop();
            }
            if (host != null && host.State != CommunicationState.Closed)
            {
                host.Close();
            }

            this.started = false;
        }

        /// <summary>
        /// Returns every active user as an ID-to-friendly-name map encoded by BridgeUtil. Entries
        /// are keyed by ID, so a user listed twice appears once, with the last name seen.
        /// </summary>
        public string GetUsers()
        {
            Dictionary<int, string> Users = new Dictionary<int, string>();
            foreach (IUserInfo user in IteratorUtil.GetAllAndRelease(UserMgmtSessionSingleton.Session.GetAllActiveUsers()))
            {
                Users[user.ID] = user.FriendlyName;
            }

            return BridgeUtil.ToString(Users);
        }

        /// <summary>
        /// Looks up a configuration string for the add-in and returns an encoded empty string when
        /// the key is not set. The principal is set first so the lookup carries the logged-on
        /// user's identity and session id on whatever thread WCF runs the call.
        /// </summary>
        public string GetConfigValue(string key)
        {
            System.Threading.Thread.CurrentPrincipal = new UserLogonContext(
               new UserLogonIdentity(Authentication.Instance.LoggedOnUser.Name,
                    UserSessionProxy.Instance.SessionId, Authentication.Instance.LoggedOnUser.ID), new string[] { },
                    Application.ProductName);

            return BridgeUtil.ToString(CMSConfigurationSettings.GetConfigString(key, string.Empty));
        }

        /// <summary>
        /// Stores add-in preferences under a shared prefix: a key such as Width is saved as
        /// Outlook.Bridge.Width. The preference controller's result is returned encoded.
        /// ReadPreferences removes the prefix again.
        /// </summary>
        public string SavePreferences(string preferencedata)
        {
            Dictionary<string, string> preferences = BridgeUtil.FromString<Dictionary<string, string>>(preferencedata);
            Dictionary<string, object> _preferences = new Dictionary<string, object>();
            foreach (string key in preferences.Keys)
            {
                _preferences[string.Format("Outlook.Bridge.{0}", key)] = preferences[key];
            }

            return BridgeUtil.ToString(PreferenceController.Instance.SavePreferences(_preferences));
        }

        /// <summary>
        /// Reads all preferences under the Outlook.Bridge prefix, strips the prefix and turns each
        /// value into a string, so Outlook.Bridge.Width comes back as Width. A Namespace entry
        /// holding the COM property namespace is added last and overrides any stored preference of
        /// that name.
        /// </summary>
        public string ReadPreferences()
        {
            Dictionary<string, object> preferences = PreferenceController.Instance.ReadPreferences("Outlook.Bridge");
            Dictionary<string, string> _preferences = new Dictionary<string, string>();
            foreach (string key in preferences.Keys)
            {
                // Replace removes every occurrence of the prefix, not only the leading one.
                _preferences[key.Replace("Outlook.Bridge.", string.Empty)] = preferences[key].ToString();
            }

            _preferences["Namespace"] = OutlookCOMManager.PropertyNamespace;
            return BridgeUtil.ToString(_preferences);
        }

        /// <summary>
        /// Builds filing recommendations for the given mails. Each distinct ';'-separated
        /// user-information word is examined. If data-driven firms are supported and the word
        /// matches the email-id expression, its digits name a firm and a case and give one Certain
        /// recommendation. Otherwise a default search is run for the word. Recommendations are
        /// merged by Id, keeping the first. Errors are logged and rethrown, so the add-in receives
        /// a fault.
        /// </summary>
        public string GetRecommendations(string maildata)
        {
            Dictionary<int, Recommendation> Recommendations = new Dictionary<int, Recommendation>();
            try
            {
                IPrincipal principal = new UserLogonContext(
                                        new UserLogonIdentity(Authentication.Instance.LoggedOnUser.Name,
                                            UserSessionProxy.Instance.SessionId, Authentication.Instance.LoggedOnUser.ID), new string[] { },
                                            Application.ProductName);
                System.Threading.Thread.CurrentPrincipal = principal;

                List<MailData> mails = BridgeUtil.FromString<List<MailData>>(maildata);
                List<string> userInfoCollection = GetUserInformationsFromMail(mails);
                foreach (var userInformation in userInfoCollection)
                {
                    List<Recommendation> recommendations = new List<Recommendation>();

                    // Check if Data driven folder exists in mail to file in subject/body
                    if (DDFirmHelper.Instance.Supported && new System.Text.RegularExpressions.Regex(OutlookBridgeConstants.EMAIL_ID_EXPRESSION, System.Text.RegularExpressions.RegexOptions.Singleline | System.Text.RegularExpressions.RegexOptions.IgnoreCase, CMSConfigurationSettings.RegexTimeout).IsMatch(userInformation))
                    {
                        // Captures each run of digits, and only exactly two runs are used. The
                        // first must equal the current firm's ID and the second is the case ID.
                        // For a word whose digit runs are 7 and 1024, with firm 7, case 1024 is
                        // looked up. With one run or three runs nothing is recommended.
                        System.Text.RegularExpressions.MatchCollection mc = new System.Text.RegularExpressions.Regex("([0-9])+", System.Text.RegularExpressions.RegexOptions.Singleline | System.Text.RegularExpressions.RegexOptions.IgnoreCase, CMSConfigurationSettings.RegexTimeout).Matches(userInformation);
                        if (mc.Count == 2)
                        {
                            if (DDFirmHelper.Instance.GetFirm().ID == Convert.ToInt32(mc[0].Value))
                            {
                                CMS.Business.DataDriven.ICaseInfoDescriptor caseDesc = DDCaseMgmtSession.Session.GetCaseDescriptorById(Convert.ToInt32(mc[1].Value));
                                if (caseDesc != null)
                                {
                                    Recommendation recommendation = new Recommendation();
                                    recommendation.Id = caseDesc.ID;
                                    recommendation.Strength = RecommendationStrength.Certain;
                                    recommendations.Add(recommendation);
                                }
                            }
                        }
                    }
                    else
                    {
                        recommendations.AddRange(FindDefaultRecommendations(userInformation));
                    }

                    // add recommendations
                    foreach (Recommendation recommendation in recommendations)
                    {
                        // The first recommendation for an Id wins, so a Certain match found
                        // earlier is not replaced by a later default one.
                        if (!Recommendations.ContainsKey(recommendation.Id))
                        {
                            Recommendations[recommendation.Id] = recommendation;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
                throw;
            }

            return BridgeUtil.ToString(new List<Recommendation>(Recommendations.Values));
        }

        /// <summary>
        /// Works like GetRecommendations, but goes mail by mail and skips mails without user
        /// information. All words that do not match in a mail are batched into one default search
        /// joined with OR: for words a and b the search text is 'a OR b'.
        /// </summary>
        public string GetDefaultRecommendations(string maildata)
        {
            Dictionary<int, Recommendation> Recommendations = new Dictionary<int, Recommendation>();
            try
            {
                IPrincipal principal = new UserLogonContext(
                                        new UserLogonIdentity(Authentication.Instance.LoggedOnUser.Name,
                                            UserSessionProxy.Instance.SessionId, Authentication.Instance.LoggedOnUser.ID), new string[] { },
                                            Application.ProductName);
                System.Threading.Thread.CurrentPrincipal = principal;

                List<MailData> mails = BridgeUtil.FromString<List<MailData>>(maildata);

                // Declared outside the mail loop, so words collect across mails and each later
                // search repeats the earlier mails' words. The merge by Id drops the repeated
                // results.
                List<string> defaults = new List<string>();
                foreach (MailData md in mails)
                {
                    if (!string.IsNullOrEmpty(md.UserInformation))
                    {
                        List<Recommendation> recommendations = new List<Recommendation>();

                        // Check if Data driven folder exists in mail to file in subject/body
                        string[] words = md.UserInformation.Split(new char[] { ';' });
                        foreach (string word in words)
                        {
                            // The same two-digit-run rule as in GetRecommendations, applied to
                            // each word of the mail separately.
                            if (DDFirmHelper.Instance.Supported && new System.Text.RegularExpressions.Regex(OutlookBridgeConstants.EMAIL_ID_EXPRESSION, System.Text.RegularExpressions.RegexOptions.Singleline | System.Text.RegularExpressions.RegexOptions.IgnoreCase, CMSConfigurationSettings.RegexTimeout).IsMatch(word))
                            {
                                System.Text.RegularExpressions.MatchCollection mc = new System.Text.RegularExpressions.Regex("([0-9])+", System.Text.RegularExpressions.RegexOptions.Singleline | System.Text.RegularExpressions.RegexOptions.IgnoreCase, CMSConfigurationSettings.RegexTimeout).Matches(word);
                                if (mc.Count == 2)
                                {
                                    if (DDFirmHelper.Instance.GetFirm().ID == Convert.ToInt32(mc[0].Value))
                                    {
                                        CMS.Business.DataDriven.ICaseInfoDescriptor caseDesc = DDCaseMgmtSession.Session.GetCaseDescriptorById(Convert.ToInt32(mc[1].Value));
                                        if (caseDesc != null)
                                        {
                                            Recommendation recommendation = new Recommendation();
                                            recommendation.Id = caseDesc.ID;
                                            recommendation.Strength = RecommendationStrength.Certain;
                                            recommendations.Add(recommendation);
                                        }
                                    }
                                }
                            }
                            else
                            {
                                defaults.Add(word);
                            }
                        }

                        // reduce webcalls
                        if (defaults.Count > 0)
                        {
                            recommendations.AddRange(FindDefaultRecommendations(string.Join(" OR ", defaults)));
                        }

                        // add recommendations
                        foreach (Recommendation recommendation in recommendations)
                        {
                            if (!Recommendations.ContainsKey(recommendation.Id))
                            {
                                Recommendations[recommendation.Id] = recommendation;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
                throw;
            }

            return BridgeUtil.ToString(new List<Recommendation>(Recommendations.Values));
        }

        /// <summary>
        /// Files one or more mails into the case named by the recommendation. It resolves the case
        /// and finds or creates the target folder. If asked, it stops early when the mails already
        /// appear filed there. Otherwise it imports each mail and its attachments, records each
        /// filing against the mail's monikor, and fills the document's email metadata. Finally it
        /// emails the users the recommendation marks for attention. Returns Filed or FileFailed,
        /// encoded, and any exception becomes FileFailed.
        /// </summary>
        public string AcceptRecommendation(string maildata, string recommendationdata)
        {
            try
            {
                IPrincipal principal = new UserLogonContext(
                    new UserLogonIdentity(Authentication.Instance.LoggedOnUser.Name,
                        UserSessionProxy.Instance.SessionId, Authentication.Instance.LoggedOnUser.ID), new string[] { },
                        Application.ProductName);
                System.Threading.Thread.CurrentPrincipal = principal;

                List<MailData> mails = BridgeUtil.FromString<List<MailData>>(maildata);
                Recommendation recommendation = BridgeUtil.FromString<Recommendation>(recommendationdata);

                CMS.Business.DataDriven.ICaseInfoDescriptor caseDesc = DDCaseMgmtSession.Session.GetCaseDescriptorById(recommendation.Id);
                if (caseDesc == null)
                {
                    // Without a case nothing can be filed, so failure is reported before any file
                    // is touched.
                    return BridgeUtil.ToString(RecommendationFilingResult.FileFailed);
                }

                IFolderInfo folder = DocumentFolderMgmtSessionSingleton.Instance.GetFolder(recommendation.Folder.Id);
                if (folder == null)
                {
                    // Search DMS to create Folder path
                    folder = DocumentFolderMgmtSessionSingleton.Instance.CreateRootFolder(caseDesc.ID, recommendation.Folder.Name, false);
                }
                if (folder == null)
                {
                    CMSLogger.Logger.ErrorFormat("The folder {0} does not exist for {1} and it was not possible to create it", recommendation.Folder.Name, caseDesc.ID);
                }

                if (recommendation.CheckIfExists)
                {
                    // Check whether the document already exists in that folder
                    List<IDocumentInfo> existingDocs = IsAlreadyFiled(mails, caseDesc);
                    // Treated as success: the add-in is told Filed and nothing is imported again.
                    // The matching document IDs are logged joined with colons, for example
                    // '12:15:'.
                    if (existingDocs != null && existingDocs.Count > 0)
                    {
                        StringBuilder reference = new StringBuilder();
                        foreach (IDocumentInfo doc in existingDocs)
                        {
                            reference.AppendFormat("{0}:", doc.ID);
                        }
                        CMSLogger.Logger.WarnFormat("Looks to already be filed as {0}", reference);

                        return BridgeUtil.ToString(RecommendationFilingResult.Filed);
                    }
                }

                // File the Document
                List<IDocumentInfo> documents = new List<IDocumentInfo>();
                foreach (MailData mailItem in mails)
                {
                    // Builds the comma-separated list of attachment file names that goes into the
                    // document name, for example 'a.pdf, b.docx'.
                    StringBuilder sb = new StringBuilder();
                    foreach (string attachment in mailItem.Attachments)
                    {
                        if (sb.Length > 0)
                        {
                            sb.Append(", ");
                        }
                        sb.Append(FileSystemLayer.GetFileName(attachment));
                    }

                    // Creation and write times are set to the localised sent date before import,
                    // so the imported file carries the email's date.
                    FileSystemLayer.SetFileCreationTime(mailItem.Filename, DragAndDropUiController.LocaliseSentDate(mailItem.Sent));
                    FileSystemLayer.SetFileLastWriteTime(mailItem.Filename, DragAndDropUiController.LocaliseSentDate(mailItem.Sent));

                    string fileName = Ui.Doc.Email.EmailFormat.FormatName(mailItem.Sent, mailItem.Subject, mailItem.FromName,
                        mailItem.FromEmail, mailItem.ToName, mailItem.ToEmail, mailItem.CC, mailItem.CC, sb.ToString(), ".msg");

                    IDocumentInfo info = DocumentController.Import(caseDesc.ClientId, caseDesc.ID, folder.ID, fileName, mailItem.Filename, null);
                    if (info != null)
                    {
                        // The filing is saved against the mail's monikor, which IsAlreadyFiled
                        // later compares to recognise the same email. When no monikor could be
                        // made, an empty string is passed.
                        session.SaveFiling(caseDesc.ID, info.ID, ToMonikor(mailItem.Filename));
                        EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(NotificationClass.CASE, NotificationType.CREATE, info));
                        documents.Add(info);

                        // Email metadata is written onto the data-driven entity for the new
                        // document. The entity is then updated and an UPDATE notification is sent
                        // for it.
                        IDataDrivenInfo doc = EntityUtil.Instance.FindByPrimaryKey(KnownDataDrivenEntities.DOCUMENT, info.ID, null);
                        if (doc != null)
                        {
                            DocumentEmailMetaDataHelper.PopulateDocumentWithEmailData(ref doc, mailItem.ToEmail, mailItem.FromEmail, mailItem.Sent, mailItem.Subject, mailItem.CC, mailItem.BCC);
                            EntityUtil.Instance.Session.Update(ref doc);
                            EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(doc.Model.ModelName, NotificationType.UPDATE, doc));
                        }
                    }

                    // Attachments are imported as documents linked to the mail's document. An
                    // attached .msg also has its own attachments extracted and imported.
                    foreach (string attachment in mailItem.Attachments)
                    {
                        FileSystemLayer.SetFileCreationTime(attachment, DragAndDropUiController.LocaliseSentDate(mailItem.Sent));
                        FileSystemLayer.SetFileLastWriteTime(attachment, DragAndDropUiController.LocaliseSentDate(mailItem.Sent));

                        IDocumentInfo document = DocumentController.ImportLinked(info, FileSystemLayer.GetFileName(attachment), attachment, null);
                        EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(NotificationClass.CASE, NotificationType.CREATE, document));
                        if (string.Compare(FileSystemLayer.GetExtension(document.Name), ".msg", true) == 0)
                        {
                            DragAndDropUiController.ExtractAndImportEmailAttachments(document, DragAndDropUiController.LocaliseSentDate(mailItem.Sent));
                        }
                    }
                }

                // trigger email alerts
                if (recommendation.AttentionOf != null && recommendation.AttentionOf.Count > 0)
                {
                    // INVALID_ID entries are skipped, and users are fetched by ID. All documents
                    // filed in this call go to them in one batch.
                    ArrayList users = new ArrayList();
                    foreach (int uId in recommendation.AttentionOf)
                    {
                        if (uId == InfoBase.INVALID_ID)
                        {
                            continue;
                        }

                        users.Add(UserMgmtSessionSingleton.Session.GetUserByID(uId));
                    }

                    if (users.Count > 0)
                    {
                        InternalEmailHelper.sendEmails(Authentication.Instance.LoggedOnUser, users, string.Empty, string.Empty, documents);
                    }
                }

                return BridgeUtil.ToString(RecommendationFilingResult.Filed);
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
                return BridgeUtil.ToString(RecommendationFilingResult.FileFailed);
            }
        }

        /// <summary>
        /// Files plain files, not mails, under the recommendation's owner and folder. Reports Filed
        /// when the private overload returns a list and FileFailed when it returns null.
        /// </summary>
        public string AcceptRecommendation2(string attachments, string recommendationdata)
        {
            IPrincipal principal = new UserLogonContext(
                                       new UserLogonIdentity(Authentication.Instance.LoggedOnUser.Name,
                                           UserSessionProxy.Instance.SessionId, Authentication.Instance.LoggedOnUser.ID), new string[] { },
                                           Application.ProductName);
            System.Threading.Thread.CurrentPrincipal = principal;

            List<string> documents = BridgeUtil.FromString<List<string>>(attachments);
            Recommendation recommendation = BridgeUtil.FromString<Recommendation>(recommendationdata);

            List<IDocumentInfo> _documents = AcceptRecommendation2(documents, recommendation);

            return BridgeUtil.ToString(_documents == null ? RecommendationFilingResult.FileFailed : RecommendationFilingResult.Filed);
        }

        /// <summary>
        /// Returns the imported documents, or null in these cases: the owner or folder cannot be
        /// resolved, an error occurs, or the file list is empty, because the list is only created
        /// on the first import. If the recommendation's Id equals its folder's Id, the Id is a
        /// folder and the owner is taken from that folder. Otherwise the Id is the owner itself.
        /// Errors show a message box as well as being logged.
        /// </summary>
        private List<IDocumentInfo> AcceptRecommendation2(List<string> filenames, Recommendation recommendation)
        {
            List<IDocumentInfo> documents = null;
            try
            {

                IDDInfoDescriptor infoDescriptor = (recommendation.Folder != null && recommendation.Id == recommendation.Folder.Id) ? ConvertUtil.ToDescriptor(DocumentFolderMgmtSessionSingleton.Instance.GetInfoIdForFolder(recommendation.Folder.Id)) : ConvertUtil.ToDescriptor(recommendation.Id);
                if (infoDescriptor == null)
                {
                    return documents;
                }

                IFolderInfo folder = DocumentFolderMgmtSessionSingleton.Instance.GetFolder(recommendation.Folder.Id);
                if (folder == null)
                {
                    // Search DMS to create Folder path
                    folder = DocumentFolderMgmtSessionSingleton.Instance.CreateRootFolder(infoDescriptor.ID, recommendation.Folder.Name, false);
                }
                if (folder == null)
                {
                    CMSLogger.Logger.ErrorFormat("The folder {0} does not exist for {1} and it was not possible to create it", recommendation.Folder.Name, infoDescriptor.ID);
                    return documents;
                }

                // File the Documents
                foreach (string filename in filenames)
                {
                    // For a case, the first argument is its client. For any other owner, the
                    // owner's own ID fills both owner arguments.
                    IDocumentInfo info = DocumentController.Import((infoDescriptor is ICaseInfoDescriptor) ? (infoDescriptor as ICaseInfoDescriptor).ClientId : infoDescriptor.ID, infoDescriptor.ID, folder.ID, FileSystemLayer.GetFileName(filename), filename, null);
                    EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(NotificationClass.CASE, NotificationType.UPDATE, info));
                    if (documents == null)
                    {
                        documents = new List<IDocumentInfo>();
                    }
                    documents.Add(info);
                }

                return documents;
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
                Cursor.Current = Cursors.Default;
                MessageBox.Show("Failed to Import the Document(s).", DomainManager.Instance.Domain + " - Import Document", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return documents;
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Files a single mail into the folder or document given by infoId and infoType, with no
        /// attachment cross-links, attention users or printing. A non-numeric infoId or any filing
        /// error is logged, shown in a message box and reported as FileFailed. A null document from
        /// the private AutoFile is also reported as FileFailed.
        /// </summary>
        public string AutoFile(string maildata, string infoId, string infoType)
        {
            IPrincipal principal = new UserLogonContext(
                                       new UserLogonIdentity(Authentication.Instance.LoggedOnUser.Name,
                                           UserSessionProxy.Instance.SessionId, Authentication.Instance.LoggedOnUser.ID), new string[] { },
                                           Application.ProductName);
            System.Threading.Thread.CurrentPrincipal = principal;

            RecommendationFilingResult result = RecommendationFilingResult.FileFailed;

            try
            {
                MailData mailItem = BridgeUtil.FromString<MailData>(maildata);

                result = (AutoFile(mailItem, mailItem.Subject, System.Convert.ToInt32(infoId), infoType, string.Empty, string.Empty, false) != null ? RecommendationFilingResult.Filed : RecommendationFilingResult.FileFailed);
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
                Cursor.Current = Cursors.Default;
                MessageBox.Show("Failed to Import the Document(s).", DomainManager.Instance.Domain + " - Import Document", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }

            return BridgeUtil.ToString(result);
        }

        /// <summary>
        /// Files one email of a known conversation. Properties come from the local store, or from
        /// the session when the store has none, and are then cached locally. Unregistered
        /// conversations, and conversations without a document, go to the shared Filed Emails
        /// library. An inactive conversation has its draft document finalised and checked in. An
        /// active one is filed only if the session does not already hold this timestamp with the
        /// same content hash and message ID. The email is filed either as a version linked to the
        /// conversation document or as a new import.
        /// </summary>
        public string AutoFileConversation(string conversationIdStr, string conversationFilename, string timestampStr)
        {
            CMSLogger.Logger.InfoFormat("OutlookBridgeHost.AutoFileConversation {0}", conversationFilename);

            IPrincipal principal = new UserLogonContext(
                                       new UserLogonIdentity(Authentication.Instance.LoggedOnUser.Name,
                                           UserSessionProxy.Instance.SessionId, Authentication.Instance.LoggedOnUser.ID), new string[] { },
                                           Application.ProductName);
            System.Threading.Thread.CurrentPrincipal = principal;

            try
            {
                Guid conversationId = BridgeUtil.FromString<Guid>(conversationIdStr);
                long timestamp = BridgeUtil.FromString<long>(timestampStr);

                Dictionary<string, string> conversationProperties = MailItemUtil.ReadConversationProperties(conversationId);
                if (conversationProperties == null || conversationProperties.Count() == 0)
                {
                    conversationProperties = session.GetConversationProperties(conversationId);
                    if (conversationProperties != null)
                    {
                        MailItemUtil.RegisterConversation(conversationId, conversationProperties);
                    }
                }

                if (!session.IsRegisteredConversation(conversationId))
                {
                    CMSLogger.Logger.WarnFormat("OutlookBridgeHost.AutoFileConversation {0} is not a registered conversation", conversationFilename);
                    return ImportToFiledEmailsLibrary(conversationFilename, conversationProperties, conversationId, timestamp);
                }

                // The conversation's document is the anchor: later emails of the sequence are
                // linked to it or filed next to it.
                int infoId = session.GetConversationDocumentId(conversationId);
                if (infoId == InfoBase.INVALID_ID)
                {
                    CMSLogger.Logger.WarnFormat("OutlookBridgeHost.AutoFileConversation {0} GetConversationDocumentId returned in invalid document id of -1", conversationFilename);
                    return ImportToFiledEmailsLibrary(conversationFilename, conversationProperties, conversationId, timestamp);
                }

                // The hash and the message ID let the session recognise the same email when it
                // arrives again under a different file.
                string contenthash = ContentHash.CalculateContentHash(conversationFilename);
                string messageID = ContentHash.GetMessageID(conversationFilename);
                IDocumentInfo _conversationDocInfo = null;
                if (!session.IsActiveConversation(conversationId))
                {
                    return FilePrecedentEmailInDraftState(conversationFilename, conversationId, timestamp, infoId);
                }
                else if (!session.IsAlreadyFiled(conversationId, timestamp, true, contenthash, messageID))
                {
                    CMSLogger.Logger.InfoFormat("OutlookBridgeHost.AutoFileConversation {0} sequence IsAlreadyFiled is false", conversationFilename);

                    // If the toggle is true the whole sequence will be linked
                    bool maintainConversationStructure = CMSConfigurationSettings.GetConfigBoolean("cms.outlook.maintain.conversation", true);
                    bool isDeletedDocument = false;
                    IDocumentInfo conversationDoc = DocumentMgmtSessionSingleton.MasterSession.GetDocument(infoId);
                    if (conversationDoc == null)
                    {
                        conversationDoc = DocumentMgmtSessionSingleton.MasterSession.GetDocument(infoId, true, null);
                        if (conversationDoc == null)
                        {
                            CMSLogger.Logger.ErrorFormat("Cannot file conversation as no active or deleted document found for id {0}, attempting to file to Library", infoId);
                            return ImportToFiledEmailsLibrary(conversationFilename, conversationProperties, conversationId, timestamp);
                        }
                        else
                        {
                            // we must save the email blob or linking to it will create a split version string
                            isDeletedDocument = true;
                        }
                    }

                    // DoNotFileSequence set to True, in any letter case, means the user opted out.
                    // The call still reports Filed, so the caller deletes the pending files
                    // without importing them.
                    if (conversationProperties.ContainsKey("DoNotFileSequence") && string.Compare(conversationProperties["DoNotFileSequence"], true.ToString(), true) == 0)
                    {
                        CMSLogger.Logger.InfoFormat("OutlookBridgeHost.AutoFileConversation User chose not to file sequence for conversation {0}", conversationFilename);
                        return BridgeUtil.ToString(RecommendationFilingResult.Filed);
                    }

                    int folderId = -1;
                    bool isFolderUpdated = false;
                    // When the properties target a folder other than the one holding the
                    // conversation document, the email is imported into that folder instead of
                    // linked. For example, MailInfoId 42 while the document sits in folder 17
                    // sends the email to folder 42.
                    if (conversationProperties.ContainsKey("MailInfoType") && string.Compare(conversationProperties["MailInfoType"], "Folder", true) == 0 &&
                        conversationProperties.ContainsKey("MailInfoId") && conversationDoc != null)
                    {
                        if (int.TryParse(conversationProperties["MailInfoId"], out folderId))
                        {
                            isFolderUpdated = folderId != conversationDoc.FolderID;
                        }
                    }

                    bool linkConversations = CMSConfigurationSettings.GetConfigBoolean("cms.outlook.maintain.conversation.link", true);
                    // Linking needs both configuration switches on (each defaults to true), a live
                    // document and no folder change. Otherwise the email becomes a separate
                    // document in the chosen folder.
                    if (conversationDoc != null && maintainConversationStructure && linkConversations && !isDeletedDocument && !isFolderUpdated)
                    {
                        _conversationDocInfo = DocumentController.ImportLinked(conversationDoc, Ui.Doc.Email.EmailFormat.FormatName(conversationFilename, conversationProperties),
                            conversationFilename, null);
                    }
                    else
                    {
                        _conversationDocInfo = DocumentController.Import(conversationDoc.FSID, conversationDoc.InfoID, folderId != -1 ? folderId : conversationDoc.FolderID,
                            Ui.Doc.Email.EmailFormat.FormatName(conversationFilename, conversationProperties), conversationFilename, null);
                    }
                    // Records the newly filed document with the session for this conversation and
                    // timestamp.
                    session.ActivateConversation(conversationId, timestamp, _conversationDocInfo.ID);
                    string outlookSubject = string.Empty;
                    SetDocumentAttributes(_conversationDocInfo, conversationFilename, out outlookSubject);
                    if (_conversationDocInfo != null)
                    {
                        EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(NotificationClass.CASE, NotificationType.CREATE, _conversationDocInfo));
                        CMSLogger.Logger.InfoFormat("OutlookBridgeHost.AutoFileConversation {0} filed email with document id {1}", conversationFilename, _conversationDocInfo.ID);
                    }
                }

                // Import attachments within the email as linked documents
                if (_conversationDocInfo != null && string.Compare(FileSystemLayer.GetExtension(conversationFilename), ".msg", true) == 0)
                {
                    // Runs only when this call filed the email and the file is a .msg, so an email
                    // that was already filed has its attachments skipped.
                    MailMessage mailMessage = MailMessage.Load(conversationFilename, ArchiveHelper.GetMessageFormat(conversationFilename));
                    foreach (Attachment att in mailMessage.Attachments)
                    {
                        string name = att.Name;
                        // Characters that Windows forbids in file names are removed, so an
                        // attachment named 'a:b?.txt' is saved as 'ab.txt'.
                        foreach (string item in new string[] { "\\", "/", ":", "*", "?", "\"", "<", ">", "|" })
                        {
                            name = name.Replace(item, string.Empty);
                        }
                        string tempFolder = FileSystemLayer.GetTempPath();
                        name = MailItemUtil.GetValidFileName(tempFolder.Length, name);
                        string tempFile = FileSystemLayer.CombinePaths(tempFolder, name);

                        att.Save(tempFile);
                        CMS.Business.Util.CMSLogger.Logger.Debug(MethodBase.GetCurrentMethod().ReflectedType.Name + "." + MethodBase.GetCurrentMethod().Name + " - Created temp file '" + tempFile + "'");

                        IDocumentInfo _document = DocumentController.ImportLinked(_conversationDocInfo, name, tempFile, null);
                        EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(NotificationClass.CASE, NotificationType.CREATE, _document));
                        // Each temporary copy is deleted right after it is imported.
                        FileSystemLayer.TryDeleteIfExists(tempFile);
                    }
                }

                return BridgeUtil.ToString(RecommendationFilingResult.Filed);
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
                return BridgeUtil.ToString(RecommendationFilingResult.FileFailed);
            }
        }

        /// <summary>
        /// Launches the first plugin found that implements the time-entry floating prompt and
        /// passes it the add-in's cost object. If there is no such plugin, nothing happens.
        /// </summary>
        public void NewTimeEntry(AddinCostObject properties)
        {
            IPrincipal principal = new UserLogonContext(
                                       new UserLogonIdentity(Authentication.Instance.LoggedOnUser.Name,
                                           UserSessionProxy.Instance.SessionId, Authentication.Instance.LoggedOnUser.ID), new string[] { },
                                           Application.ProductName);
            System.Threading.Thread.CurrentPrincipal = principal;


            PluginManager pluginManager = new PluginManager();
            pluginManager.InterfacePlugin = true;
            pluginManager.PluginType = typeof(IAccountsTimeEntryFloatingPrompt);
            ArrayList availablePlugins = pluginManager.GetPlugins();

            if (availablePlugins != null && availablePlugins.Count > 0)
            {
                (availablePlugins[0] as IAccountsTimeEntryFloatingPrompt).Launch(properties);
            }
        }

        /// <summary>
        /// Fallback filing for emails that have no usable conversation document. It runs
        /// impersonating the user named Admin. It finds the library named Filed Emails, or creates
        /// it as a public library owned by the Administrator role. It then imports the email into
        /// the library's Filed Emails folder and activates the conversation against the new
        /// document. Returns Filed, or FileFailed on any exception.
        /// </summary>
        private string ImportToFiledEmailsLibrary(string conversationFilename, Dictionary<string, string> conversationProperties, Guid conversationId, long timestamp)
        {
            try
            {
                IUserInfo user = BusinessAdapter.Instance.User.GetUserByName("Admin");
                UserLogonContext principal =
                    new UserLogonContext(
                        new UserLogonIdentity(user.Name, string.Empty, user.ID), new string[] { },
                        System.Diagnostics.Process.GetCurrentProcess().ProcessName);


                using (UserImpersonationContext sessionImpersonation = new UserImpersonationContext(principal))
                {
                    IDocumentLibraryInfo drLibrary = null;
                    List<IDocumentLibraryInfo> libraries = DocumentLibraryUtil.Instance.Session.FindByName("Filed Emails");
                    if (libraries.Count == 0)
                    {
                        // The first role named exactly Administrator becomes the owner of the new
                        // library.
                        UserRoleInfo administratorsGroup = IteratorUtil.GetAllAndRelease(BusinessAdapter.Instance.User.GetAllUserRoles()).Cast<UserRoleInfo>().Where(r => r.Name == "Administrator").FirstOrDefault();
                        drLibrary = DocumentLibraryUtil.Instance.Session.MakeDocumentLibraryInstance();
                        drLibrary.IsPublic = true;
                        drLibrary.Owners = new List<UserRoleInfo>() { administratorsGroup };
                        drLibrary.Name = "Filed Emails";
                        DocumentLibraryUtil.Instance.Session.Create(ref drLibrary, user);
                    }
                    else
                    {
                        // When several libraries share the name, the first one returned is used.
                        drLibrary = libraries[0];
                    }

                    IFolderInfo folder = DocumentFolderMgmtSessionSingleton.Instance.GetFolderPath(drLibrary.ID, -1, "Filed Emails", true).LeafFolder;
                    // The library's ID fills both owner arguments of the import.
                    IDocumentInfo _conversationDocInfo = DocumentController.Import(drLibrary.ID, drLibrary.ID, folder.ID, Ui.Doc.Email.EmailFormat.FormatName(conversationFilename, conversationProperties),
                        conversationFilename, null);
                    session.ActivateConversation(conversationId, timestamp, _conversationDocInfo.ID);

                    string outlookSubject = string.Empty;
                    SetDocumentAttributes(_conversationDocInfo, conversationFilename, out outlookSubject);
                    if (_conversationDocInfo != null)
                    {
                        EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(NotificationClass.CASE, NotificationType.CREATE, _conversationDocInfo));
                        CMSLogger.Logger.InfoFormat("OutlookBridgeHost.AutoFileConversation {0} filed email with document id {1}", conversationFilename, _conversationDocInfo.ID);
                    }
                }

                return BridgeUtil.ToString(RecommendationFilingResult.Filed);
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
                return BridgeUtil.ToString(RecommendationFilingResult.FileFailed);
            }
        }

        /// <summary>
        /// Handles an email whose conversation is not active. Its existing document is moved to the
        /// first status named final, in any letter case. The email file is copied into the
        /// document's non-versioned work area and checked in through the Word bridge. The document
        /// is then renamed from the email's own details and reloaded, and the conversation is
        /// activated. Returns DocumentDeleted when the document is gone before or during check-in,
        /// FileFailed if the copy fails, and Filed otherwise.
        /// </summary>
        private string FilePrecedentEmailInDraftState(string conversationFilename, Guid conversationId, long timestamp, int documentId)
        {
            CMSLogger.Logger.InfoFormat("OutlookBridgeHost.AutoFileConversation {0} IsActiveConversation is false", conversationFilename);

            IDocumentInfo _conversationDoc = DocumentMgmtSessionSingleton.MasterSession.GetDocument(documentId);
            if (_conversationDoc == null)
            {
                CMSLogger.Logger.Warn(string.Format("Conversation document {0} no longer exists", documentId));
                return BridgeUtil.ToString(RecommendationFilingResult.DocumentDeleted);
            }

            // Keys are status IDs and values are their names. The loop stops at the first match,
            // so if no status is named final the document keeps its current status.
            foreach (int item in DocumentStatusesUiCache.Instance.Statuses.Keys)
            {
                if (string.Compare(DocumentStatusesUiCache.Instance.Statuses[item], "final", true) == 0)
                {
                    DocumentMgmtSessionSingleton.MasterSession.ChangeStatus(_conversationDoc.ID, item);
                    _conversationDoc.Status = item;
                    break;
                }
            }

            string outlookSubject = string.Empty;
            SetDocumentAttributes(_conversationDoc, conversationFilename, out outlookSubject);
            try
            {
                // Only a failed copy is caught here. It returns FileFailed before any check-in is
                // attempted.
                FileSystemLayer.FileCopy(conversationFilename, DocPathFormatter.MakeNonVersionedWorkareaLocation(_conversationDoc));
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
                return BridgeUtil.ToString(RecommendationFilingResult.FileFailed);
            }

            WordBridgeHost wordBridgeHost = new WordBridgeHost();
            CheckinCheckoutResult result = BridgeUtil.FromString<CheckinCheckoutResult>(new WordBridgeHost().Checkin(BridgeUtil.ToString(documentId), ref conversationFilename, _conversationDoc.VersionTag, string.Empty, _conversationDoc.Status));
            if (result == CheckinCheckoutResult.DocumentDeleted)
            {
                return BridgeUtil.ToString(RecommendationFilingResult.DocumentDeleted);
            }
            string subject = CMS.Ui.Doc.Email.EmailFormat.FormatName(conversationFilename, new Dictionary<string, string>());
            DocumentMgmtSessionSingleton.MasterSession.Rename(_conversationDoc.ID, subject);
            _conversationDoc = (DocumentMgmtSessionSingleton.MasterSession.GetDocument(_conversationDoc.ID));

            session.ActivateConversation(conversationId, timestamp, _conversationDoc.ID);

            if (_conversationDoc != null)
            {
                EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(NotificationClass.CASE, NotificationType.UPDATE, _conversationDoc));
            }

            return BridgeUtil.ToString(RecommendationFilingResult.Filed);
        }

        /// <summary>
        /// Returns, encoded, the first of the given conversation IDs that the session reports as
        /// filed for this timestamp. Guid.Empty means none matched or an error occurred. If the
        /// match's properties are not held locally, they are registered locally so later lookups
        /// find them.
        /// </summary>
        public string IsAlreadyFiled(string conversationIdsStr, string timestampStr)
        {
            IPrincipal principal = new UserLogonContext(
                                       new UserLogonIdentity(Authentication.Instance.LoggedOnUser.Name,
                                           UserSessionProxy.Instance.SessionId, Authentication.Instance.LoggedOnUser.ID), new string[] { },
                                           Application.ProductName);
            System.Threading.Thread.CurrentPrincipal = principal;

            Guid conversationId = Guid.Empty;

            try
            {
                List<Guid> _conversationIds = BridgeUtil.FromString<List<Guid>>(conversationIdsStr);
                long timestamp = BridgeUtil.FromString<long>(timestampStr);

                foreach (Guid convId in _conversationIds)
                {
                    // Content hash and message ID are passed empty here, unlike in
                    // AutoFileConversation.
                    if (session.IsAlreadyFiled(convId, timestamp, false, string.Empty, string.Empty))
                    {
                        conversationId = convId;
                        if (!MailItemUtil.IsConversation(conversationId))
                        {
                            Dictionary<string, string> conversationProperties = session.GetConversationProperties(convId);
                            if (conversationProperties != null)
                            {
                                MailItemUtil.RegisterConversation(convId, conversationProperties);
                            }
                        }
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
            }

            return BridgeUtil.ToString(conversationId);
        }

        /// <summary>
        /// Asks the session which conversation, if any, already holds this timestamp. Returns
        /// Guid.Empty when none does or when an error occurs.
        /// </summary>
        public string IsSequenceFiled(string timestampStr)
        {
            IPrincipal principal = new UserLogonContext(
                                       new UserLogonIdentity(Authentication.Instance.LoggedOnUser.Name,
                                           UserSessionProxy.Instance.SessionId, Authentication.Instance.LoggedOnUser.ID), new string[] { },
                                           Application.ProductName);
            System.Threading.Thread.CurrentPrincipal = principal;

            Guid conversationId = System.Guid.Empty;

            try
            {
                long timestamp = BridgeUtil.FromString<long>(timestampStr);
                conversationId = session.IsAlreadyFiled(timestamp);
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
            }

            return BridgeUtil.ToString(conversationId);
        }

        /// <summary>
        /// Reports whether the conversation is filed. The first time it is seen as filed, its
        /// properties are cached locally. Any error answers false.
        /// </summary>
        public string IsConversationFiled(string conversationIdStr)
        {
            IPrincipal principal = new UserLogonContext(
                                       new UserLogonIdentity(Authentication.Instance.LoggedOnUser.Name,
                                           UserSessionProxy.Instance.SessionId, Authentication.Instance.LoggedOnUser.ID), new string[] { },
                                           Application.ProductName);
            System.Threading.Thread.CurrentPrincipal = principal;

            Guid conversationId = System.Guid.Empty;

            try
            {
                Guid _conversationId = BridgeUtil.FromString<Guid>(conversationIdStr);
                bool filed = session.IsConversationFiled(_conversationId);
                if (filed && MailItemUtil.ReadConversationProperties(_conversationId) == null)
                {
                    MailItemUtil.RegisterConversation(_conversationId, session.GetConversationProperties(_conversationId));
                }
                return BridgeUtil.ToString(filed);
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
            }

            return BridgeUtil.ToString(false);
        }

        /// <summary>
        /// Builds a monikor for each mail file and asks the session which of them are already filed
        /// in the case. Mails whose monikor cannot be made are left out. If none remain, an empty
        /// list is returned without calling the session.
        /// </summary>
        public List<IDocumentInfo> IsAlreadyFiled(List<MailData> mailDatas, CMS.Business.DataDriven.ICaseInfoDescriptor caseDesc)
        {
            List<string> monikors = new List<string>();
            foreach (MailData item in mailDatas)
            {
                string filled = ToMonikor(item.Filename);
                if (!string.IsNullOrEmpty(filled))
                {
                    monikors.Add(filled);
                }
            }

            if (monikors.Count == 0)
            {
                return new List<IDocumentInfo>();
            }

            return session.IsAlreadyFiled(monikors, caseDesc);
        }

        /// <summary>
        /// Files one mail into a folder or next to a document and returns the new email document,
        /// or null when no target could be resolved. With infoType document and
        /// cms.email.saveaslinked on, the mail becomes a linked version of that document. Otherwise
        /// a folder or document target imports it into that folder, or the document's folder, for
        /// the folder's owner. Afterwards it sets email attributes, queues case-owned emails, logs
        /// the send, adds shortcuts, imports attachments, prints if asked and notifies attention
        /// users. Exceptions are logged and rethrown.
        /// </summary>
        private IDocumentInfo AutoFile(MailData mailItem, string mailSubject, int infoId, string infoType,
            string mailItemAttachments, string attentionOf, bool print)
        {
            CMSLogger.Logger.DebugFormat("Auto File received for {0}:{1}:{2}", mailItem.Subject, infoId, infoType);
            try
            {
                System.Text.StringBuilder sb = new System.Text.StringBuilder();

                foreach (string attachment in mailItem.Attachments)
                {
                    if (sb.Length > 0)
                    {
                        sb.Append(", ");
                    }
                    sb.Append(Business.Doc.FileSystemLayer.GetFileName(attachment));
                }

                string fileName = Ui.Doc.Email.EmailFormat.FormatName(mailItem.Sent, mailSubject, mailItem.FromName, mailItem.FromEmail, mailItem.ToName, mailItem.ToEmail, mailItem.CC, mailItem.CC, sb.ToString(), ".msg");

                FileSystemLayer.SetFileCreationTime(mailItem.Filename, DragAndDropUiController.LocaliseSentDate(mailItem.Sent));
                FileSystemLayer.SetFileLastWriteTime(mailItem.Filename, DragAndDropUiController.LocaliseSentDate(mailItem.Sent));

                IDocumentInfo document = null;
                IDocumentInfo emaildocumentInfo = null;
                // Any infoType other than document or folder leaves emaildocumentInfo null, so
                // nothing is filed.
                if (string.Compare(infoType, "document", true) == 0 && CMSConfigurationSettings.GetConfigBoolean("cms.email.saveaslinked", false))
                {
                    document = DocumentMgmtSessionSingleton.MasterSession.GetDocument(System.Convert.ToInt32(infoId));
                    if (document != null)
                    {
                        emaildocumentInfo = DocumentController.ImportLinked(document, fileName, mailItem.Filename, null);
                    }
                }
                else if (string.Compare(infoType, "folder", true) == 0 || string.Compare(infoType, "document", true) == 0)
                {
                    int folderId = System.Convert.ToInt32(infoId);
                    if (string.Compare(infoType, "document", true) == 0)
                    {
                        document = DocumentMgmtSessionSingleton.MasterSession.GetDocument(folderId);
                        // A missing document leaves no folder, and the check below logs it and
                        // returns null.
                        folderId = document != null ? document.FolderID : InfoBase.INVALID_ID;
                    }

                    if (folderId == -1)
                    {
                        CMSLogger.Logger.ErrorFormat("AutoFile: Folder ID -1 for infoId {0} info type {1}", infoId, infoType);
                        return null;
                    }


                    // A folder whose owner cannot be found is skipped without a log entry, leaving
                    // emaildocumentInfo null.
                    int ownerId = DocumentFolderMgmtSessionSingleton.Instance.GetInfoIdForFolder(folderId);
                    if (ownerId != InfoBase.INVALID_ID)
                    {
                        IDDInfoDescriptor dataDrivenOwner = ConvertUtil.ToDescriptor(ownerId);

                        // For a case, the client ID goes first. For any other owner, or one that
                        // cannot be described, the owner ID is used twice.
                        emaildocumentInfo = DocumentController.Import(
                            (dataDrivenOwner == null ? ownerId : (dataDrivenOwner is ICaseInfoDescriptor) ? (dataDrivenOwner as ICaseInfoDescriptor).ClientId : ownerId),
                            ownerId, folderId, fileName, mailItem.Filename, null);
                    }
                }

                if (emaildocumentInfo != null)
                {
                    string outlookSubject = string.Empty;
                    SetDocumentAttributes(emaildocumentInfo, mailItem.Filename, out outlookSubject);

                    ICaseInfoDescriptor caseDesc = Business.Case.DDCaseMgmtSession.Session.GetCaseDescriptorById(emaildocumentInfo.InfoID);
                    // The email queue is fed only for case-owned documents. It receives the
                    // subject read from the file and the case reference.
                    if (caseDesc != null && EmailQueueProcessor.Enabled)
                    {
                        // add to the email queue
                        IOutlookAddInMgmtSession bridgeHost = SessionResolver.Resolve<IOutlookAddInMgmtSession>("OutlookAddInMgmtSession");
                        bridgeHost.AddToEmailQueue(outlookSubject, mailItem.Sent, caseDesc.Reference);
                    }

                    EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(NotificationClass.CASE, NotificationType.CREATE, emaildocumentInfo));

                    // Collects the documents the mail relates to: the target document, when there
                    // is one, plus each valid ID from the ';'-separated attachment ID list. The
                    // keys remove duplicates, so '5;5;9' adds documents 5 and 9 once each.
                    Dictionary<int, IDocumentInfo> documentIds = new Dictionary<int, IDocumentInfo>();
                    if (document != null)
                    {
                        documentIds[document.ID] = document;
                    }

                    foreach (string id in mailItemAttachments.Split(new char[] { ';' }))
                    {
                        if (string.IsNullOrEmpty(id))
                        {
                            continue;
                        }

                        int _id = InfoBase.INVALID_ID;
                        int.TryParse(id, out _id);
                        if (_id != InfoBase.INVALID_ID && !documentIds.ContainsKey(_id))
                        {
                            IDocumentInfo temp = DocumentMgmtSessionSingleton.MasterSession.GetDocument(_id);
                            if (temp != null)
                            {
                                documentIds[temp.ID] = temp;
                            }
                        }
                    }

                    foreach (IDocumentInfo item in documentIds.Values)
                    {
                        if (item == null)
                        {
                            continue;
                        }

                        // Every related document gets an EMAIL history entry naming the
                        // recipients.
                        LogMailSentForDocument(item, string.Format("To:{0}", mailItem.ToEmail));

                        // With linked saving on, every related document other than the one the
                        // mail was linked to gets a shortcut to the new email document.
                        if (CMSConfigurationSettings.GetConfigBoolean("cms.email.saveaslinked", false) && documentIds.Count > 1 && document != null)
                        {
                            if (item.ID != document.ID)
                            {
                                IDocumentShortcutInfo shortcut = DocumentShortcutHelper.CreateNewShortcut(emaildocumentInfo);
                                shortcut = DocumentMgmtSessionSingleton.MasterSession.CreateShortcut(shortcut, item);
                                EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(NotificationClass.CASE, NotificationType.CREATE, shortcut));
                            }
                        }
                    }

                    foreach (string attachment in mailItem.Attachments)
                    {
                        FileSystemLayer.SetFileCreationTime(attachment, DragAndDropUiController.LocaliseSentDate(mailItem.Sent));
                        FileSystemLayer.SetFileLastWriteTime(attachment, DragAndDropUiController.LocaliseSentDate(mailItem.Sent));

                        // An attachment is matched against the related documents by file name,
                        // ignoring case. With cms.email.attach.as.document.id on, the expected
                        // name is the document ID plus its extension, so document 88 named
                        // 'Report.pdf' matches '88.pdf'.
                        bool alreadyExists = false;
                        foreach (IDocumentInfo item in documentIds.Values)
                        {
                            if (item == null)
                            {
                                continue;
                            }

                            string name = item.Name;
                            if (CMSConfigurationSettings.GetConfigBoolean("cms.email.attach.as.document.id", false))
                            {
                                name = string.Format("{0}{1}", item.ID, FileSystemLayer.GetExtension(item.Name));
                            }
                            if (string.Compare(name, FileSystemLayer.GetFileName(attachment), true) == 0)
                            {
                                if (!CMSConfigurationSettings.GetConfigBoolean("cms.email.saveaslinked", false) &&
                                    CMSConfigurationSettings.GetConfigBoolean("cms.email.existingattachmentasshortcut", false))
                                {
                                    IDocumentShortcutInfo shortcut = DocumentShortcutHelper.CreateNewShortcut(item);
                                    shortcut = DocumentMgmtSessionSingleton.MasterSession.CreateShortcut(shortcut, emaildocumentInfo);
                                    EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(NotificationClass.CASE, NotificationType.CREATE, shortcut));
                                }
                                // Whether the import is skipped depends only on
                                // existingattachmentasshortcut. When that setting is off, a
                                // matching attachment is still imported as a new linked document.
                                alreadyExists = CMSConfigurationSettings.GetConfigBoolean("cms.email.existingattachmentasshortcut", false);
                                break;
                            }
                        }

                        if (alreadyExists)
                        {
                            continue;
                        }

                        IDocumentInfo document1 = DocumentController.ImportLinked(emaildocumentInfo, FileSystemLayer.GetFileName(attachment), attachment, null);
                        if (document1 != null)
                        {
                            EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(NotificationClass.CASE, NotificationType.CREATE, document1));
                            if (string.Compare(FileSystemLayer.GetExtension(document1.Name), ".msg", true) == 0)
                            {
                                DragAndDropUiController.ExtractAndImportEmailAttachments(document1, DragAndDropUiController.LocaliseSentDate(mailItem.Sent));
                            }
                        }
                    }

                    // Prints only when both the global setting and the per-mail Print flag are on.
                    if (AutomaticallyPrintEmails && print)
                    {
                        PrintDocument(emaildocumentInfo);
                    }
                }

                // notifyusers
                System.Collections.Generic.List<IUserInfo> attUsers = ToAttentionOfUsers(attentionOf);
                if (attUsers.Count > 0)
                {
                    InternalEmailHelper.sendEmails(Authentication.Instance.LoggedOnUser, new ArrayList(attUsers), string.Empty, string.Empty, new List<IDocumentInfo>() { emaildocumentInfo });
                }

                return emaildocumentInfo;
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
                throw ex;
            }
        }

        /// <summary>
        /// Read from configuration on every access, with a default of false.
        /// </summary>
        private bool AutomaticallyPrintEmails
        {
            get {return CMSConfigurationSettings.GetConfigBoolean("cms.document.automatically.print.emails", false);}
        }

        /// <summary>
        /// Starts printing on its own thread and returns true without waiting. It returns false
        /// only when starting the thread fails, after showing an error box. Errors raised during
        /// printing happen on that thread and are not seen here.
        /// </summary>
        private bool PrintDocument(IDocumentInfo document)
        {
            try
            {
                CMSLogger.Logger.DebugFormat("Auto printing document {0}-{1}", document.Name, document.ID);

                object[] parameters = new object[] { new List<IDocumentInfo>() { document } };
                Thread t = new Thread(new ParameterizedThreadStart(ExplorerDocumentAction.Instance.PrintDocumentsInBackground));
                // Apartment state can only be set before the thread starts, so it is set before
                // Start is called.
                t.SetApartmentState(ApartmentState.STA);
                t.Start(parameters);

                return true;
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
                MessageBox.Show("Failed to Print the document(s).", DomainManager.Instance.Domain + " - Print Document", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
        }

        /// <summary>
        /// Turns a ';'-separated list of user IDs into user objects, dropping entries that do not
        /// parse or do not resolve. '3;x;7' gives users 3 and 7 when both exist, and an empty
        /// string gives an empty list.
        /// </summary>
        private List<IUserInfo> ToAttentionOfUsers(string attentionOf)
        {
            List<IUserInfo> users = new System.Collections.Generic.List<IUserInfo>();
            foreach (string uida in attentionOf.Split(new char[] { ';' }))
            {
                int userId = -1;
                if (int.TryParse(uida, out userId))
                {
                    IUserInfo user = BusinessAdapter.Instance.User.GetUserByID(userId);
                    if (user != null)
                    {
                        users.Add(user);
                    }
                }
            }

            return users;
        }

        /// <summary>
        /// Loads the mail file and builds the monikor used to recognise an email that is already
        /// filed. When the message has no From address, a legacy display name read from the file is
        /// used instead; if that is also empty, the method gives up. Every failure returns an empty
        /// string, which callers treat as no monikor. The loaded message is disposed in all cases.
        /// </summary>
        private string ToMonikor(string filename)
        {
            MailMessage mailMessage = null;
            try
            {
                mailMessage = MailMessage.Load(filename, ArchiveHelper.GetMessageFormat(filename));
                string from = string.Empty;
                if (mailMessage.From == null || string.IsNullOrEmpty(mailMessage.From.Address))
                {
                    try
                    {
                        from = Ui.Doc.Email.EmailFormat.GetFromDisplayNameLegacy(filename);
                        if (string.IsNullOrEmpty(from))
                        {
                            // Throw error as we do need a From email to create a monikor
                            CMSLogger.Logger.ErrorFormat("There is no From address for {0}", filename);
                            return string.Empty;
                        }
                    }
                    catch (Exception)
                    {
                        CMSLogger.Logger.ErrorFormat("There is no From address for {0}", filename);
                        return string.Empty;
                    }
                }

                string monikor = OutlookAddInUtil.ToMonikor(from, mailMessage.Subject, mailMessage.Date, mailMessage.Body, mailMessage.MessageId);
                CMSLogger.Logger.DebugFormat("Checking if '{0}' already filed", monikor);

                return monikor;
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.ErrorFormat("Could not get Monikor for {0}. {1}", filename, ex.Message);
                return string.Empty;
            }
            finally
            {
                if (mailMessage != null)
                {
                    mailMessage.Dispose();
                }
            }
        }

        /// <summary>
        /// Returns null instead of throwing, so ToMailData can still build a mail from the file
        /// alone.
        /// </summary>
        private static MailMessage TryLoadMailMessage(string filename)
        {
            try
            {
                return MailMessage.Load(filename, ArchiveHelper.GetMessageFormat(filename));
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(string.Format("Failed to load email {0} for filing, the email will still file but without all details", filename), ex);
            }
            return null;
        }

        /// <summary>
        /// Reads a mail file into MailData for filing. The subject is taken from the file name, not
        /// from the message. Recipients become '; '-joined address lists. Each attachment is saved
        /// to a temporary file with a cleaned name, and that path is listed. UserInformation holds
        /// the first match of the email-id expression in the body, or an empty string. A message
        /// that fails to load still gives a MailData with empty recipient lists and no attachments.
        /// Other errors are rethrown, wrapped with the file name.
        /// </summary>
        public static MailData ToMailData(string msgFilename)
        {
            MailData mailItem = new MailData();
            MailMessage mailMessage = null;
            try
            {
                mailMessage = TryLoadMailMessage(msgFilename);

                mailItem.Filename = msgFilename;
                // Ensure path to file exists before accessing + voiding attachments in that file path

                Directory.CreateDirectory(Path.GetDirectoryName(mailItem.Filename));

                mailItem.FromEmail = Ui.Doc.Email.EmailFormat.GetFromDisplayAddress(mailMessage);
                mailItem.FromName = Ui.Doc.Email.EmailFormat.GetFromDisplayName(mailMessage);

                StringBuilder sb = new System.Text.StringBuilder();
                StringBuilder toName = new System.Text.StringBuilder();

                if (mailMessage != null)
                {
                    foreach (Aspose.Email.MailAddress recipient in mailMessage.To)
                    {
                        if (sb.Length > 0)
                        {
                            sb.Append("; ");
                        }
                        sb.Append(recipient.Address);
                        toName.Append(recipient.DisplayName);
                    }
                }
                mailItem.ToEmail = sb.ToString();
                mailItem.ToName = toName.ToString();

                sb = new System.Text.StringBuilder();
                if (mailMessage != null)
                {
                    foreach (Aspose.Email.MailAddress recipient in mailMessage.CC)
                    {
                        if (sb.Length > 0)
                        {
                            sb.Append("; ");
                        }
                        sb.Append(recipient.Address);
                    }
                }
                mailItem.CC = sb.ToString();

                sb = new System.Text.StringBuilder();
                if (mailMessage != null)
                {
                    foreach (Aspose.Email.MailAddress recipient in mailMessage.Bcc)
                    {
                        if (sb.Length > 0)
                        {
                            sb.Append("; ");
                        }
                        sb.Append(recipient.Address);
                    }
                }
                mailItem.BCC = sb.ToString();

                mailItem.Subject = FileSystemLayer.GetFileNameWithoutExtension(mailItem.Filename);
                List<string> mailAttachments = new List<string>();

                if (mailMessage != null)
                {
                    mailItem.Message = mailMessage.Body;
                    mailItem.Sent = mailMessage.Date;

                    // attachments
                    foreach (Aspose.Email.Attachment oAttachment in mailMessage.Attachments)
                    {
                        // A failing attachment is logged and left out, and the rest of the mail
                        // still converts.
                        try
                        {
                            string name = oAttachment.Name;
                            foreach (string item in new string[] { "\\", "/", ":", "*", "?", "\"", "<", ">", "|" })
                            {
                                name = name.Replace(item, string.Empty);
                            }

                            string tempFolder = FileSystemLayer.GetTempPath();
                            name = MailItemUtil.GetValidFileName(tempFolder.Length, name);
                            string tempFile = FileSystemLayer.CombinePaths(tempFolder, name);
                            oAttachment.Save(tempFile);
                            CMS.Business.Util.CMSLogger.Logger.Debug(MethodBase.GetCurrentMethod().ReflectedType.Name + "." + MethodBase.GetCurrentMethod().Name + " - Created temp file '" + tempFile + "'");
                            mailAttachments.Add(tempFile);
                        }
                        catch (Exception ex)
                        {
                            CMSLogger.Logger.Error(ex);
                        }
                    }
                }

                mailItem.Attachments = mailAttachments;

                // A failed Match has an empty Value, so UserInformation is empty rather than null
                // when the body holds no email ID.
                mailItem.UserInformation = new System.Text.RegularExpressions.Regex(OutlookBridgeConstants.EMAIL_ID_EXPRESSION, System.Text.RegularExpressions.RegexOptions.Singleline | System.Text.RegularExpressions.RegexOptions.IgnoreCase, CMSConfigurationSettings.RegexTimeout).Match(mailItem.Message ?? string.Empty).Value;

                return mailItem;
            }
            catch (Exception ex)
            {
                throw new Exception(string.Format("Problem with '{0}'", mailItem.Filename), ex);
            }
        }

        /// <summary>
        /// Entry point for every conversation file, whether replayed by the timer or at startup. A
        /// file that no longer exists is ignored. The lock is held for the whole handling, so two
        /// threads never file the same file. A file still held open gets one 2-second wait, after
        /// which handling goes ahead either way.
        /// </summary>
        private void OnConversationFileCreated(object sender, FileSystemEventArgs e)
        {
            if (!File.Exists(e.FullPath))
            {
                return;
            }

            // lock on the whole thing to avoid simultaneous email filing with the same file
            lock (this.lockObject)
            {
                if (FileSystemLayer.IsFileOpen(e.FullPath))
                {
                    System.Threading.Thread.Sleep(2000);
                }
                _OnConversationFileCreated(sender, e);
            }
        }

        /// <summary>
        /// Decides from the shape of the path which kind of file arrived. Paths of neither shape
        /// are ignored.
        /// </summary>
        private void _OnConversationFileCreated(object sender, FileSystemEventArgs e)
        {
            if (IsNewConversation(e.FullPath))
            {
                OnNewConversationCreated(e.FullPath);
            }
            else if (IsNewConversationFile(e.FullPath))
            {
                OnNewConversationFilenameCreated(e.FullPath);
            }
        }

        /// <summary>
        /// True for a conversation header file, whose name without extension and whose parent
        /// folder's name are the same GUID, as in &lt;guid&gt;\&lt;guid&gt;.ext.
        /// </summary>
        private bool IsNewConversation(string filename)
        {
            Guid conversationId = System.Guid.Empty;
            if (!Guid.TryParse(Path.GetFileNameWithoutExtension(filename), out conversationId))
            {
                return false;
            }

            Guid folderName = System.Guid.Empty;
            if (!Guid.TryParse(Path.GetFileName(Path.GetDirectoryName(filename)), out folderName))
            {
                return false;
            }

            return conversationId == folderName;
        }

        /// <summary>
        /// True for an email or other file of a conversation, where the parent folder's name is a
        /// number (the timestamp) and the grandparent folder's name is a GUID, as in
        /// &lt;guid&gt;\1234\mail.msg.
        /// </summary>
        private bool IsNewConversationFile(string filename)
        {
            long timestamp = 0;
            if (!long.TryParse(Path.GetFileName(Path.GetDirectoryName(filename)), out timestamp))
            {
                return false;
            }

            Guid conversationId = System.Guid.Empty;
            return Guid.TryParse(Path.GetFileName(Path.GetDirectoryName(Path.GetDirectoryName(filename))), out conversationId);
        }

        /// <summary>
        /// Registers the locally stored properties of a new conversation with the session. No
        /// filing happens until the conversation's email files arrive. Errors are only logged.
        /// </summary>
        private void OnNewConversationCreated(string filename)
        {
            try
            {
                Guid conversationId = System.Guid.Empty;
                if (!Guid.TryParse(Path.GetFileNameWithoutExtension(filename), out conversationId))
                {
                    return;
                }

                // just register it and wait for the conversation filenames to arrive
                session.RegisterConversationProperties(conversationId, MailItemUtil.ReadConversationProperties(conversationId));
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
            }
        }

        /// <summary>
        /// Files one file from a conversation folder laid out as
        /// &lt;guid&gt;\&lt;timestamp&gt;\file. Non-mail files, and mails of conversations the
        /// session has not registered, are filed from gathered properties. Plain files go through
        /// AcceptRecommendation2. Mails go through AutoFile, with attachments taken from disk,
        /// after which the conversation is registered and activated. Mails of registered
        /// conversations go through AutoFileConversation instead. The timestamp folder is deleted
        /// once filing succeeds, and a failure leaves the files in place.
        /// </summary>
        private void OnNewConversationFilenameCreated(string filename)
        {
            try
            {
                CMSLogger.Logger.InfoFormat("OutlookBridgeHost.OnNewConversationFilenameCreated {0}", filename);

                long timestamp = 0;
                if (!long.TryParse(Path.GetFileName(Path.GetDirectoryName(filename)), out timestamp))
                {
                    CMSLogger.Logger.WarnFormat("OutlookBridgeHost.OnNewConversationFilenameCreated {0} - could not parse sequence id", filename);
                    return;
                }

                Guid conversationId = System.Guid.Empty;
                if (!Guid.TryParse(Path.GetFileName(Path.GetDirectoryName(Path.GetDirectoryName(filename))), out conversationId))
                {
                    CMSLogger.Logger.WarnFormat("OutlookBridgeHost.OnNewConversationFilenameCreated {0} - could not parse sequence id", filename);                    
                    CMSLogger.Logger.WarnFormat("OutlookBridgeHost.OnNewConversationFilenameCreated {0} - could not parse conversation id", filename);
                    return;
                }

                bool isMail = string.Compare(".msg", FileSystemLayer.GetExtension(filename), true) == 0;

                if (!isMail || !session.IsRegisteredConversation(conversationId))
                {
                    // this is the complete conversation properties for all emails in convo
                    Dictionary<string, string> conversationProperties = MailItemUtil.ReadConversationProperties(conversationId);
                    
                    // Local properties take priority and are pushed to the session. Only when none
                    // exist locally are they fetched from the session and cached locally.
                    if (conversationProperties == null)
                    {
                        conversationProperties = session.GetConversationProperties(conversationId);
                        if (conversationProperties != null)
                        {
                            MailItemUtil.RegisterConversation(conversationId, conversationProperties);
                        }
                    }
                    else
                    {
                        session.RegisterConversationProperties(conversationId, conversationProperties);
                    }

                    // Without a target (MailInfoId and MailInfoType) the file cannot be filed. The
                    // whole conversation folder, the file's grandparent, is removed, not just this
                    // timestamp folder.
                    if (conversationProperties == null || !conversationProperties.ContainsKey("MailInfoId") || !conversationProperties.ContainsKey("MailInfoType"))
                    {
                        Directory.Delete(Path.GetDirectoryName(Path.GetDirectoryName(filename)), true);
                        CMSLogger.Logger.Warn(string.Format("There are no conversation properties for {0}", filename));
                        return;
                    }

                    IDocumentInfo filedConversationDocInfo = null;

                    if (!isMail)
                    {
                        // The recommendation, meaning the owner and folder, is built from the
                        // conversation properties.
                        List<IDocumentInfo> documents = AcceptRecommendation2(new List<string>() { filename }, MailItemUtil.ToConversationRecommendation(conversationProperties));
                        if (documents != null && documents.Count > 0)
                        {
                            filedConversationDocInfo = documents[0];
                        }
                    }
                    else
                    {
                        MailData newMailData = ToMailData(filename);

                        foreach (string attachment in newMailData.Attachments)
                        {
                            // required so that we never try to import the attachment temp files that are associated with the email 
                            // the attachment temp files are imported later just after the associated email is imported
                            if (File.Exists(attachment))
                            {
                                File.Delete(attachment);
                            }
                        }
                        newMailData.Attachments = new List<string>();

                        // now get the existing attachments from disk into the newly created email 

                        // check the topmost folder for attachments
                        string attachmentsPath = string.Format("{0}\\Attachments", Path.GetDirectoryName(filename));
                        if (Directory.Exists(attachmentsPath))
                        {
                            foreach (string file in Directory.GetFiles(attachmentsPath))
                            {
                                if (!IgnoreFilename(file))
                                {
                                    newMailData.Attachments.Add(file);
                                }
                            }

                            // check all folders one level down for attachments (there may be thumbnails in these folders that we must ignore)
                            foreach (string folder in Directory.GetDirectories(attachmentsPath))
                            {
                                foreach (string attachmentFolder in Directory.GetFiles(folder))
                                {
                                    if (!IgnoreFilename(attachmentFolder))
                                    {
                                        newMailData.Attachments.Add(attachmentFolder);
                                    }
                                }
                            }
                        }

                        string contenthash = ContentHash.CalculateContentHash(filename);
                        string messageID = ContentHash.GetMessageID(filename);
                        // A duplicate, judged by content hash and message ID, is deleted together
                        // with its timestamp folder and is not filed again.
                        if (session.IsAlreadyFiled(conversationId, timestamp, false, contenthash, messageID))
                        {
                            CMSLogger.Logger.Debug(string.Format("{0}:{1} has already been filed", conversationId, timestamp));
                            Directory.Delete(Path.GetDirectoryName(filename), true);
                            return;
                        }

                        // MailItemName from the properties overrides the subject taken from the
                        // file name.
                        string outlookSubject = (conversationProperties.ContainsKey("MailItemName") ? conversationProperties["MailItemName"] : newMailData.Subject);
                        
                        bool print = false;
                        if (conversationProperties.ContainsKey("Print")) 
                        {
                            // A missing or unparsable Print value leaves printing off.
                            bool.TryParse(conversationProperties["Print"], out print);
                        }

                        filedConversationDocInfo = AutoFile(newMailData, outlookSubject, Convert.ToInt32(conversationProperties["MailInfoId"]), conversationProperties["MailInfoType"],
                            conversationProperties.ContainsKey("MailInfoAttachmentIds") ? conversationProperties["MailInfoAttachmentIds"] : string.Empty,
                            conversationProperties.ContainsKey("AttentionOf") ? conversationProperties["AttentionOf"] : string.Empty, print);
                    }

                    if (filedConversationDocInfo == null)
                    {
                        CMSLogger.Logger.Error(string.Format("Failed to register and file the conversation {0}", filename));
                        return;
                    }

                    // Only mails tie the conversation to a document. A plain file leaves the
                    // conversation's registration unchanged.
                    if (isMail)
                    {
                        if (!session.IsRegisteredConversation(conversationId))
                        {
                            session.RegisterConversation(conversationId, filedConversationDocInfo.ID);
                        }
                        session.ActivateConversation(conversationId, timestamp, filedConversationDocInfo.ID);
                    }

                    Directory.Delete(Path.GetDirectoryName(filename), true);
                }
                else
                {
                    // Reuses the bridge method, encoding and decoding values through BridgeUtil,
                    // so this path gets the same logging and error handling.
                    RecommendationFilingResult result = BridgeUtil.FromString<RecommendationFilingResult>(AutoFileConversation(BridgeUtil.ToString(conversationId), filename, BridgeUtil.ToString(timestamp)));
                    if ((result == RecommendationFilingResult.Filed || result == RecommendationFilingResult.Filed))
                    {
                        Directory.Delete(Path.GetDirectoryName(filename), true);
                    }
                    else
                    {
                        CMSLogger.Logger.Error(string.Format("Failed to Auto File registered conversation {0}", filename));
                    }
                }
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
            }
        }

        /// <summary>
        /// Tests an attachment against the ';'-separated ignore list from configuration, which by
        /// default names image001 to image010. Each item is trimmed and compared, ignoring case,
        /// with both the file's extension and its name without extension. By default 'image003.png'
        /// is ignored and 'photo.png' is not.
        /// </summary>
        private bool IgnoreFilename(string attachmentFilename)
        {
            string[] ignore = CMSConfigurationSettings.GetConfigString("cms.outlook.ignore.attachments", "image001;image002;image003;image004;image005;image006;image007;image008;image009;image010").Split(new char[] { ';' });

            foreach (string item in ignore)
            {
                if (string.Compare(item.Trim(), FileSystemLayer.GetExtension(attachmentFilename), true) == 0 ||
                    string.Compare(item.Trim(), FileSystemLayer.GetFileNameWithoutExtension(attachmentFilename), true) == 0)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Writes an EMAIL history entry on the document. It then writes an EMAILED entry, stamped
        /// with the current UTC time and the logged-on user, on the case that owns the document, or
        /// on the owning client when no case matches. Errors are logged and swallowed, so a history
        /// failure never stops filing.
        /// </summary>
        private void LogMailSentForDocument(IDocumentInfo documentInfo, string comment)
        {
            try
            {
                DocumentMgmtSessionSingleton.MasterSession.Log(documentInfo, DocumentHistoryInfo.Operations.EMAIL, comment);

                CMS.Business.DataDriven.ICaseInfoDescriptor caseDesc = CMS.Business.Case.DDCaseMgmtSession.Session.GetCaseDescriptorById(documentInfo.InfoID);
                if (caseDesc != null)
                {
                    CMS.Business.DataDriven.Case.CaseHistoryInfo historyInfo = new CMS.Business.DataDriven.Case.CaseHistoryInfo(CMS.Business.DataDriven.Case.CaseHistoryInfo.Operations.EMAILED, DateTime.UtcNow);
                    historyInfo.CaseId = caseDesc.ID;
                    historyInfo.User = Authentication.Instance.LoggedOnUser;
                    historyInfo.Notes = string.Format("Emailed {0}", comment);
                    BusinessAdapter.Instance.CaseHistory.AddCaseHistory(historyInfo);
                }
                else
                {
                    IClientInfoDescriptor clientDesc = CMS.Business.Client.ClientMgmtSessionSingleton.Session.GetClientDescriptor(documentInfo.InfoID);
                    if (clientDesc != null)
                    {
                        ClientHistoryInfo historyInfo = new ClientHistoryInfo(ClientHistoryInfo.Operations.EMAILED, DateTime.UtcNow);
                        historyInfo.ClientId = clientDesc.ID;
                        historyInfo.UserId = Authentication.Instance.LoggedOnUser.ID;
                        BusinessAdapter.Instance.ClientHistory.AddClientHistory(historyInfo);
                    }
                }
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
            }
        }

        /// <summary>
        /// Copies To, From, CC, BCC, date and subject from the mail file onto the document's
        /// data-driven entity. outlookSubject stays empty when the entity cannot be found. The
        /// message format is chosen from the document's name, not from the file path. When the
        /// helper reports a change, the entity is saved and the four email fields are copied onto
        /// documentInfo, so the object sent in the caller's notification already holds them.
        /// </summary>
        private void SetDocumentAttributes(IDocumentInfo documentInfo, string filename, out string outlookSubject)
        {
            outlookSubject = string.Empty;
            IDataDrivenInfo doc = EntityUtil.Instance.FindByPrimaryKey(KnownDataDrivenEntities.DOCUMENT, documentInfo.ID, null);
            if (doc == null) { return; }

            Aspose.Email.MailMessage mailMessage = MailMessage.Load(filename, ArchiveHelper.GetMessageFormat(documentInfo.Name));

            string to = mailMessage.To == null ? string.Empty : System.Convert.ToString(mailMessage.To);
            string from = mailMessage.From == null ? string.Empty : System.Convert.ToString(mailMessage.From);
            string cc = mailMessage.CC == null ? string.Empty : System.Convert.ToString(mailMessage.CC);
            string bcc = mailMessage.Bcc == null ? string.Empty : System.Convert.ToString(mailMessage.Bcc);
            // A missing From falls back to the legacy display name read from the file.
            if (string.IsNullOrEmpty(from))
            {
                from = Ui.Doc.Email.EmailFormat.GetFromDisplayNameLegacy(filename);
            }
            DateTime sentTo = mailMessage.Date;
            string subject = mailMessage.Subject == null ? string.Empty : System.Convert.ToString(mailMessage.Subject);
            outlookSubject = subject;
            if (DocumentEmailMetaDataHelper.PopulateDocumentWithEmailData(ref doc, to, from, sentTo, subject, cc, bcc))
            {
                EntityUtil.Update(ref doc);
                documentInfo["oe.doc.emailto"].Value = doc["oe.doc.emailto"].Value;
                documentInfo["oe.doc.emailfrom"].Value = doc["oe.doc.emailfrom"].Value;
                documentInfo["oe.doc.emailsubject"].Value = doc["oe.doc.emailsubject"].Value;
                documentInfo["oe.doc.emaildate"].Value = doc["oe.doc.emaildate"].Value;
            }
        }

        /// <summary>
        /// Returns recently used cases as an ID-to-'Reference-Name' map: reference C100 and name
        /// Smith give 'C100-Smith'. Null entries and repeated IDs are skipped, keeping the first.
        /// On error, the cases gathered so far are returned.
        /// </summary>
        public string GetRecentlyUsedCases()
        {
            System.Threading.Thread.CurrentPrincipal = new UserLogonContext(
                                             new UserLogonIdentity(Authentication.Instance.LoggedOnUser.Name,
                                                 UserSessionProxy.Instance.SessionId, Authentication.Instance.LoggedOnUser.ID), new string[] { },
                                                 Application.ProductName);

            Dictionary<int, string> recentCases = new Dictionary<int, string>();

            try
            {
                foreach (CMS.Business.DataDriven.ICaseInfoDescriptor case_ in CaseRecentlyUsedSingleton.Instance.Manager.Get())
                {
                    if (case_ != null && !recentCases.ContainsKey(case_.ID))
                    {
                        recentCases.Add(case_.ID, string.Format("{0}-{1}", case_.Reference, case_.Name));
                    }
                }
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
            }

            return BridgeUtil.ToString(recentCases);
        }

        /// <summary>
        /// Splits each mail's UserInformation on ';' and keeps each word once, in first-seen order.
        /// Mails with 'a;b' and 'b;c' give a, b, c.
        /// </summary>
        private List<string> GetUserInformationsFromMail(List<MailData> mails)
        {
            List<string> userInformations = new List<string>();
            foreach (MailData item in mails)
            {
                string[] words = item.UserInformation.Split(new char[] { ';' });
                foreach (string word in words)
                {
                    if (!userInformations.Contains(word))
                    {
                        userInformations.Add(word);
                    }
                }
            }

            return userInformations;
        }
    }   
}

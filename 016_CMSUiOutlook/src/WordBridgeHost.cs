/*
 * Hosts a named-pipe WCF service through which the Word add-ins reach this application's document,
 * preference, user and case services. Start launches a thread that publishes fresh pipe
 * identifiers in environment variables, opens the host and marks it started; Stop closes it again.
 * Because one instance serves every call, the host and started fields are shared by all requests.
 * Each request sets the calling thread's principal from the logged-on user, does its work through
 * the business singletons and returns a string made by BridgeUtil.ToString. Document requests
 * follow a checkout, edit, checkin path.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Principal;
using System.ServiceModel;
using System.Threading;
using CMS.Business.Archive;
using CMS.Business.Case;
using CMS.Business.DataDriven;
using CMS.Business.DataDriven.Archive;
using CMS.Business.Doc;
using CMS.Business.Doc.Folder;
using CMS.Business.Doc.Transfer;
using CMS.Business.Domain;
using CMS.Business.Exceptions;
using CMS.Business.Notification;
using CMS.Business.Plugin;
using CMS.Business.Security.Shared;
using CMS.Business.User;
using CMS.Business.Util;
using CMS.Config;
using CMS.Ui.Archive;
using CMS.Ui.Archive.Beta.MenuCommands;
using CMS.Ui.Doc;
using CMS.Ui.Doc.Controller;
using CMS.Ui.Notification;
using CMS.Ui.Office.AddIns;
using CMS.Ui.Preference;
using CMS.Ui.User;
using CMS.Ui.Util;
using ValvaTor;

namespace CMS.Ui.Outlook
{
    /// <summary>
    /// A single service instance answers every client, so both fields below are seen by all calls
    /// and by Start and Stop.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single)]
    public class WordBridgeHost : BridgeHostBase, IOfficeWordBridgeActual
    {
        /// <summary>
        /// Stays null until _Start builds it; Stop tests for null so that it can be called before
        /// any start.
        /// </summary>
        ServiceHost host = null;
        /// <summary>
        /// Set to true only after host.Open succeeds, and reset by Stop or by a failed open.
        /// </summary>
        Boolean started = false;

        public WordBridgeHost()
        {
        }

        /// <summary>
        /// Returns true as soon as the worker thread is launched, before the host has opened. A
        /// caller that needs the real state must check started later.
        /// </summary>
        public Boolean Start()
        {
            if (started)
            {
                return started;
            }
            else
            {
                // Opening the host runs on its own thread, so the calling thread is not held while
                // the pipe is set up.
                Thread th = new Thread(_Start);

                th.Start();

                return true;
            }
        }

        /// <summary>
        /// The second test of started covers a call made while an earlier start is still pending or
        /// has already finished.
        /// </summary>
        public void _Start(object state)
        {
            try
            {
                if (started)
                {
                    return;
                }

                // A new GUID on each start gives a pipe identifier that differs between runs. It
                // is written at user level so that other processes of the same user, such as Word,
                // can read it.
                String envpipe = String.Format("{0}", Guid.NewGuid());
                System.Environment.SetEnvironmentVariable(WordBridgeConstants.PIPEENV, envpipe, EnvironmentVariableTarget.User);
                // Mono keeps no user-level variables: the process's own carry the pipe there.
                Environment.SetEnvironmentVariable(WordBridgeConstants.PIPEENV, envpipe);

                // The URI variable gets its own GUID under the net.pipe scheme, and it is written
                // in both scopes like the pipe name.
                String envuri = String.Format("net.pipe://localhost/{0}", Guid.NewGuid());
                System.Environment.SetEnvironmentVariable(WordBridgeConstants.URIENV, envuri, EnvironmentVariableTarget.User);
                Environment.SetEnvironmentVariable(WordBridgeConstants.URIENV, envuri);

                // The service object itself is passed to the host, which is what the
                // single-instance behavior on the class requires.
                host = new ServiceHost(this, new Uri(WordBridgeConstants.URI));

                System.ServiceModel.Description.ServiceDebugBehavior stp =
                    host.Description.Behaviors.Find<System.ServiceModel.Description.ServiceDebugBehavior>();
                // The debug behavior is either added or switched on, so that faults sent back to
                // the add-ins carry the server's exception details.
                if (stp == null)
                {
                    host.Description.Behaviors.Add(
                         new System.ServiceModel.Description.ServiceDebugBehavior { IncludeExceptionDetailInFaults = true });
                }
                else
                {
                    // make sure setting is on
                    if (!stp.IncludeExceptionDetailInFaults)
                        stp.IncludeExceptionDetailInFaults = true;
                }

                NetNamedPipeBinding binding = new NetNamedPipeBinding();
                // Mono's named-pipe transport carries only streamed messages; the add-ins' proxies use the same mode.
                binding.TransferMode = TransferMode.Streamed;
                // All quotas are raised to Int32.MaxValue so that large documents and long
                // serialised strings are not rejected by the binding's default limits.
                binding.ReaderQuotas.MaxStringContentLength = Int32.MaxValue;
                binding.ReaderQuotas.MaxArrayLength = Int32.MaxValue;
                binding.MaxReceivedMessageSize = Int32.MaxValue;
                binding.MaxBufferSize = Int32.MaxValue;
                binding.MaxBufferPoolSize = Int32.MaxValue;

                // The contract, binding and pipe name here must match what the add-in proxies use,
                // or they cannot connect.
                host.AddServiceEndpoint(typeof(IOfficeWordBridgeActual), binding, WordBridgeConstants.PIPENAME);

                host.Open();

                started = true;
            }
            catch (Exception ex)
            {
                // A failed open is shown to the user and logged, and started is cleared so that a
                // later Start tries again.
                System.Windows.Forms.MessageBox.Show(ex.Message);

                CMSLogger.Logger.Error(ex);

                started = false;
            }
        }

        /// <summary>
        /// Closes the host only if it exists and is not already closed. started is cleared in
        /// either case, which allows a fresh Start.
        /// </summary>
        public void Stop()
        {
            if (host != null && host.State != CommunicationState.Closed)
            {
                host.Close();
            }

            started = false;
        }

        /// <summary>
        /// Builds a map from user ID to friendly name over all active users. If an ID occurs twice,
        /// the later name replaces the earlier one.
        /// </summary>
        public String GetUsers()
        {
            Dictionary<Int32, String> users = new Dictionary<Int32, String>();

            foreach (IUserInfo user in IteratorUtil.GetAllAndRelease(UserMgmtSessionSingleton.Session.GetAllActiveUsers()))
            {
                users[user.ID] = user.FriendlyName;
            }

            return BridgeUtil.ToString(users);
        }

        public String GetConfigValue(String key)
        {
            // Thread.CurrentPrincipal belongs to a single thread, so each bridge call sets it on
            // the thread serving it before it calls the business layer.
            Thread.CurrentPrincipal = new UserLogonContext(new UserLogonIdentity(Authentication.Instance.LoggedOnUser.Name, UserSessionProxy.Instance.SessionId, Authentication.Instance.LoggedOnUser.ID), new String[] { }, System.Windows.Forms.Application.ProductName);
           
            // A missing key comes back as a serialised empty string, because String.Empty is the
            // default.
            return BridgeUtil.ToString(CMSConfigurationSettings.GetConfigString(key, String.Empty)); 
        }

        /// <summary>
        /// Takes a serialised name-to-value map and stores each entry under a Word.Bridge. prefix.
        /// For example, Font becomes Word.Bridge.Font. The result of the save is returned in
        /// serialised form.
        /// </summary>
        public String SavePreferences(String preferencedata)
        {
            Dictionary<String, String> prefs = BridgeUtil.FromString<Dictionary<String, String>>(preferencedata);
        
            Dictionary<String, object> properties = new Dictionary<string, object>();

            foreach (String name in prefs.Keys)
            {
                properties[String.Format("Word.Bridge.{0}", name)] = prefs[name];
            }

            return BridgeUtil.ToString(PreferenceController.Instance.SavePreferences(properties));
        }

        public String ReadPreferences()
        {
            // Reads all preferences under the Word.Bridge group and strips the prefix again, so
            // the keys match the ones SavePreferences was given.
            Dictionary<String, object> props = PreferenceController.Instance.ReadPreferences("Word.Bridge");

            Dictionary<String, String> prefs = new Dictionary<string, string>();

            foreach (String name in props.Keys)
            {
                prefs[name.Replace("Word.Bridge.", String.Empty)] = props[name].ToString();
            }

            return BridgeUtil.ToString(prefs);
        }

        /// <summary>
        /// Finds the version of a checked-in copy from its path. It returns -1 if the file is
        /// missing, writable or does not have the expected path shape.
        /// </summary>
        Int32 GetCheckedInDocumentVersion(String filename)
        {
            if (FileSystemLayer.FileExists(filename) == false)
            {
                return -1;
            }

            // only read-only documents will be checked in
            if (FileSystemLayer.IsReadOnly(filename) == false)
            {
                return -1;
            }

            // A path with no backslash cannot have the folder structure that is checked below.
            if (filename.IndexOf("\\") == -1)
            {
                return -1;
            }

            // Example: C:\Work\12-34\Doc\5\file.docx splits into 6 parts. Part [6-4] is 12-34,
            // which contains a dash, and part [6-2] is 5, so the method returns 5.
            String[] components = filename.Split('\\');

            try
            {
                // Fewer than five parts would push the negative indexes below out of range.
                if (components.Length < 5)
                {
                    return -1;
                }

                if (components[components.Length - 4].Contains("-") == false)
                {
                    return -1;
                }

                Int32 version = -1;

                if (Int32.TryParse(components[components.Length - 2], out version) == false)
                {
                    return -1;
                }

                return version;
            }
            catch (Exception)
            {
                return -1;
            }
        }

        
        /// <summary>
        /// Returns a serialised CheckinCheckoutResult. On a fresh checkout, filename is replaced by
        /// the checkout location the file was moved to; in every other case it is left as it was.
        /// </summary>
        public String Checkout(String documentdata, String activeFilename, ref String filename)
        {
            String author = String.Empty;

            Thread.CurrentPrincipal = new UserLogonContext(new UserLogonIdentity(Authentication.Instance.LoggedOnUser.Name, UserSessionProxy.Instance.SessionId, Authentication.Instance.LoggedOnUser.ID), new String[] { }, System.Windows.Forms.Application.ProductName);
            
            IDocumentInfo document = null;

            try
            {
                
                // documentdata carries the serialised info ID, not the document itself.
                Int32 infoID = BridgeUtil.FromString<Int32>(documentdata);

                // get authoritative version
                document = DocumentMgmtSessionSingleton.MasterSession.GetDocument(infoID, null);
                // The server copy is fetched so that the version and lock checks below use current
                // data rather than the add-in's data.
                author = DocPathFormatter.MakeCurrentWorkareaLocation(document, Authentication.Instance.LoggedOnUser.ID);

                CheckinCheckoutResult result = CheckinCheckoutResult.Failure;

                // A -1 result is below any non-negative document version. A writable, moved or
                // unrecognised active file is therefore reported as OutdatedVersion rather than checked out.
                Int32 latest = GetCheckedInDocumentVersion(activeFilename);
                // Example: an open file read from a version 3 folder against a server document at
                // version 4 gives OutdatedVersion, and nothing is checked out.
                if (latest < document.Version)
                {
                    return BridgeUtil.ToString(CheckinCheckoutResult.OutdatedVersion);
                }

                // The context state decides among three outcomes. If the user already holds the
                // document, this counts as success with no further work. If another holder has it,
                // the result is AlreadyCheckedOut. Only NoOwner goes on to an actual checkout.
                ExplorerContextState state = ExplorerDocumentAction.Instance.GetContextState(new List<IDocumentInfo> { document });
            
                if (state == ExplorerContextState.Owner)
                {
                    result = CheckinCheckoutResult.Success;
                }
                else if (state != ExplorerContextState.NoOwner)
                {
                    result = CheckinCheckoutResult.AlreadyCheckedOut;
                }
                else 
                {
                    // need authority on InfoDocument here
                    List<InfoDocument> infodocuments = new List<InfoDocument>();

                    // A library-cache entry gives a richer descriptor for the permission check.
                    // Other documents are described from their info ID alone.
                    if (DocumentLibraryUtil.Instance.LibraryCache.ContainsKey(document.InfoID))
                    {
                        infodocuments.Add(new InfoDocument(new DocumentLibraryInfoDescriptor(DocumentLibraryUtil.Instance.LibraryCache[document.InfoID]), document));
                    }
                    else
                    {
                        infodocuments.Add(new InfoDocument(ConvertUtil.ToDescriptor(document.InfoID), document));
                    }

                    // The user must have UPDATE permission on the document. Without it the result
                    // is Failure and nothing is changed.
                    if (ExplorerDocumentMenuCommand.IsSupported(SecurityContextManager.SecurityAction.UPDATE, Authentication.Instance.LoggedOnUser, null, infodocuments) == false)
                    {
                        result = CheckinCheckoutResult.Failure;
                    }
                    else
                    {
                        // perform checkout
                        try
                        {
                            String wordfilename = DocumentController.Checkout(ref document, Authentication.Instance.LoggedOnUser.ID, null);
                            // Other parts of the UI are notified so that they show the document's
                            // new checked-out state.
                            EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(NotificationClass.DOCUMENT, NotificationType.UPDATE, document));

                            // Any file already at the checkout target is removed first, so that
                            // the move of the add-in's file into that place can succeed.
                            FileSystemLayer.DeleteIfExists(wordfilename);
                            FileSystemLayer.MoveFile(filename, wordfilename);
                            // The new path goes back through the ref parameter, so the add-in
                            // continues with the checked-out copy.
                            filename = wordfilename;

                            result = CheckinCheckoutResult.Success;
                        }
                        catch (Exception ex)
                        {
                            CMSLogger.Logger.Error(ex);

                            result = CheckinCheckoutResult.Failure;
                        }
                    }
                }

                return BridgeUtil.ToString(result);
            }
            catch (NotAuthorizedException nae)
            {
                CMSLogger.Logger.Error(nae);

                return BridgeUtil.ToString(CheckinCheckoutResult.NotAuthorised);
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);

                return BridgeUtil.ToString(CheckinCheckoutResult.Failure);
            }
        }

       
        /// <summary>
        /// Checks in the file at filename as a new version with the given version label, comment
        /// and optional status. It returns a serialised CheckinCheckoutResult, with CompileFail
        /// reserved for tagged library documents.
        /// </summary>
        public String Checkin(String documentdata, ref String filename, String version, String comment, Int32? status)
        {
            Thread.CurrentPrincipal = new UserLogonContext(new UserLogonIdentity(Authentication.Instance.LoggedOnUser.Name, UserSessionProxy.Instance.SessionId, Authentication.Instance.LoggedOnUser.ID), new String[] { }, System.Windows.Forms.Application.ProductName);

            try
            {
                CheckinCheckoutResult result = CheckinCheckoutResult.Failure;

                Int32 infoID = BridgeUtil.FromString<Int32>(documentdata);

                IDocumentInfo document = DocumentMgmtSessionSingleton.MasterSession.GetDocument(infoID, null);
                ExplorerContextState state = ExplorerDocumentAction.Instance.GetContextState(new List<IDocumentInfo> { document });

                // A document nobody holds is checked out first, so that the user owns it and the
                // checkin below can go ahead.
                if (state == ExplorerContextState.NoOwner)
                {
                    DocumentController.Checkout(ref document, Authentication.Instance.LoggedOnUser.ID, null);
                }

                // Verify state
                state = ExplorerDocumentAction.Instance.GetContextState(new List<IDocumentInfo> { document });
                // The state is read again after the possible checkout. Anything other than Owner
                // means another user holds the document.
                if (state != ExplorerContextState.Owner)
                {
                    result = CheckinCheckoutResult.AlreadyCheckedOut;
                }
                else
                {
                    // need authority on InfoDocument here
                    List<InfoDocument> infodocuments = new List<InfoDocument>();

                    if (DocumentLibraryUtil.Instance.LibraryCache.ContainsKey(document.InfoID))
                    {
                        infodocuments.Add(new InfoDocument(new DocumentLibraryInfoDescriptor(DocumentLibraryUtil.Instance.LibraryCache[document.InfoID]), document));
                    }
                    else
                    {
                        infodocuments.Add(new InfoDocument(ConvertUtil.ToDescriptor(document.InfoID), document));
                    }

                    // As in Checkout, UPDATE permission is required, and without it the method
                    // returns Failure before anything is uploaded.
                    if (ExplorerDocumentMenuCommand.IsSupported(SecurityContextManager.SecurityAction.UPDATE, Authentication.Instance.LoggedOnUser, null, infodocuments) == false)
                    {
                        result = CheckinCheckoutResult.Failure;

                        return BridgeUtil.ToString(result);
                    }

                    // data driven documents need to get the compiled and cached by the server
                    if (DocumentLibraryUtil.Instance.LibraryCache.ContainsKey(document.InfoID) && DocumentLibraryUtil.Instance.LibraryCache[document.InfoID].HasTags)
                    {
                        // Tagged library documents are uploaded and compiled on the server before
                        // checkin. Errors stop the checkin, and a warning stops it only if the
                        // user cancels.
                        FileTransferClient client = new FileTransferClient();

                        IFileTransferContext context = client.Upload(document.FSID, document.InfoID, filename, null);

                        List<ICompilerOutput> output = new List<ICompilerOutput>();
                        // output is filled by the compile and then used to build the dialog text.
                        if (DocumentLibraryUtil.Instance.Assembly.Compile(document, context, ref output, true) == false)
                        {
                            System.Windows.Forms.MessageBox.Show(FormatCompilerOutput(document, output), DomainManager.Instance.Domain + " - Tag Compilation Failure", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                            return BridgeUtil.ToString(CheckinCheckoutResult.CompileFail);
                        }

                        if (CompilerOutput.HasWarnings(output))
                        {
                            // Warnings alone give the user a choice: OK goes on to the checkin,
                            // while Cancel returns CompileFail.
                            if (System.Windows.Forms.MessageBox.Show(FormatCompilerOutput(document, CompilerOutput.GetWarnings(output)), DomainManager.Instance.Domain + " - Tag Compilation Failure", System.Windows.Forms.MessageBoxButtons.OKCancel, System.Windows.Forms.MessageBoxIcon.Warning) == System.Windows.Forms.DialogResult.Cancel)
                            {
                                return BridgeUtil.ToString(CheckinCheckoutResult.CompileFail);
                            }
                        }
                    }

                    // The current name is passed on, so CheckinAndRename keeps the document's name
                    // while it stores the new content.
                    String name = document.Name;
                    // The size is taken from the file being checked in, so the record matches the
                    // uploaded content.
                    document.Size = FileSystemLayer.GetFileSize(filename);

                    DocumentController.CheckinAndRename(ref document, name, comment, Authentication.Instance.LoggedOnUser.ID, null, version, status);
                    EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(NotificationClass.DOCUMENT, NotificationType.UPDATE, document));

                    result = CheckinCheckoutResult.Success;
                }

                return BridgeUtil.ToString(result);
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);

                return BridgeUtil.ToString(CheckinCheckoutResult.Failure);
            }
        }

        /// <summary>
        /// Returns the cached status list in serialised form, or an empty dictionary if reading it
        /// fails.
        /// </summary>
        public String GetDocumentStatuses()
        {
            Thread.CurrentPrincipal = new UserLogonContext(new UserLogonIdentity(Authentication.Instance.LoggedOnUser.Name, UserSessionProxy.Instance.SessionId, Authentication.Instance.LoggedOnUser.ID), new String[] { }, System.Windows.Forms.Application.ProductName);

            try
            {
                return BridgeUtil.ToString(DocumentStatusesUiCache.Instance.Statuses);
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);

                return BridgeUtil.ToString(new Dictionary<Int32, String>());
            }
        }

        /// <summary>
        /// Returns the version tag and status as a serialised tuple. Any failure gives an empty tag
        /// with status -1.
        /// </summary>
        public String GetDocumentVersionTagAndStatus(String documentData)
        {
            Thread.CurrentPrincipal = new UserLogonContext(new UserLogonIdentity(Authentication.Instance.LoggedOnUser.Name, UserSessionProxy.Instance.SessionId, Authentication.Instance.LoggedOnUser.ID), new String[] { }, System.Windows.Forms.Application.ProductName);

            try
            {
                Int32 infoID = BridgeUtil.FromString<Int32>(documentData);
                IDocumentInfo doc = DocumentMgmtSessionSingleton.MasterSession.GetDocument(infoID, null);

                return BridgeUtil.ToString(new Tuple<String, Int32>(doc.VersionTag, doc.Status));
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);

                return BridgeUtil.ToString(new Tuple<String, Int32>(String.Empty, -1));
            }
        }

        /// <summary>
        /// Downloads the document with the given ID and returns the result in serialised form. A
        /// null document or any failure gives a serialised empty string instead.
        /// </summary>
        public String DownloadDocument(String documentId)
        {
            Thread.CurrentPrincipal = new UserLogonContext(new UserLogonIdentity(Authentication.Instance.LoggedOnUser.Name, UserSessionProxy.Instance.SessionId, Authentication.Instance.LoggedOnUser.ID), new String[] { }, System.Windows.Forms.Application.ProductName);

            try
            {
                Int32 id = BridgeUtil.FromString<Int32>(documentId);

                IDocumentInfo document = DocumentMgmtSessionSingleton.MasterSession.GetDocument(id, null);
                if(document != null)
                {
                    return BridgeUtil.ToString(DocumentController.DownloadDocument(document, null));
                }
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
            }

            return BridgeUtil.ToString(String.Empty);
        }

        /// <summary>
        /// Builds a one-item list holding a filing recommendation for the case with ID infoId. It
        /// picks folderId if the case has that folder and otherwise the first default folder. An
        /// infoId of -1 returns an unserialised empty string.
        /// </summary>
        public String GetBestRecommendation(Int32 infoId, Int32 folderId)
        {
            try
            {
                Thread.CurrentPrincipal = new UserLogonContext(new UserLogonIdentity(Authentication.Instance.LoggedOnUser.Name, UserSessionProxy.Instance.SessionId, Authentication.Instance.LoggedOnUser.ID), new String[] { }, System.Windows.Forms.Application.ProductName);            

                if (infoId == -1)
                {
                    return String.Empty;
                }

                Recommendation recommendation = new Recommendation
                {
                    Id = infoId,
                    Folders = InfoFolders(infoId)
                };

                // Example: with folders 3 and 7 and a folderId of 7, folder 7 is chosen. A
                // folderId of 9 falls back to the first default folder instead.
                if (recommendation.Folders.Any(f => f.Id == folderId))
                {
                    recommendation.Folder = recommendation.Folders.FirstOrDefault(f => f.Id == folderId);
                }
                else
                {
                    recommendation.Folder = CreateDefaultFolder(infoId).FirstOrDefault();
                }

                ICaseInfoDescriptor caseDescriptor = BusinessAdapter.Instance.Case.GetCaseDescriptorById(infoId);
                IClientInfoDescriptor clientDesciptor = BusinessAdapter.Instance.Client.GetClientDescriptor(caseDescriptor.ClientId);

                String name = caseDescriptor.Name;
                // Example: with Reference R1 and Name R1: Smith, the first 2 + 2 characters (R1
                // plus the colon and space) are cut off, which leaves Smith.
                if (name.StartsWith(String.Format("{0}: ", caseDescriptor.Reference)))
                {
                    name = name.Substring(caseDescriptor.Reference.Length + 2, name.Length - (caseDescriptor.Reference.Length + 2));
                }
                // These three entries supply the client, the case name and the reference that go
                // with the recommendation.
                recommendation.Information["Client"] = clientDesciptor.Name;
                recommendation.Information["Name"] = name;
                recommendation.Information["Reference"] = caseDescriptor.Reference;

                return BridgeUtil.ToString(new List<Recommendation> { recommendation });
            }
            catch (Exception ex)
            {
                // Errors are shown to the user, not logged, and the caller gets an empty string.
                System.Windows.Forms.MessageBox.Show(ex.Message);
            }

            return String.Empty;
        }


        /// <summary>
        /// Like GetBestRecommendation, but the IDs come in one string such as 12|7, meaning info 12
        /// and folder 7. It returns a single serialised Recommendation with no client or case
        /// details.
        /// </summary>
        public String GetRecommendation(String data)
        {
            try
            {
                Thread.CurrentPrincipal = new UserLogonContext(new UserLogonIdentity(Authentication.Instance.LoggedOnUser.Name, UserSessionProxy.Instance.SessionId, Authentication.Instance.LoggedOnUser.ID), new String[] { }, System.Windows.Forms.Application.ProductName);            

                if (String.IsNullOrEmpty(data) == false)
                {
                    String[] ids = data.Split('|');

                    Int32 infoId = -1;
                    Int32.TryParse(ids[0], out infoId);

                    Int32 folderId = -1;
                    Int32.TryParse(ids[1], out folderId);

                    if (infoId == -1)
                    {
                        return String.Empty;
                    }

                    Recommendation recommendation = new Recommendation
                    {
                        Id = infoId,
                        Folders = InfoFolders(infoId)
                    };

                    if (recommendation.Folders.Any(f => f.Id == folderId))
                    {
                        recommendation.Folder = recommendation.Folders.FirstOrDefault(f => f.Id == folderId);
                    }
                    else
                    {
                        recommendation.Folder = CreateDefaultFolder(infoId).FirstOrDefault();
                    }

                    // A single object is returned here, unlike the one-item list from
                    // GetBestRecommendation, so the two callers must deserialise different types.
                    return BridgeUtil.ToString(recommendation);
                }
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message);
            }

            return String.Empty;
        }

        /// <summary>
        /// Collects the recommendations found for data, keeping only the first one for each Id. It
        /// always returns a serialised list, which is empty if data is empty or the search fails
        /// early.
        /// </summary>
        public String GetRecommendations(String data)
        {
            Dictionary<Int32, Recommendation> recommendations = new Dictionary<int, Recommendation>();

            try
            {
                Thread.CurrentPrincipal = new UserLogonContext(new UserLogonIdentity(Authentication.Instance.LoggedOnUser.Name, UserSessionProxy.Instance.SessionId, Authentication.Instance.LoggedOnUser.ID), new String[] { }, System.Windows.Forms.Application.ProductName);            

                if (String.IsNullOrEmpty(data) == false)
                {
                    List<Recommendation> foundRecommendations = FindRecommendations(data);

                    foreach (Recommendation recommendation in foundRecommendations)
                    {
                        // Duplicates are skipped rather than overwritten, so the first match for
                        // each Id is the one kept.
                        if (recommendations.ContainsKey(recommendation.Id) == false)
                        {
                            recommendations[recommendation.Id] = recommendation;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message);
            }

            // Runs even after an exception, so anything gathered before the error is still
            // returned.
            return BridgeUtil.ToString(new List<Recommendation>(recommendations.Values));
        }

        /// <summary>
        /// Files the document at filename into the recommended case folder and checks it out. On
        /// success, filename is replaced by the checkout location.
        /// </summary>
        public String AcceptRecommendation(ref String filename, string recommendationdata)
        {
            Thread.CurrentPrincipal = new UserLogonContext(new UserLogonIdentity(Authentication.Instance.LoggedOnUser.Name, UserSessionProxy.Instance.SessionId, Authentication.Instance.LoggedOnUser.ID), new String[] { }, System.Windows.Forms.Application.ProductName);
        
            CMS.Ui.Office.AddIns.Recommendation recommendation = BridgeUtil.FromString<Recommendation>(recommendationdata);

            RecommendationFilingResult result = RecommendationFilingResult.FileFailed;

            try
            {
                ICaseInfoDescriptor descriptor = DDCaseMgmtSession.Session.GetCaseDescriptorById(recommendation.Id);

                List<IFolderInfo> folders = DocumentFolderMgmtSessionSingleton.Instance.GetRootFolders(descriptor.ID);

                // The recommended folder is looked up by ID first. If it is missing, a root folder
                // with the recommended name is created on the case.
                IFolderInfo folder = DocumentFolderMgmtSessionSingleton.Instance.GetFolder(recommendation.Folder.Id);
                if (folder == null)
                {
                    folder = DocumentFolderMgmtSessionSingleton.Instance.CreateRootFolder(descriptor.ID, recommendation.Folder.Name, false);
                }

                // This check is reached only if both the lookup and the creation gave no folder.
                if (folder == null)
                {
                    CMSLogger.Logger.ErrorFormat("The folder {0} does not exist for {1} and it was not possible to create it", recommendation.Folder.Name, descriptor.ID);

                    return BridgeUtil.ToString(RecommendationFilingResult.FileFailed);
                }

                // The file is imported under its own file name into the chosen folder, for the
                // case's client and the case.
                IDocumentInfo imported = DocumentController.Import(descriptor.ClientId, descriptor.ID, folder.ID, FileSystemLayer.GetFileName(filename), filename, null);

                // The new document is checked out at once, and the ref parameter now points at its
                // checkout path, so the user goes on editing the filed copy.
                filename = DocumentController.Checkout(ref imported, Authentication.Instance.LoggedOnUser.ID, null);

                EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(NotificationClass.DOCUMENT, NotificationType.UPDATE, imported));

                result = RecommendationFilingResult.Filed;
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);

                // The cursor is reset before the error dialog so that the dialog is not shown
                // under a busy cursor. The finally block resets it again for every other path.
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;

                System.Windows.Forms.MessageBox.Show("Failed to Import the Document(s).", DomainManager.Instance.Domain + " - Import Document", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
            finally
            {
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            }

            return BridgeUtil.ToString(result);
        }

        /// <summary>
        /// Opens the first time-entry plugin found and passes it the cost details. Nothing happens
        /// if no plugin is found.
        /// </summary>
        public void NewTimeEntry(AddinCostObject properties)
        {
            Thread.CurrentPrincipal = new UserLogonContext(new UserLogonIdentity(Authentication.Instance.LoggedOnUser.Name, UserSessionProxy.Instance.SessionId, Authentication.Instance.LoggedOnUser.ID), new String[] { }, System.Windows.Forms.Application.ProductName);

            PluginManager manager = new PluginManager
            {
                InterfacePlugin = true,
                PluginType = typeof(IAccountsTimeEntryFloatingPrompt),
            };

            System.Collections.ArrayList plugins = manager.GetPlugins();

            if (plugins != null && plugins.Count > 0)
            {
                IAccountsTimeEntryFloatingPrompt plugin = plugins[0] as IAccountsTimeEntryFloatingPrompt;
                plugin.Launch(properties);
            }
        }

        /// <summary>
        /// Builds dialog text such as Document: Letter, 2 Error(s), 1 Warnings(s), then a blank
        /// line and one numbered entry per item. Errors and warnings are counted separately, each
        /// starting at 1.
        /// </summary>
        public static String FormatCompilerOutput(IDocumentInfo documentInfo, List<ICompilerOutput> output)
        {
            System.Text.StringBuilder builder = new System.Text.StringBuilder();

            builder.AppendFormat("Document: {0}", documentInfo.Name);

            List<ICompilerOutput> errors = CompilerOutput.GetErrors(output);
            List<ICompilerOutput> warnings = CompilerOutput.GetWarnings(output);
            if (errors.Count > 0)
            {
                builder.AppendFormat(", {0} Error(s)", errors.Count);
            }

            if (warnings.Count > 0)
            {
                builder.AppendFormat(", {0} Warnings(s)", warnings.Count);
            }

            // The first AppendLine ends the header and the second leaves a blank line before the
            // entries.
            builder.AppendLine();
            builder.AppendLine();

            for (int i = 0; i < errors.Count; i++)
            {
                if (String.IsNullOrEmpty(errors[i].Message))
                {
                    builder.AppendFormat("Error\t{0} : [{1}]", i + 1, errors[i].Source);
                }
                else
                {
                    builder.AppendFormat("Error\t{0} : [{1}] - {2}\n", i + 1, errors[i].Source, errors[i].Message);
                }
            }

            for (int i = 0; i < warnings.Count; i++)
            {
                if (String.IsNullOrEmpty(warnings[i].Message))
                {
                    builder.AppendFormat("Error\t{0} : [{1}]", i + 1, warnings[i].Source);
                }
                else
                {
                    builder.AppendFormat("Error\t{0} : [{1}] - {2}\n", i + 1, warnings[i].Source, warnings[i].Message);
                }
            }

            return builder.ToString();
        }
    }
}

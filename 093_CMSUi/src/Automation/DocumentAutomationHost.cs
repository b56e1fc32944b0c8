/*
 * Hosts a WCF service on a local named pipe so another process on the machine can drive document
 * work inside the signed-in session: export, import, checkout, checkin, open, locate, read
 * properties, list, search and list folders. Start hands the setup to a background thread that
 * wraps this one instance in a ServiceHost, and Stop closes it. Every operation first sets the
 * thread principal from the logged-on user and session, then turns string arguments into ids or
 * matters through BridgeUtil and calls the session singletons and DocumentController. Results come
 * back as a DocumentResult string, with further values in ref string parameters and lists joined
 * by ';'. Import and checkin apply key/value properties through UpdateDocumentProperties, and
 * operations that create or change a document announce it through EventSinkResponse.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.Windows.Forms;
using System.Threading;
using CMS.Ui.Doc.Controller;
using CMS.Ui.User;
using CMS.Ui.Util;
using CMS.Business.Exceptions;
using CMS.Business.Doc;
using CMS.Ui.Archive.Beta.MenuCommands;
using System.Text;
using CMS.Business.Search;
using CMS.Business.Security.Shared;
using CMS.Business.DataDriven;
using CMS.Ui.Forms.Document;
using CMS.Ui.Notification;
using System.IO;
using CMS.Business.Case;
using CMS.Business.Doc.Folder;
using CMS.Ui.Office.AddIns;
using CMS.Business.Util;
using CMS.Ui.Forms.Doc;
using CMS.Business.DataDriven.Archive;
using CMS.Business.Doc.Transfer;
using CMS.Business.Archive;
using CMS.Business;
using CMS.Ui.Archive;
using CMS.Ui.Doc;

namespace CMS.Ui.Automation
{
    /// <summary>
    /// Single instance mode makes WCF send every call to the one object handed to the ServiceHost
    /// constructor, so the fields below are shared by all calls and by Start and Stop.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single)]
    public class DocumentAutomationHost : IDocumentAutomationActual
    {
        #region Fields

        /// <summary>
        /// Created in _Start and closed by Stop; it stays null until the first start attempt and is
        /// replaced on each later successful start.
        /// </summary>
        private ServiceHost host = null;
        /// <summary>
        /// Set to true only after host.Open succeeds, and cleared when opening fails or when Stop
        /// runs, so Start can try again after either.
        /// </summary>
        private bool started = false;

        #endregion

        #region Constructor

        public DocumentAutomationHost()
        {

        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Returns true at once when the host is already running; otherwise it starts the setup
        /// thread and returns true before the host is open, so a true result does not mean the pipe
        /// is listening yet, and a failed open shows up only in _Start's message box and log.
        /// </summary>
        public bool Start()
        {
            if (started)
                return started;

            // The method-group matches ParameterizedThreadStart, and the parameterless
            // thread.Start() passes null as the state argument, which _Start does not read.
            Thread thread = new Thread(_Start);
            thread.Start();
            return (true);
        }

        /// <summary>
        /// Does the real setup on the background thread and checks started again so a host already
        /// opened is not opened a second time.
        /// </summary>
        public void _Start(object state)
        {
            try
            {
                if (started)
                    return;

                // A new GUID-based value is generated on every start, and the User target stores
                // it in the user's persistent environment rather than only in this process's own
                // environment block.
                string pipe = string.Format(@"{0}", Guid.NewGuid());
                Environment.SetEnvironmentVariable(DocumentAutomationConstants.PIPEENV, pipe, EnvironmentVariableTarget.User);

                string uri = string.Format(@"net.pipe://localhost/{0}", Guid.NewGuid());
                Environment.SetEnvironmentVariable(DocumentAutomationConstants.URIENV, uri, EnvironmentVariableTarget.User);

                // The ServiceHost constructor that takes an object requires single instance mode,
                // which the attribute on the class supplies; the base address comes from
                // DocumentAutomationConstants.URI.
                host = new ServiceHost(this, new Uri[] { new Uri(DocumentAutomationConstants.URI) });

                // Fault messages must carry exception details, so the behaviour is added when
                // absent and switched on when it is present but off.
                ServiceDebugBehavior debugBehaviour = host.Description.Behaviors.Find<ServiceDebugBehavior>();
                if (debugBehaviour == null)
                {
                    host.Description.Behaviors.Add(new ServiceDebugBehavior { IncludeExceptionDetailInFaults = true }); // this is debug information flag
                }
                else
                {
                    if (!debugBehaviour.IncludeExceptionDetailInFaults)
                        debugBehaviour.IncludeExceptionDetailInFaults = true;
                }

                var binding = new NetNamedPipeBinding();
                // Raising the reader quota lets long string arguments, such as property lists or
                // many ids, pass through; the binding's default limit of 8192 characters would
                // reject them.
                binding.ReaderQuotas.MaxStringContentLength = int.MaxValue;

                // The relative address PIPENAME is resolved against the net.pipe base address
                // given to the host above.
                host.AddServiceEndpoint(typeof(IDocumentAutomationActual), binding, DocumentAutomationConstants.PIPENAME);

                // If Open throws, the catch block below reports the error, logs it and leaves
                // started false.
                host.Open();
                started = true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                Business.Util.CMSLogger.Logger.Error(ex);
                started = false;
            }
        }

        /// <summary>
        /// Closes the host only when it exists and is not already closed, and clears started either
        /// way; a later Start builds a new host in _Start.
        /// </summary>
        public void Stop()
        {
            if (host != null && host.State != CommunicationState.Closed)
            {
                host.Close();
            }

            started = false;
        }

        #endregion

        #region IDocumentAutomationActual Members

        /// <summary>
        /// Parses documentdata as an integer id, downloads the document to its local path through
        /// DocumentController, then copies that file to filename. It returns Success, NotAuthorized
        /// for a NotAuthorizedException, and Failed for any other error or when the two paths are
        /// the same.
        /// </summary>
        public string ExportDocument(string documentdata, string filename)
        {
            Business.Util.CMSLogger.Logger.Debug(string.Format("Export Document request [{0}]", documentdata));

            // The same principal setup starts every operation: it is built from the logged-on
            // user's name and id, the current session id, no roles and the product name, so the
            // business calls see the signed-in user whatever thread the host dispatches the call
            // on.
            System.Threading.Thread.CurrentPrincipal = new UserLogonContext(
                new UserLogonIdentity(Authentication.Instance.LoggedOnUser.Name, UserSessionProxy.Instance.SessionId, Authentication.Instance.LoggedOnUser.ID), new string[] { }, Application.ProductName);

            CMS.Business.Doc.IDocumentInfo documentInfo = null;
            try
            {
                CMS.Business.Util.CMSLogger.Logger.Debug(string.Format("Downloading [{0}]", documentdata));

                var documentId = BridgeUtil.FromString<Int32>(documentdata);
                documentInfo = CMS.Business.Doc.DocumentMgmtSessionSingleton.MasterSession.GetDocument(documentId, null);
                var localpath = DocumentController.DownloadDocument(documentInfo, null);

                CMS.Business.Util.CMSLogger.Logger.Debug(string.Format("Copying [{0}]", localpath));

                // The comparison ignores case; without it, a target equal to the download path
                // would be deleted by the next step before it could be copied.
                if (string.Compare(filename, localpath, true) == 0)
                {
                    CMS.Business.Util.CMSLogger.Logger.Error("Cannot export to same location");
                    return BridgeUtil.ToString(DocumentResult.Failed);
                }

                // The existing target is removed first, so the copy writes a fresh file at
                // filename.
                FileSystemLayer.DeleteIfExists(filename);
                FileSystemLayer.FileCopy(localpath, filename);
                return BridgeUtil.ToString(DocumentResult.Success);
            }
            catch (NotAuthorizedException ex)
            {
                CMS.Business.Util.CMSLogger.Logger.Error(ex);
                return BridgeUtil.ToString(DocumentResult.NotAuthorized);
            }
            catch (Exception ex)
            {
                CMS.Business.Util.CMSLogger.Logger.Error(ex);
                return BridgeUtil.ToString(DocumentResult.Failed);
            }
        }

        /// <summary>
        /// Imports the file at filename into the matter named by matterNumber, under a backslash
        /// path of folders that are created where missing. Properties are applied afterwards, and
        /// the new id is returned through documentId.
        /// </summary>
        public string ImportDocument(string filename, string matterNumber, string folder, string comment, string properties, ref string documentId)
        {
            System.Threading.Thread.CurrentPrincipal = new UserLogonContext(
                new UserLogonIdentity(Authentication.Instance.LoggedOnUser.Name, UserSessionProxy.Instance.SessionId, Authentication.Instance.LoggedOnUser.ID), new string[] { }, Application.ProductName);

            // documentId is preset to INVALID_ID so that every early return and every caught
            // failure leaves the caller with that value.
            documentId = BridgeUtil.ToString(InfoBase.INVALID_ID);
            Business.Util.CMSLogger.Logger.Debug(string.Format("Import Document request [{0}]", filename));

            if (!FileSystemLayer.FileExists(filename))
            {
                Business.Util.CMSLogger.Logger.Debug(string.Format("Document does not exist [{0}]", filename));
                return BridgeUtil.ToString(DocumentResult.Failed);
            }

            try
            {
                var caseInfo = DDCaseMgmtSession.Session.GetCaseByReference(matterNumber);
                if (caseInfo == null)
                {
                    Business.Util.CMSLogger.Logger.Debug(string.Format("Matter does not exist [{0}]", matterNumber));
                    return BridgeUtil.ToString(DocumentResult.Failed);
                }

                // A null folder throws here and ends in Failed through the general catch; blank
                // segments are skipped, so "Corr\\In\" resolves the same way as "Corr\In".
                var tokens = new List<string>(folder.Split('\\'));
                var folderList = DocumentFolderMgmtSessionSingleton.Instance.GetRootFolders(caseInfo.ID);
                IFolderInfo folderInfo = null;
                // Walks the path one segment at a time: each segment is matched by name, ignoring
                // case, among the folders of the current level, and a missing one is created at
                // root level with CreateRootFolder or under the previous folder with
                // CreateSubFolder. For "Corr\In" it finds or creates root "Corr", then finds or
                // creates "In" beneath it.
                foreach (var token in tokens)
                {
                    if (string.IsNullOrWhiteSpace(token))
                        continue;

                    IFolderInfo folderMatch = null;
                    // When two folders on the same level share a name, the first one in the list
                    // is used.
                    foreach (IFolderInfo fInfo in folderList)
                    {
                        if (string.Compare(token, fInfo.Name, true) == 0)
                        {
                            folderMatch = fInfo;
                            break;
                        }
                    }

                    if (folderMatch == null)
                    {
                        folderMatch = folderInfo == null
                            ? DocumentFolderMgmtSessionSingleton.Instance.CreateRootFolder(caseInfo.ID, token, false)
                            : DocumentFolderMgmtSessionSingleton.Instance.CreateSubFolder(folderInfo.ID, token);
                    }

                    folderInfo = folderMatch;
                    // The next segment is searched among the subfolders of the folder just matched
                    // or created; if creation returned null, reading its ID throws and the call
                    // ends in Failed.
                    folderList = DocumentFolderMgmtSessionSingleton.Instance.GetSubFolders(folderInfo.ID);
                }

                // folderInfo can only be null here when the path had no non-blank segments, such
                // as "" or "\", because every loop pass sets it or throws.
                if (folderInfo == null)
                {
                    Business.Util.CMSLogger.Logger.Error("Failed to create default import folder");
                    return BridgeUtil.ToString(DocumentResult.Failed);
                }

                CMS.Business.Util.CMSLogger.Logger.Debug(string.Format("Importing [{0}]", filename));

                // The stored document name is the file name part of the path, while the full path
                // is the source that gets imported.
                IDocumentInfo documentInfo = DocumentController.Import(caseInfo.ClientId, caseInfo.ID, folderInfo.ID, Path.GetFileName(filename), filename, comment, null);
                if (documentInfo == null)
                    return BridgeUtil.ToString(DocumentResult.Failed);

                // Properties are applied only after the import succeeds, and the ref parameter
                // lets the update replace documentInfo with the saved version used below.
                UpdateDocumentProperties(ref documentInfo, DocumentAutomationConstants.ToDictionary(properties));

                // The CREATE notification carries the document returned by the import and property
                // update.
                EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(Business.Notification.NotificationClass.DOCUMENT, Business.Notification.NotificationType.CREATE, documentInfo));

                // documentId changes from INVALID_ID only on this success path.
                documentId = BridgeUtil.ToString(documentInfo.ID);
                return BridgeUtil.ToString(DocumentResult.Success);
            }
            catch (NotAuthorizedException ex)
            {
                CMS.Business.Util.CMSLogger.Logger.Error(ex);
                return BridgeUtil.ToString(DocumentResult.NotAuthorized);
            }
            catch (Exception ex)
            {
                CMS.Business.Util.CMSLogger.Logger.Error(ex);
                return BridgeUtil.ToString(DocumentResult.Failed);
            }
        }

        /// <summary>
        /// Checks out the document for the logged-on user and returns the local working file
        /// through filename. If the user already holds the checkout, it returns Success at once and
        /// leaves filename as the caller passed it.
        /// </summary>
        public string CheckoutDocument(string documentdata, ref string filename)
        {
            System.Threading.Thread.CurrentPrincipal = new UserLogonContext(
                new UserLogonIdentity(Authentication.Instance.LoggedOnUser.Name, UserSessionProxy.Instance.SessionId, Authentication.Instance.LoggedOnUser.ID), new string[] { }, Application.ProductName);

            try
            {
                var documentId = BridgeUtil.FromString<Int32>(documentdata);
                var documentInfo = CMS.Business.Doc.DocumentMgmtSessionSingleton.MasterSession.GetDocument(documentId, null);
                var state = ExplorerDocumentAction.Instance.GetContextState(new List<IDocumentInfo>() { documentInfo });
                // Owner means the current user holds the checkout, NotOwner maps to InUse, any
                // other state apart from NoOwner maps to ReadOnly, and only NoOwner goes on to the
                // permission check and checkout.
                if (state == ExplorerContextState.Owner)
                {
                    return BridgeUtil.ToString(DocumentResult.Success);
                }
                else if (state != ExplorerContextState.NoOwner)
                {
                    Business.Util.CMSLogger.Logger.Debug(string.Format("Document [{0}] is not checked out by [{1}]", documentId, Authentication.Instance.LoggedOnUser.Name));
                    return BridgeUtil.ToString(state == ExplorerContextState.NotOwner ? DocumentResult.InUse : DocumentResult.ReadOnly);
                }

                // The permission check needs a descriptor: the library cache entry when the
                // document's InfoID is cached, otherwise the generic descriptor from ConvertUtil.
                var documents = new List<InfoDocument>();
                if (Business.DataDriven.Archive.DocumentLibraryUtil.Instance.LibraryCache.ContainsKey(documentInfo.InfoID))
                {
                    documents.Add(new InfoDocument(new Business.DataDriven.Archive.DocumentLibraryInfoDescriptor(Business.DataDriven.Archive.DocumentLibraryUtil.Instance.LibraryCache[documentInfo.InfoID]), documentInfo));
                }
                else
                {
                    documents.Add(new InfoDocument(ConvertUtil.ToDescriptor(documentInfo.InfoID), documentInfo));
                }

                // A refused UPDATE permission returns NotAuthorized directly, without an
                // exception, and the document is not checked out.
                if (!ExplorerDocumentMenuCommand.IsSupported(SecurityContextManager.SecurityAction.UPDATE, Authentication.Instance.LoggedOnUser, null, documents))
                {
                    return BridgeUtil.ToString(DocumentResult.NotAuthorized);
                }

                // Checkout takes documentInfo by ref, so the UPDATE notification carries the
                // object as Checkout left it.
                filename = DocumentController.Checkout(ref documentInfo, Authentication.Instance.LoggedOnUser.ID, null);
                EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(Business.Notification.NotificationClass.DOCUMENT, Business.Notification.NotificationType.UPDATE, documentInfo));

                return BridgeUtil.ToString(DocumentResult.Success);
            }
            catch (NotAuthorizedException ex)
            {
                CMS.Business.Util.CMSLogger.Logger.Error(ex);
                return BridgeUtil.ToString(DocumentResult.NotAuthorized);
            }
            catch (Exception ex)
            {
                CMS.Business.Util.CMSLogger.Logger.Error(ex);
                return BridgeUtil.ToString(DocumentResult.Failed);
            }
        }

        /// <summary>
        /// Checks in a document the current user has checked out, and for tagged library documents
        /// validates the working copy first. Properties are applied and an UPDATE notification is
        /// raised after checkin. Unlike checkout, any state other than Owner returns Failed here.
        /// </summary>
        public string CheckinDocument(string documentdata, string comment, string properties)
        {
            System.Threading.Thread.CurrentPrincipal = new UserLogonContext(
                new UserLogonIdentity(Authentication.Instance.LoggedOnUser.Name, UserSessionProxy.Instance.SessionId, Authentication.Instance.LoggedOnUser.ID), new string[] { }, Application.ProductName);

            try
            {
                var documentId = BridgeUtil.FromString<Int32>(documentdata);
                var documentInfo = CMS.Business.Doc.DocumentMgmtSessionSingleton.MasterSession.GetDocument(documentId, null);
                var state = ExplorerDocumentAction.Instance.GetContextState(new List<IDocumentInfo>() { documentInfo });
                if (state != ExplorerContextState.Owner)
                {
                    Business.Util.CMSLogger.Logger.Debug(string.Format("Document [{0}] is not checked out by [{1}]", documentId, Authentication.Instance.LoggedOnUser.Name));
                    return BridgeUtil.ToString(DocumentResult.Failed);
                }

                var documents = new List<InfoDocument>();
                if (Business.DataDriven.Archive.DocumentLibraryUtil.Instance.LibraryCache.ContainsKey(documentInfo.InfoID))
                {
                    documents.Add(new InfoDocument(new Business.DataDriven.Archive.DocumentLibraryInfoDescriptor(Business.DataDriven.Archive.DocumentLibraryUtil.Instance.LibraryCache[documentInfo.InfoID]), documentInfo));
                }
                else
                {
                    documents.Add(new InfoDocument(ConvertUtil.ToDescriptor(documentInfo.InfoID), documentInfo));
                }

                if (!ExplorerDocumentMenuCommand.IsSupported(SecurityContextManager.SecurityAction.UPDATE, Authentication.Instance.LoggedOnUser, null, documents))
                {
                    return BridgeUtil.ToString(DocumentResult.NotAuthorized);
                }

                // The working-copy location is built for the logged-on user and used by the tag
                // upload below.
                var current = DocPathFormatter.MakeCurrentWorkareaLocation(documentInfo, Authentication.Instance.LoggedOnUser.ID);

                string filename;
                // Only documents whose library cache entry has tags are uploaded and compiled; all
                // others skip straight to checkin.
                if (Business.DataDriven.Archive.DocumentLibraryUtil.Instance.LibraryCache.ContainsKey(documentInfo.InfoID) && Business.DataDriven.Archive.DocumentLibraryUtil.Instance.LibraryCache[documentInfo.InfoID].HasTags)
                {
                    // The working copy is uploaded under the document's FSID and InfoID, and the
                    // resulting transfer context is what Compile checks against the library's
                    // tags.
                    FileTransferClient client = new FileTransferClient();
                    IFileTransferContext upContext = client.Upload(documentInfo.FSID, documentInfo.InfoID, current, null);

                    var compilerOutput = new List<ICompilerOutput>();
                    if (!Business.DataDriven.Archive.DocumentLibraryUtil.Instance.Assembly.Compile(documentInfo, upContext, ref compilerOutput, true))
                    {
                        CMS.Business.Util.CMSLogger.Logger.Debug(string.Format("Library document has invalid tags [{0}]", documentId));
                        // A compile failure returns TagMismatch before Checkin runs, so the
                        // document stays checked out to the user.
                        return BridgeUtil.ToString(DocumentResult.TagMismatch);
                    }
                }

                filename = FileSystemLayer.GetFileName(current);

                // Checkin runs before the property update, so properties are saved by a separate
                // Update call on the checked-in document.
                DocumentController.Checkin(ref documentInfo, comment, Authentication.Instance.LoggedOnUser.ID, null);
                UpdateDocumentProperties(ref documentInfo, DocumentAutomationConstants.ToDictionary(properties));
                EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(Business.Notification.NotificationClass.DOCUMENT, Business.Notification.NotificationType.UPDATE, documentInfo));

                return BridgeUtil.ToString(DocumentResult.Success);
            }
            catch (NotAuthorizedException ex)
            {
                CMS.Business.Util.CMSLogger.Logger.Error(ex);
                return BridgeUtil.ToString(DocumentResult.NotAuthorized);
            }
            catch (Exception ex)
            {
                CMS.Business.Util.CMSLogger.Logger.Error(ex);
                return BridgeUtil.ToString(DocumentResult.Failed);
            }
        }

        /// <summary>
        /// Downloads the document and then asks DocumentOpenHelper to open it from the document
        /// info; the local path is used only for the log line.
        /// </summary>
        public string OpenDocument(string documentdata)
        {
            CMS.Business.Util.CMSLogger.Logger.Debug(string.Format("Open Document request [{0}]", documentdata));

            System.Threading.Thread.CurrentPrincipal = new UserLogonContext(
                new UserLogonIdentity(Authentication.Instance.LoggedOnUser.Name, UserSessionProxy.Instance.SessionId, Authentication.Instance.LoggedOnUser.ID), new string[] { }, Application.ProductName);

            CMS.Business.Doc.IDocumentInfo documentInfo = null;
            try
            {
                CMS.Business.Util.CMSLogger.Logger.Debug(string.Format("Downloading [{0}]", documentdata));

                var documentId = BridgeUtil.FromString<Int32>(documentdata);
                documentInfo = CMS.Business.Doc.DocumentMgmtSessionSingleton.MasterSession.GetDocument(documentId, null);
                var localpath = DocumentController.DownloadDocument(documentInfo, null);

                CMS.Business.Util.CMSLogger.Logger.Debug(string.Format("Opening [{0}]", localpath));
                DocumentOpenHelper.OpenDocument(documentInfo);

                return BridgeUtil.ToString(DocumentResult.Success);
            }
            catch (NotAuthorizedException ex)
            {
                CMS.Business.Util.CMSLogger.Logger.Error(ex);
                return BridgeUtil.ToString(DocumentResult.NotAuthorized);
            }
            catch (Exception ex)
            {
                CMS.Business.Util.CMSLogger.Logger.Error(ex);
                return BridgeUtil.ToString(DocumentResult.Failed);
            }
        }

        /// <summary>
        /// Returns the document's local download path through filename, downloading it as part of
        /// the call; filename is left unchanged when the call fails.
        /// </summary>
        public string DocumentLocation(string documentdata, ref string filename)
        {
            CMS.Business.Util.CMSLogger.Logger.Debug(string.Format("Document Location request [{0}]", documentdata));

            System.Threading.Thread.CurrentPrincipal = new UserLogonContext(
                new UserLogonIdentity(Authentication.Instance.LoggedOnUser.Name, UserSessionProxy.Instance.SessionId, Authentication.Instance.LoggedOnUser.ID), new string[] { }, Application.ProductName);

            CMS.Business.Doc.IDocumentInfo documentInfo = null;
            try
            {
                CMS.Business.Util.CMSLogger.Logger.Debug(string.Format("Downloading [{0}]", documentdata));

                var documentId = BridgeUtil.FromString<Int32>(documentdata);
                documentInfo = CMS.Business.Doc.DocumentMgmtSessionSingleton.MasterSession.GetDocument(documentId, null);
                filename = DocumentController.DownloadDocument(documentInfo, null);

                return BridgeUtil.ToString(DocumentResult.Success);
            }
            catch (NotAuthorizedException ex)
            {
                CMS.Business.Util.CMSLogger.Logger.Error(ex);
                return BridgeUtil.ToString(DocumentResult.NotAuthorized);
            }
            catch (Exception ex)
            {
                CMS.Business.Util.CMSLogger.Logger.Error(ex);
                return BridgeUtil.ToString(DocumentResult.Failed);
            }
        }

        /// <summary>
        /// Fills properties with the document's properties as formatted by
        /// DocumentAutomationConstants.ToString; nothing is downloaded despite the log text.
        /// </summary>
        public string GetDocumentProperties(string documentdata, ref string properties)
        {
            CMS.Business.Util.CMSLogger.Logger.Debug(string.Format("Get Document Properties request [{0}]", documentdata));

            System.Threading.Thread.CurrentPrincipal = new UserLogonContext(
                new UserLogonIdentity(Authentication.Instance.LoggedOnUser.Name, UserSessionProxy.Instance.SessionId, Authentication.Instance.LoggedOnUser.ID), new string[] { }, Application.ProductName);

            CMS.Business.Doc.IDocumentInfo documentInfo = null;
            try
            {
                CMS.Business.Util.CMSLogger.Logger.Debug(string.Format("Downloading [{0}]", documentdata));

                var documentId = BridgeUtil.FromString<Int32>(documentdata);
                documentInfo = CMS.Business.Doc.DocumentMgmtSessionSingleton.MasterSession.GetDocument(documentId, null);

                properties = DocumentAutomationConstants.ToString(documentInfo);
                return BridgeUtil.ToString(DocumentResult.Success);
            }
            catch (NotAuthorizedException ex)
            {
                CMS.Business.Util.CMSLogger.Logger.Error(ex);
                return BridgeUtil.ToString(DocumentResult.NotAuthorized);
            }
            catch (Exception ex)
            {
                CMS.Business.Util.CMSLogger.Logger.Error(ex);
                return BridgeUtil.ToString(DocumentResult.Failed);
            }

        }

        /// <summary>
        /// Returns the ids of the matter's documents, in the order the session returns them, joined
        /// by ';' and capped at maxResults. With ids 4, 7 and 9 and maxResults "2" the result is
        /// "4;7"; a maximum of zero or less gives an empty string with Success, and an unknown
        /// matter gives Failed.
        /// </summary>
        public string GetDocuments(string matterNumber, string maxResults, ref string documentIds)
        {
            CMS.Business.Util.CMSLogger.Logger.Debug(string.Format("Get Documents request [{0}]", matterNumber));

            System.Threading.Thread.CurrentPrincipal = new UserLogonContext(
                new UserLogonIdentity(Authentication.Instance.LoggedOnUser.Name, UserSessionProxy.Instance.SessionId, Authentication.Instance.LoggedOnUser.ID), new string[] { }, Application.ProductName);

            try
            {
                var caseInfo = DDCaseMgmtSession.Session.GetCaseByReference(matterNumber);
                if (caseInfo == null)
                    return BridgeUtil.ToString(DocumentResult.Failed);

                StringBuilder builder = new StringBuilder();
                var count = Convert.ToInt32(BridgeUtil.FromString<Int32>(maxResults));
                var results = CMS.Business.Doc.DocumentMgmtSessionSingleton.MasterSession.GetDocuments(caseInfo);
                // The loop stops at the cap, while the log line below reports the total number of
                // documents found, not the number returned.
                for (var i = 0; i < results.Count; ++i)
                {
                    if (i >= count)
                        break;

                    if (builder.Length != 0)
                        builder.Append(";");

                    builder.Append(results[i].ID);
                }

                CMS.Business.Util.CMSLogger.Logger.Debug(string.Format("[{0}] documents found", results.Count));
                documentIds = builder.ToString();
                return BridgeUtil.ToString(DocumentResult.Success);
            }
            catch (NotAuthorizedException ex)
            {
                CMS.Business.Util.CMSLogger.Logger.Error(ex);
                return BridgeUtil.ToString(DocumentResult.NotAuthorized);
            }
            catch (Exception ex)
            {
                CMS.Business.Util.CMSLogger.Logger.Error(ex);
                return BridgeUtil.ToString(DocumentResult.Failed);
            }
        }

        /// <summary>
        /// Runs a document-type search for searchText and returns the ids of document hits joined
        /// by ';'.
        /// </summary>
        public string SearchDocuments(string searchText, string maxResults, ref string documentIds)
        {
            CMS.Business.Util.CMSLogger.Logger.Debug(string.Format("Search Documents request [{0}]", searchText));

            System.Threading.Thread.CurrentPrincipal = new UserLogonContext(
                new UserLogonIdentity(Authentication.Instance.LoggedOnUser.Name, UserSessionProxy.Instance.SessionId, Authentication.Instance.LoggedOnUser.ID), new string[] { }, Application.ProductName);

            try
            {
                SearchDetails sDetails = new SearchDetails();
                sDetails.UserId = Authentication.Instance.LoggedOnUser.ID;
                sDetails.SearchOptions = new List<SearchType>() { new SearchType(DefaultInfoTypes.Instance.DocumentType, "cms.search.documents") };
                sDetails.SearchText = searchText;
                sDetails.UserDefinedFields = new List<string>();
                // Total is the caller's maxResults parsed as an integer.
                sDetails.Total = Convert.ToInt32(BridgeUtil.FromString<Int32>(maxResults));

                ISearchPagedResult pagedResult = SearchMgmtSessionSingleton.Session.Search(sDetails, false);
                // Up to Total times DOCSEARCHMULTIPLIER results are fetched, which leaves room for
                // hits dropped by the filter below; the joined list keeps every document hit among
                // those fetched.
                List<ISearchResult> results = SearchPagedResultUtil.GetResults(ref pagedResult, sDetails.Total * DocumentAutomationConstants.DOCSEARCHMULTIPLIER, true);

                StringBuilder builder = new StringBuilder();
                foreach (ISearchResult result in results)
                {
                    // Only results whose descriptor is a document descriptor are kept, and
                    // anything else is skipped without adding a separator.
                    if (!(result.InfoDes is IDocumentInfoDescriptor))
                        continue;

                    if (builder.Length != 0)
                        builder.Append(";");

                    builder.Append(result.InfoDes.ID);
                }

                CMS.Business.Util.CMSLogger.Logger.Debug(string.Format("[{0}] documents found", results.Count));
                documentIds = builder.ToString();
                return BridgeUtil.ToString(DocumentResult.Success);
            }
            catch (NotAuthorizedException ex)
            {
                CMS.Business.Util.CMSLogger.Logger.Error(ex);
                return BridgeUtil.ToString(DocumentResult.NotAuthorized);
            }
            catch (Exception ex)
            {
                CMS.Business.Util.CMSLogger.Logger.Error(ex);
                return BridgeUtil.ToString(DocumentResult.Failed);
            }
        }

        /// <summary>
        /// Returns every folder of the matter as a backslash path, listed depth-first and joined by
        /// ';'. Root A holding B, plus root C, gives "A;A\B;C", the same path form that
        /// ImportDocument's folder argument accepts.
        /// </summary>
        public string GetFolders(string matterNumber, ref string folders)
        {
            CMS.Business.Util.CMSLogger.Logger.Debug(string.Format("Requesting Document folders for [{0}]", matterNumber));

            System.Threading.Thread.CurrentPrincipal = new UserLogonContext(
                new UserLogonIdentity(Authentication.Instance.LoggedOnUser.Name, UserSessionProxy.Instance.SessionId, Authentication.Instance.LoggedOnUser.ID), new string[] { }, Application.ProductName);

            try
            {
                var caseInfo = DDCaseMgmtSession.Session.GetCaseByReference(matterNumber);
                if (caseInfo == null)
                    return BridgeUtil.ToString(DocumentResult.Failed);

                StringBuilder builder = new StringBuilder();
                var folderList = DocumentFolderMgmtSessionSingleton.Instance.GetRootFolders(caseInfo.ID);
                foreach (var folderInfo in folderList)
                {
                    AppendFolders(folderInfo, string.Empty, ref builder);
                }

                folders = builder.ToString();
                return BridgeUtil.ToString(DocumentResult.Success);
            }
            catch (NotAuthorizedException ex)
            {
                CMS.Business.Util.CMSLogger.Logger.Error(ex);
                return BridgeUtil.ToString(DocumentResult.NotAuthorized);
            }
            catch (Exception ex)
            {
                CMS.Business.Util.CMSLogger.Logger.Error(ex);
                return BridgeUtil.ToString(DocumentResult.Failed);
            }
        }

        /// <summary>
        /// Appends this folder's path, then recurses into each subfolder with that path as prefix,
        /// so every parent comes before its children. This costs one GetSubFolders call per folder.
        /// </summary>
        private void AppendFolders(IFolderInfo folderInfo, string path, ref StringBuilder builder)
        {
            // An empty or blank prefix means a root folder, which is written as its bare name.
            var currentPath = !string.IsNullOrWhiteSpace(path) ? string.Format(@"{0}\{1}", path, folderInfo.Name) : folderInfo.Name;

            // The builder is shared across the whole recursion, so the separator goes in before
            // every entry except the very first.
            if (builder.Length != 0)
                builder.Append(";");

            builder.Append(currentPath);

            var foldersList = DocumentFolderMgmtSessionSingleton.Instance.GetSubFolders(folderInfo.ID);
            foreach (var currentFolderInfo in foldersList)
            {
                AppendFolders(currentFolderInfo, currentPath, ref builder);
            }
        }

        /// <summary>
        /// Applies each key/value pair to the matching document attribute and saves once if
        /// anything changed. It does nothing for a null document, a null dictionary or an empty
        /// dictionary.
        /// </summary>
        private void UpdateDocumentProperties(ref CMS.Business.Doc.IDocumentInfo documentInfo, Dictionary<string, string> properties)
        {
            if (documentInfo == null || properties == null || properties.Count == 0)
                return;

            var updated = false;
            foreach(var key in properties.Keys)
            {
                // Keys that do not resolve to an attribute of this document are ignored without
                // error.
                var attribute = CMS.Business.DataDriven.EntityUtil.GetAttribute(key, documentInfo);
                if (attribute == null)
                    continue;

                // The value is converted by the type factory registered for the attribute's model,
                // and it is skipped when that factory is not an ISqlTypeFactoryEx.
                var factory = CMS.Cache.SqlTypeFactoryCache.Instance[attribute.Model] as CMS.Business.DataDriven.ISqlTypeFactoryEx;
                if (factory == null)
                    continue;

                // A null from the conversion leaves the attribute unchanged and does not count as
                // an update.
                var value = factory.ToDefaultValue(properties[key]);
                if (value != null)
                {
                    attribute.Value = value;
                    updated = true;
                }
            }

            // Update runs at most once per call and only when an attribute was set; the ref
            // parameter passes the saved document back to the caller, whose later notification and
            // id use it.
            if (updated)
            {
                CMS.Business.Doc.DocumentMgmtSessionSingleton.MasterSession.Update(ref documentInfo);
            }
        }

        #endregion
    }
}

/*
 * Gives UI code one shared access point to the server-side business sessions. It also installs the
 * client-side loader for data-driven models. Each session property resolves its session through
 * SessionResolver the first time it is read and keeps the result in a private field. Most
 * properties guard that first resolution with a double-checked lock on the adapter, and a few wrap
 * the resolved session in a UI proxy. The constructor registers ClientSideModelLoader with
 * ModelLoaderFactory. That loader serves models from a schema copy extracted under the work area,
 * downloads a fresh zip when the server's checksum list no longer matches the one stored on disk,
 * and follows schema notifications to keep the model cache current. Shutdown drops the client
 * session and shuts down the notification proxy, so the next access to either builds a new one.
 */
using CMS.Business.Archive;
using CMS.Business.Backup;
using CMS.Business.CallLog;
using CMS.Business.Case;
using CMS.Business.Client;
using CMS.Business.Configuration;
using CMS.Business.Contact;
using CMS.Business.DataDriven;
using CMS.Business.DataDriven.Schema;
using CMS.Business.DataDriven.Timesheet;
using CMS.Business.Diary;
using CMS.Business.Dictation;
using CMS.Business.Doc;
using CMS.Business.Doc.Audit;
using CMS.Business.Doc.Folder;
using CMS.Business.Doc.Transfer;
using CMS.Business.Exceptions;
using CMS.Business.InternalEmail;
using CMS.Business.Notification;
using CMS.Business.Relations;
using CMS.Business.Reminder;
using CMS.Business.Scanning;
using CMS.Business.Search;
using CMS.Business.Tag;
using CMS.Business.Template;
using CMS.Business.Undertaking.Shared;
using CMS.Business.User;
using CMS.Business.Util;
using CMS.Business.Workflow;
using CMS.Cache;
using CMS.Config;
using CMS.Data;
using CMS.Diary.Calendar.Shared;
using CMS.Search;
using CMS.Security;
using CMS.Ui.Case;
using CMS.Ui.Client;
using CMS.Ui.Notification;
using CMS.Ui.Proxie;
using CMS.Ui.Status;
using CMS.Ui.User;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace CMS.Ui.Util
{
    #region "ClientSideModelLoader"

    /// <summary>
    /// Only one instance exists, because the constructor is private and the static field builds it.
    /// The constructor's side effects therefore run once, when the type is initialized.
    /// </summary>
    public class BusinessAdapter
    {
        /// <summary>
        /// Ping state: -1 means no ping has been tried, 1 is set while a ping is in progress, and 0
        /// means the ping succeeded. A null session or an exception leaves the value at 1, and Ping
        /// never retries once the value is no longer -1.
        /// </summary>
        private int pingStatus = -1;

        /// <summary>
        /// Supplies data-driven models to ModelLoaderFactory. Get holds the loaded list in memory
        /// after the first load, and schema notifications keep the shared DDMdlCache up to date.
        /// </summary>
        public class ClientSideModelLoader : UiEventSink, IModelLoader
        {
            /// <summary>
            /// Maps a model ID to its obsolete flag as reported by the server. Get fills it before
            /// any load, and LoadModels reads it, so LoadModels depends on Get having run first.
            /// </summary>
            public Dictionary<string, bool> obsoletes { get; private set; }
            /// <summary>
            /// Stays null until a load succeeds. Get hands out this same list rather than a copy,
            /// so Update's changes are visible to everyone who already holds it.
            /// </summary>
            private List<IDataDrivenModel> models = null;
            /// <summary>
            /// Set to true for the duration of a download. If Get is entered again while it is set,
            /// the checksum result is ignored and the local extracted copy is loaded instead of
            /// starting a second download.
            /// </summary>
            private bool downloadingModels = false;

            /// <summary>
            /// The context goes to the UiEventSink base. The registration asks for every
            /// notification type in the SCHEMA class, and those events arrive in OnUiEvent.
            /// </summary>
            public ClientSideModelLoader(System.Threading.SynchronizationContext context) : base(context) 
            {
                CMS.Ui.Notification.NotificationMgmtSessionSingleton.Session.Register(this, NotificationClass.SCHEMA.ToString(), NotificationType.ALL);
            }

            /// <summary>
            /// Handles only events whose object is an IDataDrivenModel; any other object is ignored
            /// entirely. These changes go to DDMdlCache, not to this loader's own models list.
            /// </summary>
            public override void OnUiEvent(ObjectEventArgs e)
            {

                IDataDrivenModel model = e.EventObject as IDataDrivenModel;
                if (model != null)
                {
                    switch (e.EventType)
                    {
                        case NotificationType.CREATE:
                        case NotificationType.UPDATE:
                            {
                                // A create and an update take the same path, so a model the cache
                                // has never seen is simply added.
                                DDMdlCache.Instance.AddOrUpdateModel(model);
                            }
                            break;
                        case NotificationType.DELETE:
                            {
                                // Removal also passes the ID of the user named on the event.
                                DDMdlCache.Instance.RemoveModel(model, e.UserID);
                            }
                            break;
                    }

                    // Runs for every model event, including event types the switch does not
                    // handle, so general cached data is rebuilt after any schema change.
                    CacheManager.Instance.Reset();
                }
            }

            /// <summary>
            /// Loads the schema files found in the directory into XMLSchemaManager. It then takes
            /// the model list from a ServerSideModelLoader and copies the server's obsolete flags
            /// onto it.
            /// </summary>
            private void LoadModels(string directory)
            {
                XMLSchemaManager.Instance.Load(directory, false);
                XMLSchemaManager.ServerSideModelLoader loader = new XMLSchemaManager.ServerSideModelLoader();
                // This replaces the whole in-memory list, so any models added earlier through
                // Update are discarded.
                this.models = loader.Get();

                foreach( IDataDrivenModel dModel in this.models )
                {
                    // A model whose ID is absent from the server's map keeps the Obsolete value
                    // the loader gave it.
                    if( this.obsoletes.ContainsKey( dModel.ID ) )
                    {
                        dModel.Obsolete = this.obsoletes[ dModel.ID ];
                    }
                }
            }

            /// <summary>
            /// Makes sure models are loaded, then swaps in the given model. Any existing model with
            /// the same ID, compared ignoring case, is removed first, and the new one is appended.
            /// For example, with "Client" already present, an update for "CLIENT" removes the old
            /// entry and adds the new one at the end. Only the first match is removed.
            /// </summary>
            public void Update(IDataDrivenModel model)
            {
                Get();
                var q = from m in models where (string.Compare(model.ID, m.ID, true) == 0) select m;
                if (q != null && q.Count() > 0)
                {
                    models.Remove(q.First());
                }
                models.Add(model);

            }

            /// <summary>
            /// Returns the cached list when there is one. Otherwise it compares the server checksum
            /// list with checksum.txt: a match restores from the extracted folder, and a mismatch
            /// downloads and extracts the zip again. A failed restore falls through to a download.
            /// A failed download is logged and returns whatever models holds, which may be null.
            /// Only an exception outside these inner handlers returns null.
            /// </summary>
            public List<IDataDrivenModel> Get()
            {
                if (models != null)
                {
                    return models;
                }
                Stopwatch s = Stopwatch.StartNew();
                try
                {
                    CMSStatus.Instance.Text = "Loading Models...";
                    // The server sends one checksum value per schema part. After a successful
                    // download they are written one per line to checksum.txt, in this order.
                    List<long> checksum = DataDrivenModelMgmtSessionSingleton.Instance.Checksum;
                    obsoletes = DataDrivenModelMgmtSessionSingleton.Instance.Obsoletes;

                    // With cms.workarea.root set to C:\work, the paths are C:\work\schema.evolve,
                    // C:\work\schema.evolve\Schemas.unzipped and
                    // C:\work\schema.evolve\checksum.txt. When the setting is absent, the root is
                    // ".".
                    string schemaPath = String.Format("{0}\\schema.evolve", CMSConfigurationSettings.GetConfigString("cms.workarea.root", "."));
                    string schemaCsPath = System.IO.Path.Combine(schemaPath, "Schemas.unzipped");
                    string checkSum = string.Format("{0}\\checksum.txt", schemaPath);

                    // A download is skipped only when both folders exist and the stored list
                    // equals the server list value for value and in the same order.
                    bool needsDownload = true;
                    if (FileSystemLayer.DirectoryExists(schemaPath) && FileSystemLayer.DirectoryExists(schemaCsPath))
                    {
                        //update existing schema
                        try
                        {
                            // A missing file leaves this list empty. A line that does not parse is
                            // stored as 0, since TryParse resets its output on failure and
                            // overwrites the -1.
                            List<long> coldSum = new List<long>();
                            if (FileSystemLayer.FileExists(checkSum))
                            {
                                using (System.IO.StreamReader reader = new System.IO.StreamReader(checkSum))
                                {
                                    string line = reader.ReadLine();
                                    while (line != null)
                                    {
                                        long l = -1;
                                        long.TryParse(line, out l);
                                        coldSum.Add(l);
                                        line = reader.ReadLine();
                                    }
                                    reader.Close();
                                }
                            }
                            // Server [10, 20] against file [10, 20] means no download. File [10,
                            // 21] sets doUpdate at index 1. File [10] differs in count and keeps
                            // needsDownload true. An empty server list with no file also counts as
                            // a match.
                            if (checksum.Count == coldSum.Count)
                            {
                                bool doUpdate = false;
                                for (int i = 0; i < checksum.Count; i++)
                                {
                                    if (checksum[i] != coldSum[i])
                                    {
                                        doUpdate = true;
                                        break;
                                    }
                                }
                                needsDownload = doUpdate;
                            }
                        }
                        catch (Exception e)
                        {
                            // Any failure while reading the stored checksums is treated as out of
                            // date.
                            CMSLogger.Logger.Error(e);
                            needsDownload = true;
                        }
                    }
                    if (!needsDownload || downloadingModels)
                    {
                        try
                        {
                            //restore from schema.evolve\Schema.unzip
                            CMSStatus.Instance.Text = "Restoring Models...";
                            // If the restore throws, the error is logged and control falls through
                            // to the download below instead of returning.
                            this.LoadModels(schemaCsPath);
                            return models;
                        }
                        catch (Exception e)
                        {
                            CMSLogger.Logger.Error(e);
                        }
                    }
                    //downloaded schema zip
                    CMSStatus.Instance.Text = "Downloading Models...";
                    try
                    {
                        // Set before any files are removed, so a nested call to Get during the
                        // download restores instead of downloading again.
                        downloadingModels = true;
                        FileSystemLayer.GetOrCreateDirectory(schemaPath);
                        // The old checksum file and extracted folder are removed before the fetch.
                        // If anything fails partway, the next call finds no match and downloads
                        // again.
                        FileSystemLayer.DeleteIfExists(checkSum);
                        if (System.IO.Directory.Exists(schemaCsPath)) { System.IO.Directory.Delete(schemaCsPath, true); }
                        // The server reports where the zip lives. That value goes to
                        // FileTransferClient.Download together with the local Schemas.zip path.
                        string schemaZip = DataDrivenModelMgmtSessionSingleton.Instance.ZippedSchemaFile;
                        string fileName = System.IO.Path.Combine(schemaPath, "Schemas.zip");

                        FileSystemLayer.DeleteIfExists(fileName);
                        FileTransferClient client = new FileTransferClient();
                        client.Download(fileName, schemaZip, null);

                        FileSystemLayer.CreateDirectory(schemaCsPath);
                        // Extraction goes into the folder just created, which is empty because the
                        // old one was deleted above.
                        System.IO.Compression.ZipFile.ExtractToDirectory(fileName, schemaCsPath);
                        this.LoadModels(schemaCsPath);

                        //write schema checksum to disk
                        using (System.IO.StreamWriter writer = new System.IO.StreamWriter(checkSum, false))
                        {
                            foreach (long chk in checksum)
                            {
                                writer.WriteLine(chk);
                            }
                            writer.Close();
                        }
                    }
                    catch(Exception e)
                    {
                        // A download failure is only logged; the method still returns models,
                        // which is null if no load ever succeeded.
                        CMSLogger.Logger.Error(e);
                    }
                    finally
                    {
                        // Cleared on every path so a later Get can download again.
                        downloadingModels = false;
                    }

                    return models;
                }
                catch (Exception e)
                {
                    // The finally block below still runs after this null is returned.
                    CMSLogger.Logger.Error(e);
                    return null;
                }
                finally
                {
                    s.Stop();
                    CMSLogger.Logger.Info("ClientSideModelLoader in " + s.Elapsed);

                    if (models != null)
                    {
                        // Runs on every path through the try block and passes whatever list is
                        // current to EntityUtil.
                        EntityUtil.PopulateKnownModels(models);
                    }
                    CMSStatus.Instance.Text = "Models Loaded...";
                }
            }
        }

        #endregion

        #region "Private Fields"

        /// <summary>
        /// Each field caches the session behind one property and is null until that property is
        /// first read. Shutdown sets clientMgmtSession and notificationMgmtSession back to null, so
        /// their properties build new ones afterwards.
        /// </summary>
        private IDataDrivenClientMgmtSession clientMgmtSession = null;
        private ClientHistoryMgmtSession clientHistoryMgmtSession = null;
        private IParentCaseMgmtSession caseMgmtSession = null;
        private Hashtable caseMgmtSessions = null;
        private ContactCategoryMgmtSession contactCategoryMgmtSession = null;
        private ContactFolderMgmtSession contactFolderMgmtSession = null;
        private CMS.Business.Notification.INotificationSource notificationMgmtSession = null;
        private InternalEmailMgmtSession internalEmailMgmtSession = null;
        private DictationMgmtSession dictationMgmtSession = null;
        private DictationHistoryMgmtSession dictationHistoryMgmtSession = null;
        private IDocumentMgmtSession documentMgmtSession = null;
        private IDocumentFolderMgmtSession documentFolderMgmtSession = null;
        private DocumentPrefixMgmtSession documentPrefixMgmtSession = null;
        private IDocumentAuditMgmtSession documentAuditMgmtSession = null;
        private CaseHistoryMgmtSession caseHistoryMgmtSession = null;
        private WordTemplateMgmtSession wordTemplateMgmtSession = null;
        private IUndertakingMgmtSession undertakingMgmtSession = null;
        private IDataDrivenTimesheetMgmtSession timesheetMgmtSession = null;
        private BackupMgmtSession backupMgmtSession = null;
        private UserClientMgmtSession userClientMgmtSession = null;
        private UserCaseMgmtSession userCaseMgmtSession = null;
        private ClientCaseMgmtSession clientCaseMgmtSession = null;
        private DiaryEntryMgmtSession diaryEntryMgmtSession = null;
        private CallLogMgmtSession callLogMgmtSession = null;
        private ReminderMgmtSession reminderMgmtSession = null;
        private ScanMgmtSession scanMgmtSession = null;
        private IRelationshipMgmtSession relationshipMgmtSession = null;
        private IACLSecurityMgmtSession securityMgmtSession = null;
        private IDiarySyncMgmtSession diarySyncMgmtSession = null;
        private ISearchMgmtSession _searchMgmtSession = null;
        private IRemoteConfiguration _remoteConfigMgmtSession = null;
        private WorkflowFeatureSession _workflowMgmtSession = null;
        private IDiaryCalendarMgmtSession calendarMgmtSession = null;
        #endregion
        #region "Static Fields and Constructor"

        /// <summary>
        /// Built by the static initializer, which runs the constructor below once for the process.
        /// </summary>
        static BusinessAdapter instance = new BusinessAdapter();

        /// <summary>
        /// Installs the model loader, the document properties provider and the text replacement
        /// manager. The loader captures SynchronizationContext.Current of whichever thread
        /// initializes the type, and that value is null on a thread without one.
        /// </summary>
        private BusinessAdapter()
        {
            ModelLoaderFactory.Instance.Loader = new BusinessAdapter.ClientSideModelLoader(System.Threading.SynchronizationContext.Current);
            CMS.Ui.Doc.DocumentPropertiesDialog.Properties = new CMS.Ui.Forms.Document.DocumentDataDrivenProperties();
            TextReplacementUtil.Instance.TextReplacementManager = new CMS.Business.Tags.TextReplacementManager();
            caseMgmtSessions = new Hashtable();
        }

        #endregion

        #region "Static Properties"

        /// <summary>
        /// Always returns the one instance created by the static field.
        /// </summary>
        public static BusinessAdapter Instance
        {
            get
            {
                return instance;
            }
        }

        /// <summary>
        /// Resolves the user session and calls Ping on it once, then keeps the answer. The first
        /// successful call moves pingStatus from -1 to 1 to 0 and returns true, and every later
        /// call returns true without contacting the server. A null session or a thrown exception
        /// returns false and leaves 1, so every later call also returns false.
        /// </summary>
        public bool Ping
        {
            get
            {
                if( pingStatus == -1 )
                {
                    try
                    {
                        pingStatus = 1;
                        UserMgmtSession session = (UserMgmtSession)SessionResolver.Resolve( typeof(UserMgmtSession), "UserMgmtSession" );
                        if( session == null )
                            return false;
                        session.Ping();
                        pingStatus = 0;
                        return pingStatus == 0;
                    }
                    catch( Exception )
                    {
                        return false;
                    }
                }
                else
                {
                    return pingStatus == 0;
                }
            }
        }

        #endregion

        #region "Public Methods"

        /// <summary>
        /// After this call, Client creates a new session and Notification reads the singleton
        /// again. Any exception, including a failed cast when the notification session is not a
        /// NotificationSessionProxy, is logged; in that case the notification field keeps its
        /// value.
        /// </summary>
        public void Shutdown()
        {
            try
            {
                this.clientMgmtSession = null;
                if( this.notificationMgmtSession != null )
                {
                    ((NotificationSessionProxy)this.notificationMgmtSession).Shutdown();
                    this.notificationMgmtSession = null;
                }
            }
            catch( Exception e )
            {
                CMSLogger.Logger.Error( e );
            }
        }

        /// <summary>
        /// Passes straight through to SessionResolver; this class caches nothing for these calls.
        /// </summary>
        public object GetFeature(Type component, string uri)
        {
            return SessionResolver.Resolve(component, uri);
        }
        #endregion

        #region "Feature Session"

        /// <summary>
        /// No field is kept; the singleton's site session is read on each access.
        /// </summary>
        public IFileTransferMgmtSession FileTransfer
        {
            get
            {
                return FileTransferMgmtSessionSingleton.SiteSession;
            }
        }


        /// <summary>
        /// Uses the document proxy singleton instead of SessionResolver.
        /// </summary>
        public IDocumentMgmtSession Document
        {
            get
            {
                // The outer check skips the lock once the session exists. The inner check stops a
                // second thread that also saw null from building the session again. The same
                // pattern guards most properties below.
                if( this.documentMgmtSession == null )
                {
                    lock( this )
                    {
                        if( this.documentMgmtSession == null )
                        {
                            this.documentMgmtSession = CMS.Ui.Doc.DocumentMgmtSessionProxy.Instance;
                        }
                    }
                }
                return this.documentMgmtSession;
            }
        }

        /// <summary>
        /// Resolved under the name "DocumentFolderMgmtSession". A null result is not kept, so the
        /// next read tries again.
        /// </summary>
        public IDocumentFolderMgmtSession DocumentFolder
        {         
            get
            {
                if( this.documentFolderMgmtSession == null )
                {
                    lock( this )
                    {
                        if( this.documentFolderMgmtSession == null )
                        {
                            this.documentFolderMgmtSession = (IDocumentFolderMgmtSession)SessionResolver.Resolve( typeof(IDocumentFolderMgmtSession), "DocumentFolderMgmtSession" );
                        }
                    }
                }
                return this.documentFolderMgmtSession;
            }
        }

        /// <summary>
        /// The resolver name comes from DocumentAuditMgmtSessionName.NAME rather than a literal.
        /// </summary>
        public IDocumentAuditMgmtSession DocumentAudit
        {
            get
            {
                if (this.documentAuditMgmtSession == null)
                {
                    lock (this)
                    {
                        if (this.documentAuditMgmtSession == null)
                        {
                            this.documentAuditMgmtSession = (IDocumentAuditMgmtSession)SessionResolver.Resolve(typeof(IDocumentAuditMgmtSession), DocumentAuditMgmtSessionName.NAME);
                        }
                    }
                }
                return this.documentAuditMgmtSession;
            }
        }

        /// <summary>
        /// A null result from the resolver leaves the field null, and the next read resolves again.
        /// </summary>
        public CaseHistoryMgmtSession CaseHistory
        {
            get
            {
                if( this.caseHistoryMgmtSession == null )
                {
                    lock( this )
                    {
                        if( this.caseHistoryMgmtSession == null )
                        {
                            this.caseHistoryMgmtSession = (CaseHistoryMgmtSession)SessionResolver.Resolve( typeof(CaseHistoryMgmtSession), "CaseHistoryMgmtSession" );
                        }
                    }
                }
                return this.caseHistoryMgmtSession;
            }
        }

        /// <summary>
        /// Resolved once under "DocumentPrefixMgmtSession" and cached after that.
        /// </summary>
        public DocumentPrefixMgmtSession DocumentPrefix
        {
            get
            {
                if( this.documentPrefixMgmtSession == null )
                {
                    lock( this )
                    {
                        if( this.documentPrefixMgmtSession == null )
                        {
                            this.documentPrefixMgmtSession = (DocumentPrefixMgmtSession)SessionResolver.Resolve( typeof(DocumentPrefixMgmtSession), "DocumentPrefixMgmtSession" );
                        }
                    }
                }
                return this.documentPrefixMgmtSession;
            }
        }



        /// <summary>
        /// Resolved once under "UndertakingMgmtSession" and cached after that.
        /// </summary>
        public IUndertakingMgmtSession Undertaking
        {
            get
            {
                if( this.undertakingMgmtSession == null )
                {
                    lock( this )
                    {
                        if( this.undertakingMgmtSession == null )
                        {
                            this.undertakingMgmtSession = (IUndertakingMgmtSession)SessionResolver.Resolve( typeof(IUndertakingMgmtSession), "UndertakingMgmtSession" );
                        }
                    }
                }
                return this.undertakingMgmtSession;
            }
        }


        /// <summary>
        /// The resolver name "TimesheetDataDrivenMgmtSession" differs in word order from the
        /// property and field names.
        /// </summary>
        public IDataDrivenTimesheetMgmtSession Timesheet
        {
            get
            {
                if( this.timesheetMgmtSession == null )
                {
                    lock( this )
                    {
                        if( this.timesheetMgmtSession == null )
                        {
                            this.timesheetMgmtSession = (IDataDrivenTimesheetMgmtSession)SessionResolver.Resolve( typeof( IDataDrivenTimesheetMgmtSession ), "TimesheetDataDrivenMgmtSession" );
                        }
                    }
                }
                return this.timesheetMgmtSession;
            }
        }



        /// <summary>
        /// Resolved once under "BackupMgmtSession" and cached after that.
        /// </summary>
        public BackupMgmtSession Backup
        {
            get
            {
                if( this.backupMgmtSession == null )
                {
                    lock( this )
                    {
                        if( this.backupMgmtSession == null )
                        {
                            this.backupMgmtSession = (BackupMgmtSession)SessionResolver.Resolve( typeof(BackupMgmtSession), "BackupMgmtSession" );
                        }
                    }
                }
                return this.backupMgmtSession;
            }
        }

        /// <summary>
        /// Reads the user session singleton on each access; nothing is cached here.
        /// </summary>
        public IUserMgmtSession User
        {
            get
            {
                return UserMgmtSessionSingleton.Session;
            }
        }

        /// <summary>
        /// Resolved once under "InternalEmailMgmtSession" and cached after that.
        /// </summary>
        public InternalEmailMgmtSession InternalEmail
        {
            get
            {
                if( this.internalEmailMgmtSession == null )
                {
                    lock( this )
                    {
                        if( this.internalEmailMgmtSession == null )
                        {
                            this.internalEmailMgmtSession = (InternalEmailMgmtSession)SessionResolver.Resolve( typeof(InternalEmailMgmtSession), "InternalEmailMgmtSession" );
                        }
                    }
                }
                return this.internalEmailMgmtSession;
            }
        }

        /// <summary>
        /// Resolved once under "DictationMgmtSession" and cached after that.
        /// </summary>
        public DictationMgmtSession Dictation
        {
            get
            {
                if( this.dictationMgmtSession == null )
                {
                    lock( this )
                    {
                        if( this.dictationMgmtSession == null )
                        {
                            this.dictationMgmtSession = (DictationMgmtSession)SessionResolver.Resolve( typeof(DictationMgmtSession), "DictationMgmtSession" );
                        }
                    }
                }
                return this.dictationMgmtSession;
            }
        }

        /// <summary>
        /// Resolved once under "DictationHistoryMgmtSession" and cached after that.
        /// </summary>
        public DictationHistoryMgmtSession DictationHistory
        {
            get
            {
                if( this.dictationHistoryMgmtSession == null )
                {
                    lock( this )
                    {
                        if( this.dictationHistoryMgmtSession == null )
                        {
                            this.dictationHistoryMgmtSession = (DictationHistoryMgmtSession)SessionResolver.Resolve( typeof(DictationHistoryMgmtSession), "DictationHistoryMgmtSession" );
                        }
                    }
                }
                return this.dictationHistoryMgmtSession;
            }
        }

        /// <summary>
        /// The setting cms.client.proxy.on, true by default, chooses between a new
        /// ClientSessionProxy and the shared ClientMgmtSession.Session. Because Shutdown clears
        /// this field, the first read after Shutdown builds a fresh proxy.
        /// </summary>
        public IDataDrivenClientMgmtSession Client
        {
            get
            {
                if( this.clientMgmtSession == null )
                {
                    lock( this )
                    {
                        if( this.clientMgmtSession == null )
                        {                           
                            if( CMSConfigurationSettings.GetConfigBoolean( "cms.client.proxy.on", true ) )
                            {
                                this.clientMgmtSession = new ClientSessionProxy();
                            }
                            else
                            {
                                this.clientMgmtSession = ClientMgmtSession.Session;
                            }
                        }
                    }
                }
                return this.clientMgmtSession;
            }
        }

        /// <summary>
        /// Resolved once under "ClientCaseMgmtSession" and cached after that.
        /// </summary>
        public ClientCaseMgmtSession ClientCase
        {
            get
            {
                if( this.clientCaseMgmtSession == null )
                {
                    lock( this )
                    {
                        if( this.clientCaseMgmtSession == null )
                        {
                            this.clientCaseMgmtSession = (ClientCaseMgmtSession)SessionResolver.Resolve( typeof(ClientCaseMgmtSession), "ClientCaseMgmtSession" );
                        }
                    }
                }
                return this.clientCaseMgmtSession;
            }
        }

        /// <summary>
        /// Resolved once under "ClientHistoryMgmtSession" and cached after that.
        /// </summary>
        public ClientHistoryMgmtSession ClientHistory
        {
            get
            {
                if( this.clientHistoryMgmtSession == null )
                {
                    lock( this )
                    {
                        if( this.clientHistoryMgmtSession == null )
                        {
                            this.clientHistoryMgmtSession = (ClientHistoryMgmtSession)SessionResolver.Resolve( typeof(ClientHistoryMgmtSession), "ClientHistoryMgmtSession" );
                        }
                    }
                }
                return this.clientHistoryMgmtSession;
            }
        }

        /// <summary>
        /// Wraps the resolved case session in ParentCaseSessionProxy together with the current
        /// thread's SynchronizationContext at first read. The wrapper itself is never null, so it
        /// is cached even when the resolver returned null.
        /// </summary>
        public IParentCaseMgmtSession Case
        {
            get
            {
                if( this.caseMgmtSession == null )
                {
                    lock( this )
                    {
                        if( this.caseMgmtSession == null )
                        {
                            IParentCaseMgmtSession session = (IParentCaseMgmtSession)SessionResolver.Resolve( typeof(IParentCaseMgmtSession), "CaseMgmtSession" );
                            this.caseMgmtSession = new ParentCaseSessionProxy(session, System.Threading.SynchronizationContext.Current);
                        }
                    }
                }
                return this.caseMgmtSession;
            }
        }

        /// <summary>
        /// Resolved once under "ContactCategoryMgmtSession" and cached after that.
        /// </summary>
        public ContactCategoryMgmtSession ContactCategory
        {
            get
            {
                if( this.contactCategoryMgmtSession == null )
                {
                    lock( this )
                    {
                        if( this.contactCategoryMgmtSession == null )
                        {
                            this.contactCategoryMgmtSession = (ContactCategoryMgmtSession)SessionResolver.Resolve( typeof(ContactCategoryMgmtSession), "ContactCategoryMgmtSession" );
                        }
                    }
                }
                return this.contactCategoryMgmtSession;
            }
        }

        /// <summary>
        /// Resolved once under "ContactFolderMgmtSession" and cached after that.
        /// </summary>
        public ContactFolderMgmtSession ContactFolder
        {
            get
            {
                if( this.contactFolderMgmtSession == null )
                {
                    lock( this )
                    {
                        if( this.contactFolderMgmtSession == null )
                        {
                            this.contactFolderMgmtSession = (ContactFolderMgmtSession)SessionResolver.Resolve( typeof(ContactFolderMgmtSession), "ContactFolderMgmtSession" );
                        }
                    }
                }
                return this.contactFolderMgmtSession;
            }
        }

        /// <summary>
        /// Resolved once under "WordTemplateMgmtSession" and cached after that.
        /// </summary>
        public WordTemplateMgmtSession WordTemplate
        {
            get
            {
                if( this.wordTemplateMgmtSession == null )
                {
                    lock( this )
                    {
                        if( this.wordTemplateMgmtSession == null )
                        {
                            this.wordTemplateMgmtSession = (WordTemplateMgmtSession)SessionResolver.Resolve( typeof(WordTemplateMgmtSession), "WordTemplateMgmtSession" );
                        }
                    }
                }
                return this.wordTemplateMgmtSession;
            }
        }

        /// <summary>
        /// Resolved once under "UserClientMgmtSession" and cached after that.
        /// </summary>
        public UserClientMgmtSession UserClient
        {
            get
            {
                if( this.userClientMgmtSession == null )
                {
                    lock( this )
                    {
                        if( this.userClientMgmtSession == null )
                        {
                            this.userClientMgmtSession = (UserClientMgmtSession)SessionResolver.Resolve( typeof(UserClientMgmtSession), "UserClientMgmtSession" );
                        }
                    }
                }
                return this.userClientMgmtSession;
            }
        }

        /// <summary>
        /// Resolved once under "UserCaseMgmtSession" and cached after that.
        /// </summary>
        public UserCaseMgmtSession UserCase
        {
            get
            {
                if( this.userCaseMgmtSession == null )
                {
                    lock( this )
                    {
                        if( this.userCaseMgmtSession == null )
                        {
                            this.userCaseMgmtSession = (UserCaseMgmtSession)SessionResolver.Resolve( typeof(UserCaseMgmtSession), "UserCaseMgmtSession" );
                        }
                    }
                }
                return this.userCaseMgmtSession;
            }
        }

        /// <summary>
        /// Resolved once under "CallLogMgmtSession" and cached after that.
        /// </summary>
        public CallLogMgmtSession CallLog
        {
            get
            {
                if( this.callLogMgmtSession == null )
                {
                    lock( this )
                    {
                        if( this.callLogMgmtSession == null )
                        {
                            this.callLogMgmtSession = (CallLogMgmtSession)SessionResolver.Resolve( typeof(CallLogMgmtSession), "CallLogMgmtSession" );
                        }
                    }
                }
                return this.callLogMgmtSession;
            }
        }

        /// <summary>
        /// Resolved once under "ReminderMgmtSession" and cached after that.
        /// </summary>
        public ReminderMgmtSession Reminder
        {
            get
            {
                if( this.reminderMgmtSession == null )
                {
                    lock( this )
                    {
                        if( this.reminderMgmtSession == null )
                        {
                            this.reminderMgmtSession = (ReminderMgmtSession)SessionResolver.Resolve( typeof(ReminderMgmtSession), "ReminderMgmtSession" );
                        }
                    }
                }
                return this.reminderMgmtSession;
            }
        }

        /// <summary>
        /// The resolved session is wrapped in RelationshipMgmtSessionProxy, and the wrapper is what
        /// callers receive and what is cached.
        /// </summary>
        public IRelationshipMgmtSession Relationship
        {
            get
            {
                if( this.relationshipMgmtSession == null )
                {
                    lock( this )
                    {
                        if( this.relationshipMgmtSession == null )
                        {
                            IRelationshipMgmtSession session = (IRelationshipMgmtSession)SessionResolver.Resolve( typeof(IRelationshipMgmtSession), "RelationshipMgmtSession" );
                            this.relationshipMgmtSession = new CMS.Ui.Case.RelationshipMgmtSessionProxy( session );
                        }
                    }
                }
                return this.relationshipMgmtSession;
            }
        }

        /// <summary>
        /// Resolved once under "SearchMgmtSession" and cached after that.
        /// </summary>
        public ISearchMgmtSession Search
        {
            get
            {
                if( this._searchMgmtSession == null )
                {
                    lock( this )
                    {
                        if( this._searchMgmtSession == null )
                        {
                            this._searchMgmtSession = (ISearchMgmtSession)SessionResolver.Resolve( typeof( ISearchMgmtSession ), "SearchMgmtSession" );
                        }
                    }
                }
                return this._searchMgmtSession;
            }
        }

        /// <summary>
        /// The resolved ACL session is wrapped in ACLSecurityMgmtSessionProxy. As with Case, the
        /// wrapper is cached even if the resolver returned null.
        /// </summary>
        public IACLSecurityMgmtSession Security
        {
            get
            {
                if( this.securityMgmtSession == null )
                {
                    lock( this )
                    {
                        if( this.securityMgmtSession == null )
                        {
                            IACLSecurityMgmtSession session = (IACLSecurityMgmtSession)SessionResolver.Resolve( typeof(IACLSecurityMgmtSession), "ACLSecurityMgmtSession" );
                            this.securityMgmtSession = new ACLSecurityMgmtSessionProxy( session );
                        }
                    }
                }
                return this.securityMgmtSession;
            }
        }

        /// <summary>
        /// Resolved once under "DiaryEntryMgmtSession" and cached after that.
        /// </summary>
        public DiaryEntryMgmtSession DiaryEntry
        {
            get
            {
                if( this.diaryEntryMgmtSession == null )
                {
                    lock( this )
                    {
                        if( this.diaryEntryMgmtSession == null )
                        {
                            this.diaryEntryMgmtSession = (DiaryEntryMgmtSession)SessionResolver.Resolve( typeof(DiaryEntryMgmtSession), "DiaryEntryMgmtSession" );
                        }
                    }
                }
                return this.diaryEntryMgmtSession;
            }
        }

        /// <summary>
        /// Resolved once under "ScanMgmtSession" and cached after that.
        /// </summary>
        public ScanMgmtSession Scan
        {
            get
            {
                if( this.scanMgmtSession == null )
                {
                    lock( this )
                    {
                        if( this.scanMgmtSession == null )
                        {
                            this.scanMgmtSession = (ScanMgmtSession)SessionResolver.Resolve( typeof(ScanMgmtSession), "ScanMgmtSession" );
                        }
                    }
                }
                return this.scanMgmtSession;
            }
        }

        /// <summary>
        /// No lock is taken here. The field is refilled from the notification singleton whenever it
        /// is null, which includes the first read after Shutdown.
        /// </summary>
        public INotificationSource Notification
        {
            get
            {
                if( this.notificationMgmtSession == null )
                {
                    this.notificationMgmtSession = CMS.Ui.Notification.NotificationMgmtSessionSingleton.Session;
                }
                return this.notificationMgmtSession;
            }
        }

        /// <summary>
        /// Resolved once under "DiarySyncMgmtSession" and cached after that.
        /// </summary>
        public IDiarySyncMgmtSession DiarySync
        {
            get
            {
                if( this.diarySyncMgmtSession == null )
                {
                    lock( this )
                    {
                        if( this.diarySyncMgmtSession == null )
                        {
                            this.diarySyncMgmtSession = (IDiarySyncMgmtSession)SessionResolver.Resolve( typeof(IDiarySyncMgmtSession), "DiarySyncMgmtSession" );
                        }
                    }
                }
                return this.diarySyncMgmtSession;
            }
        }

        /// <summary>
        /// The lock has no inner null check. Two threads that both see null each resolve the
        /// session, and the later assignment wins.
        /// </summary>
        public IRemoteConfiguration RemoteConfiguration
        {
            get
            {
                if( this._remoteConfigMgmtSession == null )
                {
                    lock( this )
                    {
                        this._remoteConfigMgmtSession = (IRemoteConfiguration)SessionResolver.Resolve( typeof( IRemoteConfiguration ), ConfigurationMgmtSessionName.NAME );
                    }
                }
                return this._remoteConfigMgmtSession;
            }
        }

        /// <summary>
        /// Resolved once under "WorkflowFeatureSession" and cached after that.
        /// </summary>
        public WorkflowFeatureSession Workflow
        {
            get
            {
                if( this._workflowMgmtSession == null )
                {
                    lock( this )
                    {
                        if( this._workflowMgmtSession == null )
                        {
                            this._workflowMgmtSession = (WorkflowFeatureSession)SessionResolver.Resolve( typeof( WorkflowFeatureSession ), "WorkflowFeatureSession" );
                        }
                    }
                }
                return this._workflowMgmtSession;
            }
        }

        /// <summary>
        /// Uses the generic Resolve with no lock; the inner check repeats the outer one, so
        /// concurrent first reads may each resolve the session.
        /// </summary>
        public IDiaryCalendarMgmtSession Calendar
        {
            get
            {
                if( this.calendarMgmtSession == null )
                {
                    if( this.calendarMgmtSession == null )
                    {
                        this.calendarMgmtSession = SessionResolver.Resolve<IDiaryCalendarMgmtSession>("DiaryCalendarMgmtSession");
                    }
                }
                return this.calendarMgmtSession;
            }
        }


        #endregion
    }
}

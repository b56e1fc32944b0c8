/*
 * Exports a report to a compressed PDF and files it as a document under a matter, client or
 * supplier. It either imports a new document or checks in a new version of one found by unique id.
 * DistributeItem drives each filing: it picks the folder through GetFolderName, resolves the
 * matching document-management ids and files the PDF through FileDocument, and GetOrCreateFolder
 * walks or builds the folder path. The steps raise create notifications and an optional alert.
 * OnDocumentQuickFileRequest is an event-driven entry point that uses two static caches, shared by
 * every instance, to skip repeated requests for the same title and timestamp.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using LANBEREX.Infrastructure.Domain.Constants;
using LANBEREX.Infrastructure.Interface.EventArgs;
using LANBEREX.Infrastructure.Library.Configuration;
using LANBEREX.SmartClient.BusinessCore.Interface.BusinessEntities;
using LANBEREX.SmartClient.BusinessCore.Interface.Services;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Interface.Services;
using LANBEREX.WebService.ServiceContracts;
using CMS.EvlaLin.UI.Views.DistributionView;
using CMS.Business;
using CMS.Business.Doc;
using CMS.Business.Doc.Folder;
using CMS.Business.Doc.Transfer;
using CMS.Config;
using CMS.Ui.Doc.Controller;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;
using IxmeVex.Jalravel.Interface.Config;
using IxmeVex.Jalravel.Interface.Constants;
using IxmeVex.Jalravel.Interface.Services;
using CMS.Ui;
using CMS.Ui.Notification;
using CMS.Business.Notification;
using iManage.Jalravel.Interface.Consts;
using LANBEREX.SmartClient.Infrastructure.Module.Constants;
using CMS.Business.Domain;

namespace CMS.EvlaLin.UI.Services
{
    public class FileToDistributor : IDistributor, IFileToDistributor
    {
        /// <summary>
        /// Keyed by unique name. The constructor seeds the Client, Matter and Supplier contexts,
        /// RegisterItemType adds or overwrites entries, and GetRegisteredItems hands out this same
        /// live dictionary rather than a copy.
        /// </summary>
        private IDictionary<string, DistributableTypeInfo> ConfigReferenceMap;
        /// <summary>
        /// The last fallback in GetFolderName, used when neither the per-call config nor the global
        /// filing map gives a folder name.
        /// </summary>
        private const string DefaultFilingFolder = "Accounts";
        /// <summary>
        /// Static, so shared across all instances. It maps a title to the time it was first filed
        /// successfully, and entries older than ten minutes are pruned after each request that
        /// passes the argument checks.
        /// </summary>
        private static IDictionary<string, DateTime> fileRequestEventCache = new Dictionary<string, DateTime>();
        /// <summary>
        /// Static map from title to every timestamp argument already filed for it. The ten-minute
        /// pruning applies only to fileRequestEventCache, not to this map.
        /// </summary>
        private static IDictionary<string, List<DateTime>> fileRequestUpdatedOnCache = new Dictionary<string, List<DateTime>>();

        public FileToDistributor()
        {
            this.ConfigReferenceMap = new Dictionary<string, DistributableTypeInfo>();
            // Each seeded entry uses "Default" as its display name and false for the mapped flag.
            ConfigReferenceMap[DistributionItemContext.Client.ToString()] = new DistributableTypeInfo("Default", DistributionItemContext.Client.ToString(), DistributionItemContext.Client, false);
            ConfigReferenceMap[DistributionItemContext.Matter.ToString()] = new DistributableTypeInfo("Default", DistributionItemContext.Matter.ToString(), DistributionItemContext.Matter, false);
            ConfigReferenceMap[DistributionItemContext.Supplier.ToString()] = new DistributableTypeInfo("Default", DistributionItemContext.Supplier.ToString(), DistributionItemContext.Supplier, false);

        }

        public IDistributorConfigUI CreateConfigUI(WorkItem workItem, IDictionary<string, object> args)
        {
            // The view is created inside the given WorkItem's SmartParts collection, so its
            // lifetime follows that WorkItem.
            FileToDistributorConfigView view = workItem.SmartParts.AddNew<FileToDistributorConfigView>();
            view.InitView(args);
            return view;
        }

        public System.Windows.Forms.Control CreateInstructionUI(IDistributableItem item, WorkItem workItem)
        {
            // This channel has no instruction UI, so any caller asking for one gets
            // NotSupportedException.
            throw new NotSupportedException();
        }

        public bool IsStandard
        {
            get { return false; }
        }

        public string ChannelName
        {
            get { return "File"; }
        }
        public string QuickDistributionChannelName
        {
            get { return "Quick File"; }
        }
        public BarShortcut ShortcutKey
        {
            get { return new BarShortcut(Keys.F | Keys.Shift | Keys.Control); }
        }

        public SuperToolTipSetupArgs ToolTipArgs
        {
            get
            {
                SuperToolTipSetupArgs setupArgs = new SuperToolTipSetupArgs();
                // The {0} placeholders are left unformatted here.
                setupArgs.Title.Text = "Save {0} (Ctrl+Shift+F)";
                setupArgs.Contents.Text = "Save {0} to Document Explorer on the Matter";
                return setupArgs;
            }
        }

        public Bitmap Glyph
        {
            get { return Properties.Resources.FileDocument_16; }
        }

        public Bitmap LargeGlyph
        {
            get { return Properties.Resources.FileDocument_32; }
        }

        public bool CanDistribute(Type type)
        {
            // True for XtraReport and any subclass, which matches the cast DistributeItem makes on
            // the distributable.
            return typeof(XtraReport).IsAssignableFrom(type);
        }

        [EventSubscription("DocumentQuickFileRequested")]
        public void OnDocumentQuickFileRequest(object sender, EventArgs<DocumentQuickFileRequestEventArgs> e)
        {
            // Requests without a distributable, a title or a DateTime argument are ignored
            // entirely, including the cache pruning below.
            if (e.Data.DistributableItem.Distributable != null
                && e.Data.DistributableItem.DistributionArgs.ContainsKey(DistributionItemArgKey.DistributableTitle)
                && e.Data.DistributableItem.DistributionArgs.ContainsKey(DistributionItemArgKey.DateTime))
            {
                var filename = e.Data.DistributableItem.DistributionArgs[DistributionItemArgKey.DistributableTitle] as string;
                var timestamp = e.Data.DistributableItem.DistributionArgs[DistributionItemArgKey.DateTime] as DateTime?;
                // Files when the title is not in the event cache, or when it is cached but this
                // timestamp was never filed. Example: title "Invoice" with T1 is filed, and a
                // repeat with T1 is skipped. A request with T2 is filed and T2 is added to the
                // list. Once the title's entry is older than ten minutes it is pruned, so a later
                // request with T1 files again.
                if (!fileRequestEventCache.ContainsKey(filename) || (fileRequestEventCache.ContainsKey(filename) && fileRequestUpdatedOnCache.ContainsKey(filename) && !fileRequestUpdatedOnCache[filename].Contains(timestamp.Value)))
                {
                    // A failed result leaves both caches untouched, so the same request can be
                    // retried.
                    var result = this.DistributeItem(e.Data.DistributableItem, e.Data.Config);
                    if (result.Success)
                    {
                        if (!fileRequestEventCache.ContainsKey(filename))
                        {
                            // Set only on the first success and never refreshed, so the ten-minute
                            // window counts from the first filing of that title.
                            fileRequestEventCache[filename] = DateTime.Now;
                        }
                        if (fileRequestUpdatedOnCache.ContainsKey(filename))
                        {
                            fileRequestUpdatedOnCache[filename].Add(timestamp.Value);
                        }
                        else
                        {
                            fileRequestUpdatedOnCache[filename] = new List<DateTime> { timestamp.Value };
                        }
                    }
                }
                //clear cache.
                fileRequestEventCache = fileRequestEventCache.Where(i => i.Value > DateTime.Now.AddMinutes(-10)).ToDictionary(i => i.Key, i => i.Value);
            }
        }

        public ChannelDistributionResult DistributeItem(IDistributableItem distributable, IDistributorConfig config)
        {
            // When the configuration flag says the iManage login was cancelled, the user is warned
            // and nothing is exported or filed.
            if (CMSConfigurationSettings.GetConfigBoolean(iManageConfigurationKeys.IMANAGE_CANCELLED, false))
            {
                MessageBox.Show("This feature is not available whilst you are not logged into iManage.", DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return new ChannelDistributionResult(false, "Cannot file to selected grouping type");
            }

            // At least one of matter, client or entity id is required; otherwise the method
            // returns the same failure result without exporting.
            if (distributable.DistributionArgs.ContainsKey(DistributionItemArgKey.ClientID) ||
                distributable.DistributionArgs.ContainsKey(DistributionItemArgKey.MatterID) ||
                distributable.DistributionArgs.ContainsKey(DistributionItemArgKey.EntityID)) 
            {
                // A null config passes this cast and is handled by GetFolderName. A config of
                // another type makes the cast throw.
                FileToDistributorConfig tConfig = (FileToDistributorConfig)config;
                XtraReport toDist = (XtraReport)distributable.Distributable;
                // A null title still yields the name ".pdf".
                string fileName = distributable.DistributionArgs[DistributionItemArgKey.DistributableTitle]?.ToString() + ".pdf";
                distributable.DistributionArgs.TryGetValue(DistributionItemArgKey.UniqueId, out var uniqueIdObj);
                // A missing or non-string unique id becomes empty, which FileDocument treats as a
                // new import rather than an update.
                var uniqueId = uniqueIdObj is string ? (string)uniqueIdObj : string.Empty;

                // GetTempFileName creates an empty file with its own name. The PDF is written into
                // it, and the ".pdf" name travels separately as the display name.
                string tempFile = Path.GetTempFileName();
                toDist.ExportToPdf(tempFile, new PdfExportOptions() { Compressed = true });

                string displayName = fileName;
                string relativePath = this.GetFolderName(tConfig, distributable.DistributionArgs);

                IDocumentInfo doc = null;
                // Precedence is matter, then client, then entity. For a matter without a ClientID
                // argument, the client is looked up from the matter itself.
                if (distributable.DistributionArgs.ContainsKey(DistributionItemArgKey.MatterID))
                {
                    long matterId = long.Parse(distributable.DistributionArgs[DistributionItemArgKey.MatterID].ToString());
                    long clientId = distributable.DistributionArgs.ContainsKey(DistributionItemArgKey.ClientID)
                        ? long.Parse(distributable.DistributionArgs[DistributionItemArgKey.ClientID].ToString())
                        : this.GetClientIdForMatter(matterId);
                    doc = this.FileDocument(new FileInfo(tempFile), relativePath, displayName, matterId, clientId, uniqueId);
                }
                else if (distributable.DistributionArgs.ContainsKey(DistributionItemArgKey.ClientID))
                {
                    doc = this.FileDocument(new FileInfo(tempFile), relativePath, displayName, null, long.Parse(distributable.DistributionArgs[DistributionItemArgKey.ClientID].ToString()), uniqueId);
                }
                else if (distributable.DistributionArgs.ContainsKey(DistributionItemArgKey.EntityID))
                {
                    // The entity id goes into the client-id parameter; FileDocument tries it as a
                    // Client mapping first and then as an Entity mapping.
                    doc = this.FileDocument(new FileInfo(tempFile), relativePath, displayName, null, long.Parse(distributable.DistributionArgs[DistributionItemArgKey.EntityID].ToString()), uniqueId);
                }
                if (doc != null)
                {
                    // Lets other listeners learn about the created or updated document.
                    EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(NotificationClass.DOCUMENT, NotificationType.CREATE, doc));
                }

                // The temp file is removed once filing has returned.
                FileInfo file = new FileInfo(tempFile);
                if (file.Exists)
                {
                    file.Delete();
                }

                // Alert text example: "Filed document to folder 'Accounts' in Matter: <matter
                // display name>". For a supplier no name is looked up, so the text ends with
                // "Supplier: ".
                if (distributable.DistributionArgs.ContainsKey(DistributionItemArgKey.ShowNotification) &&
                    (bool)distributable.DistributionArgs[DistributionItemArgKey.ShowNotification])
                {
                    string context = string.Empty;
                    string ctxValue = string.Empty;
                    if (distributable.DistributionArgs.ContainsKey(DistributionItemArgKey.MatterID))
                    {
                        context = "Matter";
                        ctxValue = ModuleServices.GetMatterByID(long.Parse(distributable.DistributionArgs[DistributionItemArgKey.MatterID].ToString())).DisplayName;
                    }
                    else if (distributable.DistributionArgs.ContainsKey(DistributionItemArgKey.ClientID))
                    {
                        context = "Client";
                        ctxValue = ModuleServices.GetClientByID(long.Parse(distributable.DistributionArgs[DistributionItemArgKey.ClientID].ToString())).FullName;
                    }
                    else if (distributable.DistributionArgs.ContainsKey(DistributionItemArgKey.EntityID))
                    {
                        context = "Supplier";
                    }
                    AlertIssuedEventArgs args = new AlertIssuedEventArgs();
                    args.Caption = "Document Filed ";
                    var logText = "Filed document to folder '" + relativePath + "'";
                    if (distributable.DistributionArgs.ContainsKey(DistributionItemArgKey.MatterID) ||
                            distributable.DistributionArgs.ContainsKey(DistributionItemArgKey.ClientID) || distributable.DistributionArgs.ContainsKey(DistributionItemArgKey.EntityID))
                    {
                        logText = logText + " in " + context + ": " + ctxValue;
                    }
                    args.Text = logText;
                    // Falls back to the small glyph only when the large one is null.
                    args.Image = this.LargeGlyph ?? this.Glyph;
                    // Published with global scope so any subscriber to the alert topic receives
                    // it.
                    WorkItem.EventTopics[LANBEREX.SmartClient.Infrastructure.Interface.Constants.EventTopicNames.AlertIssued].Fire(this, args, null, PublicationScope.Global);
                }
                return new ChannelDistributionResult();
            }
            else
            {
                return new ChannelDistributionResult(false, "Cannot file to selected grouping type");
            }
        }

        private long GetClientIdForMatter(long matterId)
        {
            // The cast assumes the service returns a MatterDecorator for this id.
            var matter = (MatterDecorator)ModuleServices.GetMatterByID(matterId);
            return matter.ClientID;
        }

        /// <summary>
        /// Priority order: a non-blank per-call DirectoryName, trimmed; then the global filing map
        /// by item type, then by the Matter, Client and Supplier context keys, where empty values
        /// are skipped; finally "Accounts". Example: args hold MatterID and an item type absent
        /// from the map, and the map has "Matter" set to "Matters\Reports", so the result is
        /// "Matters\Reports".
        /// </summary>
        private string GetFolderName(FileToDistributorConfig tConfig, IDictionary<string, object> distributionArgs)
        {
            string folderName = DefaultFilingFolder;

            if (tConfig == null || string.IsNullOrEmpty(tConfig.DirectoryName.Trim()))
            {
                FilingConfig config;
                try
                {
                    // Any failure loading or unpacking the global config falls back to an empty
                    // FilingConfig, so filing continues with the default folder.
                    config = ConfigurationUtils.Unpack<FilingConfig>(ConfigurationService.GetConfig(ConfigScopeType.Global, "config://CMS.EvlaLin.UI.ConfigView/Filing", "Global", null).ConfigData);
                }
                catch
                {
                    config = new FilingConfig();
                }
                if (config.DirectoryMap != null)
                {
                    // The item-type argument is cast to string, and a mapping wins only if its
                    // value is non-empty.
                    if (distributionArgs.ContainsKey(DistributionItemArgKey.DistributableItemType) && config.DirectoryMap.ContainsKey(((string)distributionArgs[DistributionItemArgKey.DistributableItemType])) && !string.IsNullOrEmpty(config.DirectoryMap[(string)distributionArgs[DistributionItemArgKey.DistributableItemType]]))
                    {
                        folderName = config.DirectoryMap[(string)distributionArgs[DistributionItemArgKey.DistributableItemType]];
                    }
                    else if (distributionArgs.ContainsKey(DistributionItemArgKey.MatterID)
                        && config.DirectoryMap.ContainsKey(DistributionItemContext.Matter.ToString())
                        && !string.IsNullOrEmpty(config.DirectoryMap[DistributionItemContext.Matter.ToString()]))
                    {
                        folderName = config.DirectoryMap[DistributionItemContext.Matter.ToString()];
                    }
                    else if (distributionArgs.ContainsKey(DistributionItemArgKey.ClientID)
                        && config.DirectoryMap.ContainsKey(DistributionItemContext.Client.ToString())
                        && !string.IsNullOrEmpty(config.DirectoryMap[DistributionItemContext.Client.ToString()]))
                    {
                        folderName = config.DirectoryMap[DistributionItemContext.Client.ToString()];
                    }
                    else if (distributionArgs.ContainsKey(DistributionItemArgKey.EntityID)
                        && config.DirectoryMap.ContainsKey(DistributionItemContext.Supplier.ToString())
                        && !string.IsNullOrEmpty(config.DirectoryMap[DistributionItemContext.Supplier.ToString()]))
                    {
                        folderName = config.DirectoryMap[DistributionItemContext.Supplier.ToString()];
                    }
                }
            }
            else
            {
                folderName = tConfig.DirectoryName.Trim();
            }
            return folderName;
        }

        /// <summary>
        /// Resolves document-management ids, then imports a new document or checks in a new
        /// version. The document is filed under the matter's id when one exists, otherwise the
        /// client's. A client id with no Client or Entity mapping throws before any folder is
        /// touched.
        /// </summary>
        private IDocumentInfo FileDocument(FileInfo fileInfo, string relativePath, string displayName, long? MatterId, long ClientId, string uniqueId)
        {
            int? matterDmsId = null;
            if (MatterId != null)
            {
                matterDmsId = IntegrationService.GetJalravelID("Matter", MatterId.Value);
            }

            // The Client mapping is tried first, then the same number as an Entity, so a supplier
            // id also works here.
            int? clientDmsId = IntegrationService.GetJalravelID("Client", ClientId) ?? IntegrationService.GetJalravelID("Entity", ClientId);
            if (clientDmsId == null)
            {
                throw new Exception("Corresponding Client/Entity not found.");
            }

            int infoId = matterDmsId ?? clientDmsId ?? -1;

            // Only a GUID-shaped unique id takes the update path; an empty or malformed one
            // imports a new document.
            bool isUpdate = Guid.TryParse(uniqueId, out Guid matchingUniqueId);
            if (isUpdate)
            {
                var matchingDocument = DocumentMgmtSessionSingleton.MasterSession.GetDocumentByUniqueId(Guid.Parse(uniqueId));
                if (matchingDocument == null)
                {
                    // No document carries this id yet, so it is imported and passed the unique id,
                    // letting later requests with the same id update it.
                    var parentFolder = GetOrCreateFolder(relativePath, DocumentFolderMgmtSessionSingleton.Instance, infoId);
                    return DocumentController.Import(clientDmsId.Value, infoId, parentFolder.ID, displayName, fileInfo.FullName, -1, string.Empty, string.Empty, null, uniqueId);
                }
                // The checkout is taken under this machine's name. Without it the check-in cannot
                // proceed, so failure throws instead of creating a duplicate.
                var canCheckOut = DocumentMgmtSessionSingleton.MasterSession.Checkout(ref matchingDocument, Environment.MachineName);
                if (canCheckOut)
                {
                    IFileTransferContext upload = new FileTransferClient().Upload(fileInfo.FullName, null);
                    // The new version keeps the existing document's folder and name; relativePath
                    // and displayName are not applied on update.
                    DocumentMgmtSessionSingleton.MasterSession.Checkin(ref matchingDocument, upload, "Updated");
                }
                else
                {
                    throw new Exception("Document could not be checked out for update.");
                }
                return matchingDocument;
            }
            else
            {
                var parentFolder = GetOrCreateFolder(relativePath, DocumentFolderMgmtSessionSingleton.Instance, infoId);
                return DocumentController.Import(clientDmsId.Value, infoId, parentFolder.ID, displayName, fileInfo.FullName, null);
            }
        }

        /// <summary>
        /// Splits the path on backslashes and matches each level case-insensitively, starting from
        /// the root folders of infoId. Example "Accounts\Invoices": when Accounts exists, its
        /// subfolders are listed; if Invoices is missing it is created under Accounts. Returns the
        /// deepest folder.
        /// </summary>
        private static IFolderInfo GetOrCreateFolder(string dirName, IDocumentFolderMgmtSession archiveFolderMgmtSession, int infoId)
        {
            IFolderInfo parent = null;
            IFolderInfo folderInfo = null;
            string[] parts = dirName.Split('\\');
            IList<IFolderInfo> folderListing = archiveFolderMgmtSession.GetRootFolders(infoId);
            for (int i = 0; i < parts.Length; i++)
            {
                folderInfo = folderListing.FirstOrDefault(di => String.Compare(di.Name, parts[i], true) == 0);
                if (folderInfo == null)
                {
                    if (i == 0)
                    {
                        // The first level has no parent folder, so it is created as a root folder
                        // of infoId.
                        folderInfo = archiveFolderMgmtSession.CreateRootFolder(infoId, parts[i], false);
                    }
                    else
                    {
                        folderInfo = archiveFolderMgmtSession.CreateSubFolder(parent.ID, parts[i]);
                    }
                    if(folderInfo != null)
                    {
                        EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(NotificationClass.FOLDER, NotificationType.CREATE, folderInfo));
                    }
                    // A newly created folder has no children, so the listing is emptied and every
                    // remaining level is created rather than searched for.
                    folderListing = new List<IFolderInfo>();
                }
                else
                {
                    folderListing = archiveFolderMgmtSession.GetSubFolders(folderInfo.ID);
                }
                parent = folderInfo;
            }
            return folderInfo;
        }

        public bool CanDistribute(IDistributableItem item, IDictionary<string, object> args)
        {
            // Accepts every item; the real checks on ids happen in DistributeItem.
            return true;
        }

        private IIntegrationService IntegrationService
        {
            get
            {
                // Resolved from the module's WorkItem on every access rather than cached.
                return Module.WorkItem.Services.Get<IIntegrationService>();
            }
        }

        public void RegisterItemType(string displayName, string uniqueName, DistributionItemContext context, bool isMapped)
        {
            // Registering the same unique name again replaces the earlier entry.
            this.ConfigReferenceMap[uniqueName] = new DistributableTypeInfo(displayName, uniqueName, context, isMapped);
        }

        public IDictionary<string, DistributableTypeInfo> GetRegisteredItems()
        {
            return this.ConfigReferenceMap;
        }

        /// <summary>
        /// Injected by the CompositeUI container; GetFolderName reads the global filing config
        /// through it.
        /// </summary>
        [ServiceDependency]
        public IConfigurationService ConfigurationService
        {
            get;
            set;
        }

        public IBusinessCoreClientService ModuleServices
        {
            // Looked up from the injected WorkItem on each access, so it needs WorkItem to be set
            // first.
            get { return WorkItem.Services.Get<IBusinessCoreClientService>(); }
        }

        /// <summary>
        /// Also supplies the event topic used to publish the filing alert.
        /// </summary>
        [ServiceDependency]
        public WorkItem WorkItem
        {
            get;
            set;
        }

        /// <summary>
        /// No work is batched, so completing a run needs no action.
        /// </summary>
        public void Complete()
        {
        }

        /// <summary>
        /// Each item is filed immediately in DistributeItem, so starting a run needs no setup.
        /// </summary>
        public void Start(IDistributorConfig config)
        {
        }

        public IDistributorConfig CreateConfig(string data)
        {
            // The stored config string is the directory name itself, and SaveToString returns it
            // unchanged, so the two round-trip exactly.
            return new FileToDistributorConfig(data);
        }

        internal class FileToDistributorConfig : IDistributorConfig
        {

            public FileToDistributorConfig(string data)
            {
                this.DirectoryName = data;
            }

            public string DirectoryName
            {
                get;
                set;
            }

            public string SaveToString()
            {
                return DirectoryName;
            }

        }
    }

}

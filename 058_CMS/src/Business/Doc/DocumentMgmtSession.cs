using CMS.Business.Configuration;
using CMS.Business.DataDriven;
using CMS.Business.Doc.Audit;
using CMS.Business.Doc.Impl;
using CMS.Business.Doc.Transfer;
using CMS.Business.Exceptions;
using CMS.Business.FollowUp;
using CMS.Business.Notification;
using CMS.Business.Search;
using CMS.Business.Security.Shared;
using CMS.Business.User;
using CMS.Business.Util;
using CMS.Config;
using CMS.Data.Doc;
using CMS.Data.FollowUp;
using CMS.Data.User;
using CMS.Ui.DataDriven.Hooks;
using Newtonsoft.Json;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Web;
using System.Data;
using CMS.Data;
using CMS.Data.Workflow;
using CMS.Shared;
using CMS.Business.Doc;
using CMS.Business.Security;
using CMS.Business.Workflow;
using CMS.Business;
using System.Reflection;
using CMS.Business.Doc.Exceptions;
using CMS.Business.Doc.Folder;
using CMS.Business.Serialization;
using CMS.Cache;
using CMS.Security;
using System.Collections.Concurrent;
using System.Data.Common;
using System.Threading;
using System.Threading.Tasks;
using System.Xml.Serialization;
using CMS.Business.Feature;
using CMS.Business.Feature.Shared;
using CMS.Business.Userlist;
using CMS.Business.Plugin;
using log4net;
using System.Diagnostics;
using System.Transactions;
using CMS.Business.Archive;
using CMS.Business.DataDriven.Archive;

namespace CMS.Business.Doc
{
    using AccessType = CMS.Business.Security.Shared.CrudTypes;
    using Task = System.Threading.Tasks.Task;

    /// <summary>
    /// DocumentMgmtSession implementation
    /// Document MgmtSession.
    /// Represents an implementation of an IDocumentMgmtSession object.
    /// Session class that manages all the document information in the system.
    /// </summary>
    /// <remarks>
    /// The Document Session is used for all document related activites like
    /// checkin, checkout, creating versions, getting versions, ...
    /// </remarks>
    public partial class DocumentMgmtSession : AMgmtSession, IDeleteDocumentMgmtSession, IDocumentMgmtSession, IFollowUpMgmtSession, IActivityMgmtSession, IDocumentMgmtSessionContentIndexer, IConfigurableSession, IDocumentCache, ICustomDMS
    {
        #region Fields and start-up

        /// <summary>
        /// The server configuration key that holds the AES key of the web portal's document links.
        /// </summary>
        private const string webportalAeskey = "cms.webportal.aeskey";

        /// <summary>
        /// Hashed into the 16 bytes of the web portal links' initialisation vector.
        /// </summary>
        private const string aesIv = "cms.webportal.document.link";

        private int siteId = 0;
        private bool enableCaching = true;
        private readonly InfoCache idToDocDict = InfoCache.GetCache(typeof(IDocumentInfo));
        private readonly Dictionary<string, IFileIndexer> extIndexerDict = new Dictionary<string, IFileIndexer>();
        private List<string> contentExtensions = new List<string>();
        private List<IDocumentCustomPropertiesPlugin> customPropertiesPlugins = new List<IDocumentCustomPropertiesPlugin>();
        private IDocumentCopyNameGenerator copyNameGenerator = new WindowsDocumentCopyNameGenerator();
        private readonly Dictionary<int, string> docStatuses = new Dictionary<int, string>();
        private IRemoteConfiguration remoteConfigSession = null;
        private ISecurityMgmtSession securityMgmtSession = null;
        private CancellationTokenSource _tokenSource = null;
        private bool _purgeCompleted = false;

        public override string Name
        {
            get { return DocumentMgmtSessionName.NAME; }
        }

        /// <summary>
        /// Reads the settings, the file indexers by extension (lower case, with the dot: what the page count
        /// looks up, and the extensions whose content is indexed) and the custom property plugins; the
        /// document data tiers make their tables.
        /// </summary>
        public override bool ComponentStartupPhase1()
        {
            IDocumentDataTier dataTier = DocumentDataTierManager.Instance;
            DocumentAuditDataTier auditDataTier = DocumentAuditDataTier.Instance;
            siteId = CMSConfigurationSettings.GetConfigInt("cms.site.id", 0);
            ReloadConfiguration();

            foreach (IFileIndexer indexer in new PluginManager<IFileIndexer> { PluginType = typeof(IFileIndexer) }.GetPlugins())
            {
                foreach (string extension in indexer.SupportedExtensions)
                {
                    if (!extIndexerDict.ContainsKey(extension.ToLower()))
                    {
                        extIndexerDict.Add(extension.ToLower(), indexer);
                    }
                }
            }
            contentExtensions = new List<string>(extIndexerDict.Keys);
            customPropertiesPlugins = new PluginManager<IDocumentCustomPropertiesPlugin> { PluginType = typeof(IDocumentCustomPropertiesPlugin) }.GetPlugins();
            return true;
        }

        /// <summary>
        /// The configuration and security sessions are resolved once the server's sessions are registered.
        /// </summary>
        public override bool ComponentStartupPhase2()
        {
            remoteConfigSession = SessionResolver.Resolve<IRemoteConfiguration>(ConfigurationMgmtSessionName.NAME);
            securityMgmtSession = SessionResolver.Resolve<ISecurityMgmtSession>("SecurityMgmtSession");
            return true;
        }

        /// <summary>
        /// Reads the document cache setting and the copy name generator (a type named by
        /// cms.doc.copy.namegenerator, else the Windows style "Name - Copy (2)").
        /// </summary>
        public void ReloadConfiguration()
        {
            enableCaching = CMSConfigurationSettings.GetConfigBoolean("cms.cache.documents", true);
            string generator = CMSConfigurationSettings.GetConfigString(CMSDocumentServerLibraryConfigKeys.COPY_DOC_NAME_GENERATOR, string.Empty);
            copyNameGenerator = string.IsNullOrEmpty(generator) ? new WindowsDocumentCopyNameGenerator()
                : (IDocumentCopyNameGenerator)Activator.CreateInstance(Type.GetType(generator, true));
        }

        #endregion

        /// <summary>
        /// Checks in the specified document
        /// </summary>
        /// <param name="documentInfo">The document to checkin</param>
        /// <param name="ftContext">The file transfer context</param>
        /// <param name="comment">a comment for user notes (used in versioning)</param>
        /// <param name="reindex">if true, will reindex the document</param>
        /// <exception cref="NotAuthorizedException">if the user is not authorized</exception>
        /// <exception cref="CMSException">failed to check in document</exception>
        public void Checkin(ref IDocumentInfo documentInfo, IFileTransferContext ftContext, 
            String comment, bool reindex)
        {
            if (documentInfo == null || ftContext == null)
            {
                throw new ArgumentNullException();
            }
            UserLogonContext logonContext = UserLogonContextHelper.LogonContext;
            if (CMSLogger.Logger.IsDebugEnabled)
            {
                CMSLogger.Logger.Debug(String.Format("Checking in update to document [{0}] for user [{1}]",
                    documentInfo.ToString(), logonContext.UserId));
            }
            try
            {
                CheckFeaturePermissions(DocumentModel.ModelName, logonContext, new[] { "UPDATE" });
                CheckAclPermissions(DocumentModel.ModelName, documentInfo.AccessControlList, logonContext,
                    new[] { "UPDATE" });

                // We need to lock on the document to prevent a situation where 2 poeple click checkin at the same time.
                // Concurrency checks will eventually handle this situation, but we may get into a situation where 1 user 
                //  checking in before the other tries to commit a transaction, thus the checkin would succeed, but no physical
                //  file is uploaded (which is error prone).
                String lockKey = String.Intern(String.Format("{0}:{1}", DocumentModel.ID, documentInfo.ID));
                int versionId;
                IUserInfo userInfo;
                lock (lockKey)
                {
                    IDocumentInfo documentOld = GetDocument(documentInfo.ID);
                    if (documentOld == null || documentOld.Owner == InfoBase.INVALID_ID ||
                        documentOld.Owner != documentInfo.Owner)
                    {
                        String message = String.Format("Cannot checkin the document [{0}] as it is not checked out by you({1}).",
                            documentInfo.ID, logonContext.UserId);
                        CMSLogger.Logger.Warn(message);
                        throw new CMSException(message);
                    }

                //File location
                String uniqueName = ftContext.UniqueName;

                if (documentInfo.MasterSite == siteId && !FileSystemLayer.FileExists(uniqueName))
                {
                    String message = String.Format("Cannot import document as transfered file [{0}] was not found.", uniqueName);
                    CMSLogger.Logger.Error(message);
                    throw new CMSException(message);
                }

                // check the tags
                if (CMSConfigurationSettings.GetConfigBoolean("cms.document.refresh.tags", true))
                {
                    this.SetDocumentTags(documentInfo, logonContext.UserId, uniqueName);
                }

                if (CMSConfigurationSettings.GetConfigBoolean(
                        "cms.document.checkpagecount", true))
                {
                    documentInfo.PageCount = GetPageCount(uniqueName, documentInfo.Name);
                }

                // conditionally keep lastmodified and createdtimestamp
                if (CMSConfigurationSettings.GetConfigBoolean(
                    "cms.document.keep.dates", true))
                {
                    documentInfo.Modified = DateTimeUtil.CurrentUtcTime;
                }

                userInfo = UserDataSession.Instance.FindByPrimaryKey(logonContext.UserId);
                if (userInfo == null)
                {
                    CMSLogger.Logger.ErrorFormat("Checkin:Failed to get user for id {0}",logonContext.UserId);
                    return;
                }

                //allow hook to read and modify post update data
                if (!DDHooksHelper.RunPreUpdateHooks(documentInfo, userInfo, typeof(IDDServerCrudHook)))
                {
                    CMSLogger.Logger.Warn($"Checkin: pre update hook for {documentInfo.ID}");
                }

                // perform the checkin
                documentInfo.Version = documentInfo.Version + 1;
                documentInfo.Owner = -1;
                documentInfo.OwnerMachine = String.Empty;
                documentInfo.LastModifiedBy = logonContext.UserId;

                //Upload document into document archive
                DocumentArchiveAccessManager.Instance.Upload(documentInfo, SiteId, uniqueName, false);

                versionId = DocumentDataTierManager.Instance.Checkin(documentInfo);
                }

                //allow hook to post process new document in the db after all attachment work and db updates are done
                if (!DDHooksHelper.RunPostUpdateHooks(documentInfo, userInfo, typeof(IDDServerCrudHook)))
                {
                    CMSLogger.Logger.Warn($"Checkin: pre update hook for {documentInfo.ID}");
                }

                // Check to see if the documentCache is enabled.  If so, requery
                //  for the doc, and get the document from the cache.  this ensures
                //  the documentInfo passed back is the same instance in the cache.
                //  If we don't do this, the cache can be out-of-date until the user
                //  closes the document window.
                if (enableCaching)
                {
                    idToDocDict[documentInfo.ID] = documentInfo;
                }

                DocumentPreviewManager.Instance.Delete(documentInfo);

                NotificationMgmtSessionSingleton.Session.Fire
                (
                    new ObjectEventArgs(NotificationClass.DOCUMENT, NotificationType.UPDATE, documentInfo, logonContext.UserId)
                );

                if (reindex)
                {
                    // add document meta information to index [name, custom fields, etc]
                    if (!AddWorkFlowDocumentCheckAsynchAddToIndexQueue(documentInfo, NotificationType.UPDATE))
                        CMSIndexQueueUtility.Instance.AddToIndexQueue(
                            documentInfo.ID,
                            "oe.doc",
                            documentInfo.Name,
                            NotificationType.UPDATE.ToString(),
                            documentInfo);

                    // a new document version is uploaded, add document content to index
                    if (documentInfo.MasterSite == siteId && contentExtensions.Contains(
                        FileSystemLayer.GetExtension(documentInfo.Name),
                        StringComparer.OrdinalIgnoreCase))
                        if (!AddWorkFlowDocumentCheckAsynchAddToIndexQueue(documentInfo, NotificationType.UPDATE))
                            CMSIndexQueueUtility.Instance.AddToIndexQueue(
                                documentInfo.ID,
                                "oe.doccontent",
                                documentInfo.Name,
                                NotificationType.UPDATE.ToString(),
                                documentInfo);
                }

                // create the audit trail
                DocumentHistoryInfo historyInfo = new DocumentHistoryInfo
                {
                    DocumentId = documentInfo.ID,
                    UserId = logonContext.UserId,
                    Timestamp = documentInfo.Modified,
                    Action = DocumentHistoryInfo.Operations.CHECKEDIN,
                    Version = documentInfo.VersionTag,
                    Comment = comment,
                    VersionId = versionId
                };
                DocumentAuditDataTier.Instance.Create(historyInfo);

                //Rename any shortcuts pointing to this document
                if (!(documentInfo is IDocumentShortcutInfo))
                    AutoRenameShortcuts(documentInfo.ID, documentInfo.Name, logonContext.UserId);
            }
            catch (NotAuthorizedException)
            {
                throw;
            }
            catch (RetrieveException retrieveException)
            {
                throw retrieveException;
            }
            catch (Exception e)
            {
                String message = "Failed to check in document";
                CMSLogger.Logger.Error(message, e);
                throw new CMSException(message);
            }
        }

        /// <summary>
        /// Retrieves the lightweight document descriptor
        /// </summary>
        /// <param name="docId">the document for descriptor</param>
        /// <exception cref="CMS.Business.Exceptions.DeleteException">if there is an error in the datastore
        ///  call</exception>
        /// <returns>A document descriptor</returns>
        public IDocumentInfoDescriptor GetDocumentDescriptor(int docId)
        {
            if (docId == -1)
            {
                throw new ArgumentNullException();
            }
            try
            {
                UserLogonContext context = UserLogonContextHelper.LogonContext;
                CheckFeaturePermissions(DocumentModel.ModelName, context, new[] { "READ" });

                if (idToDocDict.Contains(docId))
                {
                    IDocumentInfoDescriptor doc = new DocumentInfoDescriptor(idToDocDict[docId] as IDocumentInfo);
                    CheckAclPermissions(DocumentModel.ModelName, doc.AccessControlList, context, new[] { "READ" });
                    return doc;
                }

                List<int> docIdList = new List<int>();
                docIdList.Add(docId);
                //this is used internally to store documents in cache names, so we want documents in recycle bin as well
                List<IDocumentInfo> documents = DocumentDataTierManager.Instance.Get(docIdList, false, null);
                if (documents == null || documents.Count == 0)
                {
                    if (CMSLogger.Logger.IsWarnEnabled)
                    {
                        CMSLogger.Logger.Warn(String.Format("Failed to lookup document for id {0}", docId));
                    }

                    return null;
                }

                IDocumentInfo doc2 = documents[0];
                CheckAclPermissions(DocumentModel.ModelName, doc2.AccessControlList, context, new[] { "READ" });

                if (enableCaching)
                {
                    idToDocDict[doc2.ID] = doc2;
                }

                return new DocumentInfoDescriptor(doc2);
            }
            catch (NotAuthorizedException)
            {
                throw;
            }
            catch (Exception e)
            {
                String message = String.Format("Failed to get document descriptor [{0}]", docId);
                CMSLogger.Logger.Error(message, e);
                throw new DeleteException(message);
            }
        }

        /// <summary>
        /// Retrieve a specified IDocument
        /// </summary>
        /// <param name="documentId">The id of the desired IDocumentInfo.</param>
        /// <returns> a IDocumentInfo containing the retrieved fields or null if not found</returns>
        /// <exception cref="ArgumentNullException">if the documentId is null</exception>
        /// <exception cref="NotAuthorizedException">if the user is not authorized to perform this operation</exception>
        public IDocumentInfo GetDocument(int documentId)
        {
            return GetDocument(documentId, null);
        }

        /// <summary>
        /// Retrieve a specified IDocument
        /// </summary>
        /// <param name="documentId">The id of the desired IDocumentInfo.</param>
        /// <param name="attributes">List of attributes to reterieve, leave null for all attributes</param>
        /// <returns> a IDocumentInfo containing the retrieved fields or null if not found</returns>
        /// <exception cref="ArgumentNullException">if the documentId is null</exception>
        /// <exception cref="NotAuthorizedException">if the user is not authorized to perform this operation</exception>
        public IDocumentInfo GetDocument(int documentId, List<string> attributes)
        {
            return GetDocument(documentId, false, attributes);
        }

        /// <summary>
        /// Get ids of all client portal visible documents
        /// </summary>
        /// <returns>A list of documents ids</returns>
        public List<int> GetSharedDocumentIds()
        {
            List<int> idList = new List<int>();

            try
            {
                using (SqlConnection con = ConnectionManager.NewConnection)
                using (SqlCommand command = new SqlCommand(null, con))
                {
                    command.CommandText = "select [id] from [document] where [clientportalvisible]=1";

                    command.Connection.Open();
                    using (SqlDataReader reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            idList.Add((int)reader["id"]);
                        }

                        reader.Close();
                    }

                    command.Connection.Close();
                }
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
            }

            return idList;
        }

        /// <summary>
        /// Clears the document out of the cache
        /// </summary>
        /// <param name="documentId">the document id whose cache should be cleared</param>
        public void ClearDocumentCache(int documentId)
        {
            if (enableCaching)
            {
                idToDocDict.Remove(documentId);
            }
        }

        public bool CheckOutWithPath(IDocumentInfo documentInfo, string path)
        {
            return DocumentDataTierManager.Instance.CheckOutWithPath(documentInfo, path);
        }

        public bool CanCheckOut(IDocumentInfo documentInfo, ref string message)
        {
            return DocumentDataTierManager.Instance.CanCheckOut(documentInfo, ref message);
        }

        /// <summary>
        /// Retrieve a specified IDocument
        /// </summary>
        /// <param name="documentId">The id of the desired IDocumentInfo.</param>
        /// <param name="includeDeleted">Include the document if it is deleted</param>
        /// <param name="attributes">List of attributes to reterieve, leave null for all attributes</param>
        /// <returns> a IDocumentInfo containing the retrieved fields or null if not found</returns>
        /// <exception cref="ArgumentNullException">if the documentId is null</exception>
        /// <exception cref="NotAuthorizedException">if the user is not authorized to perform this operation</exception>
        public IDocumentInfo GetDocument(int documentId, bool includeDeleted,
            List<string> attributes)
        {
            if (documentId == -1)
            {
                throw new ArgumentNullException();
            }
            UserLogonContext context = UserLogonContextHelper.LogonContext;
            CheckFeaturePermissions(DocumentModel.ModelName, context, new[] { "READ" });
            try
            {
                // Check to see if we're using the cache, and it contains an object 
                //  wit hthe key
                if (idToDocDict.Contains(documentId))
                {
                    IDocumentInfo doc = idToDocDict[documentId] as IDocumentInfo;
                    //Different acl permission for shortcut doc and doc
                    string modelName = doc is IDocumentShortcutInfo ? ShortcutModel.ModelName : DocumentModel.ModelName;
                    CheckAclPermissions(modelName, doc.AccessControlList, context, new[] { "READ" });
                    return doc;
                }

                List<int> docIdList = new List<int>();
                docIdList.Add(documentId);
                //this is used internally to store documents in cache names, so we want documents in recycle bin as well
                List<IDocumentInfo> documents = DocumentDataTierManager.Instance.Get(docIdList,
                    includeDeleted, attributes);
                if (documents == null || documents.Count == 0)
                {
                    if (CMSLogger.Logger.IsWarnEnabled)
                    {
                        CMSLogger.Logger.Warn(String.Format("Failed to lookup document for id {0}",
                            documentId));
                    }
                    return null;
                }
                IDocumentInfo doc2 = documents[0];
                //Different acl permission for shortcut doc and doc
                string modelName2 = doc2 is IDocumentShortcutInfo ? ShortcutModel.ModelName : DocumentModel.ModelName;
                CheckAclPermissions(modelName2, doc2.AccessControlList, context, new[] { "READ" });

                if (!includeDeleted)
                {
                    // Check to see if the documentCache is enabled.  If so, requery
                    //  for the doc, and get the document from the cache.  this ensures
                    //  the documentInfo passed back is the same instance in the cache.
                    //  If we don't do this, the cache can be out-of-date until the user
                    //  closes the document window.
                    if (enableCaching)
                    {
                        idToDocDict[doc2.ID] = doc2;
                    }
                }

                // get parent document id and add to document info object
                doc2.ParentDocumentId = DocumentDataTierManager.Instance.GetParentDocumentId(documentId);

                return doc2;
            }
            catch (NotAuthorizedException)
            {
                throw;
            }
            catch (Exception e)
            {
                String message = String.Format("Failed to get document [{0}]", documentId);
                CMSLogger.Logger.Error(message, e);
                throw new RetrieveException(message);
            }
        }

        /// <summary>
        /// Retrieve a list of specific documents
        /// </summary>
        /// <param name="documentIds">The ids of the desired documents</param>
        /// <returns> a list of DocumentInfo containing the retrieved fields</returns>
        /// <exception cref="ArgumentNullException">if the documentId list is null</exception>
        /// <exception cref="NotAuthorizedException">if the user is not authorized to perform this operation</exception>
        public List<IDocumentInfo> GetDocuments(List<int> documentIds)
        {
            return GetDocuments(documentIds, null);
        }

        /// <summary>
        /// Retrieve a list of specific documents
        /// </summary>
        /// <param name="documentIds">The ids of the desired documents</param>
        /// <param name="attributes">List of attributes to reterieve, leave null for all attributes</param>
        /// <returns> a list of DocumentInfo containing the retrieved fields</returns>
        /// <exception cref="ArgumentNullException">if the documentId list is null</exception>
        /// <exception cref="NotAuthorizedException">if the user is not authorized to perform this operation</exception>
        public List<IDocumentInfo> GetDocuments(List<int> documentIds,
            List<string> attributes)
        {
            if (documentIds.Count == 0)
            {
                return new List<IDocumentInfo>();
            }

            try
            {
                UserLogonContext context = UserLogonContextHelper.LogonContext;
                CheckFeaturePermissions(DocumentModel.ModelName, context, new[] { "READ" });
                return GetAllowedDocuments(DocumentDataTierManager.Instance.Get(documentIds, false,
                    attributes), context,
                    new[] { "READ" });
            }
            catch (NotAuthorizedException)
            {
                throw;
            }
            catch (Exception e)
            {
                String message = "Failed to get documents";
                CMSLogger.Logger.Error(message, e);
                throw new CMSException(message);
            }
        }

        /// <summary>
        /// Retrieve a list of documents checked out by the specified user
        /// </summary>
        /// <param name="userId">The id of the user</param>
        /// <returns> a list of IDocumentInfo containing the retrieved fields</returns>
        /// <exception cref="ArgumentNullException">if the user 'userId is null</exception>
        /// <exception cref="NotAuthorizedException">if the user is not authorized to perform this operation</exception>
        public List<IDocumentInfo> GetDocumentsByUser(int userId)
        {
            if (userId == -1)
            {
                throw new ArgumentNullException();
            }
            try
            {
                UserLogonContext context = UserLogonContextHelper.LogonContext;
                CheckFeaturePermissions(DocumentModel.ModelName, context, new[] { "READ" });
                List<IDocumentInfo> documents = DocumentDataTierManager.Instance.GetDocumentsByUser(userId);
                return GetAllowedDocuments(documents, context, new[] { "READ" });
            }
            catch (NotAuthorizedException)
            {
                throw;
            }
            catch (Exception e)
            {
                String message = "Failed to get documents for user-" + userId.ToString();
                CMSLogger.Logger.Error(message, e);
                throw new CMSException(message);
            }
        }

        /// <summary>
        /// Retrieve a list of documents checked out by the specified user for a dd model
        /// </summary>
        /// <param name="userId">The id of the user</param>
        /// <param name="infoId">The infoId</param>
        /// <returns> a list of IDocumentInfo containing the retrieved fields</returns>
        /// <exception cref="ArgumentNullException">if the user 'userId is null</exception>
        /// <exception cref="NotAuthorizedException">if the user is not authorized to perform this operation</exception>
        public List<IDocumentInfo> GetDocumentsByUser(int userId, int infoId)
        {
            if (userId == -1)
            {
                throw new ArgumentNullException();
            }
            try
            {
                UserLogonContext context = UserLogonContextHelper.LogonContext;
                CheckFeaturePermissions(DocumentModel.ModelName, context, new[] { "READ" });
                List<IDocumentInfo> documents = DocumentDataTierManager.Instance.GetDocumentsByUser(userId, infoId);
                return GetAllowedDocuments(documents, context, new[] { "READ" });
            }
            catch (NotAuthorizedException)
            {
                throw;
            }
            catch (Exception e)
            {
                String message = "Failed to get documents for user-" + userId.ToString();
                CMSLogger.Logger.Error(message, e);
                throw new CMSException(message);
            }
        }
        /// <summary>
        /// Retrieve a list of sum and count of live documents attached to a list of case Ids
        /// </summary>
        /// <param name="caseIds">List of case Ids</param>
        /// <returns> a list of Tuple Integer ID, Integer Count and Long SUM</returns>
        /// <exception cref="ArgumentNullException">if the caseIds is null</exception>
        /// <exception cref="NotAuthorizedException">if the user is not authorized to perform this operation</exception>
        public List<Tuple<int, int, long>> GetCaseDocumentCountAndSize(List<int> caseIds)
        {
            if (caseIds == null)
                throw new ArgumentNullException();

            List<Tuple<int, int, long>> docCountAndSizeList = new List<Tuple<int, int, long>>();

            try
            {
                foreach (int caseId in caseIds)
                {
                    var docCountAndSize = DocumentDataTierManager.Instance.GetCaseDocumentCountAndSize(caseId);
                    docCountAndSizeList.Add(new Tuple<int, int, long>(caseId, docCountAndSize.Key, docCountAndSize.Value));
                }

                return docCountAndSizeList;
            }
            catch (NotAuthorizedException)
            {
                throw;
            }
            catch (Exception ex)
            {
                String message = "Failed getting document count and size for cases";
                CMSLogger.Logger.Error(message, ex);
                throw new CMSException(message);
            }
        }
        /// <summary>
        /// Retrieve a list of documents given a status
        /// </summary>
        /// <param name="status">the document's status</param>
        /// <returns> a list of DocumentInfo containing the retrieved fields</returns>
        /// <exception cref="NotAuthorizedException">if the user is not authorized to perform this operation</exception>
        public List<IDocumentInfo> GetDocumentsByStatus(int status)
        {
            try
            {
                UserLogonContext context = UserLogonContextHelper.LogonContext;
                CheckFeaturePermissions(DocumentModel.ModelName, context, new[] { "READ" });
                List<IDocumentInfo> documents = DocumentDataTierManager.Instance.GetDocumentsByStatus(status);
                return GetAllowedDocuments(documents, context, new[] { "READ" });
            }
            catch (NotAuthorizedException)
            {
                throw;
            }
            catch (Exception e)
            {
                String message = "Failed to get documents by status-" + status.ToString();
                CMSLogger.Logger.Error(message, e);
                throw new CMSException(message);
            }
        }

        /// <summary>
        /// Retrieves a list of documents whose _ownersite matches the given site id
        /// </summary>
        /// <param name="ownerSiteId">The site id</param>
        /// <returns> a list of DocumentInfo containing the retrieved fields</returns>
        /// <exception cref="NotAuthorizedException">if the user is not authorized to perform this operation</exception>
        public List<IDocumentInfo> GetDocumentsFromOwnerSite(int ownerSiteId)
        {
            try
            {
                UserLogonContext context = UserLogonContextHelper.LogonContext;
                CheckFeaturePermissions(DocumentModel.ModelName, context, new[] { "READ" });
                List<IDocumentInfo> documents = DocumentDataTierManager.Instance.GetDocumentsFromOwnerSite(ownerSiteId);
                return GetAllowedDocuments(documents, context, new[] { "READ" });
            }
            catch (NotAuthorizedException)
            {
                throw;
            }
            catch (Exception e)
            {
                String message = "Failed to get documents from owner site-" + ownerSiteId.ToString();
                CMSLogger.Logger.Error(message, e);
                throw new CMSException(message);
            }
        }

        /// <summary>
        /// Retrieves a list of documents whose _mastersite matches the given site id
        /// </summary>
        /// <param name="masterSiteId">The site id</param>
        /// <returns> a list of DocumentInfo containing the retrieved fields</returns>
        /// <exception cref="NotAuthorizedException">if the user is not authorized to perform this operation</exception>
        public List<IDocumentInfo> GetDocumentsFromMasterSite(int masterSiteId)
        {
            try
            {
                UserLogonContext context = UserLogonContextHelper.LogonContext;
                CheckFeaturePermissions(DocumentModel.ModelName, context, new[] { "READ" });
                List<IDocumentInfo> documents = DocumentDataTierManager.Instance.
                    GetDocumentsFromMasterSite(masterSiteId);
                return GetAllowedDocuments(documents, context, new[] { "READ" });
            }
            catch (NotAuthorizedException)
            {
                throw;
            }
            catch (Exception e)
            {
                String message = "Failed to get documents by master site-" + masterSiteId.ToString();
                CMSLogger.Logger.Error(message, e);
                throw new CMSException(message);
            }
        }


        /// <summary>
        /// Populate a List of Shorcut Documents from the SQL bit record
        /// </summary>
        /// <param name="reader">SQLDataReader object to read latent docs to populate the list of shortcut documents</param>
        /// <returns>List of shortcut documents</returns>
        public List<IDocumentInfo> GetShortcutDocuments(SqlDataReader reader)
        {
            var linkedDocs = new List<IDocumentInfo>();
            if (reader != null)
            {
                try
                {
                    linkedDocs = DataDrivenEntityPersistence.Instance.GetShortcutDocuments(reader);
                    DocumentDataTierManager.Instance.GetShortcutDocuments(reader);
                }
                catch (Exception ex)
                {
                    CMSLogger.Logger.Error("Failed to get the Shorcut Documents from DOCUMENTS_SHORTCUTS_VIEW.", ex);
                }
            }
            return linkedDocs;
        }

        /// <summary>
        /// Method to retrive physically stored versions of a specified document 
        /// </summary>
        /// <param name="documentId">The id of the desired IDocument</param>
        /// <returns>a list of IDocumentVersionInfo containing the retrieved fields</returns>
        /// <exception cref="ArgumentNullException">if the documentId is null</exception>
        /// <exception cref="NotAuthorizedException">if the user is not authorized to perform this operation</exception>
        public List<IDocumentVersionInfo> GetDocumentVersions(int documentId)
        {
            if (documentId == -1)
            {
                throw new ArgumentNullException();
            }
            try
            {
                UserLogonContext context = UserLogonContextHelper.LogonContext;
                CheckFeaturePermissions(DocumentModel.ModelName, context, new[] { "READ" });
                IDocumentInfo docInfo = GetDocument(documentId, true, null);
                if (docInfo == null)
                {
                    throw new CMSException("Failed to lookup document with id=" + documentId.ToString());
                }
                return DocumentDataTierManager.Instance.GetDocumentVersions(docInfo);
            }
            catch (NotAuthorizedException)
            {
                throw;
            }
            catch (Exception e)
            {
                String message = "Failed to get document versions for document-" + documentId.ToString();
                CMSLogger.Logger.Error(message, e);
                throw new CMSException(message);
            }
        }

        /// <summary>
        /// Retrieve a list of documents that are stale given a set of docids and versions 
        /// (stale documents are those not found or have differing version numbers) 
        /// </summary>
        /// <param name="versions">A map of documentids to version numbers</param>
        /// <returns>a list of stale documents</returns>
        /// <exception cref="NotAuthorizedException">if the user is not authorized to perform this operation</exception>
        public List<int> GetStaleDocuments(Dictionary<int, int> versions)
        {
            if (versions == null || versions.Count == 0)
            {
                return new List<int>();
            }
            try
            {
                UserLogonContext context = UserLogonContextHelper.LogonContext;
                CheckFeaturePermissions(DocumentModel.ModelName, context, new[] { "READ" });
                // create the doc id list
                using (SqlConnection c = ConnectionManager.NewConnection)
                {
                    StringBuilder idList = new StringBuilder();
                    foreach (int docId in versions.Keys)
                    {
                        if (idList.Length != 0) idList.Append(", ");
                        idList.Append(docId);
                    }
                    // query the database
                    using (SqlCommand command =
                        new SqlCommand
                        (String.Format
                            ("SELECT id, [version] FROM document WHERE id in ({0})", idList.ToString()), c))
                    {
                        command.Connection.Open();
                        SqlDataReader reader = command.ExecuteReader();
                        Dictionary<int, int> mapping = new Dictionary<int, int>();

                        // iterate documents looking for stale documents: missing or different versions
                        while (reader.Read())
                        {
                            mapping[((int)reader["id"])] = ((int)reader["version"]);
                        }
                        reader.Close();
                        command.Connection.Close();
                        // find all the stale ids
                        List<int> results = new List<int>();
                        foreach (int docId in versions.Keys)
                        {
                            // either this document wasn't found or the version number differs
                            if ((!mapping.ContainsKey(docId) || mapping[docId] != versions[docId]))
                            {
                                results.Add(docId);
                            }
                        }
                        return results;
                    }
                }
            }
            catch (NotAuthorizedException)
            {
                throw;
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
                throw new CMSException(e.Message);
            }
        }

        /// <summary>
        /// Retrieve all documents for the given folder id 
        /// </summary>
        /// <param name="folderId">id of folder to find document IDs of</param>
        /// <returns>a list of document IDs under the folder</returns>

        public List<int> GetDocumentIdsByFolder(int folderId)
        {
            return DocumentDataTierManager.Instance.GetDocumentIdsByFolder(folderId);
        }

        /// <summary>
        /// Return a list of documents that have children given a set of
        /// docids 
        /// </summary>
        /// <param name="docIdList">a list of documents ids</param>
        /// <returns>a list of documents with children</returns>
        /// <exception cref="NotAuthorizedException">if the user is not authorized to perform this operation</exception>
        public List<int> GetDocumentWithChildren(List<int> docIdList)
        {
            if (docIdList == null || docIdList.Count == 0)
            {
                return new List<int>();
            }
            try
            {
                UserLogonContext context = UserLogonContextHelper.LogonContext;
                CheckFeaturePermissions(DocumentModel.ModelName, context, new[] { "READ" });
                return DocumentDataTierManager.Instance.GetDocumentWithChildren(docIdList);
            }
            catch (NotAuthorizedException)
            {
                throw;
            }
            catch (Exception e)
            {
                String message = "Failed to identify which documents have children";
                CMSLogger.Logger.Error(message, e);
                throw new CMSException(message);
            }
        }

        /// <summary>
        /// Returns the parent document id for the given document id -
        /// if no parent is found, -1 is the expected return value
        /// </summary>
        /// <param name="documentId">id of document to get the parent document id</param>
        /// <returns>the parent document id of the given document id or -1 if no parent found</returns>
        /// <exception cref="ArgumentNullException">if the documentId is null</exception>
        /// <exception cref="NotAuthorizedException">if the user is not authorized to perform this operation</exception>
        public int GetParentDocumentId(int documentId)
        {
            if (documentId == -1)
            {
                throw new ArgumentNullException();
            }
            try
            {
                UserLogonContext context = UserLogonContextHelper.LogonContext;
                CheckFeaturePermissions(DocumentModel.ModelName, context, new[] { "READ" });
                return DocumentDataTierManager.Instance.GetParentDocumentId(documentId);
            }
            catch (NotAuthorizedException)
            {
                throw;
            }
            catch (Exception e)
            {
                String message = "Failed to get parent document id for document-" + documentId.ToString();
                CMSLogger.Logger.Error(message, e);
                throw new CMSException(message);
            }
        }

        /// <summary>
        /// Returns the parent document for the given document id
        /// </summary>
        /// <param name="documentId">id of document to get the parent document id</param>
        /// <returns>the parent document of the given document id or null if none exists</returns>
        /// <exception cref="ArgumentNullException">if the documentId is null</exception>
        /// <exception cref="NotAuthorizedException">if the user is not authorized to perform this operation</exception>
        public IDocumentInfo GetParentDocument(int documentId)
        {
            if (documentId == -1)
            {
                throw new ArgumentNullException();
            }
            try
            {
                UserLogonContext context = UserLogonContextHelper.LogonContext;
                CheckFeaturePermissions(DocumentModel.ModelName, context, new[] { "READ" });
                int parentDocId = DocumentDataTierManager.Instance.GetParentDocumentId(documentId);
                return (parentDocId != InfoBase.INVALID_ID) ? GetDocument(parentDocId) : null;
            }
            catch (NotAuthorizedException)
            {
                throw;
            }
            catch (Exception e)
            {
                String message = "Failed to get parent document for document-" + documentId.ToString();
                CMSLogger.Logger.Error(message, e);
                throw new CMSException(message);
            }
        }

        public bool GetDocumentPreview(IDocumentInfo documentInfo, int page, out string previewServerLocation)
        {
            return DocumentPreviewManager.Instance.Get(documentInfo, page, out previewServerLocation);
        }


        /// <summary>
        /// given a token this returns the object unwrapped Expiry has expired it will return false
        /// </summary>
        /// <param name="token">the encrypted web link token</param>
        /// <param name="id">the unique id of the linked document, if found</param>
        /// <returns>true if the link is valid and not expired</returns>
        public bool GetDocumentFromWebPortalLink(string token, out Guid? id)
        {
            id = null;
            var key = GetOrCreateAesKey();
            WebLinkDocumentWrapper webLinkResource = null;

            using (Aes aesAlg = Aes.Create())
            {
                aesAlg.Key = Convert.FromBase64String(key);

                //needs to be 16 bytes
                aesAlg.IV = MD5.Create().ComputeHash(Encoding.Unicode.GetBytes(aesIv));
                var decryptor = aesAlg.CreateDecryptor(aesAlg.Key, aesAlg.IV);
                using (MemoryStream msDecrypt = new MemoryStream(HttpServerUtility.UrlTokenDecode(token)))
                {
                    using (CryptoStream csDecrypt = new CryptoStream(msDecrypt, decryptor, CryptoStreamMode.Read))
                    {
                        using (StreamReader srDecrypt = new StreamReader(csDecrypt))
                        {
                            string decryptedToken = srDecrypt.ReadToEnd();
                            webLinkResource = JsonConvert.DeserializeObject<WebLinkDocumentWrapper>(decryptedToken);
                        }
                    }
                }
            }

            if (webLinkResource != null)
            {
                //we have the unique id! now just make sure its valid
                var document = GetDocument(webLinkResource.Id);
                var webLinkId = EntityUtil.GetAttributeByRole("cloud.uniqueid", document);
                if (webLinkId != null)
                {
                    id = Guid.Parse(webLinkId.Value.ToString());

                    //Expiration checking
                    if (webLinkResource.Expiry >= DateTime.Now)
                    {
                        return true;
                    }
                    else
                        return false;
                }
            }

            return false;
        }

        public string GetWebPortalDocumentLink(IDocumentInfo docInfo, string baseUrl, DateTime expiryTime)
        {
            return $"{baseUrl}/api/v1/documents/data/download?token={CreateWebportalDocumentToken(docInfo, expiryTime)}";
        }

        #region Webportal calls
        public string CreateWebportalDocumentToken(IDocumentInfo docInfo, DateTime expiryTime)
        {
            if (docInfo == null)
                throw new Exception("Document unique ID not found");

            
            
            WebLinkDocumentWrapper documentObj = new WebLinkDocumentWrapper() { Expiry = expiryTime, Id = docInfo.ID };

            var finalToken = string.Empty;
            using (var aesAlg = Aes.Create())
            {
                string aesKey = GetOrCreateAesKey();
                aesAlg.Key = Convert.FromBase64String(aesKey);

                aesAlg.IV = MD5.Create().ComputeHash(Encoding.Unicode.GetBytes(aesIv));

                ICryptoTransform encryptor = aesAlg.CreateEncryptor(aesAlg.Key, aesAlg.IV);

                using (MemoryStream ms = new MemoryStream())
                {
                    // Create crypto stream using the CryptoStream class. This class is the key to encryption 
                    // and encrypts and decrypts data from any given stream. In this case, we will pass a memory stream
                    // to encrypt
                    using (CryptoStream csEncrypt = new CryptoStream(ms, encryptor, CryptoStreamMode.Write))
                    {
                        // Create StreamWriter and write data to a stream
                        using (StreamWriter swEncrypt = new StreamWriter(csEncrypt))
                        {
                            swEncrypt.Write(JsonConvert.SerializeObject(documentObj));
                        }

                        finalToken = HttpServerUtility.UrlTokenEncode(ms.ToArray());
                    }
                }
            }

            return finalToken;
        }

        private string GetOrCreateAesKey()
        {
            var cfgKey = remoteConfigSession.ReadKey(webportalAeskey);
            string finalkey = string.Empty;
            using (var aesAlg = Aes.Create())
            {
                if (cfgKey == null)
                {
                    finalkey = Convert.ToBase64String(aesAlg.Key);

                    remoteConfigSession.CreateOrUpdateKey(webportalAeskey, finalkey, "server", true);
                }
                else
                {
                    finalkey = cfgKey.Value;
                }
            }

            return finalkey;
        }

        #endregion
        
        #region ContainsDocument(int folderId, string documentName)
        public bool ContainsDocument(int folderId, string documentName)
        {
            try
            {
                UserLogonContext logonContext = UserLogonContextHelper.LogonContext;
                CheckFeaturePermissions(DocumentModel.ModelName, logonContext, "READ");
                return DocumentDataTierManager.Instance.ContainsDocument(folderId, documentName);
            }
            catch (NotAuthorizedException)
            {
                throw;
            }
            catch (Exception ex)
            {
                string message = "Failed to check for document contained in folder";
                CMSLogger.Logger.Error(message, ex);
                throw new CMSException(message);
            }
        }
        #endregion

        #region Delete(IDocumentInfo docInfo)
        // delete document/shortcut
        public bool Delete(IDocumentInfo docInfo)
        {
            if (docInfo == null)
                throw new ArgumentNullException();

            UserLogonContext logonContext = UserLogonContextHelper.LogonContext;
            if (docInfo is IDocumentShortcutInfo)
                return DeleteShortcut(docInfo);
            try
            {
                string operation = "DELETE";
                CheckFeaturePermissions(DocumentModel.ModelName, logonContext, operation);
                CheckAclPermissions(DocumentModel.ModelName, docInfo.AccessControlList, logonContext, operation);

                if (CMSLogger.Logger.IsDebugEnabled)
                {
                    StringBuilder sb = new StringBuilder();
                    sb.Append(@"Deleting the Document ");
                    sb.Append(docInfo);
                    sb.Append(@" for user ");
                    sb.Append(logonContext.UserId);
                    CMSLogger.Logger.Debug(sb.ToString());
                }

                CheckIsCheckedOutToUser(docInfo, logonContext.UserId);
                List<IDocumentInfo> childDocs = GetChildDocuments(docInfo.ID, true);

                foreach (var doc in childDocs)
                {
                    CheckIsCheckedOutToUser(doc, logonContext.UserId);
                }

                foreach (var doc in childDocs)
                {
                    InnerDelete(doc, logonContext.UserId);
                }
                InnerDelete(docInfo, logonContext.UserId);

                List<IDocumentShortcutInfo> shortcutInfoList = FindShortcuts(docInfo.ID);
                foreach (IDocumentShortcutInfo shortcutInfo in shortcutInfoList)
                {
                    DeleteShortcut(shortcutInfo);
                }

                return true;
            }
            catch (NotAuthorizedException)
            {
                throw;
            }
            catch (DeclaredAsRecordException)
            {
                throw;
            }
            catch (Exceptions.DocumentNotCheckedOutException ex)
            {
                CMSLogger.Logger.Error(ex);
                throw ex;
            }
            catch (Exception ex)
            {
                string message = String.Format(@"Failed to delete document {0} for user [{1}]", docInfo, logonContext.UserId);
                CMSLogger.Logger.Error(message, ex);

                throw new DeleteException(message);
            }
            finally
            {
            }
        }

        #endregion

        #region Update(ref IDocumentInfo docInfo)
        // update document information
        public bool Update(ref IDocumentInfo docInfo)
        {
            if (docInfo == null)
                throw new ArgumentNullException();

            string invalidCharMessage = string.Empty;
            if (!DocumentHelper.IsValidDocumentName(docInfo, docInfo.Name, docInfo.FolderID, out invalidCharMessage))
                throw new CMS.Business.Exceptions.ValidationException(invalidCharMessage);

            UserLogonContext logonContext = UserLogonContextHelper.LogonContext;
            try
            {
                var model = (docInfo is IDocumentShortcutInfo) ? ShortcutModel : DocumentModel;
                string operation = "UPDATE";
                CheckFeaturePermissions(model.ModelName, logonContext, operation);
                CheckAclPermissions(model.ModelName, docInfo.AccessControlList, logonContext, operation);

                // register for changes to 'IsDirty'
                docInfo.RegisterForChanges();

                if (CMSLogger.Logger.IsDebugEnabled)
                {
                    StringBuilder sb = new StringBuilder();
                    sb.Append(@"Updating document ");
                    sb.Append(docInfo);
                    sb.Append(@" for user ");
                    sb.Append(logonContext.UserId);
                    CMSLogger.Logger.Debug(sb.ToString());
                }

                foreach (string attributeRole in KnownDocumentAttributeRoles.CANNOT_UPDATE)
                {
                    IDataDrivenAttribute attr = EntityUtil.GetAttribute(attributeRole, docInfo);
                    if (attr == null)
                        continue;
                    if (!attr.IsDirty)
                        continue;
                    attr.IsDirty = false;
                }

                IUserInfo loggedInUser = UserMgmtSingleton.Session.GetUserByID(logonContext.UserId);
                if (!DDHooksHelper.RunPreUpdateHooks(docInfo, loggedInUser, typeof(DataDriven.IDDServerCrudHook)))
                    CMSLogger.Logger.Warn(string.Format("Update: pre update hook failed for {0}", docInfo.ID));
                InternalUpdate(ref docInfo, logonContext.UserId);
                if (!DDHooksHelper.RunPostUpdateHooks(docInfo, loggedInUser, typeof(DataDriven.IDDServerCrudHook)))
                    CMSLogger.Logger.Warn(string.Format("Update: post update hook failed for {0}", docInfo.ID));

                DocumentHistoryInfo documentHistory = new DocumentHistoryInfo();
                documentHistory.DocumentId = docInfo.ID;
                documentHistory.UserId = logonContext.UserId;
                documentHistory.Action = DocumentHistoryInfo.Operations.REVISION;
                documentHistory.Timestamp = DateTimeUtil.CurrentUtcTime;
                if(!(docInfo is IDocumentShortcutInfo))
                    documentHistory.VersionId = GetLatestVersionId(docInfo.ID);

                DocumentAuditDataTier.Instance.Create(documentHistory);

                docInfo.ParentDocumentId = DocumentDataTierManager.Instance.GetParentDocumentId(docInfo.ID);
                return true;
            }
            catch (NotAuthorizedException)
            {
                throw;
            }
            catch (Exception ex)
            {
                string message = String.Format(@"Failed to update document {0} for user [{1}]", docInfo, logonContext.UserId);
                CMSLogger.Logger.Error(message, ex);

                throw new UpdateException(message);
            }
            finally
            {
            }
        }

        public IDocumentInfo UpdateAccessControlList(DataDriven.IDDInfoDescriptor oid, AccessControlList accessControlList)
        {
            try
            {
                IDocumentInfo docInfo = GetDocument(oid.ID);
                var model = (docInfo is IDocumentShortcutInfo)
                    ? ShortcutModel : DocumentModel;
                var logonContext = UserLogonContextHelper.LogonContext;
                var operation = "UPDATE";
                CheckFeaturePermissions(model.ModelName, logonContext, operation);
                CheckAclPermissions(model.ModelName, docInfo.AccessControlList, logonContext, operation);

                IMutableAccessControlList hasAcl = docInfo as IMutableAccessControlList;
                if (hasAcl == null)
                    throw new CMSException("This object does not support the ability to edit Access Control Lists");

                if (docInfo is IDocumentShortcutInfo)
                    DocumentDataTierManager.Instance.UpdateShortcutAccessControlList(oid.ID, accessControlList);
                else
                    DocumentDataTierManager.Instance.UpdateAccessControlList(oid.ID, accessControlList);

                hasAcl.AccessControlList = accessControlList;

                if (enableCaching)
                    idToDocDict[docInfo.ID] = hasAcl as IDocumentInfo;

                NotificationMgmtSessionSingleton.Session.Fire(new ObjectEventArgs(NotificationClass.DOCUMENT, NotificationType.UPDATE,
                    hasAcl as IDocumentInfo, logonContext.UserId));
                return hasAcl as IDocumentInfo;
            }
            catch (NotAuthorizedException)
            {
                throw;
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
                throw;
            }
        }

        // To update the phsical location/overwrite of the document.
        public void Overwrite(ref IDocumentInfo docInfo, IFileTransferContext ftContext)
        {
            if (docInfo == null)
                throw new ArgumentNullException();

            if (CMSLogger.Logger.IsDebugEnabled)
            {
                StringBuilder sb = new StringBuilder();
                sb.Append("Overwriting document location for ");
                sb.Append(docInfo);

                CMSLogger.Logger.Debug(sb.ToString());
            }

            try
            {
                UserLogonContext logonContext = UserLogonContextHelper.LogonContext;
                CheckFeaturePermissions(DocumentModel.ModelName, logonContext, "UPDATE");
                CheckAclPermissions(DocumentModel.ModelName, docInfo.AccessControlList, logonContext, "UPDATE");

                string transferedFile = ftContext.UniqueName;
                if (!FileSystemLayer.FileExists(transferedFile))
                {
                    //transfered file was not found
                    throw new CMSException("Cannot import document as transfered file was not found - " + transferedFile);
                }

                DocumentArchiveAccessManager.Instance.Upload(docInfo, SiteId, transferedFile, true);

                if (contentExtensions.Contains(FileSystemLayer.GetExtension(docInfo.Name), StringComparer.OrdinalIgnoreCase))
                {
                    //since this session processes the request, it has to determine whether to immediately add it to the index queue;
                    //else, defer to index after workflow activity is completed

                    if (!AddWorkFlowDocumentCheckAsynchAddToIndexQueue(docInfo, NotificationType.UPDATE))
                    {
                        CMS.Business.Search.CMSIndexQueueUtility.Instance.AsyncAddToIndexQueue(docInfo.ID,
                            "oe.doccontent", docInfo.Name,
                            NotificationType.UPDATE.ToString(), docInfo);
                    }
                }
            }
            catch (NotAuthorizedException)
            {
                throw;
            }
            catch (Exception ex)
            {
                string message = string.Format(@"Failed to Transfer document {0} from site.", docInfo);
                CMSLogger.Logger.Error(message, ex);                
                
                throw new UpdateException(message);
            }
            finally
            {
            }
        }

        // to update the physical location/transfering the document to another site.
        public void TransferFromSite(ref IDocumentInfo docInfo, IFileTransferContext ftContext)
        {
            if (docInfo == null)
                throw new ArgumentNullException();

            if (CMSLogger.Logger.IsDebugEnabled)
            {
                StringBuilder sb = new StringBuilder();
                sb.Append("Updating document location for ");
                sb.Append(docInfo);

                CMSLogger.Logger.Debug(sb.ToString());
            }

            try
            {
                UserLogonContext logonContext = UserLogonContextHelper.LogonContext;
                CheckFeaturePermissions(DocumentModel.ModelName, logonContext, "UPDATE");
                CheckAclPermissions(DocumentModel.ModelName, docInfo.AccessControlList, logonContext, "UPDATE");

                string transferedFile = ftContext.UniqueName;
                if (!FileSystemLayer.FileExists(transferedFile))
                {
                    //transfered file was not found
                    throw new CMSException("Cannot import document as transfered file was not found - " + transferedFile);
                }

                DocumentArchiveAccessManager.Instance.Upload(docInfo, SiteId, transferedFile, false);

                docInfo.MasterSite = siteId;
                InternalUpdate(ref docInfo, 0);

                if (contentExtensions.Contains(FileSystemLayer.GetExtension(docInfo.Name), StringComparer.OrdinalIgnoreCase))
                {
                    //since this session processes the request, it has to determine whether to immediately add it to the index queue;
                    //else, defer to index after workflow activity is completed

                    if (!AddWorkFlowDocumentCheckAsynchAddToIndexQueue(docInfo, NotificationType.UPDATE))
                    {
                        CMS.Business.Search.CMSIndexQueueUtility.Instance.AsyncAddToIndexQueue(docInfo.ID,
                            "oe.doccontent", docInfo.Name,
                            NotificationType.UPDATE.ToString(), docInfo);
                    }
                }
            }
            catch (NotAuthorizedException)
            {
                throw;
            }
            catch (Exception ex)
            {
                string message = string.Format(@"Failed to Transfer document {0} from site.", docInfo);
                CMSLogger.Logger.Error(message, ex);

                throw new UpdateException(message);
            }
            finally
            {
            }
        }

        public IDocumentVersionInfo RenameVersion(int documentId, int documentVersionId, string newName, string versionTag)
        {
            if (documentId == -1)
                throw new ArgumentNullException();

            if (documentVersionId == -1)
                throw new ArgumentNullException();

            IDocumentInfo docInfo = GetDocument(documentId);

            IDocumentVersionInfo docVerInfo = GetDocumentVersions(documentId).Where(d => d.VersionId == documentVersionId).FirstOrDefault();
            if (docVerInfo == null || docInfo == null)
            {
                string ex = "Failed to rename document version, as document version was not found - document version ID " + documentVersionId;
                CMSLogger.Logger.Error(ex);
                throw new CMSException(ex);
            }

            string invalidCharMessage = string.Empty;
            if (!DocumentHelper.IsValidDocumentName(docInfo, newName, docInfo.FolderID, out invalidCharMessage))
                throw new CMS.Business.Exceptions.ValidationException(invalidCharMessage);

            UserLogonContext logonContext = UserLogonContextHelper.LogonContext;
            if (CMSLogger.Logger.IsDebugEnabled)
            {
                StringBuilder sb = new StringBuilder();
                sb.Append("Renaming document version[");
                sb.Append(documentVersionId);
                sb.Append(@"] for user ");
                sb.Append(logonContext.UserId);

                CMSLogger.Logger.Debug(sb.ToString());
            }

            try
            {
                string operation = "UPDATE";
                CheckFeaturePermissions(DocumentModel.ModelName, logonContext, operation);
                CheckAclPermissions(DocumentModel.ModelName, docVerInfo.AccessControlList, logonContext, operation);

                docVerInfo.LastModifiedBy = logonContext.UserId;
                string oldName = docVerInfo.Name;
                DocumentDataTierManager.Instance.RenameVersion(documentVersionId, newName);
                docVerInfo.Name = newName;

                NotificationMgmtSessionSingleton.Session.Fire(new ObjectEventArgs(NotificationClass.DOCUMENT, NotificationType.UPDATE,
                    docVerInfo, logonContext.UserId));

                if (!AddWorkFlowDocumentCheckAsynchAddToIndexQueue(docVerInfo, NotificationType.UPDATE))
                {
                    CMS.Business.Search.CMSIndexQueueUtility.Instance.AsyncAddToIndexQueue(docVerInfo.ID,
                        docVerInfo is IDocumentShortcutInfo ? "oe.docshortcut" : "oe.doc",
                        docVerInfo.Name,
                        NotificationType.UPDATE.ToString(), docVerInfo);
                }

                DocumentHistoryInfo documentHistory = new DocumentHistoryInfo();
                documentHistory.DocumentId = documentId;
                documentHistory.UserId = logonContext.UserId;
                documentHistory.Action = DocumentHistoryInfo.Operations.RENAMED;
                documentHistory.Timestamp = DateTimeUtil.CurrentUtcTime;
                documentHistory.Comment = string.Format("Renamed version {0} from '{1}' to '{2}'", docVerInfo.Version, oldName, newName);
                documentHistory.Version = versionTag;

                DocumentAuditDataTier.Instance.Create(documentHistory);
                return docVerInfo;
            }
            catch (NotAuthorizedException)
            {
                throw;
            }
            catch (Exception ex)
            {
                string message = string.Format(@"Failed to rename document version [{0}] to '{1}'", documentVersionId, newName);
                CMSLogger.Logger.Error(message, ex);

                throw new CMSException(message);
            }
        }

        // Rename document/shortcut
        public IDocumentInfo Rename(int documentId, string newName)
        {
            if (documentId == -1)
                throw new ArgumentNullException();

            IDocumentInfo docInfo = GetDocument(documentId);
            if (docInfo == null)
            {
                string ex = "Failed to rename document as document not found - " + documentId;
                CMSLogger.Logger.Error(ex);
                throw new CMSException(ex);
            }

            string invalidCharMessage = string.Empty;
            if (!DocumentHelper.IsValidDocumentName(docInfo, newName, docInfo.FolderID, out invalidCharMessage))
                throw new CMS.Business.Exceptions.ValidationException(invalidCharMessage);


            UserLogonContext logonContext = UserLogonContextHelper.LogonContext;
            if (CMSLogger.Logger.IsDebugEnabled)
            {
                StringBuilder sb = new StringBuilder();
                sb.Append("Renaming document [");
                sb.Append(documentId);
                sb.Append(@"] for user ");
                sb.Append(logonContext.UserId);

                CMSLogger.Logger.Debug(sb.ToString());
            }

            if (!(docInfo is IDocumentShortcutInfo) && docInfo.Owner != -1 && docInfo.Owner != logonContext.UserId)
            {
                string message = String.Format(@"Document {0} rename by user [{1}] failed as document is checked out to user [{2}].",
                    docInfo, logonContext.UserId, docInfo.Owner);
                CMSLogger.Logger.Warn(message);
                throw new CMSException(message);
            }
            try
            {
                var model = DocumentModel;
                string operation = "UPDATE";
                CheckFeaturePermissions(model.ModelName, logonContext, operation);
                CheckAclPermissions(model.ModelName, docInfo.AccessControlList, logonContext, operation);

                docInfo.LastModifiedBy = logonContext.UserId;
                string oldName = docInfo.Name;

                if (docInfo is IDocumentShortcutInfo)
                    DocumentDataTierManager.Instance.RenameShortcut(docInfo.ID, newName);
                else
                {
                    var oldFolderId = docInfo.ParentDocumentId;
                    docInfo = DocumentDataTierManager.Instance.Rename(docInfo.ID, newName, docInfo.LastModifiedBy, DateTimeUtil.CurrentUtcTime);
                    docInfo.ParentDocumentId = oldFolderId;
                }

                docInfo.Name = newName;

                
                if (idToDocDict.Contains(docInfo.ID))
                {
                    idToDocDict[docInfo.ID] = docInfo;
                }

                NotificationMgmtSessionSingleton.Session.Fire(new ObjectEventArgs(NotificationClass.DOCUMENT, NotificationType.UPDATE,
                    docInfo, logonContext.UserId));

                if (!AddWorkFlowDocumentCheckAsynchAddToIndexQueue(docInfo, NotificationType.UPDATE))
                {
                    CMS.Business.Search.CMSIndexQueueUtility.Instance.AsyncAddToIndexQueue(docInfo.ID,
                        docInfo is IDocumentShortcutInfo ? "oe.docshortcut"
                        : "oe.doc",
                        docInfo.Name,
                        NotificationType.UPDATE.ToString(), docInfo);
                }

                DocumentHistoryInfo documentHistory = new DocumentHistoryInfo
                {
                    DocumentId = documentId,
                    UserId = logonContext.UserId,
                    Action = DocumentHistoryInfo.Operations.RENAMED,
                    Timestamp = DateTimeUtil.CurrentUtcTime,
                    Comment = string.Format("Renamed from '{0}' to '{1}'", oldName, newName)
                };
                if (!(docInfo is IDocumentShortcutInfo))
                    documentHistory.VersionId = GetLatestVersionId(documentId);
                DocumentAuditDataTier.Instance.Create(documentHistory);

                if (!(docInfo is IDocumentShortcutInfo))
                    AutoRenameShortcuts(docInfo.ID, docInfo.Name, logonContext.UserId);

                return docInfo;
            }
            catch (NotAuthorizedException)
            {
                throw;
            }
            catch (Exception ex)
            {
                string message = string.Format(@"Failed to rename document [{0}] to '{1}'", documentId, newName);
                CMSLogger.Logger.Error(message, ex);

                throw new CMSException(message);
            }
        }
        private void AutoRenameShortcuts(int documentId, string newName, int userId)
        {
            if (!CMSConfigurationSettings.GetConfigBoolean("cms.doc.shortcut.docname.retain", false))
            {
                return;
            }

            var adminUser = UserDataSession.Instance.FindByName("Admin");

            var shortcuts = DocumentDataTierManager.Instance.GetShortcuts(documentId);
            foreach (var shortcut in shortcuts)
            {
                if (string.Compare(shortcut.Name, newName) == 0)
                {
                    continue;
                }

                shortcut.LastModifiedBy = userId;
                string oldName = shortcut.Name;

                DocumentDataTierManager.Instance.RenameShortcut(shortcut.ID, newName);
                shortcut.Name = newName;


                if (idToDocDict.Contains(shortcut.ID))
                {
                    idToDocDict[shortcut.ID] = shortcut;
                }

                NotificationMgmtSessionSingleton.Session.Fire(new ObjectEventArgs(NotificationClass.DOCUMENT, NotificationType.UPDATE,
                    shortcut, adminUser.ID));

                DocumentHistoryInfo documentHistory = new DocumentHistoryInfo
                {
                    DocumentId = shortcut.ID,
                    UserId = userId,
                    Action = DocumentHistoryInfo.Operations.RENAMED,
                    Timestamp = DateTimeUtil.CurrentUtcTime,
                    Comment = string.Format("Automatically renamed from '{0}' to '{1}'", oldName, newName)
                };

                DocumentAuditDataTier.Instance.Create(documentHistory);
            }
        }
        #endregion

        public void ChangeVersionTag(int documentId, string versionTag)
        {
            // -1 is the "no document" id, so it is rejected together with a null tag before any
            // lookup.
            if (documentId == -1 || versionTag == null)
            {
                throw new ArgumentNullException();
            }

            // The length limit is checked before the logon context and database are touched, so an
            // over-long tag fails fast with ArgumentException rather than CMSException.
            if (versionTag.Length > DocumentHelper.MAX_VERSION_TAG_LENGTH)
            {
                throw new ArgumentException(String.Format("Version tag cannot be more than {0} characters", DocumentHelper.MAX_VERSION_TAG_LENGTH));
            }

            UserLogonContext context = UserLogonContextHelper.LogonContext;

            if (CMSLogger.Logger.IsDebugEnabled)
            {
                StringBuilder sb = new StringBuilder();
                sb.Append("Changing version tag document [");
                sb.Append(documentId);
                sb.Append("] for user ");
                sb.Append(context.UserId);
                CMSLogger.Logger.Debug(sb.ToString());
            }

            IDocumentInfo docInfo = GetDocument(documentId);
            if (docInfo == null)
            {
                string msg = "Failed to rename document as document not found - " + documentId;
                CMSLogger.Logger.Error(msg);
                throw new CMSException(msg);
            }
            // Owner -1 means the document is not checked out. Anyone with permission may change
            // the tag of an unowned document, but a document checked out to another user is
            // blocked.
            if (docInfo.Owner != -1 && docInfo.Owner != context.UserId)
            {
                string msg = String.Format("Document {0} rename by user [{1}] failed as document is checked out to user [{2}].", docInfo, context.UserId, docInfo.Owner);
                CMSLogger.Logger.Warn(msg);
                throw new CMSException(msg);
            }

            try
            {
                CheckFeaturePermissions(DocumentModel.ModelName, context, new string[] { AccessType.UPDATE });
                CheckAclPermissions(DocumentModel.ModelName, docInfo.AccessControlList, context, new string[] { AccessType.UPDATE });

                var oldVersionTag = docInfo.VersionTag;
                docInfo.LastModifiedBy = context.UserId;
                // The database is written before the in-memory VersionTag is set, so docInfo only
                // shows the new tag once it has been stored.
                DocumentDataTierManager.Instance.ChangeVersionTag(docInfo.ID, versionTag, docInfo.LastModifiedBy);
                docInfo.VersionTag = versionTag;

                NotificationMgmtSessionSingleton.Session.Fire(new ObjectEventArgs(NotificationClass.DOCUMENT, NotificationType.UPDATE, docInfo, context.UserId));
                // Workflow documents are queued through the workflow path. The plain index queue
                // is used only when that call returns false.
                if (!AddWorkFlowDocumentCheckAsynchAddToIndexQueue(docInfo, NotificationType.UPDATE))
                    CMSIndexQueueUtility.Instance.AsyncAddToIndexQueue(docInfo.ID, "oe.doc", docInfo.Name, Business.Notification.NotificationType.UPDATE.ToString(), docInfo);

                // The history entry is recorded as a RENAMED action, and the old and new tags
                // appear only in the comment.
                Audit.DocumentHistoryInfo audit = new Audit.DocumentHistoryInfo();
                audit.DocumentId = documentId;
                audit.UserId = context.UserId;
                audit.Action = Audit.DocumentHistoryInfo.Operations.RENAMED;
                audit.Timestamp = DateTimeUtil.CurrentUtcTime;
                audit.Comment = String.Format("Version Tag changed from '{0}' to '{1}'", oldVersionTag, versionTag);
                audit.VersionId = GetLatestVersionId(documentId);
                DocumentAuditDataTier.Instance.Create(audit);
            }
            catch (NotAuthorizedException)
            {
                throw;
            }
            catch (Exception e)
            {
                string msg = String.Format("Failed to change version tag on document [{0}] to '{1}'", documentId, versionTag);
                CMSLogger.Logger.Error(msg, e);
                throw new CMSException(msg);
            }
            finally
            {
            }
        }

        public List<IDocumentInfo> Move(IDocumentInfo docInfo, int toFsid, int toInfoId, int toFolderId, int toParentDocumentId)
        {
            if (docInfo == null || toFsid  == -1 || toInfoId == -1 || toFolderId == -1)
                throw new ArgumentNullException();

            // Shortcuts are handed off before the reload, checkout and name checks below, so those
            // rules do not apply to them here.
            if (docInfo is IDocumentShortcutInfo)
                return MoveShortcutDocument(docInfo, toFsid, toInfoId, toFolderId, toParentDocumentId);

            UserLogonContext context = UserLogonContextHelper.LogonContext;

            if (CMSLogger.Logger.IsDebugEnabled)
            {
                StringBuilder sb = new StringBuilder();
                sb.Append("Moving document [");
                sb.Append(docInfo.ID);
                sb.Append("] for user ");
                sb.Append(context.UserId);
                CMSLogger.Logger.Debug(sb.ToString());
            }

            int requestedDocId = docInfo.ID;
            // The caller's object is replaced by a fresh copy, so the checkout and name checks use
            // stored state rather than whatever the caller passed in.
            docInfo = GetDocument(docInfo.ID);
            if (docInfo == null)
            {
                string msg = "Failed to move document as document was not found - " + requestedDocId;
                CMSLogger.Logger.Error(msg);
                throw new CMSException(msg);
            }

            // This is stricter than ChangeVersionTag: the caller must hold the checkout, and an
            // unowned document (Owner -1) is refused as well.
            if (docInfo.Owner != context.UserId)
            {
                ThrowDocNotCheckedOutException(docInfo);
            }

            string message = string.Empty;
            if (!DocumentHelper.IsValidDocumentName(docInfo, docInfo.Name, toFolderId, out message))
            {
                throw new ValidationException(message);
            }

            try
            {
                CheckFeaturePermissions(DocumentModel.ModelName, context, new string[] { AccessType.UPDATE });
                CheckAclPermissions(DocumentModel.ModelName, docInfo.AccessControlList, context, new string[] { AccessType.UPDATE });
                // Archive files move only when the storage area (FSID) or InfoID changes. A move
                // within the same FSID and InfoID is a database-only change.
                bool isMoveAcrossFsAndInfoId = true;
                if (toFsid == docInfo.FSID && toInfoId == docInfo.InfoID) {
                    isMoveAcrossFsAndInfoId = false;
                }
                List<IDocumentInfo> childDocInfoList = GetChildDocuments(docInfo.ID, true);

                foreach (var childDocInfo in childDocInfoList)
                {
                    if (childDocInfo.Owner != -1 && childDocInfo.Owner != context.UserId)
                    {
                        ThrowDocNotCheckedOutException(childDocInfo);
                    }
                }

                //Move archives
                List<string[]> filesToBeDeleted = new List<string[]>();
                if (isMoveAcrossFsAndInfoId) {
                    // Archives for the document and all its children are moved before any database
                    // row changes. The returned paths are the old copies, and they are deleted
                    // only at the end.
                    filesToBeDeleted = DocumentArchiveAccessManager.Instance.MoveDocAndChildren(docInfo, childDocInfoList, toFsid, toInfoId);
                }

                //Move doc and children
                List<IDocumentInfo> affectedDocs = new List<IDocumentInfo>();
                PerformMove(docInfo, toFsid, toInfoId, toFolderId, toParentDocumentId);
                // PerformMove does not update the in-memory parent, so it is set here so that the
                // returned object matches the new location.
                docInfo.ParentDocumentId = toParentDocumentId;
                affectedDocs.Add(docInfo);

                foreach (var childDocInfo in childDocInfoList)
                {
                    // Children keep the moved document as their parent and follow it to the same
                    // FSID, InfoID and folder.
                    PerformChildMove(childDocInfo, toFsid, toInfoId, toFolderId, docInfo.ID);
                    affectedDocs.Add(childDocInfo);
                }

                //add to index queue
                NotificationMgmtSessionSingleton.Session.Fire(
                    new ObjectEventArgs(NotificationClass.DOCUMENT, NotificationType.UPDATE, docInfo, context.UserId));
                if(!AddWorkFlowDocumentCheckAsynchAddToIndexQueue(docInfo, NotificationType.UPDATE))
                    CMSIndexQueueUtility.Instance.AsyncAddToIndexQueue(docInfo.ID, "oe.doc", docInfo.Name, Business.Notification.NotificationType.UPDATE.ToString(), docInfo);

                foreach (var childDocInfo in childDocInfoList)
                {
                    NotificationMgmtSessionSingleton.Session.Fire(
                       new ObjectEventArgs(NotificationClass.DOCUMENT, NotificationType.UPDATE, childDocInfo, context.UserId));
                    if (!AddWorkFlowDocumentCheckAsynchAddToIndexQueue(childDocInfo, NotificationType.UPDATE))
                        CMSIndexQueueUtility.Instance.AsyncAddToIndexQueue(childDocInfo.ID, "oe.doc", childDocInfo.Name, Business.Notification.NotificationType.UPDATE.ToString(), childDocInfo);
                }
                //manually delete the files if move is successful
                if (isMoveAcrossFsAndInfoId) {
                    // The old archive files are removed only after the database moves and
                    // notifications have all succeeded. If anything earlier throws, this block is
                    // skipped and the old files stay on disk.
                    foreach (var fileArr in filesToBeDeleted)
                    {
                        foreach (var f in fileArr)
                        {
                            FileSystemLayer.DeleteIfExists(f);
                        }
                    }
                }
                return affectedDocs;
            }
            catch (NotAuthorizedException)
            {
                throw;
            }
            catch (DocumentNotCheckedOutException e)
            {
                throw e;
            }
            catch (Exception e)
            {
                string msg = string.Format("Failed to move document {0} for user [{1}]", docInfo, context.UserId);
                CMSLogger.Logger.Error(msg, e);

                throw new CMSException(msg);
            }
            finally
            {
            }
        }

        public void Move(IFolderInfo folderToMove, IFolderInfo parentFolderToMoveTo, int toFsId, int toInfoId, IProgressServerUpdater progressUpdater)
        {
            if (folderToMove == null || parentFolderToMoveTo == null)
            {
                throw new ArgumentNullException();
            }

            try
            {
                UserLogonContext context = UserLogonContextHelper.LogonContext;
                CheckFeaturePermissions(DocumentModel.ModelName, context, new string[] { AccessType.CREATE, AccessType.READ, AccessType.UPDATE });

                var folderInfo = DocumentFolderMgmtSessionSingleton.Instance.GetFolder(folderToMove.ID);
                var parentFolderInfo = DocumentFolderMgmtSessionSingleton.Instance.GetFolder(parentFolderToMoveTo.ID);
                var pathToParent = DocumentFolderMgmtSessionSingleton.Instance.GetFolderPath(parentFolderInfo.ID);
                //do not allow movement between a folder and its child
                foreach (var f in pathToParent.Path)
                {
                    if (f.ID == folderInfo.ID)
                    {
                        throw new DestinationFolderException("The destination folder is a subfolder of the source folder.");
                    }
                }

                var iidOfSource = DocumentFolderMgmtSessionSingleton.Instance.GetInfoIdForFolder(folderInfo.ID);
                var iidOfDestination = DocumentFolderMgmtSessionSingleton.Instance.GetInfoIdForFolder(parentFolderToMoveTo.ID);

                // Within the same InfoID only the folder record changes. No archives move and no
                // documents are checked out, and the method returns early after notifying.
                if (iidOfSource == iidOfDestination)
                {
                    DocumentFolderMgmtSessionSingleton.Instance.Move(folderInfo, parentFolderInfo);
                    NotificationMgmtSessionSingleton.Session.Fire(new ObjectEventArgs(NotificationClass.FOLDER, NotificationType.UPDATE, folderInfo, UserLogonContextHelper.LogonContext.UserId));
                    return;
                }

                //check out all docs first and check in at end
                var allDocsToMove = GetAllDocuments(folderInfo, true, false);
                // Progress is sized by the number of documents, for example 40 documents gives 40
                // steps.
                var progressWrapper = new ProgressWrapper(allDocsToMove.Count, progressUpdater);
                // The returned map holds documents that were already checked out before this call.
                // Those keep their checkout, and only the checkouts made here are undone below.
                var prevCheckedOutGroup = InternalCheckoutForMove(allDocsToMove);
                MoveFolderRecursive(folderInfo, parentFolderInfo, toFsId, toInfoId, progressWrapper);
                
                //undo the checkouts performed by this process (unless checked out by someone else)
                for (int i = 0; i < allDocsToMove.Count; ++i)
                {
                    IDocumentInfo docInfo = allDocsToMove[i];
                    if (prevCheckedOutGroup.ContainsKey(docInfo.ID))
                    {
                        // already checked out
                        continue;
                    }
                    DocumentDataTierManager.Instance.UndoCheckout(ref docInfo);
                }
                NotificationMgmtSessionSingleton.Session.Fire(new ObjectEventArgs(NotificationClass.FOLDER, NotificationType.UPDATE, folderInfo, UserLogonContextHelper.LogonContext.UserId));
            }
            catch (NotAuthorizedException)
            {
                throw;
            }
            catch (DestinationFolderException)
            {
                throw;
            }
            catch (Exception e)
            {
                var msg = string.Format("Failed to move folder '{0}' to folder '{1}'.", folderToMove, parentFolderToMoveTo);
                CMSLogger.Logger.Error(msg, e);
                throw new CMSException(msg);
            }
        }

        public void MoveAllToNewFsId(int existingFsId, int existingInfoId, int newFsId)
        {
            try
            {
                UserLogonContext context = UserLogonContextHelper.LogonContext;
                CheckFeaturePermissions(DocumentModel.ModelName, context, new string[] { AccessType.CREATE, AccessType.READ, AccessType.UPDATE });

                // The move is refused if even one document in the source InfoID is checked out.
                // The check runs before any archive is touched.
                int numCheckedOut = DocumentDataTierManager.Instance.GetCheckedOutCount(existingInfoId);
                if (numCheckedOut > 0)
                {
                    throw new DocumentCheckedOutException("Documents are checked out and cannot be moved.");
                }

                // The existing InfoID is passed as both source and target, so only the storage
                // area changes and folder rows do not need moving.
                DocumentArchiveAccessManager.Instance.MoveAll(existingFsId, existingInfoId, newFsId, existingInfoId);
                var mapOfMovedDocuments = DocumentDataTierManager.Instance.MoveAllToNewFsId(existingFsId, existingInfoId, newFsId); 

                foreach (var docId in mapOfMovedDocuments.Keys)
                {
                    if (!AddWorkFlowDocumentCheckAsynchAddToIndexQueue(docId, existingInfoId, NotificationType.UPDATE))
                        CMSIndexQueueUtility.Instance.AsyncAddToIndexQueue(docId, "oe.doc", mapOfMovedDocuments[docId], Business.Notification.NotificationType.UPDATE.ToString(), null);

                    // Cached entries for moved documents are dropped so later reads reload them
                    // with their new FSID.
                    idToDocDict.Remove(docId);
                }
            }
            catch (NotAuthorizedException)
            {
                throw;
            }
            catch (DocumentCheckedOutException)
            {
                throw;
            }
            catch (Exception e)
            {
                var msg = string.Format("Failed to move all documents from fsid '{0}' to fsid '{1}'.", existingFsId, newFsId);
                CMSLogger.Logger.Error(msg, e);
                throw new CMSException(msg);
            }
        }
        
        public void MoveAll(int existingFsId, int existingInfoId, int newFsId, int newInfoId)
        {
            try
            {
                UserLogonContext context = UserLogonContextHelper.LogonContext;
                CheckFeaturePermissions(DocumentModel.ModelName, context, new string[] { AccessType.CREATE, AccessType.READ, AccessType.UPDATE });

                int numCheckedOut = DocumentDataTierManager.Instance.GetCheckedOutCount(existingInfoId);
                if (numCheckedOut > 0)
                {
                    throw new DocumentCheckedOutException("Documents are checked out and cannot be moved.");
                }

                DocumentArchiveAccessManager.Instance.MoveAll(existingFsId, existingInfoId, newFsId, newInfoId);
                var mapOfMovedDocuments = DocumentDataTierManager.Instance.MoveAll(existingFsId, existingInfoId, newFsId, newInfoId);
                // Unlike MoveAllToNewFsId, the InfoID changes here, so folder records are moved
                // along with the documents.
                DocumentFolderDataTierManager.Instance.MoveAll(existingInfoId, newInfoId);

                foreach (var docId in mapOfMovedDocuments.Keys)
                {
                    // Reindexing is keyed to the new InfoID because the documents now belong to
                    // it.
                    if(!AddWorkFlowDocumentCheckAsynchAddToIndexQueue(docId, newInfoId, NotificationType.UPDATE))
                        CMSIndexQueueUtility.Instance.AsyncAddToIndexQueue(docId, "oe.doc", mapOfMovedDocuments[docId], Business.Notification.NotificationType.UPDATE.ToString(), null);

                    idToDocDict.Remove(docId);
                }
            }
            catch (NotAuthorizedException)
            {
                throw;
            }
            catch (DocumentCheckedOutException)
            {
                throw;
            }
            catch (Exception e)
            {
                var msg = string.Format("Failed to move all documents from fsid '{0}' to fsid '{1}'.", existingFsId, newFsId);
                CMSLogger.Logger.Error(msg, e);
                throw new CMSException(msg);
            }
        }

        public List<IDocumentInfo> Copy(IDocumentInfo docInfo, int toFsId, int toInfoId, int toFolder, int toParentDocId, string copiedDocumentName, bool includeChildDocs = true)
        {
            if (string.IsNullOrEmpty(copiedDocumentName))
            {
                var msg = "A valid coppiedDocumentName must be supplied.";
                CMSLogger.Logger.Error("Cannot create template document. " + msg);
                throw new ArgumentException(msg);
            }

            long startTime = DateTime.Now.Ticks;

			int requestedDocId = docInfo.ID;
			docInfo = GetDocument(docInfo.ID);
			if (docInfo == null)
			{
				throw new CMSException("Failed to find document with id=" + requestedDocId);
			}

			string message = string.Empty;
            // The copy name is made unique in the target folder first, so validation checks the
            // name that will actually be stored.
            copiedDocumentName = copyNameGenerator.GenerateCopyName(copiedDocumentName, toFolder);
			if (!DocumentHelper.IsValidDocumentName(docInfo, copiedDocumentName, toFolder, out message))
			{
				throw new ValidationException(message);
			}

            // A document cannot become its own parent. This is checked before permissions so the
            // call fails without side effects.
            if (docInfo.ID == toParentDocId)
            {
                throw new CMSException("Cannot copy a document onto itself");
            }

            try
            {
                UserLogonContext context = UserLogonContextHelper.LogonContext;
                CheckFeaturePermissions(DocumentModel.ModelName, context, new string[] { AccessType.CREATE });

                //copy shortcut if shortcut and return that shortcut
                if (docInfo is IDocumentShortcutInfo)
                {
           
                        // A shortcut copy only duplicates the shortcut record in the new location.
                        // No archive file or children are copied.
                        var shortcutInfo = DocumentShortcutHelper.CopyShortcut(docInfo as IDocumentShortcutInfo);
                        shortcutInfo.FolderID = toFolder;
                        shortcutInfo.FSID = toFsId;
                        shortcutInfo.InfoID = toInfoId;
                        var createdShortcut = (IDocumentInfo)CreateShortcut(shortcutInfo, null);
                        var returnList = new List<IDocumentInfo>();
                        returnList.Add(createdShortcut);
                        return returnList;
                }

                //get an archive file
                string filename = DocumentArchiveAccessManager.Instance.Fetch(docInfo);
                // The archive must exist on disk because the new document is imported from that
                // file.
                if (!FileSystemLayer.FileExists(filename))
                {
                    throw new CMSException(string.Format("Physical Document [{0}] not found on filesystem", docInfo));
                }

                DateTime now = DateTimeUtil.CurrentUtcTime;

                IDocumentInfo newDoc = new DocumentInfo(docInfo.Model, docInfo.AccessControlList, true);
                newDoc.InfoID = toInfoId;
                newDoc.FSID = toFsId;
                newDoc.Created = now;
                newDoc.Modified = now;
                newDoc.Name = copiedDocumentName;
                newDoc.FolderID = toFolder;
                newDoc.Size = docInfo.Size;
                // The copy starts unowned and not checked out, with both site fields reset to 0.
                newDoc.MasterSite = 0;
                newDoc.OwnerSite = 0;
                newDoc.Owner = InfoBase.INVALID_ID;

                //copy metadata
                var hydratedSourceDoc = EntityUtil.Instance.Session.FindByPrimaryKey(KnownDataDrivenEntities.DOCUMENT, docInfo.ID);
                foreach (var attribute in hydratedSourceDoc.Attributes)
                {
                    //skip one to many attributes
                    if (attribute.Value is OneToManyCollection) continue;

                    //check attribute roles          
                    var attributeRoles = new List<string>(EntityUtil.GetRoles(attribute.Model));
                    // Roles come from the model's roles plus its ID attribute split on ';'. For
                    // example "a;b" adds "a" and "b", and empty pieces are skipped below.
                    attributeRoles.AddRange(attribute.Model.Attributes.GetString(KnownEntityAttributeProperties.ID, string.Empty).Split(';'));
                    var skipFromCopy = false;
                    foreach (var role in attributeRoles)
                    {
                        if (string.IsNullOrWhiteSpace(role)) continue;

                        // Role names are compared without regard to case, so "Do_Not_Copy" and
                        // "do_not_copy" match alike.
                        if (KnownDocumentAttributeRoles.DO_NOT_COPY.Contains(role, StringComparer.CurrentCultureIgnoreCase))
                        {
                            skipFromCopy = true;
                            break;
                        }
                    }

                    if (!skipFromCopy)
                        newDoc[attribute.Model.Name].Value = attribute.Value;
                }

                //attach a fileinfo to the clone so new file gets saved to disk
                FileTransferContext context2 = new FileTransferContext();
                context2.UniqueName = filename;
                context2.FsId = toFsId;
                context2.InfoId = toInfoId;

                //if nesting in document, collect the parent doc from doc id
                //it is ensured parent doc is directly passed to import linked, to avoid deep import linked loop
                IDocumentInfo parentDoc = null;
				// -1 means no parent document. Otherwise the parent object itself is passed to
				// ImportLinked.
				if (!(toParentDocId == -1))
				{
					parentDoc = GetDocument(toParentDocId);
				}
				// The final argument and comment make ImportLinked store the archived file as a
				// new document and record where it was copied from.
				ImportLinked(ref newDoc, parentDoc, context2, string.Format("Created from a Copy of document '{0}:{1}'", docInfo.ID, docInfo.Name), true);
                if (CMSLogger.Logger.IsDebugEnabled)
                {
                    CMSLogger.Logger.Debug("Copied document '" + copiedDocumentName + "' to " + filename);
                    CMSLogger.Logger.Debug("DocumentMgmtSession::Copy() executed in " + TimeSpan.FromTicks(DateTime.Now.Ticks - startTime));
                }

                //copy referenced documents if required
                var copiedDocuments = new List<IDocumentInfo>();
                copiedDocuments.Add(newDoc);
                if (includeChildDocs)
                {
                    var childDocs = GetChildDocuments(docInfo.ID, false);
                    foreach (var childDoc in childDocs)
                    {
                        // Each child is copied recursively under the new document, keeping its own
                        // name, which may still be made unique in the folder. Grandchildren are
                        // copied too, because includeChildDocs defaults to true.
                        copiedDocuments.AddRange(Copy(childDoc, toFsId, toInfoId, toFolder, newDoc.ID, childDoc.Name));
                    }
                }

                return copiedDocuments;
            }
            catch (NotAuthorizedException)
            {
                throw;
            }
            catch (Exception ex)
            {
                var msg = string.Format("Failed to copy document to '{0}'", copiedDocumentName);
                CMSLogger.Logger.Error(msg, ex);
                throw new CMSException(msg);
            }
        }

        public IFolderInfo Copy(IFolderInfo folderToCopy, IFolderInfo parentFolderToCopyTo, int toFsId, int toInfoId, IProgressServerUpdater progressUpdater)
        {
            if (folderToCopy == null || parentFolderToCopyTo == null)
            {
                throw new ArgumentNullException();
            }

            try
            {
                UserLogonContext context = UserLogonContextHelper.LogonContext;
                CheckFeaturePermissions(DocumentModel.ModelName, context, new string[] { AccessType.CREATE });

                var sourceFolderInfo = DocumentFolderMgmtSessionSingleton.Instance.GetFolder(folderToCopy.ID);
                var destinationFolderInfo = DocumentFolderMgmtSessionSingleton.Instance.GetFolder(parentFolderToCopyTo.ID);
                var pathToParent = DocumentFolderMgmtSessionSingleton.Instance.GetFolderPath(destinationFolderInfo.ID);

                //do not allow copying of a parent into its child folder
                foreach (var f in pathToParent.Path)
                {
                    // As with the folder move, a destination inside the source would make the copy
                    // recurse into its own output.
                    if (f.ID == sourceFolderInfo.ID)
                    {
                        throw new DestinationFolderException("The destination folder is a subfolder of the source folder.");
                    }
                }

                return CopyFolderRecursive(sourceFolderInfo, destinationFolderInfo, toFsId, toInfoId, progressUpdater);
            }
            catch (NotAuthorizedException)
            {
                throw;
            }
            catch (DestinationFolderException)
            {
                throw;
            }
            catch (Exception e)
            {
                var msg = string.Format("Failed to copy folder '{0}' to folder '{1}'.", folderToCopy, parentFolderToCopyTo);
                CMSLogger.Logger.Error(msg, e);
                throw new CMSException(msg);
            }
        }

        public Audit.DocumentHistoryInfo Log(IDocumentInfo docInfo, string action, string comment, DateTime? dateTime = null)
        {
            if (docInfo == null || string.IsNullOrEmpty(action))
            {
                throw new ArgumentNullException();
            }

            // Timestamps are always stored in UTC. With no value the current UTC time is used. A
            // supplied value of unspecified kind is treated as local time by ToUniversalTime
            // before conversion.
            if (!dateTime.HasValue)
            {
                dateTime = DateTimeUtil.CurrentUtcTime;
            }
            else
            {
                dateTime = dateTime.Value.ToUniversalTime();
            }

            try
            {
                // A shortcut records its own Version, while a normal document records the id of
                // its latest stored version.
                var auditInfo = new Audit.DocumentHistoryInfo()
                {
                    Action = action,
                    DocumentId = docInfo.ID,
                    UserId = UserLogonContextHelper.LogonContext.UserId,
                    Timestamp = dateTime.Value,
                    Comment = comment,
                    Version = docInfo.VersionTag,
                    VersionId = (docInfo is IDocumentShortcutInfo)? docInfo.Version : GetLatestVersionId(docInfo.ID)
                };

                DocumentAuditDataTier.Instance.Create(auditInfo);
                // Logging reindexes the document so the new history entry becomes searchable.
                if (!AddWorkFlowDocumentCheckAsynchAddToIndexQueue(docInfo, NotificationType.UPDATE))
                    CMSIndexQueueUtility.Instance.AsyncAddToIndexQueue(docInfo.ID, "oe.doc", docInfo.Name, Business.Notification.NotificationType.UPDATE.ToString(), docInfo);

                return auditInfo;
            }
            catch (Exception e)
            {
                string msg = "Failed to log an audit entry for document " + docInfo;
                CMSLogger.Logger.Error(msg, e);
                throw new CMSException(msg);
            }
        }

        public int GetPageCount(int docId)
        {
            return GetPageCount(GetDocument(docId));
        }

        public int GetPageCount(IDocumentInfo documentInfo)
        {
            //get archived location
            var absPath = DocumentArchiveAccessManager.Instance.Fetch(documentInfo);
            // A missing archive is logged and reported as 0 pages instead of throwing.
            if (!FileSystemLayer.FileExists(absPath))
            {
                CMSLogger.Logger.Error(string.Format("Get page count failed: {0} [{1}] not found at {2}.", documentInfo.ID, documentInfo.Name, absPath));
                return 0;
            }

            //create temp file
            var globalTempFile = FileSystemLayer.GetTempFileName(Path.GetExtension(documentInfo.Name));
            // The archive may be encrypted, so a plain copy is made for the counter.
            FileSystemLayer.FileCopyOrDecrypt(absPath, globalTempFile);
            CMSLogger.Logger.Debug(MethodBase.GetCurrentMethod().ReflectedType.Name + "." + MethodBase.GetCurrentMethod().Name + " - Created temp file '" + globalTempFile + "'");

            //defer to filename version
            int result = GetPageCount(globalTempFile, documentInfo.Name);

            //delete temp file  
            FileSystemLayer.TryDeleteIfExists(globalTempFile);

            return result;
        }

        public int GetPageCount(string filename, string docname = "")
        {
            // When no document name is given, the file name from the path is used instead, for
            // example "a.pdf" from "C:\tmp\a.pdf".
            return LuceneHelper.GetSearchPageCount(filename, 
                string.IsNullOrEmpty(docname) ? Path.GetFileName(filename) : docname
                , extIndexerDict);
        }

        #region Relationships

        /// <summary>
        /// Adds a child document to document
        /// </summary>
        /// <param name="parentDocId">Parent documentId to add to.</param>
        /// <param name="childDocId">Child documentId to be added.</param>
        public void AddChildDocument(int parentDocId, int childDocId)
        {
            if (parentDocId == -1 || childDocId == -1)
            {
                throw new ArgumentNullException();
            }

            try
            {
                UserLogonContext lc = UserLogonContextHelper.LogonContext;

                CheckFeaturePermissions(DocumentModel.ModelName, lc, new[] { "UPDATE" });

                DocumentDataTierManager.Instance.AddChildDocument(parentDocId, childDocId);
            }
            catch (NotAuthorizedException)
            {
                throw;
            }
            catch (Exception ex)
            {
                string error = "Failed to add document to document relationship";
                CMSLogger.Logger.Error(error, ex);
                throw new CMSException(error);
            }
        }

        /// <summary>
        /// Removes a child document to document
        /// </summary>
        /// <param name="parentDocId">Parent documentId to remove from.</param>
        /// <param name="childDocId">Child documentId to be removed.</param>
        public void RemoveChildDocument(int parentDocId, int childDocId)
        {
            if (parentDocId == -1 || childDocId == -1)
            {
                throw new ArgumentNullException();
            }

            try
            {
                UserLogonContext lc = UserLogonContextHelper.LogonContext;

                CheckFeaturePermissions(DocumentModel.ModelName, lc, new[] { "DELETE" });

                DocumentDataTierManager.Instance.RemoveChildDocument(parentDocId, childDocId);
            }
            catch (NotAuthorizedException)
            {
                throw;
            }
            catch (Exception ex)
            {
                string error = "Failed to remove document to document relationship";
                CMSLogger.Logger.Error(error, ex);
                throw new CMSException(error);
            }
        }

        /// <summary>
        /// Gets child documents of a document.
        /// </summary>
        /// <param name="documentId">DocumentId.</param>
        /// <returns>Document info list.</returns>
        public List<IDocumentInfo> GetChildDocuments(int documentId, bool recursive)
        {
            if (documentId == -1)
            {
                throw new ArgumentNullException();
            }

            try
            {
                UserLogonContext lc = UserLogonContextHelper.LogonContext;

                CheckFeaturePermissions(DocumentModel.ModelName, lc, new[] { "READ" });

                List<IDocumentInfo> docs = DocumentDataTierManager.Instance.GetChildDocuments(documentId, recursive);

                if (enableCaching)
                {
                    foreach (IDocumentInfo doc in docs)
                    {
                        idToDocDict[doc.ID] = doc;
                    }
                }

                return docs;
            }
            catch (NotAuthorizedException)
            {
                throw;
            }
            catch (Exception ex)
            {
                string error = "Failed to get child documents";
                CMSLogger.Logger.Error(error, ex);
                throw new CMSException(error);
            }
        }

        /// <summary>
        /// Adds the given document to a document folder.
        /// </summary>
        /// <param name="parentFolderId">The parent folder ID.</param>
        /// <param name="documentId">The document ID to be added to parent folder.</param>
        public void AddDocument(int parentFolderId, int documentId)
        {
            if (parentFolderId == -1 || documentId == -1)
            {
                throw new ArgumentNullException();
            }

            try
            {
                UserLogonContext lc = UserLogonContextHelper.LogonContext;

                CheckFeaturePermissions(DocumentModel.ModelName, lc, new[] { "UPDATE" });

                DocumentDataTierManager.Instance.AddDocument(parentFolderId, documentId);
            }
            catch (NotAuthorizedException)
            {
                throw;
            }
            catch (Exception ex)
            {
                string error = "Failed to get add document";
                CMSLogger.Logger.Error(error, ex);
                throw new CMSException(error);
            }
        }

        /// <summary>
        /// Removes the given document from a document folder.
        /// </summary>
        /// <remarks>
        /// Handles relationships between the Folder and one or more documents.
        /// </remarks>
        /// <param name="parentFolderId">The parent folder ID.</param>
        /// <param name="documentId">The document ID to be removed from the parent folder.</param>
        public void RemoveDocument(int parentFolderId, int documentId)
        {
            if (parentFolderId == -1 || documentId == -1)
            {
                throw new ArgumentNullException();
            }

            try
            {
                UserLogonContext lc = UserLogonContextHelper.LogonContext;

                CheckFeaturePermissions(DocumentModel.ModelName, lc, new[] { "DELETE" });

                DocumentDataTierManager.Instance.RemoveDocument(parentFolderId, documentId);
            }
            catch (NotAuthorizedException)
            {
                throw;
            }
            catch (Exception ex)
            {
                string error = "Failed to get remove document";
                CMSLogger.Logger.Error(error, ex);
                throw new CMSException(error);
            }
        }
        #endregion

        #region Document presentation operations, no auditing here really.

        /// <summary>
        /// Gets the count of checked out documents.
        /// </summary>
        /// <param name="infoId">.</param>
        /// <returns>Count of checked out documents.</returns>
        public int GetCheckedOutDocumentCount(int infoId)
        {
            UserLogonContext lc = UserLogonContextHelper.LogonContext;

            CheckFeaturePermissions(DocumentModel.ModelName, lc, new[] { "READ" });

            return DocumentDataTierManager.Instance.GetCheckedOutCount(infoId);
        }

        /// <summary>
        /// Gets a list of documents that reside in this document folder.
        /// </summary>
        /// <param name="folderId">The document folder Id.</param>
        /// <returns>List of documents that reside in thsi document folder.</returns>
        public List<IDocumentInfo> GetDocuments(int folderId)
        {
            return GetDocuments(folderId, null, null, false, false).Values;
        }

        /// <summary>
        /// Get the documents matching the given query parameters by wrapping around the CMS wrapper
        /// </summary>
        /// <param name="parameters">The query parameters</param>
        /// <param name="attributes">The set of attributes to fetch</param>
        /// <param name="pageDetail">Page detail</param>
        /// <param name="includeDeleted">Flag to determine whether or not to include deleted documents.</param>
        /// <returns>The matching documents</returns>
        /// <exception cref="ArgumentNullException">if <paramref name="parameters">parameters</paramref> is null</exception>
        public DataDrivenPagedCollection<IDocumentInfo> GetDocuments(List<DDQueryParameter> parameters, List<string> attributes, DataDrivenPageDetail pageDetail, bool includeDeleted, bool includeLinked)
        {
            if (parameters == null || parameters.Count == 0)
            {
                throw new ArgumentNullException();
            }

            try
            {
                UserLogonContext lc = UserLogonContextHelper.LogonContext;

                CheckFeaturePermissions(DocumentModel.ModelName, lc, new[] { "READ" });

                DataDrivenPagedCollection<IDocumentInfo> paging = DocumentDataTierManager.Instance.GetDocuments(parameters, attributes, pageDetail, includeDeleted, includeLinked);

                int size = paging.Values.Count;

                paging.Values = GetAllowedDocuments(paging.Values, lc, new[] { "READ" });

                paging.TotalRows -= size - paging.Values.Count;

                return paging;
            }
            catch (NotAuthorizedException)
            {
                throw;
            }
            catch (Exception ex)
            {
                string error = "Failed to get parameterised documents";
                CMSLogger.Logger.Error(error, ex);
                throw new CMSException(error);
            }
        }

        /// <summary>
        /// Gets a paged list of documents that reside in this folder.
        /// </summary>
        /// <param name="folderId">The document folder id.</param>
        /// <param name="attributes">The list of attributes to return.</param>
        /// <param name="pageDetail">Paging information to include or not.</param>
        /// <param name="includeDeleted">Flag to determine whether or not to include deleted documents.</param>
        /// <returns>The desired documents.</returns>
        public DataDrivenPagedCollection<IDocumentInfo> GetDocuments(int folderId, List<string> attributes, DataDrivenPageDetail pageDetail, bool includeDeleted, bool includeLinked)
        {
            if (folderId == -1)
            {
                throw new ArgumentNullException();
            }

            try
            {
                UserLogonContext lc = UserLogonContextHelper.LogonContext;

                // Check document permission
                CheckFeaturePermissions(DocumentModel.ModelName, lc, new[] { "READ" });

                DataDrivenPagedCollection<IDocumentInfo> paging = DocumentDataTierManager.Instance.GetDocuments(folderId, attributes, pageDetail, includeDeleted, includeLinked);

                int size = paging.Values.Count;

                paging.Values = GetAllowedDocuments(paging.Values, lc, new[] { "READ" });

                paging.TotalRows -= size - paging.Values.Count;

                return paging;
            }
            catch (NotAuthorizedException)
            {
                throw;
            }
            catch (Exception ex)
            {
                string error = "Failed to get documents for folder " + folderId.ToString();
                CMSLogger.Logger.Error(error, ex);
                throw new CMSException(error);
            }
        }

        /// <summary>
        /// Gets a list of documents that match the data driven info
        /// </summary>
        /// <param name="infoDes">Data driven info</param>
        /// <returns>List of documents that match the given identifier.</returns>
        public List<IDocumentInfo> GetDocuments(IDDInfoDescriptor infoDes)
        {
            if (infoDes == null)
            {
                throw new ArgumentNullException();
            }

            try
            {
                UserLogonContext lc = UserLogonContextHelper.LogonContext;

                CheckFeaturePermissions(DocumentModel.ModelName, lc, new[] { "READ" });

                return DocumentDataTierManager.Instance.GetDocuments(infoDes);
            }
            catch (NotAuthorizedException)
            {
                throw;
            }
            catch (Exception ex)
            {
                string error = "Failed to get documents for info " + infoDes.Name;
                CMSLogger.Logger.Error(error, ex);
                throw new CMSException(error);
            }
        }


        /// <summary>
        /// Gets a list of documents that match the given name.
        /// </summary>
        /// <remarks>If the given name is empty or null, an <see cref="ArgumentException"/> will be thrown.</remarks>
        /// <param name="documentName">The document name.</param>
        /// <returns>List of documents that match the given name.</returns>
        public List<IDocumentInfo> GetDocuments(string documentName)
        {
            if (string.IsNullOrEmpty(documentName))
            {
                throw new ArgumentException("documentName cannot be null or empty");
            }

            try
            {
                UserLogonContext lc = UserLogonContextHelper.LogonContext;

                CheckFeaturePermissions(DocumentModel.ModelName, lc, new[] { "READ" });

                return GetAllowedDocuments(DocumentDataTierManager.Instance.GetDocuments(documentName), UserLogonContextHelper.LogonContext, new[] { "READ" });
            }
            catch (NotAuthorizedException)
            {
                throw;
            }
            catch (Exception ex)
            {
                string error = "Failed to get documents by name " + documentName;
                CMSLogger.Logger.Error(error, ex);
                throw new CMSException(error);
            }
        }

        /// <summary>
        /// Gets a list of documents that reside in this document folder.
        /// </summary>
        /// <param name="fromDateTime">The from date time range.</param>
        /// <param name="toDateTime">The to date time range.</param>
        /// <param name="docTime">The document time, whether it is the Stored, Issued or Received time.</param>
        /// <returns>List of documents that reside in thsi document folder.</returns>
        public List<IDocumentInfo> GetDocuments(DateTime fromDateTime, DateTime toDateTime, DocumentTime docTime)
        {
            try
            {
                UserLogonContext lc = UserLogonContextHelper.LogonContext;
                CheckFeaturePermissions(DocumentModel.ModelName, lc, new[] { "READ" });

                return GetAllowedDocuments(DocumentDataTierManager.Instance.GetDocuments(fromDateTime, toDateTime, docTime), UserLogonContextHelper.LogonContext, new[] { "READ" });
            }
            catch (NotAuthorizedException)
            {
                throw;
            }
            catch (Exception ex)
            {
                string error = "Failed to get documents for date time range";
                CMSLogger.Logger.Error(error, ex);
                throw new CMSException(error);
            }
        }
        #endregion // Document Presentation

        #region Document Workflow

        public bool ChangeStatus(int docId, int newStatus)
        {
            UserLogonContext lc = UserLogonContextHelper.LogonContext;

            if (!docStatuses.ContainsKey(newStatus))
            {
                throw new ArgumentException(string.Format("Status number {0} is not a valid document status number", newStatus));
            }

            try
            {
                CheckFeaturePermissions(DocumentModel.ModelName, lc, new[] { "UPDATE" });

                IDocumentInfo docInfo = GetDocument(docId);

                if (docInfo == null)
                {
                    CMSLogger.Logger.Error("A valid document info must be supplied.");
                    return false;
                }

                if (!(docInfo.Owner == -1) && !(docInfo.Owner == lc.UserId))
                {
                    CMSLogger.Logger.Error("An update was attempted where the user was not the owner");
                    return false;
                }

                int oldStatus = docInfo.Status;

                if (oldStatus == newStatus)
                {
                    return false;
                }
                else
                {
                    docInfo.Status = newStatus;
                    InternalUpdate(ref docInfo, lc.UserId);

                    DocumentHistoryInfo history = new DocumentHistoryInfo();
                    history.DocumentId = docId;
                    history.UserId = lc.UserId;
                    history.Action = DocumentHistoryInfo.Operations.STATECHANGED;
                    history.Timestamp = DateTimeUtil.CurrentUtcTime;
                    history.VersionId = GetLatestVersionId(docId);

                    string oldStatusStr = "Not Set";
                    if (!(oldStatus == DefaultDocumentStatus.DOCUMENT_STATUS_NOT_SET))
                    {
                        oldStatusStr = docStatuses[oldStatus];
                    }
                    history.Comment = string.Format("Document status changed from '{0}' to '{1}'.", oldStatusStr, docStatuses[newStatus]);

                    DocumentAuditDataTier.Instance.Create(history);

                    return true;
                }
            }
            catch (NotAuthorizedException)
            {
                throw;
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error("Failed to change document status", ex);
                return false;
            }
        }

        #region Document Status

        /// <summary>
        /// Gets a list of all document statuses from cache if not get it from db.
        /// </summary>
        /// <returns>List of all document statuses.</returns>
        public Dictionary<int, string> GetDocumentStatuses()
        {
            try
            {
                UserLogonContext lc = UserLogonContextHelper.LogonContext;

                CheckFeaturePermissions(DocumentModel.ModelName, lc, new[] { "READ" });

                if (docStatuses.Count == 0)
                {
                    IUserListSession userListSession = SessionResolver.Resolve(typeof(IUserListSession), "UserListMgmtSession") as IUserListSession;

                    if (userListSession == null)
                    {
                        throw new CMSException("Failed to lookup UserListMgmtSession");
                    }

                    List<IUserListEntry> statuses = userListSession.GetUserListEntries("Document Status");

                    foreach (IUserListEntry status in statuses)
                    {
                        docStatuses.Add(status.ID, status.Name);
                    }
                }
            }
            catch (NotAuthorizedException)
            {
                throw;
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error("Failed to retrieve document statuses", ex);
                return docStatuses;
            }

            return docStatuses;
        }
        #endregion // Document status

        #endregion

        /// <summary>
        /// Undelete a document and restore it to the given folder.
        /// Audit is updated accordingly.
        /// </summary>
        /// <param name="documentId">DocumentId to restore</param>
        public void Undelete(int documentId, int folderId)
        {
            try
            {
                UserLogonContext lc = UserLogonContextHelper.LogonContext;

                CheckFeaturePermissions(DocumentModel.ModelName, lc, new[] { "UPDATE" });

                IDocumentInfo deletedDoc = GetDeletedDocumentById(documentId);

                if (deletedDoc == null)
                {
                    throw new CMSException(string.Format("Failed to find deleted document for {0}", documentId));
                }

                bool isShortcut = deletedDoc is IDocumentShortcutInfo;

                IFolderInfo folder = DocumentFolderMgmtSessionSingleton.Instance.GetFolder(folderId);

                if (folder == null)
                {
                    throw new CMSException(string.Format("Cannot undelete document {0} as the folder {1} does not exist", documentId, folderId));
                }

                // undelete the document first
                DocumentDataTierManager.Instance.Undelete(documentId, folderId, isShortcut);

                // then record history
                DocumentHistoryInfo history = new DocumentHistoryInfo();
                history.DocumentId = documentId;
                history.UserId = lc.UserId;
                history.Action = DocumentHistoryInfo.Operations.RESTORED;
                history.VersionId = isShortcut ? (deletedDoc as IDocumentShortcutInfo).VersionId : GetLatestVersionId(documentId);
                DocumentAuditDataTier.Instance.Create(history);

                // make it re-indexable.
                if (!isShortcut)
                {
                    if (!AddWorkFlowDocumentCheckAsynchAddToIndexQueue(documentId, folderId, NotificationType.UPDATE))
                    {
                        CMSIndexQueueUtility.Instance.AsyncAddToIndexQueue(documentId, "oe.doc", documentId.ToString(), NotificationType.UPDATE.ToString(), null);
                    }
                }

                CMSLogger.Logger.Info(string.Format("User {0} restored document {1} set folder to {2}", lc.UserId, documentId, folderId));
            }
            catch (NotAuthorizedException)
            {
                throw;
            }
            catch (Exception ex)
            {
                string error = string.Format("Failed to undelete document {0}", documentId);
                CMSLogger.Logger.Error(error, ex);
                throw new CMSException(error, ex);
            }
        }

        #region Folder Presentation

        /// <summary>
        /// Gets the checked out documents within this folder.
        /// </summary>
        /// <param name="folderInfo">The folder to search.</param>
        /// <returns>The list of returned checked out documents.</returns>
        public List<IDocumentInfo> GetCheckedOutDocuments(IFolderInfo folderInfo, bool recursive)
        {
            try
            {
                UserLogonContext lc = UserLogonContextHelper.LogonContext;
                int executingUserId = lc.UserId;

                // Get a list of all documents
                List<IDocumentInfo> folders = GetAllDocuments(folderInfo, recursive, false);

                List<IDocumentInfo> checkedOutDocuments = new List<IDocumentInfo>();

                foreach (var document in folders)
                {
                    if (document.Owner == -1)
                    {
                        continue;
                    }

                    checkedOutDocuments.Add(document);
                }

                return checkedOutDocuments;
            }
            catch (NotAuthorizedException)
            {
                throw;
            }
            catch (Exception ex)
            {
                string error = "Failed to get checked out documents";
                CMSLogger.Logger.Error(error, ex);
                throw new CMSException(error);
            }
        }
        #endregion // Folder Presentation

        #region Remote Document Management Methods

        /// <summary>
        /// Returns the appropriate document info given a UniqueID
        /// </summary>
        /// <param name="uniqueId">The UniqueID of the DocumentInfo</param>
        /// <returns>The DocumentInfo that has that UniqueID</returns>
        public IDocumentInfo GetDocumentByUniqueId(Guid uniqueId)
        {
            UserLogonContext context = UserLogonContextHelper.LogonContext;
            CheckFeaturePermissions(DocumentModel.ModelName, context, new[] { "READ" });
            IDocumentInfo doc = DocumentDataTierManager.Instance.GetDocumentByUniqueID(uniqueId);
            if (doc != null)
            {
                CheckAclPermissions(DocumentModel.ModelName, doc.AccessControlList, context, new[] { "READ" });
            }
            return doc;
        }

        public bool IntegrationModeEnabled()
        {
            return ((DocumentDataTierManager.Instance as DocumentDataTier) != null);
        }

        #endregion

        #region DocumentShortcut

        private void CopySourceDocumentProperties(IDocumentShortcutInfo documentShortcutInfo, int userId)
        {
            var retainName = CMSConfigurationSettings.GetConfigBoolean("cms.doc.shortcut.docname.retain", false);
            if (!retainName)
            {
                return;
            }

            IDataDrivenInfo shortcutInfo = DataDrivenEntityPersistence.Instance.FindByPrimaryKey(DDMdlCache.Instance.GetModel("oe.docshortcut"), documentShortcutInfo.ID, null, false);
            IDataDrivenInfo originalInfo = DataDrivenEntityPersistence.Instance.FindByPrimaryKey(DDMdlCache.Instance.GetModel("oe.doc"), documentShortcutInfo.TargetDocumentId, null, false);

            bool update = DocumentShortcutHelper.CopyProperties(shortcutInfo, originalInfo);

            if (update)
            {
                DataDrivenEntityPersistence.Instance.Update(shortcutInfo.Model, ref shortcutInfo, null);
            }

            NotificationMgmtSessionSingleton.Session.Fire(new ObjectEventArgs(shortcutInfo.Model.ModelName, NotificationType.UPDATE, shortcutInfo, userId));
        }

        /// <summary>
        /// Creates a document shortcut within the specified folder.
        /// </summary>
        /// <param name="documentShortcutInfo">The document shortcut information.</param>
        /// <param name="parentDocInfo"> The parent document info.</param>
        /// <returns>The created document shortcut.</returns>
        public IDocumentShortcutInfo CreateShortcut(IDocumentShortcutInfo documentShortcutInfo, IDocumentInfo parentDocInfo)
        {
            if (documentShortcutInfo == null)
            {
                throw new ArgumentNullException("documentShortcutInfo");
            }

            if (documentShortcutInfo.ID != -1)
            {
                throw new ArgumentException("Cannot create documentShortcutInfo as ID has already been set");
            }

            UserLogonContext lc = UserLogonContextHelper.LogonContext;

            RoleController.Instance.Check(ShortcutModel.ModelName, new[] { "READ" }, lc.UserId);

            string reason = string.Empty;
            if (!DocumentHelper.IsValidDocumentName(documentShortcutInfo, documentShortcutInfo.Name, documentShortcutInfo.FolderID, out reason))
            {
                throw new ValidationException(reason);
            }

            try
            {
                IDataDrivenModel ddModel = ShortcutModel;

                #region Set Security
                // Set the security from the roles assigned to the shortcut feature
                // If this is not set the info gets the default security
                if (ddModel != null)
                {
                    IFeature feature = FeatureCache.Instance.GetFeature(ddModel.ModelName);
                    if (feature == null)
                    {
                        throw new Exception(string.Format("Cannot find feature for model with name {0}", ddModel.ModelName));
                    }

                    if (!(documentShortcutInfo is IMutableAccessControlList))
                    {
                        throw new Exception("This object does not support the ability to edit Access Control Lists");
                    }

                    List<IRoleToFeature> roleToFeatures = securityMgmtSession.GetRolesToFeatures(feature.Id);

                    List<AccessControlEntry> aceList = new List<AccessControlEntry>();

                    foreach (IRoleToFeature roleToFeature in roleToFeatures)
                    {
                        aceList.Add(new AccessControlEntry(roleToFeature.RoleId, roleToFeature.Permissions));
                    }

                    documentShortcutInfo.AccessControlList = new AccessControlList(aceList);
                }
#endregion // Security

                // Create a new unique ID
                documentShortcutInfo.ID = UidGenerater.GetInstance("doc").Next;

                // Get the users info
                IUserInfo userInfo = UserDataSession.Instance.FindByPrimaryKey(lc.UserId);
                if (userInfo == null)
                {
                    CMSLogger.Logger.ErrorFormat("CreateShortcut:Failed to get user for id {0}", lc.UserId);
                    return null;
                }

                // Run pre-create hooks
                if (!DDHooksHelper.RunPreCreateHooks(documentShortcutInfo, userInfo, typeof(IDDServerCrudHook)))
                {
                    CMSLogger.Logger.Warn(string.Format("CreateShortcut: pre create hook for {0}", documentShortcutInfo.ID));
                }

                // Create the shortcut
                DocumentDataTierManager.Instance.CreateShortcut(documentShortcutInfo, parentDocInfo);

                // Run post create hooks
                if (!DDHooksHelper.RunPostCreateHooks(documentShortcutInfo, userInfo, typeof(IDDServerCrudHook)))
                {
                    CMSLogger.Logger.Warn(string.Format("CreateShortcut: post create hook for {0}", documentShortcutInfo.ID));
                }

                // cache the result
                if (enableCaching)
                {
                    idToDocDict[documentShortcutInfo.ID] = documentShortcutInfo;
                }

                // Retain document name copy logic
                CopySourceDocumentProperties(documentShortcutInfo, lc.UserId);

                // Run workflow post-hooks
                DocumentHooksHelper.RunPostCreateHooks(documentShortcutInfo, lc.UserId);

                // Add to Notification framework.
                NotificationMgmtSessionSingleton.Session.Fire(new ObjectEventArgs(NotificationClass.WORKFLOW, NotificationType.CREATE, documentShortcutInfo, lc.UserId));

                var history = new DocumentHistoryInfo();
                history.DocumentId = documentShortcutInfo.ID;
                history.UserId = lc.UserId;
                history.Timestamp = DateTimeUtil.CurrentUtcTime;
                history.Action = DocumentHistoryInfo.Operations.IMPORTED;
                history.Version = documentShortcutInfo.VersionTag;
                history.VersionId = documentShortcutInfo.VersionId;
                history.Comment = string.Empty;
                DocumentAuditDataTier.Instance.Create(history);

                // Add this new info to the queue
                CMSIndexQueueUtility.Instance.AsyncAddToIndexQueue(documentShortcutInfo.ID, "oe.docshortcut", documentShortcutInfo.Name, NotificationType.UPDATE.ToString(), documentShortcutInfo);

                if (parentDocInfo != null)
                {
                    documentShortcutInfo.ParentDocumentId = parentDocInfo.ID;
                }

                return documentShortcutInfo;
            }
            catch (Exception e)
            {
                string error = "Failed to create document shortcut";
                CMSLogger.Logger.Error(error, e);
                throw new CMSException(error, e);
            }
        }
#endregion // DocumentShortcut

        /// <summary>
        /// Cancel purge document version task
        /// </summary>
        public void CancelDocumentVersionPurgeTask()
        {
            if (_tokenSource != null)
                _tokenSource.Cancel();
        }

        /// <summary>
        /// Purge multiple document seperately using tasks
        /// </summary>
        /// <param name="from">from date</param>
        /// <param name="to">to date</param>
        /// <param name="versionsToKeep">versions to keep</param>
        /// <param name="comment">comment</param>
        public void PurgeAction(DateTime from, DateTime to, int versionsToKeep, string comment)
        {
            // Get Context
            UserLogonContext lc = UserLogonContextHelper.LogonContext;
            IUserInfo userInfo = UserMgmtSingleton.Session.GetUserByID(lc.UserId);
            List<IDocumentVersionInfo> versions = DocumentDataTierManager.Instance.GetAllDocumentVersionsByDateRange(from, to);
            // keeps X amount of versions of a document with current document as highest version
            int versionsToObliviate = versionsToKeep;

            var sb = new StringBuilder();

            foreach (var docVersion in versions)
            {
                // if task cancel is true
                if (_tokenSource.Token.IsCancellationRequested)
                {
                    CMSLogger.Logger.Info("Purge Storage was cancelled during processing.");
                    _purgeCompleted = true;
                    _tokenSource.Token.ThrowIfCancellationRequested();
                }

                if (docVersion == null)
                {
                    continue;
                }

                // skip shortcuts
                if (docVersion is IDocumentShortcutInfo)
                {
                    continue;
                }

                // if current version is 1
                if (docVersion.Version == 1)
                {
                    continue;
                }

                // If a custom number of Versions to be kept is given
                if (docVersion.Version > versionsToObliviate)
                {
                    int latestVersionId = DocumentDataTierManager.Instance.GetLatestVersionId(docVersion.ID);

                    var document = DocumentDataTierManager.Instance.GetDocumentVersions(docVersion);

                    var docId = document?.Where(x => x.VersionId == latestVersionId)
                        .FirstOrDefault()?.Version;

                    int latestVersion = (int)docId;

                    // Skip if current version is top version
                    if (latestVersion == docVersion.Version)
                    {
                        continue;
                    }

                    string path = ServerDocumentHelper.MakeArchiveLocation(docVersion.FSID, docVersion.InfoID, docVersion.ID, docVersion.Version);

                    if (FileSystemLayer.FileExists(path))
                    {
                        FileSystemLayer.DeleteIfExists(path);

                        sb.Clear();
                        sb.Append(string.Format("Version {0} permanently deleted by User {1}.", docVersion.Version, userInfo.FriendlyName));

                        if (!string.IsNullOrEmpty(comment))
                        {
                            sb.Append(comment);
                        }

                        var history = new DocumentHistoryInfo();
                        history.DocumentId = docVersion.ID;
                        history.UserId = lc.UserId;
                        history.Action = DocumentHistoryInfo.Operations.DELETED;
                        history.Timestamp = DateTimeUtil.CurrentUtcTime;
                        history.VersionId = docVersion.VersionId;
                        history.Comment = sb.ToString();

                        DocumentAuditDataTier.Instance.Create(history);
                    }
                }
            }
            _purgeCompleted = true;
        }

        /// <summary>
        /// Purges Document Version
        /// </summary>
        /// <remarks> Implementation of the Purge Document Version Task.</remarks>
        /// <param name="from">from date</param>
        /// <param name="to">to date</param>
        /// <param name="comment">comment</param>
        public void PurgeDocumentVersions(DateTime from, DateTime to, int versionsToKeep, string comment)
        {
            _tokenSource = new CancellationTokenSource();
            CancellationToken token = _tokenSource.Token;

            ConcurrentBag<Task> tasks = new ConcurrentBag<Task>();

            Task docPurgeVersionTask = Task.Run(() => { PurgeAction(from, to, versionsToKeep, comment); }, token);

            tasks.Add(docPurgeVersionTask);

            try
            {
                Task.WhenAll(tasks.ToArray()).Wait();
            }
            catch (AggregateException)
            {
                CMSLogger.Logger.Info("\nAggregateException thrown\n Purge Storage was cancelled\n");
                _tokenSource.Dispose();
            }
        }

		#region Public Methods

		#region Find Operations

		/// <summary>
		/// Finds all shortcuts for the given document.
		/// </summary>
		/// <param name="documentId">The id of the document to find shortcuts for.</param>
		/// <returns>A list of document shortcuts for the given document.</returns>
		public List<IDocumentShortcutInfo> FindShortcuts(int documentId)
		{
			// Any failure below, including the type check on the returned rows, is logged once and
			// rethrown as a CMSException that carries the document id.
			try
			{
				UserLogonContext logonContext = UserLogonContextHelper.LogonContext;

				// This checks READ against the shortcut model, not the document model. A user with
				// document rights but no shortcut rights fails here.
				RoleController.Instance.Check(ShortcutModel.ModelName, new List<string>(new string[] { "READ" }), logonContext.UserId);

				List<IDocumentShortcutInfo> shortcuts = new List<IDocumentShortcutInfo>();
				List<IDocumentInfo> docs = DocumentDataTierManager.Instance.FindShortcuts(documentId);

				foreach (IDocumentInfo docInfo in docs)
				{
					// One row that is not a shortcut aborts the whole call. No partial list is
					// returned.
					if (!(docInfo is IDocumentShortcutInfo))
					{
						throw new CMSException("FindShortcuts returned a document that was not an IDocumentShortcutInfo ");
					}

					shortcuts.Add(docInfo as IDocumentShortcutInfo);
				}

				return shortcuts;
			}
			catch (Exception ex)
			{
				string msg = string.Format("Failed to find shortcuts for document {0}", documentId);

				CMSLogger.Logger.Error(msg, ex);

				throw new CMSException(msg, ex);
			}
		}

		#endregion

		#region Utility Methods

		/// <summary>
		/// Permanently deletes (aka purge) the documents.
		/// </summary>
		/// <param name="docInfos">A list of IDocumentInfo objects.</param>
		/// <returns>True if the document was deleted otherwise false.</returns>
		public bool PermanentlyDeleteDocuments(List<IDocumentInfo> docInfos)
		{
			// This stays true unless a purge throws. A failure throws straight out, so the method
			// never returns false.
			bool success = true;

			// An empty list is a successful no-op. A null list throws a NullReferenceException
			// here.
			if (docInfos.Count == 0)
				return success;

			// Documents are purged one at a time, with no shared transaction. If the third of five
			// fails, the first two stay purged and the last two are never attempted.
			foreach (IDocumentInfo info in docInfos)
			{
				try
				{
				    PermanentlyDeleteDocument(info);
				}
				catch (Exception ex)
				{
					success = false;
					throw new CMSException(string.Format("Failed to permanently delete document {0}", info.ID), ex);
				}
			}

			return success;
		}

		/// <summary>
		/// Permanently deletes (aka purge) the document.
		/// </summary>
		/// <param name="docInfo">IDocumentInfo object.</param>
		public void PermanentlyDeleteDocument(IDocumentInfo docInfo)
		{
			if (docInfo == null)
			{
				throw new ArgumentNullException("docInfo");
			}

			try
			{
				UserLogonContext logonContext = UserLogonContextHelper.LogonContext;

				CheckFeaturePermissions(DocumentModel.ModelName, logonContext, new string[] { "DELETE" });

				// The type is captured before the purge so the audit row below can choose its
				// version id.
				bool docIsShortcut = docInfo is IDocumentShortcutInfo;

				// History is written only when the archive reports a purge. A false result leaves
				// no audit row and no log entry.
				if (DocumentArchiveAccessManager.Instance.Purge(docInfo))
				{
					DocumentHistoryInfo docHistoryInfo = new DocumentHistoryInfo();
					docHistoryInfo.DocumentId = docInfo.ID;
					docHistoryInfo.UserId = logonContext.UserId;
					docHistoryInfo.Action = DocumentHistoryInfo.Operations.PERMANENTLY_DELETED;

					// The document may be a shortcut so check type
					docHistoryInfo.VersionId = docIsShortcut ? (docInfo as IDocumentShortcutInfo).VersionId : GetLatestVersionId(docInfo.ID);

					DocumentAuditDataTier.Instance.Create(docHistoryInfo);

					CMSLogger.Logger.Info(string.Format("User {0} permanently deleted document {1}", logonContext.UserId, docInfo.ID));
				}
			}
			catch (Exception ex)
			{
				CMSLogger.Logger.Error(ex);
				throw new CMSException(string.Format("Failed to permanently delete document {0}", docInfo.ID), ex);
			}
		}

		/// <summary>
		/// Gets a previously deleted document.
		/// </summary>
		/// <param name="documentId">The id of the document.</param>
		/// <returns>The regenerated document. If no deleted document is available null is returned. 
		/// This can happen if the document was permanently deleted through a purge or the document does not exist.</returns>
		public IDocumentInfo GetDeletedDocumentById(int documentId)
		{
			try
			{
				UserLogonContext logonContext = UserLogonContextHelper.LogonContext;

				// Viewing deleted documents needs only READ on the document model, not DELETE.
				CheckFeaturePermissions(DocumentModel.ModelName, logonContext, new string[] { "READ" });

				List<IDocumentInfo> docInfos = DocumentDataTierManager.Instance.GetDeletedDocumentById(documentId);

				// No rows means the document was purged or never existed. The caller gets null,
				// not an exception.
				if (docInfos.Count == 0)
				{
					return null;
				}

				// More than one row for an id is treated as an error. The catch below rethrows it
				// wrapped a second time.
				if (docInfos.Count > 1)
				{
					throw new CMSException(string.Format("More than one deleted document found for id", documentId));
				}

				return docInfos[0];
			}
			catch (Exception ex)
			{
				CMSLogger.Logger.Error(ex);
				throw new CMSException(string.Format("Failed to retrieve deleted document for id", documentId), ex);
			}
		}

		/// <summary>
		/// Gets a list of previously deleted documents without their binary form. 
		/// </summary>
		/// <param name="infoIds">A list of document ids.</param>
		/// <returns>A list of IDocumentInfo containing the deleted documents without their binary form.</returns>
		/// <remarks>If a document id does not exist or there is no deleted document for that id the database marker will
		/// be ignored.</remarks>
		public List<IDocumentInfo> GetDeleted(List<int> infoIds)
		{
			// Only null is rejected. An empty id list is passed through to the data tier.
			if (infoIds == null)
			{
				throw new ArgumentNullException("infoIds");
			}

			try
			{
				UserLogonContext logonContext = UserLogonContextHelper.LogonContext;

				CheckFeaturePermissions(DocumentModel.ModelName, logonContext, new string[] { "READ" });

				List<IDocumentInfo> infos = DocumentDataTierManager.Instance.GetDeleted(infoIds);
				List<IDocumentInfo> deletedDocs = new List<IDocumentInfo>();

				// The data tier can return markers with no archived copy. Only ids that the
				// archive still holds are returned, so the result can be shorter than the input.
				foreach (IDocumentInfo docInfo in infos)
				{
					// Determine if the document has a deleted version
					if (DocumentArchiveAccessManager.Instance.Exists(docInfo))
					{
						deletedDocs.Add(docInfo);
					}
				}

				return deletedDocs;
			}
			catch (Exception ex)
			{
				CMSLogger.Logger.Error(ex);
				throw new CMSException(string.Format("Failed to retrieve deleted documents for info ids"), ex);
			}
		}

		/// <summary>
		/// Gets deleted documents between a range.
		/// </summary>
		/// <param name="from">The start of the range.</param>
		/// <param name="to">The end of the range.</param>
		/// <returns>All deleted documents without their binary form between the given range.</returns>
		public BatchCollection<IDocumentInfo> GetDeleted(int from, int to)
		{
			// Equal bounds are allowed. Only a reversed range is rejected.
			if (to < from)
			{
				throw new ArgumentException("To query position cannot be less than query from position");
			}

			try
			{
				UserLogonContext logonContext = UserLogonContextHelper.LogonContext;

				CheckFeaturePermissions(DocumentModel.ModelName, logonContext, new string[] { "READ" });

				BatchCollection<IDocumentInfo> infos = DocumentDataTierManager.Instance.GetDeleted(to, from);
				List<IDocumentInfo> deletedDocs = new List<IDocumentInfo>();

				// The same archive filter applies to each batch, so a batch can return fewer items
				// than the range asked for.
				foreach (IDocumentInfo docInfo in infos.Items)
				{
					// Determine if the document has a deleted version
					if (DocumentArchiveAccessManager.Instance.Exists(docInfo))
					{
						deletedDocs.Add(docInfo);
					}
				}

				// Total is the count after filtering this batch, not the overall number of deleted
				// documents. Paging by Total alone can stop early.
				BatchCollection<IDocumentInfo> deleted = new BatchCollection<IDocumentInfo>();
				deleted.Items = deletedDocs;
				deleted.Total = deletedDocs.Count;
				return deleted;
			}
			catch (Exception ex)
			{
				CMSLogger.Logger.Error(ex);
				throw new CMSException(string.Format("Failed to retrieve deleted documents between {0} and {1}", from, to), ex);
			}
		}

		/// <summary>
		/// Gets a mapping of the document id to the respective access control for all specified documents
		/// </summary>
		/// <param name="documentIds">The list of document ids to get the access control lists for.</param>
		/// <returns>A map of the document id to the associated access control object, or an emtpy dictionary if issue occurs.</returns>
		public Dictionary<int, AccessControlList>  GetAccessControlLists(List<int> documentIds)
		{
			// An empty list returns an empty map without a data-tier call. A null list throws a
			// NullReferenceException.
			if (documentIds.Count == 0)
				return new Dictionary<int, AccessControlList>();
			return DocumentDataTierManager.Instance.GetAccessControlLists(documentIds);
		}

		#endregion

		#endregion

		/// <summary>
		/// Move the document shortcut from the current folder to a given target
		/// folder and target infotype.  Also sets the parent document id.
		/// </summary>
		/// <param name="docInfo">the document to move.</param>
		/// <param name="toFsid">folder/search service of the destination folder.</param>
		/// <param name="toInfoId">infotype id of the destination folder.</param>
		/// <param name="toFolderId">id of the destination folder.</param>
		/// <param name="toParentDocumentId">id of the parent of the document to move.</param>
		/// <returns>The moved document and its child documents.</returns>
		/// <exception cref="CMSException">
		/// on error.
		/// </exception>
		private List<IDocumentInfo> MoveShortcutDocument(IDocumentInfo docInfo,
			int toFsid, int toInfoId,
			int toFolderId,
			int toParentDocumentId)
		{
			// -1 is the "unset" id for the destination values. The parent document id is not
			// checked, so -1 there is passed through.
			if (docInfo == null ||
				toFsid == -1 ||
				toInfoId == -1 ||
				toFolderId == -1)
			{
				throw new ArgumentNullException();
			}

			// Refresh the document info to make sure it has not been 
			// removed during the checkout.
			// If it has thrown an exception and optimisitically release the lock
			int docId = docInfo.ID;

			// The caller's copy may be stale. Moving the re-read copy keeps the name check and the
			// folder id given to PerformMove current.
			docInfo = GetDocument(docId);

			if (docInfo == null)
			{
				String message = string.Format("Failed to move document as document was not found - {0}", docId);

				CMSLogger.Logger.Error(message);

				throw new CMSException(message);
			}

			string errorMessage = string.Empty;

			// The name is checked against the destination folder before anything is moved. A clash
			// fails with no change made.
			if (!DocumentHelper.IsValidDocumentName(docInfo, docInfo.Name, toFolderId, out errorMessage))
			{
				throw new ValidationException(errorMessage);
			}

			try
			{
				// Before the move get the child documents
				List<IDocumentInfo> childDocs = this.GetChildDocuments(docInfo.ID, true);
				List<IDocumentInfo> moved = new List<IDocumentInfo>();

				// The parent moves first. Each child below is then pointed at the parent's id in
				// its new location.
				PerformMove(docInfo, toFsid, toInfoId, toFolderId, toParentDocumentId);
				moved.Add(docInfo);

				// Set the new parent document the document
				docInfo.ParentDocumentId = toParentDocumentId;

				// Update any child documents to point to new parent folder. This work in conjuction with the updates from the stored procedure.
				foreach (IDocumentInfo childInfo in childDocs)
				{
					// Children keep the parent document's id as their parent but take the
					// destination folder, infotype and folder service.
					PerformChildMove(childInfo, toFsid, toInfoId, toFolderId, docInfo.ID);
					moved.Add(childInfo);
				}

				int userId = UserLogonContextHelper.LogonContext.UserId;

				NotificationMgmtSessionSingleton.Session.Fire(new ObjectEventArgs(NotificationClass.DOCUMENT, NotificationType.UPDATE, docInfo, userId));

				// Child notifications fire only after every move has succeeded, so listeners never
				// see a half-moved set. PerformMove also fires its own update per document.
				foreach (var childDoc in childDocs)
				{
					NotificationMgmtSessionSingleton.Session.Fire(new ObjectEventArgs(NotificationClass.DOCUMENT, NotificationType.UPDATE, childDoc, userId));
				}

				return moved;
			}
			catch (Exception e)
			{
				string msg = string.Format("Failed to move shortcut document {0} for user [{1}]", docInfo, UserLogonContextHelper.LogonContext.UserId);

				CMSLogger.Logger.Error(msg, e);

				// The original exception is logged here but not attached to the thrown one.
				throw new CMSException(msg);
			}
		}

        /// <summary>
        /// Copy the folder object to a new parent folder object in the same DMS.
        /// </summary>
        /// <param name="folderToCopy">IFolderInfo folder to copy</param>
        /// <param name="parentFolderToCopyTo">IFolderInfo target folder to copy the folder into</param>
        /// <param name="toFsId">int for folder system id for the current dms</param>
        /// <param name="toInfoId">int for folder info id for the current dms</param>
        /// <param name="progressUpdater">IProgressServerUpdater for Progress notification  </param>
        /// <returns>new copy of the folder to copy.</returns>
        private IFolderInfo CopyFolderRecursive(IFolderInfo folderToCopy, IFolderInfo parentFolderToCopyTo, int toFsId, int toInfoId, IProgressServerUpdater progressUpdater)
		{
			// The target subfolder is created first so the copied documents have a folder id to go
			// into.
			IParentFolderInfo fc  = DocumentFolderMgmtSessionSingleton.Instance.CreateSubFolder(parentFolderToCopyTo.ID, folderToCopy.Name) as IParentFolderInfo;

            //copy the documents in the current folder
			List<IDocumentInfo> docs = GetDocuments(folderToCopy.ID);

			foreach (IDocumentInfo docInfo in docs)
			{
                //update progress bar if described
				try { progressUpdater.Update(1, 1, string.Format("Copying '{0}'", docInfo.Name)); } catch(Exception) {  }

                // -1 means no parent document. Each copy keeps its source name.
                Copy(docInfo, toFsId, toInfoId, fc.ID,  -1, docInfo.Name, true);
			}

            //find the sub folders and copy them after the documents in the current folder
			List<IFolderInfo> subFolders = DocumentFolderMgmtSessionSingleton.Instance.GetSubFolders(folderToCopy.ID);

			// Subfolders are copied depth-first after the current folder's documents. Tree depth
			// bounds the recursion depth.
			foreach (IFolderInfo subFolder in subFolders)
			{
				CopyFolderRecursive(subFolder, fc, toFsId, toInfoId, progressUpdater);
			}

			return fc;
		}

		/// <summary>
		/// Gets all documents from the folder using an iterative approach.
		/// </summary>
		/// <param name="folderInfo"></param>
		/// <param name="recursive"></param>
		/// <param name="applySecurity"></param>
		/// <returns></returns>
		private List<IDocumentInfo> GetAllDocuments(IFolderInfo folderInfo, bool recursive, bool applySecurity)
		{
			List<IDocumentInfo> allDocuments = null;
			if (applySecurity)
			{
				// This path filters by the caller's rights. The branch below reads the raw folder
				// contents with no security applied.
				allDocuments = GetDocuments(folderInfo.ID);
			}
			else
			{
				allDocuments = DocumentDataTierManager.Instance.GetDocuments(folderInfo.ID, null, null, false, false).Values;
			}
			if (recursive)
			{
				List<IFolderInfo> subFolders = DocumentFolderMgmtSessionSingleton.Instance.GetSubFolders(folderInfo.ID);
				foreach (IFolderInfo subFolder in subFolders)
				{
					// Results are appended into the list returned for the top folder, in
					// depth-first order.
					allDocuments.AddRange(GetAllDocuments(subFolder, recursive, applySecurity));
				}
			}
			return allDocuments;
		}

		/// <summary>
		/// Moves the current folder from either the root folder or from any folder and moves it to the specified folder.
		/// Documents/sub-folders get the info type/folder system id of the new parent folder.
		/// </summary>
		/// <param name="folderToMove">The folder to move</param>
		/// <param name="parentFolderToMoveTo">The folder to move to (cannout be null).</param>
		/// <param name="toFsId"></param>
		/// <param name="toInfoId"></param>
		/// <returns>The moved folder</returns>
		private IFolderInfo MoveFolderRecursive(IFolderInfo folderToMove, IFolderInfo parentFolderToMoveTo, int toFsId, int toInfoId, ProgressWrapper progress)
		{
			// The folder row is moved first. The documents are then moved within the same folder
			// id only to take the new folder service and infotype.
			DocumentFolderMgmtSessionSingleton.Instance.Move(folderToMove, parentFolderToMoveTo);

			List<IDocumentInfo> docs = GetDocuments(folderToMove.ID);

			foreach (IDocumentInfo documentInfo in docs)
			{
				// The progress count advances once per document, not per folder.
				progress.UpdateNext(string.Format("Moving '{0}'", documentInfo.Name));

				Move(documentInfo, toFsId, toInfoId, folderToMove.ID, -1);
			}

			List<IFolderInfo> subFolders = DocumentFolderMgmtSessionSingleton.Instance.GetSubFolders(folderToMove.ID);

			foreach (IFolderInfo subFolder in subFolders)
			{
				// Subfolders stay under this folder, which keeps its id, so only their service and
				// infotype change.
				MoveFolderRecursive(subFolder, folderToMove, toFsId, toInfoId, progress);
			}
			return folderToMove;
		}

		private List<IDocumentInfo> GetAllowedDocuments(List<IDocumentInfo> documents, UserLogonContext context, IList<string> operations)
		{
			// An empty input list is returned as is, not as a copy.
			if (documents.Count == 0)
				return documents;
			List<IDocumentInfo> ret = new List<IDocumentInfo>();
			
			IUserInfo user = UserDataSession.Instance.FindByPrimaryKey(context.UserId);
						
			foreach (IDocumentInfo doc in documents)
			{
				// Documents whose infotype has no cached library skip the library rules and go
				// straight to the ACL check at the end.
				if (DocumentLibraryUtil.Instance.LibraryCache.ContainsKey(doc.InfoID))
				{
					var library = DocumentLibraryUtil.Instance.LibraryCache[doc.InfoID];

					// check if priv. library of the user
					int userId = InfoBase.INVALID_ID;
					// A library named by a user id marks a personal library. When the name is not
					// numeric, TryParse leaves 0, so only a user with id 0 could match.
					int.TryParse(library.Name, out userId);

					// In the user's own private tagged feature library, only the ACL decides. The
					// owner-role check below is skipped.
					if (userId == user.ID && library.IsFeature && library.IsPublic == false && library.HasTags)
					{
						if (AccessControlListController.HasPermission(user, doc.ModelId, doc.AccessControlList, operations))
						{
							ret.Add(doc);
						}
						continue;
					}

					// The following logic has been placed here since the Document Name is used for permission instead to
					// the Portal field.
					if (library.IsPublic == false)
					{
						// Private library so check if user is in one of the library owners
						bool userIsOwner = false;

						foreach (IUserRoleInfo roleInfo in library.Owners)
						{
							if (user.HasRole(roleInfo.Name))
							{
								userIsOwner = true;
								break;
							}
						}

						if (!userIsOwner)
						{
                            // Continue to next document
							continue;
						}
					}
				}
				if (AccessControlListController.HasPermission(user, doc.ModelId, doc.AccessControlList, operations))
				{
					ret.Add(doc);
				}
			}

			return ret;
		}

		#region Mgmt session Helper methods.
		/// <summary>
		///	Check business rules for document CRUDT operations
		/// </summary>
		/// <param name="featureName">the name of the feature as in the Feature table.</param>
		/// <param name="logonContext">the logon context.</param>
		/// <param name="operations">a list of operations that the current user will be checked 
		/// to see if they can perform the operation.</param>
		private void CheckFeaturePermissions(string featureName,
			UserLogonContext logonContext,
			params string[] operations)
		{
            // The check is made against the document model's name, whichever feature name is
            // passed. If that model is not loaded, no role check happens.
            var model = DocumentModel;
            if (model == null)
            {
                return;
            }
            RoleController.Instance.Check(model.ModelName, operations, logonContext.UserId);
		}

		private void CheckAclPermissions(string featureName, AccessControlList accessControlList, UserLogonContext logonContext, params string[] operations)
		{
			// If the named model is not loaded, the ACL check is skipped. Any other feature name
			// is always checked.
			if (featureName == ShortcutModel.ModelName)
			{
				if (ShortcutModel == null)
					return;
			}
			else if (featureName == DocumentModel.ModelName)
			{
				if (DocumentModel == null)
					return;
			}

			IUserInfo user = UserDataSession.Instance.FindByPrimaryKey(logonContext.UserId);

			AccessControlListController.Check(user, featureName, accessControlList, operations);
		}

		private DataDriven.IDataDrivenModel ShortcutModel
		{
			get
			{
				return DDMdlCache.Instance.GetModel("oe.docshortcut");
			}
		}

		private DataDriven.IDataDrivenModel DocumentModel
		{
			get
			{
				return DDMdlCache.Instance.GetModel("oe.doc");
			}
		}

		private List<IDocumentInfo> GetRootDocumentsRecursive(IFolderInfo folderInfo, List<IDocumentInfo> documents)
		{
			List<IDocumentInfo> rootDocuments = new List<IDocumentInfo>();
			List<IFolderInfo> subFolders = DocumentFolderMgmtSessionSingleton.Instance.GetSubFolders(folderInfo.ID);

			foreach (IFolderInfo subFolder in subFolders)
			{
				rootDocuments.AddRange(GetDocuments(subFolder.ID));

				GetRootDocumentsRecursive(subFolder, documents);
			}

			return rootDocuments;
		}

		private int AddDocument(ref IDocumentInfo documentInfo, IDocumentInfo parentDocInfo, int userId, bool fireNotification = true)
		{
			if (CMSLogger.Logger.IsDebugEnabled)
				CMSLogger.Logger.Debug(string.Format("Adding the document [{0}] to {1} for User {2}.", documentInfo.Name, documentInfo.InfoID, userId));
			
			// When enabled (off by default), the supplied modified date is replaced with the
			// current UTC time.
			if (CMSConfigurationSettings.GetConfigBoolean("cms.document.overwrite.dates", false))
			{
				documentInfo.Modified = DateTimeUtil.CurrentUtcTime;
			}
			
			// Setup a User Info object for hook processing
			IUserInfo userInfo = UserDataSession.Instance.FindByPrimaryKey(userId);

			// Check that we found the user
			if (userInfo == null)
			{
				CMSLogger.Logger.ErrorFormat("AddDocument:Could not lookup user {0}", userId);

				// Failures here return -1 instead of throwing, so callers must test the id.
				return -1;
			}

			// Run the Pre Hooks
			if (!DDHooksHelper.RunPreCreateHooks(documentInfo, userInfo, typeof(IDDServerCrudHook)))
			{
				CMSLogger.Logger.ErrorFormat("AddDocument: pre hooks failed for document {0}", documentInfo.ID);

				return -1;
			}

			// Set to invalid id for comparison later
			int id = -1;

			// A parent document creates a linked record. Otherwise a standalone document is
			// created.
			if (parentDocInfo == null)
				id = DocumentDataTierManager.Instance.Create(ref documentInfo);
			else
				id = DocumentDataTierManager.Instance.CreateLinked(ref documentInfo, parentDocInfo);

			// Run the Post Hooks
			if (!DDHooksHelper.RunPostCreateHooks(documentInfo, userInfo, typeof(IDDServerCrudHook)))
			{
				CMSLogger.Logger.Warn(string.Format("AddDocument: post hooks failed for document {0}", documentInfo.ID));

				return -1;
			}

			// Only a fully successful add raises the created event, unless the import asked for none.
			if (fireNotification)
				NotificationMgmtSessionSingleton.Session.Fire(new ObjectEventArgs(NotificationClass.DOCUMENT, NotificationType.CREATE, documentInfo, userId));

			return id;
		}

		private void InternalUpdate(ref IDocumentInfo docInfo, int userId)
		{
			// Set the user in document info
			docInfo.LastModifiedBy = userId;

			if (docInfo is IDocumentShortcutInfo)
			{
				DocumentDataTierManager.Instance.UpdateShortcut(ref docInfo);
			}
			else
			{
				DocumentDataTierManager.Instance.Update(ref docInfo);
			}

			// The cache is refreshed after the write so later reads see the updated document.
			if (enableCaching)
				idToDocDict[docInfo.ID] = docInfo;

			// Trigger notification
			NotificationMgmtSessionSingleton.Session.Fire(new ObjectEventArgs(NotificationClass.DOCUMENT, NotificationType.UPDATE, docInfo, userId));

			// Workflow documents are queued by that helper. Only when it declines is the plain
			// index queue used, keyed by model name.
			if (!AddWorkFlowDocumentCheckAsynchAddToIndexQueue(docInfo, NotificationType.UPDATE))
			{
				CMSIndexQueueUtility.Instance.AsyncAddToIndexQueue(docInfo.ID, (docInfo is IDocumentShortcutInfo) ? "oe.docshortcut" :
				"oe.doc", docInfo.Name, NotificationType.UPDATE.ToString(), docInfo);
			}
		}

		private Dictionary<int, IDocumentInfo> InternalCheckoutForMove(List<IDocumentInfo> allDocs)
		{
			UserLogonContext logonContext = UserLogonContextHelper.LogonContext;
			List<IDocumentInfo> checkedOut = new List<IDocumentInfo>();
			Dictionary<int, IDocumentInfo> alreadyCheckedOut = new Dictionary<int, IDocumentInfo>();

			foreach (IDocumentInfo doc in allDocs)
			{
				// An owner of -1 means the document is not checked out and is free to take.
				if (doc.Owner == -1)
					continue;
				if (doc.Owner == logonContext.UserId)
					alreadyCheckedOut[doc.ID] = doc;
				else
					checkedOut.Add(doc);
			}

			// All documents are checked before any checkout, so a conflict leaves nothing checked
			// out by this call.
			if (checkedOut.Count > 0)
			{
				string message = string.Format("Cannot move folder. {0} document(s) are not available for checkout as they are checked out to other users.", checkedOut.Count);

				throw new CMSException(message);
			}

			for (int i = 0; i < allDocs.Count; i++)
			{
				IDocumentInfo doc = allDocs[i];
				if (alreadyCheckedOut.ContainsKey(doc.ID))
					continue;
				DocumentDataTierManager.Instance.Checkout(ref doc, logonContext.UserId, string.Empty);
				// Checked-out documents are dropped from the cache so the next read reflects the
				// new owner.
				if (idToDocDict.Contains(doc.ID))
				{
					idToDocDict.Remove(doc);
				}
			}

			// The caller gets the ones this user already held, so it can tell them apart from
			// those checked out here.
			return alreadyCheckedOut;
		}

		private void ThrowDocNotCheckedOutException(IDocumentInfo docInfo)
		{
			string message = string.Format("Document '{0}' not checked out", docInfo.Name);

			CMS.Business.Doc.Exceptions.DocumentNotCheckedOutException ex = new DocumentNotCheckedOutException(message);
			ex.DocumentName = docInfo.Name;

			CMSLogger.Logger.Error(message);

			throw ex;
		}

		private void PerformMove(IDocumentInfo docInfo, int toFsid, int toInfoId, int toFolderId, int toParentDocId)
		{
			UserLogonContext logonContext = UserLogonContextHelper.LogonContext;

			docInfo.LastModifiedBy = logonContext.UserId;

			bool isShortcutMove = docInfo is IDocumentShortcutInfo;

			// Get the user - needed for move hooks
			IUserInfo movingUser = UserDataSession.Instance.FindByPrimaryKey(logonContext.UserId);
			// With no user found, nothing is moved, no hooks run and nothing is logged beyond this
			// error. The caller is not told.
			if (movingUser == null)
			{
				CMSLogger.Logger.ErrorFormat("PerformMove:Failed to get user for id {0}", logonContext.UserId);

				return;
			}
			//Run the pre update hooks
			if (!DDHooksHelper.RunPreUpdateHooks(docInfo, movingUser, typeof(IDDServerCrudHook)))
			{
					CMSLogger.Logger.Warn(string.Format("PerformMove: pre update hook for {0}", docInfo.ID));
			}

			// The source folder id is read before it is overwritten below.
			DocumentDataTierManager.Instance.Move(docInfo.ID, toFsid, toInfoId, docInfo.FolderID, toFolderId, toParentDocId, isShortcutMove);

			if (!DDHooksHelper.RunPreUpdateHooks(docInfo, movingUser, typeof(IDDServerCrudHook)))
			{
				CMSLogger.Logger.Warn(string.Format("PerformMove: pre update hook for {0}", docInfo.ID));
			}

			// The in-memory copy is updated only after the data tier move succeeds.
			docInfo.FolderID = toFolderId;
			docInfo.FSID = toFsid;
			docInfo.InfoID = toInfoId;

			if (enableCaching)
				idToDocDict[docInfo.ID] = docInfo;

			NotificationMgmtSessionSingleton.Session.Fire(new ObjectEventArgs(NotificationClass.DOCUMENT, NotificationType.UPDATE, docInfo, logonContext.UserId));

			if (!AddWorkFlowDocumentCheckAsynchAddToIndexQueue(docInfo, NotificationType.UPDATE))
			{
				CMSIndexQueueUtility.Instance.AsyncAddToIndexQueue(docInfo.ID, (docInfo is IDocumentShortcutInfo) ? "oe.docshortcut" :
				"oe.doc", docInfo.Name, NotificationType.UPDATE.ToString(), docInfo);
			}

			DocumentHistoryInfo docHistory = new DocumentHistoryInfo();
			docHistory.DocumentId = docInfo.ID;
			docHistory.UserId = logonContext.UserId;
			docHistory.Action = DocumentHistoryInfo.Operations.MOVED;
			docHistory.Timestamp = DateTimeUtil.CurrentUtcTime;

			// Shortcut may not have a version id so call different method.
			if (!(docInfo is IDocumentShortcutInfo))
			{
				docHistory.VersionId = GetLatestVersionId(docInfo.ID);
			}

			DocumentAuditDataTier.Instance.Create(docHistory);
			}
		#endregion

        #region Import, check-out, follow-ups and activities

        public int SiteId
        {
            get { return siteId; }
        }

        /// <summary>
        /// A new document id, from the documents' id generator.
        /// </summary>
        public int GetUID
        {
            get { return UidGenerater.GetInstance(DocumentDataTierManager.DOC_UID).Next; }
        }

        public Dictionary<string, IFileIndexer> ExtIndexerDict
        {
            get { return extIndexerDict; }
        }

        public string ServerLocalAppDataPath()
        {
            return Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
        }

        /// <summary>
        /// Another document management system is in use when a custom data tier plugin holds the documents.
        /// </summary>
        public bool UseCustomDMS()
        {
            return !(DocumentDataTierManager.Instance is DocumentDataTier);
        }

        public void Import(ref IDocumentInfo docInfo, IFileTransferContext ftContext, bool fireNotifications = true)
        {
            Import(ref docInfo, ftContext, string.Empty, fireNotifications);
        }

        public void Import(ref IDocumentInfo docInfo, IFileTransferContext ftContext, string comment, bool fireNotifications = true)
        {
            ImportLinked(ref docInfo, null, ftContext, comment, fireNotifications);
        }

        /// <summary>
        /// Imports the transferred file as version 1 of a new document: in its folder, or linked under
        /// parentDocInfo when one is given. The file goes into the archive, the document and its first
        /// version into the database, then it is queued for indexing and its history starts.
        /// </summary>
        public void ImportLinked(ref IDocumentInfo docInfo, IDocumentInfo parentDocInfo, IFileTransferContext ftContext, string comment, bool fireNotification = true)
        {
            if (docInfo == null || ftContext == null)
            {
                throw new ArgumentNullException();
            }

            string message = string.Empty;
            if (!DocumentHelper.IsValidDocumentName(docInfo, docInfo.Name, docInfo.FolderID, out message))
            {
                throw new ValidationException(message);
            }

            UserLogonContext logonContext = UserLogonContextHelper.LogonContext;
            try
            {
                CheckFeaturePermissions(DocumentModel.ModelName, logonContext, AccessType.CREATE);

                string uniqueName = ftContext.UniqueName;
                if (docInfo.MasterSite == siteId && !FileSystemLayer.FileExists(uniqueName))
                {
                    throw new CMSException("Cannot import document as transfered file was not found - " + uniqueName);
                }

                if (docInfo.ID == InfoBase.INVALID_ID)
                {
                    docInfo.ID = GetUID;
                }
                docInfo.Version = 1;
                docInfo.Owner = InfoBase.INVALID_ID;
                docInfo.CreatedBy = logonContext.UserId;
                docInfo.LastModifiedBy = logonContext.UserId;
                if (docInfo.MasterSite == siteId)
                {
                    docInfo.Size = FileSystemLayer.GetFileSize(uniqueName);
                    if (CMSConfigurationSettings.GetConfigBoolean("cms.document.checkpagecount", true))
                    {
                        docInfo.PageCount = GetPageCount(uniqueName, docInfo.Name);
                    }
                }

                DocumentArchiveAccessManager.Instance.Upload(docInfo, SiteId, uniqueName, false);

                int versionId = AddDocument(ref docInfo, parentDocInfo, logonContext.UserId, fireNotification);
                if (versionId == InfoBase.INVALID_ID)
                {
                    throw new CMSException("The document was not stored: " + docInfo);
                }
                if (parentDocInfo != null)
                {
                    docInfo.ParentDocumentId = parentDocInfo.ID;
                }
                if (enableCaching)
                {
                    idToDocDict[docInfo.ID] = docInfo;
                }

                DocumentHooksHelper.RunPostCreateHooks(docInfo, logonContext.UserId);

                if (!AddWorkFlowDocumentCheckAsynchAddToIndexQueue(docInfo, NotificationType.CREATE))
                {
                    CMSIndexQueueUtility.Instance.AsyncAddToIndexQueue(docInfo.ID, "oe.doc", docInfo.Name, NotificationType.CREATE.ToString(), docInfo);
                    if (docInfo.MasterSite == siteId && contentExtensions.Contains(FileSystemLayer.GetExtension(docInfo.Name), StringComparer.OrdinalIgnoreCase))
                    {
                        CMSIndexQueueUtility.Instance.AsyncAddToIndexQueue(docInfo.ID, "oe.doccontent", docInfo.Name, NotificationType.CREATE.ToString(), docInfo);
                    }
                }

                DocumentAuditDataTier.Instance.Create(new DocumentHistoryInfo
                {
                    DocumentId = docInfo.ID,
                    UserId = logonContext.UserId,
                    Timestamp = DateTimeUtil.CurrentUtcTime,
                    Action = DocumentHistoryInfo.Operations.IMPORTED,
                    Version = docInfo.VersionTag,
                    Comment = comment,
                    VersionId = versionId
                });
            }
            catch (NotAuthorizedException)
            {
                throw;
            }
            catch (Exception e)
            {
                string msg = string.Format("Failed to import document {0}", docInfo);
                CMSLogger.Logger.Error(msg, e);
                throw new CMSException(msg);
            }
        }

        public void Checkin(ref IDocumentInfo docInfo, IFileTransferContext ftContext, string comment)
        {
            Checkin(ref docInfo, ftContext, comment, true);
        }

        /// <summary>
        /// Checks the stored document out to the logged-on user on ownerMachine; one that another user
        /// holds is refused (DocumentCheckedOutException).
        /// </summary>
        public bool Checkout(ref IDocumentInfo docInfo, string ownerMachine)
        {
            if (docInfo == null || string.IsNullOrEmpty(ownerMachine))
            {
                throw new ArgumentNullException();
            }

            UserLogonContext logonContext = UserLogonContextHelper.LogonContext;
            try
            {
                CheckFeaturePermissions(DocumentModel.ModelName, logonContext, AccessType.UPDATE);
                IDocumentInfo stored = GetDocument(docInfo.ID);
                if (stored == null)
                {
                    throw new CMSException("Failed to checkout document as document not found - " + docInfo.ID);
                }
                CheckAclPermissions(DocumentModel.ModelName, stored.AccessControlList, logonContext, AccessType.UPDATE);
                if (stored.Owner != InfoBase.INVALID_ID && stored.Owner != logonContext.UserId)
                {
                    throw new DocumentCheckedOutException(string.Format("Document '{0}' is checked out to user [{1}].", stored.Name, stored.Owner));
                }

                if (!DocumentDataTierManager.Instance.Checkout(ref stored, logonContext.UserId, ownerMachine))
                {
                    return false;
                }
                docInfo = stored;
                if (enableCaching)
                {
                    idToDocDict[docInfo.ID] = docInfo;
                }

                NotificationMgmtSessionSingleton.Session.Fire(new ObjectEventArgs(NotificationClass.DOCUMENT, NotificationType.UPDATE, docInfo, logonContext.UserId));
                Log(docInfo, DocumentHistoryInfo.Operations.CHECKEDOUT, ownerMachine);
                return true;
            }
            catch (NotAuthorizedException)
            {
                throw;
            }
            catch (DocumentCheckedOutException)
            {
                throw;
            }
            catch (Exception e)
            {
                string msg = string.Format("Failed to checkout document [{0}] for user [{1}]", docInfo.ID, logonContext.UserId);
                CMSLogger.Logger.Error(msg, e);
                throw new CMSException(msg);
            }
        }

        /// <summary>
        /// Releases the document from whoever has it checked out, its changes discarded.
        /// </summary>
        public IDocumentInfo UndoCheckout(int docId)
        {
            if (docId == InfoBase.INVALID_ID)
            {
                throw new ArgumentNullException();
            }

            UserLogonContext logonContext = UserLogonContextHelper.LogonContext;
            try
            {
                CheckFeaturePermissions(DocumentModel.ModelName, logonContext, AccessType.UPDATE);
                IDocumentInfo docInfo = GetDocument(docId);
                if (docInfo == null)
                {
                    throw new CMSException("Failed to undo the checkout as document not found - " + docId);
                }
                CheckAclPermissions(DocumentModel.ModelName, docInfo.AccessControlList, logonContext, AccessType.UPDATE);
                if (docInfo.Owner == InfoBase.INVALID_ID)
                {
                    return docInfo;
                }

                DocumentDataTierManager.Instance.UndoCheckout(ref docInfo);
                if (enableCaching)
                {
                    idToDocDict[docInfo.ID] = docInfo;
                }

                NotificationMgmtSessionSingleton.Session.Fire(new ObjectEventArgs(NotificationClass.DOCUMENT, NotificationType.UPDATE, docInfo, logonContext.UserId));
                Log(docInfo, DocumentHistoryInfo.Operations.UNDONE, string.Empty);
                return docInfo;
            }
            catch (NotAuthorizedException)
            {
                throw;
            }
            catch (Exception e)
            {
                string msg = string.Format("Failed to undo the checkout of document [{0}] for user [{1}]", docId, logonContext.UserId);
                CMSLogger.Logger.Error(msg, e);
                throw new CMSException(msg);
            }
        }

        public void AddToDocumentHistory(IDocumentAuditInfo documentHistory)
        {
            DocumentAuditDataTier.Instance.Create(documentHistory);
        }

        /// <summary>
        /// The documents of the folder and of all its sub folders that the user may read.
        /// </summary>
        public List<IDocumentInfo> GetRootDocumentsRecursive(IFolderInfo folderInfo)
        {
            return GetAllDocuments(folderInfo, true, true);
        }

        /// <summary>
        /// Moves each document's files to the secondary archive. With an end time (a time of day, as
        /// "7AM"), the move pauses at the next such time and answers false, to go on at the next run.
        /// </summary>
        public bool MoveAllClosedCasesDocsToSecondaryArchive(List<IDocumentInfo> docs, string endTime = "")
        {
            DateTime stopAt = DateTime.MaxValue;
            if (!string.IsNullOrEmpty(endTime))
            {
                stopAt = DateTime.Parse(endTime, System.Globalization.CultureInfo.InvariantCulture);
                if (stopAt <= DateTime.Now)
                {
                    stopAt = stopAt.AddDays(1);
                }
            }

            foreach (IDocumentInfo doc in docs)
            {
                if (DateTime.Now >= stopAt)
                {
                    CMSLogger.Logger.Info("Moving the closed matters' documents to the secondary archive paused at " + endTime);
                    return false;
                }
                if (!DocumentArchiveAccessManager.Instance.MoveToSecondary(doc))
                {
                    CMSLogger.Logger.Warn("Failed to move document to the secondary archive - " + doc);
                }
            }
            return true;
        }

        public bool SetFollowUp(IFollowUpInfo followUpInfo, IUserInfo userInfo)
        {
            if (!(followUpInfo is IDocumentInfo))
            {
                return false;
            }
            try
            {
                bool set = DocumentDataTierManager.Instance.SetFollowUp(followUpInfo);
                if (set)
                {
                    NotificationMgmtSessionSingleton.Session.Fire(new ObjectEventArgs(NotificationClass.DOCUMENT, NotificationType.UPDATE, followUpInfo, userInfo.ID));
                }
                return set;
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
            }
            return false;
        }

        public bool RemoveFollowUp(IFollowUpInfo followUpInfo, IUserInfo userInfo)
        {
            if (!(followUpInfo is IDocumentInfo))
            {
                return false;
            }
            try
            {
                bool removed = FollowUpDataSession.Instance.Delete(followUpInfo);
                if (removed)
                {
                    NotificationMgmtSessionSingleton.Session.Fire(new ObjectEventArgs(NotificationClass.DOCUMENT, NotificationType.UPDATE, followUpInfo, userInfo.ID));
                }
                return removed;
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
            }
            return false;
        }

        public FollowUpIterator GetFollowUps(IUserInfo userInfo, DateTime start, DateTime end)
        {
            try
            {
                ArrayList followUps = new ArrayList();
                foreach (IFollowUpInfo followUp in DocumentDataTierManager.Instance.FindDocumentFollowUps(userInfo, start, end))
                {
                    if (followUp.IsActive(userInfo, start, end))
                    {
                        followUps.Add(followUp);
                    }
                }
                return new FollowUpIterator(followUps);
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
            }
            return null;
        }

        /// <summary>
        /// The record's documents, each with its created time.
        /// </summary>
        public Dictionary<int, DateTime> GetActivityItems(IDDInfoDescriptor infoDes)
        {
            return GetDocuments(infoDes).ToDictionary(d => d.ID, d => d.Created);
        }

        public List<IInfo> GetActivityItems(List<int> ids)
        {
            return GetDocuments(ids).Cast<IInfo>().ToList();
        }

        #endregion

        #region Helpers of the session's pieces

        private int GetLatestVersionId(int documentId)
        {
            return DocumentDataTierManager.Instance.GetLatestVersionId(documentId);
        }

        /// <summary>
        /// Puts the record's values into the checked-in file through the custom property plugin of its
        /// type (Word: custom properties and form fields), when one is enabled.
        /// </summary>
        private bool SetDocumentTags(IDocumentInfo documentInfo, int userId, string filename)
        {
            string extension = FileSystemLayer.GetExtension(documentInfo.Name);
            foreach (IDocumentCustomPropertiesPlugin plugin in customPropertiesPlugins)
            {
                if (plugin.Enabled && plugin.SupportedExtensions.Contains(extension, StringComparer.OrdinalIgnoreCase))
                {
                    return plugin.SetDocumentProperties(documentInfo, userId, filename);
                }
            }
            return false;
        }

        /// <summary>
        /// Workflow templates (the documents of the WorkflowTemplates library) are indexed as workflows:
        /// such a document is queued under oe.workflow and true answered; for any other, false.
        /// </summary>
        private bool AddWorkFlowDocumentCheckAsynchAddToIndexQueue(IDocumentInfo docInfo, NotificationType notificationType)
        {
            return AddWorkFlowDocumentCheckAsynchAddToIndexQueue(docInfo.ID, docInfo.InfoID, notificationType, docInfo.Name, docInfo);
        }

        private bool AddWorkFlowDocumentCheckAsynchAddToIndexQueue(int documentId, int infoId, NotificationType notificationType, string name = null, IDocumentInfo docInfo = null)
        {
            IDocumentLibraryInfo library;
            if (!DocumentLibraryUtil.Instance.LibraryCache.TryGetValue(infoId, out library) ||
                string.Compare(library.Name, StandardLibraryNames.WORKFLOW_TEMPLATES, true) != 0)
            {
                return false;
            }
            CMSIndexQueueUtility.Instance.AsyncAddToIndexQueue(documentId, DocumentConstants.WORKFLOW_MODEL_ID, name ?? documentId.ToString(), notificationType.ToString(), docInfo);
            return true;
        }

        /// <summary>
        /// A document that another user has checked out is not deleted.
        /// </summary>
        private void CheckIsCheckedOutToUser(IDocumentInfo docInfo, int userId)
        {
            if (docInfo.Owner == InfoBase.INVALID_ID || docInfo.Owner == userId)
            {
                return;
            }
            string message = string.Format("Document '{0}' is checked out to user [{1}]", docInfo.Name, docInfo.Owner);
            CMSLogger.Logger.Warn(message);
            throw new DocumentNotCheckedOutException(message) { DocumentName = docInfo.Name };
        }

        /// <summary>
        /// Marks the document deleted and takes it out of its folder (Undelete puts it back into one);
        /// its files stay in the archive until it is purged.
        /// </summary>
        private void InnerDelete(IDocumentInfo docInfo, int userId)
        {
            IUserInfo userInfo = UserDataSession.Instance.FindByPrimaryKey(userId);
            if (!DDHooksHelper.RunPreDeleteHooks(docInfo, userInfo, typeof(IDDServerCrudHook)))
            {
                CMSLogger.Logger.Warn(string.Format("Delete: pre delete hook for {0}", docInfo.ID));
            }

            if (!DocumentDataTierManager.Instance.Delete(docInfo.ID))
            {
                throw new CMSException("Document to delete was not found - " + docInfo);
            }
            DocumentDataTierManager.Instance.RemoveAllParentFolderRelationships(docInfo.ID);

            if (!DDHooksHelper.RunPostDeleteHooks(docInfo, userInfo, typeof(IDDServerCrudHook)))
            {
                CMSLogger.Logger.Warn(string.Format("Delete: post delete hook for {0}", docInfo.ID));
            }

            idToDocDict.Remove(docInfo.ID);
            DocumentPreviewManager.Instance.Delete(docInfo);
            NotificationMgmtSessionSingleton.Session.Fire(new ObjectEventArgs(NotificationClass.DOCUMENT, NotificationType.DELETE, docInfo, userId));
            if (!AddWorkFlowDocumentCheckAsynchAddToIndexQueue(docInfo, NotificationType.DELETE))
            {
                CMSIndexQueueUtility.Instance.AsyncAddToIndexQueue(docInfo.ID, "oe.doc", docInfo.Name, NotificationType.DELETE.ToString(), docInfo);
            }

            DocumentAuditDataTier.Instance.Create(new DocumentHistoryInfo
            {
                DocumentId = docInfo.ID,
                UserId = userId,
                Action = DocumentHistoryInfo.Operations.DELETED,
                Timestamp = DateTimeUtil.CurrentUtcTime,
                VersionId = GetLatestVersionId(docInfo.ID)
            });
        }

        private bool DeleteShortcut(IDocumentInfo shortcutInfo)
        {
            UserLogonContext logonContext = UserLogonContextHelper.LogonContext;
            RoleController.Instance.Check(ShortcutModel.ModelName, new[] { AccessType.DELETE }, logonContext.UserId);
            CheckAclPermissions(ShortcutModel.ModelName, shortcutInfo.AccessControlList, logonContext, AccessType.DELETE);

            if (!DocumentDataTierManager.Instance.DeleteShortcut(shortcutInfo.ID))
            {
                return false;
            }
            idToDocDict.Remove(shortcutInfo.ID);
            NotificationMgmtSessionSingleton.Session.Fire(new ObjectEventArgs(NotificationClass.DOCUMENT, NotificationType.DELETE, shortcutInfo, logonContext.UserId));
            CMSIndexQueueUtility.Instance.AsyncAddToIndexQueue(shortcutInfo.ID, "oe.docshortcut", shortcutInfo.Name, NotificationType.DELETE.ToString(), shortcutInfo);

            DocumentAuditDataTier.Instance.Create(new DocumentHistoryInfo
            {
                DocumentId = shortcutInfo.ID,
                UserId = logonContext.UserId,
                Action = DocumentHistoryInfo.Operations.DELETED,
                Timestamp = DateTimeUtil.CurrentUtcTime,
                VersionId = ((IDocumentShortcutInfo)shortcutInfo).VersionId
            });
            return true;
        }

        /// <summary>
        /// A linked child follows its moved parent into the same storage area, record and folder, and
        /// stays linked under it.
        /// </summary>
        private void PerformChildMove(IDocumentInfo childInfo, int toFsid, int toInfoId, int toFolderId, int parentDocumentId)
        {
            UserLogonContext logonContext = UserLogonContextHelper.LogonContext;
            bool isShortcut = childInfo is IDocumentShortcutInfo;
            DocumentDataTierManager.Instance.Move(childInfo.ID, toFsid, toInfoId, childInfo.FolderID, toFolderId, parentDocumentId, isShortcut);

            childInfo.FSID = toFsid;
            childInfo.InfoID = toInfoId;
            childInfo.FolderID = toFolderId;
            childInfo.ParentDocumentId = parentDocumentId;
            childInfo.LastModifiedBy = logonContext.UserId;
            if (enableCaching)
            {
                idToDocDict[childInfo.ID] = childInfo;
            }

            DocumentHistoryInfo docHistory = new DocumentHistoryInfo();
            docHistory.DocumentId = childInfo.ID;
            docHistory.UserId = logonContext.UserId;
            docHistory.Action = DocumentHistoryInfo.Operations.MOVED;
            docHistory.Timestamp = DateTimeUtil.CurrentUtcTime;
            if (!isShortcut)
            {
                docHistory.VersionId = GetLatestVersionId(childInfo.ID);
            }
            DocumentAuditDataTier.Instance.Create(docHistory);
        }

        /// <summary>
        /// What a web portal document link carries, encrypted: the document and until when the link holds.
        /// </summary>
        private class WebLinkDocumentWrapper
        {
            public int Id { get; set; }
            public DateTime Expiry { get; set; }
        }

        /// <summary>
        /// Counts the steps of a long folder operation to the client's progress display; a client that
        /// has gone does not stop the operation.
        /// </summary>
        private class ProgressWrapper
        {
            private readonly int total;
            private readonly IProgressServerUpdater updater;
            private int current = 0;

            public ProgressWrapper(int total, IProgressServerUpdater updater)
            {
                this.total = total;
                this.updater = updater;
            }

            public void UpdateNext(string text)
            {
                current++;
                try
                {
                    if (updater != null)
                    {
                        updater.Update(total, current, text);
                    }
                }
                catch (Exception ex)
                {
                    CMSLogger.Logger.Debug(ex);
                }
            }
        }

        #endregion
    }
}

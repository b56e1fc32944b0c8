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
using CMS.Data.User;
using CMS.Ui.DataDriven.Hooks;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Web;

namespace CMS.Business.Doc
{
    /// <summary>
    /// DocumentMgmtSession implementation
    /// </summary>
    public partial class DocumentMgmtSession : AMgmtSession, IDeleteDocumentMgmtSession, IDocumentMgmtSession, IFollowUpMgmtSession, IActivityMgmtSession, IDocumentMgmtSessionContentIndexer, IConfigurableSession, IDocumentCache, ICustomDMS
    {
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

                IUserInfo userInfo = UserDataSession.Instance.FindByPrimaryKey(logonContext.UserId);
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

                int versionId = DocumentDataTierManager.Instance.Checkin(documentInfo);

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
    }
}

using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using System.Security.Cryptography;
using System.IO;
using System.Web;

using CMS.Config;
using CMS.Data;
using CMS.Data.Doc;
using CMS.Data.User;

using CMS.Data.Workflow;


using CMS.Shared;

using CMS.Business.User;
using CMS.Business.Exceptions;
using CMS.Business.Util;
using CMS.Business.Doc;
using CMS.Business.Doc.Transfer;
using CMS.Business.Doc.Audit;
using CMS.Business.Notification;
using CMS.Business.Security;
using CMS.Business.Security.Shared;
using CMS.Business.Workflow;
using CMS.Business;
using CMS.Business.DataDriven;
using CMS.Ui.DataDriven.Hooks;

using Newtonsoft.Json;


namespace CMS.Business.Doc
{
    public partial class DocumentMgmtSession : AMgmtSession, IDeleteDocumentMgmtSession, IDocumentMgmtSession, FollowUp.IFollowUpMgmtSession, FollowUp.IActivityMgmtSession, IDocumentMgmtSessionContentIndexer, Configuration.IConfigurableSession, IDocumentCache, ICustomDMS
    {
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
                var model = (docInfo is IDocumentShortcutInfo) ? ((IDataDrivenCatalog)Catalog).GetDataDrivenModel(DocDataDrivenConstants.SHORTCUT_MODEL) : DocumentModel;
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
                    ? ((IDataDrivenCatalog)Catalog).GetDataDrivenModel(DocDataDrivenConstants.SHORTCUT_MODEL) : DocumentModel;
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

                NotificationMgmtSessionSingleton.Session.Fire(new ObjectEventArgs(NotificationClass.OBJECT, NotificationType.UPDATE,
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

                NotificationMgmtSessionSingleton.Session.Fire(new ObjectEventArgs(NotificationClass.OBJECT, NotificationType.UPDATE,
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

                NotificationMgmtSessionSingleton.Session.Fire(new ObjectEventArgs(NotificationClass.OBJECT, NotificationType.UPDATE,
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

                NotificationMgmtSessionSingleton.Session.Fire(new ObjectEventArgs(NotificationClass.OBJECT, NotificationType.UPDATE,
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
    }
}

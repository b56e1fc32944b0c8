using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Text;

using CMS.Config;
using CMS.Ui;
using CMS.Ui.Doc.Controller ;
using CMS.Business;
using CMS.Business.User;
using CMS.Business.Util;
using CMS.Business.Client;
using CMS.Business.DataDriven;
using CMS.Business.Doc ;
using CMS.Business.Case;
using CMS.Business.Doc.Folder;
using CMS.Business.Relations;
using CMS.Security;
using CMS.Ui.Util;
using CMS.Business.Security.Shared;

namespace CMS.Business.Case
{
    /// <summary>
    /// Writes the client case information in a single xml 
    /// file off line that can be used for retrieving the information 
    /// </summary>
    public class OfflineCaseWriter
    {
        /// <summary>
        /// Get the one and only instance of the offline case writer
        /// </summary>
        public static OfflineCaseWriter Instance
        {
            get
            {
                return _instance;
            }

        }

        /// <summary>
        /// Delete the file corresponding to this client.
        /// </summary>
        /// <param name="client"></param>
        public void Delete(IClientInfo client)
        {
            // Only the main file is removed; any dirty marker for the client stays in place.
            string filename = OfflineData.GetFilename(client);
            if (File.Exists(filename))
            {
                File.Delete(filename);
            }
        }

        /// <summary>
        /// Make the clients cases available offline
        /// </summary>
        public string MakeAvailableOffline(IClientInfo client, IUserInfo userInfo)
        {
            CMSLogger.Logger.Debug("Offlining client " + client.Name);
            ArrayList caseInfos = GetClientCases(client);

            string filename = OfflineData.GetFilename(client);
            // The old file is deleted before writing, so if writing fails the client has no
            // offline file at all.
            if (File.Exists(filename))
            {
                File.Delete(filename);
            }

            XmlTextWriter writer = null;
            try
            {
                writer = new XmlTextWriter(filename, Encoding.Unicode);
                writer.Formatting = Formatting.Indented;
                WriteClient(client, ref writer);
                foreach (CaseInfo caseInfo in caseInfos)
                {
                    if (caseInfo == null)
                    {
                        CMSLogger.Logger.Error("caseInfo is null. Skipping writing.");
                        continue;
                    }

                    //check case security
                    if (!CaseSecurityMgmtSession.Session.HasPermission(userInfo.ID, new CaseInfoDescriptor(caseInfo.ModelId, caseInfo.ID, caseInfo.ClientId, caseInfo.Name, caseInfo.Reference, caseInfo.Closed)))
                    {
                        continue;
                    }

                    WriteAndDownloadCase(caseInfo, userInfo, ref writer);
                }
                // This closes the Client element opened in WriteClient; each case closes its own
                // element.
                writer.WriteEndElement();
                writer.Close();
            }
            catch (Exception e)
            {
                if (writer != null)
                {
                    try
                    {
                        writer.Close();
                    }
                    catch (Exception) { }
                }
                // throw e resets the stack trace of the original exception.
                throw e;
            }
            return filename;
        }
        /// <summary>
        /// Writes the offline data to the xml file
        /// </summary>
        /// <param name="offlineData"></param>
        public void WriteOfflineData(OfflineData offlineData)
        {
            string filename = OfflineData.GetFilename(offlineData.Client);

            // A rewrite replaces the whole file rather than merging into it.
            FileSystemLayer.DeleteIfExists(filename);

            XmlTextWriter writer = new XmlTextWriter(filename, Encoding.Unicode);
            writer.Formatting = Formatting.Indented;
            WriteClient(offlineData.Client, ref writer);
            foreach (CaseInfo caseInfo in offlineData.ClientCases.Keys)
            {
                WriteCase(caseInfo, ref writer);
                Dictionary<string, List<IDocumentInfo>> documentProperties = offlineData.ClientCases[caseInfo];
                foreach (string category in documentProperties.Keys)
                {
                    List<IDocumentInfo> documents = documentProperties[category];
                    WriteCategory(category, documents, ref writer);
                }
                writer.WriteEndElement();
            }
            // This closes the Client element; each case is closed inside the loop above.
            writer.WriteEndElement();
            writer.Close();

            string dirtyName = OfflineData.GetDirtyFilename(offlineData.Client);
            if (!FileSystemLayer.FileExists(dirtyName))
            {
                // An empty dirty file is the only signal to Reconcile that this client has offline
                // changes.
                File.Create(dirtyName).Close();
            }
        }

        /// <summary>
        /// Refresh the users clients and their cases
        /// </summary>
        public void Refresh(IUserInfo userInfo, bool complete, IClientInfoDescriptor clientDes)
        {
            try
            {
                IClientInfo clientInfo = ClientMgmtSession.Session.GetClientByID(clientDes.ID);
                if (clientInfo == null)
                    return;

                string filename = OfflineData.GetFilename(clientInfo);
                CMSLogger.Logger.Debug("Offline file " + filename);
                // Without complete, an existing offline file is kept as is; complete forces a
                // rebuild.
                if (File.Exists(filename) && !complete)
                {
                    return;
                }
                MakeAvailableOffline(clientInfo, userInfo);
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
                CMSLogger.Logger.Error("Failed to Offline the Client " + clientDes.Name);
            }
        }

        internal void PurgeAll()
        {
            // Only files directly in the root are deleted; the Dirty subfolder and its markers are
            // not touched.
            string[] allOfflineFiles =
                Directory.GetFiles(CMSConfigurationSettings.AppSettings[UiConstants.OFFLINE_WORKAREA_ROOT_KEY]);

            foreach (string filePath in allOfflineFiles)
            {
                FileSystemLayer.DeleteIfExists(filePath);
            }
        }

        internal List<IClientInfoDescriptor> GetOfflineClients(IUserInfo userInfo)
        {
            if (CMSLogger.Logger.IsDebugEnabled)
            {
                CMSLogger.Logger.Debug("Offlining User Clients");
            }
            UserClientMgmtSession userClientMgmtSession = SessionResolver.Resolve<UserClientMgmtSession>("UserClientMgmtSession");
            // Get the list of client names and ids that this user is connected to.
            // these are the clients we need to save offline.
            return userClientMgmtSession.GetClientsForUser(userInfo.ID);
        }

        /// <summary>
        /// Get the cases for the user client combination
        /// </summary>
        private ArrayList GetClientCases(IClientInfo client)
        {
            List<ICaseInfoDescriptor> caseDescriptors =
                DDCaseMgmtSession.Session.GetCaseDescriptorsByClientID(client.ID);

            // Go through the caseinfos to get all document infos
            ArrayList caseInfos = new ArrayList();
            foreach (ICaseInfoDescriptor caseDescriptor in caseDescriptors)
            {
                caseInfos.Add(DDCaseMgmtSession.Session.GetCaseByCaseID(caseDescriptor.ID));
            }
            return caseInfos;
        }

        /// <summary>
        /// write out the client into the xml file
        /// </summary>
        /// <param name="client"></param>
        /// <param name="w"></param>
        private void WriteClient(IClientInfo client, ref XmlTextWriter w)
        {
            try
            {
                
                // Open Client Tag
                w.WriteStartElement("Client");

                // Write the Client Tag and Attributes
                (client as ClientInfo).ToXML(ref w);
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error("While attempting to Offline " + client.Name, e);
            }
        }

        /// <summary>
        /// write out the case element into the xml file
        ///               and download the documents offline
        /// </summary>
        /// <param name="caseInfo"></param>
        /// <param name="userInfo"></param>
        /// <param name="w"></param>
        private void WriteAndDownloadCase(CaseInfo caseInfo, IUserInfo userInfo, ref XmlTextWriter w)
        {
            //Output the case information
            WriteCase(caseInfo, ref w);
            // The descriptor is built with an empty model ID and closed set to false, so only the
            // IDs, name and reference feed the document lookup.
            ICaseInfoDescriptor caseDes = new CaseInfoDescriptor(string.Empty,
                                                     caseInfo.ID,
                                                     caseInfo.ClientId,
                                                     caseInfo.Name,
                                                     caseInfo.Reference,
                                                     false);

            //Output the Case Documents by folders.
            List<IDocumentInfo> documents =  
                DocumentMgmtSessionSingleton.MasterSession.GetDocuments(caseDes);
            Dictionary<string, List<IDocumentInfo>> categorizedDocuments = PrepareDocuments(documents, caseInfo);
            foreach (string category in categorizedDocuments.Keys)
            {
                List<IDocumentInfo> categoryDocumentInfos = categorizedDocuments[category];
                WriteCategory(category, categoryDocumentInfos, ref w);
            }
            // This closes the case element that caseInfo.ToXML opened.
            w.WriteEndElement();
        }

        /// <summary>
        /// Write case to xml.
        /// </summary>
        /// <param name="caseInfo">case to save offline</param>
        /// <param name="w"></param>
        private void WriteCase(CaseInfo caseInfo, ref XmlTextWriter w)
        {
            CMSLogger.Logger.Debug("    Offlining Case " + caseInfo.Name);
            caseInfo.ToXML(ref w);
        }

        /// <summary>
        /// write out the category into the xml
        /// </summary>
        /// <param name="name"></param>
        /// <param name="documents"></param>
        /// <param name="w"></param>
        private void WriteCategory(string name, List<IDocumentInfo> documents, ref XmlTextWriter w)
        {
            //Output the document parent folder element.
            w.WriteStartElement("Category");
            // The category name is the key that maps the document back to a root folder during
            // reconcile.
            w.WriteAttributeString("CategoryName", name);

            //now go thru the list of documents
            foreach (IDocumentInfo document in documents)
            {
                WriteDocument(document, ref w, name);
            }
            w.WriteEndElement();
        }
        /// <summary>
        /// write the document element out into the xml file
        /// </summary>
        /// <param name="document"></param>
        /// <param name="w"></param>
        private void WriteDocument(IDocumentInfo document, ref XmlTextWriter w, string documentCategory)
        {
            CMSLogger.Logger.Debug("        Offlining Document " + document.Name);

            w.WriteStartElement("Document");
            w.WriteAttributeString("DocumentName", document.Name);
            w.WriteAttributeString("DocumentID", document.ID.ToString());
            w.WriteAttributeString("DocumentCategory", documentCategory);
            // The reader parses these dates with the same DATE_FORMAT; changing one without the
            // other breaks loading.
            IFormatProvider formatProvider = DateTimeUtil.DATE_FORMAT;
            w.WriteAttributeString("DocumentCreated", DateTimeUtil.ToLocalDt(document.Created).ToString(formatProvider));
            w.WriteAttributeString("DocumentModified", DateTimeUtil.ToLocalDt(document.Modified).ToString(formatProvider));
            w.WriteAttributeString("DocumentOwner", document.Owner.ToString());
            // This is the latest revision for this document
            w.WriteAttributeString("DocumentVersion", document.Version.ToString());
            w.WriteEndElement();
        }
        /// <summary>
        /// Sort the documents by folders
        /// </summary>
        /// <param name="documents"></param>
        /// <returns></returns>
        private Dictionary<string, List<IDocumentInfo>> PrepareDocuments(List<IDocumentInfo> documents, CaseInfo caseInfo)
        {
            Dictionary<string, List<IDocumentInfo>> categorizedDocuments = new Dictionary<string, List<IDocumentInfo>>();
            List<IFolderInfo> caseCategories = DocumentFolderMgmtSessionSingleton.Instance.GetRootFolders(caseInfo.ID);
            foreach (IFolderInfo folderInfo in caseCategories)
            {
                // Each root folder is added first, so empty categories still appear in the file.
                categorizedDocuments.Add(folderInfo.Name, new List<IDocumentInfo>());
            }

            //now go thru the list of documents
            foreach (IDocumentInfo documentInfo in documents)
            {
                // Shortcuts are left out so a document does not appear twice offline.
                if (documentInfo == null || documentInfo is IDocumentShortcutInfo)
                {
                    continue;
                }
                // download document
                try
                {
                    // A download failure skips the document, so the file only lists documents
                    // whose files were fetched.
                    DocumentController.DownloadDocument(documentInfo, null);

                    List<IDocumentInfo> categoryDocuments = new List<IDocumentInfo>();

                    string documentCategory = DocumentController.GetDocumentCategory(documentInfo.FolderID);
                    
                    // Documents whose folder is not a root folder get a new category entry added
                    // here.
                    if (categorizedDocuments.ContainsKey(documentCategory))
                    {
                        categoryDocuments = categorizedDocuments[documentCategory];
                    }
                    else
                    {
                        categoryDocuments = new List<IDocumentInfo>();
                        categorizedDocuments.Add(documentCategory, categoryDocuments);
                    }
                    categoryDocuments.Add(documentInfo);
                }
                catch (Exception e)
                {
                    CMSLogger.Logger.Error("Failed to offline document " + documentInfo.ID.ToString(), e);
                    continue;
                }
            }
            return categorizedDocuments;
        }

        //             ####################################
        //             Private member variables
        //             ####################################
        private static OfflineCaseWriter _instance = new OfflineCaseWriter();

        protected OfflineCaseWriter() : base() { }
    }
}

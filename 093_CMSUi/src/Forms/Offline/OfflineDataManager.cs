/*
 * Mirrors the logged-on user's clients, their open cases, folder trees and documents into
 * compressed files under the work area's Offline directory so they can be read without a
 * connection. Start launches one lowest-priority background thread that runs Run. On each pass Run
 * waits the configured sleep and checks the enabled flag and the server ping. It then writes every
 * related client through OfflineClient and removes the files of ids found on disk that no longer
 * belong to the user. OfflineClient and OfflineCase share one write sequence: serialise and
 * compress, replace the file named by FileName, store the folder tree, then download the
 * documents, with configured pauses between items to spread out the load on the server.
 */
using CMS.Business;
using CMS.Business.Archive.Util;
using CMS.Business.Case;
using CMS.Business.Client;
using CMS.Business.DataDriven;
using CMS.Business.Doc;
using CMS.Business.Doc.Folder;
using CMS.Business.Relations;
using CMS.Business.Util;
using CMS.Config;
using CMS.Ui.Doc.Controller;
using CMS.Ui.Util;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;

namespace CMS.Ui.Forms.Offline
{
    public class OfflineDataManager
    {
        /// <summary>
        /// Configuration key for the pause in milliseconds taken between clients, between cases and
        /// before each page of documents; the default is one second.
        /// </summary>
        public static string OFFLINE_RUN_CHOKE = "offline.thread.choke";
        public static int OFFLINE_RUN_CHOKE_DEFAULT = 1000;
        public static string OFFLINE_RUN_MAX_ITERATION = "offline.thread.max.iteration";
        public static int OFFLINE_RUN_MAX_ITERATION_DEFAULT = 10;
        /// <summary>
        /// Configuration key that switches the offline pass on or off; when it is false Run keeps
        /// looping and sleeping but skips all the work.
        /// </summary>
        public static string OFFLINE_RUN = "offline.thread.enabled";
        public static bool OFFLINE_RUN_DEFAULT = true;

        /// <summary>
        /// Configuration key for the wait in milliseconds at the start of every pass of Run, read
        /// again on each pass so a change applies without a restart; the default is 15 seconds.
        /// </summary>
        public static string OFFLINE_THREAD_SLEEP = "offline.thread.sleep";
        public static int OFFLINE_THREAD_SLEEP_DEFAULT = 15000;

        public static OfflineDataManager Instance
        {
            get { return OfflineDataManager.instance; }
        }

        /// <summary>
        /// Created when the class is first used; the private constructor makes this the only
        /// instance, reached through Instance.
        /// </summary>
        private static OfflineDataManager instance = new OfflineDataManager();

        #region Private Variables
        /// <summary>
        /// Loop condition for Run; Start sets it to true before the thread begins, so the first
        /// check passes.
        /// </summary>
        private Boolean processQueue = false;
        private Thread queueThread = null;
        #endregion

        private OfflineDataManager()
        {
        }

        public void Start()
        {
            // A background thread does not keep the application alive on exit, and the lowest
            // priority leaves the user interface responsive.
            queueThread = new Thread(Run);
            queueThread.IsBackground = true;
            queueThread.Priority = ThreadPriority.Lowest;
            processQueue = true;
            queueThread.Start();
        }

        private void Run()
        {
            // The pause is read once for this thread here; OfflineClient and OfflineDocuments read
            // it again for themselves.
            Int32 choke = CMSConfigurationSettings.GetConfigInt(OFFLINE_RUN_CHOKE, OFFLINE_RUN_CHOKE_DEFAULT);
            Int32 maxIteration = CMSConfigurationSettings.GetConfigInt(OFFLINE_RUN_MAX_ITERATION, OFFLINE_RUN_MAX_ITERATION_DEFAULT);

            while (processQueue)
            {
                try
                {
                    // Sleeping before the checks means the first pass starts only after one full
                    // wait.
                    Thread.Sleep(CMSConfigurationSettings.GetConfigInt(OFFLINE_THREAD_SLEEP, OFFLINE_THREAD_SLEEP_DEFAULT));
                    if (CMSConfigurationSettings.GetConfigBoolean(OFFLINE_RUN, OFFLINE_RUN_DEFAULT) == false) continue;
                    // Without a server connection the pass is skipped and tried again after the
                    // next wait.
                    if (BusinessAdapter.Instance.Ping == false) continue;

                    List<UserClientRelationInfo> infos = IteratorUtil.GetAllAndRelease<CMS.Business.Relations.UserClientRelationInfo>(
                        BusinessAdapter.Instance.UserClient.GetAllForUser(Authentication.Instance.LoggedOnUser));

                    List<int> active = new List<int>();

                    // Snapshot of the ids that have files directly in the Offline directory, taken
                    // before this pass writes any client.
                    List<int> exists = ExistingInfoIds;
                    foreach (UserClientRelationInfo info in infos)
                    {
                        this.OfflineClient(ClientMgmtSessionSingleton.Session.GetClientByID(info.ClientID));
                        active.Add(info.ClientID);
                        Thread.Sleep(choke);
                    }

                    // Any id with files on disk but no current relation to the user, for example a
                    // client the user was removed from, has its files and its case subfolder
                    // deleted.
                    foreach (int id in exists)
                    {
                        if (active.Contains(id) == false)
                            Delete(id);
                    }                    

                }
                catch (Exception exp)
                {
                    // A failure ends only the current pass; it is logged and the loop carries on
                    // after the next wait.
                    CMSLogger.Logger.Error(exp);
                }
            }
        }

        private void OfflineClient(IClientInfo clientInfo)
        {
            // A client the session cannot return is skipped, and so are its folders, documents and
            // cases.
            if (clientInfo == null) return;
            
            Byte[] bytes = ZipUtil.SerialiseAndCompressToBytes(clientInfo);
            string file = FileName(clientInfo);

            // The old file is removed first and FileMode.Create also truncates, so the file holds
            // only this write.
            FileSystemLayer.DeleteIfExists(file);

            using (var writer = new System.IO.FileStream(file, System.IO.FileMode.Create, System.IO.FileAccess.Write))
            {
                writer.Write(bytes, 0, bytes.Length);
                writer.Close();
            }

            OfflineFolders(clientInfo);
            OfflineDocuments(clientInfo);

            Int32 choke = CMSConfigurationSettings.GetConfigInt(OFFLINE_RUN_CHOKE, OFFLINE_RUN_CHOKE_DEFAULT);
            Thread.Sleep(choke);
            
            // Closed cases are not kept offline: their files in the client's subfolder, matched by
            // the case id at the start of the name, are deleted and the case is skipped. Open
            // cases are fetched in full and written, with a pause after each one.
            foreach (ICaseInfoDescriptor descriptor in DDCaseMgmtSession.Session.GetCaseDescriptorsByClientID(clientInfo.ID))
            {
                if (descriptor.Closed)
                {
                    string caseDir = string.Format("{0}\\Offline\\{1}", CMSConfigurationSettings.GetConfigString("cms.workarea.root", string.Empty), clientInfo.ID);
                    if (System.IO.Directory.Exists(caseDir))
                    {
                        foreach (string caseFile in System.IO.Directory.GetFiles(caseDir, string.Format("{0}-*.bin", descriptor.ID)))
                        {
                            FileSystemLayer.DeleteIfExists(caseFile);
                        }
                    }
                    continue;
                }
                this.OfflineCase(DDCaseMgmtSession.Session.GetCaseByCaseID(descriptor.ID));
                Thread.Sleep(choke);
            }

        }

        private void OfflineCase(ICaseInfo caseInfo)
        {
            // Uses the same write sequence as OfflineClient; FileName puts the file into the
            // owning client's subfolder.
            if (caseInfo == null) return;

            Byte[] bytes = ZipUtil.SerialiseAndCompressToBytes(caseInfo);
            string file = FileName(caseInfo as IDataDrivenInfo);

            FileSystemLayer.DeleteIfExists(file);
            using (var writer = new System.IO.FileStream(file, System.IO.FileMode.Create, System.IO.FileAccess.Write))
            {
                writer.Write(bytes, 0, bytes.Length);
                writer.Close();
            }

            OfflineFolders(caseInfo as IDataDrivenInfo);
            OfflineDocuments(caseInfo as IDataDrivenInfo);
        }

        private void OfflineFolders(IDataDrivenInfo info)
        {
            StringBuilder bldr = new StringBuilder();

            // The whole folder tree of the item becomes one string, stored beside the item's file
            // with .folders added, so an item whose file is X.bin gets X.bin.folders.
            AppendFolders(DocumentFolderMgmtSessionSingleton.Instance.GetRootFolders(info.ID), ref bldr);

            // When the item has no folders, no .folders file is written.
            if (string.IsNullOrWhiteSpace(bldr.ToString()) == false)
            {
                Byte[] bytes = ZipUtil.SerialiseAndCompressToBytes(bldr.ToString());
                string file = string.Format ("{0}.folders", FileName(info));

                FileSystemLayer.DeleteIfExists(file);
                using (var writer = new System.IO.FileStream(file, System.IO.FileMode.Create, System.IO.FileAccess.Write))
                {
                    writer.Write(bytes, 0, bytes.Length);
                    writer.Close();
                }
            }
        }

        private void OfflineDocuments(IDataDrivenInfo info)
        {
            List<DDQueryParameter> parms = new List<DDQueryParameter>();
            parms.Add(new DDQueryParameter(KnownDocumentAttributeRoles.INFOID, info.ID));
            
            // Documents are fetched page by page, filtered to this item through the INFOID
            // parameter.
            DataDrivenPageDetail detail = new DataDrivenPageDetail(0, 100, -1,
                                KnownDocumentAttributeRoles.ID, true);
            DataDrivenPagedCollection<IDocumentInfo> collection = DocumentMgmtSessionSingleton.MasterSession.GetDocuments(parms, new List<string>() { KnownDocumentAttributeRoles.ID }, detail, false, true);

            Int32 choke = CMSConfigurationSettings.GetConfigInt(OFFLINE_RUN_CHOKE, OFFLINE_RUN_CHOKE_DEFAULT);
            // Each loop pauses, downloads every document on the current page, and stops when the
            // collection reports no more. Otherwise StartRowIndex moves on by MaxRows, so with a
            // page size of 100 the pages start at rows 0, 100, 200 and so on.
            while (true)
            {
                Thread.Sleep(choke);
                foreach (IDocumentInfo doc in collection.Values)
                {
                    DocumentController.DownloadDocument(doc, null);
                }
                if (!collection.HasMore) break;
                detail.StartRowIndex += detail.MaxRows;
                collection = DocumentMgmtSessionSingleton.MasterSession.GetDocuments(parms, new List<string>() { KnownDocumentAttributeRoles.ID }, detail, false, true);
            }
        }

        /// <summary>
        /// Works depth-first: each folder is written as &lt;parentId.id:name&gt; and is followed at
        /// once by all its subfolders, so root 1 under parent P with child 2 gives
        /// &lt;P.1:Root&gt;&lt;1.2:Child&gt;.
        /// </summary>
        private void AppendFolders(List<IFolderInfo> folders, ref StringBuilder builder)
        {
            foreach (IFolderInfo folder in folders)
            {
                builder.AppendFormat("<{0}.{1}:{2}>", folder.ParentFolderId, folder.ID, folder.Name);
                AppendFolders(DocumentFolderMgmtSessionSingleton.Instance.GetSubFolders(folder.ID), ref builder);
            }
        }

        /// <summary>
        /// Deletes the offline files and folder held for the given data id
        /// </summary>
        private void Delete(int infoId)
        {
            // Removes the files named with the id and a dash and ending in .bin anywhere under
            // Offline, then the subfolder named by the id, which holds that client's case files.
            string path = string.Format("{0}\\Offline", CMSConfigurationSettings.GetConfigString("cms.workarea.root", string.Empty));

            if (FileSystemLayer.DirectoryExists(path)==false) return;

            foreach (string file in System.IO.Directory.GetFiles (path, string.Format("{0}-*.bin", infoId), System.IO.SearchOption.AllDirectories))
            {
                FileSystemLayer.DeleteIfExists(file);
            }


            string dir = string.Format("{0}\\{1}", path, infoId);
            if (System.IO.Directory.Exists (dir))
            {
                System.IO.Directory.Delete(dir, true);
            }
        }

        /// <summary>
        /// Returns the list of existing data ids that needs to be culled to free up resources
        /// </summary>
        private List<int> ExistingInfoIds
        {
                get
                {
                    List<int> ids = new List<int>();

                    string path = string.Format("{0}\\Offline", CMSConfigurationSettings.GetConfigString("cms.workarea.root", string.Empty));

                    // Returns an empty list when the Offline directory does not exist yet.
                    if (FileSystemLayer.DirectoryExists(path)==false) return ids;

                    // Reads only the files directly in Offline, which are the client files, and
                    // skips the case files in subfolders. The name without its last extension is
                    // split on dashes and the first part is taken as the id: 7-3-123.bin gives 7,
                    // and 7-3-123.bin.folders gives 7-3-123.bin and so 7 as well. Distinct removes
                    // the repeats this produces.
                    foreach (string file in System.IO.Directory.GetFiles (path))
                    {
                        string name = FileSystemLayer.GetFileNameWithoutExtension(file);

                        string[] parts = name.Split(new char[] { '-' });

                        Int32 id = -1;
                        Int32.TryParse (parts[0], out id);
                        if (id != -1)
                        {
                            ids.Add (id);
                        }
                    }

                    return new List<int>(ids.Distinct ());
                }  
        }

        /// <summary>
        /// Builds the path from the item id, its model id and the ticks of its modified date, so
        /// the name changes when the item is modified. Clients go straight into Offline and cases
        /// into a subfolder named by the client id, which is created if it is missing.
        /// </summary>
        private string FileName(IDataDrivenInfo info)
        {
            if (info == null) return string.Empty;
            string folder = string.Format("{0}\\Offline\\",
                    CMSConfigurationSettings.GetConfigString("cms.workarea.root", string.Empty));


            if (info is ICaseInfo)
            {
                folder = string.Format("{0}\\{1}", folder, (info as ICaseInfo).ClientId);
            }

            FileSystemLayer.GetOrCreateDirectory(folder);

            IDataDrivenAttribute attr = EntityUtil.GetAttribute (KnownEntityAttributeRoles.MODIFIED_DATE, info);

            // An item with no modified date uses the ticks of DateTimeUtil.MIN_VALUE.
            DateTime dt = DateTimeUtil.MIN_VALUE;
            if (attr != null && attr.Value is DateTime)
            {
                dt = (DateTime)attr.Value;
            }

            return string.Format("{0}\\{1}-{2}-{3}.bin", folder, info.ID, info.ModelId, dt.Ticks);
        }
    }
}

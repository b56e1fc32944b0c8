using System;
using System.Collections.Generic;
using System.IO;

using CMS.Config;
using CMS.Ui;
using CMS.Business;
using CMS.Business.Client;
using CMS.Business.User;
using CMS.Business.Util;
using CMS.Business.Case;
using CMS.Business.Doc;
using CMS.Business.Doc.Folder;
using CMS.Business.Archive;
using CMS.Business.Relations;
using CMS.Ui.Doc.Controller;

namespace CMS.Business.Case
{
    /// <summary>
    /// Reconciles client side changes into the CMS system.
    /// </summary>
    public class OfflineCaseUpdater
    {
        /// <summary>
        /// One and only instance of the updater.
        /// </summary>
        public static OfflineCaseUpdater Instance
        {
            get
            {
                return _instance;
            }
        }

        //#######################
        // Private member variables
        //#######################

        private string _dirtyFilesLocation = string.Empty;

        private bool _documentFailed = false;

        //#######################
        // Private implementation details.
        //#######################

        /// <summary>
        /// Private constructor.
        /// </summary>
        private OfflineCaseUpdater()
        {
            // The path must match OfflineData.GetDirtyFilename, which joins the same root and
            // Dirty segment.
            _dirtyFilesLocation = CMSConfigurationSettings.AppSettings[UiConstants.OFFLINE_WORKAREA_ROOT_KEY] + @"\Dirty\";
        }

        /// <summary>
        /// Reconcile offline changes into CMS system. 
        /// </summary>
        /// <param name="userInfo"></param>
        public void Reconcile(IUserInfo userInfo)
        {
            // No Dirty folder means nothing was written offline, so there is nothing to reconcile.
            if (!Directory.Exists(_dirtyFilesLocation))
            {
                return;
            }

            string[] files = Directory.GetFiles(_dirtyFilesLocation);
            foreach (string dirtyFile in files)
            {
                // Removing the Dirty segment gives the main offline file path that
                // GetDirtyFilename and GetFilename share.
                string refreshedFile = dirtyFile.Replace(@"\Dirty\", "");

                if (!FileSystemLayer.FileExists(refreshedFile))
                {
                    CMSLogger.Logger.Warn("Corresponding Offline file for dirty File " + dirtyFile + " is missing.");
                    continue;
                }

                //Read the dirty file create a CMS compatible Data Structure
                OfflineData offlineData = null;
                try
                {
                    // The main file is read, not the dirty one, because the dirty file is only an
                    // empty marker.
                    offlineData = OfflineCaseReader.Instance.Read(refreshedFile);
                }
                catch (Exception e)
                {
                    CMSLogger.Logger.Error(e);
                    CMSLogger.Logger.Error("Failed to load the offline file " + FileSystemLayer.GetFileName(refreshedFile));
                    continue;
                }
                if (offlineData == null)
                {
                    CMSLogger.Logger.Error("Failed to load the offline file " + FileSystemLayer.GetFileName(refreshedFile));
                    continue;
                }

                _documentFailed = false;
                //for each document in the offline data
                foreach (CaseInfo caseInfo in offlineData.ClientCases.Keys)
                {
                    Dictionary<string, List<IDocumentInfo>> caseCategories = offlineData.ClientCases[caseInfo];
                    foreach (string caseCategory in caseCategories.Keys)
                    {
                        List<IDocumentInfo> documentInfos = caseCategories[caseCategory];
                        foreach (IDocumentInfo documentInfo in documentInfos)
                        {
                            // Only documents that still have the offline placeholder ID were added
                            // offline; documents that already came from the store are skipped.
                            if (documentInfo.ID == DocumentHelper.OFFLINE_DOCUMENT_ID)
                            {
                                // The case ID is put into InfoID before import, which may affect
                                // where the work area file is looked up.
                                documentInfo.InfoID = caseInfo.ID;
                                //call its equivalent service
                                ReconcileDocument(documentInfo, caseInfo, offlineData.Client, userInfo, caseCategory);
                            }
                        }
                    }
                }

                // The marker is kept when some documents failed to import, so the local file is
                // not rebuilt from the store; otherwise it is deleted and the file is rebuilt.
                if (_documentFailed)
                {
                    CMSLogger.Logger.Warn("Some offline documents in " + FileSystemLayer.GetFileName(refreshedFile) + " failed to import.");
                    // The imported documents now carry their store IDs, so the next reconcile skips them.
                    OfflineCaseWriter.Instance.WriteOfflineData(offlineData);
                    continue;
                }
                FileSystemLayer.DeleteIfExists(dirtyFile);
                OfflineCaseWriter.Instance.MakeAvailableOffline(offlineData.Client, userInfo);
            }
        }

        /// <summary>
        /// Reconciles the document. 
        /// 1. Checks the document category and assigns it to the right folder.
        /// 2. Imports the document in the CMS system.
        /// </summary>
        private void ReconcileDocument(IDocumentInfo documentInfo, CaseInfo caseInfo,
                                        IClientInfo clientInfo, IUserInfo userInfo, 
                                        string documentCategory)
        {
            if (documentInfo == null)
            {
                return;
            }
            try
            {
                IDocumentFolderMgmtSession documentFolderMgmtSession =
                    (IDocumentFolderMgmtSession)SessionResolver.Resolve(typeof(IDocumentFolderMgmtSession), "DocumentFolderMgmtSession");


                IFolderInfo caseFolder = null;
                // Category names match root folders by exact, case-sensitive comparison.
                List<IFolderInfo> caseCategories = documentFolderMgmtSession.GetRootFolders(caseInfo.ID);
                foreach (IFolderInfo caseCategoryFolder in caseCategories)
                {
                    if (string.Compare(caseCategoryFolder.Name, documentCategory) == 0)
                    {
                        documentInfo.FolderID = caseCategoryFolder.ID;
                        caseFolder = caseCategoryFolder;
                        break;
                    }
                }
                string downloadDestination = OfflineArchiveHelper.Instance.MakeCurrentWorkareaLocation(documentInfo);
                // When no root folder matches, caseFolder is null and this throws; the document is
                // logged as failed and not imported.
                documentInfo.ID = DocumentController.Import(caseInfo.ClientId, caseInfo.ID, caseFolder.ID, documentInfo.Name,
                                                downloadDestination, null).ID;
            }
            catch (Exception e)
            {
                _documentFailed = true;
                CMSLogger.Logger.Error("Failed to reconcile offline document" + documentInfo.ID.ToString(), e);
            }
        }

        private static OfflineCaseUpdater _instance = new OfflineCaseUpdater();
    }
}

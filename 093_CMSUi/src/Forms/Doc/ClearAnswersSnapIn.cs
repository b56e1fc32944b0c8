/*
 * Empties the stored answers document of an open case by replacing its content with a zero-length
 * file. IsSupported accepts only case objects that are not closed. Invoke finds the case ID, then
 * the library named ANSWER_TEMPLATES and its single root folder, then the document named after the
 * case in that folder. If any of these is missing it returns true and changes nothing. Errors are
 * logged and give a false return, and msg is left empty on every path.
 */
using System;
using CMS.Business.Case;
using CMS.Business.DataDriven;
using CMS.Business.DataDriven.Archive;
using CMS.Business.Doc;
using CMS.Business.Doc.Folder;
using CMS.Business.Doc.Transfer;
using CMS.Business.Domain;
using CMS.Business.User;
using CMS.Business.Util;
using CMS.Business.Workflow;
using CMS.Ui.Doc.Controller;
using CMS.Ui.Util;

namespace CMS.Ui.Forms.Doc
{
    public class ClearAnswersSnapIn : SnapIn.ISnapIn
    {
        public string Product { get { return "Tools"; } }
        public string Title { get { return string.Format("Clear {0} Answers", DomainManager.Instance.CaseSingular); } }

        public int Group { get { return 1; } }
        public int Importance { get { return 1; } }

        public string IconName
        {
            get
            {
                return string.Empty;
            }
        }

        public bool IsSupported(object obj, IUserInfo userInfo)
        {
            // A descriptor is tested first. Any object that is neither a descriptor nor case info
            // is unsupported.
            if (obj is ICaseInfoDescriptor caseInfoDescriptor)
            {
                return !caseInfoDescriptor.Closed;
            }
            else
            {
                var caseInfo = obj as ICaseInfo;
                if (caseInfo != null)
                {
                    return !caseInfo.Closed;
                }
                return false;
            }
        }

        public bool Invoke(ref object obj, IUserInfo userInfo, out string msg)
        {
            try
            {
                msg = string.Empty;

                int caseId = InfoBase.INVALID_ID;
                // The ID comes from a data-driven descriptor or any IInfo. Other objects leave it
                // at INVALID_ID, which ends the call as a success with no change.
                if (obj is IDDInfoDescriptor diDescriptor)
                {
                    caseId = diDescriptor.ID;
                }
                else if (obj is IInfo info)
                {
                    caseId = info.ID;
                }

                if (caseId == InfoBase.INVALID_ID)
                {
                    return true;
                }

                var libraryList = DocumentLibraryUtil.Instance.Session.FindByName(StandardLibraryNames.ANSWER_TEMPLATES);
                if (libraryList.Count == 0)
                {
                    return true;
                }

                var library = libraryList[0];
                var rootList = DocumentFolderMgmtSessionSingleton.Instance.GetRootFolders(library.ID);
                IFolderInfo rootFolder = null;
                // Zero or several root folders both end the call, so the document is only searched
                // for in a library with exactly one root.
                if (rootList.Count == 0 || rootList.Count > 1)
                {
                    return true;
                }

                rootFolder = rootList[0];

                // Case 42 gives "42.answers". Same-named documents in other folders are ignored,
                // and the first match in the root folder is used.
                var documentName = string.Format("{0}.answers", caseId);
                var documentList = DocumentMgmtSessionSingleton.MasterSession.GetDocuments(documentName);
                IDocumentInfo theDocument = null;

                for (int i = 0; i < documentList.Count; i++)
                {
                    if (documentList[i].FolderID == rootFolder.ID)
                    {
                        theDocument = documentList[i];
                        break;
                    }
                }

                if (theDocument != null)
                {
                    // The download only supplies a local path. That file is deleted and recreated
                    // empty, then uploaded, and the returned token overwrites the stored document
                    // in place.
                    var fileName = DocumentController.DownloadDocument(theDocument, null);
                    FileSystemLayer.DeleteIfExists(fileName);
                    FileSystemLayer.CreateFile(fileName).Close();
                    var contextToken = new FileTransferClient().Upload(theDocument.FSID, theDocument.InfoID, fileName, null);
                    DocumentMgmtSessionSingleton.MasterSession.Overwrite(ref theDocument, contextToken);
                }

                msg = string.Empty;
                return true;
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);

                msg = string.Empty;
                return false;
            }
        }
    }
}

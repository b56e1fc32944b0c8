/*
 * Base types for the explorer's menu commands. Every command shares the icon image list and
 * exposes a write-only ContextMenuCommandState that the menu factory sets after building a menu;
 * the three base kinds here ignore it, and subclasses override it to set Enabled. Folder commands
 * carry an InfoFolder and can build the security descriptor and URI for it. Document commands
 * carry a selection and offer helpers that reduce it to its common info ID and its distinct
 * descriptors, plus a per-descriptor security check that returns false on the first refusal.
 */
using CMS.Business.Doc;
using CMS.Business.Doc.Folder;
using CMS.Business.User;
using CMS.Security;
using CMS.Ui.Doc;
using CMS.Ui.Doc.Folder;
using CMS.Ui.MenuCommands;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace CMS.Ui.Archive.Beta.MenuCommands
{
    using Business.DataDriven;
    using Business.DataDriven.Archive;
    using Business.Util;
    using Business.Security.Shared;
    using Security.Shared;
    using Images;
    using CMS.Ui.Util;

    public abstract class ExplorerMenuCommand : CMSMenuCommand
    {

        public ExplorerMenuCommand()    
            : base()
        {
            // All explorer commands draw their ImageIndex from this shared list.
            ImageList = CMSImageList.Instance.Icons;                        
        }

        public abstract ExplorerContextState ContextMenuCommandState { set; }
    }

    public class ExplorerFolderMenuCommand : ExplorerMenuCommand
    {
        protected InfoFolder folderInfo = null;

        public InfoFolder FolderInfo
        {
            get { return folderInfo; }
            set { folderInfo = value; }
        }

        public IDDInfoDescriptor FolderDes
        {
            get
            {
                // A new descriptor is built on each read, wrapping the folder and tagged with the
                // "oe.folder" model ID.
                return new FolderInfoDescriptor(folderInfo.Folder) { ModelId = "oe.folder" };
            }
        }

        public IDDUri Uri
        {
            get
            {
                // A two-part address: the owning descriptor's model ID mapped to its ID, plus
                // "oe.folder" mapped to the folder ID. Both FolderDes and this need
                // folderInfo.Folder to be set.
                Dictionary<string, int> ids = new Dictionary<string, int>();

                ids.Add(folderInfo.InfoDescriptor.ModelId, folderInfo.InfoDescriptor.ID);
                ids.Add("oe.folder", folderInfo.Folder.ID);

                return new IDDUri(ids);
            }
        }

        public ExplorerFolderMenuCommand(InfoFolder folderInfo)
            : base()
        {
            this.folderInfo = folderInfo;
        }

        #region MenuCommand
        /// <summary>
        /// The setter is empty, so folder commands stay as their constructor left them unless a
        /// subclass overrides it.
        /// </summary>
        public override ExplorerContextState ContextMenuCommandState { set { } }
        #endregion
    }

    public class ExplorerDocumentMenuCommand : ExplorerMenuCommand
    {
        protected List<InfoDocument> documents = null;
        protected string actionType = string.Empty;

        public string ActionType
        {
            get { return actionType; }
        }

        public int UniqueInfoId
        {
            get
            {
                // Returns the shared InfoID when every document has the same one, else INVALID_ID;
                // for example, 4, 4, 4 gives 4 and 4, 4, 9 gives INVALID_ID. An empty or null list
                // also gives INVALID_ID.
                if (documents == null || documents.Count == 0)
                {
                    return InfoBase.INVALID_ID;
                }

                int infoId = documents[0].Document.InfoID;

                for (int i = 1; i < documents.Count; i++)
                {
                    if (documents[i].Document.InfoID != infoId)
                    {
                        return InfoBase.INVALID_ID;
                    }
                }

                return infoId;
            }
        }

        public List<IDDInfoDescriptor> UniqueDescriptors
        {
            get
            {
                List<IDDInfoDescriptor> retDesc = new List<IDDInfoDescriptor>();
                List<int> ids = new List<int>();

                // Keeps the first descriptor for each ID, in selection order, and drops documents
                // that have no descriptor.
                foreach (InfoDocument info in documents)
                {
                    if (info.InfoDescriptor != null && ! ids.Contains(info.InfoDescriptor.ID))
                    {
                        retDesc.Add(info.InfoDescriptor);
                        ids.Add(info.InfoDescriptor.ID);
                    }
                }

                return retDesc;
            }
        }


        public List<IDocumentInfo> DocumentInfos
        {
            get
            {
                List<IDocumentInfo> retInfo = new List<IDocumentInfo>();
                
                // One entry per selected document, duplicates included.
                foreach (InfoDocument info in documents)
                {
                    retInfo.Add(info.Document);
                }

                return retInfo;
            }
        }

        public bool IsSupported(SecurityContextManager.SecurityAction requestedAction, List<string> unsupportedModelIds)
        {
            // Checks against the logged-on user.
            return IsSupported(requestedAction, Authentication.Instance.LoggedOnUser, unsupportedModelIds);
        }

        public bool IsSupported(SecurityContextManager.SecurityAction requestedAction, IUserInfo userInfo, List<string> unsupportedModelIds)
        {
            return IsSupported(requestedAction, userInfo, unsupportedModelIds, documents);
        }

        /// <summary>
        /// Being static, it can be called with any document list, not just a command's own
        /// selection.
        /// </summary>
        public static bool IsSupported(SecurityContextManager.SecurityAction requestedAction, IUserInfo userInfo, List<string> unsupportedModelIds, List<InfoDocument> listOfDocuments)
        {
            List<InfoDocument> uniqueDocuments = new List<InfoDocument>();

            // filter duplicates
            foreach (InfoDocument doc in listOfDocuments)
            {
                // Documents without a descriptor are all kept. Among the rest, only the first per
                // descriptor ID is kept, so ten documents from one case lead to one security
                // request.
                if (doc.InfoDescriptor == null)
                {
                    uniqueDocuments.Add(doc);
                    continue;
                }

                bool found = false;
                foreach (InfoDocument uDoc in uniqueDocuments)
                {
                    if (uDoc.InfoDescriptor == null)
                        continue;

                    if (uDoc.InfoDescriptor.ID == doc.InfoDescriptor.ID)
                    {
                        found = true;
                        break;
                    }
                }

                if (!found)
                {
                    uniqueDocuments.Add(doc);
                }
            }

            CMSLogger.Logger.Debug(string.Format("'{0}' Unique security requests", uniqueDocuments.Count));

            foreach (InfoDocument doc in uniqueDocuments)
            {
                // The check-in/check-out test for UPDATE runs before the null-descriptor skip, so
                // documents without a descriptor still face it.
                if (requestedAction == SecurityContextManager.SecurityAction.UPDATE &&
                    !DocumentLibraryUtil.Instance.CanCheckInCheckOut(Authentication.Instance.LoggedOnUser, doc.Document.InfoID))
                {
                    return false;
                }

                if (doc.InfoDescriptor == null)
                    continue;
                
                // Any document whose descriptor model is in the excluded list makes the whole
                // request fail.
                if (unsupportedModelIds != null &&
                    unsupportedModelIds.Contains(doc.InfoDescriptor.ModelId))
                {
                    return false;
                }

                // The keys ignore case, and the document entry is written last, so a descriptor
                // whose model ID is "oe.doc" in any case is overwritten by the document ID.
                Dictionary<string, int> ids = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);

                ids[doc.InfoDescriptor.ModelId] = doc.InfoDescriptor.ID;
                ids["oe.doc"] = doc.Document.ID;

                IDDInfoDescriptor docDesc = new CMS.Business.Doc.Impl.DocumentInfoDescriptor(doc.Document);

                docDesc.ModelId = "oe.doc";

                IDataDrivenModel model = DDMdlCache.Instance.GetModel("oe.doc");

                SecurityContext securityContext = SecurityContextManager.Instance.IsSupported(
                    docDesc,
                    new IDDUri(ids),
                    userInfo,
                    requestedAction,
                    model.ModelName);

                // Only Deny fails; any other context lets the loop continue, and an empty list
                // yields true.
                if (securityContext == SecurityContext.Deny)
                {
                   return false;
                }
            }
            return true;
        }

        public ExplorerDocumentMenuCommand()
            : base()
        {
           
        }

        public ExplorerDocumentMenuCommand(List<InfoDocument> documents)
            : base()
        {
            this.documents = documents;
        }

        #region MenuCommand
        public override ExplorerContextState ContextMenuCommandState { set { } }
        #endregion
    }

    public class ExplorerSeparatorMenuCommand : ExplorerMenuCommand
    {
        /// <summary>
        /// The factory places these between groups with this default Text; the Tools group replaces
        /// the Text and fills MenuCommands instead.
        /// </summary>
        private static string SEPARATOR = "-";

        public ExplorerSeparatorMenuCommand()
            : base()
        {
            Text = SEPARATOR;
            Enabled = true;
        }

        #region MenuCommand
        public override ExplorerContextState ContextMenuCommandState { set { } }
        #endregion
    }
}

/*
 * Folder node for a case tree: it holds the folder in Tag, along with the client and case the
 * folder belongs to. It starts marked as loaded, so Load returns at its first check for nodes
 * built by this constructor, and CaseTreeNode adds the subfolders itself.
 */
using System.Collections;
using System.Windows.Forms;
using CMS.Business.Client;
using CMS.Business.DataDriven;
using CMS.Business.DataDriven.Case;
using CMS.Business.Doc.Folder;
using CMS.Ui.Images;

namespace CMS.Ui.Case.TreeView.TreeNodes
{
	/// <summary>
	/// Summary description for FolderTreeNode.
	/// </summary>
	public class FolderTreeNode : BaseTreeNode
	{
        protected IClientInfoDescriptor clientDes = null;
        protected ICaseInfoDescriptor caseDes = null;

        /// <summary>
        /// Create new instance of this class
        /// </summary>
        public FolderTreeNode(IClientInfoDescriptor clientDes, ICaseInfoDescriptor caseDes, IFolderInfo folderInfo)
        {
            Text = folderInfo.Name;
            this.clientDes = clientDes;
            this.caseDes = caseDes;
            Tag = folderInfo;
            Nodes.Clear();
            // With loaded already true, Load stops at its guard; the children come from
            // CaseTreeNode's folder walk.
            loaded = true;

            ImageIndex = CMSImageList.Instance.Folder;
            SelectedImageIndex = CMSImageList.Instance.Folder;
        }

        public IFolderInfo Folder
        {
            get
            {
                return Tag as IFolderInfo;
            }
        }

        /// <summary>
        /// Folders show no summary properties.
        /// </summary>
        public override Hashtable DisplayProperties
        {
            get
            {
                return new Hashtable(0);
            }
        }

        static CMSDepth depth = CMSDepth.Document;
        public override void Load()
        {
            if (loaded)
                return;

            loaded = true;
            if (!AllowDepth(((CMSTreeView)TreeView).Depth, depth)) return;
        }
    }
}

using System;
using System.Collections.Generic;
using System.Windows.Forms;

using CMS.Ui.Forms;
using CMS.Ui.Util;
using CMS.Ui.Images;

using CMS.Business.Domain;
using CMS.Business.DataDriven;
using CMS.Business.Doc;
using CMS.Business.Doc.Folder;
using CMS.Business.Case;

using CMS.Business.Util;

namespace CMS.Ui.Archive.Forms
{
    public class FolderExplorerTreeView : BaseTreeView
    {
        /// <summary>
        /// Root info. Can pass any info (Client, Library Case or Case
        /// </summary>
        public IDDInfoDescriptor InfoDes 
        { 
            get { return _infoDes; } 
            set
            {
                _infoDes = value;
                // Assigning null keeps the existing nodes; a non-null value replaces them with
                // its root folders.
                if(_infoDes != null)
                {
                    this.Nodes.Clear();
                    LoadExplorerFolders();
                }
            }
        }
        private IDDInfoDescriptor _infoDes = null;

        /// <summary>
        /// A flag to track when the root folders have been loaded
        /// </summary>
        private bool initialised = false;

        /// <summary>
        /// The selected folder
        /// </summary>
        public IFolderInfo SelectedFolder
        {
            get
            {
                FolderTreeNode selectedNode = this.SelectedNode as FolderTreeNode;
                if (selectedNode == null)
                {
                    return null;
                }
                return selectedNode.Folder;
            }
            set
            {
                if (value == null)
                {
                    return;
                }

                // Lets a folder be selected before InfoDes has loaded the roots; this relies on
                // _infoDes already being set.
                if (!initialised)
                {
                    LoadExplorerFolders();
                }

                SetSelectedFolder(value);
            }
        }

        /// <summary>
        /// A Custom tree node that knows how to render an IFolderInfo and dynamically load its children.
        /// This enhances performance because the entire folder hierarchy does not have to be loaded
        /// </summary>
        private class FolderTreeNode : TreeNode
        {
            public IFolderInfo Folder
            {
                get
                {
                    return folderInfo;
                }
                set
                {
                    folderInfo = value;
                    this.Text = folderInfo.Name;
                }
            }

            /// <summary>
            /// A flag to track when this node has initially been loaded
            /// </summary>
            private bool loaded = false;

            private IFolderInfo folderInfo = null;

            /// <summary>
            /// Constructor - sets the folder info object
            /// </summary>
            /// <param name="folderInfo"></param>
            public FolderTreeNode(IFolderInfo folderInfo)
            {
                // Expanded and collapsed folders share one icon.
                ImageIndex = SelectedImageIndex = CMSImageList.Instance.Folder;
                Folder = folderInfo;
            }

            /// <summary>
            /// Lazy load the children of this folder and build subtrees to enable browsing
            /// </summary>
            public void Load()
            {
                // Children are fetched only once per node; later expands reuse the built subtree
                // and do not pick up folders added since.
                if(loaded)
                {
                    return;
                }

                // Removes the empty placeholder child that made the expand button appear.
                Nodes.Clear();

                System.Collections.Generic.List<IFolderInfo> folderList = BusinessAdapter.Instance.DocumentFolder.GetSubFolders(this.Folder.ID);
                // With no subfolders, loaded stays false, so the fetch is repeated on every
                // expand.
                if(folderList.Count == 0)
                {
                    return;
                }
                foreach (IFolderInfo folderInfo in folderList)
                {
                    FolderTreeNode node = new FolderTreeNode(folderInfo);
                    // Each child's own subfolders are queried only to decide whether to give it a
                    // placeholder, so loading a level makes one extra query per child.
                    System.Collections.Generic.List<IFolderInfo> subFolders = BusinessAdapter.Instance.DocumentFolder.GetSubFolders(folderInfo.ID);
                    Nodes.Add(node);
                    if (subFolders.Count > 0)
                    {
                        // An empty placeholder gives the node an expand button; it is replaced by
                        // real children in Load.
                        node.Nodes.Add(new TreeNode());

                    }
                }
                loaded = true;
            }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public FolderExplorerTreeView() : base()
        {
            HideSelection = false;

            //start loading before expand event is executed so that the children are visible
            this.BeforeExpand += new TreeViewCancelEventHandler(OnBeforeNodeExpand);
        }

        /// <summary>
        /// Raises the AfterSelect event
        /// </summary>
        /// <param name="e"></param>
        protected override void OnAfterSelect(TreeViewEventArgs e)
        {
            base.OnAfterSelect(e);
        }

        /// <summary>
        /// Load the sub-tree for the folder being expanded
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnBeforeNodeExpand(object sender, TreeViewCancelEventArgs e)
        {
            FolderTreeNode node = e.Node as FolderTreeNode;
            if (node == null)
            {
                return;
            }

            // Loading in BeforeExpand rather than AfterExpand means the children exist when the
            // node opens.
            node.Load();
        }

        /// <summary>
        /// Set up the tree with the folder for the _infoDes
        /// Only use top-level folders for the client
        /// </summary>
        public void LoadExplorerFolders()
        {
            try
            {

                // _infoDes must be set; a null here throws, and the catch turns that into the
                // error message.
                System.Collections.Generic.List<IFolderInfo> folderList = BusinessAdapter.Instance.DocumentFolder.GetRootFolders(_infoDes.ID, _infoDes.ModelId);
                foreach (IFolderInfo folderInfo in folderList)
                {
                    FolderTreeNode node = new FolderTreeNode(folderInfo);
                    this.Nodes.Add(node);
                    System.Collections.Generic.List<IFolderInfo> subFolders = BusinessAdapter.Instance.DocumentFolder.GetSubFolders(folderInfo.ID);
                    if (subFolders.Count > 0)
                    {
                        // Same placeholder rule as FolderTreeNode.Load, so root nodes expand
                        // lazily too.
                        node.Nodes.Add(new TreeNode());

                    }
                }
                if (this.Nodes.Count != 0)
                {
                    // Selecting the first root gives SelectedFolder a value as soon as the roots
                    // appear.
                    this.SelectedNode = this.Nodes[0];
                }
                initialised = true;
            }
            catch (Exception err)
            {
                CMSLogger.Logger.Error(err);
                // Failures are logged and shown but not rethrown, and initialised stays false so
                // SelectedFolder will try again.
                MessageBox.Show(String.Format("It was not possible to load folders for this {0}.", DomainManager.Instance.CaseSingular), DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Error);

            }
        }

        /// <summary>
        /// Get a FolderTreeNode for the folder ID
        /// </summary>
        /// <param name="folderId"></param>
        /// <param name="nodes"></param>
        /// <returns></returns>
        private FolderTreeNode GetFolderNode(int folderId, TreeNodeCollection nodes)
        {
            // The cast in the foreach assumes every node in the collection is a FolderTreeNode; a
            // placeholder TreeNode would throw InvalidCastException.
            foreach (FolderTreeNode node in nodes)
            {
                if (node.Folder.ID == folderId)
                {
                    return node;
                }
            }
            return null;
        }

        /// <summary>
        /// Set the currently selected folder in the tree.
        /// </summary>
        /// <param name="folderInfo"></param>
        private void SetSelectedFolder(IFolderInfo folderInfo)
        {
            IFolderPath folder_path = CMS.Business.Doc.Folder.DocumentFolderMgmtSessionSingleton.Instance.GetFolderPath(folderInfo.ID);

            //Start with parent node.
            TreeNodeCollection nodes = this.Nodes;
            // Walks the path from the root down, loading and expanding each level so the next
            // folder's node exists. It stops at the first folder not in the tree, leaving the
            // deepest match selected.
            foreach (IFolderInfo qPathFolder in folder_path.Path)
            {
                FolderTreeNode node = GetFolderNode(qPathFolder.ID, nodes);
                if (node == null)
                {
                    break;
                }
                node.Load();
                node.Expand();
                nodes = node.Nodes;
                this.SelectedNode = node;
                this.SelectedNode.EnsureVisible();
            }
        }
    }
}

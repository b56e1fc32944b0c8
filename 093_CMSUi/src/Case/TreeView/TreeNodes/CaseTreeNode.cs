/*
 * Represents one case in a document-browsing tree. The case descriptor lives in Tag, child cases
 * recorded through AddChild are rebuilt on load, and the case's document folder hierarchy is then
 * fetched and added as FolderTreeNode children. Load runs once, stops after clearing if the tree's
 * depth setting does not allow this level, and shows a message box rather than throwing on
 * failure. FindFolder searches the built folder nodes depth-first for the one that holds a given
 * document.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using CMS.Business;
using CMS.Business.DataDriven;
using CMS.Business.Doc;
using CMS.Business.Doc.Folder;
using CMS.Business.Domain;
using CMS.Business.Util;
using CMS.Ui.Forms;
using CMS.Ui.Images;
using CMS.Ui.Util;
using CMS.Ui.Status;
using CMS.Ui.DataDriven;

namespace CMS.Ui.Case.TreeView.TreeNodes
{
    /// <summary>
    /// Summary description for CaseTreeNode.
    /// </summary>
    public class CaseTreeNode : BaseTreeNode
    {
        /// <summary>
        /// Stored in Tag. The setter uses ToString for the node text, while the constructor uses
        /// Name.
        /// </summary>
        public ICaseInfoDescriptor CaseDescriptor
        {
            get
            {
                return Tag as ICaseInfoDescriptor;
            }
            set
            {
                Tag = value;
                Text = value.ToString();
            }
        }

        /// <summary>
        /// Descriptors of child cases. Load rebuilds the child nodes from this list because it
        /// clears Nodes first.
        /// </summary>
        ArrayList children = null;

        /// <summary>
        /// Create new instance of this class
        /// </summary>
        public CaseTreeNode(ICaseInfoDescriptor caseDes)
        {
            Text = caseDes.Name;
            Tag = caseDes;
            children = new ArrayList();
            ImageIndex = CMSImageList.Instance.Case;
            SelectedImageIndex = CMSImageList.Instance.Case;
        }

        public override Hashtable DisplayProperties
        {
            get
            {
                return new Hashtable(EntityUtil.GetSummaryAttributes(
                    CaseDescriptor.ModelId, CaseDescriptor.ID));
            }
        }

        /// <summary>
        /// Adds the node at once and also records the descriptor, so the child appears before load
        /// and again after Load clears and rebuilds the children.
        /// </summary>
        public void AddChild(ICaseInfoDescriptor childCaseDes)
        {
            Nodes.Add(new CaseTreeNode(childCaseDes));
            children.Add(childCaseDes);
        }

        /// <summary>
        /// Level compared against the tree's Depth in Load; shared by all case nodes.
        /// </summary>
        static CMSDepth depth = CMSDepth.Folder;
        public override void Load()
        {
            if (loaded)
                return;

            try
            {
                Cursor.Current = Cursors.WaitCursor;

                Nodes.Clear();
                // The cast throws if the tree is not a CMSTreeView, and the catch below reports
                // it. When the depth check fails the node is left empty, and finally still marks
                // it loaded.
                if (!AllowDepth(((CMSTreeView)TreeView).Depth, depth)) return;

                LoadChildren();

                // Load all folders
                LoadFolders();
            }
            catch (Exception ex)
            {
                MessageBox.Show("Failed to retrieve the documents for " + DomainManager.Instance.CaseSingular + " " + (this.Tag as ICaseInfoDescriptor).Name + " due to " + ex.ToString(), DomainManager.Instance.Domain + " - " + DomainManager.Instance.CaseSingular + " Viewer - Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            finally
            {
                // Set in finally, so a failed load is not retried on later expansion.
                loaded = true;
                Cursor.Current = Cursors.Default;
            }
        }

        private void LoadChildren()
        {
            foreach (ICaseInfoDescriptor child in children)
            {
                Nodes.Add(new CaseTreeNode(child));
            }
        }

        /// <summary>
        /// Adds each root folder and then its whole subtree at once, making one GetSubFolders call
        /// per folder.
        /// </summary>
        private void LoadFolders()
        {
            try
            {
                ICaseInfoDescriptor caseDes = this.Tag as ICaseInfoDescriptor;
                if (caseDes == null) return;

                // Get all the top level folders
                List<IFolderInfo> folders = BusinessAdapter.Instance.DocumentFolder.GetRootFolders(caseDes.ID);
                foreach (IFolderInfo folderInfo in folders)
                {
                    // The client descriptor is looked up again for each folder; every folder node
                    // gets the same case.
                    IClientInfoDescriptor clientDes = BusinessAdapter.Instance.Client.GetClientDescriptor(caseDes.ClientId);

                    FolderTreeNode folderNode = new FolderTreeNode(clientDes, this.Tag as ICaseInfoDescriptor, folderInfo);
                    Nodes.Add(folderNode);

                    _LoadFolders(folderNode);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Failed to load the Archive Folders for the " + DomainManager.Instance.CaseSingular + " " + (this.Tag as ICaseInfoDescriptor)?.ToString() + ". " + ex.ToString(), DomainManager.Instance.Domain + " - " + DomainManager.Instance.CaseSingular + " Viewer - Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }

        }

        /// <summary>
        /// Recurses depth-first. The catch wraps the whole loop at one level, so a failure skips
        /// the remaining siblings at that level, while the caller's loop carries on with its next
        /// folder.
        /// </summary>
        protected void _LoadFolders(FolderTreeNode parentTreeNode)
        {
            try
            {
                List<IFolderInfo> folders = BusinessAdapter.Instance.DocumentFolder.GetSubFolders(parentTreeNode.Folder.ID);
                foreach (IFolderInfo folderInfo in folders)
                {
                    IClientInfoDescriptor clientDes = BusinessAdapter.Instance.Client.GetClientDescriptor((this.Tag as ICaseInfoDescriptor).ClientId);

                    FolderTreeNode folderTreeNode = new FolderTreeNode(clientDes, this.Tag as ICaseInfoDescriptor, folderInfo);
                    parentTreeNode.Nodes.Add(folderTreeNode);

                    _LoadFolders(folderTreeNode);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Failed to load the Archive Folders for " + DomainManager.Instance.CaseSingular + " " + (this.Tag as ICaseInfoDescriptor).Name + ". " + ex.ToString(), DomainManager.Instance.Domain + " - " + DomainManager.Instance.CaseSingular + " Viewer - Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// Depth-first search from this case node for the folder whose ID equals the document's
        /// FolderID; returns null when none matches. Only nodes whose exact type is FolderTreeNode
        /// are tested or descended into, so subclasses and case nodes are skipped.
        /// </summary>
        protected FolderTreeNode FindFolder(IDocumentInfo document)
        {
            foreach (BaseTreeNode node in this.Nodes)
            {
                if (node.GetType() == typeof(FolderTreeNode))
                {
                    if ((node as FolderTreeNode).Folder.ID == document.FolderID)
                    {
                        return node as FolderTreeNode;
                    }
                    else
                    {
                        FolderTreeNode folderNode = FindFolder(node, document);
                        if (folderNode != null) return folderNode;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Same search, starting from the given node's children.
        /// </summary>
        protected FolderTreeNode FindFolder(BaseTreeNode treeNode, IDocumentInfo document)
        {
            foreach (BaseTreeNode node in treeNode.Nodes)
            {
                if (node.GetType() == typeof(FolderTreeNode))
                {
                    if ((node as FolderTreeNode).Folder.ID == document.FolderID)
                    {
                        return node as FolderTreeNode;
                    }
                    else
                    {
                        FolderTreeNode folderNode = FindFolder(node, document);
                        if (folderNode != null) return folderNode;
                    }
                }
            }
            return null;
        }
    }
}

/*
 * A lazily loaded tree of clients, their open cases the logged-on user may access and, when
 * showDocuments is on, each case's folder hierarchy with documents placed inside their folders.
 * Expandable nodes carry an empty placeholder TreeNode, so the expand glyph shows. OnBeforeExpand
 * calls the node's Load, which clears that placeholder and adds the real children. The
 * InfoDescriptor getter returns the selected node's descriptor. Its setter searches the client,
 * case and document levels by ID, and relies on each selection loading the next level. The
 * showDocuments flag is copied from the tree into each node it creates.
 */
using System;
using System.Collections.Generic;

using System.Windows.Forms;

using CMS.Business.DataDriven;
using CMS.Ui.Util;
using CMS.Ui.Forms;
using CMS.Business.Case;
using CMS.Business.Client;
using CMS.Business.Doc;
using CMS.Business.Doc.Impl;
using CMS.Ui.Doc.Images;
using CMS.Ui.Images;
using CMS.Ui.Forms.Entity;

namespace CMS.Ui.Diary.Beta.Forms
{
    public class DiaryAttachmentTreeView : CMS.Ui.Forms.BaseTreeView
    {
        #region Constructor        
        /// <summary>
        /// Set only by InitializeData; clients added through Add alone use the current value, which
        /// defaults to false.
        /// </summary>
        private bool showDocuments = false;
        public DiaryAttachmentTreeView()
        {
            this.InitializeComponent();
            // Keeps the chosen node highlighted while focus moves to the dialog's buttons or list.
            this.HideSelection = false;
        }
        #endregion

        #region User Interface
        private void InitializeComponent()
        {
            this.ImageList = CMSImageList.Instance.Icons;
            this.CheckBoxes = false;
            this.Sorted = true;
        }
        #endregion

        #region Initialization        
        /// <summary>
        /// Clears the tree and reloads all active clients, storing showDocuments first so every
        /// client node created here carries it.
        /// </summary>
        public void InitializeData(bool clientsOnly, bool showDocuments)
        {
            Nodes.Clear();
            this.showDocuments = showDocuments;
            List<IClientInfoDescriptor> clients = BusinessAdapter.Instance.Client.GetActiveClientDescriptors();
            foreach (IClientInfoDescriptor client in clients)
            {
                Add(client, clientsOnly);
            }
        }

        public void Add(IClientInfoDescriptor clientDes, bool clientsOnly)
        {
            AttachmentTreeNode node = new AttachmentTreeNode(showDocuments);
            node.Attachment = clientDes;
            node.SelectedImageIndex = node.ImageIndex = CMSImageList.Instance.Client;
            Nodes.Add(node);
            if (!clientsOnly)
            {
                // Placeholder child whose only purpose is to make the client expandable; Load
                // replaces it with cases on first expansion.
                node.Nodes.Add(new TreeNode());
            }
        }
        #endregion

        #region OnBeforeExpand
        protected override void OnBeforeExpand(TreeViewCancelEventArgs e)
        {
            base.OnBeforeExpand(e);
            // Placeholder nodes are plain TreeNodes and have nothing to load.
            AttachmentTreeNode node = e.Node as AttachmentTreeNode;
            if (node == null)
            {
                return;
            }

            node.Load();
        }
        #endregion

        /// <summary>
        /// Scans the given collection for an AttachmentTreeNode whose attachment ID equals nodeId
        /// and ignores the attachment's type, so a client and a case sharing an ID are not told
        /// apart. When recursive, a node's descendants are searched before the node itself. A node
        /// without an attachment counts as -1. A match is selected, expanded, scrolled into view
        /// and loaded so the next level's nodes exist, and it is returned; otherwise null is
        /// returned.
        /// </summary>
        private AttachmentTreeNode SelectNode(int nodeId, TreeNodeCollection treeNodes, bool recursive)
        {
            foreach (TreeNode treeNode in treeNodes)
            {
                if (!(treeNode is AttachmentTreeNode))
                {
                    continue;
                }

                AttachmentTreeNode node = treeNode as AttachmentTreeNode;
                if (recursive
                    && node.Nodes.Count > 0)
                {
                    AttachmentTreeNode selectedNode = SelectNode(nodeId, node.Nodes, recursive);
                    if (selectedNode != null)
                    {
                        return selectedNode;
                    }
                }

                int nodeIdTemp = -1;
                if (node.Attachment != null)
                {
                    nodeIdTemp = node.Attachment.ID;
                }

                if (nodeIdTemp == nodeId)
                {
                    this.SelectedNode = node;
                    this.SelectedNode.Expand();
                    this.SelectedNode.EnsureVisible();
                    node.Load();
                    return node;
                }
            }
            return null;
        }

        public IDDInfoDescriptor InfoDescriptor
        {            
            get 
            {
                AttachmentTreeNode node = this.SelectedNode as AttachmentTreeNode;
                if (node == null)
                {
                    return null;
                }

                return node.Attachment;
            }
            set
            {
                try
                {
                    if (value == null)
                    {
                        return;
                    }

                    int caseId = -1;
                    int caseInfoDescriptorId = -1;
                    int clientId = -1;
                    AttachmentTreeNode foundNode;
                    // For a document, the owning case is found through the document's InfoID.
                    // caseId then holds the document's own ID and is used as the third-level
                    // search target. If either lookup returns null, nothing is selected.
                    if (value is IDocumentInfoDescriptor)
                    {
                        IDocumentInfo document = BusinessAdapter.Instance.Document.GetDocument(value.ID);
                        if (document == null)
                        {
                            return;
                        }

                        ICaseInfoDescriptor caseInfoDescriptor = BusinessAdapter.Instance.Case.GetCaseDescriptorById(document.InfoID);
                        if (caseInfoDescriptor == null)
                        {
                            return;
                        }

                        caseId = document.ID;
                        caseInfoDescriptorId = caseInfoDescriptor.ID;
                        clientId = caseInfoDescriptor.ClientId;
                    }
                    else if (value is ICaseInfoDescriptor)
                    {
                        ICaseInfoDescriptor caseInfoDescriptor = value as ICaseInfoDescriptor;
                        caseInfoDescriptorId = caseInfoDescriptor.ID;
                        clientId = caseInfoDescriptor.ClientId;
                    }
                    else if (value is IClientInfoDescriptor)
                    {
                        clientId = (value as IClientInfoDescriptor).ID;
                    }
                    else
                    {
                        // For an unknown type clientId stays -1, so the client search can only
                        // match a node without an attachment.
                        CMS.Business.Util.CMSLogger.Logger.Warn("DiaryAttachmentTreeView- Unknown attachment type found-" + value.ToString());
                    }

                    // The first two searches are not recursive, and selecting a node loads its children.
                    // That is why the case level exists before it is searched, and the document
                    // level after it.
                    foundNode = this.SelectNode(clientId, this.Nodes, false);
                    if (foundNode == null || (caseInfoDescriptorId == -1))
                    {
                        return;
                    }

                    foundNode = this.SelectNode(caseInfoDescriptorId, foundNode.Nodes, false);
                    if (foundNode == null || (caseId == -1))
                    {
                        return;
                    }
                    // Recursive because documents sit inside nested folder nodes below the case.
                    this.SelectNode(caseId, foundNode.Nodes, true);
                }
                catch (Exception ex)
                {
                    // Any failure is logged and the selection is left as far as the searches got.
                    CMS.Business.Util.CMSLogger.Logger.Error("Failed to set info", ex);
                }
            }
        }
    }

    public class AttachmentTreeNode : TreeNode
    {
        IDDInfoDescriptor attachment = null;
        private bool showDocuments = false;
        public AttachmentTreeNode(bool showDocuments)
        {
            this.showDocuments = showDocuments;
        }

        public IDDInfoDescriptor Attachment 
        {
            get 
            {
                return this.attachment;
            }
            set
            {
                // Null is ignored, so a node keeps its earlier attachment and text; otherwise the
                // node's text becomes the descriptor's Name.
                if (value == null)
                {
                    return;
                }
                this.attachment = value;
                this.Text = attachment.Name;
            }
        }

        /// <summary>
        /// Does nothing for a node with no children, so placeholder-less clients and all folder and
        /// document nodes stay as they are. A node that already has children is cleared and built
        /// again, so calling Load twice refetches. Client nodes get their open, permitted cases;
        /// case nodes get folders and documents only when showDocuments is true.
        /// </summary>
        public void Load()
        {
            if (Nodes.Count == 0)
            {
                return;
            }

            if (attachment is IClientInfoDescriptor)
            {
                int clientId = (this.attachment as IClientInfoDescriptor).ID;
                Nodes.Clear();
                List<ICaseInfoDescriptor> caseDescriptors = BusinessAdapter.Instance.Case.GetCaseDescriptorsByClientID(clientId);
                foreach (ICaseInfoDescriptor caseInfoDescriptor in caseDescriptors)
                {
                    if (caseInfoDescriptor.Closed)
                    {
                        continue;
                    }

                    if (!BusinessAdapter.Instance.Security.HasPermission(Authentication.Instance.LoggedOnUser.ID, caseInfoDescriptor))
                    {
                        continue;
                    }
                    AttachmentTreeNode node = new AttachmentTreeNode(showDocuments);
                    node.Attachment = caseInfoDescriptor;
                    node.SelectedImageIndex = node.ImageIndex = CMSImageList.Instance.Case;
                    Nodes.Add(node);
                    // Cases get a placeholder only when documents are shown; otherwise they are
                    // leaves.
                    if (showDocuments)
                    {
                        node.Nodes.Add(new TreeNode());
                    }
                }
            }
            else if (attachment is ICaseInfoDescriptor && showDocuments)
            {
                Nodes.Clear();
                int caseId = (this.attachment as ICaseInfoDescriptor).ID;

                // Folders must be loaded first, because LoadDocuments files each document under a
                // folder node found by FindFolder.
                this.LoadFolders(caseId);
                this.LoadDocuments(caseId);
            }
        }

        /// <summary>
        /// Adds the case's root folders, each filled depth first with its subfolders. A failure is
        /// logged, and folders added before it remain.
        /// </summary>
        protected void LoadFolders(int caseId)
        {
            try
            {
                List<CMS.Business.Doc.Folder.IFolderInfo> infos = BusinessAdapter.Instance.DocumentFolder.GetRootFolders(caseId);

                foreach (CMS.Business.Doc.Folder.IFolderInfo info in infos)
                {
                    AttachmentTreeNode node = new AttachmentTreeNode(showDocuments);
                    node.Attachment = new FolderInfoDescriptor(info);
                    node.Text = info.Name;
                    node.SelectedImageIndex = node.ImageIndex = CMSImageList.Instance.Folder;
                    Nodes.Add(node);
                    this._LoadFolders(node);
                }
            }
            catch (Exception ex)
            {
                CMS.Business.Util.CMSLogger.Logger.Error("Failed to load folders", ex);
            }
        }

        /// <summary>
        /// Depth-first recursion that makes one service call per folder to fetch its direct
        /// subfolders.
        /// </summary>
        protected void _LoadFolders(AttachmentTreeNode parentAttachmentNode)
        {
            try
            {
                List<CMS.Business.Doc.Folder.IFolderInfo> infos = BusinessAdapter.Instance.DocumentFolder.GetSubFolders(parentAttachmentNode.Attachment.ID);
                foreach (CMS.Business.Doc.Folder.IFolderInfo info in infos)
                {
                    AttachmentTreeNode node = new AttachmentTreeNode(showDocuments);
                    node.Attachment = new FolderInfoDescriptor(info);
                    node.Text = info.Name;
                    node.SelectedImageIndex = node.ImageIndex = CMSImageList.Instance.Folder;
                    parentAttachmentNode.Nodes.Add(node);
                    this._LoadFolders(node);
                }
            }
            catch (Exception ex)
            {
                CMS.Business.Util.CMSLogger.Logger.Error("Failed to load sub folders.", ex);
            }
        }

        /// <summary>
        /// The ID is tried as a case first and then as a client with the same ID; if neither
        /// resolves, nothing is added. A document whose folder is not found among the loaded folder
        /// nodes is skipped, not placed directly under the case.
        /// </summary>
        protected void LoadDocuments(int caseId)
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;

                IDDInfoDescriptor infoDescriptor = null;

                infoDescriptor = BusinessAdapter.Instance.Case.GetCaseDescriptorById(caseId);
                if (infoDescriptor == null)
                {
                    infoDescriptor = BusinessAdapter.Instance.Client.GetClientDescriptor(caseId);
                }

                if (infoDescriptor == null)
                {
                    return;
                }

                List<IDocumentInfo> documents = BusinessAdapter.Instance.Document.GetDocuments(infoDescriptor);
                foreach (IDocumentInfo document in documents)
                {
                    AttachmentTreeNode folderNode = this.FindFolder(document);
                    if (folderNode == null)
                    {
                        continue;
                    }

                    AttachmentTreeNode node = new AttachmentTreeNode(showDocuments);
                    node.Attachment = new DocumentInfoDescriptor(document);
                    node.Text = document.Name;
                    // Shortcut documents and ordinary documents use different icon sets, both
                    // chosen from the document name.
                    node.SelectedImageIndex = node.ImageIndex = document is IDocumentShortcutInfo ? DocumentImageUtil.GetShortcutImageIndex(document.Name) : DocumentImageUtil.GetImageIndex(document.Name);
                    folderNode.Nodes.Add(node);
                }

            }
            catch (Exception ex)
            {
                CMS.Business.Util.CMSLogger.Logger.Error("Failed to load documents", ex);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Depth-first search of this node's children for the folder node whose ID matches the
        /// document's FolderID. Each folder is checked before its subfolders, and the first match
        /// wins. The exact-type check passes plain AttachmentTreeNode instances only. Returns null
        /// when no folder matches.
        /// </summary>
        protected AttachmentTreeNode FindFolder(IDocumentInfo document)
        {
            foreach (AttachmentTreeNode node in this.Nodes)
            {
                if (node.GetType() != typeof(AttachmentTreeNode)
                    || !(node.Attachment is IFolderInfoDescriptor))
                {
                    continue;
                }

                if (node.Attachment.ID == document.FolderID)
                {
                    return node;
                }

                AttachmentTreeNode folderNode = this.FindFolder(node, document);
                if (folderNode != null)
                {
                    return folderNode;
                }
            }

            return null;
        }

        /// <summary>
        /// Same search restricted to the subtree under treeNode; FindFolder(document) calls it for
        /// each top-level folder that does not match itself.
        /// </summary>
        protected AttachmentTreeNode FindFolder(AttachmentTreeNode treeNode, IDocumentInfo document)
        {
            foreach (AttachmentTreeNode attahmentNode in treeNode.Nodes)
            {
                if (attahmentNode.GetType() != typeof(AttachmentTreeNode)
                    || !(attahmentNode.Attachment is CMS.Business.DataDriven.IFolderInfoDescriptor))
                {
                    continue;
                }

                if ((attahmentNode.Attachment as IFolderInfoDescriptor).ID == document.FolderID)
                {
                    return attahmentNode;
                }

                AttachmentTreeNode foldelNode = FindFolder(attahmentNode, document);
                if (foldelNode != null)
                {
                    return foldelNode;
                }
            }
            return null;
        }
    }
}

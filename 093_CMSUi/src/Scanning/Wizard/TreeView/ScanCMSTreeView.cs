/*
 * Tree view for the scanning wizard that shows clients, cases, folders and documents and accepts
 * list-view items dropped onto droppable nodes. Nodes load lazily: BeforeExpand copies the view's
 * display options onto the node and calls its Load. During a drag, OnDragOver moves the selection
 * to the node under the cursor and expands a node hovered long enough, and OnDragDrop then hands
 * the dropped items to the selected node. Right-clicking a selected folder offers a command that
 * creates a subfolder and adds its node.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using CMS.Ui.Forms;
using CMS.Ui.Images;
using CMS.Ui.MenuCommands;
using CMS.Ui.Notification;
using CMS.Business.Client;
using CMS.Business.Doc.Folder;
using CMS.Ui.DragAndDrop;
using CMS.Business.Util;
using CMS.Business.Domain;
using CMS.Business.Notification;
using CMS.Business.Localisation;
using CMS.Ui.Util;
using CMS.Business.DataDriven;
using CMS.Business.Exceptions;
using CMS.Ui.Doc;
using CMS.Business.Doc;
using CMS.Ui.Forms.Doc;
using CMS.Config;
using CMS.Ui.Archive;
using Aspose.Email;
using CMS.Data.Archive;
using CMS.Data.Doc;
using CMS.Business.Security.Shared;
using CMS.Ui.Client.View;

namespace CMS.Ui.Scanning.Wizard.TreeView
{
    public class ScanCMSTreeView : BaseTreeView
    {
        /// <summary>
        /// Copied onto each case node as it expands; true by default.
        /// </summary>
        private bool _showDocuments = true;
        public bool ShowDocuments
        {
            get { return _showDocuments; }
            set { _showDocuments = value; }
        }

        /// <summary>
        /// Copied onto each client node as it expands; false by default, so client folder nodes
        /// stay hidden unless a caller turns this on.
        /// </summary>
        private bool _showClientFolders = false;
        public bool ShowClientFolders
        {
            get { return _showClientFolders; }
            set { _showClientFolders = value; }
        }

        #region Constructor
        /// <summary>
        /// With useClientTree false no root node is added and the tree starts empty. The sorter
        /// keeps ClientFoldersTreeNode children first and orders the rest by text.
        /// </summary>
        public ScanCMSTreeView(bool useClientTree = true) 
        {
            AllowDrop = true;
            Text = DomainManager.Instance.Domain;
            ImageList = CMSImageList.Instance.Icons;

            AllowDrop = true;
            BeforeExpand += this.OnBeforeExpand;
            DoubleClick += this.OnDoubleClick;
            MouseUp += new MouseEventHandler(OnMouseUp);

            if (useClientTree)
            Nodes.Add(new RootTreeNode());
            TreeViewNodeSorter = new ScanCMSTreeViewNodeSorter();
        }
        #endregion

        #region OnMouseUp
        /// <summary>
        /// Acts on the currently selected node, not the node under the pointer, and only when it is
        /// a FolderTreeNode; the menu opens at the click point converted to screen coordinates.
        /// </summary>
        void OnMouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                if (SelectedNode == null || !(SelectedNode is FolderTreeNode))
                {
                    return;
                }

                FolderTreeNode node = SelectedNode as FolderTreeNode;
                ArrayList al = new ArrayList();

                al.Add(new ScanCreateFolderMenuCommand(node));

                PopupMenu m = new PopupMenu();
                m.MenuCommands.AddRange(al);
                m.TrackPopup(this, this.PointToScreen(new Point(e.X, e.Y)));
            }
        }
        #endregion

        #region OnBeforeExpand
        /// <summary>
        /// Options are copied before Load, so a changed ShowDocuments or ShowClientFolders reaches
        /// nodes expanded afterwards but not ones already loaded, since Load then returns early.
        /// </summary>
        protected void OnBeforeExpand(object sender, TreeViewCancelEventArgs e)
        {
            BaseTreeNode node = e.Node as BaseTreeNode;

            if (node is CaseTreeNode)
            {
                (node as CaseTreeNode).ShowDocuments = ShowDocuments;
            }
            if (node is ClientTreeNode)
            {
                (node as ClientTreeNode).ShowClientFolders = ShowClientFolders;
            }

            node.Load();
        }
		#endregion

        #region OnDragDrop
        protected override void OnDragDrop(DragEventArgs e)
        {
            // The drop target is the selected node, which OnDragOver has moved to the node under
            // the cursor.
            DroppableTreeNode node = SelectedNode as DroppableTreeNode;
            if (node == null)
                return;

            // Get the items that have been dropped
            ListView.SelectedListViewItemCollection items = e.Data.GetData(typeof(ListView.SelectedListViewItemCollection)) as ListView.SelectedListViewItemCollection;
            foreach (ListViewItem item in items)
            {
                if (item != null && item.Tag != null)
                {
                    // Emails marked for Word import have their file path replaced by a converted
                    // document before the target node receives the items.
                    if (item.Tag is DragAndDropEmailDocument)
                    {
                        if ((item.Tag as DragAndDropEmailDocument).EmailType == EmailImportType.WORD)
                        {
                            (item.Tag as DragAndDropEmailDocument).FilePath = ArchiveHelper.EmailToWord((item.Tag as DragAndDropEmailDocument).FilePath);
                        }
                    }
                }
            }

            node.DoDrop(items);
        }
        #endregion

        #region OnDragOver
        protected override void OnDragOver(DragEventArgs e)
        {
            try
            {
                Focus();

                // Only a selection of list-view items is accepted; any other data is refused.
                if (!e.Data.GetDataPresent(typeof(ListView.SelectedListViewItemCollection)))
                {
                    e.Effect = DragDropEffects.None;                    
                    return;
                }

                Point p = PointToClient(new Point(e.X, e.Y));
                TreeNode currentTreeNode = GetNodeAt(p);

                // Over empty space the effect is left as it was.
                if (currentTreeNode == null)
                {
                    return;
                }

                ScrollUpIfNeeded(currentTreeNode);
                currentTreeNode.EnsureVisible(); // Force auto scroll

                // Selecting the hovered node gives drop feedback and is what OnDragDrop uses as
                // the target.
                previousSelectedNode = SelectedNode;
                SelectedNode = currentTreeNode;

                DroppableTreeNode node = currentTreeNode as DroppableTreeNode;

                if (node == null)
                {
                    e.Effect = DragDropEffects.None;
                }
                else
                {
                    e.Effect = DragDropEffects.Move;
                }


                // The hover timer restarts whenever the pointer moves onto a different node.
                if (hoverNode != currentTreeNode) // The user has hovered over a different node
                {
                    hoverTime = DateTime.Now;
                    hoverNode = currentTreeNode;
                }
                else if(hoverNode != null)
                {
                    // Ticks are 100 nanoseconds, so 25,000,000 is 2.5 seconds; hovering a
                    // collapsed node from 0 s, the drag-over at 2.6 s expands it and restarts the
                    // timer.
                    long ticks = DateTime.Now.Ticks - hoverTime.Ticks;
                    if (ticks > 25000000L)
                    {
                        if (!hoverNode.IsExpanded)
                        {
                            hoverNode.Expand();
                        }
                        hoverTime = DateTime.Now;
                    }
                }
            }
            catch (System.Exception ex)
            {
                CMSLogger.Logger.Error(ex);
            }
        }
        /// <summary>
        /// Hover state carried between successive OnDragOver calls.
        /// </summary>
        protected DateTime hoverTime = DateTime.Now;
        protected TreeNode hoverNode = null;
        protected TreeNode previousSelectedNode = null;

        /// <summary>
        /// Makes the previous sibling visible so dragging near the top of the view scrolls upward;
        /// a first child returns early, and a node with no parent is skipped by the
        /// null-conditional chain.
        /// </summary>
        private void ScrollUpIfNeeded(TreeNode currentTreeNode)
        {
            var currentIndex = currentTreeNode.Index;
            if (currentTreeNode.Index == 0)
            {
                return;
            }
            currentTreeNode?.Parent?.Nodes[currentIndex - 1]?.EnsureVisible();
        }

        #endregion

        #region OnDoubleClick
        private void OnDoubleClick(object sender, EventArgs e)
        {
            // Passes the double-click to the selected node; nothing happens unless it is a
            // BaseTreeNode.
            BaseTreeNode node = SelectedNode as BaseTreeNode;
            if (node == null)
                return;

            node.OnDoubleClick();
        }
        #endregion

        #region Embedded Classes

        #region ScanCreateFolderMenuCommand
        /// <summary>
        /// Context-menu command that creates a subfolder under the given folder node.
        /// </summary>
        internal class ScanCreateFolderMenuCommand : CMSMenuCommand
        {
            protected FolderTreeNode node = null;

            public ScanCreateFolderMenuCommand(FolderTreeNode node)
                : base()
            {
                Text = "Create Folder...";
                ImageIndex = CMSImageList.Instance.CreateFolder;
                // Enabled only when the logged-on user holds CREATE on the oe.doc model.
                Enabled = RoleController.Instance.HasPermission(DDMdlCache.Instance.GetModel("oe.doc").ModelName, new List<string> { "CREATE" }, Authentication.Instance.LoggedOnUser.ID);
                this.node = node;
            }

            protected override void OnClick(EventArgs e)
            {
                base.OnClick(e);

                try
                {
                    FolderNameSelectorDialog selector = new FolderNameSelectorDialog();
                    selector.Caption = "New Folder";
                    selector.FolderName = string.Empty;
                    selector.StartPosition = FormStartPosition.CenterParent;

                    // Cancelling the name dialog leaves everything unchanged.
                    if (selector.ShowDialog() == DialogResult.Cancel)
                    {
                        return;
                    }

                    Cursor.Current = Cursors.WaitCursor;

                    IFolderInfo parentFolder = node.Folder;
                    IFolderInfo subFolder = CMS.Business.Doc.Folder.DocumentFolderMgmtSessionSingleton.Instance.CreateSubFolder(parentFolder.ID, selector.FolderName);
                    // A null result means the folder was not created; the user is told and no node
                    // is added.
                    if (subFolder == null)
                    {
                        Cursor.Current = Cursors.Default;

                        MessageBox.Show(String.Format("Failed to Create the Folder '{0}'.", selector.FolderName),
                                        String.Format("{0} - Create Folder", DomainManager.Instance.Domain),
                                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }

                    // The new folder is announced first, then its node is added under the clicked
                    // folder with the two-argument FolderTreeNode constructor.
                    EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(NotificationClass.FOLDER, NotificationType.CREATE, subFolder));
                    node.Nodes.Add(new FolderTreeNode(node.InfoDes, subFolder));
                }
                catch (System.Exception ex)
                {
                    CMSLogger.Logger.Error(ex);

                    Cursor.Current = Cursors.Default;
                    MessageBox.Show("Failed to create the new Sub-Folder.",
                                    DomainManager.Instance.Domain + " - Create Sub Folder.",
                                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                finally
                {
                    Cursor.Current = Cursors.Default;
                }
            }
        }
        #endregion

        #endregion

    }

}

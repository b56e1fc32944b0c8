/*
 * Shows deleted documents for one info item as a checkable tree of folder paths, and lets the user
 * restore or permanently delete the checked documents. A static cache keyed by info ID holds one
 * form per item. ShowInstance gets or creates that form through GetInstance, fills the tree
 * through the Documents setter and shows it as a maximized MDI child. Checking a folder node
 * cascades to its descendants, and the Restore and Permanently Delete buttons are enabled only
 * while at least one document node is checked. Both actions collect checked document nodes with
 * GetDocumentNodes, call a delete-management session for each one and remove its node; restoring
 * also broadcasts an update notification and closes the form once no document nodes remain.
 */
namespace CMS.Ui.Forms {
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Windows.Forms;
    using CMS.Business.DataDriven;
    using CMS.Business.Doc;
    using CMS.Business.Doc.Folder;
    using CMS.Business.Domain;
    using CMS.Business.Notification;
    using CMS.Business.Util;
    using CMS.Ui.Archive.Beta.MenuCommands;
    using CMS.Ui.Desktop;
    using CMS.Ui.Doc;
    using CMS.Ui.Doc.Images;
    using CMS.Ui.Images;
    using CMS.Ui.MenuCommands;
    using CMS.Ui.Notification;
    using CMS.Ui.Preference;

    public class DocumentRecycleBinForm : CMSForm {
        /// <summary>
        /// One form per info ID, shared by every caller; an entry is replaced only after its form
        /// has been disposed.
        /// </summary>
        private static readonly Dictionary<int, DocumentRecycleBinForm> FORMS = new Dictionary<int, DocumentRecycleBinForm>();

        /// <summary>
        /// Returns the cached form for infoId, or creates a new maximized MDI child when none is
        /// cached or the cached one is disposed. A reused form keeps the modelId and title it was
        /// first built with, so the arguments only matter on creation.
        /// </summary>
        public static DocumentRecycleBinForm GetInstance(int infoId, string modelId, string title) {
            bool containsKey = FORMS.ContainsKey(infoId);
            DocumentRecycleBinForm form = containsKey ? FORMS[infoId] : null;

            if (!containsKey || form.IsDisposed) {
                form = new DocumentRecycleBinForm(infoId, modelId, title) {
                    MdiParent = DesktopMdiParent.Instance.MdiParent,
                    WindowState = FormWindowState.Maximized
                };
                FORMS[infoId] = form;
            }
            else {
                form = FORMS[infoId];
            }
            return form;
        }

        public static DocumentRecycleBinForm ShowInstance(int infoId, string title, string modelId, Dictionary<IDocumentInfo, IFolderPath> documents) {
            DocumentRecycleBinForm form = DocumentRecycleBinForm.GetInstance(infoId, modelId, title);
            // When the form is already the active MDI child, it is returned as is and the
            // documents passed in are not loaded into the tree.
            if (DesktopMdiParent.Instance.MdiParent.ActiveMdiChild == form)
                return form;

            // Rebuilds the whole tree before showing, so a reused form always reflects the latest
            // set of deleted documents.
            form.Documents = documents;

            FormWindowState lastTreeViewSizeState = FormWindowState.Minimized;
            FormWindowState lastPropertyGridSizeState = FormWindowState.Maximized;

            if (DesktopMdiParent.Instance.MdiParent.ActiveMdiChild != null) {
                lastTreeViewSizeState = lastPropertyGridSizeState = DesktopMdiParent.Instance.MdiParent.ActiveMdiChild.WindowState;
            }
            form.WindowState = FormWindowState.Maximized;
            form.Show();
            form.BringToFront();
            return form;
        }

        /// <summary>
        /// Write-only. Clears the tree, then walks each document's folder path from its first
        /// element down, so the first folder becomes a top-level node. Folder nodes are shared
        /// through a lookup keyed by folder ID. For example, doc A with path [1, 5] and doc B with
        /// path [1] give 1 &gt; 5 &gt; A and 1 &gt; B.
        /// </summary>
        public Dictionary<IDocumentInfo, IFolderPath> Documents {
            set {
                this.treeView.Nodes.Clear();
                Dictionary<int, TreeNode> lookup = new Dictionary<int, TreeNode>();
                foreach (KeyValuePair<IDocumentInfo, IFolderPath> kvp in value) {
                    IFolderPath folder = kvp.Value;
                    TreeNode parentNode = null;

                    // A document with no usable path gets one from the folder session; if that
                    // path is also empty, the document node lands at the top level.
                    if (folder == null || folder.Path == null || folder.Path.Count == 0) {
                        folder = DocumentFolderMgmtSessionSingleton.Instance.GetFolderPath(kvp.Key.InfoID, -1, "Recycled", true);
                    }
                    foreach (IFolderInfo i in folder.Path) {
                        // A folder ID that was already seen reuses its node, and any later folders
                        // in the same path are added beneath that node.
                        if (!lookup.ContainsKey(i.ID)) {
                            int index;
                            TreeNode n = new TreeNode() {
                                SelectedImageIndex = index = CMSImageList.Instance.Folder,
                                ImageIndex = index,
                                Text = i.Name,
                                Tag = i
                            };

                            if (parentNode == null) {
                                this.treeView.Nodes.Add(n);
                            }
                            else {
                                parentNode.Nodes.Add(n);
                            }
                            parentNode = n;

                            lookup[i.ID] = parentNode;
                        }
                        else {
                            parentNode = lookup[i.ID];
                        }
                    }

                    int docImageIndex;
                    TreeNode docNode = new TreeNode() {
                        Tag = kvp.Key,
                        SelectedImageIndex = docImageIndex = DocumentImageUtil.GetImageIndex(kvp.Key),
                        ImageIndex = docImageIndex,
                        Text = kvp.Key.Name
                    };
                    if (parentNode != null) {
                        parentNode.Nodes.Add(docNode);
                    }
                    else {
                        this.treeView.Nodes.Add(docNode);
                    }
                }
                // Folders are expanded so every deleted document is visible without the user
                // opening nodes.
                this.treeView.ExpandAll();
            }
        }

        private int infoId = -1;
        private string modelId = string.Empty;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// InitializeComponent must run first, because it creates the buttons and tree and sets the
        /// "{0} - '{1}' Recycle Bin" caption that string.Format fills in next with the domain and
        /// title.
        /// </summary>
        private DocumentRecycleBinForm(int infoId, string modelId, string title) {
            this.infoId = infoId;
            this.modelId = modelId;
            InitializeComponent();

            // Both actions stay disabled until OnCheckChanged sees at least one checked document
            // node.
            this.acceptButton.Enabled =
            this.permanentlyDeleteButton.Enabled = false;

            this.Text = string.Format(this.Text, DomainManager.Instance.Domain, title);

            this.treeView.ImageList = CMSImageList.Instance.Icons;
            this.treeView.MouseUp += OnTreeViewMouseUp;

            this.permanentlyDeleteButton.Click += OnPermanentlyDeleteClick;
        }

        /// <summary>
        /// Asks for confirmation showing the count of checked document nodes, and does nothing
        /// unless the user answers Yes. Folder nodes are never deleted and stay in the tree even
        /// when they become empty.
        /// </summary>
        private void OnPermanentlyDeleteClick(object sender, EventArgs e) {
            List<TreeNode> checkedNodes = new List<TreeNode>();
            this.GetDocumentNodes(this.treeView.Nodes, ref checkedNodes, true);

            if (MessageBox.Show(string.Format("You have chosen to permanently delete the selected {0} documents - if you proceed it will not be possible to restore these documents in the future. Do you wish to continue?", checkedNodes.Count), DomainManager.Instance.Domain, MessageBoxButtons.YesNo, MessageBoxIcon.Warning) != DialogResult.Yes)
                return;

            // This session is resolved by name, while restoring uses the master session instead.
            IDeleteDocumentMgmtSession session = SessionResolver.Resolve<IDeleteDocumentMgmtSession>("DocumentMgmtSession");
            for (int i = 0; i < checkedNodes.Count; i++) {
                TreeNode node = checkedNodes[i];
                IDocumentInfo document = node.Tag as IDocumentInfo;

                session.PermanentlyDeleteDocument(document);
                // Removes the node from its own parent collection, whether root or folder.
                node.Remove();
            }

            MessageBox.Show(string.Format("Permanently deleted {0} documents", checkedNodes.Count), DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// Opens a context menu on right mouse-up only when the selected node holds a document. The
        /// menu has a single history command, which pairs the document with the descriptor looked
        /// up from this form's modelId and infoId.
        /// </summary>
        private void OnTreeViewMouseUp(object sender, MouseEventArgs e) {
            if (e.Button != MouseButtons.Right || this.treeView.SelectedNode == null || !(this.treeView.SelectedNode.Tag is IDocumentInfo))
                return;
            IDocumentInfo document = this.treeView.SelectedNode.Tag as IDocumentInfo;

            IDDInfoDescriptor sourceInfo = EntityUtil.Instance.Session.FindDescriptorByPrimaryKey(this.modelId, this.infoId);

            List<CMSMenuCommand> commands = new List<CMSMenuCommand>();

            commands.Add(new HistoryMenuCommand(new List<InfoDocument>() { new InfoDocument(sourceInfo, document) }));

            PopupMenu popup = new PopupMenu();
            popup.MenuCommands.AddRange(commands);
            popup.TrackPopup(this.treeView, this.treeView.PointToScreen(new Point(e.X, e.Y)));
        }

        private void OnCancelClicked(object sender, EventArgs e) {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        /// <summary>
        /// Returns silently when the master session does not support undelete. Each checked
        /// document is restored into the folder of its parent node when that parent is a folder
        /// node, and otherwise into its own FolderID.
        /// </summary>
        private void OnUndeleteClicked(object sender, EventArgs e) {
            IDeleteDocumentMgmtSession session = DocumentMgmtSessionSingleton.MasterSession as IDeleteDocumentMgmtSession;
            if (session == null)
                return;
            List<TreeNode> checkedNodes = new List<TreeNode>();
            try {
                Cursor.Current = Cursors.WaitCursor;

                checkedNodes = new List<TreeNode>();
                this.GetDocumentNodes(this.treeView.Nodes, ref checkedNodes, true);
                foreach (TreeNode node in checkedNodes) {
                    IDocumentInfo document = node.Tag as IDocumentInfo;
                    if (document == null)
                        continue;
                    int folderId = document.FolderID;
                    TreeNode parent = node.Parent;
                    if (parent != null && parent.Tag is IFolderInfo) {
                        folderId = (parent.Tag as IFolderInfo).ID;
                    }

                    session.Undelete(document.ID, folderId);
                    // The document is reloaded after undeleting so that the update notification
                    // carries its restored state to other listening views.
                    document = session.GetDocument(document.ID, null);

                    node.Remove();
                    EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(NotificationClass.DOCUMENT, NotificationType.UPDATE, document));
                }

                // Re-scans for all remaining document nodes, checked or not, and the finally block
                // closes the form with OK when none are left.
                checkedNodes = new List<TreeNode>();
                this.GetDocumentNodes(this.treeView.Nodes, ref checkedNodes, false);
            }
            catch (Exception ex) {
                // If restoring fails partway, checkedNodes still holds the first pass's checked
                // nodes, so its count is not zero and the form stays open with the documents not
                // yet restored.
                CMSLogger.Logger.Error(ex);
            }
            finally {
                Cursor.Current = Cursors.Default;
                if (checkedNodes.Count == 0) {
                    this.DialogResult = DialogResult.OK;
                    this.Close();
                }
            }
        }

        /// <summary>
        /// Sets Checked on every descendant. Each change raises AfterCheck with an Unknown action,
        /// which OnCheckChanged uses to tell these changes apart from user clicks.
        /// </summary>
        private void CheckAllChildNodes(TreeNode treeNode, bool nodeChecked) {
            foreach (TreeNode node in treeNode.Nodes) {
                node.Checked = nodeChecked;
                if (node.Nodes.Count > 0) {
                    // If the current node has child nodes, call the CheckAllChildNodes method recursively.
                    this.CheckAllChildNodes(node, nodeChecked);
                }
            }
        }

        private void OnCheckChanged(object sender, TreeViewEventArgs e) {
            if (e.Node.Tag is IFolderInfo) {
                // Only user-initiated changes cascade; the programmatic checks made by
                // CheckAllChildNodes do not start the cascade again.
                if (e.Action != TreeViewAction.Unknown) {
                    if (e.Node.Nodes.Count > 0) {
                        // If the current node has child nodes, call the CheckAllChildNodes method recursively.
                        this.CheckAllChildNodes(e.Node, e.Node.Checked);
                    }
                }
                return;
            }
            // Reached for document nodes, including those checked by a folder cascade, so the
            // button state is recomputed from a full tree scan after each change.
            List<TreeNode> checkedNodes = new List<TreeNode>();
            this.GetDocumentNodes(this.treeView.Nodes, ref checkedNodes, true);
            this.acceptButton.Enabled =
            permanentlyDeleteButton.Enabled = checkedNodes.Count != 0;
        }

        private void OnBeforeCheck(object sender, TreeViewCancelEventArgs e) {
            // Only nodes tagged with a document or a folder can change their check state.
            e.Cancel = !(e.Node.Tag is IDocumentInfo || e.Node.Tag is IFolderInfo);
        }

        /// <summary>
        /// Depth-first, pre-order walk that appends document-tagged nodes to the list and descends
        /// into every node, documents included. With checkedOnly set, unchecked documents are
        /// skipped; folder nodes are never added.
        /// </summary>
        private void GetDocumentNodes(TreeNodeCollection collection, ref List<TreeNode> documents, bool checkedOnly) {
            foreach (TreeNode node in collection) {
                if (node.Tag is IDocumentInfo && (!checkedOnly || node.Checked)) {
                    documents.Add(node);
                }
                this.GetDocumentNodes(node.Nodes, ref documents, checkedOnly);
            }
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.bottomPanel = new System.Windows.Forms.Panel();
            this.cancelButton = new System.Windows.Forms.Button();
            this.permanentlyDeleteButton = new System.Windows.Forms.Button();
            this.acceptButton = new System.Windows.Forms.Button();
            this.groupBox = new CMS.Ui.Preference.PreferenceGroupControl();
            this.treeView = new CMS.Ui.Forms.BaseTreeView();
            this.bottomPanel.SuspendLayout();
            this.groupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // bottomPanel
            // 
            this.bottomPanel.Controls.Add(this.acceptButton);
            this.bottomPanel.Controls.Add(this.permanentlyDeleteButton);
            this.bottomPanel.Controls.Add(this.cancelButton);
            this.bottomPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.bottomPanel.Location = new System.Drawing.Point(0, 467);
            this.bottomPanel.Name = "bottomPanel";
            this.bottomPanel.Size = new System.Drawing.Size(711, 39);
            this.bottomPanel.TabIndex = 0;
            // 
            // cancelButton
            // 
            this.cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(633, 3);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 0;
            this.cancelButton.Text = "Close";
            this.cancelButton.UseVisualStyleBackColor = true;
            this.cancelButton.Click += new System.EventHandler(this.OnCancelClicked);
            // 
            // permanentlyDeleteButton
            // 
            this.permanentlyDeleteButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.permanentlyDeleteButton.Location = new System.Drawing.Point(512, 3);
            this.permanentlyDeleteButton.Name = "permanentlyDeleteButton";
            this.permanentlyDeleteButton.Size = new System.Drawing.Size(115, 23);
            this.permanentlyDeleteButton.TabIndex = 0;
            this.permanentlyDeleteButton.Text = "Permanently Delete";
            this.permanentlyDeleteButton.UseVisualStyleBackColor = true;
            // 
            // acceptButton
            // 
            this.acceptButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.acceptButton.Location = new System.Drawing.Point(431, 4);
            this.acceptButton.Name = "acceptButton";
            this.acceptButton.Size = new System.Drawing.Size(75, 23);
            this.acceptButton.TabIndex = 1;
            this.acceptButton.Text = "Restore";
            this.acceptButton.UseVisualStyleBackColor = true;
            this.acceptButton.Click += new System.EventHandler(this.OnUndeleteClicked);
            // 
            // groupBox
            // 
            this.groupBox.Controls.Add(this.treeView);
            this.groupBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox.Location = new System.Drawing.Point(0, 0);
            this.groupBox.Name = "groupBox";
            this.groupBox.Padding = new System.Windows.Forms.Padding(3);
            this.groupBox.Size = new System.Drawing.Size(711, 467);
            this.groupBox.TabIndex = 1;
            this.groupBox.TabStop = false;
            this.groupBox.Text = "Deleted Documents";
            // 
            // treeView
            // 
            this.treeView.CheckBoxes = true;
            this.treeView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeView.FullRowSelect = true;
            this.treeView.HideSelection = false;
            this.treeView.Location = new System.Drawing.Point(3, 16);
            this.treeView.Name = "treeView";
            this.treeView.Size = new System.Drawing.Size(705, 448);
            this.treeView.TabIndex = 2;
            this.treeView.BeforeCheck += new System.Windows.Forms.TreeViewCancelEventHandler(this.OnBeforeCheck);
            this.treeView.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.OnCheckChanged);
            // 
            // DocumentRecycleBinForm
            // 
            this.AcceptButton = this.acceptButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(711, 506);
            this.Controls.Add(this.groupBox);
            this.Controls.Add(this.bottomPanel);
            this.Padding = new System.Windows.Forms.Padding(3);
            this.Name = "DocumentRecycleBinForm";
            this.Text = "{0} - \'{1}\' Recycle Bin";
            this.bottomPanel.ResumeLayout(false);
            this.groupBox.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        private System.Windows.Forms.Panel bottomPanel;
        private System.Windows.Forms.Button cancelButton;
        private System.Windows.Forms.Button permanentlyDeleteButton;
        private System.Windows.Forms.Button acceptButton;
        private PreferenceGroupControl groupBox;
        private BaseTreeView treeView;
        #endregion
    }
}

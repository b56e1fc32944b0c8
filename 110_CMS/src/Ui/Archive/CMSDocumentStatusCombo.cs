/*
 * Lets the user pick a document status from a drop-down tree built from the "Document Status" user
 * list. The constructor creates the combo, then fetches the entries and adds one root node per
 * distinct category, holding that category's entries, plus a root node for each entry without a
 * category. Each entry node carries its IUserListEntry in Tag. DocumentStatus reads and sets the
 * selection by entry ID, using -1 for no status. A size handler keeps the drop-down tree as wide
 * as the control.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.ComponentModel;

using CMS.Ui.Controls.Combo;
using CMS.Business.Userlist;

namespace CMS.Ui.Archive
{
    /// <summary>
    /// Control for selecting a Document Status.
    /// </summary>
    public class CMSDocumentStatusCombo : UserControl
    {

        private CMSTreeViewCombo _comboBox; //set in InitializeComponent which is called by constructor

        /// <summary>
        /// Entries as returned by the session; the tree nodes reference the same objects through
        /// their Tag.
        /// </summary>
        private List<CMS.Business.Userlist.IUserListEntry> _docStatusList = null;

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Constructor
        /// </summary>
        public CMSDocumentStatusCombo()
        {
            InitializeComponent();
            // Must follow InitializeComponent, because it adds nodes to _comboBox's TreeView,
            // which does not exist before then.
            CustomInitializeComponent();
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
        }

        /// <summary>
        /// Loads the userlist and populates the TreeView with the tree structure.
        /// </summary>
        private void CustomInitializeComponent()
        {
            // load user list from server
            _docStatusList = CMS.Business.Userlist.UserListMgmtSessionSingleton.Session.GetUserListEntries(
                "Document Status");

            // set up the tree view for the status combo: add the category as parent with the corresponding types as child nodes  
            Dictionary<string, TreeNode> parentNode = new Dictionary<string, TreeNode>();
            foreach (CMS.Business.Userlist.IUserListEntry doc in _docStatusList)
            {
                TreeNode parentTreeNode;
                if (!string.IsNullOrEmpty(doc.Category))
                {
                    if (!parentNode.ContainsKey(doc.Category))
                    {
                        TreeNode createTree = _comboBox.TreeView.Nodes.Add(doc.Category);
                        parentNode.Add(doc.Category, createTree);
                    }

                    parentTreeNode = parentNode[doc.Category];  //find parent node
                    TreeNode tn = parentTreeNode.Nodes.Add(doc.Name);
                    tn.Tag = doc;
                }
                else
                {
                    TreeNode treeNode = _comboBox.TreeView.Nodes.Add(doc.Name);
                    treeNode.Tag = doc;
                }   

            }

            this.SizeChanged += new EventHandler(CMSDocumentStatusCombo_SizeChanged);
        }


        /// <summary>
        /// Gets or sets the status of the Document.
        /// </summary>
        public int DocumentStatus
        {
            get
            {
                // The getter returns -1 when nothing is selected, or when the selected node has no
                // entry in Tag, which is the case for category nodes.
                if (_comboBox.TreeView.SelectedNode == null)
                {
                    return -1;
                }

                CMS.Business.Userlist.IUserListEntry ul = _comboBox.TreeView.SelectedNode.Tag as IUserListEntry;
                if (ul == null)
                {
                    return -1;
                }

                return ul.ID;
            }
            set
            {
                // Only the two levels the tree is built with are searched: for each root node its
                // children first, then the node itself. The first ID match is selected and
                // expanded. If no node matches, the selection stays as it was.
                foreach (TreeNode n in _comboBox.TreeView.Nodes)
                {
                    if (n.Nodes.Count > 0)
                    {
                        foreach (TreeNode n1 in n.Nodes)
                        {
                            CMS.Business.Userlist.IUserListEntry ul1 = n1.Tag as IUserListEntry;
                            if (ul1 == null)
                                continue;
                            if (ul1.ID == value)
                            {
                                _comboBox.SelectedNode = n1;
                                n1.Expand();
                                return;
                            }
                        }
                    }

                    // Category nodes have no Tag and are skipped here; a root node without a
                    // category holds its own entry.
                    CMS.Business.Userlist.IUserListEntry ul = n.Tag as IUserListEntry;
                    if (ul == null)
                        continue;
                    if (ul.ID == value)
                    {
                        _comboBox.SelectedNode = n;
                        n.Expand();
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Resets the control.
        /// </summary>
        public void Clear()
        {
            _comboBox.SelectedNode = null;
        }

        private void CMSDocumentStatusCombo_SizeChanged(object sender, EventArgs e)
        {
            // Makes the drop-down tree square with the control's width as its side, so a width of
            // 205 gives a 205 x 205 tree in place of the designer's 121 x 97.
            _comboBox.TreeSize = new System.Drawing.Size(Size.Width, Size.Width);
        }

        #region Component Designer generated code

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this._comboBox = new CMS.Ui.Controls.Combo.CMSTreeViewCombo();
            this.SuspendLayout();
            // 
            // _comboBox
            // 
            this._comboBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this._comboBox.FormattingEnabled = true;
            this._comboBox.Location = new System.Drawing.Point(0, 0);
            this._comboBox.Name = "_comboBox";
            this._comboBox.Size = new System.Drawing.Size(205, 21);
            this._comboBox.TabIndex = 0;
            this._comboBox.TreeSize = new System.Drawing.Size(121, 97);
            // 
            // CMSDocumentStatusCombo
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._comboBox);
            this.Name = "CMSDocumentStatusCombo";
            this.Size = new System.Drawing.Size(205, 24);
            this.ResumeLayout(false);

        }
        #endregion


    }
}

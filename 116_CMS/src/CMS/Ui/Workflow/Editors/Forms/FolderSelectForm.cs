/*
 * Lets the user pick one or more folders from a client or case tree and collects them in a list
 * beside it. OnLoad builds the tree root from InfoDes, and each node loads its children when it is
 * expanded. Double-clicking a folder node or pressing Enter on it adds that folder to the list.
 * Unless MultiSelect is true, the new folder replaces the previous one. Delete or Backspace
 * removes the selected entry. Mandatory and the list count decide whether OK is enabled and
 * whether it reads OK or None. Callers read Folders after the dialog closes with DialogResult.OK.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using CMS.Business.DataDriven;
using CMS.Business.Domain;
using CMS.Business.Doc;
using CMS.Business.Doc.Folder;
using CMS.Business.Scanning;
using CMS.Ui.Forms;
using CMS.Ui.Images;
using CMS.Ui.Scanning.Wizard.TreeView;

namespace CMS.Ui.Workflow.Editors.Forms
{
    public partial class FolderSelectForm : CMSForm
    {
        /// <summary>
        /// These are the accept button captions; None is shown when an empty choice is allowed.
        /// </summary>
        private static readonly string OK = "OK";
        private static readonly string NONE = "None";
        #region private Data Member(s)
        
        #endregion private Data Member(s)

        #region public Propertie(s)

        public bool MultiSelect
        {
            get { return multiSelect; }
            set { this.multiSelect = value; }
        }

        public CMS.Business.DataDriven.IDDInfoDescriptor InfoDes
        {
            get { return infoDes; }
            set { this.infoDes = value; }
        }

        /// <summary>
        /// The getter rebuilds the list on each read from the Tag of every list item, in list
        /// order; the setter replaces the list contents.
        /// </summary>
        public List<IFolderInfo> Folders
        {
            get 
            {
                List<IFolderInfo> folders = new List<IFolderInfo>();
                foreach (ListViewItem item in foldersListView.Items)
                { 
                    folders.Add(item.Tag as IFolderInfo);
                }
        
                return folders; 
            }
            set 
            { 
                this.foldersListView.Items.Clear();
                // A null or empty list only clears the items and leaves the accept button's state
                // and caption as they were.
                if (value == null || value.Count == 0)
                    return;

                foreach (IFolderInfo folder in value)
                {
                    ListViewItem item = new ListViewItem(folder.Name);
                    item.ImageIndex = CMSImageList.Instance.Folder;
                    item.Tag = folder;
                    this.foldersListView.Items.Add(item);
                }

                // This line is reached only after at least one item was added, so the button ends
                // up enabled and its caption reads OK.
                this.acceptButton.Enabled = 
                    this.foldersListView.Items.Count != 0 || !this.mandatory ;

                this.acceptButton.Text = acceptButton.Enabled? OK : NONE;
            }
        }

        public bool Mandatory
        {
            get { return this.mandatory; }
            // This setter changes only the caption, not Enabled; OnLoad later reads this value to
            // decide whether an empty list still allows OK.
            set { this.mandatory = value;
            this.acceptButton.Text = this.mandatory ? OK : NONE;
            }
        }

        private IDDInfoDescriptor infoDes = null;
        private bool multiSelect = false;
        private bool mandatory = true;

        #endregion public Propertie(s)
    
        #region constructor(s)
        public FolderSelectForm()
        {
            InitializeComponent();
        }

        #endregion constructor(s)


        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // The designer title holds a {0} placeholder, which is filled with the current domain.
            this.Text = String.Format(this.Text, DomainManager.Instance.Domain);

            // OK is usable once a folder is listed, preselected ones included, or when a choice is optional.
            this.acceptButton.Enabled = this.foldersListView.Items.Count != 0 || !this.Mandatory;

            if (infoDes == null)
                return;

            // A client descriptor gets a node that also shows client folders. Both kinds hide
            // documents, so only folders can be browsed, and any other descriptor kind leaves the
            // tree empty.
            if (infoDes is CMS.Business.DataDriven.IClientInfoDescriptor)
            {
                ClientTreeNode node = new ClientTreeNode(infoDes as CMS.Business.DataDriven.IClientInfoDescriptor);
                node.ShowClientFolders = true;
                node.ShowDocuments = false;
                explorerTreeView.Nodes.Add(node);
                return;
            }
            else if (infoDes is CMS.Business.DataDriven.ICaseInfoDescriptor)
            {
                CaseTreeNode node = new CaseTreeNode(infoDes as CMS.Business.DataDriven.ICaseInfoDescriptor);
                node.ShowDocuments = false;
                explorerTreeView.Nodes.Add(node);
                return;
            }
        }

        #region private method(s)

        protected void OnBeforeExpand(object sender, TreeViewCancelEventArgs e)
        {
            // Fills a node's children just before it opens; this assumes every node in the tree
            // derives from BaseTreeNode.
            BaseTreeNode node = e.Node as BaseTreeNode;
            node.Load();
        }


        private void OnSelectedFolderKeyDown(object sender, KeyEventArgs e)
        {
            // Only the first selected item is removed; the designer turns MultiSelect off on the
            // list, so there is at most one.
            if (e.KeyCode == Keys.Delete || e.KeyCode == Keys.Back)
            {
                if (this.foldersListView.SelectedItems.Count == 0)
                    return;

                this.foldersListView.SelectedItems[0].Remove();
                this.acceptButton.Enabled =
                    this.foldersListView.Items.Count != 0 || !this.mandatory;
                this.acceptButton.Text = this.mandatory? OK : NONE;
            }
        }

        private void OnFolderSelected(object sender, EventArgs e)
        {
            // Only folder nodes count, so activating a client or case node adds nothing.
            FolderTreeNode selectedNode = explorerTreeView.SelectedNode as FolderTreeNode;
            if (selectedNode == null)
                return;

            // The folder is checked against those already listed, using the folder type's
            // equality, so it is never listed twice.
            if(this.Folders.Contains(selectedNode.Folder))
                return;

            // In single-select mode the new folder replaces whatever was listed.
            if (!multiSelect)
                this.foldersListView.Items.Clear();

            ListViewItem item = new ListViewItem(selectedNode.Folder.Name);
            item.ImageIndex = CMSImageList.Instance.Folder;
            item.Tag = selectedNode.Folder;

            this.foldersListView.Items.Add(item);

            this.acceptButton.Enabled = 
                this.foldersListView.Items.Count != 0 || !this.mandatory;
            // An item was just added, so Enabled is true and the caption ends up OK in both
            // branches.
            this.acceptButton.Text = this.mandatory ? OK : acceptButton.Enabled ? OK : NONE;
        }


        /// <summary>
        /// This handler is wired to the tree's KeyDown; only Enter selects, and other keys are
        /// ignored here.
        /// </summary>
        private void OnFolderSelected(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
                this.OnFolderSelected(sender, EventArgs.Empty);
        }

        private void cancelButton_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private void acceptButton_Click(object sender, EventArgs e)
        {
            // Callers read Folders after this OK result.
            this.DialogResult = DialogResult.OK;
            this.Close();
        }
        #endregion
    }
}

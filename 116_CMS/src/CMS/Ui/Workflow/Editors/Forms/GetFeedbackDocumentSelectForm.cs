/*
 * Asks for a target folder in a client or case tree and a name for a feedback document. OnLoad
 * adds the root node for InfoDes, and tree nodes load their children on expand. The tree-selection
 * handler and the name-change handler each recompute whether OK may be pressed, so either input
 * can be filled in first. After a DialogResult.OK result, callers read Folder and DocumentName.
 */
using System;
using System.Windows.Forms;

using CMS.Business.Domain;
using CMS.Business.Util;
using CMS.Business.DataDriven;
using CMS.Business.Scanning;
using CMS.Ui.Forms;
using CMS.Ui.Scanning.Wizard.TreeView;
using CMS.Business.Doc.Folder;
using CMS.Ui.Util;
using CMS.Business.Doc;


namespace CMS.Ui.Workflow.Editors.Forms
{
    public partial class GetFeedbackDocumentSelectForm : CMSForm
    {
        #region private Data Member(s)
        #endregion private Data Member(s)

        #region public Propertie(s)

        public CMS.Business.DataDriven.IDDInfoDescriptor InfoDes
        {
            get { return this.infoDes; }
            set { this.infoDes = value; }
        }

        public IFolderInfo Folder
        {
            get
            {
                FolderTreeNode node = explorerTreeView.SelectedNode as FolderTreeNode;
                // This relies on OK being enabled only while a folder node is selected; any other
                // node type makes the cast yield null.
                return node.Folder;
            }
        }

        public string DocumentName
        {
            get
            {
                // The trimmed text goes through DocumentHelper.GetValidDocumentName; the setter
                // applies the same helper before showing the value.
                return DocumentHelper.GetValidDocumentName(this.documentNameText.Text.Trim());
            }
            set
            {
                this.documentNameText.Text = DocumentHelper.GetValidDocumentName(value);
            }
        }

        private IDDInfoDescriptor infoDes = null;

        #endregion public Propertie(s)
    
        #region constructor(s)
        public GetFeedbackDocumentSelectForm()
        {
            InitializeComponent();

            this.Text = String.Format(this.Text, DomainManager.Instance.Domain);
        }

        #endregion constructor(s)


        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            this.Text = String.Format(this.Text, DomainManager.Instance.Domain);

            // OK starts disabled because no folder is selected yet, matching the designer default.
            acceptButton.Enabled = false;

            if (infoDes == null)
                return;

            // Documents are hidden so only containers can be chosen; descriptors of other kinds
            // leave the tree empty.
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
            BaseTreeNode node = e.Node as BaseTreeNode;
            node.Load();
        }

        private void OnDocumentNameChanged(object sender, EventArgs e)
        {
            FolderTreeNode node = null;
            // SelectedNode is null until the user picks a node, so typing a name alone never
            // enables OK.
            if (this.explorerTreeView.SelectedNode != null)
            {
                node = this.explorerTreeView.SelectedNode as FolderTreeNode;
            }

            this.acceptButton.Enabled =
                node != null && !String.IsNullOrEmpty(this.documentNameText.Text);
        }

        private void OnAfterFolderSelected(object sender, TreeViewEventArgs e)
        {
            // This uses the newly selected node from the event rather than reading SelectedNode.
            FolderTreeNode node = e.Node as FolderTreeNode;
            this.acceptButton.Enabled =
                node != null && !String.IsNullOrEmpty(this.documentNameText.Text);
        }

        private void cancelButton_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private void acceptButton_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.OK;
            this.Close();
        }
        #endregion
    }
}

/*
 * Wraps a folder tree in a dialog. Double-clicking a node, or pressing Enter with a folder
 * selected, closes it with OK, and Escape closes it with Cancel. Callers preset or read the choice
 * through SelectedFolder.
 */
using System.Windows.Forms;
using CMS.Business.Doc.Folder;
using CMS.Ui.Archive.Forms;
using CMS.Business.DataDriven;
using CMS.Business.Domain;

namespace CMS.Ui.Forms
{
    public partial class FolderExplorerForm : CMSForm
    {
        public IFolderInfo SelectedFolder
        {
            get { return this.treeView.SelectedFolder; }
            set { this.treeView.SelectedFolder = value; }
        }

        /// <summary>
        /// Write-only; passed straight to the tree.
        /// </summary>
        public IDDInfoDescriptor InfoDes
        {
            set { this.treeView.InfoDes = value; }
        }

        private FolderExplorerTreeView treeView = null;
        
        public FolderExplorerForm()
        {
            InitializeComponent();
            
            this.treeView = new FolderExplorerTreeView();
            this.treeView.Dock = DockStyle.Fill;
            this.Text = string.Format("{0} - Select Folder", DomainManager.Instance.Domain);

            this.treeView.NodeMouseDoubleClick += new TreeNodeMouseClickEventHandler(this.OnFolderSelected);
            this.treeView.KeyDown += new KeyEventHandler(this.OnFolderKeyDown);
            this.Controls.Add(this.treeView);
            this.treeView.Focus();
        }

        /// <summary>
        /// Enter with no folder selected does nothing.
        /// </summary>
        void OnFolderKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter && this.treeView.SelectedFolder != null)
            {
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
            else if (e.KeyCode == Keys.Escape)
            {
                this.DialogResult = DialogResult.Cancel;
                this.Close();
            }
        }

        /// <summary>
        /// Any node double-click accepts, without checking SelectedFolder.
        /// </summary>
        private void OnFolderSelected(object sender, TreeNodeMouseClickEventArgs e)
        {
            this.DialogResult = DialogResult.OK;
            this.Close();
        }
    }
}

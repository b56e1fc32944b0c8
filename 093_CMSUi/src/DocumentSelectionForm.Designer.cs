#region

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Threading.Tasks;
using System.Windows.Forms;

using CMS.Business;
using CMS.Business.Archive;
using CMS.Business.Client;
using CMS.Business.Configuration;
using CMS.Business.DataDriven;
using CMS.Business.DataDriven.Archive;
using CMS.Business.Doc;
using CMS.Business.Doc.Folder;
using CMS.Business.Domain;
using CMS.Business.Search;
using CMS.Business.Security.Shared;
using CMS.Business.Util;
using CMS.Security;
using CMS.Ui.Archive.Beta.MenuCommands;
using CMS.Ui.Controls.Dialog;
using CMS.Ui.Doc.Folder;
using CMS.Ui.Forms;
using CMS.Ui.Forms.Doc;
using CMS.Ui.Forms.Search;
using CMS.Ui.Images;
using CMS.Ui.MenuCommands;
using CMS.Ui.Shared;
using CMS.Ui.Util;

#endregion

namespace CMS.Ui
{
    /****************************************************************************/
    public class DocumentSelectionForm : Form, CMS.Ui.Forms.Doc.IDocumentSelection
    {
        #region Class Attributes

        private bool enableDocumentSelection = true;
        private bool enableDocumentMultiSelection = false;
        private bool enableFolderSelection = false;
        private bool enableImportExisting = false;
        private DocumentExplorerTreeView selectedTreeView = null;

        private IDDInfoDescriptor docExplorerInfoDes = null;
        private bool enableLibrarySelection = false;
        private IDocumentLibraryInfoDescriptor selectedLibrary = null;
        private SearchTextBox searchTextBox = null;
        private SearchViewController searchController = null;
        private TabControl tabControl = null;

        private IDocumentInfo parentLessSelectedDocument = null;

        private const string LIBRARIES = "Libraries";
        private const string ENTITY_DOCUMENT_EXPLORER = "Entity";
        private const string CLIENT_DOCUMENT_EXPLORER = "Client";
        private const string CASE_DOCUMENT_EXPLORER = "Matter";

        private bool allowSearch = false;
        private bool multiCheck = false;

        private CMSTitleControl titleControl;
        private Panel treeViewPanel;
        private CMSButtonControl buttonControl;
        private Panel mainPanel;
        private Panel searchPanel;
        private IContainer components = null;

        #endregion // Class Attributes

        #region Public properties

        public bool MultiCheck
        {
            get { return multiCheck; }
            set { multiCheck = value; }
        }
        public bool MultiSelect
        {
            get { return enableDocumentMultiSelection; }
            set { enableDocumentMultiSelection = value; }
        }
        public bool AllowSearch
        {
            get { return allowSearch; }
            set
            {
                allowSearch = searchPanel.Visible = value;
            }
        }

        public List<IDocumentInfo> SelectedDocuments
        {
            get { return selectedTreeView != null ? selectedTreeView.SelectedDocuments : new List<IDocumentInfo>(0); }
            set { selectedTreeView.SelectedDocuments = value; }
        }

        public IDocumentInfo SelectedDocument
        {
            get
            {
                return this.parentLessSelectedDocument != null ?
                        this.parentLessSelectedDocument :
                        this.selectedTreeView?.SelectedDocument;
            }
            set
            {
                selectedTreeView.SelectedDocument = value;
            }
        }

        public IFolderInfo SelectedFolder
        {
            get { return selectedTreeView?.SelectedFolder; }
            set { selectedTreeView.SelectedFolder = value; }
        }

        public CMSTitleControl TitleControl
        {
            get { return titleControl; }
        }

        public IDDInfoDescriptor Info
        {
            set
            {
                this.LoadComponents(value, enableLibrarySelection, enableDocumentSelection, enableFolderSelection, multiCheck, null, false, enableDocumentMultiSelection);
            }
        }

        #endregion // Properties

        #region Constructors

        public DocumentSelectionForm()
        {
            InitializeComponent();
            this.Text = "Document Selection";
            this.titleControl.Title = "Document Selection";
            this.titleControl.Description = "Please select a document";
        }

        public DocumentSelectionForm(IDDInfoDescriptor infoDes)
            : this()
        {
            this.LoadComponents(infoDes, enableLibrarySelection, enableDocumentSelection, enableFolderSelection, multiCheck, null, false, false);
        }

        public DocumentSelectionForm(IDDInfoDescriptor infoDes, bool enableLibrarySelection, bool enableDocumentSelection, bool enableFolderSelection)
            : this()
        {
            this.LoadComponents(infoDes, enableLibrarySelection, enableDocumentSelection, enableFolderSelection, multiCheck, null, false, false);
        }

        public DocumentSelectionForm(IDDInfoDescriptor infoDes, bool enableLibrarySelection, bool enableDocumentSelection, bool enableFolderSelection, bool multiCheck)
            : this()
        {
            this.LoadComponents(infoDes, enableLibrarySelection, enableDocumentSelection, enableFolderSelection, multiCheck, null, false, false);
        }

        public DocumentSelectionForm(IDDInfoDescriptor infoDes, bool enableLibrarySelection, bool enableDocumentSelection, bool enableFolderSelection, bool multiCheck, IDocumentLibraryInfoDescriptor selectedLibrary)
            : this()
        {
            this.LoadComponents(infoDes, enableLibrarySelection, enableDocumentSelection, enableFolderSelection, multiCheck, selectedLibrary, false, false);
        }

        public DocumentSelectionForm(IDDInfoDescriptor infoDes, bool enableLibrarySelection, bool enableDocumentSelection, bool enableFolderSelection, bool multiCheck, IDocumentLibraryInfoDescriptor selectedLibrary, bool allowImportExisting)
            : this()
        {
            this.LoadComponents(infoDes, enableLibrarySelection, enableDocumentSelection, enableFolderSelection, multiCheck, selectedLibrary, allowImportExisting, false);
        }
        public DocumentSelectionForm(IDDInfoDescriptor infoDes, bool enableLibrarySelection, bool enableDocumentSelection, bool enableFolderSelection, bool multiCheck, IDocumentLibraryInfoDescriptor selectedLibrary, bool allowImportExisting, bool enableDocumentMultiSelection)
            : this()
        {
            this.LoadComponents(
                infoDes, 
                enableLibrarySelection, 
                enableDocumentSelection, 
                enableFolderSelection, 
                multiCheck, 
                selectedLibrary, 
                allowImportExisting, 
                enableDocumentMultiSelection);
        }

        #endregion // Constructors
        #region Private helper methods

        private void LoadComponents(IDDInfoDescriptor infoDes,
            bool enableLibrarySelection,
            bool enableDocumentSelection,
            bool enableFolderSelection,
            bool multiCheck,
            IDocumentLibraryInfoDescriptor selectedLibrary,
            bool allowImportExisting,
            bool enableDocumentMultiSelection)
        {
            this.multiCheck = multiCheck;
            this.enableDocumentSelection = enableDocumentSelection;
            this.enableFolderSelection = enableFolderSelection;
            this.enableLibrarySelection = enableLibrarySelection;
            this.docExplorerInfoDes = infoDes;
            this.selectedLibrary = selectedLibrary;
            enableImportExisting = allowImportExisting;
            this.enableDocumentMultiSelection = enableDocumentMultiSelection;
            this.CustomInitializeComponent();
        }
        #endregion // Private helper methods

        #region Event Handlers

        private void CancelBtn_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }

        private void OkBtn_Click(object sender, EventArgs e)
        {
            try
            {
                if (selectedTreeView.DocumentCheck)
                {
                    IDocumentInfo selectedDoc = selectedTreeView.SelectedDocument;
                    if (selectedDoc == null)
                    {
                        MessageBox.Show("Please select a document before attempting to continue.", DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return;
                    }
                }
                else if (selectedTreeView.FolderCheck)
                {
                    if (selectedTreeView.SelectedFolder == null)
                    {
                        MessageBox.Show("Please select a folder before attempting to continue.", DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return;
                    }
                }
                DialogResult = DialogResult.OK;
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
                DialogResult = DialogResult.Abort;
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (selectedTreeView != null)
            {
                selectedTreeView.LoadLibrary();
            }
        }
        #endregion // Event Handlers

        #region Private helper methods

        private void CustomInitializeComponent()
        {
            try
            {
                if (this.enableImportExisting)
                {
                    titleControl.Description = "Select a document from one of the existing folders below. To add a file from your computer, right click on a folder, and use “Add Existing”. This will automatically file to the folder selected.";
                }
                ToolTip toolTip = new ToolTip();
                Button button2 = buttonControl.GetButton2();
                button2.Text = "OK";
                button2.Click += new EventHandler(OkBtn_Click);
                button2.Visible = true;
                Button button3 = buttonControl.GetButton3();
                button3.Text = "Cancel";
                button3.Click += new EventHandler(CancelBtn_Click);
                button3.Visible = true;

                this.tabControl = new TabControl();

                TabPage docExplorerTab = null;
                TabPage altDocExplorerTab = null;
                if (docExplorerInfoDes != null)
                {
                    if (docExplorerInfoDes is IClientInfoDescriptor)
                    {
                        this.enableLibrarySelection = false;
                        docExplorerTab = new TabPage();
                        docExplorerTab.Tag = docExplorerInfoDes;
                        docExplorerTab.Text = CLIENT_DOCUMENT_EXPLORER;
                        this.tabControl.TabPages.Add(docExplorerTab);

                        this.tabControl.SelectedIndexChanged += new EventHandler(OnTabControlIndexChanged);
                    }
                    else if (docExplorerInfoDes is ICaseInfoDescriptor)
                    {
                        this.enableLibrarySelection = false;
                        docExplorerTab = new TabPage();
                        docExplorerTab.Tag = docExplorerInfoDes;
                        docExplorerTab.Text = CASE_DOCUMENT_EXPLORER;
                        this.tabControl.TabPages.Add(docExplorerTab);

                        this.tabControl.SelectedIndexChanged += new EventHandler(OnTabControlIndexChanged);

                        IDDInfoDescriptor clientDescriptor = null;
                        if(ClientMgmtSession.Session.GetClientDescriptor((docExplorerInfoDes as ICaseInfoDescriptor).ClientId) != null)
                        {
                            clientDescriptor = ClientMgmtSession.Session.GetClientDescriptor((docExplorerInfoDes as ICaseInfoDescriptor).ClientId);
                        }
                        if (clientDescriptor != null)
                        {
                            altDocExplorerTab = new TabPage();
                            altDocExplorerTab.Tag = clientDescriptor;
                            altDocExplorerTab.Text = CLIENT_DOCUMENT_EXPLORER;
                            this.tabControl.TabPages.Add(altDocExplorerTab);

                            this.tabControl.SelectedIndexChanged += new EventHandler(OnTabControlIndexChanged);
                        }
                    }
                    else if (docExplorerInfoDes is IDataDrivenEntityInfoDescriptor)
                    {
                        docExplorerTab = new TabPage();
                        docExplorerTab.Tag = docExplorerInfoDes;
                        docExplorerTab.Text = ENTITY_DOCUMENT_EXPLORER;
                        this.tabControl.TabPages.Add(docExplorerTab);

                        this.tabControl.SelectedIndexChanged += new EventHandler(OnTabControlIndexChanged);
                    }
                }

                TabPage selectedTab = null;
                TabControl secondaryTabControl = null;
                if (this.enableLibrarySelection)
                {
                    TabPage libraryTabPage = new TabPage();
                    libraryTabPage.Text = LIBRARIES;
                    this.tabControl.TabPages.Add(libraryTabPage);

                    secondaryTabControl = new TabControl();
                    secondaryTabControl.Dock = DockStyle.Fill;
                    libraryTabPage.Controls.Add(secondaryTabControl);

                    secondaryTabControl.SelectedIndexChanged += new EventHandler(OnTabControlIndexChanged);

                    List<IDocumentLibraryInfoDescriptor> libraries = DocumentLibraryUtil.Instance.Session.FindAllDescriptors();
                    foreach (IDocumentLibraryInfoDescriptor descriptor in libraries)
                    {
                        if (descriptor.IsFeature)
                        {
                            continue;
                        }
                        if (SecurityContextManager.Instance.IsSupported(
                            descriptor,
                            new DocumentLibraryUri(descriptor),
                            Authentication.Instance.LoggedOnUser,
                            SecurityContextManager.SecurityAction.RETRIEVE,
                            "Library") != SecurityContext.Allow)
                        {
                            continue;
                        }
                        TabPage tab = new TabPage();
                        tab.Text = descriptor.Name;
                        tab.Tag = descriptor;
                        secondaryTabControl.TabPages.Add(tab);
                        if (selectedLibrary != null && selectedLibrary.ID == descriptor.ID)
                        {
                            selectedTab = tab;
                        }
                    }
                }
                this.mainPanel.Controls.Add(this.tabControl);
                this.tabControl.Dock = DockStyle.Fill;

                if (docExplorerTab != null)
                {
                    this.LoadDocExplorerTreeView(docExplorerTab);
                }
                else if (secondaryTabControl != null && secondaryTabControl.TabPages.Count > 0)
                {
                    if (selectedTab != null)
                    {
                        secondaryTabControl.SelectedTab = selectedTab;
                        this.LoadDocExplorerTreeView(secondaryTabControl.SelectedTab);
                    }
                    else
                    {
                        this.LoadDocExplorerTreeView(secondaryTabControl.TabPages[0]);
                    }
                }

                searchPanel.Visible = false;

                searchTextBox = new SearchTextBox();
                searchTextBox.Search += OnSearch;
                searchTextBox.Dock = DockStyle.Fill;
                searchPanel.Controls.Add(searchTextBox);

                searchController = new SearchViewController();
                searchController.View = new FacadeSearchView();
                searchController.SearchTypes.Add(new SearchType(DefaultInfoTypes.Instance.CaseType));
                this.KeyDown += DocumentSelectionForm_KeyDown;
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
            }
        }

        private void DocumentSelectionForm_KeyDown(object sender, KeyEventArgs e)
        {
            // ctrl + e
            if (e.KeyCode == Keys.E && e.Modifiers == Keys.Control)
            {
                if (enableImportExisting && (selectedTreeView != null))
                {
                    DocumentExplorerTreeView.FolderTreeNode node = null;
                    if (selectedTreeView.SelectedNode is DocumentExplorerTreeView.DocumentTreeNode)
                        node = selectedTreeView.SelectedNode.Parent as DocumentExplorerTreeView.FolderTreeNode;
                    else if (selectedTreeView.SelectedNode is DocumentExplorerTreeView.FolderTreeNode)
                        node = selectedTreeView.SelectedNode as DocumentExplorerTreeView.FolderTreeNode;

                    if (node == null) return;

                    InfoFolder infoSelectedFolder = new InfoFolder(selectedTreeView.InfoDes, node.Folder);
                    if (infoSelectedFolder == null) { return; }

                    ImportedDocumentsEventArgs results = DocumentImportHelper.ShowImportExistingWindow(infoSelectedFolder);
                    if (results != null)
                    {
                        ImportExistingMenuCommand_OnCompleteImportExisting(this, results);
                    }
                }
            }
        }
        private void OnSearch(object sender, EventArgs e)
        {
            try
            {
                SearchType searchType = new SearchType(DefaultInfoTypes.Instance.CaseType);
                searchType.Archived = false;
                Task<ISearchPagedResult>result = searchController.PerformSearch(searchTextBox.Text, new List<SearchType>() { searchType }, new List<string>(0), false);
                if (result.Result.Results.Count == 1)
                {
                    this.docExplorerInfoDes = result.Result.Results[0].InfoDes;
                    DocumentExplorerTreeView docExplorerView = this.tabControl.TabPages[0].Controls[0] as DocumentExplorerTreeView;
                    docExplorerView.InfoDes = docExplorerInfoDes;
                    this.tabControl.TabPages[0].Tag = this.docExplorerInfoDes;
                }
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
            }
        }

        private void LoadDocExplorerTreeView(TabPage tabPage)
        {
            try
            {
                tabPage.Controls.Clear();

                DocumentExplorerTreeView view = new DocumentExplorerTreeView();
                view.MultiSelect = this.enableDocumentMultiSelection;
                view.HideSelection = false;
                view.ImageList = CMSImageList.Instance.Icons;
                view.CheckBoxes = view.MultiSelect;
                view.MultiCheck = this.multiCheck;
                view.FolderCheck = this.enableFolderSelection;
                view.DocumentCheck = this.enableDocumentSelection;
                view.Dock = DockStyle.Fill;
                view.InfoDes = tabPage.Tag as IDDInfoDescriptor;
                view.MouseUp += TreeView_MouseUp;
                view.DoubleClick += TreeView_DoubleClick;
                if (this.multiCheck)
                {
                    view.AfterCheck += TreeView_AfterCheck;
                    buttonControl.GetButton2().Enabled = false;
                }
                tabPage.Controls.Add(view);

                selectedTreeView = view;
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
            }
        }

        private void TreeView_DoubleClick(object sender, EventArgs e)
        {
            if (enableImportExisting && (selectedTreeView != null) && (selectedTreeView.SelectedNode is DocumentExplorerTreeView.DocumentTreeNode))
            {
                DocumentExplorerTreeView.DocumentTreeNode node = selectedTreeView.SelectedNode as DocumentExplorerTreeView.DocumentTreeNode;
                if (node == null) { return; }
                if (selectedTreeView.SelectedDocument == null) { return; }
                this.DialogResult = DialogResult.OK;
            }
            else if (this.multiCheck)
            {
                if (selectedTreeView.SelectedNode is DocumentExplorerTreeView.DocumentTreeNode)
                {
                    selectedTreeView.SelectedNode.Checked = true;
                    this.OkBtn_Click(this, EventArgs.Empty);
                }
            }
        }
        private void TreeView_AfterCheck(object sender, EventArgs e)
        {
            if (MultiCheck)
            {
                buttonControl.GetButton2().Enabled = (SelectedDocuments.Count != 0 || SelectedFolder != null);
            }
        }

        private void TreeView_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                if (enableImportExisting && (selectedTreeView != null) && (selectedTreeView.SelectedNode is DocumentExplorerTreeView.FolderTreeNode))
                {
                    DocumentExplorerTreeView.FolderTreeNode node = selectedTreeView.SelectedNode as DocumentExplorerTreeView.FolderTreeNode;
                    if (node == null) { return; }

                    PopupMenu popupMenu = new PopupMenu();
                    InfoFolder infoSelectedFolder = new InfoFolder(selectedTreeView.InfoDes, node.Folder);
                    ImportExistingMenuCommand importMenu = new ImportExistingMenuCommand(infoSelectedFolder) { MultiSelect = false};
                    importMenu.OnCompleteImportExisting += ImportExistingMenuCommand_OnCompleteImportExisting;
                    popupMenu.MenuCommands.AddRange(new CMS.Ui.MenuCommands.CMSMenuCommand[] { importMenu});
                    popupMenu.TrackPopup(this, Cursor.Position);
                }
            }
        }

        private void ImportExistingMenuCommand_OnCompleteImportExisting(object sender, ImportedDocumentsEventArgs e)
        {
            if ((e?.DocumentInfos == null) || (e.DocumentInfos.Length != 1)) { return; }
            parentLessSelectedDocument = e.DocumentInfos[0];
            this.DialogResult = DialogResult.OK;
        }

        private void OnTabControlIndexChanged(object sender, EventArgs e)
        {
            LoadTab(sender as TabControl);
        }

        private void LoadTab(TabControl sender)
        {
            try
            {
                TabControl tabControl = sender;
                if ((tabControl == null) || (tabControl.SelectedTab == null)) { return; }

                if (string.Compare(tabControl.SelectedTab.Text, DocumentSelectionForm.LIBRARIES) == 0)
                {
                    if (tabControl.SelectedTab.Controls.Count > 0)
                    {
                        this.LoadDocExplorerTreeView((tabControl.SelectedTab.Controls[0] as TabControl).SelectedTab);
                        selectedTreeView.LoadLibrary();
                    }
                }
                else
                {
                    this.LoadDocExplorerTreeView(tabControl.SelectedTab);
                    selectedTreeView.LoadLibrary();
                    if (tabControl.SelectedTab.Text == DocumentSelectionForm.CLIENT_DOCUMENT_EXPLORER ||
                            tabControl.SelectedTab.Text == DocumentSelectionForm.CASE_DOCUMENT_EXPLORER ||
                            tabControl.SelectedTab.Text == DocumentSelectionForm.ENTITY_DOCUMENT_EXPLORER)
                    {
                        IRemoteConfiguration config = SessionResolver.Resolve(typeof(IRemoteConfiguration), ConfigurationMgmtSessionName.NAME) as IRemoteConfiguration;
                        string index = config.GetConfigString("cms.coversheets.docexplorer.foldername", String.Empty);
                        if (!String.IsNullOrEmpty(index))
                        {
                            selectedTreeView.ExpandFolderName(index);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
            }
        }
        #endregion // Private helper methods

        #region Designer

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.treeViewPanel = new Panel();
            this.mainPanel = new Panel();
            this.searchPanel = new Panel();
            this.buttonControl = new CMSButtonControl();
            this.titleControl = new CMSTitleControl();
            this.treeViewPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // treeViewPanel
            // 
            this.treeViewPanel.Controls.Add(this.mainPanel);
            this.treeViewPanel.Controls.Add(this.searchPanel);
            this.treeViewPanel.Dock = DockStyle.Fill;
            this.treeViewPanel.Location = new Point(0, 74);
            this.treeViewPanel.Name = "treeViewPanel";
            this.treeViewPanel.Size = new Size(545, 265);
            this.treeViewPanel.TabIndex = 1;
            // 
            // mainPanel
            // 
            this.mainPanel.Dock = DockStyle.Fill;
            this.mainPanel.Location = new Point(0, 28);
            this.mainPanel.Name = "mainPanel";
            this.mainPanel.Size = new Size(545, 237);
            this.mainPanel.TabIndex = 1;
            // 
            // searchPanel
            // 
            this.searchPanel.Dock = DockStyle.Top;
            this.searchPanel.Location = new Point(0, 0);
            this.searchPanel.Name = "searchPanel";
            this.searchPanel.Size = new Size(545, 28);
            this.searchPanel.TabIndex = 0;
            // 
            // buttonControl
            // 
            this.buttonControl.Dock = DockStyle.Bottom;
            this.buttonControl.Location = new Point(0, 339);
            this.buttonControl.Margin = new Padding(0);
            this.buttonControl.Name = "buttonControl";
            this.buttonControl.Size = new Size(545, 43);
            this.buttonControl.TabIndex = 2;
            // 
            // titleControl
            // 
            this.titleControl.BackColor = SystemColors.Window;
            this.titleControl.Description = "DescriptionLabel";
            this.titleControl.Dock = DockStyle.Top;
            this.titleControl.Location = new Point(0, 0);
            this.titleControl.Margin = new Padding(0);
            this.titleControl.Name = "titleControl";
            this.titleControl.ShowImage = true;
            this.titleControl.Size = new Size(545, 74);
            this.titleControl.TabIndex = 0;
            this.titleControl.Title = "TitleLabel";
            // 
            // DocumentSelectionForm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(545, 382);
            this.Controls.Add(this.treeViewPanel);
            this.Controls.Add(this.titleControl);
            this.Controls.Add(this.buttonControl);
            this.AcceptButton = this.buttonControl.GetButton2();
            this.CancelButton = this.buttonControl.GetButton3();
            this.Icon = CMS.Ui.Forms.Properties.Resources.App;
            this.KeyPreview = true;
            this.Name = "DocumentSelectionForm";
            this.Text = "DocumentSelectionForm";
            this.treeViewPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion // Designer
    }
}

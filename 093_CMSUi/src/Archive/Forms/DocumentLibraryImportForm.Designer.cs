using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using CMS.Ui.Forms;
using CMS.Ui.Doc;
using CMS.Ui.Forms.Doc;
using CMS.Ui.Preference;

namespace CMS.Ui.Archive.Forms
{
    partial class DocumentLibraryImportForm
    {
        private Crownwood.DotNetMagic.Controls.WizardPage templateSelectionPage;
        private Panel libraryTemplatesPanel;
        private Panel librarySelectionPanel;
        private Crownwood.DotNetMagic.Controls.WizardPage tagReplacementsPage;
        private DocumentExplorerTreeView documentLibraryTreeView;
        private Splitter splitter;
        private FolderExplorerTreeView folderTreeView;
        private Crownwood.DotNetMagic.Controls.WizardPage mergeDocumentPage;
        private Crownwood.DotNetMagic.Controls.WizardPage finishPage;
        private Panel documentNamePanel;
        private NameListView documentNameListView;
        private Panel mergePanel;
        private Panel recipientPanel;
        private Panel mergeDocumentsPanel;
        private Panel mergeDocumentNamePanel;
        private TextBox mergeDocumentName;
        private Label mergeDocumentNameLabel;
        private DragAndDropRowReorderListView mergeDocumentListView;
        private Panel summaryPanel;
        private TextBox summaryTextLabel;
        private Panel templateTreeViewPanel;
        private Panel replacementPanel;
        private Panel replacementCentrePanel;

        private CMSPreferenceCheckBox mergeCheckBox;
        private CMSPreferenceCheckBox createAsEmailCheckBox;
        private CMSPreferenceComboBox documentLibraryComboBox;
        private Label documentLibraryLabel;
        private GroupBox changesGroupBox;
        private TreeView changesTreeView;
        private TreeView answersTreeView;


        private DevExpress.XtraGrid.GridControl emailControl = new DevExpress.XtraGrid.GridControl();
        private DevExpress.XtraGrid.Views.Grid.GridView emailView = new DevExpress.XtraGrid.Views.Grid.GridView();

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DocumentLibraryImportForm));
            CMS.Ui.Forms.CustomItemSorter customItemSorter2 = new CMS.Ui.Forms.CustomItemSorter();
            CMS.Ui.Forms.CustomItemSorter customItemSorter1 = new CMS.Ui.Forms.CustomItemSorter();
            this.templateSelectionPage = new Crownwood.DotNetMagic.Controls.WizardPage();
            this.libraryTemplatesPanel = new System.Windows.Forms.Panel();
            this.templateTreeViewPanel = new System.Windows.Forms.Panel();
            this.documentLibraryTreeView = new CMS.Ui.Forms.Doc.DocumentExplorerTreeView();
            this.searchResultsPanel = new CMS.Ui.Preference.CMSPreferencePanel();
            this.splitter = new System.Windows.Forms.Splitter();
            this.folderTreeView = new FolderExplorerTreeView();
            this.librarySelectionPanel = new System.Windows.Forms.Panel();
            this.documentLibraryComboBox = new CMS.Ui.Preference.CMSPreferenceComboBox();
            this.documentLibraryLabel = new System.Windows.Forms.Label();
            this.mergeCheckBox = new CMS.Ui.Preference.CMSPreferenceCheckBox();
            this.createAsEmailCheckBox = new CMS.Ui.Preference.CMSPreferenceCheckBox();
            this.tagReplacementsPage = new Crownwood.DotNetMagic.Controls.WizardPage();
            this.replacementPanel = new System.Windows.Forms.Panel();
            this.replacementCentrePanel = new System.Windows.Forms.Panel();
            this.documentNamePanel = new System.Windows.Forms.Panel();
            this.documentNameListView = new CMS.Ui.Forms.NameListView();
            this.mergeDocumentPage = new Crownwood.DotNetMagic.Controls.WizardPage();
            this.mergePanel = new System.Windows.Forms.Panel();
            this.recipientPanel = new System.Windows.Forms.Panel();
            this.mergeDocumentsPanel = new System.Windows.Forms.Panel();
            this.mergeDocumentListView = new CMS.Ui.Forms.DragAndDropRowReorderListView();
            this.mergeDocumentNamePanel = new System.Windows.Forms.Panel();
            this.mergeDocumentName = new System.Windows.Forms.TextBox();
            this.mergeDocumentNameLabel = new System.Windows.Forms.Label();
            this.finishPage = new Crownwood.DotNetMagic.Controls.WizardPage();
            this.summaryPanel = new System.Windows.Forms.Panel();
            this.summaryTextLabel = new System.Windows.Forms.TextBox();
            this.changesTreeView = new System.Windows.Forms.TreeView();
            this.answersTreeView = new System.Windows.Forms.TreeView();
            this.changesGroupBox = new System.Windows.Forms.GroupBox();
            this.templateSelectionPage.SuspendLayout();
            this.libraryTemplatesPanel.SuspendLayout();
            this.templateTreeViewPanel.SuspendLayout();
            this.librarySelectionPanel.SuspendLayout();
            this.tagReplacementsPage.SuspendLayout();
            this.replacementPanel.SuspendLayout();
            this.documentNamePanel.SuspendLayout();
            this.mergeDocumentPage.SuspendLayout();
            this.mergePanel.SuspendLayout();
            this.mergeDocumentsPanel.SuspendLayout();
            this.mergeDocumentNamePanel.SuspendLayout();
            this.finishPage.SuspendLayout();
            this.summaryPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // wizardControl
            // 
            this.wizardControl.HeaderPanel.BackColor = System.Drawing.SystemColors.Window;
            this.wizardControl.HeaderPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.wizardControl.HeaderPanel.Location = new System.Drawing.Point(0, 0);
            this.wizardControl.HeaderPanel.Name = "_panelTop";
            this.wizardControl.HeaderPanel.Size = new System.Drawing.Size(813, 76);
            this.wizardControl.HeaderPanel.TabIndex = 1;
            this.wizardControl.SelectedIndex = 0;
            this.wizardControl.Size = new System.Drawing.Size(813, 476);
            this.wizardControl.Title = "Document Library Import";
            this.wizardControl.TrailerPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.wizardControl.TrailerPanel.Location = new System.Drawing.Point(0, 428);
            this.wizardControl.TrailerPanel.Name = "_panelBottom";
            this.wizardControl.TrailerPanel.Size = new System.Drawing.Size(813, 48);
            this.wizardControl.TrailerPanel.TabIndex = 2;
            this.wizardControl.WizardPages.AddRange(new Crownwood.DotNetMagic.Controls.WizardPage[] {
            this.templateSelectionPage,
            this.tagReplacementsPage,
            this.mergeDocumentPage,
            this.finishPage});
            // 
            // templateSelectionPage
            // 
            this.templateSelectionPage.CaptionTitle = "Selected Templates";
            this.templateSelectionPage.Controls.Add(this.libraryTemplatesPanel);
            this.templateSelectionPage.Controls.Add(this.librarySelectionPanel);
            this.templateSelectionPage.FullPage = false;
            this.templateSelectionPage.InactiveBackColor = System.Drawing.Color.Empty;
            this.templateSelectionPage.InactiveTextBackColor = System.Drawing.Color.Empty;
            this.templateSelectionPage.InactiveTextColor = System.Drawing.Color.Empty;
            this.templateSelectionPage.Location = new System.Drawing.Point(0, 0);
            this.templateSelectionPage.Name = "templateSelectionPage";
            this.templateSelectionPage.SelectBackColor = System.Drawing.Color.Empty;
            this.templateSelectionPage.SelectTextBackColor = System.Drawing.Color.Empty;
            this.templateSelectionPage.SelectTextColor = System.Drawing.Color.Empty;
            this.templateSelectionPage.Size = new System.Drawing.Size(813, 377);
            this.templateSelectionPage.SubTitle = "Select the templates to be imported from the library below";
            this.templateSelectionPage.TabIndex = 0;
            this.templateSelectionPage.ToolTip = "Template Selection";
            // 
            // libraryTemplatesPanel
            // 
            this.libraryTemplatesPanel.Controls.Add(this.templateTreeViewPanel);
            this.libraryTemplatesPanel.Controls.Add(this.splitter);
            this.libraryTemplatesPanel.Controls.Add(this.folderTreeView);
            this.libraryTemplatesPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.libraryTemplatesPanel.Location = new System.Drawing.Point(0, 33);
            this.libraryTemplatesPanel.Name = "libraryTemplatesPanel";
            this.libraryTemplatesPanel.Size = new System.Drawing.Size(813, 344);
            this.libraryTemplatesPanel.TabIndex = 1;
            // 
            // templateTreeViewPanel
            // 
            this.templateTreeViewPanel.Controls.Add(this.documentLibraryTreeView);
            this.templateTreeViewPanel.Controls.Add(this.searchResultsPanel);
            this.templateTreeViewPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.templateTreeViewPanel.Location = new System.Drawing.Point(0, 0);
            this.templateTreeViewPanel.Name = "templateTreeViewPanel";
            this.templateTreeViewPanel.Size = new System.Drawing.Size(642, 344);
            this.templateTreeViewPanel.TabIndex = 2;
            // 
            // documentLibraryTreeView
            // 
            this.documentLibraryTreeView.CheckBoxes = true;
            this.documentLibraryTreeView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.documentLibraryTreeView.DocumentCheck = true;
            this.documentLibraryTreeView.FolderCheck = true;
            this.documentLibraryTreeView.ImageIndex = 0;
            this.documentLibraryTreeView.InfoDes = null;
            this.documentLibraryTreeView.Location = new System.Drawing.Point(0, 0);
            this.documentLibraryTreeView.MultiCheck = true;
            this.documentLibraryTreeView.MultiSelect = false;
            this.documentLibraryTreeView.Name = "documentLibraryTreeView";
            this.documentLibraryTreeView.SelectedImageIndex = 0;
            this.documentLibraryTreeView.ShowExtensions = true;
            this.documentLibraryTreeView.Size = new System.Drawing.Size(642, 344);
            this.documentLibraryTreeView.Sorted = true;
            this.documentLibraryTreeView.TabIndex = 2;
            // 
            // searchResultsPanel
            // 
            this.searchResultsPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.searchResultsPanel.Location = new System.Drawing.Point(0, 0);
            this.searchResultsPanel.Name = "searchResultsPanel";
            this.searchResultsPanel.Size = new System.Drawing.Size(642, 0);
            this.searchResultsPanel.TabIndex = 3;
            // 
            // splitter
            // 
            this.splitter.Dock = System.Windows.Forms.DockStyle.Right;
            this.splitter.Location = new System.Drawing.Point(642, 0);
            this.splitter.Name = "splitter";
            this.splitter.Size = new System.Drawing.Size(3, 344);
            this.splitter.TabIndex = 1;
            this.splitter.TabStop = false;
            // 
            // folderTreeView
            // 
            this.folderTreeView.Dock = System.Windows.Forms.DockStyle.Right;
            this.folderTreeView.HideSelection = false;
            this.folderTreeView.ImageIndex = 0;
            this.folderTreeView.InfoDes = null;
            this.folderTreeView.Location = new System.Drawing.Point(645, 0);
            this.folderTreeView.MultiSelect = false;
            this.folderTreeView.Name = "folderTreeView";
            this.folderTreeView.SelectedFolder = null;
            this.folderTreeView.SelectedImageIndex = 0;
            this.folderTreeView.SelectedNodes = ((System.Collections.Generic.List<System.Windows.Forms.TreeNode>)(resources.GetObject("folderTreeView.SelectedNodes")));
            this.folderTreeView.Size = new System.Drawing.Size(168, 344);
            this.folderTreeView.TabIndex = 0;
            // 
            // librarySelectionPanel
            // 
            this.librarySelectionPanel.Controls.Add(this.documentLibraryComboBox);
            this.librarySelectionPanel.Controls.Add(this.documentLibraryLabel);
            this.librarySelectionPanel.Controls.Add(this.mergeCheckBox);
            this.librarySelectionPanel.Controls.Add(this.createAsEmailCheckBox);
            this.librarySelectionPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.librarySelectionPanel.Location = new System.Drawing.Point(0, 0);
            this.librarySelectionPanel.Name = "librarySelectionPanel";
            this.librarySelectionPanel.Size = new System.Drawing.Size(813, 33);
            this.librarySelectionPanel.TabIndex = 0;
            // 
            // documentLibraryComboBox
            // 
            this.documentLibraryComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.documentLibraryComboBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.documentLibraryComboBox.FormattingEnabled = true;
            this.documentLibraryComboBox.Location = new System.Drawing.Point(78, 5);
            this.documentLibraryComboBox.Name = "documentLibraryComboBox";
            this.documentLibraryComboBox.Preferences = null;
            this.documentLibraryComboBox.Size = new System.Drawing.Size(243, 21);
            this.documentLibraryComboBox.Sorted = true;
            this.documentLibraryComboBox.TabIndex = 1;
            this.documentLibraryComboBox.EnableMouseWheelScroll = false;
            this.documentLibraryComboBox.SelectedIndexChanged += new System.EventHandler(this.OnDocumentLibraryChanged);
            // 
            // documentLibraryLabel
            // 
            this.documentLibraryLabel.Location = new System.Drawing.Point(12, 6);
            this.documentLibraryLabel.Name = "documentLibraryLabel";
            this.documentLibraryLabel.Size = new System.Drawing.Size(60, 20);
            this.documentLibraryLabel.TabIndex = 7;
            this.documentLibraryLabel.Text = "Library:";
            this.documentLibraryLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // mergeCheckBox
            // 
            this.mergeCheckBox.Location = new System.Drawing.Point(327, 8);
            this.mergeCheckBox.Name = "mergeCheckBox";
            this.mergeCheckBox.Size = new System.Drawing.Size(100, 19);
            this.mergeCheckBox.TabIndex = 2;
            this.mergeCheckBox.Text = "Merge as One";
            // 
            // createAsEmailCheckBox
            // 
            this.createAsEmailCheckBox.Location = new System.Drawing.Point(433, 8);
            this.createAsEmailCheckBox.Name = "createAsEmailCheckBox";
            this.createAsEmailCheckBox.Size = new System.Drawing.Size(100, 19);
            this.createAsEmailCheckBox.TabIndex = 3;
            this.createAsEmailCheckBox.Enabled = false;
            this.createAsEmailCheckBox.Text = "Save as Email";
            // 
            // tagReplacementsPage
            // 
            this.tagReplacementsPage.CaptionTitle = "Tag Replacements";
            this.tagReplacementsPage.Controls.Add(this.replacementPanel);
            this.tagReplacementsPage.FullPage = false;
            this.tagReplacementsPage.InactiveBackColor = System.Drawing.Color.Empty;
            this.tagReplacementsPage.InactiveTextBackColor = System.Drawing.Color.Empty;
            this.tagReplacementsPage.InactiveTextColor = System.Drawing.Color.Empty;
            this.tagReplacementsPage.Location = new System.Drawing.Point(0, 0);
            this.tagReplacementsPage.Name = "tagReplacementsPage";
            this.tagReplacementsPage.SelectBackColor = System.Drawing.Color.Empty;
            this.tagReplacementsPage.Selected = false;
            this.tagReplacementsPage.SelectTextBackColor = System.Drawing.Color.Empty;
            this.tagReplacementsPage.SelectTextColor = System.Drawing.Color.Empty;
            this.tagReplacementsPage.Size = new System.Drawing.Size(813, 377);
            this.tagReplacementsPage.SubTitle = "Please confirm the text substitutions for the Tags contained within the selected " +
    "documents";
            this.tagReplacementsPage.TabIndex = 1;
            this.tagReplacementsPage.ToolTip = "Page";
            // 
            // replacementPanel
            // 
            this.replacementPanel.Controls.Add(this.replacementCentrePanel);
            this.replacementPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.replacementPanel.Location = new System.Drawing.Point(0, 0);
            this.replacementPanel.Name = "replacementPanel";
            this.replacementPanel.Size = new System.Drawing.Size(813, 377);
            this.replacementPanel.TabIndex = 1;
            // 
            // replacementCentrePanel
            // 
            this.replacementCentrePanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.replacementCentrePanel.Location = new System.Drawing.Point(0, 0);
            this.replacementCentrePanel.Name = "replacementCentrePanel";
            this.replacementCentrePanel.Size = new System.Drawing.Size(813, 377);
            this.replacementCentrePanel.TabIndex = 1;
            // 
            // documentNameListView
            // 
            customItemSorter2.Column = 0;
            customItemSorter2.Order = System.Windows.Forms.SortOrder.Ascending;
            this.documentNameListView.CustomListItemComparer = customItemSorter2;
            this.documentNameListView.Dock = System.Windows.Forms.DockStyle.Top;
            this.documentNameListView.FullRowSelect = true;
            this.documentNameListView.GridLines = true;
            this.documentNameListView.HideSelection = false;
            this.documentNameListView.MenuCommandsDisplayed = false;
            this.documentNameListView.MultiSelect = false;
            this.documentNameListView.Name = "documentNameListView";
            this.documentNameListView.PaintSortedColumnBackground = false;
            this.documentNameListView.Preferences = null;
            this.documentNameListView.Sorting = System.Windows.Forms.SortOrder.Descending;
            this.documentNameListView.SortingEnabled = true;
            this.documentNameListView.SortOrder = System.Windows.Forms.SortOrder.Ascending;
            this.documentNameListView.TabIndex = 0;
            this.documentNameListView.UseColumnMenuCommands = false;
            this.documentNameListView.UseCompatibleStateImageBehavior = false;
            this.documentNameListView.View = System.Windows.Forms.View.Details;
            this.documentNameListView.Size = new System.Drawing.Size(200, 100);

            Panel summaryButtonsPanel = new Panel();
            summaryButtonsPanel.Dock = DockStyle.Top;
            summaryButtonsPanel.Size = new System.Drawing.Size(100, 30);

            Button previewButton = new Button();
            previewButton.Size = new System.Drawing.Size(75, 23);
            previewButton.Text = "Preview";
            previewButton.Click += new EventHandler(this.OnPreviewDocument);
            previewButton.Location = new System.Drawing.Point(0, 3);

            Button renameButton = new Button();
            renameButton.Size = new System.Drawing.Size(75, 23);
            renameButton.Text = "Rename";
            renameButton.Click += new EventHandler(this.OnRenameClicked);
            renameButton.Location = new System.Drawing.Point(75 + 3, 3);

            summaryButtonsPanel.Controls.Add(previewButton);
            summaryButtonsPanel.Controls.Add(renameButton);

            this.changesTreeView.Dock = DockStyle.Fill;
            this.changesTreeView.CheckBoxes = true;
            this.changesTreeView.AfterCheck += OnChangedAttributeChanged;
            this.answersTreeView.Dock = DockStyle.Bottom;
            this.answersTreeView.Size = new System.Drawing.Size(100, 150);
            this.answersTreeView.CheckBoxes = true;

            this.changesGroupBox.Dock = DockStyle.Fill;
            this.changesGroupBox.Controls.Add(this.changesTreeView);
            this.changesGroupBox.Controls.Add(this.answersTreeView);
            this.changesGroupBox.Text = "Save Changes";
            this.changesGroupBox.Visible = false;

            Splitter splitter = new Splitter();
            splitter.Dock = DockStyle.Top;
            // 
            // documentNamePanel
            // 
            this.documentNamePanel.Controls.Add(this.changesGroupBox);
            this.documentNamePanel.Controls.Add(splitter);
            this.documentNamePanel.Controls.Add(summaryButtonsPanel);
            this.documentNamePanel.Controls.Add(this.documentNameListView);
            this.documentNamePanel.Name = "documentNamePanel";
            this.documentNamePanel.TabIndex = 0;
            this.documentNamePanel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.documentNamePanel.Location = new System.Drawing.Point(207, 14);
            this.documentNamePanel.Size = new System.Drawing.Size(594, 348);
            // 
            // mergeDocumentPage
            // 
            this.mergeDocumentPage.CaptionTitle = "Merge";
            this.mergeDocumentPage.Controls.Add(this.mergePanel);
            Splitter recipientSplitter = new Splitter();
            recipientSplitter.Dock = DockStyle.Top;
            this.mergeDocumentPage.Controls.Add(this.recipientPanel);
            this.mergeDocumentPage.Controls.Add(recipientSplitter);
            this.mergeDocumentPage.FullPage = false;
            this.mergeDocumentPage.InactiveBackColor = System.Drawing.Color.Empty;
            this.mergeDocumentPage.InactiveTextBackColor = System.Drawing.Color.Empty;
            this.mergeDocumentPage.InactiveTextColor = System.Drawing.Color.Empty;
            this.mergeDocumentPage.Location = new System.Drawing.Point(0, 0);
            this.mergeDocumentPage.Name = "mergeDocumentPage";
            this.mergeDocumentPage.SelectBackColor = System.Drawing.Color.Empty;
            this.mergeDocumentPage.Selected = false;
            this.mergeDocumentPage.SelectTextBackColor = System.Drawing.Color.Empty;
            this.mergeDocumentPage.SelectTextColor = System.Drawing.Color.Empty;
            this.mergeDocumentPage.Size = new System.Drawing.Size(813, 377);
            this.mergeDocumentPage.SubTitle = "Please define the order of the documents to be merged along with the document nam" +
    "e below";
            this.mergeDocumentPage.TabIndex = 2;
            this.mergeDocumentPage.ToolTip = "Merge";
            // 
            // mergePanel
            // 
            this.mergePanel.Controls.Add(this.mergeDocumentsPanel);
            this.mergePanel.Controls.Add(this.mergeDocumentNamePanel);
            this.mergePanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mergePanel.Location = new System.Drawing.Point(0, 0);
            this.mergePanel.Name = "mergePanel";
            this.mergePanel.Size = new System.Drawing.Size(813, 377);
            this.mergePanel.TabIndex = 0;
            // 
            // recipientPanel
            // 
            this.recipientPanel.Dock = DockStyle.Top;
            this.recipientPanel.Size = new System.Drawing.Size(100, 200);
            // 
            // mergeDocumentsPanel
            // 
            this.mergeDocumentsPanel.Controls.Add(this.mergeDocumentListView);
            this.mergeDocumentsPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mergeDocumentsPanel.Location = new System.Drawing.Point(0, 35);
            this.mergeDocumentsPanel.Name = "mergeDocumentsPanel";
            this.mergeDocumentsPanel.Size = new System.Drawing.Size(813, 342);
            this.mergeDocumentsPanel.TabIndex = 1;
            // 
            // mergeDocumentListView
            // 
            this.mergeDocumentListView.AllowDrop = true;
            this.mergeDocumentListView.AllowRowReorder = true;
            customItemSorter1.Column = 0;
            customItemSorter1.Order = System.Windows.Forms.SortOrder.None;
            this.mergeDocumentListView.CustomListItemComparer = customItemSorter1;
            this.mergeDocumentListView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mergeDocumentListView.FullRowSelect = true;
            this.mergeDocumentListView.GridLines = true;
            this.mergeDocumentListView.HideSelection = false;
            this.mergeDocumentListView.Location = new System.Drawing.Point(0, 0);
            this.mergeDocumentListView.MenuCommandsDisplayed = false;
            this.mergeDocumentListView.Name = "mergeDocumentListView";
            this.mergeDocumentListView.PaintSortedColumnBackground = false;
            this.mergeDocumentListView.Preferences = null;
            this.mergeDocumentListView.Size = new System.Drawing.Size(813, 342);
            this.mergeDocumentListView.Sorting = System.Windows.Forms.SortOrder.Descending;
            this.mergeDocumentListView.SortingEnabled = true;
            this.mergeDocumentListView.SortOrder = System.Windows.Forms.SortOrder.None;
            this.mergeDocumentListView.TabIndex = 0;
            this.mergeDocumentListView.UseColumnMenuCommands = false;
            this.mergeDocumentListView.UseCompatibleStateImageBehavior = false;
            this.mergeDocumentListView.View = System.Windows.Forms.View.Details;
            // 
            // mergeDocumentNamePanel
            // 
            this.mergeDocumentNamePanel.Controls.Add(this.mergeDocumentName);
            this.mergeDocumentNamePanel.Controls.Add(this.mergeDocumentNameLabel);
            this.mergeDocumentNamePanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.mergeDocumentNamePanel.Location = new System.Drawing.Point(0, 0);
            this.mergeDocumentNamePanel.Name = "mergeDocumentNamePanel";
            this.mergeDocumentNamePanel.Size = new System.Drawing.Size(813, 35);
            this.mergeDocumentNamePanel.TabIndex = 0;
            // 
            // mergeDocumentName
            // 
            this.mergeDocumentName.Location = new System.Drawing.Point(123, 6);
            this.mergeDocumentName.Name = "mergeDocumentName";
            this.mergeDocumentName.Size = new System.Drawing.Size(462, 21);
            this.mergeDocumentName.TabIndex = 1;
            // 
            // mergeDocumentNameLabel
            // 
            this.mergeDocumentNameLabel.Location = new System.Drawing.Point(4, 4);
            this.mergeDocumentNameLabel.Name = "mergeDocumentNameLabel";
            this.mergeDocumentNameLabel.Size = new System.Drawing.Size(113, 23);
            this.mergeDocumentNameLabel.TabIndex = 0;
            this.mergeDocumentNameLabel.Text = "Document Name:";
            this.mergeDocumentNameLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // finishPage
            // 
            this.finishPage.CaptionTitle = "Summary";
            this.finishPage.Controls.Add(this.summaryPanel);
            this.finishPage.FullPage = false;
            this.finishPage.InactiveBackColor = System.Drawing.Color.Empty;
            this.finishPage.InactiveTextBackColor = System.Drawing.Color.Empty;
            this.finishPage.InactiveTextColor = System.Drawing.Color.Empty;
            this.finishPage.Location = new System.Drawing.Point(0, 0);
            this.finishPage.Name = "finishPage";
            this.finishPage.SelectBackColor = System.Drawing.Color.Empty;
            this.finishPage.Selected = false;
            this.finishPage.SelectTextBackColor = System.Drawing.Color.Empty;
            this.finishPage.SelectTextColor = System.Drawing.Color.Empty;
            this.finishPage.Size = new System.Drawing.Size(813, 377);
            this.finishPage.SubTitle = "Please review the documents to be created before continuing.";
            this.finishPage.TabIndex = 3;
            this.finishPage.ToolTip = "Summary";
            // 
            // summaryPanel
            // 
            this.summaryPanel.Controls.Add(this.summaryTextLabel);
            this.summaryPanel.Controls.Add(this.documentNamePanel);
            this.summaryPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.summaryPanel.Location = new System.Drawing.Point(0, 0);
            this.summaryPanel.Name = "summaryPanel";
            this.summaryPanel.Size = new System.Drawing.Size(813, 377);
            this.summaryPanel.TabIndex = 0;
            // 
            // summaryTextLabel
            // 
            this.summaryTextLabel.BackColor = System.Drawing.SystemColors.Control;
            this.summaryTextLabel.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.summaryTextLabel.Location = new System.Drawing.Point(12, 14);
            this.summaryTextLabel.Multiline = true;
            this.summaryTextLabel.Name = "summaryTextLabel";
            this.summaryTextLabel.ReadOnly = true;
            this.summaryTextLabel.Size = new System.Drawing.Size(189, 146);
            this.summaryTextLabel.TabIndex = 2;
            this.summaryTextLabel.TabStop = false;
            this.summaryTextLabel.Text = "All information has now been gathered. You are about to create the following Docu" +
    "ments, double click to rename, or hit Finish to complete.";
            // 
            // DocumentLibraryImportForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(813, 476);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
            this.MinimumSize = new System.Drawing.Size(422, 35);
            this.Name = "DocumentLibraryImportForm";
            this.Text = "{0} - Document Library Import";
            this.templateSelectionPage.ResumeLayout(false);
            this.libraryTemplatesPanel.ResumeLayout(false);
            this.templateTreeViewPanel.ResumeLayout(false);
            this.librarySelectionPanel.ResumeLayout(false);
            this.tagReplacementsPage.ResumeLayout(false);
            this.replacementPanel.ResumeLayout(false);
            this.documentNamePanel.ResumeLayout(false);
            this.mergeDocumentPage.ResumeLayout(false);
            this.mergePanel.ResumeLayout(false);
            this.mergeDocumentsPanel.ResumeLayout(false);
            this.mergeDocumentNamePanel.ResumeLayout(false);
            this.mergeDocumentNamePanel.PerformLayout();
            this.finishPage.ResumeLayout(false);
            this.summaryPanel.ResumeLayout(false);
            this.summaryPanel.PerformLayout();
            this.ResumeLayout(false);
        }
        #endregion
    }
}

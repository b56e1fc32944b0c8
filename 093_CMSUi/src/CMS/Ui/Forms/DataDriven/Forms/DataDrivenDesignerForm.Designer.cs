namespace CMS.Ui.Forms.DataDriven.Forms
{
    partial class DataDrivenDesignerForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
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
            this.components = new System.ComponentModel.Container();
            DevExpress.Utils.SuperToolTip superToolTip1 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem1 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem1 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip2 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem2 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem2 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip3 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem3 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem3 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip4 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem4 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem4 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip5 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem5 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem5 = new DevExpress.Utils.ToolTipItem();
            this.fillPanel = new System.Windows.Forms.Panel();
            this.bottomPanel = new System.Windows.Forms.Panel();
            this.revertButton = new System.Windows.Forms.Button();
            this.saveDraftButton = new System.Windows.Forms.Button();
            this.previewButton = new System.Windows.Forms.Button();
            this.acceptButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.sidePanelDockManager = new DevExpress.XtraBars.Docking.DockManager(this.components);
            this.barManager = new DevExpress.XtraBars.BarManager(this.components);
            this.menuBar = new DevExpress.XtraBars.Bar();
            this.addNewFormButton = new DevExpress.XtraBars.BarButtonItem();
            this.removeFormButton = new DevExpress.XtraBars.BarButtonItem();
            this.setupFolderProfilesButton = new DevExpress.XtraBars.BarButtonItem();
            this.showDraftsButton = new DevExpress.XtraBars.BarButtonItem();
            this.publishToXmlButton = new DevExpress.XtraBars.BarButtonItem();
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.panelContainer1 = new DevExpress.XtraBars.Docking.DockPanel();
            this.formsExplorerDockPanel = new DevExpress.XtraBars.Docking.DockPanel();
            this.formsTreelistDockPanelContainer = new DevExpress.XtraBars.Docking.ControlContainer();
            this.formsTreeList = new DevExpress.XtraTreeList.TreeList();
            this.nameColumn = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.hiddenFieldsDockPanel = new DevExpress.XtraBars.Docking.DockPanel();
            this.copyFieldsDockPanel = new DevExpress.XtraBars.Docking.DockPanel();
            this.hiddenFieldsDockPanel_Container = new DevExpress.XtraBars.Docking.ControlContainer();
            this.copyFieldsDockPanel_Container = new DevExpress.XtraBars.Docking.ControlContainer();
            this.hiddenAttributesTreeList = new DevExpress.XtraTreeList.TreeList();
            this.copyAttributesTreeList = new DevExpress.XtraTreeList.TreeList();
            this.fieldsNameColumn = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.hideContainerLeft = new DevExpress.XtraBars.Docking.AutoHideContainer();
            this.bottomPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.sidePanelDockManager)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager)).BeginInit();
            this.panelContainer1.SuspendLayout();
            this.formsExplorerDockPanel.SuspendLayout();
            this.formsTreelistDockPanelContainer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.formsTreeList)).BeginInit();
            this.hiddenFieldsDockPanel.SuspendLayout();
            this.copyFieldsDockPanel.SuspendLayout();
            this.hiddenFieldsDockPanel_Container.SuspendLayout();
            this.copyFieldsDockPanel_Container.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.hiddenAttributesTreeList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.copyAttributesTreeList)).BeginInit();
            this.SuspendLayout();
            // 
            // fillPanel
            // 
            this.fillPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.fillPanel.Location = new System.Drawing.Point(200, 22);
            this.fillPanel.Name = "fillPanel";
            this.fillPanel.Size = new System.Drawing.Size(574, 469);
            this.fillPanel.TabIndex = 2;
            // 
            // bottomPanel
            // 
            this.bottomPanel.Controls.Add(this.revertButton);
            this.bottomPanel.Controls.Add(this.previewButton);
            this.bottomPanel.Controls.Add(this.saveDraftButton);
            this.bottomPanel.Controls.Add(this.acceptButton);
            this.bottomPanel.Controls.Add(this.cancelButton);
            this.bottomPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.bottomPanel.Location = new System.Drawing.Point(200, 491);
            this.bottomPanel.Name = "bottomPanel";
            this.bottomPanel.Size = new System.Drawing.Size(574, 40);
            this.bottomPanel.TabIndex = 3;
            // 
            // revertButton
            // 
            this.revertButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.revertButton.Location = new System.Drawing.Point(141, 6);
            this.revertButton.Name = "revertButton";
            this.revertButton.Size = new System.Drawing.Size(75, 23);
            this.revertButton.TabIndex = 1;
            this.revertButton.Text = "History";
            this.revertButton.UseVisualStyleBackColor = true;
            this.revertButton.Click += new System.EventHandler(this.OnRevertClicked);
            this.revertButton.Visible = false;
            // 
            // saveDraftButton
            // 
            this.saveDraftButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.saveDraftButton.Location = new System.Drawing.Point(303, 6);
            this.saveDraftButton.Name = "saveDraftButton";
            this.saveDraftButton.Size = new System.Drawing.Size(75, 23);
            this.saveDraftButton.TabIndex = 1;
            this.saveDraftButton.Text = "Save Draft";
            this.saveDraftButton.UseVisualStyleBackColor = true;
            this.saveDraftButton.Click += new System.EventHandler(this.OnSaveDraftClicked);
            this.saveDraftButton.Visible = false;
            // 
            // previewButton
            // 
            this.previewButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.previewButton.Location = new System.Drawing.Point(222, 6);
            this.previewButton.Name = "previewButton";
            this.previewButton.Size = new System.Drawing.Size(75, 23);
            this.previewButton.TabIndex = 1;
            this.previewButton.Text = "Preview";
            this.previewButton.UseVisualStyleBackColor = true;
            this.previewButton.Click += new System.EventHandler(this.OnPreviewClicked);
            this.previewButton.Visible = false;
            // 
            // acceptButton
            // 
            this.acceptButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.acceptButton.Location = new System.Drawing.Point(384, 6);
            this.acceptButton.Name = "acceptButton";
            this.acceptButton.Size = new System.Drawing.Size(75, 23);
            this.acceptButton.TabIndex = 2;
            this.acceptButton.Text = "Publish";
            this.acceptButton.UseVisualStyleBackColor = true;
            this.acceptButton.Click += new System.EventHandler(this.OnAcceptClicked);
            this.acceptButton.Visible = false;
            // 
            // cancelButton
            // 
            this.cancelButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(465, 6);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 3;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            this.cancelButton.Click += new System.EventHandler(this.OnCancelClicked);
            this.cancelButton.Visible = false;
            // 
            // sidePanelDockManager
            // 
            this.sidePanelDockManager.Form = this;
            this.sidePanelDockManager.MenuManager = this.barManager;
            this.sidePanelDockManager.RootPanels.AddRange(new DevExpress.XtraBars.Docking.DockPanel[] {
            this.panelContainer1});
            this.sidePanelDockManager.TopZIndexControls.AddRange(new string[] {
            "DevExpress.XtraBars.BarDockControl",
            "DevExpress.XtraBars.StandaloneBarDockControl",
            "System.Windows.Forms.StatusBar",
            "System.Windows.Forms.MenuStrip",
            "System.Windows.Forms.StatusStrip",
            "DevExpress.XtraBars.Ribbon.RibbonStatusBar",
            "DevExpress.XtraBars.Ribbon.RibbonControl",
            "DevExpress.XtraBars.Navigation.OfficeNavigationBar",
            "DevExpress.XtraBars.Navigation.TileNavPane",
            "DevExpress.XtraBars.TabFormControl",
            "DevExpress.XtraBars.FluentDesignSystem.FluentDesignFormControl"});
            // 
            // barManager
            // 
            this.barManager.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
            this.menuBar});
            this.barManager.DockControls.Add(this.barDockControlTop);
            this.barManager.DockControls.Add(this.barDockControlBottom);
            this.barManager.DockControls.Add(this.barDockControlLeft);
            this.barManager.DockControls.Add(this.barDockControlRight);
            this.barManager.DockManager = this.sidePanelDockManager;
            this.barManager.Form = this;
            this.barManager.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.addNewFormButton,
            this.removeFormButton,
            this.setupFolderProfilesButton,
            this.showDraftsButton});
            this.barManager.MainMenu = this.menuBar;
            this.barManager.MaxItemId = 4;
            this.barManager.Images = CMS.Ui.Images.CMSImageList.Instance.Icons;
            // 
            // menuBar
            // 
            this.menuBar.BarName = "Main menu";
            this.menuBar.CanDockStyle = DevExpress.XtraBars.BarCanDockStyle.Top;
            this.menuBar.DockCol = 0;
            this.menuBar.DockRow = 0;
            this.menuBar.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
            this.menuBar.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.addNewFormButton),
            new DevExpress.XtraBars.LinkPersistInfo(this.removeFormButton),
            new DevExpress.XtraBars.LinkPersistInfo(this.setupFolderProfilesButton),
            new DevExpress.XtraBars.LinkPersistInfo(this.showDraftsButton),
            new DevExpress.XtraBars.LinkPersistInfo(this.publishToXmlButton)});
            this.menuBar.OptionsBar.AllowQuickCustomization = false;
            this.menuBar.OptionsBar.DisableClose = true;
            this.menuBar.OptionsBar.MultiLine = true;
            this.menuBar.OptionsBar.UseWholeRow = true;
            this.menuBar.Appearance.BackColor = System.Drawing.Color.WhiteSmoke;
            this.menuBar.Text = "Main menu";
            this.menuBar.Visible = false;
            // 
            // addNewFormButton
            // 
            this.addNewFormButton.Caption = "Add New";
            this.addNewFormButton.Id = 0;
            this.addNewFormButton.Name = "addNewFormButton";
            toolTipTitleItem1.Text = "Add New Form";
            toolTipItem1.LeftIndent = 6;
            toolTipItem1.Text = "Use this to add a new form to your IxmeVex";
            superToolTip1.Items.Add(toolTipTitleItem1);
            superToolTip1.Items.Add(toolTipItem1);
            this.addNewFormButton.SuperTip = superToolTip1;
            this.addNewFormButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.OnAddNewFormButtonClicked);
            this.addNewFormButton.ImageIndex = CMS.Ui.Images.CMSImageList.Instance.CreateMessage;
            this.addNewFormButton.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            // 
            // removeFormButton
            // 
            this.removeFormButton.Caption = "Hide/Show";
            this.removeFormButton.Id = 1;
            this.removeFormButton.Name = "removeFormButton";
            toolTipTitleItem2.Text = "Hide or Show Matter Types";
            toolTipItem2.LeftIndent = 6;
            toolTipItem2.Text = "Use this to hide matter types in your IxmeVex";
            superToolTip2.Items.Add(toolTipTitleItem2);
            superToolTip2.Items.Add(toolTipItem2);
            this.removeFormButton.SuperTip = superToolTip2;
            this.removeFormButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.OnRemoveFormButtonClicked);
            this.removeFormButton.ImageIndex = CMS.Ui.Images.CMSImageList.Instance.DeleteMessage;
            this.removeFormButton.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            // 
            // setupFolderProfilesButton
            // 
            this.setupFolderProfilesButton.Caption = "Folders";
            this.setupFolderProfilesButton.Id = 2;
            this.setupFolderProfilesButton.Name = "setupFolderProfilesButton";
            toolTipTitleItem3.Text = "Setup Folder Profiles";
            toolTipItem3.LeftIndent = 6;
            toolTipItem3.Text = "Use this to set up the default folder profiles for new matters and clients";
            superToolTip3.Items.Add(toolTipTitleItem3);
            superToolTip3.Items.Add(toolTipItem3);
            this.setupFolderProfilesButton.SuperTip = superToolTip3;
            this.setupFolderProfilesButton.ImageIndex = CMS.Ui.Images.CMSImageList.Instance.RenameFolder;
            this.setupFolderProfilesButton.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.setupFolderProfilesButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.OnSetupFolderProfilesButtonClicked);
            // 
            // showDraftsButton
            // 
            this.showDraftsButton.Caption = "Drafts";
            this.showDraftsButton.Id = 3;
            this.showDraftsButton.Name = "showDraftsButton";
            toolTipTitleItem4.Text = "Show Saved Drafts";
            toolTipItem4.LeftIndent = 6;
            toolTipItem4.Text = "Open the saved draft explorer";
            superToolTip4.Items.Add(toolTipTitleItem4);
            superToolTip4.Items.Add(toolTipItem4);
            this.showDraftsButton.SuperTip = superToolTip4;
            this.showDraftsButton.ImageIndex = CMS.Ui.Images.CMSImageList.Instance.ModifyMessage;
            this.showDraftsButton.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.showDraftsButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.ShowDraftsButtonClicked);
            // 
            // publishToXmlButton
            // 
            this.publishToXmlButton.Caption = "XML";
            this.publishToXmlButton.Id = 4;
            this.publishToXmlButton.Name = "publishToXmlButton";
            toolTipTitleItem5.Text = "Publish this schema to XML";
            toolTipItem5.LeftIndent = 6;
            toolTipItem5.Text = "This is an admin tool for creating a consolidated schema xml";
            superToolTip5.Items.Add(toolTipTitleItem5);
            superToolTip5.Items.Add(toolTipItem5);
            this.publishToXmlButton.SuperTip = superToolTip5;
            this.publishToXmlButton.ImageIndex = CMS.Ui.Images.CMSImageList.Instance.Save;
            this.publishToXmlButton.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.publishToXmlButton.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            this.publishToXmlButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.OnPublishToXmlButtonClicked);
            // 
            // barDockControlTop
            // 
            this.barDockControlTop.CausesValidation = false;
            this.barDockControlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.barDockControlTop.Location = new System.Drawing.Point(0, 0);
            this.barDockControlTop.Manager = this.barManager;
            this.barDockControlTop.Size = new System.Drawing.Size(774, 22);
            // 
            // barDockControlBottom
            // 
            this.barDockControlBottom.CausesValidation = false;
            this.barDockControlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.barDockControlBottom.Location = new System.Drawing.Point(0, 531);
            this.barDockControlBottom.Manager = this.barManager;
            this.barDockControlBottom.Size = new System.Drawing.Size(774, 0);
            // 
            // barDockControlLeft
            // 
            this.barDockControlLeft.CausesValidation = false;
            this.barDockControlLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.barDockControlLeft.Location = new System.Drawing.Point(0, 22);
            this.barDockControlLeft.Manager = this.barManager;
            this.barDockControlLeft.Size = new System.Drawing.Size(0, 509);
            // 
            // barDockControlRight
            // 
            this.barDockControlRight.CausesValidation = false;
            this.barDockControlRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.barDockControlRight.Location = new System.Drawing.Point(774, 22);
            this.barDockControlRight.Manager = this.barManager;
            this.barDockControlRight.Size = new System.Drawing.Size(0, 509);
            // 
            // panelContainer1
            // 
            this.panelContainer1.ActiveChild = this.formsExplorerDockPanel;
            this.panelContainer1.Controls.Add(this.hiddenFieldsDockPanel);
            this.panelContainer1.Controls.Add(this.formsExplorerDockPanel);
            this.panelContainer1.Controls.Add(this.copyFieldsDockPanel);
            this.panelContainer1.Dock = DevExpress.XtraBars.Docking.DockingStyle.Left;
            this.panelContainer1.ID = new System.Guid("36b9de71-bd61-4eaa-839c-c9a7e03d4897");
            this.panelContainer1.Location = new System.Drawing.Point(0, 22);
            this.panelContainer1.Name = "panelContainer1";
            this.panelContainer1.OriginalSize = new System.Drawing.Size(200, 200);
            this.panelContainer1.SavedSizeFactor = 0D;
            this.panelContainer1.Size = new System.Drawing.Size(200, 509);
            this.panelContainer1.Tabbed = true;
            this.panelContainer1.Text = "panelContainer1";
            // 
            // formsExplorerDockPanel
            // 
            this.formsExplorerDockPanel.Controls.Add(this.formsTreelistDockPanelContainer);
            this.formsExplorerDockPanel.Dock = DevExpress.XtraBars.Docking.DockingStyle.Fill;
            this.formsExplorerDockPanel.ID = new System.Guid("f4020b45-2c0d-4a17-9174-fd172d4313d4");
            this.formsExplorerDockPanel.Location = new System.Drawing.Point(4, 23);
            this.formsExplorerDockPanel.Name = "formsExplorerDockPanel";
            this.formsExplorerDockPanel.OriginalSize = new System.Drawing.Size(220, 477);
            this.formsExplorerDockPanel.SavedSizeFactor = 0D;
            this.formsExplorerDockPanel.Size = new System.Drawing.Size(220, 455);
            this.formsExplorerDockPanel.Text = "Forms Explorer";
            this.formsExplorerDockPanel.Options.AllowFloating = false;
            this.formsExplorerDockPanel.Options.ShowCloseButton = false;
            // 
            // formsTreelistDockPanelContainer
            // 
            this.formsTreelistDockPanelContainer.Controls.Add(this.formsTreeList);
            this.formsTreelistDockPanelContainer.Location = new System.Drawing.Point(0, 0);
            this.formsTreelistDockPanelContainer.Name = "formsTreelistDockPanelContainer";
            this.formsTreelistDockPanelContainer.Size = new System.Drawing.Size(191, 455);
            this.formsTreelistDockPanelContainer.TabIndex = 0;
            // 
            // formsTreeList
            // 
            this.formsTreeList.Appearance.FocusedCell.BackColor = System.Drawing.SystemColors.GradientActiveCaption;
            this.formsTreeList.Appearance.FocusedCell.Options.UseBackColor = true;
            this.formsTreeList.Appearance.OddRow.BackColor = System.Drawing.Color.WhiteSmoke;
            this.formsTreeList.Appearance.OddRow.Options.UseBackColor = true;
            this.formsTreeList.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.nameColumn});
            this.formsTreeList.Cursor = System.Windows.Forms.Cursors.Default;
            this.formsTreeList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.formsTreeList.Location = new System.Drawing.Point(0, 0);
            this.formsTreeList.Name = "formsTreeList";
            this.formsTreeList.OptionsMenu.EnableNodeMenu = false;
            this.formsTreeList.OptionsCustomization.AllowColumnMoving = false;
            this.formsTreeList.OptionsMenu.EnableColumnMenu = false;
            this.formsTreeList.OptionsMenu.EnableFooterMenu = false;
            this.formsTreeList.OptionsMenu.ShowAutoFilterRowItem = false;
            this.formsTreeList.OptionsView.EnableAppearanceOddRow = true;
            this.formsTreeList.OptionsView.ShowFilterPanelMode = DevExpress.XtraTreeList.ShowFilterPanelMode.Never;
            this.formsTreeList.OptionsView.ShowFirstLines = true;
            this.formsTreeList.OptionsView.ShowRoot = false;
            this.formsTreeList.OptionsView.ShowVertLines = true;
            this.formsTreeList.RowHeight = 17;
            this.formsTreeList.Size = new System.Drawing.Size(191, 455);
            this.formsTreeList.TabIndex = 0;
            this.formsTreeList.ViewStyle = DevExpress.XtraTreeList.TreeListViewStyle.TreeList;
            this.formsTreeList.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.OnModelTreeDoubleClick);
            this.formsTreeList.NodeCellStyle += new DevExpress.XtraTreeList.GetCustomNodeCellStyleEventHandler(this.OnFormsTreeListNodeCellStyle);
            // 
            // nameColumn
            // 
            this.nameColumn.Caption = "treeListColumn1";
            this.nameColumn.FieldName = "treeListColumn1";
            this.nameColumn.Name = "nameColumn";
            this.nameColumn.OptionsColumn.AllowEdit = false;
            this.nameColumn.OptionsColumn.ReadOnly = true;
            this.nameColumn.ShowButtonMode = DevExpress.XtraTreeList.ShowButtonModeEnum.ShowAlways;
            this.nameColumn.Visible = true;
            this.nameColumn.VisibleIndex = 0;
            // 
            // hiddenFieldsDockPanel
            // 
            this.hiddenFieldsDockPanel.Controls.Add(this.hiddenFieldsDockPanel_Container);
            this.hiddenFieldsDockPanel.Dock = DevExpress.XtraBars.Docking.DockingStyle.Fill;
            this.hiddenFieldsDockPanel.ID = new System.Guid("9711da20-e155-46bc-b08e-f1f63b845a2b");
            this.hiddenFieldsDockPanel.Location = new System.Drawing.Point(4, 23);
            this.hiddenFieldsDockPanel.Name = "hiddenFieldsDockPanel";
            this.hiddenFieldsDockPanel.OriginalSize = new System.Drawing.Size(191, 477);
            this.hiddenFieldsDockPanel.SavedSizeFactor = 0D;
            this.hiddenFieldsDockPanel.Size = new System.Drawing.Size(191, 455);
            this.hiddenFieldsDockPanel.Text = "Hidden Fields";
            this.hiddenFieldsDockPanel.Options.AllowFloating = false;
            this.hiddenFieldsDockPanel.Options.ShowCloseButton = false;
            // 
            // copyFieldsDockPanel
            // 
            this.copyFieldsDockPanel.Controls.Add(this.copyFieldsDockPanel_Container);
            this.copyFieldsDockPanel.Dock = DevExpress.XtraBars.Docking.DockingStyle.Fill;
            this.copyFieldsDockPanel.ID = new System.Guid("03a5a2ef-6706-4cfa-93f4-5543f142b124");
            this.copyFieldsDockPanel.Location = new System.Drawing.Point(4, 23);
            this.copyFieldsDockPanel.Name = "copyFieldsDockPanel";
            this.copyFieldsDockPanel.OriginalSize = new System.Drawing.Size(191, 477);
            this.copyFieldsDockPanel.SavedSizeFactor = 0D;
            this.copyFieldsDockPanel.Size = new System.Drawing.Size(191, 455);
            this.copyFieldsDockPanel.Text = "Copy Fields";
            this.copyFieldsDockPanel.Options.AllowFloating = false;
            this.copyFieldsDockPanel.Options.ShowCloseButton = false;
            // 
            // hiddenFieldsDockPanel_Container
            // 
            this.hiddenFieldsDockPanel_Container.Controls.Add(this.hiddenAttributesTreeList);
            this.hiddenFieldsDockPanel_Container.Location = new System.Drawing.Point(0, 0);
            this.hiddenFieldsDockPanel_Container.Name = "hiddenFieldsDockPanel_Container";
            this.hiddenFieldsDockPanel_Container.Size = new System.Drawing.Size(191, 455);
            this.hiddenFieldsDockPanel_Container.TabIndex = 0;
            // 
            // copyFieldsDockPanel_Container
            // 
            this.copyFieldsDockPanel_Container.Controls.Add(this.copyAttributesTreeList);
            this.copyFieldsDockPanel_Container.Location = new System.Drawing.Point(0, 0);
            this.copyFieldsDockPanel_Container.Name = "copyFieldsDockPanel_Container";
            this.copyFieldsDockPanel_Container.Size = new System.Drawing.Size(191, 455);
            this.copyFieldsDockPanel_Container.TabIndex = 0;
            // 
            // hiddenAttributesTreeList
            // 
            this.hiddenAttributesTreeList.Appearance.FocusedCell.BackColor = System.Drawing.SystemColors.GradientActiveCaption;
            this.hiddenAttributesTreeList.Appearance.FocusedCell.Options.UseBackColor = true;
            this.hiddenAttributesTreeList.Appearance.OddRow.BackColor = System.Drawing.Color.WhiteSmoke;
            this.hiddenAttributesTreeList.Appearance.OddRow.Options.UseBackColor = true;
            this.hiddenAttributesTreeList.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.fieldsNameColumn});
            this.hiddenAttributesTreeList.Cursor = System.Windows.Forms.Cursors.Default;
            this.hiddenAttributesTreeList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.hiddenAttributesTreeList.Location = new System.Drawing.Point(0, 0);
            this.hiddenAttributesTreeList.Name = "hiddenFieldsTreeList";
            this.hiddenAttributesTreeList.OptionsMenu.EnableNodeMenu = false;
            this.hiddenAttributesTreeList.OptionsCustomization.AllowColumnMoving = false;
            this.hiddenAttributesTreeList.OptionsMenu.EnableColumnMenu = false;
            this.hiddenAttributesTreeList.OptionsMenu.EnableFooterMenu = false;
            this.hiddenAttributesTreeList.OptionsMenu.ShowAutoFilterRowItem = false;
            this.hiddenAttributesTreeList.OptionsView.EnableAppearanceOddRow = true;
            this.hiddenAttributesTreeList.OptionsView.ShowFilterPanelMode = DevExpress.XtraTreeList.ShowFilterPanelMode.Never;
            this.hiddenAttributesTreeList.OptionsView.ShowFirstLines = true;
            this.hiddenAttributesTreeList.OptionsView.ShowRoot = false;
            this.hiddenAttributesTreeList.OptionsView.ShowVertLines = true;
            this.hiddenAttributesTreeList.RowHeight = 17;
            this.hiddenAttributesTreeList.Size = new System.Drawing.Size(191, 455);
            this.hiddenAttributesTreeList.TabIndex = 1;
            this.hiddenAttributesTreeList.ViewStyle = DevExpress.XtraTreeList.TreeListViewStyle.TreeList;
            // 
            // copyAttributesTreeList
            // 
            this.copyAttributesTreeList.Appearance.FocusedCell.BackColor = System.Drawing.SystemColors.GradientActiveCaption;
            this.copyAttributesTreeList.Appearance.FocusedCell.Options.UseBackColor = true;
            this.copyAttributesTreeList.Appearance.OddRow.BackColor = System.Drawing.Color.WhiteSmoke;
            this.copyAttributesTreeList.Appearance.OddRow.Options.UseBackColor = true;
            DevExpress.XtraTreeList.Columns.TreeListColumn copyFieldsNameColumn = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.copyAttributesTreeList.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            copyFieldsNameColumn});
            copyFieldsNameColumn.Caption = "treeListColumn1";
            copyFieldsNameColumn.FieldName = "treeListColumn1";
            copyFieldsNameColumn.Name = "copyFieldsNameColumn";
            copyFieldsNameColumn.OptionsColumn.AllowEdit = false;
            copyFieldsNameColumn.OptionsColumn.ReadOnly = true;
            copyFieldsNameColumn.ShowButtonMode = DevExpress.XtraTreeList.ShowButtonModeEnum.ShowAlways;
            copyFieldsNameColumn.Visible = true;
            copyFieldsNameColumn.VisibleIndex = 0;
            this.copyAttributesTreeList.Cursor = System.Windows.Forms.Cursors.Default;
            this.copyAttributesTreeList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.copyAttributesTreeList.Location = new System.Drawing.Point(0, 0);
            this.copyAttributesTreeList.Name = "copyAttributesTreeList";
            this.copyAttributesTreeList.OptionsMenu.EnableNodeMenu = false;
            this.copyAttributesTreeList.OptionsCustomization.AllowColumnMoving = false;
            this.copyAttributesTreeList.OptionsMenu.EnableColumnMenu = false;
            this.copyAttributesTreeList.OptionsMenu.EnableFooterMenu = false;
            this.copyAttributesTreeList.OptionsMenu.ShowAutoFilterRowItem = false;
            this.copyAttributesTreeList.OptionsView.EnableAppearanceOddRow = true;
            this.copyAttributesTreeList.OptionsView.ShowFilterPanelMode = DevExpress.XtraTreeList.ShowFilterPanelMode.Never;
            this.copyAttributesTreeList.OptionsView.ShowFirstLines = true;
            this.copyAttributesTreeList.OptionsView.ShowRoot = false;
            this.copyAttributesTreeList.OptionsView.ShowVertLines = true;
            this.copyAttributesTreeList.OptionsBehavior.AllowExpandOnDblClick = true;
            this.copyAttributesTreeList.RowHeight = 17;
            this.copyAttributesTreeList.Size = new System.Drawing.Size(191, 455);
            this.copyAttributesTreeList.TabIndex = 1;
            this.copyAttributesTreeList.ViewStyle = DevExpress.XtraTreeList.TreeListViewStyle.TreeList;
            this.copyAttributesTreeList.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.CopyAttributesTreeList_MouseDoubleClick);
            // 
            // fieldsNameColumn
            // 
            this.fieldsNameColumn.Caption = "treeListColumn1";
            this.fieldsNameColumn.FieldName = "treeListColumn1";
            this.fieldsNameColumn.Name = "fieldsNameColumn";
            this.fieldsNameColumn.OptionsColumn.AllowEdit = false;
            this.fieldsNameColumn.OptionsColumn.ReadOnly = true;
            this.fieldsNameColumn.ShowButtonMode = DevExpress.XtraTreeList.ShowButtonModeEnum.ShowAlways;
            this.fieldsNameColumn.Visible = true;
            this.fieldsNameColumn.VisibleIndex = 0;
            // 
            // hideContainerLeft
            // 
            this.hideContainerLeft.BackColor = System.Drawing.SystemColors.Control;
            this.hideContainerLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.hideContainerLeft.Location = new System.Drawing.Point(0, 0);
            this.hideContainerLeft.Name = "hideContainerLeft";
            this.hideContainerLeft.Size = new System.Drawing.Size(19, 531);
            // 
            // DataDrivenDesignerForm
            // 
            this.AcceptButton = this.acceptButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(774, 531);
            this.Controls.Add(this.fillPanel);
            this.Controls.Add(this.bottomPanel);
            this.Controls.Add(this.panelContainer1);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
            this.Name = "DataDrivenDesignerForm";
            this.Text = "Form Designer";
            this.bottomPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.sidePanelDockManager)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager)).EndInit();
            this.panelContainer1.ResumeLayout(false);
            this.formsExplorerDockPanel.ResumeLayout(false);
            this.formsTreelistDockPanelContainer.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.formsTreeList)).EndInit();
            this.hiddenFieldsDockPanel.ResumeLayout(false);
            this.copyFieldsDockPanel.ResumeLayout(false);
            this.hiddenFieldsDockPanel_Container.ResumeLayout(false);
            this.copyFieldsDockPanel_Container.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.hiddenAttributesTreeList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.copyAttributesTreeList)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Panel fillPanel;
        private System.Windows.Forms.Panel bottomPanel;
        private System.Windows.Forms.Button acceptButton;
        private System.Windows.Forms.Button revertButton;
        private System.Windows.Forms.Button previewButton;
        private System.Windows.Forms.Button saveDraftButton;
        private System.Windows.Forms.Button cancelButton;
        private DevExpress.XtraBars.Docking.DockManager sidePanelDockManager;
        private DevExpress.XtraBars.Docking.DockPanel formsExplorerDockPanel;
        private DevExpress.XtraBars.Docking.ControlContainer formsTreelistDockPanelContainer;
        private DevExpress.XtraTreeList.TreeList formsTreeList;
        private DevExpress.XtraBars.Docking.AutoHideContainer hideContainerLeft;
        private DevExpress.XtraTreeList.Columns.TreeListColumn nameColumn;
        private DevExpress.XtraBars.Docking.DockPanel hiddenFieldsDockPanel;
        private DevExpress.XtraBars.Docking.DockPanel copyFieldsDockPanel;
        private DevExpress.XtraBars.Docking.ControlContainer hiddenFieldsDockPanel_Container;
        private DevExpress.XtraBars.Docking.ControlContainer copyFieldsDockPanel_Container;
        private DevExpress.XtraTreeList.TreeList hiddenAttributesTreeList;
        private DevExpress.XtraTreeList.TreeList copyAttributesTreeList;
        private DevExpress.XtraTreeList.Columns.TreeListColumn fieldsNameColumn;
        private DevExpress.XtraBars.Docking.DockPanel panelContainer1;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarManager barManager;
        private DevExpress.XtraBars.Bar menuBar;
        private DevExpress.XtraBars.BarButtonItem addNewFormButton;
        private DevExpress.XtraBars.BarButtonItem removeFormButton;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        private DevExpress.XtraBars.BarButtonItem setupFolderProfilesButton;
        private DevExpress.XtraBars.BarButtonItem showDraftsButton;
        private DevExpress.XtraBars.BarButtonItem publishToXmlButton;
    }
}

namespace IxmeVex.Accounting.Ireland.Client.Views
{
    partial class SecurityTemplateView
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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SecurityTemplateView));
            this.securityTemplatesRibbonPage = new DevExpress.XtraBars.Ribbon.RibbonPage();
            this.securityTemplatesRibbonPageGroup = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.createSecurityTemplateButton = new DevExpress.XtraBars.BarButtonItem();
            this.modifySecurityTemplateButton = new DevExpress.XtraBars.BarButtonItem();
            this.deleteSecurityTemplateButton = new DevExpress.XtraBars.BarButtonItem();
            this.securityTemplatesGridControl = new DevExpress.XtraGrid.GridControl();
            this.securityTemplatesGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colDescription = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colType = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colRemovable = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colHasPermissions = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colLastAmended = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colAmendedBy = new DevExpress.XtraGrid.Columns.GridColumn();
            this.securityTemplatePopupMenu = new DevExpress.XtraBars.PopupMenu(this.components);
            this.viewTemplateSubItem = new DevExpress.XtraBars.BarButtonItem();
            this.viewPermissionsSubItem = new DevExpress.XtraBars.BarButtonItem();
            this.createTemplateSubItem = new DevExpress.XtraBars.BarButtonItem();
            this.createPermissionsSubItem = new DevExpress.XtraBars.BarButtonItem();
            this.modifyTemplateSubItem = new DevExpress.XtraBars.BarButtonItem();
            this.modifyPermissionsSubItem = new DevExpress.XtraBars.BarButtonItem();
            this.deleteTemplateSubItem = new DevExpress.XtraBars.BarButtonItem();
            this.cloneTemplateSubItem = new DevExpress.XtraBars.BarButtonItem();
            this.securityTemplatesOptionsPanel = new DevExpress.XtraEditors.PanelControl();
            this.alignEntityClientsPermissionsCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.matterSecurityTemplateLookUpEdit = new DevExpress.XtraEditors.LookUpEdit();
            this.matterSecurityTemplateBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.protectedUserGroupTextEdit = new DevExpress.XtraEditors.TextEdit();
            this.selectGroupButton = new DevExpress.XtraEditors.SimpleButton();
            this.cancelOptionsButton = new DevExpress.XtraEditors.SimpleButton();
            this.saveOptionsButton = new DevExpress.XtraEditors.SimpleButton();
            this.matterSecurityTemplateLabel = new DevExpress.XtraEditors.LabelControl();
            this.clientSecurityTemplateLabel = new DevExpress.XtraEditors.LabelControl();
            this.protectedUserGroupLabel = new DevExpress.XtraEditors.LabelControl();
            this.securityTemplateModeComboBox = new DevExpress.XtraEditors.ComboBoxEdit();
            this.securityTemplateModeLabel = new DevExpress.XtraEditors.LabelControl();
            this.clientSecurityTemplateLookUpEdit = new DevExpress.XtraEditors.LookUpEdit();
            this.clientSecurityTemplateBindingSource = new System.Windows.Forms.BindingSource(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.itemBindingSource)).BeginInit();
            this.dataGridViewPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.contextualRibbonControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.selectionBindingSource)).BeginInit();
            this.entityListPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl1)).BeginInit();
            this.xtraTabControl1.SuspendLayout();
            this.searchTabPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.securityTemplatesGridControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.securityTemplatesGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.securityTemplatePopupMenu)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.securityTemplatesOptionsPanel)).BeginInit();
            this.securityTemplatesOptionsPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.alignEntityClientsPermissionsCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.matterSecurityTemplateLookUpEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.matterSecurityTemplateBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.protectedUserGroupTextEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.securityTemplateModeComboBox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.clientSecurityTemplateLookUpEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.clientSecurityTemplateBindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // itemBindingSource
            // 
            this.itemBindingSource.DataSource = typeof(System.Collections.Generic.IList<LANBEREX.WebService.ServiceContracts.Infrastructure.DataTypes.SecurityTemplateACLAggregate>);
            // 
            // dataGridViewPanel
            // 
            this.dataGridViewPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
            this.dataGridViewPanel.Controls.Add(this.securityTemplatesGridControl);
            this.dataGridViewPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridViewPanel.Location = new System.Drawing.Point(0, 90);
            this.dataGridViewPanel.Size = new System.Drawing.Size(889, 360);
            // 
            // contextualRibbonControl
            // 
            // 
            // contextualRibbonControl.ExpandCollapseItem
            // 
            this.contextualRibbonControl.ExpandCollapseItem.Id = 0;
            this.contextualRibbonControl.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.createSecurityTemplateButton,
            this.deleteSecurityTemplateButton,
            this.modifySecurityTemplateButton,
            this.viewTemplateSubItem,
            this.viewPermissionsSubItem,
            this.createTemplateSubItem,
            this.createPermissionsSubItem,
            this.modifyTemplateSubItem,
            this.modifyPermissionsSubItem,
            this.deleteTemplateSubItem,
            this.cloneTemplateSubItem});
            this.contextualRibbonControl.MaxItemId = 1;
            this.contextualRibbonControl.Pages.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPage[] {
            this.securityTemplatesRibbonPage});
            // 
            // contextualRibbonControl.SearchEditItem
            // 
            this.contextualRibbonControl.SearchEditItem.AccessibleName = "Search Item";
            this.contextualRibbonControl.SearchEditItem.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
            this.contextualRibbonControl.SearchEditItem.EditWidth = 150;
            this.contextualRibbonControl.SearchEditItem.Id = -5000;
            this.contextualRibbonControl.SearchEditItem.ImageOptions.AllowGlyphSkinning = DevExpress.Utils.DefaultBoolean.True;
            this.contextualRibbonControl.Size = new System.Drawing.Size(891, 100);
            // 
            // buttonPanel
            // 
            this.buttonPanel.Location = new System.Drawing.Point(3, 561);
            this.buttonPanel.Size = new System.Drawing.Size(891, 26);
            // 
            // entityListPanel
            // 
            this.entityListPanel.Location = new System.Drawing.Point(3, 103);
            this.entityListPanel.Size = new System.Drawing.Size(891, 458);
            // 
            // xtraTabControl1
            // 
            this.xtraTabControl1.SelectedTabPage = this.searchTabPage;
            this.xtraTabControl1.Size = new System.Drawing.Size(891, 452);
            // 
            // searchTabPage
            // 
            this.searchTabPage.Controls.Add(this.securityTemplatesOptionsPanel);
            this.searchTabPage.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("searchTabPage.ImageOptions.Image")));
            this.searchTabPage.Size = new System.Drawing.Size(889, 450);
            this.searchTabPage.Text = "Search Result (0)";
            this.searchTabPage.Controls.SetChildIndex(this.securityTemplatesOptionsPanel, 0);
            this.searchTabPage.Controls.SetChildIndex(this.dataGridViewPanel, 0);
            // 
            // selectedTabPage
            // 
            this.selectedTabPage.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("selectedTabPage.ImageOptions.Image")));
            this.selectedTabPage.Size = new System.Drawing.Size(719, 258);
            // 
            // securityTemplatesRibbonPage
            // 
            this.securityTemplatesRibbonPage.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] {
            this.securityTemplatesRibbonPageGroup});
            this.securityTemplatesRibbonPage.Name = "securityTemplatesRibbonPage";
            this.securityTemplatesRibbonPage.Text = "Security Templates";
            // 
            // securityTemplatesRibbonPageGroup
            // 
            this.securityTemplatesRibbonPageGroup.CaptionButtonVisible = DevExpress.Utils.DefaultBoolean.False;
            this.securityTemplatesRibbonPageGroup.ItemLinks.Add(this.createSecurityTemplateButton);
            this.securityTemplatesRibbonPageGroup.ItemLinks.Add(this.modifySecurityTemplateButton);
            this.securityTemplatesRibbonPageGroup.Name = "securityTemplatesRibbonPageGroup";
            this.securityTemplatesRibbonPageGroup.Text = "Security Templates";
            // 
            // createSecurityTemplateButton
            // 
            this.createSecurityTemplateButton.Caption = "Create Template";
            this.createSecurityTemplateButton.Id = 12;
            this.createSecurityTemplateButton.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("createSecurityTemplateButton.ImageOptions.Image")));
            this.createSecurityTemplateButton.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("createSecurityTemplateButton.ImageOptions.LargeImage")));
            this.createSecurityTemplateButton.Name = "createSecurityTemplateButton";
            this.createSecurityTemplateButton.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
            this.createSecurityTemplateButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.createTemplateButton_ItemClick);
            // 
            // modifySecurityTemplateButton
            // 
            this.modifySecurityTemplateButton.Caption = "Modify Template";
            this.modifySecurityTemplateButton.Id = 14;
            this.modifySecurityTemplateButton.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("modifySecurityTemplateButton.ImageOptions.Image")));
            this.modifySecurityTemplateButton.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("modifySecurityTemplateButton.ImageOptions.LargeImage")));
            this.modifySecurityTemplateButton.Name = "modifySecurityTemplateButton";
            this.modifySecurityTemplateButton.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
            this.modifySecurityTemplateButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.modifySecurityTemplateButton_ItemClick);
            // 
            // deleteSecurityTemplateButton
            // 
            this.deleteSecurityTemplateButton.Caption = "Delete Template";
            this.deleteSecurityTemplateButton.Id = 13;
            this.deleteSecurityTemplateButton.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("deleteSecurityTemplateButton.ImageOptions.Image")));
            this.deleteSecurityTemplateButton.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("deleteSecurityTemplateButton.ImageOptions.LargeImage")));
            this.deleteSecurityTemplateButton.Name = "deleteSecurityTemplateButton";
            this.deleteSecurityTemplateButton.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
            this.deleteSecurityTemplateButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.deleteSecurityTemplateButton_ItemClick);
            // 
            // securityTemplatesGridControl
            // 
            this.securityTemplatesGridControl.DataSource = this.itemBindingSource;
            this.securityTemplatesGridControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.securityTemplatesGridControl.Location = new System.Drawing.Point(0, 0);
            this.securityTemplatesGridControl.MainView = this.securityTemplatesGridView;
            this.securityTemplatesGridControl.Name = "securityTemplatesGridControl";
            this.securityTemplatesGridControl.ShowOnlyPredefinedDetails = true;
            this.securityTemplatesGridControl.Size = new System.Drawing.Size(889, 360);
            this.securityTemplatesGridControl.TabIndex = 0;
            this.securityTemplatesGridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.securityTemplatesGridView});
            // 
            // securityTemplatesGridView
            // 
            this.securityTemplatesGridView.Appearance.EvenRow.BackColor = System.Drawing.Color.WhiteSmoke;
            this.securityTemplatesGridView.Appearance.EvenRow.Options.UseBackColor = true;
            this.securityTemplatesGridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colName,
            this.colDescription,
            this.colType,
            this.colRemovable,
            this.colHasPermissions,
            this.colLastAmended,
            this.colAmendedBy});
            this.securityTemplatesGridView.GridControl = this.securityTemplatesGridControl;
            this.securityTemplatesGridView.Name = "securityTemplatesGridView";
            this.securityTemplatesGridView.OptionsBehavior.EditorShowMode = DevExpress.Utils.EditorShowMode.Click;
            this.securityTemplatesGridView.OptionsView.EnableAppearanceEvenRow = true;
            this.securityTemplatesGridView.OptionsView.ShowGroupPanel = false;
            this.securityTemplatesGridView.PopupMenuShowing += new DevExpress.XtraGrid.Views.Grid.PopupMenuShowingEventHandler(this.securityTemplatesGridView_PopupMenuShowing);
            // 
            // colName
            // 
            this.colName.Caption = "Name";
            this.colName.FieldName = "SecurityTemplateACL.SecurityTemplateName";
            this.colName.Name = "colName";
            this.colName.OptionsColumn.ReadOnly = true;
            this.colName.OptionsColumn.TabStop = false;
            this.colName.Visible = true;
            this.colName.VisibleIndex = 0;
            this.colName.Width = 80;
            // 
            // colDescription
            // 
            this.colDescription.Caption = "Description";
            this.colDescription.FieldName = "SecurityTemplateACL.Description";
            this.colDescription.Name = "colDescription";
            this.colDescription.OptionsColumn.ReadOnly = true;
            this.colDescription.OptionsColumn.TabStop = false;
            this.colDescription.Visible = true;
            this.colDescription.VisibleIndex = 1;
            this.colDescription.Width = 250;
            // 
            // colType
            // 
            this.colType.Caption = "Type";
            this.colType.FieldName = "SecurityTemplateACL.Type";
            this.colType.Name = "colType";
            this.colType.OptionsColumn.ReadOnly = true;
            this.colType.OptionsColumn.TabStop = false;
            this.colType.Visible = true;
            this.colType.VisibleIndex = 2;
            this.colType.Width = 50;
            // 
            // colRemovable
            // 
            this.colRemovable.Caption = "Removable";
            this.colRemovable.FieldName = "SecurityTemplateACL.Removable";
            this.colRemovable.Name = "colRemovable";
            this.colRemovable.OptionsColumn.ReadOnly = true;
            this.colRemovable.OptionsColumn.TabStop = false;
            this.colRemovable.Visible = true;
            this.colRemovable.VisibleIndex = 3;
            this.colRemovable.Width = 30;
            // 
            // colHasPermissions
            // 
            this.colHasPermissions.Caption = "Permissions";
            this.colHasPermissions.FieldName = "HasPermissions";
            this.colHasPermissions.Name = "colHasPermissions";
            this.colHasPermissions.OptionsColumn.ReadOnly = true;
            this.colHasPermissions.OptionsColumn.TabStop = false;
            this.colHasPermissions.Visible = true;
            this.colHasPermissions.VisibleIndex = 4;
            this.colHasPermissions.Width = 30;
            // 
            // colLastAmended
            // 
            this.colLastAmended.Caption = "Last Amended";
            this.colLastAmended.DisplayFormat.FormatString = "d";
            this.colLastAmended.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.colLastAmended.FieldName = "SecurityTemplateACL.LastUpdatedOn";
            this.colLastAmended.Name = "colLastAmended";
            this.colLastAmended.OptionsColumn.ReadOnly = true;
            this.colLastAmended.OptionsColumn.TabStop = false;
            this.colLastAmended.Visible = true;
            this.colLastAmended.VisibleIndex = 6;
            this.colLastAmended.Width = 78;
            // 
            // colAmendedBy
            // 
            this.colAmendedBy.Caption = "Amended By";
            this.colAmendedBy.FieldName = "SecurityTemplateACL.LastUpdatedBy";
            this.colAmendedBy.Name = "colAmendedBy";
            this.colAmendedBy.OptionsColumn.ReadOnly = true;
            this.colAmendedBy.OptionsColumn.TabStop = false;
            this.colAmendedBy.Visible = true;
            this.colAmendedBy.VisibleIndex = 5;
            this.colAmendedBy.Width = 50;
            // 
            // securityTemplatePopupMenu
            // 
            this.securityTemplatePopupMenu.ItemLinks.Add(this.viewTemplateSubItem);
            this.securityTemplatePopupMenu.ItemLinks.Add(this.viewPermissionsSubItem);
            this.securityTemplatePopupMenu.ItemLinks.Add(this.createTemplateSubItem);
            this.securityTemplatePopupMenu.ItemLinks.Add(this.createPermissionsSubItem);
            this.securityTemplatePopupMenu.ItemLinks.Add(this.modifyTemplateSubItem);
            this.securityTemplatePopupMenu.ItemLinks.Add(this.modifyPermissionsSubItem);
            this.securityTemplatePopupMenu.ItemLinks.Add(this.deleteTemplateSubItem);
            this.securityTemplatePopupMenu.ItemLinks.Add(this.cloneTemplateSubItem);
            this.securityTemplatePopupMenu.Name = "securityTemplatePopupMenu";
            this.securityTemplatePopupMenu.Ribbon = this.contextualRibbonControl;
            // 
            // viewTemplateSubItem
            // 
            this.viewTemplateSubItem.Caption = "View Template...";
            this.viewTemplateSubItem.Id = 0;
            this.viewTemplateSubItem.Name = "viewTemplateSubItem";
            this.viewTemplateSubItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.viewTemplateSubItem_ItemClick);
            // 
            // viewPermissionsSubItem
            // 
            this.viewPermissionsSubItem.Caption = "View Permissions...";
            this.viewPermissionsSubItem.Id = 1;
            this.viewPermissionsSubItem.Name = "viewPermissionsSubItem";
            this.viewPermissionsSubItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.viewPermissionsSubItem_ItemClick);
            // 
            // createTemplateSubItem
            // 
            this.createTemplateSubItem.Caption = "Create Template...";
            this.createTemplateSubItem.Id = 2;
            this.createTemplateSubItem.Name = "createTemplateSubItem";
            this.createTemplateSubItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.createTemplateSubItem_ItemClick);
            // 
            // createPermissionsSubItem
            // 
            this.createPermissionsSubItem.Caption = "Create Permissions...";
            this.createPermissionsSubItem.Id = 3;
            this.createPermissionsSubItem.Name = "createPermissionsSubItem";
            this.createPermissionsSubItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.createPermissionsSubItem_ItemClick);
            // 
            // modifyTemplateSubItem
            // 
            this.modifyTemplateSubItem.Caption = "Modify Template...";
            this.modifyTemplateSubItem.Id = 4;
            this.modifyTemplateSubItem.Name = "modifyTemplateSubItem";
            this.modifyTemplateSubItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.modifyTemplateSubItem_ItemClick);
            // 
            // modifyPermissionsSubItem
            // 
            this.modifyPermissionsSubItem.Caption = "Modify Permissions...";
            this.modifyPermissionsSubItem.Id = 5;
            this.modifyPermissionsSubItem.Name = "modifyPermissionsSubItem";
            this.modifyPermissionsSubItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.modifyPermissionsSubItem_ItemClick);
            // 
            // deleteTemplateSubItem
            // 
            this.deleteTemplateSubItem.Caption = "Delete Template...";
            this.deleteTemplateSubItem.Id = 6;
            this.deleteTemplateSubItem.Name = "deleteTemplateSubItem";
            this.deleteTemplateSubItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.deleteTemplateSubItem_ItemClick);
            // 
            // cloneTemplateSubItem
            // 
            this.cloneTemplateSubItem.Caption = "Clone Security Template...";
            this.cloneTemplateSubItem.Id = 8;
            this.cloneTemplateSubItem.Name = "cloneTemplateSubItem";
            // 
            // securityTemplatesOptionsPanel
            // 
            this.securityTemplatesOptionsPanel.Controls.Add(this.alignEntityClientsPermissionsCheckEdit);
            this.securityTemplatesOptionsPanel.Controls.Add(this.matterSecurityTemplateLookUpEdit);
            this.securityTemplatesOptionsPanel.Controls.Add(this.protectedUserGroupTextEdit);
            this.securityTemplatesOptionsPanel.Controls.Add(this.selectGroupButton);
            this.securityTemplatesOptionsPanel.Controls.Add(this.cancelOptionsButton);
            this.securityTemplatesOptionsPanel.Controls.Add(this.saveOptionsButton);
            this.securityTemplatesOptionsPanel.Controls.Add(this.matterSecurityTemplateLabel);
            this.securityTemplatesOptionsPanel.Controls.Add(this.clientSecurityTemplateLabel);
            this.securityTemplatesOptionsPanel.Controls.Add(this.protectedUserGroupLabel);
            this.securityTemplatesOptionsPanel.Controls.Add(this.securityTemplateModeComboBox);
            this.securityTemplatesOptionsPanel.Controls.Add(this.securityTemplateModeLabel);
            this.securityTemplatesOptionsPanel.Controls.Add(this.clientSecurityTemplateLookUpEdit);
            this.securityTemplatesOptionsPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.securityTemplatesOptionsPanel.Location = new System.Drawing.Point(0, 0);
            this.securityTemplatesOptionsPanel.Name = "securityTemplatesOptionsPanel";
            this.securityTemplatesOptionsPanel.Size = new System.Drawing.Size(889, 90);
            this.securityTemplatesOptionsPanel.TabIndex = 0;
            // 
            // alignEntityClientsPermissionsCheckEdit
            // 
            this.alignEntityClientsPermissionsCheckEdit.Location = new System.Drawing.Point(6, 36);
            this.alignEntityClientsPermissionsCheckEdit.MenuManager = this.contextualRibbonControl;
            this.alignEntityClientsPermissionsCheckEdit.Name = "alignEntityClientsPermissionsCheckEdit";
            this.alignEntityClientsPermissionsCheckEdit.Properties.Caption = "Align Entity && Clients Permissions:";
            this.alignEntityClientsPermissionsCheckEdit.Properties.GlyphAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.alignEntityClientsPermissionsCheckEdit.Size = new System.Drawing.Size(185, 20);
            this.alignEntityClientsPermissionsCheckEdit.TabIndex = 10;
            // 
            // matterSecurityTemplateLookUpEdit
            // 
            this.ValidationProvider.SetIconAlignment(this.matterSecurityTemplateLookUpEdit, System.Windows.Forms.ErrorIconAlignment.MiddleRight);
            this.ErrorProvider.SetIconAlignment(this.matterSecurityTemplateLookUpEdit, System.Windows.Forms.ErrorIconAlignment.MiddleRight);
            this.matterSecurityTemplateLookUpEdit.Location = new System.Drawing.Point(462, 64);
            this.matterSecurityTemplateLookUpEdit.Name = "matterSecurityTemplateLookUpEdit";
            this.matterSecurityTemplateLookUpEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.matterSecurityTemplateLookUpEdit.Properties.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("SecurityTemplateName", "Name", 33, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near, DevExpress.Data.ColumnSortOrder.Ascending, DevExpress.Utils.DefaultBoolean.Default)});
            this.matterSecurityTemplateLookUpEdit.Properties.DataSource = this.matterSecurityTemplateBindingSource;
            this.matterSecurityTemplateLookUpEdit.Properties.DisplayMember = "SecurityTemplateName";
            this.matterSecurityTemplateLookUpEdit.Properties.NullText = "[Select the Default Matter Security Template]";
            this.matterSecurityTemplateLookUpEdit.Size = new System.Drawing.Size(255, 20);
            this.matterSecurityTemplateLookUpEdit.TabIndex = 7;
            this.matterSecurityTemplateLookUpEdit.EditValueChanged += new System.EventHandler(this.matterSecurityTemplateLookUpEdit_EditValueChanged);
            // 
            // matterSecurityTemplateBindingSource
            // 
            this.matterSecurityTemplateBindingSource.DataSource = typeof(LANBEREX.WebService.ServiceContracts.Infrastructure.DataTypes.SecurityTemplateACLAggregate);
            // 
            // protectedUserGroupTextEdit
            // 
            this.ErrorProvider.SetIconAlignment(this.protectedUserGroupTextEdit, System.Windows.Forms.ErrorIconAlignment.MiddleRight);
            this.ValidationProvider.SetIconAlignment(this.protectedUserGroupTextEdit, System.Windows.Forms.ErrorIconAlignment.MiddleRight);
            this.protectedUserGroupTextEdit.Location = new System.Drawing.Point(462, 7);
            this.protectedUserGroupTextEdit.MenuManager = this.contextualRibbonControl;
            this.protectedUserGroupTextEdit.Name = "protectedUserGroupTextEdit";
            this.protectedUserGroupTextEdit.Properties.ReadOnly = true;
            this.protectedUserGroupTextEdit.Properties.EditValueChanged += new System.EventHandler(this.protectedUserGroupTextEdit_Properties_EditValueChanged);
            this.protectedUserGroupTextEdit.Size = new System.Drawing.Size(236, 20);
            this.protectedUserGroupTextEdit.TabIndex = 2;
            // 
            // selectGroupButton
            // 
            this.selectGroupButton.Location = new System.Drawing.Point(697, 7);
            this.selectGroupButton.Name = "selectGroupButton";
            this.selectGroupButton.Size = new System.Drawing.Size(20, 20);
            this.selectGroupButton.TabIndex = 3;
            this.selectGroupButton.Text = "...";
            this.selectGroupButton.Click += new System.EventHandler(this.selectGroupButton_Click);
            // 
            // cancelOptionsButton
            // 
            this.cancelOptionsButton.Location = new System.Drawing.Point(809, 62);
            this.cancelOptionsButton.Name = "cancelOptionsButton";
            this.cancelOptionsButton.Size = new System.Drawing.Size(75, 23);
            this.cancelOptionsButton.TabIndex = 9;
            this.cancelOptionsButton.Text = "Cancel";
            this.cancelOptionsButton.Click += new System.EventHandler(this.CancelOptionsButton_Click);
            // 
            // saveOptionsButton
            // 
            this.saveOptionsButton.Location = new System.Drawing.Point(730, 62);
            this.saveOptionsButton.Name = "saveOptionsButton";
            this.saveOptionsButton.Size = new System.Drawing.Size(75, 23);
            this.saveOptionsButton.TabIndex = 8;
            this.saveOptionsButton.Text = "Save";
            this.saveOptionsButton.Click += new System.EventHandler(this.SaveOptionsButton_Click);
            // 
            // matterSecurityTemplateLabel
            // 
            this.matterSecurityTemplateLabel.Location = new System.Drawing.Point(293, 67);
            this.matterSecurityTemplateLabel.Name = "matterSecurityTemplateLabel";
            this.matterSecurityTemplateLabel.Size = new System.Drawing.Size(163, 13);
            this.matterSecurityTemplateLabel.TabIndex = 6;
            this.matterSecurityTemplateLabel.Text = "Default Matter Security Template:";
            // 
            // clientSecurityTemplateLabel
            // 
            this.clientSecurityTemplateLabel.Location = new System.Drawing.Point(298, 39);
            this.clientSecurityTemplateLabel.Name = "clientSecurityTemplateLabel";
            this.clientSecurityTemplateLabel.Size = new System.Drawing.Size(158, 13);
            this.clientSecurityTemplateLabel.TabIndex = 4;
            this.clientSecurityTemplateLabel.Text = "Default Client Security Template:";
            // 
            // protectedUserGroupLabel
            // 
            this.protectedUserGroupLabel.Location = new System.Drawing.Point(348, 11);
            this.protectedUserGroupLabel.Name = "protectedUserGroupLabel";
            this.protectedUserGroupLabel.Size = new System.Drawing.Size(108, 13);
            this.protectedUserGroupLabel.TabIndex = 2;
            this.protectedUserGroupLabel.Text = "Protected User Group:";
            // 
            // securityTemplateModeComboBox
            // 
            this.ValidationProvider.SetIconAlignment(this.securityTemplateModeComboBox, System.Windows.Forms.ErrorIconAlignment.MiddleRight);
            this.ErrorProvider.SetIconAlignment(this.securityTemplateModeComboBox, System.Windows.Forms.ErrorIconAlignment.MiddleRight);
            this.securityTemplateModeComboBox.Location = new System.Drawing.Point(174, 7);
            this.securityTemplateModeComboBox.MenuManager = this.contextualRibbonControl;
            this.securityTemplateModeComboBox.Name = "securityTemplateModeComboBox";
            this.securityTemplateModeComboBox.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.securityTemplateModeComboBox.Properties.DropDownRows = 2;
            this.securityTemplateModeComboBox.Properties.Items.AddRange(new object[] {
            "Open",
            "Closed"});
            this.securityTemplateModeComboBox.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.securityTemplateModeComboBox.Properties.SelectedValueChanged += new System.EventHandler(this.securityTemplateModeComboBox_Properties_SelectedValueChanged);
            this.securityTemplateModeComboBox.Size = new System.Drawing.Size(106, 20);
            this.securityTemplateModeComboBox.TabIndex = 1;
            // 
            // securityTemplateModeLabel
            // 
            this.securityTemplateModeLabel.Location = new System.Drawing.Point(52, 10);
            this.securityTemplateModeLabel.Name = "securityTemplateModeLabel";
            this.securityTemplateModeLabel.Size = new System.Drawing.Size(122, 13);
            this.securityTemplateModeLabel.TabIndex = 0;
            this.securityTemplateModeLabel.Text = "Security Template Mode: ";
            // 
            // clientSecurityTemplateLookUpEdit
            // 
            this.ValidationProvider.SetIconAlignment(this.clientSecurityTemplateLookUpEdit, System.Windows.Forms.ErrorIconAlignment.MiddleRight);
            this.ErrorProvider.SetIconAlignment(this.clientSecurityTemplateLookUpEdit, System.Windows.Forms.ErrorIconAlignment.MiddleRight);
            this.clientSecurityTemplateLookUpEdit.Location = new System.Drawing.Point(462, 36);
            this.clientSecurityTemplateLookUpEdit.Name = "clientSecurityTemplateLookUpEdit";
            this.clientSecurityTemplateLookUpEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.clientSecurityTemplateLookUpEdit.Properties.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("SecurityTemplateName", "Name", 69, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near, DevExpress.Data.ColumnSortOrder.Ascending, DevExpress.Utils.DefaultBoolean.Default)});
            this.clientSecurityTemplateLookUpEdit.Properties.DataSource = this.clientSecurityTemplateBindingSource;
            this.clientSecurityTemplateLookUpEdit.Properties.DisplayMember = "SecurityTemplateName";
            this.clientSecurityTemplateLookUpEdit.Properties.NullText = "[Select the Default Client Security Template]";
            this.clientSecurityTemplateLookUpEdit.Size = new System.Drawing.Size(255, 20);
            this.clientSecurityTemplateLookUpEdit.TabIndex = 5;
            this.clientSecurityTemplateLookUpEdit.EditValueChanged += new System.EventHandler(this.clientSecurityTemplateLookUpEdit_EditValueChanged);
            // 
            // clientSecurityTemplateBindingSource
            // 
            this.clientSecurityTemplateBindingSource.DataSource = typeof(LANBEREX.WebService.ServiceContracts.Infrastructure.DataTypes.SecurityTemplateACLAggregate);
            // 
            // SecurityTemplateView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.Name = "SecurityTemplateView";
            this.ResultSummaryVisible = false;
            this.ShowBottomButtons = true;
            this.Size = new System.Drawing.Size(897, 590);
            ((System.ComponentModel.ISupportInitialize)(this.itemBindingSource)).EndInit();
            this.dataGridViewPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.contextualRibbonControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.selectionBindingSource)).EndInit();
            this.entityListPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl1)).EndInit();
            this.xtraTabControl1.ResumeLayout(false);
            this.searchTabPage.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.securityTemplatesGridControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.securityTemplatesGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.securityTemplatePopupMenu)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.securityTemplatesOptionsPanel)).EndInit();
            this.securityTemplatesOptionsPanel.ResumeLayout(false);
            this.securityTemplatesOptionsPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.alignEntityClientsPermissionsCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.matterSecurityTemplateLookUpEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.matterSecurityTemplateBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.protectedUserGroupTextEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.securityTemplateModeComboBox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.clientSecurityTemplateLookUpEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.clientSecurityTemplateBindingSource)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private DevExpress.XtraBars.Ribbon.RibbonPage securityTemplatesRibbonPage;
        private DevExpress.XtraGrid.GridControl securityTemplatesGridControl;
        private DevExpress.XtraGrid.Views.Grid.GridView securityTemplatesGridView;
        private DevExpress.XtraGrid.Columns.GridColumn colName;
        private DevExpress.XtraGrid.Columns.GridColumn colType;
        private DevExpress.XtraGrid.Columns.GridColumn colDescription;
        private DevExpress.XtraGrid.Columns.GridColumn colLastAmended;
        private DevExpress.XtraGrid.Columns.GridColumn colRemovable;
        private DevExpress.XtraGrid.Columns.GridColumn colHasPermissions;
        private DevExpress.XtraGrid.Columns.GridColumn colAmendedBy;
        private DevExpress.XtraBars.BarButtonItem createSecurityTemplateButton;
        private DevExpress.XtraBars.BarButtonItem deleteSecurityTemplateButton;
        private DevExpress.XtraBars.BarButtonItem modifySecurityTemplateButton;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup securityTemplatesRibbonPageGroup;
        private DevExpress.XtraBars.PopupMenu securityTemplatePopupMenu;
        private DevExpress.XtraBars.BarButtonItem viewTemplateSubItem;
        private DevExpress.XtraBars.BarButtonItem viewPermissionsSubItem;
        private DevExpress.XtraBars.BarButtonItem createTemplateSubItem;
        private DevExpress.XtraBars.BarButtonItem createPermissionsSubItem;
        private DevExpress.XtraBars.BarButtonItem modifyTemplateSubItem;
        private DevExpress.XtraBars.BarButtonItem modifyPermissionsSubItem;
        private DevExpress.XtraBars.BarButtonItem deleteTemplateSubItem;
        private DevExpress.XtraBars.BarButtonItem cloneTemplateSubItem;
        private DevExpress.XtraEditors.PanelControl securityTemplatesOptionsPanel;
        private DevExpress.XtraEditors.LabelControl securityTemplateModeLabel;
        private DevExpress.XtraEditors.LabelControl matterSecurityTemplateLabel;
        private DevExpress.XtraEditors.LabelControl clientSecurityTemplateLabel;
        private DevExpress.XtraEditors.LabelControl protectedUserGroupLabel;
        private DevExpress.XtraEditors.ComboBoxEdit securityTemplateModeComboBox;
        private DevExpress.XtraEditors.SimpleButton cancelOptionsButton;
        private DevExpress.XtraEditors.SimpleButton saveOptionsButton;
        private DevExpress.XtraEditors.SimpleButton selectGroupButton;
        private DevExpress.XtraEditors.TextEdit protectedUserGroupTextEdit;
        private System.Windows.Forms.BindingSource clientSecurityTemplateBindingSource;
        private DevExpress.XtraEditors.LookUpEdit matterSecurityTemplateLookUpEdit;
        private System.Windows.Forms.BindingSource matterSecurityTemplateBindingSource;
        private DevExpress.XtraEditors.LookUpEdit clientSecurityTemplateLookUpEdit;
        private DevExpress.XtraEditors.CheckButton checkButton1;
        private DevExpress.XtraEditors.CheckEdit alignEntityClientsPermissionsCheckEdit;
    }
}

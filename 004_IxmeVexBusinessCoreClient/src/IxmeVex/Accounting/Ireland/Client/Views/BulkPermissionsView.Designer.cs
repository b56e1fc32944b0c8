namespace IxmeVex.Accounting.Ireland.Client.Views
{
#pragma warning disable
    partial class BulkPermissionsView
    {
        private System.ComponentModel.IContainer components;
        private DevExpress.XtraBars.Ribbon.RibbonPage bulkPermissionsRibbonPage;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BulkPermissionsView));
            this.bulkPermissionsRibbonPage = new DevExpress.XtraBars.Ribbon.RibbonPage();
            this.bulkPermissionsRibbonPageGroup = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.runReportButton = new DevExpress.XtraBars.BarButtonItem();
            this.allowUsersButton = new DevExpress.XtraBars.BarButtonItem();
            this.denyUsersButton = new DevExpress.XtraBars.BarButtonItem();
            this.applyPermissionsButton = new DevExpress.XtraBars.BarButtonItem();
            this.modifySecurityTemplateButton = new DevExpress.XtraBars.BarButtonItem();
            this.deleteSecurityTemplateButton = new DevExpress.XtraBars.BarButtonItem();
            this.bulkPermissionsEntitiesGridControl = new DevExpress.XtraGrid.GridControl();
            this.bulkPermissionsEntitiesGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colModelId = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colReference = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.bulkPermissionsUsersGridControl = new DevExpress.XtraGrid.GridControl();
            this.usersBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.bulkPermissionsUsersGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colUserName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colPermission = new DevExpress.XtraGrid.Columns.GridColumn();
            this.bulkPermissionsPopupMenu = new DevExpress.XtraBars.PopupMenu(this.components);
            this.viewBulkPermissionsSubItem = new DevExpress.XtraBars.BarButtonItem();
            this.bulkPermissionSplitterControl = new DevExpress.XtraEditors.SplitterControl();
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
            ((System.ComponentModel.ISupportInitialize)(this.bulkPermissionsEntitiesGridControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bulkPermissionsEntitiesGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bulkPermissionsUsersGridControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.usersBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bulkPermissionsUsersGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bulkPermissionsPopupMenu)).BeginInit();
            this.SuspendLayout();
            // 
            // itemBindingSource
            // 
            this.itemBindingSource.DataSource = typeof(System.Collections.Generic.IList<BulkPermissionsEntity>);
            // 
            // dataGridViewPanel
            // 
            this.dataGridViewPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left))));
            this.dataGridViewPanel.Controls.Add(this.bulkPermissionsEntitiesGridControl);
            this.dataGridViewPanel.Controls.Add(this.bulkPermissionSplitterControl);
            this.dataGridViewPanel.Controls.Add(this.bulkPermissionsUsersGridControl);
            this.dataGridViewPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridViewPanel.Size = new System.Drawing.Size(889, 450);
            // 
            // contextualRibbonControl
            // 
            this.contextualRibbonControl.ExpandCollapseItem.Id = 0;
            this.contextualRibbonControl.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.runReportButton,
            this.allowUsersButton,
            this.denyUsersButton,
            this.applyPermissionsButton,
            this.deleteSecurityTemplateButton,
            this.modifySecurityTemplateButton,
            this.viewBulkPermissionsSubItem});
            this.contextualRibbonControl.MaxItemId = 3;
            this.contextualRibbonControl.Pages.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPage[] {
            this.bulkPermissionsRibbonPage});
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
            this.searchTabPage.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("searchTabPage.ImageOptions.Image")));
            this.searchTabPage.Size = new System.Drawing.Size(889, 450);
            this.searchTabPage.Text = "Search Result (0)";
            // 
            // selectedTabPage
            // 
            this.selectedTabPage.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("selectedTabPage.ImageOptions.Image")));
            this.selectedTabPage.Size = new System.Drawing.Size(719, 284);
            // 
            // bulkPermissionsRibbonPage
            // 
            this.bulkPermissionsRibbonPage.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] {
            this.bulkPermissionsRibbonPageGroup});
            this.bulkPermissionsRibbonPage.Name = "bulkPermissionsRibbonPage";
            this.bulkPermissionsRibbonPage.Text = "Bulk Permissions";
            // 
            // bulkPermissionsRibbonPageGroup
            // 
            this.bulkPermissionsRibbonPageGroup.CaptionButtonVisible = DevExpress.Utils.DefaultBoolean.False;
            this.bulkPermissionsRibbonPageGroup.ItemLinks.Add(this.runReportButton);
            this.bulkPermissionsRibbonPageGroup.ItemLinks.Add(this.allowUsersButton);
            this.bulkPermissionsRibbonPageGroup.ItemLinks.Add(this.denyUsersButton);
            this.bulkPermissionsRibbonPageGroup.ItemLinks.Add(this.applyPermissionsButton);
            this.bulkPermissionsRibbonPageGroup.Name = "bulkPermissionsRibbonPageGroup";
            this.bulkPermissionsRibbonPageGroup.Text = "Bulk Permissions";
            // 
            // runReportButton
            // 
            this.runReportButton.Caption = "Select Entities";
            this.runReportButton.Id = 12;
            this.runReportButton.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("runReportButton.ImageOptions.Image")));
            this.runReportButton.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("runReportButton.ImageOptions.LargeImage")));
            this.runReportButton.Name = "runReportButton";
            this.runReportButton.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
            this.runReportButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.runReportButton_ItemClick);
            // 
            // allowUsersButton
            // 
            this.allowUsersButton.Caption = "Allow Users";
            this.allowUsersButton.Id = 12;
            this.allowUsersButton.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("allowUsersButton.ImageOptions.Image")));
            this.allowUsersButton.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("allowUsersButton.ImageOptions.LargeImage")));
            this.allowUsersButton.Name = "allowUsersButton";
            this.allowUsersButton.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
            this.allowUsersButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.allowUsersButton_ItemClick);
            // 
            // denyUsersButton
            // 
            this.denyUsersButton.Caption = "Deny\nUsers";
            this.denyUsersButton.Id = 12;
            this.denyUsersButton.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("denyUsersButton.ImageOptions.Image")));
            this.denyUsersButton.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("denyUsersButton.ImageOptions.LargeImage")));
            this.denyUsersButton.Name = "denyUsersButton";
            this.denyUsersButton.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
            this.denyUsersButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.denyUsersButton_ItemClick);
            // 
            // applyPermissionsButton
            // 
            this.applyPermissionsButton.Caption = "Apply Permissions";
            this.applyPermissionsButton.Enabled = false;
            this.applyPermissionsButton.Id = 12;
            this.applyPermissionsButton.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("applyPermissionsButton.ImageOptions.Image")));
            this.applyPermissionsButton.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("applyPermissionsButton.ImageOptions.LargeImage")));
            this.applyPermissionsButton.Name = "applyPermissionsButton";
            this.applyPermissionsButton.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
            this.applyPermissionsButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.applyPermissionsButton_ItemClick);
            // 
            // modifySecurityTemplateButton
            // 
            this.modifySecurityTemplateButton.Id = 2;
            this.modifySecurityTemplateButton.Name = "modifySecurityTemplateButton";
            // 
            // deleteSecurityTemplateButton
            // 
            this.deleteSecurityTemplateButton.Id = 1;
            this.deleteSecurityTemplateButton.Name = "deleteSecurityTemplateButton";
            // 
            // bulkPermissionsEntitiesGridControl
            // 
            this.bulkPermissionsEntitiesGridControl.DataSource = this.itemBindingSource;
            this.bulkPermissionsEntitiesGridControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.bulkPermissionsEntitiesGridControl.Location = new System.Drawing.Point(0, 0);
            this.bulkPermissionsEntitiesGridControl.MainView = this.bulkPermissionsEntitiesGridView;
            this.bulkPermissionsEntitiesGridControl.Name = "bulkPermissionsEntitiesGridControl";
            this.bulkPermissionsEntitiesGridControl.ShowOnlyPredefinedDetails = true;
            this.bulkPermissionsEntitiesGridControl.Size = new System.Drawing.Size(889, 212);
            this.bulkPermissionsEntitiesGridControl.TabIndex = 2;
            this.bulkPermissionsEntitiesGridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.bulkPermissionsEntitiesGridView});
            this.bulkPermissionsEntitiesGridControl.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.BulkPermissionsEntitiesGridControl_PreviewKeyDown);
            // 
            // bulkPermissionsEntitiesGridView
            // 
            this.bulkPermissionsEntitiesGridView.Appearance.EvenRow.BackColor = System.Drawing.Color.WhiteSmoke;
            this.bulkPermissionsEntitiesGridView.Appearance.EvenRow.Options.UseBackColor = true;
            this.bulkPermissionsEntitiesGridView.Appearance.ViewCaption.Options.UseTextOptions = true;
            this.bulkPermissionsEntitiesGridView.Appearance.ViewCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.bulkPermissionsEntitiesGridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colModelId,
            this.colReference,
            this.colName});
            this.bulkPermissionsEntitiesGridView.GridControl = this.bulkPermissionsEntitiesGridControl;
            this.bulkPermissionsEntitiesGridView.Name = "bulkPermissionsEntitiesGridView";
            this.bulkPermissionsEntitiesGridView.OptionsSelection.MultiSelect = true;
            this.bulkPermissionsEntitiesGridView.OptionsView.EnableAppearanceEvenRow = true;
            this.bulkPermissionsEntitiesGridView.OptionsView.ShowGroupPanel = false;
            this.bulkPermissionsEntitiesGridView.OptionsView.ShowViewCaption = true;
            this.bulkPermissionsEntitiesGridView.ViewCaption = "Entities";
            // 
            // colModelId
            // 
            this.colModelId.Caption = "Entity Type";
            this.colModelId.FieldName = "ModelId";
            this.colModelId.Name = "colModelId";
            this.colModelId.OptionsColumn.ReadOnly = true;
            this.colModelId.OptionsColumn.TabStop = false;
            this.colModelId.Visible = true;
            this.colModelId.VisibleIndex = 0;
            this.colModelId.Width = 80;
            // 
            // colReference
            // 
            this.colReference.Caption = "Reference";
            this.colReference.FieldName = "Reference";
            this.colReference.Name = "colReference";
            this.colReference.OptionsColumn.ReadOnly = true;
            this.colReference.OptionsColumn.TabStop = false;
            this.colReference.Visible = true;
            this.colReference.VisibleIndex = 1;
            this.colReference.Width = 250;
            // 
            // colName
            // 
            this.colName.Caption = "Name";
            this.colName.FieldName = "Name";
            this.colName.Name = "colName";
            this.colName.OptionsColumn.ReadOnly = true;
            this.colName.OptionsColumn.TabStop = false;
            this.colName.Visible = true;
            this.colName.VisibleIndex = 2;
            this.colName.Width = 50;
            // 
            // bulkPermissionsUsersGridControl
            // 
            this.bulkPermissionsUsersGridControl.DataSource = this.usersBindingSource;
            this.bulkPermissionsUsersGridControl.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.bulkPermissionsUsersGridControl.Location = new System.Drawing.Point(0, 222);
            this.bulkPermissionsUsersGridControl.MainView = this.bulkPermissionsUsersGridView;
            this.bulkPermissionsUsersGridControl.Name = "bulkPermissionsUsersGridControl";
            this.bulkPermissionsUsersGridControl.ShowOnlyPredefinedDetails = true;
            this.bulkPermissionsUsersGridControl.Size = new System.Drawing.Size(889, 228);
            this.bulkPermissionsUsersGridControl.TabIndex = 2;
            this.bulkPermissionsUsersGridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.bulkPermissionsUsersGridView});
            this.bulkPermissionsUsersGridControl.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.BulkPermissionsUsersGridControl_PreviewKeyDown);
            // 
            // usersBindingSource
            // 
            this.usersBindingSource.DataSource = typeof(LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities.UISecurityEntity);
            // 
            // bulkPermissionsUsersGridView
            // 
            this.bulkPermissionsUsersGridView.Appearance.EvenRow.BackColor = System.Drawing.Color.WhiteSmoke;
            this.bulkPermissionsUsersGridView.Appearance.EvenRow.Options.UseBackColor = true;
            this.bulkPermissionsUsersGridView.Appearance.ViewCaption.Options.UseTextOptions = true;
            this.bulkPermissionsUsersGridView.Appearance.ViewCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.bulkPermissionsUsersGridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colUserName,
            this.colPermission});
            this.bulkPermissionsUsersGridView.GridControl = this.bulkPermissionsUsersGridControl;
            this.bulkPermissionsUsersGridView.Name = "bulkPermissionsUsersGridView";
            this.bulkPermissionsUsersGridView.OptionsSelection.MultiSelect = true;
            this.bulkPermissionsUsersGridView.OptionsView.EnableAppearanceEvenRow = true;
            this.bulkPermissionsUsersGridView.OptionsView.ShowGroupPanel = false;
            this.bulkPermissionsUsersGridView.OptionsView.ShowViewCaption = true;
            this.bulkPermissionsUsersGridView.ViewCaption = "Users and Groups";
            // 
            // colUserName
            // 
            this.colUserName.Caption = "User Name";
            this.colUserName.FieldName = "Name";
            this.colUserName.Name = "colUserName";
            this.colUserName.Visible = true;
            this.colUserName.VisibleIndex = 0;
            // 
            // colPermission
            // 
            this.colPermission.Caption = "Permission";
            this.colPermission.FieldName = "Permission";
            this.colPermission.Name = "colPermission";
            this.colPermission.Visible = true;
            this.colPermission.VisibleIndex = 1;
            // 
            // bulkPermissionsPopupMenu
            // 
            this.bulkPermissionsPopupMenu.ItemLinks.Add(this.viewBulkPermissionsSubItem);
            this.bulkPermissionsPopupMenu.Name = "bulkPermissionsPopupMenu";
            this.bulkPermissionsPopupMenu.Ribbon = this.contextualRibbonControl;
            // 
            // viewBulkPermissionsSubItem
            // 
            this.viewBulkPermissionsSubItem.Caption = "View Bulk Permission...";
            this.viewBulkPermissionsSubItem.Id = 0;
            this.viewBulkPermissionsSubItem.Name = "viewBulkPermissionsSubItem";
            // 
            // bulkPermissionSplitterControl
            // 
            this.bulkPermissionSplitterControl.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.bulkPermissionSplitterControl.Location = new System.Drawing.Point(0, 212);
            this.bulkPermissionSplitterControl.Name = "bulkPermissionSplitterControl";
            this.bulkPermissionSplitterControl.Size = new System.Drawing.Size(889, 10);
            this.bulkPermissionSplitterControl.TabIndex = 1;
            this.bulkPermissionSplitterControl.TabStop = false;

            // 
            // BulkPermissionsView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.Name = "BulkPermissionsView";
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
            ((System.ComponentModel.ISupportInitialize)(this.bulkPermissionsEntitiesGridControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bulkPermissionsEntitiesGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bulkPermissionsUsersGridControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.usersBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bulkPermissionsUsersGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bulkPermissionsPopupMenu)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private DevExpress.XtraBars.Ribbon.RibbonPageGroup bulkPermissionsRibbonPageGroup;
        private DevExpress.XtraGrid.GridControl bulkPermissionsEntitiesGridControl;
        private DevExpress.XtraGrid.Views.Grid.GridView bulkPermissionsEntitiesGridView;
        private System.Windows.Forms.BindingSource usersBindingSource;
        private DevExpress.XtraGrid.GridControl bulkPermissionsUsersGridControl;
        private DevExpress.XtraGrid.Views.Grid.GridView bulkPermissionsUsersGridView;
        private DevExpress.XtraGrid.Columns.GridColumn colModelId;
        private DevExpress.XtraGrid.Columns.GridColumn colReference;
        private DevExpress.XtraGrid.Columns.GridColumn colName;
        private DevExpress.XtraGrid.Columns.GridColumn colUserName;
        private DevExpress.XtraGrid.Columns.GridColumn colPermission;
        private DevExpress.XtraBars.BarButtonItem runReportButton;
        private DevExpress.XtraBars.BarButtonItem allowUsersButton;
        private DevExpress.XtraBars.BarButtonItem denyUsersButton;
        private DevExpress.XtraBars.BarButtonItem applyPermissionsButton;
        private DevExpress.XtraBars.BarButtonItem deleteSecurityTemplateButton;
        private DevExpress.XtraBars.BarButtonItem modifySecurityTemplateButton;
        private DevExpress.XtraBars.PopupMenu bulkPermissionsPopupMenu;
        private DevExpress.XtraBars.BarButtonItem viewBulkPermissionsSubItem;
        private DevExpress.XtraEditors.SplitterControl bulkPermissionSplitterControl;
    }
#pragma warning restore
}

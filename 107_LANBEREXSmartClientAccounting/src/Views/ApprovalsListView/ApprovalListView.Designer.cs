namespace LANBEREX.SmartClient.Accounting.Views.ApprovalsListView
{
    partial class ApprovalListView
    {
        private System.ComponentModel.IContainer components = null;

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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ApprovalListView));
            this.approvalGridControl = new DevExpress.XtraGrid.GridControl();
            this.approvalTasksGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colAssignedOn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colTaskName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colSubjectName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colSubjectDescription = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colStatus = new DevExpress.XtraGrid.Columns.GridColumn();
            this.statusRepositoryItemLookUpEdit = new DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit();
            this.statusBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.colApproverName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colRequestedBy = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colCreatedOn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colCreatedBy = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colLastUpdatedOn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colLastUpdatedBy = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colMemo = new DevExpress.XtraGrid.Columns.GridColumn();
            this.tabRibbonPage = new DevExpress.XtraBars.Ribbon.RibbonPage();
            this.approvalRibbonPageGroup = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.approveBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.rejectBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.viewBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.historyBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.approvalRibbonPageCategory = new DevExpress.XtraBars.Ribbon.RibbonPageCategory();
            ((System.ComponentModel.ISupportInitialize)(this.itemBindingSource)).BeginInit();
            this.dataGridViewPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.contextualRibbonControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.selectionBindingSource)).BeginInit();
            this.entityListPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl1)).BeginInit();
            this.xtraTabControl1.SuspendLayout();
            this.searchTabPage.SuspendLayout();
            this.selectedTabPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.approvalGridControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.approvalTasksGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.statusRepositoryItemLookUpEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.statusBindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // itemBindingSource
            // 
            this.itemBindingSource.AllowNew = false;
            this.itemBindingSource.DataSource = typeof(UIApprovalTask);
            this.itemBindingSource.CurrentChanged += new System.EventHandler(this.itemBindingSource_CurrentChanged);
            // 
            // dataGridViewPanel
            // 
            this.dataGridViewPanel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left;
            this.dataGridViewPanel.Controls.Add(this.approvalGridControl);
            this.dataGridViewPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridViewPanel.Size = new System.Drawing.Size(642, 511);
            // 
            // contextualRibbonControl
            // 
            this.contextualRibbonControl.EmptyAreaImageOptions.ImagePadding = new System.Windows.Forms.Padding(37);
            this.contextualRibbonControl.ExpandCollapseItem.Id = 0;
            this.contextualRibbonControl.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.approveBarButtonItem,
            this.rejectBarButtonItem,
            this.viewBarButtonItem,
            this.historyBarButtonItem});
            this.contextualRibbonControl.Location = new System.Drawing.Point(0, 0);
            this.contextualRibbonControl.PageCategories.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageCategory[] {
            this.approvalRibbonPageCategory});
            this.contextualRibbonControl.SearchEditItem.AccessibleName = "Search Item";
            this.contextualRibbonControl.SearchEditItem.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
            this.contextualRibbonControl.SearchEditItem.EditWidth = 150;
            this.contextualRibbonControl.SearchEditItem.Id = -5000;
            this.contextualRibbonControl.SearchEditItem.ImageOptions.AllowGlyphSkinning = DevExpress.Utils.DefaultBoolean.True;
            this.contextualRibbonControl.ShowApplicationButton = DevExpress.Utils.DefaultBoolean.False;
            this.contextualRibbonControl.ShowDisplayOptionsMenuButton = DevExpress.Utils.DefaultBoolean.False;
            this.contextualRibbonControl.ShowExpandCollapseButton = DevExpress.Utils.DefaultBoolean.False;
            this.contextualRibbonControl.ShowToolbarCustomizeItem = false;
            this.contextualRibbonControl.Size = new System.Drawing.Size(899, 122);
            this.contextualRibbonControl.Toolbar.ShowCustomizeItem = false;
            // 
            // buttonPanel
            // 
            this.buttonPanel.Location = new System.Drawing.Point(4, 554);
            this.buttonPanel.Size = new System.Drawing.Size(644, 33);
            // 
            // entityListPanel
            // 
            this.entityListPanel.Size = new System.Drawing.Size(644, 521);
            // 
            // xtraTabControl1
            // 
            this.xtraTabControl1.SelectedTabPage = this.searchTabPage;
            this.xtraTabControl1.Size = new System.Drawing.Size(644, 513);
            // 
            // searchTabPage
            // 
            this.searchTabPage.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("searchTabPage.ImageOptions.Image")));
            this.searchTabPage.Size = new System.Drawing.Size(642, 511);
            this.searchTabPage.Text = "Search Result (0)";
            // 
            // selectedTabPage
            // 
            this.selectedTabPage.Controls.Add(this.contextualRibbonControl);
            this.selectedTabPage.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("selectedTabPage.ImageOptions.Image")));
            this.selectedTabPage.Size = new System.Drawing.Size(899, 446);
            // 
            // approvalGridControl
            // 
            this.approvalGridControl.DataSource = this.itemBindingSource;
            this.approvalGridControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.approvalGridControl.Location = new System.Drawing.Point(0, 0);
            this.approvalGridControl.MainView = this.approvalTasksGridView;
            this.approvalGridControl.Name = "approvalGridControl";
            this.approvalGridControl.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.statusRepositoryItemLookUpEdit});
            this.approvalGridControl.Size = new System.Drawing.Size(642, 511);
            this.approvalGridControl.TabIndex = 0;
            this.approvalGridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.approvalTasksGridView});
            // 
            // approvalTasksGridView
            // 
            this.approvalTasksGridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colAssignedOn,
            this.colTaskName,
            this.colSubjectName,
            this.colSubjectDescription,
            this.colStatus,
            this.colApproverName,
            this.colRequestedBy,
            this.colCreatedOn,
            this.colCreatedBy,
            this.colLastUpdatedOn,
            this.colLastUpdatedBy,
            this.colMemo});
            this.approvalTasksGridView.GridControl = this.approvalGridControl;
            this.approvalTasksGridView.Name = "approvalTasksGridView";
            this.approvalTasksGridView.OptionsBehavior.Editable = false;
            this.approvalTasksGridView.OptionsSelection.MultiSelect = true;
            this.approvalTasksGridView.OptionsView.ShowGroupPanel = false;
            this.approvalTasksGridView.SelectionChanged += new DevExpress.Data.SelectionChangedEventHandler(this.approvalTasksGridView_SelectionChanged);
            // 
            // colAssignedOn
            // 
            this.colAssignedOn.FieldName = "AssignedOn";
            this.colAssignedOn.Name = "colAssignedOn";
            this.colAssignedOn.Visible = true;
            this.colAssignedOn.VisibleIndex = 0;
            // 
            // colTaskName
            // 
            this.colTaskName.FieldName = "TaskName";
            this.colTaskName.Name = "colTaskName";
            this.colTaskName.Visible = true;
            this.colTaskName.VisibleIndex = 1;
            // 
            // colSubjectName
            // 
            this.colSubjectName.FieldName = "SubjectName";
            this.colSubjectName.Name = "colSubjectName";
            this.colSubjectName.Visible = true;
            this.colSubjectName.VisibleIndex = 2;
            // 
            // colSubjectDescription
            // 
            this.colSubjectDescription.FieldName = "SubjectDescription";
            this.colSubjectDescription.Name = "colSubjectDescription";
            this.colSubjectDescription.Visible = true;
            this.colSubjectDescription.VisibleIndex = 3;
            // 
            // colStatus
            // 
            this.colStatus.ColumnEdit = this.statusRepositoryItemLookUpEdit;
            this.colStatus.FieldName = "Status";
            this.colStatus.Name = "colStatus";
            this.colStatus.Visible = true;
            this.colStatus.VisibleIndex = 4;
            // 
            // statusRepositoryItemLookUpEdit
            // 
            this.statusRepositoryItemLookUpEdit.AutoHeight = false;
            this.statusRepositoryItemLookUpEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.statusRepositoryItemLookUpEdit.DataSource = this.statusBindingSource;
            this.statusRepositoryItemLookUpEdit.DisplayMember = "DisplayName";
            this.statusRepositoryItemLookUpEdit.Name = "statusRepositoryItemLookUpEdit";
            this.statusRepositoryItemLookUpEdit.ValueMember = "Value";
            // 
            // statusBindingSource
            // 
            this.statusBindingSource.DataSource = typeof(LANBEREX.Accounting.Interface.Constants.ApprovalStatusInfo);
            // 
            // colApproverName
            // 
            this.colApproverName.Caption = "Approver User or Group";
            this.colApproverName.FieldName = "ApproverName";
            this.colApproverName.Name = "colApproverName";
            this.colApproverName.Visible = true;
            this.colApproverName.VisibleIndex = 5;
            // 
            // colRequestedBy
            // 
            this.colRequestedBy.Caption = "Requested By";
            this.colRequestedBy.FieldName = "RequestedBy";
            this.colRequestedBy.MinWidth = 25;
            this.colRequestedBy.Name = "colRequestedBy";
            this.colRequestedBy.Visible = true;
            this.colRequestedBy.VisibleIndex = 6;
            this.colRequestedBy.Width = 94;
            // 
            // colCreatedOn
            // 
            this.colCreatedOn.FieldName = "CreatedOn";
            this.colCreatedOn.Name = "colCreatedOn";
            // 
            // colCreatedBy
            // 
            this.colCreatedBy.FieldName = "CreatedBy";
            this.colCreatedBy.Name = "colCreatedBy";
            // 
            // colLastUpdatedOn
            // 
            this.colLastUpdatedOn.FieldName = "LastUpdatedOn";
            this.colLastUpdatedOn.Name = "colLastUpdatedOn";
            // 
            // colLastUpdatedBy
            // 
            this.colLastUpdatedBy.FieldName = "LastUpdatedBy";
            this.colLastUpdatedBy.Name = "colLastUpdatedBy";
            // 
            // colMemo
            // 
            this.colMemo.FieldName = "Memo";
            this.colMemo.MinWidth = 25;
            this.colMemo.Name = "colMemo";
            this.colMemo.Width = 94;
            // 
            // tabRibbonPage
            // 
            this.tabRibbonPage.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] {
            this.approvalRibbonPageGroup});
            this.tabRibbonPage.Name = "tabRibbonPage";
            this.tabRibbonPage.Text = "Approval Tasks";
            // 
            // approvalRibbonPageGroup
            // 
            this.approvalRibbonPageGroup.ItemLinks.Add(this.approveBarButtonItem);
            this.approvalRibbonPageGroup.ItemLinks.Add(this.rejectBarButtonItem);
            this.approvalRibbonPageGroup.ItemLinks.Add(this.viewBarButtonItem, true);
            this.approvalRibbonPageGroup.ItemLinks.Add(this.historyBarButtonItem);
            this.approvalRibbonPageGroup.Name = "approvalRibbonPageGroup";
            // 
            // approveBarButtonItem
            // 
            this.approveBarButtonItem.Caption = "Approve";
            this.approveBarButtonItem.Id = 1;
            this.approveBarButtonItem.ImageOptions.Image = IconResources.Approvable_Accept_16;
            this.approveBarButtonItem.ImageOptions.LargeImage = IconResources.Approvable_Accept_32;
            this.approveBarButtonItem.Name = "approveBarButtonItem";
            this.approveBarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.ApproveBarButtonItem_ItemClick);
            // 
            // rejectBarButtonItem
            // 
            this.rejectBarButtonItem.Caption = "Reject";
            this.rejectBarButtonItem.Id = 2;
            this.rejectBarButtonItem.ImageOptions.Image = IconResources.Approvable_Reject_16;
            this.rejectBarButtonItem.ImageOptions.LargeImage = IconResources.Approvable_Reject_32;
            this.rejectBarButtonItem.Name = "rejectBarButtonItem";
            this.rejectBarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.RejectBarButtonItem_ItemClick);
            // 
            // viewBarButtonItem
            // 
            this.viewBarButtonItem.Caption = "Open Item";
            this.viewBarButtonItem.Id = 3;
            this.viewBarButtonItem.ImageOptions.Image = IconResources.Approvable_Open_16;
            this.viewBarButtonItem.ImageOptions.LargeImage = IconResources.Approvable_Open_32;
            this.viewBarButtonItem.Name = "viewBarButtonItem";
            this.viewBarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.ViewBarButtonItem_ItemClick);
            // 
            // historyBarButtonItem
            // 
            this.historyBarButtonItem.Caption = "History";
            this.historyBarButtonItem.Id = 4;
            this.historyBarButtonItem.ImageOptions.Image = IconResources.Approvable_History_16;
            this.historyBarButtonItem.ImageOptions.LargeImage = IconResources.Approvable_History_32;
            this.historyBarButtonItem.Name = "historyBarButtonItem";
            this.historyBarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.HistoryBarButtonItem_ItemClick);
            // 
            // approvalRibbonPageCategory
            // 
            this.approvalRibbonPageCategory.Name = "approvalRibbonPageCategory";
            this.approvalRibbonPageCategory.Pages.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPage[] {
            this.tabRibbonPage});
            this.approvalRibbonPageCategory.Text = "Approval Tasks";
            // 
            // ApprovalListView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "ApprovalListView";
            this.Size = new System.Drawing.Size(652, 591);
            ((System.ComponentModel.ISupportInitialize)(this.itemBindingSource)).EndInit();
            this.dataGridViewPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.contextualRibbonControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.selectionBindingSource)).EndInit();
            this.entityListPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl1)).EndInit();
            this.xtraTabControl1.ResumeLayout(false);
            this.searchTabPage.ResumeLayout(false);
            this.selectedTabPage.ResumeLayout(false);
            this.selectedTabPage.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.approvalGridControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.approvalTasksGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.statusRepositoryItemLookUpEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.statusBindingSource)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private DevExpress.XtraGrid.GridControl approvalGridControl;
        private DevExpress.XtraGrid.Views.Grid.GridView approvalTasksGridView;
        private DevExpress.XtraBars.Ribbon.RibbonPage tabRibbonPage;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup approvalRibbonPageGroup;
        private DevExpress.XtraBars.Ribbon.RibbonPageCategory approvalRibbonPageCategory;
        private DevExpress.XtraBars.BarButtonItem approveBarButtonItem;
        private DevExpress.XtraGrid.Columns.GridColumn colAssignedOn;
        private DevExpress.XtraGrid.Columns.GridColumn colStatus;
        private DevExpress.XtraGrid.Columns.GridColumn colCreatedOn;
        private DevExpress.XtraGrid.Columns.GridColumn colCreatedBy;
        private DevExpress.XtraGrid.Columns.GridColumn colLastUpdatedOn;
        private DevExpress.XtraGrid.Columns.GridColumn colLastUpdatedBy;
        private System.Windows.Forms.BindingSource statusBindingSource;
        private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit statusRepositoryItemLookUpEdit;
        private DevExpress.XtraBars.BarButtonItem rejectBarButtonItem;
        private DevExpress.XtraGrid.Columns.GridColumn colTaskName;
        private DevExpress.XtraGrid.Columns.GridColumn colSubjectName;
        private DevExpress.XtraGrid.Columns.GridColumn colSubjectDescription;
        private DevExpress.XtraBars.BarButtonItem viewBarButtonItem;
        private DevExpress.XtraBars.BarButtonItem historyBarButtonItem;
        private DevExpress.XtraGrid.Columns.GridColumn colApproverName;
        private DevExpress.XtraGrid.Columns.GridColumn colMemo;
        private DevExpress.XtraGrid.Columns.GridColumn colRequestedBy;
    }
}

namespace LANBEREX.SmartClient.Accounting.Views.ApprovalSetupView
{
    partial class ApprovalSetupView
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
            DevExpress.XtraGrid.GridLevelNode gridLevelNode1 = new DevExpress.XtraGrid.GridLevelNode();
            this.stepGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colName1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colDescription1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colRawCondition = new DevExpress.XtraGrid.Columns.GridColumn();
            this.stepConditionRepositoryItemButtonEdit = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this.colAssigneeType = new DevExpress.XtraGrid.Columns.GridColumn();
            this.assigneeTypeRepositoryItemLookUpEdit = new DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit();
            this.assigneeTypeBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.colAssignee = new DevExpress.XtraGrid.Columns.GridColumn();
            this.planGridControl = new DevExpress.XtraGrid.GridControl();
            this.streamBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.streamGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colEnabled = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colStreamType = new DevExpress.XtraGrid.Columns.GridColumn();
            this.subjectTypeLookUpEdit = new DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit();
            this.subjectTypeBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.colName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colDescription = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colCondition = new DevExpress.XtraGrid.Columns.GridColumn();
            this.streamConditionRepositoryItemButtonEdit = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this.colEffectiveDate = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colCreatedOn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colCreatedBy = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colLastUpdatedOn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colLastUpdatedBy = new DevExpress.XtraGrid.Columns.GridColumn();
            this.securityEntityRepositoryItemButtonEdit = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this.documentsRibbonPage = new DevExpress.XtraBars.Ribbon.RibbonPage();
            this.approvalRibbonPageGroup = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.saveBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.addNewBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.addStreamPopupMenu = new DevExpress.XtraBars.PopupMenu(this.components);
            this.ribbonControl1 = new DevExpress.XtraBars.Ribbon.RibbonControl();
            this.deleteStreamBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.addStepBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.deleteStepBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.approvalsRibbonPage = new DevExpress.XtraBars.Ribbon.RibbonPage();
            this.setupRibbonPageGroup = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.stepRibbonPageGroup = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.packetSearchLookUpEdit = new DevExpress.XtraEditors.Repository.RepositoryItemSearchLookUpEdit();
            this.repositoryItemSearchLookUpEdit1View = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.repositoryItemSearchLookUpEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemSearchLookUpEdit();
            this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.groupControl1 = new DevExpress.XtraEditors.GroupControl();
            this.behaviorManager = new DevExpress.Utils.Behaviors.BehaviorManager(this.components);
            this.streamDragDropEvents = new DevExpress.Utils.DragDrop.DragDropEvents(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.stepGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.stepConditionRepositoryItemButtonEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.assigneeTypeRepositoryItemLookUpEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.assigneeTypeBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.planGridControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.streamBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.streamGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.subjectTypeLookUpEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.subjectTypeBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.streamConditionRepositoryItemButtonEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.securityEntityRepositoryItemButtonEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.addStreamPopupMenu)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ribbonControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.packetSearchLookUpEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemSearchLookUpEdit1View)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemSearchLookUpEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.behaviorManager)).BeginInit();
            this.SuspendLayout();
            // 
            // stepGridView
            // 
            this.stepGridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colName1,
            this.colDescription1,
            this.colRawCondition,
            this.colAssigneeType,
            this.colAssignee});
            this.stepGridView.GridControl = this.planGridControl;
            this.stepGridView.Name = "stepGridView";
            this.stepGridView.OptionsCustomization.AllowFilter = false;
            this.stepGridView.OptionsCustomization.AllowGroup = false;
            this.stepGridView.OptionsCustomization.AllowSort = false;
            this.stepGridView.OptionsView.ShowGroupPanel = false;
            this.stepGridView.CustomRowCellEditForEditing += new DevExpress.XtraGrid.Views.Grid.CustomRowCellEditEventHandler(this.stepGridView_CustomRowCellEditForEditing);
            // 
            // colName1
            // 
            this.colName1.FieldName = "Name";
            this.colName1.Name = "colName1";
            this.colName1.Visible = true;
            this.colName1.VisibleIndex = 0;
            // 
            // colDescription1
            // 
            this.colDescription1.FieldName = "Description";
            this.colDescription1.Name = "colDescription1";
            this.colDescription1.Visible = true;
            this.colDescription1.VisibleIndex = 1;
            // 
            // colRawCondition
            // 
            this.colRawCondition.Caption = "Condition";
            this.colRawCondition.ColumnEdit = this.stepConditionRepositoryItemButtonEdit;
            this.colRawCondition.FieldName = "RawCondition";
            this.colRawCondition.Name = "colRawCondition";
            this.colRawCondition.Visible = true;
            this.colRawCondition.VisibleIndex = 2;
            // 
            // stepConditionRepositoryItemButtonEdit
            // 
            this.stepConditionRepositoryItemButtonEdit.AutoHeight = false;
            this.stepConditionRepositoryItemButtonEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.stepConditionRepositoryItemButtonEdit.Name = "stepConditionRepositoryItemButtonEdit";
            this.stepConditionRepositoryItemButtonEdit.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            this.stepConditionRepositoryItemButtonEdit.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.stepConditionRepositoryItemButtonEdit_ButtonClick);
            // 
            // colAssigneeType
            // 
            this.colAssigneeType.ColumnEdit = this.assigneeTypeRepositoryItemLookUpEdit;
            this.colAssigneeType.FieldName = "AssigneeType";
            this.colAssigneeType.Name = "colAssigneeType";
            this.colAssigneeType.Visible = true;
            this.colAssigneeType.VisibleIndex = 3;
            this.colAssigneeType.Width = 60;
            // 
            // assigneeTypeRepositoryItemLookUpEdit
            // 
            this.assigneeTypeRepositoryItemLookUpEdit.AutoHeight = false;
            this.assigneeTypeRepositoryItemLookUpEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.assigneeTypeRepositoryItemLookUpEdit.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("DisplayName", "Display Name", 73, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near, DevExpress.Data.ColumnSortOrder.None, DevExpress.Utils.DefaultBoolean.Default)});
            this.assigneeTypeRepositoryItemLookUpEdit.DataSource = this.assigneeTypeBindingSource;
            this.assigneeTypeRepositoryItemLookUpEdit.DisplayMember = "DisplayName";
            this.assigneeTypeRepositoryItemLookUpEdit.KeyMember = "Value";
            this.assigneeTypeRepositoryItemLookUpEdit.Name = "assigneeTypeRepositoryItemLookUpEdit";
            this.assigneeTypeRepositoryItemLookUpEdit.ShowHeader = false;
            this.assigneeTypeRepositoryItemLookUpEdit.ValueMember = "Value";
            // 
            // assigneeTypeBindingSource
            // 
            this.assigneeTypeBindingSource.DataSource = typeof(LANBEREX.Accounting.Interface.Constants.ApprovalAssigneeTypeInfo);
            // 
            // colAssignee
            // 
            this.colAssignee.Caption = "Assignee";
            this.colAssignee.FieldName = "AssigneeSecurityEntity";
            this.colAssignee.Name = "colAssignee";
            this.colAssignee.OptionsColumn.ReadOnly = true;
            this.colAssignee.Visible = true;
            this.colAssignee.VisibleIndex = 4;
            this.colAssignee.Width = 60;
            // 
            // planGridControl
            // 
            this.planGridControl.DataSource = this.streamBindingSource;
            this.planGridControl.Dock = System.Windows.Forms.DockStyle.Fill;
            gridLevelNode1.LevelTemplate = this.stepGridView;
            gridLevelNode1.RelationName = "Steps";
            this.planGridControl.LevelTree.Nodes.AddRange(new DevExpress.XtraGrid.GridLevelNode[] {
            gridLevelNode1});
            this.planGridControl.Location = new System.Drawing.Point(0, 126);
            this.planGridControl.MainView = this.streamGridView;
            this.planGridControl.Name = "planGridControl";
            this.planGridControl.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.streamConditionRepositoryItemButtonEdit,
            this.subjectTypeLookUpEdit,
            this.stepConditionRepositoryItemButtonEdit,
            this.assigneeTypeRepositoryItemLookUpEdit,
            this.securityEntityRepositoryItemButtonEdit});
            this.planGridControl.ShowOnlyPredefinedDetails = true;
            this.planGridControl.Size = new System.Drawing.Size(909, 427);
            this.planGridControl.TabIndex = 1;
            this.planGridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.streamGridView,
            this.stepGridView});
            // 
            // streamBindingSource
            // 
            this.streamBindingSource.DataSource = typeof(UIApprovalStream);
            // 
            // streamGridView
            // 
            this.streamGridView.Appearance.EvenRow.BackColor = System.Drawing.Color.WhiteSmoke;
            this.streamGridView.Appearance.EvenRow.Options.UseBackColor = true;
            this.behaviorManager.SetBehaviors(this.streamGridView, new DevExpress.Utils.Behaviors.Behavior[] {
            ((DevExpress.Utils.Behaviors.Behavior)(DevExpress.Utils.DragDrop.DragDropBehavior.Create(typeof(DevExpress.XtraGrid.Extensions.ColumnViewDragDropSource), true, true, true, true, this.streamDragDropEvents)))});
            this.streamGridView.ColumnPanelRowHeight = 23;
            this.streamGridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colEnabled,
            this.colStreamType,
            this.colName,
            this.colDescription,
            this.colCondition,
            this.colEffectiveDate,
            this.colCreatedOn,
            this.colCreatedBy,
            this.colLastUpdatedOn,
            this.colLastUpdatedBy});
            this.streamGridView.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFocus;
            this.streamGridView.GridControl = this.planGridControl;
            this.streamGridView.GroupCount = 1;
            this.streamGridView.Name = "streamGridView";
            this.streamGridView.OptionsBehavior.AllowAddRows = DevExpress.Utils.DefaultBoolean.False;
            this.streamGridView.OptionsBehavior.AllowDeleteRows = DevExpress.Utils.DefaultBoolean.False;
            this.streamGridView.OptionsCustomization.AllowFilter = false;
            this.streamGridView.OptionsCustomization.AllowGroup = false;
            this.streamGridView.OptionsCustomization.AllowSort = false;
            this.streamGridView.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.streamGridView.OptionsView.EnableAppearanceEvenRow = true;
            this.streamGridView.OptionsView.ShowGroupPanel = false;
            this.streamGridView.OptionsView.ShowVerticalLines = DevExpress.Utils.DefaultBoolean.False;
            this.streamGridView.RowHeight = 23;
            this.streamGridView.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.colStreamType, DevExpress.Data.ColumnSortOrder.Ascending)});
            // 
            // colEnabled
            // 
            this.colEnabled.FieldName = "Enabled";
            this.colEnabled.Name = "colEnabled";
            this.colEnabled.Visible = true;
            this.colEnabled.VisibleIndex = 0;
            // 
            // colStreamType
            // 
            this.colStreamType.Caption = "Type";
            this.colStreamType.ColumnEdit = this.subjectTypeLookUpEdit;
            this.colStreamType.FieldName = "StreamType";
            this.colStreamType.Name = "colStreamType";
            this.colStreamType.OptionsColumn.AllowEdit = false;
            this.colStreamType.OptionsColumn.ReadOnly = true;
            this.colStreamType.Visible = true;
            this.colStreamType.VisibleIndex = 1;
            // 
            // subjectTypeLookUpEdit
            // 
            this.subjectTypeLookUpEdit.AutoHeight = false;
            this.subjectTypeLookUpEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.subjectTypeLookUpEdit.DataSource = this.subjectTypeBindingSource;
            this.subjectTypeLookUpEdit.DisplayMember = "DisplayName";
            this.subjectTypeLookUpEdit.Name = "subjectTypeLookUpEdit";
            this.subjectTypeLookUpEdit.ValueMember = "InternalValue";
            // 
            // subjectTypeBindingSource
            // 
            this.subjectTypeBindingSource.DataSource = typeof(LANBEREX.Infrastructure.Domain.Constants.Accounting.ApprovalSubjectTypeInfo);
            // 
            // colName
            // 
            this.colName.FieldName = "Name";
            this.colName.Name = "colName";
            this.colName.Visible = true;
            this.colName.VisibleIndex = 1;
            // 
            // colDescription
            // 
            this.colDescription.FieldName = "Description";
            this.colDescription.Name = "colDescription";
            this.colDescription.Visible = true;
            this.colDescription.VisibleIndex = 2;
            // 
            // colCondition
            // 
            this.colCondition.Caption = "Condition";
            this.colCondition.ColumnEdit = this.streamConditionRepositoryItemButtonEdit;
            this.colCondition.FieldName = "RawCondition";
            this.colCondition.Name = "colCondition";
            this.colCondition.Visible = true;
            this.colCondition.VisibleIndex = 3;
            // 
            // streamConditionRepositoryItemButtonEdit
            // 
            this.streamConditionRepositoryItemButtonEdit.AutoHeight = false;
            this.streamConditionRepositoryItemButtonEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.streamConditionRepositoryItemButtonEdit.Name = "streamConditionRepositoryItemButtonEdit";
            this.streamConditionRepositoryItemButtonEdit.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            this.streamConditionRepositoryItemButtonEdit.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.streamConditionRepositoryItemButtonEdit_ButtonClick);
            // 
            // colEffectiveDate
            // 
            this.colEffectiveDate.FieldName = "EffectiveDate";
            this.colEffectiveDate.Name = "colEffectiveDate";
            this.colEffectiveDate.Visible = true;
            this.colEffectiveDate.VisibleIndex = 4;
            // 
            // colCreatedOn
            // 
            this.colCreatedOn.FieldName = "CreatedOn";
            this.colCreatedOn.Name = "colCreatedOn";
            this.colCreatedOn.OptionsColumn.AllowEdit = false;
            this.colCreatedOn.OptionsColumn.ReadOnly = true;
            // 
            // colCreatedBy
            // 
            this.colCreatedBy.FieldName = "CreatedBy";
            this.colCreatedBy.Name = "colCreatedBy";
            this.colCreatedBy.OptionsColumn.AllowEdit = false;
            this.colCreatedBy.OptionsColumn.ReadOnly = true;
            // 
            // colLastUpdatedOn
            // 
            this.colLastUpdatedOn.FieldName = "LastUpdatedOn";
            this.colLastUpdatedOn.Name = "colLastUpdatedOn";
            this.colLastUpdatedOn.OptionsColumn.AllowEdit = false;
            this.colLastUpdatedOn.OptionsColumn.ReadOnly = true;
            this.colLastUpdatedOn.Visible = true;
            this.colLastUpdatedOn.VisibleIndex = 5;
            // 
            // colLastUpdatedBy
            // 
            this.colLastUpdatedBy.FieldName = "LastUpdatedBy";
            this.colLastUpdatedBy.Name = "colLastUpdatedBy";
            this.colLastUpdatedBy.OptionsColumn.AllowEdit = false;
            this.colLastUpdatedBy.OptionsColumn.ReadOnly = true;
            this.colLastUpdatedBy.Visible = true;
            this.colLastUpdatedBy.VisibleIndex = 6;
            // 
            // securityEntityRepositoryItemButtonEdit
            // 
            this.securityEntityRepositoryItemButtonEdit.AutoHeight = false;
            this.securityEntityRepositoryItemButtonEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.securityEntityRepositoryItemButtonEdit.Name = "securityEntityRepositoryItemButtonEdit";
            this.securityEntityRepositoryItemButtonEdit.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            // 
            // documentsRibbonPage
            // 
            this.documentsRibbonPage.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] {
            this.approvalRibbonPageGroup});
            this.documentsRibbonPage.Name = "documentsRibbonPage";
            this.documentsRibbonPage.Text = "Documents";
            // 
            // approvalRibbonPageGroup
            // 
            this.approvalRibbonPageGroup.CaptionButtonVisible = DevExpress.Utils.DefaultBoolean.False;
            this.approvalRibbonPageGroup.ItemLinks.Add(this.saveBarButtonItem);
            this.approvalRibbonPageGroup.ItemLinks.Add(this.addNewBarButtonItem);
            this.approvalRibbonPageGroup.ItemLinks.Add(this.deleteStreamBarButtonItem);
            this.approvalRibbonPageGroup.Name = "approvalRibbonPageGroup";
            this.approvalRibbonPageGroup.Text = "Approval";
            // 
            // saveBarButtonItem
            // 
            this.saveBarButtonItem.Caption = "Save";
            this.saveBarButtonItem.Id = 1;
            this.saveBarButtonItem.ImageOptions.Image = Properties.Resources.disk_blue;
            this.saveBarButtonItem.ImageOptions.LargeImage = Properties.Resources.disk_blue1;
            this.saveBarButtonItem.Name = "saveBarButtonItem";
            this.saveBarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.saveBarButtonItem_ItemClick);
            // 
            // addNewBarButtonItem
            // 
            this.addNewBarButtonItem.ActAsDropDown = true;
            this.addNewBarButtonItem.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.DropDown;
            this.addNewBarButtonItem.Caption = "Add Stream";
            this.addNewBarButtonItem.DropDownControl = this.addStreamPopupMenu;
            this.addNewBarButtonItem.Id = 2;
            this.addNewBarButtonItem.ImageOptions.Image = IconResources.branch_add_16;
            this.addNewBarButtonItem.ImageOptions.LargeImage = IconResources.branch_add_32;
            this.addNewBarButtonItem.Name = "addNewBarButtonItem";
            // 
            // addStreamPopupMenu
            // 
            this.addStreamPopupMenu.Name = "addStreamPopupMenu";
            this.addStreamPopupMenu.Ribbon = this.ribbonControl1;
            // 
            // ribbonControl1
            // 
            this.ribbonControl1.ExpandCollapseItem.Id = 0;
            this.ribbonControl1.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.ribbonControl1.ExpandCollapseItem,
            this.ribbonControl1.SearchEditItem,
            this.saveBarButtonItem,
            this.addNewBarButtonItem,
            this.deleteStreamBarButtonItem,
            this.addStepBarButtonItem,
            this.deleteStepBarButtonItem});
            this.ribbonControl1.Location = new System.Drawing.Point(0, 0);
            this.ribbonControl1.MaxItemId = 45;
            this.ribbonControl1.Name = "ribbonControl1";
            this.ribbonControl1.Pages.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPage[] {
            this.approvalsRibbonPage});
            this.ribbonControl1.ShowApplicationButton = DevExpress.Utils.DefaultBoolean.False;
            this.ribbonControl1.ShowToolbarCustomizeItem = false;
            this.ribbonControl1.Size = new System.Drawing.Size(909, 126);
            this.ribbonControl1.Toolbar.ShowCustomizeItem = false;
            this.ribbonControl1.ToolbarLocation = DevExpress.XtraBars.Ribbon.RibbonQuickAccessToolbarLocation.Hidden;
            this.ribbonControl1.Visible = false;
            // 
            // deleteStreamBarButtonItem
            // 
            this.deleteStreamBarButtonItem.Caption = "Delete";
            this.deleteStreamBarButtonItem.Id = 3;
            this.deleteStreamBarButtonItem.ImageOptions.Image = IconResources.branch_delete_16;
            this.deleteStreamBarButtonItem.ImageOptions.LargeImage = IconResources.branch_delete_32;
            this.deleteStreamBarButtonItem.Name = "deleteStreamBarButtonItem";
            this.deleteStreamBarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.deleteStreamBarButtonItem_ItemClick);
            // 
            // addStepBarButtonItem
            // 
            this.addStepBarButtonItem.Caption = "Add Step";
            this.addStepBarButtonItem.Id = 13;
            this.addStepBarButtonItem.ImageOptions.Image = IconResources.row_add_after_16;
            this.addStepBarButtonItem.ImageOptions.LargeImage = IconResources.row_add_after_32;
            this.addStepBarButtonItem.Name = "addStepBarButtonItem";
            this.addStepBarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.addStepBarButtonItem_ItemClick);
            // 
            // deleteStepBarButtonItem
            // 
            this.deleteStepBarButtonItem.Caption = "Delete Step";
            this.deleteStepBarButtonItem.Id = 14;
            this.deleteStepBarButtonItem.ImageOptions.Image = IconResources.row_delete_16;
            this.deleteStepBarButtonItem.ImageOptions.LargeImage = IconResources.row_delete_32;
            this.deleteStepBarButtonItem.Name = "deleteStepBarButtonItem";
            this.deleteStepBarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.deleteStepBarButtonItem_ItemClick);
            // 
            // approvalsRibbonPage
            // 
            this.approvalsRibbonPage.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] {
            this.setupRibbonPageGroup,
            this.stepRibbonPageGroup});
            this.approvalsRibbonPage.Name = "approvalsRibbonPage";
            this.approvalsRibbonPage.Text = "Approvals";
            // 
            // setupRibbonPageGroup
            // 
            this.setupRibbonPageGroup.ItemLinks.Add(this.saveBarButtonItem);
            this.setupRibbonPageGroup.ItemLinks.Add(this.addNewBarButtonItem);
            this.setupRibbonPageGroup.ItemLinks.Add(this.deleteStreamBarButtonItem);
            this.setupRibbonPageGroup.Name = "setupRibbonPageGroup";
            this.setupRibbonPageGroup.Text = "Setup";
            // 
            // stepRibbonPageGroup
            // 
            this.stepRibbonPageGroup.ItemLinks.Add(this.addStepBarButtonItem);
            this.stepRibbonPageGroup.ItemLinks.Add(this.deleteStepBarButtonItem);
            this.stepRibbonPageGroup.Name = "stepRibbonPageGroup";
            this.stepRibbonPageGroup.Text = "Steps";
            // 
            // packetSearchLookUpEdit
            // 
            this.packetSearchLookUpEdit.AutoHeight = false;
            this.packetSearchLookUpEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.packetSearchLookUpEdit.DisplayMember = "PacketNumber";
            this.packetSearchLookUpEdit.Name = "packetSearchLookUpEdit";
            this.packetSearchLookUpEdit.NullValuePrompt = "Select a packet";
            this.packetSearchLookUpEdit.PopupView = this.repositoryItemSearchLookUpEdit1View;
            // 
            // repositoryItemSearchLookUpEdit1View
            // 
            this.repositoryItemSearchLookUpEdit1View.ActiveFilterEnabled = false;
            this.repositoryItemSearchLookUpEdit1View.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFocus;
            this.repositoryItemSearchLookUpEdit1View.Name = "repositoryItemSearchLookUpEdit1View";
            this.repositoryItemSearchLookUpEdit1View.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.repositoryItemSearchLookUpEdit1View.OptionsView.ShowGroupPanel = false;
            // 
            // repositoryItemSearchLookUpEdit1
            // 
            this.repositoryItemSearchLookUpEdit1.AutoHeight = false;
            this.repositoryItemSearchLookUpEdit1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.repositoryItemSearchLookUpEdit1.Name = "repositoryItemSearchLookUpEdit1";
            this.repositoryItemSearchLookUpEdit1.PopupView = this.gridView1;
            // 
            // gridView1
            // 
            this.gridView1.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFocus;
            this.gridView1.Name = "gridView1";
            this.gridView1.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.gridView1.OptionsView.ShowGroupPanel = false;
            // 
            // groupControl1
            // 
            this.groupControl1.AppearanceCaption.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.groupControl1.AppearanceCaption.Options.UseFont = true;
            this.groupControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupControl1.Location = new System.Drawing.Point(0, 0);
            this.groupControl1.Name = "groupControl1";
            this.groupControl1.Size = new System.Drawing.Size(889, 450);
            this.groupControl1.TabIndex = 5;
            this.groupControl1.Text = "Approval Flows";
            // 
            // ApprovalSetupView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.Controls.Add(this.planGridControl);
            this.Controls.Add(this.ribbonControl1);
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = "ApprovalSetupView";
            this.Size = new System.Drawing.Size(909, 553);
            ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.stepGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.stepConditionRepositoryItemButtonEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.assigneeTypeRepositoryItemLookUpEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.assigneeTypeBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.planGridControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.streamBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.streamGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.subjectTypeLookUpEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.subjectTypeBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.streamConditionRepositoryItemButtonEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.securityEntityRepositoryItemButtonEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.addStreamPopupMenu)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ribbonControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.packetSearchLookUpEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemSearchLookUpEdit1View)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemSearchLookUpEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.behaviorManager)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private DevExpress.XtraBars.Ribbon.RibbonPage documentsRibbonPage;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup approvalRibbonPageGroup;
        private DevExpress.XtraEditors.Repository.RepositoryItemSearchLookUpEdit packetSearchLookUpEdit;
        private DevExpress.XtraGrid.Views.Grid.GridView repositoryItemSearchLookUpEdit1View;
        private DevExpress.XtraEditors.Repository.RepositoryItemSearchLookUpEdit repositoryItemSearchLookUpEdit1;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
        private DevExpress.XtraBars.BarButtonItem saveBarButtonItem;
        private DevExpress.XtraEditors.GroupControl groupControl1;
        private DevExpress.XtraBars.BarButtonItem addNewBarButtonItem;
        private DevExpress.XtraBars.BarButtonItem deleteStreamBarButtonItem;
        private System.Windows.Forms.BindingSource streamBindingSource;
        private DevExpress.XtraGrid.GridControl planGridControl;
        private DevExpress.XtraGrid.Views.Grid.GridView stepGridView;
        private DevExpress.XtraGrid.Views.Grid.GridView streamGridView;
        private DevExpress.XtraBars.Ribbon.RibbonControl ribbonControl1;
        private DevExpress.XtraBars.Ribbon.RibbonPage approvalsRibbonPage;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup setupRibbonPageGroup;
        private DevExpress.XtraBars.PopupMenu addStreamPopupMenu;
        private DevExpress.XtraGrid.Columns.GridColumn colName1;
        private DevExpress.XtraGrid.Columns.GridColumn colDescription1;
        private DevExpress.XtraGrid.Columns.GridColumn colEnabled;
        private DevExpress.XtraGrid.Columns.GridColumn colStreamType;
        private DevExpress.XtraGrid.Columns.GridColumn colName;
        private DevExpress.XtraGrid.Columns.GridColumn colDescription;
        private DevExpress.XtraGrid.Columns.GridColumn colCondition;
        private DevExpress.XtraGrid.Columns.GridColumn colEffectiveDate;
        private DevExpress.XtraGrid.Columns.GridColumn colCreatedOn;
        private DevExpress.XtraGrid.Columns.GridColumn colCreatedBy;
        private DevExpress.XtraGrid.Columns.GridColumn colLastUpdatedOn;
        private DevExpress.XtraGrid.Columns.GridColumn colLastUpdatedBy;
        private DevExpress.Utils.Behaviors.BehaviorManager behaviorManager;
        private DevExpress.Utils.DragDrop.DragDropEvents streamDragDropEvents;
        private DevExpress.XtraBars.BarButtonItem addStepBarButtonItem;
        private DevExpress.XtraBars.BarButtonItem deleteStepBarButtonItem;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup stepRibbonPageGroup;
        private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit streamConditionRepositoryItemButtonEdit;
        private System.Windows.Forms.BindingSource subjectTypeBindingSource;
        private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit subjectTypeLookUpEdit;
        private DevExpress.XtraGrid.Columns.GridColumn colRawCondition;
        private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit stepConditionRepositoryItemButtonEdit;
        private DevExpress.XtraGrid.Columns.GridColumn colAssigneeType;
        private DevExpress.XtraGrid.Columns.GridColumn colAssignee;
        private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit assigneeTypeRepositoryItemLookUpEdit;
        private System.Windows.Forms.BindingSource assigneeTypeBindingSource;
        private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit securityEntityRepositoryItemButtonEdit;
    }
}

namespace LANBEREX.SmartClient.Accounting.Views
{
    partial class MatterBillingPlanView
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

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            DevExpress.Utils.SuperToolTip superToolTip1 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem1 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem1 = new DevExpress.Utils.ToolTipItem();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MatterBillingPlanView));
            DevExpress.Utils.SuperToolTip superToolTip2 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem2 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem2 = new DevExpress.Utils.ToolTipItem();
            this.summaryBillingPlanBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.colStageName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colEstimatedFees = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colActualFees = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colEstimatedDisbursement = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colActualDisbursement = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colStatus = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colDate = new DevExpress.XtraGrid.Columns.GridColumn();
            this.ribbonControl1 = new DevExpress.XtraBars.Ribbon.RibbonControl();
            this.fileNotesBarCheckItem = new DevExpress.XtraBars.BarCheckItem();
            this.matterBillingPlanTabControl = new DevExpress.XtraTab.XtraTabControl();
            this.summaryTabPage = new DevExpress.XtraTab.XtraTabPage();
            this.matterBillingPlanGroupControl = new DevExpress.XtraEditors.GroupControl();
            this.matterBillingPlanGridControl = new DevExpress.XtraGrid.GridControl();
            this.matterBillingPlanGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.billingPlanTabPage = new DevExpress.XtraTab.XtraTabPage();
            this.groupControl = new DevExpress.XtraEditors.GroupControl();
            this.groupControl2 = new DevExpress.XtraEditors.GroupControl();
            this.mandatoryStagesCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.applyButton = new DevExpress.XtraEditors.SimpleButton();
            this.billingPlanLookUpEdit = new DevExpress.XtraEditors.LookUpEdit();
            this.planBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.stageTreeList = new DevExpress.XtraTreeList.TreeList();
            this.colStageName1 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.colDescription1 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.colFeesFixed1 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.standardCheckEdit = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.colAdjustToValue = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.colFeesValue1 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.decimalTextEdit = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this.colFeesMinimum1 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.colFeesMaximum1 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.colCommenced = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.colCompleted = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.colCost = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.repositoryItemDateEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemDateEdit();
            this.repositoryItemDateEdit2 = new DevExpress.XtraEditors.Repository.RepositoryItemDateEdit();
            this.repositoryItemImageComboBox1 = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            this.repositoryItemProgressBar1 = new DevExpress.XtraEditors.Repository.RepositoryItemProgressBar();
            this.blankEdit = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this.removeButton = new DevExpress.XtraEditors.SimpleButton();
            this.addTaskButton = new DevExpress.XtraEditors.SimpleButton();
            this.addStageButton = new DevExpress.XtraEditors.SimpleButton();
            this.panelControl2 = new DevExpress.XtraEditors.PanelControl();
            this.stageNameLabelControl = new DevExpress.XtraEditors.LabelControl();
            this.billingStageBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.stageDetailsPanel = new DevExpress.XtraEditors.PanelControl();
            this.fixedFeeCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.templateLookUpEdit = new DevExpress.XtraEditors.LookUpEdit();
            this.templateBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.fixedFeePanelControl = new DevExpress.XtraEditors.PanelControl();
            this.adjustToValueCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.rangePanelControl = new DevExpress.XtraEditors.PanelControl();
            this.textEdit2 = new DevExpress.XtraEditors.TextEdit();
            this.textEdit3 = new DevExpress.XtraEditors.TextEdit();
            this.fixedRadioEdit = new DevExpress.XtraEditors.CheckEdit();
            this.fixedAmountTextEdit = new DevExpress.XtraEditors.TextEdit();
            this.rangeRadioEdit = new DevExpress.XtraEditors.CheckEdit();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.memoEdit1 = new DevExpress.XtraEditors.MemoEdit();
            this.isInvoicedCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.completedDateEdit = new DevExpress.XtraEditors.DateEdit();
            this.commencedCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.completedCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.commencedDateEdit = new DevExpress.XtraEditors.DateEdit();
            this.taskPanelControl = new DevExpress.XtraEditors.PanelControl();
            this.activityTypeLookUpEdit = new DevExpress.XtraEditors.LookUpEdit();
            this.activityTypeBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.disbursementPanel = new System.Windows.Forms.Panel();
            this.estimatedTotalTextEdit = new DevExpress.XtraEditors.TextEdit();
            this.labelControl6 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl7 = new DevExpress.XtraEditors.LabelControl();
            this.categoryLookUpEdit = new DevExpress.XtraEditors.LookUpEdit();
            this.disbursementCategoriesBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.feesPanel = new System.Windows.Forms.Panel();
            this.jobTitleComboBoxEdit = new DevExpress.XtraEditors.ComboBoxEdit();
            this.billingGradeLookUpEdit = new DevExpress.XtraEditors.LookUpEdit();
            this.billingGradeBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.textEdit4 = new DevExpress.XtraEditors.TextEdit();
            this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
            this.billingGradeLabelControl = new DevExpress.XtraEditors.LabelControl();
            this.labelControl4 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl5 = new DevExpress.XtraEditors.LabelControl();
            this.ribbonControl2 = new DevExpress.XtraBars.Ribbon.RibbonControl();
            this.applyPlanBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.printAllBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.savePlanBarButton = new DevExpress.XtraBars.BarButtonItem();
            this.reloadBarButton = new DevExpress.XtraBars.BarButtonItem();
            this.printBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.billingPlanRibbonPage = new DevExpress.XtraBars.Ribbon.RibbonPage();
            this.billingPlanRibbonPageGroup = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.childStagesBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.panel1 = new System.Windows.Forms.Panel();
            ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.summaryBillingPlanBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ribbonControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.matterBillingPlanTabControl)).BeginInit();
            this.matterBillingPlanTabControl.SuspendLayout();
            this.summaryTabPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.matterBillingPlanGroupControl)).BeginInit();
            this.matterBillingPlanGroupControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.matterBillingPlanGridControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.matterBillingPlanGridView)).BeginInit();
            this.billingPlanTabPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl)).BeginInit();
            this.groupControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl2)).BeginInit();
            this.groupControl2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.mandatoryStagesCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.billingPlanLookUpEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.planBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.stageTreeList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.standardCheckEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.decimalTextEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemDateEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemDateEdit1.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemDateEdit2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemDateEdit2.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemImageComboBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemProgressBar1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.blankEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl2)).BeginInit();
            this.panelControl2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.billingStageBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.stageDetailsPanel)).BeginInit();
            this.stageDetailsPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fixedFeeCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.templateLookUpEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.templateBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.fixedFeePanelControl)).BeginInit();
            this.fixedFeePanelControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.adjustToValueCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rangePanelControl)).BeginInit();
            this.rangePanelControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.textEdit2.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEdit3.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.fixedRadioEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.fixedAmountTextEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rangeRadioEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.memoEdit1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.isInvoicedCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.completedDateEdit.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.completedDateEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.commencedCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.completedCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.commencedDateEdit.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.commencedDateEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.taskPanelControl)).BeginInit();
            this.taskPanelControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.activityTypeLookUpEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.activityTypeBindingSource)).BeginInit();
            this.disbursementPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.estimatedTotalTextEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.categoryLookUpEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.disbursementCategoriesBindingSource)).BeginInit();
            this.feesPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.jobTitleComboBoxEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.billingGradeLookUpEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.billingGradeBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEdit4.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ribbonControl2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.childStagesBindingSource)).BeginInit();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // summaryBillingPlanBindingSource
            // 
            this.summaryBillingPlanBindingSource.DataSource = typeof(LANBEREX.SmartClient.BusinessCore.Interface.BusinessEntities.FormattedMatterBillingPlanRow);
            // 
            // colStageName
            // 
            this.colStageName.FieldName = "StageName";
            this.colStageName.MinWidth = 25;
            this.colStageName.Name = "colStageName";
            this.colStageName.Visible = true;
            this.colStageName.VisibleIndex = 0;
            this.colStageName.Width = 94;
            // 
            // colEstimatedFees
            // 
            this.colEstimatedFees.DisplayFormat.FormatString = "c2";
            this.colEstimatedFees.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colEstimatedFees.FieldName = "EstimatedFees";
            this.colEstimatedFees.MinWidth = 25;
            this.colEstimatedFees.Name = "colEstimatedFees";
            this.colEstimatedFees.Summary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
            new DevExpress.XtraGrid.GridColumnSummaryItem(DevExpress.Data.SummaryItemType.Sum, "EstimatedFees", "{0:c2}")});
            this.colEstimatedFees.Visible = true;
            this.colEstimatedFees.VisibleIndex = 1;
            this.colEstimatedFees.Width = 94;
            // 
            // colActualFees
            // 
            this.colActualFees.DisplayFormat.FormatString = "c2";
            this.colActualFees.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colActualFees.FieldName = "ActualFees";
            this.colActualFees.MinWidth = 25;
            this.colActualFees.Name = "colActualFees";
            this.colActualFees.Summary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
            new DevExpress.XtraGrid.GridColumnSummaryItem(DevExpress.Data.SummaryItemType.Sum, "ActualFees", "{0:c2}")});
            this.colActualFees.Visible = true;
            this.colActualFees.VisibleIndex = 2;
            this.colActualFees.Width = 94;
            // 
            // colEstimatedDisbursement
            // 
            this.colEstimatedDisbursement.DisplayFormat.FormatString = "c2";
            this.colEstimatedDisbursement.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colEstimatedDisbursement.FieldName = "EstimatedDisbursement";
            this.colEstimatedDisbursement.MinWidth = 25;
            this.colEstimatedDisbursement.Name = "colEstimatedDisbursement";
            this.colEstimatedDisbursement.Summary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
            new DevExpress.XtraGrid.GridColumnSummaryItem(DevExpress.Data.SummaryItemType.Sum, "EstimatedDisbursement", "{0:c2}")});
            this.colEstimatedDisbursement.Visible = true;
            this.colEstimatedDisbursement.VisibleIndex = 3;
            this.colEstimatedDisbursement.Width = 94;
            // 
            // colActualDisbursement
            // 
            this.colActualDisbursement.DisplayFormat.FormatString = "c2";
            this.colActualDisbursement.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colActualDisbursement.FieldName = "ActualDisbursement";
            this.colActualDisbursement.MinWidth = 25;
            this.colActualDisbursement.Name = "colActualDisbursement";
            this.colActualDisbursement.Summary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
            new DevExpress.XtraGrid.GridColumnSummaryItem(DevExpress.Data.SummaryItemType.Sum, "ActualDisbursement", "{0:c2}")});
            this.colActualDisbursement.Visible = true;
            this.colActualDisbursement.VisibleIndex = 4;
            this.colActualDisbursement.Width = 94;
            // 
            // colStatus
            // 
            this.colStatus.FieldName = "Status";
            this.colStatus.MinWidth = 25;
            this.colStatus.Name = "colStatus";
            this.colStatus.Visible = true;
            this.colStatus.VisibleIndex = 5;
            this.colStatus.Width = 94;
            // 
            // colDate
            // 
            this.colDate.FieldName = "Date";
            this.colDate.MinWidth = 25;
            this.colDate.Name = "colDate";
            this.colDate.Visible = true;
            this.colDate.VisibleIndex = 6;
            this.colDate.Width = 94;
            // 
            // ribbonControl1
            // 
            this.ribbonControl1.EmptyAreaImageOptions.ImagePadding = new System.Windows.Forms.Padding(37);
            this.ribbonControl1.ExpandCollapseItem.Id = 0;
            this.ribbonControl1.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.ribbonControl1.ExpandCollapseItem,
            this.ribbonControl1.SearchEditItem,
            this.fileNotesBarCheckItem});
            this.ribbonControl1.Location = new System.Drawing.Point(0, 0);
            this.ribbonControl1.Margin = new System.Windows.Forms.Padding(4);
            this.ribbonControl1.MaxItemId = 2;
            this.ribbonControl1.Name = "ribbonControl1";
            this.ribbonControl1.OptionsMenuMinWidth = 412;
            this.ribbonControl1.ShowPageHeadersMode = DevExpress.XtraBars.Ribbon.ShowPageHeadersMode.Show;
            this.ribbonControl1.ShowToolbarCustomizeItem = false;
            this.ribbonControl1.Size = new System.Drawing.Size(1328, 0);
            this.ribbonControl1.Toolbar.ShowCustomizeItem = false;
            this.ribbonControl1.ToolbarLocation = DevExpress.XtraBars.Ribbon.RibbonQuickAccessToolbarLocation.Hidden;
            this.ribbonControl1.Visible = false;
            // 
            // fileNotesBarCheckItem
            // 
            this.fileNotesBarCheckItem.Caption = "File Notes";
            this.fileNotesBarCheckItem.Id = 1;
            this.fileNotesBarCheckItem.ImageOptions.Image = global::LANBEREX.SmartClient.Accounting.Properties.Resources.note1;
            this.fileNotesBarCheckItem.ImageOptions.LargeImage = global::LANBEREX.SmartClient.Accounting.Properties.Resources.note2;
            this.fileNotesBarCheckItem.Name = "fileNotesBarCheckItem";
            // 
            // matterBillingPlanTabControl
            // 
            this.matterBillingPlanTabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.matterBillingPlanTabControl.Location = new System.Drawing.Point(0, 122);
            this.matterBillingPlanTabControl.Margin = new System.Windows.Forms.Padding(4);
            this.matterBillingPlanTabControl.Name = "matterBillingPlanTabControl";
            this.matterBillingPlanTabControl.SelectedTabPage = this.summaryTabPage;
            this.matterBillingPlanTabControl.Size = new System.Drawing.Size(1328, 770);
            this.matterBillingPlanTabControl.TabIndex = 3;
            this.matterBillingPlanTabControl.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.summaryTabPage,
            this.billingPlanTabPage});
            // 
            // summaryTabPage
            // 
            this.summaryTabPage.Controls.Add(this.matterBillingPlanGroupControl);
            this.summaryTabPage.Margin = new System.Windows.Forms.Padding(4);
            this.summaryTabPage.Name = "summaryTabPage";
            this.summaryTabPage.Size = new System.Drawing.Size(1326, 740);
            this.summaryTabPage.Text = "Summary";
            // 
            // matterBillingPlanGroupControl
            // 
            this.matterBillingPlanGroupControl.Controls.Add(this.matterBillingPlanGridControl);
            this.matterBillingPlanGroupControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.matterBillingPlanGroupControl.Location = new System.Drawing.Point(0, 0);
            this.matterBillingPlanGroupControl.Margin = new System.Windows.Forms.Padding(4);
            this.matterBillingPlanGroupControl.Name = "matterBillingPlanGroupControl";
            this.matterBillingPlanGroupControl.Size = new System.Drawing.Size(1658, 925);
            this.matterBillingPlanGroupControl.TabIndex = 0;
            this.matterBillingPlanGroupControl.Text = "Matter Billing Plan";
            // 
            // matterBillingPlanGridControl
            // 
            this.matterBillingPlanGridControl.DataSource = this.summaryBillingPlanBindingSource;
            this.matterBillingPlanGridControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.matterBillingPlanGridControl.EmbeddedNavigator.Margin = new System.Windows.Forms.Padding(4);
            this.matterBillingPlanGridControl.Location = new System.Drawing.Point(2, 28);
            this.matterBillingPlanGridControl.MainView = this.matterBillingPlanGridView;
            this.matterBillingPlanGridControl.Margin = new System.Windows.Forms.Padding(4);
            this.matterBillingPlanGridControl.MenuManager = this.ribbonControl1;
            this.matterBillingPlanGridControl.Name = "matterBillingPlanGridControl";
            this.matterBillingPlanGridControl.Size = new System.Drawing.Size(1654, 895);
            this.matterBillingPlanGridControl.TabIndex = 0;
            this.matterBillingPlanGridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.matterBillingPlanGridView});
            // 
            // matterBillingPlanGridView
            // 
            this.matterBillingPlanGridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colStageName,
            this.colEstimatedFees,
            this.colActualFees,
            this.colEstimatedDisbursement,
            this.colActualDisbursement,
            this.colStatus,
            this.colDate});
            this.matterBillingPlanGridView.DetailHeight = 437;
            this.matterBillingPlanGridView.GridControl = this.matterBillingPlanGridControl;
            this.matterBillingPlanGridView.Name = "matterBillingPlanGridView";
            this.matterBillingPlanGridView.OptionsBehavior.Editable = false;
            this.matterBillingPlanGridView.OptionsBehavior.ReadOnly = true;
            this.matterBillingPlanGridView.OptionsView.ShowFooter = true;
            this.matterBillingPlanGridView.OptionsView.ShowGroupPanel = false;
            // 
            // billingPlanTabPage
            // 
            this.billingPlanTabPage.Controls.Add(this.groupControl);
            this.billingPlanTabPage.Margin = new System.Windows.Forms.Padding(4);
            this.billingPlanTabPage.Name = "billingPlanTabPage";
            this.billingPlanTabPage.Size = new System.Drawing.Size(1326, 740);
            this.billingPlanTabPage.Text = "Billing Plan";
            // 
            // groupControl
            // 
            this.groupControl.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.groupControl.Controls.Add(this.groupControl2);
            this.groupControl.Controls.Add(this.splitContainer1);
            this.groupControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupControl.Location = new System.Drawing.Point(0, 0);
            this.groupControl.Margin = new System.Windows.Forms.Padding(4);
            this.groupControl.Name = "groupControl";
            this.groupControl.Padding = new System.Windows.Forms.Padding(6);
            this.groupControl.ShowCaption = false;
            this.groupControl.Size = new System.Drawing.Size(1658, 925);
            this.groupControl.TabIndex = 0;
            this.groupControl.Text = "groupControl1";
            // 
            // groupControl2
            // 
            this.groupControl2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupControl2.AppearanceCaption.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.groupControl2.AppearanceCaption.Options.UseFont = true;
            this.groupControl2.Controls.Add(this.mandatoryStagesCheckEdit);
            this.groupControl2.Controls.Add(this.applyButton);
            this.groupControl2.Controls.Add(this.billingPlanLookUpEdit);
            this.groupControl2.Location = new System.Drawing.Point(6, 6);
            this.groupControl2.Margin = new System.Windows.Forms.Padding(4);
            this.groupControl2.Name = "groupControl2";
            this.groupControl2.Size = new System.Drawing.Size(1645, 81);
            this.groupControl2.TabIndex = 5;
            this.groupControl2.Text = "Billing Plan";
            // 
            // mandatoryStagesCheckEdit
            // 
            this.mandatoryStagesCheckEdit.Location = new System.Drawing.Point(465, 39);
            this.mandatoryStagesCheckEdit.Margin = new System.Windows.Forms.Padding(4);
            this.mandatoryStagesCheckEdit.Name = "mandatoryStagesCheckEdit";
            this.mandatoryStagesCheckEdit.Properties.Caption = "Mandatory Stages";
            this.mandatoryStagesCheckEdit.Properties.HotTrackWhenReadOnly = false;
            this.mandatoryStagesCheckEdit.Properties.ReadOnly = true;
            this.mandatoryStagesCheckEdit.Size = new System.Drawing.Size(131, 24);
            this.mandatoryStagesCheckEdit.TabIndex = 6;
            this.mandatoryStagesCheckEdit.ToolTip = "Automatically selected if any applied template has Mandatory Stages";
            // 
            // applyButton
            // 
            this.applyButton.Location = new System.Drawing.Point(350, 36);
            this.applyButton.Margin = new System.Windows.Forms.Padding(4);
            this.applyButton.Name = "applyButton";
            this.applyButton.Size = new System.Drawing.Size(94, 29);
            this.applyButton.TabIndex = 1;
            this.applyButton.Text = "Apply";
            this.applyButton.Click += new System.EventHandler(this.applyButton_Click);
            // 
            // billingPlanLookUpEdit
            // 
            this.billingPlanLookUpEdit.Location = new System.Drawing.Point(15, 39);
            this.billingPlanLookUpEdit.Margin = new System.Windows.Forms.Padding(4);
            this.billingPlanLookUpEdit.MenuManager = this.ribbonControl1;
            this.billingPlanLookUpEdit.Name = "billingPlanLookUpEdit";
            this.billingPlanLookUpEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.billingPlanLookUpEdit.Properties.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("PlanName", "Plan Name", 75, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near, DevExpress.Data.ColumnSortOrder.None, DevExpress.Utils.DefaultBoolean.Default)});
            this.billingPlanLookUpEdit.Properties.DataSource = this.planBindingSource;
            this.billingPlanLookUpEdit.Properties.DisplayMember = "PlanName";
            this.billingPlanLookUpEdit.Properties.NullText = "";
            this.billingPlanLookUpEdit.Properties.NullValuePrompt = "[Select a Billing Plan]";
            this.billingPlanLookUpEdit.Size = new System.Drawing.Size(328, 22);
            this.billingPlanLookUpEdit.TabIndex = 0;
            // 
            // planBindingSource
            // 
            this.planBindingSource.DataSource = typeof(SelbeRa.SmartClient.Accounting.Interface.BusinessEntities.UIBillingPlan);
            // 
            // splitContainer1
            // 
            this.splitContainer1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
            this.splitContainer1.Location = new System.Drawing.Point(6, 95);
            this.splitContainer1.Margin = new System.Windows.Forms.Padding(4);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.panel1);
            this.splitContainer1.Panel1.Controls.Add(this.stageTreeList);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.panelControl2);
            this.splitContainer1.Size = new System.Drawing.Size(1645, 824);
            this.splitContainer1.SplitterDistance = 1279;
            this.splitContainer1.SplitterWidth = 5;
            this.splitContainer1.TabIndex = 7;
            // 
            // stageTreeList
            // 
            this.stageTreeList.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.colStageName1,
            this.colDescription1,
            this.colFeesFixed1,
            this.colAdjustToValue,
            this.colFeesValue1,
            this.colFeesMinimum1,
            this.colFeesMaximum1,
            this.colCommenced,
            this.colCompleted,
            this.colCost});
            this.stageTreeList.Cursor = System.Windows.Forms.Cursors.Default;
            this.stageTreeList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.stageTreeList.HorzScrollStep = 4;
            this.stageTreeList.Location = new System.Drawing.Point(0, 0);
            this.stageTreeList.Margin = new System.Windows.Forms.Padding(4);
            this.stageTreeList.MinWidth = 25;
            this.stageTreeList.Name = "stageTreeList";
            this.stageTreeList.OptionsDragAndDrop.DragNodesMode = DevExpress.XtraTreeList.DragNodesMode.Multiple;
            this.stageTreeList.OptionsMenu.EnableNodeMenu = false;
            this.stageTreeList.OptionsView.ShowSummaryFooter = true;
            this.stageTreeList.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemDateEdit1,
            this.repositoryItemDateEdit2,
            this.repositoryItemImageComboBox1,
            this.repositoryItemProgressBar1,
            this.standardCheckEdit,
            this.decimalTextEdit,
            this.blankEdit});
            this.stageTreeList.Size = new System.Drawing.Size(1279, 824);
            this.stageTreeList.TabIndex = 3;
            this.stageTreeList.TreeLevelWidth = 22;
            this.stageTreeList.CustomNodeCellEdit += new DevExpress.XtraTreeList.GetCustomNodeCellEditEventHandler(this.stageTreeList_CustomNodeCellEdit);
            this.stageTreeList.NodeCellStyle += new DevExpress.XtraTreeList.GetCustomNodeCellStyleEventHandler(this.stageTreeList_NodeCellStyle);
            this.stageTreeList.AfterDragNode += new DevExpress.XtraTreeList.AfterDragNodeEventHandler(this.stageTreeList_AfterDragNode);
            this.stageTreeList.FocusedNodeChanged += new DevExpress.XtraTreeList.FocusedNodeChangedEventHandler(this.stageTreeList_FocusedNodeChanged);
            this.stageTreeList.CustomDrawNodeCell += new DevExpress.XtraTreeList.CustomDrawNodeCellEventHandler(this.stageTreeList_CustomDrawNodeCell);
            this.stageTreeList.ShowingEditor += new System.ComponentModel.CancelEventHandler(this.stageTreeList_ShowingEditor);
            // 
            // colStageName1
            // 
            this.colStageName1.FieldName = "StageName";
            this.colStageName1.MinWidth = 25;
            this.colStageName1.Name = "colStageName1";
            this.colStageName1.OptionsColumn.AllowSort = false;
            this.colStageName1.Visible = true;
            this.colStageName1.VisibleIndex = 0;
            this.colStageName1.Width = 124;
            // 
            // colDescription1
            // 
            this.colDescription1.FieldName = "Description";
            this.colDescription1.MinWidth = 25;
            this.colDescription1.Name = "colDescription1";
            this.colDescription1.Width = 25;
            // 
            // colFeesFixed1
            // 
            this.colFeesFixed1.AppearanceCell.Options.UseTextOptions = true;
            this.colFeesFixed1.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.colFeesFixed1.AppearanceHeader.Options.UseTextOptions = true;
            this.colFeesFixed1.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.colFeesFixed1.ColumnEdit = this.standardCheckEdit;
            this.colFeesFixed1.FieldName = "FeesFixed";
            this.colFeesFixed1.MinWidth = 25;
            this.colFeesFixed1.Name = "colFeesFixed1";
            this.colFeesFixed1.OptionsColumn.AllowSort = false;
            this.colFeesFixed1.OptionsColumn.FixedWidth = true;
            this.colFeesFixed1.Width = 87;
            // 
            // standardCheckEdit
            // 
            this.standardCheckEdit.AutoHeight = false;
            this.standardCheckEdit.Name = "standardCheckEdit";
            // 
            // colAdjustToValue
            // 
            this.colAdjustToValue.ColumnEdit = this.standardCheckEdit;
            this.colAdjustToValue.FieldName = "AdjustToValue";
            this.colAdjustToValue.MinWidth = 25;
            this.colAdjustToValue.Name = "colAdjustToValue";
            this.colAdjustToValue.Width = 25;
            // 
            // colFeesValue1
            // 
            this.colFeesValue1.AppearanceCell.Options.UseTextOptions = true;
            this.colFeesValue1.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.colFeesValue1.AppearanceHeader.Options.UseTextOptions = true;
            this.colFeesValue1.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.colFeesValue1.ColumnEdit = this.decimalTextEdit;
            this.colFeesValue1.FieldName = "FeesValue";
            this.colFeesValue1.Format.FormatString = "n2";
            this.colFeesValue1.Format.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colFeesValue1.MinWidth = 25;
            this.colFeesValue1.Name = "colFeesValue1";
            this.colFeesValue1.OptionsColumn.AllowSort = false;
            this.colFeesValue1.OptionsColumn.FixedWidth = true;
            this.colFeesValue1.RowFooterSummary = DevExpress.XtraTreeList.SummaryItemType.Sum;
            this.colFeesValue1.RowFooterSummaryStrFormat = "{0:n2}";
            this.colFeesValue1.SummaryFooterStrFormat = "{0:n2}";
            this.colFeesValue1.Visible = true;
            this.colFeesValue1.VisibleIndex = 1;
            this.colFeesValue1.Width = 100;
            // 
            // decimalTextEdit
            // 
            this.decimalTextEdit.AllowNullInput = DevExpress.Utils.DefaultBoolean.True;
            this.decimalTextEdit.AutoHeight = false;
            this.decimalTextEdit.DisplayFormat.FormatString = "n2";
            this.decimalTextEdit.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.decimalTextEdit.EditFormat.FormatString = "n2";
            this.decimalTextEdit.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.decimalTextEdit.Name = "decimalTextEdit";
            // 
            // colFeesMinimum1
            // 
            this.colFeesMinimum1.AppearanceCell.Options.UseTextOptions = true;
            this.colFeesMinimum1.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.colFeesMinimum1.AppearanceHeader.Options.UseTextOptions = true;
            this.colFeesMinimum1.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.colFeesMinimum1.ColumnEdit = this.decimalTextEdit;
            this.colFeesMinimum1.FieldName = "FeesMinimum";
            this.colFeesMinimum1.Format.FormatString = "n2";
            this.colFeesMinimum1.Format.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colFeesMinimum1.MinWidth = 25;
            this.colFeesMinimum1.Name = "colFeesMinimum1";
            this.colFeesMinimum1.OptionsColumn.AllowSort = false;
            this.colFeesMinimum1.OptionsColumn.FixedWidth = true;
            this.colFeesMinimum1.RowFooterSummaryStrFormat = "{0:n2}";
            this.colFeesMinimum1.SummaryFooterStrFormat = "{0:n2}";
            this.colFeesMinimum1.Visible = true;
            this.colFeesMinimum1.VisibleIndex = 2;
            this.colFeesMinimum1.Width = 100;
            // 
            // colFeesMaximum1
            // 
            this.colFeesMaximum1.AppearanceCell.Options.UseTextOptions = true;
            this.colFeesMaximum1.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.colFeesMaximum1.AppearanceHeader.Options.UseTextOptions = true;
            this.colFeesMaximum1.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.colFeesMaximum1.ColumnEdit = this.decimalTextEdit;
            this.colFeesMaximum1.FieldName = "FeesMaximum";
            this.colFeesMaximum1.Format.FormatString = "n2";
            this.colFeesMaximum1.Format.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colFeesMaximum1.MinWidth = 25;
            this.colFeesMaximum1.Name = "colFeesMaximum1";
            this.colFeesMaximum1.OptionsColumn.AllowSort = false;
            this.colFeesMaximum1.OptionsColumn.FixedWidth = true;
            this.colFeesMaximum1.RowFooterSummaryStrFormat = "{0:n2}";
            this.colFeesMaximum1.SummaryFooterStrFormat = "{0:n2}";
            this.colFeesMaximum1.Visible = true;
            this.colFeesMaximum1.VisibleIndex = 3;
            this.colFeesMaximum1.Width = 100;
            // 
            // colCommenced
            // 
            this.colCommenced.Caption = "Commenced";
            this.colCommenced.ColumnEdit = this.standardCheckEdit;
            this.colCommenced.FieldName = "IsCommenced";
            this.colCommenced.MinWidth = 25;
            this.colCommenced.Name = "colCommenced";
            this.colCommenced.OptionsColumn.AllowSort = false;
            this.colCommenced.OptionsColumn.FixedWidth = true;
            this.colCommenced.Visible = true;
            this.colCommenced.VisibleIndex = 5;
            this.colCommenced.Width = 100;
            // 
            // colCompleted
            // 
            this.colCompleted.Caption = "Completed";
            this.colCompleted.ColumnEdit = this.standardCheckEdit;
            this.colCompleted.FieldName = "IsCompleted";
            this.colCompleted.MinWidth = 25;
            this.colCompleted.Name = "colCompleted";
            this.colCompleted.OptionsColumn.AllowSort = false;
            this.colCompleted.OptionsColumn.FixedWidth = true;
            this.colCompleted.Visible = true;
            this.colCompleted.VisibleIndex = 6;
            this.colCompleted.Width = 100;
            // 
            // colCost
            // 
            this.colCost.AppearanceCell.Options.UseTextOptions = true;
            this.colCost.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.colCost.AppearanceHeader.Options.UseTextOptions = true;
            this.colCost.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.colCost.Caption = "Cost";
            this.colCost.FieldName = "Cost";
            this.colCost.Format.FormatString = "n2";
            this.colCost.Format.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colCost.MinWidth = 25;
            this.colCost.Name = "colCost";
            this.colCost.OptionsColumn.AllowEdit = false;
            this.colCost.OptionsColumn.FixedWidth = true;
            this.colCost.OptionsColumn.ReadOnly = true;
            this.colCost.Visible = true;
            this.colCost.VisibleIndex = 4;
            this.colCost.Width = 100;
            // 
            // repositoryItemDateEdit1
            // 
            this.repositoryItemDateEdit1.AutoHeight = false;
            this.repositoryItemDateEdit1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.repositoryItemDateEdit1.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.repositoryItemDateEdit1.Name = "repositoryItemDateEdit1";
            // 
            // repositoryItemDateEdit2
            // 
            this.repositoryItemDateEdit2.AutoHeight = false;
            this.repositoryItemDateEdit2.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.repositoryItemDateEdit2.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.repositoryItemDateEdit2.Name = "repositoryItemDateEdit2";
            // 
            // repositoryItemImageComboBox1
            // 
            this.repositoryItemImageComboBox1.AllowFocused = false;
            this.repositoryItemImageComboBox1.AutoHeight = false;
            this.repositoryItemImageComboBox1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.repositoryItemImageComboBox1.Name = "repositoryItemImageComboBox1";
            // 
            // repositoryItemProgressBar1
            // 
            this.repositoryItemProgressBar1.Name = "repositoryItemProgressBar1";
            // 
            // blankEdit
            // 
            this.blankEdit.AutoHeight = false;
            this.blankEdit.DisplayFormat.FormatString = " ";
            this.blankEdit.Name = "blankEdit";
            this.blankEdit.ReadOnly = true;
            this.blankEdit.FormatEditValue += new DevExpress.XtraEditors.Controls.ConvertEditValueEventHandler(this.blankEdit_FormatEditValue);
            this.blankEdit.CustomDisplayText += new DevExpress.XtraEditors.Controls.CustomDisplayTextEventHandler(this.blankEdit_CustomDisplayText);
            // 
            // removeButton
            // 
            this.removeButton.Location = new System.Drawing.Point(208, 4);
            this.removeButton.Margin = new System.Windows.Forms.Padding(4);
            this.removeButton.Name = "removeButton";
            this.removeButton.Size = new System.Drawing.Size(94, 29);
            this.removeButton.TabIndex = 2;
            this.removeButton.Text = "Remove";
            this.removeButton.Click += new System.EventHandler(this.removeButton_Click);
            // 
            // addTaskButton
            // 
            this.addTaskButton.Location = new System.Drawing.Point(106, 4);
            this.addTaskButton.Margin = new System.Windows.Forms.Padding(4);
            this.addTaskButton.Name = "addTaskButton";
            this.addTaskButton.Size = new System.Drawing.Size(94, 29);
            this.addTaskButton.TabIndex = 2;
            this.addTaskButton.Text = "Add Activity";
            this.addTaskButton.Click += new System.EventHandler(this.addTaskButton_Click);
            // 
            // addStageButton
            // 
            this.addStageButton.Location = new System.Drawing.Point(4, 4);
            this.addStageButton.Margin = new System.Windows.Forms.Padding(4);
            this.addStageButton.Name = "addStageButton";
            this.addStageButton.Size = new System.Drawing.Size(94, 29);
            this.addStageButton.TabIndex = 2;
            this.addStageButton.Text = "Add Stage";
            this.addStageButton.Click += new System.EventHandler(this.addStageButton_Click);
            // 
            // panelControl2
            // 
            this.panelControl2.Controls.Add(this.stageNameLabelControl);
            this.panelControl2.Controls.Add(this.stageDetailsPanel);
            this.panelControl2.Controls.Add(this.taskPanelControl);
            this.panelControl2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelControl2.Location = new System.Drawing.Point(0, 0);
            this.panelControl2.Margin = new System.Windows.Forms.Padding(4);
            this.panelControl2.Name = "panelControl2";
            this.panelControl2.Size = new System.Drawing.Size(361, 824);
            this.panelControl2.TabIndex = 10;
            // 
            // stageNameLabelControl
            // 
            this.stageNameLabelControl.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.stageNameLabelControl.Appearance.Options.UseFont = true;
            this.stageNameLabelControl.AutoEllipsis = true;
            this.stageNameLabelControl.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.stageNameLabelControl.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.billingStageBindingSource, "StageName", true));
            this.stageNameLabelControl.Location = new System.Drawing.Point(21, 12);
            this.stageNameLabelControl.Margin = new System.Windows.Forms.Padding(4);
            this.stageNameLabelControl.Name = "stageNameLabelControl";
            this.stageNameLabelControl.Size = new System.Drawing.Size(385, 28);
            this.stageNameLabelControl.TabIndex = 5;
            this.stageNameLabelControl.Text = "-";
            // 
            // billingStageBindingSource
            // 
            this.billingStageBindingSource.DataSource = typeof(SelbeRa.SmartClient.Accounting.Interface.BusinessEntities.UIMatterBillingStage);
            this.billingStageBindingSource.CurrentChanged += new System.EventHandler(this.billingStageBindingSource_CurrentChanged);
            // 
            // stageDetailsPanel
            // 
            this.stageDetailsPanel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.stageDetailsPanel.Controls.Add(this.fixedFeeCheckEdit);
            this.stageDetailsPanel.Controls.Add(this.templateLookUpEdit);
            this.stageDetailsPanel.Controls.Add(this.fixedFeePanelControl);
            this.stageDetailsPanel.Controls.Add(this.labelControl2);
            this.stageDetailsPanel.Controls.Add(this.memoEdit1);
            this.stageDetailsPanel.Controls.Add(this.isInvoicedCheckEdit);
            this.stageDetailsPanel.Controls.Add(this.completedDateEdit);
            this.stageDetailsPanel.Controls.Add(this.commencedCheckEdit);
            this.stageDetailsPanel.Controls.Add(this.labelControl1);
            this.stageDetailsPanel.Controls.Add(this.completedCheckEdit);
            this.stageDetailsPanel.Controls.Add(this.commencedDateEdit);
            this.stageDetailsPanel.Location = new System.Drawing.Point(21, 48);
            this.stageDetailsPanel.Margin = new System.Windows.Forms.Padding(4);
            this.stageDetailsPanel.Name = "stageDetailsPanel";
            this.stageDetailsPanel.Size = new System.Drawing.Size(395, 585);
            this.stageDetailsPanel.TabIndex = 11;
            this.stageDetailsPanel.Visible = false;
            // 
            // fixedFeeCheckEdit
            // 
            this.fixedFeeCheckEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.billingStageBindingSource, "FeesFixed", true));
            this.fixedFeeCheckEdit.Location = new System.Drawing.Point(0, 1);
            this.fixedFeeCheckEdit.Margin = new System.Windows.Forms.Padding(4);
            this.fixedFeeCheckEdit.MenuManager = this.ribbonControl1;
            this.fixedFeeCheckEdit.Name = "fixedFeeCheckEdit";
            this.fixedFeeCheckEdit.Properties.Caption = "Fixed Fee";
            this.fixedFeeCheckEdit.Size = new System.Drawing.Size(186, 24);
            this.fixedFeeCheckEdit.TabIndex = 4;
            // 
            // templateLookUpEdit
            // 
            this.templateLookUpEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.billingStageBindingSource, "TemplateID", true));
            this.templateLookUpEdit.Location = new System.Drawing.Point(128, 150);
            this.templateLookUpEdit.Margin = new System.Windows.Forms.Padding(4);
            this.templateLookUpEdit.Name = "templateLookUpEdit";
            this.templateLookUpEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.templateLookUpEdit.Properties.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("DisplayName", "Display Name", 92, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near, DevExpress.Data.ColumnSortOrder.None, DevExpress.Utils.DefaultBoolean.Default)});
            this.templateLookUpEdit.Properties.DataSource = this.templateBindingSource;
            this.templateLookUpEdit.Properties.DisplayMember = "DisplayName";
            this.templateLookUpEdit.Properties.NullText = "[Default Template]";
            this.templateLookUpEdit.Properties.ValueMember = "Variation";
            this.templateLookUpEdit.Size = new System.Drawing.Size(256, 22);
            this.templateLookUpEdit.TabIndex = 2;
            // 
            // templateBindingSource
            // 
            this.templateBindingSource.DataSource = typeof(LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities.ReportInfo);
            // 
            // fixedFeePanelControl
            // 
            this.fixedFeePanelControl.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.fixedFeePanelControl.Controls.Add(this.adjustToValueCheckEdit);
            this.fixedFeePanelControl.Controls.Add(this.rangePanelControl);
            this.fixedFeePanelControl.Controls.Add(this.fixedRadioEdit);
            this.fixedFeePanelControl.Controls.Add(this.fixedAmountTextEdit);
            this.fixedFeePanelControl.Controls.Add(this.rangeRadioEdit);
            this.fixedFeePanelControl.Location = new System.Drawing.Point(0, 32);
            this.fixedFeePanelControl.Margin = new System.Windows.Forms.Padding(4);
            this.fixedFeePanelControl.Name = "fixedFeePanelControl";
            this.fixedFeePanelControl.Size = new System.Drawing.Size(395, 98);
            this.fixedFeePanelControl.TabIndex = 0;
            // 
            // adjustToValueCheckEdit
            // 
            this.adjustToValueCheckEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.billingStageBindingSource, "AdjustToValue", true));
            this.adjustToValueCheckEdit.Location = new System.Drawing.Point(14, 69);
            this.adjustToValueCheckEdit.Margin = new System.Windows.Forms.Padding(4);
            this.adjustToValueCheckEdit.Name = "adjustToValueCheckEdit";
            this.adjustToValueCheckEdit.Properties.Caption = "Adjust to Fixed Value";
            this.adjustToValueCheckEdit.Size = new System.Drawing.Size(186, 24);
            toolTipTitleItem1.Text = "Adjust to Fixed Value";
            toolTipItem1.LeftIndent = 6;
            toolTipItem1.Text = resources.GetString("toolTipItem1.Text");
            superToolTip1.Items.Add(toolTipTitleItem1);
            superToolTip1.Items.Add(toolTipItem1);
            this.adjustToValueCheckEdit.SuperTip = superToolTip1;
            this.adjustToValueCheckEdit.TabIndex = 12;
            // 
            // rangePanelControl
            // 
            this.rangePanelControl.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.rangePanelControl.Controls.Add(this.textEdit2);
            this.rangePanelControl.Controls.Add(this.textEdit3);
            this.rangePanelControl.Location = new System.Drawing.Point(128, 35);
            this.rangePanelControl.Margin = new System.Windows.Forms.Padding(4);
            this.rangePanelControl.Name = "rangePanelControl";
            this.rangePanelControl.Size = new System.Drawing.Size(258, 31);
            this.rangePanelControl.TabIndex = 10;
            // 
            // textEdit2
            // 
            this.textEdit2.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.billingStageBindingSource, "FeesMinimum", true));
            this.textEdit2.Location = new System.Drawing.Point(0, 1);
            this.textEdit2.Margin = new System.Windows.Forms.Padding(4);
            this.textEdit2.Name = "textEdit2";
            this.textEdit2.Properties.AllowNullInput = DevExpress.Utils.DefaultBoolean.True;
            this.textEdit2.Properties.DisplayFormat.FormatString = "c2";
            this.textEdit2.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.textEdit2.Properties.EditFormat.FormatString = "n2";
            this.textEdit2.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.textEdit2.Properties.NullValuePrompt = "Minimum";
            this.textEdit2.Size = new System.Drawing.Size(125, 22);
            toolTipTitleItem2.Text = "Minimum Fees";
            toolTipItem2.LeftIndent = 6;
            toolTipItem2.Text = "This stage will be billed at least this amount. Where WIP recorded is less than this amount, they will be written up to this amount when invoiced.";
            superToolTip2.Items.Add(toolTipTitleItem2);
            superToolTip2.Items.Add(toolTipItem2);
            this.textEdit2.SuperTip = superToolTip2;
            this.textEdit2.TabIndex = 2;
            // 
            // textEdit3
            // 
            this.textEdit3.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.billingStageBindingSource, "FeesMaximum", true));
            this.textEdit3.Location = new System.Drawing.Point(132, 1);
            this.textEdit3.Margin = new System.Windows.Forms.Padding(4);
            this.textEdit3.Name = "textEdit3";
            this.textEdit3.Properties.AllowNullInput = DevExpress.Utils.DefaultBoolean.True;
            this.textEdit3.Properties.DisplayFormat.FormatString = "c2";
            this.textEdit3.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.textEdit3.Properties.EditFormat.FormatString = "n2";
            this.textEdit3.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.textEdit3.Properties.NullValuePrompt = "Maximum";
            this.textEdit3.Size = new System.Drawing.Size(125, 22);
            this.textEdit3.TabIndex = 2;
            // 
            // fixedRadioEdit
            // 
            this.fixedRadioEdit.EditValue = true;
            this.fixedRadioEdit.Location = new System.Drawing.Point(14, 2);
            this.fixedRadioEdit.Margin = new System.Windows.Forms.Padding(4);
            this.fixedRadioEdit.MenuManager = this.ribbonControl1;
            this.fixedRadioEdit.Name = "fixedRadioEdit";
            this.fixedRadioEdit.Properties.Caption = "Fixed:";
            this.fixedRadioEdit.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
            this.fixedRadioEdit.Properties.RadioGroupIndex = 0;
            this.fixedRadioEdit.Size = new System.Drawing.Size(94, 24);
            this.fixedRadioEdit.TabIndex = 3;
            // 
            // fixedAmountTextEdit
            // 
            this.fixedAmountTextEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.billingStageBindingSource, "FeesValue", true));
            this.fixedAmountTextEdit.Location = new System.Drawing.Point(128, 2);
            this.fixedAmountTextEdit.Margin = new System.Windows.Forms.Padding(4);
            this.fixedAmountTextEdit.MenuManager = this.ribbonControl1;
            this.fixedAmountTextEdit.Name = "fixedAmountTextEdit";
            this.fixedAmountTextEdit.Properties.DisplayFormat.FormatString = "c2";
            this.fixedAmountTextEdit.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.fixedAmountTextEdit.Properties.EditFormat.FormatString = "n2";
            this.fixedAmountTextEdit.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.fixedAmountTextEdit.Size = new System.Drawing.Size(258, 22);
            this.fixedAmountTextEdit.TabIndex = 2;
            // 
            // rangeRadioEdit
            // 
            this.rangeRadioEdit.Location = new System.Drawing.Point(14, 36);
            this.rangeRadioEdit.Margin = new System.Windows.Forms.Padding(4);
            this.rangeRadioEdit.Name = "rangeRadioEdit";
            this.rangeRadioEdit.Properties.Caption = "Range:";
            this.rangeRadioEdit.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
            this.rangeRadioEdit.Properties.RadioGroupIndex = 0;
            this.rangeRadioEdit.Size = new System.Drawing.Size(94, 24);
            this.rangeRadioEdit.TabIndex = 3;
            this.rangeRadioEdit.TabStop = false;
            this.rangeRadioEdit.CheckedChanged += new System.EventHandler(this.rangeRadioEdit_CheckedChanged);
            // 
            // labelControl2
            // 
            this.labelControl2.Location = new System.Drawing.Point(0, 154);
            this.labelControl2.Margin = new System.Windows.Forms.Padding(4);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new System.Drawing.Size(103, 16);
            this.labelControl2.TabIndex = 1;
            this.labelControl2.Text = "Invoice Template:";
            // 
            // memoEdit1
            // 
            this.memoEdit1.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.billingStageBindingSource, "Description", true));
            this.memoEdit1.Location = new System.Drawing.Point(0, 322);
            this.memoEdit1.Margin = new System.Windows.Forms.Padding(4);
            this.memoEdit1.MenuManager = this.ribbonControl1;
            this.memoEdit1.Name = "memoEdit1";
            this.memoEdit1.Size = new System.Drawing.Size(385, 65);
            this.memoEdit1.TabIndex = 9;
            // 
            // isInvoicedCheckEdit
            // 
            this.isInvoicedCheckEdit.Location = new System.Drawing.Point(0, 262);
            this.isInvoicedCheckEdit.Margin = new System.Windows.Forms.Padding(4);
            this.isInvoicedCheckEdit.MenuManager = this.ribbonControl1;
            this.isInvoicedCheckEdit.Name = "isInvoicedCheckEdit";
            this.isInvoicedCheckEdit.Properties.Caption = "Billed by Invoice {0}";
            this.isInvoicedCheckEdit.Properties.ReadOnly = true;
            this.isInvoicedCheckEdit.Size = new System.Drawing.Size(385, 24);
            this.isInvoicedCheckEdit.TabIndex = 7;
            this.isInvoicedCheckEdit.Visible = false;
            // 
            // completedDateEdit
            // 
            this.completedDateEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.billingStageBindingSource, "CompletedOn", true));
            this.completedDateEdit.EditValue = null;
            this.completedDateEdit.Enabled = false;
            this.completedDateEdit.Location = new System.Drawing.Point(128, 232);
            this.completedDateEdit.Margin = new System.Windows.Forms.Padding(4);
            this.completedDateEdit.Name = "completedDateEdit";
            this.completedDateEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.completedDateEdit.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.completedDateEdit.Size = new System.Drawing.Size(125, 22);
            this.completedDateEdit.TabIndex = 6;
            // 
            // commencedCheckEdit
            // 
            this.commencedCheckEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.billingStageBindingSource, "IsCommenced", true));
            this.commencedCheckEdit.Location = new System.Drawing.Point(0, 200);
            this.commencedCheckEdit.Margin = new System.Windows.Forms.Padding(4);
            this.commencedCheckEdit.Name = "commencedCheckEdit";
            this.commencedCheckEdit.Properties.Caption = "Commenced:";
            this.commencedCheckEdit.Size = new System.Drawing.Size(120, 24);
            this.commencedCheckEdit.TabIndex = 3;
            this.commencedCheckEdit.Validated += new System.EventHandler(this.commencedCheckEdit_CheckedChanged);
            // 
            // labelControl1
            // 
            this.labelControl1.Location = new System.Drawing.Point(0, 299);
            this.labelControl1.Margin = new System.Windows.Forms.Padding(4);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(53, 16);
            this.labelControl1.TabIndex = 8;
            this.labelControl1.Text = "Narration";
            // 
            // completedCheckEdit
            // 
            this.completedCheckEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.billingStageBindingSource, "IsCompleted", true));
            this.completedCheckEdit.Location = new System.Drawing.Point(0, 231);
            this.completedCheckEdit.Margin = new System.Windows.Forms.Padding(4);
            this.completedCheckEdit.Name = "completedCheckEdit";
            this.completedCheckEdit.Properties.Caption = "Completed:";
            this.completedCheckEdit.Size = new System.Drawing.Size(131, 24);
            this.completedCheckEdit.TabIndex = 5;
            this.completedCheckEdit.Validated += new System.EventHandler(this.completedCheckEdit_CheckedChanged);
            // 
            // commencedDateEdit
            // 
            this.commencedDateEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.billingStageBindingSource, "CommencedOn", true));
            this.commencedDateEdit.EditValue = null;
            this.commencedDateEdit.Enabled = false;
            this.commencedDateEdit.Location = new System.Drawing.Point(128, 200);
            this.commencedDateEdit.Margin = new System.Windows.Forms.Padding(4);
            this.commencedDateEdit.MenuManager = this.ribbonControl1;
            this.commencedDateEdit.Name = "commencedDateEdit";
            this.commencedDateEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.commencedDateEdit.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.commencedDateEdit.Size = new System.Drawing.Size(125, 22);
            this.commencedDateEdit.TabIndex = 4;
            // 
            // taskPanelControl
            // 
            this.taskPanelControl.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.taskPanelControl.Controls.Add(this.activityTypeLookUpEdit);
            this.taskPanelControl.Controls.Add(this.disbursementPanel);
            this.taskPanelControl.Controls.Add(this.feesPanel);
            this.taskPanelControl.Controls.Add(this.labelControl5);
            this.taskPanelControl.Location = new System.Drawing.Point(21, 48);
            this.taskPanelControl.Margin = new System.Windows.Forms.Padding(4);
            this.taskPanelControl.Name = "taskPanelControl";
            this.taskPanelControl.Size = new System.Drawing.Size(395, 585);
            this.taskPanelControl.TabIndex = 12;
            this.taskPanelControl.Visible = false;
            // 
            // activityTypeLookUpEdit
            // 
            this.activityTypeLookUpEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.billingStageBindingSource, "ActivityType", true));
            this.activityTypeLookUpEdit.Location = new System.Drawing.Point(128, 15);
            this.activityTypeLookUpEdit.Margin = new System.Windows.Forms.Padding(4);
            this.activityTypeLookUpEdit.Name = "activityTypeLookUpEdit";
            this.activityTypeLookUpEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.activityTypeLookUpEdit.Properties.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("DisplayName", "Display Name", 92, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near, DevExpress.Data.ColumnSortOrder.None, DevExpress.Utils.DefaultBoolean.Default)});
            this.activityTypeLookUpEdit.Properties.DataSource = this.activityTypeBindingSource;
            this.activityTypeLookUpEdit.Properties.DisplayMember = "DisplayName";
            this.activityTypeLookUpEdit.Properties.NullText = "";
            this.activityTypeLookUpEdit.Properties.ValueMember = "Value";
            this.activityTypeLookUpEdit.Size = new System.Drawing.Size(239, 22);
            this.activityTypeLookUpEdit.TabIndex = 16;
            this.activityTypeLookUpEdit.EditValueChanged += new System.EventHandler(this.activityTypeLookUpEdit_EditValueChanged);
            // 
            // activityTypeBindingSource
            // 
            this.activityTypeBindingSource.DataSource = typeof(LANBEREX.Accounting.Interface.Constants.BillingPlanActivityTypeInfo);
            // 
            // disbursementPanel
            // 
            this.disbursementPanel.BackColor = System.Drawing.Color.Transparent;
            this.disbursementPanel.Controls.Add(this.estimatedTotalTextEdit);
            this.disbursementPanel.Controls.Add(this.labelControl6);
            this.disbursementPanel.Controls.Add(this.labelControl7);
            this.disbursementPanel.Controls.Add(this.categoryLookUpEdit);
            this.disbursementPanel.Location = new System.Drawing.Point(14, 48);
            this.disbursementPanel.Margin = new System.Windows.Forms.Padding(4);
            this.disbursementPanel.Name = "disbursementPanel";
            this.disbursementPanel.Size = new System.Drawing.Size(352, 104);
            this.disbursementPanel.TabIndex = 15;
            this.disbursementPanel.Visible = false;
            // 
            // estimatedTotalTextEdit
            // 
            this.estimatedTotalTextEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.billingStageBindingSource, "EstimatedDisbursements", true));
            this.estimatedTotalTextEdit.Location = new System.Drawing.Point(114, 49);
            this.estimatedTotalTextEdit.Margin = new System.Windows.Forms.Padding(4);
            this.estimatedTotalTextEdit.Name = "estimatedTotalTextEdit";
            this.estimatedTotalTextEdit.Properties.DisplayFormat.FormatString = "n2";
            this.estimatedTotalTextEdit.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.estimatedTotalTextEdit.Properties.EditFormat.FormatString = "n2";
            this.estimatedTotalTextEdit.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.estimatedTotalTextEdit.Size = new System.Drawing.Size(125, 22);
            this.estimatedTotalTextEdit.TabIndex = 2;
            // 
            // labelControl6
            // 
            this.labelControl6.AutoEllipsis = true;
            this.labelControl6.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.labelControl6.Location = new System.Drawing.Point(0, 14);
            this.labelControl6.Margin = new System.Windows.Forms.Padding(4);
            this.labelControl6.Name = "labelControl6";
            this.labelControl6.Size = new System.Drawing.Size(106, 28);
            this.labelControl6.TabIndex = 5;
            this.labelControl6.Text = "Category:";
            // 
            // labelControl7
            // 
            this.labelControl7.AutoEllipsis = true;
            this.labelControl7.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.labelControl7.Location = new System.Drawing.Point(0, 46);
            this.labelControl7.Margin = new System.Windows.Forms.Padding(4);
            this.labelControl7.Name = "labelControl7";
            this.labelControl7.Size = new System.Drawing.Size(106, 28);
            this.labelControl7.TabIndex = 5;
            this.labelControl7.Text = "Estimated Total:";
            // 
            // categoryLookUpEdit
            // 
            this.categoryLookUpEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.billingStageBindingSource, "DisbursementCategoryID", true));
            this.categoryLookUpEdit.Location = new System.Drawing.Point(114, 16);
            this.categoryLookUpEdit.Margin = new System.Windows.Forms.Padding(4);
            this.categoryLookUpEdit.Name = "categoryLookUpEdit";
            this.categoryLookUpEdit.Properties.AllowNullInput = DevExpress.Utils.DefaultBoolean.True;
            this.categoryLookUpEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.categoryLookUpEdit.Properties.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("DisbursementCategoryCode", "Code", 189, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near, DevExpress.Data.ColumnSortOrder.None, DevExpress.Utils.DefaultBoolean.Default),
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("DisbursementCategoryName", "Name", 191, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near, DevExpress.Data.ColumnSortOrder.None, DevExpress.Utils.DefaultBoolean.Default),
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("Description", "Description", 79, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near, DevExpress.Data.ColumnSortOrder.None, DevExpress.Utils.DefaultBoolean.Default)});
            this.categoryLookUpEdit.Properties.DataSource = this.disbursementCategoriesBindingSource;
            this.categoryLookUpEdit.Properties.DisplayMember = "DisbursementCategoryName";
            this.categoryLookUpEdit.Properties.NullText = "[All categories]";
            this.categoryLookUpEdit.Properties.PopupSizeable = false;
            this.categoryLookUpEdit.Properties.ValueMember = "DisbursementCategoryID";
            this.categoryLookUpEdit.Size = new System.Drawing.Size(239, 22);
            this.categoryLookUpEdit.TabIndex = 11;
            // 
            // disbursementCategoriesBindingSource
            // 
            this.disbursementCategoriesBindingSource.DataSource = typeof(LANBEREX.SmartClient.Accounting.BusinessEntities.FormattedDisbursementCategory);
            // 
            // feesPanel
            // 
            this.feesPanel.BackColor = System.Drawing.Color.Transparent;
            this.feesPanel.Controls.Add(this.jobTitleComboBoxEdit);
            this.feesPanel.Controls.Add(this.billingGradeLookUpEdit);
            this.feesPanel.Controls.Add(this.textEdit4);
            this.feesPanel.Controls.Add(this.labelControl3);
            this.feesPanel.Controls.Add(this.billingGradeLabelControl);
            this.feesPanel.Controls.Add(this.labelControl4);
            this.feesPanel.Location = new System.Drawing.Point(14, 48);
            this.feesPanel.Margin = new System.Windows.Forms.Padding(4);
            this.feesPanel.Name = "feesPanel";
            this.feesPanel.Size = new System.Drawing.Size(352, 125);
            this.feesPanel.TabIndex = 14;
            this.feesPanel.Visible = false;
            // 
            // jobTitleComboBoxEdit
            // 
            this.jobTitleComboBoxEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.billingStageBindingSource, "JobTitle", true));
            this.jobTitleComboBoxEdit.Location = new System.Drawing.Point(114, 49);
            this.jobTitleComboBoxEdit.Margin = new System.Windows.Forms.Padding(4);
            this.jobTitleComboBoxEdit.Name = "jobTitleComboBoxEdit";
            this.jobTitleComboBoxEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo),
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Clear)});
            this.jobTitleComboBoxEdit.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            this.jobTitleComboBoxEdit.Size = new System.Drawing.Size(239, 22);
            this.jobTitleComboBoxEdit.TabIndex = 11;
            // 
            // billingGradeLookUpEdit
            // 
            this.billingGradeLookUpEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.billingStageBindingSource, "BillingGradeID", true));
            this.billingGradeLookUpEdit.Location = new System.Drawing.Point(114, 16);
            this.billingGradeLookUpEdit.Margin = new System.Windows.Forms.Padding(4);
            this.billingGradeLookUpEdit.Name = "billingGradeLookUpEdit";
            this.billingGradeLookUpEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo),
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Clear)});
            this.billingGradeLookUpEdit.Properties.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("BillingGradeName", "Name", 37, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near, DevExpress.Data.ColumnSortOrder.None, DevExpress.Utils.DefaultBoolean.Default),
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("BillingGradeDescription", "Description", 87, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near, DevExpress.Data.ColumnSortOrder.None, DevExpress.Utils.DefaultBoolean.Default)});
            this.billingGradeLookUpEdit.Properties.DataSource = this.billingGradeBindingSource;
            this.billingGradeLookUpEdit.Properties.DisplayMember = "BillingGradeName";
            this.billingGradeLookUpEdit.Properties.NullText = "";
            this.billingGradeLookUpEdit.Properties.ValueMember = "BillingGradeID";
            this.billingGradeLookUpEdit.Size = new System.Drawing.Size(239, 22);
            this.billingGradeLookUpEdit.TabIndex = 11;
            // 
            // billingGradeBindingSource
            // 
            this.billingGradeBindingSource.DataSource = typeof(LANBEREX.SmartClient.Accounting.BusinessEntities.FormattedBillingGrade);
            // 
            // textEdit4
            // 
            this.textEdit4.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.billingStageBindingSource, "EstimatedHours", true));
            this.textEdit4.Location = new System.Drawing.Point(114, 81);
            this.textEdit4.Margin = new System.Windows.Forms.Padding(4);
            this.textEdit4.Name = "textEdit4";
            this.textEdit4.Properties.DisplayFormat.FormatString = "n2";
            this.textEdit4.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.textEdit4.Properties.EditFormat.FormatString = "n2";
            this.textEdit4.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.textEdit4.Size = new System.Drawing.Size(125, 22);
            this.textEdit4.TabIndex = 2;
            // 
            // labelControl3
            // 
            this.labelControl3.AutoEllipsis = true;
            this.labelControl3.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.labelControl3.Location = new System.Drawing.Point(0, 46);
            this.labelControl3.Margin = new System.Windows.Forms.Padding(4);
            this.labelControl3.Name = "labelControl3";
            this.labelControl3.Size = new System.Drawing.Size(106, 28);
            this.labelControl3.TabIndex = 5;
            this.labelControl3.Text = "Job Title:";
            // 
            // billingGradeLabelControl
            // 
            this.billingGradeLabelControl.AutoEllipsis = true;
            this.billingGradeLabelControl.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.billingGradeLabelControl.Location = new System.Drawing.Point(0, 14);
            this.billingGradeLabelControl.Margin = new System.Windows.Forms.Padding(4);
            this.billingGradeLabelControl.Name = "billingGradeLabelControl";
            this.billingGradeLabelControl.Size = new System.Drawing.Size(106, 28);
            this.billingGradeLabelControl.TabIndex = 5;
            this.billingGradeLabelControl.Text = "Billing Grade:";
            // 
            // labelControl4
            // 
            this.labelControl4.AutoEllipsis = true;
            this.labelControl4.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.labelControl4.Location = new System.Drawing.Point(0, 79);
            this.labelControl4.Margin = new System.Windows.Forms.Padding(4);
            this.labelControl4.Name = "labelControl4";
            this.labelControl4.Size = new System.Drawing.Size(106, 28);
            this.labelControl4.TabIndex = 5;
            this.labelControl4.Text = "Estimated Hours:";
            // 
            // labelControl5
            // 
            this.labelControl5.AutoEllipsis = true;
            this.labelControl5.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.labelControl5.Location = new System.Drawing.Point(14, 12);
            this.labelControl5.Margin = new System.Windows.Forms.Padding(4);
            this.labelControl5.Name = "labelControl5";
            this.labelControl5.Size = new System.Drawing.Size(106, 28);
            this.labelControl5.TabIndex = 13;
            this.labelControl5.Text = "Activity:";
            // 
            // ribbonControl2
            // 
            this.ribbonControl2.EmptyAreaImageOptions.ImagePadding = new System.Windows.Forms.Padding(37);
            this.ribbonControl2.ExpandCollapseItem.Id = 0;
            this.ribbonControl2.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.ribbonControl2.ExpandCollapseItem,
            this.ribbonControl2.SearchEditItem,
            this.applyPlanBarButtonItem,
            this.printAllBarButtonItem,
            this.savePlanBarButton,
            this.reloadBarButton,
            this.printBarButtonItem});
            this.ribbonControl2.Location = new System.Drawing.Point(0, 0);
            this.ribbonControl2.Margin = new System.Windows.Forms.Padding(4);
            this.ribbonControl2.MaxItemId = 5;
            this.ribbonControl2.Name = "ribbonControl2";
            this.ribbonControl2.OptionsMenuMinWidth = 412;
            this.ribbonControl2.Pages.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPage[] {
            this.billingPlanRibbonPage});
            this.ribbonControl2.ShowPageHeadersMode = DevExpress.XtraBars.Ribbon.ShowPageHeadersMode.Show;
            this.ribbonControl2.Size = new System.Drawing.Size(1328, 122);
            this.ribbonControl2.ToolbarLocation = DevExpress.XtraBars.Ribbon.RibbonQuickAccessToolbarLocation.Hidden;
            this.ribbonControl2.Visible = false;
            // 
            // applyPlanBarButtonItem
            // 
            this.applyPlanBarButtonItem.Caption = "Apply Plan";
            this.applyPlanBarButtonItem.Id = 0;
            this.applyPlanBarButtonItem.ImageOptions.Image = global::LANBEREX.SmartClient.Accounting.IconResources.Print_32;
            this.applyPlanBarButtonItem.Name = "applyPlanBarButtonItem";
            this.applyPlanBarButtonItem.RibbonStyle = ((DevExpress.XtraBars.Ribbon.RibbonItemStyles)(((DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large | DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText)
            | DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithoutText)));
            // 
            // printAllBarButtonItem
            // 
            this.printAllBarButtonItem.Caption = "Print All File Notes";
            this.printAllBarButtonItem.Id = 1;
            this.printAllBarButtonItem.ImageOptions.Image = global::LANBEREX.SmartClient.Accounting.IconResources.PrintAll_32;
            this.printAllBarButtonItem.Name = "printAllBarButtonItem";
            this.printAllBarButtonItem.RibbonStyle = ((DevExpress.XtraBars.Ribbon.RibbonItemStyles)(((DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large | DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText)
            | DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithoutText)));
            // 
            // savePlanBarButton
            // 
            this.savePlanBarButton.Caption = "Save Plan";
            this.savePlanBarButton.Id = 2;
            this.savePlanBarButton.ImageOptions.Image = global::LANBEREX.SmartClient.Accounting.IconResources.SaveAccept_32;
            this.savePlanBarButton.Name = "savePlanBarButton";
            this.savePlanBarButton.RibbonStyle = ((DevExpress.XtraBars.Ribbon.RibbonItemStyles)(((DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large | DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText)
            | DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithoutText)));
            this.savePlanBarButton.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            this.savePlanBarButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.savePlanBarButton_ItemClick);
            // 
            // reloadBarButton
            // 
            this.reloadBarButton.Caption = "Reload";
            this.reloadBarButton.Id = 3;
            this.reloadBarButton.ImageOptions.Image = global::LANBEREX.SmartClient.Accounting.IconResources.Refresh_16;
            this.reloadBarButton.ImageOptions.LargeImage = global::LANBEREX.SmartClient.Accounting.IconResources.Refresh_32;
            this.reloadBarButton.Name = "reloadBarButton";
            this.reloadBarButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.reloadBarButton_ItemClick);
            // 
            // printBarButtonItem
            // 
            this.printBarButtonItem.Caption = "Print Plan";
            this.printBarButtonItem.Id = 4;
            this.printBarButtonItem.ImageOptions.Image = global::LANBEREX.SmartClient.Accounting.IconResources.Print_16;
            this.printBarButtonItem.ImageOptions.LargeImage = global::LANBEREX.SmartClient.Accounting.IconResources.Print_32;
            this.printBarButtonItem.Name = "printBarButtonItem";
            this.printBarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.printBarButtonItem_ItemClick);
            // 
            // billingPlanRibbonPage
            // 
            this.billingPlanRibbonPage.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] {
            this.billingPlanRibbonPageGroup});
            this.billingPlanRibbonPage.Name = "billingPlanRibbonPage";
            this.billingPlanRibbonPage.Text = "Billing Plan";
            // 
            // billingPlanRibbonPageGroup
            // 
            this.billingPlanRibbonPageGroup.CaptionButtonVisible = DevExpress.Utils.DefaultBoolean.False;
            this.billingPlanRibbonPageGroup.ItemLinks.Add(this.savePlanBarButton);
            this.billingPlanRibbonPageGroup.ItemLinks.Add(this.reloadBarButton);
            this.billingPlanRibbonPageGroup.ItemLinks.Add(this.printBarButtonItem);
            this.billingPlanRibbonPageGroup.Name = "billingPlanRibbonPageGroup";
            this.billingPlanRibbonPageGroup.Text = "Billing Plan";
            // 
            // childStagesBindingSource
            // 
            this.childStagesBindingSource.DataMember = "ChildStages";
            this.childStagesBindingSource.DataSource = this.billingStageBindingSource;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.removeButton);
            this.panel1.Controls.Add(this.addTaskButton);
            this.panel1.Controls.Add(this.addStageButton);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 786);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(1279, 38);
            this.panel1.TabIndex = 4;
            // 
            // MatterBillingPlanView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(120F, 120F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.matterBillingPlanTabControl);
            this.Controls.Add(this.ribbonControl2);
            this.Controls.Add(this.ribbonControl1);
            this.Margin = new System.Windows.Forms.Padding(5);
            this.MinimumSize = new System.Drawing.Size(700, 350);
            this.Name = "MatterBillingPlanView";
            this.Size = new System.Drawing.Size(1328, 892);
            ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.summaryBillingPlanBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ribbonControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.matterBillingPlanTabControl)).EndInit();
            this.matterBillingPlanTabControl.ResumeLayout(false);
            this.summaryTabPage.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.matterBillingPlanGroupControl)).EndInit();
            this.matterBillingPlanGroupControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.matterBillingPlanGridControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.matterBillingPlanGridView)).EndInit();
            this.billingPlanTabPage.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.groupControl)).EndInit();
            this.groupControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.groupControl2)).EndInit();
            this.groupControl2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.mandatoryStagesCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.billingPlanLookUpEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.planBindingSource)).EndInit();
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.stageTreeList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.standardCheckEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.decimalTextEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemDateEdit1.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemDateEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemDateEdit2.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemDateEdit2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemImageComboBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemProgressBar1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.blankEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl2)).EndInit();
            this.panelControl2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.billingStageBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.stageDetailsPanel)).EndInit();
            this.stageDetailsPanel.ResumeLayout(false);
            this.stageDetailsPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fixedFeeCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.templateLookUpEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.templateBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.fixedFeePanelControl)).EndInit();
            this.fixedFeePanelControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.adjustToValueCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rangePanelControl)).EndInit();
            this.rangePanelControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.textEdit2.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEdit3.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.fixedRadioEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.fixedAmountTextEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rangeRadioEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.memoEdit1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.isInvoicedCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.completedDateEdit.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.completedDateEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.commencedCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.completedCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.commencedDateEdit.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.commencedDateEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.taskPanelControl)).EndInit();
            this.taskPanelControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.activityTypeLookUpEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.activityTypeBindingSource)).EndInit();
            this.disbursementPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.estimatedTotalTextEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.categoryLookUpEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.disbursementCategoriesBindingSource)).EndInit();
            this.feesPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.jobTitleComboBoxEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.billingGradeLookUpEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.billingGradeBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEdit4.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ribbonControl2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.childStagesBindingSource)).EndInit();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private DevExpress.XtraEditors.GroupControl groupControl;
        private DevExpress.XtraEditors.GroupControl groupControl2;
        private DevExpress.XtraBars.Ribbon.RibbonControl ribbonControl1;
        private DevExpress.XtraBars.BarCheckItem fileNotesBarCheckItem;
        private DevExpress.XtraBars.Ribbon.RibbonControl ribbonControl2;
        private DevExpress.XtraBars.Ribbon.RibbonPage billingPlanRibbonPage;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroup1;
        private DevExpress.XtraBars.BarButtonItem applyPlanBarButtonItem;
        private DevExpress.XtraBars.BarButtonItem printAllBarButtonItem;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private DevExpress.XtraEditors.SimpleButton applyButton;
        private DevExpress.XtraEditors.LookUpEdit billingPlanLookUpEdit;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.MemoEdit memoEdit1;
        private DevExpress.XtraEditors.LabelControl stageNameLabelControl;
        private DevExpress.XtraEditors.CheckEdit fixedFeeCheckEdit;
        private DevExpress.XtraEditors.CheckEdit rangeRadioEdit;
        private DevExpress.XtraEditors.CheckEdit fixedRadioEdit;
        private DevExpress.XtraEditors.TextEdit fixedAmountTextEdit;
        private DevExpress.XtraEditors.TextEdit textEdit3;
        private DevExpress.XtraEditors.TextEdit textEdit2;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private DevExpress.XtraEditors.DateEdit completedDateEdit;
        private DevExpress.XtraEditors.DateEdit commencedDateEdit;
        private DevExpress.XtraEditors.CheckEdit completedCheckEdit;
        private DevExpress.XtraEditors.CheckEdit commencedCheckEdit;
        private DevExpress.XtraEditors.CheckEdit isInvoicedCheckEdit;
        private DevExpress.XtraEditors.PanelControl fixedFeePanelControl;
        private DevExpress.XtraEditors.PanelControl rangePanelControl;
        private DevExpress.XtraEditors.PanelControl panelControl2;
        private DevExpress.XtraEditors.SimpleButton removeButton;
        private DevExpress.XtraEditors.SimpleButton addStageButton;
        private System.Windows.Forms.BindingSource planBindingSource;
        private DevExpress.XtraBars.BarButtonItem savePlanBarButton;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup billingPlanRibbonPageGroup;
        private DevExpress.XtraEditors.CheckEdit adjustToValueCheckEdit;
        private System.Windows.Forms.BindingSource templateBindingSource;
        private DevExpress.XtraEditors.LookUpEdit templateLookUpEdit;
        private DevExpress.XtraTreeList.TreeList stageTreeList;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colStageName1;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colDescription1;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colFeesFixed1;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit standardCheckEdit;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colAdjustToValue;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colFeesValue1;
        private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit decimalTextEdit;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colFeesMinimum1;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colFeesMaximum1;
        private DevExpress.XtraEditors.Repository.RepositoryItemDateEdit repositoryItemDateEdit1;
        private DevExpress.XtraEditors.Repository.RepositoryItemDateEdit repositoryItemDateEdit2;
        private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox repositoryItemImageComboBox1;
        private DevExpress.XtraEditors.Repository.RepositoryItemProgressBar repositoryItemProgressBar1;
        private System.Windows.Forms.BindingSource billingStageBindingSource;
        private DevExpress.XtraEditors.SimpleButton addTaskButton;
        private DevExpress.XtraEditors.PanelControl stageDetailsPanel;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colCommenced;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colCompleted;
        private DevExpress.XtraBars.BarButtonItem reloadBarButton;
        private DevExpress.XtraEditors.PanelControl taskPanelControl;
        private DevExpress.XtraEditors.LabelControl labelControl4;
        private DevExpress.XtraEditors.LabelControl labelControl3;
        private DevExpress.XtraEditors.LabelControl billingGradeLabelControl;
        private DevExpress.XtraEditors.TextEdit textEdit4;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colCost;
        private DevExpress.XtraEditors.ComboBoxEdit jobTitleComboBoxEdit;
        private DevExpress.XtraEditors.LookUpEdit billingGradeLookUpEdit;
        private DevExpress.XtraBars.BarButtonItem printBarButtonItem;
        private DevExpress.XtraEditors.LabelControl labelControl5;
        private System.Windows.Forms.BindingSource activityTypeBindingSource;
        private System.Windows.Forms.BindingSource billingGradeBindingSource;
        private System.Windows.Forms.Panel feesPanel;
        private System.Windows.Forms.Panel disbursementPanel;
        private DevExpress.XtraEditors.TextEdit estimatedTotalTextEdit;
        private DevExpress.XtraEditors.LabelControl labelControl6;
        private DevExpress.XtraEditors.LabelControl labelControl7;
        private System.Windows.Forms.BindingSource disbursementCategoriesBindingSource;
        private System.Windows.Forms.BindingSource childStagesBindingSource;
        private DevExpress.XtraEditors.LookUpEdit activityTypeLookUpEdit;
        private DevExpress.XtraEditors.LookUpEdit categoryLookUpEdit;
        private System.Windows.Forms.BindingSource summaryBillingPlanBindingSource;
        private DevExpress.XtraGrid.Columns.GridColumn colStageName;
        private DevExpress.XtraGrid.Columns.GridColumn colEstimatedFees;
        private DevExpress.XtraGrid.Columns.GridColumn colActualFees;
        private DevExpress.XtraGrid.Columns.GridColumn colEstimatedDisbursement;
        private DevExpress.XtraGrid.Columns.GridColumn colActualDisbursement;
        private DevExpress.XtraGrid.Columns.GridColumn colStatus;
        private DevExpress.XtraGrid.Columns.GridColumn colDate;
        private DevExpress.XtraTab.XtraTabControl matterBillingPlanTabControl;
        private DevExpress.XtraTab.XtraTabPage summaryTabPage;
        private DevExpress.XtraTab.XtraTabPage billingPlanTabPage;
        private DevExpress.XtraEditors.GroupControl matterBillingPlanGroupControl;
        private DevExpress.XtraGrid.GridControl matterBillingPlanGridControl;
        private DevExpress.XtraGrid.Views.Grid.GridView matterBillingPlanGridView;
        private DevExpress.XtraEditors.CheckEdit mandatoryStagesCheckEdit;
        private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit blankEdit;
        private System.Windows.Forms.Panel panel1;
    }
}

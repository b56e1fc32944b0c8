namespace LANBEREX.SmartClient.Accounting.Views
{
    partial class MatterFinancialSummaryView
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MatterFinancialSummaryView));
            this.groupControl1 = new DevExpress.XtraEditors.GroupControl();
            this.navBarControl = new DevExpress.XtraNavBar.NavBarControl();
            this.navBarGroup1 = new DevExpress.XtraNavBar.NavBarGroup();
            this.navBarGroupControlContainer1 = new DevExpress.XtraNavBar.NavBarGroupControlContainer();
            this.ribbonControl1 = new DevExpress.XtraBars.Ribbon.RibbonControl();
            this.budgetFinanceBarCheckItem = new DevExpress.XtraBars.BarCheckItem();
            this.summaryReportBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.preBillReportBarButton = new DevExpress.XtraBars.BarButtonItem();
            this.combinedLedgerBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.ribbonPage1 = new DevExpress.XtraBars.Ribbon.RibbonPage();
            this.financeBudgetRibbonPageGroup = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.feesCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.feeTextEdit = new DevExpress.XtraEditors.TextEdit();
            this.accountingMatterBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.disbursementCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.disbursementTextEdit = new DevExpress.XtraEditors.TextEdit();
            this.navBarGroupControlContainer2 = new DevExpress.XtraNavBar.NavBarGroupControlContainer();
            this.debtorGridControl = new DevExpress.XtraGrid.GridControl();
            this.invoiceAgedBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.debtorGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridColumn1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn2 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn3 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn4 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.splitterControl1 = new DevExpress.XtraEditors.SplitterControl();
            this.summaryGridControl = new DevExpress.XtraGrid.GridControl();
            this.summaryBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.summaryGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colSummaryName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colSummaryValue = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colSummaryTax = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colTotal = new DevExpress.XtraGrid.Columns.GridColumn();
            this.navBarGroupControlContainer3 = new DevExpress.XtraNavBar.NavBarGroupControlContainer();
            this.templateLookUpEdit = new DevExpress.XtraEditors.LookUpEdit();
            this.invoiceTemplatesBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.labelControl9 = new DevExpress.XtraEditors.LabelControl();
            this.billingRateSetLookUpEdit = new DevExpress.XtraEditors.LookUpEdit();
            this.rateSetBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.labelControl8 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl4 = new DevExpress.XtraEditors.LabelControl();
            this.setLookUpEdit = new DevExpress.XtraEditors.LookUpEdit();
            this.labelControl6 = new DevExpress.XtraEditors.LabelControl();
            this.debtorPlanLookUpEdit = new DevExpress.XtraEditors.LookUpEdit();
            this.planBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.billingRateConfigPanel = new DevExpress.XtraEditors.PanelControl();
            this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
            this.toolTipController1 = new DevExpress.Utils.ToolTipController(this.components);
            this.navBarGroupControlContainer4 = new DevExpress.XtraNavBar.NavBarGroupControlContainer();
            this.costCentreLookUpEdit = new DevExpress.XtraEditors.LookUpEdit();
            this.costCentreBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.labelControl5 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl7 = new DevExpress.XtraEditors.LabelControl();
            this.navBarGroup2 = new DevExpress.XtraNavBar.NavBarGroup();
            this.navBarGroup3 = new DevExpress.XtraNavBar.NavBarGroup();
            this.costCentreNavBarGroup = new DevExpress.XtraNavBar.NavBarGroup();
            ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).BeginInit();
            this.groupControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.navBarControl)).BeginInit();
            this.navBarControl.SuspendLayout();
            this.navBarGroupControlContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ribbonControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.feesCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.feeTextEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.accountingMatterBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.disbursementCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.disbursementTextEdit.Properties)).BeginInit();
            this.navBarGroupControlContainer2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.debtorGridControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.invoiceAgedBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.debtorGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.summaryGridControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.summaryBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.summaryGridView)).BeginInit();
            this.navBarGroupControlContainer3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.templateLookUpEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.invoiceTemplatesBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.billingRateSetLookUpEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rateSetBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.setLookUpEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.debtorPlanLookUpEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.planBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.billingRateConfigPanel)).BeginInit();
            this.navBarGroupControlContainer4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.costCentreLookUpEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.costCentreBindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // groupControl1
            // 
            this.groupControl1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.groupControl1.Controls.Add(this.navBarControl);
            this.groupControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupControl1.Location = new System.Drawing.Point(3, 103);
            this.groupControl1.Margin = new System.Windows.Forms.Padding(0);
            this.groupControl1.Name = "groupControl1";
            this.groupControl1.ShowCaption = false;
            this.groupControl1.Size = new System.Drawing.Size(855, 559);
            this.groupControl1.TabIndex = 0;
            this.groupControl1.Text = "groupControl1";
            // 
            // navBarControl
            // 
            this.navBarControl.ActiveGroup = this.navBarGroup1;
            this.navBarControl.ContentButtonHint = null;
            this.navBarControl.Controls.Add(this.navBarGroupControlContainer1);
            this.navBarControl.Controls.Add(this.navBarGroupControlContainer2);
            this.navBarControl.Controls.Add(this.navBarGroupControlContainer3);
            this.navBarControl.Controls.Add(this.navBarGroupControlContainer4);
            this.navBarControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.navBarControl.Groups.AddRange(new DevExpress.XtraNavBar.NavBarGroup[] {
            this.navBarGroup2,
            this.navBarGroup3,
            this.navBarGroup1,
            this.costCentreNavBarGroup});
            this.navBarControl.Location = new System.Drawing.Point(0, 0);
            this.navBarControl.Name = "navBarControl";
            this.navBarControl.OptionsNavPane.ExpandedWidth = 855;
            this.navBarControl.Size = new System.Drawing.Size(855, 559);
            this.navBarControl.TabIndex = 2;
            this.navBarControl.GroupExpanded += new DevExpress.XtraNavBar.NavBarGroupEventHandler(this.navBarControl_GroupExpanded);
            this.navBarControl.Click += new System.EventHandler(this.navBarControl_Click);
            // 
            // navBarGroup1
            // 
            this.navBarGroup1.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.navBarGroup1.Appearance.Options.UseFont = true;
            this.navBarGroup1.Caption = "Budget";
            this.navBarGroup1.ControlContainer = this.navBarGroupControlContainer1;
            this.navBarGroup1.Expanded = true;
            this.navBarGroup1.GroupClientHeight = 99;
            this.navBarGroup1.GroupStyle = DevExpress.XtraNavBar.NavBarGroupStyle.ControlContainer;
            this.navBarGroup1.Name = "navBarGroup1";
            // 
            // navBarGroupControlContainer1
            // 
            this.navBarGroupControlContainer1.Controls.Add(this.labelControl2);
            this.navBarGroupControlContainer1.Controls.Add(this.feesCheckEdit);
            this.navBarGroupControlContainer1.Controls.Add(this.labelControl1);
            this.navBarGroupControlContainer1.Controls.Add(this.feeTextEdit);
            this.navBarGroupControlContainer1.Controls.Add(this.disbursementCheckEdit);
            this.navBarGroupControlContainer1.Controls.Add(this.disbursementTextEdit);
            this.navBarGroupControlContainer1.Name = "navBarGroupControlContainer1";
            this.navBarGroupControlContainer1.Size = new System.Drawing.Size(855, 99);
            this.navBarGroupControlContainer1.TabIndex = 0;
            // 
            // ribbonControl1
            // 
            this.ribbonControl1.ApplicationButtonText = null;
            this.ribbonControl1.ExpandCollapseItem.Id = 0;
            this.ribbonControl1.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.ribbonControl1.ExpandCollapseItem,
            this.ribbonControl1.SearchEditItem,
            this.budgetFinanceBarCheckItem,
            this.summaryReportBarButtonItem,
            this.preBillReportBarButton,
            this.combinedLedgerBarButtonItem});
            this.ribbonControl1.Location = new System.Drawing.Point(3, 3);
            this.ribbonControl1.MaxItemId = 8;
            this.ribbonControl1.Name = "ribbonControl1";
            this.ribbonControl1.Pages.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPage[] {
            this.ribbonPage1});
            this.ribbonControl1.ShowPageHeadersMode = DevExpress.XtraBars.Ribbon.ShowPageHeadersMode.Show;
            this.ribbonControl1.ShowToolbarCustomizeItem = false;
            this.ribbonControl1.Size = new System.Drawing.Size(855, 100);
            this.ribbonControl1.Toolbar.ShowCustomizeItem = false;
            this.ribbonControl1.ToolbarLocation = DevExpress.XtraBars.Ribbon.RibbonQuickAccessToolbarLocation.Hidden;
            this.ribbonControl1.Visible = false;
            // 
            // budgetFinanceBarCheckItem
            // 
            this.budgetFinanceBarCheckItem.Caption = "Budget && Finances";
            this.budgetFinanceBarCheckItem.Id = 1;
            this.budgetFinanceBarCheckItem.ImageOptions.Image = global::LANBEREX.SmartClient.Accounting.Properties.Resources.scroll;
            this.budgetFinanceBarCheckItem.ImageOptions.LargeImage = global::LANBEREX.SmartClient.Accounting.Properties.Resources.scroll1;
            this.budgetFinanceBarCheckItem.Name = "budgetFinanceBarCheckItem";
            // 
            // summaryReportBarButtonItem
            // 
            this.summaryReportBarButtonItem.Caption = "Details Report";
            this.summaryReportBarButtonItem.Id = 4;
            this.summaryReportBarButtonItem.ImageOptions.Image = global::LANBEREX.SmartClient.Accounting.IconResources.Accounting_Options_32;
            this.summaryReportBarButtonItem.Name = "summaryReportBarButtonItem";
            this.summaryReportBarButtonItem.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
            this.summaryReportBarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.summaryReportBarButtonItem_ItemClick);
            // 
            // preBillReportBarButton
            // 
            this.preBillReportBarButton.Caption = "Pre-Bill Report";
            this.preBillReportBarButton.Id = 6;
            this.preBillReportBarButton.ImageOptions.Image = global::LANBEREX.SmartClient.Accounting.IconResources.Accounting_Options_32;
            this.preBillReportBarButton.Name = "preBillReportBarButton";
            this.preBillReportBarButton.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
            this.preBillReportBarButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.preBillReportBarButton_ItemClick);
            // 
            // combinedLedgerBarButtonItem
            // 
            this.combinedLedgerBarButtonItem.Caption = "Combined Ledger Report";
            this.combinedLedgerBarButtonItem.Id = 7;
            this.combinedLedgerBarButtonItem.ImageOptions.Image = global::LANBEREX.SmartClient.Accounting.IconResources.Accounting_Options_32;
            this.combinedLedgerBarButtonItem.Name = "combinedLedgerBarButtonItem";
            this.combinedLedgerBarButtonItem.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
            this.combinedLedgerBarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.combinedLedgerBarButtonItem_ItemClick);
            // 
            // ribbonPage1
            // 
            this.ribbonPage1.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] {
            this.financeBudgetRibbonPageGroup});
            this.ribbonPage1.Name = "ribbonPage1";
            this.ribbonPage1.Text = "ribbonPage1";
            // 
            // financeBudgetRibbonPageGroup
            // 
            this.financeBudgetRibbonPageGroup.AllowTextClipping = false;
            this.financeBudgetRibbonPageGroup.CaptionButtonVisible = DevExpress.Utils.DefaultBoolean.False;
            this.financeBudgetRibbonPageGroup.ItemLinks.Add(this.summaryReportBarButtonItem);
            this.financeBudgetRibbonPageGroup.ItemLinks.Add(this.preBillReportBarButton);
            this.financeBudgetRibbonPageGroup.ItemLinks.Add(this.combinedLedgerBarButtonItem);
            this.financeBudgetRibbonPageGroup.Name = "financeBudgetRibbonPageGroup";
            this.financeBudgetRibbonPageGroup.Text = "Reports";
            // 
            // labelControl2
            // 
            this.labelControl2.Location = new System.Drawing.Point(333, 36);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new System.Drawing.Size(358, 13);
            this.labelControl2.TabIndex = 4;
            this.labelControl2.Text = "excl tax (includes cost recoveries, incurred and anticipated disbursements)";
            // 
            // feesCheckEdit
            // 
            this.feesCheckEdit.Location = new System.Drawing.Point(8, 7);
            this.feesCheckEdit.Name = "feesCheckEdit";
            this.feesCheckEdit.Properties.Caption = "Warn when approaching estimated fee";
            this.feesCheckEdit.Size = new System.Drawing.Size(218, 20);
            this.feesCheckEdit.TabIndex = 0;
            this.feesCheckEdit.CheckedChanged += new System.EventHandler(this.feesCheckEdit_CheckedChanged);
            // 
            // labelControl1
            // 
            this.labelControl1.Location = new System.Drawing.Point(333, 10);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(38, 13);
            this.labelControl1.TabIndex = 4;
            this.labelControl1.Text = "excl tax";
            // 
            // feeTextEdit
            // 
            this.feeTextEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.accountingMatterBindingSource, "FeesEstimate", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.feeTextEdit.Location = new System.Drawing.Point(227, 7);
            this.feeTextEdit.Name = "feeTextEdit";
            this.feeTextEdit.Properties.DisplayFormat.FormatString = "c";
            this.feeTextEdit.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.feeTextEdit.Size = new System.Drawing.Size(100, 20);
            this.feeTextEdit.TabIndex = 1;
            this.feeTextEdit.ParseEditValue += new DevExpress.XtraEditors.Controls.ConvertEditValueEventHandler(this.feeTextEdit_ParseEditValue);
            // 
            // accountingMatterBindingSource
            // 
            this.accountingMatterBindingSource.DataSource = typeof(LANBEREX.SmartClient.Accounting.BusinessEntities.FormattedAccountingMatter);
            // 
            // disbursementCheckEdit
            // 
            this.disbursementCheckEdit.Location = new System.Drawing.Point(8, 33);
            this.disbursementCheckEdit.Name = "disbursementCheckEdit";
            this.disbursementCheckEdit.Properties.Caption = "Warn when expenses amount exceeds";
            this.disbursementCheckEdit.Size = new System.Drawing.Size(213, 20);
            this.disbursementCheckEdit.TabIndex = 2;
            this.disbursementCheckEdit.CheckedChanged += new System.EventHandler(this.disbursementCheckEdit_CheckedChanged);
            // 
            // disbursementTextEdit
            // 
            this.disbursementTextEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.accountingMatterBindingSource, "DisbursementsEstimate", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.disbursementTextEdit.Location = new System.Drawing.Point(227, 33);
            this.disbursementTextEdit.Name = "disbursementTextEdit";
            this.disbursementTextEdit.Properties.DisplayFormat.FormatString = "c";
            this.disbursementTextEdit.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.disbursementTextEdit.Size = new System.Drawing.Size(100, 20);
            this.disbursementTextEdit.TabIndex = 3;
            this.disbursementTextEdit.ParseEditValue += new DevExpress.XtraEditors.Controls.ConvertEditValueEventHandler(this.feeTextEdit_ParseEditValue);
            // 
            // navBarGroupControlContainer2
            // 
            this.navBarGroupControlContainer2.Controls.Add(this.debtorGridControl);
            this.navBarGroupControlContainer2.Controls.Add(this.splitterControl1);
            this.navBarGroupControlContainer2.Controls.Add(this.summaryGridControl);
            this.navBarGroupControlContainer2.Name = "navBarGroupControlContainer2";
            this.navBarGroupControlContainer2.Padding = new System.Windows.Forms.Padding(5);
            this.navBarGroupControlContainer2.Size = new System.Drawing.Size(855, 337);
            this.navBarGroupControlContainer2.TabIndex = 1;
            // 
            // debtorGridControl
            // 
            this.debtorGridControl.DataSource = this.invoiceAgedBindingSource;
            this.debtorGridControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.debtorGridControl.Location = new System.Drawing.Point(450, 5);
            this.debtorGridControl.MainView = this.debtorGridView;
            this.debtorGridControl.Name = "debtorGridControl";
            this.debtorGridControl.Size = new System.Drawing.Size(400, 327);
            this.debtorGridControl.TabIndex = 1;
            this.debtorGridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.debtorGridView});
            // 
            // invoiceAgedBindingSource
            // 
            this.invoiceAgedBindingSource.DataSource = typeof(LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities.NameValuePair);
            // 
            // debtorGridView
            // 
            this.debtorGridView.ColumnPanelRowHeight = 25;
            this.debtorGridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumn1,
            this.gridColumn2,
            this.gridColumn3,
            this.gridColumn4});
            this.debtorGridView.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.None;
            this.debtorGridView.GridControl = this.debtorGridControl;
            this.debtorGridView.Name = "debtorGridView";
            this.debtorGridView.OptionsBehavior.Editable = false;
            this.debtorGridView.OptionsCustomization.AllowGroup = false;
            this.debtorGridView.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.debtorGridView.OptionsSelection.EnableAppearanceFocusedRow = false;
            this.debtorGridView.OptionsView.ShowGroupPanel = false;
            this.debtorGridView.OptionsView.ShowIndicator = false;
            this.debtorGridView.RowHeight = 25;
            // 
            // gridColumn1
            // 
            this.gridColumn1.AppearanceCell.BackColor = System.Drawing.Color.WhiteSmoke;
            this.gridColumn1.AppearanceCell.Options.UseBackColor = true;
            this.gridColumn1.Caption = "Debt Age";
            this.gridColumn1.FieldName = "Name";
            this.gridColumn1.Name = "gridColumn1";
            this.gridColumn1.OptionsColumn.AllowEdit = false;
            this.gridColumn1.OptionsColumn.AllowFocus = false;
            this.gridColumn1.OptionsColumn.FixedWidth = true;
            this.gridColumn1.Visible = true;
            this.gridColumn1.VisibleIndex = 0;
            this.gridColumn1.Width = 145;
            // 
            // gridColumn2
            // 
            this.gridColumn2.AppearanceCell.Options.UseTextOptions = true;
            this.gridColumn2.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.gridColumn2.Caption = "Invoice Amount";
            this.gridColumn2.DisplayFormat.FormatString = "c2";
            this.gridColumn2.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.gridColumn2.FieldName = "Value";
            this.gridColumn2.Name = "gridColumn2";
            this.gridColumn2.OptionsColumn.AllowEdit = false;
            this.gridColumn2.OptionsColumn.AllowFocus = false;
            this.gridColumn2.Visible = true;
            this.gridColumn2.VisibleIndex = 1;
            this.gridColumn2.Width = 68;
            // 
            // gridColumn3
            // 
            this.gridColumn3.Caption = "Disbursements";
            this.gridColumn3.Name = "gridColumn3";
            this.gridColumn3.OptionsColumn.AllowEdit = false;
            this.gridColumn3.OptionsColumn.AllowFocus = false;
            this.gridColumn3.Width = 68;
            // 
            // gridColumn4
            // 
            this.gridColumn4.Caption = "Anticipated Disbursements";
            this.gridColumn4.Name = "gridColumn4";
            this.gridColumn4.OptionsColumn.AllowEdit = false;
            this.gridColumn4.OptionsColumn.AllowFocus = false;
            this.gridColumn4.Width = 68;
            // 
            // splitterControl1
            // 
            this.splitterControl1.Location = new System.Drawing.Point(440, 5);
            this.splitterControl1.Name = "splitterControl1";
            this.splitterControl1.Size = new System.Drawing.Size(10, 327);
            this.splitterControl1.TabIndex = 2;
            this.splitterControl1.TabStop = false;
            // 
            // summaryGridControl
            // 
            this.summaryGridControl.DataSource = this.summaryBindingSource;
            this.summaryGridControl.Dock = System.Windows.Forms.DockStyle.Left;
            this.summaryGridControl.Location = new System.Drawing.Point(5, 5);
            this.summaryGridControl.MainView = this.summaryGridView;
            this.summaryGridControl.Name = "summaryGridControl";
            this.summaryGridControl.Size = new System.Drawing.Size(435, 327);
            this.summaryGridControl.TabIndex = 0;
            this.summaryGridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.summaryGridView});
            // 
            // summaryBindingSource
            // 
            this.summaryBindingSource.DataSource = typeof(AmountSummaryItem);
            // 
            // summaryGridView
            // 
            this.summaryGridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colSummaryName,
            this.colSummaryValue,
            this.colSummaryTax,
            this.colTotal});
            this.summaryGridView.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.None;
            this.summaryGridView.GridControl = this.summaryGridControl;
            this.summaryGridView.Name = "summaryGridView";
            this.summaryGridView.OptionsBehavior.Editable = false;
            this.summaryGridView.OptionsCustomization.AllowGroup = false;
            this.summaryGridView.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.summaryGridView.OptionsSelection.EnableAppearanceFocusedRow = false;
            this.summaryGridView.OptionsView.ShowGroupPanel = false;
            this.summaryGridView.OptionsView.ShowIndicator = false;
            this.summaryGridView.RowHeight = 25;
            this.summaryGridView.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.colSummaryName, DevExpress.Data.ColumnSortOrder.Ascending)});
            // 
            // colSummaryName
            // 
            this.colSummaryName.AppearanceCell.BackColor = System.Drawing.Color.WhiteSmoke;
            this.colSummaryName.AppearanceCell.Options.UseBackColor = true;
            this.colSummaryName.Caption = "Summary";
            this.colSummaryName.FieldName = "Name";
            this.colSummaryName.Name = "colSummaryName";
            this.colSummaryName.OptionsColumn.AllowEdit = false;
            this.colSummaryName.OptionsColumn.AllowFocus = false;
            this.colSummaryName.OptionsColumn.ReadOnly = true;
            this.colSummaryName.Visible = true;
            this.colSummaryName.VisibleIndex = 0;
            this.colSummaryName.Width = 186;
            // 
            // colSummaryValue
            // 
            this.colSummaryValue.AppearanceCell.Options.UseTextOptions = true;
            this.colSummaryValue.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.colSummaryValue.Caption = "Value";
            this.colSummaryValue.FieldName = "Value";
            this.colSummaryValue.Name = "colSummaryValue";
            this.colSummaryValue.OptionsColumn.FixedWidth = true;
            this.colSummaryValue.OptionsColumn.ReadOnly = true;
            this.colSummaryValue.Visible = true;
            this.colSummaryValue.VisibleIndex = 1;
            this.colSummaryValue.Width = 95;
            // 
            // colSummaryTax
            // 
            this.colSummaryTax.AppearanceCell.Options.UseTextOptions = true;
            this.colSummaryTax.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.colSummaryTax.Caption = "Tax";
            this.colSummaryTax.FieldName = "Tax";
            this.colSummaryTax.Name = "colSummaryTax";
            this.colSummaryTax.OptionsColumn.FixedWidth = true;
            this.colSummaryTax.OptionsColumn.ReadOnly = true;
            this.colSummaryTax.Visible = true;
            this.colSummaryTax.VisibleIndex = 2;
            this.colSummaryTax.Width = 95;
            // 
            // colTotal
            // 
            this.colTotal.AppearanceCell.Options.UseTextOptions = true;
            this.colTotal.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.colTotal.FieldName = "Total";
            this.colTotal.Name = "colTotal";
            this.colTotal.OptionsColumn.FixedWidth = true;
            this.colTotal.OptionsColumn.ReadOnly = true;
            this.colTotal.Visible = true;
            this.colTotal.VisibleIndex = 3;
            this.colTotal.Width = 95;
            // 
            // navBarGroupControlContainer3
            // 
            this.navBarGroupControlContainer3.Controls.Add(this.templateLookUpEdit);
            this.navBarGroupControlContainer3.Controls.Add(this.labelControl9);
            this.navBarGroupControlContainer3.Controls.Add(this.billingRateSetLookUpEdit);
            this.navBarGroupControlContainer3.Controls.Add(this.labelControl8);
            this.navBarGroupControlContainer3.Controls.Add(this.labelControl4);
            this.navBarGroupControlContainer3.Controls.Add(this.setLookUpEdit);
            this.navBarGroupControlContainer3.Controls.Add(this.labelControl6);
            this.navBarGroupControlContainer3.Controls.Add(this.debtorPlanLookUpEdit);
            this.navBarGroupControlContainer3.Controls.Add(this.billingRateConfigPanel);
            this.navBarGroupControlContainer3.Controls.Add(this.labelControl3);
            this.navBarGroupControlContainer3.Name = "navBarGroupControlContainer3";
            this.navBarGroupControlContainer3.Padding = new System.Windows.Forms.Padding(5);
            this.navBarGroupControlContainer3.Size = new System.Drawing.Size(695, 302);
            this.navBarGroupControlContainer3.TabIndex = 2;
            // 
            // templateLookUpEdit
            // 
            this.templateLookUpEdit.Location = new System.Drawing.Point(153, 33);
            this.templateLookUpEdit.Name = "templateLookUpEdit";
            this.templateLookUpEdit.Properties.AllowNullInput = DevExpress.Utils.DefaultBoolean.True;
            this.templateLookUpEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo),
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Delete)});
            this.templateLookUpEdit.Properties.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("Name", "Name", 46, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near, DevExpress.Data.ColumnSortOrder.None, DevExpress.Utils.DefaultBoolean.Default)});
            this.templateLookUpEdit.Properties.DataSource = this.invoiceTemplatesBindingSource;
            this.templateLookUpEdit.Properties.DisplayMember = "Name";
            this.templateLookUpEdit.Properties.NullText = "[Not Set]";
            this.templateLookUpEdit.Properties.ShowFooter = false;
            this.templateLookUpEdit.Properties.ShowHeader = false;
            this.templateLookUpEdit.Properties.ValueMember = "Variation";
            this.templateLookUpEdit.Size = new System.Drawing.Size(204, 20);
            this.templateLookUpEdit.TabIndex = 4;
            this.templateLookUpEdit.Closed += new DevExpress.XtraEditors.Controls.ClosedEventHandler(this.lookUpEdit_Closed);
            // 
            // invoiceTemplatesBindingSource
            // 
            this.invoiceTemplatesBindingSource.DataSource = typeof(ReportVariationInfo);
            // 
            // labelControl9
            // 
            this.labelControl9.Location = new System.Drawing.Point(22, 36);
            this.labelControl9.Name = "labelControl9";
            this.labelControl9.Size = new System.Drawing.Size(124, 13);
            this.labelControl9.TabIndex = 3;
            this.labelControl9.Text = "Default Invoice Template:";
            // 
            // billingRateSetLookUpEdit
            // 
            this.billingRateSetLookUpEdit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.billingRateSetLookUpEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.accountingMatterBindingSource, "BillingRateSetID", true));
            this.billingRateSetLookUpEdit.Location = new System.Drawing.Point(153, 269);
            this.billingRateSetLookUpEdit.Name = "billingRateSetLookUpEdit";
            this.billingRateSetLookUpEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.billingRateSetLookUpEdit.Properties.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("SetName", "Set Name", 5, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near, DevExpress.Data.ColumnSortOrder.None, DevExpress.Utils.DefaultBoolean.Default)});
            this.billingRateSetLookUpEdit.Properties.DataSource = this.rateSetBindingSource;
            this.billingRateSetLookUpEdit.Properties.DisplayMember = "SetName";
            this.billingRateSetLookUpEdit.Properties.NullText = "Default";
            this.billingRateSetLookUpEdit.Properties.ShowFooter = false;
            this.billingRateSetLookUpEdit.Properties.ShowHeader = false;
            this.billingRateSetLookUpEdit.Properties.ValueMember = "RateSetID";
            this.billingRateSetLookUpEdit.Size = new System.Drawing.Size(204, 20);
            toolTipTitleItem1.Text = "Billing Rate Set";
            toolTipItem1.LeftIndent = 6;
            toolTipItem1.Text = resources.GetString("toolTipItem1.Text");
            superToolTip1.Items.Add(toolTipTitleItem1);
            superToolTip1.Items.Add(toolTipItem1);
            this.billingRateSetLookUpEdit.SuperTip = superToolTip1;
            this.billingRateSetLookUpEdit.TabIndex = 9;
            this.billingRateSetLookUpEdit.Closed += new DevExpress.XtraEditors.Controls.ClosedEventHandler(this.billingRateSetLookUpEdit_Closed);
            // 
            // rateSetBindingSource
            // 
            this.rateSetBindingSource.DataSource = typeof(SelbeRa.SmartClient.Accounting.Interface.BusinessEntities.UIRateSet);
            // 
            // labelControl8
            // 
            this.labelControl8.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.labelControl8.Location = new System.Drawing.Point(22, 272);
            this.labelControl8.Name = "labelControl8";
            this.labelControl8.Size = new System.Drawing.Size(75, 13);
            this.labelControl8.TabIndex = 8;
            this.labelControl8.Text = "Billing Rate Set:";
            // 
            // labelControl4
            // 
            this.labelControl4.Location = new System.Drawing.Point(22, 106);
            this.labelControl4.Name = "labelControl4";
            this.labelControl4.Size = new System.Drawing.Size(46, 13);
            this.labelControl4.TabIndex = 6;
            this.labelControl4.Text = "Rate Set:";
            // 
            // setLookUpEdit
            // 
            this.setLookUpEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.accountingMatterBindingSource, "RateSetID", true));
            this.setLookUpEdit.Location = new System.Drawing.Point(153, 103);
            this.setLookUpEdit.Name = "setLookUpEdit";
            this.setLookUpEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.setLookUpEdit.Properties.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("SetName", "Set Name", 5, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near, DevExpress.Data.ColumnSortOrder.None, DevExpress.Utils.DefaultBoolean.Default)});
            this.setLookUpEdit.Properties.DataSource = this.rateSetBindingSource;
            this.setLookUpEdit.Properties.DisplayMember = "SetName";
            this.setLookUpEdit.Properties.NullText = "Default";
            this.setLookUpEdit.Properties.ShowFooter = false;
            this.setLookUpEdit.Properties.ShowHeader = false;
            this.setLookUpEdit.Properties.ValueMember = "RateSetID";
            this.setLookUpEdit.Size = new System.Drawing.Size(204, 20);
            this.setLookUpEdit.TabIndex = 7;
            this.setLookUpEdit.Closed += new DevExpress.XtraEditors.Controls.ClosedEventHandler(this.setLookUpEdit_Closed);
            this.setLookUpEdit.EditValueChanged += new System.EventHandler(this.setLookUpEdit_EditValueChanged);
            this.setLookUpEdit.EditValueChanging += new DevExpress.XtraEditors.Controls.ChangingEventHandler(this.setLookUpEdit_EditValueChanging);
            // 
            // labelControl6
            // 
            this.labelControl6.Location = new System.Drawing.Point(22, 10);
            this.labelControl6.Name = "labelControl6";
            this.labelControl6.Size = new System.Drawing.Size(98, 13);
            this.labelControl6.TabIndex = 0;
            this.labelControl6.Text = "Default Debtor Plan:";
            // 
            // debtorPlanLookUpEdit
            // 
            this.debtorPlanLookUpEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.accountingMatterBindingSource, "DebtorPlanID", true));
            this.debtorPlanLookUpEdit.Location = new System.Drawing.Point(153, 7);
            this.debtorPlanLookUpEdit.Name = "debtorPlanLookUpEdit";
            this.debtorPlanLookUpEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.debtorPlanLookUpEdit.Properties.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("PlanName", "Plan Name", 60, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near, DevExpress.Data.ColumnSortOrder.None, DevExpress.Utils.DefaultBoolean.Default)});
            this.debtorPlanLookUpEdit.Properties.DataSource = this.planBindingSource;
            this.debtorPlanLookUpEdit.Properties.DisplayMember = "PlanName";
            this.debtorPlanLookUpEdit.Properties.NullText = "[Not Set]";
            this.debtorPlanLookUpEdit.Properties.ShowFooter = false;
            this.debtorPlanLookUpEdit.Properties.ShowHeader = false;
            this.debtorPlanLookUpEdit.Properties.ValueMember = "DebtorPlanID";
            this.debtorPlanLookUpEdit.Size = new System.Drawing.Size(204, 20);
            this.debtorPlanLookUpEdit.TabIndex = 1;
            this.debtorPlanLookUpEdit.Closed += new DevExpress.XtraEditors.Controls.ClosedEventHandler(this.lookUpEdit_Closed);
            // 
            // planBindingSource
            // 
            this.planBindingSource.DataSource = typeof(SelbeRa.SmartClient.Accounting.Interface.BusinessEntities.UIDebtorPlan);
            // 
            // billingRateConfigPanel
            // 
            this.billingRateConfigPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.billingRateConfigPanel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.billingRateConfigPanel.Location = new System.Drawing.Point(8, 129);
            this.billingRateConfigPanel.Name = "billingRateConfigPanel";
            this.billingRateConfigPanel.Size = new System.Drawing.Size(679, 134);
            this.billingRateConfigPanel.TabIndex = 7;
            // 
            // labelControl3
            // 
            this.labelControl3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.labelControl3.Appearance.Options.UseTextOptions = true;
            this.labelControl3.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.labelControl3.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.labelControl3.Location = new System.Drawing.Point(22, 64);
            this.labelControl3.Name = "labelControl3";
            this.labelControl3.Size = new System.Drawing.Size(648, 33);
            this.labelControl3.TabIndex = 5;
            this.labelControl3.Text = "You may set matter-specific rates for each employee responsible here. These rates take precedence over the rates set on  the client or employee.";
            this.labelControl3.ToolTip = "Use Matter Role names, such as 'Paralegal', 'Partner', 'Senior Associate' etc, could be set across employees associated with this matter.";
            this.labelControl3.ToolTipController = this.toolTipController1;
            this.labelControl3.ToolTipIconType = DevExpress.Utils.ToolTipIconType.Information;
            this.labelControl3.ToolTipTitle = "Billing Rates";
            // 
            // toolTipController1
            // 
            this.toolTipController1.ToolTipType = DevExpress.Utils.ToolTipType.SuperTip;
            // 
            // navBarGroupControlContainer4
            // 
            this.navBarGroupControlContainer4.Controls.Add(this.costCentreLookUpEdit);
            this.navBarGroupControlContainer4.Controls.Add(this.labelControl5);
            this.navBarGroupControlContainer4.Controls.Add(this.labelControl7);
            this.navBarGroupControlContainer4.Name = "navBarGroupControlContainer4";
            this.navBarGroupControlContainer4.Size = new System.Drawing.Size(695, 76);
            this.navBarGroupControlContainer4.TabIndex = 3;
            // 
            // costCentreLookUpEdit
            // 
            this.costCentreLookUpEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.accountingMatterBindingSource, "CostCentreID", true));
            this.costCentreLookUpEdit.Location = new System.Drawing.Point(99, 11);
            this.costCentreLookUpEdit.Name = "costCentreLookUpEdit";
            this.costCentreLookUpEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.costCentreLookUpEdit.Properties.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("Name", "Name", 37, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near, DevExpress.Data.ColumnSortOrder.None, DevExpress.Utils.DefaultBoolean.Default),
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("Description", "Description", 63, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near, DevExpress.Data.ColumnSortOrder.None, DevExpress.Utils.DefaultBoolean.Default)});
            this.costCentreLookUpEdit.Properties.DataSource = this.costCentreBindingSource;
            this.costCentreLookUpEdit.Properties.DisplayMember = "Name";
            this.costCentreLookUpEdit.Properties.NullText = "[Unspecified]";
            this.costCentreLookUpEdit.Properties.ShowFooter = false;
            this.costCentreLookUpEdit.Properties.ValueMember = "CostCenterID";
            this.costCentreLookUpEdit.Size = new System.Drawing.Size(192, 20);
            this.costCentreLookUpEdit.TabIndex = 8;
            this.costCentreLookUpEdit.Closed += new DevExpress.XtraEditors.Controls.ClosedEventHandler(this.costCentreLookUpEdit_Closed);
            // 
            // costCentreBindingSource
            // 
            this.costCentreBindingSource.AllowNew = true;
            this.costCentreBindingSource.DataSource = typeof(SelbeRa.SmartClient.Accounting.Interface.BusinessEntities.UICostCentre);
            // 
            // labelControl5
            // 
            this.labelControl5.Location = new System.Drawing.Point(99, 40);
            this.labelControl5.Name = "labelControl5";
            this.labelControl5.Size = new System.Drawing.Size(328, 13);
            this.labelControl5.TabIndex = 7;
            this.labelControl5.Text = "Specify the cost centre to allow related transactions to be classified.";
            // 
            // labelControl7
            // 
            this.labelControl7.Location = new System.Drawing.Point(8, 14);
            this.labelControl7.Name = "labelControl7";
            this.labelControl7.Size = new System.Drawing.Size(62, 13);
            this.labelControl7.TabIndex = 6;
            this.labelControl7.Text = "Cost Centre:";
            // 
            // navBarGroup2
            // 
            this.navBarGroup2.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.navBarGroup2.Appearance.Options.UseFont = true;
            this.navBarGroup2.Caption = "Financial Summary";
            this.navBarGroup2.ControlContainer = this.navBarGroupControlContainer2;
            this.navBarGroup2.Expanded = true;
            this.navBarGroup2.GroupClientHeight = 337;
            this.navBarGroup2.GroupStyle = DevExpress.XtraNavBar.NavBarGroupStyle.ControlContainer;
            this.navBarGroup2.Name = "navBarGroup2";
            // 
            // navBarGroup3
            // 
            this.navBarGroup3.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.navBarGroup3.Appearance.Options.UseFont = true;
            this.navBarGroup3.Caption = "Billing";
            this.navBarGroup3.ControlContainer = this.navBarGroupControlContainer3;
            this.navBarGroup3.GroupClientHeight = 306;
            this.navBarGroup3.GroupStyle = DevExpress.XtraNavBar.NavBarGroupStyle.ControlContainer;
            this.navBarGroup3.Name = "navBarGroup3";
            // 
            // costCentreNavBarGroup
            // 
            this.costCentreNavBarGroup.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.costCentreNavBarGroup.Appearance.Options.UseFont = true;
            this.costCentreNavBarGroup.Caption = "Cost Centre";
            this.costCentreNavBarGroup.ControlContainer = this.navBarGroupControlContainer4;
            this.costCentreNavBarGroup.GroupClientHeight = 80;
            this.costCentreNavBarGroup.GroupStyle = DevExpress.XtraNavBar.NavBarGroupStyle.ControlContainer;
            this.costCentreNavBarGroup.Name = "costCentreNavBarGroup";
            // 
            // MatterFinancialSummaryView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.groupControl1);
            this.Controls.Add(this.ribbonControl1);
            this.MinimumSize = new System.Drawing.Size(650, 380);
            this.Name = "MatterFinancialSummaryView";
            this.Padding = new System.Windows.Forms.Padding(3);
            this.Size = new System.Drawing.Size(861, 665);
            this.Resize += new System.EventHandler(this.MatterFinancialSummaryView_Resize);
            ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).EndInit();
            this.groupControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.navBarControl)).EndInit();
            this.navBarControl.ResumeLayout(false);
            this.navBarGroupControlContainer1.ResumeLayout(false);
            this.navBarGroupControlContainer1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ribbonControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.feesCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.feeTextEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.accountingMatterBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.disbursementCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.disbursementTextEdit.Properties)).EndInit();
            this.navBarGroupControlContainer2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.debtorGridControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.invoiceAgedBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.debtorGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.summaryGridControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.summaryBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.summaryGridView)).EndInit();
            this.navBarGroupControlContainer3.ResumeLayout(false);
            this.navBarGroupControlContainer3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.templateLookUpEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.invoiceTemplatesBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.billingRateSetLookUpEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rateSetBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.setLookUpEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.debtorPlanLookUpEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.planBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.billingRateConfigPanel)).EndInit();
            this.navBarGroupControlContainer4.ResumeLayout(false);
            this.navBarGroupControlContainer4.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.costCentreLookUpEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.costCentreBindingSource)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private DevExpress.XtraEditors.GroupControl groupControl1;
        private DevExpress.XtraGrid.GridControl debtorGridControl;
        private DevExpress.XtraGrid.Views.Grid.GridView debtorGridView;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn1;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn2;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn3;
        private DevExpress.XtraBars.Ribbon.RibbonControl ribbonControl1;
        private DevExpress.XtraBars.BarCheckItem budgetFinanceBarCheckItem;
        private DevExpress.XtraBars.Ribbon.RibbonPage ribbonPage1;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup financeBudgetRibbonPageGroup;
        private DevExpress.XtraEditors.TextEdit disbursementTextEdit;
        private DevExpress.XtraEditors.TextEdit feeTextEdit;
        private DevExpress.XtraEditors.CheckEdit disbursementCheckEdit;
        private DevExpress.XtraEditors.CheckEdit feesCheckEdit;
        private System.Windows.Forms.BindingSource accountingMatterBindingSource;
        private DevExpress.XtraGrid.GridControl summaryGridControl;
        private DevExpress.XtraGrid.Views.Grid.GridView summaryGridView;
        private DevExpress.XtraGrid.Columns.GridColumn colSummaryName;
        private DevExpress.XtraGrid.Columns.GridColumn colSummaryValue;
        private System.Windows.Forms.BindingSource summaryBindingSource;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn4;
        private System.Windows.Forms.BindingSource invoiceAgedBindingSource;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraBars.BarButtonItem summaryReportBarButtonItem;
        private DevExpress.XtraBars.BarButtonItem preBillReportBarButton;
        private DevExpress.XtraGrid.Columns.GridColumn colSummaryTax;
        private DevExpress.XtraNavBar.NavBarControl navBarControl;
        private DevExpress.XtraNavBar.NavBarGroup navBarGroup1;
        private DevExpress.XtraNavBar.NavBarGroup navBarGroup2;
        private DevExpress.XtraNavBar.NavBarGroupControlContainer navBarGroupControlContainer1;
        private DevExpress.XtraNavBar.NavBarGroupControlContainer navBarGroupControlContainer2;
        private DevExpress.XtraNavBar.NavBarGroup navBarGroup3;
        private DevExpress.XtraNavBar.NavBarGroupControlContainer navBarGroupControlContainer3;
        private DevExpress.XtraEditors.LabelControl labelControl3;
        private DevExpress.Utils.ToolTipController toolTipController1;
        private DevExpress.XtraEditors.PanelControl billingRateConfigPanel;
        private DevExpress.XtraBars.BarButtonItem combinedLedgerBarButtonItem;
        private DevExpress.XtraEditors.LabelControl labelControl6;
        private DevExpress.XtraEditors.LookUpEdit debtorPlanLookUpEdit;
        private System.Windows.Forms.BindingSource planBindingSource;
        private DevExpress.XtraEditors.LabelControl labelControl4;
        private DevExpress.XtraEditors.LookUpEdit setLookUpEdit;
        private System.Windows.Forms.BindingSource rateSetBindingSource;
        private DevExpress.XtraNavBar.NavBarGroup costCentreNavBarGroup;
        private System.Windows.Forms.BindingSource costCentreBindingSource;
        private DevExpress.XtraNavBar.NavBarGroupControlContainer navBarGroupControlContainer4;
        private DevExpress.XtraEditors.LabelControl labelControl5;
        private DevExpress.XtraEditors.LabelControl labelControl7;
        private DevExpress.XtraEditors.LookUpEdit costCentreLookUpEdit;
        private DevExpress.XtraEditors.LookUpEdit billingRateSetLookUpEdit;
        private DevExpress.XtraEditors.LabelControl labelControl8;
        private DevExpress.XtraEditors.LookUpEdit templateLookUpEdit;
        private System.Windows.Forms.BindingSource invoiceTemplatesBindingSource;
        private DevExpress.XtraEditors.LabelControl labelControl9;
        private DevExpress.XtraEditors.SplitterControl splitterControl1;
        private DevExpress.XtraGrid.Columns.GridColumn colTotal;
    }
}

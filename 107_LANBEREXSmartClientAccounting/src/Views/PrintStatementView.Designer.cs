namespace LANBEREX.SmartClient.Accounting.Views
{
    partial class PrintStatementView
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
            DevExpress.XtraGrid.GridLevelNode gridLevelNode2 = new DevExpress.XtraGrid.GridLevelNode();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PrintStatementView));
            this.invoiceGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colInvoiceDate = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colInvoiceNumber = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colMatterDescription = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colAmountPayable = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colAmountPaid = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colBalance = new DevExpress.XtraGrid.Columns.GridColumn();
            this.searchGridControl = new DevExpress.XtraGrid.GridControl();
            this.clientGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colSortName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colFullName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colBillingEmail = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colTotalBilledSoFar = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colOutstandingBalance = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colCurrent = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colOverThirtyDays = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colOverSixtyDays = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colOverNinetyDays = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colIsSelected = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemButtonEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this.selectedInvoiceGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colInvoiceDate1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colInvoiceNumber1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colMatterDescription1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colAmountPaid1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colAmountPayable1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colBalance1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.selectedClientGridControl = new DevExpress.XtraGrid.GridControl();
            this.selectedClientGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colSortName1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colFullName1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colBillingEmail1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn2 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn3 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn4 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn5 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn6 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn7 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn8 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colDistributionProcessStatus = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colStatusMessage = new DevExpress.XtraGrid.Columns.GridColumn();
            this.statementBarCheckItem = new DevExpress.XtraBars.BarCheckItem();
            this.repositoryItemCheckEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.repositoryItemRadioGroup1 = new DevExpress.XtraEditors.Repository.RepositoryItemRadioGroup();
            this.barCheckItem1 = new DevExpress.XtraBars.BarCheckItem();
            this.barCheckItem2 = new DevExpress.XtraBars.BarCheckItem();
            this.selectAllSimpleButton = new DevExpress.XtraEditors.SimpleButton();
            this.selectedInvoicePopupMenu = new DevExpress.XtraBars.PopupMenu(this.components);
            this.openMatterBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.printBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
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
            ((System.ComponentModel.ISupportInitialize)(this.invoiceGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.searchGridControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.clientGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemButtonEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.selectedInvoiceGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.selectedClientGridControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.selectedClientGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemRadioGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.selectedInvoicePopupMenu)).BeginInit();
            this.SuspendLayout();
            // 
            // itemBindingSource
            // 
            this.itemBindingSource.DataSource = typeof(LANBEREX.SmartClient.Accounting.BusinessEntities.UIClientAccountSummary);
            // 
            // dataGridViewPanel
            // 
            this.dataGridViewPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
            this.dataGridViewPanel.Controls.Add(this.searchGridControl);
            this.dataGridViewPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridViewPanel.Margin = new System.Windows.Forms.Padding(4);
            this.dataGridViewPanel.Size = new System.Drawing.Size(702, 357);
            // 
            // contextualRibbonControl
            // 
            this.contextualRibbonControl.ExpandCollapseItem.Id = 0;
            this.contextualRibbonControl.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.statementBarCheckItem,
            this.barCheckItem1,
            this.barCheckItem2,
            this.openMatterBarButtonItem,
            this.printBarButtonItem});
            this.contextualRibbonControl.Location = new System.Drawing.Point(4, 27);
            this.contextualRibbonControl.Margin = new System.Windows.Forms.Padding(4);
            this.contextualRibbonControl.MaxItemId = 15;
            this.contextualRibbonControl.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemCheckEdit1,
            this.repositoryItemRadioGroup1});
            this.contextualRibbonControl.SearchEditItem.AccessibleName = "Search Item";
            this.contextualRibbonControl.SearchEditItem.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
            this.contextualRibbonControl.SearchEditItem.EditWidth = 150;
            this.contextualRibbonControl.SearchEditItem.Id = -5000;
            this.contextualRibbonControl.SearchEditItem.ImageOptions.AllowGlyphSkinning = DevExpress.Utils.DefaultBoolean.True;
            this.contextualRibbonControl.Size = new System.Drawing.Size(704, 0);
            // 
            // buttonPanel
            // 
            this.buttonPanel.Location = new System.Drawing.Point(4, 420);
            this.buttonPanel.Size = new System.Drawing.Size(704, 26);
            // 
            // selectionBindingSource
            // 
            this.selectionBindingSource.DataSource = typeof(LANBEREX.SmartClient.Accounting.BusinessEntities.UIClientAccountSummary);
            // 
            // entityListPanel
            // 
            this.entityListPanel.Location = new System.Drawing.Point(4, 27);
            this.entityListPanel.Margin = new System.Windows.Forms.Padding(4);
            this.entityListPanel.Padding = new System.Windows.Forms.Padding(0, 4, 0, 4);
            this.entityListPanel.Size = new System.Drawing.Size(704, 393);
            // 
            // xtraTabControl1
            // 
            this.xtraTabControl1.Location = new System.Drawing.Point(0, 4);
            this.xtraTabControl1.Margin = new System.Windows.Forms.Padding(4);
            this.xtraTabControl1.SelectedTabPage = this.searchTabPage;
            this.xtraTabControl1.ShowTabHeader = DevExpress.Utils.DefaultBoolean.True;
            this.xtraTabControl1.Size = new System.Drawing.Size(704, 385);
            this.xtraTabControl1.TabStop = true;
            // 
            // searchTabPage
            // 
            this.searchTabPage.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("searchTabPage.ImageOptions.Image")));
            this.searchTabPage.Margin = new System.Windows.Forms.Padding(4);
            this.searchTabPage.Size = new System.Drawing.Size(702, 357);
            this.searchTabPage.Text = "Search Result (0)";
            // 
            // selectedTabPage
            // 
            this.selectedTabPage.Controls.Add(this.selectedClientGridControl);
            this.selectedTabPage.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("selectedTabPage.ImageOptions.Image")));
            this.selectedTabPage.Margin = new System.Windows.Forms.Padding(4);
            this.selectedTabPage.PageVisible = true;
            this.selectedTabPage.Size = new System.Drawing.Size(719, 330);
            this.selectedTabPage.Text = "Selection (0)";
            // 
            // invoiceGridView
            // 
            this.invoiceGridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colInvoiceDate,
            this.colInvoiceNumber,
            this.colMatterDescription,
            this.colAmountPayable,
            this.colAmountPaid,
            this.colBalance});
            this.invoiceGridView.DetailHeight = 280;
            this.invoiceGridView.GridControl = this.searchGridControl;
            this.invoiceGridView.Name = "invoiceGridView";
            this.invoiceGridView.OptionsBehavior.Editable = false;
            this.invoiceGridView.OptionsView.ShowGroupPanel = false;
            this.invoiceGridView.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.colInvoiceDate, DevExpress.Data.ColumnSortOrder.Ascending)});
            this.invoiceGridView.PopupMenuShowing += new DevExpress.XtraGrid.Views.Grid.PopupMenuShowingEventHandler(this.InvoiceGridView_PopupMenuShowing);
            this.invoiceGridView.FocusedRowObjectChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowObjectChangedEventHandler(this.InvoiceGridView_FocusedRowObjectChanged);
            this.invoiceGridView.DoubleClick += new System.EventHandler(this.InvoiceGridView_DoubleClick);
            // 
            // colInvoiceDate
            // 
            this.colInvoiceDate.DisplayFormat.FormatString = "d";
            this.colInvoiceDate.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colInvoiceDate.FieldName = "InvoiceDate";
            this.colInvoiceDate.MinWidth = 16;
            this.colInvoiceDate.Name = "colInvoiceDate";
            this.colInvoiceDate.OptionsColumn.FixedWidth = true;
            this.colInvoiceDate.OptionsColumn.ReadOnly = true;
            this.colInvoiceDate.Visible = true;
            this.colInvoiceDate.VisibleIndex = 0;
            this.colInvoiceDate.Width = 60;
            // 
            // colInvoiceNumber
            // 
            this.colInvoiceNumber.FieldName = "InvoiceNumber";
            this.colInvoiceNumber.MinWidth = 16;
            this.colInvoiceNumber.Name = "colInvoiceNumber";
            this.colInvoiceNumber.OptionsColumn.FixedWidth = true;
            this.colInvoiceNumber.OptionsColumn.ReadOnly = true;
            this.colInvoiceNumber.Visible = true;
            this.colInvoiceNumber.VisibleIndex = 1;
            this.colInvoiceNumber.Width = 60;
            // 
            // colMatterDescription
            // 
            this.colMatterDescription.FieldName = "MatterDescription";
            this.colMatterDescription.MinWidth = 16;
            this.colMatterDescription.Name = "colMatterDescription";
            this.colMatterDescription.OptionsColumn.ReadOnly = true;
            this.colMatterDescription.Visible = true;
            this.colMatterDescription.VisibleIndex = 2;
            this.colMatterDescription.Width = 60;
            // 
            // colAmountPayable
            // 
            this.colAmountPayable.AppearanceCell.Options.UseTextOptions = true;
            this.colAmountPayable.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.colAmountPayable.DisplayFormat.FormatString = "c2";
            this.colAmountPayable.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colAmountPayable.FieldName = "AmountPayable";
            this.colAmountPayable.MinWidth = 16;
            this.colAmountPayable.Name = "colAmountPayable";
            this.colAmountPayable.OptionsColumn.FixedWidth = true;
            this.colAmountPayable.OptionsColumn.ReadOnly = true;
            this.colAmountPayable.Visible = true;
            this.colAmountPayable.VisibleIndex = 4;
            this.colAmountPayable.Width = 60;
            // 
            // colAmountPaid
            // 
            this.colAmountPaid.AppearanceCell.Options.UseTextOptions = true;
            this.colAmountPaid.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.colAmountPaid.DisplayFormat.FormatString = "c2";
            this.colAmountPaid.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colAmountPaid.FieldName = "AmountPaid";
            this.colAmountPaid.MinWidth = 16;
            this.colAmountPaid.Name = "colAmountPaid";
            this.colAmountPaid.OptionsColumn.FixedWidth = true;
            this.colAmountPaid.OptionsColumn.ReadOnly = true;
            this.colAmountPaid.Visible = true;
            this.colAmountPaid.VisibleIndex = 3;
            this.colAmountPaid.Width = 60;
            // 
            // colBalance
            // 
            this.colBalance.AppearanceCell.Options.UseTextOptions = true;
            this.colBalance.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.colBalance.DisplayFormat.FormatString = "c2";
            this.colBalance.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colBalance.FieldName = "Balance";
            this.colBalance.MinWidth = 16;
            this.colBalance.Name = "colBalance";
            this.colBalance.OptionsColumn.FixedWidth = true;
            this.colBalance.OptionsColumn.ReadOnly = true;
            this.colBalance.Visible = true;
            this.colBalance.VisibleIndex = 5;
            this.colBalance.Width = 60;
            // 
            // searchGridControl
            // 
            this.searchGridControl.DataSource = this.itemBindingSource;
            this.searchGridControl.Dock = System.Windows.Forms.DockStyle.Fill;
            gridLevelNode1.LevelTemplate = this.invoiceGridView;
            gridLevelNode1.RelationName = "Invoices";
            this.searchGridControl.LevelTree.Nodes.AddRange(new DevExpress.XtraGrid.GridLevelNode[] {
            gridLevelNode1});
            this.searchGridControl.Location = new System.Drawing.Point(0, 0);
            this.searchGridControl.MainView = this.clientGridView;
            this.searchGridControl.Name = "searchGridControl";
            this.searchGridControl.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemButtonEdit1});
            this.searchGridControl.ShowOnlyPredefinedDetails = true;
            this.searchGridControl.Size = new System.Drawing.Size(702, 357);
            this.searchGridControl.TabIndex = 0;
            this.searchGridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.clientGridView,
            this.invoiceGridView});
            // 
            // clientGridView
            // 
            this.clientGridView.Appearance.EvenRow.BackColor = System.Drawing.Color.WhiteSmoke;
            this.clientGridView.Appearance.EvenRow.Options.UseBackColor = true;
            this.clientGridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colSortName,
            this.colFullName,
            this.colBillingEmail,
            this.colTotalBilledSoFar,
            this.colOutstandingBalance,
            this.colCurrent,
            this.colOverThirtyDays,
            this.colOverSixtyDays,
            this.colOverNinetyDays,
            this.colIsSelected});
            this.clientGridView.DetailHeight = 280;
            this.clientGridView.GridControl = this.searchGridControl;
            this.clientGridView.Name = "clientGridView";
            this.clientGridView.OptionsBehavior.Editable = false;
            this.clientGridView.OptionsCustomization.AllowGroup = false;
            this.clientGridView.OptionsDetail.AllowOnlyOneMasterRowExpanded = true;
            this.clientGridView.OptionsDetail.AllowZoomDetail = false;
            this.clientGridView.OptionsDetail.ShowDetailTabs = false;
            this.clientGridView.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.clientGridView.OptionsSelection.MultiSelect = true;
            this.clientGridView.OptionsView.EnableAppearanceEvenRow = true;
            this.clientGridView.OptionsView.ShowFooter = true;
            this.clientGridView.OptionsView.ShowGroupPanel = false;
            // 
            // colSortName
            // 
            this.colSortName.Caption = "Client";
            this.colSortName.FieldName = "SortName";
            this.colSortName.MinWidth = 16;
            this.colSortName.Name = "colSortName";
            this.colSortName.OptionsColumn.AllowEdit = false;
            this.colSortName.Visible = true;
            this.colSortName.VisibleIndex = 0;
            this.colSortName.Width = 139;
            // 
            // colFullName
            // 
            this.colFullName.FieldName = "FullName";
            this.colFullName.MinWidth = 16;
            this.colFullName.Name = "colFullName";
            this.colFullName.Width = 60;
            // 
            // colBillingEmail
            // 
            this.colBillingEmail.FieldName = "BillingEmail";
            this.colBillingEmail.MinWidth = 16;
            this.colBillingEmail.Name = "colBillingEmail";
            this.colBillingEmail.Visible = true;
            this.colBillingEmail.VisibleIndex = 1;
            this.colBillingEmail.Width = 103;
            // 
            // colTotalBilledSoFar
            // 
            this.colTotalBilledSoFar.AppearanceHeader.Options.UseTextOptions = true;
            this.colTotalBilledSoFar.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.colTotalBilledSoFar.Caption = "Billed To Date";
            this.colTotalBilledSoFar.DisplayFormat.FormatString = "c2";
            this.colTotalBilledSoFar.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colTotalBilledSoFar.FieldName = "TotalInvoicePayable";
            this.colTotalBilledSoFar.MinWidth = 16;
            this.colTotalBilledSoFar.Name = "colTotalBilledSoFar";
            this.colTotalBilledSoFar.Visible = true;
            this.colTotalBilledSoFar.VisibleIndex = 2;
            this.colTotalBilledSoFar.Width = 85;
            // 
            // colOutstandingBalance
            // 
            this.colOutstandingBalance.AppearanceCell.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.colOutstandingBalance.AppearanceCell.Options.UseFont = true;
            this.colOutstandingBalance.AppearanceHeader.Options.UseTextOptions = true;
            this.colOutstandingBalance.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.colOutstandingBalance.Caption = "Outstanding";
            this.colOutstandingBalance.DisplayFormat.FormatString = "c2";
            this.colOutstandingBalance.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colOutstandingBalance.FieldName = "OutstandingInvoiceBalance";
            this.colOutstandingBalance.MinWidth = 16;
            this.colOutstandingBalance.Name = "colOutstandingBalance";
            this.colOutstandingBalance.OptionsColumn.AllowEdit = false;
            this.colOutstandingBalance.OptionsColumn.FixedWidth = true;
            this.colOutstandingBalance.OptionsColumn.ReadOnly = true;
            this.colOutstandingBalance.Summary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
            new DevExpress.XtraGrid.GridColumnSummaryItem(DevExpress.Data.SummaryItemType.Sum, "OutstandingInvoiceBalance", "{0:c2}")});
            this.colOutstandingBalance.Visible = true;
            this.colOutstandingBalance.VisibleIndex = 3;
            this.colOutstandingBalance.Width = 60;
            // 
            // colCurrent
            // 
            this.colCurrent.AppearanceHeader.Options.UseTextOptions = true;
            this.colCurrent.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.colCurrent.Caption = "Current";
            this.colCurrent.DisplayFormat.FormatString = "c2";
            this.colCurrent.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colCurrent.FieldName = "CurrentInvoiceDebt";
            this.colCurrent.MinWidth = 16;
            this.colCurrent.Name = "colCurrent";
            this.colCurrent.OptionsColumn.AllowEdit = false;
            this.colCurrent.OptionsColumn.FixedWidth = true;
            this.colCurrent.OptionsColumn.ReadOnly = true;
            this.colCurrent.Summary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
            new DevExpress.XtraGrid.GridColumnSummaryItem(DevExpress.Data.SummaryItemType.Sum, "CurrentInvoiceDebt", "{0:c2}")});
            this.colCurrent.Visible = true;
            this.colCurrent.VisibleIndex = 4;
            this.colCurrent.Width = 60;
            // 
            // colOverThirtyDays
            // 
            this.colOverThirtyDays.AppearanceHeader.Options.UseTextOptions = true;
            this.colOverThirtyDays.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.colOverThirtyDays.Caption = "30-59 days";
            this.colOverThirtyDays.DisplayFormat.FormatString = "c2";
            this.colOverThirtyDays.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colOverThirtyDays.FieldName = "OverThirtyDaysInvoiceDebt";
            this.colOverThirtyDays.MinWidth = 16;
            this.colOverThirtyDays.Name = "colOverThirtyDays";
            this.colOverThirtyDays.OptionsColumn.AllowEdit = false;
            this.colOverThirtyDays.OptionsColumn.FixedWidth = true;
            this.colOverThirtyDays.OptionsColumn.ReadOnly = true;
            this.colOverThirtyDays.Summary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
            new DevExpress.XtraGrid.GridColumnSummaryItem(DevExpress.Data.SummaryItemType.Sum, "OverThirtyDaysInvoiceDebt", "{0:c2}")});
            this.colOverThirtyDays.Visible = true;
            this.colOverThirtyDays.VisibleIndex = 5;
            this.colOverThirtyDays.Width = 60;
            // 
            // colOverSixtyDays
            // 
            this.colOverSixtyDays.AppearanceHeader.Options.UseTextOptions = true;
            this.colOverSixtyDays.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.colOverSixtyDays.Caption = "60-89 days";
            this.colOverSixtyDays.DisplayFormat.FormatString = "c2";
            this.colOverSixtyDays.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colOverSixtyDays.FieldName = "OverSixtyDaysInvoiceDebt";
            this.colOverSixtyDays.MinWidth = 16;
            this.colOverSixtyDays.Name = "colOverSixtyDays";
            this.colOverSixtyDays.OptionsColumn.AllowEdit = false;
            this.colOverSixtyDays.OptionsColumn.FixedWidth = true;
            this.colOverSixtyDays.OptionsColumn.ReadOnly = true;
            this.colOverSixtyDays.Summary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
            new DevExpress.XtraGrid.GridColumnSummaryItem(DevExpress.Data.SummaryItemType.Sum, "OverSixtyDaysInvoiceDebt", "{0:c2}")});
            this.colOverSixtyDays.Visible = true;
            this.colOverSixtyDays.VisibleIndex = 6;
            this.colOverSixtyDays.Width = 60;
            // 
            // colOverNinetyDays
            // 
            this.colOverNinetyDays.AppearanceHeader.Options.UseTextOptions = true;
            this.colOverNinetyDays.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.colOverNinetyDays.Caption = "90+ days";
            this.colOverNinetyDays.DisplayFormat.FormatString = "c2";
            this.colOverNinetyDays.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colOverNinetyDays.FieldName = "OverNinetyDaysInvoiceDebt";
            this.colOverNinetyDays.MinWidth = 16;
            this.colOverNinetyDays.Name = "colOverNinetyDays";
            this.colOverNinetyDays.OptionsColumn.AllowEdit = false;
            this.colOverNinetyDays.OptionsColumn.FixedWidth = true;
            this.colOverNinetyDays.OptionsColumn.ReadOnly = true;
            this.colOverNinetyDays.Summary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
            new DevExpress.XtraGrid.GridColumnSummaryItem(DevExpress.Data.SummaryItemType.Sum, "OverNinetyDaysInvoiceDebt", "{0:c2}")});
            this.colOverNinetyDays.Visible = true;
            this.colOverNinetyDays.VisibleIndex = 7;
            this.colOverNinetyDays.Width = 60;
            // 
            // colIsSelected
            // 
            this.colIsSelected.Caption = "Selected";
            this.colIsSelected.ColumnEdit = this.repositoryItemButtonEdit1;
            this.colIsSelected.FieldName = "UnboundIsSelected";
            this.colIsSelected.MaxWidth = 50;
            this.colIsSelected.Name = "colIsSelected";
            this.colIsSelected.OptionsColumn.AllowEdit = false;
            this.colIsSelected.OptionsColumn.AllowMove = false;
            this.colIsSelected.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.colIsSelected.OptionsColumn.ReadOnly = true;
            this.colIsSelected.OptionsFilter.AllowFilter = false;
            this.colIsSelected.UnboundType = DevExpress.Data.UnboundColumnType.Boolean;
            this.colIsSelected.Width = 50;
            // 
            // repositoryItemButtonEdit1
            // 
            this.repositoryItemButtonEdit1.AutoHeight = false;
            this.repositoryItemButtonEdit1.Name = "repositoryItemButtonEdit1";
            this.repositoryItemButtonEdit1.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            // 
            // selectedInvoiceGridView
            // 
            this.selectedInvoiceGridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colInvoiceDate1,
            this.colInvoiceNumber1,
            this.colMatterDescription1,
            this.colAmountPaid1,
            this.colAmountPayable1,
            this.colBalance1});
            this.selectedInvoiceGridView.DetailHeight = 280;
            this.selectedInvoiceGridView.GridControl = this.selectedClientGridControl;
            this.selectedInvoiceGridView.Name = "selectedInvoiceGridView";
            this.selectedInvoiceGridView.OptionsBehavior.Editable = false;
            this.selectedInvoiceGridView.OptionsDetail.AllowOnlyOneMasterRowExpanded = true;
            this.selectedInvoiceGridView.OptionsDetail.AllowZoomDetail = false;
            this.selectedInvoiceGridView.OptionsDetail.ShowDetailTabs = false;
            this.selectedInvoiceGridView.OptionsView.ShowGroupPanel = false;
            this.selectedInvoiceGridView.PopupMenuShowing += new DevExpress.XtraGrid.Views.Grid.PopupMenuShowingEventHandler(this.InvoiceGridView_PopupMenuShowing);
            this.selectedInvoiceGridView.FocusedRowObjectChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowObjectChangedEventHandler(this.InvoiceGridView_FocusedRowObjectChanged);
            this.selectedInvoiceGridView.DoubleClick += new System.EventHandler(this.InvoiceGridView_DoubleClick);
            // 
            // colInvoiceDate1
            // 
            this.colInvoiceDate1.DisplayFormat.FormatString = "d";
            this.colInvoiceDate1.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.colInvoiceDate1.FieldName = "InvoiceDate";
            this.colInvoiceDate1.MinWidth = 16;
            this.colInvoiceDate1.Name = "colInvoiceDate1";
            this.colInvoiceDate1.OptionsColumn.FixedWidth = true;
            this.colInvoiceDate1.OptionsColumn.ReadOnly = true;
            this.colInvoiceDate1.Visible = true;
            this.colInvoiceDate1.VisibleIndex = 0;
            this.colInvoiceDate1.Width = 60;
            // 
            // colInvoiceNumber1
            // 
            this.colInvoiceNumber1.FieldName = "InvoiceNumber";
            this.colInvoiceNumber1.MinWidth = 16;
            this.colInvoiceNumber1.Name = "colInvoiceNumber1";
            this.colInvoiceNumber1.OptionsColumn.FixedWidth = true;
            this.colInvoiceNumber1.OptionsColumn.ReadOnly = true;
            this.colInvoiceNumber1.Visible = true;
            this.colInvoiceNumber1.VisibleIndex = 1;
            this.colInvoiceNumber1.Width = 60;
            // 
            // colMatterDescription1
            // 
            this.colMatterDescription1.FieldName = "MatterDescription";
            this.colMatterDescription1.MinWidth = 16;
            this.colMatterDescription1.Name = "colMatterDescription1";
            this.colMatterDescription1.OptionsColumn.ReadOnly = true;
            this.colMatterDescription1.Visible = true;
            this.colMatterDescription1.VisibleIndex = 2;
            this.colMatterDescription1.Width = 60;
            // 
            // colAmountPaid1
            // 
            this.colAmountPaid1.AppearanceCell.Options.UseTextOptions = true;
            this.colAmountPaid1.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.colAmountPaid1.DisplayFormat.FormatString = "c2";
            this.colAmountPaid1.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colAmountPaid1.FieldName = "AmountPaid";
            this.colAmountPaid1.MinWidth = 16;
            this.colAmountPaid1.Name = "colAmountPaid1";
            this.colAmountPaid1.OptionsColumn.FixedWidth = true;
            this.colAmountPaid1.OptionsColumn.ReadOnly = true;
            this.colAmountPaid1.Visible = true;
            this.colAmountPaid1.VisibleIndex = 3;
            this.colAmountPaid1.Width = 60;
            // 
            // colAmountPayable1
            // 
            this.colAmountPayable1.AppearanceCell.Options.UseTextOptions = true;
            this.colAmountPayable1.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.colAmountPayable1.DisplayFormat.FormatString = "c2";
            this.colAmountPayable1.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colAmountPayable1.FieldName = "AmountPayable";
            this.colAmountPayable1.MinWidth = 16;
            this.colAmountPayable1.Name = "colAmountPayable1";
            this.colAmountPayable1.OptionsColumn.FixedWidth = true;
            this.colAmountPayable1.OptionsColumn.ReadOnly = true;
            this.colAmountPayable1.Visible = true;
            this.colAmountPayable1.VisibleIndex = 4;
            this.colAmountPayable1.Width = 60;
            // 
            // colBalance1
            // 
            this.colBalance1.AppearanceCell.Options.UseTextOptions = true;
            this.colBalance1.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.colBalance1.DisplayFormat.FormatString = "c2";
            this.colBalance1.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colBalance1.FieldName = "Balance";
            this.colBalance1.MinWidth = 16;
            this.colBalance1.Name = "colBalance1";
            this.colBalance1.OptionsColumn.FixedWidth = true;
            this.colBalance1.OptionsColumn.ReadOnly = true;
            this.colBalance1.Visible = true;
            this.colBalance1.VisibleIndex = 5;
            this.colBalance1.Width = 60;
            // 
            // selectedClientGridControl
            // 
            this.selectedClientGridControl.DataSource = this.selectionBindingSource;
            this.selectedClientGridControl.Dock = System.Windows.Forms.DockStyle.Fill;
            gridLevelNode2.LevelTemplate = this.selectedInvoiceGridView;
            gridLevelNode2.RelationName = "Invoices";
            this.selectedClientGridControl.LevelTree.Nodes.AddRange(new DevExpress.XtraGrid.GridLevelNode[] {
            gridLevelNode2});
            this.selectedClientGridControl.Location = new System.Drawing.Point(0, 0);
            this.selectedClientGridControl.MainView = this.selectedClientGridView;
            this.selectedClientGridControl.Name = "selectedClientGridControl";
            this.selectedClientGridControl.ShowOnlyPredefinedDetails = true;
            this.selectedClientGridControl.Size = new System.Drawing.Size(719, 330);
            this.selectedClientGridControl.TabIndex = 1;
            this.selectedClientGridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.selectedClientGridView,
            this.selectedInvoiceGridView});
            // 
            // selectedClientGridView
            // 
            this.selectedClientGridView.Appearance.EvenRow.BackColor = System.Drawing.Color.WhiteSmoke;
            this.selectedClientGridView.Appearance.EvenRow.Options.UseBackColor = true;
            this.selectedClientGridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colSortName1,
            this.colFullName1,
            this.colBillingEmail1,
            this.gridColumn2,
            this.gridColumn3,
            this.gridColumn4,
            this.gridColumn5,
            this.gridColumn6,
            this.gridColumn7,
            this.gridColumn8,
            this.colDistributionProcessStatus,
            this.colStatusMessage});
            this.selectedClientGridView.DetailHeight = 280;
            this.selectedClientGridView.GridControl = this.selectedClientGridControl;
            this.selectedClientGridView.Name = "selectedClientGridView";
            this.selectedClientGridView.OptionsBehavior.Editable = false;
            this.selectedClientGridView.OptionsCustomization.AllowGroup = false;
            this.selectedClientGridView.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.selectedClientGridView.OptionsSelection.MultiSelect = true;
            this.selectedClientGridView.OptionsView.EnableAppearanceEvenRow = true;
            this.selectedClientGridView.OptionsView.ShowFooter = true;
            this.selectedClientGridView.OptionsView.ShowGroupPanel = false;
            // 
            // colSortName1
            // 
            this.colSortName1.Caption = "Client Name";
            this.colSortName1.FieldName = "SortName";
            this.colSortName1.MinWidth = 16;
            this.colSortName1.Name = "colSortName1";
            this.colSortName1.Visible = true;
            this.colSortName1.VisibleIndex = 0;
            this.colSortName1.Width = 60;
            // 
            // colFullName1
            // 
            this.colFullName1.Caption = "Client";
            this.colFullName1.FieldName = "FullName";
            this.colFullName1.MinWidth = 16;
            this.colFullName1.Name = "colFullName1";
            this.colFullName1.OptionsColumn.AllowEdit = false;
            this.colFullName1.Width = 108;
            // 
            // colBillingEmail1
            // 
            this.colBillingEmail1.FieldName = "BillingEmail";
            this.colBillingEmail1.MinWidth = 16;
            this.colBillingEmail1.Name = "colBillingEmail1";
            this.colBillingEmail1.Visible = true;
            this.colBillingEmail1.VisibleIndex = 1;
            this.colBillingEmail1.Width = 60;
            // 
            // gridColumn2
            // 
            this.gridColumn2.AppearanceHeader.Options.UseTextOptions = true;
            this.gridColumn2.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.gridColumn2.Caption = "Total Billed";
            this.gridColumn2.DisplayFormat.FormatString = "c2";
            this.gridColumn2.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.gridColumn2.FieldName = "TotalInvoicePayable";
            this.gridColumn2.MinWidth = 16;
            this.gridColumn2.Name = "gridColumn2";
            this.gridColumn2.OptionsColumn.AllowEdit = false;
            this.gridColumn2.OptionsColumn.FixedWidth = true;
            this.gridColumn2.OptionsColumn.ReadOnly = true;
            this.gridColumn2.Summary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
            new DevExpress.XtraGrid.GridColumnSummaryItem(DevExpress.Data.SummaryItemType.Sum, "TotalInvoicePayable", "{0:c2}")});
            this.gridColumn2.Width = 60;
            // 
            // gridColumn3
            // 
            this.gridColumn3.AppearanceHeader.Options.UseTextOptions = true;
            this.gridColumn3.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.gridColumn3.Caption = "Credits";
            this.gridColumn3.DisplayFormat.FormatString = "{0:$#,##0.00 DR;$#,##0.00;$0.00}";
            this.gridColumn3.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.gridColumn3.FieldName = "OfficeCredits";
            this.gridColumn3.MinWidth = 16;
            this.gridColumn3.Name = "gridColumn3";
            this.gridColumn3.OptionsColumn.FixedWidth = true;
            this.gridColumn3.OptionsColumn.ReadOnly = true;
            this.gridColumn3.Summary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
            new DevExpress.XtraGrid.GridColumnSummaryItem(DevExpress.Data.SummaryItemType.Sum, "OfficeCredits", "{0:c2}")});
            this.gridColumn3.Width = 60;
            // 
            // gridColumn4
            // 
            this.gridColumn4.AppearanceCell.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.gridColumn4.AppearanceCell.Options.UseFont = true;
            this.gridColumn4.AppearanceHeader.Options.UseTextOptions = true;
            this.gridColumn4.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.gridColumn4.Caption = "Outstanding";
            this.gridColumn4.DisplayFormat.FormatString = "c2";
            this.gridColumn4.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.gridColumn4.FieldName = "OutstandingInvoiceBalance";
            this.gridColumn4.MinWidth = 16;
            this.gridColumn4.Name = "gridColumn4";
            this.gridColumn4.OptionsColumn.AllowEdit = false;
            this.gridColumn4.OptionsColumn.FixedWidth = true;
            this.gridColumn4.OptionsColumn.ReadOnly = true;
            this.gridColumn4.Summary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
            new DevExpress.XtraGrid.GridColumnSummaryItem(DevExpress.Data.SummaryItemType.Sum, "OutstandingInvoiceBalance", "{0:c2}")});
            this.gridColumn4.Visible = true;
            this.gridColumn4.VisibleIndex = 2;
            this.gridColumn4.Width = 60;
            // 
            // gridColumn5
            // 
            this.gridColumn5.AppearanceHeader.Options.UseTextOptions = true;
            this.gridColumn5.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.gridColumn5.Caption = "Current";
            this.gridColumn5.DisplayFormat.FormatString = "c2";
            this.gridColumn5.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.gridColumn5.FieldName = "CurrentInvoiceDebt";
            this.gridColumn5.MinWidth = 16;
            this.gridColumn5.Name = "gridColumn5";
            this.gridColumn5.OptionsColumn.AllowEdit = false;
            this.gridColumn5.OptionsColumn.FixedWidth = true;
            this.gridColumn5.OptionsColumn.ReadOnly = true;
            this.gridColumn5.Summary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
            new DevExpress.XtraGrid.GridColumnSummaryItem(DevExpress.Data.SummaryItemType.Sum, "CurrentInvoiceDebt", "{0:c2}")});
            this.gridColumn5.Visible = true;
            this.gridColumn5.VisibleIndex = 3;
            this.gridColumn5.Width = 60;
            // 
            // gridColumn6
            // 
            this.gridColumn6.AppearanceHeader.Options.UseTextOptions = true;
            this.gridColumn6.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.gridColumn6.Caption = "30-59 days";
            this.gridColumn6.DisplayFormat.FormatString = "c2";
            this.gridColumn6.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.gridColumn6.FieldName = "OverThirtyDaysInvoiceDebt";
            this.gridColumn6.MinWidth = 16;
            this.gridColumn6.Name = "gridColumn6";
            this.gridColumn6.OptionsColumn.AllowEdit = false;
            this.gridColumn6.OptionsColumn.FixedWidth = true;
            this.gridColumn6.OptionsColumn.ReadOnly = true;
            this.gridColumn6.Summary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
            new DevExpress.XtraGrid.GridColumnSummaryItem(DevExpress.Data.SummaryItemType.Sum, "OverThirtyDaysInvoiceDebt", "{0:c2}")});
            this.gridColumn6.Visible = true;
            this.gridColumn6.VisibleIndex = 4;
            this.gridColumn6.Width = 60;
            // 
            // gridColumn7
            // 
            this.gridColumn7.AppearanceHeader.Options.UseTextOptions = true;
            this.gridColumn7.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.gridColumn7.Caption = "60-89 days";
            this.gridColumn7.DisplayFormat.FormatString = "c2";
            this.gridColumn7.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.gridColumn7.FieldName = "OverSixtyDaysInvoiceDebt";
            this.gridColumn7.MinWidth = 16;
            this.gridColumn7.Name = "gridColumn7";
            this.gridColumn7.OptionsColumn.AllowEdit = false;
            this.gridColumn7.OptionsColumn.FixedWidth = true;
            this.gridColumn7.OptionsColumn.ReadOnly = true;
            this.gridColumn7.Summary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
            new DevExpress.XtraGrid.GridColumnSummaryItem(DevExpress.Data.SummaryItemType.Sum, "OverSixtyDaysInvoiceDebt", "{0:c2}")});
            this.gridColumn7.Visible = true;
            this.gridColumn7.VisibleIndex = 5;
            this.gridColumn7.Width = 60;
            // 
            // gridColumn8
            // 
            this.gridColumn8.AppearanceHeader.Options.UseTextOptions = true;
            this.gridColumn8.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.gridColumn8.Caption = "90+ days";
            this.gridColumn8.DisplayFormat.FormatString = "c2";
            this.gridColumn8.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.gridColumn8.FieldName = "OverNinetyDaysInvoiceDebt";
            this.gridColumn8.MinWidth = 16;
            this.gridColumn8.Name = "gridColumn8";
            this.gridColumn8.OptionsColumn.AllowEdit = false;
            this.gridColumn8.OptionsColumn.FixedWidth = true;
            this.gridColumn8.OptionsColumn.ReadOnly = true;
            this.gridColumn8.Summary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
            new DevExpress.XtraGrid.GridColumnSummaryItem(DevExpress.Data.SummaryItemType.Sum, "OverNinetyDaysInvoiceDebt", "{0:c2}")});
            this.gridColumn8.Visible = true;
            this.gridColumn8.VisibleIndex = 6;
            this.gridColumn8.Width = 60;
            // 
            // colDistributionProcessStatus
            // 
            this.colDistributionProcessStatus.AppearanceCell.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.colDistributionProcessStatus.AppearanceCell.Options.UseFont = true;
            this.colDistributionProcessStatus.AppearanceCell.Options.UseTextOptions = true;
            this.colDistributionProcessStatus.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.colDistributionProcessStatus.Caption = "Progress";
            this.colDistributionProcessStatus.FieldName = "DistributionProcessStatus";
            this.colDistributionProcessStatus.MinWidth = 16;
            this.colDistributionProcessStatus.Name = "colDistributionProcessStatus";
            this.colDistributionProcessStatus.OptionsColumn.FixedWidth = true;
            this.colDistributionProcessStatus.Visible = true;
            this.colDistributionProcessStatus.VisibleIndex = 7;
            this.colDistributionProcessStatus.Width = 60;
            // 
            // colStatusMessage
            // 
            this.colStatusMessage.Caption = "Message";
            this.colStatusMessage.FieldName = "StatusMessage";
            this.colStatusMessage.MinWidth = 16;
            this.colStatusMessage.Name = "colStatusMessage";
            this.colStatusMessage.Visible = true;
            this.colStatusMessage.VisibleIndex = 8;
            this.colStatusMessage.Width = 60;
            // 
            // statementBarCheckItem
            // 
            this.statementBarCheckItem.Caption = "Invoice Statement";
            this.statementBarCheckItem.Id = 5;
            this.statementBarCheckItem.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("statementBarCheckItem.ImageOptions.Image")));
            this.statementBarCheckItem.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("statementBarCheckItem.ImageOptions.LargeImage")));
            this.statementBarCheckItem.Name = "statementBarCheckItem";
            // 
            // repositoryItemCheckEdit1
            // 
            this.repositoryItemCheckEdit1.AutoHeight = false;
            this.repositoryItemCheckEdit1.Caption = "Check";
            this.repositoryItemCheckEdit1.Name = "repositoryItemCheckEdit1";
            // 
            // repositoryItemRadioGroup1
            // 
            this.repositoryItemRadioGroup1.Name = "repositoryItemRadioGroup1";
            // 
            // barCheckItem1
            // 
            this.barCheckItem1.Caption = "Show Closed Invoices";
            this.barCheckItem1.Id = 10;
            this.barCheckItem1.Name = "barCheckItem1";
            // 
            // barCheckItem2
            // 
            this.barCheckItem2.Caption = "barCheckItem2";
            this.barCheckItem2.Id = 11;
            this.barCheckItem2.Name = "barCheckItem2";
            // 
            // selectAllSimpleButton
            // 
            this.selectAllSimpleButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.selectAllSimpleButton.Location = new System.Drawing.Point(165, 419);
            this.selectAllSimpleButton.Name = "selectAllSimpleButton";
            this.selectAllSimpleButton.Size = new System.Drawing.Size(75, 23);
            this.selectAllSimpleButton.TabIndex = 9;
            this.selectAllSimpleButton.Text = "Select All";
            this.selectAllSimpleButton.Click += new System.EventHandler(this.selectAllSimpleButton_Click);
            // 
            // selectedInvoicePopupMenu
            // 
            this.selectedInvoicePopupMenu.ItemLinks.Add(this.openMatterBarButtonItem);
            this.selectedInvoicePopupMenu.ItemLinks.Add(this.printBarButtonItem);
            this.selectedInvoicePopupMenu.Name = "selectedInvoicePopupMenu";
            this.selectedInvoicePopupMenu.Ribbon = this.contextualRibbonControl;
            // 
            // openMatterBarButtonItem
            // 
            this.openMatterBarButtonItem.Caption = "Open Matter";
            this.openMatterBarButtonItem.Id = 12;
            this.openMatterBarButtonItem.ImageOptions.Image = IconResources.Matter_Select_16;
            this.openMatterBarButtonItem.ImageOptions.LargeImage = IconResources.Matter_Select_16;
            this.openMatterBarButtonItem.Name = "openMatterBarButtonItem";
            this.openMatterBarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.OpenMatterBarButtonItem_ItemClick);
            // 
            // printBarButtonItem
            // 
            this.printBarButtonItem.Caption = "Print Selected";
            this.printBarButtonItem.Id = 14;
            this.printBarButtonItem.ImageOptions.Image = IconResources.Print_16;
            this.printBarButtonItem.ImageOptions.LargeImage = IconResources.Print_16;
            this.printBarButtonItem.Name = "printBarButtonItem";
            this.printBarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.PrintBarButtonItem_ItemClick);
            // 
            // PrintStatementView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.selectAllSimpleButton);
            this.ListViewMode = LANBEREX.SmartClient.Infrastructure.Interface.Constants.ListViewModes.SelectMany;
            this.Margin = new System.Windows.Forms.Padding(5);
            this.Name = "PrintStatementView";
            this.Padding = new System.Windows.Forms.Padding(4);
            this.ShowBottomButtons = true;
            this.Size = new System.Drawing.Size(712, 450);
            this.Controls.SetChildIndex(this.buttonPanel, 0);
            this.Controls.SetChildIndex(this.contextualRibbonControl, 0);
            this.Controls.SetChildIndex(this.entityListPanel, 0);
            this.Controls.SetChildIndex(this.selectAllSimpleButton, 0);
            ((System.ComponentModel.ISupportInitialize)(this.itemBindingSource)).EndInit();
            this.dataGridViewPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.contextualRibbonControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.selectionBindingSource)).EndInit();
            this.entityListPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl1)).EndInit();
            this.xtraTabControl1.ResumeLayout(false);
            this.searchTabPage.ResumeLayout(false);
            this.selectedTabPage.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.invoiceGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.searchGridControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.clientGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemButtonEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.selectedInvoiceGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.selectedClientGridControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.selectedClientGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemRadioGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.selectedInvoicePopupMenu)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private DevExpress.XtraGrid.GridControl searchGridControl;
        private DevExpress.XtraGrid.Views.Grid.GridView clientGridView;
        private DevExpress.XtraGrid.Columns.GridColumn colSortName;
        private DevExpress.XtraGrid.Columns.GridColumn colOutstandingBalance;
        private DevExpress.XtraGrid.Columns.GridColumn colCurrent;
        private DevExpress.XtraGrid.Columns.GridColumn colOverThirtyDays;
        private DevExpress.XtraGrid.Columns.GridColumn colOverSixtyDays;
        private DevExpress.XtraGrid.Columns.GridColumn colOverNinetyDays;
        private DevExpress.XtraGrid.GridControl selectedClientGridControl;
        private DevExpress.XtraGrid.Views.Grid.GridView selectedClientGridView;
        private DevExpress.XtraGrid.Columns.GridColumn colFullName1;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn2;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn3;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn4;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn5;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn6;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn7;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn8;
        private DevExpress.XtraGrid.Views.Grid.GridView invoiceGridView;
        private DevExpress.XtraGrid.Columns.GridColumn colInvoiceDate;
        private DevExpress.XtraGrid.Columns.GridColumn colInvoiceNumber;
        private DevExpress.XtraGrid.Columns.GridColumn colMatterDescription;
        private DevExpress.XtraGrid.Columns.GridColumn colAmountPaid;
        private DevExpress.XtraGrid.Columns.GridColumn colAmountPayable;
        private DevExpress.XtraGrid.Columns.GridColumn colBalance;
        private DevExpress.XtraGrid.Views.Grid.GridView selectedInvoiceGridView;
        private DevExpress.XtraGrid.Columns.GridColumn colInvoiceDate1;
        private DevExpress.XtraGrid.Columns.GridColumn colInvoiceNumber1;
        private DevExpress.XtraGrid.Columns.GridColumn colMatterDescription1;
        private DevExpress.XtraGrid.Columns.GridColumn colAmountPaid1;
        private DevExpress.XtraGrid.Columns.GridColumn colAmountPayable1;
        private DevExpress.XtraGrid.Columns.GridColumn colBalance1;
        private DevExpress.XtraGrid.Columns.GridColumn colTotalBilledSoFar;
        private DevExpress.XtraBars.BarCheckItem statementBarCheckItem;
        private DevExpress.XtraBars.BarCheckItem barCheckItem1;
        private DevExpress.XtraBars.BarCheckItem barCheckItem2;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repositoryItemCheckEdit1;
        private DevExpress.XtraEditors.Repository.RepositoryItemRadioGroup repositoryItemRadioGroup1;
        private DevExpress.XtraGrid.Columns.GridColumn colDistributionProcessStatus;
        private DevExpress.XtraEditors.SimpleButton selectAllSimpleButton;
        private DevExpress.XtraGrid.Columns.GridColumn colStatusMessage;
        private DevExpress.XtraGrid.Columns.GridColumn colFullName;
        private DevExpress.XtraGrid.Columns.GridColumn colBillingEmail;
        private DevExpress.XtraGrid.Columns.GridColumn colSortName1;
        private DevExpress.XtraGrid.Columns.GridColumn colBillingEmail1;
        private DevExpress.XtraBars.BarButtonItem openMatterBarButtonItem;
        private DevExpress.XtraBars.PopupMenu selectedInvoicePopupMenu;
        private DevExpress.XtraBars.BarButtonItem printBarButtonItem;
        private DevExpress.XtraGrid.Columns.GridColumn colIsSelected;
        private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit repositoryItemButtonEdit1;
    }
}

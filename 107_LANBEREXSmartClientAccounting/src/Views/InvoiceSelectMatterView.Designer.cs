namespace LANBEREX.SmartClient.Accounting.Views
{
    partial class InvoiceSelectMatterView
    {
        private System.ComponentModel.IContainer components;

        #region Component Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(InvoiceSelectMatterView));
            this.invoiceableMatterGridControl = new DevExpress.XtraGrid.GridControl();
            this.invoiceableMatterGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colClientName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colMatterNumber = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colMatterDetail = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colTrustBalance = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colOfficeBalance = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colUnbilledFees = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colActingPersons = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colUnbilledExpenses = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colLastBilledOn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colEstimatedFee = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colEstimatedDisbursement = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colTotalFees = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colTotalDisbursements = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colResponsiblePerson = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colMatterStatusName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colUnbilledDisbursementsTax = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colUnbilledDisbursements = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colUnbilledCostRecoveriesTax = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colUnbilledCostRecoveries = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colUnbilledAnticipatedDisbursementsTax = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colUnbilledAnticipatedDisbursements = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colUnbilledExpensesTax = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colUnbilledFeesTax = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colUnbilledHours = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colTotalFeesTax = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colTotalExpensesTax = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colOfficeAvailableCredits = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colMatterCategory = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colClearedOfficeBalance = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colClearedOfficeCredits = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colClearedTrustBalance = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colBilledAnticipatedDisbursements = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colBilledAnticipatedDisbursementsTax = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colBilledCostRecoveries = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colBilledCostRecoveriesTax = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colBilledDisbursements = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colBilledDisbursementsTax = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colBilledExpenses = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colBilledExpensesTax = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colBilledFees = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colBilledFeesTax = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colAssistingPerson = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colMatterName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colDebtorBalance = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colDiscountsGiven = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colDiscountsGivenTax = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colControlledMoniesBalance = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colInstructionDate = new DevExpress.XtraGrid.Columns.GridColumn();
            this.selectionGridControl = new DevExpress.XtraGrid.GridControl();
            this.selectionGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colClientName1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn2 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn3 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn4 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn5 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn6 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn7 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn8 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn9 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn10 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn11 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colPendingFees = new DevExpress.XtraGrid.Columns.GridColumn();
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
            ((System.ComponentModel.ISupportInitialize)(this.invoiceableMatterGridControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.invoiceableMatterGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.selectionGridControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.selectionGridView)).BeginInit();
            this.SuspendLayout();
            // 
            // itemBindingSource
            // 
            this.itemBindingSource.DataSource = typeof(LANBEREX.SmartClient.Accounting.BusinessEntities.UIMatterAccountSummary);
            // 
            // dataGridViewPanel
            // 
            this.dataGridViewPanel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left;
            this.dataGridViewPanel.Controls.Add(this.invoiceableMatterGridControl);
            this.dataGridViewPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridViewPanel.Size = new System.Drawing.Size(715, 329);
            // 
            // contextualRibbonControl
            // 
            this.contextualRibbonControl.ExpandCollapseItem.Id = 0;
            // 
            // selectionBindingSource
            // 
            this.selectionBindingSource.DataSource = typeof(LANBEREX.SmartClient.Accounting.BusinessEntities.UIMatterAccountSummary);
            // 
            // xtraTabControl1
            // 
            this.xtraTabControl1.SelectedTabPage = this.searchTabPage;
            this.xtraTabControl1.ShowTabHeader = DevExpress.Utils.DefaultBoolean.True;
            this.xtraTabControl1.TabStop = true;
            // 
            // searchTabPage
            // 
            this.searchTabPage.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("searchTabPage.ImageOptions.Image")));
            this.searchTabPage.Size = new System.Drawing.Size(715, 329);
            this.searchTabPage.Text = "Search Result (0)";
            // 
            // selectedTabPage
            // 
            this.selectedTabPage.Controls.Add(this.selectionGridControl);
            this.selectedTabPage.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("selectedTabPage.ImageOptions.Image")));
            this.selectedTabPage.PageVisible = true;
            this.selectedTabPage.Size = new System.Drawing.Size(715, 329);
            this.selectedTabPage.Text = "Selection (0)";
            // 
            // invoiceableMatterGridControl
            // 
            this.invoiceableMatterGridControl.DataSource = this.itemBindingSource;
            this.invoiceableMatterGridControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.invoiceableMatterGridControl.Location = new System.Drawing.Point(0, 0);
            this.invoiceableMatterGridControl.MainView = this.invoiceableMatterGridView;
            this.invoiceableMatterGridControl.Name = "invoiceableMatterGridControl";
            this.invoiceableMatterGridControl.Size = new System.Drawing.Size(715, 329);
            this.invoiceableMatterGridControl.TabIndex = 1;
            this.invoiceableMatterGridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.invoiceableMatterGridView});
            // 
            // invoiceableMatterGridView
            // 
            this.invoiceableMatterGridView.Appearance.EvenRow.BackColor = System.Drawing.Color.WhiteSmoke;
            this.invoiceableMatterGridView.Appearance.EvenRow.Options.UseBackColor = true;
            this.invoiceableMatterGridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colClientName,
            this.colMatterNumber,
            this.colMatterDetail,
            this.colTrustBalance,
            this.colOfficeBalance,
            this.colUnbilledFees,
            this.colActingPersons,
            this.colUnbilledExpenses,
            this.colLastBilledOn,
            this.colEstimatedFee,
            this.colEstimatedDisbursement,
            this.colTotalFees,
            this.colTotalDisbursements,
            this.colResponsiblePerson,
            this.colMatterStatusName,
            this.colUnbilledDisbursementsTax,
            this.colUnbilledDisbursements,
            this.colUnbilledCostRecoveriesTax,
            this.colUnbilledCostRecoveries,
            this.colUnbilledAnticipatedDisbursementsTax,
            this.colUnbilledAnticipatedDisbursements,
            this.colUnbilledExpensesTax,
            this.colUnbilledFeesTax,
            this.colUnbilledHours,
            this.colTotalFeesTax,
            this.colTotalExpensesTax,
            this.colOfficeAvailableCredits,
            this.colMatterCategory,
            this.colClearedOfficeBalance,
            this.colClearedOfficeCredits,
            this.colClearedTrustBalance,
            this.colBilledAnticipatedDisbursements,
            this.colBilledAnticipatedDisbursementsTax,
            this.colBilledCostRecoveries,
            this.colBilledCostRecoveriesTax,
            this.colBilledDisbursements,
            this.colBilledDisbursementsTax,
            this.colBilledExpenses,
            this.colBilledExpensesTax,
            this.colBilledFees,
            this.colBilledFeesTax,
            this.colAssistingPerson,
            this.colMatterName,
            this.colDebtorBalance,
            this.colDiscountsGiven,
            this.colDiscountsGivenTax,
            this.colControlledMoniesBalance,
            this.colInstructionDate,
            this.colPendingFees});
            this.invoiceableMatterGridView.GridControl = this.invoiceableMatterGridControl;
            this.invoiceableMatterGridView.Name = "invoiceableMatterGridView";
            this.invoiceableMatterGridView.OptionsBehavior.Editable = false;
            this.invoiceableMatterGridView.OptionsDetail.EnableMasterViewMode = false;
            this.invoiceableMatterGridView.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.invoiceableMatterGridView.OptionsSelection.MultiSelect = true;
            this.invoiceableMatterGridView.OptionsView.EnableAppearanceEvenRow = true;
            this.invoiceableMatterGridView.OptionsView.ShowGroupPanel = false;
            // 
            // colClientName
            // 
            this.colClientName.FieldName = "ClientName";
            this.colClientName.Name = "colClientName";
            this.colClientName.Visible = true;
            this.colClientName.VisibleIndex = 0;
            // 
            // colMatterNumber
            // 
            this.colMatterNumber.FieldName = "MatterNumber";
            this.colMatterNumber.Name = "colMatterNumber";
            this.colMatterNumber.Visible = true;
            this.colMatterNumber.VisibleIndex = 1;
            // 
            // colMatterDetail
            // 
            this.colMatterDetail.FieldName = "MatterDetail";
            this.colMatterDetail.Name = "colMatterDetail";
            this.colMatterDetail.OptionsColumn.ReadOnly = true;
            this.colMatterDetail.Visible = true;
            this.colMatterDetail.VisibleIndex = 2;
            this.colMatterDetail.Width = 218;
            // 
            // colTrustBalance
            // 
            this.colTrustBalance.DisplayFormat.FormatString = "{0:$#,##0.00 DR;$#,##0.00;$0.00}";
            this.colTrustBalance.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colTrustBalance.FieldName = "TrustBalance";
            this.colTrustBalance.Name = "colTrustBalance";
            this.colTrustBalance.OptionsColumn.ReadOnly = true;
            this.colTrustBalance.Visible = true;
            this.colTrustBalance.VisibleIndex = 4;
            this.colTrustBalance.Width = 61;
            // 
            // colOfficeBalance
            // 
            this.colOfficeBalance.DisplayFormat.FormatString = "{0:$#,##0.00;$#,##0.00 CR;$0.00}";
            this.colOfficeBalance.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colOfficeBalance.FieldName = "OfficeBalance";
            this.colOfficeBalance.Name = "colOfficeBalance";
            this.colOfficeBalance.OptionsColumn.ReadOnly = true;
            this.colOfficeBalance.Visible = true;
            this.colOfficeBalance.VisibleIndex = 3;
            this.colOfficeBalance.Width = 61;
            // 
            // colUnbilledFees
            // 
            this.colUnbilledFees.DisplayFormat.FormatString = "c2";
            this.colUnbilledFees.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colUnbilledFees.FieldName = "UnbilledFees";
            this.colUnbilledFees.Name = "colUnbilledFees";
            this.colUnbilledFees.Visible = true;
            this.colUnbilledFees.VisibleIndex = 5;
            this.colUnbilledFees.Width = 61;
            // 
            // colActingPersons
            // 
            this.colActingPersons.Caption = "Acting Person";
            this.colActingPersons.FieldName = "ActingPerson";
            this.colActingPersons.Name = "colActingPersons";
            // 
            // colUnbilledExpenses
            // 
            this.colUnbilledExpenses.DisplayFormat.FormatString = "c2";
            this.colUnbilledExpenses.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colUnbilledExpenses.FieldName = "UnbilledExpenses";
            this.colUnbilledExpenses.Name = "colUnbilledExpenses";
            this.colUnbilledExpenses.OptionsColumn.ReadOnly = true;
            this.colUnbilledExpenses.Visible = true;
            this.colUnbilledExpenses.VisibleIndex = 6;
            this.colUnbilledExpenses.Width = 61;
            // 
            // colLastBilledOn
            // 
            this.colLastBilledOn.DisplayFormat.FormatString = "d";
            this.colLastBilledOn.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.colLastBilledOn.FieldName = "LastBilledOn";
            this.colLastBilledOn.Name = "colLastBilledOn";
            this.colLastBilledOn.OptionsColumn.ReadOnly = true;
            this.colLastBilledOn.Visible = true;
            this.colLastBilledOn.VisibleIndex = 7;
            this.colLastBilledOn.Width = 64;
            // 
            // colEstimatedFee
            // 
            this.colEstimatedFee.DisplayFormat.FormatString = "c2";
            this.colEstimatedFee.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colEstimatedFee.FieldName = "EstimatedFee";
            this.colEstimatedFee.Name = "colEstimatedFee";
            this.colEstimatedFee.OptionsColumn.ReadOnly = true;
            // 
            // colEstimatedDisbursement
            // 
            this.colEstimatedDisbursement.DisplayFormat.FormatString = "c2";
            this.colEstimatedDisbursement.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colEstimatedDisbursement.FieldName = "EstimatedDisbursement";
            this.colEstimatedDisbursement.Name = "colEstimatedDisbursement";
            this.colEstimatedDisbursement.OptionsColumn.ReadOnly = true;
            // 
            // colTotalFees
            // 
            this.colTotalFees.DisplayFormat.FormatString = "c2";
            this.colTotalFees.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colTotalFees.FieldName = "TotalFees";
            this.colTotalFees.Name = "colTotalFees";
            // 
            // colTotalDisbursements
            // 
            this.colTotalDisbursements.DisplayFormat.FormatString = "c2";
            this.colTotalDisbursements.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colTotalDisbursements.FieldName = "TotalExpenses";
            this.colTotalDisbursements.Name = "colTotalDisbursements";
            // 
            // colResponsiblePerson
            // 
            this.colResponsiblePerson.FieldName = "ResponsiblePerson";
            this.colResponsiblePerson.Name = "colResponsiblePerson";
            // 
            // colMatterStatusName
            // 
            this.colMatterStatusName.FieldName = "MatterStatusName";
            this.colMatterStatusName.Name = "colMatterStatusName";
            // 
            // colUnbilledDisbursementsTax
            // 
            this.colUnbilledDisbursementsTax.FieldName = "UnbilledDisbursementsTax";
            this.colUnbilledDisbursementsTax.Name = "colUnbilledDisbursementsTax";
            // 
            // colUnbilledDisbursements
            // 
            this.colUnbilledDisbursements.FieldName = "UnbilledDisbursements";
            this.colUnbilledDisbursements.Name = "colUnbilledDisbursements";
            // 
            // colUnbilledCostRecoveriesTax
            // 
            this.colUnbilledCostRecoveriesTax.FieldName = "UnbilledCostRecoveriesTax";
            this.colUnbilledCostRecoveriesTax.Name = "colUnbilledCostRecoveriesTax";
            // 
            // colUnbilledCostRecoveries
            // 
            this.colUnbilledCostRecoveries.FieldName = "UnbilledCostRecoveries";
            this.colUnbilledCostRecoveries.Name = "colUnbilledCostRecoveries";
            // 
            // colUnbilledAnticipatedDisbursementsTax
            // 
            this.colUnbilledAnticipatedDisbursementsTax.FieldName = "UnbilledAnticipatedDisbursementsTax";
            this.colUnbilledAnticipatedDisbursementsTax.Name = "colUnbilledAnticipatedDisbursementsTax";
            // 
            // colUnbilledAnticipatedDisbursements
            // 
            this.colUnbilledAnticipatedDisbursements.FieldName = "UnbilledAnticipatedDisbursements";
            this.colUnbilledAnticipatedDisbursements.Name = "colUnbilledAnticipatedDisbursements";
            // 
            // colUnbilledExpensesTax
            // 
            this.colUnbilledExpensesTax.FieldName = "UnbilledExpensesTax";
            this.colUnbilledExpensesTax.Name = "colUnbilledExpensesTax";
            // 
            // colUnbilledFeesTax
            // 
            this.colUnbilledFeesTax.FieldName = "UnbilledFeesTax";
            this.colUnbilledFeesTax.Name = "colUnbilledFeesTax";
            // 
            // colUnbilledHours
            // 
            this.colUnbilledHours.FieldName = "UnbilledHours";
            this.colUnbilledHours.Name = "colUnbilledHours";
            // 
            // colTotalFeesTax
            // 
            this.colTotalFeesTax.FieldName = "TotalFeesTax";
            this.colTotalFeesTax.Name = "colTotalFeesTax";
            // 
            // colTotalExpensesTax
            // 
            this.colTotalExpensesTax.FieldName = "TotalExpensesTax";
            this.colTotalExpensesTax.Name = "colTotalExpensesTax";
            // 
            // colOfficeAvailableCredits
            // 
            this.colOfficeAvailableCredits.FieldName = "OfficeCredits";
            this.colOfficeAvailableCredits.Name = "colOfficeAvailableCredits";
            // 
            // colMatterCategory
            // 
            this.colMatterCategory.FieldName = "MatterCategory";
            this.colMatterCategory.Name = "colMatterCategory";
            // 
            // colClearedOfficeBalance
            // 
            this.colClearedOfficeBalance.FieldName = "ClearedOfficeBalance";
            this.colClearedOfficeBalance.Name = "colClearedOfficeBalance";
            // 
            // colClearedOfficeCredits
            // 
            this.colClearedOfficeCredits.FieldName = "ClearedCreditFunds";
            this.colClearedOfficeCredits.Name = "colClearedOfficeCredits";
            // 
            // colClearedTrustBalance
            // 
            this.colClearedTrustBalance.FieldName = "ClearedTrustBalance";
            this.colClearedTrustBalance.Name = "colClearedTrustBalance";
            // 
            // colBilledAnticipatedDisbursements
            // 
            this.colBilledAnticipatedDisbursements.FieldName = "BilledAnticipatedDisbursements";
            this.colBilledAnticipatedDisbursements.Name = "colBilledAnticipatedDisbursements";
            // 
            // colBilledAnticipatedDisbursementsTax
            // 
            this.colBilledAnticipatedDisbursementsTax.FieldName = "BilledAnticipatedDisbursementsTax";
            this.colBilledAnticipatedDisbursementsTax.Name = "colBilledAnticipatedDisbursementsTax";
            // 
            // colBilledCostRecoveries
            // 
            this.colBilledCostRecoveries.FieldName = "BilledCostRecoveries";
            this.colBilledCostRecoveries.Name = "colBilledCostRecoveries";
            // 
            // colBilledCostRecoveriesTax
            // 
            this.colBilledCostRecoveriesTax.FieldName = "BilledCostRecoveriesTax";
            this.colBilledCostRecoveriesTax.Name = "colBilledCostRecoveriesTax";
            // 
            // colBilledDisbursements
            // 
            this.colBilledDisbursements.FieldName = "BilledDisbursements";
            this.colBilledDisbursements.Name = "colBilledDisbursements";
            // 
            // colBilledDisbursementsTax
            // 
            this.colBilledDisbursementsTax.FieldName = "BilledDisbursementsTax";
            this.colBilledDisbursementsTax.Name = "colBilledDisbursementsTax";
            // 
            // colBilledExpenses
            // 
            this.colBilledExpenses.FieldName = "BilledExpenses";
            this.colBilledExpenses.Name = "colBilledExpenses";
            // 
            // colBilledExpensesTax
            // 
            this.colBilledExpensesTax.FieldName = "BilledExpensesTax";
            this.colBilledExpensesTax.Name = "colBilledExpensesTax";
            // 
            // colBilledFees
            // 
            this.colBilledFees.FieldName = "BilledFees";
            this.colBilledFees.Name = "colBilledFees";
            // 
            // colBilledFeesTax
            // 
            this.colBilledFeesTax.FieldName = "BilledFeesTax";
            this.colBilledFeesTax.Name = "colBilledFeesTax";
            // 
            // colAssistingPerson
            // 
            this.colAssistingPerson.FieldName = "AssistingPerson";
            this.colAssistingPerson.Name = "colAssistingPerson";
            // 
            // colMatterName
            // 
            this.colMatterName.FieldName = "MatterName";
            this.colMatterName.Name = "colMatterName";
            // 
            // colDebtorBalance
            // 
            this.colDebtorBalance.FieldName = "DebtorBalance";
            this.colDebtorBalance.Name = "colDebtorBalance";
            // 
            // colDiscountsGiven
            // 
            this.colDiscountsGiven.FieldName = "DiscountsGiven";
            this.colDiscountsGiven.Name = "colDiscountsGiven";
            // 
            // colDiscountsGivenTax
            // 
            this.colDiscountsGivenTax.FieldName = "DiscountsGivenTax";
            this.colDiscountsGivenTax.Name = "colDiscountsGivenTax";
            // 
            // colControlledMoniesBalance
            // 
            this.colControlledMoniesBalance.FieldName = "ControlledMoniesBalance";
            this.colControlledMoniesBalance.Name = "colControlledMoniesBalance";
            // 
            // colInstructionDate
            // 
            this.colInstructionDate.FieldName = "InstructionDate";
            this.colInstructionDate.Name = "colInstructionDate";
            // 
            // selectionGridControl
            // 
            this.selectionGridControl.DataSource = this.selectionBindingSource;
            this.selectionGridControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.selectionGridControl.Location = new System.Drawing.Point(0, 0);
            this.selectionGridControl.MainView = this.selectionGridView;
            this.selectionGridControl.Name = "selectionGridControl";
            this.selectionGridControl.Size = new System.Drawing.Size(715, 329);
            this.selectionGridControl.TabIndex = 2;
            this.selectionGridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.selectionGridView});
            // 
            // selectionGridView
            // 
            this.selectionGridView.Appearance.EvenRow.BackColor = System.Drawing.Color.WhiteSmoke;
            this.selectionGridView.Appearance.EvenRow.Options.UseBackColor = true;
            this.selectionGridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colClientName1,
            this.gridColumn1,
            this.gridColumn2,
            this.gridColumn3,
            this.gridColumn4,
            this.gridColumn5,
            this.gridColumn6,
            this.gridColumn7,
            this.gridColumn8,
            this.gridColumn9,
            this.gridColumn10,
            this.gridColumn11});
            this.selectionGridView.GridControl = this.selectionGridControl;
            this.selectionGridView.Name = "selectionGridView";
            this.selectionGridView.OptionsBehavior.Editable = false;
            this.selectionGridView.OptionsDetail.EnableMasterViewMode = false;
            this.selectionGridView.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.selectionGridView.OptionsSelection.MultiSelect = true;
            this.selectionGridView.OptionsView.EnableAppearanceEvenRow = true;
            this.selectionGridView.OptionsView.ShowGroupPanel = false;
            // 
            // colClientName1
            // 
            this.colClientName1.FieldName = "ClientName";
            this.colClientName1.Name = "colClientName1";
            this.colClientName1.Visible = true;
            this.colClientName1.VisibleIndex = 0;
            // 
            // gridColumn1
            // 
            this.gridColumn1.FieldName = "MatterNumber";
            this.gridColumn1.Name = "gridColumn1";
            this.gridColumn1.OptionsColumn.ReadOnly = true;
            this.gridColumn1.Visible = true;
            this.gridColumn1.VisibleIndex = 1;
            // 
            // gridColumn2
            // 
            this.gridColumn2.FieldName = "MatterDetail";
            this.gridColumn2.Name = "gridColumn2";
            this.gridColumn2.OptionsColumn.ReadOnly = true;
            this.gridColumn2.Visible = true;
            this.gridColumn2.VisibleIndex = 2;
            // 
            // gridColumn3
            // 
            this.gridColumn3.DisplayFormat.FormatString = "{0:$#,##0.00 DR;$#,##0.00;$0.00}";
            this.gridColumn3.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.gridColumn3.FieldName = "TrustBalance";
            this.gridColumn3.Name = "gridColumn3";
            this.gridColumn3.OptionsColumn.ReadOnly = true;
            this.gridColumn3.Visible = true;
            this.gridColumn3.VisibleIndex = 4;
            // 
            // gridColumn4
            // 
            this.gridColumn4.DisplayFormat.FormatString = "{0:$#,##0.00;$#,##0.00 CR;$0.00}";
            this.gridColumn4.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.gridColumn4.FieldName = "OfficeBalance";
            this.gridColumn4.Name = "gridColumn4";
            this.gridColumn4.OptionsColumn.ReadOnly = true;
            this.gridColumn4.Visible = true;
            this.gridColumn4.VisibleIndex = 3;
            // 
            // gridColumn5
            // 
            this.gridColumn5.DisplayFormat.FormatString = "c2";
            this.gridColumn5.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.gridColumn5.FieldName = "UnbilledFees";
            this.gridColumn5.Name = "gridColumn5";
            this.gridColumn5.Visible = true;
            this.gridColumn5.VisibleIndex = 5;
            // 
            // gridColumn6
            // 
            this.gridColumn6.DisplayFormat.FormatString = "c2";
            this.gridColumn6.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.gridColumn6.FieldName = "UnbilledExpenses";
            this.gridColumn6.Name = "gridColumn6";
            this.gridColumn6.OptionsColumn.ReadOnly = true;
            this.gridColumn6.Visible = true;
            this.gridColumn6.VisibleIndex = 6;
            // 
            // gridColumn7
            // 
            this.gridColumn7.DisplayFormat.FormatString = "d";
            this.gridColumn7.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.gridColumn7.FieldName = "LastBilledOn";
            this.gridColumn7.Name = "gridColumn7";
            this.gridColumn7.OptionsColumn.ReadOnly = true;
            this.gridColumn7.Visible = true;
            this.gridColumn7.VisibleIndex = 7;
            // 
            // gridColumn8
            // 
            this.gridColumn8.DisplayFormat.FormatString = "c2";
            this.gridColumn8.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.gridColumn8.FieldName = "EstimatedFee";
            this.gridColumn8.Name = "gridColumn8";
            this.gridColumn8.OptionsColumn.ReadOnly = true;
            // 
            // gridColumn9
            // 
            this.gridColumn9.DisplayFormat.FormatString = "c2";
            this.gridColumn9.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.gridColumn9.FieldName = "EstimatedDisbursement";
            this.gridColumn9.Name = "gridColumn9";
            this.gridColumn9.OptionsColumn.ReadOnly = true;
            // 
            // gridColumn10
            // 
            this.gridColumn10.DisplayFormat.FormatString = "c2";
            this.gridColumn10.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.gridColumn10.FieldName = "TotalFees";
            this.gridColumn10.Name = "gridColumn10";
            // 
            // gridColumn11
            // 
            this.gridColumn11.DisplayFormat.FormatString = "c2";
            this.gridColumn11.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.gridColumn11.FieldName = "TotalExpenses";
            this.gridColumn11.Name = "gridColumn11";
            // 
            // colPendingFees
            // 
            this.colPendingFees.DisplayFormat.FormatString = "c2";
            this.colPendingFees.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colPendingFees.FieldName = "PendingFees";
            this.colPendingFees.Name = "colPendingFees";
            // 
            // InvoiceSelectMatterView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ListViewMode = LANBEREX.SmartClient.Infrastructure.Interface.Constants.ListViewModes.SearchAndSelect;
            this.Name = "InvoiceSelectMatterView";
            this.ShowBottomButtons = true;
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
            ((System.ComponentModel.ISupportInitialize)(this.invoiceableMatterGridControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.invoiceableMatterGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.selectionGridControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.selectionGridView)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private DevExpress.XtraGrid.GridControl invoiceableMatterGridControl;
        private DevExpress.XtraGrid.Views.Grid.GridView invoiceableMatterGridView;
        private DevExpress.XtraGrid.Columns.GridColumn colMatterDetail;
        private DevExpress.XtraGrid.Columns.GridColumn colTrustBalance;
        private DevExpress.XtraGrid.Columns.GridColumn colOfficeBalance;
        private DevExpress.XtraGrid.Columns.GridColumn colUnbilledExpenses;
        private DevExpress.XtraGrid.Columns.GridColumn colLastBilledOn;
        private DevExpress.XtraGrid.Columns.GridColumn colEstimatedFee;
        private DevExpress.XtraGrid.Columns.GridColumn colEstimatedDisbursement;
        private DevExpress.XtraGrid.Columns.GridColumn colUnbilledFees;
        private DevExpress.XtraGrid.Columns.GridColumn colTotalFees;
        private DevExpress.XtraGrid.Columns.GridColumn colTotalDisbursements;
        private DevExpress.XtraGrid.GridControl selectionGridControl;
        private DevExpress.XtraGrid.Views.Grid.GridView selectionGridView;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn1;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn2;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn3;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn4;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn5;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn6;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn7;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn8;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn9;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn10;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn11;
        private DevExpress.XtraGrid.Columns.GridColumn colClientName;
        private DevExpress.XtraGrid.Columns.GridColumn colMatterNumber;
        private DevExpress.XtraGrid.Columns.GridColumn colResponsiblePerson;
        private DevExpress.XtraGrid.Columns.GridColumn colMatterStatusName;
        private DevExpress.XtraGrid.Columns.GridColumn colUnbilledDisbursementsTax;
        private DevExpress.XtraGrid.Columns.GridColumn colUnbilledDisbursements;
        private DevExpress.XtraGrid.Columns.GridColumn colUnbilledCostRecoveriesTax;
        private DevExpress.XtraGrid.Columns.GridColumn colUnbilledCostRecoveries;
        private DevExpress.XtraGrid.Columns.GridColumn colUnbilledAnticipatedDisbursementsTax;
        private DevExpress.XtraGrid.Columns.GridColumn colUnbilledAnticipatedDisbursements;
        private DevExpress.XtraGrid.Columns.GridColumn colUnbilledExpensesTax;
        private DevExpress.XtraGrid.Columns.GridColumn colUnbilledFeesTax;
        private DevExpress.XtraGrid.Columns.GridColumn colUnbilledHours;
        private DevExpress.XtraGrid.Columns.GridColumn colTotalFeesTax;
        private DevExpress.XtraGrid.Columns.GridColumn colTotalExpensesTax;
        private DevExpress.XtraGrid.Columns.GridColumn colOfficeAvailableCredits;
        private DevExpress.XtraGrid.Columns.GridColumn colMatterCategory;
        private DevExpress.XtraGrid.Columns.GridColumn colClearedOfficeBalance;
        private DevExpress.XtraGrid.Columns.GridColumn colClearedOfficeCredits;
        private DevExpress.XtraGrid.Columns.GridColumn colClearedTrustBalance;
        private DevExpress.XtraGrid.Columns.GridColumn colBilledAnticipatedDisbursements;
        private DevExpress.XtraGrid.Columns.GridColumn colBilledAnticipatedDisbursementsTax;
        private DevExpress.XtraGrid.Columns.GridColumn colBilledCostRecoveries;
        private DevExpress.XtraGrid.Columns.GridColumn colBilledCostRecoveriesTax;
        private DevExpress.XtraGrid.Columns.GridColumn colBilledDisbursements;
        private DevExpress.XtraGrid.Columns.GridColumn colBilledDisbursementsTax;
        private DevExpress.XtraGrid.Columns.GridColumn colBilledExpenses;
        private DevExpress.XtraGrid.Columns.GridColumn colBilledExpensesTax;
        private DevExpress.XtraGrid.Columns.GridColumn colBilledFees;
        private DevExpress.XtraGrid.Columns.GridColumn colBilledFeesTax;
        private DevExpress.XtraGrid.Columns.GridColumn colAssistingPerson;
        private DevExpress.XtraGrid.Columns.GridColumn colMatterName;
        private DevExpress.XtraGrid.Columns.GridColumn colDebtorBalance;
        private DevExpress.XtraGrid.Columns.GridColumn colDiscountsGiven;
        private DevExpress.XtraGrid.Columns.GridColumn colDiscountsGivenTax;
        private DevExpress.XtraGrid.Columns.GridColumn colControlledMoniesBalance;
        private DevExpress.XtraGrid.Columns.GridColumn colInstructionDate;
        private DevExpress.XtraGrid.Columns.GridColumn colActingPersons;
        private DevExpress.XtraGrid.Columns.GridColumn colClientName1;
        private DevExpress.XtraGrid.Columns.GridColumn colPendingFees;
    }
}

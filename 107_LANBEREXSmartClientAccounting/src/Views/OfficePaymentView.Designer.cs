// The office payment view's designer part, not shipped: written in its plainest form from the pieces
// that use its controls (their fields stand in OfficePaymentView.cs). The ribbon page with its buttons;
// on the left the division, journal, bank account and payment number, and the attachments; the payment
// tab with the transaction and payment details, the allocation grid and the out-of-balance line; the
// prepayment tab with the accrual period and its schedule. Handlers the pieces define but subscribe
// nowhere in code are wired here.
namespace LANBEREX.SmartClient.Accounting.Views
{
    using System.Drawing;
    using System.Windows.Forms;
    using DevExpress.XtraEditors.Controls;
    using DevExpress.XtraEditors.Repository;
    using DevExpress.XtraGrid.Columns;

    public partial class OfficePaymentView
    {
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.journalEntryBindingSource = new BindingSource(this.components) { DataSource = typeof(LANBEREX.SmartClient.Accounting.BusinessEntities.FormattedJournalEntry) };
            this.transactionBindingSource = new BindingSource(this.components) { DataSource = typeof(LANBEREX.SmartClient.Accounting.BusinessEntities.FormattedTransaction) };
            this.divisionBindingSource = new BindingSource(this.components) { DataSource = typeof(LANBEREX.SmartClient.Accounting.BusinessEntities.FormattedAccountingDivision) };
            this.journalBindingSource = new BindingSource(this.components) { DataSource = typeof(LANBEREX.SmartClient.Accounting.BusinessEntities.FormattedJournal) };
            this.cashAccountBindingSource = new BindingSource(this.components) { DataSource = typeof(LANBEREX.Infrastructure.Domain.Account) };
            this.taxCodeBindingSource = new BindingSource(this.components) { DataSource = typeof(LANBEREX.Infrastructure.Domain.TaxCodeDefinition) };
            this.targetTypeBindingSource = new BindingSource(this.components) { DataSource = typeof(LANBEREX.Accounting.Interface.DataTypes.AllocationTargetTypeInfo) };
            this.costCentreBindingSource = new BindingSource(this.components) { DataSource = typeof(SelbeRa.SmartClient.Accounting.Interface.BusinessEntities.UICostCentre) };
            this.disbursementCategoryBindingSource = new BindingSource(this.components) { DataSource = typeof(LANBEREX.SmartClient.Accounting.BusinessEntities.FormattedDisbursementCategory) };
            this.paymentReasonBindingSource = new BindingSource(this.components) { DataSource = typeof(SelbeRa.SmartClient.Accounting.Interface.BusinessEntities.UIAutoText) };
            this.prepaymentBindingSource = new BindingSource(this.components) { DataSource = typeof(LANBEREX.Accounting.Interface.DataTypes.PrepaymentSchedule) };
            this.allocationBindingSource.AddingNew += new System.ComponentModel.AddingNewEventHandler(this.allocationBindingSource_AddingNew);
            this.allocationBindingSource.CurrentItemChanged += new System.EventHandler(this.allocationBindingSource_CurrentItemChanged);

            // ribbon
            this.saveBarButtonItem = new DevExpress.XtraBars.BarButtonItem { Caption = "Save", Name = "saveBarButtonItem" };
            this.saveBarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.saveBarButtonItem_ItemClick);
            this.saveNewBarButtonItem = new DevExpress.XtraBars.BarButtonItem { Caption = "Save && New", Name = "saveNewBarButtonItem" };
            this.saveNewBarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.saveNewBarButtonItem_ItemClick);
            this.scheduleBarButtonItem = new DevExpress.XtraBars.BarButtonItem { Caption = "Schedule", Name = "scheduleBarButtonItem" };
            this.scheduleBarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.scheduleBarButtonItem_ItemClick);
            this.acceptBarButtonItem = new DevExpress.XtraBars.BarButtonItem { Caption = "Accept", Name = "acceptBarButtonItem", Visibility = DevExpress.XtraBars.BarItemVisibility.Never };
            this.acceptBarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.acceptBarButtonItem_ItemClick);
            this.closeBarButtonItem = new DevExpress.XtraBars.BarButtonItem { Caption = "Close", Name = "closeBarButtonItem" };
            this.closeBarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.closeBarButtonItem_ItemClick);
            this.paymentRibbonPageGroup = new DevExpress.XtraBars.Ribbon.RibbonPageGroup { Name = "paymentRibbonPageGroup", Text = "Record Office Payment" };
            this.paymentRibbonPageGroup.ItemLinks.Add(this.saveBarButtonItem);
            this.paymentRibbonPageGroup.ItemLinks.Add(this.saveNewBarButtonItem);
            this.paymentRibbonPageGroup.ItemLinks.Add(this.scheduleBarButtonItem);
            this.paymentRibbonPageGroup.ItemLinks.Add(this.acceptBarButtonItem);
            this.paymentRibbonPageGroup.ItemLinks.Add(this.closeBarButtonItem);
            this.ribbonPage1 = new DevExpress.XtraBars.Ribbon.RibbonPage { Name = "ribbonPage1", Text = "Office Payment" };
            this.ribbonPage1.Groups.Add(this.paymentRibbonPageGroup);
            this.ribbonControl.Items.AddRange(new DevExpress.XtraBars.BarItem[] { this.saveBarButtonItem, this.saveNewBarButtonItem, this.scheduleBarButtonItem, this.acceptBarButtonItem, this.closeBarButtonItem });
            this.ribbonControl.Pages.Add(this.ribbonPage1);

            // left panel: where the payment is recorded, and its attachments
            this.labelControl6 = new DevExpress.XtraEditors.LabelControl { Name = "labelControl6", Text = "Division:", Location = new Point(9, 30) };
            this.divisionLookUpEdit = new DevExpress.XtraEditors.LookUpEdit { Name = "divisionLookUpEdit", Location = new Point(9, 48), Size = new Size(141, 20) };
            this.divisionLookUpEdit.Properties.DataSource = this.divisionBindingSource;
            this.divisionLookUpEdit.Properties.DisplayMember = "DivisionName";
            this.divisionLookUpEdit.EditValueChanged += new System.EventHandler(this.divisionLookUpEdit_EditValueChanged);
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl { Name = "labelControl1", Text = "Journal:", Location = new Point(9, 74) };
            this.journalComboBox = new DevExpress.XtraEditors.LookUpEdit { Name = "journalComboBox", Location = new Point(9, 92), Size = new Size(141, 20) };
            this.journalComboBox.Properties.DataSource = this.journalBindingSource;
            this.journalComboBox.Properties.DisplayMember = "JournalName";
            this.journalComboBox.EditValueChanged += new System.EventHandler(this.journalComboBox_EditValueChanged);
            this.labelControl3 = new DevExpress.XtraEditors.LabelControl { Name = "labelControl3", Text = "Account:", Location = new Point(9, 118) };
            this.bankAccountLookUpEdit = new DevExpress.XtraEditors.LookUpEdit { Name = "bankAccountLookUpEdit", Location = new Point(9, 136), Size = new Size(141, 20) };
            this.bankAccountLookUpEdit.Properties.DataSource = this.cashAccountBindingSource;
            this.bankAccountLookUpEdit.Properties.DisplayMember = "AccountName";
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl { Name = "labelControl2", Text = "Payment Number:", Location = new Point(9, 162) };
            this.paymentNumberTextEdit = new DevExpress.XtraEditors.TextEdit { Name = "paymentNumberTextEdit", Location = new Point(9, 180), Size = new Size(141, 20) };
            this.paymentNumberTextEdit.Properties.NullValuePrompt = "<Auto Generate>";
            this.paymentNumberTextEdit.DataBindings.Add(new Binding("EditValue", this.transactionBindingSource, "ReferenceNumber", true));
            this.groupControl4 = new DevExpress.XtraEditors.GroupControl { Name = "groupControl4", Text = "Record Office Payment", Dock = DockStyle.Top, Height = 210 };
            this.groupControl4.Controls.AddRange(new Control[] { this.labelControl6, this.divisionLookUpEdit, this.labelControl1, this.journalComboBox, this.labelControl3, this.bankAccountLookUpEdit, this.labelControl2, this.paymentNumberTextEdit });
            this.attachmentsGroupControl = new DevExpress.XtraEditors.GroupControl { Name = "attachmentsGroupControl", Text = "Attachments", Dock = DockStyle.Fill };
            this.leftPanelControl.Width = 160;
            this.leftPanelControl.Controls.Add(this.attachmentsGroupControl);
            this.leftPanelControl.Controls.Add(this.groupControl4);

            // transaction details
            this.labelControl7 = new DevExpress.XtraEditors.LabelControl { Name = "labelControl7", Text = "Pay To:", Location = new Point(9, 30) };
            this.entityTextBox = new DevExpress.XtraEditors.ButtonEdit { Name = "entityTextBox", Location = new Point(82, 27), Size = new Size(250, 20) };
            this.entityTextBox.DataBindings.Add(new Binding("EditValue", this.transactionBindingSource, "OtherEntityName", true, DataSourceUpdateMode.OnPropertyChanged));
            this.entityTextBox.KeyDown += new KeyEventHandler(this.entityTextBox_KeyDown);
            this.labelControl8 = new DevExpress.XtraEditors.LabelControl { Name = "labelControl8", Text = "Address:", Location = new Point(9, 56) };
            this.addressMemoEdit = new DevExpress.XtraEditors.MemoEdit { Name = "addressMemoEdit", Location = new Point(82, 53), Size = new Size(250, 50) };
            this.addressMemoEdit.DataBindings.Add(new Binding("EditValue", this.transactionBindingSource, "OtherEntityAddress", true, DataSourceUpdateMode.OnPropertyChanged));
            this.labelControl9 = new DevExpress.XtraEditors.LabelControl { Name = "labelControl9", Text = "Date:", Location = new Point(9, 112) };
            this.dateEdit3 = new DevExpress.XtraEditors.DateEdit { Name = "dateEdit3", Location = new Point(82, 109), Size = new Size(120, 20) };
            this.dateEdit3.DataBindings.Add(new Binding("EditValue", this.transactionBindingSource, "TransactionDate", true, DataSourceUpdateMode.OnPropertyChanged));
            this.labelControl10 = new DevExpress.XtraEditors.LabelControl { Name = "labelControl10", Text = "Amount:", Location = new Point(9, 138) };
            this.amountTextEdit = new DevExpress.XtraEditors.TextEdit { Name = "amountTextEdit", Location = new Point(82, 135), Size = new Size(120, 20) };
            this.amountTextEdit.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
            this.amountTextEdit.Properties.Mask.EditMask = "n2";
            this.amountTextEdit.DataBindings.Add(new Binding("EditValue", this.transactionBindingSource, "Amount", true));
            this.amountTextEdit.Validated += new System.EventHandler(this.amountTextEdit_Validated);
            this.labelControl11 = new DevExpress.XtraEditors.LabelControl { Name = "labelControl11", Text = "Reason:", Location = new Point(9, 164) };
            this.reasonListBox = new DevExpress.XtraEditors.ListBoxControl { Name = "reasonListBox", Dock = DockStyle.Fill, DataSource = this.paymentReasonBindingSource, DisplayMember = "Description" };
            this.reasonListBox.Click += new System.EventHandler(this.reasonListBox_Click);
            this.reasonListBox.MouseMove += new MouseEventHandler(this.reasonListBox_MouseMove);
            this.reasonLabel = new DevExpress.XtraEditors.LabelControl { Name = "reasonLabel", Dock = DockStyle.Fill };
            this.reasonPanelControl = new DevExpress.XtraEditors.PanelControl { Name = "reasonPanelControl", Dock = DockStyle.Bottom, Height = 44 };
            this.reasonPanelControl.Controls.Add(this.reasonLabel);
            this.reasonPopupContainer = new DevExpress.XtraEditors.PopupContainerControl { Name = "reasonPopupContainer", Size = new Size(258, 178) };
            this.reasonPopupContainer.Controls.Add(this.reasonListBox);
            this.reasonPopupContainer.Controls.Add(this.reasonPanelControl);
            this.reasonPopupContainerEdit = new DevExpress.XtraEditors.PopupContainerEdit { Name = "reasonPopupContainerEdit", Location = new Point(82, 161), Size = new Size(250, 20) };
            this.reasonPopupContainerEdit.Properties.PopupControl = this.reasonPopupContainer;
            this.reasonPopupContainerEdit.Properties.TextEditStyle = TextEditStyles.Standard;
            this.reasonPopupContainerEdit.DataBindings.Add(new Binding("EditValue", this.transactionBindingSource, "Description", true));
            this.reasonPopupContainerEdit.Popup += new System.EventHandler(this.reasonPopupContainerEdit_Popup);
            this.reasonPopupContainerEdit.Validated += new System.EventHandler(this.ReasonPopupContainerEdit_Validated);
            this.labelControl12 = new DevExpress.XtraEditors.LabelControl { Name = "labelControl12", Text = "Memo:", Location = new Point(9, 190) };
            this.memoMemoEdit = new DevExpress.XtraEditors.MemoEdit { Name = "memoMemoEdit", Location = new Point(82, 187), Size = new Size(250, 50) };
            this.memoMemoEdit.DataBindings.Add(new Binding("EditValue", this.transactionBindingSource, "Memo", true));
            this.groupControl6 = new DevExpress.XtraEditors.GroupControl { Name = "groupControl6", Text = "Transaction Details", Dock = DockStyle.Fill };
            this.groupControl6.Controls.AddRange(new Control[] { this.labelControl7, this.entityTextBox, this.labelControl8, this.addressMemoEdit, this.labelControl9, this.dateEdit3, this.labelControl10, this.amountTextEdit, this.labelControl11, this.reasonPopupContainerEdit, this.labelControl12, this.memoMemoEdit });
            this.groupControl2 = new DevExpress.XtraEditors.GroupControl { Name = "groupControl2", Text = "Payment Details", Dock = DockStyle.Fill };
            this.tableLayoutPanel2 = new TableLayoutPanel { Name = "tableLayoutPanel2", Dock = DockStyle.Top, Height = 250, ColumnCount = 2, RowCount = 1 };
            this.tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            this.tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            this.tableLayoutPanel2.Controls.Add(this.groupControl6, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.groupControl2, 1, 0);

            // allocations
            this.colAllocationType = new GridColumn { Name = "colAllocationType", Caption = "Type", FieldName = "AllocationTargetType", Visible = true, VisibleIndex = 0 };
            this.allocationTypeLookUpEdit = new RepositoryItemLookUpEdit { Name = "allocationTypeLookUpEdit", DataSource = this.targetTypeBindingSource, DisplayMember = "DisplayName", ValueMember = "InternalValue", NullText = "[Select Type]" };
            this.colAllocationType.ColumnEdit = this.allocationTypeLookUpEdit;
            this.colTarget = new GridColumn { Name = "colTarget", Caption = "Allocate To", FieldName = "Target", Visible = true, VisibleIndex = 1 };
            this.colMatterButtonEdit = new RepositoryItemButtonEdit { Name = "colMatterButtonEdit" };
            this.colAccountButtonEdit = new RepositoryItemButtonEdit { Name = "colAccountButtonEdit" };
            this.colPurchaseButtonEdit = new RepositoryItemButtonEdit { Name = "colPurchaseButtonEdit" };
            this.colDisbursementButtonEdit = new RepositoryItemButtonEdit { Name = "colDisbursementButtonEdit" };
            this.colSupplierButtonEdit = new RepositoryItemButtonEdit { Name = "colSupplierButtonEdit" };
            this.colDescription = new GridColumn { Name = "colDescription", Caption = "Description", FieldName = "Description", Visible = true, VisibleIndex = 2 };
            this.colTargetCostCentre = new GridColumn { Name = "colTargetCostCentre", Caption = "Cost Centre", FieldName = "CostCentre", Visible = true, VisibleIndex = 3 };
            this.colCostCentreLookUpEdit = new RepositoryItemLookUpEdit { Name = "colCostCentreLookUpEdit", DataSource = this.costCentreBindingSource, DisplayMember = "Name", NullText = "N\\A" };
            this.colTargetCostCentre.ColumnEdit = this.colCostCentreLookUpEdit;
            this.colTargetDivisionID = new GridColumn { Name = "colTargetDivisionID", Caption = "Division", FieldName = "DivisionID", Visible = true, VisibleIndex = 4 };
            this.divisionGridLookUpEdit = new RepositoryItemLookUpEdit { Name = "divisionGridLookUpEdit", DataSource = this.divisionBindingSource, DisplayMember = "DivisionName", ValueMember = "DivisionID" };
            this.colTargetDivisionID.ColumnEdit = this.divisionGridLookUpEdit;
            this.colBalance = new GridColumn { Name = "colBalance", Caption = "Balance", FieldName = "TargetAccountBalance", Visible = true, VisibleIndex = 5 };
            this.colBalance.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colBalance.DisplayFormat.FormatString = "c2";
            this.colBalance.OptionsColumn.AllowEdit = false;
            this.colAmountApplied = new GridColumn { Name = "colAmountApplied", Caption = "Apply Amount", FieldName = "EditAmount", Visible = true, VisibleIndex = 6 };
            this.amountAppliedTextEdit = new RepositoryItemTextEdit { Name = "amountAppliedTextEdit" };
            this.amountAppliedTextEdit.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
            this.amountAppliedTextEdit.Mask.EditMask = "n2";
            this.colAmountApplied.ColumnEdit = this.amountAppliedTextEdit;
            this.colTaxCode = new GridColumn { Name = "colTaxCode", Caption = "Tax Code", FieldName = "TaxCode", Visible = true, VisibleIndex = 7 };
            this.colTaxCodeLookUpEdit = new RepositoryItemLookUpEdit { Name = "colTaxCodeLookUpEdit", DataSource = this.taxCodeBindingSource, DisplayMember = "CodeName", ValueMember = "TaxCodeDefinitionID" };
            this.colTaxCode.ColumnEdit = this.colTaxCodeLookUpEdit;
            this.colTax = new GridColumn { Name = "colTax", Caption = "Tax", FieldName = "Tax", Visible = true, VisibleIndex = 8 };
            this.colBillingStage = new GridColumn { Name = "colBillingStage", Caption = "Billing Stage", FieldName = "BillingStage", Visible = true, VisibleIndex = 9 };
            this.stageTreeLookUpEdit = new RepositoryItemTreeListLookUpEdit { Name = "stageTreeLookUpEdit", DisplayMember = "StageName" };
            this.stageTreeLookUpEdit.Buttons.Add(new EditorButton(ButtonPredefines.Delete));
            this.stageTreeLookUpEdit.CloseUp += new CloseUpEventHandler(this.stageTreeLookUpEdit_CloseUp);
            this.stageTreeLookUpEdit.EditValueChanged += new System.EventHandler(this.stageTreeLookUpEdit_EditValueChanged);
            this.stageTreeLookUpEdit.DoubleClick += new System.EventHandler(this.stageTreeLookUpEdit_DoubleClick);
            this.stageTreeLookUpEdit.ButtonClick += new ButtonPressedEventHandler(this.stageTreeLookUpEdit_ButtonClick);
            this.colDisbursementCategoryID = new GridColumn { Name = "colDisbursementCategoryID", Caption = "Category", FieldName = "DisbursementCategoryID", Visible = true, VisibleIndex = 10 };
            this.disbursementCategoryRepositoryItemLookUpEdit = new RepositoryItemLookUpEdit { Name = "disbursementCategoryRepositoryItemLookUpEdit", DataSource = this.disbursementCategoryBindingSource, DisplayMember = "DisbursementCategoryName", ValueMember = "DisbursementCategoryID" };
            this.disbursementCategoryRepositoryItemLookUpEdit.EditValueChanged += new System.EventHandler(this.disbursementCategoryRepositoryItemLookUpEdit_EditValueChanged);
            this.colDisbursementCategoryID.ColumnEdit = this.disbursementCategoryRepositoryItemLookUpEdit;
            this.allocationGridControl = new DevExpress.XtraGrid.GridControl { Name = "allocationGridControl", Dock = DockStyle.Fill, DataSource = this.allocationBindingSource };
            this.allocationGridView = new DevExpress.XtraGrid.Views.Grid.GridView { Name = "allocationGridView", GridControl = this.allocationGridControl, NewItemRowText = "Click here to make a new allocation" };
            this.allocationGridView.OptionsView.NewItemRowPosition = DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.Top;
            this.allocationGridView.OptionsView.ShowGroupPanel = false;
            this.allocationGridView.Columns.AddRange(new GridColumn[] { this.colAllocationType, this.colTarget, this.colDescription, this.colTargetCostCentre, this.colTargetDivisionID, this.colBalance, this.colAmountApplied, this.colTaxCode, this.colTax, this.colBillingStage, this.colDisbursementCategoryID });
            this.allocationGridView.CustomRowCellEditForEditing += new DevExpress.XtraGrid.Views.Grid.CustomRowCellEditEventHandler(this.allocationGridView_CustomRowCellEditForEditing);
            this.allocationGridView.ValidatingEditor += new BaseContainerValidateEditorEventHandler(this.allocationGridView_ValidatingEditor);
            this.allocationGridView.ShowingEditor += new System.ComponentModel.CancelEventHandler(this.allocationGridView_ShowingEditor);
            this.allocationGridControl.RepositoryItems.AddRange(new RepositoryItem[] { this.allocationTypeLookUpEdit, this.colMatterButtonEdit, this.colAccountButtonEdit, this.colPurchaseButtonEdit, this.colDisbursementButtonEdit, this.colSupplierButtonEdit, this.colCostCentreLookUpEdit, this.divisionGridLookUpEdit, this.amountAppliedTextEdit, this.colTaxCodeLookUpEdit, this.stageTreeLookUpEdit, this.disbursementCategoryRepositoryItemLookUpEdit });
            this.allocationGridControl.MainView = this.allocationGridView;
            this.allocationGridControl.KeyDown += new KeyEventHandler(this.allocationGridControl_KeyDown);
            this.allocationPanel = new DevExpress.XtraEditors.PanelControl { Name = "allocationPanel", Dock = DockStyle.Fill };
            this.allocationPanel.Controls.Add(this.allocationGridControl);
            this.label1 = new Label { Name = "label1", Text = "Out of balance:", Location = new Point(9, 9), AutoSize = true };
            this.txtOutOfBalance = new DevExpress.XtraEditors.TextEdit { Name = "txtOutOfBalance", Location = new Point(100, 6), Size = new Size(100, 20) };
            this.txtOutOfBalance.Properties.ReadOnly = true;
            this.taxInclusiveCheckEdit = new DevExpress.XtraEditors.CheckEdit { Name = "taxInclusiveCheckEdit", Text = "Tax Inclusive", Location = new Point(220, 6), Size = new Size(100, 20) };
            this.taxInclusiveCheckEdit.DataBindings.Add(new Binding("Checked", this.journalEntryBindingSource, "IsTaxInclusive", true, DataSourceUpdateMode.OnPropertyChanged));
            this.taxInclusiveCheckEdit.CheckedChanged += new System.EventHandler(this.taxExclusiveCheckEdit_CheckedChanged);
            this.panelControl2 = new DevExpress.XtraEditors.PanelControl { Name = "panelControl2", Dock = DockStyle.Bottom, Height = 32 };
            this.panelControl2.Controls.AddRange(new Control[] { this.label1, this.txtOutOfBalance, this.taxInclusiveCheckEdit });
            this.xtraTabPage1 = new DevExpress.XtraTab.XtraTabPage { Name = "xtraTabPage1", Text = "Payment" };
            this.xtraTabPage1.Controls.Add(this.allocationPanel);
            this.xtraTabPage1.Controls.Add(this.panelControl2);
            this.xtraTabPage1.Controls.Add(this.tableLayoutPanel2);

            // prepayment: the accrual period of a single account allocation and its schedule
            this.labelControl5 = new DevExpress.XtraEditors.LabelControl { Name = "labelControl5", Text = "Start Date:", Location = new Point(9, 12) };
            this.startDateEdit = new DevExpress.XtraEditors.DateEdit { Name = "startDateEdit", Location = new Point(100, 9), Size = new Size(120, 20) };
            this.monthlyRadioButton = new RadioButton { Name = "monthlyRadioButton", Text = "Monthly", Location = new Point(9, 38), AutoSize = true };
            this.labelControl14 = new DevExpress.XtraEditors.LabelControl { Name = "labelControl14", Text = "Months:", Location = new Point(100, 41) };
            this.monthEdit = new DevExpress.XtraEditors.TextEdit { Name = "monthEdit", Location = new Point(160, 38), Size = new Size(60, 20), Enabled = false };
            this.dailyRadioButton = new RadioButton { Name = "dailyRadioButton", Text = "Daily", Location = new Point(9, 64), AutoSize = true };
            this.labelControl15 = new DevExpress.XtraEditors.LabelControl { Name = "labelControl15", Text = "Days:", Location = new Point(100, 67) };
            this.dayEdit = new DevExpress.XtraEditors.TextEdit { Name = "dayEdit", Location = new Point(160, 64), Size = new Size(60, 20), Enabled = false };
            this.labelControl16 = new DevExpress.XtraEditors.LabelControl { Name = "labelControl16", Text = "Daily Amount:", Location = new Point(240, 67) };
            this.dailyAmountSplitEdit = new DevExpress.XtraEditors.TextEdit { Name = "dailyAmountSplitEdit", Location = new Point(320, 64), Size = new Size(80, 20) };
            this.dailyAmountSplitEdit.Properties.ReadOnly = true;
            this.calculatePrepaymentButton = new Button { Name = "calculatePrepaymentButton", Text = "Calculate", Location = new Point(9, 92), Enabled = false };
            this.startDate = new GridColumn { Name = "startDate", Caption = "Date", FieldName = "StartDate", Visible = true, VisibleIndex = 0 };
            this.amountEdit = new GridColumn { Name = "amountEdit", Caption = "Amount", FieldName = "Amount", Visible = true, VisibleIndex = 1 };
            this.allocatedTo = new GridColumn { Name = "allocatedTo", Caption = "Allocated To", FieldName = "AllocatedTo", Visible = true, VisibleIndex = 2 };
            this.disbursementGridControlForPrepayment = new DevExpress.XtraGrid.GridControl { Name = "disbursementGridControlForPrepayment", Dock = DockStyle.Bottom, Height = 200, DataSource = this.prepaymentBindingSource };
            this.allocationGridViewForPrepayment = new DevExpress.XtraGrid.Views.Grid.GridView { Name = "allocationGridViewForPrepayment", GridControl = this.disbursementGridControlForPrepayment };
            this.allocationGridViewForPrepayment.OptionsBehavior.Editable = false;
            this.allocationGridViewForPrepayment.Columns.AddRange(new GridColumn[] { this.startDate, this.amountEdit, this.allocatedTo });
            this.disbursementGridControlForPrepayment.MainView = this.allocationGridViewForPrepayment;
            this.xtraTabPage3 = new DevExpress.XtraTab.XtraTabPage { Name = "xtraTabPage3", Text = "Schedule" };
            this.xtraTabPage3.Controls.AddRange(new Control[] { this.labelControl5, this.startDateEdit, this.monthlyRadioButton, this.labelControl14, this.monthEdit, this.dailyRadioButton, this.labelControl15, this.dayEdit, this.labelControl16, this.dailyAmountSplitEdit, this.calculatePrepaymentButton, this.disbursementGridControlForPrepayment });
            this.prepaymentsTabControl = new DevExpress.XtraTab.XtraTabControl { Name = "prepaymentsTabControl", Dock = DockStyle.Fill };
            this.prepaymentsTabControl.TabPages.Add(this.xtraTabPage3);
            this.prepaymentTabPage = new DevExpress.XtraTab.XtraTabPage { Name = "prepaymentTabPage", Text = "Prepayment" };
            this.prepaymentTabPage.Controls.Add(this.prepaymentsTabControl);

            this.xtraTabControl1 = new DevExpress.XtraTab.XtraTabControl { Name = "xtraTabControl1", Dock = DockStyle.Fill };
            this.xtraTabControl1.TabPages.Add(this.xtraTabPage1);
            this.xtraTabControl1.TabPages.Add(this.prepaymentTabPage);
            this.Controls.Add(this.xtraTabControl1);
            this.xtraTabControl1.BringToFront();
            this.Name = "OfficePaymentView";
            this.Size = new Size(900, 650);
        }
    }
}

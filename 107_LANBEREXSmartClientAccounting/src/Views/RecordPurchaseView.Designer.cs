// The purchase screen's designer part, written in its plainest working form (it was not shipped): the controls
// RecordPurchaseView's pieces declare and use, created, named, parented and docked, bound to the purchase where the
// pieces read the purchase from them, and their handlers that no code subscribes wired here.
namespace LANBEREX.SmartClient.Accounting.Views
{
	partial class RecordPurchaseView
	{
		#region Component Designer generated code

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.billingStatusTypesBindingSource = new System.Windows.Forms.BindingSource(this.components);
			this.journalsBindingSource = new System.Windows.Forms.BindingSource(this.components);
			this.disbursementSetBindingSource = new System.Windows.Forms.BindingSource(this.components);
			this.taxCodeBindingSource = new System.Windows.Forms.BindingSource(this.components);
			this.ledgerEntryBindingSource = new System.Windows.Forms.BindingSource(this.components);
			this.disbursementsBindingSource = new System.Windows.Forms.BindingSource(this.components);
			this.targetTypeBindingSource = new System.Windows.Forms.BindingSource(this.components);
			this.divisionBindingSource = new System.Windows.Forms.BindingSource(this.components);
			this.costCentreBindingSource = new System.Windows.Forms.BindingSource(this.components);
			this.prepaymentBindingSource = new System.Windows.Forms.BindingSource(this.components);
			this.billingStageBindingSource = new System.Windows.Forms.BindingSource(this.components);
			this.disbursementCategoryBindingSource = new System.Windows.Forms.BindingSource(this.components);
			this.ribbonControl = new DevExpress.XtraBars.Ribbon.RibbonControl();
			this.antDisbRibbonPage = new DevExpress.XtraBars.Ribbon.RibbonPage();
			this.recordRibbonPageGroup = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
			this.viewRibbonPageGroup = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
			this.saveBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
			this.saveNewBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
			this.saveAsScheduleBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
			this.closeBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
			this.viewTransactionBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
			this.deleteGridBarButton = new DevExpress.XtraBars.BarButtonItem();
			this.contextPopupMenu = new DevExpress.XtraBars.PopupMenu(this.components);
			this.leftPanelControl = new DevExpress.XtraEditors.PanelControl();
			this.groupControl4 = new DevExpress.XtraEditors.GroupControl();
			this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
			this.attachmentsGroupControl = new DevExpress.XtraEditors.GroupControl();
			this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
			this.purchaseDetailsGroupControl = new DevExpress.XtraEditors.GroupControl();
			this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
			this.labelControl6 = new DevExpress.XtraEditors.LabelControl();
			this.divisionLookUpEdit = new DevExpress.XtraEditors.LookUpEdit();
			this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
			this.officeJournalComboBox = new DevExpress.XtraEditors.LookUpEdit();
			this.label8 = new System.Windows.Forms.Label();
			this.supplierButtonEdit = new DevExpress.XtraEditors.ButtonEdit();
			this.invoiceNoLabel = new System.Windows.Forms.Label();
			this.supplierReferenceTextEdit = new DevExpress.XtraEditors.TextEdit();
			this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
			this.disbursementRefTextEdit = new DevExpress.XtraEditors.TextEdit();
			this.label6 = new System.Windows.Forms.Label();
			this.transactionDateTimePicker = new DevExpress.XtraEditors.DateEdit();
			this.labelControl8 = new DevExpress.XtraEditors.LabelControl();
			this.originalDateEdit = new DevExpress.XtraEditors.DateEdit();
			this.dueOnLabel = new DevExpress.XtraEditors.LabelControl();
			this.dueDateEdit = new DevExpress.XtraEditors.DateEdit();
			this.labelControl7 = new DevExpress.XtraEditors.LabelControl();
			this.amountTextBox = new DevExpress.XtraEditors.TextEdit();
			this.labelControl5 = new DevExpress.XtraEditors.LabelControl();
			this.taxInclusiveCheckEdit = new DevExpress.XtraEditors.CheckEdit();
			this.groupControl3 = new DevExpress.XtraEditors.GroupControl();
			this.memoEdit1 = new DevExpress.XtraEditors.MemoEdit();
			this.panelControl2 = new DevExpress.XtraEditors.PanelControl();
			this.labelControl9 = new DevExpress.XtraEditors.LabelControl();
			this.txtOutOfBalance = new DevExpress.XtraEditors.TextEdit();
			this.xtraTabControl = new DevExpress.XtraTab.XtraTabControl();
			this.componentsXtraTabPage = new DevExpress.XtraTab.XtraTabPage();
			this.groupControl2 = new DevExpress.XtraEditors.GroupControl();
			this.disbursementsGridControl = new DevExpress.XtraGrid.GridControl();
			this.allocationGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.colAllocationType = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colAllocateTo = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colDescription = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colReferenceNumber1 = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colEntryDate1 = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colEditAmount = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colTaxCode = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colTax = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colBillingStatus = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colBillingTaxCode = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colBillingStage = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colDisbursementCategoryID = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colCostCentre = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colDivisionID = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colMatterID = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colAccountID = new DevExpress.XtraGrid.Columns.GridColumn();
			this.disbursementGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.colReferenceNumber = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colTitle = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colLineTotal = new DevExpress.XtraGrid.Columns.GridColumn();
			this.allocationTypeLookUpEdit = new DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit();
			this.matterButtonEdit = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
			this.accountsButtonEdit = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
			this.disbursementButtonEdit = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
			this.descriptionMemoExEdit = new DevExpress.XtraEditors.Repository.RepositoryItemMemoExEdit();
			this.descriptionMemoEdit = new DevExpress.XtraEditors.Repository.RepositoryItemMemoEdit();
			this.amountTextEdit = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
			this.taxTextEdit = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
			this.taxCodeGridLookUpEdit = new DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit();
			this.billingStatusLookUpEdit = new DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit();
			this.costCentreLookUpEdit = new DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit();
			this.divisionGridLookUpEdit = new DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit();
			this.billingStageComboBox = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
			this.stageTreeLookUpEdit = new DevExpress.XtraEditors.Repository.RepositoryItemTreeListLookUpEdit();
			this.disbursementCategoryRepositoryItemLookUpEdit = new DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit();
			this.paymentsXtraTabPage = new DevExpress.XtraTab.XtraTabPage();
			this.ledgerGridControl = new DevExpress.XtraGrid.GridControl();
			this.ledgerGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.colEntryDate = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colLedgerEntryID = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gridColumn1 = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colDebit = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colCredit = new DevExpress.XtraGrid.Columns.GridColumn();
			this.prepaymentTabPage = new DevExpress.XtraTab.XtraTabPage();
			this.panelControl4 = new DevExpress.XtraEditors.PanelControl();
			this.prepaymentStartDateLabel = new DevExpress.XtraEditors.LabelControl();
			this.startDateEdit = new DevExpress.XtraEditors.DateEdit();
			this.dailyRadioButton = new System.Windows.Forms.RadioButton();
			this.prepaymentAccrualPeriodLabel = new DevExpress.XtraEditors.LabelControl();
			this.dayEdit = new DevExpress.XtraEditors.TextEdit();
			this.prepaymentAccrualPeriodDaysAtLabel = new DevExpress.XtraEditors.LabelControl();
			this.dailyAmountSplitEdit = new DevExpress.XtraEditors.TextEdit();
			this.prepaymentADayLabel = new DevExpress.XtraEditors.LabelControl();
			this.monthlyRadioButton = new System.Windows.Forms.RadioButton();
			this.prepaymentTotalPeriodLabel = new DevExpress.XtraEditors.LabelControl();
			this.monthEdit = new DevExpress.XtraEditors.TextEdit();
			this.prepaymentMonthsLabel = new DevExpress.XtraEditors.LabelControl();
			this.calculatePrepaymentButton = new System.Windows.Forms.Button();
			this.prepaymentsTabControl = new DevExpress.XtraTab.XtraTabControl();
			this.xtraTabPage1 = new DevExpress.XtraTab.XtraTabPage();
			this.disbursementGridControlForPrepayment = new DevExpress.XtraGrid.GridControl();
			this.allocationGridViewForPrepayment = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.startDate = new DevExpress.XtraGrid.Columns.GridColumn();
			this.amountEdit = new DevExpress.XtraGrid.Columns.GridColumn();
			this.allocatedTo = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.gridView4 = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.treeList1 = new DevExpress.XtraTreeList.TreeList();
			this.repositoryItemTextEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
			this.repositoryItemTextEdit2 = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
			this.repositoryItemLookUpEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit();
			this.repositoryItemLookUpEdit2 = new DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit();
			this.repositoryItemLookUpEdit3 = new DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit();
			this.repositoryItemLookUpEdit4 = new DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit();
			this.repositoryItemLookUpEdit5 = new DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit();
			this.repositoryItemLookUpEdit6 = new DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit();
			this.repositoryItemButtonEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
			this.repositoryItemButtonEdit2 = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
			this.repositoryItemButtonEdit3 = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
			this.repositoryItemMemoEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemMemoEdit();
			this.repositoryItemMemoExEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemMemoExEdit();
			this.repositoryItemTreeListLookUpEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemTreeListLookUpEdit();
			this.panelControl3 = new DevExpress.XtraEditors.PanelControl();
			this.labelControl4 = new DevExpress.XtraEditors.LabelControl();
			this.SuspendLayout();
			// 
			// binding sources: the purchase, its lines (the purchase's Disbursements) and the lookups' lists
			// 
			this.disbursementsBindingSource.DataMember = "Disbursements";
			this.disbursementsBindingSource.DataSource = this.disbursementSetBindingSource;
			this.disbursementsBindingSource.AddingNew += new System.ComponentModel.AddingNewEventHandler(this.DisbursementsBindingSource_AddingNew);
			this.ledgerEntryBindingSource.DataSource = typeof(LANBEREX.SmartClient.Accounting.BusinessEntities.FormattedLedgerEntry);
			this.prepaymentBindingSource.DataSource = typeof(LANBEREX.Accounting.Interface.DataTypes.PrepaymentSchedule);
			this.divisionBindingSource.DataSource = typeof(LANBEREX.SmartClient.Accounting.BusinessEntities.FormattedAccountingDivision);
			this.journalsBindingSource.DataSource = typeof(LANBEREX.SmartClient.Accounting.BusinessEntities.FormattedJournal);
			this.targetTypeBindingSource.DataSource = typeof(LANBEREX.Accounting.Interface.DataTypes.AllocationTargetTypeInfo);
			this.billingStatusTypesBindingSource.DataSource = typeof(LANBEREX.Accounting.Interface.Constants.BillingStatusTypeInfo);
			this.taxCodeBindingSource.DataSource = typeof(LANBEREX.Infrastructure.Domain.TaxCodeDefinition);
			this.costCentreBindingSource.DataSource = typeof(SelbeRa.SmartClient.Accounting.Interface.BusinessEntities.UICostCentre);
			this.disbursementCategoryBindingSource.DataSource = typeof(LANBEREX.SmartClient.Accounting.BusinessEntities.FormattedDisbursementCategory);
			// 
			// ribbonControl: its page goes to the shell's contextual menu as the view loads
			// 
			this.ribbonControl.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
			this.saveBarButtonItem, this.saveNewBarButtonItem, this.saveAsScheduleBarButtonItem, this.closeBarButtonItem,
			this.viewTransactionBarButtonItem, this.deleteGridBarButton});
			this.ribbonControl.Name = "ribbonControl";
			this.ribbonControl.Pages.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPage[] { this.antDisbRibbonPage });
			this.ribbonControl.Dock = System.Windows.Forms.DockStyle.Top;
			this.ribbonControl.Visible = false;
			this.antDisbRibbonPage.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] { this.recordRibbonPageGroup, this.viewRibbonPageGroup });
			this.antDisbRibbonPage.Name = "antDisbRibbonPage";
			this.antDisbRibbonPage.Text = "Purchase";
			this.recordRibbonPageGroup.ItemLinks.Add(this.saveBarButtonItem);
			this.recordRibbonPageGroup.ItemLinks.Add(this.saveNewBarButtonItem);
			this.recordRibbonPageGroup.ItemLinks.Add(this.saveAsScheduleBarButtonItem);
			this.recordRibbonPageGroup.ItemLinks.Add(this.closeBarButtonItem);
			this.recordRibbonPageGroup.Name = "recordRibbonPageGroup";
			this.recordRibbonPageGroup.Text = "Purchase";
			this.viewRibbonPageGroup.ItemLinks.Add(this.viewTransactionBarButtonItem);
			this.viewRibbonPageGroup.Name = "viewRibbonPageGroup";
			this.viewRibbonPageGroup.Text = "View";
			this.saveBarButtonItem.Caption = "Save";
			this.saveBarButtonItem.Name = "saveBarButtonItem";
			this.saveBarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.SaveBarButtonItem_ItemClick);
			this.saveNewBarButtonItem.Caption = "Save && New";
			this.saveNewBarButtonItem.Name = "saveNewBarButtonItem";
			this.saveNewBarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.SaveNewBarButtonItem_ItemClick);
			this.saveAsScheduleBarButtonItem.Caption = "Save As Schedule";
			this.saveAsScheduleBarButtonItem.Name = "saveAsScheduleBarButtonItem";
			this.saveAsScheduleBarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.SaveAsScheduleBarButtonItem_ItemClick);
			this.closeBarButtonItem.Caption = "Close";
			this.closeBarButtonItem.Name = "closeBarButtonItem";
			this.closeBarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.CloseBarButtonItem_ItemClick);
			this.viewTransactionBarButtonItem.Caption = "View Transaction";
			this.viewTransactionBarButtonItem.Name = "viewTransactionBarButtonItem";
			this.viewTransactionBarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.ViewTransactionBarButtonItem_ItemClick);
			this.deleteGridBarButton.Caption = "Delete";
			this.deleteGridBarButton.Name = "deleteGridBarButton";
			this.deleteGridBarButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.DeleteGridBarButton_ItemClick);
			this.contextPopupMenu.ItemLinks.Add(this.deleteGridBarButton);
			this.contextPopupMenu.Name = "contextPopupMenu";
			this.contextPopupMenu.Ribbon = this.ribbonControl;
			// 
			// leftPanelControl: the instructions and the attachments
			// 
			this.leftPanelControl.Controls.Add(this.attachmentsGroupControl);
			this.leftPanelControl.Controls.Add(this.groupControl4);
			this.leftPanelControl.Dock = System.Windows.Forms.DockStyle.Left;
			this.leftPanelControl.Name = "leftPanelControl";
			this.leftPanelControl.Size = new System.Drawing.Size(180, 600);
			this.groupControl4.Controls.Add(this.labelControl1);
			this.groupControl4.Dock = System.Windows.Forms.DockStyle.Top;
			this.groupControl4.Name = "groupControl4";
			this.groupControl4.Size = new System.Drawing.Size(180, 160);
			this.groupControl4.Text = "Purchase";
			this.labelControl1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.labelControl1.Name = "labelControl1";
			this.attachmentsGroupControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.attachmentsGroupControl.Name = "attachmentsGroupControl";
			this.attachmentsGroupControl.Text = "Attachments";
			// 
			// panelControl1: the purchase's details and its comment
			// 
			this.panelControl1.Controls.Add(this.purchaseDetailsGroupControl);
			this.panelControl1.Controls.Add(this.groupControl3);
			this.panelControl1.Dock = System.Windows.Forms.DockStyle.Top;
			this.panelControl1.Name = "panelControl1";
			this.panelControl1.Size = new System.Drawing.Size(700, 260);
			this.purchaseDetailsGroupControl.Controls.Add(this.tableLayoutPanel1);
			this.purchaseDetailsGroupControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.purchaseDetailsGroupControl.Name = "purchaseDetailsGroupControl";
			this.purchaseDetailsGroupControl.Text = "Purchase";
			this.tableLayoutPanel1.ColumnCount = 2;
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 110F));
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanel1.Controls.Add(this.labelControl6, 0, 0);
			this.tableLayoutPanel1.Controls.Add(this.divisionLookUpEdit, 1, 0);
			this.tableLayoutPanel1.Controls.Add(this.labelControl2, 0, 1);
			this.tableLayoutPanel1.Controls.Add(this.officeJournalComboBox, 1, 1);
			this.tableLayoutPanel1.Controls.Add(this.label8, 0, 2);
			this.tableLayoutPanel1.Controls.Add(this.supplierButtonEdit, 1, 2);
			this.tableLayoutPanel1.Controls.Add(this.invoiceNoLabel, 0, 3);
			this.tableLayoutPanel1.Controls.Add(this.supplierReferenceTextEdit, 1, 3);
			this.tableLayoutPanel1.Controls.Add(this.labelControl3, 0, 4);
			this.tableLayoutPanel1.Controls.Add(this.disbursementRefTextEdit, 1, 4);
			this.tableLayoutPanel1.Controls.Add(this.label6, 0, 5);
			this.tableLayoutPanel1.Controls.Add(this.transactionDateTimePicker, 1, 5);
			this.tableLayoutPanel1.Controls.Add(this.labelControl8, 0, 6);
			this.tableLayoutPanel1.Controls.Add(this.originalDateEdit, 1, 6);
			this.tableLayoutPanel1.Controls.Add(this.dueOnLabel, 0, 7);
			this.tableLayoutPanel1.Controls.Add(this.dueDateEdit, 1, 7);
			this.tableLayoutPanel1.Controls.Add(this.labelControl7, 0, 8);
			this.tableLayoutPanel1.Controls.Add(this.amountTextBox, 1, 8);
			this.tableLayoutPanel1.Controls.Add(this.labelControl5, 0, 9);
			this.tableLayoutPanel1.Controls.Add(this.taxInclusiveCheckEdit, 1, 9);
			this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			this.tableLayoutPanel1.RowCount = 10;
			this.labelControl6.Name = "labelControl6";
			this.labelControl6.Text = "Division:";
			this.divisionLookUpEdit.Dock = System.Windows.Forms.DockStyle.Fill;
			this.divisionLookUpEdit.Name = "divisionLookUpEdit";
			this.divisionLookUpEdit.Properties.DataSource = this.divisionBindingSource;
			this.divisionLookUpEdit.Properties.DisplayMember = "DivisionName";
			this.divisionLookUpEdit.Properties.NullText = "";
			this.divisionLookUpEdit.EditValueChanged += new System.EventHandler(this.DivisionLookUpEdit_EditValueChanged);
			this.labelControl2.Name = "labelControl2";
			this.labelControl2.Text = "Journal:";
			this.officeJournalComboBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.officeJournalComboBox.Name = "officeJournalComboBox";
			this.officeJournalComboBox.Properties.DataSource = this.journalsBindingSource;
			this.officeJournalComboBox.Properties.DisplayMember = "JournalName";
			this.officeJournalComboBox.Properties.NullText = "";
			this.officeJournalComboBox.EditValueChanged += new System.EventHandler(this.OfficeJournalComboBox_EditValueChanged);
			this.label8.AutoSize = true;
			this.label8.Name = "label8";
			this.label8.Text = "Supplier:";
			this.supplierButtonEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.disbursementSetBindingSource, "Supplier", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
			this.supplierButtonEdit.Dock = System.Windows.Forms.DockStyle.Fill;
			this.supplierButtonEdit.Name = "supplierButtonEdit";
			this.supplierButtonEdit.Leave += new System.EventHandler(this.SupplierButton_TextLeave);
			this.invoiceNoLabel.AutoSize = true;
			this.invoiceNoLabel.Name = "invoiceNoLabel";
			this.invoiceNoLabel.Text = "Invoice Number:";
			this.supplierReferenceTextEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.disbursementSetBindingSource, "SupplierRef", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
			this.supplierReferenceTextEdit.Dock = System.Windows.Forms.DockStyle.Fill;
			this.supplierReferenceTextEdit.Name = "supplierReferenceTextEdit";
			this.supplierReferenceTextEdit.Leave += new System.EventHandler(this.supplierReferenceTextEdit_Leave);
			this.labelControl3.Name = "labelControl3";
			this.labelControl3.Text = "Reference:";
			this.disbursementRefTextEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.disbursementSetBindingSource, "ReferenceNumber", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
			this.disbursementRefTextEdit.Dock = System.Windows.Forms.DockStyle.Fill;
			this.disbursementRefTextEdit.Name = "disbursementRefTextEdit";
			this.label6.AutoSize = true;
			this.label6.Name = "label6";
			this.label6.Text = "Date:";
			this.transactionDateTimePicker.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.disbursementSetBindingSource, "EntryDate", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
			this.transactionDateTimePicker.Dock = System.Windows.Forms.DockStyle.Fill;
			this.transactionDateTimePicker.Name = "transactionDateTimePicker";
			this.labelControl8.Name = "labelControl8";
			this.labelControl8.Text = "Invoice Date:";
			this.originalDateEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.disbursementSetBindingSource, "OriginalDate", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
			this.originalDateEdit.Dock = System.Windows.Forms.DockStyle.Fill;
			this.originalDateEdit.Name = "originalDateEdit";
			this.dueOnLabel.Name = "dueOnLabel";
			this.dueOnLabel.Text = "Due On:";
			this.dueDateEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.disbursementSetBindingSource, "DueDate", true));
			this.dueDateEdit.Dock = System.Windows.Forms.DockStyle.Fill;
			this.dueDateEdit.Name = "dueDateEdit";
			this.labelControl7.Name = "labelControl7";
			this.labelControl7.Text = "Amount:";
			this.amountTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.amountTextBox.Name = "amountTextBox";
			this.amountTextBox.EditValueChanged += new System.EventHandler(this.AmountTextBox_EditValueChanged);
			this.labelControl5.Name = "labelControl5";
			this.labelControl5.Text = "Tax:";
			this.taxInclusiveCheckEdit.Name = "taxInclusiveCheckEdit";
			this.taxInclusiveCheckEdit.Properties.Caption = "Amounts include tax";
			this.taxInclusiveCheckEdit.CheckedChanged += new System.EventHandler(this.TaxExclusiveCheckEdit_CheckedChanged);
			this.groupControl3.Controls.Add(this.memoEdit1);
			this.groupControl3.Dock = System.Windows.Forms.DockStyle.Right;
			this.groupControl3.Name = "groupControl3";
			this.groupControl3.Size = new System.Drawing.Size(250, 260);
			this.groupControl3.Text = "Comment";
			this.memoEdit1.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.disbursementSetBindingSource, "Comment", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
			this.memoEdit1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.memoEdit1.Name = "memoEdit1";
			// 
			// panelControl2: what is left to allocate
			// 
			this.panelControl2.Controls.Add(this.txtOutOfBalance);
			this.panelControl2.Controls.Add(this.labelControl9);
			this.panelControl2.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panelControl2.Name = "panelControl2";
			this.panelControl2.Size = new System.Drawing.Size(700, 26);
			this.labelControl9.Dock = System.Windows.Forms.DockStyle.Left;
			this.labelControl9.Name = "labelControl9";
			this.labelControl9.Text = "Out of Balance:";
			this.txtOutOfBalance.Dock = System.Windows.Forms.DockStyle.Right;
			this.txtOutOfBalance.Name = "txtOutOfBalance";
			this.txtOutOfBalance.Properties.ReadOnly = true;
			// 
			// xtraTabControl: the lines, the payments made and the prepayment schedule
			// 
			this.xtraTabControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.xtraTabControl.Name = "xtraTabControl";
			this.xtraTabControl.SelectedTabPage = this.componentsXtraTabPage;
			this.xtraTabControl.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
			this.componentsXtraTabPage, this.paymentsXtraTabPage, this.prepaymentTabPage});
			this.componentsXtraTabPage.Controls.Add(this.groupControl2);
			this.componentsXtraTabPage.Name = "componentsXtraTabPage";
			this.componentsXtraTabPage.Text = "Components";
			this.groupControl2.Controls.Add(this.disbursementsGridControl);
			this.groupControl2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.groupControl2.Name = "groupControl2";
			this.groupControl2.Text = "Allocations";
			this.disbursementsGridControl.DataSource = this.disbursementsBindingSource;
			this.disbursementsGridControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.disbursementsGridControl.MainView = this.allocationGridView;
			this.disbursementsGridControl.Name = "disbursementsGridControl";
			this.disbursementsGridControl.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
			this.allocationTypeLookUpEdit, this.matterButtonEdit, this.accountsButtonEdit, this.disbursementButtonEdit,
			this.descriptionMemoExEdit, this.descriptionMemoEdit, this.amountTextEdit, this.taxTextEdit, this.taxCodeGridLookUpEdit,
			this.billingStatusLookUpEdit, this.costCentreLookUpEdit, this.divisionGridLookUpEdit, this.billingStageComboBox,
			this.stageTreeLookUpEdit, this.disbursementCategoryRepositoryItemLookUpEdit});
			this.disbursementsGridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
			this.allocationGridView, this.disbursementGridView});
			// 
			// allocationGridView: the purchase's lines
			// 
			this.allocationGridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
			this.colAllocationType, this.colAllocateTo, this.colDescription, this.colReferenceNumber1, this.colEntryDate1,
			this.colEditAmount, this.colTaxCode, this.colTax, this.colBillingStatus, this.colBillingTaxCode, this.colBillingStage,
			this.colDisbursementCategoryID, this.colCostCentre, this.colDivisionID, this.colMatterID, this.colAccountID});
			this.allocationGridView.GridControl = this.disbursementsGridControl;
			this.allocationGridView.Name = "allocationGridView";
			this.allocationGridView.OptionsView.NewItemRowPosition = DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.Bottom;
			this.allocationGridView.CustomRowCellEditForEditing += new DevExpress.XtraGrid.Views.Grid.CustomRowCellEditEventHandler(this.AllocationGridView_CustomRowCellEditForEditing);
			this.allocationGridView.ShowGridMenu += new DevExpress.XtraGrid.Views.Grid.GridMenuEventHandler(this.AllocationGridView_ShowGridMenu);
			this.allocationGridView.ShowingEditor += new System.ComponentModel.CancelEventHandler(this.AllocationGridView_ShowingEditor);
			this.allocationGridView.ValidateRow += new DevExpress.XtraGrid.Views.Base.ValidateRowEventHandler(this.AllocationGridView_ValidateRow);
			this.allocationGridView.KeyDown += new System.Windows.Forms.KeyEventHandler(this.AllocationGridView_KeyDown);
			this.colAllocationType.Caption = "Type";
			this.colAllocationType.ColumnEdit = this.allocationTypeLookUpEdit;
			this.colAllocationType.FieldName = "AllocationTargetType";
			this.colAllocationType.Name = "colAllocationType";
			this.colAllocationType.Visible = true;
			this.colAllocationType.VisibleIndex = 0;
			this.colAllocateTo.Caption = "Allocate To";
			this.colAllocateTo.ColumnEdit = this.matterButtonEdit;
			this.colAllocateTo.FieldName = "Target";
			this.colAllocateTo.Name = "colAllocateTo";
			this.colAllocateTo.Visible = true;
			this.colAllocateTo.VisibleIndex = 1;
			this.colDescription.Caption = "Description";
			this.colDescription.ColumnEdit = this.descriptionMemoExEdit;
			this.colDescription.FieldName = "Description";
			this.colDescription.Name = "colDescription";
			this.colDescription.Visible = true;
			this.colDescription.VisibleIndex = 2;
			this.colReferenceNumber1.Caption = "Reference";
			this.colReferenceNumber1.FieldName = "ReferenceNumber";
			this.colReferenceNumber1.Name = "colReferenceNumber1";
			this.colReferenceNumber1.Visible = true;
			this.colReferenceNumber1.VisibleIndex = 3;
			this.colEntryDate1.Caption = "Date";
			this.colEntryDate1.FieldName = "EntryDate";
			this.colEntryDate1.Name = "colEntryDate1";
			this.colEditAmount.Caption = "Amount";
			this.colEditAmount.ColumnEdit = this.amountTextEdit;
			this.colEditAmount.FieldName = "EditAmount";
			this.colEditAmount.Name = "colEditAmount";
			this.colEditAmount.Visible = true;
			this.colEditAmount.VisibleIndex = 4;
			this.colTaxCode.Caption = "Tax Code";
			this.colTaxCode.ColumnEdit = this.taxCodeGridLookUpEdit;
			this.colTaxCode.FieldName = "TaxCode";
			this.colTaxCode.Name = "colTaxCode";
			this.colTaxCode.Visible = true;
			this.colTaxCode.VisibleIndex = 5;
			this.colTax.Caption = "Tax";
			this.colTax.ColumnEdit = this.taxTextEdit;
			this.colTax.FieldName = "Tax";
			this.colTax.Name = "colTax";
			this.colTax.Visible = true;
			this.colTax.VisibleIndex = 6;
			this.colBillingStatus.Caption = "Billing Status";
			this.colBillingStatus.ColumnEdit = this.billingStatusLookUpEdit;
			this.colBillingStatus.FieldName = "BillingStatus";
			this.colBillingStatus.Name = "colBillingStatus";
			this.colBillingStatus.Visible = true;
			this.colBillingStatus.VisibleIndex = 7;
			this.colBillingTaxCode.Caption = "Billing Tax Code";
			this.colBillingTaxCode.ColumnEdit = this.taxCodeGridLookUpEdit;
			this.colBillingTaxCode.FieldName = "BillingTaxCode";
			this.colBillingTaxCode.Name = "colBillingTaxCode";
			this.colBillingTaxCode.Visible = true;
			this.colBillingTaxCode.VisibleIndex = 8;
			this.colBillingStage.Caption = "Billing Stage";
			this.colBillingStage.ColumnEdit = this.stageTreeLookUpEdit;
			this.colBillingStage.FieldName = "BillingStage";
			this.colBillingStage.Name = "colBillingStage";
			this.colBillingStage.Visible = true;
			this.colBillingStage.VisibleIndex = 9;
			this.colDisbursementCategoryID.Caption = "Category";
			this.colDisbursementCategoryID.ColumnEdit = this.disbursementCategoryRepositoryItemLookUpEdit;
			this.colDisbursementCategoryID.FieldName = "DisbursementCategoryID";
			this.colDisbursementCategoryID.Name = "colDisbursementCategoryID";
			this.colDisbursementCategoryID.Visible = true;
			this.colDisbursementCategoryID.VisibleIndex = 10;
			this.colCostCentre.Caption = "Cost Centre";
			this.colCostCentre.ColumnEdit = this.costCentreLookUpEdit;
			this.colCostCentre.FieldName = "CostCentre";
			this.colCostCentre.Name = "colCostCentre";
			this.colCostCentre.Visible = true;
			this.colCostCentre.VisibleIndex = 11;
			this.colDivisionID.Caption = "Division";
			this.colDivisionID.ColumnEdit = this.divisionGridLookUpEdit;
			this.colDivisionID.FieldName = "DivisionID";
			this.colDivisionID.Name = "colDivisionID";
			this.colDivisionID.Visible = true;
			this.colDivisionID.VisibleIndex = 12;
			this.colMatterID.FieldName = "MatterID";
			this.colMatterID.Name = "colMatterID";
			this.colAccountID.FieldName = "AccountID";
			this.colAccountID.Name = "colAccountID";
			// 
			// disbursementGridView
			// 
			this.disbursementGridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
			this.colReferenceNumber, this.colTitle, this.colLineTotal});
			this.disbursementGridView.GridControl = this.disbursementsGridControl;
			this.disbursementGridView.Name = "disbursementGridView";
			this.colReferenceNumber.FieldName = "ReferenceNumber";
			this.colReferenceNumber.Name = "colReferenceNumber";
			this.colReferenceNumber.Visible = true;
			this.colReferenceNumber.VisibleIndex = 0;
			this.colTitle.FieldName = "Description";
			this.colTitle.Name = "colTitle";
			this.colTitle.Visible = true;
			this.colTitle.VisibleIndex = 1;
			this.colLineTotal.FieldName = "TotalAmountIncTax";
			this.colLineTotal.Name = "colLineTotal";
			this.colLineTotal.Visible = true;
			this.colLineTotal.VisibleIndex = 2;
			// 
			// the lines' editors
			// 
			this.allocationTypeLookUpEdit.DataSource = this.targetTypeBindingSource;
			this.allocationTypeLookUpEdit.DisplayMember = "DisplayName";
			this.allocationTypeLookUpEdit.Name = "allocationTypeLookUpEdit";
			this.allocationTypeLookUpEdit.NullText = "";
			this.allocationTypeLookUpEdit.ValueMember = "InternalValue";
			this.matterButtonEdit.Name = "matterButtonEdit";
			this.accountsButtonEdit.Name = "accountsButtonEdit";
			this.disbursementButtonEdit.Name = "disbursementButtonEdit";
			this.descriptionMemoExEdit.Name = "descriptionMemoExEdit";
			this.descriptionMemoEdit.Name = "descriptionMemoEdit";
			this.amountTextEdit.Name = "amountTextEdit";
			this.amountTextEdit.Enter += new System.EventHandler(this.ApplyAmountTextEdit_Enter);
			this.taxTextEdit.Name = "taxTextEdit";
			this.taxCodeGridLookUpEdit.DataSource = this.taxCodeBindingSource;
			this.taxCodeGridLookUpEdit.DisplayMember = "CodeName";
			this.taxCodeGridLookUpEdit.Name = "taxCodeGridLookUpEdit";
			this.taxCodeGridLookUpEdit.NullText = "";
			this.taxCodeGridLookUpEdit.ValueMember = "TaxCodeDefinitionID";
			this.billingStatusLookUpEdit.DataSource = this.billingStatusTypesBindingSource;
			this.billingStatusLookUpEdit.DisplayMember = "DisplayName";
			this.billingStatusLookUpEdit.Name = "billingStatusLookUpEdit";
			this.billingStatusLookUpEdit.NullText = "";
			this.billingStatusLookUpEdit.ValueMember = "Value";
			this.costCentreLookUpEdit.DataSource = this.costCentreBindingSource;
			this.costCentreLookUpEdit.DisplayMember = "Name";
			this.costCentreLookUpEdit.Name = "costCentreLookUpEdit";
			this.costCentreLookUpEdit.NullText = "";
			this.divisionGridLookUpEdit.DataSource = this.divisionBindingSource;
			this.divisionGridLookUpEdit.DisplayMember = "DivisionName";
			this.divisionGridLookUpEdit.Name = "divisionGridLookUpEdit";
			this.divisionGridLookUpEdit.NullText = "";
			this.divisionGridLookUpEdit.ValueMember = "DivisionID";
			this.billingStageComboBox.Name = "billingStageComboBox";
			this.stageTreeLookUpEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo),
			new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Plus)});
			this.stageTreeLookUpEdit.DisplayMember = "StageName";
			this.stageTreeLookUpEdit.Name = "stageTreeLookUpEdit";
			this.stageTreeLookUpEdit.NullText = "";
			this.stageTreeLookUpEdit.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.stageTreeLookUpEdit_ButtonClick);
			this.stageTreeLookUpEdit.CloseUp += new DevExpress.XtraEditors.Controls.CloseUpEventHandler(this.stageTreeLookUpEdit_CloseUp);
			this.stageTreeLookUpEdit.EditValueChanged += new System.EventHandler(this.stageTreeLookUpEdit_EditValueChanged);
			this.disbursementCategoryRepositoryItemLookUpEdit.DataSource = this.disbursementCategoryBindingSource;
			this.disbursementCategoryRepositoryItemLookUpEdit.DisplayMember = "DisbursementCategoryName";
			this.disbursementCategoryRepositoryItemLookUpEdit.Name = "disbursementCategoryRepositoryItemLookUpEdit";
			this.disbursementCategoryRepositoryItemLookUpEdit.NullText = "";
			this.disbursementCategoryRepositoryItemLookUpEdit.ValueMember = "DisbursementCategoryID";
			this.disbursementCategoryRepositoryItemLookUpEdit.EditValueChanged += new System.EventHandler(this.disbursementCategoryRepositoryItemLookUpEdit_EditValueChanged);
			// 
			// paymentsXtraTabPage: the payments made against a saved purchase
			// 
			this.paymentsXtraTabPage.Controls.Add(this.ledgerGridControl);
			this.paymentsXtraTabPage.Name = "paymentsXtraTabPage";
			this.paymentsXtraTabPage.PageVisible = false;
			this.paymentsXtraTabPage.Text = "Payments";
			this.ledgerGridControl.DataSource = this.ledgerEntryBindingSource;
			this.ledgerGridControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ledgerGridControl.MainView = this.ledgerGridView;
			this.ledgerGridControl.Name = "ledgerGridControl";
			this.ledgerGridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] { this.ledgerGridView });
			this.ledgerGridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
			this.colEntryDate, this.colLedgerEntryID, this.gridColumn1, this.colDebit, this.colCredit});
			this.ledgerGridView.GridControl = this.ledgerGridControl;
			this.ledgerGridView.Name = "ledgerGridView";
			this.ledgerGridView.OptionsBehavior.Editable = false;
			this.ledgerGridView.DoubleClick += new System.EventHandler(this.LedgerGridView_DoubleClick);
			this.colEntryDate.Caption = "Date";
			this.colEntryDate.FieldName = "EntryDate";
			this.colEntryDate.Name = "colEntryDate";
			this.colEntryDate.Visible = true;
			this.colEntryDate.VisibleIndex = 0;
			this.colLedgerEntryID.FieldName = "LedgerEntryID";
			this.colLedgerEntryID.Name = "colLedgerEntryID";
			this.gridColumn1.Caption = "Description";
			this.gridColumn1.FieldName = "TransactionDescription";
			this.gridColumn1.Name = "gridColumn1";
			this.gridColumn1.Visible = true;
			this.gridColumn1.VisibleIndex = 1;
			this.colDebit.Caption = "Debit";
			this.colDebit.FieldName = "Debit";
			this.colDebit.Name = "colDebit";
			this.colDebit.Visible = true;
			this.colDebit.VisibleIndex = 2;
			this.colCredit.Caption = "Credit";
			this.colCredit.FieldName = "Credit";
			this.colCredit.Name = "colCredit";
			this.colCredit.Visible = true;
			this.colCredit.VisibleIndex = 3;
			// 
			// prepaymentTabPage: the prepayment's period and its schedule
			// 
			this.prepaymentTabPage.Controls.Add(this.prepaymentsTabControl);
			this.prepaymentTabPage.Controls.Add(this.panelControl4);
			this.prepaymentTabPage.Name = "prepaymentTabPage";
			this.prepaymentTabPage.Text = "Prepayment";
			this.panelControl4.Controls.Add(this.prepaymentStartDateLabel);
			this.panelControl4.Controls.Add(this.startDateEdit);
			this.panelControl4.Controls.Add(this.dailyRadioButton);
			this.panelControl4.Controls.Add(this.prepaymentAccrualPeriodLabel);
			this.panelControl4.Controls.Add(this.dayEdit);
			this.panelControl4.Controls.Add(this.prepaymentAccrualPeriodDaysAtLabel);
			this.panelControl4.Controls.Add(this.dailyAmountSplitEdit);
			this.panelControl4.Controls.Add(this.prepaymentADayLabel);
			this.panelControl4.Controls.Add(this.monthlyRadioButton);
			this.panelControl4.Controls.Add(this.prepaymentTotalPeriodLabel);
			this.panelControl4.Controls.Add(this.monthEdit);
			this.panelControl4.Controls.Add(this.prepaymentMonthsLabel);
			this.panelControl4.Controls.Add(this.calculatePrepaymentButton);
			this.panelControl4.Dock = System.Windows.Forms.DockStyle.Top;
			this.panelControl4.Name = "panelControl4";
			this.panelControl4.Size = new System.Drawing.Size(500, 84);
			this.prepaymentStartDateLabel.Location = new System.Drawing.Point(8, 8);
			this.prepaymentStartDateLabel.Name = "prepaymentStartDateLabel";
			this.prepaymentStartDateLabel.Text = "Start Date:";
			this.startDateEdit.Location = new System.Drawing.Point(100, 5);
			this.startDateEdit.Name = "startDateEdit";
			this.dailyRadioButton.Location = new System.Drawing.Point(8, 30);
			this.dailyRadioButton.Name = "dailyRadioButton";
			this.dailyRadioButton.Size = new System.Drawing.Size(70, 20);
			this.dailyRadioButton.Text = "Daily";
			this.prepaymentAccrualPeriodLabel.Location = new System.Drawing.Point(80, 33);
			this.prepaymentAccrualPeriodLabel.Name = "prepaymentAccrualPeriodLabel";
			this.prepaymentAccrualPeriodLabel.Text = "Accrual period:";
			this.dayEdit.Enabled = false;
			this.dayEdit.Location = new System.Drawing.Point(170, 30);
			this.dayEdit.Name = "dayEdit";
			this.dayEdit.Size = new System.Drawing.Size(50, 20);
			this.prepaymentAccrualPeriodDaysAtLabel.Location = new System.Drawing.Point(225, 33);
			this.prepaymentAccrualPeriodDaysAtLabel.Name = "prepaymentAccrualPeriodDaysAtLabel";
			this.prepaymentAccrualPeriodDaysAtLabel.Text = "days at";
			this.dailyAmountSplitEdit.Location = new System.Drawing.Point(270, 30);
			this.dailyAmountSplitEdit.Name = "dailyAmountSplitEdit";
			this.dailyAmountSplitEdit.Properties.ReadOnly = true;
			this.dailyAmountSplitEdit.Size = new System.Drawing.Size(80, 20);
			this.prepaymentADayLabel.Location = new System.Drawing.Point(355, 33);
			this.prepaymentADayLabel.Name = "prepaymentADayLabel";
			this.prepaymentADayLabel.Text = "a day";
			this.monthlyRadioButton.Location = new System.Drawing.Point(8, 56);
			this.monthlyRadioButton.Name = "monthlyRadioButton";
			this.monthlyRadioButton.Size = new System.Drawing.Size(70, 20);
			this.monthlyRadioButton.Text = "Monthly";
			this.prepaymentTotalPeriodLabel.Location = new System.Drawing.Point(80, 59);
			this.prepaymentTotalPeriodLabel.Name = "prepaymentTotalPeriodLabel";
			this.prepaymentTotalPeriodLabel.Text = "Total period:";
			this.monthEdit.Enabled = false;
			this.monthEdit.Location = new System.Drawing.Point(170, 56);
			this.monthEdit.Name = "monthEdit";
			this.monthEdit.Size = new System.Drawing.Size(50, 20);
			this.prepaymentMonthsLabel.Location = new System.Drawing.Point(225, 59);
			this.prepaymentMonthsLabel.Name = "prepaymentMonthsLabel";
			this.prepaymentMonthsLabel.Text = "months";
			this.calculatePrepaymentButton.Enabled = false;
			this.calculatePrepaymentButton.Location = new System.Drawing.Point(400, 54);
			this.calculatePrepaymentButton.Name = "calculatePrepaymentButton";
			this.calculatePrepaymentButton.Size = new System.Drawing.Size(90, 24);
			this.calculatePrepaymentButton.Text = "Calculate";
			this.prepaymentsTabControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.prepaymentsTabControl.Name = "prepaymentsTabControl";
			this.prepaymentsTabControl.SelectedTabPage = this.xtraTabPage1;
			this.prepaymentsTabControl.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] { this.xtraTabPage1 });
			this.xtraTabPage1.Controls.Add(this.disbursementGridControlForPrepayment);
			this.xtraTabPage1.Name = "xtraTabPage1";
			this.xtraTabPage1.Text = "Schedule";
			this.disbursementGridControlForPrepayment.DataSource = this.prepaymentBindingSource;
			this.disbursementGridControlForPrepayment.Dock = System.Windows.Forms.DockStyle.Fill;
			this.disbursementGridControlForPrepayment.MainView = this.allocationGridViewForPrepayment;
			this.disbursementGridControlForPrepayment.Name = "disbursementGridControlForPrepayment";
			this.disbursementGridControlForPrepayment.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
			this.repositoryItemTextEdit1, this.repositoryItemTextEdit2, this.repositoryItemLookUpEdit1, this.repositoryItemLookUpEdit2,
			this.repositoryItemLookUpEdit3, this.repositoryItemLookUpEdit4, this.repositoryItemLookUpEdit5, this.repositoryItemLookUpEdit6,
			this.repositoryItemButtonEdit1, this.repositoryItemButtonEdit2, this.repositoryItemButtonEdit3, this.repositoryItemMemoEdit1,
			this.repositoryItemMemoExEdit1, this.repositoryItemTreeListLookUpEdit1});
			this.disbursementGridControlForPrepayment.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
			this.allocationGridViewForPrepayment, this.gridView1, this.gridView4});
			this.allocationGridViewForPrepayment.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
			this.startDate, this.amountEdit, this.allocatedTo});
			this.allocationGridViewForPrepayment.GridControl = this.disbursementGridControlForPrepayment;
			this.allocationGridViewForPrepayment.Name = "allocationGridViewForPrepayment";
			this.allocationGridViewForPrepayment.OptionsBehavior.Editable = false;
			this.startDate.Caption = "Start Date";
			this.startDate.FieldName = "StartDate";
			this.startDate.Name = "startDate";
			this.startDate.Visible = true;
			this.startDate.VisibleIndex = 0;
			this.amountEdit.Caption = "Amount";
			this.amountEdit.FieldName = "Amount";
			this.amountEdit.Name = "amountEdit";
			this.amountEdit.Visible = true;
			this.amountEdit.VisibleIndex = 1;
			this.allocatedTo.Caption = "Allocated To";
			this.allocatedTo.FieldName = "AllocatedTo";
			this.allocatedTo.Name = "allocatedTo";
			this.allocatedTo.Visible = true;
			this.allocatedTo.VisibleIndex = 2;
			this.gridView1.GridControl = this.disbursementGridControlForPrepayment;
			this.gridView1.Name = "gridView1";
			this.gridView4.GridControl = this.disbursementGridControlForPrepayment;
			this.gridView4.Name = "gridView4";
			this.treeList1.Name = "treeList1";
			this.repositoryItemTextEdit1.Name = "repositoryItemTextEdit1";
			this.repositoryItemTextEdit2.Name = "repositoryItemTextEdit2";
			this.repositoryItemLookUpEdit1.Name = "repositoryItemLookUpEdit1";
			this.repositoryItemLookUpEdit2.Name = "repositoryItemLookUpEdit2";
			this.repositoryItemLookUpEdit3.Name = "repositoryItemLookUpEdit3";
			this.repositoryItemLookUpEdit4.Name = "repositoryItemLookUpEdit4";
			this.repositoryItemLookUpEdit5.Name = "repositoryItemLookUpEdit5";
			this.repositoryItemLookUpEdit6.Name = "repositoryItemLookUpEdit6";
			this.repositoryItemButtonEdit1.Name = "repositoryItemButtonEdit1";
			this.repositoryItemButtonEdit2.Name = "repositoryItemButtonEdit2";
			this.repositoryItemButtonEdit3.Name = "repositoryItemButtonEdit3";
			this.repositoryItemMemoEdit1.Name = "repositoryItemMemoEdit1";
			this.repositoryItemMemoExEdit1.Name = "repositoryItemMemoExEdit1";
			this.repositoryItemTreeListLookUpEdit1.Name = "repositoryItemTreeListLookUpEdit1";
			// 
			// panelControl3
			// 
			this.panelControl3.Controls.Add(this.labelControl4);
			this.panelControl3.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panelControl3.Name = "panelControl3";
			this.panelControl3.Size = new System.Drawing.Size(700, 4);
			this.labelControl4.Name = "labelControl4";
			// 
			// RecordPurchaseView
			// 
			this.Controls.Add(this.xtraTabControl);
			this.Controls.Add(this.panelControl2);
			this.Controls.Add(this.panelControl3);
			this.Controls.Add(this.panelControl1);
			this.Controls.Add(this.leftPanelControl);
			this.Controls.Add(this.ribbonControl);
			this.Name = "RecordPurchaseView";
			this.Size = new System.Drawing.Size(900, 640);
			this.ResumeLayout(false);
		}

		#endregion
	}
}

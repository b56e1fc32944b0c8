namespace LANBEREX.SmartClient.Accounting.Views
{
    partial class MatterOfficeLedgerView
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
            DevExpress.XtraGrid.GridLevelNode gridLevelNode1 = new DevExpress.XtraGrid.GridLevelNode();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MatterOfficeLedgerView));
            DevExpress.Utils.SuperToolTip superToolTip1 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem1 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem1 = new DevExpress.Utils.ToolTipItem();
            DevExpress.XtraEditors.Controls.EditorButtonImageOptions editorButtonImageOptions1 = new DevExpress.XtraEditors.Controls.EditorButtonImageOptions();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject1 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject2 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject3 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject4 = new DevExpress.Utils.SerializableAppearanceObject();
            this.disbursementGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colReferenceNumber = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colTitle = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colLineTotal = new DevExpress.XtraGrid.Columns.GridColumn();
            this.ledgerGridControl = new DevExpress.XtraGrid.GridControl();
            this.ledgerEntryBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.ledgerGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colEntryDate = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colLedgerEntryID = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colDescription = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colDebit = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colCredit = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colCreatedOn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colCreatedBy = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colTransactionReference = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colOtherEntityDescription = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colPaymentDescription = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colRunningBalance = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colIsReceiptCleared = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colTransactionDescription = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colOriginalDate = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colReconciliationDate = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colInvoiceID = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colEntryType = new DevExpress.XtraGrid.Columns.GridColumn();
            this.entryTypeLookUpEdit = new DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit();
            this.entryTypeBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.colDisbursementID = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colLedgerEntryID1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colAccountID = new DevExpress.XtraGrid.Columns.GridColumn();
            this.accountNameLookUpEdit = new DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit();
            this.cashAccountBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.ledgerSummaryBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.ribbonControl1 = new DevExpress.XtraBars.Ribbon.RibbonControl();
            this.addReceiptBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.addPaymentBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.officeJournalBarCheckItem = new DevExpress.XtraBars.BarCheckItem();
            this.viewDocumentBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.printBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.addTrustReceiptBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.addTrustPaymentBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.officeTrustBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.trustBarCheckItem = new DevExpress.XtraBars.BarCheckItem();
            this.refreshBarButton = new DevExpress.XtraBars.BarButtonItem();
            this.requestDepositBarButton = new DevExpress.XtraBars.BarButtonItem();
            this.viewTransactionBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.reverseBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.creditNoteBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.recordSupplierCreditBarButton = new DevExpress.XtraBars.BarButtonItem();
            this.deleteTransactionBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.protectBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.unlinkReceiptBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.unlinkDisbursementBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.officeRibbonPage = new DevExpress.XtraBars.Ribbon.RibbonPage();
            this.officeJournalRibbonPageGroup = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.officeJournalViewRibbonPageGroup = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.trustRibbonPage = new DevExpress.XtraBars.Ribbon.RibbonPage();
            this.trustLedgerRibbonPageGroup = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.trustLedgerViewRibbonPageGroup = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.supplierLedgerRibbonPage = new DevExpress.XtraBars.Ribbon.RibbonPage();
            this.supplierRibbonPageGroup = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.supplierViewPageGroup = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.requestTrustDepositAmountButtonEdit = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this.groupControl1 = new DevExpress.XtraEditors.GroupControl();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.trustLedgerGroup = new DevExpress.XtraEditors.GroupControl();
            this.requestAmountInfoLabel = new DevExpress.XtraEditors.LabelControl();
            this.trustDepositAmountTextEdit = new DevExpress.XtraEditors.TextEdit();
            this.accountingMatterBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.printRequestButton = new DevExpress.XtraEditors.SimpleButton();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.gridPanel = new System.Windows.Forms.Panel();
            this.labelControl5 = new DevExpress.XtraEditors.LabelControl();
            this.accountCheckedComboBoxEdit = new DevExpress.XtraEditors.CheckedComboBoxEdit();
            this.filterComboBox = new DevExpress.XtraEditors.CheckedComboBoxEdit();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.reversalCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.dateCriteriaCheckBox = new DevExpress.XtraEditors.CheckEdit();
            this.searchButton = new DevExpress.XtraEditors.SimpleButton();
            this.dateCriteriaPanel = new System.Windows.Forms.Panel();
            this.entryDatePicker2 = new DevExpress.XtraEditors.DateEdit();
            this.entryDatePicker1 = new DevExpress.XtraEditors.DateEdit();
            this.label1 = new System.Windows.Forms.Label();
            this.protectGroupControl = new DevExpress.XtraEditors.GroupControl();
            this.protectAmountInfoLabel = new DevExpress.XtraEditors.LabelControl();
            this.saveProtectedButton = new DevExpress.XtraEditors.SimpleButton();
            this.protectAmountTextEdit = new DevExpress.XtraEditors.TextEdit();
            this.labelControl4 = new DevExpress.XtraEditors.LabelControl();
            this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
            this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
            this.balanceTextEdit = new DevExpress.XtraEditors.TextEdit();
            this.contextPopupMenu = new DevExpress.XtraBars.PopupMenu(this.components);
            this.colStorageID = new DevExpress.XtraGrid.Columns.GridColumn();
            this.attachmentItemHyperLinkEdit = new RepositoryItemAttachmentLink();
            ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.disbursementGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ledgerGridControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ledgerEntryBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ledgerGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.entryTypeLookUpEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.entryTypeBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.accountNameLookUpEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cashAccountBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ledgerSummaryBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ribbonControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.requestTrustDepositAmountButtonEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).BeginInit();
            this.groupControl1.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trustLedgerGroup)).BeginInit();
            this.trustLedgerGroup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trustDepositAmountTextEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.accountingMatterBindingSource)).BeginInit();
            this.gridPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.accountCheckedComboBoxEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.filterComboBox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.reversalCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateCriteriaCheckBox.Properties)).BeginInit();
            this.dateCriteriaPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.entryDatePicker2.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.entryDatePicker2.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.entryDatePicker1.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.entryDatePicker1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.protectGroupControl)).BeginInit();
            this.protectGroupControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.protectAmountTextEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
            this.panelControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.balanceTextEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.contextPopupMenu)).BeginInit();
            this.SuspendLayout();
            // 
            // disbursementGridView
            // 
            this.disbursementGridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colReferenceNumber,
            this.colTitle,
            this.colLineTotal});
            this.disbursementGridView.GridControl = this.ledgerGridControl;
            this.disbursementGridView.Name = "disbursementGridView";
            this.disbursementGridView.OptionsBehavior.Editable = false;
            this.disbursementGridView.OptionsView.ShowGroupPanel = false;
            // 
            // colReferenceNumber
            // 
            this.colReferenceNumber.Caption = "Reference";
            this.colReferenceNumber.FieldName = "ReferenceNumber";
            this.colReferenceNumber.Name = "colReferenceNumber";
            this.colReferenceNumber.Visible = true;
            this.colReferenceNumber.VisibleIndex = 0;
            // 
            // colStorageID
            // 
            this.colStorageID.AppearanceCell.Options.UseTextOptions = true;
            this.colStorageID.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.colStorageID.Caption = "Attachment";
            this.colStorageID.ColumnEdit = this.attachmentItemHyperLinkEdit;
            this.colStorageID.FieldName = "StorageID";
            this.colStorageID.MinWidth = 25;
            this.colStorageID.Name = "colStorageID";
            this.colStorageID.Visible = true;
            this.colStorageID.VisibleIndex = 7;
            this.colStorageID.Width = 74;
            this.colStorageID.OptionsColumn.AllowEdit = true;
            // 
            // attachmentItemHyperLinkEdit
            // 
            this.attachmentItemHyperLinkEdit.Name = "attachmentItemHyperLinkEdit";
            // 
            // colTitle
            // 
            this.colTitle.Caption = "Title";
            this.colTitle.FieldName = "Title";
            this.colTitle.Name = "colTitle";
            this.colTitle.Visible = true;
            this.colTitle.VisibleIndex = 1;
            this.colTitle.Width = 522;
            // 
            // colLineTotal
            // 
            this.colLineTotal.AppearanceCell.Options.UseTextOptions = true;
            this.colLineTotal.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.colLineTotal.AppearanceHeader.Options.UseTextOptions = true;
            this.colLineTotal.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.colLineTotal.Caption = "Total";
            this.colLineTotal.DisplayFormat.FormatString = "c2";
            this.colLineTotal.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colLineTotal.FieldName = "LineTotal";
            this.colLineTotal.Name = "colLineTotal";
            this.colLineTotal.Visible = true;
            this.colLineTotal.VisibleIndex = 2;
            this.colLineTotal.Width = 132;
            // 
            // ledgerGridControl
            // 
            this.ledgerGridControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ledgerGridControl.DataSource = this.ledgerEntryBindingSource;
            gridLevelNode1.LevelTemplate = this.disbursementGridView;
            gridLevelNode1.RelationName = "AnticipatedDisbursements";
            this.ledgerGridControl.LevelTree.Nodes.AddRange(new DevExpress.XtraGrid.GridLevelNode[] {
            gridLevelNode1});
            this.ledgerGridControl.Location = new System.Drawing.Point(0, 56);
            this.ledgerGridControl.MainView = this.ledgerGridView;
            this.ledgerGridControl.Name = "ledgerGridControl";
            this.ledgerGridControl.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.entryTypeLookUpEdit,
            this.accountNameLookUpEdit,
            this.attachmentItemHyperLinkEdit});
            this.ledgerGridControl.ShowOnlyPredefinedDetails = true;
            this.ledgerGridControl.Size = new System.Drawing.Size(745, 112);
            this.ledgerGridControl.TabIndex = 18;
            this.ledgerGridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.ledgerGridView,
            this.disbursementGridView});
            // 
            // ledgerEntryBindingSource
            // 
            this.ledgerEntryBindingSource.DataSource = typeof(LANBEREX.SmartClient.Accounting.BusinessEntities.FormattedLedgerEntry);
            // 
            // ledgerGridView
            // 
            this.ledgerGridView.Appearance.EvenRow.BackColor = System.Drawing.Color.WhiteSmoke;
            this.ledgerGridView.Appearance.EvenRow.Options.UseBackColor = true;
            this.ledgerGridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colEntryDate,
            this.colLedgerEntryID,
            this.colDescription,
            this.colDebit,
            this.colCredit,
            this.colCreatedOn,
            this.colCreatedBy,
            this.colTransactionReference,
            this.colOtherEntityDescription,
            this.colPaymentDescription,
            this.colRunningBalance,
            this.colIsReceiptCleared,
            this.colTransactionDescription,
            this.colOriginalDate,
            this.colReconciliationDate,
            this.colInvoiceID,
            this.colEntryType,
            this.colDisbursementID,
            this.colLedgerEntryID1,
            this.colAccountID,
            this.colStorageID});
            this.ledgerGridView.GridControl = this.ledgerGridControl;
            this.ledgerGridView.GroupSummary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
            new DevExpress.XtraGrid.GridGroupSummaryItem(DevExpress.Data.SummaryItemType.Sum, "Credit", this.colCredit, "{0:c}"),
            new DevExpress.XtraGrid.GridGroupSummaryItem(DevExpress.Data.SummaryItemType.Sum, "Debit", this.colDebit, "{0:c}")});
            this.ledgerGridView.Name = "ledgerGridView";
            this.ledgerGridView.OptionsBehavior.AutoExpandAllGroups = true;
            this.ledgerGridView.OptionsDetail.ShowDetailTabs = false;
            this.ledgerGridView.OptionsSelection.MultiSelect = true;
            this.ledgerGridView.OptionsView.ShowFooter = true;
            this.ledgerGridView.OptionsView.ShowGroupPanel = false;
            this.ledgerGridView.OptionsBehavior.EditorShowMode = DevExpress.Utils.EditorShowMode.Click;
            this.ledgerGridView.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.colEntryDate, DevExpress.Data.ColumnSortOrder.Ascending),
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.colCreatedBy, DevExpress.Data.ColumnSortOrder.Ascending)});
            this.ledgerGridView.RowStyle += new DevExpress.XtraGrid.Views.Grid.RowStyleEventHandler(this.ledgerGridView_RowStyle);
            this.ledgerGridView.ShowGridMenu += new DevExpress.XtraGrid.Views.Grid.GridMenuEventHandler(this.ledgerGridView_ShowGridMenu);
            this.ledgerGridView.SelectionChanged += new DevExpress.Data.SelectionChangedEventHandler(this.ledgerGridView_SelectionChanged);
            this.ledgerGridView.DoubleClick += new System.EventHandler(this.ledgerGridView_DoubleClick);
            this.ledgerGridView.CustomRowCellEdit += new DevExpress.XtraGrid.Views.Grid.CustomRowCellEditEventHandler(this.ledgerGridView_CustomRowCellEdit);
            this.ledgerGridView.ShowingEditor += new System.ComponentModel.CancelEventHandler(this.LedgerGridView_ShowingEditor);
            // 
            // colEntryDate
            // 
            this.colEntryDate.Caption = "Transaction Date";
            this.colEntryDate.FieldName = "EntryDate";
            this.colEntryDate.Name = "colEntryDate";
            this.colEntryDate.Visible = true;
            this.colEntryDate.VisibleIndex = 0;
            this.colEntryDate.Width = 58;
            // 
            // colLedgerEntryID
            // 
            this.colLedgerEntryID.AppearanceCell.Options.UseTextOptions = true;
            this.colLedgerEntryID.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.colLedgerEntryID.Caption = "Reference";
            this.colLedgerEntryID.FieldName = "ReferenceNumber";
            this.colLedgerEntryID.Name = "colLedgerEntryID";
            this.colLedgerEntryID.Width = 61;
            // 
            // colDescription
            // 
            this.colDescription.Caption = "Description";
            this.colDescription.FieldName = "Description";
            this.colDescription.Name = "colDescription";
            this.colDescription.Visible = true;
            this.colDescription.VisibleIndex = 2;
            this.colDescription.Width = 211;
            // 
            // colDebit
            // 
            this.colDebit.AppearanceCell.Options.UseTextOptions = true;
            this.colDebit.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.colDebit.AppearanceHeader.Options.UseTextOptions = true;
            this.colDebit.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.colDebit.Caption = "Debit";
            this.colDebit.DisplayFormat.FormatString = "c2";
            this.colDebit.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colDebit.FieldName = "Debit";
            this.colDebit.Name = "colDebit";
            this.colDebit.OptionsColumn.AllowEdit = false;
            this.colDebit.OptionsColumn.ReadOnly = true;
            this.colDebit.Summary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
            new DevExpress.XtraGrid.GridColumnSummaryItem(DevExpress.Data.SummaryItemType.Sum, "Debit", "{0:c}")});
            this.colDebit.Visible = true;
            this.colDebit.VisibleIndex = 4;
            this.colDebit.Width = 64;
            // 
            // colCredit
            // 
            this.colCredit.AppearanceCell.Options.UseTextOptions = true;
            this.colCredit.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.colCredit.AppearanceHeader.Options.UseTextOptions = true;
            this.colCredit.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.colCredit.Caption = "Credit";
            this.colCredit.DisplayFormat.FormatString = "c2";
            this.colCredit.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colCredit.FieldName = "Credit";
            this.colCredit.Name = "colCredit";
            this.colCredit.OptionsColumn.AllowEdit = false;
            this.colCredit.OptionsColumn.ReadOnly = true;
            this.colCredit.Summary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
            new DevExpress.XtraGrid.GridColumnSummaryItem(DevExpress.Data.SummaryItemType.Sum, "Credit", "{0:c}")});
            this.colCredit.Visible = true;
            this.colCredit.VisibleIndex = 5;
            this.colCredit.Width = 64;
            // 
            // colCreatedOn
            // 
            this.colCreatedOn.Caption = "Entered On";
            this.colCreatedOn.FieldName = "CreatedOn";
            this.colCreatedOn.Name = "colCreatedOn";
            this.colCreatedOn.Visible = true;
            this.colCreatedOn.VisibleIndex = 6;
            this.colCreatedOn.Width = 40;
            // 
            // colCreatedBy
            // 
            this.colCreatedBy.Caption = "Entered By";
            this.colCreatedBy.FieldName = "CreatedBy";
            this.colCreatedBy.Name = "colCreatedBy";
            this.colCreatedBy.Visible = true;
            this.colCreatedBy.VisibleIndex = 7;
            this.colCreatedBy.Width = 96;
            // 
            // colTransactionReference
            // 
            this.colTransactionReference.Caption = "Journal Ref.";
            this.colTransactionReference.FieldName = "TransactionReference";
            this.colTransactionReference.Name = "colTransactionReference";
            this.colTransactionReference.Width = 58;
            // 
            // colOtherEntityDescription
            // 
            this.colOtherEntityDescription.Caption = "To/From";
            this.colOtherEntityDescription.FieldName = "OtherEntityDescription";
            this.colOtherEntityDescription.Name = "colOtherEntityDescription";
            this.colOtherEntityDescription.Visible = true;
            this.colOtherEntityDescription.VisibleIndex = 1;
            this.colOtherEntityDescription.Width = 72;
            // 
            // colPaymentDescription
            // 
            this.colPaymentDescription.Caption = "Payment By";
            this.colPaymentDescription.FieldName = "ShortPaymentDescription";
            this.colPaymentDescription.Name = "colPaymentDescription";
            this.colPaymentDescription.Visible = true;
            this.colPaymentDescription.VisibleIndex = 3;
            this.colPaymentDescription.Width = 72;
            // 
            // colRunningBalance
            // 
            this.colRunningBalance.AppearanceHeader.Options.UseTextOptions = true;
            this.colRunningBalance.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.colRunningBalance.Caption = "Balance";
            this.colRunningBalance.DisplayFormat.FormatString = "c2";
            this.colRunningBalance.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colRunningBalance.FieldName = "RunningBalance";
            this.colRunningBalance.Name = "colRunningBalance";
            this.colRunningBalance.Width = 66;
            // 
            // colIsReceiptCleared
            // 
            this.colIsReceiptCleared.Caption = "Cleared";
            this.colIsReceiptCleared.FieldName = "IsReceiptCleared";
            this.colIsReceiptCleared.Name = "colIsReceiptCleared";
            this.colIsReceiptCleared.OptionsColumn.FixedWidth = true;
            this.colIsReceiptCleared.Width = 45;
            // 
            // colTransactionDescription
            // 
            this.colTransactionDescription.FieldName = "TransactionDescription";
            this.colTransactionDescription.Name = "colTransactionDescription";
            // 
            // colOriginalDate
            // 
            this.colOriginalDate.FieldName = "OriginalDate";
            this.colOriginalDate.Name = "colOriginalDate";
            // 
            // colReconciliationDate
            // 
            this.colReconciliationDate.FieldName = "ReconciliationDate";
            this.colReconciliationDate.Name = "colReconciliationDate";
            // 
            // colInvoiceID
            // 
            this.colInvoiceID.FieldName = "InvoiceID";
            this.colInvoiceID.Name = "colInvoiceID";
            // 
            // colEntryType
            // 
            this.colEntryType.ColumnEdit = this.entryTypeLookUpEdit;
            this.colEntryType.FieldName = "EntryType";
            this.colEntryType.Name = "colEntryType";
            // 
            // entryTypeLookUpEdit
            // 
            this.entryTypeLookUpEdit.AutoHeight = false;
            this.entryTypeLookUpEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.entryTypeLookUpEdit.DataSource = this.entryTypeBindingSource;
            this.entryTypeLookUpEdit.DisplayMember = "DisplayName";
            this.entryTypeLookUpEdit.Name = "entryTypeLookUpEdit";
            this.entryTypeLookUpEdit.ValueMember = "Value";
            // 
            // entryTypeBindingSource
            // 
            this.entryTypeBindingSource.DataSource = typeof(LANBEREX.Accounting.Interface.Constants.LedgerEntryTypeInfo);
            // 
            // colDisbursementID
            // 
            this.colDisbursementID.FieldName = "DisbursementID";
            this.colDisbursementID.Name = "colDisbursementID";
            // 
            // colLedgerEntryID1
            // 
            this.colLedgerEntryID1.FieldName = "LedgerEntryID";
            this.colLedgerEntryID1.Name = "colLedgerEntryID1";
            // 
            // colAccountID
            // 
            this.colAccountID.Caption = "Cash Account";
            this.colAccountID.ColumnEdit = this.accountNameLookUpEdit;
            this.colAccountID.FieldName = "AccountID";
            this.colAccountID.Name = "colAccountID";
            this.colAccountID.OptionsColumn.ReadOnly = true;
            // 
            // accountNameLookUpEdit
            // 
            this.accountNameLookUpEdit.AutoHeight = false;
            this.accountNameLookUpEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.accountNameLookUpEdit.DataSource = this.cashAccountBindingSource;
            this.accountNameLookUpEdit.DisplayMember = "AccountName";
            this.accountNameLookUpEdit.Name = "accountNameLookUpEdit";
            this.accountNameLookUpEdit.NullText = "";
            this.accountNameLookUpEdit.ReadOnly = true;
            this.accountNameLookUpEdit.ValueMember = "AccountID";
            // 
            // cashAccountBindingSource
            // 
            this.cashAccountBindingSource.DataSource = typeof(LANBEREX.Infrastructure.Domain.Account);
            // 
            // ledgerSummaryBindingSource
            // 
            this.ledgerSummaryBindingSource.AllowNew = false;
            this.ledgerSummaryBindingSource.DataSource = typeof(LANBEREX.WebService.ServiceContracts.DataTypes.LedgerSummary);
            // 
            // ribbonControl1
            // 
            this.ribbonControl1.ApplicationButtonText = null;
            this.ribbonControl1.ExpandCollapseItem.Id = 0;
            this.ribbonControl1.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.ribbonControl1.ExpandCollapseItem,
            this.ribbonControl1.SearchEditItem,
            this.addReceiptBarButtonItem,
            this.addPaymentBarButtonItem,
            this.officeJournalBarCheckItem,
            this.viewDocumentBarButtonItem,
            this.printBarButtonItem,
            this.addTrustReceiptBarButtonItem,
            this.addTrustPaymentBarButtonItem,
            this.officeTrustBarButtonItem,
            this.trustBarCheckItem,
            this.refreshBarButton,
            this.requestDepositBarButton,
            this.viewTransactionBarButtonItem,
            this.reverseBarButtonItem,
            this.creditNoteBarButtonItem,
            this.recordSupplierCreditBarButton,
            this.deleteTransactionBarButtonItem,
            this.protectBarButtonItem,
            this.unlinkReceiptBarButtonItem,
            this.unlinkDisbursementBarButtonItem});
            this.ribbonControl1.Location = new System.Drawing.Point(0, 0);
            this.ribbonControl1.MaxItemId = 32;
            this.ribbonControl1.Name = "ribbonControl1";
            this.ribbonControl1.Pages.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPage[] {
            this.officeRibbonPage,
            this.trustRibbonPage,
            this.supplierLedgerRibbonPage});
            this.ribbonControl1.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.requestTrustDepositAmountButtonEdit});
            this.ribbonControl1.Size = new System.Drawing.Size(751, 116);
            this.ribbonControl1.ToolbarLocation = DevExpress.XtraBars.Ribbon.RibbonQuickAccessToolbarLocation.Hidden;
            this.ribbonControl1.Visible = false;
            // 
            // addReceiptBarButtonItem
            // 
            this.addReceiptBarButtonItem.Caption = "Record Office Receipt";
            this.addReceiptBarButtonItem.Id = 0;
            this.addReceiptBarButtonItem.ImageOptions.Image = global::LANBEREX.SmartClient.Accounting.IconResources.OfficeReceipt_32;
            this.addReceiptBarButtonItem.Name = "addReceiptBarButtonItem";
            this.addReceiptBarButtonItem.RibbonStyle = ((DevExpress.XtraBars.Ribbon.RibbonItemStyles)(((DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large | DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText) 
            | DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithoutText)));
            this.addReceiptBarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.addOfficeReceiptBarButtonItem_ItemClick);
            // 
            // addPaymentBarButtonItem
            // 
            this.addPaymentBarButtonItem.Caption = "Record Office &Payment";
            this.addPaymentBarButtonItem.Id = 1;
            this.addPaymentBarButtonItem.ImageOptions.Image = global::LANBEREX.SmartClient.Accounting.IconResources.OfficePayment_32;
            this.addPaymentBarButtonItem.Name = "addPaymentBarButtonItem";
            this.addPaymentBarButtonItem.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.addPaymentBarButtonItem.RibbonStyle = ((DevExpress.XtraBars.Ribbon.RibbonItemStyles)(((DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large | DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText) 
            | DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithoutText)));
            this.addPaymentBarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.addOfficePaymentBarButtonItem_ItemClick);
            // 
            // officeJournalBarCheckItem
            // 
            this.officeJournalBarCheckItem.Caption = "Office Ledger";
            this.officeJournalBarCheckItem.Id = 0;
            this.officeJournalBarCheckItem.ImageOptions.Image = global::LANBEREX.SmartClient.Accounting.Properties.Resources.book_blue;
            this.officeJournalBarCheckItem.ImageOptions.LargeImage = global::LANBEREX.SmartClient.Accounting.Properties.Resources.book_blue1;
            this.officeJournalBarCheckItem.Name = "officeJournalBarCheckItem";
            this.officeJournalBarCheckItem.RibbonStyle = ((DevExpress.XtraBars.Ribbon.RibbonItemStyles)(((DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large | DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText) 
            | DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithoutText)));
            // 
            // viewDocumentBarButtonItem
            // 
            this.viewDocumentBarButtonItem.Caption = "View Document";
            this.viewDocumentBarButtonItem.Id = 2;
            this.viewDocumentBarButtonItem.ImageOptions.Image = global::LANBEREX.SmartClient.Accounting.IconResources.Print_16;
            this.viewDocumentBarButtonItem.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("viewDocumentBarButtonItem.ImageOptions.LargeImage")));
            this.viewDocumentBarButtonItem.Name = "viewDocumentBarButtonItem";
            this.viewDocumentBarButtonItem.RibbonStyle = ((DevExpress.XtraBars.Ribbon.RibbonItemStyles)(((DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large | DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText) 
            | DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithoutText)));
            toolTipTitleItem1.Text = "View Document";
            toolTipItem1.LeftIndent = 6;
            toolTipItem1.Text = "Opens the original document. Depending on the ledger entry, it may be an Invoice or a Receipt.";
            superToolTip1.Items.Add(toolTipTitleItem1);
            superToolTip1.Items.Add(toolTipItem1);
            this.viewDocumentBarButtonItem.SuperTip = superToolTip1;
            this.viewDocumentBarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.viewDocumentBarButtonItem_ItemClick);
            // 
            // printBarButtonItem
            // 
            this.printBarButtonItem.Caption = "Print Ledger";
            this.printBarButtonItem.Id = 3;
            this.printBarButtonItem.ImageOptions.Image = global::LANBEREX.SmartClient.Accounting.IconResources.Print_32;
            this.printBarButtonItem.Name = "printBarButtonItem";
            this.printBarButtonItem.RibbonStyle = ((DevExpress.XtraBars.Ribbon.RibbonItemStyles)(((DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large | DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText) 
            | DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithoutText)));
            this.printBarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.printBarButtonItem_ItemClick);
            // 
            // addTrustReceiptBarButtonItem
            // 
            this.addTrustReceiptBarButtonItem.Caption = "Record Trust Receipt";
            this.addTrustReceiptBarButtonItem.Id = 4;
            this.addTrustReceiptBarButtonItem.ImageOptions.Image = global::LANBEREX.SmartClient.Accounting.IconResources.TrustReceipt_32;
            this.addTrustReceiptBarButtonItem.Name = "addTrustReceiptBarButtonItem";
            this.addTrustReceiptBarButtonItem.RibbonStyle = ((DevExpress.XtraBars.Ribbon.RibbonItemStyles)(((DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large | DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText) 
            | DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithoutText)));
            this.addTrustReceiptBarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.addTrustReceiptBarButtonItem_ItemClick);
            // 
            // addTrustPaymentBarButtonItem
            // 
            this.addTrustPaymentBarButtonItem.Caption = "Record Trust Payment";
            this.addTrustPaymentBarButtonItem.Id = 5;
            this.addTrustPaymentBarButtonItem.ImageOptions.Image = global::LANBEREX.SmartClient.Accounting.IconResources.TrustPayment_32;
            this.addTrustPaymentBarButtonItem.Name = "addTrustPaymentBarButtonItem";
            this.addTrustPaymentBarButtonItem.RibbonStyle = ((DevExpress.XtraBars.Ribbon.RibbonItemStyles)(((DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large | DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText) 
            | DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithoutText)));
            this.addTrustPaymentBarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.addTrustPaymentBarButtonItem_ItemClick);
            // 
            // officeTrustBarButtonItem
            // 
            this.officeTrustBarButtonItem.Caption = "Trust-Office Transfer";
            this.officeTrustBarButtonItem.Id = 6;
            this.officeTrustBarButtonItem.ImageOptions.Image = global::LANBEREX.SmartClient.Accounting.IconResources.TrustOfficeTransfer_32;
            this.officeTrustBarButtonItem.Name = "officeTrustBarButtonItem";
            this.officeTrustBarButtonItem.RibbonStyle = ((DevExpress.XtraBars.Ribbon.RibbonItemStyles)(((DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large | DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText) 
            | DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithoutText)));
            this.officeTrustBarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.transferToOfficeBarButtonItem_ItemClick);
            // 
            // trustBarCheckItem
            // 
            this.trustBarCheckItem.Caption = "Trust Ledger";
            this.trustBarCheckItem.Id = 8;
            this.trustBarCheckItem.ImageOptions.Image = global::LANBEREX.SmartClient.Accounting.IconResources.TrustJournal_32;
            this.trustBarCheckItem.Name = "trustBarCheckItem";
            this.trustBarCheckItem.RibbonStyle = ((DevExpress.XtraBars.Ribbon.RibbonItemStyles)(((DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large | DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText) 
            | DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithoutText)));
            // 
            // refreshBarButton
            // 
            this.refreshBarButton.Caption = "Refresh";
            this.refreshBarButton.Id = 17;
            this.refreshBarButton.ImageOptions.Image = global::LANBEREX.SmartClient.Accounting.IconResources.Refresh_32;
            this.refreshBarButton.Name = "refreshBarButton";
            this.refreshBarButton.RibbonStyle = ((DevExpress.XtraBars.Ribbon.RibbonItemStyles)(((DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large | DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText) 
            | DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithoutText)));
            this.refreshBarButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.refreshBarButton_ItemClick);
            // 
            // requestDepositBarButton
            // 
            this.requestDepositBarButton.AllowAllUp = true;
            this.requestDepositBarButton.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            this.requestDepositBarButton.Caption = "Request Trust Deposit";
            this.requestDepositBarButton.GroupIndex = 1;
            this.requestDepositBarButton.Id = 19;
            this.requestDepositBarButton.ImageOptions.Image = global::LANBEREX.SmartClient.Accounting.IconResources.RequestTrustDeposit_16;
            this.requestDepositBarButton.ImageOptions.LargeImage = global::LANBEREX.SmartClient.Accounting.IconResources.RequestTrustDeposit_32;
            this.requestDepositBarButton.Name = "requestDepositBarButton";
            this.requestDepositBarButton.RibbonStyle = ((DevExpress.XtraBars.Ribbon.RibbonItemStyles)(((DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large | DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText) 
            | DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithoutText)));
            this.requestDepositBarButton.DownChanged += new DevExpress.XtraBars.ItemClickEventHandler(this.requestDepositBarButton_ItemClick);
            // 
            // viewTransactionBarButtonItem
            // 
            this.viewTransactionBarButtonItem.Caption = "View Transaction";
            this.viewTransactionBarButtonItem.Id = 21;
            this.viewTransactionBarButtonItem.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("viewTransactionBarButtonItem.ImageOptions.Image")));
            this.viewTransactionBarButtonItem.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("viewTransactionBarButtonItem.ImageOptions.LargeImage")));
            this.viewTransactionBarButtonItem.Name = "viewTransactionBarButtonItem";
            this.viewTransactionBarButtonItem.RibbonStyle = ((DevExpress.XtraBars.Ribbon.RibbonItemStyles)(((DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large | DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText) 
            | DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithoutText)));
            this.viewTransactionBarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.viewTransactionBarButtonItem_ItemClick);
            // 
            // reverseBarButtonItem
            // 
            this.reverseBarButtonItem.Caption = "Reverse Transaction";
            this.reverseBarButtonItem.Id = 22;
            this.reverseBarButtonItem.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("reverseBarButtonItem.ImageOptions.Image")));
            this.reverseBarButtonItem.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("reverseBarButtonItem.ImageOptions.LargeImage")));
            this.reverseBarButtonItem.Name = "reverseBarButtonItem";
            this.reverseBarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.reverseBarButtonItem_ItemClick);
            // 
            // creditNoteBarButtonItem
            // 
            this.creditNoteBarButtonItem.Caption = "Credit Note Invoice";
            this.creditNoteBarButtonItem.Id = 23;
            this.creditNoteBarButtonItem.ImageOptions.LargeImage = global::LANBEREX.SmartClient.Accounting.IconResources.Notice_32;
            this.creditNoteBarButtonItem.Name = "creditNoteBarButtonItem";
            this.creditNoteBarButtonItem.RibbonStyle = ((DevExpress.XtraBars.Ribbon.RibbonItemStyles)(((DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large | DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText) 
            | DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithoutText)));
            this.creditNoteBarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.creditNoteBarButtonItem_ItemClick);
            // 
            // recordSupplierCreditBarButton
            // 
            this.recordSupplierCreditBarButton.Caption = "Record Credit Note";
            this.recordSupplierCreditBarButton.Id = 24;
            this.recordSupplierCreditBarButton.ImageOptions.Image = global::LANBEREX.SmartClient.Accounting.IconResources.Note_New_16;
            this.recordSupplierCreditBarButton.ImageOptions.LargeImage = global::LANBEREX.SmartClient.Accounting.IconResources.Note_New_32;
            this.recordSupplierCreditBarButton.Name = "recordSupplierCreditBarButton";
            this.recordSupplierCreditBarButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.recordSupplierCreditBarButton_ItemClick);
            // 
            // deleteTransactionBarButtonItem
            // 
            this.deleteTransactionBarButtonItem.Caption = "Delete Transaction";
            this.deleteTransactionBarButtonItem.Enabled = false;
            this.deleteTransactionBarButtonItem.Id = 25;
            this.deleteTransactionBarButtonItem.ImageOptions.Image = global::LANBEREX.SmartClient.Accounting.IconResources.Transaction_Reverse_32;
            this.deleteTransactionBarButtonItem.Name = "deleteTransactionBarButtonItem";
            this.deleteTransactionBarButtonItem.RibbonStyle = ((DevExpress.XtraBars.Ribbon.RibbonItemStyles)(((DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large | DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText) 
            | DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithoutText)));
            this.deleteTransactionBarButtonItem.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            this.deleteTransactionBarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.deleteTransactionBarButtonItem_ItemClick);
            // 
            // protectBarButtonItem
            // 
            this.protectBarButtonItem.AllowAllUp = true;
            this.protectBarButtonItem.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            this.protectBarButtonItem.Caption = "Set Protected Trust Amount";
            this.protectBarButtonItem.GroupIndex = 1;
            this.protectBarButtonItem.Id = 26;
            this.protectBarButtonItem.ImageOptions.Image = global::LANBEREX.SmartClient.Accounting.IconResources.ProtectedTrust_16;
            this.protectBarButtonItem.ImageOptions.LargeImage = global::LANBEREX.SmartClient.Accounting.IconResources.ProtectedTrust_32;
            this.protectBarButtonItem.Name = "protectBarButtonItem";
            this.protectBarButtonItem.RibbonStyle = ((DevExpress.XtraBars.Ribbon.RibbonItemStyles)(((DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large | DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText) 
            | DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithoutText)));
            this.protectBarButtonItem.DownChanged += new DevExpress.XtraBars.ItemClickEventHandler(this.protectBarButtonItem_ItemClick);
            // 
            // unlinkReceiptBarButtonItem
            // 
            this.unlinkReceiptBarButtonItem.Caption = "Unlink Invoice Allocation";
            this.unlinkReceiptBarButtonItem.Id = 30;
            this.unlinkReceiptBarButtonItem.ImageOptions.Image = global::LANBEREX.SmartClient.Accounting.IconResources.UnlinkInvoice_16;
            this.unlinkReceiptBarButtonItem.ImageOptions.LargeImage = global::LANBEREX.SmartClient.Accounting.IconResources.UnlinkInvoice_32;
            this.unlinkReceiptBarButtonItem.Name = "unlinkReceiptBarButtonItem";
            this.unlinkReceiptBarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.unlinkReceiptBarButtonItem_ItemClick);
            // 
            // unlinkDisbursementBarButtonItem
            // 
            this.unlinkDisbursementBarButtonItem.Caption = "Unlink Disbursement Allocation";
            this.unlinkDisbursementBarButtonItem.Id = 31;
            this.unlinkDisbursementBarButtonItem.ImageOptions.Image = global::LANBEREX.SmartClient.Accounting.IconResources.UnlinkInvoice_16;
            this.unlinkDisbursementBarButtonItem.ImageOptions.LargeImage = global::LANBEREX.SmartClient.Accounting.IconResources.UnlinkInvoice_32;
            this.unlinkDisbursementBarButtonItem.Name = "unlinkDisbursementBarButtonItem";
            this.unlinkDisbursementBarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.unlinkDisbursementBarButtonItem_ItemClick);
            // 
            // officeRibbonPage
            // 
            this.officeRibbonPage.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] {
            this.officeJournalRibbonPageGroup,
            this.officeJournalViewRibbonPageGroup});
            this.officeRibbonPage.Name = "officeRibbonPage";
            this.officeRibbonPage.Text = "Office Ledger";
            // 
            // officeJournalRibbonPageGroup
            // 
            this.officeJournalRibbonPageGroup.ItemLinks.Add(this.addReceiptBarButtonItem);
            this.officeJournalRibbonPageGroup.ItemLinks.Add(this.addPaymentBarButtonItem);
            this.officeJournalRibbonPageGroup.ItemLinks.Add(this.creditNoteBarButtonItem);
            this.officeJournalRibbonPageGroup.ItemLinks.Add(this.unlinkReceiptBarButtonItem);
            this.officeJournalRibbonPageGroup.ItemLinks.Add(this.unlinkDisbursementBarButtonItem);
            this.officeJournalRibbonPageGroup.ItemLinks.Add(this.reverseBarButtonItem);
            this.officeJournalRibbonPageGroup.ItemLinks.Add(this.deleteTransactionBarButtonItem);
            this.officeJournalRibbonPageGroup.Name = "officeJournalRibbonPageGroup";
            this.officeJournalRibbonPageGroup.ShowCaptionButton = false;
            this.officeJournalRibbonPageGroup.Text = "Office Ledger";
            // 
            // officeJournalViewRibbonPageGroup
            // 
            this.officeJournalViewRibbonPageGroup.ItemLinks.Add(this.printBarButtonItem);
            this.officeJournalViewRibbonPageGroup.ItemLinks.Add(this.viewTransactionBarButtonItem);
            this.officeJournalViewRibbonPageGroup.ItemLinks.Add(this.viewDocumentBarButtonItem);
            this.officeJournalViewRibbonPageGroup.ItemLinks.Add(this.refreshBarButton);
            this.officeJournalViewRibbonPageGroup.Name = "officeJournalViewRibbonPageGroup";
            this.officeJournalViewRibbonPageGroup.ShowCaptionButton = false;
            this.officeJournalViewRibbonPageGroup.Text = "Office Ledger View";
            // 
            // trustRibbonPage
            // 
            this.trustRibbonPage.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] {
            this.trustLedgerRibbonPageGroup,
            this.trustLedgerViewRibbonPageGroup});
            this.trustRibbonPage.Name = "trustRibbonPage";
            this.trustRibbonPage.Text = "Trust Ledger";
            // 
            // trustLedgerRibbonPageGroup
            // 
            this.trustLedgerRibbonPageGroup.ItemLinks.Add(this.addTrustReceiptBarButtonItem);
            this.trustLedgerRibbonPageGroup.ItemLinks.Add(this.addTrustPaymentBarButtonItem);
            this.trustLedgerRibbonPageGroup.ItemLinks.Add(this.officeTrustBarButtonItem);
            this.trustLedgerRibbonPageGroup.ItemLinks.Add(this.reverseBarButtonItem);
            this.trustLedgerRibbonPageGroup.ItemLinks.Add(this.requestDepositBarButton, true);
            this.trustLedgerRibbonPageGroup.ItemLinks.Add(this.protectBarButtonItem);
            this.trustLedgerRibbonPageGroup.Name = "trustLedgerRibbonPageGroup";
            this.trustLedgerRibbonPageGroup.ShowCaptionButton = false;
            this.trustLedgerRibbonPageGroup.Text = "Trust Ledger";
            // 
            // trustLedgerViewRibbonPageGroup
            // 
            this.trustLedgerViewRibbonPageGroup.ItemLinks.Add(this.printBarButtonItem);
            this.trustLedgerViewRibbonPageGroup.ItemLinks.Add(this.viewTransactionBarButtonItem);
            this.trustLedgerViewRibbonPageGroup.ItemLinks.Add(this.viewDocumentBarButtonItem);
            this.trustLedgerViewRibbonPageGroup.ItemLinks.Add(this.refreshBarButton);
            this.trustLedgerViewRibbonPageGroup.Name = "trustLedgerViewRibbonPageGroup";
            this.trustLedgerViewRibbonPageGroup.ShowCaptionButton = false;
            this.trustLedgerViewRibbonPageGroup.Text = "Trust Ledger View";
            // 
            // supplierLedgerRibbonPage
            // 
            this.supplierLedgerRibbonPage.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] {
            this.supplierRibbonPageGroup,
            this.supplierViewPageGroup});
            this.supplierLedgerRibbonPage.Name = "supplierLedgerRibbonPage";
            this.supplierLedgerRibbonPage.Text = "Supplier Ledger";
            // 
            // supplierRibbonPageGroup
            // 
            this.supplierRibbonPageGroup.ItemLinks.Add(this.recordSupplierCreditBarButton);
            this.supplierRibbonPageGroup.ItemLinks.Add(this.reverseBarButtonItem);
            this.supplierRibbonPageGroup.Name = "supplierRibbonPageGroup";
            this.supplierRibbonPageGroup.ShowCaptionButton = false;
            this.supplierRibbonPageGroup.Text = "Supplier Ledger";
            // 
            // supplierViewPageGroup
            // 
            this.supplierViewPageGroup.ItemLinks.Add(this.printBarButtonItem);
            this.supplierViewPageGroup.ItemLinks.Add(this.viewTransactionBarButtonItem);
            this.supplierViewPageGroup.ItemLinks.Add(this.viewDocumentBarButtonItem);
            this.supplierViewPageGroup.ItemLinks.Add(this.refreshBarButton);
            this.supplierViewPageGroup.Name = "supplierViewPageGroup";
            this.supplierViewPageGroup.ShowCaptionButton = false;
            this.supplierViewPageGroup.Text = "Supplier View";
            // 
            // requestTrustDepositAmountButtonEdit
            // 
            editorButtonImageOptions1.Image = ((System.Drawing.Image)(resources.GetObject("editorButtonImageOptions1.Image")));
            this.requestTrustDepositAmountButtonEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph, "", -1, true, true, false, editorButtonImageOptions1, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject1, serializableAppearanceObject2, serializableAppearanceObject3, serializableAppearanceObject4, "", null, null, DevExpress.Utils.ToolTipAnchor.Default)});
            this.requestTrustDepositAmountButtonEdit.Mask.EditMask = "c2";
            this.requestTrustDepositAmountButtonEdit.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
            this.requestTrustDepositAmountButtonEdit.Mask.UseMaskAsDisplayFormat = true;
            this.requestTrustDepositAmountButtonEdit.Name = "requestTrustDepositAmountButtonEdit";
            // 
            // groupControl1
            // 
            this.groupControl1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.groupControl1.Controls.Add(this.tableLayoutPanel1);
            this.groupControl1.Controls.Add(this.panelControl1);
            this.groupControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupControl1.Location = new System.Drawing.Point(0, 116);
            this.groupControl1.Name = "groupControl1";
            this.groupControl1.ShowCaption = false;
            this.groupControl1.Size = new System.Drawing.Size(751, 386);
            this.groupControl1.TabIndex = 20;
            this.groupControl1.Text = "groupControl1";
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.trustLedgerGroup, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.gridPanel, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.protectGroupControl, 0, 1);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 3;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(751, 354);
            this.tableLayoutPanel1.TabIndex = 25;
            // 
            // trustLedgerGroup
            // 
            this.trustLedgerGroup.AppearanceCaption.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.trustLedgerGroup.AppearanceCaption.Options.UseFont = true;
            this.trustLedgerGroup.Controls.Add(this.requestAmountInfoLabel);
            this.trustLedgerGroup.Controls.Add(this.trustDepositAmountTextEdit);
            this.trustLedgerGroup.Controls.Add(this.printRequestButton);
            this.trustLedgerGroup.Controls.Add(this.labelControl1);
            this.trustLedgerGroup.Dock = System.Windows.Forms.DockStyle.Fill;
            this.trustLedgerGroup.Location = new System.Drawing.Point(3, 3);
            this.trustLedgerGroup.Name = "trustLedgerGroup";
            this.trustLedgerGroup.Size = new System.Drawing.Size(745, 87);
            this.trustLedgerGroup.TabIndex = 23;
            this.trustLedgerGroup.Text = "Request Trust Deposit";
            this.trustLedgerGroup.Visible = false;
            // 
            // requestAmountInfoLabel
            // 
            this.requestAmountInfoLabel.Location = new System.Drawing.Point(21, 31);
            this.requestAmountInfoLabel.Name = "requestAmountInfoLabel";
            this.requestAmountInfoLabel.Size = new System.Drawing.Size(551, 13);
            this.requestAmountInfoLabel.TabIndex = 3;
            this.requestAmountInfoLabel.Text = "Print out a trust deposit request document to instruct the client to pay the specified amount into the trust account.";
            // 
            // trustDepositAmountTextEdit
            // 
            this.trustDepositAmountTextEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.accountingMatterBindingSource, "AnticipatedTrustDeposit", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged, null, "C2"));
            this.trustDepositAmountTextEdit.Location = new System.Drawing.Point(84, 52);
            this.trustDepositAmountTextEdit.Name = "trustDepositAmountTextEdit";
            this.trustDepositAmountTextEdit.Properties.DisplayFormat.FormatString = "c2";
            this.trustDepositAmountTextEdit.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.trustDepositAmountTextEdit.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.trustDepositAmountTextEdit.Properties.Mask.EditMask = "f";
            this.trustDepositAmountTextEdit.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
            this.trustDepositAmountTextEdit.Size = new System.Drawing.Size(156, 20);
            this.trustDepositAmountTextEdit.TabIndex = 1;
            // 
            // accountingMatterBindingSource
            // 
            this.accountingMatterBindingSource.DataSource = typeof(LANBEREX.SmartClient.Accounting.BusinessEntities.FormattedAccountingMatter);
            // 
            // printRequestButton
            // 
            this.printRequestButton.Location = new System.Drawing.Point(246, 50);
            this.printRequestButton.Name = "printRequestButton";
            this.printRequestButton.Size = new System.Drawing.Size(75, 23);
            this.printRequestButton.TabIndex = 2;
            this.printRequestButton.Text = "Print...";
            this.printRequestButton.Click += new System.EventHandler(this.printRequestButton_Click);
            // 
            // labelControl1
            // 
            this.labelControl1.Location = new System.Drawing.Point(21, 55);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(41, 13);
            this.labelControl1.TabIndex = 0;
            this.labelControl1.Text = "Amount:";
            // 
            // gridPanel
            // 
            this.gridPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gridPanel.Controls.Add(this.labelControl5);
            this.gridPanel.Controls.Add(this.accountCheckedComboBoxEdit);
            this.gridPanel.Controls.Add(this.filterComboBox);
            this.gridPanel.Controls.Add(this.labelControl2);
            this.gridPanel.Controls.Add(this.reversalCheckEdit);
            this.gridPanel.Controls.Add(this.dateCriteriaCheckBox);
            this.gridPanel.Controls.Add(this.searchButton);
            this.gridPanel.Controls.Add(this.ledgerGridControl);
            this.gridPanel.Controls.Add(this.dateCriteriaPanel);
            this.gridPanel.Location = new System.Drawing.Point(3, 183);
            this.gridPanel.Name = "gridPanel";
            this.gridPanel.Size = new System.Drawing.Size(745, 168);
            this.gridPanel.TabIndex = 22;
            // 
            // labelControl5
            // 
            this.labelControl5.Location = new System.Drawing.Point(12, 33);
            this.labelControl5.Name = "labelControl5";
            this.labelControl5.Size = new System.Drawing.Size(70, 13);
            this.labelControl5.TabIndex = 32;
            this.labelControl5.Text = "Cash Account:";
            this.labelControl5.Visible = false;
            // 
            // accountCheckedComboBoxEdit
            // 
            this.accountCheckedComboBoxEdit.Location = new System.Drawing.Point(163, 30);
            this.accountCheckedComboBoxEdit.Name = "accountCheckedComboBoxEdit";
            this.accountCheckedComboBoxEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.accountCheckedComboBoxEdit.Properties.DataSource = this.cashAccountBindingSource;
            this.accountCheckedComboBoxEdit.Properties.DisplayMember = "AccountName";
            this.accountCheckedComboBoxEdit.Properties.NullText = "[Show All]";
            this.accountCheckedComboBoxEdit.Properties.NullValuePrompt = "[Show All]";
            this.accountCheckedComboBoxEdit.Properties.NullValuePromptShowForEmptyValue = true;
            this.accountCheckedComboBoxEdit.Properties.ValueMember = "AccountID";
            this.accountCheckedComboBoxEdit.Size = new System.Drawing.Size(205, 20);
            this.accountCheckedComboBoxEdit.TabIndex = 31;
            this.accountCheckedComboBoxEdit.Visible = false;
            // 
            // filterComboBox
            // 
            this.filterComboBox.Location = new System.Drawing.Point(414, 4);
            this.filterComboBox.MenuManager = this.ribbonControl1;
            this.filterComboBox.Name = "filterComboBox";
            this.filterComboBox.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.filterComboBox.Properties.DataSource = this.entryTypeBindingSource;
            this.filterComboBox.Properties.DisplayMember = "DisplayName";
            this.filterComboBox.Properties.ValueMember = "InternalValue";
            this.filterComboBox.Size = new System.Drawing.Size(135, 20);
            this.filterComboBox.TabIndex = 22;
            // 
            // labelControl2
            // 
            this.labelControl2.Location = new System.Drawing.Point(380, 7);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new System.Drawing.Size(28, 13);
            this.labelControl2.TabIndex = 21;
            this.labelControl2.Text = "Filter:";
            // 
            // reversalCheckEdit
            // 
            this.reversalCheckEdit.Location = new System.Drawing.Point(555, 4);
            this.reversalCheckEdit.Name = "reversalCheckEdit";
            this.reversalCheckEdit.Properties.Caption = "Show Reversals";
            this.reversalCheckEdit.Size = new System.Drawing.Size(105, 19);
            this.reversalCheckEdit.TabIndex = 19;
            // 
            // dateCriteriaCheckBox
            // 
            this.dateCriteriaCheckBox.Location = new System.Drawing.Point(12, 4);
            this.dateCriteriaCheckBox.Name = "dateCriteriaCheckBox";
            this.dateCriteriaCheckBox.Properties.Caption = "&Date inclusively between:";
            this.dateCriteriaCheckBox.Size = new System.Drawing.Size(144, 19);
            this.dateCriteriaCheckBox.TabIndex = 10;
            // 
            // searchButton
            // 
            this.searchButton.ImageOptions.Image = global::LANBEREX.SmartClient.Accounting.Properties.Resources.magnifier;
            this.searchButton.Location = new System.Drawing.Point(666, 4);
            this.searchButton.Name = "searchButton";
            this.searchButton.Size = new System.Drawing.Size(75, 23);
            this.searchButton.TabIndex = 9;
            this.searchButton.Text = "&Search";
            this.searchButton.Click += new System.EventHandler(this.searchButton_Click);
            // 
            // dateCriteriaPanel
            // 
            this.dateCriteriaPanel.Controls.Add(this.entryDatePicker2);
            this.dateCriteriaPanel.Controls.Add(this.entryDatePicker1);
            this.dateCriteriaPanel.Controls.Add(this.label1);
            this.dateCriteriaPanel.Location = new System.Drawing.Point(162, 4);
            this.dateCriteriaPanel.Name = "dateCriteriaPanel";
            this.dateCriteriaPanel.Size = new System.Drawing.Size(209, 21);
            this.dateCriteriaPanel.TabIndex = 7;
            // 
            // entryDatePicker2
            // 
            this.entryDatePicker2.EditValue = new System.DateTime(2008, 1, 15, 10, 35, 16, 734);
            this.entryDatePicker2.Location = new System.Drawing.Point(122, 0);
            this.entryDatePicker2.Name = "entryDatePicker2";
            this.entryDatePicker2.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.entryDatePicker2.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.entryDatePicker2.Size = new System.Drawing.Size(84, 20);
            this.entryDatePicker2.TabIndex = 4;
            // 
            // entryDatePicker1
            // 
            this.entryDatePicker1.EditValue = new System.DateTime(2008, 1, 15, 10, 34, 59, 93);
            this.entryDatePicker1.Location = new System.Drawing.Point(1, 0);
            this.entryDatePicker1.Name = "entryDatePicker1";
            this.entryDatePicker1.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.entryDatePicker1.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.entryDatePicker1.Size = new System.Drawing.Size(84, 20);
            this.entryDatePicker1.TabIndex = 3;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(91, 3);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(25, 13);
            this.label1.TabIndex = 2;
            this.label1.Text = "and";
            // 
            // protectGroupControl
            // 
            this.protectGroupControl.AppearanceCaption.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.protectGroupControl.AppearanceCaption.Options.UseFont = true;
            this.protectGroupControl.Controls.Add(this.protectAmountInfoLabel);
            this.protectGroupControl.Controls.Add(this.saveProtectedButton);
            this.protectGroupControl.Controls.Add(this.protectAmountTextEdit);
            this.protectGroupControl.Controls.Add(this.labelControl4);
            this.protectGroupControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.protectGroupControl.Location = new System.Drawing.Point(3, 96);
            this.protectGroupControl.Name = "protectGroupControl";
            this.protectGroupControl.Size = new System.Drawing.Size(745, 81);
            this.protectGroupControl.TabIndex = 2;
            this.protectGroupControl.Text = "Set Protected Amount";
            this.protectGroupControl.Visible = false;
            // 
            // protectAmountInfoLabel
            // 
            this.protectAmountInfoLabel.Location = new System.Drawing.Point(21, 29);
            this.protectAmountInfoLabel.Name = "protectAmountInfoLabel";
            this.protectAmountInfoLabel.Size = new System.Drawing.Size(513, 13);
            this.protectAmountInfoLabel.TabIndex = 3;
            this.protectAmountInfoLabel.Text = "Set aside this amount to prevent it from being transferred to office in a Trust-to-Office Transfer operation.";
            // 
            // saveProtectedButton
            // 
            this.saveProtectedButton.Enabled = false;
            this.saveProtectedButton.Location = new System.Drawing.Point(246, 48);
            this.saveProtectedButton.Name = "saveProtectedButton";
            this.saveProtectedButton.Size = new System.Drawing.Size(75, 23);
            this.saveProtectedButton.TabIndex = 2;
            this.saveProtectedButton.Text = "Save";
            this.saveProtectedButton.Click += new System.EventHandler(this.saveProtectedButton_Click);
            // 
            // protectAmountTextEdit
            // 
            this.protectAmountTextEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.accountingMatterBindingSource, "ProtectedTrustAmount", true));
            this.protectAmountTextEdit.Location = new System.Drawing.Point(84, 50);
            this.protectAmountTextEdit.Name = "protectAmountTextEdit";
            this.protectAmountTextEdit.Properties.DisplayFormat.FormatString = "c2";
            this.protectAmountTextEdit.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.protectAmountTextEdit.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.protectAmountTextEdit.Properties.Mask.EditMask = "f";
            this.protectAmountTextEdit.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
            this.protectAmountTextEdit.Size = new System.Drawing.Size(156, 20);
            this.protectAmountTextEdit.TabIndex = 1;
            this.protectAmountTextEdit.EditValueChanged += new System.EventHandler(this.protectAmountTextEdit_EditValueChanged);
            // 
            // labelControl4
            // 
            this.labelControl4.Location = new System.Drawing.Point(21, 53);
            this.labelControl4.Name = "labelControl4";
            this.labelControl4.Size = new System.Drawing.Size(41, 13);
            this.labelControl4.TabIndex = 0;
            this.labelControl4.Text = "Amount:";
            // 
            // panelControl1
            // 
            this.panelControl1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelControl1.Controls.Add(this.labelControl3);
            this.panelControl1.Controls.Add(this.balanceTextEdit);
            this.panelControl1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelControl1.Location = new System.Drawing.Point(0, 354);
            this.panelControl1.Name = "panelControl1";
            this.panelControl1.Size = new System.Drawing.Size(751, 32);
            this.panelControl1.TabIndex = 24;
            // 
            // labelControl3
            // 
            this.labelControl3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.labelControl3.Location = new System.Drawing.Point(561, 7);
            this.labelControl3.Name = "labelControl3";
            this.labelControl3.Size = new System.Drawing.Size(74, 13);
            this.labelControl3.TabIndex = 22;
            this.labelControl3.Text = "Period Balance:";
            // 
            // balanceTextEdit
            // 
            this.balanceTextEdit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.balanceTextEdit.Location = new System.Drawing.Point(644, 4);
            this.balanceTextEdit.Name = "balanceTextEdit";
            this.balanceTextEdit.Properties.Appearance.Options.UseTextOptions = true;
            this.balanceTextEdit.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.balanceTextEdit.Properties.DisplayFormat.FormatString = "c2";
            this.balanceTextEdit.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.balanceTextEdit.Properties.ReadOnly = true;
            this.balanceTextEdit.Size = new System.Drawing.Size(100, 20);
            this.balanceTextEdit.TabIndex = 0;
            // 
            // contextPopupMenu
            // 
            this.contextPopupMenu.ItemLinks.Add(this.viewDocumentBarButtonItem);
            this.contextPopupMenu.ItemLinks.Add(this.viewTransactionBarButtonItem);
            this.contextPopupMenu.ItemLinks.Add(this.reverseBarButtonItem);
            this.contextPopupMenu.Name = "contextPopupMenu";
            this.contextPopupMenu.Ribbon = this.ribbonControl1;
            // 
            // MatterOfficeLedgerView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.groupControl1);
            this.Controls.Add(this.ribbonControl1);
            this.MinimumSize = new System.Drawing.Size(681, 375);
            this.Name = "MatterOfficeLedgerView";
            this.Size = new System.Drawing.Size(751, 502);
            ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.disbursementGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ledgerGridControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ledgerEntryBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ledgerGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.entryTypeLookUpEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.entryTypeBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.accountNameLookUpEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cashAccountBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ledgerSummaryBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ribbonControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.requestTrustDepositAmountButtonEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).EndInit();
            this.groupControl1.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.trustLedgerGroup)).EndInit();
            this.trustLedgerGroup.ResumeLayout(false);
            this.trustLedgerGroup.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trustDepositAmountTextEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.accountingMatterBindingSource)).EndInit();
            this.gridPanel.ResumeLayout(false);
            this.gridPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.accountCheckedComboBoxEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.filterComboBox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.reversalCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateCriteriaCheckBox.Properties)).EndInit();
            this.dateCriteriaPanel.ResumeLayout(false);
            this.dateCriteriaPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.entryDatePicker2.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.entryDatePicker2.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.entryDatePicker1.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.entryDatePicker1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.protectGroupControl)).EndInit();
            this.protectGroupControl.ResumeLayout(false);
            this.protectGroupControl.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.protectAmountTextEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
            this.panelControl1.ResumeLayout(false);
            this.panelControl1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.balanceTextEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.contextPopupMenu)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.BindingSource ledgerEntryBindingSource;
        private System.Windows.Forms.BindingSource ledgerSummaryBindingSource;
        private DevExpress.XtraBars.BarButtonItem addReceiptBarButtonItem;
        private DevExpress.XtraBars.BarButtonItem addPaymentBarButtonItem;
        private DevExpress.XtraBars.Ribbon.RibbonControl ribbonControl1;
        private DevExpress.XtraEditors.GroupControl groupControl1;
        private System.Windows.Forms.Panel gridPanel;
        private DevExpress.XtraGrid.GridControl ledgerGridControl;
        private DevExpress.XtraGrid.Views.Grid.GridView ledgerGridView;
        private DevExpress.XtraGrid.Columns.GridColumn colCredit;
        private DevExpress.XtraGrid.Columns.GridColumn colDebit;
        private DevExpress.XtraEditors.GroupControl trustLedgerGroup;
        private DevExpress.XtraEditors.CheckEdit dateCriteriaCheckBox;
        private DevExpress.XtraEditors.SimpleButton searchButton;
        private System.Windows.Forms.Panel dateCriteriaPanel;
        private DevExpress.XtraEditors.DateEdit entryDatePicker2;
        private DevExpress.XtraEditors.DateEdit entryDatePicker1;
        private System.Windows.Forms.Label label1;
        private DevExpress.XtraBars.BarCheckItem officeJournalBarCheckItem;
        private DevExpress.XtraGrid.Columns.GridColumn colEntryDate;
        private DevExpress.XtraGrid.Columns.GridColumn colLedgerEntryID;
        private DevExpress.XtraGrid.Columns.GridColumn colDescription;
        private DevExpress.XtraGrid.Views.Grid.GridView disbursementGridView;
        private DevExpress.XtraGrid.Columns.GridColumn colTitle;
        private DevExpress.XtraGrid.Columns.GridColumn colLineTotal;
        private DevExpress.XtraGrid.Columns.GridColumn colReferenceNumber;
        private DevExpress.XtraEditors.PanelControl panelControl1;
        private DevExpress.XtraBars.BarButtonItem viewDocumentBarButtonItem;
        private DevExpress.XtraBars.Ribbon.RibbonPage officeRibbonPage;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup officeJournalRibbonPageGroup;
        private DevExpress.XtraBars.BarButtonItem printBarButtonItem;
        private DevExpress.XtraBars.Ribbon.RibbonPage trustRibbonPage;
        private DevExpress.XtraBars.BarButtonItem addTrustReceiptBarButtonItem;
        private DevExpress.XtraBars.BarButtonItem addTrustPaymentBarButtonItem;
        private DevExpress.XtraBars.BarButtonItem officeTrustBarButtonItem;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup trustLedgerRibbonPageGroup;
        private DevExpress.XtraBars.BarCheckItem trustBarCheckItem;
        private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit requestTrustDepositAmountButtonEdit;
        private DevExpress.XtraBars.BarButtonItem refreshBarButton;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private DevExpress.XtraEditors.TextEdit trustDepositAmountTextEdit;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraBars.BarButtonItem requestDepositBarButton;
        private System.Windows.Forms.BindingSource accountingMatterBindingSource;
        private DevExpress.XtraEditors.CheckEdit reversalCheckEdit;
        private DevExpress.XtraBars.BarButtonItem viewTransactionBarButtonItem;
        private DevExpress.XtraBars.PopupMenu contextPopupMenu;
        private DevExpress.XtraBars.BarButtonItem reverseBarButtonItem;
        private DevExpress.XtraBars.Ribbon.RibbonPage supplierLedgerRibbonPage;
        private DevExpress.XtraGrid.Columns.GridColumn colCreatedOn;
        private DevExpress.XtraGrid.Columns.GridColumn colCreatedBy;
        private DevExpress.XtraBars.BarButtonItem creditNoteBarButtonItem;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private DevExpress.XtraEditors.LabelControl labelControl3;
        private DevExpress.XtraEditors.TextEdit balanceTextEdit;
        private DevExpress.XtraBars.BarButtonItem recordSupplierCreditBarButton;
        private DevExpress.XtraGrid.Columns.GridColumn colRunningBalance;
        private DevExpress.XtraGrid.Columns.GridColumn colTransactionReference;
        private DevExpress.XtraEditors.CheckedComboBoxEdit filterComboBox;
        private System.Windows.Forms.BindingSource entryTypeBindingSource;
        private DevExpress.XtraGrid.Columns.GridColumn colOtherEntityDescription;
        private DevExpress.XtraGrid.Columns.GridColumn colPaymentDescription;
        private DevExpress.XtraGrid.Columns.GridColumn colIsReceiptCleared;
        private DevExpress.XtraBars.BarButtonItem deleteTransactionBarButtonItem;
        private DevExpress.XtraBars.BarButtonItem protectBarButtonItem;
        private DevExpress.XtraEditors.GroupControl protectGroupControl;
        private DevExpress.XtraEditors.TextEdit protectAmountTextEdit;
        private DevExpress.XtraEditors.LabelControl labelControl4;
        private DevExpress.XtraEditors.SimpleButton saveProtectedButton;
        private DevExpress.XtraEditors.LabelControl protectAmountInfoLabel;
        private DevExpress.XtraEditors.SimpleButton printRequestButton;
        private DevExpress.XtraEditors.LabelControl requestAmountInfoLabel;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup supplierRibbonPageGroup;
        private DevExpress.XtraBars.BarButtonItem unlinkReceiptBarButtonItem;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup officeJournalViewRibbonPageGroup;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup trustLedgerViewRibbonPageGroup;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup supplierViewPageGroup;
        private DevExpress.XtraGrid.Columns.GridColumn colTransactionDescription;
        private DevExpress.XtraGrid.Columns.GridColumn colOriginalDate;
        private DevExpress.XtraEditors.LabelControl labelControl5;
        private DevExpress.XtraEditors.CheckedComboBoxEdit accountCheckedComboBoxEdit;
        private System.Windows.Forms.BindingSource cashAccountBindingSource;
        private DevExpress.XtraGrid.Columns.GridColumn colReconciliationDate;
        private DevExpress.XtraGrid.Columns.GridColumn colInvoiceID;
        private DevExpress.XtraGrid.Columns.GridColumn colEntryType;
        private DevExpress.XtraGrid.Columns.GridColumn colDisbursementID;
        private DevExpress.XtraGrid.Columns.GridColumn colLedgerEntryID1;
        private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit entryTypeLookUpEdit;
        private DevExpress.XtraGrid.Columns.GridColumn colAccountID;
        private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit accountNameLookUpEdit;
        private DevExpress.XtraGrid.Columns.GridColumn colStorageID;
        private RepositoryItemAttachmentLink attachmentItemHyperLinkEdit;
        private DevExpress.XtraBars.BarButtonItem unlinkDisbursementBarButtonItem;
    }
}

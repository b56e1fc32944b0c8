namespace IxmeVex.Accounting.Ireland.Client.Views
{
  partial class ConsolidatedMatterLedgerView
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
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ConsolidatedMatterLedgerView));
      DevExpress.Utils.SuperToolTip superToolTip1 = new DevExpress.Utils.SuperToolTip();
      DevExpress.Utils.ToolTipTitleItem toolTipTitleItem1 = new DevExpress.Utils.ToolTipTitleItem();
      DevExpress.Utils.ToolTipItem toolTipItem1 = new DevExpress.Utils.ToolTipItem();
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
      this.printDepositRequestBarButton = new DevExpress.XtraBars.BarButtonItem();
      this.viewTransactionBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
      this.reverseBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
      this.creditNoteBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
      this.recordSupplierCreditBarButton = new DevExpress.XtraBars.BarButtonItem();
      this.protectBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
      this.requestDepositBarButton = new DevExpress.XtraBars.BarButtonItem();
      this.calculateInterestButtonItem = new DevExpress.XtraBars.BarButtonItem();
      this.unlinkReceiptBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
      this.unlinkDisbursementBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
      this.officeRibbonPage = new DevExpress.XtraBars.Ribbon.RibbonPage();
      this.officeJournalRibbonPageGroup = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
      this.trustRibbonPage = new DevExpress.XtraBars.Ribbon.RibbonPage();
      this.trustLedgerRibbonPageGroup = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
      this.trustDepositRibbonPageGroup = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
      this.contextRibbonPage = new DevExpress.XtraBars.Ribbon.RibbonPage();
      this.matterLedgerRibbonPageGroup = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
      this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
      this.balanceTextEdit = new DevExpress.XtraEditors.TextEdit();
      this.lblBalance = new DevExpress.XtraEditors.LabelControl();
      this.appliedCreditCheckEdit = new DevExpress.XtraEditors.CheckEdit();
      this.historicalCheckEdit = new DevExpress.XtraEditors.CheckEdit();
      this.reversalCheckEdit = new DevExpress.XtraEditors.CheckEdit();
      this.currentClientBalanceTextEdit = new DevExpress.XtraEditors.TextEdit();
      this.unbilledDisbursementTextEdit = new DevExpress.XtraEditors.TextEdit();
      this.currentOfficeBalanceTextEdit = new DevExpress.XtraEditors.TextEdit();
      this.labelControl4 = new DevExpress.XtraEditors.LabelControl();
      this.lblCurrentClientBalance = new DevExpress.XtraEditors.LabelControl();
      this.lblCurrentOfficeBalance = new DevExpress.XtraEditors.LabelControl();
      this.ledgerGridControl = new DevExpress.XtraGrid.GridControl();
      this.ledgerEntriesBindingSource = new System.Windows.Forms.BindingSource(this.components);
      this.ledgerGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
      this.colOfficeCredit = new DevExpress.XtraGrid.Columns.GridColumn();
      this.colOfficeDebit = new DevExpress.XtraGrid.Columns.GridColumn();
      this.colClientCredit = new DevExpress.XtraGrid.Columns.GridColumn();
      this.colClientDebit = new DevExpress.XtraGrid.Columns.GridColumn();
      this.colLedgerEntryID = new DevExpress.XtraGrid.Columns.GridColumn();
      this.colTransactionID = new DevExpress.XtraGrid.Columns.GridColumn();
      this.colEntryDate = new DevExpress.XtraGrid.Columns.GridColumn();
      this.colDescription = new DevExpress.XtraGrid.Columns.GridColumn();
      this.colCreatedOn = new DevExpress.XtraGrid.Columns.GridColumn();
      this.colCreatedBy = new DevExpress.XtraGrid.Columns.GridColumn();
      this.colLastUpdatedOn = new DevExpress.XtraGrid.Columns.GridColumn();
      this.colLastUpdatedBy = new DevExpress.XtraGrid.Columns.GridColumn();
      this.colLedgerID = new DevExpress.XtraGrid.Columns.GridColumn();
      this.colTransactionReference = new DevExpress.XtraGrid.Columns.GridColumn();
      this.colOtherEntityDescription = new DevExpress.XtraGrid.Columns.GridColumn();
      this.colPaymentDescription = new DevExpress.XtraGrid.Columns.GridColumn();
      this.colTransactionType = new DevExpress.XtraGrid.Columns.GridColumn();
      this.colOfficeRunningBalance = new DevExpress.XtraGrid.Columns.GridColumn();
      this.colClientRunningBalance = new DevExpress.XtraGrid.Columns.GridColumn();
      this.colStorageID = new DevExpress.XtraGrid.Columns.GridColumn();
      this.attachmentItemHyperLinkEdit = new LANBEREX.SmartClient.Accounting.Views.RepositoryItemAttachmentLink();
      this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
      this.filterComboBox = new DevExpress.XtraEditors.CheckedComboBoxEdit();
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
      this.accountingMatterBindingSource = new System.Windows.Forms.BindingSource(this.components);
      this.labelControl5 = new DevExpress.XtraEditors.LabelControl();
      this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
      this.trustLedgerGroup = new DevExpress.XtraEditors.GroupControl();
      this.requestAmountInfoLabel = new DevExpress.XtraEditors.LabelControl();
      this.trustDepositAmountTextEdit = new DevExpress.XtraEditors.TextEdit();
      this.printRequestButton = new DevExpress.XtraEditors.SimpleButton();
      this.labelControl6 = new DevExpress.XtraEditors.LabelControl();
      this.colCredit = new DevExpress.XtraGrid.Columns.GridColumn();
      this.colDebit = new DevExpress.XtraGrid.Columns.GridColumn();
      this.colRunningTotal = new DevExpress.XtraGrid.Columns.GridColumn();
      this.colTax = new DevExpress.XtraGrid.Columns.GridColumn();
      this.barButtonItem1 = new DevExpress.XtraBars.BarButtonItem();
      ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.ribbonControl1)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
      this.panelControl1.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.balanceTextEdit.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.appliedCreditCheckEdit.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.historicalCheckEdit.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.reversalCheckEdit.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.currentClientBalanceTextEdit.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.unbilledDisbursementTextEdit.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.currentOfficeBalanceTextEdit.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.ledgerGridControl)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.ledgerEntriesBindingSource)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.ledgerGridView)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.attachmentItemHyperLinkEdit)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.filterComboBox.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.dateCriteriaCheckBox.Properties)).BeginInit();
      this.dateCriteriaPanel.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.entryDatePicker2.Properties.CalendarTimeProperties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.entryDatePicker2.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.entryDatePicker1.Properties.CalendarTimeProperties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.entryDatePicker1.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.protectGroupControl)).BeginInit();
      this.protectGroupControl.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.protectAmountTextEdit.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.accountingMatterBindingSource)).BeginInit();
      this.tableLayoutPanel1.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.trustLedgerGroup)).BeginInit();
      this.trustLedgerGroup.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.trustDepositAmountTextEdit.Properties)).BeginInit();
      this.SuspendLayout();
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
            this.printDepositRequestBarButton,
            this.viewTransactionBarButtonItem,
            this.reverseBarButtonItem,
            this.creditNoteBarButtonItem,
            this.recordSupplierCreditBarButton,
            this.protectBarButtonItem,
            this.requestDepositBarButton,
            this.calculateInterestButtonItem,
            this.unlinkReceiptBarButtonItem,
            this.unlinkDisbursementBarButtonItem});
      this.ribbonControl1.Location = new System.Drawing.Point(0, 0);
      this.ribbonControl1.MaxItemId = 31;
      this.ribbonControl1.Name = "ribbonControl1";
      this.ribbonControl1.Pages.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPage[] {
            this.officeRibbonPage,
            this.trustRibbonPage,
            this.contextRibbonPage});
      this.ribbonControl1.Size = new System.Drawing.Size(1011, 183);
      this.ribbonControl1.Visible = false;
      // 
      // addReceiptBarButtonItem
      // 
      this.addReceiptBarButtonItem.Caption = "Record Office Receipt";
      this.addReceiptBarButtonItem.Id = 0;
      this.addReceiptBarButtonItem.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("addReceiptBarButtonItem.ImageOptions.Image")));
      this.addReceiptBarButtonItem.Name = "addReceiptBarButtonItem";
      this.addReceiptBarButtonItem.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
      this.addReceiptBarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.addOfficeReceiptBarButtonItem_ItemClick);
      // 
      // addPaymentBarButtonItem
      // 
      this.addPaymentBarButtonItem.Caption = "Record Office &Payment";
      this.addPaymentBarButtonItem.Id = 1;
      this.addPaymentBarButtonItem.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("addPaymentBarButtonItem.ImageOptions.Image")));
      this.addPaymentBarButtonItem.Name = "addPaymentBarButtonItem";
      this.addPaymentBarButtonItem.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
      this.addPaymentBarButtonItem.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
      this.addPaymentBarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.addOfficePaymentBarButtonItem_ItemClick);
      // 
      // officeJournalBarCheckItem
      // 
      this.officeJournalBarCheckItem.Caption = "Office Ledger";
      this.officeJournalBarCheckItem.Id = 0;
      this.officeJournalBarCheckItem.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("officeJournalBarCheckItem.ImageOptions.Image")));
      this.officeJournalBarCheckItem.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("officeJournalBarCheckItem.ImageOptions.LargeImage")));
      this.officeJournalBarCheckItem.Name = "officeJournalBarCheckItem";
      this.officeJournalBarCheckItem.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
      // 
      // viewDocumentBarButtonItem
      // 
      this.viewDocumentBarButtonItem.Caption = "View Document";
      this.viewDocumentBarButtonItem.Id = 2;
      this.viewDocumentBarButtonItem.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("viewDocumentBarButtonItem.ImageOptions.LargeImage")));
      this.viewDocumentBarButtonItem.Name = "viewDocumentBarButtonItem";
      this.viewDocumentBarButtonItem.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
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
      this.printBarButtonItem.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("printBarButtonItem.ImageOptions.Image")));
      this.printBarButtonItem.Name = "printBarButtonItem";
      this.printBarButtonItem.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
      this.printBarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.printBarButtonItem_ItemClick);
      // 
      // addTrustReceiptBarButtonItem
      // 
      this.addTrustReceiptBarButtonItem.Caption = "Record Client Receipt";
      this.addTrustReceiptBarButtonItem.Id = 4;
      this.addTrustReceiptBarButtonItem.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("addTrustReceiptBarButtonItem.ImageOptions.Image")));
      this.addTrustReceiptBarButtonItem.Name = "addTrustReceiptBarButtonItem";
      this.addTrustReceiptBarButtonItem.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
      this.addTrustReceiptBarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.addTrustReceiptBarButtonItem_ItemClick);
      // 
      // addTrustPaymentBarButtonItem
      // 
      this.addTrustPaymentBarButtonItem.Caption = "Record Client Payment";
      this.addTrustPaymentBarButtonItem.Id = 5;
      this.addTrustPaymentBarButtonItem.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("addTrustPaymentBarButtonItem.ImageOptions.Image")));
      this.addTrustPaymentBarButtonItem.Name = "addTrustPaymentBarButtonItem";
      this.addTrustPaymentBarButtonItem.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
      this.addTrustPaymentBarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.addTrustPaymentBarButtonItem_ItemClick);
      // 
      // officeTrustBarButtonItem
      // 
      this.officeTrustBarButtonItem.Caption = "Trust-Office Transfer";
      this.officeTrustBarButtonItem.Id = 6;
      this.officeTrustBarButtonItem.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("officeTrustBarButtonItem.ImageOptions.Image")));
      this.officeTrustBarButtonItem.Name = "officeTrustBarButtonItem";
      this.officeTrustBarButtonItem.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
      this.officeTrustBarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.transferToOfficeBarButtonItem_ItemClick);
      // 
      // trustBarCheckItem
      // 
      this.trustBarCheckItem.Caption = "Trust Ledger";
      this.trustBarCheckItem.Id = 8;
      this.trustBarCheckItem.Name = "trustBarCheckItem";
      this.trustBarCheckItem.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
      // 
      // refreshBarButton
      // 
      this.refreshBarButton.Caption = "Refresh Ledger";
      this.refreshBarButton.Id = 17;
      this.refreshBarButton.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("refreshBarButton.ImageOptions.Image")));
      this.refreshBarButton.Name = "refreshBarButton";
      this.refreshBarButton.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
      this.refreshBarButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.refreshBarButton_ItemClick);
      // 
      // printDepositRequestBarButton
      // 
      this.printDepositRequestBarButton.Caption = "Print Deposit Request";
      this.printDepositRequestBarButton.Id = 20;
      this.printDepositRequestBarButton.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("printDepositRequestBarButton.ImageOptions.Image")));
      this.printDepositRequestBarButton.Name = "printDepositRequestBarButton";
      this.printDepositRequestBarButton.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
      // 
      // viewTransactionBarButtonItem
      // 
      this.viewTransactionBarButtonItem.Caption = "View Transaction";
      this.viewTransactionBarButtonItem.Id = 21;
      this.viewTransactionBarButtonItem.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("viewTransactionBarButtonItem.ImageOptions.Image")));
      this.viewTransactionBarButtonItem.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("viewTransactionBarButtonItem.ImageOptions.LargeImage")));
      this.viewTransactionBarButtonItem.Name = "viewTransactionBarButtonItem";
      this.viewTransactionBarButtonItem.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
      this.viewTransactionBarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.viewTransactionBarButtonItem_ItemClick);
      // 
      // reverseBarButtonItem
      // 
      this.reverseBarButtonItem.Caption = "Reverse Transaction";
      this.reverseBarButtonItem.Id = 23;
      this.reverseBarButtonItem.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("reverseBarButtonItem.ImageOptions.Image")));
      this.reverseBarButtonItem.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("reverseBarButtonItem.ImageOptions.LargeImage")));
      this.reverseBarButtonItem.Name = "reverseBarButtonItem";
      this.reverseBarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.reverseBarButtonItem_ItemClick);
      // 
      // creditNoteBarButtonItem
      // 
      this.creditNoteBarButtonItem.Caption = "Issue Credit Note";
      this.creditNoteBarButtonItem.Id = 24;
      this.creditNoteBarButtonItem.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("creditNoteBarButtonItem.ImageOptions.Image")));
      this.creditNoteBarButtonItem.Name = "creditNoteBarButtonItem";
      this.creditNoteBarButtonItem.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
      this.creditNoteBarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.creditNoteBarButtonItem_ItemClick);
      // 
      // recordSupplierCreditBarButton
      // 
      this.recordSupplierCreditBarButton.Caption = "Record Credit Note";
      this.recordSupplierCreditBarButton.Id = 25;
      this.recordSupplierCreditBarButton.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("recordSupplierCreditBarButton.ImageOptions.Image")));
      this.recordSupplierCreditBarButton.Name = "recordSupplierCreditBarButton";
      // 
      // protectBarButtonItem
      // 
      this.protectBarButtonItem.AllowAllUp = true;
      this.protectBarButtonItem.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
      this.protectBarButtonItem.Caption = "Set Protected Trust Amount";
      this.protectBarButtonItem.Id = 26;
      this.protectBarButtonItem.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("protectBarButtonItem.ImageOptions.Image")));
      this.protectBarButtonItem.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("protectBarButtonItem.ImageOptions.LargeImage")));
      this.protectBarButtonItem.Name = "protectBarButtonItem";
      this.protectBarButtonItem.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
      this.protectBarButtonItem.DownChanged += new DevExpress.XtraBars.ItemClickEventHandler(this.protectBarButtonItem_ItemClick);
      // 
      // requestDepositBarButton
      // 
      this.requestDepositBarButton.AllowAllUp = true;
      this.requestDepositBarButton.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
      this.requestDepositBarButton.Caption = "Request Trust Deposit";
      this.requestDepositBarButton.Enabled = false;
      this.requestDepositBarButton.Id = 27;
      this.requestDepositBarButton.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("requestDepositBarButton.ImageOptions.Image")));
      this.requestDepositBarButton.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("requestDepositBarButton.ImageOptions.LargeImage")));
      this.requestDepositBarButton.Name = "requestDepositBarButton";
      this.requestDepositBarButton.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
      this.requestDepositBarButton.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
      this.requestDepositBarButton.DownChanged += new DevExpress.XtraBars.ItemClickEventHandler(this.requestDepositBarButton_ItemClick);
      // 
      // calculateInterestButtonItem
      // 
      this.calculateInterestButtonItem.Caption = "Calculate Interest";
      this.calculateInterestButtonItem.Id = 29;
      this.calculateInterestButtonItem.ImageOptions.Image = global::IxmeVex.Accounting.Ireland.Client.Properties.Resources.calculatenow_16x163;
      this.calculateInterestButtonItem.ImageOptions.LargeImage = global::IxmeVex.Accounting.Ireland.Client.Properties.Resources.calculatenow_32x321;
      this.calculateInterestButtonItem.Name = "calculateInterestButtonItem";
      this.calculateInterestButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.calculateInterestButtonItem_ItemClick);
      // 
      // unlinkReceiptBarButtonItem
      // 
      this.unlinkReceiptBarButtonItem.Caption = "Unlink Invoice Allocation";
      this.unlinkReceiptBarButtonItem.Id = 22;
      this.unlinkReceiptBarButtonItem.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("unlinkReceiptBarButtonItem.ImageOptions.Image")));
      this.unlinkReceiptBarButtonItem.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("unlinkReceiptBarButtonItem.ImageOptions.LargeImage")));
      this.unlinkReceiptBarButtonItem.Name = "unlinkReceiptBarButtonItem";
      this.unlinkReceiptBarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.unlinkReceiptBarButtonItem_ItemClick);
      // 
      // unlinkDisbursementBarButtonItem
      // 
      this.unlinkDisbursementBarButtonItem.Caption = "Unlink Disbursement Allocation";
      this.unlinkDisbursementBarButtonItem.Id = 30;
      this.unlinkDisbursementBarButtonItem.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("unlinkDisbursementBarButtonItem.ImageOptions.Image")));
      this.unlinkDisbursementBarButtonItem.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("unlinkDisbursementBarButtonItem.ImageOptions.LargeImage")));
      this.unlinkDisbursementBarButtonItem.Name = "unlinkDisbursementBarButtonItem";
      this.unlinkDisbursementBarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.unlinkDisbursementBarButtonItem_ItemClick);
      // 
      // officeRibbonPage
      // 
      this.officeRibbonPage.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] {
            this.officeJournalRibbonPageGroup});
      this.officeRibbonPage.Name = "officeRibbonPage";
      this.officeRibbonPage.Text = "Office Ledger";
      // 
      // officeJournalRibbonPageGroup
      // 
      this.officeJournalRibbonPageGroup.CaptionButtonVisible = DevExpress.Utils.DefaultBoolean.False;
      this.officeJournalRibbonPageGroup.ItemLinks.Add(this.addReceiptBarButtonItem);
      this.officeJournalRibbonPageGroup.ItemLinks.Add(this.addPaymentBarButtonItem);
      this.officeJournalRibbonPageGroup.ItemLinks.Add(this.refreshBarButton);
      this.officeJournalRibbonPageGroup.ItemLinks.Add(this.printBarButtonItem);
      this.officeJournalRibbonPageGroup.ItemLinks.Add(this.creditNoteBarButtonItem);
      this.officeJournalRibbonPageGroup.ItemLinks.Add(this.viewTransactionBarButtonItem);
      this.officeJournalRibbonPageGroup.ItemLinks.Add(this.viewDocumentBarButtonItem);
      this.officeJournalRibbonPageGroup.ItemLinks.Add(this.reverseBarButtonItem);
      this.officeJournalRibbonPageGroup.Name = "officeJournalRibbonPageGroup";
      this.officeJournalRibbonPageGroup.Text = "Office Ledger";
      // 
      // trustRibbonPage
      // 
      this.trustRibbonPage.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] {
            this.trustLedgerRibbonPageGroup,
            this.trustDepositRibbonPageGroup});
      this.trustRibbonPage.Name = "trustRibbonPage";
      this.trustRibbonPage.Text = "Trust Ledger";
      // 
      // trustLedgerRibbonPageGroup
      // 
      this.trustLedgerRibbonPageGroup.CaptionButtonVisible = DevExpress.Utils.DefaultBoolean.False;
      this.trustLedgerRibbonPageGroup.ItemLinks.Add(this.addTrustReceiptBarButtonItem);
      this.trustLedgerRibbonPageGroup.ItemLinks.Add(this.addTrustPaymentBarButtonItem);
      this.trustLedgerRibbonPageGroup.ItemLinks.Add(this.officeTrustBarButtonItem);
      this.trustLedgerRibbonPageGroup.ItemLinks.Add(this.printBarButtonItem);
      this.trustLedgerRibbonPageGroup.ItemLinks.Add(this.refreshBarButton);
      this.trustLedgerRibbonPageGroup.ItemLinks.Add(this.viewDocumentBarButtonItem);
      this.trustLedgerRibbonPageGroup.ItemLinks.Add(this.viewTransactionBarButtonItem);
      this.trustLedgerRibbonPageGroup.ItemLinks.Add(this.reverseBarButtonItem);
      this.trustLedgerRibbonPageGroup.ItemLinks.Add(this.protectBarButtonItem, true);
      this.trustLedgerRibbonPageGroup.ItemLinks.Add(this.requestDepositBarButton);
      this.trustLedgerRibbonPageGroup.ItemLinks.Add(this.calculateInterestButtonItem);
      this.trustLedgerRibbonPageGroup.Name = "trustLedgerRibbonPageGroup";
      this.trustLedgerRibbonPageGroup.Text = "Trust Ledger";
      // 
      // trustDepositRibbonPageGroup
      // 
      this.trustDepositRibbonPageGroup.AllowTextClipping = false;
      this.trustDepositRibbonPageGroup.CaptionButtonVisible = DevExpress.Utils.DefaultBoolean.False;
      this.trustDepositRibbonPageGroup.ItemLinks.Add(this.printDepositRequestBarButton);
      this.trustDepositRibbonPageGroup.Name = "trustDepositRibbonPageGroup";
      this.trustDepositRibbonPageGroup.Text = "Trust Deposit";
      this.trustDepositRibbonPageGroup.Visible = false;
      // 
      // contextRibbonPage
      // 
      this.contextRibbonPage.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] {
            this.matterLedgerRibbonPageGroup});
      this.contextRibbonPage.Name = "contextRibbonPage";
      this.contextRibbonPage.Text = "Context";
      this.contextRibbonPage.Visible = false;
      // 
      // matterLedgerRibbonPageGroup
      // 
      this.matterLedgerRibbonPageGroup.CaptionButtonVisible = DevExpress.Utils.DefaultBoolean.False;
      this.matterLedgerRibbonPageGroup.ItemLinks.Add(this.addReceiptBarButtonItem);
      this.matterLedgerRibbonPageGroup.ItemLinks.Add(this.addPaymentBarButtonItem);
      this.matterLedgerRibbonPageGroup.ItemLinks.Add(this.addTrustReceiptBarButtonItem);
      this.matterLedgerRibbonPageGroup.ItemLinks.Add(this.addTrustPaymentBarButtonItem);
      this.matterLedgerRibbonPageGroup.ItemLinks.Add(this.officeTrustBarButtonItem);
      this.matterLedgerRibbonPageGroup.ItemLinks.Add(this.viewTransactionBarButtonItem, true);
      this.matterLedgerRibbonPageGroup.ItemLinks.Add(this.printBarButtonItem);
      this.matterLedgerRibbonPageGroup.ItemLinks.Add(this.unlinkReceiptBarButtonItem);
      this.matterLedgerRibbonPageGroup.ItemLinks.Add(this.unlinkDisbursementBarButtonItem);
      this.matterLedgerRibbonPageGroup.ItemLinks.Add(this.reverseBarButtonItem);
      this.matterLedgerRibbonPageGroup.Name = "matterLedgerRibbonPageGroup";
      this.matterLedgerRibbonPageGroup.Text = "Matter Ledger";
      // 
      // panelControl1
      // 
      this.panelControl1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
      this.panelControl1.Controls.Add(this.balanceTextEdit);
      this.panelControl1.Controls.Add(this.lblBalance);
      this.panelControl1.Controls.Add(this.appliedCreditCheckEdit);
      this.panelControl1.Controls.Add(this.historicalCheckEdit);
      this.panelControl1.Controls.Add(this.reversalCheckEdit);
      this.panelControl1.Controls.Add(this.currentClientBalanceTextEdit);
      this.panelControl1.Controls.Add(this.unbilledDisbursementTextEdit);
      this.panelControl1.Controls.Add(this.currentOfficeBalanceTextEdit);
      this.panelControl1.Controls.Add(this.labelControl4);
      this.panelControl1.Controls.Add(this.lblCurrentClientBalance);
      this.panelControl1.Controls.Add(this.lblCurrentOfficeBalance);
      this.panelControl1.Controls.Add(this.ledgerGridControl);
      this.panelControl1.Controls.Add(this.labelControl2);
      this.panelControl1.Controls.Add(this.filterComboBox);
      this.panelControl1.Controls.Add(this.dateCriteriaCheckBox);
      this.panelControl1.Controls.Add(this.searchButton);
      this.panelControl1.Controls.Add(this.dateCriteriaPanel);
      this.panelControl1.Dock = System.Windows.Forms.DockStyle.Fill;
      this.panelControl1.Location = new System.Drawing.Point(3, 180);
      this.panelControl1.Name = "panelControl1";
      this.panelControl1.Size = new System.Drawing.Size(1005, 490);
      this.panelControl1.TabIndex = 2;
      // 
      // balanceTextEdit
      // 
      this.balanceTextEdit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.balanceTextEdit.Location = new System.Drawing.Point(650, 460);
      this.balanceTextEdit.MenuManager = this.ribbonControl1;
      this.balanceTextEdit.Name = "balanceTextEdit";
      this.balanceTextEdit.Properties.Appearance.Options.UseTextOptions = true;
      this.balanceTextEdit.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
      this.balanceTextEdit.Properties.DisplayFormat.FormatString = "$#,##0.00;$#,##0.00 CR;$0.00";
      this.balanceTextEdit.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
      this.balanceTextEdit.Properties.ReadOnly = true;
      this.balanceTextEdit.Size = new System.Drawing.Size(100, 22);
      this.balanceTextEdit.TabIndex = 33;
      this.balanceTextEdit.Visible = false;
      // 
      // lblBalance
      // 
      this.lblBalance.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.lblBalance.Location = new System.Drawing.Point(602, 463);
      this.lblBalance.Name = "lblBalance";
      this.lblBalance.Size = new System.Drawing.Size(49, 16);
      this.lblBalance.TabIndex = 32;
      this.lblBalance.Text = "Balance:";
      this.lblBalance.Visible = false;
      // 
      // appliedCreditCheckEdit
      // 
      this.appliedCreditCheckEdit.EditValue = true;
      this.appliedCreditCheckEdit.Location = new System.Drawing.Point(521, 6);
      this.appliedCreditCheckEdit.Name = "appliedCreditCheckEdit";
      this.appliedCreditCheckEdit.Properties.Caption = "Hide Applied Credits";
      this.appliedCreditCheckEdit.Size = new System.Drawing.Size(143, 24);
      this.appliedCreditCheckEdit.TabIndex = 31;
      // 
      // historicalCheckEdit
      // 
      this.historicalCheckEdit.EditValue = true;
      this.historicalCheckEdit.Location = new System.Drawing.Point(670, 6);
      this.historicalCheckEdit.Name = "historicalCheckEdit";
      this.historicalCheckEdit.Properties.Caption = "Hide Historical Entries";
      this.historicalCheckEdit.Size = new System.Drawing.Size(158, 24);
      this.historicalCheckEdit.TabIndex = 32;
      // 
      // reversalCheckEdit
      // 
      this.reversalCheckEdit.Location = new System.Drawing.Point(383, 6);
      this.reversalCheckEdit.Name = "reversalCheckEdit";
      this.reversalCheckEdit.Properties.Caption = "Show Reversals";
      this.reversalCheckEdit.Size = new System.Drawing.Size(121, 24);
      this.reversalCheckEdit.TabIndex = 25;
      // 
      // currentClientBalanceTextEdit
      // 
      this.currentClientBalanceTextEdit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.currentClientBalanceTextEdit.Location = new System.Drawing.Point(902, 460);
      this.currentClientBalanceTextEdit.Name = "currentClientBalanceTextEdit";
      this.currentClientBalanceTextEdit.Properties.Appearance.Options.UseTextOptions = true;
      this.currentClientBalanceTextEdit.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
      this.currentClientBalanceTextEdit.Properties.DisplayFormat.FormatString = "$#,##0.00 DR;$#,##0.00;$0.00";
      this.currentClientBalanceTextEdit.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
      this.currentClientBalanceTextEdit.Properties.ReadOnly = true;
      this.currentClientBalanceTextEdit.Size = new System.Drawing.Size(100, 22);
      this.currentClientBalanceTextEdit.TabIndex = 30;
      // 
      // unbilledDisbursementTextEdit
      // 
      this.unbilledDisbursementTextEdit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.unbilledDisbursementTextEdit.Location = new System.Drawing.Point(404, 460);
      this.unbilledDisbursementTextEdit.Name = "unbilledDisbursementTextEdit";
      this.unbilledDisbursementTextEdit.Properties.Appearance.Options.UseTextOptions = true;
      this.unbilledDisbursementTextEdit.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
      this.unbilledDisbursementTextEdit.Properties.DisplayFormat.FormatString = "c2";
      this.unbilledDisbursementTextEdit.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
      this.unbilledDisbursementTextEdit.Properties.ReadOnly = true;
      this.unbilledDisbursementTextEdit.Size = new System.Drawing.Size(100, 22);
      this.unbilledDisbursementTextEdit.TabIndex = 30;
      // 
      // currentOfficeBalanceTextEdit
      // 
      this.currentOfficeBalanceTextEdit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.currentOfficeBalanceTextEdit.Location = new System.Drawing.Point(650, 460);
      this.currentOfficeBalanceTextEdit.MenuManager = this.ribbonControl1;
      this.currentOfficeBalanceTextEdit.Name = "currentOfficeBalanceTextEdit";
      this.currentOfficeBalanceTextEdit.Properties.Appearance.Options.UseTextOptions = true;
      this.currentOfficeBalanceTextEdit.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
      this.currentOfficeBalanceTextEdit.Properties.DisplayFormat.FormatString = "$#,##0.00;$#,##0.00 CR;$0.00";
      this.currentOfficeBalanceTextEdit.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
      this.currentOfficeBalanceTextEdit.Properties.ReadOnly = true;
      this.currentOfficeBalanceTextEdit.Size = new System.Drawing.Size(100, 22);
      this.currentOfficeBalanceTextEdit.TabIndex = 30;
      // 
      // labelControl4
      // 
      this.labelControl4.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.labelControl4.Location = new System.Drawing.Point(285, 463);
      this.labelControl4.Name = "labelControl4";
      this.labelControl4.Size = new System.Drawing.Size(132, 16);
      this.labelControl4.TabIndex = 29;
      this.labelControl4.Text = "Unbilled Disbursement:";
      // 
      // lblCurrentClientBalance
      // 
      this.lblCurrentClientBalance.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.lblCurrentClientBalance.Location = new System.Drawing.Point(783, 463);
      this.lblCurrentClientBalance.Name = "lblCurrentClientBalance";
      this.lblCurrentClientBalance.Size = new System.Drawing.Size(132, 16);
      this.lblCurrentClientBalance.TabIndex = 29;
      this.lblCurrentClientBalance.Text = "Current Client Balance:";
      // 
      // lblCurrentOfficeBalance
      // 
      this.lblCurrentOfficeBalance.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.lblCurrentOfficeBalance.Location = new System.Drawing.Point(531, 463);
      this.lblCurrentOfficeBalance.Name = "lblCurrentOfficeBalance";
      this.lblCurrentOfficeBalance.Size = new System.Drawing.Size(133, 16);
      this.lblCurrentOfficeBalance.TabIndex = 29;
      this.lblCurrentOfficeBalance.Text = "Current Office Balance:";
      // 
      // ledgerGridControl
      // 
      this.ledgerGridControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.ledgerGridControl.DataSource = this.ledgerEntriesBindingSource;
      this.ledgerGridControl.Location = new System.Drawing.Point(3, 33);
      this.ledgerGridControl.MainView = this.ledgerGridView;
      this.ledgerGridControl.MenuManager = this.ribbonControl1;
      this.ledgerGridControl.Name = "ledgerGridControl";
      this.ledgerGridControl.ShowOnlyPredefinedDetails = true;
      this.ledgerGridControl.Size = new System.Drawing.Size(999, 420);
      this.ledgerGridControl.TabIndex = 28;
      this.ledgerGridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.ledgerGridView});
      // 
      // ledgerEntriesBindingSource
      // 
      this.ledgerEntriesBindingSource.DataSource = typeof(UIMatterLedgerEntry);
      // 
      // ledgerGridView
      // 
      this.ledgerGridView.Appearance.EvenRow.BackColor = System.Drawing.Color.WhiteSmoke;
      this.ledgerGridView.Appearance.EvenRow.Options.UseBackColor = true;
      this.ledgerGridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colOfficeCredit,
            this.colOfficeDebit,
            this.colClientCredit,
            this.colClientDebit,
            this.colLedgerEntryID,
            this.colTransactionID,
            this.colEntryDate,
            this.colDescription,
            this.colCreatedOn,
            this.colCreatedBy,
            this.colLastUpdatedOn,
            this.colLastUpdatedBy,
            this.colLedgerID,
            this.colTransactionReference,
            this.colOtherEntityDescription,
            this.colPaymentDescription,
            this.colTransactionType,
            this.colOfficeRunningBalance,
            this.colClientRunningBalance,
            this.colStorageID,
            this.colTax});
      this.ledgerGridView.GridControl = this.ledgerGridControl;
      this.ledgerGridView.Name = "ledgerGridView";
      this.ledgerGridView.OptionsSelection.EnableAppearanceFocusedCell = false;
      this.ledgerGridView.OptionsView.EnableAppearanceEvenRow = true;
      this.ledgerGridView.OptionsView.ShowGroupPanel = false;
      this.ledgerGridView.OptionsBehavior.EditorShowMode = DevExpress.Utils.EditorShowMode.Click;
      this.ledgerGridView.CustomRowCellEdit += new DevExpress.XtraGrid.Views.Grid.CustomRowCellEditEventHandler(this.ledgerGridView_CustomRowCellEdit);
      this.ledgerGridView.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.colEntryDate, DevExpress.Data.ColumnSortOrder.Ascending),
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.colCreatedBy, DevExpress.Data.ColumnSortOrder.Ascending)});
      this.ledgerGridView.CustomUnboundColumnData += new DevExpress.XtraGrid.Views.Base.CustomColumnDataEventHandler(this.ledgerGridView_CustomUnboundColumnData);
      this.ledgerGridView.DoubleClick += new System.EventHandler(this.ledgerGridView_DoubleClick);
      // 
      // colOfficeCredit
      // 
      this.colOfficeCredit.DisplayFormat.FormatString = "c2";
      this.colOfficeCredit.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
      this.colOfficeCredit.FieldName = "OfficeCredit";
      this.colOfficeCredit.Name = "colOfficeCredit";
      this.colOfficeCredit.OptionsColumn.ReadOnly = true;
      this.colOfficeCredit.Visible = true;
      this.colOfficeCredit.VisibleIndex = 5;
      this.colOfficeCredit.Width = 52;
      // 
      // colOfficeDebit
      // 
      this.colOfficeDebit.DisplayFormat.FormatString = "c2";
      this.colOfficeDebit.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
      this.colOfficeDebit.FieldName = "OfficeDebit";
      this.colOfficeDebit.Name = "colOfficeDebit";
      this.colOfficeDebit.OptionsColumn.ReadOnly = true;
      this.colOfficeDebit.Visible = true;
      this.colOfficeDebit.VisibleIndex = 4;
      this.colOfficeDebit.Width = 72;
      // 
      // colClientCredit
      // 
      this.colClientCredit.DisplayFormat.FormatString = "c2";
      this.colClientCredit.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
      this.colClientCredit.FieldName = "ClientCredit";
      this.colClientCredit.Name = "colClientCredit";
      this.colClientCredit.OptionsColumn.ReadOnly = true;
      this.colClientCredit.Visible = true;
      this.colClientCredit.VisibleIndex = 8;
      this.colClientCredit.Width = 52;
      // 
      // colClientDebit
      // 
      this.colClientDebit.DisplayFormat.FormatString = "c2";
      this.colClientDebit.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
      this.colClientDebit.FieldName = "ClientDebit";
      this.colClientDebit.Name = "colClientDebit";
      this.colClientDebit.OptionsColumn.ReadOnly = true;
      this.colClientDebit.Visible = true;
      this.colClientDebit.VisibleIndex = 7;
      this.colClientDebit.Width = 52;
      // 
      // colLedgerEntryID
      // 
      this.colLedgerEntryID.FieldName = "LedgerEntryID";
      this.colLedgerEntryID.Name = "colLedgerEntryID";
      // 
      // colTransactionID
      // 
      this.colTransactionID.FieldName = "TransactionID";
      this.colTransactionID.Name = "colTransactionID";
      // 
      // colEntryDate
      // 
      this.colEntryDate.DisplayFormat.FormatString = "d";
      this.colEntryDate.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
      this.colEntryDate.FieldName = "EntryDate";
      this.colEntryDate.Name = "colEntryDate";
      this.colEntryDate.Visible = true;
      this.colEntryDate.VisibleIndex = 0;
      this.colEntryDate.Width = 77;
      // 
      // colDescription
      // 
      this.colDescription.FieldName = "Description";
      this.colDescription.Name = "colDescription";
      this.colDescription.Visible = true;
      this.colDescription.VisibleIndex = 3;
      this.colDescription.Width = 197;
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
      this.colLastUpdatedOn.Caption = "Entered On";
      this.colLastUpdatedOn.FieldName = "CreatedOn";
      this.colLastUpdatedOn.Name = "colLastUpdatedOn";
      this.colLastUpdatedOn.Visible = true;
      this.colLastUpdatedOn.VisibleIndex = 10;
      this.colLastUpdatedOn.Width = 52;
      // 
      // colLastUpdatedBy
      // 
      this.colLastUpdatedBy.Caption = "Entered By";
      this.colLastUpdatedBy.FieldName = "CreatedBy";
      this.colLastUpdatedBy.Name = "colLastUpdatedBy";
      this.colLastUpdatedBy.Visible = true;
      this.colLastUpdatedBy.VisibleIndex = 11;
      this.colLastUpdatedBy.Width = 70;
      // 
      // colLedgerID
      // 
      this.colLedgerID.FieldName = "LedgerID";
      this.colLedgerID.Name = "colLedgerID";
      // 
      // colTransactionReference
      // 
      this.colTransactionReference.Caption = "Journal Ref.";
      this.colTransactionReference.FieldName = "TransactionReference";
      this.colTransactionReference.Name = "colTransactionReference";
      this.colTransactionReference.Visible = true;
      this.colTransactionReference.VisibleIndex = 1;
      this.colTransactionReference.Width = 47;
      // 
      // colOtherEntityDescription
      // 
      this.colOtherEntityDescription.Caption = "To/From";
      this.colOtherEntityDescription.FieldName = "OtherEntityDescription";
      this.colOtherEntityDescription.Name = "colOtherEntityDescription";
      this.colOtherEntityDescription.Visible = true;
      this.colOtherEntityDescription.VisibleIndex = 2;
      this.colOtherEntityDescription.Width = 61;
      // 
      // colPaymentDescription
      // 
      this.colPaymentDescription.Caption = "Payment By";
      this.colPaymentDescription.FieldName = "PaymentDescription";
      this.colPaymentDescription.Name = "colPaymentDescription";
      // 
      // colTransactionType
      // 
      this.colTransactionType.Caption = "Type";
      this.colTransactionType.FieldName = "TransactionType";
      this.colTransactionType.Name = "colTransactionType";
      // 
      // colOfficeRunningBalance
      // 
      this.colOfficeRunningBalance.Caption = "Office Balance";
      this.colOfficeRunningBalance.DisplayFormat.FormatString = "c2";
      this.colOfficeRunningBalance.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
      this.colOfficeRunningBalance.FieldName = "OfficeRunningTotal";
      this.colOfficeRunningBalance.MinWidth = 25;
      this.colOfficeRunningBalance.Name = "colOfficeRunningBalance";
      this.colOfficeRunningBalance.UnboundType = DevExpress.Data.UnboundColumnType.Decimal;
      this.colOfficeRunningBalance.Visible = true;
      this.colOfficeRunningBalance.VisibleIndex = 6;
      this.colOfficeRunningBalance.Width = 94;
      // 
      // colClientRunningBalance
      // 
      this.colClientRunningBalance.Caption = "Client Balance";
      this.colClientRunningBalance.DisplayFormat.FormatString = "c2";
      this.colClientRunningBalance.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
      this.colClientRunningBalance.FieldName = "ClientRunningTotal";
      this.colClientRunningBalance.MinWidth = 25;
      this.colClientRunningBalance.Name = "colClientRunningBalance";
      this.colClientRunningBalance.UnboundType = DevExpress.Data.UnboundColumnType.Decimal;
      this.colClientRunningBalance.Visible = true;
      this.colClientRunningBalance.VisibleIndex = 9;
      this.colClientRunningBalance.Width = 94;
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
      this.colStorageID.VisibleIndex = 12;
      this.colStorageID.Width = 74;
      // 
      // attachmentItemHyperLinkEdit
      // 
      this.attachmentItemHyperLinkEdit.AutoHeight = false;
      this.attachmentItemHyperLinkEdit.Caption = "Open";
      this.attachmentItemHyperLinkEdit.Name = "attachmentItemHyperLinkEdit";
      this.attachmentItemHyperLinkEdit.SingleClick = true;
      // 
      // labelControl2
      // 
      this.labelControl2.Location = new System.Drawing.Point(396, 9);
      this.labelControl2.Name = "labelControl2";
      this.labelControl2.Size = new System.Drawing.Size(34, 16);
      this.labelControl2.TabIndex = 27;
      this.labelControl2.Text = "Filter:";
      this.labelControl2.Visible = false;
      // 
      // filterComboBox
      // 
      this.filterComboBox.EditValue = "Office, Client";
      this.filterComboBox.Location = new System.Drawing.Point(430, 6);
      this.filterComboBox.Name = "filterComboBox";
      this.filterComboBox.Properties.AllowNullInput = DevExpress.Utils.DefaultBoolean.False;
      this.filterComboBox.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
      this.filterComboBox.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.CheckedListBoxItem[] {
            new DevExpress.XtraEditors.Controls.CheckedListBoxItem("Office", "Office", System.Windows.Forms.CheckState.Checked),
            new DevExpress.XtraEditors.Controls.CheckedListBoxItem("Client", "Client", System.Windows.Forms.CheckState.Checked)});
      this.filterComboBox.Properties.ShowPopupCloseButton = false;
      this.filterComboBox.Size = new System.Drawing.Size(114, 22);
      this.filterComboBox.TabIndex = 26;
      this.filterComboBox.Visible = false;
      // 
      // dateCriteriaCheckBox
      // 
      this.dateCriteriaCheckBox.Location = new System.Drawing.Point(7, 6);
      this.dateCriteriaCheckBox.Name = "dateCriteriaCheckBox";
      this.dateCriteriaCheckBox.Properties.Caption = "&Date inclusively between";
      this.dateCriteriaCheckBox.Size = new System.Drawing.Size(144, 24);
      this.dateCriteriaCheckBox.TabIndex = 24;
      // 
      // searchButton
      // 
      this.searchButton.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("searchButton.ImageOptions.Image")));
      this.searchButton.Location = new System.Drawing.Point(840, 6);
      this.searchButton.Name = "searchButton";
      this.searchButton.Size = new System.Drawing.Size(75, 23);
      this.searchButton.TabIndex = 23;
      this.searchButton.Text = "&Search";
      this.searchButton.Click += new System.EventHandler(this.searchButton_Click);
      // 
      // dateCriteriaPanel
      // 
      this.dateCriteriaPanel.Controls.Add(this.entryDatePicker2);
      this.dateCriteriaPanel.Controls.Add(this.entryDatePicker1);
      this.dateCriteriaPanel.Controls.Add(this.label1);
      this.dateCriteriaPanel.Location = new System.Drawing.Point(157, 6);
      this.dateCriteriaPanel.Name = "dateCriteriaPanel";
      this.dateCriteriaPanel.Size = new System.Drawing.Size(209, 21);
      this.dateCriteriaPanel.TabIndex = 22;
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
      this.entryDatePicker2.Size = new System.Drawing.Size(84, 22);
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
      this.entryDatePicker1.Size = new System.Drawing.Size(84, 22);
      this.entryDatePicker1.TabIndex = 3;
      // 
      // label1
      // 
      this.label1.AutoSize = true;
      this.label1.Location = new System.Drawing.Point(91, 3);
      this.label1.Name = "label1";
      this.label1.Size = new System.Drawing.Size(28, 16);
      this.label1.TabIndex = 2;
      this.label1.Text = "and";
      // 
      // colTax
      // 
      this.colTax.Caption = "Tax";
      this.colTax.DisplayFormat.FormatString = "c2";
      this.colTax.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
      this.colTax.FieldName = "Tax";
      this.colTax.MinWidth = 25;
      this.colTax.Name = "colTax";
      this.colTax.Visible = true;
      this.colTax.VisibleIndex = 12;
      this.colTax.Width = 94;
      // 
      // protectGroupControl
      // 
      this.protectGroupControl.AppearanceCaption.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
      this.protectGroupControl.AppearanceCaption.Options.UseFont = true;
      this.protectGroupControl.Controls.Add(this.protectAmountInfoLabel);
      this.protectGroupControl.Controls.Add(this.saveProtectedButton);
      this.protectGroupControl.Controls.Add(this.protectAmountTextEdit);
      this.protectGroupControl.Controls.Add(this.labelControl5);
      this.protectGroupControl.Dock = System.Windows.Forms.DockStyle.Fill;
      this.protectGroupControl.Location = new System.Drawing.Point(3, 93);
      this.protectGroupControl.Name = "protectGroupControl";
      this.protectGroupControl.Size = new System.Drawing.Size(1005, 81);
      this.protectGroupControl.TabIndex = 4;
      this.protectGroupControl.Text = "Set Protected Amount";
      this.protectGroupControl.Visible = false;
      // 
      // protectAmountInfoLabel
      // 
      this.protectAmountInfoLabel.Location = new System.Drawing.Point(21, 29);
      this.protectAmountInfoLabel.Name = "protectAmountInfoLabel";
      this.protectAmountInfoLabel.Size = new System.Drawing.Size(609, 16);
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
      this.protectAmountTextEdit.Size = new System.Drawing.Size(156, 22);
      this.protectAmountTextEdit.TabIndex = 1;
      this.protectAmountTextEdit.EditValueChanged += new System.EventHandler(this.protectAmountTextEdit_EditValueChanged);
      // 
      // accountingMatterBindingSource
      // 
      this.accountingMatterBindingSource.AllowNew = false;
      this.accountingMatterBindingSource.DataSource = typeof(LANBEREX.SmartClient.Accounting.BusinessEntities.FormattedAccountingMatter);
      // 
      // labelControl5
      // 
      this.labelControl5.Location = new System.Drawing.Point(21, 53);
      this.labelControl5.Name = "labelControl5";
      this.labelControl5.Size = new System.Drawing.Size(49, 16);
      this.labelControl5.TabIndex = 0;
      this.labelControl5.Text = "Amount:";
      // 
      // tableLayoutPanel1
      // 
      this.tableLayoutPanel1.ColumnCount = 1;
      this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
      this.tableLayoutPanel1.Controls.Add(this.trustLedgerGroup, 0, 0);
      this.tableLayoutPanel1.Controls.Add(this.protectGroupControl, 0, 1);
      this.tableLayoutPanel1.Controls.Add(this.panelControl1, 0, 2);
      this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
      this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 183);
      this.tableLayoutPanel1.Name = "tableLayoutPanel1";
      this.tableLayoutPanel1.RowCount = 3;
      this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
      this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
      this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
      this.tableLayoutPanel1.Size = new System.Drawing.Size(1011, 673);
      this.tableLayoutPanel1.TabIndex = 4;
      // 
      // trustLedgerGroup
      // 
      this.trustLedgerGroup.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.trustLedgerGroup.AppearanceCaption.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
      this.trustLedgerGroup.AppearanceCaption.Options.UseFont = true;
      this.trustLedgerGroup.Controls.Add(this.requestAmountInfoLabel);
      this.trustLedgerGroup.Controls.Add(this.trustDepositAmountTextEdit);
      this.trustLedgerGroup.Controls.Add(this.printRequestButton);
      this.trustLedgerGroup.Controls.Add(this.labelControl6);
      this.trustLedgerGroup.Location = new System.Drawing.Point(3, 3);
      this.trustLedgerGroup.Name = "trustLedgerGroup";
      this.trustLedgerGroup.Size = new System.Drawing.Size(1005, 84);
      this.trustLedgerGroup.TabIndex = 24;
      this.trustLedgerGroup.Text = "Request Trust Deposit";
      this.trustLedgerGroup.Visible = false;
      // 
      // requestAmountInfoLabel
      // 
      this.requestAmountInfoLabel.Location = new System.Drawing.Point(21, 31);
      this.requestAmountInfoLabel.Name = "requestAmountInfoLabel";
      this.requestAmountInfoLabel.Size = new System.Drawing.Size(649, 16);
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
      this.trustDepositAmountTextEdit.Size = new System.Drawing.Size(156, 22);
      this.trustDepositAmountTextEdit.TabIndex = 1;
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
      // labelControl6
      // 
      this.labelControl6.Location = new System.Drawing.Point(21, 55);
      this.labelControl6.Name = "labelControl6";
      this.labelControl6.Size = new System.Drawing.Size(49, 16);
      this.labelControl6.TabIndex = 0;
      this.labelControl6.Text = "Amount:";
      // 
      // colCredit
      // 
      this.colCredit.Caption = "Credit";
      this.colCredit.DisplayFormat.FormatString = "c2";
      this.colCredit.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
      this.colCredit.FieldName = "Credit";
      this.colCredit.Name = "colCredit";
      this.colCredit.OptionsColumn.ReadOnly = true;
      this.colCredit.Visible = true;
      this.colCredit.VisibleIndex = 9;
      this.colCredit.Width = 69;
      // 
      // colDebit
      // 
      this.colDebit.Caption = "Debit";
      this.colDebit.DisplayFormat.FormatString = "c2";
      this.colDebit.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
      this.colDebit.FieldName = "Debit";
      this.colDebit.Name = "colDebit";
      this.colDebit.OptionsColumn.ReadOnly = true;
      this.colDebit.Visible = true;
      this.colDebit.VisibleIndex = 8;
      this.colDebit.Width = 69;
      // 
      // colRunningTotal
      // 
      this.colRunningTotal.Caption = "Running Total";
      this.colRunningTotal.DisplayFormat.FormatString = "c2";
      this.colRunningTotal.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
      this.colRunningTotal.FieldName = "RunningTotal";
      this.colRunningTotal.Name = "colRunningTotal";
      this.colRunningTotal.OptionsColumn.ReadOnly = true;
      this.colRunningTotal.Visible = true;
      this.colRunningTotal.VisibleIndex = 10;
      this.colRunningTotal.Width = 69;
      // 
      // barButtonItem1
      // 
      this.barButtonItem1.Caption = "Unlink Invoice Allocation";
      this.barButtonItem1.Id = 22;
      this.barButtonItem1.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("barButtonItem1.ImageOptions.Image")));
      this.barButtonItem1.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("barButtonItem1.ImageOptions.LargeImage")));
      this.barButtonItem1.Name = "barButtonItem1";
      // 
      // ConsolidatedMatterLedgerView
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 16F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.tableLayoutPanel1);
      this.Controls.Add(this.ribbonControl1);
      this.Name = "ConsolidatedMatterLedgerView";
      this.Size = new System.Drawing.Size(1011, 856);
      ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.ribbonControl1)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
      this.panelControl1.ResumeLayout(false);
      this.panelControl1.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.balanceTextEdit.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.appliedCreditCheckEdit.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.historicalCheckEdit.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.reversalCheckEdit.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.currentClientBalanceTextEdit.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.unbilledDisbursementTextEdit.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.currentOfficeBalanceTextEdit.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.ledgerGridControl)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.ledgerEntriesBindingSource)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.ledgerGridView)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.attachmentItemHyperLinkEdit)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.filterComboBox.Properties)).EndInit();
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
      ((System.ComponentModel.ISupportInitialize)(this.accountingMatterBindingSource)).EndInit();
      this.tableLayoutPanel1.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.trustLedgerGroup)).EndInit();
      this.trustLedgerGroup.ResumeLayout(false);
      this.trustLedgerGroup.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.trustDepositAmountTextEdit.Properties)).EndInit();
      this.ResumeLayout(false);
      this.PerformLayout();

    }

    #endregion

    private DevExpress.XtraBars.Ribbon.RibbonControl ribbonControl1;
    private DevExpress.XtraBars.BarButtonItem addReceiptBarButtonItem;
    private DevExpress.XtraBars.BarButtonItem addPaymentBarButtonItem;
    private DevExpress.XtraBars.BarCheckItem officeJournalBarCheckItem;
    private DevExpress.XtraBars.BarButtonItem viewDocumentBarButtonItem;
    private DevExpress.XtraBars.BarButtonItem printBarButtonItem;
    private DevExpress.XtraBars.BarButtonItem addTrustReceiptBarButtonItem;
    private DevExpress.XtraBars.BarButtonItem addTrustPaymentBarButtonItem;
    private DevExpress.XtraBars.BarButtonItem officeTrustBarButtonItem;
    private DevExpress.XtraBars.BarCheckItem trustBarCheckItem;
    private DevExpress.XtraBars.BarButtonItem refreshBarButton;
    private DevExpress.XtraBars.BarButtonItem printDepositRequestBarButton;
    private DevExpress.XtraBars.BarButtonItem viewTransactionBarButtonItem;
    private DevExpress.XtraBars.BarButtonItem unlinkReceiptBarButtonItem;
    private DevExpress.XtraBars.BarButtonItem reverseBarButtonItem;
    private DevExpress.XtraBars.BarButtonItem creditNoteBarButtonItem;
    private DevExpress.XtraBars.BarButtonItem recordSupplierCreditBarButton;
    private DevExpress.XtraBars.Ribbon.RibbonPage officeRibbonPage;
    private DevExpress.XtraBars.Ribbon.RibbonPageGroup officeJournalRibbonPageGroup;
    private DevExpress.XtraBars.Ribbon.RibbonPage trustRibbonPage;
    private DevExpress.XtraBars.Ribbon.RibbonPageGroup trustLedgerRibbonPageGroup;
    private DevExpress.XtraBars.Ribbon.RibbonPageGroup trustDepositRibbonPageGroup;
    private DevExpress.XtraEditors.PanelControl panelControl1;
    private DevExpress.XtraEditors.LabelControl labelControl2;
    private DevExpress.XtraEditors.CheckedComboBoxEdit filterComboBox;
    private DevExpress.XtraEditors.CheckEdit reversalCheckEdit;
    private DevExpress.XtraEditors.CheckEdit dateCriteriaCheckBox;
    private DevExpress.XtraEditors.SimpleButton searchButton;
    private System.Windows.Forms.Panel dateCriteriaPanel;
    private DevExpress.XtraEditors.DateEdit entryDatePicker2;
    private DevExpress.XtraEditors.DateEdit entryDatePicker1;
    private System.Windows.Forms.Label label1;
    private DevExpress.XtraGrid.GridControl ledgerGridControl;
    private DevExpress.XtraGrid.Views.Grid.GridView ledgerGridView;
    private System.Windows.Forms.BindingSource ledgerEntriesBindingSource;
    private DevExpress.XtraGrid.Columns.GridColumn colOfficeCredit;
    private DevExpress.XtraGrid.Columns.GridColumn colOfficeDebit;
    private DevExpress.XtraGrid.Columns.GridColumn colClientCredit;
    private DevExpress.XtraGrid.Columns.GridColumn colClientDebit;
    private DevExpress.XtraGrid.Columns.GridColumn colLedgerEntryID;
    private DevExpress.XtraGrid.Columns.GridColumn colTransactionID;
    private DevExpress.XtraGrid.Columns.GridColumn colEntryDate;
    private DevExpress.XtraGrid.Columns.GridColumn colDescription;
    private DevExpress.XtraGrid.Columns.GridColumn colCreatedOn;
    private DevExpress.XtraGrid.Columns.GridColumn colCreatedBy;
    private DevExpress.XtraGrid.Columns.GridColumn colLastUpdatedOn;
    private DevExpress.XtraGrid.Columns.GridColumn colLastUpdatedBy;
    private DevExpress.XtraGrid.Columns.GridColumn colLedgerID;
    private DevExpress.XtraGrid.Columns.GridColumn colStorageID;
    private DevExpress.XtraEditors.TextEdit currentClientBalanceTextEdit;
    private DevExpress.XtraEditors.TextEdit currentOfficeBalanceTextEdit;
    private DevExpress.XtraEditors.LabelControl lblCurrentClientBalance;
    private DevExpress.XtraEditors.LabelControl lblCurrentOfficeBalance;
    private DevExpress.XtraEditors.TextEdit unbilledDisbursementTextEdit;
    private DevExpress.XtraEditors.LabelControl labelControl4;
    private DevExpress.XtraBars.Ribbon.RibbonPage contextRibbonPage;
    private DevExpress.XtraBars.Ribbon.RibbonPageGroup matterLedgerRibbonPageGroup;
    private DevExpress.XtraGrid.Columns.GridColumn colOtherEntityDescription;
    private DevExpress.XtraGrid.Columns.GridColumn colPaymentDescription;
    private DevExpress.XtraGrid.Columns.GridColumn colTransactionReference;
    private DevExpress.XtraBars.BarButtonItem protectBarButtonItem;
    private DevExpress.XtraEditors.GroupControl protectGroupControl;
    private DevExpress.XtraEditors.LabelControl protectAmountInfoLabel;
    private DevExpress.XtraEditors.SimpleButton saveProtectedButton;
    private DevExpress.XtraEditors.TextEdit protectAmountTextEdit;
    private DevExpress.XtraEditors.LabelControl labelControl5;
    private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
    private System.Windows.Forms.BindingSource accountingMatterBindingSource;
    private DevExpress.XtraBars.BarButtonItem requestDepositBarButton;
    private DevExpress.XtraEditors.GroupControl trustLedgerGroup;
    private DevExpress.XtraEditors.LabelControl requestAmountInfoLabel;
    private DevExpress.XtraEditors.TextEdit trustDepositAmountTextEdit;
    private DevExpress.XtraEditors.SimpleButton printRequestButton;
    private DevExpress.XtraEditors.LabelControl labelControl6;
    private DevExpress.XtraGrid.Columns.GridColumn colTransactionType;
    private DevExpress.XtraEditors.CheckEdit appliedCreditCheckEdit;
    private DevExpress.XtraEditors.CheckEdit historicalCheckEdit;
    private DevExpress.XtraGrid.Columns.GridColumn colCredit;
    private DevExpress.XtraGrid.Columns.GridColumn colDebit;
    private DevExpress.XtraGrid.Columns.GridColumn colRunningTotal;
    private DevExpress.XtraEditors.TextEdit balanceTextEdit;
    private DevExpress.XtraEditors.LabelControl lblBalance;
    private DevExpress.XtraGrid.Columns.GridColumn colOfficeRunningBalance;
    private DevExpress.XtraGrid.Columns.GridColumn colClientRunningBalance;
    private DevExpress.XtraGrid.Columns.GridColumn colTax;
    private DevExpress.XtraBars.BarButtonItem calculateInterestButtonItem;
    private DevExpress.XtraBars.BarButtonItem unlinkDisbursementBarButtonItem;
    private DevExpress.XtraBars.BarButtonItem barButtonItem1;
    private LANBEREX.SmartClient.Accounting.Views.RepositoryItemAttachmentLink attachmentItemHyperLinkEdit;
  }
}

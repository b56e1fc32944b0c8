// --------------------------------------------------------------------------
// File Summary : Designer Class for RibbonContribution class
// --------------------------------------------------------------------------
namespace LANBEREX.SmartClient.Accounting
{
    using System.ComponentModel;
    using SelbeRa.Accounting.Resources;

    partial class RibbonContributions
    {
        #region Components

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;

        public DevExpress.XtraBars.Ribbon.RibbonControl accountingRibbonControl;
        public DevExpress.XtraBars.Ribbon.RibbonPage officeRibbonPage;
        public DevExpress.XtraBars.Ribbon.RibbonPage trustRibbonPage;
        public DevExpress.XtraBars.BarButtonItem recordOfficeReceiptBarButtonItem;
        public DevExpress.XtraBars.BarButtonItem recordOfficePaymentBarButtonItem;
        public DevExpress.XtraBars.BarButtonItem recordPurchaseBarButtonItem;
        public DevExpress.XtraBars.BarButtonItem payPurchaseBarButtonItem;
        public DevExpress.XtraBars.BarButtonItem officeMatterMatterTransferBarButtonItem;
        public DevExpress.XtraBars.Ribbon.RibbonPageGroup officeJournalingPageGroup;
        public DevExpress.XtraBars.BarButtonItem recordTrustReceiptBarButtonItem;
        public DevExpress.XtraBars.BarButtonItem recordTrustPaymentBarButtonItem;
        public DevExpress.XtraBars.BarButtonItem prepareOfficeDepositsBarButtonItem;
        public DevExpress.XtraBars.BarButtonItem trustOfficeTransferBarButtonItem;
        public DevExpress.XtraBars.BarButtonItem trustMatterMatterTransferBarButtonItem;
        public DevExpress.XtraBars.BarButtonItem prepareTrustDepositsBarButtonItem;
        public DevExpress.XtraBars.Ribbon.RibbonPageGroup officeBankingRibbonPageGroup;
        public DevExpress.XtraBars.Ribbon.RibbonPageGroup trustBankingRibbonPageGroup;
        public DevExpress.XtraBars.BarButtonItem trustBankReconciliationBarButtonItem;
        public DevExpress.XtraBars.BarButtonItem manageSuppliersBarButtonItem;
        public DevExpress.XtraBars.Ribbon.RibbonPageGroup suppliersRibbonPageGroup;
        public DevExpress.XtraBars.BarButtonItem issueInvoicesBarButtonItem;
        public DevExpress.XtraBars.Ribbon.RibbonPage billingPaymentRibbonPage;
        public DevExpress.XtraBars.Ribbon.RibbonPageGroup billingRibbonPageGroup;
        public DevExpress.XtraBars.BarButtonItem workItemEntryBarButtonItem;
        public DevExpress.XtraBars.Ribbon.RibbonPageGroup commonRibbonPageGroup;
        public DevExpress.XtraBars.BarButtonItem createSupplierBarButtonItem;
        public DevExpress.XtraBars.BarEditItem recentSuppliersBarEditItem;
        public DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit recentSuppliersLookUpEdit;
        public System.Windows.Forms.BindingSource suppliersBindingSource;
        public DevExpress.XtraBars.BarButtonItem manageInvoicesBarButtonItem;
        public DevExpress.XtraBars.BarButtonItem statutoryDepositsBarButtonItem;
        public DevExpress.XtraBars.BarButtonItem manageDisbursementsBarButton;
        public DevExpress.XtraBars.Ribbon.RibbonPageGroup purchasesRibbonPageGroup;
        public DevExpress.XtraBars.Ribbon.RibbonPageGroup trustJournalingPageGroup;
        public DevExpress.XtraBars.Ribbon.RibbonPage managementRibbonPage;
        public DevExpress.XtraBars.BarButtonItem manageJournalsBarButtonItem;
        public DevExpress.XtraBars.Ribbon.RibbonPageGroup managementJournalsRibbonPageGroup;
        public DevExpress.XtraBars.BarButtonItem viewTrustJournalBarButtonItem;
        public DevExpress.XtraBars.BarButtonItem viewOfficeJournalBarButtonItem;
        public DevExpress.XtraBars.BarButtonItem officeBankReconciliationBarButtonItem;
        public DevExpress.XtraBars.BarButtonItem prepareOfficeChequesBarButton;
        public DevExpress.XtraBars.BarButtonItem prepareTrustChequesBarButton;
        public DevExpress.XtraBars.Ribbon.RibbonPageGroup chequeRequisitionRibbonPageGroup;
        public DevExpress.XtraBars.BarButtonItem requestChequeBarButton;
        public DevExpress.XtraBars.BarButtonItem requisitionListBarButton;
        public DevExpress.XtraBars.BarButtonItem clientReportsBarButton;
        public DevExpress.XtraBars.BarButtonItem openingBalanceButton;
        public DevExpress.XtraBars.BarButtonItem dashboardBarButton;
        public DevExpress.XtraBars.Ribbon.RibbonPage lawyersRibbonPage;
        public DevExpress.XtraBars.Ribbon.RibbonPageGroup lawyerBillingRibbonPageGroup;
        public DevExpress.XtraBars.BarButtonItem accountingEventsBarButton;
        public DevExpress.XtraBars.BarButtonItem applyInterestBarButton;
        public DevExpress.XtraBars.BarButtonItem supplierCreditNoteBarButtonItem;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup workflowPageGroup;
        public DevExpress.XtraBars.BarButtonItem testExceptionBarButton;
        protected internal DevExpress.XtraBars.BarButtonItem importOfficeBankTxsBarButtonItem;
        protected internal DevExpress.XtraBars.BarButtonItem importTrustBankTxsBarButtonItem;
        public DevExpress.XtraBars.BarButtonItem newLodgementbarButton;
        public DevExpress.XtraBars.BarButtonItem manageLodgementBarButton;
        public DevExpress.XtraBars.Ribbon.RibbonPageGroup lodgementPageGroup;
        public DevExpress.XtraBars.BarButtonItem approvalBarButtonItem;
        public DevExpress.XtraBars.BarButtonItem approvalSetupBarButtonItem;
        public DevExpress.XtraBars.Ribbon.RibbonPageGroup approvalRibbonPageGroup;

        #endregion Components

        #region Constructor

        public RibbonContributions()
        {
            this.InitializeComponent();

            // update title
            trustRibbonPage.Text = UIResources.TrustAccount;

            // record trust payment
            this.recordTrustPaymentBarButtonItem.Caption = UIResources.RecordTrustPayment;

            // record trust receipt
            this.recordTrustReceiptBarButtonItem.Caption = UIResources.RecordTrustReceipt;

            // trust office transfer
            this.trustOfficeTransferBarButtonItem.Caption = UIResources.TrustOfficeTransfer;

            // view trust journal
            this.viewTrustJournalBarButtonItem.Caption = UIResources.ViewTrustJournal;

            // trust bank reconciliation
            this.trustBankReconciliationBarButtonItem.Caption = UIResources.TrustBankReconciliation;
        }

        #endregion Constructor

        #region Component Designer generated code

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LANBEREX.SmartClient.Accounting.RibbonContributions));
            DevExpress.Utils.SuperToolTip superToolTip1 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem1 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem1 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip2 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem2 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem2 = new DevExpress.Utils.ToolTipItem();
            this.accountingRibbonControl = new DevExpress.XtraBars.Ribbon.RibbonControl();
            this.recordOfficeReceiptBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.recordOfficePaymentBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.recordPurchaseBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.payPurchaseBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.officeMatterMatterTransferBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.recordTrustReceiptBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.recordTrustPaymentBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.prepareOfficeDepositsBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.trustOfficeTransferBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.trustMatterMatterTransferBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.prepareTrustDepositsBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.trustBankReconciliationBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.manageSuppliersBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.issueInvoicesBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.workItemEntryBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.createSupplierBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.recentSuppliersBarEditItem = new DevExpress.XtraBars.BarEditItem();
            this.recentSuppliersLookUpEdit = new DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit();
            this.suppliersBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.manageInvoicesBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.statutoryDepositsBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.manageDisbursementsBarButton = new DevExpress.XtraBars.BarButtonItem();
            this.manageJournalsBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.viewTrustJournalBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.viewOfficeJournalBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.officeBankReconciliationBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.prepareOfficeChequesBarButton = new DevExpress.XtraBars.BarButtonItem();
            this.prepareTrustChequesBarButton = new DevExpress.XtraBars.BarButtonItem();
            this.requestChequeBarButton = new DevExpress.XtraBars.BarButtonItem();
            this.requisitionListBarButton = new DevExpress.XtraBars.BarButtonItem();
            this.clientReportsBarButton = new DevExpress.XtraBars.BarButtonItem();
            this.openingBalanceButton = new DevExpress.XtraBars.BarButtonItem();
            this.dashboardBarButton = new DevExpress.XtraBars.BarButtonItem();
            this.accountingEventsBarButton = new DevExpress.XtraBars.BarButtonItem();
            this.applyInterestBarButton = new DevExpress.XtraBars.BarButtonItem();
            this.supplierCreditNoteBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.testExceptionBarButton = new DevExpress.XtraBars.BarButtonItem();
            this.importOfficeBankTxsBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.importTrustBankTxsBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.newLodgementbarButton = new DevExpress.XtraBars.BarButtonItem();
            this.manageLodgementBarButton = new DevExpress.XtraBars.BarButtonItem();
            this.approvalBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.lawyersRibbonPage = new DevExpress.XtraBars.Ribbon.RibbonPage();
            this.lawyerBillingRibbonPageGroup = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.billingPaymentRibbonPage = new DevExpress.XtraBars.Ribbon.RibbonPage();
            this.billingRibbonPageGroup = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.workflowPageGroup = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.chequeRequisitionRibbonPageGroup = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.lodgementPageGroup = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.officeRibbonPage = new DevExpress.XtraBars.Ribbon.RibbonPage();
            this.purchasesRibbonPageGroup = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.suppliersRibbonPageGroup = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.officeJournalingPageGroup = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.officeBankingRibbonPageGroup = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.trustRibbonPage = new DevExpress.XtraBars.Ribbon.RibbonPage();
            this.trustJournalingPageGroup = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.trustBankingRibbonPageGroup = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.managementRibbonPage = new DevExpress.XtraBars.Ribbon.RibbonPage();
            this.managementJournalsRibbonPageGroup = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.approvalRibbonPageGroup = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.approvalSetupBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.accountingRibbonControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.recentSuppliersLookUpEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.suppliersBindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // accountingRibbonControl
            // 
            this.accountingRibbonControl.ApplicationButtonText = null;
            // 
            // accountingRibbonControl.ExpandCollapseItem
            // 
            this.accountingRibbonControl.ExpandCollapseItem.Id = 0;
            this.accountingRibbonControl.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.accountingRibbonControl.ExpandCollapseItem,
            this.accountingRibbonControl.SearchEditItem,
            this.recordOfficeReceiptBarButtonItem,
            this.recordOfficePaymentBarButtonItem,
            this.recordPurchaseBarButtonItem,
            this.payPurchaseBarButtonItem,
            this.officeMatterMatterTransferBarButtonItem,
            this.recordTrustReceiptBarButtonItem,
            this.recordTrustPaymentBarButtonItem,
            this.prepareOfficeDepositsBarButtonItem,
            this.trustOfficeTransferBarButtonItem,
            this.trustMatterMatterTransferBarButtonItem,
            this.prepareTrustDepositsBarButtonItem,
            this.trustBankReconciliationBarButtonItem,
            this.manageSuppliersBarButtonItem,
            this.issueInvoicesBarButtonItem,
            this.workItemEntryBarButtonItem,
            this.createSupplierBarButtonItem,
            this.recentSuppliersBarEditItem,
            this.manageInvoicesBarButtonItem,
            this.statutoryDepositsBarButtonItem,
            this.manageDisbursementsBarButton,
            this.manageJournalsBarButtonItem,
            this.viewTrustJournalBarButtonItem,
            this.viewOfficeJournalBarButtonItem,
            this.officeBankReconciliationBarButtonItem,
            this.prepareOfficeChequesBarButton,
            this.prepareTrustChequesBarButton,
            this.requestChequeBarButton,
            this.requisitionListBarButton,
            this.clientReportsBarButton,
            this.openingBalanceButton,
            this.dashboardBarButton,
            this.accountingEventsBarButton,
            this.applyInterestBarButton,
            this.supplierCreditNoteBarButtonItem,
            this.testExceptionBarButton,
            this.importOfficeBankTxsBarButtonItem,
            this.importTrustBankTxsBarButtonItem,
            this.newLodgementbarButton,
            this.manageLodgementBarButton,
            this.approvalBarButtonItem,
            this.approvalSetupBarButtonItem});
            this.accountingRibbonControl.Location = new System.Drawing.Point(0, 0);
            this.accountingRibbonControl.MaxItemId = 52;
            this.accountingRibbonControl.Name = "accountingRibbonControl";
            this.accountingRibbonControl.Pages.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPage[] {
            this.lawyersRibbonPage,
            this.billingPaymentRibbonPage,
            this.officeRibbonPage,
            this.trustRibbonPage,
            this.managementRibbonPage});
            this.accountingRibbonControl.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.recentSuppliersLookUpEdit});
            this.accountingRibbonControl.Size = new System.Drawing.Size(1032, 126);
            this.accountingRibbonControl.ToolbarLocation = DevExpress.XtraBars.Ribbon.RibbonQuickAccessToolbarLocation.Below;
            // 
            // recordOfficeReceiptBarButtonItem
            // 
            this.recordOfficeReceiptBarButtonItem.Caption = "Record Office Receipt";
            this.recordOfficeReceiptBarButtonItem.Id = 0;
            this.recordOfficeReceiptBarButtonItem.ImageOptions.Image = global::LANBEREX.SmartClient.Accounting.IconResources.OfficeReceipt_32;
            this.recordOfficeReceiptBarButtonItem.Name = "recordOfficeReceiptBarButtonItem";
            this.recordOfficeReceiptBarButtonItem.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
            // 
            // recordOfficePaymentBarButtonItem
            // 
            this.recordOfficePaymentBarButtonItem.Caption = "Record Office Payment";
            this.recordOfficePaymentBarButtonItem.Id = 1;
            this.recordOfficePaymentBarButtonItem.ImageOptions.Image = global::LANBEREX.SmartClient.Accounting.IconResources.OfficePayment_32;
            this.recordOfficePaymentBarButtonItem.Name = "recordOfficePaymentBarButtonItem";
            this.recordOfficePaymentBarButtonItem.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
            // 
            // recordPurchaseBarButtonItem
            //
            this.recordPurchaseBarButtonItem.Caption = "Record Purchase";
            this.recordPurchaseBarButtonItem.Id = 2;
            this.recordPurchaseBarButtonItem.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("recordPurchaseBarButtonItem.ImageOptions.Image")));
            this.recordPurchaseBarButtonItem.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("recordPurchaseBarButtonItem.ImageOptions.LargeImage")));
            this.recordPurchaseBarButtonItem.Name = "recordPurchaseBarButtonItem";
            this.recordPurchaseBarButtonItem.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
            // 
            // payPurchaseBarButtonItem
            // 
            this.payPurchaseBarButtonItem.Caption = "Pay\r\nPurchase";
            this.payPurchaseBarButtonItem.Id = 3;
            this.payPurchaseBarButtonItem.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("payPurchaseBarButtonItem.ImageOptions.Image")));
            this.payPurchaseBarButtonItem.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("payPurchaseBarButtonItem.ImageOptions.LargeImage")));
            this.payPurchaseBarButtonItem.Name = "payPurchaseBarButtonItem";
            this.payPurchaseBarButtonItem.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
            // 
            // officeMatterMatterTransferBarButtonItem
            // 
            this.officeMatterMatterTransferBarButtonItem.Caption = "Matter-Matter Transfer";
            this.officeMatterMatterTransferBarButtonItem.Id = 5;
            this.officeMatterMatterTransferBarButtonItem.ImageOptions.LargeImage = global::LANBEREX.SmartClient.Accounting.IconResources.MatterMatterTransfer_32;
            this.officeMatterMatterTransferBarButtonItem.Name = "officeMatterMatterTransferBarButtonItem";
            // 
            // recordTrustReceiptBarButtonItem
            // 
            this.recordTrustReceiptBarButtonItem.Caption = "Record Trust Receipt";
            this.recordTrustReceiptBarButtonItem.Id = 6;
            this.recordTrustReceiptBarButtonItem.ImageOptions.LargeImage = global::LANBEREX.SmartClient.Accounting.IconResources.TrustReceipt_32;
            this.recordTrustReceiptBarButtonItem.Name = "recordTrustReceiptBarButtonItem";
            // 
            // recordTrustPaymentBarButtonItem
            // 
            this.recordTrustPaymentBarButtonItem.Caption = "Record Trust Payment";
            this.recordTrustPaymentBarButtonItem.Id = 7;
            this.recordTrustPaymentBarButtonItem.ImageOptions.LargeImage = global::LANBEREX.SmartClient.Accounting.IconResources.TrustPayment_32;
            this.recordTrustPaymentBarButtonItem.Name = "recordTrustPaymentBarButtonItem";
            // 
            // prepareOfficeDepositsBarButtonItem
            // 
            this.prepareOfficeDepositsBarButtonItem.Caption = "Prepare Deposits";
            this.prepareOfficeDepositsBarButtonItem.Id = 10;
            this.prepareOfficeDepositsBarButtonItem.ImageOptions.LargeImage = global::LANBEREX.SmartClient.Accounting.IconResources.PrepareDeposit_32;
            this.prepareOfficeDepositsBarButtonItem.Name = "prepareOfficeDepositsBarButtonItem";
            // 
            // trustOfficeTransferBarButtonItem
            // 
            this.trustOfficeTransferBarButtonItem.Caption = "Trust-Office Transfer";
            this.trustOfficeTransferBarButtonItem.Id = 11;
            this.trustOfficeTransferBarButtonItem.ImageOptions.LargeImage = global::LANBEREX.SmartClient.Accounting.IconResources.TrustOfficeTransfer_32;
            this.trustOfficeTransferBarButtonItem.Name = "trustOfficeTransferBarButtonItem";
            toolTipTitleItem1.Text = "Trust-Office Transfer";
            toolTipItem1.LeftIndent = 6;
            toolTipItem1.Text = "Record Trust to Office and Office to Trust transfer";
            superToolTip1.Items.Add(toolTipTitleItem1);
            superToolTip1.Items.Add(toolTipItem1);
            this.trustOfficeTransferBarButtonItem.SuperTip = superToolTip1;
            // 
            // trustMatterMatterTransferBarButtonItem
            // 
            this.trustMatterMatterTransferBarButtonItem.Caption = "Matter-Matter Transfer";
            this.trustMatterMatterTransferBarButtonItem.Id = 12;
            this.trustMatterMatterTransferBarButtonItem.ImageOptions.LargeImage = global::LANBEREX.SmartClient.Accounting.IconResources.MatterMatterTransfer_32;
            this.trustMatterMatterTransferBarButtonItem.Name = "trustMatterMatterTransferBarButtonItem";
            // 
            // prepareTrustDepositsBarButtonItem
            // 
            this.prepareTrustDepositsBarButtonItem.Caption = "Prepare Deposits";
            this.prepareTrustDepositsBarButtonItem.Id = 15;
            this.prepareTrustDepositsBarButtonItem.ImageOptions.LargeImage = global::LANBEREX.SmartClient.Accounting.IconResources.PrepareDeposit_32;
            this.prepareTrustDepositsBarButtonItem.Name = "prepareTrustDepositsBarButtonItem";
            // 
            // trustBankReconciliationBarButtonItem
            // 
            this.trustBankReconciliationBarButtonItem.Caption = "Trust Bank Reconciliation";
            this.trustBankReconciliationBarButtonItem.Id = 16;
            this.trustBankReconciliationBarButtonItem.ImageOptions.LargeImage = global::LANBEREX.SmartClient.Accounting.IconResources.BankReconciliation_32;
            this.trustBankReconciliationBarButtonItem.Name = "trustBankReconciliationBarButtonItem";
            // 
            // manageSuppliersBarButtonItem
            // 
            this.manageSuppliersBarButtonItem.Caption = "Manage Suppliers";
            this.manageSuppliersBarButtonItem.Id = 19;
            this.manageSuppliersBarButtonItem.ImageOptions.LargeImage = global::LANBEREX.SmartClient.Accounting.IconResources.Suppliers_32;
            this.manageSuppliersBarButtonItem.Name = "manageSuppliersBarButtonItem";
            // 
            // issueInvoicesBarButtonItem
            // 
            this.issueInvoicesBarButtonItem.Caption = "Issue Invoices";
            this.issueInvoicesBarButtonItem.Id = 20;
            this.issueInvoicesBarButtonItem.ImageOptions.LargeImage = global::LANBEREX.SmartClient.Accounting.IconResources.Invoice_32;
            this.issueInvoicesBarButtonItem.Name = "issueInvoicesBarButtonItem";
            // 
            // workItemEntryBarButtonItem
            // 
            this.workItemEntryBarButtonItem.Caption = "Timesheet";
            this.workItemEntryBarButtonItem.Id = 22;
            this.workItemEntryBarButtonItem.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("workItemEntryBarButtonItem.ImageOptions.LargeImage")));
            this.workItemEntryBarButtonItem.Name = "workItemEntryBarButtonItem";
            // 
            // createSupplierBarButtonItem
            // 
            this.createSupplierBarButtonItem.Caption = "Create Supplier";
            this.createSupplierBarButtonItem.Id = 23;
            this.createSupplierBarButtonItem.ImageOptions.Image = global::LANBEREX.SmartClient.Accounting.IconResources.Supplier_New_16;
            this.createSupplierBarButtonItem.Name = "createSupplierBarButtonItem";
            // 
            // recentSuppliersBarEditItem
            // 
            this.recentSuppliersBarEditItem.Edit = this.recentSuppliersLookUpEdit;
            this.recentSuppliersBarEditItem.EditWidth = 100;
            this.recentSuppliersBarEditItem.Id = 24;
            this.recentSuppliersBarEditItem.Name = "recentSuppliersBarEditItem";
            // 
            // recentSuppliersLookUpEdit
            // 
            this.recentSuppliersLookUpEdit.AutoHeight = false;
            this.recentSuppliersLookUpEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.recentSuppliersLookUpEdit.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("FullName", "Recently Used Suppliers", 49, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near, DevExpress.Data.ColumnSortOrder.None, DevExpress.Utils.DefaultBoolean.Default)}); this.recentSuppliersLookUpEdit.DataSource = this.suppliersBindingSource;
            this.recentSuppliersLookUpEdit.DisplayMember = "FullName";
            this.recentSuppliersLookUpEdit.Name = "recentSuppliersLookUpEdit";
            this.recentSuppliersLookUpEdit.NullText = "Recently Used";
            this.recentSuppliersLookUpEdit.ValueMember = "SupplierID";
            this.recentSuppliersLookUpEdit.EditValueChanging += new DevExpress.XtraEditors.Controls.ChangingEventHandler(this.recentSuppliersLookUpEdit_EditValueChanging);
            // 
            // suppliersBindingSource
            // 
            this.suppliersBindingSource.DataSource = typeof(LANBEREX.SmartClient.Accounting.BusinessEntities.FormattedSupplier);
            // 
            // manageInvoicesBarButtonItem
            // 
            this.manageInvoicesBarButtonItem.Caption = "Manage Invoices";
            this.manageInvoicesBarButtonItem.Id = 25;
            this.manageInvoicesBarButtonItem.ImageOptions.Image = global::LANBEREX.SmartClient.Accounting.IconResources.Accounting_Options_32;
            this.manageInvoicesBarButtonItem.Name = "manageInvoicesBarButtonItem";
            this.manageInvoicesBarButtonItem.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
            // 
            // statutoryDepositsBarButtonItem
            // 
            this.statutoryDepositsBarButtonItem.Caption = "Statutory Transfer";
            this.statutoryDepositsBarButtonItem.Id = 26;
            this.statutoryDepositsBarButtonItem.ImageOptions.Image = global::LANBEREX.SmartClient.Accounting.IconResources.TrustStatDeposit_32;
            this.statutoryDepositsBarButtonItem.Name = "statutoryDepositsBarButtonItem";
            this.statutoryDepositsBarButtonItem.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
            // 
            // manageDisbursementsBarButton
            // 
            this.manageDisbursementsBarButton.Caption = "Manage Purchases";
            this.manageDisbursementsBarButton.Id = 27;
            this.manageDisbursementsBarButton.ImageOptions.Image = global::LANBEREX.SmartClient.Accounting.IconResources.AnticipatedDisbursement_32;
            this.manageDisbursementsBarButton.Name = "manageDisbursementsBarButton";
            this.manageDisbursementsBarButton.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
            // 
            // manageJournalsBarButtonItem
            // 
            this.manageJournalsBarButtonItem.Caption = "Manage Journals";
            this.manageJournalsBarButtonItem.Id = 28;
            this.manageJournalsBarButtonItem.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("manageJournalsBarButtonItem.ImageOptions.Image")));
            this.manageJournalsBarButtonItem.Name = "manageJournalsBarButtonItem";
            this.manageJournalsBarButtonItem.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
            // 
            // viewTrustJournalBarButtonItem
            // 
            this.viewTrustJournalBarButtonItem.Caption = "View Trust Journal";
            this.viewTrustJournalBarButtonItem.Id = 29;
            this.viewTrustJournalBarButtonItem.ImageOptions.Image = global::LANBEREX.SmartClient.Accounting.IconResources.TrustJournal_16;
            this.viewTrustJournalBarButtonItem.ImageOptions.LargeImage = global::LANBEREX.SmartClient.Accounting.IconResources.TrustJournal_32;
            this.viewTrustJournalBarButtonItem.Name = "viewTrustJournalBarButtonItem";
            this.viewTrustJournalBarButtonItem.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
            // 
            // viewOfficeJournalBarButtonItem
            // 
            this.viewOfficeJournalBarButtonItem.Caption = "View Office Journal";
            this.viewOfficeJournalBarButtonItem.Id = 30;
            this.viewOfficeJournalBarButtonItem.ImageOptions.Image = global::LANBEREX.SmartClient.Accounting.IconResources.OfficeJournal_16;
            this.viewOfficeJournalBarButtonItem.ImageOptions.LargeImage = global::LANBEREX.SmartClient.Accounting.IconResources.OfficeJournal_32;
            this.viewOfficeJournalBarButtonItem.Name = "viewOfficeJournalBarButtonItem";
            this.viewOfficeJournalBarButtonItem.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
            // 
            // officeBankReconciliationBarButtonItem
            // 
            this.officeBankReconciliationBarButtonItem.Caption = "Office Bank Reconciliation";
            this.officeBankReconciliationBarButtonItem.Id = 31;
            this.officeBankReconciliationBarButtonItem.ImageOptions.LargeImage = global::LANBEREX.SmartClient.Accounting.IconResources.BankReconciliation_32;
            this.officeBankReconciliationBarButtonItem.Name = "officeBankReconciliationBarButtonItem";
            this.officeBankReconciliationBarButtonItem.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
            // 
            // prepareOfficeChequesBarButton
            // 
            this.prepareOfficeChequesBarButton.Caption = "Prepare Payments";
            this.prepareOfficeChequesBarButton.Id = 32;
            this.prepareOfficeChequesBarButton.ImageOptions.Image = global::LANBEREX.SmartClient.Accounting.Properties.Resources.Cheque_Print_16;
            this.prepareOfficeChequesBarButton.ImageOptions.LargeImage = global::LANBEREX.SmartClient.Accounting.Properties.Resources.Cheque_Print_32;
            this.prepareOfficeChequesBarButton.Name = "prepareOfficeChequesBarButton";
            this.prepareOfficeChequesBarButton.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
            // 
            // prepareTrustChequesBarButton
            // 
            this.prepareTrustChequesBarButton.Caption = "Prepare Payments";
            this.prepareTrustChequesBarButton.Id = 33;
            this.prepareTrustChequesBarButton.ImageOptions.Image = global::LANBEREX.SmartClient.Accounting.Properties.Resources.Cheque_Print_16;
            this.prepareTrustChequesBarButton.ImageOptions.LargeImage = global::LANBEREX.SmartClient.Accounting.Properties.Resources.Cheque_Print_32;
            this.prepareTrustChequesBarButton.Name = "prepareTrustChequesBarButton";
            this.prepareTrustChequesBarButton.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
            // 
            // requestChequeBarButton
            // 
            this.requestChequeBarButton.Caption = "Request Payment";
            this.requestChequeBarButton.Id = 34;
            this.requestChequeBarButton.ImageOptions.Image = global::LANBEREX.SmartClient.Accounting.Properties.Resources.ChequeRequisition_New_16;
            this.requestChequeBarButton.ImageOptions.LargeImage = global::LANBEREX.SmartClient.Accounting.Properties.Resources.ChequeRequisition_New_32;
            this.requestChequeBarButton.Name = "requestChequeBarButton";
            this.requestChequeBarButton.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
            // 
            // requisitionListBarButton
            // 
            this.requisitionListBarButton.Caption = "Manage Requisitions";
            this.requisitionListBarButton.Id = 35;
            this.requisitionListBarButton.ImageOptions.Image = global::LANBEREX.SmartClient.Accounting.Properties.Resources.ChequeRequisition_Manage_16;
            this.requisitionListBarButton.ImageOptions.LargeImage = global::LANBEREX.SmartClient.Accounting.Properties.Resources.ChequeRequisition_Manage_32;
            this.requisitionListBarButton.Name = "requisitionListBarButton";
            this.requisitionListBarButton.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
            // 
            // clientReportsBarButton
            // 
            this.clientReportsBarButton.Caption = "Issue Statements";
            this.clientReportsBarButton.Id = 36;
            this.clientReportsBarButton.ImageOptions.Image = global::LANBEREX.SmartClient.Accounting.IconResources.Statement_32;
            this.clientReportsBarButton.Name = "clientReportsBarButton";
            this.clientReportsBarButton.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
            toolTipTitleItem2.Text = "Issue Statements";
            toolTipItem2.LeftIndent = 6;
            toolTipItem2.Text = "Generate statements, such as invoice summaries and trust ledger statements, for a" +
    " selection of clients.";
            superToolTip2.Items.Add(toolTipTitleItem2);
            superToolTip2.Items.Add(toolTipItem2);
            this.clientReportsBarButton.SuperTip = superToolTip2;
            // 
            // openingBalanceButton
            // 
            this.openingBalanceButton.Caption = "Set Opening Balances";
            this.openingBalanceButton.Id = 37;
            this.openingBalanceButton.ImageOptions.Image = global::LANBEREX.SmartClient.Accounting.IconResources.Transaction_New_32;
            this.openingBalanceButton.Name = "openingBalanceButton";
            this.openingBalanceButton.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
            // 
            // dashboardBarButton
            // 
            this.dashboardBarButton.Caption = "Dashboard";
            this.dashboardBarButton.Id = 38;
            this.dashboardBarButton.ImageOptions.Image = global::LANBEREX.SmartClient.Accounting.Properties.Resources.clipboard1;
            this.dashboardBarButton.Name = "dashboardBarButton";
            this.dashboardBarButton.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
            // 
            // accountingEventsBarButton
            // 
            this.accountingEventsBarButton.Caption = "Accounting Events";
            this.accountingEventsBarButton.Id = 39;
            this.accountingEventsBarButton.ImageOptions.Image = global::LANBEREX.SmartClient.Accounting.IconResources.Workflow_16;
            this.accountingEventsBarButton.ImageOptions.LargeImage = global::LANBEREX.SmartClient.Accounting.IconResources.Workflow_32;
            this.accountingEventsBarButton.Name = "accountingEventsBarButton";
            this.accountingEventsBarButton.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
            this.accountingEventsBarButton.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            // 
            // applyInterestBarButton
            // 
            this.applyInterestBarButton.Caption = "Apply Interest";
            this.applyInterestBarButton.Id = 41;
            this.applyInterestBarButton.ImageOptions.Image = global::LANBEREX.SmartClient.Accounting.IconResources.ApplyInterest_16;
            this.applyInterestBarButton.ImageOptions.LargeImage = global::LANBEREX.SmartClient.Accounting.IconResources.ApplyInterest_32;
            this.applyInterestBarButton.Name = "applyInterestBarButton";
            this.applyInterestBarButton.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
            // 
            // supplierCreditNoteBarButtonItem
            // 
            this.supplierCreditNoteBarButtonItem.Caption = "Record Credit Note";
            this.supplierCreditNoteBarButtonItem.Id = 43;
            this.supplierCreditNoteBarButtonItem.ImageOptions.Image = global::LANBEREX.SmartClient.Accounting.IconResources.Note_New_16;
            this.supplierCreditNoteBarButtonItem.ImageOptions.LargeImage = global::LANBEREX.SmartClient.Accounting.IconResources.Note_New_32;
            this.supplierCreditNoteBarButtonItem.Name = "supplierCreditNoteBarButtonItem";
            this.supplierCreditNoteBarButtonItem.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
            // 
            // testExceptionBarButton
            // 
            this.testExceptionBarButton.Caption = "Exception";
            this.testExceptionBarButton.Id = 45;
            this.testExceptionBarButton.ImageOptions.Image = global::LANBEREX.SmartClient.Accounting.IconResources.WorkItemEntry_Stop_32;
            this.testExceptionBarButton.Name = "testExceptionBarButton";
            this.testExceptionBarButton.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
            // 
            // importOfficeBankTxsBarButtonItem
            // 
            this.importOfficeBankTxsBarButtonItem.Caption = "Import Bank Transactions";
            this.importOfficeBankTxsBarButtonItem.Id = 46;
            this.importOfficeBankTxsBarButtonItem.ImageOptions.Image = global::LANBEREX.SmartClient.Accounting.IconResources.BankReconciliation_Draft_32;
            this.importOfficeBankTxsBarButtonItem.Name = "importOfficeBankTxsBarButtonItem";
            this.importOfficeBankTxsBarButtonItem.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
            // 
            // importTrustBankTxsBarButtonItem
            // 
            this.importTrustBankTxsBarButtonItem.Caption = "Import Bank Transactions";
            this.importTrustBankTxsBarButtonItem.Id = 47;
            this.importTrustBankTxsBarButtonItem.ImageOptions.LargeImage = global::LANBEREX.SmartClient.Accounting.IconResources.BankReconciliation_Draft_32;
            this.importTrustBankTxsBarButtonItem.Name = "importTrustBankTxsBarButtonItem";
            this.importTrustBankTxsBarButtonItem.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
            // 
            // newLodgementbarButton
            // 
            this.newLodgementbarButton.Caption = "Create Lodgement";
            this.newLodgementbarButton.Id = 48;
            this.newLodgementbarButton.ImageOptions.Image = global::LANBEREX.SmartClient.Accounting.Properties.Resources.LodgementAdd_16;
            this.newLodgementbarButton.ImageOptions.LargeImage = global::LANBEREX.SmartClient.Accounting.Properties.Resources.LodgementAdd_32;
            this.newLodgementbarButton.Name = "newLodgementbarButton";
            this.newLodgementbarButton.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
            // 
            // manageLodgementBarButton
            // 
            this.manageLodgementBarButton.Caption = "Manage Lodgements";
            this.manageLodgementBarButton.Id = 49;
            this.manageLodgementBarButton.ImageOptions.Image = global::LANBEREX.SmartClient.Accounting.Properties.Resources.Lodgement_16;
            this.manageLodgementBarButton.ImageOptions.LargeImage = global::LANBEREX.SmartClient.Accounting.Properties.Resources.Lodgement_32;
            this.manageLodgementBarButton.Name = "manageLodgementBarButton";
            this.manageLodgementBarButton.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
            // 
            // approvalBarButtonItem
            // 
            this.approvalBarButtonItem.Caption = "Approvals";
            this.approvalBarButtonItem.Id = 50;
            this.approvalBarButtonItem.ImageOptions.Image = global::LANBEREX.SmartClient.Accounting.PrintRibbonControllerResources.approvals_16;
            this.approvalBarButtonItem.ImageOptions.LargeImage = global::LANBEREX.SmartClient.Accounting.PrintRibbonControllerResources.approvals_32;
            this.approvalBarButtonItem.Name = "approvalBarButtonItem";
            // 
            // lawyersRibbonPage
            // 
            this.lawyersRibbonPage.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] {
            this.lawyerBillingRibbonPageGroup});
            this.lawyersRibbonPage.KeyTip = "H";
            this.lawyersRibbonPage.MergeOrder = 100;
            this.lawyersRibbonPage.Name = "lawyersRibbonPage";
            this.lawyersRibbonPage.Text = "Home";
            // 
            // lawyerBillingRibbonPageGroup
            // 
            this.lawyerBillingRibbonPageGroup.CaptionButtonVisible = DevExpress.Utils.DefaultBoolean.False;
            this.lawyerBillingRibbonPageGroup.ItemLinks.Add(this.workItemEntryBarButtonItem);
            this.lawyerBillingRibbonPageGroup.ItemLinks.Add(this.approvalBarButtonItem);
            this.lawyerBillingRibbonPageGroup.MergeOrder = 0;
            this.lawyerBillingRibbonPageGroup.Name = "lawyerBillingRibbonPageGroup";
            this.lawyerBillingRibbonPageGroup.Text = "Common";
            // 
            // billingPaymentRibbonPage
            // 
            this.billingPaymentRibbonPage.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] {
            this.billingRibbonPageGroup,
            this.workflowPageGroup,
            this.chequeRequisitionRibbonPageGroup,
            this.lodgementPageGroup});
            this.billingPaymentRibbonPage.KeyTip = "B";
            this.billingPaymentRibbonPage.MergeOrder = 200;
            this.billingPaymentRibbonPage.Name = "billingPaymentRibbonPage";
            this.billingPaymentRibbonPage.Text = "Billing & Payments";
            // 
            // billingRibbonPageGroup
            // 
            this.billingRibbonPageGroup.CaptionButtonVisible = DevExpress.Utils.DefaultBoolean.False;
            this.billingRibbonPageGroup.ItemLinks.Add(this.issueInvoicesBarButtonItem);
            this.billingRibbonPageGroup.ItemLinks.Add(this.manageInvoicesBarButtonItem);
            this.billingRibbonPageGroup.ItemLinks.Add(this.recordOfficeReceiptBarButtonItem);
            this.billingRibbonPageGroup.ItemLinks.Add(this.applyInterestBarButton);
            this.billingRibbonPageGroup.Name = "billingRibbonPageGroup";
            this.billingRibbonPageGroup.Text = "Billing";
            // 
            // workflowPageGroup
            // 
            this.workflowPageGroup.CaptionButtonVisible = DevExpress.Utils.DefaultBoolean.False;
            this.workflowPageGroup.ItemLinks.Add(this.clientReportsBarButton);
            this.workflowPageGroup.Name = "workflowPageGroup";
            this.workflowPageGroup.Text = "Statements";
            // 
            // chequeRequisitionRibbonPageGroup
            // 
            this.chequeRequisitionRibbonPageGroup.CaptionButtonVisible = DevExpress.Utils.DefaultBoolean.False;
            this.chequeRequisitionRibbonPageGroup.ItemLinks.Add(this.requestChequeBarButton);
            this.chequeRequisitionRibbonPageGroup.ItemLinks.Add(this.requisitionListBarButton);
            this.chequeRequisitionRibbonPageGroup.Name = "chequeRequisitionRibbonPageGroup";
            this.chequeRequisitionRibbonPageGroup.Text = "Payment Requisition";
            // 
            // lodgementPageGroup
            // 
            this.lodgementPageGroup.CaptionButtonVisible = DevExpress.Utils.DefaultBoolean.False;
            this.lodgementPageGroup.ItemLinks.Add(this.newLodgementbarButton);
            this.lodgementPageGroup.ItemLinks.Add(this.manageLodgementBarButton);
            this.lodgementPageGroup.Name = "lodgementPageGroup";
            this.lodgementPageGroup.Text = "Lodgement";
            // 
            // officeRibbonPage
            // 
            this.officeRibbonPage.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] {
            this.purchasesRibbonPageGroup,
            this.suppliersRibbonPageGroup,
            this.officeJournalingPageGroup,
            this.officeBankingRibbonPageGroup});
            this.officeRibbonPage.KeyTip = "O";
            this.officeRibbonPage.MergeOrder = 300;
            this.officeRibbonPage.Name = "officeRibbonPage";
            this.officeRibbonPage.Text = "Office";
            // 
            // purchasesRibbonPageGroup
            // 
            this.purchasesRibbonPageGroup.CaptionButtonVisible = DevExpress.Utils.DefaultBoolean.False;
            this.purchasesRibbonPageGroup.ItemLinks.Add(this.recordPurchaseBarButtonItem);
            this.purchasesRibbonPageGroup.ItemLinks.Add(this.supplierCreditNoteBarButtonItem);
            this.purchasesRibbonPageGroup.ItemLinks.Add(this.payPurchaseBarButtonItem);
            this.purchasesRibbonPageGroup.ItemLinks.Add(this.manageDisbursementsBarButton);
            this.purchasesRibbonPageGroup.Name = "purchasesRibbonPageGroup";
            this.purchasesRibbonPageGroup.Text = "Purchases";
            // 
            // suppliersRibbonPageGroup
            // 
            this.suppliersRibbonPageGroup.CaptionButtonVisible = DevExpress.Utils.DefaultBoolean.False;
            this.suppliersRibbonPageGroup.ItemLinks.Add(this.manageSuppliersBarButtonItem);
            this.suppliersRibbonPageGroup.ItemLinks.Add(this.createSupplierBarButtonItem);
            this.suppliersRibbonPageGroup.ItemLinks.Add(this.recentSuppliersBarEditItem);
            this.suppliersRibbonPageGroup.Name = "suppliersRibbonPageGroup";
            this.suppliersRibbonPageGroup.Text = "Suppliers";
            // 
            // officeJournalingPageGroup
            // 
            this.officeJournalingPageGroup.CaptionButtonVisible = DevExpress.Utils.DefaultBoolean.False;
            this.officeJournalingPageGroup.ItemLinks.Add(this.recordOfficeReceiptBarButtonItem);
            this.officeJournalingPageGroup.ItemLinks.Add(this.recordOfficePaymentBarButtonItem);
            this.officeJournalingPageGroup.ItemLinks.Add(this.trustOfficeTransferBarButtonItem);
            this.officeJournalingPageGroup.ItemLinks.Add(this.officeMatterMatterTransferBarButtonItem);
            this.officeJournalingPageGroup.ItemLinks.Add(this.viewOfficeJournalBarButtonItem);
            this.officeJournalingPageGroup.Name = "officeJournalingPageGroup";
            this.officeJournalingPageGroup.Text = "Journaling";
            // 
            // officeBankingRibbonPageGroup
            // 
            this.officeBankingRibbonPageGroup.CaptionButtonVisible = DevExpress.Utils.DefaultBoolean.False;
            this.officeBankingRibbonPageGroup.ItemLinks.Add(this.prepareOfficeDepositsBarButtonItem, true);
            this.officeBankingRibbonPageGroup.ItemLinks.Add(this.prepareOfficeChequesBarButton);
            this.officeBankingRibbonPageGroup.ItemLinks.Add(this.importOfficeBankTxsBarButtonItem);
            this.officeBankingRibbonPageGroup.ItemLinks.Add(this.officeBankReconciliationBarButtonItem);
            this.officeBankingRibbonPageGroup.Name = "officeBankingRibbonPageGroup";
            this.officeBankingRibbonPageGroup.Text = "Banking";
            // 
            // trustRibbonPage
            // 
            this.trustRibbonPage.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] {
            this.trustJournalingPageGroup,
            this.trustBankingRibbonPageGroup});
            this.trustRibbonPage.KeyTip = "T";
            this.trustRibbonPage.MergeOrder = 400;
            this.trustRibbonPage.Name = "trustRibbonPage";
            this.trustRibbonPage.Text = "Trust";
            // 
            // trustJournalingPageGroup
            // 
            this.trustJournalingPageGroup.CaptionButtonVisible = DevExpress.Utils.DefaultBoolean.False;
            this.trustJournalingPageGroup.ItemLinks.Add(this.recordTrustReceiptBarButtonItem);
            this.trustJournalingPageGroup.ItemLinks.Add(this.recordTrustPaymentBarButtonItem);
            this.trustJournalingPageGroup.ItemLinks.Add(this.statutoryDepositsBarButtonItem);
            this.trustJournalingPageGroup.ItemLinks.Add(this.trustOfficeTransferBarButtonItem);
            this.trustJournalingPageGroup.ItemLinks.Add(this.trustMatterMatterTransferBarButtonItem);
            this.trustJournalingPageGroup.ItemLinks.Add(this.viewTrustJournalBarButtonItem);
            this.trustJournalingPageGroup.Name = "trustJournalingPageGroup";
            this.trustJournalingPageGroup.Text = "Journaling";
            // 
            // trustBankingRibbonPageGroup
            // 
            this.trustBankingRibbonPageGroup.CaptionButtonVisible = DevExpress.Utils.DefaultBoolean.False;
            this.trustBankingRibbonPageGroup.ItemLinks.Add(this.prepareTrustDepositsBarButtonItem, true);
            this.trustBankingRibbonPageGroup.ItemLinks.Add(this.prepareTrustChequesBarButton);
            this.trustBankingRibbonPageGroup.ItemLinks.Add(this.importTrustBankTxsBarButtonItem);
            this.trustBankingRibbonPageGroup.ItemLinks.Add(this.trustBankReconciliationBarButtonItem);
            this.trustBankingRibbonPageGroup.Name = "trustBankingRibbonPageGroup";
            this.trustBankingRibbonPageGroup.Text = "Banking";
            // 
            // managementRibbonPage
            // 
            this.managementRibbonPage.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] {
            this.managementJournalsRibbonPageGroup,
            this.approvalRibbonPageGroup});
            this.managementRibbonPage.KeyTip = "M";
            this.managementRibbonPage.MergeOrder = 500;
            this.managementRibbonPage.Name = "managementRibbonPage";
            this.managementRibbonPage.Text = "Management";
            // 
            // managementJournalsRibbonPageGroup
            // 
            this.managementJournalsRibbonPageGroup.CaptionButtonVisible = DevExpress.Utils.DefaultBoolean.False;
            this.managementJournalsRibbonPageGroup.ItemLinks.Add(this.manageJournalsBarButtonItem);
            this.managementJournalsRibbonPageGroup.ItemLinks.Add(this.openingBalanceButton);
            this.managementJournalsRibbonPageGroup.ItemLinks.Add(this.accountingEventsBarButton);
            this.managementJournalsRibbonPageGroup.Name = "managementJournalsRibbonPageGroup";
            this.managementJournalsRibbonPageGroup.Text = "Journals";
            // 
            // approvalRibbonPageGroup
            // 
            this.approvalRibbonPageGroup.ItemLinks.Add(this.approvalSetupBarButtonItem);
            this.approvalRibbonPageGroup.Name = "approvalRibbonPageGroup";
            this.approvalRibbonPageGroup.Text = "Approval";
            // 
            // approvalSetupBarButtonItem
            // 
            this.approvalSetupBarButtonItem.Caption = "Setup Approval";
            this.approvalSetupBarButtonItem.Id = 51;
            this.approvalSetupBarButtonItem.ImageOptions.LargeImage = global::LANBEREX.SmartClient.Accounting.IconResources.TableAdd_32;
            this.approvalSetupBarButtonItem.Name = "approvalSetupBarButtonItem";
            // 
            // RibbonContributions
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.accountingRibbonControl);
            this.Name = "RibbonContributions";
            this.Size = new System.Drawing.Size(1032, 461);
            ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.accountingRibbonControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.recentSuppliersLookUpEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.suppliersBindingSource)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion Component Designer generated code
    }
}

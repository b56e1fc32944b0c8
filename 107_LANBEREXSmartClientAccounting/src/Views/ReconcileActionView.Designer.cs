namespace LANBEREX.SmartClient.Accounting.Views
{
  partial class ReconcileActionView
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
      DevExpress.XtraEditors.Controls.EditorButtonImageOptions editorButtonImageOptions1 = new DevExpress.XtraEditors.Controls.EditorButtonImageOptions();
      DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject1 = new DevExpress.Utils.SerializableAppearanceObject();
      DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject2 = new DevExpress.Utils.SerializableAppearanceObject();
      DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject3 = new DevExpress.Utils.SerializableAppearanceObject();
      DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject4 = new DevExpress.Utils.SerializableAppearanceObject();
      DevExpress.Utils.SuperToolTip superToolTip1 = new DevExpress.Utils.SuperToolTip();
      DevExpress.Utils.ToolTipTitleItem toolTipTitleItem1 = new DevExpress.Utils.ToolTipTitleItem();
      DevExpress.Utils.ToolTipItem toolTipItem1 = new DevExpress.Utils.ToolTipItem();
      DevExpress.XtraEditors.Controls.EditorButtonImageOptions editorButtonImageOptions2 = new DevExpress.XtraEditors.Controls.EditorButtonImageOptions();
      DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject5 = new DevExpress.Utils.SerializableAppearanceObject();
      DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject6 = new DevExpress.Utils.SerializableAppearanceObject();
      DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject7 = new DevExpress.Utils.SerializableAppearanceObject();
      DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject8 = new DevExpress.Utils.SerializableAppearanceObject();
      DevExpress.Utils.SuperToolTip superToolTip2 = new DevExpress.Utils.SuperToolTip();
      DevExpress.Utils.ToolTipTitleItem toolTipTitleItem2 = new DevExpress.Utils.ToolTipTitleItem();
      DevExpress.Utils.ToolTipItem toolTipItem2 = new DevExpress.Utils.ToolTipItem();
      DevExpress.XtraEditors.Controls.EditorButtonImageOptions editorButtonImageOptions3 = new DevExpress.XtraEditors.Controls.EditorButtonImageOptions();
      DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject9 = new DevExpress.Utils.SerializableAppearanceObject();
      DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject10 = new DevExpress.Utils.SerializableAppearanceObject();
      DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject11 = new DevExpress.Utils.SerializableAppearanceObject();
      DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject12 = new DevExpress.Utils.SerializableAppearanceObject();
      DevExpress.Utils.SuperToolTip superToolTip3 = new DevExpress.Utils.SuperToolTip();
      DevExpress.Utils.ToolTipTitleItem toolTipTitleItem3 = new DevExpress.Utils.ToolTipTitleItem();
      DevExpress.Utils.ToolTipItem toolTipItem3 = new DevExpress.Utils.ToolTipItem();
      DevExpress.XtraEditors.Controls.EditorButtonImageOptions editorButtonImageOptions4 = new DevExpress.XtraEditors.Controls.EditorButtonImageOptions();
      DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject13 = new DevExpress.Utils.SerializableAppearanceObject();
      DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject14 = new DevExpress.Utils.SerializableAppearanceObject();
      DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject15 = new DevExpress.Utils.SerializableAppearanceObject();
      DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject16 = new DevExpress.Utils.SerializableAppearanceObject();
      DevExpress.XtraEditors.Controls.EditorButtonImageOptions editorButtonImageOptions5 = new DevExpress.XtraEditors.Controls.EditorButtonImageOptions();
      DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject17 = new DevExpress.Utils.SerializableAppearanceObject();
      DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject18 = new DevExpress.Utils.SerializableAppearanceObject();
      DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject19 = new DevExpress.Utils.SerializableAppearanceObject();
      DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject20 = new DevExpress.Utils.SerializableAppearanceObject();
      DevExpress.XtraEditors.Controls.EditorButtonImageOptions editorButtonImageOptions6 = new DevExpress.XtraEditors.Controls.EditorButtonImageOptions();
      DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject21 = new DevExpress.Utils.SerializableAppearanceObject();
      DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject22 = new DevExpress.Utils.SerializableAppearanceObject();
      DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject23 = new DevExpress.Utils.SerializableAppearanceObject();
      DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject24 = new DevExpress.Utils.SerializableAppearanceObject();
      DevExpress.Utils.SuperToolTip superToolTip4 = new DevExpress.Utils.SuperToolTip();
      DevExpress.Utils.ToolTipTitleItem toolTipTitleItem4 = new DevExpress.Utils.ToolTipTitleItem();
      DevExpress.Utils.ToolTipItem toolTipItem4 = new DevExpress.Utils.ToolTipItem();
      DevExpress.XtraEditors.Controls.EditorButtonImageOptions editorButtonImageOptions7 = new DevExpress.XtraEditors.Controls.EditorButtonImageOptions();
      DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject25 = new DevExpress.Utils.SerializableAppearanceObject();
      DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject26 = new DevExpress.Utils.SerializableAppearanceObject();
      DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject27 = new DevExpress.Utils.SerializableAppearanceObject();
      DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject28 = new DevExpress.Utils.SerializableAppearanceObject();
      DevExpress.XtraEditors.Controls.EditorButtonImageOptions editorButtonImageOptions8 = new DevExpress.XtraEditors.Controls.EditorButtonImageOptions();
      DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject29 = new DevExpress.Utils.SerializableAppearanceObject();
      DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject30 = new DevExpress.Utils.SerializableAppearanceObject();
      DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject31 = new DevExpress.Utils.SerializableAppearanceObject();
      DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject32 = new DevExpress.Utils.SerializableAppearanceObject();
      DevExpress.Utils.SuperToolTip superToolTip5 = new DevExpress.Utils.SuperToolTip();
      DevExpress.Utils.ToolTipTitleItem toolTipTitleItem5 = new DevExpress.Utils.ToolTipTitleItem();
      DevExpress.Utils.ToolTipItem toolTipItem5 = new DevExpress.Utils.ToolTipItem();
      DevExpress.XtraEditors.Controls.EditorButtonImageOptions editorButtonImageOptions9 = new DevExpress.XtraEditors.Controls.EditorButtonImageOptions();
      DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject33 = new DevExpress.Utils.SerializableAppearanceObject();
      DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject34 = new DevExpress.Utils.SerializableAppearanceObject();
      DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject35 = new DevExpress.Utils.SerializableAppearanceObject();
      DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject36 = new DevExpress.Utils.SerializableAppearanceObject();
      DevExpress.Utils.SuperToolTip superToolTip6 = new DevExpress.Utils.SuperToolTip();
      DevExpress.Utils.ToolTipTitleItem toolTipTitleItem6 = new DevExpress.Utils.ToolTipTitleItem();
      DevExpress.Utils.ToolTipItem toolTipItem6 = new DevExpress.Utils.ToolTipItem();
      DevExpress.XtraEditors.Controls.EditorButtonImageOptions editorButtonImageOptions10 = new DevExpress.XtraEditors.Controls.EditorButtonImageOptions();
      DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject37 = new DevExpress.Utils.SerializableAppearanceObject();
      DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject38 = new DevExpress.Utils.SerializableAppearanceObject();
      DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject39 = new DevExpress.Utils.SerializableAppearanceObject();
      DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject40 = new DevExpress.Utils.SerializableAppearanceObject();
      DevExpress.Utils.SuperToolTip superToolTip7 = new DevExpress.Utils.SuperToolTip();
      DevExpress.Utils.ToolTipTitleItem toolTipTitleItem7 = new DevExpress.Utils.ToolTipTitleItem();
      DevExpress.Utils.ToolTipItem toolTipItem7 = new DevExpress.Utils.ToolTipItem();
      DevExpress.XtraEditors.Controls.EditorButtonImageOptions editorButtonImageOptions11 = new DevExpress.XtraEditors.Controls.EditorButtonImageOptions();
      DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject41 = new DevExpress.Utils.SerializableAppearanceObject();
      DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject42 = new DevExpress.Utils.SerializableAppearanceObject();
      DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject43 = new DevExpress.Utils.SerializableAppearanceObject();
      DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject44 = new DevExpress.Utils.SerializableAppearanceObject();
      DevExpress.XtraEditors.Controls.EditorButtonImageOptions editorButtonImageOptions12 = new DevExpress.XtraEditors.Controls.EditorButtonImageOptions();
      DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject45 = new DevExpress.Utils.SerializableAppearanceObject();
      DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject46 = new DevExpress.Utils.SerializableAppearanceObject();
      DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject47 = new DevExpress.Utils.SerializableAppearanceObject();
      DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject48 = new DevExpress.Utils.SerializableAppearanceObject();
      DevExpress.XtraEditors.Controls.EditorButtonImageOptions editorButtonImageOptions13 = new DevExpress.XtraEditors.Controls.EditorButtonImageOptions();
      DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject49 = new DevExpress.Utils.SerializableAppearanceObject();
      DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject50 = new DevExpress.Utils.SerializableAppearanceObject();
      DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject51 = new DevExpress.Utils.SerializableAppearanceObject();
      DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject52 = new DevExpress.Utils.SerializableAppearanceObject();
      DevExpress.Utils.SuperToolTip superToolTip8 = new DevExpress.Utils.SuperToolTip();
      DevExpress.Utils.ToolTipTitleItem toolTipTitleItem8 = new DevExpress.Utils.ToolTipTitleItem();
      DevExpress.Utils.ToolTipItem toolTipItem8 = new DevExpress.Utils.ToolTipItem();
      DevExpress.XtraEditors.Controls.EditorButtonImageOptions editorButtonImageOptions14 = new DevExpress.XtraEditors.Controls.EditorButtonImageOptions();
      DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject53 = new DevExpress.Utils.SerializableAppearanceObject();
      DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject54 = new DevExpress.Utils.SerializableAppearanceObject();
      DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject55 = new DevExpress.Utils.SerializableAppearanceObject();
      DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject56 = new DevExpress.Utils.SerializableAppearanceObject();
      DevExpress.Utils.SuperToolTip superToolTip9 = new DevExpress.Utils.SuperToolTip();
      DevExpress.Utils.ToolTipTitleItem toolTipTitleItem9 = new DevExpress.Utils.ToolTipTitleItem();
      DevExpress.Utils.ToolTipItem toolTipItem9 = new DevExpress.Utils.ToolTipItem();
      this.journalEntryBindingSource = new System.Windows.Forms.BindingSource(this.components);
      this.adjustmentBindingSource = new System.Windows.Forms.BindingSource(this.components);
      this.accountBindingSource = new System.Windows.Forms.BindingSource(this.components);
      this.groupControl1 = new DevExpress.XtraEditors.GroupControl();
      this.parametersGroupBox = new DevExpress.XtraEditors.GroupControl();
      this.unpostedBalanceTextEdit = new DevExpress.XtraEditors.TextEdit();
      this.label2 = new System.Windows.Forms.Label();
      this.outOfBalanceTextEdit = new DevExpress.XtraEditors.TextEdit();
      this.outOfBalanceLabel = new System.Windows.Forms.Label();
      this.originalBookBalanceTextEdit = new DevExpress.XtraEditors.TextEdit();
      this.reconciliationBindingSource = new System.Windows.Forms.BindingSource(this.components);
      this.adjustedBankBalanceTextEdit = new DevExpress.XtraEditors.TextEdit();
      this.lastReconciledDateTextEdit = new DevExpress.XtraEditors.TextEdit();
      this.bankStatementDate = new DevExpress.XtraEditors.DateEdit();
      this.statementBalanceTextBox = new DevExpress.XtraEditors.TextEdit();
      this.lastReconciledDateLabel = new System.Windows.Forms.Label();
      this.bankStatementDateLabel = new System.Windows.Forms.Label();
      this.label1 = new System.Windows.Forms.Label();
      this.statementBalanceLabel = new System.Windows.Forms.Label();
      this.calculatedBalanceLabel = new System.Windows.Forms.Label();
      this.splitContainer = new System.Windows.Forms.SplitContainer();
      this.journalEntryListPanel = new DevExpress.XtraEditors.GroupControl();
      this.journalEntryGridControl = new DevExpress.XtraGrid.GridControl();
      this.journalEntryDataGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
      this.colReconcile = new DevExpress.XtraGrid.Columns.GridColumn();
      this.colEntryDate = new DevExpress.XtraGrid.Columns.GridColumn();
      this.colOriginalDate = new DevExpress.XtraGrid.Columns.GridColumn();
      this.colOtherParty = new DevExpress.XtraGrid.Columns.GridColumn();
      this.colDescription = new DevExpress.XtraGrid.Columns.GridColumn();
      this.colAccountCodes = new DevExpress.XtraGrid.Columns.GridColumn();
      this.transactionDebitColumn = new DevExpress.XtraGrid.Columns.GridColumn();
      this.colTransactionReference = new DevExpress.XtraGrid.Columns.GridColumn();
      this.transactionCreditColumn = new DevExpress.XtraGrid.Columns.GridColumn();
      this.colPaymentDisplayName = new DevExpress.XtraGrid.Columns.GridColumn();
      this.colPaymentReference = new DevExpress.XtraGrid.Columns.GridColumn();
      this.colPaymentTypeName = new DevExpress.XtraGrid.Columns.GridColumn();
      this.colMatterNumbers = new DevExpress.XtraGrid.Columns.GridColumn();
      this.splitContainerControl1 = new DevExpress.XtraEditors.SplitContainerControl();
      this.adjustmentGroupBox = new DevExpress.XtraEditors.GroupControl();
      this.adjustmentGridControl = new DevExpress.XtraGrid.GridControl();
      this.adjustmentGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
      this.colAdjustmentType = new DevExpress.XtraGrid.Columns.GridColumn();
      this.adjustmentTypeLookUpEdit = new DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit();
      this.adjustmentTypeBindingSource = new System.Windows.Forms.BindingSource(this.components);
      this.colTransactionDate = new DevExpress.XtraGrid.Columns.GridColumn();
      this.colTargetAccount = new DevExpress.XtraGrid.Columns.GridColumn();
      this.accountButtonEdit = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
      this.colDescription1 = new DevExpress.XtraGrid.Columns.GridColumn();
      this.colDebit = new DevExpress.XtraGrid.Columns.GridColumn();
      this.colCredit = new DevExpress.XtraGrid.Columns.GridColumn();
      this.colAllocateButton = new DevExpress.XtraGrid.Columns.GridColumn();
      this.accountLookUpEdit = new DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit();
      this.allocateLodgeButtonEdit = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
      this.allocateButtonEdit = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
      this.lodgeButtonEdit = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
      this.disabledButtonEdit = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
      this.unpostedGroupControl = new DevExpress.XtraEditors.GroupControl();
      this.unmatchedGridControl = new DevExpress.XtraGrid.GridControl();
      this.unmatchedBindingSource = new System.Windows.Forms.BindingSource(this.components);
      this.unmatchedGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
      this.colDate = new DevExpress.XtraGrid.Columns.GridColumn();
      this.colBankTransactionID = new DevExpress.XtraGrid.Columns.GridColumn();
      this.colAccountID = new DevExpress.XtraGrid.Columns.GridColumn();
      this.colBankCode = new DevExpress.XtraGrid.Columns.GridColumn();
      this.colAccountNumber = new DevExpress.XtraGrid.Columns.GridColumn();
      this.colType = new DevExpress.XtraGrid.Columns.GridColumn();
      this.colReference = new DevExpress.XtraGrid.Columns.GridColumn();
      this.colBankTransactionType = new DevExpress.XtraGrid.Columns.GridColumn();
      this.colOtherEntityName = new DevExpress.XtraGrid.Columns.GridColumn();
      this.colDescription2 = new DevExpress.XtraGrid.Columns.GridColumn();
      this.colAmount = new DevExpress.XtraGrid.Columns.GridColumn();
      this.colPaymentMethodType = new DevExpress.XtraGrid.Columns.GridColumn();
      this.colPaymentReference1 = new DevExpress.XtraGrid.Columns.GridColumn();
      this.colClearsInDays = new DevExpress.XtraGrid.Columns.GridColumn();
      this.colPostAsNew = new DevExpress.XtraGrid.Columns.GridColumn();
      this.colCompareDate = new DevExpress.XtraGrid.Columns.GridColumn();
      this.colLabelIds = new DevExpress.XtraGrid.Columns.GridColumn();
      this.colAllocationAccountID = new DevExpress.XtraGrid.Columns.GridColumn();
      this.colUnmatchedID = new DevExpress.XtraGrid.Columns.GridColumn();
      this.colIsMatched = new DevExpress.XtraGrid.Columns.GridColumn();
      this.repositoryItemLookUpEdit2 = new DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit();
      this.repositoryItemLookUpEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit();
      this.repositoryItemButtonEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
      this.repositoryItemButtonEdit2 = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
      this.repositoryItemButtonEdit3 = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
      this.repositoryItemButtonEdit4 = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
      this.repositoryItemButtonEdit5 = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
      this.ribbonControl1 = new DevExpress.XtraBars.Ribbon.RibbonControl();
      this.reconcileBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
      this.printBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
      this.printPopupMenu = new DevExpress.XtraBars.PopupMenu(this.components);
      this.printDraftReconciliationButton = new DevExpress.XtraBars.BarButtonItem();
      this.unpresentedChequesButton = new DevExpress.XtraBars.BarButtonItem();
      this.tabBarCheckItem = new DevExpress.XtraBars.BarCheckItem();
      this.reconcileEntryBarButton = new DevExpress.XtraBars.BarButtonItem();
      this.unreconcileEntryBarButton = new DevExpress.XtraBars.BarButtonItem();
      this.saveDraftBarButton = new DevExpress.XtraBars.BarButtonItem();
      this.reloadBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
      this.ribbonPage1 = new DevExpress.XtraBars.Ribbon.RibbonPage();
      this.supplierRibbonPageGroup = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
      this.reconcilePopupMenu = new DevExpress.XtraBars.PopupMenu(this.components);
      this.adjustBankBalanceToolTip = new System.Windows.Forms.ToolTip(this.components);
      ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.journalEntryBindingSource)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.adjustmentBindingSource)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.accountBindingSource)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).BeginInit();
      this.groupControl1.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.parametersGroupBox)).BeginInit();
      this.parametersGroupBox.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.unpostedBalanceTextEdit.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.outOfBalanceTextEdit.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.originalBookBalanceTextEdit.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.reconciliationBindingSource)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.adjustedBankBalanceTextEdit.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.lastReconciledDateTextEdit.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.bankStatementDate.Properties.CalendarTimeProperties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.bankStatementDate.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.statementBalanceTextBox.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.splitContainer)).BeginInit();
      this.splitContainer.Panel1.SuspendLayout();
      this.splitContainer.Panel2.SuspendLayout();
      this.splitContainer.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.journalEntryListPanel)).BeginInit();
      this.journalEntryListPanel.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.journalEntryGridControl)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.journalEntryDataGridView)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1.Panel1)).BeginInit();
      this.splitContainerControl1.Panel1.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1.Panel2)).BeginInit();
      this.splitContainerControl1.Panel2.SuspendLayout();
      this.splitContainerControl1.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.adjustmentGroupBox)).BeginInit();
      this.adjustmentGroupBox.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.adjustmentGridControl)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.adjustmentGridView)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.adjustmentTypeLookUpEdit)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.adjustmentTypeBindingSource)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.accountButtonEdit)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.accountLookUpEdit)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.allocateLodgeButtonEdit)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.allocateButtonEdit)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.lodgeButtonEdit)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.disabledButtonEdit)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.unpostedGroupControl)).BeginInit();
      this.unpostedGroupControl.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.unmatchedGridControl)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.unmatchedBindingSource)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.unmatchedGridView)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.repositoryItemLookUpEdit2)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.repositoryItemLookUpEdit1)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.repositoryItemButtonEdit1)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.repositoryItemButtonEdit2)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.repositoryItemButtonEdit3)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.repositoryItemButtonEdit4)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.repositoryItemButtonEdit5)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.ribbonControl1)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.printPopupMenu)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.reconcilePopupMenu)).BeginInit();
      this.SuspendLayout();
      // 
      // journalEntryBindingSource
      // 
      this.journalEntryBindingSource.AllowNew = false;
      this.journalEntryBindingSource.DataSource = typeof(SelbeRa.SmartClient.Accounting.Interface.BusinessEntities.UIAdjustmentEntry);
      // 
      // adjustmentBindingSource
      // 
      this.adjustmentBindingSource.DataSource = typeof(LANBEREX.SmartClient.Accounting.BusinessEntities.UIReconciliationAdjustment);
      // 
      // accountBindingSource
      // 
      this.accountBindingSource.DataSource = typeof(LANBEREX.Infrastructure.Domain.Account);
      // 
      // groupControl1
      // 
      this.groupControl1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
      this.groupControl1.Controls.Add(this.parametersGroupBox);
      this.groupControl1.Controls.Add(this.splitContainer);
      this.groupControl1.Dock = System.Windows.Forms.DockStyle.Fill;
      this.groupControl1.Location = new System.Drawing.Point(0, 126);
      this.groupControl1.Name = "groupControl1";
      this.groupControl1.Size = new System.Drawing.Size(1047, 615);
      this.groupControl1.TabIndex = 0;
      this.groupControl1.Text = "groupControl1";
      // 
      // parametersGroupBox
      // 
      this.parametersGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.parametersGroupBox.AppearanceCaption.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
      this.parametersGroupBox.AppearanceCaption.Options.UseFont = true;
      this.parametersGroupBox.Controls.Add(this.unpostedBalanceTextEdit);
      this.parametersGroupBox.Controls.Add(this.label2);
      this.parametersGroupBox.Controls.Add(this.outOfBalanceTextEdit);
      this.parametersGroupBox.Controls.Add(this.outOfBalanceLabel);
      this.parametersGroupBox.Controls.Add(this.originalBookBalanceTextEdit);
      this.parametersGroupBox.Controls.Add(this.adjustedBankBalanceTextEdit);
      this.parametersGroupBox.Controls.Add(this.lastReconciledDateTextEdit);
      this.parametersGroupBox.Controls.Add(this.bankStatementDate);
      this.parametersGroupBox.Controls.Add(this.statementBalanceTextBox);
      this.parametersGroupBox.Controls.Add(this.lastReconciledDateLabel);
      this.parametersGroupBox.Controls.Add(this.bankStatementDateLabel);
      this.parametersGroupBox.Controls.Add(this.label1);
      this.parametersGroupBox.Controls.Add(this.statementBalanceLabel);
      this.parametersGroupBox.Controls.Add(this.calculatedBalanceLabel);
      this.parametersGroupBox.Location = new System.Drawing.Point(3, 5);
      this.parametersGroupBox.Name = "parametersGroupBox";
      this.parametersGroupBox.Size = new System.Drawing.Size(1041, 88);
      this.parametersGroupBox.TabIndex = 0;
      this.parametersGroupBox.Text = "Reconciliation information";
      // 
      // unpostedBalanceTextEdit
      // 
      this.unpostedBalanceTextEdit.Location = new System.Drawing.Point(862, 27);
      this.unpostedBalanceTextEdit.Name = "unpostedBalanceTextEdit";
      this.unpostedBalanceTextEdit.Properties.DisplayFormat.FormatString = "c2";
      this.unpostedBalanceTextEdit.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
      this.unpostedBalanceTextEdit.Properties.EditFormat.FormatString = "c2";
      this.unpostedBalanceTextEdit.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
      this.unpostedBalanceTextEdit.Properties.ReadOnly = true;
      this.unpostedBalanceTextEdit.Size = new System.Drawing.Size(111, 20);
      this.unpostedBalanceTextEdit.TabIndex = 13;
      this.unpostedBalanceTextEdit.TabStop = false;
      // 
      // label2
      // 
      this.label2.AutoSize = true;
      this.label2.Location = new System.Drawing.Point(759, 30);
      this.label2.Name = "label2";
      this.label2.Size = new System.Drawing.Size(97, 13);
      this.label2.TabIndex = 12;
      this.label2.Text = "Unposted Balance:";
      // 
      // outOfBalanceTextEdit
      // 
      this.outOfBalanceTextEdit.Location = new System.Drawing.Point(602, 53);
      this.outOfBalanceTextEdit.Name = "outOfBalanceTextEdit";
      this.outOfBalanceTextEdit.Properties.DisplayFormat.FormatString = "c2";
      this.outOfBalanceTextEdit.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
      this.outOfBalanceTextEdit.Properties.EditFormat.FormatString = "c2";
      this.outOfBalanceTextEdit.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
      this.outOfBalanceTextEdit.Properties.ReadOnly = true;
      this.outOfBalanceTextEdit.Size = new System.Drawing.Size(111, 20);
      this.outOfBalanceTextEdit.TabIndex = 11;
      this.outOfBalanceTextEdit.TabStop = false;
      // 
      // outOfBalanceLabel
      // 
      this.outOfBalanceLabel.AutoSize = true;
      this.outOfBalanceLabel.Location = new System.Drawing.Point(476, 56);
      this.outOfBalanceLabel.Name = "outOfBalanceLabel";
      this.outOfBalanceLabel.Size = new System.Drawing.Size(52, 13);
      this.outOfBalanceLabel.TabIndex = 10;
      this.outOfBalanceLabel.Text = "Variance:";
      // 
      // originalBookBalanceTextEdit
      // 
      this.originalBookBalanceTextEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.reconciliationBindingSource, "BookBalance", true, System.Windows.Forms.DataSourceUpdateMode.OnValidation, null, "N2"));
      this.originalBookBalanceTextEdit.Location = new System.Drawing.Point(342, 27);
      this.originalBookBalanceTextEdit.Name = "originalBookBalanceTextEdit";
      this.originalBookBalanceTextEdit.Properties.DisplayFormat.FormatString = "c2";
      this.originalBookBalanceTextEdit.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
      this.originalBookBalanceTextEdit.Properties.EditFormat.FormatString = "c2";
      this.originalBookBalanceTextEdit.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
      this.originalBookBalanceTextEdit.Properties.ReadOnly = true;
      this.originalBookBalanceTextEdit.Size = new System.Drawing.Size(111, 20);
      this.originalBookBalanceTextEdit.TabIndex = 3;
      this.originalBookBalanceTextEdit.TabStop = false;
      // 
      // reconciliationBindingSource
      // 
      this.reconciliationBindingSource.DataSource = typeof(LANBEREX.SmartClient.Accounting.BusinessEntities.FormattedReconciliation);
      // 
      // adjustedBankBalanceTextEdit
      // 
      this.adjustedBankBalanceTextEdit.Location = new System.Drawing.Point(602, 27);
      this.adjustedBankBalanceTextEdit.Name = "adjustedBankBalanceTextEdit";
      this.adjustedBankBalanceTextEdit.Properties.DisplayFormat.FormatString = "c2";
      this.adjustedBankBalanceTextEdit.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
      this.adjustedBankBalanceTextEdit.Properties.EditFormat.FormatString = "c2";
      this.adjustedBankBalanceTextEdit.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
      this.adjustedBankBalanceTextEdit.Properties.ReadOnly = true;
      this.adjustedBankBalanceTextEdit.Size = new System.Drawing.Size(111, 20);
      this.adjustedBankBalanceTextEdit.TabIndex = 5;
      this.adjustedBankBalanceTextEdit.TabStop = false;
      // 
      // lastReconciledDateTextEdit
      // 
      this.lastReconciledDateTextEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.accountBindingSource, "LastReconciledDate", true));
      this.lastReconciledDateTextEdit.Location = new System.Drawing.Point(128, 27);
      this.lastReconciledDateTextEdit.Name = "lastReconciledDateTextEdit";
      this.lastReconciledDateTextEdit.Properties.DisplayFormat.FormatString = "d";
      this.lastReconciledDateTextEdit.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
      this.lastReconciledDateTextEdit.Properties.EditFormat.FormatString = "d";
      this.lastReconciledDateTextEdit.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
      this.lastReconciledDateTextEdit.Properties.ReadOnly = true;
      this.lastReconciledDateTextEdit.Size = new System.Drawing.Size(111, 20);
      this.lastReconciledDateTextEdit.TabIndex = 1;
      this.lastReconciledDateTextEdit.TabStop = false;
      // 
      // bankStatementDate
      // 
      this.bankStatementDate.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.reconciliationBindingSource, "ReconciliationDate", true));
      this.bankStatementDate.EditValue = null;
      this.bankStatementDate.Location = new System.Drawing.Point(128, 54);
      this.bankStatementDate.Name = "bankStatementDate";
      this.bankStatementDate.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
      this.bankStatementDate.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
      this.bankStatementDate.Size = new System.Drawing.Size(111, 20);
      this.bankStatementDate.TabIndex = 7;
      this.bankStatementDate.Closed += new DevExpress.XtraEditors.Controls.ClosedEventHandler(this.bankStatementDate_Closed);
      this.bankStatementDate.EditValueChanging += new DevExpress.XtraEditors.Controls.ChangingEventHandler(this.BankStatementDate_EditValueChanging);
      this.bankStatementDate.KeyDown += new System.Windows.Forms.KeyEventHandler(this.bankStatementDate_KeyDown);
      this.bankStatementDate.Validated += new System.EventHandler(this.bankStatementDate_Validated);
      // 
      // statementBalanceTextBox
      // 
      this.statementBalanceTextBox.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.reconciliationBindingSource, "BankBalance", true, System.Windows.Forms.DataSourceUpdateMode.OnValidation, null, "C2"));
      this.statementBalanceTextBox.Location = new System.Drawing.Point(342, 53);
      this.statementBalanceTextBox.Name = "statementBalanceTextBox";
      this.statementBalanceTextBox.Properties.DisplayFormat.FormatString = "c2";
      this.statementBalanceTextBox.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
      this.statementBalanceTextBox.Properties.EditFormat.FormatString = "n2";
      this.statementBalanceTextBox.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
      this.statementBalanceTextBox.Size = new System.Drawing.Size(111, 20);
      this.statementBalanceTextBox.TabIndex = 9;
      this.statementBalanceTextBox.Validated += new System.EventHandler(this.statementBalanceTextBox_Validated);
      // 
      // lastReconciledDateLabel
      // 
      this.lastReconciledDateLabel.AutoSize = true;
      this.lastReconciledDateLabel.Location = new System.Drawing.Point(11, 30);
      this.lastReconciledDateLabel.Name = "lastReconciledDateLabel";
      this.lastReconciledDateLabel.Size = new System.Drawing.Size(107, 13);
      this.lastReconciledDateLabel.TabIndex = 0;
      this.lastReconciledDateLabel.Text = "Last reconciled date:";
      // 
      // bankStatementDateLabel
      // 
      this.bankStatementDateLabel.AutoSize = true;
      this.bankStatementDateLabel.Location = new System.Drawing.Point(11, 57);
      this.bankStatementDateLabel.Name = "bankStatementDateLabel";
      this.bankStatementDateLabel.Size = new System.Drawing.Size(111, 13);
      this.bankStatementDateLabel.TabIndex = 6;
      this.bankStatementDateLabel.Text = "Bank statement date:";
      // 
      // label1
      // 
      this.label1.AutoSize = true;
      this.label1.Location = new System.Drawing.Point(476, 30);
      this.label1.Name = "label1";
      this.label1.Size = new System.Drawing.Size(120, 13);
      this.label1.TabIndex = 4;
      this.label1.Text = "Adjusted bank balance:";
      this.adjustBankBalanceToolTip.SetToolTip(this.label1, "Bank Balance \r\n+ (Unreconciled Deposit - Unreconciled Withdrawal) \r\n-  (Unallocated Deposit - Unallocated Withdrawal)");
      // 
      // statementBalanceLabel
      // 
      this.statementBalanceLabel.AutoSize = true;
      this.statementBalanceLabel.Location = new System.Drawing.Point(262, 57);
      this.statementBalanceLabel.Name = "statementBalanceLabel";
      this.statementBalanceLabel.Size = new System.Drawing.Size(74, 13);
      this.statementBalanceLabel.TabIndex = 8;
      this.statementBalanceLabel.Text = "Bank balance:";
      // 
      // calculatedBalanceLabel
      // 
      this.calculatedBalanceLabel.AutoSize = true;
      this.calculatedBalanceLabel.Location = new System.Drawing.Point(262, 30);
      this.calculatedBalanceLabel.Name = "calculatedBalanceLabel";
      this.calculatedBalanceLabel.Size = new System.Drawing.Size(74, 13);
      this.calculatedBalanceLabel.TabIndex = 2;
      this.calculatedBalanceLabel.Text = "Book balance:";
      // 
      // splitContainer
      // 
      this.splitContainer.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.splitContainer.Location = new System.Drawing.Point(3, 99);
      this.splitContainer.Name = "splitContainer";
      this.splitContainer.Orientation = System.Windows.Forms.Orientation.Horizontal;
      // 
      // splitContainer.Panel1
      // 
      this.splitContainer.Panel1.Controls.Add(this.journalEntryListPanel);
      this.splitContainer.Panel1MinSize = 100;
      // 
      // splitContainer.Panel2
      // 
      this.splitContainer.Panel2.Controls.Add(this.splitContainerControl1);
      this.splitContainer.Panel2MinSize = 100;
      this.splitContainer.Size = new System.Drawing.Size(1041, 513);
      this.splitContainer.SplitterDistance = 259;
      this.splitContainer.TabIndex = 19;
      // 
      // journalEntryListPanel
      // 
      this.journalEntryListPanel.AppearanceCaption.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
      this.journalEntryListPanel.AppearanceCaption.Options.UseFont = true;
      this.journalEntryListPanel.Controls.Add(this.journalEntryGridControl);
      this.journalEntryListPanel.Dock = System.Windows.Forms.DockStyle.Fill;
      this.journalEntryListPanel.Location = new System.Drawing.Point(0, 0);
      this.journalEntryListPanel.Name = "journalEntryListPanel";
      this.journalEntryListPanel.Padding = new System.Windows.Forms.Padding(6);
      this.journalEntryListPanel.Size = new System.Drawing.Size(1041, 259);
      this.journalEntryListPanel.TabIndex = 0;
      this.journalEntryListPanel.Text = "Transactions to be cleared";
      // 
      // journalEntryGridControl
      // 
      this.journalEntryGridControl.DataSource = this.journalEntryBindingSource;
      this.journalEntryGridControl.Dock = System.Windows.Forms.DockStyle.Fill;
      this.journalEntryGridControl.Location = new System.Drawing.Point(8, 29);
      this.journalEntryGridControl.MainView = this.journalEntryDataGridView;
      this.journalEntryGridControl.Name = "journalEntryGridControl";
      this.journalEntryGridControl.Size = new System.Drawing.Size(1025, 222);
      this.journalEntryGridControl.TabIndex = 0;
      this.journalEntryGridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.journalEntryDataGridView});
      // 
      // journalEntryDataGridView
      // 
      this.journalEntryDataGridView.Appearance.EvenRow.BackColor = System.Drawing.Color.WhiteSmoke;
      this.journalEntryDataGridView.Appearance.EvenRow.Options.UseBackColor = true;
      this.journalEntryDataGridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colReconcile,
            this.colEntryDate,
            this.colOriginalDate,
            this.colOtherParty,
            this.colDescription,
            this.colAccountCodes,
            this.transactionDebitColumn,
            this.colTransactionReference,
            this.transactionCreditColumn,
            this.colPaymentDisplayName,
            this.colPaymentReference,
            this.colPaymentTypeName,
            this.colMatterNumbers});
      this.journalEntryDataGridView.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFocus;
      this.journalEntryDataGridView.GridControl = this.journalEntryGridControl;
      this.journalEntryDataGridView.Name = "journalEntryDataGridView";
      this.journalEntryDataGridView.OptionsCustomization.AllowGroup = false;
      this.journalEntryDataGridView.OptionsDetail.EnableMasterViewMode = false;
      this.journalEntryDataGridView.OptionsMenu.EnableFooterMenu = false;
      this.journalEntryDataGridView.OptionsSelection.MultiSelect = true;
      this.journalEntryDataGridView.OptionsView.EnableAppearanceEvenRow = true;
      this.journalEntryDataGridView.OptionsView.ShowFooter = true;
      this.journalEntryDataGridView.OptionsView.ShowGroupPanel = false;
      this.journalEntryDataGridView.RowStyle += new DevExpress.XtraGrid.Views.Grid.RowStyleEventHandler(this.journalEntryDataGridView_RowStyle);
      this.journalEntryDataGridView.CustomRowCellEdit += new DevExpress.XtraGrid.Views.Grid.CustomRowCellEditEventHandler(this.journalEntryDataGridView_CustomRowCellEdit);
      this.journalEntryDataGridView.ShowGridMenu += new DevExpress.XtraGrid.Views.Grid.GridMenuEventHandler(this.journalEntryDataGridView_ShowGridMenu);
      this.journalEntryDataGridView.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.journalEntryDataGridView_FocusedRowChanged);
      // 
      // colReconcile
      // 
      this.colReconcile.Caption = "Reconcile";
      this.colReconcile.FieldName = "IsReconciled";
      this.colReconcile.Name = "colReconcile";
      this.colReconcile.OptionsColumn.FixedWidth = true;
      this.colReconcile.Visible = true;
      this.colReconcile.VisibleIndex = 0;
      this.colReconcile.Width = 66;
      // 
      // colEntryDate
      // 
      this.colEntryDate.Caption = "Date";
      this.colEntryDate.DisplayFormat.FormatString = "d";
      this.colEntryDate.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
      this.colEntryDate.FieldName = "EntryDate";
      this.colEntryDate.Name = "colEntryDate";
      this.colEntryDate.OptionsColumn.AllowEdit = false;
      this.colEntryDate.OptionsColumn.AllowFocus = false;
      this.colEntryDate.OptionsColumn.FixedWidth = true;
      this.colEntryDate.Visible = true;
      this.colEntryDate.VisibleIndex = 1;
      this.colEntryDate.Width = 70;
      // 
      // colOriginalDate
      // 
      this.colOriginalDate.FieldName = "OriginalDate";
      this.colOriginalDate.Name = "colOriginalDate";
      this.colOriginalDate.OptionsColumn.FixedWidth = true;
      this.colOriginalDate.Width = 81;
      // 
      // colOtherParty
      // 
      this.colOtherParty.Caption = "Other Party";
      this.colOtherParty.FieldName = "OtherEntityName";
      this.colOtherParty.Name = "colOtherParty";
      this.colOtherParty.OptionsColumn.AllowEdit = false;
      this.colOtherParty.OptionsColumn.AllowFocus = false;
      this.colOtherParty.OptionsColumn.FixedWidth = true;
      this.colOtherParty.Visible = true;
      this.colOtherParty.VisibleIndex = 4;
      this.colOtherParty.Width = 176;
      // 
      // colDescription
      // 
      this.colDescription.Caption = "Description";
      this.colDescription.FieldName = "Description";
      this.colDescription.Name = "colDescription";
      this.colDescription.OptionsColumn.AllowEdit = false;
      this.colDescription.OptionsColumn.AllowFocus = false;
      this.colDescription.Visible = true;
      this.colDescription.VisibleIndex = 5;
      this.colDescription.Width = 36;
      // 
      // colAccountCodes
      // 
      this.colAccountCodes.Caption = "Account Code(s)";
      this.colAccountCodes.FieldName = "TransactionAccountCodes";
      this.colAccountCodes.Name = "colAccountCodes";
      this.colAccountCodes.OptionsColumn.AllowEdit = false;
      this.colAccountCodes.OptionsColumn.AllowFocus = false;
      this.colAccountCodes.Visible = true;
      this.colAccountCodes.VisibleIndex = 8;
      this.colAccountCodes.Width = 100;
      // 
      // transactionDebitColumn
      // 
      this.transactionDebitColumn.AppearanceCell.Options.UseTextOptions = true;
      this.transactionDebitColumn.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
      this.transactionDebitColumn.AppearanceHeader.Options.UseTextOptions = true;
      this.transactionDebitColumn.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
      this.transactionDebitColumn.Caption = "Deposit";
      this.transactionDebitColumn.DisplayFormat.FormatString = "n2";
      this.transactionDebitColumn.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
      this.transactionDebitColumn.FieldName = "Debit";
      this.transactionDebitColumn.Name = "transactionDebitColumn";
      this.transactionDebitColumn.OptionsColumn.AllowEdit = false;
      this.transactionDebitColumn.OptionsColumn.AllowFocus = false;
      this.transactionDebitColumn.OptionsColumn.FixedWidth = true;
      this.transactionDebitColumn.Summary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
            new DevExpress.XtraGrid.GridColumnSummaryItem(DevExpress.Data.SummaryItemType.Sum, "Debit", "{0:n2}")});
      this.transactionDebitColumn.Visible = true;
      this.transactionDebitColumn.VisibleIndex = 6;
      this.transactionDebitColumn.Width = 100;
      // 
      // colTransactionReference
      // 
      this.colTransactionReference.Caption = "Journal Ref";
      this.colTransactionReference.FieldName = "TransactionReference";
      this.colTransactionReference.Name = "colTransactionReference";
      this.colTransactionReference.Visible = true;
      this.colTransactionReference.VisibleIndex = 2;
      this.colTransactionReference.Width = 49;
      // 
      // transactionCreditColumn
      // 
      this.transactionCreditColumn.AppearanceCell.Options.UseTextOptions = true;
      this.transactionCreditColumn.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
      this.transactionCreditColumn.AppearanceHeader.Options.UseTextOptions = true;
      this.transactionCreditColumn.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
      this.transactionCreditColumn.Caption = "Withdrawal";
      this.transactionCreditColumn.DisplayFormat.FormatString = "n2";
      this.transactionCreditColumn.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
      this.transactionCreditColumn.FieldName = "Credit";
      this.transactionCreditColumn.Name = "transactionCreditColumn";
      this.transactionCreditColumn.OptionsColumn.AllowEdit = false;
      this.transactionCreditColumn.OptionsColumn.AllowFocus = false;
      this.transactionCreditColumn.OptionsColumn.FixedWidth = true;
      this.transactionCreditColumn.Summary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
            new DevExpress.XtraGrid.GridColumnSummaryItem(DevExpress.Data.SummaryItemType.Sum, "Credit", "{0:n2}")});
      this.transactionCreditColumn.Visible = true;
      this.transactionCreditColumn.VisibleIndex = 7;
      this.transactionCreditColumn.Width = 100;
      // 
      // colPaymentDisplayName
      // 
      this.colPaymentDisplayName.Caption = "Payment By";
      this.colPaymentDisplayName.FieldName = "PaymentDisplayName";
      this.colPaymentDisplayName.Name = "colPaymentDisplayName";
      this.colPaymentDisplayName.OptionsColumn.AllowEdit = false;
      this.colPaymentDisplayName.OptionsColumn.AllowFocus = false;
      // 
      // colPaymentReference
      // 
      this.colPaymentReference.Caption = "Payment Ref";
      this.colPaymentReference.FieldName = "PaymentReference";
      this.colPaymentReference.Name = "colPaymentReference";
      this.colPaymentReference.Visible = true;
      this.colPaymentReference.VisibleIndex = 3;
      this.colPaymentReference.Width = 49;
      // 
      // colPaymentTypeName
      // 
      this.colPaymentTypeName.Caption = "Payment Method";
      this.colPaymentTypeName.FieldName = "PaymentTypeName";
      this.colPaymentTypeName.Name = "colPaymentTypeName";
      // 
      // colMatterNumbers
      // 
      this.colMatterNumbers.Caption = "Matter(s)";
      this.colMatterNumbers.FieldName = "MatterNumbers";
      this.colMatterNumbers.Name = "colMatterNumbers";
      this.colMatterNumbers.OptionsColumn.ReadOnly = true;
      // 
      // splitContainerControl1
      // 
      this.splitContainerControl1.Dock = System.Windows.Forms.DockStyle.Fill;
      this.splitContainerControl1.Horizontal = false;
      this.splitContainerControl1.Location = new System.Drawing.Point(0, 0);
      this.splitContainerControl1.Name = "splitContainerControl1";
      // 
      // splitContainerControl1.Panel1
      // 
      this.splitContainerControl1.Panel1.Controls.Add(this.adjustmentGroupBox);
      this.splitContainerControl1.Panel1.Text = "Panel1";
      // 
      // splitContainerControl1.Panel2
      // 
      this.splitContainerControl1.Panel2.Controls.Add(this.unpostedGroupControl);
      this.splitContainerControl1.Panel2.Text = "Panel2";
      this.splitContainerControl1.Size = new System.Drawing.Size(1041, 250);
      this.splitContainerControl1.SplitterPosition = 136;
      this.splitContainerControl1.TabIndex = 1;
      // 
      // adjustmentGroupBox
      // 
      this.adjustmentGroupBox.AppearanceCaption.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
      this.adjustmentGroupBox.AppearanceCaption.Options.UseFont = true;
      this.adjustmentGroupBox.Controls.Add(this.adjustmentGridControl);
      this.adjustmentGroupBox.Dock = System.Windows.Forms.DockStyle.Fill;
      this.adjustmentGroupBox.Location = new System.Drawing.Point(0, 0);
      this.adjustmentGroupBox.Name = "adjustmentGroupBox";
      this.adjustmentGroupBox.Padding = new System.Windows.Forms.Padding(6);
      this.adjustmentGroupBox.Size = new System.Drawing.Size(1041, 136);
      this.adjustmentGroupBox.TabIndex = 0;
      this.adjustmentGroupBox.Text = "Adjustments";
      // 
      // adjustmentGridControl
      // 
      this.adjustmentGridControl.DataSource = this.adjustmentBindingSource;
      this.adjustmentGridControl.Dock = System.Windows.Forms.DockStyle.Fill;
      this.adjustmentGridControl.Location = new System.Drawing.Point(8, 29);
      this.adjustmentGridControl.MainView = this.adjustmentGridView;
      this.adjustmentGridControl.Name = "adjustmentGridControl";
      this.adjustmentGridControl.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.accountLookUpEdit,
            this.adjustmentTypeLookUpEdit,
            this.accountButtonEdit,
            this.allocateLodgeButtonEdit,
            this.allocateButtonEdit,
            this.lodgeButtonEdit,
            this.disabledButtonEdit});
      this.adjustmentGridControl.ShowOnlyPredefinedDetails = true;
      this.adjustmentGridControl.Size = new System.Drawing.Size(1025, 99);
      this.adjustmentGridControl.TabIndex = 0;
      this.adjustmentGridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.adjustmentGridView});
      // 
      // adjustmentGridView
      // 
      this.adjustmentGridView.Appearance.EvenRow.BackColor = System.Drawing.Color.WhiteSmoke;
      this.adjustmentGridView.Appearance.EvenRow.Options.UseBackColor = true;
      this.adjustmentGridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colAdjustmentType,
            this.colTransactionDate,
            this.colTargetAccount,
            this.colDescription1,
            this.colDebit,
            this.colCredit,
            this.colAllocateButton});
      this.adjustmentGridView.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFocus;
      this.adjustmentGridView.GridControl = this.adjustmentGridControl;
      this.adjustmentGridView.Name = "adjustmentGridView";
      this.adjustmentGridView.OptionsCustomization.AllowGroup = false;
      this.adjustmentGridView.OptionsMenu.EnableFooterMenu = false;
      this.adjustmentGridView.OptionsView.EnableAppearanceEvenRow = true;
      this.adjustmentGridView.OptionsView.NewItemRowPosition = DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.Top;
      this.adjustmentGridView.OptionsView.ShowButtonMode = DevExpress.XtraGrid.Views.Base.ShowButtonModeEnum.ShowAlways;
      this.adjustmentGridView.OptionsView.ShowFooter = true;
      this.adjustmentGridView.OptionsView.ShowGroupPanel = false;
      this.adjustmentGridView.CustomRowCellEdit += new DevExpress.XtraGrid.Views.Grid.CustomRowCellEditEventHandler(this.adjustmentGridView_CustomRowCellEdit);
      this.adjustmentGridView.KeyDown += new System.Windows.Forms.KeyEventHandler(this.adjustmentGridView_KeyDown);
      // 
      // colAdjustmentType
      // 
      this.colAdjustmentType.Caption = "Type";
      this.colAdjustmentType.ColumnEdit = this.adjustmentTypeLookUpEdit;
      this.colAdjustmentType.FieldName = "AdjustmentType";
      this.colAdjustmentType.Name = "colAdjustmentType";
      this.colAdjustmentType.Visible = true;
      this.colAdjustmentType.VisibleIndex = 0;
      this.colAdjustmentType.Width = 104;
      // 
      // adjustmentTypeLookUpEdit
      // 
      this.adjustmentTypeLookUpEdit.AutoHeight = false;
      this.adjustmentTypeLookUpEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
      this.adjustmentTypeLookUpEdit.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("DisplayName", "DisplayName", 67, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near, DevExpress.Data.ColumnSortOrder.None, DevExpress.Utils.DefaultBoolean.Default)});
      this.adjustmentTypeLookUpEdit.DataSource = this.adjustmentTypeBindingSource;
      this.adjustmentTypeLookUpEdit.DisplayMember = "DisplayName";
      this.adjustmentTypeLookUpEdit.Name = "adjustmentTypeLookUpEdit";
      this.adjustmentTypeLookUpEdit.NullText = "";
      this.adjustmentTypeLookUpEdit.ShowFooter = false;
      this.adjustmentTypeLookUpEdit.ShowHeader = false;
      this.adjustmentTypeLookUpEdit.ValueMember = "InternalValue";
      this.adjustmentTypeLookUpEdit.EditValueChanged += new System.EventHandler(this.adjustmentTypeLookUpEdit_EditValueChanged);
      // 
      // adjustmentTypeBindingSource
      // 
      this.adjustmentTypeBindingSource.DataSource = typeof(LANBEREX.Accounting.Interface.Constants.ReconciliationAdjustmentTypeInfo);
      // 
      // colTransactionDate
      // 
      this.colTransactionDate.Caption = "Transaction Date";
      this.colTransactionDate.FieldName = "TransactionDate";
      this.colTransactionDate.Name = "colTransactionDate";
      this.colTransactionDate.Visible = true;
      this.colTransactionDate.VisibleIndex = 1;
      this.colTransactionDate.Width = 120;
      // 
      // colTargetAccount
      // 
      this.colTargetAccount.Caption = "Account";
      this.colTargetAccount.ColumnEdit = this.accountButtonEdit;
      this.colTargetAccount.FieldName = "TargetAccount";
      this.colTargetAccount.Name = "colTargetAccount";
      this.colTargetAccount.Width = 116;
      // 
      // accountButtonEdit
      // 
      this.accountButtonEdit.AutoHeight = false;
      this.accountButtonEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
      this.accountButtonEdit.Name = "accountButtonEdit";
      // 
      // colDescription1
      // 
      this.colDescription1.Caption = "Description";
      this.colDescription1.FieldName = "Description";
      this.colDescription1.Name = "colDescription1";
      this.colDescription1.Visible = true;
      this.colDescription1.VisibleIndex = 2;
      this.colDescription1.Width = 270;
      // 
      // colDebit
      // 
      this.colDebit.AppearanceHeader.Options.UseTextOptions = true;
      this.colDebit.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
      this.colDebit.Caption = "Deposit";
      this.colDebit.DisplayFormat.FormatString = "n2";
      this.colDebit.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
      this.colDebit.FieldName = "Debit";
      this.colDebit.Name = "colDebit";
      this.colDebit.OptionsColumn.FixedWidth = true;
      this.colDebit.Summary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
            new DevExpress.XtraGrid.GridColumnSummaryItem(DevExpress.Data.SummaryItemType.Sum, "Debit", "{0:n2}")});
      this.colDebit.Visible = true;
      this.colDebit.VisibleIndex = 3;
      this.colDebit.Width = 100;
      // 
      // colCredit
      // 
      this.colCredit.AppearanceHeader.Options.UseTextOptions = true;
      this.colCredit.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
      this.colCredit.Caption = "Withdrawal";
      this.colCredit.DisplayFormat.FormatString = "n2";
      this.colCredit.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
      this.colCredit.FieldName = "Credit";
      this.colCredit.Name = "colCredit";
      this.colCredit.OptionsColumn.FixedWidth = true;
      this.colCredit.Summary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
            new DevExpress.XtraGrid.GridColumnSummaryItem(DevExpress.Data.SummaryItemType.Sum, "Credit", "{0:n2}")});
      this.colCredit.Visible = true;
      this.colCredit.VisibleIndex = 4;
      this.colCredit.Width = 100;
      // 
      // colAllocateButton
      // 
      this.colAllocateButton.AppearanceHeader.Options.UseTextOptions = true;
      this.colAllocateButton.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
      this.colAllocateButton.Caption = "Actions";
      this.colAllocateButton.Name = "colAllocateButton";
      this.colAllocateButton.OptionsColumn.FixedWidth = true;
      this.colAllocateButton.OptionsColumn.Printable = DevExpress.Utils.DefaultBoolean.False;
      this.colAllocateButton.OptionsColumn.ShowInExpressionEditor = false;
      this.colAllocateButton.Visible = true;
      this.colAllocateButton.VisibleIndex = 5;
      // 
      // accountLookUpEdit
      // 
      this.accountLookUpEdit.AutoHeight = false;
      this.accountLookUpEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
      this.accountLookUpEdit.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("AccountName", "Account Name", 72, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near, DevExpress.Data.ColumnSortOrder.None, DevExpress.Utils.DefaultBoolean.Default)});
      this.accountLookUpEdit.DataSource = this.accountBindingSource;
      this.accountLookUpEdit.DisplayMember = "AccountName";
      this.accountLookUpEdit.Name = "accountLookUpEdit";
      this.accountLookUpEdit.NullText = "";
      this.accountLookUpEdit.ShowFooter = false;
      this.accountLookUpEdit.ShowHeader = false;
      this.accountLookUpEdit.ValueMember = "AccountID";
      // 
      // allocateLodgeButtonEdit
      // 
      this.allocateLodgeButtonEdit.AutoHeight = false;
      toolTipTitleItem1.Text = "Allocate";
      toolTipItem1.LeftIndent = 6;
      toolTipItem1.Text = "Allocate this unallocated receipt to a now known allocation target.";
      superToolTip1.Items.Add(toolTipTitleItem1);
      superToolTip1.Items.Add(toolTipItem1);
      toolTipTitleItem2.Text = "Lodgement";
      toolTipItem2.LeftIndent = 6;
      toolTipItem2.Text = "Create a lodgement to gather allocation details from others.";
      superToolTip2.Items.Add(toolTipTitleItem2);
      superToolTip2.Items.Add(toolTipItem2);
      this.allocateLodgeButtonEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Right, "Allocate", -1, true, true, false, editorButtonImageOptions1, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject1, serializableAppearanceObject2, serializableAppearanceObject3, serializableAppearanceObject4, "", null, superToolTip1, DevExpress.Utils.ToolTipAnchor.Default),
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph, "Lodgement", -1, true, true, false, editorButtonImageOptions2, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject5, serializableAppearanceObject6, serializableAppearanceObject7, serializableAppearanceObject8, "", null, superToolTip2, DevExpress.Utils.ToolTipAnchor.Default)});
      this.allocateLodgeButtonEdit.Name = "allocateLodgeButtonEdit";
      this.allocateLodgeButtonEdit.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
      this.allocateLodgeButtonEdit.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.allocateButtonEdit_ButtonClick);
      // 
      // allocateButtonEdit
      // 
      this.allocateButtonEdit.AutoHeight = false;
      toolTipTitleItem3.Text = "Allocate";
      toolTipItem3.LeftIndent = 6;
      toolTipItem3.Text = "Post this transaction into the cashbook and allocate it appropriately.";
      superToolTip3.Items.Add(toolTipTitleItem3);
      superToolTip3.Items.Add(toolTipItem3);
      this.allocateButtonEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Right, "Allocate", -1, true, true, false, editorButtonImageOptions3, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject9, serializableAppearanceObject10, serializableAppearanceObject11, serializableAppearanceObject12, "", null, superToolTip3, DevExpress.Utils.ToolTipAnchor.Default),
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph, "", -1, true, false, false, editorButtonImageOptions4, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject13, serializableAppearanceObject14, serializableAppearanceObject15, serializableAppearanceObject16, "", null, null, DevExpress.Utils.ToolTipAnchor.Default)});
      this.allocateButtonEdit.Name = "allocateButtonEdit";
      this.allocateButtonEdit.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
      this.allocateButtonEdit.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.allocateButtonEdit_ButtonClick);
      // 
      // lodgeButtonEdit
      // 
      this.lodgeButtonEdit.AutoHeight = false;
      toolTipTitleItem4.Text = "Lodgement";
      toolTipItem4.LeftIndent = 6;
      toolTipItem4.Text = "Create a lodgement to gather allocation details from others.";
      superToolTip4.Items.Add(toolTipTitleItem4);
      superToolTip4.Items.Add(toolTipItem4);
      this.lodgeButtonEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph, "", -1, true, false, false, editorButtonImageOptions5, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject17, serializableAppearanceObject18, serializableAppearanceObject19, serializableAppearanceObject20, "", null, null, DevExpress.Utils.ToolTipAnchor.Default),
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph, "Lodgement", -1, true, true, false, editorButtonImageOptions6, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject21, serializableAppearanceObject22, serializableAppearanceObject23, serializableAppearanceObject24, "", null, superToolTip4, DevExpress.Utils.ToolTipAnchor.Default)});
      this.lodgeButtonEdit.Name = "lodgeButtonEdit";
      this.lodgeButtonEdit.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
      this.lodgeButtonEdit.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.allocateButtonEdit_ButtonClick);
      // 
      // disabledButtonEdit
      // 
      this.disabledButtonEdit.AutoHeight = false;
      this.disabledButtonEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph, "", -1, true, false, false, editorButtonImageOptions7, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject25, serializableAppearanceObject26, serializableAppearanceObject27, serializableAppearanceObject28, "", null, null, DevExpress.Utils.ToolTipAnchor.Default)});
      this.disabledButtonEdit.Name = "disabledButtonEdit";
      this.disabledButtonEdit.ReadOnly = true;
      this.disabledButtonEdit.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
      // 
      // unpostedGroupControl
      // 
      this.unpostedGroupControl.Controls.Add(this.unmatchedGridControl);
      this.unpostedGroupControl.Dock = System.Windows.Forms.DockStyle.Fill;
      this.unpostedGroupControl.Location = new System.Drawing.Point(0, 0);
      this.unpostedGroupControl.Name = "unpostedGroupControl";
      this.unpostedGroupControl.Size = new System.Drawing.Size(1041, 104);
      this.unpostedGroupControl.TabIndex = 0;
      this.unpostedGroupControl.Text = "Unposted Statement Items";
      // 
      // unmatchedGridControl
      // 
      this.unmatchedGridControl.DataSource = this.unmatchedBindingSource;
      this.unmatchedGridControl.Dock = System.Windows.Forms.DockStyle.Fill;
      this.unmatchedGridControl.Location = new System.Drawing.Point(2, 23);
      this.unmatchedGridControl.MainView = this.unmatchedGridView;
      this.unmatchedGridControl.Name = "unmatchedGridControl";
      this.unmatchedGridControl.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemLookUpEdit2,
            this.repositoryItemLookUpEdit1,
            this.repositoryItemButtonEdit1,
            this.repositoryItemButtonEdit2,
            this.repositoryItemButtonEdit3,
            this.repositoryItemButtonEdit4,
            this.repositoryItemButtonEdit5});
      this.unmatchedGridControl.ShowOnlyPredefinedDetails = true;
      this.unmatchedGridControl.Size = new System.Drawing.Size(1037, 79);
      this.unmatchedGridControl.TabIndex = 1;
      this.unmatchedGridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.unmatchedGridView});
      // 
      // unmatchedBindingSource
      // 
      this.unmatchedBindingSource.DataSource = typeof(LANBEREX.Accounting.Interface.DataTypes.BankFeedTransactionData);
      // 
      // unmatchedGridView
      // 
      this.unmatchedGridView.Appearance.EvenRow.BackColor = System.Drawing.Color.WhiteSmoke;
      this.unmatchedGridView.Appearance.EvenRow.Options.UseBackColor = true;
      this.unmatchedGridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colDate,
            this.colBankTransactionID,
            this.colAccountID,
            this.colBankCode,
            this.colAccountNumber,
            this.colType,
            this.colReference,
            this.colBankTransactionType,
            this.colOtherEntityName,
            this.colDescription2,
            this.colAmount,
            this.colPaymentMethodType,
            this.colPaymentReference1,
            this.colClearsInDays,
            this.colPostAsNew,
            this.colCompareDate,
            this.colLabelIds,
            this.colAllocationAccountID,
            this.colUnmatchedID,
            this.colIsMatched});
      this.unmatchedGridView.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFocus;
      this.unmatchedGridView.GridControl = this.unmatchedGridControl;
      this.unmatchedGridView.Name = "unmatchedGridView";
      this.unmatchedGridView.OptionsCustomization.AllowGroup = false;
      this.unmatchedGridView.OptionsMenu.EnableFooterMenu = false;
      this.unmatchedGridView.OptionsView.EnableAppearanceEvenRow = true;
      this.unmatchedGridView.OptionsView.NewItemRowPosition = DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.Top;
      this.unmatchedGridView.OptionsView.ShowButtonMode = DevExpress.XtraGrid.Views.Base.ShowButtonModeEnum.ShowAlways;
      this.unmatchedGridView.OptionsView.ShowFooter = true;
      this.unmatchedGridView.OptionsView.ShowGroupPanel = false;
      // 
      // colDate
      // 
      this.colDate.FieldName = "Date";
      this.colDate.Name = "colDate";
      this.colDate.Visible = true;
      this.colDate.VisibleIndex = 0;
      // 
      // colBankTransactionID
      // 
      this.colBankTransactionID.FieldName = "BankTransactionID";
      this.colBankTransactionID.Name = "colBankTransactionID";
      // 
      // colAccountID
      // 
      this.colAccountID.FieldName = "AccountID";
      this.colAccountID.Name = "colAccountID";
      this.colAccountID.Visible = true;
      this.colAccountID.VisibleIndex = 1;
      // 
      // colBankCode
      // 
      this.colBankCode.FieldName = "BankCode";
      this.colBankCode.Name = "colBankCode";
      this.colBankCode.Visible = true;
      this.colBankCode.VisibleIndex = 2;
      // 
      // colAccountNumber
      // 
      this.colAccountNumber.FieldName = "AccountNumber";
      this.colAccountNumber.Name = "colAccountNumber";
      this.colAccountNumber.Visible = true;
      this.colAccountNumber.VisibleIndex = 3;
      // 
      // colType
      // 
      this.colType.FieldName = "Type";
      this.colType.Name = "colType";
      this.colType.Visible = true;
      this.colType.VisibleIndex = 4;
      // 
      // colReference
      // 
      this.colReference.FieldName = "Reference";
      this.colReference.Name = "colReference";
      this.colReference.Visible = true;
      this.colReference.VisibleIndex = 5;
      // 
      // colBankTransactionType
      // 
      this.colBankTransactionType.FieldName = "BankTransactionType";
      this.colBankTransactionType.Name = "colBankTransactionType";
      this.colBankTransactionType.Visible = true;
      this.colBankTransactionType.VisibleIndex = 6;
      // 
      // colOtherEntityName
      // 
      this.colOtherEntityName.FieldName = "OtherEntityName";
      this.colOtherEntityName.Name = "colOtherEntityName";
      this.colOtherEntityName.Visible = true;
      this.colOtherEntityName.VisibleIndex = 7;
      // 
      // colDescription2
      // 
      this.colDescription2.FieldName = "Description";
      this.colDescription2.Name = "colDescription2";
      this.colDescription2.Visible = true;
      this.colDescription2.VisibleIndex = 8;
      // 
      // colAmount
      // 
      this.colAmount.DisplayFormat.FormatString = "n2";
      this.colAmount.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
      this.colAmount.FieldName = "Amount";
      this.colAmount.Name = "colAmount";
      this.colAmount.Visible = true;
      this.colAmount.VisibleIndex = 9;
      // 
      // colPaymentMethodType
      // 
      this.colPaymentMethodType.FieldName = "PaymentMethodType";
      this.colPaymentMethodType.Name = "colPaymentMethodType";
      this.colPaymentMethodType.Visible = true;
      this.colPaymentMethodType.VisibleIndex = 10;
      // 
      // colPaymentReference1
      // 
      this.colPaymentReference1.FieldName = "PaymentReference";
      this.colPaymentReference1.Name = "colPaymentReference1";
      // 
      // colClearsInDays
      // 
      this.colClearsInDays.FieldName = "ClearsInDays";
      this.colClearsInDays.Name = "colClearsInDays";
      this.colClearsInDays.Visible = true;
      this.colClearsInDays.VisibleIndex = 11;
      // 
      // colPostAsNew
      // 
      this.colPostAsNew.FieldName = "PostAsNew";
      this.colPostAsNew.Name = "colPostAsNew";
      // 
      // colCompareDate
      // 
      this.colCompareDate.FieldName = "CompareDate";
      this.colCompareDate.Name = "colCompareDate";
      // 
      // colLabelIds
      // 
      this.colLabelIds.FieldName = "LabelIds";
      this.colLabelIds.Name = "colLabelIds";
      // 
      // colAllocationAccountID
      // 
      this.colAllocationAccountID.FieldName = "AllocationAccountID";
      this.colAllocationAccountID.Name = "colAllocationAccountID";
      this.colAllocationAccountID.Visible = true;
      this.colAllocationAccountID.VisibleIndex = 12;
      // 
      // colUnmatchedID
      // 
      this.colUnmatchedID.FieldName = "UnmatchedID";
      this.colUnmatchedID.Name = "colUnmatchedID";
      // 
      // colIsMatched
      // 
      this.colIsMatched.FieldName = "IsMatched";
      this.colIsMatched.Name = "colIsMatched";
      // 
      // repositoryItemLookUpEdit2
      // 
      this.repositoryItemLookUpEdit2.AutoHeight = false;
      this.repositoryItemLookUpEdit2.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
      this.repositoryItemLookUpEdit2.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("AccountName", "Account Name", 72, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near, DevExpress.Data.ColumnSortOrder.None, DevExpress.Utils.DefaultBoolean.Default)});
      this.repositoryItemLookUpEdit2.DataSource = this.accountBindingSource;
      this.repositoryItemLookUpEdit2.DisplayMember = "AccountName";
      this.repositoryItemLookUpEdit2.Name = "repositoryItemLookUpEdit2";
      this.repositoryItemLookUpEdit2.NullText = "";
      this.repositoryItemLookUpEdit2.ShowFooter = false;
      this.repositoryItemLookUpEdit2.ShowHeader = false;
      this.repositoryItemLookUpEdit2.ValueMember = "AccountID";
      // 
      // repositoryItemLookUpEdit1
      // 
      this.repositoryItemLookUpEdit1.AutoHeight = false;
      this.repositoryItemLookUpEdit1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
      this.repositoryItemLookUpEdit1.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("DisplayName", "DisplayName", 67, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near, DevExpress.Data.ColumnSortOrder.None, DevExpress.Utils.DefaultBoolean.Default)});
      this.repositoryItemLookUpEdit1.DataSource = this.adjustmentTypeBindingSource;
      this.repositoryItemLookUpEdit1.DisplayMember = "DisplayName";
      this.repositoryItemLookUpEdit1.Name = "repositoryItemLookUpEdit1";
      this.repositoryItemLookUpEdit1.NullText = "";
      this.repositoryItemLookUpEdit1.ShowFooter = false;
      this.repositoryItemLookUpEdit1.ShowHeader = false;
      this.repositoryItemLookUpEdit1.ValueMember = "InternalValue";
      // 
      // repositoryItemButtonEdit1
      // 
      this.repositoryItemButtonEdit1.AutoHeight = false;
      this.repositoryItemButtonEdit1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
      this.repositoryItemButtonEdit1.Name = "repositoryItemButtonEdit1";
      // 
      // repositoryItemButtonEdit2
      // 
      this.repositoryItemButtonEdit2.AutoHeight = false;
      toolTipTitleItem5.Text = "Allocate";
      toolTipItem5.LeftIndent = 6;
      toolTipItem5.Text = "Allocate this unallocated receipt to a now known allocation target.";
      superToolTip5.Items.Add(toolTipTitleItem5);
      superToolTip5.Items.Add(toolTipItem5);
      toolTipTitleItem6.Text = "Lodgement";
      toolTipItem6.LeftIndent = 6;
      toolTipItem6.Text = "Create a lodgement to gather allocation details from others.";
      superToolTip6.Items.Add(toolTipTitleItem6);
      superToolTip6.Items.Add(toolTipItem6);
      this.repositoryItemButtonEdit2.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Right, "Allocate", -1, true, true, false, editorButtonImageOptions8, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject29, serializableAppearanceObject30, serializableAppearanceObject31, serializableAppearanceObject32, "", null, superToolTip5, DevExpress.Utils.ToolTipAnchor.Default),
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph, "Lodgement", -1, true, true, false, editorButtonImageOptions9, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject33, serializableAppearanceObject34, serializableAppearanceObject35, serializableAppearanceObject36, "", null, superToolTip6, DevExpress.Utils.ToolTipAnchor.Default)});
      this.repositoryItemButtonEdit2.Name = "repositoryItemButtonEdit2";
      this.repositoryItemButtonEdit2.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
      // 
      // repositoryItemButtonEdit3
      // 
      this.repositoryItemButtonEdit3.AutoHeight = false;
      toolTipTitleItem7.Text = "Allocate";
      toolTipItem7.LeftIndent = 6;
      toolTipItem7.Text = "Post this transaction into the cashbook and allocate it appropriately.";
      superToolTip7.Items.Add(toolTipTitleItem7);
      superToolTip7.Items.Add(toolTipItem7);
      this.repositoryItemButtonEdit3.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Right, "Allocate", -1, true, true, false, editorButtonImageOptions10, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject37, serializableAppearanceObject38, serializableAppearanceObject39, serializableAppearanceObject40, "", null, superToolTip7, DevExpress.Utils.ToolTipAnchor.Default),
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph, "", -1, true, false, false, editorButtonImageOptions11, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject41, serializableAppearanceObject42, serializableAppearanceObject43, serializableAppearanceObject44, "", null, null, DevExpress.Utils.ToolTipAnchor.Default)});
      this.repositoryItemButtonEdit3.Name = "repositoryItemButtonEdit3";
      this.repositoryItemButtonEdit3.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
      // 
      // repositoryItemButtonEdit4
      // 
      this.repositoryItemButtonEdit4.AutoHeight = false;
      toolTipTitleItem8.Text = "Lodgement";
      toolTipItem8.LeftIndent = 6;
      toolTipItem8.Text = "Create a lodgement to gather allocation details from others.";
      superToolTip8.Items.Add(toolTipTitleItem8);
      superToolTip8.Items.Add(toolTipItem8);
      this.repositoryItemButtonEdit4.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph, "", -1, true, false, false, editorButtonImageOptions12, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject45, serializableAppearanceObject46, serializableAppearanceObject47, serializableAppearanceObject48, "", null, null, DevExpress.Utils.ToolTipAnchor.Default),
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph, "Lodgement", -1, true, true, false, editorButtonImageOptions13, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject49, serializableAppearanceObject50, serializableAppearanceObject51, serializableAppearanceObject52, "", null, superToolTip8, DevExpress.Utils.ToolTipAnchor.Default)});
      this.repositoryItemButtonEdit4.Name = "repositoryItemButtonEdit4";
      this.repositoryItemButtonEdit4.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
      // 
      // repositoryItemButtonEdit5
      // 
      this.repositoryItemButtonEdit5.AutoHeight = false;
      this.repositoryItemButtonEdit5.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph, "", -1, true, false, false, editorButtonImageOptions14, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject53, serializableAppearanceObject54, serializableAppearanceObject55, serializableAppearanceObject56, "", null, null, DevExpress.Utils.ToolTipAnchor.Default)});
      this.repositoryItemButtonEdit5.Name = "repositoryItemButtonEdit5";
      this.repositoryItemButtonEdit5.ReadOnly = true;
      this.repositoryItemButtonEdit5.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
      // 
      // ribbonControl1
      // 
      this.ribbonControl1.ApplicationButtonText = null;
      this.ribbonControl1.ExpandCollapseItem.Id = 0;
      this.ribbonControl1.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.ribbonControl1.ExpandCollapseItem,
            this.ribbonControl1.SearchEditItem,
            this.reconcileBarButtonItem,
            this.printBarButtonItem,
            this.tabBarCheckItem,
            this.reconcileEntryBarButton,
            this.unreconcileEntryBarButton,
            this.saveDraftBarButton,
            this.reloadBarButtonItem,
            this.printDraftReconciliationButton,
            this.unpresentedChequesButton});
      this.ribbonControl1.Location = new System.Drawing.Point(0, 0);
      this.ribbonControl1.MaxItemId = 1;
      this.ribbonControl1.Name = "ribbonControl1";
      this.ribbonControl1.Pages.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPage[] {
            this.ribbonPage1});
      this.ribbonControl1.Size = new System.Drawing.Size(1047, 126);
      this.ribbonControl1.ToolbarLocation = DevExpress.XtraBars.Ribbon.RibbonQuickAccessToolbarLocation.Hidden;
      this.ribbonControl1.Visible = false;
      // 
      // reconcileBarButtonItem
      // 
      this.reconcileBarButtonItem.Caption = "Reconcile";
      this.reconcileBarButtonItem.Id = 0;
      this.reconcileBarButtonItem.ImageOptions.Image = global::LANBEREX.SmartClient.Accounting.IconResources.BankReconciliation_32;
      this.reconcileBarButtonItem.Name = "reconcileBarButtonItem";
      this.reconcileBarButtonItem.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
      this.reconcileBarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.reconcileBarButtonItem_ItemClick);
      // 
      // printBarButtonItem
      // 
      this.printBarButtonItem.ActAsDropDown = true;
      this.printBarButtonItem.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.DropDown;
      this.printBarButtonItem.Caption = "Print Report";
      this.printBarButtonItem.DropDownControl = this.printPopupMenu;
      this.printBarButtonItem.Id = 1;
      this.printBarButtonItem.ImageOptions.Image = global::LANBEREX.SmartClient.Accounting.Properties.Resources.printer2;
      this.printBarButtonItem.ImageOptions.LargeImage = global::LANBEREX.SmartClient.Accounting.Properties.Resources.printer1;
      this.printBarButtonItem.Name = "printBarButtonItem";
      this.printBarButtonItem.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
      this.printBarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.printBarButtonItem_ItemClick);
      // 
      // printPopupMenu
      // 
      this.printPopupMenu.ItemLinks.Add(this.printDraftReconciliationButton);
      this.printPopupMenu.ItemLinks.Add(this.unpresentedChequesButton);
      this.printPopupMenu.Name = "printPopupMenu";
      this.printPopupMenu.Ribbon = this.ribbonControl1;
      // 
      // printDraftReconciliationButton
      // 
      this.printDraftReconciliationButton.Caption = "Draft Reconciliation";
      this.printDraftReconciliationButton.Id = 8;
      this.printDraftReconciliationButton.Name = "printDraftReconciliationButton";
      this.printDraftReconciliationButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.printDraftReconciliationButton_ItemClick);
      // 
      // unpresentedChequesButton
      // 
      this.unpresentedChequesButton.Caption = "Unpresented Cheques";
      this.unpresentedChequesButton.Id = 9;
      this.unpresentedChequesButton.Name = "unpresentedChequesButton";
      this.unpresentedChequesButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.unpresentedChequesButton_ItemClick);
      // 
      // tabBarCheckItem
      // 
      this.tabBarCheckItem.Caption = "Reconciliation Workspace";
      this.tabBarCheckItem.Id = 2;
      this.tabBarCheckItem.ImageOptions.Image = global::LANBEREX.SmartClient.Accounting.Properties.Resources.books_preferences1;
      this.tabBarCheckItem.ImageOptions.LargeImage = global::LANBEREX.SmartClient.Accounting.Properties.Resources.books_preferences;
      this.tabBarCheckItem.Name = "tabBarCheckItem";
      this.tabBarCheckItem.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
      // 
      // reconcileEntryBarButton
      // 
      this.reconcileEntryBarButton.Caption = "Reconcile";
      this.reconcileEntryBarButton.Id = 3;
      this.reconcileEntryBarButton.Name = "reconcileEntryBarButton";
      this.reconcileEntryBarButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.reconcileEntryBarButton_ItemClick);
      // 
      // unreconcileEntryBarButton
      // 
      this.unreconcileEntryBarButton.Caption = "Unreconcile";
      this.unreconcileEntryBarButton.Id = 4;
      this.unreconcileEntryBarButton.Name = "unreconcileEntryBarButton";
      this.unreconcileEntryBarButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.unreconcileEntryBarButton_ItemClick);
      // 
      // saveDraftBarButton
      // 
      this.saveDraftBarButton.Caption = "Save Draft";
      this.saveDraftBarButton.Id = 5;
      this.saveDraftBarButton.ImageOptions.Image = global::LANBEREX.SmartClient.Accounting.IconResources.BankReconciliation_Draft_16;
      this.saveDraftBarButton.ImageOptions.LargeImage = global::LANBEREX.SmartClient.Accounting.IconResources.BankReconciliation_Draft_32;
      this.saveDraftBarButton.Name = "saveDraftBarButton";
      this.saveDraftBarButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.saveDraftBarButton_ItemClick);
      // 
      // reloadBarButtonItem
      // 
      this.reloadBarButtonItem.Caption = "Reload Entries";
      this.reloadBarButtonItem.Id = 6;
      this.reloadBarButtonItem.ImageOptions.Image = global::LANBEREX.SmartClient.Accounting.IconResources.Refresh_16;
      this.reloadBarButtonItem.ImageOptions.LargeImage = global::LANBEREX.SmartClient.Accounting.IconResources.Refresh_32;
      this.reloadBarButtonItem.Name = "reloadBarButtonItem";
      toolTipTitleItem9.Text = "Reload Entries";
      toolTipItem9.LeftIndent = 6;
      toolTipItem9.Text = "If new transactions have been added, this will display them.";
      superToolTip9.Items.Add(toolTipTitleItem9);
      superToolTip9.Items.Add(toolTipItem9);
      this.reloadBarButtonItem.SuperTip = superToolTip9;
      this.reloadBarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.reloadBarButtonItem_ItemClick);
      // 
      // ribbonPage1
      // 
      this.ribbonPage1.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] {
            this.supplierRibbonPageGroup});
      this.ribbonPage1.Name = "ribbonPage1";
      this.ribbonPage1.Text = "Bank Reconciliation";
      // 
      // supplierRibbonPageGroup
      // 
      this.supplierRibbonPageGroup.AllowTextClipping = false;
      this.supplierRibbonPageGroup.CaptionButtonVisible = DevExpress.Utils.DefaultBoolean.False;
      this.supplierRibbonPageGroup.ItemLinks.Add(this.reconcileBarButtonItem);
      this.supplierRibbonPageGroup.ItemLinks.Add(this.saveDraftBarButton, true);
      this.supplierRibbonPageGroup.ItemLinks.Add(this.reloadBarButtonItem);
      this.supplierRibbonPageGroup.ItemLinks.Add(this.printBarButtonItem, true, "", "", true);
      this.supplierRibbonPageGroup.Name = "supplierRibbonPageGroup";
      this.supplierRibbonPageGroup.Text = "Reconciliation Tasks";
      // 
      // reconcilePopupMenu
      // 
      this.reconcilePopupMenu.ItemLinks.Add(this.reconcileEntryBarButton);
      this.reconcilePopupMenu.ItemLinks.Add(this.unreconcileEntryBarButton);
      this.reconcilePopupMenu.Name = "reconcilePopupMenu";
      this.reconcilePopupMenu.Ribbon = this.ribbonControl1;
      // 
      // adjustBankBalanceToolTip
      // 
      this.adjustBankBalanceToolTip.ToolTipIcon = System.Windows.Forms.ToolTipIcon.Info;
      this.adjustBankBalanceToolTip.ToolTipTitle = "The balance is calculated using the following formula";
      // 
      // ReconcileActionView
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
      this.Controls.Add(this.groupControl1);
      this.Controls.Add(this.ribbonControl1);
      this.Name = "ReconcileActionView";
      this.Size = new System.Drawing.Size(1047, 741);
      ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.journalEntryBindingSource)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.adjustmentBindingSource)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.accountBindingSource)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).EndInit();
      this.groupControl1.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.parametersGroupBox)).EndInit();
      this.parametersGroupBox.ResumeLayout(false);
      this.parametersGroupBox.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.unpostedBalanceTextEdit.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.outOfBalanceTextEdit.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.originalBookBalanceTextEdit.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.reconciliationBindingSource)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.adjustedBankBalanceTextEdit.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.lastReconciledDateTextEdit.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.bankStatementDate.Properties.CalendarTimeProperties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.bankStatementDate.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.statementBalanceTextBox.Properties)).EndInit();
      this.splitContainer.Panel1.ResumeLayout(false);
      this.splitContainer.Panel2.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.splitContainer)).EndInit();
      this.splitContainer.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.journalEntryListPanel)).EndInit();
      this.journalEntryListPanel.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.journalEntryGridControl)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.journalEntryDataGridView)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1.Panel1)).EndInit();
      this.splitContainerControl1.Panel1.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1.Panel2)).EndInit();
      this.splitContainerControl1.Panel2.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1)).EndInit();
      this.splitContainerControl1.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.adjustmentGroupBox)).EndInit();
      this.adjustmentGroupBox.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.adjustmentGridControl)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.adjustmentGridView)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.adjustmentTypeLookUpEdit)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.adjustmentTypeBindingSource)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.accountButtonEdit)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.accountLookUpEdit)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.allocateLodgeButtonEdit)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.allocateButtonEdit)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.lodgeButtonEdit)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.disabledButtonEdit)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.unpostedGroupControl)).EndInit();
      this.unpostedGroupControl.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.unmatchedGridControl)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.unmatchedBindingSource)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.unmatchedGridView)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.repositoryItemLookUpEdit2)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.repositoryItemLookUpEdit1)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.repositoryItemButtonEdit1)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.repositoryItemButtonEdit2)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.repositoryItemButtonEdit3)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.repositoryItemButtonEdit4)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.repositoryItemButtonEdit5)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.ribbonControl1)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.printPopupMenu)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.reconcilePopupMenu)).EndInit();
      this.ResumeLayout(false);
      this.PerformLayout();

    }

    #endregion

    private System.Windows.Forms.BindingSource journalEntryBindingSource;
    private System.Windows.Forms.BindingSource adjustmentBindingSource;
    private System.Windows.Forms.BindingSource accountBindingSource;
    private DevExpress.XtraEditors.GroupControl groupControl1;
    private DevExpress.XtraEditors.GroupControl parametersGroupBox;
    private DevExpress.XtraEditors.DateEdit bankStatementDate;
    private DevExpress.XtraEditors.TextEdit statementBalanceTextBox;
    private System.Windows.Forms.Label lastReconciledDateLabel;
    private System.Windows.Forms.Label bankStatementDateLabel;
    private System.Windows.Forms.Label statementBalanceLabel;
    private System.Windows.Forms.Label calculatedBalanceLabel;
    private System.Windows.Forms.SplitContainer splitContainer;
    private DevExpress.XtraEditors.GroupControl journalEntryListPanel;
    private DevExpress.XtraGrid.GridControl journalEntryGridControl;
    private DevExpress.XtraGrid.Views.Grid.GridView journalEntryDataGridView;
    private DevExpress.XtraGrid.Columns.GridColumn colReconcile;
    private DevExpress.XtraGrid.Columns.GridColumn colEntryDate;
    private DevExpress.XtraGrid.Columns.GridColumn colOtherParty;
    private DevExpress.XtraGrid.Columns.GridColumn colDescription;
    private DevExpress.XtraGrid.Columns.GridColumn transactionDebitColumn;
    private DevExpress.XtraGrid.Columns.GridColumn transactionCreditColumn;
    private DevExpress.XtraEditors.GroupControl adjustmentGroupBox;
    private DevExpress.XtraGrid.GridControl adjustmentGridControl;
    private DevExpress.XtraGrid.Views.Grid.GridView adjustmentGridView;
    private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit accountLookUpEdit;
    private System.Windows.Forms.Label outOfBalanceLabel;
    private DevExpress.XtraBars.Ribbon.RibbonControl ribbonControl1;
    private DevExpress.XtraBars.BarButtonItem reconcileBarButtonItem;
    private DevExpress.XtraBars.BarButtonItem printBarButtonItem;
    private DevExpress.XtraBars.Ribbon.RibbonPage ribbonPage1;
    private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroup1;
    private DevExpress.XtraBars.BarCheckItem tabBarCheckItem;
    private DevExpress.XtraGrid.Columns.GridColumn colTransactionDate;
    private DevExpress.XtraGrid.Columns.GridColumn colAdjustmentType;
    private DevExpress.XtraGrid.Columns.GridColumn colTargetAccount;
    private System.Windows.Forms.BindingSource adjustmentTypeBindingSource;
    private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit adjustmentTypeLookUpEdit;
    private DevExpress.XtraGrid.Columns.GridColumn colDescription1;
    private DevExpress.XtraEditors.TextEdit lastReconciledDateTextEdit;
    private DevExpress.XtraEditors.TextEdit adjustedBankBalanceTextEdit;
    private DevExpress.XtraEditors.TextEdit outOfBalanceTextEdit;
    private System.Windows.Forms.BindingSource reconciliationBindingSource;
    private DevExpress.XtraEditors.TextEdit originalBookBalanceTextEdit;
    private System.Windows.Forms.Label label1;
    private DevExpress.XtraBars.PopupMenu reconcilePopupMenu;
    private DevExpress.XtraBars.BarButtonItem reconcileEntryBarButton;
    private DevExpress.XtraBars.BarButtonItem unreconcileEntryBarButton;
    private DevExpress.XtraGrid.Columns.GridColumn colPaymentDisplayName;
    private DevExpress.XtraBars.BarButtonItem saveDraftBarButton;
    private DevExpress.XtraGrid.Columns.GridColumn colPaymentReference;
    private DevExpress.XtraGrid.Columns.GridColumn colPaymentTypeName;
    private DevExpress.XtraGrid.Columns.GridColumn colTransactionReference;
    private DevExpress.XtraBars.BarButtonItem reloadBarButtonItem;
    private DevExpress.XtraBars.BarButtonItem printDraftReconciliationButton;
    private DevExpress.XtraBars.BarButtonItem unpresentedChequesButton;
    private DevExpress.XtraBars.PopupMenu printPopupMenu;
    private DevExpress.XtraBars.Ribbon.RibbonPageGroup supplierRibbonPageGroup;
    private DevExpress.XtraGrid.Columns.GridColumn colOriginalDate;
    private DevExpress.XtraGrid.Columns.GridColumn colDebit;
    private DevExpress.XtraGrid.Columns.GridColumn colCredit;
    private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit accountButtonEdit;
    private DevExpress.XtraGrid.Columns.GridColumn colAllocateButton;
    private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit allocateLodgeButtonEdit;
    private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit allocateButtonEdit;
    private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit lodgeButtonEdit;
    private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit disabledButtonEdit;
    private System.Windows.Forms.ToolTip adjustBankBalanceToolTip;
    private DevExpress.XtraGrid.Columns.GridColumn colMatterNumbers;
    private DevExpress.XtraGrid.Columns.GridColumn colAccountCodes;
    private DevExpress.XtraEditors.SplitContainerControl splitContainerControl1;
    private DevExpress.XtraEditors.GroupControl unpostedGroupControl;
    private DevExpress.XtraGrid.GridControl unmatchedGridControl;
    private DevExpress.XtraGrid.Views.Grid.GridView unmatchedGridView;
    private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit repositoryItemLookUpEdit1;
    private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit repositoryItemButtonEdit1;
    private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit repositoryItemLookUpEdit2;
    private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit repositoryItemButtonEdit2;
    private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit repositoryItemButtonEdit3;
    private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit repositoryItemButtonEdit4;
    private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit repositoryItemButtonEdit5;
    private System.Windows.Forms.BindingSource unmatchedBindingSource;
    private DevExpress.XtraEditors.TextEdit unpostedBalanceTextEdit;
    private System.Windows.Forms.Label label2;
    private DevExpress.XtraGrid.Columns.GridColumn colDate;
    private DevExpress.XtraGrid.Columns.GridColumn colBankTransactionID;
    private DevExpress.XtraGrid.Columns.GridColumn colAccountID;
    private DevExpress.XtraGrid.Columns.GridColumn colBankCode;
    private DevExpress.XtraGrid.Columns.GridColumn colAccountNumber;
    private DevExpress.XtraGrid.Columns.GridColumn colType;
    private DevExpress.XtraGrid.Columns.GridColumn colReference;
    private DevExpress.XtraGrid.Columns.GridColumn colBankTransactionType;
    private DevExpress.XtraGrid.Columns.GridColumn colOtherEntityName;
    private DevExpress.XtraGrid.Columns.GridColumn colDescription2;
    private DevExpress.XtraGrid.Columns.GridColumn colAmount;
    private DevExpress.XtraGrid.Columns.GridColumn colPaymentMethodType;
    private DevExpress.XtraGrid.Columns.GridColumn colPaymentReference1;
    private DevExpress.XtraGrid.Columns.GridColumn colClearsInDays;
    private DevExpress.XtraGrid.Columns.GridColumn colPostAsNew;
    private DevExpress.XtraGrid.Columns.GridColumn colCompareDate;
    private DevExpress.XtraGrid.Columns.GridColumn colLabelIds;
    private DevExpress.XtraGrid.Columns.GridColumn colAllocationAccountID;
    private DevExpress.XtraGrid.Columns.GridColumn colUnmatchedID;
    private DevExpress.XtraGrid.Columns.GridColumn colIsMatched;
  }
}

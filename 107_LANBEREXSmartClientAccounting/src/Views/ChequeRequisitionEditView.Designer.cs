namespace LANBEREX.SmartClient.Accounting.Views
{
    partial class ChequeRequisitionEditView
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.Label stageLabel;
            System.Windows.Forms.Label disbursementCategoryLabel;
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ChequeRequisitionEditView));
            DevExpress.Utils.SuperToolTip superToolTip2 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem2 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem2 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip3 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem3 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem3 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip4 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem4 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem4 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip5 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem5 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem5 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip6 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem6 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem6 = new DevExpress.Utils.ToolTipItem();
            this.amountTextEdit = new DevExpress.XtraEditors.TextEdit();
            this.requisitionBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.amountLabel = new DevExpress.XtraEditors.LabelControl();
            this.requisitionTypeLabel = new DevExpress.XtraEditors.LabelControl();
            this.beingForMemoEdit = new DevExpress.XtraEditors.MemoEdit();
            this.beingForLabel = new DevExpress.XtraEditors.LabelControl();
            this.matterButtonEdit = new DevExpress.XtraEditors.ButtonEdit();
            this.matterLabel = new DevExpress.XtraEditors.LabelControl();
            this.statusReasonMemoEdit = new DevExpress.XtraEditors.MemoEdit();
            this.statusLookUpEdit = new DevExpress.XtraEditors.LookUpEdit();
            this.requisitionStatusBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.statusLabel = new DevExpress.XtraEditors.LabelControl();
            this.reasonLabel = new DevExpress.XtraEditors.LabelControl();
            this.statusHistoryMemoEdit = new DevExpress.XtraEditors.MemoEdit();
            this.statusHistoryLabel = new DevExpress.XtraEditors.LabelControl();
            this.requiredOnDateEdit = new DevExpress.XtraEditors.DateEdit();
            this.requiredOnLabel = new DevExpress.XtraEditors.LabelControl();
            this.statusGroupControl = new DevExpress.XtraEditors.GroupControl();
            this.sendForApprovalGroupControl = new DevExpress.XtraEditors.GroupControl();
            this.approverComboBoxEdit = new DevExpress.XtraEditors.ComboBoxEdit();
            this.ribbonControl = new DevExpress.XtraBars.Ribbon.RibbonControl();
            this.saveBarButton = new DevExpress.XtraBars.BarButtonItem();
            this.cancelBarButton = new DevExpress.XtraBars.BarButtonItem();
            this.paymentRequisitionRibbon = new DevExpress.XtraBars.Ribbon.RibbonPage();
            this.requisitionRibbonPageGroup = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.approverLabel = new DevExpress.XtraEditors.LabelControl();
            this.changeOwnerButton = new DevExpress.XtraEditors.SimpleButton();
            this.labelControl24 = new DevExpress.XtraEditors.LabelControl();
            this.userOrGroupLabel = new DevExpress.XtraEditors.LabelControl();
            this.currentStatusLabel = new DevExpress.XtraEditors.LabelControl();
            this.requisitionInfoGroupControl = new DevExpress.XtraEditors.GroupControl();
            this.memoEdit2 = new DevExpress.XtraEditors.MemoEdit();
            this.notesLabel = new DevExpress.XtraEditors.LabelControl();
            this.categoryLookUpEdit = new DevExpress.XtraEditors.LookUpEdit();
            this.disbursementCategoryBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.stageTreeLookUpEdit = new DevExpress.XtraEditors.TreeListLookUpEdit();
            this.billingStageBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.treeListLookUpEdit1TreeList = new DevExpress.XtraTreeList.TreeList();
            this.colStageName = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.colDescription = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.colDisbursementCategoryID = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.disbursementCategoryRepositoryItemLookUpEdit = new DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit();
            stageLabel = new System.Windows.Forms.Label();
            disbursementCategoryLabel = new System.Windows.Forms.Label();
            this.disbursementPanelControl = new DevExpress.XtraEditors.PanelControl();
            this.disbursementButtonEdit = new DevExpress.XtraEditors.ButtonEdit();
            this.disbursementLabel = new DevExpress.XtraEditors.LabelControl();
            this.supplierAddressMemoEdit = new DevExpress.XtraEditors.MemoEdit();
            this.supplierButtonEdit = new DevExpress.XtraEditors.ButtonEdit();
            this.requisitionTypeLookUpEdit = new DevExpress.XtraEditors.LookUpEdit();
            this.requisitionTypeBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.currentStatusLookUpEdit = new DevExpress.XtraEditors.LookUpEdit();
            this.taxCodeLookUpEdit = new DevExpress.XtraEditors.LookUpEdit();
            this.taxCodeBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.payeeAddressMemoEdit = new DevExpress.XtraEditors.MemoEdit();
            this.addressLabel = new System.Windows.Forms.Label();
            this.payeeButtonEdit = new DevExpress.XtraEditors.ButtonEdit();
            this.supplierLabel = new System.Windows.Forms.Label();
            this.totalAmountTextEdit = new DevExpress.XtraEditors.TextEdit();
            this.taxAmountTextEdit = new DevExpress.XtraEditors.TextEdit();
            this.totalAmountLabel = new DevExpress.XtraEditors.LabelControl();
            this.preApprovalCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.taxInclusiveCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.labelControl16 = new DevExpress.XtraEditors.LabelControl();
            this.taxCodeLabel = new DevExpress.XtraEditors.LabelControl();
            this.matterPanelControl = new DevExpress.XtraEditors.PanelControl();
            this.accountPanelControl = new DevExpress.XtraEditors.PanelControl();
            this.divisionLookUpEdit = new DevExpress.XtraEditors.LookUpEdit();
            this.divisionsBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.divisionLabel = new DevExpress.XtraEditors.LabelControl();
            this.matterBalancePanelControl = new DevExpress.XtraEditors.PanelControl();
            this.ledgerBalanceLabel = new DevExpress.XtraEditors.LabelControl();
            this.balanceLabel = new DevExpress.XtraEditors.LabelControl();
            this.journalAccountGroupControl = new DevExpress.XtraEditors.GroupControl();
            this.accountBalanceTextEdit = new DevExpress.XtraEditors.TextEdit();
            this.accountBalanceLabelControl = new DevExpress.XtraEditors.LabelControl();
            this.advancedTxButton = new DevExpress.XtraEditors.SimpleButton();
            this.journalTextEdit = new DevExpress.XtraEditors.TextEdit();
            this.accountLookUpEdit = new DevExpress.XtraEditors.LookUpEdit();
            this.accountBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.accountLabel = new DevExpress.XtraEditors.LabelControl();
            this.journalLabel = new DevExpress.XtraEditors.LabelControl();
            this.transactionDateEdit = new DevExpress.XtraEditors.DateEdit();
            this.accountTransactionDateLabel = new DevExpress.XtraEditors.LabelControl();
            this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
            this.cancelButton = new DevExpress.XtraEditors.SimpleButton();
            this.commitButton = new DevExpress.XtraEditors.SimpleButton();
            this.requisitionInfoGroupScroller = new DevExpress.XtraEditors.XtraScrollableControl();
            this.invoiceDetailsGroupControl = new DevExpress.XtraEditors.GroupControl();
            this.dueDateLabel = new DevExpress.XtraEditors.LabelControl();
            this.dueDateDateEdit = new DevExpress.XtraEditors.DateEdit();
            this.invoiceReferenceTextEdit = new DevExpress.XtraEditors.TextEdit();
            this.invoiceMemoEdit = new DevExpress.XtraEditors.MemoEdit();
            this.invoiceDateLabel = new DevExpress.XtraEditors.LabelControl();
            this.invoiceNoLabel = new System.Windows.Forms.Label();
            this.descriptionLabel = new System.Windows.Forms.Label();
            this.invoiceDateEdit = new DevExpress.XtraEditors.DateEdit();
            this.groupControl1 = new DevExpress.XtraEditors.GroupControl();
            this.matterBalancePanel = new DevExpress.XtraEditors.GroupControl();
            this.leftPanelControl = new DevExpress.XtraEditors.PanelControl();
            this.attachmentsGroupControl = new DevExpress.XtraEditors.GroupControl();
            this.groupControl4 = new DevExpress.XtraEditors.GroupControl();
            this.chequeRequisitionInstructionsLabel = new DevExpress.XtraEditors.LabelControl();
            this.fundsWarningLabel = new DevExpress.XtraEditors.LabelControl();
            this.fundsWarningMemoEdit = new DevExpress.XtraEditors.MemoEdit();
            this.matterAccountSummaryBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.journalBindingSource = new System.Windows.Forms.BindingSource(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.amountTextEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.requisitionBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.beingForMemoEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.matterButtonEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.statusReasonMemoEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.statusLookUpEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.requisitionStatusBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.statusHistoryMemoEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.requiredOnDateEdit.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.requiredOnDateEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.statusGroupControl)).BeginInit();
            this.statusGroupControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.sendForApprovalGroupControl)).BeginInit();
            this.sendForApprovalGroupControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.approverComboBoxEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ribbonControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.requisitionInfoGroupControl)).BeginInit();
            this.requisitionInfoGroupControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.memoEdit2.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.categoryLookUpEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.disbursementCategoryBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.stageTreeLookUpEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.billingStageBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.treeListLookUpEdit1TreeList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.disbursementCategoryRepositoryItemLookUpEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.disbursementPanelControl)).BeginInit();
            this.disbursementPanelControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.disbursementButtonEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.supplierAddressMemoEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.supplierButtonEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.requisitionTypeLookUpEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.requisitionTypeBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.currentStatusLookUpEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.taxCodeLookUpEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.taxCodeBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.payeeAddressMemoEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.payeeButtonEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.totalAmountTextEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.taxAmountTextEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.preApprovalCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.taxInclusiveCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.matterPanelControl)).BeginInit();
            this.matterPanelControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.accountPanelControl)).BeginInit();
            this.accountPanelControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.divisionLookUpEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.divisionsBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.matterBalancePanelControl)).BeginInit();
            this.matterBalancePanelControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.journalAccountGroupControl)).BeginInit();
            this.journalAccountGroupControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.accountBalanceTextEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.journalTextEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.accountLookUpEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.accountBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.transactionDateEdit.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.transactionDateEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
            this.panelControl1.SuspendLayout();
            this.requisitionInfoGroupScroller.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.invoiceDetailsGroupControl)).BeginInit();
            this.invoiceDetailsGroupControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dueDateDateEdit.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dueDateDateEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.invoiceReferenceTextEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.invoiceMemoEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.invoiceDateEdit.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.invoiceDateEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.matterBalancePanel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.leftPanelControl)).BeginInit();
            this.leftPanelControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.attachmentsGroupControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl4)).BeginInit();
            this.groupControl4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fundsWarningMemoEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.matterAccountSummaryBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.journalBindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // amountTextEdit
            // 
            this.amountTextEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.requisitionBindingSource, "EditAmount", true));
            this.amountTextEdit.Location = new System.Drawing.Point(111, 183);
            this.amountTextEdit.Name = "amountTextEdit";
            this.amountTextEdit.Properties.DisplayFormat.FormatString = "c2";
            this.amountTextEdit.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.amountTextEdit.Properties.EditFormat.FormatString = "n2";
            this.amountTextEdit.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.amountTextEdit.Properties.Mask.EditMask = "n2";
            this.amountTextEdit.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
            this.amountTextEdit.Size = new System.Drawing.Size(118, 20);
            this.amountTextEdit.TabIndex = 11;
            // 
            // requisitionBindingSource
            // 
            this.requisitionBindingSource.DataSource = typeof(SelbeRa.SmartClient.Accounting.Interface.BusinessEntities.UIChequeRequisition);
            // 
            // amountLabel
            // 
            this.amountLabel.Location = new System.Drawing.Point(19, 187);
            this.amountLabel.Name = "amountLabel";
            this.amountLabel.Size = new System.Drawing.Size(41, 13);
            this.amountLabel.TabIndex = 10;
            this.amountLabel.Text = "Amount:";
            // 
            // requisitionTypeLabel
            // 
            this.requisitionTypeLabel.Location = new System.Drawing.Point(19, 34);
            this.requisitionTypeLabel.Name = "requisitionTypeLabel";
            this.requisitionTypeLabel.Size = new System.Drawing.Size(83, 13);
            this.requisitionTypeLabel.TabIndex = 0;
            this.requisitionTypeLabel.Text = "Requisition Type:";
            // 
            // beingForMemoEdit
            // 
            this.beingForMemoEdit.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.beingForMemoEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.requisitionBindingSource, "Description", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.beingForMemoEdit.Location = new System.Drawing.Point(111, 338);
            this.beingForMemoEdit.Name = "beingForMemoEdit";
            this.beingForMemoEdit.Size = new System.Drawing.Size(222, 52);
            this.beingForMemoEdit.TabIndex = 23;
            // 
            // beingForLabel
            // 
            this.beingForLabel.Location = new System.Drawing.Point(19, 341);
            this.beingForLabel.Name = "beingForLabel";
            this.beingForLabel.Size = new System.Drawing.Size(49, 13);
            this.beingForLabel.TabIndex = 22;
            this.beingForLabel.Text = "Being For:";
            // 
            // matterButtonEdit
            // 
            this.matterButtonEdit.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.matterButtonEdit.Location = new System.Drawing.Point(92, 1);
            this.matterButtonEdit.Name = "matterButtonEdit";
            this.matterButtonEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.matterButtonEdit.Size = new System.Drawing.Size(222, 20);
            this.matterButtonEdit.TabIndex = 1;
            // 
            // matterLabel
            // 
            this.matterLabel.Location = new System.Drawing.Point(1, 4);
            this.matterLabel.Name = "matterLabel";
            this.matterLabel.Size = new System.Drawing.Size(36, 13);
            this.matterLabel.TabIndex = 0;
            this.matterLabel.Text = "Matter:";
            // 
            // statusReasonMemoEdit
            // 
            this.statusReasonMemoEdit.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.statusReasonMemoEdit.Location = new System.Drawing.Point(111, 58);
            this.statusReasonMemoEdit.Name = "statusReasonMemoEdit";
            this.statusReasonMemoEdit.Size = new System.Drawing.Size(193, 66);
            this.statusReasonMemoEdit.TabIndex = 3;
            // 
            // statusLookUpEdit
            // 
            this.statusLookUpEdit.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.statusLookUpEdit.Location = new System.Drawing.Point(111, 32);
            this.statusLookUpEdit.Name = "statusLookUpEdit";
            this.statusLookUpEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.statusLookUpEdit.Properties.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("DisplayName", "Display Name", 74, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near, DevExpress.Data.ColumnSortOrder.None)});
            this.statusLookUpEdit.Properties.DataSource = this.requisitionStatusBindingSource;
            this.statusLookUpEdit.Properties.DisplayMember = "DisplayName";
            this.statusLookUpEdit.Properties.ValueMember = "Value";
            this.statusLookUpEdit.Size = new System.Drawing.Size(193, 20);
            this.statusLookUpEdit.TabIndex = 1;
            this.statusLookUpEdit.EditValueChanged += new System.EventHandler(this.statusLookUpEdit_EditValueChanged);
            // 
            // requisitionStatusBindingSource
            // 
            this.requisitionStatusBindingSource.DataSource = typeof(LANBEREX.Accounting.Interface.Constants.ChequeRequisitionStatusInfo);
            // 
            // statusLabel
            // 
            this.statusLabel.Location = new System.Drawing.Point(20, 35);
            this.statusLabel.Name = "statusLabel";
            this.statusLabel.Size = new System.Drawing.Size(35, 13);
            this.statusLabel.TabIndex = 0;
            this.statusLabel.Text = "Status:";
            // 
            // reasonLabel
            // 
            this.reasonLabel.Location = new System.Drawing.Point(20, 61);
            this.reasonLabel.Name = "reasonLabel";
            this.reasonLabel.Size = new System.Drawing.Size(40, 13);
            this.reasonLabel.TabIndex = 2;
            this.reasonLabel.Text = "Reason:";
            // 
            // statusHistoryMemoEdit
            // 
            this.statusHistoryMemoEdit.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.statusHistoryMemoEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.requisitionBindingSource, "StatusReason", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.statusHistoryMemoEdit.Enabled = false;
            this.statusHistoryMemoEdit.Location = new System.Drawing.Point(110, 548);
            this.statusHistoryMemoEdit.Name = "statusHistoryMemoEdit";
            this.statusHistoryMemoEdit.Properties.ReadOnly = true;
            this.statusHistoryMemoEdit.Size = new System.Drawing.Size(222, 59);
            this.statusHistoryMemoEdit.TabIndex = 33;
            // 
            // statusHistoryLabel
            // 
            this.statusHistoryLabel.Location = new System.Drawing.Point(19, 550);
            this.statusHistoryLabel.Name = "statusHistoryLabel";
            this.statusHistoryLabel.Size = new System.Drawing.Size(72, 13);
            this.statusHistoryLabel.TabIndex = 32;
            this.statusHistoryLabel.Text = "Status History:";
            // 
            // requiredOnDateEdit
            // 
            this.requiredOnDateEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.requisitionBindingSource, "RequiredOn", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.requiredOnDateEdit.EditValue = null;
            this.requiredOnDateEdit.Location = new System.Drawing.Point(111, 287);
            this.requiredOnDateEdit.Name = "requiredOnDateEdit";
            this.requiredOnDateEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.requiredOnDateEdit.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.requiredOnDateEdit.Size = new System.Drawing.Size(118, 20);
            this.requiredOnDateEdit.TabIndex = 20;
            // 
            // requiredOnLabel
            // 
            this.requiredOnLabel.Location = new System.Drawing.Point(19, 290);
            this.requiredOnLabel.Name = "requiredOnLabel";
            this.requiredOnLabel.Size = new System.Drawing.Size(64, 13);
            this.requiredOnLabel.TabIndex = 19;
            this.requiredOnLabel.Text = "Required On:";
            // 
            // statusGroupControl
            // 
            this.statusGroupControl.AppearanceCaption.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.statusGroupControl.AppearanceCaption.Options.UseFont = true;
            this.statusGroupControl.Controls.Add(this.statusLookUpEdit);
            this.statusGroupControl.Controls.Add(this.statusLabel);
            this.statusGroupControl.Controls.Add(this.reasonLabel);
            this.statusGroupControl.Controls.Add(this.statusReasonMemoEdit);
            this.statusGroupControl.Location = new System.Drawing.Point(554, 226);
            this.statusGroupControl.Name = "statusGroupControl";
            this.statusGroupControl.Size = new System.Drawing.Size(334, 140);
            this.statusGroupControl.TabIndex = 1;
            this.statusGroupControl.Text = "Change Status";
            // 
            // sendForApprovalGroupControl
            // 
            this.sendForApprovalGroupControl.AppearanceCaption.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.sendForApprovalGroupControl.AppearanceCaption.Options.UseFont = true;
            this.sendForApprovalGroupControl.Controls.Add(this.approverComboBoxEdit);
            this.sendForApprovalGroupControl.Controls.Add(this.approverLabel);
            this.sendForApprovalGroupControl.Controls.Add(this.changeOwnerButton);
            this.sendForApprovalGroupControl.Controls.Add(this.labelControl24);
            this.sendForApprovalGroupControl.Controls.Add(this.userOrGroupLabel);
            this.sendForApprovalGroupControl.Location = new System.Drawing.Point(554, 260);
            this.sendForApprovalGroupControl.Name = "sendForApprovalGroupControl";
            this.sendForApprovalGroupControl.Size = new System.Drawing.Size(334, 120);
            this.sendForApprovalGroupControl.TabIndex = 4;
            this.sendForApprovalGroupControl.Text = "Send for Approval";
            // 
            // approverComboBoxEdit
            // 
            this.approverComboBoxEdit.Location = new System.Drawing.Point(107, 31);
            this.approverComboBoxEdit.MenuManager = this.ribbonControl;
            this.approverComboBoxEdit.Name = "approverComboBoxEdit";
            this.approverComboBoxEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.approverComboBoxEdit.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.approverComboBoxEdit.Size = new System.Drawing.Size(197, 20);
            this.approverComboBoxEdit.TabIndex = 8;
            this.approverComboBoxEdit.EditValueChanged += new System.EventHandler(this.approverComboBoxEdit_EditValueChanged);
            // 
            // ribbonControl
            // 
            this.ribbonControl.ApplicationButtonText = null;
            this.ribbonControl.ExpandCollapseItem.Id = 0;
            this.ribbonControl.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.ribbonControl.ExpandCollapseItem,
            this.ribbonControl.SearchEditItem,
            this.saveBarButton,
            this.cancelBarButton});
            this.ribbonControl.Location = new System.Drawing.Point(0, 0);
            this.ribbonControl.MaxItemId = 2;
            this.ribbonControl.Name = "ribbonControl";
            this.ribbonControl.Pages.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPage[] {
            this.paymentRequisitionRibbon});
            this.ribbonControl.ShowPageHeadersMode = DevExpress.XtraBars.Ribbon.ShowPageHeadersMode.Show;
            this.ribbonControl.ShowToolbarCustomizeItem = false;
            this.ribbonControl.Size = new System.Drawing.Size(891, 100);
            this.ribbonControl.Toolbar.ShowCustomizeItem = false;
            this.ribbonControl.ToolbarLocation = DevExpress.XtraBars.Ribbon.RibbonQuickAccessToolbarLocation.Hidden;
            this.ribbonControl.Visible = false;
            // 
            // saveBarButton
            // 
            this.saveBarButton.Caption = "Commit";
            this.saveBarButton.Id = 0;
            this.saveBarButton.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("saveBarButton.ImageOptions.Image")));
            this.saveBarButton.Name = "saveBarButton";
            this.saveBarButton.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
            this.saveBarButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.saveBarButton_ItemClick);
            // 
            // cancelBarButton
            // 
            this.cancelBarButton.Caption = "Cancel";
            this.cancelBarButton.Id = 1;
            this.cancelBarButton.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("cancelBarButton.ImageOptions.Image")));
            this.cancelBarButton.Name = "cancelBarButton";
            this.cancelBarButton.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
            this.cancelBarButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.cancelBarButton_ItemClick);
            // 
            // paymentRequisitionRibbon
            // 
            this.paymentRequisitionRibbon.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] {
            this.requisitionRibbonPageGroup});
            this.paymentRequisitionRibbon.Name = "paymentRequisitionRibbon";
            this.paymentRequisitionRibbon.Text = "Payment Requisition";
            // 
            // requisitionRibbonPageGroup
            // 
            this.requisitionRibbonPageGroup.CaptionButtonVisible = DevExpress.Utils.DefaultBoolean.False;
            this.requisitionRibbonPageGroup.ItemLinks.Add(this.saveBarButton);
            this.requisitionRibbonPageGroup.ItemLinks.Add(this.cancelBarButton);
            this.requisitionRibbonPageGroup.Name = "requisitionRibbonPageGroup";
            this.requisitionRibbonPageGroup.Text = "Requisition";
            // 
            // approverLabel
            // 
            this.approverLabel.Location = new System.Drawing.Point(18, 34);
            this.approverLabel.Name = "approverLabel";
            this.approverLabel.Size = new System.Drawing.Size(49, 13);
            this.approverLabel.TabIndex = 7;
            this.approverLabel.Text = "Approver:";
            // 
            // changeOwnerButton
            // 
            this.changeOwnerButton.Location = new System.Drawing.Point(229, 58);
            this.changeOwnerButton.Name = "changeOwnerButton";
            this.changeOwnerButton.Size = new System.Drawing.Size(75, 23);
            this.changeOwnerButton.TabIndex = 5;
            this.changeOwnerButton.Text = "Change...";
            this.changeOwnerButton.Click += new System.EventHandler(this.changeOwnerButton_Click);
            // 
            // labelControl24
            // 
            this.labelControl24.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.requisitionBindingSource, "NotifyEntity", true));
            this.labelControl24.Location = new System.Drawing.Point(111, 63);
            this.labelControl24.Name = "labelControl24";
            this.labelControl24.Size = new System.Drawing.Size(4, 13);
            this.labelControl24.TabIndex = 2;
            this.labelControl24.Text = "-";
            // 
            // userOrGroupLabel
            // 
            this.userOrGroupLabel.Location = new System.Drawing.Point(18, 63);
            this.userOrGroupLabel.Name = "userOrGroupLabel";
            this.userOrGroupLabel.Size = new System.Drawing.Size(71, 13);
            this.userOrGroupLabel.TabIndex = 0;
            this.userOrGroupLabel.Text = "User or Group:";
            // 
            // currentStatusLabel
            // 
            this.currentStatusLabel.Location = new System.Drawing.Point(18, 524);
            this.currentStatusLabel.Name = "currentStatusLabel";
            this.currentStatusLabel.Size = new System.Drawing.Size(75, 13);
            this.currentStatusLabel.TabIndex = 30;
            this.currentStatusLabel.Text = "Current Status:";
            // 
            // requisitionInfoGroupControl
            // 
            this.requisitionInfoGroupControl.AppearanceCaption.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.requisitionInfoGroupControl.AppearanceCaption.Options.UseFont = true;
            this.requisitionInfoGroupControl.Controls.Add(this.memoEdit2);
            this.requisitionInfoGroupControl.Controls.Add(this.notesLabel);
            this.requisitionInfoGroupControl.Controls.Add(this.categoryLookUpEdit);
            this.requisitionInfoGroupControl.Controls.Add(this.stageTreeLookUpEdit);
            this.requisitionInfoGroupControl.Controls.Add(stageLabel);
            this.requisitionInfoGroupControl.Controls.Add(disbursementCategoryLabel);
            this.requisitionInfoGroupControl.Controls.Add(this.disbursementPanelControl);
            this.requisitionInfoGroupControl.Controls.Add(this.supplierAddressMemoEdit);
            this.requisitionInfoGroupControl.Controls.Add(this.supplierButtonEdit);
            this.requisitionInfoGroupControl.Controls.Add(this.requisitionTypeLookUpEdit);
            this.requisitionInfoGroupControl.Controls.Add(this.currentStatusLookUpEdit);
            this.requisitionInfoGroupControl.Controls.Add(this.taxCodeLookUpEdit);
            this.requisitionInfoGroupControl.Controls.Add(this.payeeAddressMemoEdit);
            this.requisitionInfoGroupControl.Controls.Add(this.addressLabel);
            this.requisitionInfoGroupControl.Controls.Add(this.payeeButtonEdit);
            this.requisitionInfoGroupControl.Controls.Add(this.supplierLabel);
            this.requisitionInfoGroupControl.Controls.Add(this.totalAmountTextEdit);
            this.requisitionInfoGroupControl.Controls.Add(this.taxAmountTextEdit);
            this.requisitionInfoGroupControl.Controls.Add(this.amountTextEdit);
            this.requisitionInfoGroupControl.Controls.Add(this.totalAmountLabel);
            this.requisitionInfoGroupControl.Controls.Add(this.preApprovalCheckEdit);
            this.requisitionInfoGroupControl.Controls.Add(this.taxInclusiveCheckEdit);
            this.requisitionInfoGroupControl.Controls.Add(this.labelControl16);
            this.requisitionInfoGroupControl.Controls.Add(this.currentStatusLabel);
            this.requisitionInfoGroupControl.Controls.Add(this.taxCodeLabel);
            this.requisitionInfoGroupControl.Controls.Add(this.requiredOnDateEdit);
            this.requisitionInfoGroupControl.Controls.Add(this.amountLabel);
            this.requisitionInfoGroupControl.Controls.Add(this.statusHistoryLabel);
            this.requisitionInfoGroupControl.Controls.Add(this.requiredOnLabel);
            this.requisitionInfoGroupControl.Controls.Add(this.beingForLabel);
            this.requisitionInfoGroupControl.Controls.Add(this.beingForMemoEdit);
            this.requisitionInfoGroupControl.Controls.Add(this.requisitionTypeLabel);
            this.requisitionInfoGroupControl.Controls.Add(this.statusHistoryMemoEdit);
            this.requisitionInfoGroupControl.Controls.Add(this.fundsWarningLabel);
            this.requisitionInfoGroupControl.Controls.Add(this.fundsWarningMemoEdit);
            this.requisitionInfoGroupControl.Controls.Add(this.matterPanelControl);
            this.requisitionInfoGroupControl.Controls.Add(this.accountPanelControl);
            this.requisitionInfoGroupControl.Controls.Add(this.matterBalancePanelControl);
            this.requisitionInfoGroupControl.Location = new System.Drawing.Point(0, 0);
            this.requisitionInfoGroupControl.Name = "requisitionInfoGroupControl";
            this.requisitionInfoGroupControl.Size = new System.Drawing.Size(363, 700);
            this.requisitionInfoGroupControl.TabIndex = 0;
            this.requisitionInfoGroupControl.Text = "Requisition Details";
            // 
            // memoEdit2
            // 
            this.memoEdit2.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.requisitionBindingSource, "Notes", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.memoEdit2.Location = new System.Drawing.Point(111, 398);
            this.memoEdit2.MenuManager = this.ribbonControl;
            this.memoEdit2.Name = "memoEdit2";
            this.memoEdit2.Size = new System.Drawing.Size(222, 52);
            this.memoEdit2.TabIndex = 25;
            // 
            // notesLabel
            // 
            this.notesLabel.Location = new System.Drawing.Point(19, 399);
            this.notesLabel.Name = "notesLabel";
            this.notesLabel.Size = new System.Drawing.Size(32, 13);
            this.notesLabel.TabIndex = 24;
            this.notesLabel.Text = "Notes:";
            // 
            // categoryLookUpEdit
            // 
            this.categoryLookUpEdit.Location = new System.Drawing.Point(110, 491);
            this.categoryLookUpEdit.Name = "categoryLookUpEdit";
            this.categoryLookUpEdit.Properties.AllowNullInput = DevExpress.Utils.DefaultBoolean.True;
            this.categoryLookUpEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.categoryLookUpEdit.Properties.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("DisbursementCategoryCode", "Code", 151, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near, DevExpress.Data.ColumnSortOrder.None),
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("DisbursementCategoryName", "Name", 153, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near, DevExpress.Data.ColumnSortOrder.None),
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("Description", "Description", 63, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near, DevExpress.Data.ColumnSortOrder.None)});
            this.categoryLookUpEdit.Properties.DataSource = this.disbursementCategoryBindingSource;
            this.categoryLookUpEdit.Properties.DisplayMember = "DisbursementCategoryName";
            this.categoryLookUpEdit.Properties.NullText = "";
            this.categoryLookUpEdit.Properties.NullValuePrompt = "[Item Type]";
            this.categoryLookUpEdit.Properties.ValueMember = "DisbursementCategoryID";
            this.categoryLookUpEdit.Size = new System.Drawing.Size(223, 20);
            this.categoryLookUpEdit.TabIndex = 29;
            this.categoryLookUpEdit.EditValueChanged += new System.EventHandler(this.disbursementCategoryRepositoryItemLookUpEdit_EditValueChanged);
            // 
            // disbursementCategoryBindingSource
            // 
            this.disbursementCategoryBindingSource.AllowNew = false;
            this.disbursementCategoryBindingSource.DataSource = typeof(LANBEREX.SmartClient.Accounting.BusinessEntities.FormattedDisbursementCategory);
            // 
            // stageTreeLookUpEdit
            // 
            this.stageTreeLookUpEdit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.stageTreeLookUpEdit.Location = new System.Drawing.Point(110, 461);
            this.stageTreeLookUpEdit.Name = "stageTreeLookUpEdit";
            this.stageTreeLookUpEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.stageTreeLookUpEdit.Properties.DataSource = this.billingStageBindingSource;
            this.stageTreeLookUpEdit.Properties.DisplayMember = "StageName";
            this.stageTreeLookUpEdit.Properties.NullText = "";
            this.stageTreeLookUpEdit.Properties.TreeList = this.treeListLookUpEdit1TreeList;
            this.stageTreeLookUpEdit.Size = new System.Drawing.Size(223, 20);
            this.stageTreeLookUpEdit.TabIndex = 27;
            this.stageTreeLookUpEdit.EditValueChanged += new System.EventHandler(this.stageTreeLookUpEdit_EditValueChanged);
            this.stageTreeLookUpEdit.DoubleClick += new System.EventHandler(this.StageTreeLookUpEdit_DoubleClick);
            // 
            // billingStageBindingSource
            // 
            this.billingStageBindingSource.AllowNew = false;
            this.billingStageBindingSource.DataSource = typeof(SelbeRa.SmartClient.Accounting.Interface.BusinessEntities.UIMatterBillingStage);
            // 
            // treeListLookUpEdit1TreeList
            // 
            this.treeListLookUpEdit1TreeList.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.colStageName,
            this.colDescription,
            this.colDisbursementCategoryID});
            this.treeListLookUpEdit1TreeList.KeyFieldName = "MatterBillingStageID";
            this.treeListLookUpEdit1TreeList.Location = new System.Drawing.Point(-9, 149);
            this.treeListLookUpEdit1TreeList.Name = "treeListLookUpEdit1TreeList";
            this.treeListLookUpEdit1TreeList.OptionsMenu.EnableNodeMenu = false;
            this.treeListLookUpEdit1TreeList.OptionsView.ShowIndentAsRowStyle = true;
            this.treeListLookUpEdit1TreeList.ParentFieldName = "ParentStageID";
            this.treeListLookUpEdit1TreeList.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.disbursementCategoryRepositoryItemLookUpEdit});
            this.treeListLookUpEdit1TreeList.Size = new System.Drawing.Size(244, 200);
            this.treeListLookUpEdit1TreeList.TabIndex = 0;
            // 
            // colStageName
            // 
            this.colStageName.Caption = "Name";
            this.colStageName.FieldName = "StageName";
            this.colStageName.Name = "colStageName";
            this.colStageName.Visible = true;
            this.colStageName.VisibleIndex = 0;
            // 
            // colDescription
            // 
            this.colDescription.FieldName = "Description";
            this.colDescription.Name = "colDescription";
            this.colDescription.Visible = true;
            this.colDescription.VisibleIndex = 1;
            // 
            // colDisbursementCategoryID
            // 
            this.colDisbursementCategoryID.Caption = "Category";
            this.colDisbursementCategoryID.ColumnEdit = this.disbursementCategoryRepositoryItemLookUpEdit;
            this.colDisbursementCategoryID.FieldName = "DisbursementCategoryID";
            this.colDisbursementCategoryID.Name = "colDisbursementCategoryID";
            this.colDisbursementCategoryID.Visible = true;
            this.colDisbursementCategoryID.VisibleIndex = 2;
            // 
            // disbursementCategoryRepositoryItemLookUpEdit
            // 
            this.disbursementCategoryRepositoryItemLookUpEdit.AllowNullInput = DevExpress.Utils.DefaultBoolean.True;
            this.disbursementCategoryRepositoryItemLookUpEdit.AutoHeight = false;
            this.disbursementCategoryRepositoryItemLookUpEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.disbursementCategoryRepositoryItemLookUpEdit.DataSource = this.disbursementCategoryBindingSource;
            this.disbursementCategoryRepositoryItemLookUpEdit.DisplayMember = "DisbursementCategoryName";
            this.disbursementCategoryRepositoryItemLookUpEdit.Name = "disbursementCategoryRepositoryItemLookUpEdit";
            this.disbursementCategoryRepositoryItemLookUpEdit.NullText = "[All Categories]";
            this.disbursementCategoryRepositoryItemLookUpEdit.ValueMember = "DisbursementCategoryID";
            // 
            // stageLabel
            // 
            stageLabel.AutoSize = true;
            stageLabel.Location = new System.Drawing.Point(16, 464);
            stageLabel.Name = "stageLabel";
            stageLabel.Size = new System.Drawing.Size(39, 13);
            stageLabel.TabIndex = 26;
            stageLabel.Text = "Stage:";
            // 
            // disbursementCategoryLabel
            // 
            disbursementCategoryLabel.AutoSize = true;
            disbursementCategoryLabel.Location = new System.Drawing.Point(17, 494);
            disbursementCategoryLabel.Name = "disbursementCategoryLabel";
            disbursementCategoryLabel.Size = new System.Drawing.Size(56, 13);
            disbursementCategoryLabel.TabIndex = 28;
            disbursementCategoryLabel.Text = "Category:";
            // 
            // disbursementPanelControl
            // 
            this.disbursementPanelControl.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.disbursementPanelControl.Controls.Add(this.disbursementButtonEdit);
            this.disbursementPanelControl.Controls.Add(this.disbursementLabel);
            this.disbursementPanelControl.Location = new System.Drawing.Point(19, 55);
            this.disbursementPanelControl.Name = "disbursementPanelControl";
            this.disbursementPanelControl.Size = new System.Drawing.Size(314, 21);
            this.disbursementPanelControl.TabIndex = 3;
            // 
            // disbursementButtonEdit
            // 
            this.disbursementButtonEdit.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.disbursementButtonEdit.Location = new System.Drawing.Point(92, 1);
            this.disbursementButtonEdit.Name = "disbursementButtonEdit";
            this.disbursementButtonEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.disbursementButtonEdit.Size = new System.Drawing.Size(222, 20);
            this.disbursementButtonEdit.TabIndex = 1;
            // 
            // disbursementLabel
            // 
            this.disbursementLabel.Location = new System.Drawing.Point(1, 4);
            this.disbursementLabel.Name = "disbursementLabel";
            this.disbursementLabel.Size = new System.Drawing.Size(69, 13);
            this.disbursementLabel.TabIndex = 0;
            this.disbursementLabel.Text = "Disbursement:";
            // 
            // fundsWarningLabel
            // 
            this.fundsWarningLabel.Location = new System.Drawing.Point(20, 621);
            this.fundsWarningLabel.Name = "fundsWarningLabel";
            this.fundsWarningLabel.Size = new System.Drawing.Size(76, 13);
            this.fundsWarningLabel.TabIndex = 35;
            this.fundsWarningLabel.Text = "Funds Warning:";
            // 
            // fundsWarningMemoEdit
            // 
            this.fundsWarningMemoEdit.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.fundsWarningMemoEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.requisitionBindingSource, "Warning", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.fundsWarningMemoEdit.Enabled = false;
            this.fundsWarningMemoEdit.Location = new System.Drawing.Point(110, 613);
            this.fundsWarningMemoEdit.Name = "fundsWarningMemoEdit";
            this.fundsWarningMemoEdit.Size = new System.Drawing.Size(222, 84);
            this.fundsWarningMemoEdit.TabIndex = 34;
            // 
            // supplierAddressMemoEdit
            // 
            this.supplierAddressMemoEdit.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.supplierAddressMemoEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.requisitionBindingSource, "SupplierAddress", true));
            this.supplierAddressMemoEdit.EditValue = "";
            this.supplierAddressMemoEdit.Enabled = false;
            this.supplierAddressMemoEdit.Location = new System.Drawing.Point(111, 133);
            this.supplierAddressMemoEdit.Name = "supplierAddressMemoEdit";
            this.supplierAddressMemoEdit.Properties.ReadOnly = true;
            this.supplierAddressMemoEdit.Size = new System.Drawing.Size(222, 44);
            this.supplierAddressMemoEdit.TabIndex = 9;
            // 
            // supplierButtonEdit
            // 
            this.supplierButtonEdit.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.supplierButtonEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.requisitionBindingSource, "Supplier", true));
            this.supplierButtonEdit.Location = new System.Drawing.Point(111, 107);
            this.supplierButtonEdit.Name = "supplierButtonEdit";
            this.supplierButtonEdit.Properties.Appearance.ForeColor = System.Drawing.Color.Black;
            this.supplierButtonEdit.Properties.Appearance.Options.UseForeColor = true;
            this.supplierButtonEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.supplierButtonEdit.Size = new System.Drawing.Size(222, 20);
            this.supplierButtonEdit.TabIndex = 6;
            // 
            // requisitionTypeLookUpEdit
            // 
            this.requisitionTypeLookUpEdit.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.requisitionTypeLookUpEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.requisitionBindingSource, "RequisitionType", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.requisitionTypeLookUpEdit.Location = new System.Drawing.Point(111, 31);
            this.requisitionTypeLookUpEdit.Name = "requisitionTypeLookUpEdit";
            this.requisitionTypeLookUpEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.requisitionTypeLookUpEdit.Properties.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("DisplayName", "Display Name", 74, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near, DevExpress.Data.ColumnSortOrder.None)});
            this.requisitionTypeLookUpEdit.Properties.DataSource = this.requisitionTypeBindingSource;
            this.requisitionTypeLookUpEdit.Properties.DisplayMember = "DisplayName";
            this.requisitionTypeLookUpEdit.Properties.NullText = "-";
            this.requisitionTypeLookUpEdit.Properties.NullValuePrompt = "Select Type";
            this.requisitionTypeLookUpEdit.Properties.ShowFooter = false;
            this.requisitionTypeLookUpEdit.Properties.ShowHeader = false;
            this.requisitionTypeLookUpEdit.Properties.ValueMember = "Value";
            this.requisitionTypeLookUpEdit.Size = new System.Drawing.Size(222, 20);
            this.requisitionTypeLookUpEdit.TabIndex = 1;
            this.requisitionTypeLookUpEdit.EditValueChanged += new System.EventHandler(this.UpdateRequisitionView);
            // 
            // requisitionTypeBindingSource
            // 
            this.requisitionTypeBindingSource.DataSource = typeof(LANBEREX.Accounting.Interface.Constants.ChequeRequisitionTypeInfo);
            // 
            // currentStatusLookUpEdit
            // 
            this.currentStatusLookUpEdit.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.currentStatusLookUpEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.requisitionBindingSource, "Status", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.currentStatusLookUpEdit.Enabled = false;
            this.currentStatusLookUpEdit.Location = new System.Drawing.Point(110, 521);
            this.currentStatusLookUpEdit.Name = "currentStatusLookUpEdit";
            this.currentStatusLookUpEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.currentStatusLookUpEdit.Properties.DataSource = this.requisitionStatusBindingSource;
            this.currentStatusLookUpEdit.Properties.DisplayMember = "DisplayName";
            this.currentStatusLookUpEdit.Properties.ReadOnly = true;
            this.currentStatusLookUpEdit.Properties.ValueMember = "Value";
            this.currentStatusLookUpEdit.Size = new System.Drawing.Size(118, 20);
            this.currentStatusLookUpEdit.TabIndex = 31;
            // 
            // taxCodeLookUpEdit
            // 
            this.taxCodeLookUpEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.requisitionBindingSource, "TaxCode", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.taxCodeLookUpEdit.Location = new System.Drawing.Point(111, 209);
            this.taxCodeLookUpEdit.Name = "taxCodeLookUpEdit";
            this.taxCodeLookUpEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.taxCodeLookUpEdit.Properties.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("CodeName", "Code Name", 30, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near, DevExpress.Data.ColumnSortOrder.None),
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("DisplayName", "Display Name", 74, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near, DevExpress.Data.ColumnSortOrder.None)});
            this.taxCodeLookUpEdit.Properties.DataSource = this.taxCodeBindingSource;
            this.taxCodeLookUpEdit.Properties.DisplayMember = "CodeName";
            this.taxCodeLookUpEdit.Properties.NullText = "-";
            this.taxCodeLookUpEdit.Properties.NullValuePrompt = "Select Tax Code";
            this.taxCodeLookUpEdit.Properties.ShowFooter = false;
            this.taxCodeLookUpEdit.Properties.ShowHeader = false;
            this.taxCodeLookUpEdit.Properties.ValueMember = "TaxCodeDefinitionID";
            this.taxCodeLookUpEdit.Size = new System.Drawing.Size(118, 20);
            this.taxCodeLookUpEdit.TabIndex = 14;
            // 
            // taxCodeBindingSource
            // 
            this.taxCodeBindingSource.DataSource = typeof(LANBEREX.Infrastructure.Domain.TaxCodeDefinition);
            // 
            // payeeAddressMemoEdit
            // 
            this.payeeAddressMemoEdit.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.payeeAddressMemoEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.requisitionBindingSource, "OtherEntityAddress", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.payeeAddressMemoEdit.EditValue = "";
            this.payeeAddressMemoEdit.Location = new System.Drawing.Point(111, 133);
            this.payeeAddressMemoEdit.Name = "payeeAddressMemoEdit";
            this.payeeAddressMemoEdit.Size = new System.Drawing.Size(222, 44);
            this.payeeAddressMemoEdit.TabIndex = 8;
            // 
            // addressLabel
            // 
            this.addressLabel.AutoSize = true;
            this.addressLabel.Location = new System.Drawing.Point(16, 136);
            this.addressLabel.Name = "addressLabel";
            this.addressLabel.Size = new System.Drawing.Size(50, 13);
            this.addressLabel.TabIndex = 7;
            this.addressLabel.Text = "Address:";
            // 
            // payeeButtonEdit
            // 
            this.payeeButtonEdit.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.payeeButtonEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.requisitionBindingSource, "OtherEntityName", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.payeeButtonEdit.Location = new System.Drawing.Point(111, 107);
            this.payeeButtonEdit.Name = "payeeButtonEdit";
            this.payeeButtonEdit.Properties.Appearance.ForeColor = System.Drawing.Color.Black;
            this.payeeButtonEdit.Properties.Appearance.Options.UseForeColor = true;
            this.payeeButtonEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.payeeButtonEdit.Size = new System.Drawing.Size(222, 20);
            this.payeeButtonEdit.TabIndex = 5;
            // 
            // supplierLabel
            // 
            this.supplierLabel.Location = new System.Drawing.Point(16, 110);
            this.supplierLabel.Name = "supplierLabel";
            this.supplierLabel.Size = new System.Drawing.Size(77, 13);
            this.supplierLabel.TabIndex = 4;
            this.supplierLabel.Text = "Payment To:";
            this.supplierLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // totalAmountTextEdit
            // 
            this.totalAmountTextEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.requisitionBindingSource, "TotalAmount", true));
            this.totalAmountTextEdit.Enabled = false;
            this.totalAmountTextEdit.Location = new System.Drawing.Point(111, 261);
            this.totalAmountTextEdit.Name = "totalAmountTextEdit";
            this.totalAmountTextEdit.Properties.DisplayFormat.FormatString = "c2";
            this.totalAmountTextEdit.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.totalAmountTextEdit.Properties.EditFormat.FormatString = "n2";
            this.totalAmountTextEdit.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.totalAmountTextEdit.Properties.Mask.EditMask = "n";
            this.totalAmountTextEdit.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
            this.totalAmountTextEdit.Properties.ReadOnly = true;
            this.totalAmountTextEdit.Size = new System.Drawing.Size(118, 20);
            this.totalAmountTextEdit.TabIndex = 18;
            // 
            // taxAmountTextEdit
            // 
            this.taxAmountTextEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.requisitionBindingSource, "Tax", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.taxAmountTextEdit.Location = new System.Drawing.Point(111, 235);
            this.taxAmountTextEdit.Name = "taxAmountTextEdit";
            this.taxAmountTextEdit.Properties.DisplayFormat.FormatString = "c2";
            this.taxAmountTextEdit.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.taxAmountTextEdit.Properties.EditFormat.FormatString = "n2";
            this.taxAmountTextEdit.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.taxAmountTextEdit.Properties.Mask.EditMask = "n";
            this.taxAmountTextEdit.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
            this.taxAmountTextEdit.Size = new System.Drawing.Size(118, 20);
            this.taxAmountTextEdit.TabIndex = 16;
            // 
            // totalAmountLabel
            // 
            this.totalAmountLabel.Location = new System.Drawing.Point(19, 264);
            this.totalAmountLabel.Name = "totalAmountLabel";
            this.totalAmountLabel.Size = new System.Drawing.Size(68, 13);
            this.totalAmountLabel.TabIndex = 17;
            this.totalAmountLabel.Text = "Total Amount:";
            // 
            // preApprovalCheckEdit
            // 
            this.preApprovalCheckEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.requisitionBindingSource, "PreApproval", true));
            this.preApprovalCheckEdit.Location = new System.Drawing.Point(111, 313);
            this.preApprovalCheckEdit.Name = "preApprovalCheckEdit";
            this.preApprovalCheckEdit.Properties.Caption = "Hold Until Released";
            this.preApprovalCheckEdit.Size = new System.Drawing.Size(134, 20);
            toolTipTitleItem2.Text = "Hold Until Release by Requester";
            toolTipItem2.LeftIndent = 6;
            toolTipItem2.Text = "Prevent this from being issued until the requester releases the request. This all" +
    "ows for a requisition to be pre-approved.\r\n\r\nNote this does not prevent a requi" +
    "sition from being Marked as Issued.";
            superToolTip2.Items.Add(toolTipTitleItem2);
            superToolTip2.Items.Add(toolTipItem2);
            this.preApprovalCheckEdit.SuperTip = superToolTip2;
            this.preApprovalCheckEdit.TabIndex = 21;
            // 
            // taxInclusiveCheckEdit
            // 
            this.taxInclusiveCheckEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.requisitionBindingSource, "IsTaxInclusive", true));
            this.taxInclusiveCheckEdit.EditValue = true;
            this.taxInclusiveCheckEdit.Location = new System.Drawing.Point(235, 183);
            this.taxInclusiveCheckEdit.Name = "taxInclusiveCheckEdit";
            this.taxInclusiveCheckEdit.Properties.Caption = "Tax Inclusive";
            this.taxInclusiveCheckEdit.Size = new System.Drawing.Size(98, 20);
            this.taxInclusiveCheckEdit.TabIndex = 12;
            // 
            // labelControl16
            // 
            this.labelControl16.Location = new System.Drawing.Point(19, 239);
            this.labelControl16.Name = "labelControl16";
            this.labelControl16.Size = new System.Drawing.Size(22, 13);
            this.labelControl16.TabIndex = 15;
            this.labelControl16.Text = "Tax:";
            // 
            // taxCodeLabel
            // 
            this.taxCodeLabel.Location = new System.Drawing.Point(19, 212);
            this.taxCodeLabel.Name = "taxCodeLabel";
            this.taxCodeLabel.Size = new System.Drawing.Size(50, 13);
            this.taxCodeLabel.TabIndex = 13;
            this.taxCodeLabel.Text = "Tax Code:";
            // 
            // matterPanelControl
            // 
            this.matterPanelControl.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.matterPanelControl.Controls.Add(this.matterButtonEdit);
            this.matterPanelControl.Controls.Add(this.matterLabel);
            this.matterPanelControl.Location = new System.Drawing.Point(19, 55);
            this.matterPanelControl.Name = "matterPanelControl";
            this.matterPanelControl.Size = new System.Drawing.Size(314, 21);
            this.matterPanelControl.TabIndex = 2;
            // 
            // accountPanelControl
            // 
            this.accountPanelControl.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.accountPanelControl.Controls.Add(this.divisionLookUpEdit);
            this.accountPanelControl.Controls.Add(this.divisionLabel);
            this.accountPanelControl.Location = new System.Drawing.Point(19, 55);
            this.accountPanelControl.Name = "accountPanelControl";
            this.accountPanelControl.Size = new System.Drawing.Size(314, 21);
            this.accountPanelControl.TabIndex = 2;
            // 
            // divisionLookUpEdit
            // 
            this.divisionLookUpEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.requisitionBindingSource, "TargetDivisionID", true));
            this.divisionLookUpEdit.Location = new System.Drawing.Point(92, 1);
            this.divisionLookUpEdit.Name = "divisionLookUpEdit";
            this.divisionLookUpEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.divisionLookUpEdit.Properties.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("DivisionName", "DivisionName", 69, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near, DevExpress.Data.ColumnSortOrder.None)});
            this.divisionLookUpEdit.Properties.DataSource = this.divisionsBindingSource;
            this.divisionLookUpEdit.Properties.DisplayMember = "DivisionName";
            this.divisionLookUpEdit.Properties.NullText = "-";
            this.divisionLookUpEdit.Properties.ValueMember = "DivisionID";
            this.divisionLookUpEdit.Size = new System.Drawing.Size(222, 20);
            this.divisionLookUpEdit.TabIndex = 1;
            // 
            // divisionsBindingSource
            // 
            this.divisionsBindingSource.DataSource = typeof(LANBEREX.Infrastructure.Domain.Division);
            // 
            // divisionLabel
            // 
            this.divisionLabel.Location = new System.Drawing.Point(0, 4);
            this.divisionLabel.Name = "divisionLabel";
            this.divisionLabel.Size = new System.Drawing.Size(40, 13);
            this.divisionLabel.TabIndex = 0;
            this.divisionLabel.Text = "Division:";
            // 
            // matterBalancePanelControl
            // 
            this.matterBalancePanelControl.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.matterBalancePanelControl.Controls.Add(this.ledgerBalanceLabel);
            this.matterBalancePanelControl.Controls.Add(this.balanceLabel);
            this.matterBalancePanelControl.Location = new System.Drawing.Point(19, 82);
            this.matterBalancePanelControl.Name = "matterBalancePanelControl";
            this.matterBalancePanelControl.Size = new System.Drawing.Size(314, 34);
            this.matterBalancePanelControl.TabIndex = 3;
            // 
            // ledgerBalanceLabel
            // 
            this.ledgerBalanceLabel.Location = new System.Drawing.Point(92, 3);
            this.ledgerBalanceLabel.Name = "ledgerBalanceLabel";
            this.ledgerBalanceLabel.Size = new System.Drawing.Size(0, 13);
            this.ledgerBalanceLabel.TabIndex = 1;
            // 
            // balanceLabel
            // 
            this.balanceLabel.Location = new System.Drawing.Point(1, 3);
            this.balanceLabel.Name = "balanceLabel";
            this.balanceLabel.Size = new System.Drawing.Size(41, 13);
            this.balanceLabel.TabIndex = 0;
            this.balanceLabel.Text = "Balance:";
            // 
            // journalAccountGroupControl
            // 
            this.journalAccountGroupControl.AppearanceCaption.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.journalAccountGroupControl.AppearanceCaption.Options.UseFont = true;
            this.journalAccountGroupControl.Controls.Add(this.accountBalanceTextEdit);
            this.journalAccountGroupControl.Controls.Add(this.accountBalanceLabelControl);
            this.journalAccountGroupControl.Controls.Add(this.advancedTxButton);
            this.journalAccountGroupControl.Controls.Add(this.journalTextEdit);
            this.journalAccountGroupControl.Controls.Add(this.accountLookUpEdit);
            this.journalAccountGroupControl.Controls.Add(this.accountLabel);
            this.journalAccountGroupControl.Controls.Add(this.journalLabel);
            this.journalAccountGroupControl.Controls.Add(this.transactionDateEdit);
            this.journalAccountGroupControl.Controls.Add(this.accountTransactionDateLabel);
            this.journalAccountGroupControl.Location = new System.Drawing.Point(554, 372);
            this.journalAccountGroupControl.Name = "journalAccountGroupControl";
            this.journalAccountGroupControl.Size = new System.Drawing.Size(334, 169);
            this.journalAccountGroupControl.TabIndex = 2;
            this.journalAccountGroupControl.Text = "Journal and Account";
            this.journalAccountGroupControl.Visible = false;
            // 
            // accountBalanceTextEdit
            // 
            this.accountBalanceTextEdit.Location = new System.Drawing.Point(111, 86);
            this.accountBalanceTextEdit.Name = "accountBalanceTextEdit";
            this.accountBalanceTextEdit.Properties.DisplayFormat.FormatString = "c2";
            this.accountBalanceTextEdit.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.accountBalanceTextEdit.Properties.EditFormat.FormatString = "n2";
            this.accountBalanceTextEdit.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.accountBalanceTextEdit.Properties.ReadOnly = true;
            this.accountBalanceTextEdit.Size = new System.Drawing.Size(193, 20);
            this.accountBalanceTextEdit.TabIndex = 34;
            // 
            // accountBalanceLabelControl
            // 
            this.accountBalanceLabelControl.Location = new System.Drawing.Point(20, 89);
            this.accountBalanceLabelControl.Name = "accountBalanceLabelControl";
            this.accountBalanceLabelControl.Size = new System.Drawing.Size(41, 13);
            this.accountBalanceLabelControl.TabIndex = 10;
            this.accountBalanceLabelControl.Text = "Balance:";
            // 
            // advancedTxButton
            // 
            this.advancedTxButton.Location = new System.Drawing.Point(18, 138);
            this.advancedTxButton.Name = "advancedTxButton";
            this.advancedTxButton.Size = new System.Drawing.Size(117, 23);
            toolTipTitleItem3.Text = "Advanced Issue";
            toolTipItem3.LeftIndent = 6;
            toolTipItem3.Text = "Issue a eft by specifying more detailed descriptions of the transaction, such as " +
    "multiple tax codes within the same transaction.";
            superToolTip3.Items.Add(toolTipTitleItem3);
            superToolTip3.Items.Add(toolTipItem3);
            this.advancedTxButton.SuperTip = superToolTip3;
            this.advancedTxButton.TabIndex = 9;
            this.advancedTxButton.Text = "Advanced Issue...";
            this.advancedTxButton.Click += new System.EventHandler(this.advancedTxButton_Click);
            // 
            // journalTextEdit
            // 
            this.journalTextEdit.Location = new System.Drawing.Point(111, 34);
            this.journalTextEdit.MenuManager = this.ribbonControl;
            this.journalTextEdit.Name = "journalTextEdit";
            this.journalTextEdit.Properties.ReadOnly = true;
            this.journalTextEdit.Size = new System.Drawing.Size(193, 20);
            this.journalTextEdit.TabIndex = 1;
            // 
            // accountLookUpEdit
            // 
            this.accountLookUpEdit.Location = new System.Drawing.Point(111, 60);
            this.accountLookUpEdit.Name = "accountLookUpEdit";
            this.accountLookUpEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.accountLookUpEdit.Properties.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("AccountName", "Account Name", 79, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near, DevExpress.Data.ColumnSortOrder.None)});
            this.accountLookUpEdit.Properties.DataSource = this.accountBindingSource;
            this.accountLookUpEdit.Properties.DisplayMember = "AccountName";
            this.accountLookUpEdit.Properties.NullText = "";
            this.accountLookUpEdit.Properties.NullValuePrompt = "[Select Account]";
            this.accountLookUpEdit.Properties.ShowFooter = false;
            this.accountLookUpEdit.Properties.ShowHeader = false;
            this.accountLookUpEdit.Properties.ValueMember = "AccountID";
            this.accountLookUpEdit.Size = new System.Drawing.Size(193, 20);
            this.accountLookUpEdit.TabIndex = 3;
            this.accountLookUpEdit.EditValueChanged += new System.EventHandler(this.accountLookUpEdit_EditValueChanged);
            // 
            // accountBindingSource
            // 
            this.accountBindingSource.DataSource = typeof(LANBEREX.Infrastructure.Domain.Account);
            // 
            // accountLabel
            // 
            this.accountLabel.Location = new System.Drawing.Point(20, 63);
            this.accountLabel.Name = "accountLabel";
            this.accountLabel.Size = new System.Drawing.Size(43, 13);
            this.accountLabel.TabIndex = 2;
            this.accountLabel.Text = "Account:";
            // 
            // journalLabel
            // 
            this.journalLabel.Location = new System.Drawing.Point(20, 37);
            this.journalLabel.Name = "journalLabel";
            this.journalLabel.Size = new System.Drawing.Size(39, 13);
            this.journalLabel.TabIndex = 0;
            this.journalLabel.Text = "Journal:";
            // 
            // transactionDateEdit
            // 
            this.transactionDateEdit.EditValue = null;
            this.transactionDateEdit.Location = new System.Drawing.Point(111, 112);
            this.transactionDateEdit.Name = "transactionDateEdit";
            this.transactionDateEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.transactionDateEdit.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.transactionDateEdit.Size = new System.Drawing.Size(107, 20);
            this.transactionDateEdit.TabIndex = 5;
            // 
            // accountTransactionDateLabel
            // 
            this.accountTransactionDateLabel.Location = new System.Drawing.Point(20, 115);
            this.accountTransactionDateLabel.Name = "accountTransactionDateLabel";
            this.accountTransactionDateLabel.Size = new System.Drawing.Size(86, 13);
            this.accountTransactionDateLabel.TabIndex = 4;
            this.accountTransactionDateLabel.Text = "Transaction Date:";
            // 
            // panelControl1
            // 
            this.panelControl1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelControl1.Controls.Add(this.cancelButton);
            this.panelControl1.Controls.Add(this.commitButton);
            this.panelControl1.Controls.Add(this.requisitionInfoGroupScroller);
            this.panelControl1.Controls.Add(this.sendForApprovalGroupControl);
            this.panelControl1.Controls.Add(this.invoiceDetailsGroupControl);
            this.panelControl1.Controls.Add(this.groupControl1);
            this.panelControl1.Controls.Add(this.matterBalancePanel);
            this.panelControl1.Controls.Add(this.leftPanelControl);
            this.panelControl1.Controls.Add(this.journalAccountGroupControl);
            this.panelControl1.Controls.Add(this.statusGroupControl);
            this.panelControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelControl1.Location = new System.Drawing.Point(0, 100);
            this.panelControl1.Name = "panelControl1";
            this.panelControl1.Size = new System.Drawing.Size(891, 724);
            this.panelControl1.TabIndex = 0;
            // 
            // cancelButton
            // 
            this.cancelButton.Location = new System.Drawing.Point(661, 684);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(69, 23);
            toolTipTitleItem4.Text = "Advanced Issue";
            toolTipItem4.LeftIndent = 6;
            toolTipItem4.Text = "Issue a eft by specifying more detailed descriptions of the transaction, such as " +
    "multiple tax codes within the same transaction.";
            superToolTip4.Items.Add(toolTipTitleItem4);
            superToolTip4.Items.Add(toolTipItem4);
            this.cancelButton.SuperTip = superToolTip4;
            this.cancelButton.TabIndex = 11;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.Visible = false;
            this.cancelButton.Click += new System.EventHandler(this.cancelBarButton_ItemClick);
            // 
            // commitButton
            // 
            this.commitButton.Location = new System.Drawing.Point(574, 684);
            this.commitButton.Name = "commitButton";
            this.commitButton.Size = new System.Drawing.Size(69, 23);
            toolTipTitleItem5.Text = "Advanced Issue";
            toolTipItem5.LeftIndent = 6;
            toolTipItem5.Text = "Issue a eft by specifying more detailed descriptions of the transaction, such as " +
    "multiple tax codes within the same transaction.";
            superToolTip5.Items.Add(toolTipTitleItem5);
            superToolTip5.Items.Add(toolTipItem5);
            this.commitButton.SuperTip = superToolTip5;
            this.commitButton.TabIndex = 10;
            this.commitButton.Text = "Commit";
            this.commitButton.Visible = false;
            this.commitButton.Click += new System.EventHandler(this.saveBarButton_ItemClick);
            // 
            // requisitionInfoGroupScroller
            // 
            this.requisitionInfoGroupScroller.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.requisitionInfoGroupScroller.Controls.Add(this.requisitionInfoGroupControl);
            this.requisitionInfoGroupScroller.Location = new System.Drawing.Point(185, 3);
            this.requisitionInfoGroupScroller.Name = "requisitionInfoGroupScroller";
            this.requisitionInfoGroupScroller.Size = new System.Drawing.Size(363, 704);
            this.requisitionInfoGroupScroller.TabIndex = 5;
            // 
            // invoiceDetailsGroupControl
            // 
            this.invoiceDetailsGroupControl.AppearanceCaption.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.invoiceDetailsGroupControl.AppearanceCaption.Options.UseFont = true;
            this.invoiceDetailsGroupControl.Controls.Add(this.dueDateLabel);
            this.invoiceDetailsGroupControl.Controls.Add(this.dueDateDateEdit);
            this.invoiceDetailsGroupControl.Controls.Add(this.invoiceReferenceTextEdit);
            this.invoiceDetailsGroupControl.Controls.Add(this.invoiceMemoEdit);
            this.invoiceDetailsGroupControl.Controls.Add(this.invoiceDateLabel);
            this.invoiceDetailsGroupControl.Controls.Add(this.invoiceNoLabel);
            this.invoiceDetailsGroupControl.Controls.Add(this.descriptionLabel);
            this.invoiceDetailsGroupControl.Controls.Add(this.invoiceDateEdit);
            this.invoiceDetailsGroupControl.Location = new System.Drawing.Point(554, 6);
            this.invoiceDetailsGroupControl.Name = "invoiceDetailsGroupControl";
            this.invoiceDetailsGroupControl.Size = new System.Drawing.Size(334, 214);
            this.invoiceDetailsGroupControl.TabIndex = 3;
            this.invoiceDetailsGroupControl.Text = "Invoice Details";
            // 
            // dueDateLabel
            // 
            this.dueDateLabel.Location = new System.Drawing.Point(18, 86);
            this.dueDateLabel.Name = "dueDateLabel";
            this.dueDateLabel.Size = new System.Drawing.Size(49, 13);
            this.dueDateLabel.TabIndex = 2;
            this.dueDateLabel.Text = "Due Date:";
            // 
            // dueDateDateEdit
            // 
            this.dueDateDateEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.requisitionBindingSource, "DueDate", true));
            this.dueDateDateEdit.EditValue = new System.DateTime(2008, 1, 20, 11, 49, 9, 109);
            this.dueDateDateEdit.Location = new System.Drawing.Point(107, 83);
            this.dueDateDateEdit.Name = "dueDateDateEdit";
            this.dueDateDateEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.dueDateDateEdit.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.dueDateDateEdit.Size = new System.Drawing.Size(111, 20);
            this.dueDateDateEdit.TabIndex = 3;
            // 
            // invoiceReferenceTextEdit
            // 
            this.invoiceReferenceTextEdit.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.invoiceReferenceTextEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.requisitionBindingSource, "InvoiceNumber", true));
            this.invoiceReferenceTextEdit.Location = new System.Drawing.Point(107, 31);
            this.invoiceReferenceTextEdit.Name = "invoiceReferenceTextEdit";
            this.invoiceReferenceTextEdit.Size = new System.Drawing.Size(197, 20);
            toolTipTitleItem6.Text = "Supplier Invoice Number";
            toolTipItem6.LeftIndent = 6;
            toolTipItem6.Text = "The invoice number on the supplier-issued invoice.";
            superToolTip6.Items.Add(toolTipTitleItem6);
            superToolTip6.Items.Add(toolTipItem6);
            this.invoiceReferenceTextEdit.SuperTip = superToolTip6;
            this.invoiceReferenceTextEdit.TabIndex = 1;
            // 
            // invoiceMemoEdit
            // 
            this.invoiceMemoEdit.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.invoiceMemoEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.requisitionBindingSource, "InvoiceDescription", true));
            this.invoiceMemoEdit.Location = new System.Drawing.Point(107, 109);
            this.invoiceMemoEdit.Name = "invoiceMemoEdit";
            this.invoiceMemoEdit.Size = new System.Drawing.Size(197, 100);
            this.invoiceMemoEdit.TabIndex = 4;
            // 
            // invoiceDateLabel
            // 
            this.invoiceDateLabel.Location = new System.Drawing.Point(18, 60);
            this.invoiceDateLabel.Name = "invoiceDateLabel";
            this.invoiceDateLabel.Size = new System.Drawing.Size(65, 13);
            this.invoiceDateLabel.TabIndex = 0;
            this.invoiceDateLabel.Text = "Invoice Date:";
            // 
            // invoiceNoLabel
            // 
            this.invoiceNoLabel.Location = new System.Drawing.Point(15, 34);
            this.invoiceNoLabel.Name = "invoiceNoLabel";
            this.invoiceNoLabel.Size = new System.Drawing.Size(86, 13);
            this.invoiceNoLabel.TabIndex = 0;
            this.invoiceNoLabel.Text = "Invoice No.:";
            this.invoiceNoLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // descriptionLabel
            // 
            this.descriptionLabel.Location = new System.Drawing.Point(15, 111);
            this.descriptionLabel.Name = "descriptionLabel";
            this.descriptionLabel.Size = new System.Drawing.Size(86, 13);
            this.descriptionLabel.TabIndex = 10;
            this.descriptionLabel.Text = "Description:";
            this.descriptionLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // invoiceDateEdit
            // 
            this.invoiceDateEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.requisitionBindingSource, "InvoiceDate", true));
            this.invoiceDateEdit.EditValue = new System.DateTime(2008, 1, 20, 11, 49, 9, 109);
            this.invoiceDateEdit.Location = new System.Drawing.Point(107, 57);
            this.invoiceDateEdit.Name = "invoiceDateEdit";
            this.invoiceDateEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.invoiceDateEdit.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.invoiceDateEdit.Size = new System.Drawing.Size(111, 20);
            this.invoiceDateEdit.TabIndex = 1;
            // 
            // groupControl1
            // 
            this.groupControl1.AppearanceCaption.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.groupControl1.AppearanceCaption.Options.UseFont = true;
            this.groupControl1.Location = new System.Drawing.Point(554, 6);
            this.groupControl1.Name = "groupControl1";
            this.groupControl1.Size = new System.Drawing.Size(334, 250);
            this.groupControl1.TabIndex = 2;
            this.groupControl1.Text = "Payment Method";
            // 
            // matterBalancePanel
            // 
            this.matterBalancePanel.AppearanceCaption.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.matterBalancePanel.AppearanceCaption.Options.UseFont = true;
            this.matterBalancePanel.Location = new System.Drawing.Point(554, 547);
            this.matterBalancePanel.Name = "matterBalancePanel";
            this.matterBalancePanel.Size = new System.Drawing.Size(333, 111);
            this.matterBalancePanel.TabIndex = 3;
            this.matterBalancePanel.Text = "Matter Balance";
            this.matterBalancePanel.Visible = false;
            // 
            // leftPanelControl
            // 
            this.leftPanelControl.Appearance.BackColor = System.Drawing.Color.DimGray;
            this.leftPanelControl.Appearance.BackColor2 = System.Drawing.Color.Gainsboro;
            this.leftPanelControl.Appearance.GradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
            this.leftPanelControl.Appearance.Options.UseBackColor = true;
            this.leftPanelControl.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.leftPanelControl.Controls.Add(this.attachmentsGroupControl);
            this.leftPanelControl.Controls.Add(this.groupControl4);
            this.leftPanelControl.Dock = System.Windows.Forms.DockStyle.Left;
            this.leftPanelControl.Location = new System.Drawing.Point(0, 0);
            this.leftPanelControl.Margin = new System.Windows.Forms.Padding(0);
            this.leftPanelControl.Name = "leftPanelControl";
            this.leftPanelControl.Padding = new System.Windows.Forms.Padding(6);
            this.leftPanelControl.Size = new System.Drawing.Size(182, 724);
            this.leftPanelControl.TabIndex = 0;
            // 
            // attachmentsGroupControl
            // 
            this.attachmentsGroupControl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.attachmentsGroupControl.AppearanceCaption.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.attachmentsGroupControl.AppearanceCaption.Options.UseFont = true;
            this.attachmentsGroupControl.ContentImage = global::LANBEREX.SmartClient.Accounting.Properties.Resources.clipboard1;
            this.attachmentsGroupControl.ContentImageAlignment = System.Drawing.ContentAlignment.TopLeft;
            this.attachmentsGroupControl.Location = new System.Drawing.Point(9, 304);
            this.attachmentsGroupControl.Name = "attachmentsGroupControl";
            this.attachmentsGroupControl.Size = new System.Drawing.Size(164, 257);
            this.attachmentsGroupControl.TabIndex = 6;
            this.attachmentsGroupControl.Text = "Attachments";
            // 
            // groupControl4
            // 
            this.groupControl4.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupControl4.AppearanceCaption.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.groupControl4.AppearanceCaption.Options.UseFont = true;
            this.groupControl4.ContentImage = global::LANBEREX.SmartClient.Accounting.Properties.Resources.book_blue1;
            this.groupControl4.ContentImageAlignment = System.Drawing.ContentAlignment.TopLeft;
            this.groupControl4.Controls.Add(this.chequeRequisitionInstructionsLabel);
            this.groupControl4.Location = new System.Drawing.Point(9, 9);
            this.groupControl4.Name = "groupControl4";
            this.groupControl4.Size = new System.Drawing.Size(164, 289);
            this.groupControl4.TabIndex = 1;
            this.groupControl4.Text = "Payment Requisition";
            // 
            // chequeRequisitionInstructionsLabel
            // 
            this.chequeRequisitionInstructionsLabel.Appearance.Options.UseTextOptions = true;
            this.chequeRequisitionInstructionsLabel.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.chequeRequisitionInstructionsLabel.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.chequeRequisitionInstructionsLabel.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.chequeRequisitionInstructionsLabel.Location = new System.Drawing.Point(5, 61);
            this.chequeRequisitionInstructionsLabel.Name = "chequeRequisitionInstructionsLabel";
            this.chequeRequisitionInstructionsLabel.Size = new System.Drawing.Size(154, 210);
            this.chequeRequisitionInstructionsLabel.TabIndex = 0;
            // 
            // matterAccountSummaryBindingSource
            // 
            this.matterAccountSummaryBindingSource.DataSource = typeof(LANBEREX.SmartClient.Accounting.BusinessEntities.UIMatterAccountSummary);
            // 
            // journalBindingSource
            // 
            this.journalBindingSource.DataSource = typeof(LANBEREX.Accounting.Interface.Constants.ChequeRequisitionStatusInfo);
            // 
            // ChequeRequisitionEditView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.panelControl1);
            this.Controls.Add(this.ribbonControl);
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = "ChequeRequisitionEditView";
            this.Size = new System.Drawing.Size(891, 824);
            ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.amountTextEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.requisitionBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.beingForMemoEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.matterButtonEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.statusReasonMemoEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.statusLookUpEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.requisitionStatusBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.statusHistoryMemoEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.requiredOnDateEdit.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.requiredOnDateEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.statusGroupControl)).EndInit();
            this.statusGroupControl.ResumeLayout(false);
            this.statusGroupControl.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.sendForApprovalGroupControl)).EndInit();
            this.sendForApprovalGroupControl.ResumeLayout(false);
            this.sendForApprovalGroupControl.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.approverComboBoxEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ribbonControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.requisitionInfoGroupControl)).EndInit();
            this.requisitionInfoGroupControl.ResumeLayout(false);
            this.requisitionInfoGroupControl.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.memoEdit2.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.categoryLookUpEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.disbursementCategoryBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.stageTreeLookUpEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.billingStageBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.treeListLookUpEdit1TreeList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.disbursementCategoryRepositoryItemLookUpEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.disbursementPanelControl)).EndInit();
            this.disbursementPanelControl.ResumeLayout(false);
            this.disbursementPanelControl.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.disbursementButtonEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.supplierAddressMemoEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.supplierButtonEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.requisitionTypeLookUpEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.requisitionTypeBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.currentStatusLookUpEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.taxCodeLookUpEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.taxCodeBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.payeeAddressMemoEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.payeeButtonEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.totalAmountTextEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.taxAmountTextEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.preApprovalCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.taxInclusiveCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.matterPanelControl)).EndInit();
            this.matterPanelControl.ResumeLayout(false);
            this.matterPanelControl.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.accountPanelControl)).EndInit();
            this.accountPanelControl.ResumeLayout(false);
            this.accountPanelControl.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.divisionLookUpEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.divisionsBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.matterBalancePanelControl)).EndInit();
            this.matterBalancePanelControl.ResumeLayout(false);
            this.matterBalancePanelControl.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.journalAccountGroupControl)).EndInit();
            this.journalAccountGroupControl.ResumeLayout(false);
            this.journalAccountGroupControl.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.accountBalanceTextEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.journalTextEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.accountLookUpEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.accountBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.transactionDateEdit.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.transactionDateEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
            this.panelControl1.ResumeLayout(false);
            this.requisitionInfoGroupScroller.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.invoiceDetailsGroupControl)).EndInit();
            this.invoiceDetailsGroupControl.ResumeLayout(false);
            this.invoiceDetailsGroupControl.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dueDateDateEdit.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dueDateDateEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.invoiceReferenceTextEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.invoiceMemoEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.invoiceDateEdit.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.invoiceDateEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.matterBalancePanel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.leftPanelControl)).EndInit();
            this.leftPanelControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.attachmentsGroupControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl4)).EndInit();
            this.groupControl4.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.fundsWarningMemoEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.matterAccountSummaryBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.journalBindingSource)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}

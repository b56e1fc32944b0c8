namespace LANBEREX.SmartClient.Accounting.Views
{
	partial class PaymentDetailsView
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		System.ComponentModel.IContainer components;

		private System.Windows.Forms.BindingSource chequeTypeBindingSource;
		private System.Windows.Forms.BindingSource paymentBindingSource;
		private DevExpress.XtraEditors.PanelControl otherPaymentDetailPanelControl;
		private DevExpress.XtraEditors.MemoEdit otherDetailsMemoEdit;
		private System.Windows.Forms.BindingSource methodTypeBindingSource;
		private DevExpress.XtraEditors.LookUpEdit transactionTypeComboBox;
		private System.Windows.Forms.Panel chequeReceiptDetailsPanel;
		private DevExpress.XtraEditors.LookUpEdit chequeTypeLookUpEdit;
		private DevExpress.XtraEditors.TextEdit chequeNumberTextEdit;
		private DevExpress.XtraEditors.TextEdit chequeBranchTextBox;
		private DevExpress.XtraEditors.TextEdit chequeBankTextBox;
		private System.Windows.Forms.Panel creditCardDetailsPanel;
		private DevExpress.XtraEditors.DateEdit creditCardExpiryDateTimePicker;
		private DevExpress.XtraEditors.TextEdit creditCardNumberTextBox;
		private DevExpress.XtraEditors.TextEdit creditCardTypeTextBox;
		private DevExpress.XtraEditors.TextEdit creditCardNameTextBox;
		private System.Windows.Forms.BindingSource methodsBindingSource;
		private System.Windows.Forms.Panel chequePaymentDetailsPanel;
		private DevExpress.XtraEditors.CheckEdit autoAssignChequeCheckEdit;
		private DevExpress.XtraEditors.LookUpEdit lookUpEdit1;
		private DevExpress.XtraEditors.TextEdit textEdit2;
		private DevExpress.XtraEditors.DateEdit dateEdit2;
		private DevExpress.XtraEditors.DateEdit clearanceDateEdit;
		private DevExpress.XtraEditors.TextEdit drawerTextEdit;
		private DevExpress.XtraEditors.CheckEdit queueForPrintCheckEdit;
		private DevExpress.XtraEditors.PanelControl ddReceiptDetailsPanelControl;
		private DevExpress.XtraEditors.DateEdit dateEdit1;
		private DevExpress.XtraEditors.MemoEdit memoEdit1;
		private DevExpress.XtraEditors.PanelControl cashPanelControl;
		private DevExpress.XtraEditors.LabelControl labelControl2;
		private DevExpress.XtraEditors.TextEdit coinsTextEdit;
		private DevExpress.XtraEditors.TextEdit notesTextEdit;
		private DevExpress.XtraEditors.LabelControl labelControl1;
		private System.Windows.Forms.Panel eftReceiptPanel;
		private DevExpress.XtraEditors.TextEdit textEdit3;
		private DevExpress.XtraEditors.LabelControl labelControl3;
		private DevExpress.XtraEditors.LabelControl labelControl4;
		private DevExpress.XtraEditors.LabelControl labelControl5;
		private DevExpress.XtraEditors.LabelControl label2;
		private DevExpress.XtraEditors.LabelControl label3;
		private DevExpress.XtraEditors.LabelControl label6;
		private DevExpress.XtraEditors.LabelControl labelControl12;
		private DevExpress.XtraEditors.LabelControl labelControl11;
		private DevExpress.XtraEditors.LabelControl labelControl10;
		private DevExpress.XtraEditors.LabelControl labelControl9;
		private DevExpress.XtraEditors.LabelControl labelControl13;
		private DevExpress.XtraEditors.LabelControl labelControl18;
		private DevExpress.XtraEditors.LabelControl labelControl19;
		private DevExpress.XtraEditors.LabelControl labelControl23;
		private DevExpress.XtraEditors.LabelControl labelControl22;
		private DevExpress.XtraEditors.LabelControl labelControl21;
		private DevExpress.XtraEditors.LabelControl labelControl20;
		private DevExpress.XtraEditors.LabelControl labelControl24;
		private DevExpress.XtraEditors.LabelControl labelControl25;
		private System.Windows.Forms.BindingSource countryBindingSource;
		private System.Windows.Forms.BindingSource chequeRequisitionsBindingSource;
		private System.Windows.Forms.BindingSource currencyBindingSource;
		private DevExpress.XtraEditors.TextEdit eFTAccountNameTextBox;
		private DevExpress.XtraEditors.TextEdit eFTBSBCodeTextBox;
		private DevExpress.XtraEditors.TextEdit eFTAccountNumberTextBox;
		private DevExpress.XtraEditors.TextEdit eftReferenceTextEdit;
		private DevExpress.XtraEditors.TextEdit eftNumberTextEdit;
		private DevExpress.XtraEditors.TextEdit eftBankReferenceTextEdit;
		private DevExpress.XtraEditors.CheckEdit queueForAbaExportCheckEdit;
		private DevExpress.XtraEditors.LookUpEdit eftPurposeCodeLookUpEdit;
		private DevExpress.XtraEditors.LabelControl labelControl14;
		private DevExpress.XtraEditors.LabelControl eFTBSBCodeLabel;
		private DevExpress.XtraEditors.LabelControl labelControl16;
		private DevExpress.XtraEditors.LabelControl labelControl7;
		private DevExpress.XtraEditors.LabelControl labelControl6;
		private DevExpress.XtraEditors.LabelControl label14;
		private DevExpress.XtraEditors.LabelControl label15;
		private System.Windows.Forms.Panel eftPaymentPanel;
		private DevExpress.XtraEditors.TextEdit accountNumberTextEdit;
		private DevExpress.XtraEditors.TextEdit referenceTextEdit;
		private DevExpress.XtraEditors.LabelControl labelControl28;
		private DevExpress.XtraEditors.LabelControl labelControl27;
		private DevExpress.XtraEditors.LabelControl labelControl26;
		private DevExpress.XtraEditors.LabelControl labelControl8;
		private DevExpress.XtraEditors.LabelControl labelControl29;
		private DevExpress.XtraEditors.LabelControl labelControl30;
		private DevExpress.XtraEditors.TextEdit foreignAmountTextEdit;
		private DevExpress.XtraEditors.TextEdit exRateTextEdit;
		private DevExpress.XtraEditors.TextEdit swiftTextEdit;
		private DevExpress.XtraEditors.LookUpEdit countryLookUpEdit;
		private DevExpress.XtraEditors.LabelControl labelControl17;
		private DevExpress.XtraEditors.LookUpEdit currencyLookUpEdit;
		private DevExpress.XtraEditors.MemoEdit foreignBankMemoEdit;
		private System.Windows.Forms.Panel iftPanel;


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
			DevExpress.Utils.SuperToolTip superToolTip1 = new DevExpress.Utils.SuperToolTip();
			DevExpress.Utils.ToolTipTitleItem toolTipTitleItem1 = new DevExpress.Utils.ToolTipTitleItem();
			DevExpress.Utils.ToolTipItem toolTipItem1 = new DevExpress.Utils.ToolTipItem();
			DevExpress.Utils.SuperToolTip superToolTip2 = new DevExpress.Utils.SuperToolTip();
			DevExpress.Utils.ToolTipTitleItem toolTipTitleItem2 = new DevExpress.Utils.ToolTipTitleItem();
			DevExpress.Utils.ToolTipItem toolTipItem2 = new DevExpress.Utils.ToolTipItem();
			DevExpress.Utils.SuperToolTip superToolTip3 = new DevExpress.Utils.SuperToolTip();
			DevExpress.Utils.ToolTipTitleItem toolTipTitleItem3 = new DevExpress.Utils.ToolTipTitleItem();
			DevExpress.Utils.ToolTipItem toolTipItem3 = new DevExpress.Utils.ToolTipItem();
			this.chequeTypeBindingSource = new System.Windows.Forms.BindingSource(this.components);
			this.otherPaymentDetailPanelControl = new DevExpress.XtraEditors.PanelControl();
			this.labelControl4 = new DevExpress.XtraEditors.LabelControl();
			this.otherDetailsMemoEdit = new DevExpress.XtraEditors.MemoEdit();
			this.paymentBindingSource = new System.Windows.Forms.BindingSource(this.components);
			this.transactionTypeComboBox = new DevExpress.XtraEditors.LookUpEdit();
			this.methodsBindingSource = new System.Windows.Forms.BindingSource(this.components);
			this.chequeReceiptDetailsPanel = new System.Windows.Forms.Panel();
			this.labelControl23 = new DevExpress.XtraEditors.LabelControl();
			this.labelControl22 = new DevExpress.XtraEditors.LabelControl();
			this.labelControl21 = new DevExpress.XtraEditors.LabelControl();
			this.labelControl20 = new DevExpress.XtraEditors.LabelControl();
			this.labelControl19 = new DevExpress.XtraEditors.LabelControl();
			this.labelControl18 = new DevExpress.XtraEditors.LabelControl();
			this.clearanceDateEdit = new DevExpress.XtraEditors.DateEdit();
			this.chequeTypeLookUpEdit = new DevExpress.XtraEditors.LookUpEdit();
			this.drawerTextEdit = new DevExpress.XtraEditors.TextEdit();
			this.chequeNumberTextEdit = new DevExpress.XtraEditors.TextEdit();
			this.chequeBranchTextBox = new DevExpress.XtraEditors.TextEdit();
			this.chequeBankTextBox = new DevExpress.XtraEditors.TextEdit();
			this.creditCardDetailsPanel = new System.Windows.Forms.Panel();
			this.labelControl12 = new DevExpress.XtraEditors.LabelControl();
			this.labelControl11 = new DevExpress.XtraEditors.LabelControl();
			this.labelControl10 = new DevExpress.XtraEditors.LabelControl();
			this.labelControl9 = new DevExpress.XtraEditors.LabelControl();
			this.creditCardExpiryDateTimePicker = new DevExpress.XtraEditors.DateEdit();
			this.creditCardNumberTextBox = new DevExpress.XtraEditors.TextEdit();
			this.creditCardTypeTextBox = new DevExpress.XtraEditors.TextEdit();
			this.creditCardNameTextBox = new DevExpress.XtraEditors.TextEdit();
			this.chequePaymentDetailsPanel = new System.Windows.Forms.Panel();
			this.label6 = new DevExpress.XtraEditors.LabelControl();
			this.label3 = new DevExpress.XtraEditors.LabelControl();
			this.label2 = new DevExpress.XtraEditors.LabelControl();
			this.labelControl5 = new DevExpress.XtraEditors.LabelControl();
			this.queueForPrintCheckEdit = new DevExpress.XtraEditors.CheckEdit();
			this.autoAssignChequeCheckEdit = new DevExpress.XtraEditors.CheckEdit();
			this.lookUpEdit1 = new DevExpress.XtraEditors.LookUpEdit();
			this.textEdit2 = new DevExpress.XtraEditors.TextEdit();
			this.dateEdit2 = new DevExpress.XtraEditors.DateEdit();
			this.ddReceiptDetailsPanelControl = new DevExpress.XtraEditors.PanelControl();
			this.labelControl25 = new DevExpress.XtraEditors.LabelControl();
			this.labelControl24 = new DevExpress.XtraEditors.LabelControl();
			this.dateEdit1 = new DevExpress.XtraEditors.DateEdit();
			this.memoEdit1 = new DevExpress.XtraEditors.MemoEdit();
			this.cashPanelControl = new DevExpress.XtraEditors.PanelControl();
			this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
			this.coinsTextEdit = new DevExpress.XtraEditors.TextEdit();
			this.notesTextEdit = new DevExpress.XtraEditors.TextEdit();
			this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
			this.eftReceiptPanel = new System.Windows.Forms.Panel();
			this.labelControl13 = new DevExpress.XtraEditors.LabelControl();
			this.textEdit3 = new DevExpress.XtraEditors.TextEdit();
			this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
			this.currencyBindingSource = new System.Windows.Forms.BindingSource(this.components);
			this.countryBindingSource = new System.Windows.Forms.BindingSource(this.components);
			this.chequeRequisitionsBindingSource = new System.Windows.Forms.BindingSource(this.components);
			this.methodTypeBindingSource = new System.Windows.Forms.BindingSource(this.components);
			this.eFTAccountNameTextBox = new DevExpress.XtraEditors.TextEdit();
			this.eFTBSBCodeTextBox = new DevExpress.XtraEditors.TextEdit();
			this.eFTAccountNumberTextBox = new DevExpress.XtraEditors.TextEdit();
			this.eftReferenceTextEdit = new DevExpress.XtraEditors.TextEdit();
			this.eftNumberTextEdit = new DevExpress.XtraEditors.TextEdit();
			this.eftBankReferenceTextEdit = new DevExpress.XtraEditors.TextEdit();
			this.eftPurposeCodeLookUpEdit = new DevExpress.XtraEditors.LookUpEdit();
			this.queueForAbaExportCheckEdit = new DevExpress.XtraEditors.CheckEdit();
			this.labelControl14 = new DevExpress.XtraEditors.LabelControl();
			this.eFTBSBCodeLabel = new DevExpress.XtraEditors.LabelControl();
			this.labelControl16 = new DevExpress.XtraEditors.LabelControl();
			this.labelControl7 = new DevExpress.XtraEditors.LabelControl();
			this.labelControl6 = new DevExpress.XtraEditors.LabelControl();
			this.label14 = new DevExpress.XtraEditors.LabelControl();
			this.label15 = new DevExpress.XtraEditors.LabelControl();
			this.eftPaymentPanel = new System.Windows.Forms.Panel();
			this.accountNumberTextEdit = new DevExpress.XtraEditors.TextEdit();
			this.referenceTextEdit = new DevExpress.XtraEditors.TextEdit();
			this.labelControl28 = new DevExpress.XtraEditors.LabelControl();
			this.labelControl27 = new DevExpress.XtraEditors.LabelControl();
			this.labelControl26 = new DevExpress.XtraEditors.LabelControl();
			this.labelControl8 = new DevExpress.XtraEditors.LabelControl();
			this.labelControl29 = new DevExpress.XtraEditors.LabelControl();
			this.labelControl30 = new DevExpress.XtraEditors.LabelControl();
			this.foreignAmountTextEdit = new DevExpress.XtraEditors.TextEdit();
			this.exRateTextEdit = new DevExpress.XtraEditors.TextEdit();
			this.swiftTextEdit = new DevExpress.XtraEditors.TextEdit();
			this.countryLookUpEdit = new DevExpress.XtraEditors.LookUpEdit();
			this.labelControl17 = new DevExpress.XtraEditors.LabelControl();
			this.currencyLookUpEdit = new DevExpress.XtraEditors.LookUpEdit();
			this.foreignBankMemoEdit = new DevExpress.XtraEditors.MemoEdit();
			this.iftPanel = new System.Windows.Forms.Panel();
			((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.chequeTypeBindingSource)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.otherPaymentDetailPanelControl)).BeginInit();
			this.otherPaymentDetailPanelControl.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.otherDetailsMemoEdit.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.paymentBindingSource)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.transactionTypeComboBox.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.methodsBindingSource)).BeginInit();
			this.chequeReceiptDetailsPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.clearanceDateEdit.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.clearanceDateEdit.Properties.CalendarTimeProperties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.chequeTypeLookUpEdit.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.drawerTextEdit.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.chequeNumberTextEdit.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.chequeBranchTextBox.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.chequeBankTextBox.Properties)).BeginInit();
			this.creditCardDetailsPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.creditCardExpiryDateTimePicker.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.creditCardExpiryDateTimePicker.Properties.CalendarTimeProperties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.creditCardNumberTextBox.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.creditCardTypeTextBox.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.creditCardNameTextBox.Properties)).BeginInit();
			this.chequePaymentDetailsPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.queueForPrintCheckEdit.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.autoAssignChequeCheckEdit.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lookUpEdit1.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.textEdit2.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dateEdit2.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dateEdit2.Properties.CalendarTimeProperties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ddReceiptDetailsPanelControl)).BeginInit();
			this.ddReceiptDetailsPanelControl.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.dateEdit1.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dateEdit1.Properties.CalendarTimeProperties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.memoEdit1.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cashPanelControl)).BeginInit();
			this.cashPanelControl.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.coinsTextEdit.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.notesTextEdit.Properties)).BeginInit();
			this.eftReceiptPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.textEdit3.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.currencyBindingSource)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.countryBindingSource)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.chequeRequisitionsBindingSource)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.methodTypeBindingSource)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.eFTAccountNameTextBox.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.eFTBSBCodeTextBox.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.eFTAccountNumberTextBox.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.eftReferenceTextEdit.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.eftNumberTextEdit.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.eftBankReferenceTextEdit.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.eftPurposeCodeLookUpEdit.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.queueForAbaExportCheckEdit.Properties)).BeginInit();
			this.eftPaymentPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.accountNumberTextEdit.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.referenceTextEdit.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.foreignAmountTextEdit.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.exRateTextEdit.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.swiftTextEdit.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.countryLookUpEdit.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.currencyLookUpEdit.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.foreignBankMemoEdit.Properties)).BeginInit();
			this.iftPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// otherPaymentDetailPanelControl
			// 
			this.otherPaymentDetailPanelControl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.otherPaymentDetailPanelControl.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.otherPaymentDetailPanelControl.Controls.Add(this.labelControl4);
			this.otherPaymentDetailPanelControl.Controls.Add(this.otherDetailsMemoEdit);
			this.otherPaymentDetailPanelControl.Location = new System.Drawing.Point(2, 25);
			this.otherPaymentDetailPanelControl.Name = "otherPaymentDetailPanelControl";
			this.otherPaymentDetailPanelControl.Size = new System.Drawing.Size(322, 191);
			this.otherPaymentDetailPanelControl.TabIndex = 19;
			// 
			// labelControl4
			// 
			this.labelControl4.Location = new System.Drawing.Point(6, 6);
			this.labelControl4.Name = "labelControl4";
			this.labelControl4.Size = new System.Drawing.Size(36, 13);
			this.labelControl4.TabIndex = 24;
			this.labelControl4.Text = "Details:";
			// 
			// otherDetailsMemoEdit
			// 
			this.otherDetailsMemoEdit.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.otherDetailsMemoEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.paymentBindingSource, "Memo", true));
			this.otherDetailsMemoEdit.Location = new System.Drawing.Point(111, 4);
			this.otherDetailsMemoEdit.Name = "otherDetailsMemoEdit";
			this.otherDetailsMemoEdit.Size = new System.Drawing.Size(209, 153);
			this.otherDetailsMemoEdit.TabIndex = 0;
			// 
			// paymentBindingSource
			// 
			this.paymentBindingSource.DataSource = typeof(LANBEREX.Infrastructure.Domain.Payment);
			// 
			// transactionTypeComboBox
			// 
			this.transactionTypeComboBox.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.paymentBindingSource, "PaymentMethodID", true));
			this.transactionTypeComboBox.Location = new System.Drawing.Point(112, 3);
			this.transactionTypeComboBox.Name = "transactionTypeComboBox";
			this.transactionTypeComboBox.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.transactionTypeComboBox.Properties.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("PaymentMethodName", "Type", 67, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near),
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("PaymentMethodType", "Type", 20, DevExpress.Utils.FormatType.None, "", false, DevExpress.Utils.HorzAlignment.Default)});
			this.transactionTypeComboBox.Properties.DataSource = this.methodsBindingSource;
			this.transactionTypeComboBox.Properties.DisplayMember = "PaymentMethodName";
			this.transactionTypeComboBox.Properties.NullText = "";
			this.transactionTypeComboBox.Properties.ShowFooter = false;
			this.transactionTypeComboBox.Properties.ShowHeader = false;
			this.transactionTypeComboBox.Properties.ValueMember = "PaymentMethodID";
			this.transactionTypeComboBox.Size = new System.Drawing.Size(173, 20);
			this.transactionTypeComboBox.TabIndex = 0;
			this.transactionTypeComboBox.EditValueChanged += new System.EventHandler(this.paymentMethodLookUpEdit_SelectedIndexChanged);
			// 
			// methodsBindingSource
			// 
			this.methodsBindingSource.DataSource = typeof(LANBEREX.Infrastructure.Domain.PaymentMethod);
			// 
			// chequeReceiptDetailsPanel
			// 
			this.chequeReceiptDetailsPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.chequeReceiptDetailsPanel.Controls.Add(this.labelControl23);
			this.chequeReceiptDetailsPanel.Controls.Add(this.labelControl22);
			this.chequeReceiptDetailsPanel.Controls.Add(this.labelControl21);
			this.chequeReceiptDetailsPanel.Controls.Add(this.labelControl20);
			this.chequeReceiptDetailsPanel.Controls.Add(this.labelControl19);
			this.chequeReceiptDetailsPanel.Controls.Add(this.labelControl18);
			this.chequeReceiptDetailsPanel.Controls.Add(this.clearanceDateEdit);
			this.chequeReceiptDetailsPanel.Controls.Add(this.chequeTypeLookUpEdit);
			this.chequeReceiptDetailsPanel.Controls.Add(this.drawerTextEdit);
			this.chequeReceiptDetailsPanel.Controls.Add(this.chequeNumberTextEdit);
			this.chequeReceiptDetailsPanel.Controls.Add(this.chequeBranchTextBox);
			this.chequeReceiptDetailsPanel.Controls.Add(this.chequeBankTextBox);
			this.chequeReceiptDetailsPanel.Location = new System.Drawing.Point(2, 25);
			this.chequeReceiptDetailsPanel.Name = "chequeReceiptDetailsPanel";
			this.chequeReceiptDetailsPanel.Size = new System.Drawing.Size(322, 191);
			this.chequeReceiptDetailsPanel.TabIndex = 17;
			this.chequeReceiptDetailsPanel.Visible = false;
			// 
			// labelControl23
			// 
			this.labelControl23.Location = new System.Drawing.Point(6, 136);
			this.labelControl23.Name = "labelControl23";
			this.labelControl23.Size = new System.Drawing.Size(51, 13);
			this.labelControl23.TabIndex = 24;
			this.labelControl23.Text = "Clears On:";
			// 
			// labelControl22
			// 
			this.labelControl22.Location = new System.Drawing.Point(6, 110);
			this.labelControl22.Name = "labelControl22";
			this.labelControl22.Size = new System.Drawing.Size(39, 13);
			this.labelControl22.TabIndex = 24;
			this.labelControl22.Text = "Drawer:";
			// 
			// labelControl21
			// 
			this.labelControl21.Location = new System.Drawing.Point(6, 84);
			this.labelControl21.Name = "labelControl21";
			this.labelControl21.Size = new System.Drawing.Size(81, 13);
			this.labelControl21.TabIndex = 24;
			this.labelControl21.Text = "Cheque Number:";
			// 
			// labelControl20
			// 
			this.labelControl20.Location = new System.Drawing.Point(6, 58);
			this.labelControl20.Name = "labelControl20";
			this.labelControl20.Size = new System.Drawing.Size(37, 13);
			this.labelControl20.TabIndex = 24;
			this.labelControl20.Text = "Branch:";
			// 
			// labelControl19
			// 
			this.labelControl19.Location = new System.Drawing.Point(6, 32);
			this.labelControl19.Name = "labelControl19";
			this.labelControl19.Size = new System.Drawing.Size(53, 13);
			this.labelControl19.TabIndex = 24;
			this.labelControl19.Text = "Institution:";
			// 
			// labelControl18
			// 
			this.labelControl18.Location = new System.Drawing.Point(6, 6);
			this.labelControl18.Name = "labelControl18";
			this.labelControl18.Size = new System.Drawing.Size(68, 13);
			this.labelControl18.TabIndex = 24;
			this.labelControl18.Text = "Cheque Type:";
			// 
			// clearanceDateEdit
			// 
			this.clearanceDateEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.paymentBindingSource, "ClearanceDate", true));
			this.clearanceDateEdit.EditValue = new System.DateTime(2008, 1, 20, 23, 37, 28, 109);
			this.clearanceDateEdit.Location = new System.Drawing.Point(111, 134);
			this.clearanceDateEdit.Name = "clearanceDateEdit";
			this.clearanceDateEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.clearanceDateEdit.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
			this.clearanceDateEdit.Properties.CalendarView = DevExpress.XtraEditors.Repository.CalendarView.Vista;
			this.clearanceDateEdit.Properties.VistaDisplayMode = DevExpress.Utils.DefaultBoolean.True;
			this.clearanceDateEdit.Size = new System.Drawing.Size(88, 20);
			this.clearanceDateEdit.TabIndex = 11;
			// 
			// chequeTypeLookUpEdit
			// 
			this.chequeTypeLookUpEdit.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.chequeTypeLookUpEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.paymentBindingSource, "ChequeType", true));
			this.chequeTypeLookUpEdit.Location = new System.Drawing.Point(111, 4);
			this.chequeTypeLookUpEdit.Name = "chequeTypeLookUpEdit";
			this.chequeTypeLookUpEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.chequeTypeLookUpEdit.Properties.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("DisplayName", "Type", 67, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near)});
			this.chequeTypeLookUpEdit.Properties.DataSource = this.chequeTypeBindingSource;
			this.chequeTypeLookUpEdit.Properties.DisplayMember = "DisplayName";
			this.chequeTypeLookUpEdit.Properties.NullText = "";
			this.chequeTypeLookUpEdit.Properties.ShowFooter = false;
			this.chequeTypeLookUpEdit.Properties.ShowHeader = false;
			this.chequeTypeLookUpEdit.Properties.ValueMember = "Value";
			this.chequeTypeLookUpEdit.Size = new System.Drawing.Size(209, 20);
			this.chequeTypeLookUpEdit.TabIndex = 1;
			// 
			// drawerTextEdit
			// 
			this.drawerTextEdit.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.drawerTextEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.paymentBindingSource, "Drawer", true));
			this.drawerTextEdit.Location = new System.Drawing.Point(111, 108);
			this.drawerTextEdit.Name = "drawerTextEdit";
			this.drawerTextEdit.Size = new System.Drawing.Size(209, 20);
			this.drawerTextEdit.TabIndex = 9;
			// 
			// chequeNumberTextEdit
			// 
			this.chequeNumberTextEdit.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.chequeNumberTextEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.paymentBindingSource, "ChequeNumber", true));
			this.chequeNumberTextEdit.Location = new System.Drawing.Point(111, 82);
			this.chequeNumberTextEdit.Name = "chequeNumberTextEdit";
			this.chequeNumberTextEdit.Size = new System.Drawing.Size(209, 20);
			this.chequeNumberTextEdit.TabIndex = 7;
			// 
			// chequeBranchTextBox
			// 
			this.chequeBranchTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.chequeBranchTextBox.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.paymentBindingSource, "BankBranch", true));
			this.chequeBranchTextBox.Location = new System.Drawing.Point(111, 56);
			this.chequeBranchTextBox.Name = "chequeBranchTextBox";
			this.chequeBranchTextBox.Size = new System.Drawing.Size(209, 20);
			this.chequeBranchTextBox.TabIndex = 5;
			// 
			// chequeBankTextBox
			// 
			this.chequeBankTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.chequeBankTextBox.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.paymentBindingSource, "Institution", true));
			this.chequeBankTextBox.Location = new System.Drawing.Point(111, 30);
			this.chequeBankTextBox.Name = "chequeBankTextBox";
			this.chequeBankTextBox.Size = new System.Drawing.Size(209, 20);
			this.chequeBankTextBox.TabIndex = 3;
			// 
			// creditCardDetailsPanel
			// 
			this.creditCardDetailsPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.creditCardDetailsPanel.Controls.Add(this.labelControl12);
			this.creditCardDetailsPanel.Controls.Add(this.labelControl11);
			this.creditCardDetailsPanel.Controls.Add(this.labelControl10);
			this.creditCardDetailsPanel.Controls.Add(this.labelControl9);
			this.creditCardDetailsPanel.Controls.Add(this.creditCardExpiryDateTimePicker);
			this.creditCardDetailsPanel.Controls.Add(this.creditCardNumberTextBox);
			this.creditCardDetailsPanel.Controls.Add(this.creditCardTypeTextBox);
			this.creditCardDetailsPanel.Controls.Add(this.creditCardNameTextBox);
			this.creditCardDetailsPanel.Location = new System.Drawing.Point(2, 25);
			this.creditCardDetailsPanel.Name = "creditCardDetailsPanel";
			this.creditCardDetailsPanel.Size = new System.Drawing.Size(322, 191);
			this.creditCardDetailsPanel.TabIndex = 16;
			this.creditCardDetailsPanel.Visible = false;
			// 
			// labelControl12
			// 
			this.labelControl12.Location = new System.Drawing.Point(6, 84);
			this.labelControl12.Name = "labelControl12";
			this.labelControl12.Size = new System.Drawing.Size(60, 13);
			this.labelControl12.TabIndex = 24;
			this.labelControl12.Text = "Expiry Date:";
			// 
			// labelControl11
			// 
			this.labelControl11.Location = new System.Drawing.Point(6, 58);
			this.labelControl11.Name = "labelControl11";
			this.labelControl11.Size = new System.Drawing.Size(67, 13);
			this.labelControl11.TabIndex = 24;
			this.labelControl11.Text = "Card Number:";
			// 
			// labelControl10
			// 
			this.labelControl10.Location = new System.Drawing.Point(6, 32);
			this.labelControl10.Name = "labelControl10";
			this.labelControl10.Size = new System.Drawing.Size(54, 13);
			this.labelControl10.TabIndex = 24;
			this.labelControl10.Text = "Card Type:";
			// 
			// labelControl9
			// 
			this.labelControl9.Location = new System.Drawing.Point(6, 6);
			this.labelControl9.Name = "labelControl9";
			this.labelControl9.Size = new System.Drawing.Size(61, 13);
			this.labelControl9.TabIndex = 24;
			this.labelControl9.Text = "Card Holder:";
			// 
			// creditCardExpiryDateTimePicker
			// 
			this.creditCardExpiryDateTimePicker.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.paymentBindingSource, "CreditCardExpiry", true));
			this.creditCardExpiryDateTimePicker.EditValue = new System.DateTime(2008, 1, 15, 14, 45, 18, 953);
			this.creditCardExpiryDateTimePicker.Location = new System.Drawing.Point(111, 81);
			this.creditCardExpiryDateTimePicker.Name = "creditCardExpiryDateTimePicker";
			this.creditCardExpiryDateTimePicker.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.creditCardExpiryDateTimePicker.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
			this.creditCardExpiryDateTimePicker.Properties.DisplayFormat.FormatString = "MM/yyyy";
			this.creditCardExpiryDateTimePicker.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
			this.creditCardExpiryDateTimePicker.Properties.EditFormat.FormatString = "MM/yyyy";
			this.creditCardExpiryDateTimePicker.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
			this.creditCardExpiryDateTimePicker.Properties.Mask.EditMask = "MM/yyyy";
			this.creditCardExpiryDateTimePicker.Size = new System.Drawing.Size(100, 20);
			this.creditCardExpiryDateTimePicker.TabIndex = 4;
			// 
			// creditCardNumberTextBox
			// 
			this.creditCardNumberTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.creditCardNumberTextBox.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.paymentBindingSource, "CreditCardNumber", true));
			this.creditCardNumberTextBox.Location = new System.Drawing.Point(111, 56);
			this.creditCardNumberTextBox.Name = "creditCardNumberTextBox";
			this.creditCardNumberTextBox.Size = new System.Drawing.Size(209, 20);
			this.creditCardNumberTextBox.TabIndex = 3;
			// 
			// creditCardTypeTextBox
			// 
			this.creditCardTypeTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.creditCardTypeTextBox.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.paymentBindingSource, "CreditCardType", true));
			this.creditCardTypeTextBox.Location = new System.Drawing.Point(111, 30);
			this.creditCardTypeTextBox.Name = "creditCardTypeTextBox";
			this.creditCardTypeTextBox.Size = new System.Drawing.Size(209, 20);
			this.creditCardTypeTextBox.TabIndex = 2;
			// 
			// creditCardNameTextBox
			// 
			this.creditCardNameTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.creditCardNameTextBox.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.paymentBindingSource, "CreditCardName", true));
			this.creditCardNameTextBox.EditValue = "";
			this.creditCardNameTextBox.Location = new System.Drawing.Point(111, 4);
			this.creditCardNameTextBox.Name = "creditCardNameTextBox";
			this.creditCardNameTextBox.Size = new System.Drawing.Size(209, 20);
			this.creditCardNameTextBox.TabIndex = 1;
			// 
			// chequePaymentDetailsPanel
			// 
			this.chequePaymentDetailsPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.chequePaymentDetailsPanel.Controls.Add(this.label6);
			this.chequePaymentDetailsPanel.Controls.Add(this.label3);
			this.chequePaymentDetailsPanel.Controls.Add(this.label2);
			this.chequePaymentDetailsPanel.Controls.Add(this.labelControl5);
			this.chequePaymentDetailsPanel.Controls.Add(this.queueForPrintCheckEdit);
			this.chequePaymentDetailsPanel.Controls.Add(this.autoAssignChequeCheckEdit);
			this.chequePaymentDetailsPanel.Controls.Add(this.lookUpEdit1);
			this.chequePaymentDetailsPanel.Controls.Add(this.textEdit2);
			this.chequePaymentDetailsPanel.Controls.Add(this.dateEdit2);
			this.chequePaymentDetailsPanel.Location = new System.Drawing.Point(2, 25);
			this.chequePaymentDetailsPanel.Name = "chequePaymentDetailsPanel";
			this.chequePaymentDetailsPanel.Size = new System.Drawing.Size(322, 191);
			this.chequePaymentDetailsPanel.TabIndex = 0;
			// 
			// label6
			// 
			this.label6.Location = new System.Drawing.Point(6, 105);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(78, 13);
			this.label6.TabIndex = 24;
			this.label6.Text = "Queue for Print:";
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(6, 80);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(56, 13);
			this.label3.TabIndex = 24;
			this.label3.Text = "Issue Date:";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(6, 32);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(81, 13);
			this.label2.TabIndex = 24;
			this.label2.Text = "Cheque Number:";
			// 
			// labelControl5
			// 
			this.labelControl5.Location = new System.Drawing.Point(6, 6);
			this.labelControl5.Name = "labelControl5";
			this.labelControl5.Size = new System.Drawing.Size(68, 13);
			this.labelControl5.TabIndex = 24;
			this.labelControl5.Text = "Cheque Type:";
			// 
			// queueForPrintCheckEdit
			// 
			this.queueForPrintCheckEdit.Location = new System.Drawing.Point(109, 103);
			this.queueForPrintCheckEdit.Name = "queueForPrintCheckEdit";
			this.queueForPrintCheckEdit.Properties.Caption = "";
			this.queueForPrintCheckEdit.Size = new System.Drawing.Size(90, 20);
			this.queueForPrintCheckEdit.TabIndex = 5;
			this.queueForPrintCheckEdit.CheckedChanged += new System.EventHandler(this.queueForPrintCheckEdit_CheckedChanged);
			// 
			// autoAssignChequeCheckEdit
			// 
			this.autoAssignChequeCheckEdit.Location = new System.Drawing.Point(109, 52);
			this.autoAssignChequeCheckEdit.Name = "autoAssignChequeCheckEdit";
			this.autoAssignChequeCheckEdit.Properties.Caption = "Assign automatically";
			this.autoAssignChequeCheckEdit.Size = new System.Drawing.Size(127, 20);
			this.autoAssignChequeCheckEdit.TabIndex = 3;
			this.autoAssignChequeCheckEdit.CheckedChanged += new System.EventHandler(this.autoAssignChequeCheckEdit_CheckedChanged);
			// 
			// lookUpEdit1
			// 
			this.lookUpEdit1.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.paymentBindingSource, "ChequeType", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
			this.lookUpEdit1.Location = new System.Drawing.Point(111, 3);
			this.lookUpEdit1.Name = "lookUpEdit1";
			this.lookUpEdit1.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.lookUpEdit1.Properties.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("DisplayName", "Display Name", 74, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near)});
			this.lookUpEdit1.Properties.DataSource = this.chequeTypeBindingSource;
			this.lookUpEdit1.Properties.DisplayMember = "DisplayName";
			this.lookUpEdit1.Properties.NullText = "";
			this.lookUpEdit1.Properties.NullValuePrompt = "e.g. Bank Cheque";
			this.lookUpEdit1.Properties.ShowFooter = false;
			this.lookUpEdit1.Properties.ShowHeader = false;
			this.lookUpEdit1.Properties.ValueMember = "Value";
			this.lookUpEdit1.Size = new System.Drawing.Size(163, 20);
			this.lookUpEdit1.TabIndex = 0;
			// 
			// textEdit2
			// 
			this.textEdit2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.textEdit2.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.paymentBindingSource, "ChequeNumber", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
			this.textEdit2.Location = new System.Drawing.Point(111, 29);
			this.textEdit2.Name = "textEdit2";
			this.textEdit2.Size = new System.Drawing.Size(208, 20);
			this.textEdit2.TabIndex = 2;
			// 
			// dateEdit2
			// 
			this.dateEdit2.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.paymentBindingSource, "IssueDate", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
			this.dateEdit2.EditValue = new System.DateTime(2008, 1, 20, 23, 37, 28, 109);
			this.dateEdit2.Location = new System.Drawing.Point(111, 77);
			this.dateEdit2.Name = "dateEdit2";
			this.dateEdit2.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.dateEdit2.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
			this.dateEdit2.Properties.CalendarView = DevExpress.XtraEditors.Repository.CalendarView.Vista;
			this.dateEdit2.Properties.VistaDisplayMode = DevExpress.Utils.DefaultBoolean.True;
			this.dateEdit2.Size = new System.Drawing.Size(88, 20);
			this.dateEdit2.TabIndex = 4;
			// 
			// ddReceiptDetailsPanelControl
			// 
			this.ddReceiptDetailsPanelControl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.ddReceiptDetailsPanelControl.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.ddReceiptDetailsPanelControl.Controls.Add(this.labelControl25);
			this.ddReceiptDetailsPanelControl.Controls.Add(this.labelControl24);
			this.ddReceiptDetailsPanelControl.Controls.Add(this.dateEdit1);
			this.ddReceiptDetailsPanelControl.Controls.Add(this.memoEdit1);
			this.ddReceiptDetailsPanelControl.Location = new System.Drawing.Point(2, 25);
			this.ddReceiptDetailsPanelControl.Name = "ddReceiptDetailsPanelControl";
			this.ddReceiptDetailsPanelControl.Size = new System.Drawing.Size(322, 191);
			this.ddReceiptDetailsPanelControl.TabIndex = 20;
			// 
			// labelControl25
			// 
			this.labelControl25.Location = new System.Drawing.Point(6, 136);
			this.labelControl25.Name = "labelControl25";
			this.labelControl25.Size = new System.Drawing.Size(51, 13);
			this.labelControl25.TabIndex = 25;
			this.labelControl25.Text = "Clears On:";
			// 
			// labelControl24
			// 
			this.labelControl24.Location = new System.Drawing.Point(6, 6);
			this.labelControl24.Name = "labelControl24";
			this.labelControl24.Size = new System.Drawing.Size(81, 13);
			this.labelControl24.TabIndex = 24;
			this.labelControl24.Text = "Payment Details:";
			// 
			// dateEdit1
			// 
			this.dateEdit1.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.paymentBindingSource, "ClearanceDate", true));
			this.dateEdit1.EditValue = new System.DateTime(2008, 1, 20, 23, 37, 28, 109);
			this.dateEdit1.Location = new System.Drawing.Point(111, 134);
			this.dateEdit1.Name = "dateEdit1";
			this.dateEdit1.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.dateEdit1.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
			this.dateEdit1.Properties.CalendarView = DevExpress.XtraEditors.Repository.CalendarView.Vista;
			this.dateEdit1.Properties.VistaDisplayMode = DevExpress.Utils.DefaultBoolean.True;
			this.dateEdit1.Size = new System.Drawing.Size(88, 20);
			this.dateEdit1.TabIndex = 13;
			// 
			// memoEdit1
			// 
			this.memoEdit1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.memoEdit1.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.paymentBindingSource, "Memo", true));
			this.memoEdit1.Location = new System.Drawing.Point(111, 4);
			this.memoEdit1.Name = "memoEdit1";
			this.memoEdit1.Size = new System.Drawing.Size(209, 124);
			this.memoEdit1.TabIndex = 0;
			// 
			// cashPanelControl
			// 
			this.cashPanelControl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.cashPanelControl.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.cashPanelControl.Controls.Add(this.labelControl2);
			this.cashPanelControl.Controls.Add(this.coinsTextEdit);
			this.cashPanelControl.Controls.Add(this.notesTextEdit);
			this.cashPanelControl.Controls.Add(this.labelControl1);
			this.cashPanelControl.Location = new System.Drawing.Point(2, 25);
			this.cashPanelControl.Name = "cashPanelControl";
			this.cashPanelControl.Size = new System.Drawing.Size(322, 191);
			this.cashPanelControl.TabIndex = 21;
			// 
			// labelControl2
			// 
			this.labelControl2.Location = new System.Drawing.Point(7, 33);
			this.labelControl2.Name = "labelControl2";
			this.labelControl2.Size = new System.Drawing.Size(81, 13);
			this.labelControl2.TabIndex = 3;
			this.labelControl2.Text = "Amount in Coins:";
			// 
			// coinsTextEdit
			// 
			this.coinsTextEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.paymentBindingSource, "CashCoins", true));
			this.coinsTextEdit.Location = new System.Drawing.Point(111, 31);
			this.coinsTextEdit.Name = "coinsTextEdit";
			this.coinsTextEdit.Properties.DisplayFormat.FormatString = "c2";
			this.coinsTextEdit.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.coinsTextEdit.Properties.EditFormat.FormatString = "n2";
			this.coinsTextEdit.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.coinsTextEdit.Size = new System.Drawing.Size(100, 20);
			this.coinsTextEdit.TabIndex = 2;
			// 
			// notesTextEdit
			// 
			this.notesTextEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.paymentBindingSource, "CashNotes", true));
			this.notesTextEdit.Location = new System.Drawing.Point(111, 5);
			this.notesTextEdit.Name = "notesTextEdit";
			this.notesTextEdit.Properties.DisplayFormat.FormatString = "c2";
			this.notesTextEdit.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.notesTextEdit.Properties.EditFormat.FormatString = "n2";
			this.notesTextEdit.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.notesTextEdit.Size = new System.Drawing.Size(100, 20);
			this.notesTextEdit.TabIndex = 1;
			// 
			// labelControl1
			// 
			this.labelControl1.Location = new System.Drawing.Point(7, 7);
			this.labelControl1.Name = "labelControl1";
			this.labelControl1.Size = new System.Drawing.Size(83, 13);
			this.labelControl1.TabIndex = 0;
			this.labelControl1.Text = "Amount in Notes:";
			// 
			// eftReceiptPanel
			// 
			this.eftReceiptPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.eftReceiptPanel.Controls.Add(this.labelControl13);
			this.eftReceiptPanel.Controls.Add(this.textEdit3);
			this.eftReceiptPanel.Location = new System.Drawing.Point(2, 25);
			this.eftReceiptPanel.Name = "eftReceiptPanel";
			this.eftReceiptPanel.Size = new System.Drawing.Size(322, 191);
			this.eftReceiptPanel.TabIndex = 22;
			this.eftReceiptPanel.Visible = false;
			// 
			// labelControl13
			// 
			this.labelControl13.Location = new System.Drawing.Point(6, 6);
			this.labelControl13.Name = "labelControl13";
			this.labelControl13.Size = new System.Drawing.Size(54, 13);
			this.labelControl13.TabIndex = 25;
			this.labelControl13.Text = "Reference:";
			// 
			// textEdit3
			// 
			this.textEdit3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.textEdit3.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.paymentBindingSource, "EFTReference", true));
			this.textEdit3.Location = new System.Drawing.Point(110, 4);
			this.textEdit3.Name = "textEdit3";
			this.textEdit3.Size = new System.Drawing.Size(205, 20);
			this.textEdit3.TabIndex = 4;
			// 
			// labelControl3
			// 
			this.labelControl3.Location = new System.Drawing.Point(8, 6);
			this.labelControl3.Name = "labelControl3";
			this.labelControl3.Size = new System.Drawing.Size(85, 13);
			this.labelControl3.TabIndex = 23;
			this.labelControl3.Text = "Payment Method:";
			// 
			// currencyBindingSource
			// 
			this.currencyBindingSource.DataSource = typeof(LANBEREX.Accounting.Interface.DataTypes.Currency);
			// 
			// countryBindingSource
			// 
			this.countryBindingSource.DataSource = typeof(LANBEREX.Accounting.Interface.DataTypes.CountryAggregate);
			// 
			// chequeRequisitionsBindingSource
			// 
			this.chequeRequisitionsBindingSource.DataMember = "ChequeRequisitions";
			this.chequeRequisitionsBindingSource.DataSource = this.paymentBindingSource;
			// 
			// methodTypeBindingSource
			// 
			this.methodTypeBindingSource.DataSource = typeof(LANBEREX.Accounting.Interface.Constants.PaymentMethodTypeInfo);
			// 
			// eFTAccountNameTextBox
			// 
			this.eFTAccountNameTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.eFTAccountNameTextBox.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.paymentBindingSource, "AccountName", true));
			this.eFTAccountNameTextBox.Location = new System.Drawing.Point(111, 4);
			this.eFTAccountNameTextBox.Name = "eFTAccountNameTextBox";
			this.eFTAccountNameTextBox.Size = new System.Drawing.Size(205, 20);
			this.eFTAccountNameTextBox.TabIndex = 0;
			// 
			// eFTBSBCodeTextBox
			// 
			this.eFTBSBCodeTextBox.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.paymentBindingSource, "BSBCode", true));
			this.eFTBSBCodeTextBox.Location = new System.Drawing.Point(111, 30);
			this.eFTBSBCodeTextBox.Name = "eFTBSBCodeTextBox";
			this.eFTBSBCodeTextBox.Properties.NullValuePrompt = "BSB";
			this.eFTBSBCodeTextBox.Size = new System.Drawing.Size(69, 20);
			this.eFTBSBCodeTextBox.TabIndex = 1;
			// 
			// eFTAccountNumberTextBox
			// 
			this.eFTAccountNumberTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.eFTAccountNumberTextBox.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.paymentBindingSource, "AccountNumber", true));
			this.eFTAccountNumberTextBox.Location = new System.Drawing.Point(186, 30);
			this.eFTAccountNumberTextBox.Name = "eFTAccountNumberTextBox";
			this.eFTAccountNumberTextBox.Properties.NullValuePrompt = "Account Number";
			this.eFTAccountNumberTextBox.Size = new System.Drawing.Size(130, 20);
			this.eFTAccountNumberTextBox.TabIndex = 2;
			// 
			// eftReferenceTextEdit
			// 
			this.eftReferenceTextEdit.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.eftReferenceTextEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.paymentBindingSource, "EFTReference", true));
			this.eftReferenceTextEdit.Location = new System.Drawing.Point(111, 57);
			this.eftReferenceTextEdit.Name = "eftReferenceTextEdit";
			this.eftReferenceTextEdit.Size = new System.Drawing.Size(205, 20);
			superToolTip1.Items.Add(toolTipTitleItem1);
			superToolTip1.Items.Add(toolTipItem1);
			toolTipTitleItem1.Text = "Reference";
			toolTipItem1.LeftIndent = 6;
			toolTipItem1.Text = "As seen on the other side\'s statement. Usually an invoice number issued by the ot" +
                "her side.";
			this.eftReferenceTextEdit.SuperTip = superToolTip1;
			this.eftReferenceTextEdit.TabIndex = 4;
			// 
			// eftNumberTextEdit
			// 
			this.eftNumberTextEdit.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.eftNumberTextEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.paymentBindingSource, "EFTNumber", true));
			this.eftNumberTextEdit.Location = new System.Drawing.Point(110, 82);
			this.eftNumberTextEdit.Name = "eftNumberTextEdit";
			this.eftNumberTextEdit.Properties.NullValuePrompt = "<Auto Generate>";
			this.eftNumberTextEdit.Size = new System.Drawing.Size(205, 20);
			superToolTip2.Items.Add(toolTipTitleItem2);
			superToolTip2.Items.Add(toolTipItem2);
			toolTipTitleItem2.Text = "EFT Sequence Number";
			toolTipItem2.LeftIndent = 6;
			toolTipItem2.Text = "Internal accounting reference number for EFT payments. This may be required in so" +
                "me juristictions to be sequential.";
			this.eftNumberTextEdit.SuperTip = superToolTip2;
			this.eftNumberTextEdit.TabIndex = 5;
			// 
			// eftBankReferenceTextEdit
			// 
			this.eftBankReferenceTextEdit.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.eftBankReferenceTextEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.paymentBindingSource, "EFTBankReference", true));
			this.eftBankReferenceTextEdit.Location = new System.Drawing.Point(111, 108);
			this.eftBankReferenceTextEdit.Name = "eftBankReferenceTextEdit";
			this.eftBankReferenceTextEdit.Size = new System.Drawing.Size(205, 20);
			superToolTip3.Items.Add(toolTipTitleItem3);
			superToolTip3.Items.Add(toolTipItem3);
			toolTipTitleItem3.Text = "Bank Reference";
			toolTipItem3.LeftIndent = 6;
			toolTipItem3.Text = "Transaction unique reference number as issued by the bank or financial institutio" +
                "n.";
			this.eftBankReferenceTextEdit.SuperTip = superToolTip3;
			this.eftBankReferenceTextEdit.TabIndex = 6;
			// 
			// eftPurposeCodeLookUpEdit
			// 
			this.eftPurposeCodeLookUpEdit.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.eftPurposeCodeLookUpEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.paymentBindingSource, "EFTPurposeCode", true));
			this.eftPurposeCodeLookUpEdit.Location = new System.Drawing.Point(111, 162);
			this.eftPurposeCodeLookUpEdit.Name = "eftPurposeCodeLookUpEdit";
			this.eftPurposeCodeLookUpEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.eftPurposeCodeLookUpEdit.Properties.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("Value", "Name", 86, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near)});
			this.eftPurposeCodeLookUpEdit.Properties.DisplayMember = "Value.Value";
			this.eftPurposeCodeLookUpEdit.Properties.NullText = "";
			this.eftPurposeCodeLookUpEdit.Properties.ValueMember = "Name";
			this.eftPurposeCodeLookUpEdit.Size = new System.Drawing.Size(205, 16);
			this.eftPurposeCodeLookUpEdit.TabIndex = 27;
			// 
			// queueForAbaExportCheckEdit
			// 
			this.queueForAbaExportCheckEdit.Location = new System.Drawing.Point(109, 134);
			this.queueForAbaExportCheckEdit.Name = "queueForAbaExportCheckEdit";
			this.queueForAbaExportCheckEdit.Properties.Caption = "";
			this.queueForAbaExportCheckEdit.Size = new System.Drawing.Size(90, 20);
			this.queueForAbaExportCheckEdit.TabIndex = 7;
			this.queueForAbaExportCheckEdit.CheckedChanged += new System.EventHandler(this.queueForAbaExportCheckEdit_CheckedChanged);
			// 
			// labelControl14
			// 
			this.labelControl14.Location = new System.Drawing.Point(6, 6);
			this.labelControl14.Name = "labelControl14";
			this.labelControl14.Size = new System.Drawing.Size(73, 13);
			this.labelControl14.TabIndex = 25;
			this.labelControl14.Text = "Account Name:";
			// 
			// eFTBSBCodeLabel
			// 
			this.eFTBSBCodeLabel.Location = new System.Drawing.Point(6, 32);
			this.eFTBSBCodeLabel.Name = "eFTBSBCodeLabel";
			this.eFTBSBCodeLabel.Size = new System.Drawing.Size(83, 13);
			this.eFTBSBCodeLabel.TabIndex = 25;
			this.eFTBSBCodeLabel.Text = "Account Number:";
			// 
			// labelControl16
			// 
			this.labelControl16.Location = new System.Drawing.Point(6, 59);
			this.labelControl16.Name = "labelControl16";
			this.labelControl16.Size = new System.Drawing.Size(54, 13);
			this.labelControl16.TabIndex = 25;
			this.labelControl16.Text = "Reference:";
			// 
			// labelControl7
			// 
			this.labelControl7.Location = new System.Drawing.Point(6, 85);
			this.labelControl7.Name = "labelControl7";
			this.labelControl7.Size = new System.Drawing.Size(88, 13);
			this.labelControl7.TabIndex = 25;
			this.labelControl7.Text = "EFT Sequence No:";
			// 
			// labelControl6
			// 
			this.labelControl6.Location = new System.Drawing.Point(6, 110);
			this.labelControl6.Name = "labelControl6";
			this.labelControl6.Size = new System.Drawing.Size(80, 13);
			this.labelControl6.TabIndex = 25;
			this.labelControl6.Text = "Bank Reference:";
			// 
			// label14
			// 
			this.label14.Location = new System.Drawing.Point(6, 136);
			this.label14.Name = "label14";
			this.label14.Size = new System.Drawing.Size(76, 13);
			this.label14.TabIndex = 25;
			this.label14.Text = "Queue for ABA:";
			// 
			// label15
			// 
			this.label15.Location = new System.Drawing.Point(6, 162);
			this.label15.Name = "label15";
			this.label15.Size = new System.Drawing.Size(71, 13);
			this.label15.TabIndex = 26;
			this.label15.Text = "Purpose Code:";
			// 
			// eftPaymentPanel
			// 
			this.eftPaymentPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.eftPaymentPanel.Controls.Add(this.label14);
			this.eftPaymentPanel.Controls.Add(this.label15);
			this.eftPaymentPanel.Controls.Add(this.labelControl6);
			this.eftPaymentPanel.Controls.Add(this.labelControl7);
			this.eftPaymentPanel.Controls.Add(this.labelControl16);
			this.eftPaymentPanel.Controls.Add(this.eFTBSBCodeLabel);
			this.eftPaymentPanel.Controls.Add(this.labelControl14);
			this.eftPaymentPanel.Controls.Add(this.queueForAbaExportCheckEdit);
			this.eftPaymentPanel.Controls.Add(this.eftBankReferenceTextEdit);
			this.eftPaymentPanel.Controls.Add(this.eftNumberTextEdit);
			this.eftPaymentPanel.Controls.Add(this.eftReferenceTextEdit);
			this.eftPaymentPanel.Controls.Add(this.eFTAccountNumberTextBox);
			this.eftPaymentPanel.Controls.Add(this.eFTBSBCodeTextBox);
			this.eftPaymentPanel.Controls.Add(this.eFTAccountNameTextBox);
			this.eftPaymentPanel.Controls.Add(this.eftPurposeCodeLookUpEdit);
			this.eftPaymentPanel.Location = new System.Drawing.Point(2, 25);
			this.eftPaymentPanel.Name = "eftPaymentPanel";
			this.eftPaymentPanel.Size = new System.Drawing.Size(322, 191);
			this.eftPaymentPanel.TabIndex = 18;
			this.eftPaymentPanel.Visible = false;
			// 
			// accountNumberTextEdit
			// 
			this.accountNumberTextEdit.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.accountNumberTextEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.paymentBindingSource, "AccountNumber", true));
			this.accountNumberTextEdit.Location = new System.Drawing.Point(199, 83);
			this.accountNumberTextEdit.Name = "accountNumberTextEdit";
			this.accountNumberTextEdit.Size = new System.Drawing.Size(118, 20);
			this.accountNumberTextEdit.TabIndex = 4;
			// 
			// referenceTextEdit
			// 
			this.referenceTextEdit.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.referenceTextEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.paymentBindingSource, "IFTReference", true));
			this.referenceTextEdit.Location = new System.Drawing.Point(110, 109);
			this.referenceTextEdit.Name = "referenceTextEdit";
			this.referenceTextEdit.Size = new System.Drawing.Size(207, 20);
			this.referenceTextEdit.TabIndex = 5;
			// 
			// labelControl28
			// 
			this.labelControl28.Location = new System.Drawing.Point(6, 8);
			this.labelControl28.Name = "labelControl28";
			this.labelControl28.Size = new System.Drawing.Size(66, 13);
			this.labelControl28.TabIndex = 0;
			this.labelControl28.Text = "Foreign Bank:";
			// 
			// labelControl27
			// 
			this.labelControl27.Location = new System.Drawing.Point(7, 58);
			this.labelControl27.Name = "labelControl27";
			this.labelControl27.Size = new System.Drawing.Size(82, 13);
			this.labelControl27.TabIndex = 2;
			this.labelControl27.Text = "Foreign Country:";
			// 
			// labelControl26
			// 
			this.labelControl26.Location = new System.Drawing.Point(7, 110);
			this.labelControl26.Name = "labelControl26";
			this.labelControl26.Size = new System.Drawing.Size(54, 13);
			this.labelControl26.TabIndex = 7;
			this.labelControl26.Text = "Reference:";
			// 
			// labelControl8
			// 
			this.labelControl8.Location = new System.Drawing.Point(6, 137);
			this.labelControl8.Name = "labelControl8";
			this.labelControl8.Size = new System.Drawing.Size(80, 13);
			this.labelControl8.TabIndex = 12;
			this.labelControl8.Text = "Foreign Amount:";
			// 
			// labelControl29
			// 
			this.labelControl29.Location = new System.Drawing.Point(202, 138);
			this.labelControl29.Name = "labelControl29";
			this.labelControl29.Size = new System.Drawing.Size(46, 13);
			this.labelControl29.TabIndex = 14;
			this.labelControl29.Text = "Ex. Rate:";
			// 
			// labelControl30
			// 
			this.labelControl30.Location = new System.Drawing.Point(7, 85);
			this.labelControl30.Name = "labelControl30";
			this.labelControl30.Size = new System.Drawing.Size(83, 13);
			this.labelControl30.TabIndex = 4;
			this.labelControl30.Text = "Account Number:";
			// 
			// foreignAmountTextEdit
			// 
			this.foreignAmountTextEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.paymentBindingSource, "ForeignAmount", true));
			this.foreignAmountTextEdit.Location = new System.Drawing.Point(110, 134);
			this.foreignAmountTextEdit.Name = "foreignAmountTextEdit";
			this.foreignAmountTextEdit.Properties.DisplayFormat.FormatString = "n2";
			this.foreignAmountTextEdit.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.foreignAmountTextEdit.Size = new System.Drawing.Size(83, 20);
			this.foreignAmountTextEdit.TabIndex = 6;
			// 
			// exRateTextEdit
			// 
			this.exRateTextEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.paymentBindingSource, "ExchangeRate", true));
			this.exRateTextEdit.Location = new System.Drawing.Point(251, 134);
			this.exRateTextEdit.Name = "exRateTextEdit";
			this.exRateTextEdit.Properties.DisplayFormat.FormatString = "n2";
			this.exRateTextEdit.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.exRateTextEdit.Size = new System.Drawing.Size(65, 20);
			this.exRateTextEdit.TabIndex = 7;
			// 
			// swiftTextEdit
			// 
			this.swiftTextEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.paymentBindingSource, "SWIFTCode", true));
			this.swiftTextEdit.Location = new System.Drawing.Point(110, 83);
			this.swiftTextEdit.Name = "swiftTextEdit";
			this.swiftTextEdit.Properties.NullValuePrompt = "SWIFT";
			this.swiftTextEdit.Size = new System.Drawing.Size(83, 20);
			this.swiftTextEdit.TabIndex = 3;
			// 
			// countryLookUpEdit
			// 
			this.countryLookUpEdit.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.countryLookUpEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.paymentBindingSource, "ForeignCountry", true));
			this.countryLookUpEdit.Location = new System.Drawing.Point(110, 56);
			this.countryLookUpEdit.Name = "countryLookUpEdit";
			this.countryLookUpEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.countryLookUpEdit.Properties.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("EnglishName", "English Name", 86, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near),
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("Code", "Code", 35, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near)});
			this.countryLookUpEdit.Properties.DataSource = this.countryBindingSource;
			this.countryLookUpEdit.Properties.DisplayMember = "EnglishName";
			this.countryLookUpEdit.Properties.NullText = "";
			this.countryLookUpEdit.Properties.ValueMember = "Code";
			this.countryLookUpEdit.Size = new System.Drawing.Size(83, 20);
			this.countryLookUpEdit.TabIndex = 1;
			// 
			// labelControl17
			// 
			this.labelControl17.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.labelControl17.Location = new System.Drawing.Point(202, 59);
			this.labelControl17.Name = "labelControl17";
			this.labelControl17.Size = new System.Drawing.Size(48, 13);
			this.labelControl17.TabIndex = 16;
			this.labelControl17.Text = "Currency:";
			// 
			// currencyLookUpEdit
			// 
			this.currencyLookUpEdit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.currencyLookUpEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.paymentBindingSource, "ForeignCurrency", true));
			this.currencyLookUpEdit.Location = new System.Drawing.Point(256, 57);
			this.currencyLookUpEdit.Name = "currencyLookUpEdit";
			this.currencyLookUpEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.currencyLookUpEdit.Properties.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("CurrencyCode", "Currency Code", 95, DevExpress.Utils.FormatType.Numeric, "", true, DevExpress.Utils.HorzAlignment.Far),
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("EnglishName", "English Name", 73, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near)});
			this.currencyLookUpEdit.Properties.DataSource = this.currencyBindingSource;
			this.currencyLookUpEdit.Properties.DisplayMember = "CurrencyCode";
			this.currencyLookUpEdit.Properties.NullText = "";
			this.currencyLookUpEdit.Properties.ValueMember = "CurrencyCode";
			this.currencyLookUpEdit.Size = new System.Drawing.Size(60, 20);
			this.currencyLookUpEdit.TabIndex = 2;
			// 
			// foreignBankMemoEdit
			// 
			this.foreignBankMemoEdit.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.foreignBankMemoEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.paymentBindingSource, "ForeignBank", true));
			this.foreignBankMemoEdit.Location = new System.Drawing.Point(110, 4);
			this.foreignBankMemoEdit.Name = "foreignBankMemoEdit";
			this.foreignBankMemoEdit.Properties.NullValuePrompt = "Foreign Bank Name and Address";
			this.foreignBankMemoEdit.Size = new System.Drawing.Size(206, 46);
			this.foreignBankMemoEdit.TabIndex = 0;
			// 
			// iftPanel
			// 
			this.iftPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.iftPanel.Controls.Add(this.foreignBankMemoEdit);
			this.iftPanel.Controls.Add(this.currencyLookUpEdit);
			this.iftPanel.Controls.Add(this.labelControl17);
			this.iftPanel.Controls.Add(this.countryLookUpEdit);
			this.iftPanel.Controls.Add(this.swiftTextEdit);
			this.iftPanel.Controls.Add(this.exRateTextEdit);
			this.iftPanel.Controls.Add(this.foreignAmountTextEdit);
			this.iftPanel.Controls.Add(this.labelControl30);
			this.iftPanel.Controls.Add(this.labelControl29);
			this.iftPanel.Controls.Add(this.labelControl8);
			this.iftPanel.Controls.Add(this.labelControl26);
			this.iftPanel.Controls.Add(this.labelControl27);
			this.iftPanel.Controls.Add(this.labelControl28);
			this.iftPanel.Controls.Add(this.referenceTextEdit);
			this.iftPanel.Controls.Add(this.accountNumberTextEdit);
			this.iftPanel.Location = new System.Drawing.Point(2, 25);
			this.iftPanel.Name = "iftPanel";
			this.iftPanel.Size = new System.Drawing.Size(322, 191);
			this.iftPanel.TabIndex = 0;
			this.iftPanel.Visible = false;
			// 
			// PaymentDetailsView
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.Controls.Add(this.labelControl3);
			this.Controls.Add(this.transactionTypeComboBox);
			this.Controls.Add(this.iftPanel);
			this.Controls.Add(this.eftPaymentPanel);
			this.Controls.Add(this.chequeReceiptDetailsPanel);
			this.Controls.Add(this.ddReceiptDetailsPanelControl);
			this.Controls.Add(this.cashPanelControl);
			this.Controls.Add(this.otherPaymentDetailPanelControl);
			this.Controls.Add(this.chequePaymentDetailsPanel);
			this.Controls.Add(this.creditCardDetailsPanel);
			this.Controls.Add(this.eftReceiptPanel);
			this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.Name = "PaymentDetailsView";
			this.Size = new System.Drawing.Size(327, 219);
			((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chequeTypeBindingSource)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.otherPaymentDetailPanelControl)).EndInit();
			this.otherPaymentDetailPanelControl.ResumeLayout(false);
			this.otherPaymentDetailPanelControl.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.otherDetailsMemoEdit.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.paymentBindingSource)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.transactionTypeComboBox.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.methodsBindingSource)).EndInit();
			this.chequeReceiptDetailsPanel.ResumeLayout(false);
			this.chequeReceiptDetailsPanel.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.clearanceDateEdit.Properties.CalendarTimeProperties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.clearanceDateEdit.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chequeTypeLookUpEdit.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.drawerTextEdit.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chequeNumberTextEdit.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chequeBranchTextBox.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chequeBankTextBox.Properties)).EndInit();
			this.creditCardDetailsPanel.ResumeLayout(false);
			this.creditCardDetailsPanel.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.creditCardExpiryDateTimePicker.Properties.CalendarTimeProperties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.creditCardExpiryDateTimePicker.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.creditCardNumberTextBox.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.creditCardTypeTextBox.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.creditCardNameTextBox.Properties)).EndInit();
			this.chequePaymentDetailsPanel.ResumeLayout(false);
			this.chequePaymentDetailsPanel.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.queueForPrintCheckEdit.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.autoAssignChequeCheckEdit.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lookUpEdit1.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.textEdit2.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dateEdit2.Properties.CalendarTimeProperties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dateEdit2.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ddReceiptDetailsPanelControl)).EndInit();
			this.ddReceiptDetailsPanelControl.ResumeLayout(false);
			this.ddReceiptDetailsPanelControl.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.dateEdit1.Properties.CalendarTimeProperties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dateEdit1.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.memoEdit1.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cashPanelControl)).EndInit();
			this.cashPanelControl.ResumeLayout(false);
			this.cashPanelControl.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.coinsTextEdit.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.notesTextEdit.Properties)).EndInit();
			this.eftReceiptPanel.ResumeLayout(false);
			this.eftReceiptPanel.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.textEdit3.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.currencyBindingSource)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.countryBindingSource)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chequeRequisitionsBindingSource)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.methodTypeBindingSource)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.eFTAccountNameTextBox.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.eFTBSBCodeTextBox.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.eFTAccountNumberTextBox.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.eftReferenceTextEdit.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.eftNumberTextEdit.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.eftBankReferenceTextEdit.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.eftPurposeCodeLookUpEdit.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.queueForAbaExportCheckEdit.Properties)).EndInit();
			this.eftPaymentPanel.ResumeLayout(false);
			this.eftPaymentPanel.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.accountNumberTextEdit.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.referenceTextEdit.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.foreignAmountTextEdit.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.exRateTextEdit.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.swiftTextEdit.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.countryLookUpEdit.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.currencyLookUpEdit.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.foreignBankMemoEdit.Properties)).EndInit();
			this.iftPanel.ResumeLayout(false);
			this.iftPanel.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion
	}
}

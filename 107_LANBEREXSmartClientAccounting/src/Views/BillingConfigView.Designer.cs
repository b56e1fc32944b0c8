namespace LANBEREX.SmartClient.Accounting.Views {
    partial class BillingConfigView {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing) {
                if (_presenter != null) {
                    _presenter.Dispose();
                }
                if (components != null) {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            DevExpress.Utils.SuperToolTip superToolTip9 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem9 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem9 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip10 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem10 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem10 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip13 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem13 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem13 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip17 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem18 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem18 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip18 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem19 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem19 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip15 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem14 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem14 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip16 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem16 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem17 = new DevExpress.Utils.ToolTipItem();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BillingConfigView));
            DevExpress.Utils.SuperToolTip superToolTip14 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem15 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem16 = new DevExpress.Utils.ToolTipItem();
            this.settingItemsPanel = new DevExpress.XtraEditors.PanelControl();
            this.groupControl1 = new DevExpress.XtraEditors.GroupControl();
            this.surchargeTextEdit = new DevExpress.XtraEditors.TextEdit();
            this.officeSurchargeBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.surchargeDefaultTaxCodeLookUpEdit = new DevExpress.XtraEditors.LookUpEdit();
            this.taxDefinitionBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.labelControl4 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl8 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.surchargeNarrationTextEdit = new DevExpress.XtraEditors.TextEdit();
            this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl9 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl27 = new DevExpress.XtraEditors.LabelControl();
            this.DefaultToolTipController = new DevExpress.Utils.DefaultToolTipController(this.components);
            this.xtraScrollableControl1 = new DevExpress.XtraEditors.XtraScrollableControl();
            this.groupControl2 = new DevExpress.XtraEditors.GroupControl();
            this.notifyResponsiblePersonOnBillCreatedCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.accountingConfigBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.notifyActingPersonOnBillCreatedCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.paidDisbsBillableCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.finaliseAsAtTodayDefaultCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.calculateTaxOnTotalCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.allowMultipleDraftInvoicesCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.calcSummaryOnInvoiceCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.textEdit2 = new DevExpress.XtraEditors.TextEdit();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl14 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl22 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl20 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl19 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl18 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl16 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl12 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl21 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl15 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl5 = new DevExpress.XtraEditors.LabelControl();
            this.nextInvoiceNumberTextEdit = new DevExpress.XtraEditors.TextEdit();
            this.lastInvoiceNumberTextEdit = new DevExpress.XtraEditors.TextEdit();
            this.invoiceNumberFormatTextEdit = new DevExpress.XtraEditors.TextEdit();
            this.textEdit6 = new DevExpress.XtraEditors.TextEdit();
            this.textEdit10 = new DevExpress.XtraEditors.TextEdit();
            this.textEdit5 = new DevExpress.XtraEditors.TextEdit();
            this.labelControl7 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl17 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl6 = new DevExpress.XtraEditors.LabelControl();
            this.accountingDivisionsBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.xtraNavBarGroupSmartPartInfo1 = new LANBEREX.SmartClient.Infrastructure.CABDevExpress.SmartPartInfos.XtraNavBarGroupSmartPartInfo();
            this.infoProvider = new Microsoft.Practices.CompositeUI.SmartParts.SmartPartInfoProvider();
            this.xtraNavBarGroupSmartPartInfo2 = new LANBEREX.SmartClient.Infrastructure.CABDevExpress.SmartPartInfos.XtraNavBarGroupSmartPartInfo();
            this.gcAllocateFees = new DevExpress.XtraEditors.GroupControl();
            this.cbFeeAllocation = new DevExpress.XtraEditors.ComboBoxEdit();
            ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.settingItemsPanel)).BeginInit();
            this.settingItemsPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).BeginInit();
            this.groupControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.surchargeTextEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.officeSurchargeBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.surchargeDefaultTaxCodeLookUpEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.taxDefinitionBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.surchargeNarrationTextEdit.Properties)).BeginInit();
            this.xtraScrollableControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl2)).BeginInit();
            this.groupControl2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.notifyResponsiblePersonOnBillCreatedCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.accountingConfigBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.notifyActingPersonOnBillCreatedCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.paidDisbsBillableCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.finaliseAsAtTodayDefaultCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.calculateTaxOnTotalCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.allowMultipleDraftInvoicesCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.calcSummaryOnInvoiceCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEdit2.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nextInvoiceNumberTextEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lastInvoiceNumberTextEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.invoiceNumberFormatTextEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEdit6.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEdit10.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEdit5.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.accountingDivisionsBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcAllocateFees)).BeginInit();
            this.gcAllocateFees.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cbFeeAllocation.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // settingItemsPanel
            // 
            this.DefaultToolTipController.SetAllowHtmlText(this.settingItemsPanel, DevExpress.Utils.DefaultBoolean.Default);
            this.settingItemsPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.settingItemsPanel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.settingItemsPanel.Controls.Add(this.groupControl1);
            this.settingItemsPanel.Controls.Add(this.groupControl2);
            this.settingItemsPanel.Location = new System.Drawing.Point(0, 0);
            this.settingItemsPanel.Name = "settingItemsPanel";
            this.settingItemsPanel.Size = new System.Drawing.Size(575, 567);
            this.settingItemsPanel.TabIndex = 11;
            // 
            // groupControl1
            // 
            this.groupControl1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupControl1.AppearanceCaption.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.groupControl1.AppearanceCaption.Options.UseFont = true;
            this.groupControl1.Controls.Add(this.surchargeTextEdit);
            this.groupControl1.Controls.Add(this.surchargeDefaultTaxCodeLookUpEdit);
            this.groupControl1.Controls.Add(this.labelControl4);
            this.groupControl1.Controls.Add(this.labelControl8);
            this.groupControl1.Controls.Add(this.labelControl1);
            this.groupControl1.Controls.Add(this.surchargeNarrationTextEdit);
            this.groupControl1.Controls.Add(this.labelControl3);
            this.groupControl1.Controls.Add(this.labelControl9);
            this.groupControl1.Controls.Add(this.labelControl27);
            this.groupControl1.Location = new System.Drawing.Point(3, 393);
            this.groupControl1.Name = "groupControl1";
            this.groupControl1.Size = new System.Drawing.Size(569, 142);
            this.groupControl1.TabIndex = 6;
            this.groupControl1.Text = "Office Surcharge";
            this.groupControl1.ToolTipController = this.DefaultToolTipController.DefaultController;
            // 
            // surchargeTextEdit
            // 
            this.surchargeTextEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.officeSurchargeBindingSource, "OfficeSurchargePercentage", true));
            this.surchargeTextEdit.Location = new System.Drawing.Point(160, 31);
            this.surchargeTextEdit.Name = "surchargeTextEdit";
            this.surchargeTextEdit.Properties.DisplayFormat.FormatString = "p";
            this.surchargeTextEdit.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.surchargeTextEdit.Properties.Mask.EditMask = "p";
            this.surchargeTextEdit.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
            this.surchargeTextEdit.Size = new System.Drawing.Size(100, 20);
            this.surchargeTextEdit.TabIndex = 22;
            // 
            // officeSurchargeBindingSource
            // 
            this.officeSurchargeBindingSource.DataSource = typeof(LANBEREX.Accounting.Interface.Configuration.OfficeSurchargeConfig);
            // 
            // surchargeDefaultTaxCodeLookUpEdit
            // 
            this.surchargeDefaultTaxCodeLookUpEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.officeSurchargeBindingSource, "OfficeSurchargeTaxCode", true));
            this.surchargeDefaultTaxCodeLookUpEdit.Location = new System.Drawing.Point(160, 108);
            this.surchargeDefaultTaxCodeLookUpEdit.Name = "surchargeDefaultTaxCodeLookUpEdit";
            this.surchargeDefaultTaxCodeLookUpEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.surchargeDefaultTaxCodeLookUpEdit.Properties.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("DisplayName", "Display Name", 74, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near, DevExpress.Data.ColumnSortOrder.None, DevExpress.Utils.DefaultBoolean.Default),
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("TaxRate", "Tax Rate", 54, DevExpress.Utils.FormatType.Numeric, "", true, DevExpress.Utils.HorzAlignment.Far, DevExpress.Data.ColumnSortOrder.None, DevExpress.Utils.DefaultBoolean.Default)});
            this.surchargeDefaultTaxCodeLookUpEdit.Properties.DataSource = this.taxDefinitionBindingSource;
            this.surchargeDefaultTaxCodeLookUpEdit.Properties.DisplayMember = "DisplayName";
            this.surchargeDefaultTaxCodeLookUpEdit.Properties.NullText = "[Not Set]";
            this.surchargeDefaultTaxCodeLookUpEdit.Properties.ValueMember = "TaxCodeDefinitionID";
            this.surchargeDefaultTaxCodeLookUpEdit.Size = new System.Drawing.Size(128, 20);
            this.surchargeDefaultTaxCodeLookUpEdit.TabIndex = 21;
            // 
            // taxDefinitionBindingSource
            // 
            this.taxDefinitionBindingSource.DataSource = typeof(LANBEREX.Infrastructure.Domain.TaxCodeDefinition);
            // 
            // labelControl4
            // 
            this.labelControl4.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.labelControl4.Location = new System.Drawing.Point(294, 111);
            this.labelControl4.Name = "labelControl4";
            this.labelControl4.Size = new System.Drawing.Size(250, 13);
            this.labelControl4.TabIndex = 20;
            this.labelControl4.Text = "Specifies the default Tax code";
            // 
            // labelControl8
            // 
            this.labelControl8.Location = new System.Drawing.Point(21, 111);
            this.labelControl8.Name = "labelControl8";
            this.labelControl8.Size = new System.Drawing.Size(46, 13);
            this.labelControl8.TabIndex = 18;
            this.labelControl8.Text = "Tax Code";
            // 
            // labelControl1
            // 
            this.labelControl1.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.labelControl1.Location = new System.Drawing.Point(160, 83);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(301, 13);
            this.labelControl1.TabIndex = 17;
            this.labelControl1.Text = "Specifies description of this surcharge";
            // 
            // surchargeNarrationTextEdit
            // 
            this.surchargeNarrationTextEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.officeSurchargeBindingSource, "OfficeSurchargeNarration", true));
            this.surchargeNarrationTextEdit.Location = new System.Drawing.Point(160, 57);
            this.surchargeNarrationTextEdit.Name = "surchargeNarrationTextEdit";
            this.surchargeNarrationTextEdit.Size = new System.Drawing.Size(394, 20);
            this.surchargeNarrationTextEdit.TabIndex = 16;
            // 
            // labelControl3
            // 
            this.labelControl3.Location = new System.Drawing.Point(21, 60);
            this.labelControl3.Name = "labelControl3";
            this.labelControl3.Size = new System.Drawing.Size(45, 13);
            this.labelControl3.TabIndex = 15;
            this.labelControl3.Text = "Narration";
            // 
            // labelControl9
            // 
            this.labelControl9.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.labelControl9.Location = new System.Drawing.Point(266, 34);
            this.labelControl9.Name = "labelControl9";
            this.labelControl9.Size = new System.Drawing.Size(301, 13);
            this.labelControl9.TabIndex = 14;
            this.labelControl9.Text = "Specifies the percentage of total gross professional fees";
            // 
            // labelControl27
            // 
            this.labelControl27.Location = new System.Drawing.Point(21, 34);
            this.labelControl27.Name = "labelControl27";
            this.labelControl27.Size = new System.Drawing.Size(93, 13);
            this.labelControl27.TabIndex = 12;
            this.labelControl27.Text = "Charge Percentage";
            // 
            // DefaultToolTipController
            // 
            this.DefaultToolTipController.DefaultController.AutoPopDelay = 10000;
            this.DefaultToolTipController.DefaultController.KeepWhileHovered = true;
            this.DefaultToolTipController.DefaultController.ToolTipType = DevExpress.Utils.ToolTipType.SuperTip;
            // 
            // xtraScrollableControl1
            // 
            this.DefaultToolTipController.SetAllowHtmlText(this.xtraScrollableControl1, DevExpress.Utils.DefaultBoolean.Default);
            this.xtraScrollableControl1.Controls.Add(this.settingItemsPanel);
            this.xtraScrollableControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.xtraScrollableControl1.FireScrollEventOnMouseWheel = true;
            this.xtraScrollableControl1.Location = new System.Drawing.Point(0, 0);
            this.xtraScrollableControl1.Name = "xtraScrollableControl1";
            this.xtraScrollableControl1.Size = new System.Drawing.Size(592, 555);
            this.xtraScrollableControl1.TabIndex = 12;
            // 
            // groupControl2
            // 
            this.groupControl2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupControl2.AppearanceCaption.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.groupControl2.AppearanceCaption.Options.UseFont = true;
            this.groupControl2.Controls.Add(this.gcAllocateFees);
            this.groupControl2.Controls.Add(this.notifyResponsiblePersonOnBillCreatedCheckEdit);
            this.groupControl2.Controls.Add(this.notifyActingPersonOnBillCreatedCheckEdit);
            this.groupControl2.Controls.Add(this.paidDisbsBillableCheckEdit);
            this.groupControl2.Controls.Add(this.finaliseAsAtTodayDefaultCheckEdit);
            this.groupControl2.Controls.Add(this.calculateTaxOnTotalCheckEdit);
            this.groupControl2.Controls.Add(this.allowMultipleDraftInvoicesCheckEdit);
            this.groupControl2.Controls.Add(this.calcSummaryOnInvoiceCheckEdit);
            this.groupControl2.Controls.Add(this.textEdit2);
            this.groupControl2.Controls.Add(this.labelControl2);
            this.groupControl2.Controls.Add(this.labelControl14);
            this.groupControl2.Controls.Add(this.labelControl22);
            this.groupControl2.Controls.Add(this.labelControl20);
            this.groupControl2.Controls.Add(this.labelControl19);
            this.groupControl2.Controls.Add(this.labelControl18);
            this.groupControl2.Controls.Add(this.labelControl16);
            this.groupControl2.Controls.Add(this.labelControl12);
            this.groupControl2.Controls.Add(this.labelControl21);
            this.groupControl2.Controls.Add(this.labelControl15);
            this.groupControl2.Controls.Add(this.labelControl5);
            this.groupControl2.Controls.Add(this.nextInvoiceNumberTextEdit);
            this.groupControl2.Controls.Add(this.lastInvoiceNumberTextEdit);
            this.groupControl2.Controls.Add(this.invoiceNumberFormatTextEdit);
            this.groupControl2.Controls.Add(this.textEdit6);
            this.groupControl2.Controls.Add(this.textEdit10);
            this.groupControl2.Controls.Add(this.textEdit5);
            this.groupControl2.Controls.Add(this.labelControl7);
            this.groupControl2.Controls.Add(this.labelControl17);
            this.groupControl2.Controls.Add(this.labelControl6);
            this.groupControl2.Location = new System.Drawing.Point(3, 3);
            this.groupControl2.Name = "groupControl2";
            this.groupControl2.Size = new System.Drawing.Size(569, 384);
            this.groupControl2.TabIndex = 5;
            this.groupControl2.Text = "Billing";
            this.groupControl2.ToolTipController = this.DefaultToolTipController.DefaultController;
            // 
            // notifyResponsiblePersonOnBillCreatedCheckEdit
            // 
            this.notifyResponsiblePersonOnBillCreatedCheckEdit.Visible = false;
            this.notifyResponsiblePersonOnBillCreatedCheckEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.accountingConfigBindingSource, "NotifyResponsiblePersonOnBillCreated", true));
            this.notifyResponsiblePersonOnBillCreatedCheckEdit.Location = new System.Drawing.Point(322, 279);
            this.notifyResponsiblePersonOnBillCreatedCheckEdit.Name = "notifyResponsiblePersonOnBillCreatedCheckEdit";
            this.notifyResponsiblePersonOnBillCreatedCheckEdit.Properties.Caption = "Notify Responsible Person when a bill is created";
            this.notifyResponsiblePersonOnBillCreatedCheckEdit.Size = new System.Drawing.Size(259, 20);
            toolTipTitleItem9.Text = "Notify Matter Responsible Person when a new bill is created";
            toolTipItem9.LeftIndent = 6;
            superToolTip9.Items.Add(toolTipTitleItem9);
            superToolTip9.Items.Add(toolTipItem9);
            this.notifyResponsiblePersonOnBillCreatedCheckEdit.SuperTip = superToolTip9;
            this.notifyResponsiblePersonOnBillCreatedCheckEdit.TabIndex = 24;
            // 
            // accountingConfigBindingSource
            // 
            this.accountingConfigBindingSource.DataSource = typeof(LANBEREX.Accounting.Interface.Configuration.AccountingConfig);
            // 
            // notifyActingPersonOnBillCreatedCheckEdit
            // 
            this.notifyActingPersonOnBillCreatedCheckEdit.Visible = false;
            this.notifyActingPersonOnBillCreatedCheckEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.accountingConfigBindingSource, "NotifyActingPersonOnBillCreated", true));
            this.notifyActingPersonOnBillCreatedCheckEdit.Location = new System.Drawing.Point(322, 253);
            this.notifyActingPersonOnBillCreatedCheckEdit.Name = "notifyActingPersonOnBillCreatedCheckEdit";
            this.notifyActingPersonOnBillCreatedCheckEdit.Properties.Caption = "Notify Acting Person when a bill is created";
            this.notifyActingPersonOnBillCreatedCheckEdit.Size = new System.Drawing.Size(259, 20);
            toolTipTitleItem10.Text = "Notify Matter Acting Person when new a new bill is created";
            toolTipItem10.LeftIndent = 6;
            superToolTip10.Items.Add(toolTipTitleItem10);
            superToolTip10.Items.Add(toolTipItem10);
            this.notifyActingPersonOnBillCreatedCheckEdit.SuperTip = superToolTip10;
            this.notifyActingPersonOnBillCreatedCheckEdit.TabIndex = 23;
            // 
            // paidDisbsBillableCheckEdit
            // 
            this.paidDisbsBillableCheckEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.accountingConfigBindingSource, "PaidDisbursementsRemainBillable", true));
            this.paidDisbsBillableCheckEdit.Location = new System.Drawing.Point(322, 303);
            this.paidDisbsBillableCheckEdit.Name = "paidDisbsBillableCheckEdit";
            this.paidDisbsBillableCheckEdit.Properties.Caption = "(Hidden) Paid Disbursements Remain Billable";
            this.paidDisbsBillableCheckEdit.Size = new System.Drawing.Size(222, 20);
            toolTipTitleItem13.Text = "Disbursements will stay as Billable after they are paid, ready to be picked up on" +
                " invoices";
            toolTipItem13.LeftIndent = 6;
            superToolTip13.Items.Add(toolTipTitleItem13);
            superToolTip13.Items.Add(toolTipItem13);
            this.paidDisbsBillableCheckEdit.SuperTip = superToolTip13;
            this.paidDisbsBillableCheckEdit.TabIndex = 22;
            this.paidDisbsBillableCheckEdit.Visible = false;
            // 
            // finaliseAsAtTodayDefaultCheckEdit
            // 
            this.finaliseAsAtTodayDefaultCheckEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.accountingConfigBindingSource, "FinaliseOnTodaysDateByDefault", true));
            this.finaliseAsAtTodayDefaultCheckEdit.Location = new System.Drawing.Point(19, 303);
            this.finaliseAsAtTodayDefaultCheckEdit.Name = "finaliseAsAtTodayDefaultCheckEdit";
            this.finaliseAsAtTodayDefaultCheckEdit.Properties.Caption = "Finalise Invoice on Today\'s Date by Default";
            this.finaliseAsAtTodayDefaultCheckEdit.Size = new System.Drawing.Size(275, 20);
            toolTipTitleItem18.Text = "Finalise Invoice on Today\'s Date by Default";
            toolTipItem18.LeftIndent = 6;
            toolTipItem18.Text = "When clicking on the Finalise button on the Manage Invoice screen, specify if the" +
                " invoice should be posted with today\'s date.";
            superToolTip17.Items.Add(toolTipTitleItem18);
            superToolTip17.Items.Add(toolTipItem18);
            this.finaliseAsAtTodayDefaultCheckEdit.SuperTip = superToolTip17;
            this.finaliseAsAtTodayDefaultCheckEdit.TabIndex = 20;
            // 
            // calculateTaxOnTotalCheckEdit
            // 
            this.calculateTaxOnTotalCheckEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.accountingConfigBindingSource, "CalculateTaxOnTotal", true));
            this.calculateTaxOnTotalCheckEdit.Location = new System.Drawing.Point(19, 328);
            this.calculateTaxOnTotalCheckEdit.Name = "calculateTaxOnTotalCheckEdit";
            this.calculateTaxOnTotalCheckEdit.Properties.Caption = "Calculate Tax on Invoice Segment Total";
            this.calculateTaxOnTotalCheckEdit.Size = new System.Drawing.Size(222, 20);
            toolTipTitleItem19.Text = "Calculate Tax on Invoice Segment Total";
            toolTipItem19.LeftIndent = 6;
            superToolTip18.Items.Add(toolTipTitleItem19);
            superToolTip18.Items.Add(toolTipItem19);
            this.calculateTaxOnTotalCheckEdit.SuperTip = superToolTip18;
            this.calculateTaxOnTotalCheckEdit.TabIndex = 21;
            // 
            // allowMultipleDraftInvoicesCheckEdit
            // 
            this.allowMultipleDraftInvoicesCheckEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.accountingConfigBindingSource, "AllowMultipleMatterDraftInvoices", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.allowMultipleDraftInvoicesCheckEdit.Location = new System.Drawing.Point(19, 278);
            this.allowMultipleDraftInvoicesCheckEdit.Name = "allowMultipleDraftInvoicesCheckEdit";
            this.allowMultipleDraftInvoicesCheckEdit.Properties.Caption = "Allow Multiple Draft Invoices per Matter";
            this.allowMultipleDraftInvoicesCheckEdit.Size = new System.Drawing.Size(222, 20);
            toolTipTitleItem14.Text = "Allow Multiple Draft Invoices per Matter";
            toolTipItem14.LeftIndent = 6;
            toolTipItem14.Text = "Specifies if the system should allow multiple draft invoices to be created agains" +
                "t a matter at the same time.";
            superToolTip15.Items.Add(toolTipTitleItem14);
            superToolTip15.Items.Add(toolTipItem14);
            this.allowMultipleDraftInvoicesCheckEdit.SuperTip = superToolTip15;
            this.allowMultipleDraftInvoicesCheckEdit.TabIndex = 19;
            // 
            // calcSummaryOnInvoiceCheckEdit
            // 
            this.calcSummaryOnInvoiceCheckEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.accountingConfigBindingSource, "IncludeMatterSummaryOnInvoice", true));
            this.calcSummaryOnInvoiceCheckEdit.Location = new System.Drawing.Point(19, 253);
            this.calcSummaryOnInvoiceCheckEdit.Name = "calcSummaryOnInvoiceCheckEdit";
            this.calcSummaryOnInvoiceCheckEdit.Properties.Caption = "Calculate Matter Account Summary for Invoice Print-Out";
            this.calcSummaryOnInvoiceCheckEdit.Size = new System.Drawing.Size(299, 20);
            toolTipTitleItem16.Text = "Calculate Matter Account Summary for Invoice Print-Out";
            toolTipItem17.LeftIndent = 6;
            toolTipItem17.Text = resources.GetString("toolTipItem7.Text");
            superToolTip16.Items.Add(toolTipTitleItem16);
            superToolTip16.Items.Add(toolTipItem17);
            this.calcSummaryOnInvoiceCheckEdit.SuperTip = superToolTip16;
            this.calcSummaryOnInvoiceCheckEdit.TabIndex = 18;
            // 
            // textEdit2
            // 
            this.textEdit2.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.accountingConfigBindingSource, "MinutesPerUnit", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.textEdit2.Location = new System.Drawing.Point(160, 33);
            this.textEdit2.Name = "textEdit2";
            this.textEdit2.Size = new System.Drawing.Size(100, 20);
            toolTipTitleItem15.Text = "Minutes Per Unit";
            toolTipItem16.LeftIndent = 6;
            superToolTip14.Items.Add(toolTipTitleItem15);
            superToolTip14.Items.Add(toolTipItem16);
            this.textEdit2.SuperTip = superToolTip14;
            this.textEdit2.TabIndex = 1;
            // 
            // labelControl2
            // 
            this.labelControl2.Location = new System.Drawing.Point(21, 36);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new System.Drawing.Size(82, 13);
            this.labelControl2.TabIndex = 0;
            this.labelControl2.Text = "Minutes Per Unit:";
            // 
            // labelControl14
            // 
            this.labelControl14.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.labelControl14.Location = new System.Drawing.Point(266, 36);
            this.labelControl14.Name = "labelControl14";
            this.labelControl14.Size = new System.Drawing.Size(288, 13);
            this.labelControl14.TabIndex = 2;
            this.labelControl14.Text = "Specifies the number of minutes per unit. Usually 6 minutes.";
            // 
            // labelControl22
            // 
            this.labelControl22.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.labelControl22.Location = new System.Drawing.Point(266, 230);
            this.labelControl22.Name = "labelControl22";
            this.labelControl22.Size = new System.Drawing.Size(301, 13);
            this.labelControl22.TabIndex = 17;
            this.labelControl22.Text = "Specifies the LEDES firm code to include in exports";
            // 
            // labelControl20
            // 
            this.labelControl20.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.labelControl20.Location = new System.Drawing.Point(266, 199);
            this.labelControl20.Name = "labelControl20";
            this.labelControl20.Size = new System.Drawing.Size(301, 13);
            this.labelControl20.TabIndex = 17;
            this.labelControl20.Text = "Shows the next invoice number as an example";
            // 
            // labelControl19
            // 
            this.labelControl19.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.labelControl19.Location = new System.Drawing.Point(266, 173);
            this.labelControl19.Name = "labelControl19";
            this.labelControl19.Size = new System.Drawing.Size(301, 13);
            this.labelControl19.TabIndex = 14;
            this.labelControl19.Text = "Specifies the last used invoice number.";
            // 
            // labelControl18
            // 
            this.labelControl18.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.labelControl18.Location = new System.Drawing.Point(266, 147);
            this.labelControl18.Name = "labelControl18";
            this.labelControl18.Size = new System.Drawing.Size(301, 13);
            this.labelControl18.TabIndex = 11;
            this.labelControl18.Text = "Specifies the format of the invoice number.";
            // 
            // labelControl16
            // 
            this.labelControl16.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.labelControl16.Location = new System.Drawing.Point(266, 109);
            this.labelControl16.Name = "labelControl16";
            this.labelControl16.Size = new System.Drawing.Size(301, 13);
            this.labelControl16.TabIndex = 8;
            this.labelControl16.Text = "Specifies the number of days before an invoice is due.";
            // 
            // labelControl12
            // 
            this.labelControl12.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.labelControl12.Location = new System.Drawing.Point(266, 66);
            this.labelControl12.Name = "labelControl12";
            this.labelControl12.Size = new System.Drawing.Size(301, 26);
            this.labelControl12.TabIndex = 5;
            this.labelControl12.Text = "The percentage of the employee\'s fee target under which notices are raised.";
            // 
            // labelControl21
            // 
            this.labelControl21.Location = new System.Drawing.Point(21, 230);
            this.labelControl21.Name = "labelControl21";
            this.labelControl21.Size = new System.Drawing.Size(85, 13);
            this.labelControl21.TabIndex = 6;
            this.labelControl21.Text = "LEDES Firm Code:";
            // 
            // labelControl15
            // 
            this.labelControl15.Location = new System.Drawing.Point(21, 109);
            this.labelControl15.Name = "labelControl15";
            this.labelControl15.Size = new System.Drawing.Size(73, 13);
            this.labelControl15.TabIndex = 6;
            this.labelControl15.Text = "Payment Term:";
            // 
            // labelControl5
            // 
            this.labelControl5.Location = new System.Drawing.Point(21, 72);
            this.labelControl5.Name = "labelControl5";
            this.labelControl5.Size = new System.Drawing.Size(97, 13);
            this.labelControl5.TabIndex = 3;
            this.labelControl5.Text = "No-Entry Threshold:";
            // 
            // nextInvoiceNumberTextEdit
            // 
            this.nextInvoiceNumberTextEdit.Location = new System.Drawing.Point(160, 196);
            this.nextInvoiceNumberTextEdit.Name = "nextInvoiceNumberTextEdit";
            this.nextInvoiceNumberTextEdit.Properties.ReadOnly = true;
            this.nextInvoiceNumberTextEdit.Size = new System.Drawing.Size(100, 20);
            this.nextInvoiceNumberTextEdit.TabIndex = 16;
            // 
            // lastInvoiceNumberTextEdit
            // 
            this.lastInvoiceNumberTextEdit.Location = new System.Drawing.Point(160, 170);
            this.lastInvoiceNumberTextEdit.Name = "lastInvoiceNumberTextEdit";
            this.lastInvoiceNumberTextEdit.Size = new System.Drawing.Size(100, 20);
            this.lastInvoiceNumberTextEdit.TabIndex = 13;
            this.lastInvoiceNumberTextEdit.Modified += new System.EventHandler(this.baseEdit_Modified);
            // 
            // invoiceNumberFormatTextEdit
            // 
            this.invoiceNumberFormatTextEdit.Location = new System.Drawing.Point(160, 144);
            this.invoiceNumberFormatTextEdit.Name = "invoiceNumberFormatTextEdit";
            this.invoiceNumberFormatTextEdit.Size = new System.Drawing.Size(100, 20);
            this.invoiceNumberFormatTextEdit.TabIndex = 10;
            this.invoiceNumberFormatTextEdit.Modified += new System.EventHandler(this.baseEdit_Modified);
            this.invoiceNumberFormatTextEdit.Validated += new System.EventHandler(this.invoiceNumberFormatTextEdit_Validated);
            // 
            // textEdit6
            // 
            this.textEdit6.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.accountingConfigBindingSource, "LedesFirmCode", true));
            this.textEdit6.Location = new System.Drawing.Point(160, 227);
            this.textEdit6.Name = "textEdit6";
            this.textEdit6.Size = new System.Drawing.Size(100, 20);
            this.textEdit6.TabIndex = 7;
            // 
            // textEdit10
            // 
            this.textEdit10.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.accountingConfigBindingSource, "InvoiceDueInDays", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.textEdit10.Location = new System.Drawing.Point(160, 106);
            this.textEdit10.Name = "textEdit10";
            this.textEdit10.Size = new System.Drawing.Size(100, 20);
            this.textEdit10.TabIndex = 7;
            // 
            // textEdit5
            // 
            this.textEdit5.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.accountingConfigBindingSource, "BillingStandardThreshold", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.textEdit5.Location = new System.Drawing.Point(160, 69);
            this.textEdit5.Name = "textEdit5";
            this.textEdit5.Size = new System.Drawing.Size(100, 20);
            this.textEdit5.TabIndex = 4;
            // 
            // labelControl7
            // 
            this.labelControl7.Location = new System.Drawing.Point(21, 199);
            this.labelControl7.Name = "labelControl7";
            this.labelControl7.Size = new System.Drawing.Size(105, 13);
            this.labelControl7.TabIndex = 15;
            this.labelControl7.Text = "Next Invoice Number:";
            // 
            // labelControl17
            // 
            this.labelControl17.Location = new System.Drawing.Point(21, 173);
            this.labelControl17.Name = "labelControl17";
            this.labelControl17.Size = new System.Drawing.Size(102, 13);
            this.labelControl17.TabIndex = 12;
            this.labelControl17.Text = "Last Invoice Number:";
            // 
            // labelControl6
            // 
            this.labelControl6.Location = new System.Drawing.Point(21, 147);
            this.labelControl6.Name = "labelControl6";
            this.labelControl6.Size = new System.Drawing.Size(116, 13);
            this.labelControl6.TabIndex = 9;
            this.labelControl6.Text = "Invoice Number Format:";
            // 
            // xtraNavBarGroupSmartPartInfo1
            // 
            this.xtraNavBarGroupSmartPartInfo1.Description = "";
            this.xtraNavBarGroupSmartPartInfo1.Title = "";
            this.infoProvider.Items.Add(this.xtraNavBarGroupSmartPartInfo1);
            // 
            // xtraNavBarGroupSmartPartInfo2
            // 
            this.xtraNavBarGroupSmartPartInfo2.Description = "";
            this.xtraNavBarGroupSmartPartInfo2.Title = "";
            this.infoProvider.Items.Add(this.xtraNavBarGroupSmartPartInfo2);
            // 
            // gcAllocateFees
            // 
            this.gcAllocateFees.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gcAllocateFees.AppearanceCaption.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.gcAllocateFees.AppearanceCaption.Options.UseFont = true;
            this.gcAllocateFees.Controls.Add(this.cbFeeAllocation);
            this.gcAllocateFees.Location = new System.Drawing.Point(316, 329);
            this.gcAllocateFees.Name = "gcAllocateFees";
            this.gcAllocateFees.Size = new System.Drawing.Size(248, 49);
            this.gcAllocateFees.TabIndex = 25;
            this.gcAllocateFees.Text = "Allocate Fees To";
            this.gcAllocateFees.ToolTipController = this.DefaultToolTipController.DefaultController;
            // 
            // cbFeeAllocation
            // 
            this.cbFeeAllocation.Location = new System.Drawing.Point(5, 24);
            this.cbFeeAllocation.Name = "cbFeeAllocation";
            this.cbFeeAllocation.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbFeeAllocation.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            this.cbFeeAllocation.Size = new System.Drawing.Size(233, 20);
            this.cbFeeAllocation.TabIndex = 1;
            // 
            // BillingConfigView
            // 
            this.DefaultToolTipController.SetAllowHtmlText(this, DevExpress.Utils.DefaultBoolean.Default);
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.xtraScrollableControl1);
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = "BillingConfigView";
            this.Size = new System.Drawing.Size(592, 555);
            ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.settingItemsPanel)).EndInit();
            this.settingItemsPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).EndInit();
            this.groupControl1.ResumeLayout(false);
            this.groupControl1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.surchargeTextEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.officeSurchargeBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.surchargeDefaultTaxCodeLookUpEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.taxDefinitionBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.surchargeNarrationTextEdit.Properties)).EndInit();
            this.xtraScrollableControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.groupControl2)).EndInit();
            this.groupControl2.ResumeLayout(false);
            this.groupControl2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.notifyResponsiblePersonOnBillCreatedCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.accountingConfigBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.notifyActingPersonOnBillCreatedCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.paidDisbsBillableCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.finaliseAsAtTodayDefaultCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.calculateTaxOnTotalCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.allowMultipleDraftInvoicesCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.calcSummaryOnInvoiceCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEdit2.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nextInvoiceNumberTextEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lastInvoiceNumberTextEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.invoiceNumberFormatTextEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEdit6.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEdit10.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEdit5.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.accountingDivisionsBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcAllocateFees)).EndInit();
            this.gcAllocateFees.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.cbFeeAllocation.Properties)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        private DevExpress.XtraEditors.PanelControl settingItemsPanel;
        private System.Windows.Forms.BindingSource accountingConfigBindingSource;
        private DevExpress.XtraEditors.TextEdit textEdit2;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private DevExpress.XtraEditors.TextEdit textEdit5;
        private DevExpress.XtraEditors.LabelControl labelControl5;
        private DevExpress.XtraEditors.TextEdit invoiceNumberFormatTextEdit;
        private DevExpress.XtraEditors.LabelControl labelControl6;
        private DevExpress.XtraEditors.LabelControl labelControl12;
        private DevExpress.Utils.DefaultToolTipController DefaultToolTipController;
        private DevExpress.XtraEditors.GroupControl groupControl2;
        private DevExpress.XtraEditors.LabelControl labelControl14;
        private DevExpress.XtraEditors.LabelControl labelControl15;
        private DevExpress.XtraEditors.TextEdit textEdit10;
        private DevExpress.XtraEditors.LabelControl labelControl16;
        private DevExpress.XtraEditors.TextEdit lastInvoiceNumberTextEdit;
        private DevExpress.XtraEditors.LabelControl labelControl17;
        private DevExpress.XtraEditors.LabelControl labelControl19;
        private DevExpress.XtraEditors.LabelControl labelControl18;
        private DevExpress.XtraEditors.LabelControl labelControl20;
        private DevExpress.XtraEditors.TextEdit nextInvoiceNumberTextEdit;
        private DevExpress.XtraEditors.LabelControl labelControl7;
        private DevExpress.XtraEditors.XtraScrollableControl xtraScrollableControl1;
        private System.Windows.Forms.BindingSource accountingDivisionsBindingSource;
        private DevExpress.XtraEditors.CheckEdit calcSummaryOnInvoiceCheckEdit;
        private DevExpress.XtraEditors.CheckEdit allowMultipleDraftInvoicesCheckEdit;
        private DevExpress.XtraEditors.CheckEdit calculateTaxOnTotalCheckEdit;
        private DevExpress.XtraEditors.CheckEdit finaliseAsAtTodayDefaultCheckEdit;
        private DevExpress.XtraEditors.LabelControl labelControl22;
        private DevExpress.XtraEditors.LabelControl labelControl21;
        private DevExpress.XtraEditors.TextEdit textEdit6;
        private DevExpress.XtraEditors.GroupControl groupControl1;
        private DevExpress.XtraEditors.LabelControl labelControl4;
        private DevExpress.XtraEditors.LabelControl labelControl8;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.TextEdit surchargeNarrationTextEdit;
        private DevExpress.XtraEditors.LabelControl labelControl3;
        private DevExpress.XtraEditors.LabelControl labelControl9;
        private DevExpress.XtraEditors.LabelControl labelControl27;
        private DevExpress.XtraEditors.LookUpEdit surchargeDefaultTaxCodeLookUpEdit;
        private System.Windows.Forms.BindingSource taxDefinitionBindingSource;
        private System.Windows.Forms.BindingSource officeSurchargeBindingSource;
        private DevExpress.XtraEditors.TextEdit surchargeTextEdit;
		private DevExpress.XtraEditors.CheckEdit paidDisbsBillableCheckEdit;
		private DevExpress.XtraEditors.CheckEdit notifyResponsiblePersonOnBillCreatedCheckEdit;
		private DevExpress.XtraEditors.CheckEdit notifyActingPersonOnBillCreatedCheckEdit;
        private LANBEREX.SmartClient.Infrastructure.CABDevExpress.SmartPartInfos.XtraNavBarGroupSmartPartInfo xtraNavBarGroupSmartPartInfo1;
        private LANBEREX.SmartClient.Infrastructure.CABDevExpress.SmartPartInfos.XtraNavBarGroupSmartPartInfo xtraNavBarGroupSmartPartInfo2;
        private Microsoft.Practices.CompositeUI.SmartParts.SmartPartInfoProvider infoProvider;
        private DevExpress.XtraEditors.GroupControl gcAllocateFees;
        private DevExpress.XtraEditors.ComboBoxEdit cbFeeAllocation;
    }
}

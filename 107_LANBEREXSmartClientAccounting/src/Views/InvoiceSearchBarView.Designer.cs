namespace LANBEREX.SmartClient.Accounting.Views
{
    partial class InvoiceSearchBarView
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
            DevExpress.Utils.SuperToolTip showChildrenSuperToolTip = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem showChildrenToolTipTitleItem = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem showChildrenToolTipItem = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip creditControllerSuperToolTip = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipItem creditControllerToolTipItem = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip instalmentSuperToolTip = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipItem instalmentToolTipItem = new DevExpress.Utils.ToolTipItem();
            this.invoiceDateFromDateEdit = new DevExpress.XtraEditors.DateEdit();
            this.criteriaBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.invoiceDateCheckBox = new DevExpress.XtraEditors.CheckEdit();
            this.invoiceNumberTextBox = new DevExpress.XtraEditors.TextEdit();
            this.invoiceNumberCheckBox = new DevExpress.XtraEditors.CheckEdit();
            this.invoiceDateToDateEdit = new DevExpress.XtraEditors.DateEdit();
            this.matterNumberCheckBox = new DevExpress.XtraEditors.CheckEdit();
            this.issueDateToLabel = new System.Windows.Forms.Label();
            this.matterNumberTextBox = new DevExpress.XtraEditors.TextEdit();
            this.layoutControlItem11 = new DevExpress.XtraLayout.LayoutControlItem();
            this.clientTextEdit = new DevExpress.XtraEditors.TextEdit();
            this.clientCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.divisionCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.divisionLookUpEdit = new DevExpress.XtraEditors.LookUpEdit();
            this.divisionBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.sentDateCheckBox = new DevExpress.XtraEditors.CheckEdit();
            this.label1 = new System.Windows.Forms.Label();
            this.sentDateFromDateEdit = new DevExpress.XtraEditors.DateEdit();
            this.sentDateToDateEdit = new DevExpress.XtraEditors.DateEdit();
            this.excludeSentCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.statusCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.statusCheckedComboBoxEdit = new DevExpress.XtraEditors.CheckedComboBoxEdit();
            this.InvoiceStatusTypeInfoBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.excludeApprovedCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.approvedDateToDateEdit = new DevExpress.XtraEditors.DateEdit();
            this.approvedDateFromDateEdit = new DevExpress.XtraEditors.DateEdit();
            this.approvedDateCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.label2 = new System.Windows.Forms.Label();
            this.actingPersonCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.responsiblePersonCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.actingPersonButtonEdit = new DevExpress.XtraEditors.ButtonEdit();
            this.respPersonButtonEdit = new DevExpress.XtraEditors.ButtonEdit();
            this.showChildrenCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.amountCriteriaCheckBox = new DevExpress.XtraEditors.CheckEdit();
            this.amountCriteriaPanel = new DevExpress.XtraEditors.PanelControl();
            this.maxAmountTextEdit = new DevExpress.XtraEditors.TextEdit();
            this.minAmountTextEdit = new DevExpress.XtraEditors.TextEdit();
            this.andLabel = new DevExpress.XtraEditors.LabelControl();
            this.invoiceLabelsCheckedComboBoxEdit = new DevExpress.XtraEditors.CheckedComboBoxEdit();
            this.invLabelsBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.invoiceLabelCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.clientPartnerButtonEdit = new DevExpress.XtraEditors.ButtonEdit();
            this.clientPartnerCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.autoBillingScheduleBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.autoBillingPlanCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.autoBillingPlanComboBoxEdit = new DevExpress.XtraEditors.CheckedComboBoxEdit();
            this.matterLabelsCheckedComboBoxEdit = new DevExpress.XtraEditors.CheckedComboBoxEdit();
            this.matterLabelsBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.matterLabelCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.clientLabelsCheckedComboBoxEdit = new DevExpress.XtraEditors.CheckedComboBoxEdit();
            this.clientLabelsBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.clientLabelCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.creditControllerCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.instalmentInvoicesOnlyCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.propertyBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.creditControllerComboBoxEdit = new DevExpress.XtraEditors.ComboBoxEdit();
            this.numberOfInvoicesCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.numberOfInvoicesTextEdit = new DevExpress.XtraEditors.TextEdit();
            ((System.ComponentModel.ISupportInitialize)(this.advancedPanel)).BeginInit();
            this.advancedPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.invoiceDateFromDateEdit.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.invoiceDateFromDateEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.criteriaBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.invoiceDateCheckBox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.invoiceNumberTextBox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.invoiceNumberCheckBox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.invoiceDateToDateEdit.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.invoiceDateToDateEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.matterNumberCheckBox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.matterNumberTextBox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem11)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.clientTextEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.clientCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.divisionCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.divisionLookUpEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.divisionBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sentDateCheckBox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sentDateFromDateEdit.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sentDateFromDateEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sentDateToDateEdit.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sentDateToDateEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.excludeSentCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.statusCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.statusCheckedComboBoxEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.InvoiceStatusTypeInfoBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.excludeApprovedCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.approvedDateToDateEdit.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.approvedDateToDateEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.approvedDateFromDateEdit.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.approvedDateFromDateEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.approvedDateCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.actingPersonCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.responsiblePersonCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.actingPersonButtonEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.respPersonButtonEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.showChildrenCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.amountCriteriaCheckBox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.amountCriteriaPanel)).BeginInit();
            this.amountCriteriaPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.maxAmountTextEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.minAmountTextEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.invoiceLabelsCheckedComboBoxEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.invLabelsBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.invoiceLabelCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.clientPartnerButtonEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.clientPartnerCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.autoBillingScheduleBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.autoBillingPlanCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.autoBillingPlanComboBoxEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.matterLabelsCheckedComboBoxEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.matterLabelsBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.matterLabelCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.clientLabelsCheckedComboBoxEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.clientLabelsBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.clientLabelCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.creditControllerCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.instalmentInvoicesOnlyCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.propertyBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.creditControllerComboBoxEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numberOfInvoicesCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numberOfInvoicesTextEdit.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // advancedPanel
            // 
            this.advancedPanel.AppearanceCaption.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.advancedPanel.AppearanceCaption.Options.UseFont = true;
            this.advancedPanel.Controls.Add(this.numberOfInvoicesTextEdit);
            this.advancedPanel.Controls.Add(this.numberOfInvoicesCheckEdit);
            this.advancedPanel.Controls.Add(this.creditControllerComboBoxEdit);
            this.advancedPanel.Controls.Add(this.instalmentInvoicesOnlyCheckEdit);
            this.advancedPanel.Controls.Add(this.clientLabelsCheckedComboBoxEdit);
            this.advancedPanel.Controls.Add(this.clientLabelCheckEdit);
            this.advancedPanel.Controls.Add(this.matterLabelsCheckedComboBoxEdit);
            this.advancedPanel.Controls.Add(this.matterLabelCheckEdit);
            this.advancedPanel.Controls.Add(this.clientPartnerButtonEdit);
            this.advancedPanel.Controls.Add(this.clientPartnerCheckEdit);
            this.advancedPanel.Controls.Add(this.invoiceLabelsCheckedComboBoxEdit);
            this.advancedPanel.Controls.Add(this.invoiceLabelCheckEdit);
            this.advancedPanel.Controls.Add(this.creditControllerCheckEdit);
            this.advancedPanel.Controls.Add(this.amountCriteriaCheckBox);
            this.advancedPanel.Controls.Add(this.amountCriteriaPanel);
            this.advancedPanel.Controls.Add(this.respPersonButtonEdit);
            this.advancedPanel.Controls.Add(this.actingPersonButtonEdit);
            this.advancedPanel.Controls.Add(this.responsiblePersonCheckEdit);
            this.advancedPanel.Controls.Add(this.actingPersonCheckEdit);
            this.advancedPanel.Controls.Add(this.showChildrenCheckEdit);
            this.advancedPanel.Controls.Add(this.excludeApprovedCheckEdit);
            this.advancedPanel.Controls.Add(this.approvedDateToDateEdit);
            this.advancedPanel.Controls.Add(this.approvedDateFromDateEdit);
            this.advancedPanel.Controls.Add(this.approvedDateCheckEdit);
            this.advancedPanel.Controls.Add(this.label2);
            this.advancedPanel.Controls.Add(this.statusCheckedComboBoxEdit);
            this.advancedPanel.Controls.Add(this.statusCheckEdit);
            this.advancedPanel.Controls.Add(this.excludeSentCheckEdit);
            this.advancedPanel.Controls.Add(this.sentDateToDateEdit);
            this.advancedPanel.Controls.Add(this.sentDateFromDateEdit);
            this.advancedPanel.Controls.Add(this.sentDateCheckBox);
            this.advancedPanel.Controls.Add(this.label1);
            this.advancedPanel.Controls.Add(this.divisionLookUpEdit);
            this.advancedPanel.Controls.Add(this.invoiceNumberCheckBox);
            this.advancedPanel.Controls.Add(this.invoiceNumberTextBox);
            this.advancedPanel.Controls.Add(this.clientCheckEdit);
            this.advancedPanel.Controls.Add(this.matterNumberCheckBox);
            this.advancedPanel.Controls.Add(this.invoiceDateToDateEdit);
            this.advancedPanel.Controls.Add(this.clientTextEdit);
            this.advancedPanel.Controls.Add(this.matterNumberTextBox);
            this.advancedPanel.Controls.Add(this.divisionCheckEdit);
            this.advancedPanel.Controls.Add(this.invoiceDateCheckBox);
            this.advancedPanel.Controls.Add(this.invoiceDateFromDateEdit);
            this.advancedPanel.Controls.Add(this.issueDateToLabel);
            this.advancedPanel.Controls.Add(this.autoBillingPlanComboBoxEdit);
            this.advancedPanel.Controls.Add(this.autoBillingPlanCheckEdit);
            this.advancedPanel.Location = new System.Drawing.Point(4, 31);
            this.advancedPanel.Margin = new System.Windows.Forms.Padding(4);
            this.advancedPanel.Size = new System.Drawing.Size(1504, 309);
            this.advancedPanel.TabIndex = 0;
            this.advancedPanel.Controls.SetChildIndex(this.autoBillingPlanCheckEdit, 0);
            this.advancedPanel.Controls.SetChildIndex(this.autoBillingPlanComboBoxEdit, 0);
            this.advancedPanel.Controls.SetChildIndex(this.issueDateToLabel, 0);
            this.advancedPanel.Controls.SetChildIndex(this.invoiceDateFromDateEdit, 0);
            this.advancedPanel.Controls.SetChildIndex(this.invoiceDateCheckBox, 0);
            this.advancedPanel.Controls.SetChildIndex(this.divisionCheckEdit, 0);
            this.advancedPanel.Controls.SetChildIndex(this.matterNumberTextBox, 0);
            this.advancedPanel.Controls.SetChildIndex(this.clientTextEdit, 0);
            this.advancedPanel.Controls.SetChildIndex(this.invoiceDateToDateEdit, 0);
            this.advancedPanel.Controls.SetChildIndex(this.matterNumberCheckBox, 0);
            this.advancedPanel.Controls.SetChildIndex(this.clientCheckEdit, 0);
            this.advancedPanel.Controls.SetChildIndex(this.invoiceNumberTextBox, 0);
            this.advancedPanel.Controls.SetChildIndex(this.invoiceNumberCheckBox, 0);
            this.advancedPanel.Controls.SetChildIndex(this.divisionLookUpEdit, 0);
            this.advancedPanel.Controls.SetChildIndex(this.label1, 0);
            this.advancedPanel.Controls.SetChildIndex(this.sentDateCheckBox, 0);
            this.advancedPanel.Controls.SetChildIndex(this.sentDateFromDateEdit, 0);
            this.advancedPanel.Controls.SetChildIndex(this.sentDateToDateEdit, 0);
            this.advancedPanel.Controls.SetChildIndex(this.excludeSentCheckEdit, 0);
            this.advancedPanel.Controls.SetChildIndex(this.statusCheckEdit, 0);
            this.advancedPanel.Controls.SetChildIndex(this.statusCheckedComboBoxEdit, 0);
            this.advancedPanel.Controls.SetChildIndex(this.label2, 0);
            this.advancedPanel.Controls.SetChildIndex(this.approvedDateCheckEdit, 0);
            this.advancedPanel.Controls.SetChildIndex(this.approvedDateFromDateEdit, 0);
            this.advancedPanel.Controls.SetChildIndex(this.approvedDateToDateEdit, 0);
            this.advancedPanel.Controls.SetChildIndex(this.excludeApprovedCheckEdit, 0);
            this.advancedPanel.Controls.SetChildIndex(this.showChildrenCheckEdit, 0);
            this.advancedPanel.Controls.SetChildIndex(this.actingPersonCheckEdit, 0);
            this.advancedPanel.Controls.SetChildIndex(this.responsiblePersonCheckEdit, 0);
            this.advancedPanel.Controls.SetChildIndex(this.actingPersonButtonEdit, 0);
            this.advancedPanel.Controls.SetChildIndex(this.respPersonButtonEdit, 0);
            this.advancedPanel.Controls.SetChildIndex(this.amountCriteriaPanel, 0);
            this.advancedPanel.Controls.SetChildIndex(this.amountCriteriaCheckBox, 0);
            this.advancedPanel.Controls.SetChildIndex(this.creditControllerCheckEdit, 0);
            this.advancedPanel.Controls.SetChildIndex(this.invoiceLabelCheckEdit, 0);
            this.advancedPanel.Controls.SetChildIndex(this.invoiceLabelsCheckedComboBoxEdit, 0);
            this.advancedPanel.Controls.SetChildIndex(this.clientPartnerCheckEdit, 0);
            this.advancedPanel.Controls.SetChildIndex(this.clientPartnerButtonEdit, 0);
            this.advancedPanel.Controls.SetChildIndex(this.matterLabelCheckEdit, 0);
            this.advancedPanel.Controls.SetChildIndex(this.matterLabelsCheckedComboBoxEdit, 0);
            this.advancedPanel.Controls.SetChildIndex(this.clientLabelCheckEdit, 0);
            this.advancedPanel.Controls.SetChildIndex(this.clientLabelsCheckedComboBoxEdit, 0);
            this.advancedPanel.Controls.SetChildIndex(this.instalmentInvoicesOnlyCheckEdit, 0);
            this.advancedPanel.Controls.SetChildIndex(this.creditControllerComboBoxEdit, 0);
            this.advancedPanel.Controls.SetChildIndex(this.numberOfInvoicesCheckEdit, 0);
            this.advancedPanel.Controls.SetChildIndex(this.numberOfInvoicesTextEdit, 0);
            // 
            // invoiceDateFromDateEdit
            // 
            this.invoiceDateFromDateEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.criteriaBindingSource, "InvoiceDateFrom", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.invoiceDateFromDateEdit.EditValue = null;
            this.invoiceDateFromDateEdit.Location = new System.Drawing.Point(678, 61);
            this.invoiceDateFromDateEdit.Margin = new System.Windows.Forms.Padding(4);
            this.invoiceDateFromDateEdit.Name = "invoiceDateFromDateEdit";
            this.invoiceDateFromDateEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.invoiceDateFromDateEdit.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.invoiceDateFromDateEdit.Properties.DisplayFormat.FormatString = "dd/MM/yyyy";
            this.invoiceDateFromDateEdit.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            this.invoiceDateFromDateEdit.Properties.EditFormat.FormatString = "dd/MM/yyyy";
            this.invoiceDateFromDateEdit.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            this.invoiceDateFromDateEdit.Properties.MaskSettings.Set("mask", "dd/MM/yyyy");
            this.invoiceDateFromDateEdit.Properties.ReadOnly = true;
            this.invoiceDateFromDateEdit.Size = new System.Drawing.Size(119, 20);
            this.invoiceDateFromDateEdit.TabIndex = 15;
            // 
            // criteriaBindingSource
            // 
            this.criteriaBindingSource.DataSource = typeof(InvoiceSearchCriteria);
            // 
            // invoiceDateCheckBox
            // 
            this.invoiceDateCheckBox.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.criteriaBindingSource, "InvoiceDateEnable", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.invoiceDateCheckBox.Location = new System.Drawing.Point(501, 62);
            this.invoiceDateCheckBox.Margin = new System.Windows.Forms.Padding(4);
            this.invoiceDateCheckBox.Name = "invoiceDateCheckBox";
            this.invoiceDateCheckBox.Properties.Caption = "I&nvoice Date Between:";
            this.invoiceDateCheckBox.Size = new System.Drawing.Size(175, 20);
            this.invoiceDateCheckBox.TabIndex = 14;
            this.invoiceDateCheckBox.CheckedChanged += new System.EventHandler(this.issueDateCheckBox_CheckedChanged);
            // 
            // invoiceNumberTextBox
            // 
            this.invoiceNumberTextBox.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.criteriaBindingSource, "InvoiceNumber", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.invoiceNumberTextBox.Location = new System.Drawing.Point(189, 30);
            this.invoiceNumberTextBox.Margin = new System.Windows.Forms.Padding(4);
            this.invoiceNumberTextBox.Name = "invoiceNumberTextBox";
            this.invoiceNumberTextBox.Properties.ReadOnly = true;
            this.invoiceNumberTextBox.Size = new System.Drawing.Size(278, 20);
            this.invoiceNumberTextBox.TabIndex = 1;
            // 
            // invoiceNumberCheckBox
            // 
            this.invoiceNumberCheckBox.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.criteriaBindingSource, "InvoiceNumberEnable", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.invoiceNumberCheckBox.Location = new System.Drawing.Point(6, 30);
            this.invoiceNumberCheckBox.Margin = new System.Windows.Forms.Padding(4);
            this.invoiceNumberCheckBox.Name = "invoiceNumberCheckBox";
            this.invoiceNumberCheckBox.Properties.Caption = "&Invoice Number";
            this.invoiceNumberCheckBox.Size = new System.Drawing.Size(175, 20);
            this.invoiceNumberCheckBox.TabIndex = 0;
            this.invoiceNumberCheckBox.CheckedChanged += new System.EventHandler(this.invoiceNumberCheckBox_CheckedChanged);
            // 
            // invoiceDateToDateEdit
            // 
            this.invoiceDateToDateEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.criteriaBindingSource, "InvoiceDateTo", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.invoiceDateToDateEdit.EditValue = null;
            this.invoiceDateToDateEdit.Location = new System.Drawing.Point(851, 61);
            this.invoiceDateToDateEdit.Margin = new System.Windows.Forms.Padding(4);
            this.invoiceDateToDateEdit.Name = "invoiceDateToDateEdit";
            this.invoiceDateToDateEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.invoiceDateToDateEdit.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.invoiceDateToDateEdit.Properties.MaskSettings.Set("mask", "dd/MM/yyyy");
            this.invoiceDateToDateEdit.Properties.ReadOnly = true;
            this.invoiceDateToDateEdit.Size = new System.Drawing.Size(119, 20);
            this.invoiceDateToDateEdit.TabIndex = 17;
            // 
            // matterNumberCheckBox
            // 
            this.matterNumberCheckBox.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.criteriaBindingSource, "MatterKeywordEnable", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.matterNumberCheckBox.Location = new System.Drawing.Point(6, 95);
            this.matterNumberCheckBox.Margin = new System.Windows.Forms.Padding(4);
            this.matterNumberCheckBox.Name = "matterNumberCheckBox";
            this.matterNumberCheckBox.Properties.Caption = "&Matter Keyword:";
            this.matterNumberCheckBox.Size = new System.Drawing.Size(175, 20);
            this.matterNumberCheckBox.TabIndex = 2;
            this.matterNumberCheckBox.CheckedChanged += new System.EventHandler(this.matterNumberCheckBox_CheckedChanged);
            // 
            // issueDateToLabel
            // 
            this.issueDateToLabel.Location = new System.Drawing.Point(808, 62);
            this.issueDateToLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.issueDateToLabel.Name = "issueDateToLabel";
            this.issueDateToLabel.Size = new System.Drawing.Size(51, 25);
            this.issueDateToLabel.TabIndex = 16;
            this.issueDateToLabel.Text = "and";
            // 
            // matterNumberTextBox
            // 
            this.matterNumberTextBox.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.criteriaBindingSource, "MatterKeyword", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.matterNumberTextBox.Location = new System.Drawing.Point(189, 95);
            this.matterNumberTextBox.Margin = new System.Windows.Forms.Padding(4);
            this.matterNumberTextBox.Name = "matterNumberTextBox";
            this.matterNumberTextBox.Properties.ReadOnly = true;
            this.matterNumberTextBox.Size = new System.Drawing.Size(278, 20);
            this.matterNumberTextBox.TabIndex = 3;
            // 
            // layoutControlItem11
            // 
            this.layoutControlItem11.CustomizationFormText = "layoutControlItem11";
            this.layoutControlItem11.Location = new System.Drawing.Point(0, 167);
            this.layoutControlItem11.Name = "layoutControlItem11";
            this.layoutControlItem11.Size = new System.Drawing.Size(676, 25);
            this.layoutControlItem11.TextSize = new System.Drawing.Size(50, 20);
            // 
            // clientTextEdit
            // 
            this.clientTextEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.criteriaBindingSource, "ClientKeyword", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.clientTextEdit.Location = new System.Drawing.Point(189, 128);
            this.clientTextEdit.Margin = new System.Windows.Forms.Padding(4);
            this.clientTextEdit.Name = "clientTextEdit";
            this.clientTextEdit.Properties.ReadOnly = true;
            this.clientTextEdit.Size = new System.Drawing.Size(278, 20);
            this.clientTextEdit.TabIndex = 5;
            // 
            // clientCheckEdit
            // 
            this.clientCheckEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.criteriaBindingSource, "ClientKeywordEnable", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.clientCheckEdit.Location = new System.Drawing.Point(6, 128);
            this.clientCheckEdit.Margin = new System.Windows.Forms.Padding(4);
            this.clientCheckEdit.Name = "clientCheckEdit";
            this.clientCheckEdit.Properties.Caption = "&Client Keyword:";
            this.clientCheckEdit.Size = new System.Drawing.Size(175, 20);
            this.clientCheckEdit.TabIndex = 4;
            this.clientCheckEdit.CheckedChanged += new System.EventHandler(this.clientCheckBox_CheckedChanged);
            // 
            // divisionCheckEdit
            // 
            this.divisionCheckEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.criteriaBindingSource, "DivisionIDEnable", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.divisionCheckEdit.Location = new System.Drawing.Point(6, 160);
            this.divisionCheckEdit.Margin = new System.Windows.Forms.Padding(4);
            this.divisionCheckEdit.Name = "divisionCheckEdit";
            this.divisionCheckEdit.Properties.Caption = "&Division:";
            this.divisionCheckEdit.Size = new System.Drawing.Size(175, 20);
            this.divisionCheckEdit.TabIndex = 6;
            this.divisionCheckEdit.CheckedChanged += new System.EventHandler(this.divisionCheckBox_CheckedChanged);
            // 
            // divisionLookUpEdit
            // 
            this.divisionLookUpEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.criteriaBindingSource, "DivisionID", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.divisionLookUpEdit.Location = new System.Drawing.Point(189, 160);
            this.divisionLookUpEdit.Margin = new System.Windows.Forms.Padding(4);
            this.divisionLookUpEdit.Name = "divisionLookUpEdit";
            this.divisionLookUpEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.divisionLookUpEdit.Properties.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("DivisionName", "DivisionName", 86, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near, DevExpress.Data.ColumnSortOrder.None, DevExpress.Utils.DefaultBoolean.Default)});
            this.divisionLookUpEdit.Properties.DataSource = this.divisionBindingSource;
            this.divisionLookUpEdit.Properties.DisplayMember = "DivisionName";
            this.divisionLookUpEdit.Properties.NullText = "(All)";
            this.divisionLookUpEdit.Properties.ReadOnly = true;
            this.divisionLookUpEdit.Properties.ValueMember = "DivisionID";
            this.divisionLookUpEdit.Size = new System.Drawing.Size(278, 20);
            this.divisionLookUpEdit.TabIndex = 7;
            // 
            // divisionBindingSource
            // 
            this.divisionBindingSource.DataSource = typeof(LANBEREX.Infrastructure.Domain.Division);
            // 
            // sentDateCheckBox
            // 
            this.sentDateCheckBox.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.criteriaBindingSource, "SentDateEnable", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.sentDateCheckBox.Location = new System.Drawing.Point(501, 95);
            this.sentDateCheckBox.Margin = new System.Windows.Forms.Padding(4);
            this.sentDateCheckBox.Name = "sentDateCheckBox";
            this.sentDateCheckBox.Properties.Caption = "Sent Out Between:";
            this.sentDateCheckBox.Size = new System.Drawing.Size(175, 20);
            this.sentDateCheckBox.TabIndex = 18;
            this.sentDateCheckBox.CheckedChanged += new System.EventHandler(this.sentDateCheckBox_CheckedChanged);
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(808, 98);
            this.label1.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(36, 25);
            this.label1.TabIndex = 20;
            this.label1.Text = "and";
            // 
            // sentDateFromDateEdit
            // 
            this.sentDateFromDateEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.criteriaBindingSource, "SentDateFrom", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.sentDateFromDateEdit.EditValue = null;
            this.sentDateFromDateEdit.Location = new System.Drawing.Point(678, 95);
            this.sentDateFromDateEdit.Margin = new System.Windows.Forms.Padding(4);
            this.sentDateFromDateEdit.Name = "sentDateFromDateEdit";
            this.sentDateFromDateEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.sentDateFromDateEdit.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.sentDateFromDateEdit.Properties.ReadOnly = true;
            this.sentDateFromDateEdit.Size = new System.Drawing.Size(119, 20);
            this.sentDateFromDateEdit.TabIndex = 19;
            // 
            // sentDateToDateEdit
            // 
            this.sentDateToDateEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.criteriaBindingSource, "SentDateTo", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.sentDateToDateEdit.EditValue = null;
            this.sentDateToDateEdit.Location = new System.Drawing.Point(851, 95);
            this.sentDateToDateEdit.Margin = new System.Windows.Forms.Padding(4);
            this.sentDateToDateEdit.Name = "sentDateToDateEdit";
            this.sentDateToDateEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.sentDateToDateEdit.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.sentDateToDateEdit.Properties.ReadOnly = true;
            this.sentDateToDateEdit.Size = new System.Drawing.Size(119, 20);
            this.sentDateToDateEdit.TabIndex = 21;
            // 
            // excludeSentCheckEdit
            // 
            this.excludeSentCheckEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.criteriaBindingSource, "HideSent", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.excludeSentCheckEdit.Location = new System.Drawing.Point(501, 128);
            this.excludeSentCheckEdit.Margin = new System.Windows.Forms.Padding(4);
            this.excludeSentCheckEdit.Name = "excludeSentCheckEdit";
            this.excludeSentCheckEdit.Properties.Caption = "Hide Sent Invoices";
            this.excludeSentCheckEdit.Size = new System.Drawing.Size(175, 20);
            this.excludeSentCheckEdit.TabIndex = 22;
            this.excludeSentCheckEdit.CheckedChanged += new System.EventHandler(this.excludeSentCheckEdit_CheckedChanged);
            // 
            // statusCheckEdit
            // 
            this.statusCheckEdit.EditValue = true;
            this.statusCheckEdit.Location = new System.Drawing.Point(501, 30);
            this.statusCheckEdit.Margin = new System.Windows.Forms.Padding(4);
            this.statusCheckEdit.Name = "statusCheckEdit";
            this.statusCheckEdit.Properties.Caption = "Invoice &Status:";
            this.statusCheckEdit.Size = new System.Drawing.Size(150, 20);
            this.statusCheckEdit.TabIndex = 12;
            this.statusCheckEdit.CheckedChanged += new System.EventHandler(this.statusCheckEdit_CheckedChanged);
            // 
            // statusCheckedComboBoxEdit
            // 
            this.statusCheckedComboBoxEdit.EditValue = "";
            this.statusCheckedComboBoxEdit.Location = new System.Drawing.Point(678, 30);
            this.statusCheckedComboBoxEdit.Margin = new System.Windows.Forms.Padding(4);
            this.statusCheckedComboBoxEdit.Name = "statusCheckedComboBoxEdit";
            this.statusCheckedComboBoxEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.statusCheckedComboBoxEdit.Properties.DataSource = this.InvoiceStatusTypeInfoBindingSource;
            this.statusCheckedComboBoxEdit.Properties.DisplayMember = "DisplayName";
            this.statusCheckedComboBoxEdit.Properties.ValueMember = "InternalValue";
            this.statusCheckedComboBoxEdit.Size = new System.Drawing.Size(292, 20);
            this.statusCheckedComboBoxEdit.TabIndex = 13;
            this.statusCheckedComboBoxEdit.EditValueChanged += new System.EventHandler(this.statusCheckedComboBoxEdit_EditValueChanged);
            // 
            // InvoiceStatusTypeInfoBindingSource
            // 
            this.InvoiceStatusTypeInfoBindingSource.DataSource = typeof(LANBEREX.Accounting.Interface.Constants.InvoiceStatusTypeInfo);
            // 
            // excludeApprovedCheckEdit
            // 
            this.excludeApprovedCheckEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.criteriaBindingSource, "HideApproved", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.excludeApprovedCheckEdit.Location = new System.Drawing.Point(501, 192);
            this.excludeApprovedCheckEdit.Margin = new System.Windows.Forms.Padding(4);
            this.excludeApprovedCheckEdit.Name = "excludeApprovedCheckEdit";
            this.excludeApprovedCheckEdit.Properties.Caption = "Hide Approved Invoices";
            this.excludeApprovedCheckEdit.Size = new System.Drawing.Size(175, 20);
            this.excludeApprovedCheckEdit.TabIndex = 27;
            this.excludeApprovedCheckEdit.CheckedChanged += new System.EventHandler(this.excludeApprovedCheckEdit_CheckedChanged);
            // 
            // approvedDateToDateEdit
            // 
            this.approvedDateToDateEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.criteriaBindingSource, "ApprovedDateTo", true));
            this.approvedDateToDateEdit.EditValue = null;
            this.approvedDateToDateEdit.Location = new System.Drawing.Point(851, 160);
            this.approvedDateToDateEdit.Margin = new System.Windows.Forms.Padding(4);
            this.approvedDateToDateEdit.Name = "approvedDateToDateEdit";
            this.approvedDateToDateEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.approvedDateToDateEdit.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.approvedDateToDateEdit.Properties.ReadOnly = true;
            this.approvedDateToDateEdit.Size = new System.Drawing.Size(119, 20);
            this.approvedDateToDateEdit.TabIndex = 26;
            // 
            // approvedDateFromDateEdit
            // 
            this.approvedDateFromDateEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.criteriaBindingSource, "ApprovedDateFrom", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.approvedDateFromDateEdit.EditValue = null;
            this.approvedDateFromDateEdit.Location = new System.Drawing.Point(678, 161);
            this.approvedDateFromDateEdit.Margin = new System.Windows.Forms.Padding(4);
            this.approvedDateFromDateEdit.Name = "approvedDateFromDateEdit";
            this.approvedDateFromDateEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.approvedDateFromDateEdit.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.approvedDateFromDateEdit.Properties.ReadOnly = true;
            this.approvedDateFromDateEdit.Size = new System.Drawing.Size(119, 20);
            this.approvedDateFromDateEdit.TabIndex = 24;
            // 
            // approvedDateCheckEdit
            // 
            this.approvedDateCheckEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.criteriaBindingSource, "ApprovedDateEnable", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.approvedDateCheckEdit.Location = new System.Drawing.Point(501, 161);
            this.approvedDateCheckEdit.Margin = new System.Windows.Forms.Padding(4);
            this.approvedDateCheckEdit.Name = "approvedDateCheckEdit";
            this.approvedDateCheckEdit.Properties.Caption = "Approved Between:";
            this.approvedDateCheckEdit.Size = new System.Drawing.Size(175, 20);
            this.approvedDateCheckEdit.TabIndex = 23;
            this.approvedDateCheckEdit.CheckedChanged += new System.EventHandler(this.approvedDateCheckEdit_CheckedChanged);
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(808, 164);
            this.label2.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(36, 25);
            this.label2.TabIndex = 25;
            this.label2.Text = "and";
            // 
            // actingPersonCheckEdit
            // 
            this.actingPersonCheckEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.criteriaBindingSource, "ActingPersonIDEnable", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.actingPersonCheckEdit.Location = new System.Drawing.Point(6, 225);
            this.actingPersonCheckEdit.Margin = new System.Windows.Forms.Padding(4);
            this.actingPersonCheckEdit.Name = "actingPersonCheckEdit";
            this.actingPersonCheckEdit.Properties.Caption = "&Acting Person:";
            this.actingPersonCheckEdit.Size = new System.Drawing.Size(175, 20);
            this.actingPersonCheckEdit.TabIndex = 10;
            this.actingPersonCheckEdit.CheckedChanged += new System.EventHandler(this.actingPersonCheckEdit_CheckedChanged);
            // 
            // responsiblePersonCheckEdit
            // 
            this.responsiblePersonCheckEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.criteriaBindingSource, "ResponsiblePersonIDEnable", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.responsiblePersonCheckEdit.Location = new System.Drawing.Point(6, 192);
            this.responsiblePersonCheckEdit.Margin = new System.Windows.Forms.Padding(4);
            this.responsiblePersonCheckEdit.Name = "responsiblePersonCheckEdit";
            this.responsiblePersonCheckEdit.Properties.Caption = "&Responsible Person:";
            this.responsiblePersonCheckEdit.Size = new System.Drawing.Size(175, 20);
            this.responsiblePersonCheckEdit.TabIndex = 8;
            this.responsiblePersonCheckEdit.CheckedChanged += new System.EventHandler(this.responsiblePersonCheckEdit_CheckedChanged);
            // 
            // actingPersonButtonEdit
            // 
            this.actingPersonButtonEdit.Location = new System.Drawing.Point(189, 225);
            this.actingPersonButtonEdit.Margin = new System.Windows.Forms.Padding(4);
            this.actingPersonButtonEdit.Name = "actingPersonButtonEdit";
            this.actingPersonButtonEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.actingPersonButtonEdit.Properties.ReadOnly = true;
            this.actingPersonButtonEdit.Size = new System.Drawing.Size(278, 20);
            this.actingPersonButtonEdit.TabIndex = 11;
            // 
            // respPersonButtonEdit
            // 
            this.respPersonButtonEdit.Location = new System.Drawing.Point(189, 192);
            this.respPersonButtonEdit.Margin = new System.Windows.Forms.Padding(4);
            this.respPersonButtonEdit.Name = "respPersonButtonEdit";
            this.respPersonButtonEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.respPersonButtonEdit.Properties.ReadOnly = true;
            this.respPersonButtonEdit.Size = new System.Drawing.Size(278, 20);
            this.respPersonButtonEdit.TabIndex = 9;
            // 
            // showChildrenCheckEdit
            // 
            this.showChildrenCheckEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.criteriaBindingSource, "ShowChildren", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.showChildrenCheckEdit.Location = new System.Drawing.Point(501, 225);
            this.showChildrenCheckEdit.Margin = new System.Windows.Forms.Padding(4);
            this.showChildrenCheckEdit.Name = "showChildrenCheckEdit";
            this.showChildrenCheckEdit.Properties.Caption = "Show Child Invoices";
            this.showChildrenCheckEdit.Size = new System.Drawing.Size(175, 20);
            showChildrenToolTipTitleItem.Text = "Show Child Invoices";
            showChildrenToolTipItem.LeftIndent = 6;
            showChildrenSuperToolTip.Items.Add(showChildrenToolTipTitleItem);
            showChildrenSuperToolTip.Items.Add(showChildrenToolTipItem);
            this.showChildrenCheckEdit.SuperTip = showChildrenSuperToolTip;
            this.showChildrenCheckEdit.TabIndex = 27;
            this.showChildrenCheckEdit.CheckedChanged += new System.EventHandler(this.showChildrenCheckEdit_CheckedChanged);
            // 
            // amountCriteriaCheckBox
            // 
            this.amountCriteriaCheckBox.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.criteriaBindingSource, "AmountEnable", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.amountCriteriaCheckBox.Location = new System.Drawing.Point(6, 62);
            this.amountCriteriaCheckBox.Margin = new System.Windows.Forms.Padding(4);
            this.amountCriteriaCheckBox.Name = "amountCriteriaCheckBox";
            this.amountCriteriaCheckBox.Properties.Caption = "Amount Between";
            this.amountCriteriaCheckBox.Size = new System.Drawing.Size(136, 20);
            this.amountCriteriaCheckBox.TabIndex = 28;
            this.amountCriteriaCheckBox.CheckedChanged += new System.EventHandler(this.amountCriteriaCheckBox_CheckedChanged);
            // 
            // amountCriteriaPanel
            // 
            this.amountCriteriaPanel.AutoSize = true;
            this.amountCriteriaPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.amountCriteriaPanel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.amountCriteriaPanel.Controls.Add(this.maxAmountTextEdit);
            this.amountCriteriaPanel.Controls.Add(this.minAmountTextEdit);
            this.amountCriteriaPanel.Controls.Add(this.andLabel);
            this.amountCriteriaPanel.Enabled = false;
            this.amountCriteriaPanel.Location = new System.Drawing.Point(185, 60);
            this.amountCriteriaPanel.Margin = new System.Windows.Forms.Padding(4);
            this.amountCriteriaPanel.Name = "amountCriteriaPanel";
            this.amountCriteriaPanel.Size = new System.Drawing.Size(285, 26);
            this.amountCriteriaPanel.TabIndex = 29;
            // 
            // maxAmountTextEdit
            // 
            this.maxAmountTextEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.criteriaBindingSource, "AmountMax", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.maxAmountTextEdit.Location = new System.Drawing.Point(165, 2);
            this.maxAmountTextEdit.Margin = new System.Windows.Forms.Padding(4);
            this.maxAmountTextEdit.Name = "maxAmountTextEdit";
            this.maxAmountTextEdit.Properties.DisplayFormat.FormatString = "c2";
            this.maxAmountTextEdit.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.maxAmountTextEdit.Properties.EditFormat.FormatString = "f";
            this.maxAmountTextEdit.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.maxAmountTextEdit.Properties.MaskSettings.Set("MaskManagerType", typeof(DevExpress.Data.Mask.NumericMaskManager));
            this.maxAmountTextEdit.Properties.MaskSettings.Set("mask", "f");
            this.maxAmountTextEdit.Size = new System.Drawing.Size(116, 20);
            this.maxAmountTextEdit.TabIndex = 2;
            // 
            // minAmountTextEdit
            // 
            this.minAmountTextEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.criteriaBindingSource, "AmountMin", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.minAmountTextEdit.Location = new System.Drawing.Point(4, 2);
            this.minAmountTextEdit.Margin = new System.Windows.Forms.Padding(4);
            this.minAmountTextEdit.Name = "minAmountTextEdit";
            this.minAmountTextEdit.Properties.DisplayFormat.FormatString = "c2";
            this.minAmountTextEdit.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.minAmountTextEdit.Properties.EditFormat.FormatString = "f";
            this.minAmountTextEdit.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.minAmountTextEdit.Properties.MaskSettings.Set("MaskManagerType", typeof(DevExpress.Data.Mask.NumericMaskManager));
            this.minAmountTextEdit.Properties.MaskSettings.Set("mask", "f");
            this.minAmountTextEdit.Size = new System.Drawing.Size(124, 20);
            this.minAmountTextEdit.TabIndex = 0;
            // 
            // andLabel
            // 
            this.andLabel.Location = new System.Drawing.Point(135, 8);
            this.andLabel.Margin = new System.Windows.Forms.Padding(4);
            this.andLabel.Name = "andLabel";
            this.andLabel.Size = new System.Drawing.Size(18, 13);
            this.andLabel.TabIndex = 1;
            this.andLabel.Text = "and";
            // 
            // invoiceLabelsCheckedComboBoxEdit
            // 
            this.invoiceLabelsCheckedComboBoxEdit.EditValue = "";
            this.invoiceLabelsCheckedComboBoxEdit.Location = new System.Drawing.Point(1148, 79);
            this.invoiceLabelsCheckedComboBoxEdit.Margin = new System.Windows.Forms.Padding(4);
            this.invoiceLabelsCheckedComboBoxEdit.Name = "invoiceLabelsCheckedComboBoxEdit";
            this.invoiceLabelsCheckedComboBoxEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.invoiceLabelsCheckedComboBoxEdit.Properties.DataSource = this.invLabelsBindingSource;
            this.invoiceLabelsCheckedComboBoxEdit.Properties.DisplayMember = "Name";
            this.invoiceLabelsCheckedComboBoxEdit.Properties.ReadOnly = true;
            this.invoiceLabelsCheckedComboBoxEdit.Properties.ValueMember = "LabelID";
            this.invoiceLabelsCheckedComboBoxEdit.Size = new System.Drawing.Size(292, 20);
            this.invoiceLabelsCheckedComboBoxEdit.TabIndex = 31;
            this.invoiceLabelsCheckedComboBoxEdit.EditValueChanged += new System.EventHandler(this.invoiceLabelsCheckedComboBoxEdit_EditValueChanged);
            // 
            // invLabelsBindingSource
            // 
            this.invLabelsBindingSource.DataSource = typeof(LANBEREX.Infrastructure.Domain.Label);
            // 
            // invoiceLabelCheckEdit
            // 
            this.invoiceLabelCheckEdit.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.invoiceLabelCheckEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.criteriaBindingSource, "InvoiceLabelIdsEnable", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.invoiceLabelCheckEdit.Location = new System.Drawing.Point(999, 79);
            this.invoiceLabelCheckEdit.Margin = new System.Windows.Forms.Padding(4);
            this.invoiceLabelCheckEdit.Name = "invoiceLabelCheckEdit";
            this.invoiceLabelCheckEdit.Properties.Caption = "Invoice Label:";
            this.invoiceLabelCheckEdit.Size = new System.Drawing.Size(1051, 20);
            this.invoiceLabelCheckEdit.TabIndex = 30;
            this.invoiceLabelCheckEdit.CheckedChanged += new System.EventHandler(this.invoiceLabelCheckEdit_CheckedChanged);
            // 
            // clientPartnerButtonEdit
            // 
            this.clientPartnerButtonEdit.Location = new System.Drawing.Point(189, 258);
            this.clientPartnerButtonEdit.Margin = new System.Windows.Forms.Padding(4);
            this.clientPartnerButtonEdit.Name = "clientPartnerButtonEdit";
            this.clientPartnerButtonEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.clientPartnerButtonEdit.Properties.ReadOnly = true;
            this.clientPartnerButtonEdit.Size = new System.Drawing.Size(278, 20);
            this.clientPartnerButtonEdit.TabIndex = 31;
            // 
            // clientPartnerCheckEdit
            // 
            this.clientPartnerCheckEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.criteriaBindingSource, "ClientPartnerIDEnable", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.clientPartnerCheckEdit.Location = new System.Drawing.Point(6, 258);
            this.clientPartnerCheckEdit.Margin = new System.Windows.Forms.Padding(4);
            this.clientPartnerCheckEdit.Name = "clientPartnerCheckEdit";
            this.clientPartnerCheckEdit.Properties.Caption = "&Client Partner:";
            this.clientPartnerCheckEdit.Size = new System.Drawing.Size(175, 20);
            this.clientPartnerCheckEdit.TabIndex = 30;
            this.clientPartnerCheckEdit.CheckedChanged += new System.EventHandler(this.clientPartnerCheckEdit_CheckedChanged);
            // 
            // autoBillingScheduleBindingSource
            // 
            this.autoBillingScheduleBindingSource.DataSource = typeof(LANBEREX.Infrastructure.Domain.AutoBillingSchedule);
            // 
            // autoBillingPlanCheckEdit
            // 
            this.autoBillingPlanCheckEdit.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.autoBillingPlanCheckEdit.Location = new System.Drawing.Point(501, 258);
            this.autoBillingPlanCheckEdit.Name = "autoBillingPlanCheckEdit";
            this.autoBillingPlanCheckEdit.Properties.Caption = "Auto Billing Schedule:";
            this.autoBillingPlanCheckEdit.Size = new System.Drawing.Size(1051, 20);
            this.autoBillingPlanCheckEdit.TabIndex = 32;
            this.autoBillingPlanCheckEdit.CheckedChanged += new System.EventHandler(this.autoBillingPlanCheckEdit_CheckedChanged);
            // 
            // autoBillingPlanComboBoxEdit
            // 
            this.autoBillingPlanComboBoxEdit.EditValue = "";
            this.autoBillingPlanComboBoxEdit.Location = new System.Drawing.Point(678, 258);
            this.autoBillingPlanComboBoxEdit.Name = "autoBillingPlanComboBoxEdit";
            this.autoBillingPlanComboBoxEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.autoBillingPlanComboBoxEdit.Properties.ButtonsStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.autoBillingPlanComboBoxEdit.Properties.DataSource = this.autoBillingScheduleBindingSource;
            this.autoBillingPlanComboBoxEdit.Properties.DisplayMember = "BillingScheduleName";
            this.autoBillingPlanComboBoxEdit.Properties.ReadOnly = true;
            this.autoBillingPlanComboBoxEdit.Properties.ValueMember = "AutoBillingScheduleID";
            this.autoBillingPlanComboBoxEdit.Size = new System.Drawing.Size(292, 20);
            this.autoBillingPlanComboBoxEdit.TabIndex = 33;
            this.autoBillingPlanComboBoxEdit.EditValueChanged += new System.EventHandler(this.autoBillingPlanCheckedComboBoxEdit_EditValueChanged);
            // 
            // matterLabelsCheckedComboBoxEdit
            // 
            this.matterLabelsCheckedComboBoxEdit.EditValue = "";
            this.matterLabelsCheckedComboBoxEdit.Location = new System.Drawing.Point(1148, 128);
            this.matterLabelsCheckedComboBoxEdit.Margin = new System.Windows.Forms.Padding(4);
            this.matterLabelsCheckedComboBoxEdit.Name = "matterLabelsCheckedComboBoxEdit";
            this.matterLabelsCheckedComboBoxEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.matterLabelsCheckedComboBoxEdit.Properties.DataSource = this.matterLabelsBindingSource;
            this.matterLabelsCheckedComboBoxEdit.Properties.DisplayMember = "Name";
            this.matterLabelsCheckedComboBoxEdit.Properties.ReadOnly = true;
            this.matterLabelsCheckedComboBoxEdit.Properties.ValueMember = "LabelID";
            this.matterLabelsCheckedComboBoxEdit.Size = new System.Drawing.Size(292, 20);
            this.matterLabelsCheckedComboBoxEdit.TabIndex = 33;
            this.matterLabelsCheckedComboBoxEdit.EditValueChanged += new System.EventHandler(this.matterLabelsCheckedComboBoxEdit_EditValueChanged);
            // 
            // matterLabelsBindingSource
            // 
            this.matterLabelsBindingSource.DataSource = typeof(LANBEREX.Infrastructure.Domain.Label);
            // 
            // matterLabelCheckEdit
            // 
            this.matterLabelCheckEdit.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.matterLabelCheckEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.criteriaBindingSource, "MatterLabelIdsEnable", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.matterLabelCheckEdit.Location = new System.Drawing.Point(999, 128);
            this.matterLabelCheckEdit.Margin = new System.Windows.Forms.Padding(4);
            this.matterLabelCheckEdit.Name = "matterLabelCheckEdit";
            this.matterLabelCheckEdit.Properties.Caption = "Matter Label:";
            this.matterLabelCheckEdit.Size = new System.Drawing.Size(1051, 20);
            this.matterLabelCheckEdit.TabIndex = 32;
            this.matterLabelCheckEdit.CheckedChanged += new System.EventHandler(this.matterLabelCheckEdit_CheckedChanged_1);
            // 
            // clientLabelsCheckedComboBoxEdit
            // 
            this.clientLabelsCheckedComboBoxEdit.EditValue = "";
            this.clientLabelsCheckedComboBoxEdit.Location = new System.Drawing.Point(1148, 160);
            this.clientLabelsCheckedComboBoxEdit.Margin = new System.Windows.Forms.Padding(4);
            this.clientLabelsCheckedComboBoxEdit.Name = "clientLabelsCheckedComboBoxEdit";
            this.clientLabelsCheckedComboBoxEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.clientLabelsCheckedComboBoxEdit.Properties.DataSource = this.clientLabelsBindingSource;
            this.clientLabelsCheckedComboBoxEdit.Properties.DisplayMember = "Name";
            this.clientLabelsCheckedComboBoxEdit.Properties.ReadOnly = true;
            this.clientLabelsCheckedComboBoxEdit.Properties.ValueMember = "LabelID";
            this.clientLabelsCheckedComboBoxEdit.Size = new System.Drawing.Size(292, 20);
            this.clientLabelsCheckedComboBoxEdit.TabIndex = 35;
            this.clientLabelsCheckedComboBoxEdit.EditValueChanged += new System.EventHandler(this.clientLabelsCheckedComboBoxEdit_EditValueChanged);
            // 
            // clientLabelsBindingSource
            // 
            this.clientLabelsBindingSource.DataSource = typeof(LANBEREX.Infrastructure.Domain.Label);
            // 
            // clientLabelCheckEdit
            // 
            this.clientLabelCheckEdit.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.clientLabelCheckEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.criteriaBindingSource, "ClientLabelIdsEnable", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.clientLabelCheckEdit.Location = new System.Drawing.Point(999, 160);
            this.clientLabelCheckEdit.Margin = new System.Windows.Forms.Padding(4);
            this.clientLabelCheckEdit.Name = "clientLabelCheckEdit";
            this.clientLabelCheckEdit.Properties.Caption = "Client Label:";
            this.clientLabelCheckEdit.Size = new System.Drawing.Size(1051, 20);
            this.clientLabelCheckEdit.TabIndex = 34;
            this.clientLabelCheckEdit.CheckedChanged += new System.EventHandler(this.clientLabelCheckEdit_CheckedChanged);
            // 
            // creditControllerCheckEdit
            // 
            this.creditControllerCheckEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.criteriaBindingSource, "CreditController", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.creditControllerCheckEdit.Location = new System.Drawing.Point(999, 208);
            this.creditControllerCheckEdit.Margin = new System.Windows.Forms.Padding(4);
            this.creditControllerCheckEdit.Name = "creditControllerCheckEdit";
            this.creditControllerCheckEdit.Properties.Caption = "Credit Controller:";
            this.creditControllerCheckEdit.Size = new System.Drawing.Size(175, 20);
            creditControllerToolTipItem.Text = "Show items for a given credit controller";
            creditControllerSuperToolTip.Items.Add(creditControllerToolTipItem);
            this.creditControllerCheckEdit.SuperTip = creditControllerSuperToolTip;
            this.creditControllerCheckEdit.TabIndex = 30;
            this.creditControllerCheckEdit.CheckedChanged += new System.EventHandler(this.creditControllerCheckEdit_CheckedChanged);
            // 
            // instalmentInvoicesOnlyCheckEdit
            // 
            this.instalmentInvoicesOnlyCheckEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.criteriaBindingSource, "InstalmentInvoicesOnly", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.instalmentInvoicesOnlyCheckEdit.Location = new System.Drawing.Point(999, 32);
            this.instalmentInvoicesOnlyCheckEdit.Margin = new System.Windows.Forms.Padding(4);
            this.instalmentInvoicesOnlyCheckEdit.Name = "instalmentInvoicesOnlyCheckEdit";
            this.instalmentInvoicesOnlyCheckEdit.Properties.Caption = "Instalment Invoices Only";
            this.instalmentInvoicesOnlyCheckEdit.Size = new System.Drawing.Size(175, 20);
            instalmentToolTipItem.Text = "Show items for a given credit controller";
            instalmentSuperToolTip.Items.Add(instalmentToolTipItem);
            this.instalmentInvoicesOnlyCheckEdit.SuperTip = instalmentSuperToolTip;
            this.instalmentInvoicesOnlyCheckEdit.TabIndex = 32;
            // 
            // propertyBindingSource
            // 
            this.propertyBindingSource.DataSource = typeof(LANBEREX.Infrastructure.Interface.EnumInfo);
            // 
            // creditControllerComboBoxEdit
            // 
            this.creditControllerComboBoxEdit.Location = new System.Drawing.Point(1148, 208);
            this.creditControllerComboBoxEdit.Margin = new System.Windows.Forms.Padding(4);
            this.creditControllerComboBoxEdit.Name = "creditControllerComboBoxEdit";
            this.creditControllerComboBoxEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.creditControllerComboBoxEdit.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            this.creditControllerComboBoxEdit.Size = new System.Drawing.Size(292, 20);
            // 
            // numberOfInvoicesCheckEdit
            // 
            this.numberOfInvoicesCheckEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.criteriaBindingSource, "NumberOfInvoicesEnable", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.numberOfInvoicesCheckEdit.Location = new System.Drawing.Point(6, 291);
            this.numberOfInvoicesCheckEdit.Margin = new System.Windows.Forms.Padding(6);
            this.numberOfInvoicesCheckEdit.Name = "numberOfInvoicesCheckEdit";
            this.numberOfInvoicesCheckEdit.Properties.Caption = "&Number of Invoices:";
            this.numberOfInvoicesCheckEdit.Size = new System.Drawing.Size(187, 27);
            this.numberOfInvoicesCheckEdit.TabIndex = 38;
            this.numberOfInvoicesCheckEdit.Checked = true;
            this.numberOfInvoicesCheckEdit.CheckedChanged += new System.EventHandler(this.numberOfInvoicesCheckEdit_CheckedChanged);
            // 
            // numberOfInvoicesTextEdit
            // 
            this.numberOfInvoicesTextEdit.Location = new System.Drawing.Point(189, 291);
            this.numberOfInvoicesTextEdit.Margin = new System.Windows.Forms.Padding(4);
            this.numberOfInvoicesTextEdit.Name = "numberOfInvoicesTextEdit";
            this.numberOfInvoicesTextEdit.Properties.ReadOnly = false;
            this.numberOfInvoicesTextEdit.Properties.Mask.EditMask = "n0";
            this.numberOfInvoicesTextEdit.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
            this.numberOfInvoicesTextEdit.Properties.Mask.UseMaskAsDisplayFormat = true;
            this.numberOfInvoicesTextEdit.Size = new System.Drawing.Size(278, 20);
            this.numberOfInvoicesTextEdit.TabIndex = 39;
            // 
            // InvoiceSearchBarView
            // 
            this.AdvancedOptionsVisible = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Margin = new System.Windows.Forms.Padding(5);
            this.MinimumSize = new System.Drawing.Size(62, 34);
            this.Name = "InvoiceSearchBarView";
            this.Padding = new System.Windows.Forms.Padding(4);
            this.Size = new System.Drawing.Size(1512, 352);
            ((System.ComponentModel.ISupportInitialize)(this.advancedPanel)).EndInit();
            this.advancedPanel.ResumeLayout(false);
            this.advancedPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.invoiceDateFromDateEdit.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.invoiceDateFromDateEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.criteriaBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.invoiceDateCheckBox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.invoiceNumberTextBox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.invoiceNumberCheckBox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.invoiceDateToDateEdit.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.invoiceDateToDateEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.matterNumberCheckBox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.matterNumberTextBox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem11)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.clientTextEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.clientCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.divisionCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.divisionLookUpEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.divisionBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sentDateCheckBox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sentDateFromDateEdit.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sentDateFromDateEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sentDateToDateEdit.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sentDateToDateEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.excludeSentCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.statusCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.statusCheckedComboBoxEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.InvoiceStatusTypeInfoBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.excludeApprovedCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.approvedDateToDateEdit.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.approvedDateToDateEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.approvedDateFromDateEdit.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.approvedDateFromDateEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.approvedDateCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.actingPersonCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.responsiblePersonCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.actingPersonButtonEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.respPersonButtonEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.showChildrenCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.amountCriteriaCheckBox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.amountCriteriaPanel)).EndInit();
            this.amountCriteriaPanel.ResumeLayout(false);
            this.amountCriteriaPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.maxAmountTextEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.minAmountTextEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.invoiceLabelsCheckedComboBoxEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.invLabelsBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.invoiceLabelCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.clientPartnerButtonEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.clientPartnerCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.autoBillingScheduleBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.autoBillingPlanCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.autoBillingPlanComboBoxEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.matterLabelsCheckedComboBoxEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.matterLabelsBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.matterLabelCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.clientLabelsCheckedComboBoxEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.clientLabelsBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.clientLabelCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.creditControllerCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.instalmentInvoicesOnlyCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.propertyBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.creditControllerComboBoxEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numberOfInvoicesCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numberOfInvoicesTextEdit.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.BindingSource propertyBindingSource;
        private System.Windows.Forms.BindingSource criteriaBindingSource;
        private System.Windows.Forms.Label issueDateToLabel;
        private DevExpress.XtraEditors.DateEdit invoiceDateFromDateEdit;
        private DevExpress.XtraEditors.DateEdit invoiceDateToDateEdit;
        private System.Windows.Forms.BindingSource InvoiceStatusTypeInfoBindingSource;
        private DevExpress.XtraEditors.CheckEdit invoiceDateCheckBox;
        private DevExpress.XtraEditors.TextEdit invoiceNumberTextBox;
        private DevExpress.XtraEditors.CheckEdit invoiceNumberCheckBox;
        private DevExpress.XtraEditors.CheckEdit matterNumberCheckBox;
        private DevExpress.XtraEditors.TextEdit matterNumberTextBox;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem11;
        private DevExpress.XtraEditors.CheckEdit clientCheckEdit;
        private DevExpress.XtraEditors.TextEdit clientTextEdit;
        private DevExpress.XtraEditors.CheckEdit divisionCheckEdit;
        private DevExpress.XtraEditors.LookUpEdit divisionLookUpEdit;
        private System.Windows.Forms.BindingSource divisionBindingSource;
        private DevExpress.XtraEditors.CheckEdit sentDateCheckBox;
        private System.Windows.Forms.Label label1;
        private DevExpress.XtraEditors.DateEdit sentDateToDateEdit;
        private DevExpress.XtraEditors.DateEdit sentDateFromDateEdit;
        private DevExpress.XtraEditors.CheckEdit excludeSentCheckEdit;
        private DevExpress.XtraEditors.CheckEdit statusCheckEdit;
        private DevExpress.XtraEditors.CheckedComboBoxEdit statusCheckedComboBoxEdit;
        private DevExpress.XtraEditors.CheckEdit excludeApprovedCheckEdit;
        private DevExpress.XtraEditors.DateEdit approvedDateToDateEdit;
        private DevExpress.XtraEditors.DateEdit approvedDateFromDateEdit;
        private DevExpress.XtraEditors.CheckEdit approvedDateCheckEdit;
        private System.Windows.Forms.Label label2;
        private DevExpress.XtraEditors.CheckEdit responsiblePersonCheckEdit;
        private DevExpress.XtraEditors.CheckEdit actingPersonCheckEdit;
        private DevExpress.XtraEditors.ButtonEdit actingPersonButtonEdit;
        private DevExpress.XtraEditors.ButtonEdit respPersonButtonEdit;
        private DevExpress.XtraEditors.CheckEdit showChildrenCheckEdit;
        private DevExpress.XtraEditors.CheckEdit amountCriteriaCheckBox;
        private DevExpress.XtraEditors.PanelControl amountCriteriaPanel;
        private DevExpress.XtraEditors.TextEdit maxAmountTextEdit;
        private DevExpress.XtraEditors.TextEdit minAmountTextEdit;
        private DevExpress.XtraEditors.LabelControl andLabel;
        private DevExpress.XtraEditors.ButtonEdit clientPartnerButtonEdit;
        private DevExpress.XtraEditors.CheckEdit clientPartnerCheckEdit;
        private DevExpress.XtraEditors.CheckedComboBoxEdit invoiceLabelsCheckedComboBoxEdit;
        private DevExpress.XtraEditors.CheckEdit invoiceLabelCheckEdit;
        private System.Windows.Forms.BindingSource invLabelsBindingSource;
        private DevExpress.XtraEditors.CheckedComboBoxEdit clientLabelsCheckedComboBoxEdit;
        private DevExpress.XtraEditors.CheckEdit clientLabelCheckEdit;
        private DevExpress.XtraEditors.CheckedComboBoxEdit matterLabelsCheckedComboBoxEdit;
        private DevExpress.XtraEditors.CheckEdit matterLabelCheckEdit;
        private System.Windows.Forms.BindingSource matterLabelsBindingSource;
        private System.Windows.Forms.BindingSource clientLabelsBindingSource;
        private DevExpress.XtraEditors.CheckEdit creditControllerCheckEdit;
        private DevExpress.XtraEditors.CheckEdit instalmentInvoicesOnlyCheckEdit;
        private DevExpress.XtraEditors.ComboBoxEdit creditControllerComboBoxEdit;
        private System.Windows.Forms.BindingSource autoBillingScheduleBindingSource;
        private DevExpress.XtraEditors.CheckEdit autoBillingPlanCheckEdit;
        private DevExpress.XtraEditors.CheckedComboBoxEdit autoBillingPlanComboBoxEdit;
        private DevExpress.XtraEditors.CheckEdit numberOfInvoicesCheckEdit;
        private DevExpress.XtraEditors.TextEdit numberOfInvoicesTextEdit;
    }
}

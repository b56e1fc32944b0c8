namespace LANBEREX.SmartClient.Accounting.Views
{
    partial class PrintStatementSearchBarView
    {
        private System.ComponentModel.IContainer components = null;

        private DevExpress.XtraEditors.CheckEdit outstandingInvoicesCheckBox;
        private DevExpress.XtraEditors.CheckEdit clientNameContainingCheckBox;
        private DevExpress.XtraEditors.CheckEdit lastStatementCheckBox;
        private DevExpress.XtraEditors.TextEdit clientNameContainingTextBox;
        private System.Windows.Forms.BindingSource criteriaBindingSource;
        private DevExpress.XtraEditors.CheckEdit showClosedInvoicesCheckBox;
        private DevExpress.XtraEditors.DateEdit invoiceDateToDateEdit;
        private System.Windows.Forms.Label issueDateToLabel;
        private DevExpress.XtraEditors.DateEdit invoiceDateFromDateEdit;
        private DevExpress.XtraEditors.CheckEdit includeAllOutstandingCheckEdit;
        private DevExpress.XtraEditors.DateEdit lastStatementDateEdit;
        private DevExpress.XtraEditors.PanelControl invoiceDatePanelControl1;
        private DevExpress.XtraEditors.PanelControl searchControlsPanel;
        private DevExpress.XtraEditors.PanelControl contextPanelControl;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.LabelControl contextMatterValueLabel;
        private DevExpress.XtraEditors.LabelControl contextClientValueLabel;
        private DevExpress.XtraEditors.CheckEdit includeMatterSummaryCheckEdit;
        private DevExpress.XtraEditors.LookUpEdit divisionLookUpEdit;
        private DevExpress.XtraEditors.CheckEdit divisionCheckEdit;
        private System.Windows.Forms.BindingSource divisionBindingSource;
        private DevExpress.XtraEditors.ButtonEdit actingButtonEdit;
        private DevExpress.XtraEditors.ButtonEdit responsibleButtonEdit;
        private DevExpress.XtraEditors.CheckEdit actingCheckEdit;
        private DevExpress.XtraEditors.CheckEdit responsibleCheckEdit;
        private DevExpress.XtraEditors.SpinEdit dateRange3SpinEdit;
        private DevExpress.XtraEditors.SpinEdit dateRange2SpinEdit;
        private DevExpress.XtraEditors.SpinEdit dateRange1SpinEdit;
        private DevExpress.XtraEditors.CheckEdit dateRangeCheckEdit;
        private DevExpress.XtraEditors.LabelControl labelControl3;
        private DevExpress.XtraEditors.LookUpEdit templateLookUpEdit;
        private System.Windows.Forms.BindingSource invoiceTemplatesBindingSource;
        private DevExpress.XtraEditors.DateEdit debtorsAsAtDateEdit;
        private DevExpress.XtraEditors.CheckEdit debtorsAsAtCheckEdit;
        private DevExpress.XtraEditors.CheckEdit creditControllerCheckEdit;
        private DevExpress.XtraEditors.ComboBoxEdit creditControllerComboBoxEdit;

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
            this.clientNameContainingTextBox = new DevExpress.XtraEditors.TextEdit();
            this.outstandingInvoicesCheckBox = new DevExpress.XtraEditors.CheckEdit();
            this.lastStatementCheckBox = new DevExpress.XtraEditors.CheckEdit();
            this.clientNameContainingCheckBox = new DevExpress.XtraEditors.CheckEdit();
            this.showClosedInvoicesCheckBox = new DevExpress.XtraEditors.CheckEdit();
            this.invoiceDateToDateEdit = new DevExpress.XtraEditors.DateEdit();
            this.issueDateToLabel = new System.Windows.Forms.Label();
            this.invoiceDateFromDateEdit = new DevExpress.XtraEditors.DateEdit();
            this.includeAllOutstandingCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.lastStatementDateEdit = new DevExpress.XtraEditors.DateEdit();
            this.invoiceDatePanelControl1 = new DevExpress.XtraEditors.PanelControl();
            this.searchControlsPanel = new DevExpress.XtraEditors.PanelControl();
            this.actingButtonEdit = new DevExpress.XtraEditors.ButtonEdit();
            this.responsibleButtonEdit = new DevExpress.XtraEditors.ButtonEdit();
            this.actingCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.responsibleCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.contextPanelControl = new DevExpress.XtraEditors.PanelControl();
            this.contextMatterValueLabel = new DevExpress.XtraEditors.LabelControl();
            this.contextClientValueLabel = new DevExpress.XtraEditors.LabelControl();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.includeMatterSummaryCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.criteriaBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.divisionCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.divisionLookUpEdit = new DevExpress.XtraEditors.LookUpEdit();
            this.divisionBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.dateRange3SpinEdit = new DevExpress.XtraEditors.SpinEdit();
            this.dateRange2SpinEdit = new DevExpress.XtraEditors.SpinEdit();
            this.dateRange1SpinEdit = new DevExpress.XtraEditors.SpinEdit();
            this.dateRangeCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
            this.templateLookUpEdit = new DevExpress.XtraEditors.LookUpEdit();
            this.invoiceTemplatesBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.debtorsAsAtCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.debtorsAsAtDateEdit = new DevExpress.XtraEditors.DateEdit();
            this.creditControllerCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.creditControllerComboBoxEdit = new DevExpress.XtraEditors.ComboBoxEdit();
            ((System.ComponentModel.ISupportInitialize)(this.advancedPanel)).BeginInit();
            this.advancedPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.clientNameContainingTextBox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.outstandingInvoicesCheckBox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lastStatementCheckBox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.clientNameContainingCheckBox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.showClosedInvoicesCheckBox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.invoiceDateToDateEdit.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.invoiceDateToDateEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.invoiceDateFromDateEdit.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.invoiceDateFromDateEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.includeAllOutstandingCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lastStatementDateEdit.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lastStatementDateEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.invoiceDatePanelControl1)).BeginInit();
            this.invoiceDatePanelControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.searchControlsPanel)).BeginInit();
            this.searchControlsPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.actingButtonEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.responsibleButtonEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.actingCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.responsibleCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.contextPanelControl)).BeginInit();
            this.contextPanelControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.includeMatterSummaryCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.criteriaBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.divisionCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.divisionLookUpEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.divisionBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateRange3SpinEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateRange2SpinEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateRange1SpinEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateRangeCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.templateLookUpEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.invoiceTemplatesBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.debtorsAsAtCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.debtorsAsAtDateEdit.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.debtorsAsAtDateEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.creditControllerCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.creditControllerComboBoxEdit.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // advancedPanel
            // 
            this.advancedPanel.AppearanceCaption.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point);
            this.advancedPanel.AppearanceCaption.Options.UseFont = true;
            this.advancedPanel.Controls.Add(this.creditControllerComboBoxEdit);
            this.advancedPanel.Controls.Add(this.creditControllerCheckEdit);
            this.advancedPanel.Controls.Add(this.templateLookUpEdit);
            this.advancedPanel.Controls.Add(this.labelControl3);
            this.advancedPanel.Controls.Add(this.dateRange3SpinEdit);
            this.advancedPanel.Controls.Add(this.debtorsAsAtDateEdit);
            this.advancedPanel.Controls.Add(this.dateRange2SpinEdit);
            this.advancedPanel.Controls.Add(this.dateRange1SpinEdit);
            this.advancedPanel.Controls.Add(this.debtorsAsAtCheckEdit);
            this.advancedPanel.Controls.Add(this.dateRangeCheckEdit);
            this.advancedPanel.Controls.Add(this.searchControlsPanel);
            this.advancedPanel.Controls.Add(this.divisionLookUpEdit);
            this.advancedPanel.Controls.Add(this.divisionCheckEdit);
            this.advancedPanel.Controls.Add(this.outstandingInvoicesCheckBox);
            this.advancedPanel.Controls.Add(this.invoiceDatePanelControl1);
            this.advancedPanel.Controls.Add(this.includeAllOutstandingCheckEdit);
            this.advancedPanel.Controls.Add(this.includeMatterSummaryCheckEdit);
            this.advancedPanel.Controls.Add(this.showClosedInvoicesCheckBox);
            this.advancedPanel.Controls.Add(this.contextPanelControl);
            this.advancedPanel.Location = new System.Drawing.Point(3, 3);
            this.advancedPanel.Size = new System.Drawing.Size(1188, 161);
            this.advancedPanel.TabIndex = 0;
            this.advancedPanel.Text = "Filter";
            this.advancedPanel.Controls.SetChildIndex(this.contextPanelControl, 0);
            this.advancedPanel.Controls.SetChildIndex(this.showClosedInvoicesCheckBox, 0);
            this.advancedPanel.Controls.SetChildIndex(this.includeMatterSummaryCheckEdit, 0);
            this.advancedPanel.Controls.SetChildIndex(this.includeAllOutstandingCheckEdit, 0);
            this.advancedPanel.Controls.SetChildIndex(this.invoiceDatePanelControl1, 0);
            this.advancedPanel.Controls.SetChildIndex(this.outstandingInvoicesCheckBox, 0);
            this.advancedPanel.Controls.SetChildIndex(this.divisionCheckEdit, 0);
            this.advancedPanel.Controls.SetChildIndex(this.divisionLookUpEdit, 0);
            this.advancedPanel.Controls.SetChildIndex(this.searchControlsPanel, 0);
            this.advancedPanel.Controls.SetChildIndex(this.dateRangeCheckEdit, 0);
            this.advancedPanel.Controls.SetChildIndex(this.debtorsAsAtCheckEdit, 0);
            this.advancedPanel.Controls.SetChildIndex(this.dateRange1SpinEdit, 0);
            this.advancedPanel.Controls.SetChildIndex(this.dateRange2SpinEdit, 0);
            this.advancedPanel.Controls.SetChildIndex(this.debtorsAsAtDateEdit, 0);
            this.advancedPanel.Controls.SetChildIndex(this.dateRange3SpinEdit, 0);
            this.advancedPanel.Controls.SetChildIndex(this.labelControl3, 0);
            this.advancedPanel.Controls.SetChildIndex(this.templateLookUpEdit, 0);
            this.advancedPanel.Controls.SetChildIndex(this.creditControllerCheckEdit, 0);
            this.advancedPanel.Controls.SetChildIndex(this.creditControllerComboBoxEdit, 0);
            // 
            // clientNameContainingTextBox
            // 
            this.clientNameContainingTextBox.Location = new System.Drawing.Point(196, 0);
            this.clientNameContainingTextBox.Name = "clientNameContainingTextBox";
            this.clientNameContainingTextBox.Size = new System.Drawing.Size(172, 20);
            this.clientNameContainingTextBox.TabIndex = 1;
            // 
            // outstandingInvoicesCheckBox
            // 
            this.outstandingInvoicesCheckBox.Location = new System.Drawing.Point(392, 54);
            this.outstandingInvoicesCheckBox.Name = "outstandingInvoicesCheckBox";
            this.outstandingInvoicesCheckBox.Properties.Caption = "Show only invoices dated:";
            this.outstandingInvoicesCheckBox.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
            this.outstandingInvoicesCheckBox.Properties.RadioGroupIndex = 1;
            this.outstandingInvoicesCheckBox.Size = new System.Drawing.Size(156, 20);
            this.outstandingInvoicesCheckBox.TabIndex = 5;
            this.outstandingInvoicesCheckBox.TabStop = false;
            this.outstandingInvoicesCheckBox.CheckedChanged += new System.EventHandler(this.outstandingInvoicesCheckBox_CheckedChanged);
            // 
            // lastStatementCheckBox
            // 
            this.lastStatementCheckBox.Location = new System.Drawing.Point(5, 26);
            this.lastStatementCheckBox.Name = "lastStatementCheckBox";
            this.lastStatementCheckBox.Properties.Caption = "Last statement generated before:";
            this.lastStatementCheckBox.Size = new System.Drawing.Size(185, 20);
            this.lastStatementCheckBox.TabIndex = 2;
            this.lastStatementCheckBox.EditValueChanged += new System.EventHandler(this.lastStatementCheckBox_CheckedChanged);
            // 
            // clientNameContainingCheckBox
            // 
            this.clientNameContainingCheckBox.Location = new System.Drawing.Point(5, 0);
            this.clientNameContainingCheckBox.Name = "clientNameContainingCheckBox";
            this.clientNameContainingCheckBox.Properties.Caption = "Client name containing:";
            this.clientNameContainingCheckBox.Size = new System.Drawing.Size(175, 20);
            this.clientNameContainingCheckBox.TabIndex = 0;
            this.clientNameContainingCheckBox.EditValueChanged += new System.EventHandler(this.clientNameContainingCheckBox_CheckedChanged);
            // 
            // showClosedInvoicesCheckBox
            // 
            this.showClosedInvoicesCheckBox.Location = new System.Drawing.Point(554, 131);
            this.showClosedInvoicesCheckBox.Name = "showClosedInvoicesCheckBox";
            this.showClosedInvoicesCheckBox.Properties.Caption = "Include closed invoices";
            this.showClosedInvoicesCheckBox.Size = new System.Drawing.Size(168, 20);
            this.showClosedInvoicesCheckBox.TabIndex = 14;
            // 
            // invoiceDateToDateEdit
            // 
            this.invoiceDateToDateEdit.EditValue = new System.DateTime(2014, 8, 15, 16, 41, 47, 175);
            this.invoiceDateToDateEdit.Location = new System.Drawing.Point(107, 0);
            this.invoiceDateToDateEdit.Name = "invoiceDateToDateEdit";
            this.invoiceDateToDateEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.invoiceDateToDateEdit.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.invoiceDateToDateEdit.Properties.Mask.EditMask = "dd/MM/yyyy";
            this.invoiceDateToDateEdit.Size = new System.Drawing.Size(82, 20);
            this.invoiceDateToDateEdit.TabIndex = 2;
            // 
            // issueDateToLabel
            // 
            this.issueDateToLabel.Location = new System.Drawing.Point(87, 4);
            this.issueDateToLabel.Name = "issueDateToLabel";
            this.issueDateToLabel.Size = new System.Drawing.Size(18, 16);
            this.issueDateToLabel.TabIndex = 1;
            this.issueDateToLabel.Text = "to";
            // 
            // invoiceDateFromDateEdit
            // 
            this.invoiceDateFromDateEdit.EditValue = new System.DateTime(2014, 8, 15, 16, 41, 30, 982);
            this.invoiceDateFromDateEdit.Location = new System.Drawing.Point(0, 0);
            this.invoiceDateFromDateEdit.Name = "invoiceDateFromDateEdit";
            this.invoiceDateFromDateEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.invoiceDateFromDateEdit.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.invoiceDateFromDateEdit.Properties.DisplayFormat.FormatString = "dd/MM/yyyy";
            this.invoiceDateFromDateEdit.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.invoiceDateFromDateEdit.Properties.EditFormat.FormatString = "dd/MM/yyyy";
            this.invoiceDateFromDateEdit.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.invoiceDateFromDateEdit.Properties.Mask.EditMask = "dd/MM/yyyy";
            this.invoiceDateFromDateEdit.Size = new System.Drawing.Size(84, 20);
            this.invoiceDateFromDateEdit.TabIndex = 0;
            // 
            // includeAllOutstandingCheckEdit
            // 
            this.includeAllOutstandingCheckEdit.EditValue = true;
            this.includeAllOutstandingCheckEdit.Location = new System.Drawing.Point(392, 29);
            this.includeAllOutstandingCheckEdit.Name = "includeAllOutstandingCheckEdit";
            this.includeAllOutstandingCheckEdit.Properties.Caption = "Include all outstanding invoices irrespective of invoice date";
            this.includeAllOutstandingCheckEdit.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
            this.includeAllOutstandingCheckEdit.Properties.RadioGroupIndex = 1;
            this.includeAllOutstandingCheckEdit.Size = new System.Drawing.Size(307, 20);
            this.includeAllOutstandingCheckEdit.TabIndex = 4;
            this.includeAllOutstandingCheckEdit.CheckedChanged += new System.EventHandler(this.includeAllOutstandingCheckEdit_CheckedChanged);
            // 
            // lastStatementDateEdit
            // 
            this.lastStatementDateEdit.EditValue = null;
            this.lastStatementDateEdit.Enabled = false;
            this.lastStatementDateEdit.Location = new System.Drawing.Point(196, 25);
            this.lastStatementDateEdit.Name = "lastStatementDateEdit";
            this.lastStatementDateEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.lastStatementDateEdit.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.lastStatementDateEdit.Properties.DisplayFormat.FormatString = "dd/MM/yyyy";
            this.lastStatementDateEdit.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.lastStatementDateEdit.Properties.EditFormat.FormatString = "dd/MM/yyyy";
            this.lastStatementDateEdit.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.lastStatementDateEdit.Properties.Mask.EditMask = "dd/MM/yyyy";
            this.lastStatementDateEdit.Size = new System.Drawing.Size(84, 20);
            this.lastStatementDateEdit.TabIndex = 3;
            // 
            // invoiceDatePanelControl1
            // 
            this.invoiceDatePanelControl1.AutoSize = true;
            this.invoiceDatePanelControl1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.invoiceDatePanelControl1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.invoiceDatePanelControl1.Controls.Add(this.invoiceDateFromDateEdit);
            this.invoiceDatePanelControl1.Controls.Add(this.issueDateToLabel);
            this.invoiceDatePanelControl1.Controls.Add(this.invoiceDateToDateEdit);
            this.invoiceDatePanelControl1.Location = new System.Drawing.Point(554, 54);
            this.invoiceDatePanelControl1.Name = "invoiceDatePanelControl1";
            this.invoiceDatePanelControl1.Size = new System.Drawing.Size(192, 23);
            this.invoiceDatePanelControl1.TabIndex = 6;
            // 
            // searchControlsPanel
            // 
            this.searchControlsPanel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.searchControlsPanel.Controls.Add(this.actingButtonEdit);
            this.searchControlsPanel.Controls.Add(this.clientNameContainingTextBox);
            this.searchControlsPanel.Controls.Add(this.responsibleButtonEdit);
            this.searchControlsPanel.Controls.Add(this.lastStatementDateEdit);
            this.searchControlsPanel.Controls.Add(this.actingCheckEdit);
            this.searchControlsPanel.Controls.Add(this.lastStatementCheckBox);
            this.searchControlsPanel.Controls.Add(this.responsibleCheckEdit);
            this.searchControlsPanel.Controls.Add(this.clientNameContainingCheckBox);
            this.searchControlsPanel.Location = new System.Drawing.Point(5, 54);
            this.searchControlsPanel.Name = "searchControlsPanel";
            this.searchControlsPanel.Size = new System.Drawing.Size(375, 99);
            this.searchControlsPanel.TabIndex = 3;
            // 
            // actingButtonEdit
            // 
            this.actingButtonEdit.Location = new System.Drawing.Point(196, 77);
            this.actingButtonEdit.Name = "actingButtonEdit";
            this.actingButtonEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.actingButtonEdit.Size = new System.Drawing.Size(172, 20);
            this.actingButtonEdit.TabIndex = 7;
            // 
            // responsibleButtonEdit
            // 
            this.responsibleButtonEdit.Location = new System.Drawing.Point(196, 51);
            this.responsibleButtonEdit.Name = "responsibleButtonEdit";
            this.responsibleButtonEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.responsibleButtonEdit.Size = new System.Drawing.Size(172, 20);
            this.responsibleButtonEdit.TabIndex = 5;
            // 
            // actingCheckEdit
            // 
            this.actingCheckEdit.Location = new System.Drawing.Point(5, 77);
            this.actingCheckEdit.Name = "actingCheckEdit";
            this.actingCheckEdit.Properties.Caption = "Acting Person:";
            this.actingCheckEdit.Size = new System.Drawing.Size(100, 20);
            this.actingCheckEdit.TabIndex = 6;
            // 
            // responsibleCheckEdit
            // 
            this.responsibleCheckEdit.Location = new System.Drawing.Point(5, 51);
            this.responsibleCheckEdit.Name = "responsibleCheckEdit";
            this.responsibleCheckEdit.Properties.Caption = "Responsible Person:";
            this.responsibleCheckEdit.Size = new System.Drawing.Size(139, 20);
            this.responsibleCheckEdit.TabIndex = 4;
            // 
            // contextPanelControl
            // 
            this.contextPanelControl.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.contextPanelControl.Controls.Add(this.contextMatterValueLabel);
            this.contextPanelControl.Controls.Add(this.contextClientValueLabel);
            this.contextPanelControl.Controls.Add(this.labelControl2);
            this.contextPanelControl.Controls.Add(this.labelControl1);
            this.contextPanelControl.Location = new System.Drawing.Point(5, 51);
            this.contextPanelControl.Name = "contextPanelControl";
            this.contextPanelControl.Size = new System.Drawing.Size(375, 50);
            this.contextPanelControl.TabIndex = 2;
            // 
            // contextMatterValueLabel
            // 
            this.contextMatterValueLabel.AutoEllipsis = true;
            this.contextMatterValueLabel.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.contextMatterValueLabel.Location = new System.Drawing.Point(87, 29);
            this.contextMatterValueLabel.Name = "contextMatterValueLabel";
            this.contextMatterValueLabel.Size = new System.Drawing.Size(281, 13);
            this.contextMatterValueLabel.TabIndex = 0;
            this.contextMatterValueLabel.Text = "-";
            // 
            // contextClientValueLabel
            // 
            this.contextClientValueLabel.AutoEllipsis = true;
            this.contextClientValueLabel.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.contextClientValueLabel.Location = new System.Drawing.Point(87, 6);
            this.contextClientValueLabel.Name = "contextClientValueLabel";
            this.contextClientValueLabel.Size = new System.Drawing.Size(281, 13);
            this.contextClientValueLabel.TabIndex = 0;
            this.contextClientValueLabel.Text = "-";
            // 
            // labelControl2
            // 
            this.labelControl2.Location = new System.Drawing.Point(7, 6);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new System.Drawing.Size(31, 13);
            this.labelControl2.TabIndex = 0;
            this.labelControl2.Text = "Client:";
            // 
            // labelControl1
            // 
            this.labelControl1.Location = new System.Drawing.Point(7, 28);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(36, 13);
            this.labelControl1.TabIndex = 0;
            this.labelControl1.Text = "Matter:";
            // 
            // includeMatterSummaryCheckEdit
            // 
            this.includeMatterSummaryCheckEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.criteriaBindingSource, "IncludeMatterSummaries", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.includeMatterSummaryCheckEdit.Location = new System.Drawing.Point(392, 131);
            this.includeMatterSummaryCheckEdit.Name = "includeMatterSummaryCheckEdit";
            this.includeMatterSummaryCheckEdit.Properties.Caption = "Include matter summaries";
            this.includeMatterSummaryCheckEdit.Size = new System.Drawing.Size(156, 20);
            this.includeMatterSummaryCheckEdit.TabIndex = 13;
            // 
            // criteriaBindingSource
            // 
            this.criteriaBindingSource.DataSource = typeof(LANBEREX.SmartClient.Accounting.Views.PrintStatementSearchCriteria);
            // 
            // divisionCheckEdit
            // 
            this.divisionCheckEdit.Location = new System.Drawing.Point(10, 29);
            this.divisionCheckEdit.Name = "divisionCheckEdit";
            this.divisionCheckEdit.Properties.Caption = "Division:";
            this.divisionCheckEdit.Size = new System.Drawing.Size(162, 20);
            this.divisionCheckEdit.TabIndex = 0;
            // 
            // divisionLookUpEdit
            // 
            this.divisionLookUpEdit.Location = new System.Drawing.Point(201, 29);
            this.divisionLookUpEdit.Name = "divisionLookUpEdit";
            this.divisionLookUpEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.divisionLookUpEdit.Properties.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("DivisionName", "Division Name", 76, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Default, DevExpress.Data.ColumnSortOrder.None, DevExpress.Utils.DefaultBoolean.Default)});
            this.divisionLookUpEdit.Properties.DataSource = this.divisionBindingSource;
            this.divisionLookUpEdit.Properties.DisplayMember = "DivisionName";
            this.divisionLookUpEdit.Properties.NullText = "(Show All Divisions)";
            this.divisionLookUpEdit.Size = new System.Drawing.Size(172, 20);
            this.divisionLookUpEdit.TabIndex = 1;
            // 
            // divisionBindingSource
            // 
            this.divisionBindingSource.DataSource = typeof(LANBEREX.Infrastructure.Domain.Division);
            // 
            // dateRange3SpinEdit
            // 
            this.dateRange3SpinEdit.EditValue = new decimal(new int[] {
            60,
            0,
            0,
            0});
            this.dateRange3SpinEdit.Enabled = false;
            this.dateRange3SpinEdit.Location = new System.Drawing.Point(666, 80);
            this.dateRange3SpinEdit.Name = "dateRange3SpinEdit";
            this.dateRange3SpinEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.dateRange3SpinEdit.Properties.IsFloatValue = false;
            this.dateRange3SpinEdit.Properties.Mask.EditMask = "N00";
            this.dateRange3SpinEdit.Properties.MaxValue = new decimal(new int[] {
            999999,
            0,
            0,
            0});
            this.dateRange3SpinEdit.Properties.MinValue = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.dateRange3SpinEdit.Size = new System.Drawing.Size(50, 20);
            this.dateRange3SpinEdit.TabIndex = 10;
            // 
            // dateRange2SpinEdit
            // 
            this.dateRange2SpinEdit.EditValue = new decimal(new int[] {
            30,
            0,
            0,
            0});
            this.dateRange2SpinEdit.Enabled = false;
            this.dateRange2SpinEdit.Location = new System.Drawing.Point(610, 80);
            this.dateRange2SpinEdit.Name = "dateRange2SpinEdit";
            this.dateRange2SpinEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.dateRange2SpinEdit.Properties.IsFloatValue = false;
            this.dateRange2SpinEdit.Properties.Mask.EditMask = "N00";
            this.dateRange2SpinEdit.Properties.MaxValue = new decimal(new int[] {
            999999,
            0,
            0,
            0});
            this.dateRange2SpinEdit.Properties.MinValue = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.dateRange2SpinEdit.Size = new System.Drawing.Size(50, 20);
            this.dateRange2SpinEdit.TabIndex = 9;
            // 
            // dateRange1SpinEdit
            // 
            this.dateRange1SpinEdit.EditValue = new decimal(new int[] {
            7,
            0,
            0,
            0});
            this.dateRange1SpinEdit.Enabled = false;
            this.dateRange1SpinEdit.Location = new System.Drawing.Point(554, 80);
            this.dateRange1SpinEdit.Name = "dateRange1SpinEdit";
            this.dateRange1SpinEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.dateRange1SpinEdit.Properties.IsFloatValue = false;
            this.dateRange1SpinEdit.Properties.Mask.EditMask = "N00";
            this.dateRange1SpinEdit.Properties.MaxValue = new decimal(new int[] {
            999999,
            0,
            0,
            0});
            this.dateRange1SpinEdit.Properties.MinValue = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.dateRange1SpinEdit.Size = new System.Drawing.Size(50, 20);
            this.dateRange1SpinEdit.TabIndex = 8;
            // 
            // dateRangeCheckEdit
            // 
            this.dateRangeCheckEdit.Location = new System.Drawing.Point(392, 79);
            this.dateRangeCheckEdit.Name = "dateRangeCheckEdit";
            this.dateRangeCheckEdit.Properties.Caption = "Aging periods (days):";
            this.dateRangeCheckEdit.Size = new System.Drawing.Size(141, 20);
            this.dateRangeCheckEdit.TabIndex = 7;
            this.dateRangeCheckEdit.CheckedChanged += new System.EventHandler(this.dateRangeCheckEdit_CheckedChanged);
            // 
            // labelControl3
            // 
            this.labelControl3.Location = new System.Drawing.Point(394, 108);
            this.labelControl3.Name = "labelControl3";
            this.labelControl3.Size = new System.Drawing.Size(99, 13);
            this.labelControl3.TabIndex = 11;
            this.labelControl3.Text = "Statement template:";
            // 
            // templateLookUpEdit
            // 
            this.templateLookUpEdit.Location = new System.Drawing.Point(554, 106);
            this.templateLookUpEdit.Name = "templateLookUpEdit";
            this.templateLookUpEdit.Properties.AllowNullInput = DevExpress.Utils.DefaultBoolean.False;
            this.templateLookUpEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.templateLookUpEdit.Properties.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("Name", "Name", 46, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Default, DevExpress.Data.ColumnSortOrder.None, DevExpress.Utils.DefaultBoolean.Default)});
            this.templateLookUpEdit.Properties.DataSource = this.invoiceTemplatesBindingSource;
            this.templateLookUpEdit.Properties.DisplayMember = "Name";
            this.templateLookUpEdit.Properties.NullText = "";
            this.templateLookUpEdit.Properties.ShowFooter = false;
            this.templateLookUpEdit.Properties.ShowHeader = false;
            this.templateLookUpEdit.Properties.ValueMember = "Variation";
            this.templateLookUpEdit.Size = new System.Drawing.Size(189, 20);
            this.templateLookUpEdit.TabIndex = 12;
            // 
            // invoiceTemplatesBindingSource
            // 
            this.invoiceTemplatesBindingSource.DataSource = typeof(LANBEREX.SmartClient.Accounting.Views.ReportVariationInfo);
            // 
            // debtorsAsAtCheckEdit
            // 
            this.debtorsAsAtCheckEdit.Location = new System.Drawing.Point(759, 29);
            this.debtorsAsAtCheckEdit.Name = "debtorsAsAtCheckEdit";
            this.debtorsAsAtCheckEdit.Properties.Caption = "Debtors As At:";
            this.debtorsAsAtCheckEdit.Size = new System.Drawing.Size(101, 20);
            this.debtorsAsAtCheckEdit.TabIndex = 15;
            this.debtorsAsAtCheckEdit.EditValueChanged += new System.EventHandler(this.lastStatementCheckBox_CheckedChanged);
            // 
            // debtorsAsAtDateEdit
            // 
            this.debtorsAsAtDateEdit.EditValue = null;
            this.debtorsAsAtDateEdit.Enabled = false;
            this.debtorsAsAtDateEdit.Location = new System.Drawing.Point(879, 29);
            this.debtorsAsAtDateEdit.Name = "debtorsAsAtDateEdit";
            this.debtorsAsAtDateEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.debtorsAsAtDateEdit.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.debtorsAsAtDateEdit.Properties.DisplayFormat.FormatString = "dd/MM/yyyy";
            this.debtorsAsAtDateEdit.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.debtorsAsAtDateEdit.Properties.EditFormat.FormatString = "dd/MM/yyyy";
            this.debtorsAsAtDateEdit.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.debtorsAsAtDateEdit.Properties.MaskSettings.Set("mask", "dd/MM/yyyy");
            this.debtorsAsAtDateEdit.Size = new System.Drawing.Size(84, 20);
            this.debtorsAsAtDateEdit.TabIndex = 16;
            // 
            // creditControllerCheckEdit
            // 
            this.creditControllerCheckEdit.Location = new System.Drawing.Point(759, 57);
            this.creditControllerCheckEdit.Name = "creditControllerCheckEdit";
            this.creditControllerCheckEdit.Properties.Caption = "Credit Controller:";
            this.creditControllerCheckEdit.Size = new System.Drawing.Size(114, 20);
            this.creditControllerCheckEdit.TabIndex = 17;
            // 
            // creditControllerComboBoxEdit
            // 
            this.creditControllerComboBoxEdit.Location = new System.Drawing.Point(879, 57);
            this.creditControllerComboBoxEdit.Name = "creditControllerComboBoxEdit";
            this.creditControllerComboBoxEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.creditControllerComboBoxEdit.Size = new System.Drawing.Size(169, 20);
            this.creditControllerComboBoxEdit.TabIndex = 37;
            // 
            // PrintStatementSearchBarView
            // 
            this.AdvancedOptionsVisible = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.HideKeywordPanel = true;
            this.Margin = new System.Windows.Forms.Padding(4);
            this.MinimumSize = new System.Drawing.Size(796, 142);
            this.Name = "PrintStatementSearchBarView";
            this.Size = new System.Drawing.Size(1194, 189);
            ((System.ComponentModel.ISupportInitialize)(this.advancedPanel)).EndInit();
            this.advancedPanel.ResumeLayout(false);
            this.advancedPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.clientNameContainingTextBox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.outstandingInvoicesCheckBox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lastStatementCheckBox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.clientNameContainingCheckBox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.showClosedInvoicesCheckBox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.invoiceDateToDateEdit.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.invoiceDateToDateEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.invoiceDateFromDateEdit.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.invoiceDateFromDateEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.includeAllOutstandingCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lastStatementDateEdit.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lastStatementDateEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.invoiceDatePanelControl1)).EndInit();
            this.invoiceDatePanelControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.searchControlsPanel)).EndInit();
            this.searchControlsPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.actingButtonEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.responsibleButtonEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.actingCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.responsibleCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.contextPanelControl)).EndInit();
            this.contextPanelControl.ResumeLayout(false);
            this.contextPanelControl.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.includeMatterSummaryCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.criteriaBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.divisionCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.divisionLookUpEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.divisionBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateRange3SpinEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateRange2SpinEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateRange1SpinEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateRangeCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.templateLookUpEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.invoiceTemplatesBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.debtorsAsAtCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.debtorsAsAtDateEdit.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.debtorsAsAtDateEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.creditControllerCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.creditControllerComboBoxEdit.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}

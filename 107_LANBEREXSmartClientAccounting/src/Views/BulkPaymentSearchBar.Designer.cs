namespace LANBEREX.SmartClient.Accounting.Views
{
    partial class BulkPaymentSearchBar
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
            this.disbursementTypeBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.paymentStatusBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.dateCriteriaCheckBox = new DevExpress.XtraEditors.CheckEdit();
            this.dateCriteriaPanel = new System.Windows.Forms.Panel();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.maxEntryDatePicker = new DevExpress.XtraEditors.DateEdit();
            this.minEntryDatePicker = new DevExpress.XtraEditors.DateEdit();
            this.divisionLookUpEdit = new DevExpress.XtraEditors.LookUpEdit();
            this.divisionBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.divisionCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.billingStatusBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.supplierCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.supplierButtonEdit = new DevExpress.XtraEditors.ButtonEdit();
            this.amountCriteriaCheckBox = new DevExpress.XtraEditors.CheckEdit();
            this.amountCriteriaPanel = new DevExpress.XtraEditors.PanelControl();
            this.maxAmountTextEdit = new DevExpress.XtraEditors.TextEdit();
            this.minAmountTextEdit = new DevExpress.XtraEditors.TextEdit();
            this.label4 = new DevExpress.XtraEditors.LabelControl();
            this.DueDateRange = new DevExpress.XtraEditors.CheckEdit();
            this.dueEntryDatePicker = new DevExpress.XtraEditors.DateEdit();
            this.EFTPurchasesOnlyCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.criteriaBindingSource = new System.Windows.Forms.BindingSource(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.advancedPanel)).BeginInit();
            this.advancedPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.disbursementTypeBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.paymentStatusBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateCriteriaCheckBox.Properties)).BeginInit();
            this.dateCriteriaPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.maxEntryDatePicker.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.maxEntryDatePicker.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.minEntryDatePicker.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.minEntryDatePicker.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.divisionLookUpEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.divisionBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.divisionCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.billingStatusBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.supplierCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.supplierButtonEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.amountCriteriaCheckBox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.amountCriteriaPanel)).BeginInit();
            this.amountCriteriaPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.maxAmountTextEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.minAmountTextEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.DueDateRange.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dueEntryDatePicker.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dueEntryDatePicker.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.EFTPurchasesOnlyCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.criteriaBindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // advancedPanel
            // 
            this.advancedPanel.AppearanceCaption.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.advancedPanel.AppearanceCaption.Options.UseFont = true;
            this.advancedPanel.Controls.Add(this.EFTPurchasesOnlyCheckEdit);
            this.advancedPanel.Controls.Add(this.dueEntryDatePicker);
            this.advancedPanel.Controls.Add(this.DueDateRange);
            this.advancedPanel.Controls.Add(this.amountCriteriaCheckBox);
            this.advancedPanel.Controls.Add(this.amountCriteriaPanel);
            this.advancedPanel.Controls.Add(this.supplierButtonEdit);
            this.advancedPanel.Controls.Add(this.supplierCheckEdit);
            this.advancedPanel.Controls.Add(this.divisionLookUpEdit);
            this.advancedPanel.Controls.Add(this.divisionCheckEdit);
            this.advancedPanel.Controls.Add(this.dateCriteriaCheckBox);
            this.advancedPanel.Controls.Add(this.dateCriteriaPanel);
            this.advancedPanel.Location = new System.Drawing.Point(4, 31);
            this.advancedPanel.Size = new System.Drawing.Size(1074, 189);
            this.advancedPanel.Controls.SetChildIndex(this.dateCriteriaPanel, 0);
            this.advancedPanel.Controls.SetChildIndex(this.dateCriteriaCheckBox, 0);
            this.advancedPanel.Controls.SetChildIndex(this.divisionCheckEdit, 0);
            this.advancedPanel.Controls.SetChildIndex(this.divisionLookUpEdit, 0);
            this.advancedPanel.Controls.SetChildIndex(this.supplierCheckEdit, 0);
            this.advancedPanel.Controls.SetChildIndex(this.supplierButtonEdit, 0);
            this.advancedPanel.Controls.SetChildIndex(this.amountCriteriaPanel, 0);
            this.advancedPanel.Controls.SetChildIndex(this.amountCriteriaCheckBox, 0);
            this.advancedPanel.Controls.SetChildIndex(this.DueDateRange, 0);
            this.advancedPanel.Controls.SetChildIndex(this.dueEntryDatePicker, 0);
            this.advancedPanel.Controls.SetChildIndex(this.EFTPurchasesOnlyCheckEdit, 0);
            // 
            // disbursementTypeBindingSource
            // 
            this.disbursementTypeBindingSource.DataSource = typeof(LANBEREX.Accounting.Interface.Constants.DisbursementTypeInfo);
            // 
            // paymentStatusBindingSource
            // 
            this.paymentStatusBindingSource.DataSource = typeof(LANBEREX.Accounting.Interface.Constants.PaymentStatusTypeInfo);
            // 
            // dateCriteriaCheckBox
            // 
            this.dateCriteriaCheckBox.Location = new System.Drawing.Point(11, 68);
            this.dateCriteriaCheckBox.Margin = new System.Windows.Forms.Padding(4);
            this.dateCriteriaCheckBox.Name = "dateCriteriaCheckBox";
            this.dateCriteriaCheckBox.Properties.Caption = "Date &Range:";
            this.dateCriteriaCheckBox.Size = new System.Drawing.Size(85, 20);
            this.dateCriteriaCheckBox.TabIndex = 15;
            this.dateCriteriaCheckBox.CheckedChanged += new System.EventHandler(this.dateCriteriaCheckBox_CheckedChanged);
            // 
            // dateCriteriaPanel
            // 
            this.dateCriteriaPanel.Controls.Add(this.labelControl1);
            this.dateCriteriaPanel.Controls.Add(this.maxEntryDatePicker);
            this.dateCriteriaPanel.Controls.Add(this.minEntryDatePicker);
            this.dateCriteriaPanel.Location = new System.Drawing.Point(125, 68);
            this.dateCriteriaPanel.Margin = new System.Windows.Forms.Padding(4);
            this.dateCriteriaPanel.Name = "dateCriteriaPanel";
            this.dateCriteriaPanel.Size = new System.Drawing.Size(291, 28);
            this.dateCriteriaPanel.TabIndex = 11;
            // 
            // labelControl1
            // 
            this.labelControl1.Location = new System.Drawing.Point(132, 5);
            this.labelControl1.Margin = new System.Windows.Forms.Padding(4);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(18, 13);
            this.labelControl1.TabIndex = 13;
            this.labelControl1.Text = "and";
            // 
            // maxEntryDatePicker
            // 
            this.maxEntryDatePicker.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.criteriaBindingSource, "MaxEntryDate", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.maxEntryDatePicker.EditValue = new System.DateTime(2008, 1, 11, 21, 48, 50, 297);
            this.maxEntryDatePicker.Location = new System.Drawing.Point(162, 0);
            this.maxEntryDatePicker.Margin = new System.Windows.Forms.Padding(4);
            this.maxEntryDatePicker.Name = "maxEntryDatePicker";
            this.maxEntryDatePicker.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.maxEntryDatePicker.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.maxEntryDatePicker.Size = new System.Drawing.Size(125, 20);
            this.maxEntryDatePicker.TabIndex = 12;
            // 
            // minEntryDatePicker
            // 
            this.minEntryDatePicker.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.criteriaBindingSource, "MinEntryDate", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.minEntryDatePicker.EditValue = new System.DateTime(2008, 1, 11, 21, 48, 59, 813);
            this.minEntryDatePicker.Location = new System.Drawing.Point(0, 0);
            this.minEntryDatePicker.Margin = new System.Windows.Forms.Padding(4);
            this.minEntryDatePicker.Name = "minEntryDatePicker";
            this.minEntryDatePicker.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.minEntryDatePicker.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.minEntryDatePicker.Size = new System.Drawing.Size(125, 20);
            this.minEntryDatePicker.TabIndex = 11;
            // 
            // divisionLookUpEdit
            // 
            this.divisionLookUpEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.criteriaBindingSource, "DivisionID", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.divisionLookUpEdit.Location = new System.Drawing.Point(125, 35);
            this.divisionLookUpEdit.Margin = new System.Windows.Forms.Padding(4);
            this.divisionLookUpEdit.Name = "divisionLookUpEdit";
            this.divisionLookUpEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.divisionLookUpEdit.Properties.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("DivisionName", "DivisionName", 86, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near, DevExpress.Data.ColumnSortOrder.None, DevExpress.Utils.DefaultBoolean.Default)});
            this.divisionLookUpEdit.Properties.DataSource = this.divisionBindingSource;
            this.divisionLookUpEdit.Properties.DisplayMember = "DivisionName";
            this.divisionLookUpEdit.Properties.NullText = "(All)";
            this.divisionLookUpEdit.Properties.ValueMember = "DivisionID";
            this.divisionLookUpEdit.Size = new System.Drawing.Size(288, 20);
            this.divisionLookUpEdit.TabIndex = 21;
            // 
            // divisionBindingSource
            // 
            this.divisionBindingSource.DataSource = typeof(LANBEREX.Infrastructure.Domain.Division);
            // 
            // divisionCheckEdit
            // 
            this.divisionCheckEdit.Location = new System.Drawing.Point(11, 35);
            this.divisionCheckEdit.Margin = new System.Windows.Forms.Padding(4);
            this.divisionCheckEdit.Name = "divisionCheckEdit";
            this.divisionCheckEdit.Properties.Caption = "&Division:";
            this.divisionCheckEdit.Size = new System.Drawing.Size(66, 20);
            this.divisionCheckEdit.TabIndex = 20;
            this.divisionCheckEdit.CheckedChanged += new System.EventHandler(this.divisionCheckEdit_CheckedChanged);
            // 
            // billingStatusBindingSource
            // 
            this.billingStatusBindingSource.DataSource = typeof(LANBEREX.Accounting.Interface.Constants.BillingStatusTypeInfo);
            // 
            // supplierCheckEdit
            // 
            this.supplierCheckEdit.Location = new System.Drawing.Point(11, 131);
            this.supplierCheckEdit.Margin = new System.Windows.Forms.Padding(4);
            this.supplierCheckEdit.Name = "supplierCheckEdit";
            this.supplierCheckEdit.Properties.Caption = "&Supplier:";
            this.supplierCheckEdit.Size = new System.Drawing.Size(85, 20);
            this.supplierCheckEdit.TabIndex = 69;
            this.supplierCheckEdit.CheckedChanged += new System.EventHandler(this.supplierCheckEdit_CheckedChanged);
            // 
            // supplierButtonEdit
            // 
            this.supplierButtonEdit.EditValue = "";
            this.supplierButtonEdit.Enabled = false;
            this.supplierButtonEdit.Location = new System.Drawing.Point(125, 131);
            this.supplierButtonEdit.Margin = new System.Windows.Forms.Padding(4);
            this.supplierButtonEdit.Name = "supplierButtonEdit";
            this.supplierButtonEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.supplierButtonEdit.Properties.NullValuePrompt = "[All Suppliers]";
            this.supplierButtonEdit.Size = new System.Drawing.Size(230, 20);
            this.supplierButtonEdit.TabIndex = 70;
            // 
            // amountCriteriaCheckBox
            // 
            this.amountCriteriaCheckBox.Location = new System.Drawing.Point(11, 100);
            this.amountCriteriaCheckBox.Margin = new System.Windows.Forms.Padding(4);
            this.amountCriteriaCheckBox.Name = "amountCriteriaCheckBox";
            this.amountCriteriaCheckBox.Properties.Caption = "&Amount:";
            this.amountCriteriaCheckBox.Size = new System.Drawing.Size(85, 20);
            this.amountCriteriaCheckBox.TabIndex = 73;
            this.amountCriteriaCheckBox.CheckedChanged += new System.EventHandler(this.amountCriteriaCheckBox_CheckedChanged);
            // 
            // amountCriteriaPanel
            // 
            this.amountCriteriaPanel.AutoSize = true;
            this.amountCriteriaPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.amountCriteriaPanel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.amountCriteriaPanel.Controls.Add(this.maxAmountTextEdit);
            this.amountCriteriaPanel.Controls.Add(this.minAmountTextEdit);
            this.amountCriteriaPanel.Controls.Add(this.label4);
            this.amountCriteriaPanel.Location = new System.Drawing.Point(125, 96);
            this.amountCriteriaPanel.Margin = new System.Windows.Forms.Padding(4);
            this.amountCriteriaPanel.Name = "amountCriteriaPanel";
            this.amountCriteriaPanel.Size = new System.Drawing.Size(291, 27);
            this.amountCriteriaPanel.TabIndex = 74;
            // 
            // maxAmountTextEdit
            // 
            this.maxAmountTextEdit.Location = new System.Drawing.Point(162, 3);
            this.maxAmountTextEdit.Margin = new System.Windows.Forms.Padding(4);
            this.maxAmountTextEdit.Name = "maxAmountTextEdit";
            this.maxAmountTextEdit.Properties.DisplayFormat.FormatString = "c2";
            this.maxAmountTextEdit.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.maxAmountTextEdit.Properties.EditFormat.FormatString = "f";
            this.maxAmountTextEdit.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.maxAmountTextEdit.Properties.Mask.EditMask = "f";
            this.maxAmountTextEdit.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
            this.maxAmountTextEdit.Properties.MaskSettings.Set("MaskManagerType", typeof(DevExpress.Data.Mask.NumericMaskManager));
            this.maxAmountTextEdit.Properties.MaskSettings.Set("mask", "f");
            this.maxAmountTextEdit.Size = new System.Drawing.Size(125, 20);
            this.maxAmountTextEdit.TabIndex = 2;
            // 
            // minAmountTextEdit
            // 
            this.minAmountTextEdit.Location = new System.Drawing.Point(0, 2);
            this.minAmountTextEdit.Margin = new System.Windows.Forms.Padding(4);
            this.minAmountTextEdit.Name = "minAmountTextEdit";
            this.minAmountTextEdit.Properties.DisplayFormat.FormatString = "c2";
            this.minAmountTextEdit.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.minAmountTextEdit.Properties.EditFormat.FormatString = "f";
            this.minAmountTextEdit.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.minAmountTextEdit.Properties.Mask.EditMask = "f";
            this.minAmountTextEdit.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
            this.minAmountTextEdit.Properties.MaskSettings.Set("MaskManagerType", typeof(DevExpress.Data.Mask.NumericMaskManager));
            this.minAmountTextEdit.Properties.MaskSettings.Set("mask", "f");
            this.minAmountTextEdit.Size = new System.Drawing.Size(125, 20);
            this.minAmountTextEdit.TabIndex = 0;
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(132, 7);
            this.label4.Margin = new System.Windows.Forms.Padding(4);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(18, 13);
            this.label4.TabIndex = 1;
            this.label4.Text = "and";
            // 
            // DueDateRange
            // 
            this.DueDateRange.EditValue = true;
            this.DueDateRange.Location = new System.Drawing.Point(447, 35);
            this.DueDateRange.Margin = new System.Windows.Forms.Padding(2);
            this.DueDateRange.Name = "DueDateRange";
            this.DueDateRange.Properties.Caption = "Due Date on or before:";
            this.DueDateRange.Size = new System.Drawing.Size(161, 20);
            this.DueDateRange.TabIndex = 80;
            this.DueDateRange.CheckedChanged += new System.EventHandler(this.dueDateRange_CheckedChanged);
            // 
            // dueEntryDatePicker
            // 
            this.dueEntryDatePicker.EditValue = null;
            this.dueEntryDatePicker.Enabled = false;
            this.dueEntryDatePicker.Location = new System.Drawing.Point(612, 35);
            this.dueEntryDatePicker.Margin = new System.Windows.Forms.Padding(2);
            this.dueEntryDatePicker.Name = "dueEntryDatePicker";
            this.dueEntryDatePicker.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.dueEntryDatePicker.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.dueEntryDatePicker.Properties.DisplayFormat.FormatString = "dd/MM/yyyy";
            this.dueEntryDatePicker.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            this.dueEntryDatePicker.Properties.EditFormat.FormatString = "dd/MM/yyyy";
            this.dueEntryDatePicker.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            this.dueEntryDatePicker.Properties.Mask.EditMask = "dd/MM/yyyy";
            this.dueEntryDatePicker.Properties.MaskSettings.Set("mask", "dd/MM/yyyy");
            this.dueEntryDatePicker.Size = new System.Drawing.Size(189, 20);
            this.dueEntryDatePicker.TabIndex = 81;
            // 
            // EFTPurchasesOnlyCheckEdit
            // 
            this.EFTPurchasesOnlyCheckEdit.EditValue = true;
            this.EFTPurchasesOnlyCheckEdit.Location = new System.Drawing.Point(447, 68);
            this.EFTPurchasesOnlyCheckEdit.Name = "EFTPurchasesOnlyCheckEdit";
            this.EFTPurchasesOnlyCheckEdit.Properties.Caption = "Include EFT purchases only";
            this.EFTPurchasesOnlyCheckEdit.Size = new System.Drawing.Size(161, 20);
            this.EFTPurchasesOnlyCheckEdit.TabIndex = 82;
            // 
            // criteriaBindingSource
            // 
            this.criteriaBindingSource.DataSource = typeof(DisbursementSearchCriteria);
            // 
            // BulkPaymentSearchBar
            // 
            this.AdvancedOptionsVisible = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Margin = new System.Windows.Forms.Padding(5);
            this.MinimumSize = new System.Drawing.Size(62, 34);
            this.Name = "BulkPaymentSearchBar";
            this.Padding = new System.Windows.Forms.Padding(4);
            this.Size = new System.Drawing.Size(1082, 224);
            ((System.ComponentModel.ISupportInitialize)(this.advancedPanel)).EndInit();
            this.advancedPanel.ResumeLayout(false);
            this.advancedPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.disbursementTypeBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.paymentStatusBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateCriteriaCheckBox.Properties)).EndInit();
            this.dateCriteriaPanel.ResumeLayout(false);
            this.dateCriteriaPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.maxEntryDatePicker.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.maxEntryDatePicker.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.minEntryDatePicker.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.minEntryDatePicker.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.divisionLookUpEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.divisionBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.divisionCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.billingStatusBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.supplierCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.supplierButtonEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.amountCriteriaCheckBox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.amountCriteriaPanel)).EndInit();
            this.amountCriteriaPanel.ResumeLayout(false);
            this.amountCriteriaPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.maxAmountTextEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.minAmountTextEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.DueDateRange.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dueEntryDatePicker.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dueEntryDatePicker.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.EFTPurchasesOnlyCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.criteriaBindingSource)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private DevExpress.XtraEditors.CheckEdit dateCriteriaCheckBox;
        private System.Windows.Forms.Panel dateCriteriaPanel;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.DateEdit maxEntryDatePicker;
        private DevExpress.XtraEditors.DateEdit minEntryDatePicker;
        private System.Windows.Forms.BindingSource paymentStatusBindingSource;
        private System.Windows.Forms.BindingSource disbursementTypeBindingSource;
        private System.Windows.Forms.BindingSource criteriaBindingSource;
        private DevExpress.XtraEditors.LookUpEdit divisionLookUpEdit;
        private System.Windows.Forms.BindingSource divisionBindingSource;
        private DevExpress.XtraEditors.CheckEdit divisionCheckEdit;
        private System.Windows.Forms.BindingSource billingStatusBindingSource;
        private DevExpress.XtraEditors.CheckEdit supplierCheckEdit;
        private DevExpress.XtraEditors.ButtonEdit supplierButtonEdit;
        private DevExpress.XtraEditors.CheckEdit amountCriteriaCheckBox;
        private DevExpress.XtraEditors.PanelControl amountCriteriaPanel;
        private DevExpress.XtraEditors.TextEdit maxAmountTextEdit;
        private DevExpress.XtraEditors.TextEdit minAmountTextEdit;
        private DevExpress.XtraEditors.LabelControl label4;
        private DevExpress.XtraEditors.CheckEdit DueDateRange;
        private DevExpress.XtraEditors.DateEdit dueEntryDatePicker;
        private DevExpress.XtraEditors.CheckEdit EFTPurchasesOnlyCheckEdit;
    }
}

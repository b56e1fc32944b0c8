namespace LANBEREX.SmartClient.Accounting.Views
{
	partial class DisbursementSearchBar
	{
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

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.disbursementTypeBindingSource = new System.Windows.Forms.BindingSource(this.components);
			this.paymentStatusBindingSource = new System.Windows.Forms.BindingSource(this.components);
			this.dateCriteriaCheckBox = new DevExpress.XtraEditors.CheckEdit();
			this.paymentCriteriaCheckBox = new DevExpress.XtraEditors.CheckEdit();
			this.billingCriteriaCheckBox = new DevExpress.XtraEditors.CheckEdit();
			this.dateCriteriaPanel = new System.Windows.Forms.Panel();
			this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
			this.maxEntryDatePicker = new DevExpress.XtraEditors.DateEdit();
			this.criteriaBindingSource = new System.Windows.Forms.BindingSource(this.components);
			this.minEntryDatePicker = new DevExpress.XtraEditors.DateEdit();
			this.paymentStatusComboBox = new DevExpress.XtraEditors.CheckedComboBoxEdit();
			this.divisionLookUpEdit = new DevExpress.XtraEditors.LookUpEdit();
			this.divisionBindingSource = new System.Windows.Forms.BindingSource(this.components);
			this.divisionCheckEdit = new DevExpress.XtraEditors.CheckEdit();
			this.billingStatusBindingSource = new System.Windows.Forms.BindingSource(this.components);
			this.billingStatusComboBox = new DevExpress.XtraEditors.CheckedComboBoxEdit();
			this.supplierCheckEdit = new DevExpress.XtraEditors.CheckEdit();
			this.supplierButtonEdit = new DevExpress.XtraEditors.ButtonEdit();
			this.matterCheckEdit = new DevExpress.XtraEditors.CheckEdit();
			this.matterButtonEdit = new DevExpress.XtraEditors.ButtonEdit();
			this.amountCriteriaCheckBox = new DevExpress.XtraEditors.CheckEdit();
			this.amountCriteriaPanel = new DevExpress.XtraEditors.PanelControl();
			this.maxAmountTextEdit = new DevExpress.XtraEditors.TextEdit();
			this.minAmountTextEdit = new DevExpress.XtraEditors.TextEdit();
			this.label4 = new DevExpress.XtraEditors.LabelControl();
			this.clientCheckEdit = new DevExpress.XtraEditors.CheckEdit();
			this.clientButtonEdit = new DevExpress.XtraEditors.ButtonEdit();
			((System.ComponentModel.ISupportInitialize)(this.advancedPanel)).BeginInit();
			this.advancedPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.disbursementTypeBindingSource)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.paymentStatusBindingSource)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dateCriteriaCheckBox.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.paymentCriteriaCheckBox.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.billingCriteriaCheckBox.Properties)).BeginInit();
			this.dateCriteriaPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.maxEntryDatePicker.Properties.CalendarTimeProperties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.maxEntryDatePicker.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.criteriaBindingSource)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.minEntryDatePicker.Properties.CalendarTimeProperties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.minEntryDatePicker.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.paymentStatusComboBox.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.divisionLookUpEdit.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.divisionBindingSource)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.divisionCheckEdit.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.billingStatusBindingSource)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.billingStatusComboBox.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.supplierCheckEdit.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.supplierButtonEdit.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.matterCheckEdit.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.matterButtonEdit.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.amountCriteriaCheckBox.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.amountCriteriaPanel)).BeginInit();
			this.amountCriteriaPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.maxAmountTextEdit.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.minAmountTextEdit.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.clientCheckEdit.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.clientButtonEdit.Properties)).BeginInit();
			this.SuspendLayout();
			// 
			// advancedPanel
			// 
			this.advancedPanel.AppearanceCaption.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
			this.advancedPanel.AppearanceCaption.Options.UseFont = true;
			this.advancedPanel.Controls.Add(this.clientCheckEdit);
			this.advancedPanel.Controls.Add(this.clientButtonEdit);
			this.advancedPanel.Controls.Add(this.amountCriteriaCheckBox);
			this.advancedPanel.Controls.Add(this.amountCriteriaPanel);
			this.advancedPanel.Controls.Add(this.matterCheckEdit);
			this.advancedPanel.Controls.Add(this.matterButtonEdit);
			this.advancedPanel.Controls.Add(this.supplierButtonEdit);
			this.advancedPanel.Controls.Add(this.supplierCheckEdit);
			this.advancedPanel.Controls.Add(this.billingStatusComboBox);
			this.advancedPanel.Controls.Add(this.divisionLookUpEdit);
			this.advancedPanel.Controls.Add(this.divisionCheckEdit);
			this.advancedPanel.Controls.Add(this.paymentStatusComboBox);
			this.advancedPanel.Controls.Add(this.dateCriteriaCheckBox);
			this.advancedPanel.Controls.Add(this.paymentCriteriaCheckBox);
			this.advancedPanel.Controls.Add(this.billingCriteriaCheckBox);
			this.advancedPanel.Controls.Add(this.dateCriteriaPanel);
			this.advancedPanel.Size = new System.Drawing.Size(638, 140);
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
			this.dateCriteriaCheckBox.Location = new System.Drawing.Point(9, 54);
			this.dateCriteriaCheckBox.Name = "dateCriteriaCheckBox";
			this.dateCriteriaCheckBox.Properties.Caption = "Date &Range:";
			this.dateCriteriaCheckBox.Size = new System.Drawing.Size(85, 19);
			this.dateCriteriaCheckBox.TabIndex = 15;
			this.dateCriteriaCheckBox.CheckedChanged += new System.EventHandler(this.dateCriteriaCheckBox_CheckedChanged);
			// 
			// paymentCriteriaCheckBox
			// 
			this.paymentCriteriaCheckBox.Location = new System.Drawing.Point(358, 28);
			this.paymentCriteriaCheckBox.Name = "paymentCriteriaCheckBox";
			this.paymentCriteriaCheckBox.Properties.Caption = "&Payment Status:";
			this.paymentCriteriaCheckBox.Size = new System.Drawing.Size(102, 19);
			this.paymentCriteriaCheckBox.TabIndex = 14;
			// 
			// billingCriteriaCheckBox
			// 
			this.billingCriteriaCheckBox.Location = new System.Drawing.Point(358, 54);
			this.billingCriteriaCheckBox.Name = "billingCriteriaCheckBox";
			this.billingCriteriaCheckBox.Properties.Caption = "&Billing Status:";
			this.billingCriteriaCheckBox.Size = new System.Drawing.Size(100, 19);
			this.billingCriteriaCheckBox.TabIndex = 12;
			// 
			// dateCriteriaPanel
			// 
			this.dateCriteriaPanel.Controls.Add(this.labelControl1);
			this.dateCriteriaPanel.Controls.Add(this.maxEntryDatePicker);
			this.dateCriteriaPanel.Controls.Add(this.minEntryDatePicker);
			this.dateCriteriaPanel.Location = new System.Drawing.Point(100, 54);
			this.dateCriteriaPanel.Name = "dateCriteriaPanel";
			this.dateCriteriaPanel.Size = new System.Drawing.Size(232, 21);
			this.dateCriteriaPanel.TabIndex = 11;
			// 
			// labelControl1
			// 
			this.labelControl1.Location = new System.Drawing.Point(106, 4);
			this.labelControl1.Name = "labelControl1";
			this.labelControl1.Size = new System.Drawing.Size(18, 13);
			this.labelControl1.TabIndex = 13;
			this.labelControl1.Text = "and";
			// 
			// maxEntryDatePicker
			// 
			this.maxEntryDatePicker.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.criteriaBindingSource, "MaxEntryDate", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
			this.maxEntryDatePicker.EditValue = new System.DateTime(2008, 1, 11, 21, 48, 50, 297);
			this.maxEntryDatePicker.Location = new System.Drawing.Point(130, 0);
			this.maxEntryDatePicker.Name = "maxEntryDatePicker";
			this.maxEntryDatePicker.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.maxEntryDatePicker.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
			this.maxEntryDatePicker.Size = new System.Drawing.Size(100, 20);
			this.maxEntryDatePicker.TabIndex = 12;
			// 
			// criteriaBindingSource
			// 
			this.criteriaBindingSource.DataSource = typeof(DisbursementSearchCriteria);
			// 
			// minEntryDatePicker
			// 
			this.minEntryDatePicker.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.criteriaBindingSource, "MinEntryDate", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
			this.minEntryDatePicker.EditValue = new System.DateTime(2008, 1, 11, 21, 48, 59, 813);
			this.minEntryDatePicker.Location = new System.Drawing.Point(0, 0);
			this.minEntryDatePicker.Name = "minEntryDatePicker";
			this.minEntryDatePicker.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.minEntryDatePicker.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
			this.minEntryDatePicker.Size = new System.Drawing.Size(100, 20);
			this.minEntryDatePicker.TabIndex = 11;
			// 
			// paymentStatusComboBox
			// 
			this.paymentStatusComboBox.EditValue = "";
			this.paymentStatusComboBox.Location = new System.Drawing.Point(479, 28);
			this.paymentStatusComboBox.Name = "paymentStatusComboBox";
			this.paymentStatusComboBox.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.paymentStatusComboBox.Size = new System.Drawing.Size(151, 20);
			this.paymentStatusComboBox.TabIndex = 19;
			this.paymentStatusComboBox.EditValueChanged += new System.EventHandler(this.paymentStatusComboBox_EditValueChanged);
			// 
			// divisionLookUpEdit
			// 
			this.divisionLookUpEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.criteriaBindingSource, "DivisionID", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
			this.divisionLookUpEdit.Location = new System.Drawing.Point(100, 28);
			this.divisionLookUpEdit.Name = "divisionLookUpEdit";
			this.divisionLookUpEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.divisionLookUpEdit.Properties.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("DivisionName", "DivisionName", 69, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near)});
			this.divisionLookUpEdit.Properties.DataSource = this.divisionBindingSource;
			this.divisionLookUpEdit.Properties.DisplayMember = "DivisionName";
			this.divisionLookUpEdit.Properties.NullText = "(All)";
			this.divisionLookUpEdit.Properties.ValueMember = "DivisionID";
			this.divisionLookUpEdit.Size = new System.Drawing.Size(230, 20);
			this.divisionLookUpEdit.TabIndex = 21;
			// 
			// divisionBindingSource
			// 
			this.divisionBindingSource.DataSource = typeof(LANBEREX.Infrastructure.Domain.Division);
			// 
			// divisionCheckEdit
			// 
			this.divisionCheckEdit.Location = new System.Drawing.Point(9, 28);
			this.divisionCheckEdit.Name = "divisionCheckEdit";
			this.divisionCheckEdit.Properties.Caption = "&Division:";
			this.divisionCheckEdit.Size = new System.Drawing.Size(66, 19);
			this.divisionCheckEdit.TabIndex = 20;
			this.divisionCheckEdit.CheckedChanged += new System.EventHandler(this.divisionCheckEdit_CheckedChanged);
			// 
			// billingStatusBindingSource
			// 
			this.billingStatusBindingSource.DataSource = typeof(LANBEREX.Accounting.Interface.Constants.BillingStatusTypeInfo);
			// 
			// billingStatusComboBox
			// 
			this.billingStatusComboBox.EditValue = "";
			this.billingStatusComboBox.Enabled = false;
			this.billingStatusComboBox.Location = new System.Drawing.Point(479, 54);
			this.billingStatusComboBox.Name = "billingStatusComboBox";
			this.billingStatusComboBox.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.billingStatusComboBox.Properties.NullValuePrompt = "[Show All]";
			this.billingStatusComboBox.Properties.NullValuePromptShowForEmptyValue = true;
			this.billingStatusComboBox.Size = new System.Drawing.Size(151, 20);
			this.billingStatusComboBox.TabIndex = 67;
			// 
			// supplierCheckEdit
			// 
			this.supplierCheckEdit.Location = new System.Drawing.Point(9, 104);
			this.supplierCheckEdit.Name = "supplierCheckEdit";
			this.supplierCheckEdit.Properties.Caption = "&Supplier:";
			this.supplierCheckEdit.Size = new System.Drawing.Size(85, 19);
			this.supplierCheckEdit.TabIndex = 69;
			this.supplierCheckEdit.CheckedChanged += new System.EventHandler(this.supplierCheckEdit_CheckedChanged);
			// 
			// supplierButtonEdit
			// 
			this.supplierButtonEdit.EditValue = "";
			this.supplierButtonEdit.Enabled = false;
			this.supplierButtonEdit.Location = new System.Drawing.Point(100, 104);
			this.supplierButtonEdit.Name = "supplierButtonEdit";
			this.supplierButtonEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
			this.supplierButtonEdit.Properties.NullValuePrompt = "[All Suppliers]";
			this.supplierButtonEdit.Properties.NullValuePromptShowForEmptyValue = true;
			this.supplierButtonEdit.Size = new System.Drawing.Size(230, 20);
			this.supplierButtonEdit.TabIndex = 70;
			// 
			// matterCheckEdit
			// 
			this.matterCheckEdit.Location = new System.Drawing.Point(358, 104);
			this.matterCheckEdit.Name = "matterCheckEdit";
			this.matterCheckEdit.Properties.Caption = "&Matter:";
			this.matterCheckEdit.Size = new System.Drawing.Size(91, 19);
			this.matterCheckEdit.TabIndex = 71;
			this.matterCheckEdit.Visible = false;
			this.matterCheckEdit.CheckedChanged += new System.EventHandler(this.matterCheckEdit_CheckedChanged);
			// 
			// matterButtonEdit
			// 
			this.matterButtonEdit.Enabled = false;
			this.matterButtonEdit.Location = new System.Drawing.Point(479, 106);
			this.matterButtonEdit.Name = "matterButtonEdit";
			this.matterButtonEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
			this.matterButtonEdit.Size = new System.Drawing.Size(151, 20);
			this.matterButtonEdit.TabIndex = 72;
			this.matterButtonEdit.Visible = false;
			// 
			// amountCriteriaCheckBox
			// 
			this.amountCriteriaCheckBox.Location = new System.Drawing.Point(9, 79);
			this.amountCriteriaCheckBox.Name = "amountCriteriaCheckBox";
			this.amountCriteriaCheckBox.Properties.Caption = "&Amount:";
			this.amountCriteriaCheckBox.Size = new System.Drawing.Size(85, 19);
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
			this.amountCriteriaPanel.Location = new System.Drawing.Point(100, 77);
			this.amountCriteriaPanel.Name = "amountCriteriaPanel";
			this.amountCriteriaPanel.Size = new System.Drawing.Size(233, 25);
			this.amountCriteriaPanel.TabIndex = 74;
			// 
			// maxAmountTextEdit
			// 
			this.maxAmountTextEdit.Location = new System.Drawing.Point(130, 2);
			this.maxAmountTextEdit.Name = "maxAmountTextEdit";
			this.maxAmountTextEdit.Properties.DisplayFormat.FormatString = "c2";
			this.maxAmountTextEdit.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.maxAmountTextEdit.Properties.EditFormat.FormatString = "f";
			this.maxAmountTextEdit.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.maxAmountTextEdit.Properties.Mask.EditMask = "f";
			this.maxAmountTextEdit.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
			this.maxAmountTextEdit.Size = new System.Drawing.Size(100, 20);
			this.maxAmountTextEdit.TabIndex = 2;
			// 
			// minAmountTextEdit
			// 
			this.minAmountTextEdit.Location = new System.Drawing.Point(0, 2);
			this.minAmountTextEdit.Name = "minAmountTextEdit";
			this.minAmountTextEdit.Properties.DisplayFormat.FormatString = "c2";
			this.minAmountTextEdit.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.minAmountTextEdit.Properties.EditFormat.FormatString = "f";
			this.minAmountTextEdit.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.minAmountTextEdit.Properties.Mask.EditMask = "f";
			this.minAmountTextEdit.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
			this.minAmountTextEdit.Size = new System.Drawing.Size(100, 20);
			this.minAmountTextEdit.TabIndex = 0;
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(106, 6);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(18, 13);
			this.label4.TabIndex = 1;
			this.label4.Text = "and";
			// 
			// clientCheckEdit
			// 
			this.clientCheckEdit.Location = new System.Drawing.Point(358, 79);
			this.clientCheckEdit.Name = "clientCheckEdit";
			this.clientCheckEdit.Properties.Caption = "&Client";
			this.clientCheckEdit.Size = new System.Drawing.Size(75, 19);
			this.clientCheckEdit.TabIndex = 75;
			this.clientCheckEdit.Visible = false;
			this.clientCheckEdit.CheckedChanged += new System.EventHandler(this.clientCheckEdit_CheckedChanged);
			// 
			// clientButtonEdit
			// 
			this.clientButtonEdit.Enabled = false;
			this.clientButtonEdit.Location = new System.Drawing.Point(479, 80);
			this.clientButtonEdit.Name = "clientButtonEdit";
			this.clientButtonEdit.Properties.AllowNullInput = DevExpress.Utils.DefaultBoolean.True;
			this.clientButtonEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
			this.clientButtonEdit.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
			this.clientButtonEdit.Size = new System.Drawing.Size(151, 20);
			this.clientButtonEdit.TabIndex = 76;
			this.clientButtonEdit.Visible = false;
			// 
			// DisbursementSearchBar
			// 
			this.AdvancedOptionsVisible = true;
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.Name = "DisbursementSearchBar";
			this.Size = new System.Drawing.Size(644, 173);
			((System.ComponentModel.ISupportInitialize)(this.advancedPanel)).EndInit();
			this.advancedPanel.ResumeLayout(false);
			this.advancedPanel.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.disbursementTypeBindingSource)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.paymentStatusBindingSource)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dateCriteriaCheckBox.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.paymentCriteriaCheckBox.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.billingCriteriaCheckBox.Properties)).EndInit();
			this.dateCriteriaPanel.ResumeLayout(false);
			this.dateCriteriaPanel.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.maxEntryDatePicker.Properties.CalendarTimeProperties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.maxEntryDatePicker.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.criteriaBindingSource)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.minEntryDatePicker.Properties.CalendarTimeProperties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.minEntryDatePicker.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.paymentStatusComboBox.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.divisionLookUpEdit.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.divisionBindingSource)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.divisionCheckEdit.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.billingStatusBindingSource)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.billingStatusComboBox.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.supplierCheckEdit.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.supplierButtonEdit.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.matterCheckEdit.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.matterButtonEdit.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.amountCriteriaCheckBox.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.amountCriteriaPanel)).EndInit();
			this.amountCriteriaPanel.ResumeLayout(false);
			this.amountCriteriaPanel.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.maxAmountTextEdit.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.minAmountTextEdit.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.clientCheckEdit.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.clientButtonEdit.Properties)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion
		
		private System.ComponentModel.IContainer components;
		private DevExpress.XtraEditors.CheckEdit dateCriteriaCheckBox;
		private DevExpress.XtraEditors.CheckEdit paymentCriteriaCheckBox;
		private DevExpress.XtraEditors.CheckEdit billingCriteriaCheckBox;
		private System.Windows.Forms.Panel dateCriteriaPanel;
		private DevExpress.XtraEditors.LabelControl labelControl1;
		private DevExpress.XtraEditors.DateEdit maxEntryDatePicker;
		private DevExpress.XtraEditors.DateEdit minEntryDatePicker;
        private System.Windows.Forms.BindingSource paymentStatusBindingSource;
        private System.Windows.Forms.BindingSource disbursementTypeBindingSource;
        private System.Windows.Forms.BindingSource criteriaBindingSource;
		private DevExpress.XtraEditors.CheckedComboBoxEdit paymentStatusComboBox;
		private DevExpress.XtraEditors.LookUpEdit divisionLookUpEdit;
        private System.Windows.Forms.BindingSource divisionBindingSource;
		private DevExpress.XtraEditors.CheckEdit divisionCheckEdit;
        private DevExpress.XtraEditors.CheckedComboBoxEdit billingStatusComboBox;
        private System.Windows.Forms.BindingSource billingStatusBindingSource;
        private DevExpress.XtraEditors.CheckEdit supplierCheckEdit;
        private DevExpress.XtraEditors.ButtonEdit supplierButtonEdit;
        private DevExpress.XtraEditors.CheckEdit matterCheckEdit;
        private DevExpress.XtraEditors.ButtonEdit matterButtonEdit;
        private DevExpress.XtraEditors.CheckEdit amountCriteriaCheckBox;
        private DevExpress.XtraEditors.PanelControl amountCriteriaPanel;
        private DevExpress.XtraEditors.TextEdit maxAmountTextEdit;
        private DevExpress.XtraEditors.TextEdit minAmountTextEdit;
        private DevExpress.XtraEditors.LabelControl label4;
        private DevExpress.XtraEditors.CheckEdit clientCheckEdit;
        private DevExpress.XtraEditors.ButtonEdit clientButtonEdit;
    }
}

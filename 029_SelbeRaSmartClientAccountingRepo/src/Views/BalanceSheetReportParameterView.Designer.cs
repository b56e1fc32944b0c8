namespace SelbeRa.SmartClient.Accounting.Report.Views
{
	partial class BalanceSheetReportParameterView
	{
		private System.ComponentModel.IContainer components;

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			DevExpress.Utils.SuperToolTip superToolTip1 = new DevExpress.Utils.SuperToolTip();
			DevExpress.Utils.ToolTipTitleItem toolTipTitleItem1 = new DevExpress.Utils.ToolTipTitleItem();
			DevExpress.Utils.ToolTipItem toolTipItem1 = new DevExpress.Utils.ToolTipItem();
			this.dateRangePanelControl = new DevExpress.XtraEditors.PanelControl();
			this.firstRangeComboBoxEdit = new DevExpress.XtraEditors.ComboBoxEdit();
			this.firstMinDate = new DevExpress.XtraEditors.DateEdit();
			this.journalLabel = new DevExpress.XtraEditors.LabelControl();
			this.formattedJournalBindingSource = new System.Windows.Forms.BindingSource(this.components);
			this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
			this.reportMethodComboBoxEdit = new DevExpress.XtraEditors.ComboBoxEdit();
			this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
			this.hideZeroBalanceCheckEdit = new DevExpress.XtraEditors.CheckEdit();
			this.secondDateRangePanelControl = new DevExpress.XtraEditors.PanelControl();
			this.secondRangeComboBoxEdit = new DevExpress.XtraEditors.ComboBoxEdit();
			this.secondMinDate = new DevExpress.XtraEditors.DateEdit();
			this.secondPeriodCheckEdit = new DevExpress.XtraEditors.CheckEdit();
			this.excludeClosingAfterDateEdit = new DevExpress.XtraEditors.DateEdit();
			this.excludeClosingCheckEdit = new DevExpress.XtraEditors.CheckEdit();
			this.journalLookupEdit = new DevExpress.XtraEditors.CheckedComboBoxEdit();
			this.divisionCheckedComboBoxEdit = new DevExpress.XtraEditors.CheckedComboBoxEdit();
			this.divisionBindingSource = new System.Windows.Forms.BindingSource(this.components);
			this.labelControl6 = new DevExpress.XtraEditors.LabelControl();
			this.costCentreCheckedComboBoxEdit = new DevExpress.XtraEditors.CheckedComboBoxEdit();
			this.costCentreBindingSource = new System.Windows.Forms.BindingSource(this.components);
			this.labelControl5 = new DevExpress.XtraEditors.LabelControl();
			((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dateRangePanelControl)).BeginInit();
			this.dateRangePanelControl.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.firstRangeComboBoxEdit.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.firstMinDate.Properties.CalendarTimeProperties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.firstMinDate.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.formattedJournalBindingSource)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.reportMethodComboBoxEdit.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.hideZeroBalanceCheckEdit.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.secondDateRangePanelControl)).BeginInit();
			this.secondDateRangePanelControl.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.secondRangeComboBoxEdit.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.secondMinDate.Properties.CalendarTimeProperties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.secondMinDate.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.secondPeriodCheckEdit.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.excludeClosingAfterDateEdit.Properties.CalendarTimeProperties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.excludeClosingAfterDateEdit.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.excludeClosingCheckEdit.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.journalLookupEdit.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.divisionCheckedComboBoxEdit.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.divisionBindingSource)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.costCentreCheckedComboBoxEdit.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.costCentreBindingSource)).BeginInit();
			this.SuspendLayout();
			// 
			// dateRangePanelControl
			// 
			this.dateRangePanelControl.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.dateRangePanelControl.Controls.Add(this.firstRangeComboBoxEdit);
			this.dateRangePanelControl.Controls.Add(this.firstMinDate);
			this.dateRangePanelControl.Location = new System.Drawing.Point(162, 56);
			this.dateRangePanelControl.Name = "dateRangePanelControl";
			this.dateRangePanelControl.Size = new System.Drawing.Size(246, 20);
			this.dateRangePanelControl.TabIndex = 4;
			// 
			// firstRangeComboBoxEdit
			// 
			this.firstRangeComboBoxEdit.Location = new System.Drawing.Point(0, 0);
			this.firstRangeComboBoxEdit.Name = "firstRangeComboBoxEdit";
			this.firstRangeComboBoxEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.firstRangeComboBoxEdit.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
			this.firstRangeComboBoxEdit.Size = new System.Drawing.Size(122, 20);
			this.firstRangeComboBoxEdit.TabIndex = 0;
			this.firstRangeComboBoxEdit.SelectedValueChanged += new System.EventHandler(this.firstRangeComboBoxEdit_SelectedValueChanged);
			// 
			// firstMinDate
			// 
			this.firstMinDate.EditValue = null;
			this.firstMinDate.Location = new System.Drawing.Point(145, 0);
			this.firstMinDate.Name = "firstMinDate";
			this.firstMinDate.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.firstMinDate.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton()});
			this.firstMinDate.Size = new System.Drawing.Size(90, 20);
			this.firstMinDate.TabIndex = 1;
			this.firstMinDate.EditValueChanged += new System.EventHandler(this.firstDateEdit_EditValueChanged);
			// 
			// journalLabel
			// 
			this.journalLabel.Location = new System.Drawing.Point(11, 9);
			this.journalLabel.Name = "journalLabel";
			this.journalLabel.Size = new System.Drawing.Size(42, 13);
			this.journalLabel.TabIndex = 0;
			this.journalLabel.Text = "Journal: ";
			// 
			// formattedJournalBindingSource
			// 
			this.formattedJournalBindingSource.DataSource = typeof(LANBEREX.SmartClient.Accounting.BusinessEntities.FormattedJournal);
			// 
			// labelControl1
			// 
			this.labelControl1.Location = new System.Drawing.Point(11, 59);
			this.labelControl1.Name = "labelControl1";
			this.labelControl1.Size = new System.Drawing.Size(70, 13);
			this.labelControl1.TabIndex = 4;
			this.labelControl1.Text = "Balance As At:";
			// 
			// reportMethodComboBoxEdit
			// 
			this.reportMethodComboBoxEdit.EditValue = "Accrual Basis";
			this.reportMethodComboBoxEdit.Location = new System.Drawing.Point(581, 6);
			this.reportMethodComboBoxEdit.Name = "reportMethodComboBoxEdit";
			this.reportMethodComboBoxEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.reportMethodComboBoxEdit.Properties.Items.AddRange(new object[] {
			"Accrual Basis",
			"Cash Basis"});
			this.reportMethodComboBoxEdit.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
			this.reportMethodComboBoxEdit.Size = new System.Drawing.Size(102, 20);
			this.reportMethodComboBoxEdit.TabIndex = 1;
			// 
			// labelControl2
			// 
			this.labelControl2.Location = new System.Drawing.Point(434, 9);
			this.labelControl2.Name = "labelControl2";
			this.labelControl2.Size = new System.Drawing.Size(90, 13);
			this.labelControl2.TabIndex = 1;
			this.labelControl2.Text = "Reporting Method:";
			// 
			// hideZeroBalanceCheckEdit
			// 
			this.hideZeroBalanceCheckEdit.Location = new System.Drawing.Point(432, 82);
			this.hideZeroBalanceCheckEdit.Name = "hideZeroBalanceCheckEdit";
			this.hideZeroBalanceCheckEdit.Properties.Caption = "Hide Zero-Balance Accounts with Zero-Budget";
			this.hideZeroBalanceCheckEdit.Size = new System.Drawing.Size(255, 19);
			this.hideZeroBalanceCheckEdit.TabIndex = 8;
			// 
			// secondDateRangePanelControl
			// 
			this.secondDateRangePanelControl.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.secondDateRangePanelControl.Controls.Add(this.secondRangeComboBoxEdit);
			this.secondDateRangePanelControl.Controls.Add(this.secondMinDate);
			this.secondDateRangePanelControl.Enabled = false;
			this.secondDateRangePanelControl.Location = new System.Drawing.Point(162, 81);
			this.secondDateRangePanelControl.Name = "secondDateRangePanelControl";
			this.secondDateRangePanelControl.Size = new System.Drawing.Size(246, 20);
			this.secondDateRangePanelControl.TabIndex = 7;
			// 
			// secondRangeComboBoxEdit
			// 
			this.secondRangeComboBoxEdit.Location = new System.Drawing.Point(0, 0);
			this.secondRangeComboBoxEdit.Name = "secondRangeComboBoxEdit";
			this.secondRangeComboBoxEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.secondRangeComboBoxEdit.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
			this.secondRangeComboBoxEdit.Size = new System.Drawing.Size(122, 20);
			this.secondRangeComboBoxEdit.TabIndex = 0;
			this.secondRangeComboBoxEdit.SelectedValueChanged += new System.EventHandler(this.secondRangeComboBoxEdit_SelectedValueChanged);
			// 
			// secondMinDate
			// 
			this.secondMinDate.EditValue = null;
			this.secondMinDate.Location = new System.Drawing.Point(145, 0);
			this.secondMinDate.Name = "secondMinDate";
			this.secondMinDate.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.secondMinDate.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton()});
			this.secondMinDate.Size = new System.Drawing.Size(90, 20);
			this.secondMinDate.TabIndex = 1;
			this.secondMinDate.EditValueChanged += new System.EventHandler(this.secondDateEdit_EditValueChanged);
			// 
			// secondPeriodCheckEdit
			// 
			this.secondPeriodCheckEdit.Location = new System.Drawing.Point(9, 82);
			this.secondPeriodCheckEdit.Name = "secondPeriodCheckEdit";
			this.secondPeriodCheckEdit.Properties.Caption = "Comparison Date:";
			this.secondPeriodCheckEdit.Size = new System.Drawing.Size(147, 19);
			this.secondPeriodCheckEdit.TabIndex = 7;
			// 
			// excludeClosingAfterDateEdit
			// 
			this.excludeClosingAfterDateEdit.EditValue = null;
			this.excludeClosingAfterDateEdit.Enabled = false;
			this.excludeClosingAfterDateEdit.Location = new System.Drawing.Point(581, 56);
			this.excludeClosingAfterDateEdit.Name = "excludeClosingAfterDateEdit";
			this.excludeClosingAfterDateEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.excludeClosingAfterDateEdit.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton()});
			this.excludeClosingAfterDateEdit.Size = new System.Drawing.Size(102, 20);
			this.excludeClosingAfterDateEdit.TabIndex = 6;
			// 
			// excludeClosingCheckEdit
			// 
			this.excludeClosingCheckEdit.Location = new System.Drawing.Point(432, 56);
			this.excludeClosingCheckEdit.Name = "excludeClosingCheckEdit";
			this.excludeClosingCheckEdit.Properties.Caption = "Exclude Closing Entries";
			this.excludeClosingCheckEdit.Size = new System.Drawing.Size(143, 19);
			toolTipTitleItem1.Text = "Exclude Closing Entries";
			toolTipItem1.LeftIndent = 6;
			toolTipItem1.Text = "Disregard any transactions with type Closing Entry after the specified date, so you can view the report without the effects of an end-of-year closing process.";
			superToolTip1.Items.Add(toolTipTitleItem1);
			superToolTip1.Items.Add(toolTipItem1);
			this.excludeClosingCheckEdit.SuperTip = superToolTip1;
			this.excludeClosingCheckEdit.TabIndex = 5;
			// 
			// journalLookupEdit
			// 
			this.journalLookupEdit.Location = new System.Drawing.Point(162, 6);
			this.journalLookupEdit.Name = "journalLookupEdit";
			this.journalLookupEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.journalLookupEdit.Properties.DataSource = this.formattedJournalBindingSource;
			this.journalLookupEdit.Properties.DisplayMember = "JournalName";
			this.journalLookupEdit.Properties.ValueMember = "JournalID";
			this.journalLookupEdit.Size = new System.Drawing.Size(235, 20);
			this.journalLookupEdit.TabIndex = 0;
			// 
			// divisionCheckedComboBoxEdit
			// 
			this.divisionCheckedComboBoxEdit.EditValue = "";
			this.divisionCheckedComboBoxEdit.Location = new System.Drawing.Point(480, 31);
			this.divisionCheckedComboBoxEdit.Name = "divisionCheckedComboBoxEdit";
			this.divisionCheckedComboBoxEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.divisionCheckedComboBoxEdit.Properties.DataSource = this.divisionBindingSource;
			this.divisionCheckedComboBoxEdit.Properties.DisplayMember = "Name";
			this.divisionCheckedComboBoxEdit.Properties.NullText = "[Unspecified]";
			this.divisionCheckedComboBoxEdit.Properties.NullValuePromptShowForEmptyValue = true;
			this.divisionCheckedComboBoxEdit.Properties.ValueMember = "DivisionID";
			this.divisionCheckedComboBoxEdit.Size = new System.Drawing.Size(203, 20);
			this.divisionCheckedComboBoxEdit.TabIndex = 3;
			// 
			// labelControl6
			// 
			this.labelControl6.Location = new System.Drawing.Point(430, 34);
			this.labelControl6.Margin = new System.Windows.Forms.Padding(4);
			this.labelControl6.Name = "labelControl6";
			this.labelControl6.Size = new System.Drawing.Size(43, 13);
			this.labelControl6.TabIndex = 3;
			this.labelControl6.Text = "Division: ";
			// 
			// costCentreCheckedComboBoxEdit
			// 
			this.costCentreCheckedComboBoxEdit.EditValue = "";
			this.costCentreCheckedComboBoxEdit.Location = new System.Drawing.Point(162, 31);
			this.costCentreCheckedComboBoxEdit.Name = "costCentreCheckedComboBoxEdit";
			this.costCentreCheckedComboBoxEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.costCentreCheckedComboBoxEdit.Properties.DataSource = this.costCentreBindingSource;
			this.costCentreCheckedComboBoxEdit.Properties.DisplayMember = "Name";
			this.costCentreCheckedComboBoxEdit.Properties.NullText = "[Unspecified]";
			this.costCentreCheckedComboBoxEdit.Properties.NullValuePromptShowForEmptyValue = true;
			this.costCentreCheckedComboBoxEdit.Properties.ValueMember = "CostCenterID";
			this.costCentreCheckedComboBoxEdit.Size = new System.Drawing.Size(235, 20);
			this.costCentreCheckedComboBoxEdit.TabIndex = 2;
			// 
			// labelControl5
			// 
			this.labelControl5.Location = new System.Drawing.Point(11, 34);
			this.labelControl5.Margin = new System.Windows.Forms.Padding(4);
			this.labelControl5.Name = "labelControl5";
			this.labelControl5.Size = new System.Drawing.Size(65, 13);
			this.labelControl5.TabIndex = 2;
			this.labelControl5.Text = "Cost Centre: ";
			// 
			// BalanceSheetReportParameterView
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.Controls.Add(this.divisionCheckedComboBoxEdit);
			this.Controls.Add(this.labelControl6);
			this.Controls.Add(this.costCentreCheckedComboBoxEdit);
			this.Controls.Add(this.labelControl5);
			this.Controls.Add(this.journalLookupEdit);
			this.Controls.Add(this.excludeClosingAfterDateEdit);
			this.Controls.Add(this.excludeClosingCheckEdit);
			this.Controls.Add(this.secondPeriodCheckEdit);
			this.Controls.Add(this.secondDateRangePanelControl);
			this.Controls.Add(this.hideZeroBalanceCheckEdit);
			this.Controls.Add(this.reportMethodComboBoxEdit);
			this.Controls.Add(this.labelControl2);
			this.Controls.Add(this.labelControl1);
			this.Controls.Add(this.journalLabel);
			this.Controls.Add(this.dateRangePanelControl);
			this.MinimumSize = new System.Drawing.Size(706, 117);
			this.Name = "BalanceSheetReportParameterView";
			this.Size = new System.Drawing.Size(706, 117);
			((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dateRangePanelControl)).EndInit();
			this.dateRangePanelControl.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.firstRangeComboBoxEdit.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.firstMinDate.Properties.CalendarTimeProperties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.firstMinDate.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.formattedJournalBindingSource)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.reportMethodComboBoxEdit.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.hideZeroBalanceCheckEdit.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.secondDateRangePanelControl)).EndInit();
			this.secondDateRangePanelControl.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.secondRangeComboBoxEdit.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.secondMinDate.Properties.CalendarTimeProperties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.secondMinDate.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.secondPeriodCheckEdit.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.excludeClosingAfterDateEdit.Properties.CalendarTimeProperties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.excludeClosingAfterDateEdit.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.excludeClosingCheckEdit.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.journalLookupEdit.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.divisionCheckedComboBoxEdit.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.divisionBindingSource)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.costCentreCheckedComboBoxEdit.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.costCentreBindingSource)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private DevExpress.XtraEditors.PanelControl dateRangePanelControl;
		private DevExpress.XtraEditors.DateEdit firstMinDate;
		private DevExpress.XtraEditors.LabelControl journalLabel;
		private System.Windows.Forms.BindingSource formattedJournalBindingSource;
		private DevExpress.XtraEditors.LabelControl labelControl1;
		private DevExpress.XtraEditors.ComboBoxEdit reportMethodComboBoxEdit;
		private DevExpress.XtraEditors.LabelControl labelControl2;
		private DevExpress.XtraEditors.CheckEdit hideZeroBalanceCheckEdit;
		private DevExpress.XtraEditors.PanelControl secondDateRangePanelControl;
		private DevExpress.XtraEditors.DateEdit secondMinDate;
		private DevExpress.XtraEditors.CheckEdit secondPeriodCheckEdit;
		private DevExpress.XtraEditors.ComboBoxEdit firstRangeComboBoxEdit;
		private DevExpress.XtraEditors.ComboBoxEdit secondRangeComboBoxEdit;
		private DevExpress.XtraEditors.DateEdit excludeClosingAfterDateEdit;
		private DevExpress.XtraEditors.CheckEdit excludeClosingCheckEdit;
		private DevExpress.XtraEditors.CheckedComboBoxEdit journalLookupEdit;
		private DevExpress.XtraEditors.CheckedComboBoxEdit divisionCheckedComboBoxEdit;
		private System.Windows.Forms.BindingSource divisionBindingSource;
		private DevExpress.XtraEditors.LabelControl labelControl6;
		private DevExpress.XtraEditors.CheckedComboBoxEdit costCentreCheckedComboBoxEdit;
		private System.Windows.Forms.BindingSource costCentreBindingSource;
		private DevExpress.XtraEditors.LabelControl labelControl5;
	}
}

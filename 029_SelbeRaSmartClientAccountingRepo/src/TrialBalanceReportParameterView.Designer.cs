namespace SelbeRa.SmartClient.Accounting.Report
{
    partial class TrialBalanceReportParameterView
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

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.formattedJournalBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.journalLabel = new DevExpress.XtraEditors.LabelControl();
            this.dateRangeLabel = new DevExpress.XtraEditors.LabelControl();
            this.toLabel = new DevExpress.XtraEditors.LabelControl();
            this.startDateEdit = new DevExpress.XtraEditors.DateEdit();
            this.endDateEdit = new DevExpress.XtraEditors.DateEdit();
            this.journalCheckedComboBoxEdit = new DevExpress.XtraEditors.CheckedComboBoxEdit();
            this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
            this.costCentreBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.divisionBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.costCentreCheckedComboBoxEdit = new DevExpress.XtraEditors.CheckedComboBoxEdit();
            this.groupingComboBoxEdit = new DevExpress.XtraEditors.ComboBoxEdit();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.divisionCheckedComboBoxEdit = new DevExpress.XtraEditors.CheckedComboBoxEdit();
            this.labelControl6 = new DevExpress.XtraEditors.LabelControl();
            ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.formattedJournalBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.startDateEdit.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.startDateEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.endDateEdit.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.endDateEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.journalCheckedComboBoxEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.costCentreBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.divisionBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.costCentreCheckedComboBoxEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupingComboBoxEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.divisionCheckedComboBoxEdit.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // formattedJournalBindingSource
            // 
            this.formattedJournalBindingSource.DataSource = typeof(LANBEREX.SmartClient.Accounting.BusinessEntities.FormattedJournal);
            // 
            // journalLabel
            // 
            this.journalLabel.Location = new System.Drawing.Point(10, 12);
            this.journalLabel.Name = "journalLabel";
            this.journalLabel.Size = new System.Drawing.Size(42, 13);
            this.journalLabel.TabIndex = 0;
            this.journalLabel.Text = "Journal: ";
            // 
            // dateRangeLabel
            // 
            this.dateRangeLabel.Location = new System.Drawing.Point(10, 64);
            this.dateRangeLabel.Name = "dateRangeLabel";
            this.dateRangeLabel.Size = new System.Drawing.Size(61, 13);
            this.dateRangeLabel.TabIndex = 9;
            this.dateRangeLabel.Text = "Date Range:";
            // 
            // toLabel
            // 
            this.toLabel.Location = new System.Drawing.Point(212, 64);
            this.toLabel.Name = "toLabel";
            this.toLabel.Size = new System.Drawing.Size(10, 13);
            this.toLabel.TabIndex = 11;
            this.toLabel.Text = "to";
            // 
            // startDateEdit
            // 
            this.startDateEdit.EditValue = null;
            this.startDateEdit.Location = new System.Drawing.Point(94, 61);
            this.startDateEdit.Name = "startDateEdit";
            this.startDateEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.startDateEdit.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.startDateEdit.Size = new System.Drawing.Size(110, 20);
            this.startDateEdit.TabIndex = 9;
            // 
            // endDateEdit
            // 
            this.endDateEdit.EditValue = null;
            this.endDateEdit.Location = new System.Drawing.Point(229, 61);
            this.endDateEdit.Name = "endDateEdit";
            this.endDateEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.endDateEdit.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.endDateEdit.Size = new System.Drawing.Size(110, 20);
            this.endDateEdit.TabIndex = 11;
            // 
            // journalCheckedComboBoxEdit
            // 
            this.journalCheckedComboBoxEdit.EditValue = "";
            this.journalCheckedComboBoxEdit.Location = new System.Drawing.Point(94, 9);
            this.journalCheckedComboBoxEdit.Name = "journalCheckedComboBoxEdit";
            this.journalCheckedComboBoxEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.journalCheckedComboBoxEdit.Properties.DataSource = this.formattedJournalBindingSource;
            this.journalCheckedComboBoxEdit.Properties.DisplayMember = "JournalName";
            this.journalCheckedComboBoxEdit.Properties.ValueMember = "JournalID";
            this.journalCheckedComboBoxEdit.Size = new System.Drawing.Size(245, 20);
            this.journalCheckedComboBoxEdit.TabIndex = 1;
            // 
            // labelControl3
            // 
            this.labelControl3.Location = new System.Drawing.Point(9, 38);
            this.labelControl3.Margin = new System.Windows.Forms.Padding(4);
            this.labelControl3.Name = "labelControl3";
            this.labelControl3.Size = new System.Drawing.Size(65, 13);
            this.labelControl3.TabIndex = 5;
            this.labelControl3.Text = "Cost Centre: ";
            // 
            // costCentreBindingSource
            // 
            this.costCentreBindingSource.DataSource = typeof(SelbeRa.SmartClient.Accounting.Interface.BusinessEntities.UICostCentre);
            // 
            // divisionBindingSource
            // 
            this.divisionBindingSource.DataSource = typeof(LANBEREX.Infrastructure.Domain.Division);
            // 
            // costCentreCheckedComboBoxEdit
            // 
            this.costCentreCheckedComboBoxEdit.EditValue = "";
            this.costCentreCheckedComboBoxEdit.Location = new System.Drawing.Point(94, 35);
            this.costCentreCheckedComboBoxEdit.Name = "costCentreCheckedComboBoxEdit";
            this.costCentreCheckedComboBoxEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.costCentreCheckedComboBoxEdit.Properties.DataSource = this.costCentreBindingSource;
            this.costCentreCheckedComboBoxEdit.Properties.DisplayMember = "Name";
            this.costCentreCheckedComboBoxEdit.Properties.NullText = "[Unspecified]";
            this.costCentreCheckedComboBoxEdit.Properties.NullValuePromptShowForEmptyValue = true;
            this.costCentreCheckedComboBoxEdit.Properties.ValueMember = "CostCenterID";
            this.costCentreCheckedComboBoxEdit.Size = new System.Drawing.Size(245, 20);
            this.costCentreCheckedComboBoxEdit.TabIndex = 5;
            // 
            // groupingComboBoxEdit
            // 
            this.groupingComboBoxEdit.EditValue = "";
            this.groupingComboBoxEdit.Location = new System.Drawing.Point(478, 9);
            this.groupingComboBoxEdit.Name = "groupingComboBoxEdit";
            this.groupingComboBoxEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.groupingComboBoxEdit.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.groupingComboBoxEdit.Size = new System.Drawing.Size(245, 20);
            this.groupingComboBoxEdit.TabIndex = 3;
            // 
            // labelControl2
            // 
            this.labelControl2.Location = new System.Drawing.Point(397, 12);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new System.Drawing.Size(48, 13);
            this.labelControl2.TabIndex = 3;
            this.labelControl2.Text = "Group By:";
            // 
            // divisionCheckedComboBoxEdit
            // 
            this.divisionCheckedComboBoxEdit.EditValue = "";
            this.divisionCheckedComboBoxEdit.Location = new System.Drawing.Point(478, 35);
            this.divisionCheckedComboBoxEdit.Name = "divisionCheckedComboBoxEdit";
            this.divisionCheckedComboBoxEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.divisionCheckedComboBoxEdit.Properties.DataSource = this.divisionBindingSource;
            this.divisionCheckedComboBoxEdit.Properties.DisplayMember = "Name";
            this.divisionCheckedComboBoxEdit.Properties.NullText = "[Unspecified]";
            this.divisionCheckedComboBoxEdit.Properties.NullValuePromptShowForEmptyValue = true;
            this.divisionCheckedComboBoxEdit.Properties.ValueMember = "DivisionID";
            this.divisionCheckedComboBoxEdit.Size = new System.Drawing.Size(245, 20);
            this.divisionCheckedComboBoxEdit.TabIndex = 7;
            // 
            // labelControl6
            // 
            this.labelControl6.Location = new System.Drawing.Point(397, 38);
            this.labelControl6.Margin = new System.Windows.Forms.Padding(4);
            this.labelControl6.Name = "labelControl6";
            this.labelControl6.Size = new System.Drawing.Size(43, 13);
            this.labelControl6.TabIndex = 7;
            this.labelControl6.Text = "Division: ";
            // 
            // TrialBalanceReportParameterView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.divisionCheckedComboBoxEdit);
            this.Controls.Add(this.labelControl6);
            this.Controls.Add(this.groupingComboBoxEdit);
            this.Controls.Add(this.labelControl2);
            this.Controls.Add(this.costCentreCheckedComboBoxEdit);
            this.Controls.Add(this.labelControl3);
            this.Controls.Add(this.journalCheckedComboBoxEdit);
            this.Controls.Add(this.endDateEdit);
            this.Controls.Add(this.startDateEdit);
            this.Controls.Add(this.toLabel);
            this.Controls.Add(this.dateRangeLabel);
            this.Controls.Add(this.journalLabel);
            this.MinimumSize = new System.Drawing.Size(604, 122);
            this.Name = "TrialBalanceReportParameterView";
            this.Size = new System.Drawing.Size(747, 122);
            ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.formattedJournalBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.startDateEdit.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.startDateEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.endDateEdit.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.endDateEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.journalCheckedComboBoxEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.costCentreBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.divisionBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.costCentreCheckedComboBoxEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupingComboBoxEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.divisionCheckedComboBoxEdit.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private DevExpress.XtraEditors.LabelControl journalLabel;
        private System.Windows.Forms.BindingSource formattedJournalBindingSource;
        private DevExpress.XtraEditors.LabelControl dateRangeLabel;
        private DevExpress.XtraEditors.LabelControl toLabel;
        private DevExpress.XtraEditors.DateEdit startDateEdit;
        private DevExpress.XtraEditors.DateEdit endDateEdit;
        private DevExpress.XtraEditors.CheckedComboBoxEdit journalCheckedComboBoxEdit;
        private DevExpress.XtraEditors.LabelControl labelControl3;
        private System.Windows.Forms.BindingSource costCentreBindingSource;
        private System.Windows.Forms.BindingSource divisionBindingSource;
        private DevExpress.XtraEditors.CheckedComboBoxEdit costCentreCheckedComboBoxEdit;
        private DevExpress.XtraEditors.ComboBoxEdit groupingComboBoxEdit;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private DevExpress.XtraEditors.CheckedComboBoxEdit divisionCheckedComboBoxEdit;
        private DevExpress.XtraEditors.LabelControl labelControl6;
    }
}

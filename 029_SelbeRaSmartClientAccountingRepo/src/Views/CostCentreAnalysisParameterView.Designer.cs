namespace SelbeRa.SmartClient.Accounting.Report.Views
{
    partial class CostCentreAnalysisParameterView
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
            this.dateRangePanelControl = new DevExpress.XtraEditors.PanelControl();
            this.firstRangeComboBoxEdit = new DevExpress.XtraEditors.ComboBoxEdit();
            this.firstMinDate = new DevExpress.XtraEditors.DateEdit();
            this.firstMaxDate = new DevExpress.XtraEditors.DateEdit();
            this.formattedJournalBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.reportMethodComboBoxEdit = new DevExpress.XtraEditors.ComboBoxEdit();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.hideZeroBalanceCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.journalLookupEdit = new DevExpress.XtraEditors.CheckedComboBoxEdit();
            this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl4 = new DevExpress.XtraEditors.LabelControl();
            this.comboBoxEdit1 = new DevExpress.XtraEditors.ComboBoxEdit();
            this.costCentreCheckedComboBoxEdit = new DevExpress.XtraEditors.CheckedComboBoxEdit();
            this.costCentreBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.labelControl5 = new DevExpress.XtraEditors.LabelControl();
            this.divisionBindingSource = new System.Windows.Forms.BindingSource(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateRangePanelControl)).BeginInit();
            this.dateRangePanelControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.firstRangeComboBoxEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.firstMinDate.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.firstMinDate.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.firstMaxDate.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.firstMaxDate.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.formattedJournalBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.reportMethodComboBoxEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.hideZeroBalanceCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.journalLookupEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.costCentreCheckedComboBoxEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.costCentreBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.divisionBindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // dateRangePanelControl
            // 
            this.dateRangePanelControl.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.dateRangePanelControl.Controls.Add(this.firstRangeComboBoxEdit);
            this.dateRangePanelControl.Controls.Add(this.firstMinDate);
            this.dateRangePanelControl.Controls.Add(this.firstMaxDate);
            this.dateRangePanelControl.Location = new System.Drawing.Point(162, 56);
            this.dateRangePanelControl.Name = "dateRangePanelControl";
            this.dateRangePanelControl.Size = new System.Drawing.Size(288, 20);
            this.dateRangePanelControl.TabIndex = 5;
            // 
            // firstRangeComboBoxEdit
            // 
            this.firstRangeComboBoxEdit.Location = new System.Drawing.Point(0, 0);
            this.firstRangeComboBoxEdit.Name = "firstRangeComboBoxEdit";
            this.firstRangeComboBoxEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.firstRangeComboBoxEdit.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.firstRangeComboBoxEdit.Size = new System.Drawing.Size(95, 20);
            this.firstRangeComboBoxEdit.TabIndex = 0;
            this.firstRangeComboBoxEdit.SelectedValueChanged += new System.EventHandler(this.firstRangeComboBoxEdit_SelectedValueChanged);
            // 
            // firstMinDate
            // 
            this.firstMinDate.EditValue = null;
            this.firstMinDate.Location = new System.Drawing.Point(101, 0);
            this.firstMinDate.Name = "firstMinDate";
            this.firstMinDate.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.firstMinDate.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.firstMinDate.Size = new System.Drawing.Size(90, 20);
            this.firstMinDate.TabIndex = 1;
            this.firstMinDate.EditValueChanged += new System.EventHandler(this.firstDate_EditValueChanged);
            // 
            // firstMaxDate
            // 
            this.firstMaxDate.EditValue = null;
            this.firstMaxDate.Location = new System.Drawing.Point(200, 0);
            this.firstMaxDate.Name = "firstMaxDate";
            this.firstMaxDate.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.firstMaxDate.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.firstMaxDate.Size = new System.Drawing.Size(88, 20);
            this.firstMaxDate.TabIndex = 2;
            this.firstMaxDate.EditValueChanged += new System.EventHandler(this.firstDate_EditValueChanged);
            // 
            // formattedJournalBindingSource
            // 
            this.formattedJournalBindingSource.DataSource = typeof(LANBEREX.SmartClient.Accounting.BusinessEntities.FormattedJournal);
            // 
            // labelControl1
            // 
            this.labelControl1.Location = new System.Drawing.Point(11, 59);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(61, 13);
            this.labelControl1.TabIndex = 5;
            this.labelControl1.Text = "Date Range:";
            // 
            // reportMethodComboBoxEdit
            // 
            this.reportMethodComboBoxEdit.EditValue = "Accrual Basis";
            this.reportMethodComboBoxEdit.Location = new System.Drawing.Point(585, 6);
            this.reportMethodComboBoxEdit.Name = "reportMethodComboBoxEdit";
            this.reportMethodComboBoxEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.reportMethodComboBoxEdit.Properties.Items.AddRange(new object[] {
            "Accrual Basis",
                          "Cash Basis"});
            this.reportMethodComboBoxEdit.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.reportMethodComboBoxEdit.Size = new System.Drawing.Size(161, 20);
            this.reportMethodComboBoxEdit.TabIndex = 4;
            this.reportMethodComboBoxEdit.Visible = false;
            // 
            // labelControl2
            // 
            this.labelControl2.Location = new System.Drawing.Point(475, 9);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new System.Drawing.Size(90, 13);
            this.labelControl2.TabIndex = 3;
            this.labelControl2.Text = "Reporting Method:";
            this.labelControl2.Visible = false;
            // 
            // hideZeroBalanceCheckEdit
            // 
            this.hideZeroBalanceCheckEdit.Location = new System.Drawing.Point(473, 6);
            this.hideZeroBalanceCheckEdit.Name = "hideZeroBalanceCheckEdit";
            this.hideZeroBalanceCheckEdit.Properties.Caption = "Hide Zero-Balance Accounts without Budget";
            this.hideZeroBalanceCheckEdit.Size = new System.Drawing.Size(243, 19);
            this.hideZeroBalanceCheckEdit.TabIndex = 1;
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
            this.journalLookupEdit.Size = new System.Drawing.Size(288, 20);
            this.journalLookupEdit.TabIndex = 0;
            // 
            // labelControl3
            // 
            this.labelControl3.Location = new System.Drawing.Point(11, 9);
            this.labelControl3.Name = "labelControl3";
            this.labelControl3.Size = new System.Drawing.Size(39, 13);
            this.labelControl3.TabIndex = 0;
            this.labelControl3.Text = "Journal:";
            // 
            // labelControl4
            // 
            this.labelControl4.Location = new System.Drawing.Point(475, 9);
            this.labelControl4.Name = "labelControl4";
            this.labelControl4.Size = new System.Drawing.Size(75, 13);
            this.labelControl4.TabIndex = 3;
            this.labelControl4.Text = "Show to Depth:";
            this.labelControl4.Visible = false;
            // 
            // comboBoxEdit1
            // 
            this.comboBoxEdit1.EditValue = "All Categories and Accounts";
            this.comboBoxEdit1.Location = new System.Drawing.Point(585, 6);
            this.comboBoxEdit1.Name = "comboBoxEdit1";
            this.comboBoxEdit1.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.comboBoxEdit1.Properties.Items.AddRange(new object[] {
            "All Categories and Accounts",
            "Level 1 Categories",
            "Level 2 Categories",
            "Level 3 Categories",
            "Level 4 Categories",
            "Level 5 Categories"});
            this.comboBoxEdit1.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.comboBoxEdit1.Size = new System.Drawing.Size(161, 20);
            this.comboBoxEdit1.TabIndex = 2;
            this.comboBoxEdit1.Visible = false;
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
            this.costCentreCheckedComboBoxEdit.Size = new System.Drawing.Size(288, 20);
            this.costCentreCheckedComboBoxEdit.TabIndex = 3;
            // 
            // costCentreBindingSource
            // 
            this.costCentreBindingSource.DataSource = typeof(SelbeRa.SmartClient.Accounting.Interface.BusinessEntities.UICostCentre);
            // 
            // labelControl5
            // 
            this.labelControl5.Location = new System.Drawing.Point(11, 34);
            this.labelControl5.Margin = new System.Windows.Forms.Padding(4);
            this.labelControl5.Name = "labelControl5";
            this.labelControl5.Size = new System.Drawing.Size(65, 13);
            this.labelControl5.TabIndex = 3;
            this.labelControl5.Text = "Cost Centre: ";
            // 
            // divisionBindingSource
            // 
            this.divisionBindingSource.DataSource = typeof(LANBEREX.Infrastructure.Domain.Division);
            // 
            // CostCentreAnalysisParameterView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.costCentreCheckedComboBoxEdit);
            this.Controls.Add(this.labelControl5);
            this.Controls.Add(this.journalLookupEdit);
            this.Controls.Add(this.hideZeroBalanceCheckEdit);
            this.Controls.Add(this.comboBoxEdit1);
            this.Controls.Add(this.labelControl4);
            this.Controls.Add(this.reportMethodComboBoxEdit);
            this.Controls.Add(this.labelControl2);
            this.Controls.Add(this.labelControl3);
            this.Controls.Add(this.labelControl1);
            this.Controls.Add(this.dateRangePanelControl);
            this.MinimumSize = new System.Drawing.Size(867, 92);
            this.Name = "CostCentreAnalysisParameterView";
            this.Size = new System.Drawing.Size(867, 92);
            ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateRangePanelControl)).EndInit();
            this.dateRangePanelControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.firstRangeComboBoxEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.firstMinDate.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.firstMinDate.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.firstMaxDate.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.firstMaxDate.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.formattedJournalBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.reportMethodComboBoxEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.hideZeroBalanceCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.journalLookupEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.costCentreCheckedComboBoxEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.costCentreBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.divisionBindingSource)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private DevExpress.XtraEditors.PanelControl dateRangePanelControl;
        private DevExpress.XtraEditors.DateEdit firstMinDate;
        private DevExpress.XtraEditors.DateEdit firstMaxDate;
        private System.Windows.Forms.BindingSource formattedJournalBindingSource;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.ComboBoxEdit reportMethodComboBoxEdit;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private DevExpress.XtraEditors.CheckEdit hideZeroBalanceCheckEdit;
        private DevExpress.XtraEditors.ComboBoxEdit firstRangeComboBoxEdit;
        private DevExpress.XtraEditors.CheckedComboBoxEdit journalLookupEdit;
        private DevExpress.XtraEditors.LabelControl labelControl3;
        private DevExpress.XtraEditors.LabelControl labelControl4;
        private DevExpress.XtraEditors.ComboBoxEdit comboBoxEdit1;
        private DevExpress.XtraEditors.CheckedComboBoxEdit costCentreCheckedComboBoxEdit;
        private System.Windows.Forms.BindingSource costCentreBindingSource;
        private DevExpress.XtraEditors.LabelControl labelControl5;
        private System.Windows.Forms.BindingSource divisionBindingSource;
    }
}

namespace SelbeRa.SmartClient.Accounting.Report.Views
{
    partial class SFPoReportParameterView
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
            components = new System.ComponentModel.Container();
            DevExpress.Utils.SuperToolTip superToolTip1 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem1 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem1 = new DevExpress.Utils.ToolTipItem();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.journalLabel = new DevExpress.XtraEditors.LabelControl();
            this.dateRangePanelControl = new DevExpress.XtraEditors.PanelControl();
            this.pointInTime = new DevExpress.XtraEditors.DateEdit();
            this.journalLookupEdit = new DevExpress.XtraEditors.LookUpEdit();
            this.formattedJournalBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.reportMethodComboBoxEdit = new DevExpress.XtraEditors.ComboBoxEdit();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.excludeClosingCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.excludeClosingAfterDateEdit = new DevExpress.XtraEditors.DateEdit();
            ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateRangePanelControl)).BeginInit();
            this.dateRangePanelControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pointInTime.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pointInTime.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.journalLookupEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.formattedJournalBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.reportMethodComboBoxEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.excludeClosingCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.excludeClosingAfterDateEdit.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.excludeClosingAfterDateEdit.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // labelControl1
            // 
            this.labelControl1.Location = new System.Drawing.Point(13, 41);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(30, 13);
            this.labelControl1.TabIndex = 23;
            this.labelControl1.Text = "As At:";
            // 
            // journalLabel
            // 
            this.journalLabel.Location = new System.Drawing.Point(13, 15);
            this.journalLabel.Name = "journalLabel";
            this.journalLabel.Size = new System.Drawing.Size(42, 13);
            this.journalLabel.TabIndex = 22;
            this.journalLabel.Text = "Journal: ";
            // 
            // dateRangePanelControl
            // 
            this.dateRangePanelControl.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.dateRangePanelControl.Controls.Add(this.pointInTime);
            this.dateRangePanelControl.Location = new System.Drawing.Point(88, 38);
            this.dateRangePanelControl.Name = "dateRangePanelControl";
            this.dateRangePanelControl.Size = new System.Drawing.Size(187, 20);
            this.dateRangePanelControl.TabIndex = 20;
            // 
            // pointInTime
            // 
            this.pointInTime.EditValue = null;
            this.pointInTime.Location = new System.Drawing.Point(0, 0);
            this.pointInTime.Name = "pointInTime";
            this.pointInTime.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.pointInTime.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.pointInTime.Properties.CalendarTimeProperties.CloseUpKey = new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.F4);
            this.pointInTime.Properties.CalendarTimeProperties.PopupBorderStyle = DevExpress.XtraEditors.Controls.PopupBorderStyles.NoBorders;
            this.pointInTime.Size = new System.Drawing.Size(102, 20);
            this.pointInTime.TabIndex = 7;
            // 
            // journalLookupEdit
            // 
            this.journalLookupEdit.Location = new System.Drawing.Point(88, 12);
            this.journalLookupEdit.Name = "journalLookupEdit";
            this.journalLookupEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.journalLookupEdit.Properties.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("JournalName", "Name", 68, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near)});
            this.journalLookupEdit.Properties.DataSource = this.formattedJournalBindingSource;
            this.journalLookupEdit.Properties.DisplayMember = "JournalName";
            this.journalLookupEdit.Properties.NullText = "[All Journals]";
            this.journalLookupEdit.Properties.ValueMember = "JournalID";
            this.journalLookupEdit.Size = new System.Drawing.Size(187, 20);
            this.journalLookupEdit.TabIndex = 21;
            // 
            // formattedJournalBindingSource
            // 
            this.formattedJournalBindingSource.DataSource = typeof(LANBEREX.SmartClient.Accounting.BusinessEntities.FormattedJournal);
            // 
            // reportMethodComboBoxEdit
            // 
            this.reportMethodComboBoxEdit.EditValue = "Accrual Basis";
            this.reportMethodComboBoxEdit.Location = new System.Drawing.Point(460, 12);
            this.reportMethodComboBoxEdit.Name = "reportMethodComboBoxEdit";
            this.reportMethodComboBoxEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.reportMethodComboBoxEdit.Properties.Items.AddRange(new object[] {
            "Accrual Basis",
            "Cash Basis"});
            this.reportMethodComboBoxEdit.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.reportMethodComboBoxEdit.Size = new System.Drawing.Size(100, 20);
            this.reportMethodComboBoxEdit.TabIndex = 37;
            // 
            // labelControl2
            // 
            this.labelControl2.Location = new System.Drawing.Point(313, 15);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new System.Drawing.Size(90, 13);
            this.labelControl2.TabIndex = 36;
            this.labelControl2.Text = "Reporting Method:";
            // 
            // excludeClosingCheckEdit
            // 
            this.excludeClosingCheckEdit.Location = new System.Drawing.Point(311, 38);
            this.excludeClosingCheckEdit.Name = "excludeClosingCheckEdit";
            this.excludeClosingCheckEdit.Properties.Caption = "Exclude Closing Entries";
            this.excludeClosingCheckEdit.Size = new System.Drawing.Size(143, 19);
            toolTipTitleItem1.Text = "Exclude Closing Entries";
            toolTipItem1.LeftIndent = 6;
            toolTipItem1.Text = "Disregard any transactions with type Closing Entry after the specified date, so yo" +
    "u can view the report without the effects of an end-of-year closing process.";
            superToolTip1.Items.Add(toolTipTitleItem1);
            superToolTip1.Items.Add(toolTipItem1);
            this.excludeClosingCheckEdit.SuperTip = superToolTip1;
            this.excludeClosingCheckEdit.TabIndex = 38;
            // 
            // excludeClosingAfterDateEdit
            // 
            this.excludeClosingAfterDateEdit.EditValue = null;
            this.excludeClosingAfterDateEdit.Location = new System.Drawing.Point(460, 38);
            this.excludeClosingAfterDateEdit.Name = "excludeClosingAfterDateEdit";
            this.excludeClosingAfterDateEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.excludeClosingAfterDateEdit.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.excludeClosingAfterDateEdit.Properties.CalendarTimeProperties.CloseUpKey = new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.F4);
            this.excludeClosingAfterDateEdit.Properties.CalendarTimeProperties.PopupBorderStyle = DevExpress.XtraEditors.Controls.PopupBorderStyles.NoBorders;
            this.excludeClosingAfterDateEdit.Size = new System.Drawing.Size(102, 20);
            this.excludeClosingAfterDateEdit.TabIndex = 7;
            // 
            // SFPoReportParameterView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.excludeClosingAfterDateEdit);
            this.Controls.Add(this.excludeClosingCheckEdit);
            this.Controls.Add(this.reportMethodComboBoxEdit);
            this.Controls.Add(this.labelControl2);
            this.Controls.Add(this.labelControl1);
            this.Controls.Add(this.journalLabel);
            this.Controls.Add(this.dateRangePanelControl);
            this.Controls.Add(this.journalLookupEdit);
            this.MinimumSize = new System.Drawing.Size(0, 70);
            this.Name = "SFPoReportParameterView";
            this.Size = new System.Drawing.Size(635, 70);
            ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateRangePanelControl)).EndInit();
            this.dateRangePanelControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pointInTime.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pointInTime.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.journalLookupEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.formattedJournalBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.reportMethodComboBoxEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.excludeClosingCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.excludeClosingAfterDateEdit.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.excludeClosingAfterDateEdit.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.LabelControl journalLabel;
        private DevExpress.XtraEditors.PanelControl dateRangePanelControl;
        private DevExpress.XtraEditors.DateEdit pointInTime;
        private DevExpress.XtraEditors.LookUpEdit journalLookupEdit;
        private System.Windows.Forms.BindingSource formattedJournalBindingSource;
        private DevExpress.XtraEditors.ComboBoxEdit reportMethodComboBoxEdit;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private DevExpress.XtraEditors.CheckEdit excludeClosingCheckEdit;
        private DevExpress.XtraEditors.DateEdit excludeClosingAfterDateEdit;
    }
}

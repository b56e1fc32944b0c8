namespace SelbeRa.SmartClient.Accounting.Report.Views
{
    partial class AccountChartReportParameterView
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
            this.journalLabel = new DevExpress.XtraEditors.LabelControl();
            this.journalLookupEdit = new DevExpress.XtraEditors.LookUpEdit();
            this.formattedJournalBindingSource = new System.Windows.Forms.BindingSource(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.journalLookupEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.formattedJournalBindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // journalLabel
            // 
            this.journalLabel.Location = new System.Drawing.Point(13, 15);
            this.journalLabel.Name = "journalLabel";
            this.journalLabel.Size = new System.Drawing.Size(42, 13);
            this.journalLabel.TabIndex = 22;
            this.journalLabel.Text = "Journal: ";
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
            // AccountChartReportParameterView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.journalLabel);
            this.Controls.Add(this.journalLookupEdit);
            this.MinimumSize = new System.Drawing.Size(0, 70);
            this.Name = "AccountChartReportParameterView";
            this.Size = new System.Drawing.Size(552, 70);
            ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.journalLookupEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.formattedJournalBindingSource)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private DevExpress.XtraEditors.LabelControl journalLabel;
        private DevExpress.XtraEditors.LookUpEdit journalLookupEdit;
        private System.Windows.Forms.BindingSource formattedJournalBindingSource;
    }
}

namespace LANBEREX.SmartClient.Accounting
{
    partial class BankTransactionListView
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
            this.leftPanelControl = new DevExpress.XtraEditors.PanelControl();
            this.historyInfoLabelControl = new DevExpress.XtraEditors.LabelControl();
            this.historyJournalLabelControl = new DevExpress.XtraEditors.LabelControl();
            this.historyJournalComboBox = new DevExpress.XtraEditors.LookUpEdit();
            this.historyJournalBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.mainPanelControl = new DevExpress.XtraEditors.PanelControl();
            this.historyAccountLabelControl = new DevExpress.XtraEditors.LabelControl();
            this.historyBankAccountLookUpEdit = new DevExpress.XtraEditors.LookUpEdit();
            this.historyCashAccountBindingSource = new System.Windows.Forms.BindingSource(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.leftPanelControl)).BeginInit();
            this.leftPanelControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.historyJournalComboBox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.historyJournalBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.mainPanelControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.historyBankAccountLookUpEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.historyCashAccountBindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // leftPanelControl
            // 
            this.leftPanelControl.Appearance.BackColor = System.Drawing.Color.Gainsboro;
            this.leftPanelControl.Appearance.Options.UseBackColor = true;
            this.leftPanelControl.Controls.Add(this.historyInfoLabelControl);
            this.leftPanelControl.Controls.Add(this.historyAccountLabelControl);
            this.leftPanelControl.Controls.Add(this.historyBankAccountLookUpEdit);
            this.leftPanelControl.Controls.Add(this.historyJournalLabelControl);
            this.leftPanelControl.Controls.Add(this.historyJournalComboBox);
            this.leftPanelControl.Dock = System.Windows.Forms.DockStyle.Left;
            this.leftPanelControl.Location = new System.Drawing.Point(0, 0);
            this.leftPanelControl.MaximumSize = new System.Drawing.Size(175, 300);
            this.leftPanelControl.MinimumSize = new System.Drawing.Size(175, 300);
            this.leftPanelControl.Name = "leftPanelControl";
            this.leftPanelControl.Size = new System.Drawing.Size(175, 300);
            this.leftPanelControl.TabIndex = 1;
            // 
            // historyInfoLabelControl
            // 
            this.historyInfoLabelControl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.historyInfoLabelControl.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.historyInfoLabelControl.Location = new System.Drawing.Point(6, 178);
            this.historyInfoLabelControl.Name = "historyInfoLabelControl";
            this.historyInfoLabelControl.Size = new System.Drawing.Size(153, 39);
            this.historyInfoLabelControl.TabIndex = 4;
            this.historyInfoLabelControl.Text = "This page allows you to unmatch historic bank transactions.";
            // 
            // historyJournalLabelControl
            // 
            this.historyJournalLabelControl.Location = new System.Drawing.Point(6, 62);
            this.historyJournalLabelControl.Name = "historyJournalLabelControl";
            this.historyJournalLabelControl.Size = new System.Drawing.Size(39, 13);
            this.historyJournalLabelControl.TabIndex = 0;
            this.historyJournalLabelControl.Text = "Journal:";
            // 
            // historyJournalComboBox
            // 
            this.historyJournalComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.historyJournalComboBox.Location = new System.Drawing.Point(6, 81);
            this.historyJournalComboBox.Name = "historyJournalComboBox";
            this.historyJournalComboBox.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.historyJournalComboBox.Properties.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("JournalName", "JournalName", 150, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near, DevExpress.Data.ColumnSortOrder.None, DevExpress.Utils.DefaultBoolean.Default),
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("JournalTypeName", "JournalTypeName", 50, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near, DevExpress.Data.ColumnSortOrder.None, DevExpress.Utils.DefaultBoolean.Default)});
            this.historyJournalComboBox.Properties.DataSource = this.historyJournalBindingSource;
            this.historyJournalComboBox.Properties.DisplayMember = "JournalName";
            this.historyJournalComboBox.Properties.NullText = "";
            this.historyJournalComboBox.Properties.ShowFooter = false;
            this.historyJournalComboBox.Properties.ShowHeader = false;
            this.historyJournalComboBox.Size = new System.Drawing.Size(153, 20);
            this.historyJournalComboBox.TabIndex = 1;
            this.historyJournalComboBox.EditValueChanged += new System.EventHandler(this.journalComboBox_EditValueChanged);
            // 
            // historyJournalBindingSource
            // 
            this.historyJournalBindingSource.DataSource = typeof(LANBEREX.SmartClient.Accounting.BusinessEntities.FormattedJournal);
            // 
            // mainPanelControl
            // 
            this.mainPanelControl.Appearance.BackColor = System.Drawing.Color.Gainsboro;
            this.mainPanelControl.Appearance.Options.UseBackColor = true;
            this.mainPanelControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mainPanelControl.Location = new System.Drawing.Point(200, 0);
            this.mainPanelControl.Name = "mainPanelControl";
            this.mainPanelControl.Size = new System.Drawing.Size(604, 482);
            this.mainPanelControl.TabIndex = 2;
            // 
            // historyAccountLabelControl
            // 
            this.historyAccountLabelControl.Location = new System.Drawing.Point(6, 109);
            this.historyAccountLabelControl.Name = "historyAccountLabelControl";
            this.historyAccountLabelControl.Size = new System.Drawing.Size(104, 13);
            this.historyAccountLabelControl.TabIndex = 2;
            this.historyAccountLabelControl.Text = "Account to Reconcile:";
            // 
            // historyBankAccountLookUpEdit
            // 
            this.historyBankAccountLookUpEdit.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.historyBankAccountLookUpEdit.Location = new System.Drawing.Point(6, 128);
            this.historyBankAccountLookUpEdit.Name = "historyBankAccountLookUpEdit";
            this.historyBankAccountLookUpEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.historyBankAccountLookUpEdit.Properties.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("AccountName", "Account Name", 72, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near, DevExpress.Data.ColumnSortOrder.None, DevExpress.Utils.DefaultBoolean.Default),
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("BankAccountName", "Bank Account Name"),
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("BankBSB", "BSB"),
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("BankAccountNumber", "Account Number")});
            this.historyBankAccountLookUpEdit.Properties.DataSource = this.historyCashAccountBindingSource;
            this.historyBankAccountLookUpEdit.Properties.DisplayMember = "AccountName";
            this.historyBankAccountLookUpEdit.Properties.NullText = "";
            this.historyBankAccountLookUpEdit.Size = new System.Drawing.Size(153, 20);
            this.historyBankAccountLookUpEdit.TabIndex = 3;
            this.historyBankAccountLookUpEdit.EditValueChanged += new System.EventHandler(this.bankAccountLookUpEdit_EditValueChanged);
            // 
            // historyCashAccountBindingSource
            // 
            this.historyCashAccountBindingSource.DataSource = typeof(LANBEREX.Infrastructure.Domain.Account);
            // 
            // BankTransactionListView
            // 
            this.Appearance.BackColor = System.Drawing.Color.DimGray;
            this.Appearance.BackColor2 = System.Drawing.Color.Gainsboro;
            this.Appearance.GradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
            this.Appearance.Options.UseBackColor = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.mainPanelControl);
            this.Controls.Add(this.leftPanelControl);
            this.Name = "BankTransactionListView";
            this.Size = new System.Drawing.Size(804, 482);
            ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.leftPanelControl)).EndInit();
            this.leftPanelControl.ResumeLayout(false);
            this.leftPanelControl.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.historyJournalComboBox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.historyJournalBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.mainPanelControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.historyBankAccountLookUpEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.historyCashAccountBindingSource)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraEditors.PanelControl leftPanelControl;
        private DevExpress.XtraEditors.PanelControl mainPanelControl;
        private DevExpress.XtraEditors.LookUpEdit historyJournalComboBox;
        private System.Windows.Forms.BindingSource historyJournalBindingSource;
        private DevExpress.XtraEditors.LabelControl historyJournalLabelControl;
        private DevExpress.XtraEditors.LabelControl historyAccountLabelControl;
        private DevExpress.XtraEditors.LabelControl historyInfoLabelControl;
        private DevExpress.XtraEditors.LookUpEdit historyBankAccountLookUpEdit;
        private System.Windows.Forms.BindingSource historyCashAccountBindingSource;
    }
}

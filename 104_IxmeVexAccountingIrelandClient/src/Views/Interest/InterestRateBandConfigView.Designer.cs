namespace IxmeVex.Accounting.Ireland.Client.Views.Interest
{
    partial class InterestRateBandConfigView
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
            this.billingRateDefinitionPanel = new DevExpress.XtraEditors.PanelControl();
            this.amountTextEdit = new DevExpress.XtraEditors.TextEdit();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.interestTransferPanel = new System.Windows.Forms.Panel();
            this.nominalLabel = new DevExpress.XtraEditors.LabelControl();
            this.trustInterestApplicableCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.nominalLookUpEdit = new DevExpress.XtraEditors.LookUpEdit();
            this.nominalBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.targetAccountLabel = new DevExpress.XtraEditors.LabelControl();
            this.targetAccountLookUpEdit = new DevExpress.XtraEditors.LookUpEdit();
            this.targetAccountBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.labelControl6 = new DevExpress.XtraEditors.LabelControl();
            this.sourceAccountLookUpEdit = new DevExpress.XtraEditors.LookUpEdit();
            this.sourceAccountBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.interestTransferLabel = new System.Windows.Forms.Label();
            this.accountBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.divisionBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.addRateBandButton = new DevExpress.XtraEditors.SimpleButton();
            this.deleteRateBandButton = new DevExpress.XtraEditors.SimpleButton();
            this.label1 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.billingRateDefinitionPanel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.amountTextEdit.Properties)).BeginInit();
            this.interestTransferPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nominalLookUpEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nominalBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.targetAccountLookUpEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.targetAccountBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sourceAccountLookUpEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sourceAccountBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.accountBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.divisionBindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // billingRateDefinitionPanel
            // 
            this.billingRateDefinitionPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.billingRateDefinitionPanel.Location = new System.Drawing.Point(10, 35);
            this.billingRateDefinitionPanel.Margin = new System.Windows.Forms.Padding(4);
            this.billingRateDefinitionPanel.Name = "billingRateDefinitionPanel";
            this.billingRateDefinitionPanel.Size = new System.Drawing.Size(720, 318);
            this.billingRateDefinitionPanel.TabIndex = 0;
            // 
            // amountTextEdit
            // 
            this.amountTextEdit.EditValue = new decimal(new int[] {
            30,
            0,
            0,
            0});
            this.amountTextEdit.Location = new System.Drawing.Point(95, 185);
            this.amountTextEdit.Margin = new System.Windows.Forms.Padding(4);
            this.amountTextEdit.Name = "amountTextEdit";
            this.amountTextEdit.Properties.DisplayFormat.FormatString = "c2";
            this.amountTextEdit.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.amountTextEdit.Properties.EditFormat.FormatString = "n2";
            this.amountTextEdit.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.amountTextEdit.Size = new System.Drawing.Size(82, 22);
            this.amountTextEdit.TabIndex = 45;
            // 
            // labelControl1
            // 
            this.labelControl1.Location = new System.Drawing.Point(10, 188);
            this.labelControl1.Margin = new System.Windows.Forms.Padding(4);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(68, 16);
            this.labelControl1.Text = "De minimis:";
            // 
            // trustInterestApplicableCheckEdit
            // 
            this.trustInterestApplicableCheckEdit.Location = new System.Drawing.Point(276, 188);
            this.trustInterestApplicableCheckEdit.Margin = new System.Windows.Forms.Padding(4);
            this.trustInterestApplicableCheckEdit.Name = "clientInterestAccruedCheckBox";
            this.trustInterestApplicableCheckEdit.Properties.Caption = "Default for Client Interest Accrued";
            this.trustInterestApplicableCheckEdit.Size = new System.Drawing.Size(549, 27);
            this.trustInterestApplicableCheckEdit.TabIndex = 46;
            // 
            // interestTransferPanel
            // 
            this.interestTransferPanel.Controls.Add(this.nominalLabel);
            this.interestTransferPanel.Controls.Add(this.nominalLookUpEdit);
            this.interestTransferPanel.Controls.Add(this.targetAccountLabel);
            this.interestTransferPanel.Controls.Add(this.targetAccountLookUpEdit);
            this.interestTransferPanel.Controls.Add(this.labelControl6);
            this.interestTransferPanel.Controls.Add(this.sourceAccountLookUpEdit);
            this.interestTransferPanel.Controls.Add(this.labelControl2);
            this.interestTransferPanel.Controls.Add(this.interestTransferLabel);
            this.interestTransferPanel.Controls.Add(this.labelControl1);
            this.interestTransferPanel.Controls.Add(this.amountTextEdit);
            this.interestTransferPanel.Controls.Add(this.trustInterestApplicableCheckEdit);
            this.interestTransferPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.interestTransferPanel.Location = new System.Drawing.Point(6, 389);
            this.interestTransferPanel.Name = "interestTransferPanel";
            this.interestTransferPanel.Size = new System.Drawing.Size(728, 238);
            this.interestTransferPanel.TabIndex = 15;
            // 
            // nominalLabel
            // 
            this.nominalLabel.Location = new System.Drawing.Point(276, 51);
            this.nominalLabel.Margin = new System.Windows.Forms.Padding(4);
            this.nominalLabel.Name = "nominalLabel";
            this.nominalLabel.Size = new System.Drawing.Size(51, 16);
            this.nominalLabel.Text = "Nominal:";
            // 
            // nominalLookUpEdit
            // 
            this.nominalLookUpEdit.Location = new System.Drawing.Point(276, 75);
            this.nominalLookUpEdit.Margin = new System.Windows.Forms.Padding(4);
            this.nominalLookUpEdit.Name = "nominalLookUpEdit";
            this.nominalLookUpEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.nominalLookUpEdit.Properties.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("AccountName", "Account Name", 100, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near, DevExpress.Data.ColumnSortOrder.None, DevExpress.Utils.DefaultBoolean.Default),
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("AccountCode", "Account Code", 30, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near, DevExpress.Data.ColumnSortOrder.None, DevExpress.Utils.DefaultBoolean.Default)});
            this.nominalLookUpEdit.Properties.DataSource = this.nominalBindingSource;
            this.nominalLookUpEdit.Properties.DisplayMember = "AccountName";
            this.nominalLookUpEdit.Properties.NullText = "";
            this.nominalLookUpEdit.Properties.ShowFooter = false;
            this.nominalLookUpEdit.Properties.ShowHeader = false;
            this.nominalLookUpEdit.Size = new System.Drawing.Size(307, 22);
            this.nominalLookUpEdit.TabIndex = 42;
            // 
            // nominalBindingSource
            // 
            this.nominalBindingSource.DataSource = typeof(LANBEREX.SmartClient.Accounting.BusinessEntities.FormattedAccount);
            // 
            // targetAccountLabel
            // 
            this.targetAccountLabel.Location = new System.Drawing.Point(6, 107);
            this.targetAccountLabel.Margin = new System.Windows.Forms.Padding(4);
            this.targetAccountLabel.Name = "targetAccountLabel";
            this.targetAccountLabel.Size = new System.Drawing.Size(69, 16);
            this.targetAccountLabel.Text = "To Account:";
            // 
            // targetAccountLookUpEdit
            // 
            this.targetAccountLookUpEdit.Location = new System.Drawing.Point(6, 131);
            this.targetAccountLookUpEdit.Margin = new System.Windows.Forms.Padding(4);
            this.targetAccountLookUpEdit.Name = "targetAccountLookUpEdit";
            this.targetAccountLookUpEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.targetAccountLookUpEdit.Properties.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("AccountName", "Account Name", 72, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near, DevExpress.Data.ColumnSortOrder.None, DevExpress.Utils.DefaultBoolean.Default)});
            this.targetAccountLookUpEdit.Properties.DataSource = this.targetAccountBindingSource;
            this.targetAccountLookUpEdit.Properties.DisplayMember = "AccountName";
            this.targetAccountLookUpEdit.Properties.NullText = "";
            this.targetAccountLookUpEdit.Properties.ShowFooter = false;
            this.targetAccountLookUpEdit.Properties.ShowHeader = false;
            this.targetAccountLookUpEdit.Size = new System.Drawing.Size(200, 22);
            this.targetAccountLookUpEdit.TabIndex = 43;
            // 
            // targetAccountBindingSource
            // 
            this.targetAccountBindingSource.DataSource = typeof(LANBEREX.SmartClient.Accounting.BusinessEntities.FormattedAccount);
            // 
            // labelControl6
            // 
            this.labelControl6.Location = new System.Drawing.Point(6, 51);
            this.labelControl6.Margin = new System.Windows.Forms.Padding(4);
            this.labelControl6.Name = "labelControl6";
            this.labelControl6.Size = new System.Drawing.Size(84, 16);
            this.labelControl6.Text = "From Account:";
            // 
            // sourceAccountLookUpEdit
            // 
            this.sourceAccountLookUpEdit.Location = new System.Drawing.Point(6, 75);
            this.sourceAccountLookUpEdit.Margin = new System.Windows.Forms.Padding(4);
            this.sourceAccountLookUpEdit.Name = "sourceAccountLookUpEdit";
            this.sourceAccountLookUpEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.sourceAccountLookUpEdit.Properties.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("AccountName", "Account Name", 72, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near, DevExpress.Data.ColumnSortOrder.None, DevExpress.Utils.DefaultBoolean.Default)});
            this.sourceAccountLookUpEdit.Properties.DataSource = this.sourceAccountBindingSource;
            this.sourceAccountLookUpEdit.Properties.DisplayMember = "AccountName";
            this.sourceAccountLookUpEdit.Properties.NullText = "";
            this.sourceAccountLookUpEdit.Properties.ShowFooter = false;
            this.sourceAccountLookUpEdit.Properties.ShowHeader = false;
            this.sourceAccountLookUpEdit.Size = new System.Drawing.Size(200, 22);
            this.sourceAccountLookUpEdit.TabIndex = 41;
            // 
            // sourceAccountBindingSource
            // 
            this.sourceAccountBindingSource.DataSource = typeof(LANBEREX.SmartClient.Accounting.BusinessEntities.FormattedAccount);
            // 
            // labelControl2
            // 
            this.labelControl2.Location = new System.Drawing.Point(6, 51);
            this.labelControl2.Margin = new System.Windows.Forms.Padding(4);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new System.Drawing.Size(43, 16);
            this.labelControl2.TabIndex = 39;
            this.labelControl2.Text = "Division";
            this.labelControl2.Visible = false;
            // 
            // interestTransferLabel
            // 
            this.interestTransferLabel.AutoSize = true;
            this.interestTransferLabel.Location = new System.Drawing.Point(3, 14);
            this.interestTransferLabel.Name = "interestTransferLabel";
            this.interestTransferLabel.Size = new System.Drawing.Size(195, 17);
            this.interestTransferLabel.TabIndex = 37;
            this.interestTransferLabel.Text = "Interest Transfer Configuration";
            // 
            // accountBindingSource
            // 
            this.accountBindingSource.DataSource = typeof(LANBEREX.Infrastructure.Domain.Account);
            // 
            // divisionBindingSource
            // 
            this.divisionBindingSource.DataSource = typeof(LANBEREX.Infrastructure.Domain.Division);
            // 
            // addRateBandButton
            // 
            this.addRateBandButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.addRateBandButton.Location = new System.Drawing.Point(10, 360);
            this.addRateBandButton.Name = "addRateBandButton";
            this.addRateBandButton.Size = new System.Drawing.Size(75, 23);
            this.addRateBandButton.TabIndex = 3;
            this.addRateBandButton.Text = "Add";
            this.addRateBandButton.Click += new System.EventHandler(this.addRateBandButton_Click);
            // 
            // deleteRateBandButton
            // 
            this.deleteRateBandButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.deleteRateBandButton.Location = new System.Drawing.Point(91, 360);
            this.deleteRateBandButton.Name = "deleteRateBandButton";
            this.deleteRateBandButton.Size = new System.Drawing.Size(75, 23);
            this.deleteRateBandButton.TabIndex = 4;
            this.deleteRateBandButton.Text = "Delete";
            this.deleteRateBandButton.Click += new System.EventHandler(this.deleteRateBandButton_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(9, 14);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(128, 17);
            this.label1.TabIndex = 38;
            this.label1.Text = "Interest Rate Bands";
            // 
            // InterestRateBandConfigView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(120F, 120F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.label1);
            this.Controls.Add(this.addRateBandButton);
            this.Controls.Add(this.interestTransferPanel);
            this.Controls.Add(this.deleteRateBandButton);
            this.Controls.Add(this.billingRateDefinitionPanel);
            this.Margin = new System.Windows.Forms.Padding(5);
            this.Name = "InterestRateBandConfigView";
            this.Padding = new System.Windows.Forms.Padding(6);
            this.Size = new System.Drawing.Size(740, 633);
            ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.billingRateDefinitionPanel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.amountTextEdit.Properties)).EndInit();
            this.interestTransferPanel.ResumeLayout(false);
            this.interestTransferPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nominalLookUpEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nominalBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.targetAccountLookUpEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.targetAccountBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sourceAccountLookUpEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sourceAccountBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.accountBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.divisionBindingSource)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private DevExpress.XtraEditors.PanelControl billingRateDefinitionPanel;
        private DevExpress.XtraEditors.TextEdit amountTextEdit;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private System.Windows.Forms.Panel interestTransferPanel;
        private System.Windows.Forms.Label interestTransferLabel;
        private DevExpress.XtraEditors.SimpleButton addRateBandButton;
        private DevExpress.XtraEditors.SimpleButton deleteRateBandButton;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private System.Windows.Forms.BindingSource divisionBindingSource;
        private DevExpress.XtraEditors.LabelControl targetAccountLabel;
        public DevExpress.XtraEditors.LookUpEdit targetAccountLookUpEdit;
        private DevExpress.XtraEditors.LabelControl labelControl6;
        private DevExpress.XtraEditors.LookUpEdit sourceAccountLookUpEdit;
        private System.Windows.Forms.BindingSource sourceAccountBindingSource;
        private System.Windows.Forms.BindingSource targetAccountBindingSource;
        private System.Windows.Forms.Label label1;
        private DevExpress.XtraEditors.LabelControl nominalLabel;
        private DevExpress.XtraEditors.CheckEdit trustInterestApplicableCheckEdit;
        private DevExpress.XtraEditors.LookUpEdit nominalLookUpEdit;
        private System.Windows.Forms.BindingSource accountBindingSource;
        private System.Windows.Forms.BindingSource nominalBindingSource;
    }
}

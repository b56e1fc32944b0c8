namespace LANBEREX.SmartClient.BusinessCore.Views
{
    partial class EmailPdfDistributorConfigView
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
            this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
            this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
            this.recipientComboBoxEdit = new DevExpress.XtraEditors.ComboBoxEdit();
            this.recipientEmailTextEdit = new DevExpress.XtraEditors.TextEdit();
            this.otherPrefsButton = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.recipientComboBoxEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.recipientEmailTextEdit.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // labelControl3
            // 
            this.labelControl3.Location = new System.Drawing.Point(4, 8);
            this.labelControl3.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.labelControl3.Name = "labelControl3";
            this.labelControl3.Size = new System.Drawing.Size(43, 13);
            this.labelControl3.TabIndex = 0;
            this.labelControl3.Text = "Email To:";
            // 
            // recipientComboBoxEdit
            // 
            this.recipientComboBoxEdit.EditValue = "Acting Person";
            this.recipientComboBoxEdit.Location = new System.Drawing.Point(85, 4);
            this.recipientComboBoxEdit.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.recipientComboBoxEdit.Name = "recipientComboBoxEdit";
            this.recipientComboBoxEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.recipientComboBoxEdit.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.recipientComboBoxEdit.Size = new System.Drawing.Size(137, 20);
            this.recipientComboBoxEdit.TabIndex = 1;
            this.recipientComboBoxEdit.SelectedIndexChanged += new System.EventHandler(this.recipientComboBoxEdit_SelectedIndexChanged);
            // 
            // recipientEmailTextEdit
            // 
            this.recipientEmailTextEdit.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.recipientEmailTextEdit.Location = new System.Drawing.Point(230, 4);
            this.recipientEmailTextEdit.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.recipientEmailTextEdit.Name = "recipientEmailTextEdit";
            this.recipientEmailTextEdit.Properties.NullValuePrompt = "[Specify comma separated emails]";
            this.recipientEmailTextEdit.Properties.NullValuePromptShowForEmptyValue = true;
            this.recipientEmailTextEdit.Size = new System.Drawing.Size(323, 20);
            this.recipientEmailTextEdit.TabIndex = 2;
            this.recipientEmailTextEdit.Visible = false;
            // 
            // otherPrefsButton
            // 
            this.otherPrefsButton.Location = new System.Drawing.Point(85, 29);
            this.otherPrefsButton.Name = "otherPrefsButton";
            this.otherPrefsButton.Size = new System.Drawing.Size(82, 23);
            this.otherPrefsButton.TabIndex = 6;
            this.otherPrefsButton.Text = "Preferences...";
            this.otherPrefsButton.Click += new System.EventHandler(this.otherPrefsButton_Click);
            // 
            // EmailPdfDistributorConfigView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.otherPrefsButton);
            this.Controls.Add(this.recipientEmailTextEdit);
            this.Controls.Add(this.recipientComboBoxEdit);
            this.Controls.Add(this.labelControl3);
            this.Margin = new System.Windows.Forms.Padding(5, 5, 5, 5);
            this.MaximumSize = new System.Drawing.Size(891, 105);
            this.Name = "EmailPdfDistributorConfigView";
            this.Size = new System.Drawing.Size(648, 80);
            ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.recipientComboBoxEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.recipientEmailTextEdit.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private DevExpress.XtraEditors.LabelControl labelControl3;
        private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog1;
        private DevExpress.XtraEditors.ComboBoxEdit recipientComboBoxEdit;
        private DevExpress.XtraEditors.TextEdit recipientEmailTextEdit;
        private DevExpress.XtraEditors.SimpleButton otherPrefsButton;
    }
}

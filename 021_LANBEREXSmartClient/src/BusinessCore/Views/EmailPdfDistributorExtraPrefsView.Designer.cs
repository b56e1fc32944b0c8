namespace LANBEREX.SmartClient.BusinessCore.Views
{
    partial class EmailPdfDistributorExtraPrefsView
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
            DevExpress.Utils.SuperToolTip superToolTip1 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem1 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem2 = new DevExpress.Utils.ToolTipItem();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EmailPdfDistributorExtraPrefsView));
            this.ccRecipientComboBoxEdit = new DevExpress.XtraEditors.ComboBoxEdit();
            this.ccRecipientEmailTextEdit = new DevExpress.XtraEditors.TextEdit();
            this.bodyMemoEdit = new DevExpress.XtraEditors.MemoEdit();
            this.simpleButton1 = new DevExpress.XtraEditors.SimpleButton();
            this.simpleButton2 = new DevExpress.XtraEditors.SimpleButton();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.bccRecipientComboBoxEdit = new DevExpress.XtraEditors.ComboBoxEdit();
            this.bccRecipientEmailTextEdit = new DevExpress.XtraEditors.TextEdit();
            this.ccCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.bccCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.subjectTextEdit = new DevExpress.XtraEditors.TextEdit();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.collateToSingleFileCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
            this.separatorControl1 = new DevExpress.XtraEditors.SeparatorControl();
            this.saveTemplateButton = new DevExpress.XtraEditors.SimpleButton();
            this.cancelTemplateButton = new DevExpress.XtraEditors.SimpleButton();
            this.templateNameTextEdit = new DevExpress.XtraEditors.TextEdit();
            this.deleteTemplateButton = new DevExpress.XtraEditors.SimpleButton();
            this.templateLookUpEdit = new DevExpress.XtraEditors.ComboBoxEdit();
            this.newTemplateButton = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ccRecipientComboBoxEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ccRecipientEmailTextEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bodyMemoEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bccRecipientComboBoxEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bccRecipientEmailTextEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ccCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bccCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.subjectTextEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.collateToSingleFileCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.separatorControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.templateNameTextEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.templateLookUpEdit.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // ccRecipientComboBoxEdit
            // 
            this.ccRecipientComboBoxEdit.EditValue = "Acting Person";
            this.ccRecipientComboBoxEdit.Enabled = false;
            this.ccRecipientComboBoxEdit.Location = new System.Drawing.Point(96, 33);
            this.ccRecipientComboBoxEdit.Margin = new System.Windows.Forms.Padding(4);
            this.ccRecipientComboBoxEdit.Name = "ccRecipientComboBoxEdit";
            this.ccRecipientComboBoxEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.ccRecipientComboBoxEdit.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.ccRecipientComboBoxEdit.Size = new System.Drawing.Size(103, 20);
            this.ccRecipientComboBoxEdit.TabIndex = 2;
            this.ccRecipientComboBoxEdit.SelectedIndexChanged += new System.EventHandler(this.ccRecipientComboBoxEdit_SelectedIndexChanged);
            // 
            // ccRecipientEmailTextEdit
            // 
            this.ccRecipientEmailTextEdit.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ccRecipientEmailTextEdit.Enabled = false;
            this.ccRecipientEmailTextEdit.Location = new System.Drawing.Point(207, 33);
            this.ccRecipientEmailTextEdit.Margin = new System.Windows.Forms.Padding(4);
            this.ccRecipientEmailTextEdit.Name = "ccRecipientEmailTextEdit";
            this.ccRecipientEmailTextEdit.Properties.NullValuePrompt = "[Specify comma separated emails]";
            this.ccRecipientEmailTextEdit.Properties.NullValuePromptShowForEmptyValue = true;
            this.ccRecipientEmailTextEdit.Size = new System.Drawing.Size(449, 20);
            this.ccRecipientEmailTextEdit.TabIndex = 3;
            this.ccRecipientEmailTextEdit.Visible = false;
            // 
            // bodyMemoEdit
            // 
            this.bodyMemoEdit.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.bodyMemoEdit.Location = new System.Drawing.Point(96, 109);
            this.bodyMemoEdit.Name = "bodyMemoEdit";
            this.bodyMemoEdit.Size = new System.Drawing.Size(560, 92);
            this.bodyMemoEdit.TabIndex = 10;
            // 
            // simpleButton1
            // 
            this.simpleButton1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.simpleButton1.Location = new System.Drawing.Point(500, 231);
            this.simpleButton1.Name = "simpleButton1";
            this.simpleButton1.Size = new System.Drawing.Size(75, 23);
            this.simpleButton1.TabIndex = 17;
            this.simpleButton1.Text = "OK";
            this.simpleButton1.Click += new System.EventHandler(this.okButton_Click);
            // 
            // simpleButton2
            // 
            this.simpleButton2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.simpleButton2.Location = new System.Drawing.Point(581, 231);
            this.simpleButton2.Name = "simpleButton2";
            this.simpleButton2.Size = new System.Drawing.Size(75, 23);
            this.simpleButton2.TabIndex = 18;
            this.simpleButton2.Text = "Cancel";
            this.simpleButton2.Click += new System.EventHandler(this.cancelButton_Click);
            // 
            // labelControl2
            // 
            this.labelControl2.Location = new System.Drawing.Point(15, 110);
            this.labelControl2.Margin = new System.Windows.Forms.Padding(4);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new System.Drawing.Size(28, 13);
            this.labelControl2.TabIndex = 9;
            this.labelControl2.Text = "Body:";
            // 
            // bccRecipientComboBoxEdit
            // 
            this.bccRecipientComboBoxEdit.EditValue = "Acting Person";
            this.bccRecipientComboBoxEdit.Enabled = false;
            this.bccRecipientComboBoxEdit.Location = new System.Drawing.Point(96, 58);
            this.bccRecipientComboBoxEdit.Margin = new System.Windows.Forms.Padding(4);
            this.bccRecipientComboBoxEdit.Name = "bccRecipientComboBoxEdit";
            this.bccRecipientComboBoxEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.bccRecipientComboBoxEdit.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.bccRecipientComboBoxEdit.Size = new System.Drawing.Size(103, 20);
            this.bccRecipientComboBoxEdit.TabIndex = 5;
            this.bccRecipientComboBoxEdit.SelectedIndexChanged += new System.EventHandler(this.bccRecipientComboBoxEdit_SelectedIndexChanged);
            // 
            // bccRecipientEmailTextEdit
            // 
            this.bccRecipientEmailTextEdit.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.bccRecipientEmailTextEdit.Enabled = false;
            this.bccRecipientEmailTextEdit.Location = new System.Drawing.Point(207, 58);
            this.bccRecipientEmailTextEdit.Margin = new System.Windows.Forms.Padding(4);
            this.bccRecipientEmailTextEdit.Name = "bccRecipientEmailTextEdit";
            this.bccRecipientEmailTextEdit.Properties.NullValuePrompt = "[Specify comma separated emails]";
            this.bccRecipientEmailTextEdit.Properties.NullValuePromptShowForEmptyValue = true;
            this.bccRecipientEmailTextEdit.Size = new System.Drawing.Size(449, 20);
            this.bccRecipientEmailTextEdit.TabIndex = 6;
            this.bccRecipientEmailTextEdit.Visible = false;
            // 
            // ccCheckEdit
            // 
            this.ccCheckEdit.Location = new System.Drawing.Point(15, 34);
            this.ccCheckEdit.Margin = new System.Windows.Forms.Padding(4);
            this.ccCheckEdit.Name = "ccCheckEdit";
            this.ccCheckEdit.Properties.Caption = "CC:";
            this.ccCheckEdit.Size = new System.Drawing.Size(73, 19);
            this.ccCheckEdit.TabIndex = 1;
            this.ccCheckEdit.CheckedChanged += new System.EventHandler(this.ccCheckEdit_CheckedChanged);
            // 
            // bccCheckEdit
            // 
            this.bccCheckEdit.Location = new System.Drawing.Point(15, 59);
            this.bccCheckEdit.Margin = new System.Windows.Forms.Padding(4);
            this.bccCheckEdit.Name = "bccCheckEdit";
            this.bccCheckEdit.Properties.Caption = "BCC:";
            this.bccCheckEdit.Size = new System.Drawing.Size(73, 19);
            this.bccCheckEdit.TabIndex = 4;
            this.bccCheckEdit.CheckedChanged += new System.EventHandler(this.bccCheckEdit_CheckedChanged);
            // 
            // subjectTextEdit
            // 
            this.subjectTextEdit.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.subjectTextEdit.Location = new System.Drawing.Point(96, 84);
            this.subjectTextEdit.Margin = new System.Windows.Forms.Padding(4);
            this.subjectTextEdit.Name = "subjectTextEdit";
            this.subjectTextEdit.Properties.NullValuePrompt = "[Specify comma separated emails]";
            this.subjectTextEdit.Properties.NullValuePromptShowForEmptyValue = true;
            this.subjectTextEdit.Size = new System.Drawing.Size(560, 20);
            this.subjectTextEdit.TabIndex = 8;
            // 
            // labelControl1
            // 
            this.labelControl1.Location = new System.Drawing.Point(15, 87);
            this.labelControl1.Margin = new System.Windows.Forms.Padding(4);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(40, 13);
            this.labelControl1.TabIndex = 7;
            this.labelControl1.Text = "Subject:";
            // 
            // collateToSingleFileCheckEdit
            // 
            this.collateToSingleFileCheckEdit.Location = new System.Drawing.Point(15, 9);
            this.collateToSingleFileCheckEdit.Margin = new System.Windows.Forms.Padding(4);
            this.collateToSingleFileCheckEdit.Name = "collateToSingleFileCheckEdit";
            this.collateToSingleFileCheckEdit.Properties.Caption = "Collate PDFs for each recipient";
            this.collateToSingleFileCheckEdit.Size = new System.Drawing.Size(177, 19);
            toolTipTitleItem1.Text = "Collate PDFs for each recipient";
            toolTipItem2.LeftIndent = 6;
            toolTipItem2.Text = resources.GetString("toolTipItem2.Text");
            superToolTip1.Items.Add(toolTipTitleItem1);
            superToolTip1.Items.Add(toolTipItem2);
            this.collateToSingleFileCheckEdit.SuperTip = superToolTip1;
            this.collateToSingleFileCheckEdit.TabIndex = 0;
            this.collateToSingleFileCheckEdit.CheckedChanged += new System.EventHandler(this.collateToSingleFileCheckEdit_CheckedChanged);
            // 
            // labelControl3
            // 
            this.labelControl3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.labelControl3.Location = new System.Drawing.Point(15, 236);
            this.labelControl3.Name = "labelControl3";
            this.labelControl3.Size = new System.Drawing.Size(48, 13);
            this.labelControl3.TabIndex = 12;
            this.labelControl3.Text = "Template:";
            // 
            // separatorControl1
            // 
            this.separatorControl1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.separatorControl1.Location = new System.Drawing.Point(15, 207);
            this.separatorControl1.Name = "separatorControl1";
            this.separatorControl1.Size = new System.Drawing.Size(641, 18);
            this.separatorControl1.TabIndex = 11;
            // 
            // saveTemplateButton
            // 
            this.saveTemplateButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.saveTemplateButton.Location = new System.Drawing.Point(295, 231);
            this.saveTemplateButton.Name = "saveTemplateButton";
            this.saveTemplateButton.Size = new System.Drawing.Size(50, 23);
            this.saveTemplateButton.TabIndex = 14;
            this.saveTemplateButton.Text = "Save";
            this.saveTemplateButton.Click += new System.EventHandler(this.saveTemplateButton_Click);
            // 
            // cancelTemplateButton
            // 
            this.cancelTemplateButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.cancelTemplateButton.Location = new System.Drawing.Point(351, 231);
            this.cancelTemplateButton.Name = "cancelTemplateButton";
            this.cancelTemplateButton.Size = new System.Drawing.Size(50, 23);
            this.cancelTemplateButton.TabIndex = 15;
            this.cancelTemplateButton.Text = "Cancel";
            this.cancelTemplateButton.Visible = false;
            // 
            // templateNameTextEdit
            // 
            this.templateNameTextEdit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.templateNameTextEdit.Location = new System.Drawing.Point(96, 233);
            this.templateNameTextEdit.Name = "templateNameTextEdit";
            this.templateNameTextEdit.Properties.NullValuePrompt = "New template name";
            this.templateNameTextEdit.Properties.NullValuePromptShowForEmptyValue = true;
            this.templateNameTextEdit.Properties.ShowNullValuePromptWhenFocused = true;
            this.templateNameTextEdit.Size = new System.Drawing.Size(193, 20);
            this.templateNameTextEdit.TabIndex = 13;
            // 
            // deleteTemplateButton
            // 
            this.deleteTemplateButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.deleteTemplateButton.Location = new System.Drawing.Point(351, 231);
            this.deleteTemplateButton.Name = "deleteTemplateButton";
            this.deleteTemplateButton.Size = new System.Drawing.Size(50, 23);
            this.deleteTemplateButton.TabIndex = 15;
            this.deleteTemplateButton.Text = "Delete";
            this.deleteTemplateButton.Visible = false;
            this.deleteTemplateButton.Click += new System.EventHandler(this.deleteTemplateButton_Click);
            // 
            // templateLookUpEdit
            // 
            this.templateLookUpEdit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.templateLookUpEdit.EditValue = "";
            this.templateLookUpEdit.Location = new System.Drawing.Point(96, 233);
            this.templateLookUpEdit.Name = "templateLookUpEdit";
            this.templateLookUpEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.templateLookUpEdit.Properties.PopupSizeable = true;
            this.templateLookUpEdit.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.templateLookUpEdit.Size = new System.Drawing.Size(193, 20);
            this.templateLookUpEdit.TabIndex = 13;
            this.templateLookUpEdit.SelectedIndexChanged += new System.EventHandler(this.templateLookUpEdit_SelectedIndexChanged);
            // 
            // newTemplateButton
            // 
            this.newTemplateButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.newTemplateButton.Location = new System.Drawing.Point(295, 231);
            this.newTemplateButton.Name = "newTemplateButton";
            this.newTemplateButton.Size = new System.Drawing.Size(50, 23);
            this.newTemplateButton.TabIndex = 14;
            this.newTemplateButton.Text = "New";
            this.newTemplateButton.Click += new System.EventHandler(this.newTemplateButton_Click);
            // 
            // EmailPdfDistributorExtraPrefsView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.separatorControl1);
            this.Controls.Add(this.labelControl3);
            this.Controls.Add(this.collateToSingleFileCheckEdit);
            this.Controls.Add(this.subjectTextEdit);
            this.Controls.Add(this.labelControl1);
            this.Controls.Add(this.bccCheckEdit);
            this.Controls.Add(this.ccCheckEdit);
            this.Controls.Add(this.simpleButton2);
            this.Controls.Add(this.simpleButton1);
            this.Controls.Add(this.bodyMemoEdit);
            this.Controls.Add(this.bccRecipientEmailTextEdit);
            this.Controls.Add(this.ccRecipientEmailTextEdit);
            this.Controls.Add(this.bccRecipientComboBoxEdit);
            this.Controls.Add(this.ccRecipientComboBoxEdit);
            this.Controls.Add(this.labelControl2);
            this.Controls.Add(this.templateNameTextEdit);
            this.Controls.Add(this.templateLookUpEdit);
            this.Controls.Add(this.saveTemplateButton);
            this.Controls.Add(this.newTemplateButton);
            this.Controls.Add(this.deleteTemplateButton);
            this.Controls.Add(this.cancelTemplateButton);
            this.Margin = new System.Windows.Forms.Padding(5);
            this.MinimumSize = new System.Drawing.Size(673, 273);
            this.Name = "EmailPdfDistributorExtraPrefsView";
            this.Size = new System.Drawing.Size(673, 273);
            ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ccRecipientComboBoxEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ccRecipientEmailTextEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bodyMemoEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bccRecipientComboBoxEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bccRecipientEmailTextEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ccCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bccCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.subjectTextEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.collateToSingleFileCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.separatorControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.templateNameTextEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.templateLookUpEdit.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private DevExpress.XtraEditors.ComboBoxEdit ccRecipientComboBoxEdit;
        private DevExpress.XtraEditors.TextEdit ccRecipientEmailTextEdit;
        private DevExpress.XtraEditors.MemoEdit bodyMemoEdit;
        private DevExpress.XtraEditors.SimpleButton simpleButton1;
        private DevExpress.XtraEditors.SimpleButton simpleButton2;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private DevExpress.XtraEditors.ComboBoxEdit bccRecipientComboBoxEdit;
        private DevExpress.XtraEditors.TextEdit bccRecipientEmailTextEdit;
        private DevExpress.XtraEditors.CheckEdit ccCheckEdit;
        private DevExpress.XtraEditors.CheckEdit bccCheckEdit;
        private DevExpress.XtraEditors.TextEdit subjectTextEdit;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.CheckEdit collateToSingleFileCheckEdit;
        private DevExpress.XtraEditors.LabelControl labelControl3;
        private DevExpress.XtraEditors.SeparatorControl separatorControl1;
        private DevExpress.XtraEditors.SimpleButton saveTemplateButton;
        private DevExpress.XtraEditors.SimpleButton cancelTemplateButton;
        private DevExpress.XtraEditors.TextEdit templateNameTextEdit;
        private DevExpress.XtraEditors.SimpleButton deleteTemplateButton;
        private DevExpress.XtraEditors.ComboBoxEdit templateLookUpEdit;
        private DevExpress.XtraEditors.SimpleButton newTemplateButton;
    }
}

namespace LANBEREX.SmartClient.Infrastructure.Module.Views
{
    internal partial class AuthenticationForm
    {
        private System.ComponentModel.IContainer components;
        private DevExpress.XtraEditors.SimpleButton cancelButton;
        private DevExpress.XtraEditors.SimpleButton loginButton;
        private DevExpress.XtraEditors.TextEdit txtPassword;
        private DevExpress.XtraEditors.TextEdit txtUserName;
        private DevExpress.XtraEditors.GroupControl groupControl1;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.LabelControl labelControl3;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private System.Windows.Forms.BindingSource serverBindingSource;
        private DevExpress.XtraEditors.ComboBoxEdit serverComboBoxEdit;
        private DevExpress.XtraEditors.PictureEdit pictureEdit1;
        private DevExpress.XtraEditors.DXErrorProvider.DXErrorProvider ErrorProvider;
        private DevExpress.XtraEditors.LabelControl messageLabelControl;
        private DevExpress.XtraEditors.CheckEdit workOfflineCheckEdit;
        private DevExpress.XtraEditors.SimpleButton optionsSimpleButton;
        private DevExpress.XtraEditors.PanelControl optionsPanelControl;
        private DevExpress.XtraEditors.CheckEdit windowsCheckEdit;
        private DevExpress.XtraEditors.CheckEdit builtInCheckEdit;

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
            DevExpress.Utils.SuperToolTip superToolTip1 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem1 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem1 = new DevExpress.Utils.ToolTipItem();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AuthenticationForm));
            this.cancelButton = new DevExpress.XtraEditors.SimpleButton();
            this.txtPassword = new DevExpress.XtraEditors.TextEdit();
            this.txtUserName = new DevExpress.XtraEditors.TextEdit();
            this.loginButton = new DevExpress.XtraEditors.SimpleButton();
            this.groupControl1 = new DevExpress.XtraEditors.GroupControl();
            this.optionsPanelControl = new DevExpress.XtraEditors.PanelControl();
            this.serverComboBoxEdit = new DevExpress.XtraEditors.ComboBoxEdit();
            this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
            this.workOfflineCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.windowsCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.builtInCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.optionsSimpleButton = new DevExpress.XtraEditors.SimpleButton();
            this.messageLabelControl = new DevExpress.XtraEditors.LabelControl();
            this.pictureEdit1 = new DevExpress.XtraEditors.PictureEdit();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.serverBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.ErrorProvider = new DevExpress.XtraEditors.DXErrorProvider.DXErrorProvider(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.txtPassword.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtUserName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).BeginInit();
            this.groupControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.optionsPanelControl)).BeginInit();
            this.optionsPanelControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.serverComboBoxEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.workOfflineCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.windowsCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.builtInCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureEdit1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.serverBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // cancelButton
            // 
            this.cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(236, 119);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 9;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
            // 
            // txtPassword
            // 
            this.txtPassword.EditValue = "";
            this.txtPassword.Location = new System.Drawing.Point(149, 90);
            this.txtPassword.Name = "txtPassword";
            this.txtPassword.Properties.PasswordChar = '*';
            this.txtPassword.Size = new System.Drawing.Size(243, 20);
            this.txtPassword.TabIndex = 6;
            // 
            // txtUserName
            // 
            this.txtUserName.EditValue = "";
            this.txtUserName.Location = new System.Drawing.Point(149, 64);
            this.txtUserName.Name = "txtUserName";
            this.txtUserName.Size = new System.Drawing.Size(243, 20);
            this.txtUserName.TabIndex = 4;
            // 
            // loginButton
            // 
            this.loginButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.loginButton.ImageOptions.Image = global::LANBEREX.SmartClient.Infrastructure.Module.Properties.Resources.Login_16;
            this.loginButton.Location = new System.Drawing.Point(155, 119);
            this.loginButton.Name = "loginButton";
            this.loginButton.Size = new System.Drawing.Size(75, 23);
            this.loginButton.TabIndex = 8;
            this.loginButton.Text = "Login";
            this.loginButton.Click += new System.EventHandler(this.loginButton_Click);
            // 
            // groupControl1
            // 
            this.groupControl1.CaptionLocation = DevExpress.Utils.Locations.Left;
            this.groupControl1.Controls.Add(this.optionsPanelControl);
            this.groupControl1.Controls.Add(this.windowsCheckEdit);
            this.groupControl1.Controls.Add(this.builtInCheckEdit);
            this.groupControl1.Controls.Add(this.optionsSimpleButton);
            this.groupControl1.Controls.Add(this.messageLabelControl);
            this.groupControl1.Controls.Add(this.pictureEdit1);
            this.groupControl1.Controls.Add(this.cancelButton);
            this.groupControl1.Controls.Add(this.loginButton);
            this.groupControl1.Controls.Add(this.labelControl1);
            this.groupControl1.Controls.Add(this.txtUserName);
            this.groupControl1.Controls.Add(this.labelControl2);
            this.groupControl1.Controls.Add(this.txtPassword);
            this.groupControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupControl1.Location = new System.Drawing.Point(0, 0);
            this.groupControl1.Name = "groupControl1";
            this.groupControl1.ShowCaption = false;
            this.groupControl1.Size = new System.Drawing.Size(411, 160);
            this.groupControl1.TabIndex = 0;
            this.groupControl1.Text = "layoutControlGroup1";
            // 
            // optionsPanelControl
            // 
            this.optionsPanelControl.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.optionsPanelControl.Controls.Add(this.serverComboBoxEdit);
            this.optionsPanelControl.Controls.Add(this.labelControl3);
            this.optionsPanelControl.Controls.Add(this.workOfflineCheckEdit);
            this.optionsPanelControl.Location = new System.Drawing.Point(87, 116);
            this.optionsPanelControl.Name = "optionsPanelControl";
            this.optionsPanelControl.Size = new System.Drawing.Size(312, 38);
            this.optionsPanelControl.TabIndex = 7;
            this.optionsPanelControl.Visible = false;
            // 
            // serverComboBoxEdit
            // 
            this.serverComboBoxEdit.Location = new System.Drawing.Point(62, 1);
            this.serverComboBoxEdit.Name = "serverComboBoxEdit";
            this.serverComboBoxEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.serverComboBoxEdit.Size = new System.Drawing.Size(243, 20);
            this.serverComboBoxEdit.TabIndex = 1;
            this.serverComboBoxEdit.SelectedIndexChanged += new System.EventHandler(this.serverComboBoxEdit_SelectedIndexChanged);
            this.serverComboBoxEdit.FormatEditValue += new DevExpress.XtraEditors.Controls.ConvertEditValueEventHandler(this.serverComboBoxEdit_FormatEditValue);
            this.serverComboBoxEdit.Validating += new System.ComponentModel.CancelEventHandler(this.serverComboBoxEdit_Validating);
            // 
            // labelControl3
            // 
            this.labelControl3.Location = new System.Drawing.Point(0, 4);
            this.labelControl3.Name = "labelControl3";
            this.labelControl3.Size = new System.Drawing.Size(36, 13);
            this.labelControl3.TabIndex = 0;
            this.labelControl3.Text = "Server:";
            // 
            // workOfflineCheckEdit
            // 
            this.workOfflineCheckEdit.Enabled = false;
            this.workOfflineCheckEdit.Location = new System.Drawing.Point(60, 27);
            this.workOfflineCheckEdit.Name = "workOfflineCheckEdit";
            this.workOfflineCheckEdit.Properties.Caption = "Work Offline";
            this.workOfflineCheckEdit.Size = new System.Drawing.Size(94, 19);
            toolTipTitleItem1.Text = "Work Offline";
            toolTipItem1.LeftIndent = 6;
            toolTipItem1.Text = "Select this when you do not have a connection to the server. You may work offline with data you have previously accessed.";
            superToolTip1.Items.Add(toolTipTitleItem1);
            superToolTip1.Items.Add(toolTipItem1);
            this.workOfflineCheckEdit.SuperTip = superToolTip1;
            this.workOfflineCheckEdit.TabIndex = 2;
            this.workOfflineCheckEdit.Visible = false;
            // 
            // windowsCheckEdit
            // 
            this.windowsCheckEdit.Location = new System.Drawing.Point(85, 37);
            this.windowsCheckEdit.Name = "windowsCheckEdit";
            this.windowsCheckEdit.Properties.Caption = "Login with my Windows account";
            this.windowsCheckEdit.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
            this.windowsCheckEdit.Properties.RadioGroupIndex = 0;
            this.windowsCheckEdit.Size = new System.Drawing.Size(207, 19);
            this.windowsCheckEdit.TabIndex = 2;
            this.windowsCheckEdit.TabStop = false;
            this.windowsCheckEdit.CheckedChanged += new System.EventHandler(this.windowsCheckEdit_CheckedChanged);
            // 
            // builtInCheckEdit
            // 
            this.builtInCheckEdit.EditValue = true;
            this.builtInCheckEdit.Location = new System.Drawing.Point(85, 12);
            this.builtInCheckEdit.Name = "builtInCheckEdit";
            this.builtInCheckEdit.Properties.Caption = "Login with my IxmeVex account";
            this.builtInCheckEdit.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
            this.builtInCheckEdit.Properties.RadioGroupIndex = 0;
            this.builtInCheckEdit.Size = new System.Drawing.Size(222, 19);
            this.builtInCheckEdit.TabIndex = 1;
            this.builtInCheckEdit.CheckedChanged += new System.EventHandler(this.builtInCheckEdit_CheckedChanged);
            // 
            // optionsSimpleButton
            // 
            this.optionsSimpleButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.optionsSimpleButton.Location = new System.Drawing.Point(317, 119);
            this.optionsSimpleButton.Name = "optionsSimpleButton";
            this.optionsSimpleButton.Size = new System.Drawing.Size(75, 23);
            this.optionsSimpleButton.TabIndex = 8;
            this.optionsSimpleButton.Text = "Options »";
            this.optionsSimpleButton.Click += new System.EventHandler(this.optionsSimpleButton_Click);
            // 
            // messageLabelControl
            // 
            this.messageLabelControl.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.messageLabelControl.Location = new System.Drawing.Point(12, 126);
            this.messageLabelControl.Name = "messageLabelControl";
            this.messageLabelControl.Size = new System.Drawing.Size(204, 0);
            this.messageLabelControl.TabIndex = 11;
            // 
            // pictureEdit1
            // 
            this.pictureEdit1.Cursor = System.Windows.Forms.Cursors.Default;
            this.pictureEdit1.EditValue = resources.GetObject("pictureEdit1.EditValue");
            this.pictureEdit1.Location = new System.Drawing.Point(12, 8);
            this.pictureEdit1.Name = "pictureEdit1";
            this.pictureEdit1.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.pictureEdit1.Properties.Appearance.Options.UseBackColor = true;
            this.pictureEdit1.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pictureEdit1.Properties.ReadOnly = true;
            this.pictureEdit1.Properties.ShowMenu = false;
            this.pictureEdit1.Size = new System.Drawing.Size(55, 57);
            this.pictureEdit1.TabIndex = 0;
            // 
            // labelControl1
            // 
            this.labelControl1.Location = new System.Drawing.Point(87, 67);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(56, 13);
            this.labelControl1.TabIndex = 3;
            this.labelControl1.Text = "User Name:";
            // 
            // labelControl2
            // 
            this.labelControl2.Location = new System.Drawing.Point(87, 93);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new System.Drawing.Size(50, 13);
            this.labelControl2.TabIndex = 5;
            this.labelControl2.Text = "Password:";
            // 
            // ErrorProvider
            // 
            this.ErrorProvider.ContainerControl = this;
            // 
            // AuthenticationForm
            // 
            this.AcceptButton = this.loginButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(411, 160);
            this.Controls.Add(this.groupControl1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AuthenticationForm";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Login to IxmeVex";
            ((System.ComponentModel.ISupportInitialize)(this.txtPassword.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtUserName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).EndInit();
            this.groupControl1.ResumeLayout(false);
            this.groupControl1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.optionsPanelControl)).EndInit();
            this.optionsPanelControl.ResumeLayout(false);
            this.optionsPanelControl.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.serverComboBoxEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.workOfflineCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.windowsCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.builtInCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureEdit1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.serverBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).EndInit();
            this.ResumeLayout(false);
        }
    }
}

/*
 * Modal iManage login dialog. The login click checks that both boxes are filled and requests a
 * token with iManageAuthentication.GetAuth. Assigning the token to the result property decides the
 * outcome: a positive expires_in closes the dialog with OK, anything else leaves it open with an
 * error. When admin credentials are configured, a second token is fetched for the admin user. The
 * remember-me choice and username are loaded from a global configuration entry at load and written
 * back after a click. DisplayForm can be called from any thread.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Microsoft.Practices.CompositeUI.SmartParts;

using LANBEREX.WebService.ServiceContracts;

using iManage.Jalravel.Client.DataTypes;
using iManage.Jalravel.Interface;
using LANBEREX.Infrastructure.Library.Configuration;

namespace iManage.Jalravel.Client
{
    [SmartPart]
    public class iManageAuthForm : DevExpress.XtraEditors.XtraForm
    {
        #region Members
        public EventHandler<iManageLoginEventArgs> OnLogin;
        /// <summary>
        /// Token set by the login click through the result property.
        /// </summary>
        private AuthResult _result;
        /// <summary>
        /// Admin token, fetched only when both admin credentials are configured; otherwise it stays
        /// null.
        /// </summary>
        private AuthResult _adminResult;
        private iManageConfig _iManageConfig;
        private IConfigurationService _configurationService;
        private delegate bool InvokeDelegate(Form parent);
        /// <summary>
        /// Filled by GetAuth through ref. Any non-empty value stops the click before the admin
        /// login.
        /// </summary>
        private string errors = string.Empty;

        private System.ComponentModel.IContainer components = null;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private CheckBox iManageRemembermeCheckBox;
        private DevExpress.XtraEditors.SimpleButton iManageLoginButton;
        private Label resultMessageLabelControl;
        private TextBox iManageUsernameTextbox;
        private TextBox iManagePasswordTextbox;
        #endregion

        #region Contructor
        public iManageAuthForm(iManageConfig iManageConfig, IConfigurationService configurationService)
        {
            InitializeComponent();
            _iManageConfig = iManageConfig;
            _configurationService = configurationService;
        }
        #endregion

        #region Properties
        public AuthResult result
        {
            set
            {
                _result = value;
                // A positive expires_in counts as success. The status reads "Done.", and setting
                // DialogResult to OK closes the modal dialog once the click handler returns.
                // Otherwise the form stays open with an error message.
                if (_result.expires_in > 0)
                {
                    ShowMessage("Done.", false);
                    this.DialogResult = DialogResult.OK;
                }
                else
                {
                    ShowMessage("iManage login failed.", true);
                }
            }
            get
            {
                return _result;
            }
        }

        public AuthResult adminResult
        {
            set
            {
                _adminResult = value;
            }
            get
            {
                return _adminResult;
            }
        }
        public string UserName
        {
            // Returns trimmed text, whereas the click passes the untrimmed box text to GetAuth.
            get { return iManageUsernameTextbox.Text.Trim(); }
        }
        public string Password
        {
            get { return iManagePasswordTextbox.Text.Trim(); }
        }
        #endregion

        #region Methods
        /// <summary>
        /// call the form from controls or others  
        /// </summary>
        /// <param name="parent"></param>
        public bool DisplayForm(Control parent)
        {
            // When called off the UI thread, it re-runs itself through parent.Invoke on the
            // parent's thread. The result is true only when the dialog closed with OK, which only
            // the result setter causes.
            if (parent.InvokeRequired)
                return (bool)(parent.Invoke(new Func<Control, bool>(DisplayForm), parent));
            else
                return this.ShowDialog(parent) == DialogResult.OK;
        }

        #endregion

        #region Events
        private void iManageLoginButton_Click(object sender, EventArgs e)
        {
            // The empty checks use trimmed text, so whitespace-only input counts as missing.
            if (string.IsNullOrEmpty(iManageUsernameTextbox.Text.Trim()))
            {
                ShowMessage("Need username", true);
            }
            else if (string.IsNullOrEmpty(iManagePasswordTextbox.Text.Trim()))
            {
                ShowMessage("Need password", true);
            }
            else
            {
                ShowMessage("Connecting...", false) ;
                // Repaints so "Connecting..." shows before the blocking GetAuth call.
                this.Refresh();

                result = iManageAuthentication.GetAuth(_iManageConfig, iManageUsernameTextbox.Text, iManagePasswordTextbox.Text, ref errors);
                // Stamps the entered name on the same object the setter stored.
                result.user_name = iManageUsernameTextbox.Text;
                // Returning here also skips the admin login and SaveUsername.
                if(errors != string.Empty)
                {
                    ShowMessage(errors, true);
                    return;
                }
                //get admin user token
                if(!string.IsNullOrEmpty(_iManageConfig.AdminUser) && !string.IsNullOrEmpty(_iManageConfig.AdminPassword))
                    adminResult = iManageAuthentication.GetAuth(_iManageConfig, _iManageConfig.AdminUser, _iManageConfig.AdminPassword, ref errors);


                // Logs only whether each token arrived, never the token values.
                CMS.Business.Util.CMSLogger.Logger.Info("iManage auth result access_token received:" + (result.access_token != null));
                CMS.Business.Util.CMSLogger.Logger.Info("iManage auth result expires_in:" + result.expires_in.ToString());
                CMS.Business.Util.CMSLogger.Logger.Info("iManage auth result refresh_token received:" + (result.refresh_token != null));
                CMS.Business.Util.CMSLogger.Logger.Info("iManage auth result token_type" + result.token_type);

                ImanageLoggerHelper.Instance.LogInfo("iManage auth result access_token received:" + (result.access_token != null));
                ImanageLoggerHelper.Instance.LogInfo("iManage auth result expires_in:" + result.expires_in.ToString());
                ImanageLoggerHelper.Instance.LogInfo("iManage auth result refresh_token received:" + (result.refresh_token != null));
                ImanageLoggerHelper.Instance.LogInfo("iManage auth result token_type" + result.token_type);
            }
            // Also reached after a missing-field message, so every click that avoids the error
            // return stores the remember-me choice.
            SaveUsername(iManageRemembermeCheckBox.Checked ? iManageUsernameTextbox.Text : string.Empty);
        }
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Runs at load, so the stored setting replaces the designer's checked default.
            TryGetUsername();
        }

        private void TryGetUsername()
        {
            // Defaults apply when no config is stored or unpacking throws: the box is unchecked
            // and the name is empty.
            var result = new iManageAuthFormConfig() { RememberUserName = false, UserName = string.Empty };
            var config = _configurationService.GetConfig(LANBEREX.Infrastructure.Domain.Constants.ConfigScopeType.Global, "iManageAuthConfiguration", "Global");
            if (config != null)
            {
                try
                {
                    result = ConfigurationUtils.Unpack<iManageAuthFormConfig>(config.ConfigData);
                }
                catch { }
            }
            iManageRemembermeCheckBox.Checked = result.RememberUserName;
            iManageUsernameTextbox.Text = result.UserName;
        }

        private void SaveUsername(string username)
        {
            // Writes the checkbox state under the same global key that TryGetUsername reads. The
            // typed name is stored only when the box is checked.
            _configurationService.SaveConfig(LANBEREX.Infrastructure.Domain.Constants.ConfigScopeType.Global, "iManageAuthConfiguration", "Global",
                    ConfigurationUtils.Pack(new iManageAuthFormConfig()
                    {
                        RememberUserName = this.iManageRemembermeCheckBox.Checked,
                        UserName = iManageRemembermeCheckBox.Checked ? iManageUsernameTextbox.Text : string.Empty
                    }));
        }

        public void ResetMessage()
        {
            this.resultMessageLabelControl.Text = string.Empty;
        }

        void ShowMessage(string message, bool isError)
        {
            // Red marks errors; dark green marks progress and success.
            this.resultMessageLabelControl.ForeColor = isError ? Color.Red : Color.DarkGreen;
            this.resultMessageLabelControl.Text = message;
        }
        #endregion

        #region Designer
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(iManageAuthForm));
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.iManageUsernameTextbox = new TextBox();
            this.iManagePasswordTextbox = new TextBox();
            this.iManageRemembermeCheckBox = new CheckBox();
            this.iManageLoginButton = new DevExpress.XtraEditors.SimpleButton();
            this.resultMessageLabelControl = new Label();
            this.SuspendLayout();
            // 
            // labelControl1
            // 
            this.labelControl1.Appearance.Font = new Font("Tahoma", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.labelControl1.Appearance.ForeColor = Color.DimGray;
            this.labelControl1.Appearance.Options.UseFont = true;
            this.labelControl1.Appearance.Options.UseForeColor = true;
            this.labelControl1.Location = new Point(28, 28);
            this.labelControl1.Margin = new Padding(4, 4, 4, 4);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new Size(132, 19);
            this.labelControl1.TabIndex = 6;
            this.labelControl1.Text = "iManage username";
            // 
            // labelControl2
            // 
            this.labelControl2.Appearance.Font = new Font("Tahoma", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.labelControl2.Appearance.ForeColor = Color.DimGray;
            this.labelControl2.Appearance.Options.UseFont = true;
            this.labelControl2.Appearance.Options.UseForeColor = true;
            this.labelControl2.Location = new Point(28, 85);
            this.labelControl2.Margin = new Padding(4, 4, 4, 4);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new Size(130, 19);
            this.labelControl2.TabIndex = 7;
            this.labelControl2.Text = "iManage password";
            // 
            // iManageUsernameTextbox
            // 
            this.iManageUsernameTextbox.Location = new Point(28, 52);
            this.iManageUsernameTextbox.Margin = new Padding(4, 4, 4, 4);
            this.iManageUsernameTextbox.Name = "iManageUsernameTextbox";
            this.iManageUsernameTextbox.Size = new Size(263, 23);
            this.iManageUsernameTextbox.TabIndex = 8;
            // 
            // iManagePasswordTextbox
            // 
            this.iManagePasswordTextbox.Location = new Point(28, 108);
            this.iManagePasswordTextbox.Margin = new Padding(4, 4, 4, 4);
            this.iManagePasswordTextbox.Name = "iManagePasswordTextbox";
            this.iManagePasswordTextbox.PasswordChar = '*';
            this.iManagePasswordTextbox.Size = new Size(263, 23);
            this.iManagePasswordTextbox.TabIndex = 9;
            // 
            // iManageRemembermeCheckBox
            // 
            this.iManageRemembermeCheckBox.AutoSize = true;
            this.iManageRemembermeCheckBox.Checked = true;
            this.iManageRemembermeCheckBox.CheckState = CheckState.Checked;
            this.iManageRemembermeCheckBox.Location = new Point(28, 153);
            this.iManageRemembermeCheckBox.Margin = new Padding(4, 4, 4, 4);
            this.iManageRemembermeCheckBox.Name = "iManageRemembermeCheckBox";
            this.iManageRemembermeCheckBox.Size = new Size(114, 20);
            this.iManageRemembermeCheckBox.TabIndex = 10;
            this.iManageRemembermeCheckBox.Text = "Remember me";
            this.iManageRemembermeCheckBox.UseVisualStyleBackColor = true;
            // 
            // iManageLoginButton
            // 
            this.iManageLoginButton.Appearance.Font = new Font("Tahoma", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.iManageLoginButton.Appearance.ForeColor = Color.Black;
            this.iManageLoginButton.Appearance.Options.UseFont = true;
            this.iManageLoginButton.Appearance.Options.UseForeColor = true;
            this.iManageLoginButton.Location = new Point(194, 144);
            this.iManageLoginButton.LookAndFeel.SkinName = "DevExpress Dark Style";
            this.iManageLoginButton.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Flat;
            this.iManageLoginButton.Margin = new Padding(4, 4, 4, 4);
            this.iManageLoginButton.Name = "iManageLoginButton";
            this.iManageLoginButton.Size = new Size(97, 33);
            this.iManageLoginButton.TabIndex = 11;
            this.iManageLoginButton.Text = "Login";
            this.iManageLoginButton.Click += new EventHandler(this.iManageLoginButton_Click);
            // 
            // resultMessageLabelControl
            // 
            this.resultMessageLabelControl.AutoSize = true;
            this.resultMessageLabelControl.ForeColor = Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.resultMessageLabelControl.Location = new Point(24, 198);
            this.resultMessageLabelControl.Margin = new Padding(4, 0, 4, 0);
            this.resultMessageLabelControl.Name = "resultMessageLabelControl";
            this.resultMessageLabelControl.Size = new Size(58, 16);
            this.resultMessageLabelControl.TabIndex = 16;
            this.resultMessageLabelControl.Text = "message";
            // 
            // iManageAuthForm
            // 
            this.AutoScaleDimensions = new SizeF(7F, 16F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(322, 247);
            this.Controls.Add(this.resultMessageLabelControl);
            this.Controls.Add(this.iManageLoginButton);
            this.Controls.Add(this.iManageRemembermeCheckBox);
            this.Controls.Add(this.iManagePasswordTextbox);
            this.Controls.Add(this.iManageUsernameTextbox);
            this.Controls.Add(this.labelControl2);
            this.Controls.Add(this.labelControl1);
            this.IconOptions.Icon = ((Icon)(resources.GetObject("iManageAuthForm.IconOptions.Icon")));
            this.Margin = new Padding(4, 4, 4, 4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "iManageAuthForm";
            this.ShowInTaskbar = false;
            this.SizeGripStyle = SizeGripStyle.Hide;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "iManage";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }

    /// <summary>
    /// Plain holder for a username and password; it is the argument type of the OnLogin handler.
    /// </summary>
    public class iManageLoginEventArgs
    {
        public string username { get; set; }
        public string password { get; set; }
    }
}

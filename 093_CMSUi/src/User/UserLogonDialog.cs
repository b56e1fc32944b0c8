/*
 * Shows a logon form that preselects a user, checks an optional required role, and authenticates
 * the chosen user with the typed password through the business layer. Setup reads the last
 * successful user ID from configuration, and a successful OK writes it back, so the next dialog
 * opens on that user. OK can close the form with OK and expose SelectedUser and EnteredPassword,
 * or leave it open for another try. Once the failure counter reaches LOGONTRIES, OK closes the
 * form with Abort. Cancel closes it with Cancel.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using CMS.Business.Domain;
using CMS.Config;

using CMS.Ui.Forms;
using CMS.Ui.Util;
using CMS.Business.Exceptions;
using CMS.Business.User;

using CMS.Business.Util;

namespace CMS.Ui.User
{
	public class UserLogonDialog : System.Windows.Forms.Form
	{
		/// <summary>
		/// logonAttempt starts at 1, so the fifth failed password raises it to 6 and aborts the
		/// dialog.
		/// </summary>
		static int LOGONTRIES = 6;
		int logonAttempt = 1;

        public IUserInfo SelectedUser { get; private set; }
        public string EnteredPassword { get; private set; }

		private System.Windows.Forms.Button cancelButton;
		private System.Windows.Forms.Button okButton;
		private System.Windows.Forms.TextBox passwordText;
		private CMS.Ui.Forms.UserComboBox userNameCombo;
		private System.Windows.Forms.Label passwordLabel;
		private System.Windows.Forms.Label nameLabel;

        string _requiredRole = null;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public UserLogonDialog()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			CustomInitializeComponent();
		}

        /// <summary>
        /// When set to a non-empty role, OK rejects users who have neither this role nor
        /// Administrator, before any password check.
        /// </summary>
        public string RequiredRole
        {
            set
            {
                _requiredRole = value;
            }
        }

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.cancelButton = new System.Windows.Forms.Button();
			this.okButton = new System.Windows.Forms.Button();
			this.passwordText = new System.Windows.Forms.TextBox();
			this.userNameCombo = new CMS.Ui.Forms.UserComboBox(false);
			this.passwordLabel = new System.Windows.Forms.Label();
			this.nameLabel = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// cancelButton
			// 
			this.cancelButton.BackColor = System.Drawing.SystemColors.ActiveBorder;
			this.cancelButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.cancelButton.Location = new System.Drawing.Point(280, 96);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.Size = new System.Drawing.Size(85, 25);
			this.cancelButton.TabIndex = 8;
			this.cancelButton.Text = "&Cancel";
			this.cancelButton.UseVisualStyleBackColor = false;
			// 
			// okButton
			// 
			this.okButton.BackColor = System.Drawing.SystemColors.ActiveBorder;
			this.okButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.okButton.Location = new System.Drawing.Point(184, 96);
			this.okButton.Name = "okButton";
			this.okButton.Size = new System.Drawing.Size(85, 25);
			this.okButton.TabIndex = 9;
			this.okButton.Text = "&OK";
			this.okButton.UseVisualStyleBackColor = false;
			// 
			// passwordText
			// 
			this.passwordText.Location = new System.Drawing.Point(136, 48);
			this.passwordText.Name = "passwordText";
			this.passwordText.PasswordChar = '*';
			this.passwordText.Size = new System.Drawing.Size(176, 20);
			this.passwordText.TabIndex = 13;
			// 
			// userNameCombo
			// 
			this.userNameCombo.Location = new System.Drawing.Point(136, 24);
			this.userNameCombo.MultiSelect = false;
			this.userNameCombo.Name = "userNameCombo";
			this.userNameCombo.ReadOnly = false;
			this.userNameCombo.SelectedUser = null;
			this.userNameCombo.SelectedUsers = null;
			this.userNameCombo.Size = new System.Drawing.Size(176, 21);
			this.userNameCombo.TabIndex = 12;
			// 
			// passwordLabel
			// 
			this.passwordLabel.Location = new System.Drawing.Point(64, 48);
			this.passwordLabel.Name = "passwordLabel";
			this.passwordLabel.Size = new System.Drawing.Size(64, 24);
			this.passwordLabel.TabIndex = 11;
			this.passwordLabel.Text = "Password:";
			this.passwordLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// nameLabel
			// 
			this.nameLabel.Location = new System.Drawing.Point(64, 24);
			this.nameLabel.Name = "nameLabel";
			this.nameLabel.Size = new System.Drawing.Size(64, 24);
			this.nameLabel.TabIndex = 10;
			this.nameLabel.Text = "Username:";
			this.nameLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// UserLogonDialog
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.Color.White;
			this.ClientSize = new System.Drawing.Size(376, 132);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                          this.passwordText,
                                                                          this.userNameCombo,
                                                                          this.passwordLabel,
                                                                          this.nameLabel,
                                                                          this.okButton,
                                                                          this.cancelButton});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "UserLogonDialog";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "UserLogonDialog";
            this.TopMost = true;
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		private void CustomInitializeComponent()
		{
			userNameCombo.InitializeData(true);
            userNameCombo.TopMost = true;
            int userIDCached = CMSConfigurationSettings.GetConfigInt("cms.logon.load.user", InfoBase.INVALID_ID);
            IUserInfo defaultUser = null;
            if (userIDCached != InfoBase.INVALID_ID)
            {
                IUserMgmtSession userSession =
                    (IUserMgmtSession)SessionResolver.Resolve(typeof(UserMgmtSession), "UserMgmtSession");
                defaultUser = userSession.GetUserByID(userIDCached);
            }
            if(defaultUser != null)
                userNameCombo.SelectedUser = defaultUser;
            else
                userNameCombo.SelectedUser = Authentication.Instance.LoggedOnUser;
			passwordText.TextChanged += new EventHandler(OnPasswordTextChanged);

			CancelButton = this.cancelButton;
			okButton.Click += new EventHandler(OnOkClick);
			cancelButton.Click += new EventHandler(OnCancelClick);

			Text = DomainManager.Instance.Domain + " - Logon";
			ActiveControl = okButton;
		}

		private void OnPasswordTextChanged(object sender, EventArgs e)
		{
			// Enter triggers OK only after the password has been edited, not on the freshly opened
			// form.
			AcceptButton = okButton;
		}

		/// <summary>
		/// Only NotAuthenticatedException becomes false; any other exception reaches the catch in
		/// OnOkClick, which logs it and keeps the dialog open.
		/// </summary>
		private bool Logon(string userName, string password)
		{
			try 
			{
				Util.BusinessAdapter.Instance.User.Logon(userName, password, Environment.MachineName, Application.ProductName);
				return true;
			}
			catch (NotAuthenticatedException)
			{
				return false;
			}
		}





		private void OnOkClick(object sender, EventArgs e)
		{
			try
			{
                bool loggedOn = false;
                IUserInfo user = userNameCombo.SelectedUser;
                if (!String.IsNullOrEmpty(_requiredRole) && 
                    !user.HasRole("Administrator") &&
                    !user.HasRole(_requiredRole))
                {
                    // A role rejection counts as a failed attempt but leaves the dialog open.
                    logonAttempt++;
                    loggedOn = false;

                    MessageBox.Show(String.Format("The user does not have the required logon role '{0}'.", _requiredRole),
                                    DomainManager.Instance.Domain,
                                    MessageBoxButtons.OK,
                                    MessageBoxIcon.Warning);
                    return;
                }
				loggedOn = Logon(user.Name, passwordText.Text);
				if (!loggedOn) 
				{
					loggedOn = false;
					MessageBox.Show("The password you supplied was incorrect.",
						DomainManager.Instance.Domain,
						MessageBoxButtons.OK,
						MessageBoxIcon.Warning);	
				}
				if(loggedOn)
				{
                    SelectedUser = user;
                    EnteredPassword = passwordText.Text;
                    // CustomInitializeComponent reads this saved ID back to preselect the same
                    // user next time.
                    CMSConfigurationSettings.AppSettings["cms.logon.load.user"] = SelectedUser.ID.ToString();
                    CMSConfigurationSettings.AppSettings.SaveDirty();
					DialogResult = DialogResult.OK;
					Close();
				}
				else
				{
					logonAttempt++;
					if(logonAttempt == LOGONTRIES)
					{
						MessageBox.Show("Your logon attempts have been unsuccessful.",
							DomainManager.Instance.Domain,
							MessageBoxButtons.OK,
							MessageBoxIcon.Warning);
						DialogResult = DialogResult.Abort;
						Close();
						return;
					}
				}
			}
            catch (Exception ex) 
			{
                CMS.Business.Util.CMSLogger.Logger.Error(ex);
                MessageBox.Show("A problem has occurred. Please try again.",
					DomainManager.Instance.Domain,
					MessageBoxButtons.OK,
					MessageBoxIcon.Warning);
			}
		}		

		private void OnCancelClick(object sender, EventArgs e)
		{
			DialogResult = DialogResult.Cancel;
			Close();
		}
	}
}

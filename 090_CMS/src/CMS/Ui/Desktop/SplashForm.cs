/*
 * Implements a borderless splash window that doubles as the logon dialog. While the form is built,
 * it decides whether a logon is needed: from a session id passed in the arguments, from stored
 * auto-logon settings, or else by manual entry. It then shows or hides the username and password
 * controls to match. Credentials go through AttemptLogin, which calls Logon against the business
 * layer, lets Authenticating subscribers veto the result, and on success saves the user id (and,
 * with auto-logon on, a protected password) to the app settings. The success, abort and cancel
 * outcomes each set DialogResult before signalling LogonCompleted, which another thread waits on.
 * Status text and LogonRequired marshal onto the UI thread with Invoke.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using CMS.Business;
using CMS.Business.Util;
using CMS.Business.Domain;
using CMS.Business.Exceptions;
using CMS.Business.User;
using CMS.Config;
using CMS.Ui.Forms;
using CMS.Business.Localisation;
using CMS.Ui.User;
using CMS.Ui.Util;

namespace CMS.Ui.Desktop
{
	#region SplashForm Class

    /// <summary>
    /// Responsible for handling the logon to the domain.
    /// </summary>
	public class SplashForm : System.Windows.Forms.Form
	{
        #region AuthenticatingEventHandler Delegate

        /// <summary>
        ///  An event that clients can use to be notified whenever the
        ///  authentication has taken place.
        /// </summary>
        /// <remarks>
        /// Uses the .NET framework recommended event handling/throwing pattern.
        /// </remarks>
        [field: NonSerialized]
        public event AuthenticatingEventHandler Authenticating;

        /// <summary>
        /// Represents the method that will handle the authenticating event.
        /// </summary>
        public delegate void AuthenticatingEventHandler(object sender, AuthenticatingEventArgs e);

        #endregion

        #region Private Fields

        /// <summary>
        /// logonAttempt starts at 1 and the dialog aborts when it reaches this value, so manual
        /// entry allows 5 failures (6 - 1), matching the "You have 5 attempts" message.
        /// </summary>
        private static int LOGONTRIES = 6;

        /// <summary>
        /// The current logon attempt.
        /// </summary>
        private int logonAttempt = 1; 

		/// <summary>
		/// Contains the status text.
		/// </summary>
		private string _StatusInfo = string.Empty;

        /// <summary>
        /// Does the user's profile require a logon?
        /// </summary>
        private bool logonRequired = false;

        /// <summary>
        /// Method used to handle Initialisation.
        /// </summary>
        private Splasher.InitMethod method = null;

        /// <summary>
        /// Used to signal that the logon has been completed.
        /// </summary>
        private System.Threading.AutoResetEvent logonCompleted = new System.Threading.AutoResetEvent(false);

        /// <summary>
        /// Contains the application arguments.
        /// </summary>
        private TalneViaDesktopArgs args = null;

        #endregion

        #region Private Controls

        private System.Windows.Forms.Label lStatusInfo;
        private System.Windows.Forms.PictureBox companyLogoPictureBox;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label licensedToLabel;
        private System.Windows.Forms.Label passwordLabel;
        private System.Windows.Forms.Label usernameLabel;
        private UserComboBox userNameCombo;
        private DevExpress.XtraEditors.TextEdit passwordText;
        private System.Windows.Forms.Button _goButton;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        #endregion

        #region Public Properties
        /// <summary>
        /// Gets the arguments passed into the command line.
        /// </summary>
        public TalneViaDesktopArgs ApplicationArgs
        {
            get { return args; }
        }

        /// <summary>
        /// Returns true if the aplication requires a logon.
        /// </summary>
        public bool LogonRequired
        {
            get
            {
                return logonRequired;
            }
            set
            {
                // Marshals onto the UI thread because SetupLogonRequired resizes the form and
                // toggles controls; Splasher sets this property from whichever thread calls it.
                if (this.InvokeRequired)
                    this.Invoke(new Action<bool>(SetupLogonRequired), new object[] { value });
                else
                    SetupLogonRequired(value); 
            }
        }

        /// <summary>
        /// The auto reset event that handles logon completion.
        /// </summary>
        public System.Threading.AutoResetEvent LogonCompleted
        {
            get
            {
                return logonCompleted;
            }
        }

        /// <summary>
        /// Gets/sets the status info.
        /// </summary>
        public string StatusInfo
        {
            get
            {
                return _StatusInfo;
            }
            set
            {
                _StatusInfo = value;
                // ChangeStatusText marshals itself, so this setter can be used from any thread.
                ChangeStatusText();
            }
        } 

        #endregion

        #region Constructors

        /// <summary>
		/// Constructor, sets up the form using the application arguments.
		/// </summary>
        public SplashForm(TalneViaDesktopArgs args)
		{ 
            // args must be assigned before the custom initialisation, which reads args.SessionId;
            // InitializeComponent must also come first because the custom step uses the controls
            // it creates.
            this.args = args;
			InitializeComponent();
            CustomInitializeComponent();
		}

        /// <summary>
        /// Constructor, creates the form and allows pass in of the initialisation method.
        /// </summary>
        /// <param name="method">The method used to initialise all objects in the class.</param>
        public SplashForm(Splasher.InitMethod method, TalneViaDesktopArgs args) 
            : this(args)
        {
            // Only stored here; OnLoad runs it on a background thread once the form loads.
            this.method = method;
        } 

        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
		{
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
		}
        #region InitializeComponent
        /// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SplashForm));
            this.lStatusInfo = new System.Windows.Forms.Label();
            this.companyLogoPictureBox = new System.Windows.Forms.PictureBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.licensedToLabel = new System.Windows.Forms.Label();
            this.passwordLabel = new System.Windows.Forms.Label();
            this.usernameLabel = new System.Windows.Forms.Label();
            this.userNameCombo = new CMS.Ui.Forms.UserComboBox(false);
            this.passwordText = new DevExpress.XtraEditors.TextEdit();
            ((System.ComponentModel.ISupportInitialize)(this.companyLogoPictureBox)).BeginInit();
            this.SuspendLayout();
            // 
            // lStatusInfo
            // 
            this.lStatusInfo.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lStatusInfo.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.lStatusInfo.Location = new System.Drawing.Point(0, 304);
            this.lStatusInfo.Name = "lStatusInfo";
            this.lStatusInfo.Size = new System.Drawing.Size(428, 24);
            this.lStatusInfo.TabIndex = 1;
            this.lStatusInfo.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // companyLogoPictureBox
            // 
            this.companyLogoPictureBox.Image = TalneViaDesktop.Resources.Resources.Splash;
            this.companyLogoPictureBox.Location = new System.Drawing.Point(6, 21);
            this.companyLogoPictureBox.Name = "companyLogoPictureBox";
            this.companyLogoPictureBox.Size = new System.Drawing.Size(364, 153);
            this.companyLogoPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.companyLogoPictureBox.TabIndex = 2;
            this.companyLogoPictureBox.TabStop = false;
            // 
            // label1
            // 
            this.label1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.label1.Dock = System.Windows.Forms.DockStyle.Left;
            this.label1.Location = new System.Drawing.Point(0, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(1, 304);
            this.label1.TabIndex = 4;
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label2
            // 
            this.label2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.label2.Dock = System.Windows.Forms.DockStyle.Top;
            this.label2.Location = new System.Drawing.Point(1, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(377, 1);
            this.label2.TabIndex = 5;
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label3
            // 
            this.label3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.label3.Dock = System.Windows.Forms.DockStyle.Right;
            this.label3.Location = new System.Drawing.Point(377, 1);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(1, 303);
            this.label3.TabIndex = 6;
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label4
            // 
            this.label4.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.Location = new System.Drawing.Point(127, 77);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(260, 48);
            this.label4.TabIndex = 7;
            this.label4.Text = "Legal Evolve";
            this.label4.Visible = false;
            // 
            // licensedToLabel
            // 
            this.licensedToLabel.Location = new System.Drawing.Point(116, 158);
            this.licensedToLabel.Name = "licensedToLabel";
            this.licensedToLabel.Size = new System.Drawing.Size(198, 32);
            this.licensedToLabel.TabIndex = 9;
            this.licensedToLabel.Text = "Licensed to: ";
            this.licensedToLabel.Visible = false;
            // 
            // passwordLabel
            // 
            this.passwordLabel.Location = new System.Drawing.Point(54, 216);
            this.passwordLabel.Name = "passwordLabel";
            this.passwordLabel.Size = new System.Drawing.Size(72, 24);
            this.passwordLabel.TabIndex = 10;
            this.passwordLabel.Text = "Password:";
            this.passwordLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // usernameLabel
            // 
            this.usernameLabel.Location = new System.Drawing.Point(54, 190);
            this.usernameLabel.Name = "usernameLabel";
            this.usernameLabel.Size = new System.Drawing.Size(72, 24);
            this.usernameLabel.TabIndex = 11;
            this.usernameLabel.Text = "Username:";
            this.usernameLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // userNameCombo
            // 
            this.userNameCombo.Location = new System.Drawing.Point(127, 193);
            this.userNameCombo.MultiSelect = false;
            this.userNameCombo.Name = "userNameCombo";
            this.userNameCombo.SelectedUser = null;
            this.userNameCombo.SelectedUsers = null;
            this.userNameCombo.Size = new System.Drawing.Size(188, 21);
            this.userNameCombo.TabIndex = 12;
            // 
            // passwordText
            // 
            this.passwordText.Location = new System.Drawing.Point(127, 219);
            this.passwordText.Name = "passwordText";
            this.passwordText.Size = new System.Drawing.Size(188, 20);
            this.passwordText.TabIndex = 13;
            this.passwordText.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnPasswordEntered);
            this.passwordText.EditValue = string.Empty;
            this.passwordText.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.None;
            this.passwordText.Properties.PasswordChar = '•';
            this.passwordText.Properties.LookAndFeel.SkinName = LookAndFeel.SkinName;
            this.passwordText.Properties.LookAndFeel.UseDefaultLookAndFeel = LookAndFeel.UseDefaultLookAndFeel;
            this.passwordText.Properties.LookAndFeel.UseWindowsXPTheme = LookAndFeel.UseWindowsXPTheme; 
            // 
            // SplashForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.BackColor = System.Drawing.Color.White;
            this.Size = new System.Drawing.Size(378, 214);
            this.Controls.Add(this.passwordText);
            this.Controls.Add(this.userNameCombo);
            this.Controls.Add(this.usernameLabel);
            this.Controls.Add(this.passwordLabel);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.licensedToLabel);
            this.Controls.Add(this.companyLogoPictureBox);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.lStatusInfo);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "SplashForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            ((System.ComponentModel.ISupportInitialize)(this.companyLogoPictureBox)).EndInit();
            this.Icon = TalneViaDesktop.Resources.Resources.App;
            this.ResumeLayout(false);
            this.PerformLayout();
            System.Windows.Forms.Button _cancelButton = new System.Windows.Forms.Button();
            _cancelButton.Click += SplashForm_Click;
            this.CancelButton = _cancelButton;
        }
        #endregion

        #endregion

        #region Private Event Handlers

        /// <summary>
        /// Handles the hidden cancel button, which is triggered by the Esc key and cancels the logon.
        /// </summary>
        private void SplashForm_Click(object sender, EventArgs e)
        {
            // DialogResult is set before the event is signalled so a thread released from the wait
            // reads Cancel rather than the previous value.
            DialogResult = DialogResult.Cancel;
            StatusInfo = string.Format("Logon Cancelled");
            this.logonCompleted.Set();
        }

        /// <summary>
        /// Perform functionality depending on logon required or not.
        /// </summary>
        private void SetupLogonRequired(bool isLogonRequired)
        {
            try
            {
                // Stored first so the getter reflects the new mode even if a later step throws and
                // is logged.
                logonRequired = isLogonRequired;    

                this.Text = isLogonRequired
                                ? String.Format("{0} - Logon", DomainManager.Instance.Domain)
                                : String.Format("{0}", DomainManager.Instance.Domain);

                // 278 pixels tall with the logon controls shown, 214 without; 214 is also the
                // designer height.
                this.Size = isLogonRequired ? new System.Drawing.Size(this.Width, 278) : new System.Drawing.Size(this.Width, 214);
                passwordLabel.Visible = passwordText.Visible = usernameLabel.Visible = userNameCombo.Visible = isLogonRequired;

                if (logonRequired)
                {
                    // Users are loaded before a saved user is selected so the selection can match
                    // an item.
                    userNameCombo.InitializeData(true);

                    // Set the last known user into the combo..
                    int userId = CMSConfigurationSettings.GetConfigInt("cms.logon.load.user", InfoBase.INVALID_ID);
                    IUserInfo user = null;
                    // The config default is INVALID_ID, so the lookup is skipped when no user was
                    // ever stored.
                    if (userId != InfoBase.INVALID_ID)
                    {
                        IUserMgmtSession userMgmtSession = SessionResolver.Resolve(typeof(UserMgmtSession), "UserMgmtSession") as IUserMgmtSession;
                        user = userMgmtSession.GetUserByID(userId);
                    }
                    // An id with no matching user leaves the combo's selection unchanged.
                    if (user != null)
                    {
                        userNameCombo.SelectedUser = user;
                    }

                    // LOGONTRIES - 1 is the number of failures AttemptLogin permits before it
                    // aborts, 5 here.
                    StatusInfo = String.Format("Logon required. You have {0} attempts. Hit Esc to cancel.", LOGONTRIES - 1);
                    // Focus goes to the password because the username is usually preselected from
                    // the last logon.
                    this.ActiveControl = passwordText;
                }
            }
            catch (Exception ex)
            {
                // Errors are logged and swallowed, so the caller never sees them; logonRequired
                // keeps the value already assigned.
                CMSLogger.Logger.Error(ex);
            }
        }
        #endregion

        /// <summary>
        /// Handles creation of the form.
        /// </summary>
        private void CustomInitializeComponent()
        {
            // Add the domain to the upper left hand corner
            this.Text = String.Format("{0}", DomainManager.Instance.Domain);
            label4.Text = DomainManager.Instance.Domain; 

            string title = CMSConfigurationSettings.AppSettings["cms.startup.info"];
            this.licensedToLabel.Text = string.IsNullOrEmpty(title) ? String.Empty : Local.Instance.GetText(100043, new string[] { title }); // Licensed To {0}";
            bool logonNeeded = true;
            if (!string.IsNullOrEmpty(args.SessionId))
            {
                LoginExistingSession(args.UserName, args.SessionId);
                logonNeeded = false;
                this.BringToFront();
                Splasher.Status = "Initialising Desktop";
            }
            else
            {
                if (CMSConfigurationSettings.GetConfigBoolean("cms.logon.auto.logon", false))
                {
                    string logonDetails = CMSConfigurationSettings.GetConfigString("cms.logon.details", string.Empty);
                    int userId = CMSConfigurationSettings.GetConfigInt("cms.logon.load.user", InfoBase.INVALID_ID);
                    if (!string.IsNullOrEmpty(logonDetails) && userId != InfoBase.INVALID_ID)
                        logonNeeded = false;
                }
            }
            LogonRequired = logonNeeded;
            if (!logonNeeded && string.IsNullOrEmpty(args.SessionId))
            {
                try
                {
					int userId = CMSConfigurationSettings.GetConfigInt("cms.logon.load.user", InfoBase.INVALID_ID);
					if (userId != InfoBase.INVALID_ID)
					{
						IUserMgmtSession userMgmtSession = SessionResolver.Resolve(typeof(UserMgmtSession), "UserMgmtSession") as IUserMgmtSession;
						IUserInfo user = userMgmtSession.GetUserByID(userId);
						if (user != null)
						{
							userNameCombo.SelectedUser = user;
							string logonDetails = CMSConfigurationSettings.GetConfigString("cms.logon.details", string.Empty);
							this.passwordText.Text = UnprotectLogonDetails(logonDetails);
							AttemptLogin();
							this.ActiveControl = passwordText;
						}
						else
						{
							CMSConfigurationSettings.AppSettings["cms.logon.load.user"] = InfoBase.INVALID_ID.ToString();
							CMSConfigurationSettings.AppSettings.SaveDirty();
							LogonRequired = true;
						}
					}
					else
					{
						LogonRequired = true;
					}
                }
                catch (Exception ex)
                {
                    CMSLogger.Logger.Error(ex);
                }
            }
	        string imagePath = CMSConfigurationSettings.GetConfigString("cms.splash.image", string.Empty);
	        if (!String.IsNullOrEmpty(imagePath) && CMS.Business.Doc.FileSystemLayer.FileExists(imagePath))
	        {
		        companyLogoPictureBox.Image = System.Drawing.Image.FromFile(imagePath);
	        }
	        else
            {
                string defaultImagePath = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location) + @"\images\Splash.png";
                if (System.IO.File.Exists(defaultImagePath))
                    companyLogoPictureBox.Image = System.Drawing.Image.FromFile(defaultImagePath);
            }

	        userNameCombo.Enter += OnUserComboBoxEnter;
	        userNameCombo.Leave += OnUserComboBoxLeave;

	        _goButton = new System.Windows.Forms.Button();
            _goButton.Text = "Go";
	        _goButton.Click += OnGoClick;
            _goButton.UseVisualStyleBackColor = true;
            passwordText.Width = userNameCombo.Width -30;
            _goButton.Location = new System.Drawing.Point(userNameCombo.Location.X + passwordText.Width, passwordText.Location.Y);
            _goButton.Size = new System.Drawing.Size(30, 20);
            this.Controls.Add(this._goButton);
            this.AcceptButton = this._goButton;
		}

        void OnUserComboBoxEnter(object sender, EventArgs e)
        {
            // While the combo has focus there is no AcceptButton, so pressing Enter in the combo
            // does not fire Go.
            this.AcceptButton = null;
        }

	    void OnUserComboBoxLeave(object sender, EventArgs e)
	    {
            // Restores Go as the Enter key target once focus leaves the combo.
            this.AcceptButton = this._goButton;
	    }

	    /// <summary>
        /// Handles load of the form.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // Without an initialisation delegate the form only shows itself.
            if (method == null)
                return;

            // Use Background Threads, so that the TALDAREN Engine will close when this form is closed.
            System.Threading.Thread initThread = new System.Threading.Thread(new System.Threading.ThreadStart(method));
            // A background thread does not keep the process alive after the foreground threads
            // end.
            initThread.IsBackground = true;
            // STA apartment, needed if the delegate creates WinForms controls or
            // apartment-threaded COM objects.
            initThread.SetApartmentState(System.Threading.ApartmentState.STA);
            initThread.Start();
        }

        /// <summary>
        /// Handles logon entered.
        /// </summary>
        private void OnGoClick(object sender, EventArgs e)
        {
            AttemptLogin();
        }


        /// <summary>
		/// Handles pressing the return button on the loggon.
		/// </summary>
		private void OnPasswordEntered(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// Esc is used to bypass
		 	if (e.KeyCode == Keys.Escape)
			{
                // Same outcome as the hidden cancel button: Cancel, then the waiting thread is
                // released.
                DialogResult = DialogResult.Cancel;
                StatusInfo = string.Format("Logon Cancelled");
                this.logonCompleted.Set();
				return;
			}

			// Only Return submits; all other keys are ignored.
			if (e.KeyCode != Keys.Return)
				return;

		    AttemptLogin();
		}

        /// <summary>
        /// Does the logon..
        /// </summary>
        /// <param name="userName"></param>
        /// <param name="password"></param>
        /// <returns>True if logon was ok.</returns>
        private bool Logon(string userName, string password)
        {
            try
            {
                // An optional confirmation text from config; answering anything but Yes returns
                // false, which AttemptLogin treats as a failed attempt.
                if (!string.IsNullOrEmpty(CMSConfigurationSettings.GetConfigString("cms.logon.question", string.Empty)))
                {
                    if (MessageBox.Show(String.Format("{0}", CMSConfigurationSettings.GetConfigString("cms.logon.question", string.Empty)),
                                        DomainManager.Instance.Domain, MessageBoxButtons.YesNo, MessageBoxIcon.Question) !=
                        DialogResult.Yes)
                    {
                        return false;
                    }
                }
                // Warns when the user already has a session for this product; answering No
                // abandons the logon.
                if (BusinessAdapter.Instance.User.IsLoggedOn(userName, Application.ProductName))
                {
                    if (MessageBox.Show("It appears that you are already logged on. Hitting Yes will result in your existing logins being terminated - do you want to continue?",
                        DomainManager.Instance.Domain,
                        MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                    {
                        return false;
                    }
                }
                // Bad credentials surface as NotAuthenticatedException, which becomes false; any
                // other exception propagates to the caller.
                BusinessAdapter.Instance.User.Logon(userName, password, System.Environment.MachineName, Application.ProductName);
                return true;
            }
            catch (NotAuthenticatedException)
            {
                return false;
            }
        }

        private void LoginExistingSession(string userName, string sessionId )
        {
            UserSessionProxy.Instance.LogonExistingSession(userName, sessionId);
        }

        /// <summary>
        /// Protects the stored logon details for the current Windows user.
        /// </summary>
        private static string ProtectLogonDetails(string password)
        {
            // A null password is stored as an empty string.
            byte[] data = System.Text.Encoding.UTF8.GetBytes(password ?? string.Empty);
            // Windows DPAPI with CurrentUser scope and no extra entropy, so only the same Windows
            // account can unprotect the value.
            byte[] protectedData = System.Security.Cryptography.ProtectedData.Protect(data, null, System.Security.Cryptography.DataProtectionScope.CurrentUser);
            // Base64 lets the binary blob live in a string app setting.
            return Convert.ToBase64String(protectedData);
        }

        /// <summary>
        /// Reads the stored logon details, accepting details stored in the earlier format.
        /// </summary>
        private static string UnprotectLogonDetails(string logonDetails)
        {
            try
            {
                // Exact reverse of ProtectLogonDetails: Base64 decode, DPAPI unprotect, UTF-8
                // decode.
                byte[] data = System.Security.Cryptography.ProtectedData.Unprotect(Convert.FromBase64String(logonDetails), null, System.Security.Cryptography.DataProtectionScope.CurrentUser);
                return System.Text.Encoding.UTF8.GetString(data);
            }
            catch (FormatException)
            {
            }
            catch (System.Security.Cryptography.CryptographicException)
            {
            }
            // Reached when the value is not Base64 or DPAPI rejects it, so the stored text is read
            // with the other scheme instead.
            return CMS.Util.SimpleEncrypt.Decrypt(logonDetails, "LOCAL_STORE_KEY_PLACEHOLDER");
        }

        private void AttemptLogin()
        {
            // If the combo has been cleared but they just type in a username and a password then try this username with that password
            if (String.IsNullOrEmpty(userNameCombo.Text))
            {
                userNameCombo.SelectedUsers = new List<IUserInfo>(0); // empty list not null
            }

            // With no user selected, nothing is attempted and control falls through to the failure
            // handling.
            IUserInfo user = userNameCombo.SelectedUser;
            if (user != null)
            {
                // Logon runs first; subscribers are then asked even if it failed.
                bool loggedOn = Logon(user.Name, this.passwordText.Text);
                if (this.Authenticating != null)
                {
                    AuthenticatingEventArgs aea = new AuthenticatingEventArgs(user.Name, this.passwordText.Text);
                    this.Authenticating(this, aea);
                    // Succeeded defaults to false, so a subscriber must set it true or the logon
                    // fails; the result is ANDed, so Logon and every subscriber must all accept.
                    loggedOn &= aea.Succeeded;
                }
                if (loggedOn)
                {
                    // Store the last known user id.
                    CMSConfigurationSettings.AppSettings["cms.logon.load.user"] = user.ID.ToString();
                    // The password is persisted only when auto-logon is enabled in config.
                    if (CMSConfigurationSettings.GetConfigBoolean("cms.logon.auto.logon", false))
                    {
                        CMSConfigurationSettings.AppSettings["cms.logon.details"] = ProtectLogonDetails(this.passwordText.Text);
                    }
                    // Saves both the user id and, if written, the protected password.
                    CMSConfigurationSettings.AppSettings.SaveDirty();

                    // Set before LogonCompleted so the thread waiting on the event reads OK.
                    DialogResult = DialogResult.OK;
                    LogonCompleted.Set();
                    // Hides the logon controls and shrinks the form once the logon succeeds.
                    LogonRequired = false;
                    StatusInfo = String.Format("Logon accepted for '{0}'", user.FriendlyName);
                    return;
                }
            }

            // LogonRequired false here means the attempt came from stored auto-logon details; that
            // failure clears them and switches to manual entry without counting an attempt.
            if (!LogonRequired)
            {
                CMSConfigurationSettings.AppSettings["cms.logon.details"] = string.Empty;
                CMSConfigurationSettings.AppSettings.SaveDirty();
                passwordText.Text = string.Empty;
                LogonRequired = true;
            }
            else
            {
                string userFriendlyName = user == null ? string.Empty : user.FriendlyName;
                // Example: the first manual failure moves logonAttempt from 1 to 2 and reports 6 -
                // 2 = 4 attempts remaining.
                logonAttempt++;
                // The fifth manual failure brings logonAttempt to 6 and aborts the dialog.
                if (logonAttempt == LOGONTRIES)
                {
                    // Abort, then the event is signalled, so the waiting thread sees that the
                    // attempts are used up.
                    DialogResult = DialogResult.Abort;
                    StatusInfo = String.Format("Logon unsuccessful for '{0}'", userFriendlyName);
                    this.logonCompleted.Set(); 
                }
                else
                {
                    passwordText.Text = string.Empty;
                    StatusInfo = String.Format("Logon unsuccessful for '{0}', {1} attempts remaining. Hit Esc to cancel.", userFriendlyName, LOGONTRIES - logonAttempt);
                }
            }
        }

        /// <summary>
        /// This is a thread safe method to update the status text on the form..
        /// </summary>
        public void ChangeStatusText()
        {
            // Any exception, including one from Invoke, is ignored, so a status update never
            // raises an error in its caller.
            try
            {
                if (this.InvokeRequired)
                {
                    // Re-enters this method on the UI thread, where the label may be changed.
                    this.Invoke(new MethodInvoker(ChangeStatusText));
                    return;
                }

                lStatusInfo.Text = _StatusInfo;
            }
            catch (System.Exception)
            {
            }
        }
        #endregion
        
    }

    /// <summary>
    /// Carries the entered username and plain password to Authenticating subscribers; a handler
    /// reports acceptance by setting Succeeded, which starts false.
    /// </summary>
    public class AuthenticatingEventArgs : EventArgs
    {
        public AuthenticatingEventArgs(string userName, string password)
        {
            this.UserName = userName;
            this.Password = password;
        }

        public string UserName { get; private set; }
        public string Password { get; private set; }

        public bool Succeeded { get; set; }
    }
}

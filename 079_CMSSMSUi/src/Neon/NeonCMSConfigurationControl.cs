/*
 * A Windows Forms panel that shows and edits the SMS account's user name, password and country
 * code prefix, and writes all three to the remote configuration session when Save is called. The
 * caller must call LoadConfiguration to fill the boxes; only after that do edits raise Dirty,
 * which a hosting form uses to enable its Save button. IsDirty is read by the hosting form when it
 * closes, to offer to save. The Test Account button only raises TestConnectionClicked, leaving the
 * check to whoever subscribes.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CMS.Business.Configuration;
using CMS.Business.Domain;

namespace CMS.SMS.Ui.Neon
{
	public class NeonCMSConfigurationControl : System.Windows.Forms.UserControl, INeonSMSConfigView, ISMSConfigurationView
	{
		private Label label1;
		private Label label2;
		private TextBox _txtUsername;
		private TextBox _txtPassword;
		private Label _lblDescription;
        private Label _lblCredits;
        private Button _btnTestAccount;
        private Label CountryCodePrefixLabel;
        private TextBox _txtCountryCodePrefix;
        
		/// <summary>
		/// Set to true by a TextChanged on any of the three boxes; SMSManagementForm reads it in
		/// OnClosing to decide whether to prompt for a save.
		/// </summary>
		public bool IsDirty { get; set; }

		/// <summary>
		/// Gates FireDirty; LoadConfiguration sets it only after filling the boxes, so the
		/// TextChanged events its own assignments cause do not raise Dirty.
		/// </summary>
		private bool _configLoaded = false;
		
		/// <summary>
		/// Remote configuration store that Save writes the three keys into.
		/// </summary>
		private IRemoteConfiguration _remoteConfigSession = null;

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		
		public NeonCMSConfigurationControl( IRemoteConfiguration remoteConfigSession )
		{
			_remoteConfigSession = remoteConfigSession;
			
			InitializeComponent();
			// Must run after InitializeComponent, because it attaches handlers and settings to
			// controls that InitializeComponent creates.
			CustomInitializeComponent();
		}
		
		private void CustomInitializeComponent()
		{
			ToolTip tip = new ToolTip();
			tip.SetToolTip( _btnTestAccount , "Verify that the user name and password are correct" );
			
			_txtPassword.PasswordChar = '*';	
			_btnTestAccount.Click += new EventHandler( OnTestAccountClicked );
			_txtUsername.TextChanged += new EventHandler( OnUsernameTextChanged );
			_txtPassword.TextChanged += new EventHandler( OnPasswordTextChanged );
        }

		#region Event handlers

		private void OnUsernameTextChanged( object sender, EventArgs e )
		{
      		IsDirty = true;
			// Dirty is raised only once LoadConfiguration has run and a subscriber exists.
			FireDirty();
		}
		
		private void OnPasswordTextChanged( object sender, EventArgs e )
		{
			IsDirty = true;
			FireDirty();
		}

        /// <summary>
        /// Wired in InitializeComponent, unlike the user name and password handlers, which
        /// CustomInitializeComponent attaches.
        /// </summary>
        private void OnCountryCodePrefixTextChanged ( object sender, EventArgs e )
        {
            IsDirty = true;
            FireDirty();
        }
		
		private void FireDirty()
		{
			if( _configLoaded && Dirty != null )
			{
				Dirty();
			}
		}

		/// <summary>
		/// Forwards the click to TestConnectionClicked subscribers, and does nothing if none are
		/// attached.
		/// </summary>
		private void OnTestAccountClicked( object sender, EventArgs e )
		{
			if( TestConnectionClicked != null )
			{
				TestConnectionClicked();
			}
		}

        #endregion
		
		#region ISMSConfigurationView Members

        public event Action TestConnectionClicked;	
		public event Action Dirty;

		#endregion

		#region Component Designer generated code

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
			
		private void InitializeComponent()
		{
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this._txtUsername = new System.Windows.Forms.TextBox();
			this._txtPassword = new System.Windows.Forms.TextBox();
			this._lblDescription = new System.Windows.Forms.Label();
			this._lblCredits = new System.Windows.Forms.Label();
			this._btnTestAccount = new System.Windows.Forms.Button();
			this.CountryCodePrefixLabel = new System.Windows.Forms.Label();
			this._txtCountryCodePrefix = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(17, 63);
			this.label1.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(73, 17);
			this.label1.TabIndex = 0;
			this.label1.Text = "Username";
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(20, 96);
			this.label2.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(69, 17);
			this.label2.TabIndex = 1;
			this.label2.Text = "Password";
			// 
			// _txtUsername
			// 
			this._txtUsername.Location = new System.Drawing.Point(167, 60);
			this._txtUsername.Margin = new System.Windows.Forms.Padding(4);
			this._txtUsername.Name = "_txtUsername";
			this._txtUsername.Size = new System.Drawing.Size(195, 22);
			this._txtUsername.TabIndex = 2;
			// 
			// _txtPassword
			// 
			this._txtPassword.Location = new System.Drawing.Point(167, 91);
			this._txtPassword.Margin = new System.Windows.Forms.Padding(4);
			this._txtPassword.Name = "_txtPassword";
			this._txtPassword.Size = new System.Drawing.Size(195, 22);
			this._txtPassword.TabIndex = 3;
			// 
			// _lblDescription
			// 
			this._lblDescription.AutoSize = true;
			this._lblDescription.Location = new System.Drawing.Point(24, 17);
			this._lblDescription.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this._lblDescription.Name = "_lblDescription";
			this._lblDescription.Size = new System.Drawing.Size(686, 17);
			this._lblDescription.TabIndex = 4;
			this._lblDescription.Text = "Configure the account used for sending SMS messages by entereing the account user" +
    " name and password.";
			// 
			// _lblCredits
			// 
			this._lblCredits.AutoSize = true;
			this._lblCredits.Location = new System.Drawing.Point(24, 167);
			this._lblCredits.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this._lblCredits.Name = "_lblCredits";
			this._lblCredits.Size = new System.Drawing.Size(60, 17);
			this._lblCredits.TabIndex = 5;
			this._lblCredits.Text = "[Credits]";
			// 
			// _btnTestAccount
			// 
			this._btnTestAccount.Location = new System.Drawing.Point(413, 88);
			this._btnTestAccount.Margin = new System.Windows.Forms.Padding(4);
			this._btnTestAccount.Name = "_btnTestAccount";
			this._btnTestAccount.Size = new System.Drawing.Size(140, 28);
			this._btnTestAccount.TabIndex = 6;
			this._btnTestAccount.Text = "Test Account";
			this._btnTestAccount.UseVisualStyleBackColor = true;
			// 
			// CountryCodePrefixLabel
			// 
			this.CountryCodePrefixLabel.AutoSize = true;
			this.CountryCodePrefixLabel.Location = new System.Drawing.Point(20, 127);
			this.CountryCodePrefixLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.CountryCodePrefixLabel.Name = "CountryCodePrefixLabel";
			this.CountryCodePrefixLabel.Size = new System.Drawing.Size(133, 17);
			this.CountryCodePrefixLabel.TabIndex = 7;
			this.CountryCodePrefixLabel.Text = "Country Code Prefix";
			// 
			// _txtCountryCodePrefix
			// 
			this._txtCountryCodePrefix.Location = new System.Drawing.Point(167, 124);
			this._txtCountryCodePrefix.Margin = new System.Windows.Forms.Padding(4);
			this._txtCountryCodePrefix.Name = "_txtCountryCodePrefix";
			this._txtCountryCodePrefix.Size = new System.Drawing.Size(195, 22);
			this._txtCountryCodePrefix.TabIndex = 8;
			this._txtCountryCodePrefix.TextChanged += new System.EventHandler(this.OnCountryCodePrefixTextChanged);
			// 
			// NeonCMSConfigurationControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this._txtCountryCodePrefix);
			this.Controls.Add(this.CountryCodePrefixLabel);
			this.Controls.Add(this._btnTestAccount);
			this.Controls.Add(this._lblCredits);
			this.Controls.Add(this._lblDescription);
			this.Controls.Add(this._txtPassword);
			this.Controls.Add(this._txtUsername);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.Margin = new System.Windows.Forms.Padding(4);
			this.Name = "NeonCMSConfigurationControl";
			this.Size = new System.Drawing.Size(716, 215);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		#region INeonSMSConfigView Members

		public string Password
		{
			get
			{
				return _txtPassword.Text;
			}
			set
			{
				_txtPassword.Text = value;
			}
		}

		public string Username
		{
			get
			{
				return _txtUsername.Text;
			}
			set
			{
				_txtUsername.Text = value;
			}
		}

        public string CountryCodePrefix
        {
            get
            {
                return _txtCountryCodePrefix.Text;
            }
            set
            {
                _txtCountryCodePrefix.Text = value;
            }
        }

        #endregion

        #region ISMSConfigurationView Members

		/// <summary>
		/// Writes the current box contents, including an empty string when a box is blank, under
		/// the three configuration keys in one pass; it does not change IsDirty.
		/// </summary>
		public void Save()
		{
			_remoteConfigSession.UpdateKey( "cms.sms.neon.username" , _txtUsername.Text);
			_remoteConfigSession.UpdateKey( "cms.sms.neon.password" , _txtPassword.Text);
            _remoteConfigSession.UpdateKey("cms.sms.neon.countrycodeprefix", _txtCountryCodePrefix.Text);
        }

		public void SetWaitCursor()
		{
			Cursor.Current = Cursors.WaitCursor;
		}

		public void SetDefaultCursor()
		{
			Cursor.Current = Cursors.Default;
		}

		public void DisplayInformationMessage( string message )
		{
			// The message box caption is the current domain name from DomainManager.
			MessageBox.Show( this, message , DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Information );
		}							

		public void DisplayErrorMessage( string errorMessage )
		{
			MessageBox.Show( this, errorMessage, DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Error );
		}

        #endregion

        #region INeonSMSConfigView Members

        public void SetCredits( string creditsMessage )
        {
            _lblCredits.Text = creditsMessage;
        }

		/// <summary>
		/// Fills the boxes first and only then sets the loaded flag, so the loading itself does not
		/// raise Dirty but later edits do.
		/// </summary>
		public void LoadConfiguration( string username, string password, string countryCodePrefix )
		{
			_txtUsername.Text = username;
			_txtPassword.Text = password;
            _txtCountryCodePrefix.Text = countryCodePrefix;
			_configLoaded = true;
		}

		#endregion
	}
}

/*
 * A resizable dialog for picking one or more users in a multi-select user control, with the
 * logged-on user ticked at start unless a config flag turns that off. Callers can set
 * SelectedUsers, show the dialog, then read DialogResult and SelectedUsers: Finish gives OK,
 * Cancel gives Cancel, and both close the form. The form's height and width are read from user
 * preferences when it loads and written back when it closes, under the same keys, so the size
 * carries over between openings.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using CMS.Business;
using CMS.Business.User;
using CMS.Ui.Preference;
using CMS.Ui.Forms;

namespace CMS.Ui.Util
{
    /// <summary>
    /// Summary description for ClientComboDialog.
    /// </summary>
    public class ClientComboDialog : System.Windows.Forms.Form 
    {
        private System.Windows.Forms.Panel southPanel;
        private System.Windows.Forms.Button cancelBtn;
        private System.Windows.Forms.Button okBtn;
        private System.Windows.Forms.Panel fillPanel;
        private UserSelectionControl userSelectionControl;
		/// <summary>
		/// Appended to "oe.ui.form." by both preference methods, giving keys such as
		/// "oe.ui.form.clientcombo.Height".
		/// </summary>
		private const string USER_PREF_KEY = "clientcombo.";
		#region Overrides
		protected override void OnLoad( EventArgs e )
		{
			// Call Parent
			base.OnLoad( e );

			// A stored height or width replaces the size set in InitializeComponent.
			this.LoadPreferences( ClientComboDialog.USER_PREF_KEY );
		}

		protected override void OnClosing(CancelEventArgs e)
		{
			// Every way of closing raises OnClosing, so the size is saved after Finish, Cancel or
			// the window frame alike.
			this.SavePreferences( ClientComboDialog.USER_PREF_KEY );
			base.OnClosing(e);
		}
		#endregion
		#region properties
		public string AcceptText
		{
			get {return okBtn.Text;}
			set {okBtn.Text = value;}
		}
		public string Title
		{
			// Write-only; a domain of "X" and a value of "Pick users" give the caption "X - Pick
			// users".
			set {Text = string.Format("{0} - {1}", Business.Domain.DomainManager.Instance.Domain, value );}
		}
		#endregion
		#region Instance variables
		private System.ComponentModel.Container components = null;
		#endregion
		#region Construction
        public ClientComboDialog()
        {
            // Required designer support.
            InitializeComponent();
            // Custom initialization
            CustomInitializeComponent();
            // Must follow InitializeComponent, which creates userSelectionControl.
            InitializeData();            
            // Set the buttons properties
            CancelButton = cancelBtn;
		}
		public ArrayList SelectedUsers
		{
			get
			{
				// The caller gets a new list, so adding or removing entries does not change the
				// control's selection.
				return new ArrayList( userSelectionControl.Users );
			}
			set
			{
				// Every element of value must be an IUserInfo or the foreach cast throws; a null
				// value also throws.
				List<IUserInfo>	users = new List<IUserInfo>();
                foreach (IUserInfo user in value)
                {
					users.Add( user );
				}
				userSelectionControl.Users = users;
			}
		}
		#endregion

		private void CustomInitializeComponent()
		{
			okBtn.Click += new EventHandler(OnAcceptClick);
			cancelBtn.Click += new EventHandler(OnCancelClick);
		}
		#region Implementation
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null)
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ClientComboDialog));
            this.southPanel = new System.Windows.Forms.Panel();
            this.cancelBtn = new System.Windows.Forms.Button();
            this.okBtn = new System.Windows.Forms.Button();
            this.fillPanel = new System.Windows.Forms.Panel();
            this.userSelectionControl = new CMS.Ui.Forms.UserSelectionControl(false);
            this.southPanel.SuspendLayout();
            this.fillPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // southPanel
            // 
            this.southPanel.Controls.Add(this.cancelBtn);
            this.southPanel.Controls.Add(this.okBtn);
            this.southPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.southPanel.Location = new System.Drawing.Point(0, 345);
            this.southPanel.Name = "southPanel";
            this.southPanel.Size = new System.Drawing.Size(257, 48);
            this.southPanel.TabIndex = 6;
            // 
            // cancelBtn
            // 
            this.cancelBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cancelBtn.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.cancelBtn.Location = new System.Drawing.Point(170, 15);
            this.cancelBtn.Name = "cancelBtn";
            this.cancelBtn.Size = new System.Drawing.Size(75, 21);
            this.cancelBtn.TabIndex = 7;
            this.cancelBtn.Text = "&Cancel";
            // 
            // okBtn
            // 
            this.okBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.okBtn.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.okBtn.Location = new System.Drawing.Point(89, 15);
            this.okBtn.Name = "okBtn";
            this.okBtn.Size = new System.Drawing.Size(75, 21);
            this.okBtn.TabIndex = 6;
            this.okBtn.Text = "&Finish";
            // 
            // fillPanel
            // 
            this.fillPanel.Controls.Add(this.userSelectionControl);
            this.fillPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.fillPanel.Location = new System.Drawing.Point(0, 0);
            this.fillPanel.Name = "fillPanel";
            this.fillPanel.Size = new System.Drawing.Size(257, 345);
            this.fillPanel.TabIndex = 7;
            // 
            // userSelectionControl
            // 
            this.userSelectionControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.userSelectionControl.Location = new System.Drawing.Point(0, 0);
            this.userSelectionControl.MultiSelect = true;
            this.userSelectionControl.Name = "userSelectionControl";
            this.userSelectionControl.ReadOnly = false;
            this.userSelectionControl.Size = new System.Drawing.Size(257, 345);
            this.userSelectionControl.TabIndex = 0;
            this.userSelectionControl.UserRoles = new System.Collections.Generic.List<string>();
            // 
            // ClientComboDialog
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(550, 600);
            this.Controls.Add(this.fillPanel);
            this.Controls.Add(this.southPanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
            this.Icon = CMS.Ui.Forms.Properties.Resources.App;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ClientComboDialog";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.southPanel.ResumeLayout(false);
            this.fillPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#endregion

		/// <summary>
		/// Initializes the data
		/// </summary>
		private void InitializeData()
		{
			userSelectionControl.MultiSelect = true;
			userSelectionControl.InitializeData();	
			List<IUserInfo>	users = new List<IUserInfo>();
			// The flag is taken as true when the setting is absent, so the logged-on user is
			// ticked by default.
			if( Config.CMSConfigurationSettings.GetConfigBoolean( "cms.myclients.default.current.user", true ) )	
			{
				users.Add( Authentication.Instance.LoggedOnUser );
			}	
			// Set default user selected to be initial
			userSelectionControl.Users = users;
		}

		#region OnClick - listeners delegation
		private void OnAcceptClick( object sender, EventArgs e )
		{
			// Set before Close so ShowDialog returns OK to the caller.
			DialogResult = DialogResult.OK;
			Close();
		}
		private void OnCancelClick( object sender, EventArgs e )
		{
			DialogResult = DialogResult.Cancel;
			Close();
		}
		#endregion
		public void SavePreferences( string instance )
		{
			try
			{
				string keyPrefix = "oe.ui.form." + instance;
				// Case-insensitive keys.
				Dictionary<string, object> prefs = new Dictionary<string, object>( StringComparer.OrdinalIgnoreCase );
				prefs.Add( keyPrefix + "Height", this.Height );
				prefs.Add( keyPrefix + "Width", this.Width );
				PreferenceController.Instance.SavePreferences( prefs );
			}
			catch( Exception e )
			{			
				Business.Util.CMSLogger.Logger.Error("Error saving user preferences for ClientComboDialog", e);
			}
		}
		public void LoadPreferences( string instance )
		{
			try
			{
				string keyPrefix = "oe.ui.form." + instance;
				Dictionary<string, object> prefs = PreferenceController.Instance.ReadPreferences( keyPrefix );
				string prefKeyName = keyPrefix + "Height";
				string prefKeyWidth = keyPrefix + "Width";
				if ( prefs.ContainsKey( prefKeyName ) )
				{
					int size = 0;
					// Values are read back as strings; text that does not parse as an integer
					// leaves that dimension unchanged.
					bool got = Int32.TryParse( (string)prefs[prefKeyName], out size );
					if ( got ) this.Height = size;
				}
				if ( prefs.ContainsKey( prefKeyWidth ) )
				{
					int size = 0;
					bool got = Int32.TryParse( (string)prefs[prefKeyWidth], out size );
					if ( got ) this.Width = size;
				}
			}
			catch( Exception e )
			{			
				// Any exception, including a stored value that is not a string, is logged and the
				// form keeps its current size.
				Business.Util.CMSLogger.Logger.Error( "Failed to save user preferences for ClientComboDialog", e );
			}
		}
		#endregion
	}
}

/*
 * Lets the user pick one active user from a sorted drop-down list, optionally limited to a role,
 * and remembers the last pick. Setting Role fills the list from the user management session. It
 * then selects the first entry, or the remembered user if that user is in the list. Value must be
 * set after Role, because it can only select users already in the list. On close, the selected
 * user's ID is stored through the nested UserItemPreference, keyed by the form's Name.
 */
#region using...

using CMS.Business.User;
using CMS.Business.Util;
using CMS.Ui.Preference;
using CMS.Ui.Util;
using System;
using System.ComponentModel;
using System.Drawing;

using CMS.Business.Workflow;
using CMS.Business.Domain;    // DomainManager
using CMS.Ui.Forms.Wizards ;
using CMS.Business.Localisation;

#endregion

namespace CMS.Ui.Workflow.Forms
{
	/// <summary>
	/// Class for representing WorkFlow form.
	/// </summary>
	public class WorkflowInstanceUserSelectionForm : CMS.Ui.Forms.CMSForm
	{
		#region Class Wide Data Members.....
		private System.Windows.Forms.Panel fixBottomPanel;
		private System.Windows.Forms.Button acceptButton;
		private System.Windows.Forms.Button cancelButton;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.Label valueLabel;
		private System.Windows.Forms.ComboBox userCombo;
		/// <summary>
		/// This holds the last value given to Role; an empty string means no role filter.
		/// </summary>
		private string role = string.Empty;
		#endregion

		#region Constructor.......
		/// <summary>
		/// WorkflowInstanceUserSelectionForm constructor.
		/// </summary>
		public WorkflowInstanceUserSelectionForm ( )
		{
			InitializeComponent ( );
			this.Text = Local.Instance.GetText ( 8000004, DomainManager.Instance.Domain ) ;
		}
		#endregion

		#region Properties........

		public IUserInfo Value
		{
			get
			{
				return userCombo.SelectedItem as IUserInfo ;
			}
			set
			{
				// A null value, or a user whose ID matches no entry, leaves the current selection
				// unchanged. Matching is by ID, not by object identity.
				if ( value == null )
					return ;

				for ( int i = 0; i < userCombo.Items.Count; i++ )
				{
					IUserInfo item = userCombo.Items [ i ] as IUserInfo ;

					if ( item != null && item.ID == value.ID )
					{
						userCombo.SelectedItem = userCombo.Items [ i ] ;

						return ;
					}
				}
			}
		}

		public string Role
		{
			get { return role ; }
			set
			{
				/// Refresh to ensure database consistency
				/// 
				role = value ;
				IUserMgmtSession userMgmtSession = ( IUserMgmtSession ) SessionResolver.Resolve ( typeof ( IUserMgmtSession ), "UserMgmtSession" ) ;
				// A null or empty role fetches all active users; any other role fetches only that
				// role's active users. Users are added to the existing items, because the list is
				// not cleared first.
				System.Collections.ArrayList alUsers = ! string.IsNullOrEmpty ( value ) ? IteratorUtil.GetAllAndRelease ( userMgmtSession.GetAllActiveUsers ( value ) ) : IteratorUtil.GetAllAndRelease ( userMgmtSession.GetAllActiveUsers ( ) ) ;

				foreach ( IUserInfo userInfo in alUsers )
				{
					userCombo.Items.Add ( userInfo ) ;
				}

				// With no users there is nothing to select and the stored preference is never
				// read, so Value stays null.
				if ( userCombo.Items.Count == 0 ) return ;

				/// Select the first user initially
				/// 
				userCombo.SelectedIndex = 0 ;

				UserItemPreference prefData = new UserItemPreference ( ) ;
				prefData.LoadPreferences ( this.Name ) ;

				// A missing stored entry leaves UserId at -1, so the first user in sorted order
				// stays selected.
				if ( prefData.UserId == -1 ) return ;

				for ( int i = 0; i < userCombo.Items.Count; i++ )
				{
					// The combo is sorted, so the remembered user is found by ID rather than by a
					// stored position.
					if ( ( userCombo.Items [ i ] as IUserInfo ).ID == prefData.UserId )
					{
						/// Set to last used user
						/// 
						userCombo.SelectedIndex = i ;

						return ;
					}
				}
			}
		}
		#endregion

		#region Event handlers....
		protected override void OnClosed ( EventArgs e )
		{
			// This saves whichever user is selected, whether the dialog was accepted or cancelled.
			IUserInfo userInfo = this.Value ;

			if ( userInfo != null ) 
			{
				UserItemPreference prefData = new UserItemPreference ( ) ;
				prefData.UserId = userInfo.ID ;
				prefData.SavePreferences ( this.Name ) ;
			}

			base.OnClosed ( e ) ;
		}

		private void acceptButton_Click(object sender, System.EventArgs e)
		{
			// With no selection the dialog reports Cancel even though Apply was pressed.
			DialogResult = Value != null ? System.Windows.Forms.DialogResult.OK : System.Windows.Forms.DialogResult.Cancel ;
			this.Close ( );
		}

		private void cancelButton_Click(object sender, System.EventArgs e)
		{
			DialogResult = System.Windows.Forms.DialogResult.Cancel ;
			this.Close ( );
		}
		#endregion

		#region Dispose...........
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
		#endregion

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			ComponentResourceManager rm = new ComponentResourceManager(typeof(WorkflowInstanceUserSelectionForm));
			fixBottomPanel = new System.Windows.Forms.Panel();
			acceptButton = new System.Windows.Forms.Button();
			cancelButton = new System.Windows.Forms.Button();
			valueLabel = new System.Windows.Forms.Label();
			userCombo = new System.Windows.Forms.ComboBox();
			fixBottomPanel.SuspendLayout();
			SuspendLayout();
			// 
			// fixBottomPanel
			// 
			fixBottomPanel.Controls.Add(acceptButton);
			fixBottomPanel.Controls.Add(cancelButton);
			fixBottomPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
			fixBottomPanel.Location = new System.Drawing.Point(0, 46);
			fixBottomPanel.Name = "fixBottomPanel";
			fixBottomPanel.Size = new System.Drawing.Size(542, 43);
			fixBottomPanel.TabIndex = 3;
			// 
			// acceptButton
			// 
			acceptButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			acceptButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			acceptButton.Location = new System.Drawing.Point(374, 10);
			acceptButton.Name = "acceptButton";
			acceptButton.Size = new System.Drawing.Size(75, 21);
			acceptButton.TabIndex = 1;
			acceptButton.Text = "&Apply";
			acceptButton.Click += new System.EventHandler(acceptButton_Click);
			// 
			// cancelButton
			// 
			cancelButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			cancelButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			cancelButton.Location = new System.Drawing.Point(455, 10);
			cancelButton.Name = "cancelButton";
			cancelButton.Size = new System.Drawing.Size(75, 21);
			cancelButton.TabIndex = 0;
			cancelButton.Text = "&Cancel";
			cancelButton.Click += new System.EventHandler(cancelButton_Click);
			// 
			// valueLabel
			// 
			valueLabel.Location = new System.Drawing.Point(12, 9);
			valueLabel.Name = "valueLabel";
			valueLabel.Size = new System.Drawing.Size(64, 23);
			valueLabel.TabIndex = 4;
			valueLabel.Text = "User:";
			valueLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// userCombo
			// 
			userCombo.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			userCombo.FormattingEnabled = true;
			userCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			userCombo.Location = new System.Drawing.Point(82, 9);
			userCombo.Name = "userCombo";
			userCombo.Size = new System.Drawing.Size(448, 21);
			userCombo.Sorted = true;
			userCombo.TabIndex = 5;
			// 
			// WorkflowInstanceUserSelectionForm
			// 
			AcceptButton = acceptButton;
			CancelButton = cancelButton;
			AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			ClientSize = new System.Drawing.Size(542, 89);
			Controls.Add(userCombo);
			Controls.Add(valueLabel);
			Controls.Add(fixBottomPanel);
			FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			Name = "WorkflowInstanceUserSelectionForm";
			Text = "{0}";
			fixBottomPanel.ResumeLayout(false);
			ResumeLayout(false);

		}
		#endregion

		#region Preferences...
		/// <summary>
		/// Stores and loads one user ID per form name through PreferenceController. For the name
		/// "X", the key is "oe.ui.user.X.userid", read from the context "oe.ui.user.X".
		/// </summary>
		private class UserItemPreference : IPreference
		{
			#region Consructors & Destructors
			public UserItemPreference ( )
			{
			}
			#endregion

			private static string PREFERENCE_USERITEM = "oe.ui.user." ;
			#region Properties
			public int UserId
			{
				get { return userId ; }
				set { userId = value ; }
			}
			private int userId = -1 ;
			#endregion

			#region Methods
			public bool SavePreferences ( string instance )
			{
				// This builds a fresh case-insensitive dictionary holding only this entry,
				// replacing any preferences loaded earlier into this object.
				preferences = new System.Collections.Generic.Dictionary<string, object> ( StringComparer.OrdinalIgnoreCase ) ;

				try
				{
					preferences.Add ( string.Format ( "{0}{1}.userid", PREFERENCE_USERITEM, instance ), userId ) ;

					PreferenceController.Instance.SavePreferences ( Preferences ) ;
				}
				catch ( System.Exception e )
				{
					// A failure is only logged as a warning, and the method returns true either
					// way.
					CMS.Business.Util.CMSLogger.Logger.Warn ( "Failed to save User Item preferences" , e ) ;
				}

				return true ;
			}

			public bool LoadPreferences ( string instance )
			{
				string context = string.Format ( "{0}{1}", PREFERENCE_USERITEM, instance ) ;

				Preferences = Ui.Preference.PreferenceController.Instance.ReadPreferences ( context ) ;
				string user = string.Format ( "{0}{1}.userid", PREFERENCE_USERITEM, instance ) ;

				// A missing key leaves userId at its default of -1, which the caller treats as no
				// saved user.
				if ( ! Preferences.ContainsKey ( user ) ) 
				{
					return true ;
				}

				this.userId = Convert.ToInt32 ( Preferences [ user ] ) ;
				
				return true ;
			}
			#endregion

			#region IPreference Members

			private System.Collections.Generic.Dictionary<string, object> preferences = null;
			public System.Collections.Generic.Dictionary<string, object> Preferences
			{
				get { return preferences ; }
				set { preferences = value ; }
			}

			#endregion
		}
		#endregion
	}
}

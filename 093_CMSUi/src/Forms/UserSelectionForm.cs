/*
 * Modal dialog for picking one user from a combo box of active users. Setting Role does the main
 * work: it resolves the user-management session, loads active users for that role (or all active
 * users when the role is empty), selects the first, lays out the label and combo and sets the
 * title. Value then reads or sets the selection by ID. The Assign button closes with OK only when
 * a user is selected.
 */
namespace CMS.Ui.Forms
{
	using System;
	using System.Drawing;
	using System.Collections;
	using System.ComponentModel;
	using System.Windows.Forms;

	using CMS.Business.Util;
	using CMS.Business.User;
	using CMS.Business.Domain;

	public class UserSelectionForm : Form
	{
		#region =========================================== Enums & Constants
		public const int LEFT_RIGHT_MARGIN_WIDTH = 8;		// Left & Right
		public const int ROW_COLUMN_WIDTH		= 12;
		/// <summary>
		/// Works out to 2 × 8 + 12 = 28.
		/// </summary>
		public const int MARGIN_WIDTH_SIZE		= (2 * LEFT_RIGHT_MARGIN_WIDTH) + ROW_COLUMN_WIDTH;
		public const int HEIGHT_SEPERATION		= 4;

		public const int SINGLELINE_HEIGHT	= 90;	
		public const int SINGLELINE_WIDTH	= 550;

		public const int MULTILINE_HEIGHT = 210;
		public const int MULTILINE_WIDTH = 550;
		#endregion

		#region =========================================== Properties & Fields

		public IUserInfo Value
		{
			get 
			{
				return this.userCombo.SelectedItem as IUserInfo;
			}
			// Matches by ID, not by reference; when no item has that ID the selection stays as it
			// was.
			set 
			{
				foreach(IUserInfo user in this.userCombo.Items)
				{
					if(user.ID == value.ID)
					{
						this.userCombo.SelectedItem = user;
						break;
					}
				}
			}
		}

        public string UserId
        {
            set
            {
                // The title gets the role followed directly by the id, so role "Owner" and id "42"
                // give "<domain> - Owner42 User".
                SetText($"{role}{value}");
            }
        }

		public string Role
		{
			set
			{
				this.role = value;
				IUserMgmtSession userMgmtSession = (IUserMgmtSession)SessionResolver.Resolve(typeof(IUserMgmtSession), "UserMgmtSession");
				// Users are appended to the existing items; because the combo is Sorted, index 0
				// below is the first user in sort order, not the first one returned.
				ArrayList users = !(string.IsNullOrEmpty(role))? IteratorUtil.GetAllAndRelease(userMgmtSession.GetAllActiveUsers(this.role)):
																	IteratorUtil.GetAllAndRelease(userMgmtSession.GetAllActiveUsers());
				foreach(IUserInfo user in users)
				{
					userCombo.Items.Add(user);
				}

				if(userCombo.Items.Count != 0)
				{
					userCombo.SelectedIndex = 0;
				}

				SetLocations(role);
				SetText(role);
			}
		}
		private string role = string.Empty;
		#endregion

		#region =========================================== Events
		#endregion

		#region =========================================== Constructors
		public UserSelectionForm()
		{
			InitializeComponent();
			// The designer title holds a {0} placeholder, filled here with the current domain.
			this.Text = string.Format(this.Text, DomainManager.Instance.Domain);
		}
		#endregion

		#region =========================================== Methods
		#region OnAcceptClick
		private void OnAcceptClick(object sender, EventArgs e)
		{
			// With no selection, for example an empty combo, Assign closes the dialog as Cancel.
			DialogResult = Value != null? DialogResult.OK : DialogResult.Cancel;
			Close();
		}
		#endregion

		#region OnCancelClick
		private void OnCancelClick(object sender, EventArgs e)
		{
			DialogResult = DialogResult.Cancel;
			Close();
		}
		#endregion

		#region SetLocations
		/// <summary>
		/// Places the label at (8, 4) and the combo 12 pixels to its right, with a width that
		/// leaves 20 pixels at the form's right edge; a label 30 wide gives combo X = 8 + 30 + 12 =
		/// 50.
		/// </summary>
		private void SetLocations(string userRole)
		{
			string roleText = string.IsNullOrEmpty(userRole)? "User" : userRole;
			this.valueLabel.AutoSize = true;
			this.valueLabel.Text =  roleText;
			this.valueLabel.Location = new Point(LEFT_RIGHT_MARGIN_WIDTH, HEIGHT_SEPERATION);
			this.valueLabel.Size = new Size(roleText.Length, this.valueLabel.Size.Height);
			this.userCombo.Location = new Point(this.valueLabel.Location.X + this.valueLabel.Width + ROW_COLUMN_WIDTH, HEIGHT_SEPERATION);
			this.userCombo.Size = new Size(this.Size.Width - (this.userCombo.Location.X + 20), this.Size.Height - (2*HEIGHT_SEPERATION));
		}
		#endregion

		#region SetText
		/// <summary>
		/// Empty text gives "&lt;domain&gt; - Activity User"; otherwise the text goes before
		/// "User".
		/// </summary>
		private void SetText(string text)
		{
			if(string.IsNullOrEmpty(text))
			{
				this.Text = String.Format("{0} - Activity User", DomainManager.Instance.Domain);
			}
			else
			{
				this.Text = String.Format("{0} - {1} User", DomainManager.Instance.Domain, text);
			}
		}
		#endregion
		#endregion

		#region =========================================== Designer Generated Code
		private System.Windows.Forms.Panel fixBottomPanel;
		private System.Windows.Forms.Button acceptButton;
		private System.Windows.Forms.Button cancelButton;
		private System.Windows.Forms.Label valueLabel;
		private System.Windows.Forms.ComboBox userCombo;
		private System.ComponentModel.IContainer components = null;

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
		#region InitializeComponent
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserSelectionForm));
            this.fixBottomPanel = new System.Windows.Forms.Panel();
            this.acceptButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.valueLabel = new System.Windows.Forms.Label();
            this.userCombo = new System.Windows.Forms.ComboBox();
            this.fixBottomPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // fixBottomPanel
            // 
            this.fixBottomPanel.Controls.Add(this.acceptButton);
            this.fixBottomPanel.Controls.Add(this.cancelButton);
            this.fixBottomPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.fixBottomPanel.Location = new System.Drawing.Point(0, 46);
            this.fixBottomPanel.Name = "fixBottomPanel";
            this.fixBottomPanel.Size = new System.Drawing.Size(542, 43);
            this.fixBottomPanel.TabIndex = 3;
            // 
            // acceptButton
            // 
            this.acceptButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.acceptButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.acceptButton.Location = new System.Drawing.Point(374, 10);
            this.acceptButton.Name = "acceptButton";
            this.acceptButton.Size = new System.Drawing.Size(75, 21);
            this.acceptButton.TabIndex = 1;
            this.acceptButton.Text = "&Assign";
            this.acceptButton.Click += new EventHandler(this.OnAcceptClick);
            // 
            // cancelButton
            // 
            this.cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.cancelButton.Location = new System.Drawing.Point(455, 10);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 21);
            this.cancelButton.TabIndex = 0;
            this.cancelButton.Text = "&Cancel";
            this.cancelButton.Click += new EventHandler(this.OnCancelClick);
            // 
            // valueLabel
            // 
            this.valueLabel.Location = new System.Drawing.Point(12, 9);
            this.valueLabel.Name = "valueLabel";
            this.valueLabel.Size = new System.Drawing.Size(64, 23);
            this.valueLabel.TabIndex = 4;
            this.valueLabel.Text = "User:";
            this.valueLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // userCombo
            // 
            this.userCombo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.userCombo.FormattingEnabled = true;
            this.userCombo.Location = new System.Drawing.Point(82, 9);
            this.userCombo.Name = "userCombo";
            this.userCombo.Size = new System.Drawing.Size(448, 21);
            this.userCombo.Sorted = true;
            this.userCombo.TabIndex = 5;
            this.userCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            // 
            // UserSelectionForm
            // 
            this.AcceptButton = this.acceptButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(542, 89);
            this.Controls.Add(this.userCombo);
            this.Controls.Add(this.valueLabel);
            this.Controls.Add(this.fixBottomPanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Icon = CMS.Ui.Forms.Properties.Resources.App;
            this.Name = "UserSelectionForm";
            this.Text = "{0} - Activity User Role";
            this.fixBottomPanel.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion
		#endregion
	}
}

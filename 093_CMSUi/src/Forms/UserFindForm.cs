/*
 * Wraps a UserSelectionControl in a dialog: the control fills the form above a bottom strip of
 * buttons, and most public properties pass straight through to it. Construction builds the
 * controls, fills the domain into the title, and restores a saved width and height; closing saves
 * them again under the same key. Callers set inputs such as Users, MultiSelect and the role and
 * user filters, then call InitializeData so the inner control loads and the Select All button
 * label matches the checked rows. OK ends the dialog with DialogResult.OK only once a selection
 * passes the check in OnAcceptClick.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using CMS.Business.Domain;
using CMS.Business.User;
using CMS.Business.Exceptions;
using System.Drawing;
using System.Collections.ObjectModel;
using CMS.Ui.Preference;
using CMS.Business.Util;

namespace CMS.Ui.Forms
{
	/// <summary>
	/// Summary description for UserFindForm.
	/// </summary>
	public class UserFindForm : System.Windows.Forms.Form, IPreference
	{
        #region UI Form Constants and Variables
        /// <summary>
        /// Appended to "oe.ui.form." so loading and saving both use the prefix
        /// "oe.ui.form.userfindform.".
        /// </summary>
        private const string USER_PREF_KEY = "userfindform.";

        private System.Windows.Forms.Panel controlPanel;
        private System.Windows.Forms.Button acceptButton;			
        private System.Windows.Forms.Button selectAllButton;
        private System.Windows.Forms.Button cancelButton;
        private Panel fillPanel;
        private UserSelectionControl userSelectionControl;
        #endregion

        #region UI Control Properties
        private Dictionary<string, object> _userPreferences = new Dictionary<string, object>(); 

        public bool DisplayGroups
		{
			get
			{
				return this.displayGroups;
			}
			set
			{
				// The value is stored locally and pushed to the inner control in one chained
				// assignment; the getter returns only the local copy.
				displayGroups = userSelectionControl.DisplayGroups = value;
			}
		}
		
		private bool displayGroups = false; //Default to not display groups

        /// <summary>
        /// True means the next Select All click checks every row, false means it unchecks them; the
        /// button label is kept in step with this flag.
        /// </summary>
        private bool _selectAll = true;

        public bool ShowInactiveOption
        {
            get
            {
                return this.showInactiveOption;
            }
            set
            {
                showInactiveOption = userSelectionControl.ShowInactiveOption = value;
            }
        }

        private bool showInactiveOption = false;

        public bool AllowBlankSelection
        {
            get
            {
                return this._allowBlankSelection;
            }
            set
            {
                _allowBlankSelection = value;
            }
        }
        private bool _allowBlankSelection = false;

        internal UserSelectionControl UserSelectionControl
        {
            get
            {
                return this.userSelectionControl;
            }
        }
        #endregion

        #region Controller Exposure To Inputs

        public List<string> UserRoles
        {
            get
            {
                return userSelectionControl.UserRoles;
            }
            set
            {
                userSelectionControl.UserRoles = value;
            }
        }
        
        /// <summary>
        /// Write-only; the list is handed to the inner control and never read back here.
        /// </summary>
        public ReadOnlyCollection<int> ExcludedUsers
        {
            set
            {
                userSelectionControl.ExcludedUsers = value;
            }
        }

        public ReadOnlyCollection<int> AllowedUsers
        {
            set
            {
                userSelectionControl.AllowedUsers = value;
            }
        }
    
        /// <summary>
        /// Reads and writes go straight to the inner control, so the value is its current
        /// selection; OnAcceptClick validates this list.
        /// </summary>
        public List<IUserInfo> Users
        {
            get
            {
                return userSelectionControl.Users;
            }
            set
            {
                userSelectionControl.Users = value;
            }
        }


        public List<IUserGroupInfo> Groups
        {
            get
            {
                return userSelectionControl.Groups;
            }
            set
            {
                userSelectionControl.Groups = value;
            }
        }

        public bool MultiSelect
        {
            get
            {
                return userSelectionControl.MultiSelect;
            }

            set
            {
                userSelectionControl.MultiSelect = value;
            }
        }
        #endregion

        #region Required Designer Code

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// InitializeComponent must run first so the designer's ClientSize is set before
        /// CustomInitializeComponent applies the saved Width and Height; in the other order the
        /// designer size would overwrite them.
        /// </summary>
        public UserFindForm(bool allowSelectGroup = false)
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent(allowSelectGroup);
            CustomInitializeComponent();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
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

        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);
            // Runs after the base call whether or not a Closing handler set e.Cancel, so the size
            // is stored on every close attempt.
            SavePreferences(USER_PREF_KEY);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// fillPanel is added before controlPanel; WinForms docks controls in reverse order of the
        /// collection, so the bottom strip is placed first and the Fill panel takes the remaining
        /// space. The title keeps a {0} placeholder that CustomInitializeComponent fills in.
        /// </summary>
        private void InitializeComponent(bool allowSelectGroup = false)
        {
            System.ComponentModel.ComponentResourceManager resources =
                    new System.ComponentModel.ComponentResourceManager
                    (typeof(UserFindForm));

            controlPanel = new System.Windows.Forms.Panel();
            acceptButton = new System.Windows.Forms.Button();
            selectAllButton = new System.Windows.Forms.Button();
            cancelButton = new System.Windows.Forms.Button();
            fillPanel = new Panel();
            userSelectionControl = new UserSelectionControl(allowSelectGroup);
            this.controlPanel.SuspendLayout();
            fillPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // controlPanel
            // 
            this.controlPanel.Controls.Add(this.selectAllButton);
            this.controlPanel.Controls.Add(this.acceptButton);
            this.controlPanel.Controls.Add(this.cancelButton);
            this.controlPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.controlPanel.Location = new System.Drawing.Point(0, 365);
            this.controlPanel.Name = "controlPanel";
            this.controlPanel.Size = new System.Drawing.Size(469, 44);
            this.controlPanel.TabIndex = 1000;
            // 
            // selectAllButton
            // 
            this.selectAllButton.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right))));
            this.selectAllButton.Location = new System.Drawing.Point(220, 9);
            this.selectAllButton.Name = "selectAllButton";
            this.selectAllButton.Size = new System.Drawing.Size(75, 23);
            this.selectAllButton.TabIndex = 1003;
            this.selectAllButton.Text = "Select All";
            this.selectAllButton.UseVisualStyleBackColor = true;
            this.selectAllButton.Click += new System.EventHandler(this.OnSelectAllClick);
            // 
            // acceptButton
            // 
            this.acceptButton.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right))));
            this.acceptButton.Location = new System.Drawing.Point(301, 9);
            this.acceptButton.Name = "acceptButton";
            this.acceptButton.Size = new System.Drawing.Size(75, 23);
            this.acceptButton.TabIndex = 1004;
            this.acceptButton.Text = "OK";
            this.acceptButton.UseVisualStyleBackColor = true;
            this.acceptButton.Click += new System.EventHandler(this.OnAcceptClick);
            // 
            // cancelButton
            // 
            this.cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right))));
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(382, 9);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 1005;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            this.cancelButton.Click += new System.EventHandler(this.OnCancelClick);
            // 
            // fillPanel
            // 
            this.fillPanel.Controls.Add(userSelectionControl);
            this.fillPanel.Dock = DockStyle.Fill;
            this.fillPanel.Location = new System.Drawing.Point(0, 0);
            this.fillPanel.Name = "fillPanel";
            this.fillPanel.Size = new Size(469, 365);
            this.fillPanel.TabIndex = 0;
            // 
            // userSelectionControl
            // 
            this.userSelectionControl.Dock = DockStyle.Fill;
            this.userSelectionControl.Location = new System.Drawing.Point(0, 0);
            this.userSelectionControl.Name = "userSelectionControl";
            this.userSelectionControl.Size = new Size(469, 365);
            this.userSelectionControl.TabIndex = 0;
            // 
            // UserFindForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = cancelButton;
            this.ClientSize = new System.Drawing.Size(469, 409);
            this.Controls.Add(fillPanel);
            this.Controls.Add(this.controlPanel);
            this.FormBorderStyle = FormBorderStyle.SizableToolWindow;
            this.Icon = Properties.Resources.App;
            this.Name = "UserFindForm";
            this.Text = "{0} - Find User";
            this.controlPanel.ResumeLayout(false);
            fillPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        #endregion

        #region Control Event Handlers and Business Logic
       
        /// <summary>
        /// A domain value D turns the designer title "{0} - Find User" into "D - Find User".
        /// </summary>
        private void CustomInitializeComponent()
        {
            this.Text = String.Format(this.Text,  DomainManager.Instance.Domain);
            LoadPreferences(USER_PREF_KEY);
        }

        public void InitializeData()
        {
            // The inner control must load first so the list view rows exist before they are
            // counted below.
            userSelectionControl.InitializeData();

            // Reset the Select/Deselect All button
            if (this.MultiSelect)
            {
                int iChecked = 0;
                foreach (ListViewItem item in userSelectionControl.UserFindControl.userListView.Items)
                {
                    if (item.Checked)
                        iChecked++;
                }

                // With 5 rows and 5 checked, the flag becomes false and the button offers Deselect
                // All; with 3 of 5 checked it stays true. An empty list gives 0 == 0, so it also
                // shows Deselect All.
                _selectAll = !(userSelectionControl.UserFindControl.userListView.Items.Count == iChecked);
                this.selectAllButton.Text = (_selectAll) ? ("Select All") : ("Deselect All");
            }
            else
            {
                // In single-select mode the button is both disabled and hidden.
                this.selectAllButton.Enabled = false;
                this.selectAllButton.Visible = false;
            }
        }

        /// <summary>
        /// Applies the current flag to every row and then flips it, so after InitializeData finds
        /// rows partly checked, the first click checks them all.
        /// </summary>
        private void OnSelectAllClick(object sender, EventArgs e)
		{
            // toggle selection state of the listview items
            foreach (ListViewItem item in userSelectionControl.UserFindControl.userListView.Items)
            {
                item.Focused = true;
                item.Checked = _selectAll;
                item.Focused = false;
            }

            _selectAll = !_selectAll;
            this.selectAllButton.Text = (_selectAll) ? ("Select All") : ("Deselect All");
        }

		private void OnAcceptClick(object sender, EventArgs e)
		{
            // A null Users list always blocks; an empty list blocks only when AllowBlankSelection
            // is false. When blocked, the form stays open.
            if (this.Users == null || (this.Users.Count == 0 && !AllowBlankSelection))
            {
                MessageBox.Show("Please perform a user selection before attempting to continue.", DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            else
            {
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
		}

		/// <summary>
		/// The designer also gives the Cancel button DialogResult.Cancel; Close is still needed
		/// when the form was not shown modally.
		/// </summary>
		private void OnCancelClick(object sender, EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
			this.Close();
		}
        #endregion

        #region IPreference Implementation

        /// <summary>
        /// Builds a new case-insensitive dictionary holding only Width and Height, under keys such
        /// as "oe.ui.form.userfindform.Width", and replaces Preferences with it. Any exception is
        /// logged and returned as false instead of thrown, so OnClosing is not interrupted.
        /// </summary>
        public bool SavePreferences(string instance)
        {
            try
            {
                string pref_root = "oe.ui.form." + instance;

                this.Preferences = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
                this.Preferences.Add(pref_root + "Width", this.Width);
                this.Preferences.Add(pref_root + "Height", this.Height);

                PreferenceController.Instance.SavePreferences(this.Preferences);
                return true;
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error("Error saving user preferences for " + instance, ex);
                return false;
            }
        }

        /// <summary>
        /// Keys are matched by substring, so any returned key containing "Width" sets Width. Values
        /// are read as strings; a non-string value passes null to Int32.Parse, which throws. That
        /// exception is logged for that entry alone, and the method still returns true.
        /// </summary>
        public bool LoadPreferences(string instance)
        {
            string pref_root = "oe.ui.form." + instance;

            this.Preferences = PreferenceController.Instance.ReadPreferences(pref_root);

            foreach (KeyValuePair<string, object> entry in this.Preferences)
            {
                try
                {
                    // Width is tested first, so a key containing both words is treated as a width.
                    if (entry.Key.Contains("Width"))
                    {
                        int width = Int32.Parse(entry.Value as string);
                        this.Width = width;
                    }
                    else if (entry.Key.Contains("Height"))
                    {
                        int height = Int32.Parse(entry.Value as string);
                        this.Height = height;
                    }
                }
                catch (Exception ex)
                { CMSLogger.Logger.Error("Failed to load list view user preferences for " + entry.Key, ex); }
            }

            return true;
        }

        public Dictionary<string, object> Preferences
        {
            get
            {
                return _userPreferences;
            }
            set
            {
                _userPreferences = value;
            }
        }

        #endregion
    }
}

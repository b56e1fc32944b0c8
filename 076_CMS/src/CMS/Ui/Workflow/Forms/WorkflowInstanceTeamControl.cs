/*
 * Edits the team of a workflow instance: a list with one row per required role, where each row's
 * Tag holds the WorkflowInstanceUser assigned to that role, plus a combo box for the team leader.
 * InstanceRoles fills the rows. The Users setter lays stored assignments over matching rows, and
 * the Users getter returns only rows that have a user. The double-click handler, the right-click
 * SetUserMenuCommand and the Backspace/Delete handler each change a row's Tag and its Assigned
 * User cell. The readOnly flag, set through ReadOnly, blocks those three edit paths and disables
 * the combo box.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using CMS.Business.User;
using CMS.Business.Security.Shared;
using CMS.Business.Security;
using CMS.Business.Workflow;
using CMS.Business.Util;
using CMS.Ui.MenuCommands;
using CMS.Ui.Forms;
using CMS.Ui.Images;

namespace CMS.Ui.Workflow.Forms
{
	public class WorkflowInstanceTeamControl : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.Label ownerLabel;
		private CMS.Ui.Forms.BaseListView teamListView;
		private System.Windows.Forms.ColumnHeader userRoleHeader;
        /// <summary>
        /// When true, every row edit path is blocked; only the ReadOnly setter changes it.
        /// </summary>
        private bool readOnly = false;
        public List<WorkflowInstanceUser> InstanceRoles
        {
            set
            {
                // Rows are appended, not replaced, and a null list adds nothing. Each row gets the
                // role, the user id and an empty Assigned User cell, which the handlers index as
                // SubItems 0, 1 and 2.
                if (value == null) return;
                foreach (WorkflowInstanceUser wiu in value)
                {
                    ListViewItem lvi = new ListViewItem(wiu.UserRole);
                    lvi.SubItems.Add(wiu.UserId);
                    lvi.SubItems.Add(string.Empty);
                    lvi.ImageIndex = CMSImageList.Instance.User;
                    // The Tag is the row's model: the Users getter reads it back and the key
                    // handler clears it.
                    lvi.Tag = wiu;
                    teamListView.Items.Add(lvi);
                }
            }
        }
        public CMS.Business.User.IUserInfo InstanceOwner
        {
            get
            {
                return userComboBox.SelectedUser;
            }
            set
            {
                // A null owner or the empty placeholder user leaves the current combo selection as
                // it is instead of clearing it.
                if (value == null ||
                   value.ID == UserInfo.EmptyUser.ID)
                {
                    return;
                }

                // The as-cast yields null for an IUserInfo that is not a UserInfo, and that null
                // is what the combo box then receives.
                userComboBox.SelectedUser = value as CMS.Business.User.UserInfo;
            }
        }

        /// <summary>
        /// Context-menu command for one row. It keeps the role text and the list captured when the
        /// menu is built, and when chosen it repeats the double-click assignment.
        /// </summary>
        class SetUserMenuCommand : CMSMenuCommand
        {
            private string userRole = string.Empty;
            private IUserInfo currentUserInfo = null;
            private BaseListView teamListView = null;
            public SetUserMenuCommand(
                string userRole,
                IUserInfo currentUserInfo,
                BaseListView teamListView)
            {
                this.Text = "Set User";
                this.userRole = userRole;
                this.currentUserInfo = currentUserInfo;
                this.teamListView = teamListView;
                ImageIndex = CMSImageList.Instance.User;
            }

            protected override void OnClick(EventArgs e)
            {
                base.OnClick(e);
                // The selection can change between opening the menu and clicking it, so exactly
                // one selected row is required again here.
                if (teamListView.SelectedItems.Count != 1) return;

                WorkflowInstanceUserSelectionForm wiuForm = new WorkflowInstanceUserSelectionForm();
                wiuForm.Role = userRole;
                wiuForm.Value = currentUserInfo;
                wiuForm.StartPosition = FormStartPosition.CenterParent;
                if (wiuForm.ShowDialog() == DialogResult.Cancel)
                {
                    return;
                }
                ListViewItem lvi = teamListView.SelectedItems[0];
                lvi.SubItems[2].Text = wiuForm.Value.FriendlyName;
                WorkflowInstanceUser wiu = lvi.Tag as WorkflowInstanceUser;
                // A row whose Tag was cleared by Backspace/Delete, or never set, gets a new
                // WorkflowInstanceUser built from the role and the User Id cell, so it counts in
                // Users again.
                if (wiu == null)
                {
                    wiu = new WorkflowInstanceUser();
                    wiu.UserRole = userRole;
                    wiu.UserId = lvi.SubItems[1].Text;
                    lvi.Tag = wiu;
                }
                wiu.User = wiuForm.Value;
            }
        }

        /// <summary>
        /// set all found users
        /// </summary>
        public List<WorkflowInstanceUser> Users
        {
            get
            {
                // Skips rows with no Tag, a Tag of another type, or no assigned User, so cleared
                // and unassigned roles are left out of the result.
                List<WorkflowInstanceUser> users = new List<WorkflowInstanceUser>();
                foreach (ListViewItem lvi in teamListView.Items)
                {
                    if (lvi.Tag == null || !(lvi.Tag is WorkflowInstanceUser) ||
                        (lvi.Tag as WorkflowInstanceUser).User == null)
                    {
                        continue;
                    }
                    users.Add(lvi.Tag as WorkflowInstanceUser);                    
                }
                return users;
            }
            set
            {
                // Each incoming entry replaces the Tag of the first row whose role and user id
                // match, ignoring case. For example, ("Reviewer","U7") matches a row tagged
                // ("reviewer","u7"). Entries with no matching row are dropped, and rows without a
                // Tag can never match.
                foreach (WorkflowInstanceUser wiu in value)
                {
                    foreach (ListViewItem lvi in teamListView.Items)
                    {
                        WorkflowInstanceUser stored = lvi.Tag as WorkflowInstanceUser;
                        if(stored == null){
                            continue;
                        }
                        if (String.Compare(stored.UserRole, wiu.UserRole, true) == 0 &&
                           String.Compare(stored.UserId, wiu.UserId, true) == 0)
                        {
                            lvi.SubItems[1].Text = wiu.UserId;
                            lvi.SubItems[2].Text = wiu.User.FriendlyName;
                            lvi.Tag = wiu;
                            break;
                        }
                    }                    
                }                
            }
        }

        /// <summary>
        /// Read-only mode is checked by the context menu and the double-click handler.
        /// Backspace/Delete clearing checks it too.
        /// </summary>
        public bool ReadOnly
        {
            set
            {
                readOnly = value;
                // Only the combo box is disabled here; the list stays enabled and the handlers
                // test readOnly themselves.
                this.userComboBox.Enabled = !readOnly;
            }
        }

        private System.ComponentModel.IContainer components = null;
        private CMS.Ui.Forms.UserComboBox userComboBox;
        private System.Windows.Forms.ColumnHeader userHeader;
        private System.Windows.Forms.ColumnHeader userIdHeader;
        private Business.Workflow.WorkflowInstanceInfo wiInfo = null;
        public WorkflowInstanceInfo WorkflowInstance
        {
            set
            {
                // A null instance leaves both the stored instance and the owner selection
                // unchanged.
                if (value == null)
                    return;
                wiInfo = value;
                InstanceOwner = value.InstanceOwner;
            }
        }		

		public WorkflowInstanceTeamControl()
		{
			InitializeComponent();
			CustomInitializeComponent();
		}

		/// <summary>
		/// Double-click is wired in InitializeComponent; mouse-up and key-down are wired here,
		/// after the list exists.
		/// </summary>
		private void CustomInitializeComponent()
		{
			teamListView.MouseUp +=new MouseEventHandler(OnTeamMouseUp);
			teamListView.KeyDown +=new KeyEventHandler(OnTeamKeyDown);
            userComboBox.InitializeData(true);
		}

		private void OnTeamKeyDown(object sender, KeyEventArgs e)
		{
			// Every selected row loses both its Assigned User text and its Tag, so the Users
			// getter drops it.
			if((e.KeyCode == Keys.Back || e.KeyCode == Keys.Delete) && !readOnly)
			{
				foreach(ListViewItem lvi in teamListView.SelectedItems)
				{
					lvi.SubItems[2].Text = string.Empty; // delete data from view
					lvi.Tag = null; // delete data from model
				}
			}
		}

		private void OnTeamMouseUp(object sender, MouseEventArgs e)
		{
            // The menu opens only for a single right-click on exactly one selected row, outside
            // read-only mode. The click point is converted to screen coordinates for the popup.
            if (e.Button == MouseButtons.Right &&
               e.Clicks == 1 &&
               teamListView.SelectedItems.Count == 1 &&               
               !readOnly)    
			{                
				ListViewItem lvi = teamListView.SelectedItems[0];
				if(lvi == null)
				{					
					return;
				}
				PopupMenu pm = new PopupMenu();
				pm.MenuCommands.Add(new SetUserMenuCommand(lvi.Text, lvi.Tag as IUserInfo, teamListView));                
				pm.TrackPopup(teamListView, teamListView.PointToScreen(new Point(e.X, e.Y)));
			}
		}

		private void OnTeamDoubleClick(object sender, System.EventArgs e)
		{
            if (teamListView.SelectedItems.Count != 1 || this.readOnly)
            {
                return;
            }
                
            ListViewItem lvi = teamListView.SelectedItems[0];                    
            WorkflowInstanceUserSelectionForm wiuForm = new WorkflowInstanceUserSelectionForm();
            // The role comes from the first column. The dialog is preloaded with the Tag cast to
            // IUserInfo, which is null when the Tag is not one.
            wiuForm.Role = lvi.SubItems[0].Text;
            wiuForm.Value = lvi.Tag as IUserInfo;
            wiuForm.StartPosition = FormStartPosition.CenterParent;
            if (wiuForm.ShowDialog() == DialogResult.Cancel)
            {
                return;
            }
            lvi.SubItems[2].Text = wiuForm.Value.FriendlyName;
            WorkflowInstanceUser wiu = lvi.Tag as WorkflowInstanceUser;
            // Same rebuild as in SetUserMenuCommand, except that the role is read back from the
            // dialog instead of from captured text.
            if (wiu == null)
            {
                wiu = new WorkflowInstanceUser();
                wiu.UserRole = wiuForm.Role;
                wiu.UserId = lvi.SubItems[1].Text;
                lvi.Tag = wiu;
            }
            wiu.User = wiuForm.Value;            
		}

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

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            CMS.Ui.Forms.CustomItemSorter customItemSorter1 = new CMS.Ui.Forms.CustomItemSorter();
            this.ownerLabel = new System.Windows.Forms.Label();
            this.teamListView = new CMS.Ui.Forms.BaseListView();
            this.userRoleHeader = new System.Windows.Forms.ColumnHeader();
            this.userHeader = new System.Windows.Forms.ColumnHeader();
            this.userIdHeader = new System.Windows.Forms.ColumnHeader();
            this.userComboBox = new CMS.Ui.Forms.UserComboBox(false);
            this.SuspendLayout();
            // 
            // ownerLabel
            // 
            this.ownerLabel.Location = new System.Drawing.Point(3, 0);
            this.ownerLabel.Name = "ownerLabel";
            this.ownerLabel.Size = new System.Drawing.Size(87, 23);
            this.ownerLabel.TabIndex = 1;
            this.ownerLabel.Text = "Team Leader:";
            this.ownerLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // teamListView
            // 
            this.teamListView.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right));
            this.teamListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.userRoleHeader,
            this.userIdHeader,
            this.userHeader});
            customItemSorter1.Column = 0;
            customItemSorter1.Order = System.Windows.Forms.SortOrder.Ascending;
            this.teamListView.CustomListItemComparer = customItemSorter1;
            this.teamListView.FullRowSelect = true;
            this.teamListView.GridLines = true;
            this.teamListView.HideSelection = false;
            this.teamListView.Location = new System.Drawing.Point(0, 29);
            this.teamListView.MenuCommandsDisplayed = false;
            this.teamListView.MultiSelect = false;
            this.teamListView.Name = "teamListView";
            this.teamListView.PaintSortedColumnBackground = false;
            this.teamListView.Preferences = null;
            this.teamListView.Size = new System.Drawing.Size(301, 134);
            this.teamListView.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.teamListView.SortingEnabled = true;
            this.teamListView.SortOrder = System.Windows.Forms.SortOrder.Ascending;
            this.teamListView.TabIndex = 3;
            this.teamListView.UseColumnMenuCommands = false;
            this.teamListView.UseCompatibleStateImageBehavior = false;
            this.teamListView.View = System.Windows.Forms.View.Details;
            this.teamListView.DoubleClick += new System.EventHandler(this.OnTeamDoubleClick);
            // 
            // userRoleHeader
            // 
            this.userRoleHeader.Text = "Required User";
            this.userRoleHeader.Width = 160;
            // 
            // userIdHeader
            // 
            this.userIdHeader.Text = "User Id";
            this.userIdHeader.Width = 60;
            // 
            // userHeader
            // 
            this.userHeader.Text = "Assigned User";
            this.userHeader.Width = -2;
            // 
            // userComboBox
            // 
            this.userComboBox.Location = new System.Drawing.Point(96, 3);
            this.userComboBox.Name = "userComboBox";
            this.userComboBox.Size = new System.Drawing.Size(202, 21);
            this.userComboBox.TabIndex = 4;
            // 
            // WorkflowInstanceTeamControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.userComboBox);
            this.Controls.Add(this.teamListView);
            this.Controls.Add(this.ownerLabel);
            this.Name = "WorkflowInstanceTeamControl";
            this.Size = new System.Drawing.Size(301, 163);
            this.ResumeLayout(false);

		}
		#endregion
	}
}

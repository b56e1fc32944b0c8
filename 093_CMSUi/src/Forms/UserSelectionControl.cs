/*
 * Lets a user build a list of chosen users and groups: a UserFindControl at the top raises
 * selection events, and this control merges what it picks into its own users and groups lists,
 * then rebuilds the lower list view from them through ShowUsers. Those two lists are the state
 * every handler shares. Each change path (find-control events, drag and drop, Delete or Backspace,
 * the right-click menu, the Users and Groups setters) edits the lists first and then calls
 * ShowUsers so the view matches. Several properties pass straight through to the find control, so
 * InitializeComponent must have run before any of them is set, which the constructor ensures. User
 * selections coming from the find control are passed on through UserSelected.
 */
namespace CMS.Ui.Forms
{
	using System;
	using System.Drawing;
	using System.Collections.Generic;
	using System.Linq;
	using System.ComponentModel;
	using System.Windows.Forms;
    using CMS.Ui.Images;
    using CMS.Ui.MenuCommands;
    using System.Collections.ObjectModel;
    using CMS.Business.User;
	using CMS.Business.Util;
	
	public class UserSelectionControl : UserControl
	{
		#region =========================================== Properties & Fields
		private Dictionary<string, object> _userPreferences = new Dictionary<string, object>();

		/// <summary>
		/// Lower list showing the current selection; each row's Tag holds the IUserInfo or
		/// IUserGroupInfo it displays, and the removal code finds rows and list entries through
		/// that Tag.
		/// </summary>
		protected BaseListView selectedUserListView;
		protected UserFindControl userFindControl;

		private bool displayGroups = false;
		private bool showInactiveOption = false;
		private bool readOnly = false;

		/// <summary>
		/// Current selection, changed by AddUsers, RemoveUsers and the Users setter and drawn by
		/// ShowUsers; the Users getter returns this list itself, so edits made through it appear in
		/// the view only after the next ShowUsers call.
		/// </summary>
		private List<IUserInfo> users = new List<IUserInfo>();
		private List<IUserGroupInfo> groups = new List<IUserGroupInfo>();

		private Panel southPanel;
	
		private System.ComponentModel.IContainer components = null;
		private Splitter splitter1;
		private ReadOnlyCollection<int> _excludedUsers = new List<int>().AsReadOnly();
        private ReadOnlyCollection<int> _allowedUsers = new List<int>().AsReadOnly();
		#endregion
		
		#region =========================================== Events

		#region UserSelected
			/// <summary>
			/// The attribute targets the event's backing delegate field, keeping subscribers out of
			/// serialization.
			/// </summary>
			[field: NonSerialized()]
			public event UserEventHandler UserSelected;
		#endregion

		#endregion
		
		#region =========================================== Constructors

		/// <summary>
		/// InitializeComponent must come first because CustomInitializeComponent hooks events on
		/// the controls it creates; with allowSelectGroup, double-clicking a row in the selected
		/// list turns that row's text into a new user selection via OnGroupDoubleClick.
		/// </summary>
		public UserSelectionControl(bool allowSelectGroup = false)
		{
			InitializeComponent();

			CustomInitializeComponent();

            if(allowSelectGroup)
            {
                this.selectedUserListView.DoubleClick += this.OnGroupDoubleClick;
            }
		}

		#region CustomInitializeComponent
		private void CustomInitializeComponent()
		{
			userFindControl.UsersSelected += new UserEventHandler(this.OnUsersSelected);
			userFindControl.UsersMultipleSelected += new UserMultipleEventHandler(this.OnMultipleUsersSelected);
			userFindControl.UserGroupsSelected += new UserGroupEventHandler(this.OnUserGroupsSelected);
 
			selectedUserListView.MouseUp += new MouseEventHandler(this.OnSelectedUsersPopup);

			selectedUserListView.AllowDrop = true;
			selectedUserListView.DragOver += new DragEventHandler(this.OnUserListDragOver);
			selectedUserListView.DragDrop += new DragEventHandler(this.OnUserListDragDrop);
		}
		#endregion
		#endregion
		
		#region =========================================== Properties

		#region DisplayGroups
		public bool DisplayGroups
		{
			get
			{
				return displayGroups;
			}
			set
			{
				// The chained assignment keeps the local flag and the find control's flag equal;
				// ShowInactiveOption below does the same.
				displayGroups = userFindControl.DisplayGroups = value;
			}
		}
		#endregion

		#region UserFindControl
		internal UserFindControl UserFindControl
		{
			get
			{
				return userFindControl;
			}
		}
		#endregion

		#region ShowInactiveOption
		public bool ShowInactiveOption
		{
			get
			{
				return showInactiveOption;
			}
			set
			{
				showInactiveOption = userFindControl.ShowInactiveOption = value;
			}
		}
		#endregion

		#region UserRoles
		public List<string> UserRoles
		{
			get
			{
				return userFindControl.UserRoles;
			}
			set
			{
				userFindControl.UserRoles = value;
			}
		}
		#endregion

		#region ReadOnly
		/// <summary>
		/// True while the find control is hidden; the getter reports the value that was set.
		/// </summary>
		public bool ReadOnly
		{
			get
			{
				return readOnly;
			}
			set
			{
				readOnly = value;
				// The splitter is hidden together with the find control.
				userFindControl.Visible = splitter1.Visible = !value;
			}
		}
		#endregion
		
		#region Users
		public List<IUserInfo> Users
		{
			get
			{
				return users;
			}
			set
			{
				// A null value is ignored, leaving the current list and view unchanged; the Groups
				// setter follows the same rule.
				if (value == null) 
					return;

				users = value;
				ShowUsers();
			}
		}
		#endregion

		#region Groups
		public List<IUserGroupInfo> Groups
		{
			get
			{
				return groups;
			}
			set
			{
				if (value == null) 
					return;

				groups = value;
				ShowUsers();
			}
		}
		#endregion

		#region ExcludedUsers
		public ReadOnlyCollection<int> ExcludedUsers
		{
			// Write-only; the value goes straight to the find control.
			set
			{
				userFindControl.ExcludedUsers = value;
			}
		}
		#endregion

        #region AllowedUsers
        public ReadOnlyCollection<int> AllowedUsers
        {
            set
            {
                userFindControl.AllowedUsers = value;
            }
        }
        #endregion


        #region MultiSelect
        public bool MultiSelect
		{
			get
			{
				return userFindControl.MultiSelect;
			}
			set
			{
				userFindControl.MultiSelect = value;
			}
		}
		#endregion
		#endregion

		#region =========================================== Methods

		#region InitializeData
		public void InitializeData()
		{
			userFindControl.InitializeData();
		}
		#endregion

		#region OnLoad
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
		}
		#endregion

		#region OnUserListDragDrop
		/// <summary>
		/// Accepts a dropped ListViewItem whose Tag is a user; the one user goes through AddUsers,
		/// so in single-select mode it replaces the current selection and in multi-select mode it
		/// is added unless already present.
		/// </summary>
		protected void OnUserListDragDrop(object sender, DragEventArgs e)
		{
			if (e.Data != null && e.Data.GetData(typeof(ListViewItem)) != null)
			{
				ListViewItem item = e.Data.GetData(typeof(ListViewItem)) as ListViewItem;

				if (item.Tag is IUserInfo)
				{
					List<IUserInfo> userList = new List<IUserInfo>(1);
					userList.Add(item.Tag as IUserInfo);
					AddUsers(userList);
					ShowUsers();
				}
			}
		}
		#endregion

		#region OnUserListDragOver
		/// <summary>
		/// Copy is shown only for a ListViewItem carrying a user; if the item carries something
		/// else, Effect is left as it was, and with no ListViewItem at all it becomes None.
		/// </summary>
		protected void OnUserListDragOver(object sender, DragEventArgs e)
		{
			if (e.Data != null && e.Data.GetData(typeof(ListViewItem)) != null)
			{
				ListViewItem item = e.Data.GetData(typeof(ListViewItem)) as ListViewItem;

				if (item.Tag is IUserInfo)
				{
					e.Effect = DragDropEffects.Copy;
				}
			}
			else
			{
				e.Effect = DragDropEffects.None;
			}
		}
		#endregion

		#region OnGroupDoubleClick
		/// <summary>
		/// Builds a new UserInfo whose Name and FriendlyName are the first selected row's text and
		/// sends it through OnUsersSelected as if the find control had picked it.
		/// </summary>
		protected void OnGroupDoubleClick(object sender, EventArgs e)
		{
            var selectedItem = (sender as BaseListView).SelectedItems[0];

            if (selectedItem != null)
            {
                var group = new UserInfo()
                {
                    Name = selectedItem.Text,
                    FriendlyName = selectedItem.Text
                };

                var selectedUser = (IUserInfo)group;

                groups.Clear();

                OnUsersSelected(sender, new UserEventArgs(selectedUser));
            }
		}
		#endregion

		#region OnUsersSelected
		/// <summary>
		/// Merges the chosen users, drops any group selection, redraws, then forwards the same
		/// event args to UserSelected subscribers.
		/// </summary>
		private void OnUsersSelected(object		sender,
									 UserEventArgs e)
		{
			AddUsers(e.Users);
			groups.Clear();
			ShowUsers();

			// pass it down
			if (UserSelected != null) 
			{
				UserSelected(this, e);
			}
		}
		#endregion

		#region OnMultipleUsersSelected
		/// <summary>
		/// Makes the list follow the find control's whole selection: AddUsers adds new entries,
		/// then every current user not in e.Users is removed; for example current {A, B} and event
		/// {B, C} give {A, B, C} after AddUsers, Except yields {A}, and the result is {B, C}.
		/// </summary>
		private void OnMultipleUsersSelected(object			sender,
											 UserEventArgs	e)
		{
			AddUsers(e.Users);
			this.groups.Clear();

			var removedUsersList = Users?.Except(e.Users).ToList();

			if (removedUsersList != null && removedUsersList.Any())
				RemoveUsers(removedUsersList);

			ShowUsers();

			// pass it down
			if (UserSelected != null) 
			{
				UserSelected(this, e);
			}
		}
		#endregion

		#region OnUserGroupsSelected
		private void OnUserGroupsSelected(object		 sender,
										  UserGroupEventArgs e)
		{
			AddGroups(e.Groups);
			ShowUsers();
		}
		#endregion

		#region OnSelectedUsersPopup
		private void OnSelectedUsersPopup(object		sender,
										  MouseEventArgs e)
		{
			// The menu opens only on a right-button release in multi-select mode; single-select
			// lists get no menu.
			if (e.Button != MouseButtons.Right || !MultiSelect)
			{
				return;
			}

			selectedUserListView.MenuCommandsDisplayed = true;

			PopupMenu popupMenu = new PopupMenu();
			popupMenu.MenuCommands.Add(new SelectAllUsersMenuCommand(selectedUserListView));
			popupMenu.MenuCommands.Add(new RemoveSelectedUsersMenuCommand(this));
			popupMenu.TrackPopup(selectedUserListView, selectedUserListView.PointToScreen(new Point(e.X, e.Y)));
		}
		#endregion

		#region OnKeyDown
		/// <summary>
		/// Wired to the list view's KeyDown in InitializeComponent; Delete or Backspace removes
		/// every selected row, sorting each row's Tag into users or groups by type and removing it
		/// from the matching list.
		/// </summary>
		private void OnKeyDown(object			sender,
							   KeyEventArgs e)
		{
			if(e.KeyCode == Keys.Delete || e.KeyCode == Keys.Back)
			{
				List<IUserInfo> users	= new List<IUserInfo>();
				List<IUserGroupInfo> userGroups = new List<IUserGroupInfo>();


				foreach(ListViewItem item in selectedUserListView.SelectedItems)
				{
					if(item.Tag is IUserInfo)
					{
						users.Add(item.Tag as IUserInfo);
					}
					else if(item.Tag is IUserGroupInfo)
					{
						userGroups.Add(item.Tag as IUserGroupInfo);	
					}
				}

				RemoveUsers(users);
				RemoveGroups(userGroups);
				ShowUsers();
			}
		}
		#endregion

		#region AddUsers
		/// <summary>
		/// Null or empty input changes nothing; in single-select mode only users[0] is kept,
		/// replacing the existing selection; otherwise each user is appended unless an equal one is
		/// already listed, which also drops duplicates within the input.
		/// </summary>
		private void AddUsers(List<IUserInfo> users)
		{
			if (users == null || users.Count == 0) 
				return;

			// if we are single select, clear and then add...
			if (!userFindControl.MultiSelect)
			{
				this.users.Clear();
				this.users.Add(users[0]);
				return;
			}

			foreach (IUserInfo user in users) 
			{
				bool found = false;
				foreach(IUserInfo user1 in this.users) 
				{
					if (user1.Equals(user)) 
					{
						found = true;
						break;
					}
				}

				if (!found) 
				{
					this.users.Add(user);
				}
			}
		}
		#endregion

		#region AddGroups
		/// <summary>
		/// Same merge rule as AddUsers, applied to groups: single-select keeps only the first
		/// group, multi-select appends those not already present.
		/// </summary>
		private void AddGroups(List<IUserGroupInfo> groups)
		{
			if (groups == null) return;

			// if we are single select, clear and then add...
			if (!userFindControl.MultiSelect)
			{
				this.groups.Clear();
				this.groups.Add(groups[0]);
				return;
			}

			foreach (IUserGroupInfo group in groups)
			{
				bool found = false;
				foreach (IUserGroupInfo group2 in this.groups)
				{
					IUserInfo user = (IUserInfo)group2;

					if (user.Equals(group))
					{
						found = true;
						break;
					}
				}

				if (!found)
				{
					this.groups.Add(group);
				}
			}
		}
		#endregion

		#region RemoveUsers
		/// <summary>
		/// For each user, removes the first equal entry from the list and its row from the view;
		/// the break right after Remove ends the inner foreach before the changed list is
		/// enumerated again, which List would reject with InvalidOperationException.
		/// </summary>
		private void RemoveUsers(List<IUserInfo> users)
		{
			foreach(IUserInfo user in users)
			{
				foreach(IUserInfo u in this.users)
				{
					if(!u.Equals(user))
						continue;

					this.users.Remove(u);
					foreach(ListViewItem item in selectedUserListView.Items)
					{
						if(item.Tag is IUserInfo && item.Tag.Equals(user))
						{
							item.Remove();
							break;
						}
					}

					break;
				}
			}
		}
		#endregion

		#region RemoveGroups
		/// <summary>
		/// Same removal pattern as RemoveUsers, applied to groups and their rows.
		/// </summary>
		private void RemoveGroups(List<IUserGroupInfo> groups)
		{
			foreach(IUserGroupInfo group in groups)
			{
				foreach(IUserGroupInfo g in this.groups)
				{
					if(!g.Equals(group))
						continue;

					this.groups.Remove(g);
					foreach(ListViewItem item in selectedUserListView.Items)
					{
						if(item.Tag is IUserGroupInfo && item.Tag.Equals(group))
						{
							item.Remove();
							break;
						}
					}	
					break;

				}

			}
		}
		#endregion

		#region ShowUsers
		/// <summary>
		/// Rebuilds the view from scratch, users first and then groups, both with the user icon;
		/// for each user, rows in the find control's list whose Tag is the very same object
		/// (reference comparison) are checked, and no row is unchecked here.
		/// </summary>
		private void ShowUsers()
		{
			selectedUserListView.Items.Clear();

			foreach (IUserInfo user in users)
			{
				ListViewItem userItem = new ListViewItem();
				userItem.Text		= user.FriendlyName;
				userItem.ImageIndex = CMSImageList.Instance.User;
				userItem.Tag		= user;

				selectedUserListView.Items.Add(userItem);

				foreach (ListViewItem item in userFindControl.userListView.Items)
				{
					if (item != null && item.Tag == userItem.Tag)
					{
						item.Checked = true;
					}
				}
			}

			foreach (IUserGroupInfo group in groups)
			{
				ListViewItem groupItem = new ListViewItem();
				groupItem.Text		= group.Name;
				groupItem.ImageIndex = CMSImageList.Instance.User;
				groupItem.Tag		= group;

				selectedUserListView.Items.Add(groupItem);
			}
		}
		#endregion

		#region Nested Class SelectAllUsersMenuCommand
		/// <summary>
		/// Menu entry that marks every row of the given list view as selected; it does not change
		/// the users or groups lists.
		/// </summary>
		private class SelectAllUsersMenuCommand : CMSMenuCommand
		{
			private ListView listView = null;
			public SelectAllUsersMenuCommand(ListView listView)
			{
				this.Text = "Select All";
				this.listView = listView;
			}

			protected override void OnClick(EventArgs e)
			{
				base.OnClick(e);
				foreach (ListViewItem item in listView.Items)
				{
					item.Selected = true;
				}
			}
		}
		#endregion
		
		#region Nested Class RemoveSelectedUsersMenuCommand
		/// <summary>
		/// Menu entry that removes the owning control's selected rows the same way the Delete key
		/// does, reaching its private members through the nesting.
		/// </summary>
		private class RemoveSelectedUsersMenuCommand : CMSMenuCommand
		{
			private UserSelectionControl userSelectionControl = null;
			public RemoveSelectedUsersMenuCommand(UserSelectionControl userSelectionControl)
			{
				this.Text = "Remove Selected";
				this.userSelectionControl = userSelectionControl;
			}

			protected override void OnClick(EventArgs e)
			{
				base.OnClick(e);

				List<IUserInfo> users	= new List<IUserInfo>();
				List<IUserGroupInfo> userGroups = new List<IUserGroupInfo>();


				foreach(ListViewItem item in userSelectionControl.selectedUserListView.SelectedItems)
				{
					if(item.Tag is IUserInfo)
					{
						users.Add(item.Tag as IUserInfo);
					}
					else if(item.Tag is IUserGroupInfo)
					{
						userGroups.Add(item.Tag as IUserGroupInfo);	
					}
				}

				userSelectionControl.RemoveUsers(users);
				userSelectionControl.RemoveGroups(userGroups);
				userSelectionControl.ShowUsers();
			}
		}
		#endregion
		#endregion
		
		#region =========================================== IDisposable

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
		#endregion

		#region =========================================== Designer Generated Code
		
		#region InitializeComponent
		private void InitializeComponent()
		{
            this.southPanel				= new System.Windows.Forms.Panel();
            this.selectedUserListView	= new CMS.Ui.Forms.BaseListView();
            CMS.Ui.Forms.CustomItemSorter customItemSorter1 = new CMS.Ui.Forms.CustomItemSorter();
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.userFindControl = new CMS.Ui.Forms.UserFindControl();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserSelectionControl));
            this.southPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // southPanel
            // 
            this.southPanel.AutoScroll = true;
            this.southPanel.Controls.Add(this.selectedUserListView);
            this.southPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.southPanel.Location = new System.Drawing.Point(0, 297);
            this.southPanel.Name = "southPanel";
            this.southPanel.Size = new System.Drawing.Size(259, 85);
            this.southPanel.TabIndex = 1;
            // 
            // selectedUserListView
            // 
            customItemSorter1.Column = 0;
            customItemSorter1.Order = System.Windows.Forms.SortOrder.Ascending;
            this.selectedUserListView.CustomListItemComparer = customItemSorter1;
            this.selectedUserListView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.selectedUserListView.FullRowSelect = true;
            this.selectedUserListView.Location = new System.Drawing.Point(0, 0);
            this.selectedUserListView.MenuCommandsDisplayed = false;
            this.selectedUserListView.Name = "selectedUserListView";
            this.selectedUserListView.PaintSortedColumnBackground = false;
            this.selectedUserListView.Preferences = null;
            this.selectedUserListView.Size = new System.Drawing.Size(259, 85);
            this.selectedUserListView.Sorting = System.Windows.Forms.SortOrder.Descending;
            this.selectedUserListView.SortingEnabled = true;
            this.selectedUserListView.SortOrder = System.Windows.Forms.SortOrder.Ascending;
            this.selectedUserListView.TabIndex = 1;
            this.selectedUserListView.UseColumnMenuCommands = false;
            this.selectedUserListView.UseCompatibleStateImageBehavior = false;
            this.selectedUserListView.View = System.Windows.Forms.View.List;
            this.selectedUserListView.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnKeyDown);
            // 
            // splitter1
            // 
            this.splitter1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.splitter1.Location = new System.Drawing.Point(0, 294);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(259, 3);
            this.splitter1.TabIndex = 2;
            this.splitter1.TabStop = false;
            // 
            // userFindControl
            // 
            this.userFindControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.userFindControl.Location = new System.Drawing.Point(0, 0);
            this.userFindControl.Name = "userFindControl";
            this.userFindControl.SelectedUsers = null;
            this.userFindControl.Size = new System.Drawing.Size(259, 297);
            this.userFindControl.TabIndex = 0;
            this.userFindControl.UserRoles = new System.Collections.Generic.List<string>();
            // 
            // UserSelectionControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitter1);
            this.Controls.Add(this.userFindControl);
            this.Controls.Add(this.southPanel);
            this.Name = "UserSelectionControl";
            this.Size = new System.Drawing.Size(259, 382);
            this.southPanel.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion

		#endregion

	}
}

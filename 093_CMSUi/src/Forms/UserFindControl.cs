/*
 * A WinForms user control for finding users, and optionally user groups, by search text, role,
 * group name and department, then checking or selecting them and raising events with the result.
 * InitializeData loads active and inactive users, groups, roles and departments through
 * UserSessionProxy, fills the three combo boxes and attaches their change handlers. Every filter
 * change or search calls ShowUsers, which rebuilds the list view and then calls LoadAllSelections.
 * Checked items are remembered in _checkedItems across rebuilds, so checks on users hidden by a
 * filter are kept and still reported. Dispose saves the list view preferences and the selected
 * department, and OnLoad restores them.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Forms;

using CMS.Business.User;
using CMS.Business.Util;
using CMS.Ui.Images;
using CMS.Ui.User;
using CMS.Ui.Preference;

namespace CMS.Ui.Forms
{
	public class UserFindControl : UserControl
	{		
		/// <summary>
		/// Combo box entry for all groups that share one Name; Key is shown through DisplayMember,
		/// and Items lets the group filter match a user who belongs to any of those groups.
		/// </summary>
		public class GroupItem
        {
			public string Key { get; set; }
			public List<IUserGroupInfo> Items { get; set; }
        }

		#region Events

		[field:NonSerialized]
		public event UserEventHandler UsersSelected;

		[field: NonSerialized]
		public event UserMultipleEventHandler UsersMultipleSelected;

		[field: NonSerialized]
		public event UserGroupEventHandler UserGroupsSelected;

		#endregion Events

		#region Properties

		/// <summary>
		/// Entry meaning "no filter" in the role, group and department combo boxes; ShowUsers skips
		/// a filter when this entry is chosen.
		/// </summary>
		private const string GETALLROWS = "(All)";
		/// <summary>
		/// Key under which Dispose stores the selected department's text and OnLoad reads it back.
		/// </summary>
		private const string SELECTED_DEPT_PREFERENCE = "userFindControl.department.selected";
		/// <summary>
		/// Prefix passed to userListView.LoadPreferences and SavePreferences.
		/// </summary>
		private const string PREFERENCE_KEY = "userFindControl.";

		/// <summary>
		/// Role names that limit which active users are loaded; if it is empty when InitializeData
		/// runs, that method fills it with every role name, so a later call sees a non-empty list.
		/// </summary>
		private List<string> userRoles = new List<string>();
		/// <summary>
		/// Active users after role filtering, cached by InitializeData; inactiveUsers are shown
		/// only when "(Inactive)" is the chosen role and are not role-filtered.
		/// </summary>
		private List<IUserInfo> allUsers = null;
		private List<IUserGroupInfo> allGroups = null;
		private List<IUserInfo> inactiveUsers = null;
		private bool displayGroups = false;
		private bool showInactiveOption = false;

		ComboBox userDepartmentComboBox = new ComboBox();
		ComboBox userGroupComboBox = new ComboBox();
		Label label3 = new Label();
		// columns
		ColumnHeader displayDepartment = new ColumnHeader();

		/// <summary>
		/// Checked items gathered across ShowUsers rebuilds, kept unique by Tag, so users hidden by
		/// a filter stay checked; OnAttemptUserCheck removes entries when an item is unchecked.
		/// </summary>
		private List<ListViewItem> _checkedItems = new List<ListViewItem>();
		/// <summary>
		/// Remembered checked items whose Tag is not among the currently checked list items,
		/// rebuilt by LoadAllSelections.
		/// </summary>
		private List<ListViewItem> _othercheckedItems = new List<ListViewItem>();

		/// <summary>
		/// IDs that ShowUsers never lists; exclusion wins over _allowedUsers. A non-empty
		/// _allowedUsers lists only those IDs, while an empty one allows everyone: allowed {3,5}
		/// with excluded {5} shows only user 3.
		/// </summary>
		private ReadOnlyCollection<int> _excludedUsers = new List<int>().AsReadOnly();
		private ReadOnlyCollection<int> _allowedUsers = new List<int>().AsReadOnly();

		/// <summary>
		/// Indicates whether to show the group in the user list.
		/// </summary>
		public bool DisplayGroups
		{
			set { displayGroups = value; }
			get { return displayGroups; }
		}

		/// <summary>
		/// Get the internal search text box.
		/// </summary>
		internal SearchTextBox SearchTextBox
		{
			get { return searchText; }
		}

		public bool ShowInactiveOption
		{
			set
			{
				// InitializeData clears the role items and re-adds this entry itself when the flag
				// is set, so this only matters when the property is set after loading.
				if (value && userRoleComboBox != null && !userRoleComboBox.Items.Contains("(Inactive)"))
					userRoleComboBox.Items.Add("(Inactive)");
				showInactiveOption = value;
			}
			get { return showInactiveOption; }
		}

		public List<string> UserRoles
		{
			set { userRoles = value; }
			get { return userRoles; }
		}

		public ReadOnlyCollection<int> ExcludedUsers
		{
			set { _excludedUsers = value; }
		}

		public ReadOnlyCollection<int> AllowedUsers
		{
			set { _allowedUsers = value; }
		}

		public bool MultiSelect
        {
			get { return userListView.MultiSelect; }
			set { userListView.MultiSelect = value; }
        }

		/// <summary>
		/// Reads highlighted (selected) rows, not checked ones, and skips group rows.
		/// </summary>
		public List<IUserInfo> SelectedUsers
		{
			get
			{
				List<IUserInfo> users = new List<IUserInfo>();

				foreach (var userListViewItem in userListView.SelectedItems)
				{
					if ((userListViewItem as ListViewItem).Tag is IUserInfo)
					{
						users.Add((userListViewItem as ListViewItem).Tag as IUserInfo);
					}
				}

				return users;
			}
			// Selects the first row whose user ID matches each given user; users not in the
			// current list are skipped and existing selections are not cleared.
			set
			{
				if (value == null)
					return;
				
				foreach (IUserInfo user in value)
				{
					foreach (ListViewItem item in userListView.Items)
					{
						if (item.Tag is IUserInfo && (item.Tag as IUserInfo).ID == user.ID)
						{
							item.Selected = true;
							break;
						}
					}
				}
			}
		}

		/// <summary>
		/// Like SelectedUsers, but returns only rows whose Tag is a group.
		/// </summary>
		public List<IUserGroupInfo> SelectedGroups
		{
			get
			{
				List<IUserGroupInfo> users = new List<IUserGroupInfo>();

				foreach (var userListViewItem in userListView.SelectedItems)
				{
					if ((userListViewItem as ListViewItem).Tag is IUserGroupInfo)
					{
						users.Add((userListViewItem as ListViewItem).Tag as IUserGroupInfo);
					}
				}

				return users;
			}
		}

		private UserMgmtSession Session
		{
			get
			{
				// Resolved again on every access; the as-cast gives null when the resolved object
				// is not a UserMgmtSession.
				return SessionResolver.Resolve(typeof(UserMgmtSession), "UserMgmtSession") as UserMgmtSession;
			}
		}

		#endregion Properties

		public UserFindControl()
		{
			InitializeComponent();
			// CustomInitializeComponent uses controls created by InitializeComponent, so this
			// order is required.
			CustomInitializeComponent();
		}

		/// <summary>
		/// Reworks the designer layout: labels get a 66 px width, the search box and role combo
		/// move to x=75, new group and department combos and labels go into a northPanel grown to
		/// 120 px, and the list view columns are replaced by User, Name and Department.
		/// userDepartmentComboBox and label3 are recreated here, replacing their field
		/// initializers.
		/// </summary>
		private void CustomInitializeComponent()
		{
			// configure the search box
			searchText.ShowOptions = false;
			searchText.Search += OnSearchTextChanged;
			searchText.ClearSearch += OnSearchTextChanged;

			// attach to the list view popup event
			userListView.MouseUp += OnSelectedUsersPopup;
			userListView.ItemDrag += OnListViewItemDrag;
			userListView.SortOrder = SortOrder.Ascending;

			#region Label Alignments
			label1.Location = new System.Drawing.Point(3, 5);
			label1.Size = new System.Drawing.Size(66, 21);
			label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;

			label2.Text = "Role:";
			label2.Location = new System.Drawing.Point(3, 30);
			label2.Size = new System.Drawing.Size(66, 21);
			label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;

			label4 = new Label();
			label4.Location = new System.Drawing.Point(3, 56);
			label4.Name = "label4";
			label4.Size = new System.Drawing.Size(66, 21);
			label4.TabIndex = 3;
			label4.Text = "Group:";
			label4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;

			label3 = new Label();
			label3.Location = new System.Drawing.Point(3, 78);
			label3.Name = "label3";
			label3.Size = new System.Drawing.Size(66, 21);
			label3.TabIndex = 4;
			label3.Text = "Department:";
			label3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            #endregion

			#region Search

			searchText.Location = new System.Drawing.Point(75, 5);
			#endregion
			#region User Role 

			userRoleComboBox.Location = new System.Drawing.Point(75, 30);
			userRoleComboBox.Size = new System.Drawing.Size(175, 21);

			#endregion

			#region User Department

			userDepartmentComboBox = new ComboBox();
			userDepartmentComboBox.Anchor = ((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right);
			userDepartmentComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
			userDepartmentComboBox.FormattingEnabled = true;
			userDepartmentComboBox.Location = new System.Drawing.Point(75, 81);
			userDepartmentComboBox.Name = "userDepartmentComboBox";
			userDepartmentComboBox.Size = new System.Drawing.Size(175, 21);
			userDepartmentComboBox.Sorted = true;
			userDepartmentComboBox.TabIndex = 6;

			northPanel.SuspendLayout();
			northPanel.Size = new System.Drawing.Size(253, 120);
			northPanel.Controls.Add(userDepartmentComboBox);
			northPanel.Controls.Add(userGroupComboBox);
			northPanel.Controls.Add(label3);
			northPanel.Controls.Add(label4);

			#endregion

			#region User List
			fillPanel.SuspendLayout();

			#region Drpop down column header
			displayDepartment = new System.Windows.Forms.ColumnHeader();
			displayDepartment.Text = "Department";
			displayDepartment.Width = 135;
			#endregion

			userListView.Columns.Clear();
			userListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] { userNameHeader, displayNameHeader, displayDepartment });
			

			#endregion

			Controls.Add(fillPanel);
			Controls.Add(northPanel);

			northPanel.ResumeLayout(false);
			fillPanel.ResumeLayout(false);
			ResumeLayout(false);
		}

		public void InitializeData()
		{
			userRoleComboBox.Items.Clear();
			userListView.Items.Clear();

			// store a copy of the users on the application client
			// so they can be reused on the find find control
			allUsers = IteratorUtil.GetAllAndRelease<IUserInfo>(UserSessionProxy.Instance.GetAllActiveUsers());
			// Inactive users are not filtered by userRoles below.
			inactiveUsers = IteratorUtil.GetAllAndRelease<IUserInfo>(UserSessionProxy.Instance.GetAllInactiveUsers());
			// filter the user list by roles specified
			List<IUserInfo> removeUsers = new List<IUserInfo>();

			// A user is kept when they have at least one listed role; removals are collected first
			// because removing from allUsers inside its own foreach would throw.
			if (userRoles.Count != 0)
			{
				foreach (IUserInfo user in allUsers)
				{
					bool userExists = false;

					foreach (string roleName in userRoles)
					{
						if (user.HasRole(roleName))
						{
							userExists = true;
							break;
						}
					}

					if (!userExists)
					{
						removeUsers.Add(user);
					}
				}

				foreach (IUserInfo removedUser in removeUsers)
				{
					allUsers.Remove(removedUser);
				}
			}


			// store a copy of the user groups
			allGroups = UserSessionProxy.Instance.GetAllUserGroups();

			// load all available roles
			List<IUserRoleInfo> roles = IteratorUtil.GetAllAndRelease<IUserRoleInfo>(UserSessionProxy.Instance.GetAllUserRoles());
			// Captured before the list is filled below; after the fill the list is no longer empty
			// whenever roles exist.
			bool isAllRoles = (userRoles.Count == 0);

			if (userRoles.Count == 0)
			{
				foreach (IUserRoleInfo role in roles)
				{
					userRoles.Add(role.Name);
				}
			}

			foreach (IUserRoleInfo role in roles)
			{
				// The cast throws InvalidCastException if a role is not a UserRoleInfo.
				UserRoleInfo userRole = (UserRoleInfo)role;
				bool userRoleExists = (userRoles.Count == 0);

				// Role names are compared case-insensitively here, so only roles named in
				// userRoles reach the combo box.
				if (userRoles.Count != 0)
				{
					foreach (string s in userRoles)
					{
						if (String.Compare(userRole.Name, s, true) == 0)
						{
							userRoleExists = true; break;
						}
					}
				}

				// add the user role
				if (userRoleExists)
				{
					userRoleComboBox.Items.Add(userRole);
				}
			}

			// With a restriction, each listed name that exactly matches a combo entry becomes the
			// selection in turn, so the last match wins. "(All)" is added only if the caller
			// listed it, and then it takes the selection. The combo is Sorted, so Items.Add
			// returns the item's sorted index.
			if (!isAllRoles)
			{
				// create default option
				foreach (string s in userRoles)
				{
					if (!string.IsNullOrEmpty(s))
					{
						foreach (object rfItem in userRoleComboBox.Items)
						{
							if (rfItem is UserRoleInfo && (rfItem as UserRoleInfo).Name == s)
							{
								userRoleComboBox.SelectedItem = rfItem;
								break;
							}
						}
					}
				}

				if (userRoles.Contains(GETALLROWS))
				{
					userRoleComboBox.SelectedIndex = userRoleComboBox.Items.Add(GETALLROWS);
				}
			}
			else
			{
				userRoleComboBox.SelectedIndex = userRoleComboBox.Items.Add(GETALLROWS);
			}

			if (ShowInactiveOption && !userRoleComboBox.Items.Contains("(Inactive)"))
			{
				userRoleComboBox.Items.Add("(Inactive)");
			}

			// add event
			userRoleComboBox.SelectedIndexChanged += OnUserRoleChanged;
			// The role handler was attached only after the default selection was set, so those
			// changes did not trigger rebuilds; this single explicit call runs before the group
			// and department combos have a selection, so only the role filter applies.
			ShowUsers();

			// Groups are merged by Name, so several groups with the same name appear as one entry;
			// "(All)" stays a string, which ShowUsers tells apart from GroupItem entries.
			if (allGroups.Count() > 0)
			{
				userGroupComboBox.SelectedIndex = userGroupComboBox.Items.Add(GETALLROWS);
				List<GroupItem> groupItems = allGroups.GroupBy(x => x.Name).Select(group => new GroupItem { Key = group.Key, Items = group.ToList() }).ToList();
				groupItems.ForEach(a => userGroupComboBox.Items.Add(a));
				userGroupComboBox.DisplayMember = "Key";
				userGroupComboBox.SelectedIndexChanged += OnUserGroupChanged;
			}

			// When no departments are returned, the department combo stays empty and gets no
			// handler.
			List<string> departments = UserSessionProxy.Instance.GetAllUserDepartments();
			if (departments != null && departments.Count > 0)
			{
				userDepartmentComboBox.SelectedIndex = userDepartmentComboBox.Items.Add(GETALLROWS);
				departments.ForEach(a => userDepartmentComboBox.Items.Add(a));
				userDepartmentComboBox.SelectedIndexChanged += OnUserDepartmentChanged;
			}
		}

		/// <summary>
		/// Picks the base list from the role combo: "(Inactive)" gives inactiveUsers, any other
		/// string entry or the text "(All)" gives allUsers, and a role entry gives users holding
		/// that role. It returns without change when no role is chosen. It then applies the group
		/// and department filters, the exclude and allow lists and the search text, rebuilds the
		/// rows, restores checks, optionally appends groups and finally reports through
		/// LoadAllSelections.
		/// </summary>
		private void ShowUsers()
		{
			List<IUserInfo> users = null;
			ListViewItem[] oldCheckedItems;
			int oldCheckedItemsCount;
			List<ListViewItem> oldCheckedItemsListView;
			ListViewItem[] checkedItems;

			if (String.Compare(userRoleComboBox.Text, "(Inactive)", true) == 0)
			{
				users = inactiveUsers;
			}
			else if (userRoleComboBox.SelectedItem is string ||
				String.Compare(userRoleComboBox.Text, GETALLROWS, true) == 0)
			{
				// return the entire user collection
				users = allUsers;
			}
			else
			{
				// restrict the users by selected role
				UserRoleInfo role = userRoleComboBox.SelectedItem as UserRoleInfo;

				if (role == null)
				{
					return;
				}

				users = new List<IUserInfo>();

				foreach (IUserInfo user in allUsers)
				{
					if (user.HasRole(role.Name))
					{
						users.Add(user);
					}
				}
			}

			if (users == null)
			{
				return;
			}

			// Keeps users whose ID appears in UserIds of any group with the chosen name.
			if (userGroupComboBox.SelectedItem is GroupItem)
			{
				// this is a group!
				if (userGroupComboBox.SelectedItem.ToString().ToString() != GETALLROWS)
				{
					List<IUserInfo> userInGroups = new List<IUserInfo>();
					foreach (IUserInfo item in users)
					{
						if ((userGroupComboBox.SelectedItem as GroupItem).Items.Any(x => x.UserIds.Contains(item.ID)))
						{
							userInGroups.Add(item);
						}
					}

					users = userInGroups;
				}
			}

			// Department match is exact and case-sensitive against DepartmentName.
			if (userDepartmentComboBox.SelectedItem is string)
			{ // this is a string
				if (userDepartmentComboBox.SelectedItem.ToString() != GETALLROWS)
				{
					List<IUserInfo> userInDepartment = new List<IUserInfo>();
					foreach (IUserInfo user in users)
					{
						if (user.DepartmentName == userDepartmentComboBox.SelectedItem.ToString())
						{
							userInDepartment.Add(user);
						}
					}

					users = userInDepartment;
				}
			}

			#region Store Check Items

			// Before clearing, the visible checks are merged into _checkedItems. Each rebuild
			// makes new ListViewItems that share the same user objects as Tag, so grouping by Tag
			// and taking the first item collapses a user's old and new items into one.
			checkedItems = new ListViewItem[userListView.CheckedItems.Count];

			oldCheckedItemsCount = userListView.CheckedItems.Count;
			userListView.CheckedItems.CopyTo(checkedItems, 0);
			_checkedItems.AddRange(checkedItems);
			_checkedItems = _checkedItems.GroupBy(x => x.Tag).Select(x => x.FirstOrDefault()).ToList();
			#endregion
			userListView.Items.Clear();
			#region Import users

			List<ListViewItem> items = new List<ListViewItem>();

			foreach (var user in users)
			{
				if (_excludedUsers.Contains(user.ID) || (_allowedUsers.Count > 0 && !_allowedUsers.Contains(user.ID)))
					continue;

				// Case-insensitive substring match on Name or FriendlyName; a user matching
				// neither is skipped.
				if (!String.IsNullOrEmpty(searchText.Text))
				{
					if (user.Name.ToLower().IndexOf(searchText.Text.ToLower()) == -1 &&
						user.FriendlyName.ToLower().IndexOf(searchText.Text.ToLower()) == -1)
					{
						continue;
					}
				}

				ListViewItem item = new ListViewItem();

				item.Text = user.Name;
				item.SubItems.Add(user.FriendlyName);
				item.SubItems.Add(user.DepartmentName);
				item.ImageIndex = CMSImageList.Instance.User;
				item.Tag = user;

				// Checks are restored by reference equality of the user object, which holds
				// because rows are built from the same cached lists.
				if (_checkedItems != null)
				{
					foreach (ListViewItem checkedItem in _checkedItems)
					{
						if (checkedItem.Tag is IUserInfo && user == (checkedItem.Tag as IUserInfo))
						{
							item.Checked = true;
						}
					}
				}

				items.Add(item);
			}

			userListView.Items.AddRange(items.ToArray());

			#endregion

			ListViewItem[] checkedItems1 = new ListViewItem[userListView.CheckedItems.Count];
			userListView.CheckedItems.CopyTo(checkedItems1, 0);

			// Group rows come after user rows and are filtered only by search text on their Name,
			// not by role, department or the ID lists.
			if (displayGroups)
			{
				foreach (IUserGroupInfo userGroup in allGroups)
				{
					if (!String.IsNullOrEmpty(searchText.Text))
					{
						if (userGroup.Name.ToLower().IndexOf(searchText.Text.ToLower()) == -1)
						{
							continue;
						}
					}

					ListViewItem item = new ListViewItem();

					item.Text = userGroup.Name;
					item.SubItems.Add(userGroup.Name);
					item.ImageIndex = CMSImageList.Instance.User;
					item.Tag = userGroup;

					userListView.Items.Add(item);

					if (_checkedItems != null)
					{
						foreach (ListViewItem checkedItem in _checkedItems)
						{
							if (checkedItem.Tag is IUserGroupInfo && userGroup == (checkedItem.Tag as IUserGroupInfo))
							{
								item.Checked = true;
							}
						}
					}
				}
			}

			LoadAllSelections();
		}

		/// <summary>
		/// Reports every checked item, visible or remembered, through UsersSelected and any checked
		/// groups through UserGroupsSelected. When nothing is checked at all it raises
		/// UsersMultipleSelected with an empty list; because of the early return, all of this needs
		/// a UsersSelected subscriber.
		/// </summary>
		public void LoadAllSelections()
		{
			_othercheckedItems.Clear();
			// Find other items out
			ListViewItem[] newCheckedItems = new ListViewItem[userListView.CheckedItems.Count];
			userListView.CheckedItems.CopyTo(newCheckedItems, 0);
			// Remembered items count as hidden when no visible checked item has the same Tag
			// object.
			_othercheckedItems = _checkedItems.Where(x => !newCheckedItems.Any(y => y.Tag == x.Tag)).ToList();
			List<IUserInfo> users = new List<IUserInfo>();
			List<IUserGroupInfo> userGroups = new List<IUserGroupInfo>();
			// if no one listens for selected users, return
			if (UsersSelected == null)
				return;
			else if (newCheckedItems.Union(_othercheckedItems).Any())
			{
				
				// Union removes duplicate ListViewItem references only; users are de-duplicated
				// again by Contains, while groups are not.
				foreach (ListViewItem item in newCheckedItems.Union(_othercheckedItems))
				{
					
					if (item.Tag is IUserInfo && !users.Contains(item.Tag as IUserInfo))
					{
						users.Add(item.Tag as IUserInfo);
					}
					else if (item.Tag is IUserGroupInfo)
					{
						userGroups.Add(item.Tag as IUserGroupInfo);
					}
					
				}
				UsersSelected.Invoke(this, new UserEventArgs(users));
				// Add user groups
				if (userGroups.Count > 0 && UserGroupsSelected != null)
				{
					UserGroupsSelected.Invoke(this, new UserGroupEventArgs(userGroups));
				}
			}
			else if (newCheckedItems.Length == 0)
			{
				if (UsersMultipleSelected != null)
					UsersMultipleSelected.Invoke(this, new UserEventArgs(new List< IUserInfo>()));
			}
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);

			searchText.Focus();

			// The department is restored only when exactly one preference entry comes back.
			Dictionary<string, object> preferences = PreferenceController.Instance.ReadPreferences(SELECTED_DEPT_PREFERENCE);

			if (preferences.Count == 1)
			{
				int selectedItem = this.userDepartmentComboBox.SelectedIndex;
				int i = 0;

				foreach (string item in userDepartmentComboBox.Items)
				{
					// Matching is case-insensitive; if nothing matches, the current index is kept.
					// A changed index raises OnUserDepartmentChanged when InitializeData has
					// already attached it.
					if (String.Compare(item, preferences[SELECTED_DEPT_PREFERENCE].ToString(), true) == 0)
					{
						selectedItem = i; break;
					}

					i++;
				}

				if (userDepartmentComboBox.Items.Count > 0)
					userDepartmentComboBox.SelectedIndex = selectedItem;
			}

			userListView.LoadPreferences(PREFERENCE_KEY);
		}

		/// <summary>
		/// Starts a copy drag carrying the selected users' list; returns when no user row is
		/// selected, since group rows don't count.
		/// </summary>
		private void OnUserItemDrag(object sender, ItemDragEventArgs e)
		{
			if (SelectedUsers.Count == 0)
				return;

			DoDragDrop(SelectedUsers, DragDropEffects.Copy);
		}

		private void OnListViewItemDrag(object sender, ItemDragEventArgs e)
		{
			// The drag data is the dragged ListViewItem itself, not its user.
			userListView.DoDragDrop(e.Item, DragDropEffects.Copy);
		}

		private void OnSelectedUsersPopup(object sender, MouseEventArgs e)
		{
			// The menu appears only on a right-button release while multi-select is on.
			if (e.Button != MouseButtons.Right || !MultiSelect)
				return;

			this.userListView.MenuCommandsDisplayed = true;
			Ui.MenuCommands.PopupMenu menu = new Ui.MenuCommands.PopupMenu();

			menu.MenuCommands.Add(new SelectAllMenuCommand(this.userListView));
			menu.MenuCommands.Add(new AddSelectedMenuCommand(this));

			menu.TrackPopup(userListView, userListView.PointToScreen(new System.Drawing.Point(e.X, e.Y)));
		}

		private class SelectAllMenuCommand : CMS.Ui.MenuCommands.CMSMenuCommand
		{
			private ListView listView = null;

			public SelectAllMenuCommand(ListView listView)
			{
				Text = "Select All";
				this.listView = listView;
			}

			protected override void OnClick(EventArgs e)
			{
				base.OnClick(e);
				// Selects every row, including group rows.
				foreach (ListViewItem item in listView.Items)
				{
					item.Selected = true;
				}
			}
		}

		private class AddSelectedMenuCommand : CMS.Ui.MenuCommands.CMSMenuCommand
		{
			private UserFindControl userFindControl = null;

			public AddSelectedMenuCommand(UserFindControl userFindControl)
			{
				Text = "Add Selected";
				this.userFindControl = userFindControl;
			}

			protected override void OnClick(EventArgs e)
			{
				base.OnClick(e);
				// A nested class can call the private OnUserSelected, which reports the
				// highlighted rows.
				userFindControl.OnUserSelected(this, new EventArgs());
			}
		}

		private void OnSearchTextChanged(object sender, EventArgs e)
		{
			ShowUsers();
		}

		private void OnUserRoleChanged(object sender, EventArgs e)
		{
			ShowUsers();
		}

		private void OnUserDepartmentChanged(object sender, EventArgs e)
		{
			ShowUsers();
		}

		private void OnUserGroupChanged(object sender, EventArgs e)
		{
			ShowUsers();
		}

		private void OnSearchKeyDown(object sender, KeyEventArgs e)
		{
			// Escape clears the search and rebuilds; Return rebuilds with the current text.
			if (e.KeyCode == Keys.Escape)
			{
				searchText.Text = String.Empty;
				ShowUsers();
			}
			else if (e.KeyCode == Keys.Return)
			{
				ShowUsers();
			}
		}
		// The Event handler
		private void UserListView_ItemChecked(object sender, ItemCheckedEventArgs e)
		{
			// Unchecks are handled only for the focused item, so programmatic unchecks of other
			// items, such as those in OnAttemptUserCheck, raise no events.
			if (!e.Item.Checked && !e.Item.Focused)
				return;
			List<IUserInfo> users = new List<IUserInfo>();
			List<IUserGroupInfo> userGroups = new List<IUserGroupInfo>();

			if (UsersMultipleSelected == null)
			{
				return;
			}

			if (userListView.CheckedItems.Count == 0)
			{
				UsersMultipleSelected.Invoke(this, new UserEventArgs(users));
				LoadAllSelections();
			}
			else
			{
				// Only the visible checked rows are reported here; LoadAllSelections then reports
				// the remembered hidden ones as well.
				foreach (ListViewItem item in userListView.CheckedItems)
				{
					if (item.Tag is IUserInfo && !users.Contains(item.Tag as IUserInfo))
					{
						users.Add(item.Tag as IUserInfo);
					}
					else if (item.Tag is IUserGroupInfo)
					{
						userGroups.Add(item.Tag as IUserGroupInfo);
					}

				}

				UsersMultipleSelected.Invoke(this, new UserEventArgs(users));

				// Add user groups
				if (userGroups.Count > 0 && UserGroupsSelected != null)
				{
					UserGroupsSelected.Invoke(this, new UserGroupEventArgs(userGroups));
				}

				LoadAllSelections();
			}
		}
		// Handler to repopulate those hidden checked ones
		private void OnAttemptUserCheck(object sender, ItemCheckEventArgs e)
		{
			// ItemCheck fires before the state changes, so the row being unchecked is still
			// counted in CheckedItems. Its remembered entry is dropped so ShowUsers won't re-check
			// it; with no match, Remove(null) simply returns false.
			if (e.NewValue == CheckState.Unchecked && e.CurrentValue == CheckState.Checked)
			{
				if(userListView.CheckedItems.Count != 0)
                {
					ListViewItem item = userListView.Items[e.Index];
					ListViewItem checkedListViewItem = _checkedItems.Where(x => x.Tag == item.Tag).FirstOrDefault();
					_checkedItems.Remove(checkedListViewItem);
				}
				
			}
			else if (!MultiSelect)
			{
				// In single-select mode, any other change unchecks and forgets every currently
				// checked row, so at most one check persists.
				foreach (ListViewItem item in userListView.CheckedItems)
				{
					ListViewItem checkedListViewItem = _checkedItems.Where(x => x.Tag == item.Tag).FirstOrDefault();
					_checkedItems.Remove(checkedListViewItem);
					item.Checked = false;
				}
			}
		}

		/// <summary>
		/// Reports highlighted rows, not checked ones; without multi-select only the first selected
		/// row counts, and an empty selection raises an empty user list.
		/// </summary>
		private void OnUserSelected(object sender, EventArgs e)
		{
			if (UsersMultipleSelected == null)
			{
				return;
			}

			List<IUserInfo> users = new List<IUserInfo>();
			List<IUserGroupInfo> userGroups = new List<IUserGroupInfo>();

			if (userListView.SelectedItems.Count == 0)
			{
				UsersMultipleSelected.Invoke(this, new UserEventArgs(users));
			}
			else
			{

				if (!userListView.MultiSelect)
				{
					if (userListView.SelectedItems[0].Tag is IUserInfo)
					{
						users.Add(userListView.SelectedItems[0].Tag as IUserInfo);
					}
					else if (userListView.SelectedItems[0].Tag is IUserGroupInfo)
					{
						userGroups.Add(userListView.SelectedItems[0].Tag as IUserGroupInfo);
					}
				}
				else
				{
					foreach (ListViewItem userListViewItem in userListView.SelectedItems)
					{
						if (userListViewItem.Tag is IUserInfo && !users.Contains(userListViewItem.Tag as IUserInfo))
						{
							users.Add(userListViewItem.Tag as IUserInfo);
						}
						else if (userListViewItem.Tag is IUserGroupInfo)
						{
							userGroups.Add(userListViewItem.Tag as IUserGroupInfo);
						}
					}
				}

				UsersMultipleSelected.Invoke(this, new UserEventArgs(users));

				// Add user groups
				if (userGroups.Count > 0 && UserGroupsSelected != null)
				{
					UserGroupsSelected.Invoke(this, new UserGroupEventArgs(userGroups));
				}
            }
		}

		protected override void Dispose(bool disposing)
		{
			try
			{
				// Preference saving is wrapped in a catch-all so a failure does not stop disposal;
				// the saved department may be "(All)", which OnLoad can match back.
				userListView.SavePreferences(PREFERENCE_KEY);

				if (userDepartmentComboBox.SelectedItem != null)
					PreferenceController.Instance.SavePreferences(new Dictionary<string, object>() { { SELECTED_DEPT_PREFERENCE, userDepartmentComboBox.SelectedItem.ToString() } });
			}
			catch { }

			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Load Default Methods for everything
		/// <summary>
		/// Designer-style setup: the list view gets checkboxes and single selection, the
		/// ItemChecked, ItemCheck and KeyDown handlers are wired, and many positions and sizes here
		/// are overridden by CustomInitializeComponent.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			CMS.Ui.Forms.CustomItemSorter customItemSorter1 = new CMS.Ui.Forms.CustomItemSorter();
			this.northPanel = new System.Windows.Forms.Panel();
			this.label2 = new System.Windows.Forms.Label();
			this.userRoleComboBox = new System.Windows.Forms.ComboBox();
			this.userGroupComboBox = new System.Windows.Forms.ComboBox();
			this.searchText = new SearchTextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.fillPanel = new System.Windows.Forms.Panel();
			this.userListView = new CMS.Ui.Forms.BaseListView();
			this.userNameHeader = new System.Windows.Forms.ColumnHeader();
			this.displayNameHeader = new System.Windows.Forms.ColumnHeader();
			this.northPanel.SuspendLayout();
			this.fillPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// northPanel
			// 
			this.northPanel.Controls.Add(label2);
			this.northPanel.Controls.Add(this.userRoleComboBox);
			this.northPanel.Controls.Add(this.searchText);
			this.northPanel.Controls.Add(this.label1);
			this.northPanel.Dock = System.Windows.Forms.DockStyle.Top;
			this.northPanel.Location = new System.Drawing.Point(0, 0);
			this.northPanel.Name = "northPanel";
			this.northPanel.Size = new System.Drawing.Size(253, 30);
			this.northPanel.TabIndex = 0;
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(3, 31);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(36, 21);
			this.label2.TabStop = false;
			this.label2.Text = "Filter:";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// userRoleComboBox
			// 
			this.userRoleComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.userRoleComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.userRoleComboBox.FormattingEnabled = true;
			this.userRoleComboBox.Location = new System.Drawing.Point(45, 31);
			this.userRoleComboBox.Name = "userRoleComboBox";
			this.userRoleComboBox.Size = new System.Drawing.Size(205, 21);
			this.userRoleComboBox.TabIndex = 1;
			this.userRoleComboBox.Sorted = true;
			// 
			// userGroupComboBox
			// 
			this.userGroupComboBox = new System.Windows.Forms.ComboBox();
			this.userGroupComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.userGroupComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.userGroupComboBox.FormattingEnabled = true;
			this.userGroupComboBox.Location = new System.Drawing.Point(75, 55);
			this.userGroupComboBox.Name = "userGroupComboBox";
			this.userGroupComboBox.Size = new System.Drawing.Size(175, 21);
			this.userGroupComboBox.Sorted = true;
			this.userGroupComboBox.TabIndex = 5;
			// 
			// searchText
			// 
			this.searchText.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
			this.searchText.Location = new System.Drawing.Point(47, 5);
			this.searchText.Name = "searchText";
			this.searchText.Size = new System.Drawing.Size(203, 20);
			this.searchText.TabIndex = 0;
			this.searchText.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnSearchKeyDown);
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(3, 5);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(44, 21);
			this.label1.Text = "Search:";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// fillPanel
			// 
			this.fillPanel.Controls.Add(this.userListView);
			this.fillPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.fillPanel.Location = new System.Drawing.Point(0, 59);
			this.fillPanel.Name = "fillPanel";
			this.fillPanel.Size = new System.Drawing.Size(253, 193);
			// 
			// userListView
			// 
			this.userListView.AllowDrop = true;
			this.userListView.MultiSelect = false;
			this.userListView.CheckBoxes = true;
			this.userListView.ItemChecked += UserListView_ItemChecked;
			this.userListView.ItemCheck += OnAttemptUserCheck;
			this.userListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
			this.userNameHeader,
			this.displayNameHeader});
			customItemSorter1.Column = 0;
			customItemSorter1.Order = System.Windows.Forms.SortOrder.None;
			this.userListView.CustomListItemComparer = customItemSorter1;
			this.userListView.Dock = System.Windows.Forms.DockStyle.Fill;
			this.userListView.FullRowSelect = true;
			this.userListView.GridLines = true;
			this.userListView.HideSelection = false;
			this.userListView.Location = new System.Drawing.Point(0, 0);
			this.userListView.MenuCommandsDisplayed = false;
			this.userListView.Name = "userListView";
			this.userListView.PaintSortedColumnBackground = false;
			this.userListView.Preferences = null;
			this.userListView.Size = new System.Drawing.Size(253, 193);
			this.userListView.Sorting = System.Windows.Forms.SortOrder.Descending;
			this.userListView.SortingEnabled = true;
			this.userListView.SortOrder = System.Windows.Forms.SortOrder.None;
			this.userListView.TabIndex = 3;
			this.userListView.UseColumnMenuCommands = false;
			this.userListView.UseCompatibleStateImageBehavior = false;
			this.userListView.View = System.Windows.Forms.View.Details;
			// 
			// userNameHeader
			// 
			this.userNameHeader.Text = "User";
			this.userNameHeader.Width = 113;
			// 
			// displayNameHeader
			// 
			this.displayNameHeader.Text = "Name";
			this.displayNameHeader.Width = 135;
			// 
			// UserFindControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.fillPanel);
			this.Controls.Add(this.northPanel);
			this.Name = "UserFindControl";
			this.Size = new System.Drawing.Size(253, 252);
			this.northPanel.ResumeLayout(false);
			this.northPanel.PerformLayout();
			this.fillPanel.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.Panel northPanel;
		private System.Windows.Forms.ComboBox userRoleComboBox;
		private SearchTextBox searchText;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Panel fillPanel;
		/// <summary>
		/// Public, so owners can reach the list view directly.
		/// </summary>
		public BaseListView userListView;
		private System.Windows.Forms.ColumnHeader userNameHeader;
		private System.Windows.Forms.ColumnHeader displayNameHeader;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label4;
		#endregion
	}
}

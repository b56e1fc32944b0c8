/*
 * Provides a user picker control that pairs an autocomplete text box with a "..." button that
 * opens a find dialog, plus the event argument types it raises. InitAutoComplete builds the
 * name-to-ID lookup from the filtered Items list and, when groups are shown, from all user groups,
 * then hands both dictionaries to the text box. Setters for MultiSelect, AllowedUsers and
 * ExcludedUsers rebuild that lookup, and so do the role-taking InitializeData overloads. The
 * selection setters, the find dialog and SetAutoCompleteUser raise UserChanged, and the dialog
 * also raises GroupChanged.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using CMS.Ui.User;
using CMS.Ui.Util;
using CMS.Business.User;
using CMS.Business.Util;
using System.Linq;
using System.Drawing;

namespace CMS.Ui.Forms
{
    /// <summary>
    /// Combobox of users formed like the QC designation controls
    /// </summary>
    public class UserComboBox : UserControl
    {
        /// <summary>
        /// Event raised when the returned user has changed
        /// </summary>
        [field: NonSerialized]
        public event UserChangedHandler UserChanged;

        /// <summary>
        /// Event raised when the returned user has changed (only raised by the FindUser dialog?)
        /// </summary>
        [field: NonSerialized]
        public event GroupChangedHandler GroupChanged;

        public bool DisplayGroups { 
            get { return displayGroups; } 
            // Chained assignment keeps the field and the text box flag equal, but the autocomplete
            // lookup is not rebuilt here, so group names appear only after the next
            // InitAutoComplete call.
            set { displayGroups = autoCompleteTextBox.DisplayGroups = value; } 
        }
        public bool AllowBlankSelection { get { return allowBlankSelection; } set { allowBlankSelection = value; } }
        public bool TopMost { get { return topMost; } set { topMost = value; } }
        public bool AllowEmpty { set { } }
        public List<IUserInfo> SelectedUsers { 
            get { return autoCompleteTextBox.SelectedUsers; }
            set 
            { 
                // A null list is ignored entirely, so the stored users, the text box and listeners
                // all keep their previous state and no event fires.
                if (value == null) return;
                this.users = value;
                this.autoCompleteTextBox.SetUsers(this.users, false);
                if (UserChanged != null)
                {
                    UserChanged(this, new UserEventArgs(value)); 
                }
            } 
        }
        public List<IUserGroupInfo> SelectedGroups 
        { 
            get { return autoCompleteTextBox.SelectedGroups; }
            set { autoCompleteTextBox.SelectedGroups = value; }
        }

        #region Transfer Helpers
        
        /// <summary>
        /// Added to ease transfer to new UI Components
        /// </summary>
        public IUserInfo SelectedUser
        {
            // Returns the first selected user, or null when the text box holds no selection.
            get { return autoCompleteTextBox.SelectedUsers.Count == 0 ? null : autoCompleteTextBox.SelectedUsers[0]; }
            set
            {
                // A null value clears the selection by passing an empty list. The event still
                // wraps null through the single-user constructor, so its Users holds one null
                // entry and its User is null.
                this.users = new List<IUserInfo>();
                if (value != null)
                    this.users.Add(value);

                this.autoCompleteTextBox.SetUsers(this.users, false);

                if (UserChanged != null)
                    UserChanged(this, new UserEventArgs(value));
            }
        }

        /// <summary>
        /// Hides Control.Text and only reads the inner text box, so assigning Text through this
        /// type is not possible.
        /// </summary>
        public new string Text
        {
            // return the text of the underlying textbox, so the transfer doesn't get hung up on conversions
            get { return this.autoCompleteTextBox.Text; }
        }

        public List<IUserInfo> Items
        { 
            get 
            { 
                // Starts from the session's active users and removes entries in place; the list
                // that is returned is the same list instance.
                List<IUserInfo> allUsers = UserSessionProxy.Instance.ActiveUsers;
                List<IUserInfo> removeUsers = new List<IUserInfo>();

                if (allowedUsers.Count > 0 || ExcludedUsers.Count > 0 || (userRoles != null && userRoles.Count > 0))
                {
                    foreach (IUserInfo user in allUsers)
                    {
                        // The checks run in order per user. Not in a non-empty allowed list
                        // removes the user, and so does being on a non-empty excluded list.
                        // Otherwise, when roles are set, the user is removed unless they hold at
                        // least one non-blank role. For example, with roles {"QA", ""} a user
                        // holding only "Ops" is removed, while a user holding "QA" is kept. An
                        // allowed user still goes through the role check.
                        if (allowedUsers.Count > 0 && !allowedUsers.Contains(user.ID))
                            removeUsers.Add(user);
                        else if (ExcludedUsers.Count > 0 && ExcludedUsers.Contains(user.ID))
                            removeUsers.Add(user);
                        else if (userRoles != null && userRoles.Count > 0)
                        {
                            bool isValidUser = true;

                            foreach (string role in userRoles)
                            {
                                if (string.IsNullOrWhiteSpace(role))
                                    continue;

                                if (user.HasRole(role))
                                {
                                    isValidUser = false;
                                    break;
                                }
                            }

                            if (isValidUser)
                                removeUsers.Add(user);
                        }
                    }
                }

                // Removal is done after the scan because removing from allUsers inside the foreach
                // above would invalidate its enumerator.
                foreach (IUserInfo user in removeUsers)
                {
                    allUsers.Remove(user);
                }

                return allUsers;
            }
        }
        
        #endregion

        public bool MultiSelect 
        { 
            get { 
               return multiSelect; 
    
   
            }
 
            set { 
                multiSelect = value; 
                // Rebuilds so the text box receives the new MultiSelect flag together with fresh
                // lookups.
                InitAutoComplete();
            } 
        }

        /// <summary>
        /// Starts empty, so the build done in the constructor applies no role filter; OnLoad or
        /// InitializeData fills it later.
        /// </summary>
        List<string> userRoles = new List<string>();

        /// <summary>
        /// Wraps underlying text box
        /// </summary>
        AutoCompleteUserTextBox autoCompleteTextBox = null;

        List<IUserInfo> users = null;
        List<IUserGroupInfo> groups = new List<IUserGroupInfo>();
        bool topMost = false;
        bool multiSelect = false;

        /// <summary>
        /// Empty read-only lists mean "no restriction" in Items; only a non-empty list filters.
        /// </summary>
        System.Collections.ObjectModel.ReadOnlyCollection<int> allowedUsers = new List<int>().AsReadOnly();
        System.Collections.ObjectModel.ReadOnlyCollection<int> excludedUsers = new List<int>().AsReadOnly();
        bool allowBlankSelection = false;
        bool displayGroups = false;

        public System.Collections.ObjectModel.ReadOnlyCollection<int> ExcludedUsers
        {
            get { return excludedUsers; }
            set
            {
                excludedUsers = value;
                InitAutoComplete();
            }
        }

        public System.Collections.ObjectModel.ReadOnlyCollection<int> AllowedUsers
        {
            get { return allowedUsers; }
            set
            {
                allowedUsers = value;
                InitAutoComplete();
            }
        }


        public bool ReadOnly
        {
            // The read-only state is inferred from the button's visibility rather than stored
            // separately.
            get { return !button.Visible; }
            set
            {
                button.Visible = !value;
                autoCompleteTextBox.ReadOnly = value;
                // Raises SizeChanged so the private handler re-lays out: the text box widens over
                // the hidden button, or shrinks back when editing is re-enabled.
                OnSizeChanged(EventArgs.Empty);
            }
        }

        public UserComboBox(bool allowSelectGroup = false)
        {
            // The flag is captured by the button's click handler, so it fixes whether the find
            // dialog can select groups for this control's lifetime.
            InitializeComponent(allowSelectGroup);
            InitAutoComplete();
        }

        protected override void OnLoad(EventArgs e)
        {
            // Roles are defaulted only if none were supplied before loading. The autocomplete
            // lookup is not rebuilt here, so the defaults reach Items on the next rebuild and
            // reach the find dialog through its UserRoles property.
            if (userRoles.Count == 0)
            {
                //Defaulting all user roles into filter
                List<IUserRoleInfo> userRoleInfos = IteratorUtil.GetAllAndRelease<IUserRoleInfo>(UserSessionProxy.Instance.GetAllUserRoles());

                //add user roles
                foreach (IUserRoleInfo roleInfo in userRoleInfos)
                {
                    userRoles.Add(roleInfo.Name);
                }

                if (!userRoles.Contains("(All)"))
                    userRoles.Add("(All)");

                if (ShowInactiveOption && !userRoles.Contains("(Inactive)"))
                    userRoles.Add("(Inactive)");
            }
        }

        /// <summary>
        /// Gotta do all this to resize
        /// </summary>
        private void OnSizeChanged(object sender, EventArgs e)
        {
            // With the default width 222 and button width 30, buttonLoc is 192: the text box
            // becomes 192 wide and the button sits at x=192.
            int buttonLoc = Width - button.Width;

            // When the control is 60 pixels wide or less, buttonLoc is at most the button width,
            // and layout is left unchanged.
            if (buttonLoc <= button.Width)
                return;

            this.autoCompleteTextBox.Width = autoCompleteTextBox.ReadOnly ? this.Width : buttonLoc;
            this.button.Location = autoCompleteTextBox.ReadOnly ? button.Location : new Point(buttonLoc, button.Location.Y);
        }

        /// <summary>
        /// Selects this user control, and then automatically selects the child AutoCompleteTextBox
        /// </summary>
        public void SelectTextBox()
        {
            this.Select();
            this.autoCompleteTextBox.Select();
        }

        public void InitializeData(bool defaultToLoggedOn)
        {
            // With false this does nothing; with true it goes through SelectedUser, which updates
            // the text box and raises UserChanged.
            if (defaultToLoggedOn)
            {
                //initdata
                SelectedUser = Authentication.Instance.LoggedOnUser;
            }
        }

        public void InitializeData(List<string> userRoles)
        {
            // Replaces the list reference, so the caller's list is shared. A null list disables
            // role filtering in Items.
            this.userRoles = userRoles;

            InitAutoComplete();
        }

        public void InitializeData(string userRole)
        {
            // Semicolon-separated roles are appended without duplicates. Empty pieces such as
            // those from "A;;B" are added but skipped by the blank check in Items.
            string[] roles = userRole.Split(';');

            foreach (string role in roles)
            {
                if (!userRoles.Contains(role))
                {
                    userRoles.Add(role);
                }
            }

            InitAutoComplete();
        }

        /// <summary>
        /// This is doubtless what kicks this thing off.  We get a userid, but we need a nullInfoobject
        /// </summary>
        internal void SetAutoCompleteUser(int userId)
        {
            // The empty-user ID maps straight to UserInfo.EmptyUser without a lookup. This method
            // only raises UserChanged; it does not change the text box selection or the users
            // field.
            var user = userId != UserInfo.EmptyUser.ID ? UserSessionProxy.Instance.GetUserByID(userId): UserInfo.EmptyUser;

            //fire the thing
            if (UserChanged != null)
            {
                UserChanged(this, new UserEventArgs(user));
            }


        }

        /// <summary>
        /// Initalizing the autocomplete dictionary.  Remember that as it was, OnLoad got hit IMMEDIATELY at design time
        /// </summary>
        private void InitAutoComplete()
        {
            // Both dictionaries compare keys by ordinal, ignoring case. "jsmith" and "JSmith" are
            // one key, so a later assignment overwrites an earlier ID.
            SortedDictionary<string, int> autoComplete = new SortedDictionary<string, int>(StringComparer.OrdinalIgnoreCase);
            SortedDictionary<string, int> userIdAutoCompleted = new SortedDictionary<string, int>(StringComparer.OrdinalIgnoreCase);

            var userRoleCollisionDictionary = new Dictionary<string, List<IUserInfo>>(StringComparer.OrdinalIgnoreCase);
            // Users are bucketed by friendly name, case-insensitively, so that names shared by
            // several users can be told apart below.
            foreach(var user in Items)
            {
                if(!userRoleCollisionDictionary.ContainsKey(user.FriendlyName))
                {
                    userRoleCollisionDictionary[user.FriendlyName] = new List<IUserInfo>();
                }
                userRoleCollisionDictionary[user.FriendlyName].Add(user);
            }

            Dictionary<string, List<IUserGroupInfo>> groupCollisionDictionary = new Dictionary<string, List<IUserGroupInfo>>(StringComparer.OrdinalIgnoreCase);
            if (this.displayGroups)
            {
                foreach (var group in UserSessionProxy.Instance.GetAllUserGroups())
                {
                    if (!groupCollisionDictionary.ContainsKey(group.Name))
                    {
                        groupCollisionDictionary[group.Name] = new List<IUserGroupInfo>();
                    }
                    groupCollisionDictionary[group.Name].Add(group);
                }
            }

            //now we add to the autoComplete and UserId dictionaries
            foreach(var roleName in userRoleCollisionDictionary.Keys)
            {
                //if there is exactly one user with a role name, then can auto-complete and ID with the friendly name
                //if there are more than one, we need to use the scoped friendly name
                foreach(var user in userRoleCollisionDictionary[roleName])
                {
                    // A name held by one user is used as is. If two users are both named "Lee",
                    // each is keyed by its scoped name instead, which may be blank.
                    var friendlyName = userRoleCollisionDictionary[roleName].Count == 1 ? roleName : UserNameBuilder.BuildScopedFriendlyName(user);

                    //containers such as (Active) will return a null name
                    //scoped names will also often be blank
                    //in either of those cases we do not have to add to the dictionaries
                    if (string.IsNullOrWhiteSpace(friendlyName)) continue;

                    autoComplete[friendlyName] = user.ID;
                    userIdAutoCompleted[friendlyName] = user.ID;
                }
            }

            // Groups are added after users, so a group whose name equals a user key overwrites
            // that user's ID. Same-named groups share one key, and the last one enumerated wins.
            foreach (var groupName in groupCollisionDictionary.Keys)
            {
                foreach (var group in groupCollisionDictionary[groupName])
                {
                    autoComplete[group.Name] = group.ID;
                    userIdAutoCompleted[group.Name] = group.ID;
                }
            }


            // MultiSelect is set before the item lists are assigned, so the text box has the
            // current mode when it receives them.
            autoCompleteTextBox.MultiSelect = this.MultiSelect;
            autoCompleteTextBox.AutoCompleteItems = autoComplete;
            autoCompleteTextBox.UserNameDictionary = userIdAutoCompleted;
        
        }

        #region UI Code

        private void OnSearchClicked(object sender, EventArgs e, bool allowSelectGroup = false)
        {
            // The dialog copies this control's filters, roles and modes. InitializeData is called
            // before Users is assigned, so the current selection is applied to a dialog that is
            // already set up.
            UserFindForm ufForm = new UserFindForm(allowSelectGroup);
            ufForm.DisplayGroups = this.DisplayGroups;
            ufForm.ExcludedUsers = ExcludedUsers;
            ufForm.AllowedUsers = AllowedUsers;
            ufForm.AllowBlankSelection = AllowBlankSelection;
            ufForm.TopMost = TopMost;
            ufForm.StartPosition = FormStartPosition.CenterParent;
            ufForm.UserRoles = userRoles;
            ufForm.MultiSelect = MultiSelect;
            ufForm.InitializeData();
            ufForm.Users = autoCompleteTextBox.SelectedUsers;
            // Saved so that a cancelled group search can put back the text box's groups, which are
            // overwritten just below.
            var previousGroups = autoCompleteTextBox.SelectedGroups;

            //Get the list of Groups
            if (allowSelectGroup)
            {
                var allGroups = BusinessAdapter.Instance.User.GetAllUserGroups();
                // Every group is offered to the dialog, deduplicated by name, with the first group
                // kept for each name. The list passes to the dialog through the text box's
                // SelectedGroups.
                autoCompleteTextBox.SelectedGroups = allGroups.GroupBy(g => g.Name).Select(g => g.First()).ToList();
            }

            ufForm.Groups = autoCompleteTextBox.SelectedGroups;
            ufForm.ShowInactiveOption = this.ShowInactiveOption;
            ufForm.ActiveControl = ufForm.UserSelectionControl.UserFindControl.SearchTextBox;
           

            if (ufForm.ShowDialog() == DialogResult.Cancel)
            {
                if (allowSelectGroup)
                    autoCompleteTextBox.SelectedGroups = previousGroups;
            }
            else
            {
                // On any result other than Cancel, the dialog's users and groups become the
                // selection. Both events fire even if nothing changed.
                users = ufForm.Users;
                groups = ufForm.Groups;

                autoCompleteTextBox.SetUsers(users, allowSelectGroup);
                autoCompleteTextBox.SetGroups(groups);

                if (UserChanged != null)
                {
                    UserChanged(this, new UserEventArgs(users));
                }

                if (GroupChanged != null)
                {
                    GroupChanged(this, new UserGroupEventArgs(groups));
                }

                ufForm.Dispose();
            }
        }

        #endregion

        #region RefactoredControl

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private System.ComponentModel.IContainer components = null;

        private Button button;

        public bool ShowInactiveOption = false;

        private void InitializeComponent(bool allowSelectGroup = false)
        {
            this.button = new Button();
            this.SuspendLayout();
           
            this.button.Location = new System.Drawing.Point(192, 0);
            this.button.Name = "button";
            this.button.Size = new System.Drawing.Size(30, 19);
            this.button.TabIndex = 1;
            this.button.Text = "...";
            this.button.UseVisualStyleBackColor = true;
            this.button.TabStop = false;
            this.button.Click += (sender, e) => this.OnSearchClicked(sender, e, allowSelectGroup);

            this.autoCompleteTextBox = new AutoCompleteUserTextBox(this);
            this.autoCompleteTextBox.Size = new System.Drawing.Size(190, 20);
            this.autoCompleteTextBox.Location = new System.Drawing.Point(0, 0);
            this.autoCompleteTextBox.Width = Width - button.Width;
            this.autoCompleteTextBox.BringToFront();
            this.autoCompleteTextBox.Visible = true;
            this.autoCompleteTextBox.TabStop = true;
            this.autoCompleteTextBox.TabIndex = 0;
           
            this.BackColor = new Label().BackColor;

            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "UserComboBox";
            this.SizeChanged += new System.EventHandler(OnSizeChanged);
            this.Size = new System.Drawing.Size(222, 20);
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.autoCompleteTextBox);
            this.Controls.Add(this.button);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }

    public class UserEventArgs : System.EventArgs
    {
        public List<IUserInfo> Users
        {
            get { return users; }
        }

        public IUserInfo User
        { 
            // Returns the first user, or null when the list is null or empty.
            get { return users == null || users.Count == 0 ? null : users[0]; } 
        }

        List<IUserInfo> users = null;

        public UserEventArgs(List<IUserInfo> users) 
        {
            // Stores the caller's list reference without copying it.
            this.users = users;
        }

        /// <summary>
        /// Wraps one user in a one-element list. A null argument gives a list holding null, not an
        /// empty list.
        /// </summary>
        public UserEventArgs(IUserInfo userInfo) : this(new List<IUserInfo>() { userInfo })
        {
        }
    }

    public class UserGroupEventArgs : System.EventArgs
    {
        public List<IUserGroupInfo> Groups
        {
            get { return this.groups; }
        }

        public IUserGroupInfo UserGroup
        {
            // Returns the first group, or null when the list is null or empty.
            get { return this.groups == null || groups.Count == 0 ? null : this.groups[0]; }
        }

        List<IUserGroupInfo> groups = null;

        public UserGroupEventArgs(List<IUserGroupInfo> groups)
        {
            this.groups = groups;
        }

        /// <summary>
        /// Wraps one group in a one-element list, mirroring UserEventArgs.
        /// </summary>
        public UserGroupEventArgs(IUserGroupInfo userGroup)
            : this(new List<IUserGroupInfo>() { userGroup })
        {
        }
    }
}

/*
 * UserListView gives UserSelectionControl a surface shaped like a list view's. Many of its
 * properties return fixed values and discard writes, while CheckedUser, CheckedUsers, Items and
 * CheckBoxes map onto the base control's Users, selectedUserListView and ReadOnly. Two menu
 * commands check or uncheck every row in a UserListView's Items when clicked.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Security.Permissions;

using CMS.Business.Domain;
using CMS.Business.Exceptions;
using CMS.Business.User;
using CMS.Business.Util;
using CMS.Ui.MenuCommands;
using CMS.Ui.Preference;


namespace CMS.Ui.Forms
{
    public class UserListView : UserSelectionControl
    {
        public bool CheckBookLookEnabled = false;
        public Color CheckBookOddRowBackColor = Color.Empty;
        public Color CheckBookOddRowForeColor = Color.Empty;
        public Color HeaderColor = Color.Empty;
        public ImageList HeaderImageList = null;

        /// <summary>
        /// Always passes false to the base constructor, the same argument UserFindForm fills from
        /// its allowSelectGroup parameter.
        /// </summary>
        public UserListView()
            : base(false)
        {

        }

        /// <summary>
        /// The getter always returns null and the setter discards the value; the properties through
        /// GridLines follow the same pattern with fixed results.
        /// </summary>
        public IListViewItemSorter CustomListItemComparer
        {
            get
            {
                return null;
            }

            set
            {
            }
        }
        public bool FullRowSelect
        {
            get
            {
                return false;
            }

            set
            {
            }
        }
        public SortOrder Sorting
        {
            get
            {
                return SortOrder.Ascending;
            }

            set
            {
            }
        }
        public bool SortingEnabled
        {
            get
            {
                return false;
            }

            set
            {
            }
        }
        public bool HideSelection
        {
            get
            {
                return false;
            }

            set
            {
            }
        }
        public bool PaintSortedColumnBackground
        {
            get
            {
                return false;
            }

            set
            {
            }
        }
        public SortOrder SortOrder
        {
            get
            {
                return SortOrder.Ascending;
            }

            set
            {
            }
        }
        public bool UseCompatibleStateImageBehaviour
        {
            get
            {
                return false;
            }

            set
            {
            }
        }
        public bool HoverSelection
        {
            get
            {
                return false;
            }

            set
            {
            }
        }
        public bool GridLines
        {
            get
            {
                return false;
            }
            set
            {
            }
        }
        /// <summary>
        /// Write-only and discarded, as are View and UseCompatibleStateImageBehavior below; the
        /// latter sits beside the differently spelled UseCompatibleStateImageBehaviour above.
        /// </summary>
        public Color CheckBookEvenRowBackColor
        {
            set
            {
            }
        }
        public Color CheckBookEvenRowForeColor
        {
            set
            {
            }
        }
        public View View
        {
            set
            {
            }
        }
        public bool UseCompatibleStateImageBehavior
        {
            set
            {
            }
        }
        /// <summary>
        /// The getter returns the first entry of Users, or null when the list is null or empty;
        /// with several users, only index 0 is returned.
        /// </summary>
        public IUserInfo CheckedUser
        {
            get
            {
                List<IUserInfo>  users = this.Users;
                if (users == null || users.Count == 0)
                {
                    return null;
                }
                return users[0];
            }

            set
            {
                // A null value leaves Users unchanged.
                if (value == null)
                {
                    // if they set a null checked user, what does that mean?
                    // is that a valid way to clear out the selection?
                }
                else
                {
                    // we are ignorign all the rest of the checked users
                    List<IUserInfo> users = new List<IUserInfo>();
                    // The whole selection is replaced by this one-element list.
                    users.Add(value);
                    this.Users = users;
                }
            }
        }
        /// <summary>
        /// Exposes the items of the base control's selectedUserListView, not the userListView that
        /// UserFindForm walks; both menu commands below act on this collection.
        /// </summary>
        public System.Windows.Forms.ListView.ListViewItemCollection Items
        {
            get
            {
                return this.selectedUserListView.Items;
            }
        }
        public ArrayList CheckedUsers
        {
            get
            {
                // Copies Users into a new ArrayList; the ArrayList constructor throws
                // ArgumentNullException if Users is null.
                return new ArrayList(this.Users);
            }

            set
            {              
                // Every element must be castable to IUserInfo, or ToArray(typeof(IUserInfo))
                // throws InvalidCastException.
                this.Users = new List<IUserInfo>((IUserInfo[])value.ToArray(typeof(IUserInfo)));
            }
        }
        public bool CheckBoxes
        {
            get
            {
                // Reports check boxes as on exactly when the base control is not ReadOnly; setting
                // it writes the negation back to ReadOnly.
                return !this.ReadOnly;
            }
            set
            {
                this.ReadOnly = !value;
            }
        }

    }

    /// <summary>
    /// Holds the UserListView given at construction; a click runs the base handling and then checks
    /// every item in that view's Items.
    /// </summary>
    public class SelectAllMenuCommand: CMSMenuCommand
    {
        private static string TITLE = "Select All";
        private UserListView _listView = null;

        public SelectAllMenuCommand(UserListView listView): base()
        {
            this.Text = TITLE;
            _listView = listView;
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);

            foreach (ListViewItem item in _listView.Items)
            {
                item.Checked = true;
            }
        }
    }

    /// <summary>
    /// Mirror of SelectAllMenuCommand: after the base click handling it unchecks every item in the
    /// held view's Items.
    /// </summary>
    public class DeSelectAllMenuCommand : CMSMenuCommand
    {
        private static string TITLE = "Deselect All";
        private UserListView _listView = null;

        public DeSelectAllMenuCommand(UserListView listView)
            : base()
        {
            this.Text = TITLE;
            _listView = listView;
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);

            foreach (ListViewItem item in _listView.Items)
            {
                item.Checked = false;
            }
        }
    }
}

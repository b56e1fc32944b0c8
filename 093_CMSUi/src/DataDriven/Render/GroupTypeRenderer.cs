/*
 * Combo-box renderer for picking a user group. Initialise fills the combo with the session's
 * groups and hooks EditValueChanged. That handler copies the edit value into groupInfo, runs
 * validation and raises ValueChanged. SetValue takes either a group object, selected by ID, or a
 * group name, looked up case-insensitively and then passed back through SetValue as a group
 * object. During SetValue the notifyingChanges flag is set to the caller's choice and restored
 * afterwards. This lets code select a group without raising ValueChanged.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

using CMS.Business;
using CMS.Business.DataDriven;
using CMS.Business.Util;
using CMS.Business.User;
using CMS.Ui.DataDriven.Forms;
using CMS.Business.Case;
using CMS.Business.DataDriven.Case;

namespace CMS.Ui.DataDriven.Render
{
    public class GroupTypeRenderer : ComboTypeRenderer
    {
        /// <summary>
        /// The group that Value returns. It stays null until the combo changes or SetValue receives
        /// a group object.
        /// </summary>
        private IUserGroupInfo groupInfo = null;

		private System.ComponentModel.IContainer components = null;

        public GroupTypeRenderer()
        {
        }

        public override bool Initialise(System.Collections.Hashtable configAttributes)
        {
            if (!base.Initialise(configAttributes))
            {
                return false;
            }

            // Groups are loaded only when the list is empty, so items already present are not
            // joined by a second copy.
            if (this.comboBox.Properties.Items.Count == 0)
            {
                // get the current list of groups
                var list = UserMgmtSingleton.Session.GetAllUserGroups().ToArray();
                this.comboBox.Properties.Items.AddRange(list);
            }

            this.comboBox.EditValueChanged += new System.EventHandler(this.ComboBox_EditValueChanged);

            return true;
        }

        private void ComboBox_EditValueChanged(object sender, System.EventArgs e)
        {
            // A null e gives a fresh UserGroupInfo. Otherwise the edit value is cast, so a null
            // edit value gives null, and any other non-group object throws InvalidCastException.
            this.groupInfo = e != null ? (IUserGroupInfo)this.comboBox.EditValue : new UserGroupInfo();

            this.RunValidation();

            // Notifies only when notifications are on, the renderer is editable and someone has
            // subscribed.
            if (this.notifyingChanges && !this.DisplayOnly && null != this.ValueChanged)
            {
                this.ValueChanged(this, new EventArgs());
            }
        }

        public override event EventHandler ValueChanged;

        public override void SetValue(Object value, bool notifyChanges)
        {
            // A null value leaves the current selection and groupInfo unchanged.
            if (value == null)
            {
                return;
            }
            // The caller's setting is saved here and restored in finally, so an exception during
            // selection cannot leave notifications switched.
            bool curNotification = this.notifyingChanges;
            this.notifyingChanges = notifyChanges;

            try
            {
                // A string is treated as a group name, not an ID.
                if (value is String)
                {
                    SetDefaultGroup(value as String);
                }
                else if (value is IUserGroupInfo)
                {
                    this.groupInfo = value as IUserGroupInfo;
                    // Select the item in the comboBox from the data that 
                    // has the groupInfo.ID
                    if (this.groupInfo.ID == InfoBase.INVALID_ID)
                    {
                        // An invalid ID selects the first combo item.
                        this.comboBox.SelectedIndex = 0;
                    }
                    else
                    {
                        bool found = false;
                        // Matching is by ID, so a group object from elsewhere still selects the
                        // combo's own instance of that group.
                        foreach (IUserGroupInfo gi in this.comboBox.Properties.Items)
                        {
                            if (gi.ID == this.groupInfo.ID)
                            {
                                this.comboBox.SelectedItem = gi;
                                found = true;
                                break;
                            }
                        }
                        if (!found)
                        {
                            // keep the old selected group in the combo, just in case
                            this.comboBox.SelectedItem = this.groupInfo;
                            found = true;
                        }
                    }
                }
                else
                {
                    // Any other type goes to an empty name. SetDefaultGroup finds nothing for it,
                    // so the selection stays as it was.
                    SetDefaultGroup("");
                }
            }
            finally
            {
                this.notifyingChanges = curNotification;
            }
        }

        /// <summary>
        /// Looks up a group by name and selects it through SetValue. An empty name selects nothing.
        /// Any exception, including from the session lookup, is logged and not rethrown.
        /// </summary>
        private void SetDefaultGroup(string defaultGroup)
        {
            try
            {
                IUserGroupInfo selectedItem = null;
                if (string.IsNullOrEmpty(defaultGroup))
                {
                    selectedItem = null;
                }
                else
                {
                    // Get the current list of groups.
                    var groupList = UserMgmtSingleton.Session.GetAllUserGroups().ToList();
                    // Find the group whose name matches defaultGroup, ignoring case.
                    foreach (var group in groupList)
                    {
                        // The comparison ignores case, so "admins" matches "Admins". With
                        // duplicate names the first group in the session list wins.
                        if (string.Compare(group.Name, defaultGroup, true) == 0)
                        {
                            selectedItem = group;
                            break;
                        }
                    }
                }

                if (selectedItem != null)
                {
                    // Goes through SetValue, so the selection keeps the caller's notification setting.
                    this.SetValue(selectedItem, this.notifyingChanges);
                }
            }
            catch (Exception err)
            {
                CMSLogger.Logger.Error(err);
            }
        }

        public override object Value
        {
            get
            {
                return this.groupInfo;
            }
            set
            {
                // Assigning Value always selects with notification on.
                this.SetValue(value, true);
            }
        }

		protected override void Dispose( bool disposing )
		{
			if( disposing && (this.components != null) )
			{
				this.components.Dispose();
			}
			base.Dispose( disposing );
		}
    }
}

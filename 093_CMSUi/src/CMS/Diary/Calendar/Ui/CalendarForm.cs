/*
 * A dialog that shows one diary calendar's name, owner, public flag and per-user share
 * permissions, and lets the user edit them. The constructor stores the calendar, builds the
 * designer controls, adds the runtime controls and then fills them from the calendar. Controls are
 * enabled from the logged-on user's rights, except for a new calendar (ID -1), where all are
 * enabled. Users added through the picker go into the permissions list and are excluded from the
 * picker. Reading the Calendar property writes the edited values back into the same calendar
 * object.
 */
#region Using Directives
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CMS.Business.DataDriven;
using CMS.Business.Domain;
using CMS.Business.Security;
using CMS.Diary.Calendar.Shared;
using CMS.Ui.Controls.Dialog;
using CMS.Ui.Forms;
using CMS.Ui.Util;
#endregion

namespace CMS.Diary.Calendar.Ui
{
    /// <summary>
    /// Allows the user to view and edit the details, shares and permissions
    /// of a <see cref="IDiaryCalendar"/>.
    /// </summary>
    public class CalendarForm : CMSTitleForm
    {
        #region Fields

        private Label _lblName;
        private TextBox _txtName;
        private Label _lblOwner;
        private TextBox _txtOwner;
        private CheckBox _chkPublic;
        private GroupBox _gbShare;

        private Panel _pnlUsercombo;
        private Button _btnAdd;
        private ComboBox _cboPermissions;
        private Panel _pnlPermissionsList;

        private IDiaryCalendar _calendar = null;
        private UserComboBox _userCombo = null;
        private CalendarPermissionsControl _permissionsControl = null;

        private System.ComponentModel.IContainer components = null;

        #endregion

        #region Constructors

        public CalendarForm(IDiaryCalendar calendar)
        {
            _calendar = calendar;

            InitializeComponent();

            // Must run before the fields are filled, because it creates _permissionsControl, which
            // the Permissions assignment below uses.
            CustomInitializeComponent();

            //Populate the information
            _txtName.Text = _calendar.Name;

            // An OwnerId of -1 shows the logged-on user as owner; an ID that resolves to no user
            // leaves the owner box empty.
            if (_calendar.OwnerId == -1)
            {
                _txtOwner.Text = Authentication.Instance.LoggedOnUser.FriendlyName;
            }
            else
            {
                var ownerResult = BusinessAdapter.Instance.User.GetUserByID(_calendar.OwnerId);

                _txtOwner.Text = ownerResult != null ? ownerResult.FriendlyName : string.Empty;
            }

            _chkPublic.Checked = _calendar.IsPublic;
            _permissionsControl.Permissions = _calendar.Permissions;

            //Set enabled
            var permission = calendar.GetPermissions(Authentication.Instance.LoggedOnUser.ID);

            // On an existing calendar, the Edit right unlocks the public flag, while the Share
            // right unlocks both the share group and the name box.
            _chkPublic.Enabled = _calendar.ID == -1 || permission.Edit;
            _gbShare.Enabled = _calendar.ID == -1 || permission.Share;
            _txtName.ReadOnly = _calendar.ID != -1 && !permission.Share;

            _txtName.Focus();
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Sets new or edit titles and limits the name length to the SQL size of the model's name
        /// attribute, defaulting to 100. Excludes the owner, or the logged-on user for an ownerless
        /// calendar, from the picker. Offers View, Edit and Share with View preselected. Wires the
        /// buttons and leaves Add disabled until a user is chosen.
        /// </summary>
        private void CustomInitializeComponent()
        {
            //Title
            if (_calendar.ID == -1)
            {
                this.Text = string.Format("{0} - Create Calendar", DomainManager.Instance.Domain);
                TitleControl.Title = TitleControl.Description = "Create Calendar";
            }
            else
            {
                this.Text = string.Format("{0} - Edit Calendar - {1}", DomainManager.Instance.Domain, _calendar.Name);
                TitleControl.Title = TitleControl.Description = string.Format("Edit Calendar {0}", _calendar.Name);
            }

            //determine the maximum size of the textbox
            int maxSize = 100;

            IDataDrivenModel diaryCalendarModel = DDMdlCache.Instance.GetModel("oe.diarycalendar");

            if (diaryCalendarModel != null)
            {
                IDataDrivenAttributeModel diaryCalendarNameAttribute = EntityUtil.GetAttribute(KnownEntityAttributeRoles.NAME, diaryCalendarModel, false);

                if (diaryCalendarNameAttribute != null)
                {
                    string maxSizeText = diaryCalendarNameAttribute.SqlSize;
                    if (!string.IsNullOrEmpty(maxSizeText))
                    {
                        int.TryParse(maxSizeText, out maxSize);
                    }
                }
            }

            _txtName.MaxLength = maxSize;

            AutoScroll = true;
            ContentPanel.AutoScroll = true;

            _txtOwner.ReadOnly = true;
            _txtOwner.BackColor = Color.White;

            //User Combo Box
            _userCombo = new UserComboBox(false);

            _userCombo.ExcludedUsers = _calendar.OwnerId != -1 ? new List<int>() { _calendar.OwnerId }.AsReadOnly() : new List<int>() { Authentication.Instance.LoggedOnUser.ID }.AsReadOnly();
            _userCombo.Dock = DockStyle.Fill;
            _userCombo.MultiSelect = true;
            _userCombo.UserChanged += new UserChangedHandler(OnUserChanged);

            _pnlUsercombo.Controls.Add(_userCombo);

            //Combo Items
            _cboPermissions.Items.Add(new PermissionsComboItem(PermissionsType.View));
            _cboPermissions.Items.Add(new PermissionsComboItem(PermissionsType.Edit));
            _cboPermissions.Items.Add(new PermissionsComboItem(PermissionsType.Share));

            _cboPermissions.DropDownStyle = ComboBoxStyle.DropDownList;
            _cboPermissions.SelectedIndex = 0;

            //permissions list
            _permissionsControl = new CalendarPermissionsControl(_calendar.ToUserCalendar(Authentication.Instance.LoggedOnUser.ID), BusinessAdapter.Instance.User);
            _permissionsControl.Dock = DockStyle.Fill;
            _pnlPermissionsList.AutoScroll = true;
            _pnlPermissionsList.Controls.Add(_permissionsControl);

            //Buttons
            Button closeButton = buttonControl.GetButton3();
            closeButton.Visible = true;
            closeButton.Text = "Close";
            closeButton.Click += new System.EventHandler(OnCloseClick);

            Button saveButton = buttonControl.GetButton2();
            saveButton.Visible = true;
            saveButton.Text = "Save";
            saveButton.Click += new System.EventHandler(OnCloseClick);
            saveButton.Click += new System.EventHandler(OnSaveClick);

            _btnAdd.Click += new EventHandler(OnAddUserClick);
            _btnAdd.Enabled = false;
        }

        private void OnUserChanged(object sender, UserEventArgs e)
        {
            // This is the only place Add is enabled; clearing the picker does not disable it
            // again.
            if (e.User != null)
            {
                _btnAdd.Enabled = true;
            }
        }

        private void OnAddUserClick(object sender, EventArgs e)
        {
            if (_userCombo.SelectedUsers == null || _userCombo.SelectedUsers.Count == 0)
            {
                return; //shouldn't really happen, but we don't want to throw an unexpected error
            }

            //Get the required info off the controls
            PermissionsComboItem permissions = _cboPermissions.SelectedItem as PermissionsComboItem;
            // A working copy, extended with each added user, so the picker stops offering users
            // who are already shared; IDs already present are skipped.
            List<int> excludedUsers = new List<int>(_userCombo.ExcludedUsers);
            List<IDiaryCalendarPermissions> addPermissions = new List<IDiaryCalendarPermissions>();

            foreach (CMS.Business.User.IUserInfo user in _userCombo.SelectedUsers)
            {
                // Every selected user gets the same flags from the chosen level and the calendar's
                // default colour.
                IDiaryCalendarPermissions userPermission = new DiaryCalendarPermission(user.ID, permissions.View, permissions.Edit, permissions.Share, _calendar.DefaultColor);

                addPermissions.Add(userPermission);

                if (!excludedUsers.Contains(user.ID))
                {
                    excludedUsers.Add(user.ID);
                }
            }

            //Add to the permissions control
            _permissionsControl.AddPermissions(addPermissions);

            //Update and clear
            _userCombo.ExcludedUsers = excludedUsers.AsReadOnly();
            // Clearing the selection and disabling Add means the next add needs a fresh pick.
            _userCombo.SelectedUser = null;
            _btnAdd.Enabled = false;
        }

        private void OnCloseClick(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private void OnSaveClick(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Each read copies the name, public flag and permissions from the controls into _calendar
        /// and returns the instance passed to the constructor.
        /// </summary>
        public IDiaryCalendar Calendar
        {
            get
            {
                //Update properties
                _calendar.Name = _txtName.Text;
                _calendar.IsPublic = _chkPublic.Checked;
                _calendar.Permissions = _permissionsControl.Permissions;

                return _calendar;
            }
        }

        #endregion

        #region Clean Up

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CalendarForm));
            this._lblName = new System.Windows.Forms.Label();
            this._txtName = new System.Windows.Forms.TextBox();
            this._lblOwner = new System.Windows.Forms.Label();
            this._txtOwner = new System.Windows.Forms.TextBox();
            this._chkPublic = new System.Windows.Forms.CheckBox();
            this._gbShare = new System.Windows.Forms.GroupBox();
            this._btnAdd = new System.Windows.Forms.Button();
            this._cboPermissions = new System.Windows.Forms.ComboBox();
            this._pnlPermissionsList = new System.Windows.Forms.Panel();
            this._pnlUsercombo = new System.Windows.Forms.Panel();
            this.dialogPanel.SuspendLayout();
            this._gbShare.SuspendLayout();
            this.SuspendLayout();
            // 
            // titlePanel
            // 
            this.titlePanel.Size = new System.Drawing.Size(456, 72);
            // 
            // buttonControl
            // 
            this.buttonControl.Location = new System.Drawing.Point(0, 314);
            this.buttonControl.Size = new System.Drawing.Size(456, 55);
            // 
            // dialogPanel
            // 
            this.dialogPanel.Controls.Add(this._txtOwner);
            this.dialogPanel.Controls.Add(this._txtName);
            this.dialogPanel.Controls.Add(this._lblName);
            this.dialogPanel.Controls.Add(this._gbShare);
            this.dialogPanel.Controls.Add(this._lblOwner);
            this.dialogPanel.Controls.Add(this._chkPublic);
            this.dialogPanel.Size = new System.Drawing.Size(456, 242);
            // 
            // _lblName
            // 
            this._lblName.AutoSize = true;
            this._lblName.Location = new System.Drawing.Point(12, 8);
            this._lblName.Name = "_lblName";
            this._lblName.Size = new System.Drawing.Size(35, 13);
            this._lblName.TabIndex = 0;
            this._lblName.Text = "Name";
            // 
            // _txtName
            // 
            this._txtName.Location = new System.Drawing.Point(66, 5);
            this._txtName.Name = "_txtName";
            this._txtName.Size = new System.Drawing.Size(378, 20);
            this._txtName.TabIndex = 1;
            // 
            // _lblOwner
            // 
            this._lblOwner.AutoSize = true;
            this._lblOwner.Location = new System.Drawing.Point(12, 39);
            this._lblOwner.Name = "_lblOwner";
            this._lblOwner.Size = new System.Drawing.Size(38, 13);
            this._lblOwner.TabIndex = 2;
            this._lblOwner.Text = "Owner";
            // 
            // _txtOwner
            // 
            this._txtOwner.Location = new System.Drawing.Point(66, 36);
            this._txtOwner.Name = "_txtOwner";
            this._txtOwner.Size = new System.Drawing.Size(377, 20);
            this._txtOwner.TabIndex = 3;
            // 
            // _chkPublic
            // 
            this._chkPublic.AutoSize = true;
            this._chkPublic.Location = new System.Drawing.Point(15, 62);
            this._chkPublic.Name = "_chkPublic";
            this._chkPublic.Size = new System.Drawing.Size(148, 17);
            this._chkPublic.TabIndex = 4;
            this._chkPublic.Text = "Make this Calendar public";
            this._chkPublic.UseVisualStyleBackColor = true;
            // 
            // _gbShare
            // 
            this._gbShare.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._gbShare.Controls.Add(this._btnAdd);
            this._gbShare.Controls.Add(this._cboPermissions);
            this._gbShare.Controls.Add(this._pnlPermissionsList);
            this._gbShare.Controls.Add(this._pnlUsercombo);
            this._gbShare.Location = new System.Drawing.Point(15, 85);
            this._gbShare.Name = "_gbShare";
            this._gbShare.Size = new System.Drawing.Size(428, 154);
            this._gbShare.TabIndex = 5;
            this._gbShare.TabStop = false;
            this._gbShare.Text = "Share";
            // 
            // _btnAdd
            // 
            this._btnAdd.Location = new System.Drawing.Point(347, 17);
            this._btnAdd.Name = "_btnAdd";
            this._btnAdd.Size = new System.Drawing.Size(75, 23);
            this._btnAdd.TabIndex = 2;
            this._btnAdd.Text = "Add";
            this._btnAdd.UseVisualStyleBackColor = true;
            // 
            // _cboPermissions
            // 
            this._cboPermissions.FormattingEnabled = true;
            this._cboPermissions.Location = new System.Drawing.Point(174, 19);
            this._cboPermissions.Name = "_cboPermissions";
            this._cboPermissions.Size = new System.Drawing.Size(167, 21);
            this._cboPermissions.TabIndex = 3;
            // 
            // _pnlPermissionsList
            // 
            this._pnlPermissionsList.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._pnlPermissionsList.Location = new System.Drawing.Point(6, 48);
            this._pnlPermissionsList.Name = "_pnlPermissionsList";
            this._pnlPermissionsList.Size = new System.Drawing.Size(414, 100);
            this._pnlPermissionsList.TabIndex = 1;
            // 
            // _pnlUsercombo
            // 
            this._pnlUsercombo.Location = new System.Drawing.Point(6, 19);
            this._pnlUsercombo.Name = "_pnlUsercombo";
            this._pnlUsercombo.Size = new System.Drawing.Size(162, 23);
            this._pnlUsercombo.TabIndex = 0;
            // 
            // CalendarForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(456, 369);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "CalendarForm";
            this.Text = "CalendarForm";
            this.dialogPanel.ResumeLayout(false);
            this.dialogPanel.PerformLayout();
            this._gbShare.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

    }
}

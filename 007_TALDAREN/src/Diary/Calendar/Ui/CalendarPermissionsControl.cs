/*
 * Shows one row per user's permission on a diary calendar. Each row has a read-only name box, a
 * View/Edit/Share combo and a Remove button. Permissions are kept in a dictionary keyed by user
 * ID, so a later permission for the same user replaces the earlier one. Adding permissions,
 * assigning Permissions or removing a row rebuilds every row through DrawControls, sorted by user
 * name. Changing a combo writes the new flags directly into the stored permission object and does
 * not redraw.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CMS.Diary.Calendar.Shared;
using CMS.Business.User;

namespace CMS.Diary.Calendar.Ui
{
    public partial class CalendarPermissionsControl : UserControl
    {
        /// <summary>
        /// Orders permissions by the user's Name, looked up through UserMgmtSingleton.Session. A
        /// user that cannot be found counts as an empty string, so that row sorts ahead of named
        /// users.
        /// </summary>
        public class CalendarPermissionComparer : IComparer<IDiaryCalendarPermissions>
        {
            /// <summary>
            /// Names are cached per comparer instance. DrawControls creates a fresh comparer on
            /// each redraw, so each user is looked up at most once per redraw.
            /// </summary>
            private Dictionary<int, string> lookup = new Dictionary<int, string>();
            public Int32 Compare(IDiaryCalendarPermissions x, IDiaryCalendarPermissions y)
            {
                if (!lookup.ContainsKey(x.UserId))
                {
                    IUserInfo xUser = UserMgmtSingleton.Session.GetUserByID(x.UserId);
                    lookup[x.UserId] = xUser == null ? string.Empty : xUser.Name;
                }
                if (!lookup.ContainsKey(y.UserId))
                {
                    IUserInfo yUser = UserMgmtSingleton.Session.GetUserByID(y.UserId);
                    lookup[y.UserId] = yUser == null ? string.Empty : yUser.Name;
                }
                return lookup[x.UserId].CompareTo(lookup[y.UserId]);
            }
        }
        Label _lblName;
        Label _lblPermissions;
        Label _lblRemove;
        private IUserMgmtSession _userMgmtSession = null;
        private IDiaryUserCalendar _calendar = null;
        /// <summary>
        /// Holds at most one permission per user ID. Every row drawn comes from this dictionary.
        /// </summary>
        private IDictionary<int, IDiaryCalendarPermissions> permissions = new Dictionary<int, IDiaryCalendarPermissions>();

        /// <summary>
        /// The calendar and session are stored before any row is created, because row creation
        /// reads both. No rows exist until permissions are supplied.
        /// </summary>
        public CalendarPermissionsControl(IDiaryUserCalendar calendar, IUserMgmtSession userMgmtSession)
        {
            _calendar = calendar;
            _userMgmtSession = userMgmtSession;
            InitializeComponent();
            CustomInitializeComponent();
        }

        private void CustomInitializeComponent()
        {
            AutoScroll = true;
        }

        /// <summary>
        /// Entries merge into the existing set, and a repeated user ID keeps the last entry given.
        /// The redraw happens once, after all entries are stored.
        /// </summary>
        public void AddPermissions(List<IDiaryCalendarPermissions> permissions)
        {
            foreach (IDiaryCalendarPermissions permission in permissions)
            {
                this.permissions[permission.UserId] = permission;
            }
            DrawControls();
        }

        public void AddPermission(IDiaryCalendarPermissions permission)
        {
            AddPermissions(new List<IDiaryCalendarPermissions> { permission });
        }

        private TextBox CreateNameControl(IDiaryCalendarPermissions permission)
        {
            TextBox txtName = new TextBox();
            txtName.Tag = permission;
            txtName.ReadOnly = true;
            txtName.Size = new Size(txtName.Width, 23);
            // The displayed text is FriendlyName from the injected session, while sorting uses
            // Name from UserMgmtSingleton. Row order therefore follows Name.
            IUserInfo user = _userMgmtSession.GetUserByID(permission.UserId);
            txtName.Text = user == null ? string.Empty : user.FriendlyName;
            return txtName;
        }
        private ComboBox CreatePermissionsCombo(IDiaryUserCalendar calendar, IDiaryCalendarPermissions permission)
        {
            ComboBox combo = new ComboBox();
            combo.Size = new Size(combo.Width, 23);
            combo.DropDownStyle = ComboBoxStyle.DropDownList;
            combo.Items.Add(new PermissionsComboItem(PermissionsType.View));
            combo.Items.Add(new PermissionsComboItem(PermissionsType.Edit));
            combo.Items.Add(new PermissionsComboItem(PermissionsType.Share));
            combo.Tag = permission;
            // The selected index follows the combo's item order: View, Edit and Share all set
            // gives 2 (Share). View and Edit gives 1 (Edit). Any other combination, including Edit
            // without View, gives 0 (View).
            if (permission.View && permission.Edit && permission.Share)
            {
                combo.SelectedIndex = 2;
            }
            else if (permission.View && permission.Edit)
            {
                combo.SelectedIndex = 1;
            }
            else
            {
                combo.SelectedIndex = 0;
            }
            // When the calendar ID is -1, every row can be changed. Otherwise a row is enabled
            // only if the calendar allows sharing and the row is not the owner's.
            if (calendar.ID == -1)
            {
                combo.Enabled = true;
            }
            else
            {
                combo.Enabled = calendar.Share && permission.UserId != calendar.OwnerId;
            }
            // Subscribing after SelectedIndex is set keeps the initial selection from triggering
            // OnPermissionChanged.
            combo.SelectedIndexChanged += new EventHandler(OnPermissionChanged);
            return combo;
        }

        private void OnPermissionChanged(object sender, EventArgs e)
        {
            ComboBox cb = sender as ComboBox;
            if (cb == null)
            {
                return;
            }
            PermissionsComboItem selected = cb.SelectedItem as PermissionsComboItem;
            IDiaryCalendarPermissions permission = cb.Tag as IDiaryCalendarPermissions;
            // Copies the chosen level's cumulative flags onto the stored permission for the same
            // user. For example, choosing Edit sets View and Edit to true and Share to false.
            foreach (IDiaryCalendarPermissions p in permissions.Values)
            {
                if (p.UserId == permission.UserId)
                {
                    p.View = selected.View;
                    p.Share = selected.Share;
                    p.Edit = selected.Edit;
                    break;
                }
            }
        }

        private Button CreateRemoveButton(IDiaryUserCalendar calendar, IDiaryCalendarPermissions permission)
        {
            Button button = new Button();
            button.Size = new Size(button.Width, 23);
            button.Text = "Remove";
            button.Click += new EventHandler(OnRemoveClick);
            button.Tag = permission;
            if (calendar.ID == -1)
            {
                button.Enabled = true;
            }
            else
            {
                // Uses the same enable rule as the permissions combo, so an owner's row can never
                // be removed from a saved calendar.
                button.Enabled = calendar.Share && permission.UserId != calendar.OwnerId;
            }
            return button;
        }

        /// <summary>
        /// The getter returns a new list that holds the same permission objects, so changes to
        /// those objects reach this control. The setter discards the current set before storing the
        /// new one and redrawing.
        /// </summary>
        public List<IDiaryCalendarPermissions> Permissions
        {
            get
            {
                return new List<IDiaryCalendarPermissions>(permissions.Values);
            }
            set
            {
                permissions = new Dictionary<int, IDiaryCalendarPermissions>();
                foreach (IDiaryCalendarPermissions permission in value)
                {
                    permissions[permission.UserId] = permission;
                }
                DrawControls();
            }
        }

        private void OnRemoveClick(object sender, EventArgs e)
        {
            Button button = sender as Button;
            if (button == null)
            {
                return;
            }
            IDiaryCalendarPermissions permission = button.Tag as IDiaryCalendarPermissions;
            if (permission == null)
            {
                return;
            }
            // Rows are identified by user ID, so removing a row drops that user's single entry.
            permissions.Remove(permission.UserId);
            DrawControls();
        }

        private void DrawControls()
        {
            SuspendLayout();
            try
            {
                // Clearing also removes the header labels, which is why they are added back
                // immediately.
                Controls.Clear();
                Controls.Add(_lblRemove);
                Controls.Add(_lblPermissions);
                Controls.Add(_lblName);

                // Rows start just below the header. For example, with the header at Y 0 and 13
                // high, the first row sits at 13 and the second at 38, since each panel is 25
                // high.
                Int32 yLoc = _lblPermissions.Location.Y + _lblPermissions.Height;

                List<IDiaryCalendarPermissions> perms = new List<IDiaryCalendarPermissions>(permissions.Values);
                perms.Sort(new CalendarPermissionComparer());

                foreach (IDiaryCalendarPermissions permission in perms)
                {
                    Panel p = new Panel();
                    p.Location = new Point(0, yLoc);
                    p.Size = new Size(Width, 25);
                    p.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
                    Controls.Add(p);

                    TextBox txtName = CreateNameControl(permission);
                    // Each child is placed at the X of its header label, so the columns line up
                    // with the headers.
                    txtName.Location = new Point(_lblName.Location.X, 0);

                    ComboBox combo = CreatePermissionsCombo(_calendar, permission);
                    combo.Location = new Point(_lblPermissions.Location.X, 0);

                    Button remove = CreateRemoveButton(_calendar, permission);
                    remove.Location = new Point(_lblRemove.Location.X, 0);

                    p.Controls.Add(txtName);
                    p.Controls.Add(combo);
                    p.Controls.Add(remove);

                    yLoc += p.Height;
                }
            }
            finally
            {
                // In finally, so layout resumes even if a user lookup throws part way through.
                ResumeLayout();
            }
        }
    }
}

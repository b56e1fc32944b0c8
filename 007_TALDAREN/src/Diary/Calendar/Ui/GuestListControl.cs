/*
 * Lists an appointment's guests as ticked check boxes, and unticking a box removes that guest and
 * redraws the list. A removed guest whose appointment ID is not -1 is remembered. If that user is
 * added again, the original appointment and guest link IDs are restored instead of creating a
 * fresh entry. AddGuests also adds the selected calendar's default user to a new appointment when
 * that user is missing.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using CMS.Diary.Calendar.Shared;
using CMS.Business.User;
using CMS.Ui.User;

namespace CMS.Diary.Calendar.Ui
{
    public partial class GuestListControl : UserControl
    {
        /// <summary>
        /// A copy of the constructor's list. Guests returns this live list, so it reflects every
        /// add and untick.
        /// </summary>
        List<AppointmentGuest> _guests = null;
        List<AppointmentGuest> _removedGuests = new List<AppointmentGuest>();
        public List<AppointmentGuest> Guests
        {
            get
            {
                return _guests;
            }
        }
        /// <summary>
        /// Returns the first remembered entry for the user, or null when there is none.
        /// </summary>
        private AppointmentGuest GetFromRemovedGuests(Int32 userId)
        {
            foreach (AppointmentGuest removed in _removedGuests)
            {
                if (removed.UserId == userId)
                {
                    return removed;
                }
            }
            return null;
        }
        /// <summary>
        /// Each user given is appended, whether or not already listed, and the whole list is then
        /// redrawn.
        /// </summary>
        public void AddGuests(List<IUserInfo> users, IDiaryAppointment appointment, Int32 defaultUserForSelectedCalendar)
        {
            foreach (IUserInfo user in users)
            {
                AppointmentGuest maybe = GetFromRemovedGuests(user.ID);
                if (maybe != null)
                {
                    // The restored guest copies the remembered IDs. The remembered entry stays in
                    // the removed list.
                    _guests.Add(new AppointmentGuest(maybe.AppointmentId, maybe.UserId, maybe.GuestLinkId)); 
                }
                else
                {
                    // A guest that was never removed gets -1 as its guest link ID.
                    _guests.Add(new AppointmentGuest(appointment.ID, user.ID, -1));
                }
            }
            // Applies only when the appointment ID is -1 and a default user is supplied (not -1).
            if (appointment.ID == -1 && defaultUserForSelectedCalendar != -1)
            {
                Boolean currentUserCalendarOnGuestList = false;
                foreach (AppointmentGuest guest in _guests)
                {
                    if (guest.UserId == defaultUserForSelectedCalendar)
                    {
                        currentUserCalendarOnGuestList = true;
                        break;
                    }
                }
                if (! currentUserCalendarOnGuestList)
                {
                    _guests.Add(new AppointmentGuest(appointment.ID, defaultUserForSelectedCalendar, -1));
                }
            }
            Controls.Clear();
            DrawControls();
        }

        public GuestListControl(List<AppointmentGuest> guests)
        {
            // Copying means unticking guests never changes the caller's list.
            _guests = new List<AppointmentGuest>(guests);
            InitializeComponent();
            AutoScroll = true;
            DrawControls();
        }

        /// <summary>
        /// Stacks one check box per guest vertically, each placed directly below the previous one's
        /// bottom edge.
        /// </summary>
        private void DrawControls()
        {
            try
            {
                SuspendLayout();
                Controls.Clear();
                Int32 xLoc = 0;
                Int32 yLoc = 0;
                ToolTip tt = new ToolTip();
                foreach (AppointmentGuest guest in _guests)
                {
                    CheckBox cb = new CheckBox();
                    tt.SetToolTip(cb, "Untick to remove guest");
                    cb.Checked = true;
                    cb.Width = Width;
                    cb.CheckedChanged += new EventHandler(OnCheckBoxCheckChanged);
                    // If the user id cannot be resolved, the user id itself is shown instead.
                    IUserInfo user = UserSessionProxy.Instance.GetUserByID(guest.UserId);
                    cb.Text = user != null ? user.FriendlyName : guest.UserId.ToString();
                    cb.Tag = guest;
                    cb.Location = new System.Drawing.Point(xLoc, yLoc);
                    yLoc = cb.Location.Y + cb.Height;
                    Controls.Add(cb);
                }
            }
            finally
            {
                ResumeLayout();
            }
        }

        private void OnCheckBoxCheckChanged(object sender, EventArgs e)
        {
            CheckBox cb = sender as CheckBox;
            if(cb == null)
            {
                return;
            }
            if (cb.Checked == false)
            {
                // Scans from the end and removes only the last entry for that user, then stops.
                for (Int32 i = _guests.Count - 1; i >= 0; i--)
                {
                    AppointmentGuest guest = _guests[i];
                    if(guest.UserId == (cb.Tag as AppointmentGuest).UserId)
                    {
                        _guests.Remove(guest);
                        // Guests whose appointment ID is -1 are not remembered, so re-adding them
                        // creates a fresh entry.
                        if(guest.AppointmentId != -1)
                        {
                            _removedGuests.Add(new AppointmentGuest(guest.AppointmentId, guest.UserId, guest.GuestLinkId));    
                        }
                        break;
                    }
                }
                // Only unticking redraws. The box that was unticked disappears because its guest
                // is no longer in the list.
                DrawControls();
            }
        }
    }
}

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using CMS.Business.Util;
using CMS.Business.Notification;
using CMS.Ui.Notification;
using CMS.Ui.Util;
using CMS.Diary.Calendar.Shared;
using CMS.Diary.Calendar.Ui;
using CMS.Business.User;
using CMS.Ui.Preference;

namespace CMS.Ui.SummaryPage
{
    /// <summary>
    /// Summary of Appointments.
    /// </summary>
    public class CalendarSummaryPageControl : System.Windows.Forms.UserControl, ISummaryPageComponent, IPreference
    {
        /// <summary>
        /// Id of the user's default diary, set on each RetrieveAppointments call. The controller
        /// drops notifications for appointments in any other calendar.
        /// </summary>
        public int CalendarId { get; private set; }

        /// <summary>
        /// The component comes from observations priority unless the summary page sets Priority.
        /// </summary>
        SummaryPageComponentPriority _priority = SummaryPageComponentPriority.MEDIUM;
        bool _isInitialised = false;
        Dictionary<string, object> _preferences = null;
        /// <summary>
        /// Cap on the appointments held in _aptDict. It stays 0 until LoadComponent reads the
        /// preference, which defaults to DefaultAppointments.
        /// </summary>
        int _maxDisplayAppointments = 0;
        /// <summary>
        /// Vertical gap in pixels above each day label, also added to later labels for each
        /// appointment line.
        /// </summary>
        int _dayLabelPadding = 10;

        #region ThreadSafeMethods

        private delegate void ThreadSafeAppointmentMethod(IDiaryAppointment appointmentInfo);

        private delegate void ThreadSafeRemoveAppointmentMethod(int appointmentId);

        #endregion ThreadSafeMethods
        
        /// <summary>
        /// Tag stored on each day label. DayOfWeek is used to match appointments to a label, and
        /// Ticks (the local midnight of that date) is used to order labels when shifting them down.
        /// </summary>
        class DayOfWeekTagObj
        {
            public DayOfWeekTagObj(DayOfWeek day, long ticks)
            {
                DayOfWeek = day;
                Ticks = ticks;
            }
            public DayOfWeek DayOfWeek = DayOfWeek.Monday;
            public long Ticks = 0L;
        }

        /// <summary>
        /// Default summary list control item.
        /// </summary>
        public CalendarSummaryPageControl()
        {
            InitializeComponent();
            _appointmentUiController = new AppointmentUiController();
            this.AutoScroll = true;
        }

        #region ISummaryPageComponent Members

        /// <summary>
        /// Upper limit offered for the appointments preference; it is not applied in this class.
        /// </summary>
        internal static int MaximumAppointments
        {
            get { return 30; }
        }

        internal static int DefaultAppointments
        {
            get { return 15; }
        }

        [field: NonSerialized]
        public event CMS.Ui.SummaryPage.ComponentLoading ComponentLoading;

        [field: NonSerialized]
        public event CMS.Ui.SummaryPage.ComponentLoaded Loaded;

        public void OnNameHeaderClick(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            CMS.Ui.Diary.Beta.DiaryForm dialog = CMS.Ui.Diary.Beta.DiaryForm.Instance;
            dialog.MdiParent = CMS.Ui.Desktop.DesktopMdiParent.Instance.MdiParent;
            dialog.WindowState = FormWindowState.Maximized;
            dialog.DefaultInfo = null;
            dialog.Show();
            dialog.BringToFront();
            dialog.SetActiveForm(CMS.Ui.Diary.Beta.DiaryForm.DiaryButtonTypes.DDAPPOINTMENT);
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// The name of the summary list item control.
        /// </summary>
        public string ComponentName
        {
            get { return "Appointments"; }
        }

        /// <summary>
        /// Fetches the next five days from the user's default calendar. Recurring masters are
        /// swapped for their occurrences and the result is sorted by start date.
        /// </summary>
        List<IDiaryAppointment> RetrieveAppointments()
        {
            // Both the fetch interval and the occurrence interval end at now plus five days. An
            // appointment starting later that day is therefore not included.
            IDiaryCalendarMgmtSession diarySession = SessionResolver.Resolve<IDiaryCalendarMgmtSession>("DiaryCalendarMgmtSession");
            // Just get the user's default diary
            int calendarId = diarySession.GetDefaultCalendarIdForUser(Authentication.Instance.LoggedOnUser.ID);            
                             
            CalendarId = 	calendarId;

            List<int> calendarIds = new List<int>();
            calendarIds.Add(calendarId);            

            // Just load the next 5 days
            List<IDiaryAppointment> aptList = diarySession.GetAppointments(DateTimeUtil.StartOfUtcDay(DateTime.Now), DateTime.Now.AddDays(5), calendarIds);
           
            List<IDiaryAppointment> recurringAppts = new List<IDiaryAppointment>();

            // The occurrence window starts at local start of day, while the fetch above starts at
            // UTC start of day. The two windows can differ by the UTC offset.
            DevExpress.XtraScheduler.TimeInterval interval = new DevExpress.XtraScheduler.TimeInterval(DateTimeUtil.StartOfDay(DateTime.Now), DateTime.Now.AddDays(5));
            foreach (IDiaryAppointment appt in aptList)
            {
                if (appt.RecurrencePattern != null)
                {
                    List<IDiaryAppointment> occurences = _appointmentUiController.GetOccurrences(appt, interval);
                    foreach (IDiaryAppointment occur in occurences)
                    {
                        recurringAppts.Add(occur);
                    }
                }
            }

            // Walks backwards so RemoveAt does not shift entries that have not been checked yet.
            // Masters are removed only after their occurrences have been collected above.
            for (int i = aptList.Count; i > 0; i--)
            {
                if (aptList[i - 1].RecurrencePattern != null)
                {
                    aptList.RemoveAt(i - 1);
                }
            }

            aptList.AddRange(recurringAppts);

            // sort appointments by the start date
            aptList.Sort(new DiaryAppointmentComparer());

            return aptList;
        }

        /// <summary>
        /// Load the component, wait until loading has completed before setting the "Loaded" property to
        /// true.
        /// </summary>
        public void LoadComponent(object threadState)
        {
            try
            {
                // This same method runs again for every diary notification on the user's calendar,
                // so a change rebuilds the whole list.
                ComponentLoading(this);

                // Set the summary screen page controller appointment Control
                CalendarSummaryPageController.Instance.AppointmentControl = this;

                // Load the preferences.
                Dictionary<string, object> _preferences = CMS.Ui.Preference.PreferenceController.Instance.ReadPreferences(OESummaryPageAppointmentsOptions.P_MAX_APPOINTMENTS);
                // Falls back to DefaultAppointments (15) when the preference is absent.
                _maxDisplayAppointments = PreferenceController.GetIntegerValue(_preferences, OESummaryPageAppointmentsOptions.P_MAX_APPOINTMENTS, DefaultAppointments);

                // Retrieved appointments are added here up to _maxDisplayAppointments.
                // The add path and UpdateComponent keep the cap afterwards.
                List<IDiaryAppointment> aptList = RetrieveAppointments();

                // Re-initialize
                _aptDict = new List<IDiaryAppointment>();
                for (int i = 0; i < aptList.Count && i < _maxDisplayAppointments; i++)
                {
                    IDiaryAppointment apptInfo = aptList[i];
                    _aptDict.Add(apptInfo);
                }

                // Draw the appointments
                RedrawAppointments();

                Loaded(this);
                IsInitialized = true;
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error("Failed to load Appointment Summary Page Control", e);
            }
        }

        /// <summary>
        /// Unload the component, wait until the component has unloaded before returning
        /// true.
        /// </summary>
        public bool CloseComponent()
        {
            return true;
        }

        /// <summary>
        /// Update the component data.
        /// </summary>
        /// <param name="threadData"></param>
        public void UpdateComponent(object threadData)
        {
            try
            {
                // Check that this is still active
                Dictionary<string, object> preferences = PreferenceController.Instance.ReadPreferences(OESummaryPageOptionsDialog.DISPLAY_PREFERENCE_KEY);
                // The per-component key is the display key followed by this type's full name; an
                // absent value counts as shown.
                bool isActive = PreferenceController.GetBooleanValue(preferences, (OESummaryPageOptionsDialog.DISPLAY_PREFERENCE_KEY + this.GetType().FullName), true);
                if (!isActive)
                {
                    return;
                }
                else
                {
                    // Check number of appointments that should be displayed
                    Dictionary<string, object> prefData = PreferenceController.Instance.ReadPreferences(OESummaryPageAppointmentsOptions.P_MAX_APPOINTMENTS);
                    // If the preference is absent, the current cap is kept rather than reset to
                    // the default.
                    _maxDisplayAppointments = PreferenceController.GetIntegerValue(prefData, OESummaryPageAppointmentsOptions.P_MAX_APPOINTMENTS, _maxDisplayAppointments);

                    // Check if the number of appointments being displayed is less then those available            
                    if (_aptDict.Count < _maxDisplayAppointments)
                    {
                        DisplayMoreAppointments();
                    }
                    // Check if the number of appointments being displayed is greater then those set in preferences
                    else if (_aptDict.Count > _maxDisplayAppointments)
                    {
                        _aptDict.Clear();
                        DisplayMoreAppointments();
                    }
                }
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
            }
        }

        /// <summary>
        /// Determines if the component is initialised.
        /// </summary>
        public bool IsInitialized
        {
            get { return _isInitialised; }
            set { _isInitialised = value; }
        }

        /// <summary>
        /// The priority of the component on the summary list.
        /// </summary>
        public SummaryPageComponentPriority Priority
        {
            get { return _priority; }
            set { _priority = value; }
        }

        /// <summary>
        /// The container for the summary control.
        /// </summary>
        public Control ComponentContainer
        {
            get { return this; }
        }

        #endregion ISummaryPageComponent Members

        /// <summary>
        /// Updates the appointment dictionary with a new appointmentInfo object.
        /// </summary>
        /// <param name="appointmentInfo"></param>
        public void UpdateAppointment(IDiaryAppointment appointmentInfo)
        {
            // Notifications can arrive off the UI thread. Invoke marshals the call so the child
            // controls are only touched on the thread that owns them.
            if (this.InvokeRequired)
            {
                this.Invoke(new ThreadSafeAppointmentMethod(ThreadSafeUpdateAppointment), new object[] { appointmentInfo });
            }
            else
            {
                ThreadSafeUpdateAppointment(appointmentInfo);
            }
        }

        /// <summary>
        /// Adds an appointment to the appointment dictionary if it is scheduled to start
        /// in the next 5 days.
        /// </summary>
        /// <param name="appointmentInfo"></param>
        public void AddAppointment(IDiaryAppointment appointmentInfo)
        {
            try
            {
                if (this.InvokeRequired)
                {
                    this.Invoke(new ThreadSafeAppointmentMethod(ThreadSafeAddAppointment), new object[] { appointmentInfo });
                }
                else
                {
                    ThreadSafeAddAppointment(appointmentInfo);
                }
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
            }
        }

        /// <summary>
        /// Removes an appointment from the dictionary and the summary page.
        /// </summary>
        /// <param name="appointmentID"></param>
        public void RemoveAppointment(int appointmentID)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new ThreadSafeRemoveAppointmentMethod(ThreadSafeRemoveApppointment), new object[] { appointmentID });
            }
            else
            {
                ThreadSafeRemoveApppointment(appointmentID);
            }
        }

        List<IDiaryAppointment> _aptDict = new List<IDiaryAppointment>();
        AppointmentUiController _appointmentUiController = null;

        private void ThreadSafeAddAppointment(IDiaryAppointment appointmentInfo)
        {
            try
            {
                // Check that the appointment Info object is valid and that the number of appointments
                // being displayed is not the maximum and the appointment falls with in the next 5 days
                if (appointmentInfo != null && _aptDict.Count != _maxDisplayAppointments &&
                    (DateTime.Compare(DateTimeUtil.StartOfDay(DateTimeUtil.CurrentUtcTime), appointmentInfo.StartDate) < 0 &&
                    DateTime.Compare(DateTimeUtil.CurrentUtcTime.AddDays(5), appointmentInfo.StartDate) > 0))
                {
                    // Check if it already exists in the dictionary
                    if (ContainsAppointmentId(appointmentInfo.ID))
                    {
                        return;
                    }

                    // Add to the dictionary
                    if (!ContainsAppointmentId(appointmentInfo.ID))
                    {
                        _aptDict.Add(appointmentInfo);
                    }

                    // Draw the appointments
                    RedrawAppointments();
                }
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
            }
        }

        private bool ContainsAppointmentId(int appointmentId)
        {
            foreach (IDiaryAppointment aptInfo in _aptDict)
            {
                if (aptInfo.ID == appointmentId)
                {
                    return true;
                }
            }
            return false;
        }

        private void RemoveForAppointmentId(int appointmentId)
        {
            for (int i = _aptDict.Count; i > 0; i--)
            {
                if (_aptDict[i - 1].ID == appointmentId)
                {
                    _aptDict.Remove(_aptDict[i - 1]);
                }
            }
        }

        private void ThreadSafeRemoveApppointment(int appointmentID)
        {
            try
            {
                if (ContainsAppointmentId(appointmentID))
                {
                    RemoveForAppointmentId(appointmentID);
                }
                RedrawAppointments();
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
            }
        }

        /// <summary>
        /// An update for an id that is not held is treated as an add. A held one is replaced in
        /// place while it still qualifies, and removed otherwise.
        /// </summary>
        private void ThreadSafeUpdateAppointment(IDiaryAppointment appointmentInfo)
        {
            try
            {
                // Appointment info is not in the dictionary add it
                if (!ContainsAppointmentId(appointmentInfo.ID))
                {
                     ThreadSafeAddAppointment(appointmentInfo);
                     return;
                }

                // The held appointment is replaced while it still falls within the next 5 days,
                // and removed otherwise.
                if (appointmentInfo != null &&
                   (DateTime.Compare(DateTimeUtil.StartOfDay(DateTimeUtil.CurrentUtcTime), appointmentInfo.StartDate) < 0 &&
                    DateTime.Compare(DateTimeUtil.CurrentUtcTime.AddDays(5), appointmentInfo.StartDate) > 0))
                {
                    int index = _aptDict.FindIndex(apt => apt.ID == appointmentInfo.ID);
                    _aptDict[index] = appointmentInfo;
                    RedrawAppointments();
                }
                else
                {
                    ThreadSafeRemoveApppointment(appointmentInfo.ID);
                }
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
            }
        }

        /// <summary>
        /// Text reads as local start and end times in 24-hour format, then six spaces, then the
        /// subject. On a formatting error, whatever was built so far is returned.
        /// </summary>
        private string GetDisplayText(IDiaryAppointment appointmentInfo)
        {
            StringBuilder buff = new StringBuilder();
            try
            {
                buff.Append(DateTimeUtil.ToLocalDt(appointmentInfo.StartDate).ToString(DateTimeUtil.GetCustomFormat(CMSDateTimePattern.HRS_24)));
                buff.Append(" - ");
                buff.Append(DateTimeUtil.ToLocalDt(appointmentInfo.EndDate).ToString(DateTimeUtil.GetCustomFormat(CMSDateTimePattern.HRS_24)));
                buff.Append("      ");
                buff.Append(appointmentInfo.Subject);
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
            }
            return buff.ToString();
        }

        /// <summary>
        /// Removes all child controls and rebuilds them: six day labels (today plus five), then one
        /// link per appointment stacked under its matching label. Later labels are pushed down as
        /// links are added.
        /// </summary>
        private void RedrawAppointments()
        {
            try
            {
                // Make a copy of the apt list so that you can sort it
                List<IDiaryAppointment> aptList = new List<IDiaryAppointment>(_aptDict);
                // Sort appointments			
                aptList.Sort(new DiaryAppointmentComparer());

                // Suspend layout
                SuspendLayout();
                // Clear the list
                List<Control> oldControls = new List<Control>();
                foreach (Control oldControl in Controls)
                {
                    oldControls.Add(oldControl);
                }
                Controls.Clear();
                foreach (Control oldControl in oldControls)
                {
                    Font oldFont = oldControl.Tag is DayOfWeekTagObj ? oldControl.Font : null;
                    oldControl.Dispose();
                    if (oldFont != null)
                    {
                        oldFont.Dispose();
                    }
                }

                // This is the offset Y that will be incremented each time a control has been added
                int offsetY = 0;              

                //Create the day labels
                for (int i = 0; i < 6; i++)
                {
                    Label lbl = CreateDayLabel(DateTime.Now.AddDays(i).DayOfWeek, DateTime.Now.AddDays(i).Date.Ticks);
                    lbl.Location = new Point(Bounds.X,  offsetY + _dayLabelPadding);                    
                    WinFormsUitl.AddControlToParent(this, lbl);
                    offsetY += lbl.Height + _dayLabelPadding;                
                }


                // Create the appointment controls
                // Sets the offset to the day labels height
                int offY = 0;
                // Seeds the starting y position from the first appointment that has a day label,
                // so its first link sits under that label.
                DayOfWeek aptStartDay = DayOfWeek.Sunday;
                // Find the day label of the first appointment that has one, and start from its position
                foreach (IDiaryAppointment aptInfo in aptList)
                {                    
                    aptStartDay = DateTimeUtil.ToLocalDt(aptInfo.StartDate).DayOfWeek;
                    Label daylbl = GetDayLabel(aptInfo);
                    if (daylbl != null)
                    {
                        offY = daylbl.Location.Y;
                        break;
                    }
                }

                foreach (IDiaryAppointment aptInfo in aptList)
                {
                    // Create the appointment control
                    LinkLabel link = CreateAppointmentControl(aptInfo);

                    // Get the appropriate day label for this appointment
                    Label dayLbl = GetDayLabel(aptInfo);
                    // Appointments whose weekday has no label are not shown. Their link is created
                    // but never added.
                    if (dayLbl == null)
                    {
                        continue;
                    }

                    // If we have a new days appoints that doesn't have a label
                    if ((dayLbl.Tag as DayOfWeekTagObj).DayOfWeek != aptStartDay)
                    {
                        offY = dayLbl.Location.Y;
                        aptStartDay = DateTimeUtil.ToLocalDt(aptInfo.StartDate).DayOfWeek;
                    }

                    // Each link sits 2 px below its label plus the links already placed under the
                    // same day.
                    link.Location = new Point(Bounds.X, offY + dayLbl.Height + 2);
                    offY += link.Height + 2;
                    WinFormsUitl.AddControlToParent(this, link);
                    // Each link pushes every later-dated label down by the link height plus the
                    // padding. This keeps following days below the links.
                    IncreaseDayLabelsHeight(aptInfo, link.Height + _dayLabelPadding);
                }

                ResumeLayout(true);
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
            }
        }

        private LinkLabel CreateAppointmentControl(IDiaryAppointment appointmentInfo)
        {
            LinkLabel link = new LinkLabel();

            link.LinkColor = Color.Black;
            link.Text = GetDisplayText(appointmentInfo);
            link.AutoSize = true;
            link.Location = new Point(Bounds.X, 0);
            link.LinkClicked += new LinkLabelLinkClickedEventHandler(CalendarSummaryPageController.Instance.AppointmentItemClicked);
            link.Tag = appointmentInfo;
            link.LinkBehavior = LinkBehavior.HoverUnderline;
            link.TextAlign = ContentAlignment.BottomLeft;

            return link;
        }

        /// <summary>
        ///  Increases the height of other day labels (labels with a later date) when a new day is inserted between them.
        /// </summary>
        /// <param name="aptInfo">The appointment information for where this new day is inserted.</param>
        /// <param name="heightIncr">The height to be increased for all labels with a later date.</param>
        private void IncreaseDayLabelsHeight(IDiaryAppointment aptInfo, int heightIncr)
        {
            foreach (Control control in Controls)
            {
                if (control is Label)
                {
                    if (control.Tag is DayOfWeekTagObj)
                    {
                        DayOfWeekTagObj tagData = control.Tag as DayOfWeekTagObj;
                        // Compares the appointment's local date against each label's stored
                        // midnight. Only strictly later days move.
                        long startTicks = DateTimeUtil.ToLocalDt(aptInfo.StartDate).Date.Ticks;
                        if (tagData.Ticks > startTicks)
                        {
                            (control as Label).Location = new Point(control.Location.X, control.Location.Y + heightIncr);
                        }
                    }
                }
            }

        }

        /// <summary>
        /// Matches on weekday only. Across six consecutive days the labels have distinct weekdays,
        /// so the first match is unique.
        /// </summary>
        private Label GetDayLabel(IDiaryAppointment aptInfo)
        {
            foreach (Control control in Controls)
            {
                if (control is Label)
                {
                    if (control.Tag is DayOfWeekTagObj)
                    {
                        DayOfWeekTagObj tagData = control.Tag as DayOfWeekTagObj;
                        if (tagData.DayOfWeek == DateTimeUtil.ToLocalDt(aptInfo.StartDate).DayOfWeek)
                        {
                            return control as Label;
                        }
                    }
                }
            }
            return null;
        }

        private Label CreateDayLabel(DayOfWeek dayOfWeek, long ticks) 
        {
            Label dayLabel = new Label();
            // The test is by weekday, so it marks the first label (i equal to 0) as Today.
            if(dayOfWeek == DateTime.Now.DayOfWeek) 
            {
                dayLabel.Text = "Today";
                dayLabel.Font = new Font("Microsoft Sans Serif", 8.0f, FontStyle.Bold | FontStyle.Underline);
            } 
            else 
            {
                dayLabel.Text = dayOfWeek.ToString();
                dayLabel.Font = new Font("Microsoft Sans Serif", 8.0f, FontStyle.Bold);
            }
            dayLabel.Tag = new DayOfWeekTagObj(dayOfWeek, ticks);

            return dayLabel;
        }

        private bool ContainsAppointment(int appointmentID)
        {
            return ContainsAppointmentId(appointmentID);
        }

        /// <summary>
        /// Tops the held list up from a fresh fetch in start order until it reaches the cap,
        /// skipping ids already held. It then redraws.
        /// </summary>
        private void DisplayMoreAppointments()
        {
            // Check if we have the max number of appointments to be displayed
            List<IDiaryAppointment> aptList = RetrieveAppointments();
            for (int i = 0; i < aptList.Count; i++)
            {
                // The exact-equality stop works because growth happens one item at a time from a
                // count below the cap. The caller clears the list first when the count is above
                // the cap.
                if (_aptDict.Count == _maxDisplayAppointments)
                {
                    break;
                }
                else
                {
                    IDiaryAppointment aptInfo = aptList[i];
                    if (aptInfo != null && !ContainsAppointment(aptInfo.ID))
                    {
                        _aptDict.Add(aptInfo);
                    }
                }
            }
            // Draw the appointments
            RedrawAppointments();
        }

        /// <summary>
        /// Save the preferences.
        /// </summary>
        public bool SavePreferences(string instance)
        {
            return true;
        }

        /// <summary>
        /// Load the preferences.
        /// </summary>
        public bool LoadPreferences(string instance)
        {
            return true;
        }

        /// <summary>
        /// Get\Set the preferences.
        /// </summary>
        public Dictionary<string, object> Preferences
        {
            get
            {
                return _preferences;
            }
            set
            {
                _preferences = value;
            }
        }

        #region Framework Code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Unregisters the shared controller and clears its singleton, so the next Instance
                // access registers again.
                CalendarSummaryPageController.Instance.Shutdown();
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = AutoScaleMode.Font;           
        }
        #endregion
        #endregion

        private IContainer components = null;
    }
}

/*
 * Provides a modal dialog that creates or edits one diary appointment. The constructor loads the
 * appointment and its recurrence pattern into date, time, text, calendar, guest, attachment,
 * follow-up and SMS reminder controls through SetAppointment. It then locks the main editors when
 * the controller reports the appointment as read-only for the logged-on user. Date and time
 * editors update each other through change handlers, and a suspend counter keeps the guarded
 * handlers quiet while values are written from code. On Save, OnOkClick validates the input,
 * writes it back into the same appointment object and passes it, with an optional SMS reminder, to
 * the controller to create or update before closing with OK.
 */
using System;
using System.Collections.Generic;
using System.Text;
using CMS.Ui.Forms;
using CMS.Diary.Calendar.Shared;
using CMS.Business.DataDriven;
using DevExpress.XtraScheduler;
using DevExpress.XtraScheduler.Compatibility;
using CMS.Business.Util;
using CMS.Diary.Calendar.Ui;
using CMS.Ui.Util;
using CMS.Business.Domain;
using CMS.Business.FollowUp;
using CMS.Util;
using CMS.Config;
using System.Windows.Forms;
using CMS.Business.Job;
using CMS.Business.Job.Appointment;
using CMS.Ui.Diary.Util;
using CMS.SMS.Shared;
using System.ComponentModel;
using System.Drawing;

namespace CMS.Ui.Calendar
{
    /// <summary>
    /// Callers read the edited object back through Appointment once the dialog returns OK.
    /// </summary>
    public class AppointmentEditForm : CMSForm
    {
        #region Private Constants

        /// <summary>
        /// Text shown in the send-to label when no phone number can be found in the first
        /// attachment.
        /// </summary>
        private const string SMSReminderNoNumber = "No number";
        /// <summary>
        /// Send-to label format; {0} receives the first phone number extracted from the first
        /// attachment.
        /// </summary>
        private const string SMSReminderSendTo = "Send to : {0}";

        #endregion

        #region Private Fields

        /// <summary>
        /// The appointment passed to the constructor; OnOkClick changes it in place and the
        /// Appointment property returns it.
        /// </summary>
        private CMS.Diary.Calendar.Shared.IDiaryAppointment appointment = null;
        /// <summary>
        /// Working recurrence pattern. It starts as the appointment's RecurrencePattern, is edited
        /// by the time handlers and the recurrence dialog, becomes null when that dialog returns
        /// Abort, and is stored on the appointment only by OnOkClick.
        /// </summary>
        private CMS.Diary.Calendar.Shared.IDiaryRecurrence _recurrenceInfo = null;

        /// <summary>
        /// When set, the next activation of the form opens the recurrence dialog once and clears
        /// the flag.
        /// </summary>
        private bool openRecurrenceForm = false;

        private DevExpress.XtraEditors.CheckEdit _chkAllDay;
        private DevExpress.XtraEditors.TimeEdit _teEnd;
        private DevExpress.XtraEditors.TimeEdit _teStart;
        private DevExpress.XtraEditors.DateEdit _deEnd;
        private DevExpress.XtraEditors.DateEdit _deStart;

        /// <summary>
        /// Nesting counter for SuspendUpdate and ResumeUpdate; while it is above zero,
        /// timeEnd_EditValueChanged, OnAllDayCheckChanged and UpdateIntervalControls return without
        /// acting.
        /// </summary>
        private int suspendUpdateCount = 0;

        private System.Windows.Forms.Label _lblStart;
        private DevExpress.XtraEditors.TextEdit _txtSubject;
        private System.Windows.Forms.Label _lblSubject;
        private System.Windows.Forms.Button _btnRecurrence;
        private System.Windows.Forms.Button _btnOK;
        private System.Windows.Forms.Label _lblEnd;
        private DevExpress.XtraEditors.MemoEdit _txtDescription;
        private System.Windows.Forms.Button _btnCancel;

        /// <summary>
        /// Editable calendars last assigned through the Calendars setter.
        /// </summary>
        private List<IDiaryUserCalendar> _calendars = null;
        private DevExpress.XtraEditors.ComboBoxEdit _cboCalendars;
        private System.Windows.Forms.Label lbAttendees;
        private CMS.Ui.Preference.PreferenceGroupControl _gbGuests;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button _btnAddGuests;
        private System.Windows.Forms.Button _btnAddAttachment;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Panel _pnlAttachmentText;
        private AttachmentTextBox _txtAttachment = null;
        private GuestListControl _guestListControl = null;
        private CMS.Ui.Preference.PreferenceGroupControl _gbFollowUp;
        private DevExpress.XtraEditors.CheckEdit _chkFollowUp;
        private System.Windows.Forms.Label _lblRepeats;
        private FollowUpMiniControl _followUpControl = null;


        private System.Windows.Forms.Label _lblWhere;
        private DevExpress.XtraEditors.TextEdit _txtWhere;
        /// <summary>
        /// Set at the end of SetAppointment; until then a start-time change leaves the follow-up
        /// due date alone.
        /// </summary>
        private bool _appointmentLoaded = false;
        /// <summary>
        /// Supplies the read-only check, recurrence descriptions, week-of-month mapping and the
        /// create and update calls.
        /// </summary>
        private AppointmentUiController _appointmentUiController = null;

        private CMS.Ui.Preference.PreferenceGroupControl _gbSMSReminder;
        private DevExpress.XtraEditors.CheckEdit _chkSMSReminder;
        private DevExpress.XtraEditors.ComboBoxEdit _cboSMSIntervalType;
        private System.Windows.Forms.NumericUpDown _nudSMSInterval;
        private System.Windows.Forms.Label _lblSmsSendTo;

        private System.ComponentModel.IContainer components = null;

        #endregion

        #region Constructor

        public AppointmentEditForm(IDiaryAppointment appointment, List<CMS.Diary.Calendar.Shared.IDiaryUserCalendar> calendars)
        {
            // Read-only status is computed first from the logged-on user's ID. It is applied only
            // after SetAppointment has filled the controls.
            _appointmentUiController = new AppointmentUiController();
            bool readOnly = _appointmentUiController.IsReadOnlyForUser(appointment, Authentication.Instance.LoggedOnUser.ID);

            openRecurrenceForm = false;

            this.appointment = appointment;
            // Must be assigned before SetAppointment writes the time editors, because their change
            // handlers copy the new times into this pattern when it is not null.
            this._recurrenceInfo = appointment.RecurrencePattern;
            // The designer wires the EditValueChanged handlers, so every later EditValue
            // assignment in this constructor can run them.
            InitializeComponent();

            //Visible if the configuration is enabled
            this._gbSMSReminder.Visible = AppointmentSMSReminderConfiguration.Instance.RemindersEnabled;

            //Set up frequency type options
            this._cboSMSIntervalType.Properties.Items.Add(new SMSReminderIntervalTypeComboItem(AppointmentSMSReminderIntervalType.Minutes));
            // Items are added in the order Minutes, Hours, Days, Weeks, and the completion handler
            // looks up a saved interval type among them.
            this._cboSMSIntervalType.Properties.Items.Add(new SMSReminderIntervalTypeComboItem(AppointmentSMSReminderIntervalType.Hours));
            this._cboSMSIntervalType.Properties.Items.Add(new SMSReminderIntervalTypeComboItem(AppointmentSMSReminderIntervalType.Days));
            this._cboSMSIntervalType.Properties.Items.Add(new SMSReminderIntervalTypeComboItem(AppointmentSMSReminderIntervalType.Weeks));
            // Index 0 (Minutes) stays the default until a saved reminder is loaded.
            this._cboSMSIntervalType.SelectedIndex = 0;



            this.AutoScroll = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
            // For a recurring appointment both date editors are disabled; dates of a series come
            // from the recurrence dialog, which also disables them.
            if (appointment.RecurrencePattern != null)
            {
                this._deStart.Enabled = this._deEnd.Enabled = false;
            }

            // Runs alongside the designer-wired dtStart_EditValueChanged, so a start-date change
            // both pulls the end date forward and normalises the editors.
            this._deStart.DateTimeChanged += new EventHandler(On_deStart_DateTimeChanged);
            // The Cancel button also has DialogResult.Cancel set in the designer; this handler
            // sets it again and closes explicitly.
            this._btnCancel.Click += new EventHandler(OnCancelClick);
            this._chkFollowUp.CheckedChanged += new EventHandler(OnFollowUpCheckChanged);


            // The follow-up control starts disabled. The follow-up checkbox toggles it, and
            // OnOkClick reads its Enabled state to decide between copying and clearing the
            // follow-up.
            this._followUpControl = new FollowUpMiniControl();
            this._followUpControl.User = Authentication.Instance.LoggedOnUser;
            this._followUpControl.Dock = DockStyle.Fill;
            this._followUpControl.Enabled = false;
            this._gbFollowUp.Controls.Add(this._followUpControl);
            // Initialised before SetAppointment, which may set its due date, reminder and details.
            this._followUpControl.InitializeData();

            // Only calendars the user can edit are offered. With none, nothing is selected, and
            // saving or adding guests is refused with a message.
            List<IDiaryUserCalendar> editableCalendars = new List<IDiaryUserCalendar>();
            // Calendars without edit rights are dropped; if none remain, the combo has no
            // selection and both Save and Add Guest show a message instead of proceeding.
            foreach (IDiaryUserCalendar item in calendars)
            {
                if (item.Edit)
                {
                    editableCalendars.Add(item);
                }
            }

            // The setter fills the combo and selects the first entry; SetAppointment later
            // reselects the appointment's own calendar when it is among these.
            this.Calendars = editableCalendars;

            // The guest control starts from the appointment's current guests, and OnOkClick writes
            // its list back to the appointment.
            this._guestListControl = new GuestListControl(this.appointment.Guests);
            this._guestListControl.Dock = DockStyle.Fill;
            this._gbGuests.Controls.Add(this._guestListControl);

            // The attachment box must exist before SetAppointment, which calls SetAttachments on
            // it.
            this._txtAttachment = new AttachmentTextBox();
            this._txtAttachment.Dock = DockStyle.Fill;
            this._pnlAttachmentText.Controls.Add(this._txtAttachment);

            this._btnAddAttachment.Click += new EventHandler(OnAddAttachmentClick);
            this._btnAddGuests.Click += new EventHandler(OnAddGuestsClick);

            // Caps input at 100 characters for the subject and 3000 for the description.
            this._txtSubject.Properties.MaxLength = 100;
            this._txtDescription.Properties.MaxLength = 3000;

            // Fills every control from the appointment; all wiring above must already be done.
            SetAppointment();

            // An occurrence inside a series (a RecurrenceParentId other than -1) cannot change the
            // recurrence, so the recurrence label and button are hidden.
            if (appointment.RecurrenceParentId != -1)
            {
                this._lblRepeats.Visible = false;
                this._btnRecurrence.Visible = false;
            }

            // Disables Save, recurrence, guests, attachments and the main editors, leaving Cancel
            // to close the dialog.
            if (readOnly)
            {
                this._btnOK.Enabled = this._btnRecurrence.Enabled = this._btnAddGuests.Enabled = false;
                this._gbGuests.Enabled = false;
                this._deEnd.Enabled = false;
                this._deStart.Enabled = false;
                this._teEnd.Enabled = false;
                this._teStart.Enabled = false;
                this._btnAddAttachment.Enabled = false;
                this._txtSubject.Enabled = false;
                this._txtDescription.Enabled = false;
                this._cboCalendars.Enabled = false;
                this._chkAllDay.Enabled = false;
                this._chkFollowUp.Enabled = false;
                this._txtAttachment.Enabled = false;
                this._txtWhere.Enabled = false;

            }

            // Copies the form's skin and theme settings onto the DevExpress editors so they match
            // the form.
            this._chkAllDay.LookAndFeel.SkinName = this._teEnd.LookAndFeel.SkinName = this._teStart.LookAndFeel.SkinName = this._deEnd.LookAndFeel.SkinName = this._deStart.LookAndFeel.SkinName = this._txtSubject.LookAndFeel.SkinName = this._txtDescription.LookAndFeel.SkinName = this._cboCalendars.LookAndFeel.SkinName = LookAndFeel.SkinName;
            this._chkAllDay.LookAndFeel.UseDefaultLookAndFeel = this._teEnd.LookAndFeel.UseDefaultLookAndFeel
                = this._teStart.LookAndFeel.UseDefaultLookAndFeel = this._deEnd.LookAndFeel.UseDefaultLookAndFeel
                = this._deStart.LookAndFeel.UseDefaultLookAndFeel = this._txtSubject.LookAndFeel.UseDefaultLookAndFeel
                = this._txtDescription.LookAndFeel.UseDefaultLookAndFeel = this._cboCalendars.LookAndFeel.UseDefaultLookAndFeel = LookAndFeel.UseDefaultLookAndFeel;
            this._chkAllDay.LookAndFeel.UseWindowsXPTheme = this._teEnd.LookAndFeel.UseWindowsXPTheme
                = this._teStart.LookAndFeel.UseWindowsXPTheme = this._deEnd.LookAndFeel.UseWindowsXPTheme
                = this._deStart.LookAndFeel.UseWindowsXPTheme = this._txtSubject.LookAndFeel.UseWindowsXPTheme
                = this._txtDescription.LookAndFeel.UseWindowsXPTheme = this._cboCalendars.LookAndFeel.UseWindowsXPTheme = LookAndFeel.UseWindowsXPTheme;

            // Runs after SetAppointment so that the attachments loaded from the appointment are in
            // place when the send-to number is worked out.
            SetSMSReminderNumberAfterAttachmentSet();
            this._txtSubject.Focus();
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Replaces the combo items with the given list and selects the first. An empty list leaves
        /// nothing selected, and a null list throws in the foreach.
        /// </summary>
        public List<IDiaryUserCalendar> Calendars
        {
            set
            {
                this._calendars = value;

                this._cboCalendars.Properties.Items.Clear();
                foreach (IDiaryUserCalendar calendar in value)
                {
                    this._cboCalendars.Properties.Items.Add(calendar);
                }
                if (this._cboCalendars.Properties.Items.Count != 0)
                {
                    this._cboCalendars.SelectedIndex = 0;
                }
            }
        }

        /// <summary>
        /// Returns the apppointment after it had been altered.
        /// </summary>
        public CMS.Diary.Calendar.Shared.IDiaryAppointment Appointment
        {
            // Holds the values written by OnOkClick only after Save succeeded; on Cancel the
            // object is unchanged by this form.
            get
            {
                return appointment;
            }
        }

        #endregion

        #region Event Handlers

        private void OnCancelClick(object sender, EventArgs e)
        {
            // Marks the dialog as cancelled so callers ignore the appointment.
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private void OnFollowUpCheckChanged(object sender, EventArgs e)
        {
            // Only the control's Enabled state changes; its details stay in place so checking the
            // box again restores them.
            this._followUpControl.Enabled = this._chkFollowUp.Checked;
        }

        /// <summary>
        /// Clears the flag before showing the dialog, so the reactivation that follows when the
        /// dialog closes does not open it a second time.
        /// </summary>
        protected override void OnActivated(EventArgs e)
        {
            base.OnActivated(e);
            if (this.openRecurrenceForm)
            {
                this.openRecurrenceForm = false;
                this.ShowRecurrenceForm();
            }
        }

        /// <summary>
        /// Ignores the bool result of ShowRecurrenceForm.
        /// </summary>
        private void OnRecurreneClck(object sender, EventArgs e)
        {
            ShowRecurrenceForm();
        }

        private void OnAddGuestsClick(object sender, EventArgs e)
        {
            // New guests are tied to a user of the selected calendar, so a calendar must be chosen
            // first.
            if (this._cboCalendars.SelectedItem == null)
            {
                MessageBox.Show("The appointment must have a calendar", DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            // Users already on the guest list are excluded from the finder so they are not offered
            // again.
            List<int> users = new List<int>();
            foreach (AppointmentGuest guest in this._guestListControl.Guests)
            {
                users.Add(guest.UserId);
            }


            UserFindForm form1 = new UserFindForm(false);
            form1.ExcludedUsers = users.AsReadOnly();

            form1.StartPosition = FormStartPosition.CenterParent;
            form1.InitializeData();
            // Guests are added only when the finder returns OK.
            if (form1.ShowDialog(this) == DialogResult.OK)
            {
                // New guests are linked to the default user of the selected calendar, looked up
                // through the calendar management session.
                IDiaryCalendarMgmtSession sess = SessionResolver.Resolve<IDiaryCalendarMgmtSession>("DiaryCalendarMgmtSession");
                int userId = sess.GetDefaultUserForCalendar((_cboCalendars.SelectedItem as IDiaryUserCalendar).ID);

                this._guestListControl.AddGuests(form1.Users, this.appointment, userId);
            }
        }

        /// <summary>
        /// Runs for programmatic date changes too; UpdateIntervalControls returns at once while
        /// updates are suspended.
        /// </summary>
        private void dtStart_EditValueChanged(object sender, EventArgs e)
        {
            UpdateIntervalControls();
        }

        /// <summary>
        /// This handler does not check the suspend counter, so it also runs during SetAppointment
        /// and UpdateIntervalControls.
        /// </summary>
        private void timeStart_EditValueChanged(object sender, EventArgs e)
        {
            // When the new start falls after the end, the end time becomes the start time plus 30
            // minutes. For example, start 14:00 and end 13:00 on the same date give an end of
            // 14:30.
            if (!IsIntervalValid())
            {
                this._teEnd.EditValue = _teStart.Time.AddMinutes(30);
            }

            // Before loading finishes, the follow-up due date is left as SetAppointment or the
            // saved follow-up set it.
            if (_appointmentLoaded)
            {
                SetFollowUpTime();
            }
            if (_recurrenceInfo != null)
            {
                // Keeps the series start date and replaces only its time of day. For example, a
                // series starting 3 March 09:00 with a new start time of 10:30 becomes 3 March
                // 10:30 local.
                DateTime rStart = DateTimeUtil.ToLocalDt(_recurrenceInfo.RecurrenceStart);
                _recurrenceInfo.RecurrenceStart = new DateTime(rStart.Year, rStart.Month, rStart.Day, _teStart.Time.Hour, _teStart.Time.Minute, _teStart.Time.Second, DateTimeKind.Local);
            }

            UpdateIntervalControls();
        }

        private void timeEnd_EditValueChanged(object sender, EventArgs e)
        {
            // Skips writes made by SetAppointment and UpdateIntervalControls, so normalising the
            // editors does not touch the recurrence end.
            if (this.IsUpdateSuspended)
            {
                return;
            }

            if (_recurrenceInfo != null)
            {
                // Keeps the series end date and replaces its time with the new end time, in local
                // time.
                DateTime rEnd = DateTimeUtil.ToLocalDt(_recurrenceInfo.RecurrenceEnd);
                _recurrenceInfo.RecurrenceEnd = new DateTime(rEnd.Year, rEnd.Month, rEnd.Day, _teEnd.Time.Hour, _teEnd.Time.Minute, _teEnd.Time.Second, DateTimeKind.Local);
            }

            UpdateIntervalControls();
        }

        private void dtEnd_EditValueChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// When the start date passes the end date, the end date follows it. If the end time is
        /// then not after the start time, the end becomes start plus one hour; for example, start
        /// 10:00 and end 09:30 give an end of 11:00.
        /// </summary>
        private void On_deStart_DateTimeChanged(object sender, EventArgs e)
        {
            if (_deStart.DateTime > _deEnd.DateTime)
            {
                _deEnd.DateTime = _deStart.DateTime;
                if (_teStart.Time >= _teEnd.Time)
                {
                    this._teEnd.Time = this._teStart.Time.AddHours(1);
                }
            }
        }

        #endregion

        /// <summary>
        /// Builds the display text by joining entries with "; " and skipping nulls. Contacts are
        /// shown through ToString and other entities through Name. The list itself is stored on the
        /// box unchanged and is what OnOkClick saves.
        /// </summary>
        private void SetAttachments(List<IDDInfoDescriptor> attachments)
        {
            StringBuilder builder = new StringBuilder();
            foreach (IDDInfoDescriptor attachment in attachments)
            {
                if (attachment == null)
                {
                    continue;
                }
                if (builder.Length != 0)
                {
                    builder.Append("; ");
                }
                if (attachment.ModelId == KnownDataDrivenEntities.CONTACT)
                {
                    builder.Append(attachment.ToString());
                }
                else
                {
                    builder.Append(attachment.Name);
                }
            }
            this._txtAttachment.Text = builder.ToString();
            this._txtAttachment.Attachments = attachments;
        }

        /// <summary>
        /// Cancel keeps the current attachments. Any other result replaces them entirely with the
        /// dialog's list and recomputes the SMS send-to label.
        /// </summary>
        private void OnAddAttachmentClick(object sender, EventArgs e)
        {
            DiaryEntryAttachmentDialog dlg = new DiaryEntryAttachmentDialog();
            dlg.StartPosition = FormStartPosition.CenterParent;
            if (dlg.ShowDialog() == DialogResult.Cancel)
            {
                return;
            }
            this.SetAttachments(dlg.Attachments);

            SetSMSReminderNumberAfterAttachmentSet();
        }

        /// <summary>
        /// Looks only at the first attachment: the first number extracted from it becomes the
        /// send-to text, otherwise the no-number text is shown.
        /// </summary>
        private void SetSMSReminderNumberAfterAttachmentSet()
        {
            //Only required if feature is enabled
            if (!AppointmentSMSReminderConfiguration.Instance.RemindersEnabled)
                return;

            if (this._txtAttachment.Attachments.Count == 0)
            {
                this._lblSmsSendTo.Text = SMSReminderNoNumber;
                return;
            }
            // The extractor uses the shared business client, so this runs a lookup on the UI
            // thread.
            SMSNumberExtracter extracter = new SMSNumberExtracter(BusinessAdapter.Instance.Client);
            List<SMSRecipient> numbers = extracter.ExtractPhoneNumbers(_txtAttachment.Attachments[0]);
            if (numbers.Count == 0 || string.IsNullOrEmpty(numbers[0].Number))
            {
                this._lblSmsSendTo.Text = SMSReminderNoNumber;
            }
            else
                this._lblSmsSendTo.Text = string.Format(SMSReminderSendTo, numbers[0].Number);

        }

        #region Recurrence

        /// <summary>
        /// Builds a temporary pattern appointment for the recurrence dialog, either from the
        /// current pattern or from a default daily, never-ending pattern. It then maps the result
        /// back: Abort clears the pattern, OK copies every field, and any other result changes
        /// nothing. It returns true in every case.
        /// </summary>
        private bool ShowRecurrenceForm()
        {
            Appointment app = StaticAppointmentFactory.CreateAppointment(AppointmentType.Pattern);
            // Start and end both use the start date, so the template describes one occurrence. For
            // example, start 5 May 09:00 and end editor 7 May 10:00 give 5 May 09:00 to 10:00.
            app.Start = new DateTime((_deStart.DateTime.Date + _teStart.Time.TimeOfDay).Ticks, DateTimeKind.Local);
            app.End = new DateTime((_deStart.DateTime.Date + _teEnd.Time.TimeOfDay).Ticks, DateTimeKind.Local);
            if (_recurrenceInfo != null)
            {
                // Stored integers are cast straight to the DevExpress enums, so the stored values
                // must share their numbering for Range, Type, WeekDays and WeekOfMonth.
                app.RecurrenceInfo.Start = DateTimeUtil.ToLocalDt(_recurrenceInfo.RecurrenceStart);
                app.RecurrenceInfo.Range = (RecurrenceRange)_recurrenceInfo.Range;
                app.RecurrenceInfo.Type = (RecurrenceType)_recurrenceInfo.RecurrenceType;
                app.RecurrenceInfo.DayNumber = _recurrenceInfo.DayNumber;
                app.RecurrenceInfo.WeekDays = (WeekDays)_recurrenceInfo.WeekDays;
                app.RecurrenceInfo.WeekOfMonth = (WeekOfMonth)_recurrenceInfo.WeekOfMonth;
                app.RecurrenceInfo.Month = _recurrenceInfo.Month;
                app.RecurrenceInfo.OccurrenceCount = _recurrenceInfo.OccurrenceCount;
                app.RecurrenceInfo.Periodicity = _recurrenceInfo.Periodicity;
                app.RecurrenceInfo.End = DateTimeUtil.ToLocalDt(_recurrenceInfo.RecurrenceEnd);
            }
            else
            {
                // The default pattern runs every day from the editors' start to their end with no
                // end date. The day, month and week-of-month fields are seeded from the start date
                // so that switching type in the dialog starts from that date.
                app.RecurrenceInfo.AllDay = false;
                app.RecurrenceInfo.DayNumber = _deStart.DateTime.Day;
                app.RecurrenceInfo.Start = new DateTime((_deStart.DateTime.Date + _teStart.Time.TimeOfDay).Ticks, DateTimeKind.Local);
                app.RecurrenceInfo.End = new DateTime((_deEnd.DateTime.Date + _teEnd.Time.TimeOfDay).Ticks, DateTimeKind.Local);
                app.RecurrenceInfo.Month = _deStart.DateTime.Month;
                app.RecurrenceInfo.Periodicity = 1;
                app.RecurrenceInfo.Range = RecurrenceRange.NoEndDate;
                app.RecurrenceInfo.Type = RecurrenceType.Daily;
                app.RecurrenceInfo.WeekDays = WeekDays.EveryDay;
                app.RecurrenceInfo.WeekOfMonth = this._appointmentUiController.ToDevExpressWeekOfMonth(DateTimeUtil.GetWeekNumber(_deStart.DateTime));
            }

            // Monday is passed as the first day of the week. The form is disposed once its result
            // has been read.
            using (EvolveRecurrenceForm recurrenceForm = new EvolveRecurrenceForm(app, FirstDayOfWeek.Monday))
            {
                DialogResult result =  recurrenceForm.ShowDialog(this);
                if (result == DialogResult.Abort)
                {
                    _recurrenceInfo = null;
                }
                else if (result == DialogResult.OK)
                {
					// Read before the form is disposed by the using block.
					IRecurrenceInfo rInfo = recurrenceForm.GetRecurrenceInfo();
					if (_recurrenceInfo == null)
					{
						// Used when the appointment had no pattern or the previous one was
						// cleared.
						_recurrenceInfo = new DiaryRecurrence();
					}
                    _recurrenceInfo.DayNumber = rInfo.DayNumber;
                    _recurrenceInfo.Duration = rInfo.Duration;
					// The date comes from the dialog's recurrence range and the time of day from
					// its start-time field; for example, a range start of 1 June and a start time
					// of 09:15 give 1 June 09:15.
					_recurrenceInfo.RecurrenceStart = rInfo.Start.Date.AddTicks(recurrenceForm.GetStartTime().TimeOfDay.Ticks);
					_recurrenceInfo.RecurrenceEnd = rInfo.End.Date.AddTicks(recurrenceForm.GetEndTime().TimeOfDay.Ticks);

					_recurrenceInfo.Month = rInfo.Month;
                    _recurrenceInfo.OccurrenceCount = rInfo.OccurrenceCount;
                    _recurrenceInfo.Periodicity = rInfo.Periodicity;
                    _recurrenceInfo.Range = (int)rInfo.Range;
                    _recurrenceInfo.RecurrenceType = (int)rInfo.Type;
                    _recurrenceInfo.WeekDays = (int)rInfo.WeekDays;
                    _recurrenceInfo.WeekOfMonth = (int)rInfo.WeekOfMonth;
                    // Both date editors are set to the series start, so an occurrence starts and
                    // ends on that day, and both are then locked.
                    _deStart.EditValue = rInfo.Start;
                    _deEnd.EditValue = rInfo.Start;

                    // These assignments run the time handlers, which copy the times into the
                    // pattern just filled.
                    _teStart.EditValue = recurrenceForm.GetStartTime().TimeOfDay;
                    _teEnd.EditValue = recurrenceForm.GetEndTime().TimeOfDay;
                    _deStart.Enabled = false;
                    _deEnd.Enabled = false;
                }
            }
            // Refreshed after every result, including Abort, where the description is built from a
            // null pattern.
            _lblRepeats.Text = _appointmentUiController.GetRecurrenceDescription(_recurrenceInfo);
            return true;
        }

        #endregion

        #region Update Controls

        /// <summary>
        /// Calls nest, and each SuspendUpdate needs a matching ResumeUpdate, normally in a finally
        /// block.
        /// </summary>
        protected void SuspendUpdate()
        {
            suspendUpdateCount++;
        }


        /// <summary>
        /// Never drops below zero, so an extra call has no effect.
        /// </summary>
        protected void ResumeUpdate()
        {
            if (suspendUpdateCount > 0)
            {
                suspendUpdateCount--;
            }
        }

        protected bool IsUpdateSuspended
        {
            get
            {
                return suspendUpdateCount > 0;
            }
        }

        private void SetFollowUpTime()
        {
            // The due date is the appointment start in local time, combined from the start date
            // and start time editors.
            _followUpControl.DueDate = new DateTime((this._deStart.DateTime.Date + this._teStart.Time.TimeOfDay).Ticks, DateTimeKind.Local);
            // The reminder interval comes from the cms.followup.reminder.interval setting, with 15
            // passed as the default.
            _followUpControl.Reminder = CMSConfigurationSettings.GetConfigInt("cms.followup.reminder.interval", 15);
        }

        /// <summary>
        /// Loads the appointment into the controls while updates are suspended, so the guarded
        /// handlers do not feed partial values back into one another. The finally block marks
        /// loading done and releases the counter even if loading throws, and UpdateIntervalControls
        /// then runs once to normalise the editors.
        /// </summary>
        private void SetAppointment()
        {
            SuspendUpdate();
            try
            {
                // An ID of -1 marks a new appointment here and in OnOkClick, which then creates it
                // rather than updating it.
                this.Text = (appointment.ID == -1) ? "New Appointment" : "Edit Appointment - " + appointment.Subject;
                DateTime sd = DateTimeUtil.ToLocalDt(appointment.StartDate);
                DateTime ed = DateTimeUtil.ToLocalDt(appointment.EndDate);
                this._deStart.EditValue = sd;
                this._deEnd.EditValue = ed;
                // Time editors receive a DateTime on day one of year one holding only the time of
                // day, so 14:30 on any date becomes 0001-01-01 14:30.
                this._teStart.EditValue = new DateTime(sd.TimeOfDay.Ticks);
                this._teEnd.EditValue = new DateTime(ed.TimeOfDay.Ticks);
                if (appointment.ID == -1)
                {
                    // Only new appointments take the due date from their start; existing ones keep
                    // the details loaded further down.
                    SetFollowUpTime();
                }
                this._txtSubject.Text = appointment.Subject;
                this._txtWhere.Text = appointment.Location;
                this._txtDescription.Text = appointment.Message;
                this.SetAttachments(appointment.Attachments);
                if (appointment.ID == -1)
                {
                    // New appointments take the follow-up default from the cms.followup.default.on
                    // setting, with false passed as the default.
                    _chkFollowUp.Checked = CMSConfigurationSettings.GetConfigBoolean("cms.followup.default.on", false);
                }
                else
                {
                    _chkFollowUp.Checked = appointment.FollowUp != FollowUpType.None && appointment.FollowUp != FollowUpType.Complete;
                }
                // Only open follow-ups, neither None nor Complete, are shown in the follow-up
                // control.
                if (appointment.FollowUp != FollowUpType.None && appointment.FollowUp != FollowUpType.Complete)
                {
                    _followUpControl.FollowUpDetails = appointment;
                }
                _lblRepeats.Text = _appointmentUiController.GetRecurrenceDescription(_recurrenceInfo);

                // The loop does not stop at a match, so the last matching calendar wins. With no
                // match, the first calendar chosen by the Calendars setter stays selected.
                if (appointment.CalendarId != -1)
                {
                    foreach (IDiaryUserCalendar calendar in this._cboCalendars.Properties.Items)
                    {
                        if (calendar.ID == appointment.CalendarId)
                        {
                            this._cboCalendars.SelectedItem = calendar;
                        }
                    }
                }

                // All-day is detected from the times alone: start at 00:00:00 and end at either
                // 00:00:00 or 23:59:59.
                if ((_teStart.Time.Hour == 0 &&
                    _teStart.Time.Minute == 0 &&
                    _teStart.Time.Second == 0 &&
                    _teEnd.Time.Hour == 0 &&
                    _teEnd.Time.Minute == 0 &&
                    _teEnd.Time.Second == 0) ||
                    (_teStart.Time.Hour == 0 &&
                    _teStart.Time.Minute == 0 &&
                    _teStart.Time.Second == 0 &&
                    _teEnd.Time.Hour == 23 &&
                    _teEnd.Time.Minute == 59 &&
                    _teEnd.Time.Second == 59)
                    )
                {
                    this._teStart.Visible = false;
                    this._teEnd.Visible = false;
                    this._chkAllDay.Checked = true;
                }

                // Attached only now, so checking the box above does not run OnAllDayCheckChanged
                // or its layout shift.
                _chkAllDay.CheckedChanged += new EventHandler(OnAllDayCheckChanged);
                // Returns at once when SMS reminders are disabled in configuration.
                LoadSMSReminder();
            }
            finally
            {
                _appointmentLoaded = true;
                ResumeUpdate();
            }

            // Runs after the counter is released; with suspended updates it would return without
            // acting.
            UpdateIntervalControls();
        }
        #endregion

        #region SMS Reminder

        /// <summary>
        /// Combo entry that wraps an interval type and shows the enum's description from EnumUtil.
        /// </summary>
        class SMSReminderIntervalTypeComboItem
        {
            public AppointmentSMSReminderIntervalType IntervalType
            {
                get { return _intervalType; }
            }
            private AppointmentSMSReminderIntervalType _intervalType = AppointmentSMSReminderIntervalType.Minutes;

            public SMSReminderIntervalTypeComboItem(AppointmentSMSReminderIntervalType intervalType)
            {
                this._intervalType = intervalType;
            }

            public override string ToString()
            {
                return EnumUtil.GetDescription(this._intervalType);
            }
        }

        /// <summary>
        /// A new appointment starts unchecked with the reminder controls disabled. An existing one
        /// loads its reminder on a background worker.
        /// </summary>
        private void LoadSMSReminder()
        {
            if (!AppointmentSMSReminderConfiguration.Instance.RemindersEnabled)
                return;

            if (this.appointment.ID == -1)
            {
                //New appointment, so there are no reminders
                this._chkSMSReminder.Checked = false;
                EnableSMSReminderControls(false);
            }
            else
            {
                // Started from the UI thread, the worker raises RunWorkerCompleted back on that
                // thread, so the completion handler can update controls.
                BackgroundWorker worker = new BackgroundWorker();
                worker.DoWork += new DoWorkEventHandler(OnAsyncLoadSMSReminder);
                worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(OnLoadSMSReminderComplete);
                worker.RunWorkerAsync();
            }


            // Attached after the initial state is set, so later changes, including the completion
            // handler checking the box, enable or disable the reminder controls.
            this._chkSMSReminder.CheckedChanged += new EventHandler(OnSMSReminderCheckChanged);
        }

        private void OnSMSReminderCheckChanged(object sender, EventArgs e)
        {
            EnableSMSReminderControls(this._chkSMSReminder.Checked);
        }

        /// <summary>
        /// The checkbox stays enabled so the user can switch the reminder on.
        /// </summary>
        private void EnableSMSReminderControls(bool enable)
        {
            this._lblSmsSendTo.Enabled = enable;
            this._cboSMSIntervalType.Enabled = enable;
            this._nudSMSInterval.Enabled = enable;
        }

        /// <summary>
        /// Returns the reminder detail
        /// </summary>
        class SMSReminderLoadResult
        {
            /// <summary>
            /// Null when the appointment has no saved reminder.
            /// </summary>
            public AppointmentSMSReminderDetails SMSReminder
            {
                get;
                private set;
            }

            public SMSReminderLoadResult(AppointmentSMSReminderDetails smsReminder)
            {
                this.SMSReminder = smsReminder;
            }
        }

        /// <summary>
        /// Runs off the UI thread and only reads appointment.SMSReminderId. Failures are logged and
        /// leave Result null, which the completion handler treats as no reminder.
        /// </summary>
        private void OnAsyncLoadSMSReminder(object sender, DoWorkEventArgs e)
        {
            try
            {
                IDiaryCalendarMgmtSession session = SessionResolver.Resolve<IDiaryCalendarMgmtSession>("DiaryCalendarMgmtSession");
                AppointmentSMSReminderDetails reminder = session.GetSMSReminder(this.appointment.SMSReminderId);

                e.Result = new SMSReminderLoadResult(reminder);
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
            }
        }

        private void OnLoadSMSReminderComplete(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                SMSReminderLoadResult res = e.Result as SMSReminderLoadResult;

                // Covers both a failed load and a missing reminder by showing an unchecked,
                // disabled reminder with no number.
                if (res == null || res.SMSReminder == null)
                {
                    this._chkSMSReminder.Checked = false;
                    this._lblSmsSendTo.Text = SMSReminderNoNumber;
                    this.EnableSMSReminderControls(false);
                    return;
                }

                // Setting Checked here runs OnSMSReminderCheckChanged, which enables the interval
                // controls.
                this._chkSMSReminder.Checked = true;
                this._nudSMSInterval.Value = res.SMSReminder.Interval;
                // Selects the entry whose interval type matches the saved one. Without a match,
                // index 0 (Minutes) is selected.
                int idx = 0;
                foreach (SMSReminderIntervalTypeComboItem item in this._cboSMSIntervalType.Properties.Items)
                {
                    if (item.IntervalType == res.SMSReminder.IntervalType)
                    {
                        idx = this._cboSMSIntervalType.Properties.Items.IndexOf(item);
                        break;
                    }
                }
                this._cboSMSIntervalType.SelectedIndex = idx;

                //Set the Send To
                if (this._txtAttachment.Attachments.Count == 0)
                {
                    //No attachements, so no number
                    this._lblSmsSendTo.Text = SMSReminderNoNumber;
                    // Returns early; the interval values already set above stay in place.
                    return;
                }

                // The same first-attachment lookup as SetSMSReminderNumberAfterAttachmentSet.
                SMSNumberExtracter extracter = new SMSNumberExtracter(BusinessAdapter.Instance.Client);
                List<SMSRecipient> numbers = extracter.ExtractPhoneNumbers(_txtAttachment.Attachments[0]);
                if (numbers.Count == 0 || string.IsNullOrEmpty(numbers[0].Number))
                {
                    //No reminders if there is no number
                    this._lblSmsSendTo.Text = SMSReminderNoNumber;
                    return;
                }

                this._lblSmsSendTo.Text = string.Format(SMSReminderSendTo, numbers[0].Number);

            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
            }
        }

        #endregion


        /// <summary>
        /// Recombines each date with its time and writes the parts back split again, so time
        /// editors hold only a time of day on year one and date editors hold only dates. The
        /// suspend guard keeps those writes from re-entering through the change handlers. Derived
        /// forms can override it.
        /// </summary>
        protected virtual void UpdateIntervalControls()
        {
            if (this.IsUpdateSuspended)
            {
                return;
            }

            SuspendUpdate();
            try
            {
                DateTime start = this._deStart.DateTime.Date + this._teStart.Time.TimeOfDay;
                DateTime end = this._deEnd.DateTime.Date + this._teEnd.Time.TimeOfDay;
                this._deStart.EditValue = start.Date;
                this._deEnd.EditValue = end.Date;
                this._teStart.EditValue = new DateTime(start.TimeOfDay.Ticks);
                this._teEnd.EditValue = new DateTime(end.TimeOfDay.Ticks);
            }
            finally
            {
                ResumeUpdate();
            }
        }

        private void OnCalendarChanged(object sender, EventArgs e)
        {
        }


        /// <summary>
        /// Valid when the end is not before the start, each counted as date plus time of day; equal
        /// values count as valid.
        /// </summary>
        private bool IsIntervalValid()
        {
            DateTime start = this._deStart.DateTime + this._teStart.Time.TimeOfDay;
            DateTime end = this._deEnd.DateTime + this._teEnd.Time.TimeOfDay;
            return (end >= start);
        }

		/// <summary>
		/// Checking sets both times to midnight, hides the time editors and moves the end label and
		/// end date 88 pixels left into the freed space. Unchecking sets the start to the current
		/// clock time and the end to 30 minutes later, shows the time editors and moves both
		/// controls 88 pixels back.
		/// </summary>
		private void OnAllDayCheckChanged(object sender, EventArgs e)
		{
			if (this.IsUpdateSuspended)
			{
				return;
			}

			DateTime start = this._deStart.DateTime.Date + this._teStart.Time.TimeOfDay;
			DateTime end = this._deEnd.DateTime.Date + this._teEnd.Time.TimeOfDay;
			if(_chkAllDay.Checked)
			{				
				_teStart.EditValue = new DateTime(start.Year, start.Month, start.Day, 0, 0, 0);			
				_teEnd.EditValue = new DateTime(end.Year, end.Month, end.Day, 0, 0, 0);
				_teStart.Visible = false;
				_teEnd.Visible = false;
				_lblEnd.Location = new Point(_lblEnd.Location.X -88, _lblEnd.Location.Y);
				_deEnd.Location = new Point(_deEnd.Location.X-88, _teEnd.Location.Y);
			}
			else
			{
				DateTime currentStartDateTime = DateTime.Now;					
				DateTime currentEndDateTime = DateTime.Now.AddMinutes(30);
				_teStart.EditValue = new DateTime(start.Year, start.Month, start.Day, currentStartDateTime.Hour, currentStartDateTime.Minute, currentStartDateTime.Second);
				_teEnd.EditValue = new DateTime(end.Year, end.Month, end.Day, currentEndDateTime.Hour, currentEndDateTime.Minute, currentEndDateTime.Second);
				
				_teStart.Visible = true;
				_teEnd.Visible = true;
				_lblEnd.Location = new Point(_lblEnd.Location.X +88, _lblEnd.Location.Y);
				_deEnd.Location = new Point(_deEnd.Location.X+88, _teEnd.Location.Y);
			}

			UpdateIntervalControls();
		}

		/// <summary>
		/// Checks run in order: subject, calendar, then start not after end. The first failure
		/// shows a message and leaves the dialog open with the appointment unchanged.
		/// </summary>
		private void OnOkClick(object sender, EventArgs e)
        {


            if (string.IsNullOrEmpty(this._txtSubject.Text))
            {
                MessageBox.Show("The appointment must have a subject", DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            if (this._cboCalendars.SelectedItem == null)
            {
                MessageBox.Show("The appointment must have a calendar", DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            DateTime start = new DateTime((this._deStart.DateTime.Date + this._teStart.Time.TimeOfDay).Ticks, DateTimeKind.Local);
            DateTime end = new DateTime((this._deEnd.DateTime.Date + this._teEnd.Time.TimeOfDay).Ticks, DateTimeKind.Local);

            // Equal start and end pass; only an end strictly before the start is refused, and
            // focus moves to the end time.
            if(end.Ticks < start.Ticks)
            {
                MessageBox.Show("The duration for this Appointment has an end date before the start date, please rectify this before attempting to proceed.", DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Information);
                this._teEnd.Focus();
                return;
            }
            appointment.Subject = this._txtSubject.Text;
            appointment.Location = this._txtWhere.Text;
            appointment.Message = this._txtDescription.Text;
            // An all-day appointment runs from midnight on the start date to 3 milliseconds before
            // midnight after the end date; an end date of 10 May gives 10 May 23:59:59.997.
            if (_chkAllDay.Checked)
            {
                appointment.AllDay = true;
                appointment.StartDate = _deStart.DateTime.Date;
                appointment.EndDate = _deEnd.DateTime.Date.AddDays(1).AddMilliseconds(- 3);
            }
            else
            {
                appointment.AllDay = false;
                appointment.StartDate = start;
                appointment.EndDate = end;
            }
            appointment.Attachments = _txtAttachment.Attachments;
            // All three guest permissions are set to true on every save.
            appointment.GuestsCanModify = true;
            appointment.GuestsCanInviteOthers = true;
            appointment.GuestsCanSeeInviteList = true;
            appointment.CalendarId = (this._cboCalendars.SelectedItem as CMS.Diary.Calendar.Shared.IDiaryUserCalendar).ID;
            // For a never-ending series, the recurrence end moves to 31 December 9999, the last
            // date DateTime allows, keeping the appointment's end time of day.
            if (_recurrenceInfo != null && _recurrenceInfo.Range == (int)RecurrenceRange.NoEndDate)
            {
                DateTime recurrenceEndTemp = DateTimeUtil.ToLocalDt(this.appointment.EndDate);
                _recurrenceInfo.RecurrenceEnd = new DateTime(DateTime.MaxValue.Year, DateTime.MaxValue.Month, DateTime.MaxValue.Day, recurrenceEndTemp.Hour, recurrenceEndTemp.Minute, recurrenceEndTemp.Second, DateTimeKind.Local);
            }
            appointment.RecurrencePattern = this._recurrenceInfo;
            appointment.Guests = this._guestListControl.Guests;
            // The follow-up control is enabled exactly when the follow-up box is checked, so a
            // checked box copies its details and an unchecked one clears any follow-up.
            if (_followUpControl.Enabled)
            {
                //Assuming that the followup control along with the follow up tab in this form is identical to that in other forms
                (appointment as FollowUpInfoBase).CopyFollowUp(_followUpControl.FollowUpDetails);
            }
            else
            {
                //Remove
                (appointment as FollowUpInfoBase).ClearFollowUp();
            }

            //The reminder will either be null or have one entry
            AppointmentSMSReminderDetails reminder = null;
            // The reminder is built only when the feature is enabled, carrying the interval, its
            // type and whether the box is checked; otherwise null goes to the controller.
            if (AppointmentSMSReminderConfiguration.Instance.RemindersEnabled)
            {
                reminder = new AppointmentSMSReminderDetails((int)this._nudSMSInterval.Value, ((SMSReminderIntervalTypeComboItem)this._cboSMSIntervalType.SelectedItem).IntervalType, this._chkSMSReminder.Checked);
            }

            // Creation or update is delegated to the controller; any exception there escapes
            // before DialogResult is set.
            if (appointment.ID == -1)
            {
                this._appointmentUiController.CreateAppointment(appointment, reminder);
            }
            else
            {
                this._appointmentUiController.UpdateAppointment(appointment, reminder);
            }
            // OK tells the caller that the appointment has been saved and can be read back.
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// Combo entry that shows a calendar descriptor by its Name.
        /// </summary>
        class CalendarComboItem
        {
            public IDiaryCalendarInfoDescriptor Calendar
            {
                get;
                private set;
            }

            public CalendarComboItem(IDiaryCalendarInfoDescriptor calendar)
            {
                this.Calendar = calendar;
            }

            public override string ToString()
            {
                return this.Calendar.Name;
            }
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Disposes designer components; child controls added in the constructor are disposed with
        /// the form's control collection.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. Its FixedDialog border is replaced by Sizable in the constructor, and
        /// the EditValueChanged, Click and SelectedIndexChanged handlers are wired here.
        /// </summary>
        private void InitializeComponent()
        {
            this._chkAllDay = new DevExpress.XtraEditors.CheckEdit();
            this._teEnd = new DevExpress.XtraEditors.TimeEdit();
            this._teStart = new DevExpress.XtraEditors.TimeEdit();
            this._deEnd = new DevExpress.XtraEditors.DateEdit();
            this._deStart = new DevExpress.XtraEditors.DateEdit();
            this._lblStart = new System.Windows.Forms.Label();
            this._txtSubject = new DevExpress.XtraEditors.TextEdit();
            this._lblSubject = new System.Windows.Forms.Label();
            this._btnRecurrence = new System.Windows.Forms.Button();
            this._btnOK = new System.Windows.Forms.Button();
            this._lblEnd = new System.Windows.Forms.Label();
            this._txtDescription = new DevExpress.XtraEditors.MemoEdit();
            this._btnCancel = new System.Windows.Forms.Button();
            this.lbAttendees = new System.Windows.Forms.Label();
            this._cboCalendars = new DevExpress.XtraEditors.ComboBoxEdit();
            this._gbGuests = new CMS.Ui.Preference.PreferenceGroupControl();
            this.label1 = new System.Windows.Forms.Label();
            this._btnAddGuests = new System.Windows.Forms.Button();
            this._btnAddAttachment = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this._pnlAttachmentText = new System.Windows.Forms.Panel();
            this._gbFollowUp = new CMS.Ui.Preference.PreferenceGroupControl();
            this._chkFollowUp = new DevExpress.XtraEditors.CheckEdit();
            this._lblRepeats = new System.Windows.Forms.Label();
            this._lblWhere = new System.Windows.Forms.Label();
            this._txtWhere = new DevExpress.XtraEditors.TextEdit();
            this._gbSMSReminder = new CMS.Ui.Preference.PreferenceGroupControl();
            this._lblSmsSendTo = new System.Windows.Forms.Label();
            this._nudSMSInterval = new System.Windows.Forms.NumericUpDown();
            this._cboSMSIntervalType = new DevExpress.XtraEditors.ComboBoxEdit();
            this._chkSMSReminder = new DevExpress.XtraEditors.CheckEdit();
            ((System.ComponentModel.ISupportInitialize)(this._chkAllDay.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._teEnd.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._teStart.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._deEnd.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._deEnd.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._deStart.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._deStart.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._txtSubject.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._txtDescription.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._cboCalendars.Properties)).BeginInit();
            this._gbFollowUp.SuspendLayout();
            this._gbSMSReminder.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._nudSMSInterval)).BeginInit();
            this.SuspendLayout();
            // 
            // _chkAllDay
            // 
            this._chkAllDay.Location = new System.Drawing.Point(86, 62);
            this._chkAllDay.Name = "_chkAllDay";
            this._chkAllDay.Properties.Caption = "All Day";
            this._chkAllDay.Size = new System.Drawing.Size(65, 19);
            this._chkAllDay.TabIndex = 6;
            // 
            // _teEnd
            // 
            this._teEnd.EditValue = new System.DateTime(2006, 3, 28, 0, 0, 0, 0);
            this._teEnd.Location = new System.Drawing.Point(398, 36);
            this._teEnd.Name = "_teEnd";
            this._teEnd.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this._teEnd.Properties.CloseUpKey = new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.F4);
            this._teEnd.Properties.DisplayFormat.FormatString = "t";
            this._teEnd.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this._teEnd.Properties.EditFormat.FormatString = "t";
            this._teEnd.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this._teEnd.Properties.Mask.EditMask = "t";
            this._teEnd.Properties.PopupBorderStyle = DevExpress.XtraEditors.Controls.PopupBorderStyles.Default;
            this._teEnd.Size = new System.Drawing.Size(70, 20);
            this._teEnd.TabIndex = 5;
            this._teEnd.EditValueChanged += new System.EventHandler(this.timeEnd_EditValueChanged);
            // 
            // _teStart
            // 
            this._teStart.EditValue = new System.DateTime(0L);
            this._teStart.Location = new System.Drawing.Point(187, 36);
            this._teStart.Name = "_teStart";
            this._teStart.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.DropDown)});
            this._teStart.Properties.CloseUpKey = new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.F4);
            this._teStart.Properties.DisplayFormat.FormatString = "t";
            this._teStart.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this._teStart.Properties.EditFormat.FormatString = "t";
            this._teStart.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this._teStart.Properties.Mask.EditMask = "t";
            this._teStart.Properties.PopupBorderStyle = DevExpress.XtraEditors.Controls.PopupBorderStyles.Default;
            this._teStart.Size = new System.Drawing.Size(70, 20);
            this._teStart.TabIndex = 2;
            this._teStart.EditValueChanged += new System.EventHandler(this.timeStart_EditValueChanged);
            // 
            // _deEnd
            // 
            this._deEnd.EditValue = new System.DateTime(2005, 11, 25, 0, 0, 0, 0);
            this._deEnd.Location = new System.Drawing.Point(299, 36);
            this._deEnd.Name = "_deEnd";
            this._deEnd.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this._deEnd.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this._deEnd.Properties.CalendarTimeProperties.CloseUpKey = new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.F4);
            this._deEnd.Properties.CalendarTimeProperties.PopupBorderStyle = DevExpress.XtraEditors.Controls.PopupBorderStyles.Default;
            this._deEnd.Size = new System.Drawing.Size(93, 20);
            this._deEnd.TabIndex = 4;
            this._deEnd.EditValueChanged += new System.EventHandler(this.dtEnd_EditValueChanged);
            // 
            // _deStart
            // 
            this._deStart.EditValue = new System.DateTime(2005, 11, 25, 0, 0, 0, 0);
            this._deStart.Location = new System.Drawing.Point(88, 36);
            this._deStart.Name = "_deStart";
            this._deStart.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this._deStart.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this._deStart.Properties.CalendarTimeProperties.CloseUpKey = new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.F4);
            this._deStart.Properties.CalendarTimeProperties.PopupBorderStyle = DevExpress.XtraEditors.Controls.PopupBorderStyles.Default;
            this._deStart.Size = new System.Drawing.Size(93, 20);
            this._deStart.TabIndex = 1;
            this._deStart.EditValueChanged += new System.EventHandler(this.dtStart_EditValueChanged);
            // 
            // _lblStart
            // 
            this._lblStart.Location = new System.Drawing.Point(7, 39);
            this._lblStart.Name = "_lblStart";
            this._lblStart.Size = new System.Drawing.Size(56, 18);
            this._lblStart.TabIndex = 2;
            this._lblStart.Text = "When";
            // 
            // _txtSubject
            // 
            this._txtSubject.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this._txtSubject.EditValue = "";
            this._txtSubject.Location = new System.Drawing.Point(88, 10);
            this._txtSubject.Name = "_txtSubject";
            this._txtSubject.Size = new System.Drawing.Size(562, 20);
            this._txtSubject.TabIndex = 0;
            // 
            // _lblSubject
            // 
            this._lblSubject.Location = new System.Drawing.Point(7, 13);
            this._lblSubject.Name = "_lblSubject";
            this._lblSubject.Size = new System.Drawing.Size(48, 18);
            this._lblSubject.TabIndex = 0;
            this._lblSubject.Text = "Subject";
            // 
            // _btnRecurrence
            // 
            this._btnRecurrence.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._btnRecurrence.Location = new System.Drawing.Point(413, 451);
            this._btnRecurrence.Name = "_btnRecurrence";
            this._btnRecurrence.Size = new System.Drawing.Size(75, 23);
            this._btnRecurrence.TabIndex = 17;
            this._btnRecurrence.Text = "Recurrence";
            this._btnRecurrence.Click += new System.EventHandler(this.OnRecurreneClck);
            // 
            // _btnOK
            // 
            this._btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._btnOK.Location = new System.Drawing.Point(494, 451);
            this._btnOK.Name = "_btnOK";
            this._btnOK.Size = new System.Drawing.Size(75, 23);
            this._btnOK.TabIndex = 15;
            this._btnOK.Text = "Save";
            this._btnOK.Click += new System.EventHandler(this.OnOkClick);
            // 
            // _lblEnd
            // 
            this._lblEnd.Location = new System.Drawing.Point(275, 39);
            this._lblEnd.Name = "_lblEnd";
            this._lblEnd.Size = new System.Drawing.Size(18, 18);
            this._lblEnd.TabIndex = 3;
            this._lblEnd.Text = "to";
            // 
            // _txtDescription
            // 
            this._txtDescription.Location = new System.Drawing.Point(92, 239);
            this._txtDescription.Name = "_txtDescription";
            this._txtDescription.Size = new System.Drawing.Size(348, 110);
            this._txtDescription.TabIndex = 10;
            this._txtDescription.UseOptimizedRendering = true;
            // 
            // _btnCancel
            // 
            this._btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._btnCancel.Location = new System.Drawing.Point(575, 451);
            this._btnCancel.Name = "_btnCancel";
            this._btnCancel.Size = new System.Drawing.Size(75, 23);
            this._btnCancel.TabIndex = 16;
            this._btnCancel.Text = "Cancel";
            // 
            // lbAttendees
            // 
            this.lbAttendees.Location = new System.Drawing.Point(7, 173);
            this.lbAttendees.Name = "lbAttendees";
            this.lbAttendees.Size = new System.Drawing.Size(55, 18);
            this.lbAttendees.TabIndex = 10;
            this.lbAttendees.Text = "Calendar";
            // 
            // _cboCalendars
            // 
            this._cboCalendars.Location = new System.Drawing.Point(92, 171);
            this._cboCalendars.Name = "_cboCalendars";
            this._cboCalendars.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this._cboCalendars.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this._cboCalendars.Size = new System.Drawing.Size(348, 20);
            this._cboCalendars.TabIndex = 8;
            this._cboCalendars.SelectedIndexChanged += new System.EventHandler(this.OnCalendarChanged);
            // 
            // _gbGuests
            // 
            this._gbGuests.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this._gbGuests.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this._gbGuests.Location = new System.Drawing.Point(459, 205);
            this._gbGuests.Name = "_gbGuests";
            this._gbGuests.Size = new System.Drawing.Size(191, 110);
            this._gbGuests.TabIndex = 13;
            this._gbGuests.TabStop = false;
            this._gbGuests.Text = "Guests";
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(7, 242);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(73, 18);
            this.label1.TabIndex = 11;
            this.label1.Text = "Description";
            // 
            // _btnAddGuests
            // 
            this._btnAddGuests.Location = new System.Drawing.Point(459, 321);
            this._btnAddGuests.Name = "_btnAddGuests";
            this._btnAddGuests.Size = new System.Drawing.Size(75, 23);
            this._btnAddGuests.TabIndex = 11;
            this._btnAddGuests.Text = "Add Guest";
            // 
            // _btnAddAttachment
            // 
            this._btnAddAttachment.Location = new System.Drawing.Point(459, 358);
            this._btnAddAttachment.Name = "_btnAddAttachment";
            this._btnAddAttachment.Size = new System.Drawing.Size(110, 23);
            this._btnAddAttachment.TabIndex = 13;
            this._btnAddAttachment.Text = "Add Attachment";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(7, 362);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(66, 13);
            this.label2.TabIndex = 15;
            this.label2.Text = "Attachments";
            // 
            // _pnlAttachmentText
            // 
            this._pnlAttachmentText.Location = new System.Drawing.Point(92, 360);
            this._pnlAttachmentText.Name = "_pnlAttachmentText";
            this._pnlAttachmentText.Size = new System.Drawing.Size(348, 20);
            this._pnlAttachmentText.TabIndex = 12;
            // 
            // _gbFollowUp
            // 
            this._gbFollowUp.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this._gbFollowUp.Location = new System.Drawing.Point(10, 87);
            this._gbFollowUp.Name = "_gbFollowUp";
            this._gbFollowUp.Size = new System.Drawing.Size(640, 75);
            this._gbFollowUp.TabIndex = 7;
            this._gbFollowUp.TabStop = false;
            this._gbFollowUp.Text = "";
            // 
            // _chkFollowUp
            // 
            this._chkFollowUp.AutoSize = true;
            this._chkFollowUp.ForeColor = System.Drawing.SystemColors.Highlight;
            this._chkFollowUp.Location = new System.Drawing.Point(16, 92);
            this._chkFollowUp.Name = "_chkFollowUp";
            this._chkFollowUp.Size = new System.Drawing.Size(73, 17);
            this._chkFollowUp.Text = "Follow Up";
            this._chkFollowUp.Properties.LookAndFeel.SkinName = LookAndFeel.SkinName;
            this._chkFollowUp.Properties.LookAndFeel.UseDefaultLookAndFeel = LookAndFeel.UseDefaultLookAndFeel;
            this._chkFollowUp.Properties.LookAndFeel.UseWindowsXPTheme = LookAndFeel.UseWindowsXPTheme;
            // 
            // _lblRepeats
            // 
            this._lblRepeats.AutoSize = true;
            this._lblRepeats.Location = new System.Drawing.Point(184, 65);
            this._lblRepeats.Name = "_lblRepeats";
            this._lblRepeats.Size = new System.Drawing.Size(50, 13);
            this._lblRepeats.TabIndex = 18;
            this._lblRepeats.Text = "Repeats:";
            // 
            // _lblWhere
            // 
            this._lblWhere.AutoSize = true;
            this._lblWhere.Location = new System.Drawing.Point(7, 208);
            this._lblWhere.Name = "_lblWhere";
            this._lblWhere.Size = new System.Drawing.Size(39, 13);
            this._lblWhere.TabIndex = 60;
            this._lblWhere.Text = "Where";
            // 
            // _txtWhere
            // 
            this._txtWhere.Location = new System.Drawing.Point(92, 205);
            this._txtWhere.Name = "_txtWhere";
            this._txtWhere.Size = new System.Drawing.Size(348, 20);
            this._txtWhere.TabIndex = 9;
            // 
            // _gbSMSReminder
            // 
            this._gbSMSReminder.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this._gbSMSReminder.Controls.Add(this._lblSmsSendTo);
            this._gbSMSReminder.Controls.Add(this._nudSMSInterval);
            this._gbSMSReminder.Controls.Add(this._cboSMSIntervalType);
            this._gbSMSReminder.Controls.Add(this._chkSMSReminder);
            this._gbSMSReminder.Location = new System.Drawing.Point(10, 389);
            this._gbSMSReminder.Name = "_gbSMSReminder";
            this._gbSMSReminder.Size = new System.Drawing.Size(640, 56);
            this._gbSMSReminder.TabIndex = 14;
            this._gbSMSReminder.TabStop = false;
            this._gbSMSReminder.Text = "SMS Reminder";
            // 
            // _lblSmsSendTo
            // 
            this._lblSmsSendTo.AutoSize = true;
            this._lblSmsSendTo.Location = new System.Drawing.Point(304, 24);
            this._lblSmsSendTo.Name = "_lblSmsSendTo";
            this._lblSmsSendTo.Size = new System.Drawing.Size(51, 13);
            this._lblSmsSendTo.TabIndex = 3;
            this._lblSmsSendTo.Text = "Send To:";
            // 
            // _nudSMSInterval
            // 
            this._nudSMSInterval.Location = new System.Drawing.Point(113, 22);
            this._nudSMSInterval.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this._nudSMSInterval.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this._nudSMSInterval.Name = "_nudSMSInterval";
            this._nudSMSInterval.Size = new System.Drawing.Size(46, 20);
            this._nudSMSInterval.TabIndex = 1;
            this._nudSMSInterval.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // _cboSMSIntervalType
            // 
            this._cboSMSIntervalType.Location = new System.Drawing.Point(166, 21);
            this._cboSMSIntervalType.Name = "_cboSMSIntervalType";
            this._cboSMSIntervalType.Size = new System.Drawing.Size(121, 21);
            this._cboSMSIntervalType.TabIndex = 2;
            // 
            // _chkSMSReminder
            // 
            this._chkSMSReminder.AutoSize = true;
            this._chkSMSReminder.Location = new System.Drawing.Point(10, 23);
            this._chkSMSReminder.Name = "_chkSMSReminder";
            this._chkSMSReminder.Size = new System.Drawing.Size(97, 17);
            this._chkSMSReminder.TabIndex = 0;
            this._chkSMSReminder.Text = "SMS Reminder";
            // 
            // AppointmentEditForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(663, 490);
            this.Controls.Add(this._gbSMSReminder);
            this.Controls.Add(this._txtWhere);
            this.Controls.Add(this._lblWhere);
            this.Controls.Add(this._lblRepeats);
            this.Controls.Add(this._chkFollowUp);
            this.Controls.Add(this._gbFollowUp);
            this.Controls.Add(this._pnlAttachmentText);
            this.Controls.Add(this.label2);
            this.Controls.Add(this._btnAddAttachment);
            this.Controls.Add(this._btnAddGuests);
            this.Controls.Add(this.label1);
            this.Controls.Add(this._gbGuests);
            this.Controls.Add(this.lbAttendees);
            this.Controls.Add(this._lblEnd);
            this.Controls.Add(this._chkAllDay);
            this.Controls.Add(this._teEnd);
            this.Controls.Add(this._teStart);
            this.Controls.Add(this._deEnd);
            this.Controls.Add(this._deStart);
            this.Controls.Add(this._lblStart);
            this.Controls.Add(this._txtSubject);
            this.Controls.Add(this._lblSubject);
            this.Controls.Add(this._btnRecurrence);
            this.Controls.Add(this._btnCancel);
            this.Controls.Add(this._btnOK);
            this.Controls.Add(this._txtDescription);
            this.Controls.Add(this._cboCalendars);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "AppointmentEditForm";
            this.Text = "Evolve";
            ((System.ComponentModel.ISupportInitialize)(this._chkAllDay.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._teEnd.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._teStart.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._deEnd.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._deEnd.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._deStart.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._deStart.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._txtSubject.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._txtDescription.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._cboCalendars.Properties)).EndInit();
            this._gbFollowUp.ResumeLayout(false);
            this._gbFollowUp.PerformLayout();
            this._gbSMSReminder.ResumeLayout(false);
            this._gbSMSReminder.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._nudSMSInterval)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }




}

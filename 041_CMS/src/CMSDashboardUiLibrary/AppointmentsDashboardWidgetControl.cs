/*
 * Two dashboard WinForms controls each build a DevExpress grid in code and keep it in step with
 * business notifications. One lists the logged-on user's default-calendar appointments for the
 * next five days, grouped by start date. The other lists the user's call logs with status
 * NotTaken, with a checkbox that marks one as Returned. Each control's LoadData wraps every
 * business object in a small binding class, collects them in a BindingList and makes that the
 * grid's data source. A nested EventSink, registered in the constructor and unregistered in
 * Dispose, relays CREATE, UPDATE and DELETE notifications to the Add, Update and Delete methods
 * through Control.Invoke, so the list is changed on the control's thread. Those three methods cast
 * the BindingList that LoadData set, so LoadData has to run before notifications arrive.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraScheduler;
using CMS.Business.CallLog;
using CMS.Business.Util;
using CMS.Dashboard.Ui;
using CMS.Diary.Calendar.Shared;
using CMS.Diary.Calendar.Ui;
using CMS.Ui.Calendar;
using CMS.Ui.CallLog.Wizards;
using CMS.Ui.Forms.Calendar;
using CMS.Ui.Notification;
using CMS.Ui.Util;

namespace CMSDashboardUiLibrary
{
    /// <summary>
    /// Shows appointments as single-click hyperlink rows under a group row per start date.
    /// Recurring appointments are expanded into their occurrences, and clicking a row opens the
    /// appointment editor for it.
    /// </summary>
    public class AppointmentsDashboardWidgetControl : UserControl
    {
        #region Constructors

        /// <summary>
        /// The grid and its one view are built once in the constructor. LoadData replaces only the
        /// data source, so columns, grouping and handlers set up here last for the life of the
        /// control.
        /// </summary>
        GridControl control = null;
        private GridView view = null;

        /// <summary>
        /// Builds the grid in a fixed order: the view options, the Subject hyperlink column, the
        /// StartDate column, grouping on StartDate, then the style handlers. Only after that does
        /// it create and register the notification sink, so a notification can never reach a grid
        /// that is half built.
        /// </summary>
        public AppointmentsDashboardWidgetControl()
        {
            InitializeComponent();

            this.control = new GridControl();
            this.control.Dock = DockStyle.Fill;
   
            this.view = new GridView();
            this.view.OptionsView.ShowGroupPanel = false;
            this.view.OptionsView.ShowColumnHeaders = false;
            this.view.OptionsView.ShowIndicator = false;            
            this.view.OptionsView.ShowVerticalLines = DevExpress.Utils.DefaultBoolean.False;
            this.view.OptionsView.ShowHorizontalLines = DevExpress.Utils.DefaultBoolean.False;
            this.view.OptionsSelection.EnableAppearanceFocusedRow = false;

            this.control.MainView = this.view;
            this.control.ViewCollection.AddRange(new BaseView[] { this.view }); 
            this.view.GridControl = this.control;

            //
            // New Column
            //
            GridColumn subjectColumn = this.view.Columns.AddField("Subject");

            // SingleClick lets one click on a Subject cell raise OpenLink. HyperlinkEdit_OpenLink
            // then turns that click into opening the appointment editor.
            RepositoryItemHyperLinkEdit hyperLink = new RepositoryItemHyperLinkEdit();
            hyperLink.OpenLink += new OpenLinkEventHandler(this.HyperlinkEdit_OpenLink);
            hyperLink.SingleClick = true; 

            this.control.RepositoryItems.Add(hyperLink);           
            subjectColumn.ColumnEdit = hyperLink;

            subjectColumn.Visible = true;
            subjectColumn.OptionsColumn.AllowEdit = true;
            subjectColumn.Caption = "Subject";
            subjectColumn.AppearanceCell.Options.UseTextOptions = true;
            subjectColumn.AppearanceCell.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            subjectColumn.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            subjectColumn.UnboundType = DevExpress.Data.UnboundColumnType.String;


            // StartDate reads the binding's StartDate property. It is used as the grouping key
            // below rather than as a column the user reads.
            GridColumn dateColumn = this.view.Columns.AddField("StartDate");
            dateColumn.Visible = true;

            dateColumn.OptionsColumn.AllowEdit = false;
            dateColumn.Caption = "Date";
            dateColumn.AppearanceCell.Options.UseTextOptions = true;
            dateColumn.AppearanceCell.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            dateColumn.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            dateColumn.UnboundType = DevExpress.Data.UnboundColumnType.DateTime;

            this.Controls.Add(this.control);
            this.view.Columns.Add(subjectColumn);


            // Six pixels of padding on every side of each cell spaces out the rows, since no grid
            // lines are drawn.
            this.view.UserCellPadding = new Padding(6);
            view.FocusRectStyle = DrawFocusRectStyle.None; 
            
            //
            // Setup grouping
            //
            this.view.Columns["StartDate"].GroupIndex = 0;
            // Custom format type lets the date pattern below set the group row's text. The
            // view-level format shows the image slot, then the formatted group value {1} and the
            // summary text {2}.
            this.view.Columns["StartDate"].GroupFormat.FormatType = DevExpress.Utils.FormatType.Custom;            
            view.GroupFormat = "[#image]{1} {2}";
            // The group value is shown as the full weekday name followed by the two-digit day and
            // month.
            this.view.Columns["StartDate"].GroupFormat.FormatString = "dddd dd/MM";

            //
            // Subclass to handle custom drawing group row
            //
            this.view.CustomDrawGroupRow += OnCustomDrawGroupRow;
            this.view.GroupLevelStyle += View_GroupLevelStyle;
            this.view.RowStyle += OnRowStyle;

            // Makes the grid build its internal view state now, before any data source is set, so
            // that the group expansion and binding that follow act on an initialized view.
            this.control.ForceInitialize();

            this.view.ExpandAllGroups();
          
            //
            // Bind to notification events
            //
            this.eventSink = new EventSink(this, System.Threading.SynchronizationContext.Current); 
            // From here on, appointment notifications can call AddAppointment, UpdateAppointment
            // and DeleteAppointment. The sink keeps the SynchronizationContext that was current
            // when the control was built.
            this.eventSink.Register();
        }

        private void View_GroupLevelStyle(object sender, GroupLevelStyleEventArgs e)
        {
            e.LevelAppearance.BackColor = Color.White;
        }

        private void OnRowStyle(object sender, RowStyleEventArgs e)
        {
            e.Appearance.BackColor = Color.White;
        }

        private void OnCustomDrawGroupRow(object sender, DevExpress.XtraGrid.Views.Base.RowObjectCustomDrawEventArgs e)
        {
            e.Appearance.BackColor = Color.White;
            e.Appearance.BackColor2 = Color.White;
        }

        /// <summary>
        /// Write-only property that switches the outer control border and the grid view border
        /// together, so the two never disagree.
        /// </summary>
        public bool DisplayBorders
        {
            set
            {
                this.BorderStyle = value ? BorderStyle.FixedSingle : BorderStyle.None;
                this.view.BorderStyle = value ? DevExpress.XtraEditors.Controls.BorderStyles.Default : DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;                                
            }
        }

        /// <summary>
        /// Queries the session through RetrieveAppointments and rebuilds the whole list. It then
        /// expands every group so all days' appointments are visible after the rebind.
        /// </summary>
        public void LoadData()
        {
            BindingList<DiaryAppointmentBinding> items = new BindingList<DiaryAppointmentBinding>();

            foreach (IDiaryAppointment appointment in RetrieveAppointments())            
            {
                items.Add(new DiaryAppointmentBinding(appointment));
            }    

            this.control.DataSource = items;
            view.ExpandAllGroups(); 
        }

        /// <summary>
        /// Binds a list the caller supplies, without querying the session and without expanding
        /// groups. An empty list leaves the grid with no rows.
        /// </summary>
        public void LoadData(List<IDiaryAppointment> appointments)
        {
            BindingList<DiaryAppointmentBinding> items = new BindingList<DiaryAppointmentBinding>();

            foreach (IDiaryAppointment appointment in appointments)
            {
                items.Add(new DiaryAppointmentBinding(appointment));
            }

            this.control.DataSource = items;
        }

        /// <summary>
        /// Appends to the BindingList that LoadData bound and then refreshes, so the new row is
        /// grouped and placed with the others. The appointment's date is not checked against the
        /// five-day window.
        /// </summary>
        public void AddAppointment(IDiaryAppointment appointment)
        {
            (this.view.DataSource as BindingList<DiaryAppointmentBinding>).Add(new DiaryAppointmentBinding(appointment));
            this.control.RefreshDataSource();
        }

        /// <summary>
        /// Matches on ID, updates only the first matching row in place, and then refreshes. If no
        /// row matches, only the refresh happens.
        /// </summary>
        public void UpdateAppointment(IDiaryAppointment appointment)
        {
            foreach (DiaryAppointmentBinding item in (this.view.DataSource as BindingList<DiaryAppointmentBinding>))
            {
                if (item.Appointment.ID == appointment.ID)
                {
                    item.Subject = appointment.Name;
                    item.StartDate = appointment.StartDate; 
                    item.Appointment = appointment;
                    break;
                }
            }
            this.control.RefreshDataSource();
        }

        /// <summary>
        /// The match is removed only after the loop ends, because removing from the BindingList
        /// inside the foreach would invalidate its enumerator. With no match, the list and grid are
        /// left untouched.
        /// </summary>
        public void DeleteAppointment(IDiaryAppointment appointment)
        {
            DiaryAppointmentBinding item = null;

            foreach (DiaryAppointmentBinding binding in (this.view.DataSource as BindingList<DiaryAppointmentBinding>))
            {
                if (binding.Appointment.ID == appointment.ID)
                {
                    item = binding;
                    break;
                }
            }

            if (item != null)
            {
                (this.view.DataSource as BindingList<DiaryAppointmentBinding>).Remove(item);
                this.control.RefreshDataSource();
            }
        }

        /// <summary>
        /// Turns the clicked row into its appointment. It loads every calendar the logged-on user
        /// has, passes them to AppointmentEditForm, and shows the form in the MDI container without
        /// waiting for it.
        /// </summary>
        private void HyperlinkEdit_OpenLink(object sender, OpenLinkEventArgs e)
        {
            BindingList<DiaryAppointmentBinding> data = this.control.DataSource as BindingList<DiaryAppointmentBinding>;

            int rowHandle = view.GetSelectedRows()[0];
            // With grouping on, grid row handles are not list positions (group rows have their own
            // handles). GetDataSourceRowIndex maps the handle back to the BindingList index before
            // the list is indexed.
            DiaryAppointmentBinding item = data[this.view.GetDataSourceRowIndex(rowHandle)]; 
            IDiaryCalendarMgmtSession mgmt = SessionResolver.Resolve<IDiaryCalendarMgmtSession>("DiaryCalendarMgmtSession");
            List<IDiaryUserCalendar> calendars = mgmt.GetCalendarsForUser(Authentication.Instance.LoggedOnUser.ID);
            
            AppointmentEditForm eventForm = new AppointmentEditForm(item.Appointment, calendars);
            AppointmentFormMDIHelper.ShowInMDIContainer(eventForm);
           
        }

        /// <summary>
        /// Holds the user's default calendar ID from the most recent RetrieveAppointments call. It
        /// stays 0 until the parameterless LoadData has run.
        /// </summary>
        public int CalendarId { get; private set; }

        /// <summary>
        /// Fetches the default calendar's appointments from the start of the UTC day up to five
        /// days from now. It swaps each recurring master for its occurrences in a five-day interval
        /// that starts at local start of day, then sorts the result with DiaryAppointmentComparer.
        /// For example, a one-off A plus a daily B that occurs five times in range becomes A plus
        /// five B occurrences, and B's master is gone.
        /// </summary>
        private List<IDiaryAppointment> RetrieveAppointments()
        {
            AppointmentUiController controller = new AppointmentUiController();
            IDiaryCalendarMgmtSession session = SessionResolver.Resolve<IDiaryCalendarMgmtSession>("DiaryCalendarMgmtSession");
            int defaultCalendarId = session.GetDefaultCalendarIdForUser(Authentication.Instance.LoggedOnUser.ID);
            this.CalendarId = defaultCalendarId;
            List<int> calendarsId = new List<int>();
            calendarsId.Add(defaultCalendarId);

            //
            // Get all appointments for default user calendar
            // Range is 5 days
            //
            List<IDiaryAppointment> allAppointments = session.GetAppointments(DateTimeUtil.StartOfUtcDay(DateTime.Now), DateTime.Now.AddDays(5), calendarsId);
            
            //
            // Get repeating appointments
            //
            List<IDiaryAppointment> repeatingAppointments = new List<IDiaryAppointment>();

            TimeInterval interval = new TimeInterval(DateTimeUtil.StartOfDay(DateTime.Now), DateTime.Now.AddDays(5));

            // Occurrences go into a separate list rather than into allAppointments, because adding
            // to the list being enumerated would break the foreach.
            foreach (IDiaryAppointment appointmentInfo in allAppointments)
            {
                if (appointmentInfo.RecurrencePattern != null)
                {
                    List<IDiaryAppointment> occurrences = controller.GetOccurrences(appointmentInfo, interval);

                    foreach (IDiaryAppointment occurrence in occurrences)
                    {
                        repeatingAppointments.Add(occurrence);
                    }
                }
            }

            //
            // Strip out all the repeating appointments
            //
            for (int index = allAppointments.Count; index > 0; index--)
            {
                // The loop runs backwards so RemoveAt does not shift the items still to be
                // checked. With three items, index goes 3, 2, 1 and checks elements 2, 1, 0.
                if (allAppointments[index - 1].RecurrencePattern != null)
                {
                    allAppointments.RemoveAt(index - 1);
                }
            }

            //
            // Add all repeating appointments
            //
            allAppointments.AddRange(repeatingAppointments);
          
            //
            // Sort remaining and repeating appointments
            //
            allAppointments.Sort(new DiaryAppointmentComparer());

            return allAppointments;
        }

        #endregion

        #region Notifications...

        /// <summary>
        /// Receives business notifications for diary appointments and hands them to the owning
        /// control. A cookie of -1 means Register has not run.
        /// </summary>
        private class EventSink : UiEventSink
        {
            int cookie = -1;
            private AppointmentsDashboardWidgetControl control = null;

            public EventSink(AppointmentsDashboardWidgetControl control, SynchronizationContext context) : base(context)
            {
                this.control = control;
            }

            public void Register()
            {
                // Subscribes to the DIARYAPPOINTMENT notification class and keeps the returned
                // cookie, which Unregister needs.
                cookie = BusinessAdapter.Instance.Notification.Register(this, CMS.Business.Notification.NotificationClass.DIARYAPPOINTMENT.ToString(), CMS.Business.Notification.NotificationType.None);
            }

            /// <summary>
            /// Unregisters only if Register stored a cookie.
            /// </summary>
            public void Unregister()
            {
                if (cookie != -1)
                {
                    BusinessAdapter.Instance.Notification.Unregister(cookie);
                }
            }

            /// <summary>
            /// Ignores any event whose object is not an IDiaryAppointment, and any event type other
            /// than the three listed. Invoke runs the matching method on the control's thread and
            /// blocks the notifying thread until that method returns.
            /// </summary>
            public override void OnUiEvent(CMS.Business.Notification.ObjectEventArgs e)
            {
                IDiaryAppointment appointment = e.EventObject as IDiaryAppointment;

                if (appointment == null)
                { // Not domain class related to ui
                    return;
                }

                switch (e.EventType)
                {
                    case CMS.Business.Notification.NotificationType.CREATE:
                        control.Invoke(new System.Action<IDiaryAppointment>(this.control.AddAppointment), appointment);
                        break;
                    case CMS.Business.Notification.NotificationType.UPDATE:
                        control.Invoke(new System.Action<IDiaryAppointment>(this.control.UpdateAppointment), appointment);
                        break;
                    case CMS.Business.Notification.NotificationType.DELETE:
                        control.Invoke(new System.Action<IDiaryAppointment>(this.control.DeleteAppointment), appointment);
                        break;
                }
            }
        }

        #endregion

        #region data member...
        /// <summary>
        /// Created and registered in the constructor, and unregistered in Dispose.
        /// </summary>
        private EventSink eventSink = null;
        #endregion

        #region IDisposable...

        /// <summary>
        /// The sink is unregistered first, before the base disposal, so that no later notification
        /// calls Invoke on a disposed control. This runs whether disposing is true or false.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Unregister
            this.eventSink.Unregister();

            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }        
        private System.ComponentModel.IContainer components = null;

        #endregion

        #region Windows Form Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // UserControl1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "UserControl1";
            this.Size = new System.Drawing.Size(203, 150);
            this.ResumeLayout(false);

        }
        #endregion
    }

    /// <summary>
    /// Row object for the appointments grid. Subject holds display text built once at construction,
    /// and StartDate keeps the appointment's start value as given, which is used for grouping.
    /// </summary>
    class DiaryAppointmentBinding
    {
        public DiaryAppointmentBinding(IDiaryAppointment appointment)
        {
            this.Appointment = appointment;
            this.Subject = this.ToDisplayText(appointment);
            this.StartDate = appointment.StartDate; 
        }

        public IDiaryAppointment Appointment { get; set; }
        public string Subject { get; set; }
        public DateTime StartDate { get; set; }

        /// <summary>
        /// Builds the local start time and the local end time in the HourMin custom pattern, joined
        /// by " - ". After them come six spaces and the appointment's subject.
        /// </summary>
        private string ToDisplayText(IDiaryAppointment appointmentInfo)
        {
            StringBuilder display = new StringBuilder();
            //
            // Convert UTC to local
            //
            display.Append(CMS.Business.Util.DateTimeUtil.ToLocalDt(appointmentInfo.StartDate).ToString(CMS.Business.Util.DateTimeUtil.GetCustomFormat(CMS.Business.Util.CMSDateTimePattern.HourMin)));
            display.Append(" - ");
            display.Append(CMS.Business.Util.DateTimeUtil.ToLocalDt(appointmentInfo.EndDate).ToString(CMS.Business.Util.DateTimeUtil.GetCustomFormat(CMS.Business.Util.CMSDateTimePattern.HourMin)));
            display.Append("      ");
            display.Append(appointmentInfo.Subject);

            return display.ToString();
        }
    }
}

namespace CMSDashboardUiLibrary
{
    /// <summary>
    /// Lists the logged-on user's call logs with a Returned checkbox and a hyperlink Subject
    /// column. It reports the row count to its owning widget's caption.
    /// </summary>
    public class CallLogDashboardWidgetControl : UserControl
    {
        #region Constructors

        GridControl control = null;
        private GridView view = null;

        /// <summary>
        /// Builds the Returned, Name, Date and From columns. It then registers the CALLLOG
        /// notification sink, so Add, Update and Delete calls expect LoadData to have run first.
        /// </summary>
        public CallLogDashboardWidgetControl(IDashboardWidget widget)
        {
            InitializeComponent();

            this.widget = widget;

            this.control = new GridControl();
            this.control.Dock = DockStyle.Fill;

            this.view = new GridView();
            this.view.OptionsView.ShowGroupPanel = false;
            this.view.OptionsView.ShowColumnHeaders = true;
            this.view.OptionsView.ShowIndicator = false;
            this.view.OptionsView.ShowVerticalLines = DevExpress.Utils.DefaultBoolean.False;
            this.view.OptionsView.ShowHorizontalLines = DevExpress.Utils.DefaultBoolean.False;
            this.view.OptionsSelection.EnableAppearanceFocusedRow = false;
            this.view.FocusRectStyle = DrawFocusRectStyle.None;

            this.control.MainView = this.view;
            this.control.ViewCollection.AddRange(new BaseView[] { this.view });

            this.view.GridControl = this.control;

            //
            // New Column
            //
            RepositoryItemCheckEdit returnedEdit = new RepositoryItemCheckEdit();
            // Every checkbox change in the Returned column reaches OnChecked, including the change
            // OnChecked makes itself when it clears the box.
            this.control.RepositoryItems.Add(returnedEdit);
            returnedEdit.CheckedChanged += this.OnChecked;

            GridColumn returnedColumn = this.view.Columns.AddField("Returned");
            returnedColumn.Visible = true;
            // A fixed 20-pixel column with an empty caption holds only the checkbox.
            returnedColumn.Width = 20;
            returnedColumn.OptionsColumn.AllowEdit = true;
            returnedColumn.ColumnEdit = returnedEdit;
            returnedColumn.Caption = string.Empty;
            returnedColumn.OptionsColumn.FixedWidth = true;
            returnedColumn.AppearanceHeader.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            returnedColumn.UnboundType = DevExpress.Data.UnboundColumnType.Boolean;

            GridColumn nameColumn = this.view.Columns.AddField("Name");

            // Black link colour makes the Subject links look like plain text, and a single click
            // opens the call log wizard through OnLinkClicked.
            RepositoryItemHyperLinkEdit hyperLink = new RepositoryItemHyperLinkEdit();
             hyperLink.LinkColor = System.Drawing.Color.Black;
            hyperLink.OpenLink += new OpenLinkEventHandler(this.OnLinkClicked);

            hyperLink.SingleClick = true;

            this.control.RepositoryItems.Add(hyperLink);
            nameColumn.ColumnEdit = hyperLink;

            nameColumn.Visible = true;
            nameColumn.OptionsColumn.AllowEdit = true;
            nameColumn.Caption = "Subject";
            nameColumn.AppearanceCell.Options.UseTextOptions = true;
            nameColumn.AppearanceCell.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Default;
            nameColumn.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Default;
            nameColumn.UnboundType = DevExpress.Data.UnboundColumnType.String;

            this.view.Columns.Add(nameColumn);
            //
            // Date column
            //
            GridColumn dateColumn = this.view.Columns.AddField("Date");
            dateColumn.Visible = true;
            dateColumn.OptionsColumn.AllowEdit = false;
            dateColumn.Caption = "Date";
            dateColumn.AppearanceCell.Options.UseTextOptions = true;
            dateColumn.AppearanceCell.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Default;
            dateColumn.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Default;
            dateColumn.UnboundType = DevExpress.Data.UnboundColumnType.DateTime;

            //
            // From column
            //
            GridColumn fromColumn = this.view.Columns.AddField("From");
            fromColumn.Visible = true;
            fromColumn.OptionsColumn.AllowEdit = false;
            fromColumn.Caption = "From";
            fromColumn.AppearanceCell.Options.UseTextOptions = true;
            fromColumn.AppearanceCell.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Default;
            fromColumn.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Default;
            fromColumn.UnboundType = DevExpress.Data.UnboundColumnType.String;

            // Six pixels of padding on each side of every cell, matching the appointments widget.
            this.view.UserCellPadding = new Padding(6);

            // The grid is initialized before being added to the control and before any data source
            // is set.
            control.ForceInitialize();
            this.Controls.Add(this.control);

            //
            // Bind to notification events
            //
            this.eventSink = new EventSink(this, System.Threading.SynchronizationContext.Current);
            this.eventSink.Register();
        }

        /// <summary>
        /// Sets the outer control border and the grid view border together.
        /// </summary>
        public bool DisplayBorders
        {
            set
            {
                this.BorderStyle = value ? BorderStyle.FixedSingle : BorderStyle.None;
                this.view.BorderStyle = value ? DevExpress.XtraEditors.Controls.BorderStyles.Default : DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            }
        }

        /// <summary>
        /// Loads the user's NotTaken call logs from the session and binds them. It reports the
        /// count to the widget, so three logs give the caption "Call Logs (3)".
        /// </summary>
        public void LoadData()
        {
            CallLogMgmtSession session = SessionResolver.Resolve<CallLogMgmtSession>("CallLogMgmtSession");
            ArrayList callLogs = IteratorUtil.GetAllAndRelease(session.GetAllCallLogs(Authentication.Instance.LoggedOnUser, CallLogStatus.NotTaken));

            BindingList<CallLogBindingInfo> items = new BindingList<CallLogBindingInfo>();
            this.Controls.Add(this.control);

            foreach (CallLogInfo callLogInfo in callLogs)
            {
                items.Add(new CallLogBindingInfo(callLogInfo));
            }

            this.control.DataSource = items;

            if (this.widget != null)
            {
                (this.widget as CallLogDashboardWidget).CaptionChanged(string.Format("Call Logs ({0})", items.Count));
            }
        }

        /// <summary>
        /// Binds a supplied list and updates the caption with its count, the same as the
        /// parameterless overload but without querying the session.
        /// </summary>
        public void LoadData(List<CallLogInfo> callLogs)
        {
            BindingList<CallLogBindingInfo> items = new BindingList<CallLogBindingInfo>();

            foreach (CallLogInfo callLogInfo in callLogs)
            {
                items.Add(new CallLogBindingInfo(callLogInfo));
            }

            this.control.DataSource = items;

            if (this.widget != null)
            {
                (this.widget as CallLogDashboardWidget).CaptionChanged(string.Format("Call Logs ({0})", items.Count));
            }
        }

        /// <summary>
        /// Appends to the bound BindingList and refreshes. The widget caption count is not changed
        /// here.
        /// </summary>
        public void AddCallLog(CallLogInfo callLog)
        {
            (this.view.DataSource as BindingList<CallLogBindingInfo>).Add(new CallLogBindingInfo(callLog));
            this.control.RefreshDataSource();
        }

        /// <summary>
        /// Finds the first row with the same ID and refreshes its name, Returned flag and call log.
        /// When this is reached through EventSink, Returned call logs have already been filtered
        /// out, so Returned is set false.
        /// </summary>
        public void UpdateCallLog(CallLogInfo callLog)
        {
            foreach (CallLogBindingInfo item in (this.view.DataSource as BindingList<CallLogBindingInfo>))
            {
                if (item.CallLog.ID == callLog.ID)
                {
                    item.Name = callLog.Name;
                    item.Returned = callLog.Status == CallLogStatus.Returned; 
                    item.CallLog = callLog;
                    break;
                }
            }
            this.control.RefreshDataSource();
        }

        /// <summary>
        /// Finds the matching row first and removes it after the loop, because removing inside the
        /// foreach would invalidate the enumerator. With no match, nothing changes.
        /// </summary>
        public void DeleteCallLog(CallLogInfo callLog)
        {
            CallLogBindingInfo item = null;

            foreach (CallLogBindingInfo binding in (this.view.DataSource as BindingList<CallLogBindingInfo>))
            {
                if (binding.CallLog.ID == callLog.ID)
                {
                    item = binding;
                    break;
                }
            }

            if (item != null)
            {
                (this.view.DataSource as BindingList<CallLogBindingInfo>).Remove(item);
                this.control.RefreshDataSource();
            }
        }

        /// <summary>
        /// Maps the selected row handle to its list index and opens CallLogWizard for that call log
        /// as a modal dialog, centred on its parent.
        /// </summary>
        private void OnLinkClicked(object sender, OpenLinkEventArgs e)
        {
            BindingList<CallLogBindingInfo> data = this.control.DataSource as BindingList<CallLogBindingInfo>;

            int rowHandle = view.GetSelectedRows()[0];
            CallLogBindingInfo item = data[this.view.GetDataSourceRowIndex(rowHandle)];
            CallLogInfo callLogInfo = item.CallLog;
            CallLogWizard wizard = new CallLogWizard(callLogInfo);
            wizard.StartPosition = FormStartPosition.CenterParent;

            wizard.ShowDialog();
        }

        /// <summary>
        /// Marks the selected call log Returned once the user confirms. If the user answers No, the
        /// box is cleared, which raises CheckedChanged again with Checked false and ends at the
        /// early return below.
        /// </summary>
        private void OnChecked(object sender, EventArgs e)
        {
            BindingList<CallLogBindingInfo> data = this.control.DataSource as BindingList<CallLogBindingInfo>;

            // Clearing the box never changes a call log's status; only checking it does.
            if (!(sender as DevExpress.XtraEditors.CheckEdit).Checked)
            {
                return;
            }

            // Grid row handles are mapped to BindingList indexes with GetDataSourceRowIndex before
            // the list is indexed.
            int rowHandle = view.GetSelectedRows()[0];
            CallLogBindingInfo item = data[this.view.GetDataSourceRowIndex(rowHandle)];
            CallLogInfo callLogInfo = item.CallLog;

            // The confirmation box uses the current domain name as its title.
            if (MessageBox.Show("Are you sure this Call Log has been Returned?", CMS.Business.Domain.DomainManager.Instance.Domain, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
            {
                (sender as DevExpress.XtraEditors.CheckEdit).Checked = false; 
                return; 
            }

            callLogInfo.Status = CallLogStatus.Returned;

            BusinessAdapter.Instance.CallLog.UpdateCallLog(callLogInfo, Authentication.Instance.LoggedOnUser);
            // The update is saved, then broadcast as a local CALLLOG UPDATE. EventSink ignores
            // Returned call logs, so that broadcast does not reach UpdateCallLog here. The row is
            // therefore removed directly from the list, using the same mapped index.
            EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(CMS.Business.Notification.NotificationClass.CALLLOG, CMS.Business.Notification.NotificationType.UPDATE, callLogInfo));

            //
            // Remove row
            //
                data.Remove(data[this.view.GetDataSourceRowIndex(rowHandle)]);
        }

        #endregion

        #region Notifications...

        /// <summary>
        /// Receives CALLLOG notifications and passes the relevant ones to the owning control. A
        /// cookie of -1 means Register has not run.
        /// </summary>
        private class EventSink : UiEventSink
        {
            int cookie = -1;
            private CallLogDashboardWidgetControl control = null;

            public EventSink(CallLogDashboardWidgetControl control, SynchronizationContext context)
                : base(context)
            {
                this.control = control;
            }

            public void Register()
            {
                // Subscribes to the CALLLOG class and keeps the cookie that Unregister needs.
                cookie = BusinessAdapter.Instance.Notification.Register(this, CMS.Business.Notification.NotificationClass.CALLLOG.ToString(), CMS.Business.Notification.NotificationType.None);
            }

            public void Unregister()
            {
                if (cookie != -1)
                {
                    BusinessAdapter.Instance.Notification.Unregister(cookie);
                }
            }

            /// <summary>
            /// Drops any event whose object is not a CallLogInfo, whose status is Returned, or
            /// whose To user is not the logged-on user. The rest are run on the control's thread
            /// through Invoke, by event type.
            /// </summary>
            public override void OnUiEvent(CMS.Business.Notification.ObjectEventArgs e)
            {
                CallLogInfo callInfo = e.EventObject as CallLogInfo;

                if ((callInfo == null) || (callInfo.Status == CallLogStatus.Returned) || callInfo.To.ID != Authentication.Instance.LoggedOnUser.ID)
                { // Not domain class related to ui
                    return;
                }

                switch (e.EventType)
                {
                    case CMS.Business.Notification.NotificationType.CREATE:
                        control.Invoke(new System.Action<CallLogInfo>(this.control.AddCallLog), callInfo);
                        break;
                    case CMS.Business.Notification.NotificationType.UPDATE:
                        control.Invoke(new System.Action<CallLogInfo>(this.control.UpdateCallLog), callInfo);
                        break;
                    case CMS.Business.Notification.NotificationType.DELETE:
                        control.Invoke(new System.Action<CallLogInfo>(this.control.DeleteCallLog), callInfo);
                        break;
                }
            }
        }

        #endregion

        #region data member...
        /// <summary>
        /// The sink is created in the constructor and unregistered in Dispose.
        /// </summary>
        private EventSink eventSink = null;
        /// <summary>
        /// The widget may be null; LoadData updates the caption only when it is set.
        /// </summary>
        private IDashboardWidget widget = null;
        #endregion

        #region IDisposable...

        /// <summary>
        /// Unregisters the sink before base disposal, so notifications stop before the control goes
        /// away.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Unregister
            this.eventSink.Unregister();

            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private System.ComponentModel.IContainer components = null;

        #endregion

        #region Windows Form Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // UserControl1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "UserControl1";
            this.Size = new System.Drawing.Size(203, 150);
            this.ResumeLayout(false);

        }
        #endregion

        
    }
}

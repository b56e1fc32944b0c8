/*
 * A WinForms panel that shows one user's timesheet entries for a single day in a scheduler
 * control, lets the user create and edit entries through a data-driven dialog, and builds a
 * context menu from the current selection. Changing CurrentDate or User calls UpdateData, which
 * clears the scheduler and refills it with that day's entries, fetched from the business layer and
 * sorted. The constructor must run InitializeComponent before CustomInitializeComponent, because
 * the latter configures the scheduler the designer creates and registers a notification sink,
 * whose cookie Dispose later unregisters. TimesheetEventSink drops notifications for other types
 * or days and passes create, delete and update events to the panel's thread through Invoke.
 */
namespace CMS.Ui.Diary.Beta.Forms
{
	using System;
	using System.Drawing;
	using System.Collections;
	using System.ComponentModel;
	using System.Windows.Forms;
	using CMS.Ui.Controls;
	using CMS.Ui.Forms;
	using CMS.Ui.Diary.Beta.Features;
	using CMS.Ui.DataDriven.Forms;
	using CMS.Ui.MenuCommands;
	using CMS.Ui.Notification;
	using CMS.Ui.Preference;
	using CMS.Ui.Timesheet;
	using CMS.Ui.Timesheet.Scheduler;
  using CMS.Ui.Timesheet.MenuCommands;
  using CMS.Ui.Util;

  using CMS.Config;
  using CMS.Business;
  using CMS.Business.Domain;
  using CMS.Business.Util;
  using CMS.Business.Exceptions;
  using CMS.Business.Case;
  using CMS.Business.User;
  using CMS.Business.Timesheet;
  using CMS.Business.DataDriven;
  using CMS.Business.DataDriven.Timesheet;
  using CMS.Business.Notification;

	internal class TimesheetFeatureEditCalendarPanel : OutlookBarFormPanel, ITimesheetFeatureCalender
	{
    [field: NonSerialized]
    public event TimesheetEventHandler OnPopup;
    [field: NonSerialized]
    public event EventHandler OnTimesheetDoubleClick;

    #region Properties
    public DateTime CurrentDate
    {
      get { return currentDate; }
      set
      {
        // The value is cut to midnight before comparing, so setting 14:30 on the day already shown
        // changes nothing and triggers no reload.
        if (currentDate.Ticks != DateTimeUtil.StartOfDay(value).Ticks)
        {
          currentDate = DateTimeUtil.StartOfDay(value);
          UpdateData();
        }
      }
    }
    public IUserInfo User
    {
      get { return userInfo; }
      set
      {
        // The first assignment always reloads; after that a reload happens only when the ID
        // differs, and another object with the same ID is not stored.
        if (userInfo == null || userInfo.ID != value.ID)
        {
          userInfo = value;
          UpdateData();
        }
      }
    }
    public TimesheetUsers CurrentUser
    {
      get { return currentUser; }
      set { currentUser = value; }
    }
    public TimesheetViews CurrentView
    {
      get { return currentView; }
      set { currentView = value; }
    }
    public TimesheetInfo SelectedTimesheet
    {
      get
      {
        // Only the first selected appointment is considered, and null is returned unless that
        // entry is confirmed.
        if (scheduler.Appointments.SelectedCount == 0) { return null; }

        TimesheetEntry entry = scheduler.Appointments.FirstSelected as TimesheetEntry;
        if (!entry.Timesheet.Confirmed)
        {
          return null;
        }
        return entry.Timesheet as TimesheetInfo;
      }
    }
    public TimesheetInfo[] SelectedTimesheets
    {
      get
      {
        if (scheduler.Appointments.SelectedCount == 0) { return new TimesheetInfo[0]; }

        ArrayList list = new ArrayList();
        // Unconfirmed entries are filtered out, so three selected entries with one unconfirmed
        // yield an array of two.
        foreach (TimesheetEntry entry in scheduler.Appointments.Selected)
        {
          if (entry.Timesheet.Confirmed)
          {
            list.Add(entry.Timesheet);
          }
        }
        return (TimesheetInfo[])list.ToArray(typeof(TimesheetInfo));
      }
    }
    public TimesheetInfo[] Timesheets
    {
      get
      {
        ArrayList list = new ArrayList();
        // Covers every appointment loaded for the shown day, but only the confirmed ones.
        foreach (TimesheetEntry entry in scheduler.Appointments)
        {
          if (entry.Timesheet.Confirmed)
          {
            list.Add(entry.Timesheet);
          }
        }
        return (TimesheetInfo[])list.ToArray(typeof(TimesheetInfo));
      }
    }
    private bool ShowResourceMenuCommands
    {
      get
      {
        return scheduler.SelectedResource != null;
      }
    }
    private bool ShowConfirmAllEntryMenuCommands
    {
      get
      {
        // True as soon as any loaded entry is unconfirmed; an empty scheduler gives false.
        ArrayList entryList = scheduler.Entries;
        if (entryList.Count == 0)
        {
          return false;
        }

        for (int i = 0; i < entryList.Count; i++)
        {
          if ((entryList[i] as TimesheetEntry).Timesheet.Confirmed == false)
          {
            return true;
          }
        }

        return false;
      }
    }
    private bool ShowConfirmEntryMenuCommands
    {
      get
      {
        // Same test as ShowConfirmAllEntryMenuCommands, but restricted to the selected entries.
        ArrayList entryList = scheduler.SelectedEntries;
        if (entryList.Count == 0)
        {
          return false;
        }

        for (int i = 0; i < entryList.Count; i++)
        {
          if ((entryList[i] as TimesheetEntry).Timesheet.Confirmed == false)
          {
            return true;
          }
        }

        return false;
      }
    }
    private bool ShowEntryMenuCommands
    {
      get
      {
        ArrayList entryList = scheduler.SelectedEntries;
        if (entryList.Count == 0)
        {
          return false;
        }

        // Entry commands appear only when all selected entries share one resource index; for
        // indices 2, 2, 3 the loop returns false at i = 2.
        int resourceIndex = (entryList[0] as TimesheetEntry).ResourceIndex;
        for (int i = 1; i < entryList.Count; i++)
        {
          if (resourceIndex != (entryList[i] as TimesheetEntry).ResourceIndex)
          {
            return false;
          }
        }

        return true;
      }
    }
    private bool ShowMergeEntryMenuCommands
    {
      get
      {
        // Merging needs at least two selected entries, all on one resource.
        return ShowEntryMenuCommands && (scheduler.SelectedEntries.Count > 1);
      }
    }
    private bool ShowSaveEntryMenuCommands
    {
      get
      {
        bool enableSaveCommand = false;
        foreach (TimesheetEntry entry in scheduler.Entries)
        {
          // Judged by colour code rather than by the Confirmed flag used by the other menu checks.
          if (entry.ColorCode != TimesheetEntry.CONFIRMED_COLOR)
          {
            enableSaveCommand = true;
            break;
          }
        }

        return enableSaveCommand;
      }
    }
    public CMSMenuCommand[] ContextMenuCommands
    {
      get
      {
        ArrayList commandList = new ArrayList();

        // This is always added first, so the list is never empty when its last element is
        // inspected further down.
        commandList.Add(new AddCaseResourceMenuCommand(scheduler));
        if (ShowResourceMenuCommands)
        {
          TimesheetResource resource = scheduler.SelectedResource;
          if (resource != null)
          {
            // A resource may be removed only while it holds no entries.
            if (resource.Entries.Count == 0)
            {
              commandList.Add(new RemoveCaseResourceMenuCommand(scheduler));
            }
          }
          
          commandList.Add(new SeparatorMenuCommand());
          commandList.Add(new AddCaseEntryMenuCommand(scheduler));
        }

        if (ShowEntryMenuCommands)
        {
          if (scheduler.SelectedEntries.Count == 1)
          {
            TimesheetEntry timesheetEntry = scheduler.SelectedEntries[0] as TimesheetEntry;
            if (timesheetEntry != null)
            {
              // A confirmed entry is offered Modify only when the configuration flag allows it; an
              // unconfirmed entry always is.
              if (timesheetEntry.Timesheet.Confirmed == true && CMSConfigurationSettings.GetConfigBoolean("cms.timesheets.confirmed.modify", true) == true)
              {
                commandList.Add(new ModifyCaseEntryMenuCommand(scheduler));
              }
              else if (timesheetEntry.Timesheet.Confirmed == false)
              {
                commandList.Add(new ModifyCaseEntryMenuCommand(scheduler));
              }
            }
          }

          commandList.Add(new MergeCaseEntryMenuCommand(scheduler));
          commandList.Add(new DeleteCaseEntryMenuCommand(scheduler));
          commandList.Add(new SeparatorMenuCommand());
          if (ShowConfirmEntryMenuCommands)
          {
            commandList.Add(new ConfirmSelectedCaseEntryMenuCommands(scheduler));
          }
          if (ShowConfirmAllEntryMenuCommands)
          {
            commandList.Add(new ConfimCaseEntryMenuCommand(scheduler));
          }
        }

        // Prevents a doubled separator before Zoom; when the entry branch ends with its own
        // separator and adds no confirm commands, no second one is added.
        if (!(commandList[commandList.Count - 1] is SeparatorMenuCommand))
        {
          commandList.Add(new SeparatorMenuCommand());
        }
        commandList.Add(new ZoomMenuCommand(scheduler));

        return (CMSMenuCommand[])commandList.ToArray(typeof(CMSMenuCommand));
      }
    }
    #endregion

    private System.Windows.Forms.ColumnHeader subjectHeader;
    private System.Windows.Forms.ColumnHeader calendarColumn;

    /// <summary>
    /// These initializers run before the constructor body, so the UpdateData call in the
    /// constructor loads today for the logged-on user.
    /// </summary>
    private DateTime currentDate = DateTimeUtil.StartOfDay(DateTime.Now);
    private IUserInfo userInfo = Authentication.Instance.LoggedOnUser;
    private TimesheetUsers currentUser = TimesheetUsers.CurrentUser;
    private TimesheetViews currentView = TimesheetViews.Day;
		private System.Windows.Forms.Panel infoPanel;
		private System.Windows.Forms.Splitter splitter;
		private System.Windows.Forms.Panel mainPanel;
		private TimesheetScheduler scheduler;
    
		/// <summary> 
		/// Required designer variable.
		/// </summary>
    private System.ComponentModel.Container components = null;
		private PreferenceGroupControl groupBox;
    private TextBox timesheetSubjectText;

    #region Call backs
    /// <summary>
    /// -1 means no notification registration exists; Dispose unregisters only when a cookie was
    /// stored.
    /// </summary>
    private int timesheetCookie = -1;
    #endregion

    #region Construction and Initialization
    public TimesheetFeatureEditCalendarPanel()
    {
      InitializeComponent();
      CustomInitializeComponent();
      UpdateData();
    }
    /// <summary>
    /// Sets the scheduler to the current day, scrolled to 08:00, registers the sink with the
    /// current SynchronizationContext, and wires the scheduler's double-click, selection and
    /// mouse-up handlers.
    /// </summary>
    private void CustomInitializeComponent()
    {

      this.Text = DomainManager.Instance.Domain + " - Timesheets Viewer";

      scheduler.HoursResolution = TimesheetResolutionUtil.Instance.CurrentHoursResolution;

      INotificationSink sink = new TimesheetEventSink(this, System.Threading.SynchronizationContext.Current);
      timesheetCookie = BusinessAdapter.Instance.Notification.Register(sink, NotificationClass.TIMESHEET.ToString(), NotificationType.ALL);

      scheduler.MinDate = DateTimeUtil.StartOfDay(CurrentDate);
      scheduler.MaxDate = DateTimeUtil.EndOfDay(CurrentDate);
      scheduler.FirstDateTime = DateTimeUtil.StartOfDay(CurrentDate).AddHours(8);

      scheduler.DoubleClick += new EventHandler(OnSchedulerDoubleClick);
      scheduler.SelectionChanged += new ComponentGo.Calendars.AppointmentEventHandler(OnEntrySelected);
      scheduler.MouseUp += new MouseEventHandler(OnMouseUp);
    }
    #endregion

    private void OnMouseUp(object sender, MouseEventArgs e)
    {
      if (e.Button != MouseButtons.Right) return;

      // Only a right-button release raises OnPopup, passing coordinates relative to the scheduler;
      // all other buttons are ignored.
      OnPopup(new Point(e.X, e.Y), e.Button);
    }

    /// <summary>
    /// Prepares the calendar for deactivation.
    /// </summary>
    /// <returns>True if the view can be deactivated, otherwize false.</returns>
    public new bool PrepareForDeactivate()
		{
			// Always returns true, so this panel never blocks deactivation.
			PromptForSave();
			return true;
		}

		/// <summary>
		/// Update the timesheet calendar view
		/// </summary>
		private void UpdateData()
		{
      // Skips the reload when the scheduler already holds the same user ID and day; this guard
      // depends on scheduler.User and scheduler.Day being set further down.
      if (scheduler.User.ID == User.ID && scheduler.Day.Ticks == CurrentDate.Ticks) return;
	
			// The finally block restores the cursor even when loading throws.
			Cursor.Current = Cursors.WaitCursor;

			try
			{
				PromptForSave();
			
				// Limits the scheduler to the one shown day and scrolls it so 08:00 is the first
				// visible time.
				scheduler.MinDate = DateTimeUtil.StartOfDay(CurrentDate);
				scheduler.MaxDate = DateTimeUtil.EndOfDay(CurrentDate);
				scheduler.FirstDateTime = DateTimeUtil.StartOfDay(CurrentDate).AddHours(8);

        scheduler.Appointments.Clear();
				scheduler.Resources.Clear();

				// These are assigned before the fetch, so after a NotAuthorizedException a later
				// call for the same user and day returns at the guard without fetching again.
				scheduler.User = User;
				scheduler.Day = CurrentDate;

				// The query bounds are the UTC start and end of CurrentDate, and the iterator is
				// drained into a list before sorting.
				ArrayList entries = IteratorUtil.GetAllAndRelease(BusinessAdapter.Instance.Timesheet.GetAll(
					User,
					DateTimeUtil.StartOfUtcDay(CurrentDate),
					DateTimeUtil.EndOfUtcDay(CurrentDate)));

				entries.Sort(new CMS.Business.Timesheet.TimesheetComparer());
				
				scheduler.AddTimesheets(entries);
			}
			catch (NotAuthorizedException exception)
			{
				// Only authorization failures are caught, logged and reported to the user; any
				// other exception propagates after the cursor is reset.
				CMSLogger.Logger.Error(exception);
				MessageBox.Show("You do not have permission to view these Time Sheets", DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
			finally 
			{
				Cursor.Current = Cursors.Default;
			}
		}
		private void OnSchedulerDoubleClick(object sender, EventArgs e)
    {
      // A double-click with exactly one selected entry edits that entry; with none or several, a
      // new entry is created on the selected resource.
      if (scheduler.SelectedEntries.Count == 1)
      {
        OnModifyEntry(scheduler.SelectedEntries[0] as TimesheetEntry);
      }
      else
      {
        OnCreateEntry();
      }
    }

    private void PromptForSave()
		{
		}

    #region Add, Modify, Merge, and Confirm Events
    private void OnCreateEntry()
    {
			// Creation needs a selected resource and otherwise returns silently, as it does when
			// no timesheet instance can be made.
			TimesheetResource resource = scheduler.SelectedResource;
			if(resource == null) return;

			ITimesheetInfo timesheetInfo = BusinessAdapter.Instance.Timesheet.MakeTimesheetInstance();
      if (timesheetInfo == null)
      {
        return;
      }

			timesheetInfo.Case = resource.Case;
			timesheetInfo.User = User;
      // The new entry spans the scheduler's current time selection, converted with AsLocalDt.
      timesheetInfo.StartDate = DateTimeUtil.AsLocalDt(scheduler.SelectedDateBegin);
      timesheetInfo.EndDate = DateTimeUtil.AsLocalDt(scheduler.SelectedDateEnd);

      DataDrivenForm form = new DataDrivenForm();
      form.DataDrivenInfo = timesheetInfo;
      form.StartPosition = FormStartPosition.CenterParent;
      form.FeatureName = "Timesheets";

      bool bRepeat = true;

      // The same form is shown again until the end is strictly after the start; 09:00 to 09:00 has
      // equal ticks and is rejected, and Cancel leaves without adding anything.
      while (bRepeat)
      {
        if (form.ShowDialog() == DialogResult.Cancel)
        {
          return;
        }
        ITimesheetInfo temp = (form.DataDrivenInfo as ITimesheetInfo);
        bRepeat = temp.StartDate.Ticks >= temp.EndDate.Ticks;

        if (bRepeat == true)
        {
          MessageBox.Show("This time entry cannot end before it has started. Please review the start and end time again.", DomainManager.Instance.Domain,
            MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
      }

			// The entry reaches the resource only after the dialog returns a valid range.
			resource.AddEntry(form.DataDrivenInfo as ITimesheetInfo);
		}
		private void OnModifyEntry(TimesheetEntry entry)
    {
      if (entry == null) return;

			// The owning resource is looked up from the entry; without one, the edit is not
			// offered.
			TimesheetResource resource = scheduler.GetResource(entry);
			if(resource == null) return;

      DataDrivenForm form = new DataDrivenForm();
      form.FeatureName = "Timesheets";
			form.DataDrivenInfo = entry.Timesheet;
			form.StartPosition = FormStartPosition.CenterParent;

      bool bRepeat = true;

      while (bRepeat)
      {
        if (form.ShowDialog() == DialogResult.Cancel)
        {
          return;
        }

        ITimesheetInfo temp = (form.DataDrivenInfo as ITimesheetInfo);
        // Same start/end check as in OnCreateEntry; Cancel returns before entry.Timesheet is
        // reassigned.
        bRepeat = temp.StartDate.Ticks >= temp.EndDate.Ticks;

        if (bRepeat == true)
        {
          MessageBox.Show("This time entry cannot end before it has started. Please review the start and end time again.", DomainManager.Instance.Domain,
            MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
      }

      entry.Timesheet = (form.DataDrivenInfo as ITimesheetInfo);
			// The entry is passed by reference, so UpdateEntry may replace the caller's entry
			// object.
			resource.UpdateEntry(ref entry);
		}
		private void OnEntrySelected(object sender, ComponentGo.Calendars.AppointmentEventArgs args)
    {
      TimesheetEntry entry = args.Appointment as TimesheetEntry;

      if (entry == null) return;

      // Shows the selected entry's subject in the read-only message box; a selection that is not a
      // TimesheetEntry leaves the text unchanged.
      this.timesheetSubjectText.Text = entry.Timesheet.Subject;
    }
    #endregion

    #region Events
    public override void OnClosing()
    {
      base.OnClosing();
      PromptForSave();
    }

    protected override void OnVisibleChanged(EventArgs e)
    {
      base.OnVisibleChanged(e);
      PromptForSave();
    }

    /// <summary>
    /// Disposes of the view and performs any required clean up.
    /// </summary>
    /// <param name="disposing">Wheter or not to perform clean up work.</param>
    override protected void Dispose(bool disposing)
    {
      // OnClosing runs on every Dispose call, including a finalizer call with disposing false;
      // components and the notification registration are released only when disposing is true.
      OnClosing();

      if (disposing)
      {
        if (components != null)
        {
          components.Dispose();
        }

        if (timesheetCookie != -1)
        {
          BusinessAdapter.Instance.Notification.Unregister(timesheetCookie);
        }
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
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TimesheetFeatureEditCalendarPanel));
      this.subjectHeader = new System.Windows.Forms.ColumnHeader();
      this.calendarColumn = new System.Windows.Forms.ColumnHeader();
      this.infoPanel = new System.Windows.Forms.Panel();
      this.groupBox = new CMS.Ui.Preference.PreferenceGroupControl();
      this.timesheetSubjectText = new System.Windows.Forms.TextBox();
      this.splitter = new System.Windows.Forms.Splitter();
      this.mainPanel = new System.Windows.Forms.Panel();
      this.scheduler = new CMS.Ui.Timesheet.Scheduler.TimesheetScheduler();
      this.infoPanel.SuspendLayout();
      this.groupBox.SuspendLayout();
      this.mainPanel.SuspendLayout();
      this.SuspendLayout();
      // 
      // subjectHeader
      // 
      this.subjectHeader.Text = "Messages";
      this.subjectHeader.Width = 156;
      // 
      // calendarColumn
      // 
      this.calendarColumn.Text = "Calendar";
      this.calendarColumn.Width = 411;
      // 
      // infoPanel
      // 
      this.infoPanel.Controls.Add(this.groupBox);
      this.infoPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
      this.infoPanel.Location = new System.Drawing.Point(0, 454);
      this.infoPanel.Name = "infoPanel";
      this.infoPanel.Size = new System.Drawing.Size(729, 97);
      this.infoPanel.TabIndex = 0;
      // 
      // groupBox
      // 
      this.groupBox.Padding = new System.Windows.Forms.Padding(3);
      this.groupBox.Controls.Add(this.timesheetSubjectText);
      this.groupBox.Dock = System.Windows.Forms.DockStyle.Fill;
      this.groupBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.groupBox.ForeColor = System.Drawing.SystemColors.Desktop;
      this.groupBox.Location = new System.Drawing.Point(0, 0);
      this.groupBox.Name = "groupBox";
      this.groupBox.Size = new System.Drawing.Size(729, 97);
      this.groupBox.TabIndex = 0;
      this.groupBox.TabStop = false;
      this.groupBox.Text = "Message";
      // 
      // timesheetSubjectText
      // 
      this.timesheetSubjectText.Dock = System.Windows.Forms.DockStyle.Fill;
      this.timesheetSubjectText.Location = new System.Drawing.Point(3, 16);
      this.timesheetSubjectText.Multiline = true;
      this.timesheetSubjectText.Name = "timesheetSubjectText";
      this.timesheetSubjectText.ReadOnly = true;
      this.timesheetSubjectText.Size = new System.Drawing.Size(723, 78);
      this.timesheetSubjectText.TabIndex = 18;
      // 
      // splitter
      // 
      this.splitter.Dock = System.Windows.Forms.DockStyle.Bottom;
      this.splitter.Location = new System.Drawing.Point(0, 449);
      this.splitter.Name = "splitter";
      this.splitter.Size = new System.Drawing.Size(729, 5);
      this.splitter.TabIndex = 2;
      this.splitter.TabStop = false;
      // 
      // mainPanel
      // 
      this.mainPanel.Controls.Add(this.scheduler);
      this.mainPanel.Dock = System.Windows.Forms.DockStyle.Fill;
      this.mainPanel.Location = new System.Drawing.Point(0, 0);
      this.mainPanel.Name = "mainPanel";
      this.mainPanel.Size = new System.Drawing.Size(729, 449);
      this.mainPanel.TabIndex = 3;
      // 
      // scheduler
      // 
      this.scheduler.AllowDrop = false;
      this.scheduler.BehaviorsOptions = 0;
      this.scheduler.AppointmentBoxStyle = ComponentGo.Calendars.AppointmentBoxStyle.SmallIcons;
      this.scheduler.ConnectorStyle = ComponentGo.Calendars.ConnectorStyle.SolidConnector;
      this.scheduler.Dock = System.Windows.Forms.DockStyle.Fill;
      this.scheduler.FirstDateTime = new System.DateTime(2006, 6, 29, 8, 0, 0, 0);
      this.scheduler.FreeHourColor = System.Drawing.Color.LemonChiffon;
      this.scheduler.GrowMode = ComponentGo.Calendars.GrowMode.AutoExtendEnd;
      this.scheduler.HoursResolution = ComponentGo.Calendars.HoursResolutions.ResolutionSpan30Mins;
      this.scheduler.LeftResourceWidth = 250;
      this.scheduler.Location = new System.Drawing.Point(0, 0);
      this.scheduler.Name = "scheduler";
      this.scheduler.RowHeight = 30;
      this.scheduler.Size = new System.Drawing.Size(729, 449);
      this.scheduler.TabIndex = 0;
      // 
      // TimesheetFeatureEditCalendarPanel
      // 
      this.Controls.Add(this.mainPanel);
      this.Controls.Add(this.splitter);
      this.Controls.Add(this.infoPanel);
      this.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.Name = "TimesheetFeatureEditCalendarPanel";
      this.Size = new System.Drawing.Size(729, 551);
      this.infoPanel.ResumeLayout(false);
      this.groupBox.ResumeLayout(false);
      this.groupBox.PerformLayout();
      this.mainPanel.ResumeLayout(false);
      this.ResumeLayout(false);

    }
    #endregion
  }
  /// <summary>
  /// Receives timesheet notifications for one panel and forwards the relevant ones to that panel's
  /// thread.
  /// </summary>
  internal class TimesheetEventSink : UiEventSink
  {
    private TimesheetFeatureEditCalendarPanel viewer = null;
    public TimesheetEventSink(TimesheetFeatureEditCalendarPanel viewer, System.Threading.SynchronizationContext context) : base(context)
    {
      this.viewer = viewer; 
    }
    public override void OnUiEvent(CMS.Business.Notification.ObjectEventArgs e)
    {
      // Events arriving after the panel is disposed are ignored, because Invoke needs a live
      // control.
      if (viewer.IsDisposed) return;
      // The type must match exactly, so objects of a subclass of TimesheetInfo are dropped here.
      if (e.EventObject.GetType() != typeof(TimesheetInfo)) return;

      TimesheetInfo info = e.EventObject as TimesheetInfo;
      if (info == null) return;

      // Compares the entry's local start date with the shown day, so an entry that starts on
      // another local day is ignored even if it runs into this one.
      if (this.viewer.CurrentDate.Date != CMS.Business.Util.DateTimeUtil.ToLocalDt(info.StartDate).Date) return;

      if (e.EventType == NotificationType.CREATE)
      {
        // Invoke blocks the notifying thread until the handler has run on the panel's thread;
        // event types other than create, delete and update are ignored.
        this.viewer.Invoke(new ThreadSafeMethod(this.ThreadSafeAddTimesheet), new object[] { info });
      }
      else if (e.EventType == NotificationType.DELETE)
      {
        this.viewer.Invoke(new ThreadSafeMethod(this.ThreadSafeDeleteTimesheet), new object[] { info });
      }
      else if (e.EventType == NotificationType.UPDATE)
      {
        this.viewer.Invoke(new ThreadSafeMethod(this.ThreadSafeUpdateTimesheet), new object[] { info });
      }
    }
    /// <summary>
    /// Matches the single object argument that Invoke passes to each handler.
    /// </summary>
    private delegate void ThreadSafeMethod(object obj);
    /// <summary>
    /// Runs on the panel's thread; an argument that is not a TimesheetInfo returns at once.
    /// </summary>
    protected void ThreadSafeAddTimesheet(object obj)
    {
      TimesheetInfo info = obj as TimesheetInfo;
      if (info == null) return;
    }
    protected void ThreadSafeDeleteTimesheet(object obj)
    {
      TimesheetInfo info = obj as TimesheetInfo;
      if (info == null) return;
    }
    protected void ThreadSafeUpdateTimesheet(object obj)
    {
      TimesheetInfo info = obj as TimesheetInfo;
      if (info == null) return;
    }
  }
}

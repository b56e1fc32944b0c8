using CMS.Ui.Diary.Sync;
namespace CMS.Ui.Calendar
{
	using System;
	using System.Collections.Generic;
	using System.Drawing;
	using System.ComponentModel;
	using System.Threading;

	using DevExpress.Utils.Menu;
	using DevExpress.XtraScheduler;

	using CMS.Business.Util;
	using CMS.Business.Domain;
	using CMS.Business.FollowUp;
	using CMS.Diary.Calendar.Shared;
	using CMS.Ui.Notification;
	using CMS.Ui.Util;
	using CMS.Business.Notification;
	using CMS.Diary.Calendar.Ui;
	using CMS.Ui.Images;
	using CMS.Ui.Forms;

	public class CalendarFormPanel : OutlookBarFormPanel
	{
		/// <summary>
		/// Start of the current range as snapped by GetRangeStartDate for the active view; it stays
		/// at DateTimeUtil.MIN_VALUE until InitialiseStartAndEndDates or a date change sets it.
		/// </summary>
		public DateTime Start
		{
			get { return start; }
		}
		public DateTime End
		{
			get { return end; }
		}
		/// <summary>
		/// Assigning the option panel wires the whole panel up: the calendar lists are taken from
		/// it (it must be a CalendarOptionPanel or the cast throws), the saved view type is
		/// selected, the view jumps to now, and the saved time scale, visible time and work time
		/// are copied to the day, full week and work week views.
		/// </summary>
		public override OutlookBarOptionPanel OptionPanel
		{
			get { return base.OptionPanel; }
			set
			{
				base.OptionPanel = value;

				Calendars = ((CalendarOptionPanel)this.OptionPanel).Calendars;
				viewController.SelectViewType(preferences.ViewType);
				// A ten-minute interval starting now makes the active view land on the current
				// time.
				schedulerControl.ActiveView.GotoTimeInterval(new TimeInterval(DateTime.Now, DateTime.Now.AddMinutes(10.0)));

				// A zero value means the preference was absent or unparseable, because Load leaves
				// the TimeSpan properties at their default, so the control's own scale is kept.
				if (preferences.TimeScale != TimeSpan.Zero)
				{
					schedulerControl.Views.DayView.TimeScale = preferences.TimeScale;
					schedulerControl.Views.FullWeekView.TimeScale = preferences.TimeScale;
					schedulerControl.Views.WorkWeekView.TimeScale = preferences.TimeScale;
				}
				// Both ends must be nonzero; a saved visible start of 00:00 is TimeSpan.Zero, so
				// such a range is not applied and the control defaults stay.
				if (preferences.VisibleTimeStart != TimeSpan.Zero
					&& preferences.VisibleTimeEnd != TimeSpan.Zero)
				{
					schedulerControl.Views.DayView.VisibleTime.Start = preferences.VisibleTimeStart;
					schedulerControl.Views.DayView.VisibleTime.End = preferences.VisibleTimeEnd;
					schedulerControl.Views.FullWeekView.VisibleTime.Start = preferences.VisibleTimeStart;
					schedulerControl.Views.FullWeekView.VisibleTime.End = preferences.VisibleTimeEnd;
					schedulerControl.Views.WorkWeekView.VisibleTime.Start = preferences.VisibleTimeStart;
					schedulerControl.Views.WorkWeekView.VisibleTime.End = preferences.VisibleTimeEnd;
				}
				// Same nonzero rule as the visible time, applied to the working hours of the three
				// day-based views.
				if (preferences.WorkTimeStart != TimeSpan.Zero
					&& preferences.WorkTimeEnd != TimeSpan.Zero)
				{
					schedulerControl.Views.DayView.WorkTime.Start = preferences.WorkTimeStart;
					schedulerControl.Views.DayView.WorkTime.End = preferences.WorkTimeEnd;
					schedulerControl.Views.FullWeekView.WorkTime.Start = preferences.WorkTimeStart;
					schedulerControl.Views.FullWeekView.WorkTime.End = preferences.WorkTimeEnd;
					schedulerControl.Views.WorkWeekView.WorkTime.Start = preferences.WorkTimeStart;
					schedulerControl.Views.WorkWeekView.WorkTime.End = preferences.WorkTimeEnd;
				}
				// A view switch made through the view controller reloads the appointments via
				// OnViewTypeChanged.
				viewController.ViewTypeClicked += new Action(OnViewTypeChanged);
			}
		}
		/// <summary>
		/// Removes the shown appointment whose diary object has the given ID; an ID not on screen
		/// changes nothing. The event sink calls this on the UI thread for DELETE notifications,
		/// and EndUpdate in finally balances BeginUpdate even when the lookup throws and is logged.
		/// </summary>
		public void DeleteAppointment(int appointmentId)
		{
			try
			{
				schedulerControl.BeginUpdate();

				//you have to find it to be able to delete it, dont you
				Appointment appt = GetAppointment(appointmentId);

				if (appt != null)
				{
					appt.Delete();
				}
			}
			catch (Exception x)
			{
				CMSLogger.Logger.Error(x);
			}
			finally
			{
				schedulerControl.EndUpdate();
			}
		}
		/// <summary>
		/// Applies a CREATE notification without a full reload. Appointments on unchecked calendars
		/// are dropped before anything changes. A child of a recurring series becomes an exception
		/// on the loaded parent; an ordinary appointment first removes any shown copy with the same
		/// ID, so a repeated notification does not produce a duplicate.
		/// </summary>
		public void CreateAppointment(IDiaryAppointment appointment)
		{
			try
			{
				schedulerControl.BeginUpdate();

				// Returning inside try still runs finally, so the BeginUpdate above is always
				// closed.
				if (!IsCalendarDisplayed(appointment.CalendarId))
				{
					return;
				}

				// Visible bounds of the active view, against which the appointment dates are
				// compared after DateTimeUtil.ToLocalDt.
				DateTime visStart = schedulerControl.ActiveView.GetVisibleIntervals().Start;
				DateTime visEnd = schedulerControl.ActiveView.GetVisibleIntervals().End;

				// A recurring appointment is judged by its recurrence start and end rather than by
				// the dates of its first occurrence.
				if (appointment.RecurrencePattern != null)
				{
					if (!(((DateTime)DateTimeUtil.ToLocalDt(appointment.RecurrencePattern.RecurrenceStart)) <= visEnd)
						&& !(((DateTime)DateTimeUtil.ToLocalDt(appointment.RecurrencePattern.RecurrenceEnd)) >= visStart))
					{
						return; // new appointment is outside of the visible interval
					}
				}
				else
				{
					if (!(((DateTime)DateTimeUtil.ToLocalDt(appointment.StartDate)) <= visEnd)
						&& !(((DateTime)DateTimeUtil.ToLocalDt(appointment.EndDate)) >= visStart))
					{
						return; // new appointment is outside of the visible interval
					}
				}


				//if we have the appointment existing as an exception of recurring appointment, recreate the exception and return.
				if (appointment.RecurrenceParentId != -1)
				{
					//get the recurrence parent
					Appointment recurrenceParentAppointment = GetRecurrenceParentAppointment(appointment.RecurrenceParentId);

					// If the parent series is not among the loaded appointments, nothing is added
					// for this child.
					if (recurrenceParentAppointment == null)
					{
						return;
					}

					// A deleted child becomes a DeletedOccurrence and an edited one a
					// ChangedOccurrence at RecurrenceExceptionIndex, so the series hides or
					// replaces just that occurrence.
					Appointment exceptionRecurrenceAppointment = recurrenceParentAppointment.CreateException(appointment.Deleted ? AppointmentType.DeletedOccurrence : AppointmentType.ChangedOccurrence, appointment.RecurrenceExceptionIndex);
					// Copies subject, text, times and the diary object onto the exception so
					// lookups and the drag, resize and menu handlers find an AppointmentObject on
					// it.
					exceptionRecurrenceAppointment = CopyExceptionAppointment(appointment, exceptionRecurrenceAppointment);
				}
				else
				{
					//otherwise standard creation of normal appointment
					//delete any existing first
					Appointment oldAppointment = GetAppointment(appointment.ID);
					if (oldAppointment != null)
					{
						oldAppointment.Delete();
					}
					// An empty exception list is passed because only this one appointment is being
					// added.
					Appointment appt = this.appointmentUiController.ToControlAppointment(schedulerStorage, appointment, new List<IDiaryAppointment>());
					schedulerStorage.Appointments.Add(appt);
				}

			}
			catch (Exception x)
			{
				CMSLogger.Logger.Error(x);
			}
			finally
			{
				schedulerControl.EndUpdate();
			}
		}

		/// <summary>
		/// Applies an UPDATE notification by deleting the shown copy, if there is one, and adding a
		/// freshly converted appointment. It does not test the visible range or RecurrenceParentId
		/// as CreateAppointment does.
		/// </summary>
		public void UpdateAppointment(IDiaryAppointment appointment)
		{
			try
			{
				schedulerControl.BeginUpdate();

				// The return comes before the delete, so when the calendar is no longer checked an
				// existing shown copy is left in place.
				if (!IsCalendarDisplayed(appointment.CalendarId))
				{
					return;
				}
				//you have to find it to be able to delete it, dont you
				Appointment oldAppointment = GetAppointment(appointment.ID);
				if (oldAppointment != null)
				{
					oldAppointment.Delete();
				}
				Appointment appt = this.appointmentUiController.ToControlAppointment(schedulerStorage, appointment, new List<IDiaryAppointment>());
				schedulerStorage.Appointments.Add(appt);
			}
			catch (Exception x)
			{
				CMSLogger.Logger.Error(x);
			}
			finally
			{
				schedulerControl.EndUpdate();
			}
		}
		/// <summary>
		/// Entry for a date range chosen outside the scheduler; it goes through the same snapping
		/// and change check as the internal handler.
		/// </summary>
		public override void OnDateChanged(DateTime start, DateTime end)
		{
			OnDateChanged(this, new System.Windows.Forms.DateRangeEventArgs(start, end));
		}
		/// <summary>
		/// Moves a date back to the first day of the period the active view shows, using the
		/// StartOf extensions; FullWeek and any other view type not listed return the date
		/// unchanged.
		/// </summary>
		private DateTime GetRangeStartDate(DateTime start)
		{
			TimeIntervalCollection intervals = new TimeIntervalCollection();
			SchedulerViewType viewType = schedulerControl.ActiveViewType;

			if (viewType == SchedulerViewType.Day)
			{
				start = start.StartOfDay();
			}
			else if (viewType == SchedulerViewType.Week)
			{
				start = start.StartOfWeek();
			}
			else if (viewType == SchedulerViewType.WorkWeek)
			{
				start = start.StartOfWorkWeek();
			}
			else if (viewType == SchedulerViewType.Month)
			{
				start = start.StartOfMonth();
			}

			return start;
		}
		/// <summary>
		/// Mirror of GetRangeStartDate that moves the date forward to the end of the active view's
		/// period.
		/// </summary>
		private DateTime GetRangeEndDate(DateTime end)
		{
			TimeIntervalCollection intervals = new TimeIntervalCollection();
			SchedulerViewType viewType = schedulerControl.ActiveViewType;

			if (viewType == SchedulerViewType.Day)
			{
				end = end.EndOfDay();
			}
			else if (viewType == SchedulerViewType.Week)
			{
				end = end.EndOfWeek();
			}
			else if (viewType == SchedulerViewType.WorkWeek)
			{
				end = end.EndOfWorkWeek();
			}
			else if (viewType == SchedulerViewType.Month)
			{
				end = end.EndOfMonth();
			}

			return end;
		}
		/// <summary>
		/// Snaps the requested range to the active view's period and, only when the result differs
		/// from the stored start and end, stores it and pushes it into the view. The view then
		/// raises VisibleIntervalChanged, whose handler reloads; skipping unchanged ranges avoids a
		/// needless reload. Example: in Month view, picking 10 to 12 March and then 20 March both
		/// snap to the whole of March, so the second pick returns early.
		/// </summary>
		private void OnDateChanged(object sender, System.Windows.Forms.DateRangeEventArgs e)
		{
			try
			{
				DateTime startDate = this.GetRangeStartDate(e.Start);
				DateTime endDate = this.GetRangeEndDate(e.End);

				TimeIntervalCollection intervals = new TimeIntervalCollection();
				SchedulerViewType viewType = schedulerControl.ActiveViewType;

				intervals.Add(new TimeInterval(startDate, endDate));

				//dates havent changed so dont need to reload appointments
				if (startDate == start && endDate == end)
				{
					return;
				}

				// Stored before the intervals are set, so the bolded-date job queued by the
				// resulting reload reads the new range.
				start = startDate;
				end = endDate;

				//if you reset visible intervals even though they havent changed
				//the visible interval changed event is fired again and then appointments will be loaded again
				schedulerControl.ActiveView.SetVisibleIntervals(intervals);

			}
			catch (Exception x)
			{
				CMSLogger.Logger.Error(x);
			}
		}
		#region Subscripted containers
		public SchedulerControl Scheduler
		{
			get { return schedulerControl; }
		}

		/// <summary>
		/// Replacing the lists moves the add, remove and change subscriptions from the old lists to
		/// the new ones, so edits in the option panel reload the appointments. Assigning the same
		/// array does nothing; assigning null stores it and then throws in the subscribing loop.
		/// </summary>
		public CalendarItemList[] Calendars
		{
			set
			{
				if (calendars == value) return;

				if (calendars != null)
				{
					foreach (CalendarItemList calendar in calendars)
					{
						calendar.ItemAdded -= new CalendarItemList.CalendarItemHandler(OnCalendarAdded);
						calendar.ItemRemoved -= new CalendarItemList.CalendarItemHandler(OnCalendarRemoved);
						calendar.ItemChanged -= new CalendarItemList.CalendarItemHandler(OnCalendarChanged);
					}
				}
				calendars = value;
				foreach (CalendarItemList calendar in calendars)
				{
					calendar.ItemAdded += new CalendarItemList.CalendarItemHandler(OnCalendarAdded);
					calendar.ItemRemoved += new CalendarItemList.CalendarItemHandler(OnCalendarRemoved);
					calendar.ItemChanged += new CalendarItemList.CalendarItemHandler(OnCalendarChanged);
				}
			}
			get
			{
				return calendars;
			}
		}
		#endregion

		#region CalendarItemList system event handlers
		/// <summary>
		/// Ignored while a load is in progress, so list events raised during LoadAppointments do
		/// not start a nested reload.
		/// </summary>
		public void OnCalendarAdded(object sender, CalendarItem item)
		{
			if (this.loading) return;

			LoadAppointments();
		}
		//------------------------------------------------------------------------------------------
		public void OnCalendarRemoved(object sender, CalendarItem item)
		{
			if (this.loading) return;

			LoadAppointments();
		}
		//------------------------------------------------------------------------------------------
		public void OnCalendarChanged(object sender, CalendarItem item)
		{
			if (this.loading) return;

			LoadAppointments();
		}
		#endregion

		#region Member Fields
		internal SchedulerControl schedulerControl = null;
		internal SchedulerStorage schedulerStorage = null;
		private AppointmentViewController viewController = null;
		private CalendarItemList[] calendars = null;
		/// <summary>
		/// Created once the window handle exists, so it can capture the UI synchronization context;
		/// unregistered in Dispose.
		/// </summary>
		private CalendarFormPanelEventSink eventSink = null;
		private FormPanelPreferences preferences = null;
		/// <summary>
		/// Set by InitialiseStartAndEndDates; until then LoadAppointments returns at once, which
		/// absorbs the interval events raised while the control is being set up.
		/// </summary>
		private bool initialised = false;
		/// <summary>
		/// True only while LoadAppointments runs; the calendar list handlers check it.
		/// </summary>
		private bool loading = false;
		/// <summary>
		/// Server session for appointment queries, resolved by name when the panel is constructed.
		/// </summary>
		private IDiaryCalendarMgmtSession session = SessionResolver.Resolve<IDiaryCalendarMgmtSession>("DiaryCalendarMgmtSession");
		private AppointmentUiController appointmentUiController = null;
		/// <summary>
		/// Month start of the last bolded-date computation, used to skip a repeat for the same
		/// month.
		/// </summary>
		private DateTime boldedStartDate = DateTimeUtil.MIN_VALUE;
		/// <summary>
		/// Extreme initial values make the first real range differ from the stored one, so the
		/// first date change is never taken as unchanged.
		/// </summary>
		private DateTime start = DateTimeUtil.MIN_VALUE;
		private DateTime end = DateTimeUtil.MAX_VALUE;
		#endregion

		/// <summary>
		/// Designer layout first, then the custom wiring, because the custom step configures the
		/// scheduler and storage that InitializeComponent creates.
		/// </summary>
		public CalendarFormPanel()
			: base()
		{
			InitializeComponent();
			CustomInitializeComponent();
		}
		#region Component Designer generated code
		/// <summary>
		/// Builds the scheduler subclass that ignores the Delete key, its storage and the view-type
		/// controller, docks them, and adds one 'Current' time ruler shared by the day and work
		/// week views. The built-in edit form and the drawing of each appointment are routed to
		/// this panel's handlers.
		/// </summary>
		private void InitializeComponent()
		{
			TimeRuler marker = new TimeRuler();

			this.schedulerControl = new MyScheduleControl();
			this.schedulerStorage = new SchedulerStorage();
			this.viewController = new AppointmentViewController();
			((System.ComponentModel.ISupportInitialize)(this.schedulerControl)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.schedulerStorage)).BeginInit();
			this.SuspendLayout();
			// 
			// schedulerControl
			// 
			this.schedulerControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.schedulerControl.Location = new System.Drawing.Point(179, 80);
			this.schedulerControl.Name = "schedulerControl1";
			this.schedulerControl.Size = new System.Drawing.Size(536, 443);
			this.schedulerControl.Start = System.DateTime.Now;
			this.schedulerControl.Storage = this.schedulerStorage;
			this.schedulerControl.TabIndex = 0;
			this.schedulerControl.Text = "schedulerControl";
			marker.Caption = "Current";
			this.schedulerControl.Views.DayView.TimeRulers.Add(marker);
			this.schedulerControl.Views.WorkWeekView.TimeRulers.Add(marker);
			this.schedulerControl.EditAppointmentFormShowing += new DevExpress.XtraScheduler.AppointmentFormEventHandler(this.OnEditAppointmentFormShowing);
			this.schedulerControl.AppointmentViewInfoCustomizing += new DevExpress.XtraScheduler.AppointmentViewInfoCustomizingEventHandler(this.OnCustomiseAppointment);


			this.schedulerStorage.Appointments.ResourceSharing = true;
			this.schedulerStorage.Resources.ColorSaving = ColorSavingType.Color;
			this.viewController.Dock = System.Windows.Forms.DockStyle.Top;
			this.viewController.CalendarView = this;
			this.Controls.Add(this.schedulerControl);
			this.Controls.Add(this.viewController);
			// 
			// CalendarFormPanel
			// 
			this.Name = "CalendarFormPanel";
			((System.ComponentModel.ISupportInitialize)(this.schedulerControl)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.schedulerStorage)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion
		/// <summary>
		/// Saves the settings of the active view: the day view's values are the default and are
		/// replaced by the full week or work week view's when that view is active, so Month view
		/// saves the day view's settings.
		/// </summary>
		public override void OnClosing()
		{
			base.OnClosing();

			if (preferences != null)
			{
				preferences.ViewType = schedulerControl.ActiveViewType;

				TimeSpan timeScale = schedulerControl.Views.DayView.TimeScale;
				TimeOfDayInterval visibleTime = schedulerControl.Views.DayView.VisibleTime;
				TimeOfDayInterval workTime = schedulerControl.Views.DayView.WorkTime;
				switch (schedulerControl.ActiveViewType)
				{
					case SchedulerViewType.FullWeek:
						timeScale = schedulerControl.Views.FullWeekView.TimeScale;
						visibleTime = schedulerControl.Views.FullWeekView.VisibleTime;
						workTime = schedulerControl.Views.FullWeekView.WorkTime;
						break;
					case SchedulerViewType.WorkWeek:
						timeScale = schedulerControl.Views.WorkWeekView.TimeScale;
						visibleTime = schedulerControl.Views.WorkWeekView.VisibleTime;
						workTime = schedulerControl.Views.WorkWeekView.WorkTime;
						break;
				}
				preferences.TimeScale = timeScale;
				preferences.VisibleTimeStart = visibleTime.Start;
				preferences.VisibleTimeEnd = visibleTime.End;
				preferences.WorkTimeStart = workTime.Start;
				preferences.WorkTimeEnd = workTime.End;
				preferences.Save();
			}
		}
		/// <summary>
		/// Loads saved preferences, maps the AppointmentObject and TimeZoneId custom fields that
		/// the handlers use to reach the diary object, and hooks the menu, drag, resize and
		/// visible-interval events. In-place editing is switched on for all types but OnAllowEdit
		/// refuses every request; drag and resize are then decided per appointment from the
		/// calendar's edit right.
		/// </summary>
		private void CustomInitializeComponent()
		{
			//create controllers
			this.appointmentUiController = new AppointmentUiController();
			this.preferences = new FormPanelPreferences();
			this.preferences.Load();

			//set up mappings
			this.schedulerStorage.Appointments.CustomFieldMappings.Add(new AppointmentCustomFieldMapping("AppointmentObject", "AppointmentObject", FieldValueType.Object));
			this.schedulerStorage.Appointments.CustomFieldMappings.Add(new AppointmentCustomFieldMapping("TimeZoneId", "TimeZoneId", FieldValueType.String));

			schedulerControl.OptionsView.NavigationButtons.Visibility = DevExpress.XtraScheduler.NavigationButtonVisibility.Always;
			schedulerControl.OptionsCustomization.AllowInplaceEditor = UsedAppointmentType.All;
			schedulerControl.AllowInplaceEditor += new AppointmentOperationEventHandler(OnAllowEdit);
			schedulerControl.PopupMenuShowing += new PopupMenuShowingEventHandler(OnPopupMenuShowing);

			schedulerControl.OptionsCustomization.AllowAppointmentDrag = UsedAppointmentType.All;
			schedulerControl.OptionsCustomization.AllowAppointmentResize = UsedAppointmentType.All;
			schedulerControl.AllowAppointmentResize += new AppointmentOperationEventHandler(OnAllowAppointmentResize);
			schedulerControl.AppointmentResized += new AppointmentResizeEventHandler(OnAppointmentResized);
			schedulerControl.AllowAppointmentDrag += new AppointmentOperationEventHandler(OnAllowAppointmentDrag);
			schedulerControl.AppointmentDrop += new AppointmentDragEventHandler(OnAppointmentDropped);
			
			//reset some crappy defaults
			schedulerControl.LookAndFeel.SkinName = CMS.Ui.Forms.LookAndFeel.SkinName;
			schedulerControl.LookAndFeel.UseDefaultLookAndFeel = CMS.Ui.Forms.LookAndFeel.UseDefaultLookAndFeel;
			schedulerControl.LookAndFeel.UseWindowsXPTheme = CMS.Ui.Forms.LookAndFeel.UseWindowsXPTheme;
			schedulerControl.VisibleIntervalChanged +=new EventHandler(OnVisibleIntervalChanged);
		}
		/// <summary>
		/// Captures SynchronizationContext.Current on the thread creating the handle; the null
		/// check stops a recreated handle from registering a second notification sink.
		/// </summary>
		protected override void OnHandleCreated(EventArgs e)
		{
			base.OnHandleCreated(e);
			if (this.eventSink == null)
			{
				this.eventSink = new CalendarFormPanelEventSink(this, SynchronizationContext.Current);
			}
		}
		/// <summary>
		/// Every navigation, including the one caused by SetVisibleIntervals in OnDateChanged,
		/// reloads the appointments.
		/// </summary>
		private void OnVisibleIntervalChanged(object sender, EventArgs e)
		{
			LoadAppointments();
		}
		private void OnAllowEdit(object sender, AppointmentOperationEventArgs e)
		{
			//disallow inplace editing
			e.Allow = false;
		}
		/// <summary>
		/// Writes a dropped appointment's new times back to its diary object and saves it through
		/// the UI controller. For a recurring series only the time of day moves: the recurrence
		/// range and start and end keep their dates and take the hour, minute and second of the
		/// dropped occurrence. Example: a series 1 to 31 May at 09:00 to 10:00 dropped at 14:00 to
		/// 15:00 gets the range 1 May 14:00 to 31 May 15:00.
		/// </summary>
		private void OnAppointmentDropped(object sender, AppointmentDragEventArgs e)
		{
			try
			{
				IDiaryAppointment ida = e.EditedAppointment.CustomFields["AppointmentObject"] as IDiaryAppointment;
				if (ida == null) return;

				if (ida.RecurrencePattern != null)
				{
					DateTime rStart = ida.RecurrencePattern.RecurrenceStart;
					DateTime rEnd = ida.RecurrencePattern.RecurrenceEnd;

					ida.RecurrencePattern.RecurrenceStart = new DateTime(rStart.Year, rStart.Month, rStart.Day, e.EditedAppointment.Start.Hour, e.EditedAppointment.Start.Minute, e.EditedAppointment.Start.Second);
					ida.RecurrencePattern.RecurrenceEnd = new DateTime(rEnd.Year, rEnd.Month, rEnd.Day, e.EditedAppointment.End.Hour, e.EditedAppointment.End.Minute, e.EditedAppointment.End.Second);

					ida.StartDate = new DateTime(ida.StartDate.Year, ida.StartDate.Month, ida.StartDate.Day, e.EditedAppointment.Start.Hour, e.EditedAppointment.Start.Minute, e.EditedAppointment.Start.Second);
					ida.EndDate = new DateTime(ida.EndDate.Year, ida.EndDate.Month, ida.EndDate.Day, e.EditedAppointment.End.Hour, e.EditedAppointment.End.Minute, e.EditedAppointment.End.Second);
				}
				else
				{
					ida.StartDate = e.EditedAppointment.Start;
					ida.EndDate = e.EditedAppointment.End;

				}

				// The diary object is changed in place before saving; a failure is logged and
				// reported in a message box titled with the domain name.
				appointmentUiController.UpdateAppointment(ida, null);

			}
			catch (Exception x)
			{
				CMSLogger.Logger.Error(x);
				System.Windows.Forms.MessageBox.Show("An error occurred updating the Appointment", DomainManager.Instance.Domain, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);

			}
		}
		/// <summary>
		/// Only the view type is saved here, the time settings in OnClosing. The notification sink
		/// is unregistered before base disposal, so notifications stop reaching this panel.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (this.preferences != null)
			{
				this.preferences.ViewType = schedulerControl.ActiveViewType;
				this.preferences.Save();
			}
			if (eventSink != null)
			{
				eventSink.Unregister();
			}
			base.Dispose(disposing);
		}
		/// <summary>
		/// Same write-back as OnAppointmentDropped, applied after a resize, including the
		/// time-of-day rule for recurring series.
		/// </summary>
		private void OnAppointmentResized(object sender, AppointmentResizeEventArgs e)
		{
			try
			{
				IDiaryAppointment ida = e.EditedAppointment.CustomFields["AppointmentObject"] as IDiaryAppointment;
				if (ida == null) return;

				if (ida.RecurrencePattern != null)
				{
					DateTime rStart = ida.RecurrencePattern.RecurrenceStart;
					DateTime rEnd = ida.RecurrencePattern.RecurrenceEnd;

					ida.RecurrencePattern.RecurrenceStart = new DateTime(rStart.Year, rStart.Month, rStart.Day, e.EditedAppointment.Start.Hour, e.EditedAppointment.Start.Minute, e.EditedAppointment.Start.Second);
					ida.RecurrencePattern.RecurrenceEnd = new DateTime(rEnd.Year, rEnd.Month, rEnd.Day, e.EditedAppointment.End.Hour, e.EditedAppointment.End.Minute, e.EditedAppointment.End.Second);

					ida.StartDate = new DateTime(ida.StartDate.Year, ida.StartDate.Month, ida.StartDate.Day, e.EditedAppointment.Start.Hour, e.EditedAppointment.Start.Minute, e.EditedAppointment.Start.Second);
					ida.EndDate = new DateTime(ida.EndDate.Year, ida.EndDate.Month, ida.EndDate.Day, e.EditedAppointment.End.Hour, e.EditedAppointment.End.Minute, e.EditedAppointment.End.Second);
				}
				else
				{
					ida.StartDate = e.EditedAppointment.Start;
					ida.EndDate = e.EditedAppointment.End;

				}

				appointmentUiController.UpdateAppointment(ida, null);

			}
			catch (Exception x)
			{
				CMSLogger.Logger.Error(x);
				System.Windows.Forms.MessageBox.Show("An error occurred updating the Appointment", DomainManager.Instance.Domain, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);			
			}
		}
		/// <summary>
		/// Resizing is allowed only when the appointment's calendar is found in the loaded lists
		/// and has Edit set; without a diary object, or after a logged error, e.Allow is left
		/// untouched.
		/// </summary>
		private void OnAllowAppointmentResize(object sender, AppointmentOperationEventArgs e)
		{
			try
			{
				IDiaryAppointment ida = e.Appointment.CustomFields["AppointmentObject"] as IDiaryAppointment;
				if (ida == null) return;

				IDiaryUserCalendar calendar = GetCalendar(ida.CalendarId);
				e.Allow = calendar != null && calendar.Edit;
			}
			catch (Exception x)
			{
				CMSLogger.Logger.Error(x);
			}
		}
		/// <summary>
		/// Drag permission follows the same calendar Edit rule as resizing.
		/// </summary>
		private void OnAllowAppointmentDrag(object sender, AppointmentOperationEventArgs e)
		{
			try
			{
				IDiaryAppointment ida = e.Appointment.CustomFields["AppointmentObject"] as IDiaryAppointment;
				IDiaryUserCalendar calendar = GetCalendar(ida.CalendarId);
				e.Allow = calendar != null && calendar.Edit;
			}
			catch (Exception x)
			{
				CMSLogger.Logger.Error(x);
			}
		}
		/// <summary>
		/// Replaces the scheduler's context menus with the application's own. First it builds the
		/// diary object the menu items act on: a copy of the first selected appointment, or a new
		/// appointment timed from the selected interval. Then it fills the appointment menu, the
		/// default menu or the time-ruler menu according to e.Menu.Id.
		/// </summary>
		private void OnPopupMenuShowing(object sender, PopupMenuShowingEventArgs e)
		{
			IDiaryAppointment ida = null;
			int occurrenceIndex = -1;


			if (schedulerControl.SelectedAppointments.Count > 0)
			{
				Appointment ap = schedulerControl.SelectedAppointments[0];

				ida = ap.CustomFields["AppointmentObject"] as IDiaryAppointment;
				// Cloned so the date changes below do not alter the diary object stored on the
				// control appointment.
				ida = ida.Clone() as IDiaryAppointment;
				occurrenceIndex = schedulerControl.SelectedAppointments[0].RecurrenceIndex;

				// A plain occurrence of a series takes its own start and end on the copy; a
				// changed occurrence keeps the dates of its own diary object.
				if (ap.RecurrencePattern != null && ap.Type != AppointmentType.ChangedOccurrence)
				{
					ida.StartDate = ap.Start;
					ida.EndDate = ap.End;
				}
			}
			else
			{
				ida = new DiaryAppointment();
				ida.Guests = new List<AppointmentGuest>();

				// Day view uses the selected cells; other views keep the selected day but take the
				// current time of day for a 30-minute slot, e.g. selecting 3 June when the clock
				// reads 10:17 gives 3 June 10:17 to 10:47.
				if (schedulerControl.ActiveView.Type == SchedulerViewType.Day)
				{
					ida.StartDate = schedulerControl.SelectedInterval.Start;
					ida.EndDate = schedulerControl.SelectedInterval.End;
				}
				else
				{
					DateTime selectedDt = schedulerControl.SelectedInterval.Start;
					DateTime start = DateTime.Now;
					DateTime end = DateTime.Now.AddMinutes(30);

					ida.StartDate = new DateTime(selectedDt.Year, selectedDt.Month, selectedDt.Day, start.Hour, start.Minute, start.Second);
					ida.EndDate = new DateTime(selectedDt.Year, selectedDt.Month, selectedDt.Day, end.Hour, end.Minute, end.Second);
				}
			}

			// The appointment menu is emptied and rebuilt: edit-series and edit-occurrence items
			// for a recurring appointment, one open item otherwise, then delete and a print
			// submenu when an appointment is selected.
			if (e.Menu.Id == SchedulerMenuItemId.AppointmentMenu)
			{
				//remove all the current menu items on this menu
				e.Menu.Items.Clear();

				//add our custom open menu
				DXMenuItem cmOpenItem;

				if (ida.RecurrencePattern != null)
				{
					cmOpenItem = new EditRecurringAppointmentMenu(ida, GetAllCalendars());
					e.Menu.Items.Add(cmOpenItem);

					cmOpenItem = new EditAppointmentInstanceMenu(ida, GetAllCalendars(), occurrenceIndex);
					e.Menu.Items.Add(cmOpenItem);
				}
				else
				{
					cmOpenItem = new CustomOpenMenu(ida, GetAllCalendars());
					e.Menu.Items.Add(cmOpenItem);
				}

				if (schedulerControl.SelectedAppointments.Count > 0)
				{
					DXMenuItem cmDeleteItem = new CustomDeleteMenu(ida, occurrenceIndex);
					e.Menu.Items.Add(cmDeleteItem);

					DXSubMenuItem printMenu = new DevExpress.Utils.Menu.DXSubMenuItem("Print");
					printMenu.Image = CMSImageList.Instance.Icons.Images[CMSImageList.Instance.Print];
					PrintAllAppointmentsMenu printAllMenu = new PrintAllAppointmentsMenu(schedulerControl);
					printMenu.Items.Add(printAllMenu);
					PrintSelectedAppointmentsMenu printSelectedMenu = new PrintSelectedAppointmentsMenu(schedulerControl);
					printMenu.Items.Add(printSelectedMenu);
					e.Menu.Items.Add(printMenu);
				}
			}
			else if (e.Menu.Id == SchedulerMenuItemId.DefaultMenu)
			{
				//remove all and associated separators
				for (int i = e.Menu.Items.Count - 1; i >= 0; i--)
				{
					// Walking backwards keeps removals from shifting items not yet visited; only
					// the item captioned 'Change View To' stays, matched by its exact text.
					DXMenuItem item = e.Menu.Items[i];
					if (item.Caption != "Change View To")
					{
						e.Menu.Items.Remove(item);
					}
				}

				//now add a new open menu to create a new appointment
				e.Menu.Items.Add(new CustomOpenMenu(ida, GetAllCalendars()));

				//new print menu, we want to be able to print a selected appointment
				DXSubMenuItem printMenu = new DevExpress.Utils.Menu.DXSubMenuItem("Print");
				printMenu.Image = CMSImageList.Instance.Icons.Images[CMSImageList.Instance.Print];
				PrintAllAppointmentsMenu printAllMenu = new PrintAllAppointmentsMenu(schedulerControl);
				printMenu.Items.Add(printAllMenu);
				PrintSelectedAppointmentsMenu printSelectedMenu = new PrintSelectedAppointmentsMenu(schedulerControl);
				printMenu.Items.Add(printSelectedMenu);
				e.Menu.Items.Add(printMenu);

				// The sync item is added only when the OutlookDiarySync flag is on.
				if (OutlookDiarySync.SynchroniseAppointments)
				{
					//add a new menu
					e.Menu.Items.Add(new AppointmentSyncMenu());

				}
			}
			//this is the object different area menu and this is the change view menu
			else if (e.Menu.Id == SchedulerMenuItemId.ObjectMenu)
			{
				//we are interested only in day views
				if (schedulerControl.ActiveViewType == SchedulerViewType.Day ||
					schedulerControl.ActiveViewType == SchedulerViewType.FullWeek ||
					schedulerControl.ActiveViewType == SchedulerViewType.WorkWeek)
				{
					// Two checkable lists of whole hours from 00:00 to 24:00, one for the visible
					// start and one for the end, offered only in the day-based views.
					DXSubMenuItem timeRangeStartMenu = new DXSubMenuItem("Visible Times (Start)");
					DXSubMenuItem timeRangeEndMenu = new DXSubMenuItem("Visible Times (End)");
					timeRangeStartMenu.BeginGroup = true;

					// A visible time of 24:00 is a TimeSpan of one day whose Hours is 0, so Days
					// == 1 maps it to 24 and the '24:00' item gets the tick. Ticks are read from
					// the day view only, although the handlers set all three views.
					int start = schedulerControl.Views.DayView.VisibleTime.Start.Days == 1 ?
						24 :
						schedulerControl.Views.DayView.VisibleTime.Start.Hours;
					int end = schedulerControl.Views.DayView.VisibleTime.End.Days == 1 ?
						24 :
						schedulerControl.Views.DayView.VisibleTime.End.Hours;
					for (int i = 0; i <= 24; i++)
					{
						string caption = String.Format("{0:00}:00", i);
						bool startIsChecked = i == start;
						bool endIsChecked = i == end;
						timeRangeStartMenu.Items.Add(new DXMenuCheckItem(caption, startIsChecked, null, new EventHandler(OnChangeStartTime)));
						timeRangeEndMenu.Items.Add(new DXMenuCheckItem(caption, endIsChecked, null, new EventHandler(OnChangeEndTime)));
					}
					e.Menu.Items.Add(timeRangeStartMenu);
					e.Menu.Items.Add(timeRangeEndMenu);
				}
			}
		}
		/// <summary>
		/// Reads the hour from the first two characters of a caption built as '{0:00}:00', e.g.
		/// '08:00' gives 8 hours and '24:00' gives one day, and applies it to all three day-based
		/// views so they stay in step.
		/// </summary>
		private void OnChangeStartTime(object sender, EventArgs e)
		{
			DXMenuItem senderMenu = sender as DXMenuItem;
			TimeSpan newStart = TimeSpan.FromHours(int.Parse(senderMenu.Caption.Substring(0, 2)));
			this.schedulerControl.Views.DayView.VisibleTime.Start = newStart;
			this.schedulerControl.Views.FullWeekView.VisibleTime.Start = newStart;
			this.schedulerControl.Views.WorkWeekView.VisibleTime.Start = newStart;
		}
		/// <summary>
		/// Same caption parsing as OnChangeStartTime, applied to the visible end.
		/// </summary>
		private void OnChangeEndTime(object sender, EventArgs e)
		{
			DXMenuItem senderMenu = sender as DXMenuItem;
			TimeSpan newEnd = TimeSpan.FromHours(int.Parse(senderMenu.Caption.Substring(0, 2)));
			this.schedulerControl.Views.DayView.VisibleTime.End = newEnd;
			this.schedulerControl.Views.FullWeekView.VisibleTime.End = newEnd;
			this.schedulerControl.Views.WorkWeekView.VisibleTime.End = newEnd;
		}
		private void OnViewTypeChanged()
		{
			LoadAppointments();
		}
		/// <summary>
		/// Turns a scheduler time into UTC for server queries: Local values are converted,
		/// Unspecified ones are first marked local with AsLocalDt and then converted, and Utc
		/// values are returned as they are.
		/// </summary>
		private DateTime SetUtcValue(DateTime dateTime)
		{
			if (dateTime.Kind == DateTimeKind.Local)
			{
				return DateTimeUtil.ToUtcDT(dateTime);
			}
			else if (dateTime.Kind == DateTimeKind.Unspecified)
			{
				return DateTimeUtil.ToUtcDT(((DateTime)DateTimeUtil.AsLocalDt(dateTime)));
			}
			else
			{
				return dateTime;
			}
		}
		/// <summary>
		/// Fills an occurrence exception from the diary object, with dates passed through ToLocalDt
		/// and the diary object and local time zone id stored in the custom fields mapped in
		/// CustomInitializeComponent.
		/// </summary>
		private Appointment CopyExceptionAppointment(IDiaryAppointment diaryAppointment, Appointment controlAppointment)
		{
			controlAppointment.Subject = diaryAppointment.Subject;
			controlAppointment.Description = diaryAppointment.Message;
			controlAppointment.Start = DateTimeUtil.ToLocalDt(diaryAppointment.StartDate);
			controlAppointment.End = DateTimeUtil.ToLocalDt(diaryAppointment.EndDate);
			controlAppointment.AllDay = diaryAppointment.AllDay;
			controlAppointment.CustomFields["AppointmentObject"] = diaryAppointment;
			controlAppointment.CustomFields["TimeZoneId"] = TimeZoneInfo.Local.Id;
			return controlAppointment;
		}
		/// <summary>
		/// Flattens the checked calendars of every list; a calendar checked in two lists appears
		/// twice.
		/// </summary>
		private List<IDiaryUserCalendar> GetCheckedCalendars()
		{
			List<IDiaryUserCalendar> checkedCalendars = new List<IDiaryUserCalendar>();
			foreach (CalendarItemList calendarList in calendars)
			{
				checkedCalendars.AddRange(calendarList.CheckedCalendars);
			}
			return checkedCalendars;
		}
		//------------------------------------------------------------------------------------------
		private bool IsCalendarDisplayed(int calendarId)
		{
			foreach (CalendarItemList calendarList in calendars)
			{
				if (calendarList.ContainsCheckedCalendar(calendarId))
				{
					return true;
				}
			}
			return false;
		}
		//------------------------------------------------------------------------------------------
		internal List<IDiaryUserCalendar> GetAllCalendars()
		{
			List<IDiaryUserCalendar> allCalendars = new List<IDiaryUserCalendar>();
			foreach (CalendarItemList calendarList in calendars)
			{
				allCalendars.AddRange(calendarList.Calendars);
			}
			return allCalendars;
		}
		//------------------------------------------------------------------------------------------
		private IDiaryUserCalendar GetCalendar(int calendarId)
		{
			List<IDiaryUserCalendar> allCalendars = new List<IDiaryUserCalendar>();
			// Returns the first calendar with the ID across all lists, checked or not.
			foreach (CalendarItemList calendarList in calendars)
			{
				foreach (IDiaryUserCalendar calendar in calendarList.Calendars)
				{
					if (calendar.ID == calendarId)
					{
						return calendar;
					}
				}
			}
			return null;
		}
		//------------------------------------------------------------------------------------------
		public void InitialiseStartAndEndDates(DateTime start, DateTime end)
		{
			// Snapped with the rules of the view that is active at the call, so the result depends
			// on whether the OptionPanel setter has already selected the saved view; setting
			// initialised here enables LoadAppointments.
			this.start = GetRangeStartDate(start);
			this.end = GetRangeEndDate(end);

			this.initialised = true;
		}

		/// <summary>
		/// Full reload for the active view's visible interval. Inside storage and control updates
		/// it clears every appointment, queries the session in UTC for the checked calendar IDs,
		/// converts each top-level appointment with the children that name it as
		/// RecurrenceParentId, and adds them in one AddRange. There is no catch: a failure reaches
		/// the caller after finally restores the flag and closes the updates.
		/// </summary>
		public void LoadAppointments()
		{
			if (!this.initialised) return; //avoid the init event

			try
			{
				this.loading = true;
				schedulerStorage.BeginUpdate();
				schedulerControl.BeginUpdate();


				//clear existing appointments
				schedulerStorage.Appointments.Clear();

				// A local list of IDs that shadows the calendars field; with no calendar checked
				// the query receives an empty list.
				List<int> calendars = new List<int>();
				foreach (IDiaryUserCalendar idc in GetCheckedCalendars())
				{
					calendars.Add(idc.ID);
				}

				//get times as utc times - to avoid dst errors
				DateTime start = SetUtcValue(schedulerControl.ActiveView.GetVisibleIntervals().Start);
				DateTime end = SetUtcValue(schedulerControl.ActiveView.GetVisibleIntervals().End);

				List<IDiaryAppointment> diaryAppointments = this.session.GetAppointments(start, end, calendars);
				List<Appointment> controlAppointments = new List<Appointment>();

				foreach (IDiaryAppointment ida in diaryAppointments)
				{
					//ignore child appointments
					if (ida.RecurrenceParentId != -1) continue;

					List<IDiaryAppointment> exceptions = new List<IDiaryAppointment>();
					if (ida.RecurrencePattern != null)
					{
						//if client leaves weekdays set to None then reset to weekdays otherwise recurring
						//will not appear
						if (ida.RecurrencePattern.WeekDays == 0)
						{
							ida.RecurrencePattern.WeekDays = 2;
						}
						// Children are found by a second pass over the same result, so an
						// exception is attached only when the server returned it together with its
						// parent.
						foreach (IDiaryAppointment child in diaryAppointments)
						{
							if (child.RecurrenceParentId == ida.ID)
							{
								exceptions.Add(child);
							}
						}
					}

					controlAppointments.Add(this.appointmentUiController.ToControlAppointment(schedulerStorage, ida, exceptions));
				}
				schedulerStorage.Appointments.AddRange(controlAppointments.ToArray());

				//preload the days for the current displayed month in a new thread
				ThreadPool.QueueUserWorkItem(new WaitCallback(AsynchSetBoldedDatesForCurrentView), null);
			}
			finally
			{
				// Cleared in finally so calendar list events can trigger reloads again even after
				// a failed load.
				this.loading = false;
				schedulerStorage.EndUpdate();
				schedulerControl.EndUpdate();
			}
		}
		/// <summary>
		/// Runs on a thread-pool thread and bolds days from the start of the month of start to the
		/// end of the month of end. Single-appointment dates come from FindDatesForMonth and
		/// recurring ones from the UI controller's expansion; they are merged without duplicates
		/// and handed to the outlook bar panel. It reads start, end and the calendar lists, which
		/// the UI thread also sets.
		/// </summary>
		private void AsynchSetBoldedDatesForCurrentView(object threadState)
		{
			try
			{
				DateTime start = this.start.StartOfMonth();
				DateTime end = this.end.EndOfMonth();

				//if the dates are the same, dont refresh again
				//this may happen for example when a reload is triggered by the occurs change event of the calendars
				//tree which fires when the calendars tree is set to the end of the coll
				if (this.boldedStartDate == start)
				{
					return;
				}

				List<int> calendars = new List<int>();
				foreach (IDiaryUserCalendar idc in GetCheckedCalendars())
				{
					calendars.Add(idc.ID);
				}

				//use the non utc value, since we need to compare it to crystal dates at a very high level (the date the appointment starts)
				//if we use utc values the appointments will be booled incorrectly, it just has to be consistent
				//so pass local time in as utc - unless issues which i dont think there will be bc its monthly view
				List<DateTime> bolds = (calendars.Count == 0) ? new List<DateTime>() : this.session.FindDatesForMonth(DateTimeUtil.ToUtcDT(((DateTime)DateTimeUtil.AsLocalDt(end))), calendars);
				// With no checked calendars no server call is made and both lists stay empty, so
				// an empty bold list is set.
				List<IDiaryAppointment> recurringAppointments = (calendars.Count == 0) ? new List<IDiaryAppointment>() : this.session.GetRecurringAppointments(start, end, calendars);
				List<DateTime> recurringBolds = (recurringAppointments.Count == 0) ? new List<DateTime>() : this.appointmentUiController.GetDatesForRecurringAppointments(recurringAppointments, new DevExpress.XtraScheduler.TimeInterval(start, end));

				// Contains keeps each date once; dates already in bolds are kept as they are.
				foreach (DateTime dt in recurringBolds)
				{
					if (!bolds.Contains(dt))
					{
						bolds.Add(dt);
					}
				}

				this.boldedStartDate = start;
				this.OutlookBarPanel.BoldedDates = bolds;

			}
			catch (Exception x)
			{
				CMSLogger.Logger.Error(x);
			}
		}
		/// <summary>
		/// Gives a control appointment a blank DiaryAppointment and the local time zone id, so the
		/// edit handler always finds a diary object.
		/// </summary>
		private Appointment SetControlAppointmentCustomFieldDefaults(Appointment appointment)
		{
			appointment.CustomFields["AppointmentObject"] = new DiaryAppointment();
			appointment.CustomFields["TimeZoneId"] = TimeZoneInfo.Local.Id;
			return appointment;
		}
		/// <summary>
		/// Replaces the scheduler's edit form with AppointmentEditForm. An appointment with no
		/// diary object, or whose diary object has ID -1, is edited as a new appointment timed from
		/// the selected interval as in OnPopupMenuShowing; an existing diary object is passed
		/// without cloning. e.Handled is set in finally, so the built-in form is not shown even
		/// after a logged error.
		/// </summary>
		private void OnEditAppointmentFormShowing(object sender, AppointmentFormEventArgs e)
		{
			try
			{
				Appointment controlAppointment = e.Appointment;

				//enforce we always have and IDiaryAppointment object in CustomFields have to do this for keys n
				//stuff, get predictable types as well
				if (controlAppointment.CustomFields.Count == 0 || controlAppointment.CustomFields[0] == null)
				{
					controlAppointment = SetControlAppointmentCustomFieldDefaults(controlAppointment);
				}

				//this means we either deleting an occurrence, editing an instance or editing all the instances
				//tbh editing an instance should do this but we just map to 'edit all the instances' in appointment UI controller
				//for convenience
				bool newRecurring = controlAppointment.IsRecurring && this.schedulerStorage.Appointments.IsNewAppointment(controlAppointment);

				IDiaryAppointment ida = controlAppointment.CustomFields["AppointmentObject"] as IDiaryAppointment;
				if (ida == null || ida.ID == -1)
				{
					//create a new appointment instead - is this sensible for weird case of deleting single
					//appointment on recurring series - not sure but its only nasty edge case
					ida = new DiaryAppointment();
					ida.Guests = new List<AppointmentGuest>();

					if (schedulerControl.ActiveView.Type == SchedulerViewType.Day)
					{
						ida.StartDate = schedulerControl.SelectedInterval.Start;
						ida.EndDate = schedulerControl.SelectedInterval.End;
					}
					else
					{
						DateTime selectedDt = schedulerControl.SelectedInterval.Start;
						DateTime start = DateTime.Now;
						DateTime end = DateTime.Now.AddMinutes(30);
						ida.StartDate = new DateTime(selectedDt.Year, selectedDt.Month, selectedDt.Day, start.Hour, start.Minute, start.Second);
						ida.EndDate = new DateTime(selectedDt.Year, selectedDt.Month, selectedDt.Day, end.Hour, end.Minute, end.Second);
					}
				}

				AppointmentEditForm editForm = new AppointmentEditForm(ida, GetAllCalendars());
				editForm.ShowDialog();
			}
			catch (Exception x)
			{
				CMSLogger.Logger.Error(x);
			}
			finally
			{
				e.Handled = true;
			}
		}
		/// <summary>
		/// Colours each appointment with its calendar's colour and white text, and shows the bell
		/// for a follow-up that is neither None nor Complete. An appointment whose calendar is in
		/// no list keeps the default look and gets no bell, since both are set only inside the
		/// match.
		/// </summary>
		private void OnCustomiseAppointment(object sender, AppointmentViewInfoCustomizingEventArgs e)
		{
			// A direct cast, so an AppointmentObject of another type throws here; a null value
			// returns early.
			IDiaryAppointment ida = (IDiaryAppointment)e.ViewInfo.Appointment.CustomFields["AppointmentObject"];

			if (ida == null) return;

			int calendarId = ida.CalendarId;

			//colours
			foreach (IDiaryUserCalendar uc in GetAllCalendars())
			{
				if (uc.ID == calendarId)
				{
					ColorItem colorItem = CalendarColors.Instance.Color(uc.Color);
					e.ViewInfo.Appearance.BackColor = colorItem.Color;
					e.ViewInfo.Appearance.ForeColor = Color.White;

					if (ida.FollowUp != FollowUpType.Complete
						&& ida.FollowUp != FollowUpType.None)
					{
						e.ViewInfo.ShowBell = true;
					}
					break;
				}
			}
		}
		/// <summary>
		/// Linear search of the storage by diary ID returning the first match; every stored
		/// appointment must carry an IDiaryAppointment, since a missing one throws when .ID is
		/// read.
		/// </summary>
		private Appointment GetAppointment(int appointmentId)
		{
			for (int i = 0; i < schedulerStorage.Appointments.Count; i++)
			{
				Appointment loopAppt = schedulerStorage.Appointments[i];
				if ((loopAppt.CustomFields["AppointmentObject"] as IDiaryAppointment).ID == appointmentId)
				{
					return loopAppt;
				}
			}

			return null;
		}
		/// <summary>
		/// Like GetAppointment but only diary objects with a recurrence pattern can match, so an
		/// ordinary appointment with the same ID is never taken as a parent.
		/// </summary>
		private Appointment GetRecurrenceParentAppointment(int parentAppointmentId)
		{
			for (int i = 0; i < schedulerStorage.Appointments.Count; i++)
			{
				Appointment loopAppt = schedulerStorage.Appointments[i];
				IDiaryAppointment ida = loopAppt.CustomFields["AppointmentObject"] as IDiaryAppointment;
				//check if we have recurrence and if the id is the parent if so return 
				if (ida.RecurrencePattern != null && ida.ID == parentAppointmentId)
				{
					return loopAppt;
				}
			}
			return null;
		}
		/// <summary>
		/// The Delete key never reaches the base scheduler, so its built-in delete does not run;
		/// all other keys go through unchanged.
		/// </summary>
		private class MyScheduleControl : SchedulerControl
		{
			protected override void OnKeyDown(System.Windows.Forms.KeyEventArgs e)
			{
				if (e.KeyCode == System.Windows.Forms.Keys.Delete)
				{
					//handle elsewhere
				}
				else
				{
					base.OnKeyDown(e);
				}
			}
		}
		/// <summary>
		/// View settings saved under the oe.ui.calendar preference keys. Load defaults the view to
		/// Day and takes each value only when present and parseable, leaving a TimeSpan property at
		/// zero otherwise, which the OptionPanel setter reads as not set. Save writes all six
		/// values together and logs any error.
		/// </summary>
		private class FormPanelPreferences
		{
			#region Keys
			private const string CalendarCurrentViewKey = "oe.ui.calendar.view.current";
			private const string CalendarTimeScaleKey = "oe.ui.calendar.timescale";
			private const string CalendarVisibleTimeStartKey = "oe.ui.calendar.visibletime.start";
			private const string CalendarVisibleTimeEndKey = "oe.ui.calendar.visibletime.end";
			private const string CalendarWorkTimeStartKey = "oe.ui.calendar.worktime.start";
			private const string CalendarWorkTimeEndKey = "oe.ui.calendar.worktime.end";
			#endregion
			public SchedulerViewType ViewType
			{
				get;
				set;
			}
			public void Save()
			{
				try
				{
					Dictionary<string, object> values = new Dictionary<string, object>();
					// Stored as the enum's integer; Load reads it back with Int32.TryParse on a
					// string.
					values.Add(CalendarCurrentViewKey, (int)ViewType);
					values.Add(CalendarTimeScaleKey, TimeScale);
					values.Add(CalendarVisibleTimeStartKey, VisibleTimeStart);
					values.Add(CalendarVisibleTimeEndKey, VisibleTimeEnd);
					values.Add(CalendarWorkTimeStartKey, WorkTimeStart);
					values.Add(CalendarWorkTimeEndKey, WorkTimeEnd);
					CMS.Ui.Preference.PreferenceController.Instance.SavePreferences(values);				
				}
				catch (Exception ex)
				{
					CMSLogger.Logger.Error(ex);
				}
			}
			public void Load()
			{
				ViewType = SchedulerViewType.Day;
				// Values are cast to string before parsing, so a stored non-string value throws
				// out of Load.
				Dictionary<string, object> values = CMS.Ui.Preference.PreferenceController.Instance.ReadPreferences("oe.ui.calendar");
				// An empty result leaves the view type at Day and every time setting at zero.
				if (values.Count > 0)
				{
					int loadValue = 0;
					if (values.ContainsKey(CalendarCurrentViewKey)
						&& Int32.TryParse((string)values[CalendarCurrentViewKey], out loadValue))
					{
						ViewType = (SchedulerViewType)loadValue;
					}
					TimeSpan loadSpan = TimeSpan.Zero;
					if (values.ContainsKey(CalendarTimeScaleKey)
						&& TimeSpan.TryParse((string)values[CalendarTimeScaleKey], out loadSpan))
					{
						TimeScale = loadSpan;
					}
					TimeSpan loadTimeSpan = TimeSpan.Zero;
					if (values.ContainsKey(CalendarVisibleTimeStartKey)
						&& TimeSpan.TryParse((string)values[CalendarVisibleTimeStartKey], out loadTimeSpan))
					{
						VisibleTimeStart = loadTimeSpan;
					}
					TimeSpan loadTimeSpan2 = TimeSpan.Zero;
					if (values.ContainsKey(CalendarVisibleTimeEndKey)
						&& TimeSpan.TryParse((string)values[CalendarVisibleTimeEndKey], out loadTimeSpan2))
					{
						VisibleTimeEnd = loadTimeSpan2;
					}
					TimeSpan loadWorkTimeSpan = TimeSpan.Zero;
					if (values.ContainsKey(CalendarWorkTimeStartKey)
						&& TimeSpan.TryParse((string)values[CalendarWorkTimeStartKey], out loadWorkTimeSpan))
					{
						WorkTimeStart = loadWorkTimeSpan;
					}
					TimeSpan loadWorkTimeSpan2 = TimeSpan.Zero;
					if (values.ContainsKey(CalendarWorkTimeEndKey)
						&& TimeSpan.TryParse((string)values[CalendarWorkTimeEndKey], out loadWorkTimeSpan2))
					{
						WorkTimeEnd = loadWorkTimeSpan2;
					}
				}
			}
			public TimeSpan TimeScale
			{
				get;
				set;
			}
			public TimeSpan VisibleTimeStart
			{
				get;
				set;
			}
			public TimeSpan VisibleTimeEnd
			{
				get;
				set;
			}
			public TimeSpan WorkTimeStart
			{
				get;
				set;
			}
			public TimeSpan WorkTimeEnd
			{
				get;
				set;
			}
		}
		/// <summary>
		/// Registers for every diary appointment notification on creation and forwards each one to
		/// the panel. Invoke runs the panel method synchronously on the thread owning the panel's
		/// handle, so storage changes happen on the UI thread. Each cookie slot holds a
		/// registration handle, -1 meaning not registered, which Unregister skips.
		/// </summary>
		private class CalendarFormPanelEventSink : UiEventSink
		{
			int[] cookies = new int[] { -1 };
			CalendarFormPanel formPanel = null;

			public CalendarFormPanelEventSink(CalendarFormPanel formPanel, SynchronizationContext context)
				: base(context)
			{
				this.formPanel = formPanel;
				cookies[0] = BusinessAdapter.Instance.Notification.Register(this, NotificationClass.DIARYAPPOINTMENT.ToString(), NotificationType.ALL);
			}
			public void Unregister()
			{
				try
				{
					foreach (int cookie in cookies)
					{
						if (cookie != -1)
						{
							BusinessAdapter.Instance.Notification.Unregister(cookie);
						}
					}
				}
				catch (Exception x)
				{
					CMSLogger.Logger.Error(x);
				}
			}
			/// <summary>
			/// CREATE and UPDATE carry the diary object, DELETE a boxed int ID; other event types
			/// are ignored, and any error, including one from Invoke, is logged.
			/// </summary>
			public override void OnUiEvent(ObjectEventArgs e)
			{
				try
				{
					//we should always get objects of this type
					if (e.EventClass == NotificationClass.DIARYAPPOINTMENT.ToString())
					{
						IDiaryAppointment ida = e.EventObject as IDiaryAppointment;

						switch (e.EventType)
						{
							case NotificationType.CREATE:
								formPanel.Invoke(new Action<IDiaryAppointment>(formPanel.CreateAppointment), new object[] { ida });
								break;

							case NotificationType.UPDATE:
								formPanel.Invoke(new Action<IDiaryAppointment>(formPanel.UpdateAppointment), new object[] { ida });
								break;

							//an id of the deleted appointment will be sent
							case NotificationType.DELETE:
								// Unboxing cast, so a payload that is not an int throws and is
								// logged.
								int appointmentId = (int)e.EventObject;
								formPanel.Invoke(new Action<int>(formPanel.DeleteAppointment), new object[] { appointmentId });
								break;
						}
					}
				}
				catch (Exception x)
				{
					CMSLogger.Logger.Error(x);
				}
			}
		}
	}
}

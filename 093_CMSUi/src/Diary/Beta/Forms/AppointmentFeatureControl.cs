/*
 * Hosts one calendar view at a time inside a docked panel and forwards the diary calendar
 * interface to that view. Setting CurrentView clears the panel and builds a day, work-week, week
 * or month panel seeded with CurrentDate. It then subscribes to that panel's popup and
 * double-click events and hands it the current user. CurrentDate, CurrentUser and
 * SelectedAppointment pass through to the live calendar when one exists. Contains, Add, Remove,
 * Update and Clear are marshalled onto the control's UI thread with Invoke, and they answer false
 * or do nothing while no calendar exists. A right-click opens a context menu built from the
 * current selection, and a double-click opens the diary entry wizard for a new or existing entry.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;

using CMS.Business.Diary;
using CMS.Business.User;
using CMS.Business.Util;
using CMS.Diary.Ui;
using CMS.Ui.MenuCommands;
using CMS.Ui.Diary.Beta.Features;

namespace CMS.Ui.Diary.Beta.Forms
{
    /// <summary>
    /// Control which wraps the AppointMentCalendarControl, and other calendar controls into a single feature
    /// Container control.
    /// </summary>
	public class AppointmentFeatureControl : System.Windows.Forms.UserControl, IAppointmentFeatureCalender 
	{
		/// <summary>
		/// Docked container whose only child is the calendar made by CurrentView; it is emptied
		/// each time the view changes.
		/// </summary>
		private System.Windows.Forms.Panel calendarPanel;

		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Occurs when a popup menu is shown
		/// </summary>
		[field: NonSerialized]
		public event AppointmentEventHandler OnPopup;

		/// <summary>
		/// Occurs when a an appointment is double clicked
		/// </summary>
		[field: NonSerialized]
		public event AppointmentEventHandler AppointmentDoubleClick;

		/// <summary>
		/// No calendar exists after construction, so until CurrentView builds one the pass-through
		/// members return their empty defaults.
		/// </summary>
		public AppointmentFeatureControl()
		{
			InitializeComponent();
		}

		#region Properties

        /// <summary>
        /// CurrentDate
        /// </summary>
		public DateTime CurrentDate
		{
			get
			{
				return currentDate;
			}
			set
			{
				// Stored even when no calendar exists, so the next view built by CurrentView
				// starts on this date.
				currentDate = value; 
				if (currentCalendar != null)
				{
					CurrentCalendar.CurrentDate = value;
				}
			}
		}

		private DateTime currentDate = DateTime.Now;

        /// <summary>
        /// CurrentUser
        /// </summary>
        public AppointmentUsers CurrentUser
		{
			get
			{
				return currentUser;
			}
			set
			{
				// The live calendar is told now; a calendar created later by CurrentView is
				// given this value when it is built.
				currentUser = value; 
				if (currentCalendar != null)
				{
					currentCalendar.CurrentUser = value;
				}
			}
		}

        /// <summary>
        /// User
        /// </summary>
        public IUserInfo User
        {
            get
            {
                return userInfo;
            }
            set
            {
                userInfo = value;
            }
        }

        /// <summary>
        /// Passed to the follow-up menu command built in ContextMenuCommands.
        /// </summary>
        private IUserInfo userInfo = null;

		/// <summary>
		/// Starts as None; CurrentView copies it onto each calendar it builds.
		/// </summary>
		AppointmentUsers currentUser = AppointmentUsers.None;

		/// <summary>
		/// Set by OnCalendarPopup to the start of the right-clicked appointment or slot, and then
		/// read by the follow-up menu command.
		/// </summary>
		private DateTime currentStartDate = DateTime.Now;

        /// <summary>
        /// CurrentStartDate
        /// </summary>
        public DateTime CurrentStartDate
		{
			get
			{
				return currentStartDate;
			}
			set
			{
				currentStartDate = value; 
			}
		}

		private DateTime currentEndDate = DateTime.Now;

        /// <summary>
        /// CurrentEndDate
        /// </summary>
        public DateTime CurrentEndDate
		{
			get
			{
				return currentEndDate;
			}
			set
			{
				currentEndDate = value; 
			}
		}

		/// <summary>
		/// Read by every pass-through member; it stays null until CurrentView builds a view and is
		/// replaced each time the view changes.
		/// </summary>
		private IAppointmentFeatureCalender currentCalendar = null;

        /// <summary>
        /// MonthStartDisplayDate
        /// </summary>
        public DateTime MonthStartDisplayDate
		{
			get
			{
                // Only the month panel exposes its visible range; other views fall back to the
                // range last stored by a popup, e.g. a right-click on a 9:00 to 10:00 day-view
                // slot yields 9:00.
                AppointmentFeatureMonthCalendarPanel monthView = currentCalendar as AppointmentFeatureMonthCalendarPanel;
				return monthView == null ? CurrentStartDate : 
                    monthView.FirstDate; 
			}
		}
        /// <summary>
        /// MonthEndDisplayDate
        /// </summary>
        public DateTime MonthEndDisplayDate
        {
            get
            {
                AppointmentFeatureMonthCalendarPanel monthView = currentCalendar as AppointmentFeatureMonthCalendarPanel;
                return monthView == null ? CurrentEndDate :
                    monthView.LastDate;
            }
        }

		/// <summary>
		/// Gets/Sets the interface represending the underlying calendar implementation
		/// </summary>
		public IAppointmentFeatureCalender CurrentCalendar
		{
			get
			{
				return currentCalendar;
			}
			set
			{
				// Replaces the reference only: unlike CurrentView, this adds nothing to the panel
				// and subscribes to no events.
				currentCalendar = value; 
			}
		}

        /// <summary>
        /// CurrentView
        /// </summary>
		public AppointmentViews CurrentView
		{
			get
			{
				return currentView;
			}
			set
			{
				// Don't allow readding of the current view
				if (currentView == value)
				{
					// Because the field starts as UserDef, assigning UserDef before any other view
					// returns here and no calendar is created.
					return; 
				}

				// The previous view is removed before the new one is built, so only the new view
				// remains in the panel.
				calendarPanel.Controls.Clear(); 
				currentView = value; 
				Control control = null; 
            
				switch (value)
				{
					// Day and work-week use the same panel type; WorkWeek is set before
					// CurrentDate because the panel snaps the date to a day or week start
					// depending on that flag.
					case AppointmentViews.DayView:
						AppointmentFeatureDayCalendarPanel dayView = new AppointmentFeatureDayCalendarPanel();
						dayView.WorkWeek = false;
						dayView.CurrentDate = CurrentDate;
						control = dayView;
						break;
					case AppointmentViews.WorkWeek:
						AppointmentFeatureDayCalendarPanel workWeekView = new AppointmentFeatureDayCalendarPanel();
						workWeekView.WorkWeek = true;
						workWeekView.CurrentDate = CurrentDate;
						control = workWeekView;
						break;
					case AppointmentViews.WeekView:
						AppointmentFeatureWeekCalendarPanel weekView = new AppointmentFeatureWeekCalendarPanel();
						weekView.CurrentDate = CurrentDate;
						control = weekView;
						break;
					// UserDef and any unlisted value fall back to the month panel.
					case AppointmentViews.UserDef:
					case AppointmentViews.MonthView:
					default:
						AppointmentFeatureMonthCalendarPanel monthView = new AppointmentFeatureMonthCalendarPanel();
						monthView.CurrentDate = CurrentDate;
						control = monthView;
						break;
				}

				control.Dock = DockStyle.Fill; 
				calendarPanel.Controls.Add(control);
				// Event hooks and the user copy run only if the built control implements the
				// calendar interface; this copy is how views created after a CurrentUser change
				// receive the user.
				currentCalendar = control as IAppointmentFeatureCalender;
				if (currentCalendar != null)
				{
					currentCalendar.OnPopup += new AppointmentEventHandler(OnCalendarPopup); 
					currentCalendar.AppointmentDoubleClick += new AppointmentEventHandler(OnCalendarAppointmentDoubleClick); 
					currentCalendar.CurrentUser = currentUser;
				}
			}
		}
		private AppointmentViews currentView = AppointmentViews.UserDef; 
		
        /// <summary>
        /// SelectedAppointment
        /// </summary>
		public DiaryEntryInfo SelectedAppointment
		{
			get
			{
				return currentCalendar == null ? null : 
					currentCalendar.SelectedAppointment; 
			}
			set
			{
				if (currentCalendar != null)
				{
					currentCalendar.SelectedAppointment = value;
				}
			}
		}
		
        /// <summary>
        /// ContextMenuCommands
        /// </summary>
        private CMSMenuCommand[] ContextMenuCommands
		{
			// Rebuilt on each popup so it reflects the selection at that moment: create and print
			// are always present, open, modify, delete and follow-up only with a selected
			// appointment, and synchronise only when appointment synchronisation is on.
			get
			{
				ArrayList comands = new ArrayList(); 
				comands.Add(new CMS.Ui.Diary.Beta.Features.MenuCommands.CreateAppointmentMenuCommand(this)); 
                comands.Add(new CMS.Ui.Diary.Beta.Features.MenuCommands.PrintAppointmentMenuCommand(this));

				if (SelectedAppointment != null)
				{
					comands.Add(new SeparatorMenuCommand()); 
					comands.Add(new CMS.Ui.Diary.Beta.Features.MenuCommands.OpenAppointmentMenuCommand(this)); 
					comands.Add(new CMS.Ui.Diary.Beta.Features.MenuCommands.ModifyAppointmentMenuCommand(this)); 
					comands.Add(new CMS.Ui.Diary.Beta.Features.MenuCommands.DeleteAppointmentMenuCommand(this)); 
				}

				// Add the followup menu items
				DiaryEntryInfo selectedAppointment = this.SelectedAppointment;
				if (selectedAppointment != null)
				{
					comands.Add(new SeparatorMenuCommand());
					comands.Add(new CMS.Ui.FollowUp.FollowUpMenuCommand(selectedAppointment, CMS.Util.EnumUtil.GetDescription(CMS.Business.Notification.NotificationClass.DIARYAPPOINTMENT), this.User, this.CurrentStartDate)); 
				}

				if (CMS.Ui.Diary.Sync.OutlookDiarySync.SynchroniseAppointments)
				{
					comands.Add(new SeparatorMenuCommand()); 
					comands.Add(new CMS.Ui.Diary.Sync.SynchroniseMenuCommand(false, true, false)); 
				}

				// ToArray with the element type yields a typed array; each added item must be
				// castable to CMSMenuCommand for this to succeed.
				return (CMSMenuCommand[])comands.ToArray(typeof(CMSMenuCommand));
			}
		}

		#endregion

        /// <summary>
        /// Contains
        /// </summary>
		public bool Contains(DiaryEntryInfo appointmentInfo)
		{
			// Invoke runs the private worker on the thread that owns the control's handle and
			// blocks until it returns; the boxed result is then unboxed to bool.
			return (bool)this.Invoke(new ThreadSafeMethod(ThreadSafeContains), new object[] {appointmentInfo}); 
		}
		private bool ThreadSafeContains(DiaryEntryInfo appointmentInfo)
		{
			return currentCalendar == null ? false : 
				currentCalendar.Contains(appointmentInfo); 
		}

        /// <summary>
        /// Add
        /// </summary>
        public bool Add(DiaryEntryInfo appointmentInfo)
		{
			return (bool)this.Invoke(new ThreadSafeMethod(ThreadSafeAdd), new object[] {appointmentInfo}); 
		}
		private bool ThreadSafeAdd(DiaryEntryInfo appointmentInfo)
		{
			return currentCalendar == null ? false : 
				currentCalendar.Add(appointmentInfo); 
		}

        /// <summary>
        /// Remove
        /// </summary>
		public bool Remove(DiaryEntryInfo appointmentInfo)
		{
			return (bool)this.Invoke(new ThreadSafeMethod(ThreadSafeRemove), new object[] {appointmentInfo}); 
		}
		private bool ThreadSafeRemove(DiaryEntryInfo appointmentInfo)
		{
			return currentCalendar == null ? false : 
				currentCalendar.Remove(appointmentInfo); 
		}

        /// <summary>
        /// Update
        /// </summary>
		public bool Update(DiaryEntryInfo appointmentInfo)
		{
			return (bool)this.Invoke(new ThreadSafeMethod(ThreadSafeUpdate), new object[] {appointmentInfo}); 
		}
		private bool ThreadSafeUpdate(DiaryEntryInfo appointmentInfo)
		{
			return currentCalendar == null ? false : 
				currentCalendar.Update(appointmentInfo); 
		}

        /// <summary>
        /// Appointments
        /// </summary>
		public DiaryEntryInfo[] Appointments
		{
			get
			{
				// Returns a new empty array rather than null when no view exists, so callers can
				// enumerate the result without a null check.
				return currentCalendar == null ? new DiaryEntryInfo[0] : 
					currentCalendar.Appointments; 
			}
		}

        /// <summary>
        /// SelectedAppointments
        /// </summary>
		public DiaryEntryInfo[] SelectedAppointments
		{
			get
			{
				return currentCalendar == null ? new DiaryEntryInfo[0] : 
					currentCalendar.SelectedAppointments; 
			}
		}

        /// <summary>
        /// Clear
        /// </summary>
		public void Clear()
		{
			// Same marshalling as Contains, but through the parameterless delegate.
			this.Invoke(new ThreadSafeMethodNoParams(ThreadSafeClear)); 
		}
		private void ThreadSafeClear()
		{
			if (currentCalendar != null)
			{
				currentCalendar.Clear(); 
			}
		}
        
        /// <summary>
        /// Called when an appointment is right clicked
        /// </summary>
		private void OnCalendarPopup(DiaryEntryInfo appointmentInfo, Point p, DateTime start, DateTime end)
		{
			// Listeners are notified before the stored range changes and before the menu opens.
			if (OnPopup != null)
			{
				OnPopup(appointmentInfo, p, start, end); 
			}

			// Stored before the menu is built because the follow-up command is created with
			// CurrentStartDate.
			CurrentStartDate = start; 
			CurrentEndDate = end; 

			// Create the menu, and set it off
			PopupMenu menu = new PopupMenu();
			menu.MenuCommands.AddRange(ContextMenuCommands);
			// p arrives in the hosted calendar's coordinates; since that calendar fills this
			// control, PointToScreen on this control maps p to the screen.
			menu.TrackPopup(this, this.PointToScreen(p)); 
		}

		/// <summary>
		/// Called when an appointment is double clicked
		/// </summary>
		public void OnCalendarAppointmentDoubleClick(DiaryEntryInfo appointmentInfo, Point p, DateTime start, DateTime end)
		{
            // A null appointment means an empty slot was double-clicked, so a new-entry wizard is
            // prepared for the clicked range; otherwise the wizard edits the given entry.
            Diary.Wizards.DiaryEntryWizard wizard = null; 

            if (appointmentInfo == null)
            {
                wizard = new Diary.Wizards.DiaryEntryWizard();
                IUserInfo user = CMS.Ui.Util.Authentication.Instance.LoggedOnUser;
                // The configured default user ID takes precedence, with the logged-on user's ID
                // passed as the default; e.g. a configured ID of 42 causes user 42 to be fetched,
                // while -1 keeps the logged-on user without a lookup.
                int userId = CMS.Config.CMSConfigurationSettings.GetConfigInt(
                    "cms.app.default.user", CMS.Ui.Util.Authentication.Instance.LoggedOnUser.ID);
                if (userId != -1)
                {
                    user = CMS.Ui.User.UserSessionProxy.Instance.GetUserByID(userId);
                }
                wizard.User = user;
                wizard.StartDate = start;
                wizard.EndDate = end;
                wizard.SetFollowUpTime(); 
            }
            else
            {
                wizard = new Diary.Wizards.DiaryEntryWizard(appointmentInfo);
            }

            wizard.StartPosition = FormStartPosition.CenterParent;
            // ShowDialog blocks until the wizard closes; this method makes no change to the
            // calendar afterwards.
            wizard.ShowDialog(); 
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.calendarPanel = new System.Windows.Forms.Panel();
            this.SuspendLayout();
            // 
            // calendarPanel
            // 
            this.calendarPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.calendarPanel.Location = new System.Drawing.Point(0, 0);
            this.calendarPanel.Name = "calendarPanel";
            this.calendarPanel.Size = new System.Drawing.Size(647, 542);
            this.calendarPanel.TabIndex = 0;
            // 
            // AppointmentFeatureControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.calendarPanel);
            this.Name = "AppointmentFeatureControl";
            this.Size = new System.Drawing.Size(647, 542);
            this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Delegates
		/// </summary>
		delegate bool ThreadSafeMethod(DiaryEntryInfo appointmentInfo); 
		/// <summary>
		/// Delegate shapes that Invoke uses to run the worker methods on the UI thread.
		/// </summary>
		delegate void ThreadSafeMethodNoParams();
	}
}

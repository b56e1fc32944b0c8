/*
 * Displays one user's timesheets for a five-day work week in a daily calendar control, and returns
 * those timesheets and the selected ones as TimesheetInfo objects. Assigning CurrentDate or User
 * calls UpdateData, which wipes the control, asks for the work week's timesheets, sorts them and
 * adds an appointment for each, storing the timesheet in its Tag. The getters read the selection
 * and list back from those Tags. The control's mouse-up and double-click go out through OnPopup
 * and OnTimesheetDoubleClick without a null check, so a handler must be attached first.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using CMS.Ui.Timesheet.Scheduler;
using ComponentGo.Calendars;
using System.ComponentModel;
using CMS.Ui.MenuCommands;
using CMS.Business.Timesheet;
using CMS.Business.Util;
using CMS.Ui.Timesheet.MenuCommands;
using CMS.Ui.Diary.Beta.Features;
using System.Collections;

namespace CMS.Ui.Diary.Beta.Forms
{
	/// <summary>
	/// Summary description for TimesheetFeatureWorkWeekCalendarPanel.
	/// </summary>
	public class TimesheetFeatureWorkWeekCalendarPanel : UserControl, ITimesheetFeatureCalender	
	{
		private DailyCalendar dayCalendar;

		[field: NonSerialized]		
		public event TimesheetEventHandler OnPopup;

		[field: NonSerialized]		
		public event EventHandler OnTimesheetDoubleClick;

		private DateTime currentDate = DateTime.Now;
		public DateTime CurrentDate 
		{		
			get => currentDate;
			set
			{
				// Compared against the control's FirstDate, so dates with the same StartOfWorkWeek
				// value reload only once. The stored currentDate is that work-week start.
				if (this.dayCalendar.FirstDate.Ticks != DateTimeUtil.StartOfWorkWeek(value).Ticks)
				{
					currentDate = this.dayCalendar.FirstDate = DateTimeUtil.StartOfWorkWeek(value);
					UpdateData();
				}
			}
		}

		/// <summary>
		/// Taken from the logged-on user when the panel is constructed, so loading works before
		/// User is set.
		/// </summary>
		private CMS.Business.User.IUserInfo userInfo = CMS.Ui.Util.Authentication.Instance.LoggedOnUser;
		public CMS.Business.User.IUserInfo User 
		{ 
			get => userInfo;
			set 
			{ 
				// Reloads only on an ID change, so a repeated assignment is ignored. A null value
				// throws once a user is already held.
				if (userInfo == null || userInfo.ID != value.ID)
				{
					userInfo = value;
					UpdateData();
				}
			}
		}

		private TimesheetUsers currentUser = TimesheetUsers.CurrentUser;
		public TimesheetUsers CurrentUser
		{
			get => currentUser;
			set
			{
				currentUser = value;
			}
		}

		private TimesheetViews currentView = TimesheetViews.WorkWeek;
		public TimesheetViews CurrentView
		{
			get => currentView;
			set
			{
				currentView = value;
			}
		}

		/// <summary>
		/// Every read returns new command instances tied to this panel.
		/// </summary>
		public CMSMenuCommand[] ContextMenuCommands 
		{
			get
			{
				return new CMSMenuCommand[]
				{
					new OpenCaseEntryMenuCommand(this),
					new PrintTimesheetMenuCommand(this)
				};
			}
		}

		/// <summary>
		///  Gets the selected timesheet, null if no timesheet is selected.
		/// </summary>
		/// <value></value>
		public TimesheetInfo SelectedTimesheet 
		{
			get	
			{
				// Gives null with no selection. Otherwise it gives the first selected Tag, which
				// is null when that Tag is not a TimesheetInfo.
				if (dayCalendar.Appointments.SelectedCount == 0) return null;

				return dayCalendar.Appointments.FirstSelected.Tag as TimesheetInfo;
			}
		}

		public TimesheetInfo[] Timesheets 
		{
			get 
			{
				ArrayList timesheetList = new ArrayList();

				foreach(Appointment appt in dayCalendar.Appointments)
				{
					// Appointments without a TimesheetInfo Tag are left out of the result.
					if (appt.Tag is TimesheetInfo)
					{
						timesheetList.Add(appt.Tag);
					}
				}

				return (TimesheetInfo[])timesheetList.ToArray(typeof(TimesheetInfo));
			}
		}
		
		public TimesheetInfo[] SelectedTimesheets 
		{
			get
			{
				if (dayCalendar.Appointments.SelectedCount == 0) return new TimesheetInfo[0];
				else
				{
					ArrayList selectedTimeSheets = new ArrayList();

					// Tags are not filtered here. ToArray with the element type requires each
					// selected Tag to be null or a TimesheetInfo, or it throws
					// InvalidCastException.
					foreach(Appointment appt in dayCalendar.Appointments.Selected)
					{
						selectedTimeSheets.Add(appt.Tag);
					}

					return (TimesheetInfo[])selectedTimeSheets.ToArray(typeof(TimesheetInfo));
				}
			}
		}

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public TimesheetFeatureWorkWeekCalendarPanel()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			CustomInitializeComponent();
		}

		/// <summary>
		/// Overrides the designer's FirstDate with MIN_VALUE so that the first CurrentDate
		/// assignment always differs and triggers a load. Five visible columns match the work-week
		/// range queried in UpdateData.
		/// </summary>
		private void CustomInitializeComponent()
		{
			dayCalendar.FirstDate = CMS.Business.Util.DateTimeUtil.MIN_VALUE;
			dayCalendar.VisibleColumns = 5;
			dayCalendar.FreeHourColor = Color.FromArgb(255, 244, 188); // Orange
			dayCalendar.WorkHourColor = Color.FromArgb(255, 255, 213); // Beige
			dayCalendar.WorkHourColorSecond = Color.FromArgb(255, 255, 213); // Beige
		}

		/// <summary>
		/// Never blocks deactivation.
		/// </summary>
		public bool PrepareForDeactivate()
		{
			return true;
		}

		public void UpdateData()
		{
			// Emptying the calendar first means that a failed query shows nothing rather than the
			// previous week.
			dayCalendar.Appointments.Clear();

			// The query covers only the work week, from the start to the end of CurrentDate's work
			// week.
			ArrayList timesheets = CMS.Business.Util.IteratorUtil.GetAllAndRelease(CMS.Ui.Util.BusinessAdapter.Instance.Timesheet.GetAll(User, 
				DateTimeUtil.StartOfUtcWorkWeek(CurrentDate), DateTimeUtil.EndOfUtcWorkWeek(CurrentDate), true));

			// TimesheetComparer fixes the insertion order of the appointments.
			timesheets.Sort(new TimesheetComparer());

			foreach(TimesheetInfo ts in timesheets)
			{
				Appointment appt = new Appointment();

				appt.BackColor = TimesheetEntry.CONFIRMED_COLOR;
				// Times pass through ToLocalDt for display, while the Tag keeps the original
				// TimesheetInfo object.
				appt.Start = DateTimeUtil.ToLocalDt(ts.StartDate);
				appt.End = DateTimeUtil.ToLocalDt(ts.EndDate);
				appt.Text = ts.SummaryText;
				appt.Tag = ts;
				
				dayCalendar.Appointments.Add(appt);
			}
			
			// Returns the cursor to its default after loading.
			Cursor.Current = Cursors.Default;			
		}

		private void OnMouseUp(object sender, MouseEventArgs e)
		{
			// Sends the calendar-relative point and the released button for any mouse button.
			OnPopup(new Point(e.X, e.Y), e.Button);
			return;
		}

		private void OnDoubleClick(object sender, EventArgs e)
		{
			OnTimesheetDoubleClick(sender, e);
			return;	
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// The designer container is released only on an explicit Dispose, before the base
			// class cleans up.
			if( disposing )
			{
				if(components != null)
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
			this.dayCalendar = new ComponentGo.Calendars.DailyCalendar();
			this.SuspendLayout();
			// 
			// dayCalendar
			// 
			this.dayCalendar.AllowDrop = false;
			this.dayCalendar.BehaviorsOptions = ComponentGo.Calendars.BehaviorOptions.None;
			this.dayCalendar.Dock = System.Windows.Forms.DockStyle.Fill;
			this.dayCalendar.FirstDate = new System.DateTime(2006, 10, 9, 0, 0, 0, 0);
			this.dayCalendar.Location = new System.Drawing.Point(0, 0);
			this.dayCalendar.Name = "dayCalendar";
			this.dayCalendar.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.dayCalendar.Size = new System.Drawing.Size(593, 512);
			this.dayCalendar.TabIndex = 0;
			this.dayCalendar.DoubleClick += new System.EventHandler(this.OnDoubleClick);
			this.dayCalendar.MouseUp += new System.Windows.Forms.MouseEventHandler(this.OnMouseUp);
			// 
			// TimesheetFeatureWorkWeekCalendarPanel
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.dayCalendar);
			this.Name = "TimesheetFeatureWorkWeekCalendarPanel";
			this.Size = new System.Drawing.Size(593, 512);
			this.ResumeLayout(false);
		}
		#endregion Component Designer generated code
    }
}

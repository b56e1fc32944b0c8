/*
 * Lists one user's timesheets for a week in a weekly calendar control, offering them, and whatever
 * is selected, as TimesheetInfo objects. A change to CurrentDate or User runs UpdateData, which
 * empties the control, queries that week's timesheets, sorts them and turns each into an
 * appointment that holds the timesheet in its Tag. Those Tags are what SelectedTimesheet,
 * SelectedTimesheets and Timesheets return. Double-click and mouse-up on the control are relayed
 * through OnTimesheetDoubleClick and OnPopup. Both are invoked directly, so the host must
 * subscribe before any click.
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
	/// Summary description for TimesheetFeatureWeekCalendarPanel.
	/// </summary>
	public class TimesheetFeatureWeekCalendarPanel : UserControl, ITimesheetFeatureCalender	
	{
		private WeeklyCalendar weeklyCalendar;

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
				// The comparison is with the control's FirstDate, so any two dates sharing a
				// StartOfWeek value cause only one reload. currentDate holds that week start, not
				// the raw value.
				if (this.weeklyCalendar.FirstDate.Ticks != DateTimeUtil.StartOfWeek(value).Ticks)
				{
					currentDate = this.weeklyCalendar.FirstDate = DateTimeUtil.StartOfWeek(value);
					UpdateData();
				}
			}
		}

		/// <summary>
		/// Seeded with the logged-on user at construction, so a load can run before User is
		/// assigned.
		/// </summary>
		private CMS.Business.User.IUserInfo userInfo = CMS.Ui.Util.Authentication.Instance.LoggedOnUser;
		public CMS.Business.User.IUserInfo User 
		{ 
			get => userInfo;
			set 
			{ 
				// Only a different ID reloads, and reassigning the same user is a no-op. Once a
				// user is held, a null value throws on value.ID.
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

		private TimesheetViews currentView = TimesheetViews.FullWeek;
		public TimesheetViews CurrentView
		{
			get => currentView;
			set
			{
				currentView = value;
			}
		}
		
		/// <summary>
		/// Fresh command objects bound to this panel are created on every read.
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
				// Returns null when no appointment is selected. Otherwise it returns the first
				// selected appointment's Tag, or null when that Tag is some other type.
				if (weeklyCalendar.Appointments.SelectedCount == 0) return null;

				return weeklyCalendar.Appointments.FirstSelected.Tag as TimesheetInfo;
			}
		}

		public TimesheetInfo[] Timesheets 
		{
			get 
			{
				ArrayList timesheetList = new ArrayList();

				foreach(Appointment appt in weeklyCalendar.Appointments)
				{
					// Only Tags that are TimesheetInfo are collected. Other appointments are
					// ignored.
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
				if (weeklyCalendar.Appointments.SelectedCount == 0) return new TimesheetInfo[0];
				else
				{
					ArrayList selectedTimeSheets = new ArrayList();

					// No type filter is applied here. The typed ToArray throws
					// InvalidCastException if any selected Tag is neither null nor a
					// TimesheetInfo.
					foreach(Appointment appt in weeklyCalendar.Appointments.Selected)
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

		public TimesheetFeatureWeekCalendarPanel()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			CustomInitializeComponent();
		}

		/// <summary>
		/// Called after InitializeComponent has created weeklyCalendar. The MIN_VALUE start keeps
		/// the first real CurrentDate from matching, so that assignment loads data.
		/// </summary>
		private void CustomInitializeComponent()
		{
			weeklyCalendar.FirstDate = CMS.Business.Util.DateTimeUtil.MIN_VALUE;
			weeklyCalendar.FreeHourColor = Color.FromArgb(255, 244, 188); // Orange
			weeklyCalendar.WorkHourColor = Color.FromArgb(255, 255, 213); // Beige
			weeklyCalendar.WorkHourColorSecond = Color.FromArgb(255, 255, 213); // Beige
		}

		/// <summary>
		/// Deactivation is never refused.
		/// </summary>
		public bool PrepareForDeactivate()
		{
			return true;
		}

		public void UpdateData()
		{
			// Clearing before the fetch means that an exception in the query leaves an empty view,
			// not old data.
			weeklyCalendar.Appointments.Clear();

			// The range starts at the full-week start of CurrentDate and ends at the end
			// of the full week of CurrentDate.
			ArrayList timesheets = CMS.Business.Util.IteratorUtil.GetAllAndRelease(
				CMS.Ui.Util.BusinessAdapter.Instance.Timesheet.GetAll(User, 
					DateTimeUtil.StartOfWeek(CurrentDate).ToUniversalTime(), DateTimeUtil.EndOfUtcWeek(CurrentDate), true));

			// Appointments are inserted in the order given by TimesheetComparer.
			timesheets.Sort(new TimesheetComparer());

			foreach(TimesheetInfo ts in timesheets)
			{
				Appointment appt = new Appointment();

				appt.BackColor = TimesheetEntry.CONFIRMED_COLOR;
				// Display times come from ToLocalDt. The Tag holds the fetched TimesheetInfo
				// itself, which the getters hand back.
				appt.Start = DateTimeUtil.ToLocalDt(ts.StartDate);
				appt.End = DateTimeUtil.ToLocalDt(ts.EndDate);
				appt.Text = ts.SummaryText;
				appt.Tag = ts;
				
				weeklyCalendar.Appointments.Add(appt);
			}

			// Puts the cursor back to default after the reload.
			Cursor.Current = Cursors.Default;			
		}

		private void OnMouseUp(object sender, MouseEventArgs e)
		{
			// Relays the mouse-up point, relative to the calendar, together with the button,
			// whatever button it was.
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
			// Disposes the designer container only when called with disposing true, then defers to
			// the base class.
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
			this.weeklyCalendar = new ComponentGo.Calendars.WeeklyCalendar();
			this.SuspendLayout();
			// 
			// weeklyCalendar
			// 
			this.weeklyCalendar.AllowDrop = false;
			this.weeklyCalendar.BehaviorsOptions = ComponentGo.Calendars.BehaviorOptions.None;
			this.weeklyCalendar.Dock = System.Windows.Forms.DockStyle.Fill;
			this.weeklyCalendar.Location = new System.Drawing.Point(0, 0);
			this.weeklyCalendar.Name = "weeklyCalendar";
			this.weeklyCalendar.Size = new System.Drawing.Size(593, 512);
			this.weeklyCalendar.TabIndex = 0;
			this.weeklyCalendar.DoubleClick += new System.EventHandler(this.OnDoubleClick);
			this.weeklyCalendar.MouseUp += new System.Windows.Forms.MouseEventHandler(this.OnMouseUp);
			// 
			// TimesheetFeatureWeekCalendarPanel
			// 
			this.AllowDrop = true;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.weeklyCalendar);
			this.Name = "TimesheetFeatureWeekCalendarPanel";
			this.Size = new System.Drawing.Size(593, 512);
			this.ResumeLayout(false);
		}
		#endregion Component Designer generated code
    }
}

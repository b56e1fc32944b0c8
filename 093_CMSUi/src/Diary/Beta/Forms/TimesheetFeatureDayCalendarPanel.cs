/*
 * Shows one day of the chosen user's timesheets as appointments in a single-column DailyCalendar.
 * Setting CurrentDate or User reloads the appointments through UpdateData, but only when the day
 * or the user ID actually changes. Each appointment keeps its TimesheetInfo in Tag, so the
 * selection and timesheet queries can hand it back. Mouse-up and double-click on the calendar are
 * re-raised as OnPopup and OnTimesheetDoubleClick for the hosting control.
 */
#region System
using System;

using System.Collections;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
#endregion

#region CMS
using CMS.Business;
using CMS.Business.DataDriven;
using CMS.Business.DataDriven.Timesheet;
using CMS.Business.User;
using CMS.Business.Timesheet;
using CMS.Business.Util;
using CMS.Ui.Controls;
using CMS.Ui.DataDriven.Forms;
using CMS.Ui.Diary.Beta.Features;
using CMS.Ui.Document;
using CMS.Ui.Diary.Forms;
using CMS.Ui.MenuCommands;
using CMS.Ui.SnapIn;
using CMS.Ui.Timesheet.Forms;
using CMS.Ui.Timesheet.MenuCommands;
using CMS.Ui.Util;
using CMS.Ui.Timesheet.Scheduler;
#endregion

#region ComponentGo
using ComponentGo.Calendars;
#endregion

namespace CMS.Ui.Diary.Beta.Forms
{
	/// <summary>
	/// Summary description for TimesheetFeatureDayCalendarPanel.
	/// </summary>
	public class TimesheetFeatureDayCalendarPanel : System.Windows.Forms.UserControl, ITimesheetFeatureCalender
	{
		private ComponentGo.Calendars.DailyCalendar dayCalendar;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public TimesheetFeatureDayCalendarPanel()
		{
			InitializeComponent();

			// Runs after InitializeComponent because dayCalendar exists only from then on. It
			// replaces the designer's FirstDate with DateTimeUtil.MIN_VALUE, so the first real
			// CurrentDate differs from it and triggers a load.
			CustomInitializeComponent();
		}

		private void CustomInitializeComponent()
		{
			this.dayCalendar.FirstDate = DateTimeUtil.MIN_VALUE;
			this.dayCalendar.VisibleColumns = 1;
			dayCalendar.FreeHourColor = Color.FromArgb(255, 244, 188);
			dayCalendar.WorkHourColor = Color.FromArgb(255, 255, 213);
			dayCalendar.WorkHourColorSecond = Color.FromArgb(255, 255, 213);
		}

		#region ITimesheetFeatureCalender Members

		[field: NonSerialized]
		public event TimesheetEventHandler OnPopup;
		[field: NonSerialized]
		public event System.EventHandler OnTimesheetDoubleClick;

		private DateTime currentDate = DateTime.Now;
		/// <summary>
		/// The Date currentDate is supposed to be showing
		/// </summary>
		public DateTime CurrentDate
		{
			get 
			{
				return currentDate;
			}
			set 
			{
				// Compares whole days: setting 14:30 and then 09:00 on the same day does nothing
				// the second time. On a change, both currentDate and the calendar's FirstDate
				// become the start of that day, so CurrentDate never returns a time part.
				if (dayCalendar.FirstDate.Ticks != DateTimeUtil.StartOfDay(value).Ticks)
				{
					currentDate = dayCalendar.FirstDate = DateTimeUtil.StartOfDay(value);
					UpdateData();
				}
			}
		}

		private IUserInfo userInfo = CMS.Ui.Util.Authentication.Instance.LoggedOnUser;
		/// <summary>
		/// The User currentDate is supposed to be showing
		/// </summary>
		public IUserInfo User
		{
			get 
			{
				return userInfo;
			}
			set 
			{
				// Reloads only when the user ID differs from the one held. userInfo starts as the
				// logged-on user, so assigning that same user causes no load.
				if (!(userInfo != null && userInfo.ID == value.ID))
				{
					userInfo = value;
					UpdateData();
				}
			}
		}

		private TimesheetUsers currentUser = TimesheetUsers.CurrentUser;
		/// <summary>
		/// The get or set the users mode
		/// </summary>
		public TimesheetUsers CurrentUser
		{
			get 
			{
				return currentUser;
			}
			set 
			{
				// Only stored; UpdateData does not use it.
				currentUser = value;
			}
		}

		private TimesheetViews currentView = TimesheetViews.WorkWeek;
		/// <summary>
		/// The get or set the view mode
		/// </summary>
		public TimesheetViews CurrentView
		{
			get 
			{
				return currentView;
			}
			set 
			{
				currentView = value;
			}
		}

		/// <summary>
		/// The context menu commands
		/// </summary>
		public CMSMenuCommand[] ContextMenuCommands
		{
			get 
			{
				// New command instances bound to this panel are built on every read.
				return new CMSMenuCommand[]{new OpenCaseEntryMenuCommand(this), new PrintTimesheetMenuCommand(this)};
			}
		}

		/// <summary>
		/// Gets the selected timehseet
		/// </summary>
		public TimesheetInfo SelectedTimesheet
		{
			get
			{
				if (this.dayCalendar.Appointments.SelectedCount == 0)
				{
					return null;
				}
				// Only the first selected appointment is returned.
				return this.dayCalendar.Appointments.FirstSelected.Tag as TimesheetInfo;
			}
		}

		/// <summary>
		/// Gets all timesheets
		/// </summary>
		public TimesheetInfo[] Timesheets
		{
			get
			{
				ArrayList list = new ArrayList();
				foreach (Appointment app in this.dayCalendar.Appointments)
				{
					// Appointments whose Tag is not a TimesheetInfo are skipped.
					if (app.Tag is TimesheetInfo)
					{
						list.Add(app.Tag);
					}
				}
				return (TimesheetInfo[])list.ToArray(typeof(TimesheetInfo));
			}
		}

		public TimesheetInfo[] SelectedTimesheets
		{
			get
			{
				if (this.dayCalendar.Appointments.SelectedCount == 0)
				{
					return new TimesheetInfo[]{};
				}
				ArrayList list = new ArrayList();
				foreach (Appointment app in this.dayCalendar.Appointments.Selected)
				{
					// Tags are added unfiltered, so the cast to TimesheetInfo[] needs every
					// selected appointment to carry a TimesheetInfo, as the ones added by
					// UpdateData do.
					list.Add(app.Tag);
				}
				return (TimesheetInfo[])list.ToArray(typeof(TimesheetInfo));
			}
		}

		public bool PrepareForDeactivate()
		{
			return true;
		}
		#endregion

		public void UpdateData()
		{
			this.dayCalendar.Appointments.Clear();
			// The query runs from the start of FirstDate's UTC day to the end of CurrentDate's UTC
			// day. CurrentDate sets both to the same day, so one day is loaded. If a User change
			// loads before any date is set, FirstDate is still MIN_VALUE and the range starts
			// there.
			ArrayList timesheets = IteratorUtil.GetAllAndRelease(BusinessAdapter.Instance.Timesheet.GetAll(this.User, DateTimeUtil.StartOfUtcDay(this.dayCalendar.FirstDate), DateTimeUtil.EndOfUtcDay(this.CurrentDate), true));
			timesheets.Sort(new TimesheetComparer());
			foreach (TimesheetInfo ti in timesheets)
			{
				Appointment app = new Appointment();
				app.BackColor = TimesheetEntry.CONFIRMED_COLOR;
				// Stored times are converted to local time for display, and the TimesheetInfo
				// itself goes into Tag for the queries above.
				app.Start = DateTimeUtil.ToLocalDt(ti.StartDate);
				app.End = DateTimeUtil.ToLocalDt(ti.EndDate);
				app.Text = ti.SummaryText;
				app.Tag = ti;
				this.dayCalendar.Appointments.Add(app);
			}
			// Resets the cursor to the default once loading ends.
			Cursor.Current = Cursors.Default;
		}

		#region Event Handlers
		private void OnMouseUp(object sender, MouseEventArgs e)
		{
			// Raised without a null check, so a handler must already be attached; the hosting
			// control subscribes right after it builds the panel.
			OnPopup(new Point(e.X, e.Y), e.Button);
		}

		private void OnDoubleClick(object sender, System.EventArgs e)
		{
			// Raised without a null check as well, relying on the same subscription made by the
			// host.
			OnTimesheetDoubleClick(sender, e);
		}
		#endregion

		#region Designer Code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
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
			this.dayCalendar.BehaviorsOptions = ((ComponentGo.Calendars.BehaviorOptions)(0));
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
			// TimesheetFeatureDayCalendarPanel
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.dayCalendar);
			this.Name = "TimesheetFeatureDayCalendarPanel";
			this.Size = new System.Drawing.Size(593, 512);
			this.ResumeLayout(false);

		}
		#endregion
		#endregion
	}
}

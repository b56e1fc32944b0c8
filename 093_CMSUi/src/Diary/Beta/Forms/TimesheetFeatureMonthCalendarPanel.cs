/*
 * Shows one user's timesheets for a month in a monthly calendar control, and exposes them and the
 * current selection as TimesheetInfo objects. Setting CurrentDate or User calls UpdateData, which
 * clears the control, fetches the month's timesheets, sorts them and adds one appointment per
 * timesheet, with the timesheet kept in its Tag. The selection and list getters read those Tags
 * back. Mouse-up and double-click on the calendar are passed on through OnPopup and
 * OnTimesheetDoubleClick. These are raised with no null check, so each needs a subscriber before
 * clicks arrive.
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
	/// Summary description for TimesheetFeatureMonthCalendarPanel.
	/// </summary>
	public class TimesheetFeatureMonthCalendarPanel : UserControl, ITimesheetFeatureCalender	
	{
		private MonthlyCalendar monthlyCalendar;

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
				// The check uses the control's FirstDate rather than the field, so two dates with
				// the same StartOfMonth value give no second reload. The field stores the
				// normalised date, not the value passed in.
				if (this.monthlyCalendar.FirstDate.Ticks != DateTimeUtil.StartOfMonth(value).Ticks)
				{
					currentDate = this.monthlyCalendar.FirstDate = DateTimeUtil.StartOfMonth(value);
					UpdateData();
				}
			}
		}

		/// <summary>
		/// Starts as the logged-on user when the panel is built, so UpdateData has a user before
		/// anyone sets one.
		/// </summary>
		private CMS.Business.User.IUserInfo userInfo = CMS.Ui.Util.Authentication.Instance.LoggedOnUser;
		public CMS.Business.User.IUserInfo User 
		{ 
			get => userInfo;
			set 
			{ 
				// A reload happens only when the ID changes, so setting the same user again does
				// nothing. While a user is held, value is dereferenced, so a null value throws.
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
		/// Each read builds new command objects bound to this panel.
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
				// With nothing selected this returns null. Otherwise it returns the first selected
				// appointment's Tag, which is also null if that Tag is not a TimesheetInfo.
				if (monthlyCalendar.Appointments.SelectedCount == 0) return null;

				return monthlyCalendar.Appointments.FirstSelected.Tag as TimesheetInfo;
			}
		}

		public TimesheetInfo[] Timesheets 
		{
			get 
			{
				ArrayList timesheetList = new ArrayList();

				foreach(Appointment appt in monthlyCalendar.Appointments)
				{
					// Appointments whose Tag is not a TimesheetInfo are skipped, so the array may
					// be shorter than the appointment count.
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
				if (monthlyCalendar.Appointments.SelectedCount == 0) return new TimesheetInfo[0];
				else
				{
					ArrayList selectedTimeSheets = new ArrayList();

					// Unlike Timesheets, this does not filter the Tags. ToArray with the element
					// type then needs every selected Tag to be null or a TimesheetInfo, or it
					// throws InvalidCastException.
					foreach(Appointment appt in monthlyCalendar.Appointments.Selected)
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

		public TimesheetFeatureMonthCalendarPanel()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			CustomInitializeComponent();
		}

		/// <summary>
		/// Must run after InitializeComponent, which creates the control. Setting FirstDate to
		/// MIN_VALUE makes the first CurrentDate assignment differ from it and so load data.
		/// </summary>
		private void CustomInitializeComponent()
		{
			monthlyCalendar.FirstDate = CMS.Business.Util.DateTimeUtil.MIN_VALUE;
			monthlyCalendar.FreeHourColor = Color.FromArgb(255, 244, 188); // Orange
			monthlyCalendar.WorkHourColor = Color.FromArgb(255, 255, 213); // Beige
			monthlyCalendar.WorkHourColorSecond = Color.FromArgb(255, 255, 213); // Beige
		}

		/// <summary>
		/// Always allows the panel to be deactivated.
		/// </summary>
		public bool PrepareForDeactivate()
		{
			return true;
		}

		public void UpdateData()
		{
			// Clearing first means that a failing fetch leaves the calendar empty rather than
			// showing stale entries.
			monthlyCalendar.Appointments.Clear();

			// The fetch spans StartOfUtcMonth to EndOfUtcMonth of CurrentDate for the current
			// User, and the result is collected into an ArrayList.
			ArrayList timesheets = CMS.Business.Util.IteratorUtil.GetAllAndRelease(
				CMS.Ui.Util.BusinessAdapter.Instance.Timesheet.GetAll(User, 
					DateTimeUtil.StartOfUtcMonth(CurrentDate), DateTimeUtil.EndOfUtcMonth(CurrentDate), true));

			// The appointments are added in TimesheetComparer order.
			timesheets.Sort(new TimesheetComparer());

			foreach(TimesheetInfo ts in timesheets)
			{
				Appointment appt = new Appointment();

				appt.BackColor = TimesheetEntry.CONFIRMED_COLOR;
				// Timesheet times are converted with ToLocalDt for display. The Tag keeps the same
				// TimesheetInfo instance, so the getters return the fetched objects.
				appt.Start = DateTimeUtil.ToLocalDt(ts.StartDate);
				appt.End = DateTimeUtil.ToLocalDt(ts.EndDate);
				appt.Text = ts.SummaryText;
				appt.Tag = ts;
				
				monthlyCalendar.Appointments.Add(appt);
			}

			// Restores the default cursor once loading finishes.
			Cursor.Current = Cursors.Default;			
		}

		private void OnMouseUp(object sender, MouseEventArgs e)
		{
			// Passes the click point in calendar coordinates and the button that was released, for
			// every mouse button.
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
			// Only the managed container is disposed here, and only on an explicit Dispose.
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
			this.monthlyCalendar = new ComponentGo.Calendars.MonthlyCalendar();
			this.SuspendLayout();
			// 
			// monthlyCalendar
			// 
			this.monthlyCalendar.AllowDrop = false;
			this.monthlyCalendar.BehaviorsOptions = ComponentGo.Calendars.BehaviorOptions.None;
			this.monthlyCalendar.Dock = System.Windows.Forms.DockStyle.Fill;
			this.monthlyCalendar.Location = new System.Drawing.Point(0, 0);
			this.monthlyCalendar.Name = "monthlyCalendar";
			this.monthlyCalendar.Size = new System.Drawing.Size(593, 512);
			this.monthlyCalendar.TabIndex = 0;
			this.monthlyCalendar.ViewMode = ComponentGo.Calendars.MonthlyViewModes.Details;
			this.monthlyCalendar.DoubleClick += new System.EventHandler(this.OnDoubleClick);
			this.monthlyCalendar.MouseUp += new System.Windows.Forms.MouseEventHandler(this.OnMouseUp);
			// 
			// TimesheetFeatureMonthCalendarPanel
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.monthlyCalendar);
			this.Name = "TimesheetFeatureMonthCalendarPanel";
			this.Size = new System.Drawing.Size(593, 512);
			this.ResumeLayout(false);
		}
		#endregion Component Designer generated code
    }
}

/*
 * Hosts at most one timesheet calendar panel at a time inside calendarPanel, and CurrentView
 * switches between the day, work-week, full-week, month and edit panels. Date and user changes are
 * stored here and also passed on to the current panel, and each new panel is seeded from the
 * stored User, view and date. The current panel's popup and double-click events are routed back
 * here. Popups are re-raised, and a right-button popup becomes a context menu of the panel's
 * commands plus snap-in commands, while a double-click opens the selected timesheet in a modal
 * data-driven form. The selection and timesheet queries ask the current panel and return empty
 * results while none exists.
 */
#region System
using System;

using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;
#endregion

#region CMS
using CMS.Business;
using CMS.Business.DataDriven.Timesheet;
using CMS.Business.User;
using CMS.Business.Timesheet;
using CMS.Business.Util;
using CMS.Ui.Controls;
using CMS.Ui.DataDriven.Forms;
using CMS.Ui.Diary.Beta.Features;
using CMS.Ui.Diary.Forms;
using CMS.Ui.Document;
using CMS.Ui.MenuCommands;
using CMS.Ui.SnapIn;
using CMS.Ui.Timesheet.Forms;
using CMS.Ui.Timesheet.MenuCommands;
using CMS.Ui.Util;
using CMS.Ui.DataDriven;
#endregion

#region ComponentGo
using ComponentGo.Calendars;
#endregion

namespace CMS.Ui.Diary.Beta.Forms
{
	/// <summary>
	/// Summary description for TimesheetFeatureControl.
	/// </summary>
	public class TimesheetFeatureControl : System.Windows.Forms.UserControl, ITimesheetFeatureCalender
	{
		#region Properties 

		/// <summary>
		/// Disposes the designer component container only on an explicit Dispose(true), then lets
		/// the base UserControl release the rest.
		/// </summary>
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

		[field: NonSerialized]
		public event TimesheetEventHandler OnPopup;
		[field: NonSerialized]
		public event EventHandler OnTimesheetDoubleClick;

		private DateTime currentDate = DateTime.Now;

		/// <summary>
		/// The date is stored even while no panel exists, so the next panel built by CurrentView
		/// starts on it; when a panel exists it receives the value too.
		/// </summary>
		public DateTime CurrentDate
		{
			get { return currentDate;}
			set 
			{ 
				currentDate = value; 
				if (currentCalendar != null) 
				{
					CurrentCalendar.CurrentDate = value;
				}
			}
		}

		private TimesheetUsers currentUser = TimesheetUsers.CurrentUser;

		/// <summary>
		/// Passed on to the current panel, but CurrentView does not copy it into a newly built
		/// panel, so a new panel starts from its own default.
		/// </summary>
		public TimesheetUsers CurrentUser
		{
			get {return currentUser;}
			set 
			{ 
				currentUser = value; 
				if (currentCalendar != null) 
				{
					currentCalendar.CurrentUser = value;
				}
			}
		}

		private IUserInfo userInfo = null;

		public IUserInfo User
		{
			get {return userInfo;}
			set 
			{ 
				// An unchanged user ID is ignored. Once a user is held, value is dereferenced
				// here, so it must not be null then; the first assignment stores any value.
				if ((userInfo != null) && (userInfo.ID == value.ID))
				{
					return;
				}
				else
				{
					userInfo = value; 
					if (currentCalendar != null) 
					{
						currentCalendar.User = value;
					}
				}
			}
		}

		private DateTime currentStartDate = DateTime.Now;

		/// <summary>
		/// CurrentStartDate and CurrentEndDate are only stored; nothing in this control passes them
		/// to a panel.
		/// </summary>
		public DateTime CurrentStartDate
		{
			get {return currentStartDate;}
			set {currentStartDate = value;}
		}

		private DateTime currentEndDate = DateTime.Now;

		public DateTime CurrentEndDate
		{
			get {return currentEndDate;}
			set {currentEndDate = value;}
		}

		private ITimesheetFeatureCalender currentCalendar = null;

		public ITimesheetFeatureCalender CurrentCalendar
		{
			get {return currentCalendar;}
			set {currentCalendar = value;}
		}

		/// <summary>
		/// The host adds no commands of its own; the right-click menu is built from the current
		/// panel's ContextMenuCommands in OnCalendarPopup.
		/// </summary>
		public CMSMenuCommand[] ContextMenuCommands
		{
			get 
			{
				return new CMSMenuCommand[]{};
			}
		}

		private TimesheetViews currentView = TimesheetViews.Month;

		/// <summary>
		/// Starts at Month; setting Month first still builds a calendar when none exists yet.
		/// </summary>
		public TimesheetViews CurrentView
		{
			get {return currentView;}
			set 
			{
				// See if the new view is not the current view
				if (currentView == value && currentCalendar != null)
				{
					return;
				}

				// Unload the current calendar if any
				if (currentCalendar != null)
				{
					// The bool result is not consulted, so the switch always goes ahead.
					currentCalendar.PrepareForDeactivate();
				}

				// Clear the panel
				calendarPanel.Controls.Clear();

				// Set new view value
				currentView = value;

				// Create new calendar
				Control newCalendar = null;
				// Each branch copies User, then the new view, then CurrentDate into the new panel.
				// For example, switching from Month to WorkWeek builds a
				// TimesheetFeatureWorkWeekCalendarPanel that shows the stored date for the stored
				// user.
				switch (value)
				{
					case TimesheetViews.Day:
						TimesheetFeatureDayCalendarPanel dayCalendar = new TimesheetFeatureDayCalendarPanel();
						dayCalendar.User = User;
						dayCalendar.CurrentView = CurrentView;
						dayCalendar.CurrentDate = CurrentDate;
						newCalendar = dayCalendar;
						break;

					case TimesheetViews.WorkWeek:
						TimesheetFeatureWorkWeekCalendarPanel workWeekCalendar = new TimesheetFeatureWorkWeekCalendarPanel();
						workWeekCalendar.User = User;
						workWeekCalendar.CurrentView = CurrentView;
						workWeekCalendar.CurrentDate = CurrentDate;
						newCalendar = workWeekCalendar;
						break;

					case TimesheetViews.FullWeek:
						TimesheetFeatureWeekCalendarPanel weekCalendar = new TimesheetFeatureWeekCalendarPanel();
						weekCalendar.User = User;
						weekCalendar.CurrentView = CurrentView;
						weekCalendar.CurrentDate = CurrentDate;
						newCalendar = weekCalendar;
						break;

					case TimesheetViews.Month:
						TimesheetFeatureMonthCalendarPanel monthCalendar = new TimesheetFeatureMonthCalendarPanel();
						monthCalendar.User = User;
						monthCalendar.CurrentView = CurrentView;
						monthCalendar.CurrentDate = CurrentDate;
						newCalendar = monthCalendar;
						break;

					case TimesheetViews.Edit:
					// Edit and any other value fall through to the edit panel, so newCalendar is
					// never null after the switch.
					default:
						TimesheetFeatureEditCalendarPanel editCalendar = new TimesheetFeatureEditCalendarPanel();
						editCalendar.User = User;
						editCalendar.CurrentView = CurrentView;
						editCalendar.CurrentDate = CurrentDate;
						newCalendar = editCalendar;
						break;
				}

				// Set docking
				newCalendar.Dock = DockStyle.Fill;
				calendarPanel.Controls.Add(newCalendar);

				// Cast the control to the interface
				currentCalendar = newCalendar as ITimesheetFeatureCalender;

				// OnPopup
				if (currentCalendar != null)
				{
					// Without these subscriptions the panel's popup and double-click would reach
					// neither the handlers below nor this control's own OnPopup subscribers.
					currentCalendar.OnPopup += new TimesheetEventHandler(OnCalendarPopup);
					currentCalendar.OnTimesheetDoubleClick += new EventHandler(OnCalendarDoubleClick);
				}
			}
		}

		/// <summary>
		/// Opens the current panel's selected timesheet in a modal, editable data-driven form for
		/// the Timesheets feature; with nothing selected it does nothing.
		/// </summary>
		void OnCalendarDoubleClick(object sender, EventArgs e)
		{
			ITimesheetInfo info = currentCalendar.SelectedTimesheet;
			if (info == null)
			{
				return;
			}
			DataDrivenForm form = new DataDrivenForm();
			form.FeatureName = "Timesheets";
			form.DisplayOnly = false;
			form.DataDrivenInfo = info;
			form.StartPosition = FormStartPosition.CenterParent;
			form.ShowDialog();
		}

		void OnCalendarPopup(Point p, MouseButtons button)
		{
			// Subscribers to this control's OnPopup hear every button first; only the right button
			// goes on to show a menu.
			if (OnPopup != null){OnPopup(p, button);}
			
			// Right mouse button popups menu
			if (button == MouseButtons.Right)
			{
				// Build the list.
				ArrayList menuCommands = new ArrayList(currentCalendar.ContextMenuCommands);
				
				// Add the snap in menu commands to the list of menu commands.
				ArrayList snapInMenuCommands = SnapInManager.Instance.GetSnapInMenuCommands(currentCalendar.Timesheets);

				// Add separator
				if (snapInMenuCommands.Count > 0 && menuCommands.Count > 0)
				{
					// The snap-in commands are requested for all of the panel's timesheets, not
					// only the selected ones. A separator goes in only between two non-empty
					// groups; for example, two panel commands and zero snap-in commands give a
					// menu with no separator.
					menuCommands.Add(new SeparatorMenuCommand());
				}

				// Add snap in menu commands
				menuCommands.AddRange(snapInMenuCommands);

				// Create popup menu
				PopupMenu menu = new PopupMenu();
				menu.MenuCommands.AddRange(menuCommands);
				// p is in the panel's client coordinates, so it is converted to screen coordinates
				// against the panel itself.
				menu.TrackPopup(currentCalendar as Control, (currentCalendar as Control).PointToScreen(p));
			}
		}

		
		/// <summary>
		/// This query and the two after it return an empty array or null rather than failing before
		/// the first panel is built.
		/// </summary>
		public TimesheetInfo[] SelectedTimesheets
		{
			get
			{
				return currentCalendar != null ? currentCalendar.SelectedTimesheets : new TimesheetInfo[]{};
			}
		}

		public TimesheetInfo SelectedTimesheet
		{
			get
			{
				return currentCalendar != null ? currentCalendar.SelectedTimesheet : null;
			}
		} 

		public TimesheetInfo[] Timesheets
		{
			get
			{
				return currentCalendar != null ? currentCalendar.Timesheets : new TimesheetInfo[]{};
			}
		}

		#endregion
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.Panel calendarPanel;

		public TimesheetFeatureControl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		/// <summary>
		/// Always reports that the control can be deactivated.
		/// </summary>
		public bool PrepareForDeactivate()
		{
			return true;
		}

		#region Thread Related
		delegate bool ThreadSafeMethod(ITimesheetInfo timesheetInfo);
		delegate void ThreadSafeMethodNoParams();
		#endregion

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
			// TimesheetFeatureControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.calendarPanel);
			this.Name = "TimesheetFeatureControl";
			this.Size = new System.Drawing.Size(647, 542);
			this.ResumeLayout(false);

		}
		#endregion
	}
}

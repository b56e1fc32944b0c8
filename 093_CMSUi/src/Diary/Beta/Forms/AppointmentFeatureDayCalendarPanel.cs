/*
 * Shows diary entries in a single-day or five-column work-week grid built on a third-party daily
 * calendar. Each entry is wrapped in an item that carries the entry together with its display text
 * and colours. Contains, Add, Remove, Update and selection all match entries by ID, so Add never
 * puts the same ID in twice. Right mouse-up and double-click on the grid become popup and
 * double-click events. They carry the selected entry with its local times or, with nothing
 * selected, the selected empty time range. A comparer orders the items by entry start time.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;

using CMS.Business.Diary;
using CMS.Business.User;
using CMS.Business.Util;
using CMS.Ui.Forms;
using CMS.Ui.MenuCommands;
using CMS.Ui.Diary.Beta.Features;
using ComponentGo.Calendars;

namespace CMS.Ui.Diary.Beta.Forms
{
	/// <summary>
	/// Calendar panel showing a single day or a working week of appointments.
	/// </summary>
	public class AppointmentFeatureDayCalendarPanel : System.Windows.Forms.UserControl, IAppointmentFeatureCalender
	{
		/// <summary>
		/// Holds the OldAppointmentItem wrappers; the loops below cast every item to that type, so
		/// any other item type here would make them throw.
		/// </summary>
		private ComponentGo.Calendars.DailyCalendar dayCalendar;

		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Specifies the appointment user display mode
		/// </summary>
		private AppointmentUsers currentUser = AppointmentUsers.CurrentUser; 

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

		public AppointmentFeatureDayCalendarPanel()
		{
			InitializeComponent();

			CustomInitializeComponent(); 
		}

		public DateTime CurrentDate
		{
			get
			{
				// Returns the snapped first visible date rather than the value assigned: e.g.
				// setting 14:30 on a Wednesday in day mode reads back as midnight of that day.
				return dayCalendar.FirstDate;
			}
			set
			{
				// Depends on WorkWeek being set first, because that flag decides whether the date
				// snaps to the start of its week or of its day.
				dayCalendar.FirstDate = WorkWeek ? value.StartOfWeek() : value.StartOfDay();
			}
		}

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
				currentUser = value; 
			}
		}

        /// <summary>
        /// SelectedAppointment
        /// </summary>
		public DiaryEntryInfo SelectedAppointment
		{
			get
			{
				if (dayCalendar.Appointments.SelectedCount == 0)
				{
					return null; 
				}

				// When several items are selected, only the first is returned.
				OldAppointmentItem app = dayCalendar.Appointments.FirstSelected as OldAppointmentItem; 
				return app == null ? null : app.Appointment; 
			}
			set
			{
				// A null value leaves the current selection untouched rather than clearing it.
				if (value == null)
				{
					return; 
				}

				foreach(OldAppointmentItem appItem in dayCalendar.Appointments)
				{
					// Every item with the ID is selected and other items keep their state, so this
					// adds to the existing selection.
					if (appItem.Appointment.ID == value.ID)
					{
						appItem.Selected = true; 
					}
				}
			}
		}

        /// <summary>
        /// SelectedAppointments
        /// </summary>
		public DiaryEntryInfo[] SelectedAppointments
		{
			get
			{
				if (dayCalendar.Appointments.SelectedCount == 0)
				{
					return new DiaryEntryInfo[0]; 
				}

				ArrayList apps = new ArrayList(); 
				foreach(OldAppointmentItem appItem in dayCalendar.Appointments.Selected)
				{
					apps.Add(appItem.Appointment); 
				}

				return (DiaryEntryInfo[])apps.ToArray(typeof(DiaryEntryInfo)); 
			}
		}

        /// <summary>
        /// Appointments
        /// </summary>
		public DiaryEntryInfo[] Appointments
		{
			get
			{
				if (dayCalendar.Appointments.Count == 0)
				{
					return new DiaryEntryInfo[0]; 
				}

				ArrayList apps = new ArrayList(); 
				foreach(OldAppointmentItem appItem in dayCalendar.Appointments)
				{
					apps.Add(appItem.Appointment); 
				}

				return (DiaryEntryInfo[])apps.ToArray(typeof(DiaryEntryInfo)); 
			}
		}

		/// <summary>
		/// Gets/Sets wether to display 5 day working week
		/// </summary>
		public bool WorkWeek
		{
			get
			{
				// True only for exactly five columns; any other count reads as single-day mode.
				return dayCalendar.VisibleColumns == 5; 
			}
			set
			{
				dayCalendar.VisibleColumns = value ? 5 : 1; 
			}
		}

		/// <summary>
		/// Runs after the designer setup so that these hour colours replace its defaults.
		/// </summary>
		private void CustomInitializeComponent()
		{
			dayCalendar.FreeHourColor = Color.FromArgb(255, 244, 188);
			dayCalendar.WorkHourColor = Color.FromArgb(255, 255, 213);
			dayCalendar.WorkHourColorSecond = Color.FromArgb(255, 255, 213);
		}

        /// <summary>
        /// Contains
        /// </summary>
		public bool Contains(DiaryEntryInfo appointmentInfo)
		{
			foreach(OldAppointmentItem appItem in dayCalendar.Appointments)
			{
				// Matching is by ID only, so a modified copy of an entry still counts as present.
				if (appItem.Appointment.ID == appointmentInfo.ID)
				{
					return true; 
				}
			}

			return false; 
		}

        /// <summary>
        /// Add
        /// </summary>
		public bool Add(DiaryEntryInfo appointmentInfo)
		{
			// An entry already present by ID is skipped, yet true is returned either way, so true
			// means the entry is present afterwards, not that it was newly added.
			if (!Contains(appointmentInfo))
			{
				// The item is built with the current user mode, which decides whether an owner
				// prefix is shown.
				dayCalendar.Appointments.Add(new OldAppointmentItem(appointmentInfo, CurrentUser)); 
			}
			return true;
		}

        /// <summary>
        /// Remove
        /// </summary>
		public bool Remove(DiaryEntryInfo appointmentInfo)
		{
			foreach(OldAppointmentItem appItem in dayCalendar.Appointments)
			{
				if (appItem.Appointment.ID == appointmentInfo.ID)
				{
					// Only the first match is removed, and returning at once means the loop never
					// continues over the changed collection.
					dayCalendar.Appointments.Remove(appItem); 
					return true; 
				}
			}
			return false; 
		}

        /// <summary>
        /// Update
        /// </summary>
		public bool Update(DiaryEntryInfo appointmentInfo)
		{
			foreach(OldAppointmentItem appItem in dayCalendar.Appointments)
			{
				if (appItem.Appointment.ID == appointmentInfo.ID)
				{
					// Changes the existing item in place rather than removing it and adding a new
					// one.
					appItem.Update(appointmentInfo, CurrentUser);
					return true; 
				}
			}
			return false; 
		}

        /// <summary>
        /// Clear
        /// </summary>
		public void Clear()
		{
			dayCalendar.Appointments.Clear(); 
		}

#region Mouse Events

		private void OnMouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// Only right-button releases are handled, and nothing is computed when no listener is
			// attached.
			if (e.Button != MouseButtons.Right || OnPopup == null)
			{
				return; 
			}

			DiaryEntryInfo selected = SelectedAppointment; 
			// Must have selected an appointment
			if (selected != null)
			{
				// Stored entry dates go through ToLocalDt so the event carries the same local
				// times the items display.
				OnPopup(selected, new Point(e.X, e.Y), DateTimeUtil.ToLocalDt(selected.StartDate), DateTimeUtil.ToLocalDt(selected.EndDate)); 
			}
			else if (dayCalendar.SelectedDateBegin > DateTimeUtil.MIN_VALUE)
			{
				// With no appointment selected, a popup for an empty slot is raised only if the
				// calendar's selection begins after the minimum date; otherwise nothing happens.
				OnPopup(null, new Point(e.X, e.Y), dayCalendar.SelectedDateBegin, dayCalendar.SelectedDateEnd); 
			}
		}

		#endregion

		private void OnDoubleClick(object sender, EventArgs e)
		{
			if (AppointmentDoubleClick == null)
			{
				return; 
			}

			// Must have selected an appointment
			DiaryEntryInfo selected = SelectedAppointment; 
			if (selected != null)
			{
				// DoubleClick supplies no click position, so an empty Point is passed.
				AppointmentDoubleClick(selected, new Point(), DateTimeUtil.ToLocalDt(selected.StartDate), DateTimeUtil.ToLocalDt(selected.EndDate)); 
			}
			else if (dayCalendar.SelectedDateBegin > DateTimeUtil.MIN_VALUE)
			{
				AppointmentDoubleClick(null, new Point(), dayCalendar.SelectedDateBegin, dayCalendar.SelectedDateEnd); 
			}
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
            this.dayCalendar = new ComponentGo.Calendars.DailyCalendar();
            this.SuspendLayout();
            // 
            // dayCalendar
            // 
            this.dayCalendar.AllowDrop = false;
            this.dayCalendar.BehaviorsOptions = default(ComponentGo.Calendars.BehaviorOptions);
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
            // AppointmentFeatureDayCalendarPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.dayCalendar);
            this.Name = "AppointmentFeatureDayCalendarPanel";
            this.Size = new System.Drawing.Size(593, 512);
            this.ResumeLayout(false);

		}
		#endregion
	}

	/// <summary>
	/// Specialized appointment item for use with appointment calendar
	/// </summary>
	public class OldAppointmentItem : Appointment
	{
		public DiaryEntryInfo Appointment
		{
			get
			{
				return appointmentInfo;
			}
			set
			{
				// Assigning an entry rebuilds the shown start, end, text and colours from it; the
				// text is the subject, or the body text when the subject is empty.
				Start = value.StartDate.ToLocalDt();
				End = value.EndDate.ToLocalDt();
				Text = value.Subject == string.Empty ? value.Text : value.Subject; 
				AllDayEvent = false;
				appointmentInfo = value;
				
				string messageLabel = string.Empty; 
				Color messageBackcolour = Color.White; 
				Color messageForecolour = Color.Black; 
				// Only the colours are used; the label filled in by GetDetails is discarded.
				CMS.Ui.Case.Digest.FollowUpDisplayManager.Instance.GetDetails(value, ref messageLabel, ref messageBackcolour, ref messageForecolour); 
				BackColor = messageBackcolour; 
				ForeColor = messageForecolour;
			}
		}
		private DiaryEntryInfo appointmentInfo = null; 

		public OldAppointmentItem(DiaryEntryInfo appointmentInfo, AppointmentUsers users)
		{
			Appointment = appointmentInfo; 
			// In all-users mode the text gains an owner prefix, e.g. subject Review owned by user
			// X becomes "[X] Review".
			if (users == AppointmentUsers.AllUsers)
			{
				System.Text.StringBuilder text = new System.Text.StringBuilder();
				text.Append("["); 
				text.Append(this.appointmentInfo.User.FriendlyName); 
				text.Append("] "); 
				text.Append(Text); 
				Text = text.ToString(); 
			}
		}

		public void Update(DiaryEntryInfo appInfo, AppointmentUsers users)
		{
			// Repeats the setter's work inline so the owner prefix is built from the same
			// subject-or-text choice, and the prefix is dropped when the mode is no longer
			// all-users.
			Start = appInfo.StartDate.ToLocalDt();
			End = appInfo.EndDate.ToLocalDt(); 
			if (users == AppointmentUsers.AllUsers)
			{
				System.Text.StringBuilder text = new System.Text.StringBuilder();
				text.Append("["); 
				text.Append(appInfo.User.FriendlyName); 
				text.Append("] "); 
				if (appInfo.Subject == string.Empty)
				{
					text.Append(appInfo.Text); 
				}
				else
				{
					text.Append(appInfo.Subject); 
				}
				Text = text.ToString(); 
			}
			else
			{
                Text = appInfo.Subject == string.Empty ? appInfo.Text : appInfo.Subject; 
			}

			AllDayEvent = false;
			appointmentInfo = appInfo;

			string messageLabel = string.Empty; 
			Color messageBackcolour = Color.White; 
			Color messageForecolour = Color.Black; 
			CMS.Ui.Case.Digest.FollowUpDisplayManager.Instance.GetDetails(appInfo, ref messageLabel, ref messageBackcolour, ref messageForecolour); 
			BackColor = messageBackcolour; 
			ForeColor = messageForecolour; 
		}
	}

	/// <summary>
	/// Comparer used to sort the Appointments
	/// </summary>
	public class AppointmentItemComparer : IComparer
	{
		public int Compare(object x, object y) 
		{
			OldAppointmentItem appX = x as OldAppointmentItem;
			OldAppointmentItem appY = y as OldAppointmentItem;
			// Objects that are not OldAppointmentItem count as null and sort before real items;
			// real items are ordered by entry start ticks, and equal starts compare as 0.
			if (appX == null && appY == null)
			{
				return 0; 
			}
			else if (appX == null)
			{
				return -1; 
			}
			else if (appY == null)
			{
				return 1; 
			}
			else if (appX.Appointment.StartDate.Ticks < appY.Appointment.StartDate.Ticks)
			{
				return -1;  
			}
			else if (appX.Appointment.StartDate.Ticks > appY.Appointment.StartDate.Ticks)
			{
				return 1; 
			}

			return 0;
		}
	}
}

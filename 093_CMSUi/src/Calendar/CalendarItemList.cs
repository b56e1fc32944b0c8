/*
 * Shows a list of calendars as stacked rows inside an auto-scrolling panel, one row per user
 * calendar. The Add overloads build each row, subscribe to its check and colour events, append it
 * to the items list and then rebuild the panel. Remove also rebuilds the panel. The items list is
 * created in CustomInitializeComponent, so the constructor must run both initializers before any
 * other member is used. Checking or unchecking a row raises ItemAdded or ItemRemoved, and a colour
 * change on a checked row raises ItemChanged. The query properties build new lists filtered by
 * checked, ticked or visible state.
 */
#region Using

using System;
using System.Collections.Generic;
using System.Windows.Forms;
using CMS.Diary.Calendar.Shared;
using CMS.Diary.Calendar.Ui;
using CMS.Ui.Util;
using CMS.Business.Util;

#endregion

namespace CMS.Ui.Calendar
{
	/// <summary>
	/// Summary description for CalendarList.</summary>
	public class CalendarItemList : UserControl
	{
		#region Private Fields

		/// <summary>
		/// Pushed to every existing row when set, and copied onto each new row in
		/// CreateCalendarItem.
		/// </summary>
		private bool tickBoxes = false;

		/// <summary>
		/// Rows in insertion order; every member below assumes this has been created by
		/// CustomInitializeComponent.
		/// </summary>
		private List<CalendarItem> items = null;
		private System.Windows.Forms.Panel panel1;

		private System.ComponentModel.IContainer components = null;

		#endregion

		#region Constructors

		public CalendarItemList()
		{
			InitializeComponent();

			CustomInitializeComponent();
		}

		#endregion

		#region Events

		/// <summary>
		/// Handlers receive the row itself, so they read the calendar and its checked state from
		/// it.
		/// </summary>
		public delegate void CalendarItemHandler(object sender, CalendarItem item);

		/// <summary>
		/// The NonSerialized field target keeps subscriber delegates out of any binary
		/// serialization of the control.
		/// </summary>
		[field: NonSerialized]
		public event CalendarItemHandler ItemAdded;
		[field: NonSerialized]
		public event CalendarItemHandler ItemRemoved;
		[field: NonSerialized]
		public event CalendarItemHandler ItemChanged;

		#endregion

		#region Properties

		/// <summary>
		/// Returns the live list, so changes made through it skip RedrawItems and raise no events.
		/// </summary>
		public List<CalendarItem> Items
		{
			get { return items; }
		}
		public bool TickBoxes
		{
			get { return this.tickBoxes; }
			set
			{
				this.tickBoxes = value;
				foreach (CalendarItem calendarItem in items)
				{
					calendarItem.TickBoxes = value;
				}
			}
		}

		public List<IDiaryUserCalendar> CheckedCalendars
		{
			get
			{
				List<IDiaryUserCalendar> calendars = new List<IDiaryUserCalendar>();
				foreach (CalendarItem calendarItem in items)
				{
					if (calendarItem.Checked)
					{
						calendars.Add(calendarItem.Calendar);
					}
				}
				return calendars;
			}
		}

		/// <summary>
		/// A row counts only if it is both Visible and Ticked, so hidden rows are left out even
		/// when ticked.
		/// </summary>
		public List<IDiaryUserCalendar> TickedCalendars
		{
			get
			{
				var calendars = new List<IDiaryUserCalendar>();
				foreach (CalendarItem calendarItem in items)
				{
					if (calendarItem.Visible)
					{
						if (calendarItem.Ticked)
						{
							calendars.Add(calendarItem.Calendar);
						}
					}
				}
				return calendars;
			}
			// Ignored unless tick boxes are on; otherwise every row is unticked first, then rows
			// are ticked by ID, and calendars with no row are skipped. For example, with value IDs
			// 3 and 9 and only 3 present, all rows untick and only row 3 ends up ticked.
			set
			{
				if (!this.TickBoxes)
				{
					return;
				}
				foreach (CalendarItem calendarItem in items)
				{
					calendarItem.Ticked = false;
				}
				foreach (IDiaryUserCalendar calendar in value)
				{
					CalendarItem item = this.Get(calendar.ID);
					if (item == null)
					{
						continue;
					}
					item.Ticked = true;
				}
			}
		}

		public List<IDiaryUserCalendar> Calendars
		{
			get
			{
				List<IDiaryUserCalendar> calendars = new List<IDiaryUserCalendar>();
				foreach (CalendarItem calendarItem in items)
				{
					calendars.Add(calendarItem.Calendar);
				}
				return calendars;
			}
			// Appends rather than replaces, and each Add call rebuilds the panel, so n calendars
			// cause n rebuilds.
			set
			{
				foreach (IDiaryUserCalendar calendar in value)
				{
					Add(calendar);
				}
			}
		}

		#endregion

		#region Methods

		private void CustomInitializeComponent() // Avoid unintended changes to Designer Generated code in InitializeComponent
		{
			// stop flickering when scrollbar opens/closes
			this.DoubleBuffered = true;

			this.items = new List<CalendarItem>();

            this.panel1.AutoScroll = true;
		}

		/// <summary>
		/// Goes through the list overload with the calendar marked selected and no ItemAdded
		/// raised.
		/// </summary>
		public void Add(IDiaryUserCalendar calendar)
		{
			this.Add(new List<IDiaryUserCalendar> { calendar }, new List<int>(), new List<int> { calendar.ID });
		}

		/// <summary>
		/// Builds a row with the current tick-box mode and the colour looked up in CalendarColors,
		/// and subscribes this list to its events; the caller adds the row to the list.
		/// </summary>
		private CalendarItem CreateCalendarItem(IDiaryUserCalendar userCalendar, bool selected, bool fireAddEvent)
		{
			CalendarItem calendarItem = new CalendarItem(userCalendar);

			calendarItem.TickBoxes = this.tickBoxes;
			calendarItem.Dock = DockStyle.Top;
			calendarItem.Color = CalendarColors.Instance.Color(userCalendar.Color).Color;
			calendarItem.Checked = selected;
			calendarItem.CalendarCheckedChanged += this.OnCalendarItemCheckChanged;
			calendarItem.CalendarColorChanged += this.OnCalendarItemColorChanged;

			return calendarItem;
		}

		/// <summary>
		/// Clears and refills the panel between suspended layouts; the finally block resumes layout
		/// even if adding a control throws.
		/// </summary>
		private void RedrawItems()
		{
			try
			{
				SuspendLayout();
				panel1.SuspendLayout();
				int marginSize = 0;
				int top = 0;

				panel1.Controls.Clear();

				// Rows are added in reverse so that, once Top docking is applied, the first item
				// in the list sits at the top.
				for (int i = items.Count - 1; i >= 0; i--)
				{
					CalendarItem calendarItem = items[i];
					calendarItem.Location = new System.Drawing.Point(marginSize, top);
					panel1.Controls.Add(calendarItem);
					top += calendarItem.Height;
				}
			}
			finally
			{
				panel1.ResumeLayout();
				this.ResumeLayout();
			}
		}

		/// <summary>
		/// Each calendar's checked state and whether ItemAdded fires come from ID membership in the
		/// two lists. ItemAdded fires per calendar before the single rebuild at the end.
		/// </summary>
		public void Add(List<IDiaryUserCalendar> calendars, List<int> fireAddEventForIds, List<int> markSelectedIds)
		{
			foreach (IDiaryUserCalendar calendar in calendars)
			{
				// For example, calendars 1 and 2 with markSelectedIds {2} and an empty
				// fireAddEventForIds give row 1 unchecked, row 2 checked, and no events.
				bool selected = markSelectedIds.Contains(calendar.ID);
				bool fireAddEvent = fireAddEventForIds.Contains(calendar.ID);

				CalendarItem calendarItem = this.CreateCalendarItem(calendar, selected, fireAddEvent);

				items.Add(calendarItem);
				if (fireAddEvent)
				{
					if (ItemAdded != null)
					{
						ItemAdded(this, calendarItem);
					}
				}
			}

			RedrawItems();
		}

		/// <summary>
		/// Swaps in the logged-on user's view of the updated calendar; does nothing if no row has
		/// that ID, and does not rebuild the panel.
		/// </summary>
		public void UpdateCalendar(IDiaryCalendar calendar)
		{
			CalendarItem item = this.Get(calendar.ID);
			if (item != null)
			{
				item.Calendar = calendar.ToUserCalendar(Authentication.Instance.LoggedOnUser.ID);
			}
		}

		/// <summary>
		/// Removes at most one row, the last one with that ID, raises no event, and rebuilds only
		/// when a row was removed.
		/// </summary>
		public void Remove(int calendarId)
		{
			bool changed = false;

			for (int i = items.Count - 1; i >= 0; i--)
			{
				if (items[i].Calendar.ID == calendarId)
				{
					changed = true;
					items.Remove(items[i]);
					break;
				}
			}

			if (changed)
			{
				RedrawItems();
			}
		}

		/// <summary>
		/// Linear search that returns the first row in insertion order with this ID, or null.
		/// </summary>
		public CalendarItem Get(int calendarId)
		{
			foreach (CalendarItem calendarItem in items)
			{
				if (calendarItem.Calendar.ID == calendarId)
				{
					return calendarItem;
				}
			}
			return null;
		}

		/// <summary>
		/// Rebuilds the whole checked list on each call.
		/// </summary>
		public bool ContainsCheckedCalendar(int calendarId)
		{
			foreach (IDiaryUserCalendar calendar in this.CheckedCalendars)
			{
				if (calendar.ID == calendarId)
				{
					return true;
				}
			}

			return false;
		}

		public bool Contains(int calendarId)
		{
			return this.Get(calendarId) != null;
		}

		public void SetVisible(bool visible)
		{
			foreach (CalendarItem calendarItem in items)
			{
				calendarItem.Visible = visible;
			}
		}

		/// <summary>
		/// Matches by object reference, not ID, and stops at the first matching row whose
		/// visibility actually changes.
		/// </summary>
		public void SetVisible(IDiaryUserCalendar calendar, bool visible)
		{
            foreach (CalendarItem calendarItem in items)
            {
                if (Object.ReferenceEquals(calendar, calendarItem.Calendar) && calendarItem.Visible != visible)
                {
                    calendarItem.Visible = visible;
                    break;
                }
            }
		}

		public int VisibleItems
		{
			get
			{
				int visibleItemCount = 0;
				foreach (CalendarItem calendarItem in items)
				{
					visibleItemCount += calendarItem.Visible ? 1 : 0;
				}
				return visibleItemCount;
			}
		}

		#endregion

		#region Event Handlers

		/// <summary>
		/// Colour changes on unchecked rows are not reported.
		/// </summary>
		private void OnCalendarItemColorChanged(object sender, EventArgs e)
		{
			CalendarItem calendarItem = sender as CalendarItem;
			if (calendarItem == null)
			{
				return;
			}
			if (calendarItem.Checked)
			{
				if (ItemChanged != null)
				{
					ItemChanged(this, calendarItem);
				}
			}
		}

		/// <summary>
		/// Reads Checked after the change: true raises ItemAdded and false raises ItemRemoved, so
		/// ItemAdded comes both from Add and from the user checking a row.
		/// </summary>
		private void OnCalendarItemCheckChanged(object sender, EventArgs e)
		{
			CalendarItem calendarItem = sender as CalendarItem;
			if (calendarItem == null)
			{
				return;
			}

			if (calendarItem.Checked)
			{
				if (ItemAdded != null)
				{
					ItemAdded(this, calendarItem);
				}
			}
			if (!calendarItem.Checked)
			{
				if (ItemRemoved != null)
				{
					ItemRemoved(this, calendarItem);
				}
			}
		}

		#endregion

        #region Component Designer generated code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // Managed components are disposed only on an explicit Dispose, not from a finalizer.
            if( disposing )
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region Windows Form Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.panel1 = new System.Windows.Forms.Panel();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(150, 21);
            this.panel1.TabIndex = 0;
            // 
            // CalendarItemList
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel1);
            this.Name = "CalendarItemList";
            this.Size = new System.Drawing.Size(150, 21);
            this.ResumeLayout(false);

        }
        #endregion

        #endregion
    }
}

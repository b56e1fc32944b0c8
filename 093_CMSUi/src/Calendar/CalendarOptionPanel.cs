/*
 * Shows the logged-on user's calendars in two CalendarItemList controls: calendars the user owns
 * under My Calendars and the rest under Other Calendars. LoadCalendars fills both lists from the
 * calendar management session and checks each row unless saved preferences mark it invisible.
 * OnClosing writes the IDs of unchecked rows back to those preferences. Once the window handle
 * exists, a nested sink subscribes to diary-calendar notifications and turns them into
 * RemoveCalendar or UpdateOrAddCalendar calls; Dispose unregisters it. The buttons open a dialog
 * that creates a calendar and adds it to My Calendars, and a settings dialog over every calendar
 * in both lists.
 */
#region Using

using System;
using System.Text;
using System.Windows.Forms;
using System.Collections.Generic;

using DevExpress.XtraEditors;
using CMS.Ui.Notification;
using CMS.Ui.Preference;
using CMS.Ui.Forms;
using CMS.Ui.Util;
using CMS.Business.Util;
using CMS.Business.Domain;
using CMS.Business.Notification;
using CMS.Diary.Calendar.Shared;
using CMS.Diary.Calendar.Ui;
using CMS.Ui.Diary;

#endregion

namespace CMS.Ui.Calendar
{
	/// <summary>
	/// Summary description for CalendarOptionPanel.
	/// </summary>
	public class CalendarOptionPanel : OutlookBarOptionPanel, IDiaryOptionsView
	{
		#region Private Class CalendarOptionPanelEventSink - In lieu of inheritance

		/// <summary>
		/// Registers for all notification types of the DIARYCALENDAR class in its constructor and
		/// forwards the ones it handles to the owning panel.
		/// </summary>
		private class CalendarOptionPanelEventSink : UiEventSink
		{
			/// <summary>
			/// -1 means no registration is held, in which case Unregister makes no call.
			/// </summary>
			private int cookie = -1;
			private CalendarOptionPanel calendarOptionPanel = null;

			public CalendarOptionPanelEventSink(CalendarOptionPanel calendarOptionPanel, System.Threading.SynchronizationContext context)
				: base(context)
			{
				this.calendarOptionPanel = calendarOptionPanel;

				if (cookie == -1)
				{
					cookie = BusinessAdapter.Instance.Notification.Register(this, NotificationClass.DIARYCALENDAR.ToString(), NotificationType.ALL);
				}
			}

			/// <summary>
			/// Failures are logged and swallowed, so the panel's Dispose still continues.
			/// </summary>
			public void Unregister()
			{
				try
				{
					if (cookie != -1)
					{
						BusinessAdapter.Instance.Notification.Unregister(cookie);
					}
				}
				catch (Exception ex)
				{
					CMSLogger.Logger.Error(ex);
				}
			}

			/// <summary>
			/// Dispatches on the event object's type: descriptors only act on DELETE, full
			/// calendars on UPDATE and CREATE, and everything else is ignored. All exceptions are
			/// logged.
			/// </summary>
			public override void OnUiEvent(ObjectEventArgs e)
			{
				try
				{
					if (e.EventObject is IDiaryCalendarInfoDescriptor)
					{
						// NOTE: This code makes irrational assumptions about how the entire Business/DataDriven machinery functions... and then
						//       it acts upon those assumptions. Seeing as how this machinery (by good design) is supposed to be abstracted away 
						//       from the programmer, the programmer should NEVER have to worry about whether this is (or is not) a FreshInfo
						//       or a 'discarded' DimInfo (which is not the same thing as an old (not 'discarded') FreshInfo). This code is a bit
						//       less sophisticated and a LOT more hard-coded than one would hope for - but, for now, it does its job.
						//
						IDiaryCalendarInfoDescriptor calendarInfoDescriptor = e.EventObject as IDiaryCalendarInfoDescriptor;
						switch (e.EventType)
						{
							case NotificationType.DELETE:
								// Removes the calendar by ID from whichever list holds it.
								calendarOptionPanel.RemoveCalendar(calendarInfoDescriptor.ID);
								break;
						}
					}
					else if (e.EventObject is IDiaryCalendar)
					{
						IDiaryCalendar calendar = e.EventObject as IDiaryCalendar;
						// The View flag on the logged-on user's view decides whether the calendar
						// belongs in the panel.
						IDiaryUserCalendar userCalendar = calendar.ToUserCalendar(Authentication.Instance.LoggedOnUser.ID);
						switch (e.EventType)
						{
							// An update for a calendar the user cannot view changes nothing in the
							// panel.
							case NotificationType.UPDATE:
								if (userCalendar.View)
								{
									// Invoke runs the call on the panel's UI thread and waits for
									// it to finish.
									calendarOptionPanel.Invoke(new Action<IDiaryCalendar>(calendarOptionPanel.UpdateOrAddCalendar), calendar);
								}
								break;
							// A created calendar the user cannot view is removed, which does
							// nothing if it is absent; a viewable one is added or refreshed.
							case NotificationType.CREATE:
								if (!userCalendar.View)
								{
									calendarOptionPanel.Invoke(new Action<int>(calendarOptionPanel.RemoveCalendar), userCalendar.ID);
								}
								else
								{
									calendarOptionPanel.Invoke(new Action<IDiaryCalendar>(calendarOptionPanel.UpdateOrAddCalendar), calendar);
								}
								break;
						}
					}
				}
				catch (Exception ex)
				{
					CMSLogger.Logger.Error(ex);
				}
			}
		}

		#endregion

		#region UI Properties

		/// <summary>
		/// Builds a new two-element array on each call, with My Calendars first.
		/// </summary>
		public CalendarItemList[] Calendars
		{
			get { return new CalendarItemList[] { this.myCalendarsList, this.otherCalendarsList }; }
		}

		#endregion

		#region Private Fields

		private PreferenceGroupControl myCalendarsGroup;
		private PreferenceGroupControl otherCalendarsGroup;
		private Panel paddingPanel;
		private Button btnSettings;
		private Button btnCreateCalendar;

		private Panel optionsPanel = null;

		private CalendarItemList myCalendarsList = null;
		private CalendarItemList otherCalendarsList = null;

		private CalendarOptionPanelEventSink eventSink = null;

		/// <summary>
		/// Loaded in CustomInitializeComponent and read by LoadCalendars, so LoadCalendars depends
		/// on the constructor having run.
		/// </summary>
		private OptionPanelPreferences preferences = null;

		#endregion

		#region Constructors

		public CalendarOptionPanel()
		{
			InitializeComponent();

			CustomInitializeComponent();
		}

		/// <summary>
		/// Stops notifications before base disposal; the sink is still null if no handle was ever
		/// created.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (eventSink != null)
			{
				eventSink.Unregister();
			}
			base.Dispose(disposing);
		}

		#endregion

		#region Private Methods & Event Handlers - To Protect From Designer Regeneration

		/// <summary>
		/// Loads preferences before anything reads them, puts each list inside its group control
		/// and wires the two buttons.
		/// </summary>
		private void CustomInitializeComponent()
		{
			preferences = new OptionPanelPreferences();
			preferences.Load();

			ToolTip toolTip = new ToolTip();
			toolTip.SetToolTip(this.btnCreateCalendar, "Create a new Calendar");
			toolTip.SetToolTip(this.btnSettings, "View and edit calendar settings");

			BackColor = System.Drawing.SystemColors.ControlLight; // stop gap for visual inconsistency - TREE-18105
			AutoScroll = true;
			myCalendarsGroup.AutoScroll = true;
			otherCalendarsGroup.AutoScroll = true;

			myCalendarsList = new CalendarItemList();
			myCalendarsList.Dock = DockStyle.Fill;
			myCalendarsGroup.Controls.Add(myCalendarsList);
			myCalendarsList.AutoScroll = true;
			myCalendarsList.BackColor = System.Drawing.SystemColors.ControlLight; // stop gap for visual inconsistency - TREE-18105

			otherCalendarsList = new CalendarItemList();
			otherCalendarsList.Dock = DockStyle.Fill;
			otherCalendarsGroup.Controls.Add(otherCalendarsList);
			otherCalendarsList.BackColor = System.Drawing.SystemColors.ControlLight; // stop gap for visual inconsistency - TREE-18105

			btnCreateCalendar.Click += new EventHandler(OnCreateCalendarClicked);
			btnSettings.Click += new EventHandler(OnAllCalendarSettingsClicked);
		}

		protected override void OnHandleCreated(EventArgs e)
		{
			base.OnHandleCreated(e);
			// Create it here as OnHandleCreated is only called when the form(s) with controls id are created. This
			// occurs AFTER this controls are created in the containing Main form.
			if (eventSink == null)
			{
				// The null check keeps a single sink if the handle is recreated; the current
				// context is captured on the UI thread here.
				eventSink = new CalendarOptionPanelEventSink(this, System.Threading.SynchronizationContext.Current);
			}
		}

		/// <summary>
		/// True if either list has a row with this ID.
		/// </summary>
		private bool Contains(int calendarId)
		{
			return myCalendarsList.Contains(calendarId) || otherCalendarsList.Contains(calendarId);
		}

		/// <summary>
		/// On OK, gives the new calendar a random default colour, creates it through the
		/// controller, and adds the returned calendar to My Calendars. Errors are only logged, so
		/// the user sees no message.
		/// </summary>
		private void OnCreateCalendarClicked(object sender, EventArgs e)
		{
			try
			{
				CalendarForm calendarForm = new CalendarForm(new DiaryCalendar());
				calendarForm.FormBorderStyle = FormBorderStyle.Sizable; // Override - What is hardcoding between friends
				if (calendarForm.ShowDialog() == DialogResult.OK)
				{
					IDiaryCalendarMgmtSession calSession = SessionResolver.Resolve<IDiaryCalendarMgmtSession>("DiaryCalendarMgmtSession");
					IDiaryCalendar cal = calendarForm.Calendar;
					cal.DefaultColor = CalendarColors.Instance.RandomColor.Color.ToArgb();

					CalendarUiController controller = new CalendarUiController();

					// This is probably a bug as the form will only ever show while the calendar object is empty 
					// (cannot change existing calendar as their name is immutable) therefore will always be a new object and create!
					// Either way enforce this code as a create call is enforced in the validation for this form!
					cal = controller.CreateCalendar(cal);
					// The single-calendar Add checks the row and does not raise ItemAdded.
					myCalendarsList.Add(cal.ToUserCalendar(Authentication.Instance.LoggedOnUser.ID));
				}
			}
			catch (Exception ex)
			{
				CMSLogger.Logger.Error(ex);
			}
		}

		/// <summary>
		/// The dialog gets one combined list, owned calendars first; errors are both shown to the
		/// user and logged.
		/// </summary>
		private void OnAllCalendarSettingsClicked(object sender, EventArgs e)
		{
			try
			{
				AllCalendarsForm settingsForm = new AllCalendarsForm();
				settingsForm.FormBorderStyle = FormBorderStyle.Sizable; // Override - Hardcoding hurts
				List<IDiaryUserCalendar> userCalendars = new List<IDiaryUserCalendar>();
				userCalendars.AddRange(myCalendarsList.Calendars);
				userCalendars.AddRange(otherCalendarsList.Calendars);
				settingsForm.Calendars = userCalendars;
				settingsForm.StartPosition = FormStartPosition.CenterScreen; // position seems to depend on the owner as it on one occassion wasn't visible
				settingsForm.ShowDialog();
			}
			catch (Exception ex)
			{
				MessageBox.Show("An error occurred while attempting to display the Calendar settings.", DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Error);
				CMSLogger.Logger.Error(ex);
			}
		}

		/// <summary>
		/// Replaces the saved invisible list with the unchecked rows of both lists. For example,
		/// row 4 checked and row 7 unchecked saves "7;".
		/// </summary>
		public override void OnClosing()
		{
			if (preferences != null)
			{
				List<Int32> invisible = new List<int>();
				foreach (CalendarItem item in this.myCalendarsList.Items)
				{
					if (!item.Checked)
					{
						invisible.Add(item.Calendar.ID);
					}
				}
				foreach (CalendarItem item in this.otherCalendarsList.Items)
				{
					if (!item.Checked)
					{
						invisible.Add(item.Calendar.ID);
					}
				}

				preferences.InVisibleCalendarIds = invisible;
				preferences.Save();
			}
			base.OnClosing();
		}

		#region Private Preferences Class - To Protect From Designer Regeneration

		/// <summary>
		/// Wraps one preference key whose value is a semicolon-separated list of calendar IDs.
		/// </summary>
		private class OptionPanelPreferences
		{
			#region Public Properties

			public List<int> InVisibleCalendarIds { get; set; }
			/// <summary>
			/// Separates a key that was never saved, where every calendar starts checked, from a
			/// saved list.
			/// </summary>
			public bool CalendarKeyPresent { get; private set; }

			#endregion

			#region Constants

			private const string InVisibleCalendarsKey = "oe.ui.calendar.calendars.invisible";

			#endregion

			#region Save and Load

			/// <summary>
			/// A non-empty result is read as the key's string value; for example "3;8;x;" gives [3,
			/// 8], because empty entries are dropped and "x" fails TryParse.
			/// </summary>
			public void Load()
			{
				InVisibleCalendarIds = new List<int>();
				Dictionary<string, object> options = PreferenceController.Instance.ReadPreferences(OptionPanelPreferences.InVisibleCalendarsKey);
				if (options.Count > 0)
				{
					CalendarKeyPresent = true;
					string[] calIds = ((string)options[OptionPanelPreferences.InVisibleCalendarsKey]).Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
					foreach (string idString in calIds)
					{
						int id = -1;
						if (Int32.TryParse(idString, out id))
						{
							this.InVisibleCalendarIds.Add(id);
						}
					}
				}
				else
				{
					CalendarKeyPresent = false;
				}
			}

			/// <summary>
			/// Writes each ID followed by ';', so [3, 8] becomes "3;8;". Load drops the trailing
			/// empty entry.
			/// </summary>
			public void Save()
			{
				StringBuilder idString = new StringBuilder();
				foreach (int id in this.InVisibleCalendarIds)
				{
					idString.Append(id);
					idString.Append(";");
				}

				Dictionary<string, object> options = new Dictionary<string, object>();
				options.Add(OptionPanelPreferences.InVisibleCalendarsKey, idString.ToString());
				PreferenceController.Instance.SavePreferences(options);
			}

			#endregion
		}

		#endregion

		#endregion

		#region Public methods

		/// <summary>
		/// Touches only one list: My Calendars if it has the ID, otherwise Other Calendars.
		/// </summary>
		public void RemoveCalendar(int calendarId)
		{
			if (this.myCalendarsList.Contains(calendarId))
			{
				this.myCalendarsList.Remove(calendarId);
			}
			else if (this.otherCalendarsList.Contains(calendarId))
			{
				this.otherCalendarsList.Remove(calendarId);
			}
		}

		/// <summary>
		/// Refreshes the row in both lists; a list without the ID is left unchanged.
		/// </summary>
		public void UpdateCalendar(IDiaryCalendar calendar)
		{
			this.myCalendarsList.UpdateCalendar(calendar);
			this.otherCalendarsList.UpdateCalendar(calendar);
		}

		/// <summary>
		/// A new calendar goes to My or Other by owner, checked and raising ItemAdded. A known one
		/// is refreshed in place in both lists.
		/// </summary>
		public void UpdateOrAddCalendar(IDiaryCalendar calendar)
		{
			if (!this.Contains(calendar.ID))
			{
				IDiaryUserCalendar calendarUserSpecific = calendar.ToUserCalendar(Authentication.Instance.LoggedOnUser.ID);
				if (calendar.OwnerId == Authentication.Instance.LoggedOnUser.ID)
				{
					this.myCalendarsList.Add(new List<IDiaryUserCalendar>() { calendarUserSpecific }, new List<int>() { calendar.ID }, new List<int>() { calendar.ID });
				}
				else
				{
					this.otherCalendarsList.Add(new List<IDiaryUserCalendar>() { calendarUserSpecific }, new List<int>() { calendar.ID }, new List<int>() { calendar.ID });
				}
			}
			else
			{
				this.myCalendarsList.UpdateCalendar(calendar);
				this.otherCalendarsList.UpdateCalendar(calendar);
			}
		}

		/// <summary>
		/// Calendars are sorted with DiaryUserCalendarComparer, split by owner, and appended to the
		/// lists without raising ItemAdded.
		/// </summary>
		public void LoadCalendars()
		{
			try
			{
				SuspendLayout();
				IDiaryCalendarMgmtSession session = SessionResolver.Resolve<IDiaryCalendarMgmtSession>("DiaryCalendarMgmtSession");
				List<IDiaryUserCalendar> calendarsList = session.GetCalendarsForUser(Authentication.Instance.LoggedOnUser.ID);
				calendarsList.Sort(new DiaryUserCalendarComparer());
				IDiaryUserCalendar currentCalendar = null;
				List<int> selectedCalIndexes = new List<int>();
				List<IDiaryUserCalendar> myCalendarList = new List<IDiaryUserCalendar>();
				List<IDiaryUserCalendar> otherCalendarList = new List<IDiaryUserCalendar>();

				foreach (IDiaryUserCalendar cal in calendarsList)
				{
					// With no saved key every calendar is checked; with a saved list [5], every
					// calendar except 5 is checked.
					bool check = !this.preferences.CalendarKeyPresent || !this.preferences.InVisibleCalendarIds.Contains(cal.ID);
					if (check)
					{
						selectedCalIndexes.Add(cal.ID);
					}

					// Seperate out the calendars into those that mien if the logged on user own and the others
					if (cal.OwnerId == Authentication.Instance.LoggedOnUser.ID)
					{
						myCalendarList.Add(cal);
					}
					else
					{
						otherCalendarList.Add(cal);
					}

					if (cal.DefaultUserId == Authentication.Instance.LoggedOnUser.ID)
					{
						currentCalendar = cal;
					}
				}

				// Both lists get the same selected ID list, and each list only matches IDs of its
				// own calendars.
				this.myCalendarsList.Add(myCalendarList, new List<int>(), selectedCalIndexes);
				this.otherCalendarsList.Add(otherCalendarList, new List<int>(), selectedCalIndexes);
			}
			finally
			{
				ResumeLayout();
			}
		}

		#endregion

		#region Designer generated code

		private void InitializeComponent()
		{
			this.myCalendarsGroup = new CMS.Ui.Preference.PreferenceGroupControl();
			this.otherCalendarsGroup = new CMS.Ui.Preference.PreferenceGroupControl();
			this.paddingPanel = new System.Windows.Forms.Panel();
			this.btnSettings = new System.Windows.Forms.Button();
			this.btnCreateCalendar = new System.Windows.Forms.Button();
			this.optionsPanel = new System.Windows.Forms.Panel();
			this.SuspendLayout();
			// Calendar Options
			//
			this.myCalendarsGroup.Dock = System.Windows.Forms.DockStyle.Top;
			this.myCalendarsGroup.Name = "myCalendarsGroup";
			this.myCalendarsGroup.Size = new System.Drawing.Size(222, 150);
			this.myCalendarsGroup.Text = "My Calendars";
			this.myCalendarsGroup.TabIndex = 0;
			this.myCalendarsGroup.LookAndFeel.UseDefaultLookAndFeel = false; // Do Not Convert to Designer auto generated Demo style
            this.myCalendarsGroup.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Flat;

			// Preference stlyes
			//
			this.myCalendarsGroup.BackColor = System.Drawing.SystemColors.ControlLight;
			// Calendar Options
			//
			this.otherCalendarsGroup.Dock = System.Windows.Forms.DockStyle.Fill;
			this.otherCalendarsGroup.Name = "otherCalendarsGroup";
			this.otherCalendarsGroup.Size = new System.Drawing.Size(225, 305);
			this.otherCalendarsGroup.TabIndex = 1;
			this.otherCalendarsGroup.Text = "Other Calendars";
			this.otherCalendarsGroup.LookAndFeel.UseDefaultLookAndFeel = false; // Do Not Convert to Designer auto generated Demo style
            this.otherCalendarsGroup.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Flat;
			// Preference stlyes
			//
			this.otherCalendarsGroup.BackColor = System.Drawing.SystemColors.ControlLight;
			// Calendar Options
			// 
			this.paddingPanel = new System.Windows.Forms.Panel();
			this.paddingPanel.Dock = System.Windows.Forms.DockStyle.Top;
			this.paddingPanel.Size = new System.Drawing.Size(255, 3);
			// 
			// btnSettings
			// 
			this.btnSettings.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left));
			this.btnSettings.Location = new System.Drawing.Point(121, 3);
			this.btnSettings.Name = "_btnSettings";
			this.btnSettings.Size = new System.Drawing.Size(75, 23);
			this.btnSettings.TabIndex = 5;
			this.btnSettings.Text = "Settings";
			this.btnSettings.UseVisualStyleBackColor = true;
			// 
			// btnCreateCalendar
			// 
			this.btnCreateCalendar.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left));
			this.btnCreateCalendar.Location = new System.Drawing.Point(15, 3);
			this.btnCreateCalendar.Name = "_btnCreateCalendar";
			this.btnCreateCalendar.Size = new System.Drawing.Size(75, 23);
			this.btnCreateCalendar.TabIndex = 6;
			this.btnCreateCalendar.Text = "Create";
			this.btnCreateCalendar.UseVisualStyleBackColor = true;
			// 
			// optionsPanel
			// 
			this.optionsPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.optionsPanel.Size = new System.Drawing.Size(228, 32);
			this.optionsPanel.Controls.Add(this.btnCreateCalendar);
			this.optionsPanel.Controls.Add(this.btnSettings);
			// 
			// CalendarOptionPanel
			// 
			this.Padding = new System.Windows.Forms.Padding(3);
			this.Controls.Add(this.otherCalendarsGroup);
			this.Controls.Add(this.paddingPanel);
			this.Controls.Add(this.myCalendarsGroup);
			this.Controls.Add(this.optionsPanel);
			this.Name = "CalendarOptionPanel";
			this.Size = new System.Drawing.Size(228, 450);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion
	}
}

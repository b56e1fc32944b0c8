/*
 * Builds a two-pane user control: the left column has a user picker, a month calendar and an
 * accordion of feature buttons, and the right fill panel shows the active feature's form.
 * AddButton maps each accordion element to its button and registers one shared event sink per
 * button. The sink forwards incoming events to whichever button is currently selected. Expanding
 * an element closes the old option and form panels and has the button create new ones. The new
 * panels are then linked to each other, placed in the fill panel and the element, and initialised
 * with the current user and calendar range. Later user and date changes go to the current form
 * panel, and Dispose saves layout preferences and unregisters every cookie.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using CMS.Ui.Util;
using CMS.Ui.Preference;

using CMS.Business;
using CMS.Business.Util;
using CMS.Business.Notification;
using CMS.Business.User;
using CMS.Business.DataDriven;

using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Calendar;
using DevExpress.XtraScheduler;
using DevExpress.XtraBars.Navigation;

namespace CMS.Ui.Forms
{
	public class OutlookBarPanel : System.Windows.Forms.UserControl, CMS.Diary.Ui.IOutlookBarPanel
    {
        #region Interface Implementations

        /// <summary>
        /// The getter returns the stored list instance itself. The setter also repaints the
        /// calendar through SetBoldedDates.
        /// </summary>
        public List<DateTime> BoldedDates
        {
            get
            {
                return boldDates;
            }
            set
            {
                SetBoldedDates(value);
            }
        }

		public OutlookBarButton SelectedButton
		{
			get
			{
				// Null until an element has been made current by OnBeforeAccordionElementExpanded.
				return (currentElement != null && lookup.ContainsKey(currentElement)) ? lookup[currentElement] : null;
			}
		}

		public CMS.Diary.Ui.IMonthCalendar Calendar
		{
            get { return monthCalendar; }
		}

        public CMS.Business.User.IUserInfo User
		{
			get{ return userComboBox.SelectedUser; }
			set{ userComboBox.SelectedUser = value; }
		}

        public List<CMS.Business.User.IUserInfo> Users
		{
			get{ return userComboBox.SelectedUsers; }
			set
            {
                userComboBox.SelectedUsers = value;
            }
		}

        public CMS.Business.DataDriven.IDDInfoDescriptor DefaultInfo
        {
            get
            {
                return infoDes;
            }
            set
            {
                infoDes = value;
                // The value is pushed to the live panels only when both exist. Otherwise newly
                // created panels receive it during expansion.
                if (currentOptionPanel != null && currentFormPanel != null)
                {
                    currentOptionPanel.DefaultInfo = currentFormPanel.DefaultInfo = value;
                }
            }
        }

        #endregion

        #region Sink

        //listen for key events for the features in the outlook bar. Some features may have child windows associated with them ( such as reminders)
        public class FeatureEventSink : CMS.Ui.Notification.UiEventSink
        {
            /// <summary>
            /// Back-reference used to find the selected button when an event arrives.
            /// </summary>
            private OutlookBarPanel outlookBarPanel = null;

            /// <summary>
            /// Hands the constructing thread's SynchronizationContext to the UiEventSink base.
            /// </summary>
            public FeatureEventSink(OutlookBarPanel outlookBarPanel, System.Threading.SynchronizationContext context) : base(context)
            {
                this.outlookBarPanel = outlookBarPanel;
            }

            public override void OnUiEvent(ObjectEventArgs e)
            {
                // One sink is registered for every button, so an event is delivered to the
                // currently selected button no matter which registration matched. With no
                // selection the event is dropped.
                if (e == null || outlookBarPanel.SelectedButton == null) return;
                outlookBarPanel.SelectedButton.OnEvent(e);
            }
        }

        #endregion

        #region Constructors/Destructors

		public OutlookBarPanel(bool allowSelectGroup = false)
		{
			// Must run first, because CustomInitialiseComponent reads monthCalendar.
			InitializeComponent(allowSelectGroup);
			CustomInitialiseComponent();
		}

		private void CustomInitialiseComponent()
		{
            // Both the sink and the cookie list must exist before AddButton is called, since
            // AddButton uses them.
            eventSink = new FeatureEventSink(this, System.Threading.SynchronizationContext.Current);
            eventCookies = new List<int>();
			// The calendar copies this control's skin settings so both render alike.
			this.monthCalendar.LookAndFeel.SkinName = LookAndFeel.SkinName;
			this.monthCalendar.LookAndFeel.UseDefaultLookAndFeel = LookAndFeel.UseDefaultLookAndFeel;
			this.monthCalendar.LookAndFeel.UseWindowsXPTheme = LookAndFeel.UseWindowsXPTheme;
		}

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            userComboBox.InitializeData(true);
            userComboBox.SelectedUser = Authentication.Instance.LoggedOnUser;
            // Preferences are keyed by this control's Name and then widened to the minimum: a
            // restored width of 180 becomes 233, while 300 is kept.
            formPanel.LoadPreferences(this.Name);
			if(formPanel.Width < CALENDAR_IDEAL_WIDTH)
			{
				formPanel.Size = new Size(CALENDAR_IDEAL_WIDTH, formPanel.Height);
			}
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Lets both current panels run their close logic. The result is true in every case.
        /// </summary>
        public bool Closing()
        {
            if (currentOptionPanel != null)
            {
                currentOptionPanel.OnClosing();
            }

            if (currentFormPanel != null)
            {
                currentFormPanel.OnClosing();
            }
            return true;
        }

        public void ChangeUser(CMS.Business.User.IUserInfo userInfo)
        {
            // Goes through the same handler as the combo box's UserChanged event.
            this.OnUserChanged(this, new UserEventArgs(userInfo));
        }

        /// <summary>
        /// Add a button on to the outlook bar
        /// </summary>
        /// <param name="button"> The button to add </param>
        public void AddButton(OutlookBarButton button)
        {
            AccordionControlElement oe = new AccordionControlElement(DevExpress.XtraBars.Navigation.ElementStyle.Item);
            // The fixed height of 31 is also the per-header height that
            // OnAccordionControlSizeChanged assumes.
            oe.Height = 31;
			// The element instance is the key. SelectedButton and the expand handler find the
			// button through this map.
			lookup[oe] = button;
			this.accordionControl.Elements.Add(oe);
            oe.ContentContainer = new AccordionContentContainer();
            // The handler is attached on every call, so with N buttons it runs N times per
            // expansion. The currentElement check makes every run after the first return early.
            this.accordionControl.ExpandStateChanging += OnBeforeAccordionElementExpanded;

			// Merge the button properties with the outlook bar button element
			oe.Text = button.Text;

            // The cookie is kept so Dispose can unregister it. The button's NotifyClass text and
            // NotifyType decide which notifications reach the sink.
            eventCookies.Add(BusinessAdapter.Instance.Notification.Register(eventSink, button.NotifyClass.ToString(), button.NotifyType));
        }

		/// <summary>
		/// Activates a button by simulating the user clicking on the outlook bar
        /// THIS MAY NOT WORK for some outlook bars having a specific need for example Preferences checks for unsaved values so need
        /// to check that outlook bar interface code for the specific outlook bar
		/// </summary>
		/// <param name="button"> The button to activate </param>
		public void SetActiveButton(OutlookBarButton button)
		{
			foreach (AccordionControlElement element in this.lookup.Keys)
			{
                // Matches on text without regard to case, and the first match wins. If two buttons
                // share text, only the first can be activated here, and a button with no match
                // does nothing.
                if (string.Compare(element.Text, button.Text, true) == 0)
				{
                    // Expanding the element is what drives panel creation in
                    // OnBeforeAccordionElementExpanded.
                    this.accordionControl.ExpandElement(element);
                    break;
				}
			}
		}
        #endregion

		#region Event Handlers

		private void OnBeforeAccordionElementExpanded(object sender, ExpandStateChangingEventArgs e)
        {
			// NewState is the state the element is moving to, so this runs when a collapsed
			// element is about to open; re-expanding the current element does nothing.
			if (e.NewState != DevExpress.XtraBars.Navigation.AccordionElementState.Expanded || !this.lookup.ContainsKey(e.Element) || currentElement == e.Element) return;

            try
            {
                Cursor.Current = Cursors.WaitCursor;

                // Set before the panels are built. If creation returns null or throws, this
                // element still counts as current, so expanding it again does not retry.
                currentElement = e.Element;
                OutlookBarButton button = lookup[e.Element];
                if (currentOptionPanel != null)
                {
                    currentOptionPanel.OnClosing();
                }
                if (currentFormPanel != null)
                {
                    currentFormPanel.OnClosing();
                }

                // Clears the previous feature's highlighted dates and repaints the calendar.
                BoldedDates = new List<DateTime>();

                // Create the options panel
                currentOptionPanel = button.CreateOptionsPanel();
                // On a null panel the method stops here, and the fill panel and accordion content
                // are left as they were.
                if (currentOptionPanel == null) return;

                // Create the form panel
                currentFormPanel = button.CreateFormPanel();
                if (currentFormPanel == null) return;

                // Update the  form/options panel associations
                button.OptionPanel = currentFormPanel.OptionPanel = currentOptionPanel;
                button.FormPanel = currentOptionPanel.FormPanel = currentFormPanel;
                currentFormPanel.OutlookBarPanel = currentOptionPanel.OutlookBarPanel = this;

                // Clear any previous controls
                currentFormPanel.Dock = DockStyle.Fill;
                fillPanel.Controls.Clear();
                // The flag is true only while the panel is being added to fillPanel and is reset
                // straight after.
                if (currentFormPanel is CMS.Ui.Diary.Beta.Features.TaskFeatureFormPanel) (currentFormPanel as CMS.Ui.Diary.Beta.Features.TaskFeatureFormPanel).FromOutLookBarInitialised = true;
                fillPanel.Controls.Add(currentFormPanel);
                if (currentFormPanel is CMS.Ui.Diary.Beta.Features.TaskFeatureFormPanel) (currentFormPanel as CMS.Ui.Diary.Beta.Features.TaskFeatureFormPanel).FromOutLookBarInitialised = false;
                fillPanel.Text = button.Text;

                // Replaces the empty container made in AddButton. Its height follows the option
                // panel's height.
                e.Element.ContentContainer = new AccordionContentContainer();
                e.Element.ContentContainer.AutoScroll = true;
                e.Element.ContentContainer.Controls.Add(currentOptionPanel);
                e.Element.ContentContainer.Height = currentOptionPanel.Height;
                //vertical scroll bar auto jumps to 1200px width with out this
                currentOptionPanel.Width = e.Element.ContentContainer.Width;
                currentOptionPanel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;

                // Editable by default; only calendar features set it read-only below.
                this.userComboBox.ReadOnly = false;

                currentFormPanel.DefaultInfo = currentOptionPanel.DefaultInfo = DefaultInfo;

                // Receives the adjusted range from MonthCalendar, whose end is one day before the
                // navigator's own end.
                currentFormPanel.Initialize(this.User, this.Calendar.SelectionStart, this.Calendar.SelectionEnd);

                // If the options panel is a calendar one
                if (currentOptionPanel is CMS.Ui.Calendar.CalendarOptionPanel)
                {
                    ((currentOptionPanel as CMS.Ui.Calendar.CalendarOptionPanel)).LoadCalendars();

                    (currentFormPanel as CMS.Ui.Calendar.CalendarFormPanel).InitialiseStartAndEndDates(this.monthCalendar.SelectionStart, this.monthCalendar.SelectionEnd);

                    (currentFormPanel as CMS.Ui.Calendar.CalendarFormPanel).LoadAppointments();
                    this.userComboBox.ReadOnly = true;
                }

                // Recomputes the scroll mode now that the option panel's height has changed.
                OnAccordionControlSizeChanged(this, EventArgs.Empty);
            }
			catch (Exception ex)
			{
				// Errors are logged and not rethrown, and the finally block always restores the
				// cursor.
				CMS.Business.Util.CMSLogger.Logger.Error(ex);
			}
			finally
			{
				Cursor.Current = Cursors.Default;
			}
        }

        private void OnCustomDrawDayNumberCell(object sender, CustomDrawDayNumberCellEventArgs e)
        {
            Boolean bold = false;
            if (boldDates != null)
            {
                // Iterates a copy, so changes made to the stored list while cells are drawing
                // cannot break the loop.
                List<DateTime> dates = new List<DateTime>(boldDates);
                foreach (DateTime date in dates)
                {
                    // Only the day of year is compared, so years are ignored. Bolding 1 Mar 2024
                    // (day 61) also bolds 2 Mar 2023 (day 61).
                    if (date.DayOfYear == e.Date.DayOfYear)
                    {
                        bold = true;
                        break;
                    }
                }
            }
            // Every cell gets a font, so a regular style also clears bold left over from an
            // earlier paint.
            e.Style.Font = new Font(e.Style.Font, bold ? FontStyle.Bold : FontStyle.Regular);
        }

        private void SetBoldedDates(List<DateTime> boldedDates)
        {
            boldDates = boldedDates;
            // May be called from another thread. Invoke then runs the refresh synchronously on the
            // calendar's thread.
            if (this.monthCalendar.InvokeRequired)
                this.monthCalendar.Invoke(new Action(InvokeRefreshCalendar));
            else
                this.monthCalendar.Refresh();
        }

        private void InvokeRefreshCalendar()
        {
            this.monthCalendar.Refresh();
        }
		/// <summary>
		/// Call back for the user selection change
		/// </summary>
		private void OnUserChanged(object sender, UserEventArgs e)
		{
            if (currentFormPanel != null)
            {
                currentFormPanel.OnUserChanged(e.Users);
            }
		}

		/// <summary>
		/// Call back for the date change
		/// </summary>
		private void OnDateChanged(object sender, EventArgs e)
		{
            if (currentFormPanel != null)
            {
                // Passes the adjusted selection, with the end one day before the navigator's own
                // end.
                currentFormPanel.OnDateChanged(this.monthCalendar.SelectionStart, this.monthCalendar.SelectionEnd);
            }
		}

        private void OnAccordionControlSizeChanged(object sender, EventArgs e)
        {
            if (this.accordionControl.Elements.Count == 0) return;

            // Assumes every header is as tall as the first. With 4 headers of 31 and a 300-pixel
            // option panel the total is 424, so a 400-pixel control gets scroll buttons.
            int allHeadersHeight = (currentOptionPanel != null ? currentOptionPanel.Height : 0) + this.accordionControl.Elements.Count * this.accordionControl.Elements[0].Height;
            this.accordionControl.ScrollBarMode = allHeadersHeight > this.accordionControl.Height ? ScrollBarMode.ScrollButtons : ScrollBarMode.Auto;
        }
		#endregion

        # region Fields

        /// <summary>
        /// Minimum width for the left column, applied in OnLoad.
        /// </summary>
        private static int CALENDAR_IDEAL_WIDTH = 233;
        private FeatureEventSink eventSink = null;
        /// <summary>
        /// Holds one cookie per AddButton call; Dispose unregisters them.
        /// </summary>
        private List<int> eventCookies = null;
        private OutlookBarOptionPanel currentOptionPanel = null;
        private OutlookBarFormPanel currentFormPanel = null;
		private Dictionary<AccordionControlElement, OutlookBarButton> lookup = new Dictionary<AccordionControlElement, OutlookBarButton>();
        private IDDInfoDescriptor infoDes = null;
        private AccordionControlElement currentElement = null;
        private List<DateTime> boldDates = new List<DateTime>();
		public string selectedGroup = string.Empty;
        private System.ComponentModel.IContainer components = null;
        #endregion

        #region User controls

        private CMS.Ui.Preference.CMSPreferencePanel formPanel;
        private System.Windows.Forms.Splitter vSplitter;
        private System.Windows.Forms.Splitter hSplitter;
        private CMS.Ui.Preference.PreferenceGroupControl fillPanel;
        private DevExpress.XtraBars.Navigation.AccordionControl accordionControl;
        private System.Windows.Forms.Panel commonPanel;
        private System.Windows.Forms.Panel calendarPanel;
        private System.Windows.Forms.Panel userPanel;

		private UserComboBox userComboBox;
        private MonthCalendar monthCalendar;
        #endregion

		/// <summary>
		/// Clean up any resources being used.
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

            // Runs on every Dispose call, including when disposing is false, so preferences are
            // saved and cookies unregistered either way.
            formPanel.SavePreferences(this.Name);
            foreach (int cookie in this.eventCookies)
            {
                BusinessAdapter.Instance.Notification.Unregister(cookie);
            }

			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent(bool allowSelectGroup = false)
		{
            this.formPanel = new CMS.Ui.Preference.CMSPreferencePanel();
            this.commonPanel = new System.Windows.Forms.Panel();
            this.calendarPanel = new System.Windows.Forms.Panel();
            this.monthCalendar = new CMS.Ui.Forms.MonthCalendar();
            this.userPanel = new System.Windows.Forms.Panel();
            this.userComboBox = new CMS.Ui.Forms.UserComboBox(allowSelectGroup);
            this.userComboBox.MultiSelect = true;
            this.hSplitter = new System.Windows.Forms.Splitter();
            this.accordionControl = new DevExpress.XtraBars.Navigation.AccordionControl();
            this.vSplitter = new System.Windows.Forms.Splitter();
            this.fillPanel = new CMS.Ui.Preference.PreferenceGroupControl();
            this.formPanel.SuspendLayout();
            this.commonPanel.SuspendLayout();
            this.calendarPanel.SuspendLayout();
            this.userPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // commonPanel
            // 
            System.Windows.Forms.Panel panel3 = new System.Windows.Forms.Panel();
            panel3.Size = new System.Drawing.Size(167, 3);
            panel3.Dock = DockStyle.Bottom;
            this.commonPanel.Controls.Add(this.calendarPanel);
            this.commonPanel.Controls.Add(this.userPanel);
            this.commonPanel.Controls.Add(panel3);
            this.commonPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.commonPanel.Location = new System.Drawing.Point(0, 0);
            this.commonPanel.Name = "commonPanel";
            this.commonPanel.Size = new System.Drawing.Size(167, 268);
            this.commonPanel.TabIndex = 2;
            // 
            // calendarPanel
            // 
            this.calendarPanel.BackColor = System.Drawing.SystemColors.Window;
            this.calendarPanel.Controls.Add(this.monthCalendar);
            this.calendarPanel.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.calendarPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.calendarPanel.Location = new System.Drawing.Point(0, 63);
            this.calendarPanel.Name = "calendarPanel";
            this.calendarPanel.Size = new System.Drawing.Size(167, 156);
            this.calendarPanel.TabIndex = 3;
            // 
            // monthCalendar
            // 
            this.monthCalendar.Dock = System.Windows.Forms.DockStyle.Fill;
            this.monthCalendar.Location = new System.Drawing.Point(0, 0);
            this.monthCalendar.Name = "monthCalendar";
            this.monthCalendar.TabIndex = 2;
            this.monthCalendar.SelectionChanged += new System.EventHandler(this.OnDateChanged);
            this.monthCalendar.CustomDrawDayNumberCell += OnCustomDrawDayNumberCell;
            this.monthCalendar.MaximumSize = new Size(437, 235);
            // 
            // userPanel
            // 
            this.userPanel.BackColor = System.Drawing.SystemColors.Window;
            this.userPanel.Controls.Add(this.userComboBox);
            this.userPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.userPanel.Location = new System.Drawing.Point(0, 33);
            this.userPanel.Name = "userPanel";
            this.userPanel.Size = new System.Drawing.Size(167, 30);
            this.userPanel.TabIndex = 2;
            // 
            // userComboBox
            // 
            this.userComboBox.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.userComboBox.Location = new System.Drawing.Point(4, 5);
            this.userComboBox.Name = "userComboBox";
            this.userComboBox.SelectedUser = null;
            this.userComboBox.Size = new System.Drawing.Size(157, 21);
            this.userComboBox.TabIndex = 3;
            this.userComboBox.UserChanged += new CMS.Ui.Forms.UserChangedHandler(this.OnUserChanged);
            // 
            // hSplitter
            // 
            this.hSplitter.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.hSplitter.Location = new System.Drawing.Point(0, 279);
            this.hSplitter.Name = "hSplitter";
            this.hSplitter.Size = new System.Drawing.Size(167, 3);
            this.hSplitter.TabIndex = 1;
            this.hSplitter.TabStop = false;
            // 
            // accordionControl
            // 
            this.accordionControl.Dock = DockStyle.Fill;
            this.accordionControl.ScrollBarMode = ScrollBarMode.Auto;
            this.SizeChanged += OnAccordionControlSizeChanged;
            this.accordionControl.LookAndFeel.SkinName = LookAndFeel.SkinName;
            this.accordionControl.LookAndFeel.UseDefaultLookAndFeel = LookAndFeel.UseDefaultLookAndFeel;
            this.accordionControl.LookAndFeel.UseWindowsXPTheme = LookAndFeel.UseWindowsXPTheme;
            // 
            // formPanel
            // 
            this.formPanel.BackColor = System.Drawing.SystemColors.Control;
            this.formPanel.Controls.Add(this.accordionControl);
            this.formPanel.Controls.Add(this.commonPanel);
            this.formPanel.Dock = System.Windows.Forms.DockStyle.Left;
            this.formPanel.Location = new System.Drawing.Point(0, 0);
            this.formPanel.Name = "formPanel";
            this.formPanel.Size = new System.Drawing.Size(167, 402);
            this.formPanel.TabIndex = 1;
            // 
            // vSplitter
            // 
            this.vSplitter.Location = new System.Drawing.Point(167, 0);
            this.vSplitter.Name = "vSplitter";
            this.vSplitter.Size = new System.Drawing.Size(3, 402);
            this.vSplitter.TabIndex = 2;
            this.vSplitter.TabStop = false;
            // 
            // fillPanel
            // 
            this.fillPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.fillPanel.Location = new System.Drawing.Point(170, 0);
            this.fillPanel.Name = "fillPanel";
            this.fillPanel.Size = new System.Drawing.Size(431, 402);
            this.fillPanel.Padding = new System.Windows.Forms.Padding(3);
            this.fillPanel.TabIndex = 3;
            // 
            // OutlookBarPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.fillPanel);
            this.Controls.Add(this.vSplitter);
            this.Controls.Add(this.formPanel);
            this.Name = "OutlookBarPanel";
            this.Size = new System.Drawing.Size(601, 402);
            this.Padding = new Padding(3);

            this.formPanel.ResumeLayout(false);
            this.commonPanel.ResumeLayout(false);
            this.calendarPanel.ResumeLayout(false);
            this.userPanel.ResumeLayout(false);
            this.ResumeLayout(false);
		}
		#endregion
	}

    /// <summary>
    /// Calendar whose reported selection end is pulled back by one day.
    /// </summary>
    public class MonthCalendar : DevExpress.XtraScheduler.DateNavigator, CMS.Diary.Ui.IMonthCalendar
    {
        public override DateTime SelectionEnd
        {
            get
            {
                // If the base end is 6 May 00:00, this returns 5 May 00:00. The start is passed
                // through unchanged.
                return base.SelectionEnd.Subtract(new TimeSpan(1, 0, 0, 0));
            }
        }

        public override DateTime SelectionStart
        {
            get
            {
                return base.SelectionStart;
            }
        }
    }
}

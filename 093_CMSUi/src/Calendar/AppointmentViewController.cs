/*
 * Builds a strip of flat toggle buttons for the Day, Week, Month and Work Week views. Clicking one
 * switches the attached CalendarFormPanel's scheduler to that view and sets the visible range
 * around the panel's current start date. Each button holds its SchedulerViewType in Tag. A
 * button's own OnClick marks it checked before raising Click. The controller's handler then
 * unchecks the other buttons, updates the scheduler and raises ViewTypeClicked. SelectViewType
 * follows the same path from code. Until CalendarView is assigned, clicks only change which button
 * is checked.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using DevExpress.XtraEditors;
using DevExpress.XtraScheduler;
using CMS.Business.Util;
using CMS.Ui.Reporting;

// Type definition.
namespace CMS.Ui.Calendar
{
    // Type declaration.
    public class AppointmentViewController : UserControl
    {
        // Constructor.
        public AppointmentViewController()
        {
            // This is a placeholder size; the width is replaced below once the auto-sized buttons
            // have been measured.
            Size = new Size(393, 23);


            Dictionary<string, SchedulerViewType> views = new Dictionary<string, SchedulerViewType>();
            views["Day"] = SchedulerViewType.Day;
            views["Week"] = SchedulerViewType.Week;
            views["Month"] = SchedulerViewType.Month;
            views["Work Week"] = SchedulerViewType.WorkWeek;

            int width = 0;
            foreach (string key in views.Keys)
            {
                ViewTypeButton button = new ViewTypeButton();
                button.Text = key;
                // The view type is kept in Tag, which SelectViewType and the click handler cast
                // back to SchedulerViewType.
                button.Tag = views[key];
                Controls.Add(button);
                button.Click += new EventHandler(OnViewClicked);
                // The widths of all auto-sized buttons are summed so the control is exactly wide
                // enough for them; the height stays at 23.
                width += button.Width;
            }
            Size = new Size(width, Height);
        }

        // Member fields.
        private CalendarFormPanel calendarView=null;

        // Events.
        [field: NonSerialized]
        public event Action ViewTypeClicked;

        // Properties.
        public CalendarFormPanel CalendarView
        {
            // Must be set before a click can change the scheduler; while it is null the click
            // handler only updates the checked states.
            get
            {
                return this.calendarView;
            }
            set { this.calendarView = value; }
        }
         
        // Methods.
        public void SelectViewType(SchedulerViewType viewType)
        {
            // Finds the first button whose Tag matches. If no button matches, nothing happens. If
            // the matching button is already checked, its OnClick does nothing, so the range is
            // not reapplied and no event is raised.
            ViewTypeButton selectedBtn = null;
            foreach (Control control in Controls)
            {
                if (control is ViewTypeButton)
                {
                    if ((SchedulerViewType)(control as ViewTypeButton).Tag == viewType)
                    {
                        selectedBtn = control as ViewTypeButton;
                        break;
                    }
                }
            }
            if (selectedBtn != null)
            {
                // This goes through the button's own PerformClick, which calls its OnClick
                // override rather than the standard click path.
                selectedBtn.PerformClick();
            }
        }

        #region Event Handlers
        private void OnViewClicked(object sender, EventArgs e)
        {
            // Every child control is cast to ViewTypeButton, so Controls must hold only these
            // buttons or the loop throws.
            foreach (ViewTypeButton button in Controls)
            {
                // The sender is left alone because its OnClick has already set it to checked
                // before raising Click.
                if (button != sender)
                {
                    button.Checked = false;
                }
            }

            if (this.calendarView != null)
            {
                // Retrieve the values from the tag of a button.
                SchedulerViewType viewType = (SchedulerViewType)(sender as ViewTypeButton).Tag;

                // The date is read before the view type changes, so the new range is built around
                // the date the panel showed before the switch.
                DateTime currentDate = this.calendarView.Start;

                this.calendarView.Scheduler.ActiveViewType = viewType;

                // Each branch adds exactly one interval, from the start to the end of the day,
                // week, work week or month that contains the date. Any other view type leaves the
                // collection empty.
                TimeIntervalCollection visibleIntervals = new TimeIntervalCollection();
                if (viewType == SchedulerViewType.Day)
                {
                    DateTime startRange = DateTimeUtil.StartOfDay(currentDate);
                    DateTime endRange = DateTimeUtil.EndOfDay(currentDate);

                    visibleIntervals.Add(new TimeInterval(startRange, endRange));
                }
                else if (viewType == SchedulerViewType.Week)
                {
                    DateTime startRange = DateTimeUtil.StartOfWeek(currentDate);
                    DateTime endRange = DateTimeUtil.EndOfWeek(currentDate);

                    visibleIntervals.Add(new TimeInterval(startRange, endRange));
                }
                else if (viewType == SchedulerViewType.WorkWeek)
                {
                    DateTime startRange = DateTimeUtil.StartOfWorkWeek(currentDate);
                    DateTime endRange = DateTimeUtil.EndOfWorkWeek(currentDate);

                    visibleIntervals.Add(new TimeInterval(startRange, endRange));
                }
                else if (viewType == SchedulerViewType.Month)
                {
                    DateTime startRange = DateTimeUtil.StartOfMonth(currentDate);
                    DateTime endRange = DateTimeUtil.EndOfMonth(currentDate);

                    visibleIntervals.Add(new TimeInterval(startRange, endRange));
                }
                // Set the range appointments are visible in.
                this.calendarView.Scheduler.ActiveView.SetVisibleIntervals(visibleIntervals);

                (sender as ViewTypeButton).Appearance.BorderColor = Color.Black;

                // Subscribers are told only after the scheduler's view and range have been
                // updated, and only when a calendar view is attached.
                if (ViewTypeClicked != null)
                {
                    ViewTypeClicked();
                }
            }
        }

        #endregion




        /// <summary>
        /// A flat, auto-sized button docked to the right that acts as a toggle. Its Checked state
        /// controls the border colour.
        /// </summary>
        private class ViewTypeButton : SimpleButton
        {
            // Constructor.
            public ViewTypeButton()
                : base()
            {
                BackColor = Color.White;
                AutoSize = true;
                Dock = DockStyle.Right;
                LookAndFeel.SetFlatStyle();
                LookAndFeel.SkinName = LookAndFeel.SkinName;
                LookAndFeel.UseWindowsXPTheme = LookAndFeel.UseWindowsXPTheme;
                LookAndFeel.UseDefaultLookAndFeel = LookAndFeel.UseDefaultLookAndFeel;
                // The mouse handlers redraw the border so the hover colour differs from the
                // resting colour.
                MouseEnter += new EventHandler(OnMouseEnter);
                MouseHover += new EventHandler(OnMouseHover);
                MouseLeave += new EventHandler(OnMouseLeave);
            }
            // Member fields.
            private SchedulerViewType view = SchedulerViewType.Day;
            private AppointmentViewController controller = null;
            /// <summary>
            /// Backs Checked; true gives a black border.
            /// </summary>
            private bool check = false;

            // Properties.
            public SchedulerViewType View
            {
                get { return this.view; }
                set { this.view = value; }
            }
            public AppointmentViewController Controller
            {
                set { this.controller = value; }
            }
            public bool Checked
            {
                get { return this.check; }
                set
                {
                    // Setting the value repaints the border at once, which is how the controller's
                    // unchecking becomes visible.
                    this.check = value;
                    SetBorder();
                }
            }

            // Methods.
            public new void PerformClick()
            {
                // Goes through the OnClick override, so the Checked flag is set here. The
                // controller's handler runs and unchecks the other buttons.
                OnClick(new EventArgs());
            }

            #region Event Handlers
            /// <summary>
            /// A click on a button that is already checked is ignored and raises no Click event.
            /// Otherwise the button becomes checked before base.OnClick raises Click, so the
            /// controller's handler sees the sender as already checked.
            /// </summary>
            protected override void OnClick(EventArgs e)
            {
                if (Checked){}
                else
                {
                    this.Checked = true;
                    base.OnClick(e);
                }
            }
            private void OnMouseLeave(object sender, EventArgs e)
            {
                // An unchecked button goes back to the lighter grey (187) when the mouse leaves.
                // SetBorder uses the darker grey (147) on enter and hover, which gives the hover
                // highlight.
                Appearance.BorderColor = (Checked) ? Color.Black : Color.FromArgb(187, 187, 187);
            }
            private void OnMouseHover(object sender, EventArgs e)
            {
                SetBorder();
            }
            private void OnMouseEnter(object sender, EventArgs e)
            {
                SetBorder();
            }
            #endregion
            private void SetBorder()
            {
                // Checked buttons always show black. Unchecked buttons get the darker hover grey.
                Appearance.BorderColor = (Checked) ? Color.Black : Color.FromArgb(147, 147, 147);
            }
        }

    }
}

/*
 * A Windows Forms dialog lists due follow-up reminders and lets the user dismiss one, dismiss all,
 * snooze or open them. Callers get the form through the static Instance property and then call
 * AddReminders. AddReminders calls Display, which either brings the existing window to front or
 * shows the dialog modally on a thread-pool thread. It then waits for the list view's handle and
 * marshals each reminder state onto that thread through Invoke. The static isShown flag, set in
 * OnShown and cleared in OnClosed, decides whether Instance reuses or replaces the form and
 * whether Terminate acts. The dialog closes itself once dismiss or snooze empties the list.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using CMS.Business.Domain;
using CMS.Business.FollowUp;
using CMS.Business.Notification;
using CMS.Business.Reminder;
using CMS.Business.User;
using CMS.Business.Util;
using CMS.Diary.Calendar.Shared;
using CMS.Ui.Case.Digest;
using CMS.Ui.Diary.Beta.Features;
using CMS.Ui.Forms;
using CMS.Ui.Images;
using CMS.Ui.Notification;
using CMS.Ui.Util;

namespace CMS.Ui.FollowUp
{
    /// <summary>
    /// Summary description for ReminderNotificationForm.
    /// </summary>
    public class ReminderNotificationForm : Form
    {
        /// <summary>
        /// Single signature for every Invoke call in this form; the argument travels inside the
        /// object array passed to Invoke.
        /// </summary>
        private delegate void ThreadSafeReminderMethod(object threadSafeData);

        /// <summary>
        /// Shared by all instances; isShown is true only between OnShown and OnClosed of whichever
        /// form last raised them.
        /// </summary>
        private static ReminderNotificationForm instance;
        private static bool isShown;
        private Panel optionsPanel;
        private Panel detailPanel;
        private Label startTimeLabel;
        private Label subjectLabel;
        private BaseListView listView;
        private ColumnHeader subjectHeader;
        private ColumnHeader dueHeader;
        private Button dismissButton;
        private Button dismissAllButton;
        private Button snoozeButton;
        private Button openButton;
        private Label snoozeLabel;
        private ReminderTimeComboBox reminderTimeComboBox;
        private Label iconLabel;

        /// <summary>
        /// Instance property over the static flag, so it reports the shared state rather than this
        /// form's own.
        /// </summary>
        public bool IsShown
        {
            get { return isShown; }
        }

        /// <summary>
        /// Returns the live form only while it is shown and not disposed. A form that was never
        /// shown or has closed is disposed and replaced, so every call before showing yields a
        /// fresh form.
        /// </summary>
        public static ReminderNotificationForm Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new ReminderNotificationForm();
                }
                else if (!isShown)
                {
                    instance.Dispose();
                    instance = new ReminderNotificationForm();
                }
                else if (instance.IsDisposed)
                {
                    instance = new ReminderNotificationForm();
                }

                return instance;
            }
        }

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private Container components = null;

        /// <summary>
        /// Resetting the shared flag makes a newly built form count as not shown until its OnShown
        /// runs.
        /// </summary>
        public ReminderNotificationForm()
        {
            // Added custom code to prevent multiple instance of
            // the ReminderNotificationForm being created.
            isShown = false;

            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            CustomInitializeComponent();
        }

        /// <summary>
        /// Runs after InitializeComponent, so this comparer replaces the designer's
        /// CustomItemSorter and the list is ordered by prompt date.
        /// </summary>
        private void CustomInitializeComponent()
        {
            iconLabel.ImageList = CMSImageList.Instance.Icons;
            iconLabel.Text = string.Empty;

            reminderTimeComboBox.Snooze = true;

            listView.CustomListItemComparer = new ReminderListItemComparer();
        }

        /// <summary>
        /// With a handle, Invoke runs BringToFront on the form's thread and blocks the caller until
        /// it returns. Without one, ShowDialog is queued on a thread-pool worker, whose thread then
        /// owns the form and runs its message loop.
        /// </summary>
        public void Display()
        {
            if (IsHandleCreated)
            {
                Invoke(new ThreadSafeReminderMethod(ThreadSafeBringToFront), new object[] { this });
            }
            else
            {
                ThreadPool.QueueUserWorkItem(ThreadSafeShowDialog);
            }
        }

        /// <summary>
        /// Does nothing unless the shared flag says a form is shown; closing goes through Invoke
        /// because the form belongs to the dialog's thread.
        /// </summary>
        public void Terminate()
        {
            if (isShown)
            {
                this.Invoke(new ThreadSafeReminderMethod(ThreadSafeCloseDialog), new object[] { this });
            }
        }

        /// <summary>
        /// Polls every 250 ms because Display may start the dialog on another thread, and Invoke
        /// needs the list's handle. Each element must be a ReminderState, since the foreach cast
        /// throws otherwise. Each state is added by its own blocking Invoke.
        /// </summary>
        public async void AddReminders(ArrayList reminderStates)
        {
            Display();

            while (listView == null || !listView.IsHandleCreated)
            {
                await System.Threading.Tasks.Task.Delay(250);
            }

            foreach (ReminderNotificationManager.ReminderState state in reminderStates)
            {
                this.listView.Invoke(new ThreadSafeReminderMethod(ThreadSafeAddReminder), new object[] { state });
            }
        }

        #region Thread safe helpers

        /// <summary>
        /// ShowDialog blocks this worker thread until the dialog closes; CenterScreen overrides the
        /// designer's CenterParent.
        /// </summary>
        private void ThreadSafeShowDialog(object threadState)
        {
            StartPosition = FormStartPosition.CenterScreen;
            ShowDialog();
        }

        private void ThreadSafeCloseDialog(object threadState)
        {
            DialogResult = DialogResult.OK;
            Close();
        }

        private void ThreadSafeBringToFront(object threadSafeData)
        {
            BringToFront();
        }

        /// <summary>
        /// Ignores non-ReminderState input and any state whose FollowUp.ID is already listed. The
        /// title is only refreshed here, so three added items give "3 Reminders" and later removals
        /// leave that text unchanged.
        /// </summary>
        private void ThreadSafeAddReminder(object threadSafeData)
        {
            ReminderNotificationManager.ReminderState state = threadSafeData as ReminderNotificationManager.ReminderState;

            if (state == null)
            {
                return;
            }

            foreach (ReminderListViewItem item in listView.Items)
            {
                if (item.State.FollowUp.ID == state.FollowUp.ID)
                {
                    return;
                }
            }

            listView.Items.Add(new ReminderListViewItem(state));
            listView.Items[0].Selected = true;

            Text = listView.Items.Count.ToString() + " Reminders";
        }
        #endregion

        #region UI callbacks

        /// <summary>
        /// Asks for confirmation only when more than one reminder is listed. Recurring
        /// appointments, those with a non-null RecurrencePattern, are only removed from the list.
        /// All others get NO_REMINDER and are saved and announced through UpdateForDismissal.
        /// </summary>
        private void dismissAllButton_Click(object sender, EventArgs e)
        {
            if (listView.Items.Count == 0)
            {
                return;
            }

            if (listView.Items.Count > 1)
            {
                if (MessageBox.Show("Are you sure you want to Dismiss all reminders?", DomainManager.Instance.Domain, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                {
                    return;
                }
            }

            foreach (ReminderListViewItem item in listView.Items)
            {
                if (item == null)
                {
                    return;
                }

                if (item.State.FollowUp is IDiaryAppointment && (item.State.FollowUp as IDiaryAppointment).RecurrencePattern != null)
                {
                    listView.Items.Remove(item);
                    continue;
                }
                else
                {
                    item.State.FollowUp.FollowUpReminder = FollowUpInfoBase.NO_REMINDER;
                    UpdateForDismissal(item.State.FollowUp);
                    listView.Items.Remove(item);
                }
            }

            if (listView.Items.Count == 0)
            {
                DialogResult = DialogResult.OK;
                Close();
            }
        }

        /// <summary>
        /// When any task hook is registered and the follow-up is a ReminderInfo, every hook whose
        /// IsSupported returns true handles it. If no hook supports it, nothing is launched.
        /// Otherwise the activity source's OnLaunch opens it.
        /// </summary>
        private void openButton_Click(object sender, EventArgs e)
        {
            if (listView.SelectedItems.Count == 0)
            {
                return;
            }

            ReminderListViewItem item = listView.SelectedItems[0] as ReminderListViewItem;
            IFollowUpInfo followUp = item.State.FollowUp;
            var requireReactTaskHook = TaskHandleHookManager.Instance.Hooks.Count > 0;
            if (requireReactTaskHook && followUp is ReminderInfo)
            {
                foreach(var hook in TaskHandleHookManager.Instance.Hooks)
                {
                    if (hook.IsSupported((ReminderInfo)followUp))
                    {
                        hook.HandleTask((ReminderInfo)followUp);
                    }
                }

            } else ActivityManager.Instance.GetSource(followUp).OnLaunch(followUp, false);
        }

        /// <summary>
        /// Saves the changed follow-up through its activity source as the logged-on user. It then
        /// raises a local UPDATE notification under that source's NotifyClass, so listeners of that
        /// class receive the change.
        /// </summary>
        private void UpdateForDismissal(IFollowUpInfo followUpInfo)
        {
            ActivityManager.Instance.GetSource(followUpInfo).SetFollowUp(followUpInfo, Authentication.Instance.LoggedOnUser);
            EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(ActivityManager.Instance.GetSource(followUpInfo).NotifyClass, NotificationType.UPDATE, followUpInfo));
        }

        /// <summary>
        /// Recurring appointments keep their reminder and are only removed from the list. Selection
        /// then moves to the item now at the removed index, or to the last item. For example,
        /// removing index 2 of 3 leaves a count of 2, so index 1 is selected.
        /// </summary>
        private void dismissButton_Click(object sender, EventArgs e)
        {
            if (listView.SelectedItems.Count == 0)
            {
                return;
            }

            ReminderListViewItem item = listView.SelectedItems[0] as ReminderListViewItem;
            if (item == null)
            {
                return;
            }

            if (!(item.State.FollowUp is IDiaryAppointment && (item.State.FollowUp as IDiaryAppointment).RecurrencePattern != null))
            {
                item.State.FollowUp.FollowUpReminder = FollowUpInfoBase.NO_REMINDER;
                UpdateForDismissal(item.State.FollowUp);
            }

            // Captured before Remove, because the removed item no longer has a position in the
            // list.
            int index = item.Index;

            listView.Items.Remove(item);

            if (listView.Items.Count == 0)
            {
                DialogResult = DialogResult.OK;
                Close();
            }
            else if (listView.Items.Count > index)
            {
                listView.Items[index].Selected = true;
            }
            else
            {
                listView.Items[listView.Items.Count - 1].Selected = true;
            }
        }

        /// <summary>
        /// Recurring appointments cannot be snoozed and stay in the list. For others, the combo's
        /// Reminder value and the current time are stored on the state and written back into
        /// ReminderNotificationManager keyed by the follow-up. Selection then moves as in
        /// dismissButton_Click.
        /// </summary>
        private void snoozeButton_Click(object sender, EventArgs e)
        {
            if (listView.SelectedItems.Count == 0)
            {
                return;
            }

            ReminderListViewItem item = listView.SelectedItems[0] as ReminderListViewItem;
            if (item == null)
            {
                return;
            }

            if (item.State.FollowUp is IDiaryAppointment && (item.State.FollowUp as IDiaryAppointment).RecurrencePattern != null)
            {
                return;
            }

            item.State.Snooze = reminderTimeComboBox.Reminder;
            item.State.SnoozeStart = DateTime.Now;
            ReminderNotificationManager.Instance[item.State.FollowUp] = item.State;

            int index = item.Index;

            listView.Items.Remove(item);

            if (listView.Items.Count == 0)
            {
                DialogResult = DialogResult.OK;
                Close();
            }
            else if (listView.Items.Count > index)
            {
                listView.Items[index].Selected = true;
            }
            else
            {
                listView.Items[listView.Items.Count - 1].Selected = true;
            }
        }

        /// <summary>
        /// Fills the detail area from the selected item: its icon, the subject from its activity
        /// source, and the due date converted to local time.
        /// </summary>
        private void OnSelectedReminderChanged(object sender, EventArgs e)
        {
            if (listView.SelectedItems.Count == 0)
            {
                return;
            }

            ReminderListViewItem item = listView.SelectedItems[0] as ReminderListViewItem;
            if (item == null)
            {
                return;
            }

            iconLabel.ImageIndex = item.ImageIndex;
            subjectLabel.Text = ActivityManager.Instance.GetSource(item.State.FollowUp).GetSubject(item.State.FollowUp);
            startTimeLabel.Text = "Start time: " + DateTimeUtil.ToString(DateTimeUtil.ToLocalDt(item.State.FollowUp.FollowUpDueDate), true);
        }

        /// <summary>
        /// Always launches through OnLaunch and bypasses the task-hook path that openButton_Click
        /// uses.
        /// </summary>
        private void OnReminderDoubleClick(object sender, EventArgs e)
        {
            if (listView.SelectedItems.Count == 0)
            {
                return;
            }

            ReminderListViewItem item = listView.SelectedItems[0] as ReminderListViewItem;
            IFollowUpInfo followUp = item.State.FollowUp;
            ActivityManager.Instance.GetSource(followUp).OnLaunch(followUp, false);
        }
        #endregion

        #region Form overrides

        /// <summary>
        /// Flag is set only after the base raises Shown, so Instance treats a form still loading as
        /// not shown.
        /// </summary>
        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            isShown = true;
        }

        protected override void OnClosed(EventArgs e)
        {
            isShown = false;
            base.OnClosed(e);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// Designer layout. MultiSelect is off, so the handlers treat SelectedItems[0] as the
        /// single selection, and the sorter assigned here is later replaced in
        /// CustomInitializeComponent.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            CustomItemSorter customItemSorter = new CustomItemSorter();
            optionsPanel = new Panel();
            reminderTimeComboBox = new ReminderTimeComboBox();
            snoozeLabel = new Label();
            snoozeButton = new Button();
            openButton = new Button();
            dismissButton = new Button();
            dismissAllButton = new Button();
            detailPanel = new Panel();
            iconLabel = new Label();
            listView = new BaseListView();
            subjectHeader = new ColumnHeader();
            dueHeader = new ColumnHeader();
            startTimeLabel = new Label();
            subjectLabel = new Label();
            optionsPanel.SuspendLayout();
            detailPanel.SuspendLayout();
            SuspendLayout();
            //
            // optionsPanel
            //
            optionsPanel.Controls.Add(reminderTimeComboBox);
            optionsPanel.Controls.Add(snoozeLabel);
            optionsPanel.Controls.Add(snoozeButton);
            optionsPanel.Controls.Add(openButton);
            optionsPanel.Controls.Add(dismissButton);
            optionsPanel.Controls.Add(dismissAllButton);
            optionsPanel.Dock = DockStyle.Bottom;
            optionsPanel.Location = new Point(0, 208);
            optionsPanel.Name = "optionsPanel";
            optionsPanel.Size = new Size(454, 84);
            optionsPanel.TabIndex = 2;
            //
            // reminderTimeComboBox
            //
            reminderTimeComboBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            reminderTimeComboBox.FormattingEnabled = true;
            reminderTimeComboBox.Location = new Point(12, 51);
            reminderTimeComboBox.Name = "reminderTimeComboBox";
            reminderTimeComboBox.Reminder = -1;
            reminderTimeComboBox.SelectedIndex = -1;
            reminderTimeComboBox.SelectedItem = null;
            reminderTimeComboBox.Size = new Size(346, 21);
            reminderTimeComboBox.Sorted = false;
            reminderTimeComboBox.TabIndex = 5;
            //
            // snoozeLabel
            //
            snoozeLabel.Location = new Point(12, 32);
            snoozeLabel.Name = "snoozeLabel";
            snoozeLabel.Size = new Size(208, 16);
            snoozeLabel.TabIndex = 4;
            snoozeLabel.Text = "Click Snooze to be reminded again in:";
            snoozeLabel.TextAlign = ContentAlignment.MiddleLeft;
            //
            // snoozeButton
            //
            snoozeButton.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            snoozeButton.Location = new Point(367, 49);
            snoozeButton.Name = "snoozeButton";
            snoozeButton.Size = new Size(75, 23);
            snoozeButton.TabIndex = 3;
            snoozeButton.Text = "Snooze";
            snoozeButton.UseVisualStyleBackColor = true;
            snoozeButton.Click += new EventHandler(snoozeButton_Click);
            //
            // openButton
            //
            openButton.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            openButton.Location = new Point(286, 6);
            openButton.Name = "openButton";
            openButton.Size = new Size(75, 23);
            openButton.TabIndex = 2;
            openButton.Text = "Open Item";
            openButton.UseVisualStyleBackColor = true;
            openButton.Click += new EventHandler(openButton_Click);
            //
            // dismissButton
            //
            dismissButton.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            dismissButton.Location = new Point(367, 6);
            dismissButton.Name = "dismissButton";
            dismissButton.Size = new Size(75, 23);
            dismissButton.TabIndex = 1;
            dismissButton.Text = "Dismiss";
            dismissButton.UseVisualStyleBackColor = true;
            dismissButton.Click += new EventHandler(dismissButton_Click);
            //
            // dismissAllButton
            //
            dismissAllButton.Location = new Point(12, 6);
            dismissAllButton.Name = "dismissAllButton";
            dismissAllButton.Size = new Size(75, 23);
            dismissAllButton.TabIndex = 0;
            dismissAllButton.Text = "Dismiss All";
            dismissAllButton.UseVisualStyleBackColor = true;
            dismissAllButton.Click += new EventHandler(dismissAllButton_Click);
            //
            // detailPanel
            //
            detailPanel.Controls.Add(iconLabel);
            detailPanel.Controls.Add(listView);
            detailPanel.Controls.Add(startTimeLabel);
            detailPanel.Controls.Add(subjectLabel);
            detailPanel.Dock = DockStyle.Fill;
            detailPanel.Location = new Point(0, 0);
            detailPanel.Name = "detailPanel";
            detailPanel.Size = new Size(454, 208);
            detailPanel.TabIndex = 3;
            //
            // iconLabel
            //
            iconLabel.Location = new Point(12, 8);
            iconLabel.Name = "iconLabel";
            iconLabel.Size = new Size(16, 21);
            iconLabel.TabIndex = 7;
            iconLabel.Text = "label1";
            //
            // listView
            //
            listView.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            listView.Columns.AddRange(new ColumnHeader[] { subjectHeader, dueHeader });
            customItemSorter.Column = 0;
            customItemSorter.Order = SortOrder.Ascending;
            listView.CustomListItemComparer = customItemSorter;
            listView.FullRowSelect = true;
            listView.HeaderStyle = ColumnHeaderStyle.Nonclickable;
            listView.HideSelection = false;
            listView.Location = new Point(15, 79);
            listView.MenuCommandsDisplayed = false;
            listView.MultiSelect = false;
            listView.Name = "listView";
            listView.PaintSortedColumnBackground = false;
            listView.Preferences = null;
            listView.Size = new Size(427, 123);
            listView.Sorting = SortOrder.Descending;
            listView.SortingEnabled = true;
            listView.SortOrder = SortOrder.Ascending;
            listView.TabIndex = 6;
            listView.UseColumnMenuCommands = false;
            listView.UseCompatibleStateImageBehavior = false;
            listView.View = View.Details;
            listView.SelectedIndexChanged += new EventHandler(OnSelectedReminderChanged);
            listView.DoubleClick += new EventHandler(OnReminderDoubleClick);
            //
            // subjectHeader
            //
            subjectHeader.Text = "Subject";
            subjectHeader.Width = 243;
            //
            // dueHeader
            //
            dueHeader.Text = "Due in";
            dueHeader.Width = 180;
            //
            // startTimeLabel
            //
            startTimeLabel.Location = new Point(29, 29);
            startTimeLabel.Name = "startTimeLabel";
            startTimeLabel.Size = new Size(413, 23);
            startTimeLabel.TabIndex = 5;
            startTimeLabel.Text = "Start Time";
            startTimeLabel.TextAlign = ContentAlignment.MiddleLeft;
            //
            // subjectLabel
            //
            subjectLabel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            subjectLabel.ImageAlign = ContentAlignment.MiddleLeft;
            subjectLabel.Location = new Point(32, 8);
            subjectLabel.Name = "subjectLabel";
            subjectLabel.Size = new Size(410, 21);
            subjectLabel.TabIndex = 4;
            subjectLabel.Text = "Reminder Subject";
            subjectLabel.TextAlign = ContentAlignment.MiddleLeft;
            //
            // ReminderNotificationForm
            //
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(454, 292);
            Controls.Add(detailPanel);
            Controls.Add(optionsPanel);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            Icon = CMS.Ui.Forms.Properties.Resources.App;
            MaximizeBox = false;
            Name = "ReminderNotificationForm";
            StartPosition = FormStartPosition.CenterParent;
            Text = "Loading Reminders...";
            optionsPanel.ResumeLayout(false);
            detailPanel.ResumeLayout(false);
            ResumeLayout(false);
        }

        #endregion

        #region Internal classes

        /// <summary>
        /// List row bound to one reminder state: column 0 holds the subject, column 1 the due text,
        /// and the image index is taken from the activity's icon.
        /// </summary>
        private class ReminderListViewItem : ListViewItem
        {
            private ReminderNotificationManager.ReminderState state = null;

            public ReminderNotificationManager.ReminderState State
            {
                get { return state; }
                // Each assignment recomputes subject, due text and icon from the follow-up's
                // activity source; SubItems[1] must already exist.
                set
                {
                    state = value;

                    Text = ActivityManager.Instance.GetSource(value.FollowUp).GetSubject(value.FollowUp);

                    SubItems[1].Text = state.DueDateText;
                    ImageIndex = ActivityManager.Instance.GetSource(value.FollowUp).MakeActivity(value.FollowUp, null).Icon;
                }
            }

            /// <summary>
            /// The empty subitem is added before State is set, because the setter writes
            /// SubItems[1] and would fail on a row with only its main text.
            /// </summary>
            public ReminderListViewItem(ReminderNotificationManager.ReminderState state)
            {
                SubItems.Add(string.Empty);
                State = state;
            }
        }

        /// <summary>
        /// Orders rows by their state's PromptDate, reversing the sign for Descending. None, or any
        /// pair that is not two reminder rows, compares equal. Column is stored but never read by
        /// Compare.
        /// </summary>
        private class ReminderListItemComparer : IListViewItemSorter, IComparer
        {
            private int column = 0;
            private SortOrder order = SortOrder.Ascending;

            public int Column
            {
                get { return column; }
                set { column = value; }
            }

            public SortOrder Order
            {
                get { return order; }
                set { order = value; }
            }

            #region IComparer Members

            public int Compare(object x, object y)
            {
                if (order == SortOrder.None)
                {
                    return 0;
                }

                ReminderListViewItem item1 = x as ReminderListViewItem;
                ReminderListViewItem item2 = y as ReminderListViewItem;
                if (item1 != null && item2 != null)
                {
                    // For example, prompt dates of 09:00 and 10:00 give a negative result, which
                    // becomes positive under Descending so the later row sorts first.
                    int result = item1.State.PromptDate.CompareTo(item2.State.PromptDate);

                    if (order == SortOrder.Descending)
                    {
                        result *= -1;
                    }

                    return result;
                }

                return 0;
            }

            #endregion IComparer Members
        }
        #endregion
    }
}

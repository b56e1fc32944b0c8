/*
 * Shows the reminders of one data-driven record in a task list view and keeps that list current.
 * Initialise takes the record from the config table, plus an optional view name that narrows the
 * list to one ReminderStatus. OnLoad then fetches the record's reminders, adds those that pass the
 * filter, and registers a TaskEventSink for reminder notifications. The sink moves create, delete
 * and update events onto the UI thread and applies them to the list. Pressing F5 reloads the whole
 * list, and checking a task passes it to TaskRequestManager. Dispose unregisters the sink using
 * the cookie returned at registration.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using CMS.Business.Notification;
using CMS.Business.Reminder;
using CMS.Business.User;
using CMS.Ui.Diary.Beta.Features;
using CMS.Ui.Notification;
using CMS.Ui.Util;

namespace CMS.Ui.DataDriven.Render
{
    public class TaskListViewTypeRenderer : ADefaultRenderer
    {
        /// <summary>
        /// Config key whose value names the ReminderStatus to show, in place of all tasks.
        /// </summary>
        private static readonly string VIEW = "view";

        private Panel topPanel;
        private Panel valuePanel;

        private Panel fillPanel;
        private TaskListViewControl listView;


        /// <summary>
        /// Notification registration handle. The value -1 means OnLoad has not registered, so
        /// Dispose has nothing to unregister.
        /// </summary>
        private int taskCookie = -1;

        /// <summary>
        /// Record whose reminders are shown, set by Initialise. OnLoad, the F5 reload and the event
        /// sink all read its ID, so Initialise must succeed before the control loads.
        /// </summary>
        private Business.DataDriven.IDataDrivenInfo ddInfo = null;

        private bool showAll = true;	// Show all tasks. Can also set Task.Status
        /// <summary>
        /// Used as the filter only when showAll is false. It stays Unhandled until a view value
        /// parses.
        /// </summary>
        private Business.Reminder.ReminderStatus status = Business.Reminder.ReminderStatus.Unhandled;

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public TaskListViewTypeRenderer()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();

            // Must run after InitializeComponent, because it subscribes to events of listView,
            // which that method creates.
            CustomInitializeComponent();
        }

        private void CustomInitializeComponent()
        {
            // Hook in my required event handlers
            listView.TaskChecked += new TaskCancelEventHandler(OnTaskChecked);
            listView.TaskKeyDown += new System.Windows.Forms.KeyEventHandler(OnTaskKeyDown);
        }

        /*****************************************************
         ** This region contains all the IRenderer interface elements
         *****************************************************/

        #region IRenderer Members

        /// <summary>
        /// Indicates that the value has changed
        /// </summary>
        public override event EventHandler ValueChanged;



        /// <summary>
        /// Returns false when the base rejects the table, when no info object is present, or when
        /// the object is not an IDataDrivenInfo with an ID of at least 1. The view key is optional.
        /// </summary>
        public override bool Initialise(Hashtable configAttributes)
        {
            if (!base.Initialise(configAttributes))
            {
                return false;
            }

            if (!configAttributes.ContainsKey(ADefaultRenderer.INFO_OBJECT))
            {
                return false;
            }

            ddInfo = configAttributes[ADefaultRenderer.INFO_OBJECT] as Business.DataDriven.IDataDrivenInfo;

            if (ddInfo == null || ddInfo.ID < 1)
            {
                return false;
            }

            // Read in the View to use
            if (configAttributes.ContainsKey(VIEW))
            {
                try
                {
                    // Parsing ignores case, so "unhandled" matches Unhandled. If the value names
                    // no status, Enum.Parse throws and the empty catch drops the exception.
                    // showAll then stays true, so every task is listed.
                    status = (Business.Reminder.ReminderStatus)System.Enum.Parse(typeof(Business.Reminder.ReminderStatus), configAttributes[VIEW].ToString(), true);
                    // Checkboxes appear only in the Unhandled view. Any other parsed view hides
                    // them.
                    listView.CheckBoxes = status == Business.Reminder.ReminderStatus.Unhandled;

                    showAll = false;
                }
                catch (System.Exception)
                {
                }
            }

            // Replaces the list view's user set with just the logged-on user.
            listView.CurrentUsers = new List<IUserInfo> { Authentication.Instance.LoggedOnUser };

            return true;
        }

        /// <summary>
        /// Always reports the renderer as editable, and assignments are ignored.
        /// </summary>
        public override bool DisplayOnly
        {
            get
            {
                return false;

            }
            set
            {

            }
        }

        public override void SetValue(object value, bool notifyChanges)
        {
        }

        /// <summary>
        /// Reading gives an empty string, and writes are dropped.
        /// </summary>
        public override object Value
        {
            set
            {

            }
            get
            {
                return string.Empty;
            }
        }

        public override object CopyValue
        {
            set
            {

            }
        }

        public override string Label
        {
            set
            {
                // Keeps the base label and the visible label text in step. The getter reads back
                // the visible label.
                base.Label = this.ddLabel.Text = value;

            }
            get
            {
                return ddLabel.Text;
            }
        }

        // Override
        protected override Control getValueControl()
        {
            return valuePanel;
        }

        /// <summary>
        /// Places the value panel under the top panel, lined up with the label's X. Its width ends
        /// MARGIN_WIDTH_SIZE short of the given width. For example, with a label X of 3, the width
        /// becomes width minus (3 plus the margin).
        /// </summary>
        public override void SetLocations(int width)
        {
            base.SetLocations(width);

            Control ctrl = getValueControl();
            ctrl.Location = new Point(ddLabel.Location.X, topPanel.Height);
            ctrl.Size = new Size(width - (ctrl.Location.X + ADefaultRenderer.MARGIN_WIDTH_SIZE), ctrl.Height - topPanel.Height);
        }

        protected override void OnLoad(System.EventArgs e)
        {
            // Uses the same model ID lookup as the F5 reload, so both load the same reminder set
            // for the record.
            string modelId = CMS.Util.ModelIdHelper.Instance.GetModelId(ddInfo);

            // GetAllAndRelease collects the reminder iterator into an ArrayList, and the foreach
            // casts each item to ReminderInfo.
            ArrayList allReminders = Business.Util.IteratorUtil.GetAllAndRelease(BusinessAdapter.Instance.Reminder.GetAllReminders(ddInfo.ID, modelId));

            foreach (ReminderInfo reminder in allReminders)
            {
                // When a view was parsed, only reminders whose Status equals it are added;
                // otherwise every reminder is added.
                if (showAll || reminder.Status == status)
                {
                    listView.Add(reminder);
                }
            }

            // The sink captures the current SynchronizationContext, which belongs to the thread
            // running OnLoad. Registration comes after the initial fill.
            TaskEventSink TaskEventSink = new TaskEventSink(this, System.Threading.SynchronizationContext.Current);
            // Subscribes to every notification type of the reminder class. The returned cookie is
            // kept for Dispose.
            taskCookie = BusinessAdapter.Instance.Notification.Register(TaskEventSink, NotificationClass.REMINDER.ToString(), NotificationType.ALL);
        }

        private void OnTaskKeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // F5 clears the list and rebuilds it with the same fetch and filter as OnLoad. Other
            // keys are ignored here.
            if (e.KeyCode == System.Windows.Forms.Keys.F5)
            {
                listView.Clear();

                string modelId = CMS.Util.ModelIdHelper.Instance.GetModelId(ddInfo);
                ArrayList allReminders = Business.Util.IteratorUtil.GetAllAndRelease(BusinessAdapter.Instance.Reminder.GetAllReminders(ddInfo.ID, modelId));

                foreach (ReminderInfo reminder in allReminders)
                {
                    if (showAll || reminder.Status == status)
                    {
                        listView.Add(reminder);
                    }
                }
            }
        }

        /// <summary>
        /// Runs when the user checks a task. When HandleTask returns false, cancel is set to true
        /// and passed back to the list view by reference.
        /// </summary>
        private void OnTaskChecked(ref ReminderInfo taskInfo, ref bool cancel)
        {
            try
            {
                Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

                // The Request manager is a singleton that contains the logic for handling a task update from a list view
                cancel = !TaskRequestManager.Instance.HandleTask(ref taskInfo);
            }
            finally
            {
                // Placed in finally so the wait cursor is reset even if HandleTask throws.
                Cursor.Current = System.Windows.Forms.Cursors.Default;
            }
        }



        #endregion

        /// <summary>
        /// Receives reminder notifications and applies them to the owning renderer's list on the
        /// thread that owns the renderer.
        /// </summary>
        internal class TaskEventSink : Ui.Notification.UiEventSink
        {
            private delegate void ThreadSafeMethod(object obj);
            private TaskListViewTypeRenderer renderer = null;

            public TaskEventSink(TaskListViewTypeRenderer renderer, SynchronizationContext context)
                : base(context)
            {
                this.renderer = renderer;
            }

            public override void OnUiEvent(ObjectEventArgs e)
            {
                // Checks the event class again and returns on anything other than a reminder.
                if (!NotificationHelper.IsEqual(e.EventClass, NotificationClass.REMINDER))
                {
                    // ignore other notifications
                    return;
                }

                ReminderInfo reminder = e.EventObject as ReminderInfo;

                // Drops events whose object is not a ReminderInfo, has no Info, or belongs to a
                // record other than the one this renderer shows.
                if (reminder == null || reminder.Info == null ||
                    reminder.Info.ID != renderer.ddInfo.ID)
                {
                    return;
                }

                if (e.EventType == NotificationType.CREATE)
                {
                    // Control.Invoke runs the handler synchronously on the thread that owns the
                    // renderer's handle, passing the event object as its single argument. Event
                    // types other than create, delete and update are ignored.
                    renderer.Invoke(new ThreadSafeMethod(ThreadSafeAddTask), new object[] { e.EventObject });
                }
                else if (e.EventType == NotificationType.DELETE)
                {
                    renderer.Invoke(new ThreadSafeMethod(ThreadSafeDeleteTask), new object[] { e.EventObject });
                }
                else if (e.EventType == NotificationType.UPDATE)
                {
                    renderer.Invoke(new ThreadSafeMethod(ThreadSafeUpdateTask), new object[] { e.EventObject });
                }
            }

            protected void ThreadSafeAddTask(object obj)
            {
                ReminderInfo reminder = obj as ReminderInfo;

                if (obj == null)
                {
                    return;
                }

                renderer.listView.Add(reminder);
            }

            protected void ThreadSafeDeleteTask(object obj)
            {
                ReminderInfo reminder = obj as ReminderInfo;

                if (obj == null)
                {
                    return;
                }

                renderer.listView.Remove(reminder);
            }

            protected void ThreadSafeUpdateTask(object obj)
            {
                ReminderInfo reminder = obj as ReminderInfo;

                if (obj == null)
                {
                    return;
                }

                renderer.listView.Update(reminder);
            }
        };

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }

            // Unregisters only if OnLoad registered. This runs whether disposing is true or false.
            if (taskCookie != -1)
            {
                BusinessAdapter.Instance.Notification.Unregister(taskCookie);
            }

            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.topPanel = new System.Windows.Forms.Panel();
            this.ddLabel = new System.Windows.Forms.Label();
            this.valuePanel = new System.Windows.Forms.Panel();
            this.fillPanel = new System.Windows.Forms.Panel();
            this.listView = new CMS.Ui.Diary.Beta.Features.TaskListViewControl();
            this.topPanel.SuspendLayout();
            this.valuePanel.SuspendLayout();
            this.fillPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // topPanel
            // 
            this.topPanel.Controls.Add(this.ddLabel);
            this.topPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.topPanel.Location = new System.Drawing.Point(0, 0);
            this.topPanel.Name = "topPanel";
            this.topPanel.Size = new System.Drawing.Size(516, 25);
            this.topPanel.TabIndex = 0;
            // 
            // ddLabel
            // 
            this.ddLabel.Location = new System.Drawing.Point(3, 2);
            this.ddLabel.Name = "ddLabel";
            this.ddLabel.Size = new System.Drawing.Size(100, 20);
            this.ddLabel.TabIndex = 0;
            this.ddLabel.Text = "This is the Label";
            this.ddLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // valuePanel
            // 
            this.valuePanel.Controls.Add(this.fillPanel);
            this.valuePanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.valuePanel.Location = new System.Drawing.Point(0, 25);
            this.valuePanel.Name = "valuePanel";
            this.valuePanel.Size = new System.Drawing.Size(516, 303);
            this.valuePanel.TabIndex = 1;
            // 
            // fillPanel
            // 
            this.fillPanel.Controls.Add(this.listView);
            this.fillPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.fillPanel.Location = new System.Drawing.Point(0, 0);
            this.fillPanel.Name = "fillPanel";
            this.fillPanel.Size = new System.Drawing.Size(457, 303);
            this.fillPanel.TabIndex = 4;
            // 
            // listView
            // 
            this.listView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listView.Location = new System.Drawing.Point(0, 0);
            this.listView.Name = "listView";
            this.listView.Size = new System.Drawing.Size(457, 303);
            this.listView.TabIndex = 3;
            this.listView.AllowNew = false;
            this.listView.CurrentEndDate = new System.DateTime(2008, 9, 25, 13, 9, 17, 110);
            this.listView.CurrentStartDate = new System.DateTime(2008, 9, 25, 13, 9, 17, 110);
            this.listView.CurrentStatus = CMS.Ui.Diary.Beta.Features.TaskStatus.AllTasks;
            this.listView.CurrentUsers = new System.Collections.Generic.List<Business.User.IUserInfo>();
            this.listView.CurrentView = CMS.Ui.Diary.Beta.Features.TaskViews.ByDay;
            this.listView.CurrentViewInfo = null;
            this.listView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listView.Location = new System.Drawing.Point(3, 16);
            this.listView.SelectedTask = null;
            this.listView.Size = new System.Drawing.Size(557, 102);
            this.listView.TabIndex = 1;
            // 
            // TaskListViewTypeRenderer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.valuePanel);
            this.Controls.Add(this.topPanel);
            this.Name = "TaskListViewTypeRenderer";
            this.Size = new System.Drawing.Size(516, 328);
            this.topPanel.ResumeLayout(false);
            this.valuePanel.ResumeLayout(false);
            this.fillPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}

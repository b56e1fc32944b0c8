/*
 * Shows the logged-on user's unhandled reminders as a vertical stack of link-and-checkbox rows on
 * a summary page, with overdue ones coloured red and a tooltip for each. LoadComponent fills the
 * list once, UpdateComponent resizes it when the maximum-count preference changes, and the public
 * AddTask, UpdateTask and RemoveTask keep it in step afterwards. Those three public methods may be
 * called off the UI thread, so each marshals to a private ThreadSafe method. The ThreadSafe
 * methods share three pieces of state: the _tasks row list, the _nextY stacking offset and the
 * _maxTasksToDisplay cap. LoadComponent must run before notifications arrive, because it is what
 * attaches this control to TaskSummaryPageController, which forwards reminder create, update and
 * delete events here.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using CMS.Business.DataDriven;
using CMS.Business.Doc;
using CMS.Business.Util;
using CMS.Config;
using CMS.Ui.Diary.Beta;
using CMS.Ui.Diary.Beta.Features;
using CMS.Ui.Notification;
using CMS.Ui.Preference;
using CMS.Ui.Reminder.Wizards;
using CMS.Ui.Util;
using CMS.Util;
using CMS.Business.Domain;
using CMS.Ui;
using CMS.Diary.Ui;
using CMS.Business.Reminder;

namespace CMS.Ui.SummaryPage
{
    /// <summary>
    /// Summary description for TaskSummaryPageControl.
    /// </summary>
    public class TaskSummaryPageControl : UserControl, ISummaryPageComponent, IPreference
    {
        #region Events
        /// <summary>
        /// The field: target puts NonSerialized on the compiler-made delegate field, so subscribers
        /// are not carried along if the control is serialized.
        /// </summary>
        [field: NonSerialized]
        public event ComponentLoaded Loaded;
        [field: NonSerialized]
        public event ComponentLoading ComponentLoading;
        #endregion

        #region Constructor
        public TaskSummaryPageControl()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
            this.AutoScroll = true;
            _taskToolTip = new ToolTip();
        }
        #endregion

        #region Private Constants
        #endregion

        #region Private Data
        private bool _isLoaded = false;
        private System.ComponentModel.IContainer components = null;
        #endregion

        #region Constants
        /// <summary>
        /// Internal constant for other code in the assembly; this class itself only reads
        /// DefaultTasks.
        /// </summary>
        internal static int MaximumTasks
        {
            get
            {
                return 30;
            }
        }

        /// <summary>
        /// Fallback row cap that LoadComponent uses when no max-tasks preference is stored.
        /// </summary>
        internal static int DefaultTasks
        {
            get
            {
                return 15;
            }
        }
        #endregion

        #region Public

        /// <summary>
        /// Opens the single shared diary form as a maximized child of the desktop MDI parent.
        /// DefaultInfo is cleared so the diary opens unfiltered. The "cms.diary.new" config flag
        /// chooses between the TASKNEW and TASK views, and the wait cursor covers the whole
        /// operation.
        /// </summary>
        public void OnNameHeaderClick(Object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            DiaryForm diary = CMS.Ui.Diary.Beta.DiaryForm.Instance;
            diary.MdiParent = Desktop.DesktopMdiParent.Instance.MdiParent;
            diary.WindowState = FormWindowState.Maximized;
            diary.DefaultInfo = null;
            diary.Show();
            diary.BringToFront();

            if (CMSConfigurationSettings.GetConfigBoolean("cms.diary.new", false))
            {
                diary.SetActiveForm(CMS.Ui.Diary.Beta.DiaryForm.DiaryButtonTypes.TASKNEW);                
            }
            else
            {
                diary.SetActiveForm(CMS.Ui.Diary.Beta.DiaryForm.DiaryButtonTypes.TASK);
            }
            Cursor.Current = Cursors.Default;    
        }

        public string ComponentName
        {
            get
            {
                return "Tasks";
            }
        }

        SummaryPageComponentPriority _displayType = SummaryPageComponentPriority.LOW;
        public SummaryPageComponentPriority Priority
        {
            get { return _displayType; }
            set { _displayType = value; }
        }

        /// <summary>
        /// Runs with a thread-state argument, so it may execute off the UI thread, which is why
        /// rows are added through AddTask. It raises ComponentLoading, registers this control with
        /// the controller so notifications reach it, and resets the layout state. It then reads the
        /// row cap, fetches the user's unhandled reminders, sorts them and adds each one. AddTask
        /// applies the cap, the user filter and duplicate skipping. If anything throws, the error
        /// is logged, IsInitialized stays false and Loaded is not raised.
        /// </summary>
        public void LoadComponent(object threadState)
        {
            ComponentLoading(this);

            // Must happen before reminders are added so that controller notifications arriving
            // during or after the load land on this instance.
            TaskSummaryPageController.Instance.TaskSummaryPageControl = this;
            IsInitialized = false;

            try
            {                
                Stopwatch watch = new Stopwatch();
                watch.Start();
                _nextY = 0;
                _tasks = new List<LinkCheckBox>();

                Dictionary<string, object> preferences = PreferenceController.Instance.ReadPreferences(OESummaryPageTasksOptions.P_MAX_TASKS);
                _maxTasksToDisplay = PreferenceController.GetIntegerValue(preferences, OESummaryPageTasksOptions.P_MAX_TASKS,
                                                                          DefaultTasks);
                
                ArrayList allTasks = IteratorUtil.GetAllAndRelease(BusinessAdapter.Instance.Reminder.GetAllReminders(
                                                                        Authentication.Instance.LoggedOnUser,
                                                                        ReminderStatus.Unhandled));
                // Sorting before adding matters because rows are stacked in insertion order. Once
                // the cap is reached, the remaining reminders in sorted order are the ones
                // dropped.
                allTasks.Sort(new ReminderComparer());
                for(int i = 0; i < allTasks.Count; i++)
                {
                    ReminderInfo reminder = allTasks[i] as ReminderInfo;
                    AddTask(reminder);
                }
                watch.Stop();
                
                if (CMSLogger.Logger.IsDebugEnabled)
                {
                    CMSLogger.Logger.Debug(String.Format("Loaded TaskSummaryPageControl in {0}", watch.Elapsed));
                }

                IsInitialized = true;
                Loaded(this);
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
            }
        }

        public bool CloseComponent()
        {
            return true;
        }

        public void UpdateComponent(object threadData)
        {
            // The visibility flag is stored under the dialog's display key plus this type's full
            // name, and it defaults to true, so a component with no stored setting is treated as
            // visible.
            Dictionary<string, object> dictionaryOptions = PreferenceController.Instance.ReadPreferences(OESummaryPageOptionsDialog.DISPLAY_PREFERENCE_KEY);
            bool display = PreferenceController.GetBooleanValue(dictionaryOptions, OESummaryPageOptionsDialog.DISPLAY_PREFERENCE_KEY + this.GetType().FullName, true);

            if (!display)
            {
                //Remove the component from the control.  Technically it should already be removed b/c the control is hidden.
            }
            else
            {
                // Falls back to the current cap rather than DefaultTasks, so a missing preference
                // leaves the list as it is.
                Dictionary<string, object> preferences = PreferenceController.Instance.ReadPreferences(OESummaryPageTasksOptions.P_MAX_TASKS);
                _maxTasksToDisplay = PreferenceController.GetIntegerValue(preferences, OESummaryPageTasksOptions.P_MAX_TASKS,
                                                                          _maxTasksToDisplay);
                // Fewer rows than the cap means only missing reminders are appended. Example: cap
                // raised from 15 to 30 with 15 shown adds up to 15 more.
                if (_tasks.Count < _maxTasksToDisplay)
                {
                    DisplayMoreTasks();
                }
                else  if(_tasks.Count > _maxTasksToDisplay)
                {
                    ClearAllTasks();
                    DisplayMoreTasks();
                }
            }
        }

        public bool IsInitialized
        {
            get
            {
                return _isLoaded;
            }
            set
            {
                _isLoaded = value;
            }
        }

        public Control ComponentContainer
        {
            get
            {
                return this;
            }
        }

        /// <summary>
        /// Marshals to the UI thread with a blocking Invoke when called from another thread.
        /// Exceptions are logged rather than rethrown to the notifier.
        /// </summary>
        public void AddTask(ReminderInfo taskInfo)
        {
            try
            {
                if (this.InvokeRequired)
                {                    
                    this.Invoke(new ThreadSafeTaskMethod(ThreadSafeAddTask), new object[] {taskInfo});                      
                }
                else
                {
                    ThreadSafeAddTask(taskInfo);
                }                
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
            }
        }

        /// <summary>
        /// Same marshalling pattern as AddTask. Calls made from inside ThreadSafeUpdateTask are
        /// already on the UI thread and go straight through.
        /// </summary>
        public void UpdateTask(ReminderInfo taskInfo)
        {
            try
            {
                if (this.InvokeRequired)
                {                    
                    this.Invoke(new ThreadSafeTaskMethod(ThreadSafeUpdateTask), new object[] {taskInfo});                       
                }
                else
                {
                    ThreadSafeUpdateTask(taskInfo);
                }
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
            }
        }

        /// <summary>
        /// Same marshalling pattern as AddTask, passing only the reminder id.
        /// </summary>
        public void RemoveTask(int taskID)
        {
            try
            {
                if (this.InvokeRequired)
                {                    
                    this.Invoke(new ThreadSafeRemoveTaskMethod(ThreadSafeRemoveTask), new object[] {taskID});                    
                }
                else
                {
                    ThreadSafeRemoveTask(taskID);
                }

            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
            }
        }
        #endregion

        #region Private
        private delegate void ThreadSafeTaskMethod(ReminderInfo taskInfo);
        /// <summary>
        /// Y offset at which the next new row is placed, which is the sum of the heights of the
        /// rows stacked so far.
        /// </summary>
        private int _nextY = 0;
        private int _maxTasksToDisplay = 0;
        /// <summary>
        /// Rows currently shown; each row's Tag holds its ReminderInfo, which the lookups here and
        /// in the controller rely on.
        /// </summary>
        private List<LinkCheckBox> _tasks = new List<LinkCheckBox>();
        private System.Windows.Forms.ToolTip _taskToolTip = null;

        private delegate void ThreadSafeRemoveTaskMethod(int taskId);

        /// <summary>
        /// Silently ignores a reminder in any of these cases: it is null, the cap is already
        /// reached, it is handled, it belongs to another user, or its id is already shown.
        /// Otherwise it builds a row at _nextY, advances _nextY by the row height and appends the
        /// row.
        /// </summary>
        private void ThreadSafeAddTask(ReminderInfo taskInfo)
        {
            try
            {
                if (taskInfo == null || _tasks.Count == _maxTasksToDisplay || taskInfo.Status == ReminderStatus.Handled)
                {
                    return;
                }
                if (taskInfo.ToUser.ID != Authentication.Instance.LoggedOnUser.ID)
                {
                    return;
                }
                foreach (LinkCheckBox lcb in _tasks)
                {
                    ReminderInfo rInfo = lcb.Tag as ReminderInfo;
                    if (taskInfo.ID == rInfo.ID)
                    {
                        return;
                    }
                }
                LinkCheckBox taskControl = CreateTaskControl(taskInfo);
                // Advancing before the row is attached keeps _nextY pointing below the newest row,
                // where the next one will go.
                _nextY += taskControl.Height;
                
                CMS.Ui.WinFormsUitl.AddControlToParent(this, taskControl);
                
                _tasks.Add(taskControl);
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
            }
        }

        /// <summary>
        /// A handled reminder that is on screen is removed. An unhandled reminder that is not on
        /// screen is added, still subject to the cap. In every other case, matching rows get a
        /// fresh Tag, text, overdue colour and tooltip. A handled reminder that is not shown
        /// matches no row and changes nothing.
        /// </summary>
        private void ThreadSafeUpdateTask(ReminderInfo taskInfo)
        {
            try
            {
                if(ContainsTask(taskInfo.ID) && taskInfo.Status == ReminderStatus.Handled)
                {
                    RemoveTask(taskInfo.ID);
                    return;
                }
                if(taskInfo.Status == ReminderStatus.Unhandled && !ContainsTask(taskInfo.ID))
                {
                    //This will get to be an extremely rare event.
                    AddTask(taskInfo);
                    return;
                }

                // Walks the list backwards by index, and every row with the id is refreshed, not
                // just the first.
                for(int i = _tasks.Count; i > 0; i--)
                {
                    LinkCheckBox control = _tasks[i-1];
                    if (((control.Tag as ReminderInfo) != null) &&
                        (((control.Tag as ReminderInfo).ID == taskInfo.ID)))
                    {                        
                        control.Tag = taskInfo;
                        control.Text = taskInfo.Name;
                        // Compares the current local time with the due time converted to local
                        // time. A reminder due at 09:00 shows red from 09:00 onward and black
                        // before that.
                        if (DateTime.Now.Ticks > DateTimeUtil.ToLocalDt(taskInfo.When).Ticks)
                        {
                            control.LinkLabel.LinkColor = Color.Red;
                        }
                        else
                        {
                            control.LinkLabel.LinkColor = Color.Black;
                        }
                        _taskToolTip.SetToolTip(control.LinkLabel, GetToolTipText(taskInfo));                        
                    }
                }
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
            }
        }

        private void ThreadSafeRemoveTask(int taskID)
        {
            try
            {
                // Iterates from the end so that removing at index i-1 does not shift the rows
                // still to be checked.
                for (int i = _tasks.Count; i > 0; i--)
                {
                    if ((_tasks[i-1].Tag as ReminderInfo) != null &&
                        (_tasks[i-1].Tag as ReminderInfo).ID == taskID)
                    {
                        WinFormsUitl.RemoveControlFromParent(this, _tasks[i-1]);
                        _tasks.Remove(_tasks[i-1]);
                    }                                        
                }
                // Removal leaves a gap, so the remaining rows are re-sorted by due time and
                // restacked from the top.
                RedrawTasks();
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
            }            
        }

        /// <summary>
        /// Refetches all unhandled reminders and adds, in sorted order, those not already shown.
        /// The cap check inside ThreadSafeAddTask stops growth at _maxTasksToDisplay.
        /// </summary>
        private void DisplayMoreTasks()
        {
            ArrayList allTasks = IteratorUtil.GetAllAndRelease(BusinessAdapter.Instance.Reminder.GetAllReminders(
                                                        Authentication.Instance.LoggedOnUser,
                                                        ReminderStatus.Unhandled));
            allTasks.Sort(new ReminderComparer());
            for(int i = 0; i < allTasks.Count; i++)
            {
                ReminderInfo reminder = allTasks[i] as ReminderInfo;
                if (reminder == null)
                {
                    continue;
                }

                if (!ContainsTask(reminder.ID))
                {
                    AddTask(reminder);
                }
            }
        }

        /// <summary>
        /// Removes every row from both the list and the control's children.
        /// </summary>
        private void ClearAllTasks()
        {
            for (int i = _tasks.Count; i > 0; i--)
            {
                LinkCheckBox control = _tasks[i - 1];
                _tasks.Remove(control);
                _nextY -= control.Height;
                WinFormsUitl.RemoveControlFromParent(this, control);                                
            }
            // Resetting to zero makes the next added row start at the top regardless of the
            // per-row subtraction above.
            _nextY = 0;
        }

        private bool ContainsTask(int taskID)
        {
            foreach (LinkCheckBox taskControl in _tasks)
            {
                if ((taskControl.Tag as ReminderInfo).ID == taskID)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// The link and the checkbox both forward their clicks to the shared controller. The
        /// controller finds the reminder through the row's Tag, so Tag must stay set to the
        /// ReminderInfo.
        /// </summary>
        private LinkCheckBox CreateTaskControl(ReminderInfo taskInfo)
        {
            LinkCheckBox taskControl = new LinkCheckBox();
            taskControl.LinkLabel.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            if (DateTime.Now.Ticks > DateTimeUtil.ToLocalDt(taskInfo.When).Ticks)
            {
                taskControl.LinkLabel.LinkColor = Color.Red;                
            }
            else
            {
                taskControl.LinkLabel.LinkColor = Color.Black;                
            }            
            taskControl.Text = taskInfo.Name;
            taskControl.AutoSize = true;
            taskControl.Location = new Point(Bounds.X, _nextY);
            taskControl.LinkLabel.LinkClicked += new LinkLabelLinkClickedEventHandler(TaskSummaryPageController.Instance.TaskItemClicked);
            taskControl.CheckBox.Click += new EventHandler(TaskSummaryPageController.Instance.TaskCheckBoxClicked);
            taskControl.Tag = taskInfo;
            _taskToolTip.SetToolTip(taskControl.LinkLabel, GetToolTipText(taskInfo));
            return taskControl;
        }

        /// <summary>
        /// Builds text such as "Due: &lt;local due time&gt; Attachment:
        /// ClientName\CaseName\DocName". A document attached directly to a client yields
        /// ClientName\DocName, and a document whose owner is neither client nor case gets no path.
        /// A case attachment yields ClientName\CaseName when its client is found. Any other
        /// attachment shows just its name. Any exception during the lookups yields an empty tooltip
        /// instead of failing row creation.
        /// </summary>
        private string GetToolTipText(ReminderInfo taskInfo)
        {
            try
            {
                StringBuilder sb = new StringBuilder();
                sb.Append("Due: ");
                sb.Append(DateTimeUtil.ToLocalDt(taskInfo.When).ToString(DateTimeUtil.GetCustomFormat(CMSDateTimePattern.ShortDateTimePattern)));

                if (taskInfo.Info != null)
                {
                    /*The tooltip should display the breadcrumb trail that would lead a user to the 
                     * item.  This functionality already exists on the ReminderStatusForm but we can't
                     * just copy it here because the ReminderStatusForm builds its tooltips using HTML.*/
                    sb.Append(" Attachment: ");
                    if(taskInfo.Info is IDocumentInfoDescriptor)
                    {
                        IDocumentInfo document = BusinessAdapter.Instance.Document.GetDocument(taskInfo.Info.ID);
                        // The document's InfoID is tried first as a client id and then as a case
                        // id, to decide which path to build.
                        IClientInfoDescriptor client = BusinessAdapter.Instance.Client.GetClientDescriptor(document.InfoID);
                        if(client != null)
                        {
                            sb.Append(client.Name + "\\");
                            sb.Append(document.Name);
                        }
                        else
                        {                            
                            ICaseInfoDescriptor caseInfo = BusinessAdapter.Instance.Case.GetCaseDescriptorById(document.InfoID);
                            if(caseInfo !=  null)
                            {
                                IClientInfoDescriptor caseClient = BusinessAdapter.Instance.Client.GetClientDescriptor(caseInfo.ClientId);
                                sb.Append(caseClient.Name + "\\");
                                sb.Append(caseInfo.Name + "\\");
                                sb.Append(document.Name);
                            }
                        }
                    }
                    else if(taskInfo.Info is ICaseInfoDescriptor)
                    {
                        IClientInfoDescriptor caseClient = BusinessAdapter.Instance.Client.GetClientDescriptor((taskInfo.Info as ICaseInfoDescriptor).ClientId);
                        if(caseClient != null)
                        {
                            sb.Append(caseClient.Name + "\\");
                            sb.Append(taskInfo.Info.Name);
                        }
                    }
                    else
                    {
                        sb.Append(taskInfo.Info.Name);
                    }
                }                
                return sb.ToString();
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Sorts rows by due time and restacks them from y = 0. Afterwards _nextY equals the total
        /// height, so later additions go underneath.
        /// </summary>
        private void RedrawTasks()
        {
            _tasks.Sort(new TaskControlComparer());
            _nextY = 0;
            foreach (LinkCheckBox task in _tasks)
            {
                task.Location = new Point(Bounds.X, _nextY);
                _nextY += task.Height;
            }
        }

        /// <summary>
        /// Orders rows by their reminder's due time in raw ticks, earliest first, with equal times
        /// comparing as 0.
        /// </summary>
        private class TaskControlComparer : IComparer<LinkCheckBox>
        {

            #region IComparer<LinkCheckBox> Members

            public int Compare(LinkCheckBox x, LinkCheckBox y)
            {
                if (x == null ||
                    y == null)
                {
                    return -1;
                }
                ReminderInfo xInfo = x.Tag as ReminderInfo;
                ReminderInfo yInfo = y.Tag as ReminderInfo;
                if (xInfo == null || yInfo == null)
                {
                    return 1;
                }
                if (xInfo.When.Ticks < yInfo.When.Ticks)
                {
                    return -1;
                }
                else if (xInfo.When.Ticks > yInfo.When.Ticks)
                {
                    return 1;
                }
                return 0;
            }

            #endregion
        }
        #endregion

        #region IPreference Members

        public bool SavePreferences(string instance)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public bool LoadPreferences(string instance)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public Dictionary<string, object> Preferences
        {
            get
            {
                throw new Exception("The method or operation is not implemented.");                
            }
            set
            {
                throw new Exception("The method or operation is not implemented.");
            }
        }
        #endregion

        #region Dispose and View Designs
        /// <summary>
        /// Also shuts down the shared controller, which unregisters it from notifications and drops
        /// the singleton. The next access to the controller's Instance creates and registers a
        /// fresh one.
        /// </summary>
        protected override void Dispose(bool disposing )
        {
            if( disposing )
            {
                TaskSummaryPageController.Instance.Shutdown();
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
            // 
            // TaskSummaryPageControl
            // 
            this.SuspendLayout();
            this.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.Name = "TaskSummaryPageControl";
            this.Size = new System.Drawing.Size(401, 214);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        #endregion

    }
}

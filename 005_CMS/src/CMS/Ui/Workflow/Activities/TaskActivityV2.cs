/*
 * Creates a diary task (a reminder) for the users that the base activity resolves. The subject and
 * message are passed through text substitution against the workflow's source object.
 * ContinueAfterUserResolveSafe picks the due time in one of four ways: from a date attribute, from
 * a condition, from a fixed interval, or by sending each user a question whose answer arrives in
 * AfterIntervalDefined. IntervalDefined then either issues a wait request with a reminder for each
 * user and stays Executing, or creates one reminder through the reminder session and closes. The
 * fields dueTime and askUser carry state between these steps, and Execute resets them at the start
 * of every run.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.ComponentModel.Design;
using System.Workflow.Runtime;
using System.Workflow.Activities;

using CMS.Business.DataDriven;
using CMS.Business.DataDriven.Archive;
using CMS.Business.Reminder;
using CMS.Business.User;
using CMS.Business.Util;
using CMS.Business.Workflow;
using CMS.Business.Workflow.Activities;
using CMS.Business.Workflow.Requests;
using CMS.Config;
using CMS.Ui.Workflow.Activities;
using CMS.Ui.Workflow.Editors;

namespace CMS.Ui.Workflow.Activities
{
    /// <summary>
    /// TaskActivityValidatorV2 checks this activity at design time. It limits the Subject length
    /// and rejects Broadcast when it is combined with Wait set to false, Automatic, a user
    /// attribute or a user name.
    /// </summary>
    [ActivityValidator(typeof(TaskActivityValidatorV2))]
    [Designer(typeof(TaskActivityDesigner))]
    [ToolboxItem(typeof(ActivityToolboxItem))]
    public class TaskActivityV2 : AActivityV2
    {
        #region Activity Properties

        [RefreshProperties(RefreshProperties.Repaint)]
        [Editor(typeof(TextTypeEditor), typeof(UITypeEditor))]
        [Category("Task")]
        [Browsable(true)]
        [Description("This is the subject for the task that will be created.")]
        [DefaultValue("")]
        public string Subject
        {
            // Subject is stored in Title, so the text substituted at runtime is read from Title.
            // Because of this, the validator's messages show the Subject itself wherever they
            // print Title.
            get { return Title; }
            set { Title = value; }
        }

        [RefreshProperties(RefreshProperties.Repaint)]
        [Editor(typeof(MultiLineTextTypeEditor), typeof(UITypeEditor))]
        [Category("Task")]
        [Browsable(true)]
        [Description("This is the message for the task that will be created.")]
        [DefaultValue("")]
        public string Message
        {
            // Message is stored in Description, which becomes the task's description after
            // substitution.
            get { return Description; }
            set { Description = value; }
        }

        [RefreshProperties(RefreshProperties.Repaint)]
        [Editor(typeof(DiaryDueTimeTypeEditor), typeof(UITypeEditor))]
        [Category("Information")]
        [Browsable(true)]
        [Description("This is the interval from the current time with which the Due time of the Task will be set.")]
        [DefaultValue("")]
        public DiaryDueTime When
        {
            // When.Unit selects how the due time is found: "Ask" (case-insensitive), a
            // due-on-attribute unit, a due-on-condition unit, or otherwise When.CalculatedDueTime.
            get { return ((DiaryDueTime)base.GetValue(WhenProperty)); }
            set { base.SetValue(WhenProperty, value); }
        }

        [RefreshProperties(RefreshProperties.Repaint)]
        [Category("Task")]
        [Browsable(true)]
        [Description("This indicates whether or not the activity should wait until this task is handled.")]
        [DefaultValue("")]
        public bool Wait
        {
            // If Wait is true, IntervalDefined issues a wait request per user and returns
            // Executing; if false, it creates one reminder and closes at once.
            get { return ((bool)base.GetValue(WaitProperty)); }
            set { base.SetValue(WaitProperty, value); }
        }

        [RefreshProperties(RefreshProperties.Repaint)]
        [Editor(typeof(NumericTypeEditor), typeof(UITypeEditor))]
        [Category("Task")]
        [Browsable(true)]
        [Description("This is the priority of the task.")]
        [DefaultValue("")]
        public int Priority
        {
            // Priority is applied only to the single reminder created when Wait is false; the
            // reminders built on the wait path never set it.
            get { return ((int)base.GetValue(PriorityProperty)); }
            set { base.SetValue(PriorityProperty, value); }
        }

        [Browsable(false)]
        public override string Title
        {
            get { return base.Title; }
            set { base.Title = value; }
        }

        [Browsable(false)]
        public override string Description
        {
            get { return base.Description; }
            set { base.Description = value; }
        }

        [Browsable(false)]
        public override string Category
        {
            // Category is fixed to "Diary" and has no setter.
            get { return "Diary"; }
        }

        [Browsable(false)]
        public override List<Type> Ancestry
        {
            get
            {
                // Adds TaskActivity to the list obtained from the base class before returning it.
                List<Type> ancestry = base.Ancestry;
                ancestry.Add(typeof(TaskActivity));
                return ancestry;
            }
        }

        #endregion

        /// <summary>
        /// Overwritten by whichever due-time branch runs, and reset to the current local time in
        /// Execute.
        /// </summary>
        private DateTime dueTime = DateTimeUtil.CurrentLocalTime;

        /// <summary>
        /// Set when the due attribute is not populated, so this run asks for the due time without
        /// changing the shared When value.
        /// </summary>
        private bool askUser;

        public TaskActivityV2()
        {
            InitializeComponent();

            // Wait is set after InitializeComponent, so a new task waits for handling unless the
            // designer turns Wait off.
            Wait = true;
        }

        public override bool IsEnabled
        {
            // Reads the enable flag from configuration; it is true when the key is absent.
            get { return CMSConfigurationSettings.GetConfigBoolean("cms.workflow.task.activity", true); }
        }

        /// <summary>
        /// Sets the toolbox name and title, and sets When to zero with unit "Ask", so a fresh
        /// activity asks a user for the due time.
        /// </summary>
        public void InitializeComponent()
        {
            Title = toolboxName = "Schedule a Task";
            When = new DiaryDueTime(0, "Ask");
        }

        protected override ActivityExecutionStatus Execute(ActivityExecutionContext context)
        {
            // Resets the per-run state so that a due time or ask flag from an earlier execution
            // cannot carry over.
            dueTime = DateTimeUtil.CurrentLocalTime;
            askUser = false;
            return base.Execute(context);
        }

        protected override ActivityExecutionStatus ContinueAfterUserResolve(ActivityExecutionContext context)
        {
            try
            {
                // Any exception while working out the due time is logged and closes the activity,
                // instead of escaping from the activity.
                return this.ContinueAfterUserResolveSafe(context);
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);

                return ActivityExecutionStatus.Closed;
            }
        }

        private ActivityExecutionStatus ContinueAfterUserResolveSafe(ActivityExecutionContext context)
        {
            // With no resolved users no task is created and the activity simply closes.
            List<CMS.Business.User.IUserInfo> users = Users;
            if (users == null || users.Count == 0)
            {
                return ActivityExecutionStatus.Closed;
            }

            WorkflowInstanceData instance = WorkflowInstanceDataManager.Instance.GetInstance(this.WorkflowInstanceId);
            if (instance == null)
            {
                return ActivityExecutionStatus.Closed;
            }

            // substitute title and description based on citeria defined in the directory ebx
            List<string> textStrings = new List<string>() { Title, Description };
            // For a child instance, the parent's source object is also passed to substitution when
            // the parent has one, so placeholders can draw on parent data.
            if (instance.ParentInstanceId != Guid.Empty)
            {
                // dd information based on parent
                WorkflowInstanceData parentInstance = WorkflowInstanceDataManager.Instance.GetInstance(instance.ParentInstanceId);
                if (parentInstance.SourceObject != null)
                {
                    textStrings = DocumentLibraryUtil.Instance.TextSubstitution(instance.SourceObject, textStrings, parentInstance.SourceObject, null);
                }
                else
                {
                    textStrings = DocumentLibraryUtil.Instance.TextSubstitution(instance.SourceObject, textStrings, null, null);
                }
            }
            else
            {
                textStrings = DocumentLibraryUtil.Instance.TextSubstitution(instance.SourceObject, textStrings, null, null);
            }

            // This relies on substitution keeping the input order: index 0 is the subject and
            // index 1 is the description.
            string subject = textStrings[0];
            string description = textStrings[1];

            if (DiaryDueTime.DueOnAttribute(When.Unit))
            {
                List<string> attrs = new List<string>() { DiaryDueTime.DueAttribute(When.Unit) };
                // The attribute name comes from the unit, and only that one attribute is requested
                // from the broker for the source object.
                IDataDrivenAttribute attr = EntityUtil.GetAttribute(attrs[0], SourceObjectBroker.Broker.Obtain<IDataDrivenInfo>(instance.SourceObject, attrs, false));

                // when the diary due is set on an attribute, the attribute value is always used
                if (attr != null && attr.Value is System.DateTime)
                {
                    // The attribute's date and the first user's timezone give the due time; the
                    // code then goes straight to IntervalDefined without asking anyone.
                    dueTime = DiaryDueTime.CalculateDueTimeOnAttribute(When, instance, (System.DateTime)attr.Value, users[0].Timezone);

                    return this.IntervalDefined(context);
                }
                else
                {
                    // attribute is not populated - ask user for when time
                    askUser = true;
                }
            }
            else if (DiaryDueTime.DueOnCondition(When.Unit))
            {
                // A condition-based due time is computed from the current UTC time, the first
                // user's timezone and the instance id.
                dueTime = DiaryDueTime.CalculateDueTimeOnCondition(When, instance, DateTimeUtil.CurrentUtcTime, users[0].Timezone, instance.InstanceId);

                return this.IntervalDefined(context);
            }

            if (askUser || string.Compare(When.Unit, "Ask", true) == 0)
            {
                // for configured number of users - broadcast the question for when
                foreach (CMS.Business.User.IUserInfo user in users)
                {
                    // Reached when the unit is "Ask" or when the due attribute was empty. Each
                    // user gets a question request, and the answer is handled by
                    // AfterIntervalDefined. If issuing a request fails, the activity closes. If
                    // ConfirmRequest returns anything other than Executing, that status is
                    // returned and the remaining users are not asked.
                    IActivityRequestInfo request = new DelayActivityIntervalResolveRequest(UidGenerater.Instance.Next, subject, WorkflowInstanceId, instance.SourceObject, this.Broadcast, this.broadcastId, user);
                    if (!WorkflowInstanceDataManager.Instance.IssueRequest(this, request, description))
                    {
                        return ActivityExecutionStatus.Closed;
                    }

                    ActivityExecutionStatus status = this.ConfirmRequest(context, request, new EventHandler<QueueEventArgs>(AfterIntervalDefined));
                    if (status != ActivityExecutionStatus.Executing)
                    {
                        return status;
                    }
                }

                // Executing keeps the activity open until an answer arrives through
                // AfterIntervalDefined.
                return ActivityExecutionStatus.Executing;
            }
            else
            {
                // Any other unit uses the due time that When has already calculated.
                dueTime = When.CalculatedDueTime;

                return IntervalDefined(context);
            }
        }

        /// <summary>
        /// Runs when a user answers the due-time question. Exceptions are logged and the activity
        /// is closed.
        /// </summary>
        private void AfterIntervalDefined(object sender, QueueEventArgs e)
        {
            try
            {
                // The handler expects the sender to be the execution context; the queue and the
                // close calls use it.
                ActivityExecutionContext context = sender as ActivityExecutionContext;
                WorkflowQueue queue = this.GetQueue(context, e.QueueName);
                if (queue == null)
                {
                    CMSLogger.Logger.Error("It was not possible to get the Queue " + e.QueueName);
                    context.CloseActivity();
                    return;
                }

                // The answer is dequeued, and the queue is then removed so it is not used again.
                IActivityRequestInfo request = queue.Dequeue() as IActivityRequestInfo;
                this.RemoveQueue(context, e.QueueName);

                if (request == null)
                {
                    context.CloseActivity();
                    return;
                }

                // A DateTime result is used as it is. Any other value goes through
                // Convert.ToDateTime and then DateTimeUtil.ToDateCurrentTime.
                dueTime = request.Result is System.DateTime ? (DateTime)request.Result : DateTimeUtil.ToDateCurrentTime(Convert.ToDateTime(request.Result));

                // An event handler returns no status, so the activity must be closed here whenever
                // IntervalDefined reports anything other than Executing.
                if (this.IntervalDefined(context) != ActivityExecutionStatus.Executing)
                {
                    context.CloseActivity();
                    return;
                }
            }
            catch (Exception ee)
            {
                CMSLogger.Logger.Error(ee);
                (sender as ActivityExecutionContext)?.CloseActivity();
            }
        }

        /// <summary>
        /// Creates the task once dueTime is known. It is called from the direct due-time branches
        /// and from AfterIntervalDefined, and any exception is logged and closes the activity.
        /// </summary>
        protected ActivityExecutionStatus IntervalDefined(ActivityExecutionContext context)
        {
            try
            {
                WorkflowInstanceData instance = WorkflowInstanceDataManager.Instance.GetInstance(WorkflowInstanceId);
                if (instance == null)
                {
                    return ActivityExecutionStatus.Closed;
                }

                List<IUserInfo> users = null;
                // On the ask path the task goes to one user only: AssignedUser if it is set,
                // otherwise the instance owner, rather than the full Users list.
                if (askUser || string.Compare(When.Unit, "Ask", true) == 0)
                {
                    users = new List<IUserInfo>();

                    if (AssignedUser == null)
                        users.Add(instance.InstanceOwner);
                    else
                        users.Add(AssignedUser);
                }
                else
                {
                    users = Users;
                }

                if (users == null || users.Count == 0)
                {
                    return ActivityExecutionStatus.Closed;
                }

                // substitute title and description based on citeria defined in the directory ebx
                List<string> textStrings = new List<string>() { Title, Description };
                // Unlike ContinueAfterUserResolveSafe, this substitution never passes a parent
                // source object.
                textStrings = DocumentLibraryUtil.Instance.TextSubstitution(instance.SourceObject, textStrings, null, null);

                string subject = textStrings[0];
                string description = textStrings[1];

                if (Wait)
                {
                    if (askUser || string.Compare(When.Unit, "Ask", true) == 0)
                    {
                        // When broadcastId is -1 the tracking entry names the first user;
                        // otherwise it is recorded against the instance owner and names the User
                        // value.
                        if (broadcastId == -1)
                        {
                            TrackData(new UserActionTrackData(users[0], Name, subject, string.Format("Creating the task '{0}' and waiting on '{1}' for confirmation.", subject, users[0].FriendlyName)));
                        }
                        else
                        {
                            TrackData(new UserActionTrackData(instance.InstanceOwner, Name, subject, string.Format("Creating the task '{0}' and Broadcasting request for confirmation from '{1}' users.", subject, this.User)));
                        }
                    }
                    else
                    {
                        TrackData(new UserActionTrackData(WorkflowInstanceDataManager.Instance.GetInstanceOwner(WorkflowInstanceId), Name, subject, string.Format("Creating the task '{0}' and waiting on '{1}' for confirmation.", Subject, users[0].FriendlyName)));
                    }

                    foreach (CMS.Business.User.IUserInfo user in users)
                    {
                        // Each user gets a reminder carried inside a wait request. ConfirmRequest
                        // is called without a handler here, and the same early return applies when
                        // its status is not Executing.
                        ReminderInfo reminder = new ReminderInfo(ReminderInfo.INVALID_REMINDER_ID, subject, dueTime, description, instance.InstanceOwner, user, ReminderStatus.Unhandled, instance.SourceObject);
                        IActivityRequestInfo request = new TaskActivityWaitRequestInfo(UidGenerater.Instance.Next, Subject, WorkflowInstanceId, instance.SourceObject, this.Broadcast, broadcastId, user);
                        if (!WorkflowInstanceDataManager.Instance.IssueRequest(this, request, reminder))
                        {
                            return ActivityExecutionStatus.Closed;
                        }

                        ActivityExecutionStatus status = ConfirmRequest(context, request);
                        if (status != ActivityExecutionStatus.Executing)
                        {
                            return status;
                        }
                    }

                    // The activity stays open while the issued task requests are outstanding.
                    return ActivityExecutionStatus.Executing;
                }
                else
                {
                    TrackData(new UserActionTrackData(WorkflowInstanceDataManager.Instance.GetInstanceOwner(WorkflowInstanceId), Name, subject, string.Format("Creating the task '{0}', no confirmation required.", Subject)));
                }

                // On the no-wait path the reminder is written directly through the reminder
                // session; if the session cannot be resolved, the error is logged and the activity
                // closes.
                ReminderMgmtSession session = (ReminderMgmtSession)SessionResolver.Resolve(typeof(ReminderMgmtSession), "ReminderMgmtSession");
                if (session == null)
                {
                    CMSLogger.Logger.Error("It was not possible to get a reference to the Task Session.");
                    return ActivityExecutionStatus.Closed;
                }

                // Only one reminder is created here, for the first user, even when several users
                // were resolved; Priority is applied to it.
                ReminderInfo r = new ReminderInfo(ReminderInfo.INVALID_REMINDER_ID, subject, dueTime, description, instance.InstanceOwner, users[0], ReminderStatus.Unhandled, instance.SourceObject);
                r.Priority = Priority;
                // The reminder is passed by reference to the session, and the activity then closes
                // without waiting for the task to be handled.
                session.CreateReminder(ref r, instance.InstanceOwner);

                return ActivityExecutionStatus.Closed;
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);

                return ActivityExecutionStatus.Closed;
            }
        }

        /// <summary>
        /// Registered with the Metadata option, so these values are part of the workflow definition
        /// and are not per-instance runtime state.
        /// </summary>
        public static readonly DependencyProperty WhenProperty = DependencyProperty.Register("When", typeof(DiaryDueTime), typeof(TaskActivityV2), new PropertyMetadata(DependencyPropertyOptions.Metadata));
        public static readonly DependencyProperty WaitProperty = DependencyProperty.Register("Wait", typeof(bool), typeof(TaskActivityV2), new PropertyMetadata(DependencyPropertyOptions.Metadata));
        public static readonly DependencyProperty PriorityProperty = DependencyProperty.Register("Priority", typeof(int), typeof(TaskActivityV2), new PropertyMetadata(DependencyPropertyOptions.Metadata));
    }
}

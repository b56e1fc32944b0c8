/*
 * Turns a date held in an attribute of the workflow's source object into a task reminder. The
 * reminder falls a set interval before or after that date. Execute first makes sure a user is
 * known, and the scheduling happens in ContinueAfterUserResolve. There the date is treated as UTC,
 * adjusted for the user's timezone and shifted by When according to Timeline. Then one of two
 * things happens: the reminder is issued as a request the workflow waits on (Wait), or it is
 * created or updated directly through a reminder session. In the direct case, a task id stored per
 * scope key lets a later run move the existing reminder instead of adding another.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.ComponentModel.Design;
using System.Workflow.ComponentModel.Serialization;
using System.Workflow.Runtime;
using CMS.Business;
using CMS.Business.DataDriven;
using CMS.Business.DataDriven.Archive;
using CMS.Business.Doc;
using CMS.Business.Reminder;
using CMS.Business.User;
using CMS.Business.Util;
using CMS.Business.Workflow;
using CMS.Business.Workflow.Requests;
using CMS.Config;
using CMS.Data.Workflow.Activities;
using CMS.Ui.Workflow.Editors;


namespace CMS.Ui.Workflow.Activities
{
    // Definition
    [Designer(typeof (WatchDateTaskActivityDesigner))]
    [ToolboxItem(typeof (ActivityToolboxItem))]
    [ActivityValidator(typeof (WatchDateTaskActivityValidator))]
    public class WatchDateTaskActivity : AActivity
    {
        /// <summary>
        /// Interval that offsets the due time from the watched date. InitializeComponent sets it to
        /// a zero 'Ask' value, which the validator rejects, so the designer must choose a concrete
        /// interval before the activity validates.
        /// </summary>
        public static readonly DependencyProperty WhenProperty = DependencyProperty.Register("When", typeof (DiaryDueTime), typeof (WatchDateTaskActivity), new PropertyMetadata(DependencyPropertyOptions.NonSerialized));

        [RefreshProperties(RefreshProperties.Repaint)]
        [Editor(typeof (DiaryDueTimeTypeEditor), typeof (UITypeEditor))]
        [Category("Information")]
        [Browsable(true)]
        [Description("This is the interval before or after the watched date for the Task will be set.")]
        [DefaultValue("")]
        public DiaryDueTime When
        {
            get { return (DiaryDueTime) GetValue(WhenProperty); }
            set { SetValue(WhenProperty, value); }
        }

        /// <summary>
        /// When true, the reminder goes out with a request that the workflow waits on. When false,
        /// the reminder is created or updated at once and the activity closes.
        /// </summary>
        public static readonly DependencyProperty WaitProperty = DependencyProperty.Register("Wait", typeof (bool), typeof (WatchDateTaskActivity), new PropertyMetadata(DependencyPropertyOptions.NonSerialized));

        [RefreshProperties(RefreshProperties.Repaint)]
        [Category("Task")]
        [Browsable(true)]
        [Description("This indicates whether or not the activity should wait until this task is handled. When Wait is set to true then any update to the BasedOn attribute will not be detected.")]
        [DefaultValue("")]
        public bool Wait
        {
            get { return (bool) GetValue(WaitProperty); }
            set { SetValue(WaitProperty, value); }
        }


        /// <summary>
        /// Source-object attribute whose value must be a DateTime at run time. Any other value,
        /// including null, makes the activity record a tracking message and close without a task.
        /// </summary>
        public static readonly DependencyProperty BasedOnProperty = DependencyProperty.Register("BasedOn", typeof (BranchAttribute), typeof (WatchDateTaskActivity), new PropertyMetadata(DependencyPropertyOptions.NonSerialized));

        [Editor(typeof (BranchAttributeTypeEditor), typeof (UITypeEditor))]
        [Category("Information")]
        [Description("The is the date attribute upon which this watch will be based")]
        [RefreshProperties(RefreshProperties.Repaint)]
        [DefaultValue(null)]
        public BranchAttribute BasedOn
        {
            get { return (BranchAttribute) GetValue(BasedOnProperty); }
            set { SetValue(BasedOnProperty, value); }
        }

        /// <summary>
        /// Selects whether When.CalculatedDueTimeBefore or When.CalculatedDueTimeAfter computes the
        /// due time.
        /// </summary>
        public static readonly DependencyProperty TimelineProperty = DependencyProperty.Register("Timeline", typeof (WatchDateTimeline), typeof (WatchDateTaskActivity), new PropertyMetadata(DependencyPropertyOptions.NonSerialized));

        [RefreshProperties(RefreshProperties.Repaint)]
        [Category("Task")]
        [Browsable(true)]
        [Description("This indicates whether the watch tash should be before or after the date attribute.")]
        [DefaultValue("")]
        public WatchDateTimeline Timeline
        {
            get { return (WatchDateTimeline) GetValue(TimelineProperty); }
            set { SetValue(TimelineProperty, value); }
        }

        /// <summary>
        /// Decides how an existing auto-created task is found in the non-waiting path. Template
        /// adds the workflow template (XomlId) to the lookup key, and any other non-None scope
        /// looks up without it. Only Template and Object store a newly created id, and None neither
        /// looks up nor stores.
        /// </summary>
        public static readonly DependencyProperty ScopeProperty = DependencyProperty.Register("Scope", typeof (WatchDateScope), typeof (WatchDateTaskActivity), new PropertyMetadata(DependencyPropertyOptions.NonSerialized));

        [RefreshProperties(RefreshProperties.Repaint)]
        [Category("Task")]
        [Browsable(true)]
        [Description("This defines the scope for this watched Date. When set to Global it ensures that any other watch task in any other template associated with the same date attribute will reference the same task. When set to Template, it ensures that any other watch task within this template associated with the date attribute will reference the same task.")]
        [DefaultValue("")]
        public WatchDateScope Scope
        {
            get { return (WatchDateScope) GetValue(ScopeProperty); }
            set { SetValue(ScopeProperty, value); }
        }

        /// <summary>
        /// Hidden from the property grid because Subject reads and writes the same value under the
        /// Task category.
        /// </summary>
        [Browsable(false)]
        public override string Title
        {
            get { return base.Title; }
            set { base.Title = value; }
        }

        /// <summary>
        /// Hidden for the same reason: Message reads and writes this value.
        /// </summary>
        [Browsable(false)]
        public override string Description
        {
            get { return base.Description; }
            set { base.Description = value; }
        }

        /// <summary>
        /// Always returns 'Diary'; with no setter, the category cannot be changed in the designer.
        /// </summary>
        [Browsable(false)]
        public override string Category
        {
            get { return "Diary"; }
        }

        [RefreshProperties(RefreshProperties.Repaint)]
        [Category("Task")]
        [Browsable(true)]
        [Description("This is the subject for the task that will be created.")]
        [DefaultValue("")]
        [Editor(typeof (TextTypeEditor), typeof (UITypeEditor))]
        public string Subject
        {
            get { return Title; }
            set { Title = value; }
        }

        [RefreshProperties(RefreshProperties.Repaint)]
        [Category("Task")]
        [Browsable(true)]
        [Description("This is the message for the task that will be created.")]
        [DefaultValue("")]
        [Editor(typeof (MultiLineTextTypeEditor), typeof (UITypeEditor))]
        public string Message
        {
            get { return Description; }
            set { Description = value; }
        }

        /// <summary>
        /// Builds an unsaved reminder with an invalid id and Unhandled status, owned by the
        /// instance owner and assigned to the resolved user. Subject and message are run through
        /// text substitution against the source object. Returns null when either the instance data
        /// or the user cannot be found.
        /// </summary>
        private ReminderInfo Task(DateTime dueTime)
        {
            WorkflowInstanceData instanceData = WorkflowInstanceDataManager.Instance.GetInstance(WorkflowInstanceId);
            if (instanceData != null)
            {
                IUserInfo user = WorkflowInstanceDataManager.Instance.GetUser(this);

                if (user != null)
                {
                    string materiala = DocumentLibraryUtil.Instance.TextSubstitution(instanceData.SourceObject, Subject);
                    string materialb = Message;

                    // Message may be null, so it is replaced with an empty string before
                    // substitution; Subject is passed through unchanged.
                    if (materialb == null) materialb = string.Empty;

                    materialb = DocumentLibraryUtil.Instance.TextSubstitution(instanceData.SourceObject, materialb);

                    ReminderInfo reminderInfo = new ReminderInfo(ReminderInfo.INVALID_REMINDER_ID,
                                                                 materiala,
                                                                 dueTime,
                                                                 materialb,
                                                                 instanceData.InstanceOwner,
                                                                 user,
                                                                 ReminderStatus.Unhandled,
                                                                 instanceData.SourceObject);

                    return reminderInfo;
                }
            }

            return null;
        }

        public WatchDateTaskActivity()
        {
            InitializeComponent();
        }

        public override bool IsEnabled
        {
            // Reads a configuration flag, with true used as the default value.
            get { return CMSConfigurationSettings.GetConfigBoolean("cms.workflow.watchdatetask.activity", true); }
        }

        /// <summary>
        /// Defaults for a newly created activity. The 'Ask' interval has to be replaced before the
        /// validator accepts it, while Wait true, the Before timeline and Template scope remain
        /// unless changed.
        /// </summary>
        public void InitializeComponent()
        {
            Title = toolboxName = "Watch Date (Task)";
            When = new DiaryDueTime(0, "Ask");
            Wait = true;
            Timeline = WatchDateTimeline.Before;
            Scope = WatchDateScope.Template;
        }

        /// <summary>
        /// With no user known yet, the result of RequestUserResolve is returned. Otherwise
        /// execution goes straight into the scheduling logic in ContinueAfterUserResolve.
        /// </summary>
        protected override ActivityExecutionStatus Execute(ActivityExecutionContext context)
        {
            IUserInfo user = WorkflowInstanceDataManager.Instance.GetUser(this);

            return user == null ? RequestUserResolve(context) : ContinueAfterUserResolve(context);
        }

        protected override ActivityExecutionStatus ContinueAfterUserResolve(ActivityExecutionContext context)
        {
            // Any status other than Executing from the base step cancels this activity before any
            // task is considered.
            if (base.ContinueAfterUserResolve(context) != ActivityExecutionStatus.Executing)
            {
                return ActivityExecutionStatus.Canceling;
            }

            IUserInfo user = WorkflowInstanceDataManager.Instance.GetUser(this);

            // The user is checked again after resolution; if there is still none, this is logged
            // and the activity closes without a task.
            if (user == null)
            {
                CMSLogger.Logger.Error("The user is still not available");
                return ActivityExecutionStatus.Closed;
            }

            WorkflowInstanceData instanceData = WorkflowInstanceDataManager.Instance.GetInstance(WorkflowInstanceId);

            if (instanceData != null)
            {
                object attributeToDetermineDueDateFrom = BasedOn.GetValue(instanceData.SourceObject, instanceData.InstanceId);

                if (attributeToDetermineDueDateFrom == null || !(attributeToDetermineDueDateFrom is DateTime))
                {
                    TrackData(new UserActionTrackData(WorkflowInstanceDataManager.Instance.GetInstanceOwner(WorkflowInstanceId), Title, string.Format("Cannot Auto Schedule the Task '{0}' since the attribute upon which its based '{1}' is not a valid date.", Subject, BasedOn.Attribute)));
                    return ActivityExecutionStatus.Closed;
                }

                // A Utc value goes through AsUtcDt and every other kind through ToUtcDT, so the
                // value is handled as UTC either way. DetermineBasedOnDateTime then applies the
                // user's timezone before When adds or subtracts the interval.
                DateTime dueTimeBaseValue = (DateTime) attributeToDetermineDueDateFrom;
                dueTimeBaseValue = dueTimeBaseValue.Kind == DateTimeKind.Utc ? DateTimeUtil.AsUtcDt(dueTimeBaseValue) : DateTimeUtil.ToUtcDT(dueTimeBaseValue);

                DateTime baseDate = DateTimeUtil.DetermineBasedOnDateTime(dueTimeBaseValue, user.Timezone);
                DateTime dueTime = Timeline == WatchDateTimeline.Before ? When.CalculatedDueTimeBefore(baseDate) : When.CalculatedDueTimeAfter(baseDate);

                // Waiting path: the reminder built by Task travels with the wait request, and
                // ConfirmRequest supplies the returned status. If IssueRequest returns false, the
                // activity closes without waiting.
                if (Wait)
                {
                    TrackData(new UserActionTrackData(WorkflowInstanceDataManager.Instance.GetInstanceOwner(WorkflowInstanceId), Title, string.Format("Creating the task '{0}' and waiting on '{1}' for confirmation.", Subject, user.FriendlyName)));

                    //  There MUST be a waiting task associated with this
                    IActivityRequestInfo task = new TaskActivityWaitRequestInfo(UidGenerater.Instance.Next, Subject, WorkflowInstanceId, instanceData.SourceObject, user);

                    if (!WorkflowInstanceDataManager.Instance.IssueRequest(this, task, Task(dueTime)))
                    {
                        return ActivityExecutionStatus.Closed;
                    }

                    return ConfirmRequest(context, task);
                }
                else
                {
                    // The non-waiting path needs this session to read, update or create reminders;
                    // without it, nothing is scheduled and the activity closes.
                    ReminderMgmtSession session = SessionResolver.Resolve(typeof (ReminderMgmtSession), "ReminderMgmtSession") as ReminderMgmtSession;
                    if (session == null)
                    {
                        CMSLogger.Logger.Error("It was not possible to get a reference to the Task Session.");
                        return ActivityExecutionStatus.Closed;
                    }                    
                    
                    //  If the scope is account, check if a task has already been applied to this account for this AttributeID !!!

                    int taskId = -1;
                    // None scope never looks up an existing task, so taskId stays -1 and a new
                    // reminder is always created for it.
                    if (Scope != WatchDateScope.None)
                    {
                        if (Scope == WatchDateScope.Template)
                        {
                            // Template scope keys the lookup on the workflow template (XomlId) as
                            // well as the source object, user and attribute; other non-None
                            // scopes omit the template.
                            taskId = WatchDateTaskActivityPersistence.Instance.Find(instanceData.XomlId, instanceData.SourceObject.ID, User, UserId, BasedOn.Attribute);
                        }
                        else
                        {
                            taskId = WatchDateTaskActivityPersistence.Instance.Find(instanceData.SourceObject.ID, User, UserId, BasedOn.Attribute);
                        }
                    }
                    ReminderInfo reminder = null;

                    // taskId stays -1 when no id was found for the scope key, which skips straight
                    // to creating a new reminder.
                    if (taskId != -1)
                    {
                        //  Get the remidner                            
                        Dictionary<int, IInfo> reminders = session.GetReminders(new int[] {taskId});
                        // An empty result means the stored id no longer yields a reminder.
                        // reminder then stays null, and a new reminder is created and its id saved
                        // below.
                        reminder = reminders.Count == 0 ? null : (ReminderInfo) reminders[taskId];

                        if (reminder != null)
                        {
                            // The reminder is written only when the computed due time has moved.
                            // For example, a watched date shifted by one day gives a new When, one
                            // update and one tracking entry. An unchanged date closes with no
                            // write.
                            if (reminder.When != dueTime)
                            {
                                reminder.When = dueTime;
                                session.UpdateReminder(reminder, user);

                                TrackData(new UserActionTrackData(WorkflowInstanceDataManager.Instance.GetInstanceOwner(WorkflowInstanceId), Title, string.Format("Updated the due time for task '{0}' to {1}.", reminder.Name, DateTimeUtil.ToString(reminder.When, true))));
                            }

                            return ActivityExecutionStatus.Closed;
                        }
                    }


                    TrackData(new UserActionTrackData(WorkflowInstanceDataManager.Instance.GetInstanceOwner(WorkflowInstanceId), Title, string.Format("Creating the task '{0}', no confirmation required.", Subject)));
                    // CreateReminder takes the reminder by ref, and the reminder.ID read
                    // afterwards is what gets stored against the scope key.
                    reminder = Task(dueTime);
                    session.CreateReminder(ref reminder, instanceData.InstanceOwner);

                    //  This is an auto created task - store it for future reference
                    if (Scope == WatchDateScope.Template)
                    {
                        WatchDateTaskActivityPersistence.Instance.Save(instanceData.XomlId, instanceData.SourceObject.ID, User, UserId, BasedOn.Attribute, reminder.ID);
                    }
                    else if (Scope == WatchDateScope.Object)
                    {
                        WatchDateTaskActivityPersistence.Instance.Save(instanceData.SourceObject.ID, User, UserId, BasedOn.Attribute, reminder.ID);
                    }
                }
            }

            return ActivityExecutionStatus.Closed;
        }
    }
}

/*
 * Schedules a single diary reminder (task) whose due time comes from a date, and reuses that
 * reminder on later runs instead of adding another. ContinueAfterUserResolve wraps
 * ContinueAfterUserResolveSafe, which derives the due time in one of four ways: from a due
 * attribute named by When.Unit, from a condition, by asking each user through a queued request
 * answered in AfterIntervalDefined, or from the BasedOn date moved before or after it by When.
 * Each way ends in IntervalDefined, which finds a previously saved reminder id using a key chosen
 * by Scope, then deletes, updates or creates the reminder and saves the new id. Exceptions are
 * logged and the activity closes.
 */
using System;
using System.Collections.Generic;
using System.Workflow.ComponentModel;
using System.Drawing.Design;
using System.ComponentModel;
using System.Workflow.ComponentModel.Design;
using CMS.Business.DataDriven;
using CMS.Business.DataDriven.Archive;
using CMS.Business.Diary;
using CMS.Business.Reminder;
using CMS.Business.User;
using CMS.Business.Util;
using CMS.Business.Workflow;
using CMS.Business.Workflow.Activities;
using CMS.Data.Workflow.Activities;
using CMS.Business.Workflow.Requests;
using System.Workflow.Runtime;
using System.Workflow.ComponentModel.Compiler;
using CMS.Ui.Workflow.Editors;
using CMS.Ui.Workflow.Activities;

namespace CMS.Ui.Workflow.Activities
{

    /// <summary>
    /// Subject and Message are browsable aliases for Title and Description, which are hidden, so
    /// the designer shows them under the Task category; the other settings are stored in the
    /// dependency properties registered at the end of the class.
    /// </summary>
    [ActivityValidator(typeof(WatchDateTaskActivityValidatorV2))]
    [Designer(typeof(WatchDateTaskActivityDesigner))]
    [ToolboxItem(typeof(ActivityToolboxItem))]
    public class WatchDateTaskActivityV2 : AActivityV2
    {
        [RefreshProperties(RefreshProperties.Repaint)]
        [Editor(typeof(TextTypeEditor), typeof(UITypeEditor))]
        [Category("Task")]
        [Browsable(true)]
        [Description("This is the subject for the task that will be created.")]
        [DefaultValue("")]
        public string Subject
        {
            // Writing Subject writes Title, so the task subject and the activity title are always
            // the same text.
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
            // A null Description reads back as an empty string, while the setter stores whatever
            // it is given.
            get { string message = Description; return message == null ? string.Empty : message; }
            set { Description = value; }
        }

        [RefreshProperties(RefreshProperties.Repaint)]
        [Editor(typeof(DiaryDueTimeTypeEditor), typeof(UITypeEditor))]
        [Category("Information")]
        [Browsable(true)]
        [Description("This is the interval before or after the watched date for the Task will be set.")]
        [DefaultValue("")]
        public DiaryDueTime When
        {
            // When carries an interval and a Unit; the Unit selects the path in
            // ContinueAfterUserResolveSafe: a due attribute, a condition, "Ask", or an offset from
            // BasedOn.
            get { return (DiaryDueTime)GetValue(WhenProperty); }
            set { SetValue(WhenProperty, value); }
        }

        [Editor(typeof(BranchAttributeTypeEditor), typeof(UITypeEditor))]
        [Category("Information")]
        [Description("The is the date attribute upon which this watch will be based")]
        [RefreshProperties(RefreshProperties.Repaint)]
        [DefaultValue(null)]
        public BranchAttribute BasedOn
        {
            get { return (BranchAttribute)GetValue(BasedOnProperty); }
            set { SetValue(BasedOnProperty, value); }
        }       

        [RefreshProperties(RefreshProperties.Repaint)]
        [Category("Task")]
        [Browsable(true)]
        [Description("This indicates whether the watch tash should be before or after the date attribute.")]
        [DefaultValue("")]
        public WatchDateTimeline Timeline
        {
            get { return (WatchDateTimeline)GetValue(TimelineProperty); }
            set { SetValue(TimelineProperty, value); }
        }

        [RefreshProperties(RefreshProperties.Repaint)]
        [Category("Task")]
        [Browsable(true)]
        [Description("This defines the scope for this watched Date. When set to Global it ensures that any other watch task in any other template associated with the same date attribute will reference the same task. When set to Template, it ensures that any other watch task within this template associated with the date attribute will reference the same task.")]
        [DefaultValue("")]
        public WatchDateScope Scope
        {
            get { return (WatchDateScope)GetValue(ScopeProperty); }
            set { SetValue(ScopeProperty, value); }
        }

        [RefreshProperties(RefreshProperties.Repaint)]
        [Category("Task")]
        [Browsable(true)]
        [Description("This determines the action to be taken when the updating an existing Watch Date based on its current status")]
        [DefaultValue("")]
        public StatusBehaviour Behaviour
        {
            get { return (StatusBehaviour)GetValue(BehaviourProperty); }
            set { SetValue(BehaviourProperty, value); }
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
            // The category is fixed and has no setter, so it cannot be changed per instance.
            get { return "Diary"; }
        }

        [Browsable(false)]
        public override List<Type> Ancestry
        {
            get
            {
                // Appends the non-V2 WatchDateTaskActivity type to the base ancestry, so this
                // activity also lists that type among its ancestors.
                List<Type> types = base.Ancestry;

                types.Add(typeof(WatchDateTaskActivity));

                return types;
            }
        }

        public WatchDateTaskActivityV2()
        {
            InitializeComponent();
        }

        /// <summary>
        /// This method returns whether this activity should be enabled for the current deployment.
        /// Some activities are disabled out-of-the-box for a specific implementation.
        /// </summary>
        public override bool IsEnabled
        {
            // The activity is enabled unless the configuration key is present and false.
            get { return CMS.Config.CMSConfigurationSettings.GetConfigBoolean("cms.workflow.watchdatetask.activity", true); }
        }

        /// <summary>
        /// The defaults make a new activity ask the user for the date (interval 0, unit "Ask"), key
        /// the reminder per template, and reopen a reminder that was already handled.
        /// </summary>
        public void InitializeComponent()
        {
            Title = toolboxName = "Watch Date";
            When = new DiaryDueTime(0, "Ask");
            Timeline = WatchDateTimeline.Before;
            Scope = WatchDateScope.Template;
            Behaviour = StatusBehaviour.ChangeToUnhandled;
        }

        /// <summary>
        /// Any exception from the real work is logged here and the activity closes, so the
        /// exception does not propagate out of this method.
        /// </summary>
        protected override ActivityExecutionStatus ContinueAfterUserResolve(ActivityExecutionContext context)
        {
            try
            {
                return ContinueAfterUserResolveSafe(context);
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);

                return ActivityExecutionStatus.Closed;
            }
        }

        /// <summary>
        /// Returns Executing only while waiting for users to answer date requests; every other path
        /// returns the result of IntervalDefined or Closed.
        /// </summary>
        private ActivityExecutionStatus ContinueAfterUserResolveSafe(ActivityExecutionContext context)
        {
            // Determine the users to whom this task must be assigned.
            List<IUserInfo> users = Users;

            // With no resolved users there is nobody to assign the task to, so no reminder is
            // created.
            if (users == null || users.Count == 0)
            {
                return ActivityExecutionStatus.Closed;
            }

            // Get the current workflow information for this instance.
            WorkflowInstanceData data = WorkflowInstanceDataManager.Instance.GetInstance(WorkflowInstanceId);

            if (data == null)
            {
                return ActivityExecutionStatus.Closed;
            }

            // Replace all data driven information in the Title and Message field.
            List<string> substitutions = new List<string> { Title, Description };

            // Reading indexes 0 and 1 relies on TextSubstitution returning the texts in the order
            // they were given: title, then message.
            substitutions = DocumentLibraryUtil.Instance.TextSubstitution(data.SourceObject, substitutions);

            string title = substitutions[0];
            string message = substitutions[1];

            bool askUser = false;

            // The Unit names a date attribute on the source object, which is fetched by that name
            // before the due time is calculated from it.
            if (DiaryDueTime.DueOnAttribute(When.Unit))
            {
				// Get the due attribute from the due attribute
				var attributeNames = new List<string>() { DiaryDueTime.DueAttribute(When.Unit) };

				// Get the attribute based on the attribute name
				IDataDrivenAttribute dueTimeAttribute = EntityUtil.GetAttribute(attributeNames[0], SourceObjectBroker.Broker.Obtain<IDataDrivenInfo>(data.SourceObject, attributeNames, false));
																						

				// Determine whether the this is a valid date
                if (dueTimeAttribute != null)
                {
                    // A non-date value becomes DateTimeUtil.MIN_VALUE, which IntervalDefined
                    // treats as "no date": it deletes any saved reminder and closes. The first
                    // user's timezone is used for the calculation.
                    DateTime when = (dueTimeAttribute.Value is DateTime) ? DiaryDueTime.CalculateDueTimeOnAttribute(When, data, (DateTime)dueTimeAttribute.Value, users[0].Timezone) : DateTimeUtil.MIN_VALUE;

                    return IntervalDefined(context, when, users[0]);
                }
				else
				{
					// A missing due attribute switches this instance to "Ask", so the code below
					// asks the user for the date; only this run is affected.
					askUser = true;
				}
            }
            else if (DiaryDueTime.DueOnCondition(When.Unit))
            {
                // Condition-based units compute the due time from the current UTC time and the
                // first user's timezone.
                DateTime when = DiaryDueTime.CalculateDueTimeOnCondition(When, data, DateTimeUtil.CurrentUtcTime, users[0].Timezone,data.InstanceId);

                return IntervalDefined(context, when, users[0]);
            }

            // Determine whether this requires manual entry. This is determined employing the Subject of this task:
            // Subject Not a date = Manual Entry.
            if (askUser || string.Compare(When.Unit, "Ask", true) == 0)
            {
                // One request is issued per user, and each is confirmed with AfterIntervalDefined
                // as the callback that receives that user's answer.
                foreach (IUserInfo user in users)
                {
                    IActivityRequestInfo request = new DelayActivityIntervalResolveRequest(UidGenerater.Instance.Next,
                                                                                            title,
                                                                                            WorkflowInstanceId,
                                                                                            data.SourceObject,
                                                                                            Broadcast,
                                                                                            broadcastId,
                                                                                            user);

                    // If a request cannot be issued, the activity closes at once.
                    if (!WorkflowInstanceDataManager.Instance.IssueRequest(this, request, message))
                    {
                        return ActivityExecutionStatus.Closed;
                    }

                    ActivityExecutionStatus status = ConfirmRequest(context, request, AfterIntervalDefined);

                    // Any status other than Executing is returned immediately, so the remaining
                    // users get no request.
                    if (status != ActivityExecutionStatus.Executing)
                    {
                        return status;
                    }
                }

                // Executing keeps the activity open until AfterIntervalDefined receives an answer
                // and closes it.
                return ActivityExecutionStatus.Executing;
            }
            else
            {
                // With a fixed unit, the due time is derived from the value of the BasedOn
                // attribute on the source object.
                object result = BasedOn.GetValue(data.SourceObject, data.InstanceId);

                // A missing or non-date value is recorded in the tracking data and no task is
                // created.
                if (result == null || !(result is DateTime))
                {
                    TrackData(new UserActionTrackData(data.InstanceOwner, Name, title, string.Format("Cannot Auto Schedule the Task '{0}' since the attribute upon which its based '{1}' is not a valid date.", title, BasedOn.Attribute)));

                    return ActivityExecutionStatus.Closed;
                }
                else
                {
                    // A Kind of Unspecified is taken as already UTC, and other kinds are converted
                    // to UTC; the result is then adjusted for the first user's timezone before the
                    // offset is applied.
                    DateTime dt = (DateTime)result;

                    // Normalize the date Kind.
                    dt = dt.Kind == DateTimeKind.Unspecified ? DateTimeUtil.AsUtcDt(dt) : DateTimeUtil.ToUtcDT(dt);

                    // Determine the attribute date starting point.
                    DateTime startingPoint = DateTimeUtil.DetermineBasedOnDateTime(dt, users[0].Timezone);

                    // Timeline decides whether the When interval is counted back from the starting
                    // point or forward from it.
                    DateTime when = (Timeline == WatchDateTimeline.Before ? When.CalculatedDueTimeBefore(startingPoint) : When.CalculatedDueTimeAfter(startingPoint));

                    return IntervalDefined(context, when, users[0]);
                }
            }
        }

        /// <summary>
        /// Every exit path closes the activity, including a caught exception, which is also logged.
        /// </summary>
        private void AfterIntervalDefined(object sender, QueueEventArgs e)
        {
            try
            {
                // The sender is expected to be the execution context, which is needed to reach the
                // queue and to close the activity.
                ActivityExecutionContext context = sender as ActivityExecutionContext;
                WorkflowQueue queue = GetQueue(context, e.QueueName);

                if (queue == null)
                {
                    CMSLogger.Logger.Error("It was not possible to get the Queue " + e.QueueName);

                    context.CloseActivity();

                    return;
                }

                // Retrieve the request from the queue.
                IActivityRequestInfo request = queue.Dequeue() as IActivityRequestInfo;

                // The queue is removed after a single dequeue, because each request queue carries
                // exactly one answer.
                RemoveQueue(context, e.QueueName);

                if (request == null)
                {
                    context.CloseActivity();

                    return;
                }

                // Get the current assigned user.
                IUserInfo user = AssignedUser;

                // Without a real assigned user, the reminder has no owner, so the activity closes
                // without creating one.
                if (user == null || user.ID == UserInfo.EmptyUser.ID)
                {
                    context.CloseActivity();

                    return;
                }

                // Normalize the time of day.
                DateTime when = Convert.ToDateTime(request.Result);

                // A result that Convert.ToDateTime cannot parse throws and is handled in the catch
                // below. The answered date is normalised to UTC in the same way as on the BasedOn
                // path, and no When offset is applied.
                when = when.Kind == DateTimeKind.Unspecified ? DateTimeUtil.AsUtcDt(when) : DateTimeUtil.ToUtcDT(when);

                // IntervalDefined returns Closed on every path, so this branch always closes the
                // activity after the reminder has been written.
                if (IntervalDefined(context, DateTimeUtil.DetermineBasedOnDateTime(when, user.Timezone), user) != ActivityExecutionStatus.Executing)
                {
                    context.CloseActivity();

                    return;
                }
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);

                // The context is cast again because the variable in the try block is out of scope
                // here, and closing it ends the activity after the failure.
                ActivityExecutionContext context = sender as ActivityExecutionContext;

                if (context != null)
                {
                    context.CloseActivity();
                }
            }
        }

        /// <summary>
        /// Writes the reminder for dueTime and userInfo, and always returns Closed, including after
        /// a logged exception.
        /// </summary>
        protected ActivityExecutionStatus IntervalDefined(ActivityExecutionContext context, DateTime dueTime, IUserInfo userInfo)
        {
            try
            {
                // Get the current workflow information for this instance.
                WorkflowInstanceData data = WorkflowInstanceDataManager.Instance.GetInstance(WorkflowInstanceId);

                if (data == null)
                {
                    return ActivityExecutionStatus.Closed;
                }

                // Reminders are read, created and deleted only through this session; if it cannot
                // be resolved, nothing is written.
                ReminderMgmtSession session = SessionResolver.Resolve(typeof(ReminderMgmtSession), "ReminderMgmtSession") as ReminderMgmtSession;

                if (session == null)
                {
                    CMSLogger.Logger.Error("It was not possible to get a reference to the Task Session.");

                    return ActivityExecutionStatus.Closed;
                }

                // The id stays INVALID_ID when Scope matches none of the cases below, and a new
                // reminder is then created.
                int id = InfoBase.INVALID_ID;

                // Locate an existing task.
                switch (Scope)
                {
                    // The lookup key widens with the scope: Object uses the source object, the
                    // user and the attribute; Template adds the template (XomlId); Activity also
                    // adds the Subject, so two activities with different subjects keep separate
                    // reminders.
                    case WatchDateScope.Object:
                        id = WatchDateTaskActivityPersistence.Instance.Find(data.SourceObject.ID, User, UserId, BasedOn.Attribute);
                        break;
                    case WatchDateScope.Template:
                        id = WatchDateTaskActivityPersistence.Instance.Find(data.XomlId, data.SourceObject.ID, User, UserId, BasedOn.Attribute);
                        break;
					case WatchDateScope.Activity:
						id = WatchDateTaskActivityPersistence.Instance.Find(data.XomlId, Subject, data.SourceObject.ID, User, UserId, BasedOn.Attribute);
						break;
                }

                // Determine whether to remove the current task before creating a new one.
                if (dueTime.Date <= DateTimeUtil.MIN_VALUE.Date)
                {
                    // A due date on or before the minimum date means there is no date: any saved
                    // reminder is deleted and no new one is created. The ReminderInfo built here
                    // only carries the id into DeleteReminder.
                    if (id != InfoBase.INVALID_ID)
                    {
                        ReminderInfo staleReminder = new ReminderInfo(id, string.Empty, DateTime.Now, string.Empty, data.InstanceOwner, userInfo, ReminderStatus.Unhandled, data.SourceObject);

                        session.DeleteReminder(staleReminder, false, data.InstanceOwner);
                    }

                    return ActivityExecutionStatus.Closed;
                }

                // Replace all data driven information in the Title and Message field.
                List<string> substitutions = new List<string> { Title, Description };

                // The texts are substituted again because this method is also reached from
                // AfterIntervalDefined, which has no substituted copies.
                substitutions = DocumentLibraryUtil.Instance.TextSubstitution(data.SourceObject, substitutions);

                string title = substitutions[0];
                string message = substitutions[1];

                ReminderInfo reminder = null;

                if (id != -1)
                {
                    Dictionary<int, IInfo> reminders = session.GetReminders(new int[] { id });

                    // When the saved id no longer matches a reminder, the result is empty,
                    // reminder stays null, and a new reminder is created below.
                    reminder = reminders.Count == 0 ? null : (ReminderInfo)reminders[id];
                }

                // Determine whether to modify an existing schedule or create a new one.
                if (reminder != null)
                {
                    // Nothing to do if the reminder was handled and the required behaviour is to ignore if handled.
                    if (Behaviour == StatusBehaviour.IgnoreIfHandled && reminder.Status == ReminderStatus.Handled)
                    {
                        // A handled reminder is left untouched only with IgnoreIfHandled; with any
                        // other behaviour it is checked below.
                        return ActivityExecutionStatus.Closed;
                    }

                    // Modify the reminder if it must become unhandled again, if its due time changed or if it belongs to another user.
                    if ((Behaviour == StatusBehaviour.ChangeToUnhandled && reminder.Status != ReminderStatus.Unhandled) || reminder.When != dueTime || reminder.ToUser.ID != userInfo.ID)
                    {
                        // All three fields are rewritten together, so a change of due time or user
                        // also resets the status to Unhandled, even for a reminder that was
                        // handled. For example, with ChangeToUnhandled, a handled reminder that
                        // keeps the same time and user is still reopened.
                        reminder.Status = ReminderStatus.Unhandled;

                        reminder.When = dueTime;

                        reminder.ToUser = userInfo;

                        session.UpdateReminder(reminder, userInfo);

                        TrackData(new UserActionTrackData(data.InstanceOwner,
                                                                Name,
                                                                title,
                                                                string.Format("Updated the due time for task '{0}' to {1}.", reminder.Name, DateTimeUtil.ToString(reminder.When, true))));
                    }
                }
                else
                {
                    // Reaching this branch means no live reminder was found, either because there
                    // was no saved id or because its reminder no longer exists.
                    TrackData(new UserActionTrackData(data.InstanceOwner,
                                                                Name,
                                                                title,
                                                                string.Format("Creating the task '{0}', no confirmation required.", Subject)));

                    // Clear the entry point data if any
                    if (id != -1)
                    {
                        // This removes the saved mapping to a reminder that no longer exists
                        // before the new id is saved.
                        WatchDateTaskActivityPersistence.Instance.DeleteByTask(id);
                    }

                    // Create a reminder if no entry exists.
                    // Notes: setting Id to INVALID_REMINDER_ID to avoid loading an existing reminder with same UID-FID with Scheduled Status.  
                    reminder = new ReminderInfo(ReminderInfo.INVALID_REMINDER_ID, title, dueTime, message, data.InstanceOwner, userInfo, ReminderStatus.Unhandled, data.SourceObject);

                    // CreateReminder fills in the new reminder's ID through the ref argument, and
                    // that ID is read on the next line.
                    session.CreateReminder(ref reminder, data.InstanceOwner);

                    // Save the information about the entry point in order to replace the same instead of
                    // adding new task again.
                    id = reminder.ID;

                    // Saving with the same key parts as the Find call above lets the next run of
                    // this activity, or of another activity in the same scope, find and update
                    // this reminder.
                    switch (Scope)
                    {
                        case WatchDateScope.Object:
                            WatchDateTaskActivityPersistence.Instance.Save(data.SourceObject.ID, User, UserId, BasedOn.Attribute, id);
                            break;
                        case WatchDateScope.Template:
                            WatchDateTaskActivityPersistence.Instance.Save(data.XomlId, data.SourceObject.ID, User, UserId, BasedOn.Attribute, id);
                            break;
                        case WatchDateScope.Activity:
							WatchDateTaskActivityPersistence.Instance.Save(data.XomlId, Subject, data.SourceObject.ID, User, UserId, BasedOn.Attribute, id);
                            break;
                    }
                }

                return ActivityExecutionStatus.Closed;
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);

                return ActivityExecutionStatus.Closed;
            }
        }

        #region Properties

        /// <summary>
        /// These properties use Metadata options, so their values are fixed in the activity
        /// definition at design time and cannot be set while the workflow runs.
        /// </summary>
        public static readonly DependencyProperty WhenProperty = DependencyProperty.Register("When",
                                                                                                typeof(DiaryDueTime),
                                                                                                typeof(WatchDateTaskActivityV2),
                                                                                                new PropertyMetadata(DependencyPropertyOptions.Metadata));

        public static readonly DependencyProperty BasedOnProperty = DependencyProperty.Register("BasedOn",
                                                                                                typeof(BranchAttribute),
                                                                                                typeof(WatchDateTaskActivityV2),
                                                                                                new PropertyMetadata(DependencyPropertyOptions.Metadata));

        public static readonly DependencyProperty TimelineProperty = DependencyProperty.Register("Timeline",
                                                                                                typeof(WatchDateTimeline),
                                                                                                typeof(WatchDateTaskActivityV2),
                                                                                                new PropertyMetadata(DependencyPropertyOptions.Metadata));

        public static readonly DependencyProperty ScopeProperty = DependencyProperty.Register("Scope",
                                                                                                typeof(WatchDateScope),
                                                                                                typeof(WatchDateTaskActivityV2),
                                                                                                new PropertyMetadata(DependencyPropertyOptions.Metadata));

        public static readonly DependencyProperty BehaviourProperty = DependencyProperty.Register("Behaviour",
                                                                                                typeof(StatusBehaviour),
                                                                                                typeof(WatchDateTaskActivityV2),
                                                                                                new PropertyMetadata(DependencyPropertyOptions.Metadata));
        #endregion
    }
}

/*
 * Implements a workflow delay that waits until a computed due time while giving the assigned user
 * a task to cancel early, plus its designer validator. The due time comes from When, from a
 * source-object attribute or condition, or from each resolved user via a request answered in
 * AfterIntervalDefined. IntervalDefined closes at once if that time has passed; otherwise
 * Subscribe registers a queue and runtime timer keyed by SubscriptionID and a cancel task is
 * issued, answered in DelayCancelled. OnEvent ends the delay on a timer item or reschedules it on
 * a source-object change, with dueTime and initialized shared across these callbacks.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Collections.Generic;
using System.Workflow.Activities;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.ComponentModel.Design;
using System.Workflow.Runtime;
using CMS.Business.DataDriven;
using CMS.Business.DataDriven.Archive;
using CMS.Business.User;
using CMS.Business.Reminder;
using CMS.Business.Workflow;
using CMS.Business.Workflow.Requests;
using CMS.Business.Workflow.Activities;
using CMS.Data.Workflow;
using CMS.Business.Util;
using CMS.Ui.Workflow.Editors;

namespace CMS.Ui.Workflow.Activities
{
    /// <summary>
    /// Listens on its own workflow queue as an IActivityEventListener, so timer expiries and
    /// source-object updates both arrive at OnEvent; the validator attribute ties it to
    /// CancellableDelayActivityValidatorV2 below.
    /// </summary>
    [ToolboxItem(typeof(ActivityToolboxItem))]
    [ActivityValidator(typeof(CancellableDelayActivityValidatorV2))]
    [Designer(typeof(DelayActivityDesigner))]
    public class CancellableDelayActivityV2 : AActivityV2, IEventActivity, IActivityEventListener<QueueEventArgs>
    {
        /// <summary>
        /// Target time of the delay. It stays MinValue until Execute copies it from When, and
        /// attribute, condition or user-supplied values later replace it before the timer is set.
        /// </summary>
        DateTime dueTime = DateTime.MinValue;
        /// <summary>
        /// True while the queue and timer subscription are in place; Subscribe returns early when
        /// it is set, and Unsubscribe clears it only after deleting the queue.
        /// </summary>
        bool initialized = false;

        /// <summary>
        /// Set to a new Guid in Initialize. It names the workflow queue, the timer subscription and
        /// the persisted rescheduling record alike.
        /// </summary>
        public static readonly DependencyProperty SubscriptionIDProperty = DependencyProperty.Register("SubscriptionID", typeof(Guid), typeof(CancellableDelayActivityV2));
        /// <summary>
        /// Registered as metadata, so When is fixed in the workflow definition rather than bound
        /// per instance.
        /// </summary>
        public static readonly DependencyProperty WhenProperty = DependencyProperty.Register("When", typeof(DiaryDueTime), typeof(CancellableDelayActivityV2), new PropertyMetadata(DependencyPropertyOptions.Metadata));

        [Browsable(false)]
        public Guid SubscriptionID
        {
            get { return (Guid)GetValue(SubscriptionIDProperty); }
            set { SetValue(SubscriptionIDProperty, value); }
        }

        [RefreshProperties(RefreshProperties.Repaint)]
        [Editor(typeof(DiaryDueTimeTypeEditor), typeof(UITypeEditor))]
        [Category("Information")]
        [Description("This is the interval, in days for which this Activity will delay.")]
        [DefaultValue(null)]
        public DiaryDueTime When
        {
            get { return ((DiaryDueTime)GetValue(WhenProperty)); }
            set { SetValue(WhenProperty, value); }
        }

        #region Constructor

        public CancellableDelayActivityV2()
        {
            InitializeComponent();
        }

        #endregion

        /// <summary>
        /// Availability is read from the configuration key cms.workflow.delay.activity, with true
        /// as the supplied default.
        /// </summary>
        public override bool IsEnabled
        {
            get
            {
                return CMS.Config.CMSConfigurationSettings.GetConfigBoolean("cms.workflow.delay.activity", true);
            }
        }

        #region Instance life cycle

        /// <summary>
        /// Gives each initialized instance a new SubscriptionID; any failure is logged and
        /// swallowed.
        /// </summary>
        protected override void Initialize(IServiceProvider provider)
        {
            try
            {
                base.Initialize(provider);
                SubscriptionID = Guid.NewGuid();
            }
            catch (Exception ex)
            {
                CMS.Business.Util.CMSLogger.Logger.Error(ex);
            }
        }

        /// <summary>
        /// Seeds dueTime from When before handing off to the base class; any exception closes the
        /// activity instead of faulting the workflow.
        /// </summary>
        protected override ActivityExecutionStatus Execute(ActivityExecutionContext context)
        {
            try
            {
                dueTime = When.CalculatedDueTime;

                return base.Execute(context);
            }
            catch (Exception ex)
            {
                CMS.Business.Util.CMSLogger.Logger.Error(ex);

                return ActivityExecutionStatus.Closed;
            }
        }

        /// <summary>
        /// Wraps the real logic so any exception is logged and the activity closes.
        /// </summary>
        protected override ActivityExecutionStatus ContinueAfterUserResolve(ActivityExecutionContext context)
        {
            try
            {
                return ContinueAfterUserResolveSafe(context);
            }
            catch (Exception ex)
            {
                CMS.Business.Util.CMSLogger.Logger.Error(ex);

                return ActivityExecutionStatus.Closed;
            }
        }

        /// <summary>
        /// Chooses the due-time source by When.Unit: attribute, condition, Ask, or otherwise the
        /// fixed interval already in dueTime. Every path except Ask ends in IntervalDefined; Ask
        /// stays Executing until AfterIntervalDefined gets an answer. Missing users or missing
        /// instance data close the activity without waiting.
        /// </summary>
        private ActivityExecutionStatus ContinueAfterUserResolveSafe(ActivityExecutionContext context)
        {
            List<CMS.Business.User.IUserInfo> users = Users;
            if (users == null || users.Count == 0)
            {
                return ActivityExecutionStatus.Closed;
            }

            // Get the WorkflowInstanceData associated with the Workflow currently executing
            WorkflowInstanceData instanceData = WorkflowInstanceDataManager.Instance.GetInstance(WorkflowInstanceId);
            if (instanceData == null)
            {
                return ActivityExecutionStatus.Closed;
            }

            string dueUnit = When.Unit;
            if (DiaryDueTime.DueOnAttribute(dueUnit))
            {
                // Attribute units compute a base date from the source object, and the first user's
                // timezone shapes the final time.
                DateTime due = DiaryDueTime.CalculateDueTime(SourceObjectBroker.Broker.Obtain<IDataDrivenInfo>(instanceData.SourceObject), dueUnit, instanceData.InstanceId);
                // A value at or below DateTimeUtil.MIN_VALUE means the attribute gave no usable
                // date, and the code falls through to asking users. For example, an empty due-date
                // attribute turns the activity into an Ask delay.
                if (due > DateTimeUtil.MIN_VALUE)
                {
                    dueTime = DiaryDueTime.CalculateDueTimeOnAttribute(When, instanceData, due, users[0].Timezone);

                    return this.IntervalDefined(context);
                }
                else
                {
                    dueUnit = "Ask";
                }
            }
            else if (DiaryDueTime.DueOnCondition(dueUnit))
            {
                // Condition units have no fallback: whatever the calculation returns becomes
                // dueTime.
                dueTime = DiaryDueTime.CalculateDueTimeOnCondition(When, instanceData, users[0].Timezone, instanceData.InstanceId);

                return this.IntervalDefined(context);
            }

            // Keep it simple - now it is time to use the Task based implementation of DelayActivity
            // This is what will appear within 'Task Assignments' and can be confirmed or revised by the user

            if (string.Compare(dueUnit, "Ask", true) == 0)
            {
                // Title and Description go through text substitution against the source object.
                // Element 0 becomes the request header and element 1 the reminder text, so the
                // list order matters.
                List<string> list = new List<string> { Title, Description };

                list = DocumentLibraryUtil.Instance.TextSubstitution(instanceData.SourceObject, list);

                string header = list[0];
                string reminderMessage = list[1];

                // Issue an Activity Request to effect a TaskActivity within the Task system
                foreach (CMS.Business.User.IUserInfo user in users)
                {
                    // One request goes to each resolved user, all sharing broadcastId when
                    // Broadcast is on, and each is confirmed with AfterIntervalDefined as its
                    // reply handler.
                    IActivityRequestInfo request = new DelayActivityIntervalResolveRequest(UidGenerater.Instance.Next, header, this.WorkflowInstanceId, instanceData.SourceObject, Broadcast, broadcastId, user);

                    // Issue the Activity Request directly to the Data Server ...
                    if (!WorkflowInstanceDataManager.Instance.IssueRequest(this, request, reminderMessage))
                    {
                        // If any request cannot be issued, the whole activity closes, even when
                        // earlier users were already sent theirs.
                        return ActivityExecutionStatus.Closed;
                    }

                    ActivityExecutionStatus status = ConfirmRequest(context, request, new EventHandler<QueueEventArgs>(AfterIntervalDefined));

                    // A non-Executing status from ConfirmRequest ends the loop and is returned as
                    // the activity's status.
                    if (status != ActivityExecutionStatus.Executing)
                    {
                        return status;
                    }
                }

                // We remain Executing until the Activity Requests are finishd above
                return ActivityExecutionStatus.Executing;
            }

            // Units that are not attribute, condition or Ask use the dueTime set in Execute from
            // When.CalculatedDueTime.
            return this.IntervalDefined(context);
        }

        /// <summary>
        /// Receives a user's answer to an Ask request. The reply queue is removed before
        /// IntervalDefined runs, and the answer becomes dueTime, so a reply naming a past time
        /// closes the delay at once.
        /// </summary>
        private void AfterIntervalDefined(object sender, QueueEventArgs e)
        {
            try
            {
                ActivityExecutionContext context = (ActivityExecutionContext)sender;
                WorkflowQueue requestQueue = GetQueue(context, e.QueueName);

                // Perhaps not terminal, something might respond later
                if (requestQueue == null)
                {
                    CMS.Business.Util.CMSLogger.Logger.Error("It was not possible to get the Queue " + e.QueueName);
                    context.CloseActivity();
                    return;
                }

                // Only one item is taken; anything that is not an IActivityRequestInfo closes the
                // activity once the queue has been removed.
                IActivityRequestInfo request = requestQueue.Dequeue() as IActivityRequestInfo;

                // NOTE must remove the queue, else the subsequent code to subscribe to a timer fails - request gets re-queued
                RemoveQueue(context, e.QueueName);

                if (request == null)
                {
                    context.CloseActivity();
                    return;
                }

                // The user's answer arrives as request.Result; an unparseable value is logged and
                // closes the activity.
                try
                {
                    dueTime = Convert.ToDateTime(request.Result);
                }
                catch (Exception ex)
                {
                    CMS.Business.Util.CMSLogger.Logger.Error(ex);
                    context.CloseActivity();
                    return;
                }

                // This runs as an event handler rather than from Execute, so a Closed result must
                // become an explicit CloseActivity call. An Executing result leaves the timer and
                // cancel task waiting.
                if (IntervalDefined(context) != ActivityExecutionStatus.Executing)
                {
                    context.CloseActivity();
                    return;
                }

                return;
            }
            catch (Exception ex)
            {
                // Exceptions here are only logged; the activity stays in whatever state it had
                // reached.
                CMS.Business.Util.CMSLogger.Logger.Error(ex);
            }
        }

        /// <summary>
        /// Starts or skips the wait for the current dueTime. Delay.Reached is reset to False first,
        /// so a later cancel leaves it False while expiry sets it True. Users must hold at least
        /// one entry, because the reminder and the request use Users[0].
        /// </summary>
        protected ActivityExecutionStatus IntervalDefined(ActivityExecutionContext context)
        {
            try
            {
                // Get the WorkflowInstanceData associated with the Workflow currently executing
                WorkflowInstanceData instanceData = WorkflowInstanceDataManager.Instance.GetInstance(WorkflowInstanceId);
                if (instanceData == null)
                {
                    return ActivityExecutionStatus.Closed;
                }

                instanceData.Attributes["Delay.Reached"] = Boolean.FalseString;

                // If the specified delay has already passed then Close and continue executing
                if (dueTime.ToUniversalTime() < DateTime.UtcNow)
                {
                    // A time already past removes any earlier subscription before closing. For
                    // example, a dueTime of yesterday closes with Delay.Reached True and no timer.
                    if (initialized)
                    {
                        Unsubscribe(context, this);
                    }

                    instanceData.Attributes["Delay.Reached"] = Boolean.TrueString;

                    return ActivityExecutionStatus.Closed;
                }

                // Make ourselves subscribe to the quing service
                Subscribe(context, this);

                // The timer is already subscribed here, so a failure to issue the cancel task is
                // only logged and the delay still runs to its due time.
                try
                {
                    // Issue an ExternalTask to be presented to the relevant user
                    // - if he cancels then it cancels the delay and everything continues onwards
                    List<string> list = new List<string> { Title, Description };

                    list = DocumentLibraryUtil.Instance.TextSubstitution(instanceData.SourceObject, list);

                    string header = list[0];
                    string reminderMessage = list[1];
                    // The reminder, titled Cancel plus the header, is due at dueTime and owned by
                    // the instance owner. OnEvent later moves or deletes it by finding the
                    // TaskActivityWaitRequestInfo issued here.
                    ReminderInfo reminder = new ReminderInfo(ReminderInfo.INVALID_REMINDER_ID, String.Format("Cancel {0}", list[0]), dueTime, list[1], instanceData.InstanceOwner, Users[0], ReminderStatus.Unhandled, instanceData.SourceObject);
                    IActivityRequestInfo request = new TaskActivityWaitRequestInfo(UidGenerater.Instance.Next, "Cancel", this.WorkflowInstanceId, instanceData.SourceObject, Broadcast, broadcastId, Users[0]);

                    // Issue the Activity Request to the Data Server ...
                    if (!WorkflowInstanceDataManager.Instance.IssueRequest(this, request, reminder))
                    {
                        // It was not possible to issue the Activity Request to the Data Server ... the WorkflowInstance cannot execute
                        return ActivityExecutionStatus.Closed;
                    }

                    // A reply to this task means the user cancelled; DelayCancelled handles it.
                    ActivityExecutionStatus status = ConfirmRequest(context, request, new EventHandler<QueueEventArgs>(DelayCancelled));

                    if (status != ActivityExecutionStatus.Executing)
                    {
                        return status;
                    }
                }
                catch (Exception ex)
                {
                    CMS.Business.Util.CMSLogger.Logger.Error(ex);
                }

                // Remain in the Executing state until the timer routine reaches the specified time and fires the OnEvent() routine with no task response (terminate the Delay)
                return ActivityExecutionStatus.Executing;
            }
            catch (Exception ex)
            {
                CMS.Business.Util.CMSLogger.Logger.Error(ex);

                return ActivityExecutionStatus.Closed;
            }
        }
        /// <summary>
        /// Removes the queue and timer after the base cancel, and always reports Closed, even when
        /// an exception is logged.
        /// </summary>
        protected override ActivityExecutionStatus Cancel(ActivityExecutionContext context)
        {
            try
            {
                base.Cancel(context);

                Unsubscribe(context, this);

                return ActivityExecutionStatus.Closed;
            }
            catch (Exception ex)
            {
                CMS.Business.Util.CMSLogger.Logger.Error(ex);

                return ActivityExecutionStatus.Closed;
            }
        }

        #endregion

        #region IActivityEventListener<QueueEventArgs> implementation

        /// <summary>
        /// The queue name is the SubscriptionID, which is also the timer subscription's ID. The
        /// workflow runtime delivers an expired timer subscription to the queue of that name, which
        /// is how the timer reaches OnEvent.
        /// </summary>
        [Browsable(false)]
        public IComparable QueueName
        {
            get { return SubscriptionID; }
        }

        // This subscription facility is used when we need to wait until a certain event occours (timer event expires)

        public void Subscribe(ActivityExecutionContext context, IActivityEventListener<QueueEventArgs> parentEventHandler)
        {
            try
            {
                // Subscribe does nothing while already subscribed. Callers that need a fresh
                // timer, such as OnEvent when rescheduling, call Unsubscribe first to clear the
                // flag.
                if (initialized)
                {
                    return;
                }

                WorkflowInstanceData data = WorkflowInstanceDataManager.Instance.GetInstance(this.WorkflowInstanceId);
                if (data == null)
                {
                    context.CloseActivity();
                    return;
                }

                initialized = true;
                WorkflowQueue queue = GetQueue(context, QueueName);
                if (queue == null)
                {
                    context.CloseActivity();
                    return;
                }

                // Registering under QualifiedName routes every queue item, whether a timer or a
                // data update, to the listener passed in; the calls in this class always pass
                // this.
                queue.RegisterForQueueItemAvailable(parentEventHandler, this.QualifiedName);

                // AddTimerSubscription converts dueTime to UTC itself.
                AddTimerSubscription(SubscriptionID, WorkflowInstanceId, dueTime);

                IUserInfo user = WorkflowInstanceDataManager.Instance.GetUser(this);
                DateTime userWhenResume = DateTimeUtil.ToUserTime(dueTime, user);
                // A due date on the maximum UTC date is shown as Infinity; any other time is shown
                // in the user's own timezone.
                string friendlyResumeTime = (dueTime.Date == DateTimeUtil.MaxValueUtc.Date ? "Infinity" : DateTimeUtil.ToString(userWhenResume, true));

                // For condition units with no real date, the condition text replaces Infinity,
                // falling back to Infinity when that text is blank.
                if (DiaryDueTime.DueOnCondition(When.Unit) && dueTime.Date == DateTimeUtil.MaxValueUtc.Date)
                {
                    friendlyResumeTime = DiaryDueTime.DueCondition(When.Unit);
                    if (string.IsNullOrWhiteSpace(friendlyResumeTime))
                    {
                        friendlyResumeTime = "Infinity";
                    }
                }

                TrackData(new UserActionTrackData(data.InstanceOwner, Name, Title, string.Format("Waiting until '{0}' to resume.", friendlyResumeTime)));

                // Support for Attribute based or Condition based due times - save data so as to support timer re-calculation
                if (DiaryDueTime.DueOnAttribute(When.Unit) || DiaryDueTime.DueOnCondition(When.Unit))
                {
                    // The saved dueTime is what OnEvent reads back as the old due time when it
                    // compares after a data change.
                    DelayActivityQueuePersistence.Instance.Save(data.SourceObject.ID, data.InstanceId, SubscriptionID, dueTime);
                }
            }
            catch (Exception ex)
            {
                CMS.Business.Util.CMSLogger.Logger.Error(ex);
            }
        }

        public void Unsubscribe(ActivityExecutionContext parentContext, IActivityEventListener<QueueEventArgs> parentEventHandler)
        {
            try
            {
                // The persisted rescheduling record is deleted first and unconditionally, even
                // when no queue exists.
                DelayActivityQueuePersistence.Instance.Delete(SubscriptionID);

                WorkflowQueuingService qService = parentContext.GetService<WorkflowQueuingService>();
                WorkflowQueue queue = null;

                try
                {
                    // GetWorkflowQueue throws InvalidOperationException when no queue has that
                    // name, and that case is treated as already unsubscribed.
                    queue = qService.GetWorkflowQueue(this.QueueName);
                }
                catch (InvalidOperationException)
                {
                }

                // The timer is removed and the flag cleared only when a queue was found.
                if (queue != null)
                {
                    // Pending items are drained so none remain when the queue is deleted.
                    while (queue.Count > 0)
                        queue.Dequeue();

                    RemoveTimerSubscription(SubscriptionID);

                    queue.UnregisterForQueueItemAvailable(parentEventHandler);
                    qService.DeleteWorkflowQueue(this.QueueName);

                    initialized = false;
                }
            }
            catch (Exception ex)
            {
                CMS.Business.Util.CMSLogger.Logger.Error( ex);
            }
        }

        /// <summary>
        /// Handles every item on the subscription queue. A timer item, or any item that is not an
        /// IDataDrivenInfo, ends the delay: the reminder is deleted, Delay.Reached is set True and
        /// the activity closes. An IDataDrivenInfo item means the source object changed, and the
        /// due time is recomputed.
        /// </summary>
        public void OnEvent(object sender, QueueEventArgs e)
        {
            try
            {
                // Items that arrive after the activity has left Executing are ignored and left on
                // the queue.
                if (ExecutionStatus != ActivityExecutionStatus.Executing)
                {
                    return;
                }

                ActivityExecutionContext context = (ActivityExecutionContext)sender;
                WorkflowQueue queue = this.GetQueue(context, e.QueueName);

                if (queue == null)
                {
                    CMS.Business.Util.CMSLogger.Logger.Error("It was not possible to get the Queue " + e.QueueName);
                    context.CloseActivity();
                    return;
                }

                WorkflowInstanceData data = WorkflowInstanceDataManager.Instance.GetInstance(this.WorkflowInstanceId);
                object item = queue.Dequeue();

                // A change in the parent object may cause the due time to be changed - support this
                if (item is IDataDrivenInfo)
                {
                    // The comparison baseline is the persisted time, which Subscribe saves only
                    // for attribute or condition units.
                    DateTime oldDueTime = DelayActivityQueuePersistence.Instance.DueTime(SubscriptionID);
                    DateTime newDueTime = oldDueTime;

                    if (DiaryDueTime.DueOnCondition(When.Unit))
                    {
                        newDueTime = DiaryDueTime.CalculateDueTimeOnCondition(When, data, newDueTime, data.InstanceOwner.Timezone, data.InstanceId);
                    }
                    else if (DiaryDueTime.DueOnAttribute(When.Unit))
                    {
                        IDataDrivenAttribute dueAttribute = EntityUtil.GetAttribute(DiaryDueTime.DueAttribute(When.Unit), (IDataDrivenInfo)item);
                        // An update whose object lacks the due attribute is ignored, and the
                        // current timer stays in place.
                        if (dueAttribute == null)
                        {
                            return;
                        }

                        DateTime due = DiaryDueTime.CalculateDueTime((IDataDrivenInfo)item, When.Unit, data.InstanceId);
                        // If the attribute gives no usable date, newDueTime keeps the persisted
                        // value.
                        if (due > DateTimeUtil.MIN_VALUE)
                        {
                            newDueTime = DiaryDueTime.CalculateDueTimeOnAttribute(When, data, due, data.InstanceOwner.Timezone);
                        }
                    }

                    // Converts to local time so the value can be compared with the persisted value
                    // and DateTime.Now. For example, 10:00 UTC in a UTC+2 zone becomes 12:00
                    // local.
                    if (newDueTime.Kind == DateTimeKind.Utc)
                    {
                        newDueTime = newDueTime.ToLocalTime();
                    }

                    // An unchanged due time needs no rescheduling.
                    if (newDueTime == oldDueTime)
                    {
                        return;
                    }

                    // A new time that has already passed ends the delay at once, as a timer expiry
                    // would.
                    if (newDueTime <= DateTime.Now)
                    {
                        Unsubscribe(context, this);

                        if (data != null)
                        {
                            data.Attributes["Delay.Reached"] = Boolean.TrueString;
                        }

                        context.CloseActivity();
                        return;
                    }

                    TrackData(new UserActionTrackData(data.InstanceOwner, Name, Title, string.Format("Rescheduling based on {0} update", DiaryDueTime.DueAttribute(When.Unit))));

                    // dueTime must be updated before Subscribe, which reads it for the timer and
                    // the persisted record.
                    dueTime = newDueTime;

                    // Unsubscribe clears initialized, so Subscribe registers a new queue and timer
                    // for the new time instead of returning early.
                    Unsubscribe(context, this);
                    Subscribe(context, this);

                    // The Reminder is registered within cmsTask, because we represent our progress as a task - reschedule it
                    try
                    {
                        // Remove any reference to what we are about to delete within any ActivityRequest
                        foreach (IActivityRequestInfo request in data.Requests)
                        {
                            // Only the first TaskActivityWaitRequestInfo that has a reminder is
                            // updated; its time moves to newDueTime on behalf of Users[0].
                            if (request is TaskActivityWaitRequestInfo)
                            {
                                ReminderInfo reminder = WorkflowInstanceDataManager.Instance.TaskSession.GetReminder(request);
                                if (reminder != null)
                                {
                                    reminder.When = newDueTime;

                                    WorkflowInstanceDataManager.Instance.TaskSession.UpdateReminder(reminder, Users[0]);
                                    break;
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        CMS.Business.Util.CMSLogger.Logger.Error(ex);
                    }
                }
                else
                {
                    // On timer expiry the subscription is torn down first, then the reminder is
                    // deleted and the activity closes.
                    Unsubscribe(context, this);

                    // Delete the Reminder registered within cmsTask, because this is terminated - timer calls seems to oocur too soon!!!!
                    try
                    {
                        // Remove any reference to what we are about to delete within any ActivityRequest
                        foreach (IActivityRequestInfo request in data.Requests)
                        {
                            if (request is TaskActivityWaitRequestInfo)
                            {
                                ReminderInfo reminder = WorkflowInstanceDataManager.Instance.TaskSession.GetReminder(request);
                                if (reminder != null)
                                {
                                    // Deletes the first reminder found for a
                                    // TaskActivityWaitRequestInfo, then stops looking.
                                    WorkflowInstanceDataManager.Instance.TaskSession.DeleteReminder(reminder, false, Users[0]);
                                    break;
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        CMS.Business.Util.CMSLogger.Logger.Error( ex);
                    }

                    if (data != null)
                    {
                        data.Attributes["Delay.Reached"] = Boolean.TrueString;
                    }

                    context.CloseActivity();
                }
            }
            catch (Exception ex)
            {
                CMS.Business.Util.CMSLogger.Logger.Error(ex);
            }
        }

        /// <summary>
        /// Handles the reply to the cancel task issued in IntervalDefined. It records who
        /// cancelled, removes the timer and queue, and closes without setting Delay.Reached, which
        /// IntervalDefined left as False.
        /// </summary>
        private void DelayCancelled(object sender, QueueEventArgs e)
        {
            try
            {
                ActivityExecutionContext context = (ActivityExecutionContext)sender;
                WorkflowQueue requestQueue = GetQueue(context, e.QueueName);

                // Perhaps not terminal, something might respond later
                if (requestQueue == null)
                {
                    CMS.Business.Util.CMSLogger.Logger.Error("It was not possible to get the Queue " + e.QueueName);
                    context.CloseActivity();
                    return;
                }

                WorkflowInstanceData data = WorkflowInstanceDataManager.Instance.GetInstance(WorkflowInstanceId);
                if (data == null)
                {
                    context.CloseActivity();
                    return;
                }

                IActivityRequestInfo request = requestQueue.Dequeue() as IActivityRequestInfo;
                if (request == null)
                {
                    context.CloseActivity();
                    return;
                }

                // The tracked entry names Users[0], so at least one resolved user is required
                // here.
                TrackData(new UserActionTrackData(Users[0], Name, Title, string.Format("Cancelled by {0}", Users[0].FriendlyName)));

                Unsubscribe(context, this);
                context.CloseActivity();

                return;
            }
            catch (Exception ex)
            {
                CMS.Business.Util.CMSLogger.Logger.Error( ex);
            }
        }

        /// <summary>
        /// Timer subscriptions live in the collection held on the root activity, so the walk climbs
        /// Parent links to the top. expiresAt is stored in UTC; for example, 12:00 local in UTC+2
        /// becomes 10:00 UTC.
        /// </summary>
        private void AddTimerSubscription(Guid subscriptionId, Guid workflowInstanceId, DateTime expiresAt)
        {
            Activity root = this;
            while (root.Parent != null)
            {
                root = root.Parent;
            }
            TimerEventSubscriptionCollection collection = (TimerEventSubscriptionCollection)root.GetValue(TimerEventSubscriptionCollection.TimerCollectionProperty);
            TimerEventSubscription timerSubscription = new TimerEventSubscription(subscriptionId, workflowInstanceId, expiresAt.ToUniversalTime());
            collection.Add(timerSubscription);
        }

        /// <summary>
        /// Removes by the same Guid that AddTimerSubscription used, again through the root
        /// activity's collection.
        /// </summary>
        private void RemoveTimerSubscription(Guid subscriptionId)
        {
            Activity root = this;
            while (root.Parent != null)
            {
                root = root.Parent;
            }
            TimerEventSubscriptionCollection collection = (TimerEventSubscriptionCollection)root.GetValue(TimerEventSubscriptionCollection.TimerCollectionProperty);
            collection.Remove(subscriptionId);
        }
        #endregion

        /// <summary>
        /// Defaults When to zero units of Ask, so a new activity asks users for its due time until
        /// it is configured otherwise.
        /// </summary>
        private void InitializeComponent()
        {
            toolboxName = "Delay (Cancellable)";
            Title = toolboxName;

            When = new DiaryDueTime(0, "Ask");
        }
    }

    /// <summary>
    /// Design-time checks for the cancellable delay. Like the call-log validator, it inspects only
    /// activities that have a parent and appends to the base errors.
    /// </summary>
    public class CancellableDelayActivityValidatorV2 : ActivityValidator
    {
        public override ValidationErrorCollection Validate(ValidationManager manager, Object obj)
        {
            if (manager == null)
            {
                throw new ArgumentNullException("manager");
            }

            if (obj == null)
            {
                throw new ArgumentNullException("obj");
            }

            CancellableDelayActivityV2 activity = obj as CancellableDelayActivityV2;

            if (activity == null)
            {
                throw new ArgumentException("This validator can only be used by the CancellableDelayActivity", "obj");
            }

            ValidationErrorCollection childValidationErrors = base.Validate(manager, obj);

            if (activity.Parent != null)
            {
                // When is required
                if (activity.When == null)
                {
                    childValidationErrors.Add(new ValidationError(String.Format("{0} - A Delay Activity must have a valid Interval.", activity.Title), 0));
                }

                // Unit is required
                if (activity.When == null || String.IsNullOrEmpty(activity.When.Unit))
                {
                    // A null When fails both this check and the one above, so it reports two
                    // errors.
                    childValidationErrors.Add(new ValidationError(String.Format("{0} - A Delay Activity must have a valid Unit.", activity.Title), 0));
                }

                // User must be defined if required as configured setting
                if (CMS.Config.CMSConfigurationSettings.GetConfigBoolean("cms.workflow.strict.user", false))
                {
                    // The user requirement applies only when cms.workflow.strict.user is set, with
                    // false as its default.
                    if (String.IsNullOrEmpty(activity.User))
                    {
                        childValidationErrors.Add(new ValidationError(String.Format("{0} - A Delay Activity must be associated with a user to perform the Delay.", activity.Title), 0));
                    }
                }
                if (activity.Broadcast && activity.Automatic)
                {
                    childValidationErrors.Add(new ValidationError(String.Format("{0} - Broadcast cannot be used in conjunction with Automatic.", activity.Title), 0));
                }
                if (activity.Broadcast && activity.UserAttribute != null && !String.IsNullOrEmpty(activity.UserAttribute.Attribute))
                {
                    childValidationErrors.Add(new ValidationError(String.Format("{0} - Broadcast cannot be used in conjunction with User Attribute.", activity.Title), 0));
                }
                if (activity.Broadcast && !String.IsNullOrEmpty(activity.UserName))
                {
                    childValidationErrors.Add(new ValidationError(String.Format("{0} - Broadcast cannot be used in conjunction with User Name.", activity.Title), 0));
                }
                if (!String.IsNullOrEmpty(activity.UserName) && activity.UserAttribute != null && !String.IsNullOrEmpty(activity.UserAttribute.Attribute))
                {
                    childValidationErrors.Add(new ValidationError(String.Format("{0} - User Attribute cannot be used in conjunction with User Name.", activity.Title), 0));
                }
                // The unit comparison ignores case, so ask and Ask both allow Broadcast. A null
                // When skips this check, since the checks above already report it.
                if (activity.Broadcast && activity.When != null && String.Compare(activity.When.Unit, "Ask", true) != 0)
                {
                    childValidationErrors.Add(new ValidationError(String.Format("{0} - Broadcast feature is only appropriate for a Delay when unit is 'Ask'.", activity.Title), 0));
                }
            }

            return childValidationErrors;
        }
    }
}

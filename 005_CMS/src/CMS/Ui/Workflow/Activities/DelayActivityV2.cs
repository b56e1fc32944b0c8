using System;
using System.Collections.Generic;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Design;
using System.Workflow.Runtime;
using System.Workflow.Activities;
using System.Drawing.Design;
using System.ComponentModel;
using CMS.Config;
using CMS.Ui.Workflow.Editors;
using CMS.Data.Workflow;
using CMS.Business.Workflow;
using CMS.Business.Workflow.Requests;
using CMS.Business.User;
using CMS.Business.Workflow.Activities;
using CMS.Business.Util;
using CMS.Business.DataDriven;
using System.Linq;
using CMS.Business.DataDriven.Archive;
using CMS.Business.Doc;
using CMS.Business.Search;

namespace CMS.Ui.Workflow.Activities
{
	/// <summary>
	/// Sets up a number of days delay to take effect as an activity.
	/// </summary>
	[ToolboxItem(typeof(ActivityToolboxItem))]
	[System.Workflow.ComponentModel.Compiler.ActivityValidator(typeof(DelayActivityValidatorV2))] 
	[Designer(typeof(DelayActivityDesigner))]
	public class DelayActivityV2
	:
	AActivityV2,
	IEventActivity,
	IActivityEventListener<QueueEventArgs>
	{
        #region public DelayActivity()

        public DelayActivityV2()
        {
            InitializeComponent();
        }

        #endregion

        #region public override bool IsSupported( CMS.Business.DataDriven.IDDInfoDescriptor sourceObject, ref List<string> messages )

        public override bool IsSupported(CMS.Business.DataDriven.IDDInfoDescriptor sourceObject, ref List<string> messages)
        {
            return true;
        }

        #endregion

        #region public override List<Type> Ancestry { get; }

        [Browsable(false)]
        public override List<Type> Ancestry
        {
            get
            {
                List<Type> classes = base.Ancestry;
                classes.Add(typeof(DelayActivity));
                return classes;
            }
        }

        #endregion

        #region public override bool IsEnabled { get; }

        /// <summary>
        /// Read from configuration on every access; when the setting is missing, the activity
        /// defaults to enabled.
        /// </summary>
        public override bool IsEnabled
        {
            get
            {
                return CMSConfigurationSettings.GetConfigBoolean("cms.workflow.delay.activity", true);
            }
        }

        #endregion

        #region protected override void Initialize( IServiceProvider provider )

        /// <summary>
        /// A fresh SubscriptionID per initialization keys both the workflow queue and the timer
        /// subscription, so two delays in one workflow never share a queue.
        /// </summary>
        protected override void Initialize(IServiceProvider provider)
        {
            try
            {
                base.Initialize(provider);
                SubscriptionID = Guid.NewGuid();
            }
            catch (Exception exp)
            {
                CMSLogger.Logger.Error(exp);
            }
        }

        #endregion


        #region protected override ActivityExecutionStatus Execute( ActivityExecutionContext context )

        /// <summary>
        /// Failures are logged and the activity closes, so a bad due time lets the workflow
        /// continue instead of faulting.
        /// </summary>
        protected override ActivityExecutionStatus Execute(ActivityExecutionContext context)
        {
            try
            {
                // STEP 1) Calculate the amount of time to delay

                dueTime = this.When.CalculatedDueTime;

                // STEP 2) Basic activity-level processing
                return base.Execute(context);
            }

            catch (Exception exp)
            {
                CMSLogger.Logger.Error(exp);
                return ActivityExecutionStatus.Closed;
            }
        }

        #endregion

        #region protected override ActivityExecutionStatus ContinueAfterUserResolve( ActivityExecutionContext context )

        protected override ActivityExecutionStatus ContinueAfterUserResolve(ActivityExecutionContext context)
        {
            try
            {
                return ContinueAfterUserResolveSafe(context);
            }
            catch (Exception exp)
            {
                CMSLogger.Logger.Error(exp);
                return ActivityExecutionStatus.Closed;
            }
        }

        /// <summary>
        /// Chooses a due-date source in this order: record attribute, then condition, then asking
        /// the users, else the fixed interval already computed in Execute.
        /// </summary>
        private ActivityExecutionStatus ContinueAfterUserResolveSafe(ActivityExecutionContext context)
        {
            IList<IUserInfo> users = this.Users;

            // With no resolved users, nothing can be asked and no timezone is known, so the delay
            // ends at once.
            if (users == null || users.Count == 0)
                return ActivityExecutionStatus.Closed;

            // STEP 3.b) Confirm the interval, if specified to do so by configuration
            WorkflowInstanceData data = WorkflowInstanceDataManager.Instance.GetInstance(WorkflowInstanceId);
            if (data == null)
                return ActivityExecutionStatus.Closed;

            string unit = this.When.Unit;

            if (DiaryDueTime.DueOnAttribute(unit))
            {
                // Dates caught by the attribute are calculated in the DataManager's timezone
                DateTime attributeDue = DiaryDueTime.CalculateDueTime(SourceObjectBroker.Broker.Obtain<IDataDrivenInfo>(data.SourceObject), unit, data.InstanceId);

                // An attribute with no usable date falls back to asking the users rather than
                // ending the delay.
                if (attributeDue > DateTimeUtil.MIN_VALUE)
                {
                    // Reworked to be offset here
                    dueTime = DiaryDueTime.CalculateDueTimeOnAttribute(this.When, data, attributeDue, users[0].Timezone);
                    return IntervalDefined(context);
                }

                unit = "Ask";
            }
            else if ( DiaryDueTime.DueOnCondition( unit ) )
            {
                dueTime = DiaryDueTime.CalculateDueTimeOnCondition( this.When, data, users[0].Timezone, data.InstanceId );

                return IntervalDefined( context );
            }

            // Case-insensitive, so "ask" and "ASK" also prompt the users.
            if (String.Compare(unit, "Ask", true) == 0)
            {
                // Ok, the user should participate in setting up the interval.
                // In order to process this request in a unified fashion, we issue
                // a request for an Interval Date/Time to resolve (no timezone, user's timezone is used)
                // (though format is configurable by the Portal/App)
                // However, note that duration still contains interval details

                #region Resolve an Interval with the Managers

                // Managers resolution
                List<string> values = new List<string> { Title, Description };
                // The title becomes the prompt and the description the question, after text
                // substitution against the source record.
                values = DocumentLibraryUtil.Instance.TextSubstitution(data.SourceObject, values);
                string prompt = values[0], question = values[1];

                // One request per user; if any request cannot be issued or confirmed, the loop
                // stops and the earlier requests stay outstanding.
                foreach (var user in users)
                {
                    // Issue a new request for resolving the date/time through a MANAGER (same request type is used)
                    IActivityRequestInfo intervalResolveRequest = new DelayActivityIntervalResolveRequest(UidGenerater.Instance.Next, prompt, WorkflowInstanceId, data.SourceObject, this.Broadcast, this.broadcastId, user);
                    if (!WorkflowInstanceDataManager.Instance.IssueRequest(this, intervalResolveRequest, question))
                        return ActivityExecutionStatus.Closed;

                    ActivityExecutionStatus result = ConfirmRequest(context, intervalResolveRequest, AfterIntervalDefined);

                    if (result != ActivityExecutionStatus.Executing)
                        return result;
                }

                // Stays Executing until a user's answer arrives in AfterIntervalDefined.
                return ActivityExecutionStatus.Executing;

                #endregion
            }

            return IntervalDefined(context);
        }

		/// <summary>
		/// Handles a user's answer to the due-date prompt. The queue is removed before the answer
		/// is used, so each request is consumed only once.
		/// </summary>
		private void AfterIntervalDefined(object sender, QueueEventArgs e)
		{
			try
			{
				// Fetch request
				ActivityExecutionContext context = sender as ActivityExecutionContext;
				WorkflowQueue queue = GetQueue(context, e.QueueName);
				if (queue == null)
				{
					CMSLogger.Logger.Error("It was not possible to get the Queue " + e.QueueName);

					// Treat this as a resolve issue
					context.CloseActivity();

					return;
				}

				// A result that will not convert to a DateTime is logged and the activity closes,
				// so the workflow continues.
				IActivityRequestInfo requestable = queue.Dequeue() as IActivityRequestInfo;
				RemoveQueue(context, e.QueueName);

				if (requestable == null)
				{
					// For in-process workflow instances, the underlying request just might be null as expected
					// when the instance is "threaded" on sleep and set as an exception.
					context.CloseActivity();
					return;
				}

				// Set interval
				try
				{
					this.dueTime = Convert.ToDateTime(requestable.Result);
				}
				catch (Exception exp)
				{
					CMSLogger.Logger.Error(exp);
					context.CloseActivity();
					return;
				}

				if (this.IntervalDefined(context) != ActivityExecutionStatus.Executing)
				{
					context.CloseActivity();
					return;
				}
			}
			catch (Exception exp)
			{
				CMSLogger.Logger.Error(exp);
			}
		}

        #endregion

        #region protected ActivityExecutionStatus IntervalDefined( ActivityExecutionContext context )

        /// <summary>
        /// Just to break methodology
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        protected ActivityExecutionStatus IntervalDefined(ActivityExecutionContext context)
        {
            try
            {
                WorkflowInstanceData instance = WorkflowInstanceDataManager.Instance.GetInstance(this.WorkflowInstanceId);

                if (instance == null)
                    return ActivityExecutionStatus.Closed;

                instance.Attributes["Delay.Reached"] = Boolean.FalseString;

				// A due time in the past ends the delay at once without registering a timer;
				// Unsubscribe is needed only if an earlier subscription is still live.
				if (dueTime.ToUniversalTime() < DateTime.UtcNow)
				{
					if (this.initialized)
						Unsubscribe(context, this);

					instance.Attributes["Delay.Reached"] = Boolean.TrueString;
					
					return ActivityExecutionStatus.Closed;
				}

				// Subscribe returns early when already initialized, so calling this twice never
				// registers a second timer.
				Subscribe(context, this);

				return ActivityExecutionStatus.Executing;
            }
            catch (Exception exp)
            {
                CMSLogger.Logger.Error(exp);
                return ActivityExecutionStatus.Closed;
            }
        }

        #endregion

        #region protected override ActivityExecutionStatus Cancel( ActivityExecutionContext context )

        /// <summary>
        /// Removes the queue, the timer and any persisted due time, so a cancelled delay never
        /// fires later.
        /// </summary>
        protected override ActivityExecutionStatus Cancel(ActivityExecutionContext context)
        {
            try
            {
                base.Cancel(context);

                Unsubscribe(context, this);

                return ActivityExecutionStatus.Closed;
            }
            catch (Exception exp)
            {
                CMSLogger.Logger.Error(exp);
                return ActivityExecutionStatus.Closed;
            }
        }

        #endregion


        #region public IComparable QueueName

        /// <summary>
        /// The qualified name of the queue to subscribe to, which can
        /// be used as a key to locate the workflow queue.
        /// </summary>
		[Browsable(false)]
        public IComparable QueueName
        {
            get
            {
                return this.SubscriptionID;
            }
        }

        #endregion

        #region public void Subscribe( ActivityExecutionContext context, IActivityEventListener<QueueEventArgs> parentEventHandler )

        /// <summary>
        /// Registers the queue listener and the root timer for dueTime. The initialized flag keeps
        /// this from running twice until Unsubscribe clears it.
        /// </summary>
        public void Subscribe(ActivityExecutionContext context, IActivityEventListener<QueueEventArgs> parentEventHandler)
        {
            try
            {
                if (this.initialized)
                    return;

				// STEP 0) Retrieve the instance data
                WorkflowInstanceData instance = WorkflowInstanceDataManager.Instance.GetInstance( this.WorkflowInstanceId );
               
                if (instance == null)
                {
                    context.CloseActivity();
                    return;
                }

                // Set before the queue is fetched, so a failure below still blocks a second
                // Subscribe until Unsubscribe runs.
                this.initialized = true;

                #region Queue Setup

                // STEP 1) Fetch the workflow queue and listen for events
                WorkflowQueue queue = GetQueue(context, this.QueueName);
				if (queue == null)
				{
					context.CloseActivity();
					return;
				}
                queue.RegisterForQueueItemAvailable(parentEventHandler, this.QualifiedName);

                // STEP 2) Setup our timer subscription in our parent collection
                AddTimerSubscription(this.SubscriptionID, this.WorkflowInstanceId, this.dueTime);

                #endregion

                #region Tracking

                // STEP 3) Tracking
                IUserInfo user = WorkflowInstanceDataManager.Instance.GetUser(this);
                // Relabels the stored ticks as local time without shifting them, then converts to
                // the user's timezone for the tracking message.
                DateTime localDue = new DateTime(this.dueTime.Ticks, DateTimeKind.Local);
                TimeZoneInfo tz = user.Timezone;
                DateTime managerDue = TimeZoneInfo.ConvertTime(localDue, tz);
                // A due date on the maximum UTC date means the wait never ends, so it is tracked
                // as "Infinity"; for condition units the condition text is shown instead when it
                // has any.
                string dueDateString = dueTime.Date == DateTimeUtil.MaxValueUtc.Date ? "Infinity" : DateTimeUtil.ToString(managerDue, true);

                if(DiaryDueTime.DueOnCondition(this.When.Unit) && dueTime.Date == DateTimeUtil.MaxValueUtc.Date)
                {
                    dueDateString = DiaryDueTime.DueCondition(this.When.Unit);

                    if (string.IsNullOrWhiteSpace(dueDateString))
                    {
                        dueDateString = "Infinity";
                    }
                }

                TrackData(new UserActionTrackData(instance.InstanceOwner, Name, Title, string.Format("Waiting until '{0}' to resume.", dueDateString)));

                // STEP 4) Persist the delay (if we need to)
                if(DiaryDueTime.DueOnAttribute(this.When.Unit) || DiaryDueTime.DueOnCondition(this.When.Unit))
                {
                    DelayActivityQueuePersistence.Instance.Save(instance.SourceObject.ID, instance.InstanceId, this.SubscriptionID, this.dueTime);
                }

                #endregion
            }

            catch (Exception exp)
            {
                CMSLogger.Logger.Error(exp);
            }
        }

        #endregion

        #region public void Unsubscribe( ActivityExecutionContext parentContext, IActivityEventListener<QueueEventArgs> parentEventHandler )

        /// <summary>
        /// Safe to call when nothing is subscribed: a missing queue is ignored, and initialized
        /// stays true in that case.
        /// </summary>
        public void Unsubscribe(ActivityExecutionContext parentContext, IActivityEventListener<QueueEventArgs> parentEventHandler)
        {
            try
            {
                DelayActivityQueuePersistence.Instance.Delete(SubscriptionID);

                // STEP 0) Retrieve the workflow service and queue
                WorkflowQueuingService service = parentContext.GetService<WorkflowQueuingService>();
                WorkflowQueue queue = null;
                try
                {
                    queue = service.GetWorkflowQueue(QueueName);
                }
                catch (InvalidOperationException)
                {
                }

                // STEP 1) Cleanup
                if (queue != null)
                {
                    // Queued items are discarded so a stale timer or data message cannot
                    // re-trigger this activity after it is resubscribed.
                    while (queue.Count > 0)
                        queue.Dequeue();

                    // Remove queue
                    RemoveTimerSubscription(this.SubscriptionID);

                    queue.UnregisterForQueueItemAvailable(parentEventHandler);
                    service.DeleteWorkflowQueue(QueueName);

                    this.initialized = false;
                }
            }

            catch (Exception exp)
            {
                CMSLogger.Logger.Error(exp);
            }
        }

        #endregion

        #region public void OnEvent( object sender, QueueEventArgs e )

        /// <summary>
        /// We should only get messages from our parent subscription manager that reference
        /// our timer id. It should be us who is expired.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void OnEvent(object sender, QueueEventArgs e)
        {
            // A data-changed item (IDataDrivenInfo) may move the due time; any other item means
            // the timer fired and the delay ends.
            try
            {
                // Late messages that arrive after the activity has closed or been cancelled are
                // ignored.
                if (this.ExecutionStatus != ActivityExecutionStatus.Executing)
                    return;

                // STEP 0) Retrieve the workflow service and queue
                ActivityExecutionContext context = sender as ActivityExecutionContext;
                WorkflowQueue queue = GetQueue(context, e.QueueName);
                if (queue == null)
                {
                    CMSLogger.Logger.Error("It was not possible to get the Queue " + e.QueueName);

                    // Treat this as a resolve issue
                    context.CloseActivity();

                    return;
                }

                WorkflowInstanceData instance = WorkflowInstanceDataManager.Instance.GetInstance(WorkflowInstanceId);

                object itemAvailable = queue.Dequeue();

                // <summary>
                // Check out new attribute diary stuff
                // </summary>

                IDataDrivenInfo attributeDDInfo = itemAvailable as IDataDrivenInfo;

				if (attributeDDInfo != null)
				{
					DateTime oldDueTime = DelayActivityQueuePersistence.Instance.DueTime(this.SubscriptionID);
					DateTime fromAttribute = oldDueTime;
					
					if(DiaryDueTime.DueOnCondition(this.When.Unit))
					{
						fromAttribute = DiaryDueTime.CalculateDueTimeOnCondition(this.When, instance, fromAttribute, instance.InstanceOwner.Timezone, instance.InstanceId);
					}
					else if (DiaryDueTime.DueOnAttribute(this.When.Unit))
					{
						IDataDrivenAttribute attribute = EntityUtil.GetAttribute(DiaryDueTime.DueAttribute(this.When.Unit), attributeDDInfo);

						// A change to a record that lacks the due attribute leaves the schedule as
						// it is.
						if (attribute == null)
							return;

						// Attempt to get value
						DateTime attributeDue = DiaryDueTime.CalculateDueTime(attributeDDInfo, this.When.Unit, instance.InstanceId);

						if (attributeDue > DateTimeUtil.MIN_VALUE)
							fromAttribute = DiaryDueTime.CalculateDueTimeOnAttribute(When, instance, attributeDue, instance.InstanceOwner.Timezone);
					}

					// This should return in UTC. Ideally do not get anything if value were retrieved in the local timezone.
					if (fromAttribute.Kind == DateTimeKind.Utc)
						fromAttribute = fromAttribute.ToLocalTime();
					
					// An unchanged due time needs no rescheduling, which avoids an extra tracking
					// entry and a resubscribe on every unrelated edit.
					if (fromAttribute == oldDueTime)
						return;

					// Expired??!!
					if (fromAttribute <= DateTime.Now)
					{
						Unsubscribe(context, this);

						if (instance != null)
							instance.Attributes["Delay.Reached"] = Boolean.TrueString;

						context.CloseActivity();
						return;
					}

					// Reset value!
					this.TrackData(new UserActionTrackData(instance.InstanceOwner, Name, Title, string.Format("Rescheduling based on {0} update", DiaryDueTime.DueAttribute(this.When.Unit))));
					// dueTime must be set before resubscribing, since Subscribe registers the
					// timer and persists the value from this field.
					this.dueTime = fromAttribute;
					Unsubscribe(context, this);
					Subscribe(context, this);
				}

				else //If it isn't a diary due item from Attributes or Conditions
				{
					// Delete all other timers and enqueued messages created to handle this timer for this activity.
					Unsubscribe(context, this);

					if (instance != null)
					{
						// We also return whether the timer was reached or not
						instance.Attributes["Delay.Reached"] = Boolean.TrueString;
					}

					// Continue activities
					context.CloseActivity();
				}
            }
            catch (Exception exp)
            {
                CMSLogger.Logger.Error(exp);
            }
        }

        #endregion


        #region private void AddTimerSubscription( Guid subscriptionId, Guid workflowInstanceId, DateTime expiresAt )

        /// <summary>
        /// Registers this activity as "live" in the parent activity for timed
        /// activity listening.
        /// </summary>
        /// <param name="subscriptionId"></param>
        /// <param name="workflowInstanceId"></param>
        /// <param name="expiresAt"></param>
        private void AddTimerSubscription(Guid subscriptionId, Guid workflowInstanceId, DateTime expiresAt)
        {
            // Timer subscriptions live on the root activity, where the runtime reads them, so the
            // walk climbs to the top parent.
            Activity parent = this;
            while (parent.Parent != null)
                parent = parent.Parent;

            TimerEventSubscriptionCollection container = parent.GetValue(TimerEventSubscriptionCollection.TimerCollectionProperty)
                as TimerEventSubscriptionCollection;

            // Stored in UTC, so a local dueTime is converted here.
            TimerEventSubscription subscription = new TimerEventSubscription(subscriptionId, workflowInstanceId, expiresAt.ToUniversalTime());
            container.Add(subscription);
        }

        #endregion

        #region private void RemoveTimerSubscription( Guid subscriptionId )

        /// <summary>
        /// Removes this timer activity from the parent activity for
        /// any further timer processing.
        /// </summary>
        /// <param name="subscriptionId"></param>
        private void RemoveTimerSubscription(Guid subscriptionId)
        {
            Activity parent = this;
            while (parent.Parent != null)
                parent = parent.Parent;

            TimerEventSubscriptionCollection container = parent.GetValue(TimerEventSubscriptionCollection.TimerCollectionProperty)
                as TimerEventSubscriptionCollection;

            container.Remove(subscriptionId);
        }

        #endregion


        #region private IDocumentMgmtSession ArchiveSession

        private IDocumentMgmtSession ArchiveSession
        {
            get
            {
                return DocumentMgmtSessionSingleton.MasterSession;
            }
        }

        #endregion

        #region private void InitializeComponent()

        /// <summary>
        /// New delays default to interval 0 with unit "Ask", which prompts the users for the due
        /// date.
        /// </summary>
        private void InitializeComponent()
        {
            // Default name
            this.Title = this.toolboxName = "Delay";

            // Default value
            this.When = new DiaryDueTime(0, "Ask");
        }

        #endregion

        #region public static readonly DependencyProperty SubscriptionIDProperty;

        public static readonly DependencyProperty SubscriptionIDProperty = DependencyProperty.Register(nameof(SubscriptionID), typeof(Guid), typeof(DelayActivityV2));
        /// <summary>
        /// Subscription ID
        /// </summary>
        [Browsable(false)]
        public Guid SubscriptionID
        {
            get
            {
                return (Guid)GetValue(SubscriptionIDProperty);
            }

            set
            {
                SetValue(SubscriptionIDProperty, value);
            }
        }

        #endregion

        #region public static readonly DependencyProperty WhenProperty

        public static readonly DependencyProperty WhenProperty = DependencyProperty.Register("When", typeof(DiaryDueTime), typeof(DelayActivityV2), new PropertyMetadata(DependencyPropertyOptions.Metadata));
        /// <summary>
        /// Interval (diary for CMSApps CalendarService)
        /// </summary>
        /// 
        [RefreshProperties(RefreshProperties.Repaint)]
        [Editor(typeof(DiaryDueTimeTypeEditor), typeof(UITypeEditor))]
        [Category("Information")]
        [Description("This is the interval, in days for which this Activity will delay.")]
        [DefaultValue(null)]
        public DiaryDueTime When
        {
            get
            {
                return (DiaryDueTime)GetValue(WhenProperty);
            }

            set
            {
                SetValue(WhenProperty, value);
            }
        }

        #endregion

        #region private DateTime dueTime = DateTime.MinValue

        /// <summary>
        /// DateTime.MinValue until Execute or a user answer sets it.
        /// </summary>
        private DateTime dueTime = DateTime.MinValue;

        #endregion

        #region private bool initialized = false

        /// <summary>
        /// Indicates whether the activity subscription process started already
        /// </summary>
        private bool initialized = false;

        #endregion
    }
}

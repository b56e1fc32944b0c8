/*
 * Implements a workflow activity that pauses a workflow instance until a due time, sets the
 * instance's "Delay.Reached" attribute to "True" and closes. Execute first resolves the acting
 * user. When the interval unit is "Ask", a request is issued and AfterIntervalDefined takes the
 * answered date; otherwise the configured due time is used, and both routes end in
 * IntervalDefined. Subscribe creates a workflow queue named by SubscriptionID and registers a
 * timer subscription with the same id on the root activity, so the timer's item arrives on that
 * queue and OnEvent closes the activity. Unsubscribe, also used by Cancel, drains and deletes the
 * queue and removes the timer.
 */
namespace CMS.Ui.Workflow.Activities
{
    #region Namespaces
    using System;
    using System.ComponentModel;
    using System.ComponentModel.Design;
    using System.Diagnostics;
    using Activity = System.Workflow.ComponentModel.Activity;
    using System.Drawing;
    using System.Drawing.Design;
    using System.Workflow.ComponentModel;
    using System.Workflow.ComponentModel.Compiler;
    using System.Workflow.ComponentModel.Design;
    using System.Workflow.ComponentModel.Serialization;
    using System.Workflow.Activities;
    using System.Workflow.Runtime;
    using CMS.Business.User;
    using CMS.Business.Doc;
    using CMS.Business.Workflow;
    using CMS.Business.Workflow.Activities;
    using CMS.Business.Workflow.Requests;
    using CMS.Business.Util;
    using CMS.Config;
    #endregion Namespaces

    /// <summary>
    /// The attributes bind the activity to its validator and designer, which the workflow designer
    /// and toolbox use at design time.
    /// </summary>
    [ToolboxItem(typeof(System.Workflow.ComponentModel.Design.ActivityToolboxItem))]
    [ActivityValidatorAttribute(typeof(DelayActivityValidator))]
    [DesignerAttribute(typeof(DelayActivityDesigner), typeof(IDesigner))]
    public class DelayActivity :
        AActivity, IEventActivity, IActivityEventListener<QueueEventArgs>
    {
        #region Constants and Statics
        /// <summary>
        /// Instance dependency property behind SubscriptionID. The same Guid serves as the queue
        /// name, the timer subscription id and the key for removing that timer.
        /// </summary>
        public static readonly DependencyProperty SubscriptionIDProperty =
            DependencyProperty.Register("SubscriptionID", typeof(System.Guid), typeof(DelayActivity));
        #endregion Constants and Statics

        #region Properties
        [Browsable(false)]
        public Guid SubscriptionID
        {
            get { return (Guid)base.GetValue(SubscriptionIDProperty); }
            set { base.SetValue(SubscriptionIDProperty, value); }
        }

        /// <summary>
        /// Registered with DependencyPropertyOptions.Metadata, so When is a design-time value fixed
        /// in the workflow definition rather than something changed during a run.
        /// </summary>
        public static readonly DependencyProperty WhenProperty =
            DependencyProperty.Register("When",
                                        typeof(DiaryDueTime),
                                        typeof(DelayActivity),
                                        new PropertyMetadata(DependencyPropertyOptions.Metadata));

        /// <summary>
        /// Edited in the designer with a custom type editor. A Unit of "Ask" means the end time is
        /// asked of the user at run time instead of being computed from the interval.
        /// </summary>
        [RefreshProperties(RefreshProperties.Repaint)]
        [Editor(typeof(CMS.Ui.Workflow.Editors.DiaryDueTimeTypeEditor), typeof(UITypeEditor))]
        [Category("Information")]
        [Browsable(true)]
        [Description("This is the interval, in days for which this Activity will delay.")]
        [DefaultValue("")]
        public DiaryDueTime When
        {
            get { return (DiaryDueTime)base.GetValue(DelayActivity.WhenProperty); }
            set { base.SetValue(DelayActivity.WhenProperty, value); }
        }
        #endregion Properties

        #region Attributes
        /// <summary>
        /// Absolute end of the delay. Execute sets it from When, and in the Ask path the answered
        /// date overwrites it. It is converted with ToUniversalTime before being compared or handed
        /// to the timer.
        /// </summary>
        private DateTime dueTime = DateTime.MinValue;

        /// <summary>
        /// Set by the first Subscribe that finds instance data. After that, later Subscribe calls
        /// do nothing, and IntervalDefined can treat a past due time as reached.
        /// </summary>
        private bool initialized = false; 
        #endregion Attributes

        #region Constructor
        public DelayActivity()
        {
            this.InitializeComponent();
        }
        #endregion Constructor

        public override bool IsEnabled
        {
            get
            {
                // This config setting will enable or disable this activity for ALL workflows. 
                // This will be used as a master switch to guard against incorrectly defined workflows.
                // The default value if there is not setting defined is to assume that this activity is enabled. 
                // This is equal to if the setting was "cms.workflow.delay.activity=true"
                return CMSConfigurationSettings.GetConfigBoolean("cms.workflow.delay.activity", true);
            }
        }

        protected override void Initialize(IServiceProvider provider)
        {
            base.Initialize(provider);

            // A new Guid on each initialization gives every instance its own queue name and timer
            // id, so two Delay activities never share a queue.
            SubscriptionID = Guid.NewGuid();
        }

        protected override ActivityExecutionStatus Execute(ActivityExecutionContext context)
        {
            // Computed before the user check so that IntervalDefined has a due time on the non-Ask
            // path; in the Ask path the answer replaces it.
            dueTime = When.CalculatedDueTime;

            // With no user yet, resolution is requested first. ContinueAfterUserResolve repeats
            // this lookup before any delay is set up.
            IUserInfo user = WorkflowInstanceDataManager.Instance.GetUser(this);
            if (user == null)
                return RequestUserResolve(context);
            else
                return ContinueAfterUserResolve(context);
        }

        protected override ActivityExecutionStatus ContinueAfterUserResolve(ActivityExecutionContext context)
        {
            IUserInfo user = WorkflowInstanceDataManager.Instance.GetUser(this);
            // If resolution still yields no user, the activity returns Canceling instead of
            // delaying.
            if (user == null)
                return ActivityExecutionStatus.Canceling;

            // The comparison ignores case, so "ask" or "ASK" also prompts the user for the end
            // time.
            if (string.Compare(When.Unit, "Ask", true) == 0)
            {
                IActivityRequestInfo iri = new DelayActivityIntervalResolveRequest(
                                                UidGenerater.Instance.Next,
                                                    this.Title,
                                                    this.WorkflowInstanceId,
                                                WorkflowInstanceDataManager.Instance.GetSourceObject(WorkflowInstanceId),
                                                    user);
   
                // If the request cannot be issued, the activity closes. Otherwise ConfirmRequest
                // waits and calls AfterIntervalDefined when the answer arrives.
                if (!WorkflowInstanceDataManager.Instance.IssueRequest(this, iri))
                    return ActivityExecutionStatus.Closed;
                else
                    return ConfirmRequest(context, iri, AfterIntervalDefined);

            }
            else 
            {
                return IntervalDefined(context);
            }

        }

        void AfterIntervalDefined(object sender, QueueEventArgs e)
        {
            // The sender is the execution context the queue event was raised in; every failure
            // below closes the activity through it.
            ActivityExecutionContext aec = sender as ActivityExecutionContext;
            WorkflowQueue queue = GetQueue(aec, e.QueueName);
            if (queue == null)
            {
                CMSLogger.Logger.Error("It was not possible to get the Queue " + e.QueueName);
                aec.CloseActivity();
                return;
            }

            // Dequeue the specific item identified to this Activity.
            IActivityRequestInfo iri = queue.Dequeue() as IActivityRequestInfo;

            // As soon as we now have dequeued the RequestActivity, remove the queue for it. 
            RemoveQueue(aec, e.QueueName);

            // A missing item, or one that is not a request, closes the activity without any delay.
            if (iri == null)
            {
                aec.CloseActivity();
                return;
            }

            // The answer becomes the new due time. Convert.ToDateTime parses a string with the
            // current culture and turns a null result into DateTime.MinValue.
            dueTime = Convert.ToDateTime(iri.Result);

            // IntervalDefined returns Executing only when it set up the timer. Any other status
            // means the delay already ended or instance data is gone, and because an event handler
            // cannot return a status, the activity is closed here.
            if (IntervalDefined(aec) != ActivityExecutionStatus.Executing)
            {
                aec.CloseActivity();
            }
        }

        protected ActivityExecutionStatus IntervalDefined(ActivityExecutionContext context)
        {
            // Without instance data there is nowhere to record Delay.Reached, so the activity
            // simply closes.
            WorkflowInstanceData data = WorkflowInstanceDataManager.Instance.GetInstance(this.WorkflowInstanceId);
            if (data == null)
            {
                return ActivityExecutionStatus.Closed;
            }

            // Reset to "False" on every pass, so the flag reads "True" only after this delay has
            // actually ended.
            data.Attributes["Delay.Reached"] = false.ToString(); 
            // On the first call initialized is still false, so this branch always subscribes, even
            // when the due time has already passed. On a later call, for example with a due time
            // of 09:00 UTC and the current time 10:00 UTC, the activity closes at once with
            // Delay.Reached set to "True".
            if (initialized && this.dueTime.ToUniversalTime() < DateTime.UtcNow)
            {
                    this.Unsubscribe(context, this);
                    data.Attributes["Delay.Reached"] = true.ToString();
                return ActivityExecutionStatus.Closed;
            }
            else
            {
                // Once initialized, Subscribe does nothing, but Executing is still returned so the
                // activity keeps waiting on its existing queue.
                this.Subscribe(context, this);
                return ActivityExecutionStatus.Executing;
            }
        }

        protected override ActivityExecutionStatus Cancel(ActivityExecutionContext context)
        {
            // Removes the queue and the timer so that a canceled delay cannot resume later.
            this.Unsubscribe(context, this);
            return ActivityExecutionStatus.Closed;
        }

        /// <summary>
        /// The IEventActivity queue name. It equals SubscriptionID, which matches the queue name WF
        /// gives a TimerEventSubscription created with that id.
        /// </summary>
        [Browsable(false)]
        public IComparable QueueName
        {
            get { return SubscriptionID; }
        }

        /// <summary>
        /// Only the first call per instance does any work. It needs instance data, creates the
        /// queue, registers parentEventHandler for items on it, adds the timer, and tracks the end
        /// time after conversion with DateTimeUtil.ToUserTime.
        /// </summary>
        public void Subscribe(ActivityExecutionContext context,
                                    IActivityEventListener<QueueEventArgs> parentEventHandler)
        {
            // Prevent from running the first time, since the InitialActivityExecutionContext
            // would call the subscribe twice, resulting in erros when trying to use QueueName
            if (initialized)
                return;
            
            WorkflowInstanceData data = WorkflowInstanceDataManager.Instance.GetInstance(this.WorkflowInstanceId);
            if (data == null)
            {
                context.CloseActivity();
                return;
            }

            // Set before the queue exists, so a repeated call cannot create a second queue or
            // timer.
            initialized = true;

            WorkflowQueuingService queueService = context.GetService<WorkflowQueuingService>();

            // A leftover queue with the same name is torn down first, because CreateWorkflowQueue
            // throws when the name already exists.
            if (queueService.Exists(QueueName))
                Unsubscribe(context, parentEventHandler);

            WorkflowQueue queue = queueService.CreateWorkflowQueue(QueueName, false);
            // QualifiedName identifies this activity as the subscriber, so queue items are
            // delivered in its context.
            queue.RegisterForQueueItemAvailable(parentEventHandler, QualifiedName);

            // The timer is keyed by SubscriptionID, so its expiry item lands in the queue just
            // created and reaches OnEvent.
            AddTimerSubscription(this.SubscriptionID,
                                 this.WorkflowInstanceId,
                                 dueTime);

            IUserInfo user = WorkflowInstanceDataManager.Instance.GetUser(this);
            DateTime userDT = DateTimeUtil.ToUserTime(dueTime, user);
            TrackData(new UserActionTrackData(data.InstanceOwner, this.Title, "Waiting until '" + DateTimeUtil.ToString(userDT, true) + "' to resume."));
        }

        public void Unsubscribe(ActivityExecutionContext parentContext,
                                IActivityEventListener<QueueEventArgs> parentEventHandler)
        {
            WorkflowQueuingService qs = parentContext.GetService<WorkflowQueuingService>();
            WorkflowQueue queue = null;
            try
            {
                // GetWorkflowQueue throws InvalidOperationException for an unknown name. The catch
                // turns that into a null queue, so Unsubscribe does nothing when no subscription
                // exists.
                queue = qs.GetWorkflowQueue(QueueName);
            }
            catch (InvalidOperationException)
            {
                // It does not exits
            }

            if (queue != null)
            {
                // Pending items are drained before the listener is unregistered and the queue is
                // deleted.
                while (queue.Count > 0)
                    queue.Dequeue();

                // The timer is removed only when the queue existed; a timer without a queue is
                // left in place.
                RemoveTimerSubscription(SubscriptionID);
                queue.UnregisterForQueueItemAvailable(parentEventHandler);
                qs.DeleteWorkflowQueue(QueueName);
            }
        }

        public void OnEvent(object sender, QueueEventArgs e)
        {
            // Prevent the Activity from trying to Unsubscribe if it is not executing
            // In some conditions QueueEventArgs will be fired twice. 
            if (this.ExecutionStatus == ActivityExecutionStatus.Executing)
            {
                // Runs when the timer item arrives. The queue is torn down, Delay.Reached is set
                // to "True" and the activity is closed.
                ActivityExecutionContext aec = sender as ActivityExecutionContext;
                this.Unsubscribe(aec, this);
                WorkflowInstanceData data = WorkflowInstanceDataManager.Instance.GetInstance(this.WorkflowInstanceId);
                if (data != null)
                {
                    data.Attributes["Delay.Reached"] = true.ToString();
                }
                aec.CloseActivity();
            }
        }

        private void AddTimerSubscription(Guid subscriptionId, Guid workflowInstanceId, DateTime expiresAt)
        {
            // Timer subscriptions are stored on the root activity, so the parent chain is walked
            // up to it.
            Activity parentActivity = this;
            while (parentActivity.Parent != null)
                parentActivity = parentActivity.Parent;

            TimerEventSubscriptionCollection subscriptions = (TimerEventSubscriptionCollection)parentActivity.GetValue(TimerEventSubscriptionCollection.TimerCollectionProperty);
            // The expiry is stored in UTC, matching the UTC comparison in IntervalDefined.
            TimerEventSubscription timerSub = new TimerEventSubscription(subscriptionId, workflowInstanceId, expiresAt.ToUniversalTime());
            subscriptions.Add(timerSub);
        }

        private void RemoveTimerSubscription(Guid subscriptionId)
        {
            Activity parentActivity = this;
            while (parentActivity.Parent != null)
                parentActivity = parentActivity.Parent;

            TimerEventSubscriptionCollection subscriptions = (TimerEventSubscriptionCollection)parentActivity.GetValue(TimerEventSubscriptionCollection.TimerCollectionProperty);
            // Removal uses the same Guid that AddTimerSubscription stored.
            subscriptions.Remove(subscriptionId);
        }

        #region Implementation Detail
        private IDocumentMgmtSession ArchiveSession
        {
            get { return DocumentMgmtSessionSingleton.MasterSession; }
        }

        /// <summary>
        /// The default interval is 0 with unit "Ask", so a Delay left unconfigured asks for its end
        /// time at run time.
        /// </summary>
        private void InitializeComponent()
        {
            this.Title = toolboxName = "Delay";
            this.When = new DiaryDueTime(0, "Ask");
        }

        #endregion
    }

    /// <summary>
    /// Design-time checks for DelayActivity. Null arguments or an object of another type throw
    /// instead of producing validation errors.
    /// </summary>
    public class DelayActivityValidator : ActivityValidator
    {
        public override ValidationErrorCollection Validate(ValidationManager manager, object obj)
        {
            if (manager == null)
            {
                throw new ArgumentNullException("manager");
            }
            if (obj == null)
            {
                throw new ArgumentNullException("obj");
            }

            DelayActivity delay = obj as DelayActivity;
            if (delay == null)
            {
                throw new ArgumentException("This validator can only be used by the DelayActivity", "obj");
            }

            ValidationErrorCollection validationErrors = base.Validate(manager, obj);

            // Checks run only when the activity sits inside a parent, so an activity with no
            // parent gets only the base errors.
            if (delay.Parent != null)
            {
                if (delay.When == null)
                {
                    validationErrors.Add(new ValidationError(String.Format("{0} - A Delay Activity must have a valid Interval.", delay.Title), 0));
                }

                if (delay == null || string.IsNullOrEmpty(delay.When.Unit))
                {
                    validationErrors.Add(new ValidationError(String.Format("{0} - A Delay Activity must have a valid Unit.", delay.Title), 0));
                }

                // The user is required only when the strict-user setting is on; the setting
                // defaults to false.
                if (CMSConfigurationSettings.GetConfigBoolean("cms.workflow.strict.user", false))
                {
                    if (string.IsNullOrEmpty(delay.User))
                    {
                        validationErrors.Add(new ValidationError(String.Format("{0} - A Delay Activity must be associated with a user to perform the Delay.", delay.Title), 0));
                    }
                }
            }

            return validationErrors;
        }
    }

    [ActivityDesignerTheme(typeof(DelayActivityTheme))]
    public class DelayActivityDesigner : AActivityDesigner
    {
    }

    public class DelayActivityTheme : ActivityDesignerTheme
    {
        public DelayActivityTheme(WorkflowTheme theme)
            : base(theme)
        {
            // Draws the shape with a diagonal gradient from WhiteSmoke to the given hex color,
            // inside a gray border.
            this.BackgroundStyle = System.Drawing.Drawing2D.LinearGradientMode.ForwardDiagonal;
            this.BackColorStart = Color.WhiteSmoke;
            this.BackColorEnd = ColorTranslator.FromHtml("#FFC125");
            this.BorderColor = Color.Gray;
        }
    }
}

/*
 * Runs a deadline branch in a workflow: the first child sequence starts when the activity
 * executes, and a durable timer is set for a due time that comes from the configured interval,
 * from a date attribute of the source object, or from a user who is asked for it. If the timer
 * fires while that first sequence is still running, the second child sequence is cloned, written
 * to workflow markup in a temporary file and started as its own workflow instance, and each
 * instance records the other's id in its attributes. When the first sequence closes, the timer and
 * its queue are removed and, depending on Behaviour, a running escalation instance is stopped.
 * When an escalation reports completion, it may instead stop this workflow instance. The remaining
 * types give designers a fixed two-branch shape, a toolbox item that builds it, a dashed theme and
 * validation rules.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Design;
using System.Reflection;
using System.Runtime.Serialization;
using System.Security.Permissions;
using System.Text;
using System.Xml;
using CMS.Config;
using CMS.Business.DataDriven;
using CMS.Business.DataDriven.Archive;
using CMS.Business.Doc;
using CMS.Business.User;
using CMS.Business.Util;
using CMS.Business.Workflow;
using CMS.Business.Workflow.Activities;
using CMS.Business.Workflow.Requests;
using CMS.Ui.Workflow.Editors;
using System.Collections.Generic;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.ComponentModel.Design;
using System.Workflow.ComponentModel.Serialization;
using System.Workflow.Runtime;
using System.Workflow.Runtime.Hosting;


namespace CMS.Ui.Workflow.Activities
{
    /// <summary>
    /// Composite activity whose children are used by position: Activities[0] is the deadline
    /// sequence and Activities[1] the escalation sequence, as DeadlineToolboxItem adds them.
    /// Execute goes through user resolution or straight to ContinueAfterUserResolve, which reaches
    /// IntervalDefined directly or, after the asked interval arrives, through AfterIntervalDefined.
    /// The timer then reaches OnEvent, and the deadline sequence's completion reaches
    /// OnDeadlineSequenceClosed.
    /// </summary>
    [ToolboxItem(typeof(DeadlineToolboxItem))]
    [Designer(typeof(DeadlineDesigner))]
    [ActivityValidator(typeof(DeadlineValidator))]
    public class DeadlineActivity: ACompositeActivity, IActivityEventListener<QueueEventArgs>
    {
        /// <summary>
        /// Attribute key stored on this workflow instance, holding the escalation instance id;
        /// GetEscalationInstance reads it back, so the string must match the key already persisted
        /// with existing instances.
        /// </summary>
        private const string ESCALATION_ATTRIBUTE = "Esclation.InstanceId";
        /// <summary>
        /// Attribute key stored on the escalation instance, holding the id of the workflow instance
        /// that started it.
        /// </summary>
        private const string DEADLINE_ATTRIBUTE = "Deadline.InstanceId";
        /// <summary>
        /// Backing property for SubscriptionID, which serves both as the workflow queue name and as
        /// the timer subscription id.
        /// </summary>
        public static readonly DependencyProperty SubscriptionIDProperty = DependencyProperty.Register("SubscriptionID", typeof(Guid), typeof(DeadlineActivity));

        public DeadlineActivity()
        {
            InitializeComponent();
        }

        [Browsable(false)]
        public Guid SubscriptionID
        {
            get
            {
                return ((Guid)(base.GetValue(DeadlineActivity.SubscriptionIDProperty)));
            }
            set
            {
                base.SetValue(DeadlineActivity.SubscriptionIDProperty, value);
            }
        }

        /// <summary>
        /// Reads the "cms.workflow.deadline.activity" setting and treats a missing setting as
        /// enabled.
        /// </summary>
        public override bool IsEnabled
        {
            get
            {
                return Config.CMSConfigurationSettings.GetConfigBoolean("cms.workflow.deadline.activity", true);
            }
        }

        protected override void Initialize(IServiceProvider provider)
        {
            base.Initialize(provider);
            // Gives each initialized activity a new id, so its queue and timer subscription are
            // separate from those of any other deadline activity in the same workflow instance.
            SubscriptionID = Guid.NewGuid();
        }

        #region Properties
        
        public static readonly DependencyProperty WhenProperty = DependencyProperty.Register("When", typeof(DiaryDueTime), typeof(DeadlineActivity), new PropertyMetadata(DependencyPropertyOptions.Metadata));
        [RefreshProperties(RefreshProperties.Repaint)]
        [Editor(typeof(DiaryDueTimeTypeEditor), typeof(UITypeEditor))]
        [Category("Information")]
        [Browsable(true)]
        [Description("This is the interval, in days for which this Activity will delay.")]
        [DefaultValue("")]
        public DiaryDueTime When
        {
            get
            {
                return (DiaryDueTime)base.GetValue(DeadlineActivity.WhenProperty);
            }
            set
            {
                base.SetValue(DeadlineActivity.WhenProperty, value);
            }
        }

        public static DependencyProperty BehaviourProperty = DependencyProperty.Register("Behaviour", typeof(DeadlineBehaviour), typeof(DeadlineActivity));
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [RefreshProperties(RefreshProperties.Repaint)]
        [Category("Information")]
        [Browsable(true)]
        [Description("This indicates whether or not, once started, the escalation sequence is to be stopped if the deadline sequence finished first.")]
        [DefaultValue("")]
        public DeadlineBehaviour Behaviour
        {
            get
            {
                object val = base.GetValue(DeadlineActivity.BehaviourProperty);

                // Returns Independent when no value is stored.
                return ((val != null) ? (DeadlineBehaviour)val : DeadlineBehaviour.Independent);
            }

            set
            {
                base.SetValue(DeadlineActivity.BehaviourProperty, value);
            }
        }

        [Browsable(false)]
        public override string Category
        {
            get
            {
                return "Branching";
            }
        }
        /// <summary>
        /// Returns SubscriptionID as the queue name; the timer subscription is created with the
        /// same id, so its expiry arrives on the queue of this name and reaches OnEvent.
        /// </summary>
        [Browsable(false)]
        public IComparable QueueName 
        { 
           get 
           {
               return SubscriptionID; 
           }
        }

        #endregion

        #region Execution

        /// <summary>
        /// Due time for the timer; Execute sets it, the attribute and ask paths overwrite it, and
        /// Subscribe and IntervalDefined read it.
        /// </summary>
        private DateTime dueTime     = DateTime.MinValue;
        /// <summary>
        /// Guards Subscribe so the queue and timer are created only once for this activity object;
        /// this class sets it and never clears it.
        /// </summary>
        private bool initialized     = false;

		protected override ActivityExecutionStatus Execute(ActivityExecutionContext context)
		{
            // Default due time from the configured interval; the attribute and ask paths replace
            // it later.
            dueTime = When.CalculatedDueTime;	

            IUserInfo approvingUser = WorkflowInstanceDataManager.Instance.GetUser(this);			
            // Without a known user, resolution is requested first; otherwise evaluation continues
            // at once.
            return (approvingUser == null) 
                   ? RequestUserResolve (context)
                   : ContinueAfterUserResolve (context);
		}

        /// <summary>
        /// Chooses how the due time is set: from a DateTime attribute of the source object when the
        /// unit names one; from the user when the unit is "Ask" or that attribute gives no
        /// DateTime; and otherwise from the value computed in Execute. Returns Canceling when there
        /// is no user and Closed when there is no instance data.
        /// </summary>
        protected override ActivityExecutionStatus ContinueAfterUserResolve(ActivityExecutionContext context)
        {
            IUserInfo approvingUser = WorkflowInstanceDataManager.Instance.GetUser(this);
            if (approvingUser == null)
            {
                CMSLogger.Logger.Error("The user is still not available");
                return ActivityExecutionStatus.Canceling;
            }

            WorkflowInstanceData wfInfo = WorkflowInstanceDataManager.Instance.GetInstance(WorkflowInstanceId);
            if (wfInfo == null)
                return ActivityExecutionStatus.Closed;

            TrackData(new UserActionTrackData(wfInfo.InstanceOwner, Title, string.Format("Evaluating Deadline Branch.")));

            bool askUser = false;
            // When the unit refers to an attribute, its DateTime value is the base of the due
            // time; a missing or non-DateTime attribute falls back to asking the user.
            if (DiaryDueTime.DueOnAttribute(When.Unit))
            {
                IInfo source                  = ConvertUtil.ToInfo(wfInfo.SourceObject);
                IDataDrivenAttribute attribute = EntityUtil.GetAttribute(DiaryDueTime.DueAttribute(When.Unit), source as IDataDrivenInfo);
                if (attribute != null && attribute.Value is DateTime)
                {
                    dueTime = When.CalculateDueTimeFrom((DateTime)attribute.Value);
                    // An Unspecified kind goes through AsUtcDt and any other kind through ToUtcDT,
                    // before the user's time zone is applied.
                    dueTime = (dueTime.Kind == DateTimeKind.Unspecified) ? DateTimeUtil.AsUtcDt(dueTime) : DateTimeUtil.ToUtcDT(dueTime);
                    dueTime = DateTimeUtil.DetermineBasedOnDateTime(dueTime, approvingUser.Timezone);
                    return IntervalDefined(context);
                }
                else
                    askUser = true;
            }
            
            // The comparison ignores case, so "ask" or "ASK" also asks the user.
            if (askUser || string.Compare(When.Unit, "Ask", true) == 0)
            {
                List<string> values = new List<string>() { Title, Description };
                // Placeholders in both texts are filled from the source object; position 0 is the
                // title and position 1 the description.
                values = DocumentLibraryUtil.Instance.TextSubstitution(wfInfo.SourceObject, values, null, null);
                string title        = values[0];
                string description  = values[1];

                IActivityRequestInfo request = new DelayActivityIntervalResolveRequest(UidGenerater.Instance.Next, title, WorkflowInstanceId, 
                                                                           WorkflowInstanceDataManager.Instance.GetSourceObject(WorkflowInstanceId),
                                                                           AActivityV2.NO_BROADCAST,
                                                                           AActivityV2.NO_BROADCAST_ID, approvingUser);
                // If the request cannot be issued, the activity closes without starting either
                // branch.
                if (!WorkflowInstanceDataManager.Instance.IssueRequest(this, request, description))
                    return ActivityExecutionStatus.Closed;

                // The answer arrives later through AfterIntervalDefined, which takes the due time
                // from the request result.
                return ConfirmRequest(context, request, AfterIntervalDefined);
            }
            else
            {
                return IntervalDefined(context);
            }
        }

        /// <summary>
        /// Callback for the asked interval: it takes the answered request off its queue, deletes
        /// the queue and uses request.Result as the due time. As a callback it has no status to
        /// return, so every path that does not leave the activity executing closes it explicitly.
        /// </summary>
        private void AfterIntervalDefined(object sender, QueueEventArgs e)
        {
            ActivityExecutionContext context = sender as ActivityExecutionContext;
            WorkflowQueue queue              = GetQueue(context, e.QueueName);
            
            if (queue == null)
            {
                CMSLogger.Logger.Error("It was not possible to get the Queue " + e.QueueName);
                context.CloseActivity();
                return;
            }
            
            IActivityRequestInfo request = queue.Dequeue() as IActivityRequestInfo;
            RemoveQueue(context, e.QueueName);
            if (request == null)
            {
                context.CloseActivity();
                return;
            }

            // A null result becomes DateTime.MinValue, and a string result is parsed with the
            // current culture.
            dueTime = Convert.ToDateTime(request.Result);
            // IntervalDefined returns Closed only when the instance data is gone, and in that case
            // the activity must be closed here.
            if (IntervalDefined(context) != ActivityExecutionStatus.Executing)
            {
                context.CloseActivity();
            }
        }

        /// <summary>
        /// Starts the deadline sequence and arms the timer, then returns Executing so the activity
        /// stays open until a handler closes it. Closed is returned only when the workflow's
        /// instance data cannot be found, and in that case nothing is started.
        /// </summary>
        protected ActivityExecutionStatus IntervalDefined(ActivityExecutionContext context)
        {
            WorkflowInstanceData data = WorkflowInstanceDataManager.Instance.GetInstance(WorkflowInstanceId);
            if (data == null)
            {
                return ActivityExecutionStatus.Closed;
            }

            // The handler is attached before execution starts so the sequence's completion cannot
            // be missed.
            this.Activities[0].Closed += OnDeadlineSequenceClosed;            
            context.ExecuteActivity(this.Activities[0]);

            IUserInfo approvingUser   = WorkflowInstanceDataManager.Instance.GetUser(this);
            // The user-local time is used only for the tracking message; the timer itself is set
            // from dueTime.
            DateTime delayDateTimeTz = DateTimeUtil.ToUserTime(dueTime, approvingUser);

            // Passing this registers OnEvent as the listener for the timer's queue item.
            Subscribe(context, this);
            TrackData(new UserActionTrackData(data.InstanceOwner,Title, "The Deadline must complete by " + DateTimeUtil.ToString(delayDateTimeTz, true) + ", otherwise Escalation will begin."));
            return ActivityExecutionStatus.Executing;
        }

        /// <summary>
        /// Timer callback. The subscription is removed first so the timer cannot trigger again.
        /// Escalation starts only if the deadline sequence is still executing at that moment;
        /// otherwise nothing more happens here.
        /// </summary>
        public void OnEvent(object sender, QueueEventArgs e)
        {
            ActivityExecutionContext context = sender as ActivityExecutionContext;

            //if the deadline executes before the interval
            Unsubscribe(context, this);

            //if after the interval, the deadline sequence hasn't terminated
            if (this.Activities[0].ExecutionStatus == ActivityExecutionStatus.Executing)
            {
                // Create a new tree starting with the clone of the activity: 
                Activity escalationSequence = this.Activities[1].Clone();
                // Example: a deadline titled "Approve" yields an escalation named "Escalation for
                // Approve".
                string escalationTitle = string.Format("Escalation for {0}", Title);

                //If the activity implements the IActivityInfo, set the title
                if (escalationSequence is IActivityInfo)
                {
                    (escalationSequence as IActivityInfo).Title = escalationTitle;
                }

                #region Start Escalation as a separate workflow

                // The markup file is handed to WorkflowEngine.StartDynamic; the finally block
                // deletes it on every exit, including the early returns.
                string tempFileName = FileSystemLayer.GetTempFileName();

                try
                {
                    //serializing
                    XmlTextWriter escalationXmlWriter = new XmlTextWriter(tempFileName, Encoding.Default);
                    WorkflowMarkupSerializer serializer = new WorkflowMarkupSerializer();

                    serializer.Serialize(escalationXmlWriter, escalationSequence);
                    escalationXmlWriter.Close();

                    //start the escalation as an independent worfklow, with the source object given and the file generated.

                    //deserializing
                    XmlReader escalationXmlReader = new XmlTextReader(tempFileName) { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null };
                    // Reading the markup back gives a new activity tree, which is then placed
                    // under a new root.
                    Activity escalationActivity = serializer.Deserialize(escalationXmlReader) as Activity;
                    escalationXmlReader.Close();

                    //create a new workflow with a root activity: compatibility with WorkflowEngine
                    RootWorkflowActivity rootWorkflowActivity = new RootWorkflowActivity();
                    rootWorkflowActivity.Name = escalationTitle;
                    // Clearing XClassProperty keeps an x:Class attribute out of the markup written
                    // next.
                    rootWorkflowActivity.SetValue(WorkflowMarkupSerializer.XClassProperty, null);
                    rootWorkflowActivity.Activities.Add(escalationActivity);

                    //start save the instance again.
                    escalationXmlWriter = new XmlTextWriter(tempFileName, Encoding.Default);
                    
                    serializer.Serialize(escalationXmlWriter, rootWorkflowActivity);
                    escalationXmlWriter.Close();

                    CMSLogger.Logger.Debug(MethodInfo.GetCurrentMethod().ReflectedType.Name + "." + MethodInfo.GetCurrentMethod().Name + " - Created temp file '" + tempFileName + "'");

                    WorkflowInstanceData wfInstance = WorkflowInstanceDataManager.Instance.GetInstance(WorkflowInstanceId);
                    if (wfInstance == null)
                        return;

                    IUserInfo user = WorkflowInstanceDataManager.Instance.GetUser(this);
                    if (user == null)
                        return;

                    // StartDynamic receives the source object, the user, the instance's user list
                    // and the markup file path, and returns the new instance's data.
                    WorkflowInstanceData escalationInstanceData = WorkflowEngine.Instance.StartDynamic(Guid.Empty, wfInstance.SourceObject, user, wfInstance.Users, tempFileName);
                    // Records the link in both directions; GetEscalationInstance follows the first
                    // one.
                    wfInstance.Attributes[DeadlineActivity.ESCALATION_ATTRIBUTE]      = escalationInstanceData.InstanceId.ToString();
                    escalationInstanceData.Attributes[DeadlineActivity.DEADLINE_ATTRIBUTE] = wfInstance.InstanceId.ToString();

                    // The queue named after the escalation instance reports its completion. An
                    // item already present means the escalation has finished, so the item is
                    // consumed and the queue removed; otherwise EscalationCompleted waits for it.
                    WorkflowQueue queue = GetQueue(context, escalationInstanceData.QueueName);
                    if (queue.Count > 0)
                    {
                        queue.Dequeue();
                        RemoveQueue(context, escalationInstanceData.QueueName);
                    }
                    else
                        queue.QueueItemAvailable += EscalationCompleted;
                }
                catch (Exception ex)
                {
                    // Any failure while starting the escalation is logged and swallowed, and the
                    // activity stays executing until the deadline sequence closes.
                    CMSLogger.Logger.Error("It was not possible to start the escalation for " + Title + ": " + ex);
                    return;
                }
                finally
                {
                    FileSystemLayer.TryDeleteIfExists(tempFileName);
                }

                #endregion Start Escalation as a separate workflow
            }
        }

        /// <summary>
        /// Creates the timer queue and subscription once. An existing queue of the same name is
        /// first torn down through Unsubscribe, then a new queue is registered for the listener and
        /// the timer is added for dueTime. If the instance data is missing, the activity is closed
        /// instead.
        /// </summary>
        public void Subscribe(ActivityExecutionContext context, IActivityEventListener<QueueEventArgs> parentEventHandler)
        {
            if (initialized)
                return;

            WorkflowInstanceData wfInstance = WorkflowInstanceDataManager.Instance.GetInstance(WorkflowInstanceId);
            if (wfInstance == null)
            {
                context.CloseActivity();
                return;
            }

            // Set before the queue work so a repeated call returns at once.
            initialized = true;

            WorkflowQueuingService workflowQueuingService = context.GetService<WorkflowQueuingService>();
            if (workflowQueuingService.Exists(QueueName))
            {
                Unsubscribe(context, parentEventHandler);
            }

            WorkflowQueue workflowQueue = workflowQueuingService.CreateWorkflowQueue(QueueName, false);
            // QualifiedName identifies this activity as the subscriber for the listener.
            workflowQueue.RegisterForQueueItemAvailable(parentEventHandler, this.QualifiedName);

            AddTimerSubscription(this.SubscriptionID, this.WorkflowInstanceId, dueTime);
        }

        /// <summary>
        /// Tears down what Subscribe created: pending items are discarded, the timer subscription
        /// is removed, the listener is unregistered and the queue is deleted. It does nothing when
        /// the queue does not exist, so a second call has no effect.
        /// </summary>
        public void Unsubscribe(ActivityExecutionContext parentContext, IActivityEventListener<QueueEventArgs> parentEventHandler)
        {
            // remove unused subscriptions; as there can be only one, we have the QueueName as ID to get the right one.
            WorkflowQueuingService workflowQueuingService = parentContext.GetService<WorkflowQueuingService>();
            WorkflowQueue workflowQueue                   = null;
            try
            {
                // GetWorkflowQueue throws InvalidOperationException for a missing queue, which
                // happens when OnEvent has already removed it.
                workflowQueue = workflowQueuingService.GetWorkflowQueue(QueueName);
            }
            catch (InvalidOperationException)
            {
                //quite possible.
            }
            
            if (workflowQueue != null)
            {
                // Drains the items so none are left when the queue is deleted.
                while (workflowQueue.Count > 0)
                    workflowQueue.Dequeue();

                RemoveTimerSubscription(this.SubscriptionID);
                workflowQueue.UnregisterForQueueItemAvailable(parentEventHandler);
                workflowQueuingService.DeleteWorkflowQueue(QueueName);
            }
        }

        /// <summary>
        /// Runs when the deadline sequence closes, whether before or after the timer fires. It
        /// removes the timer so escalation can no longer start, then applies Behaviour: Independent
        /// leaves any escalation running, and DeadlineReachedStopsEscalation stops a linked
        /// escalation that is not closed. Past the sender check, every path ends by closing this
        /// activity.
        /// </summary>
        private void OnDeadlineSequenceClosed(object sender, ActivityExecutionStatusChangedEventArgs e)
        {
            ActivityExecutionContext context = sender as ActivityExecutionContext;
            if (context == null)
            {
                throw new ArgumentException("DeadlineActivity parameter 'sender' is not ActivityExecutionContext.");
            }
            // Detaching the handler means it runs only once for this activity.
            e.Activity.Closed -= OnDeadlineSequenceClosed;

            Unsubscribe(context, this);
            IUserInfo approvingUser = WorkflowInstanceDataManager.Instance.GetUser(this);
            if (approvingUser == null)
            {
                CMSLogger.Logger.Error("The user is still not available");
                context.CloseActivity();
                return;
            }

            if (Behaviour == DeadlineBehaviour.Independent)
            {
                context.CloseActivity();
                return;
            }
            WorkflowInstanceData escalationInstance = GetEscalationInstance();
            // With no linked escalation, or one already closed, there is nothing left to stop.
            if (escalationInstance == null || escalationInstance.State == WorkflowInstanceState.Closed)
            {
                context.CloseActivity();
                return;
            }
            // Other values, such as EscalationReachedStopsDeadline, leave the escalation running
            // here.
            if (Behaviour == DeadlineBehaviour.DeadlineReachedStopsEscalation)
            {
                // Stop the escalation instance
                WorkflowInstanceDataManager.Instance.StopInstance(escalationInstance.InstanceId);
            }

            context.CloseActivity();
        }

        /// <summary>
        /// Handles completion of an escalation instance: its item is consumed and its queue
        /// removed. Under EscalationReachedStopsDeadline the whole workflow instance is stopped if
        /// it is running, not just the deadline sequence.
        /// </summary>
        private void EscalationCompleted(object sender, QueueEventArgs e)
        {
            ActivityExecutionContext context = sender as ActivityExecutionContext;

            WorkflowQueue queue = GetQueue(context, e.QueueName);
            if (queue == null)
            {
                CMSLogger.Logger.Error("It was not possible to get the Queue " + e.QueueName);
                context.CloseActivity();
                return;
            }
            queue.Dequeue();
            RemoveQueue(context, e.QueueName);

            if (Behaviour == DeadlineBehaviour.EscalationReachedStopsDeadline)
            {
                #region Stops Deadline Sequence
                WorkflowInstanceData thisInstance = WorkflowInstanceDataManager.Instance.GetInstance(WorkflowInstanceId);
                if (thisInstance != null && thisInstance.State == WorkflowInstanceState.Running)
                    WorkflowInstanceDataManager.Instance.StopInstance(WorkflowInstanceId);
                #endregion Stops Deadline Sequence
            }

            // While the deadline sequence is still running, its Closed handler closes this activity.
            if (this.ExecutionStatus == ActivityExecutionStatus.Executing && this.Activities[0].ExecutionStatus == ActivityExecutionStatus.Closed)
                context.CloseActivity();
        }

        /// <summary>
        /// Follows the escalation id stored on this workflow instance. Returns null when there is
        /// no instance data, no stored id, or an empty id; a stored value that is not a Guid string
        /// makes the Guid constructor throw a FormatException.
        /// </summary>
        private WorkflowInstanceData GetEscalationInstance()
        {
            WorkflowInstanceData instance = WorkflowInstanceDataManager.Instance.GetInstance(WorkflowInstanceId);
            if (instance == null)
                return null;

            Guid id = instance.Attributes.ContainsKey(DeadlineActivity.ESCALATION_ATTRIBUTE) ? new Guid(instance.Attributes[DeadlineActivity.ESCALATION_ATTRIBUTE]) : Guid.Empty;
            if (id == Guid.Empty)
                return null;

            return WorkflowInstanceDataManager.Instance.GetInstance(id);
        }

        #endregion Execution

        #region Execution helper functions

        /// <summary>
        /// Add a TimerEventSubscription
        /// </summary>
        /// <param name="subscriptionId"> the subscription id </param>
        /// <param name="workflowInstanceId"> the workflow instance id for the subscription. </param>
        private void AddTimerSubscription(Guid subscriptionId, Guid workflowInstanceId, DateTime expiresAt)
        {
            Activity parentActivity = this;
            // Timer subscriptions live in a collection on the root activity, which is reached by
            // walking up the Parent chain.
            while (parentActivity.Parent != null)// as this does not come with a direct link to the root, we have to find it ourselves.
                parentActivity = parentActivity.Parent;
            
            TimerEventSubscriptionCollection timerEventSubscriptionCollection = (TimerEventSubscriptionCollection)parentActivity.GetValue(TimerEventSubscriptionCollection.TimerCollectionProperty);
            // The expiry is converted with ToUniversalTime, which leaves a Utc value unchanged and
            // treats Local or Unspecified values as local time.
            TimerEventSubscription timerEventSubscription = new TimerEventSubscription(subscriptionId, workflowInstanceId, expiresAt.ToUniversalTime());
            timerEventSubscriptionCollection.Add(timerEventSubscription);
        }

        /// <summary>
        /// Remove a TimerEventSubscription
        /// </summary>
        /// <param name="subscriptionId"> the subscription id </param>
        private void RemoveTimerSubscription(Guid subscriptionId)
        {
            Activity parentActivity = this;
            while (parentActivity.Parent != null)// as this does not come with a direct link to the root, we have to find it ourselves.
                parentActivity = parentActivity.Parent;

            TimerEventSubscriptionCollection timerEventSubscriptionCollection = (TimerEventSubscriptionCollection)parentActivity.GetValue(TimerEventSubscriptionCollection.TimerCollectionProperty);
            // Removes by subscription id, the same id used when adding.
            timerEventSubscriptionCollection.Remove(subscriptionId);
        }

        #endregion Execution helper functions


        #region Initialization

        /// <summary>
        /// Defaults are the title, the toolbox name and an interval of 0 in unit "Ask", so a new
        /// activity asks the user for its due time unless configured otherwise.
        /// </summary>
        private void InitializeComponent()
        {
            Title = toolboxName = "Branch Deadline";
            When = new DiaryDueTime(0, "Ask");
        }

        #endregion Initialization        
    }

    /// <summary>
    /// Escalation branch, hidden from the toolbox; DeadlineToolboxItem adds it as the second child.
    /// </summary>
    [ToolboxItem(false)]
    [Designer(typeof(ASequenceActivityDesigner))]
    public class DeadlineEscalationActivity : ASequenceActivity
    {
        public DeadlineEscalationActivity()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            Title = toolboxName = "Escalation";
        }
    }

    /// <summary>
    /// Deadline branch, hidden from the toolbox; DeadlineToolboxItem adds it as the first child,
    /// the one the deadline activity executes and watches.
    /// </summary>
    [ToolboxItem(false)]
    [Designer(typeof(ASequenceActivityDesigner))]
    public class DeadlineSequenceActivity : ASequenceActivity
    {
        public DeadlineSequenceActivity()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            Title = toolboxName = "Deadline";
        }
    }

    /// <summary>
    /// Toolbox item that drops a ready-made DeadlineActivity with its two branches.
    /// </summary>
    [Serializable]
    class DeadlineToolboxItem : ActivityToolboxItem
    {
        public DeadlineToolboxItem(Type type)
            : base(type)
        {
        }

        /// <summary>
        /// Used when the toolbox item is deserialized; it restores its state through Deserialize.
        /// </summary>
        private DeadlineToolboxItem(SerializationInfo info, StreamingContext context)
        {
            Deserialize(info, context);
        }

        protected override IComponent[] CreateComponentsCore(IDesignerHost host)
        {
            CompositeActivity parallelActivity = new DeadlineActivity();

            // The order of adding sets the positions DeadlineActivity relies on: the deadline
            // sequence at index 0 and the escalation at index 1.
            parallelActivity.Activities.Add(new DeadlineSequenceActivity());
            parallelActivity.Activities.Add(new DeadlineEscalationActivity());

            return new IComponent[] { parallelActivity };
        }
    }

    /// <summary>
    /// Designer that keeps the two branches fixed: nothing can be inserted or removed, but moving
    /// is allowed.
    /// </summary>
    [ActivityDesignerTheme(typeof(DeadlineTheme))]
    public class DeadlineDesigner : ParallelDesigner
    {
        public override bool CanInsertActivities(HitTestInfo insertLocation, System.Collections.ObjectModel.ReadOnlyCollection<Activity> activitiesToInsert)
        {
            // Not allowed to insert anything into the deadline activity
            return false;
        }

        public override bool CanRemoveActivities(System.Collections.ObjectModel.ReadOnlyCollection<Activity> activitiesToRemove)
        {
            // Not allowed to remove anything from the deadline activity
            return false;
        }

        public override bool CanMoveActivities(HitTestInfo moveLocation, System.Collections.ObjectModel.ReadOnlyCollection<Activity> activitiesToMove)
        {
            // Allowed to move activities
            return true;
        }

        /// <summary>
        /// A branch created through the parallel designer is a plain SequenceActivity.
        /// </summary>
        protected override CompositeActivity OnCreateNewBranch()
        {
            return new SequenceActivity();
        }
    }

    /// <summary>
    /// Gives the designer a dashed light-gray border with a drop shadow, and connectors with no end
    /// caps.
    /// </summary>
    public class DeadlineTheme : CompositeDesignerTheme
    {
        public DeadlineTheme(WorkflowTheme theme) : base(theme)
        {
            this.ShowDropShadow = true;
            this.BorderColor = Color.LightGray;
            this.ConnectorStartCap = LineAnchor.None;
            this.ConnectorEndCap = LineAnchor.None;
            this.BorderStyle = System.Drawing.Drawing2D.DashStyle.Dash;
        }
    }

    /// <summary>
    /// Validation for DeadlineActivity; the rules beyond base validation apply only when the
    /// activity has a parent.
    /// </summary>
    public class DeadlineValidator : CompositeActivityValidator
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

            DeadlineActivity pActivity = obj as DeadlineActivity;
            if (pActivity == null)
            {
                throw new ArgumentException("This validator can only be used by the DeadlineActivity", "obj");
            }

            ValidationErrorCollection baseErrors = base.Validate(manager, obj);
            // An activity with no parent gets only the base checks.
            if (pActivity.Parent != null)
            {
                if (pActivity.Activities.Count < 2)
                {
                    baseErrors.Add(new ValidationError(string.Format("{0} - A Deadline branch must have at least 2 branches.", pActivity.Title), 0));
                }
                if ((pActivity.Activities[1] as DeadlineEscalationActivity).Activities.Count == 0)
                {
                    baseErrors.Add(new ValidationError(string.Format("{0} - A Deadline must have action activities.", pActivity.Title), 0));
                }
                if (pActivity.When == null)
                {
                    baseErrors.Add(new ValidationError(string.Format("{0} - A Deadline Activity must have a valid Interval.", pActivity.Title), 0));
                }
                if (string.IsNullOrEmpty(pActivity.When.Unit))
                {
                    baseErrors.Add(new ValidationError(string.Format("{0} - A Deadline Activity must have a valid Unit.", pActivity.Title), 0));
                }
                // The user check runs only when "cms.workflow.strict.user" is set, and it is off
                // when the setting is missing.
                if (CMSConfigurationSettings.GetConfigBoolean("cms.workflow.strict.user", false))
                {
                    if (string.IsNullOrEmpty(pActivity.User))
                    {
                        baseErrors.Add(new ValidationError(string.Format("{0} - A Deadline Activity must be associated with a user to perform the Delay.", pActivity.Title), 0));
                    }
                }
            }

            return baseErrors;
        }

        /// <summary>
        /// Accepts only the listed unit names, compared exactly and case-sensitively; null or empty
        /// is rejected.
        /// </summary>
        private bool IsValidUnit(string unit)
        {
            if (string.IsNullOrEmpty(unit))
                return false;

            switch (unit)
            {
                case "Minute":
                case "Hour":
                case "Day":
                case "Day (Working Week)":
                case "Week":
                case "Month":
                case "Year":
                    return true;
            }
            return false;
        }
    }
}

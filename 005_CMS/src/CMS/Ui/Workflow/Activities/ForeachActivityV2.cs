/*
 * Runs a copy of its first enabled child as a separate dynamic workflow for each item of a
 * one-to-many attribute on the workflow's source object, optionally filtering items with a Where
 * expression. Execute resolves the user first, then ContinueAfterUserResolveSafe handles StartAt,
 * finds the instance and the collection, and calls RunLoop per item. RunLoop clones the child,
 * round-trips it through XOML in a temp file, wraps it in a root workflow and starts it through
 * WorkflowEngine. When Wait is set, each started workflow gets a queue whose item fires
 * ForeachCompleted, which counts down a per-activity value in the instance attributes and closes
 * the activity at zero. A toolbox item creates the activity with one child sequence, and a
 * validator requires an attribute whenever the activity has a parent.
 */
namespace CMS.Ui.Workflow.Activities {
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.ComponentModel.Design;
    using CMS.Business.DataDriven;
    using CMS.Business.Doc;
    using CMS.Business.Client;
    using CMS.Business.User;
    using CMS.Business.Util;
    using System.Workflow.Activities;
    using System.Workflow.ComponentModel;
    using System.Workflow.ComponentModel.Compiler;
    using System.Workflow.ComponentModel.Design;
    using System.Workflow.ComponentModel.Serialization;
    using System.Workflow.Runtime;
    using System.Xml;
    using CMS.Business.Workflow;
    using CMS.Ui.Workflow.Editors;
    using CMS.Data.Workflow.Persistence;
    using System.Drawing.Design;
    using System.Text;
    using System.Reflection;
    using System.Runtime.Serialization;
    using CMS.Business.Workflow.Activities;


    /// <summary>
    /// RunLoop uses EnabledActivities[0] as the template for every iteration, so only the first
    /// enabled child is run per item.
    /// </summary>
    [ToolboxItem(typeof(ForeachActivityToolboxItemV2))]
    [ActivityValidator(typeof(ForeachActivityValidatorV2))]
    [Designer(typeof(ForeachActivityDesigner), typeof(IDesigner))]
    [Description("Executes a sequence of Activities for each child object matching the criteria.")]
    public sealed class ForeachActivityV2 : ACompositeActivityV2
    {
        #region Dependency Properties

        /// <summary>
        /// Registered as metadata, so the attribute is fixed in the workflow definition and cannot
        /// be changed on a running instance.
        /// </summary>
        public static DependencyProperty AttributeProperty = DependencyProperty.Register(
            "Attribute",
            typeof(BranchAttribute),
            typeof(ForeachActivityV2),
            new PropertyMetadata(DependencyPropertyOptions.Metadata));

        /// <summary>
        /// Passed to ForeachPersistence.ShouldRun to decide whether an item that may already have
        /// been processed gets another workflow.
        /// </summary>
        public static DependencyProperty BehaviourProperty = DependencyProperty.Register(
            "Behaviour",
            typeof(ForeachBehaviour),
            typeof(ForeachActivityV2));

        /// <summary>
        /// Also metadata; InitializeComponent sets it to true, so a new activity waits for its
        /// iterations unless the designer turns it off.
        /// </summary>
        public static DependencyProperty WaitProperty = DependencyProperty.Register(
            "Wait",
            typeof(bool),
            typeof(ForeachActivityV2),
            new PropertyMetadata(DependencyPropertyOptions.Metadata));

        /// <summary>
        /// Evaluated once per item as a boolean by CalculationEngine; a null or empty value means
        /// every item is run.
        /// </summary>
        public static DependencyProperty WhereProperty = DependencyProperty.Register(
            "Where",
            typeof(string),
            typeof(ForeachActivityV2));
        #endregion

        #region Properties

        [Browsable(false)]
        public override string Category
        {
            get
            {
                return "Looping";
            }
        }

        [Browsable(false)]
        public override List<Type> Ancestry
        {
            get
            {
                // Appends ForeachActivity to whatever list ACompositeActivityV2 returns, so checks
                // against this list match this activity as a ForeachActivity as well.
                List<Type> ancestry = base.Ancestry;
                ancestry.Add(typeof(ForeachActivity));
                return ancestry;
            }
        }

        [Description("The is the attribute that will be used in the calculation of the foreach.")]
        [Category("Information")]
        [Editor(typeof(BranchAttributeSubValueTypeEditor), typeof(UITypeEditor))]
        [RefreshProperties(RefreshProperties.Repaint)]
        [DefaultValue(null)]
        public BranchAttribute Attribute
        {
            get
            {
                return (BranchAttribute)GetValue(AttributeProperty);
            }
            set
            {
                SetValue(AttributeProperty, value);
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [RefreshProperties(RefreshProperties.Repaint)]
        [Category("Information")]
        [Browsable(true)]
        [Description("This indicates whether or not, once started, the escalation sequence is to be stopped if the deadline sequence finished first.")]
        [DefaultValue("")]
        public ForeachBehaviour Behaviour
        {
            get
            {
                // GetValue returns null when the property was never set; the enum default is used
                // then instead of failing the cast.
                object behaviour = GetValue(BehaviourProperty);
                return behaviour == null ? default(ForeachBehaviour) : (ForeachBehaviour)behaviour;

            }
            set
            {
                SetValue(BehaviourProperty, value);
            }
        }

        [RefreshProperties(RefreshProperties.Repaint)]
        [Category("Information")]
        [Browsable(true)]
        [Description("This indicates whether or not the foreach should wait for the iterations to complete.")]
        [DefaultValue("")]
        public bool Wait
        {
            get
            {
                return (bool)GetValue(WaitProperty);
            }
            set
            {
                SetValue(WaitProperty, value);
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Category("Information")]
        [Browsable(true)]
        [Editor(typeof(TextTypeEditor), typeof(UITypeEditor))]
        public string Where
        {
            get
            {
                return (string)GetValue(WhereProperty);
            }
            set
            {
                SetValue(WhereProperty, value);
            }
        }

        #endregion

        #region Construction

        public ForeachActivityV2()
        {
            InitializeComponent();
        }

        public override bool IsEnabled
        {
            get
            {
                return true;
            }
        }

        public override bool IsSupported(IDDInfoDescriptor sourceObject, ref List<string> messages)
        {
            // Support is decided only by the configured attribute; the messages list is left
            // untouched.
            return Attribute.IsSupported(sourceObject);
        }

        #endregion

        #region IActivityInfo

        protected override ActivityExecutionStatus Execute(ActivityExecutionContext context)
        {
            // With no user yet known for this activity, resolution is requested first, and the
            // main work runs later through ContinueAfterUserResolve.
            IUserInfo user = WorkflowInstanceDataManager.Instance.GetUser(this);
            if (user == null)
            {
                return RequestUserResolve(context);
            }
            return ContinueAfterUserResolve(context);
        }

        protected override ActivityExecutionStatus ContinueAfterUserResolve(ActivityExecutionContext context)
        {
            // Any exception from the loop is logged and the activity closes, so the foreach ends
            // without iterating rather than faulting the workflow.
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

        private ActivityExecutionStatus ContinueAfterUserResolveSafe(ActivityExecutionContext context)
        {
            // StartAt is checked twice. No and Yes are handled before any lookup;
            // Children is handled only once there is something to iterate, and it is
            // recorded against the first child's name.
            switch (StartAt)
            {
                case StartAtResult.No:
                    return ActivityExecutionStatus.Closed;
                case StartAtResult.Yes:

                    // When the manager reports a start at this activity's name, a "Started At"
                    // entry is tracked; execution then falls through to the normal loop.
                    if (WorkflowStartAtManager.Instance.StartedAt(WorkflowInstanceId, this.Name))
                    {
                        TrackData(new UserActionTrackData(
                            WorkflowInstanceDataManager.Instance.GetInstanceOwner(WorkflowInstanceId),
                            this.Name,
                            Title,
                            string.Format("Started At")));
                    }
                    break;
            }

            // With no users on this activity the foreach closes without looking anything up.
            List<IUserInfo> users = this.Users;
            if (users == null || users.Count == 0)
            {
                return ActivityExecutionStatus.Closed;
            }

            // Get the instance.
            WorkflowInstanceData instance = WorkflowInstanceDataManager.Instance.GetInstance(WorkflowInstanceId);
            if (instance == null)
            {
                return ActivityExecutionStatus.Closed;
            }

            // Get the right source object.
            IDataDrivenInfo source = SourceObjectBroker.Broker.Obtain<IDataDrivenInfo>(instance.SourceObject);

            // Get the attribute.
            IDataDrivenAttribute branchAttribute = null;
            try
            {
                // The attribute name is resolved against the source; for client sources where it
                // is not found, the lookup is retried on the aggregated entity. Errors are logged
                // and leave branchAttribute null, which closes the activity below.
                branchAttribute = EntityUtil.GetAttribute(BranchAttribute.ResolveAttribute(this.Attribute.Attribute, source), source);
                if ((branchAttribute == null) && (source is IClientInfo))
                {
                    try
                    {
                        IDataDrivenInfo aggrSource = EntityUtil.GetAggregatedEntity(source);
                        branchAttribute = EntityUtil.GetAttribute(BranchAttribute.ResolveAttribute(this.Attribute.Attribute, aggrSource), aggrSource);
                    }
                    catch (Exception ex)
                    {
                        CMSLogger.Logger.Error(string.Format("Error on foreach loop getting attribue to be iterated on \n{0}", ex));
                    }
                }
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(string.Format("Error on foreach loop getting attribue to be iterated on \n{0}", ex));
            }

            // Only a non-empty OneToManyCollection is iterated; a missing attribute, a null value
            // or any other value type closes the activity.
            if ((branchAttribute == null) || (branchAttribute.Value == null) || !(branchAttribute.Value is OneToManyCollection) || ((branchAttribute.Value as OneToManyCollection).Count == 0))
            {
                return ActivityExecutionStatus.Closed;
            }

            switch (StartAt)
            {
                case StartAtResult.Children:

                    if (WorkflowStartAtManager.Instance.StartedAt(WorkflowInstanceId, EnabledActivities[0].Name))
                    {
                        TrackData(new UserActionTrackData(
                            WorkflowInstanceDataManager.Instance.GetInstanceOwner(WorkflowInstanceId),
                            this.Name,
                            Title,
                            string.Format("Started At")));
                    }
                    break;
            }

            // Counts only iterations whose RunLoop returned Executing, meaning a waited-for child
            // workflow is still pending. With three items, one rejected by Where and one refused
            // by ShouldRun, count is 1; with Wait off every RunLoop returns Closed, count stays 0
            // and the activity closes at once while the started workflows run on.
            int count = 0;

            foreach (IDataDrivenInfo info in (branchAttribute.Value as OneToManyCollection))
            {
                // Null or empty skips the filter; a whitespace-only Where still reaches the
                // calculation engine.
                if (!string.IsNullOrEmpty(this.Where) || !string.IsNullOrWhiteSpace(this.Where))
                {
                    if (!CalculationEngine.Instance.CalculateBoolean(this.Where, info, branchAttribute, null))
                    {
                        continue;
                    }
                }
                if (this.RunLoop(context, info, source) == ActivityExecutionStatus.Executing)
                {
                    count++;
                }
            }

            if (count == 0)
            {
                return ActivityExecutionStatus.Closed;
            }

            // Stored in the instance under a key built from this activity's Name, so
            // ForeachCompleted can read it back on later queue events and several foreach
            // activities in one instance keep separate counts.
            instance.Attributes[this.Name + "ForEachCount"] = Convert.ToString(count);

            return ActivityExecutionStatus.Executing;
        }

        private ActivityExecutionStatus RunLoop(ActivityExecutionContext context, IDataDrivenInfo info, IDataDrivenInfo parentInfo)
        {
            // The instance is fetched again for each item; if it is gone, the item is treated as
            // finished.
            WorkflowInstanceData instance = WorkflowInstanceDataManager.Instance.GetInstance(WorkflowInstanceId);
            if (instance == null)
            {
                return ActivityExecutionStatus.Closed;
            }

            // Item ID, parent ID, instance ID, XOML ID and Behaviour decide whether this item gets
            // a workflow; the Save call further down records the item after it is accepted.
            if (!ForeachPersistence.Instance.ShouldRun(info.ID, parentInfo.ID, WorkflowInstanceId, instance.XomlId, this.Behaviour))
            {
                return ActivityExecutionStatus.Closed;
            }

            try
            {
                // Each iteration clones the template child, so no iteration shares or changes the
                // child held by this activity.
                Activity activity = EnabledActivities[0].Clone();

                // Provide a sensible name.
                string name = string.Format("{0} - {1}", Title, info.Name);
                if (activity is IActivityInfo)
                {
                    (activity as IActivityInfo).Title = name;
                }

                // Create a temporary XOML file.
                string file = FileSystemLayer.GetTempFileName();
                try
                {
                    // Write it to a file.
                    XmlTextWriter sw = new XmlTextWriter(file, Encoding.Default);
                    WorkflowMarkupSerializer wms = new WorkflowMarkupSerializer();
                    wms.Serialize(sw, activity);
                    sw.Close();

                    // Read it back and deserialise.
                    XmlReader sr = new XmlTextReader(file);
                    Activity partialActivity = wms.Deserialize(sr) as Activity;
                    sr.Close();

                    // Create a container.
                    RootWorkflowActivity operationWorkflow = new RootWorkflowActivity();
                    operationWorkflow.Name = name;
                    // Clearing the x:Class value keeps the serialized markup from naming a class
                    // for the wrapper workflow.
                    operationWorkflow.SetValue(WorkflowMarkupSerializer.XClassProperty, null);
                    operationWorkflow.Activities.Add(partialActivity);

                    // Write the contained Workflow to XOML.
                    sw = new XmlTextWriter(file, Encoding.Default);
                    wms.Serialize(sw, operationWorkflow);
                    sw.Close();

                    CMSLogger.Logger.Debug(MethodBase.GetCurrentMethod().ReflectedType.Name + "." + MethodBase.GetCurrentMethod().Name + " - Created temp file '" + file + "'");

                    // Save to the database.
                    ForeachPersistence.Instance.Save(info, parentInfo, WorkflowInstanceId, instance.XomlId);

                    // Create a new Workflow.
                    WorkflowInstanceData savedInstance = WorkflowEngine.Instance.StartDynamic(instance.InstanceId,
                        new DataDrivenEntityInfoDescriptor(info),
                        instance.InstanceOwner,
                        instance.Users,
                        file);

                    // Without Wait the iteration counts as finished as soon as the workflow has
                    // been started.
                    if (!this.Wait)
                    {
                        return ActivityExecutionStatus.Closed;
                    }

                    // The queue is named after the started instance; an item already in it means
                    // the child finished during the start, so it is consumed, the queue removed
                    // and the iteration not counted.
                    WorkflowQueue queue = this.GetQueue(context, savedInstance.QueueName);
                    if (queue.Count > 0)
                    {
                        queue.Dequeue();
                        this.RemoveQueue(context, savedInstance.QueueName);
                        return ActivityExecutionStatus.Closed;
                    }

                    // Otherwise the handler is attached and Executing is returned, which adds one
                    // to the caller's count.
                    queue.QueueItemAvailable += new EventHandler<QueueEventArgs>(ForeachCompleted);
                    return ActivityExecutionStatus.Executing;
                }
                catch (Exception ex)
                {
                    CMSLogger.Logger.Error(ex);
                    return ActivityExecutionStatus.Closed;
                }
                finally
                {
                    FileSystemLayer.TryDeleteIfExists(file);
                }
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
                return ActivityExecutionStatus.Closed;
            }
        }

        private void ForeachCompleted(object sender, QueueEventArgs e)
        {
            try
            {
                // The sender of a queue event is taken as the execution context; it is used both
                // to reach the queue and to close the activity.
                ActivityExecutionContext context = sender as ActivityExecutionContext;

                WorkflowQueue queue = this.GetQueue(context, e.QueueName);
                if (queue == null)
                {
                    CMSLogger.Logger.Error("It was not possible to get the Queue " + e.QueueName?.ToString());
                    context.CloseActivity();
                    return;
                }
                // The item is consumed and the queue removed so each child workflow's completion
                // is handled once.
                queue.Dequeue();
                this.RemoveQueue(context, e.QueueName);

                WorkflowInstanceData instance = WorkflowInstanceDataManager.Instance.GetInstance(WorkflowInstanceId);
                if (instance == null)
                {
                    context.CloseActivity();
                    return;
                }

                // Counts down the stored value: with "2" stored, the first completion writes "1"
                // and returns, the second writes "0", tracks completion and closes the activity.
                int count = Convert.ToInt32(instance.Attributes[this.Name + "ForEachCount"]);
                count--;

                instance.Attributes[this.Name + "ForEachCount"] = Convert.ToString(count);
                if (count > 0)
                {
                    return;
                }

                // Completion is tracked against the user resolved for this activity, not the
                // instance owner used for the "Started At" entries.
                IUserInfo user = WorkflowInstanceDataManager.Instance.GetUser(this);

                TrackData(new UserActionTrackData(
                        user,
                        this.Name,
                        Title,
                        string.Format("Foreach '{0}' completed.", Title)));
                context.CloseActivity();
            }
            catch (Exception ex)
            {
                // Errors are logged and not rethrown, so the queue event handler itself does not
                // throw.
                CMSLogger.Logger.Error(ex);
            }
        }
        #endregion

        #region Designer generated code

        /// <summary>
        /// Title and toolboxName share the same text; Wait defaults to true here.
        /// </summary>
        private void InitializeComponent()
        {
            // ForeachActivity
            Title = toolboxName = "For Each";
            Wait = true;
        }

        #endregion
    }

    [Serializable]
    internal sealed class ForeachActivityToolboxItemV2 : ActivityToolboxItem
    {
        public ForeachActivityToolboxItemV2(Type type)
            : base(type)
        {
        }

        private ForeachActivityToolboxItemV2(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        /// <summary>
        /// Each activity created from the toolbox gets one SequenceActivityV2 child, which RunLoop
        /// later clones as the per-item template.
        /// </summary>
        protected override IComponent[] CreateComponentsCore(IDesignerHost designerHost)
        {
            // create the Foreach activity,
            ForeachActivityV2 foreachActivity = new ForeachActivityV2();

            // add a child sequence
            foreachActivity.Activities.Add(new SequenceActivityV2());

            return new IComponent[] { foreachActivity };
        }
    }

    internal sealed class ForeachActivityValidatorV2 : CompositeActivityValidator
    {
        /// <summary>
        /// Arguments are checked first, then the base composite validation runs and the attribute
        /// check adds to its errors.
        /// </summary>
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

            ForeachActivityV2 activity = obj as ForeachActivityV2;
            if (activity == null)
            {
                throw new ArgumentException("This validator can only be used by a ForeachActivity, obj");
            }

            ValidationErrorCollection validationErrors = base.Validate(manager, obj);
            // The attribute is required only when the activity has a parent; an activity with no
            // parent passes with just the base checks.
            if (activity.Parent != null)
            {
                if ((activity.Attribute == null) || (string.IsNullOrEmpty(activity.Attribute.Attribute)))
                {
                    validationErrors.Add(new ValidationError(string.Format("{0} - A Foreach must contain an attribute in order to evaluate the documents over which to loop.", activity.Title), 0));
                }
            }
            return validationErrors;
        }
    }
}

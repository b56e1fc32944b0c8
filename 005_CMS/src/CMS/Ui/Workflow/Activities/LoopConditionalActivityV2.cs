/*
 * Repeats the loop body, which is its first enabled child, while a condition holds, running each
 * pass as a separate dynamic child workflow. For each pass, RunLoop serializes a clone of the body
 * into a temporary markup file wrapped in a new root, starts a workflow from that file and waits
 * on the child's completion queue. LoopCompleted then consumes the queue item and either ends the
 * loop, when a child was stopped, or hands control back to Execute for the next round. The
 * condition compares a chosen attribute or tag with Value through Comparison. EvaluateFirst picks
 * between while-style and do-while-style looping, using a per-activity flag stored in the
 * persisted instance attributes. A toolbox item gives each new loop one sequence child, and a
 * validator checks the condition settings at design time.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Reflection;
using System.Runtime.Serialization;
using System.Text;
using System.Xml;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.ComponentModel.Design;
using System.Workflow.ComponentModel.Serialization;
using System.Workflow.Runtime;
using CMS.Business;
using CMS.Business.DataDriven;
using CMS.Business.Util;
using CMS.Config;
using CMS.Business.Workflow;
using CMS.Business.Workflow.Activities;
using CMS.Business.User;

namespace CMS.Ui.Workflow.Activities
{
    /// <summary>
    /// Looping composite whose loop body is EnabledActivities[0]; the toolbox item and validator
    /// declared here create it and check its condition settings.
    /// </summary>
    [ToolboxItem(typeof(LoopConditionalToolboxItemV2))]
    [ActivityValidator(typeof(LoopConditionalValidatorV2))]
    [Designer(typeof(LoopDesigner), typeof(IDesigner))]
    public sealed class LoopConditionalActivityV2 : ACompositeActivityV2
    {
        #region DependencyProperties

        /// <summary>
        /// Registered as metadata, so it is set when the workflow is designed and cannot change on
        /// a running instance; it names the source-object attribute or tag that the loop condition
        /// reads.
        /// </summary>
        public static readonly DependencyProperty AttributeProperty = DependencyProperty.Register("Attribute", typeof(BranchAttribute), typeof(LoopConditionalActivityV2), new PropertyMetadata(DependencyPropertyOptions.Metadata));

        [Editor(typeof(Editors.BranchAttributeTypeEditor), typeof(UITypeEditor))]
        [Category("Query")]
        [Description("The is the attribute that will be used when determining whether or not to loop.")]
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

        /// <summary>
        /// Holds the comparison whose Evaluate methods decide each round; unlike Attribute and
        /// Value it is not registered as metadata.
        /// </summary>
        public static DependencyProperty ComparisonProperty = DependencyProperty.Register("Comparison", typeof(BranchComparison), typeof(LoopConditionalActivityV2));

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Editor(typeof(Editors.BranchComparisonTypeEditor), typeof(UITypeEditor))]
        [Category("Query")]
        [Browsable(true)]
        [Description("This is the comparison that will be applied to the attribute to determine whether or not to execute the loop.")]
        public BranchComparison Comparison
        {
            get
            {
                return (BranchComparison)GetValue(ComparisonProperty);
            }
            set
            {
                SetValue(ComparisonProperty, value);
            }
        }

        /// <summary>
        /// Right-hand side of the comparison, stored as text; for attribute conditions it is
        /// converted through the attribute model's SQL type factory when one is found.
        /// </summary>
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register("Value", typeof(string), typeof(LoopConditionalActivityV2), new PropertyMetadata(DependencyPropertyOptions.Metadata));

        [RefreshProperties(RefreshProperties.Repaint)]
        [Description("This is the value that will be applied to the loop attribute over the associated comparison operator to determine whether or not to loop.")]
        [DefaultValue("")]
        [Editor(typeof(Editors.TextTypeEditor), typeof(UITypeEditor))]
        [Category("Query")]
        public string Value
        {
            get
            {
                var value = (string)GetValue(ValueProperty);

                // A value that was never set reads as an empty string, so the comparison never
                // receives null from here.
                if (value == null)
                {
                    value = string.Empty;
                }

                return value;
            }
            set
            {
                SetValue(ValueProperty, value);
            }
        }

        /// <summary>
        /// True gives a while loop, where the condition is tested before the first pass; false
        /// gives a do-while loop, where the first pass runs untested and later rounds test it.
        /// InitializeComponent sets it to true.
        /// </summary>
        public static DependencyProperty EvaluateFirstProperty = DependencyProperty.Register("EvaluateFirst", typeof(bool), typeof(LoopConditionalActivityV2));

        [RefreshProperties(RefreshProperties.Repaint)]
        [Category("Query")]
        [Browsable(true)]
        [Description("If set to true then the Condition will will be tested before running the loop. Otherwise the loop will be run, after which the Condition will be tested to determine whether or not to run again.")]
        [DefaultValue("")]
        public bool EvaluateFirst
        {
            get
            {
                return (bool)GetValue(EvaluateFirstProperty);
            }
            set
            {
                SetValue(EvaluateFirstProperty, value);
            }
        }
        #endregion DependencyProperties

        /// <summary>
        /// Attribute that represents if a loop has already been ran through by the LoopConditionalActivity.
        /// This will help ensure that it only runs the first level loop.
        /// </summary>
        private static readonly string RUN_ALREADY_ATTRIBUTE_KEY = "HasRunAlready";

        /// <summary>
        /// Attribute key set to "true" on every child instance this loop starts, and saved with
        /// that instance.
        /// </summary>
        private static readonly string LOG_AS_PARENT = "LogAsParent";

        #region Properties

        /// <summary>
        /// Returns activity category. It is a category used to group and display IActivities.
        /// </summary>
        /// <remarks>
        /// Can be inherited.
        /// </remarks>
        [Browsable(false)]
        public override string Category
        {
            get
            {
                return "Looping";
            }
        }

        /// <summary>
        /// Returns a list of valid parents for this activity.
        /// </summary>
        [Browsable(false)]
        public override List<Type> Ancestry
        {
            get
            {
                // Extends the base list of allowed parents so this loop may also be placed inside
                // a LoopConditionalActivity.
                var validParents = base.Ancestry;
                validParents.Add(typeof(LoopConditionalActivity));
                return validParents;
            }
        }

        #endregion Properties

        #region Public

        public LoopConditionalActivityV2()
        {
            // Sets the title, toolbox name and default condition: EvaluateFirst true, an 'Equal
            // To' comparison and an empty BranchAttribute.
            InitializeComponent();
        }

        /// <summary>
        /// Determines whether the activity is supported for the specified DDInfo.
        /// </summary>
        /// <param name="sourceObject">The source object.</param>
        /// <param name="messages">The messages.</param>
        /// <returns>
        /// 	<c>true</c> if the activity is supported for the specified DDInfo is supported; otherwise, <c>false</c>.
        /// </returns>
        public override bool IsSupported(CMS.Business.DataDriven.IDDInfoDescriptor sourceObject, ref List<string> messages)
        {
            // Support is decided solely by whether the selected attribute is supported for the
            // given descriptor.
            return Attribute.IsSupported(sourceObject);
        }

        /// <summary>
        /// Returns a value indicating whether the activity is enabled by the configuration.
        /// </summary>
        public override bool IsEnabled
        {
            get
            {
                // The setting 'cms.workflow.loopconditional.activity' is passed with a default of
                // true.
                return CMSConfigurationSettings.GetConfigBoolean("cms.workflow.loopconditional.activity", true);
            }
        }
        #endregion Public

        #region Activity Execution Contexts

        /// <summary>
        /// When the loop body holds a StopActivityV2 at any depth, a TerminateActivity is appended
        /// to this loop in the running instance through WorkflowChanges, so LoopCompleted can
        /// execute it after a stop. A missing root or activity returns quietly; a rejected change
        /// or any other exception is logged, and the loop then has no terminate step.
        /// </summary>
        protected override void Initialize(System.IServiceProvider provider)
        {
            try
            {
                base.Initialize(provider);

                // GetActivity returns null when nothing of exactly that type is found, so only its
                // null-ness matters here.
                if (GetActivity(typeof(StopActivityV2), this) != null)
                {
                    // The change must go to the live instance's definition, not to this template
                    // object, so the running workflow is fetched from the engine by instance id.
                    WorkflowInstance instance = WorkflowEngine.Instance.Runtime.GetWorkflow(WorkflowInstanceId);

                    RootWorkflowActivity root = instance.GetWorkflowDefinition() as RootWorkflowActivity;

                    if (root == null)
                    {
                        return;
                    }

                    WorkflowChanges changes = new WorkflowChanges(root);
                    // The transient copy is searched by this activity's Name; the new step only
                    // takes effect once ApplyWorkflowChanges succeeds.
                    CompositeActivity me = changes.TransientWorkflow.GetActivityByName(Name) as CompositeActivity;

                    if (me == null)
                    {
                        return;
                    }

                    me.Activities.Add(new TerminateActivity());

                    try
                    {
                        instance.ApplyWorkflowChanges(changes);
                    }
                    catch (System.InvalidOperationException ioe)
                    {
                        CMSLogger.Logger.Error(ioe);
                        return;
                    }
                }
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
            }
        }

        protected override ActivityExecutionStatus Execute(ActivityExecutionContext context)
        {
            // LoopCompleted and the already-finished branch in RunLoop call back into Execute to
            // start the next round.
            return _Execute(context);
        }

        protected override ActivityExecutionStatus ContinueAfterUserResolve(ActivityExecutionContext context)
        {
            // Any exception while deciding the next round closes the activity instead of letting
            // it fault the workflow.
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
        /// Decides whether to run another pass. It returns Closed when no user is resolved, when
        /// this instance or its parent is missing or closed, or when the condition is false or
        /// cannot be read; otherwise it returns what RunLoop returns, which is Executing while a
        /// pass runs.
        /// </summary>
        private ActivityExecutionStatus ContinueAfterUserResolveSafe(ActivityExecutionContext context)
        {
            var users = Users;
            if (users == null || users.Count == 0)
            {
                return ActivityExecutionStatus.Closed;
            }
            var user = users[0];

            var instance = WorkflowInstanceDataManager.Instance.GetInstance(WorkflowInstanceId);

            // The loop never starts another run while the instance is missing, closed or
            // flagged as "Terminating" (compared without regard to case).
            if (instance == null || instance.State == WorkflowInstanceState.Closed ||
                (instance.Attributes.ContainsKey("Terminating") && string.Compare(instance.Attributes["Terminating"], bool.TrueString, true) == 0))
            {
                return ActivityExecutionStatus.Closed;
            }

            // If this is a child workflow, test whether our parent is closed. If so then we shouldn't continue.
            if (instance.ParentInstanceId != Guid.Empty)
            {
                var parent = WorkflowInstanceDataManager.Instance.GetInstance(instance.ParentInstanceId);
                if (parent == null || parent.State == WorkflowInstanceState.Closed)
                {
                    return ActivityExecutionStatus.Closed;
                }
            }

            // Do-while case: with EvaluateFirst false and no flag yet on the instance (for an
            // activity named Loop1 the key is 'Loop1HasRunAlready'), the first pass runs without
            // testing the condition, and RunLoop then sets the flag.
            if (!EvaluateFirst && !instance.Attributes.ContainsKey(Name + RUN_ALREADY_ATTRIBUTE_KEY))
            {
                TrackData(new UserActionTrackData(instance.InstanceOwner, Name, Title, string.Format("Executing loop '{0}'.", Title)));
                return RunLoop(context);
            }

            var result = false;

            // Tag conditions are evaluated against the text-replacement object for the source
            // object and instance, and any result that is not a bool counts as false.
            if (Attribute.Dependency == BranchAttribute.DependencyType.Tag)
            {
                object obj = Comparison.Evaluate<bool>(Value, SourceObjectBroker.Broker.GetTextReplacementObject(instance.SourceObject, instance.InstanceId));
                result = (obj is bool ? (bool)obj : false);
            }
            else
            {
                // Attribute conditions need the live source object; a missing object, a missing
                // attribute or an unset attribute value is written to tracking and closes the
                // loop.
                var sourceObject = SourceObjectBroker.Broker.Obtain(instance.SourceObject);

                if (sourceObject == null)
                {
                    TrackData(new UserActionTrackData(instance.InstanceOwner, Name, Title, string.Format("Could not get Source Object for '{0}'.", Comparison)));
                    return ActivityExecutionStatus.Closed;
                }

                // The configured name goes through BranchAttribute.ResolveAttribute with the
                // source object first, and the result is what EntityUtil looks up.
                var attribute = EntityUtil.GetAttribute(BranchAttribute.ResolveAttribute(Attribute.Attribute, sourceObject), sourceObject);

                if (attribute == null)
                {
                    TrackData(new UserActionTrackData(instance.InstanceOwner, Name, Title, string.Format("Could not get {0} on Source Object for '{1}'.", Attribute.Attribute, sourceObject.ID)));
                    return ActivityExecutionStatus.Closed;
                }

                if (attribute.Value == null)
                {
                    TrackData(new UserActionTrackData(instance.InstanceOwner, Name, Title, string.Format("{0} has not been set for '{1}'.", Attribute.Attribute, sourceObject.ID)));
                    return ActivityExecutionStatus.Closed;
                }

                TrackData(new UserActionTrackData(instance.InstanceOwner, Name, Title, string.Format("Evaluating Branch on '{0}'.", Attribute)));

                // When the attribute's model maps to an ISqlTypeFactoryEx, Value is converted with
                // ToDefaultValue before comparing; otherwise the raw string is compared.
                var factory = CMS.Cache.SqlTypeFactoryCache.Instance[attribute.Model] as ISqlTypeFactoryEx;

                result = factory != null ?
                    Comparison.Evaluate(attribute.Value, factory.ToDefaultValue(Value))
                    : Comparison.Evaluate(attribute.Value, Value);
            }

            // A true result starts the next pass; false closes the loop as a normal finish.
            if (result)
            {
                TrackData(new UserActionTrackData(instance.InstanceOwner, Name, Title, string.Format("Executing Loop '{0}' due to '{1}' '{2}'.", Title, Comparison.Comparison, Value)));
                return RunLoop(context);
            }

            return ActivityExecutionStatus.Closed;
        }

        /// <summary>
        /// Handles a workflow started part-way through. With Yes, it records the start at this loop
        /// and then runs normally through _ExecuteNoStartAt. With Children, it records the start at
        /// the loop body and runs a pass at once, skipping the condition. Any other result goes
        /// straight to _ExecuteNoStartAt.
        /// </summary>
        protected override ActivityExecutionStatus ContinueStartAt(ActivityExecutionContext context)
        {
            try
            {
                var startAt = StartAt;

                if (startAt == StartAtResult.Yes)
                {
                    // A 'Started At' tracking entry is written only when StartedAt reports true.
                    if (WorkflowStartAtManager.Instance.StartedAt(WorkflowInstanceId, Name))
                    {
                        TrackData(new UserActionTrackData(WorkflowInstanceDataManager.Instance.GetInstanceOwner(WorkflowInstanceId), Name, Title, string.Format("Started At")));
                    }
                }

                if (startAt == StartAtResult.Children)
                {
                    if (WorkflowStartAtManager.Instance.StartedAt(WorkflowInstanceId, EnabledActivities[0].Name))
                    {
                        TrackData(new UserActionTrackData(WorkflowInstanceDataManager.Instance.GetInstanceOwner(WorkflowInstanceId), Name, Title, string.Format("Started At")));
                    }

                    return RunLoop(context);
                }

                return _ExecuteNoStartAt(context);
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
                return ActivityExecutionStatus.Closed;
            }
        }
        #endregion Activity Execution Contexts

        #region Loop Methods

        /// <summary>
        /// Starts one pass and returns Executing while waiting on the child's queue. It returns
        /// Closed when the instance is gone, when a child that already finished was stopped, or
        /// when any step throws. The temporary file is deleted in the finally block on every path.
        /// </summary>
        private ActivityExecutionStatus RunLoop(ActivityExecutionContext context)
        {
            try
            {
                // The body is cloned rather than run in place; the toolbox item puts a
                // SequenceActivityV2 in this position.
                var seq = EnabledActivities[0].Clone();
                var name = seq.Name;

                // The child workflow is named after the body's Title when the body exposes one,
                // otherwise after its Name.
                if (seq is CMS.Business.Workflow.Activities.IActivityInfo)
                {
                    name = (seq as CMS.Business.Workflow.Activities.IActivityInfo).Title;
                }

                var filename = Business.Doc.FileSystemLayer.GetTempFileName();

                try
                {
                    // The clone is written out and read back, giving a fresh activity tree that
                    // the new root then takes as its child.
                    XmlTextWriter xmlWriter = new XmlTextWriter(filename, Encoding.Default);
                    WorkflowMarkupSerializer serializer = new WorkflowMarkupSerializer();
                    serializer.Serialize(xmlWriter, seq);
                    xmlWriter.Close();

                    System.Xml.XmlReader xmlReader = new XmlTextReader(filename);
                    Activity activity = serializer.Deserialize(xmlReader) as Activity;
                    xmlReader.Close();

                    RootWorkflowActivity root = new RootWorkflowActivity();
                    root.Name = name;

                    // set the XClass property to null
                    root.SetValue(WorkflowMarkupSerializer.XClassProperty, null);
                    root.Activities.Add(activity);

                    // The same temp file is overwritten with the wrapped root, and this file is
                    // what StartDynamic is given.
                    xmlWriter = new XmlTextWriter(filename, Encoding.Default);
                    serializer.Serialize(xmlWriter, root);
                    xmlWriter.Close();

                    CMSLogger.Logger.Debug(MethodBase.GetCurrentMethod().ReflectedType.Name + "." + MethodBase.GetCurrentMethod().Name + " - Created temp file '" + filename + "'");

                    var instance = WorkflowInstanceDataManager.Instance.GetInstance(WorkflowInstanceId);
                    if (instance == null) { return ActivityExecutionStatus.Closed; }

                    // The child is started with this instance's id, source object, owner and
                    // users; LoopCompleted later looks among GetChildInstances of this instance
                    // for a stop flag.
                    var started = WorkflowEngine.Instance.StartDynamic(instance.InstanceId, instance.SourceObject, instance.InstanceOwner, instance.Users, filename);

                    // The child is marked and saved before this activity waits, so the stored
                    // record can be read when LoopCompleted runs.
                    started.Attributes[LOG_AS_PARENT] = "true";

                    // save this instance to the database so that we can get it on the LoopCompleted event
                    WorkflowInstanceDataManager.Instance.SaveInstance(started);

                    var loop_run_key = string.Format("{0}{1}", Name, RUN_ALREADY_ATTRIBUTE_KEY);

                    // The do-while flag is written and saved only on the first pass; later passes
                    // find it and skip the save.
                    if (!instance.Attributes.ContainsKey(loop_run_key))
                    {
                        instance.Attributes[loop_run_key] = "true";
                        WorkflowInstanceDataManager.Instance.SaveInstance(instance);
                    }

                    // The completion queue is named by the started child (started.QueueName).
                    WorkflowQueue queue = GetQueue(context, started.QueueName);

                    // If the child has already posted to the completion queue, it finished before
                    // the handler could be attached. The item is consumed and the queue removed
                    // here, and the condition is evaluated again without waiting, unless a
                    // StopActivityV2 stopped the child, which ends the loop as in LoopCompleted.
                    if (queue.Count > 0)
                    {
                        queue.Dequeue();
                        RemoveQueue(context, started.QueueName);
                        string stopped;
                        if (started.Attributes.TryGetValue(StopActivityV2.TERMINATE_ATTRIBUTE, out stopped) && string.Compare(stopped, bool.TrueString, true) == 0)
                        {
                            return ActivityExecutionStatus.Closed;
                        }
                        return Execute(context);
                    }

                    // Otherwise LoopCompleted runs when the child posts, and returning Executing
                    // keeps this activity open until then.
                    queue.QueueItemAvailable += LoopCompleted;

                    return ActivityExecutionStatus.Executing;
                }
                catch (Exception ex)
                {
                    CMSLogger.Logger.Error(ex);
                    return ActivityExecutionStatus.Closed;
                }
                finally
                {
                    // The file is removed whether the start succeeded or failed.
                    CMS.Business.Doc.FileSystemLayer.TryDeleteIfExists(filename);
                }
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
                return ActivityExecutionStatus.Closed;
            }
        }

        /// <summary>
        /// Runs after a pass ends. It consumes the queue item and removes the queue, then ends the
        /// loop if a child was stopped, or asks Execute for the next round and closes the activity
        /// when that round does not keep executing.
        /// </summary>
        private void LoopCompleted(object sender, QueueEventArgs e)
        {
            try
            {
                var context = sender as ActivityExecutionContext;

                WorkflowQueue queue = GetQueue(context, e.QueueName);

                // Without the queue the activity has nothing to wait on, so it is closed at once.
                if (queue == null)
                {
                    CMSLogger.Logger.Error("It was not possible to get the Queue " + e.QueueName);
                    context.CloseActivity();
                    return;
                }

                queue.Dequeue();
                RemoveQueue(context, e.QueueName);

                var childWorkflows = WorkflowInstanceDataManager.Instance.GetChildInstances(WorkflowInstanceId);

                // Any child instance of this workflow carrying the stop flag as 'True' in any case
                // ends the loop, not only the pass that just finished.
                foreach (var child in childWorkflows)
                {
                    if (child.Attributes.ContainsKey(StopActivityV2.TERMINATE_ATTRIBUTE) && string.Compare(child.Attributes[StopActivityV2.TERMINATE_ATTRIBUTE], bool.TrueString, true) == 0)
                    {
                        var instance = WorkflowInstanceDataManager.Instance.GetInstance(WorkflowInstanceId);

                        if (instance != null)
                        {
                            // The stop flag on this instance is set to 'false' before the loop
                            // ends.
                            instance.Attributes[StopActivityV2.TERMINATE_ATTRIBUTE] = "false";
                            WorkflowInstanceDataManager.Instance.SaveInstance(instance);
                        }

                        // Initialize adds a TerminateActivity as the second child when the body
                        // holds a stop activity; when it is present it is executed, with
                        // OnChildFaulting attached to its Faulting event, otherwise only this loop
                        // closes.
                        if (Activities.Count == 2 && Activities[1] is System.Workflow.ComponentModel.TerminateActivity)
                        {
                            Activities[1].Faulting += new EventHandler<ActivityExecutionStatusChangedEventArgs>(OnChildFaulting);
                            context.ExecuteActivity(Activities[1]);
                        }
                        else
                        {
                            context.CloseActivity();
                        }
                        return;
                    }
                }

                // Executing means RunLoop started another pass and subscribed again; any other
                // status means the loop is finished.
                if (Execute(context) != ActivityExecutionStatus.Executing)
                {
                    context.CloseActivity();
                }
            }
            catch (Exception ex)
            {
                // Errors are logged, and the activity is closed when the sender is an execution
                // context.
                CMSLogger.Logger.Error(ex);
                (sender as ActivityExecutionContext)?.CloseActivity();
            }
        }

        /// <summary>
        /// Depth-first search for an activity whose runtime type equals activityType exactly, so
        /// subclasses do not match. It returns null when nothing matches at any depth; otherwise it
        /// returns a list that starts with sequence and ends with the match.
        /// </summary>
        private List<Activity> GetActivity(Type activityType, CompositeActivity sequence)
        {
            List<Activity> ret = new List<Activity>();

            ret.Add(sequence);

            foreach (var activity in sequence.Activities)
            {
                if (activity.GetType().Equals(activityType))
                {
                    ret.Add(activity);
                    return ret;
                }
                else if (activity is CompositeActivity)
                {
                    ret.Add(activity);

                    var path = GetActivity(activityType, activity as CompositeActivity);

                    // A null result from a branch that has no match lets the search go on to the
                    // next sibling.
                    if (path != null && path.Count > 0)
                    {
                        foreach (var el in path)
                        {
                            ret.Add(el);
                        }

                        return ret;
                    }
                }
            }

            return null;
        }

        #endregion Loop Methods

        #region InitializeComponent

        /// <summary>
        /// Initialize parameters of the conditional branch activity.
        /// </summary>
        private void InitializeComponent()
        {
            Title = toolboxName = "Loop (Conditional)";

            EvaluateFirst = true;
            Comparison = new BranchComparison("Equal To");
            Attribute = new BranchAttribute();
        }

        #endregion InitializeComponent
    }

    /// <summary>
    /// Toolbox entry that creates each new loop with one SequenceActivityV2 child, which becomes
    /// the body that RunLoop clones.
    /// </summary>
    [Serializable]
    internal sealed class LoopConditionalToolboxItemV2 : ActivityToolboxItem
    {
        public LoopConditionalToolboxItemV2(Type type)
            : base(type)
        {
        }

        /// <summary>
        /// Deserialization constructor used to restore this serializable toolbox item.
        /// </summary>
        private LoopConditionalToolboxItemV2(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        protected override System.ComponentModel.IComponent[] CreateComponentsCore(IDesignerHost designerHost)
        {
            LoopConditionalActivityV2 LoopConditional = new LoopConditionalActivityV2();
            LoopConditional.Activities.Add(new SequenceActivityV2());
            return new IComponent[] { LoopConditional };
        }
    }

    /// <summary>
    /// Adds checks on the loop condition to the base composite validation; a null manager or
    /// object, or an object that is not this loop type, throws instead of being reported.
    /// </summary>
    internal sealed class LoopConditionalValidatorV2 : CompositeActivityValidator
    {
        #region Validate

        /// <summary>
        /// Validates the user-defined property.
        /// </summary>
        /// <param name="manager">The validation manager that is calling this validator.</param>
        /// <param name="obj">The object to validate.</param>
        /// <returns>A ValidationErrorCollection of validation errors.</returns>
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

            LoopConditionalActivityV2 branch = obj as LoopConditionalActivityV2;

            if (branch == null)
            {
                throw new ArgumentException("This validator can only be used by a LoopConditionalActivity, obj");
            }

            ValidationErrorCollection validationErrors = base.Validate(manager, obj);

            // The condition is checked only once the loop has a parent, so a loop not yet placed
            // in a workflow reports only the base errors.
            if (branch.Parent != null)
            {
                // Tag conditions need no attribute name, but every other dependency type must name
                // one, and a null Attribute always fails.
                if (branch.Attribute == null || (branch.Attribute.Dependency != BranchAttribute.DependencyType.Tag && string.IsNullOrEmpty(branch.Attribute.Attribute)))
                {
                    validationErrors.Add(new ValidationError(string.Format("{0} - A Loop must contain an attribute in order to evaluate the loop.", branch.Title), 0));
                }

                if (branch.Comparison == null)
                {
                    validationErrors.Add(new ValidationError(string.Format("{0} - A Loop must contain a comparsion in order to evaluate the loop.", branch.Title), 0));
                }

                // The 'Otherwise' comparison is refused for loops and reported as an error.
                if (branch.Comparison != null && branch.Comparison.Comparison == "Otherwise")
                {
                    validationErrors.Add(new ValidationError(string.Format("{0} - A Loop Conditional comparison cannot be of type 'Otherwise'.", branch.Title), 0));
                }
            }

            return validationErrors;
        }

        #endregion Validate
    }
}

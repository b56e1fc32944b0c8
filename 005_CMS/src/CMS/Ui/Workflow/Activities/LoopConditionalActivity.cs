/*
 * Defines a workflow activity that runs its single child body again and again while an attribute
 * of the workflow's source object, compared with a configured value, stays true. Execute resolves
 * the instance's user, and then ContinueAfterUserResolve decides whether to run the body. RunLoop
 * runs a clone of the first enabled child in a new execution context and returns Executing.
 * OnLoopClosed then completes that context and calls Execute again to test for another pass. When
 * EvaluateFirst is false, the first pass skips the test; this is tracked by a per-name marker in
 * the instance's Attributes, which is removed when the loop ends through the condition.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Workflow.ComponentModel;
using CMS.Business.Workflow;
using CMS.Business.Util;
using CMS.Config;
using CMS.Ui.Workflow.Editors;
using CMS.Business.Workflow.Activities;
using CMS.Business.Security.Shared;
using CMS.Business.DataDriven;
using CMS.Business.User;
using CMS.Ui.Util;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.ComponentModel.Serialization;
using System.Drawing.Design;
using System.ComponentModel.Design;

namespace CMS.Ui.Workflow.Activities
{
    /// <summary>
    /// The toolbox item adds a SequenceActivity as the body when the activity is dropped. The
    /// validator checks the query properties, and LoopDesigner draws the loop-back line and limits
    /// the body to one direct child.
    /// </summary>
    [ToolboxItem(typeof(LoopConditionalToolboxItem))]
    [ActivityValidator(typeof(LoopConditionalValidator))]
    [Designer(typeof(LoopDesigner), typeof(IDesigner))]
    public sealed class LoopConditionalActivity : ACompositeActivity
    {
        #region Public methods and properties

        [Editor(typeof(BranchAttributeTypeEditor), typeof(UITypeEditor))]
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
        /// Registered with the Metadata option, which in Workflow Foundation makes the value part
        /// of the workflow definition rather than something set on a running instance. Value is
        /// registered the same way; Comparison and EvaluateFirst are not.
        /// </summary>
        public static readonly DependencyProperty AttributeProperty = DependencyProperty.Register("Attribute", typeof(BranchAttribute), typeof(LoopConditionalActivity), new PropertyMetadata(DependencyPropertyOptions.Metadata));

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Editor(typeof(BranchComparisonTypeEditor), typeof(UITypeEditor))]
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
        public static DependencyProperty ComparisonProperty = DependencyProperty.Register("Comparison", typeof(BranchComparison), typeof(LoopConditionalActivity));

        [RefreshProperties(RefreshProperties.Repaint)]
        [Description("This is the value that will be applied to the loop attribute over the associated comparison operator to determine whether or not to loop.")]
        [DefaultValue("")]
        [Editor(typeof(TextTypeEditor), typeof(UITypeEditor))]
        [Category("Query")]
        public string Value
        {
            get
            {
                return (string)GetValue(ValueProperty);
            }
            set
            {
                SetValue(ValueProperty, value);
            }
        }
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register("Value", typeof(string), typeof(LoopConditionalActivity), new PropertyMetadata(DependencyPropertyOptions.Metadata));

        /// <summary>
        /// When false, the loop behaves like do-while: the body runs once before the condition is
        /// first checked. When true, which is the constructor default, it behaves like while and
        /// may run zero times.
        /// </summary>
        [RefreshProperties(RefreshProperties.Repaint)]
        [Category("Query")]
        [Browsable(true)]
        [Description("If set to true then the Question will be asked before running the loop. Otherwise the loop will be run, after which the question will be asked to determine whether or not to run again.")]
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
        public static DependencyProperty EvaluateFirstProperty = DependencyProperty.Register("EvaluateFirst", typeof(bool), typeof(LoopConditionalActivity));

        [Browsable(false)]
        public override string Category
        {
            get
            {
                return "Looping";
            }
        }
        #endregion

        #region Constructors

        public LoopConditionalActivity()
            : base()
        {
            InitializeComponent();
        }
        #endregion

        #region Public methods and properties

        /// <summary>
        /// Support is decided entirely by Attribute.IsSupported for the given descriptor; messages
        /// is left as it was passed in.
        /// </summary>
        public override bool IsSupported(IDDInfoDescriptor sourceObject, ref List<string> messages)
        {
            return Attribute.IsSupported(sourceObject);
        }

        public override bool IsEnabled
        {
            get
            {
                return CMS.Config.CMSConfigurationSettings.GetConfigBoolean("cms.workflow.loopconditional.activity", true);
            }
        }

        /// <summary>
        /// Entered both on first execution and from OnLoopClosed after each pass, so the user check
        /// repeats before every condition test.
        /// </summary>
        protected override ActivityExecutionStatus Execute(ActivityExecutionContext context)
        {
            // Let's request to resolve the user to which this activity is associated
            IUserInfo user = WorkflowInstanceDataManager.Instance.GetUser(this);
            if (user != null)
            {
                return ContinueAfterUserResolve(context);
            }
            return RequestUserResolve(context);
        }

        /// <summary>
        /// Returns Executing while a body pass is running and Closed when the loop is over or the
        /// instance data is gone. It returns Canceling only when the user still cannot be found.
        /// </summary>
        protected override ActivityExecutionStatus ContinueAfterUserResolve(ActivityExecutionContext context)
        {
            IUserInfo user = WorkflowInstanceDataManager.Instance.GetUser(this);
            if (user == null)
            {
                CMSLogger.Logger.Error("The user is still not available");
                return ActivityExecutionStatus.Canceling;
            }

            WorkflowInstanceData wfData = WorkflowInstanceDataManager.Instance.GetInstance(WorkflowInstanceId);
            if (wfData == null)
            {
                return ActivityExecutionStatus.Closed;
            }

            // First pass of a run-first loop. For an activity named 'loop1' the marker key is
            // 'loop1HasRunAlready'; once it is set, later calls skip this block and go to the
            // condition test.
            if (!EvaluateFirst && !wfData.Attributes.ContainsKey(Name + RUN_ALREADY_ATTRIBUTE_KEY))
            {
                wfData.Attributes[Name + RUN_ALREADY_ATTRIBUTE_KEY] = "true";
                TrackData(new UserActionTrackData(wfData.InstanceOwner, Title, String.Format("Executing loop '{0}'.", Title)));
                return RunLoop(context);
            }

            object value = Attribute.GetValue(wfData.SourceObject, wfData.InstanceId);
            // A missing or empty attribute value ends the loop instead of being compared. The
            // marker is cleared so that the next time this activity is reached, a run-first loop
            // again starts with an unconditional pass.
            if(value == null || String.IsNullOrEmpty(value.ToString()))
            {
                wfData.Attributes.TryRemove(Name + RUN_ALREADY_ATTRIBUTE_KEY, out _);
                return ActivityExecutionStatus.Closed;
            }

            bool shouldBranch = Comparison.Evaluate(value, Value);
            if (shouldBranch)
            {
                TrackData(new UserActionTrackData(wfData.InstanceOwner, Title, String.Format("Executing Loop '{0}' due to '{1}' '{2}' '{3}'.", Title, value.ToString(), Comparison.Comparison, Value)));
                return RunLoop(context);
            }

            wfData.Attributes.TryRemove(Name + RUN_ALREADY_ATTRIBUTE_KEY, out _);
            return ActivityExecutionStatus.Closed;
        }

        /// <summary>
        /// Starts one pass of the body. A fresh clone in its own execution context is made each
        /// time, because Workflow Foundation does not execute the same activity instance again once
        /// it has closed in a context. The Closed subscription is what brings control back to
        /// OnLoopClosed.
        /// </summary>
        ActivityExecutionStatus RunLoop(ActivityExecutionContext context)
        {
            try
            {
                // Relies on the body being the first enabled child, which the toolbox item and
                // designer arrange; with no enabled child the index throws and the catch closes
                // the loop.
                Activity branch = this.EnabledActivities[0].Clone();
                ActivityExecutionContext branchContext = context.ExecutionContextManager.CreateExecutionContext(branch);
                branchContext.Activity.Closed += OnLoopClosed;
                branchContext.ExecuteActivity(branchContext.Activity);

                return ActivityExecutionStatus.Executing;
            }
            catch (Exception e)
            {
                // A failure while starting the pass is logged and reported to the instance owner,
                // and the loop closes instead of faulting.
                CMSLogger.Logger.Error(e);
                TrackData(new UserActionTrackData(WorkflowInstanceDataManager.Instance.GetInstanceOwner(WorkflowInstanceId), Title, String.Format("An unexpected problem occurred while attempting to execute the loop '{0}'.", Title)));
                return ActivityExecutionStatus.Closed;
            }
        }

        #endregion

        #region Event handlers

        /// <summary>
        /// sender is the parent execution context, whose activity must be this loop. Once the
        /// pass's context is completed, a cancel in progress closes the loop, while a normal pass
        /// re-runs Execute and closes only if no further pass was started.
        /// </summary>
        void OnLoopClosed(object sender, ActivityExecutionStatusChangedEventArgs e)
        {
            if (e == null)
            {
                throw new ArgumentNullException("OnLoopClosed parameter 'e' is null.");
            }

            if (sender == null)
            {
                throw new ArgumentNullException("OnLoopClosed parameter 'sender' is null.");
            }

            ActivityExecutionContext executionContext = sender as ActivityExecutionContext;
            if (executionContext == null)
            {
                throw new ArgumentException("OnLoopClosed parameter 'sender' is not ActivityExecutionContext.");
            }

            LoopConditionalActivity activity = executionContext.Activity as LoopConditionalActivity;
            if (activity == null)
            {
                throw new ArgumentException("OnLoopClosed parameter 'sender' does not contain a 'Sequence' activity.");
            }

            // The finished pass's handler and context are released first; each pass subscribes its
            // own clone, so no handler is left attached.
            e.Activity.Closed -= OnLoopClosed;
            executionContext.ExecutionContextManager.CompleteExecutionContext(
                executionContext.ExecutionContextManager.GetExecutionContext(e.Activity));

            if (ExecutionStatus == ActivityExecutionStatus.Canceling)
            {
                executionContext.CloseActivity();
                return;
            }

            if (ExecutionStatus == ActivityExecutionStatus.Executing)
            {
                if (this.Execute(executionContext) != ActivityExecutionStatus.Executing)
                {
                    executionContext.CloseActivity();
                }
            }
        }

        #endregion

        #region Private stuff

        /// <summary>
        /// New loops evaluate first and compare with 'Equal To'. Attribute and Value start unset,
        /// which the validator reports.
        /// </summary>
        private void InitializeComponent()
        {
            Title = toolboxName = "Loop (Conditional)";
            EvaluateFirst = true;
            Comparison = new BranchComparison("Equal To");
        }

        /// <summary>
        /// Suffix added to the activity Name, so loops with different names keep separate markers
        /// in the same instance.
        /// </summary>
        private static string RUN_ALREADY_ATTRIBUTE_KEY = "HasRunAlready";

        #endregion
    }
}

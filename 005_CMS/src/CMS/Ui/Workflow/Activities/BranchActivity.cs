using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Linq;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.ComponentModel.Design;
using System.Workflow.Runtime;
using System.Xml.Serialization;

using CMS.Business.DataDriven;
using CMS.Business.Util;
using CMS.Business.Workflow;
using CMS.Config;
using CMS.Ui.Workflow.Editors;

namespace CMS.Ui.Workflow.Activities
{
    [Designer(typeof(BranchActivityDesigner), typeof(IDesigner))]
    [ToolboxItem(typeof(BranchToolboxItem))]
    [ActivityValidator(typeof(BranchActivityValidator))]
    [Description("Branch (Conditional)")]
    public class BranchActivity
        : ASequenceActivity, IActivityEventListener<ActivityExecutionStatusChangedEventArgs>
    {
        #region Properties
        /// <summary>
        /// Gets or sets the BranchOn.
        /// </summary>
        /// <value>The BranchOn.</value>
        [Editor(typeof(BranchAttributeTypeEditor), typeof(UITypeEditor))]
        [Category("Information")]
        [Description("The is the attribute that will be used when evaluating this Branch.")]
        [RefreshProperties(RefreshProperties.Repaint)]
        [DefaultValue(null)]
        public BranchAttribute BranchOn
        {
            get
            {
                return (BranchAttribute)GetValue(BranchOnProperty);
            }
            set
            {
                SetValue(BranchOnProperty, value);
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

        #endregion Properties

        #region Lifecycle
        /// <summary>
		/// Default constructor
		/// </summary>
		public BranchActivity()
		{
			InitializeComponent();
		}

        public void InitializeComponent()
        {
            this.Title =
                this.toolboxName = "Branch (Conditional)";
        }
        #endregion Lifecycle

        
        #region Implementation of IActivity
        /// <summary>
        /// Determines whether [is supported] [the current runtime through the specified messages].
        /// </summary>
        /// <param name="sourceObject">The source object.</param>
        /// <param name="messages">The messages indicating why an Activity is not supported.</param>
        /// <returns>
        /// 	<c>true</c> if [is supported] [the current runtime through the specified messages]; otherwise, <c>false</c>.
        /// </returns>
        public override bool IsSupported(IDDInfoDescriptor sourceObject, ref List<string> messages)
        {
            // Support depends entirely on whether BranchOn can read a value from this kind of
            // source object; BranchOn must be set before this is called.
            return BranchOn.IsSupported(sourceObject);
        }

        /// <summary>
        /// Determines whether this Activity is enabled.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is enabled; otherwise, <c>false</c>.
        /// </value>
        public override bool IsEnabled
        {
            get
            {
                return CMSConfigurationSettings.GetConfigBoolean("cms.workflow.branch.activity", true);
            }
        }
        #endregion Implementation of IActivity

        /// <summary>
        /// Activity Execution handler.
        /// </summary>
        /// <param name="executionContext">
        /// The activity execution context.
        /// </param>
        /// <returns>
        /// The activity execution status.
        /// </returns>
        protected override ActivityExecutionStatus Execute(ActivityExecutionContext executionContext)
        {
            // With no enabled choices there is nothing to run, so the branch completes at once.
            if (EnabledActivities.Count == 0)
                return ActivityExecutionStatus.Closed;

            WorkflowInstanceData data = WorkflowInstanceDataManager.Instance.GetInstance(WorkflowInstanceId);
            if (data == null)
            {
                return ActivityExecutionStatus.Closed;
            }

            object value = BranchOn.GetValue(data.SourceObject, data.InstanceId);
            // A missing or empty value closes the branch without running any choice, including the
            // Otherwise choice.
            if(value == null || String.IsNullOrEmpty(value.ToString()))
            {
                return ActivityExecutionStatus.Closed;
            }

            TrackData(new UserActionTrackData(data.InstanceOwner, Title, String.Format("Evaluating Branch on '{0}'.", BranchOn)));

            ActivityExecutionStatus status = ActivityExecutionStatus.Closed;
            bool executedAtLeastOne = false;

            // We can get away with 'foreach' here because we know that there is only one child. We dont
            // stipulat it via actual value because we want to accomodate future flexibility.
            foreach (BranchChoiceActivity branch in EnabledActivities)
            {
                String sourceValue = branch.Value;
                // A choice with no comparison value is skipped here; this is how an Otherwise
                // choice is left for the fallback pass below.
                if (String.IsNullOrEmpty(sourceValue))
                {
                    continue;
                }

                try
                {
                    bool conditionMet = branch.Comparison.Evaluate(value, sourceValue);
                    if (conditionMet)
                    {
                        executedAtLeastOne = true;

                        TrackData(new UserActionTrackData(data.InstanceOwner, Title, 
                            String.Format("Executing Branch '{0}' due to '{1}' '{2}' '{3}'.",
                                branch.Title, value.ToString(), branch.Comparison.Comparison, sourceValue)));

                        // The branch is pass as 'this' to the BranchChoiceActivity to allow it to get the Ids for ,
                        // in particular, the document id of the associated document.
                        branch.RegisterForStatusChange(Activity.ClosedEvent, this);
                        executionContext.ExecuteActivity(branch);

                        status = ActivityExecutionStatus.Executing;
                    }
                }
                catch(Exception exc)
                {
                    CMSLogger.Logger.Error(exc);
                }
            }

            // The Otherwise choice runs only when no other choice matched; the validator allows at
            // most one of them.
            if (!executedAtLeastOne)
            {
                foreach (BranchChoiceActivity branch in EnabledActivities)
                {
                    if(branch.Comparison.Comparison == "Otherwise")
                    {
                        TrackData(new UserActionTrackData(data.InstanceOwner, Title,
                            String.Format("Executing Default Branch {0}.", branch.Title)));

                        // The branch is pass as 'this' to the BranchChoiceActivity to allow it to get the Ids for ,
                        // in particular, the document id of the associated document.
                        branch.RegisterForStatusChange(Activity.ClosedEvent, this);
                        executionContext.ExecuteActivity(branch);
                        status = ActivityExecutionStatus.Executing;

                        // Ensure we only do this one and one time only.
                        break;
                    }                    
                }
            }

            // Closed when nothing was started, Executing while started children are still running
            // and will close the branch through OnEvent.
            return status;
        }

        #region IActivityEventListener<ActivityExecutionStatusChangedEventArg> Implementation

        /// <summary>
        /// Occurs when [activity specific event occurs].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Workflow.ComponentModel.ActivityExecutionStatusChangedEventArgs"/> instance containing the event data.</param>
        void IActivityEventListener<ActivityExecutionStatusChangedEventArgs>.OnEvent(object sender, ActivityExecutionStatusChangedEventArgs e)
        {
            if (sender == null)
            {
                throw new ArgumentNullException("sender");
            }

            if (e == null)
            {
                throw new ArgumentException("e");
            }

            ActivityExecutionContext context = sender as ActivityExecutionContext;
            if (context == null)
            {
                throw new ArgumentException("The sender must be an ActivityExecutionContext", "sender");
            }

            // Check for the closing status of the activity(a child activity of the composite activity},
            // if the child activity is closed, then close this composite activity.
            if (e.ExecutionStatus == ActivityExecutionStatus.Closed)
            {
                // Unregistered first so a child that is run again later does not deliver a stale
                // Closed notification.
                e.Activity.UnregisterForStatusChange(Activity.ClosedEvent, this);
                BranchActivity branchParentActivity = context.Activity as BranchActivity;
                if(branchParentActivity == null)
                {
                    return;
                }

                // ensure all children have completed before closing the parent
                bool childrenComplete = true;
                for(int i = 0; i < branchParentActivity.EnabledActivities.Count; ++i)
                {
                    Activity child = branchParentActivity.EnabledActivities[i];

                    // Initialized children were never started, so only children still running keep
                    // the branch open.
                    if(child.ExecutionStatus != ActivityExecutionStatus.Initialized &&
                        child.ExecutionStatus != ActivityExecutionStatus.Closed)
                    {
                        childrenComplete = false;
                    }
                }

                // ok - so close up shop, but check all else is ok first.
                if(childrenComplete)
                {
                    context.CloseActivity();
                }
            }
        }
        #endregion // IActivityEventListener<ActivityExecutionStatusChangedEventArg> Implementation

        /// <summary>
        /// This method is called handle clean up actions like releasing resources when the parent workflow cancelled
        /// Like state machine workflows, canceling a sequential workflow may leave various child activities
        /// in executing state. This method is called run custom cleanup logic for a sequential activity
        /// being canceled.
        /// Example: In the application protocol, some acknowledgment (child activity) from the customer is being pending,
        /// if the application work cancel (other child activity), the protocol activity would cancel the pending
        /// acknowledgment activity so as to release any allocated resources. The "Cancel" method is called along
        /// with all the child activities being canceled also being canceled, where you can execute any additional
        /// code being required here to release allocated resources.
        /// </summary>
        /// <param name="executionContext"></param>
        /// <returns></returns>
        protected override ActivityExecutionStatus Cancel(ActivityExecutionContext executionContext)
        {
            if (executionContext == null)
            {
                throw new ArgumentNullException("executionContext");
            }

            //
            // Check if the child activities have completed, if not mark them for cancelling execution
            bool running = false;
            for (int i = 0; i < EnabledActivities.Count; ++i)
            {
                // Executing children are asked to cancel; any child still running or cancelling
                // means this activity must keep Canceling until they close.
                Activity activity = EnabledActivities[i];
                if (activity.ExecutionStatus == ActivityExecutionStatus.Executing)
                {
                    executionContext.CancelActivity(activity);
                    running = true;
                }
                else
                {
                    if (activity.ExecutionStatus == ActivityExecutionStatus.Canceling ||
                        activity.ExecutionStatus == ActivityExecutionStatus.Faulting)
                    {
                        running = true;
                    }
                }
            }
            // The flag is true when at least one child is still busy; in that case Canceling is
            // returned and Closed otherwise.
            return running == true ? ActivityExecutionStatus.Canceling : ActivityExecutionStatus.Closed;
        }

        public static readonly DependencyProperty BranchOnProperty =
            DependencyProperty.Register("BranchOn", typeof(BranchAttribute), typeof(BranchActivity),
                new PropertyMetadata(DependencyPropertyOptions.Metadata));
    }

    /// <summary>
    /// This class defines the Toolbox Item associated with the BranchActivity.
    /// </summary>
    [Serializable]
    internal sealed class BranchToolboxItem : ActivityToolboxItem
    {
        public BranchToolboxItem(Type type)
            : base(type)
        {
        }

        private BranchToolboxItem(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
        }

        protected override IComponent[] CreateComponentsCore(IDesignerHost designerHost)
        {
            // A new Branch starts with two empty choices so the designer shows a conditional with
            // two paths.
            CompositeActivity branchActivity = new BranchActivity();
            branchActivity.Activities.Add(new BranchChoiceActivity());
            branchActivity.Activities.Add(new BranchChoiceActivity());
            return new IComponent[] { branchActivity };
        }
    }
}

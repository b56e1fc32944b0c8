/*
 * Runs a user-driven, multi-way branch inside a workflow: each enabled child activity is one
 * option, the assigned user picks among them, and the picked children then run side by side.
 * Execute resolves the user, and ContinueAfterUserResolve builds an index-to-title map of the
 * options and issues a request. The answer arrives through UserChoiceConfirmed, which schedules
 * every chosen child and registers for each child's Closed event. OnEvent then closes the parent
 * once no child is still running. Cancel and OnActivityChangeAdd keep the same bookkeeping for
 * cancellation and for children added while executing.
 */
using System;
using System.Collections.Generic;
using System.Workflow.ComponentModel;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Workflow.ComponentModel.Compiler;
using System.Collections;
using System.Workflow.Runtime; 
using System.Workflow.ComponentModel.Design;
using CMS.Business.CallLog;
using CMS.Business.DataDriven.Archive;
using CMS.Business.Util;
using CMS.Business.Workflow;
using CMS.Business.Workflow.Activities;
using CMS.Business.Workflow.Requests;
using CMS.Business.User;
using CMS.Config;

namespace CMS.Ui.Workflow.Activities
{
	/// <summary>
    /// 
    /// When the MultipleChoice Activity is executed, it will notify the approver of a task to complete.
    /// The Approver is then prompted by the designated system. The user is given the opportunity to
    /// select one or more of the designated options.  Upon submission of the selection, the designated
    /// activities will be executed within their respectively associated branch.
	/// </summary>
    [Designer(typeof(BranchMultipleChoiceActivityDesigner), typeof(IDesigner))]
    [ToolboxItemAttribute(typeof(BranchMultipleChoiceActivityToolboxItem))]
    [ActivityValidatorAttribute(typeof(CMS.Ui.Workflow.Activities.BranchMultipleChoiceActivityValidator))]
    [Description("Branch (Multiple Choice)")]
    public class BranchMultipleChoiceActivity : ASequenceActivity, IActivityEventListener<ActivityExecutionStatusChangedEventArgs>
    {
        #region Properties

        /// <summary>
        /// Both properties use the Metadata option, so they are fixed in the workflow definition
        /// and read-only while an instance runs.
        /// </summary>
        public static readonly DependencyProperty AtLeastOneProperty = DependencyProperty.Register("AtLeastOne", typeof(bool), typeof(BranchMultipleChoiceActivity), new PropertyMetadata(DependencyPropertyOptions.Metadata));
        public static readonly DependencyProperty OptionsProperty = DependencyProperty.Register("Options", typeof(BranchMultipleChoiceOptions), typeof(BranchMultipleChoiceActivity), new PropertyMetadata(DependencyPropertyOptions.Metadata)); 

        /// <summary>
        /// Indicates whether or not the choice presented to the user upon execution of the activity
        /// will allow a user to chose no options or whether it will require that they choose at
        /// least one option.
        /// </summary>
        [RefreshProperties(RefreshProperties.Repaint)]
        [Category("Information")]
        [Browsable(true)]
        [Description("When set to true, this indicates that at least one branch choice must be selected, when set to false the user has the option of choosing no branch.")]
        [DefaultValue("")]
        public bool AtLeastOne
        {
            get
            {
                // A stored null reads as false, so an unset property behaves like AtLeastOne =
                // false.
                object atLeastOne = GetValue(AtLeastOneProperty);
                if (atLeastOne != null &&
                    Convert.ToBoolean(atLeastOne))
                {
                    return true;
                }

                return false;
            }
            set
            {
                SetValue(AtLeastOneProperty, value);
            }
        }

        /// <summary>
        /// Determines the type of user input that UI hosts should collect.
        /// </summary>
        [RefreshProperties(RefreshProperties.Repaint)]
        [Category("Information")]
        [Browsable(true)]
        [Description("When set to true, this indicates that at least one branch choice must be selected, when set to false the user has the option of choosing no branch.")]
        [DefaultValue("")]
        public BranchMultipleChoiceOptions Options
        {
            get
            {
                // Null, or a value of another type, falls back to OnlyOne, the same default
                // InitializeComponent sets.
                object option = GetValue(OptionsProperty);
                if (option == null)
                {
                    return BranchMultipleChoiceOptions.OnlyOne;
                }

                if (!(option is BranchMultipleChoiceOptions))
                {
                    return BranchMultipleChoiceOptions.OnlyOne;
                }

                return (BranchMultipleChoiceOptions)option;
            }
            set
            {
                SetValue(OptionsProperty, value);
            }
        }
 
        /// <summary>
        /// Overides the base class category to be hidden.
        /// </summary>
        [Browsable(false)]
        public override string Category
        {
            get
            {
                return "Branching";
            }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Constructor for the BranchMultipleChoiceActivity class.
        /// </summary>
        public BranchMultipleChoiceActivity()
        {
            this.InitializeComponent();
        }

        #endregion

        /// <summary>
        /// Sets the title and toolbox name of the activity.
        /// </summary>
        public void InitializeComponent()
        {
            this.Title = this.toolboxName = "Branch (Multiple Choice)";
            Options = BranchMultipleChoiceOptions.OnlyOne;
        }
        
        /// <summary>
        /// Determines if the Activity is enabled.
        /// </summary>
        public override bool IsEnabled
        {
            get
            {
                // Read from configuration on each access; when the key is absent the activity
                // counts as enabled.
                return CMSConfigurationSettings.GetConfigBoolean("cms.workflow.branchmultiplechoice.activity", true);
            }
        }

        #region Base Class Methods

        protected override ActivityExecutionStatus Execute(ActivityExecutionContext context)
        {
            // With no enabled children there is nothing to choose, so the activity closes at once
            // without contacting any user.
            if (EnabledActivities.Count == 0)
            {
                return ActivityExecutionStatus.Closed;
            }

            IUserInfo user = WorkflowInstanceDataManager.Instance.GetUser(this);
            if (user == null)
            {
                // No user is known yet, so the base class's resolution request handles it instead
                // of asking for a choice now.
                return this.RequestUserResolve(context);
            }

            return this.ContinueAfterUserResolve(context);
        }

        protected override ActivityExecutionStatus ContinueAfterUserResolve(ActivityExecutionContext context)
        {
            // Repeats the checks of Execute because, as an override, this method is not entered
            // only from Execute.
            if (EnabledActivities.Count == 0)
            {
                return ActivityExecutionStatus.Closed;
            }

            IUserInfo user = WorkflowInstanceDataManager.Instance.GetUser(this);
            if (user == null)
            {
                // The user should already be available.
				CMSLogger.Logger.Error("The user is still not available");
                // Returning Canceling rather than Closed ends this step as cancelled when
                // resolution produced no user.
                return ActivityExecutionStatus.Canceling;
            }

            WorkflowInstanceData data = WorkflowInstanceDataManager.Instance.GetInstance(this.WorkflowInstanceId);
            if (data == null)
            {
                // Without instance data there is no source object for text substitution, so the
                // step closes without issuing a request.
                return ActivityExecutionStatus.Closed;
            }

            this.TrackData(new CMS.Business.Workflow.UserActionTrackData(data.InstanceOwner, Title, string.Format("Requesting multiple branch selection from '{0}'.", user.FriendlyName)));

            // Keys are positions in EnabledActivities, not a running counter. Children that are
            // not IActivityInfo are skipped and leave gaps: children [A, plain, C] give keys 0 and
            // 2. The user's answer returns these keys, which UserChoiceConfirmed uses directly as
            // indexes.
            Dictionary<int, string> options = new Dictionary<int, string>();
            for (int i = 0; i < this.EnabledActivities.Count; i++)
            {
                IActivityInfo activity = EnabledActivities[i] as IActivityInfo;
                if (activity == null)
                {
                    continue;
                }

                // Titles pass through TextSubstitution against the instance's source object, so
                // placeholders in a branch title are filled in before the user sees them.
                options[i] = DocumentLibraryUtil.Instance.TextSubstitution(data.SourceObject, activity.Title);
            }

            string subject = DocumentLibraryUtil.Instance.TextSubstitution(data.SourceObject, Title);
            // AtLeastOne rules out an empty choice, which only ZeroOrMore would let the user make.
            BranchMultipleChoiceOptions cardinality = AtLeastOne && Options == BranchMultipleChoiceOptions.ZeroOrMore ? BranchMultipleChoiceOptions.OneOrMore : Options;
            // The request carries a fresh id from UidGenerater, the substituted subject, the
            // adjusted cardinality and the option map.
            IActivityRequestInfo request = new BranchMultipleChoiceActivityRequestInfo(UidGenerater.Instance.Next, subject, WorkflowInstanceId, data.SourceObject, user, cardinality, options);
   
            bool result = WorkflowInstanceDataManager.Instance.IssueRequest(this, request);
            // A request that could not be issued closes the activity without running any branch.
            if (!result)
            {
                return ActivityExecutionStatus.Closed;
            }

            // ConfirmRequest wires UserChoiceConfirmed as the callback that receives the user's
            // answer.
            return ConfirmRequest(context, request, this.UserChoiceConfirmed);
        }

        /// <summary>
        /// Receives the answered request from the workflow queue named in the event. Every failure
        /// path (no queue, no request, no instance data, empty result) closes the activity
        /// immediately, so an empty selection simply skips all branches.
        /// </summary>
        void UserChoiceConfirmed(object sender, QueueEventArgs e)
        {
            ActivityExecutionContext context = sender as ActivityExecutionContext;
            WorkflowQueue queue = GetQueue(context, e.QueueName);
            if (queue == null)
            {
                CMSLogger.Logger.Error("It was not possible to get the Queue " + e.QueueName);
                context.CloseActivity();
                return;
            }

            IActivityRequestInfo request = queue.Dequeue() as IActivityRequestInfo;
            if (request == null)
            {
                context.CloseActivity();
                return;
            }

            WorkflowInstanceData data = WorkflowInstanceDataManager.Instance.GetInstance(this.WorkflowInstanceId);
            if (data == null)
            {
                context.CloseActivity();
                return;
            }

            // The result is expected to be a List<int> of option keys; any other type is treated
            // like an empty selection.
            List<int> results = request.Result as List<int>;
            if (results == null ||
                results.Count == 0)
            {
                context.CloseActivity();
                return;
            }

            bool foundSelected = false;
            foreach (int result in results)
            {
                IActivityInfo branchSelected = EnabledActivities[result] as IActivityInfo;
                if (branchSelected != null)
                {
                    // Track Data
                    string branch = DocumentLibraryUtil.Instance.TextSubstitution(data.SourceObject, branchSelected.Title);
                    // Shown one-based, so index 0 is logged as 'Running Choice 1'.
                    this.TrackData(new CMS.Business.Workflow.UserActionTrackData(data.InstanceOwner, Title, string.Format("Running Choice {0} {1}.", result + 1, branch)));
                }
              
                Activity activity = this.EnabledActivities[result];
                if (activity != null)
                {
                    // Registering before scheduling makes OnEvent hear this child close; without
                    // it the parent would never learn the branch finished and would stay
                    // executing.
                    activity.RegisterForStatusChange(Activity.ClosedEvent, this);
                    // ExecuteActivity only schedules the child, so all selected branches are
                    // queued before any completes and they run side by side.
                    context.ExecuteActivity(activity);
                    foundSelected = true;
                }
            }

            // When at least one branch was scheduled, closing is left to OnEvent.
            if (!foundSelected)
            {
                context.CloseActivity();
            }
        }

        /// <summary>
        /// Called each time a registered child changes to Closed. The activity closes only when
        /// every enabled child is either Initialized (never chosen) or Closed. With choices 0 and 2
        /// of three, the first close waits on child 2; the second finds child 1 Initialized and 0
        /// and 2 Closed, and closes.
        /// </summary>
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

            if (e.ExecutionStatus == ActivityExecutionStatus.Closed)
            {
                // Unregistering stops further notifications from a child that has finished.
                e.Activity.UnregisterForStatusChange(Activity.ClosedEvent, this);

                // Determine if all enabled activites are also closed.
                BranchMultipleChoiceActivity activity = context.Activity as BranchMultipleChoiceActivity;
                bool closed = true;
                for(int i=0; i<activity.EnabledActivities.Count; i++)
                {
                    Activity currentActivity = activity.EnabledActivities[i];
                    if (currentActivity.ExecutionStatus != ActivityExecutionStatus.Initialized &&
                        currentActivity.ExecutionStatus != ActivityExecutionStatus.Closed)
                    {
                        closed = false;
                        break;
                    }
                }

                if (closed)
                {
                    context.CloseActivity();
                }
            }
        }

        #endregion

        #region System Methods

        /// <summary>
        /// Cancels each executing child and reports Canceling while any child is still executing,
        /// canceling or faulting. The final close then comes through OnEvent as each registered
        /// child reaches Closed. With no child in those states the activity closes at once.
        /// </summary>
        protected override ActivityExecutionStatus Cancel(ActivityExecutionContext executionContext)
        {
            if (executionContext == null)
            {
                throw new ArgumentNullException("executionContext");
            }

            bool closed = true;
            for (int i = 0; i < this.EnabledActivities.Count; i++)
            {
                Activity activity = this.EnabledActivities[i];
                if (activity.ExecutionStatus == ActivityExecutionStatus.Executing)
                {
                    executionContext.CancelActivity(activity);
                    closed = false;
                }
                else if (activity.ExecutionStatus == ActivityExecutionStatus.Canceling ||
                         activity.ExecutionStatus == ActivityExecutionStatus.Faulting)
                {
                    closed = false;
                }
            }

            return (closed) ? ActivityExecutionStatus.Closed : ActivityExecutionStatus.Canceling;
        }

        protected override void OnActivityChangeAdd(ActivityExecutionContext executionContext, Activity addedActivity)
        {
            if (executionContext == null)
            {
                throw new ArgumentNullException("executionContext");
            }
            if (addedActivity == null)
            {
                throw new ArgumentNullException("addedActivity");
            }

            // Children added by a workflow change while this activity executes are started at once
            // and registered, so OnEvent waits for them too. When not executing, they simply
            // become further options.
            BranchMultipleChoiceActivity activity = executionContext.Activity as BranchMultipleChoiceActivity;
            if (activity.ExecutionStatus == ActivityExecutionStatus.Executing)
            {
                addedActivity.RegisterForStatusChange(Activity.ClosedEvent, this);
                executionContext.ExecuteActivity(addedActivity);
            }
        }

        #endregion

    }
}

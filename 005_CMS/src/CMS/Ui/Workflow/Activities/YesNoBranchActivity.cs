using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.Runtime;
using CMS.Business.User;
using CMS.Business.Util;
using CMS.Business.Workflow.Activities;
using CMS.Business.Workflow.Requests;
using CMS.Config;
using CMS.Ui.Workflow.Editors;

namespace CMS.Ui.Workflow.Activities
{
    #region YesNoActivity

    /// <summary>
    /// A sequence activity which the designer does not allow the user to manipulate with the exception
    /// of appending activities to the YesNoActivity.
    /// </summary>
    [Designer(typeof(YesNoBranchActivityDesigner), typeof(IDesigner))]
    [ToolboxItemAttribute(typeof(YesNoBranchToolboxItem))]
    [ActivityValidatorAttribute(typeof(YesNoActivityValidator))]
    public class YesNoBranchActivity : ASequenceActivity, IActivityEventListener<ActivityExecutionStatusChangedEventArgs>
    {
        #region YesNoBranchActivity ()

        /// <summary>
        /// Constructor which initlises the UI componenent and setups up the default activity.
        /// </summary>
        public YesNoBranchActivity()
        {
            // Title is set when the activity is constructed, so a new instance always starts with
            // the default caption.
            InitializeComponent();
        } // YesNoBranchActivity

        #endregion

        #region InitializeComponent

        /// <summary>
        /// Initalising the activity control
        /// </summary>
        public void InitializeComponent()
        {
            Title = toolboxName = "Branch (Yes/No)";
        } // InitializeComponent 

        #endregion

        #region Question

        /// <summary>
        /// The question
        /// </summary>
        public static readonly DependencyProperty QuestionProperty = DependencyProperty.Register("Question", typeof(String), typeof(YesNoBranchActivity), new PropertyMetadata(DependencyPropertyOptions.Metadata));

        /// <summary>
        /// Gets or sets the question.
        /// </summary>
        /// <value>The question.</value>
        [RefreshProperties(RefreshProperties.Repaint)]
        [Category("Information")]
        [Browsable(true)]
        [Description("This will be the question asked to evaulate which sub branch to execute.")]
        [Editor(typeof(MultiLineTextTypeEditor), typeof(UITypeEditor))]
        [DefaultValue("")]
        public string Question
        {
            get
            {
                return ((string)(base.GetValue(YesNoBranchActivity.QuestionProperty)));
            }
            set
            {
                base.SetValue(YesNoBranchActivity.QuestionProperty, value);
            }
        }

        #endregion

        #region Category

        /// <summary>
        /// Determines which category this activity falls under
        /// </summary>
        [Browsable(false)]
        public override string Category
        {
            get
            {
                return "Branching";
            }
        } // Category

        #endregion;

        /// <summary>
        /// Read from configuration on every access, with the activity enabled when the setting is
        /// absent.
        /// </summary>
        public override bool IsEnabled
        {
            get
            {
                return CMSConfigurationSettings.GetConfigBoolean("cms.workflow.branchyesno.activity", true);
            }
        }

        #region Execute

        /// <summary>
        /// When executed the workflow will wait for the User to provide input.
        /// The flow is as follows:
        /// 
        /// Executed
        ///      Execute establishes whether the current approver is known
        ///      if not known Execute calls RequestUserResolve() in order to resolve the current user.
        ///      Once the user is resolved the method ContinueAfterUserResolve() will be called.
        ///      
        /// ContinueAfterUserResolve
        ///      Resolves the supplied question, creates the request and sends it to the user and sets
        ///      up the confirmation call back event from the request.
        /// 
        /// HasYesNoConfirmed
        ///      This is the callback event for the sent request.  The sent request will have
        ///      either a Yes or No response which is checked against the enabled activities to 
        ///      determine which action should be undertaken.  Once the response is found the action
        ///      is then executed.
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        protected override ActivityExecutionStatus Execute(ActivityExecutionContext context)
        {
            // Runs in two steps: if no user is known yet, resolution is requested and
            // ContinueAfterUserResolve runs once the user is known.
            IUserInfo user = Business.Workflow.WorkflowInstanceDataManager.Instance.GetUser(this);
            if (user == null)
            {
                //
                // The user is required in order to determine the association for the various activities
                return RequestUserResolve(context);
            }
            else
                return ContinueAfterUserResolve(context);
        } // Execute

        /// <summary>
        /// Given the user has been resolved then issue the user with the request and
        /// setup the call back on the response
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        protected override ActivityExecutionStatus ContinueAfterUserResolve(ActivityExecutionContext context)
        {
            // The user is checked again here, because this method also runs as the callback after
            // resolution.
            IUserInfo user = Business.Workflow.WorkflowInstanceDataManager.Instance.GetUser(this);
            if (user == null)
            {
                CMSLogger.Logger.Error("The user is still not available");
                // A user still missing cancels the activity, but a missing instance or no branches
                // closes it quietly after logging.
                return ActivityExecutionStatus.Canceling;
            }

            //required in order to get the source object name ...
            Business.Workflow.WorkflowInstanceData instanceData = Business.Workflow.WorkflowInstanceDataManager.Instance.GetInstance(WorkflowInstanceId);
            if (instanceData == null)
            {
                CMSLogger.Logger.Error("Could not get the workflow instance");
                return ActivityExecutionStatus.Closed;
            }

            if (Activities.Count == 0)
            {
                CMSLogger.Logger.Error("The are no valid activities for this branch");
                return ActivityExecutionStatus.Closed;
            }

            //
            // Ensure that there is a question mark
            string question = Question;
            if (!question.EndsWith("?"))
                question = string.Format("{0}?", question);
            //
            // Resolve the variables
            question = Business.DataDriven.Archive.DocumentLibraryUtil.Instance.TextSubstitution(instanceData.SourceObject, question);

            //
            // Track the response
            TrackData(new Business.Workflow.UserActionTrackData(instanceData.InstanceOwner, Title, string.Format("Requesting confirmation for '{0}' from '{1}'.", question, user.FriendlyName)));

            //
            // Creates and issue the request to the user ...
            IActivityRequestInfo activityRequest = new YesNoActivityRequestInfo(Business.Util.UidGenerater.Instance.Next, Title, WorkflowInstanceId, Business.Workflow.WorkflowInstanceDataManager.Instance.GetSourceObject(WorkflowInstanceId), user, question);
            // When the request can't be issued the activity cancels, and no response queue is set
            // up.
            if (!Business.Workflow.WorkflowInstanceDataManager.Instance.IssueRequest(this, activityRequest))
            {
                CMSLogger.Logger.Error("Not able to issue the request");
                return ActivityExecutionStatus.Canceling;
            } // issue the request

            //
            // Establish whether the queue for the request has come in, 
            // if so handle the confirmation otherwise register for the call back...
            return ConfirmRequest(context, activityRequest, new EventHandler<QueueEventArgs>(HasYesNoConfirmed));
        } // ContinueAfterUserResolve

        /// <summary>
        /// Has answer the question and therefore can now handle the question...
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void HasYesNoConfirmed(object sender, QueueEventArgs e)
        {
            ActivityExecutionContext context = sender as ActivityExecutionContext;
            WorkflowQueue queue = GetQueue(context, e.QueueName);
            if (queue == null)
            {
                CMSLogger.Logger.Error("It was not possible to get the Queue " + e.QueueName);
                context.CloseActivity();
                return;
            }

            // The dequeued item must be an IActivityRequestInfo; its Result decides the branch.
            IActivityRequestInfo request = queue.Dequeue() as IActivityRequestInfo;
            if (request == null)
            {
                context.CloseActivity();
                return;
            }

            //request.Result must either be true or false
            bool response = Convert.ToBoolean(request.Result);
            Activity branch = null;

            //Determine whether the response was a Yes or No
            foreach (YesNoBranchChoiceActivity child in EnabledActivities)
            {
                if (child.Choice == response)
                {
                    branch = child;
                    break;
                }
            }

            //
            // The response was not no or yes therefore nothing to do and close ...
            if(branch == null)
            {
                this.TrackData(new CMS.Business.Workflow.UserActionTrackData(Business.Workflow.WorkflowInstanceDataManager.Instance.GetInstanceOwner(this.WorkflowInstanceId), this.Title, "No action required for this response"));
                context.CloseActivity();
                return;
            }

            RemoveQueue(context, e.QueueName);

            //
            // Given the user decision the relevent branch response - hook up the event handler and close the current activity
            branch.RegisterForStatusChange(Activity.ClosedEvent, this);
            context.ExecuteActivity(branch);

            string data = string.Empty;
            if (branch is IActivityInfo)
            {
                data = string.Format("Confirmation Received and executing '{0}'.", (branch as IActivityInfo).Title);
            }
            else
            {
                data = "Confirmation Received.";
            }
            TrackData(new CMS.Business.Workflow.UserActionTrackData(Business.Workflow.WorkflowInstanceDataManager.Instance.GetInstanceOwner(this.WorkflowInstanceId), this.Title, data));
        } // HasYesnoConfirmed

        /// <summary>
        /// Called when a branch closes: it unregisters, then closes this activity once no enabled
        /// child is still running.
        /// </summary>
        void IActivityEventListener<ActivityExecutionStatusChangedEventArgs>.OnEvent(object sender, ActivityExecutionStatusChangedEventArgs e)
        {
            if (sender == null || e == null)
                throw new ArgumentException("e");

            ActivityExecutionContext context = sender as ActivityExecutionContext;
            if (context == null)
                throw new ArgumentException("The sender must be an ActivityExecutionContext", "sender");

            if (e.ExecutionStatus == ActivityExecutionStatus.Closed)
            {
                e.Activity.UnregisterForStatusChange(Activity.ClosedEvent, this);

                //Check the activities which are not closed.  If they are all closed then we can close this activity ...
                YesNoBranchActivity parent = context.Activity as YesNoBranchActivity;
                if (parent == null)
                {
                    CMSLogger.Logger.Error("There is an unrecognised child in the Yes No logic");
                    context.CloseActivity();
                    return;
                }

                bool areAllClosed = true;
                //This collection only contains enabled activities
                for (int index = 0; index < parent.EnabledActivities.Count; index++)
                {
                    Activity subActivity = parent.EnabledActivities[index];

                    // Initialized children are the branches that were never chosen, so they count
                    // as finished.
                    if (subActivity.ExecutionStatus == ActivityExecutionStatus.Closed ||
                        subActivity.ExecutionStatus == ActivityExecutionStatus.Initialized)
                    {
                    }
                    else
                    {
                        areAllClosed = false;
                    }
                }

                if (areAllClosed)
                {
                    context.CloseActivity();
                }
            }
        } // OnEvent

        #endregion

        #region Cancel

        /// <summary>
        /// Cancel asks each executing child to cancel and stays in Canceling while any child is
        /// executing, canceling or faulting; otherwise it closes at once.
        /// </summary>
        protected override ActivityExecutionStatus Cancel(ActivityExecutionContext executionContext)
        {
            if (executionContext == null)
                throw new ArgumentNullException("executionContext");

            bool isCancelled = true; //Presume that this activity completed successfully

            for (int index = 0; index < EnabledActivities.Count; index++)
            {
                Activity subActivity = EnabledActivities[index];
                if (subActivity.ExecutionStatus == ActivityExecutionStatus.Executing)
                {
                    executionContext.CancelActivity(subActivity);
                    isCancelled = false;
                }
                else
                if (subActivity.ExecutionStatus == ActivityExecutionStatus.Canceling ||
                    subActivity.ExecutionStatus == ActivityExecutionStatus.Faulting)
                {
                    isCancelled = false;
                }
            } //for

            return isCancelled ? ActivityExecutionStatus.Closed : ActivityExecutionStatus.Canceling;
        } // Cancel

        #endregion
    } // YesNoBranchActivity

    #endregion
}

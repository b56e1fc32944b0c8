/*
 * Asks the resolved users a yes/no question and runs the child branch whose Choice matches the
 * answer. ContinueAfterUserResolve builds the question text by substitution against the workflow's
 * source object, issues one request per user and hands each to ConfirmRequest with
 * HasYesNoConfirmed as the answer handler. When an answer arrives, HasYesNoConfirmed picks the
 * matching YesNoBranchChoiceActivityV2 and ExecuteBranch runs it, subscribing to its Closed and
 * Faulting events. OnEvent then closes this activity once AllChildrenStopped returns true.
 * ContinueStartAt handles a start-at point instead, running the first start-at branch without
 * asking the question. Most failures are logged and end as Closed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Collections;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.ComponentModel.Serialization;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Design;
using System.Workflow.Runtime;
using System.Workflow.Activities;
using System.Workflow.Activities.Rules;
using System.Drawing.Design;

using CMS.Config;
using CMS.Business.Doc;
using CMS.Business.DataDriven;
using CMS.Business.DataDriven.Archive;
using CMS.Business.Util;
using CMS.Business.User;
using CMS.Business.Workflow;
using CMS.Business.Workflow.Activities;
using CMS.Business.Workflow.Requests;
using CMS.Ui.Workflow.Editors;

namespace CMS.Ui.Workflow.Activities
{
    /// <summary>
    /// This creates a branching point for a yes or no question.  The 'Question' describes the question to be asked.  The child
    /// branch whose choice matches the answer is executed.
    /// </summary>
    [Designer(typeof(YesNoBranchActivityDesignerV2), typeof(IDesigner))]
    [ToolboxItem(typeof(YesNoBranchToolboxItemV2))]
    [ActivityValidator(typeof(YesNoActivityValidatorV2))]
    public class YesNoBranchActivityV2 : ASequenceActivityV2, IActivityEventListener<ActivityExecutionStatusChangedEventArgs>
    {
        #region Dependency properties

        /// <summary>
        /// Gets or sets whether to broadcast the request.
        /// </summary>
        [Browsable(true)]
        public override bool Broadcast
        {
            // Passes straight through to the base; the Browsable(true) attribute on this override
            // is what differs.
            get
            {
                return base.Broadcast;
            }
            set
            {
                base.Broadcast = value;
            }
        }

        /// <summary>
        /// Registered as a metadata property, so the question is fixed in the workflow definition
        /// rather than changed while the workflow runs.
        /// </summary>
        public static readonly DependencyProperty QuestionProperty = System.Workflow.ComponentModel.DependencyProperty.Register("Question", typeof(string), typeof(YesNoBranchActivityV2), new PropertyMetadata(DependencyPropertyOptions.Metadata));

        /// <summary>
        /// The question to apply user-readable to the activity.
        /// </summary>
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
                // No default value is registered, so an unset question reads as null;
                // ContinueAfterUserResolveSafe then falls back to Title.
                return (string)GetValue(QuestionProperty);
            }
            set
            {
                SetValue(QuestionProperty, value);
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// The designer category this activity belongs to.
        /// </summary>
        [Browsable(false)]
        public override string Category
        {
            get
            {
                return "Branching";
            }
        }

        [Browsable(false)]
        public override List<Type> Ancestry
        {
            get
            {
                // Takes the base list and appends YesNoBranchActivity to it before returning it.
                List<Type> ancestry = base.Ancestry;
                ancestry.Add(typeof(YesNoBranchActivity));
                return ancestry;
            }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Default constructor
        /// </summary>
        public YesNoBranchActivityV2()
            : base()
        {
            InitializeComponent();
        }

        #endregion

        #region Implementation



        /// <summary>
        /// Initializes the branch with the title.
        /// </summary>
        public void InitializeComponent()
        {
            this.Title = this.toolboxName = "Branch (Yes/No)";
        }

        #endregion

        #region Overrides

        /// <summary>
        /// This gets the enabled status of this activity.
        /// </summary> 
        /// <returns>True if enabled otherwise False</returns>
        public override bool IsEnabled
        {
            get
            {
                // Reads a configuration flag, with true passed as the fallback value.
                return CMS.Config.CMSConfigurationSettings.GetConfigBoolean("cms.workflow.branchyesno.activity", true);
            }
        }

        protected override ActivityExecutionStatus Execute(ActivityExecutionContext context)
        {
            return _Execute(context);
        }

        protected override ActivityExecutionStatus ContinueAfterUserResolve(ActivityExecutionContext context)
        {
            try
            {
                // Any exception from the safe version is logged and turned into Closed, so a
                // failure ends this activity instead of propagating.
                return this.ContinueAfterUserResolveSafe(context);
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
                return ActivityExecutionStatus.Closed;
            }
        }

        private ActivityExecutionStatus ContinueAfterUserResolveSafe(ActivityExecutionContext context)
        {
            // Without enabled children no answer could select a branch, so the activity closes
            // before anyone is asked.
            if (this.EnabledActivities.Count == 0)
            {
                CMSLogger.Logger.Error("The are no valid activities for this branch");
                return ActivityExecutionStatus.Closed;
            }

            List<IUserInfo> users = this.Users;

            // With no resolved users there is nobody to ask, so the activity closes without
            // issuing any request.
            if (users == null || users.Count == 0)
            {
                return ActivityExecutionStatus.Closed;
            }

            WorkflowInstanceData instance = WorkflowInstanceDataManager.Instance.GetInstance(WorkflowInstanceId);
            if (instance == null)
            {
                return ActivityExecutionStatus.Closed;
            }

            // Question is used when it has non-whitespace text; otherwise Title is used. For
            // example, a blank Question and the Title "Approve" give "Approve".
            string response = (!String.IsNullOrWhiteSpace(Question)) ? Question : Title;

            // Title, Description and the question are substituted in one call, and the results are
            // read back by position. The list order 0, 1, 2 must therefore match the indexes used
            // below.
            List<string> texts = new List<string>() { Title, Description, response };

            texts = DocumentLibraryUtil.Instance.TextSubstitution(instance.SourceObject, texts, null, null);
            string title = texts[0];
            string description = texts[1];
            response = texts[2];
            // Falls back to the substituted title if substitution left the question blank, then
            // trims it.
            response = ((!String.IsNullOrWhiteSpace(response)) ? response : title).Trim();

            // After trimming, "Publish now" becomes "Publish now?", while "Publish now?" is left
            // unchanged.
            if (!response.EndsWith("?"))
            {
                response = String.Format("{0}?", response);
            }

            // A broadcastId of -1 is tracked as a single request to the first user. Any other
            // value is tracked against the instance owner as a broadcast.
            if (broadcastId == -1)
            {
                this.TrackData(new UserActionTrackData(users[0], this.Name, title, String.Format("Requesting confirmation of '{0}' from '{1}'.", response, users[0].FriendlyName)));
            }
            else
            {
                this.TrackData(new UserActionTrackData(instance.InstanceOwner, this.Name, title, String.Format("Broadcasting request for confirmation of '{0}' to '{1}' users.", response, this.User)));
            }

            // Each user gets a separate request with a fresh id from UidGenerater. All requests
            // share the same title, question and broadcastId.
            foreach (IUserInfo user in users)
            {
                IActivityRequestInfo request = new YesNoActivityRequestInfo(UidGenerater.Instance.Next, title, this.WorkflowInstanceId, instance.SourceObject, Broadcast, broadcastId, user, response);

                // If issuing fails for any user, the loop stops and the activity closes; this
                // method does not withdraw requests already issued to earlier users.
                if (!WorkflowInstanceDataManager.Instance.IssueRequest(this, request, description))
                {
                    CMSLogger.Logger.Error("Not able to issue the request");
                    return ActivityExecutionStatus.Closed;
                }

                // ConfirmRequest receives HasYesNoConfirmed as the handler to run when this
                // request's answer arrives.
                ActivityExecutionStatus status = this.ConfirmRequest(context, request, new EventHandler<QueueEventArgs>(this.HasYesNoConfirmed));

                // Any status other than Executing ends the loop and is returned unchanged, so
                // later users get no request.
                if (status != ActivityExecutionStatus.Executing)
                {
                    return status;
                }
            }

            // Executing keeps the activity open until HasYesNoConfirmed handles an answer.
            return ActivityExecutionStatus.Executing;
        }

        protected override ActivityExecutionStatus ContinueStartAt(ActivityExecutionContext context)
        {
            try
            {
                // The StartAt result selects the path. Yes records the start point and then runs
                // normally. Children jumps straight into a child branch. Any other value runs
                // normally.
                StartAtResult result = this.StartAt;
                if (result == StartAtResult.Yes)
                {
                    // The start point is tracked only when StartedAt returns true for this
                    // activity's name.
                    if (WorkflowStartAtManager.Instance.StartedAt(this.WorkflowInstanceId, this.Name))
                    {
                        this.TrackData(new UserActionTrackData(WorkflowInstanceDataManager.Instance.GetInstanceOwner(this.WorkflowInstanceId), this.Name, this.Title, String.Format("Started At")));
                    }
                }

                if (result == StartAtResult.Children)
                {
                    List<Activity> branches = this.StartAtBranches;

                    // No child branch is marked for start-at, so there is nothing to run and the
                    // activity closes.
                    if (branches.Count == 0)
                    {
                        return ActivityExecutionStatus.Closed;
                    }

                    // Only the first start-at branch runs. For every later branch, from index 1,
                    // each activity returned by StartAtBranchActivities has its start-at
                    // cancelled. For example, with branches [Yes, No], No's entries are cancelled
                    // and Yes runs.
                    if (branches.Count > 1)
                    {
                        for (int i = 1; i < branches.Count; i++)
                        {
                            List<Activity> allbranches = this.StartAtBranchActivities(branches[i]);

                            foreach (Activity branch in allbranches)
                            {
                                WorkflowStartAtManager.Instance.CancelStartAt(this.WorkflowInstanceId, branch.Name);
                            }
                        }
                    }

                    // The start-at is then resolved on the chosen branch itself and tracked only
                    // when it returns Yes and StartedAt confirms it.
                    result = WorkflowStartAtManager.Instance.StartAt(this.WorkflowInstanceId, branches[0].Name);

                    if (result == StartAtResult.Yes)
                    {
                        if (WorkflowStartAtManager.Instance.StartedAt(this.WorkflowInstanceId, branches[0].Name))
                        {
                            this.TrackData(new UserActionTrackData(WorkflowInstanceDataManager.Instance.GetInstanceOwner(this.WorkflowInstanceId), this.Name, this.Title, String.Format("Started At")));
                        }
                    }

                    // The chosen branch runs whatever that second StartAt call returned; no
                    // question is asked on this path.
                    return this.ExecuteBranch(branches[0], context);
                }

                return _ExecuteNoStartAt(context);
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
                return ActivityExecutionStatus.Closed;
            }
        }

        #endregion

        #region Event Handlers

        private void HasYesNoConfirmed(object sender, QueueEventArgs e)
        {
            // Runs when an answer arrives on a request queue; the sender is taken as the execution
            // context.
            ActivityExecutionContext context = sender as ActivityExecutionContext;
            WorkflowQueue queue = this.GetQueue(context, e.QueueName);
            if (queue == null)
            {
                CMSLogger.Logger.Error("It was not possible to get the Queue " + e.QueueName);
                context.CloseActivity();
                return;
            }

            // Anything on the queue that is not an IActivityRequestInfo closes the activity
            // without running a branch.
            IActivityRequestInfo request = queue.Dequeue() as IActivityRequestInfo;
            if (request == null)
            {
                context.CloseActivity();
                return;
            }

            // The queue is removed once the answer has been taken from it.
            this.RemoveQueue(context, e.QueueName);

            // Convert.ToBoolean turns a null Result into false, so a missing result counts as No;
            // a string Result must read "True" or "False" in any letter case.
            bool response = Convert.ToBoolean(request.Result);

            Activity branch = null;

            // The first enabled child with a matching Choice wins. If none matches, branch stays
            // null, and ExecuteBranch tracks "No action required" and returns Closed.
            foreach (YesNoBranchChoiceActivityV2 activity in this.EnabledActivities)
            {
                if (activity.Choice == response)
                {
                    branch = activity;
                    break;
                }
            }


            // A Closed result closes this activity at once, but the tracking below still runs
            // afterwards.
            if (this.ExecuteBranch(branch, context) == ActivityExecutionStatus.Closed)
            {
                context.CloseActivity();
            }

            WorkflowInstanceData instance = WorkflowInstanceDataManager.Instance.GetInstance(WorkflowInstanceId);
            if (instance == null)
            {
                // this happens if terminate was called, the raiseEvents level is set
                // to terminate the executing activity and we get here before we receive the terminate
                // event
                return;
            }

            string title = DocumentLibraryUtil.Instance.TextSubstitution(instance.SourceObject, this.Title);

            IUserInfo user = this.AssignedUser;

            // Tracking is skipped when no user is assigned or when the assigned user has the empty
            // user's ID.
            if (user == null || user.ID == UserInfo.EmptyUser.ID)
            {
                return;
            }

            string text = String.Empty;

            // The tracked message names the branch by its substituted title only when the branch
            // implements IActivityInfo.
            if (branch is IActivityInfo)
            {
                text = String.Format("Confirmation Received and executing '{0}'.", DocumentLibraryUtil.Instance.TextSubstitution(instance.SourceObject, (branch as IActivityInfo).Title));
            }
            else
            {
                text = "Confirmation Received.";
            }

            this.TrackData(new UserActionTrackData(user, this.Name, title, text));

        }

        private void OnChildFaulting(object sender, ActivityExecutionStatusChangedEventArgs e)
        {
            try
            {
                // The handler unsubscribes itself first, so it runs once per subscription;
                // ExecuteBranch subscribes it again each time it runs a branch.
                e.Activity.Faulting -= this.OnChildFaulting;
                // Clears the exception stored on the faulting child before the context is
                // examined.
                e.Activity.SetValue(ActivityExecutionContext.CurrentExceptionProperty, null);

                ActivityExecutionContext context = sender as ActivityExecutionContext;
                if (context == null)
                {
                    return;
                }

                // The context is closed only when its activity is a choice branch; in every other
                // case nothing else happens.
                YesNoBranchChoiceActivityV2 choice = context.Activity as YesNoBranchChoiceActivityV2;
                if (choice == null)
                {
                    return;
                }

                context.CloseActivity();
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
            }
        }

        #endregion

        #region Helper Methods

        private ActivityExecutionStatus ExecuteBranch(Activity branch, ActivityExecutionContext context)
        {
            try
            {
                // A null branch means no child matched the answer; this is tracked against the
                // instance owner and reported as Closed.
                if (branch == null)
                {
                    this.TrackData(new UserActionTrackData(WorkflowInstanceDataManager.Instance.GetInstanceOwner(this.WorkflowInstanceId), this.Name, this.Title, "No action required for this response"));
                    return ActivityExecutionStatus.Closed;
                }

                // Subscribes before starting the branch, so OnEvent is called when the branch
                // closes and OnChildFaulting runs if it faults.
                branch.RegisterForStatusChange(Activity.ClosedEvent, this);
                branch.Faulting += this.OnChildFaulting;
                context.ExecuteActivity(branch);

                // Executing tells the caller the branch is now running; closing this activity is
                // left to OnEvent.
                return ActivityExecutionStatus.Executing;
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
                return ActivityExecutionStatus.Closed;
            }
        }

        #endregion

        #region IActivityEventListener<ActivityExecutionStatusChangedEventArgs> Members

        void IActivityEventListener<ActivityExecutionStatusChangedEventArgs>.OnEvent(object sender, ActivityExecutionStatusChangedEventArgs e)
        {
            try
            {
                // A null sender or null args raises an ArgumentException, which the catch below
                // only logs.
                if (sender == null || e == null)
                    throw new ArgumentException("e");

                ActivityExecutionContext context = sender as ActivityExecutionContext;
                if (context == null)
                    throw new ArgumentException("The sender must be an ActivityExecutionContext", "sender");

                // Only the Closed status is acted on. The listener unregisters from that child,
                // then closes this activity if AllChildrenStopped returns true for it.
                if (e.ExecutionStatus == ActivityExecutionStatus.Closed)
                {
                    e.Activity.UnregisterForStatusChange(Activity.ClosedEvent, this);
                    if (this.AllChildrenStopped(context.Activity as YesNoBranchActivityV2))
                    {
                        context.CloseActivity();
                    }
                }
            }
            
            catch (Exception ex)
            {
                // Exceptions are logged and not rethrown, so CloseActivity is not called on that
                // path.
                CMSLogger.Logger.Error(ex);
            }
        }

        #endregion
    }
}

/*
 * Defines a workflow activity that asks one or more users to pick any number of its child
 * branches, then runs each picked branch alongside the others. The file also holds the activity's
 * designer, validator and toolbox item. After users are resolved, the activity issues one choice
 * request per user, listing the enabled children by index with substituted titles. The reply is a
 * list of those indices and arrives through UserChoiceConfirmed, which starts each chosen child
 * via ExecuteBranch. ExecuteBranch subscribes the activity to each child's Closed event, and
 * OnEvent closes the parent when AllChildrenStopped returns true. Start-at resumption and children
 * added at run time also go through ExecuteBranch, and most failures are logged and close the
 * activity rather than propagate.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Runtime.Serialization;
using System.Windows.Forms;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.ComponentModel.Design;
using System.Workflow.Runtime;
using CMS.Business.DataDriven.Archive;
using CMS.Business.Util;
using CMS.Business.Workflow;
using CMS.Business.Workflow.Activities;
using CMS.Business.Workflow.Requests;
using CMS.Business.User;
using CMS.Config;
using CMS.Ui.Workflow.Editors;
using System.Collections.ObjectModel;

namespace CMS.Ui.Workflow.Activities
{
    /// <summary>
    /// The attributes bind the designer, validator and toolbox item defined below to this activity;
    /// the toolbox item is what seeds a new instance with two empty sequence branches.
    /// </summary>
    [ToolboxItem(typeof(BranchMultipleChoiceActivityToolboxItemV2))]
    [Designer(typeof(BranchMultipleChoiceActivityDesignerV2), typeof(IDesigner))]
    [ActivityValidator(typeof(BranchMultipleChoiceActivityValidatorV2))]
    [Description("Branch (Multiple Choice)")]
    public class BranchMultipleChoiceActivityV2 : ASequenceActivityV2, IActivityEventListener<ActivityExecutionStatusChangedEventArgs>
    {
        /// <summary>
        /// Registered with the Metadata option, so in Windows Workflow the value belongs to the
        /// workflow definition and is set at design time rather than changed per running instance.
        /// </summary>
        public static readonly DependencyProperty OptionsProperty = DependencyProperty.Register("Options", typeof(BranchMultipleChoiceOptions), typeof(BranchMultipleChoiceActivityV2), new PropertyMetadata(DependencyPropertyOptions.Metadata));
        /// <summary>
        /// A missing or non-enum stored value reads back as OneOrMore, so callers never see null;
        /// the value is copied into every choice request sent to users.
        /// </summary>
        [RefreshProperties(RefreshProperties.Repaint), Category("Information"), Browsable(true), Description("When set to true, this indicates that at least one branch choice must be selected, when set to false the user has the option of choosing no branch."), DefaultValue("")]
        public BranchMultipleChoiceOptions Options { get { object o = GetValue(OptionsProperty); return o != null && o is BranchMultipleChoiceOptions ? (BranchMultipleChoiceOptions)o : BranchMultipleChoiceOptions.OneOrMore; } set { SetValue(OptionsProperty, value); } }
        [Browsable(false)]
        public override string Category
        {
            get
            {
                return "Branching";
            }
        }
        /// <summary>
        /// Appends the earlier BranchMultipleChoiceActivity type to the list the base returns, so
        /// this activity also reports that type in its ancestry.
        /// </summary>
        [Browsable(false)]
        public override List<Type> Ancestry
        {
            get
            {
                List<Type> list = base.Ancestry;
                list.Add(typeof(BranchMultipleChoiceActivity));
                return list;
            }
        }
        public BranchMultipleChoiceActivityV2()
        {
            this.InitializeComponent();
        }
        /// <summary>
        /// Called by the constructor; gives the displayed title and the toolbox name the same text
        /// and sets the default option.
        /// </summary>
        public void InitializeComponent()
        {
            Title = toolboxName = "Branch (Multiple Choice)";
            Options = BranchMultipleChoiceOptions.OneOrMore;
        }
        /// <summary>
        /// Reads the configuration flag on every access, with true passed as the default.
        /// </summary>
        public override bool IsEnabled { get { return CMSConfigurationSettings.GetConfigBoolean("cms.workflow.branchmultiplechoice.activity", true); } }
        protected override ActivityExecutionStatus Execute(ActivityExecutionContext context)
        {
            return base._Execute(context);
        }
        /// <summary>
        /// Wraps the real work so any exception is logged and the activity closes instead of
        /// faulting the workflow.
        /// </summary>
        protected override ActivityExecutionStatus ContinueAfterUserResolve(ActivityExecutionContext context)
        {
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
        /// Needs at least one enabled child, at least one resolved user and an instance record; if
        /// any is missing, the activity closes without issuing a request.
        /// </summary>
        private ActivityExecutionStatus ContinueAfterUserResolveSafe(ActivityExecutionContext context)
        {
            if (this.EnabledActivities.Count == 0) return ActivityExecutionStatus.Closed;
            List<IUserInfo> users = Users;
            if (users == null || users.Count == 0) return ActivityExecutionStatus.Closed;
            WorkflowInstanceData instance = WorkflowInstanceDataManager.Instance.GetInstance(this.WorkflowInstanceId);
            if (instance == null) return ActivityExecutionStatus.Closed;

            // Title and Description are substituted together against the instance's source object;
            // index 0 becomes the request title and index 1 its details, so the list order must
            // stay as built.
            var textItems = new List<string> { Title, Description };
            textItems = DocumentLibraryUtil.Instance.TextSubstitution(instance.SourceObject, textItems);

            var title = textItems[0];
            var details = textItems[1];

            // A broadcastId of -1 marks a single-user request, tracked against the first user; any
            // other value is a broadcast, tracked against the instance owner.
            if (this.broadcastId == -1)
            {
                this.TrackData(new UserActionTrackData(users[0], this.Name, title, string.Format("Requesting multiple choice selection '{0}' from '{1}'.", title, users[0].FriendlyName)));
            }
            else
            {
                this.TrackData(new UserActionTrackData(instance.InstanceOwner, this.Name, title, string.Format("Broadcasting request for multiple choice selection '{0}' to '{1}' users.", title, User)));
            }

            // Load the choice names here.
            var choiceNames = new Dictionary<int, string>();
            // Keys are positions in EnabledActivities, not a running count, so a child that is not
            // IActivityInfo leaves a gap: children [info, plain, info] give keys 0 and 2.
            // UserChoiceConfirmed reads the returned indices against the same list.
            for (int i = 0; i < this.EnabledActivities.Count; i++)
            {
                var activity = this.EnabledActivities[i] as IActivityInfo;
                if (activity == null) continue;
                var tmp = DocumentLibraryUtil.Instance.TextSubstitution(instance.SourceObject, activity.Title);
                choiceNames[i] = tmp;
            }

            // Each user gets a separate request with a fresh id but the same title, options and
            // choice list. The loop stops at the first request that cannot be issued, which closes
            // the activity, or whose confirmation leaves Executing, so later users get no request.
            foreach (IUserInfo user in users)
            {
                var request = new BranchMultipleChoiceActivityRequestInfo(
                    UidGenerater.Instance.Next,
                    title,
                    WorkflowInstanceId,
                    instance.SourceObject,
                    this.Broadcast,
                    this.broadcastId,
                    user,
                    this.Options,
                    choiceNames);

                if (!WorkflowInstanceDataManager.Instance.IssueRequest(this, request, details)) return ActivityExecutionStatus.Closed;

                // UserChoiceConfirmed is passed as the handler for this request's reply.
                ActivityExecutionStatus status = ConfirmRequest(context, request, UserChoiceConfirmed);
                if (status != ActivityExecutionStatus.Executing) return status;
            }

            // Stays Executing; the activity now waits for a reply through UserChoiceConfirmed.
            return ActivityExecutionStatus.Executing;
        }
        /// <summary>
        /// Resumes from a start-at point. Yes records the start and then runs the normal path
        /// without repeating the start-at check. Children skips the user choice and runs the
        /// branches in StartAtBranches directly. Any other result also takes the normal path.
        /// </summary>
        protected override ActivityExecutionStatus ContinueStartAt(ActivityExecutionContext context)
        {
            try
            {
                StartAtResult result = this.StartAt;
                // StartAt Yes only records the start; execution then carries on through the
                // normal path below.
                if (result == StartAtResult.Yes)
                {
                    if (WorkflowStartAtManager.Instance.StartedAt(this.WorkflowInstanceId, this.Name))
                    {
                        this.TrackData(new UserActionTrackData(WorkflowInstanceDataManager.Instance.GetInstanceOwner(this.WorkflowInstanceId), this.Name, Title, string.Format("Started At")));
                    }
                }
                if (result == StartAtResult.Children)
                {
                    List<Activity> activityBranch = this.StartAtBranches;
                    // A Children start with no target branches leaves nothing to run, so the
                    // activity closes.
                    if (activityBranch.Count == 0) return ActivityExecutionStatus.Closed;

                    // Start records for all target branches are written before any of them runs.
                    foreach (Activity activity in activityBranch)
                    {
                        if (WorkflowStartAtManager.Instance.StartedAt(this.WorkflowInstanceId, activity.Name))
                        {
                            this.TrackData(new UserActionTrackData(WorkflowInstanceDataManager.Instance.GetInstanceOwner(this.WorkflowInstanceId), this.Name, Title, string.Format("Started At")));
                        }
                    }

                    // Stops at the first branch ExecuteBranch reports Closed, meaning a null
                    // branch or an exception, and closes the whole activity even if earlier
                    // branches were already started.
                    foreach (Activity activity in activityBranch)
                    {
                        if (ExecuteBranch(activity, context) == ActivityExecutionStatus.Closed) return ActivityExecutionStatus.Closed;
                    }
                    return ActivityExecutionStatus.Executing;
                }
                return base._ExecuteNoStartAt(context);
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
                return ActivityExecutionStatus.Closed;
            }
        }
        /// <summary>
        /// Queue callback for a user's reply. The dequeued request's Result must be a
        /// List&lt;int&gt; of zero-based indices into EnabledActivities. A missing queue, request
        /// or instance, or an empty selection, closes the activity without running any branch.
        /// </summary>
        private void UserChoiceConfirmed(Object sender, QueueEventArgs e)
        {
            try
            {
                var context = sender as ActivityExecutionContext;
                WorkflowQueue queue = GetQueue(context, e.QueueName);
                if (queue == null)
                {
                    CMSLogger.Logger.Error("It was not possible to get the Queue " + e.QueueName);
                    context.CloseActivity();
                    return;
                }
                var request = queue.Dequeue() as IActivityRequestInfo;
                if (request == null)
                {
                    context.CloseActivity();
                    return;
                }
                WorkflowInstanceData instance = WorkflowInstanceDataManager.Instance.GetInstance(this.WorkflowInstanceId);
                if (instance == null)
                {
                    context.CloseActivity();
                    return;
                }

                var choices = (request.Result as List<int>);
                if (choices == null || choices.Count == 0)
                {
                    context.CloseActivity();
                    return;
                }

                // Track feedback from the user
                var activitySpawned = false;
                // Example: choices [0, 2] track "Running Choice 1 …" and "Running Choice 3 …",
                // since display numbers are one-based, and start children 0 and 2 side by side.
                foreach (var choice in choices)
                {
                    {
                        // Tracking is separate from execution: a child that is not IActivityInfo
                        // still runs, just without a tracking entry.
                        var activityInfo = this.EnabledActivities[choice] as IActivityInfo;
                        if (activityInfo != null)
                        {
                            var tmp = DocumentLibraryUtil.Instance.TextSubstitution(instance.SourceObject, activityInfo.Title);
                            this.TrackData(new UserActionTrackData(instance.InstanceOwner, this.Name, Title, string.Format("Running Choice {0} {1}.", choice + 1, tmp)));
                        }
                    }

                    Activity activity = this.EnabledActivities[choice];
                    if (activity != null)
                    {
                        // A Closed result closes the activity only when no earlier choice has
                        // started; once a branch is running, the activity waits on it instead.
                        // activitySpawned is set after any non-null child, whatever ExecuteBranch
                        // returned.
                        if (ExecuteBranch(activity, context) == ActivityExecutionStatus.Closed && !activitySpawned)
                        {
                            context.CloseActivity();
                            return;
                        }
                        activitySpawned = true;
                    }
                }
                // Nothing was spawned only when every chosen entry was null, so no child would
                // raise a Closed event to finish the activity.
                if (!activitySpawned)
                {
                    context.CloseActivity();
                }
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
            }
        }
        /// <summary>
        /// Starts one child branch, registering for its Closed event before ExecuteActivity so that
        /// OnEvent sees the completion. A null branch is tracked as needing no action and reported
        /// Closed, as is any exception; callers treat Closed as a failure to start.
        /// </summary>
        private ActivityExecutionStatus ExecuteBranch(Activity branch, ActivityExecutionContext context)
        {
            try
            {
                if (branch == null)
                {
                    this.TrackData(new UserActionTrackData(WorkflowInstanceDataManager.Instance.GetInstanceOwner(this.WorkflowInstanceId), this.Name, Title, "No action required for this response"));
                    return ActivityExecutionStatus.Closed;
                }

                branch.RegisterForStatusChange(Activity.ClosedEvent, this);
                branch.Faulting += OnChildFaulting;
                context.ExecuteActivity(branch);
                return ActivityExecutionStatus.Executing;
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
                return ActivityExecutionStatus.Closed;
            }
        }
        #region IActivityEventListener<ActivityExecutionStatusChangedEventArgs> Members

        /// <summary>
        /// Called when a started child changes status. On Closed, this listener unregisters from
        /// that child and closes the parent when AllChildrenStopped returns true for it.
        /// </summary>
        void IActivityEventListener<ActivityExecutionStatusChangedEventArgs>.OnEvent(object sender, ActivityExecutionStatusChangedEventArgs e)
        {
            try
            {
                if (sender == null) throw new ArgumentNullException("sender");
                if (e == null) throw new ArgumentException("e");
                var context = sender as ActivityExecutionContext;
                if (context == null) throw new ArgumentException("The sender must be an ActivityExecutionContext", "sender");

                if (e.ExecutionStatus == ActivityExecutionStatus.Closed)
                {
                    e.Activity.UnregisterForStatusChange(Activity.ClosedEvent, this);
                    if (AllChildrenStopped(context.Activity as BranchMultipleChoiceActivityV2))
                    {
                        context.CloseActivity();
                    }
                }
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
            }
        }

        #endregion
        /// <summary>
        /// Handles a child added to a running instance: if this activity is Executing, the new
        /// branch starts at once and runs alongside the chosen ones without having been chosen.
        /// </summary>
        protected override void OnActivityChangeAdd(ActivityExecutionContext executionContext, Activity addedActivity)
        {
            try
            {
                if (executionContext == null) throw new ArgumentNullException("executionContext");
                if (addedActivity == null) throw new ArgumentNullException("addedActivity");
                var branchMultipleChoiceActivity = executionContext.Activity as BranchMultipleChoiceActivityV2;
                if (branchMultipleChoiceActivity.ExecutionStatus == ActivityExecutionStatus.Executing)
                {
                    this.ExecuteBranch(addedActivity, executionContext);
                }
            }
            catch (Exception ex)
            {
                CMS.Business.Util.CMSLogger.Logger.Error(ex);
            }
        }
    }
    /// <summary>
    /// Shows children as parallel branches and accepts any drop as a copy; each dropped activity is
    /// wrapped in a new SequenceActivityV2 branch appended after the existing ones.
    /// </summary>
    [ActivityDesignerTheme(typeof(BranchMultipleChoiceActivityTheme))]
    public class BranchMultipleChoiceActivityDesignerV2 : AParallelActivityDesigner
    {
        protected override void OnDragEnter(ActivityDragEventArgs e)
        {
            e.Effect = DragDropEffects.Copy;
        }

        protected override void OnDragOver(ActivityDragEventArgs e)
        {
            e.Effect = DragDropEffects.Copy;
        }

        protected override void OnDragDrop(ActivityDragEventArgs e)
        {
            foreach (Activity activity in e.Activities)
            {
                this.AddBranch(this.Activity as CompositeActivity, activity);
            }
        }
        /// <summary>
        /// Inserting at index parent.Activities.Count places the new branch last; the formatted
        /// string is the undo description.
        /// </summary>
        private void AddBranch(CompositeActivity parent, Activity child)
        {
            if (parent == null || child == null) return;

            CompositeActivity compositeActivity = this.OnCreateNewBranch();
            compositeActivity.Activities.Add(child);
            Activity[] activities = new Activity[] { compositeActivity };

            CompositeActivityDesigner.InsertActivities(
                this,
                new ConnectorHitTestInfo(this, HitTestLocations.Designer, parent.Activities.Count),
                new List<Activity>(activities).AsReadOnly(),
                String.Format("Adding branch {0}", child.GetType().Name));
        }
        /// <summary>
        /// Insert, move and remove are allowed regardless of location or content.
        /// </summary>
        public override bool CanInsertActivities(HitTestInfo insertLocation, ReadOnlyCollection<Activity> activitiesToInsert)
        {
            return true;
        }
        public override bool CanMoveActivities(HitTestInfo moveLocation, ReadOnlyCollection<Activity> activitiesToMove)
        {
            return true;
        }
        public override bool CanRemoveActivities(ReadOnlyCollection<Activity> activitiesToRemove)
        {
            return true;
        }
        /// <summary>
        /// Branches created in the designer are SequenceActivityV2, the same type the toolbox item
        /// uses for its starting branches.
        /// </summary>
        protected override CompositeActivity OnCreateNewBranch()
        {
            return new SequenceActivityV2();
        }
    }
    /// <summary>
    /// Checks run only when the activity has a parent, so an activity validated on its own yields
    /// just the base errors. They require at least one enabled branch and reject Broadcast combined
    /// with Automatic, a user attribute or a user name, and a user name combined with a user
    /// attribute. A user attribute counts only when its Attribute string is non-empty.
    /// </summary>
    public class BranchMultipleChoiceActivityValidatorV2 : CompositeActivityValidator
    {
        public override ValidationErrorCollection Validate(ValidationManager manager, object obj)
        {
            if (manager == null) throw new ArgumentNullException("manager");
            if (obj == null) throw new ArgumentNullException("obj");
            BranchMultipleChoiceActivityV2 branch = obj as BranchMultipleChoiceActivityV2;
            if (branch == null)
            {
                throw new ArgumentException("This validator can only be used by the BranchMultipleChoiceActivity", "obj");
            }
            var errors = base.Validate(manager, obj);
            if (branch.Parent != null)
            {
                if (branch.EnabledActivities.Count == 0)
                {
                    errors.Add(new ValidationError(string.Format("{0} - A Branch Multiple Choice branch must have at least 1 branch.", branch.Title), 0));
                }
                if (branch.Broadcast && branch.Automatic)
                {
                    errors.Add(new ValidationError(string.Format("{0} - Broadcast cannot be used in conjunction with Automatic.", branch.Title), 0));
                }
                if (branch.Broadcast && branch.UserAttribute != null && !string.IsNullOrEmpty(branch.UserAttribute.Attribute))
                {
                    errors.Add(new ValidationError(string.Format("{0} - Broadcast cannot be used in conjunction with User Attribute.", branch.Title), 0));
                }
                if (branch.Broadcast && !string.IsNullOrEmpty(branch.UserName))
                {
                    errors.Add(new ValidationError(string.Format("{0} - Broadcast cannot be used in conjunction with User Name.", branch.Title), 0));
                }
                if (!string.IsNullOrEmpty(branch.UserName) && branch.UserAttribute != null && !string.IsNullOrEmpty(branch.UserAttribute.Attribute))
                {
                    errors.Add(new ValidationError(string.Format("{0} - User Attribute cannot be used in conjunction with User Name.", branch.Title), 0));
                }
            }
            return errors;
        }
    }
    /// <summary>
    /// Serializable toolbox item; the private constructor restores it through Deserialize. New
    /// instances start with two empty SequenceActivityV2 branches.
    /// </summary>
    [Serializable]
    class BranchMultipleChoiceActivityToolboxItemV2 : ActivityToolboxItem
    {
        public BranchMultipleChoiceActivityToolboxItemV2(Type type)
            : base(type)
        {
        }
        private BranchMultipleChoiceActivityToolboxItemV2(SerializationInfo info, StreamingContext context)
        {
            this.Deserialize(info, context);
        }
        protected override IComponent[] CreateComponentsCore(IDesignerHost host)
        {
            CompositeActivity compositeActivity = new BranchMultipleChoiceActivityV2();
            compositeActivity.Activities.Add(new SequenceActivityV2());
            compositeActivity.Activities.Add(new SequenceActivityV2());
            return new IComponent[] { compositeActivity };
        }
    }
}

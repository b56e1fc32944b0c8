/*
 * Runs a set of workflow branches side by side. Execute picks either every enabled child or the
 * branches from StartAtBranches, starts each one through ExecuteBranch, and stays Executing if any
 * branch was started. ExecuteBranch subscribes this activity to each branch's Closed and Faulting
 * events before scheduling it. OnEvent then closes the parallel activity once AllChildrenStopped
 * reports true, and OnChildFaulting clears a branch's fault and cancels that branch. Children
 * added while the activity is executing are started at once. The toolbox item, designer and
 * validator handle design time: a new activity gets two sequence branches, dropped activities
 * become new branches, and the validator checks the type.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Runtime.Serialization;
using System.Windows.Forms;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.ComponentModel.Design;
using System.Workflow.ComponentModel.Serialization;
using System.Workflow.Runtime;
using CMS.Business.Util;
using CMS.Business.Workflow;

namespace CMS.Ui.Workflow.Activities
{
    /// <summary>
    /// Composite activity that starts its children as concurrent branches. It listens for its own
    /// children's Closed events, and that is how it learns the run is complete.
    /// </summary>
    [ToolboxItem(typeof(ParallelToolboxItemV2))]
    [Designer(typeof(ParallelDesignerV2))]
    [ActivityValidator(typeof(ParallelValidatorV2))]
    public class ParallelActivityV2 : ACompositeActivityV2, IActivityEventListener<ActivityExecutionStatusChangedEventArgs>
    {
        [Browsable(false)]
        public override String Category
        {
            get { return "Branching"; }
        }

        [Browsable(false)]
        public override List<Type> Ancestry
        {
            get
            {
                // Appends ParallelActivity to the list returned by the base class, changing that
                // list and returning it. Whether repeated reads keep adding entries depends on
                // whether base.Ancestry builds a new list on each call.
                List<Type> ancestry = base.Ancestry;
                ancestry.Add(typeof(ParallelActivity));
                return ancestry;
            }
        }

        public ParallelActivityV2()
        {
            InitializeComponent();
        }

        public override bool IsEnabled
        {
            // Passing true as the fallback means the activity counts as enabled unless
            // cms.workflow.parallel.activity is configured false.
            get { return CMS.Config.CMSConfigurationSettings.GetConfigBoolean("cms.workflow.parallel.activity", true); }
        }

        /// <summary>
        /// Returns Closed when there are no children, when StartAt reports no further execution,
        /// or when the instance data cannot be found. Any exception is logged and rethrown. It
        /// returns Executing only if at least one branch was started.
        /// </summary>
        protected override ActivityExecutionStatus Execute(ActivityExecutionContext context)
        {
            try
            {
                // With no enabled children there is nothing to wait on, so the activity closes at
                // once.
                if (EnabledActivities.Count == 0)
                {
                    return ActivityExecutionStatus.Closed;
                }

                // StartAt is read once, and its value picks the path: No closes, Yes is a
                // first-time start over all children, and Children resumes only selected branches.
                StartAtResult start = StartAt;

                // Nothing more to execute
                if (start == StartAtResult.No)
                {
                    return ActivityExecutionStatus.Closed;
                }

                // If starting for the first time then stove the original start location
                if (start == StartAtResult.Yes)
                {
                    // Start tracking is written only when StartedAt returns true for this instance
                    // id and activity name.
                    if (WorkflowStartAtManager.Instance.StartedAt(WorkflowInstanceId, Name))
                    {
                        TrackData(new UserActionTrackData(WorkflowInstanceDataManager.Instance.GetInstanceOwner(WorkflowInstanceId), Name, Title, String.Format("Started At")));
                    }
                }

                // This check runs after StartAt and the start tracking, so a null context is
                // caught by the outer handler, logged, and rethrown.
                if (context == null)
                {
                    throw new ArgumentNullException("executionContext");
                }

                WorkflowInstanceData instance = WorkflowInstanceDataManager.Instance.GetInstance(WorkflowInstanceId);
                if (instance == null)
                {
                    return ActivityExecutionStatus.Closed;
                }

                TrackData(new UserActionTrackData(instance.InstanceOwner, Name, Title, String.Format("Evaluating Parallel Branch.")));

                // Execute all children
                Boolean executing = false;

                // Provide a list of activities to execute
                List<Activity> activities = new List<Activity>();

                // Example: with three enabled children and StartAt Yes, all three are queued. With
                // Children, only the list from StartAtBranches is used, which can be a subset.
                switch (start)
                {
                    case StartAtResult.Children:
                        // Take note of start at
                        activities = StartAtBranches;
                        break;
                    case StartAtResult.Yes:
                    default:
                        // Attempt to execute all
                        foreach (Activity activity in EnabledActivities)
                        {
                            activities.Add(activity);
                        }
                        break;
                }

                // Null entries are skipped. ExecuteBranch returns Closed when scheduling throws,
                // so one failing branch does not stop the rest, and the loop ends Executing if
                // even one branch started.
                for (Int32 i = 0; i < activities.Count; i++)
                {
                    Activity activity = activities[i];

                    // Execute the activity
                    if (activity != null)
                    {
                        if (ExecuteBranch(activity, context) == ActivityExecutionStatus.Executing)
                        {
                            executing = true;
                        }
                    }
                }

                // If there are active branches then remain executing
                return executing ? ActivityExecutionStatus.Executing : ActivityExecutionStatus.Closed;
            }
            catch (System.Exception exception)
            {
                CMSLogger.Logger.Error(exception);
                throw;
            }
        }

        #region IActivityEventListener<ActivityExecutionStatusChangedEventArgs> Members
        /// <summary>
        /// Receives the Closed notifications registered in ExecuteBranch. It unsubscribes from the
        /// finished child and closes this activity through the sender context once
        /// AllChildrenStopped says no branch is still running. Exceptions, including those from the
        /// argument checks, are logged and not rethrown, so a rejected event leaves the activity
        /// open.
        /// </summary>
        void IActivityEventListener<ActivityExecutionStatusChangedEventArgs>.OnEvent(object sender, ActivityExecutionStatusChangedEventArgs e)
        {
            try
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

                // Only act when the child is completing
                if (e.ExecutionStatus == ActivityExecutionStatus.Closed)
                {
                    // Stop listening for a status change on the completing child activity
                    e.Activity.UnregisterForStatusChange(Activity.ClosedEvent, this);

                    // context.Activity is cast to this type; if the sender's activity is of
                    // another type, AllChildrenStopped receives null.
                    if (AllChildrenStopped(context.Activity as ParallelActivityV2))
                    {
                        context.CloseActivity();
                    }
                }
            }
            catch (System.Exception exception)
            {
                CMSLogger.Logger.Error(exception);
            }
        }
        #endregion

        /// <summary>
        /// Called when a child is added at run time. The new branch is started only while this
        /// parallel activity is Executing; otherwise nothing is scheduled for it. Errors are logged
        /// and not rethrown.
        /// </summary>
        protected override void OnActivityChangeAdd(ActivityExecutionContext executionContext, Activity addedActivity)
        {
            try
            {
                if (executionContext == null)
                {
                    throw new ArgumentNullException("executionContext");
                }

                if (addedActivity == null)
                {
                    throw new ArgumentNullException("addedActivity");
                }

                ParallelActivityV2 parallel = executionContext.Activity as ParallelActivityV2;
                if (parallel.ExecutionStatus == ActivityExecutionStatus.Executing)
                {
                    ExecuteBranch(addedActivity, executionContext);
                }
            }
            catch (System.Exception exception)
            {
                CMSLogger.Logger.Error(exception);
            }
        }

        /// <summary>
        /// Removing a child takes no action here.
        /// </summary>
        protected override void OnActivityChangeRemove(ActivityExecutionContext executionContext, Activity removedActivity)
        {
        }

        #region Private Methods
        ///<summary>
        ///Change remote faulting event listeners to local child faulting event listeners.
        ///</summary>
        private void OnChildFaulting(object sender, ActivityExecutionStatusChangedEventArgs e)
        {
            // Runs when a started branch begins faulting. It first unsubscribes, then clears the
            // branch's CurrentExceptionProperty so the fault is not reported upward, and finally
            // cancels the branch through the sender context. If the sender is not a context, or
            // its activity is not a BranchActivityV2, it stops after clearing the exception.
            try
            {
                // Faulting is a part of the Fault Handler setup, no longer desired
                e.Activity.Faulting -= OnChildFaulting;

                // Remove any faults from the reported activity otherwise the faulting will be reported
                e.Activity.SetValue(ActivityExecutionContext.CurrentExceptionProperty, null);

                // Obtain the execution context for the current activity and attempt to close it, thus allowing the current thread of execution
                ActivityExecutionContext context = sender as ActivityExecutionContext;
                if (context == null)
                {
                    return;
                }

                // Cast to the current activity type and call close activity
                BranchActivityV2 branch = context.Activity as BranchActivityV2;
                if (branch == null)
                {
                    return;
                }

                // Close the entire branch as it wasn't able to execute properly
                context.CancelActivity(branch);
            }
            catch (System.Exception exception)
            {
                CMSLogger.Logger.Error(exception);
            }
        }

        /// <summary>
        /// Registers for the branch's Closed and Faulting events before ExecuteActivity, so the
        /// listener is already attached when the runtime reports the branch's status. A null branch
        /// is tracked as needing no action and counts as Closed. Any exception from registering or
        /// scheduling is logged and also reported as Closed, which Execute treats as a branch that
        /// is not running.
        /// </summary>
        private ActivityExecutionStatus ExecuteBranch(Activity branch, ActivityExecutionContext context)
        {
            try
            {
                if (branch == null)
                {
                    TrackData(new UserActionTrackData(WorkflowInstanceDataManager.Instance.GetInstanceOwner(WorkflowInstanceId), Name, Title, "No action required for this response"));
                    return ActivityExecutionStatus.Closed;
                }

                // Attempt to execute the activity
                branch.RegisterForStatusChange(Activity.ClosedEvent, this);
                branch.Faulting += OnChildFaulting;
                context.ExecuteActivity(branch);
                return ActivityExecutionStatus.Executing;
            }
            catch (System.Exception exception)
            {
                CMSLogger.Logger.Error(exception);
                return ActivityExecutionStatus.Closed;
            }
        }
        #endregion

        /// <summary>
        /// Sets the default title and toolbox name shown in the designer.
        /// </summary>
        private void InitializeComponent()
        {
            Title = toolboxName = "Branch (Parallel)";
        }
    }
    #region Toolbox Item
    /// <summary>
    /// Toolbox entry that creates a parallel activity already holding two SequenceActivityV2
    /// branches.
    /// </summary>
    [Serializable]
    internal class ParallelToolboxItemV2 : ActivityToolboxItem
    {
        public ParallelToolboxItemV2(Type type) : base(type)
        {
        }

        /// <summary>
        /// Constructor used when the toolbox item is deserialized; it restores the item's state
        /// through Deserialize.
        /// </summary>
        private ParallelToolboxItemV2(SerializationInfo info, StreamingContext context)
        {
            Deserialize(info, context);
        }

        protected override IComponent[] CreateComponentsCore(IDesignerHost host)
        {
            CompositeActivity a = new ParallelActivityV2();
            a.Activities.Add(new SequenceActivityV2());
            a.Activities.Add(new SequenceActivityV2());
            return new IComponent[] { a };
        }
    }
    #endregion

    #region Designer
    /// <summary>
    /// Accepts every drag as a copy. Each dropped activity is wrapped in a new SequenceActivityV2
    /// branch and appended after the existing branches. The insert, move and remove checks all
    /// return true.
    /// </summary>
    [ActivityDesignerTheme(typeof(ParallelTheme))]
    public class ParallelDesignerV2 : AParallelActivityDesigner
    {
        #region Protected Methods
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
                // Activity here is the designer's own activity, used as the parent. Each dropped
                // item becomes a separate branch.
                AddBranch(Activity as CompositeActivity, activity);
            }
        }
        #endregion

        #region Private Methods
        private void AddBranch(CompositeActivity parent, Activity child)
        {
            if (parent == null || child == null)
            {
                return;
            }

            CompositeActivity branch = OnCreateNewBranch();
            branch.Activities.Add(child);

            Activity[] activities = new Activity[] { branch };
            // The hit-test index parent.Activities.Count puts the new branch after the last one; a
            // parallel with two branches gets it at index 2.
            InsertActivities(this, new ConnectorHitTestInfo(this, HitTestLocations.Designer, parent.Activities.Count), new List<Activity>(activities).AsReadOnly(), String.Format("Adding branch {0}", child.GetType().Name));
        }
        #endregion

        public override bool CanInsertActivities(HitTestInfo insertLocation, System.Collections.ObjectModel.ReadOnlyCollection<Activity> activitiesToInsert)
        {
            return true;
        }

        public override bool CanMoveActivities(HitTestInfo moveLocation, System.Collections.ObjectModel.ReadOnlyCollection<Activity> activitiesToMove)
        {
            return true;
        }

        public override bool CanRemoveActivities(System.Collections.ObjectModel.ReadOnlyCollection<Activity> activitiesToRemove)
        {
            return true;
        }

        /// <summary>
        /// Branches created by the designer are SequenceActivityV2, the same type the toolbox item
        /// creates.
        /// </summary>
        protected override CompositeActivity OnCreateNewBranch()
        {
            return new SequenceActivityV2();
        }
    }
    #endregion

    #region Validator

    /// <summary>
    /// Checks only that the object is a ParallelActivityV2, then defers to the standard composite
    /// validation without adding errors of its own.
    /// </summary>
    public class ParallelValidatorV2 : CompositeActivityValidator
    {
        public override ValidationErrorCollection Validate(ValidationManager manager, Object obj)
        {
            if (manager == null)
            {
                throw new ArgumentNullException("manager");
            }

            if (obj == null)
            {
                throw new ArgumentNullException("obj");
            }

            ParallelActivityV2 activity = obj as ParallelActivityV2;
            if (activity == null)
            {
                throw new ArgumentException("This validator can only be used by the ParallelActivity", "obj");
            }

            return base.Validate(manager, obj);
        }
    }
    #endregion
}

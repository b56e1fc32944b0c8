using System;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.ComponentModel.Serialization;
using System.Workflow.ComponentModel.Design;
using System.ComponentModel.Design;
using System.ComponentModel;

using CMS.Business.Workflow;
using CMS.Config;

namespace CMS.Ui.Workflow.Activities
{
    /// <summary>
    /// Provides branch functionality
    /// </summary>
    /// <remarks>
    /// <para>This activity does not have to be configured</para>
    /// <para>However, it exposes a <see cref="Activities"/> property. 
    /// This property allows to get the collection of activities in the branch. 
    /// This collection can be modified within the designer.</para>
    /// <para>In fact, that is the only way you can modify the activities found in the branch.</para>
    /// <para>The branch execution status is determined by the execution status of all of its children.</para>
    /// </remarks>
    [ToolboxItem(typeof(ParallelToolboxItem))]
    [Designer(typeof(ParallelDesigner))]
    [ActivityValidator(typeof(ParallelValidator))]
    public class ParallelActivity : ACompositeActivity, IActivityEventListener<ActivityExecutionStatusChangedEventArgs>
    {
        #region Category

        /// <summary>
        /// Gets the category
        /// </summary>
        /// <value>The category</value>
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
        /// Initializes a new instance of a parallel activity
        /// </summary>
        /// <remarks>Inherited classes can use this constructor</remarks>
        public ParallelActivity()
        {
            InitializeComponent();
        }

        #endregion

        #region Is Enabled

        public override bool IsEnabled
        {
            get
            {
                return CMSConfigurationSettings.GetConfigBoolean("cms.workflow.parallel.activity", true);
            }
        }

        #endregion

        #region Protected Overriden Methods

        #region Execute

        /// <summary>
        /// Executes the activity
        /// </summary>
        /// <param name="executionContext">The execution context</param>
        /// <returns>
        /// 	<see cref="ActivityExecutionStatus.Executing"/> if there are activities executing in the branch.
        /// 	<see cref="ActivityExecutionStatus.Closed"/> if there are no activities to execute.
        /// </returns>
        protected override ActivityExecutionStatus Execute(ActivityExecutionContext executionContext)
        {
            if (executionContext == null)
            {
                throw new ArgumentNullException("executionContext");
            }

            // A missing instance record closes the branch at once, so no child is started and none
            // is registered for its close event.
            WorkflowInstanceData instanceData = WorkflowInstanceDataManager.Instance.GetInstance(WorkflowInstanceId);
            if (instanceData == null)
            {
                return ActivityExecutionStatus.Closed;
            }

            TrackData(new UserActionTrackData(instanceData.InstanceOwner, Title, string.Format("Evaluating Parallel Branch.")));

            // Stays false when every enabled child is null or there are none, so an empty branch
            // reports Closed straight away instead of waiting for a close event that would never
            // come.
            bool activitiesToExecute = false;

            for( int i=0; i < this.EnabledActivities.Count;i++ )
            {      
                Activity item = EnabledActivities[i]; 

                if (item != null)
                {            
                    // Registration comes before ExecuteActivity so the close of a child that
                    // finishes within the same scheduling pass still reaches OnEvent.
                    item.RegisterForStatusChange(Activity.ClosedEvent, this);
                    executionContext.ExecuteActivity(item);
                    activitiesToExecute = true;
                }                
            }

            // Executing keeps this activity open until OnEvent sees every started child closed.
            return activitiesToExecute ? ActivityExecutionStatus.Executing : ActivityExecutionStatus.Closed;
        }

        #endregion

        #region OnEvent

        /// <summary>
        /// Runs once for each child that closes; only the call that sees no child still running
        /// closes the branch.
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

            // The engine passes the branch's own execution context as sender, which is what makes
            // CloseActivity below act on the branch.
            ActivityExecutionContext context = sender as ActivityExecutionContext;
            if (context == null)
            {
                throw new ArgumentException("The sender must be an ActivityExecutionContext", "sender");
            }

            if (e.ExecutionStatus == ActivityExecutionStatus.Closed)
            {
                // Unregistering first means a child that is later run again does not deliver a
                // second close event for this same registration.
                e.Activity.UnregisterForStatusChange(Activity.ClosedEvent, this);

                ParallelActivity parent = context.Activity as ParallelActivity;

                bool close_parent = true;

                for (int i = 0; i < parent.EnabledActivities.Count; i++)
                {
                    Activity activity = parent.EnabledActivities[i];

                    // Initialized children never started, so they count as done; any other status
                    // except Closed means work is still in progress. Example: three children
                    // Closed, Initialized, Executing leave the branch open.
                    if (activity.ExecutionStatus != ActivityExecutionStatus.Initialized &&
                        activity.ExecutionStatus != ActivityExecutionStatus.Closed)
                    {
                        close_parent = false;
                        break;
                    }
                }

                if (close_parent)
                {
                    // Closing here fulfils the Executing status returned by Execute.
                    context.CloseActivity();
                }
            }            
        }

        #endregion

        #region Cancel

        /// <summary>
        /// Cancels the activity
        /// </summary>
        /// <remarks>
        /// <para>This method can be called in two ways: 
        /// by the workflow engine, when the workflow is about to be cancelled, or
        /// by the activity itself after granting hibernation or completing the required condition.</para>
        /// <para>When the workflow engine cancels a branch activity, this activity will cancel all the 
        /// children that are executing and properly return a <see cref="ActivityExecutionStatus.Canceling"/> 
        /// status. When a branch activity receives a status change event because a child activity has 
        /// cancelled, it will verify that all children have completed cancellation and return 
        /// <see cref="ActivityExecutionStatus.Closed"/>.</para>
        /// <para> When the workflow engine cancels a branch activity, all the child activities will also 
        /// receive this method call. However, because they are not in <see cref="ActivityExecutionStatus.Executing"/>
        /// status, they will simply return <see cref="ActivityExecutionStatus.Closed"/> and no action will be performed. 
        /// The important aspect here is that all child activities in whatever status they may be will be
        /// called to Cancel. Setting the state of the activities to closed is required for all activities. 
        /// This is the only method in this activity that does not need to call the base class.</para>
        /// </remarks>
        /// <param name="executionContext">The execution context</param>
        /// <returns>
        /// 	<see cref="ActivityExecutionStatus.Canceling"/> if at least one child activity is executing the Cancel method.
        /// 	<see cref="ActivityExecutionStatus.Closed"/> if all child activities are closed.
        /// </returns>
        protected override ActivityExecutionStatus Cancel(ActivityExecutionContext executionContext)
        {
            if (executionContext == null)
            {
                throw new ArgumentNullException("executionContext");
            }

            bool allClosed = true;

            // Only enabled children are checked, matching the set that Execute started.
            for (int i = 0; i < this.EnabledActivities.Count; i++)
            {
                Activity item = EnabledActivities[i];

                // Executing children are asked to cancel and are then still pending, so the branch
                // reports Canceling until they report back.
                if (item.ExecutionStatus == ActivityExecutionStatus.Executing)
                {
                    executionContext.CancelActivity(item);
                    allClosed = false;
                }
                else if (item.ExecutionStatus == ActivityExecutionStatus.Canceling ||
                        item.ExecutionStatus == ActivityExecutionStatus.Faulting)
                {
                    allClosed = false;
                }
            }

            return allClosed ? ActivityExecutionStatus.Closed : ActivityExecutionStatus.Canceling;
        }

        #endregion

        #region OnActivityChangeAdd

        /// <summary>
        /// Method called when a child activity member has been added to a branch
        /// </summary>
        /// <remarks>
        /// <para>When designing a workflow using the designer, you can delete an activity from the scope of a parent activity. 
        /// When executing, it is possible to add an activity to the scope of a <see cref="ParallelActivity"/>
        /// using the AddActivity method of the <see cref="ActivityExecutionContext"/> class.</para>
        /// <para>In this case, when the branch is executing, the workflow engine will just raise a change event 
        /// that this method will process. The processing is a simple operation that verifies if the parent activity 
        /// is executing. If it is or was, the new child will be made to enter executing state. 
        /// Keep in mind that with this approach, we are just simulating a state change.</para>
        /// </remarks>
        /// <param name="executionContext">The execution context</param>
        /// <param name="addedActivity">The newly added activity</param>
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

            // A child is started only while the branch itself runs; before execution the child is
            // picked up by Execute, and after closing it is never started.
            ParallelActivity activity = executionContext.Activity as ParallelActivity;
            if (activity.ExecutionStatus == ActivityExecutionStatus.Executing)
            {
                // Registers for the close event like the children started in Execute, so this
                // child takes part in the all-closed check in OnEvent.
                addedActivity.RegisterForStatusChange(Activity.ClosedEvent, this);
                executionContext.ExecuteActivity(addedActivity);
            }
        }

        #endregion

        #region OnActivityChangeRemove

        //Method called when an Activity has been removed from a branch
        //This is a simple simulation of a state change which does not 
        //require any action on our part because we are already performing the required actions.
        protected override void OnActivityChangeRemove(ActivityExecutionContext executionContext, Activity removedActivity)
        {

        }

        #endregion

        #endregion

        #region Serialization

        //Initialization of the component through InitializeComponent actually performs the complete
        //design-time instantiation of the class. Therefore if there is any logic that should be executed
        //you have to place it here. Better practice on the other hand is to implement the constructor.
        private void InitializeComponent()
        {            
            this.toolboxName = this.Title = "Branch (Parallel)";
        }

        #endregion

    }
}

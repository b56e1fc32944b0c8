/*
 * Defines a workflow activity that terminates the running workflow instance, plus its validator,
 * designer and colour theme. After the acting user is resolved, the activity either stops the
 * workflow at once or, when Confirmation is set, first issues a confirm-stop request. In that case
 * it waits for the answer on a queue. Stopping means recording a tracking entry, terminating the
 * runtime instance with a "Stopped by" reason, and asking the instance data manager to stop its
 * record. The validator optionally requires a valid user type, controlled by a configuration
 * switch.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;

using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Drawing2D;

using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Design;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.Runtime;


using CMS.Business.DataDriven;
using CMS.Business.DataDriven.Archive;
using CMS.Business.Security;
using CMS.Business.User;
using CMS.Business.Util;
using CMS.Business.Workflow;
using CMS.Business.Workflow.Activities;
using CMS.Business.Workflow.Requests;
using CMS.Ui.Shared;
using CMS.Ui.Util;


namespace CMS.Ui.Workflow.Activities
{
    [ToolboxItem(typeof(ActivityToolboxItem))]
    [ActivityValidator(typeof(StopActivityValidator))]
    [Designer(typeof(StopActivityDesigner))]
    public class StopActivity : AActivity
    {
        /// <summary>
        /// Stored as metadata, so the value comes from the workflow definition rather than changing
        /// per run.
        /// </summary>
        public static readonly DependencyProperty ConfirmationProperty
            = DependencyProperty.Register("Confirmation", typeof(bool), typeof(StopActivity),
                new PropertyMetadata(DependencyPropertyOptions.Metadata));

        [RefreshProperties(RefreshProperties.Repaint)]
		[Category("Information")]
		[Browsable(true)]
		[Description("This determines whether the User will be prompted for confirmation of stopping the workflow.")]
		[DefaultValue("")]
		public bool Confirmation
		{
			get
			{
				// An unset value reads as false. Anything else is converted with
				// Convert.ToBoolean.
				object value = GetValue(ConfirmationProperty);
				return ( value == null ? false : Convert.ToBoolean(value) );
			}
			set
			{
				SetValue(ConfirmationProperty, value);
			}
		}

        [Browsable(false)]
        public override string Category
        {
            get
            {
                return "Workflow";
            }
        }

        public StopActivity()
        {
            InitializeComponent();
        }

        public override bool IsEnabled
        {
            get
            {
                return CMS.Config.CMSConfigurationSettings.GetConfigBoolean("cms.workflow.stop.activity", true);
            }
        }

        #region Execution
        /// <summary>
        /// With no user yet, resolution is requested and the work continues later in
        /// ContinueAfterUserResolve; otherwise that method runs straight away.
        /// </summary>
        protected override ActivityExecutionStatus Execute(ActivityExecutionContext context)
		{
            // Determine which user takes this activity initially
            IUserInfo currentUser = WorkflowInstanceDataManager.Instance.GetUser(this);
            return (currentUser == null ? RequestUserResolve(context) : ContinueAfterUserResolve(context));
		}

        protected override ActivityExecutionStatus ContinueAfterUserResolve(ActivityExecutionContext context)
        {
            IUserInfo currentUser = WorkflowInstanceDataManager.Instance.GetUser(this);
            if (currentUser == null)
            {
                CMSLogger.Logger.Error("The user is still not available");
                return ActivityExecutionStatus.Canceling;
            }

            // Get the Workflow Instance
            WorkflowInstanceData instance = WorkflowInstanceDataManager.Instance.GetInstance(this.WorkflowInstanceId);
            if (instance == null)
            {
                return ActivityExecutionStatus.Closed;
            }

            // With confirmation on, the stop is deferred until AfterConfirmationReceived gets the
            // answer; otherwise the workflow is stopped at once.
            if (Confirmation)
            {
                IDDInfoDescriptor sourceObject = WorkflowInstanceDataManager.Instance.GetSourceObject(this.WorkflowInstanceId);

                string documentName = DocumentLibraryUtil.Instance.TextSubstitution(instance.SourceObject, Title);
                IActivityRequestInfo request = new ConfirmStopRequestInfo(UidGenerater.Instance.Next,
                    documentName, this.WorkflowInstanceId, sourceObject, currentUser);

                // If the request cannot be issued, the activity closes without stopping the
                // workflow.
                if (!WorkflowInstanceDataManager.Instance.IssueRequest(this, request))
                {
                    return ActivityExecutionStatus.Closed;
                }
                return ConfirmRequest(context, request, AfterConfirmationReceived);
            }
            else
            {
                return ConfirmationReceived(context);
            }
        }

	    /// <summary>
	    /// Queue callback for the confirm-stop answer. It takes the single answer off the queue and
	    /// removes the queue before acting. A missing queue, a missing request or a false Result
	    /// closes the activity and leaves the workflow running. A true Result goes on to
	    /// ConfirmationReceived.
	    /// </summary>
	    private void AfterConfirmationReceived(object sender, QueueEventArgs e)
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
            RemoveQueue(context, e.QueueName);
            if (request == null)
            {
                context.CloseActivity();
                return;
            }

            // Result is converted with Convert.ToBoolean, so only a value that converts to true
            // goes on to stop the workflow.
            bool confirmationReceived = Convert.ToBoolean(request.Result);
            if (!confirmationReceived)
            {
                context.CloseActivity();
                return;
            }
            // The activity is closed here only when ConfirmationReceived reports a status other
            // than Closed.
            if(ConfirmationReceived(context) != ActivityExecutionStatus.Closed)
            {
                context.CloseActivity();
            }
        }

	    /// <summary>
	    /// Performs the stop. It checks the instance record and the runtime instance first. An
	    /// instance whose definition is already Closed is left alone and reported as Closed.
	    /// </summary>
	    protected ActivityExecutionStatus ConfirmationReceived(ActivityExecutionContext context)
        {
            // Get the Workflow Instance
            WorkflowInstanceData instance = WorkflowInstanceDataManager.Instance.GetInstance(this.WorkflowInstanceId);
            if (instance == null)
            {
                return ActivityExecutionStatus.Canceling;
            }

            WorkflowInstance workflowInstance = WorkflowEngine.Instance.Runtime.GetWorkflow(this.WorkflowInstanceId);
            if (workflowInstance == null)
            {
                CMSLogger.Logger.Error(string.Format("The Workflow Instance {0} does not exist.", this.WorkflowInstanceId));
                return ActivityExecutionStatus.Closed;
            }
            if (workflowInstance.GetWorkflowDefinition().ExecutionStatus == ActivityExecutionStatus.Closed)
            {
                return ActivityExecutionStatus.Closed;
            }

            // The same text goes to the tracking entry and to the Terminate reason, e.g. Title
            // "Stop Workflow" gives "Stopped by: Stop Workflow" once substituted.
            string terminatedStatus = string.Format("Stopped by: {0}",
                DocumentLibraryUtil.Instance.TextSubstitution(instance.SourceObject, Title));
            TrackData(new UserActionTrackData(instance.InstanceOwner, Title, terminatedStatus));

            workflowInstance.Terminate(terminatedStatus);
            // Closed when the data manager stops the instance record, otherwise Executing.
            return (WorkflowInstanceDataManager.Instance.StopInstance(this.WorkflowInstanceId) ?
                ActivityExecutionStatus.Closed : ActivityExecutionStatus.Executing);
        }


        #region Initialization
      
        /// <summary>
        /// Confirmation starts off, so a new Stop activity ends the workflow without prompting.
        /// </summary>
        private void InitializeComponent()
        {
            this.Title = base.toolboxName = "Stop Workflow";
            this.Confirmation = false;
        }
        #endregion Initialization

        #endregion Execution
    }

    /// <summary>
    /// Design-time checks for StopActivity. The user-type rule applies only to activities placed in
    /// a workflow, and only when the strict-user switch (default off) is on.
    /// </summary>
    internal sealed class StopActivityValidator : AActivityValidator
    {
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

            StopActivity activity = obj as StopActivity;
            if (activity == null)
            {
                throw new ArgumentException("This validator can only be used by a StopActivity, obj");
            }
            ValidationErrorCollection baseErrors = base.Validate(manager, obj);
            if (activity.Parent != null)
            {
                if (CMS.Config.CMSConfigurationSettings.GetConfigBoolean("cms.workflow.strict.user", false))
                {
                    // An empty user type fails, and so does one that the base validator's
                    // IsValidRole rejects.
                    if (string.IsNullOrEmpty(activity.User) || !this.IsValidRole(activity.User))
                    {
                        baseErrors.Add(new ValidationError(
                            string.Format("{0} - A Stop Activity must have an associated with a valid User Type.",
                            activity.Title), 0));
                    }
                }
            }

            return baseErrors;
        }
    }

    [ActivityDesignerTheme(typeof(StopActivityTheme))]
    public class StopActivityDesigner : AActivityDesigner
    {
        #region C'Tors

        public StopActivityDesigner() { }

        #endregion
    }

    /// <summary>
    /// Draws the activity with a diagonal gradient from WhiteSmoke to red, with white text and a
    /// fixed gray border.
    /// </summary>
    public class StopActivityTheme : ActivityDesignerTheme
    {
        public StopActivityTheme(WorkflowTheme theme)
            : base(theme)
        {
            this.BackgroundStyle = LinearGradientMode.ForwardDiagonal;
            this.BackColorStart = Color.WhiteSmoke;
            this.BackColorEnd = Color.Red;
            this.BorderColor = ColorTranslator.FromHtml("#8C8E8C");
            this.ForeColor = Color.White;
        }
    }
}

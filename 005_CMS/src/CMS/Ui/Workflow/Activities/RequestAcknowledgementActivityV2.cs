using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;

using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.ComponentModel.Design;
using System.Workflow.ComponentModel.Serialization;
using System.Workflow.Activities;

using System.Workflow.Runtime;

using CMS.Config;
using CMS.Business.Util;
using CMS.Business.DataDriven;
using CMS.Business.DataDriven.Archive;
using CMS.Business.Workflow;
using CMS.Business.Workflow.Activities;
using CMS.Business.User;
using CMS.Business.Workflow.Requests;

namespace CMS.Ui.Workflow.Activities
{
	/// <summary>
	/// Summary description for RequestAcknowledgementActivity.
	/// </summary>
	[ToolboxItem(typeof(ActivityToolboxItem))]
    [ActivityValidator(typeof(CMS.Ui.Workflow.Activities.RequestAcknowledgementActivityValidatorV2))]
    [Designer(typeof(CMS.Ui.Workflow.Activities.RequestAcknowledgementDesigner))]
    public class RequestAcknowledgementActivityV2 : AActivityV2
	{

        #region Constructor

		public RequestAcknowledgementActivityV2()
        {
            InitializeComponent();
        }

        #endregion Constructor

        #region Public Properties

        /// <summary>
        /// Get the Category to which this Activity belongs.
        /// </summary>
        public override string Category
        {
            get
            {
                return "Confirmation";
            }
        }

		/// <summary>
		/// Return a class hierarchy.
		/// </summary>
        [Browsable(false)]
		public override List<Type> Ancestry
		{
			get
			{
				List<Type> list = base.Ancestry;
				list.Add( typeof( RequestAcknowledgementActivity ) );
				return list;
			}
		}

        #endregion Public Properties

        /// <summary>
        /// Can this activity be used ?
        /// </summary>
        public override bool IsEnabled
        {
            get
            {
                // The activity is available unless this configuration key is set to false.
                return CMSConfigurationSettings.GetConfigBoolean("cms.workflow.acknowledgement.activity", true);
            }
        }

        /// <summary>
        /// Post User Confirmation, the Method that describes what should happen for this Activity.
        /// </summary>
        /// <param name="context">Context of the executing Activity.</param>
        /// <returns>ActivityExecutionStatus.Closed as this Activity does not
        /// seek any confirmation.</returns>
        protected override ActivityExecutionStatus ContinueAfterUserResolve(
            ActivityExecutionContext context)
        {
            try
            {
                // Any exception is logged and the activity closes, so a failure ends this step
                // instead of faulting the workflow.
                return ContinueAfterUserResolveSafe(context);
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
                return ActivityExecutionStatus.Closed;
            }
        }

        /// <summary>
        /// Post User Confirmation, the Method that describes what should happen for this Activity.
        /// </summary>
        /// <param name="context">Context of the executing Activity.</param>
        /// <returns>ActivityExecutionStatus.Closed as this Activity does not
        /// seek any confirmation.</returns>
        private ActivityExecutionStatus ContinueAfterUserResolveSafe(ActivityExecutionContext context)
        {
            // Determine who it should be done to.
            List<IUserInfo> users = this.Users;
            // With no resolved users there is nobody to ask, so the step completes at once.
            if (null == users || users.Count == 0)
                return ActivityExecutionStatus.Closed;

            WorkflowInstanceData workflowInstance = WorkflowInstanceDataManager.Instance.GetInstance(
                this.WorkflowInstanceId);
            if (null == workflowInstance)
                return ActivityExecutionStatus.Closed;

            // The Title it is tracked under is the title that is determined by checking the source object 
            // Values again. This will mean that the title might vary from that which were sent due to underlying 
            // User actions.
            List<string> tracking = new List<string>() { this.Title, this.Description };
            tracking = DocumentLibraryUtil.Instance.TextSubstitution(workflowInstance.SourceObject, tracking, null, null);
            string activityTitle = tracking[0];
            string activityDescription = tracking[1];

            // A broadcastId of -1 means a single request, tracked against the first user;
            // otherwise the broadcast is tracked against the instance owner.
            if (-1 == this.broadcastId)
                this.TrackData(new UserActionTrackData(users[0], this.Name, activityTitle, String.Format("Requesting acknowledgement of '{0}' by {1}", 
                    activityTitle, users[0])));
            else
                this.TrackData(new UserActionTrackData(workflowInstance.InstanceOwner, this.Name, activityTitle, 
                    String.Format("Broadcasting request for acknowledgement of '{0}' by '{1}' users.", 
                    activityTitle, this.User)));

            // One acknowledgement request is issued per user; a failed issue or a non-Executing
            // confirmation stops the loop.
            foreach (IUserInfo user in users)
            {
                IActivityRequestInfo request = new RequestAcknowledgementActivityRequestInfo(UidGenerater.Instance.Next,
                    activityTitle,
                    this.WorkflowInstanceId,
                    workflowInstance.SourceObject,
                    this.Broadcast,
                    this.broadcastId,
                    user,
                    activityDescription);

                // Issue the ticket
                if (!WorkflowInstanceDataManager.Instance.IssueRequest(this, request, activityDescription)) 
					return ActivityExecutionStatus.Closed;

				ActivityExecutionStatus executionStatus = this.ConfirmRequest( context, request );
				if( executionStatus != ActivityExecutionStatus.Executing )
					return executionStatus;
			}

			// Executing keeps the activity open until the queued responses close it.
			return ActivityExecutionStatus.Executing;
        }

        private void InitializeComponent()
        {
            this.Title = this.toolboxName = "Acknowledgement";
        }
	}

    /// <summary>
    /// The Validator for this Activity
    /// </summary>
    public class RequestAcknowledgementActivityValidatorV2 : AActivityValidator
    {
        /// <summary>
        /// Validate an Activity instance.
        /// </summary>
        /// <param name="manager"></param>
        /// <param name="obj"></param>
        /// <returns></returns>
        public override ValidationErrorCollection Validate(ValidationManager manager, object obj)
        {
            if (null == manager)
                throw new ArgumentNullException("manager");

            if (null == obj)
                throw new ArgumentNullException("obj");

            RequestAcknowledgementActivityV2 activity = obj as RequestAcknowledgementActivityV2;
            if (null == activity)
                throw new ArgumentException("This validator can only be used by the RequestAcknowledgementActivity", "obj");

            ValidationErrorCollection errors = base.Validate(manager, obj);

            if (null != activity.Parent)
            {
                #region If Strict is On check for valid configuration.
                // The user-type check applies only when strict user mode is switched on; it is off
                // by default.
                if (CMSConfigurationSettings.GetConfigBoolean("cms.workflow.strict.user", false))
                {
                    if (string.IsNullOrEmpty(activity.User) || !this.IsValidRole(activity.User))
                        errors.Add(new ValidationError(String.Format(
                            "{0} - An Acknowledgement Request must have an associated with a valid User Type.", activity.Title), 0));
                }
                #endregion If Strict is On check for valid configuration.

				// Broadcast is exclusive with Automatic, User Attribute and User Name; User Name
				// and User Attribute are also mutually exclusive.
				if (activity.Broadcast && activity.Automatic)
					errors.Add(new ValidationError(string.Format(
						"{0} - Broadcast cannot be used in conjunction with Automatic.", activity.Title), 0));

				if (activity.Broadcast && null != activity.UserAttribute && !string.IsNullOrEmpty(activity.UserAttribute.Attribute))
					errors.Add(new ValidationError(string.Format(
						"{0} - Broadcast cannot be used in conjunction with User Attribute.", activity.Title), 0));

				if (activity.Broadcast && !string.IsNullOrEmpty(activity.UserName))
					errors.Add(new ValidationError(string.Format(
						"{0} - Broadcast cannot be used in conjunction with User Name.", activity.Title), 0));

				if (!string.IsNullOrEmpty(activity.UserName) && null != activity.UserAttribute && !string.IsNullOrEmpty(activity.UserAttribute.Attribute))
					errors.Add(new ValidationError(string.Format(
						"{0} - User Attribute cannot be used in conjunction with User Name.", activity.Title), 0));
			}

            return errors;
        }
    }
}

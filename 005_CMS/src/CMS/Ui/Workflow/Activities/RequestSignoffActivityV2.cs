using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.ComponentModel.Design;
using System.Workflow.ComponentModel.Serialization;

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
	/// Summary description for RequestSignoffActivity.
	/// </summary>
	[ToolboxItem(typeof(ActivityToolboxItem))]
    [ActivityValidator(typeof(CMS.Ui.Workflow.Activities.RequestSignoffActivityValidatorV2))]
    [Designer(typeof(CMS.Ui.Workflow.Activities.RequestSignoffDesigner))]
    public class RequestSignoffActivityV2 : AActivityV2
	{

        #region Constructor

		public RequestSignoffActivityV2()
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
				list.Add( typeof( RequestSignoffActivity ) );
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
                return CMSConfigurationSettings.GetConfigBoolean("cms.workflow.signoff.activity", true);
            }
        }

        /// <summary>
        /// Post User Confirmation, the Method that describes what should happen for this Activity.
        /// </summary>
        /// <param name="context">Context of the executing Activity.</param>
        /// <returns>ActivityExecutionStatus.Closed as this Activity does not seek any confirmation.</returns>
        protected override ActivityExecutionStatus ContinueAfterUserResolve(
            ActivityExecutionContext context)
        {
            try
            {
                // Any exception is logged and the activity closes, so a failure ends this step
                // instead of faulting the workflow.
                return this.ContinueAfterUserResolveSafe(context);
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
        /// <returns>ActivityExecutionStatus.Closed as this Activity does not seek any confirmation.</returns>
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

            // In broadcast mode the tracking entry is recorded against the empty user, not the
            // instance owner as in the acknowledgement activity.
            if (-1 == this.broadcastId)
                this.TrackData(new UserActionTrackData(users[0], this.Name, activityTitle, String.Format(
                    "Requesting signoff for '{0}' by {1}.", activityTitle, users[0].FriendlyName)));
            else
                this.TrackData(new UserActionTrackData(UserInfo.EmptyUser, this.Name, activityTitle,
                    String.Format("Broadcasting request for signoff for '{0}' to '{1}' users.", activityTitle, this.User)));

            // One signoff request is issued per user; a failed issue or a non-Executing
            // confirmation stops the loop.
            foreach (IUserInfo user in users)
            {
                IActivityRequestInfo request = new RequestSignoffActivityRequestInfo(UidGenerater.Instance.Next,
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
            this.Title = this.toolboxName = "Signoff";
        }
    }
}

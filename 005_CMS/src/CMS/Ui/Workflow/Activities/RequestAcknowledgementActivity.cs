/*
 * Defines an acknowledgement step that asks one user to acknowledge the workflow's source object,
 * along with its designer, colour theme and validator. Execute looks up the user through
 * WorkflowInstanceDataManager and, if none is known yet, hands off to RequestUserResolve. Once a
 * user is known, ContinueAfterUserResolve tracks the request, issues a
 * RequestAcknowledgementActivityRequestInfo and passes it to ConfirmRequest. IsEnabled reads a
 * configuration flag that defaults to true, and the validator checks the User role only when
 * strict user checking is configured.
 */
using System;

using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Design;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Design;
using System.Workflow.ComponentModel.Serialization;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.Runtime;
using System.Workflow.Activities;

using CMS.Business.DataDriven;
using CMS.Business.Util;
using CMS.Business.Workflow;
using CMS.Business.Workflow.Activities;
using CMS.Business.Workflow.Requests;
using CMS.Business.Doc.Impl;
using CMS.Business.Doc;
using CMS.Business.User;
using CMS.Shared;
using CMS.Business.DataDriven.Archive;

namespace CMS.Ui.Workflow.Activities
{
    [Designer(typeof(RequestAcknowledgementDesigner))]
    [ToolboxItem(typeof(ActivityToolboxItem))]
    [ActivityValidator(typeof(RequestAcknowledgementActivityValidator))]
    public class RequestAcknowledgementActivity : AActivity
    {
        public RequestAcknowledgementActivity()
        {
            this.InitializeComponent();
        }

        public override string Category
        {
            get { return "Confirmation"; }
        }

        public override bool IsEnabled
        {
            get
            {
                return CMS.Config.CMSConfigurationSettings.GetConfigBoolean("cms.workflow.acknowledgement.activity", true);
            }
        }

        /// <summary>
        /// If the user is already known, this goes straight to the request; otherwise user
        /// resolution is requested first.
        /// </summary>
        protected override ActivityExecutionStatus Execute(ActivityExecutionContext context)
        {
            IUserInfo user = WorkflowInstanceDataManager.Instance.GetUser(this);
            if (user == null) return RequestUserResolve(context);

            return ContinueAfterUserResolve(context);
        }

        /// <summary>
        /// A still-missing user or instance cancels the activity. A failed issue closes it instead,
        /// and success returns whatever ConfirmRequest decides.
        /// </summary>
        protected override ActivityExecutionStatus ContinueAfterUserResolve(ActivityExecutionContext context)
        {
            IUserInfo user = WorkflowInstanceDataManager.Instance.GetUser(this);
            if (user == null)
            {
                CMSLogger.Logger.Error("The user is still not available");

                return ActivityExecutionStatus.Canceling;
            }

            WorkflowInstanceData instanceData = WorkflowInstanceDataManager.Instance.GetInstance(this.WorkflowInstanceId);
            if (instanceData == null) return ActivityExecutionStatus.Canceling;

            // The title is expanded against the source object and then used both for the tracking
            // entry and as the request's title.
            String ackTitle = DocumentLibraryUtil.Instance.TextSubstitution(instanceData.SourceObject, Title);
            TrackData(new UserActionTrackData(user, ackTitle, "Requesting Acknowledgement for '" + ackTitle + "' by " + user.FriendlyName + "."));
            // For example, a source object named "Smith" in an instance named "Review" gives
            // "Smith - Review".
            String requestName = String.Format("{0} - {1}", instanceData.SourceObject.Name, instanceData.Name);

            IActivityRequestInfo request = new RequestAcknowledgementActivityRequestInfo(UidGenerater.Instance.Next, ackTitle, this.WorkflowInstanceId, instanceData.SourceObject, 
                user, requestName);

            if (!WorkflowInstanceDataManager.Instance.IssueRequest(this, request)) return ActivityExecutionStatus.Closed;

            return ConfirmRequest(context, request);
        }

        private void InitializeComponent()
        {
            this.Title = this.toolboxName = "Acknowledgement";
        }
    }

    [ActivityDesignerTheme(typeof(RequestAcknowledgementTheme))]
    public class RequestAcknowledgementDesigner : AActivityDesigner
    {
        public RequestAcknowledgementDesigner() : base()
        { }
    }

    public class RequestAcknowledgementActivityValidator : AActivityValidator
    {
        /// <summary>
        /// Adds to the base errors only for an activity inside a parent, and only when
        /// cms.workflow.strict.user is true. In that case User must be non-empty and pass
        /// IsValidRole.
        /// </summary>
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
            RequestAcknowledgementActivity localActivity = obj as RequestAcknowledgementActivity;
            if (localActivity == null)
            {
                throw new ArgumentException("This validator can only be used by the RequestAcknowledgementActivity", "obj");
            }
            ValidationErrorCollection validationErrors = base.Validate(manager, obj);

            if (localActivity.Parent != null)
            {
                if (CMS.Config.CMSConfigurationSettings.GetConfigBoolean("cms.workflow.strict.user", false))
                {
                    if (String.IsNullOrEmpty(localActivity.User) || !IsValidRole(localActivity.User))
                    {
                        validationErrors.Add(new ValidationError(String.Format("{0} - An Acknowledgement Request must have an associated with a valid User Type.", localActivity.Title), 0));
                    }
                }
            }
            return validationErrors;
        }
    }

    /// <summary>
    /// Fills the designer shape with a diagonal gradient from WhiteSmoke to a red hex colour,
    /// inside a grey border.
    /// </summary>
    public class RequestAcknowledgementTheme : ActivityDesignerTheme
    {
        public RequestAcknowledgementTheme(WorkflowTheme theme)
            : base(theme)
        {
            this.BackgroundStyle = System.Drawing.Drawing2D.LinearGradientMode.ForwardDiagonal;
            this.BackColorStart = Color.WhiteSmoke;
            this.BackColorEnd = ColorTranslator.FromHtml("#CD5C5C");
            this.BorderColor = ColorTranslator.FromHtml("#8C8E8C");
        }
    }
}

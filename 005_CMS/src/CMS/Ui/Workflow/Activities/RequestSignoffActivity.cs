/*
 * Defines a signoff step that asks one user to sign off on the workflow's source object, along
 * with its designer, colour theme and validator. Execute looks up the user through
 * WorkflowInstanceDataManager and, if none is known yet, first requests user resolution. After
 * that, ContinueAfterUserResolve records tracking data, issues a RequestSignoffActivityRequestInfo
 * and waits through ConfirmRequest. IsEnabled follows the cms.workflow.signoff.activity setting,
 * which defaults to true.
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
    [Designer(typeof(RequestSignoffDesigner))]
    [ToolboxItem(typeof(ActivityToolboxItem))]
    [ActivityValidator(typeof(RequestSignoffActivityValidator))]
    public class RequestSignoffActivity : AActivity
    {
        public RequestSignoffActivity()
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
                return CMS.Config.CMSConfigurationSettings.GetConfigBoolean("cms.workflow.signoff.activity", true);
            }
        }

        /// <summary>
        /// A user who is already known skips resolution; otherwise RequestUserResolve runs first
        /// and this activity resumes later in ContinueAfterUserResolve.
        /// </summary>
        protected override ActivityExecutionStatus Execute(ActivityExecutionContext context)
        {
            IUserInfo user = WorkflowInstanceDataManager.Instance.GetUser(this);
            if (user == null) return RequestUserResolve(context);

            return ContinueAfterUserResolve(context);
        }

        /// <summary>
        /// The activity is cancelled if the user is still unresolved or the instance cannot be
        /// found. It closes when issuing fails, and otherwise the result of ConfirmRequest is
        /// returned.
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

            // The title is expanded against the source object and then labels both the tracking
            // entry and the signoff request.
            String signoffTitle = DocumentLibraryUtil.Instance.TextSubstitution(instanceData.SourceObject, Title);
            TrackData(new UserActionTrackData(user, signoffTitle, "Requesting signoff for '" + signoffTitle + "' by " + user.FriendlyName + "."));
            // For example, source "Smith" and instance "Review" give the request name "Smith -
            // Review".
            String requestName = String.Format("{0} - {1}", instanceData.SourceObject.Name, instanceData.Name);

            IActivityRequestInfo request = new RequestSignoffActivityRequestInfo(UidGenerater.Instance.Next, signoffTitle, this.WorkflowInstanceId, instanceData.SourceObject, 
                user, requestName);

            if (!WorkflowInstanceDataManager.Instance.IssueRequest(this, request)) return ActivityExecutionStatus.Closed;

            return ConfirmRequest(context, request);
        }

        private void InitializeComponent()
        {
            this.Title = this.toolboxName = "Signoff";
        }
    }

    [ActivityDesignerTheme(typeof(RequestSignoffTheme))]
    public class RequestSignoffDesigner : AActivityDesigner
    {
        public RequestSignoffDesigner() : base()
        { }
    }

    public class RequestSignoffActivityValidator : AActivityValidator
    {
        /// <summary>
        /// The role check runs only for an activity placed inside a parent while
        /// cms.workflow.strict.user is true. An empty User, or one that fails IsValidRole, adds an
        /// error.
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
            RequestSignoffActivity localActivity = obj as RequestSignoffActivity;
            if (localActivity == null)
            {
                throw new ArgumentException("This validator can only be used by the RequestSignoffActivity", "obj");
            }
            ValidationErrorCollection validationErrors = base.Validate(manager, obj);

            if (localActivity.Parent != null)
            {
                if (CMS.Config.CMSConfigurationSettings.GetConfigBoolean("cms.workflow.strict.user", false))
                {
                    if (String.IsNullOrEmpty(localActivity.User) || !IsValidRole(localActivity.User))
                    {
                        validationErrors.Add(new ValidationError(String.Format("{0} - A Signoff Request must have an associated with a valid User Type.", localActivity.Title), 0));
                    }
                }
            }
            return validationErrors;
        }
    }

    /// <summary>
    /// Paints the designer shape with a diagonal gradient from WhiteSmoke to a dark red hex colour,
    /// with a grey border.
    /// </summary>
    public class RequestSignoffTheme : ActivityDesignerTheme
    {
        public RequestSignoffTheme(WorkflowTheme theme)
            : base(theme)
        {
            this.BackgroundStyle = System.Drawing.Drawing2D.LinearGradientMode.ForwardDiagonal;
            this.BackColorStart = Color.WhiteSmoke;
            this.BackColorEnd = ColorTranslator.FromHtml("#8B0000");
            this.BorderColor = ColorTranslator.FromHtml("#8C8E8C");
        }
    }

}

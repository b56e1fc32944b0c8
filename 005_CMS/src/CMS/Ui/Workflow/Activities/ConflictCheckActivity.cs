/*
 * Defines the conflict-check workflow activity together with its validator, designer and theme.
 * When run, the activity resolves a user and records a tracking entry. It then builds a
 * conflict-check request titled with the client's name, issues it to that user and waits through
 * ConfirmRequest. For a case source object, the client name comes from the case's client record
 * rather than the case itself. The activity is off unless configuration turns it on.
 */
#region Using Directives

using System;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Design;
using System.Workflow.ComponentModel.Serialization;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.Runtime;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Runtime.Serialization.Formatters.Binary;

using CMS.Security;
using CMS.Business.Client;
using CMS.Business.Case;
using CMS.Config;
using CMS.Business.Util;
using CMS.Business.Diary;
using CMS.Business.DataDriven;
using CMS.Business.User;
using CMS.Data;
using CMS.Business.Workflow;
using CMS.Business.Workflow.Activities;
using CMS.Business.Workflow.Requests;

using CMS.Ui;
using CMS.Ui.Workflow.Editors;

using System.Workflow.Activities;


#endregion

namespace CMS.Ui.Workflow.Activities
{
    #region ConflictCheckActivity

    /// <summary>
    /// Workflow activity that hands a conflict check to a user and waits for confirmation.
    /// </summary>
    [ToolboxItem(typeof(ActivityToolboxItem))]
    [ActivityValidator(typeof(ConflictCheckActivityValidator))]
    [Designer(typeof(ConflictCheckActivityDesigner))]
    public class ConflictCheckActivity : AActivity
    {
        #region Attributes

        /// <summary>
        /// Overridden only to hide Title from the property grid; the value is still stored by the
        /// base class.
        /// </summary>
        [Browsable(false)]
        public override string Title
        {
            get { return base.Title; }
            set { base.Title = value; }
        }

        /// <summary>
        /// Hidden from the property grid in the same way as Title.
        /// </summary>
        [Browsable(false)]
        public override string Description
        {
            get { return base.Description; }
            set { base.Description = value; }
        }

        #endregion

        #region Activity Members

        [Browsable(false)]
        public override string Category
        {
            // Places the activity in the Diary group of the toolbox.
            get { return "Diary"; }
        }

        #endregion

        #region Constructor(s)

        public ConflictCheckActivity()
        {
            InitializeComponent();
        }

        #endregion

        #region Initialization

        /// <summary>
        /// Sets both the title and the toolbox label to the same text.
        /// </summary>
        public void InitializeComponent()
        {
            this.Title = this.toolboxName = "Conflict Check";
        }

        #endregion

        #region ActivityExecutionStatus Overrides

        public override bool IsEnabled
        {
            get
            {
                // Off by default: the activity is enabled only when the configuration key is
                // explicitly true.
                return CMSConfigurationSettings.GetConfigBoolean("cms.workflow.conflictcheck.activity.enabled", false);
            }
        }

        /// <summary>
        /// Defers to RequestUserResolve when no user is yet known; otherwise it continues straight
        /// away.
        /// </summary>
        protected override ActivityExecutionStatus Execute(ActivityExecutionContext context)
        {
            IUserInfo user = WorkflowInstanceDataManager.Instance.GetUser(this);
            if (user == null)
            {
                return this.RequestUserResolve(context);
            }
            return this.ContinueAfterUserResolve(context);
        }

        /// <summary>
        /// First runs the base continuation and cancels on any status other than Executing. A
        /// missing user or instance record then also cancels, unlike the collect activity, which
        /// closes when the instance is missing.
        /// </summary>
        protected override ActivityExecutionStatus ContinueAfterUserResolve(ActivityExecutionContext context)
        {
            if (base.ContinueAfterUserResolve(context) != ActivityExecutionStatus.Executing)
            {
                return ActivityExecutionStatus.Canceling;
            }

            IUserInfo user = WorkflowInstanceDataManager.Instance.GetUser(this);
            if (user == null)
            {
                CMSLogger.Logger.Error("The user is still not available");
                return ActivityExecutionStatus.Canceling;
            }

            WorkflowInstanceData instanceData = WorkflowInstanceDataManager.Instance.GetInstance(this.WorkflowInstanceId);
            if (instanceData == null)
            {
                return ActivityExecutionStatus.Canceling;
            }

            this.TrackData(new UserActionTrackData(instanceData.InstanceOwner,
                                                   this.Title,
                                                   string.Format("Requesting the Conflict Check and waiting on '{0}' for confirmation.", user.FriendlyName)));

            // Defaults to the source object's own name. When the source object is a case, the name
            // of the client with the case's ClientId replaces it.
            string clientName = instanceData.SourceObject.Name;
            if (instanceData.SourceObject is ICaseInfoDescriptor)
            {
                clientName = ClientMgmtSession.Session.GetClientDescriptor(((ICaseInfoDescriptor)instanceData.SourceObject).ClientId).Name;
            }

            // The request title carries the client name, giving "Conflict Check: " followed by the
            // name, and the description is left empty.
            IActivityRequestInfo request = new ConflictCheckActivityRequestInfo(UidGenerater.Instance.Next, "Conflict Check: " + clientName, string.Empty, WorkflowInstanceId, instanceData.SourceObject, user);

            // If the request is not issued, the activity closes rather than cancelling, so the
            // workflow moves on.
            if (!WorkflowInstanceDataManager.Instance.IssueRequest(this, request, string.Empty))
            {
                return ActivityExecutionStatus.Closed;
            }
            // No response handler is passed here, unlike the collect activity, which saves the
            // documents it receives.
            return this.ConfirmRequest(context, request);
        }

        #endregion
    }

    #endregion

    #region ConflictCheckActivityValidator

    /// <summary>
    /// Adds no checks of its own beyond base validation, after rejecting null or wrong-type
    /// arguments.
    /// </summary>
    internal sealed class ConflictCheckActivityValidator : System.Workflow.ComponentModel.Compiler.ActivityValidator
    {
        public override System.Workflow.ComponentModel.Compiler.ValidationErrorCollection Validate(System.Workflow.ComponentModel.Compiler.ValidationManager manager, object obj)
        {
            if (manager == null)
            {
                throw new ArgumentNullException("manager");
            }

            if (obj == null)
            {
                throw new ArgumentNullException("obj");
            }

            ConflictCheckActivity activity = obj as ConflictCheckActivity;
            if (activity == null)
            {
                throw new ArgumentException("This validator can only be used by a ConflictCheckActivity, obj");
            }

            System.Workflow.ComponentModel.Compiler.ValidationErrorCollection errors = base.Validate(manager, obj);

            return errors;
        }
    }

    #endregion

    #region ConflictCheckActivityDesigner

    /// <summary>
    /// Exists to attach ConflictCheckActivityTheme to the activity on the design surface.
    /// </summary>
    [ActivityDesignerTheme(typeof(ConflictCheckActivityTheme))]
    public class ConflictCheckActivityDesigner : AActivityDesigner
    {

    }

    #endregion

    #region ConflictCheckActivityTheme

    public class ConflictCheckActivityTheme : ActivityDesignerTheme
    {
        /// <summary>
        /// Draws a diagonal gradient from white smoke to royal blue with a grey border.
        /// </summary>
        public ConflictCheckActivityTheme(WorkflowTheme theme) : base(theme)
        {
            this.BackgroundStyle = LinearGradientMode.ForwardDiagonal;
            this.BackColorStart = Color.WhiteSmoke;
            this.BackColorEnd = Color.RoyalBlue;
            this.BorderColor = ColorTranslator.FromHtml("#8C8E8C");
        }
    }

    #endregion
}

/*
 * A workflow activity that asks a user to create a Speechwrite dictation and then waits for them
 * to confirm. Execute records a usage metric and, once the workflow's user is known, moves on to
 * ContinueAfterUserResolve. That method logs a tracking entry, issues a
 * CreateSpeechwriteDictationActivityRequestInfo and hands it to ConfirmRequest. A missing user,
 * missing instance data or a refused request ends in Canceling, and the activity only shows as
 * enabled when the Speechwrite integration setting is on.
 */
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.ComponentModel.Serialization;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Workflow.ComponentModel.Design;
using CMS.Ui.Workflow.Activities;
using CMS.Business.Workflow;
using CMS.Business.Workflow.Activities;
using static CMS.MetricsServiceProxy;
using CMS.Business.Util;
using CMS.Business.Dictation;

using CMS.Business.Workflow.Requests;
using CMS.Business.User;

using System.Runtime.CompilerServices;
using CMS.Config;

namespace CMS.Ralvebex.Shared
{
    [ActivityValidator(typeof(SpeechwriteActivityValidator))]
  	[ToolboxItem(typeof(ActivityToolboxItem))]
    [Designer(typeof(SpeechwriteActivityDesigner))]
    public class SpeechwriteActivity : AActivityV2
    {
        /// <summary>
        /// Title and Description only pass through to the base; they are overridden to hide them
        /// from the property browser.
        /// </summary>
        [Browsable(false)]
        public override string Title
        {
            get { return base.Title; }
            set { base.Title = value; }
        }

        [Browsable(false)]
        public override string Description
        {
            get { return base.Description; }
            set { base.Description = value; }
        }

        [Browsable(false)]
        public override string Category
        {
            // A fixed category, with no setter.
            get { return "Dictation"; }
        }

        public SpeechwriteActivity()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Sets the Title and toolbox name to the same string used for the request title and data.
        /// </summary>
        public void InitializeComponent()
        {
            Title = toolboxName = "New Speechwrite Dictation";
        }

        public override bool IsEnabled
        {
            get
            {
                // Defaults to false, so the activity stays disabled unless the setting is present
                // and true.
                return CMSConfigurationSettings.GetConfigBoolean("cms.integrations.speechwrite.enabled", false);
            }
        }

        protected override ActivityExecutionStatus Execute(ActivityExecutionContext context)
        {
            IUserInfo user = WorkflowInstanceDataManager.Instance.GetUser(this);

            // The usage metric is recorded on every run, before the user check, including runs
            // that only request user resolution.
            MetricsServiceSession.UpdateActivityUsage(GetClassName());

            // With no user yet, whatever RequestUserResolve returns is passed straight back.
            if (user == null)
                return RequestUserResolve(context);

            return ContinueAfterUserResolve(context);
        }

        protected override ActivityExecutionStatus ContinueAfterUserResolve(ActivityExecutionContext context)
        {
            // Any base result other than Executing becomes Canceling, so the dictation is never
            // requested on that path.
            if (base.ContinueAfterUserResolve(context) != ActivityExecutionStatus.Executing)
                return ActivityExecutionStatus.Canceling;

            // The user is read again because this method can be reached after user resolution; if
            // it is still null, the method logs an error and cancels.
            IUserInfo user = WorkflowInstanceDataManager.Instance.GetUser(this);

            if (user == null)
            {
                CMSLogger.Logger.Error("The user is still not available");

                return ActivityExecutionStatus.Canceling;
            }

            WorkflowInstanceData wid = WorkflowInstanceDataManager.Instance.GetInstance(WorkflowInstanceId);

            if (wid == null)
                return ActivityExecutionStatus.Canceling;

            TrackData(new UserActionTrackData(wid.InstanceOwner, Title, string.Format("Requesting the Dictation and waiting on '{0}' for confirmation.", user.FriendlyName)));

            // Each request gets a fresh ID from UidGenerater and carries the workflow's source
            // object.
            IActivityRequestInfo request = new CreateSpeechwriteDictationActivityRequestInfo(UidGenerater.Instance.Next, base.WorkflowInstanceId, wid.SourceObject, user);

            // If the request cannot be issued, the activity cancels instead of waiting for a
            // confirmation that would never come.
            if (!WorkflowInstanceDataManager.Instance.IssueRequest(this, request, "New Speechwrite Dictation"))
            {
                return ActivityExecutionStatus.Canceling;
            }

            return ConfirmRequest(context, request);
        }
    }
}

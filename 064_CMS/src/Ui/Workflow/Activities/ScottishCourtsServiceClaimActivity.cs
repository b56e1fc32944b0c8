/*
 * Workflow activity that issues a request to the first resolved user and, for case sources,
 * uploads a mock courts claim for that case before waiting on confirmation. It shows in the
 * toolbox only when the configuration flag "cms.enable.scottish.workflow" is true. It accepts any
 * source object, and its Prompt getter always returns false. At run time it follows the same
 * pattern as the other activities: load the instance, substitute the title and description, build
 * a ScottishCourtsServiceClaimActivityRequestInfo, issue it, upload, then call ConfirmRequest. Any
 * exception is logged and the activity returns Closed.
 */
using CMS.Business.DataDriven;
using CMS.Business.DataDriven.Archive;
using CMS.Business.Util;
using CMS.Business.Workflow;
using CMS.Business.Workflow.Activities;
using CMS.Business.Workflow.Requests;
using CMS.Config;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Security.Principal;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.ComponentModel.Design;
using IxmeVex.Accounting.Scotland.Service.Services;

namespace CMS.Ui.Workflow.Activities
{
    [ToolboxItem(typeof(ActivityToolboxItem))]
    [ActivityValidator(typeof(ScottishCourtsServiceClaimValidator))]
    [Designer(typeof(ScottishCourtsServiceClaimActivityDesigner))]
    public class ScottishCourtsServiceClaimActivity : AActivityV2
    {
        public static DependencyProperty PromptProperty = DependencyProperty.Register("Prompt", typeof(bool), typeof(ScottishCourtsServiceClaimActivity));
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [RefreshProperties(RefreshProperties.Repaint)]
        [Category("Courts")]
        [Browsable(false)]
        [Description("Upload mork courts information by client api")]
        [DefaultValue("")]
        public bool Prompt
        {
            get
            {
                // Hard-wired to false, with no setter, so the registered PromptProperty has no
                // effect on this getter.
                return false;
            }
        }

        [Browsable(false)]
        public override string Category
        {
            get
            {
                return "Courts";
            }
        }

        public override bool IsEnabled
        {
            // A missing configuration key falls back to false, so the activity stays disabled
            // until the key is set.
            get { return CMSConfigurationSettings.GetConfigBoolean("cms.enable.scottish.workflow", false); }
        }

        /// <summary>
        /// Accepts every source and leaves message untouched; the case-only upload is decided at
        /// run time instead.
        /// </summary>
        public override bool IsSupported(IDDInfoDescriptor sourceObject, ref List<string> message)
        {
            return true;
        }
        public ScottishCourtsServiceClaimActivity()
        {
            this.InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.Title = this.toolboxName = "Upload Court Mock Claim";
        }

        /// <summary>
        /// Outer guard that logs the full exception if anything escapes the inner method.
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
        private ActivityExecutionStatus ContinueAfterUserResolveSafe(ActivityExecutionContext context)
        {
            try
            {
                var destination = this.Users;
                if (destination == null || destination.Count == 0)
                    return ActivityExecutionStatus.Closed;

                var instance = WorkflowInstanceDataManager.Instance.GetInstance(this.WorkflowInstanceId);
                if (instance == null)
                {
                    return ActivityExecutionStatus.Closed;
                }

                var textList = new List<string>() { this.Title, this.Description };
                // The list is replaced by the substituted one, whose order matches the input:
                // title first, comment second.
                textList = DocumentLibraryUtil.Instance.TextSubstitution(instance.SourceObject, textList, null, null);

                string activityTitle = textList[0];
                string comment = textList[1];

                // Only the first resolved user becomes the request recipient.
                IActivityRequestInfo request =
                    new ScottishCourtsServiceClaimActivityRequestInfo(
                        UidGenerater.Instance.Next, activityTitle, this.WorkflowInstanceId,
                        instance.SourceObject, this.Broadcast, this.broadcastId, destination[0]);

                WorkflowInstanceDataManager.Instance.GetUser(this);

                // A failed issue closes the activity before any upload is attempted.
                if (!WorkflowInstanceDataManager.Instance.IssueRequest(this, request, comment))
                {
                    return ActivityExecutionStatus.Closed;
                }

                // Only case sources trigger the upload; any other source still goes on to
                // confirmation.
                if (instance.SourceObject is ICaseInfoDescriptor caseDesc)
                {
                    var caseInfoDescriptor = instance.SourceObject as ICaseInfoDescriptor;
                    // The case is reloaded by ID from the session; an exception here is caught
                    // below and closes the activity even though the request was already issued.
                    UploadCourtsAction.UploadMock(Business.Case.DDCaseMgmtSession.Session.GetCaseByCaseID(caseInfoDescriptor.ID));
                }
                return ConfirmRequest(context, request);

            }
            catch (Exception ex)
            {
                // Only the message text is logged here, not the full exception.
                CMSLogger.Logger.Error(ex.Message);
                return ActivityExecutionStatus.Closed;
            }
        }
    }
}

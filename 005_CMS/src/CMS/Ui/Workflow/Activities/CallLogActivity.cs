/*
 * Adds an entry to the call diary for the user assigned to the workflow step. Subject and Message
 * are stored in the activity's Title and Description, which are hidden from the property grid;
 * CallLogCategory and Prompt are dependency properties. Execute resolves the user, then
 * ContinueAfterUserResolve substitutes text against the instance's source object. With Prompt true
 * it issues a request and waits for the user's confirmation; otherwise it creates the call
 * directly through the call log session and closes.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Design;
using System.Workflow.ComponentModel.Serialization;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.Runtime;
using CMS.Ui.Workflow.Editors;
using CMS.Business.DataDriven.Archive;
using CMS.Business.Util;
using CMS.Business.Workflow;
using CMS.Business.Workflow.Requests;
using CMS.Business.Workflow.Activities;
using CMS.Business.CallLog;
using CMS.Business.Diary;
using CMS.Business.Config;
using CMS.Config;
using CMS.Business.Security;
using System.Security;
using System.Security.Principal;
using CMS.Business.User;

namespace CMS.Ui.Workflow.Activities
{
    /// <summary>
    /// 
    /// This activity step will create an entry in the Call Diary for a person in the system.
    /// 
    /// </summary>
    [ActivityValidatorAttribute(typeof(CMS.Ui.Workflow.Activities.CallLogActivityValidator))]
    [Designer(typeof(CallLogActivityDesigner))]
    [ToolboxItem(typeof(ActivityToolboxItem))]
    public class CallLogActivity : AActivity
    {
        #region Properties

        /// <summary>
        /// Metadata properties: set in the workflow definition and not changed while an instance
        /// runs.
        /// </summary>
        public static readonly DependencyProperty CallLogCategoryProperty = DependencyProperty.Register("CallLogCategory", typeof(string), typeof(CallLogActivity), new PropertyMetadata(DependencyPropertyOptions.Metadata));
        public static readonly DependencyProperty PromptProperty = DependencyProperty.Register("Prompt", typeof(bool), typeof(CallLogActivity), new PropertyMetadata(DependencyPropertyOptions.Metadata));

        /// <summary>
        /// This is the Call Log subject for the call that will be created.
        /// </summary>
        [RefreshProperties(RefreshProperties.Repaint)]
        [Editor(typeof(TextTypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [Category("Call")]
        [Browsable(true)]
        [Description("This is the subject for the Call that will be created.")]
        [DefaultValue("")]
        public String Subject
        {
            // Subject is a view over Title, so renaming the activity in the designer also changes
            // the call subject, and the reverse.
            get
            {
                return Title;
            }
            set
            {
                Title = value;
            }
        }

        /// <summary>
        /// This is the body of the call log that will be created.
        /// </summary>
        [RefreshProperties(RefreshProperties.Repaint)]
        [Editor(typeof(MultiLineTextTypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [Category("Call")]
        [Browsable(true)]
        [Description("This is the message for the Call that will be created.")]
        [DefaultValue("")]
        public string Message
        {
            // Message reads and writes Description, so the call body lives in the activity's
            // description.
            get
            {
                return Description;
            }
            set
            {
                Description = value;
            }
        }
       
        /// <summary>
        /// This is the call log category for the call that will be created.
        /// </summary>
        [RefreshProperties(RefreshProperties.Repaint)]
        [Category("Call")]
        [Browsable(true)]
        [Description("This is the Call Log category for the Call that will be created.")]
        [DefaultValue("")]
        public string CallLogCategory
        {
            get
            {
                return (string)GetValue(CallLogCategoryProperty);
            }
            set
            {
                SetValue(CallLogCategoryProperty, value);
            }
        }

        /// <summary>
        /// Determines whether or not to prompt the user for completion of the call.
        /// </summary>
        [RefreshProperties(RefreshProperties.Repaint)]
        [Category("Call")]
        [Browsable(true)]
        [Description("This indicates whether or not the user should be prompted to fill out the call details or if it should be automated.")]
        [DefaultValue("")]
        public bool Prompt
        {
            get
            {
                return (bool)GetValue(PromptProperty);
            }
            set
            {
                SetValue(PromptProperty, value);
            }
        }

        /// <summary>
        /// Hidden here so Title is edited only through Subject, and Description only through
        /// Message.
        /// </summary>
        [Browsable(false)]
        public override string Title
        {
            get
            {
                return base.Title;
            }
            set
            {
                base.Title = value;
            }
        }

        [Browsable(false)]
        public override string Description
        {
            get
            {
                return base.Description;
            }
            set
            {
                base.Description = value;
            }
        }

        /// <summary>
        /// Overides the base class category to be hidden.
        /// </summary>
        [Browsable(false)]
        public override string Category
        {
            get
            {
                return "Diary";
            }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Constructor for the CallLogActivity class.
        /// </summary>
        public CallLogActivity()
        {
            this.InitializeComponent();
            // Set after InitializeComponent, so every new call activity starts in prompting mode
            // unless the designer turns it off.
            Prompt = true;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Sets the title and toolbox name of the activity.
        /// </summary>
        public void InitializeComponent()
        {
            this.Title = this.toolboxName = "Schedule a Call";
            this.CallLogCategory = string.Empty;
        }

        /// <summary>
        /// Determines if the Activity is enabled.
        /// </summary>
        public override bool IsEnabled
        {
            get
            {
                // Read from configuration; a missing key leaves the activity enabled.
                return CMSConfigurationSettings.GetConfigBoolean("cms.workflow.calllog.activity", true);
            }
        }

        #endregion
        
        #region Diary System Methods

        /// <summary>
        /// Upon execution the activity will follow through on a set of tasks.
        /// </summary>
        /// <param name="context">Context of the activity execution.</param>
        /// <returns>Upon completion of the activity the execution status.</returns>
        protected override ActivityExecutionStatus Execute(ActivityExecutionContext context)
        {
            IUserInfo user = WorkflowInstanceDataManager.Instance.GetUser(this);
            if (user == null)
            {
                // With no user yet, the base class's resolution request takes over instead of
                // creating the call now.
                return this.RequestUserResolve(context);
            }

            return this.ContinueAfterUserResolve(context);
        }

        protected override ActivityExecutionStatus ContinueAfterUserResolve(ActivityExecutionContext context)
        {
            // Any state other than Executing from the base check ends the step as Canceling before
            // any call is made.
            if (base.ContinueAfterUserResolve(context) != ActivityExecutionStatus.Executing)
            {
                return ActivityExecutionStatus.Canceling;
            }

            IUserInfo user = WorkflowInstanceDataManager.Instance.GetUser(this);
            if (user == null)
            {
                // The user should already be available.
				CMSLogger.Logger.Error("The user is still not available");
                return ActivityExecutionStatus.Canceling;
            }

            WorkflowInstanceData data = WorkflowInstanceDataManager.Instance.GetInstance(this.WorkflowInstanceId);
            if (data == null)
            {
                // Missing instance data ends the step as Canceling, while a failed request or a
                // missing session below ends it as Closed.
                return ActivityExecutionStatus.Canceling;
            }

            // All three texts are filled from the source object, so placeholders in subject,
            // message and category resolve per instance.
            string subject = DocumentLibraryUtil.Instance.TextSubstitution(data.SourceObject, Subject);
            string message = DocumentLibraryUtil.Instance.TextSubstitution(data.SourceObject, Message);
            string category = DocumentLibraryUtil.Instance.TextSubstitution(data.SourceObject, CallLogCategory);

            // Prompting hands the call to the user and keeps the activity open until
            // ConfirmRequest receives an answer; otherwise the call is created here without
            // waiting.
            if (Prompt)
            {
                TrackData(new CMS.Business.Workflow.UserActionTrackData(data.InstanceOwner, Title, string.Format("Requesting the call '{0}' and waiting on '{1}' for confirmation.", subject, user.FriendlyName)));

                // Prompt the user for input.
                IActivityRequestInfo request = new CreateCallLogActivityRequestInfo(UidGenerater.Instance.Next, subject, message, WorkflowInstanceId, data.SourceObject, user);
    
                // The message is passed along with the request; a request that cannot be issued
                // closes the step without creating a call.
                bool result = WorkflowInstanceDataManager.Instance.IssueRequest(this, request, message);
                if (!result)
                {
                    return ActivityExecutionStatus.Closed;
                }

                return ConfirmRequest(context, request);
            }

            TrackData(new CMS.Business.Workflow.UserActionTrackData(data.InstanceOwner, Title, string.Format("Creating the call '{0}' for '{1}'.", subject, user.FriendlyName)));
            
            try
            {
                // The session is looked up by type and name on each run; if none is found the
                // error is logged and the step still closes.
                CallLogMgmtSession proxy = (CallLogMgmtSession)SessionResolver.Resolve(typeof(CallLogMgmtSession), "CallLogMgmtSession");
                if (proxy == null)
                {
                    CMSLogger.Logger.Error("It was not possible to get a reference to the Call Log Session.");
                    return ActivityExecutionStatus.Closed;
                }

                // The call is dated with the current local time and created by the instance owner
                // for the resolved user. It is linked to the source object and starts as a phone
                // call with status NotTaken.
                CallLogInfo info = new CallLogInfo(CallLogInfo.INVALID_CALLLOG_ID, subject, DateTimeUtil.CurrentLocalTime, message, data.InstanceOwner, user, data.SourceObject, CallLogStatus.NotTaken, CallLogType.Phone, category, 0);

                ArrayList callLogItems = new ArrayList();
                callLogItems.Add(info);
                // The session takes a list and the creating user, so the single call is wrapped in
                // a one-item ArrayList.
                proxy.CreateCallLog(ref callLogItems, data.InstanceOwner);
            }
            catch (Exception ex)
            {
                // Failures are only logged; the step still returns Closed below, so the workflow
                // moves on whether or not the call was created.
                CMSLogger.Logger.Error(ex);
            }
            return ActivityExecutionStatus.Closed;
        }

        #endregion

    }
    
}

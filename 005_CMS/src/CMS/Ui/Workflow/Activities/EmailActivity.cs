/*
 * Builds an email from the workflow's source object and either sends it at once or asks the user
 * to review it first. Subject and Message are stored in the base Title and Description, which are
 * hidden from the property grid. EmailAddress names the attribute whose value becomes the
 * recipient. After the user is resolved, the subject and body go through text substitution against
 * the source object, and the recipient is read from that attribute. When Prompt is on or no
 * address is found, a CreateEmailActivityRequestInfo is issued and confirmed. Otherwise EmailUtil
 * sends an HTML email filed against the source object, and only a failure is tracked.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Design;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.Activities;
using System.Workflow.Runtime;
using CMS.Data.Workflow.Activities;
using CMS.Config;
using CMS.Business.Util;
using CMS.Business.Doc;
using CMS.Business.Doc.Impl;
using CMS.Business.Case;
using CMS.Business.Client;
using CMS.Business.DataDriven;
using CMS.Business.DataDriven.Archive;
using CMS.Business.Email;
using CMS.Business.Workflow;
using CMS.Business.User;
using CMS.Business.Workflow.Requests;

namespace CMS.Ui.Workflow.Activities
{
    /// <summary>
    /// An Activity which will send an email to a Client representative
    /// </summary>
	[ToolboxItem(typeof(ActivityToolboxItem))]
    [Designer(typeof(EmailDesigner), typeof(IDesigner))]
    [ActivityValidator(typeof(EmailActivityValidator))]
    public class EmailActivity : AActivity
    {
        #region DependencyProperty Definitions

        /// <summary>
        /// The Metadata option fixes the value at design time; under Windows Workflow rules it
        /// cannot be changed while an instance runs.
        /// </summary>
        public static readonly DependencyProperty EmailAddressProperty = DependencyProperty.Register("EmailAddress", typeof(BranchAttribute), typeof(EmailActivity), new PropertyMetadata(DependencyPropertyOptions.Metadata));

        /// <summary>
        /// Registered without a default; the Prompt getter and the constructor both supply true.
        /// </summary>
        public static DependencyProperty PromptProperty = DependencyProperty.Register("Prompt", typeof(bool), typeof(EmailActivity));

        #endregion

        #region Public properties

        /// <summary>
        /// The is the attribute that will be used as the recipient email address.
        /// </summary>
        [Editor(typeof(CMS.Ui.Workflow.Editors.BranchAttributeTypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [Category("Email")]
        [Description("The is the attribute that will be used as the recipient email address.")]
        [RefreshProperties(RefreshProperties.Repaint)]
        [DefaultValue(null)]        
        public BranchAttribute EmailAddress
        {
            get
            {
                BranchAttribute attr = GetValue(EmailAddressProperty) as BranchAttribute;
                // With nothing stored, a new BranchAttribute("Email", Client) is built on every
                // read and never saved, so changing that returned object does not persist.
                return attr != null ? attr : new BranchAttribute("Email", BranchAttribute.DependencyType.Client);
            }
            set
            {
                SetValue(EmailAddressProperty, value);
            }
        }

        /// <summary>
        /// This will be the subject of the email.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Editor(typeof(CMS.Ui.Workflow.Editors.TextTypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [Category("Email")]
        [Browsable(true)]
        [Description("This will be the subject of the email.")]
        public string Subject
        {
            // Subject is the activity's Title, so renaming the activity changes the subject. The
            // default Title "Email" is therefore also the default subject.
            get { return Title; }
            set { Title = value; }
        }

        /// <summary>
        /// This will be the message body of the email.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Editor(typeof(CMS.Ui.Workflow.Editors.MultiLineTextTypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [Category("Email")]
        [Browsable(true)]
        [Description("This will be the message body of the email.")]
        public string Message
        {
            // Message is kept in Description, so the activity description and the email body are
            // the same text.
            get { return Description; }
            set { Description = value; }
        }

        /// <summary>
        /// This indicates whether or not the user will be prompted with the Email before it is sent.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [RefreshProperties(RefreshProperties.Repaint)]
        [Category("Email")]
        [Browsable(true)]
        [Description("This indicates whether or not the user will be prompted with the Email before it is sent.")]
        [DefaultValue("")]
        public bool Prompt
        {
            get
            {
                object v = GetValue(PromptProperty);
                // The cast assumes that any stored value is a bool; a value of another type would
                // throw here.
                return (v != null) ? (bool)v : true;
            }
            set
            {
                SetValue(PromptProperty, value);
            }
        }

        /// <summary>
        /// To hide it.
        /// </summary>
        [Browsable(false)]
        public override string Title
        {
            get
            {
                // This override only adds Browsable(false), so the text shows once in the grid,
                // under Subject.
                return base.Title;
            }
            set
            {
                base.Title = value;
            }
        }

        /// <summary>
        /// To hide it.
        /// </summary>
        [Browsable(false)]
        public override string Description
        {
            get
            {
                // Hidden in the same way, so the body appears only as Message.
                return base.Description;
            }
            set
            {
                base.Description = value;
            }
        }


        #endregion

        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        public EmailActivity()
		{
			InitializeComponent();

            // Prompt is set explicitly after InitializeComponent, so new activities ask before
            // sending.
            Prompt = true;
		}

        #endregion

        #region AbstractActivity methods

        /// <summary>
        /// The Activity is enabled if the configuration
        /// setting "cms.workflow.email.activity" is defined and equal to 'true'
        /// </summary>
        public override bool IsEnabled
        {
            get
            {
                bool result = true;
                // The initial true is overwritten at once; the configuration flag decides, with
                // true as its fallback.
                result = CMSConfigurationSettings.GetConfigBoolean("cms.workflow.email.activity", true);

                return result;
            }
        }

        /// <summary>
        /// Here we ensure that the activity is valid for the sourceObject
        /// </summary>
        /// <param name="sourceObject"></param>
        /// <returns></returns>
        public override bool IsSupported(IDDInfoDescriptor sourceObject, ref List<string> messages)
        {
            // Documents, cases and clients are accepted, each as either an info object or a
            // descriptor. Nothing is added to messages when a source object is rejected.
            return sourceObject is DocumentInfoDescriptor ||
                sourceObject is IDocumentInfo ||
                sourceObject is ICaseInfo ||
                sourceObject is ICaseInfoDescriptor ||
                sourceObject is IClientInfo ||
                sourceObject is IClientInfoDescriptor;
        }

        /// <summary>
        /// Execute method override
        /// </summary>
        protected override ActivityExecutionStatus Execute(ActivityExecutionContext context)
        {
            IUserInfo userInfo = WorkflowInstanceDataManager.Instance.GetUser(this);
            // If no user is known yet, RequestUserResolve's status is returned, and
            // ContinueAfterUserResolve does the work once a user exists.
            return (userInfo == null ? RequestUserResolve(context) : ContinueAfterUserResolve(context));
        }

        /// <summary>
        /// Execute after the required user has been resolved.
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        protected override ActivityExecutionStatus ContinueAfterUserResolve(ActivityExecutionContext context)
        {
            IUserInfo userInfo = WorkflowInstanceDataManager.Instance.GetUser(this);
            if (userInfo == null)
            {
                CMSLogger.Logger.Error("The user is still not available.");
                // Canceling reports to the runtime that the email could not be prepared.
                return ActivityExecutionStatus.Canceling;
            }

            WorkflowInstanceData workflowInstance = WorkflowInstanceDataManager.Instance.GetInstance(WorkflowInstanceId);
            if (workflowInstance == null)
            {
                return ActivityExecutionStatus.Closed;
            }

            // This entry is recorded before either path, so it appears even when the email is
            // never sent.
            TrackData(new UserActionTrackData(workflowInstance.InstanceOwner, Title, string.Format("Requesting email for '{0}'.", userInfo.FriendlyName)));

            // Substitute the Title and Description
            string title = DocumentLibraryUtil.Instance.TextSubstitution(workflowInstance.SourceObject, Subject);
            // Substitution uses the source object, so placeholders resolve to its values; the
            // user-facing request and the direct send both use the substituted text.
            string description = DocumentLibraryUtil.Instance.TextSubstitution(workflowInstance.SourceObject, Message);

            // This will be the email address of the recipient
            string emailAddress = (EmailAddress.GetValue(workflowInstance.SourceObject, workflowInstance.InstanceId) as string);

            // Prompt true always goes to the user. With Prompt false, a missing or non-string
            // attribute value gives null ('as string') and still goes to the user so an address
            // can be entered. Only Prompt false with a non-empty address sends directly.
            if (Prompt ||
                string.IsNullOrEmpty(emailAddress))
            {
                // The sender is the resolved user's own Email, and the recipient passed here may
                // be null or empty.
                IActivityRequestInfo emailRequest = new CreateEmailActivityRequestInfo(UidGenerater.Instance.Next, title, WorkflowInstanceId, workflowInstance.SourceObject, userInfo, userInfo.Email, emailAddress, description);
                if (!WorkflowInstanceDataManager.Instance.IssueRequest(this, emailRequest))
                {
                    // A request that cannot be issued ends the activity instead of waiting for a
                    // reply.
                    return ActivityExecutionStatus.Closed;
                }

                return ConfirmRequest(context, emailRequest);
            }
            else
            {
                // Send the email now without prompting
                EmailSendResponse response = EmailUtil.Instance.SendEmail(new EmailPluginArgs()
                {
                    To = emailAddress,
                    Subject = title,
                    Message = description,
                    IsMessageHTML = true,
                    FileToID = workflowInstance.SourceObject.ID,
                    FileToObjectID = workflowInstance.SourceObject.ModelId
                });

                // A failed send is only tracked; the activity still closes, so the workflow
                // carries on.
                if (!response.Result)
                {
                    TrackData(new UserActionTrackData(workflowInstance.InstanceOwner, Title, "An unexpected problem occurred while attempting to send email. " + response.Message));
                }

                return ActivityExecutionStatus.Closed;
            }
        }
        #endregion

        /// <summary>
        /// Sets Title, and with it the default Subject, to "Email".
        /// </summary>
        private void InitializeComponent()
		{
            Title = toolboxName = "Email";

		}
	}
}

/*
 * Sends an email about the workflow's source object, either directly or by first asking users to
 * review it. After user resolution, the subject and body are text-substituted; they are stored in
 * Title and Description. The recipient is then resolved from the EmailAddress branch attribute,
 * which accepts a string, a user's email or a data-driven entity's email attribute. If Prompt is
 * set or no address was found, one CreateEmailActivityRequestInfo per user is issued and confirmed
 * and the activity stays Executing. Otherwise the message is sent as HTML through EmailUtil, the
 * success or failure is tracked, and the activity closes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Security.Permissions;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.ComponentModel.Design;
using System.Workflow.Runtime;
using CMS.Config;
using CMS.Business.Case;
using CMS.Business.Client;
using CMS.Business.Doc;
using CMS.Business.Email;
using CMS.Business.Util;
using CMS.Business.User;
using CMS.Business.Workflow;
using CMS.Business.Workflow.Requests;
using CMS.Ui.Workflow.Editors;
using CMS.Business.DataDriven;
using CMS.Business.DataDriven.Archive;
using CMS.Business.Doc.Impl;

namespace CMS.Ui.Workflow.Activities {
    [ToolboxItem(typeof(ActivityToolboxItem))]
    [ActivityValidator(typeof(EmailActivityValidatorV2))]
    [Designer(typeof(EmailDesigner))]
    public class EmailActivityV2 : AActivityV2 {
        /// <summary>
        /// The recipient source is a BranchAttribute. When none is stored, the getter returns a new
        /// one pointing at the client's Email attribute, without storing it.
        /// </summary>
        public static readonly DependencyProperty EmailAddressProperty = DependencyProperty.Register("EmailAddress", typeof(BranchAttribute), typeof(EmailActivityV2), new PropertyMetadata(DependencyPropertyOptions.Metadata));
        public static DependencyProperty PromptProperty = System.Workflow.ComponentModel.DependencyProperty.Register("Prompt", typeof(bool), typeof(EmailActivityV2));

        [Editor(typeof(BranchAttributeTypeEditor), typeof(UITypeEditor))]
        [Category("Email")]
        [Description("The is the attribute that will be used as the recipient email address.")]
        [RefreshProperties(RefreshProperties.Repaint)]
        [DefaultValue(null)]
        public BranchAttribute EmailAddress {
            get {
                BranchAttribute emailAddress = GetValue(EmailAddressProperty) as BranchAttribute;
                return emailAddress != null ? emailAddress : new BranchAttribute("Email", BranchAttribute.DependencyType.Client);
            }
            set {
                SetValue(EmailAddressProperty, value);
            }
        }

        /// <summary>
        /// Subject and Message are the designer-facing names for Title and Description, which are
        /// hidden from the property grid. Text substitution and tracking therefore use whatever is
        /// entered here.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Editor(typeof(TextTypeEditor), typeof(UITypeEditor))]
        [Category("Email")]
        [Browsable(true)]
        [Description("This will be the subject of the email.")]
        public string Subject {
            get {
                return Title;
            }
            set {
                Title = value;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Editor(typeof(MultiLineTextTypeEditor), typeof(UITypeEditor))]
        [Category("Email")]
        [Browsable(true)]
        [Description("This will be the message body of the email.")]
        public string Message {
            get {
                return Description;
            }
            set {
                Description = value;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [RefreshProperties(RefreshProperties.Repaint)]
        [Category("Email")]
        [Browsable(true)]
        [Description("This indicates whether or not the user will be prompted with the Email before it is sent.")]
        [DefaultValue("")]
        public bool Prompt {
            get {
                object value = GetValue(PromptProperty);
                // An unset Prompt reads as true, and the constructor also sets it explicitly.
                // Emails are therefore routed through a user request unless Prompt is turned off.
                return value == null ? true : (bool)value;
            }
            set {
                SetValue(PromptProperty, value);
            }
        }

        [Browsable(false)]
        public override string Title {
            get {
                return base.Title;
            }
            set {
                base.Title = value;
            }
        }

        [Browsable(false)]
        public override string Description {
            get {
                return base.Description;
            }
            set {
                base.Description = value;
            }
        }
        
        /// <summary>
        /// Gets a hierarchical list of types to which this Activity inherits. This provides a mechanism for profiles to map activities back to their originating Activity.
        /// </summary>
        [Browsable(false)]
        public override List<Type> Ancestry {
            get {
                List<Type> types = base.Ancestry;
                types.Add(typeof(EmailActivity));
                return types;
            }
        }

        #region Constructors
		public EmailActivityV2() {
            InitializeComponent();
            Prompt = true;
        }
        #endregion Constructors


        #region Methods
        public override bool IsEnabled {
            get {
                return CMSConfigurationSettings.GetConfigBoolean("cms.workflow.email.activity", true);
            }
        }

        /// <summary>
        /// Allows the activity only for document, case and client objects or their descriptors. Any
        /// other source type is reported as unsupported, and messages is left untouched.
        /// </summary>
        public override bool IsSupported(IDDInfoDescriptor sourceObject, ref List<string> messages) {
            return sourceObject is DocumentInfoDescriptor ||
                sourceObject is IDocumentInfo ||
                sourceObject is ICaseInfo ||
                sourceObject is ICaseInfoDescriptor ||
                sourceObject is IClientInfo ||
                sourceObject is IClientInfoDescriptor;
        }

        /// <summary>
        /// Any exception from resolving, requesting or sending is logged and the activity reports
        /// Closed instead of faulting the workflow.
        /// </summary>
        protected override ActivityExecutionStatus ContinueAfterUserResolve(ActivityExecutionContext context) {
            try {
                return ContinueAfterUserResolveSafe(context);
            } catch (Exception e) {
                CMSLogger.Logger.Error(e);
                return ActivityExecutionStatus.Closed;
            }
        }

        private ActivityExecutionStatus ContinueAfterUserResolveSafe(ActivityExecutionContext context) {
            List<IUserInfo> users = Users;
            if (users == null || users.Count == 0) {
                return ActivityExecutionStatus.Closed;
            }

            WorkflowInstanceData instance = WorkflowInstanceDataManager.Instance.GetInstance(WorkflowInstanceId);
            if (instance == null) {
                return ActivityExecutionStatus.Closed;
            }

            List<string> message = new List<string> { Title, Description };

            message = DocumentLibraryUtil.Instance.TextSubstitution(instance.SourceObject, message);
            string title = message[0];
            string description = message[1];

            // The branch attribute is evaluated against the source object and instance ID. A
            // string result is used as is, and a user yields its Email. A data-driven entity
            // yields the value of its attribute with the EMAIL role when that value is a string.
            // Any other result, or a missing or non-string email attribute, leaves the address
            // null.
            object emailAddressObj = EmailAddress.GetValue(instance.SourceObject, instance.InstanceId);
            string emailAddress = emailAddressObj as string;
            if (emailAddressObj is IUserInfo) {
                emailAddress = (emailAddressObj as IUserInfo).Email;
            } else if (emailAddressObj is IDataDrivenInfo) {
                IDataDrivenAttribute ddAttr = EntityUtil.GetAttribute(KnownEntityAttributeRoles.EMAIL, emailAddressObj as IDataDrivenInfo);
                emailAddress = ddAttr == null || !(ddAttr.Value is string) ? emailAddress : (ddAttr.Value as string);
            }

            // An empty or missing address takes the request path even when Prompt is off, so
            // direct sending happens only with a non-empty address.
            if (Prompt || string.IsNullOrEmpty(emailAddress)) {
                // A broadcastId of -1 is logged as a request from the first resolved user; any
                // other value is logged against the instance owner as a broadcast.
                if (broadcastId == -1) {
                    TrackData(new UserActionTrackData(users[0], Name, title, string.Format("Requesting the email '{0}' from '{1}' to '{2}'.", title, users[0].FriendlyName, emailAddress)));
                } else {
                    TrackData(new UserActionTrackData(instance.InstanceOwner, Name, title, string.Format("Broadcasting request form email '{0}' to '{1}'.", title, emailAddress)));
                }

                // Each request carries the user's own email alongside the resolved recipient and
                // the substituted body. A failed issue closes the activity. A confirmation status
                // other than Executing is returned immediately, skipping the remaining users.
                foreach (IUserInfo user in users) {
                    IActivityRequestInfo request = new CreateEmailActivityRequestInfo(UidGenerater.Instance.Next, title, WorkflowInstanceId, instance.SourceObject, Broadcast, broadcastId, user, user.Email, emailAddress, description);
                    if (!WorkflowInstanceDataManager.Instance.IssueRequest(this, request, description)) {
                        return ActivityExecutionStatus.Closed;
                    }

                    ActivityExecutionStatus status = ConfirmRequest(context, request);
                    if (status != ActivityExecutionStatus.Executing) {
                        return status;
                    }
                }
                // Executing keeps the activity open until the issued requests are handled.
                return ActivityExecutionStatus.Executing;
            }

			// Sends the substituted subject and body as HTML to the resolved address, passing the
			// source object's ID and ModelId as the file-to identifiers.
			EmailSendResponse response = EmailUtil.Instance.SendEmail(new EmailPluginArgs() { To = emailAddress, Subject = title, Message = description, IsMessageHTML = true, FileToID = instance.SourceObject.ID, FileToObjectID = instance.SourceObject.ModelId });
			// A failed send is tracked against the instance owner with the response message.
			// Either way the activity closes, and no retry is made.
			if (!response.Result) {
				TrackData(new UserActionTrackData(instance.InstanceOwner, Title, "An unexpected problem occurred while attempting to send email. " + response.Message));
			} else {
                TrackData(new UserActionTrackData(users[0], Name, title, string.Format("Requesting the automatic email '{0}' from '{1}' to '{2}'.", title, users[0].FriendlyName, emailAddress)));
			}
			return ActivityExecutionStatus.Closed;            
        }
        #endregion Methods

        /// <summary>
        /// Sets the default toolbox name and title, which is also the subject, to 'Email'.
        /// </summary>
        void InitializeComponent() {
            Title = toolboxName = "Email";
        }
    }
}

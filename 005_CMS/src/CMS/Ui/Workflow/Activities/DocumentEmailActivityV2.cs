/*
 * Emails documents linked to a workflow instance's source object, either sending them at once or
 * handing a user a prepared email to review. When a collection is configured or the source object
 * is a document descriptor, the documents come from DocumentDescriptors and are handled straight
 * away. Otherwise one document-selection request goes to each resolved user, and
 * EmailDocumentsProvided takes each reply off the workflow queue and runs the same email logic. In
 * both paths an address is resolved from the EmailAddress setting against the source object. The
 * Prompt flag, or a missing address, turns the send into a CreateEmailActivityRequestInfo for the
 * user instead of a direct send through EmailUtil.
 */
namespace CMS.Ui.Workflow.Activities
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Workflow.ComponentModel;

    using CMS.Business.Doc;

    using CMS.Business.Email;

    using CMS.Config;

    using CMS.Business.DataDriven;
    using CMS.Business.User;
    using CMS.Business.Workflow;
    using CMS.Business.Util;
    using CMS.Business.Workflow.Activities;
    using CMS.Business.Workflow.Requests;
    using CMS.Security;

    using System.ComponentModel.Design;
    using System.Drawing.Design;
    using System.Workflow.ComponentModel.Compiler;
    using System.Workflow.ComponentModel.Design;
    using CMS.Business.DataDriven.Archive;
    using CMS.Ui.Workflow.Editors;

    /// <summary>
    /// This activity represents an action of emailing the document to either
    /// broadcast or specific destinations.
    /// The activity may issue a document request in cases in which the
    /// source object is not a document
    /// </summary>
    [ToolboxItem(typeof(ActivityToolboxItem))]
    [ActivityValidator(typeof(DocumentEmailActivityValidatorV2))]
    [Designer(typeof(EmailDesigner))]    
    public class DocumentEmailActivityV2 : ADocumentActivityV2
    {

        /// <summary>
        /// The EmailAddress dependency property.
        /// The property is of type BranchAttribute and it stores how the
        /// email address is obtained when the document needs to be emailed 
        /// outside the portal.
        /// </summary>
        public static readonly DependencyProperty EmailAddressProperty = DependencyProperty.Register(
            "EmailAddress",
            typeof(BranchAttribute),
            typeof(DocumentEmailActivityV2),
            new PropertyMetadata(DependencyPropertyOptions.Metadata));

        /// <summary>
        /// The Email Address of the user that will be recepient
        /// </summary>
        [Editor(typeof(BranchAttributeAndTagValueTypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [Category("Information")]
        [Description("How the email address for the activity will be obtained.")]
        [RefreshProperties(RefreshProperties.Repaint)]
        [DefaultValue(null)]
        public BranchAttribute EmailAddress
        {
            get 
            {
                // When nothing is stored, a default BranchAttribute for "Email" with a Client
                // dependency is built on each read, so callers never get null but changes made to
                // that default are not kept.
                BranchAttribute branchAttribute = GetValue(EmailAddressProperty) as BranchAttribute;
                return branchAttribute == null ? 
                    new BranchAttribute("Email", BranchAttribute.DependencyType.Client) :
                    branchAttribute;
            }
            set 
            { 
                // Storing null clears the value, so the next read yields the default again.
                SetValue(EmailAddressProperty, value); 
            }
        }

        /// <summary>
        /// The prompt dependency property.
        /// </summary>
        public static DependencyProperty PromptProperty = DependencyProperty.Register(
            "Prompt",
            typeof(bool),
            typeof(DocumentEmailActivityV2));

        /// <summary>
        /// Prompt for email
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [RefreshProperties(RefreshProperties.Repaint)]
        [Category("Information")]
        [Browsable(true)]
        [Description("Whether or not the user will be prompted with the Email before it is sent.")]
        [DefaultValue("")]
        public bool Prompt
        {
            get
            {
                // If GetValue returns null the property reads as true, so prompting is the
                // fallback.
                object obj = GetValue(PromptProperty);
                return (obj != null) ? (bool)obj : true;
            }
            set { SetValue(PromptProperty, value); }
        }

        /// <summary>
        /// Hide category for this activity
        /// </summary>
        [Browsable(false)]
        public override string Category { get { return "Documents"; } }

        /// <summary>
        /// Constructor Initializes Properties with Initial Values
        /// </summary>
        public DocumentEmailActivityV2()
        {
            // Only the title and toolbox name are set; unlike the delete activity, broadcast
            // settings are left as the base class has them.
            InitializeComponent();
        }

        /// <summary>
        /// Returns whether the activity is enabled; it always is.
        /// </summary>
        public override bool IsEnabled => true;

        /// <summary>
        /// Executes business logic of the activity afer user has been resolved
        /// this user will be the owner of this document - see ExecuteActivity
        /// </summary>
        protected override ActivityExecutionStatus ContinueAfterUserResolve(ActivityExecutionContext context)
        {
            // Any exception is logged and the step reports Closed instead of failing the workflow.
            try
            {
                return ContinueAfterUserResolveSafe(context);
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
                return ActivityExecutionStatus.Closed;
            }
        }

        /// <summary>
        /// Executes business logic of the activity afer user has been resolved
        /// this user will be the owner of this document - see ExecuteActivity
        /// This method is called by ContinueAfterUserResolve which provides 
        /// error handling for unexpected errors.
        /// </summary>
        private ActivityExecutionStatus ContinueAfterUserResolveSafe(ActivityExecutionContext context)
        {
            List<IUserInfo> users = Users;
            // Any number of users is accepted here; none closes the step.
            if (users == null || users.Count == 0)
            {
                return ActivityExecutionStatus.Closed;
            }

            WorkflowInstanceData workflowInstance = WorkflowInstanceDataManager.Instance.GetInstance(WorkflowInstanceId);
            if (workflowInstance == null)
            {
                return ActivityExecutionStatus.Closed;
            }

            // Same substitution as the delete activity: index 0 is read as the title and index 1
            // as the description.
            List<string> substitutedText = new List<string>() { Title, Description };
            substitutedText = DocumentLibraryUtil.Instance.TextSubstitution(
                    workflowInstance.SourceObject, 
                    substitutedText, null, null);
            string title = substitutedText[0];
            string description = substitutedText[1];

            // A broadcastId of -1 means no broadcast: the entry is tracked under the first user.
            // Otherwise it is tracked under the instance owner, and the User setting fills the
            // users slot of the message.
            if (broadcastId == -1)
            {
                // NO BROADCAST
                TrackData(new UserActionTrackData(
                    users[0],
                    Name,
                    title,
                    string.Format("Requesting document email of '{0}' from  '{1}'.",
                        title,
                        users[0].FriendlyName)));
            }
            else
            {
                // BROADCAST
                TrackData(new UserActionTrackData(
                    workflowInstance.InstanceOwner,
                    Name,
                    title,
                    string.Format("Broadcasting request for document email of '{0}' to '{1}' users.",
                        title,
                        User)));
            }

            // Either condition means the documents can be collected now instead of being requested
            // from users.
            if (!string.IsNullOrEmpty(Collection) || // A collection is supplied to search for documents associated with the SourceObject
                workflowInstance.SourceObject is IDocumentInfoDescriptor) // The SourceObject is a document
            {
                /************************************
                    Email Document/s Document Logic 
                ************************************/

                List<IDocumentInfo> sendToDocuments = new List<IDocumentInfo>();
                foreach (IDocumentInfoDescriptor descriptor in DocumentDescriptors)
                {
                    // Descriptors are resolved by ID through the master session, and documents
                    // that cannot be found are dropped, so the list holds only documents that
                    // exist.
                    IDocumentInfo document = DocumentMgmtSessionSingleton.MasterSession.GetDocument(descriptor.ID, null);
                    if (document != null)
                    {
                        sendToDocuments.Add(document);
                    }
                }

                // If none of the descriptors resolves, the step closes without tracking anything.
                if (sendToDocuments == null || sendToDocuments.Count == 0)
                {
                    return ActivityExecutionStatus.Closed;
                }
                // The resolved value may be a plain string, a user, whose Email is used, or a
                // data-driven entity, whose email-role attribute is used if its value is a string;
                // any other type leaves the address null.
                object fromObj = EmailAddress.GetValue(workflowInstance.SourceObject, workflowInstance.InstanceId);
                string fromEmailAddress = fromObj as string;
                if (fromObj is IUserInfo)
                {
                   fromEmailAddress = (fromObj as IUserInfo).Email;
                }
                else if (fromObj is IDataDrivenInfo)
                { 
                   IDataDrivenAttribute ddAtt = EntityUtil.GetAttribute(KnownEntityAttributeRoles.EMAIL, fromObj as IDataDrivenInfo);
                   // A missing attribute or a non-string value keeps the previous result, which
                   // for an entity is null because the entity is not a string.
                   fromEmailAddress = (ddAtt is IDataDrivenAttribute && ddAtt.Value is string) ?  ddAtt.Value as string : fromEmailAddress;
                }

              
                // Without prompting there is nobody to supply an address, so an unresolved one
                // closes the step silently.
                if (!Prompt && string.IsNullOrEmpty(fromEmailAddress))
                {
                    return ActivityExecutionStatus.Closed;
                }

                // Only the first user's email is used in this branch; further users are ignored.
                string toEmailAddress = users[0].Email;
                // With Prompt on, an empty address does not stop the step and is carried into the
                // request instead.
                if (!Prompt && string.IsNullOrEmpty(toEmailAddress))
                {
                    TrackData(new UserActionTrackData(
                        workflowInstance.InstanceOwner,
                        Name,
                        title,
                        "Cannot send email as there is no sender"));
                    return ActivityExecutionStatus.Closed;
                }

                if (!Prompt && (sendToDocuments == null || sendToDocuments.Count == 0))
                {
                    TrackData(new UserActionTrackData(
                        workflowInstance.InstanceOwner,
                        Name,
                        title,
                        "Cannot send email as there is no recipient"));
                    return ActivityExecutionStatus.Closed;
                }

                // After the earlier check, reaching here with Prompt off means the address is set,
                // so this path is taken exactly when Prompt is on.
                if (Prompt || string.IsNullOrEmpty(fromEmailAddress))
                {
                    IActivityRequestInfo createEmailActivityRequestInfo = new CreateEmailActivityRequestInfo(
                        UidGenerater.Instance.Next, 
                        title, 
                        WorkflowInstanceId, 
                        workflowInstance.SourceObject,
                        AActivityV2.NO_BROADCAST,
                        AActivityV2.NO_BROADCAST_ID, 
                        users[0], 
                        toEmailAddress, 
                        fromEmailAddress, 
                        title, 
                        description, 
                        sendToDocuments);

                    // If the request cannot be issued the step closes instead of waiting.
                    if (!WorkflowInstanceDataManager.Instance.IssueRequest(this, createEmailActivityRequestInfo, description))
                    {
                        return ActivityExecutionStatus.Closed;
                    }

                    // No callback is passed and the status from ConfirmRequest is not used; the
                    // step reports Executing so it stays open while the email request is
                    // outstanding.
                    ConfirmRequest(context, createEmailActivityRequestInfo);
                    return ActivityExecutionStatus.Executing;
                }
                else
                {
                    // The direct send goes out in one call with the substituted title as subject,
                    // the description as an HTML body, and every collected document attached.
                    EmailSendResponse response = EmailUtil.Instance.SendEmail(new EmailPluginArgs()
                    {
                        To = fromEmailAddress,
                        Subject = title,
                        Message = description,
                        IsMessageHTML = true, // everything is html
                        Attachments = sendToDocuments,
                        FileToID = workflowInstance.SourceObject.ID,
                        FileToObjectID = workflowInstance.SourceObject.ModelId
                    });

                    // A failed send is tracked with the response message, but the step still
                    // closes normally.
                    if (!response.Result)
                    {
                        TrackData(new UserActionTrackData(
                            workflowInstance.InstanceOwner,
                            Title,
                            string.Format("An unexpected problem occurred while attempting to send email. {0}", response.Message)));
                    }
                    return ActivityExecutionStatus.Closed;
                }
            }

            /*********************************
                Email Document Request Logic 
            *********************************/

            foreach (IUserInfo user in users)
            {
                // Each user gets a separate selection request with its own ID from UidGenerater,
                // carrying the activity's broadcast flag and broadcast ID.
                IActivityRequestInfo request = new DocumentSelectActivityRequestInfo(
                    UidGenerater.Instance.Next, 
                    title, 
                    WorkflowInstanceId,
                    workflowInstance.SourceObject, 
                    Broadcast, 
                    broadcastId, 
                    user,
                    false); // don't select forms only documents

                // One failed issue closes the whole step, even when requests for earlier users
                // were already issued.
                if (!WorkflowInstanceDataManager.Instance.IssueRequest(this, request, description))
                {
                    return ActivityExecutionStatus.Closed;
                }

                // EmailDocumentsProvided is passed as the callback for each user's reply.
                ActivityExecutionStatus status = ConfirmRequest(
                    context,
                    request,
                    EmailDocumentsProvided);

                // The first status other than Executing is returned at once, and the remaining
                // users get no request.
                if (status != ActivityExecutionStatus.Executing)
                {
                    return status;
                }
            }

            // Every request was issued, so the step waits for the replies.
            return ActivityExecutionStatus.Executing;
        }

        /// <summary>
        /// This method emails the document(s) provided by a dependent activity
        /// </summary>
        /// <param name="sender">The source activity context</param>
        /// <param name="e">Contains information about the queue event</param>
        private void EmailDocumentsProvided(object sender, QueueEventArgs e)
        {
            // Errors are logged and the activity is closed, so a failure after dequeuing does
            // not leave the step waiting.
            try
            {
                // The sender is treated as the execution context, which every exit path uses to
                // close the step.
                ActivityExecutionContext context = sender as ActivityExecutionContext;
                System.Workflow.Runtime.WorkflowQueue queue = GetQueue(context, e.QueueName);
                if (queue == null)
                {
                    CMSLogger.Logger.Error("It was not possible to get the Queue " + e.QueueName);
                    context.CloseActivity();
                    return;
                }

                WorkflowInstanceData workflowInstance = WorkflowInstanceDataManager.Instance.GetInstance(WorkflowInstanceId);
                if (workflowInstance == null)
                {
                    context.CloseActivity();
                    return;
                }

                // The recipient is AssignedUser, not the Users list; a null user or one carrying
                // EmptyUser's ID counts as no user and closes the step.
                IUserInfo user = AssignedUser;
                if (user == null || user.ID == UserInfo.EmptyUser.ID)
                {
                    context.CloseActivity();
                    return;
                }

                // Dequeue takes the reply off the queue; an item that is not a request closes the
                // step.
                IActivityRequestInfo request = queue.Dequeue() as IActivityRequestInfo;
                if (request == null)
                {
                    context.CloseActivity();
                    return;
                }

                // The result must be a non-empty list of documents, or the step closes with no
                // tracking.
                List<IDocumentInfo> sendToDocuments = request.Result as List<IDocumentInfo>;
                if (sendToDocuments == null || sendToDocuments.Count == 0)
                {
                    context.CloseActivity();
                    return;
                }

                // Substitution is done again here because this handler runs in a later callback,
                // separate from the first pass.
                List<string> substitutedText = new List<string>() { Title, Description };
                substitutedText = DocumentLibraryUtil.Instance.TextSubstitution(
                    workflowInstance.SourceObject,
                    substitutedText, null, null);
                string title = substitutedText[0];
                string description = substitutedText[1];

                // The address is resolved the same way as on the direct path: a string, a user's
                // Email, or an entity's email-role attribute.
                object fromObj = EmailAddress.GetValue(workflowInstance.SourceObject, workflowInstance.InstanceId);
                string fromEmailAddress = fromObj as string;
                if (fromObj is IUserInfo)
                {
                    fromEmailAddress = (fromObj as IUserInfo).Email;
                }
                else if (fromObj is IDataDrivenInfo)
                {
                    IDataDrivenAttribute ddAtt = EntityUtil.GetAttribute(KnownEntityAttributeRoles.EMAIL, fromObj as IDataDrivenInfo);
                    fromEmailAddress = (ddAtt is IDataDrivenAttribute && ddAtt.Value is string) ? ddAtt.Value as string : fromEmailAddress;
                }

                if (!Prompt && string.IsNullOrEmpty(fromEmailAddress))
                {
                    context.CloseActivity();
                    return;
                }

                // The assigned user's email is used as the recipient address in the request.
                string toEmailAddress = user.Email;
                if (!Prompt && string.IsNullOrEmpty(toEmailAddress))
                {
                    TrackData(new UserActionTrackData(
                        workflowInstance.InstanceOwner,
                        Name,
                        title,
                        "Cannot send email as there is no sender"));
                    context.CloseActivity();
                    return;
                }

                if (!Prompt && (sendToDocuments == null || sendToDocuments.Count == 0))
                {
                    TrackData(new UserActionTrackData(
                        workflowInstance.InstanceOwner,
                        Name,
                        title,
                        "Cannot send email as there is no recipient"));
                    context.CloseActivity();
                    return;
                }

                // Same rule as on the direct path: Prompt, or a missing address, leads to a
                // create-email request instead of a send.
                if (Prompt || string.IsNullOrEmpty(fromEmailAddress))
                {
                    IActivityRequestInfo createEmailActivityRequestInfo = new CreateEmailActivityRequestInfo(
                        UidGenerater.Instance.Next,
                        title,
                        WorkflowInstanceId,
                        workflowInstance.SourceObject,
                        AActivityV2.NO_BROADCAST,
                        AActivityV2.NO_BROADCAST_ID,
                        user,
                        toEmailAddress,
                        fromEmailAddress,
                        title,
                        description,
                        sendToDocuments);

                    if (!WorkflowInstanceDataManager.Instance.IssueRequest(this, createEmailActivityRequestInfo, description))
                    {
                        context.CloseActivity();
                        return;
                    }

                    // This branch neither removes the queue nor closes the activity, so the step
                    // stays open after the create-email request is confirmed.
                    ConfirmRequest(
                        context,
                        createEmailActivityRequestInfo);
                }
                else
                {
                    EmailSendResponse response = EmailUtil.Instance.SendEmail(new EmailPluginArgs()
                    {
                        To = fromEmailAddress,
                        Subject = title,
                        Message = description,
                        IsMessageHTML = true, // everything is html
                        Attachments = sendToDocuments,
                        FileToID = workflowInstance.SourceObject.ID,
                        FileToObjectID = workflowInstance.SourceObject.ModelId
                    });

                    if (!response.Result)
                    {
                        TrackData(new UserActionTrackData(
                            workflowInstance.InstanceOwner,
                            Title,
                            string.Format("An unexpected problem occurred while attempting to send email. {0}", response.Message)));
                    }
                    // After a direct send, the reply queue is removed and the step is closed,
                    // whether or not the send succeeded.
                    RemoveQueue(context, e.QueueName);
                    context.CloseActivity();
                }
            }
            catch (Exception error)
            {
                // The error is logged, and the attempt to close is itself guarded, so a second
                // failure is logged instead of escaping the queue handler.
                CMSLogger.Logger.Error(error);
                try
                {
                    (sender as ActivityExecutionContext)?.CloseActivity();
                }
                catch (Exception closeError)
                {
                    CMSLogger.Logger.Error(closeError);
                }
            }
        }

        /// <summary>
        /// Initializes Properties/Sets Initial Values
        /// </summary>
        private void InitializeComponent()
        {
            this.Title = this.toolboxName = "Email Document";
        }
    }
}

/*
 * Workflow activity that generates a batch of documents from templates and then emails them.
 * Execute, or the user-resolve callback, runs ContinueAfterUserResolve. That method takes template
 * IDs either from a runtime collection or from PrecedentDocuments, issues a creation request and
 * waits on a workflow queue. DocumentsCreatedConfirmed then picks up the generated documents,
 * optionally records their IDs under OutputCollection, and either raises a user-facing email
 * request or sends the email directly. Subject and Message are aliases for Title and Description.
 * Import and Export move the template files only when Collection is empty.
 */
namespace CMS.Ui.Workflow.Activities
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Drawing.Design;
    using System.Workflow.ComponentModel;
    using System.Workflow.ComponentModel.Compiler;
    using System.Workflow.ComponentModel.Design;
    using System.Workflow.Runtime;
    using CMS.Business.DataDriven;
    using CMS.Business.DataDriven.Archive;
    using CMS.Business.Doc;
    using CMS.Business.Doc.Impl;
    using CMS.Business.Email;
    using CMS.Business.Util;
    using CMS.Business.Workflow;
    using CMS.Business.Workflow.Activities;
    using CMS.Business.Workflow.Requests;
    using CMS.Config;
    using CMS.Data.Workflow.Activities;
    using CMS.Ui.Workflow.Editors;

    [ToolboxItem(typeof(ActivityToolboxItem))]
    [ActivityValidator(typeof(EmailBatchPrecedentActivityValidator))]
    [Designer(typeof(PrecedentDesigner))]
    public class EmailBatchPrecedentActivity : AActivity
    {
        /// <summary>
        /// Registered with the Metadata option, so the recipient attribute is fixed in the designer
        /// rather than bound at run time.
        /// </summary>
        public static readonly DependencyProperty EmailAddressProperty = DependencyProperty.Register("EmailAddress", typeof(BranchAttribute), typeof(EmailBatchPrecedentActivity), new PropertyMetadata(DependencyPropertyOptions.Metadata));

        public static DependencyProperty PromptProperty = DependencyProperty.Register("Prompt", typeof(bool), typeof(EmailBatchPrecedentActivity));

        public static DependencyProperty PrecedentDocumentsProperty = DependencyProperty.Register("PrecedentDocuments", typeof(TemplateAttributeCollection), typeof(EmailBatchPrecedentActivity));

        public static DependencyProperty StatusProperty = DependencyProperty.Register("Status", typeof(DocumentStatusAttribute), typeof(EmailBatchPrecedentActivity));

        public static DependencyProperty MandatoryProperty = DependencyProperty.Register("Mandatory", typeof(bool), typeof(EmailBatchPrecedentActivity));

        public static DependencyProperty CollectionProperty = DependencyProperty.Register("Collection", typeof(string), typeof(EmailBatchPrecedentActivity));

        public static DependencyProperty OutputCollectionProperty = DependencyProperty.Register("OutputCollection", typeof(string), typeof(EmailBatchPrecedentActivity));

        [Editor(typeof(BranchAttributeTypeEditor), typeof(UITypeEditor))]
        [Category("Email")]
        [Description("The is the attribute that will be used as the recipient email address.")]
        [RefreshProperties(RefreshProperties.Repaint)]
        [DefaultValue(null)]
        public BranchAttribute EmailAddress
        {
            // Never returns null: an unset value yields a fresh client attribute named "Email", so
            // changes made to that default object are not stored.
            get
            {
                BranchAttribute ret = (this.GetValue(EmailAddressProperty) as BranchAttribute);
                return ret == null ? new BranchAttribute("Email", BranchAttribute.DependencyType.Client) : ret;
            }
            set
            {
                this.SetValue(EmailAddressProperty, value);
            }
        }

        [Category("Email")]
        [Browsable(true)]
        [Description("This will be the subject of the email.")]
        [Editor(typeof(TextTypeEditor), typeof(UITypeEditor))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public string Subject
        {
            // Subject and Title share one value, so renaming the subject also renames the activity
            // in the designer and in every validation and tracking message.
            get { return (Title); }
            set { Title = value; }
        }

        [Category("Email")]
        [Browsable(true)]
        [Description("This will be the message body of the email.")]
        [Editor(typeof(MultiLineTextTypeEditor), typeof(UITypeEditor))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public string Message
        {
            // The email body is kept in Description, so it starts out as the text InitializeText
            // gives the description.
            get { return (Description); }
            set { Description = value; }
        }

        [Category("Email")]
        [Browsable(true)]
        [Description("This indicates whether or not the user will be prompted with the Email before it is sent.")]
        [DefaultValue("")]
        [RefreshProperties(RefreshProperties.Repaint)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public bool Prompt
        {
            get
            {
                // A stored null counts as prompting; the constructor also sets true explicitly.
                object val = this.GetValue(PromptProperty);
                return (val == null) ? true : (bool)val;
            }
            set
            {
                this.SetValue(PromptProperty, value);
            }
        }

        [Category("Information")]
        [Browsable(true)]
        [Description("These are the documents that will be generated.")]
        [Editor(typeof(PrecedentSelectorTypeEditor), typeof(UITypeEditor))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public TemplateAttributeCollection PrecedentDocuments
        {
            // No default is set, so this stays null until the designer or Import assigns a
            // collection.
            get { return (TemplateAttributeCollection)this.GetValue(PrecedentDocumentsProperty); }
            set { this.SetValue(PrecedentDocumentsProperty, value); }
        }

        [Category("Information")]
        [Browsable(true)]
        [Description("This is the status to be associated with the generated documents.")]
        [Editor(typeof(DocumentStatusTypeEditor), typeof(UITypeEditor))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public DocumentStatusAttribute Status
        {
            get { return (DocumentStatusAttribute)this.GetValue(StatusProperty); }
            set { this.SetValue(StatusProperty, value); }
        }

        [Category("Information")]
        [Browsable(true)]
        [Description("This indicates whether or not it is mandatory to create all documents.")]
        [DefaultValue("")]
        [RefreshProperties(RefreshProperties.Repaint)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public bool Mandatory
        {
            get
            {
                // A stored null counts as mandatory; the value is passed unchanged into the
                // document creation request.
                object val = this.GetValue(MandatoryProperty);
                return (val == null) ? true : (bool)val;
            }
            set
            {
                this.SetValue(MandatoryProperty, value);
            }
        }

        [Category("Information")]
        [Browsable(true)]
        [Description("This can be used to define the runtime collection that should be used, rather than the explicit Templates, to identify the documents to be created.")]
        [DefaultValue("")]
        [RefreshProperties(RefreshProperties.Repaint)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public string Collection
        {
            get
            {
                // Null reads as empty. Any non-empty name makes the activity read template IDs
                // from the runtime collection and skip template import and export.
                object val = this.GetValue(CollectionProperty);
                return (val == null) ? string.Empty : Convert.ToString(val);
            }
            set
            {
                this.SetValue(CollectionProperty, value);
            }
        }

        [Category("Information")]
        [Browsable(true)]
        [Description("This defines the Collection that may be used to reference to documents that were generated by this Activity.")]
        [DefaultValue("")]
        [RefreshProperties(RefreshProperties.Repaint)]
        [Editor(typeof(TextTypeEditor), typeof(UITypeEditor))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public string OutputCollection
        {
            get
            {
                // When non-empty, the ID of every generated document is saved under this name for
                // the workflow instance.
                object val = this.GetValue(OutputCollectionProperty);
                return (val == null) ? string.Empty : Convert.ToString(val);
            }
            set
            {
                this.SetValue(OutputCollectionProperty, value);
            }
        }

        [Browsable(false)]
        public override string Category
        {
            get { return ("Documents"); }
        }

        /// <summary>
        /// Returns false if the base import fails or any template file fails to import, and
        /// PrecedentDocuments is replaced only after every file succeeds. For example, two template
        /// files yield two TemplateAttributes in file order, and an empty folder yields an empty
        /// array.
        /// </summary>
        public override bool Import(string path, Business.User.IUserInfo userInfo)
        {
            if (base.Import(path, userInfo) == false)
            {
                return (false);
            }

            //if the collection is specified, then no need to import the document templates
            if (!string.IsNullOrEmpty(this.Collection))
            {
                return true;
            }
            List<string> templates = DataManagement.GetTemplates(this.ImportPath(path));

            List<TemplateAttribute> attrs = new List<TemplateAttribute>();
            foreach (string fileName in templates)
            {
                // Placeholders that ImportTemplate overwrites through its ref parameters with the
                // new document's ID and name.
                int id = -1;
                string name = string.Empty;

                if (DataManagement.ImportTemplate(fileName, ref id, ref name, userInfo) == false)
                {
                    CMSLogger.Logger.ErrorFormat("It was not possible to import template '{0}'", fileName);
                    return false;
                }

                TemplateAttribute attr = new TemplateAttribute();
                attr.TemplateID = id;
                attr.TemplateName = name;

                attrs.Add(attr);
            }

            this.PrecedentDocuments = new TemplateAttributeCollection();
            this.PrecedentDocuments.Templates = attrs.ToArray();

            return (true);
        }

        /// <summary>
        /// Each template is looked up by ID in the master document session and written under a
        /// folder named after the activity. IDs with no matching document are skipped, and the
        /// method still returns true.
        /// </summary>
        public override bool Export(string path, Business.User.IUserInfo userInfo)
        {
            if (base.Export(path, userInfo) == false)
            {
                return (false);
            }

            //if the collection is specified, then no need to export the document templates
            if (!string.IsNullOrEmpty(this.Collection))
            {
                return true;
            }

            // For example, a path of "exports" and an activity named "email1" give
            // "exports\email1".
            string activityPath = string.Format(@"{0}\{1}", path, this.Name);
            foreach (TemplateAttribute attr in this.PrecedentDocuments.Templates)
            {
                IDocumentInfo info = DocumentMgmtSessionSingleton.MasterSession.GetDocument(attr.TemplateID);
                if (info != null)
                {
                    DataManagement.ExportTemplate(activityPath, info);
                }
            }

            return (true);
        }

        /// <summary>
        /// InitializeComponent runs before InitializeText, and both set the same title. Prompt is
        /// then forced to true.
        /// </summary>
        public EmailBatchPrecedentActivity()
        {
            this.InitializeComponent();
            this.InitializeText();

            //default to prompt equals true for backwards compat.
            this.Prompt = true;
        }

        public override bool IsEnabled
        {
            // The activity can be switched off by configuration and is enabled when the setting is
            // absent.
            get { return CMSConfigurationSettings.GetConfigBoolean("cms.workflow.emailbatchprecedent.activity", true); }
        }

        /// <summary>
        /// Without a known user the work is deferred to RequestUserResolve; otherwise it continues
        /// at once.
        /// </summary>
        protected override ActivityExecutionStatus Execute(ActivityExecutionContext context)
        {
            Business.User.IUserInfo user = WorkflowInstanceDataManager.Instance.GetUser(this);
            if (user == null)
            {
                return RequestUserResolve(context);
            }

            return ContinueAfterUserResolve(context);
        }

        protected override ActivityExecutionStatus ContinueAfterUserResolve(ActivityExecutionContext context)
        {
            // The user is checked again here because this also runs after a resolve attempt. If it
            // is still missing, the activity cancels instead of closing.
            Business.User.IUserInfo user = WorkflowInstanceDataManager.Instance.GetUser(this);
            if (user == null)
            {
                CMSLogger.Logger.Error("The user is still not available");
                return (ActivityExecutionStatus.Canceling);
            }

            WorkflowInstanceData instance = WorkflowInstanceDataManager.Instance.GetInstance(this.WorkflowInstanceId);
            if (instance == null)
            {
                return ActivityExecutionStatus.Closed;
            }

            TrackData(new UserActionTrackData(instance.InstanceOwner, this.Title, string.Format("Requesting multiple document production for '{0}'.", user.FriendlyName)));

            // A document source is swapped for its owning client or case; a null result ends the
            // step with a tracking entry only.
            IDDInfoDescriptor sourceObject = this.GetArchiveCompatibableSourceObject(instance.SourceObject);
            if (sourceObject == null)
            {
                TrackData(new UserActionTrackData(instance.InstanceOwner, this.Title, string.Format("It was not possible to determine a Document Store for '{0}'.", instance.SourceObject.Name)));
                return ActivityExecutionStatus.Closed;
            }

            // A named Collection takes precedence over the configured templates. An empty list
            // closes the activity without issuing any request.
            List<int> templates = !string.IsNullOrEmpty(this.Collection) ? NewDocumentCollectionPersistence.Instance.Find(instance.InstanceId, this.Collection) : this.Precedents;
            
            if (templates.Count == 0)
            {
                TrackData(new UserActionTrackData(
                    instance.InstanceOwner,
                    this.Title,
                    string.Format("It was not possible to find the template documents for '{0}'.", instance.SourceObject.Name))
                    );
                return ActivityExecutionStatus.Closed;
            }

            // Title is the same value as Subject, so this is the substituted email subject, which
            // is also used to label the creation request.
            string emailSubject = DocumentLibraryUtil.Instance.TextSubstitution(instance.SourceObject, this.Title);

            IActivityRequestInfo request = new CreatePrecedentActivityRequestInfo(
                            UidGenerater.Instance.Next,
                            emailSubject,
                            this.WorkflowInstanceId,
                            sourceObject,
                            user,
                            templates,
                            this.Status,
                            this.Mandatory
                );

            // A refused request closes the step without any tracking entry.
            if (WorkflowInstanceDataManager.Instance.IssueRequest(this, request) == false)
            {
                return (ActivityExecutionStatus.Closed);
            }

            // The step stays open until the queued confirmation reaches DocumentsCreatedConfirmed.
            return ConfirmRequest(context, request, new EventHandler<QueueEventArgs>(DocumentsCreatedConfirmed));
        }

        /// <summary>
        /// The sender is expected to be the execution context. Every exit path closes the activity,
        /// whether the email succeeds, fails or is skipped.
        /// </summary>
        private void DocumentsCreatedConfirmed(object sender, QueueEventArgs e)
        {
            ActivityExecutionContext context = sender as ActivityExecutionContext;
            WorkflowQueue queue = this.GetQueue(context, e.QueueName);
            if (queue == null)
            {
                CMSLogger.Logger.Error("It was not possible to get the Queue " + e.QueueName);
                context.CloseActivity();
                return;
            }

            // Unsubscribing before dequeuing makes sure the handler handles this queue only once.
            queue.QueueItemAvailable -= new EventHandler<QueueEventArgs>(DocumentsCreatedConfirmed);

            IActivityRequestInfo request = queue.Dequeue() as IActivityRequestInfo;
            this.RemoveQueue(context, e.QueueName);

            if (request == null)
            {
                context.CloseActivity();
                return;
            }

            this.TrackData(new UserActionTrackData(WorkflowInstanceDataManager.Instance.GetInstanceOwner(this.WorkflowInstanceId), this.Title, string.Format("Request Confirmed.")));

            Business.User.IUserInfo usr = WorkflowInstanceDataManager.Instance.GetUser(this);
            if (usr == null)
            {
                context.CloseActivity();
                return;
            }

            WorkflowInstanceData instance = WorkflowInstanceDataManager.Instance.GetInstance(this.WorkflowInstanceId);
            if (instance == null)
            {
                context.CloseActivity();
                return;
            }

            // Substitution uses the instance's original source object, not the client or case
            // descriptor used for document creation.
            string subject = DocumentLibraryUtil.Instance.TextSubstitution(instance.SourceObject, this.Subject);
            string message = DocumentLibraryUtil.Instance.TextSubstitution(instance.SourceObject, this.Message);

            // A resolved value that is not a string becomes null and is treated as a missing
            // recipient.
            string emailAddress = this.EmailAddress.GetValue(instance.SourceObject, instance.InstanceId) as string;

            // In unprompted mode the recipient, the user's own address and at least one document
            // are all required, and a missing one closes the step silently.
            if (this.Prompt == false && string.IsNullOrEmpty(emailAddress))
            {
                context.CloseActivity();
                return;
            }

            string userEmailAddress = usr.Email;

            if (this.Prompt == false && string.IsNullOrEmpty(userEmailAddress))
            {
                context.CloseActivity();
                return;
            }

            List<IDocumentInfo> docs = (request.Result as List<IDocumentInfo>);

            if (this.Prompt == false && (docs == null || docs.Count == 0))
            {
                context.CloseActivity();
                return;
            }

            // The output collection is written before any email is sent, so the IDs are kept even
            // if sending later fails or the prompt is abandoned.
            if (docs != null && docs.Count > 0 && !string.IsNullOrEmpty(this.OutputCollection))
            {
                foreach (IDocumentInfo info in docs)
                {
                    NewDocumentCollectionPersistence.Instance.Save(instance.InstanceId, this.OutputCollection, info.ID);
                }
            }

            // A blank recipient also sends the step through the user-facing email request,
            // where an address can be typed in.
            if (this.Prompt || string.IsNullOrEmpty(emailAddress))
            {
                // The prompted request carries the user's address as sender and a recipient that
                // may be blank. Its documents may be null or empty, because the checks above apply
                // only in unprompted mode.
                IActivityRequestInfo req = new CreateEmailActivityRequestInfo(
                                UidGenerater.Instance.Next,
                                subject,
                                this.WorkflowInstanceId,
                                instance.SourceObject,
                                usr,
                                userEmailAddress,
                                emailAddress,
                                subject,
                                message,
                                docs
                    );

                if (WorkflowInstanceDataManager.Instance.IssueRequest(this, req) == false)
                {
                    context.CloseActivity();
                    return;
                }

                // No confirmation handler is passed here, unlike after the creation request.
                this.ConfirmRequest(context, req);
            }
            else
            {
                // Reached only with Prompt false, so the recipient, the user's address and the
                // document list are all known to be present. The email is sent as HTML and filed
                // against the source object's ID and model ID.
                EmailSendResponse response = EmailUtil.Instance.SendEmail(
                    new EmailPluginArgs()
                    {
                        To = emailAddress,
                        Subject = subject,
                        Message = message,
                        IsMessageHTML = true,
                        Attachments = docs,
                        FileToID = instance.SourceObject.ID,
                        FileToObjectID = instance.SourceObject.ModelId
                    });

                // A send failure is only tracked with the response message, and the activity still
                // closes normally.
                if (response.Result == false)
                {
                    this.TrackData(new UserActionTrackData(instance.InstanceOwner, this.Title, "An unexpected problem occurred while attempting to send email. " + response.Message));
                }

                RemoveQueue(context, e.QueueName);
                context.CloseActivity();
            }
        }

        /// <summary>
        /// Template IDs in the order held by PrecedentDocuments.Templates, rebuilt on each read.
        /// </summary>
        private List<int> Precedents
        {
            get
            {
                List<int> ret = new List<int>();
                foreach (TemplateAttribute attr in this.PrecedentDocuments.Templates)
                {
                    ret.Add(attr.TemplateID);
                }
                return ret;
            }
        }

        /// <summary>
        /// Only document descriptors are mapped. The document's InfoID is tried first as a client,
        /// then as a case. A missing document returns null, and a failed case lookup returns
        /// whatever the case session gives back.
        /// </summary>
        private IDDInfoDescriptor GetArchiveCompatibableSourceObject(IDDInfoDescriptor sourceObject)
        {
            if (sourceObject is DocumentInfoDescriptor)
            {
                IDocumentInfo document = DocumentMgmtSessionSingleton.MasterSession.GetDocument(sourceObject.ID);
                if (document == null)
                {
                    return null;
                }
                IDDInfoDescriptor client = WorkflowUtil.Instance.ClientSession.GetClientDescriptor(document.InfoID);
                if (client != null)
                {
                    return client;
                }
                return WorkflowUtil.Instance.CaseSession.GetCaseDescriptorById(document.InfoID);
            }

            return sourceObject;
        }

        private void InitializeText()
        {
            // Description and Title both start as the toolbox name, so Message and Subject default
            // to it too.
            this.Description = this.toolboxName = "Email New Documents";
            this.Title = this.toolboxName = "Email New Documents";
        }

        private void InitializeComponent()
        {
            // 
            // InitializeComponent
            // 
            this.Title = this.toolboxName = "Email New Documents";
            this.Status = new DocumentStatusAttribute(-1, string.Empty);
        }
    }
}

/*
 * Defines a workflow activity that produces documents from templates for each resolved user and
 * then emails them, together with the validator the designer runs on it. Settings are stored in
 * dependency properties, and Subject and Message edit the inherited Title and Description.
 * Templates come either from a runtime collection named by Collection or from the explicit
 * PrecedentDocuments list; the validator requires exactly one of the two. At run time,
 * ContinueAfterUserResolve issues one document-creation request per user and registers
 * DocumentsCreatedConfirmed as the callback. That handler reads the created documents, records
 * them in OutputCollection when it is named, and then either issues a further email request for
 * the user to confirm (Prompt) or sends the email directly. Import and Export carry the explicit
 * templates along with the activity but skip them when Collection is set.
 */
namespace CMS.Ui.Workflow.Activities
{
    using CMS.Business.DataDriven;
    using CMS.Business.DataDriven.Archive;
    using CMS.Business.Doc;
    using CMS.Business.Doc.Impl;
    using CMS.Business.Email;
    using CMS.Business.Job;
    using CMS.Business.User;
    using CMS.Business.Util;
    using CMS.Business.Workflow;
    using CMS.Business.Workflow.Activities;
    using CMS.Business.Workflow.Requests;
    using CMS.Config;
    using CMS.Data.Workflow.Activities;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing.Design;
    using System.Windows.Forms;
    using System.Workflow.ComponentModel;
    using System.Workflow.ComponentModel.Compiler;
    using System.Workflow.ComponentModel.Design;
    using System.Workflow.Runtime;

    /// <summary>
    /// The activity validator for the batch precedent activity
    /// </summary>
    internal sealed class EmailBatchPrecedentActivityValidatorV2 : ActivityValidator
    {
        /// <summary>
        /// Validates the batch precedent activity
        /// </summary>
        /// <param name="manager">The validation manager</param>
        /// <param name="obj">The object to be validated</param>
        /// <returns>The collection of errors</returns>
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

            // Any other type throws an ArgumentException instead of being reported as a validation
            // error.
            EmailBatchPrecedentActivityV2 precedent = obj as EmailBatchPrecedentActivityV2;
            if (precedent == null)
            {
                throw new ArgumentException("This validator can only be used by a BatchDocumentActivity, obj");
            }

            // The base errors are collected first, and every rule below appends to that same
            // collection.
            ValidationErrorCollection errors = base.Validate(manager, obj);

            // An activity without a Parent receives only the base errors.
            if (precedent.Parent != null)
            {
                // Exactly one template source is allowed. For example, Collection "" with
                // Templates null or of length 0 gives this error, while Collection "Letters" with
                // two templates gives the next one. Collection never reads as null because its
                // getter returns an empty string when unset.
                if (String.IsNullOrEmpty(precedent.Collection) && (precedent.PrecedentDocuments == null || precedent.PrecedentDocuments.Templates == null || precedent.PrecedentDocuments.Templates.Length == 0))
                {
                    errors.Add(new ValidationError(String.Format("{0} - A New Document Activity must be associated with at least one document template. This can be achieved via the Templates or Collection attributes", precedent.Title), 0));
                }
                if (!String.IsNullOrEmpty(precedent.Collection) && precedent.PrecedentDocuments != null && precedent.PrecedentDocuments.Templates != null && precedent.PrecedentDocuments.Templates.Length != 0)
                {
                    errors.Add(new ValidationError(String.Format("{0} - Please choose to idenfity the template documents by one mechanism only.", precedent.Title), 0));
                }
                // The address attribute is required here regardless of Prompt, whereas the single
                // email validator requires it only when Prompt is false.
                if (precedent.EmailAddress == null || String.IsNullOrEmpty(precedent.EmailAddress.Attribute))
                {
                    errors.Add(new ValidationError(String.Format("{0} - A Email must contain an attribute in order to send the email.", precedent.Title), 0));
                }
                // The Broadcast rules mirror the single email validator, but this one has no rule
                // that Broadcast requires Prompt.
                if (precedent.Broadcast && precedent.Automatic)
                {
                    errors.Add(new ValidationError(String.Format("{0} - Broadcast cannot be used in conjunction with Automatic.", precedent.Title), 0));
                }
                if (precedent.Broadcast && precedent.UserAttribute != null && !String.IsNullOrEmpty(precedent.UserAttribute.Attribute))
                {
                    errors.Add(new ValidationError(String.Format("{0} - Broadcast cannot be used in conjunction with User Attribute.", precedent.Title), 0));
                }
                if (precedent.Broadcast && !String.IsNullOrEmpty(precedent.UserName))
                {
                    errors.Add(new ValidationError(String.Format("{0} - Broadcast cannot be used in conjunction with User Name.", precedent.Title), 0));
                }
                // This rule applies even without Broadcast: naming a user and naming a user
                // attribute are alternatives.
                if (!String.IsNullOrEmpty(precedent.UserName) && precedent.UserAttribute != null && !String.IsNullOrEmpty(precedent.UserAttribute.Attribute))
                {
                    errors.Add(new ValidationError(String.Format("{0} - User Attribute cannot be used in conjunction with User Name.", precedent.Title), 0));
                }
            }
            return errors;
        }
    }

    /// <summary>
    /// An activity to define that multiple precedent documents are to be created.
    /// </summary>
    [ToolboxItem(typeof(ActivityToolboxItem))]
    [ActivityValidator(typeof(EmailBatchPrecedentActivityValidatorV2))]
    [Designer(typeof(PrecedentDesigner))]
    public class EmailBatchPrecedentActivityV2 : AActivityV2
    {
        #region Dependency Properties

        /// <summary>
        /// The email address of the recipients of the email
        /// </summary>
        public static readonly DependencyProperty EmailAddressProperty = DependencyProperty.Register("EmailAddress", typeof(BranchAttribute), typeof(EmailBatchPrecedentActivityV2), new PropertyMetadata(DependencyPropertyOptions.Metadata));

        /// <summary>
        /// true to prompt the user before the email is issued; otherwise false
        /// </summary>
        public static DependencyProperty PromptProperty = DependencyProperty.Register("Prompt", typeof(bool), typeof(EmailBatchPrecedentActivityV2));

        /// <summary>
        /// The set of precedent documents
        /// </summary>
        public static DependencyProperty PrecedentDocumentsProperty = DependencyProperty.Register("PrecedentDocuments", typeof(TemplateAttributeCollection), typeof(EmailBatchPrecedentActivityV2));

        /// <summary>
        /// The status associated with the generated documents
        /// </summary>
        public static DependencyProperty StatusProperty = DependencyProperty.Register("Status", typeof(DocumentStatusAttribute), typeof(EmailBatchPrecedentActivityV2));

        /// <summary>
        /// true if all documents must be created; false if upon failure the activity should continue
        /// </summary>
        public static DependencyProperty MandatoryProperty = DependencyProperty.Register("Mandatory", typeof(bool), typeof(EmailBatchPrecedentActivityV2));

        /// <summary>
        /// The collection of generated documents
        /// </summary>
        public static DependencyProperty CollectionProperty = DependencyProperty.Register("Collection", typeof(string), typeof(EmailBatchPrecedentActivityV2));

        /// <summary>
        /// A collection to be generated with the documents created.
        /// </summary>
        public static DependencyProperty OutputCollectionProperty = DependencyProperty.Register("OutputCollection", typeof(string), typeof(EmailBatchPrecedentActivityV2));

        /// <summary>
        /// The folder where the document are stored
        /// </summary>
        public static DependencyProperty FolderProperty = DependencyProperty.Register("Folder", typeof(string), typeof(EmailBatchPrecedentActivityV2));
        #endregion

        #region Members

        /// <summary>
        /// The internal email address of the recipient of the email
        /// </summary>
        [Editor(typeof(CMS.Ui.Workflow.Editors.BranchAttributeAndTagValueTypeEditor), typeof(UITypeEditor))]
        [Category("Email")]
        [Description("The is the attribute that will be used as the recipient email address.")]
        [RefreshProperties(RefreshProperties.Repaint)]
        [DefaultValue(null)]
        public BranchAttribute EmailAddress
        {
            get
            {
                BranchAttribute address = GetValue(EmailAddressProperty) as BranchAttribute;
                // When no value is stored, the getter returns a new client-level "Email"
                // attribute. Callers such as DocumentsCreatedConfirmed can therefore call GetValue
                // on it without a null test.
                return address != null ? address : new BranchAttribute("Email", BranchAttribute.DependencyType.Client);
            }
            set
            {
                SetValue(EmailAddressProperty, value);
            }
        }

        /// <summary>
        /// The internal subject of the email
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Editor(typeof(CMS.Ui.Workflow.Editors.TextTypeEditor), typeof(UITypeEditor))]
        [Category("Email")]
        [Browsable(true)]
        [Description("This will be the subject of the email.")]
        public string Subject
        {
            get
            {
                // Subject is Title under another name. The Title text is what gets substituted
                // into the email subject and into tracking entries.
                return Title;
            }
            set
            {
                Title = value;
            }
        }

        /// <summary>
        /// The message of the email
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Editor(typeof(CMS.Ui.Workflow.Editors.MultiLineTextTypeEditor), typeof(UITypeEditor))]
        [Category("Email")]
        [Browsable(true)]
        [Description("This will be the message body of the email.")]
        public string Message
        {
            get
            {
                // Message is Description under another name, and that Description text becomes the
                // email body after substitution.
                return Description;
            }
            set
            {
                Description = value;
            }
        }

        /// <summary>
        /// The prompt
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
                object prompt = GetValue(PromptProperty);
                // A null stored value reads as true. The constructor also sets true explicitly, so
                // a newly created activity prompts by default.
                return prompt != null ? (bool)prompt : true;
            }
            set
            {
                SetValue(PromptProperty, value);
            }
        }

        /// <summary>
        /// The precedents to be generated
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Editor(typeof(CMS.Ui.Workflow.Editors.PrecedentSelectorTypeEditor), typeof(UITypeEditor))]
        [Category("Information")]
        [Browsable(true)]
        [Description("These are the documents that will be generated.")]
        public TemplateAttributeCollection PrecedentDocuments
        {
            get
            {
                // There is no default here, unlike Prompt or Collection. Callers read Templates
                // from whatever value is stored.
                return (TemplateAttributeCollection)GetValue(PrecedentDocumentsProperty);
            }
            set
            {
                SetValue(PrecedentDocumentsProperty, value);
            }
        }

        /// <summary>
        /// The status to be associated with the generated documents
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Editor(typeof(CMS.Ui.Workflow.Editors.DocumentStatusTypeEditor), typeof(UITypeEditor))]
        [Category("Information")]
        [Browsable(true)]
        [Description("This is the status to be associated with the generated documents.")]
        public DocumentStatusAttribute Status
        {
            get
            {
                // InitializeComponent stores a status with ID -1 and an empty name as the starting
                // value. That value is passed unchanged to each creation request.
                return (DocumentStatusAttribute)GetValue(StatusProperty);
            }
            set
            {
                SetValue(StatusProperty, value);
            }
        }

        /// <summary>
        /// Whether all documents must be created
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [RefreshProperties(RefreshProperties.Repaint)]
        [Category("Information")]
        [Browsable(true)]
        [Description("This indicates whether or not it is mandatory to create all documents.")]
        [DefaultValue("")]
        public bool Mandatory
        {
            get
            {
                object mandatory = GetValue(MandatoryProperty);
                // An unset value reads as true. The value is handed to each creation request along
                // with the templates.
                return mandatory != null ? (bool)mandatory : true;
            }
            set
            {
                SetValue(MandatoryProperty, value);
            }
        }

        /// <summary>
        /// The collection to represented by the templates, overriding the Templates attribute
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [RefreshProperties(RefreshProperties.Repaint)]
        [Category("Information")]
        [Browsable(true)]
        [Description("This can be used to define the runtime collection that should be used, rather than the explicit Templates, to identify the documents to be created.")]
        [DefaultValue("")]
        public string Collection
        {
            get
            {
                object collection = GetValue(CollectionProperty);
                // Unset reads as String.Empty. A non-empty value takes precedence over
                // PrecedentDocuments in Import, Export and at run time.
                return (collection != null) ? Convert.ToString(collection) : String.Empty;
            }
            set
            {
                SetValue(CollectionProperty, value);
            }
        }

        /// <summary>
        /// The collection to be generate with the documents
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [RefreshProperties(RefreshProperties.Repaint)]
        [Category("Information")]
        [Browsable(true)]
        [Editor(typeof(CMS.Ui.Workflow.Editors.TextTypeEditor), typeof(UITypeEditor))]
        [Description("This defines the Collection that may be used to reference to documents that were generated by this Activity.")]
        [DefaultValue("")]
        public string OutputCollection
        {
            get
            {
                object collection = GetValue(OutputCollectionProperty);
                // When this is non-empty, the ID of each document created by a request is saved
                // under this name for the workflow instance, so later activities can look the
                // documents up by Collection.
                return (collection != null) ? Convert.ToString(collection) : String.Empty;
            }
            set
            {
                SetValue(OutputCollectionProperty, value);
            }
        }

        /// <summary>
        /// The folder where the documents should be stored
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [RefreshProperties(RefreshProperties.Repaint)]
        [Category("Information")]
        [Browsable(true)]
        [Editor(typeof(CMS.Ui.Workflow.Editors.TextTypeEditor), typeof(UITypeEditor))]
        [Description("Use this to specify the folder that should be used to store the documents. If left blank, or a folder with this name does not exist then it will be defaulted to the first folder available.")]
        [DefaultValue("")]
        public string Folder
        {
            get
            {
                object folder = GetValue(FolderProperty);
                // The folder name is passed to each creation request as it stands; this class does
                // nothing to resolve it.
                return (folder != null) ? Convert.ToString(folder) : String.Empty;
            }
            set
            {
                SetValue(FolderProperty, value);
            }
        }

        /// <summary>
        /// Using the base title in this instance
        /// </summary>
        [Browsable(false)]
        public override string Title
        {
            get
            {
                // This override only hides Title from the property grid, where Subject edits the
                // same value.
                return base.Title;
            }
            set
            {
                base.Title = value;
            }
        }

        /// <summary>
        /// Using the base description in this instance
        /// </summary>
        [Browsable(false)]
        public override string Description
        {
            get
            {
                // This override only hides Description from the property grid, where Message edits
                // the same value.
                return base.Description;
            }
            set
            {
                base.Description = value;
            }
        }

        /// <summary>
        /// The category of the activity
        /// </summary>
        [Browsable(false)]
        public override string Category
        {
            // The category is a fixed value and cannot be set.
            get { return "Documents"; }
        }


        /// <summary>
        /// The ancestry
        /// </summary>
        [Browsable(false)]
        public override List<Type> Ancestry
        {
            get
            {
                // The type EmailBatchPrecedentActivity is appended to the list the base returns,
                // and that list is handed back to the caller.
                List<Type> ancestry = base.Ancestry;
                ancestry.Add(typeof(EmailBatchPrecedentActivity));
                return ancestry;
            }
        }

        #endregion

        #region AActivityV2 overrides

        /// <summary>
        /// Imports an action from the specified path
        /// </summary>
        /// <param name="path">The path where the action is stored</param>
        /// <param name="userInfo">The UserInfo that received this request</param>
        /// <returns>true if the import was successful; otherwise false</returns>
        public override bool Import(string path, IUserInfo userInfo)
        {
            // The base import must succeed first; if it fails, no templates are read.
            bool imported = base.Import(path, userInfo);
            if (!imported)
            {
                return false;
            }
            // With a Collection, templates are chosen at run time, so there is nothing to import
            // and PrecedentDocuments is left as it is.
            if (!String.IsNullOrEmpty(Collection))
            {
                return true;
            }
            // Each template file found under ImportPath(path) is imported in turn. ImportTemplate
            // reports the new ID and name through its ref arguments.
            List<string> templates = DataManagement.GetTemplates(ImportPath(path));
            List<TemplateAttribute> docTemplates = new List<TemplateAttribute>();
            foreach (string template in templates)
            {
                int templateID = -1;
                string templateName = String.Empty;
                // The first template that fails is logged and ends the import with false.
                // PrecedentDocuments is not changed because it is assigned only after the loop
                // completes.
                if (!DataManagement.ImportTemplate(template, ref templateID, ref templateName, userInfo))
                {
                    CMSLogger.Logger.ErrorFormat("It was not possible to import template '{0}'", template);
                    return false;
                }
                TemplateAttribute docTemplate = new TemplateAttribute();
                docTemplate.TemplateID = templateID;
                docTemplate.TemplateName = templateName;
                docTemplates.Add(docTemplate);
            }
            // Any earlier template list is replaced by the IDs and names reported by the import,
            // in the order GetTemplates returned the files.
            PrecedentDocuments = new TemplateAttributeCollection();
            PrecedentDocuments.Templates = docTemplates.ToArray();
            return true;
        }

        /// <summary>
        /// Exports an action to a specified path
        /// </summary>
        /// <param name="path">The path where the action should be stored</param>
        /// <param name="userInfo">The UserInfo since received this request</param>
        /// <returns>true if the export was successful; otherwise false</returns>
        public override bool Export(string path, IUserInfo userInfo)
        {
            // Export mirrors Import: the base export must succeed first, and a Collection means no
            // template files are written.
            bool exported = base.Export(path, userInfo);
            if (!exported)
            {
                return false;
            }
            if (!String.IsNullOrEmpty(Collection))
            {
                return true;
            }
            // Templates go into a subfolder named after the activity. For example, path "out" and
            // Name "emailBatch1" give "out\emailBatch1".
            string exportPath = String.Format(@"{0}\{1}", path, Name);
            foreach (TemplateAttribute template in PrecedentDocuments.Templates)
            {
                // Each template is looked up as a document by its TemplateID. A template that
                // cannot be obtained is skipped, and the export still returns true.
                IDocumentInfo templateDocument = SourceObjectBroker.Broker.Obtain<IDocumentInfo>(new DocumentInfoDescriptor(KnownDataDrivenEntities.DOCUMENT, template.TemplateID, InfoBase.INVALID_ID, InfoBase.INVALID_ID, String.Empty), null, false);
                if (templateDocument != null)
                {
                    DataManagement.ExportTemplate(exportPath, templateDocument);
                }
            }
            return true;
        }

        /// <summary>
        /// The EmailBatchPrecedentActivity constructor
        /// </summary>
        public EmailBatchPrecedentActivityV2()
        {
            // InitializeComponent and InitializeText both assign Title. InitializeText runs
            // second, so it also sets Description and registers the display name.
            this.InitializeComponent();
            this.InitializeText();
            // Prompt is stored explicitly so the initial value does not depend on the getter's
            // null fallback.
            this.Prompt = true;
        }
        #endregion

        #region AActivity overrides

        /// <summary>
        /// Gets a value indicating whether the activity is enabled
        /// </summary>
        public override bool IsEnabled
        {
            get
            {
                // The activity can be switched off through this configuration key; true is passed
                // as the value to use when the key is absent.
                return CMSConfigurationSettings.GetConfigBoolean("cms.workflow.emailbatchprecedent.activity", true);
            }
        }
        #endregion

        #region Protected methods overrides

        /// <summary>
        /// Continues the email activity after all relevant users have been resolved
        /// </summary>
        /// <param name="context">The workflow execution context</param>
        /// <returns>The execution status</returns>
        protected override ActivityExecutionStatus ContinueAfterUserResolve(ActivityExecutionContext context)
        {
            try
            {
                // Any exception is logged and the activity closes, instead of the exception
                // leaving this method.
                return ContinueAfterUserResolveSafe(context);
            }
            catch (Exception exception)
            {
                CMSLogger.Logger.Error(exception);
                return ActivityExecutionStatus.Closed;
            }
        }

        /// <summary>
        /// Continues the email activity after all relevant users have been resolved
        /// </summary>
        /// <param name="context">The workflow execution context</param>
        /// <returns>The execution status</returns>
        ActivityExecutionStatus ContinueAfterUserResolveSafe(ActivityExecutionContext context)
        {
            List<IUserInfo> users = Users;
            // With no resolved users the activity closes at once, and no request is issued.
            if (users == null || users.Count == 0)
            {
                return ActivityExecutionStatus.Closed;
            }
            WorkflowInstanceData instance = WorkflowInstanceDataManager.Instance.GetInstance(WorkflowInstanceId);
            if (instance == null)
            {
                return ActivityExecutionStatus.Closed;
            }

            // Title and Description are substituted together against the workflow's source object.
            // Index 0 of the result is used as the subject and index 1 as the message, so the list
            // order matters.
            List<string> texts = new List<string>() { Title, Description };
            texts = DocumentLibraryUtil.Instance.TextSubstitution(instance.SourceObject, texts, null, null);
            string subject = texts[0];
            string message = texts[1];

            // A broadcastId of -1 means this is not a broadcast, so the tracking entry names the
            // first user. Otherwise a broadcast entry is recorded against the instance owner.
            if (broadcastId == -1)
            {
                TrackData(new UserActionTrackData(users[0], Name, subject, String.Format("Requesting multiple document production for '{0}'", users[0].FriendlyName)));
            }
            else
            {
                TrackData(new UserActionTrackData(instance.InstanceOwner, Name, subject, String.Format("Broadcasting request for multiple document production for '{0}' to '{1}' users.", subject, User)));
            }

            // The generated documents need an archive store for this source object. Without one,
            // the failure is tracked and the activity closes.
            IDDInfoDescriptor documentStore = SourceObjectBroker.Broker.ObtainArchiveSourceObject(instance.SourceObject, instance.InstanceId);
            if (documentStore == null)
            {
                TrackData(new UserActionTrackData(instance.InstanceOwner, Name, subject, String.Format("It was not possible to determine a Document Store for '{0}'.", instance.SourceObject.Name)));
                return ActivityExecutionStatus.Closed;
            }

            // A named Collection is resolved from what earlier activities saved for this instance.
            // Otherwise the template IDs come from PrecedentDocuments through Precedents.
            List<int> templates = !String.IsNullOrEmpty(Collection) ? NewDocumentCollectionPersistence.Instance.Find(instance.InstanceId, Collection) : Precedents;

            if (templates.Count == 0)
            {
                TrackData(new UserActionTrackData(instance.InstanceOwner, Name, subject, String.Format("It was not possible to find the template documents for '{0}'.", instance.SourceObject.Name)));
                return ActivityExecutionStatus.Closed;
            }
            // Every user gets a separate request with a fresh uid. All requests share the same
            // store, templates, Status, Mandatory and Folder.
            foreach (IUserInfo user in users)
            {
                IActivityRequestInfo request = new CreatePrecedentActivityRequestInfo(UidGenerater.Instance.Next, subject, WorkflowInstanceId, documentStore, Broadcast, broadcastId, user,  templates, Status, Mandatory, Folder, true, true);
                bool issued = WorkflowInstanceDataManager.Instance.IssueRequest(this, request, message);
                // If a request cannot be issued, the activity closes, and users later in the list
                // get no request.
                if (!issued)
                {
                    return ActivityExecutionStatus.Closed;
                }
                // ConfirmRequest registers DocumentsCreatedConfirmed for this request. Any status
                // other than Executing is returned at once, and Executing keeps the activity open
                // while it waits.
                ActivityExecutionStatus status = ConfirmRequest(context, request, DocumentsCreatedConfirmed);
                if (status != ActivityExecutionStatus.Executing)
                {
                    return status;
                }

            }
            return ActivityExecutionStatus.Executing;
        }

        /// <summary>
        /// Called when the documents been created have been confirmed.
        /// </summary>
        /// <param name="sender">The sender</param>
        /// <param name="e">The event args</param>
        void DocumentsCreatedConfirmed(object sender, QueueEventArgs e)
        {
            try
            {
                // The workflow runtime passes the execution context as the sender. The context is
                // needed to close the activity and to manage the queue.
                ActivityExecutionContext context = sender as ActivityExecutionContext;
                WorkflowQueue queue = GetQueue(context, e.QueueName);
                if (queue == null)
                {
                    CMSLogger.Logger.Error("It was not possible to get the Queue " + e.QueueName);
                    context.CloseActivity();
                    return;
                }
                // The handler unsubscribes and dequeues before the queue is removed, because once
                // the queue is gone its item could not be read.
                queue.QueueItemAvailable -= DocumentsCreatedConfirmed;
                IActivityRequestInfo request = queue.Dequeue() as IActivityRequestInfo;
                RemoveQueue(context, e.QueueName);
                // Anything on the queue that is not a request closes the activity without sending
                // an email.
                if (request == null)
                {
                    context.CloseActivity();
                    return;
                }
                TrackData(new UserActionTrackData(WorkflowInstanceDataManager.Instance.GetInstanceOwner(WorkflowInstanceId), Name, Title, String.Format("Documents Created, now preparing to Email.")));
                // The assigned user is both the sender and the owner of any prompted email
                // request. A missing or empty user ends the activity.
                IUserInfo user = AssignedUser;
                if (user == null || user.ID == UserInfo.EmptyUser.ID)
                {
                    context.CloseActivity();
                    return;
                }
                WorkflowInstanceData instance = WorkflowInstanceDataManager.Instance.GetInstance(WorkflowInstanceId);
                if (instance == null)
                {
                    context.CloseActivity();
                    return;
                }
                // Substitution is repeated here rather than reused from
                // ContinueAfterUserResolveSafe, so the texts reflect the source object at the
                // moment the documents arrive.
                List<string> texts = new List<string>() { Title, Description };
                texts = DocumentLibraryUtil.Instance.TextSubstitution(instance.SourceObject, texts, null, null);
                string subject = texts[0];
                string message = texts[1];
                // The attribute value can be a plain string address, a user (whose Email is used)
                // or a data-driven entity (whose EMAIL-role attribute is used if it is a string).
                // Any other value leaves address null.
                object recipient = EmailAddress.GetValue(instance.SourceObject, instance.InstanceId);
                string address = recipient as string;
                if (recipient as IUserInfo != null)
                {
                    address = (recipient as IUserInfo).Email;
                }
                else if (recipient as IDataDrivenInfo != null)
                {
                    IDataDrivenAttribute attribute = EntityUtil.GetAttribute(KnownEntityAttributeRoles.EMAIL, recipient as IDataDrivenInfo);
                    address = (attribute != null && attribute.Value as string != null) ? attribute.Value as string : address;
                }
                // Without a prompt there is nobody to supply missing details, so a missing
                // address, a missing sender or an empty document list ends the activity. The last
                // two cases are also tracked.
                if (!Prompt && String.IsNullOrEmpty(address))
                {
                    context.CloseActivity();
                    return;
                }
                string from = user.Email;
                if (!Prompt && String.IsNullOrEmpty(from))
                {
                    TrackData(new UserActionTrackData(instance.InstanceOwner, Name, subject, "Cannot send email as there is no sender"));
                    context.CloseActivity();
                    return;
                }
                List<IDocumentInfo> documents = request.Result as List<IDocumentInfo>;
                if (!Prompt && (documents == null || documents.Count == 0))
                {
                    TrackData(new UserActionTrackData(instance.InstanceOwner, Name, subject, "Cannot send email as there is no recipient"));
                    context.CloseActivity();
                    return;
                }

                // Document IDs are saved under OutputCollection only when there are documents and
                // a collection name is set. This happens before the email is sent or requested.
                if ((documents != null && documents.Count != 0) && !string.IsNullOrEmpty(this.OutputCollection))
                {
                    foreach (var doc in documents)
                    {
                        NewDocumentCollectionPersistence.Instance.Save(instance.InstanceId, this.OutputCollection, doc.ID);
                    }
                }

                // With Prompt set, the email is issued as a further request for the assigned user
                // to confirm, with the documents attached. The activity stays open after
                // ConfirmRequest rather than closing here.
                if (Prompt || String.IsNullOrEmpty(address))
                {
                    int uid = UidGenerater.Instance.Next;
                    IActivityRequestInfo email = new CreateEmailActivityRequestInfo(uid, subject, WorkflowInstanceId, instance.SourceObject, AActivityV2.NO_BROADCAST, AActivityV2.NO_BROADCAST_ID, user, from, address, subject, message, documents);
                    // If the email request cannot be issued, the activity closes, although the
                    // created documents and any OutputCollection entries stay in place.
                    if (!WorkflowInstanceDataManager.Instance.IssueRequest(this, email, message))
                    {
                        context.CloseActivity();
                        return;
                    }
                    ConfirmRequest(context, email);
                }
                else
                {
                    // A direct send is sent as HTML with the created documents attached, and is
                    // filed against the source object by its ID and ModelId.
                    EmailSendResponse response = EmailUtil.Instance.SendEmail(new EmailPluginArgs()
                    {
                        To = address, Subject = subject, Message = message, IsMessageHTML = true, Attachments = documents, FileToID = instance.SourceObject.ID, FileToObjectID = instance.SourceObject.ModelId
                    });
                    // A failed send is only tracked; the activity closes either way.
                    if (!response.Result)
                    {
                        TrackData(new UserActionTrackData(instance.InstanceOwner, Title, String.Format("An unexpected problem occurred while attempting to send email. {0}", response.Message)));
                    }
                    RemoveQueue(context, e.QueueName);
                    context.CloseActivity();
                }
            }
            catch (Exception exception)
            {
                // An exception here is only logged; the context is not closed on this path.
                CMSLogger.Logger.Error(exception);
            }

        }

        #endregion

        #region Private methods
        /// <summary>
        /// Get the list of precendent template IDs
        /// </summary>
        List<int> Precedents
        {
            get
            {
                // The template IDs are returned in the same order as PrecedentDocuments.Templates.
                List<int> templates = new List<int>();
                foreach (TemplateAttribute precedentDocument in this.PrecedentDocuments.Templates)
                {
                    templates.Add(precedentDocument.TemplateID);
                }
                return templates;
            }
        }

        /// <summary>
        /// Initializes the text that is displayed in the toolbox and designer
        /// </summary>
        void InitializeText()
        {
            // A single chained assignment gives Title, Description and the toolbox name the same
            // text.
            Title = Description = toolboxName = "Email New Documents";
            // In the property grid, PrecedentDocuments is shown as "Templates", which matches the
            // wording the validator uses in its error messages.
            propertyDisplayNames.Add("PrecedentDocuments", "Templates");
        }

        /// <summary>
        /// Initializes the components
        /// </summary>
        private void InitializeComponent()
        {
            Title = toolboxName = "Email New Documents";
            Status = new DocumentStatusAttribute(-1, String.Empty);
        }
        #endregion
    }
}

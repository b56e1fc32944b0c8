/*
 * Defines a workflow activity that asks one or more resolved users to produce documents from
 * templates. The templates are either those picked at design time in PrecedentDocuments or those
 * stored at run time for the workflow instance under the name in Collection.
 * ContinueAfterUserResolve builds and issues one CreatePrecedentAndPrintActivityRequestInfo per
 * user, then waits for confirmation. When OutputCollection is set, DocumentsCreatedConfirmed saves
 * the IDs of the created documents under that name, using the same persistence store that a
 * Collection lookup reads. Import and Export move the chosen template files to and from a folder
 * path, and the validator checks how the templates are identified and which broadcast options may
 * be combined.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.ComponentModel.Design;
using System.Workflow.ComponentModel.Serialization;
using System.Workflow.Runtime;
using System.Workflow.Activities;
using System.Xml.Serialization;

using CMS.Business.Util;
using CMS.Business.Workflow;
using CMS.Business.Workflow.Activities;
using CMS.Business.Workflow.Requests;
using CMS.Business.Doc;
using CMS.Business.Doc.Impl;
using CMS.Business.DataDriven;
using CMS.Business.DataDriven.Archive;
using CMS.Business.User;

namespace CMS.Ui.Workflow.Activities
{
    /// <summary>
    /// The attributes connect the activity to its designer, its toolbox entry and
    /// PrintNewDocumentActivityValidator, which runs whenever the workflow is validated.
    /// </summary>
    [Designer(typeof(PrecedentDesigner))]
    [ToolboxItem(typeof(ActivityToolboxItem))]
    [ActivityValidator(typeof(PrintNewDocumentActivityValidator))]
    public class PrintNewDocumentActivity : AActivityV2
    {
        #region dependency properties

        /// <summary>
        /// Holds the design-time template selection. Precedents and Export read its Templates
        /// array, and Import replaces the whole collection with freshly imported template IDs.
        /// </summary>
        public static DependencyProperty PrecedentDocumentsProperty = DependencyProperty.Register("PrecedentDocuments",typeof(TemplateAttributeCollection),typeof(PrintNewDocumentActivity));
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Editor(typeof(CMS.Ui.Workflow.Editors.PrecedentSelectorTypeEditor),typeof(System.Drawing.Design.UITypeEditor))]
        [System.ComponentModel.Category("Information")]
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Description("These are the documents that will be generated.")]
        public TemplateAttributeCollection PrecedentDocuments
        {
            get
            {
                return (TemplateAttributeCollection)base.GetValue(PrintNewDocumentActivity.PrecedentDocumentsProperty);
            }
            set
            {
                base.SetValue(PrintNewDocumentActivity.PrecedentDocumentsProperty, value);
            }
        }

        /// <summary>
        /// The chosen status is copied into every request this activity issues, together with the
        /// generated documents.
        /// </summary>
        public static DependencyProperty StatusProperty = DependencyProperty.Register("Status", typeof(DocumentStatusAttribute), typeof(PrintNewDocumentActivity));
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Editor(typeof(CMS.Ui.Workflow.Editors.DocumentStatusTypeEditor),typeof(System.Drawing.Design.UITypeEditor))]
        [System.ComponentModel.Category("Information")]
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Description("This is the status to be associated with the generated documents.")]
        public DocumentStatusAttribute Status
        {
            get
            {
                return (DocumentStatusAttribute)base.GetValue(PrintNewDocumentActivity.StatusProperty);
            }
            set
            {
                base.SetValue(PrintNewDocumentActivity.StatusProperty, value);
            }
        }

        public static DependencyProperty MandatoryProperty = DependencyProperty.Register("Mandatory", typeof(bool), typeof(PrintNewDocumentActivity));
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [RefreshProperties(RefreshProperties.Repaint)]
        [System.ComponentModel.Category("Information")]
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Description("This indicates whether or not it is mandatory to create all documents.")]
        [System.ComponentModel.DefaultValue("")]
        public bool Mandatory
        {
            get
            {
                // If GetValue yields null, the getter reports true. The result is passed to each
                // request as the flag saying whether all documents must be created.
                object obj = base.GetValue(PrintNewDocumentActivity.MandatoryProperty);
                return (obj != null ? ((bool)obj) : true);
            }
            set
            {
                base.SetValue(PrintNewDocumentActivity.MandatoryProperty, value);
            }
        }

        /// <summary>
        /// A non-empty value switches the template source. ContinueAfterUserResolve then looks up
        /// template IDs stored under this name for the current instance, and Import and Export skip
        /// template files.
        /// </summary>
        public static DependencyProperty CollectionProperty = DependencyProperty.Register("Collection", typeof(string), typeof(PrintNewDocumentActivity));
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [RefreshProperties(RefreshProperties.Repaint)]
        [System.ComponentModel.Category("Information")]
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Editor(typeof(CMS.Ui.Workflow.Editors.TextTypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [System.ComponentModel.Description("This can be used to define the runtime collection that should be used, rather than the explicit Templates, to identify the documents to be created.")]
        [System.ComponentModel.DefaultValue("")]
        public string Collection
        {
            get
            {
                object obj = base.GetValue(PrintNewDocumentActivity.CollectionProperty);
                return (obj != null ? Convert.ToString(obj) : String.Empty);
            }
            set
            {
                base.SetValue(PrintNewDocumentActivity.CollectionProperty, value);
            }
        }

        /// <summary>
        /// A non-empty value routes confirmation through DocumentsCreatedConfirmed. That handler
        /// saves each created document's ID under this name for the current instance.
        /// </summary>
        public static DependencyProperty OutputCollectionProperty = DependencyProperty.Register("OutputCollection", typeof(string), typeof(PrintNewDocumentActivity));
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [RefreshProperties(RefreshProperties.Repaint)]
        [System.ComponentModel.Category("Information")]
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Editor(typeof(CMS.Ui.Workflow.Editors.TextTypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [System.ComponentModel.Description("This defines the Collection that may be used to reference to documents that were generated by this Activity.")]
        [System.ComponentModel.DefaultValue("")]
        public string OutputCollection
        {
            get
            {
                object obj = base.GetValue(PrintNewDocumentActivity.OutputCollectionProperty);
                return (obj != null ? Convert.ToString(obj) : String.Empty);
            }
            set
            {
                base.SetValue(PrintNewDocumentActivity.OutputCollectionProperty, value);
            }
        }

        /// <summary>
        /// This value is passed unchanged into each request. This class does not check it against
        /// existing folders.
        /// </summary>
        public static DependencyProperty FolderProperty = DependencyProperty.Register("Folder", typeof(string), typeof(PrintNewDocumentActivity));
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [RefreshProperties(RefreshProperties.Repaint)]
        [System.ComponentModel.Category("Information")]
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Editor(typeof(CMS.Ui.Workflow.Editors.TextTypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [System.ComponentModel.Description("Use this to specify the folder that should be used to store the documents. If left blank, or a folder with this name does not exist then it will be defaulted to the first folder available.")]
        [System.ComponentModel.DefaultValue("")]
        public string Folder
        {
            get
            {
                object obj = base.GetValue(PrintNewDocumentActivity.FolderProperty);
                return (obj != null ? Convert.ToString(obj) : String.Empty);
            }
            set
            {
                base.SetValue(PrintNewDocumentActivity.FolderProperty, value);
            }
        }

        #endregion

        #region properties

        [System.ComponentModel.Browsable(false)]
        public override string Category
        {
            get
            {
                return "Documents";
            }
        }

        #endregion

        /// <summary>
        /// Runs the base import first. Only when templates come from the static list does it import
        /// each template file found under ImportPath(path) and rebuild PrecedentDocuments from the
        /// IDs and names the import assigns.
        /// </summary>
        public override bool Import(String path, IUserInfo userInfo)
        {

            if (! base.Import(path, userInfo)) return false;

            // A runtime collection carries no template files, so after the base import there is
            // nothing more to read.
            if (!String.IsNullOrEmpty(Collection)) return true;

            List<String> precList = DataManagement.GetTemplates(ImportPath(path));
            List<TemplateAttribute> outList = new List<TemplateAttribute>();

            foreach (String templatePath in precList)
            {
                // These placeholders are filled through the ref parameters by ImportTemplate.
                int templateId = -1;
                String name = String.Empty;
                if (!DataManagement.ImportTemplate(templatePath, ref templateId, ref name, userInfo))
                {
                    // One failed template aborts the whole import. PrecedentDocuments is left as
                    // it was, because it is only replaced after the loop.
                    CMSLogger.Logger.ErrorFormat("It was not possible to import template '{0}'", templatePath);
                    return false;
                }
                TemplateAttribute attr = new TemplateAttribute();
                attr.TemplateID = templateId;
                attr.TemplateName = name;
                outList.Add(attr);
            }
            // The selection is replaced only after every template has imported successfully, and
            // it keeps the order in which GetTemplates listed them.
            PrecedentDocuments = new TemplateAttributeCollection();
            PrecedentDocuments.Templates = outList.ToArray();

            return true;
        }

        /// <summary>
        /// Writes each selected template into a subfolder named after the activity. For example,
        /// path "out" and Name "print1" give "out\print1".
        /// </summary>
        public override bool Export(String path, IUserInfo userInfo)
        {
            if (! base.Export(path, userInfo)) return false;

            // When templates are resolved at run time, the activity has no template files of its
            // own to export.
            if (!String.IsNullOrEmpty(Collection)) return true;

            String cPath = String.Format("{0}\\{1}", path, Name);
            foreach (TemplateAttribute attribute in PrecedentDocuments.Templates)
            {
                IDocumentInfo precedent = DocumentMgmtSessionSingleton.MasterSession.GetDocument(attribute.TemplateID);
                // A template ID that no longer resolves to a document is skipped without any
                // error.
                if (precedent != null)
                {
                    DataManagement.ExportTemplate(cPath, precedent);
                }
            }

            return true;
        }

        /// <summary>
        /// Defaults are set first, then the designer display name for PrecedentDocuments is
        /// registered.
        /// </summary>
        public PrintNewDocumentActivity()
        {
            this.InitializeComponent();
            InitializeText();
        }

        public override bool IsEnabled
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Every failure path returns Closed, so the workflow moves on without waiting. Executing
        /// is returned only after each user's request has been issued and its confirmation is
        /// pending.
        /// </summary>
        protected override ActivityExecutionStatus ContinueAfterUserResolve(ActivityExecutionContext context)
        {
            List<IUserInfo> userList = Users;

            // With no resolved users, the activity closes before it reads instance data or issues
            // any request.
            if (userList == null || userList.Count == 0)
                return ActivityExecutionStatus.Closed;

            WorkflowInstanceData instanceData = WorkflowInstanceDataManager.Instance.GetInstance(this.WorkflowInstanceId);
            if (instanceData == null) return ActivityExecutionStatus.Closed;

            // Get the underlying InfoDescriptor and derive a string representation ...
            IInfo instanceSource = ConvertUtil.ToInfo(instanceData.SourceObject);
            // Title and Description are expanded against the instance's source object. The
            // expanded title names the tracking entries and requests, and the expanded description
            // becomes the request message, or empty when Description is empty.
            String instanceName = DocumentLibraryUtil.Instance.TextSubstitution(instanceData.SourceObject, Title);
            String message = String.IsNullOrEmpty(Description) ? String.Empty : DocumentLibraryUtil.Instance.TextSubstitution(instanceData.SourceObject, Description);

            // A direct request is tracked against the first resolved user, and a broadcast against
            // the instance owner.
            if (broadcastId == -1)      // Not broadcasting
            {
                TrackData(new UserActionTrackData(userList[0], Name, instanceName, "Requesting multiple document production for '" + userList[0].FriendlyName + "'"));
            }
            else  // Broadcast
            {
                TrackData(new UserActionTrackData(instanceData.InstanceOwner, Name, instanceName, "Broadcasting request for multiple document production for '" + instanceName + "' to '" + User + "' users."));
            }

            // A document source is swapped for the client or case descriptor that owns it. If none
            // can be found, the activity is tracked and closed.
            IDDInfoDescriptor archCompatableDescriptor = GetArchiveCompatibableSourceObject(instanceData.SourceObject);
            if (archCompatableDescriptor == null)
            {
                TrackData(new UserActionTrackData(instanceData.InstanceOwner, Name, instanceName, "It was not possible to determine a Document Store for '" + instanceData.SourceObject.Name + "'."));
                return ActivityExecutionStatus.Closed;
            }

            // Template IDs come from exactly one source: the design-time selection when Collection
            // is empty, or otherwise the IDs persisted for this instance under the Collection
            // name.
            List<Int32> precList = String.IsNullOrEmpty(Collection) ?
                this.Precedents :
                CMS.Data.Workflow.Activities.NewDocumentCollectionPersistence.Instance.Find(instanceData.InstanceId, Collection);

            // An empty template list is recorded in tracking and closes the activity, so no
            // request is issued.
            if (precList.Count == 0)
            {
                TrackData(new UserActionTrackData(instanceData.InstanceOwner, Name, instanceName,
                    "It was not possible to find the template documents for '" + instanceData.SourceObject.Name + "'."));
                return ActivityExecutionStatus.Closed;
            }

            // Each user gets a separate request with a fresh UID. Every request carries the same
            // template list, status, mandatory flag and folder.
            foreach (IUserInfo assignedUser in userList)
            {
                IActivityRequestInfo request = new CreatePrecedentAndPrintActivityRequestInfo(UidGenerater.Instance.Next, instanceName,
                    this.WorkflowInstanceId, archCompatableDescriptor, Broadcast, broadcastId, assignedUser, precList,
                    Status, Mandatory, Folder);

                // If issuing fails for any user, the loop stops at that user and the activity
                // closes.
                if (!WorkflowInstanceDataManager.Instance.IssueRequest(this, request, message)) return ActivityExecutionStatus.Closed;

                // Without OutputCollection the base confirmation is used. With it,
                // DocumentsCreatedConfirmed is supplied so that the created documents are
                // recorded.
                ActivityExecutionStatus confirmationStatus = String.IsNullOrEmpty(OutputCollection)
                    ? ConfirmRequest(context, request)
                    : ConfirmRequest(context, request, DocumentsCreatedConfirmed);
                // Any status other than Executing ends the loop for the remaining users and is
                // returned as it is.
                if (confirmationStatus != ActivityExecutionStatus.Executing) return confirmationStatus;
            }

            return ActivityExecutionStatus.Executing;
        }

        /// <summary>
        /// Queue handler run when a confirmed request arrives. It detaches itself, dequeues the
        /// request, saves each created document ID under OutputCollection and closes the activity
        /// on every path.
        /// </summary>
        private void DocumentsCreatedConfirmed(Object sender, QueueEventArgs e)
        {
            ActivityExecutionContext activityExecutionContext = sender as ActivityExecutionContext;

            WorkflowQueue existingWQ = GetQueue(activityExecutionContext, e.QueueName);
            if (existingWQ == null)
            {
                CMSLogger.Logger.Error("It was not possible to get the Queue " + e.QueueName);
                activityExecutionContext.CloseActivity();
                return;
            }
            // Unsubscribing before the dequeue means this handler runs only once for this queue.
            existingWQ.QueueItemAvailable -= DocumentsCreatedConfirmed;

            IActivityRequestInfo request = (existingWQ.Dequeue() as IActivityRequestInfo);
            RemoveQueue(activityExecutionContext, e.QueueName);

            // If the dequeued item is not an IActivityRequestInfo, nothing is saved and the
            // activity just closes.
            if (request == null)
            {
                activityExecutionContext.CloseActivity();
                return;
            }

            // Close out the tracking ...
            TrackData(new UserActionTrackData(WorkflowInstanceDataManager.Instance.GetInstanceOwner(WorkflowInstanceId), Name,
                Title, "Request Confirmed."));

            IUserInfo assigned = this.AssignedUser;
            // Nothing is saved when there is no assigned user or only the EmptyUser placeholder;
            // the activity still closes.
            if (assigned == null || assigned.ID == UserInfo.EmptyUser.ID)
            {
                activityExecutionContext.CloseActivity();
                return;
            }

            WorkflowInstanceData instanceData = WorkflowInstanceDataManager.Instance.GetInstance(this.WorkflowInstanceId);
            if (instanceData == null)
            {
                activityExecutionContext.CloseActivity();
                return;
            }

            // Result must be a List<IDocumentInfo>. Any other type, a null or an empty list
            // records nothing.
            List<IDocumentInfo> precList = request.Result as List<IDocumentInfo>;
            if (precList != null && precList.Count > 0)
            {
                foreach (IDocumentInfo prec in precList)
                {
                    CMS.Data.Workflow.Activities.NewDocumentCollectionPersistence.Instance.Save(instanceData.InstanceId, OutputCollection,
                        prec.ID);
                }
            }

            RemoveQueue(activityExecutionContext, e.QueueName);
            activityExecutionContext.CloseActivity();
        }

        /// <summary>
        /// Lists the template IDs from PrecedentDocuments in their selection order, for use as the
        /// request's template list.
        /// </summary>
        private List<Int32> Precedents
        {
            get
            {
                List<int> retList = new List<int>();
                foreach (TemplateAttribute t in PrecedentDocuments.Templates)
                {
                    retList.Add(t.TemplateID);
                }
                return retList;
            }
        }

        /// <summary>
        /// Maps a document source to the client descriptor for the document's InfoID, or failing
        /// that to the case descriptor with the same ID. It returns null when the document cannot
        /// be loaded, and returns any non-document source unchanged.
        /// </summary>
        private IDDInfoDescriptor GetArchiveCompatibableSourceObject(IDDInfoDescriptor sourceObject)
        {
            if (sourceObject is DocumentInfoDescriptor)
            {
                // Cannot be a document
                IDocumentInfo doc = DocumentMgmtSessionSingleton.MasterSession.GetDocument(sourceObject.ID);
                if (doc == null) return null;

                IDDInfoDescriptor clientOrCaseDescriptor = WorkflowUtil.Instance.ClientSession.GetClientDescriptor(doc.InfoID);
                if (clientOrCaseDescriptor != null) return clientOrCaseDescriptor;

                return WorkflowUtil.Instance.CaseSession.GetCaseDescriptorById(doc.InfoID);
            }
            else
            {
                return sourceObject;
            }
        }

        /// <summary>
        /// Shows PrecedentDocuments as "Templates" in the designer, which matches the wording of
        /// the validator's messages.
        /// </summary>
        private void InitializeText()
        {
            propertyDisplayNames.Add("PrecedentDocuments", "Templates");
        }

        /// <summary>
        /// New activities start with a status of ID -1 and an empty name, an empty Folder, and the
        /// same text for Title, Description and the toolbox name.
        /// </summary>
        private void InitializeComponent()
        {
            this.Description = this.toolboxName = "Print New Documents";
            this.Title = "Print New Documents";
            this.Status = new DocumentStatusAttribute(-1,String.Empty);
            this.Folder = String.Empty;
        }
    }

    /// <summary>
    /// Validator attached to PrintNewDocumentActivity through the ActivityValidator attribute on
    /// that class.
    /// </summary>
    internal sealed class PrintNewDocumentActivityValidator : ActivityValidator
    {
        #region constructors

        public PrintNewDocumentActivityValidator()
            : base()
        {
        }

        #endregion

        /// <summary>
        /// Adds these checks to the base errors, and only once the activity sits inside a parent.
        /// Templates must come from exactly one of Collection or a non-empty Templates array, and
        /// Broadcast may not be combined with Automatic or with a set UserAttribute.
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
            PrintNewDocumentActivity localActivity = obj as PrintNewDocumentActivity;
            if (localActivity == null)
            {
                throw new ArgumentException("This validator can only be used by a BatchDocumentActivity, obj");
            }
            ValidationErrorCollection validationErrors = base.Validate(manager, obj);

            if (localActivity.Parent != null)
            {
                // With neither source set, there is no way to find templates. A null collection, a
                // null array and an empty array are all treated as "no templates".
                if (String.IsNullOrEmpty(localActivity.Collection) && 
                    ((localActivity.PrecedentDocuments == null || localActivity.PrecedentDocuments.Templates == null) ||
                    localActivity.PrecedentDocuments.Templates.Length == 0))
                {
                    validationErrors.Add(new ValidationError(String.Format("{0} - A New Document Activity must be associated with at least one document template. This can be achieved via the Templates or Collection attributes", localActivity.Title), 0));
                }

                // For example, Collection "Letters" together with two selected templates fails
                // here, because only one source may be used.
                if ((!String.IsNullOrEmpty(localActivity.Collection)) && (localActivity.PrecedentDocuments != null
                    && localActivity.PrecedentDocuments.Templates != null && localActivity.PrecedentDocuments.Templates.Length > 0))
                {
                    validationErrors.Add(new ValidationError(String.Format("{0} - Please choose to idenfity the template documents by one mechanism only.", localActivity.Title), 0));
                }

                if (localActivity.Broadcast && localActivity.Automatic)
                {
                    validationErrors.Add(new ValidationError(String.Format("{0} - Broadcast cannot be used in conjunction with Automatic.", localActivity.Title), 0));
                }

                if (localActivity.Broadcast &&
                    localActivity.UserAttribute != null &&
                    !String.IsNullOrEmpty(localActivity.UserAttribute.Attribute))
                {
                    validationErrors.Add(new ValidationError(String.Format("{0} - Broadcast cannot be used in conjunction with UserAttribute.", localActivity.Title), 0));
                }
            }
            return validationErrors;
        }
    }
}

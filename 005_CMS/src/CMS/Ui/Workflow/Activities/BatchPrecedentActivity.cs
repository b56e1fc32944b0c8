using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.ComponentModel.Design;
using System.Workflow.Runtime;
using System.Xml.Serialization;

using CMS.Business.DataDriven;
using CMS.Business.Doc;
using CMS.Business.User;
using CMS.Business.Util;
using CMS.Business.Workflow;
using CMS.Business.Workflow.Requests;
using CMS.Business.Workflow.Activities;
using CMS.Config;
using CMS.Data.Workflow.Activities;
using CMS.Ui.Workflow.Editors;

namespace CMS.Ui.Workflow.Activities
{
	/// <summary>
	/// This defines an Activity which will a set of defined Templates to create a batch of new Documents.
	/// </summary>
    [ActivityValidator(typeof(BatchPrecedentActivityValidator))]
    [Designer(typeof(PrecedentDesigner))]
    [ToolboxItem(typeof(ActivityToolboxItem))]
	public class BatchPrecedentActivity
		: AActivity
	{
        /// <summary>
        /// Gets or sets the precedent documents.
        /// </summary>
        /// <value>The precedent documents.</value>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Editor(typeof(PrecedentSelectorTypeEditor), typeof(UITypeEditor))]
        [Category("Information")]
        [Browsable(true)]
        [Description("These are the documents that will be generated.")]
        public TemplateAttributeCollection PrecedentDocuments
        {
            get
            {
                return (TemplateAttributeCollection)GetValue(PrecedentDocumentsProperty);
            }
            set
            {
                SetValue(PrecedentDocumentsProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the Status.
        /// </summary>
        /// <value>The Status.</value>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Editor(typeof(DocumentStatusTypeEditor), typeof(UITypeEditor))]
        [Category("Information")]
        [Browsable(true)]
        [Description("This is the status to be associated with the generated documents.")]
        public DocumentStatusAttribute Status
        {
            get
            {
                return (DocumentStatusAttribute)GetValue(StatusProperty);
            }
            set
            {
                SetValue(StatusProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [mandatory].
        /// </summary>
        /// <value><c>true</c> if [mandatory]; otherwise, <c>false</c>.</value>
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
                object value = GetValue(MandatoryProperty);
                // An unset Mandatory reads as true, so every listed document is required unless
                // the flag is explicitly turned off.
                return value != null ? (bool)value : true;
            }
            set
            {
                SetValue(MandatoryProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the Collection.
        /// </summary>
        /// <value>The Collection.</value>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [RefreshProperties(RefreshProperties.Repaint)]
        [Category("Information")]
        [Browsable(true)]
        [Editor(typeof(TextTypeEditor), typeof(UITypeEditor))]
        [Description("This can be used to define the runtime collection that should be used, rather than the explicit Templates, to identify the documents to be created.")]
        [DefaultValue("")]
        public string Collection
        {
            get
            {
                object value = GetValue(CollectionProperty);
                // An unset Collection reads as an empty string, which every caller treats as "use
                // the explicit Templates instead".
                return value != null ? Convert.ToString(value) : String.Empty;
            }
            set
            {
                SetValue(CollectionProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the OutputCollection.
        /// </summary>
        /// <value>The <see cref="System.String"/> instance containing the OutputCollection property value.</value>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [RefreshProperties(RefreshProperties.Repaint)]
        [Category("Information")]
        [Browsable(true)]
        [Editor(typeof(TextTypeEditor), typeof(UITypeEditor))]
        [Description("This defines the Collection that may be used to reference to documents that were generated by this Activity.")]
        [DefaultValue("")]
        public string OutputCollection
        {
            get
            {
                object value = GetValue(OutputCollectionProperty);
                // An empty OutputCollection means the created documents are not recorded and no
                // confirmation handler is attached.
                return value != null ? Convert.ToString(value) : String.Empty;
            }
            set
            {
                SetValue(OutputCollectionProperty, value);
            }
        }

        [Browsable(false)]
        public override string Category
		{
			get
			{
                return "Documents";
			}
		}

        /// <summary>
        /// Imports the Activity from a file of the give path and returns true if successful, false otherwise.
        /// </summary>
        /// <remarks>
        /// All sub classes of this should call the base implementation before their own.
        /// </remarks>
        /// <param name="path">The path.</param>
        /// <param name="userInfo">The user info.</param>
        /// <returns>
        /// Returns <value>true</value> if the Activity was imported successfully, <value>false</value> otherwise.
        /// </returns>
        public override bool Import(string path, IUserInfo userInfo)
        {
            // Import the basics first
            if (!base.Import(path, userInfo))
            {
                return false;
            }

            // we dont actually have to do anything unless the templates are identified explicitly.
            if (!String.IsNullOrEmpty(Collection))
            {
                return true;
            }

            // get the templates from the specific import path
            List<string> templates = DataManagement.GetTemplates(ImportPath(path));
            List<TemplateAttribute> attrs = new List<TemplateAttribute>();

            foreach (string template in templates)
            {
                int id = -1;
                string name = String.Empty;

                if (!DataManagement.ImportTemplate(template, ref id, ref name, userInfo))
                {
                    CMSLogger.Logger.ErrorFormat("It was not possible to import template '{0}'", template);
                    return false;
                }

                // create an attribute
                TemplateAttribute ta = new TemplateAttribute();
                ta.TemplateID = id;
                ta.TemplateName = name;
                attrs.Add(ta);
            }

            // add de attributes
            PrecedentDocuments = new TemplateAttributeCollection();
            PrecedentDocuments.Templates = attrs.ToArray();
            return true;
        }

        /// <summary>
        /// Exports the Activity to a file of the give path and returns true if successful, false otherwise.
        /// </summary>
        /// <remarks>
        /// All sub classes of this should call the base implementation before their own.
        /// </remarks>
        /// <param name="path">The path.</param>
        /// <param name="userInfo">The user info.</param>
        /// <returns>
        /// Returns <value>true</value> if the Activity was exported successfully, <value>false</value> otherwise.
        /// </returns>
        public override bool Export(string path, IUserInfo userInfo)
        {
            if (!base.Export(path, userInfo))
            {
                return false;
            }

            // we dont actually have to do anything unless the templates are identified explicitly.
            if (!String.IsNullOrEmpty(Collection))
            {
                return true;
            }

            // Export the templates creating a sub directory with the Activity name.
            string usePath = String.Format(@"{0}\{1}", path, Name);
            foreach (TemplateAttribute template in PrecedentDocuments.Templates)
            {
                IDocumentInfo precedent = DocumentMgmtSessionSingleton.MasterSession.GetDocument(template.TemplateID);
                // A template that no longer exists in the document store is skipped silently
                // rather than failing the export.
                if (precedent != null)
                {
                    DataManagement.ExportTemplate(usePath, precedent);
                }
            }
            return true;
        }

        /// <summary>
        /// The design time Constructor.
        /// </summary>
        public BatchPrecedentActivity()
		{
			// InitializeComponent runs first and InitializeText then overwrites Title and
			// toolboxName, so the final title is "New Documents".
			InitializeComponent();
			InitializeText();
		}

        /// <summary>
        /// Determines whether or not the Activity is enabled.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is enabled; otherwise, <c>false</c>.
        /// </value>
        public override bool IsEnabled
        {
            get
            {
                return CMSConfigurationSettings.GetConfigBoolean("cms.workflow.batchprecedent.activity", true);
            }
        }

        /// <summary>
        /// Method to execute the Activity.
        /// </summary>
        /// <param name="context">The execution context.</param>
        /// <returns></returns>
        protected override ActivityExecutionStatus Execute(ActivityExecutionContext context)
        {
            IUserInfo resolvedUser = WorkflowInstanceDataManager.Instance.GetUser(this);
            // With no user yet, a resolve request is raised and execution resumes in
            // ContinueAfterUserResolve once a user is known.
            return resolvedUser == null ? RequestUserResolve(context) : ContinueAfterUserResolve(context);
        }

        /// <summary>
        /// Method to continue after the User is resolved to execute the Activity.
        /// </summary>
        /// <param name="context">The execution context.</param>
        /// <returns></returns>
        protected override ActivityExecutionStatus ContinueAfterUserResolve(ActivityExecutionContext context)
        {
            // ensure the user is resolved
            IUserInfo resolvedUser = WorkflowInstanceDataManager.Instance.GetUser(this);
            // Being called back without a user means the resolve did not succeed, so the activity
            // cancels rather than waiting again.
            if (resolvedUser == null)
            {
                CMSLogger.Logger.Error("The user is still not available");
                return ActivityExecutionStatus.Canceling;
            }

            WorkflowInstanceData data = WorkflowInstanceDataManager.Instance.GetInstance(WorkflowInstanceId);
            if (data == null)
            {
                // A missing instance record closes the activity quietly so the workflow can move
                // on.
                return ActivityExecutionStatus.Closed;
            }

            // track the request for creation of the documents
            TrackData(new UserActionTrackData(
                                data.InstanceOwner,
                                Title,
                                String.Format("Requesting multiple document production for '{0}'.", resolvedUser.FriendlyName)));

            // setup the execution context with the Document Archive of the active Case
            IDDInfoDescriptor archiveSourceObject = GetArchiveCompatibableSourceObject(data.SourceObject);
            if (archiveSourceObject == null)
            {
                TrackData(new UserActionTrackData(
                    data.InstanceOwner,
                    Title,
                    String.Format("It was not possible to determine a Document Store for '{0}'.",
                       data.SourceObject.Name)));
                return ActivityExecutionStatus.Closed;                
            }            

            // Determine which templates should be created.
            List<int> templates = !String.IsNullOrEmpty(Collection) ? NewDocumentCollectionPersistence.Instance.Find(data.InstanceId, Collection) : Precedents;
            // An empty template list closes the activity after tracking the reason, instead of
            // issuing a request that would produce nothing.
            if (templates.Count == 0)
            {
                TrackData(new UserActionTrackData(
                    data.InstanceOwner,
                    Title,
                    String.Format("It was not possible to find the template documents for '{0}'.",
                       data.SourceObject.Name)));
                return ActivityExecutionStatus.Closed;                                
            }

            IActivityRequestInfo request = new CreatePrecedentActivityRequestInfo(
                UidGenerater.Instance.Next,
                Title,
                WorkflowInstanceId,
                archiveSourceObject,
                resolvedUser,
                templates,
                Status,
                Mandatory,
                String.Empty);

            // issue the request
            if (!WorkflowInstanceDataManager.Instance.IssueRequest(this, request))
            {
                // A request that cannot be issued closes the activity, since no confirmation
                // would ever arrive.
                return ActivityExecutionStatus.Closed;
            }            

            // now wait for its completion. Request queue's and listeners must be unique based on the request id because the same activity could
            // end up receiving many requests. Because of this, we will wait for 0-n events to occur.
            // A queue and associated listener must also be established to process confirmations for this request.
            return String.IsNullOrEmpty(OutputCollection) ?
                ConfirmRequest(context, request) :
                ConfirmRequest(context, request, DocumentsCreatedConfirmed);
        }

        /// <summary>
        /// Invoked when the Request is Confirmed for the Files
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Workflow.ComponentModel.QueueEventArgs"/> instance containing the event data.</param>
        private void DocumentsCreatedConfirmed(Object sender, QueueEventArgs e)
        {
            ActivityExecutionContext context = sender as ActivityExecutionContext;
            // The queue name is per request, so the handler finds the queue belonging to this
            // confirmation.
            WorkflowQueue queue = GetQueue(context, e.QueueName);
            if (queue == null)
            {
                CMSLogger.Logger.Error("It was not possible to get the Queue " + e.QueueName);
                context.CloseActivity();
                return;
            }

            // When QueueItemAvailable has been fired, simply dequeue the message and act on it. 
            queue.QueueItemAvailable -= this.DocumentsCreatedConfirmed;

            IActivityRequestInfo request = queue.Dequeue() as IActivityRequestInfo;
            RemoveQueue(context, e.QueueName); // remove the queue and the listener.
            if (request == null)
            {
                context.CloseActivity();
                return;
            }

            TrackData(new UserActionTrackData(
                WorkflowInstanceDataManager.Instance.GetInstanceOwner(WorkflowInstanceId),
                Title,
                String.Format("Request Confirmed.")));

            // The user and instance are checked again because the confirmation can arrive long
            // after Execute ran.
            IUserInfo resolvedUser = WorkflowInstanceDataManager.Instance.GetUser(this);
            if (resolvedUser == null)
            {
                context.CloseActivity();
                return;
            }

            WorkflowInstanceData data = WorkflowInstanceDataManager.Instance.GetInstance(WorkflowInstanceId);
            if (data == null)
            {
                context.CloseActivity();
                return;
            }

            // A result that is not a list of documents, or an empty list, saves nothing but still
            // closes the activity.
            List<IDocumentInfo> createdDocuments = request.Result as List<IDocumentInfo>;
            if(createdDocuments != null && createdDocuments.Count > 0)
            {
                foreach(IDocumentInfo createdDocument in createdDocuments)
                {
                    // Every created document ID is stored against this workflow instance under
                    // OutputCollection, where later activities can read it as their Collection.
                    NewDocumentCollectionPersistence.Instance.Save(data.InstanceId, OutputCollection, createdDocument.ID);
                }
            }

            RemoveQueue(context, e.QueueName);
            context.CloseActivity();
        }

        /// <summary>
        /// Gets the Document Template identifiers.
        /// </summary>
        /// <value>The precedents.</value>
        private List<int> Precedents
        {
            get
            {
                // The order of the configured templates is kept in the list of IDs handed to the
                // request.
                List<int> templates = new List<int>();

                foreach (TemplateAttribute template in PrecedentDocuments.Templates)
                {
                    templates.Add(template.TemplateID);
                }
                return templates;
            }
        }

        /// <summary>
        /// Returns the IDDInfoDescriptor matching the sourceObject key into a source object which can bind to the source attirbutes
        /// </summary>
        /// <param name="sourceObject"></param>
        /// <returns></returns>
        private IDDInfoDescriptor GetArchiveCompatibableSourceObject(IDDInfoDescriptor sourceObject)
        {
            // If a document is referenced, then recover the document info class and use the Id to get hold of
            // the file.
            //
            if (sourceObject is CMS.Business.Doc.Impl.DocumentInfoDescriptor)
            {
                IDocumentInfo document = DocumentMgmtSessionSingleton.MasterSession.GetDocument(sourceObject.ID);
                if (document == null)
                {
                    return null;
                }

                // The client descriptor is preferred; the case lookup is only tried when the
                // document has no client.
                IDDInfoDescriptor clientDescriptor = WorkflowUtil.Instance.ClientSession.GetClientDescriptor(document.InfoID);
                if (clientDescriptor != null)
                {
                    return clientDescriptor;
                }

                // Can return null when the document belongs to neither, which makes the caller
                // close without creating documents.
                return WorkflowUtil.Instance.CaseSession.GetCaseDescriptorById(document.InfoID);
            }

            return sourceObject;
        }

        /// <summary>
        /// Initializes the text to conform to the needs of this activity.
        /// </summary>
        private void InitializeText()
        {
            Title = Description = toolboxName = "New Documents";
            // The designer shows PrecedentDocuments under the label "Templates", matching the
            // validator messages.
            propertyDisplayNames.Add("PrecedentDocuments", "Templates");
        }

        /// <summary>
        /// Initializes the component.
        /// </summary>
        private void InitializeComponent()
        {
            this.Title = this.toolboxName = "New Document";
            this.Status = new DocumentStatusAttribute(-1, String.Empty);
        }
        
        /// <summary>
        /// The <see cref="DependencyProperty"/> for the PrecedentDocuments property.
        /// </summary>
        public static DependencyProperty PrecedentDocumentsProperty = DependencyProperty.Register("PrecedentDocuments",
            typeof(TemplateAttributeCollection), typeof(BatchPrecedentActivity));

        /// <summary>
        /// The <see cref="DependencyProperty"/> for the Status property.
        /// </summary>
        public static DependencyProperty StatusProperty = DependencyProperty.Register("Status",
            typeof(DocumentStatusAttribute), typeof(BatchPrecedentActivity));

        /// <summary>
        /// The <see cref="DependencyProperty"/> for the Mandatory property.
        /// </summary>
        public static DependencyProperty MandatoryProperty = DependencyProperty.Register("Mandatory",
            typeof(bool), typeof(BatchPrecedentActivity));

        /// <summary>
        /// The <see cref="DependencyProperty"/> for the Collection property.
        /// </summary>
        public static DependencyProperty CollectionProperty = DependencyProperty.Register("Collection",
            typeof(string), typeof(BatchPrecedentActivity));

        /// <summary>
        /// The <see cref="DependencyProperty"/> for the OutputCollection property.
        /// </summary>
        public static DependencyProperty OutputCollectionProperty = DependencyProperty.Register("OutputCollection",
            typeof(string), typeof(BatchPrecedentActivity));
    }
}

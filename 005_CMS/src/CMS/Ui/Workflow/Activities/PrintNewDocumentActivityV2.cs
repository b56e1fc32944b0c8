using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.ComponentModel.Design;
using System.Workflow.ComponentModel.Serialization;
using System.Workflow.ComponentModel.Design.Serialization;
using System.Workflow.Runtime;

using CMS.Config;
using CMS.Data.Workflow;
using CMS.Data.Workflow.Activities;
using CMS.Business.Doc;
using CMS.Business.DataDriven;
using CMS.Business.DataDriven.Archive;
using CMS.Business.Workflow;
using CMS.Business.Workflow.SchemaManagement;
using CMS.Business.Util;
using CMS.Business.Workflow.Activities;
using CMS.Business.User;
using CMS.Business.Workflow.Requests;

using CMS.Ui.Workflow.Editors;

namespace CMS.Ui.Workflow.Activities
{
	/// <summary>
	/// Summary description for PrintNewDocumentActivity
	/// </summary>
	[ToolboxItem(typeof(ActivityToolboxItem))]
    [ActivityValidator(typeof(CMS.Ui.Workflow.Activities.PrintNewDocumentActivityValidatorV2))]
    [Designer(typeof(PrecedentDesigner))]
    public class PrintNewDocumentActivityV2 : AActivityV2
	{
        #region Public Properties

        /// <summary>
        /// This is the set of templates associated with the workflow
        /// for which new documents are to be generated.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Editor(typeof(PrecedentSelectorTypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [Category("Information")]
        [Browsable(true)]
        [Description("These are the documents that will be generated.")]
        public TemplateAttributeCollection PrecedentDocuments
        {
            get { return (TemplateAttributeCollection)GetValue(PrecedentDocumentsProperty); }
            set { SetValue(PrecedentDocumentsProperty, value); }
        }

        /// <summary>
        /// This is the status to be assigned to the documents
        /// that are generated as a result of this Activity.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Editor(typeof(DocumentStatusTypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [Category("Information")]
        [Browsable(true)]
        [Description("This is the status to be associated with the generated documents.")]
        public DocumentStatusAttribute Status
        {
            get { return (DocumentStatusAttribute)GetValue(StatusProperty); }
            set { SetValue(StatusProperty, value); }
        }

        /// <summary>
        /// This indicates whether or not it is mandatory for this Activity to
        /// create documents for all templates attached. If the response is false, then
        /// new document creation may fail.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [RefreshProperties(RefreshProperties.Repaint)]
        [Category("Information")]
        [Browsable(true)]
        [Description("This indicates whether or not it is mandatory to create all documents.")]
        [DefaultValueAttribute("")]
        public bool Mandatory
        {
            get
            {
                object value = GetValue(MandatoryProperty);
                // An unset value reads as true, so document creation is mandatory unless
                // explicitly turned off; the [DefaultValue("")] above has no bearing on this
                // getter.
                return value != null ? (bool)value : true;
            }
            set { SetValue(MandatoryProperty, value); }
        }

        /// <summary>
        /// This can be used to specify a runtime generated collection identifier that
        /// should be used, rather than explicit Templates, to identify the documents
        /// from which to generate new documents.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [RefreshProperties(RefreshProperties.Repaint)]
        [Category("Information")]
        [Browsable(true)]
        [Editor(typeof(TextTypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [Description("This can be used to define the runtime collection that should be used, rather than the explicit Templates, to identify the documents to be created.")]
        [DefaultValueAttribute("")]
        public string Collection
        {
            get
            {
                object value = GetValue(CollectionProperty);
                // Unset reads as empty, and an empty Collection means the explicit Templates are
                // used instead.
                return value != null ? Convert.ToString(value) : string.Empty;
            }
            set { SetValue(CollectionProperty, value); }
        }

        /// <summary>
        /// This defines the Collection that may be used to reference to documents that were
        /// generated by this Activity.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [RefreshProperties(RefreshProperties.Repaint)]
        [Category("Information")]
        [Browsable(true)]
        [Editor(typeof(TextTypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [Description("This defines the Collection that may be used to reference to documents that were generated by this Activity.")]
        [DefaultValueAttribute("")]
        public string OutputCollection
        {
            get
            {
                object value = GetValue(OutputCollectionProperty);
                return value != null ? Convert.ToString(value) : string.Empty;
            }
            set { SetValue(OutputCollectionProperty, value); }
        }

        /// <summary>
        /// Use this to specify the folder that should be used to store the
        /// documents. If left blank, or a folder with this name does not exist
        /// then it will be defaulted to the first folder available.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [RefreshProperties(RefreshProperties.Repaint)]
        [Category("Information")]
        [Browsable(true)]
        [Editor(typeof(TextTypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [Description("Use this to specify the folder that should be used to store the documents. If left blank, or a folder with this name does not exist then it will be defaulted to the first folder available.")]
        [DefaultValueAttribute("")]
        public string Folder
        {
            get
            {
                object value = GetValue(FolderProperty);
                return value != null ? Convert.ToString(value) : string.Empty;
            }
            set { SetValue(FolderProperty, value); }
        }

        /// <summary>
        /// Get the Category to which this Activity belongs.
        /// </summary>
        [Browsable(false)]
        public override string Category
        {
            get
            {
                return "Documents";
            }
        }

        /// <summary>
        /// Return a class hierarchy.
        /// </summary>
        [Browsable(false)]
        public override List<Type> Ancestry
        {
            get
            {
                List<Type> list = base.Ancestry;
                // Adds the earlier PrintNewDocumentActivity type so this activity is also treated
                // as that type wherever the ancestry list is consulted.
                list.Add(typeof(PrintNewDocumentActivity));
                return list;
            }
        }

        #endregion Public Properties

        #region IPortableActivity

        /// <summary>
		/// Import what we need to from the path specified.
		/// </summary>
		/// <param name="path">Path from which the import will be performed..</param>
		/// <param name="userinfo">User information that is required for access control.</param>
		/// <returns>True if the import is successful, else false.</returns>
		public override bool Import( string path, IUserInfo userInfo )
		{
			// The base import must succeed first; a failure there stops the import before any
			// templates are touched.
			if( ! base.Import( path, userInfo ) )
				return false;

            // We use a Collection in preference to any templates.
            if (!String.IsNullOrEmpty(Collection))
                return true;

			// Every template found under this activity's import path must import successfully; the
			// first failure aborts the whole import and leaves PrecedentDocuments unchanged.
			List<string> templates = DataManagement.GetTemplates( ImportPath( path ) );
			List<TemplateAttribute> attributes = new List<TemplateAttribute>();

			foreach( string template in templates )
			{
				// -1 and empty are placeholders that ImportTemplate overwrites through the ref
				// parameters when it succeeds.
				int templateId = -1;
				string templateName = string.Empty;

				if( ! DataManagement.ImportTemplate( template, ref templateId, ref templateName, userInfo ) )
				{
					CMSLogger.Logger.ErrorFormat( "It was not possible to import template '{0}'", template );
					return false;
				}

				TemplateAttribute precedent = new TemplateAttribute();
				precedent.TemplateID = templateId;
				precedent.TemplateName = templateName;

				attributes.Add( precedent );
			}

			// The template list is replaced, not merged, so templates configured before the import
			// are discarded.
			PrecedentDocuments = new TemplateAttributeCollection();
			PrecedentDocuments.Templates = attributes.ToArray();
			
			return true;
		}

		/// <summary>
		/// Export what you have to to the path specified.
		/// </summary>
		/// <param name="path">Path to which the export will be performed.</param>
		/// <param name="userinfo">User information required for access control.</param>
		/// <returns>True if the Export is successful.</returns>
		public override bool Export( string path, IUserInfo userInfo )
		{
			if( ! base.Export( path, userInfo ) )
				return false;

            // We use a Collection in preference to any templates.
            if (!String.IsNullOrEmpty(Collection))
                return true;

			// Templates are exported into a sub-folder named after the activity, for example
			// "C:\\export\\PrintDocs" for path "C:\\export" and Name "PrintDocs".
			string activityPath = string.Format( "{0}\\{1}", path, Name );

			// Assumes PrecedentDocuments and its Templates are set whenever Collection is empty,
			// which is the combination the validator requires.
			foreach( TemplateAttribute template in PrecedentDocuments.Templates )
			{
				IDocumentInfo doc = SourceObjectBroker.Broker.Obtain<IDocumentInfo>( new CMS.Business.Doc.Impl.DocumentInfoDescriptor(
						KnownDataDrivenEntities.DOCUMENT,
						template.TemplateID,
						InfoBase.INVALID_ID,
						InfoBase.INVALID_ID,
						string.Empty ) );
				
				// A template that can no longer be obtained is skipped silently and the export
				// still reports success.
				if( null != doc )
				{
					DataManagement.ExportTemplate( activityPath, doc );
				}
			}

			return true;
        }
        #endregion IPortableActivity


		#region Constructors

        public PrintNewDocumentActivityV2()
        {
            InitializeComponent();
            InitializeText();
        }

		#endregion Constructors


		public override bool IsEnabled
		{
            get { 
                // The activity is available unless this configuration key is set to false.
                return CMSConfigurationSettings.GetConfigBoolean("cms.workflow.batchprecedent.activity", true); 
            }
		}


		/// <summary>
		/// Post User Confirmation, the Method that describes what should happen for this activity.
		/// </summary>
		/// <param name="context">Context of the executing Activity.</param>
		/// <returns>ActivityExecutionStatus.Closed as this Activity does not
		/// seek any confirmation.</returns>
		protected override ActivityExecutionStatus ContinueAfterUserResolve(
			ActivityExecutionContext context )
		{
            try
            {
                // Any exception is logged and the activity closes, so a failure here ends this
                // step instead of faulting the workflow.
                return ContinueAfterUserResolveSafe(context);
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
                return ActivityExecutionStatus.Closed;
            }
		}

		/// <summary>
		/// Post User Confirmation, the Method that describes what should happen for this activity.
		/// </summary>
		/// <param name="context">Context of the executing Activity.</param>
		/// <returns>ActivityExecutionStatus.Closed as this Activity does not
		/// seek any confirmation.</returns>
		private ActivityExecutionStatus ContinueAfterUserResolveSafe(
			ActivityExecutionContext context )
		{
			// Determine who it should be done to.
			List<IUserInfo> users = this.Users;
            // With no resolved users there is nobody to ask, so the step completes at once.
            if (null == users || users.Count == 0)
				return ActivityExecutionStatus.Closed;

			WorkflowInstanceData workflowInstance = WorkflowInstanceDataManager.Instance.GetInstance(
                this.WorkflowInstanceId);

            if (null == workflowInstance)
                return ActivityExecutionStatus.Closed;

            // The Title it is tracked under is the title that is determined by checking the source object 
            // Values again. This will mean that the title might vary from that which were sent due to underlying 
            // User actions.
            List<string> tracking = new List<string>() { this.Title, this.Description };
            tracking = DocumentLibraryUtil.Instance.TextSubstitution(workflowInstance.SourceObject, tracking, null, null);
            string activityTitle = tracking[0];
            string activityDescription = tracking[1];

			// A broadcastId of -1 means a single request, tracked against the first user;
			// otherwise the broadcast is tracked against the instance owner.
			if( -1 == broadcastId )
				TrackData( new UserActionTrackData( users[0], this.Name, activityTitle, string.Format( "Requesting multiple document production for '{0}'", users[0].FriendlyName ) ) );
			else
				TrackData( new UserActionTrackData( workflowInstance.InstanceOwner, this.Name, activityTitle, string.Format( "Broadcasting request for multiple document production for '{0}' to '{1}' users.", activityTitle, this.User ) ) );

            // Generated documents are stored against this archive object; without one there is
            // nowhere to put them, so the step closes.
            IDDInfoDescriptor archiveSourceObject = CMS.Business.Workflow.SourceObjectBroker.Broker.ObtainArchiveSourceObject(workflowInstance.SourceObject, 
                workflowInstance.InstanceId);

            if (null == archiveSourceObject)
            {
                TrackData(new UserActionTrackData(workflowInstance.InstanceOwner, this.Name, activityTitle,
                    String.Format("It was not possible to determine a Document Store for '{0}'.", 
                    workflowInstance.SourceObject.Name)));
                return ActivityExecutionStatus.Closed;
            }

			// A runtime Collection takes priority over the explicit templates and is looked up for
			// this workflow instance.
			List<int> precedents = !String.IsNullOrEmpty(this.Collection) ?
                NewDocumentCollectionPersistence.Instance.Find(workflowInstance.InstanceId, this.Collection) :
                this.Precedents;

            // Assumes Find returns an empty list, not null, when the collection has no entries.
            if (precedents.Count == 0)
            {
                TrackData(new UserActionTrackData(workflowInstance.InstanceOwner, this.Name, activityTitle,
                    String.Format("It was not possible to find the template documents for '{0}'.",
                    workflowInstance.SourceObject.Name)));
                return ActivityExecutionStatus.Closed;
            }
            
            // One request is issued per user, all sharing the same template list, status and
            // folder.
            foreach (IUserInfo user in users)
			{
                IActivityRequestInfo request = new CreatePrecedentAndPrintActivityRequestInfo( UidGenerater.Instance.Next,
					activityTitle, 
					WorkflowInstanceId,
                    archiveSourceObject,
					Broadcast,
					broadcastId,
					user,
					precedents, Status, Mandatory, Folder );

				// Issue the ticket
				if( ! WorkflowInstanceDataManager.Instance.IssueRequest( this, request, activityDescription ) ) 
                    return ActivityExecutionStatus.Closed;

                // Only when OutputCollection is named is a handler attached to capture the
                // identifiers of the created documents.
                ActivityExecutionStatus executionStatus =
                    String.IsNullOrEmpty(this.OutputCollection) ?
                    this.ConfirmRequest(context, request) :
                    this.ConfirmRequest(context, request, new EventHandler<QueueEventArgs>(
                    this.DocumentsCreatedConfirmed));

                // Anything other than Executing ends the loop early, so later users get no
                // request.
                if (executionStatus != ActivityExecutionStatus.Executing)
                    return executionStatus;
			}

			return ActivityExecutionStatus.Executing;
        }

        /// <summary>
        /// The response from the document creation activity has been received. If it contains 
        /// valid document identifiers, then cache them in the output context for later use.
        /// </summary>
        /// <param name="sender">The target activity.</param>
        /// <param name="e">THe details of the queue event args.</param>
        private void DocumentsCreatedConfirmed(object sender, QueueEventArgs e)
        {
            try
            {
                ActivityExecutionContext context = sender as ActivityExecutionContext;
                WorkflowQueue queue = this.GetQueue(context, e.QueueName);

                if (null == queue)
                {
                    CMSLogger.Logger.Error("It was not possible to get the Queue " + e.QueueName);
                    context.CloseActivity();
                    return;
                }

                // The handler is detached before dequeuing so it runs only once for this queue.
                queue.QueueItemAvailable -= new EventHandler<QueueEventArgs>(this.DocumentsCreatedConfirmed);

                IActivityRequestInfo request = queue.Dequeue() as IActivityRequestInfo;
                // The queue is removed straight after the dequeue; the later RemoveQueue call on
                // the same name repeats this.
                this.RemoveQueue(context, e.QueueName);

                if (null == request)
                {
                    context.CloseActivity();
                    return;
                }
                else
                {
                    // INVALID_ID means no user is recorded for the request, in which case the
                    // instance owner is used for tracking.
                    int userId = ActivityRequestPersistence.Instance.GetRequestUserId(e.QueueName.ToString());
                    IUserInfo user = userId == InfoBase.INVALID_ID ?
                        WorkflowInstanceDataManager.Instance.GetInstanceOwner(this.WorkflowInstanceId) :
                        UserMgmtSingleton.Session.GetUserByID(userId);

                    // Can happen when the user activity was an automatic.
                    if (userId != InfoBase.INVALID_ID && user == null)
                        user = WorkflowInstanceDataManager.Instance.GetInstanceOwner(this.WorkflowInstanceId);

                    TrackData(new UserActionTrackData(user, this.Name, this.Title, "Request Confirmed."));

					// Check to see if this has been flagged for user action.
					IUserInfo assignedUser = this.AssignedUser;

					// With no assigned user, or the empty user, the step closes without saving any
					// document identifiers to OutputCollection.
					if( null == assignedUser || assignedUser.ID.Equals( UserInfo.EmptyUser.ID ) )
					{
						context.CloseActivity();
						return;
					}

					WorkflowInstanceData workflowInstance = WorkflowInstanceDataManager.Instance.GetInstance(
						this.WorkflowInstanceId );

					if( null == workflowInstance )
                    {
						context.CloseActivity();
						return;
                    }

                    // Update the collection...
                    List<IDocumentInfo> documents = request.Result as List<IDocumentInfo>;

                    // A Result that is not a List of IDocumentInfo, or is empty, leaves the output
                    // collection unchanged.
                    if (null != documents && documents.Count > 0)
                    {
                        foreach (IDocumentInfo document in documents)
                        {
                            // Saves one entry per created document under this instance and
                            // OutputCollection name, for a later activity's Collection to read.
                            NewDocumentCollectionPersistence.Instance.Save(workflowInstance.InstanceId,
                                this.OutputCollection, document.ID);
                        }
                    }
				}

				this.RemoveQueue( context, e.QueueName );
				context.CloseActivity();
			}
			catch( Exception ex )
			{
				// Errors are only logged; the activity is not closed here, so it stays open after
				// a failure.
				CMSLogger.Logger.Error( ex );
			}
		}

		/// <summary>
		/// Get the prescribed list of precedent identifiers together with those
		/// that may be built together during processing based upon the collection
		/// id value that is may or may not be specified.
		/// </summary>
		/// <returns>Along the lines of the combined list of explict identifiers
		/// and the collection ones.</returns>
		private List<int> Precedents
		{
			get
            {
				List<int> precedents = new List<int>();

				// Template IDs are returned in their configured order, duplicates included.
				foreach( TemplateAttribute template in this.PrecedentDocuments.Templates )
					precedents.Add( template.TemplateID );
				
				return precedents;
			}
		}

		private void InitializeText()
		{
			// Shows the PrecedentDocuments property under the display name "Templates".
			this.propertyDisplayNames.Add( "PrecedentDocuments", "Templates" );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.Description = this.toolboxName = "Print New Documents";
			this.Title = this.Description;
            this.Status = new DocumentStatusAttribute(-1, String.Empty);
            this.Folder = String.Empty;
		}
		#endregion

        #region Dependency Properties

        public static DependencyProperty PrecedentDocumentsProperty = System.Workflow.ComponentModel.DependencyProperty.Register("PrecedentDocuments",
            typeof(TemplateAttributeCollection), typeof(PrintNewDocumentActivityV2));

        public static DependencyProperty StatusProperty = System.Workflow.ComponentModel.DependencyProperty.Register("Status",
            typeof(DocumentStatusAttribute), typeof(PrintNewDocumentActivityV2));

        public static DependencyProperty MandatoryProperty = System.Workflow.ComponentModel.DependencyProperty.Register("Mandatory", typeof(bool),
            typeof(PrintNewDocumentActivityV2));

        public static DependencyProperty CollectionProperty = System.Workflow.ComponentModel.DependencyProperty.Register("Collection",
            typeof(string), typeof(PrintNewDocumentActivityV2));

        public static DependencyProperty OutputCollectionProperty = System.Workflow.ComponentModel.DependencyProperty.Register("OutputCollection",
            typeof(string), typeof(PrintNewDocumentActivityV2));

        public static DependencyProperty FolderProperty = System.Workflow.ComponentModel.DependencyProperty.Register("Folder",
            typeof(string), typeof(PrintNewDocumentActivityV2));

        #endregion Dependency Properties
    }

	/// <summary>
	/// Checks design-time configuration; the rules apply only once the activity has a parent.
	/// </summary>
	internal sealed class PrintNewDocumentActivityValidatorV2 : ActivityValidator
	{
		/// <summary>
		/// Validate an instance of the Activity. Only valid for the Activity.
		/// </summary>
		/// <param name="manager"></param>
		/// <param name="obj"></param>
		/// <returns></returns>
		public override ValidationErrorCollection Validate(ValidationManager manager, Object obj)
		{
			if (null == manager)
				throw new ArgumentNullException("manager");

			if (null == obj)
				throw new ArgumentNullException("obj");

			PrintNewDocumentActivityV2 activity = obj as PrintNewDocumentActivityV2;
			if (null == activity)
				throw new ArgumentException("This validator can only be used by a BatchDocumentActivity, obj");

			ValidationErrorCollection errors = base.Validate(manager, obj);

			if (null != activity.Parent)
			{
				// At least one template source is required: either a Collection or one or more
				// explicit templates.
				if( string.IsNullOrEmpty( activity.Collection ) && ( null == activity.PrecedentDocuments || activity.PrecedentDocuments.Templates == null || activity.PrecedentDocuments.Templates.Length == 0 ) )
					errors.Add( new ValidationError( string.Format( "{0} - A New Document Activity must be associated with at least one document template. This can be achieved via the Templates or Collection attributes", activity.Title ), 0 ) );

				// Both sources together are rejected, because at run time a non-empty Collection
				// would silently override the templates.
				if( ! string.IsNullOrEmpty( activity.Collection ) && null != activity.PrecedentDocuments && activity.PrecedentDocuments.Templates != null && activity.PrecedentDocuments.Templates.Length > 0 )
					errors.Add( new ValidationError( string.Format( "{0} - Please choose to idenfity the template documents by one mechanism only.", activity.Title ), 0 ) );

				// Broadcast is exclusive with Automatic, User Attribute and User Name; User Name
				// and User Attribute are also mutually exclusive.
				if (activity.Broadcast && activity.Automatic)
					errors.Add(new ValidationError(string.Format(
						"{0} - Broadcast cannot be used in conjunction with Automatic.", activity.Title), 0));

				if (activity.Broadcast && null != activity.UserAttribute && !string.IsNullOrEmpty(activity.UserAttribute.Attribute))
					errors.Add(new ValidationError(string.Format(
						"{0} - Broadcast cannot be used in conjunction with User Attribute.", activity.Title), 0));

				if (activity.Broadcast && !string.IsNullOrEmpty(activity.UserName))
					errors.Add(new ValidationError(string.Format(
						"{0} - Broadcast cannot be used in conjunction with User Name.", activity.Title), 0));

				if (!string.IsNullOrEmpty(activity.UserName) && null != activity.UserAttribute && !string.IsNullOrEmpty(activity.UserAttribute.Attribute))
					errors.Add(new ValidationError(string.Format(
						"{0} - User Attribute cannot be used in conjunction with User Name.", activity.Title), 0));
			}
			return errors;
		}
	}

}

/*
 * Defines an activity that asks users to produce a document from a chosen template with a given
 * status. The template and the status are stored in dependency properties edited in the designer.
 * Import and Export move the template to and from a folder along with the base activity data. At
 * run time the title and description are filled in from the instance's source object, the request
 * is tracked, and one CreatePrecedentActivityRequestInfo per resolved user is issued and
 * confirmed. The validator flags activities placed in a workflow that lack a template or mix
 * conflicting broadcast, automatic, user-name and user-attribute settings.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.ComponentModel.Design;
using System.Workflow.ComponentModel.Serialization;
using System.Workflow.Runtime;
using CMS.Business.DataDriven;
using CMS.Business.DataDriven.Archive;
using CMS.Business.Doc;
using CMS.Business.Doc.Impl;
using CMS.Business.Util;
using CMS.Business.Workflow;
using CMS.Business.Workflow.Requests;
using CMS.Config;
using CMS.Ui.Workflow.Editors;
using CMS.Business.User;

namespace CMS.Ui.Workflow.Activities
{
    [ActivityValidator(typeof(PrecedentActivityValidatorV2))]
    [Designer(typeof(PrecedentDesigner))]
    [ToolboxItem(typeof(ActivityToolboxItem))]
    public class PrecedentActivityV2 : AActivityV2
    {
        /// <summary>
        /// At run time a TemplateID of 0 is treated as no template; the validator uses -1 for the
        /// same check.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Editor(typeof(PrecedentSelectorTypeEditor), typeof(UITypeEditor))]
        [Category("Information")]
        [Browsable(true)]
        [Description("This is the document that will be generated.")]
        public TemplateAttribute PrecedentDocument
        {
            get
            {
                return (TemplateAttribute)base.GetValue(PrecedentDocumentProperty);
            }
            set
            {
                base.SetValue(PrecedentDocumentProperty, value);
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Editor(typeof(DocumentStatusTypeEditor), typeof(UITypeEditor))]
        [Category("Information")]
        [Browsable(true)]
        [Description("This is the status to be associated with the generated document.")]
        public DocumentStatusAttribute Status
        {
            get
            {
                return (DocumentStatusAttribute)base.GetValue(StatusProperty);
            }
            set
            {
                base.SetValue(StatusProperty, value);
            }
        }

        /// <summary>
        /// Both properties are registered against PrecedentActivityV2, so each activity instance
        /// holds its own values, and the properties above read and write through them.
        /// </summary>
        public static DependencyProperty PrecedentDocumentProperty = DependencyProperty.Register("PrecedentDocument", typeof(TemplateAttribute), typeof(PrecedentActivityV2));
        public static DependencyProperty StatusProperty = DependencyProperty.Register("Status", typeof(DocumentStatusAttribute), typeof(PrecedentActivityV2));

        [Browsable(false)]
        public override String Category
        {
            get { return "Documents"; }
        }

        [Browsable(false)]
        public override List<Type> Ancestry
        {
            get
            {
                List<Type> ancestry = base.Ancestry;
                ancestry.Add(typeof(PrecedentActivity));
                return ancestry;
            }
        }

        /// <summary>
        /// A template is imported and assigned only when the folder holds exactly one. With zero or
        /// several templates, Import succeeds and PrecedentDocument is left unchanged. A failed
        /// template import returns false.
        /// </summary>
        public override bool Import(String path, IUserInfo userInfo)
        {
            if (!base.Import(path, userInfo))
            {
                return false;
            }

            List<String> templates = DataManagement.GetTemplates(ImportPath(path));
            if (templates.Count == 1)
            {
                // May not be guaranteed first is the one we want
                Int32 templateID = -1;
                String templateName = String.Empty;

                if (!DataManagement.ImportTemplate(templates[0], ref templateID, ref templateName, userInfo))
                {
                    CMSLogger.Logger.ErrorFormat("It was not possible to import template '{0}'", templates[0]);
                    return false;
                }
                
                TemplateAttribute template = new TemplateAttribute();
                template.TemplateID = templateID;
                template.TemplateName = templateName;
                PrecedentDocument = template;
            }

            return true;
        }

        public override bool Export(String path, IUserInfo userInfo)
        {
            if (!base.Export(path, userInfo))
            {
                return false;
            }
            
            // The export target is the given path joined to the activity Name with a backslash;
            // for path out and Name doc1 it is out\doc1.
            String fullPath = String.Format("{0}\\{1}", path, Name);

            // If no template is selected or no document is found, nothing is exported, but the
            // export still succeeds.
            IDocumentInfo document = PrecedentDocument == null ? null : SourceObjectBroker.Broker.Obtain<IDocumentInfo>(new DocumentInfoDescriptor(KnownDataDrivenEntities.DOCUMENT, PrecedentDocument.TemplateID, InfoBase.INVALID_ID, InfoBase.INVALID_ID, String.Empty), null, false);
            if (document != null)
            {
                DataManagement.ExportTemplate(fullPath, document);
            }
            
            return true;
        }

        public override Boolean IsEnabled
        {
            // Passing false as the fallback means the activity is enabled only when
            // cms.workflow.precedentsingle.activity is configured true.
            get { return CMSConfigurationSettings.GetConfigBoolean("cms.workflow.precedentsingle.activity", false); }
        }
        
        /// <summary>
        /// InitializeText runs after InitializeComponent, so Description also gets the default
        /// text.
        /// </summary>
        public PrecedentActivityV2()
		{
            InitializeComponent();
			InitializeText();
        }

        protected override ActivityExecutionStatus ContinueAfterUserResolve(ActivityExecutionContext context)
        {
			try
			{
				// Any exception while issuing requests is logged, and the activity closes instead
				// of faulting.
				return ContinueAfterUserResolveSafe(context);
			}
			catch (System.Exception exception)
			{
				CMSLogger.Logger.Error(exception);
				return ActivityExecutionStatus.Closed;
			}
		}
		
		private ActivityExecutionStatus ContinueAfterUserResolveSafe(ActivityExecutionContext context)
		{
			// Attempt to locate user from instance
			List<IUserInfo> users = Users;
			// Each early exit returns Closed, so missing users, template or instance data end the
			// activity without issuing a request.
			if (users == null)
			{
				return ActivityExecutionStatus.Closed;
			}
			
            if (PrecedentDocument == null || PrecedentDocument.TemplateID == 0)
            {
                return ActivityExecutionStatus.Closed;
            }

            // Obtain this instances precedent
            WorkflowInstanceData instance = WorkflowInstanceDataManager.Instance.GetInstance(WorkflowInstanceId);
            if (instance == null)
            {
                return ActivityExecutionStatus.Closed;
            }

            // Perform string substitution on Title and Description
            List<String> substitutions = new List<String>() { Title, Description };
            // Title and Description are substituted in one call and read back by position, which
            // relies on the result keeping the input order.
            substitutions = DocumentLibraryUtil.Instance.TextSubstitution(instance.SourceObject, substitutions, null, null);
            String title = substitutions[0];
            String description = substitutions[1];

            // A broadcastId of -1 marks a single-user request, tracked against the first resolved
            // user; any other value is tracked as a broadcast against the instance owner.
            if (broadcastId == -1)
            {
                TrackData(new UserActionTrackData(users[0], Name, title, String.Format("Requesting document production for '{0}'", users[0].FriendlyName)));
            }
            else
            {
                TrackData(new UserActionTrackData(instance.InstanceOwner, Name, title, String.Format("Broadcasting request for document production for '{0}' to '{1}' users.", title, User)));
            }

            // Create the request information that will trigger processing to divert to external systems
            foreach (IUserInfo user in users)
            {
                // Each user gets a separate request with a new id from UidGenerater. All requests
                // share the title, template id, status and broadcast settings.
                IActivityRequestInfo request = new CreatePrecedentActivityRequestInfo(UidGenerater.Instance.Next, title, WorkflowInstanceId, instance.SourceObject, Broadcast, broadcastId, user, PrecedentDocument.TemplateID, Status);

                // Create a Request people can work with, this includes uploading source and creating the references
                if (!WorkflowInstanceDataManager.Instance.IssueRequest(this, request, description))
                {
                    // A failed issue ends the loop and closes the activity; requests already
                    // issued for earlier users are left as they are.
                    return ActivityExecutionStatus.Closed;
                }

                // Attempt a confirmation, if immediately succesful then proceed otherwise hold and continue later when we get a response
                ActivityExecutionStatus status = ConfirmRequest(context, request);
                // Example: with three users, if the first confirmation returns Closed, the method
                // returns at once and the other two users get no request. The activity waits only
                // if every confirmation stays Executing.
                if (status != ActivityExecutionStatus.Executing)
                {
                    return status;
                }
            }
            
            return ActivityExecutionStatus.Executing;
        }

        private void InitializeText()
		{
			// Overwrites Title and sets Description to the same default text; this is the text
			// substituted at run time unless the designer changes it.
			Title = Description = toolboxName = "Document (Single)";
		}

        /// <summary>
        /// Status starts with the values -1 and an empty string until the designer sets it.
        /// </summary>
        private void InitializeComponent()
        {
			Title = toolboxName = "Document (Single)";
            Status = new DocumentStatusAttribute(-1, String.Empty);
        }
    }

    #region Validator

	/// <summary>
	/// Runs the base activity validation first. The rule checks below apply only when the activity
	/// has a Parent, so an activity outside a workflow is not flagged by them.
	/// </summary>
	public class PrecedentActivityValidatorV2 : ActivityValidator
	{
		public override ValidationErrorCollection Validate(ValidationManager manager, Object obj)
		{
			if (manager == null)
			{
				throw new ArgumentNullException("manager");
			}
			
			if (obj == null)
			{
				throw new ArgumentNullException("obj");
			}

            PrecedentActivityV2 activity = obj as PrecedentActivityV2;
			if (activity == null)
			{
				throw new ArgumentException("This validator can only be used by the DocumentActivity", "obj");
			}

            ValidationErrorCollection validationErrors = base.Validate(manager, obj);
			if (activity.Parent != null)
			{
				// Must have a valid template to use
                if (activity.PrecedentDocument == null || activity.PrecedentDocument.TemplateID == -1)
                {
                    // Every rule here uses error number 0. The messages differ only in text, each
                    // starting with the activity title.
                    validationErrors.Add(new ValidationError(String.Format("{0} - A Document Activity must be associated with a document.", activity.Title), 0));
                }
                	
				// Broadcast cannot be used with automatic
				if (activity.Broadcast && activity.Automatic)
				{
					validationErrors.Add(new ValidationError(String.Format("{0} - Broadcast cannot be used in conjunction with Automatic.", activity.Title), 0));
				}
                
				// Broadcast cannot be used with User Attribute
				if (activity.Broadcast && (activity.UserAttribute != null && !String.IsNullOrEmpty(activity.UserAttribute.Attribute)))
				{
					validationErrors.Add(new ValidationError(String.Format("{0} - Broadcast cannot be used in conjunction with User Attribute.", activity.Title), 0));
				}
                
				// Broadcast cannot be used with User Name
                if (activity.Broadcast && !String.IsNullOrEmpty(activity.UserName))
				{
					validationErrors.Add(new ValidationError(String.Format("{0} - Broadcast cannot be used in conjunction with User Name.", activity.Title), 0));
				}
                
				// User Attribute cannot be used with User Name
				if (!String.IsNullOrEmpty(activity.UserName) && (activity.UserAttribute != null && !String.IsNullOrEmpty(activity.UserAttribute.Attribute)))
				{
					// Example: a non-empty UserName together with a non-empty
					// UserAttribute.Attribute adds this error. With Broadcast also on, the
					// user-name and user-attribute broadcast rules add two more, three in all.
					validationErrors.Add(new ValidationError(String.Format("{0} - User Attribute cannot be used in conjunction with User Name.", activity.Title), 0));
				}
            }

            return validationErrors;
		}
	}
	#endregion
}

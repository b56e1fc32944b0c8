/*
 * Removes documents from a named document collection that belongs to the workflow instance.
 * Execute makes sure the activity's user is known, and ContinueAfterUserResolve then removes the
 * template IDs configured in Templates all in one call. When no templates are configured, it asks
 * a person to choose documents, and UncollectDocumentsProvided removes each chosen document.
 * Import and Export carry the configured templates along with the workflow definition. Import
 * re-creates the templates under new IDs and rebuilds the list, and Export writes each one out.
 * The validator requires a collection name.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Compiler;
using System.Linq;
using System.Workflow.ComponentModel.Design;
using System.Collections.Generic;
using CMS.Config;
using CMS.Business;

using CMS.Business.DataDriven.Archive;

using CMS.Business.Doc;
using CMS.Business.Doc.Impl;
using System.Security;
using System.Runtime.Caching;
using CMS.Business.Util;
using System.Workflow.Runtime;
using CMS.Business.Workflow;
using CMS.Business.DataDriven;
using CMS.Business.User;
using CMS.Business.Workflow.Requests;
using CMS.Business.Case;
using CMS.Business.Workflow.Activities;
using CMS.Data.Workflow.Activities;

namespace CMS.Ui.Workflow.Activities
{
    #region UncollectDocumentActivity Class

    /// <summary>
    /// Removes documents from a named document collection of the workflow.
    /// </summary>
    [ToolboxItem(typeof(ActivityToolboxItem))]
    [ActivityValidator(typeof(UncollectDocumentActivityValidator))]
    [Designer(typeof(PrecedentDesigner))]
    public class UncollectDocumentActivity : AActivity
    {
        #region Attributes

        /// <summary>
        /// Identifies the <see cref="UncollectDocumentActivity.TemplatesProperty"/> dependency property.
        /// </summary>
        public static DependencyProperty TemplatesProperty = DependencyProperty.Register("Templates", typeof(TemplateAttributeCollection), typeof(UncollectDocumentActivity));

        #endregion

        #region Properties
        /// <summary>
        /// This is the collection of templates to be removed from the collection.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Editor(typeof(CMS.Ui.Workflow.Editors.PrecedentSelectorTypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [CategoryAttribute("Information")]
        [Browsable(true)]
        [Description("These are the templates to be removed to the Collection")]
        public TemplateAttributeCollection Templates
        {
            // Import replaces this whole collection, and Precedents reads its Templates array
            // directly.
            get { return (TemplateAttributeCollection)GetValue(TemplatesProperty); }
            set { SetValue(TemplatesProperty, value); }
        }
        /// <summary>
        /// Identifies the <see cref="UncollectDocumentActivity.CollectionProperty"/> dependency property.
        /// </summary>
        public static DependencyProperty CollectionProperty = DependencyProperty.Register("Collection", typeof(string), typeof(UncollectDocumentActivity));

        /// <summary>
        /// The collection from which the documents are to be removed.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [RefreshProperties(RefreshProperties.Repaint)]
        [Category("Information")]
        [Browsable(true)]
        [Editor(typeof(CMS.Ui.Workflow.Editors.TextTypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [Description("This is the name of the Collection.")]
        [DefaultValue("")]
        public String Collection
        {
            // Returns an empty string instead of null when no name has been set, so the validator
            // and the removal calls always get a string.
            get
            {
                Object obj = GetValue(CollectionProperty);
                return obj != null ? Convert.ToString(obj) : String.Empty;
            }
            set { SetValue(CollectionProperty, value); }
        }
        /// <summary>
        /// Gets the category.
        /// </summary>
        /// <value>The category.</value>
        [Browsable(false)]
        public override string Category
        {
            get
            {
                return "Documents";
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Returns false and stops at the first template that fails to import. Templates is
        /// replaced only after every template has imported, so on failure the old list stays.
        /// </summary>
        public override Boolean Import(String path, IUserInfo userInfo)
        {
            if (!base.Import(path, userInfo))
            {
                return false;
            }

            // import templates
            List<String> templates = DataManagement.GetTemplates(ImportPath(path));
            List<TemplateAttribute> templateAttributes = new List<TemplateAttribute>();
            foreach (String template in templates)
            {
                // ImportTemplate fills in the ID and title the template gets on import; these
                // replace the exported ones in the new collection.
                Int32 newId = -1;
                String newTitle = String.Empty;
                if (!DataManagement.ImportTemplate(template, ref newId, ref newTitle, userInfo))
                {
                    CMSLogger.Logger.ErrorFormat("It was not possible to import template '{0}'", template);
                    return false;
                }

                TemplateAttribute templateAttribute = new TemplateAttribute();
                templateAttribute.TemplateID = newId;
                templateAttribute.TemplateName = newTitle;
                templateAttributes.Add(templateAttribute);
            }

            this.Templates = new TemplateAttributeCollection();
            this.Templates.Templates = templateAttributes.ToArray();
            return true;
        }

        /// <summary>
        /// Writes each template into a subfolder named after the activity. For example, a path of
        /// "exp" and a Name of "act1" give "exp\act1". Templates that no longer exist are skipped,
        /// and the result is true once the base export succeeds.
        /// </summary>
        public override Boolean Export(String path, IUserInfo userInfo)
        {
            if (!base.Export(path, userInfo))
            {
                return false;
            }

            String p = String.Format("{0}\\{1}", path, Name);
            foreach (TemplateAttribute templateAttribute in this.Templates.Templates)
            {
                IDocumentInfo template = DocumentMgmtSessionSingleton.MasterSession.GetDocument(templateAttribute.TemplateID);
                if (template != null)
                {
                    DataManagement.ExportTemplate(p, template);
                }
            }

            return true;
        }

        #endregion

        #region constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="UncollectDocumentActivity"/> class.
        /// </summary>
        public UncollectDocumentActivity()
        {
            InitializeComponent();
        }

        #endregion

        #region IsEnabled Method

        public override bool IsEnabled
        {
            get { return CMSConfigurationSettings.GetConfigBoolean("cms.workflow.uncollectdocument.activity", true); }
        }

        #endregion

        #region SetStateActivity Overrides

        /// <summary>
        /// If the user is not yet known, the base class's user resolution runs first and later
        /// calls ContinueAfterUserResolve.
        /// </summary>
        protected override ActivityExecutionStatus Execute(ActivityExecutionContext context)
        {
            IUserInfo cUserInfo = WorkflowInstanceDataManager.Instance.GetUser(this);
            if (cUserInfo == null)
            {
                return RequestUserResolve(context);
            }
            return ContinueAfterUserResolve(context);
        }

        /// <summary>
        /// Returns Closed once the configured IDs are removed, or the wait status from
        /// ConfirmRequest when a person must choose the documents.
        /// </summary>
        protected override ActivityExecutionStatus ContinueAfterUserResolve(ActivityExecutionContext context)
        {
            IUserInfo sUserInfo = WorkflowInstanceDataManager.Instance.GetUser(this);
            if (sUserInfo == null)
            {
                CMSLogger.Logger.Error("The user is still not available");
                return ActivityExecutionStatus.Canceling;
            }

            // A missing instance record ends the activity without removing anything.
            WorkflowInstanceData data = WorkflowInstanceDataManager.Instance.GetInstance(WorkflowInstanceId);
            if (data == null)
            {
                return ActivityExecutionStatus.Closed;
            }

            List<Int32> templateTemplateIDs = Precedents;


            // if empty add dialog to get template Ids 
            if (templateTemplateIDs.Count == 0)
            {
                // With no configured templates, the user is asked to choose documents; the answer
                // reaches UncollectDocumentsProvided.
                IActivityRequestInfo request = new DocumentSelectActivityRequestInfo(UidGenerater.Instance.Next,
                    Title, WorkflowInstanceId,
                    data.SourceObject,
                    sUserInfo);

                // If the request cannot be issued, the activity closes without removing anything.
                if (!WorkflowInstanceDataManager.Instance.IssueRequest(this, request))
                {
                    return ActivityExecutionStatus.Closed;
                }

                return ConfirmRequest(context, request, new EventHandler<QueueEventArgs>(UncollectDocumentsProvided));
            }

            // we have the templates so start the remove procedure.
            TrackData(new UserActionTrackData(data.InstanceOwner, Title,
               String.Format("Removing {0} document(s) from the collection '{1}' by '{2}'.",
               templateTemplateIDs.Count, Collection, sUserInfo.FriendlyName)));

            #region remove from collection
            // All configured IDs are removed in one call. On failure a second tracking line is
            // written and the activity still closes. For example, two templates in collection "A"
            // first track "Removing 2 document(s) from the collection 'A' …".
            if (!NewDocumentCollectionPersistence.Instance.Remove(data.InstanceId, Collection, templateTemplateIDs))
            {
                TrackData(new UserActionTrackData(data.InstanceOwner, Title,
                    String.Format("    An unexpected problem occurred while attempting to remove the documents.",
                    templateTemplateIDs.Count)));
            }
            #endregion


            return ActivityExecutionStatus.Closed;
        }

        /// <summary>
        /// Queue callback for the document choice. The activity closes on every path, and a missing
        /// or empty selection removes nothing.
        /// </summary>
        private void UncollectDocumentsProvided(object sender, QueueEventArgs e)
        {
            ActivityExecutionContext context = sender as ActivityExecutionContext;
            WorkflowQueue queue = this.GetQueue(context, e.QueueName);
            if (queue == null)
            {
                CMSLogger.Logger.Error("It was not possible to get the Queue " + e.QueueName);
                context.CloseActivity();
                return;
            }

            WorkflowInstanceData data = WorkflowInstanceDataManager.Instance.GetInstance(WorkflowInstanceId);
            if (data == null)
            {
                context.CloseActivity();
                return;
            }

            IActivityRequestInfo result = queue.Dequeue() as IActivityRequestInfo;
            if (result == null)
            {
                context.CloseActivity();
                return;
            }

            // The answer is a list of documents; each is removed by its ID, one call per document,
            // and the results are not checked.
            List<IDocumentInfo> templates = result.Result as List<IDocumentInfo>;
            if (templates == null || templates.Count == 0)
            {
                context.CloseActivity();
                return;
            }

            foreach (IDocumentInfo template in templates)
            {
                NewDocumentCollectionPersistence.Instance.Remove(data.InstanceId, Collection, template.ID);
            }

            context.CloseActivity();
        }

        /// <summary>
        /// Builds a fresh list of the configured template IDs, in order; for example, templates
        /// with IDs 12 and 40 give [12, 40]. It needs Templates to be non-null, which the
        /// constructor ensures.
        /// </summary>
        private List<Int32> Precedents
        {
            get
            {
                List<Int32> templates = new List<Int32>();
                foreach (TemplateAttribute t in this.Templates.Templates)
                {
                    templates.Add(t.TemplateID);
                }
                return templates;
            }
        }

        private IDDInfoDescriptor GetArchiveCompatibableSourceObject(IDDInfoDescriptor sourceObject)
        {
            if (sourceObject is DocumentInfoDescriptor)
            {
                IDocumentInfo documentInfo = DocumentMgmtSessionSingleton.MasterSession.GetDocument(sourceObject.ID);
                if (documentInfo == null)
                {
                    return null;
                }

                IDDInfoDescriptor clientInfo = WorkflowUtil.Instance.ClientSession.GetClientDescriptor(documentInfo.InfoID);
                if (clientInfo != null)
                {
                    return clientInfo;
                }

                return WorkflowUtil.Instance.CaseSession.GetCaseDescriptorById(documentInfo.InfoID);
            }

            return sourceObject;
        }


        #endregion

        #region InitializeComponent

        /// <summary>
        /// Sets the display name and starts with an empty template collection, so Precedents finds
        /// no IDs and the activity asks for documents at runtime.
        /// </summary>
        private void InitializeComponent()
        {
            this.Title = toolboxName = "Uncollect Documents";
            this.Templates = new TemplateAttributeCollection();
        }



        #endregion
    }

    #endregion

    #region UncollectDocumentActivityValidator Class

    /// <summary>
    /// Validator that requires a collection name once the activity sits inside a parent, on top of
    /// the base validation.
    /// </summary>
    internal sealed class UncollectDocumentActivityValidator : ActivityValidator
    {
        #region Methods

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

            UncollectDocumentActivity activity = obj as UncollectDocumentActivity;
            if (activity == null)
            {
                throw new ArgumentException("This validator can only be used by a BatchDocumentActivity, obj");
            }

            // call base validation
            ValidationErrorCollection errors = base.Validate(manager, obj);

            // A lone activity without a parent is not checked for a collection name.
            if (activity.Parent != null)
            {
                if (String.IsNullOrEmpty(activity.Collection))
                {
                    errors.Add(new ValidationError(String.Format("{0} - Please provide a Collection name for these templates", activity.Title), 0));
                }
            }


            return errors;
        }

        #endregion
    }

    #endregion

}

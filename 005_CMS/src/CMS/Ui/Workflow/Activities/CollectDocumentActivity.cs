/*
 * Defines a workflow activity that adds documents to a named collection on the running workflow
 * instance, plus a validator for it. When run, the activity first makes sure a user is known. It
 * then branches on its configured templates. With template IDs, it saves them straight to the
 * collection and closes. With none, it issues a document-select request to the user and waits for
 * the reply in CollectDocumentsProvided, which saves each returned document. Import and Export
 * carry the template files along with the workflow definition. The validator flags a missing
 * Collection name only for activities that have a parent.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Runtime.Serialization.Formatters.Binary;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.ComponentModel.Design;
using System.Workflow.ComponentModel.Serialization;
using System.Workflow.Runtime;

using Aspose.Words;

using CMS.Business.Case;
using CMS.Business.Client;
using CMS.Business.DataDriven;
using CMS.Business.Diary;
using CMS.Business.Doc;
using CMS.Business.Doc.Impl;
using CMS.Business.Util;
using CMS.Business.User;
using CMS.Config;
using CMS.Data.Workflow.Activities;
using CMS.Business.Workflow;
using CMS.Business.Workflow.Requests;
using CMS.Business.Workflow.Activities;

using CMS.Ui.Workflow.Editors;

#endregion

namespace CMS.Ui.Workflow.Activities
{
    #region CollectDocumentActivity

    /// <summary>
    /// Designer-visible activity whose whole configuration (template list, target collection name
    /// and Mandatory flag) lives in workflow dependency properties, so the designer serializes it
    /// with the workflow.
    /// </summary>
    [ToolboxItem(typeof(ActivityToolboxItem))]
    [ActivityValidator(typeof(CollectDocumentActivityValidator))]
    [Designer(typeof(PrecedentDesigner))]
    public class CollectDocumentActivity : AActivity
    {
        #region Dependency Properties

        /// <summary>
        /// Backs Templates; the stored TemplateAttributeCollection keeps its template ID and name
        /// pairs in an inner Templates array.
        /// </summary>
        public static DependencyProperty TemplatesProperty = DependencyProperty.Register("Templates", typeof(TemplateAttributeCollection), typeof(CollectDocumentActivity));

        public static DependencyProperty CollectionProperty = DependencyProperty.Register("Collection", typeof(string), typeof(CollectDocumentActivity));

        /// <summary>
        /// Registered with DependencyPropertyOptions.Metadata, so Mandatory is a metadata property
        /// of the workflow definition rather than an instance value.
        /// </summary>
        public static readonly DependencyProperty MandatoryProperty = DependencyProperty.Register("Mandatory", typeof(bool), typeof(CollectDocumentActivity), new System.Workflow.ComponentModel.PropertyMetadata(System.Workflow.ComponentModel.DependencyPropertyOptions.Metadata));

        #endregion

        /// <summary>
        /// Content serialization makes the designer write out the collection's contents rather than
        /// a reference to it.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Editor(typeof(PrecedentSelectorTypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [Category("Information")]
        [Browsable(true)]
        [Description("These are the templates to be added to the Collection")]
        public TemplateAttributeCollection Templates
        {
            get
            {
                return (TemplateAttributeCollection)this.GetValue(TemplatesProperty);
            }
            set
            {
                this.SetValue(TemplatesProperty, value);
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [RefreshProperties(RefreshProperties.Repaint)]
        [Category("Information")]
        [Browsable(true)]
        [Editor(typeof(TextTypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [Description("This is the name of the Collection.")]
        [DefaultValue("")]
        public string Collection
        {
            get
            {
                object val = this.GetValue(CollectionProperty);
                // An unset value reads back as an empty string, so the validator's IsNullOrEmpty
                // check catches both unset and blank names.
                return val == null ? string.Empty : Convert.ToString(val);
            }
            set
            {
                this.SetValue(CollectionProperty, value);
            }
        }

        [RefreshProperties(RefreshProperties.Repaint)]
        [Category("Information")]
        [Browsable(true)]
        [Description("This indicates whether or not it is mandatory for the User to collect at least one document.")]
        [DefaultValue("")]
        public bool Mandatory
        {
            get
            {
                object val = this.GetValue(MandatoryProperty);
                // An unset value reads as false, so the user is not forced to pick a document
                // unless this was set.
                return !(val == null) && Convert.ToBoolean(val);
            }
            set
            {
                this.SetValue(MandatoryProperty, value);
            }
        }

        #region Activity Members

        [Browsable(false)]
        public override string Category
        {
            // Places the activity in the Documents group of the toolbox.
            get { return "Documents"; }
        }

        #endregion

        #region AActivity Overrides

        /// <summary>
        /// Runs the base import first and stops if it fails. It then imports every template file
        /// found under this activity's import path, taking the new ID and name that ImportTemplate
        /// hands back by ref. A single failed template returns false and leaves Templates
        /// untouched, because the list is only assigned after the loop. On success Templates is
        /// replaced outright, so the newly imported IDs supersede any earlier ones.
        /// </summary>
        public override bool Import(string path, IUserInfo userInfo)
        {
            if (!base.Import(path, userInfo)) return false;

            List<string> templates = DataManagement.GetTemplates(ImportPath(path));
            List<TemplateAttribute> attrs = new List<TemplateAttribute>();

            foreach (string file in templates)
            {
                // Starting values that ImportTemplate overwrites through the ref parameters when
                // it succeeds.
                int templateId = -1;
                string templateName = string.Empty;
                if (!DataManagement.ImportTemplate(file, ref templateId, ref templateName, userInfo))
                {
                    CMSLogger.Logger.ErrorFormat("It was not possible to import template '{0}'", file);
                    return false;
                }

                TemplateAttribute attr = new TemplateAttribute();
                attr.TemplateID = templateId;
                attr.TemplateName = templateName;
                attrs.Add(attr);
            }

            Templates = new TemplateAttributeCollection();
            Templates.Templates = attrs.ToArray();

            return true;
        }

        /// <summary>
        /// Writes each configured template's document into a folder named after this activity under
        /// path; for example, path "out" and Name "collect1" give "out\collect1". Templates whose
        /// document is not found in the master session are skipped, and the method still returns
        /// true.
        /// </summary>
        public override bool Export(string path, IUserInfo userInfo)
        {
            if (!base.Export(path, userInfo)) return false;
            string location = string.Format(@"{0}\{1}", path, this.Name);

            foreach (TemplateAttribute attr in this.Templates.Templates)
            {
                IDocumentInfo document = DocumentMgmtSessionSingleton.MasterSession.GetDocument(attr.TemplateID);
                if (document != null)
                {
                    DataManagement.ExportTemplate(location, document);
                }
            }

            return true;
        }

        #endregion

        #region Constructor(s)

        /// <summary>
        /// Default Constructor, initializes the attributes to default values.
        /// </summary>
        public CollectDocumentActivity()
        {
            // Sets the default title and an empty template collection.
            InitializeComponent();
        }

        #endregion

        public override bool IsEnabled
        {
            get
            {
                // Enabled unless the configuration key is set to false; the default is true,
                // unlike the conflict-check activity.
                return CMSConfigurationSettings.GetConfigBoolean("cms.workflow.collectdocument.activity", true);
            }
        }

        /// <summary>
        /// Defers to RequestUserResolve when no user is yet known for this activity; otherwise it
        /// continues directly in ContinueAfterUserResolve.
        /// </summary>
        protected override ActivityExecutionStatus Execute(ActivityExecutionContext context)
        {
            IUserInfo user = WorkflowInstanceDataManager.Instance.GetUser(this);
            if (user == null)
            {
                return RequestUserResolve(context);
            }
            return ContinueAfterUserResolve(context);
        }

        /// <summary>
        /// Reads the user again because this path is also reached after resolution, and a user that
        /// is still missing cancels the activity. A missing instance record closes the activity
        /// without logging anything.
        /// </summary>
        protected override ActivityExecutionStatus ContinueAfterUserResolve(ActivityExecutionContext context)
        {
            IUserInfo user = WorkflowInstanceDataManager.Instance.GetUser(this);
            if (user == null)
            {
                CMSLogger.Logger.Error("The user is still not available");
                return ActivityExecutionStatus.Canceling;
            }

            WorkflowInstanceData instanceData = WorkflowInstanceDataManager.Instance.GetInstance(this.WorkflowInstanceId);
            if (instanceData == null)
            {
                return ActivityExecutionStatus.Closed;
            }

            // Precedents yields an empty list when Templates is null, so an unconfigured activity
            // takes the interactive branch.
            List<int> templates = this.Precedents;
            if (templates.Count == 0)
            {
                #region No Templates, Request User Provides

                // Mandatory travels with the request so the selection step knows whether at least
                // one document is required.
                IActivityRequestInfo request = new DocumentSelectActivityRequestInfo(UidGenerater.Instance.Next,
                                                                                     this.Title,
                                                                                     this.WorkflowInstanceId, 
                                                                                     instanceData.SourceObject,  
                                                                                     user, this.Mandatory);

                // Issue the request
                if (!WorkflowInstanceDataManager.Instance.IssueRequest(this, request))
                {
                    // If the request cannot be issued, the activity closes without waiting, so
                    // nothing is collected.
                    return ActivityExecutionStatus.Closed;
                }
                

                // Setup the Requests processor (responder) as a callback
                return this.ConfirmRequest(context, request, new EventHandler<QueueEventArgs>(CollectDocumentsProvided));

                #endregion
            }
            else
            {
                #region Templates available, automatically generate documents from them

                // Tracks the count before saving; two template IDs into collection "Letters" read
                // "Adding 2 document(s) to the collection 'Letters' by" followed by the user's
                // friendly name.
                this.TrackData(new UserActionTrackData(instanceData.InstanceOwner,
                                                       this.Title,
                                                       string.Format("Adding {0} document(s) to the collection '{1}' by '{2}'.", templates.Count, Collection, user.FriendlyName)));

                // Add the documents to the appropriate collection
                if (!NewDocumentCollectionPersistence.Instance.Save(instanceData.InstanceId, this.Collection, templates))
                {
                    // A failed save is only tracked; the activity still closes normally rather
                    // than cancelling.
                    this.TrackData(new UserActionTrackData(instanceData.InstanceOwner,
                                        this.Title,
                                        string.Format("    An unexpected problem occurred while attempting to add the documents.", templates.Count)));
                }

                return ActivityExecutionStatus.Closed;

                #endregion
            }
        }

        #region Request Handler

        /// <summary>
        /// Callback registered through ConfirmRequest that handles the user's reply from the
        /// workflow queue. Every exit path calls CloseActivity, so the waiting activity completes
        /// whether the queue, instance, request or result is missing.
        /// </summary>
        private void CollectDocumentsProvided(object sender, QueueEventArgs e)
        {
            ActivityExecutionContext context = sender as ActivityExecutionContext;
            WorkflowQueue queue = GetQueue(context, e.QueueName);
            if (queue == null)
            {
                CMSLogger.Logger.Error("It was not possible to get the Queue " + e.QueueName);
                context.CloseActivity();
                return;
            }

            WorkflowInstanceData instanceData = WorkflowInstanceDataManager.Instance.GetInstance(this.WorkflowInstanceId);
            if (instanceData == null)
            {
                context.CloseActivity();
                return;
            }

            IActivityRequestInfo request = queue.Dequeue() as IActivityRequestInfo;
            if (request == null)
            {
                context.CloseActivity();
                return;
            }

            // The reply's Result must be a List<IDocumentInfo>; any other type, null or an empty
            // list closes the activity without saving anything.
            List<IDocumentInfo> doucmentsProvided = request.Result as List<IDocumentInfo>;
            if (doucmentsProvided == null || doucmentsProvided.Count == 0)
            {
                context.CloseActivity();
                return;
            }

            // Each document is saved separately by its ID, and the individual save results are not
            // checked.
            foreach (IDocumentInfo doc in doucmentsProvided)
            {
                NewDocumentCollectionPersistence.Instance.Save(instanceData.InstanceId, this.Collection, doc.ID);
            }
            context.CloseActivity();
        }

        #endregion

        #region Location Initialization

        /// <summary>
        /// Flattens Templates into template IDs in their configured order. It returns an empty
        /// list, never null, when Templates or its inner array is null.
        /// </summary>
        private List<int> Precedents
        {
            get
            {
                List<int> ids = new List<int>();
                if (this.Templates == null || this.Templates.Templates == null)
                {
                    return ids;
                }
                foreach (TemplateAttribute ta in this.Templates.Templates)
                {
                    ids.Add(ta.TemplateID);
                }
                return ids;
            }
        }

        #endregion

        #region Helpers

        /// <summary>
        /// Maps a document descriptor to the client descriptor for the document's InfoID, falling
        /// back to the case descriptor with that ID; any other descriptor is returned unchanged.
        /// Returns null when the document cannot be loaded from the master session.
        /// </summary>
        private IDDInfoDescriptor GetArchiveCompatibableSourceObject(IDDInfoDescriptor sourceObject)
        {
            #region If a Document, make sure that the Client or Case is the referenced by the source object

            if (sourceObject is DocumentInfoDescriptor)
            {
                IDocumentInfo doc = DocumentMgmtSessionSingleton.MasterSession.GetDocument(sourceObject.ID);
                if (doc == null)
                {
                    return null;
                }

                IDDInfoDescriptor desc = WorkflowUtil.Instance.ClientSession.GetClientDescriptor(doc.InfoID);
                if (desc != null)
                {
                    return desc;
                }

                return WorkflowUtil.Instance.CaseSession.GetCaseDescriptorById(doc.InfoID);
            }

            #endregion

            return sourceObject;
        }

        #endregion

        /// <summary>
        /// Gives Templates an empty collection so the designer editor and Precedents start from a
        /// non-null value.
        /// </summary>
        private void InitializeComponent()
        {
            this.Title = this.toolboxName = "Collect Documents";
            this.Templates = new TemplateAttributeCollection();
        }
    }

    #endregion

    #region CollectDocumentActivityValidator

    /// <summary>
    /// Design-time validator attached to the activity through the ActivityValidator attribute.
    /// </summary>
    internal sealed class CollectDocumentActivityValidator : System.Workflow.ComponentModel.Compiler.ActivityValidator
    {
        public override System.Workflow.ComponentModel.Compiler.ValidationErrorCollection Validate(System.Workflow.ComponentModel.Compiler.ValidationManager manager, object obj)
        {
            if (manager == null)
            {
                throw new ArgumentNullException("manager");
            }

            if (obj == null)
            {
                throw new ArgumentNullException("obj");
            }

            CollectDocumentActivity activity = obj as CollectDocumentActivity;
            if (activity == null)
            {
                throw new ArgumentException("This validator can only be used by a BatchDocumentActivity, obj");
            }

            // Base validation runs first so its errors are kept and extended here.
            System.Workflow.ComponentModel.Compiler.ValidationErrorCollection errors = base.Validate(manager, obj);

            // Collection is checked only when the activity sits inside a parent activity.
            if (activity.Parent != null)
            {
                #region Validate Collection

                if (string.IsNullOrEmpty(activity.Collection))
                {
                    // The message is prefixed with the activity title so the user can tell which
                    // activity in the workflow is at fault.
                    errors.Add(new System.Workflow.ComponentModel.Compiler.ValidationError(string.Format("{0} - Please provide a Collection name for these templates", activity.Title), 0));
                }

                #endregion
            }
            return errors;
        }
    }

    #endregion
}

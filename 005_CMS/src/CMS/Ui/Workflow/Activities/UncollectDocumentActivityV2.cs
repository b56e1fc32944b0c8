/*
 * Defines a workflow activity that removes documents from a collection of the workflow instance,
 * and moves its template list in and out of files. When templates are configured, their IDs are
 * removed in one call. When none are configured, each resolved user gets a document-selection
 * request, and the chosen documents are removed in the queue callback. Import and Export map the
 * template list to and from files under a given path through DataManagement. Exceptions during
 * execution are logged and end with the activity closed.
 */
using CMS.Ui.Workflow.Editors;

namespace CMS.Ui.Workflow.Activities
{
    using System;
    using System.Collections.Generic;
    using System.Windows.Forms;
    using System.Workflow.ComponentModel;
    using System.Workflow.ComponentModel.Design;
    using System.Workflow.ComponentModel.Compiler;
    using System.Drawing.Design;
    using System.Workflow.Runtime;

    using CMS.Business.Util;
    using CMS.Business.DataDriven;
    using CMS.Business.Workflow;
    using CMS.Business.Workflow.Requests;
    using CMS.Business.User;
    using CMS.Business.Doc;
    using CMS.Business.Doc.Impl;
    using CMS.Business.Workflow.Activities;
    using CMS.Business.DataDriven.Archive;
    using CMS.Config;

    using System.ComponentModel;

    using CMS.Data.Workflow.Activities;

    [ToolboxItem(typeof(ActivityToolboxItem))]
    [ActivityValidator(typeof(UncollectDocumentActivityValidatorV2))]
    [Designer(typeof(PrecedentDesigner))]
    public class UncollectDocumentActivityV2 : ADocumentActivityV2
    {
        #region Constructors

        /// <summary>
        ///  Standard constructor
        /// </summary>

        public UncollectDocumentActivityV2()
        {
            InitializeComponent();
        }

        #endregion Constructors

        #region UI Attributes

        /// <summary>
        /// Returns the activity category
        /// </summary>
        [Browsable(false)]
        public override string Category => "Collections;Documents";

        #endregion UI Attributes

        #region Dependency Property Holders

        /// <summary>
        /// Gets and sets uncollect Documents
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Editor(typeof(PrecedentSelectorTypeEditor), typeof(UITypeEditor))]
        [Category("Information")]
        [Browsable(true)]
        [Description("These are the templates to be removed to the Collection")]
        public TemplateAttributeCollection Templates
        {
            // InitializeComponent starts this as a new collection, and Import replaces it
            // wholesale.
            get => ((TemplateAttributeCollection)(GetValue(TemplatesProperty)));
            set => SetValue(TemplatesProperty, value);
        }

        // DependencyProperty Declarations
        public static DependencyProperty TemplatesProperty = DependencyProperty.Register("Templates", typeof(TemplateAttributeCollection), typeof(UncollectDocumentActivityV2));

        #endregion

        #region UI Properties

        [Browsable(false)]
        public override List<Type> Ancestry
        {
            get
            {
                var ret = base.Ancestry;
                // Adds the earlier UncollectDocumentActivity type to the ancestry list returned by
                // the base.
                ret.Add(typeof(UncollectDocumentActivity));
                return ret;
            }
        }

        #endregion UI Properties

        #region Conversion Support

        /// <summary>
        /// Override Import path for specific imports
        /// </summary>
        public override bool Import(string path, IUserInfo userInfo)
        {
            // Base import runs first; if it fails, templates are never touched.
            if (!base.Import(path, userInfo))
            {
                return false;
            }

            // Each template file under this activity's import path is imported, and its assigned
            // ID and name are recorded. The first failure logs and returns false, with Templates
            // not yet replaced.
            var templates = DataManagement.GetTemplates(ImportPath(path));
            var attrs = new List<TemplateAttribute>();
            foreach (var fullname in templates)
            {
                // ImportTemplate fills id and name through ref; -1 and an empty string are only
                // their starting values.
                int id = -1;
                string name = string.Empty;
                if (!DataManagement.ImportTemplate(fullname, ref id, ref name, userInfo))
                {
                    CMSLogger.Logger.ErrorFormat("It was not possible to import template '{0}'", fullname);
                    return false;
                }
                var ta = new TemplateAttribute();
                ta.TemplateID = id;
                ta.TemplateName = name;
                attrs.Add(ta);
            }
            // The collection is replaced rather than merged, so templates configured before the
            // import are dropped.
            Templates = new TemplateAttributeCollection();
            Templates.Templates = attrs.ToArray();

            return true;
        }

        /// <summary>
        /// Override Export path for specific exports
        /// </summary>
        public override bool Export(string path, IUserInfo userInfo)
        {
            if (!base.Export(path, userInfo))
            {
                return false;
            }

            // Templates are written under path\Name, a subpath named after this activity.
            var fullPath = string.Format("{0}\\{1}", path, Name);
            foreach (var ta in Templates.Templates)
            {
                // Each template is fetched as a DOCUMENT entity by its ID. A template that can no
                // longer be obtained is skipped, and Export still returns true.
                var template = SourceObjectBroker.Broker.Obtain<IDocumentInfo>(new DocumentInfoDescriptor(KnownDataDrivenEntities.DOCUMENT, ta.TemplateID, InfoBase.INVALID_ID, InfoBase.INVALID_ID, string.Empty), null, false);
                if (template != null)
                {
                    DataManagement.ExportTemplate(fullPath, template);
                }
            }

            return true;
        }

        #endregion Conversion Support

        #region Validation

        /// <summary>
        /// Returns true if it In Ui Enabled
        /// </summary>
        public override bool IsEnabled => CMSConfigurationSettings.GetConfigBoolean("cms.workflow.uncollectdocument.activity", true);

        #endregion Validation

        #region Execution

        /// <summary>
        /// Continues processing has the users identified for role
        /// </summary>
        /// <param name="context"></param>
        protected override ActivityExecutionStatus ContinueAfterUserResolve(ActivityExecutionContext context)
        {
            // Runs the real work inside a guard, so any exception is logged and the activity
            // reports Closed.
            try
            {
                return ContinueAfterUserResolveSafe(context);
            }
            catch (Exception exp)
            {
                CMSLogger.Logger.Error(exp);
                return ActivityExecutionStatus.Closed;
            }
        }

        /// <summary>
        /// Continues processing has the users identified for role
        /// </summary>
        /// <param name="context"></param>
        private ActivityExecutionStatus ContinueAfterUserResolveSafe(ActivityExecutionContext context)
        {
            var uinfos = Users;
            // With no resolved users, the activity closes without removing anything.
            if (uinfos == null || uinfos.Count == 0)
            {
                return ActivityExecutionStatus.Closed;
            }

            // get data driven document
            var wInfo = WorkflowInstanceDataManager.Instance.GetInstance(WorkflowInstanceId);
            if (wInfo == null)
            {
                return ActivityExecutionStatus.Closed;
            }

            // Title and Description go through text substitution together. Index 0 becomes the
            // subject and index 1 the request description.
            var directives = new List<string>() { Title, Description };
            directives = DocumentLibraryUtil.Instance.TextSubstitution(wInfo.SourceObject, directives);
            var subject = directives[0];
            var descr = directives[1];

            // find precedents
            var wids = Precedents;
            // Despite the name, wids holds template IDs taken from Templates. With none
            // configured, every resolved user is asked to pick the documents.
            if (wids.Count == 0)
            {
                // One request goes to each user. The loop stops at the first request that cannot
                // be issued or whose confirmed status is not Executing, returns that status, and
                // later users are not asked.
                foreach (var uinfo in uinfos)
                {
                    var record = new DocumentSelectActivityRequestInfo(UidGenerater.Instance.Next, subject,
                        WorkflowInstanceId, wInfo.SourceObject, Broadcast, broadcastId, uinfo, false);
                    if (!WorkflowInstanceDataManager.Instance.IssueRequest(this, record, descr))
                    {
                        return ActivityExecutionStatus.Closed;
                    }
                    var executionStatus = ConfirmRequest(context, record, UncollectDocumentsProvided);
                    if (executionStatus != ActivityExecutionStatus.Executing)
                    {
                        return executionStatus;
                    }
                }

                // All requests are pending, so the activity stays Executing until
                // UncollectDocumentsProvided closes it.
                return ActivityExecutionStatus.Executing;
            }

            // Records the removal with its count; for example, 3 IDs give "Removing 3 document(s)
            // from the collection ...". A false result from the single Remove call only adds a
            // tracking line, and the activity still closes.
            TrackData(new UserActionTrackData(wInfo.InstanceOwner, Name, subject, string.Format("Removing {0} document(s) from the collection '{1}'.", wids.Count, Collection)));
            var success = NewDocumentCollectionPersistence.Instance.Remove(wInfo.InstanceId, Collection, wids);
            if(!success)
            {
                TrackData(new UserActionTrackData(wInfo.InstanceOwner, Name, subject, string.Format("    An unexpected problem occurred while attempting to remove the documents.", wids.Count)));
            }

            return ActivityExecutionStatus.Closed;
        }

        /// <summary>
        /// User documents provided on attribute
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void UncollectDocumentsProvided(object sender, QueueEventArgs e)
        {
            // Callback for a document-selection answer. It removes every returned document from
            // the collection by ID and then closes the activity.
            try
            {
                var context = sender as ActivityExecutionContext;
                var wQueue = GetQueue(context, e.QueueName);
                if (wQueue == null)
                {
                    CMSLogger.Logger.Error("It was not possible to get the Queue " + e.QueueName);
                    context.CloseActivity();
                    return;
                }

                var wInfo = WorkflowInstanceDataManager.Instance.GetInstance(WorkflowInstanceId);
                if (wInfo == null)
                {
                    context.CloseActivity();
                    return;
                }

                // get result
                var record = wQueue.Dequeue() as IActivityRequestInfo;
                if (record == null)
                {
                    context.CloseActivity();
                    return;
                }
                
                // Result must be a non-empty List<IDocumentInfo>; an empty selection closes with
                // nothing removed. Removal is done one document at a time, and the result of each
                // Remove call is not checked.
                var wids = record.Result as List<IDocumentInfo>;
                if (wids == null || wids.Count == 0)
                {
                    context.CloseActivity();
                    return;
                }

                // remove all
                foreach (var wid in wids)
                { 
                    NewDocumentCollectionPersistence.Instance.Remove(wInfo.InstanceId, Collection, wid.ID);
                }

                // close completely
                context.CloseActivity();
            }
            catch (Exception exp)
            {
                CMSLogger.Logger.Error(exp);
                (sender as ActivityExecutionContext)?.CloseActivity();
            }
        }

        #endregion Execution

        /// <summary>
        /// Gets the IDs of all templates
        /// </summary>
        private List<int> Precedents
        {
            // Builds a new list of the configured template IDs on every read. An empty Templates
            // collection gives an empty list, which sends execution down the request path.
            get
            {
                var precs = new List<int>();
                foreach (var template in Templates.Templates)
                {
                    precs.Add(template.TemplateID);
                }
                return precs;
            }
        }

        #region Instance

        /// <summary>
        /// Class Initializer
        /// </summary>
        private void InitializeComponent()
        {
            Title = toolboxName = "Uncollect Documents";
            Templates = new TemplateAttributeCollection();
        }

        #endregion Instance
    }
}

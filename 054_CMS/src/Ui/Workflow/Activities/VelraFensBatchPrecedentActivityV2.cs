/*
 * Defines a workflow step that asks one or more users to produce a batch of documents from a list
 * of templates held in PrecedentDocuments. A Collection name may be set in place of that list, and
 * then Import and Export leave the templates alone. When the step resumes after its users are
 * resolved, it builds one request per user and issues it through WorkflowInstanceDataManager. The
 * request carries the substituted title, the template names and the status, folder and flag
 * settings. If OutputCollection is named, DocumentsCreatedConfirmed later receives the finished
 * request, saves the IDs of the created documents under the workflow instance, and closes the
 * step.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Design;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.ComponentModel.Serialization;
using System.Workflow.Runtime;
using CMS.Business.User;
using CMS.Business.Util;
using CMS.Business.Doc;
using CMS.Business.Doc.Impl;
using CMS.Business.DataDriven;
using CMS.Business.DataDriven.Archive;
using CMS.Config;
using CMS.Business.Workflow;
using CMS.Business.Workflow.Requests;
using CMS.Data.Workflow;
using CMS.Data.Workflow.Activities;
using CMS.Ui.Workflow.Editors;


namespace CMS.Ui.Workflow.Activities
{
    /// <summary>
    /// These attributes connect the step to its designer theme, its toolbox entry and
    /// VelraFensBatchPrecedentValidatorV2, which checks its settings when the workflow is
    /// validated.
    /// </summary>
    [Designer(typeof(VelraFensPrecedentDesigner))]
    [ToolboxItem(typeof(ActivityToolboxItem))]
    [ActivityValidator(typeof(VelraFensBatchPrecedentValidatorV2))]
    public class VelraFensBatchPrecedentActivityV2 : AActivityV2
    {

        #region Dependancy Properties
        /// <summary>
        /// Each dependency property backs the public property of the same name through GetValue and
        /// SetValue, so the workflow designer and runtime store and serialize the values.
        /// </summary>
        public static DependencyProperty PrecedentDocumentsProperty = DependencyProperty.Register("PrecedentDocuments", typeof(TemplateAttributeCollection), typeof(VelraFensBatchPrecedentActivityV2));
        public static DependencyProperty StatusProperty = DependencyProperty.Register("Status", typeof(DocumentStatusAttribute), typeof(VelraFensBatchPrecedentActivityV2));
        public static DependencyProperty MandatoryProperty = DependencyProperty.Register("Mandatory", typeof(bool), typeof(VelraFensBatchPrecedentActivityV2));
        public static DependencyProperty CollectionProperty = DependencyProperty.Register("Collection", typeof(String), typeof(VelraFensBatchPrecedentActivityV2));
        public static DependencyProperty OutputCollectionProperty = DependencyProperty.Register("OutputCollection", typeof(String), typeof(VelraFensBatchPrecedentActivityV2));
        public static DependencyProperty FolderProperty = DependencyProperty.Register("Folder", typeof(String), typeof(VelraFensBatchPrecedentActivityV2));
        public static DependencyProperty PromptProperty = DependencyProperty.Register("Prompt", typeof(bool), typeof(VelraFensBatchPrecedentActivityV2), new PropertyMetadata(true));
        public static DependencyProperty ReplaceUnmatchedProperty = DependencyProperty.Register("ReplaceUnmatched", typeof(bool), typeof(VelraFensBatchPrecedentActivityV2));
        /// <summary>
        /// CheckedOut and Open are registered with a default of true, so each request is passed
        /// true for both unless the designer changes them.
        /// </summary>
        public static DependencyProperty CheckedOutProperty = DependencyProperty.Register("CheckedOut", typeof(bool), typeof(VelraFensBatchPrecedentActivityV2), new PropertyMetadata(true));
        public static DependencyProperty OpenProperty = DependencyProperty.Register("Open", typeof(bool), typeof(VelraFensBatchPrecedentActivityV2), new PropertyMetadata(true));
        #endregion

        #region Browse Properties

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Editor(typeof(VelraFensSelectorTypeEditor), typeof(UITypeEditor))]
        [Category("Information")]
        [Browsable(true)]
        [Description("These are the documents that will be generated.")]
        public TemplateAttributeCollection PrecedentDocuments
        {
            get { return (TemplateAttributeCollection)this.GetValue(PrecedentDocumentsProperty); }
            set { this.SetValue(PrecedentDocumentsProperty, value); }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Editor(typeof(DocumentStatusTypeEditor), typeof(UITypeEditor))]
        [Category("Information")]
        [Browsable(true)]
        [Description("This is the status to be associated with the generated documents.")]
        public DocumentStatusAttribute Status
        {
            get { return (DocumentStatusAttribute)this.GetValue(StatusProperty); }
            set { this.SetValue(StatusProperty, value); }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [RefreshProperties(RefreshProperties.Repaint)]
        [Category("Information")]
        [Browsable(true)]
        [Description("This indicates whether or not it is mandatory to create all documents.")]
        [DefaultValue("")]
        public bool Mandatory
        {
            // Mandatory is passed unchanged into every request; a null stored value reads as true.
            get
            {
                object result = this.GetValue(MandatoryProperty);
                return (result == null) ? true : (bool)result;
            }
            set
            {
                this.SetValue(MandatoryProperty, value);
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [RefreshProperties(RefreshProperties.Repaint)]
        [Category("Automation")]
        [Description("This indicates whether or not a user will be prompted before the document is generated.")]
        [DefaultValue(true)]
        public bool Prompt
        {
            get
            {
                object result = this.GetValue(PromptProperty);
                return true;
            }
            set
            {
                this.SetValue(PromptProperty, value);
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [RefreshProperties(RefreshProperties.Repaint)]
        [Category("Automation")]
        [Browsable(true)]
        [Description("This indicates whether or not a user will be prompted before the document is generated.")]
        [DefaultValue("")]
        public bool ReplaceUnmatched
        {
            get
            {
                object result = this.GetValue(ReplaceUnmatchedProperty);
                return (result == null) ? true : (bool)result;
            }
            set
            {
                this.SetValue(ReplaceUnmatchedProperty, value);
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [RefreshProperties(RefreshProperties.Repaint)]
        [Category("Automation")]
        [Browsable(true)]
        [Description("This determines the Checked status of the document once generated.")]
        [DefaultValue(true)]
        public bool CheckedOut
        {
            get
            {
                object result = this.GetValue(CheckedOutProperty);
                return (result == null) ? true : (bool)result;
            }
            set
            {
                this.SetValue(CheckedOutProperty, value);
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [RefreshProperties(RefreshProperties.Repaint)]
        [Category("Automation")]
        [Browsable(true)]
        [Description("This determines the document should be opened after creation.")]
        [DefaultValue(true)]
        public bool Open
        {
            get
            {
                object result = this.GetValue(OpenProperty);
                return (result == null) ? true : (bool)result;
            }
            set
            {
                this.SetValue(OpenProperty, value);
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [RefreshProperties(RefreshProperties.Repaint)]
        [Category("Information")]
        [Browsable(true)]
        [Editor(typeof(TextTypeEditor), typeof(UITypeEditor))]
        [Description("This can be used to define the runtime collection that should be used, rather than the explicit Templates, to identify the documents to be created.")]
        [DefaultValue("")]
        public string Collection
        {
            // An unset value reads as an empty string, never null, so String.IsNullOrEmpty is the
            // test that Import, Export and the validator use to decide whether Collection replaces
            // the template list.
            get { object result = this.GetValue(CollectionProperty); return (result != null) ? System.Convert.ToString(result) : string.Empty; }
            set { this.SetValue(CollectionProperty, value); }
        }

        /// <summary>
        /// When this name is blank, requests are confirmed without a handler and nothing is
        /// recorded. When it is set, DocumentsCreatedConfirmed saves each created document ID under
        /// this name for the workflow instance.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [RefreshProperties(RefreshProperties.Repaint)]
        [Category("Information")]
        [Browsable(true)]
        [Editor(typeof(TextTypeEditor), typeof(UITypeEditor))]
        [Description("This defines the Collection that may be used to reference to documents that were generated by this Activity.")]
        [DefaultValue("")]
        public string OutputCollection
        {
            get { object result = this.GetValue(OutputCollectionProperty); return (result != null) ? System.Convert.ToString(result) : string.Empty; }
            set { this.SetValue(OutputCollectionProperty, value); }
        }

        /// <summary>
        /// The folder name is passed as given into every request; an unset value reads as an empty
        /// string.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [RefreshProperties(RefreshProperties.Repaint)]
        [Category("Information")]
        [Browsable(true)]
        [Editor(typeof(TextTypeEditor), typeof(UITypeEditor))]
        [Description("Use this to specify the folder that should be used to store the documents. If left blank, or a folder with this name does not exist then it will be defaulted to the first folder available.")]
        [DefaultValue("")]
        public string Folder
        {
            get { object result = this.GetValue(FolderProperty); return (result != null) ? System.Convert.ToString(result) : string.Empty; }
            set { this.SetValue(FolderProperty, value); }
        }
        #endregion
        /// <summary>
        /// Places the step in the Documents group and hides the property from the property grid.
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
        /// Appends this type to the list returned by the base getter, so the last entry is always
        /// this class.
        /// </summary>
        [Browsable(false)]
        public override List<System.Type> Ancestry
        {
            get
            {
                List<System.Type> ancestry = base.Ancestry;
                ancestry.Add(typeof(VelraFensBatchPrecedentActivityV2));
                return ancestry;
            }
        }

        /// <summary>
        /// Runs the base import first and stops on its failure. It then rebuilds PrecedentDocuments
        /// from the template files found in this activity's import folder.
        /// </summary>
        public override bool Import(string path, IUserInfo userInfo)
        {
            if (!base.Import(path, userInfo))
            {
                return false;
            }

            // A step driven by Collection has no templates of its own, so the base result is
            // enough.
            if (!String.IsNullOrEmpty(this.Collection))
            {
                return true;
            }

            List<string> templNames = DataManagement.GetTemplates(base.ImportPath(path));
            List<TemplateAttribute> templates = new List<TemplateAttribute>();
            foreach (string templateName in templNames)
            {

                int templateId = -1;
                string templateDescr = string.Empty;
                // Each template is imported and yields a new ID and description. A single failure
                // returns false at once, and PrecedentDocuments keeps its old value because it is
                // only replaced after the loop.
                if (!DataManagement.ImportTemplate(templateName, ref templateId, ref templateDescr, userInfo))
                {
                    CMSLogger.Logger.ErrorFormat("It was not possible to import template '{0}'", templateName);
                    return false;
                }

                // The imported description becomes the template name; the ID is the one assigned
                // by this import.
                TemplateAttribute newTemplate = new TemplateAttribute();
                newTemplate.TemplateID = templateId;
                newTemplate.TemplateName = templateDescr;
                templates.Add(newTemplate);
            }

            this.PrecedentDocuments = new TemplateAttributeCollection();
            this.PrecedentDocuments.Templates = templates.ToArray();
            return true;
        }

        /// <summary>
        /// Mirrors Import: runs the base export, then writes each template document into a folder
        /// named after the activity, unless Collection is set.
        /// </summary>
        public override bool Export(string path, IUserInfo userInfo)
        {
            if (!base.Export(path, userInfo))
            {
                return false;
            }

            if (!String.IsNullOrEmpty(this.Collection))
            {
                return true;
            }

            // For example, a path of "C:\exp" and a step named "step1" give "C:\exp\step1".
            string exportPath = string.Format("{0}\\{1}", path, this.Name);
            foreach (TemplateAttribute templ in this.PrecedentDocuments.Templates)
            {
                // Each template ID is looked up as a document entity with the other IDs invalid.
                // Templates that cannot be obtained are skipped, and the method still returns
                // true.
                IDocumentInfo doc = SourceObjectBroker.Broker.Obtain<IDocumentInfo>(new DocumentInfoDescriptor(KnownDataDrivenEntities.DOCUMENT, templ.TemplateID, InfoBase.INVALID_ID, InfoBase.INVALID_ID, string.Empty), null, false);
                if (null != doc)
                {
                    DataManagement.ExportTemplate(exportPath, doc);
                }
            }

            return true;
        }

        /// <summary>
        /// InitializeComponent runs first; InitializeText then sets Title again, fills Description
        /// with the same text and registers the display name for PrecedentDocuments.
        /// </summary>
        public VelraFensBatchPrecedentActivityV2()
        {
            this.InitializeComponent();
            this.InitializeText();
        }

        #region INonCoreActivityV2 members
        public override bool IsEnabled
        {
            get
            {
                // The step is reported disabled unless the "cms.velrafens.enabled" setting is
                // present and true.
                return CMSConfigurationSettings.GetConfigBoolean("cms.velrafens.enabled",
                                                                 false);
            }
        }
        #endregion

        /// <summary>
        /// Any exception from the real work is logged and not rethrown, so the step ends as Closed
        /// instead of leaving the call with an error.
        /// </summary>
        protected override ActivityExecutionStatus ContinueAfterUserResolve(ActivityExecutionContext context)
        {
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
        /// Returns Executing only when a request was issued for every user and each confirmation
        /// left the step executing. No users, no instance data, no document store, no templates or
        /// a failed IssueRequest all close the step. Any confirmation status other than Executing
        /// is returned unchanged.
        /// </summary>
        ActivityExecutionStatus ContinueAfterUserResolveSafe(ActivityExecutionContext context)
        {
            List<IUserInfo> users = base.Users;
            if (null == users || 0 == users.Count)
            {
                return ActivityExecutionStatus.Closed;
            }

            WorkflowInstanceData wfInst = WorkflowInstanceDataManager.Instance.GetInstance(base.WorkflowInstanceId);
            if (null == wfInst)
            {
                return ActivityExecutionStatus.Closed;
            }

            // Title and Description are substituted in one call against the instance's source
            // object. The code then reads index 0 as the title and index 1 as the description, so
            // that order must be kept.
            List<string> templatedStringList = new List<string>(new string[] {
                                                                                   this.Title,
                                                                                   this.Description });
            templatedStringList = DocumentLibraryUtil.Instance.TextSubstitution(wfInst.SourceObject, templatedStringList, null, null);
            string requestTitle = templatedStringList[0];
            string requestDescription = templatedStringList[1];


            // A broadcastId of -1 means a single request, tracked against the first user. Any
            // other value is tracked as a broadcast under the instance owner.
            if (-1 == this.broadcastId)
            {
                base.TrackData(new UserActionTrackData(users[0], this.Name, requestTitle, string.Format("Requesting multiple document production for '{0}'", users[0].FriendlyName)));
            }
            else
            {
                base.TrackData(new UserActionTrackData(wfInst.InstanceOwner, this.Name, requestTitle, string.Format("Broadcasting request for multiple document production for '{0}' to '{1}' users.", requestTitle, this.User)));
            }

            // The archive source object for this instance is the store the documents go into;
            // without it nothing is requested.
            IDDInfoDescriptor targetSo = SourceObjectBroker.Broker.ObtainArchiveSourceObject(wfInst.SourceObject, wfInst.InstanceId);
            if (null == targetSo)
            {
                base.TrackData(new UserActionTrackData(wfInst.InstanceOwner, this.Name, requestTitle, string.Format("It was not possible to determine a Document Store for '{0}'.", wfInst.SourceObject.Name)));
                return ActivityExecutionStatus.Closed;
            }

            // Only template names go into the requests; the template IDs in PrecedentDocuments are
            // not passed.
            List<string> templs = new List<string>();

            TemplateAttribute[] tmp = this.PrecedentDocuments.Templates;
            foreach (TemplateAttribute ta in tmp)
            {
                templs.Add(ta.TemplateName);
            }

            if (0 == templs.Count)
            {
                base.TrackData(new UserActionTrackData(wfInst.InstanceOwner, this.Name, requestTitle, string.Format("It was not possible to find the template documents for '{0}'.", wfInst.SourceObject.Name)));
                return ActivityExecutionStatus.Closed;
            }

            // Each user gets a separate request with a fresh ID from UidGenerater. For three
            // users, three requests are issued in turn, and the loop stops at the first that fails
            // or does not return Executing.
            foreach (IUserInfo requestUser in users)
            {
                IActivityRequestInfo req = new VelraFensPrecedentActivityRequestInfo(UidGenerater.Instance.Next,
                                                                            requestTitle,
                                                                            base.WorkflowInstanceId,
                                                                            targetSo,
                                                                            this.Broadcast,
                                                                            this.broadcastId,
                                                                            requestUser,
                                                                            templs,
                                                                            this.Status,
                                                                            this.Mandatory,
                                                                            this.Folder,
                                                                            this.CheckedOut,
                                                                            this.Open);
                if (!WorkflowInstanceDataManager.Instance.IssueRequest(this, req, requestDescription))
                {
                    return ActivityExecutionStatus.Closed;
                }

                // With no OutputCollection there is nothing to record, so the plain confirmation
                // is used. Otherwise DocumentsCreatedConfirmed is attached to receive the
                // completed request from its queue.
                ActivityExecutionStatus result = string.IsNullOrWhiteSpace(OutputCollection) ? ConfirmRequest(context, req) : base.ConfirmRequest(context, req, DocumentsCreatedConfirmed);
                if (result != ActivityExecutionStatus.Executing)
                {
                    return result;
                }
            }
            return ActivityExecutionStatus.Executing;
        }

        /// <summary>
        /// Handles the arrival of a completed request on its queue. It tracks the confirmation
        /// against the requesting user, then records the created documents in OutputCollection and
        /// closes the activity; each failure path closes it as well.
        /// </summary>
        void DocumentsCreatedConfirmed(object sender, QueueEventArgs e)
        {
            ActivityExecutionContext context = sender as ActivityExecutionContext;
            WorkflowQueue queue = base.GetQueue(context, e.QueueName);
            if (null == queue)
            {
                CMSLogger.Logger.Error("It was not possible to get the Queue " + e.QueueName);
                context.CloseActivity();
                return;
            }

            // The handler detaches before dequeuing, so it runs once for this queue. The queue is
            // removed after its single item is taken.
            queue.QueueItemAvailable -= DocumentsCreatedConfirmed;
            IActivityRequestInfo actReq = queue.Dequeue() as IActivityRequestInfo;
            base.RemoveQueue(context, e.QueueName);

            if (null == actReq)
            {
                context.CloseActivity();
                return;
            }

            // The user is resolved from the persisted request. An invalid ID goes straight to the
            // instance owner, and a valid ID that no longer matches a user also falls back to the
            // owner.
            int userId = ActivityRequestPersistence.Instance.GetRequestUserId(e.QueueName.ToString());
            IUserInfo user = (userId == InfoBase.INVALID_ID)
                                 ? WorkflowInstanceDataManager.Instance.GetInstanceOwner(base.WorkflowInstanceId)
                                 : UserMgmtSingleton.Session.GetUserByID(userId);

            if (userId != InfoBase.INVALID_ID && null == user)
            {
                user = WorkflowInstanceDataManager.Instance.GetInstanceOwner(base.WorkflowInstanceId);
            }

            base.TrackData(new UserActionTrackData(user, this.Name, this.Title, string.Format("Request Confirmed.")));

            // With no assigned user, or only the empty placeholder user, the step closes without
            // saving any documents.
            IUserInfo user2 = base.AssignedUser;
            if (null == user2 || user2.ID == UserInfo.EmptyUser.ID)
            {
                context.CloseActivity();
                return;
            }

            WorkflowInstanceData wfInst = WorkflowInstanceDataManager.Instance.GetInstance(base.WorkflowInstanceId);
            if (null == wfInst)
            {
                context.CloseActivity();
                return;
            }

            // Add the documents to the output collection.
            List<IDocumentInfo> docs = actReq.Result as List<IDocumentInfo>;
            // The request result is expected to be a list of documents. Each one's ID is saved
            // under the instance ID and the OutputCollection name; a missing or empty list saves
            // nothing, but the step still closes.
            if (null != docs && 0 < docs.Count)
            {
                foreach (IDocumentInfo doc in docs)
                {
                    NewDocumentCollectionPersistence.Instance.Save(wfInst.InstanceId, this.OutputCollection, doc.ID);
                }
            }

            base.RemoveQueue(context, e.QueueName);
            context.CloseActivity();
        }
        #region Private Methods / Properties

        private List<int> Precedents
        {
            get
            {
                List<int> precedentDocIds = new List<int>();
                TemplateAttribute[] tmp = this.PrecedentDocuments.Templates;
                foreach (TemplateAttribute ta in tmp)
                {
                    precedentDocIds.Add(ta.TemplateID);
                }
                return precedentDocIds;
            }
        }
        /// <summary>
        /// Sets the shared default text for Title, Description and the toolbox name. It also maps
        /// PrecedentDocuments to the display name "Templates" in the property grid.
        /// </summary>
        private void InitializeText()
        {
            this.Title = this.toolboxName = this.Description = "Laser Forms";

            propertyDisplayNames.Add("PrecedentDocuments", "Templates");
        }
        #endregion

        /// <summary>
        /// Sets the design-time defaults: an empty Folder and Prompt set to true. Title and
        /// toolboxName are set here and again by InitializeText.
        /// </summary>
        private void InitializeComponent()
        {
            this.Title = this.toolboxName = "Laser Forms";
            this.Folder = string.Empty;
            this.Prompt = true;
        }
    }
}

using System;
using System.Collections.Generic;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.ComponentModel.Design;
using System.Workflow.ComponentModel.Serialization;
using System.Workflow.ComponentModel;
using System.ComponentModel;

using CMS.Business.Workflow;
using CMS.Business.Workflow.Activities;
using CMS.Business.Workflow.Requests;
using CMS.Business.Util;
using CMS.Business.User;
using CMS.Config;
using C = CMS.Business.Doc;
using CMS.Ui.Workflow.Editors;
using System.Workflow.Runtime;
using System.Workflow.Runtime.Tracking;
using System.IO;

namespace CMS.Ui.Workflow.Activities
{
    /// <summary>
    /// Request for the creation/updation of a single document
    /// </summary>
    [ToolboxItem(typeof(ActivityToolboxItem))]
    [ActivityValidator(typeof(PrecedentActivityValidator))]
    [Designer(typeof(PrecedentDesigner))]
    public class PrecedentActivity : AActivity
    {
        #region Document Template

        /// <remarks>Dependency Property for the current template</remarks>
        public static DependencyProperty PrecedentDocumentProperty = DependencyProperty.Register("PrecedentDocument", typeof(TemplateAttribute), typeof(PrecedentActivity));

        /// <summary>
        /// Gets or sets the <see cref="TemplateAttribute"/> value for the current property.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Editor(typeof(PrecedentSelectorTypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [Category("Information")]
        [Browsable(true)]
        [Description("This is the document that will be generated.")]
        public TemplateAttribute PrecedentDocument
        {
            get
            {
                return (TemplateAttribute)GetValue(PrecedentDocumentProperty);
            }
            set
            {
                SetValue(PrecedentDocumentProperty, value);
            }
        }

        #endregion

        #region Status

        /// <summary>
        /// <see cref="DependencyProperty"/> for the status
        /// </summary>
        public static DependencyProperty StatusProperty = DependencyProperty.Register("Status", typeof(DocumentStatusAttribute), typeof(PrecedentActivity));

        /// <summary>
        /// Gets or sets the <see cref="DocumentStatusAttribute"/>
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Editor(typeof(DocumentStatusTypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [Category("Information")]
        [Browsable(true)]
        [Description("This is the status to be associated with the generated document.")]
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

        #endregion

        #region Category

        /// <summary>
        /// Gets the category
        /// </summary>
        [Browsable(false)]
        public override string Category
        {
            get
            {
                return "Documents";
            }
        }

        #endregion

        #region Public Methods

        #region Import

        /// <summary>
        /// Imports this instance from the specified path
        /// </summary>
        /// <param name="path">The path to be imported from</param>
        /// <param name="userInfo">The user performing the import</param>
        /// <returns>True if the import was successfully completed, false otherwise</returns>
        public override bool Import(string path, IUserInfo userInfo)
        {
            if (!base.Import(path, userInfo))
            {
                return false;
            }

            // Only a single found template is imported; zero or several leave PrecedentDocument as
            // it was and still return true.
            List<string> templates = DataManagement.GetTemplates(ImportPath(path));

            if (templates.Count == 1)
            {
                int templateId = -1;
                string templateName = string.Empty;

                // The ref arguments receive the id and name of the imported template, which
                // replace the stored template reference.
                if (!DataManagement.ImportTemplate(templates[0], ref templateId, ref templateName, userInfo))
                {
                    CMSLogger.Logger.ErrorFormat("It was not possible to import template '{0}'", templates[0]);
                    return false;
                }

                TemplateAttribute va = new TemplateAttribute();
                va.TemplateID = templateId;
                va.TemplateName = templateName;
                PrecedentDocument = va;
            }

            return true;
        }
        #endregion

        #region Export

        /// <summary>
        /// Exports this instance to the specified path
        /// </summary>
        /// <param name="path">The path to export to</param>
        /// <param name="userInfo">The user performing the export</param>
        /// <returns>True if the export was successfully completed, false otherwise</returns>
        public override bool Export(string path, IUserInfo userInfo)
        {
            if (!base.Export(path, userInfo))
            {
                return false;
            }

            // Example: path C:\exp and Name precedent1 give C:\exp\precedent1.
            string destination = string.Format(@"{0}\{1}", path, this.Name);

            // Without a PrecedentDocument nothing is exported; when no document is found for the id
            // nothing is exported either, yet true is still returned.
            if (PrecedentDocument == null)
            {
                return true;
            }

            C.IDocumentInfo templateInstance = C.DocumentMgmtSessionSingleton.MasterSession.GetDocument(PrecedentDocument.TemplateID);
            if (templateInstance != null)
            {
                DataManagement.ExportTemplate(destination, templateInstance);
            }

            return true;
        }

        #endregion

        #endregion

        #region Properties

        public override bool IsEnabled
        {
            get
            {
                // Off unless configuration enables it, unlike the parallel branch, whose default
                // is on.
                return CMSConfigurationSettings.GetConfigBoolean("cms.workflow.precedentsingle.activity", false);
            }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="PrecedentActivity"/> class
        /// </summary>
        public PrecedentActivity()
        {
            InitializeComponent();
            InitializeText();
        }

        #endregion

        #region Execute

        /// <summary>
        /// Executes the activity
        /// </summary>
        /// <param name="context">The execution context</param>
        /// <returns>The execution status of this activity</returns>
        protected override ActivityExecutionStatus Execute(ActivityExecutionContext context)
        {
            IUserInfo data = WorkflowInstanceDataManager.Instance.GetUser(this);
            // With no user known yet, execution first asks for one to be resolved and continues
            // later in ContinueAfterUserResolve.
            return data == null ?
                RequestUserResolve(context) : ContinueAfterUserResolve(context);
        }

        #endregion

        #region ContineAfterUserResolve

        /// <summary>
        /// Continues the activity execution after the user has been resolved
        /// </summary>
        /// <param name="context">The execution context</param>
        /// <remarks>The base class must always be called last at any point in the inherited implementation of the method</remarks>
        /// <returns>The execution status of this activity</returns>
        protected override ActivityExecutionStatus ContinueAfterUserResolve(ActivityExecutionContext context)
        {
            IUserInfo user = WorkflowInstanceDataManager.Instance.GetUser(this);

            if (user == null)
            {
                CMSLogger.Logger.Error("The user is still not available");
                return ActivityExecutionStatus.Canceling;
            }

            // No template or an id of 0 finishes the activity with no request issued.
            if (PrecedentDocument == null || PrecedentDocument.TemplateID == 0)
            {
                return ActivityExecutionStatus.Closed;
            }

            WorkflowInstanceData instanceData = WorkflowInstanceDataManager.Instance.GetInstance(WorkflowInstanceId);
            if (instanceData == null)
            {
                return ActivityExecutionStatus.Closed;
            }

            TrackData(new UserActionTrackData(instanceData.InstanceOwner, Title, string.Format("Requesting single document production of '{0}' for '{1}'.", Path.GetFileName(PrecedentDocument.TemplateName), user.FriendlyName)));

            // Each request gets a new id from UidGenerater and carries the chosen template and the
            // document status.
            IActivityRequestInfo requestInfo = new CreatePrecedentActivityRequestInfo(UidGenerater.Instance.Next, Title, WorkflowInstanceId, instanceData.SourceObject, user, PrecedentDocument.TemplateID, Status);

            // A request that cannot be issued cancels the activity instead of leaving it waiting
            // for a confirmation.
            if (!WorkflowInstanceDataManager.Instance.IssueRequest(this, requestInfo))
            {
                return ActivityExecutionStatus.Canceling;
            }

            return ConfirmRequest(context, requestInfo);
        }

        #endregion

        #region Serialization

        /// <summary>
        /// In this method we must invoke a set to all our properties (after their declaration above) so in the end time 
        /// the properties values (possibly changed by the user thru the designer) are serialized into the XOML file.
        /// </summary>
        private void InitializeText()
        {
            // Runs after InitializeComponent, so the description also gets the toolbox name.
            this.Description = this.toolboxName = this.Title = "Document (Single)";
        }


        /// <summary>
        /// Initializes the title and the status
        /// </summary>
        private void InitializeComponent()
        {
            this.Title = this.toolboxName = "Document (Single)";
            this.Status = new DocumentStatusAttribute(-1, string.Empty);
        }
        #endregion
    }
}

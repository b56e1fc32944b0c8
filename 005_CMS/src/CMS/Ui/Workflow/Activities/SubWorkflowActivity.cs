/*
 * Defines a workflow activity that starts another workflow template for the same source object,
 * plus its designer, validator and colour theme. The selected template is held as a
 * TemplateAttribute and resolved to a document through SubWorkflow, which Import, Export,
 * IsSupported and execution all use. At run time the activity resolves the acting user. It then
 * checks a per-template start counter kept on the root workflow instance against a configured
 * threshold. If the limit is not reached it starts the sub workflow. With Wait set, the parent
 * stays Executing until an item arrives on the sub workflow's queue, which SubWorkflowCompleted
 * consumes before closing the activity.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Design;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.Runtime;
using CMS.Business.Doc;
using CMS.Business.DataDriven;
using CMS.Business.DataDriven.Archive;
using CMS.Business.Search;
using CMS.Business.Security;
using CMS.Business.User;
using CMS.Business.Util;
using CMS.Business.Workflow;
using CMS.Business.Workflow.Activities;
using CMS.Config;
using CMS.Ui.Search;
using CMS.Ui.Workflow.Editors;

namespace CMS.Ui.Workflow.Activities
{
    /// <summary>
    /// Workflow activity that launches the template named by Workflow, either waiting for it to
    /// finish or starting it and moving on.
    /// </summary>
    [Designer(typeof(SubWorkflowDesigner))]
    [ToolboxItem(typeof(ActivityToolboxItem))]
    [ActivityValidator(typeof(SubWorkflowActivityValidator))]
    public class SubWorkflowActivity : AActivity
    {
        #region String Constants
        /// <summary>
        /// Key pattern for the start counter in the root instance's attributes, e.g. template ID 42
        /// gives "Subworkflow.Threshold.42".
        /// </summary>
        private static string SUBWORKFLOW_THRESHOLD_ATTRIBUTE = "Subworkflow.Threshold.{0}";
        #endregion

        #region Dependency Properties

        public static DependencyProperty WorkflowProperty
            = DependencyProperty.Register("Workflow", typeof(TemplateAttribute), typeof(SubWorkflowActivity));

        /// <summary>
        /// Stored as metadata, so the value is fixed by the workflow definition rather than
        /// changing per run.
        /// </summary>
        public static readonly DependencyProperty WaitProperty
            = DependencyProperty.Register("Wait", typeof(bool), typeof(SubWorkflowActivity),
                new PropertyMetadata(DependencyPropertyOptions.Metadata));


        #endregion


        #region Properties
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Editor(typeof(WorkflowSelectorTypeEditor), typeof(UITypeEditor))]
        [Category("Information")]
        [Browsable(true)]
        [Description("This is the workflow template that will be executed.")]
        public TemplateAttribute Workflow
        {
            get
            {
                return (TemplateAttribute)base.GetValue(WorkflowProperty);
            }
            set
            {
                base.SetValue(WorkflowProperty, value);
            }
        }

        [RefreshProperties(RefreshProperties.Repaint)]
        [Category("Information")]
        [Browsable(true)]
        [Description("This indicates whether or not the workflow should wait until the Sub Workflow completes")]
        [DefaultValue("")]
        public bool Wait
        {
            get
            {
                return (bool)base.GetValue(WaitProperty);
            }
            set
            {
                base.SetValue(WaitProperty, value);
            }
        }

        /// <summary>
        /// Resolves the chosen template through the master document session. It returns null when
        /// no template is chosen or the ID is -1.
        /// </summary>
        public override IDocumentInfo SubWorkflow
        {
            get
            {
                if (this.Workflow == null || this.Workflow.TemplateID == -1)
                {
                    return null;
                }
                return DocumentMgmtSessionSingleton.MasterSession.GetDocument(this.Workflow.TemplateID);
            }
        }

        [Browsable(false)]
        public override string Category
        {
            get
            {
                return "Workflow";
            }
        }
        #endregion

        #region Overrides

        /// <summary>
        /// Imports the sub workflow definition saved under the export path joined with the activity
        /// name. On success it rewrites the ID and name on the existing Workflow object in place,
        /// so Workflow must already be set.
        /// </summary>
        public override bool Import(string path, IUserInfo userInfo)
        {
            if (!base.Import(path, userInfo))
            {
                return false;
            }
            string workflowDef = string.Format(@"{0}\{1}", path, this.Name);
            string filename = DataManagement.GetWorkflowFilename(workflowDef);
            if (string.IsNullOrEmpty(filename))
            {
                CMSLogger.Logger.ErrorFormat("Failed to import '{0}'", this.Name);
                return false;
            }
            IDocumentInfo importedWorkflow = null;
            // The current TemplateID is passed in, and importedWorkflow is filled by reference
            // when the import succeeds.
            if (!DataManagement.ImportWorkflow(workflowDef, this.Workflow.TemplateID, ref importedWorkflow, userInfo))
            {
                IDocumentInfo subworkflow = this.SubWorkflow;
                CMSLogger.Logger.ErrorFormat("It was not possible to import template '{0}'",
                    subworkflow != null ? subworkflow.Name : this.Name);
                return false;
            }
            Workflow.TemplateID = importedWorkflow.ID;
            Workflow.TemplateName = importedWorkflow.Name;
            return true;
        }

		public override bool Export(string path, IUserInfo userInfo)
		{
            if (!base.Export(path, userInfo))
            {
                return false;
            }
            string workflowDef = string.Format(@"{0}\{1}", path, this.Name);
            IDocumentInfo subworkflow = this.SubWorkflow;
            // Unlike a missing report in RunReportActivity, an unresolved sub workflow makes the
            // export fail.
            return (subworkflow != null ? DataManagement.ExportWorkflow(workflowDef, subworkflow, userInfo) : false);
		}

        public override bool IsEnabled
        {
            get
            {
                return CMS.Config.CMSConfigurationSettings.GetConfigBoolean("cms.workflow.subworkflow.activity", true);
            }
        }

        /// <summary>
        /// Support depends on the chosen sub workflow's document, which is checked against the
        /// source object by the activity session; messages collects the reasons.
        /// </summary>
        public override bool IsSupported(IDDInfoDescriptor sourceObject, ref List<string> messages)
        {
            return WorkflowUtil.Instance.ActivitySession.IsSupported(sourceObject, this.SubWorkflow, ref messages);
        }

        #endregion

        #region C'Tors
        public SubWorkflowActivity()
        {
            InitializeComponent();
        }
        #endregion

        #region Execution

        /// <summary>
        /// With no user yet, resolution is requested and the work continues later in
        /// ContinueAfterUserResolve; otherwise that method runs straight away.
        /// </summary>
        protected override ActivityExecutionStatus Execute(ActivityExecutionContext context)
        {
            // Determine which user takes this activity initially
            IUserInfo currentUser = WorkflowInstanceDataManager.Instance.GetUser(this);
            return (currentUser == null ? RequestUserResolve(context) : ContinueAfterUserResolve(context));
        }

        /// <summary>
        /// Runs once a user is known. A missing user, instance or template cancels the activity.
        /// Reaching the threshold closes it without starting anything, so the parent workflow
        /// carries on.
        /// </summary>
        protected override ActivityExecutionStatus ContinueAfterUserResolve(ActivityExecutionContext context)
        {
            IUserInfo currentUser = WorkflowInstanceDataManager.Instance.GetUser(this);
            if (currentUser == null)
            {
                CMSLogger.Logger.Error("The user is still not available");
                return ActivityExecutionStatus.Canceling;
            }

            // Get the Workflow Instance
            WorkflowInstanceData instance = WorkflowInstanceDataManager.Instance.GetInstance(this.WorkflowInstanceId);
            if (instance == null)
            {
                return ActivityExecutionStatus.Canceling;
            }

            IDocumentInfo subworkflowInfo = this.SubWorkflow;
            if (subworkflowInfo == null)
            {
                return ActivityExecutionStatus.Canceling;
            }

            // Checking the threshold also increments the stored counter, so every attempt counts,
            // including the one that goes over the limit.
            if (this.ExceedsSubworkflowCount(subworkflowInfo))
            {
                TrackData(new UserActionTrackData(currentUser, Title,
                    string.Format("The consecutive subworkflow threshold for '{0}' has been reached.", subworkflowInfo.Name)));
                return ActivityExecutionStatus.Closed;
            }

            TrackData(new UserActionTrackData(currentUser, Title,
                string.Format("Starting Sub Workflow '{0}' for '{1}'.",
                FileSystemLayer.GetFileNameWithoutExtension(subworkflowInfo.Name), currentUser.FriendlyName)));
            if (this.Wait)
            {
                // In this branch, the parent's instance ID is the first argument to
                // WorkflowEngine.Start.
                WorkflowInstanceData subworkflowInstance = WorkflowEngine.Instance.Start(
                    instance.InstanceId, instance.SourceObject, currentUser, instance.Users, subworkflowInfo, new List<string>());
                TrackData(new UserActionTrackData(currentUser, Title,
                    string.Format("Waiting for '{0}' to Complete.", Workflow.TemplateName)));

                WorkflowQueue queue = GetQueue(context, subworkflowInstance.QueueName);
                // An item may already be waiting if the sub workflow finished before this point.
                // It is consumed right away, because a handler attached afterwards would not see
                // it.
                if (queue.Count > 0)
                {
                    queue.Dequeue();
                    RemoveQueue(context, subworkflowInstance.QueueName);
                    TrackData(new UserActionTrackData(currentUser, Title,
                        string.Format("'{0}' has Completed.", Workflow.TemplateName)));
                    return ActivityExecutionStatus.Closed;
                }
                // Returning Executing keeps the parent workflow on this activity until
                // SubWorkflowCompleted closes it.
                queue.QueueItemAvailable += new EventHandler<QueueEventArgs>(this.SubWorkflowCompleted);
                return ActivityExecutionStatus.Executing;
            }

            // Without Wait, Start is called without the parent's instance ID, and the activity
            // closes straight away.
            WorkflowInstanceData subworkflowInstanceInfo = WorkflowEngine.Instance.Start(
                instance.SourceObject, currentUser, instance.Users, subworkflowInfo, new List<string>());

            return ActivityExecutionStatus.Closed;
        }

        /// <summary>
        /// Handles the sub workflow's completion item. It dequeues it, removes the queue, records
        /// completion and closes the activity. A missing queue also closes the activity, after
        /// logging.
        /// </summary>
        protected void SubWorkflowCompleted(object sender, QueueEventArgs e)
        {
            ActivityExecutionContext context = sender as ActivityExecutionContext;

            WorkflowQueue queue = GetQueue(context, e.QueueName);
            if (queue == null)
            {
                CMSLogger.Logger.Error("It was not possible to get the Queue " + e.QueueName);
                context.CloseActivity();
                return;
            }

            queue.Dequeue();
            RemoveQueue(context, e.QueueName);

            IUserInfo currentUser = WorkflowInstanceDataManager.Instance.GetUser(this);
            TrackData(new UserActionTrackData(currentUser, Title,
                string.Format("'{0}' has Completed.", Workflow.TemplateName)));

            context.CloseActivity();
        }

        /// <summary>
        /// Returns true when starting the template again would pass the limit. A null template, a
        /// missing root instance or an unreadable stored count also count as exceeded. The counter
        /// lives on the root instance, so starts from any nesting depth under the same root add to
        /// it.
        /// </summary>
        private bool ExceedsSubworkflowCount(IDocumentInfo subworkflowInfo)
        {
            if(subworkflowInfo == null)
            {
                return true;
            }
            // The limit defaults to 1000 when the key is absent, and -1 turns the check off.
            int threshold = CMSConfigurationSettings.GetConfigInt("cms.workflow.subworkflow.threshold", 1000);
            if(threshold == -1)
            {
                return false;
            }
            WorkflowInstanceData rootInstance = WorkflowInstanceDataManager.Instance.GetRootInstance(this.WorkflowInstanceId);
            if(rootInstance == null)
            {
                return true;
            }

            string subworkflowId = string.Format(SUBWORKFLOW_THRESHOLD_ATTRIBUTE, subworkflowInfo.ID);
            int value = 1;
            if (rootInstance.Attributes.ContainsKey(subworkflowId))
            {
                try
                {
                    // For example, a stored "1000" becomes 1001 and is saved back; with threshold
                    // 1000, 1000 < 1001 is true and the start is refused.
                    value = Convert.ToInt32(rootInstance.Attributes[subworkflowId]) + 1;
                    rootInstance.Attributes[subworkflowId] = value.ToString();
                }
                catch(Exception)
                {
                    return true;
                }
            }
            else
            {
                // A first start stores "1"; the check passes for any threshold of 1 or more.
                rootInstance.Attributes[subworkflowId] = value.ToString();
            }
            return threshold < value;
        }

        #endregion
        #region Initialization

        /// <summary>
        /// New activities wait for their sub workflow by default.
        /// </summary>
        private void InitializeComponent()
        {
            this.Title = base.toolboxName = "Sub Workflow";
            this.Wait = true;
        }

        #endregion

    }

    [ActivityDesignerTheme(typeof(SubWorkflowTheme))]
    public class SubWorkflowDesigner : AActivityDesigner
    {
        #region C'Tors

        public SubWorkflowDesigner() { }

        #endregion
    }

    /// <summary>
    /// Design-time checks for SubWorkflowActivity, applied only once the activity has a parent. A
    /// template is always required. A user type is required only when the strict-user switch
    /// (default off) is on.
    /// </summary>
    public class SubWorkflowActivityValidator : ActivityValidator
    {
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

            SubWorkflowActivity activity = obj as SubWorkflowActivity;
            if (activity == null)
            {
                throw new ArgumentException("This validator can only be used by the SubWorkflowActivity", "obj");
            }
            ValidationErrorCollection baseErrors = base.Validate(manager, obj);
            if (activity.Parent != null)
            {
                if (CMS.Config.CMSConfigurationSettings.GetConfigBoolean("cms.workflow.strict.user", false))
                {
                    if (string.IsNullOrEmpty(activity.User))
                    {
                        baseErrors.Add(new ValidationError(
                            string.Format("{0} - A Sub Workflow must have an associated User Type.", activity.Title), 0));
                    }
                }
                if (activity.Workflow == null || activity.Workflow.TemplateID == -1)
                {
                    baseErrors.Add(new ValidationError(
                        string.Format("{0} - A Sub Workflow must be associated with a Workflow definition.", activity.Title), 0));
                }
            }

            return baseErrors;
        }
    }

    /// <summary>
    /// Draws the activity with a diagonal gradient from WhiteSmoke to a fixed pale colour, with a
    /// fixed gray border.
    /// </summary>
    public class SubWorkflowTheme : ActivityDesignerTheme
    {
        public SubWorkflowTheme(WorkflowTheme theme)
            : base(theme)
        {
            this.BackgroundStyle = LinearGradientMode.ForwardDiagonal;
            this.BackColorStart = Color.WhiteSmoke;
            this.BackColorEnd = ColorTranslator.FromHtml("#E0EEEE");
            this.BorderColor = ColorTranslator.FromHtml("#8C8E8C");
        }
    }
}

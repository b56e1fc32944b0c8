/*
 * Provides a workflow step that starts another workflow template against the same source object,
 * either waiting for it to finish or starting it and moving straight on. The template is chosen by
 * TemplateID in Workflow and loaded as a document through the source object broker. After users
 * are resolved, ContinueAfterUserResolve first checks a per-template counter, kept in the root
 * instance's attributes, against a configured threshold and then starts the child. In Wait mode
 * the child is started with this instance's id, and the step stays Executing until an item arrives
 * on the child's queue, which SubWorkflowCompleted handles. Import and Export carry the referenced
 * template in a subfolder named after the step.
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

using CMS.Business.Doc;
using CMS.Business.Doc.Impl;
using CMS.Business.User;
using CMS.Business.Util;
using CMS.Config;

using CMS.Ui.Workflow.Editors;

namespace CMS.Ui.Workflow.Activities
{
    [Designer(typeof(SubWorkflowDesigner))]
    [ToolboxItem(typeof(ActivityToolboxItem))]
    [ActivityValidator(typeof(SubWorkflowActivityValidatorV2))]
    public class SubWorkflowActivityV2 : AActivityV2
    {
        /// <summary>
        /// Format for the per-template counter key on the root instance data. {0} is the template
        /// document ID, so each template keeps its own count.
        /// </summary>
        private static string SUBWORKFLOW_THRESHOLD_ATTRIBUTE = "Subworkflow.Threshold.{0}";
        /// <summary>
        /// Holds the template reference. A TemplateID of -1 is treated as no template chosen, both
        /// here and in the validator.
        /// </summary>
        public static DependencyProperty WorkflowProperty = DependencyProperty.Register("Workflow", typeof(TemplateAttribute), typeof(SubWorkflowActivityV2));

        
		/// <summary>
		/// Registered with the Metadata option, so whether to wait is fixed in the activity
		/// definition.
		/// </summary>
		public static readonly DependencyProperty WaitProperty = DependencyProperty.Register("Wait", typeof(bool), typeof(SubWorkflowActivityV2), new PropertyMetadata(DependencyPropertyOptions.Metadata));
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Editor(typeof(WorkflowSelectorTypeEditor), typeof(UITypeEditor))]
        [Category("Information")]
        [Browsable(true)]
        [Description("This is the workflow template that will be executed.")]
        public TemplateAttribute Workflow
        {
            get
            {
                return (TemplateAttribute)GetValue(WorkflowProperty);
            }
            set
            {
                SetValue(WorkflowProperty, value);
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
                return (bool)GetValue(WaitProperty);
            }
            set
            {
                SetValue(WaitProperty, value);
            }
        }
        public override IDocumentInfo SubWorkflow
        {
            get
            {
                // With no template, or a TemplateID of -1, the result is null, which callers treat
                // as nothing to run or export.
                if ((Workflow == null) || (Workflow.TemplateID == -1))
                {
                    return null;
                }

                // Loads the template as a DOCUMENT entity by TemplateID, passing INVALID_ID for
                // the two other IDs and an empty string.
                return Business.Workflow.SourceObjectBroker.Broker.Obtain<IDocumentInfo>(
                    new DocumentInfoDescriptor(
                        CMS.Business.DataDriven.KnownDataDrivenEntities.DOCUMENT,
                        Workflow.TemplateID,
                        InfoBase.INVALID_ID,
                        InfoBase.INVALID_ID,
                        string.Empty),
                    null,
                    false);
            }
        }
        [Browsable(false)]
        public override bool Broadcast
        {
            get
            {
                // Passes through to the base; the override exists so that Browsable(false) hides
                // the property from the property grid.
                return base.Broadcast;
            }
            set
            {
                base.Broadcast = value;
            }
        }
        [Browsable(false)]
        public override string Category
        {
            get { return "Workflow"; }
        }
        [Browsable(false)]
        public override List<Type> Ancestry
        {
            get
            {
                List<Type> types = base.Ancestry;

                // The earlier SubWorkflowActivity type is added, so the returned ancestry also
                // names it.
                types.Add(typeof(SubWorkflowActivity));

                return types;
            }
        }
        public override bool Import(string path, CMS.Business.User.IUserInfo userInfo)
        {
            if (!base.Import(path, userInfo))
            {
                return false;
            }

            // The template is read from a subfolder named after this step, the same place Export
            // writes it. For example, path "exp" and Name "sub1" give "exp\sub1".
            string tempPath = string.Format("{0}\\{1}", path, Name);

            // An empty filename means no workflow file was found in that folder, so the import
            // fails.
            string filename = Business.Workflow.DataManagement.GetWorkflowFilename(tempPath);
            if (string.IsNullOrEmpty(filename))
            {
                CMSLogger.Logger.ErrorFormat("Failed to import '{0}'", Name);
                return false;
            }

            IDocumentInfo di = null;
            // The import hands back the stored document in di. Its ID and name then replace the
            // reference, so the step points at the imported copy.
            if (!Business.Workflow.DataManagement.ImportWorkflow(tempPath, Workflow.TemplateID, ref di, userInfo))
            {
                CMSLogger.Logger.ErrorFormat("It was not possible to import template '{0}'", Workflow.TemplateName);
                return false;
            }

            Workflow.TemplateID = di.ID;
            Workflow.TemplateName = di.Name;

            return true;
        }
        public override bool Export(string path, CMS.Business.User.IUserInfo userInfo)
        {
            if (!base.Export(path, userInfo))
            {
                return false;
            }
            string tempPath = string.Format("{0}\\{1}", path, Name);
            IDocumentInfo subWorkflowInfo = SubWorkflow;
            // Without a resolvable template, Export returns false even though the base export has
            // already run.
            return subWorkflowInfo != null ? Business.Workflow.DataManagement.ExportWorkflow(tempPath, subWorkflowInfo, userInfo) : false;
        }

        public override bool IsEnabled
        {
            get
            {
                // The step is offered only while this configuration flag is true, and true is the
                // fallback when the setting is absent.
                return CMSConfigurationSettings.GetConfigBoolean("cms.workflow.subworkflow.activity", true);
            }
        }
        public override bool IsSupported(CMS.Business.DataDriven.IDDInfoDescriptor sourceObject, ref List<string> messages)
        {
            // Every source object is accepted, and messages is left unchanged.
            return true;
        }
        public SubWorkflowActivityV2()
        {
            InitializeComponent();
        }
        protected override ActivityExecutionStatus ContinueAfterUserResolve(ActivityExecutionContext context)
        {
            // Any exception while handling the resolved users is logged, and the step closes
            // instead of faulting the workflow.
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

        private ActivityExecutionStatus ContinueAfterUserResolveSafe(ActivityExecutionContext context)
        {
            List<Business.User.IUserInfo> users = Users;

            // With no resolved users the step closes, and only the first user starts and is named
            // in the child workflow.
            if (users == null || users.Count == 0)
            {
                return ActivityExecutionStatus.Closed;
            }

            Business.User.IUserInfo user = users[0];

            Business.Workflow.WorkflowInstanceData data = Business.Workflow.WorkflowInstanceDataManager.Instance.GetInstance(WorkflowInstanceId);

            if (data == null)
            {
                return ActivityExecutionStatus.Closed;
            }

            IDocumentInfo subWorkflowInfo = SubWorkflow;

            if (subWorkflowInfo == null)
            {
                return ActivityExecutionStatus.Closed;
            }

            // Reaching the threshold is written to tracking, and the step closes without starting
            // the child.
            if (ExceedsSubworkflowCount(subWorkflowInfo))
            {
                TrackData(new Business.Workflow.UserActionTrackData(user, Name, Title, string.Format("The consecutive subworkflow threshold for '{0}' has been reached.", subWorkflowInfo.Name)));
                return ActivityExecutionStatus.Closed;
            }

            TrackData(new Business.Workflow.UserActionTrackData(user, Name, Title, string.Format("Starting Sub Workflow '{0}' for '{1}'.", FileSystemLayer.GetFileNameWithoutExtension(subWorkflowInfo.Name), user.FriendlyName)));

            // start a new workflow 
            if (Wait)
            {
                // This overload passes data.InstanceId, which ties the child to this instance. The
                // returned QueueName is then used to wait for the child's completion.
                Business.Workflow.WorkflowInstanceData wi = Business.Workflow.WorkflowEngine.Instance.Start(
                    data.InstanceId,
                    data.SourceObject,
                    user,
                    data.Users,
                    subWorkflowInfo,
                    new List<string>());

                TrackData(new Business.Workflow.UserActionTrackData(user, Name, Title, string.Format("Waiting for '{0}' to Complete.", Workflow.TemplateName)));

                WorkflowQueue queue = GetQueue(context, wi.QueueName);

                // If the completion item is already queued, it is consumed, the queue is dropped
                // and the step closes at once. Otherwise the handler is attached and the step
                // stays Executing until SubWorkflowCompleted closes it.
                if (queue.Count > 0)
                {
                    queue.Dequeue();
                    RemoveQueue(context, wi.QueueName);
                    TrackData(new Business.Workflow.UserActionTrackData(user, Name, Title, string.Format("'{0}' has Completed.", Workflow.TemplateName)));
                    return ActivityExecutionStatus.Closed;
                }
                else
                {
                    queue.QueueItemAvailable += SubWorkflowCompleted;
                }

                return ActivityExecutionStatus.Executing;
            }
            else
            {
                // Starts the child without this instance's id and does not use the result, so the
                // step closes right away.
                Business.Workflow.WorkflowInstanceData wi = Business.Workflow.WorkflowEngine.Instance.Start(
                    data.SourceObject,
                    user,
                    data.Users,
                    subWorkflowInfo,
                    new List<string>());
            }

            return ActivityExecutionStatus.Closed;
        }

        /// <summary>
        /// Handles the child's completion item: it consumes it, removes the queue and closes this
        /// step. Any failure is logged and the step is closed.
        /// </summary>
        protected void SubWorkflowCompleted(object sender, QueueEventArgs e)
        {
            try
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

                // The user recorded in tracking comes from the data manager for this step, not
                // from Users.
                Business.User.IUserInfo user = Business.Workflow.WorkflowInstanceDataManager.Instance.GetUser(this);

                TrackData(new Business.Workflow.UserActionTrackData(user, Name, Title, string.Format("'{0}' has Completed.", Workflow.TemplateName)));
                context.CloseActivity();
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
                (sender as ActivityExecutionContext)?.CloseActivity();
            }
        }

        /// <summary>
        /// Returns true to block the start. A null template, missing root data or a stored count
        /// that cannot be converted all block, and a threshold of -1 turns the check off. Otherwise
        /// the template's counter is raised by one (or set to 1 the first time) and compared with
        /// the threshold. With the default of 1000, the 1000th start passes because 1000 &lt; 1000
        /// is false, and the 1001st is blocked.
        /// </summary>
        private bool ExceedsSubworkflowCount(IDocumentInfo subworkflowInfo)
        {
            if (subworkflowInfo == null)
            {
                return true;
            }
            int threshold = CMSConfigurationSettings.GetConfigInt("cms.workflow.subworkflow.threshold", 1000);
            if (threshold == -1)
            {
                return false;
            }
            // The counter lives on the root instance, so every sub workflow started under the same
            // root shares it.
            Business.Workflow.WorkflowInstanceData rootData = Business.Workflow.WorkflowInstanceDataManager.Instance.GetRootInstance(WorkflowInstanceId);
            if (rootData == null)
            {
                return true;
            }
            string attrib = string.Format(SUBWORKFLOW_THRESHOLD_ATTRIBUTE, subworkflowInfo.ID);
            int count = 1;
            if (rootData.Attributes.ContainsKey(attrib))
            {
                try
                {
                    count = Convert.ToInt32(rootData.Attributes[attrib]) + 1;
                    rootData.Attributes[attrib] = count.ToString();
                }
                catch (Exception)
                {
                    return true;
                }
            }
            else
            {
                rootData.Attributes[attrib] = count.ToString();
            }
            return threshold < count;
        }

        /// <summary>
        /// Sets the defaults: the title and toolbox name, waiting on, and Broadcast and TeamMember
        /// off.
        /// </summary>
        private void InitializeComponent()
        {
			Title = toolboxName = "Sub Workflow";
			Wait = true;
            Broadcast = TeamMember = false;
        }

    }

    /// <summary>
    /// Determines if the activity is valid to be placed on the workflow.
    /// </summary>
    public class SubWorkflowActivityValidatorV2 : ActivityValidator
    {
        /// <summary>
        /// Arguments of the wrong kind throw. The checks below apply only once the activity has a
        /// parent: a missing User when strict user checking is on, a missing template, Broadcast
        /// combined with Automatic, a user attribute or a user name, and a user name combined with
        /// a user attribute. All errors found are returned together with the base errors.
        /// </summary>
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

            SubWorkflowActivityV2 swActivity = obj as SubWorkflowActivityV2;

            if (swActivity == null)
            {
                throw new ArgumentException("This validator can only be used by the SubWorkflowActivity", "obj");
            }

            ValidationErrorCollection errors = base.Validate(manager, obj);

            if (swActivity.Parent != null)
            {
                if (CMSConfigurationSettings.GetConfigBoolean("cms.workflow.strict.user", false))
                {
                    if (string.IsNullOrEmpty(swActivity.User))
                    {
                        errors.Add(new System.Workflow.ComponentModel.Compiler.ValidationError(string.Format("{0} - A Sub Workflow must have an associated User Type.", swActivity.Title), 0));
                    }
                }

                if (swActivity.Workflow == null
                    || swActivity.Workflow.TemplateID == -1)
                {
                    errors.Add(new ValidationError(string.Format("{0} - A Sub Workflow must be associated with a Workflow definition.", swActivity.Title), 0));
                }

                if (swActivity.Broadcast && swActivity.Automatic)
                {
                    errors.Add(new ValidationError(string.Format("{0} - Broadcast cannot be used in conjunction with Automatic.", swActivity.Title), 0));
                }
                if (swActivity.Broadcast && swActivity.UserAttribute != null && !string.IsNullOrEmpty(swActivity.UserAttribute.Attribute))
                {
                    errors.Add(new ValidationError(string.Format("{0} - Broadcast cannot be used in conjunction with User Attribute.", swActivity.Title), 0));
                }
                if (swActivity.Broadcast && !string.IsNullOrEmpty(swActivity.UserName))
                {
                    errors.Add(new ValidationError(string.Format("{0} - Broadcast cannot be used in conjunction with User Name.", swActivity.Title), 0));
                }
                if (!string.IsNullOrEmpty(swActivity.UserName) && swActivity.UserAttribute != null && !string.IsNullOrEmpty(swActivity.UserAttribute.Attribute))
                {
                    errors.Add(new ValidationError(string.Format("{0} - User Attribute cannot be used in conjunction with User Name.", swActivity.Title), 0));
                }
            }

            return errors;
        }
    }
}

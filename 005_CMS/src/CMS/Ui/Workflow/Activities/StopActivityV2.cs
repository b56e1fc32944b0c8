/*
 * Provides a workflow step that ends the running workflow instance, optionally only after the
 * resolved user confirms. When it is initialised inside a running instance, it edits the live
 * workflow definition so that a TerminateActivity becomes its first child, unless one is already
 * there. After users are resolved, ContinueAfterUserResolve either issues a confirmation request
 * and waits on a queue for the answer in AfterConfirmationReceived, or goes straight to
 * ConfirmationReceived. ConfirmationReceived stores a terminate flag in the instance data. It then
 * runs the first child if that child is a TerminateActivity, and keeps this step Executing while
 * it runs. A toolbox item and a validator support placing the step in the designer.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Runtime.Serialization;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.ComponentModel.Design;
using System.Workflow.ComponentModel.Serialization;
using System.Workflow.Runtime;

using CMS.Business.Util;
using CMS.Config;

namespace CMS.Ui.Workflow.Activities
{
    [ToolboxItem(typeof(StopActivityToolboxItemV2))]
    [ActivityValidator(typeof(StopActivityValidatorV2))]
    [Designer(typeof(StopActivityDesigner))]
    public class StopActivityV2 : ASequenceActivityV2
    {
        /// <summary>
        /// Attribute key that ConfirmationReceived sets to "true" and saves in the instance data
        /// before the terminate child runs, so the stored data shows this step stopped the
        /// workflow.
        /// </summary>
        public static readonly string TERMINATE_ATTRIBUTE = "StopActivity.Terminated";
		
		/// <summary>
		/// Registered with the Metadata option, so the value belongs to the activity definition set
		/// at design time rather than to each run.
		/// </summary>
		public static readonly DependencyProperty ConfirmationProperty = DependencyProperty.Register("Confirmation", typeof(bool), typeof(StopActivityV2), new PropertyMetadata(DependencyPropertyOptions.Metadata));
        [RefreshProperties(RefreshProperties.Repaint)]
        [Category("Information")]
        [Browsable(true)]
        [Description("This determines whether the User will be prompted for confirmation of stopping the workflow.")]
        [DefaultValue("")]
        public bool Confirmation
        {
            get
            {
                // An unset value reads as false; any other value goes through Convert.ToBoolean.
                object o = GetValue(ConfirmationProperty);
                return (o == null) ? false : Convert.ToBoolean(o);
            }
            set
            {
                SetValue(ConfirmationProperty, value);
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
                // The list from the base is extended with the earlier StopActivity type, so the
                // returned ancestry also names that type.
                List<Type> types = base.Ancestry;

                types.Add(typeof(StopActivity));

                return types;
            }
        }
        
        public StopActivityV2()
        {
            InitializeComponent();
        }
        public override bool IsEnabled
        {
            get
            {
                // The step is offered only while this configuration flag is true, and true is the
                // fallback when the setting is absent.
                return CMSConfigurationSettings.GetConfigBoolean("cms.workflow.stop.activity", true);
            }
        }
        protected override void Initialize(IServiceProvider provider)
        {
            base.Initialize(provider);
            
            // Skips the live edit when a TerminateActivity is already the first child, so
            // initialising again does not insert a second one.
            if (Activities.Count > 0
                && Activities[0] is System.Workflow.ComponentModel.TerminateActivity)
            {
                return;
            }

            // Looks up the running instance for this step's WorkflowInstanceId through the
            // engine's runtime, so that its definition can be changed.
            System.Workflow.Runtime.WorkflowInstance wi = Business.Workflow.WorkflowEngine.Instance.Runtime.GetWorkflow(WorkflowInstanceId);

            RootWorkflowActivity rwa = wi.GetWorkflowDefinition() as RootWorkflowActivity;

            // Only a RootWorkflowActivity definition is edited. Any other definition leaves the
            // step without a terminate child, and ConfirmationReceived then only records the flag
            // and closes.
            if (rwa == null)
            {
                return;
            }

            // WorkflowChanges edits a transient copy of the definition, and nothing takes effect
            // until the changes are applied to the instance below.
            WorkflowChanges changes = new WorkflowChanges(rwa);

            // Finds this step's counterpart in the transient copy by Name. If it is missing or is
            // not a composite, the definition stays unchanged.
            CompositeActivity composite = changes.TransientWorkflow.GetActivityByName(Name) as CompositeActivity;

            if (composite == null)
            {
                return;
            }

            // Insert a Terminate activity
	        composite.Activities.Insert(0, new System.Workflow.ComponentModel.TerminateActivity());   

            try
            {
                // A rejected change is logged and initialisation carries on without the terminate
                // child.
                wi.ApplyWorkflowChanges(changes);
            }
            catch (InvalidOperationException ioe)
            {
                CMSLogger.Logger.Error(ioe);
            }
        }

        protected override System.Workflow.ComponentModel.ActivityExecutionStatus Execute(System.Workflow.ComponentModel.ActivityExecutionContext context)
        {
            return _Execute(context);
        }
        protected override System.Workflow.ComponentModel.ActivityExecutionStatus ContinueAfterUserResolve(System.Workflow.ComponentModel.ActivityExecutionContext context)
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
                return System.Workflow.ComponentModel.ActivityExecutionStatus.Closed;
            }
        }

        private System.Workflow.ComponentModel.ActivityExecutionStatus ContinueAfterUserResolveSafe(System.Workflow.ComponentModel.ActivityExecutionContext context)
        {
            // With no resolved users the step closes without stopping anything, and only the first
            // user is used as the requester.
            List<Business.User.IUserInfo> users = Users;

            if (users == null || users.Count == 0)
            {
                return System.Workflow.ComponentModel.ActivityExecutionStatus.Closed;
            }

            Business.User.IUserInfo user = users[0];

            // Instance data supplies the source object for text substitution and for the request.
            // If it is missing, the step closes.
            Business.Workflow.WorkflowInstanceData data = Business.Workflow.WorkflowInstanceDataManager.Instance.GetInstance(WorkflowInstanceId);

            if (data == null)
            {
                return System.Workflow.ComponentModel.ActivityExecutionStatus.Closed;
            }

            if (Confirmation)
            {
                // Title and Description go in this order, so after substitution against the source
                // object, texts[0] is the title and texts[1] is the description.
                List<string> texts = new List<string>() { Title, Description };
                texts = Business.DataDriven.Archive.DocumentLibraryUtil.Instance.TextSubstitution(data.SourceObject, texts, null, null);
                string title = texts[0];
                string description = texts[1];

                // Create the Request
                Business.Workflow.Requests.IActivityRequestInfo request = new Business.Workflow.Requests.ConfirmStopRequestInfo(
                    UidGenerater.Instance.Next,
                    title,
                    WorkflowInstanceId,
                    data.SourceObject,
                    user);

                // If the request cannot be issued, the step closes and the workflow is not
                // stopped.
                if (!Business.Workflow.WorkflowInstanceDataManager.Instance.IssueRequest(this, request,
                        description))
                {
                    return System.Workflow.ComponentModel.ActivityExecutionStatus.Closed;
                }

                // Issue the confirmation request                
                return ConfirmRequest(context, request, AfterConfirmationReceived);
            }
            else
            {
                // Continue the process
                return ConfirmationReceived(context);
            }
        }

        /// <summary>
        /// Queue callback for the confirmation answer. A missing queue, a missing request or a
        /// false Result closes the step without stopping the workflow. A true Result runs
        /// ConfirmationReceived, and the step is closed here only if that returns Closed, because
        /// Executing means the terminate child is now running.
        /// </summary>
        private void AfterConfirmationReceived(object sender, System.Workflow.ComponentModel.QueueEventArgs e)
        {
            try
            {
                System.Workflow.ComponentModel.ActivityExecutionContext context = sender as System.Workflow.ComponentModel.ActivityExecutionContext;
                System.Workflow.Runtime.WorkflowQueue queue = GetQueue(context, e.QueueName);

                if (queue == null)
                {
                    CMSLogger.Logger.Error("It was not possible to get the Queue " + e.QueueName);
                    context.CloseActivity();
                    return;
                }

                // dequeue the message fro the queue
                Business.Workflow.Requests.IActivityRequestInfo request = queue.Dequeue() as Business.Workflow.Requests.IActivityRequestInfo;
                // The queue is removed right after the single dequeue, so nothing further is
                // awaited on this name.
                RemoveQueue(context, e.QueueName);

                if (request == null)
                {
                    context.CloseActivity();
                    return;
                }

                // Convert.ToBoolean accepts values such as the string "true" or the number 1 as a
                // confirmation.
                bool result = Convert.ToBoolean(request.Result);

                if (!result)
                {
                    context.CloseActivity();
                    return;
                }

                // Continue the process
                if (ConfirmationReceived(context) == System.Workflow.ComponentModel.ActivityExecutionStatus.Closed)
                {
                    context.CloseActivity();
                    return;
                }
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
                // The context is cast again because the variable from the try block is out of
                // scope here. If CloseActivity itself fails, the error is only logged.
                System.Workflow.ComponentModel.ActivityExecutionContext closeContext = sender as System.Workflow.ComponentModel.ActivityExecutionContext;

                if (closeContext != null)
                {
                    try
                    {
                        closeContext.CloseActivity();
                    }
                    catch (Exception closeEx)
                    {
                        CMSLogger.Logger.Error(closeEx);
                    }
                }
            }
        }

        protected System.Workflow.ComponentModel.ActivityExecutionStatus ConfirmationReceived(System.Workflow.ComponentModel.ActivityExecutionContext context)
        {
            try
            {
                Business.Workflow.WorkflowInstanceData data = Business.Workflow.WorkflowInstanceDataManager.Instance.GetInstance(WorkflowInstanceId);

                if (data == null)
                {
                    return System.Workflow.ComponentModel.ActivityExecutionStatus.Closed;
                }

                // The flag is set and saved before the child runs, so it is stored even though the
                // terminate child then ends the instance.
                data.Attributes[TERMINATE_ATTRIBUTE] = "true";
                Business.Workflow.WorkflowInstanceDataManager.Instance.SaveInstance(data);



                // Without a leading TerminateActivity, for example when the live edit in
                // Initialize did not apply, the step only records the flag and closes.
                if (Activities.Count == 0 || !(Activities[0] is System.Workflow.ComponentModel.TerminateActivity))
                {
                    // close the activity
                    return System.Workflow.ComponentModel.ActivityExecutionStatus.Closed;
                }

                // execute the sub activity
                Activities[0].Faulting += new EventHandler<System.Workflow.ComponentModel.ActivityExecutionStatusChangedEventArgs>(OnChildFaulting);
                // Faults in the child go to OnChildFaulting through the handler attached just
                // above. Returning Executing keeps this step open while the child runs.
                context.ExecuteActivity(Activities[0]);
                // remain in the current place
                return System.Workflow.ComponentModel.ActivityExecutionStatus.Executing;
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
                return System.Workflow.ComponentModel.ActivityExecutionStatus.Closed;
            }
        }

		/// <summary>
		/// Sets the designer defaults: the title and toolbox name, and no confirmation prompt.
		/// </summary>
		private void InitializeComponent()
		{			
			Title = toolboxName = "Stop Workflow";
			Confirmation = false;
		}
	}

    /// <summary>
    /// Defines the toolbox to be used when finding this activity to be placed
    /// on a WorkflowDesigner.
    /// </summary>
    [Serializable]
    internal sealed class StopActivityToolboxItemV2 : ActivityToolboxItem
    {
        public StopActivityToolboxItemV2(Type type) : base(type)
        {
        }

        /// <summary>
        /// Deserialisation constructor, used when the toolbox item is restored from its serialized
        /// form.
        /// </summary>
        private StopActivityToolboxItemV2(SerializationInfo info, StreamingContext context)
        {
            Deserialize(info, context);
        }

        protected override IComponent[] CreateComponentsCore(IDesignerHost designerHost)
        {
            // Dropping this item onto the designer creates a new StopActivityV2 with the defaults
            // from InitializeComponent.
            return new IComponent[] { new StopActivityV2() };
        }
    }

    /// <summary>
    /// Determines if the stop activity is valid to be placed on the workflow.
    /// </summary>
    internal sealed class StopActivityValidatorV2 : AActivityValidator
    {
        /// <summary>
        /// Arguments of the wrong kind throw. Otherwise the base errors are kept, and an error is
        /// added only when the activity has a parent, strict user checking is configured on, and
        /// User is empty or fails IsValidRole.
        /// </summary>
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

            StopActivityV2 activity = obj as StopActivityV2;

            if (activity == null)
            {
                throw new ArgumentException("This validator can only be used by a StopActivity, obj");
            }

            ValidationErrorCollection errors = base.Validate(manager, obj);

            if (activity.Parent != null)
            {
                if (CMSConfigurationSettings.GetConfigBoolean("cms.workflow.strict.user", false))
                {
                    if (string.IsNullOrEmpty(activity.User) || !IsValidRole(activity.User))
                    {
                        errors.Add(new ValidationError(string.Format("{0} - A Stop Activity must have an associated with a valid User Type.", activity.Title), 0));
                    }
                }

            }

            return errors;
        }
    }
}

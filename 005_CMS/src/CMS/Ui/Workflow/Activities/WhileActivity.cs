/*
 * Implements a loop over a workflow's source object. Each pass reads an attribute and tests it
 * with Comparison against Value, and while the test holds, it runs the first enabled child as a
 * separately started dynamic workflow. The child is cloned, round-tripped through markup, wrapped
 * in a new root activity and written to a temporary file that StartDynamic starts from. The
 * activity then waits on a queue named by the started instance. When that queue has an item,
 * either immediately or through WhileCompleted, the queue is removed and the clause is evaluated
 * again. Passes repeat until the test fails, the value is empty, or an error is caught.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Reflection;
using System.Text;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.ComponentModel.Design;
using System.Workflow.ComponentModel.Serialization;
using System.Workflow.Runtime;
using System.Xml;
using CMS.Business.DataDriven;
using CMS.Business.Doc;
using CMS.Business.User;
using CMS.Business.Util;
using CMS.Business.Workflow;
using CMS.Business.Workflow.Activities;
using CMS.Config;
using CMS.Ui.Workflow.Editors;


namespace CMS.Ui.Workflow.Activities
{
    [ToolboxItem(typeof (WhileActivityToolboxItem))]
    [ActivityValidator(typeof (WhileActivityValidator))]
    [Designer(typeof (WhileActivityDesigner), typeof (IDesigner))]
    [Description("Continually executes a series of Activities until a condition on the Source Object is met.")]
    internal sealed class WhileActivity : ACompositeActivity
    {
        //  Query Template Data

        public static DependencyProperty AttributeProperty = DependencyProperty.Register("Attribute", typeof (BranchAttribute), typeof (WhileActivity), new PropertyMetadata(DependencyPropertyOptions.NonSerialized));

        /// <summary>
        /// Its value is read from the source object on every pass; null or an empty string ends the
        /// loop.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Editor(typeof (BranchAttributeTypeEditor), typeof (UITypeEditor))]
        [Category("Query")]
        [Description("The is the attribute or combination of attributes that will determine whether or not to continue executing the loop.")]
        [RefreshProperties(RefreshProperties.Repaint)]
        [DefaultValue(null)]
        public BranchAttribute Attribute
        {
            get { return (BranchAttribute) GetValue(AttributeProperty); }
            set { SetValue(AttributeProperty, value); }
        }

        public static DependencyProperty ComparisonProperty = DependencyProperty.Register("Comparison", typeof (BranchComparison), typeof (WhileActivity));

        /// <summary>
        /// Evaluate returning true starts another pass and false ends the loop. InitializeComponent
        /// sets the default to 'Equal To'.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Editor(typeof (BranchComparisonTypeEditor), typeof (UITypeEditor))]
        [Category("Query")]
        [Browsable(true)]
        [Description("This is the comparison that will be applied to the attribute to evaluate the loop. Use the 'Otherwise' comparison operator if you would like to provide default branching for situations where no branch evaluation is executed.")]
        public BranchComparison Comparison
        {
            get { return (BranchComparison) GetValue(ComparisonProperty); }
            set { SetValue(ComparisonProperty, value); }
        }

        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register("Value", typeof (string), typeof (WhileActivity), new PropertyMetadata(DependencyPropertyOptions.NonSerialized));

        /// <summary>
        /// Passed as the second argument to Comparison.Evaluate, alongside the attribute value read
        /// for the pass.
        /// </summary>
        [RefreshProperties(RefreshProperties.Repaint)]
        [Description("This is the 'Value' that must match the 'Comparison' in order for the loop to stop executing.")]
        [DefaultValue("")]
        [Editor(typeof (TextTypeEditor), typeof (UITypeEditor))]
        [Category("Query")]
        public string Value
        {
            get { return (string) GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }


        public WhileActivity()
        {
            InitializeComponent();
        }

        public override bool IsEnabled
        {
            get { return CMSConfigurationSettings.GetConfigBoolean("cms.workflow.while.activity", true); }
        }

        /// <summary>
        /// Support is decided entirely by the attribute; messages is never added to.
        /// </summary>
        public override bool IsSupported(IDDInfoDescriptor sourceObject, ref List<string> messages)
        {
            return Attribute.IsSupported(sourceObject);
        }

        /// <summary>
        /// With no user yet, the result of RequestUserResolve is returned; otherwise the first
        /// evaluation runs at once.
        /// </summary>
        protected override ActivityExecutionStatus Execute(ActivityExecutionContext context)
        {
            IUserInfo user = WorkflowInstanceDataManager.Instance.GetUser(this);
            return user == null ? RequestUserResolve(context) : ContinueAfterUserResolve(context);
        }

        protected override ActivityExecutionStatus ContinueAfterUserResolve(ActivityExecutionContext context)
        {
            return EvaluateWhileClause(context);
        }

        private ActivityExecutionStatus EvaluateWhileClause(ActivityExecutionContext context)
        {
            IUserInfo user = WorkflowInstanceDataManager.Instance.GetUser(this);
            // A missing user here cancels the loop instead of closing it.
            if (user == null)
            {
                CMSLogger.Logger.Error("The user is still not available");
                return ActivityExecutionStatus.Canceling;
            }

            WorkflowInstanceData instanceData = WorkflowInstanceDataManager.Instance.GetInstance(WorkflowInstanceId);
            if (instanceData == null)
            {
                return ActivityExecutionStatus.Closed;
            }

            object objAttributeValue = Attribute.GetValue(instanceData.SourceObject, instanceData.InstanceId);
            // A null value, or one whose text is empty, ends the loop instead of being compared.
            if (objAttributeValue == null || string.IsNullOrEmpty(objAttributeValue.ToString()))
            {
                return ActivityExecutionStatus.Closed;
            }

            TrackData(new UserActionTrackData(instanceData.InstanceOwner, Title, string.Format("Evaluating While Clause 'Loop where '{0}' '{1}' '{2}'.", Attribute, Comparison.Comparison, Value)));

            //  Check the condition...
            if (!Comparison.Evaluate(objAttributeValue, Value))
            {
                TrackData(new UserActionTrackData(instanceData.InstanceOwner, Title, string.Format("While condition satisfied.")));
                return ActivityExecutionStatus.Closed;
            }

            // Only the first enabled child is cloned and run on each pass; any further children
            // are not used here.
            Activity cloned = EnabledActivities[0].Clone();
            string name = string.Format("{0} - {1}", Title, instanceData.SourceObject.Name);
            if (cloned is IActivityInfo)
            {
                (cloned as IActivityInfo).Title = name;
            }


            string fileName = FileSystemLayer.GetTempFileName();
            try
            {
                // Serializing and then deserializing the clone yields a separate activity tree
                // that can be added to the new root. Encoding.Default is the system's default code
                // page.
                XmlTextWriter writer = new XmlTextWriter(fileName, Encoding.Default);
                WorkflowMarkupSerializer serializer = new WorkflowMarkupSerializer();
                serializer.Serialize(writer, cloned);
                writer.Close();

                //  Write out the root.
                XmlReader reader = new XmlTextReader(fileName);
                Activity cloned2 = serializer.Deserialize(reader) as Activity;
                reader.Close();

                RootWorkflowActivity rootWorkflowActivity = new RootWorkflowActivity();
                rootWorkflowActivity.Name = name;
                rootWorkflowActivity.SetValue(WorkflowMarkupSerializer.XClassProperty, null);
                rootWorkflowActivity.Activities.Add(cloned2);

                // The same temp file is overwritten with the root workflow. StartDynamic receives
                // its path before the finally block deletes it.
                writer = new XmlTextWriter(fileName, Encoding.Default);
                serializer.Serialize(writer, rootWorkflowActivity);
                writer.Close();

                CMSLogger.Logger.Debug(MethodBase.GetCurrentMethod().ReflectedType.Name + "." + MethodBase.GetCurrentMethod().Name + " - " + "Created temp file '" + fileName + "'");

                WorkflowInstanceData instanceDataCloned = WorkflowEngine.Instance.StartDynamic(instanceData.InstanceId, instanceData.SourceObject, user, instanceData.Users, fileName);

                //  Wait until this is complete...
                WorkflowQueue workflowQueue = GetQueue(context, instanceDataCloned.QueueName);

                // An item already in the queue means the child finished before a handler could be
                // attached, so it is consumed here and the next pass is evaluated at once.
                // Otherwise WhileCompleted is subscribed, and returning Executing keeps the
                // activity open.
                if (workflowQueue.Count > 0)
                {
                    workflowQueue.Dequeue();
                    RemoveQueue(context, instanceDataCloned.QueueName);

                    // The status of this nested pass is returned as the status of this call.
                    return EvaluateWhileClause(context);
                }
                else
                {
                    workflowQueue.QueueItemAvailable += WhileCompleted;
                }
            }
            catch (Exception exception)
            {
                // Any exception inside the try ends the loop with the error logged, and the temp
                // file is still removed by the finally block.
                CMSLogger.Logger.Error(exception);
                return ActivityExecutionStatus.Closed;
            }
            finally
            {
                FileSystemLayer.TryDeleteIfExists(fileName);
            }

            return ActivityExecutionStatus.Executing;
        }

        /// <summary>
        /// Queue callback for a finished pass. The sender is used as the execution context, the
        /// item is dequeued, the queue is removed and the clause is evaluated again. Only a Closed
        /// result closes the activity here; Executing means the next pass is already waiting on a
        /// new queue.
        /// </summary>
        private void WhileCompleted(object sender, QueueEventArgs e)
        {
            ActivityExecutionContext context = sender as ActivityExecutionContext;
            WorkflowQueue workflowQueue = GetQueue(context, e.QueueName);
            if (workflowQueue == null)
            {
                CMSLogger.Logger.Error("It was not possible to get the Queue " + e.QueueName);
                context.CloseActivity();
                return;
            }

            workflowQueue.Dequeue();
            RemoveQueue(context, e.QueueName);

            WorkflowInstanceData instanceData = WorkflowInstanceDataManager.Instance.GetInstance(WorkflowInstanceId);
            if (instanceData == null)
            {
                context.CloseActivity();
                return;
            }

            //  Retry...
            if (EvaluateWhileClause(context) == ActivityExecutionStatus.Closed)
            {
                context.CloseActivity();
            }
        }


        /// <summary>
        /// With the 'Equal To' default, an unchanged loop keeps repeating for as long as
        /// Comparison.Evaluate finds the attribute equal to Value.
        /// </summary>
        private void InitializeComponent()
        {
            Title = toolboxName = "While";
            Comparison = new BranchComparison("Equal To");
        }
    }
}

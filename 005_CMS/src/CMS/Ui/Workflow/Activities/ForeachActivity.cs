/*
 * Runs a query for objects matching the Attribute, Comparison and Value settings and, for each
 * match, starts a separate dynamic workflow built from a copy of the first enabled child activity.
 * The activity then stays open until each of those child workflows signals its queue. Execute
 * returns RequestUserResolve when no instance user is known yet; otherwise it goes straight to
 * ContinueAfterUserResolve, which runs the search and starts the children. Each copy is cloned,
 * serialized to a temporary file, read back, wrapped in a RootWorkflowActivity, serialized again
 * and handed to WorkflowEngine.StartDynamic by file path. The number of pending children is kept
 * as a string in the workflow instance's Attributes under Name + "ForEachCount". ForeachCompleted
 * lowers that number for each queue item and closes the activity once it reaches zero or below.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Reflection;
using System.Text;
using System.Xml;
using System.Workflow.ComponentModel.Serialization;
using System.Workflow.ComponentModel.Design;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.Runtime;

using CMS.Business.DataDriven;
using CMS.Business.User;
using CMS.Business.Util;
using CMS.Business.Workflow.Activities;
using CMS.Business.Workflow;
using CMS.Business.Doc;

namespace CMS.Ui.Workflow.Activities
{
    /// <summary>
    /// This activity will execute an action for each item returned
    /// </summary>
    [ToolboxItem(typeof(ForeachActivityToolboxItem))]
    [ActivityValidator(typeof(ForeachActivityValidator))]
    [Designer(typeof(ForeachActivityDesigner), typeof(IDesigner))]
    [Description("Executes a sequence of Activities for each child object matching the criteria.")]
    public sealed class ForeachActivity : ACompositeActivity
    {
        #region <Private Properties/Constructors>
        /// <summary>
        /// Hidden from the property grid; places the activity in the "Looping" group.
        /// </summary>
        [Browsable(false)]
        public override string Category
        {
            get { return "Looping"; }
        }

        /// <summary>
        /// The Attribute to match
        /// </summary>
        /// 
        public static DependencyProperty AttributeProperty = DependencyProperty.Register("Attribute", typeof(BranchAttribute), typeof(ForeachActivity), new PropertyMetadata(DependencyPropertyOptions.Metadata));
        /// <summary>
        /// The match attribute used by the query. IsSupported calls into it directly, and the
        /// validator reports an error when it is null or its Attribute text is empty.
        /// </summary>
        [Editor(typeof(CMS.Ui.Workflow.Editors.BranchAttributeTypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [Category("Query")]
        [Description("The is the attribute that will be used in the calculation of the foreach.")]
        [RefreshProperties(RefreshProperties.Repaint)]
        [DefaultValue(null)]
        public BranchAttribute Attribute
        {
            get { return ((BranchAttribute)base.GetValue(ForeachActivity.AttributeProperty)); }
            set { base.SetValue(ForeachActivity.AttributeProperty, value); }
        }

        /// <summary>
        /// Registered without metadata options, unlike Attribute and Value; Content visibility
        /// makes the designer serialize the BranchComparison's inner contents rather than a
        /// reference.
        /// </summary>
        public static DependencyProperty ComparisonProperty = DependencyProperty.Register("Comparison", typeof(BranchComparison), typeof(ForeachActivity));
        /// <summary> 
        /// The actual comparison operator 
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Editor(typeof(CMS.Ui.Workflow.Editors.BranchComparisonTypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [Category("Query")]
        [Browsable(true)]
        [Description("This is the comparison that will be applied to the attribute of the search objects to determine whether or not to execute this branch. Use the 'Otherwise' comparison operator if you would like to provide default branching for situations where no branch evaluation is executed.")]
        public BranchComparison Comparison
        {
            get { return ((BranchComparison)(base.GetValue(ForeachActivity.ComparisonProperty))); }
            set { base.SetValue(ForeachActivity.ComparisonProperty, value); }
        }

        /// <summary>
        /// The Value to match
        /// </summary>
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register("Value", typeof(String), typeof(ForeachActivity), new PropertyMetadata(DependencyPropertyOptions.Metadata));
        /// <summary>
        /// The designer default is an empty string, but the validator requires a non-empty value
        /// once the activity has a parent.
        /// </summary>
        [Editor(typeof(CMS.Ui.Workflow.Editors.TextTypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [Category("Query")]
        [Description("This is the value that will be applied to the foreach attribute over the associated comparison operator to determine what documents to gather.")]
        [DefaultValue("")]
        [RefreshProperties(RefreshProperties.Repaint)]
        public string Value
        {
            get { return ((string)base.GetValue(ForeachActivity.ValueProperty)); }
            set { base.SetValue(ForeachActivity.ValueProperty, value); }
        }

        public ForeachActivity()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Title and toolboxName are both set to "For Each", and Comparison starts as "Equal To",
        /// so a new activity passes the validator's null-comparison check until someone clears it.
        /// </summary>
        private void InitializeComponent()
        {
            this.Title = this.toolboxName = "For Each";
            this.Comparison = new BranchComparison("Equal To");
        }

        #endregion

        #region <Public Methods>
        public override bool IsEnabled
        {
            get
            {
                // Enablement is read from the configuration key cms.workflow.foreach.activity
                // through CMSConfigurationSettings.
                return CMS.Config.CMSConfigurationSettings.GetConfigBoolean("cms.workflow.foreach.activity", true);
            }
        }

        /// <summary>
        /// Is the activity supported by the active class
        /// </summary>
        /// <param name="sourceObject"></param>
        /// <param name="messages"></param>
        /// <returns></returns>
        public override bool IsSupported(CMS.Business.DataDriven.IDDInfoDescriptor sourceObject, ref List<string> messages)
        {
            // validations
            bool supported = this.Attribute.IsSupported(sourceObject);
            // Support depends only on the Attribute's own check against the source object; the
            // messages list is not written to here.
            return supported;
        }

        #endregion

        #region <Protected Methods>

        /// <summary>
        /// Execute this workflow method
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        protected override ActivityExecutionStatus Execute(ActivityExecutionContext context)
        {
            IUserInfo iInstanceUser = WorkflowInstanceDataManager.Instance.GetUser(this);
            // When no user is resolved yet, the user-resolution request decides the status;
            // otherwise the search runs in this same call.
            return (iInstanceUser == null) ? RequestUserResolve(context) : ContinueAfterUserResolve(context);
        }

        protected override ActivityExecutionStatus ContinueAfterUserResolve(ActivityExecutionContext context)
        {

            IUserInfo currentUser = WorkflowInstanceDataManager.Instance.GetUser(this);
            // The user is read again here; if it is still missing, the error is logged and the
            // activity cancels instead of starting children.
            if (currentUser == null)
            {
                CMSLogger.Logger.Error("The user is still not available");
                return ActivityExecutionStatus.Canceling;
            }
            WorkflowInstanceData workflowInstance = WorkflowInstanceDataManager.Instance.GetInstance(this.WorkflowInstanceId);
            // Without instance data there is no source object to search from, so the activity
            // closes with nothing started.
            if (workflowInstance == null)
            {
                return ActivityExecutionStatus.Closed;
            }

            // search the directory using the query defined
            InfoQuery search = new InfoQuery();
            // The query runs against the instance's source object using the three designer
            // properties; the result's Count is also reported in the tracking message.
            List<IDDInfoDescriptor> searchObjects = search.Execute(workflowInstance.SourceObject, workflowInstance.InstanceId, this.Attribute, this.Value, this.Comparison);
            this.TrackData(new UserActionTrackData(workflowInstance.InstanceOwner, this.Title, String.Format("Found '{0}' object matching the search criteria.", searchObjects.Count)));

            // Counts only child workflows that are still running and have a queue subscription;
            // children that finish early or fail are left out.
            int strartNewWorkflows = 0;
            foreach (IDDInfoDescriptor obj in searchObjects)
            {
                // create a copy of this activity
                System.Workflow.ComponentModel.Activity dynamicActivity = this.EnabledActivities[0].Clone();
                // For example, Title "For Each" and an object named "Report" give "For Each -
                // Report", used both as the child's title and as the wrapper's Name.
                string foreachTitle = String.Format("{0} - {1}", this.Title, obj.Name);
                if (dynamicActivity is IActivityInfo)
                {
                    (dynamicActivity as IActivityInfo).Title = foreachTitle;
                }

                // start the subflow for the objects selected
                string tempFileName = FileSystemLayer.GetTempFileName();
                try
                { 
                    // serialize the copied activity and read it back as a standalone activity
                    XmlTextWriter writer = new XmlTextWriter(tempFileName, Encoding.Default);
                    WorkflowMarkupSerializer serializer = new WorkflowMarkupSerializer();
                    serializer.Serialize(writer, dynamicActivity);
                    // The writer is closed before the reader opens the same path, so the
                    // serialized markup is complete on disk.
                    writer.Close();

                    XmlReader reader = new XmlTextReader(tempFileName);
                    System.Workflow.ComponentModel.Activity standaloneActivity = serializer.Deserialize(reader) as Activity;
                    reader.Close();

                    // create a wrapper activity
                    RootWorkflowActivity sequenceActivity = new RootWorkflowActivity();
                    sequenceActivity.Name = foreachTitle;
                    // Clearing XClassProperty keeps a class name out of the wrapper's serialized
                    // markup.
                    sequenceActivity.SetValue(WorkflowMarkupSerializer.XClassProperty, null);
                    sequenceActivity.Activities.Add(standaloneActivity);

                    // serialize the dynamic workflow
                    writer = new XmlTextWriter(tempFileName, Encoding.Default);
                    serializer.Serialize(writer, sequenceActivity);
                    writer.Close();
                    CMSLogger.Logger.Debug(MethodBase.GetCurrentMethod().ReflectedType.Name + "." + MethodBase.GetCurrentMethod().Name + " - Created temp file '" + tempFileName + "'");

                    // start a new dynamic workflow using the serialized content from above
                    WorkflowInstanceData instanceData = WorkflowEngine.Instance.StartDynamic(
                        workflowInstance.InstanceId, obj, currentUser, workflowInstance.Users, tempFileName);

                    // wait for the queue
                    WorkflowQueue workflowQueue = this.GetQueue(context, instanceData.QueueName);
                    // An item already in the queue means the child finished before this activity
                    // could subscribe. It is consumed and the queue removed here, and the child is
                    // not counted.
                    if (workflowQueue.Count > 0)
                    {
                        // remove the workflow from the queue
                        workflowQueue.Dequeue();
                        this.RemoveQueue(context, instanceData.QueueName);
                        continue;
                    }

                    // subscribe to the queue
                    workflowQueue.QueueItemAvailable += new EventHandler<QueueEventArgs>(this.ForeachCompleted);
                    strartNewWorkflows++;
                }
                catch (Exception ex) { CMSLogger.Logger.Error(ex); } 
                finally
                { // kill the file
                    // Runs whether or not the start succeeded, so temporary files do not pile up
                    // across iterations.
                    FileSystemLayer.TryDeleteIfExists(tempFileName);
                }
            }

            // Zero happens when nothing matched, when every child finished at once, or when every
            // start failed; the activity then closes immediately.
            if (strartNewWorkflows == 0)
            {
                return ActivityExecutionStatus.Closed;
            }
            // set the number of workflows that we have started
            workflowInstance.Attributes[this.Name + "ForEachCount"] = Convert.ToString(strartNewWorkflows);
            // Executing keeps the activity open until ForeachCompleted closes it.
            return ActivityExecutionStatus.Executing;
        }

        #endregion

        #region <Private Methods>

        /// <summary>
        /// Called once for each item that arrives on a subscribed child queue; the sender is
        /// expected to be the ActivityExecutionContext.
        /// </summary>
        private void ForeachCompleted(object sender, QueueEventArgs e)
        {
            ActivityExecutionContext context = sender as ActivityExecutionContext;
            WorkflowQueue workflowQueue = GetQueue(context, e.QueueName);
            // A missing queue closes the whole activity, even if other children are still pending.
            if (workflowQueue == null)
            {
                CMSLogger.Logger.Error("It was not possible to get the Queue " + e.QueueName);
                context.CloseActivity();
                return;
            }

            workflowQueue.Dequeue();
            this.RemoveQueue(context, e.QueueName);

            WorkflowInstanceData workflowInstance = WorkflowInstanceDataManager.Instance.GetInstance(this.WorkflowInstanceId);
            // Missing instance data also closes the activity, because the pending count cannot be
            // read.
            if (workflowInstance == null)
            {
                context.CloseActivity();
                return;
            }

            // For example, a stored "3" becomes 2 and is written back; the third completion brings
            // it to 0 and closes the activity.
            int count = Convert.ToInt32(workflowInstance.Attributes[this.Name + "ForEachCount"]);
            count--;
            workflowInstance.Attributes[this.Name + "ForEachCount"] = Convert.ToString(count);

            // Using <= rather than == also closes the activity if the count has gone below zero.
            if (count <= 0)
            {
                IUserInfo currentUser = WorkflowInstanceDataManager.Instance.GetUser(this);
                this.TrackData(new UserActionTrackData(currentUser, this.Title, String.Format("Foreach '{0}' completed.", this.Title)));
                context.CloseActivity();
            }
        }

        #endregion
    }
}

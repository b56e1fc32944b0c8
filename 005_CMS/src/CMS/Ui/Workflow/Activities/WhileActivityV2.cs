using System;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Generic;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.ComponentModel.Serialization;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Design;
using System.Workflow.Runtime;
using System.Workflow.Activities.Rules;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Text;
using System.Xml;

using CMS.Business.Doc;
using CMS.Business.Util;
using CMS.Business.DataDriven;
using CMS.Business.User;
using CMS.Business.Workflow;
using CMS.Business.Workflow.Activities;
using CMS.Ui.Workflow.Editors;

namespace CMS.Ui.Workflow.Activities
{
    [ToolboxItem(typeof(WhileActivityToolboxItemV2))]
    [ActivityValidator(typeof(WhileActivityValidatorV2))]
    [Designer(typeof(WhileActivityDesigner), typeof(IDesigner))]
    [Description("Continually executes a series of Activities until a condition on the Source Object is met.")]
    internal sealed class WhileActivityV2 : ACompositeActivityV2
    {
        #region Dependency properties

        public static DependencyProperty AttributeProperty = System.Workflow.ComponentModel.DependencyProperty.Register("Attribute", typeof(BranchAttribute), typeof(WhileActivityV2), new PropertyMetadata(DependencyPropertyOptions.Metadata));

        /// <summary>
        /// Specifies the 'Attribute' evaluated by the loop.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Editor(typeof(BranchAttributeTypeEditor), typeof(UITypeEditor))]
        [Category("Query")]
        [Description("The is the attribute or combination of attributes that will determine whether or not to continue executing the loop.")]
        [RefreshProperties(RefreshProperties.Repaint)]
        [DefaultValue(null)]
        public BranchAttribute Attribute
        {
            get
            {
                return (BranchAttribute)GetValue(AttributeProperty);
            }
            set
            {
                SetValue(AttributeProperty, value);
            }
        }

        public static DependencyProperty ComparisonProperty = System.Workflow.ComponentModel.DependencyProperty.Register("Comparison", typeof(BranchComparison), typeof(WhileActivityV2));

        /// <summary>
        /// Specifies the 'Comparison' applied to the attribute.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Editor(typeof(BranchComparisonTypeEditor), typeof(UITypeEditor))]
        [Category("Query")]
        [Browsable(true)]
        [Description("This is the comparison that will be applied to the attribute to evaluate the loop. Use the 'Otherwise' comparison operator if you would like to provide default branching for situations where no branch evaluation is executed.")]
        public BranchComparison Comparison
        {
            get
            {
                return (BranchComparison)GetValue(ComparisonProperty);
            }
            set
            {
                SetValue(ComparisonProperty, value);
            }
        }

        public static readonly DependencyProperty ValueProperty = System.Workflow.ComponentModel.DependencyProperty.Register("Value", typeof(string), typeof(WhileActivityV2), new PropertyMetadata(DependencyPropertyOptions.Metadata));

        /// <summary>
        /// The 'Value' that must match the 'Comparison' to break the loop.
        /// </summary>
        [Editor(typeof(TextTypeEditor), typeof(UITypeEditor))]
        [Category("Query")]
        [Description("This is the 'Value' that must match the 'Comparison' in order for the loop to stop executing.")]
        [RefreshProperties(RefreshProperties.Repaint)]
        [DefaultValue("")]
        public string Value
        {
            get
            {
                return (string)GetValue(ValueProperty);
            }
            set
            {
                SetValue(ValueProperty, value);
            }
        }

        #endregion

        #region Properties

        [Browsable(false)]
        public override List<Type> Ancestry
        {
            get
            {
                List<Type> ancestry = base.Ancestry;
                ancestry.Add(typeof(WhileActivity));
                return ancestry;
            }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Default constructor.
        /// </summary>
        public WhileActivityV2() : base()
        {
            InitializeComponent();
        }

        #endregion

        #region Overrides

        /// <summary>
        /// This gets the enabled status of this activity.
        /// </summary> 
        /// <returns>True if enabled otherwise False</returns>
        public override bool IsEnabled
        {
            get
            {
                return CMS.Config.CMSConfigurationSettings.GetConfigBoolean("cms.workflow.while.activity", true);
            }
        }

        public override bool IsSupported(IDDInfoDescriptor sourceObject, ref List<string> messages)
        {
            return this.Attribute.IsSupported(sourceObject);
        }

        protected override ActivityExecutionStatus Execute(ActivityExecutionContext context)
        {
            return _Execute(context);
        }

        protected override ActivityExecutionStatus ContinueAfterUserResolve(ActivityExecutionContext context)
        {
            try
            { 
                return this.ContinueAfterUserResolveSafe(context);
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
                return ActivityExecutionStatus.Closed;
            }
        }

        private ActivityExecutionStatus ContinueAfterUserResolveSafe(ActivityExecutionContext context)
        {
            return EvaluateWhileClause(context);
        }

        /// <summary>
        /// Evaluates the while clause with enclosed activity.
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        private ActivityExecutionStatus EvaluateWhileClause(ActivityExecutionContext context)
        {
            try
            {
                List<IUserInfo> users = this.Users;

                if (users == null || users.Count == 0)
                {
                    return ActivityExecutionStatus.Closed;
                }

                IUserInfo user = users[0];

                WorkflowInstanceData instance = WorkflowInstanceDataManager.Instance.GetInstance(WorkflowInstanceId);
                if (instance == null)
                {
                    return ActivityExecutionStatus.Closed;
                }

                object obj = this.Attribute.GetValue(instance.SourceObject, instance.InstanceId);

                if (obj == null || String.IsNullOrEmpty(obj.ToString()))
                {
                    return ActivityExecutionStatus.Closed;
                }

                this.TrackData(new UserActionTrackData(instance.InstanceOwner, this.Name, this.Title, String.Format("Evaluating While Clause 'Loop where '{0}' '{1}' '{2}'.", this.Attribute, this.Comparison.Comparison, this.Value)));

                if (this.Comparison.Evaluate(obj, this.Value))
                {
                    Activity activity = this.EnabledActivities[0].Clone();

                    string title = string.Format("{0} - {1}", this.Title, instance.SourceObject.Name);

                    if (activity is IActivityInfo)
                    {
                        (activity as IActivityInfo).Title = title;
                    }

                    string docFilename = FileSystemLayer.GetTempFileName();

                    try
                    {
                        XmlTextWriter writer = new XmlTextWriter(docFilename, Encoding.Default);
                        WorkflowMarkupSerializer serializer = new WorkflowMarkupSerializer();
                        serializer.Serialize(writer, activity);
                        writer.Close();

                        XmlReader reader = new XmlTextReader(docFilename);
                        Activity clone = serializer.Deserialize(reader) as Activity;
                        reader.Close();

                        //Add to root activity to the clone
                        RootWorkflowActivity root = new RootWorkflowActivity();
                        root.Name = title;
                        root.SetValue(WorkflowMarkupSerializer.XClassProperty, null);
                        root.Activities.Add(clone);

                        writer = new XmlTextWriter(docFilename, Encoding.Default);
                        serializer.Serialize(writer, root);
                        writer.Close();

                        //When we come back, the job will be started but not reassigned so we
                        //need to deal with it here.
                        CMSLogger.Logger.Debug(System.Reflection.MethodInfo.GetCurrentMethod().ReflectedType.Name + "." + System.Reflection.MethodInfo.GetCurrentMethod().Name + " - Created temp file '" + docFilename + "'");
                        WorkflowInstanceData newInstance = WorkflowEngine.Instance.StartDynamic(instance.InstanceId, instance.SourceObject, user, instance.Users, docFilename);
                        WorkflowQueue queue = this.GetQueue(context, newInstance.QueueName);
                        if (queue.Count > 0)
                        {
                            queue.Dequeue();
                            this.RemoveQueue(context, newInstance.QueueName);
                            return this.EvaluateWhileClause(context);
                        }
                        else
                        {
                            //When the enclosed actvity is completed, reevalate the while clause to start next activity.
                            queue.QueueItemAvailable += WhileCompleted;
                        }

                        return ActivityExecutionStatus.Executing;
                    }
                    catch (Exception ex)
                    {
                        CMSLogger.Logger.Error(ex);
                        return ActivityExecutionStatus.Closed;
                    }
                    finally
                    {
                        FileSystemLayer.TryDeleteIfExists(docFilename);
                    }
                }

                this.TrackData(new UserActionTrackData(instance.InstanceOwner, this.Name, this.Title, String.Format("While condition satisfied.")));
                return ActivityExecutionStatus.Closed;
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
                return ActivityExecutionStatus.Closed;
            }
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// Handles the enclosed activity completion and re-evaluates the while clause,
        /// closing this activity when the loop ends.
        /// </summary>
        private void WhileCompleted(object sender, QueueEventArgs e)
        {
            try
            {
                ActivityExecutionContext context = sender as ActivityExecutionContext;

                WorkflowQueue queue = this.GetQueue(context, e.QueueName);
                if (queue == null)
                {
                    CMSLogger.Logger.Error("It was not possible to get the Queue " + e.QueueName);
                    context.CloseActivity();
                    return;
                }

                queue.Dequeue();
                this.RemoveQueue(context, e.QueueName);

                WorkflowInstanceData instance = WorkflowInstanceDataManager.Instance.GetInstance(WorkflowInstanceId);
                if (instance == null)
                {
                    // this happens if terminate was called, the raiseEvents level is set
                    // to terminate the executing activity and we get here before we receive the terminate
                    // event
                    context.CloseActivity();
                    return;
                }

                if (this.EvaluateWhileClause(context) == ActivityExecutionStatus.Closed)
                {
                    context.CloseActivity();
                    return;
                }

                return;

            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
                (sender as ActivityExecutionContext)?.CloseActivity();
                return;
            }
        }

        #endregion

        #region Designer generated code - DO NOT EDIT OUTSIDE OF DESIGNER

        /// <summary>
        /// Creates the components.
        /// </summary>
        private void InitializeComponent()
        {
            this.Title = this.toolboxName = "While";
            this.Comparison = new BranchComparison("Equal To");
        }

        #endregion
    }
}

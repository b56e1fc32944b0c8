/*
 * Defines a workflow activity that adds or removes labels on a matter, holding the labels and the
 * action in dependency properties so the designer can edit and serialise them. When it runs after
 * its users are resolved, it substitutes text into Title and Description and checks that the
 * source object is a matter. It then asks every ILabelControl plugin to read the matter's current
 * labels and commit the label IDs with the chosen action. A tracking entry with the before and
 * after labels is written, and every failure path is logged and still ends the activity as Closed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Design;
using CMS.Business.DataDriven;
using CMS.Business.DataDriven.Archive;
using CMS.Business.Plugin;
using CMS.Business.User;
using CMS.Business.Util;
using CMS.Business.Workflow;
using CMS.Business.Workflow.Requests;
using CMS.EvlaLin.Interface;
using CMS.Ui.Workflow.Editors;

namespace CMS.Ui.Workflow.Activities
{
    /// <summary>
    /// Workflow activity to add or remove a matter label to a matter
    /// </summary>
    [Designer(typeof(MatterLabelActivityDesigner))]
    [System.ComponentModel.ToolboxItem(typeof(ActivityToolboxItem))]
    [System.Workflow.ComponentModel.Compiler.ActivityValidator(typeof(MatterLabelActivityValidator))]
    public class MatterLabelActivity : AActivityV2
    {
        /// <summary>
        /// Dependency property for the matter labels property.
        /// </summary>
        public static DependencyProperty LabelsProperty = DependencyProperty.Register("Labels", typeof(LabelCollection), typeof(MatterLabelActivity));
        /// <summary>
        /// Dependency property for the function property.
        /// </summary>
        public static readonly DependencyProperty FunctionProperty = DependencyProperty.Register("Function", typeof(LabelAction), typeof(MatterLabelActivity));

        /// <inheritdoc/>
        [System.ComponentModel.Browsable(false)]
        [DefaultValue("")]
        public override string Description { get; set; }

        /// <summary>
        /// Sets or gets the matter labels
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [RefreshProperties(RefreshProperties.Repaint)]
        [Editor(typeof(LabelEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [Category("Information")]
        [Browsable(true)]
        [Description("The Labels associated with the matter.")]
        [DisplayName("Label(s)")]
        [DefaultValue("")]
        public LabelCollection Labels
        {
            get
            {
                // An unset property yields a fresh empty collection that is not stored, so items
                // added to it are lost unless the collection is assigned back through the setter.
                var value = GetValue(LabelsProperty);
                if (value == null)
                    return new LabelCollection();

                return (LabelCollection)value;
            }
            set { SetValue(LabelsProperty, value); }
        }

        /// <summary>
        /// Sets or gets the modification process.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [RefreshProperties(RefreshProperties.Repaint)]
        [Category("Information")]
        [Browsable(true)]
        [Description("This defines whether you want to add or remove labels.")]
        [DefaultValue("Add")]
        public LabelAction Function
        {
            get { return (LabelAction)GetValue(FunctionProperty); }
            set { SetValue(FunctionProperty, value); }
        }

        /// <inheritdoc />
        [Browsable(false)]
        public override string Category => "Accounts";

        /// <inheritdoc />
        public override bool IsEnabled => true;

        /// <summary>
        /// Constructor for the matter action label workflow activity
        /// </summary>
        public MatterLabelActivity()
        {
            // Sets both Title and toolboxName to the same display text.
            InitializeComponent();
        }

        /// <summary>
        /// Setting the name of the workflow activity.
        /// </summary>
        private void InitializeComponent()
        {
            this.Title = this.toolboxName = "Matter Labels";
        }

        ///<inheritdoc/>
        protected override System.Workflow.ComponentModel.ActivityExecutionStatus ContinueAfterUserResolve(ActivityExecutionContext context)
        {
            // Wraps the real work so any exception is logged with its full detail and the activity
            // closes instead of faulting.
            try
            { return ContinueAfterUserResolveSafe(context); }
            catch (Exception exception)
            { CMSLogger.Logger.Error(exception); return System.Workflow.ComponentModel.ActivityExecutionStatus.Closed; }
        }

        private System.Workflow.ComponentModel.ActivityExecutionStatus ContinueAfterUserResolveSafe(ActivityExecutionContext context)
        {
            try
            {
                List<IUserInfo> users = this.Users;
                // With no resolved users the activity closes without touching any labels; this
                // non-empty check also lets users.First() below succeed.
                if (users == null || users.Count == 0) { return System.Workflow.ComponentModel.ActivityExecutionStatus.Closed; }

                WorkflowInstanceData workflowInstanceData = WorkflowInstanceDataManager.Instance.GetInstance(this.WorkflowInstanceId);
                if (workflowInstanceData == null) { return System.Workflow.ComponentModel.ActivityExecutionStatus.Closed; }

                // Title and Description are substituted together and read back by position, so
                // index 0 must stay the title and index 1 the description.
                List<string> strings = new List<string>() { Title, Description };
                strings = DocumentLibraryUtil.Instance.TextSubstitution(workflowInstanceData.SourceObject, strings);
                string title = strings[0];
                string description = strings[1];

                // Only sources implementing ICaseInfoDescriptor are treated as matters; any other
                // source is tracked against the first user and logged, with no labels changed.
                if (!(workflowInstanceData.SourceObject is ICaseInfoDescriptor))
                {
                    TrackData(new UserActionTrackData(users.First(), this.Name, title, $"Matter Label Activity only runs on Matters"));
                    CMSLogger.Logger.Error("Matter Label Activity only runs on Matters");
                    return System.Workflow.ComponentModel.ActivityExecutionStatus.Closed;
                }
                // The plugins receive only the label IDs; the label names are used later for the
                // tracking message.
                long[] labelIDs = Labels.Collection.Select(l => l.LabelID).ToArray();
                var pluginManager = new PluginManager();
                //Import Plugin from CMSEvlaLinSharedLibrary
                pluginManager.InterfacePlugin = true;
                pluginManager.PluginType = typeof(ILabelControl);
                try
                {
                    List<string> preUpdateLabels = new List<string>();
                    string matterReference = (workflowInstanceData.SourceObject as ICaseInfoDescriptor).Reference;
                    string trackingMessage = string.Empty;

                    // Each plugin overwrites preUpdateLabels, so the message reflects the labels
                    // read by the last plugin; with no plugins the list stays empty and the
                    // message shows Empty.
                    foreach (ILabelControl labelControl in pluginManager.GetPlugins())
                    {
                        // The current labels are read before Commit so the tracking message can
                        // show the state prior to the change.
                        preUpdateLabels = labelControl.GetPreUpdateLabelsForObject((short)LANBEREX.Accounting.Interface.Constants.LabelType.Matter, workflowInstanceData.SourceObject.ID);
                        labelControl.Commit(workflowInstanceData.SourceObject.ID, (short)Function, (short)LANBEREX.Accounting.Interface.Constants.LabelType.Matter, labelIDs);

                    }
                    trackingMessage = GetTrackingMessage(matterReference, preUpdateLabels);
                    TrackData(new UserActionTrackData(workflowInstanceData.InstanceOwner, this.Name, title, trackingMessage));

                }
                catch (Exception e)
                {
                    // A failure in any plugin skips the success message and records a failure
                    // entry against the instance owner instead; the activity still closes.
                    TrackData(new UserActionTrackData(workflowInstanceData.InstanceOwner, this.Name, title, $"Matter Label not updated. Hit an issue changing Matter label to {Labels} for {(workflowInstanceData.SourceObject as ICaseInfoDescriptor).Reference}"));
                    CMSLogger.Logger.Error($"Error updating Matter Labels: \n" + e.Message);
                }

                return System.Workflow.ComponentModel.ActivityExecutionStatus.Closed;

            }
            catch (Exception exception)
            {
                // Only the exception message is logged here, unlike the outer handler, and the
                // activity still closes.
                CMSLogger.Logger.Error(exception.Message);
                return System.Workflow.ComponentModel.ActivityExecutionStatus.Closed;
            }
        }

        /// <summary>
        /// Method to generate a workflow tracking message
        /// </summary>
        /// <param name="reference"></param>
        /// <param name="preUpdateLabels"></param>
        /// <returns></returns>
        public string GetTrackingMessage(string reference, List<string> preUpdateLabels)
        {
            // The doubled braces inside the interpolated string become single braces, leaving {0},
            // {1} and {2} placeholders for string.Format below.
            string trackingMessage = $"Matter Label(s) updated from {{0}} to {{1}} for {{2}}";
            // Predicts the labels after the change from the pre-update list and the configured
            // label names, without asking the plugins again.
            List<string> updatedLabels = new List<string>(preUpdateLabels);
            List<string> labels = Labels.Collection.Select(l => l.LabelName).ToList();

            switch (Function)
            {
                // For example pre-update A,B with configured labels B,C gives A,B,C once Distinct
                // drops the repeated B.
                case LabelAction.Add:
                    updatedLabels.AddRange(labels);
                    updatedLabels = updatedLabels.Distinct().ToList();
                    break;
                case LabelAction.RemoveAll:
                    updatedLabels = new List<string>();
                    break;
                // Any other Function value removes the configured names, so pre-update A,B with
                // label B leaves A.
                default:
                    updatedLabels.RemoveAll(labels.Contains);
                    break;

            }
            //If the labels are empty show the user that there are no labels.
            if(string.IsNullOrWhiteSpace(string.Join(",", preUpdateLabels)))
                preUpdateLabels = new List<string> { "Empty" };

            // Joining before the blank check also treats a list holding only blank names as empty.
            if (string.IsNullOrWhiteSpace(string.Join(",", updatedLabels)))
                updatedLabels = new List<string> { "Empty" };

            // For a matter reference M1 going from no labels to A this yields "Matter Label(s)
            // updated from Empty to A for M1".
            return string.Format(trackingMessage,
                            string.Join(",", preUpdateLabels),
                            string.Join(",", updatedLabels),
                            reference);
        }
    }
}

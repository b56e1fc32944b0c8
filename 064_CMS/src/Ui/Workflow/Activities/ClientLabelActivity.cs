/*
 * Workflow activity that adds or removes labels on the client behind a workflow instance, or on
 * the client that owns a matter, and then records a tracking entry with the label lists before and
 * after. ContinueAfterUserResolve wraps the Safe method. That method resolves the client id,
 * passes the selected label ids and the chosen action to each label-control plugin, and builds the
 * tracking text with GetTrackingMessage. Labels and Function are set in the designer, edited
 * through LabelEditor and checked by ClientLabelActivityValidator. Every path, failures included,
 * returns Closed.
 */
using CMS.Business.User;
using CMS.Business.Workflow;
using CMS.EvlaLin.Interface;
using log4net;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Workflow.Activities;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.ComponentModel.Design;
using CMS.Business.Workflow.Activities;
using CMS.Business.Util;
using System.Data;
using System.Windows.Forms;
using CMS.Business;
using CMS.Business.Workflow.Requests;
using CMS.Ui.Workflow.Editors;
using LANBEREX.Accounting.Interface;
using LANBEREX.Infrastructure.Interface;
using CMS.Business.Client;
using CMS.Business.DataDriven;

namespace CMS.Ui.Workflow.Activities
{
    /// <summary>
    /// This activity is used to update client labels.
    /// </summary>

    /// Activity in workflow.
    [ToolboxItem(typeof(ActivityToolboxItem))]
    [ActivityValidator(typeof(ClientLabelActivityValidator))]
    [Designer(typeof(ClientLabelActivityDesigner))]
    public class ClientLabelActivity : AActivityV2
    {
        #region Delegate Implementations
        /// <summary>
        /// This event handler is called when the activity continues after the user has been resolved.
        /// </summary>
        /// <param name="context">type: ActivityExecutionContext</param>
        /// <returns>Return enum ActivityExecutionStatus.</returns>
        protected override ActivityExecutionStatus ContinueAfterUserResolve(ActivityExecutionContext context)
        {
            // Last-resort guard: any exception that escapes the Safe method is logged, and the
            // activity still reports Closed instead of faulting.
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
        /// Updates the labels of the client the workflow runs on.
        /// </summary>
        /// <param name="context">type: ActivityExecutionContext</param>
        /// <returns>Return enum ActivityExecutionStatus.</returns>
        private ActivityExecutionStatus ContinueAfterUserResolveSafe(ActivityExecutionContext context)
        {
            try
            {
                List<IUserInfo> users = Users;
                // users[0] is read further down for tracking, so an empty or missing user list has
                // to stop here.
                if (users == null || users.Count == 0)
                {
                    return ActivityExecutionStatus.Closed;
                }

                WorkflowInstanceData instanceData = WorkflowInstanceDataManager.Instance.GetInstance(WorkflowInstanceId);
                if (instanceData == null)
                {
                    return ActivityExecutionStatus.Closed;
                }

                // Title and Description are substituted against the source object together, and
                // the result is read by position: index 0 is the title and index 1 the
                // description.
                List<string> inputs = new List<string> { Title, Description };
                inputs = Business.DataDriven.Archive.DocumentLibraryUtil.Instance.TextSubstitution(instanceData.SourceObject, inputs, null, null);
                string title = inputs[0];
                string description = inputs[1];

                // Only client and matter sources are accepted. Anything else is tracked against
                // the first resolved user and logged before the activity closes.
                if (!(instanceData.SourceObject is IClientInfoDescriptor) && !(instanceData.SourceObject is ICaseInfoDescriptor))
                {
                    TrackData(new UserActionTrackData(users[0], this.Name, title, string.Format("Client Label Activity only runs on Clients and Matters")));
                    CMSLogger.Logger.Error("Client Label Activity only runs on Clients and Matters");
                    return ActivityExecutionStatus.Closed;
                }

                // A client source supplies its own ID. For a matter, the owning client's id is
                // looked up, so both branches end with a client id.
                int clientId = 0;
                if (instanceData.SourceObject is IClientInfoDescriptor)
                {
                    clientId = instanceData.SourceObject.ID;
                }
                else
                {
                    clientId = Business.Client.ClientMgmtSession.Session.GetClientIdForCase(instanceData.SourceObject.ID);
                }
                // Labels falls back to an empty collection when unset, so this array can be empty
                // but is not null.
                long[] labelIds = Labels.Collection.Select(l => l.LabelID).ToArray();

                // The plugin manager is set up to discover ILabelControl implementations; each one
                // found is asked to apply the change below.
                Business.Plugin.PluginManager plugin = new Business.Plugin.PluginManager();
                plugin.InterfacePlugin = true;
                plugin.PluginType = typeof(ILabelControl);

                try
                {
                    List<string> preUpdateLabels = new List<string>();
                    // Only matter sources supply a reference for the tracking text. For clients it
                    // stays empty, and GetTrackingMessage then adds no suffix.
                    string caseReference = ((instanceData.SourceObject is ICaseInfoDescriptor) ? (instanceData.SourceObject as ICaseInfoDescriptor).Reference : string.Empty);
                    string reference = string.Empty;

                    // In each pass the current labels are read before Commit. preUpdateLabels is
                    // reassigned on every pass, so after the loop it holds the last plugin's list,
                    // and it stays empty when no plugin is found.
                    foreach (ILabelControl lc in plugin.GetPlugins())
                    {
                        preUpdateLabels = lc.GetPreUpdateLabelsForObject(0, clientId);
                        // Function is passed as a short, so Commit receives the numeric value of
                        // the LabelAction.
                        lc.Commit(clientId, (short)Function, 0, labelIds);
                    }


                    reference = GetTrackingMessage(caseReference, preUpdateLabels);

                    // Successful updates are tracked under the instance owner, not under the first
                    // resolved user used in the rejection path above.
                    TrackData(new UserActionTrackData(instanceData.InstanceOwner, this.Name, title, reference));
                }
                catch (Exception ex)
                {
                    // An exception from any plugin skips the remaining plugins and the normal
                    // tracking entry; a failure entry is recorded instead and the activity still
                    // closes.
                    TrackData(new UserActionTrackData(instanceData.InstanceOwner, this.Name, title, string.Format("Client Label not updated. Hit an issue changing client label to {0} for {1}", Labels, (instanceData.SourceObject as IClientInfoDescriptor)?.Reference)));
                    CMSLogger.Logger.Error("Error updating Client Labels: \n" + ex.Message);
                }

                return ActivityExecutionStatus.Closed;
            }
            catch (Exception ex2)
            {
                CMSLogger.Logger.Error(ex2.Message);

                return ActivityExecutionStatus.Closed;
            }
        }

        /// <summary>
        /// Builds the tracking text by predicting the labels after the update from the list before
        /// it, the names in Labels and Function; it does not read them again after Commit. Example:
        /// before [VIP], Labels [Gold, VIP], Add gives "Client Label(s) updated from VIP to
        /// VIP,Gold", and a reference M1 appends " Initiated from M1.".
        /// </summary>
        public string GetTrackingMessage(string reference, List<string> preUpdateLabels)
        {
            string activityDetails = "Client Label(s) updated from {0} to {1}";
            // A copy is taken so the branches below can change the post list while the caller's
            // pre list stays intact.
            List<string> postUpdateLabels = new List<string>(preUpdateLabels);
            List<string> labelNames = Labels.Collection.Select(l => l.LabelName).ToList();
            string message = string.Empty;

            if (Function == LabelAction.Add)
            {
                postUpdateLabels.AddRange(labelNames);
                // Distinct keeps the first occurrence of each name, so existing labels keep their
                // order and only new names are appended.
                postUpdateLabels = postUpdateLabels.Distinct().ToList();
            }
            else if (Function == LabelAction.RemoveAll)
            {
                postUpdateLabels = new List<string>();
            }
            else
            {
                // Any action other than Add and RemoveAll removes the selected names by exact,
                // case-sensitive match. For example, [VIP, Gold] with Gold removed leaves [VIP].
                postUpdateLabels.RemoveAll(labelNames.Contains);
            }
            // A list whose joined text is blank is shown as the word Empty, so neither side of the
            // message is blank. For example, RemoveAll on [VIP] reads "from VIP to Empty".
            if (string.IsNullOrWhiteSpace(string.Join(",", preUpdateLabels)))
            {
                preUpdateLabels = new List<string> { "Empty" };
            }
            if (string.IsNullOrWhiteSpace(string.Join(",", postUpdateLabels)))
            {
                postUpdateLabels = new List<string> { "Empty" };
            }

            message = string.Format(activityDetails, string.Join(",", preUpdateLabels), string.Join(",", postUpdateLabels));

            if (!string.IsNullOrWhiteSpace(reference))
            {
                message = message + " Initiated from " + reference + ".";
            }

            return message;
        }

        #endregion

        #region Dependency properties
        /// <summary>
        /// Define Labels Dependency property.
        /// </summary>
        public static DependencyProperty LabelsProperty = DependencyProperty.Register("Labels", typeof(LabelCollection), typeof(ClientLabelActivity));


        /// <summary>
        /// When nothing is stored, the getter returns a new empty collection without saving it, so
        /// changes to that instance are kept only if it is assigned back through the setter.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [RefreshProperties(RefreshProperties.Repaint)]
        [Editor(typeof(LabelEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [Category("Information")]
        [Browsable(true)]
        [Description("The Labels associated with the client.")]
        [DisplayName("Label(s)")]
        [DefaultValue("")]
        public LabelCollection Labels
        {
            get
            {
                object result = GetValue(LabelsProperty);
                if (result == null) return new LabelCollection();
                return (LabelCollection)result;
            }
            set
            {
                SetValue(LabelsProperty, value);
            }
        }

        /// <summary>
        /// Define the dependency property Function
        /// </summary>
        public static readonly DependencyProperty FunctionProperty = DependencyProperty.Register("Function", typeof(LabelAction), typeof(ClientLabelActivity));

        /// <summary>
        /// Gets/sets the label action.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [RefreshProperties(RefreshProperties.Repaint)]
        [Category("Information")]
        [Browsable(true)]
        [Description("This defines whether you want to add or remove labels.")]
        [DefaultValue("Add")]
        public LabelAction Function
        {
            get
            {
                return (LabelAction)GetValue(FunctionProperty);
            }
            set
            {
                SetValue(FunctionProperty, value);
            }
        }
        #endregion

        #region Overriden Methods

        /// <summary>
        /// Description, hidden from the Properties.
        /// </summary>
        [Browsable(false)]
        [DefaultValue("")]
        public override string Description { get; set; }

        /// <summary>
        /// Gets the toolbox category.
        /// </summary>
        [Browsable(false)]
        public override string Category
        {
            get
            {
                // Places the activity under the Accounts group in the designer toolbox.
                return "Accounts";
            }
        }

        public override bool IsEnabled
        {
            get
            {
                return true;
            }
        }

        #endregion
        #region ctor
        /// <summary>
        /// Default constructor
        /// </summary>
        public ClientLabelActivity()
        {
            // Title also serves as the default text for run-time substitution.
            InitializeComponent();
        }
        #endregion
        #region private methods
        private void InitializeComponent()
        {
            this.Title = this.toolboxName = "Client Labels";
        }
        #endregion

    }
}

/*
 * Workflow activity that changes the debtor plan of the client a workflow instance runs on. The
 * designer sets Prompt and DebtorPlan through dependency properties, and the class attributes link
 * it to UpdateDebtorPlanActivityValidator and UpdateDebtorPlanActivityDesigner. At run time
 * ContinueAfterUserResolve loads the instance, substitutes placeholders in Title and Description,
 * rejects every source that is not a client, and builds an UpdateDebtorPlanActivityRequest. With
 * Prompt on, the request is issued and left for confirmation. With Prompt off, the plan is
 * committed at once through every IUpdateDebtorPlanRequestControl plugin. Each failure path logs
 * and returns Closed.
 */
using CMS.Business.DataDriven;
using CMS.Business.DataDriven.Archive;
using CMS.Business.Plugin;
using CMS.Business.Util;
using CMS.Business.Workflow;
using CMS.Business.Workflow.Activities;
using CMS.Business.Workflow.Requests;
using CMS.Config;
using CMS.Ui.Workflow.Editors;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.ComponentModel.Design;
using CMS.EvlaLin.Interface;
using CMS.Business.User;

namespace CMS.Ui.Workflow.Activities
{
    [ToolboxItem(typeof(ActivityToolboxItem))]
    [ActivityValidator(typeof(UpdateDebtorPlanActivityValidator))]
    [Designer(typeof(UpdateDebtorPlanActivityDesigner))]
    public class UpdateDebtorPlanActivity : AActivityV2
    {
        /// <summary>
        /// Backing store for Prompt, so that the value is saved with the workflow definition.
        /// </summary>
        public static DependencyProperty PromptProperty = DependencyProperty.Register("Prompt", typeof(bool), typeof(UpdateDebtorPlanActivity));
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [RefreshProperties(RefreshProperties.Repaint)]
        [Category("Information")]
        [Browsable(true)]
        [Description("Determines whether to automatically create the  debtor plan change request, or wait for user confirmation")]
        [DefaultValue("")]
        public bool Prompt
        { 
            get
            {
                object value = this.GetValue(PromptProperty);
                // Unset reads as true, so by default the change waits for user confirmation.
                return (value == null ? true : (bool)value);
    
            }

            set { this.SetValue(PromptProperty, value); }

        }

        public static DependencyProperty DebtorPlanProperty = DependencyProperty.Register("DebtorPlan", typeof(DebtorPlanAggregate), typeof(UpdateDebtorPlanActivity));
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [RefreshProperties(RefreshProperties.Repaint)]
        [Editor(typeof(DebtorPlanEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [Category("Debtor Plan")]
        [Browsable(true)]
        [Description("The debtor plan associated with the client.")]
        public DebtorPlanAggregate DebtorPlan
        {
            get
            {
                object value = GetValue(DebtorPlanProperty);
                // Never null: when unset, each read returns a new empty aggregate, and edits to
                // that object are not stored unless it is assigned back through the setter.
                return value == null ? new DebtorPlanAggregate() : (DebtorPlanAggregate)value;
            }

            set { this.SetValue(DebtorPlanProperty, value); }

        }

        [Browsable(false)]
        public override string Category
        {
            get
            {
                return "Accounts";
            }
        }

        /// <summary>
        /// Always available, with no configuration flag.
        /// </summary>
        public override bool IsEnabled
        {
            get { return true; }
        }

        public UpdateDebtorPlanActivity()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Toolbox name and default Title both start as "Update Debtor Plan".
        /// </summary>
        private void InitializeComponent()
        {
            this.Title = this.toolboxName = "Update Debtor Plan";
        }

        /// <summary>
        /// Outer guard that logs the full exception if anything escapes the inner method.
        /// </summary>
        protected override ActivityExecutionStatus ContinueAfterUserResolve(ActivityExecutionContext context)
        {
            try
            {
                return ContinueAfterUserResolveSafe(context);
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
                return ActivityExecutionStatus.Closed;
            }
        }
        private ActivityExecutionStatus ContinueAfterUserResolveSafe(ActivityExecutionContext context)
        {
            try
            {
                // Only the first resolved user is used, as recipient and for tracking; with no
                // users the activity closes without tracking anything.
                List<IUserInfo> destination = this.Users;
                if (destination == null || destination.Count == 0)
                    return ActivityExecutionStatus.Closed;
                WorkflowInstanceData instance = WorkflowInstanceDataManager.Instance.GetInstance(this.WorkflowInstanceId);
                if (instance == null)
                {
                    return ActivityExecutionStatus.Closed;
                }
                List<string> textList = new List<string>()
        {
          this.Title,
          this.Description
        };
                // Results come back in input order: index 0 is the resolved title and index 1 the
                // request comment.
                List<string> stringList = DocumentLibraryUtil.Instance.TextSubstitution(instance.SourceObject, textList, null, null);
                string activityTitle = stringList[0];
                string comment = stringList[1];
                // check to make sure it is only usable on client
                if (!(instance.SourceObject is IClientInfoDescriptor))
                {
                    // Matters and any other non-client sources are tracked against the first user
                    // and closed before any request is built.
                    TrackData(new UserActionTrackData(destination[0], this.Name, activityTitle,
                        string.Format("Update Debtor Plan Activity only runs on Clients", activityTitle,
                            destination[0].FriendlyName)));
                    CMSLogger.Logger.Error("Update Debtor Plan Activity only runs on Clients");
                    return ActivityExecutionStatus.Closed;
                }

                // There is no client/matter flag, unlike the rate set request, because only
                // clients get this far.
                IActivityRequestInfo request = new UpdateDebtorPlanActivityRequest(UidGenerater.Instance.Next, activityTitle, this.WorkflowInstanceId, instance.SourceObject, this.Broadcast, this.broadcastId, destination[0], DebtorPlan.DebtorPlanID);
                if (Prompt)
                {
                    // If the request cannot be issued, nothing is tracked and the activity closes.
                    if (!WorkflowInstanceDataManager.Instance.IssueRequest(this, request, comment))
                    {
                        return ActivityExecutionStatus.Closed;
                    }
                    // A broadcastId of -1 gives the single-user message credited to the first
                    // user; any other value gives the broadcast message credited to the instance
                    // owner.
                    if (this.broadcastId == -1L)
                    {
                        TrackData(new UserActionTrackData(destination[0], Name, activityTitle,
                            string.Format("Requesting attribute update for '{0}' by {1}.", activityTitle,
                                destination[0].FriendlyName)));
                    }
                    else
                    {
                        TrackData(new UserActionTrackData(instance.InstanceOwner, Name, activityTitle,
                            string.Format("Broadcasting request for attribute update for '{0}' to '{1}' users.",
                                activityTitle, User)));
                    }

                    // The status returned by ConfirmRequest goes straight back to the workflow
                    // runtime.
                    return ConfirmRequest(context, request);
                }
                else
                {
                    // Loads all IUpdateDebtorPlanRequestControl plugins, and each one receives the
                    // same commit.
                    PluginManager updatecontrols = new PluginManager();
                    updatecontrols.InterfacePlugin = true;
                    updatecontrols.PluginType = typeof(IUpdateDebtorPlanRequestControl);
                    try
                    {
                        // The client ID is passed as a nullable long; if one plugin's Commit
                        // throws, the plugins after it are skipped and the catch below runs.
                        foreach (object control in updatecontrols.GetPlugins())
                        {
                            ((IUpdateDebtorPlanRequestControl) control).Commit(
                                new long?(instance.SourceObject.ID), DebtorPlan.DebtorPlanID);
                        }
                        // The cast to IClientInfoDescriptor holds because non-client sources
                        // returned earlier; the message is tracked even when no plugin was loaded.
                        TrackData(new UserActionTrackData(instance.InstanceOwner, this.Name, activityTitle,
                            "Debtor Plan updated to " + DebtorPlan.PlanName + " for " +
                            ((IClientInfoDescriptor)(object)instance.SourceObject).Reference));
                    }
                    catch (Exception ex)
                    {
                        // The failure is tracked against the instance owner with the plan name and
                        // client reference, and only the exception message is logged.
                        TrackData(new UserActionTrackData(instance.InstanceOwner, this.Name, activityTitle,
                            "Debtor plan not updated. Hit an issue changing debtor plan to " + DebtorPlan.PlanName +
                            " for " + ((IClientInfoDescriptor) (object) instance.SourceObject).Reference));
                        CMSLogger.Logger.Error("Error updating debtor plan: \n" + ex.Message);
                    }

                    // Success and failure both close the activity, so a failed commit does not
                    // fault the workflow.
                    return ActivityExecutionStatus.Closed;
                }
            }
            catch (Exception ex)
            {
                // The inner catch logs only the message, while the outer wrapper logs the whole
                // exception.
                CMSLogger.Logger.Error(ex.Message);
                return ActivityExecutionStatus.Closed;
            }
        }
    }
}

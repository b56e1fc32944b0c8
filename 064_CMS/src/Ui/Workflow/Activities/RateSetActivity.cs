/*
 * Workflow activity that changes the rate set of the client or matter a workflow instance runs on.
 * The designer sets Prompt and RateSet through dependency properties, and the class attributes
 * link it to RateSetActivityActivityValidator and RateSetActivityDesigner. At run time
 * ContinueAfterUserResolve loads the instance data, substitutes placeholders in Title and
 * Description, rejects sources that are neither client nor case, and builds a
 * RateSetActivityRequest. With Prompt on, the request is issued and left for confirmation. With
 * Prompt off, the rate set is committed at once through every IUpdateRateSetRequestControl plugin.
 * Each failure path logs the error and returns Closed instead of letting the exception escape.
 */
using CMS.Business.DataDriven;
using CMS.Business.DataDriven.Archive;
using CMS.Business.Plugin;
using CMS.Business.User;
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
using System.Security.Principal;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.ComponentModel.Design;
using CMS.EvlaLin.Interface;

namespace CMS.Ui.Workflow.Activities
{
    [ToolboxItem(typeof(ActivityToolboxItem))]
    [ActivityValidator(typeof(RateSetActivityActivityValidator))]
    [Designer(typeof(RateSetActivityDesigner))]
    public class RateSetActivity : AActivityV2
    {
        /// <summary>
        /// Backing store for Prompt, so that the value is saved with the workflow definition.
        /// </summary>
        public static DependencyProperty PromptProperty = DependencyProperty.Register("Prompt", typeof(bool), typeof(RateSetActivity));
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [RefreshProperties(RefreshProperties.Repaint)]
        [Category("Information")]
        [Browsable(true)]
        [Description("Determines whether to automatically set rate set change request, or wait for user confirmation")]
        [DefaultValue("")]
        public bool Prompt
        { 
            get
            {
                object value = this.GetValue(PromptProperty);
                // An unset property reads as true, so a new activity waits for user confirmation
                // unless the designer turns Prompt off.
                return (value == null ? true : (bool)value);
    
            }

            set { this.SetValue(PromptProperty, value); }

        }

        public static DependencyProperty RateSetProperty = DependencyProperty.Register("RateSet", typeof(RateSetAggregate), typeof(RateSetActivity));
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [RefreshProperties(RefreshProperties.Repaint)]
        [Editor(typeof(RateSetEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [Category("Rate Set")]
        [Browsable(true)]
        [Description("Rate Set to apply to the client or matter.")]
        public RateSetAggregate RateSet
        {
            get
            {
                object value = GetValue(RateSetProperty);
                // Never returns null: an unset property gives a new empty aggregate on each read,
                // and changes made to that object are lost unless it is passed back through the
                // setter.
                return value == null ? new RateSetAggregate() : (RateSetAggregate)value;
            }

            set { this.SetValue(RateSetProperty, value); }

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
        /// Always enabled, unlike the activity gated by a configuration key.
        /// </summary>
        public override bool IsEnabled
        {
            get { return true; }
        }

        public RateSetActivity()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Toolbox name and default Title are set together, so both start as "Rate Set".
        /// </summary>
        private void InitializeComponent()
        {
            this.Title = this.toolboxName = "Rate Set";
        }

        /// <summary>
        /// Outer guard that logs the whole exception object if anything escapes the inner method's
        /// own catch.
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
                // Only the first resolved user is used, as the request recipient and for tracking;
                // an empty or null list ends the activity silently.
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
                // Substitution returns the texts in input order, so index 0 is the resolved title
                // and index 1 the comment issued with the request.
                List<string> stringList = DocumentLibraryUtil.Instance.TextSubstitution(instance.SourceObject, textList, null, null);
                string activityTitle = stringList[0];
                string comment = stringList[1];
                // check to make sure it is only usable on a client or matter
                bool isClient = instance.SourceObject is IClientInfoDescriptor;
                if (!isClient && !(instance.SourceObject is ICaseInfoDescriptor))
                {
                    TrackData(new UserActionTrackData(destination[0], this.Name, activityTitle,
                        $"Update Rate Set Activity only runs on Clients or matters"));
                    CMSLogger.Logger.Error("Update Rate Set Activity only runs on Clients");
                    return ActivityExecutionStatus.Closed;
                }

                // RateSet.RateSetID is read through the non-null getter, so an unset property
                // gives the empty aggregate's ID rather than a null dereference.
                IActivityRequestInfo request = new RateSetActivityRequest(UidGenerater.Instance.Next, activityTitle, this.WorkflowInstanceId, instance.SourceObject, this.Broadcast, this.broadcastId, destination[0], isClient, RateSet.RateSetID);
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
                            $"Requesting attribute update for '{activityTitle}' by {destination[0].FriendlyName}."));
                    }
                    else
                    {
                        TrackData(new UserActionTrackData(instance.InstanceOwner, Name, activityTitle,
                            $"Broadcasting request for attribute update for '{activityTitle}' to '{User}' users."));
                    }

                    // The status returned by ConfirmRequest is passed back to the workflow runtime
                    // unchanged.
                    return ConfirmRequest(context, request);
                }
                else
                {
                    // Loads every plugin that implements IUpdateRateSetRequestControl; each one
                    // receives the same commit.
                    PluginManager updatecontrols = new PluginManager();
                    updatecontrols.InterfacePlugin = true;
                    updatecontrols.PluginType = typeof(IUpdateRateSetRequestControl);
                    try
                    {
                        // If one plugin's Commit throws, the plugins after it are not called, and
                        // the catch records the whole update as failed.
                        foreach (object control in updatecontrols.GetPlugins())
                        {
                            ((IUpdateRateSetRequestControl) control).Commit(isClient, instance.SourceObject.ID, RateSet.RateSetID);
                        }
                        // Tracked once after the loop, so "updated" is recorded even when no
                        // plugin was loaded.
                        TrackData(new UserActionTrackData(instance.InstanceOwner, this.Name, activityTitle, "Rate Set updated to " + RateSet.RateName));
                    }
                    catch (Exception ex)
                    {
                        TrackData(new UserActionTrackData(instance.InstanceOwner, this.Name, activityTitle, "Rate Set not updated. Hit an issue changing Rate Set to " + RateSet.RateName));
                        CMSLogger.Logger.Error("Error updating Rate Set: \n" + ex.Message);
                    }

                    // Both outcomes close the activity, so a failed commit does not fault the
                    // workflow.
                    return ActivityExecutionStatus.Closed;
                }
            }
            catch (Exception ex)
            {
                // This catch logs only the message text, while the outer wrapper logs the full
                // exception.
                CMSLogger.Logger.Error(ex.Message);
                return ActivityExecutionStatus.Closed;
            }
        }
    }
}

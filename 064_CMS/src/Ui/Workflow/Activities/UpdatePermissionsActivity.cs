/*
 * Defines a workflow activity that adds or removes a user's or group's permissions on the client
 * or matter the workflow runs against. When the workflow reaches it after user resolution, the
 * activity substitutes text into its title and description, checks the source object and builds an
 * UpdatePermissionsActivityRequest. When Prompt is set it issues that request for confirmation;
 * otherwise it commits the change directly through each loaded IUpdatePermissionRequestControl
 * plugin. The prompted path also writes a history entry on the case or client. Failures are logged
 * and the activity closes rather than faulting.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Compiler;
using System.Collections.Generic;
using CMS.Business.Client;
using CMS.Business.DataDriven;
using CMS.Business.DataDriven.Case;
using CMS.Business.User;
using CMS.Business.Workflow;
using CMS.Business.Workflow.Requests;
using CMS.Business.Workflow.Activities;
using CMS.EvlaLin.Interface;
using CMS.Data.Case;
using CMS.Ui.Workflow.Editors;
using CMS.Business.Util;

namespace CMS.Ui.Workflow.Activities
{
    /// <summary>
    /// Add and Remove are cast to int and passed to the plugins' Commit, so their order sets the
    /// numbers: Add is 0 and Remove is 1.
    /// </summary>
    public enum TypeOfAction { Add, Remove };

    [ToolboxItem(typeof(System.Workflow.ComponentModel.Design.ActivityToolboxItem))]
    [ActivityValidator(typeof(UpdatePermissionsActivityValidator))]
    [Designer(typeof(UpdatePermissionsActivityDesigner))]
    public class UpdatePermissionsActivity : AActivityV2
    {
        /// <summary>
        /// Hidden from the property grid, this places the activity under Security.
        /// </summary>
        [Browsable(false)]
        public override string Category
        {
            get { return "Security"; }
        }

        public override bool IsEnabled
        {
            get { return true; }
        }

        public static DependencyProperty PromptProperty = DependencyProperty.Register("Prompt", typeof(System.Boolean), typeof(UpdatePermissionsActivity));
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content), Category("Information"), Browsable(true), Description("Determines whether to automatically create the permission change request, or wait for user confirmation")]
        [RefreshProperties(RefreshProperties.Repaint)]
        [DefaultValue("")]
        public bool Prompt
        {
            get
            {
                object value = GetValue(PromptProperty);
                // When no value is stored, the getter reports true, so the activity then asks for
                // confirmation.
                if (value == null) return true;
                return (bool)value;
            }
            set
            {
                SetValue(PromptProperty, value);
            }
        }
        public static DependencyProperty SecurityEntityProperty = DependencyProperty.Register("SecurityEntity", typeof(SecurityEntityWorkflowAggregate), typeof(UpdatePermissionsActivity));
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content), Browsable(true)]
        [Description("This is the user or group to be added/removed")]
        [Editor(typeof(UserOrGroupEditor), typeof(UITypeEditor))]
        [Category("Permissions")]
        public SecurityEntityWorkflowAggregate SecurityEntity
        {
            // Never returns null: with nothing stored it hands back a new empty aggregate, so the
            // history notes can read Name without a null check.
            get
            {
                object value = GetValue(SecurityEntityProperty);
                if (value == null) return new SecurityEntityWorkflowAggregate();
                return (SecurityEntityWorkflowAggregate)value;
            }
            set
            {
                // A null aggregate, or one with an empty Name, is stored as null, so the getter
                // then returns a fresh empty aggregate.
                SetValue(SecurityEntityProperty, (value == null || String.IsNullOrEmpty(value.Name)) ? null : value);
            }
        }

        public static readonly DependencyProperty ActionProperty = DependencyProperty.Register("Action", typeof(TypeOfAction), typeof(UpdatePermissionsActivity));
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content), Browsable(true)]
        [Description("This defines whether you want to add or remove a role or permission.")]
        [RefreshProperties(RefreshProperties.Repaint)]
        [Category("Permissions")]
        [DefaultValue("")]
        public TypeOfAction Action
        {
            get
            {
                return (TypeOfAction)GetValue(ActionProperty);
            }
            set
            {
                SetValue(ActionProperty, value);
            }
        }

        public UpdatePermissionsActivity()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Sets both the displayed Title and the toolbox name to the same text.
        /// </summary>
        private void InitializeComponent()
        {
            Title = toolboxName = "Update Permissions";
        }

        #region Override Methods

        /// <summary>
        /// Any exception escaping the worker is logged here and the activity reports Closed, so the
        /// workflow continues instead of faulting.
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
        /// <summary>
        /// Returns Closed on every early exit and on the direct-commit path; only the prompt path
        /// returns the status from ConfirmRequest.
        /// </summary>
        private ActivityExecutionStatus ContinueAfterUserResolveSafe(ActivityExecutionContext context)
        {
            try
            {   
                var users = Users;
                // Without a resolved user there is no one to attribute the request to, and
                // users[0] below could not be read, so the activity closes.
                if (users == null || users.Count == 0)
                {
                    return ActivityExecutionStatus.Closed;
                }

                // The workflow instance supplies the source object the permissions apply to, so
                // without it nothing can be done.
                var instance = WorkflowInstanceDataManager.Instance.GetInstance(WorkflowInstanceId);

                if (instance == null)
                {
                    return ActivityExecutionStatus.Closed;
                }

                // Title and Description go through text substitution as one list and are read back
                // by position, so index 0 is the title and index 1 the description.
                var substitutions = new List<string> { Title, Description };
                substitutions = CMS.Business.DataDriven.Archive.DocumentLibraryUtil.Instance.TextSubstitution(instance.SourceObject, substitutions);
                string title = substitutions[0];
                string description = substitutions[1];

                // Only client and matter (case) descriptors are accepted; any other source is
                // tracked against the first user, logged and closed.
                if ((!(instance.SourceObject is CMS.Business.DataDriven.IClientInfoDescriptor)) && (!(instance.SourceObject is CMS.Business.DataDriven.ICaseInfoDescriptor)))
                {
                    TrackData(new UserActionTrackData(users[0], Name, title, string.Format("Update Permissions must be run against a client or a matter", title, users[0].FriendlyName)));
                    CMSLogger.Logger.Error("Update Permissions must be run against a client or a matter");
                    return ActivityExecutionStatus.Closed;
                }

                var details = new ActivityDetails { ActivityName = Title, ActivityType = this.GetType() };

                // The request carries a new id, the substituted title, the instance and its
                // source, the broadcast settings, the first resolved user, the chosen entity and
                // the action.
                var request = new UpdatePermissionsActivityRequest(UidGenerater.Instance.Next, title, WorkflowInstanceId, instance.SourceObject, Broadcast, broadcastId, users[0], SecurityEntity, Action, details);

                // Prompt true issues the request and waits for confirmation; Prompt false applies
                // the change at once through the plugins.
                if (Prompt)
                {
                    // If the request is not issued, nothing is tracked and no history is written.
                    if (!WorkflowInstanceDataManager.Instance.IssueRequest(this, request, description))
                    {
                        return ActivityExecutionStatus.Closed;
                    }
                    // With broadcastId equal to -1 the request is tracked under the first resolved
                    // user; any other value tracks it as a broadcast under the instance owner.
                    if (broadcastId == -1)
                    {
                        TrackData(new UserActionTrackData(users[0], Name, title, string.Format("Requesting attribute update for '{0}' by {1}.", title, users[0].FriendlyName)));
                    }
                    else
                    {
                        TrackData(new UserActionTrackData(instance.InstanceOwner, Name, title, string.Format("Broadcasting request for attribute update for '{0}' to '{1}' users.", title, User)));
                    }

                    // History is written after ConfirmRequest returns, whatever status comes back,
                    // using the user recorded on the request.
                    var status = ConfirmRequest(context, request);
                    UpdateCaseOrClientHistory(instance.SourceObject, request.User);
                    return status;
                }
                else
                {
                    // Each plugin implementing IUpdatePermissionRequestControl commits the change,
                    // so if GetPlugins yields none, nothing is changed but success is still
                    // tracked.
                    var plugmanager = new CMS.Business.Plugin.PluginManager();
                    plugmanager.InterfacePlugin = true;
                    plugmanager.PluginType = typeof(CMS.EvlaLin.Interface.IUpdatePermissionRequestControl);
                    try
                    {
                        foreach (IUpdatePermissionRequestControl plugin in plugmanager.GetPlugins())
                        {
                            // The action is passed as its int value and the entity by its security
                            // GUID.
                            plugin.Commit(request.SourceObject, (int)this.Action, SecurityEntity.SecurityGuid.Value);
                        }
                        // The tracked message names the matter or client by its Reference; the
                        // earlier type check guarantees the source is one of the two.
                        if (instance.SourceObject is CMS.Business.DataDriven.ICaseInfoDescriptor)
                        {
                            TrackData(new UserActionTrackData(instance.InstanceOwner, Name, title, "Permissions updated for " + ((instance.SourceObject as CMS.Business.DataDriven.ICaseInfoDescriptor)).Reference));
                        }
                        else
                        {
                            TrackData(new UserActionTrackData(instance.InstanceOwner, Name, title, "Permissions updated for " + ((instance.SourceObject as CMS.Business.DataDriven.IClientInfoDescriptor)).Reference));
                        }
                    }
                    catch(Exception ex)
                    {
                        // A plugin failure is tracked with a hint that the change may have been
                        // refused to avoid locking everyone out, then logged, and the activity
                        // still closes.
                        TrackData(new UserActionTrackData(instance.InstanceOwner, Name, title, "Permissions not saved. Possibly as everyone would have been locked out of the matter. Check log file for more info."));
                        CMSLogger.Logger.Error("Error updating permissions. \n"+ex.Message);
                    }
                    return ActivityExecutionStatus.Closed;
                }
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex.Message);
                return ActivityExecutionStatus.Closed;
            }
        }

        /// <summary>
        /// Writes a history note on who added or removed the entity. Matters go to the case history
        /// store, and every other source is treated as a client, which holds because the caller
        /// already rejected anything else. For example, with Action Add on a matter, the note reads
        /// "User X added Y to the matter permission".
        /// </summary>
        private void UpdateCaseOrClientHistory(IDDInfoDescriptor info, IUserInfo user)
        {
            if (info is CMS.Business.DataDriven.ICaseInfoDescriptor)
            {
                string notes;
                if(this.Action == TypeOfAction.Add)
                {
                    notes = "User " + user.Name + " added " + this.SecurityEntity.Name + " to the matter permission"; 
                }
                else
                {
                    notes = "User " + user.Name + " removed " + this.SecurityEntity.Name + " from the matter permission";
                }
                var hinfo = new CaseHistoryInfo(CaseHistoryInfo.Operations.MODIFIED) { CaseId = ((info as CMS.Business.DataDriven.ICaseInfoDescriptor)).ID, User = user, Notes = notes };
                CaseHistoryDataSession.Instance.Create(hinfo);
            }
            else
            {
                string notes;
                if (this.Action == TypeOfAction.Add)
                {
                    notes = "User " + user.Name + " added " + this.SecurityEntity.Name + " to the client permission";
                }
                else
                {
                    notes = "User " + user.Name + " removed " + this.SecurityEntity.Name + " from the client permission";
                }
                // Client history takes the user's ID rather than the user object and keeps the
                // note in its Action field.
                var hinfo = new ClientHistoryInfo(ClientHistoryInfo.Operations.MODIFIED) { ClientId = info.ID, UserId = user.ID, Action = notes };
                this.ClientHistoryMgmtSession.AddClientHistory(hinfo);
            }
        }
        /// <summary>
        /// Resolved from SessionResolver on every access; the as-cast yields null if the resolved
        /// object is not an IClientHistoryMgmtSession.
        /// </summary>
        protected CMS.Business.Client.IClientHistoryMgmtSession ClientHistoryMgmtSession
        {
            get
            {
                return SessionResolver.Resolve(typeof(CMS.Business.Client.IClientHistoryMgmtSession), "ClientHistoryMgmtSession")
                    as CMS.Business.Client.IClientHistoryMgmtSession;
            }
        }
        #endregion
    }
}

/*
 * Defines a workflow activity that swaps one team member for another in a chosen set of workflow
 * instances, and a design-time validator for it. After the base class resolves the users, the
 * first resolved user is the member being replaced. The replacement comes from a user attribute on
 * the source object. If that attribute gives no user, a request goes to the instance owner and the
 * answer arrives later through a queue callback. With Ask scope, a second request asks which
 * workflows to change, and the replacement's ID is kept in the current instance's attributes
 * between the two callbacks. Exceptions are logged and end with the activity closed rather than
 * rethrown.
 */
namespace CMS.Ui.Workflow.Activities
{
    using System;
    using System.Collections.Generic;
    using System.Drawing.Design;
    using System.Workflow.ComponentModel;

    using CMS.Business.User;

    using System.Workflow.ComponentModel.Design;
    using System.Workflow.ComponentModel.Compiler;

    using CMS.Business.Workflow;

    using System.ComponentModel;


    using CMS.Business.Util;
    using CMS.Business.DataDriven;
    using CMS.Business.Workflow.Activities;
    using CMS.Business.Exceptions;
    using CMS.Business.Workflow.Requests;
    using CMS.Ui.Workflow.Editors;
    using CMS.Data.User;
    using CMS.Business.DataDriven.Archive;
    using CMS.Config;

    [ToolboxItem(typeof(ActivityToolboxItem))]
    [ActivityValidator(typeof(TeamReassignMemberActivityValidatorV2))]
    [Designer(typeof(TeamReassignMemberActivityDesigner))]
    public class TeamReassignMemberActivityV2 : AActivityV2
    {
        /// <summary>
        /// Key in the current instance's Attributes that holds the replacement user's ID while an
        /// Ask-scope workflow selection is pending. ContinueReassignUserIdentified writes it and
        /// WorkflowsIdentified reads it back.
        /// </summary>
        private static readonly string REASSIGN_USER = "nuser";

        #region Dependency Property Holders

        /// <summary>
        /// Role whose holder is replaced in each affected workflow. It is passed to the reassign
        /// request and to SetUser together with ReassignUserId, and the validator reports an error
        /// when it is empty.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Category("Reassign")]
        [Browsable(true)]
        [Editor(typeof(UserRoleTypeEditor), typeof(UITypeEditor))]
        [Description("This is the reassigned security role of the User.")]
        public virtual string ReassignUser
        {
            get => (string)GetValue(ReassignUserProperty);
            set => SetValue(ReassignUserProperty, value);
        }

        public static DependencyProperty ReassignUserProperty = DependencyProperty.Register("ReassignUser", typeof(string), typeof(TeamReassignMemberActivityV2));

        /// <summary>
        /// Both accessors turn null into string.Empty, so readers never get null, even before any
        /// value has been stored.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Category("Reassign")]
        [Browsable(true)]
        [Editor(typeof(TextTypeEditor), typeof(UITypeEditor))]
        [Description("This is the reassigned security role of the User.")]
        public virtual string ReassignUserId
        {
            get
            {
                var ret = (string)GetValue(ReassignUserIdProperty);
                return string.IsNullOrEmpty(ret) ? string.Empty : ret;
            }
            set => SetValue(ReassignUserIdProperty, string.IsNullOrEmpty(value) ? string.Empty : value);
        }

        public static DependencyProperty ReassignUserIdProperty = DependencyProperty.Register("ReassignUserId", typeof(string), typeof(TeamReassignMemberActivityV2));

        /// <summary>
        /// Chooses which instances change. Current means only this instance, AllForUser means every
        /// instance of the replaced user, and AllForObject means every instance of the source
        /// object. Ask issues a further request so the user can pick the workflows.
        /// </summary>
        [RefreshPropertiesAttribute(RefreshProperties.Repaint)]
        [Category("Information")]
        [Browsable(true)]
        [Description("This determines the scope of the reassign.\nCurrent: Takes the Reassign users and swaps it for this user for the current workflow.\nAll For User: Takes the Reassigns user and swaps it for this user for all workflows:\nAsk: Takes the Reassign user and prompt this user to identify the workflows to swap.\nAllForObject: Takes the Reassign user and swaps it in all workflows running for the current object.")]
        [DefaultValue("")]
        public ReassignScope Scope
        {
            get => ((ReassignScope)(GetValue(ScopeProperty)));
            set => SetValue(ScopeProperty, value);
        }

        public static readonly DependencyProperty ScopeProperty = DependencyProperty.Register("Scope", typeof(ReassignScope), typeof(TeamReassignMemberActivityV2), new PropertyMetadata(DependencyPropertyOptions.Metadata));

        /// <summary>
        /// Hidden from the property grid but otherwise passed straight to the base. The validator
        /// still checks it against Automatic, UserAttribute and UserName.
        /// </summary>
        [Browsable(false)]
        public override bool Broadcast
        {
            get => base.Broadcast;
            set => base.Broadcast = value;
        }

        #endregion Dependency Property Holders

        #region Constructors

        /// <summary>
        /// Default constructor
        /// </summary>
        public TeamReassignMemberActivityV2()
        {
            InitializeComponent();
        }

        #endregion Constructors

        #region UI Properties

        public override string Category => "Team";

        /// <summary>
        /// Adds the earlier TeamReassignMemberActivity type to the ancestry list returned by the
        /// base.
        /// </summary>
        [Browsable(false)]
        public override List<Type> Ancestry
        {
            get
            {
                var ret = base.Ancestry;
                ret.Add(typeof(TeamReassignMemberActivity));
                return ret;
            }
        }

        #endregion UI Properties

        #region Validation

        /// <summary>
        /// Overrides the enabled condition
        /// </summary>
        [Browsable(false)]
        public override bool IsEnabled => CMSConfigurationSettings.GetConfigBoolean("cms.workflow.teamreassignmember.activity", true);

        #endregion Validation

        #region Execution

        /// <summary>
        /// Continues processing has the users identified for role
        /// </summary>
        /// <param name="context"></param>
        protected override ActivityExecutionStatus ContinueAfterUserResolve(ActivityExecutionContext context)
        {
            // Runs the real work inside a guard, so any exception is logged and the activity
            // reports Closed instead of throwing.
            try
            {
                return ContinueAfterUserResolveSafe(context);
            }
            catch (Exception exp)
            {
                CMSLogger.Logger.Error(exp);
                return ActivityExecutionStatus.Closed;
            }
        }

        /// <summary>
        /// Continues processing has the users identified for role
        /// </summary>
        /// <param name="context"></param>
        private ActivityExecutionStatus ContinueAfterUserResolveSafe(ActivityExecutionContext context)
        {
            // current user already selected by precedents
            var uinfos = Users;
            // Only the first resolved user is treated as the member being replaced. With no users
            // there is nothing to reassign, so the activity closes.
            if (uinfos == null || uinfos.Count == 0)
            {
                return ActivityExecutionStatus.Closed;
            }
            var uinfo = uinfos[0];

            // workflow
            var wInfo = WorkflowInstanceDataManager.Instance.GetInstance(WorkflowInstanceId);
            if (wInfo == null)
            {
                return ActivityExecutionStatus.Closed;
            }

            // data driven
            var _do = SourceObjectBroker.Broker.Obtain(wInfo.SourceObject);

            // find user by attribute
            var attr = (UserAttribute != null && !string.IsNullOrEmpty(UserAttribute.Attribute)) ? EntityUtil.GetAttribute(UserAttribute.Attribute, _do) : null;
            // The replacement is read from the configured user attribute of the source object, but
            // only when its value is an IUserInfo. Any other value type, a missing attribute or no
            // configured attribute leaves it null.
            IUserInfo uinfoSelected = (attr != null && attr.Value is IUserInfo) ? (attr.Value as IUserInfo) : null;

            // request
            if (uinfoSelected == null || uinfoSelected.ID == UserInfo.EmptyUser.ID)
            {
                // A null selection and the EmptyUser placeholder both lead to asking for the
                // replacement. The subject text depends on Scope, and a Scope value not listed
                // below leaves it empty.
                string subject = string.Empty;
                switch (Scope)
                {
                    case ReassignScope.AllForUser:
                        subject = string.Format("Please provide the user that will take over on all workflows assigned to '{0}'.", uinfo.FriendlyName);
                        break;

                    case ReassignScope.Current:
                        subject = string.Format("Please provide the user that will take over from '{0}' on this workflow.", uinfo.FriendlyName);
                        break;

                    case ReassignScope.Ask:
                        subject = string.Format("Please provide the user that will take over on workflows assigned to '{0}'.", uinfo.FriendlyName);
                        break;

                    case ReassignScope.AllForObject:
                        // For AllForObject the prompt names the source object instead of the user
                        // being replaced.
                        subject = string.Format("Please provide the user that will take over on workflows running for '{0}'.", wInfo.SourceObject.Name);
                        break;
                }
                // The activity Title, after text substitution against the source object, becomes
                // the request's tracking description.
                string trackDescr = DocumentLibraryUtil.Instance.TextSubstitution(wInfo.SourceObject, Title);

                // The request is addressed to the instance owner, has a fresh UID, and carries the
                // reassign role and role ID.
                var record = new ReassignUserActivityRequestInfo(UidGenerater.Instance.Next, subject, WorkflowInstanceId,
                    wInfo.SourceObject, wInfo.InstanceOwner, ReassignUser, ReassignUserId);
                // If the request cannot be issued, the activity closes without changing anything.
                // Otherwise ConfirmRequest receives ReassignedUserIdentified as the handler for
                // the answer.
                if (!WorkflowInstanceDataManager.Instance.IssueRequest(this, record, trackDescr))
                {
                    return ActivityExecutionStatus.Closed;
                }
                return ConfirmRequest(context, record, ReassignedUserIdentified);
            }

            // continue
            return ContinueReassignUserIdentified(uinfo, uinfoSelected, context);
        }

        /// <summary>
        /// Re-assign user identified
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ReassignedUserIdentified(object sender, QueueEventArgs e)
        {
            // Queue callback for the reassign request. Because it is an event handler and cannot
            // return a status, every failure path closes the activity itself.
            try
            {
                var context = sender as ActivityExecutionContext;
                var wQueue = GetQueue(context, e.QueueName);
                if (wQueue == null)
                {
                    CMSLogger.Logger.Error("It was not possible to get the Queue " + e.QueueName);
                    context.CloseActivity();
                    return;
                }

                // current user
                var uinfo = WorkflowInstanceDataManager.Instance.GetUser(this);
                // The member being replaced is taken from WorkflowInstanceDataManager.GetUser for
                // this activity, not from Users. A null result closes the activity.
                if (uinfo == null)
                {
                    CMSLogger.Logger.Error("The user is still not available");
                    context.CloseActivity();
                    return;
                }

                // get result
                var record = wQueue.Dequeue() as IActivityRequestInfo;
                if (record == null)
                {
                    context.CloseActivity();
                    return;
                }
                var uResult = record.Result as IUserInfo;
                if (uResult == null)
                {
                    context.CloseActivity();
                    return;
                }

                // A Closed result closes the activity here. Any other status leaves it open for
                // the request issued on the Ask path.
                if (ContinueReassignUserIdentified(uinfo, uResult, context) == ActivityExecutionStatus.Closed)
                {
                    context.CloseActivity();
                    return;
                }
            }
            catch (Exception exp)
            {
                // If an exception happens here, it is logged and the activity is closed.
                CMSLogger.Logger.Error(exp);
                (sender as ActivityExecutionContext)?.CloseActivity();
            }
        }

        /// <summary>
        /// Works out the target instances for Scope and applies the replacement. With Ask scope it
        /// instead asks for a choice among the replaced user's workflows and defers the change to
        /// WorkflowsIdentified.
        /// </summary>
        private ActivityExecutionStatus ContinueReassignUserIdentified(IUserInfo cUserInfo, IUserInfo nUserInfo, ActivityExecutionContext context)
        {
            try
            {
                // workflow
                var wInfo = WorkflowInstanceDataManager.Instance.GetInstance(WorkflowInstanceId);
                if (wInfo == null)
                {
                    return ActivityExecutionStatus.Closed;
                }

                // execution
                if (Scope == ReassignScope.Ask)
                {
                    // Title and Description go through text substitution together. Index 0 of the
                    // result is the title and index 1 is the description.
                    var directives = new List<string>() { Title, Description };
                    directives = DocumentLibraryUtil.Instance.TextSubstitution(wInfo.SourceObject, directives);
                    var title = string.Format("Select Workflows for '{0}'.", directives[0]);
                    var descr = directives[1];
                    var record = new GetWidsActivityRequestInfo(UidGenerater.Instance.Next, title, WorkflowInstanceId,
                        wInfo.SourceObject, wInfo.InstanceOwner, cUserInfo);
                    if (!WorkflowInstanceDataManager.Instance.IssueRequest(this, record, descr))
                    {
                        return ActivityExecutionStatus.Closed;
                    }

                    // store new user temporarly 
                    wInfo.Attributes[REASSIGN_USER] = nUserInfo.ID.ToString();

                    // The new user's ID is already stored under REASSIGN_USER before the handler
                    // is registered, so WorkflowsIdentified can rebuild the user from it.
                    return ConfirmRequest(context, record, WorkflowsIdentified);
                }
                else
                {
                    // The list starts empty, so a Scope not matched below changes no workflow and
                    // the activity simply closes.
                    var wids = new List<WorkflowInstanceData>();
                    switch (Scope)
                    {
                        case ReassignScope.Current:
                            wids = new List<WorkflowInstanceData> { wInfo };
                            break;
                        case ReassignScope.AllForUser:
                            // AllForUser looks instances up by the replaced user and AllForObject
                            // by the source object's ID. Either list can include this instance.
                            wids = WorkflowInstanceDataManager.Instance.GetInstances(cUserInfo);
                            break;
                        case ReassignScope.AllForObject:
                            wids = WorkflowInstanceDataManager.Instance.GetInstances(wInfo.SourceObject.ID);
                            break;
                    }
                    return ContinueWorkflowsIdentified(cUserInfo, nUserInfo, wids, context);
                }
            }
            catch (Exception exp)
            {
                CMSLogger.Logger.Error(exp);
                return ActivityExecutionStatus.Closed;
            }
        }

        /// <summary>
        /// Queue callback for the workflow-selection request. It turns the returned instance GUIDs
        /// into instance records, rebuilds the replacement user from the ID kept under
        /// REASSIGN_USER, and then applies the change.
        /// </summary>
        private void WorkflowsIdentified(object sender, QueueEventArgs e)
        {
            try
            {
                var context = sender as ActivityExecutionContext;
                var wQueue = GetQueue(context, e.QueueName);
                if (wQueue == null)
                {
                    CMSLogger.Logger.Error("It was not possible to get the Queue " + e.QueueName);
                    context.CloseActivity();
                    return;
                }

                // current user
                var uinfo = WorkflowInstanceDataManager.Instance.GetUser(this);
                if (uinfo == null)
                {
                    CMSLogger.Logger.Error("The user is still not available");
                    context.CloseActivity();
                    return;
                }

                // get result
                var record = wQueue.Dequeue() as IActivityRequestInfo;
                if (record == null)
                {
                    context.CloseActivity();
                    return;
                }
                
                // The answer must be a List<Guid>. A GUID whose instance can no longer be found is
                // skipped and does not fail the rest of the selection.
                var wUids = record.Result as List<Guid>;
                if (wUids == null)
                {
                    context.CloseActivity();
                    return;
                }

                var wids = new List<WorkflowInstanceData>();
                foreach(var uid in wUids)
                {
                    var wid = WorkflowInstanceDataManager.Instance.GetInstance(uid);
                    if (wid != null)
                    {
                        wids.Add(wid);
                    }
                }

                // get new user
                var wInfo = WorkflowInstanceDataManager.Instance.GetInstance(WorkflowInstanceId);
                // The replacement ID is read from this instance's attributes. A missing instance,
                // a missing key or an empty value closes the activity with nothing changed.
                if(wInfo == null)
                {
                    context.CloseActivity();
                    return;
                }
                if(!wInfo.Attributes.ContainsKey(REASSIGN_USER))
                {
                    context.CloseActivity();
                    return;
                }
                var nUserID = wInfo.Attributes[REASSIGN_USER];
                if(string.IsNullOrEmpty(nUserID))
                {
                    context.CloseActivity();
                    return;
                }
                IUserInfo nUserInfo = null;
                // A non-numeric stored ID or a failed lookup is swallowed and leaves the user
                // null, which then closes the activity.
                try
                {
                    nUserInfo = UserDataSession.Instance.FindByPrimaryKey(int.Parse(nUserID));
                }
                catch (Exception) { }
                if(nUserInfo == null)
                {
                    context.CloseActivity();
                    return;
                }

                // ContinueWorkflowsIdentified returns Closed on every path, so the activity closes
                // once the change is applied.
                if (ContinueWorkflowsIdentified(uinfo, nUserInfo, wids, context) == ActivityExecutionStatus.Closed)
                {
                    context.CloseActivity();
                    return;
                }
            }
            catch (Exception exp)
            {
                CMSLogger.Logger.Error(exp);
                (sender as ActivityExecutionContext)?.CloseActivity();
            }
        }

        /// <summary>
        /// Continues processing has the WIDS are identified
        /// </summary>
        /// <param name="context"></param>
        private ActivityExecutionStatus ContinueWorkflowsIdentified(IUserInfo cUserInfo, IUserInfo nUserInfo, List<WorkflowInstanceData> wids, ActivityExecutionContext context)
        {
            try
            {
                // replace user
                foreach (var wid in wids)
                {
                    // Only instances in the Running state are changed; instances in any other
                    // state are skipped, and an empty list changes nothing.
                    if (wid.State == WorkflowInstanceState.Running)
                    {
                        // Puts the new user in place of the holder of ReassignUser and
                        // ReassignUserId in that instance. An exception partway through ends the
                        // loop, so instances earlier in the list stay changed.
                        WorkflowInstanceDataManager.Instance.SetUser(wid.InstanceId, ReassignUser, ReassignUserId, nUserInfo);
                    }
                }

                // Reports Closed on both success and failure, so the activity never waits after
                // this point.
                return ActivityExecutionStatus.Closed;
            }
            catch (Exception exp)
            {
                CMSLogger.Logger.Error(exp);
                return ActivityExecutionStatus.Closed;
            }
        }

        #endregion Execution

        #region Instance

        /// <summary>
        /// Defaults turn broadcast and team-member off and leave both reassign fields empty, so a
        /// new activity fails validation until ReassignUser is set.
        /// </summary>
        private void InitializeComponent()
        {
            Title = toolboxName = "Reassign Member";
            Broadcast = TeamMember = false;
            ReassignUser = ReassignUserId = string.Empty;
        }

        #endregion Instance
    }

    /// <summary>
    /// Design-time checks for the reassign activity. Beyond base validation, it requires a
    /// ReassignUser role, and also a User role when strict user checking is configured. It rejects
    /// Broadcast combined with Automatic, UserAttribute or UserName, and UserName combined with
    /// UserAttribute.
    /// </summary>
    public class TeamReassignMemberActivityValidatorV2 : ActivityValidator
    {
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

            var activity = obj as TeamReassignMemberActivityV2;
            if (activity == null)
            {
                throw new ArgumentException("This validator can only be used by the TeamAssignMemberActivity", "obj");
            }

            // base validation 
            var errors = base.Validate(manager, obj);

            // An activity with no parent receives only the base errors. The rules below apply only
            // once it sits inside a workflow.
            if (activity.Parent == null)
            {
                return errors;
            }

            // The User role check runs only when the cms.workflow.strict.user setting is true; the
            // setting defaults to false.
            if (CMSConfigurationSettings.GetConfigBoolean("cms.workflow.strict.user", false))
            {
                if(string.IsNullOrEmpty(activity.User))
                {
                    errors.Add(new ValidationError(String.Format("{0} - A User role has to be defined in order to assign this user at runtime.", activity.Title), 0));
                }
            }

            // reassign
            if (string.IsNullOrEmpty(activity.ReassignUser))
            {
                errors.Add(new ValidationError(String.Format("{0} - A Reassign User role has to be defined in order to assign that user to the workflows.", activity.Title), 0));
            }

            // broadcast not with automatic
            if (activity.Broadcast && activity.Automatic)
            {
                // Each conflict adds its own error, so one activity can report several at once,
                // all with error number 0.
                errors.Add(new ValidationError(String.Format("{0} - Broadcast cannot be used in conjunction with Automatic.", activity.Title), 0));
            }
            // broadcast not with user attribute
            if (activity.Broadcast && activity.UserAttribute != null && !string.IsNullOrEmpty(activity.UserAttribute.Attribute))
            {
                errors.Add(new ValidationError(String.Format("{0} - Broadcast cannot be used in conjunction with User Attribute.", activity.Title), 0));
            }
            // broadcast not with user name
            if (activity.Broadcast && !string.IsNullOrEmpty(activity.UserName))
            {
                errors.Add(new ValidationError(String.Format("{0} - Broadcast cannot be used in conjunction with User Name.", activity.Title), 0));
            }

            // user attribute not with user name
            if (!string.IsNullOrEmpty(activity.UserName) && activity.UserAttribute != null && !string.IsNullOrEmpty(activity.UserAttribute.Attribute))
            {
                errors.Add(new ValidationError(String.Format("{0} - User Attribute cannot be used in conjunction with User Name.", activity.Title), 0));
            }

            return errors;
        }
    }
}

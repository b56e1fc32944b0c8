/*
 * Moves a team member's role in workflows over to another user. Execute and
 * ContinueAfterUserResolve first make sure the user bound to this activity is known. They then
 * read the replacement from the source object's attribute named by UserAttribute; if it is
 * missing, a request asks for it and ReassignedUserIdentified resumes. Scope then picks the
 * instances to change: this one, every instance of the current user, or, for Ask, those chosen in
 * a second request answered in WorkflowsIdentified. Between those two requests the new user's ID
 * waits in the instance attributes under REASSIGN_USER. ContinueWorkflowsIdentified then swaps the
 * role user on each picked instance.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Compiler;
using System.Drawing;
using System.Workflow.ComponentModel.Design;
using System.Collections.Generic;
using CMS.Config;
using CMS.Business;

using CMS.Business.DataDriven.Archive;

using CMS.Business.Doc;
using System.Security;
using System.Runtime.Caching;
using System.Runtime.InteropServices;
using CMS.Business.Util;
using System.Workflow.Runtime;
using CMS.Business.Workflow;
using CMS.Business.DataDriven;
using CMS.Business.User;
using CMS.Business.Workflow.Requests;
using CMS.Business.Workflow.Activities;

namespace CMS.Ui.Workflow.Activities
{
    #region TeamAssignMemberActivity
    /// <summary>
    ///  Hands the workflows of a team member over to another user.
    /// </summary>
    [ToolboxItem(typeof(ActivityToolboxItem))]
    [ActivityValidator(typeof(TeamReassignMemberActivityValidator))]
    [Designer(typeof(TeamReassignMemberActivityDesigner))]
    public class TeamReassignMemberActivity : AActivity
    {
        /// <summary>
        /// Key looked up in a data-driven attribute model to match it against
        /// UserAttribute.Attribute by role instead of by attribute name.
        /// </summary>
        private static readonly string ROLE = "role";
        /// <summary>
        /// Instance attribute key that carries the new user's ID from
        /// ContinueReassignUserIdentified to WorkflowsIdentified while the Ask request is pending.
        /// </summary>
        private static readonly string REASSIGN_USER = "nuser";

        #region Properties

        /// <summary>
        /// Names the source object attribute that holds the replacement user; when it is unset or
        /// empty, GetAttribute returns null and the user is asked for at runtime.
        /// </summary>
        [Editor(typeof(Ui.Workflow.Editors.BranchAttributeTypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [Category("Information")]
        [Description("This is the attribute that will be used to obtain the new Team Member")]
        [RefreshProperties(RefreshProperties.Repaint)]
        [DefaultValue(null)]
        public BranchAttribute UserAttribute
        {
            get { return (BranchAttribute)GetValue(UserAttributeProperty); }
            set { SetValue(UserAttributeProperty, value); }
        }
        /// <summary>
        /// Registered as a metadata property, so its value is fixed in the workflow definition and
        /// cannot be changed while an instance runs.
        /// </summary>
        public static readonly DependencyProperty UserAttributeProperty =
           DependencyProperty.Register("UserAttribute", typeof(BranchAttribute), typeof(TeamReassignMemberActivity),
           new PropertyMetadata(DependencyPropertyOptions.Metadata));

        #endregion


        #region ReassignScope 

        /// <summary>
        /// Gets or sets the reassign scope.
        /// </summary>
        /// <value>The reassign scope.</value>
        [RefreshProperties(RefreshProperties.Repaint)]
        [Category("Information")]
        [Browsable(true)]
        [Description("This determines how to identify the users for the feedback. When set to Team it signifies that all current team members must give feedback. When set to Ask it signifies that the user associated with the activity will be prompted to choose the team members to provide feedback. When set to User it signifies that only the associated user is required to give feedback.")]
        [DefaultValue("")]
        public ReassignScope Scope
        {
            get { return (ReassignScope)GetValue(ScopeProperty); }
            set { SetValue(ScopeProperty, value); }
        }

        /// <summary>
        /// <see cref="DependencyProperty"/> for the <see cref="Scope"/> property.
        /// </summary>
        public static readonly DependencyProperty ScopeProperty =
            DependencyProperty.Register("Scope", typeof(ReassignScope), typeof(TeamReassignMemberActivity),
            new PropertyMetadata(DependencyPropertyOptions.Metadata));

        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="TeamReassignMemberActivity"/> class.
        /// </summary>
        public TeamReassignMemberActivity()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Designer toolbox group for this activity.
        /// </summary>
        public override string Category
        {
            get
            {
                return "Team";
            }
        }

        /// <summary>
        /// Hidden from the property grid; a configuration switch that defaults to true turns the
        /// activity on or off.
        /// </summary>
        [Browsable(false)]
        public override bool IsEnabled
        {
            get { return CMSConfigurationSettings.GetConfigBoolean("cms.workflow.teamreassignmember.activity", true); }
        }

        /// <summary>
        /// If the bound user is not yet known, the base class's user resolution runs first and
        /// later calls ContinueAfterUserResolve; otherwise it continues directly.
        /// </summary>
        protected override ActivityExecutionStatus Execute(ActivityExecutionContext context)
        {
            IUserInfo cUserInfo = WorkflowInstanceDataManager.Instance.GetUser(this);
            if (cUserInfo == null)
            {
                return RequestUserResolve(context);
            }
            return ContinueAfterUserResolve(context);
        }

        /// <summary>
        /// The result of this method becomes the activity's status, so returning Canceling or
        /// Closed ends it, while the value from ConfirmRequest leaves it waiting for the queued
        /// answer.
        /// </summary>
        protected override ActivityExecutionStatus ContinueAfterUserResolve(ActivityExecutionContext context)
        {
            // Read again because this method is also reached after user resolution; if the user is
            // still missing the activity cancels.
            IUserInfo cUserInfo = WorkflowInstanceDataManager.Instance.GetUser(this);
            if (cUserInfo == null)
            {
                CMSLogger.Logger.Error("The user is still not available");
                return ActivityExecutionStatus.Canceling;
            }

            // A missing instance record ends the activity normally without changing anything.
            WorkflowInstanceData data = WorkflowInstanceDataManager.Instance.GetInstance(WorkflowInstanceId);
            if (data == null)
            {
                return ActivityExecutionStatus.Closed;
            }


            // An EmptyUser value counts the same as no user, so both lead to the prompt for a
            // replacement.
            IUserInfo nUserInfo = GetAttribute(data.SourceObject);
            if (nUserInfo == null || nUserInfo.ID == UserInfo.EmptyUser.ID)
            {
                string sTitle = string.Empty;
                // The prompt text depends on the scope; for any scope not handled below the title
                // stays empty.
                switch (Scope)
                {
                    case ReassignScope.AllForUser:
                        sTitle = String.Format("Please provide the user that will take over on all workflows assigned to '{0}'.", cUserInfo.FriendlyName);
                        break;

                    case ReassignScope.Current:
                        sTitle = String.Format("Please provide the user that will take over for '{0}' on this workflow.", cUserInfo.FriendlyName);
                        break;
                    case ReassignScope.Ask:
                        sTitle = String.Format("Please provide the user that will take over on workflows assigned to '{0}'.", cUserInfo.FriendlyName);
                        break;
                }

                // The request names this activity's role (User, UserId) so the answer can be tied
                // to the role being reassigned.
                IActivityRequestInfo request = new ReassignUserActivityRequestInfo(CMS.Business.Util.UidGenerater.Instance.Next,
                    sTitle, WorkflowInstanceId,
                    data.SourceObject,
                    data.InstanceOwner,
                    User, UserId);

                // If the request cannot be issued the activity cancels instead of waiting.
                if (!WorkflowInstanceDataManager.Instance.IssueRequest(this, request))
                {
                    return ActivityExecutionStatus.Canceling;
                }


                // Waits on a queue; ReassignedUserIdentified receives the chosen user.
                return ConfirmRequest(context, request, new EventHandler<QueueEventArgs>(ReassignedUserIdentified));
            }

            // The replacement came from the source object, so no prompt is needed.
            return ContinueReassignUserIdentified(cUserInfo, nUserInfo, context);
        }

        /// <summary>
        /// Queue callback for the replacement-user request; every failure path closes the activity,
        /// so the workflow is not left waiting.
        /// </summary>
        private void ReassignedUserIdentified(object sender, QueueEventArgs e)
        {
            ActivityExecutionContext context = sender as ActivityExecutionContext;
            WorkflowQueue queue = this.GetQueue(context, e.QueueName);
            if (queue == null)
            {
                CMSLogger.Logger.Error("It was not possible to get the Queue " + e.QueueName);
                context.CloseActivity();
                return;
            }

            IUserInfo cUserInfo = WorkflowInstanceDataManager.Instance.GetUser(this);
            if (cUserInfo == null)
            {
                CMSLogger.Logger.Error("The user is still not available");
                context.CloseActivity();
                return;
            }

            // The dequeued item is the answered request; its Result must be an IUserInfo, and
            // anything else closes the activity without reassigning.
            IActivityRequestInfo result = queue.Dequeue() as IActivityRequestInfo;
            if (result == null)
            {
                context.CloseActivity();
                return;
            }

            IUserInfo nUserInfo = result.Result as IUserInfo;
            if (nUserInfo == null)
            {
                context.CloseActivity();
                return;
            }


            // A Closed or Canceling result closes the activity here; if the Ask scope issued a second
            // request, WorkflowsIdentified closes it later.
            ActivityExecutionStatus status = ContinueReassignUserIdentified(cUserInfo, nUserInfo, context);
            if (status == ActivityExecutionStatus.Closed || status == ActivityExecutionStatus.Canceling)
            {
                context.CloseActivity();
            }
        }

        /// <summary>
        /// Shared by the direct path and the prompt callback; it either issues the Ask request and
        /// returns that request's wait status, or reassigns right away and returns Closed.
        /// </summary>
        private ActivityExecutionStatus ContinueReassignUserIdentified(IUserInfo cUserInfo, IUserInfo nUserInfo, ActivityExecutionContext context)
        {
            WorkflowInstanceData data = WorkflowInstanceDataManager.Instance.GetInstance(WorkflowInstanceId);
            if (data == null)
            {
                return ActivityExecutionStatus.Closed;
            }

            // With Ask, a person chooses which workflows of the current user to change, so the
            // reassignment is put off until WorkflowsIdentified.
            if (Scope == ReassignScope.Ask)
            {
                // The activity title goes through text substitution against the source object
                // before it is placed in the prompt.
                string sTitle = String.Format("Select Workflows for '{0}'.", DocumentLibraryUtil.Instance.TextSubstitution(data.SourceObject, Title));
                IActivityRequestInfo request = new GetWidsActivityRequestInfo(CMS.Business.Util.UidGenerater.Instance.Next,
                    sTitle, WorkflowInstanceId,
                    data.SourceObject,
                    data.InstanceOwner,
                    cUserInfo);

                if (!WorkflowInstanceDataManager.Instance.IssueRequest(this, request))
                {
                    return ActivityExecutionStatus.Canceling;
                }

                // Stored only after the request was issued, because the callback has no other way
                // to learn the new user; it is saved as the numeric ID in text form and parsed
                // back later.
                data.Attributes[REASSIGN_USER] = nUserInfo.ID.ToString();
                return ConfirmRequest(context, request, new EventHandler<QueueEventArgs>(WorkflowsIdentified));
            }

            // AllForUser takes every instance known for the current user; any other non-Ask scope
            // changes only this instance.
            List<WorkflowInstanceData> wids = (Scope == ReassignScope.AllForUser) ? WorkflowInstanceDataManager.Instance.GetInstances(cUserInfo) :
                new List<WorkflowInstanceData>() { data };

            return ContinueWorkflowsIdentified(cUserInfo, nUserInfo, wids, context);
        }

        /// <summary>
        /// Queue callback for the Ask request; it turns the chosen workflow IDs into instance
        /// records and reloads the stored new user before reassigning.
        /// </summary>
        private void WorkflowsIdentified(object sender, QueueEventArgs e)
        {
            ActivityExecutionContext context = sender as ActivityExecutionContext;
            WorkflowQueue queue = this.GetQueue(context, e.QueueName);
            if (queue == null)
            {
                CMSLogger.Logger.Error("It was not possible to get the Queue " + e.QueueName);
                context.CloseActivity();
                return;
            }

            IUserInfo cUserInfo = WorkflowInstanceDataManager.Instance.GetUser(this);
            if (cUserInfo == null)
            {
                CMSLogger.Logger.Error("The user is still not available");
                context.CloseActivity();
                return;
            }

            IActivityRequestInfo result = queue.Dequeue() as IActivityRequestInfo;
            if (result == null)
            {
                context.CloseActivity();
                return;
            }

            // The answer is a list of instance IDs; IDs with no instance record are skipped.
            List<Guid> wids = result.Result as List<Guid>;
            if (wids == null)
            {
                context.CloseActivity();
                return;
            }

            // For example, three IDs where one has no record give two instances to reassign.
            List<WorkflowInstanceData> wis = new List<WorkflowInstanceData>();
            foreach (Guid wid in wids)
            {
                WorkflowInstanceData data = WorkflowInstanceDataManager.Instance.GetInstance(wid);
                if (data != null)
                {
                    wis.Add(data);
                }
            }

            // The new user is read from this instance, not from the instances being changed,
            // because ContinueReassignUserIdentified stored it here.
            WorkflowInstanceData thisData = WorkflowInstanceDataManager.Instance.GetInstance(WorkflowInstanceId);
            if (thisData == null)
            {
                context.CloseActivity();
                return;
            }

            if (!thisData.Attributes.ContainsKey(REASSIGN_USER))
            {
                context.CloseActivity();
                return;
            }

            string sUser = thisData.Attributes[REASSIGN_USER];
            if (String.IsNullOrEmpty(sUser))
            {
                context.CloseActivity();
                return;
            }

            // A non-numeric stored value or a failed lookup leaves the user null, and the activity
            // then closes without reassigning.
            IUserInfo nUserInfo = null;
            try
            {
                nUserInfo = UserSession.GetUserByID(int.Parse(sUser));
            }
            catch (Exception) { }

            if (nUserInfo == null)
            {
                context.CloseActivity();
                return;
            }

            // ContinueWorkflowsIdentified only returns Closed, so the activity is closed here once
            // the reassignment is done.
            if (ContinueWorkflowsIdentified(cUserInfo, nUserInfo, wis, context) == ActivityExecutionStatus.Closed)
            {
                context.CloseActivity();
            }
        }

        /// <summary>
        /// For each instance it reads who holds this activity's role (User, UserId) and replaces
        /// that holder with the new user only if it is the current user; the others are left alone.
        /// </summary>
        private ActivityExecutionStatus ContinueWorkflowsIdentified(IUserInfo cUserInfo, IUserInfo nUserInfo,
            List<WorkflowInstanceData> wids,  ActivityExecutionContext context)
        {
            foreach (WorkflowInstanceData data in wids)
            {
                // For example, if the current user has ID 5 and an instance's role is held by ID
                // 9, that instance is skipped.
                IUserInfo oUserInfo = WorkflowInstanceDataManager.Instance.GetUser(data.InstanceId, User, UserId);
                if (oUserInfo == null || oUserInfo.ID != cUserInfo.ID)
                {
                    continue;
                }

                WorkflowInstanceDataManager.Instance.SetUser(data.InstanceId, User, UserId, nUserInfo);
            }

            // Closed even when no instance matched.
            return ActivityExecutionStatus.Closed;
        }

        /// <summary>
        /// Finds the replacement user on the source object, first by role and then by attribute
        /// name.
        /// </summary>
        private IUserInfo GetAttribute(IDDInfoDescriptor infoDes)
        {
            // With no attribute configured, null sends the caller to the prompt.
            if (UserAttribute == null || String.IsNullOrEmpty(UserAttribute.Attribute))
            {
                return null;
            }

            // Source objects that do not convert to a data-driven record give null as well.
            IDataDrivenInfo data = ConvertUtil.ToInfo(infoDes) as IDataDrivenInfo;
            if (data == null)
            {
                return null;
            }

            // First match wins: an attribute whose model declares a role equal to the configured
            // name.
            foreach (IDataDrivenAttribute ddAttribute in data.Attributes)
            {
                if (ddAttribute.Model.Attributes.ContainsKey(ROLE) && ddAttribute.Model.Attributes[ROLE].Equals(UserAttribute.Attribute))
                {
                    return ddAttribute.Value as IUserInfo;
                }
            }

            // Falls back to an attribute whose name is the configured name; a value that is not an
            // IUserInfo gives null.
            if (data.AttributePairs.ContainsKey(UserAttribute.Attribute))
            {
                return data.AttributePairs[UserAttribute.Attribute].Value as IUserInfo;
            }

            return null;
        }

        /// <summary>
        /// Resolved again on each access instead of being kept in a field.
        /// </summary>
        private IUserMgmtSession UserSession
        {
            get
            {
                return SessionResolver.Resolve(typeof(IUserMgmtSession), "UserMgmtSession") as IUserMgmtSession;
            }
        }


        /// <summary>
        /// Sets both the title and the toolbox name to the same display text.
        /// </summary>
        private void InitializeComponent()
        {
            this.Title = toolboxName = "Reassign Member";
        }
    }
    #endregion


    /// <summary>
    /// Provides a validator for the <see cref="TeamReassignMemberActivity"/> class.
    /// </summary>
    public class TeamReassignMemberActivityValidator : ActivityValidator
    {
        #region Methods

        /// <summary>
        /// Validates the specified object instance by verifying a user role is defined when strict user checking is configured.
        /// </summary>
        /// <param name="manager">The manager.</param>
        /// <param name="obj">The instance.</param>
        /// <returns>
        /// A collection of <see cref="ValidationError"/> objects. If no errors exist, the collection will be empty.
        /// </returns>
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

            TeamReassignMemberActivity activity = obj as TeamReassignMemberActivity;
            if (activity == null)
            {
                throw new ArgumentException("This validator can only be used by the TeamAssignMemberActivity", "obj");
            }

            // call base validation
            ValidationErrorCollection dateErrors = base.Validate(manager, obj);

            // Only checked once the activity sits inside a parent, so a lone activity in the
            // designer raises no error.
            if (activity.Parent != null)
            {
                // A missing role name is an error only when strict user checking is switched on in
                // configuration (off by default).
                if (CMSConfigurationSettings.GetConfigBoolean("cms.workflow.strict.user", false))
                {
                    if (String.IsNullOrEmpty(activity.User))
                    {
                        dateErrors.Add(new ValidationError(String.Format("{0} - A User role has to be defined in order to assign this user at runtime.", activity.Title), 0));
                    }
                }
            }
            return dateErrors;
        }
        #endregion
    }
    #region TeamAssignMemberActivityDesigner
    /// <summary>
    /// Links the designer to the theme below so the activity is drawn with its own colors.
    /// </summary>
    [ActivityDesignerTheme(typeof(TeamReassignMemberActivityTheme))]
    public class TeamReassignMemberActivityDesigner : AActivityDesigner
    {
    }
    #endregion

    #region TaskActivityTheme
    /// <summary>
    /// This theme provides a custom look for this activity in the visual designer.
    /// </summary>
    public class TeamReassignMemberActivityTheme : System.Workflow.ComponentModel.Design.ActivityDesignerTheme
    {
        #region constructor
        /// <summary>
        /// Initializes a new instance of a <see cref="TeamReassignMemberActivityTheme"/> class.
        /// </summary>
        /// <param name="theme">The theme.</param>
        public TeamReassignMemberActivityTheme(WorkflowTheme theme)
            : base(theme)
        {
            // Diagonal gradient from WhiteSmoke to the HTML color given below, with a gray border.
            this.BackgroundStyle = System.Drawing.Drawing2D.LinearGradientMode.ForwardDiagonal;
            this.BackColorStart = Color.WhiteSmoke;
            this.BackColorEnd = System.Drawing.ColorTranslator.FromHtml("#3377DD");
            this.BorderColor = Color.Gray;
        }

        #endregion
    }

    #endregion
}

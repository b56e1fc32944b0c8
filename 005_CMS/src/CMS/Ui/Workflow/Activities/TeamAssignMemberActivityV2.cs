/*
 * Assigns one resolved user to a team-member slot on the workflow instance; the slot is identified
 * by the User value and an optional UserId. After the base activity resolves users,
 * ContinueAfterUserResolveSafe requires exactly one real user who holds the User role. It then
 * stores that user with SetUser and records the outcome with TrackData. Every path closes the
 * activity; nothing waits for a user to respond.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.ComponentModel.Design;

using CMS.Business.User;
using CMS.Business.Util;
using CMS.Business.Workflow;
using CMS.Business.Workflow.Activities;
using CMS.Config;
using CMS.Ui.Workflow.Activities;

namespace CMS.Ui.Workflow.Activities
{
    [ActivityValidator(typeof(TeamAssignMemberActivityValidatorV2))]
    [Designer(typeof(TeamAssignMemberActivityDesigner))]
    [ToolboxItem(typeof(ActivityToolboxItem))]
    public class TeamAssignMemberActivityV2 : AActivityV2
    {
        /// <summary>
        /// Broadcast is hidden from the property grid and set to false in InitializeComponent; the
        /// assignment accepts exactly one user.
        /// </summary>
        [Browsable(false)]
        public override bool Broadcast
        {
            get { return base.Broadcast; }
            set { base.Broadcast = value; }
        }

        public TeamAssignMemberActivityV2()
        {
            InitializeComponent();
        }

        public override string Category
        {
            get { return "Team"; }
        }

        [Browsable(false)]
        public override List<Type> Ancestry
        {
            get
            {
                List<Type> ancestry = base.Ancestry;
                ancestry.Add(typeof(TeamAssignMemberActivity));
                return ancestry;
            }
        }

        [Browsable(false)]
        public override bool IsEnabled
        {
            // Reads the enable flag from configuration; it is true when the key is absent.
            get { return CMSConfigurationSettings.GetConfigBoolean("cms.workflow.teamassignmember.activity", true); }
        }

        protected override ActivityExecutionStatus ContinueAfterUserResolve(ActivityExecutionContext context)
        {
            try
            {
                // Any exception is logged and closes the activity.
                return this.ContinueAfterUserResolveSafe(context);
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);

                return ActivityExecutionStatus.Closed;
            }
        }

        private ActivityExecutionStatus ContinueAfterUserResolveSafe(ActivityExecutionContext context)
        {
            WorkflowInstanceData instance = WorkflowInstanceDataManager.Instance.GetInstance(WorkflowInstanceId);
            if (instance == null)
            {
                return ActivityExecutionStatus.Closed;
            }

            List<IUserInfo> users = Users;
            // Zero users, or more than one, closes the activity without a tracking entry.
            if (users == null || users.Count != 1)
            {
                return ActivityExecutionStatus.Closed;
            }

            IUserInfo user = users[0];
            if (user == null || user.ID == UserInfo.EmptyUser.ID)
            {
                // A null user or the empty-user placeholder is tracked as a failed assignment. The
                // slot name is built as User, then a dot, then UserId, with the dot added only
                // when UserId is not empty: User "Reviewer" with UserId "2" gives "Reviewer.2",
                // and an empty UserId gives just "Reviewer".
                TrackData(new UserActionTrackData(instance.InstanceOwner, this.Name, this.Title, string.Format("It was not possible to assign the team member {0}{1}{2} at this time as {3} does not reference a User for {4}.", this.User, string.IsNullOrEmpty(this.UserId) ? string.Empty : ".", string.IsNullOrEmpty(this.UserId) ? string.Empty : this.UserId, this.UserAttribute.Attribute, instance.SourceObject.Name)));
                return ActivityExecutionStatus.Closed;
            }

            // The user must hold the role named by User; otherwise the refusal is tracked and
            // nothing is stored.
            if (!user.HasRole(this.User))
            {
                TrackData(new UserActionTrackData(instance.InstanceOwner, this.Name, this.Title, string.Format("It was not possible to assign {0} as the team member {1}{2}{3} as {0} does not have the appropriate security clearance.", user.FriendlyName, this.User, string.IsNullOrEmpty(this.UserId) ? string.Empty : ".", string.IsNullOrEmpty(this.UserId) ? string.Empty : this.UserId)));
                return ActivityExecutionStatus.Closed;
            }

            // Stores the user on the instance under the User and UserId pair.
            WorkflowInstanceDataManager.Instance.SetUser(instance.InstanceId, this.User, this.UserId, user);

            TrackData(new UserActionTrackData(instance.InstanceOwner, this.Name, this.Title, string.Format("{0} has been assigned as the team member {1}{2}{3}.", user.FriendlyName, this.User, string.IsNullOrEmpty(this.UserId) ? string.Empty : ".", string.IsNullOrEmpty(this.UserId) ? string.Empty : this.UserId)));

            return ActivityExecutionStatus.Closed;
        }

        /// <summary>
        /// Sets the toolbox name and title, and sets both Broadcast and TeamMember to false.
        /// </summary>
        private void InitializeComponent()
        {
            Title = toolboxName = "Assign Member";
            Broadcast = TeamMember = false;
        }
    }
}

using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.ComponentModel.Design;

using CMS.Business.DataDriven;
using CMS.Business.User;
using CMS.Business.Util;
using CMS.Business.Workflow;
using CMS.Business.Workflow.Activities;
using CMS.Config;
using CMS.Ui.Workflow.Editors;

namespace CMS.Ui.Workflow.Activities
{
    /// <summary>
    /// Assigns the workflow's team member role from a user held in a record field, only when that
    /// user has the role.
    /// </summary>
    [ToolboxItem(typeof(ActivityToolboxItem))]
    [ActivityValidator(typeof(TeamAssignMemberActivityValidator))]
    [Designer(typeof(TeamAssignMemberActivityDesigner))]
    public class TeamAssignMemberActivity : AActivity
    {
		#region Private Fields
		/// <summary>
		/// Key on an attribute model whose value names the role an attribute fills.
		/// </summary>
		private static readonly string ROLE = "role";
        #endregion

        #region Dependency Properties
        public static readonly DependencyProperty UserAttributeProperty = DependencyProperty.Register("UserAttribute", typeof(BranchAttribute), typeof(TeamAssignMemberActivity), new PropertyMetadata(DependencyPropertyOptions.Metadata));
        #endregion
		
		#region Public Properties
		/// <summary>
		/// Gets or sets the Attribute that represents the user on the Team
		/// </summary>
		[RefreshProperties(RefreshProperties.Repaint)]
		[Editor(typeof(BranchAttributeTypeEditor), typeof(UITypeEditor))]
        [Category("Information")]
        [Description("This is the attribute that will be used to obtain the Team Member")]
        [DefaultValue(null)]
		public BranchAttribute UserAttribute
		{
			get
			{
				return (BranchAttribute)this.GetValue(UserAttributeProperty);
			}
			set
			{
				this.SetValue(UserAttributeProperty, value);
			}
		}
		#endregion
		
		#region Constructors & Destructor
		/// <summary>
		/// Initializes a new instance of the <see cref="TeamAssignMemberActivity"/> class.
		/// </summary>
		public TeamAssignMemberActivity()
        {
            this.InitializeComponent();
        }
        #endregion
		
        #region Public Properties
        /// <summary>
        /// Gets the category of the activity that is being defined.
        /// Overriden from AActivity.
        /// </summary>
        public override string Category
        {
            get
            {
                return "Team";
            }
        }

        [Browsable(false)]
        public override bool IsEnabled
        {
            get
            {
                return CMSConfigurationSettings.GetConfigBoolean("cms.workflow.teamassignmember.activity", true);
            }
        }
        #endregion

        #region Activity Implementation
        /// <summary>
        /// Executes the activity and all of its child activities.
        /// </summary>
        /// <param name="context">The outlying execution context the executes this activity.</param>
        /// <returns>Returns the status of all child activities.</returns>
        protected override ActivityExecutionStatus Execute(ActivityExecutionContext context)
		{			
			//Obtaining reference to the current workflow
            WorkflowInstanceData workflow = WorkflowInstanceDataManager.Instance.GetInstance(this.WorkflowInstanceId);
            if (workflow == null)
            {
				return ActivityExecutionStatus.Closed;
            }
            IUserInfo user = this.GetAttribute(workflow.SourceObject);
			
			//if we don't have a user info within the attribute we not able to assign it to anyone
			if (user == null || user.ID == UserInfo.EmptyUser.ID)
			{
				this.TrackData(new UserActionTrackData(workflow.InstanceOwner, this.Title, string.Format("It was not possible to assign the team member {0}{1}{2} at this time as {3} does not reference a User for {4}.", this.User, string.IsNullOrEmpty(this.UserId) ? string.Empty : ".", string.IsNullOrEmpty(this.UserId) ? string.Empty : this.UserId, this.UserAttribute == null ? string.Empty : this.UserAttribute.Attribute, workflow.SourceObject.Name)));
				return ActivityExecutionStatus.Closed;
			}
			
			//if the user doesn't have the role of the User, then create a track that no assignment was possible
			if (!user.HasRole(this.User))
			{
				this.TrackData(new UserActionTrackData(workflow.InstanceOwner, this.Title, string.Format("It was not possible to assign {0} as the team member {1}{2}{3} as {0} does not have the appropriate security clearance.", user.FriendlyName, this.User, string.IsNullOrEmpty(this.UserId) ? string.Empty : ".", string.IsNullOrEmpty(this.UserId) ? string.Empty : this.UserId)));
				return ActivityExecutionStatus.Closed;
			}
			
			//Create the Assignment
			WorkflowInstanceDataManager.Instance.SetUser(workflow.InstanceId, this.User, this.UserId, user);
			
			//Create track
			this.TrackData(new UserActionTrackData(workflow.InstanceOwner, this.Title, string.Format("{0} has been assigned as the team member {1}{2}{3}.", user.FriendlyName, this.User, string.IsNullOrEmpty(this.UserId) ? string.Empty : ".", string.IsNullOrEmpty(this.UserId) ? string.Empty : this.UserId)));
			return ActivityExecutionStatus.Closed;
        }

		/// <summary>
		/// Finds the team member user, first by an attribute whose model role matches the
		/// configured name, then by an attribute with that exact name; the first role match wins.
		/// </summary>
		private IUserInfo GetAttribute(IDDInfoDescriptor infoDes)
		{
			//Check if the attribute used to obtain the team member has been defined
			if ((this.UserAttribute == null) ||
				string.IsNullOrEmpty(this.UserAttribute.Attribute))
			{
				return null;
			}

			IInfo info = ConvertUtil.ToInfo(infoDes);
			IDataDrivenInfo ddInfo = info as IDataDrivenInfo;
			if (ddInfo == null)
			{
				return null;
			}
            foreach (IDataDrivenAttribute att in ddInfo.Attributes)
            {
                if (att.Model.Attributes.ContainsKey(TeamAssignMemberActivity.ROLE) && att.Model.Attributes[TeamAssignMemberActivity.ROLE].Equals(this.UserAttribute.Attribute) )
                {
                    // A matching attribute whose value is not an IUserInfo yields null without
                    // trying the name lookup.
                    return att.Value as IUserInfo;
                }
            }

			//Otherwise look up the attribute by its name
			return ddInfo.AttributePairs.ContainsKey(this.UserAttribute.Attribute) ? ddInfo.AttributePairs[this.UserAttribute.Attribute].Value as IUserInfo : null;
		}
		#endregion

        #region Private Methods
        /// <summary>
        /// Initializes the specified values for the various fields.
        /// </summary>
        private void InitializeComponent()
        {
            this.Title = this.toolboxName = "Assign Member";
        }
        #endregion
    }
	
    #region Activity Validation
	public class TeamAssignMemberActivityValidator : ActivityValidator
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
			TeamAssignMemberActivity activity = obj as TeamAssignMemberActivity;
			if (activity == null)
			{
				throw new ArgumentException("This validator can only be used by the TeamAssignMemberActivity", "obj");
			}
			ValidationErrorCollection validationErrors = base.Validate(manager, obj);
			if (activity.Parent != null)
			{
				// A role name is required because Execute checks and assigns by it.
				if (string.IsNullOrEmpty(activity.User))
				{
					validationErrors.Add(new ValidationError(string.Format("{0} - A User role has to be defined in order to assign this user at runtime.", activity.Title), 0));
				}
			}
			return validationErrors;
		}
	}
    #endregion
}

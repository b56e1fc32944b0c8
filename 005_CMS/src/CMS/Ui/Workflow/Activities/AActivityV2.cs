/*
 * Base class for workflow activities that must find a user before doing their own work. Execute
 * first checks the start-at state, then looks for a user in several places: a stored per-activity
 * record, the instance's team, a source-object attribute, a named user, or auto-assignment. If
 * none is found, it issues an assignment request and waits on a workflow queue. Subclasses do
 * their real work in ContinueAfterUserResolve, which runs directly from Execute or later from the
 * queue handler HasActivityUser. The user chosen for an activity is stored in
 * ActivityUserPersistence under the instance id and the activity Name, and that record is deleted
 * on close or cancel. The class also acts as its own ICustomTypeDescriptor, so the designer shows
 * filtered properties with readable names.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.ComponentModel;
using System.Workflow.ComponentModel;
using System.Workflow.Runtime;

using CMS.Business.Case;
using CMS.Business.Client;
using CMS.Business.DataDriven;
using CMS.Business.DataDriven.Case;
using CMS.Business.Doc;
using CMS.Business.Notification;
using CMS.Business.User;
using CMS.Business.Util;
using CMS.Business.Workflow;
using CMS.Business.Workflow.Activities;
using CMS.Business.Workflow.Requests;
using CMS.Data.Workflow;
using static CMS.MetricsServiceProxy;
using CMS.Shared;
using CMS.Ui.Workflow.Editors;
using System.Workflow.Runtime.Hosting;
using CMS.Business.Email;
using CMS.Ui.Doc;

namespace CMS.Ui.Workflow.Activities
{
    /// <summary>
    /// Subclasses override ContinueAfterUserResolve and may set toolboxName and subWorkflow; user
    /// resolution and queue handling here are shared by all of them.
    /// </summary>
    public abstract class AActivityV2 : Activity, IActivityInfoV2, IActivityInfo, ICustomTypeDescriptor
	{
		#region Constants

		/// <summary>
		/// Every designer property below keeps its value in one of these registrations through
		/// GetValue/SetValue, not in a backing field.
		/// </summary>
		public static DependencyProperty TitleProperty = DependencyProperty.Register("Title", typeof(string), typeof(AActivityV2));
		public static DependencyProperty DescriptionProperty = DependencyProperty.Register("Description", typeof(string), typeof(AActivityV2));
		public static DependencyProperty UserProperty = DependencyProperty.Register("User", typeof(string), typeof(AActivityV2));
		public static DependencyProperty UserIdProperty = DependencyProperty.Register("UserId", typeof(string), typeof(AActivityV2));
		public static DependencyProperty BroadcastProperty = DependencyProperty.Register("Broadcast", typeof(bool), typeof(AActivityV2));
		public static DependencyProperty TeamMemberProperty = DependencyProperty.Register("TeamMember", typeof(bool), typeof(AActivityV2));
		public static DependencyProperty AutomaticProperty = DependencyProperty.Register("Automatic", typeof(bool), typeof(AActivityV2));
		/// <summary>
		/// When this attribute's Attribute text is non-empty, UseUserAttribute is true and the user
		/// is read from, and written back to, that attribute of the instance's source object.
		/// </summary>
		public static DependencyProperty UserAttributeProperty = DependencyProperty.Register("UserAttribute", typeof(BranchAttribute), typeof(AActivityV2));
		public static DependencyProperty UserNameProperty = DependencyProperty.Register("UserName", typeof(string), typeof(AActivityV2));
		#endregion

		#region Properties

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[Category("User")]
		[Browsable(true)]
		[Editor(typeof(UserRoleTypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
		[Description("This is the security role of the User required to execute this Activity.")]
		public virtual string User
		{
			// This role string is the first half of the role/UserId pair used to look up team
			// members and to match assignment requests.
			get { return (string)GetValue(UserProperty); }
			set { SetValue(UserProperty, value); }
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[Category("User")]
		[Browsable(true)]
		[Editor(typeof(TextTypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
		[Description("This is the security role of the User required to execute this Activity.")]
		public virtual string UserId
		{
			get
			{
				// A stored null is returned as empty so the role/id pair concatenates cleanly; for
				// example, User "Reviewer" and UserId "2" produce "Reviewer2" in request and
				// tracking text.
				string value = (string)GetValue(UserIdProperty);
				return string.IsNullOrEmpty(value) ? string.Empty : value;
			}
			set { SetValue(UserIdProperty, string.IsNullOrEmpty(value) ? string.Empty : value); }
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[Category("User")]
		[Browsable(true)]
		[Description("This determines whether or not the user assigned to this activity will be permanently assigned to the Team for subsequent tasks for this User:UserId pair.")]
		public virtual bool TeamMember
		{
			get
			{
				object value = GetValue(TeamMemberProperty);
				// A value that is unset or not a bool reads as false, though the constructor sets
				// true, so new activities join the team by default.
				return value ==  null || !(value is bool) ? false : (bool)value;
			}
			set { SetValue(TeamMemberProperty, value); }
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[Category(@"User\Assignment")]
		[Browsable(true)]
		[Description("This determines if this task is given to a specific user, or broadcast to all users.")]
		public virtual bool Broadcast
		{
			get
			{
				object value = GetValue(BroadcastProperty);
				// An unset or non-bool value falls back to NO_BROADCAST, so a single assigned user
				// is the default.
				return value == null || !(value is bool) ? NO_BROADCAST : (bool)value;
			}
			set { SetValue(BroadcastProperty, value); }
		}

		[Editor(typeof(BranchAttributeTypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
		[Category(@"User\Assignment")]
		[Description("This is the attribute of the Source Object that will be used to execute this activity")]
		[RefreshProperties(System.ComponentModel.RefreshProperties.Repaint)]
		[DefaultValue(null)]
		public BranchAttribute UserAttribute
		{
			get { return (BranchAttribute)GetValue(UserAttributeProperty); }
			set { SetValue(UserAttributeProperty, value); }
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[Category(@"User\Assignment")]
		[Browsable(true)]
		[Editor(typeof(TextTypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
		[Description("This is the name of the person responsible for executing the activity.")]
		public string UserName
		{
			get { return (string)GetValue(UserNameProperty); }
			set { SetValue(UserNameProperty, value); }
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[Category(@"User\Assignment")]
		[Browsable(true)]
		[Description("This signals whether the assignment of a User to a team should be automatically determined by the workflow engine.")]
		public virtual bool Automatic
		{
			get
			{
				object value = GetValue(AutomaticProperty);
				// When true, RequestUserResolve asks AutoAssignUserManager for a user before it
				// issues a manual assignment request.
				return value == null || !(value is bool) ? false : (bool)value;
			}
			set { SetValue(AutomaticProperty, value); }
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[Category("Information")]
		[Browsable(true)]
		[Editor(typeof(TextTypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
		[Description("This will be the text associated with this Activity in the Workflow Editor.")]
		public virtual string Title
		{
			get { return (string)GetValue(TitleProperty); }
			set { SetValue(TitleProperty, value); }
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[Category("Information")]
		[Browsable(true)]
		[Editor(typeof(MultiLineTextTypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
		[Description("This is where you have the opportunity to provide detailed instructions, to help complete this particular activity.")]
		public virtual string Description
		{
			get { return (string)GetValue(DescriptionProperty); }
			set { SetValue(DescriptionProperty, value); }
		}

		[Browsable(true)]
		[Category("Information")]
		public virtual string ToolboxName
		{
			// Subclasses assign the protected toolboxName field; the base leaves it empty.
			get { return toolboxName; }
		}

		protected string toolboxName = string.Empty;

		[Browsable(true)]
		[Category("Information")]
		public virtual string Version
		{
			get { return "2"; }
		}

		[Browsable(false)]
		public virtual IDocumentInfo SubWorkflow
		{
			get { return subWorkflow; }
		}

		[Browsable(false)]
		public virtual List<Type> Ancestry
		{
			// A new empty list is built on every read, so adding to the returned list changes
			// nothing stored.
			get { return new List<Type>(); }
		}

		[Browsable(false)]
		public virtual Guid WorkflowInstance
		{
			// Returns the instance id only while the activity's status is Executing; in any other
			// status it returns Guid.Empty.
			get { return ExecutionStatus == ActivityExecutionStatus.Executing ? WorkflowInstanceId : Guid.Empty; }
		}

		[Browsable(false)]
		public virtual bool IsEnabled
		{
			get { return false; }
		}

		#endregion

		#region Members
		[Browsable(false)]
		protected List<IUserInfo> Users
		{
			get
			{
				// The broadcast branch has side effects: each read that finds no stored broadcast
				// user draws a new broadcastId and records a new broadcast entry, so callers
				// should read this property once per use. A null result means nobody could be
				// found, and a tracking message has already been written.
				List<IUserInfo> users = new List<IUserInfo>();
				// Reset on every read so broadcastId only describes the most recent broadcast
				// built here.
				broadcastId = -1;
				if (Broadcast)
				{
					if (AssignedUser != null)
					{
						users.Add(AssignedUser);
					}
					else
					{
						// Gathers every active user holding the User role; with an empty role the
						// result depends on what GetAllActiveUsers returns for an empty string.
						ArrayList result = IteratorUtil.GetAllAndRelease(WorkflowInstanceDataManager.Instance.UserSession.GetAllActiveUsers(User));
						users.AddRange((IUserInfo[])result.ToArray(typeof(IUserInfo)));
						if (users.Count == 0)
						{
							TrackData(new UserActionTrackData(UserInfo.EmptyUser, Name, Title, string.Format("Cannot broadcast '{0}' as there are no users of type '{1}'", Title, User)));
							return null;
						}
						else
						{
							// The new id is kept in broadcastId for subclasses and is stored with
							// the role pair and TeamMember flag; UserInfo.EmptyUser stands in
							// until a real user takes the task.
							broadcastId = UidGenerater.Instance.Next;
							WorkflowInstanceDataManager.Instance.SetBroadcastUser(WorkflowInstance, new WorkflowInstanceBroadcastUser(broadcastId, TeamMember, Name, UserInfo.EmptyUser, User, UserId));
						}
					}
				}
				else
				{
					IUserInfo user = AssignedUser;
					if (user == null)
					{
						TrackData(new UserActionTrackData(UserInfo.EmptyUser, Name, Title, string.Format("There is no user attributes for '{0}'", Title)));
						return null;
					}
					users.Add(user);
				}
				return users;
			}
		}

		[Browsable(false)]
		protected IUserInfo AssignedUser
		{
			get
			{
				// Non-broadcast lookup order: the stored per-activity id, then
				// WorkflowInstanceDataManager.GetUser(this) with the result saved, and finally an
				// optional override from the user attribute. Broadcast activities read the
				// broadcast user stored under this instance and Name.
				IUserInfo user = null;
				if (!Broadcast)
				{
					int userId = ActivityUserPersistence.Instance.Find(WorkflowInstanceId, Name);
					if (userId == InfoBase.INVALID_ID)
					{
						user = WorkflowInstanceDataManager.Instance.GetUser(this);
						if (user != null)
						{
							ActivityUserPersistence.Instance.Save(WorkflowInstanceId, Name, user.ID);
						}
					}
					else
					{
						user = WorkflowInstanceDataManager.Instance.UserSession.GetUserByID(userId);
						if (user == null)
						{
							// A stored id whose user no longer exists is removed, so the next read
							// falls back to GetUser(this); this read still returns null.
							ActivityUserPersistence.Instance.Delete(WorkflowInstanceId, Name);
						}
						if (user != null && UseUserAttribute)
						{
							WorkflowInstanceData instance = WorkflowInstanceDataManager.Instance.GetInstance(WorkflowInstanceId);
							// A missing instance makes the whole getter return null, even though a
							// stored user was found.
							if (instance == null) return null;
							// The source object is taken from the root instance; only the
							// configured attribute name is requested when one is set.
							IDataDrivenAttribute userAttribute = GetUserAttribute(SourceObjectBroker.Broker.Obtain<IDataDrivenInfo>(WorkflowInstanceDataManager.Instance.GetRootInstance(instance.InstanceId).SourceObject, UserAttribute != null && !string.IsNullOrWhiteSpace(UserAttribute.Attribute) ? new List<string>() { UserAttribute.Attribute } : null, false));
							IUserInfo attributeUser = userAttribute != null ? userAttribute.Value as IUserInfo : null;
							// The attribute wins only when it names a different user. That user
							// must hold the User role, or the role must be empty, and the switch
							// is saved and, for team members, copied to the team.
							if (attributeUser != null && attributeUser.ID != user.ID)
							{
								if (string.IsNullOrEmpty(User) || attributeUser.HasRole(User))
								{
									user = attributeUser;
									ActivityUserPersistence.Instance.Save(WorkflowInstanceId, Name, user.ID);
									if (TeamMember)
									{
										WorkflowInstanceDataManager.Instance.SetUser(WorkflowInstanceId, User, UserId, user);
									}
								}
							}
						}
					}
				}
				else
				{
					user = WorkflowInstanceDataManager.Instance.GetBroadcastUser(WorkflowInstanceId, Name);
				}

				return user;
			}
		}

		protected IDocumentInfo subWorkflow = null;

		/// <summary>
		/// -1 matches NO_BROADCAST_ID and means no broadcast has been built by Users.
		/// </summary>
		protected int broadcastId = -1;

		[Browsable(false)]
		public virtual string Category
		{
			get { return string.Empty; }
		}

		/// <summary>
		/// Exports the activity's role under path\Name; Import reads from the same location through
		/// ImportPath, so both rely on Name staying the same.
		/// </summary>
		public virtual bool Export(string path, IUserInfo userInfo)
		{
			string activityPath = string.Format("{0}\\{1}", path, Name);
			return DataManagement.ExportUserRole(activityPath, User);
		}

		public virtual bool Import(string path, IUserInfo userInfo)
		{
			return DataManagement.ImportUserRole(ImportPath(path));
		}

		/// <summary>
		/// The base accepts every source object and adds no messages; subclasses narrow this.
		/// </summary>
		public virtual bool IsSupported(IDDInfoDescriptor sourceObject, ref List<string> messages)
		{
			return true;
		}

		#endregion

		#region Construction

		/// <summary>
		/// Field initializers run before this body, so propertyDisplayNames already exists when
		/// "User" is relabelled "User Security" for the designer. Title starts as the activity
		/// Name.
		/// </summary>
		public AActivityV2()
		{
			Title = Name;
			Description = string.Empty;
			User = string.Empty;
			UserId = string.Empty;
			Broadcast = false;
			TeamMember = true;
			UserAttribute = null;
			UserName = string.Empty;
			propertyDisplayNames["User"] = "User Security";
		}

		#endregion

		#region Methods

		public static readonly bool NO_BROADCAST = false;

		public static readonly int NO_BROADCAST_ID = -1;

		public static readonly string ROLE = "role";

		/// <summary>
		/// Asked fresh on each read: No means a start point lies elsewhere, and Yes means this
		/// activity is a start point.
		/// </summary>
		protected virtual StartAtResult StartAt
		{
			get { return WorkflowStartAtManager.Instance.StartAt(WorkflowInstanceId, Name); }
		}

		/// <summary>
		/// Entry point of the activity. A StartAt result of No (a start point lies elsewhere) skips the activity entirely.
		/// Otherwise the user is resolved first, and the subclass's work only runs through
		/// ContinueAfterUserResolve. Any exception is logged and closes the activity, so a failure
		/// never faults the workflow from here.
		/// </summary>
		protected override ActivityExecutionStatus Execute(ActivityExecutionContext context)
		{
			try
			{
				StartAtResult startAtResult = StartAt;
				if (startAtResult == StartAtResult.No)
				{
					return ActivityExecutionStatus.Closed;
				}
				else if (startAtResult == StartAtResult.Yes)
				{
					// The "Started At" entry is tracked only when StartedAt reports true for this
					// instance and Name.
					if (WorkflowStartAtManager.Instance.StartedAt(WorkflowInstanceId, Name))
					{
						TrackData(new UserActionTrackData(WorkflowInstanceDataManager.Instance.GetInstanceOwner(WorkflowInstanceId), Name, Title, string.Format("Started At")));
					}
				}

				// Usage is counted by the TypeDescriptor class name of the concrete subclass.
				MetricsServiceSession.UpdateActivityUsage(GetClassName());
				if (!Broadcast)
				{
					// A stored user from an earlier resolution skips all lookup and goes straight
					// to the subclass work.
					int userId = ActivityUserPersistence.Instance.Find(WorkflowInstanceId, Name);
					if (userId != InfoBase.INVALID_ID)
					{
						return ContinueAfterUserResolve(context);
					}
					else
					{
						// The instance-level GetUser is tried only when there is no user attribute
						// and no UserName; in every other case user is null here and
						// RequestUserResolve decides.
						IUserInfo user = UseUserAttribute == false && string.IsNullOrEmpty(UserName) ? WorkflowInstanceDataManager.Instance.GetUser(this) : null;
						if (user != null)
						{
							ActivityUserPersistence.Instance.Save(WorkflowInstanceId, Name, user.ID);
							if (UseUserAttribute)
							{
								WorkflowInstanceData instance = WorkflowInstanceDataManager.Instance.GetInstance(WorkflowInstanceId);
								if (instance == null) return ActivityExecutionStatus.Closed;
								IDataDrivenAttribute userAttribute = GetUserAttribute(SourceObjectBroker.Broker.Obtain<IDataDrivenInfo>(WorkflowInstanceDataManager.Instance.GetRootInstance(instance.InstanceId).SourceObject, UserAttribute != null && !string.IsNullOrWhiteSpace(UserAttribute.Attribute) ? new List<string>() { UserAttribute.Attribute } : null, false));
								if (userAttribute != null && userAttribute.Value is IUserInfo && ((IInfo)(userAttribute.Value as IUserInfo)).ID != ((IInfo)user).ID)
								{
									SetUserAttribute(instance.SourceObject, user, User, UserId);
								}
							}
						}
						else
						{
							return RequestUserResolve(context);
						}
					}
					return ContinueAfterUserResolve(context);
				}
				else
				{
					// Broadcast activities skip user resolution here and continue at once.
					return ContinueAfterUserResolve(context);
				}
			}
			catch (Exception exception)
			{
				CMSLogger.Logger.Error(exception);
				return ActivityExecutionStatus.Closed;
			}
		}

		protected override void OnClosed(IServiceProvider provider)
		{
			try
			{
				// Removing the stored user means a later execution with the same instance id and
				// Name starts with no user and resolves one again.
				ActivityUserPersistence.Instance.Delete(WorkflowInstanceId, Name);
				base.OnClosed(provider);
			}
			catch (Exception exception)
			{
				CMSLogger.Logger.Error(exception);
			}
		}

		protected override ActivityExecutionStatus Cancel(ActivityExecutionContext executionContext)
		{
			try
			{
				// Cancel clears the stored user the same way as OnClosed; any error is logged and
				// reported as Closed.
				ActivityUserPersistence.Instance.Delete(WorkflowInstanceId, Name);
				return base.Cancel(executionContext);
			}
			catch (Exception exception)
			{
				CMSLogger.Logger.Error(exception);
				return ActivityExecutionStatus.Closed;
			}
		}

		protected override ActivityExecutionStatus HandleFault(ActivityExecutionContext executionContext, Exception exception)
		{
			try
			{
				// The fault is logged, then the current exception is cleared and the activity goes
				// through Cancel, which also deletes the stored user.
				CMSLogger.Logger.Error(string.Format("Workflow activity {0} with id {1} is faulting", Name, WorkflowInstanceId), exception);
				SetValue(ActivityExecutionContext.CurrentExceptionProperty, null);
				ActivityExecutionStatus result = Cancel(executionContext);
				// A Canceling result is reported as Faulting; Closed and any other result pass
				// through unchanged.
				return result == ActivityExecutionStatus.Canceling ? ActivityExecutionStatus.Faulting : result;
			}
			catch (Exception e)
			{
				CMSLogger.Logger.Error(e);
				return ActivityExecutionStatus.Faulting;
			}
		}

		// Obtains a queue from the Queue Service
		protected WorkflowQueue GetQueue(ActivityExecutionContext context, IComparable queueName)
		{
			try
			{
				// Reuses an existing queue with this name or creates a transactional one; any
				// error is logged and null is returned.
				WorkflowQueuingService queuingService = context.GetService<WorkflowQueuingService>();
				if (queuingService.Exists(queueName))
				{
					return queuingService.GetWorkflowQueue(queueName);
				}
				else
				{
					return queuingService.CreateWorkflowQueue(queueName, true);
				}
			}
			catch (Exception exception)
			{
				CMSLogger.Logger.Error(exception);
				return null;
			}
		}

		protected void RemoveQueue(ActivityExecutionContext context, IComparable queueName)
		{
			try
			{
				// Deletes the queue only if it exists, so calling this twice, or after the handler
				// already removed it, is harmless.
				WorkflowQueuingService queuingService = context.GetService<WorkflowQueuingService>();
				if (queuingService.Exists(queueName))
				{
					queuingService.DeleteWorkflowQueue(queueName);
				}
			}
			catch (Exception exception)
			{
				CMSLogger.Logger.Error(exception);
			}
		}
		#endregion

		#region Request Confirm
		protected virtual ActivityExecutionStatus ConfirmRequest(ActivityExecutionContext context, IActivityRequestInfo requestInfo)
		{
			try
			{
				// Uses RequestConfirmed as the default handler; subclasses can pass their own
				// through the overload.
				return ConfirmRequest(context, requestInfo, new EventHandler<QueueEventArgs>(RequestConfirmed));
			}
			catch (Exception exception)
			{
				CMSLogger.Logger.Error(exception);
				return ActivityExecutionStatus.Closed;
			}
		}

		protected ActivityExecutionStatus ConfirmRequest(ActivityExecutionContext context, IActivityRequestInfo requestInfo, EventHandler<QueueEventArgs> handler)
		{
			try
			{
				WorkflowQueue queue = GetQueue(context, requestInfo.QueueName);
				// If the confirmation arrived before this call, it is consumed now and the
				// activity closes at once. Otherwise the handler is subscribed and the activity
				// stays Executing until the handler closes it.
				if (queue.Count > 0)
				{
					queue.Dequeue();
					RemoveQueue(context, requestInfo.QueueName);
					return ActivityExecutionStatus.Closed;
				}
				queue.QueueItemAvailable += handler;
				return ActivityExecutionStatus.Executing;
			}
			catch (Exception exception)
			{
				CMSLogger.Logger.Error(exception);
				return ActivityExecutionStatus.Closed;
			}
		}

		protected virtual void RequestConfirmed(object sender, QueueEventArgs e)
		{
			try
			{
				// The runtime passes the activity execution context as the sender of queue events,
				// which is why it is cast here and used to close the activity.
				ActivityExecutionContext context = sender as ActivityExecutionContext;
				WorkflowQueue queue = GetQueue(context, e.QueueName);
				if (queue == null)
				{
					CMSLogger.Logger.Error("It was not possible to get the Queue " + e.QueueName);
					context.CloseActivity();
					return;
				}
				queue.Dequeue();
				RemoveQueue(context, e.QueueName);

				// The user who answered is looked up by queue name; a missing id or a deleted user
				// falls back to the instance owner, so tracking always has a user.
				int userId = ActivityRequestPersistence.Instance.GetRequestUserId(e.QueueName.ToString());

				IUserInfo user = userId == InfoBase.INVALID_ID ? WorkflowInstanceDataManager.Instance.GetInstanceOwner(WorkflowInstanceId) : UserMgmtSingleton.Session.GetUserByID(userId);
				if (userId != InfoBase.INVALID_ID && user == null)
				{
					user = WorkflowInstanceDataManager.Instance.GetInstanceOwner(WorkflowInstanceId);
				}
				TrackData(new UserActionTrackData(user, Name, Title, "Request Confirmed."));

				// The activity must be closed explicitly here, because this runs from a queue
				// event and not from Execute.
				context.CloseActivity();
			}
			catch (Exception exception)
			{
				CMSLogger.Logger.Error(exception);
				(sender as ActivityExecutionContext)?.CloseActivity();
			}
		}
		#endregion

		#region Request User

		protected ActivityExecutionStatus RequestUserResolve(ActivityExecutionContext context)
		{
			try
			{
				// Resolves the activity's own User/UserId pair; the overload lets subclasses
				// resolve some other role pair.
				return RequestUserResolve(context, User, UserId);
			}
			catch (Exception exception)
			{
				CMSLogger.Logger.Error(exception);
				return ActivityExecutionStatus.Closed;
			}
		}

		protected ActivityExecutionStatus RequestUserResolve(ActivityExecutionContext context, string userRole, string userId)
		{
			try
			{
				// With no role, no user attribute and no UserName there is nothing to resolve by,
				// so the activity closes without a user or a request.
				if (string.IsNullOrEmpty(userRole) && UseUserAttribute == false && string.IsNullOrEmpty(UserName))
				{
					return ActivityExecutionStatus.Closed;
				}
				WorkflowInstanceData instance = WorkflowInstanceDataManager.Instance.GetInstance(WorkflowInstanceId);
				if (instance == null)
				{
					return ActivityExecutionStatus.Closed;
				}
				IUserInfo assignedUser = null;
				IActivityRequestInfo existingRequest = null;

				#region Existing Parallel Request
				string activityTitle = string.Empty;

				WorkflowQueue queue;
				// Holding the manager's lock across lookup and request creation keeps two
				// activities that need the same role/id pair from both issuing a fresh request.
				// The second one finds the first through RequestingUser and links to it instead.
				lock (WorkflowInstanceDataManager.Instance)
				{
					// Source priority: the user attribute, which must hold User when a role is
					// set; then UserName, checked against the role the same way; otherwise the
					// team member already assigned for userRole/userId.
					if (UseUserAttribute && instance != null)
					{
						IDataDrivenAttribute userAttribute = GetUserAttribute(SourceObjectBroker.Broker.Obtain<IDataDrivenInfo>(WorkflowInstanceDataManager.Instance.GetRootInstance(instance.InstanceId).SourceObject, UserAttribute != null && !string.IsNullOrWhiteSpace(UserAttribute.Attribute) ? new List<string>() { UserAttribute.Attribute } : null, false));
						if (userAttribute != null && userAttribute.Value is IUserInfo && (string.IsNullOrEmpty(User) || !string.IsNullOrEmpty(User) && (userAttribute.Value as IUserInfo).HasRole(User)))
						{
							assignedUser = userAttribute.Value as IUserInfo;
						}

					}
					else if (!string.IsNullOrEmpty(UserName))
					{
						assignedUser = WorkflowInstanceDataManager.Instance.GetUser(UserName);
						if (assignedUser != null && assignedUser.ID != UserInfo.EmptyUser.ID)
						{
							if (!string.IsNullOrEmpty(User) && !assignedUser.HasRole(User))
							{
								assignedUser = null;
							}
						}
					}
					else
					{
						assignedUser = WorkflowInstanceDataManager.Instance.GetUser(WorkflowInstanceId, userRole, userId);
					}

					// Existing User
					if (assignedUser == null || assignedUser == UserInfo.EmptyUser)
					{
						if (Automatic)
						{
							// Auto-assignment is tried only when nothing else matched; its choice
							// is also written back to the source object when a user attribute is
							// configured.
							assignedUser = AutoAssignUserManager.Instance.Get(WorkflowInstanceId, userRole, userId);
							if (assignedUser != null && assignedUser != UserInfo.EmptyUser && UseUserAttribute)
							{
								SetUserAttribute(instance.SourceObject, assignedUser, userRole, userId);
							}
						}
					}
					if (assignedUser == null || assignedUser == UserInfo.EmptyUser)
					{
						// Only one primary request per role/id pair is issued for the instance;
						// later activities attach to it.
						existingRequest = RequestingUser(userRole, userId);
						if (existingRequest == null)
						{
							List<string> texts = new List<string>() { Title, Description };
							// Title and Description go through text substitution against the
							// source object, and the results come back in the same order as
							// texts[0] and texts[1].
							texts = CMS.Business.DataDriven.Archive.DocumentLibraryUtil.Instance.TextSubstitution(instance.SourceObject, texts, null, null);
							activityTitle = texts[0];
							string activityMsg = texts[1];
							TrackData(new UserActionTrackData(instance.InstanceOwner, Name, activityTitle, string.Format("Request for the assignment of a {0}{1} to the team.", userRole, userId)));

							// Make a request

							existingRequest = new ResolveUserActivityRequestInfo(UidGenerater.Instance.Next, string.Format("Please assign '{0}{1}' to the {2} Team for {3}", userRole, userId, activityTitle, instance.SourceObject.Name), WorkflowInstanceId, instance.SourceObject, instance.InstanceOwner, userRole, userId);
							// If the request cannot be issued, the activity closes without a user
							// instead of waiting forever.
							if (!WorkflowInstanceDataManager.Instance.IssueRequest(this, existingRequest, activityMsg))
							{
								return ActivityExecutionStatus.Closed;
							}
						}
						else
						{
							// This secondary request carries the first request's ID, which
							// HasActivityUser later compares with ParallelId to complete it
							// together with the primary.
							existingRequest = new ResolveUserActivityRequestInfo(UidGenerater.Instance.Next, WorkflowInstanceId, instance.SourceObject, instance.InstanceOwner, userRole, userId, existingRequest.ID);
							if (!WorkflowInstanceDataManager.Instance.AddRequest(existingRequest))
							{
								return ActivityExecutionStatus.Closed;
							}
						}
					}
				}
				#endregion

				// Existing User
				if (assignedUser != null && assignedUser != UserInfo.EmptyUser)
				{
					// The order is persist, then team membership, then subclass work, matching the
					// queued path below, so both paths leave the same stored state.
					ActivityUserPersistence.Instance.Save(WorkflowInstanceId, Name, assignedUser.ID);
					if (TeamMember)
					{
						WorkflowInstanceDataManager.Instance.SetUser(WorkflowInstanceId, userRole, userId, assignedUser);
					}
					return ContinueAfterUserResolve(context);
				}
				else // No Existing User
				{


					// The reply may already be waiting on the request's queue; if so it is handled
					// inline instead of through the event.
					queue = GetQueue(context, existingRequest.QueueName);
					if (queue.Count > 0)
					{
						existingRequest = queue.Dequeue() as IActivityRequestInfo;
						RemoveQueue(context, existingRequest.QueueName);

						if (existingRequest == null)
						{
							return ActivityExecutionStatus.Canceling;
						}

						// A reply without a real user closes the activity without running the
						// subclass work.
						assignedUser = existingRequest.Result as IUserInfo;
						if (assignedUser == null || assignedUser == UserInfo.EmptyUser)
						{
							CMSLogger.Logger.Error("It was not possible to resolve a User.");
							return ActivityExecutionStatus.Closed;
						}

						TrackData(new UserActionTrackData(WorkflowInstanceDataManager.Instance.GetInstanceOwner(WorkflowInstanceId), Name, activityTitle, string.Format("{0} assigned to the team as {1}{2}.", assignedUser.FriendlyName, userRole, userId)));
						if (UseUserAttribute)
						{
							SetUserAttribute(instance.SourceObject, assignedUser, userRole, userId);
						}

						ActivityUserPersistence.Instance.Save(WorkflowInstanceId, Name, assignedUser.ID);
						if (TeamMember)
						{
							WorkflowInstanceDataManager.Instance.SetUser(WorkflowInstanceId, userRole, userId, assignedUser);
						}

						return ContinueAfterUserResolve(context);
					}
					// No reply yet: HasActivityUser will resume the work when the request is
					// answered, and the activity stays Executing.
					queue.QueueItemAvailable += new EventHandler<QueueEventArgs>(HasActivityUser);
				}
				return ActivityExecutionStatus.Executing;
			}
			catch (Exception exception)
			{
				CMSLogger.Logger.Error(exception);
				return ActivityExecutionStatus.Closed;
			}
		}

		protected void HasActivityUser(object sender, QueueEventArgs e)
		{
			try
			{
				ActivityExecutionContext context = sender as ActivityExecutionContext;
				WorkflowQueue queue = GetQueue(context, e.QueueName);
				if (queue == null)
				{
					CMSLogger.Logger.Error("It was not possible to get the Queue " + e.QueueName);
					context.CloseActivity();
					return;
				}
				// The queued item must be a ResolveUserActivityRequestInfo with an IUserInfo
				// Result and a string Data; any other shape is logged and the activity closes.
				ResolveUserActivityRequestInfo request = queue.Dequeue() as ResolveUserActivityRequestInfo;
				RemoveQueue(context, e.QueueName);

				if (request == null)
				{
					CMSLogger.Logger.Error("The Queue contains invalid data " + e.QueueName);
					context.CloseActivity();
					return;
				}

				IUserInfo user = request.Result as IUserInfo;
				if (user == null)
				{
					CMSLogger.Logger.Error("The request result obtained from the Queue has an invalid result. " + e.QueueName);
					context.CloseActivity();
					return;
				}

				// Data is only checked for being a string; the title used for tracking is rebuilt
				// from Title further down.
				string title = request.Data as string;
				if (title == null)
				{
					CMSLogger.Logger.Error("The request data obtained from the Queue has an invalid value. " + e.QueueName);
					context.CloseActivity();
					return;
				}
				WorkflowInstanceData instance = WorkflowInstanceDataManager.Instance.GetInstance(WorkflowInstanceId);
				if (instance == null)
				{
					CMSLogger.Logger.Error("The Workflow for this Queue event no longer exists. " + e.QueueName);
					context.CloseActivity();
					return;
				}

				// The user is stored the same way as in RequestUserResolve: attribute write-back
				// when configured, the per-activity record, then team membership.
				if (UseUserAttribute)
				{
					SetUserAttribute(instance.SourceObject, user, request.User, request.UserId);
				}

				ActivityUserPersistence.Instance.Save(WorkflowInstanceId, Name, user.ID);
				if (TeamMember)
				{
					WorkflowInstanceDataManager.Instance.SetUser(WorkflowInstanceId, request.User, request.UserId, user);
				}

				// Only the primary request spreads its result; secondary requests reach this point
				// through the loop below and do not recurse.
				if (request.IsRequest)
				{
					lock (WorkflowInstanceDataManager.Instance)
					{
						// Now process pending request for the data
						title = CMS.Business.DataDriven.Archive.DocumentLibraryUtil.Instance.TextSubstitution(instance.SourceObject, Title);
						TrackData(new UserActionTrackData(WorkflowInstanceDataManager.Instance.GetInstanceOwner(WorkflowInstanceId), Name, title, string.Format("{0} assigned to the team as {1}{2}.", user.FriendlyName, User, UserId)));

						List<IActivityRequestInfo> requestTree = WorkflowInstanceDataManager.Instance.GetRequestTree(instance.InstanceId);
						// A pending request is completed only if it is another resolve request for
						// the same role/id pair, compared case-insensitively, and it is linked to
						// this primary through ParallelId. It then receives the same user, so its
						// waiting activity resumes too.
						for (int i = 0; i < requestTree.Count; i++)
						{
							ResolveUserActivityRequestInfo pendingRequest = requestTree[i] as ResolveUserActivityRequestInfo;
							if (pendingRequest == null)
							{
								continue;
							}
							if (pendingRequest.ID == request.ID)
							{
								continue;
							}
							if (string.Compare(pendingRequest.User, request.User, true) != 0)
							{
								continue;
							}
							if (string.Compare(pendingRequest.UserId, request.UserId, true) != 0)
							{
								continue;
							}
							if (pendingRequest.ParallelId == request.ID)
							{
								pendingRequest.Result = request.Result;
								WorkflowInstanceDataManager.Instance.CompleteRequest(pendingRequest);
							}
						}

					}
				}

				// Running from a queue event, a non-Executing result from the subclass cannot
				// close the activity by being returned, so the activity is closed explicitly.
				if (ContinueAfterUserResolve(context) != ActivityExecutionStatus.Executing)
				{
					context.CloseActivity();
				}
			}
			catch (Exception exception)
			{
				CMSLogger.Logger.Error(exception);
			}
		}

		protected virtual ActivityExecutionStatus ContinueAfterUserResolve(ActivityExecutionContext context)
		{
			// The base keeps the activity open; subclasses override this with their real work and
			// return Closed when they finish synchronously.
			return ActivityExecutionStatus.Executing;
		}

		#endregion

		#region ICustomTypeDescriptor

		public System.ComponentModel.AttributeCollection GetAttributes()
		{
			// Passing true makes TypeDescriptor skip this custom descriptor, which avoids infinite
			// recursion into these same methods.
			return TypeDescriptor.GetAttributes(this, true);
		}

		public string GetClassName()
		{
			return TypeDescriptor.GetClassName(this, true);
		}

		public string GetComponentName()
		{
			return TypeDescriptor.GetComponentName(this, true);
		}

		public TypeConverter GetConverter()
		{
			return TypeDescriptor.GetConverter(this, true);
		}

		public EventDescriptor GetDefaultEvent()
		{
			return TypeDescriptor.GetDefaultEvent(this, true);
		}

		public PropertyDescriptor GetDefaultProperty()
		{
			return TypeDescriptor.GetDefaultProperty(this, true);
		}

		public object GetEditor(Type editorBaseType)
		{
			return TypeDescriptor.GetEditor(this, editorBaseType, true);
		}

		public EventDescriptorCollection GetEvents(System.Attribute[] attributes)
		{
			return TypeDescriptor.GetEvents(this, attributes, true);
		}

		public EventDescriptorCollection GetEvents()
		{
			return TypeDescriptor.GetEvents(this, true);
		}

		public PropertyDescriptorCollection GetProperties(System.Attribute[] attributes)
		{
			// Properties in the "Activity" category and non-browsable ones are hidden; the rest
			// are wrapped with a friendly name. For example, "UserAttribute" is shown as "User
			// Attribute".
			PropertyDescriptorCollection inPDC = TypeDescriptor.GetProperties(this, attributes, true);
			PropertyDescriptorCollection outPDC = new PropertyDescriptorCollection(null);
			foreach (PropertyDescriptor pd in inPDC)
			{
				if (pd.Category == "Activity" || !pd.IsBrowsable) continue;
				outPDC.Add(new ActivityPropertyDescriptor(pd, GetPropertyDisplayName(pd.DisplayName)));
			}
			return outPDC;
		}

		public PropertyDescriptorCollection GetProperties()
		{
			// Same filtering as the attribute-filtered overload, applied to all properties.
			PropertyDescriptorCollection inPDC = TypeDescriptor.GetProperties(this, true);
			PropertyDescriptorCollection outPDC = new PropertyDescriptorCollection(null);
			foreach (PropertyDescriptor pd in inPDC)
			{
				if (pd.Category == "Activity" || !pd.IsBrowsable) continue;
				outPDC.Add(new ActivityPropertyDescriptor(pd, GetPropertyDisplayName(pd.DisplayName)));
			}
			return outPDC;
		}

		public object GetPropertyOwner(PropertyDescriptor pd)
		{
			return this;
		}

		#endregion

		#region User Attribute

		protected bool UseUserAttribute
		{
			get
			{
				// Both the attribute object and its name must be set; a blank name counts as no
				// user attribute.
				return UserAttribute != null && !string.IsNullOrEmpty(UserAttribute.Attribute);
			}
		}

		protected bool SetUserAttribute(IDDInfoDescriptor sourceObject, IUserInfo userInfo, string user, string userId)
		{
			// The update is saved as the user named "Admin" when one exists, otherwise as the
			// assigned user, who is also the id sent with the notification.
			IUserInfo adminInfo = WorkflowInstanceDataManager.Instance.UserSession.GetUserByName("Admin");
			if (adminInfo == null)
			{
				adminInfo = userInfo;
			}


			// Returns true when the attribute already holds this user or an update was attempted,
			// even one that failed and was only tracked. It returns false when the object or
			// attribute can't be found or the source type is neither case nor client.
			if (sourceObject is ICaseInfoDescriptor)
			{
				ICaseInfo sourceInfo = SourceObjectBroker.Broker.Obtain<ICaseInfo>(sourceObject, null, false);
				if (sourceInfo == null)
				{
					return false;
				}
				IDataDrivenAttribute userAttribute = GetUserAttribute(sourceInfo as IDataDrivenInfo);
				if (userAttribute == null)
				{
					return false;
				}
				if (userAttribute.Value is IUserInfo && ((IInfo)(userAttribute.Value as IUserInfo)).ID == ((IInfo)userInfo).ID)
				{
					return true;
				}
				userAttribute.Value = userInfo;
				// A successful save fires a case UPDATE notification before tracking; a failed
				// save is only tracked.
				if (DDCaseMgmtSession.Session.Update(ref sourceInfo, adminInfo))
				{
					ObjectEventArgs caseEvent = new ObjectEventArgs(NotificationClass.CASE, NotificationType.UPDATE, new CaseInfoDescriptor(sourceInfo as IDataDrivenCaseInfo), adminInfo.ID);
					WorkflowInstanceDataManager.Instance.EventSession.Fire(caseEvent);
					TrackData(new UserActionTrackData(userInfo, Name, Title, string.Format("Updated '{0}:{1}' with User '{2}' for '{3}{4}'.", sourceObject.Name, UserAttribute.Attribute, userInfo.FriendlyName, user, userId)));
				}
				else
				{
					TrackData(new UserActionTrackData(userInfo, Name, Title, string.Format("It was not possible to update '{0}:{1}'.", sourceObject.Name, UserAttribute.Attribute)));
				}
				return true;
			}
			else if (sourceObject is IClientInfoDescriptor)
			{
				IClientInfo client = SourceObjectBroker.Broker.Obtain<IClientInfo>(sourceObject, null, false);
				if (client == null)
				{
					return false;
				}
				IDataDrivenAttribute userAttribute = GetUserAttribute(client);
				if (userAttribute == null)
				{
					return false;
				}
				if (userAttribute.Value is IUserInfo && ((IInfo)(userAttribute.Value as IUserInfo)).ID == ((IInfo)userInfo).ID)
				{
					return true;
				}
				userAttribute.Value = userInfo;
				// The client path works like the case path, except the notification needs the
				// client's unique id parsed from the client.
				if (ClientMgmtSessionSingleton.Session.UpdateClient(ref client, adminInfo))
				{
					Guid clientUniqueId = EntityUtil.ParseClientUniqueId(client);
					ObjectEventArgs clientEvent = new ObjectEventArgs(NotificationClass.CLIENT, NotificationType.UPDATE, new ClientInfoDescriptor(client, clientUniqueId), adminInfo.ID);
					WorkflowInstanceDataManager.Instance.EventSession.Fire(clientEvent);
					TrackData(new UserActionTrackData(userInfo, Name, Title, string.Format("Updated '{0}:{1}' with User '{2}' for '{3}{4}'.", sourceObject.Name, UserAttribute.Attribute, userInfo.FriendlyName, user, userId)));
				}
				else
				{
					TrackData(new UserActionTrackData(userInfo, Name, Title, string.Format("It was not possible to update '{0}:{1}'.", sourceObject.Name, UserAttribute.Attribute)));
				}
				return true;

			}
			else
			{
				TrackData(new UserActionTrackData(userInfo, Name, Title, string.Format("The SourceObject '{0}' does not support automatic User updates.", sourceObject.Name)));
				return false;
			}
		}

		private IDataDrivenAttribute GetUserAttribute(IDataDrivenInfo info)
		{
			// Returns null when there is no info or no attribute name is configured.
			if (info == null || UserAttribute == null || string.IsNullOrEmpty(UserAttribute.Attribute))
			{
				return null;
			}
			IDataDrivenAttribute userAttribute = EntityUtil.GetAttribute(UserAttribute.Attribute, info);
			// If the attribute isn't on this object, the source object of the direct parent
			// instance is tried; only one level up is searched.
			if (userAttribute == null)
			{
				WorkflowInstanceData instance = WorkflowInstanceDataManager.Instance.GetInstance(WorkflowInstanceId);
				if (instance != null && instance.ParentInstanceId != Guid.Empty)
				{
					WorkflowInstanceData parentInstance = WorkflowInstanceDataManager.Instance.GetInstance(instance.ParentInstanceId);
					if (parentInstance != null && parentInstance.SourceObject != null)
					{
						IDataDrivenInfo sourceParentObject = SourceObjectBroker.Broker.Obtain<IDataDrivenInfo>(parentInstance.SourceObject, UserAttribute != null && !string.IsNullOrWhiteSpace(UserAttribute.Attribute) ? new List<string>() { UserAttribute.Attribute } : null, false);
						userAttribute = EntityUtil.GetAttribute(UserAttribute.Attribute, sourceParentObject);
					}
				}
			}
			return userAttribute;
		}
		#endregion

		protected IActivityRequestInfo RequestingUser(string user, string userId)
		{
			#region Existing Request

			// Returns the first primary request (IsRequest true) in the instance's request tree
			// for the same pair, compared case-insensitively; for example "reviewer"/"" matches
			// "Reviewer"/"". Secondary requests are skipped, so new ones always link to a primary.
			List<IActivityRequestInfo> requestTree = WorkflowInstanceDataManager.Instance.GetRequestTree(WorkflowInstanceId);
			foreach (IActivityRequestInfo request in requestTree)
			{
				ResolveUserActivityRequestInfo existingRequest = request as ResolveUserActivityRequestInfo;
				if (existingRequest == null)
				{
					continue;
				}
				if (string.Compare(existingRequest.User, user, true) != 0)
				{
					continue;
				}
				if (string.Compare(existingRequest.UserId, userId, true) != 0)
				{
					continue;
				}
				if (existingRequest.IsRequest == false)
				{
					continue;
				}
				return existingRequest;
			}
			#endregion
			return null;
		}

		protected string ImportPath(string path)
		{
			// Builds path\Name; for example "exports" with Name "Approve" gives "exports\Approve",
			// the same form Export uses.
			return string.Format("{0}\\{1}", path, Name);
		}

		/// <summary>
		/// Subclasses can override this method to customize how friendly names are generated. 
		/// The base implementation adds spaces before each capital letter.
		/// </summary>
		protected virtual string GetPropertyDisplayName(string propertyName)
		{
			// An explicit entry in propertyDisplayNames overrides the generated name, which is how
			// "User" becomes "User Security".
			if (propertyDisplayNames != null && propertyDisplayNames.ContainsKey(propertyName))
				return propertyDisplayNames[propertyName];

			// Each capital gets a space before it and the leading space is trimmed: "TeamMember"
			// becomes " Team Member", then "Team Member", and "UserId" becomes "User Id".
			StringBuilder displayName = new StringBuilder();
			foreach (char c in propertyName)
			{
				if (char.IsUpper(c))
				{
					displayName.Append(' ');
				}
				displayName.Append(c);
			}
			return displayName.ToString().Trim();
		}
		/// <summary>
		/// Keyed by the descriptor's display name; subclasses add entries to rename properties in
		/// the designer.
		/// </summary>
		protected Dictionary<string, string> propertyDisplayNames = new Dictionary<string, string>();
	}
}

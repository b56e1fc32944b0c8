using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Threading;
using System.Workflow.Runtime;
using System.Workflow.Runtime.Hosting;
using System.Workflow.Runtime.Tracking;
using System.Collections;
using CMS.Business.User;
using CMS.Business.Util;
using CMS.Business.Workflow;
using CMS.Business.Workflow.Activities;
using CMS.Business.Workflow.Requests;
using CMS.Business.Reminder;
using CMS.Business.Notification;
using CMS.Config;
using CMS.Business.Doc;
using CMS.Data;
using CMS.Data.Workflow;
using CMS.Business.Exceptions;
using CMS.Business.DataDriven;
using DataWorkflow=CMS.Data.Workflow;
using CMS.Util;

namespace CMS.Business.Workflow
{
	public class WorkflowInstanceDataManager
	{

		#region "Factory methods"

		/// <summary>
		/// The constructor runs when this static field initialises, so the first use of Instance
		/// resolves the three sessions and runs RunUpgrade. If the upgrade throws, the error comes
		/// out of type initialisation, and the type stays unusable for the life of the process.
		/// </summary>
		private static WorkflowInstanceDataManager instance = new WorkflowInstanceDataManager();

		/// <summary>
		/// Returns the single WorkflowInstanceDataManager.
		/// </summary>
		public static WorkflowInstanceDataManager Instance
		{
			get
			{
				return instance;
			}
		}

		#endregion

		# region "Accessors"

		/// <summary>
		/// Gets and Sets the Runtime attribute.
		/// </summary>
		public WorkflowRuntime Runtime
		{
			get { return runtime; }
			set { runtime = value; }
		}

		/// <summary>
		/// Access to the local user mgmt session.
		/// </summary>
		public IUserMgmtSession UserSession
		{
			get { return userSession; }
		}

		/// <summary>
		/// Access to the local task mgmt session.
		/// </summary>
		public ReminderMgmtSession TaskSession
		{
			get { return taskSession; }
		}

		/// <summary>
		/// Access to the local event mgmt session.
		/// </summary>
		public NotificationMgmtSession EventSession
		{
			get { return eventSession; }
		}

		#endregion

		/// <summary>
		/// Normal class constructor.
		/// </summary>
		private WorkflowInstanceDataManager()
		{
			rwLock = new ReaderWriterLock();
			cache = new Dictionary <Guid, WorkflowInstanceData>();
			taskSession = (ReminderMgmtSession)SessionResolver.Resolve(typeof(ReminderMgmtSession), "ReminderMgmtSession");
			eventSession = (NotificationMgmtSession)SessionResolver.Resolve(typeof(NotificationMgmtSession), "NotificationMgmtSession");
			userSession = (IUserMgmtSession)SessionResolver.Resolve(typeof(IUserMgmtSession), "UserMgmtSession");
			// The upgrade runs during construction so the workflow tables exist before any
			// persistence call made through this manager.
			this.RunUpgrade();
		}

		/// <summary>
		/// Upgrade to latest version.
		/// </summary>
		public void RunUpgrade()
		{
			bool result = false;

			using (SqlConnection conn = ConnectionManager.GetInstance().MakeSqlConnection())
			{
				// The workflow tables count as present when any object named InstanceState exists
				// in the database. A table of that name alone is enough to skip the script.
				using(SqlCommand cmd = new SqlCommand("SELECT * FROM sysobjects WHERE name='InstanceState'", conn))
				{
					conn.Open();

					SqlDataReader reader = cmd.ExecuteReader();
					result = reader.Read();

					reader.Close();
				}
			}

			// The script runs only when that marker is missing. A failed script throws, which
			// aborts construction of the singleton.
			if (result == false)
			{
				CMSLogger.Logger.Info("Running Workflow upgrade script...");
				if(ExecuteSQLScript.Execute("WorkflowTables.sql") == false)
				{
					throw new CMSException("Failed to run Workflow upgrade script");
				}
				CMSLogger.Logger.Info("...Workflow upgrade script completed successfully");
			}
		}

		#region "Basic Instance Operations"

		/// <summary>
		/// Called from the WorkflowEngine to create and initialise a new instance.
		/// </summary>
		/// <param name="parentInstanceId">The Guid of the Parent workflow</param>
		/// <param name="name">The string value of the workflow name</param>
		/// <param name="guid">The Guid of the workflow to start the new instance of</param>
		/// <param name="documentInfo">The document info object which is the source of the workflow</param>
		/// <param name="sourceObject">The source object which is the source of the workflow</param>
		/// <param name="wio">The user who is starting the new instance</param>
		/// <param name="users">A list of user which the workflow contains</param>
		/// <returns>The new instance, or null if it could not be saved</returns>
		public WorkflowInstanceData Start(Guid parentInstanceId,
			string name,
			Guid guid,
			IDocumentInfo documentInfo,
			IDDInfoDescriptor sourceObject,
			IUserInfo wio,  List <WorkflowInstanceUser> users)

		{
			try
			{
				WorkflowInstanceData wid = new WorkflowInstanceData
					(name, guid, sourceObject, documentInfo.ID, documentInfo.Version, wio, users, DateTimeUtil.CurrentUtcTime, WorkflowInstanceState.Running);
				wid.ParentInstanceId = parentInstanceId;
				if (SaveInstance(wid) == false)
				{
					return null;
				}
				return wid;
			}
			catch (Exception e)
			{
				CMSLogger.Logger.Error(e);
				return null;
			}
		}

		/// <summary>
		/// Called from the WorkflowEngine to create and initialise a new instance of a workflow run from a Data Driven table.
		/// </summary>
		/// <param name="parentInstanceId">The Guid of the Parent workflow</param>
		/// <param name="name">The string value of the workflow name</param>
		/// <param name="guid">The Guid of the workflow to start the new instance of</param>
		/// <param name="sourceObject">The source object which is the source of the workflow</param>
		/// <param name="wio">The user who is starting the new instance</param>
		/// <param name="users">A list of user which the workflow contains</param>
		/// <returns>The new instance, or null if it could not be saved</returns>
		public WorkflowInstanceData Start(Guid parentInstanceId,
			string name,
			Guid guid,
			IDDInfoDescriptor sourceObject,
			IUserInfo wio, List <WorkflowInstanceUser> users)
		{
			try
			{

				WorkflowInstanceData wid = new WorkflowInstanceData
					(name, guid, sourceObject, wio, users, DateTime.Now, WorkflowInstanceState.Running);
				wid.ParentInstanceId = parentInstanceId;
				if (SaveInstance(wid) == false)
				{
					return null;
				}
				return wid;
			}
			catch (Exception e)
			{
				CMSLogger.Logger.Error(e);
				return null;
			}
		}


		/// <summary>
		/// Used internally to save the workflow instance to persistence and cache it for performance.
		/// </summary>
		/// <param name="wid">The WorkflowInstanceData object to save.</param>
		/// <returns>True if the object was saved</returns>
		public bool SaveInstance(WorkflowInstanceData wid)
		{
			// Persistence comes first. If the save fails, nothing is cached and no notification is
			// fired.
			if (WorkflowInstancePersistence.Instance.Save(wid) == false)
			{
				return false;
			}
			// Encache returns the same object. An instance that is not Running is saved but left
			// out of the cache.
			wid = Encache(wid);

			// fire update event
			eventSession.Fire(new ObjectEventArgs(NotificationClass.WORKFLOW,
				NotificationType.UPDATE,
				wid.Info, wid.InstanceOwner.ID, true));
			return true;
		}

		/// <summary>
		/// Pause the running instance by removing it from the cache.
		/// </summary>
		/// <param name="guid">The Guid of the instance to pause.</param>
		public void PauseInstance(Guid guid)
		{
			// remove workflow from cache
			this.Decache(this.GetInstance(guid));
		}

		/// <summary>
		/// Stop this instance, this will remove any outstanding requests 
		/// and set the state of the instance to be Closed.
		/// </summary>
		/// <param name="guid">The Guid of the instance to stop</param>
		/// <returns>True if the instance was stopped</returns>
		public bool StopInstance(Guid guid)
		{
			try
			{
				WorkflowInstanceData wid = GetInstance(guid);
				if (wid == null)
				{
					return false;
				}


				// cancel open requests and the corresponding reminders
				// first copy the list of requests to avoid deletion exception
				List <IActivityRequestInfo> requests = new List<IActivityRequestInfo>(wid.Requests);
				foreach (IActivityRequestInfo request in requests)
				{
					try
					{
						ActivityRequestPersistence.Instance.Delete(request);
						// find and delete the corresponding reminder
						ReminderInfo taskInfo = taskSession.GetReminder(request);
						if (taskInfo != null)
						{
							// The reminder's request link is cleared before the reminder is
							// deleted, since the request itself has just been deleted.
							taskInfo.RequestId = -1;
							taskSession.DeleteReminder(taskInfo, true, wid.InstanceOwner);
						}
					}
					catch (Exception ex)
					{
						// A failure on one request is logged and the loop carries on, so closing
						// the instance is never blocked by one bad request or reminder.
						CMSLogger.Logger.Error(ex.StackTrace, ex);
					}
				}

				// The state is set to Closed and saved before the instance leaves the cache.
				// Encache would not re-add it anyway, because it only keeps Running instances.
				wid.State = WorkflowInstanceState.Closed;
				wid.Date = DateTimeUtil.CurrentUtcTime;
				WorkflowInstancePersistence.Instance.Save(wid);

				// remove the stored requests and users of the instance
				ActivityRequestPersistence.Instance.Delete(wid.InstanceId);
				ActivityUserPersistence.Instance.Delete(wid.InstanceId);

				Decache(wid);

				// fire update event
				eventSession.Fire(new ObjectEventArgs(EnumUtil.GetDescription(NotificationClass.WORKFLOW),
				                                      NotificationType.UPDATE,
													  wid.Info, wid.InstanceOwner.ID, true));
				return true;
			}
			catch (Exception ex)
			{
				CMSLogger.Logger.Error(ex.StackTrace, ex);
				return false;
			}
		}

		/// <summary>
		/// Gets the root instance, with no parent,  of an instance of a workflow.
		/// </summary>
		/// <param name="guid">The Guid of the instance to get the root instance of.</param>
		/// <returns>The root instance</returns>
		public WorkflowInstanceData GetRootInstance(Guid guid)
		{
			WorkflowInstanceData wid = GetInstance(guid);
			if (wid == null)
			{
				return null;
			}
			// This follows parent links up to the instance with no parent. The chain must not loop
			// back on itself, or this never ends. A missing ancestor gives null rather than a
			// partial result.
			while (wid.ParentInstanceId != Guid.Empty)
			{
				wid = GetInstance(wid.ParentInstanceId);
				if (wid == null)
				{
					return null;
				}
			}
	
			return wid;
		}

		/// <summary>
		/// Gets all the the workflow instances of an instance of a workflow.
		/// </summary>
		/// <param name="guid">The Guid of the instance to get instances of.</param>
		/// <returns>The list of the workflow instances (List<WorkflowInstanceData>)</returns>
		public List<WorkflowInstanceData> GetInstanceList(Guid guid)
		{
			List<WorkflowInstanceData> workflowList = new List<WorkflowInstanceData>();          
			WorkflowInstanceData wid = GetInstance(guid);
			if (wid == null)
			{
				return workflowList;
			}
			// The list starts with the given instance and ends with the root, or with the last
			// ancestor that could be found.
			workflowList.Add(wid);
			while (wid.ParentInstanceId != Guid.Empty)
			{
				wid = GetInstance(wid.ParentInstanceId);
				if (wid == null)
				{
					return workflowList;
				}
				workflowList.Add(wid);
			}
			return workflowList;
		}

		/// <summary>
		/// Retrieves a workflow instance from cache or persistence for a given guid.
		/// </summary>
		/// <param name="guid">The Guid of the instance to retrieve</param>
		/// <returns>WorkflowInstanceData object.</returns>
		public WorkflowInstanceData GetInstance(Guid guid)
		{
			try
			{
				// first attempt to retrieve from cache for performance
				WorkflowInstanceData cached;
				rwLock.AcquireReaderLock(-1);
				try
				{
					if (cache.TryGetValue(guid, out cached))
					{
						return cached;
					}
				}
				finally
				{
					rwLock.ReleaseReaderLock();
				}

				// if we couldn't find it in the cache, fetch it from persistence,
				// finally cache it for performance next time around
				return Encache(WorkflowInstancePersistence.Instance.FindByPrimaryKey(guid));
			}
			catch (Exception e)
			{
				CMSLogger.Logger.Error(e);
				return null;
			}
		}

		/// <summary>
		/// Get all active workflow instances for which user is an activity user.
		/// </summary>
		/// <param name="userInfo">The IUserInfo representing the current logged-in user</param>
		/// <returns>A list of active WorkflowInstanceData instances for a given userInfo.</returns>
		public List<WorkflowInstanceData> GetInstances(IUserInfo userInfo)
		{
			List<WorkflowInstanceData> instances = new List<WorkflowInstanceData>();
			// parse instances for users which match userinfo passed in
			List<WorkflowInstanceData> cachedItems;
			rwLock.AcquireReaderLock(-1);
			try
			{
				cachedItems = new List<WorkflowInstanceData>(this.cache.Values);
			}
			finally
			{
				rwLock.ReleaseReaderLock();
			}
			foreach(WorkflowInstanceData item in cachedItems)
			{
				foreach (WorkflowInstanceUser user in item.Users)
				{
					// Entries with no user assigned yet are skipped.
					if(user.User != null && user.User.ID == userInfo.ID)
					{
						instances.Add(item);
						break;
					}
				}
			}

			return instances;
		}

		/// <summary>
		/// Retrieves the workflow instances from persistence for a given source object.
		/// </summary>
		/// <param name="sourceObject">The object which the instances are for.</param>
		/// <returns>List of WorkflowInstanceData objects.</returns>
		public List<WorkflowInstanceData> GetInstances(IInfo sourceObject)
		{
			return this.GetInstances(sourceObject.ID);
		}

		/// <summary>
		/// Retrieves the workflow instances from persistence for a given source object id.
		/// </summary>
		/// <param name="sourceObjectId">The Id which the instances are for.</param>
		/// <returns>List of WorkflowInstanceData objects.</returns>
		public List<WorkflowInstanceData> GetInstances(int sourceObjectId)
		{
			try
			{
				return WorkflowInstancePersistence.Instance.FindByInfoId (sourceObjectId);
			}
			catch (Exception e)
			{
				CMSLogger.Logger.Error(e);
				return null;
			}
		}

		/// <summary>
		/// Gets all workflow instances for the specified info and getsw the documents for each each instance.
		/// </summary>
		/// <param name="infoId">The info id.</param>
		/// <returns>List of workflow instances, which has document for each instance, if any.</returns>
		public List<WorkflowInstanceData> GetInstancesWithDocs(int infoId)
		{
			try
			{
				return WorkflowInstancePersistence.Instance.FindByInfoIDWithDocs(infoId);
			}
			catch (Exception e)
			{
				CMSLogger.Logger.Error(e);
				return null;
			}
		}

		/// <summary>
		/// Determines if any workflow for a given info object Id is in a running state.
		/// </summary>
		/// <param name="sourceObjectId">The Id which the instances are for.</param>
		/// <returns>True if an instance is in a running state.</returns>
		public bool HasInstances(int sourceObjectId)
		{
			try
			{
				List<WorkflowInstanceData> wids = this.GetInstances(sourceObjectId);
				// A null result from a failed lookup is treated the same as no instances.
				if(wids == null || wids.Count == 0)
				{
					return false;
				}
				foreach(WorkflowInstanceData wid in wids)
				{
					if(wid.State == WorkflowInstanceState.Running)
					{
						return true;
					}
				}
				return false;
			}
			catch (Exception e)
			{
				CMSLogger.Logger.Error(e);
				return false;
			}
		}

		/// <summary>
		/// Returns a workflows child workflow instances.
		/// </summary>
		/// <param name="instanceId">The Guid of the instance to return the child instances.</param>
		/// <returns>Returns a list of instances</returns>
		public List<WorkflowInstanceData> GetChildInstances(Guid instanceId)
		{
			try
			{
				return WorkflowInstancePersistence.Instance.FindByParentPrimaryKey(instanceId);
			}
			catch (Exception e)
			{
				CMSLogger.Logger.Error(e);
				return null;
			}
		}

		/// <summary>
		/// Checks to see if the specified instance is a child of the specified parent instance.
		/// </summary>
		/// <param name="parentInstanceId">The Guid of the instance which the parent instance.</param>
		/// <param name="instanceId">The Guid of the instance which is the child instance.</param>
		/// <returns>True if the instanceId parameter is a child instance of the ParentInstanceId.</returns>
		public bool IsChildInstance(Guid parentInstanceId, Guid instanceId)
		{
			try
			{
				WorkflowInstanceData wid = GetInstance(instanceId);
				if(wid == null)
				{
					return false;
				}

				return wid.ParentInstanceId == parentInstanceId;
			}
			catch (Exception e)
			{
				CMSLogger.Logger.Error(e);
				return false;
			}
		}

		/// <summary>
		/// Gets all the workflow instance data object which contain a reference to the xoml file ID which has been passed in.
		/// </summary>
		/// <param name="xomlId">The xoml id.</param>
		/// <returns>A list of workflow instances which uses that xoml id.</returns>
		public List<WorkflowInstanceData> GetInstancesForTemplate(int xomlId)
		{
			try
			{
				return WorkflowInstancePersistence.Instance.FindByXomlId(xomlId);
			}
			catch (Exception e)
			{
				CMSLogger.Logger.Error(e);
				return null;
			}
		}

		/// <summary>
		/// Gets the source object of the workflow instance.
		/// </summary>
		/// <param name="guid">The Guid of the instance.</param>
		/// <returns>The source object.</returns>
		public IDDInfoDescriptor GetSourceObject(Guid guid)
		{
			try
			{
				WorkflowInstanceData wid = GetInstance(guid);

				return wid == null ? null : wid.SourceObject;
			}
			catch (Exception e)
			{
				CMSLogger.Logger.Error(e);
				return null;
			}
		}

		#endregion

		#region "Managing Instance Users"

		/// <summary>
		/// Returns the users which are permitted to have a request for activity in the instance.
		/// </summary>
		/// <param name="instanceId">The Guid of the instance to return the users</param>
		/// <returns>Returns a list of WorkflowInstanceUser objects</returns>
		public List<WorkflowInstanceUser> GetUsers(Guid instanceId)
		{
			try
			{
				WorkflowInstanceData wid = GetInstance(instanceId);
				return wid == null ? null : wid.Users;
			}
			catch (Exception e)
			{
				CMSLogger.Logger.Error(e);
				return null;
			}
		}

		/// <summary>
		/// Gets the IUserInfo object of the activity user associated with the activity instance.
		/// </summary>
		/// <param name="activityInfo">The IActivityInfo  instance to obtain userInfo for</param>
		/// <returns>The IUserInfo object associated with the activity</returns>
		public IUserInfo GetUser(IActivityInfo activityInfo)
		{
			return GetUser(activityInfo.WorkflowInstance, activityInfo.User, activityInfo.UserId);
		}

		/// <summary>
		/// Gets the IUserInfo object of the broadcast user associated with the workflow instance.
		/// </summary>
		/// <param name="instance">The Guid of the activity instance associated with the activity</param>
		/// <param name="activityName">The name of the activity which the broadcast user</param>
		/// <returns>The IUserInfo object associated with the broadcast user</returns>
		public IUserInfo GetBroadcastUser(Guid instance, string activityName)
		{
			WorkflowInstanceData wid = GetInstance(instance);
			if(wid == null)
			{
				return null;
			}
			foreach(WorkflowInstanceBroadcastUser buser in wid.BroadcastUsers.Values)
			{
				// The activity name is compared case-sensitively, and the first matching entry
				// wins. A slot holding the empty user is reported as null.
				if(string.Compare(buser.ActivityName, activityName) == 0)
				{
					return buser.User != null && buser.User.ID != UserInfo.EmptyUser.ID ? buser.User : null;
				}
			}

			return null;
		}

		/// <summary>
		/// Gets the implementation of the user from the user store
		/// </summary>
		/// <param name="userName">Username</param>
		/// <returns>User</returns>
		public IUserInfo GetUser(string userName)
		{
			if(string.IsNullOrEmpty(userName))
			{
				return UserInfo.EmptyUser;
			}
			// All active users are loaded on each call. The name is matched case-insensitively
			// against Name or FriendlyName, and the first match wins. No match gives EmptyUser
			// rather than null.
			ArrayList users = IteratorUtil.GetAllAndRelease(UserSession.GetAllActiveUsers());
			foreach(IUserInfo userInfo in users)
			{
				if(string.Compare(userName, userInfo.Name, true) == 0 ||
					string.Compare(userName, userInfo.FriendlyName, true) == 0)
				{
					return userInfo;
				}
			}
			return UserInfo.EmptyUser; 
		}

		/// <summary>
		/// Gets the IUserInfo object of a user associated with a given workflow instance and with a 
		/// specific role.
		/// </summary>
		/// <param name="activityInfo">The IActivityInfo  instance to obtain userInfo for</param>
		/// <param name="role">The user role of the user to be retrieved</param>
		/// <returns>The IUserInfo object for the user with the specified role</returns>
		public IUserInfo GetUser(IActivityInfo activityInfo, string role)
		{
			// An empty id is passed, so only users whose id compares equal to the empty string
			// will match.
			return GetUser(activityInfo.WorkflowInstance, role, string.Empty);
		}

		/// <summary>
		/// Gets the IUserInfo object of a user associated with a given workflow instance and with a 
		/// specific role.
		/// </summary>
		/// <param name="instanceId">The Guid of the instance to obtain userInfo for</param>
		/// <param name="role">The user role of the user to be retrieved</param>
		/// <param name="id">The id of the user within the role</param>
		/// <returns>The IUserInfo object for the user with the specified role</returns>
		public IUserInfo GetUser(Guid instanceId, string role, string id)
		{
			try
			{
				WorkflowInstanceData wid = GetInstance(instanceId);
				if (wid == null)
				{
					return null;
				}

				// No role means the owner who started the instance.
				if(string.IsNullOrEmpty(role))
				{
					return wid.InstanceOwner;
				}

				foreach (WorkflowInstanceUser user in wid.Users)
				{
					// Role and id are both compared case-insensitively. The first entry matching
					// both is returned, and its User may still be unassigned.
					if (string.Compare(user.UserRole, role, true) == 0 && string.Compare(user.UserId, id, true) == 0)
					{
						return user.User;
					}
				}
				return null;
			}
			catch (Exception e)
			{
				CMSLogger.Logger.Error(e);
				return null;
			}
		}

		/// <summary>
		/// Sets the broadcast user associated with the workflow instance.
		/// </summary>
		/// <param name="instance">The guid of the instance associated with the activity</param>
		/// <param name="broadcastUser">The WorkflowInstanceBroadcastUser which contains the user information.</param>
		public void SetBroadcastUser(Guid instance, WorkflowInstanceBroadcastUser broadcastUser)
		{
			WorkflowInstanceData wid = this.GetInstance(instance);
			if(wid == null)
			{
				return;
			}

			// The entry is keyed by BroadcastId, so setting the same id again replaces the earlier
			// user.
			wid.BroadcastUsers[broadcastUser.BroadcastId] = broadcastUser;
			if(!SaveInstance(wid))
			{
				return;
			}
		}

		/// <summary>
		/// Sets the user associated with the activity instance, only one user is associated with
		/// an activity instance.
		/// </summary>
		/// <param name="activityInfo">The IActivityInfo object.</param>
		/// <param name="userInfo">The IUserInfo object of user instance to associate with the workflow instance</param>
		public void SetUser(IActivityInfo activityInfo, IUserInfo userInfo)
		{
			SetUser(activityInfo.WorkflowInstance, activityInfo.User, activityInfo.UserId, userInfo);
		}

		/// <summary>
		/// Sets the user associated with a given workflow instance and with a 
		/// specific role.
		/// </summary>
		/// <param name="instance">The guid of the instance associated with the activity</param>
		/// <param name="userRole">The user role of the activity instance associated with the activity</param>
		/// <param name="userId">The id of the user.</param>
		/// <param name="userInfo">The IUserInfo object of user instance to associate with the workflow instance</param>
		public void SetUser(Guid instance, string userRole, string userId, IUserInfo userInfo)
		{
			// Users are always assigned from the root down, so the root and all its descendants
			// hold the same role assignment.
			this._SetUser(this.GetRootInstance(instance), userRole, userId, userInfo);
		}

		/// <summary>
		/// Sets the user associated with a given workflow instance and with a 
		/// specific role.
		/// </summary>
		/// <param name="wid">The instance associated with the activity</param>
		/// <param name="userRole">The user role of the activity instance associated with the activity</param>
		/// <param name="userId">The id of the user.</param>
		/// <param name="userInfo">The IUserInfo object of user instance to associate with the workflow instance</param>
		public void _SetUser(WorkflowInstanceData wid, string userRole, string userId, IUserInfo userInfo)
		{
			try
			{
				bool wiuFound = false;
				foreach (WorkflowInstanceUser user in wid.Users)
				{
					if (string.Compare(user.UserRole, userRole, true) == 0 && string.Compare(user.UserId, userId, true) == 0)
					{
						user.User = userInfo;
						wiuFound = true;
						break;
					}
				}
				// A new entry is added only when no role and id pair matches, which keeps each
				// pair unique within an instance.
				if (!wiuFound)
				{
					WorkflowInstanceUser wiu = new WorkflowInstanceUser (userInfo, userRole, userId);
					wid.Users.Add(wiu);
				}
				// If the save fails, the assignment is not pushed down to child instances.
				if(!SaveInstance(wid))
				{
					return;
				}

				// also update in child instances
				List<WorkflowInstanceData> children = GetChildInstances(wid.InstanceId);
				foreach(WorkflowInstanceData childWid in children)
				{
					_SetUser(childWid, userRole, userId, userInfo);
				}
			}
			catch (Exception e)
			{
				CMSLogger.Logger.Error(e);
			}
		}

		/// <summary>
		/// Returns the user of the workflow instance who initiated the workflow instance.
		/// </summary>
		/// <param name="instanceId">The Guid of the instance which to return the instance owner.</param>
		/// <returns>The IUserInfo of user who initiated the request for work.</returns>
		public IUserInfo GetInstanceOwner(Guid instanceId)
		{
			try
			{
				WorkflowInstanceData wid = GetInstance(instanceId);
				return wid == null ? null : wid.InstanceOwner;
			}
			catch (Exception e)
			{
				CMSLogger.Logger.Error(e);
				return null;
			}
		}
		#endregion

		#region "Managing Requests"

		/// <summary>
		/// Returns the requests for a workflow and all of its child workflows.
		/// </summary>
		/// <param name="instanceId">The Guid of the workflow instance to return the requests.</param>
		/// <returns>All outstanding requests for the workflow instance and its children.</returns>
		public List<IActivityRequestInfo> GetRequestTree(Guid instanceId)
		{
			List<IActivityRequestInfo> requests = new List<IActivityRequestInfo>();
			WorkflowInstanceData wid = GetRootInstance (instanceId);
			if (wid == null)
			{
				return requests;
			}
			// The tree is walked depth-first, so the root's requests come first, followed by each
			// child's subtree.
			_GetRequestTree(wid, ref requests);
			return requests;
		}

		private void _GetRequestTree(WorkflowInstanceData wid, ref List<IActivityRequestInfo> requests)
		{			
			requests.AddRange(wid.Requests);
			// Children come from persistence, not from the cache, so closed or uncached children
			// are included too.
			List <WorkflowInstanceData> workflowInstanceDataList = Instance.GetChildInstances(wid.InstanceId);
			foreach (WorkflowInstanceData childWid in workflowInstanceDataList)
			{
				_GetRequestTree(childWid, ref requests);
			}
		}

		/// <summary>
		/// Called from an Event Queue listener activity to request an user answer or perform a system task. Inserts a line into the
		/// workflow tasklist table
		/// </summary>
		/// <param name="activityInfo">The IActivityInfo object</param>
		/// <param name="requestInfo">The IActivityRequestInfo details of the task to perform</param>
		/// <returns>True if the task is sucessfully added to the queue</returns>
		[Obsolete("Should use the method that gives the ability to define the task message")]
		public bool IssueRequest(IActivityInfo activityInfo, IActivityRequestInfo requestInfo)
		{
			return this.IssueRequest(activityInfo, requestInfo, string.Empty);
		}

		/// <summary>
		/// Called from an Event Queue listener activity to request an user answer or perform a system task. Inserts a line into the
		/// workflow tasklist table
		/// </summary>
		/// <param name="activityInfo">The IActivityInfo object</param>
		/// <param name="requestInfo">The IActivityRequestInfo details of the task to perform</param>
		/// <param name="requestMessageBody">The Body of the request message</param>
		/// <returns>True if the task is sucessfully added to the queue</returns>
		public bool IssueRequest(IActivityInfo activityInfo, IActivityRequestInfo requestInfo, string requestMessageBody)
		{
			try
			{
				WorkflowInstanceData wid = GetInstance(requestInfo.WorkflowInstanceId);
				if (wid == null)
				{
					return false;
				}
				// A nested workflow's reminder points at its own source object. A top-level
				// instance is its own root, so the other branch uses the root's source object.
				bool isNestedWorkflow = wid.ParentInstanceId != Guid.Empty;

				// Create the corresponding reminder
				ReminderInfo taskInfo;
				if (isNestedWorkflow)
				{
					taskInfo = new ReminderInfo(ReminderInfo.INVALID_REMINDER_ID, requestInfo.Name,
						DateTime.Now,
						requestMessageBody, wid.InstanceOwner, requestInfo.User, ReminderStatus.Unhandled, wid.SourceObject);
				}
				else
				{
					WorkflowInstanceData wid1 = GetRootInstance (wid.InstanceId);
					taskInfo = new ReminderInfo(ReminderInfo.INVALID_REMINDER_ID, requestInfo.Name,
						DateTime.Now,
						requestMessageBody, wid.InstanceOwner, requestInfo.User, ReminderStatus.Unhandled, wid1.SourceObject);
				}
				return IssueRequest(activityInfo, requestInfo, taskInfo);
			}
			catch (Exception e)
			{
				CMSLogger.Logger.Error(e);
				return false;
			}
		}

		/// <summary>
		/// Called from an Event Queue listener activity to request an user answer or perform a system task. Inserts a line into the
		/// workflow tasklist table
		/// </summary>
		/// <param name="activityInfo">The IActivityInfo object</param>
		/// <param name="requestInfo">The IActivityRequestInfo details of the task to perform</param>
		/// <param name="taskInfo">The ReminderInfo object which conatains the details of the task.</param>
		/// <returns>True if the task is sucessfully added to the database.</returns>
		public bool IssueRequest(IActivityInfo activityInfo, IActivityRequestInfo requestInfo, ReminderInfo taskInfo)
		{
			try
			{
				// The request is added and persisted before the reminder is created. If reminder
				// creation then fails, the request stays in place and false is returned.
				if (!AddRequest(requestInfo))
				{
					return false;
				}
				WorkflowInstanceData wid = GetInstance(requestInfo.WorkflowInstanceId);
				if (wid == null)
				{
					return false;
				}

				try
				{
                    if (taskInfo.Info == null) taskInfo.Info = wid.SourceObject;
                    // The reminder is linked to the request id, which is set when AddRequest saves
                    // the request.
                    taskInfo.RequestId = requestInfo.ID;
					taskSession.CreateReminder(ref taskInfo, wid.InstanceOwner);
				}
				catch (Exception e)
				{
					CMSLogger.Logger.Error(e);
					return false;
				}
				return true;
			}
			catch (Exception e)
			{
				CMSLogger.Logger.Error(e);
				return false;
			}
		}

		/// <summary>
		/// Adds a request for activity to a workflow instance. Called from the IssueRequest method but is 
		/// external such that additional requests can be associated with a particular reminders.
		/// </summary>
		/// <param name="requestInfo">The IActivityRequestInfo details of the task to perform</param>
		/// <returns>True if the request is sucessfully added in the database.</returns>
		public bool AddRequest(IActivityRequestInfo requestInfo)
		{
			try
			{
				WorkflowInstanceData wid = GetInstance(requestInfo.WorkflowInstanceId);
				if (wid == null)
				{
					return false;
				}
				// The in-memory list is updated before the save, so a failed save still leaves the
				// request on the cached instance.
				wid.Requests.Add(requestInfo);
				ActivityRequestPersistence.Instance.Save(requestInfo);

				// send event that an update has occured
				eventSession.Fire(new ObjectEventArgs(NotificationClass.WORKFLOW,
				                                      NotificationType.UPDATE,
													  wid.Info, wid.InstanceOwner.ID, true));

				return true;
			}
			catch (Exception e)
			{
				CMSLogger.Logger.Error(e);
				return false;
			}
		}

		/// <summary>
		/// Inserts a queue event for a given workflow instance.
		/// </summary>
		/// <param name="instanceId">The Guid of the instance to enqueue a event for</param>
		/// <param name="queueName">The name of the queue to receive the event</param>
		/// <param name="queueObject">An ADO.Net object to insert in the queue as the payload, generally a DataRow</param>
		public void EnqueueItem(Guid instanceId, IComparable queueName, object queueObject)
		{
			try
			{
				// Instances unknown to the runtime are skipped silently. Any runtime error is
				// logged and not rethrown to the caller.
				WorkflowInstance workflowInstance = runtime.GetWorkflow(instanceId);
				if (workflowInstance != null)
				{
					workflowInstance.EnqueueItem(queueName, queueObject, null, null);
				}
			}
			catch(Exception e)
			{
				CMSLogger.Logger.Error("Failed to queue workflow event item", e);
			}
		}

		/// <summary>
		/// Completes or cancels a task and deletes the line in the Workflow Tasklist table, if 
		/// it is an User Task and calls the Post QueueEvent API for the message tarsaction to
		/// be completed.
		/// </summary>
		/// <param name="requestInfo">The IActivityRequestInfo object which has details of the request.</param>
		/// <returns>True if the request is sucessfully completed.</returns>
		public bool CompleteRequest(IActivityRequestInfo requestInfo)
		{
			try
			{
				WorkflowInstanceData wid = GetInstance(requestInfo.WorkflowInstanceId);
				if (wid == null)
				{
					return false;
				}

				// Only Running instances receive the queue item. For any other state the request
				// is simply cleaned up below.
				if (wid.State == WorkflowInstanceState.Running)
				{
					WorkflowInstance workflowInstance = runtime.GetWorkflow (wid.InstanceId);
					if (workflowInstance == null)
					{
						return false;
					}
					try
					{
						workflowInstance.EnqueueItem(requestInfo.QueueName, requestInfo, null, null);
					}
					catch (InvalidOperationException)
					{
						// A missing queue is logged, and the request is still completed below.
						// Stopping the instance happens only when the setting is on, which it is
						// not by default. Any error from that stop is swallowed.
						CMSLogger.Logger.ErrorFormat("The Queue {0} could not be found.", requestInfo.QueueName);
                        try
                        {
                            if (CMSConfigurationSettings.GetConfigBoolean("cms.workflow.queuenotfound.stops", false))
                            {
                                WorkflowEngine.Instance.Stop(requestInfo.WorkflowInstanceId);
                            }
                        }
                        catch( Exception ){}
					}
				}

				// The stored request is deleted whether or not the queue item was delivered.
				ActivityRequestPersistence.Instance.Delete(requestInfo);

				// update the corresponding reminder
				ReminderInfo taskInfo = taskSession.GetReminder(requestInfo);
				if (taskInfo != null)
				{
					// Here the reminder is marked Handled and kept, whereas StopInstance deletes
					// the reminder.
					taskInfo.Status = ReminderStatus.Handled;
					taskSession.UpdateReminder(taskInfo, taskInfo.ToUser);
				}
				// The request is removed from the in-memory list only when it is present there, so
				// a request that was never cached does not cause an error.
				if(wid.Requests.Contains(requestInfo))
				{
					wid.Requests.Remove(requestInfo);
				}

				// send event that an update has occured
				eventSession.Fire(new ObjectEventArgs(NotificationClass.WORKFLOW,
				                                      NotificationType.UPDATE,
													  wid.Info, wid.InstanceOwner.ID, true));

				return true;
			}
			catch (Exception e)
			{
				CMSLogger.Logger.Error(e);
				return false;
			}
		}

		/// <summary>
		/// Gets an IActivityRequestInfo for a workflow associated with a given instance.
		/// </summary>
		/// <param name="requestId">The id of the request to be retrieved</param>
		/// <returns>The IActivityRequestInfo object for the request.</returns>
		public IActivityRequestInfo GetRequest(int requestId)
		{
			try
			{
				return ActivityRequestPersistence.Instance.FindByPrimaryKey(requestId);
			}
			catch (Exception e)
			{
				CMSLogger.Logger.Error(e);
				return null;
			}
		}

		/// <summary>
		/// Return a list of pending requests for all instances of a workflow.
		/// </summary>
		/// <returns>A list of IActivityRequestInfo  of all outstanding requests</returns>
		public List<IActivityRequestInfo> GetRequests()
		{
			return ActivityRequestPersistence.Instance.FindAll();
		}

		/// <summary>
		/// Return a list of pending requests for all workflow instances of a source object.
		/// </summary>
		/// <returns>A list of IActivityRequestInfo  of all outstanding requests</returns>
		public List <IActivityRequestInfo> GetRequests(IInfo sourceObject, IUserInfo userInfo)
		{
			try
			{
				List <IActivityRequestInfo> requests = new List<IActivityRequestInfo>();
				List<WorkflowInstanceData> workflows = GetInstances(sourceObject);
				// A failed lookup gives an empty list rather than null.
				if (workflows == null)
				{
					return requests;
				}
				foreach(WorkflowInstanceData wid in workflows)
				{
					requests.AddRange(wid.Requests);
				}
				return requests;
			}
			catch (Exception e)
			{
				CMSLogger.Logger.Error(e);
				return null;
			}
		}
		#endregion

		#region "Instance Tracking"
		/// <summary>
		/// Returns a list of tracking records associated with a workflow instance.
		/// </summary>
		/// <param name="instanceId">The Guid of the instance to return the tracking records</param>
		/// <returns>An List of tracking records which are of type IActivityTrackingRecord</returns>
		public List<IActivityTrackingRecord> GetTrackingRecords(Guid instanceId)
		{
			try
			{
				List<IActivityTrackingRecord> atrs = WorkflowTrackingPersistence.Instance.FindAll (instanceId);
				return atrs;
			}
			catch (Exception e)
			{
				CMSLogger.Logger.Error(e);
				return null;
			}
		}

		/// <summary>
		/// Tracking task called when activity status changes.
		/// </summary>
		/// <param name="instanceId">The Guid of the instance associated with the tracking record</param>
		/// <param name="record">The UserTrackingRecord from the WorkflowInstance</param>
		public void SaveTrackingRecord(Guid instanceId, UserTrackingRecord record)
		{
			try
			{
				WorkflowTrackingPersistence.Instance.Save(instanceId, record);
			}
			catch(Exception)
			{
				// Only a fixed message is logged. The exception detail is not recorded.
				CMSLogger.Logger.Error("Issue saving tracking data");
			}
		}
		#endregion


		/// <summary>
		/// Called from the workflow runtime when it is shut down, at application shutdown.
		/// Active workflows are neither stopped nor suspended.
		/// </summary>
		public void Shutdown()
		{
		}

        #region "Cache"

        /// <summary>
        /// Adds a WorkflowInstanceData object to the cache.
        /// </summary>
        /// <param name="wid">The WorkflowInstanceData object to add to the cache.</param>
        /// <returns>The WorkflowInstanceData object which has been cached.</returns>
        public WorkflowInstanceData Encache(WorkflowInstanceData wid)
		{
			// The single item is wrapped in a list so that locking and the Running filter live
			// only in the list overload.
			List<WorkflowInstanceData> wids = new List<WorkflowInstanceData>();
			wids.Add(wid);
			Encache(wids);

			return wid;
		}

		/// <summary>
		/// Adds a list of WorkflowInstanceData objects to the cache.
		/// </summary>
		/// <param name="wids">The WorkflowInstanceData objects to add to the cache.</param>
		/// <returns>The WorkflowInstanceData objects passed in.</returns>
		public List<WorkflowInstanceData> Encache(List<WorkflowInstanceData> wids)
		{
			try
			{
				// A timeout of -1 waits indefinitely for the writer lock rather than failing.
				rwLock.AcquireWriterLock (-1);
				foreach (WorkflowInstanceData wid in wids)
				{
					// Only Running instances are cached. Null entries and instances in any other
					// state pass through untouched, so they are re-read from persistence on every
					// GetInstance call.
					if(wid != null && wid.State == WorkflowInstanceState.Running)
					{
						if (!cache.ContainsKey(wid.InstanceId))
						{
							cache.Add(wid.InstanceId, wid);
						}
						else
						{
							// This replaces an earlier cached object for the same id, so later
							// lookups return the object most recently saved or loaded.
							cache[wid.InstanceId] = wid;
						}
					}
				}

				return wids;
			}
			finally
			{
				rwLock.ReleaseWriterLock ();
			}
		}

		/// <summary>
		/// Removes a WorkflowInstanceData object from the cache.
		/// </summary>
		/// <param name="wid">The WorkflowInstanceData object to removed from the cache.</param>
		/// <returns>The WorkflowInstanceData object which has been removed from the cache.</returns>
		public WorkflowInstanceData Decache(WorkflowInstanceData wid)
		{
			// The single item is wrapped in a list so that locking lives only in the list
			// overload. A null argument is ignored there.
			List<WorkflowInstanceData> wids = new List<WorkflowInstanceData>();
			wids.Add(wid);
			Decache(wids);

			return wid;
		}

		/// <summary>
		/// Removes a list of WorkflowInstanceData objects from the cache.
		/// </summary>
		/// <param name="wids">The WorkflowInstanceData objects to remove from the cache.</param>
		/// <returns>The WorkflowInstanceData objects passed in.</returns>
		public List<WorkflowInstanceData> Decache(List<WorkflowInstanceData> wids)
		{
			try
			{
				rwLock.AcquireWriterLock (-1);
				foreach (WorkflowInstanceData wid in wids)
				{
					// Unknown ids and nulls are ignored, so decaching an instance twice is
					// harmless.
					if(wid != null && cache.ContainsKey(wid.InstanceId))
					{
						cache.Remove(wid.InstanceId);
					}
				}

				return wids;
			}
			finally
			{
				rwLock.ReleaseWriterLock ();
			}
		}
		#endregion

		#region "Variables"

		private ReaderWriterLock rwLock = null;

		private Dictionary <Guid, WorkflowInstanceData> cache = null;

		private ReminderMgmtSession taskSession = null;
		private NotificationMgmtSession eventSession = null;
		private IUserMgmtSession userSession = null;
		private WorkflowRuntime runtime = null;

		#endregion
	}
}

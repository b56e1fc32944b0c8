/*
 * Defines the data types for running workflow instances and records their tracking events.
 * WorkflowInstanceData holds the mutable state of an instance, and ToInfo turns it into a
 * WorkflowInstanceInfo snapshot whose user list is reduced to a comma-separated string of distinct
 * names. WorkflowInstanceUser binds a user to a role slot, and WorkflowInstanceBroadcastUser adds
 * broadcast details to it. WorkflowTrackingService gives every workflow the same profile and a
 * WorkflowTrackingChannel. The channel's Send stores each activity or user record under the
 * instance, under its parent when the instance asks to log as parent, and again under every
 * ancestor found through WorkflowInstanceDataManager.
 */
using System;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Linq;
using System.Text;
using System.Xml.Serialization;
using System.Collections;
using CMS.Business.Util;
using CMS.Business.DataDriven;
using CMS.Business.Workflow.Requests;
using CMS.Business.User;

namespace CMS.Business.Workflow
{
    /// <summary>
    /// Workflow instance info (as serializable object)
    /// </summary>
    [Serializable]
    public class WorkflowInstanceInfo : IInfoProperties
    {     
        private string name = string.Empty;
        private Guid instanceId = Guid.Empty;
        private Guid parentInstanceId = Guid.Empty;
        private IDDInfoDescriptor sourceObject = null;
        private IUserInfo instanceOwner = null;
        /// <summary>
        /// With the parameterless constructor the date is the UTC time at creation; the full
        /// constructor replaces it.
        /// </summary>
        private DateTime instanceDate = DateTimeUtil.CurrentUtcTime;
        private WorkflowInstanceState state = WorkflowInstanceState.Running;
        private string team = string.Empty;
        private List<IActivityRequestInfo> requests = new List<IActivityRequestInfo>();
        /// <summary>
        /// xomlId and version stay -1 unless the full constructor sets them.
        /// </summary>
        private int xomlId = -1;
        private int version = -1;

        //
        // Properties
        //
        public string Name => name;

        public Guid InstanceId => instanceId;

        public Guid ParentInstanceId => parentInstanceId;

        public IDDInfoDescriptor SourceObject => sourceObject;

        /// <summary>
        /// The only settable member of this snapshot; every other value is fixed when it is built.
        /// </summary>
        public IUserInfo InstanceOwner
        {
            get { return instanceOwner; }
            set { instanceOwner = value; }        
        }

        public DateTime Date => instanceDate;

        public WorkflowInstanceState State => state;

        public string Team => team;

        public List<IActivityRequestInfo> Requests => requests;

        public int XomlId => xomlId;
        
        public int Version => version;

        /// <summary>
        /// Implementation of IInfoProperties
        /// </summary>
        public Dictionary<string, string> DisplayProperties
        {
            get
            {
                // Expects sourceObject and instanceOwner to be set, because their Name and
                // FriendlyName are read directly. The stored UTC date is converted to local time
                // for display.
                Dictionary<string, string> props = new Dictionary<string, string>();
                props["Workflow"] = name;
                props["Name"] = sourceObject.Name;
                props["Owner"] = instanceOwner.FriendlyName;
                props["Team"] = team;
                props["Date"] = DateTimeUtil.ToString(DateTimeUtil.ToLocalDt(Date), false);
                props["Status"] = state.ToString();
                return props;
            }
        }

        //
        // Constructor
        //
        public WorkflowInstanceInfo()
        {
        }

        /// <summary>
        /// The users list is not kept; only the team string built from it is stored.
        /// </summary>
        public WorkflowInstanceInfo(string name, int xomlId, int version, Guid instanceId, Guid parentInstanceId,
        IDDInfoDescriptor sourceObject, IUserInfo instanceOwner, List<WorkflowInstanceUser> users, DateTime date,
        WorkflowInstanceState state)
        {
            this.name = name;
            this.xomlId = xomlId;
            this.version = version;
            this.instanceId = instanceId;
            this.parentInstanceId = parentInstanceId;
            this.sourceObject = sourceObject;
            this.instanceOwner = instanceOwner;
            team = ToTeamString(users);
            // The date is normalized to UTC on entry, so Date always returns the UTC form.
            this.instanceDate = DateTimeUtil.ToUtcDT(date);
            this.state = state;
        }

        //
        // Miscellaneous
        //
        public override bool Equals(object obj)
        {
            if (obj == null || !(obj is WorkflowInstanceInfo)) { return false; }
            // Identity is the InstanceId alone, so two snapshots of the same instance taken at
            // different times compare equal.
            return this.InstanceId.Equals((obj as WorkflowInstanceInfo).InstanceId);
        }

        public override int GetHashCode()
        {
            // Uses the same key as Equals, so snapshots behave consistently as keys in hash-based
            // collections.
            return InstanceId.GetHashCode();
        }

        /// <summary>
        /// Builds a comma-separated list of distinct user names. For example, users with IDs 5
        /// (Ann), -1, 5 again and 7 (Bob) give "Ann, Bob".
        /// </summary>
        private string ToTeamString(List<WorkflowInstanceUser> users)
        {
            StringBuilder sb = new StringBuilder();
            List<int> temp = new List<int>();
            foreach (WorkflowInstanceUser u in users)
            {
                // Missing users and users with ID -1 are left out of the team string.
                if ((u.User == null) || (u.User.ID == -1))
                    continue;

                // Duplicates are detected by user ID, and the first FriendlyName seen for an ID is
                // the one shown.
                if (temp.Contains(u.User.ID))
                    continue;

                if (sb.Length > 0)
                    sb.Append(", ");
                sb.Append(u.User.FriendlyName);

                temp.Add(u.User.ID);
            }

            return sb.ToString();
        }

    }

    /// <summary>
    /// WorkflowInstance object (mutable)
    /// </summary>
    [Serializable]
    public class WorkflowInstanceData
    {
        /// <summary>
        /// Free-form per-instance settings. WorkflowTrackingChannel reads the LogAsParent entry
        /// from here; a concurrent dictionary allows reads and writes from several threads.
        /// </summary>
        private ConcurrentDictionary<string, string> attributes = new ConcurrentDictionary<string, string>();
        private string name = string.Empty;
        private Guid instanceId = Guid.Empty;
        private Guid parentInstanceId = Guid.Empty;
        private IDDInfoDescriptor sourceObject = null;
        private IUserInfo instanceOwner = null;
        private DateTime instanceDate = DateTimeUtil.CurrentUtcTime;
        private WorkflowInstanceState state = WorkflowInstanceState.Running;
        private List<WorkflowInstanceUser> users = new List<WorkflowInstanceUser>();
        private List<IActivityRequestInfo> requests = new List<IActivityRequestInfo>();
        private int xomlId = -1;

        //Broadcast (id, list user)
        private Dictionary<int, WorkflowInstanceBroadcastUser> broadcastUsers = new Dictionary<int, WorkflowInstanceBroadcastUser>();

        /// <summary>
        /// version and xomlId stay -1 when the shorter constructor or the parameterless one is
        /// used.
        /// </summary>
        private int version = -1;

        //
        // Constructor
        //

        public WorkflowInstanceData()
        {
        }

        /// <summary>
        /// Stores the caller's users list itself, so later changes through either reference are
        /// visible to both. The date goes straight into the field, bypassing the UTC conversion
        /// that the Date setter applies.
        /// </summary>
        public WorkflowInstanceData(string name, Guid instanceId, IDDInfoDescriptor sourceObject, int xomlId, int version, IUserInfo instanceOwner, List<WorkflowInstanceUser> users, DateTime date,
        WorkflowInstanceState state)
        {
            this.name = name;
            this.instanceId = instanceId;
            this.sourceObject = sourceObject;
            this.XomlId = xomlId;
            this.Version = version;
            this.instanceOwner = instanceOwner;
            this.users = users;
            this.instanceDate = date;
            this.state = state;
        }

        /// <summary>
        /// Overload for callers without a template id and version; both become -1 through the main
        /// constructor.
        /// </summary>
        public WorkflowInstanceData(string name, Guid instanceId, IDDInfoDescriptor sourceObject, IUserInfo instanceOwner, List<WorkflowInstanceUser> users, DateTime date,
        WorkflowInstanceState state) : this(name, instanceId, sourceObject, -1, -1, instanceOwner, users, date, state)
        {

        }

        //
        // Miscellaneous
        //
        public Hashtable DisplayProperties
        {
            get
            {
                // Same labels as WorkflowInstanceInfo.DisplayProperties, but the team string is
                // computed from the current users on every read. It also requires sourceObject and
                // instanceOwner to be set.
                Hashtable props = new Hashtable();
                props["Workflow"] = name;
                props["Name"] = sourceObject.Name;
                props["Owner"] = instanceOwner.FriendlyName;
                props["Team"] = ToTeamString(users);
                props["Date"] = DateTimeUtil.ToString(DateTimeUtil.ToLocalDt(Date), false);
                props["Status"] = state.ToString();
                return props;
            }
        }

        public override bool Equals(object obj)
        {
            if (obj == null || !(obj is WorkflowInstanceData)) { return false; }
            return this.InstanceId.Equals((obj as WorkflowInstanceData).InstanceId);
        }

        public override int GetHashCode()
        {
            return InstanceId.GetHashCode();
        }

        /// <summary>
        /// Public counterpart of the snapshot's helper, with the same rules: it skips null users
        /// and users with ID -1, and removes duplicates by ID.
        /// </summary>
        public string ToTeamString(List<WorkflowInstanceUser> users)
        {
            StringBuilder sb = new StringBuilder();
            List<int> temp = new List<int>();
            foreach (WorkflowInstanceUser u in users)
            {
                if ( (u.User == null) || (u.User.ID == -1) )
                    continue;

                if (temp.Contains(u.User.ID))
                    continue;

                if (sb.Length > 0)
                    sb.Append(", ");
                sb.Append(u.User.FriendlyName);

                temp.Add(u.User.ID);
            }
  
            return sb.ToString();
        }

        //
        // accessors
        //
        public WorkflowInstanceInfo Info => this.ToInfo();

        public WorkflowInstanceInfo ToInfo()
        {
            // The snapshot copies the current scalar values and reduces users to a team string, so
            // later changes here do not affect it.
            WorkflowInstanceInfo workflowInfo = new WorkflowInstanceInfo(this.Name, this.XomlId, this.Version, this.InstanceId, this.ParentInstanceId,
                this.SourceObject, this.InstanceOwner, users, this.Date, this.State);
            return workflowInfo;
        }

        public ConcurrentDictionary<string, string> Attributes
        {
            get { return attributes; }
            set { attributes = value; }
        }
        
        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        public Guid InstanceId
        {
            get { return instanceId; }
            set { instanceId = value; }
        }

        public Guid ParentInstanceId
        {
            get { return parentInstanceId; }
            set { parentInstanceId = value; }
        }

        public IDDInfoDescriptor SourceObject
        {
            get { return sourceObject; }
            set 
            {
                sourceObject = value;
            }
        }

        public IUserInfo InstanceOwner
        {
            get { return instanceOwner; }
            set { instanceOwner = value; }
        }

        public DateTime Date
        {
            get { return instanceDate; }
            set
            {
                // Values are converted to UTC when set.
                instanceDate = DateTimeUtil.ToUtcDT(value);
            }
        }

        public WorkflowInstanceState State
        {
            get { return state; }
            set { state = value; }
        }

        public List<WorkflowInstanceUser> Users
        {
            get { return users; }
            set { users = value; }
        }

        public List<IActivityRequestInfo> Requests
        {
            get { return requests; }
            set { requests = value; }
        }

        public int XomlId
        {
            get { return xomlId; }
            set { xomlId = value; }
        }

        public Dictionary<int, WorkflowInstanceBroadcastUser> BroadcastUsers
        {
            get { return broadcastUsers; }
            set { broadcastUsers = value; }
        }

        /// <summary>
        /// Combines the parent id and the instance id with a colon, reading both at call time, so
        /// changing either id changes the queue name.
        /// </summary>
        public string QueueName => string.Format("{0}:{1}", parentInstanceId.ToString(), InstanceId.ToString());
        
        public int Version
        {
            get { return version; }
            set { version = value; }
        }
        
        //Source object that originally triggered this workflow activity instance
        private int subSourceObjectId = -1; 
        private string subSourceObjectAttribute = string.Empty;

        /// <summary>
        /// Stays -1 and empty unless a caller records which sub-object triggered the instance.
        /// </summary>
        public int SubSourceObjectId
        {
            get { return subSourceObjectId; }
            set { subSourceObjectId = value; }
        }

        public string SubSourceObjectAttribute
        {
            get { return subSourceObjectAttribute; }
            set { subSourceObjectAttribute = value; }
        }

    }

    /// <summary>
    /// Defines a user allocated with its associated role in the workflow
    /// </summary>
    [Serializable]
    public class WorkflowInstanceUser
    {
        protected IUserInfo userInfo = null;
        protected string userRole = string.Empty;
        protected string userId = string.Empty;

        public IUserInfo User
        {
            get { return userInfo; }
            set { userInfo = value; }
        }

        public string UserRole
        {
            // Null and empty are stored and returned as an empty string, so UserRole never returns
            // null.
            get { return string.IsNullOrEmpty(userRole) ? string.Empty : userRole; }
            set { userRole = string.IsNullOrEmpty(value) ? string.Empty : value; }
        }

        public string UserId
        {
            get { return string.IsNullOrEmpty(userId) ? string.Empty : userId; }
            // UserId follows the same rule, so role and id comparisons never see null.
            set { userId = string.IsNullOrEmpty(value) ? string.Empty : value; }
        }

        public WorkflowInstanceUser()
        { 
        }

        /// <summary>
        /// Assigns through the properties, so the empty-string normalization also applies here.
        /// </summary>
        public WorkflowInstanceUser(IUserInfo userInfo, string userRole, string userId)
        {
            this.User = userInfo;
            this.UserRole = userRole;
            this.UserId = userId;
        }
    }

    /// <summary>
    /// Defines a user allocated with its associated role in the workflow
    /// </summary>
    [Serializable]
    public class WorkflowInstanceBroadcastUser : WorkflowInstanceUser
    {
        /// <summary>
        /// BroadcastId stays -1 until it is assigned.
        /// </summary>
        protected int broadcastId = -1;
        protected bool teamMember = false;
        protected string activityName = string.Empty;

        public int BroadcastId
        {
            get { return broadcastId; }
            set { broadcastId = value; }
        }

        public bool TeamMember
        {
            get { return teamMember; }
            set { teamMember = value;  }
        }

        public string ActivityName
        {
            get { return activityName; }
            set { activityName = value;  }
        }

        public WorkflowInstanceBroadcastUser()
        {
        }

        /// <summary>
        /// The base constructor sets the user, role and id first, then the broadcast fields are
        /// added.
        /// </summary>
        public WorkflowInstanceBroadcastUser(int broadcastId, bool teamMember, string activityName, IUserInfo userInfo, string userRole, string userId)
            : base(userInfo, userRole, userId)
        {
            BroadcastId = broadcastId;
            TeamMember = teamMember;
            ActivityName = activityName;
        }

    }

    /// <summary>
    /// Hooks into the WF tracking runtime: every workflow, whatever its type or instance, gets the
    /// same fixed profile, and each tracking request gets its own WorkflowTrackingChannel.
    /// </summary>
    public class WorkflowTrackingService : System.Workflow.Runtime.Tracking.TrackingService
    {
        protected override System.Workflow.Runtime.Tracking.TrackingProfile GetProfile(Guid workflowInstanceId)
        {
            return GetProfile();
        }

        protected override System.Workflow.Runtime.Tracking.TrackingProfile GetProfile(Type workflowType, Version profileVersionId)
        {
            return GetProfile();
        }

        protected override System.Workflow.Runtime.Tracking.TrackingChannel GetTrackingChannel(System.Workflow.Runtime.Tracking.TrackingParameters parameters)
        {
            // A new channel per request, bound to that instance's parameters, which Send uses to
            // find the instance id.
            return new WorkflowTrackingChannel(parameters);
        }

        protected override bool TryGetProfile(Type workflowType, out System.Workflow.Runtime.Tracking.TrackingProfile profile)
        {
            // Always provides a profile and returns true, so every workflow type is tracked.
            profile = GetProfile();
            return true;
        }

        protected override bool TryReloadProfile(Type workflowType, Guid workflowInstanceId, out System.Workflow.Runtime.Tracking.TrackingProfile profile)
        {
            // Returning false tells the runtime that no updated profile exists for a running
            // instance.
            profile = null;
            return false;
        }

        /// <summary>
        /// profile: Extracted from example in Pro WF windows workflow foundation page 564
        /// </summary>
        /// <returns></returns>
        private static System.Workflow.Runtime.Tracking.TrackingProfile GetProfile()
        {
            System.Workflow.Runtime.Tracking.TrackingProfile profile = new System.Workflow.Runtime.Tracking.TrackingProfile();
            // Each call builds a new, identical profile with a fixed version.
            profile.Version = new Version("3.0.0");

            //
            // Regular track points for Activity execution status events
            //
            System.Workflow.Runtime.Tracking.ActivityTrackPoint actTrackPoint = new System.Workflow.Runtime.Tracking.ActivityTrackPoint();
            // The location targets the Activity base type with MatchDerivedTypes set, so every
            // activity in a workflow is matched.
            System.Workflow.Runtime.Tracking.ActivityTrackingLocation loc = new System.Workflow.Runtime.Tracking.ActivityTrackingLocation(typeof(System.Workflow.ComponentModel.Activity));
            loc.MatchDerivedTypes = true;
            // Subscribes to every execution status, Faulting included; Send discards Faulting
            // activity records itself.
            foreach (System.Workflow.ComponentModel.ActivityExecutionStatus e in Enum.GetValues(typeof(System.Workflow.ComponentModel.ActivityExecutionStatus)))
            {
                loc.ExecutionStatusEvents.Add(e);
            }
            actTrackPoint.MatchingLocations.Add(loc);
            profile.ActivityTrackPoints.Add(actTrackPoint);

            //
            // User tracking point(s)
            //
            System.Workflow.Runtime.Tracking.UserTrackPoint utrackPoint = new System.Workflow.Runtime.Tracking.UserTrackPoint();
            System.Workflow.Runtime.Tracking.UserTrackingLocation userLoc = new System.Workflow.Runtime.Tracking.UserTrackingLocation();
            userLoc.ActivityType = typeof(System.Workflow.ComponentModel.Activity);
            // Only user-tracking data of type UserActionTrackData, or a derived type, is
            // delivered, and the cast of UserData in Send relies on this.
            userLoc.ArgumentType = typeof(UserActionTrackData);
            userLoc.MatchDerivedArgumentTypes = true;
            userLoc.MatchDerivedActivityTypes = true;
            utrackPoint.MatchingLocations.Add(userLoc);
            profile.UserTrackPoints.Add(utrackPoint);

            return profile;
        }

    }


    /// <summary>
    /// Allows the knowledge of a multiple tracking channel at given id
    /// With a specific behaviour depending on inner values. For example a tracking channel can refereer for all other channels. 
    /// </summary>
    [Serializable]
    public class WorkflowTrackingChannel : System.Workflow.Runtime.Tracking.TrackingChannel
    {
        // When this instance attribute is true, tracking records of a child instance are also stored under its parent instance
        public static readonly string LOG_AS_PARENT = "LogAsParent";

        /// <summary>
        /// Is null only when the protected parameterless constructor is used, in which case Send
        /// records nothing.
        /// </summary>
        private System.Workflow.Runtime.Tracking.TrackingParameters parameters = null;

        protected WorkflowTrackingChannel() : base()
        {
        }

        public WorkflowTrackingChannel(System.Workflow.Runtime.Tracking.TrackingParameters parameters) : base()
        {
            this.parameters = parameters;
        }

        protected override void Send(System.Workflow.Runtime.Tracking.TrackingRecord record)
        {
            if (parameters == null) { return; }

            // By default, records go under the instance's own id.
            Guid trackingID = parameters.InstanceId;
            WorkflowInstanceData inst = WorkflowInstanceDataManager.Instance.GetInstance(parameters.InstanceId);
            if (inst != null)
            {
                // Records are redirected to the parent only when the instance is known, has a
                // parent, and its LogAsParent attribute equals True ignoring case.
                if (inst.ParentInstanceId != Guid.Empty && inst.Attributes.ContainsKey(LOG_AS_PARENT) &&
                    string.Compare(inst.Attributes[LOG_AS_PARENT], Boolean.TrueString, true) == 0)
                {
                    trackingID = inst.ParentInstanceId;
                }
            }

            //save all records exclusively for the current instance which might have another identifier
            if (record is System.Workflow.Runtime.Tracking.ActivityTrackingRecord &&
                    (record as System.Workflow.Runtime.Tracking.ActivityTrackingRecord).ExecutionStatus != System.Workflow.ComponentModel.ActivityExecutionStatus.Faulting)
            {
                Data.Workflow.WorkflowTrackingPersistence.Instance.Save(trackingID, record as System.Workflow.Runtime.Tracking.ActivityTrackingRecord);
                // When redirected, the record is also stored under the child's own id, so both
                // parent and child hold it.
                if (trackingID != parameters.InstanceId)
                    Data.Workflow.WorkflowTrackingPersistence.Instance.Save(parameters.InstanceId, record as System.Workflow.Runtime.Tracking.ActivityTrackingRecord);
            }
            else if (record is System.Workflow.Runtime.Tracking.UserTrackingRecord)
            {
                Data.Workflow.WorkflowTrackingPersistence.Instance.Save(trackingID, record as System.Workflow.Runtime.Tracking.UserTrackingRecord);
                if (trackingID != parameters.InstanceId)
                    Data.Workflow.WorkflowTrackingPersistence.Instance.Save(parameters.InstanceId, record as System.Workflow.Runtime.Tracking.UserTrackingRecord);
            }

            // The ancestor walk starts from trackingID, so a redirected record continues with the
            // parent's ancestors. For example, with child C, parent B and grandparent A, and
            // LogAsParent true on C, the record is saved under B and C, then under A.
            foreach (Guid g in Context(trackingID))
            {
                //save context for the instance - if one exists
                if (record is System.Workflow.Runtime.Tracking.ActivityTrackingRecord &&
                        (record as System.Workflow.Runtime.Tracking.ActivityTrackingRecord).ExecutionStatus != System.Workflow.ComponentModel.ActivityExecutionStatus.Faulting)
                {
                    (record as System.Workflow.Runtime.Tracking.ActivityTrackingRecord).QualifiedName = DateTime.Now.Ticks.ToString();
                    Data.Workflow.WorkflowTrackingPersistence.Instance.Save(g, record as System.Workflow.Runtime.Tracking.ActivityTrackingRecord);
                }
                else if (record is System.Workflow.Runtime.Tracking.UserTrackingRecord)
                {
                    UserActionTrackData data = (record as System.Workflow.Runtime.Tracking.UserTrackingRecord).UserData as UserActionTrackData;
                    // The user-data activity name is overwritten the same way before each ancestor
                    // save.
                    data.ActivityName = DateTime.Now.Ticks.ToString();
                    Data.Workflow.WorkflowTrackingPersistence.Instance.Save(g, record as System.Workflow.Runtime.Tracking.UserTrackingRecord);
                }
            }
        }

        /// <summary>
        /// Nothing is held per instance, so there is nothing to flush or release when the instance
        /// ends.
        /// </summary>
        protected override void InstanceCompletedOrTerminated()
        {
        }

        /// <summary>
        /// Find the chain of parent instances for a single instance
        /// </summary>
        /// <param name="instanceId"></param>
        private List<Guid> Context(Guid instanceId)
        {
            // Collects the ancestors of an instance, nearest first, without including the instance
            // itself. For example, C with parent B and B with parent A gives [B, A]. The walk
            // stops at an unknown instance or at one without a parent.
            List<Guid> contextual = new List<Guid>();

            WorkflowInstanceData context = WorkflowInstanceDataManager.Instance.GetInstance(instanceId);
            while (context != null && context.ParentInstanceId != Guid.Empty)
            {
                contextual.Add(context.ParentInstanceId);

                context = WorkflowInstanceDataManager.Instance.GetInstance(context.ParentInstanceId);
            }

            return contextual;
        }

        
    }

}

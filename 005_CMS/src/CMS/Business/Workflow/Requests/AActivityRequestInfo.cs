using System;
using CMS.Business.DataDriven;
using CMS.Business.User;
using CMS.Business.Util;
using CMS.Ui.Workflow.Activities;

namespace CMS.Business.Workflow.Requests
{
    /// <summary>
    /// Base class for the requests raised by workflow activities
    /// </summary>
    [Serializable]
    public abstract class AActivityRequestInfo : InfoBase, IActivityRequestInfo
    {
        #region Protected Member Variables

        /// <summary>
        /// Defaults describe a request that is not yet bound to an instance: empty instance id,
        /// string data, no broadcast and broadcast id -1.
        /// </summary>
        protected Guid instanceId = Guid.Empty;
        protected IDDInfoDescriptor sourceObject = null;
        protected IUserInfo userInfo = null;
        protected object data = string.Empty;
        protected IActivityRequestDataFactory dataFactory = null;
        protected bool broadcast = false;
        protected int broadcastId = -1;
        protected string activityRequestInvokerClassname = string.Empty;
        protected object result = null;

        #endregion

        #region ctor

        /// <summary>
        /// Initializes a new instance of the ActivityRequestInfo class
        /// </summary>
        public AActivityRequestInfo()
        {
            // Derived classes replace this factory whenever their data is not a plain string.
            dataFactory = ActivityRequestDataStringFactory.Instance;
        }

        /// <summary>
        /// Initializes a new instance of the ActivityRequestInfo class
        /// </summary>
        /// <param name="requestId">The ID of the request created by the user</param>
        /// <param name="name">The name of the action</param>
        public AActivityRequestInfo( int requestId, string name )
            : base( requestId, name )
        {
            dataFactory = ActivityRequestDataStringFactory.Instance;
        }

        /// <summary>
        /// Initializes a new instance of the ActivityRequestInfo class
        /// </summary>
        /// <param name="requestId">The ID of the request created by the user</param>
        /// <param name="name">The name of the action</param>
        /// <param name="instanceId">The id of the instance of the workflow generating the request</param>
        /// <param name="sourceObject">The subject of the request</param>
        /// <param name="userInfo">The user information from whose credentials to run the request</param>
        /// <param name="dataFactory">The factory that knows how to convert the data prior to putting it on the queue</param>
        public AActivityRequestInfo( int requestId, string name, Guid instanceId, IDDInfoDescriptor sourceObject, IUserInfo userInfo, IActivityRequestDataFactory dataFactory )
            : this( requestId, name )
        {
            // The factory passed in here replaces the string factory that the chained constructor
            // set.
            this.instanceId = instanceId;
            this.sourceObject = sourceObject;
            this.userInfo = userInfo;
            this.dataFactory = dataFactory;
        }

        /// <summary>
        /// Initializes a new instance of the AActivityRequestInfo class
        /// </summary>
        /// <param name="requestId">The ID of the request created by the user</param>
        /// <param name="name">The name of the action</param>
        /// <param name="instanceId">The id of the instance of the workflow generating the request</param>
        /// <param name="sourceObject">The subject of the request</param>
        /// <param name="broadcast">true if the result of the activity should be broadcast, false otherwise</param>
        /// <param name="broadcastId">The id of the broadcast branch the activity resides</param>
        /// <param name="userInfo">The user information from whose credentials to run the request</param>
        /// <param name="dataFactory">The factory that knows how to convert the data to and from the queue</param>
        public AActivityRequestInfo( int requestId, string name, Guid instanceId, IDDInfoDescriptor sourceObject, bool broadcast, int broadcastId, IUserInfo userInfo, IActivityRequestDataFactory dataFactory )
            : this( requestId, name, instanceId, sourceObject, userInfo, dataFactory )
        {
            this.broadcast = broadcast;
            this.broadcastId = broadcastId;
        }

        #endregion

        #region IActivityRequestInfo Members

        /// <summary>
        /// Gets or sets the id of the workflow that is handling this request
        /// </summary>
        public Guid WorkflowInstanceId
        {
            get { return instanceId; }
            set { instanceId = value; }
        }

        /// <summary>
        /// Gets or sets the source object
        /// </summary>
        public IDDInfoDescriptor SourceObject
        {
            set { sourceObject = value; }
            get { return sourceObject; }
        }

        /// <summary>
        /// Gets or sets the user whose credentials are to be used when performing the request
        /// </summary>
        public IUserInfo User
        {
            set { userInfo = value; }
            get { return userInfo; }
        }

        /// <summary>
        /// Gets or sets the data for the activity performed
        /// </summary>
        public virtual object Data
        {
            get { return data; }
            set { data = value; }
        }

        /// <summary>
        /// Gets or sets the activity Data factory used to convert the data to and from the queue
        /// </summary>
        public IActivityRequestDataFactory DataFactory
        {
            get { return dataFactory; }
            set { dataFactory = value; }
        }

        /// <summary>
        /// Gets or sets an indicator as to than the request if it is a broadcast message or not
        /// </summary>
        public bool Broadcast
        {
            get { return broadcast; }
            set { broadcast = value; }
        }

        /// <summary>
        /// Gets or sets the broadcast id for the request
        /// </summary>
        public int BroadcastId
        {
            get { return broadcastId; }
            set { broadcastId = value; }
        }

        /// <summary>
        /// Gets the activity request invoker for the activity request
        /// </summary>
        public virtual string ActivityRequestInvokerClassname
        {
            get { return activityRequestInvokerClassname; }
        }

        /// <summary>
        /// Gets the queue name that will be used to put the request on the queue
        /// Name should be defined in the following format requestname:instanceid
        /// </summary>
        public IComparable QueueName
        {
            // Example: request 12 raised by instance g gives "12:g", so each instance gets its own
            // queue name for the same request id.
            get { return string.Format( "{0}:{1}", ID, WorkflowInstanceId.ToString() ); }
        }

        /// <summary>
        /// Gets the result of the request performed by the activity invoker
        /// </summary>
        public virtual object Result
        {
            get { return result; }
            set { result = value; }
        }
    
        #endregion

        #region Overrides

        /// <summary>
        /// Determines if the object passed is the same as this object
        /// </summary>
        /// <param name="obj">The object to compare against</param>
        public override bool Equals(object obj)
        {
            IActivityRequestInfo a = obj as IActivityRequestInfo;
            if ( a == null )
            {
                return false;
            }
            // Identity is the request ID alone. Requests with the same ID from different instances
            // or types compare equal.
            return a.ID == id;
        }

        /// <summary>
        /// Gets the hashcode for this object
        /// </summary>
        /// <returns>the hash code for this object</returns>
        public override int GetHashCode()
        {
            // Hashes the same ID that Equals compares, so the two stay consistent in hashed
            // collections.
            return id.GetHashCode();
        }

        #endregion
    }
}

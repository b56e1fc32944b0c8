/*
 * Manages clients stored as data-driven entities: it creates, updates, deletes, merges and looks
 * them up, and keeps an in-memory dictionary of client descriptors (plus, when enabled, a cache of
 * full client infos) in step with the database. ComponentStartupPhase2 must run before the other
 * members. It resolves the client model, fills the descriptor dictionary through PrimeCache,
 * resolves the history, notification and user-client sessions, and may start the background queue
 * thread. Create, update and delete check role permissions, run pre hooks, persist, write a
 * history record, run post hooks and fire a notification. They also pass descriptor, dependency
 * and index work to _AsyncCommit, either inline or through queueData, which ProcessQueue drains.
 * Most lookups are answered from the descriptor dictionary, while counts, entity-to-client
 * mappings and QueryClientDescriptors go to SQL directly.
 */
namespace CMS.Business.DataDriven
{
    using System;
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.Common;
    using System.Data.SqlClient;
    using System.Diagnostics;
    using System.IO;
    using System.Linq;
    using System.Text;
    using System.Threading;
    using System.Threading.Tasks;
    using CMS.Business.Case;
    using CMS.Business.Client;
    using CMS.Business.Doc;
    using CMS.Business.Doc.Folder;
    using CMS.Business.Exceptions;
    using CMS.Business.Hooks;
    using CMS.Business.Notification;
    using CMS.Business.Plugin;
    using CMS.Business.Relations;
    using CMS.Business.Search;
    using CMS.Business.Security.Shared;
    using CMS.Business.User;
    using CMS.Business.Util;
    using CMS.Business.Workflow;
    using CMS.Cache;
    using CMS.Config;
    using CMS.Data;
    using CMS.Data.Archive;
    using CMS.Data.Client;
    using CMS.Data.Relations;
    using CMS.Data.User;
    using CMS.Data.Workflow;
    using CMS.Ui.DataDriven.Hooks;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Linq;

    /// <summary>
    /// The Data Driven Client Management Session
    /// </summary>
    public class ClientDataDrivenMgmtSession : ADataDrivenMgmtSession, IDataDrivenClientMgmtSessionExt, IDataDrivenClientMgmtSession
    {
        /// <summary>
        /// Condition name that IsActionAllowedForClient looks for in each alert's conditions array;
        /// it is compared with the condition's "name" ignoring case.
        /// </summary>
        public const string ClientStatus = "client.status";
        public const string MatterCreation = "matter.creation";
        public const string MatterCreationOnMatter = "Based on restrictions, a matter cannot be created in this client";

        /// <summary>
        /// These three collaborators are null until ComponentStartupPhase2 resolves them; create,
        /// update, delete and association removal dereference them without checks, so those
        /// operations need startup to have completed.
        /// </summary>
        protected ClientHistoryDataSession historyDataConnection = null;
        protected NotificationMgmtSession notificationConnection = null;
        protected UserClientMgmtSession userClientMgmtSession = null;

        /// <summary>
        /// Caches instances of client info for faster loading rates
        /// </summary>
        private InfoCache clientCache = null;

        /// <summary>
        /// Descriptors for all the Clients
        /// </summary>
        private Dictionary<int, IClientInfoDescriptor> clientDescDict = null;

        /// <summary>
        /// Guards access to the client descriptor dictionary
        /// </summary>
        private readonly object clientDescLock = new object();

        /// <summary>
        /// The Client data driven model
        /// </summary>
        private IDataDrivenModel clientModel = null;
        /// <summary>
        /// Set from the "enable.client.cache" setting during startup. When true, full client infos
        /// are stored in clientCache on create, update and GetClientByID, and GetClientByID strips
        /// a deep copy instead of asking persistence for fewer attributes. PrimeCache also takes
        /// this flag into account.
        /// </summary>
        private bool _cache = false;
        /// <summary>
        /// Created in ComponentStartupPhase2 and used only by _AsyncCommit, which records the
        /// dependency list of each saved client and later finds the dependent ids whose descriptor
        /// attributes must be cleared when the client changes or is deleted.
        /// </summary>
        private DataDrivenInfoDependencyPersistence dependencyPersistence = null;
        /// <summary>
        /// Queue for asynchronous updates to the descriptor properties, dependencies and notifications
        /// </summary>
        private ConcurrentDictionary<int, object[]> queueData = new ConcurrentDictionary<int, object[]>();

        /// <summary>
        /// The Asynchronous update/notification queue thread
        /// </summary>
        private Thread queueThread = null;

        /// <summary>
        /// Kill switch for the queue thread
        /// </summary>
        private bool processQueue = false;

        /// <summary>
        /// Used in the MergeClient operation to override the 'cms.enable.asynccommit.thread' config option
        /// so that it runs in a single thread sequentially as it updates cases and compacts database 
        /// tables (dd_manytomany)
        /// </summary>
        private bool overrideAsyncCommitThread = false;
        #region Permission Checker Class
        /// <summary>
        /// Lazily created by PermissionCheckerInstance under padlock and then kept for the life of
        /// the process. The settings file is read once, so later edits to it are not picked up
        /// until restart.
        /// </summary>
        private static PermissionChecker permissionCheckerInstance = null;
        private static readonly object padlock = new object();
        /// <summary>
        /// Holds the parsed alert settings used by IsActionAllowedForClient. The file is read in
        /// the constructor. If it does not exist, data stays null, and IsActionAllowedForClient
        /// then allows every action.
        /// </summary>
        public class PermissionChecker
        {
            public JObject data;
            public PermissionChecker()
            {
                // The path is relative to the application base directory, so the Config folder
                // must sit beside the running binaries, not in the working directory.
                string filePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Config\\AlertSettings.json");
                if (File.Exists(filePath))
                {
                    var jsonData = File.ReadAllText(filePath);
                    // JObject.Parse throws on malformed JSON. The exception leaves the constructor
                    // and PermissionCheckerInstance, and because the static field is assigned only
                    // after construction succeeds, the next access tries to load the file again.
                    data = JObject.Parse(jsonData);
                }
            }
        }
        #endregion

        /// <summary>
        /// Does no setup of its own; every field that matters is filled later by
        /// ComponentStartupPhase2.
        /// </summary>
        public ClientDataDrivenMgmtSession()
            : base()
        {
        }
        /// <summary>
        /// Primes the in memory cache with all client descriptors for faster ID and attribute look ups
        /// This is for various methods which must call the database regardless e.g. DeleteClient, MergeClient 
        /// </summary>
        protected void PrimeCache()
        {
            // Looks up the model by the literal name "client". A missing model throws, which
            // aborts startup because PrimeCache is called from ComponentStartupPhase2.
            IDataDrivenModel model = DDMdlCache.Instance.GetModel("client");
            if (model == null)
            {
                throw new CMS.Business.Exceptions.CMSException("Cannot prime client cache. Failed to lookup IDataDrivenClientModel");
            }
            // Two paths. Unless both cms.client.fullcache and the instance cache flag are on, only
            // descriptors are loaded, and the dictionary reference is replaced by the one the
            // persistence layer returns. Otherwise every non-deleted client is loaded in full and
            // added to the existing dictionary.
            bool fullCache = CMS.Config.CMSConfigurationSettings.GetConfigBoolean("cms.client.fullcache", false);
            if (!fullCache || !this._cache)
            {
                clientDescDict = ClientDataDrivenPersistence.Instance.FindAllDescriptorsForName(model);
            }
            else
            {
                // Loads every client row whose deleted column is 0. The fresh ConcurrentDictionary
                // is passed as the persistence layer's working map for this one query.
                List<IDataDrivenInfo> infos = DataDrivenEntityPersistence.Instance.FindAll(model, new List<DDQueryParameter>() { new DDQueryParameter("deleted", "0", " AND ", " = ") }, new ConcurrentDictionary<int, IInfo>());
                foreach (IDataDrivenInfo idInfo in infos)
                {
                    IClientInfo info = idInfo as IClientInfo;
                    // GetAssociatedClients resolves associates through clientDescDict, which this
                    // loop is still filling. An associate whose row comes later in the result is
                    // not yet present, so it is logged as missing and left out of this client's
                    // "toClient" associations.
                    List<IDDInfoDescriptor> associations = GetAssociatedClients(info.ID);
                    if ((associations != null) && (associations.Count > 0))
                    {
                        idInfo.SetAssocations("toClient", associations);
                    }
                    // In this branch fullCache is already true. Every loaded info therefore goes
                    // into clientCache, and an existing entry for the same client is removed first
                    // so the fresh copy replaces it.
                    if (fullCache)
                    {
                        if (clientCache.Contains(info))
                        {
                            clientCache.Remove(info);
                        }
                        clientCache.Add(info);
                    }
                    Guid uniqueID = EntityUtil.ParseClientUniqueId(info);
                    // Dictionary.Add throws on a duplicate ID, so this path relies on the
                    // dictionary being empty, as it is when called from ComponentStartupPhase2
                    // right after it is created.
                    clientDescDict.Add(idInfo.ID, new ClientInfoDescriptor(info, uniqueID));
                }
            }
        }
        #region ISession implementation

        /// <summary>
        /// Gets the name of the Management Session.
        /// </summary>
        /// <value>The name.</value>
        public override string Name
        {
            // Used as the prefix in the timing debug messages written by CreateClient,
            // UpdateClient, GetClientDescriptors and GetClientByID.
            get { return "DataDrivenClientMgmtSession"; }
        }

        /// <summary>
        /// Component startup phase 1
        /// </summary>
        /// <returns>Component start up success</returns>
        public override bool ComponentStartupPhase1()
        {
            // Phase 1 needs nothing; all initialisation is deferred to phase 2, where other
            // sessions and the model cache can be resolved.
            return true;
        }

        /// <summary>
        /// Component startup phase 2
        /// </summary>
        /// <returns>Component start up success</returns>
        public override bool ComponentStartupPhase2()
        {
            // Every later instance creation, query and attribute lookup in this class uses this
            // model. GetClientByID refreshes the field from DDMdlCache on each cache miss.
            this.clientModel = DDMdlCache.Instance.GetModel(KnownDataDrivenEntities.CLIENT);
            if (this.clientModel == null)
            {
                throw new CMS.Business.Exceptions.CMSException("Cannot make IClientInfo. Failed to lookup IDataDrivenClientModel");
            }

            //Make sure the client model supports DD roles so we identify the created and modified date attributes
            string[] requiredRoles = new string[] { ClientAttributeRoles.CREATED_DATE, ClientAttributeRoles.MODIFIED_DATE };
            // Stops at the first missing role. CreateClient and UpdateClient set both date
            // attributes through these roles without null checks, so startup refuses to continue
            // unless the model defines them.
            foreach (string requiredRole in requiredRoles)
            {
                if (!this.clientModel.AttributeRoles.ContainsKey(requiredRole))
                {
                    throw new CMS.Business.Exceptions.CMSException(string.Format("DataDrivenClientMgmtSession cannot start as the Client Model is missing the required role {0}", requiredRole));
                }
            }

            // Runs against the model before PrimeCache, so the descriptors built below reflect
            // data after the upgrader has finished.
            ClientCreatedModifiedDateUpgrader upgrader = new ClientCreatedModifiedDateUpgrader();
            upgrader.Run(this.clientModel);

            // The flag is reset and then read with false as the default, so a missing
            // "enable.client.cache" setting leaves caching off.
            this._cache = false;
            this._cache = CMSConfigurationSettings.GetConfigBoolean("enable.client.cache", _cache);
            this.clientCache = InfoCache.GetCache(typeof(IClientInfo));
            // Starts empty. PrimeCache then either replaces it with the persistence layer's
            // dictionary or adds every client to it.
            this.clientDescDict = new Dictionary<int, IClientInfoDescriptor>();
            this.PrimeCache();

            // Each collaborator is checked after the cache is primed. A null result is logged and
            // thrown as CMSException, which fails startup.
            this.historyDataConnection = ClientHistoryDataSession.Instance;
            if (this.historyDataConnection == null)
            {
                CMSLogger.Logger.Error("ClientMgmtSession: The Client History Data Connection is null.");
                throw new CMSException("Failed to create DataDrivenClientMgmtSession : The Client History Data Connection is null.");
            }

            this.notificationConnection = (NotificationMgmtSession)SessionResolver.Resolve(typeof(NotificationMgmtSession), "NotificationMgmtSession");
            if (this.notificationConnection == null)
            {
                CMSLogger.Logger.Error("ClientMgmtSession: The Notification Connection is null.");
                throw new CMSException("Failed to create DataDrivenClientMgmtSession : The Notification Connection is null.");
            }

            this.userClientMgmtSession = (UserClientMgmtSession)SessionResolver.Resolve(typeof(UserClientMgmtSession), "UserClientMgmtSession");
            if (this.userClientMgmtSession == null)
            {
                CMSLogger.Logger.Error("ClientMgmtSession: The User Client Mgmt Session is null.");
                throw new CMSException("Failed to create DataDrivenClientMgmtSession : The User Client Mgmt Sessio is null.");
            }

            this.dependencyPersistence = new DataDrivenInfoDependencyPersistence();

            DDMdlCache instance = DDMdlCache.Instance;

            // Starts the queue thread only when asynchronous commits are enabled. Otherwise
            // queueThread stays null, the create, update and delete paths call _AsyncCommit
            // inline, and ComponentShutdown has nothing to stop.
            if (CMSConfigurationSettings.GetConfigBoolean(EntityUtil.ASYNC_ON_THREAD_CONFIG, EntityUtil.ASYNC_ON_THREAD_CONFIG_DEFAULT))
            {
                this.queueThread = new Thread(new ThreadStart(this.ProcessQueue));
                // A background thread does not keep the process alive at exit. The lowest priority
                // lets request threads run ahead of descriptor and index maintenance.
                this.queueThread.IsBackground = true;
                this.queueThread.Priority = ThreadPriority.Lowest;
                // The flag is set before Start so that the loop in ProcessQueue sees true on its
                // first check and does not exit at once.
                this.processQueue = true;
                this.queueThread.Start();
            }

            return true;
        }

        /// <summary>
        /// Component shutdown
        /// </summary>
        /// <returns>Component shutdown success</returns>
        public override bool ComponentShutdown()
        {
            // Only acts when the thread was started and is still running. It polls until the queue
            // is empty, then clears the loop flag and aborts the thread.
            if ((this.queueThread != null) && (this.processQueue))
            {
                // Waits for an empty queue, not for the item in progress. Operations that keep
                // adding entries extend the wait, and each pass sleeps
                // ASYNC_ON_THREAD_QUEUE_SHUTDOWN_WAIT before checking again.
                while (this.queueData.Count != 0)
                {
                    DataDrivenLogUtil.Debug(string.Format("Waiting on ClientDataDrivenMgmtSession Asynchronous update queue to complete {0} items", this.queueData.Count));
                    Thread.Sleep(EntityUtil.ASYNC_ON_THREAD_QUEUE_SHUTDOWN_WAIT);
                }
                this.processQueue = false;
                this.queueThread.Abort();
            }

            return true;
        }

        /// <summary>
        ///  Info sent to starting server
        /// </summary>
        /// <returns>Component information</returns>
        public override Dictionary<string, string> GetComponentInfo()
        {
            try
            {
                Dictionary<string, string> infoList = new Dictionary<string, string>();
                // If startup has not run, clientCache or clientDescDict is null. The resulting
                // exception is logged and an empty dictionary is returned instead of the counts.
                infoList.Add("Client cache count", this.clientCache.Keys.Count.ToString());
                infoList.Add("Client descriptor Ddctionary cache count", this.clientDescDict.Keys.Count.ToString());
                return infoList;
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
                return new Dictionary<string, string>(0);
            }
        }
        #endregion
        #region IDataDrivenClientMgmtSession Implementation

        /// <summary>
        /// Gets the client Id which is attached to the given entity
        /// </summary>
        /// <param name="entityId">The entity id</param>
        /// <returns>the client id or -1 if not found</returns>
        public int GetClientIdForEntity(int entityId)
        {
            using (SqlConnection con = ConnectionManager.GetInstance().MakeSqlConnection())
            {
                // Joins dd_client to the entity through dd_manytomany, where the link row's fkid
                // equals the client's fk_entities value and its pkid is the entity id. Only
                // clients whose deleted column is 0 are matched.
                using (SqlCommand cmd = new SqlCommand("select dd_client.id from dd_client\r\n                    inner join dd_manytomany on dd_manytomany.fkid = dd_client.fk_entities\r\n                    inner join dd_entity on dd_entity.id = dd_manytomany.pkid\r\n                    where dd_entity.id = @entityId and deleted=0", con))
                {
                    cmd.Parameters.AddWithValue("@entityId", entityId);                    cmd.Connection.Open();
                    using (SqlDataReader reader = cmd.ExecuteReader())
                    {
                        // The return inside the loop means only the first row is used. When
                        // several clients link to the same entity, which one comes back depends on
                        // the row order SQL Server returns, since no ORDER BY is given.
                        while (reader.Read())
                        {
                            return (System.Int32)reader[0];
                        }
                    }
                }
            }

            // Reached when no non-deleted client is linked to the entity. -1 is the value callers
            // must test for.
            return -1;
        }

        /// <summary>
        /// Gets the client IDs which is attached to the given entity (since merges the dd_manytomany can retain multiple references)
        /// </summary>
        /// <param name="entityId">The entity id</param>
        /// <returns>the client ids attached to the entity</returns>
        public System.Collections.Generic.List<int> GetClientIdsForEntity(int entityId)
        {
            // Same join as GetClientIdForEntity, but every matching client id is collected. An
            // entity with no linked client yields an empty list, not null.
            System.Collections.Generic.List<int> ids = new System.Collections.Generic.List<int>();
            using (SqlConnection con = ConnectionManager.GetInstance().MakeSqlConnection())
            {
                using (SqlCommand cmd = new SqlCommand("select dd_client.id from dd_client\r\n                    inner join dd_manytomany on dd_manytomany.fkid = dd_client.fk_entities\r\n                    inner join dd_entity on dd_entity.id = dd_manytomany.pkid\r\n                    where dd_entity.id = @entityId and deleted=0", con))
                {
                    cmd.Parameters.AddWithValue("@entityId", entityId);                    cmd.Connection.Open();
                    using (SqlDataReader reader = cmd.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            ids.Add((System.Int32)reader[0]);
                        }
                    }
                }
            }

            return ids;
        }

        /// <summary>
        /// Gets the client Id for the giving case ID
        /// </summary>
        /// <param name="caseId">Case ID</param>
        /// <returns>Client ID</returns>
        public int GetClientIdForCase(int caseId)
        {
            using (SqlConnection con = ConnectionManager.GetInstance().MakeSqlConnection())
            {
                // Reads the client id straight from the CASES table, bypassing the descriptor
                // dictionary. A missing case returns -1, while a NULL clientId column would fail
                // the Int32 cast with an exception.
                using (SqlCommand cmd = new SqlCommand("select clientId from CASES where id = @caseId", con))
                {
                    cmd.Parameters.AddWithValue("@caseId", caseId);
                    cmd.Connection.Open();
                    using (SqlDataReader reader = cmd.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            return (System.Int32)reader[0];
                        }
                    }
                }
            }

            return -1;
        }

        /// <summary>
        /// Get the number of clients on the server which are active
        /// </summary>
        public int ActiveClientCount
        {
            get
            {
                try
                {
                    // Counts rows with closed=0 and deleted=0 directly in SQL. Any failure is
                    // logged and reported as 0, so a result of 0 does not distinguish an error
                    // from no active clients.
                    using (SqlConnection connection = ConnectionManager.NewConnection)
                    {
                        using (SqlCommand command = new SqlCommand("select count(*) from dd_client where closed=0 and deleted=0", connection))
                        {
                            command.Connection.Open();

                            SqlDataReader reader = command.ExecuteReader();
                            // count(*) always yields one row; the Read check just guards the cast.
                            int count = reader.Read() ? (int)reader[0] : 0;

                            reader.Close();
                            command.Connection.Close();

                            return count;
                        }
                    }
                }
                catch (Exception e)
                {
                    CMSLogger.Logger.Error(e);
                    return 0;
                }
            }
        }
        /// <summary>
        /// Gets the number of Inactive Clients
        /// </summary>
        public int InactiveClientCount
        {
            get
            {
                try
                {
                    using (SqlConnection connection = ConnectionManager.NewConnection)
                    {
                        // Same as ActiveClientCount but with closed=1, so archived clients that
                        // are not deleted are counted. Errors are likewise reported as 0.
                        using (SqlCommand command = new SqlCommand("select count(*) from dd_client where closed=1 and deleted=0", connection))
                        {
                            command.Connection.Open();

                            SqlDataReader reader = command.ExecuteReader();
                            int count = reader.Read() ? (int)reader[0] : 0;

                            reader.Close();
                            command.Connection.Close();

                            return count;
                        }
                    }
                }
                catch (Exception e)
                {
                    CMSLogger.Logger.Error(e);
                    return 0;
                }
            }
        }

        /// <summary>
        /// Make an instance of <see cref="IClientInfo"/> that is plugged into this data driven implementation plugin
        /// </summary>
        /// <returns>The client data driven <see cref="IClientInfo"/> instance.</returns>
        public IClientInfo MakeClientInstance()
        {
            // Builds an empty client from the model cached at startup. The as-cast returns null if
            // the model's instance type does not implement IClientInfo.
            return DDMdlCache.Instance.MakeInstance(this.clientModel, true) as IClientInfo;
        }

        /// <summary>
        /// Overload for creating a client
        /// </summary>
        /// <param name="clientInfo">the client info to be created</param>
        /// <param name="clientId">the out client id</param>
        /// <param name="timestamp">the out timestamp</param>
        /// <returns>true if successfully created</returns>
        public bool CreateClient(IClientInfo clientInfo, out int clientId, out long timestamp)
        {
            // The out values are preset so that a false return leaves callers with INVALID_ID and
            // the minimum timestamp ticks. If the create throws, the caller never reads them.
            clientId = InfoBase.INVALID_ID;
            timestamp = DateTimeUtil.MIN_VALUE.Ticks;
            // The acting user is resolved from the current logon context, so this overload needs a
            // logged-on user whose id resolves to a user record.
            if (this.CreateClient(ref clientInfo, UserMgmtSingleton.Session.GetUserByID(UserLogonContextHelper.LogonContext.UserId)) == false)
            {
                return false;
            }

            clientId = clientInfo.ID;
            IDataDrivenAttribute attribute = EntityUtil.GetAttribute("timestamp", clientInfo);
            // Uses the persisted "timestamp" attribute when it holds a long. Otherwise it falls
            // back to the current local time's ticks, so a model without that attribute gets a
            // timestamp taken now rather than the stored one.
            timestamp = (attribute != null) && (attribute.Value is long) ? (long)attribute.Value : DateTime.Now.Ticks;

            return true;
        }

        /// <summary>
        /// Overload that returns the client created
        /// </summary>
        /// <param name="clientInfo">the client info to be created</param>
        /// <param name="savedClientInfo">the created client</param>
        /// <returns>true if successfully created</returns>
        public bool CreateClient(IClientInfo clientInfo, out IClientInfo savedClientInfo)
        {
            savedClientInfo = null;
            if (!this.CreateClient(ref clientInfo, UserMgmtSingleton.Session.GetUserByID(UserLogonContextHelper.LogonContext.UserId)))
            {
                return false;
            }

            savedClientInfo = clientInfo;

            return true;
        }

        public static PermissionChecker PermissionCheckerInstance
        {
            get
            {
                // Every access takes the lock, even after creation. That keeps two threads from
                // each constructing a checker and reading the file twice.
                lock (padlock)
                {
                    if (permissionCheckerInstance == null)
                    {
                        permissionCheckerInstance = new PermissionChecker();
                    }
                    return permissionCheckerInstance;
                }
            }
        }

        /// <summary>
        /// This method will check whether above given proceding conditions.
        /// 1. clientStatus is empty, then returns a default true value.
        /// 2. get list of client status and restrictions from restriction setting file.
        /// 3. check whether given status is there or not. If not, then returns default true value.
        /// 5. Check whether there is a given action in restriction setting. If yes, then returns its value.
        /// 6. If no, then returns default true value.
	    /// </summary>
        public bool IsActionAllowedForClient(string clientStatus, string actionName)
        {
            bool isAvailable;
            // A missing settings file or an empty status skips the search and allows the action.
            // The JSON must otherwise hold an "alerts" array whose entries have "conditions" and
            // "restrictions" arrays; a missing key makes the indexer return null and the
            // enumeration below throws.
            if (!(PermissionCheckerInstance.data == null) && !string.IsNullOrEmpty(clientStatus))
            {
                foreach (var alerts in PermissionCheckerInstance.data["alerts"])
                {
                    // Matches ignore case. Example: for alerts
                    // [{conditions:[{name:"client.status",settingvalue:"Closed"}],
                    // restrictions:[{name:"matter.creation",settingvalue:"false"}]}], status
                    // "closed" with action "Matter.Creation" matches this alert and returns false.
                    var conditions = alerts["conditions"].Where(c => c["name"].ToString().Equals(ClientStatus, StringComparison.OrdinalIgnoreCase) && c["settingvalue"].ToString().Equals(clientStatus, StringComparison.OrdinalIgnoreCase));
                    if (conditions.Any())
                    {
                        // An alert whose conditions match but which has no restriction for this
                        // action is passed over, and the search continues with the next alert. The
                        // first alert that has both a matching condition and a matching
                        // restriction decides.
                        var restrictions = alerts["restrictions"].Where(r => r["name"].ToString().Equals(actionName, StringComparison.OrdinalIgnoreCase));
                        if (restrictions.Any())
                        {
                            // Only the first matching restriction counts. Any settingvalue other
                            // than "true", ignoring case, such as "yes" or "1", denies the action.
                            isAvailable = restrictions.First()["settingvalue"].ToString().Equals("true", StringComparison.OrdinalIgnoreCase);
                            return isAvailable;
                        }
                    }
                }
            }
            // Falls through to allow when no alert matches both the status and the action.
            return true;
        }

        /// <summary>
        /// Creates a client
        /// </summary>
        /// <param name="clientInfo">The client info to be created</param>
        /// <param name="userInfo">The user who is creating</param>
        /// <returns>True if client successfully created</returns>
        public bool CreateClient(ref IClientInfo clientInfo, IUserInfo userInfo)
        {
            DataDrivenLogUtil.Debug("Client Create", clientInfo);

            // Both arguments are required. Unlike DeleteClient and UpdateClient, which return
            // false for a null user, a null user throws here as well.
            if (clientInfo == null)
            {
                CMSLogger.Logger.Warn("ClientDataDrivenMgmtSession: A Valid Client must be supplied for a Create.");
                throw new System.ArgumentNullException();
            }

            if (userInfo == null)
            {
                CMSLogger.Logger.Warn("ClientDataDrivenMgmtSession: A Valid User Info must be supplied for a Create.");
                throw new System.ArgumentNullException();
            }

            // Runs until the finally block, so the elapsed time is logged for successful, failed
            // and thrown creates alike.
            Stopwatch sw = Stopwatch.StartNew();
            try
            {
                UserLogonContext userLogonContext = CMS.Business.Security.Shared.UserLogonContextHelper.LogonContext;
                // The catch blocks below rethrow NotAuthorizedException after only a debug log,
                // and rethrow every other exception after an error log, so callers see failures as
                // exceptions rather than a false result.
                CMS.Business.Security.Shared.RoleController.Instance.Check("Clients", new string[] { "CREATE" }, userLogonContext.UserId);

                // Called before the reference and date attributes are assigned below.
                clientInfo.RegisterForChanges();

                // A reference is generated only when none was supplied and a reference plugin is
                // installed. Without a plugin, an empty reference is persisted as it is.
                if (string.IsNullOrEmpty(clientInfo.Reference) && ClientReferencePluginManager.Instance.HasPlugin)
                {
                    clientInfo.Reference = ClientReferencePluginManager.Instance.Plugin.NextReference(clientInfo);
                }

                /// Check for Pre Hooks
                if (!DDHooksHelper.RunPreCreateHooks(clientInfo, userInfo, typeof(IDDServerCrudHook)))
                {
                    // A failing pre hook stops the create before anything is written. At this
                    // point clientInfo.ID still holds whatever the unsaved instance carries.
                    CMSLogger.Logger.ErrorFormat("CreateClient: pre hooks failed for client {0}", clientInfo.ID);
                    return false;
                }

                // One timestamp is used for both roles, so a new client's created and modified
                // dates are equal. Startup guarantees the model defines both roles.
                DateTime now = DateTime.UtcNow;
                EntityUtil.GetAttribute(ClientAttributeRoles.CREATED_DATE, clientInfo).Value = now;
                EntityUtil.GetAttribute(ClientAttributeRoles.MODIFIED_DATE, clientInfo).Value = now;

                IDataDrivenInfo info = clientInfo;
                // Persistence may return a different object through the ref argument; it is copied
                // back so that clientInfo carries the newly assigned ID for every later step.
                if (!DataDrivenEntityPersistence.Instance.Create(clientInfo.Model, ref info))
                {
                    CMSLogger.Logger.Error("Failed to persist the client to the database");
                    return false;
                }
                // If the persisted object is not an IClientInfo, clientInfo becomes null and the
                // following steps throw, which the general catch logs and rethrows.
                clientInfo = info as IClientInfo;

                // Archive folders are created by default; setting cms.client.create.folders to
                // false skips this step.
                if (CMSConfigurationSettings.GetConfigBoolean("cms.client.create.folders", true))
                {
                    ArchiveFolderUtil.Instance.CreateNew(clientInfo.ID, clientInfo.Model);
                }

                // Must be the last database keyed transaction before we start updating in memory
                ClientClientDataSession.Instance.Create(clientInfo);

                if (_cache)
                {
                    clientCache.Add(clientInfo);
                }

                // The unique ID is read from the saved client's data and stored in its descriptor.
                Guid clientUniqueID = EntityUtil.ParseClientUniqueId(clientInfo);

                IClientInfoDescriptor clientDescriptor = new ClientInfoDescriptor(clientInfo, clientUniqueID);
                lock (this.clientDescLock)
                {
                    // Dictionary.Add throws if the ID is already present, and that surfaces
                    // through the general catch after the row has been persisted.
                    clientDescDict.Add(clientInfo.ID, clientDescriptor);
                }

                // The history record is written with the descriptor's ID, which comes from the
                // saved client.
                IClientHistoryInfo historyInfo = new ClientHistoryInfo(ClientHistoryInfo.Operations.CREATED);
                historyInfo.ClientId = clientDescriptor.ID;
                historyInfo.UserId = userInfo.ID;
                historyDataConnection.Create(historyInfo);
                
                // Must be the last database keyed transaction before we start updating in memory (asynchronously)
                DataDrivenEntityPersistence.Instance.SaveDescriptorAttributes(clientInfo, EntityUtil.GetDescriptorAttributes(clientInfo));

                // A failing post hook returns false after the client has been persisted and added
                // to the cache and descriptor dictionary. The commit handoff and the notification
                // are skipped in that case.
                if (!DDHooksHelper.RunPostCreateHooks(clientInfo, userInfo, typeof(IDDServerCrudHook)))
                {
                    CMSLogger.Logger.Warn(string.Format("CreateClient: post hooks failed for client {0}", clientInfo.ID));
                    return false;
                }
                // The array layout of info, user and operation is what _AsyncCommit unpacks by
                // position, so all three entries must keep this order.
                object commitData = new object[] { clientInfo, userInfo, NotificationType.CREATE };
                // Runs inline during a merge or when asynchronous commits are disabled. Otherwise
                // the payload is queued under the client's ID, which means a newer create, update
                // or delete for the same client replaces one still waiting. For example, a create
                // followed by a quick update leaves only the UPDATE payload to be processed.
                if (overrideAsyncCommitThread || !CMSConfigurationSettings.GetConfigBoolean(EntityUtil.ASYNC_ON_THREAD_CONFIG, EntityUtil.ASYNC_ON_THREAD_CONFIG_DEFAULT))
                {
                    this._AsyncCommit(commitData);
                }
                else //add to queue
                {
                    this.queueData[clientInfo.ID] = (object[])commitData;
                }

                // Fired after the handoff. When the payload was queued, listeners may receive this
                // before ProcessQueue has saved the descriptor attributes and dependencies.
                this.notificationConnection.Fire(new ObjectEventArgs(NotificationClass.CLIENT, NotificationType.CREATE, clientDescriptor, userInfo.ID));

                return true;
            }
            catch (NotAuthorizedException)
            {
                DataDrivenLogUtil.Debug(" Failed due to not authorised", clientInfo);
                throw;

            }
            catch (Exception e)
            {

                CMSLogger.Logger.Error("ClientDataDrivenMgmtSession : Failed to create the client", e);
                throw;

            }
            finally
            {
                sw.Stop();
                DataDrivenLogUtil.Debug(string.Format("{0}.CreateClient in {1}", this.Name, sw.Elapsed), clientInfo);
            }
        }

        /// <summary>
        /// Deletes the provided ClientInfo object.
        /// </summary>
        /// <param name="clientInfo">The client to be deleted.</param>
        /// <param name="userInfo">The user performing the delete</param>
        /// <returns>True if successful; otherwise false.</returns>
        public bool DeleteClient(IClientInfo clientInfo, IUserInfo userInfo)
        {
            // Logs entry before validation, so a null client is logged here just before the
            // ArgumentNullException.
            DataDrivenLogUtil.Debug("Client Delete", clientInfo);

            if (clientInfo == null)
            {
                CMSLogger.Logger.Warn("ClientDataDrivenMgmtSession: A Valid Client must be supplied for a Delete.");
                throw new System.ArgumentNullException();
            }

            if (userInfo == null)
            {
                CMSLogger.Logger.Warn("ClientDataDrivenMgmtSession: A Valid User Info must be supplied for a Delete.");
                // A missing user returns false rather than throwing, unlike a missing client.
                return false;
            }

            try
            {
                UserLogonContext userLogonContext = CMS.Business.Security.Shared.UserLogonContextHelper.LogonContext;
                CMS.Business.Security.Shared.RoleController.Instance.Check("Clients", new string[] { "DELETE" }, userLogonContext.UserId);

                ///Pre Delete Hook
                if (!DDHooksHelper.RunPreDeleteHooks(clientInfo, userInfo, typeof(IDDServerCrudHook)))
                {
                    CMSLogger.Logger.Warn(string.Format("DeleteClient: pre hooks failed for client {0}", clientInfo.ID));
                    return false;
                }

                // The entity row is deleted first. Everything that follows tidies up associations,
                // caches, history and user links for a client that no longer exists in the data
                // store.
                DataDrivenEntityPersistence.Instance.Delete(clientInfo.Model, clientInfo);

                // Must run before DeleteWhereAssociate. RemoveAssociations finds the parents of
                // this client through the client-client rows, and those rows are removed on the
                // next two lines.
                RemoveAssociations(clientInfo, userInfo);
                ClientClientDataSession.Instance.DeleteWhereParent(clientInfo.ID);
                ClientClientDataSession.Instance.DeleteWhereAssociate(clientInfo.ID);

                // The DELETE payload is handed over before the in-memory dictionaries are updated.
                // When queued, it replaces any create or update still waiting for this client.
                object commitData = new object[] { clientInfo, userInfo, NotificationType.DELETE };
                if (overrideAsyncCommitThread || !CMSConfigurationSettings.GetConfigBoolean(EntityUtil.ASYNC_ON_THREAD_CONFIG, EntityUtil.ASYNC_ON_THREAD_CONFIG_DEFAULT))
                {
                    this._AsyncCommit(commitData);
                }
                else //add to queue
                {
                    this.queueData[clientInfo.ID] = (object[])commitData;
                }

                // Removed from clientCache whether or not caching is enabled. Removing an absent
                // entry is left to the cache's own behaviour.
                this.clientCache.Remove(clientInfo);

                IClientInfoDescriptor clientDescriptor;
                lock (this.clientDescLock)
                {
                    // The indexer throws KeyNotFoundException for an ID the dictionary does not
                    // hold. That reaches the general catch after the database delete has already
                    // happened. The descriptor is captured before removal so the notification
                    // below can carry it.
                    clientDescriptor = this.clientDescDict[clientInfo.ID];
                    this.clientDescDict.Remove(clientInfo.ID);
                }

                IClientHistoryInfo historyInfo = new ClientHistoryInfo(ClientHistoryInfo.Operations.DELETED);
                historyInfo.ClientId = clientInfo.ID;
                historyInfo.UserId = userInfo.ID;
                this.historyDataConnection.Create(historyInfo);

                // Removes every user-to-client link for the deleted client after the history
                // record has been written.
                this.userClientMgmtSession.DeleteAllForClient(clientInfo.ID);

                /// Post Delete Hook should always go last after all delete logic.
                if (!DDHooksHelper.RunPostDeleteHooks(clientInfo, userInfo, typeof(IDDServerCrudHook)))
                {
                    CMSLogger.Logger.Warn(string.Format("DeleteClient: post hooks failed for client {0}", clientInfo.ID));
                    return false;
                }

                // The notification carries the descriptor captured before removal, since the
                // dictionary no longer holds it.
                this.notificationConnection.Fire(new ObjectEventArgs(NotificationClass.CLIENT, NotificationType.DELETE, clientDescriptor, userInfo.ID));

                DataDrivenLogUtil.Debug("    Client Deleted", clientInfo);

                return true;
            }
            catch (NotAuthorizedException)
            {
                DataDrivenLogUtil.Debug("    Delete Failed due to not authorised", clientInfo);
                throw;

            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error("Failed to delete client", e);
                throw;
            }
        }

        /// <summary>
        /// This overload returns the updated client
        /// </summary>
        /// <param name="clientInfo">The client to be updated</param>
        /// <returns>The updated client</returns>
        public bool UpdateClient(IClientInfo clientInfo, out IClientInfo savedClientInfo)
        {
            DataDrivenLogUtil.Debug("Client Update(b)", clientInfo);

            // Preset to null so that callers see null on a false return. On success it receives
            // the possibly replaced object that the ref overload returns.
            savedClientInfo = null;
            // Resolves the acting user from the logon context, as the create overloads do.
            if (!this.UpdateClient(ref clientInfo, UserMgmtSingleton.Session.GetUserByID(UserLogonContextHelper.LogonContext.UserId)))
            {
                DataDrivenLogUtil.Debug("    Client Update Failure (b)", clientInfo);
                return false;
            }

            savedClientInfo = clientInfo;
            DataDrivenLogUtil.Debug("    Client Update Success(b)", clientInfo);

            return true;
        }

        /// <summary>
        /// Updates the provided IClientInfo object.
        /// </summary>
        /// <param name="clientInfo">The client to be updated.</param>
        /// <param name="userInfo">The user performing the update</param>
        /// <returns>True if successful; otherwise false.</returns>
        public bool UpdateClient(ref IClientInfo clientInfo, IUserInfo userInfo)
        {
            DataDrivenLogUtil.Debug("Client Update", clientInfo);
            if (clientInfo == null)
            {
                CMSLogger.Logger.Warn("ClientDataDrivenMgmtSession: A Valid Client must be supplied for an update.");
                throw new System.ArgumentNullException();
            }

            // A null user returns false without touching the database, while a null client throws.
            if (userInfo == null)
            {
                CMSLogger.Logger.Warn("ClientDataDrivenMgmtSession: A Valid User Info must be supplied for an update.");
                return false;
            }

            Stopwatch sw = Stopwatch.StartNew();
            // Reads the stored closed flag before anything changes and compares it with the
            // incoming one. For example, stored open and incoming Closed=true marks an archive,
            // and the reverse marks a reactivation. This read sits outside the try, so a failure
            // here is neither logged by the catch nor timed.
            bool wasArchived = ClientDataDrivenPersistence.Instance.IsClosed(clientInfo.ID);
            bool isNowArchived = wasArchived == false && clientInfo.Closed == true;
            bool isNowReactivated = wasArchived == true && clientInfo.Closed == false;
            try
            {
                int infoId = clientInfo.ID;

                UserLogonContext userLogonContext = CMS.Business.Security.Shared.UserLogonContextHelper.LogonContext;
                CMS.Business.Security.Shared.RoleController.Instance.Check("Clients", new string[] { "UPDATE" }, userLogonContext.UserId);

                // Called before the dirty-attribute scan and the modified-date assignment below.
                clientInfo.RegisterForChanges();

                /// Pre Hooks
                if (!DDHooksHelper.RunPreUpdateHooks(clientInfo, userInfo, typeof(IDDServerCrudHook)))
                {
                    CMSLogger.Logger.Warn(string.Format("UpdateClient: pre hooks failed for client {0}", clientInfo.ID));
                    return false;
                }

                //Must occur after Pre Hooks
                if (isNowArchived)
                {
                    // The archive date attribute's name comes from cms.archived.date.attribute,
                    // with "archiveddate" as the default. If the model lacks it, the date step is
                    // skipped but archive hooks still run.
                    IDataDrivenAttribute dateArchived = EntityUtil.GetAttribute(CMSConfigurationSettings.GetConfigString("cms.archived.date.attribute", "archiveddate"), clientInfo);
                    if (dateArchived != null)
                    {
                        DateTime valDateTimeArchived = dateArchived.Value is DateTime ? (DateTime)dateArchived.Value : DateTimeUtil.MIN_VALUE;
                        // A supplied date is kept only when it is later than the minimum value and
                        // the attribute has a UI control class name. Otherwise the current UTC
                        // time is stored. For example, an attribute with no UiControl is always
                        // stamped with now.
                        if (valDateTimeArchived <= DateTimeUtil.MIN_VALUE || dateArchived.Model.UiControl == null || string.IsNullOrWhiteSpace(dateArchived.Model.UiControl.ClassName))
                        {
                            valDateTimeArchived = DateTimeUtil.CurrentUtcTime;
                        }

                        dateArchived.Value = valDateTimeArchived;
                    }

                    /// Check for Pre Hooks
                    if (!DDHooksHelper.RunPreArchiveHooks(clientInfo, userInfo, typeof(IDDServerCrudHook)))
                    {
                        CMSLogger.Logger.Warn(string.Format("UpdateClient: pre archived hooks failed for client {0}", clientInfo.ID));
                        return false;
                    }
                }

                if (isNowReactivated)
                {
                    /// Check for Pre Hooks
                    if (!DDHooksHelper.RunPreReactivateHooks(clientInfo, userInfo, typeof(IDDServerCrudHook)))
                    {
                        CMSLogger.Logger.Warn(string.Format("UpdateClient: pre reactivate hooks failed for client {0}", clientInfo.ID));
                        return false;
                    }
                }

                StringBuilder updateSummary = new StringBuilder();
                List<string> changedAttributes = new List<string>();

                // The oe.timestamp role attribute, when the model has one, is listed as changed on
                // every update even if it is not dirty. Only the change list passed to
                // SourceObjectRegistry is affected, not the summary text.
                IDataDrivenAttribute oeTimestampAttribute = EntityUtil.GetAttributeByRole("oe.timestamp", clientInfo);
                if (oeTimestampAttribute != null)
                {
                    changedAttributes.Add(oeTimestampAttribute.Model.Name);
                }

                //Update client and entity attributes
                IDataDrivenAttribute entityAttribute = EntityUtil.GetAggregatedEntityAttribute(clientInfo);
                // Takes the aggregated entity either as a direct value or as the first element of
                // a one-to-many collection. It is null when there is no such attribute, the value
                // has another type, or the collection is empty.
                IDataDrivenInfo entityInfo = entityAttribute != null && entityAttribute.Value is IDataDrivenInfo
                    ? entityAttribute.Value as IDataDrivenInfo
                    : entityAttribute != null && entityAttribute.Value is OneToManyCollection && (entityAttribute.Value as OneToManyCollection).Count > 0
                        ? (entityAttribute.Value as OneToManyCollection)[0]
                        : null;

                // Scans the client and then its entity. The aggregate attribute itself is skipped
                // so the entity is summarised by its own dirty attributes and not as a whole
                // object.
                List<IDataDrivenInfo> infos = new List<IDataDrivenInfo>() { clientInfo, entityInfo };
                foreach (IDataDrivenInfo info in infos)
                {
                    if (info == null)
                    {
                        continue;
                    }

                    foreach (IDataDrivenAttribute attributeInfo in info.Attributes)
                    {
                        if (attributeInfo == null || entityAttribute == attributeInfo || !attributeInfo.IsDirty)
                        {
                            continue;
                        }

                        if (updateSummary.Length != 0)
                        {
                            updateSummary.Append("; ");
                        }
                        changedAttributes.Add(attributeInfo.Model.Name);
                        // Collection values are rendered as comma-separated member names. For
                        // example, dirty Name and Contacts give a summary like "Name=Acme;
                        // Contacts=Ann, Bob", using each attribute's name or title.
                        string oneValue = attributeInfo.Value == null ? string.Empty : attributeInfo.Value.ToString();
                        if (attributeInfo.Value is OneToManyCollection)
                        {
                            StringBuilder sb = new StringBuilder();
                            foreach (IDataDrivenInfo val in attributeInfo.Value as OneToManyCollection)
                            {
                                if (sb.Length != 0)
                                {
                                    sb.Append(", ");
                                }
                                sb.Append(val.Name);
                            }
                            oneValue = sb.ToString();
                        }

                        updateSummary.AppendFormat("{0}={1}", EntityUtil.GetNameOrTitle(attributeInfo), oneValue);
                    }
                }

                // Stamped after the summary is built, so the modified date appears in the summary
                // only if it was already dirty.
                EntityUtil.GetAttribute(ClientAttributeRoles.MODIFIED_DATE, clientInfo).Value = DateTime.UtcNow;

                ClientDataDrivenContextHook.Update(clientInfo.ID, true);

                IDataDrivenInfo updatedInfo = clientInfo;
                // Persistence may replace the object through ref. It is copied back below, while
                // infoId keeps the original ID for the dictionary and cache keys.
                if (!DataDrivenEntityPersistence.Instance.Update(clientInfo.Model, ref updatedInfo))
                {
                    CMSLogger.Logger.ErrorFormat("Failed to persist update to client {0} in the database", clientInfo.ID);
                    return false;
                }

                clientInfo = updatedInfo as IClientInfo;

                //delete components
                ClientClientDataSession.Instance.DeleteWhereParent(infoId);
                // Client-client rows are replaced wholesale: the parent rows are deleted and then
                // rebuilt from the updated client's associations.
                ClientClientDataSession.Instance.Create(clientInfo);

                if (_cache)
                {
                    // The indexer stores or replaces the cache entry only when caching is on. With
                    // caching off, no full copy is kept.
                    clientCache[infoId] = clientInfo;
                }

                Guid clientUniqueId = EntityUtil.ParseClientUniqueId(clientInfo);

                lock (this.clientDescLock)
                {
                    // The descriptor is rebuilt from the saved client, so changes to name,
                    // reference, closed state and unique ID show up in descriptor lookups at once.
                    this.clientDescDict[infoId] = new ClientInfoDescriptor(clientInfo, clientUniqueId);
                }

                // Runs on every update of a closed client, not only when it is first archived, so
                // user-client rows added while closed are removed again on the next save.
                if (clientInfo.Closed == true)
                {
                    // cannot be done in the Archive hook so we do it here
                    UserClientDataSession.Instance.DeleteByClientID(infoId);
                }

                IClientHistoryInfo historyInfo = new ClientHistoryInfo(ClientHistoryInfo.Operations.MODIFIED);
                historyInfo.ClientId = infoId;
                historyInfo.UserId = userInfo.ID;
                // The action text is the operation followed by the change summary, for example
                // "{MODIFIED}: Name=Acme; Status=Open". An update with no dirty attributes leaves
                // an empty summary after the colon.
                historyInfo.Action = string.Format("{0}: {1}", ClientHistoryInfo.Operations.MODIFIED, updateSummary.ToString());
                this.historyDataConnection.Create(historyInfo);

                // Descriptor attributes are saved synchronously here. _AsyncCommit saves them
                // again for the UPDATE payload after clearing dependent descriptors.
                DataDrivenEntityPersistence.Instance.SaveDescriptorAttributes(clientInfo, EntityUtil.GetDescriptorAttributes(clientInfo));

                if (!DDHooksHelper.RunPostUpdateHooks(clientInfo, userInfo, typeof(IDDServerCrudHook)))
                {
                    CMSLogger.Logger.Warn(string.Format("UpdateClient: post hooks failed for client {0}", clientInfo.ID));
                    return false;
                }

                // Receives the names collected above, including the oe.timestamp attribute when
                // present.
                SourceObjectRegistry.Instance.Update(clientInfo, changedAttributes);

                object commitData = new object[] { clientInfo, userInfo, NotificationType.UPDATE };
                // Same inline-or-queue rule as CreateClient. A queued UPDATE replaces any payload
                // still waiting for this client, including an earlier CREATE.
                if (overrideAsyncCommitThread || !CMSConfigurationSettings.GetConfigBoolean(EntityUtil.ASYNC_ON_THREAD_CONFIG, EntityUtil.ASYNC_ON_THREAD_CONFIG_DEFAULT))
                {
                    this._AsyncCommit(commitData);
                }
                else //add to queue
                {
                    this.queueData[clientInfo.ID] = (object[])commitData;
                }

                // Archive post hooks run after persistence and after the commit handoff. A false
                // result returns false with the update already saved, and skips the reactivation
                // hooks and the notification.
                if (isNowArchived)
                {
                    if (!DDHooksHelper.RunPostArchiveHooks(clientInfo, userInfo, typeof(IDDServerCrudHook)))
                    {
                        CMSLogger.Logger.Warn(string.Format("UpdateClient: post archived hooks failed for client {0}", clientInfo.ID));
                        return false;
                    }
                }

                if (isNowReactivated)
                {
                    if (!DDHooksHelper.RunPostReactivateHooks(clientInfo, userInfo, typeof(IDDServerCrudHook)))
                    {
                        CMSLogger.Logger.Warn(string.Format("UpdateClient: post reactivate hooks failed for client {0}", clientInfo.ID));
                        return false;
                    }
                }

                // The descriptor is fetched again from the dictionary, outside the lock, so the
                // notification carries the descriptor built above.
                this.notificationConnection.Fire(new ObjectEventArgs(NotificationClass.CLIENT, NotificationType.UPDATE, this.clientDescDict[infoId], userInfo.ID));

                DataDrivenLogUtil.Debug("    Client Update Success", clientInfo);
                return true;
            }
            catch (NotAuthorizedException)
            {
                throw;

            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error("Failed to update client", e);
                throw;

            }
            finally
            {
                sw.Stop();
                DataDrivenLogUtil.Debug(string.Format("{0}.UpdateClient in {1}", this.Name, sw.Elapsed), clientInfo);
            }
        }

        /// <summary>
        /// Move Contents of source client to destination
        /// </summary>
        /// <param name="sourceInfo">source client info</param>
        /// <param name="destinationInfo">destination client info</param>
        /// <returns>success/failure</returns>
        public bool MergeClient(IClientInfo sourceInfo, ref IClientInfo destinationInfo)
        {
            try
            {
                // These tables are updated with plain SQL before documents and cases move. Each
                // statement stands alone with no enclosing transaction, so rows already moved stay
                // on the destination if a later step returns false.
                using (SqlConnection connection = ConnectionManager.NewConnection)
                {
                    using (SqlCommand command = new SqlCommand(string.Empty, connection))
                    {
                        command.Connection.Open();
                        CMSLogger.Logger.Debug(string.Format("Moving Tasks from client {0} to client {1}", sourceInfo.ID, destinationInfo.ID));
                        // Tasks and call logs refer to clients through a text attachment key. With
                        // source 12 and destination 34, rows whose key is 'oe.client=12' become
                        // 'oe.client=34'.
                        command.CommandText = string.Format("UPDATE [reminder] SET [attachment]='oe.client={0}' WHERE [attachment]='oe.client={1}'", destinationInfo.ID, sourceInfo.ID);
                        command.ExecuteNonQuery();

                        CMSLogger.Logger.Debug(string.Format("Moving Call Logs from client {0} to client {1}", sourceInfo.ID, destinationInfo.ID));
                        command.CommandText = string.Format("UPDATE [calllog] SET [attachment]='oe.client={0}' WHERE [attachment]='oe.client={1}'", destinationInfo.ID, sourceInfo.ID);
                        command.ExecuteNonQuery();

                        CMSLogger.Logger.Debug(string.Format("Moving Appointments from client {0} to client {1}", sourceInfo.ID, destinationInfo.ID));
                        // Appointments, follow-ups and workflow instances store the client ID as a
                        // number, so these updates compare IDs directly.
                        command.CommandText = string.Format("UPDATE [diary_appointment_attachment] SET [attachment_id]={0} WHERE [attachment_id]={1}", destinationInfo.ID, sourceInfo.ID);
                        command.ExecuteNonQuery();

                        CMSLogger.Logger.Debug(string.Format("Moving FollowUps from client {0} to client {1}", sourceInfo.ID, destinationInfo.ID));
                        command.CommandText = string.Format("UPDATE [FollowUp] SET [info_id]={0} WHERE [info_id]={1}", destinationInfo.ID, sourceInfo.ID);
                        command.ExecuteNonQuery();

                        CMSLogger.Logger.Debug(string.Format("Moving Workflows from client {0} to client {1}", sourceInfo.ID, destinationInfo.ID));
                        command.CommandText = string.Format("UPDATE [workflowinstance] SET [sourceobjectid]={0} WHERE [sourceobjectid]={1}", destinationInfo.ID, sourceInfo.ID);
                        command.ExecuteNonQuery();

                        command.Connection.Close();
                    }
                }

                CMSLogger.Logger.Debug(string.Format("Moving Documents from client {0} to client {1}", sourceInfo.ID, destinationInfo.ID));
                // Documents and folders move before the cases. A false result stops the merge with
                // the earlier SQL updates already applied.
                if (!MoveFoldersAndDocuments(sourceInfo, destinationInfo))
                {
                    return false;
                }

                bool success = true;
                // Each case of the source is moved on its own. Its checked-out documents are first
                // released with UndoCheckout so the move is not held up by them.
                IList<ICaseInfoDescriptor> cases = DDCaseMgmtSession.Session.GetCaseDescriptorsByClientID(sourceInfo.ID);
                foreach (ICaseInfoDescriptor caseInfo in cases)
                {
                    try
                    {
                        List<IDocumentInfo> inProgressDocs = new List<IDocumentInfo>();
                        foreach (IFolderInfo folder in DocumentFolderMgmtSessionSingleton.Instance.GetRootFolders(caseInfo.ID))
                        {
                            inProgressDocs.AddRange(DocumentMgmtSessionSingleton.MasterSession.GetCheckedOutDocuments(folder, true));
                        }
                        foreach (IDocumentInfo doc in inProgressDocs)
                        {
                            DocumentMgmtSessionSingleton.MasterSession.UndoCheckout(doc.ID);
                        }

                        // A failed or throwing move marks the merge as failed but does not stop
                        // the loop, so every case is tried before the result is checked.
                        if (!DDCaseMgmtSession.Session.MoveCase(caseInfo.ID, destinationInfo.ID, false, string.Empty))
                        {
                            CMSLogger.Logger.Debug(string.Format("Failed to Move case {0} to client {1}", caseInfo.ID, destinationInfo.ID));
                            success = false;
                        }
                    }
                    catch (Exception ex)
                    {
                        CMSLogger.Logger.Error(ex);
                        success = false;
                    }
                }

                // Any case failure ends the merge here, before the entity merge and the source
                // delete, leaving both clients in place.
                if (!success)
                {
                    return false;
                }

                CMSLogger.Logger.Debug(string.Format("Merging Data Driven client {0} to client {1}", sourceInfo.ID, destinationInfo.ID));
                IDataDrivenInfo info = destinationInfo;
                // Merges the source entity's data into the destination. The merged object may come
                // back as a different instance, so it is copied out through the ref parameter.
                if (!EntityUtil.Instance.Session.Merge(ref info, new List<IDataDrivenInfo>() { sourceInfo }))
                {
                    return false;
                }
                destinationInfo = info as IClientInfo;

                // Forces the DeleteClient and UpdateClient calls below to run _AsyncCommit inline.
                // The finally block resets the flag. Because it is an instance field, other
                // operations on this session during the merge also run their commits inline.
                this.overrideAsyncCommitThread = true;
                CMSLogger.Logger.Debug(string.Format("Deleting the source Client {0}", sourceInfo.ID));
                // DeleteClient's return value is not checked. The merge's result is the result of
                // the refresh update that follows.
                this.DeleteClient(sourceInfo, UserDataSession.Instance.FindByPrimaryKey(UserLogonContextHelper.LogonContext.UserId));
                CMSLogger.Logger.Debug(string.Format("Refreshing the Destination client {0}", sourceInfo.ID));
                // Updating the destination rebuilds its descriptor, client-client rows and cache
                // entry, and records a history entry, after the merge.
                return this.UpdateClient(ref destinationInfo, UserDataSession.Instance.FindByPrimaryKey(UserLogonContextHelper.LogonContext.UserId));
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
                // Any exception in the merge, including a permission failure inside DeleteClient
                // or UpdateClient, is logged and reported as false.
                return false;
            }
            finally
            {
                this.overrideAsyncCommitThread = false;
            }
        }

        /// <summary>
        /// Merge the folders and documents
        /// </summary>
        /// <param name="sourceInfo">source client for documents</param>
        /// <param name="destinationInfo">destination client for the documents</param>
        /// <returns>true for success</returns>
        private bool MoveFoldersAndDocuments(IClientInfo sourceInfo, IClientInfo destinationInfo)
        {
            List<IFolderInfo> sourceFolders = DocumentFolderMgmtSessionSingleton.Instance.GetRootFolders(sourceInfo.ID);
            List<IFolderInfo> destinationFolders = DocumentFolderMgmtSessionSingleton.Instance.GetRootFolders(destinationInfo.ID);
            // Keyed by folder name ignoring case, so source and destination root folders are
            // matched by name regardless of case.
            Dictionary<string, IFolderInfo> destinationFolderNameToInfo = new Dictionary<string, IFolderInfo>(StringComparer.OrdinalIgnoreCase);
            foreach (IFolderInfo destinationFolder in DocumentFolderMgmtSessionSingleton.Instance.GetRootFolders(destinationInfo.ID))
            {
                destinationFolderNameToInfo[destinationFolder.Name] = destinationFolder;
            }

            // Root folders missing from the destination are created by name first. For example,
            // source roots Letters and Emails with destination root letters create only Emails,
            // and Letters content goes into letters.
            foreach (IFolderInfo sourceFolder in sourceFolders)
            {
                if (!destinationFolderNameToInfo.ContainsKey(sourceFolder.Name))
                {
                    destinationFolderNameToInfo[sourceFolder.Name] = DocumentFolderMgmtSessionSingleton.Instance.CreateRootFolder(destinationInfo.ID, sourceFolder.Name, false);
                }
            }

            foreach (IFolderInfo sourceFolder in sourceFolders)
            {
                // Outstanding checkouts in the source folder are undone first so that each
                // document can be checked out again below for the move.
                foreach (IDocumentInfo doc in DocumentMgmtSessionSingleton.MasterSession.GetCheckedOutDocuments(sourceFolder, true))
                {
                    DocumentMgmtSessionSingleton.MasterSession.UndoCheckout(doc.ID);
                }

                List<IDocumentInfo> infos = DocumentMgmtSessionSingleton.MasterSession.GetDocuments(sourceFolder.ID);
                for (int i = 0; i < infos.Count; i++)
                {
                    IDocumentInfo info = infos[i];
                    // Each document is checked out under the machine name before it is moved. The
                    // first failed checkout returns false, leaving the documents already moved in
                    // the destination.
                    if (!DocumentMgmtSessionSingleton.MasterSession.Checkout(ref info, Environment.MachineName))
                    {
                        CMSLogger.Logger.Error(string.Format("Could not checkout '{0}' for client move from {1} to {2}", info.ID, sourceInfo.ID, destinationInfo.ID));
                        return false;
                    }
                    // The destination client ID is passed twice, with the matching destination
                    // root folder as the target and no subfolder.
                    DocumentMgmtSessionSingleton.MasterSession.Move(info,
                        destinationInfo.ID,
                        destinationInfo.ID,
                        destinationFolderNameToInfo[sourceFolder.Name].ID,
                        InfoBase.INVALID_ID);
                }

                // Existing subfolders of the matching destination root are indexed by name, again
                // ignoring case, so that same-named source subfolders merge into them.
                Dictionary<string, IFolderInfo> targetFolders = new Dictionary<string, IFolderInfo>(StringComparer.OrdinalIgnoreCase);
                foreach (IFolderInfo destinationFolder in DocumentFolderMgmtSessionSingleton.Instance.GetSubFolders(destinationFolderNameToInfo[sourceFolder.Name].ID))
                {
                    targetFolders[destinationFolder.Name] = destinationFolder;
                }

                // Only direct subfolders of each source root are handled here. Each is matched to,
                // or created under, the destination root and then moved into it through the
                // document session's Move.
                foreach (IFolderInfo childFolder in DocumentFolderMgmtSessionSingleton.Instance.GetSubFolders(sourceFolder.ID))
                {
                    if (!targetFolders.ContainsKey(childFolder.Name))
                    {
                        targetFolders[childFolder.Name] = DocumentFolderMgmtSessionSingleton.Instance.CreateSubFolder(destinationFolderNameToInfo[sourceFolder.Name].ID, childFolder.Name);
                    }
                    DocumentMgmtSessionSingleton.MasterSession.Move(targetFolders[childFolder.Name], childFolder, destinationInfo.ID, destinationInfo.ID, null);
                }
            }

            return true;
        }

        /// <summary>
        /// Returns all client descriptors which are active (not archived).
        /// </summary>
        /// <remarks>
        /// Use this for populating combo boxes etc.
        /// </remarks>
        /// <returns>List of client descriptors</returns>
        public List<IClientInfoDescriptor> GetActiveClientDescriptors()
        {
            try
            {
                UserLogonContext userLogonContext = CMS.Business.Security.Shared.UserLogonContextHelper.LogonContext;
                // A refused READ permission is rethrown. Any other error is logged and returns
                // null, so callers must handle a null list.
                CMS.Business.Security.Shared.RoleController.Instance.Check("Clients", new string[] { "READ" }, userLogonContext.UserId);
                List<IClientInfoDescriptor> clients = new List<IClientInfoDescriptor>();
                lock (this.clientDescLock)
                {
                    foreach (IClientInfoDescriptor descriptor in this.clientDescDict.Values)
                    {
                        // Activity is decided from the descriptor's Closed flag, which reflects
                        // the last create, update or prime, not a fresh database read.
                        if (!descriptor.Closed)
                        {
                            clients.Add(descriptor);
                        }
                    }
                }
                return clients;
            }
            catch (NotAuthorizedException)
            {
                throw;
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error("Failed to get all active client descriptors", e);
                return null;
            }
        }

        /// <summary>
        /// Returns a list of clients' descriptors given a list of client IDs.
        /// </summary>
        /// <remarks>Good if you want to get client descritors for a given list of client IDs</remarks>
        /// <param name="clientIds">The list of client IDs</param>
        /// <returns>List of client descriptors.</returns>
        public List<IClientInfoDescriptor> GetClientDescriptors(List<int> clientIds)
        {
            Stopwatch sw = Stopwatch.StartNew();
            try
            {
                UserLogonContext userLogonContext = CMS.Business.Security.Shared.UserLogonContextHelper.LogonContext;
                // Same permission and null-on-error behaviour as GetActiveClientDescriptors. A
                // null id list throws inside the try and also returns null.
                CMS.Business.Security.Shared.RoleController.Instance.Check("Clients", new string[] { "READ" }, userLogonContext.UserId);
                List<IClientInfoDescriptor> clients = new List<IClientInfoDescriptor>();
                // Results follow the order of the input ids. Unknown ids and null descriptors are
                // skipped, and an id that appears twice appears twice in the result.
                foreach (int id in clientIds)
                {
                    if (!clientDescDict.ContainsKey(id))
                    {
                        continue;
                    }
                    IClientInfoDescriptor descriptor = clientDescDict[id];

                    if (descriptor == null)
                    {
                        continue;
                    }

                    clients.Add(descriptor);
                }
                return clients;
            }
            catch (NotAuthorizedException)
            {
                throw;
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error("Failed to get all active client descriptors", e);
                return null;
            }
            finally
            {
                sw.Stop();
                DataDrivenLogUtil.Debug(string.Format("{0}.GetClientDescriptor<List<int> clientIds) in {1}", this.Name, sw.Elapsed), InfoBase.INVALID_ID, KnownDataDrivenEntities.CLIENT);
            }
        }

        /// <summary>
        /// Returns a client descriptor for the given Client ID.
        /// </summary>
        /// <remarks>Good if you already have the client (e.g. in a dashboard gadget) and need to quickly get the descriptor.</remarks>
        /// <param name="clientId">The client ID.</param>
        /// <returns>A client descriptor if found; otherwise null.</returns>
        public IClientInfoDescriptor GetClientDescriptor(int clientId)
        {
            try
            {
                UserLogonContext userLogonContext = CMS.Business.Security.Shared.UserLogonContextHelper.LogonContext;
                CMS.Business.Security.Shared.RoleController.Instance.Check("Clients", new string[] { "READ" }, userLogonContext.UserId);
                // Answered from the dictionary only. An unknown id or a non-permission error
                // returns null.
                if (clientDescDict.ContainsKey(clientId))
                {
                    return clientDescDict[clientId];
                }
            }
            catch (NotAuthorizedException)
            {
                throw;
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error("Failed to get all active client descriptors", e);
            }
            return null;
        }

        /// <summary>
        /// Returns all client descriptors for clients which are inactive (archived).
        /// </summary>
        /// <remarks>
        /// Use this for populating combo boxes etc.
        /// </remarks>
        /// <returns>List of client descriptors</returns>
        public List<IClientInfoDescriptor> GetAllInactiveClientDescriptors()
        {
            try
            {
                UserLogonContext userLogonContext = CMS.Business.Security.Shared.UserLogonContextHelper.LogonContext;
                // Mirrors GetActiveClientDescriptors, keeping only descriptors whose Closed flag
                // is set.
                CMS.Business.Security.Shared.RoleController.Instance.Check("Clients", new string[] { "READ" }, userLogonContext.UserId);
                List<IClientInfoDescriptor> clients = new List<IClientInfoDescriptor>();
                lock (this.clientDescLock)
                {
                    foreach (IClientInfoDescriptor descriptor in this.clientDescDict.Values)
                    {
                        if (descriptor.Closed)
                        {
                            clients.Add(descriptor);
                        }
                    }
                }
                return clients;
            }
            catch (NotAuthorizedException)
            {
                throw;
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error("Failed to get all inactive client descriptors", e);
                return null;
            }
        }

        /// <summary>
        /// Gets the client IDs for all clients who are marked as the principal client for 
        /// the given clientID
        /// </summary>
        /// <param name="clientID">The principal client</param>
        /// <returns>List of clientIDs where the given clientId is marked as the principal client</returns>
        public List<int> GetParentIDsWhereAssociate(int clientID)
        {
            try
            {
                DataDrivenLogUtil.Debug("Client GetParentIDsWhereAssicoate", clientID, KnownDataDrivenEntities.CLIENT);
                UserLogonContext userLogonContext = CMS.Business.Security.Shared.UserLogonContextHelper.LogonContext;
                CMS.Business.Security.Shared.RoleController.Instance.Check("Clients", new string[] { "READ" }, userLogonContext.UserId);

                // Reads the client-client rows in which the given client is the associate. Errors
                // other than permission ones return null instead of an empty list.
                return ClientClientDataSession.Instance.FindParentIDsWhereAssociate(clientID);
            }
            catch (NotAuthorizedException)
            {
                throw;
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error("Failed to get parent client ids for associate client", e);
                return null;
            }
        }

        /// <summary>
        /// Returns a client given the model ID and the attribute value provided.  This method only does an exact match in the given attribute.
        /// </summary>
        /// <param name="modelId">The KnownDataDrivenEntities name of the targeted model. E.g., KnownDataDrivenEntities.CLIENT.</param>
        /// <param name="aModelName">Name of a model attribute.  The model is defined in the underlying XSD.</param>
        /// <param name="queryValue">The exact value for the given model attribute in the query.</param>
        /// <returns>A client that matches the given model ID attribute name and query value.</returns>
        public List<int> GetClientsByDDAttribute(string modelId, string aModelName, string queryValue)
        {
            try
            {
                DataDrivenLogUtil.Debug("Client GetClientsByDDAttribute", InfoBase.INVALID_ID, modelId);
                UserLogonContext userLogonContext = CMS.Business.Security.Shared.UserLogonContextHelper.LogonContext;
                CMS.Business.Security.Shared.RoleController.Instance.Check("Clients", new string[] { "READ" }, userLogonContext.UserId);

                // Two conditions joined by AND: an exact match on the named attribute and deleted
                // = 0. No wildcard handling is applied to queryValue.
                List<DDQueryParameter> queryParameters = new List<DDQueryParameter>();
                queryParameters.Add(new DDQueryParameter(aModelName, queryValue, " AND ", " = "));
                queryParameters.Add(new DDQueryParameter("deleted", "0", " AND ", " = "));

                // Always queries the client model cached at startup, fetching only the ID column.
                // modelId is used only in log and error messages.
                List<IDataDrivenInfo> infos = DataDrivenEntityPersistence.Instance.FindAll(this.clientModel, queryParameters, new List<string>() { "ID" }, new ConcurrentDictionary<int, IInfo>(), false);

                List<int> ids = new List<int>();
                foreach (IDataDrivenInfo info in infos)
                {
                    ids.Add(info.ID);
                }
                return ids;
            }
            catch (NotAuthorizedException)
            {
                throw;
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(string.Format("Failed to GetClientsByDDAttribute: modelId={0}, aModelName={1}, queryValue={2}", modelId, aModelName, queryValue), e);
                // Non-permission failures are logged with the inputs and rethrown as a
                // CMSException without the original exception attached.
                throw new CMSException("Failed to GetClientsByDDAttribute");
            }
        }

        /// <summary>
        /// Check whether the given entityID is the client association root entity (self reference) or not.
        /// Returns true if thats self client
        /// </summary>
        /// <param name="entityID"></param>
        /// <returns></returns>
        public bool IsEnitySelfClient(string entityID, string parentAttributeName)
        {
            bool retVal = false;
            try
            {
                using (SqlConnection connection = ConnectionManager.NewConnection)
                {
                    // Counts dd_manytomany rows whose pkid is the entity, whose parent model is
                    // 'Client' and whose parent attribute has the given name. Any such row makes
                    // the result true.
                    using (SqlCommand command = new SqlCommand("select count(*) from dd_manytomany where pkid=@entityId and parentmodelname='Client' and parentattributename=@parentAttributeName", connection))
                    {
                        // A null entity id is sent as DBNull. Since '=' never matches NULL in SQL,
                        // that case counts zero rows and returns false. A null attribute name
                        // becomes an empty string.
                        command.Parameters.AddWithValue("@entityId", (object)entityID ?? DBNull.Value);
                        command.Parameters.AddWithValue("@parentAttributeName", parentAttributeName ?? string.Empty);
                        command.Connection.Open();

                        using (SqlDataReader reader = command.ExecuteReader())
                        {
                            int count = reader.Read() ? (int)reader[0] : 0;
                            retVal = count > 0;
                            reader.Close();
                        }

                        command.Connection.Close();
                    }
                }
            }
            catch (Exception e)
            {
                // Errors are logged and leave retVal false, so a failure reads the same as no
                // link.
                CMSLogger.Logger.Error(e);
            }

            return retVal;
        }

        /// <summary>
        /// Returns an IClientInfo given the client ID
        /// </summary>
        /// <param name="id">The client ID.</param>
        /// <returns>A client info if id is valid; otherwise null.</returns>
        public IClientInfo GetClientByID(int id)
        {
            // Passing null for attributes asks for the full client.
            return GetClientByID(id, null);
        }

        /// <summary>
        /// Returns an IClientInfo given the client ID and
        /// the list of attributes. Optimised version.
        /// </summary>
        /// <remarks>
        /// If an attribute list is given it must include the unique ID for the client type and may also include
        /// attributes for the root entity.
        /// </remarks>
        /// <param name="id">The client ID.</param>
        /// <param name="attributes">The attributes to fetch</param>
        /// <returns>A client info if id is valid; otherwise null.</returns>
        public IClientInfo GetClientByID(int id, List<string> attributes)
        {
            Stopwatch sw = Stopwatch.StartNew();
            DataDrivenLogUtil.Debug("Client GetClientByID", id, KnownDataDrivenEntities.CLIENT);

            try
            {
                UserLogonContext userLogonContext = CMS.Business.Security.Shared.UserLogonContextHelper.LogonContext;
                CMS.Business.Security.Shared.RoleController.Instance.Check("Clients", new string[] { "READ" }, userLogonContext.UserId);

                IClientInfo info = null;
                // Goes to the database when caching is off or the id is not cached. A client
                // missing from the descriptor dictionary returns null without a query, even if its
                // row exists.
                if (!_cache || !clientCache.Contains(id))
                {
                    if (!clientDescDict.ContainsKey(id))
                    {
                        CMSLogger.Logger.Warn("Failed to lookup client with id=" + id);
                        return null;
                    }

                    /// Set up the client data driven Schema configuration.
                    string schemaDirectory = CMSConfigurationSettings.GetConfigString("cms.dd.schema.root", string.Empty);
                    CMS.Business.DataDriven.Schema.XMLSchemaManager.Instance.Load(schemaDirectory, false);

                    this.clientModel = DDMdlCache.Instance.GetModel(KnownDataDrivenEntities.CLIENT);
                    // With caching on, the full client is loaded so the cache holds a complete
                    // object, and the attribute list is applied further down. With caching off,
                    // only the requested attributes are fetched.
                    info = DataDrivenEntityPersistence.Instance.FindByPrimaryKey(this.clientModel, id, _cache ? null : attributes) as IClientInfo;
                    if (info == null)
                    {
                        return null;
                    }

                    List<IDDInfoDescriptor> associations = GetAssociatedClients(info.ID);
                    if ((associations != null) && (associations.Count > 0))
                    {
                        info.SetAssocations("toClient", associations);
                    }

                    if (_cache)
                    {
                        // The associations were set before storing, so cached entries carry their
                        // "toClient" descriptors.
                        clientCache[id] = info;
                    }
                }
                else
                {
                    // A cached entry that is not an IClientInfo becomes null and is returned as
                    // null below.
                    info = clientCache[id] as IClientInfo;
                }

                // strip attributes from the cached object is asked to
                if (info == null)
                {
                    return null;
                }

                // A cached object is deep-copied before stripping, so callers asking for fewer
                // attributes never alter the shared cached instance.
                if (attributes != null && _cache)
                {
                    info = EntityUtil.Strip(EntityUtil.DeepCopy<IClientInfo>(info), attributes) as IClientInfo;
                }

                return info;
            }
            catch (NotAuthorizedException)
            {
                throw;
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error("Failed to get client for id " + id, e);
                // Non-permission errors are logged and reported as null, the same as an unknown
                // id.
                return null;
            }
            finally
            {
                sw.Stop();
                DataDrivenLogUtil.Debug(string.Format("{0}.GetClientByID in {1}", this.Name, sw.Elapsed), id, KnownDataDrivenEntities.CLIENT);
            }
        }

        /// <summary>
        /// Returns a client descriptor given the client reference number
        /// </summary>
        /// <param name="reference">he client reference number.</param>
        /// <returns>A client descriptor if reference is valid; otherwise null.</returns>
        public IClientInfoDescriptor GetClientByReference(string reference)
        {
            // An empty reference is rejected as ArgumentNullException before the permission check.
            if (string.IsNullOrEmpty(reference))
            {
                throw new ArgumentNullException("reference");
            }

            try
            {
                UserLogonContext userLogonContext = CMS.Business.Security.Shared.UserLogonContextHelper.LogonContext;
                CMS.Business.Security.Shared.RoleController.Instance.Check("Clients", new string[] { "READ" }, userLogonContext.UserId);

                // The lookup by reference is delegated to the persistence layer, and its
                // descriptor is returned as it is.
                return ClientDataDrivenPersistence.Instance.GetClientByReference(reference);
            }
            catch (NotAuthorizedException)
            {
                throw;
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(string.Format("Failed to GetClientByReference for reference: reference={0}", reference), e);
                throw new CMSException("Failed to GetClientsByDDAttribute");
            }
        }

        /// <summary>
        /// Returns an IClientInfo given the client reference number. Skips permisisoning.
        /// </summary>
        /// <param name="reference">he client reference number.</param>
        /// <returns>A client info if reference is valid; otherwise null.</returns>
        public IClientInfo GetClientInfoByReference(string reference)
        {
            // No permission check is made here. The reference must be non-empty, or
            // ArgumentNullException is thrown.
            if (string.IsNullOrEmpty(reference))
            {
                throw new ArgumentNullException("reference");
            }

            try
            {
                List<DDQueryParameter> queryParameters = new List<DDQueryParameter>();
                queryParameters.Add(new DDQueryParameter("reference", reference, " AND ", " = "));
                queryParameters.Add(new DDQueryParameter("deleted", "0", " AND ", " = "));

                List<IDataDrivenInfo> infos = DataDrivenEntityPersistence.Instance.FindAll(clientModel, queryParameters, new ConcurrentDictionary<int, IInfo>());
                // Exact reference match among non-deleted clients. When several match, the first
                // returned is used, and no match gives null.
                return infos.Count == 0 ? null : infos[0] as IClientInfo;
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(string.Format("Failed to GetClientInfoByReference for reference: reference={0}", reference), e);
                throw new CMSException("Failed to GetClientInfoByReference");
            }
        }

        /// <summary>
        /// Gets a list of IClientInfoDescriptors for clients that are club with the given client
        /// </summary>
        /// <param name="clientId">The client ID.</param>
        /// <returns>A list of club IClientDescriptors if id is valid otherwise a valid list otherwise </returns>
        private List<IDDInfoDescriptor> GetAssociatedClients(int clientId)
        {
            // INVALID_ID is rejected up front. Any lookup failure is wrapped in a CMSException
            // carrying only the client id.
            if (clientId == InfoBase.INVALID_ID)
            {
                throw new ArgumentException("Client id not valid");
            }

            List<IDDInfoDescriptor> associates = new List<IDDInfoDescriptor>();

            try
            {
                List<int> associatedClientIds = ClientClientDataSession.Instance.FindAssociateIDsWhereParent(clientId);
                if (associatedClientIds == null)
                {
                    return associates;
                }

                // Associates are resolved through the descriptor dictionary. Ids it does not hold
                // are logged and left out, so the result can be shorter than the stored
                // association list.
                foreach (int associatedClientId in associatedClientIds)
                {
                    if (clientDescDict.ContainsKey(associatedClientId))
                    {
                        IClientInfoDescriptor descriptor = clientDescDict[associatedClientId];

                        if (descriptor == null)
                        {
                            CMSLogger.Logger.Warn("Failed to lookup associated client-" + associatedClientId);
                            continue;
                        }

                        associates.Add(descriptor);
                    }
                    else
                    {
                        CMSLogger.Logger.Warn(string.Format("GetAssociatedClients - clientDescDict does not contain associate client id {0}", associatedClientId));
                    }
                }
            }
            catch (Exception e)
            {
                string msg = "Failed to lookup associated clients for client-" + clientId;
                CMSLogger.Logger.Error(msg, e);
                throw new CMSException(msg);
            }

            return associates;
        }


        /// <summary>
        /// Returns list of client descriptors given a list of query attributes.
        /// </summary>
        /// <remarks>The parameter list must include values for all key attribues in the model.</remarks>
        /// <param name="parameters">The query parameters.</param>
        /// <returns>List of client descriptors; otherwise null</returns>
        public List<IClientInfoDescriptor> QueryClientDescriptors(List<DDQueryParameter> parameters)
        {
            DataDrivenLogUtil.Debug("Client QueryActiveClientDescriptors", InfoBase.INVALID_ID, KnownDataDrivenEntities.CLIENT);
            try
            {
                UserLogonContext userLogonContext = CMS.Business.Security.Shared.UserLogonContextHelper.LogonContext;
                CMS.Business.Security.Shared.RoleController.Instance.Check("Clients", new string[] { "READ" }, userLogonContext.UserId);

                List<IClientInfoDescriptor> clients = new List<IClientInfoDescriptor>();

                // The display column is the SQL name of the "displayname" attribute, then of the
                // "name" attribute, then the literal column "name" when neither has one.
                string displayName = "name";
                IDataDrivenAttributeModel attribute = EntityUtil.GetAttribute("displayname", this.clientModel, false);
                if (attribute != null && !string.IsNullOrWhiteSpace(attribute.SqlName))
                {
                    displayName = attribute.SqlName;
                }
                else
                {
                    attribute = EntityUtil.GetAttribute("name", this.clientModel, false);
                    if (attribute != null && !string.IsNullOrWhiteSpace(attribute.SqlName))
                    {
                        displayName = attribute.SqlName;
                    }
                }

                // Each column is selected with an alias of the form 'table.column'. The reader
                // below fetches values by those same aliases, so the two must stay in step.
                List<string> columns = new List<string>() { "id", "reference", "closed", displayName };
                IDataDrivenAttributeModel entityAttribute = EntityUtil.GetAggregatedEntityAttribute(this.clientModel);
                IDataDrivenModel modelRoot = DDMdlCache.Instance.GetModel(KnownDataDrivenEntities.ENTITY);

                StringBuilder sql = new StringBuilder("SELECT ");

                bool first = true;
                foreach (string sqlName in columns)
                {
                    if (!first)
                    {
                        sql.AppendFormat(", ");
                    }
                    first = false;
                    sql.AppendFormat("[{0}].[{1}] as '{0}.{1}'", this.clientModel.SqlName, sqlName);
                }

                // The entity id is selected only when the aggregated entity attribute has a SQL
                // name. It is aliased under the client table name so the reader finds it as
                // 'table.entityId'.
                if (entityAttribute != null && !string.IsNullOrWhiteSpace(entityAttribute.SqlName))
                {
                    if (!first)
                    {
                        sql.AppendFormat(", ");
                    }
                    first = false;
                    sql.AppendFormat("[{0}].[id] as '{1}.entityId'", modelRoot.SqlName, this.clientModel.SqlName);
                    columns.Add("entityId");
                }

                sql.Append(string.Format(" FROM [{0}]", this.clientModel.SqlName));

                // Joins the client to the root entity through dd_manytomany on the client's
                // aggregate column and the entity id. The join is added whenever the attribute
                // exists.
                if (entityAttribute != null)
                {
                    sql.Append(string.Format(" INNER JOIN [dd_manytomany] on [{0}].[{1}]=[dd_manytomany].[fkid] INNER JOIN [{2}] ON [{2}].[id]=[dd_manytomany].[pkid] ", this.clientModel.SqlName, entityAttribute.SqlName, modelRoot.SqlName));
                }

                // parameters must not be null, because the grouping loop below enumerates it. An
                // empty list adds no WHERE here and gets one later for the deleted filter.
                if (parameters != null && parameters.Count != 0)
                {
                    sql.Append(" WHERE ");
                }

                //Build a parameter collection per operator (AND/OR) so we can nest the parameters correctly
                Dictionary<string, List<DDQueryParameter>> boolCollections = new Dictionary<string, List<DDQueryParameter>>(StringComparer.OrdinalIgnoreCase)
                {
                    {" AND ", new List<DDQueryParameter>() },
                    {" OR ", new List<DDQueryParameter>() }
                };

                // BoolOp is the dictionary key, compared ignoring case but with its surrounding
                // spaces. Any value other than " AND " or " OR " throws KeyNotFoundException.
                foreach (DDQueryParameter parameter in parameters)
                {
                    boolCollections[parameter.BoolOp].Add(parameter);
                }

                SqlCommand command = new SqlCommand();
                StringBuilder whereClause = new StringBuilder();

                // Each non-empty group is wrapped in parentheses and the groups are joined with
                // AND. For example, a=1 and b=2 as AND plus c=3 and d=4 as OR give "([t].[a] =
                // @aAND0 AND [t].[b] = @bAND1) AND ([t].[c] = @cOR0 OR [t].[d] = @dOR1)".
                foreach (string boolCollectionKey in boolCollections.Keys)
                {
                    if (boolCollections[boolCollectionKey].Count == 0)
                    {
                        continue;
                    }

                    if (whereClause.Length != 0)
                    {
                        whereClause.Append(" AND ");
                    }

                    whereClause.Append("(");
                    for (int i = 0; i < boolCollections[boolCollectionKey].Count; ++i)
                    {
                        if (i != 0)
                        {
                            whereClause.Append(boolCollections[boolCollectionKey][i].BoolOp);
                        }

                        IDataDrivenAttributeModel model = EntityUtil.GetAttribute(boolCollections[boolCollectionKey][i].Column, this.clientModel, false);
                        // An attribute that is unknown or has no SQL class ends the query at once
                        // and returns the empty list without running any SQL.
                        if (!(model != null && model.SqlClass != null && !string.IsNullOrEmpty(model.SqlClass.ClassName)))
                        {
                            return clients;
                        }

                        string comparisonOperator = boolCollections[boolCollectionKey][i].ComparisonOp;
                        // The operator is written into the SQL text here, before the like fallback
                        // below. That fallback therefore changes only whether a trailing % is
                        // added to the value.
                        whereClause.AppendFormat("[{0}].[{1}]{2}@{1}{3}{4}", this.clientModel.SqlName, model.SqlName, comparisonOperator, boolCollectionKey.Trim(), i);

                        ISqlTypeFactory factory = SqlTypeFactoryCache.Instance[model];
                        // A column with no SQL type factory also ends the query with an empty
                        // result.
                        if (factory == null)
                        {
                            return clients;
                        }

                        DataDrivenAttribute queryAttribute = new DataDrivenAttribute(this.clientModel.ID, model);
                        queryAttribute.Value = boolCollections[boolCollectionKey][i].Value;

                        if (comparisonOperator == " like ")
                        {
                            if (queryAttribute.Value == null || !(queryAttribute.Value is string))
                            {
                                // it must be a one to many key reference
                                comparisonOperator = " = ";
                            }
                        }

                        SqlParameter sqlParameter = null;
                        // One-to-many columns are bound as an integer key using the raw parameter
                        // value. Other columns are converted by the type factory.
                        if (factory is IOneToManySqlTypeFactory)
                        {
                            sqlParameter = new SqlParameter(string.Format("@{0}", model.SqlName), SqlDbType.Int);
                            sqlParameter.Value = boolCollections[boolCollectionKey][i].Value;
                        }
                        else
                        {
                            sqlParameter = factory.ToSqlParameter(queryAttribute);
                        }
                        // Suffixing the group and position keeps parameter names unique when one
                        // column appears more than once. For example, a name filter becomes
                        // @nameAND0, which matches the placeholder written above provided the base
                        // name is @ plus the column's SQL name.
                        sqlParameter.ParameterName = string.Format("{0}{1}{2}", sqlParameter.ParameterName, boolCollectionKey.Trim(), i);

                        // Like comparisons become prefix matches. For example, the value Smi is
                        // bound as Smi%.
                        if (string.Compare(comparisonOperator.Trim(), " like ".Trim(), true) == 0)
                        {
                            sqlParameter.Value = string.Format("{0}%", sqlParameter.Value);
                        }

                        command.Parameters.Add(sqlParameter);
                    }
                    whereClause.Append(")");
                }

                sql.Append(whereClause);

                if (parameters.Count > 0)
                {
                    sql.Append(" AND ");
                }
                else
                {
                    sql.Append(" WHERE ");
                }
                // The deleted filter is always appended, joined by AND after the parameters or by
                // WHERE when there are none.
                sql.Append(" deleted=0 ");

                command.CommandText = sql.ToString();

                try
                {
                    // A fresh connection is opened for this query. It is closed after reading, or
                    // in the catch below if it is still open.
                    command.Connection = ConnectionManager.NewConnection;
                    command.Connection.Open();

                    // Rows are copied into dictionaries first, and descriptors are built after the
                    // connection has been closed.
                    SqlDataReader reader = command.ExecuteReader();
                    List<Dictionary<string, object>> colValues = new List<Dictionary<string, object>>();
                    while (reader.Read())
                    {
                        Dictionary<string, object> dict = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
                        foreach (string columnName in columns)
                        {
                            string qualifiedColumn = string.Format("{0}.{1}", this.clientModel.SqlName, columnName);
                            dict[qualifiedColumn] = reader[qualifiedColumn];
                        }
                        colValues.Add(dict);
                    }
                    reader.Close();
                    command.Connection.Close();

                    foreach (Dictionary<string, object> value in colValues)
                    {
                        // Casts assume non-null id, display name, reference and closed values.
                        // Each descriptor gets a new random Guid, so these unique IDs do not match
                        // the ones held in clientDescDict.
                        clients.Add(new ClientInfoDescriptor(
                            this.clientModel.ID,
                            (int)value[string.Format("{0}.id", this.clientModel.SqlName)],
                            (string)value[string.Format("{0}.{1}", this.clientModel.SqlName, displayName)],
                            entityAttribute != null ? (int)value[string.Format("{0}.entityId", this.clientModel.SqlName)] : InfoBase.INVALID_ID,
                            (string)value[string.Format("{0}.reference", this.clientModel.SqlName)],
                            (bool)value[string.Format("{0}.closed", this.clientModel.SqlName)],
                            Guid.NewGuid()));
                    }

                    return clients;
                }
                catch (Exception e)
                {
                    CMSLogger.Logger.Error(e);

                    if (command.Connection != null && command.Connection.State == ConnectionState.Open)
                    {
                        try
                        {
                            command.Connection.Close();
                        }
                        catch (Exception)
                        {
                        }

                    }
                    // The error is rethrown after logging and closing the connection. Only
                    // permission failures are caught by the outer handler, and it rethrows them
                    // too.
                    throw;
                }
            }
            catch (NotAuthorizedException)
            {
                throw;
            }
        }
        #endregion
        #region PrivateImplementations

        /// <summary>
        /// Queue which is runs in its own thread shunting through descriptor updates, notifications etc...
        /// </summary>
        private void ProcessQueue()
        {
            // The choke and batch size are read once when the thread starts, so changing them
            // needs a restart. The sleep interval below is read again on every pass.
            int iterationChoke = CMSConfigurationSettings.GetConfigInt(EntityUtil.ASYNC_ON_THREAD_QUEUE_CHOKE, EntityUtil.ASYNC_ON_THREAD_QUEUE_CHOKE_DEFAULT);
            int maxCount = CMSConfigurationSettings.GetConfigInt(EntityUtil.ASYNC_ON_THREAD_QUEUE_MAX_ITERATION, EntityUtil.ASYNC_ON_THREAD_QUEUE_MAX_ITERATION_DEFAULT);
            while (this.processQueue == true)
            {
                try
                {
                    // Sleeps at the top of every pass, even when items are waiting. Queued work
                    // therefore waits at least one sleep interval before it is processed.
                    Thread.Sleep(CMSConfigurationSettings.GetConfigInt(EntityUtil.ASYNC_ON_THREAD_QUEUE_SLEEP, EntityUtil.ASYNC_ON_THREAD_QUEUE_SLEEP_DEFAULT)); //yield to other threads
                    
                    if (this.queueData == null || this.queueData.Count == 0)
                    {
                        continue;
                    }
                    CMSLogger.Logger.Debug(string.Format("PQ: ClientProcessQueue with {0} items", this.queueData.Count));
                    // Takes a snapshot of the keys and processes at most maxCount of them per
                    // pass. For example, with a batch size of 50 and 120 queued clients, 50 are
                    // committed now and the rest over later passes.
                    List<int> keys = new List<int>(this.queueData.Keys);
                    List<int> itemKeys = new List<int>();
                    for (int i = 0; i < maxCount && i < keys.Count; i++)
                    {
                        itemKeys.Add(keys[i]); //peek only each time to avoid concurrent updates
                    }


                    foreach (int itemKey in itemKeys)
                    {
                        // An optional pause between items, to free some IO between commits. Zero
                        // disables it.
                        if (iterationChoke != 0)
                        {
                            Thread.Sleep(iterationChoke); //To free up some IO between operations
                        }
                        object[] data = null;
                        // TryRemove takes the latest payload for the key out of the queue, so each
                        // payload is committed once. A payload queued again for the same key after
                        // removal waits for a later pass.
                        if (this.queueData.ContainsKey(itemKey) && this.queueData.TryRemove(itemKey, out data))
                        {
                            this._AsyncCommit(data);
                        }
                    }
                }
                catch (Exception e)
                {
                    // Errors are logged and the loop carries on with the next pass, so one bad
                    // pass does not stop the thread.
                    CMSLogger.Logger.Error(e);
                }
            }
        }

        private void _AsyncCommit(object data)
        {
            try
            {
                // Unpacks the three-element payload built by create, update and delete, in the
                // same positional order.
                object[] objData = data as object[];
                IClientInfo info = objData[0] as IClientInfo;

                IUserInfo userInfo = objData[1] as IUserInfo;
                NotificationType notification = (NotificationType)objData[2];
                DataDrivenLogUtil.Debug("_AsyncCommit", info);
                CMSLogger.Logger.Debug(string.Format("PQ: ClientProcessQueue for {0}", info.ID));
                // Create and update both rebuild the client's descriptor attributes and dependency
                // list. Only an update first clears text-replacement entries and the descriptor
                // attributes of every entity recorded as depending on this client, since it is not
                // known what changed.
                if (notification == NotificationType.CREATE || notification == NotificationType.UPDATE)
                {
                    //on update we just destroy all the dependency info and do it over again as we do not know what has changed 
                    if (notification == NotificationType.UPDATE)
                    {
                        //remove all text replacement cache entries where the client's data table is involved
                        TextReplacementPersistence.Instance.Delete(info.ID, info.ModelId);
                        foreach (int dependencyId in dependencyPersistence.FindByDependency(info.ID))
                        {
                            CMSLogger.Logger.Debug(string.Format("PQ: ClientProcessQueue clearing descriptor for {0}", dependencyId));
                            DataDrivenEntityPersistence.Instance.ClearDescriptorAttributes(dependencyId);
                        }
                    }

                    // Recomputed from the client's current state after dependents are cleared,
                    // then the dependency list is saved so the next update or delete can find
                    // those dependents.
                    DataDrivenEntityPersistence.Instance.SaveDescriptorAttributes(info, EntityUtil.GetDescriptorAttributes(info));
                    dependencyPersistence.Save(info.ID, EntityUtil.GetDependencyList(info));

                    if (notification == NotificationType.UPDATE)
                    {
                        // Only updates wake workflows that are waiting on this client.
                        this.NotifySleepingWorkflows(info);
                    }
                }
                else if (notification == NotificationType.DELETE)
                {
                    // A deleted client keeps an empty descriptor list. Its dependents' descriptors
                    // are cleared in parallel, and then its dependency record is removed.
                    DataDrivenEntityPersistence.Instance.SaveDescriptorAttributes(info, new List<IDataDrivenEntityDescriptorAttribute>());
                    Parallel.ForEach(dependencyPersistence.FindByDependency(info.ID), new Action<int>(dependencyId =>
                    {
                        CMSLogger.Logger.Debug(string.Format("PQ: ClientProcessQueue clearing descriptor for {0}", dependencyId));
                        DataDrivenEntityPersistence.Instance.ClearDescriptorAttributes(dependencyId);
                    }));
                    dependencyPersistence.Delete(info.ID);

                    foreach (int dependencyId in dependencyPersistence.FindByDependency(info.ID))
                    {
                        DataDrivenEntityPersistence.Instance.ClearDescriptorAttributes(dependencyId);
                    }
                }
                
                //do himage indexing
                CMSIndexQueueUtility.Instance.AsyncAddToIndexQueue(info.ID, "oe.client", info.Name, notification.ToString(), info);

                DataDrivenLogUtil.Debug("    _AsyncCommit:Done", info);
            }
            catch (Exception e)
            {
                // Failures are logged and not rethrown. When the commit runs inline, a failure
                // here does not change the result of the create, update or delete that called it.
                CMSLogger.Logger.Error(e);
            }
        }

        /// <summary>
        /// Finds workflows with this info required as a queue reference (with async queue data).
        /// Sends a notification to the appropriate queue so the relevant workflows wake.
        /// </summary>
        /// <param name="info">client info</param>
        private void NotifySleepingWorkflows(IDataDrivenInfo info)
        {
            if (info == null)
            {
                return;
            }
            try
            {
                // Each stored row names a workflow instance and the queue it is waiting on for
                // this info's id.
                List<DelayActivityQueueData> data = DelayActivityQueuePersistence.Instance.FindAll(info.ID);
                foreach (DelayActivityQueueData item in data)
                {
                    System.Workflow.Runtime.WorkflowInstance wi = null;

                    try
                    {
                        // A load failure is logged and leaves wi null, so the queue row is then
                        // deleted just as for an instance that no longer exists.
                        wi = WorkflowRuntimeSingleton.Runtime.GetWorkflow(item.InstanceId);
                    }
                    catch (Exception ex)
                    {
                        CMSLogger.Logger.Error(string.Format("Problem reloading workflow {0} for update to {1}:{2}", item.InstanceId, info.ID, info.Name), ex);
                    }

                    if (wi == null)
                    {
                        //it is done - remove it
                        DelayActivityQueuePersistence.Instance.Delete(item.QueueName);
                        CMSLogger.Logger.WarnFormat("Workflow Instance {0} is no longer there", item.InstanceId);
                        continue;
                    }

                    // Only InvalidOperationException from the enqueue is handled per item. Any
                    // other exception reaches the outer catch and stops the remaining items for
                    // this info.
                    try
                    {
                        // signal the queue
                        wi.EnqueueItem(item.QueueName, info, null, null);
                    }
                    catch (InvalidOperationException ex)
                    {
                        CMSLogger.Logger.Error("Could not signal the queue", ex);
                    }
                }
            }
            catch (Exception exp)
            {
                CMSLogger.Logger.Error(string.Format("Problem signalling workflows of update to {0}:{1}", info.ID, info.Name), exp);
            }
        }

        private void RemoveAssociations(IClientInfo clientInfo, IUserInfo userInfo)
        {
            // Finds every parent that lists this client as an associate. Only parents held in
            // clientCache get their in-memory associations updated, whether or not caching is
            // enabled.
            List<int> clubbedClientIds = ClientClientDataSession.Instance.FindParentIDsWhereAssociate(clientInfo.ID);
            foreach (int clubbedClientId in clubbedClientIds)
            {
                //Remove the client association from the principal client's descriptor
                if (this.clientCache.Contains(clubbedClientId))
                {
                    if (this.clientCache[clubbedClientId] is IClientInfo)
                    {
                        List<IDDInfoDescriptor> descriptorList = ((this.clientCache[clubbedClientId] as IClientInfo)).GetAssocations("toClient");
                        // Walks the list from the end so that removing an entry does not move
                        // unvisited entries into the current position.
                        for (int i = descriptorList.Count; i > 0; i--)
                        {
                            IClientInfoDescriptor clientDescriptor = descriptorList[i - 1] as IClientInfoDescriptor;
                            if (clientDescriptor != null && clientDescriptor.ID == clientInfo.ID)
                            {
                                descriptorList.Remove(clientDescriptor);
                            }
                        }

                        // The parent's descriptor must be in the dictionary. A missing one throws
                        // and aborts the enclosing delete through its general catch.
                        IClientInfoDescriptor clubbedClientDescriptor = this.clientDescDict[clubbedClientId];
                        // An update notification is fired for each cached parent whose association
                        // list was adjusted, using the parent's own descriptor.
                        ObjectEventArgs e = new ObjectEventArgs(NotificationClass.CLIENT, NotificationType.UPDATE, clubbedClientDescriptor, userInfo.ID);
                        this.notificationConnection.Fire(e);
                    }
                }
            }
        }
        #endregion
    }
}

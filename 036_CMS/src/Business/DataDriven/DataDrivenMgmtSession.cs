/*
 * Manages the life of data-driven cases on the server: create, create as a child, update, close,
 * reopen, delete, permanent deletion, conversion to another model, moves between parents or
 * clients, merges and Excel report output. Most changing operations follow one order: a role check
 * through RoleController, a stale-copy check through DataDrivenVersionManager.Newer, server CRUD
 * hooks around the persistence calls, a case history entry, a refresh of the descriptor caches, a
 * new version stamp and a notification. Follow-up work (descriptor attributes, text replacements,
 * dependency records, workflow signals and search indexing) goes through _AsyncCommit, run inline
 * or put in queueData for a background thread, depending on the async-on-thread setting. When
 * "enable.case.cache" is on, two concurrent dictionaries cache case descriptors by case id and by
 * client id; ComponentStartupPhase2 builds them, so it must run before any lookup.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Transactions;
using System.Threading;
using System.Collections.Concurrent;
using System.Data.SqlClient;
using System.Workflow.Runtime;
using System.Diagnostics;
using System.IO;
using System.Data;

using CMS.Business;
using CMS.Domain;
using CMS.Business.Client;
using CMS.Business.Case;
using CMS.Business.User;
using CMS.Business.Doc;
using CMS.Business.Doc.Folder;
using CMS.Business.DataDriven.Case;
using CMS.Business.Notification;
using CMS.Business.Archive.Util;
using CMS.Business.Configuration;
using CMS.Business.Exceptions;
using CMS.Business.Search;
using CMS.Business.Hooks;
using CMS.Business.Contact;
using CMS.Data.Archive;
using CMS.Data.Case;
using CMS.Data.User;
using CMS.DataDriven.Shared;
using CMS.Business.Util;
using CMS.Business.DataDriven;
using CMS.Business.DataDriven.Persistence;
using CMS.DD.Case.Report.Server;
using CMS.DD.Case.Report.Shared;
using CMS.Config;
using CMS.Security;
using CMS.Ui.DataDriven.Hooks;
using CMS.Data.Client;
using CMS.Server.Case;
using CMS.Business.Plugin;
using CMS.Data.Workflow;
using CMS.Business.Workflow;
using CMS.Business.Security.Shared;
using System.Threading.Tasks;

namespace CMS.Business.DataDriven
{

    public partial class DataDrivenMgmtSession : ADataDrivenMgmtSession, ICaseMgmtSession, IDataDrivenCaseMgmtSession
    {
        #region Member variables

        /// <summary>
        /// Resolved by name in ComponentStartupPhase2 and used for parent and child links in
        /// CreateChild, Delete and MoveChildMatter. It stays null until that phase runs. MoveCase
        /// and MergeCases resolve their own local copy instead.
        /// </summary>
        protected IRelationshipMgmtSession relationshipMgmtSession = null;

        /// <summary>
        /// Case id to descriptor, filled only by PrimeDescriptorCache, which swaps in the
        /// dictionary the persistence layer returns. With "enable.case.cache" off it stays null,
        /// and readers check the same setting before they touch it. GetComponentInfo does not
        /// check, so its catch returns an empty dictionary in that case.
        /// </summary>
        private ConcurrentDictionary<int, ICaseInfoDescriptor> idToCaseDescDict = null;
        /// <summary>
        /// Client id to the list of that client's case descriptors. Each inner List is not thread
        /// safe, so every read or change of a list happens while that list object is locked.
        /// ComponentStartupPhase2 recreates the outer dictionary on every run, which drops all old
        /// lists.
        /// </summary>
        private ConcurrentDictionary<int, List<ICaseInfoDescriptor>> clientIdToCaseDesList = null;
        /// <summary>
        /// Plugins loaded in ComponentStartupPhase2. GetCaseByCaseID runs each of them, in list
        /// order, on every case it returns so they can add values to it.
        /// </summary>
        private List<IDataDrivenInfoContributor> contributors = null;

        /// <summary>
        /// Records which entities depend on a case. _AsyncCommit saves the list after create and
        /// update, clears the dependents' descriptor attributes on update, and deletes the record
        /// on delete.
        /// </summary>
        private DataDrivenInfoDependencyPersistence dependencyPersistence = null;

        // Pending asynchronous commits keyed by case id; when a case is signalled many times
        // only the latest entry is processed once it is dequeued.
        private ConcurrentDictionary<int, object[]> queueData = new ConcurrentDictionary<int, object[]>();
        /// <summary>
        /// Created only when the async-on-thread setting is true at startup. It is marked as a
        /// background thread, so it does not keep the process alive on exit.
        /// </summary>
        private Thread queueThread = null;

        /// <summary>
        /// Loop flag for ProcessQueue. It is set before the thread starts and cleared by
        /// ComponentShutdown once queueData has drained.
        /// </summary>
        private bool processQueue = false;

        /// <summary>
        /// Holds the model id each case was converted to by Upgrade, one entry per case id. A later
        /// conversion of the same case overwrites its entry.
        /// </summary>
        private ConcurrentDictionary<int, string> upgraded = new ConcurrentDictionary<int, string>();

        /// <summary>
        /// Starts as an empty list so GetCaseByCaseID can iterate it even before
        /// ComponentStartupPhase2 replaces it with the loaded ICaseRetrieveHook plugins.
        /// </summary>
        private List<ICaseRetrieveHook> retrieveHooks = new List<ICaseRetrieveHook>();

        #endregion

        #region Construction and Session Maintenance

        /// <summary>
        /// Sets nothing itself. Caches, plugins, the relationship session and the queue thread are
        /// all set up in ComponentStartupPhase2.
        /// </summary>
        public DataDrivenMgmtSession() : base()
        {
        }

        /// <summary>
        /// Used as the prefix of the timing messages that Create, CloseCase, GetCaseByCaseID and
        /// GetSummaryCaseInfoDescriptors write to the debug log.
        /// </summary>
        public override string Name
        {
            get { return "DataDrivenMgmtSession"; }
        }

        #endregion

        #region common cms component operations

        /// <summary>
        /// Runs in this order: resolve the relationship session, create an empty client cache,
        /// prime both descriptor caches when the cache is on, load the info contributors, create
        /// the dependency store, start the queue thread when async commits are on, then load the
        /// retrieve hooks. It returns true once it gets to the end.
        /// </summary>
        public override bool ComponentStartupPhase2()
        {
            relationshipMgmtSession = SessionResolver.Resolve(typeof(IRelationshipMgmtSession), "RelationshipMgmtSession") as IRelationshipMgmtSession;

            this.clientIdToCaseDesList = new ConcurrentDictionary<int, List<ICaseInfoDescriptor>>();

            // The setting defaults to true. When it is off, neither dictionary is filled, and
            // every lookup below goes to DataDrivenCasePersistenceSession instead.
            if (CMSConfigurationSettings.GetConfigBoolean("enable.case.cache", true))
            {
                PrimeDescriptorCache();
            }

            // locate the contributors that will contribute values for a case info.
            PluginManager ipm = new PluginManager();
            ipm.InterfacePlugin = true;
            ipm.PluginType = typeof(IDataDrivenInfoContributor);

            // GetPlugins returns every plugin the manager finds for the interface. ToArray with
            // the element type gives a typed array, and the list keeps the order the manager
            // returned.
            contributors = new List<IDataDrivenInfoContributor>(ipm.GetPlugins().ToArray(typeof(IDataDrivenInfoContributor)) as IDataDrivenInfoContributor[]);
            dependencyPersistence = new DataDrivenInfoDependencyPersistence();

            // Mutating methods read this same setting each time they finish. When it is true they
            // only put work in queueData, and this thread is what later hands it to _AsyncCommit.
            if (CMSConfigurationSettings.GetConfigBoolean(EntityUtil.ASYNC_ON_THREAD_CONFIG, EntityUtil.ASYNC_ON_THREAD_CONFIG_DEFAULT))
            {
                queueThread = new Thread(new ThreadStart(ProcessQueue));
                queueThread.IsBackground = true;
                // Lowest priority lets the deferred commits give way to the threads serving
                // requests.
                queueThread.Priority = ThreadPriority.Lowest;

                // The flag must be true before Start, or ProcessQueue would see false on its first
                // test and return at once.
                processQueue = true;
                queueThread.Start();
            }

            PluginManager upgradeRetrieve = new PluginManager();
            upgradeRetrieve.InterfacePlugin = true;
            upgradeRetrieve.PluginType = typeof(ICaseRetrieveHook);
            // Cast<ICaseRetrieveHook> throws InvalidCastException if the manager returns an object
            // that does not implement the interface, so startup stops at that point.
            retrieveHooks = upgradeRetrieve.GetPlugins().Cast<ICaseRetrieveHook>().ToList();

            return true;
        }

        /// <summary>
        /// Copies storage values into the data-driven storage attribute before the base class
        /// registers the process as started. The copy runs once, guarded by a configuration key.
        /// </summary>
        public override void RegisterProcessStarted()
        {
            MigrateCaseStorageToDataDrivenAttribute();

            base.RegisterProcessStarted();
        }

        /// <summary>
        /// Runs both startup phases again. Phase 2 rebuilds the caches from the database, reloads
        /// contributors and hooks and, if async commits are on, starts another queue thread.
        /// </summary>
        public override bool ComponentReset()
        {
            ComponentStartupPhase1();

            ComponentStartupPhase2();

            CMSLogger.Logger.Info("DataDrivenMgmtSession Component Reset complete");

            return true;
        }

        /// <summary>
        /// Waits for queueData to empty, polling at the ASYNC_ON_THREAD_QUEUE_SHUTDOWN_WAIT
        /// interval, then clears the flag and aborts the thread. The wait has no time limit: it
        /// ends only when the dictionary is empty, so entries added during shutdown lengthen it.
        /// </summary>
        public override bool ComponentShutdown()
        {
            if (queueThread != null && processQueue)
            {
                while (queueData.Count != 0)
                {
                    DataDrivenLogUtil.Debug(string.Format("Waiting on CaseDataDrivenMgmtSession Asynchronous update queue to complete {0} items", queueData.Count));
                    Thread.Sleep(EntityUtil.ASYNC_ON_THREAD_QUEUE_SHUTDOWN_WAIT);
                }

                processQueue = false;
                queueThread.Abort();
            }

            return true;
        }

        /// <summary>
        /// Reports how many clients and how many case ids are in the descriptor caches. Any
        /// exception, including the null id dictionary when caching is off, gives an empty
        /// dictionary.
        /// </summary>
        public override Dictionary<string, string> GetComponentInfo()
        {
            try
            {
                Dictionary<string, string> info = new Dictionary<string, string>();
                info.Add("Client Id to case descriptor cache count", clientIdToCaseDesList.Keys.Count.ToString());
                info.Add("Id to case descriptor cache count", idToCaseDescDict.Keys.Count.ToString());
                return info;
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
                return new Dictionary<string, string>(0);
            }
        }
        #endregion

        #region Case Mgmt Session
        #region Public Functional

        /// <summary>
        /// Builds an Excel report of cases. It finds the case model matching the query's category
        /// and instance, turns each requested attribute into a table and column pair, runs the
        /// query through CaseDataSession, and writes the file into the primary archive's "File
        /// Transfer" folder. A null query throws at once. Any later failure, including a failed
        /// READ check, is logged and gives null.
        /// </summary>
        public ICaseReport CreateCaseReport(ICaseReportQuery query)
        {
            if (query == null)
            {
                throw new ArgumentNullException("Query cannot be null");
            }
            try
            {
                UserLogonContext userLogonContext = UserLogonContextHelper.LogonContext;
                RoleController.Instance.Check("Cases", new string[] { "READ" }, userLogonContext.UserId);

                IDataDrivenCaseModel caseModel = null;
                IDataDrivenClientModel clientModel = null;
                //Get the Case model for the specified category and instance
                foreach (IDataDrivenModel model in DDMdlCache.Instance.GetModels(true).Values)
                {
                    if (model != null && model is IDataDrivenCaseModel)
                    {
                        IDataDrivenCaseModel thisCaseModel = model as IDataDrivenCaseModel;
                        if (string.Compare(thisCaseModel.Category, query.Category, true) == 0
                            && string.Compare(thisCaseModel.Instance, query.Instance, true) == 0)
                        {
                            caseModel = thisCaseModel;
                        }
                    }
                    if (model is IDataDrivenClientModel)
                    {
                        clientModel = model as IDataDrivenClientModel;
                    }
                }
                if (caseModel == null)
                {
                    throw new CMSException("Could not find a query model for specified category and instance");
                }
                // The filter attribute must exist in the chosen case model, because its SqlName
                // becomes the column the WHERE clause tests.
                IDataDrivenAttributeModel queryAttribute = caseModel.GetAttributeModel(query.Param.AttributeName);
                if (queryAttribute == null)
                {
                    throw new CMSException("Could not find an attribute to match the query param attribute name");
                }

                //Working out the Report Data Query
                ICaseReportDataQuery reportDataQuery = new CaseReportDataQuery();
                List<ICaseReportDataTableColumnMap> columnMaps = new List<ICaseReportDataTableColumnMap>();
                reportDataQuery.Joins = new List<ICaseReportDataQueryJoin>();
                // Only the generic names "Name" and "Reference" map to columns of the cases table.
                // Any other CASE_GENERIC attribute name throws KeyNotFoundException, which the
                // outer catch turns into a null report.
                Dictionary<string, string> csFieldMap = new Dictionary<string, string>();
                csFieldMap.Add("Name", "name");
                csFieldMap.Add("Reference", "reference");
                Dictionary<int, string> freeTextMap = new Dictionary<int, string>();
                foreach (ICaseReportAttribute attribute in query.AttributeNames)
                {

                    // Each link type names a table: the case model's own table for data-driven
                    // attributes, and the tables "cases", "case_history", "client" and "contact"
                    // for the others. Free text adds no column and is kept apart by position.
                    switch (attribute.LinkType)
                    {
                        case CaseReportAttributeLinkType.CASE_DATA_DRIVEN:
                            IDataDrivenAttributeModel ddAttribute = caseModel.GetAttributeModel(attribute.AttributeName);
                            columnMaps.Add(new CaseReportDataTableColumnMap(caseModel.SqlName, ddAttribute.SqlName));
                            break;
                        case CaseReportAttributeLinkType.CASE_GENERIC:
                            columnMaps.Add(new CaseReportDataTableColumnMap("cases", csFieldMap[attribute.AttributeName]));
                            break;
                        case CaseReportAttributeLinkType.CASE_HISTORY:
                            columnMaps.Add(new CaseReportDataTableColumnMap("case_history", attribute.AttributeName));
                            break;
                        case CaseReportAttributeLinkType.CLIENT:
                            // A SINGLE client name reads one column of the client model's table,
                            // taken from the attribute's SqlName. Any other split type joins the
                            // "firstname" and "surname" columns of the "client" table.
                            if (attribute is CaseReportClientNameAttribute)
                            {
                                if ((attribute as CaseReportClientNameAttribute).ClientNameType == CaseReportClientNameSplitType.SINGLE)
                                {
                                    List<string> clientNameStrings = new List<string>();
                                    clientNameStrings.Add(clientModel.GetAttributeModel(attribute.AttributeName).SqlName);
                                    columnMaps.Add(new CaseReportDataTableJointColumnMap(clientModel.SqlName, clientNameStrings));
                                }
                                else
                                {
                                    List<string> clientNameStrings = new List<string>();
                                    clientNameStrings.Add("firstname");
                                    clientNameStrings.Add("surname");
                                    columnMaps.Add(new CaseReportDataTableJointColumnMap("client", clientNameStrings));
                                }
                            }
                            else
                            {
                                columnMaps.Add(new CaseReportDataTableColumnMap("client", attribute.AttributeName));
                            }
                            break;
                        case CaseReportAttributeLinkType.CONTACT:
                            columnMaps.Add(new CaseReportDataTableColumnMap("contact", attribute.AttributeName));
                            break;
                        case CaseReportAttributeLinkType.FREE_TEXT:
                            // The key is the attribute's position in query.AttributeNames. For
                            // example, with attributes [Name, free text "N/A", Reference] the text
                            // "N/A" is stored under key 1. IndexOf returns the first match, so the
                            // same attribute object listed twice gives a duplicate key and Add
                            // throws.
                            freeTextMap.Add(query.AttributeNames.IndexOf(attribute), (attribute as CaseReportFreeTextAttribute).FreeText);
                            break;
                    }
                }

                // This replaces the empty join list created above with the caller's joins, so the
                // query uses exactly the joins in the request.
                reportDataQuery.Joins = query.Joins;
                reportDataQuery.ColumnNames = columnMaps;
                reportDataQuery.QueryColumnName = queryAttribute.SqlName;
                reportDataQuery.QueryParamOperator = query.Param.Operator;
                reportDataQuery.QueryValues = query.Param.Values;
                reportDataQuery.TableName = caseModel.SqlName;
                reportDataQuery.AdditionalWhereClauses = query.AdditionalWhereClauses;
                reportDataQuery.FreeTextColumns = freeTextMap;
                reportDataQuery.OrderByClause = query.OrderByClause;

                //Execute query for report
                ICaseReportQueryResult reportQueryResult = null;
                reportQueryResult = CaseDataSession.Instance.CreateCaseReport(reportDataQuery);

                //Generate report
                string fileTransferFolderName = ServerDocumentHelper.GenerateFtName();
                string fileTransferFolder = FileSystemLayer.CombinePaths(ServerDocumentHelper.PrimaryArchive, "File Transfer");
                string filePath = FileSystemLayer.CombinePaths(fileTransferFolder, fileTransferFolderName);
                ICaseReport mockReport = new CaseReport("Claim Instruction Date Report 1", CaseReportFormat.EXCEL);
                List<string> displayColumns = new List<string>();
                Dictionary<string, string> dateFormats = new Dictionary<string, string>();
                // Display columns follow the order of AttributeNames. Date formats are keyed by
                // display name, so two date attributes with the same display name make Add throw,
                // which the outer catch turns into a null result.
                foreach (ICaseReportAttribute attribute in query.AttributeNames)
                {
                    displayColumns.Add(attribute.DisplayName);
                    if (attribute is CaseReportDateAttribute)
                    {
                        dateFormats.Add(attribute.DisplayName, (attribute as CaseReportDateAttribute).DateFormat);
                    }
                }
                CaseReportFactory.GenerateReport(reportQueryResult, CaseReportFormat.EXCEL, filePath, displayColumns, dateFormats);
                mockReport.FileTransferLocation = filePath;
                return mockReport;
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
            }
            return null;

        }

        /// <summary>
        /// Loads the logged-on user and passes it to Create(ref ...). On false, createdCaseInfo
        /// stays null. Exceptions from the inner call reach the caller unchanged.
        /// </summary>
        public bool Create(ICaseInfo caseInfo, out ICaseInfo createdCaseInfo)
        {
            DataDrivenLogUtil.Debug("Case Create(b)", caseInfo);

            createdCaseInfo = null;

            CMS.Business.User.IUserInfo currentUserInfo = UserDataSession.Instance.FindByPrimaryKey(UserLogonContextHelper.LogonContext.UserId);

            bool createResult = Create(ref caseInfo, currentUserInfo);
            if (!createResult)
            {
                return false;
            }

            createdCaseInfo = caseInfo;

            return true;
        }

        /// <summary>
        /// Creates a case in stages: the base case row, then pre-create hooks, reference
        /// assignment, data-driven rows, cached descriptor and descriptor attributes, post-create
        /// hooks, archive folder, CREATED history entry, version stamp, notification and commit. A
        /// failure or exception in the hook stages deletes the base row again. The ref argument is
        /// replaced by the object the data layer returns.
        /// </summary>
        public bool Create(ref ICaseInfo caseInfo, IUserInfo userInfo)
        {
            DataDrivenLogUtil.Debug("Case Create(a)", caseInfo);

            // Both arguments are required, the case must name a client, and it must have a
            // non-empty name. These checks throw before anything is written.
            if (caseInfo == null || userInfo == null)
            {
                throw new ArgumentNullException("caseInfo or userInfo cannot be null");
            }
            if (caseInfo.ClientId == InfoBase.INVALID_ID || string.IsNullOrEmpty(caseInfo.Name))
            {
                throw new ArgumentException("Cannot create a case with invalid client or case name");
            }

            (caseInfo as IDataDrivenCaseInfo).RegisterForChanges();

            // Control characters are stripped from the name. For dirty string attributes below,
            // only newlines survive the same cleaning, so multi-line values keep their line
            // breaks.
            caseInfo.Name = StringUtil.RemoveControlCharacters(caseInfo.Name);

            // Only non-null attributes that are marked dirty are cleaned; the loop skips unchanged
            // values and non-string values.
            foreach (IDataDrivenAttribute ddAttribute in (caseInfo as DataDrivenCaseInfo).Attributes)
            {
                if (ddAttribute == null || !ddAttribute.IsDirty) { continue; }
                if (ddAttribute.Value is string)
                {
                    ddAttribute.Value = StringUtil.RemoveControlCharactersExceptNewlines(ddAttribute.Value as string);
                }
            }

            Stopwatch watch = Stopwatch.StartNew();

            // The CREATE role check runs after input cleaning but before any write. A
            // NotAuthorizedException reaches the caller with nothing stored.
            try
            {
                UserLogonContext userLogonContext = UserLogonContextHelper.LogonContext;
                RoleController.Instance.Check("Cases", new string[] { "CREATE" }, userLogonContext.UserId);
            }
            catch (NotAuthorizedException)
            {
                throw;
            }

            // One UTC timestamp feeds both fields, so a new case starts with created and modified
            // dates that are equal.
            DateTime now = DateTime.UtcNow;

            caseInfo.CreatedDate = now;
            caseInfo.ModifiedDate = now;

            try
            {
                // Keeps the caller's reference. A previewed reference is written with the first
                // insert; after the pre-create hooks the saved value is put back, and
                // NextReference assigns the final one only if the plugin conditions still hold. If
                // the plugin throws, the error is logged and the case keeps the reference it had.
                string notes = caseInfo.Reference;

                ICaseInfoDescriptor newCaseDescriptor = null;

                //Reference retrieved from plugin instead of form
                if (CaseReferencePluginManager.Instance.HasPlugin && (string.IsNullOrEmpty(caseInfo.Reference) || CaseReferencePluginManager.Instance.Plugin.OverwriteExistingReference))
                {
                    try
                    {
                        caseInfo.Reference = CaseReferencePluginManager.Instance.Plugin.PeekNextReference(caseInfo as IDataDrivenCaseInfo);
                    }
                    catch (Exception ex)
                    {
                        CMSLogger.Logger.Error(ex);
                    }
                    // Copies the previewed reference into the data-driven "reference" attribute so
                    // the attribute and the property match when the case is stored. This copy
                    // happens only at the preview step.
                    IDataDrivenAttribute nameInfo = EntityUtil.GetAttribute("reference", caseInfo as IDataDrivenCaseInfo);
                    if (nameInfo != null)
                    {
                        nameInfo.Value = caseInfo.Reference;
                    }
                }

                // The returned object carries the new database ID. From here on, caseInfo, and the
                // caller's variable through ref, refer to it.
                caseInfo = CaseDataSession.Instance.Create(caseInfo, userInfo);

                // Pre-create hooks run after the base row exists, so they see a real ID. A false
                // result deletes that row and returns false. An exception in this block deletes
                // the row, if it has an ID, and is rethrown.
                try
                {
                    // run the pre-create hooks
                    if (!DDHooksHelper.RunPreCreateHooks(caseInfo as IDataDrivenInfo, userInfo, typeof(IDDServerCrudHook)))
                    {
                        CMSLogger.Logger.Warn("DataDrivenMgtSession: Create - pre hooks failed");
                        CaseDataSession.Instance.Delete(caseInfo.ID);
                        return false;
                    }

                    caseInfo.Reference = notes;

                    if (CaseReferencePluginManager.Instance.HasPlugin && (string.IsNullOrEmpty(caseInfo.Reference) || CaseReferencePluginManager.Instance.Plugin.OverwriteExistingReference))
                    {
                        try
                        {
                            caseInfo.Reference = CaseReferencePluginManager.Instance.Plugin.NextReference(caseInfo as IDataDrivenCaseInfo);
                        }
                        catch (Exception ex)
                        {
                            CMSLogger.Logger.Error(ex);
                        }
                    }
                }
                catch (Exception e)
                { 
                    // An ID of -1 means no base row was created, so there is nothing to delete
                    // before the exception is rethrown.
                    CMSLogger.Logger.Error(e);

                    // remove the case that has already been created.
                    if (caseInfo.ID != -1)
                    {
                        CaseDataSession.Instance.Delete(caseInfo.ID);
                    }

                    throw;
                }

                newCaseDescriptor = null;

                // Persists the data-driven attributes, caches a descriptor of the stored case and
                // saves its matter descriptor attributes, then runs the post-create hooks. An
                // exception here deletes the base row and is rethrown. A false result from the
                // post hooks returns false and leaves the stored rows and the cache entry in
                // place.
                try
                {
                    DataDrivenCasePersistenceSession.Instance.Create(caseInfo, userInfo);
                    newCaseDescriptor = new CaseInfoDescriptor(caseInfo as IDataDrivenCaseInfo);
                    AddCaseDesToCache(newCaseDescriptor);

                    DataDrivenEntityPersistence.Instance.SaveDescriptorAttributes(
                        caseInfo as IDataDrivenInfo
                        , new MatterAttributeDescriptorGenerator().GetMatterAttributes(caseInfo as IDataDrivenCaseInfo));


                    // run the post-create hooks
                    if (!DDHooksHelper.RunPostCreateHooks(caseInfo as IDataDrivenInfo, userInfo, typeof(IDDServerCrudHook)))
                    {
                        CMSLogger.Logger.Warn(string.Format("DataDrivenMgtSession: Create - post hooks failed for case {0}", caseInfo.ID));
                        return false;
                    }
                }
                catch (Exception ex)
                {
                    CMSLogger.Logger.Error(ex);

                    if (caseInfo.ID != -1)
                    {
                        CaseDataSession.Instance.Delete(caseInfo.ID);
                    }

                    throw;
                }

                DataDrivenCaseInfo ddCaseInfo = caseInfo as DataDrivenCaseInfo;
                // The case's archive folder is created only after every hook has passed, using the
                // model of the stored case.
                ArchiveFolderUtil.Instance.CreateNew(ddCaseInfo.ID, ddCaseInfo.Model);

                // Create Case History for Matter at Create
                var caseHistoryInfo = new CaseHistoryInfo(CaseHistoryInfo.Operations.CREATED);
                caseHistoryInfo.CaseId = caseInfo.ID;
                caseHistoryInfo.User = userInfo;
                CaseHistoryDataSession.Instance.Create(caseHistoryInfo);

                // The version is stamped from the descriptor before the notification is sent.
                // Later Newer checks on this case compare against that stamp.
                DataDrivenVersionManager.Instance.Set(caseInfo as IDataDrivenInfo, newCaseDescriptor, userInfo.ID, NotificationClass.CASE, NotificationType.CREATE);

                NotificationMgmtSessionSingleton.Session.Fire(
                new ObjectEventArgs(NotificationClass.CASE, NotificationType.CREATE, newCaseDescriptor, userInfo.ID));

                object[] commitData = new object[] { caseInfo, userInfo, NotificationType.CREATE };
                // When async is on, the assignment by case id replaces any entry still pending for
                // the case, so only the newest action survives. For example, an UPDATE queued and
                // then a DELETE for the same id before the thread runs leaves only the DELETE. The
                // array layout [case, user, action] is what _AsyncCommit unpacks.
                if (!CMSConfigurationSettings.GetConfigBoolean(EntityUtil.ASYNC_ON_THREAD_CONFIG, EntityUtil.ASYNC_ON_THREAD_CONFIG_DEFAULT))
                {
                    // were not queueing, do it now.
                    _AsyncCommit(commitData);
                }
                else
                {
                    // queue it to a thread...
                    queueData[caseInfo.ID] = commitData;
                }

                watch.Stop();

                DataDrivenLogUtil.Debug(string.Format("{0}.Create in {1}", Name, watch.Elapsed), caseInfo);

                return true;
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
                throw;
            }
        }

        /// <summary>
        /// Creates a case under a parent, much as Create does. The differences: a child reference
        /// plugin, when present, previews using the parent id and user; the parent link is added
        /// after the data-driven rows are stored; a RELATION CREATE notification follows the CASE
        /// one. Any failure other than NotAuthorizedException is logged and thrown again as a
        /// CMSRemoteException with a fixed message.
        /// </summary>
        public bool CreateChild(int parentCaseId, ref ICaseInfo childCaseInfo, IUserInfo userInfo)
        {
            try
            {
                UserLogonContext userLogonContext = UserLogonContextHelper.LogonContext;
                RoleController.Instance.Check("Cases", new string[] { "CREATE" }, userLogonContext.UserId);
                DateTime now = DateTime.UtcNow;
                childCaseInfo.CreatedDate = now;
                childCaseInfo.ModifiedDate = now;
                string notes = childCaseInfo.Reference;
                ICaseInfoDescriptor newCaseDescriptor = null;
                
                //Reference retrieved from plugin instead of form
                if (CaseReferencePluginManager.Instance.HasPlugin && (string.IsNullOrEmpty(childCaseInfo.Reference) || CaseReferencePluginManager.Instance.Plugin.OverwriteExistingReference))
                {
                    try
                    {
                        // If the plugin also implements IChildCaseReferencePlugin, its overload
                        // gets the parent id and user so the preview can depend on the parent.
                        // Otherwise the plain preview is used.
                        childCaseInfo.Reference = CaseReferencePluginManager.Instance.Plugin is IChildCaseReferencePlugin ?
                                                    (CaseReferencePluginManager.Instance.Plugin as IChildCaseReferencePlugin).PeekNextReference(childCaseInfo as IDataDrivenCaseInfo, parentCaseId, userInfo) :
                                                    CaseReferencePluginManager.Instance.Plugin.PeekNextReference(childCaseInfo as IDataDrivenCaseInfo);
                    }
                    catch (Exception ex)
                    {
                        CMSLogger.Logger.Error(ex);
                    }
                }
                // The ref argument now holds the stored object with its ID. Every later step,
                // including the parent link, uses it.
                childCaseInfo = CaseDataSession.Instance.Create(childCaseInfo, userInfo);

                try
                {
                    // A false result from the pre-create hooks deletes the new base row and
                    // returns false. An exception deletes it as well and, once rethrown, becomes a
                    // CMSRemoteException in the outer catch.
                    if (!DDHooksHelper.RunPreCreateHooks(childCaseInfo as IDataDrivenInfo, userInfo, typeof(IDDServerCrudHook)))
                    {
                        CMSLogger.Logger.Warn("DataDrivenMgtSession: Create - pre hooks failed");
                        CaseDataSession.Instance.Delete(childCaseInfo.ID);
                        return false;
                    }

                    childCaseInfo.Reference = notes;

                    if (CaseReferencePluginManager.Instance.HasPlugin && (string.IsNullOrEmpty(childCaseInfo.Reference) || CaseReferencePluginManager.Instance.Plugin.OverwriteExistingReference))
                    {
                        try
                        {
                            childCaseInfo.Reference = CaseReferencePluginManager.Instance.Plugin.NextReference(childCaseInfo as IDataDrivenCaseInfo);
                        }
                        catch (Exception ex)
                        {
                            CMSLogger.Logger.Error(ex);
                        }
                    }
                }
                catch (Exception)
                {
                    if (childCaseInfo.ID != -1)
                    {
                        // attempt to delete the case that has already been created.
                        CaseDataSession.Instance.Delete(childCaseInfo.ID);
                    }

                    throw;
                }

                // The parent link needs the child's final ID and its stored rows, so it is added
                // only after the pre-create hooks and reference assignment have finished.
                DataDrivenCasePersistenceSession.Instance.Create(childCaseInfo, userInfo);
                relationshipMgmtSession.AddParentChildRelationship(parentCaseId, childCaseInfo as CaseInfo);

                DataDrivenCaseInfo ddCaseInfo = childCaseInfo as DataDrivenCaseInfo;
                ArchiveFolderUtil.Instance.CreateNew(ddCaseInfo.ID, ddCaseInfo.Model);
                // Create Case History for Matter at Create
                CaseHistoryInfo caseHistoryInfo = new CaseHistoryInfo(CaseHistoryInfo.Operations.CREATED);
                caseHistoryInfo.CaseId = childCaseInfo.ID;
                caseHistoryInfo.User = userInfo;
                CaseHistoryDataSession.Instance.Create(caseHistoryInfo);

                // Unlike Create, the descriptor is cached after the history entry and just before
                // the post hooks. A false result from those hooks returns false without stamping a
                // version or notifying.
                newCaseDescriptor = new CaseInfoDescriptor(childCaseInfo as IDataDrivenCaseInfo);
                AddCaseDesToCache(newCaseDescriptor);
                if(!DDHooksHelper.RunPostCreateHooks(childCaseInfo as IDataDrivenInfo, userInfo, typeof(IDDServerCrudHook)))
                {
                    CMSLogger.Logger.Warn(string.Format("DataDrivenMgtSession: CreateChild - post hooks failed for case {0}", childCaseInfo.ID));
                    return false;
                }

                DataDrivenVersionManager.Instance.Set(childCaseInfo as IDataDrivenInfo, newCaseDescriptor, userInfo.ID, NotificationClass.CASE, NotificationType.CREATE);

                NotificationMgmtSessionSingleton.Session.Fire(
                new ObjectEventArgs(NotificationClass.CASE, NotificationType.CREATE, newCaseDescriptor, userInfo.ID));

                object[] commitData = new object[] { childCaseInfo, userInfo, NotificationType.CREATE };
                if (!CMSConfigurationSettings.GetConfigBoolean(EntityUtil.ASYNC_ON_THREAD_CONFIG, EntityUtil.ASYNC_ON_THREAD_CONFIG_DEFAULT))
                {
                    // were not queueing, do it now.
                    _AsyncCommit(commitData);
                }
                else
                {
                    // queue it to a thread...
                    queueData[childCaseInfo.ID] = commitData;
                }

                // The relation notification carries the child's descriptor, and the parent id is
                // not sent with it.
                NotificationMgmtSessionSingleton.Session.Fire(
                    new ObjectEventArgs(NotificationClass.RELATION, NotificationType.CREATE,
                    newCaseDescriptor, userInfo.ID));
            }
            catch (NotAuthorizedException)
            {
                throw;
            }
            catch (Exception e)
            {
                string msg = "Failed to create child relationship between two data driven cases";
                CMSLogger.Logger.Error(msg, e);
                throw new CMSRemoteException(msg);
            }
            return true;
        }

        /// <summary>
        /// Asks the model cache for a new instance of the CASE model and casts it to ICaseInfo. The
        /// result is null if that instance does not implement ICaseInfo.
        /// </summary>
        public ICaseInfo MakeCaseInstance()
        {
            return DDMdlCache.Instance.MakeInstance(DDMdlCache.Instance.GetModel(KnownDataDrivenEntities.CASE), true) as ICaseInfo;
        }

        /// <summary>
        /// Loads the logged-on user and passes it to Update(ref ...). On false, modifiedCaseInfo
        /// stays null. Exceptions reach the caller unchanged.
        /// </summary>
        public bool Update(ICaseInfo caseInfo, out ICaseInfo modifiedCaseInfo)
        {
            DataDrivenLogUtil.Debug("Case Update(b)", caseInfo);

            modifiedCaseInfo = null;

            CMS.Business.User.IUserInfo currentUserInfo = UserDataSession.Instance.FindByPrimaryKey(UserLogonContextHelper.LogonContext.UserId);

            bool updateResult = Update(ref caseInfo, currentUserInfo);
            if (!updateResult)
            {
                return false;
            }

            modifiedCaseInfo = caseInfo;

            return true;
        }

        /// <summary>
        /// Saves a changed case: refused when another user saved it since it was read; the update
        /// hooks run around the write, a MODIFIED history entry is kept and the change is committed
        /// and notified.
        /// </summary>
        public bool Update(ref ICaseInfo caseInfo, IUserInfo userInfo)
        {
            // The role check and the version check run outside the try, so NotAuthorizedException
            // and DataDrivenVersionException reach the caller unwrapped. Failures inside the try
            // become a CMSRemoteException.
            UserLogonContext userLogonContext = UserLogonContextHelper.LogonContext;
            RoleController.Instance.Check("Cases", new string[] { "UPDATE" }, userLogonContext.UserId);

            // Newer returns false when the stored version is newer than the caller's copy. The
            // message names the last updating user only when the version data holds a user id
            // other than the empty user's.
            if (!DataDrivenVersionManager.Instance.Newer(caseInfo as IDataDrivenInfo))
            {
                DataDrivenVersionData versionData = DataDrivenVersionManager.Instance.GetData(caseInfo as IDataDrivenInfo);

                IUserInfo updatedByUser = (versionData != null && versionData.userId != UserInfo.EmptyUser.ID) ? UserDataSession.Instance.FindByPrimaryKey(versionData.userId) : UserInfo.EmptyUser;

                string msgDetail = string.Format("'{0}' has been updated by another user, please reopen and attempt to save your changes again.", caseInfo.Name);
                if (updatedByUser.ID != UserInfo.EmptyUser.ID)
                {
                    msgDetail = string.Format("'{0}' has been updated by {1}, please reopen and attempt to save your changes again.", caseInfo.Name, updatedByUser.FriendlyName);
                }
                throw new DataDrivenVersionException(msgDetail, versionData);
            }

            try
            {
                if (!DDHooksHelper.RunPreUpdateHooks(caseInfo as IDataDrivenInfo, userInfo, typeof(IDDServerCrudHook)))
                {
                    CMSLogger.Logger.Warn(string.Format("DataDrivenMgtSession: Update - pre hooks failed for case {0}", caseInfo.ID));
                    return false;
                }

                // The modified date is set only after the pre-update hooks accept the change, so a
                // refused update leaves it as it was.
                caseInfo.ModifiedDate = DateTime.UtcNow;
                DataDrivenCasePersistenceSession.Instance.Update(ref caseInfo);

                var caseHistoryInfo = new CaseHistoryInfo(CaseHistoryInfo.Operations.MODIFIED);
                caseHistoryInfo.CaseId = caseInfo.ID;
                caseHistoryInfo.User = userInfo;
                CaseHistoryDataSession.Instance.Create(caseHistoryInfo);

                // A new descriptor built from the saved case replaces the cached one for the same
                // id in both caches.
                CaseInfoDescriptor newInfo = new CaseInfoDescriptor(caseInfo as IDataDrivenCaseInfo);
                UpdateCaseDesCache(newInfo);

                // A false result from the post hooks returns false after the rows, the history
                // entry and the cache have already been updated. Only the version stamp, the
                // commit and the notification are skipped.
                if (!DDHooksHelper.RunPostUpdateHooks(caseInfo as IDataDrivenInfo, userInfo, typeof(IDDServerCrudHook)))
                {
                    CMSLogger.Logger.Warn(string.Format("DataDrivenMgtSession: Update - post hooks failed for case {0}", caseInfo.ID));
                    return false;
                }

                DataDrivenVersionManager.Instance.Set(caseInfo as IDataDrivenInfo, newInfo, userInfo.ID, NotificationClass.CASE, NotificationType.UPDATE);

                // The commit is scheduled before the UPDATE notification is sent. When async is
                // off, the commit work has finished before any listener hears of the change.
                object[] commitData = new object[] { caseInfo, userInfo, NotificationType.UPDATE };
                if (!CMSConfigurationSettings.GetConfigBoolean(EntityUtil.ASYNC_ON_THREAD_CONFIG, EntityUtil.ASYNC_ON_THREAD_CONFIG_DEFAULT))
                {
                    _AsyncCommit(commitData);
                }
                else
                {
                    queueData[caseInfo.ID] = commitData;
                }

                NotificationMgmtSessionSingleton.Session.Fire(
                    new ObjectEventArgs(NotificationClass.CASE, NotificationType.UPDATE, newInfo, userInfo.ID));
            }
            catch (NotAuthorizedException)
            {
                throw;
            }
            catch (Exception e)
            {
                string msg = "Failed to update data driven case";
                CMSLogger.Logger.Error(msg, e);
                throw new CMSRemoteException(msg);
            }

            return true;
        }

        /// <summary>
        /// Changes only the undertaking, through CaseDataSession, using the logged-on user. It
        /// checks no version, runs no hooks, writes no history, touches no cache and sends no
        /// notification; it only schedules the commit. Failures other than NotAuthorizedException
        /// are logged and give false.
        /// </summary>
        public bool UpdateUndertaking(ICaseInfo caseInfo, Undertakings undertaking)
        {
            try
            {
                UserLogonContext userLogonContext = UserLogonContextHelper.LogonContext;
                RoleController.Instance.Check("Cases", new string[] { "UPDATE" }, userLogonContext.UserId);

                IUserInfo userInfo = UserDataSession.Instance.FindByPrimaryKey(userLogonContext.UserId);

                if (!CaseDataSession.Instance.UpdateUndertaking(caseInfo.ID, undertaking))
                {
                    return false;
                }

                object[] commitData = new object[] { caseInfo, userInfo, NotificationType.UPDATE };
                if (!CMSConfigurationSettings.GetConfigBoolean(EntityUtil.ASYNC_ON_THREAD_CONFIG, EntityUtil.ASYNC_ON_THREAD_CONFIG_DEFAULT))
                {
                    // were not queueing, do it now.
                    _AsyncCommit(commitData);
                }
                else
                {
                    // queue it to a thread...
                    queueData[caseInfo.ID] = commitData;
                }

                return true;
            }
            catch (NotAuthorizedException)
            {
                throw;
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
            }
            return false;
        }

        /// <summary>
        /// Like Update but for a closed case: the base case data is written through
        /// CaseDataSession.UpdateClosedCase, no CRUD hooks run and the descriptor cache is not
        /// refreshed. A MODIFIED history entry, a version stamp, the commit and a notification
        /// still follow. Failures become a CMSRemoteException.
        /// </summary>
        public bool UpdateClosedCase(ref ICaseInfo caseInfo, IUserInfo userInfo)
        {
            UserLogonContext userLogonContext = UserLogonContextHelper.LogonContext;
            RoleController.Instance.Check("Cases", new string[] { "UPDATE" }, userLogonContext.UserId);

            // check that we can proceed.
            if (!DataDrivenVersionManager.Instance.Newer(caseInfo as IDataDrivenInfo))
            {
                DataDrivenVersionData versionData = DataDrivenVersionManager.Instance.GetData(caseInfo as IDataDrivenInfo);

                IUserInfo updatedByUser = (versionData != null && versionData.userId != UserInfo.EmptyUser.ID) ? UserDataSession.Instance.FindByPrimaryKey(versionData.userId) : UserInfo.EmptyUser;

                string msgDetail = string.Format("'{0}' has been updated by another user, please reopen and attempt to save your changes again.", caseInfo.Name);
                if (updatedByUser.ID != UserInfo.EmptyUser.ID)
                {
                    msgDetail = string.Format("'{0}' has been updated by {1}, please reopen and attempt to save your changes again.", caseInfo.Name, updatedByUser.FriendlyName);
                }
                throw new DataDrivenVersionException(msgDetail, versionData);
            }

            // commit the changes to the case, primary db layer.
            try
            {
                CaseDataSession.Instance.UpdateClosedCase(ref caseInfo); // basic details.

                // Create Case History for Matter at Update
                var caseHistoryInfo = new CaseHistoryInfo(CaseHistoryInfo.Operations.MODIFIED);
                caseHistoryInfo.CaseId = caseInfo.ID;
                caseHistoryInfo.User = userInfo;
                CaseHistoryDataSession.Instance.Create(caseHistoryInfo);

                CaseInfoDescriptor newInfo = new CaseInfoDescriptor((caseInfo as IDataDrivenCaseInfo));
                DataDrivenVersionManager.Instance.Set(caseInfo as IDataDrivenInfo, newInfo, userInfo.ID, NotificationClass.CASE, NotificationType.UPDATE);

                object[] commitData = new object[] { caseInfo, userInfo, NotificationType.UPDATE };

                if (!CMSConfigurationSettings.GetConfigBoolean(EntityUtil.ASYNC_ON_THREAD_CONFIG, EntityUtil.ASYNC_ON_THREAD_CONFIG_DEFAULT))
                {
                    // were not queueing, do it now.
                    _AsyncCommit(commitData);
                }
                else
                {
                    // queue it to a thread...
                    queueData[caseInfo.ID] = commitData;
                }

                NotificationMgmtSessionSingleton.Session.Fire(
                    new ObjectEventArgs(NotificationClass.CASE, NotificationType.UPDATE, newInfo, userInfo.ID));
            }
            catch (NotAuthorizedException)
            {
                throw;
            }
            catch (Exception e)
            {
                string msg = "Failed to update data driven part of case";
                CMSLogger.Logger.Error(msg, e);
                throw new CMSRemoteException(msg);
            }

            return true;
        }

        /// <summary>
        /// Deletes a case. When deletion is true (the PermanentlyDeleteMatter path) the stale-copy
        /// check is skipped. The order is: pre-delete hooks, a check for child cases, write the
        /// data-driven attributes, delete the base row, DELETED history entry, archive clean-up,
        /// removal of the parent link, commit, removal from the cache, post hooks, version stamp
        /// and notification.
        /// </summary>
        public bool Delete(ICaseInfo caseInfo, IUserInfo userInfo, bool deletion = false)
        {
            // if we are not deleting permanently then ensure that the case is up to date.
            UserLogonContext userLogonContext = UserLogonContextHelper.LogonContext;
            RoleController.Instance.Check("Cases", new string[] { "DELETE" }, userLogonContext.UserId);
            if (!deletion && !DataDrivenVersionManager.Instance.Newer(caseInfo as IDataDrivenInfo))
            {
                DataDrivenVersionData versionData = DataDrivenVersionManager.Instance.GetData(caseInfo as IDataDrivenInfo);

                IUserInfo updatedByUser = (versionData != null && versionData.userId != UserInfo.EmptyUser.ID) ? UserDataSession.Instance.FindByPrimaryKey(versionData.userId) : UserInfo.EmptyUser;

                string msgDetail = string.Format("'{0}' has been updated by another user, please reopen and attempt to save your changes again.", caseInfo.Name);
                if (updatedByUser.ID != UserInfo.EmptyUser.ID)
                {
                    msgDetail = string.Format("'{0}' has been updated by {1}, please reopen before attempting to Delete.", caseInfo.Name, updatedByUser.FriendlyName);
                }
                throw new DataDrivenVersionException(msgDetail, versionData);
            }

            DataDrivenLogUtil.Debug("Case Delete", caseInfo);

            // This check comes after the role and version checks, so a null user with a stale copy
            // reports the version conflict first.
            if (userInfo == null)
            {
                throw new ArgumentException("Cannot delete. userInfo cannot be null");
            }

            try
            {
                if (!DDHooksHelper.RunPreDeleteHooks(caseInfo as IDataDrivenInfo, userInfo, typeof(IDDServerCrudHook)))
                {
                    CMSLogger.Logger.Warn(string.Format("DataDrivenMgtSession: Delete - pre hooks failed for case {0}", caseInfo.ID));
                    return false;
                }

                // The child-case check runs after the pre-delete hooks have been called. The plain
                // Exception it throws is logged and rethrown by the catch below.
                if (relationshipMgmtSession.GetChildCount(caseInfo.ID) > 0)
                {
                    throw new Exception("Cannot delete this case as it has child cases.");
                }

                // First update the item.
                DataDrivenCasePersistenceSession.Instance.Update(ref caseInfo);
                // The base row is deleted only after the data-driven attributes have been written
                // back. For a permanent deletion, that write is what stores the emptied string
                // values first.
                CaseDataSession.Instance.Delete(caseInfo.ID);

                // Create Case History for Matter at Delete
                var caseHistoryInfo = new CaseHistoryInfo(CaseHistoryInfo.Operations.DELETED);
                caseHistoryInfo.CaseId = caseInfo.ID;
                caseHistoryInfo.User = userInfo;
                CaseHistoryDataSession.Instance.Create(caseHistoryInfo);
                // The deletion flag is passed on, so the archive clean-up knows whether this is a
                // permanent deletion.
                CaseHelper.CleanArchive(caseInfo as CaseInfo, userInfo, deletion);

                // attempt to delete the relationship with the parent if one exists
                int parentId = relationshipMgmtSession.GetParentId(caseInfo.ID);
                // The parent link is removed only when GetParentId returns a real id rather than
                // INVALID_CASE_ID.
                if (parentId != CaseInfo.INVALID_CASE_ID)
                {
                    relationshipMgmtSession.DeleteParentRelationship(caseInfo.ID);
                }
                // A DELETE commit empties the case's descriptor attributes, removes its text
                // replacements and dependency record, and sends an index entry with no case
                // object.
                object[] commitData = new object[] { caseInfo, userInfo, NotificationType.DELETE };
                if (!CMSConfigurationSettings.GetConfigBoolean(EntityUtil.ASYNC_ON_THREAD_CONFIG, EntityUtil.ASYNC_ON_THREAD_CONFIG_DEFAULT))
                {
                    // were not queueing, do it now.
                    _AsyncCommit(commitData);
                }
                else
                {
                    // queue it to a thread...
                    queueData[caseInfo.ID] = commitData;
                }
                // The descriptor is rebuilt from the case, but the cache removal finds the cached
                // instance by id, so the removal works even though this object is new.
                ICaseInfoDescriptor removedInfo = new CaseInfoDescriptor(caseInfo as IDataDrivenCaseInfo);
                RemoveCaseDesFromCache(removedInfo);
                // run the post-delete hooks
                if (!DDHooksHelper.RunPostDeleteHooks(caseInfo as IDataDrivenInfo, userInfo, typeof(IDDServerCrudHook)))
                {
                    CMSLogger.Logger.Warn(string.Format("DataDrivenMgtSession: Delete - post hooks failed for case {0}", caseInfo.ID));
                    return false;
                }

                DataDrivenVersionManager.Instance.Set(caseInfo as IDataDrivenInfo, removedInfo, userInfo.ID, NotificationClass.CASE, NotificationType.DELETE);

                NotificationMgmtSessionSingleton.Session.Fire(new ObjectEventArgs(NotificationClass.CASE, NotificationType.DELETE, removedInfo, userInfo.ID));

                return true;
            }
            catch (NotAuthorizedException)
            {
                throw;
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
                throw;
            }
        }

        /// <summary>
        /// Empties every string-typed attribute not marked to be kept, deletes the case with the
        /// permanent flag, then removes rows linked to the case id from the tables listed in
        /// configuration and from the EvlaLin rows. Exceptions are logged and rethrown. A false
        /// result from Delete skips the table clean-up.
        /// </summary>
        public bool PermanentlyDeleteMatter(ICaseInfo caseInfo, IUserInfo userInfo)
        {
            bool result = true;
            string retainKey = "retain.thru.permanent.deletion";
            // Builds "Namespace.Type,Assembly" for StringSqlTypeFactory. An attribute whose
            // SqlClass ClassName equals this once its spaces are removed counts as a string, so a
            // name written as "Namespace.Type, Assembly" still matches.
            string stringSqlClass = string.Format("{0},{1}", typeof(StringSqlTypeFactory).FullName, typeof(StringSqlTypeFactory).Assembly.GetName().Name);

            try
            {
                // clear out string fields unless they are marked to be retained.
                IDataDrivenCaseInfo ddCaseInfo = caseInfo as IDataDrivenCaseInfo;

                foreach (IDataDrivenAttribute info in ddCaseInfo.Attributes)
                {
                    if (info.Model?.SqlClass?.ClassName.Replace(" ", string.Empty) == stringSqlClass)
                    {
                        // An attribute is kept only when its model has
                        // "retain.thru.permanent.deletion" set to "True" in any letter case. A
                        // missing key or any other value means the attribute is emptied.
                        if (info.Model.Attributes.ContainsKey(retainKey) && string.Compare(info.Model.Attributes.GetString(retainKey, bool.FalseString), bool.TrueString, true) == 0)
                        {
                            continue;
                        }
                        info.Value = string.Empty;
                    }
                }

                // Delete(…, true) skips the stale-copy check. Through its data-driven update it
                // stores the emptied strings before the base row goes.
                result = Delete(caseInfo, userInfo, true);
            }
            catch (Exception e)
            {
                result = false;
                CMSLogger.Logger.Error(e);
                throw;
            }

            if (!result) return result;

            try
            {
                // NOTE : tables are COLON seperated in the config key.
                string tables = CMSConfigurationSettings.GetConfigString("cms.deletion.tables", string.Empty);

                CaseSqlDataSession cs = new CaseSqlDataSession();
                // The Jalravel delete runs only when "cms.deletion.tables" is not empty. For
                // example, "tableA:tableB" gives two table names. The EvlaLin delete runs in every
                // case.
                if (!string.IsNullOrEmpty(tables))
                cs.PermanentlyDeleteJalravelRows(caseInfo.ID, tables.Split(':'));

                cs.PermanentlyDeleteEvlaLinRows(caseInfo.ID);

            }
            catch (Exception e)
            {
                result = false;
                CMSLogger.Logger.Error(e);
                throw;
            }

            return result;
        }
        
        /// <summary>
        /// Converts a case to another case model directly in SQL. It maps attributes by name and
        /// SQL type, then, in one transaction, copies values into the new model's tables, deletes
        /// rows from tables the new model lacks, sets category and instance, updates the "Matter
        /// Type" descriptor value and stamps the timestamp. After the commit it refreshes the
        /// caches, writes history, sets the version, converts folders, indexes the case and runs
        /// the convert hooks.
        /// </summary>
        public bool Upgrade(ICaseInfoDescriptor caseDes, IDataDrivenCaseModel newModel, out ICaseInfoDescriptor newCaseDes, IUserInfo userInfo)
        {
            // lets do a security check first. 
            UserLogonContext userLogonContext = UserLogonContextHelper.LogonContext;
            RoleController.Instance.Check("Cases", new string[] { "UPDATE" }, userLogonContext.UserId);

            //Get the latest from the database
            caseDes = GetCaseDescriptorById(caseDes.ID);

            IDataDrivenModel model = DDMdlCache.Instance.GetModel(caseDes.ModelId);

            // Converting to the model the case already has throws AlreadyConvertedException before
            // the try, so the caller receives it directly.
            if (string.Compare(model.ID, newModel.ID, true) == 0)
            {
                throw new AlreadyConvertedException(String.Format("The matter {0} is already of type {1}-{2}", caseDes.ID, newModel.Category, newModel.Instance));
            }

            newCaseDes = null;

            try
            {
                // Attributes are matched by name between the current model and the new model; only attributes
                // stored in a table of the new model that the current model does not already hold are copied.
                const bool concreteOnly = false;

                // transitionAttributes maps each table model of the new model to pairs (source
                // attribute model, matching destination attribute model). currentAttributes maps
                // each source attribute model to the table of the current model that stores it.
                Dictionary<IDataDrivenModel, Dictionary<IDataDrivenAttributeModel, IDataDrivenAttributeModel>> transitionAttributes = new Dictionary<IDataDrivenModel, Dictionary<IDataDrivenAttributeModel, IDataDrivenAttributeModel>>();
                Dictionary<IDataDrivenAttributeModel, IDataDrivenModel> currentAttributes = new Dictionary<IDataDrivenAttributeModel, IDataDrivenModel>();

                //all attribute models for each table of the new model
                foreach (string modelID in newModel.ModelAttributeTable.Keys)
                {
                    // Models that are not in the cache or have no SqlName have no table, so they
                    // are never used as destinations.
                    IDataDrivenModel ddModel = DDMdlCache.Instance.GetModel(modelID);
                    if (ddModel == null || string.IsNullOrWhiteSpace(ddModel.SqlName)) { continue; }
                    transitionAttributes[ddModel] = new Dictionary<IDataDrivenAttributeModel, IDataDrivenAttributeModel>();
                }

                // The first destination attribute found with the "oe.timestamp" or "timestamp"
                // role, and the model that holds it, become the column stamped once the copy is
                // done.
                IDataDrivenAttributeModel tsAttribute = null;//timestamp attribute model
                IDataDrivenModel tsModel = null;//model that contains the timestamp attribute

                //for each attribute model of the current model
                foreach (IDataDrivenAttributeModel attr in model.AttributeModels)
                {
                    // Attributes with no column name or SQL class hold no stored value, so they
                    // are never copied.
                    if (string.IsNullOrWhiteSpace(attr.SqlName) || attr.SqlClass == null)
                    {
                        //this attribute does not have database value
                        continue;
                    }

                    // The source table of an attribute is the first model in the current model's
                    // attribute table that lists it. Attributes no table lists are dropped at the
                    // check that follows.
                    foreach (string modelID in model.ModelAttributeTable.Keys)
                    {
                        //for each model associated with this current model
                        IDataDrivenModel ddModel = DDMdlCache.Instance.GetModel(modelID);
                        if (string.IsNullOrWhiteSpace(ddModel.SqlName)) continue;
                        if (model.ModelAttributeTable[modelID].Contains(attr.Name))
                        {
                            //the current model attribute has database value and is associated with the model (table)
                            currentAttributes[attr] = ddModel;
                            break;
                        }
                    }

                    if (!currentAttributes.ContainsKey(attr))
                        continue;

                    //for the same current model attribute, find a matching attribute in each to-be-transitioned model
                    foreach (IDataDrivenModel ddModel in transitionAttributes.Keys)
                    {
                        // A match needs the same attribute name, a column in the destination and
                        // the same SQL class name, ignoring case. For example, an "amount" stored
                        // as a decimal type in the old model but as a string type in the new one
                        // is not copied.
                        var matchedAttr = EntityUtil.GetAttribute(attr.Name, ddModel, concreteOnly);
                        if (matchedAttr == null || string.IsNullOrWhiteSpace(matchedAttr.SqlName) || string.Compare(attr.SqlClass.ClassName, matchedAttr.SqlClass.ClassName, true) != 0)
                        {
                            continue;
                        }

                        if (tsAttribute == null && EntityUtil.IsAttribute(new List<string> { "oe.timestamp", "timestamp" }, matchedAttr, concreteOnly))
                        {
                            //record matching timestamp attribute
                            tsAttribute = matchedAttr;
                            tsModel = ddModel;
                        }

                        // The ID attribute skips both tests below, so it can reach every
                        // destination table. Other attributes must be listed for that table in the
                        // new model. When the destination is the new model's own table, the
                        // current model's own table must also list them.
                        if (string.Compare(attr.Name, KnownEntityAttributeProperties.ID, true) != 0)
                        {
                            // if the destination model is a template AND does not have this attribute
                            if (string.Compare(newModel.ID, ddModel.ID, true) != 0 && (!newModel.ModelAttributeTable.ContainsKey(ddModel.ID) || !(newModel.ModelAttributeTable[ddModel.ID].Contains(attr.Name))))
                            {
                                continue;
                            }

                            // if the destination model and the source model are one and the same
                            if (string.Compare(newModel.ID, ddModel.ID, true) == 0)
                            {
                                if (!(model.ModelAttributeTable[model.ID].Contains(attr.Name)))
                                {   // Handle id and custom id for same model
                                    continue;
                                }
                            }
                        }

                        // If the current model already keeps this attribute in this same table,
                        // the existing row stays where it is and nothing is copied for it.
                        if (model.ModelAttributeTable.ContainsKey(ddModel.ID) && (model.ModelAttributeTable[ddModel.ID].Contains(attr.Name)))
                        {
                            //the current attribute is already stored in this table, nothing to copy.
                            continue;
                        }

                        //the matched attribute model exists in the destination model and not in the source model.
                        transitionAttributes[ddModel][attr] = matchedAttr;
                    }
                }

                // versionStamp is set only inside the transaction. It is later given to the
                // version manager whether or not a timestamp column was found.
                long versionStamp = 0;
                SqlCommand sqlCmd;

                // All statements share one connection, command and SqlTransaction. Any exception
                // rolls everything back, logs it and returns false before the caches or history
                // are touched.
                using (var connection = ConnectionManager.NewConnection)
                {
                    using (sqlCmd = new SqlCommand(string.Empty, connection))
                    {
                        SqlTransaction sqlTransaction = null;
                        try
                        {
                            // initialize and commence transaction.
                            sqlCmd.Connection.Open();
                            sqlCmd.Transaction = sqlTransaction = connection.BeginTransaction();

                            //for each model to be transitioned
                            foreach (IDataDrivenModel ddModel in transitionAttributes.Keys)
                            {
                                // A destination table is skipped when nothing maps to it, or when
                                // only the ID maps to it and the current model already has that
                                // table, since its row for the case already exists and stays.
                                if (transitionAttributes[ddModel].Count == 0
                                    || (transitionAttributes[ddModel].Count == 1 &&
                                        model.ModelAttributeTable.ContainsKey(ddModel.ID) &&
                                        (transitionAttributes[ddModel].ContainsValue(EntityUtil.GetAttribute(KnownDocumentAttributeRoles.ID, ddModel))
                                        || transitionAttributes[ddModel].ContainsKey(EntityUtil.GetAttribute(KnownDocumentAttributeRoles.ID, ddModel))))
                                    )
                                {
                                    continue;
                                }
                                //if rowCount>0, delete from the row in each table
                                sqlCmd.CommandText = string.Format("SELECT COUNT(*) FROM [{0}] WHERE [{0}].[id]={1}", ddModel.SqlName, caseDes.ID);
                                // An existing row for the case id in the destination table is
                                // deleted first, so the INSERT below does not add a second row for
                                // the same id.
                                SqlDataReader reader = sqlCmd.ExecuteReader();
                                reader.Read();
                                int rowCount = (int)reader[0];
                                reader.Close();
                                if (rowCount != 0)
                                {
                                    sqlCmd.CommandText = string.Format("DELETE FROM [{0}] WHERE [{0}].[id]={1}", ddModel.SqlName, caseDes.ID);
                                    sqlCmd.ExecuteNonQuery();
                                }

                                StringBuilder fromNameList = new StringBuilder();
                                StringBuilder toNameList = new StringBuilder();

                                // Counts, for each source table, how many of the attributes bound
                                // for this destination it holds.
                                Dictionary<IDataDrivenModel, int> countFromModelDict = new Dictionary<IDataDrivenModel, int>();

                                //count the source table of each attribute to be copied
                                foreach (IDataDrivenAttributeModel attribute in transitionAttributes[ddModel].Keys)
                                {
                                    if (currentAttributes.ContainsKey(attribute))
                                    {
                                        if (!countFromModelDict.ContainsKey(currentAttributes[attribute]))
                                        {
                                            countFromModelDict[currentAttributes[attribute]] = 0;
                                        }
                                        countFromModelDict[currentAttributes[attribute]]++;
                                    }
                                }

                                //The source table is the one that holds the highest number of the attributes to be copied.
                                IDataDrivenModel defaultModel = null;
                                // The counts are sorted ascending, so the last one is the highest.
                                // The first table in dictionary order with that count is used. For
                                // example, {A: 3, B: 1} sorts to [1, 3] and picks A. Attributes
                                // held only in B are not copied in this step.
                                List<int> countFromModelList = new List<int>(countFromModelDict.Values);
                                countFromModelList.Sort();
                                foreach (IDataDrivenModel ddModel2 in countFromModelDict.Keys)
                                {
                                    if (countFromModelDict[ddModel2] == countFromModelList[countFromModelList.Count - 1])
                                    {
                                        defaultModel = ddModel2;
                                        break;
                                    }
                                }

                                //store a "from/to" column list, selecting only the columns that are going to be copied
                                foreach (IDataDrivenAttributeModel attribute in transitionAttributes[ddModel].Keys)
                                {
                                    // Attributes from other source tables are left out, except the
                                    // ID, which is always included. fromNameList gets the
                                    // destination columns and toNameList the matching source
                                    // columns; the two lists pair up by position.
                                    if (!EntityUtil.IsAttribute(KnownDocumentAttributeRoles.ID, attribute) && currentAttributes.ContainsKey(attribute) && currentAttributes[attribute] != defaultModel)
                                    {
                                        continue;
                                    }

                                    if (fromNameList.Length != 0)
                                    {
                                        fromNameList.Append(", ");
                                    }
                                    fromNameList.AppendFormat("[{0}]", transitionAttributes[ddModel][attribute].SqlName);
                                    if (toNameList.Length != 0)
                                    {
                                        toNameList.Append(", ");
                                    }
                                    toNameList.AppendFormat("[{0}]", attribute.SqlName);
                                }

                                //construct a query to insert to the new model
                                StringBuilder sbSql = new StringBuilder();
                                // For example, destination T2 with columns id and x, copied from
                                // T1 for case 42, gives "INSERT INTO [T2] ([id], [x]) SELECT [id],
                                // [x] FROM [T1] WHERE [T1].[id]=42".
                                sbSql.AppendFormat("INSERT INTO [{0}] (", ddModel.SqlName);
                                sbSql.AppendFormat("{0}) ", fromNameList); //field list
                                sbSql.AppendFormat("SELECT {0} FROM [{1}] WHERE [{1}].[id]={2}", toNameList, defaultModel.SqlName, caseDes.ID);

                                //execute the query
                                sqlCmd.CommandText = sbSql.ToString();
                                sqlCmd.ExecuteNonQuery();
                            }

                            //Finally, delete the rows of tables of the current model that are not part of the new model.
                            foreach (string modelID in model.ModelAttributeTable.Keys)
                            {
                                // Rows in tables of the current model that the new model does not
                                // list are deleted. Tables both models share keep their rows.
                                IDataDrivenModel ddModel = DDMdlCache.Instance.GetModel(modelID);
                                if (ddModel == null || string.IsNullOrWhiteSpace(ddModel.SqlName)) continue;

                                if (!newModel.ModelAttributeTable.ContainsKey(modelID))
                                {
                                    sqlCmd.CommandText = string.Format("DELETE from [{0}] where [id]={1}", ddModel.SqlName, caseDes.ID);
                                    sqlCmd.ExecuteNonQuery();
                                }
                            }

                            // update the category and instance information to match that of the new model type.
                            sqlCmd.CommandText = string.Format("UPDATE [cases] SET [category]=@category, [instance]=@instance WHERE [id]={0}", caseDes.ID);
                            // Category and instance go in as 250-character NVarChar parameters.
                            // The parameters are cleared before the next statement because the
                            // same command object is reused.
                            sqlCmd.Parameters.Add("@category", SqlDbType.NVarChar, 250).Value = newModel.Category;
                            sqlCmd.Parameters.Add("@instance", SqlDbType.NVarChar, 250).Value = newModel.Instance;

                            sqlCmd.ExecuteNonQuery();

                            // Create the new type descriptor now that the rows correspond to the new type.
                            newCaseDes = new CaseInfoDescriptor(newModel.ID, caseDes.ID, caseDes.ClientId, caseDes.Name, caseDes.Reference, caseDes.Closed);

                            // update the matter type descriptor attribute
                            sqlCmd.CommandText = string.Format("UPDATE [dd_entitydescriptorattribute] SET [value]=@value WHERE id={0} AND name='Matter Type'",
                                caseDes.ID);
                            // The "Matter Type" descriptor value becomes "Category\Instance" of
                            // the new model. The new descriptor built just before keeps the case's
                            // id, client, name, reference and closed flag but takes the new model
                            // id.
                            sqlCmd.Parameters.Clear();
                            sqlCmd.Parameters.Add("@value", SqlDbType.NVarChar, 500).Value = string.Format("{0}\\{1}", newModel.Category, newModel.Instance);
                            sqlCmd.ExecuteNonQuery();

                            // update the modified time on the case to be that of now.
                            versionStamp = DateTime.Now.Ticks;
                            // versionStamp holds local DateTime.Now ticks. It is written into the
                            // timestamp column only if a timestamp attribute was matched.
                            if (tsAttribute != null)
                            {
                                sqlCmd.Parameters.Clear();
                                sqlCmd.CommandText = string.Format("UPDATE [{0}] SET [{1}]={2} WHERE [{0}].id={3}", tsModel.SqlName, tsAttribute.SqlName, versionStamp, caseDes.ID);
                                sqlCmd.ExecuteNonQuery();
                            }

                            sqlTransaction.Commit();
                        }
                        catch (Exception e)
                        {
                            if (sqlTransaction != null)
                            {
                                sqlTransaction.Rollback();
                            }

                            CMSLogger.Logger.Error(e);
                            return false;
                        }
                        finally
                        {
                            // The finally block closes the connection on every path, including the
                            // early return false after a rollback.
                            sqlCmd.Connection.Close();
                        }
                    }
                }

                // remove the old case reference and replace it with the new one.
                RemoveCaseDesFromCache(caseDes);
                // The old descriptor is removed by id and the one with the new model id is added,
                // so cache lookups see the converted type.
                AddCaseDesToCache(newCaseDes);

                // Create Case History for Matter at Upgrade
                var caseHistoryInfo = new CaseHistoryInfo(CaseHistoryInfo.Operations.MODIFIED);
                caseHistoryInfo.CaseId = caseDes.ID;
                caseHistoryInfo.User = userInfo;
                caseHistoryInfo.Notes = string.Format("Upgraded from '{0}' to '{1}'", model.ModelName, newModel.ModelName);
                CaseHistoryDataSession.Instance.Create(caseHistoryInfo);

                // notify of change in version, the old one has been given up and a new one adopted.
                DataDrivenVersionManager.Instance.Set(versionStamp, newCaseDes, userInfo.ID, NotificationClass.CASE, NotificationType.UPDATE);

                // A failed folder conversion is only logged, and Upgrade still returns true.
                if (!ConvertFolders(caseDes.ID, model, newModel, userInfo))
                {
                    CMSLogger.Logger.WarnFormat("Failed to upgrade folders for {0}", caseDes.ID);
                }

                CMSIndexQueueUtility.Instance.AsyncAddToIndexQueue(newCaseDes.ID, KnownDataDrivenEntities.CASE, newCaseDes.Name, NotificationType.UPDATE.ToString(), null);
                // The convert hooks are run for the IDDMatterCrudHook type with the new
                // descriptor. Their result does not change the outcome.
                DDHooksHelper.RunPostConvertHooks(newCaseDes, userInfo, typeof(IDDMatterCrudHook));
                upgraded[newCaseDes.ID] = newCaseDes.ModelId;

                NotificationMgmtSessionSingleton.Session.Fire(new ObjectEventArgs(NotificationClass.CASE, NotificationType.UPDATE, newCaseDes, userInfo.ID));

                return true;
            }
            catch (NotAuthorizedException)
            {
                throw;
            }
            catch (Exception e)
            {
                // Failures after the commit (cache, history, version or indexing) also land here
                // and return false, while the database already holds the converted case.
                CMSLogger.Logger.Error("Failed to upgrade case", e);
                return false;
            }
        }

        public bool Upgradable(IDataDrivenCaseModel ddModel)
        {
            // Defers entirely to CaseTransistionManager to decide whether the model has an upgrade
            // path.
            return CaseTransistionManager.Instance.Upgradeable(ddModel);
        }

        /// <summary>
        /// Returns closed cases the user may see: a case with no ACL entry is included, and one
        /// with an entry is included only if that entry grants the user permission. Failures other
        /// than NotAuthorizedException are logged and give the list built so far.
        /// </summary>
        public List<ICaseInfoDescriptor> GetClosedCases(IUserInfo userInfo)
        {
            List<ICaseInfoDescriptor> caseList = new List<ICaseInfoDescriptor>();

            // get the permissisons for the identified user.
            try
            {
                UserLogonContext userLogonContext = UserLogonContextHelper.LogonContext;
                RoleController.Instance.Check("Cases", new string[] { "READ" }, userLogonContext.UserId);

                Dictionary<int, CasePermissions> acl = ACLAuthorisationDataSession.Instance.FindByUserId(userInfo.ID);

                // retrieve all the identified cases and remove the unauthorised ones.
                foreach (ICaseInfoDescriptor caseDes in GetAllCaseDescriptors())
                {
                    // user level checking
                    if (caseDes.Closed && (!acl.ContainsKey(caseDes.ID) || (acl[caseDes.ID].HasPermission(userInfo.ID))))
                    {
                        caseList.Add(caseDes);
                    }
                }
            }
            catch (NotAuthorizedException)
            {
                throw;
            }
            catch (System.Exception e)
            {
                CMSLogger.Logger.Error(e);
            }

            return caseList;
        }
        
        public ArrayList GetUpgradeTransitions(IDataDrivenCaseModel caseModel)
        {
            // Returns the target model of each upgrade transition, in the order the transition
            // manager lists them.
            ArrayList transitions = CaseTransistionManager.Instance.GetUpgradeTransistions(caseModel);
            ArrayList to = new ArrayList();
            foreach (CaseTransistion ct in transitions)
            {
                to.Add(ct.toModel);
            }
            return to;
        }

        /// <summary>
        /// Archives a case. It refuses a held undertaking or a failing pre-archive hook, sets the
        /// archive status and date, marks the case closed, stores the storage value and the
        /// attributes, writes a CLOSED history entry and refreshes the cache. Then it checks the
        /// post-archive hooks, stamps the version, notifies and commits. On most failures it puts
        /// back the archive storage number it read at the start, then rethrows.
        /// </summary>
        public void CloseCase(IDataDrivenCaseInfo ddCaseInfo, out IDataDrivenCaseInfo updatedCaseInfo, IUserInfo userInfo)
        {
            if (ddCaseInfo == null)
            {
                throw new ArgumentNullException("ddCaseInfo");
            }
            var standardHook = new StandardCloseCaseHookDataSession();
            // The storage number is read before any check, so the catch below can tell whether a
            // hook moved it during this call.
            var previousValue = standardHook.GetNextNumber(false);
            DataDrivenLogUtil.Debug("Case Close", ddCaseInfo);

            UserLogonContext userLogonContext = UserLogonContextHelper.LogonContext;
            RoleController.Instance.Check("Cases", new string[] { "UPDATE" }, userLogonContext.UserId);

            if (!DataDrivenVersionManager.Instance.Newer(ddCaseInfo))
            {
                DataDrivenVersionData versionData = DataDrivenVersionManager.Instance.GetData(ddCaseInfo);

                IUserInfo updatedByUser = (versionData != null && versionData.userId != UserInfo.EmptyUser.ID) ? UserDataSession.Instance.FindByPrimaryKey(versionData.userId) : UserInfo.EmptyUser;

                string msgDetail = string.Format("'{0}' has been updated by another user, please reopen and attempt to save your changes again.", ddCaseInfo.Name);
                if (updatedByUser.ID != UserInfo.EmptyUser.ID)
                {
                    msgDetail = string.Format("'{0}' has been updated by {1}, please reopen before attempting to Archive.", ddCaseInfo.Name, updatedByUser.FriendlyName);
                }
                throw new DataDrivenVersionException(msgDetail, versionData);
            }

            try
            {
                Stopwatch watch = Stopwatch.StartNew();

                #region Archive Checks

                // A held undertaking blocks archiving. Its exception is logged in its own catch
                // and rethrown without resetting the storage number.
                if ((ddCaseInfo as ICaseInfo).Undertaking == Undertakings.Held) //Undertaking still exists
                {
                    throw new ArchiveCaseUnderatkingHeldException();
                }
                string storage = (ddCaseInfo as ICaseInfo).Storage;

                #endregion

                // run the pre-archive hooks
                bool preArchiveResult = DDHooksHelper.RunPreArchiveHooks(
                    ddCaseInfo, userInfo,
                    typeof(IDDServerCrudHook));

                if (preArchiveResult)
                {
                    DataDrivenLogUtil.Debug("DataDrivenMgtSession: CloseCase - pre archive hooks ran successfully", ddCaseInfo.ID, ddCaseInfo.ModelId);
                }
                else
                {
                    CMSLogger.Logger.Warn(string.Format("DataDrivenMgtSession: CloseCase - pre archive hooks failed for case {0}", ddCaseInfo.ID));
                    throw new CMSException(string.Format("DataDrivenMgtSession: CloseCase - pre archive hooks failed for case {0}", ddCaseInfo.ID));
                }

                // The status changes only when the model sets an "archive.status.value". The
                // ordinal, case-sensitive test keeps "Completed" and "Not Proceeding". For
                // example, "In Progress" with a configured value of "Closed" becomes "Closed".
                var statusAttr = ((IDataDrivenInfo)ddCaseInfo)["archive.status.attribute"];
                if (statusAttr != null && statusAttr.Value != null)
                {
                    string oldValue = statusAttr.Value as string;
                    string closedValue = statusAttr.Model.Attributes.GetString("archive.status.value", string.Empty);
                    if (!string.IsNullOrEmpty(closedValue) &&
                        string.Compare(oldValue, "Completed") != 0 &&
                        string.Compare(oldValue, "Not Proceeding") != 0)
                    {
                        statusAttr.Value = closedValue;
                    }
                }

                (ddCaseInfo as ICaseInfo).Closed = true;
                (ddCaseInfo as ICaseInfo).ModifiedDate = DateTimeUtil.CurrentUtcTime;

                // The attribute name comes from "cms.archived.date.attribute" (default
                // "archiveddate"). An existing date is kept only if it is a DateTime later than
                // MIN_VALUE and the attribute has a UI control class. Otherwise the current UTC
                // time is used.
                IDataDrivenAttribute archiveDate = EntityUtil.GetAttribute(CMSConfigurationSettings.GetConfigString("cms.archived.date.attribute", "archiveddate"), ddCaseInfo);
                if (archiveDate != null)
                {
                    DateTime cd = archiveDate.Value is DateTime ? (DateTime)archiveDate.Value : DateTimeUtil.MIN_VALUE;
                    if (cd <= DateTimeUtil.MIN_VALUE || archiveDate.Model.UiControl == null || string.IsNullOrWhiteSpace(archiveDate.Model.UiControl.ClassName))
                    {
                        // default the archive date to the current date-time
                        cd = DateTimeUtil.CurrentUtcTime;
                    }
                    archiveDate.Value = cd;
                }

                // The persistence layer is given the case id and its storage value, then the full
                // update writes the closed flag, status and date.
                DataDrivenCasePersistenceSession.Instance.Close(ddCaseInfo.ID, (ddCaseInfo as ICaseInfo).Storage);

                ICaseInfo caseInfo = ddCaseInfo as ICaseInfo;
                DataDrivenCasePersistenceSession.Instance.Update(ref caseInfo);

                // Create Case History for Matter at Archiving
                var caseHistoryInfo = new CaseHistoryInfo(CaseHistoryInfo.Operations.CLOSED);
                caseHistoryInfo.CaseId = ddCaseInfo.ID;
                caseHistoryInfo.User = userInfo;
                CaseHistoryDataSession.Instance.Create(caseHistoryInfo);

                // update the case cache.
                ICaseInfoDescriptor closedInfo = GetCaseDescriptorById(ddCaseInfo.ID);
                // Without caching, a new descriptor is loaded here; with caching, the cached
                // object itself is marked closed before it is replaced. A null result throws, and
                // the catch handles it like any other failure.
                closedInfo.Closed = true;
                UpdateCaseDesCache(closedInfo);

                if (!DDHooksHelper.RunPostArchiveHooks(ddCaseInfo, userInfo,
                    typeof(IDDServerCrudHook)))
                {
                    CMSLogger.Logger.Warn(string.Format("DataDrivenMgtSession: CloseCase - Post archive hooks failed for case {0}", ddCaseInfo.ID));
                    throw new CMSException(string.Format("DataDrivenMgtSession: CloseCase - Post archive hooks failed for case {0}", ddCaseInfo.ID));
                }

                DataDrivenVersionManager.Instance.Set(ddCaseInfo, closedInfo, userInfo.ID, NotificationClass.CASE, NotificationType.UPDATE);

                NotificationMgmtSessionSingleton.Session.Fire(
                new ObjectEventArgs(NotificationClass.CASE, NotificationType.UPDATE, closedInfo, userInfo.ID));

                // Unlike Create, the commit here is scheduled after the notification has been
                // sent.
                object[] commitData = new object[] { caseInfo, userInfo, NotificationType.UPDATE };
                if (!CMSConfigurationSettings.GetConfigBoolean(EntityUtil.ASYNC_ON_THREAD_CONFIG, EntityUtil.ASYNC_ON_THREAD_CONFIG_DEFAULT))
                {
                    // were not queueing, do it now.
                    _AsyncCommit(commitData);
                }
                else
                {
                    // queue it to a thread...
                    queueData[caseInfo.ID] = commitData;
                }

                watch.Stop();

                DataDrivenLogUtil.Debug(string.Format("{0}.CloseCase in {1}", Name, watch.Elapsed), ddCaseInfo);

                updatedCaseInfo = ddCaseInfo;
            }
            catch (ArchiveCaseUnderatkingHeldException e)
            {
                CMSLogger.Logger.Error(string.Format("Cannot Archive case {0} because an undertaking is HELD", ddCaseInfo.ID), e);
                throw;
            }
            catch (NotAuthorizedException)
            {
                throw;
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(string.Format("Failed to close case {0}", ddCaseInfo.ID), e);
                CMSLogger.Logger.Error("Reverting the value of archive_storage_number");
                var currentValue = standardHook.GetNextNumber(false);
                // The number is written back only if it moved and is not 1. For example, 57 at the
                // start and 58 now resets it to 57, while a current value of 1 is left alone.
                if (currentValue != 1 && currentValue != previousValue)
                {
                    standardHook.UpdateNextNumber(previousValue);
                }
                throw;
            }
        }
        
        /// <summary>
        /// Reactivates a closed case. It reloads the case, checks its version, clears Closed, sets
        /// the archive status to "In Progress" through a full session Update, then runs the
        /// pre-reactivate hooks, reopens it in persistence, writes a REOPENED history entry,
        /// refreshes the cache, stamps the version, notifies, indexes and runs the post-reactivate
        /// hooks. Failures other than NotAuthorizedException give false.
        /// </summary>
        public bool ReopenCase(ICaseInfoDescriptor caseInfoDescriptor, IUserInfo userInfo)
        {
            DataDrivenLogUtil.Debug("Case Reopen", caseInfoDescriptor);

            // Update Case
            UserLogonContext userLogonContext = UserLogonContextHelper.LogonContext;
            RoleController.Instance.Check("Cases", new string[] { "UPDATE" }, userLogonContext.UserId);

            // A fresh copy is read so that the version check and the changes below start from
            // stored data rather than the caller's descriptor.
            CaseInfo caseInfo = DataDrivenCasePersistenceSession.Instance.FindByPrimaryKey(caseInfoDescriptor.ID, false);
            if (caseInfo == null)
            {
                CMSLogger.Logger.Error(string.Format("Failed to find case {0} for reopen.", caseInfoDescriptor.ID));
                return false;
            }

            if (!DataDrivenVersionManager.Instance.Newer(caseInfo as IDataDrivenInfo))
            {
                DataDrivenVersionData versionData = DataDrivenVersionManager.Instance.GetData(caseInfo as IDataDrivenInfo);

                IUserInfo updatedByUser = (versionData != null && versionData.userId != UserInfo.EmptyUser.ID) ? UserDataSession.Instance.FindByPrimaryKey(versionData.userId) : UserInfo.EmptyUser;

                string msgDetail = string.Format("'{0}' has been updated by another user, please reopen and attempt to save your changes again.", caseInfo.Name);
                if (updatedByUser.ID != UserInfo.EmptyUser.ID)
                {
                    msgDetail = string.Format("'{0}' has been updated by {1}, please reopen before attempting to Reactivate.", caseInfo.Name, updatedByUser.FriendlyName);
                }
                throw new DataDrivenVersionException(msgDetail, versionData);
            }

            try
            {
                caseInfo.ModifiedDate = DateTime.UtcNow;
                caseInfo.Closed = false;

                //set archivedstatus to inprogress
                IDataDrivenAttribute archiveAttr = EntityUtil.GetAttribute("archive.status.attribute", caseInfo as DataDrivenCaseInfo);
                ICaseInfo ci;

                if (archiveAttr != null)
                {
                    archiveAttr.Value = "In Progress";
                    try
                    {
                        // The status change goes through the full session Update, with its own
                        // version check and hooks. Any failure or false result returns false
                        // before the pre-reactivate hooks run or the case is reopened.
                        if (!DDCaseMgmtSession.Session.Update(caseInfo, out ci))
                            throw new Exception("It was not possible to set status to In Progress, please ensure that all matter and accounting data has been completed.");
                    }
                    catch (Exception)
                    {
                        CMSLogger.Logger.Warn(string.Format("DataDrivenMgtSession: ReopenCase - could not update status attribute for case {0}", caseInfo));
                        return false;
                    }
                }
                bool preReactivateResult = DDHooksHelper.RunPreReactivateHooks(caseInfo as IDataDrivenCaseInfo, userInfo, typeof(IDDServerCrudHook));
                if (!preReactivateResult)
                {
                    CMSLogger.Logger.Warn(string.Format("DataDrivenMgtSession: ReopenCase - pre PreReactivate hooks failed for case {0}", caseInfo.ID));
                    return false;
                }

                DataDrivenCasePersistenceSession.Instance.Reopen(caseInfo.ID);

                // Create Case History for Matter at Reopening
                var caseHistoryInfo = new CaseHistoryInfo(CaseHistoryInfo.Operations.REOPENED);
                caseHistoryInfo.CaseId = caseInfo.ID;
                caseHistoryInfo.User = userInfo;
                CaseHistoryDataSession.Instance.Create(caseHistoryInfo);

                //update case cache
                ICaseInfoDescriptor reopenedInfo = new CaseInfoDescriptor(caseInfo as IDataDrivenCaseInfo);
                UpdateCaseDesCache(reopenedInfo);

                DataDrivenVersionManager.Instance.Set(caseInfo as IDataDrivenInfo, reopenedInfo, userInfo.ID, NotificationClass.CASE, NotificationType.UPDATE);

                NotificationMgmtSessionSingleton.Session.Fire(
        new ObjectEventArgs(NotificationClass.CASE, NotificationType.UPDATE, reopenedInfo, userInfo.ID));

                // Tell the search engine that we have an updated case
                CMSIndexQueueUtility.Instance.AsyncAddToIndexQueue(reopenedInfo.ID, KnownDataDrivenEntities.CASE, reopenedInfo.Name, NotificationType.UPDATE.ToString(), null);

                preReactivateResult = DDHooksHelper.RunPostReactivateHooks(caseInfo as IDataDrivenCaseInfo, userInfo, typeof(IDDServerCrudHook));
                // A false result from the post-reactivate hooks returns false after the case has
                // already been reopened, notified and indexed.
                if (!preReactivateResult)
                {
                    CMSLogger.Logger.Warn(string.Format("DataDrivenMgtSession: ReopenCase - post PreReactivate hooks failed for case {0}", caseInfo));
                    return false;
                }

                return true;
            }
            catch (NotAuthorizedException)
            {
                throw;
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
            }
            return false;
        }

        public List<IClientInfoDescriptor> GetClientsOfClosedCases(string category)
        {
            try
            {
                UserLogonContext userLogonContext = UserLogonContextHelper.LogonContext;
                RoleController.Instance.Check("Cases", new string[] { "READ" }, userLogonContext.UserId);

               // Asks the persistence layer for the clients that have closed cases in the
               // category. Other failures are logged and give null, not an empty list.
               return DataDrivenCasePersistenceSession.Instance.FindClientIdsForClosedCases(category);
            }
            catch (NotAuthorizedException)
            {
                throw;
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(string.Format("Failed to get GetClientsOfClosedCases for category {0}", category), e);
            }

            return null;
        }

        /// <summary>
        /// Gives the full case serialised and compressed to bytes, or null when no case matches the
        /// id.
        /// </summary>
        public byte[] GetRawCaseByCaseID(int caseId)
        {
            DataDrivenLogUtil.Debug("Case Find (a)", caseId, KnownDataDrivenEntities.CASE);

            ICaseInfo caseInfo = GetCaseByCaseID(caseId);

            if (caseInfo == null)
                return null;

            // The whole object graph returned by GetCaseByCaseID, including what contributors and
            // hooks added, is serialised.
            return ZipUtil.SerialiseAndCompressToBytes(caseInfo);
        }

        /// <summary>
        /// Same as the other overload, but only the named attributes are loaded before serialising.
        /// </summary>
        public byte[] GetRawCaseByCaseID(int caseId, List<string> attributes)
        {
            DataDrivenLogUtil.Debug("Case Find (b)", caseId, KnownDataDrivenEntities.CASE);

            IDataDrivenCaseInfo caseInfo = GetCaseByCaseID(caseId, attributes);

            if (caseInfo == null)
                return null;

            return ZipUtil.SerialiseAndCompressToBytes(caseInfo);
        }

        public ICaseInfo GetCaseByCaseID(int caseId)
        {
            DataDrivenLogUtil.Debug("Case Find (c)", caseId, KnownDataDrivenEntities.CASE);

            // Full load, excluding deleted cases.
            return (GetCaseByCaseID(caseId, null, false, false) as ICaseInfo);
        }
        public ICaseInfo GetCaseByCaseID(int caseId, bool shallow)
        {
            DataDrivenLogUtil.Debug("Case Find (d)", caseId, KnownDataDrivenEntities.CASE);

            // Shallow or full as asked, with deleted cases excluded by the default parameter.
            return (GetCaseByCaseID(caseId, null, shallow) as ICaseInfo);
        }

        public ICaseInfo GetCaseByCaseID(int caseId, bool shallow, bool includeDeleted)
        {
            DataDrivenLogUtil.Debug("Case Find (c)", caseId, KnownDataDrivenEntities.CASE);

            // Lets the caller include deleted cases; the attribute list is null.
            return (GetCaseByCaseID(caseId, null, shallow, includeDeleted) as ICaseInfo);
        }

        public IDataDrivenCaseInfo GetCaseByCaseID(int caseId, List<string> attributes)
        {
            DataDrivenLogUtil.Debug("Case Find (e)", caseId, KnownDataDrivenEntities.CASE);

            // Loads the named attributes with shallow set to false.
            return GetCaseByCaseID(caseId, attributes, false);
        }

        /// <summary>
        /// Every GetCaseByCaseID overload ends here. After the READ check it loads the case,
        /// passing !shallow and shallow as two separate flags. It runs every contributor, then
        /// every retrieve hook, on the result, and returns null when no case is found. Only
        /// NotAuthorizedException is caught, and it is rethrown.
        /// </summary>
        public IDataDrivenCaseInfo GetCaseByCaseID(int caseId, List<string> attributes, bool shallow, bool includeDeleted = false)
        {
            DataDrivenLogUtil.Debug("Case Find (f)", caseId, KnownDataDrivenEntities.CASE);

            UserLogonContext userLogonContext = null;

            try
            {
                var watch = Stopwatch.StartNew();

                userLogonContext = UserLogonContextHelper.LogonContext;
                RoleController.Instance.Check("Cases", new string[] { "READ" }, userLogonContext.UserId);

                DataDrivenLogUtil.Debug(string.Format("{0}.GetCaseByCaseID after security in {1}", Name, watch.Elapsed), caseId, KnownDataDrivenEntities.CASE);

                IDataDrivenInfo caseInfo = DataDrivenCasePersistenceSession.Instance.FindByPrimaryKey(caseId, attributes, null, !shallow, shallow, includeDeleted) as IDataDrivenInfo;
                if (caseInfo == null)
                {
                    return null;
                }

                DataDrivenLogUtil.Debug(string.Format("{0}.GetCaseByCaseID after persistence in {1}", Name, watch.Elapsed), caseInfo);

                // Contributors get the info by ref, so one may replace the object that later
                // contributors and the hooks receive.
                foreach (IDataDrivenInfoContributor contributor in contributors)
                {
                    contributor.Contribute(ref caseInfo);
                }

                watch.Stop();

                DataDrivenLogUtil.Debug(string.Format("{0}.GetCaseByCaseID in {1}", Name, watch.Elapsed), caseInfo);

                foreach (ICaseRetrieveHook hook in retrieveHooks)
                {
                    hook.Update(caseInfo as IDataDrivenCaseInfo);
                }

                return caseInfo as IDataDrivenCaseInfo;
            }
            catch (NotAuthorizedException)
            {
                throw;
            }
        }

        /// <summary>
        /// Wraps the base-table results for the client in a CaseIterator. Only the role check
        /// applies; no ACL filter is used.
        /// </summary>
        public CaseIterator GetCasesByClientID(int clientID)
        {
            try
            {
                UserLogonContext userLogonContext = UserLogonContextHelper.LogonContext;
                RoleController.Instance.Check("Cases", new string[] { "READ" }, userLogonContext.UserId);
                return new CaseIterator(CaseDataSession.Instance.FindByClientID(clientID));
            }
            catch (NotAuthorizedException)
            {
                throw;
            }
        }

        /// <summary>
        /// With the cache on, it copies the client's cached list while holding its lock, so the ACL
        /// filter runs outside the lock on a stable copy. A client with no cached list gives an
        /// empty list. With the cache off, every call queries the database.
        /// </summary>
        public List<ICaseInfoDescriptor> GetCaseDescriptorsByClientID(int clientID)
        {
            try
            {
                UserLogonContext userLogonContext = UserLogonContextHelper.LogonContext;
                List<ICaseInfoDescriptor> cases = new List<ICaseInfoDescriptor>();

                // minimal user level security check
                RoleController.Instance.Check("Cases", new string[] { "READ" }, userLogonContext.UserId);

                if (!CMSConfigurationSettings.GetConfigBoolean("enable.case.cache", true))
                {
                    cases = DataDrivenCasePersistenceSession.Instance.FindAllCaseDescriptors(clientID);
                    return RemoveUnauthorisedCases(cases, userLogonContext.UserId);
                }

                if (!this.clientIdToCaseDesList.ContainsKey(clientID))
                {
                    return cases;
                }

                List<ICaseInfoDescriptor> cached = clientIdToCaseDesList[clientID];
                lock (cached)
                {
                    cases = new List<ICaseInfoDescriptor>(cached);
                }

                return RemoveUnauthorisedCases(cases, userLogonContext.UserId);
            }
            catch (NotAuthorizedException)
            {
                throw;
            }
        }

        /// <summary>
        /// With the cache on, it returns the shared cached descriptor, so changes made by the
        /// caller reach the cache. A missing id gives null. With the cache off, it loads the case
        /// and builds a new descriptor.
        /// </summary>
        public ICaseInfoDescriptor GetCaseDescriptorById(int caseID)
        {
            try
            {
                UserLogonContext userLogonContext = UserLogonContextHelper.LogonContext;
                RoleController.Instance.Check("Cases", new string[] { "READ" }, userLogonContext.UserId);

                if (!CMSConfigurationSettings.GetConfigBoolean("enable.case.cache", true))
                {
                    IDataDrivenCaseInfo caseInfo = DataDrivenCasePersistenceSession.Instance.FindByPrimaryKey(caseID, false) as IDataDrivenCaseInfo;

                    return caseInfo != null ? new CaseInfoDescriptor(caseInfo) : null;
                }

                if (!idToCaseDescDict.ContainsKey(caseID))
                {
                    return null;
                }

                ICaseInfoDescriptor caseDes = idToCaseDescDict[caseID];

                return caseDes;
            }
            catch (NotAuthorizedException)
            {
                throw;
            }
        }

        /// <summary>
        /// Results follow the order of caseIds, and ids with no descriptor are skipped. The cache
        /// setting is read again for each id. No ACL filter is applied.
        /// </summary>
        public List<ICaseInfoDescriptor> GetCaseDescriptors(List<int> caseIds)
        {
            try
            {
                List<ICaseInfoDescriptor> cases = new List<ICaseInfoDescriptor>();

                UserLogonContext userLogonContext = UserLogonContextHelper.LogonContext;
                RoleController.Instance.Check("Cases", new string[] { "READ" }, userLogonContext.UserId);

                foreach (int caseDescriptorId in caseIds)
                {
                    if (!CMSConfigurationSettings.GetConfigBoolean("enable.case.cache", true))
                    {
                        ICaseInfoDescriptor caseDes = GetCaseDescriptorById(caseDescriptorId);
                        if (caseDes != null)
                        {
                            cases.Add(caseDes);
                        }
                        continue;
                    }
                    if (idToCaseDescDict.ContainsKey(caseDescriptorId))
                    {
                        cases.Add(idToCaseDescDict[caseDescriptorId]);
                    }
                }

                return cases;
            }
            catch (NotAuthorizedException)
            {
                throw;
            }
        }

        public ICaseInfoDescriptor GetCaseByReference(string caseReference)
        {
            try
            {
                UserLogonContext userLogonContext = UserLogonContextHelper.LogonContext;
                RoleController.Instance.Check("Cases", new string[] { "READ" }, userLogonContext.UserId);

                // Goes straight to the persistence layer whatever the cache setting. Failures
                // other than NotAuthorizedException are logged and give null.
                return DataDrivenCasePersistenceSession.Instance.GetCaseByReference(caseReference);
            }
            catch (NotAuthorizedException)
            {
                throw;
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
                return null;
            }
        }

        public List<ICaseInfoDescriptor> GetAllCaseDescriptors()
        {
            try
            {
                UserLogonContext userLogonContext = UserLogonContextHelper.LogonContext;
                RoleController.Instance.Check("Cases", new string[] { "READ" }, userLogonContext.UserId);

                // Copies into a new list, so callers can change it freely. With the cache off,
                // each call reads every descriptor from the database.
                var list = CMSConfigurationSettings.GetConfigBoolean("enable.case.cache", true) ?
                    idToCaseDescDict.Values : DataDrivenCasePersistenceSession.Instance.FindAllCaseDescriptors().Values;
                List<ICaseInfoDescriptor> caseInfoList = new List<ICaseInfoDescriptor>();
                foreach (var item in list)
                {
                    caseInfoList.Add(item);
                }
                return caseInfoList;
            }
            catch (NotAuthorizedException)
            {
                throw;
            }
        }
        
        /// <summary>
        /// Keeps the descriptor only when the full case loads and was modified after sinceDate.
        /// Each call loads a whole case.
        /// </summary>
        private ICaseInfoDescriptor IsOverDated(ICaseInfoDescriptor cd, DateTime sinceDate)
        {
            if(cd == null)
            return null;
            ICaseInfo ci = GetCaseByCaseID(cd.ID);
            if(ci != null && ci.ModifiedDate > sinceDate)
            return cd;

            return null;

        }

        /// <summary>
        /// Collects the root folders of closed cases, then all their documents, and passes them to
        /// the document session to move into the secondary archive. "daily" limits the cases to
        /// those modified after midnight two days ago and "weekly" after eight days ago; any other
        /// interval takes every closed case. Any failure, or no secondary archive setting, gives
        /// false.
        /// </summary>
        public bool MoveAllClosedCasesDocsToSecondaryArchive(string interval, string endTime)
        {
            try
            {
                if (string.IsNullOrEmpty(ServerDocumentHelper.SecondaryArchive))
                {
                    CMSLogger.Logger.Error("Secondary Archive Folder is not defined in config.");
                    return false;
                }

                List<ICaseInfoDescriptor> closedCaseCds = new List<ICaseInfoDescriptor>();
                List<IFolderInfo> caseRootFolderList = new List<IFolderInfo>();

                // For example, a "daily" run on the 10th sets sinceDate to midnight of the 8th.
                // DateTime.MinValue marks "no date filter", and the test below relies on that.
                DateTime sinceDate = (interval.ToLower() == "daily") ? DateTime.Today.AddDays(-2) : (interval.ToLower() == "weekly") ? DateTime.Today.AddDays(-8) : DateTime.MinValue;

                closedCaseCds = GetAllCaseDescriptors().Where(cd => cd.Closed == true).ToList();
                if(sinceDate > DateTime.MinValue)
                {
                    closedCaseCds = closedCaseCds.Select(cd=> IsOverDated(cd, sinceDate)).Where(cd=> cd != null).ToList();
                }
                
                foreach (ICaseInfoDescriptor cd in closedCaseCds)
                {
                    caseRootFolderList.AddRange(DocumentFolderMgmtSessionSingleton.Instance.GetRootFolders(cd.ID));
                }
                // Distinct removes repeated folder entries before the documents are gathered, and
                // the document list is made distinct as well before it is handed on.
                caseRootFolderList = caseRootFolderList.Distinct().ToList();

                List<IDocumentInfo> caseRootDocList = new List<IDocumentInfo>();
                foreach (IFolderInfo folder in caseRootFolderList)
                {
                    List<IDocumentInfo> docList = DocumentMgmtSessionSingleton.MasterSession.GetRootDocumentsRecursive(folder);
                    caseRootDocList.AddRange(docList);
                }

                return DocumentMgmtSessionSingleton.MasterSession.MoveAllClosedCasesDocsToSecondaryArchive(caseRootDocList.Distinct().ToList(), endTime);
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
            }

            return false;
        }

        public int GetCaseCount(int clientID)
        {
            try
            {
                UserLogonContext userLogonContext = UserLogonContextHelper.LogonContext;
                RoleController.Instance.Check("Cases", new string[] { "READ" }, userLogonContext.UserId);

                // The count comes from the base case data session, not from the descriptor cache.
                return CaseDataSession.Instance.GetCaseCount(clientID);
            }
            catch (NotAuthorizedException)
            {
                throw;
            }
        }

        /// <summary>
        /// Returns the values the persistence layer finds for the attribute's column in the model's
        /// table. A null model or empty name throws before the try. An unknown attribute, one with
        /// no column, or any later failure gives an empty list.
        /// </summary>
        public List<string> GetUniqueValues(IDataDrivenModel model, string attributeName)
        {
            if (model == null)
                throw new ArgumentNullException("IDataDrivenModel model");
            if (string.IsNullOrEmpty(attributeName))
                throw new ArgumentNullException("string attributeName");

            try
            {
                IDataDrivenAttributeModel attributeModel = model.GetAttributeModel(attributeName);
                if (attributeModel == null || string.IsNullOrEmpty(attributeModel.SqlName))
                {
                    return new List<string>();
                }
                string sqlAttributeName = attributeModel.SqlName;
                return DataDrivenCasePersistenceSession.Instance.GetUniqueValues(model.SqlName, sqlAttributeName);
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
                return new List<string>();
            }
        }

        /// <summary>
        /// Looks the model up by id and asks the persistence layer for the requested page of
        /// summaries. An unknown model id and any other failure are logged and wrapped in a
        /// CMSException with the original as inner exception.
        /// </summary>
        public IPagedCollection<ICaseSummaryInfoDescriptor> GetSummaryCaseInfoDescriptors(string modelId, List<string> attributeNames, int from, int to, List<IDataDrivenQueryElement> queryElements, IDataDrivenQuerySort querySort)
        {
            try
            {
                Stopwatch watch = Stopwatch.StartNew();
                UserLogonContext userLogonContext = UserLogonContextHelper.LogonContext;
                RoleController.Instance.Check("Cases", new string[] { "READ" }, userLogonContext.UserId);

                IDataDrivenModel model = DDMdlCache.Instance.GetModel(modelId);
                if (model == null)
                {
                    throw new CMSException(string.Format("No model found for model id {0}", modelId));
                }

                IPagedCollection<ICaseSummaryInfoDescriptor> retval = DataDrivenCasePersistenceSession.Instance.GetSummaryCaseInfoDescriptors(model, attributeNames, from, to, queryElements, querySort);
                watch.Stop();
                DataDrivenLogUtil.Debug(string.Format("{0}.GetSummaryCaseInfoDescriptors in {1}", Name, watch.Elapsed), InfoBase.INVALID_ID, modelId);

                return retval;
            }
            catch (NotAuthorizedException)
            {
                throw;
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
                throw new CMSException("Failed to GetSummaryCaseInfoDescriptors", e);
            }
        }

        /// <summary>
        /// Moves a child case under another parent. The child's model must name the parent's model
        /// as its parent, both must share a client, and the child must have no children of its own,
        /// an up-to-date copy and no checked-out documents. Pre-update hooks run before the link is
        /// replaced, and post-update hooks, the context hook, version stamp, notifications and
        /// commit follow. Every exception is logged and rethrown.
        /// </summary>
        public bool MoveChildMatter(int parentCaseId, ref ICaseInfo childCaseInfo, IUserInfo userInfo)
        {
            try
            {
                UserLogonContext userLogonContext = UserLogonContextHelper.LogonContext;
                RoleController.Instance.Check("Cases", new string[] { "UPDATE" }, userLogonContext.UserId);
                ICaseInfo parentInfo = DDCaseMgmtSession.Session.GetCaseByCaseID(parentCaseId);
                ICaseInfoDescriptor caseDescriptor = DDCaseMgmtSession.Session.GetCaseDescriptorById(childCaseInfo.ID);
                // The client is looked up from the descriptor's client id, so a child with no
                // descriptor or no client stops the move here.
                IClientInfo caseClient = ClientMgmtSession.Session.GetClientByID(caseDescriptor.ClientId);

                if (caseClient == null)
                {
                    throw new ArgumentException(string.Format("Failed to lookup client for id={0}", childCaseInfo.ClientId));
                }

                if (parentInfo == null)
                {
                    throw new ArgumentException(string.Format("Failed to lookup case for id {0}", parentCaseId));
                }

                if (childCaseInfo == null)
                {
                    throw new ArgumentException(string.Format("Failed to lookup case for id {0}", childCaseInfo.ID));
                }

                if (string.IsNullOrEmpty((childCaseInfo as IDataDrivenInfo).Model.ParentName))
                {
                    throw new ArgumentException(string.Format("Failed to lookup model for case for id {0}", childCaseInfo.ID));
                }

                if (string.IsNullOrEmpty((parentInfo as IDataDrivenInfo).Model.ModelName))
                {
                    throw new ArgumentException(string.Format("Failed to lookup model for case for id {0}", parentInfo.ID));
                }

                // The comparison is ordinal and case-sensitive: the child's ParentName must equal
                // the parent's ModelName exactly.
                if ((childCaseInfo as IDataDrivenInfo).Model.ParentName != (parentInfo as IDataDrivenInfo).Model.ModelName)
                {
                    throw new NotSupportedException("Cannot move child case parent child relationship between models does not exist");
                }

                if (parentInfo.ClientId != childCaseInfo.ClientId)
                {
                    throw new NotSupportedException("Cannot move child case from one Client to another");
                }

                IRelationshipMgmtSession relationshipSession = SessionResolver.Resolve(typeof(IRelationshipMgmtSession), "RelationshipMgmtSession") as IRelationshipMgmtSession;
                ArrayList childIds = relationshipSession.GetChildIds(childCaseInfo.ID);
                if (childIds != null && childIds.Count > 0)
                {
                    throw new NotSupportedException("Cannot move case with child cases.");
                }

                if (!DataDrivenVersionManager.Instance.Newer(childCaseInfo as IDataDrivenInfo))
                {
                    DataDrivenVersionData versionData = DataDrivenVersionManager.Instance.GetData(childCaseInfo as IDataDrivenInfo);
                    IUserInfo recentUpdatedByUser = (versionData != null && versionData.userId != UserInfo.EmptyUser.ID) ?
                                                    UserDataSession.Instance.FindByPrimaryKey(versionData.userId) : UserInfo.EmptyUser;
                    string msgDetail = string.Format("'{0}' has been updated by another user, please reopen and attempt to save your changes again.", childCaseInfo.Name);
                    if (recentUpdatedByUser.ID != UserInfo.EmptyUser.ID)
                    {
                        msgDetail = string.Format("'{0}' has been updated by {1}, please reopen before attempting to Move.", childCaseInfo.Name, recentUpdatedByUser.FriendlyName);
                    }
                    throw new DataDrivenVersionException(msgDetail, versionData);
                }
                int checkedOutCount = DocumentMgmtSessionSingleton.MasterSession.GetCheckedOutDocumentCount(childCaseInfo.ID);
                if (checkedOutCount > 0)
                {
                    throw new Doc.Exceptions.DocumentCheckedOutException("The case cannot be moved as it contains checked out documents");
                }

                if (!DDHooksHelper.RunPreUpdateHooks(childCaseInfo as IDataDrivenInfo, userInfo, typeof(IDDServerCrudHook)))
                {
                    CMSLogger.Logger.Warn(string.Format("DataDrivenMgtSession: Move - pre hooks failed for case {0}", childCaseInfo.ID));
                    return false;
                }
                // The old parent link is removed before the new one is added, so the child never
                // has two parents.
                relationshipMgmtSession.DeleteParentRelationship(childCaseInfo.ID);
                relationshipMgmtSession.AddParentChildRelationship(parentInfo.ID, childCaseInfo as CaseInfo);
                // This refetches the cached descriptor, which is the same object on the cached
                // path. UpdateCaseDesCache then removes and adds it again.
                ICaseInfoDescriptor newInfo = DDCaseMgmtSession.Session.GetCaseDescriptorById(childCaseInfo.ID);
                UpdateCaseDesCache(newInfo);
                var caseHistoryInfo = new CaseHistoryInfo("Moved");
                caseHistoryInfo.CaseId = childCaseInfo.ID;
                caseHistoryInfo.User = userInfo;
                CaseHistoryDataSession.Instance.Create(caseHistoryInfo);
                // run the post-update hooks
                if (!DDHooksHelper.RunPostUpdateHooks(childCaseInfo as IDataDrivenInfo, userInfo, typeof(IDDServerCrudHook)))
                {
                    CMSLogger.Logger.Warn(string.Format("DataDrivenMgtSession: Move - post hooks failed for case {0}", childCaseInfo.ID));
                    return false;
                }
                // The context hook is called directly here, so the case context is refreshed even
                // if the queued commit is waiting or replaced.
                new CaseDataDrivenContextHook().PostUpdateHookEx(childCaseInfo as IDataDrivenInfo, userInfo);
                DataDrivenVersionManager.Instance.Set(childCaseInfo as IDataDrivenInfo, newInfo, userInfo.ID, NotificationClass.CASE, NotificationType.UPDATE);
                NotificationMgmtSessionSingleton.Session.Fire(
                 new ObjectEventArgs(NotificationClass.CASE,
                                     NotificationType.UPDATE, newInfo, userInfo.ID));
                object[] commitData = new object[] { childCaseInfo, userInfo, NotificationType.UPDATE };
                if (!CMSConfigurationSettings.GetConfigBoolean(EntityUtil.ASYNC_ON_THREAD_CONFIG, EntityUtil.ASYNC_ON_THREAD_CONFIG_DEFAULT))
                {
                    // were not queueing, do it now.
                    _AsyncCommit(commitData);
                }
                else
                {
                    // queue it to a thread...
                    queueData[childCaseInfo.ID] = commitData;
                }

                NotificationMgmtSessionSingleton.Session.Fire(new ObjectEventArgs(NotificationClass.RELATION, NotificationType.UPDATE, newInfo, userInfo.ID));
            }
            catch (NotAuthorizedException ex)
            {
                CMSLogger.Logger.Error(ex);
                throw;
            }
            catch (Doc.Exceptions.DocumentCheckedOutException ex)
            {
                CMSLogger.Logger.Error(ex);
                throw;
            }
            catch (ArgumentException ex)
            {
                CMSLogger.Logger.Error(ex);
                throw;
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
                throw;
            }
            return true;
        }

        /// <summary>
        /// A clientId of -1 keeps the case's own client. Any other value is set only on the loaded
        /// copy so the plugin can base the reference on the new client; the case is not saved.
        /// consumeReference chooses NextReference, which assigns the reference, over
        /// PeekNextReference, which only previews it.
        /// </summary>
        public string GetNextReference(int caseId, int clientId, bool consumeReference)
        {
            ICaseInfo caseInfo = DDCaseMgmtSession.Session.GetCaseByCaseID(caseId);
            if (clientId != -1)
                caseInfo.ClientId = clientId;
            return consumeReference ? CaseReferencePluginManager.Instance.Plugin.NextReference(caseInfo as IDataDrivenCaseInfo) : CaseReferencePluginManager.Instance.Plugin.PeekNextReference(caseInfo as IDataDrivenCaseInfo);
        }

        /// <summary>
        /// Moves a case to another client. After the version, checked-out document, hook and child
        /// checks, it updates the cases and case_client rows and moves the documents in one
        /// TransactionScope. Then it refreshes the cache, optionally re-references the case, stores
        /// it, writes case and client history, runs post hooks, saves descriptor attributes,
        /// indexes, refreshes the context, stamps the version and notifies. Every exception is
        /// logged and rethrown.
        /// </summary>
        public bool MoveCase(int caseId, int newClientId, bool isMatterRereference, string nextReference)
        {
            try
            {
                UserLogonContext userLogonContext = UserLogonContextHelper.LogonContext;
                RoleController.Instance.Check("Cases", new string[] { "UPDATE" }, userLogonContext.UserId);
                ICaseInfo caseInfo = GetCaseByCaseID(caseId);
                if (caseInfo == null)
                {
                    throw new ArgumentException(string.Format("Failed to lookup case for id {0}", caseId));
                }
                if (!DataDrivenVersionManager.Instance.Newer(caseInfo as IDataDrivenInfo))
                {
                    DataDrivenVersionData versionData = DataDrivenVersionManager.Instance.GetData(caseInfo as IDataDrivenInfo);
                    IUserInfo recentUpdatedByUser = (versionData != null && versionData.userId != UserInfo.EmptyUser.ID) ?
                                                    UserDataSession.Instance.FindByPrimaryKey(versionData.userId) : UserInfo.EmptyUser;
                    string msgDetail = string.Format("'{0}' has been updated by another user, please reopen and attempt to save your changes again.", caseInfo.Name);
                    if (recentUpdatedByUser.ID != UserInfo.EmptyUser.ID)
                    {
                        msgDetail = string.Format("'{0}' has been updated by {1}, please reopen before attempting to Move.", caseInfo.Name, recentUpdatedByUser.FriendlyName);
                    }
                    throw new DataDrivenVersionException(msgDetail, versionData);
                }
                int checkedOutCount = DocumentMgmtSessionSingleton.MasterSession.GetCheckedOutDocumentCount(caseId);
                if (checkedOutCount > 0)
                {
                    throw new Doc.Exceptions.DocumentCheckedOutException("The case cannot be moved as it contains checked out documents");
                }

                IUserInfo currentUserInfo = UserDataSession.Instance.FindByPrimaryKey(userLogonContext.UserId);

                if (!DDHooksHelper.RunPreUpdateHooks(caseInfo as IDataDrivenInfo, currentUserInfo, typeof(IDDServerCrudHook)))
                {
                    CMSLogger.Logger.Warn(string.Format("DataDrivenMgtSession: Move - pre hooks failed for case {0}", caseInfo.ID));
                    return false;
                }

                IRelationshipMgmtSession relationshipMgmtSession = SessionResolver.Resolve(typeof(IRelationshipMgmtSession), "RelationshipMgmtSession") as IRelationshipMgmtSession;
                ArrayList childIds = relationshipMgmtSession.GetChildIds(caseId);
                if (childIds != null && childIds.Count > 0)
                {
                    throw new NotSupportedException("Cannot move case with child cases.");
                }
                int currentClientId = caseInfo.ClientId;
                // Moving to the same client is refused, as are new or current client ids that do
                // not resolve.
                if (newClientId == currentClientId)
                {
                    throw new CMSException("The new client id and the existing client id are the same. Cannot move case.");
                }
                IClientInfo newClient = ClientMgmtSession.Session.GetClientByID(newClientId);
                if (newClient == null)
                {
                    throw new ArgumentException(string.Format("Failed to lookup client for id {0}", newClientId));
                }
                IClientInfo currentClient = ClientMgmtSession.Session.GetClientByID(currentClientId);
                if (currentClient == null)
                {
                    throw new ArgumentException(string.Format("Failed to lookup client for id={0}", currentClientId));
                }
                // The case's client attribute gets the new client object, so the data-driven
                // update below stores the new link as well.
                IDataDrivenAttribute concreteClientAttribute = EntityUtil.GetAttribute(KnownClientAttributeRoles.CASE_CLIENT_ATTRIBUTE, caseInfo as IDataDrivenInfo);
                if (concreteClientAttribute != null)
                {
                    concreteClientAttribute.Value = newClient;
                }

                DateTime now = DateTime.UtcNow;
                string queryStr = "";

                if (isMatterRereference)
                {
                    // Both UPDATEs match on the current client id as well as the case id, so they
                    // change nothing if the row no longer belongs to that client.
                    queryStr = string.Format("UPDATE [cases] SET [clientid]={0}, modified=@modified, reference=@reference WHERE [id]={1} AND [clientid]={2}", newClientId, caseId, currentClientId);
                }
                else
                {
                    queryStr = string.Format("UPDATE [cases] SET [clientid]={0}, modified=@modified WHERE [id]={1} AND [clientid]={2}", newClientId, caseId, currentClientId);
                }

                string secondQueryStr = string.Format("UPDATE [case_client] SET [clientid]={0} WHERE [caseid]={1} AND [clientid]={2}", newClientId, caseId, currentClientId);

                using (TransactionScope scope = new TransactionScope())
                {
                    // Opened inside the scope, so it is enlisted, and closed before the documents
                    // move opens its own connections in the same transaction.
                    using (SqlConnection conn = ConnectionManager.NewConnection)
                    {
                        conn.Open();
                        using (SqlCommand cmd = new SqlCommand(queryStr, conn))
                        {
                            cmd.Parameters.Add(new SqlParameter("@modified", DateTimeUtil.ToDecimal(now)));
                            if (isMatterRereference)
                            {
                                // A null nextReference is stored in the base row as an empty
                                // string, but the in-memory case gets null when it is
                                // re-referenced below.
                                cmd.Parameters.Add(new SqlParameter("@reference", nextReference ?? string.Empty));
                            }
                            cmd.ExecuteNonQuery();
                        }
                        using (SqlCommand secondCmd = new SqlCommand(secondQueryStr, conn))
                        {
                            secondCmd.ExecuteNonQuery();
                        }
                        conn.Close();
                    }

                    // The document move runs inside the scope. If it throws, Complete is never
                    // called and both row updates are rolled back.
                    DocumentMgmtSessionSingleton.MasterSession.MoveAllToNewFsId(currentClientId, caseId, newClientId);

                    scope.Complete();
                }

                // The cached entry is removed before ClientId changes. RemoveCaseDesFromCache
                // works from the cached instance, so the old client's list is the one cleaned.
                ICaseInfoDescriptor oldInfo = new CaseInfoDescriptor(caseInfo as IDataDrivenCaseInfo);
                RemoveCaseDesFromCache(oldInfo);
                caseInfo.ClientId = newClientId;
                caseInfo.ModifiedDate = now;
                string reference = caseInfo.Reference;
                if (isMatterRereference)
                {
                    caseInfo.Reference = nextReference;
                }
                ICaseInfoDescriptor newInfo = new CaseInfoDescriptor(caseInfo as IDataDrivenCaseInfo);
                AddCaseDesToCache(newInfo);

                if (isMatterRereference)
                {
                    // The old reference is appended after a space. For example, a
                    // previous-reference value of "A1" and an old reference of "B2" gives "A1 B2".
                    if (((caseInfo as IDataDrivenCaseInfo)[DataDrivenCaseModel.PREVIOUS_REFERENCE] != null))
                    {
                        (caseInfo as IDataDrivenCaseInfo)[DataDrivenCaseModel.PREVIOUS_REFERENCE].Value = (caseInfo as IDataDrivenCaseInfo)[DataDrivenCaseModel.PREVIOUS_REFERENCE].Value.ToString() + " " + reference;
                    }
                }
                // This write stores the new client attribute, the previous-reference value and the
                // new reference in the data-driven tables.
                DataDrivenCasePersistenceSession.Instance.Update(ref caseInfo);

                CaseHistoryInfo caseHistoryInfo = new CaseHistoryInfo("Moved");
                caseHistoryInfo.CaseId = caseInfo.ID;
                caseHistoryInfo.User = currentUserInfo;
                if (isMatterRereference)
                {
                    caseHistoryInfo.Notes = string.Format("Moved from Client '{0}' (id={1}) to Client '{2}' (id={3}) Re-referenced from {4} to {5}", currentClient.Name, currentClientId, newClient.Name, newClientId, reference, nextReference);
                }
                else
                {
                    caseHistoryInfo.Notes = string.Format("Moved from Client '{0}' (id={1}) to Client '{2}' (id={3})", currentClient.Name, currentClientId, newClient.Name, newClientId);
                }
                CaseHistoryDataSession.Instance.Create(caseHistoryInfo);
                // The domain's singular case term starts the two client history notes, one for the
                // client the case left and one for the client it joined.
                ServerDomainManager serverDomainManager = new ServerDomainManager();
                IDomain domainInfo = serverDomainManager.GetDomainConfig();
                string noteString1 = string.Format("{0} '{1}' moved to client '{2}' (id={3})", domainInfo.CaseSingular, caseInfo.Name, newClient.Name, newClientId);
                IClientHistoryInfo cclientHistory = new ClientHistoryInfo(noteString1);
                cclientHistory.ClientId = currentClient.ID;
                cclientHistory.UserId = currentUserInfo.ID;
                ClientHistoryDataSession.Instance.Create(cclientHistory);

                string noteString2 = string.Format("{0} '{1}' moved from client '{2}' (id={3})", domainInfo.CaseSingular, caseInfo.Name, currentClient.Name, currentClientId);
                IClientHistoryInfo nclientHistory = new ClientHistoryInfo(noteString2);
                nclientHistory.ClientId = newClient.ID;
                nclientHistory.UserId = currentUserInfo.ID;
                ClientHistoryDataSession.Instance.Create(nclientHistory);

                // run the post-update hooks
                if (!DDHooksHelper.RunPostUpdateHooks(caseInfo as IDataDrivenInfo, currentUserInfo, typeof(IDDServerCrudHook)))
                {
                    CMSLogger.Logger.Warn(string.Format("DataDrivenMgtSession: Move - post hooks failed for case {0}", caseInfo.ID));
                    return false;
                }
                // Match the rules for normal case updates
                DataDrivenEntityPersistence.Instance.SaveDescriptorAttributes(caseInfo as IDataDrivenInfo, new MatterAttributeDescriptorGenerator().GetMatterAttributes(caseInfo as IDataDrivenCaseInfo));

                CMSIndexQueueUtility.Instance.AsyncAddToIndexQueue(newInfo.ID, KnownDataDrivenEntities.CASE, newInfo.Name, NotificationType.UPDATE.ToString(), null);

                new CaseDataDrivenContextHook().PostUpdateHookEx(caseInfo as IDataDrivenInfo, currentUserInfo);

                DataDrivenVersionManager.Instance.Set(caseInfo as IDataDrivenInfo, newInfo, currentUserInfo.ID, NotificationClass.CASE, NotificationType.UPDATE);
                NotificationMgmtSessionSingleton.Session.Fire(
                 new ObjectEventArgs(NotificationClass.CASE,
                                     NotificationType.UPDATE, newInfo, currentUserInfo.ID));

                return true;
            }
            catch (NotAuthorizedException ex)
            {
                CMSLogger.Logger.Error(ex);
                throw;
            }
            catch (Doc.Exceptions.DocumentCheckedOutException ex)
            {
                CMSLogger.Logger.Error(ex);
                throw;
            }
            catch (ArgumentException ex)
            {
                CMSLogger.Logger.Error(ex);
                throw;
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
                throw;
            }
        }
        
        /// <summary>
        /// Merges one case into another. After a role check for create, delete and update, it
        /// checks the source's version and checked-out documents, loads both cases and runs the
        /// destination's pre-update hooks. It requires the source to have no children, moves all
        /// documents, writes a "Merged" history entry on each case and runs the destination's
        /// post-update hooks. Then it notifies and deletes the source. Argument and checked-out
        /// errors are rethrown; other failures are logged and give false.
        /// </summary>
        public bool MergeCases(int sourceId, int destinationId)
        {
            UserLogonContext userLogonContext = UserLogonContextHelper.LogonContext;
            RoleController.Instance.Check("Cases", new string[] { "CREATE", "DELETE", "UPDATE" }, userLogonContext.UserId);
            IDataDrivenInfo sourceInfo = GetCaseByCaseID(sourceId) as IDataDrivenCaseInfo;

            if (sourceInfo == null)
            {
                throw new ArgumentException(string.Format("Failed to lookup case for id {0}", sourceId));
            }
            if (!DataDrivenVersionManager.Instance.Newer(sourceInfo))
            {
                DataDrivenVersionData versionData = DataDrivenVersionManager.Instance.GetData(sourceInfo);
                IUserInfo recentUpdatedByUser = (versionData != null && versionData.userId != UserInfo.EmptyUser.ID) ?
                                                UserDataSession.Instance.FindByPrimaryKey(versionData.userId) : UserInfo.EmptyUser;
                string msgDetail = string.Format("'{0}' has been updated by another user, please reopen and attempt to save your changes again.", sourceInfo.Name);
                if (recentUpdatedByUser.ID != UserInfo.EmptyUser.ID)
                {
                    msgDetail = string.Format("'{0}' has been updated by {1}, please reopen before attempting to Merge.", sourceInfo.Name, recentUpdatedByUser.FriendlyName);
                }
                throw new DataDrivenVersionException(msgDetail, versionData);
            }
            try
            {
                int checkedOutCount = DocumentMgmtSessionSingleton.MasterSession.GetCheckedOutDocumentCount(sourceId);
                if (checkedOutCount > 0)
                {
                    throw new Doc.Exceptions.DocumentCheckedOutException("The case cannot be merged as it contains checked out documents");
                }
                // The first load only feeds the version check. These fresh loads give the client
                // and case ids used for the document move and the history notes.
                IDataDrivenCaseInfo sourceCaseInfo = DataDrivenCasePersistenceSession.Instance.FindByPrimaryKey(sourceId, false) as IDataDrivenCaseInfo;
                if (sourceCaseInfo == null)
                {
                    throw new ArgumentException(string.Format("Failed to lookup source case for id={0}", sourceId));
                }
                IDataDrivenCaseInfo destinationCaseInfo = DataDrivenCasePersistenceSession.Instance.FindByPrimaryKey(destinationId, false) as IDataDrivenCaseInfo;
                if (destinationCaseInfo == null)
                {
                    throw new ArgumentException(string.Format("Failed to lookup destionation case for id={0}", destinationId));
                }

                IUserInfo currentUserInfo = UserDataSession.Instance.FindByPrimaryKey(userLogonContext.UserId);

                if (!DDHooksHelper.RunPreUpdateHooks(destinationCaseInfo, currentUserInfo, typeof(IDDServerCrudHook)))
                {
                    CMSLogger.Logger.Warn(string.Format("DataDrivenMgtSession: Merge - pre hooks failed for case {0}", destinationCaseInfo.ID));
                    return false;
                }

                IRelationshipMgmtSession relationshipMgmtSession = SessionResolver.Resolve(typeof(IRelationshipMgmtSession), "RelationshipMgmtSession") as IRelationshipMgmtSession;
                ArrayList childIds = relationshipMgmtSession.GetChildIds(sourceId);
                if (childIds != null && childIds.Count > 0)
                {
                    throw new NotSupportedException("Cannot merge case with child cases.");
                }
                // Documents move from the source client and case to the destination client and
                // case before any history entry is written.
                DocumentMgmtSessionSingleton.MasterSession.MoveAll(sourceCaseInfo.ClientId, sourceCaseInfo.ID, destinationCaseInfo.ClientId, destinationCaseInfo.ID);

                ServerDomainManager configuration = new ServerDomainManager();
                IDomain domainInfo = configuration.GetDomainConfig();
                var caseHistoryInfo = new CaseHistoryInfo("Merged");
                caseHistoryInfo.CaseId = sourceCaseInfo.ID;
                caseHistoryInfo.User = currentUserInfo;
                caseHistoryInfo.Notes = string.Format("Merged to {0} {1}", domainInfo.CaseSingular, destinationCaseInfo.Reference);
                CaseHistoryDataSession.Instance.Create(caseHistoryInfo);
                caseHistoryInfo = new CaseHistoryInfo("Merged");
                caseHistoryInfo.CaseId = destinationCaseInfo.ID;
                caseHistoryInfo.User = currentUserInfo;
                caseHistoryInfo.Notes = string.Format("Merged with {0} {1}", domainInfo.CaseSingular, sourceCaseInfo.Reference);
                CaseHistoryDataSession.Instance.Create(caseHistoryInfo);

                // run the post-update hooks
                if (!DDHooksHelper.RunPostUpdateHooks(destinationCaseInfo, currentUserInfo, typeof(IDDServerCrudHook)))
                {
                    CMSLogger.Logger.Warn(string.Format("DataDrivenMgtSession: Move - post hooks failed for case {0}", destinationCaseInfo.ID));
                    return false;
                }

                NotificationMgmtSessionSingleton.Session.Fire(new ObjectEventArgs(NotificationClass.CASE, NotificationType.UPDATE, new CaseInfoDescriptor(destinationCaseInfo), currentUserInfo.ID));

                // The source is deleted through Delete with the permanent flag off, so its version
                // is checked again. A conflict there lands in the general catch and gives false
                // after the documents have already moved.
                Delete(sourceCaseInfo as ICaseInfo, currentUserInfo, false);
                return true;
            }
            catch (Doc.Exceptions.DocumentCheckedOutException ex)
            {
                CMSLogger.Logger.Error(ex);
                throw;
            }
            catch (ArgumentException ex)
            {
                CMSLogger.Logger.Error(ex);
                throw ex;
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
            }
            return false;
        }

        public bool AnyCases(string modelId)
        {
            // An unknown model id throws CMSException. Otherwise the persistence layer reports
            // whether the model has any case.
            IDataDrivenModel model = DDMdlCache.Instance.GetModel(modelId);

            if (model == null)
            {
                throw new CMSException(string.Format("No model found for model id {0}", modelId));
            }

            return DataDrivenCasePersistenceSession.Instance.AnyCases(model as IDataDrivenCaseModel);
        }
        

        #endregion

        #region Private and Protected Methods

        /// <summary>
        /// Copies identity and content from an existing case into an upgraded instance: client, id,
        /// name and reference; case date, with an unspecified kind read as UTC; additional
        /// contacts; third parties and their contacts; then every mapped attribute that exists on
        /// both sides. Null arguments throw ArgumentNullException.
        /// </summary>
        private void TransistionCase(CaseTransistion caseTransistion, IDataDrivenCaseInfo existingCaseInfo, IDataDrivenCaseInfo upgradedCase)
        {
            if (caseTransistion == null || existingCaseInfo == null || upgradedCase == null)
            {
                throw new ArgumentNullException();
            }

            (upgradedCase as CaseInfo).ClientId = (existingCaseInfo as CaseInfo).ClientId;
            upgradedCase.ID = existingCaseInfo.ID;
            upgradedCase.Name = existingCaseInfo.Name;
            upgradedCase.Reference = existingCaseInfo.Reference;
            // A case date with Unspecified kind is converted with AsUtcDt. A date that already has
            // a kind is copied unchanged.
            upgradedCase.CaseDate = (existingCaseInfo.CaseDate.Kind == DateTimeKind.Unspecified) ?
                                        DateTimeUtil.AsUtcDt(existingCaseInfo.CaseDate) : existingCaseInfo.CaseDate;
            (upgradedCase as ICaseInfo).ModifiedDate = DateTime.UtcNow;

            // add additional contacts and thirdparties.
            (upgradedCase as CaseInfo).AdditionalContacts = (existingCaseInfo as CaseInfo).AdditionalContacts;
            foreach (string key in existingCaseInfo.ThirdPartyKeys)
            {
                foreach (IDataDrivenThirdParty thirdParty in existingCaseInfo.ThirdParties(key))
                {
                    upgradedCase.AddThirdParty(thirdParty);
                }

                // merge contacts now.
                foreach (IContactInfo contact in existingCaseInfo.ThirdParties(key).Contacts.Values)
                {
                    upgradedCase.ThirdParties(key).Contacts.Add(contact);
                }
            }
            // A mapping is skipped when either attribute is missing, so missing attributes leave
            // the target's values as they were.
            foreach (CaseTransistion.AttributeMapping mapping in caseTransistion.attrMappingList)
            {
                IDataDrivenAttribute fromAttr = existingCaseInfo[mapping.fromAttribute];
                IDataDrivenAttribute toAttr = upgradedCase[mapping.toAttribute];
                if (fromAttr == null || toAttr == null)
                {
                    continue;
                }
                toAttr.Value = fromAttr.Value;
            }
        }

        /// <summary>
        /// Renames the case's root folder from the old model's name to the new one, then asks
        /// ArchiveFolderUtil to upgrade the folders for the new model. Errors are logged and give
        /// false, which Upgrade only logs.
        /// </summary>
        private bool ConvertFolders(int infoId, IDataDrivenModel existingCaseModel, IDataDrivenModel newCaseModel, IUserInfo userInfo)
        {
            try
            {
                List<IFolderInfo> folders = DocumentFolderMgmtSessionSingleton.Instance.GetRootFolders(infoId);

                Dictionary<string, IFolderInfo> folderDictionary = new Dictionary<string, IFolderInfo>(StringComparer.OrdinalIgnoreCase);
                string existingFolderName;
                string newFolderName;

                foreach (IFolderInfo folder in folders)
                {
                    folderDictionary[folder.Name] = folder;
                }

                // the root folder is named after the plural of the case booklet title.
                existingFolderName = CaseProfilePluginSessionSingleton.Instance.GetCaseBookletTitle(existingCaseModel.Category, existingCaseModel.Instance);
                // The folder name is the booklet title with "s" added unless it already ends in
                // lower-case "s". For example, "Claim" becomes "Claims" and "Process" stays as it
                // is. The test is case-sensitive, so "CLAIMS" becomes "CLAIMSs".
                if (!existingFolderName.EndsWith("s"))
                {
                    existingFolderName = string.Format("{0}s", existingFolderName);
                }

                newFolderName = CaseProfilePluginSessionSingleton.Instance.GetCaseBookletTitle(newCaseModel.Category, newCaseModel.Instance);
                if (!newFolderName.EndsWith("s"))
                {
                    newFolderName = string.Format("{0}s", newFolderName);
                }

                // The rename happens only when the two names differ, ignoring case, and a root
                // folder with the old name exists; the dictionary lookup ignores case too.
                if (string.Compare(existingFolderName, newFolderName, true) != 0 && folderDictionary.ContainsKey(existingFolderName))
                {
                    IFolderInfo rootFolder = folderDictionary[existingFolderName];
                    if (string.Compare(rootFolder.Name, existingFolderName, true) == 0)
                    {
                        rootFolder.Name = newFolderName;
                        DocumentFolderMgmtSessionSingleton.Instance.UpdateFolder(rootFolder);
                    }
                }

                ArchiveFolderUtil.Instance.Upgrade(infoId, newCaseModel);

                return true;
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
            }
            return false;
        }

        /// <summary>
        /// Copies each non-deleted case's storage value into its model's "storageLocation" column,
        /// then records the key "cms.matter.storage.dd.upgrade" as True so it never runs again. A
        /// key that cannot be parsed counts as done; only a parsed False, or no key at all, lets
        /// the copy run. The local upgraded here is a plain bool, separate from the field of that
        /// name.
        /// </summary>
        private void MigrateCaseStorageToDataDrivenAttribute()
        {
            // get a remote configuration service.
            IRemoteConfiguration configuration = SessionResolver.Resolve(typeof(IRemoteConfiguration),
                ConfigurationMgmtSessionName.NAME) as IRemoteConfiguration;

            var key = configuration.ReadKey("cms.matter.storage.dd.upgrade");

            var upgraded = false;

            if (key != null)
            {
                if (!bool.TryParse(key.Value, out upgraded))
                {
                    upgraded = true;
                }
            }

            // if the upgrade has already taken place, no need to upgrade another time.
            if (key != null && upgraded)
            {
                return;
            }

            CMSLogger.Logger.Info("Starting data driven storage copy update");

            Dictionary<int, string> caseIdStorageDict = new Dictionary<int, string>();

            using (SqlConnection conn = ConnectionManager.GetInstance().MakeSqlConnection())
            {
                using (SqlCommand cmd = new SqlCommand("select id, storage from cases where deleted=0 and storage != ''", conn))
                {
                    cmd.Connection.Open();

                    using (SqlDataReader reader = cmd.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            // Every id and storage pair is read into memory first, so the reader's
                            // connection is closed before any update opens its own.
                            caseIdStorageDict.Add((int)reader["id"], (string)reader["storage"]);
                        }
                    }
                }
            }

            foreach (KeyValuePair<int, string> caseIdStorage in caseIdStorageDict)
            {
                // Cases with no descriptor, or whose model has no "storageLocation" attribute, are
                // skipped.
                ICaseInfoDescriptor caseDesc = DDCaseMgmtSession.Session.GetCaseDescriptorById(caseIdStorage.Key);
                if (caseDesc == null)
                {
                    continue;
                }

                IDataDrivenModel model = DDMdlCache.Instance.GetModel(caseDesc.ModelId);

                IDataDrivenAttributeModel attrModel = EntityUtil.GetAttribute("storageLocation", model, false);
                if (attrModel == null)
                {
                    continue;
                }

                using (SqlConnection scon = ConnectionManager.GetInstance().MakeSqlConnection())
                {
                    // Only an empty column is overwritten, so a value already set is kept. For
                    // example, a row whose column holds "Box 4" is left alone even if the cases
                    // table says otherwise.
                    using (SqlCommand scmd = new SqlCommand(string.Format("update {0} set [{1}]=@storage where id=@id AND [{1}] = ''",
                           model.SqlName, attrModel.SqlName),
                           scon))
                    {
                        scmd.Parameters.AddWithValue("@id", caseDesc.ID);
                        scmd.Parameters.AddWithValue("@storage", caseIdStorage.Value);

                        scmd.Connection.Open();
                        scmd.ExecuteNonQuery();

                        CMSLogger.Logger.InfoFormat("Set data driven storage for matter {0}", caseDesc.ID);
                    }
                }
            }

            if (key == null)
            {
                configuration.CreateOrUpdateKey("cms.matter.storage.dd.upgrade", bool.TrueString, "server", true);
            }
            else
            {
                configuration.UpdateKey("cms.matter.storage.dd.upgrade", bool.TrueString);
            }

            CMSLogger.Logger.Info("Completed data driven storage copy update");
        }

        /// <summary>
        /// Drains queueData on the background thread. Each pass sleeps for the configured interval,
        /// takes a snapshot of the keys, handles at most max of them and sleeps choke milliseconds
        /// before each one. For example, with 250 pending and a max of 100, the first pass handles
        /// 100 and later passes take the rest. Exceptions are logged and the loop goes on.
        /// </summary>
        private void ProcessQueue()
        {
            // choke and max are read once when the thread starts, while the sleep interval is read
            // again on every pass.
            int choke = CMSConfigurationSettings.GetConfigInt(EntityUtil.ASYNC_ON_THREAD_QUEUE_CHOKE, EntityUtil.ASYNC_ON_THREAD_QUEUE_CHOKE_DEFAULT);
            int max = CMSConfigurationSettings.GetConfigInt(EntityUtil.ASYNC_ON_THREAD_QUEUE_MAX_ITERATION, EntityUtil.ASYNC_ON_THREAD_QUEUE_MAX_ITERATION_DEFAULT);

            while (processQueue)
            {
                try
                {
                    Thread.Sleep(CMSConfigurationSettings.GetConfigInt(EntityUtil.ASYNC_ON_THREAD_QUEUE_SLEEP, EntityUtil.ASYNC_ON_THREAD_QUEUE_SLEEP_DEFAULT));

                    if (queueData == null || queueData.Count == 0)
                    {
                        continue;
                    }

                    CMSLogger.Logger.Debug(String.Format("PQ: CaseProcessQueue with {0} items", queueData.Count));

                    // Key order in a ConcurrentDictionary is not insertion order, so cases are not
                    // processed in the order they were queued.
                    List<int> keys = new List<int>(queueData.Keys);
                    List<int> caseids = new List<int>();

                    for (int i = 0; i < max && i < keys.Count; i++)
                    {
                        caseids.Add(keys[i]);
                    }

                    // slow this down to reduce database stress
                    foreach (int caseId in caseids)
                    {
                        if (choke != 0)
                        {
                            Thread.Sleep(choke);
                        }

                        object[] commitData = null;
                        // TryRemove takes whatever entry is current, so if a case was queued again
                        // after the snapshot, its newer data is the data committed.
                        if (queueData.ContainsKey(caseId) && queueData.TryRemove(caseId, out commitData))
                        {
                            _AsyncCommit(commitData);
                        }
                    }
                }
                catch (Exception e)
                {
                    CMSLogger.Logger.Error(e);
                }
            }
        }

        /// <summary>
        /// Runs the follow-up work for [case, user, action, optional list of triggered attribute
        /// names]. DELETE empties the descriptor attributes and removes text replacements and
        /// dependencies. Other actions save descriptor attributes and dependencies; UPDATE also
        /// refreshes the context, clears text replacements, clears dependents and signals waiting
        /// workflows. Every path ends by queuing a search index entry. Exceptions are logged and
        /// swallowed.
        /// </summary>
        private void _AsyncCommit(Object data)
        {
            try
            {
                object[] datalist = data as object[];

                ICaseInfo case_info = datalist[0] as ICaseInfo;
                IUserInfo info = datalist[1] as IUserInfo;
                NotificationType action = (NotificationType)datalist[2];
                List<string> isTriggeredOn = datalist.Length > 3 ? datalist[3] as List<string> : null;

                IDataDrivenModel model = DDMdlCache.Instance.GetModel(case_info.ModelId);

                CMSLogger.Logger.Debug(String.Format("PQ: CaseProcessQueue for {0}", case_info.ID));

                if (action == NotificationType.DELETE)
                {
                    DataDrivenEntityPersistence.Instance.SaveDescriptorAttributes(case_info as IDataDrivenInfo, new List<IDataDrivenEntityDescriptorAttribute>());
                    TextReplacementPersistence.Instance.Delete(case_info.ID, KnownDataDrivenEntities.CASE);
                    dependencyPersistence.Delete(case_info.ID);
                }
                else
                {
                    // capture changes in the case details such that we can refresh the context.
                    if (action == NotificationType.UPDATE)
                    {
                        List<string> contexts = EntityUtil.ContextAttributes(case_info as IDataDrivenInfo);
                        // With no triggered list, both flags start true and the full context
                        // refresh runs. With a list, only the named attributes decide. For
                        // example, ["name"] where that attribute has the NAME role and is not a
                        // context gives only the name refresh.
                        bool hasContext = isTriggeredOn == null;
                        bool hasName = isTriggeredOn == null;
                        if (isTriggeredOn != null)
                        {
                            foreach (string attributeName in isTriggeredOn)
                            {
                                var attribute =  EntityUtil.GetAttribute(attributeName, case_info as IDataDrivenInfo);
                                if (attribute != null && EntityUtil.IsAttribute(KnownEntityAttributeRoles.NAME,attribute))
                                {
                                    hasName = true;
                                }
                                if (attribute != null && EntityUtil.IsAttribute(contexts, attribute))
                                {
                                    hasContext = true;

                                    List<string> dirtyModels = new List<string>();
                                    StringBuilder dirtModelNames = new StringBuilder();

                                    foreach (var context in contexts)
                                    {
                                        var contextAttribute = EntityUtil.GetAttribute(context, case_info as IDataDrivenInfo);

                                        // A context is stale when its value is null, is a lite
                                        // info, or is a collection holding a lite entry. A lite
                                        // info cannot serve as an updatable context, so these
                                        // models are reloaded.
                                        var contextInvalid = contextAttribute != null &&
                                            (contextAttribute.Value == null || contextAttribute.Value is OneToManyCollection.LiteDataDrivenInfo);

                                        if (contextAttribute != null && !contextInvalid && contextAttribute.Value is OneToManyCollection)
                                        {
                                            foreach (var entry in (contextAttribute.Value as OneToManyCollection))
                                            {
                                                if (entry is OneToManyCollection.LiteDataDrivenInfo)
                                                {
                                                    contextInvalid = true;
                                                    break;
                                                }
                                            }
                                        }

                                        if (contextInvalid)
                                        {
                                            // the context is invalid - it needs to be refreshed, a lite info cannot be used
                                            // for an updateable context.
                                            dirtyModels.Add(contextAttribute.Model.Name);
                                            dirtModelNames.AppendFormat("{0};", contextAttribute.Model.Name);
                                        }
                                    }

                                    if (dirtyModels.Count != 0)
                                    {
                                        // the id is the primary key, make sure it is retrieved as well.
                                        if (!dirtyModels.Contains(KnownDocumentAttributeRoles.ID, StringComparer.CurrentCultureIgnoreCase))
                                        {
                                            dirtyModels.Add(KnownDocumentAttributeRoles.ID);
                                        }

                                        CMSLogger.Logger.Debug(string.Format("Retrieving missing necessary attributes {0}", dirtModelNames));

                                        IDataDrivenAttribute clientAttribute = EntityUtil.GetAttribute(KnownClientAttributeRoles.CASE_CLIENT_ATTRIBUTE, case_info as IDataDrivenInfo);

                                        // The case's current client object, when present, is
                                        // passed to the reload so the partial case is built for
                                        // that client.
                                        IClientInfo forceClient = (clientAttribute != null && clientAttribute.Value is IClientInfo) ? clientAttribute.Value as IClientInfo : null;
                                        CaseInfo instanceContextData = DataDrivenCasePersistenceSession.Instance.FindByPrimaryKey(case_info.ID, dirtyModels, forceClient, false);

                                        if (instanceContextData != null)
                                        {
                                            (instanceContextData as DataDrivenCaseInfo).BeginUpdate();
                                            // Each reloaded value is copied into the case being
                                            // committed and marked not dirty, so the refresh is
                                            // not counted as an edit.
                                            foreach (var model_name in dirtyModels)
                                            {
                                                var srcAttribute = EntityUtil.GetAttribute(model_name, instanceContextData as IDataDrivenInfo);
                                                var destAttribute = EntityUtil.GetAttribute(model_name, case_info as IDataDrivenInfo);
                                                if (srcAttribute != null && destAttribute != null)
                                                {
                                                    destAttribute.Value = srcAttribute.Value;
                                                    destAttribute.IsDirty = false;
                                                }
                                            }
                                            (instanceContextData as DataDrivenCaseInfo).EndUpdate(false);
                                        }
                                    }
                                    // The scan stops at the first triggered attribute that is a
                                    // context, because the full context refresh that follows
                                    // covers the rest.
                                    break;
                                }
                            }
                        }

                        if (hasContext)
                        {
                            // the update affects details that are part of the contextual detail.
                            CMSLogger.Logger.Debug(string.Format("Refreshing Case Context for {0}", case_info.ID));
                            new CaseDataDrivenContextHook().PostUpdateHookEx(case_info as IDataDrivenInfo, info);
                        }
                        else if (hasName)
                        {
                            CMSLogger.Logger.Debug(string.Format("Refreshing Case Name Context for {0}", case_info.ID));
                            new CaseDataDrivenContextHook().PostUpdateNameHook(case_info as IDataDrivenInfo, info);
                        }

                        // Text replacements for the case are deleted on every update whether or
                        // not a context changed.
                        TextReplacementPersistence.Instance.Delete(case_info.ID, KnownDataDrivenEntities.CASE);

                        // The descriptor attributes of every entity that depends on this case are
                        // cleared in parallel, so their cached values are rebuilt from the new
                        // case data.
                        IList<int> dependencyList = dependencyPersistence.FindByDependency(case_info.ID);

                        // clear the dependencies in parallel.
                        Parallel.ForEach(dependencyList, dependencyId =>
                        {
                            CMSLogger.Logger.Debug(string.Format("PQ: CaseProcessQueue clearing dependency for {0}", dependencyId));
                            DataDrivenEntityPersistence.Instance.ClearDescriptorAttributes(dependencyId);
                        });
                    }

                    DataDrivenEntityPersistence.Instance.SaveDescriptorAttributes(
                        case_info as IDataDrivenInfo
                        , new MatterAttributeDescriptorGenerator().GetMatterAttributes(case_info as IDataDrivenCaseInfo));

                    // The dependency list is saved after the descriptor attributes, from the
                    // case's current values.
                    dependencyPersistence.Save(case_info.ID, EntityUtil.GetDependencyList(case_info as IDataDrivenInfo));

                    if (action == NotificationType.UPDATE)
                    {
                        NotifySleepingWorkflows(case_info as IDataDrivenInfo);
                    }
                }

                // The index entry carries the case object except on DELETE, where null is sent
                // with the id and name.
                CMSIndexQueueUtility.Instance.AsyncAddToIndexQueue(case_info.ID, KnownDataDrivenEntities.CASE, case_info.Name, action.ToString(),
                    action == NotificationType.DELETE ? null : case_info);
            }

            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
            }
        }

        /// <summary>
        /// For each delay queue registered for this entity id, it loads the workflow and enqueues
        /// the updated info on that queue. A workflow that cannot be loaded has its registration
        /// deleted. An InvalidOperationException when signalling is logged and the loop continues.
        /// </summary>
        private void NotifySleepingWorkflows(IDataDrivenInfo info)
        {
            if (info == null)
                return;

            try
            {
                List<DelayActivityQueueData> signalList = DelayActivityQueuePersistence.Instance.FindAll(info.ID);

                foreach (DelayActivityQueueData activityQueueData in signalList)
                {
                    WorkflowInstance workflowInstance = null;

                    // the workflow may already have been completed and removed, in which case an exception is raised.
                    try
                    {
                        workflowInstance = WorkflowRuntimeSingleton.Runtime.GetWorkflow(activityQueueData.InstanceId);
                    }
                    catch (Exception e)
                    {
                        CMSLogger.Logger.Error(string.Format("Problem reloading workflow {0} for update to {1}:{2}", activityQueueData.InstanceId, info.ID, info.Name), e);
                    }

                    if (workflowInstance == null)
                    {
                        // remove the registered request, it will be added again when/if the workflow resumes and re-registers
                        // its queue requests.
                        DelayActivityQueuePersistence.Instance.Delete(activityQueueData.QueueName);

                        CMSLogger.Logger.WarnFormat("Workflow Instance {0} is no longer there", activityQueueData.InstanceId);
                    }
                    else
                    {
                        try
                        {
                            workflowInstance.EnqueueItem(activityQueueData.QueueName, info, null, null);
                        }
                        catch (InvalidOperationException e)
                        {
                            CMSLogger.Logger.Error("Could not signal the queue", e);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(string.Format("Problem signalling workflows of update to {0}:{1}", info.ID, info.Name), e);
            }
        }
        #region Caching Descriptors

        /// <summary>
        /// Swaps in every descriptor the persistence layer returns as the id cache, then adds each
        /// non-null one to its client's list. It expects clientIdToCaseDesList to have just been
        /// recreated, as ComponentStartupPhase2 does.
        /// </summary>
        private void PrimeDescriptorCache()
        {
            this.idToCaseDescDict = DataDrivenCasePersistenceSession.Instance.FindAllCaseDescriptors();

            foreach (ICaseInfoDescriptor selectedDescriptor in this.idToCaseDescDict.Values)
            {
                if (selectedDescriptor == null)
                {
                    continue;
                }
                AddCaseDesToClientCache(selectedDescriptor);
            }
        }

        /// <summary>
        /// GetOrAdd creates the client's list on first use, and the add happens while that list is
        /// locked. No duplicate test is made, so adding the same descriptor twice leaves two
        /// entries.
        /// </summary>
        private void AddCaseDesToClientCache(ICaseInfoDescriptor caseDes)
        {
            List<ICaseInfoDescriptor> caseDescriptorList = this.clientIdToCaseDesList.GetOrAdd(caseDes.ClientId, id => new List<ICaseInfoDescriptor>());
            lock (caseDescriptorList)
            {
                caseDescriptorList.Add(caseDes);
            }
        }


        /// <summary>
        /// Does nothing when caching is off. Otherwise it adds to the client list first, then sets
        /// the id entry, replacing any descriptor already stored for that id.
        /// </summary>
        private void AddCaseDesToCache(ICaseInfoDescriptor caseDes)
        {
            if (CMSConfigurationSettings.GetConfigBoolean("enable.case.cache", true))
            {
                AddCaseDesToClientCache(caseDes);
                this.idToCaseDescDict[caseDes.ID] = caseDes;
            }
        }

        private void RemoveCaseDesFromCache(ICaseInfoDescriptor caseDes)
        {
            if (!CMSConfigurationSettings.GetConfigBoolean("enable.case.cache", true))
            {
                return;
            }

            // TryRemove's out parameter replaces the argument with the cached instance. The client
            // list is then chosen and cleaned using that instance's client id and reference. This
            // is why UpdateCaseDesCache can pass a newly built descriptor and still remove the old
            // one.
            if (!this.idToCaseDescDict.TryRemove(caseDes.ID, out caseDes))
            {
                return;
            }

            if (!this.clientIdToCaseDesList.ContainsKey(caseDes.ClientId))
            {
                return;
            }

            List<ICaseInfoDescriptor> cachedCaseDescriptorList = this.clientIdToCaseDesList[caseDes.ClientId];
            lock (cachedCaseDescriptorList)
            {
                cachedCaseDescriptorList.Remove(caseDes);
            }
        }

        /// <summary>
        /// Removal stops early if the id was not cached, but the add still happens, so an update
        /// also caches a case that was missing.
        /// </summary>
        private void UpdateCaseDesCache(ICaseInfoDescriptor caseDes)
        {
            RemoveCaseDesFromCache(caseDes);
            AddCaseDesToCache(caseDes);
        }
        /// <summary>
        /// Loads the user once and keeps, in their original order, only the descriptors
        /// ACLSecurityManager lets that user see.
        /// </summary>
        private List<ICaseInfoDescriptor> RemoveUnauthorisedCases(List<ICaseInfoDescriptor> cases, int userId)
        {
            List<ICaseInfoDescriptor> filteredCases = new List<ICaseInfoDescriptor>();
            IUserInfo userInfo = UserDataSession.Instance.FindByPrimaryKey(userId);
            foreach (ICaseInfoDescriptor caseDescriptor in cases)
            {
                if (ACLSecurityManager.Instance.HasPermission(userInfo, caseDescriptor))
                {
                    filteredCases.Add(caseDescriptor);
                }
            }
            return filteredCases;
        }
        #endregion


        #endregion
        #endregion
    }
}

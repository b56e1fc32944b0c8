/*
 * Persists data-driven entities to SQL Server through one shared instance whose constructor first
 * makes sure the descriptor table and its indexes exist. Writes stamp the audit roles and write
 * audit rows for dirty audited attributes, then run the insert, update or delete commands the
 * entity supplies. Reads build one SELECT inside a common table expression that joins the model's
 * base tables, any case view and any caller joins, filtered by flat parameter lists or nested
 * query groups, with an optional count and page. Each result row becomes a dictionary keyed by
 * 'table.column' that seeds a new info, and rows are then filtered by the user's READ permission
 * when the model has an ACL. Descriptor attributes, many-to-many model names and attribute audit
 * history live in side tables, each reached through a connection opened and closed inside the
 * method.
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
    using System.Linq;
    using System.Text;
    using CMS.Business.Client;
    using CMS.Business.Doc;
    using CMS.Business.Doc.Impl;
    using CMS.Business.Security;
    using CMS.Business.Security.Shared;
    using CMS.Business.DataDriven.Case;
    using CMS.Business.User;
    using CMS.Business.Util;
    using CMS.Cache;
    using CMS.Config;
    using CMS.Data.User;

    /// <summary>
    /// Holds no connection or transaction between calls: each method here opens and closes its own
    /// SqlConnection, and the queries are built from model metadata at call time.
    /// </summary>
    public class DataDrivenEntityPersistence : ADataDrivenPersistence
    {
        #region Public Properties
        /// <summary>
        /// Holds free-form descriptor rows for each entity id (name, role, value, summarydisplay).
        /// ValidateDescriptorDatabase creates it with NVarChar(500) text columns, which is why the
        /// descriptor insert parameters are sized 500.
        /// </summary>
        public static readonly string DESCRIPTOR_TABLE = "dd_entitydescriptorattribute";
        /// <summary>
        /// Many-to-many link table. Only its pkid and modelname columns are read here, to map an
        /// entity id back to the model names it is recorded under.
        /// </summary>
        public static readonly string TABLE_NAME = "dd_manytomany";

        /// <summary>
        /// Created during type initialisation, so the first touch of Instance runs the constructor,
        /// which reads configuration and queries the database. If that throws, the exception
        /// surfaces as a TypeInitializationException and the type stays unusable for the process.
        /// </summary>
        private static DataDrivenEntityPersistence instance = new DataDrivenEntityPersistence();
        public static DataDrivenEntityPersistence Instance { get { return instance; } }
        #endregion Public Properties

        #region Private Properties

        /// <summary>
        /// Created on first read through the helper and then reused. FindAll reads it only when the
        /// query met accounts-flagged columns.
        /// </summary>
        private IAccountsExecutionSpace AccountsExecutionSpace
        {
            get
            {
                if (accountsExecutionSpace == null)
                {
                    AccountsExecutionSpaceHelper aesh = new AccountsExecutionSpaceHelper();
                    accountsExecutionSpace = aesh.AccountsExecutionSpace;
                }
                return accountsExecutionSpace;
            }
        }

        private IAccountsExecutionSpace accountsExecutionSpace;
        /// <summary>
        /// Named cache whose time to live comes from configuration; it is assigned once, in the
        /// constructor.
        /// </summary>
        private InfoCache cache = null;
        private Dictionary<int, List<int>> cachedependencies = new Dictionary<int, List<int>>();
        /// <summary>
        /// Built by the constructor from the configured semicolon-separated list, lowercased, plus
        /// fixed entity ids that are appended unless already present when case is ignored.
        /// </summary>
        private List<string> excludedModels = null;
        private Dictionary<string, bool> cascadeStates = new Dictionary<string, bool>();
        #endregion Private Properties

        #region Business Logic: Transactions
        /// <summary>
        /// Private constructor for singleton pattern.
        /// </summary>
        private DataDrivenEntityPersistence()
        {
            // The time to live falls back to 60 when the configuration key is absent.
            this.cache = InfoCache.GetCache("DataDrivenCache",
                CMSConfigurationSettings.GetConfigInt("cms.entity.cache.timetolive", 60));

            // An empty setting splits into one empty entry, so the list is never empty. Configured
            // entries are lowercased, but the fixed ids added below keep their own casing.
            this.excludedModels = new List<string>(CMSConfigurationSettings.GetConfigString("cms.cache.excluded.modelids", string.Empty).ToLower().Split(';'));
            // These ids end up in the list whatever the configuration says. The loop below only
            // decides whether a configured entry already covers one of them.
            List<string> inherentExcludedModels = new List<string>()
            {
                KnownDataDrivenEntities.CONTACT,
                "ContactContext",
                KnownDataDrivenEntities.DOCUMENT,
                KnownDataDrivenEntities.DOCUMENT_SHORTCUT,
                KnownDataDrivenEntities.FOLDER,
                KnownDataDrivenEntities.USER,
            };
            foreach (string em in inherentExcludedModels)
            {
                // The duplicate check ignores case, so a configured entry that differs from a
                // fixed id only in letter case stops that id being added a second time. Blank
                // fixed ids are skipped.
                if (!string.IsNullOrWhiteSpace(em) && !excludedModels.Contains(em, StringComparer.CurrentCultureIgnoreCase))
                {
                    this.excludedModels.Add(em);
                }
            }

            // Runs last, so the descriptor table and its indexes exist before any descriptor
            // method can run. Database errors here propagate out of the constructor, except failed
            // index creation, which is only logged.
            this.ValidateDescriptorDatabase();
        }

        /// <summary>
        /// Create an entity in the database.
        /// </summary>
        /// <param name="model">The entity's model</param>
        /// <param name="info">The entity</param>
        /// <returns>True if successful.</returns>
        public bool Create(IDataDrivenModel model, ref IDataDrivenInfo info, int? userId = null)
        {
            DataDrivenLogUtil.Debug("DataDrivenEntityPersistence Create", info);

            // A null entity is logged and rejected with ArgumentNullException before any id or
            // audit work starts.
            if (info == null)
            {
                CMSLogger.Logger.Error("Create : Entity cannot be null;");
                throw new ArgumentNullException();
            }

            try
            {
                // Only an entity without an id gets a fresh one from the UID generator, and a
                // caller-supplied id is kept. info is the caller's object, so the new id is
                // visible to the caller after the call.
                if (info.ID == InfoBase.INVALID_ID)
                {
                    info.ID = UidGenerater.Instance.GetUid();
                }
                // Audit roles are stamped before the insert commands run, so those commands carry
                // the created and modified user and date. persisted=false also stamps the created
                // roles, and audited dirty attributes get their audit rows here, before the
                // insert.
                this.SetAuditAttributes(ref info, false, userId);

                // The insert SQL comes from the entity itself and this class only runs it through
                // the base-class executor. Any exception is logged and rethrown, so true is
                // returned only when every step completed.
                this.ExecuteCommands(info, info.InsertCommands);
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error("Failed to create Entity in database", e);
                throw e;
            }

            return true;
        }

        /// <summary>
        /// Delete an entity.
        /// </summary>
        /// <param name="model">The entity's model</param>
        /// <param name="info">The entity</param>
        /// <returns>True if successful.</returns>
        public bool Delete(IDataDrivenModel model, IDataDrivenInfo info)
        {
            DataDrivenLogUtil.Debug("DataDrivenEntityPersistence Delete", info);

            try
            {
                // Delete stamps no audit roles: only the entity's own delete commands run, and a
                // failure is logged then rethrown.
                this.ExecuteCommands(info, info.DeleteCommands);
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error("Failed to delete Entity", e);
                throw e;
            }

            return true;
        }

        /// <summary>
        /// Update an entity.
        /// </summary>
        /// <param name="model">The entity's model</param>
        /// <param name="info">The entity</param>
        /// <returns>True if successful.</returns>
        public bool Update(IDataDrivenModel model, ref IDataDrivenInfo info, int? userId = null)
        {
            DataDrivenLogUtil.Debug("DataDrivenEntityPersistence Update", info);

            try
            {
                // persisted=true stamps only the modified-by and modified-date roles and leaves
                // the created roles as they were. Audit rows for dirty audited attributes are
                // written before the update commands run.
                this.SetAuditAttributes(ref info, true, userId);

                this.ExecuteCommands(info, info.UpdateCommands);
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error("Failed to update the OneToManyInfo", e);
                throw e;
            }

            return true;
        }

        /// <summary>
        /// Returns the distinct model names recorded against the id in the many-to-many table. An
        /// unknown id gives an empty list, and database errors propagate to the caller.
        /// </summary>
        public List<string> FindModelForEntityId(int infoId)
        {
            DataDrivenLogUtil.Debug("DataDrivenEntityPersistence FindModel", infoId, "Unknown");

            using (SqlConnection connection = ConnectionManager.NewConnection)
            {
                // Only the constant table name is formatted into the text; the id goes in as a
                // typed Int parameter.
                using (SqlCommand command = new SqlCommand(string.Format("SELECT DISTINCT([modelname]) FROM [{0}] WHERE [pkid]=@pkid",
                    TABLE_NAME), connection))
                {
                    command.Parameters.Add(new SqlParameter("@pkid", SqlDbType.Int)).Value = infoId;

                    command.Connection.Open();
                    SqlDataReader reader = command.ExecuteReader();

                    List<string> modelNames = new List<string>();
                    while (reader.Read())
                    {
                        modelNames.Add(Convert.ToString(reader[0]));
                    }

                    reader.Close();
                    command.Connection.Close();

                    return modelNames;
                }
            }
        }

        /// <summary>
        /// Builds light descriptors (id, display name and descriptor attributes) for a model's
        /// entities without building full infos. Ordinary models left-join the descriptor table,
        /// while case models join cases to the client table and expose client id, reference and
        /// client name as attributes. A model without id or name attributes, a missing client model
        /// or an unknown filter column gives an empty list. Any exception is logged and gives null,
        /// so callers must handle both results.
        /// </summary>
        public List<IDataDrivenEntityInfoDescriptor> FindAllDescriptors(IDataDrivenModel ddModel, List<DDQueryParameter> parameters)
        {
            DataDrivenLogUtil.Debug("DataDrivenEntityPersistence FindAllDescriptors", InfoBase.INVALID_ID, ddModel.ID);

            try
            {
                string modelId = ddModel.ID;
                if (ddModel == null)
                {
                    CMSLogger.Logger.ErrorFormat("Cannot get model {0} to find all", modelId);
                    return new List<IDataDrivenEntityInfoDescriptor>();
                }

                IDataDrivenAttributeModel idAttr = EntityUtil.GetAttribute("id", ddModel, false);
                if (idAttr == null)
                {
                    CMSLogger.Logger.ErrorFormat("{0} does not define the ID attribute", modelId);
                    return new List<IDataDrivenEntityInfoDescriptor>();
                }

                IDataDrivenAttributeModel nameAttr = EntityUtil.GetAttribute("name", ddModel, false);
                if (nameAttr == null)
                {
                    CMSLogger.Logger.ErrorFormat("{0} does not define the Name attribute", modelId);
                    return new List<IDataDrivenEntityInfoDescriptor>();
                }

                // Falls back to a column named name when the model leaves the attribute's SqlName
                // empty.
                string nameSqlName = string.IsNullOrEmpty(nameAttr.SqlName) ? "name" : nameAttr.SqlName;

                StringBuilder builder = new StringBuilder();
                string ClientNameColumn = string.Empty;
                SqlCommand command;
                if (!(ddModel is IDataDrivenCaseModel))
                {
                    // LEFT JOIN keeps entities that have no descriptor rows: such an entity comes
                    // back as one row with null descriptor columns. An entity with several
                    // descriptors comes back as one row per descriptor.
                    builder.AppendFormat("SELECT [{1}].[id], [{1}].[{2}] as entityname, [{0}].[name], [{0}].[role], [{0}].[value], [{0}].[summarydisplay] FROM [{1}] LEFT JOIN [{0}] ON [{1}].[ID] = [{0}].id",
                        DESCRIPTOR_TABLE,
                        ddModel.SqlName,
                        nameSqlName);
                }
                else
                {
                    IDataDrivenModel clientModel = DDMdlCache.Instance.GetModel(KnownDataDrivenEntities.CLIENT);
                    if (clientModel == null)
                    {
                        return new List<IDataDrivenEntityInfoDescriptor>();
                    }

                    // Prefers a displayname attribute on the client model and falls back to name;
                    // with neither, the method gives up with an empty list.
                    IDataDrivenAttributeModel clientNameAttr = EntityUtil.GetAttribute("displayname", clientModel, false);
                    if (clientNameAttr == null)
                    {
                        clientNameAttr = EntityUtil.GetAttribute("name", clientModel, false);
                    }
                    if (clientNameAttr == null)
                    {
                        return new List<IDataDrivenEntityInfoDescriptor>();
                    }

                    // The client name column is aliased by joining the table and column names. For
                    // example, table client with column displayname gives clientdisplayname, which
                    // the reading loop uses as its key.
                    ClientNameColumn = string.Format("{0}{1}", clientModel.SqlName, clientNameAttr.SqlName);
                    builder.AppendFormat("SELECT *,[{0}].[{1}] as [{2}] FROM [cases] INNER JOIN [{3}] ON [cases].id = [{3}].id INNER JOIN [{0}] ON [{0}].[id]=[cases].[clientid]", clientModel.SqlName, clientNameAttr.SqlName, ClientNameColumn, ddModel.SqlName);
                }

                // The SQL text is built in full before filters are added; the WHERE chain below is
                // appended to the command's own text.
                command = new SqlCommand(string.Format(builder.ToString()));
                // Filters form one flat WHERE chain in list order. The first parameter's BoolOp is
                // skipped and each later one is prefixed by its own, so SQL precedence decides
                // grouping: a AND b OR c runs as (a AND b) OR c.
                if (parameters.Count != 0)
                {
                    builder = new StringBuilder(command.CommandText);
                    builder.Append(" WHERE ");
                    for (int i = 0; i < parameters.Count; ++i)
                    {
                        // This is to allow the query to execute as a logical ((a && b && c) || (x && y && z))
                        if (i != 0)
                        {
                            builder.Append(parameters[i].BoolOp);
                        }

                        // This is the standard bind code, which will also include a check for an AclInfo
                        // where clause, so that we can accommodate the behaviour of not displaying WorkRequests 
                        // that this user may not have access to see.
                        IDataDrivenAttributeModel attribute = EntityUtil.GetAttribute(parameters[i].Column, ddModel, false);
                        // Only attributes with a SQL class can be filtered on. A column the model
                        // does not define aborts the whole search with an empty list; the filter
                        // is not skipped.
                        if (attribute != null && attribute.SqlClass != null && !string.IsNullOrEmpty(attribute.SqlClass.ClassName))
                        {
                            builder.AppendFormat("[{0}].[{1}]", ddModel.SqlName, attribute.SqlName);
                            builder.Append(parameters[i].ComparisonOp);
                            // For the case-insensitive ' in ' operator the value text goes between
                            // parentheses as given, so 1,2,3 becomes in (1,2,3). Every other
                            // operator binds a typed parameter.
                            if (string.Compare(parameters[i].ComparisonOp, " in ", true) == 0)
                            {
                                builder.AppendFormat("({0})", parameters[i].Value);
                            }
                            else
                            {
                                // The parameter name joins the column name and the list position,
                                // so status at index 2 becomes @status2. That lets the same column
                                // appear more than once in one query.
                                builder.AppendFormat("@{0}{1}", attribute.SqlName, i);
                                // The type factory turns the raw value into a typed SqlParameter.
                                // The placeholder is written either way, but it is only bound when
                                // a factory is registered for the attribute.
                                ISqlTypeFactory factory = SqlTypeFactoryCache.Instance[attribute];
                                if (factory != null)
                                {
                                    IDataDrivenAttribute ddAttr = new DataDrivenAttribute(ddModel.ID, attribute);
                                    ddAttr.Value = parameters[i].Value;
                                    SqlParameter sqlParam = factory.ToSqlParameter(ddAttr);
                                    sqlParam.ParameterName = string.Format("@{0}{1}", attribute.SqlName, i);
                                    command.Parameters.Add(sqlParam);
                                }
                            }
                        }
                        else
                        {
                            CMSLogger.Logger.ErrorFormat("Cannot find for {0} as the parameter {1} is not present", ddModel, parameters[i].Column);
                            return new List<IDataDrivenEntityInfoDescriptor>();
                        }
                    }
                    command.CommandText = builder.ToString();
                }

                // Keyed by entity id, so several descriptor rows for one entity collect on a
                // single descriptor.
                Dictionary<int, IDataDrivenEntityInfoDescriptor> infos = new Dictionary<int, IDataDrivenEntityInfoDescriptor>();
                using (SqlConnection connection = ConnectionManager.NewConnection)
                {
                    using (command)
                    {
                        command.Connection = connection;
                        command.Connection.Open();
                        SqlDataReader reader = command.ExecuteReader();

                        while (reader.Read())
                        {
                            if (!(ddModel is IDataDrivenCaseModel))
                            {
                                int ID = (int)reader["id"];

                                // The descriptor is created before the null-role check below. An
                                // entity with no descriptor rows therefore still appears, with an
                                // empty attribute list.
                                if (!infos.ContainsKey(ID))
                                {
                                    string Name = reader["entityname"].ToString();
                                    infos.Add(ID, new DataDrivenEntityInfoDescriptor(modelId, ID, Name));
                                }

                                IDataDrivenEntityInfoDescriptor info = infos[ID];
                                DataDrivenEntityDescriptorAttribute attribute = new DataDrivenEntityDescriptorAttribute();

                                // A null role marks the LEFT JOIN filler row of an entity without
                                // descriptors. Its other descriptor columns are null too, so none
                                // of them are read.
                                if (reader["role"] == DBNull.Value)
                                {
                                    continue;
                                }

                                attribute.Name = (string)reader["name"];
                                attribute.Role = (string)reader["role"];
                                attribute.Value = (string)reader["value"];
                                attribute.SummaryDisplay = (bool)reader["summarydisplay"];

                                info.Attributes.Add(attribute);

                            }
                            else
                            {
                                // Case rows give one descriptor per case. If an id repeats, the
                                // later row replaces the earlier descriptor.
                                int ID = (int)reader["id"];
                                string Name = (string)reader["name"];
                                DataDrivenEntityInfoDescriptor info = new DataDrivenEntityInfoDescriptor(modelId, ID, Name);

                                // These three columns become attributes whose name and role are
                                // both the column name. Values go through Convert.ToString, so a
                                // null client id becomes an empty string.
                                string[] Columns = new string[] { "clientid", "reference", ClientNameColumn };
                                foreach (string column in Columns)
                                {
                                    DataDrivenEntityDescriptorAttribute attribute = new DataDrivenEntityDescriptorAttribute();
                                    attribute.Name = attribute.Role = column;
                                    attribute.Value = Convert.ToString(reader[column]);

                                    info.Attributes.Add(attribute);
                                }
                                infos[ID] = info;
                            }
                        }

                        reader.Close();
                        command.Connection.Close();
                    }
                }

                return new List<IDataDrivenEntityInfoDescriptor>(infos.Values);
            }
            catch (Exception e)
            {
                // Unlike the early exits above, a failure here returns null.
                CMSLogger.Logger.Error(string.Format("Failed to get all for model {0}.", ddModel.ModelName), e);
                return null;
            }
        }

        /// <summary>
        /// Gets .
        /// </summary>
        /// <param name="model">The type of information.</param>
        /// <param name="id">The unique identifier.</param>
        /// <param name="attributes">Attributes. May be null</param>
        /// <param name="shallow">Whether to retrieve all data or just key data (name)</param>
        /// <returns>The information found.</returns>
        public IDataDrivenInfo FindByPrimaryKey(IDataDrivenModel model, int id, List<string> attributes,
            bool shallow = false)
        {
            DataDrivenLogUtil.Debug("DataDrivenEntityPersistence FindByPrimaryKey", id, model.ID);

            // A single id equality filter on the full FindAll chain. That chain also adds a
            // deleted=false filter for models with a deleted column, so a soft-deleted entity is
            // not found.
            List<IDataDrivenInfo> ret = FindAll(model,
                                                new List<DDQueryParameter>() { new DDQueryParameter(EntityAttributeRoles.ID, id, " AND ", " = ") },
                                                attributes,
                                                new ConcurrentDictionary<int, IInfo>(),
                                                shallow);
            // Exactly one row is required. No row (missing, deleted or denied by the ACL check) or
            // several rows give null.
            if (ret != null && ret.Count == 1)
            {
                return ret[0];
            }

            return null;
        }

        /// <summary>
        /// Same lookup as above, except that the caller chooses whether formatters run on the
        /// created info.
        /// </summary>
        public IDataDrivenInfo FindByPrimaryKey(IDataDrivenModel model, int id, List<string> attributes,
            bool shallow, bool runFormatters)
        {
            DataDrivenLogUtil.Debug("DataDrivenEntityPersistence FindByPrimaryKey", id, model.ID);

            List<IDataDrivenInfo> ret = FindAll(model,
                new List<DDQueryParameter>() { new DDQueryParameter(EntityAttributeRoles.ID, id, " AND ", " = ") },
                attributes,
                new ConcurrentDictionary<int, IInfo>(),
                shallow,
                runFormatters);
            if (ret != null && ret.Count == 1)
            {
                return ret[0];
            }

            return null;
        }

        /// <summary>
        /// Full-control lookup: includeDeleted true skips the automatic deleted filter, so
        /// soft-deleted rows can be loaded. It uses no joins and no paging, and mandatory
        /// attributes are allowed.
        /// </summary>
        public IDataDrivenInfo FindByPrimaryKey(IDataDrivenModel model, int id, List<string> attributes, bool shallow, bool runFormatters, bool includeDeleted)
        {
            DataDrivenLogUtil.Debug("DataDrivenEntityPersistence FindByPrimaryKey", id, model.ID);

            // Passes an empty shared-info map, so FindAll gives each row its own map and reuses no
            // info from earlier calls.
            List<IDataDrivenInfo> ret = FindAll<IDataDrivenInfo>(model,
                new List<DDQueryParameter>() { new DDQueryParameter(EntityAttributeRoles.ID, id, " AND ", " = ") },
                null,
                attributes,
                null,
                new ConcurrentDictionary<int, IInfo>(),
                shallow,
                runFormatters, 
                includeDeleted,
                true).Values;
            if (ret != null && ret.Count == 1)
            {
                return ret[0];
            }

            return null;
        }

        /// <summary>
        /// Gets .
        /// </summary>
        /// <returns>The information found.</returns>
        public List<IDataDrivenInfo> FindAll(IDataDrivenModel model, List<DDQueryParameter> parameters, ConcurrentDictionary<int, IInfo> existing)
        {
            // Shortest list overload: no attribute list and not shallow. The overloads below then
            // add the other defaults: formatters on, no joins, mandatory attributes allowed,
            // deleted rows excluded and no paging.
            DataDrivenLogUtil.Debug("DataDrivenEntityPersistence FindAll(a)", InfoBase.INVALID_ID, model.ID);

            return this.FindAll(model,
                                parameters,
                                null,
                                existing,
                                false);
        }

        /// <summary>
        /// Gets .
        /// </summary>
        /// <param name="attributes">Attributes. May be null</param>
        /// <returns>The information found.</returns>
        public List<IDataDrivenInfo> FindAll(IDataDrivenModel model, List<DDQueryParameter> parameters, List<string> attributes,
            ConcurrentDictionary<int, IInfo> existing, bool shallow = false)
        {
            // Sets runFormatters to true.
            return this.FindAll(model, parameters, attributes, existing, shallow, true);
        }

        /// <summary>
        /// Adds no joins and returns a plain list of IDataDrivenInfo.
        /// </summary>
        public List<IDataDrivenInfo> FindAll(IDataDrivenModel model, List<DDQueryParameter> parameters, List<string> attributes,
            ConcurrentDictionary<int, IInfo> existing, bool shallow, bool runformatters)
        {
            DataDrivenLogUtil.Debug("DataDrivenEntityPersistence FindAll(b)", InfoBase.INVALID_ID, model.ID);

            return this.FindAll<IDataDrivenInfo>(model, parameters, null, attributes, existing, shallow, runformatters);
        }

        /// <summary>
        /// Gets .
        /// </summary>
        /// <param name="attributes">Attributes. May be null</param>
        /// <returns>The information found.</returns>
        public List<T> FindAll<T>(IDataDrivenModel model, List<DDQueryParameter> parameters, List<DDQueryJoin> joins, List<string> attributes,
            ConcurrentDictionary<int, IInfo> existing, bool shallow = false)
        {
            // Typed entry point with joins; sets runFormatters to true.
            return this.FindAll<T>(model, parameters, joins, attributes, existing, shallow, true);
        }

        /// <summary>
        /// Sets allowForMandatory to true.
        /// </summary>
        public List<T> FindAll<T>(IDataDrivenModel model, List<DDQueryParameter> parameters, List<DDQueryJoin> joins, List<string> attributes,
            ConcurrentDictionary<int, IInfo> existing, bool shallow, bool runFormatters)
        {
            return this.FindAll<T>(model, parameters, joins, attributes, existing, shallow, runFormatters, true);
        }

        /// <summary>
        /// Last list overload: calls the paged FindAll with no page detail and includeDeleted
        /// false, then unwraps the collection's Values list.
        /// </summary>
        public List<T> FindAll<T>(IDataDrivenModel model, List<DDQueryParameter> parameters, List<DDQueryJoin> joins, List<string> attributes,
            ConcurrentDictionary<int, IInfo> existing, bool shallow, bool runFormatters, bool allowForMandatory)
        {
            return this.FindAll<T>(model, parameters, joins, attributes, null, existing, shallow, runFormatters, false, allowForMandatory).Values;
        }



        public DataDrivenPagedCollection<T> FindAllShortCuts<T>(IDataDrivenModel model, List<DDQueryParameter> parameters, List<string> attributes, DataDrivenPageDetail pageDetail)
        {
            if (parameters == null)
            {
                parameters = new List<DDQueryParameter>();
            }

            ConcurrentBag<T> infos = new ConcurrentBag<T>();

            SqlCommand command = new SqlCommand();
            StringBuilder queryBuilder = new StringBuilder();
            StringBuilder andsBuilder = new StringBuilder();
            StringBuilder orsBuilder = new StringBuilder();

            // The view supplies document and shortcut columns side by side;
            // MakeDocumentsAndShortcuts tells the two row kinds apart by s_id.
            queryBuilder.Append("SELECT * FROM DOCUMENTS_SHORTCUTS_VIEW");

            string aggregateViewAlias = "DOCUMENTS_SHORTCUTS_VIEW";

            List<DDQueryParameter> andParams = new List<DDQueryParameter>();
            List<DDQueryParameter> orParams = new List<DDQueryParameter>();

            // Parameters with BoolOp ' AND ' go into one group and all others into a second. The
            // groups are combined as (ands) AND (others), e.g. folder AND, owner AND, name OR,
            // name OR gives (folder=… AND owner=…) AND (name=… OR name=…).
            if (parameters != null && parameters.Count != 0)
            {
                foreach (DDQueryParameter ddQueryParameter in parameters)
                {
                    if (string.Compare(ddQueryParameter.BoolOp, " AND ", true) == 0)
                    {
                        andParams.Add(ddQueryParameter);
                    }
                    else
                    {
                        orParams.Add(ddQueryParameter);
                    }
                }

                Dictionary<StringBuilder, List<DDQueryParameter>> paramsList = new Dictionary<StringBuilder, List<DDQueryParameter>>();
                paramsList[andsBuilder] = andParams;
                paramsList[orsBuilder] = orParams;

                foreach (StringBuilder builder in paramsList.Keys)
                {
                    for (int i = 0; i < paramsList[builder].Count; ++i)
                    {
                        // This is to allow the query to execute as a logical ((a && b && c) || (x && y && z))
                        if (builder.Length != 0)
                        {
                            // The first entry in each group gets no operator and each later entry
                            // is prefixed by its own BoolOp. The second group is therefore joined
                            // by whatever non-AND operators its parameters carry.
                            builder.Append(paramsList[builder][i].BoolOp);
                        }

                        // AddQueryValue names each parameter after the command's current parameter
                        // count, so names stay unique while every parameter goes through it.
                        string value = AddQueryValue(command, paramsList[builder][i].Value);

                        // Each condition compares the escaped column of the view with the bound
                        // value. Any other ComparisonOp a parameter carries is not used here.
                        builder.AppendFormat(" [{0}].[{1}]={2}", aggregateViewAlias, QuoteIdentifier(paramsList[builder][i].Column), value);

                    }
                }
            }


            // WHERE is written only when at least one group produced text. With both groups
            // present, their two parenthesised parts are joined by AND.
            if (andsBuilder.Length != 0 || orsBuilder.Length != 0)
            {
                queryBuilder.Append(" WHERE ");
            }

            if (andsBuilder.Length != 0)
            {
                queryBuilder.AppendFormat("({0})", andsBuilder);
            }

            if (andsBuilder.Length != 0 && orsBuilder.Length != 0)
            {
                queryBuilder.Append(" AND ");
            }

            if (orsBuilder.Length != 0)
            {
                queryBuilder.AppendFormat("({0})", orsBuilder);
            }

            SqlDataReader reader = null;
            List<IDocumentInfo> docs = new List<IDocumentInfo>();

            using (SqlConnection connection = ConnectionManager.GetInstance().MakeSqlConnection())
            {
                command.Connection = connection;
                command.CommandText = queryBuilder.ToString();

                command.Connection.Open();
                reader = command.ExecuteReader();

                docs = GetShortcutDocuments(reader);

                reader.Close();
                command.Connection.Close();
            }

            foreach (IDocumentInfo doc in docs)
            {
                // Every document and shortcut is cast to T, so a T that neither info type converts
                // to throws InvalidCastException.
                infos.Add((T)doc);
            }

            // No rows gives a collection without page detail rather than an empty page.
            if (infos.Count == 0)
            {
                return new DataDrivenPagedCollection<T>();
            }

            return new DataDrivenPagedCollection<T>(new List<T>(infos.ToArray()), pageDetail);
        }

        /// <summary>
        /// Public wrapper over MakeDocumentsAndShortcuts. The reader must be positioned before its
        /// first row; it is read to the end but not closed here.
        /// </summary>
        public List<IDocumentInfo> GetShortcutDocuments(SqlDataReader reader)
        {
            return this.MakeDocumentsAndShortcuts(reader);
        }

        /// <summary>
        /// A row becomes a DocumentInfo when s_id is null, and otherwise a DocumentShortcutInfo
        /// built from the s_-prefixed shortcut columns plus the document columns it shares. ACLs
        /// are parsed only when the aggregate document or shortcut model exists in the model cache;
        /// otherwise the info gets a null ACL.
        /// </summary>
        protected List<IDocumentInfo> MakeDocumentsAndShortcuts(SqlDataReader reader)
        {
            IDataDrivenModel docModel = DDMdlCache.Instance.GetModel(KnownDataDrivenEntities.DOCUMENT);
            IDataDrivenModel shortcutModel = DDMdlCache.Instance.GetModel(KnownDataDrivenEntities.DOCUMENT_SHORTCUT);
            List<IDataDrivenModel> models = new List<IDataDrivenModel>() { docModel, shortcutModel };
            IDataDrivenModel aggregateDocModel = DDMdlCache.Instance.GetModel("oe.doc");

            IDataDrivenModel aggDocModel = aggregateDocModel;

            IDataDrivenModel aggregateShortcutModel = DDMdlCache.Instance.GetModel("oe.docshortcut");

            IDataDrivenModel aggShortcutModel = aggregateShortcutModel;

            List<IDocumentInfo> infos = new List<IDocumentInfo>();

            Nullable<int> nShortcutId;

            long start = DateTime.Now.Ticks;

            while (reader.Read())
            {
                // ConvertDBNull maps the s_id column to a nullable int, and a null shortcut id is
                // what marks a plain document row.
                nShortcutId = (int?)this.ConvertDBNull(reader, reader.GetOrdinal("s_id"));

                if (!nShortcutId.HasValue)
                {
                    AccessControlList acl = null;
                    if (aggDocModel != null)
                    {
                        acl = AclPersistenceHelper.ToAccessControlList((string)reader["acl"]);
                    }

                    DocumentInfo info = new DocumentInfo(docModel, acl, true);
                    info.ID = (int)reader["id"];
                    info.MasterSite = (int)reader["master_site"];
                    info.OwnerSite = (int)reader["owner_site"];
                    info.Name = (string)reader["name"];
                    info.FSID = (int)reader["fs_id"];
                    info.InfoID = (int)reader["info_id_fk"];
                    info.FolderID = (int)reader["folder_id_fk"];
                    // Dates are stored as decimals and converted back with DateTimeUtil.
                    info.Created = DateTimeUtil.ToDateTime((decimal)reader["created"]);
                    info.Modified = DateTimeUtil.ToDateTime((decimal)reader["modified"]);
                    info.Owner = (int)reader["owner_id_fk"];
                    info.OwnerMachine = (string)reader["owner_machine"];
                    info.Status = (int)reader["status"];
                    info.VersionTag = (string)reader["version_tag"];
                    info.Version = (int)reader["version"];
                    info.Size = (long)reader["size"];

                    infos.Add(info);
                }
                else
                {
                    AccessControlList acl = null;
                    if (aggShortcutModel != null)
                    {
                        acl = AclPersistenceHelper.ToAccessControlList((string)reader["s_acl"]);
                    }

                    DocumentShortcutInfo info = new DocumentShortcutInfo(shortcutModel, acl, true);
                    info.ID = (int)nShortcutId;
                    info.MasterSite = (int)reader["master_site"];
                    info.OwnerSite = (int)reader["owner_site"];
                    // s_name may be null, in which case the shortcut gets a null name.
                    info.Name = (string)this.ConvertDBNull(reader, reader.GetOrdinal("s_name"));
                    // These shortcut columns must be non-null on shortcut rows. Calling .Value on
                    // an empty int? throws InvalidOperationException, which ends the whole read.
                    info.FSID = ((int?)this.ConvertDBNull(reader, reader.GetOrdinal("s_fs_id"))).Value;
                    info.InfoID = ((int?)this.ConvertDBNull(reader, reader.GetOrdinal("s_info_id_fk"))).Value;
                    info.FolderID = ((int?)this.ConvertDBNull(reader, reader.GetOrdinal("s_folder_id_fk"))).Value;
                    // Dates, owner, owner machine, status, version tag, version and size come from
                    // the document columns of the same row, not from shortcut-specific columns.
                    info.Created = DateTimeUtil.ToDateTime((decimal)reader["created"]);
                    info.Modified = DateTimeUtil.ToDateTime((decimal)reader["modified"]);
                    info.Owner = (int)reader["owner_id_fk"];
                    info.OwnerMachine = (string)reader["owner_machine"];
                    info.Status = (int)reader["status"];
                    info.VersionTag = (string)reader["version_tag"];
                    info.Version = (int)reader["version"];
                    info.VersionId = ((int?)this.ConvertDBNull(reader, reader.GetOrdinal("s_version_id_fk"))).Value;
                    info.Size = (long)reader["size"];
                    info.TargetDocumentId = ((int?)this.ConvertDBNull(reader, reader.GetOrdinal("s_target_id"))).Value;

                    infos.Add(info);
                }
            }

            return infos;
        }


        /// <summary>
        /// Gets .
        /// </summary>
        /// <param name="attributes">Attributes. May be null</param>
        /// <returns>The information found.</returns>
        public DataDrivenPagedCollection<T> FindAll<T>(IDataDrivenModel model, List<DDQueryParameter> parameters, List<DDQueryJoin> joins, List<string> attributes,
            DataDrivenPageDetail pageDetail,
            ConcurrentDictionary<int, IInfo> existing, bool shallow, bool runFormatters, bool includeDeleted, bool allowForMandatory)
        {
            // Core list query. It prunes the model and attributes, gathers accounts tables, case
            // view columns and joined models, then builds a CTE of aliased columns with an
            // optional ROW_NUMBER. Joins, default clauses and WHERE follow, then a COUNT when
            // paging, then the page query. Rows become dictionaries, accounts columns are filled
            // in, infos are created and rows the user may not read are dropped. Query building and
            // the count run outside the try block, so failures there skip the connection cleanup
            // at the end.
            DataDrivenLogUtil.Debug("DataDrivenEntityPersistence FindAll(c)", InfoBase.INVALID_ID, model.ID);

            if (model == null)
            {
                return new DataDrivenPagedCollection<T>();
            }

            IDataDrivenModel caseViewModel = null;
            if (attributes != null)
            {
                // The ordering attribute is added to the caller's own list so that its column is
                // selected. Without it, the ROW_NUMBER column below is never produced.
                if (pageDetail != null && !attributes.Contains(pageDetail.OrderByAttribute))
                {
                    attributes.Add(pageDetail.OrderByAttribute);
                }

                // This will strip out attributes that are not relevant to this model, as their 
                // relevance cannot be determined if the model is non-existent.
                model = EntityUtil.Strip(model, ref attributes, allowForMandatory);
            }

            // A case model also joins the CASE model's table (the case view) on id and copies
            // every typed column of that view into each row.
            caseViewModel = model is IDataDrivenCaseModel ? DDMdlCache.Instance.GetModel(KnownDataDrivenEntities.CASE) : null;

            Dictionary<string, IDataDrivenAttributeModel> caseViewAttributes = new Dictionary<string, IDataDrivenAttributeModel>(StringComparer.OrdinalIgnoreCase);

            // set up a place for ACCOUNTS column attributes to be placed
            Dictionary<string, List<string>> accountsTables = new Dictionary<string, List<string>>(StringComparer.OrdinalIgnoreCase);
            Dictionary<string, string> accountsModels = new Dictionary<string, string>();
            List<string> accountsColumns = new List<string>();
            // Base models flagged accounts.table are not joined in SQL. Each such table name maps
            // to its column names and to its model name, so PopulateRowsFromAccounts can fill
            // those columns after the read; the model's own id is skipped.
            foreach (string baseModelId in model.ModelAttributeTable.Keys)
            {
                if (string.Compare(baseModelId, model.ID, true) == 0)
                {
                    continue;
                }

                IDataDrivenModel accountsModel = DDMdlCache.Instance.GetModel(baseModelId);
                if (accountsModel != null && accountsModel.Attributes.GetBoolean("accounts.table", false))
                {
                    accountsTables[accountsModel.SqlName] = new List<string>();
                    accountsTables[accountsModel.SqlName].AddRange(accountsModel.AttributeModels.Select(am => am.SqlName));
                    accountsModels[accountsModel.SqlName] = accountsModel.ModelName;
                }
            }

            // Populate view columns if supplied
            if (caseViewModel != null)
            {
                // Set up the caseview descriptor set
                foreach (IDataDrivenAttributeModel ddAttributeModel in caseViewModel.AttributeModels)
                {
                    // View attributes without a SqlName or SQL class are skipped, so only mapped,
                    // typed columns are selected and read.
                    if (string.IsNullOrEmpty(ddAttributeModel.SqlName) || ddAttributeModel.SqlClass == null ||
                        string.IsNullOrEmpty(ddAttributeModel.SqlClass.ClassName))
                    {
                        continue;
                    }

                    // Store the view attribute for later as we will check if it has been asked for
                    // with a proper call to EntityUtil.IsAttribute
                    caseViewAttributes[string.Format("{0}.{1}", caseViewModel.SqlName, ddAttributeModel.SqlName)] = ddAttributeModel;
                }
            }

            // this is where we will store any joins we need to make
            List<string> defaultParams = null;
            List<IDataDrivenModel> allModels = null;
            // AllModels gives the models whose columns are selected, plus extra clause text
            // (defaultParams) that is appended verbatim after the joins.
            EntityUtil.AllModels(model, attributes, out allModels, out defaultParams);

            IDataDrivenModel dqOverrideModel = null; // this is the model to use along with the query join to highlight the join and make the IDDI constructed from the base model
            Dictionary<string, IDataDrivenModel> joinedModels = new Dictionary<string, IDataDrivenModel>(StringComparer.OrdinalIgnoreCase);
            // Join tables resolve to models through their table name. A join whose table maps to
            // no model, or to a model already selected, adds nothing. The first remaining join
            // flagged OverrideModel decides which type of info each row becomes.
            if (joins != null && joins.Count != 0)
            {
                foreach (DDQueryJoin join in joins)
                {
                    IDataDrivenModel joinModel = DDMdlCache.Instance.GetModelByTablename(join.TableName);
                    if (joinModel != null && !allModels.Contains(joinModel))
                    {
                        allModels.Add(joinModel);
                        joinedModels[joinModel.SqlName] = joinModel;
                        if (join.OverrideModel && dqOverrideModel == null)
                        {
                            dqOverrideModel = joinModel;
                        }
                    }
                }
            }

            StringBuilder builder = new StringBuilder();
            // Everything selected goes into a CTE so that the same body serves both the COUNT
            // query and the page query. The closing parenthesis is added later in whichever form
            // is run.
            builder.Append("WITH _CTE_ AS (SELECT DISTINCT ");
            bool isfirstcol = true;
            bool enablePaged = false;

            // Collects attribute models that are not selected in SQL; the reading loop skips them
            // so it never asks the reader for a column the SELECT did not return.
            List<IDataDrivenAttributeModel> leaviesbehind = new List<IDataDrivenAttributeModel>();
            foreach (IDataDrivenModel ddModel in allModels)
            {
                // all attributes must be accounted for, for any attributes we are hoping to use they will have a value
                // if so create the query for that!
                foreach (IDataDrivenAttributeModel attributeModel in ddModel.AttributeModels)
                {
                    // Attributes without a column, or not requested, are left out of the SELECT.
                    if (string.IsNullOrEmpty(attributeModel.SqlName) || !EntityUtil.IsAttribute(attributes, attributeModel, false))
                    {
                        leaviesbehind.Add(attributeModel);
                        continue;
                    }

                    // so normally a ddmodel has attributes which is what we have in attributes!
                    // an accounts "scripted" attribute does not have a static SqlName so it will be added below by the
                    // datasession itself!
                    if (attributeModel.Attributes.GetBoolean("accounts.table", false))
                    {
                        // Accounts-flagged attributes are not selected in SQL; their column names
                        // are collected so the accounts execution space can fill them in after the
                        // read.
                        leaviesbehind.Add(attributeModel);
                        accountsColumns.Add(attributeModel.SqlName);
                        CMSLogger.Logger.Debug(string.Format("Accounts Field detected {0}", attributeModel.Name));
                        continue;
                    }

                    // A comma goes before every column after the first.
                    if (!isfirstcol)
                    {
                        builder.AppendFormat(", ");
                    }

                    string sqlModel = ddModel.SqlName;
                    string accountModel = string.Empty;
                    // For the queried model, the column is read from the first base table whose
                    // ModelAttributeTable entry lists the attribute. For example, [base].[name] as
                    // 'child.name', so reading keys use the selected model's own table name
                    // whichever table holds the column.
                    if (string.Compare(ddModel.ModelName, model.ModelName, true) == 0)
                    {
                        foreach (string id in model.ModelAttributeTable.Keys)
                        {
                            if (model.ModelAttributeTable[id].Contains(attributeModel.Name))
                            {
                                IDataDrivenModel dqOveriddenModel = DDMdlCache.Instance.GetModel(id);
                                // A listing base model that is missing from the cache or has no
                                // table is passed over, so a later listing model can supply the
                                // table.
                                if (dqOveriddenModel == null || string.IsNullOrWhiteSpace(dqOveriddenModel.SqlName))
                                {
                                    continue;
                                }

                                sqlModel = dqOveriddenModel.SqlName;
                                // When the listing base table is an accounts table, the column
                                // falls back to the queried model's own table.
                                if (dqOveriddenModel.Attributes.GetBoolean("accounts.table", false))
                                {
                                    accountModel = dqOveriddenModel.SqlName;
                                    sqlModel = ddModel.SqlName;
                                }
                                break;
                            }
                        }
                    }
                    isfirstcol = false;
                    if (!attributeModel.Attributes.GetBoolean("accounts.table", false))
                    {
                        builder.AppendFormat("[{0}].[{1}] as '{2}.{1}'", sqlModel, attributeModel.SqlName, ddModel.SqlName);
                    }                    

                    // Only the first selected column that matches the ordering attribute gets the
                    // ROW_NUMBER. When none matches, enablePaged stays false, the final page
                    // filter is not applied, and all matching rows are returned.
                    if (!enablePaged && pageDetail != null && EntityUtil.IsAttribute(pageDetail.OrderByAttribute, attributeModel, false))
                    {
                        builder.AppendFormat(", ROW_NUMBER() OVER (ORDER BY [{0}].[{1}] {2}) AS _PagedRowNumber_ ", sqlModel, attributeModel.SqlName,
                                            pageDetail.Ascending ? "ASC" : "DESC");
                        // This is so we only override the Row_Number_ once
                        // ie if another branch of the query decides to use the Row_number_
                        enablePaged = true;
                    }
                }
            }

            // Add the Case view columns if necessary
            if (caseViewModel != null)
            {
                // Set up the caseview descriptor set
                foreach (IDataDrivenAttributeModel ddAttributeModel in caseViewAttributes.Values)
                {
                    // Case view columns are aliased with the view's own table name, giving the
                    // same keys as caseViewAttributes so the reading loop can copy them.
                    builder.AppendFormat("{2} [{0}].[{1}] as '{0}.{1}'", caseViewModel.SqlName, ddAttributeModel.SqlName, isfirstcol ? string.Empty : ",");
                }
            }

            builder.AppendFormat(" FROM [{0}]", model.SqlName);

            if (caseViewModel != null)
            {
                // Inner join: a case with no matching view row is excluded.
                builder.AppendFormat(" INNER JOIN [{0}] ON [{0}].[id] = [{1}].id", caseViewModel.SqlName, model.SqlName);
            }

            // Every base model that is not an accounts table is inner-joined on id, so an entity
            // missing its row in any base table does not appear. A base model that is missing or
            // has no table is logged and skipped.
            foreach (string baseModelId in model.ModelAttributeTable.Keys)
            {
                if (string.Compare(baseModelId, model.ID, true) == 0)
                {
                    continue;
                }

                IDataDrivenModel baseModel = DDMdlCache.Instance.GetModel(baseModelId);
                if (baseModel == null || string.IsNullOrEmpty(baseModel.SqlName))
                {
                    CMSLogger.Logger.ErrorFormat("Problem with base model [{0}]: Missing model or SqlName definition", baseModelId);
                    continue;
                }
                if (baseModel.Attributes.GetBoolean("accounts.table", false))
                {
                    continue;
                }
                builder.AppendFormat(" INNER JOIN [{0}] ON [{0}].[id]=[{1}].[id]", baseModel.SqlName, model.SqlName);
            }

            // Resolve additional sql queries for each of the member models of the supplied model
            if (joins != null && joins.Count != 0)
            {
                // Caller joins are written for the selected models that did not themselves come
                // from a join. The ON clause matches [join table].[On] against the id of
                // JoineeTableName when it is set, and otherwise the id of that model's table.
                foreach (DDQueryJoin join in joins)
                {
                    foreach (IDataDrivenModel noOverridenddModel in allModels)
                    {
                        if (joinedModels.ContainsValue(noOverridenddModel))
                        {
                            continue;
                        }

                        string thisJoin = string.IsNullOrEmpty(join.JoineeTableName) ? noOverridenddModel.SqlName : join.JoineeTableName;
                        builder.AppendFormat(" {0} [{1}] ON [{1}].[{2}]=[{3}].[id]", join.JoinType, join.TableName, join.On, thisJoin);
                    }
                }
            }

            // Extra clause text from AllModels goes in as-is, between the joins and the WHERE.
            foreach (string custom in defaultParams)
            {
                builder.Append(custom);                
            }

            if (parameters == null)
            {
                parameters = new List<DDQueryParameter>();
            }

            // Unless deleted rows are wanted, a deleted = false filter is added. A filter the
            // caller already set on that column is left alone.
            if (!includeDeleted)
            {
                // To use
                string deletedColumn = null;
                // Client models and the document and document_shortcut tables use a column named
                // deleted. Other models search the model's attributes for one matching 'deleted'
                // that has a column.
                if (model is IDataDrivenClientModel || string.Compare(model.SqlName, "document", true) == 0 || string.Compare(model.SqlName, "document_shortcut", true) == 0)
                {
                    deletedColumn = "deleted";
                }
                else
                {
                    // The model is fetched again from the cache by id, because model may have been
                    // replaced by Strip above.
                    IDataDrivenModel classModel = DDMdlCache.Instance.GetModel(model.ID);

                    foreach (IDataDrivenAttributeModel attrModel in classModel.AttributeModels)
                    {
                        if (EntityUtil.IsAttribute("deleted", attrModel, false) && !string.IsNullOrWhiteSpace(attrModel.SqlName))
                        {
                            deletedColumn = attrModel.SqlName;
                            break;
                        }
                    }
                }

                if (!string.IsNullOrWhiteSpace(deletedColumn))
                {
                    bool add = true;
                    foreach (DDQueryParameter parameter in parameters)
                    {
                        if (string.Compare(parameter.Column, deletedColumn, true) == 0)
                        {
                            add = false;
                            break;
                        }
                    }

                    if (add)
                    {
                        parameters.Add(new DDQueryParameter(deletedColumn, false, " AND ", " = "));
                    }
                }
            }

            // if we have any parameters we need to tack the where on now!
            bool wherePlaced = false;
            // WHERE opens as soon as any parameter exists, including the automatic deleted filter.
            if (parameters.Count != 0)
            {
                builder.Append(" WHERE ");
                wherePlaced = true;
            }

            SqlCommand command = new SqlCommand();

            // Add the left join model where and custom parameters from the query join
            // NOTE: the query parameters are assumed to refer to the overridden model in this case
            StringBuilder joinsBuilder = new StringBuilder();
            StringBuilder paramsBuilder = new StringBuilder();
            // Join WHERE text goes into the same buffer as the AND parameters, prefixed with the
            // join's table, and a join-supplied SqlParameter goes straight onto the command. Joins
            // that carry neither are skipped.
            if (joins != null && joins.Count != 0)
            {
                foreach (DDQueryJoin join in joins)
                {
                    if (string.IsNullOrEmpty(join.Where) && join.WhereParameter == null)
                    {
                        continue;
                    }

                    // MAKE SURE YOU HAVE A WHERE; if not hack it on!
                    if (!wherePlaced)
                    {
                        // A join condition with no other parameters still needs the WHERE keyword.
                        builder.Append(" WHERE");
                        wherePlaced = true;
                    }

                    if (!string.IsNullOrEmpty(join.Where))
                    {
                        joinsBuilder.AppendFormat(" [{0}].{1}", join.TableName, join.Where);
                    }

                    if (join.WhereParameter != null)
                    {
                        command.Parameters.Add(join.WhereParameter);
                    }
                }
            }

            List<DDQueryParameter> andParams = new List<DDQueryParameter>();
            List<DDQueryParameter> orParams = new List<DDQueryParameter>();

            // Now the query joins have been added, process the parameters
            if (parameters != null && parameters.Count != 0)
            {
                // Parameters are split by BoolOp. ' AND ' ones follow any join conditions in the
                // first buffer, all other operators go to the second, and the two buffers end up
                // as (first) AND (second).
                foreach (DDQueryParameter ddQueryParameter in parameters)
                {
                    if (string.Compare(ddQueryParameter.BoolOp, " AND ", true) == 0)
                    {
                        andParams.Add(ddQueryParameter);
                    }
                    else
                    {
                        orParams.Add(ddQueryParameter);
                    }
                }

                // Example: id AND, status OR, status OR gives ([t].[id] = @id0) AND ([t].[status]
                // = @status0 OR [t].[status] = @status1), since the index restarts for each
                // buffer.
                Dictionary<StringBuilder, List<DDQueryParameter>> paramsList = new Dictionary<StringBuilder, List<DDQueryParameter>>();
                paramsList[joinsBuilder] = andParams;
                paramsList[paramsBuilder] = orParams;

                foreach (StringBuilder builder2 in paramsList.Keys)
                {
                    for (int i = 0; i < paramsList[builder2].Count; ++i)
                    {
                        // This is to allow the query to execute as a logical ((a && b && c) || (x && y && z))
                        if (builder2.Length != 0)
                        {
                            // The first entry in a buffer gets no operator. Join conditions share
                            // the AND buffer, so the first AND parameter after a join condition is
                            // prefixed with its BoolOp.
                            builder2.Append(paramsList[builder2][i].BoolOp);
                        }

                        // This is the standard bind code, which will also include a check for an AclInfo
                        // where clause, so that we can accommodate the behaviour of not displaying WorkRequests
                        // that this user may not have access to see.
                        IDataDrivenAttributeModel attribute = null;
                        IDataDrivenModel thisModel = model;

                        // See if the attribute is on the query join/overridden model
                        if (dqOverrideModel != null)
                        {
                            // With an override model, that model supplies both the attribute
                            // lookup and the table name used in the condition.
                            attribute = EntityUtil.GetAttribute(paramsList[builder2][i].Column, dqOverrideModel, false);
                            thisModel = dqOverrideModel;
                        }

                        // see if its on the supplied model
                        if (attribute == null)
                        {
                            attribute = EntityUtil.GetAttribute(paramsList[builder2][i].Column, thisModel, false);
                        }

                        if (attribute == null || attribute.SqlClass == null || string.IsNullOrEmpty(attribute.SqlClass.ClassName))
                        {
                            // Columns with no typed attribute are compared by plain equality to a
                            // @dqpN parameter, and ComparisonOp is ignored. The column is
                            // bracket-escaped and qualified with the model's table.
                            string value = AddQueryValue(command, paramsList[builder2][i].Value);

                            builder2.AppendFormat(" [{0}].[{1}]={2}", thisModel.SqlName, QuoteIdentifier(paramsList[builder2][i].Column), value);
                        }
                        else
                        {
                            string sqlModelName = thisModel.SqlName;
                            // Picks the first base table that is not an accounts table and whose
                            // attribute list holds this attribute, which is where the selected
                            // column came from.
                            foreach (string id in thisModel.ModelAttributeTable.Keys)
                            {
                                IDataDrivenModel dqOverrideModel2 = DDMdlCache.Instance.GetModel(id);
                                if (dqOverrideModel2 == null || string.IsNullOrWhiteSpace(dqOverrideModel2.SqlName)
                                    || dqOverrideModel2.Attributes.GetBoolean("accounts.table", false))
                                {
                                    continue;
                                }

                                if (thisModel.ModelAttributeTable[id].Contains(attribute.Name))
                                {
                                    sqlModelName = dqOverrideModel2.SqlName;
                                    break;
                                }
                            }
                            builder2.AppendFormat("[{0}].[{1}]", sqlModelName, attribute.SqlName);
                            builder2.Append(paramsList[builder2][i].ComparisonOp);
                            if (string.Compare(paramsList[builder2][i].ComparisonOp, " in ", true) == 0)
                            {
                                // As in FindAllDescriptors, the ' in ' value text goes between
                                // parentheses as given; every other operator binds a typed
                                // parameter.
                                builder2.AppendFormat("({0})", paramsList[builder2][i].Value);
                            }
                            else
                            {
                                // The name joins the column with the index in its buffer, e.g.
                                // @status1. The placeholder is only bound when a type factory
                                // exists for the attribute.
                                builder2.AppendFormat("@{0}{1}", attribute.SqlName, i);
                                ISqlTypeFactory factory = SqlTypeFactoryCache.Instance[attribute];
                                if (factory != null)
                                {
                                    IDataDrivenAttribute ddAttr = new DataDrivenAttribute(thisModel.ID, attribute);
                                    ddAttr.Value = paramsList[builder2][i].Value;
                                    SqlParameter sqlParam = factory.ToSqlParameter(ddAttr);
                                    sqlParam.ParameterName = string.Format("@{0}{1}", attribute.SqlName, i);
                                    command.Parameters.Add(sqlParam);
                                }
                            }
                        }
                    }
                }
            }

            // Add For - Queryies and Query Joins
            if (joinsBuilder.Length != 0)
            {
                // Final shape: WHERE (join conditions and AND filters) AND (other filters). Each
                // part is present only when it is non-empty.
                builder.AppendFormat("({0})", joinsBuilder);
            }

            // Then these messy inner/outer parentheticals
            if (joinsBuilder.Length != 0 && paramsBuilder.Length != 0)
            {
                builder.Append(" AND ");
            }

            if (paramsBuilder.Length != 0)
            {
                builder.AppendFormat("({0})", paramsBuilder);
            }

            if (pageDetail != null)
            {
                // The count reuses the same command and parameters, closing the CTE and counting
                // its rows.
                using (SqlConnection connection = ConnectionManager.NewConnection)
                {
                    command.Connection = connection;
                    command.CommandText = string.Format("{0}) SELECT DISTINCT COUNT(*) FROM _CTE_", builder.ToString());
                    command.Connection.Open();
                    pageDetail.TotalRows = (int)command.ExecuteScalar();
                    command.Connection.Close();
                }

                // A TotalOnly caller gets the count in pageDetail.TotalRows and an empty page, and
                // the row query never runs.
                if (pageDetail.TotalOnly)
                {
                    return new DataDrivenPagedCollection<T>(new List<T>(), pageDetail);
                }
            }

            builder.Append(") SELECT * FROM _CTE_");
            if (pageDetail != null && enablePaged)
            {
                // Row numbers start at 1, so StartRowIndex 40 with MaxRows 20 selects rows 41 to
                // 60; StartRowIndex 0 selects 1 to 20.
                builder.AppendFormat(" WHERE _PagedRowNumber_ BETWEEN {0} AND {1}",
                                    pageDetail.StartRowIndex + 1,
                                    pageDetail.StartRowIndex + pageDetail.MaxRows);
            }

            command.CommandText = builder.ToString();

            // With the debug setting on, the SQL text and all bound parameter values are logged on
            // one line.
            if (CMSConfigurationSettings.GetConfigBoolean("cms.debug.entity.queries", false))
            {
                StringBuilder builder2 = new StringBuilder();
                builder2.AppendFormat("{0} ", command.CommandText);
                foreach (SqlParameter parameter in command.Parameters)
                {
                    builder2.AppendFormat("{0} ", parameter.Value == null ? string.Empty : Convert.ToString(parameter.Value));
                }
                CMSLogger.Logger.Debug(builder2.ToString());
            }

            try
            {
                List<ConcurrentDictionary<string, object>> readings = new List<ConcurrentDictionary<string, object>>();

                long start = DateTime.Now.Ticks;

                using (SqlConnection connection = ConnectionManager.NewConnection)
                {
                    // Per-model map from reading key 'table.column' to attribute model, holding
                    // only typed, mapped and requested attributes. It decides which reader columns
                    // get copied.
                    Dictionary<IDataDrivenModel, Dictionary<string, IDataDrivenAttributeModel>> fields = new Dictionary<IDataDrivenModel, Dictionary<string, IDataDrivenAttributeModel>>();
                    foreach (IDataDrivenModel ddModel in allModels)
                    {
                        fields[ddModel] = new Dictionary<string, IDataDrivenAttributeModel>(StringComparer.OrdinalIgnoreCase);
                        foreach (IDataDrivenAttributeModel attributeModel in ddModel.AttributeModels)
                        {
                            if (attributeModel.SqlClass == null || string.IsNullOrWhiteSpace(attributeModel.SqlName) ||
                                string.IsNullOrEmpty(attributeModel.SqlClass.ClassName) || !EntityUtil.IsAttribute(attributes, attributeModel, false))
                            {
                                continue;
                            }

                            fields[ddModel][string.Format("{0}.{1}", ddModel.SqlName, attributeModel.SqlName)] = attributeModel;
                        }
                    }

                    command.Connection = connection;
                    command.Connection.Open();
                    SqlDataReader reader = command.ExecuteReader();

                    while (reader.Read())
                    {
                        // We're allowing the possibility of retrieving duplicate columns from inherited tables (eg. uid from fsi and doci), but using the
                        // field of the model we are creating. Duplicate rows will be automatically discarded by the ConcurrentDictionary
                        // because we use "[ModelAlias].[fieldname]" to key.
                        // This just means we need to be careful in our queries on what we join on and what we want to return.
                        ConcurrentDictionary<string, object> ret = new ConcurrentDictionary<string, object>(StringComparer.OrdinalIgnoreCase);
                        foreach (IDataDrivenModel ddModel in allModels)
                        {
                            foreach (string modelName in fields[ddModel].Keys)
                            {
                                // Attributes left out of the SELECT, such as accounts columns, are
                                // not read, because reader[name] throws IndexOutOfRangeException
                                // for a column missing from the result.
                                if (!leaviesbehind.Contains(fields[ddModel][modelName]))
                                {
                                    ret[modelName] = reader[modelName];
                                }
                            }

                            // Case view columns are copied once per selected model; the dictionary
                            // just overwrites the same keys.
                            foreach (string modelName in caseViewAttributes.Keys)
                            {
                                ret[modelName] = reader[modelName];
                            }
                        }

                        readings.Add(ret);
                    }

                    reader.Close();
                    command.Connection.Close();
                }

                // No rows gives an empty collection without page detail, while the detail passed
                // in still holds the count in TotalRows.
                if (readings.Count == 0)
                {
                    return new DataDrivenPagedCollection<T>();
                }

                CMSLogger.Logger.Debug(string.Format("{0} milliseconds to retrieve {1} {2} items from database",
                                    new TimeSpan(DateTime.Now.Ticks - start).TotalMilliseconds,
                                    readings.Count, model.ID));

                // Handle Accounts columns
                if (accountsColumns.Count > 0 && AccountsExecutionSpace != null)
                {
                    // Fills the accounts columns into the readings in place, using the table and
                    // model maps built at the start. Duplicate column names are removed first, and
                    // reading the property creates the execution space on first use.
                    this.AccountsExecutionSpace.PopulateRowsFromAccounts(ref readings, model.SqlName, accountsColumns.Distinct().ToList(), accountsTables, accountsModels);
                }

                ConcurrentBag<T> infos = new ConcurrentBag<T>();

                // When the caller gave no map or an empty one, each row below gets a fresh map, so
                // no info is shared across rows. With a populated map, an id already in it returns
                // that info instead of a new one.
                bool ownConcurrentDict = existing == null || existing.Count == 0;
                // Row-level READ checks run only when the model has an ACL attribute with a SQL
                // class and column, and only when the logged-on user is found.
                IDataDrivenAttributeModel accessControlListModel = EntityUtil.GetAttribute(KnownEntityAttributeRoles.ACL, model, false);
                bool attributeModelExists = accessControlListModel != null && accessControlListModel.SqlClass != null && !string.IsNullOrEmpty(accessControlListModel.SqlName);
                IUserInfo userInfo = null; 
                if (attributeModelExists)
                {
                    // Retrieve user info object.
                    userInfo = UserDataSession.Instance.FindByPrimaryKey(UserLogonContextHelper.LogonContext.UserId);
                }

                long start3 = DateTime.Now.Ticks;

                foreach (ConcurrentDictionary<string, object> reading in readings)
                {
                    if (ownConcurrentDict)
                    {
                        existing = new ConcurrentDictionary<int, IInfo>();
                    }

                    // Every reading must carry the queried model's id under 'table.id'. A missing
                    // or non-int value throws and lands in the catch below.
                    int id = (int)reading[string.Format("{0}.id", model.SqlName)];
                    IDataDrivenInfo info = null;
                    if (existing.ContainsKey(id))
                    {
                        info = existing[id] as IDataDrivenInfo;
                    }
                    else
                    {
                        if (info == null)
                        {
                            // A new info of the current, possibly stripped, model gets the shared
                            // map and the shallow flags.
                            info = DDMdlCache.Instance.MakeInstance(model, false);
                            if (info is ADataDrivenInfo)
                            {
                                (info as ADataDrivenInfo).Existing = existing;
                                (info as ADataDrivenInfo).RunFormattersOnInitialisation = !shallow || !runFormatters;
                                (info as ADataDrivenInfo).Shallow = shallow;
                            }

                            // set the shallow on the case info specifically
                            if (info is DataDrivenCaseInfo)
                            {
                                (info as DataDrivenCaseInfo).Shallow = shallow;
                            }

                            // The info receives the whole reading, including columns of other
                            // selected models and of the case view.
                            info.InfoReader = reading;

                            // Override the model with a query parameter explicitly stated model
                            if (dqOverrideModel != null)
                            {
                                // Create an object of the override model requested
                                IDataDrivenInfo overridenInfo = DDMdlCache.Instance.MakeInstance(dqOverrideModel, false);

                                // Then populate it with existing data
                                foreach (IDataDrivenAttribute existingAttribute in info.Attributes)
                                {
                                    // Values move across by attribute name, and attributes the
                                    // override model lacks are dropped. The override info then
                                    // gets the same reading.
                                    IDataDrivenAttribute overridden = EntityUtil.GetAttribute(existingAttribute.Model.Name, overridenInfo);
                                    if (overridden != null)
                                    {
                                        overridden.Value = existingAttribute.Value;
                                    }
                                }
                                overridenInfo.InfoReader = reading;
                                info = overridenInfo;
                            }
                        }
                    }

                    if (info != null)
                    {
                        // and wipe out records for which the user does not have the correct permission
                        if (attributeModelExists && userInfo != null)
                        {
                            AccessControlList theAcl =
                                EntityUtil.GetAttributeValue<AccessControlList>(KnownEntityAttributeRoles.ACL, info, null);

                            // A missing ACL counts as denied, so such rows are dropped just like
                            // rows without READ permission.
                            if (theAcl == null || !AccessControlListController.HasPermission(userInfo, info.ModelId, theAcl, new string[] { "READ" }))
                            {
                                continue;
                            }
                        }

                        // The cast to T throws when the created info type does not convert, which
                        // ends the whole call through the catch below.
                        infos.Add((T)info);
                    }
                }

                CMSLogger.Logger.Debug(string.Format("{0} milliseconds to load {1} {2} objects",
                    new TimeSpan(DateTime.Now.Ticks - start3).TotalMilliseconds, infos.Count, model.ID));

                return new DataDrivenPagedCollection<T>(new List<T>(infos.ToArray()), pageDetail);
            }
            catch (Exception e)
            {
                // A failure while reading or building infos is logged, a connection still open on
                // the command is closed with any close error ignored, and the original exception
                // is rethrown.
                CMSLogger.Logger.Error(e);

                if (command.Connection != null && command.Connection.State == ConnectionState.Open)
                {
                    try
                    {
                        command.Connection.Close();
                    }
                    catch (Exception)
                    {
                    } // suppress the error as it is masking the real error with connection is in an invalid state
                }

                throw e;
            }
        }

        /// <summary>
        /// Same pipeline as the flat-parameter FindAll, but filters come from a nested DDQueryGroup
        /// rendered by BuildWhere. There is no accounts handling, so every base model is
        /// inner-joined. In shallow mode, one-to-many columns outside the mandatory deep set are
        /// left out of each reading. Join WHERE text is written straight into the query, ahead of
        /// the group filters.
        /// </summary>
        public DataDrivenPagedCollection<T> FindAll<T>(IDataDrivenModel model, DDQueryGroup query, List<DDQueryJoin> joins, List<string> attributes,
            DataDrivenPageDetail pageDetail,
            ConcurrentDictionary<int, IInfo> existing, bool shallow, bool runFormatters, bool includeDeleted, bool allowForMandatory)
        {
            DataDrivenLogUtil.Debug("DataDrivenEntityPersistence FindAll(c)", InfoBase.INVALID_ID, model.ID);

            if (model == null)
            {
                return new DataDrivenPagedCollection<T>();
            }

            IDataDrivenModel caseViewModel = null;
            if (attributes != null)
            {
                if (pageDetail != null && !attributes.Contains(pageDetail.OrderByAttribute))
                {
                    attributes.Add(pageDetail.OrderByAttribute);
                }

                // This will strip out attributes that are not relevant to this model, as their 
                // relevance cannot be determined if the model is non-existent.
                model = EntityUtil.Strip(model, ref attributes, allowForMandatory);
            }

            // As in the flat overload, a case model joins the CASE view and copies its typed
            // columns into each row.
            caseViewModel = model is IDataDrivenCaseModel ? DDMdlCache.Instance.GetModel(KnownDataDrivenEntities.CASE) : null;

            Dictionary<string, IDataDrivenAttributeModel> caseViewAttributes = new Dictionary<string, IDataDrivenAttributeModel>(StringComparer.OrdinalIgnoreCase);

            // Populate view columns if supplied
            if (caseViewModel != null)
            {
                // Set up the caseview descriptor set
                foreach (IDataDrivenAttributeModel ddAttributeModel in caseViewModel.AttributeModels)
                {
                    if (string.IsNullOrEmpty(ddAttributeModel.SqlName) || ddAttributeModel.SqlClass == null ||
                        string.IsNullOrEmpty(ddAttributeModel.SqlClass.ClassName))
                    {
                        continue;
                    }

                    // Store the view attribute for later as we will check if it has been asked for
                    // with a proper call to EntityUtil.IsAttribute
                    caseViewAttributes[string.Format("{0}.{1}", caseViewModel.SqlName, ddAttributeModel.SqlName)] = ddAttributeModel;
                }
            }

            // this is where we will store any joins we need to make
            List<string> defaultParams = null;
            List<IDataDrivenModel> allModels = null;
            // defaultParams is appended verbatim after the joins, exactly as in the flat overload.
            EntityUtil.AllModels(model, attributes, out allModels, out defaultParams);

            IDataDrivenModel dqOverrideModel = null; // this is the model to use along with the query join to highlight the join and make the IDDI constructed from the base model
            Dictionary<string, IDataDrivenModel> joinedModels = new Dictionary<string, IDataDrivenModel>(StringComparer.OrdinalIgnoreCase);
            // Join tables resolve to models as in the flat overload, and the first new join
            // flagged OverrideModel sets the info type.
            if (joins != null && joins.Count != 0)
            {
                foreach (DDQueryJoin join in joins)
                {
                    IDataDrivenModel joinModel = DDMdlCache.Instance.GetModelByTablename(join.TableName);
                    if (joinModel != null && !allModels.Contains(joinModel))
                    {
                        allModels.Add(joinModel);
                        joinedModels[joinModel.SqlName] = joinModel;
                        if (join.OverrideModel && dqOverrideModel == null)
                        {
                            dqOverrideModel = joinModel;
                        }
                    }
                }
            }

            StringBuilder builder = new StringBuilder();
            // The CTE body serves both the count and the page query.
            builder.Append("WITH _CTE_ AS (SELECT DISTINCT ");
            bool isfirstcol = true;
            bool enablePaged = false;

            foreach (IDataDrivenModel ddModel in allModels)
            {
                // all attributes must be accounted for, for any attributes we are hoping to use they will have a value
                // if so create the query for that!
                foreach (IDataDrivenAttributeModel attributeModel in ddModel.AttributeModels)
                {
                    if (string.IsNullOrEmpty(attributeModel.SqlName) || !EntityUtil.IsAttribute(attributes, attributeModel, false))
                    {
                        continue;
                    }

                    if (!isfirstcol)
                    {
                        builder.AppendFormat(", ");
                    }

                    string sqlModel = ddModel.SqlName;
                    // For the queried model, the column is read from the first base table listing
                    // the attribute, and the alias keeps the selected model's table name.
                    if (string.Compare(ddModel.ModelName, model.ModelName, true) == 0)
                    {
                        foreach (string id in model.ModelAttributeTable.Keys)
                        {
                            if (model.ModelAttributeTable[id].Contains(attributeModel.Name))
                            {
                                sqlModel = DDMdlCache.Instance.GetModel(id).SqlName;
                                break;
                            }
                        }
                    }
                    isfirstcol = false;
                    builder.AppendFormat("[{0}].[{1}] as '{2}.{1}'", sqlModel, attributeModel.SqlName, ddModel.SqlName);

                    if (!enablePaged && pageDetail != null && EntityUtil.IsAttribute(pageDetail.OrderByAttribute, attributeModel, false))
                    {
                        builder.AppendFormat(", ROW_NUMBER() OVER (ORDER BY [{0}].[{1}] {2}) AS _PagedRowNumber_ ", sqlModel, attributeModel.SqlName,
                                            pageDetail.Ascending ? "ASC" : "DESC");
                        // This is so we only override the Row_Number_ once
                        // ie if another branch of the query decides to use the Row_number_
                        enablePaged = true;
                    }
                }
            }

            // Add the Case view columns if necessary
            if (caseViewModel != null)
            {
                // Set up the caseview descriptor set
                foreach (IDataDrivenAttributeModel ddAttributeModel in caseViewAttributes.Values)
                {
                    // Each case view column is prefixed with a comma, so at least one model column
                    // must have been selected before it.
                    builder.AppendFormat(", [{0}].[{1}] as '{0}.{1}'", caseViewModel.SqlName, ddAttributeModel.SqlName);
                }
            }

            builder.AppendFormat(" FROM [{0}]", model.SqlName);

            if (caseViewModel != null)
            {
                builder.AppendFormat(" INNER JOIN [{0}] ON [{0}].[id] = [{1}].id", caseViewModel.SqlName, model.SqlName);
            }

            foreach (string baseModelId in model.ModelAttributeTable.Keys)
            {
                if (string.Compare(baseModelId, model.ID, true) == 0)
                {
                    continue;
                }

                IDataDrivenModel baseModel = DDMdlCache.Instance.GetModel(baseModelId);
                if (baseModel == null || string.IsNullOrEmpty(baseModel.SqlName))
                {
                    CMSLogger.Logger.ErrorFormat("Problem with base model [{0}]: Missing model or SqlName definition", baseModelId);
                    continue;
                }

                // Here every base model is joined on id, accounts-flagged ones included.
                builder.AppendFormat(" INNER JOIN [{0}] ON [{0}].[id]=[{1}].[id]", baseModel.SqlName, model.SqlName);
            }

            // Resolve additional sql queries for each of the member models of the supplied model
            if (joins != null && joins.Count != 0)
            {
                foreach (DDQueryJoin join in joins)
                {
                    foreach (IDataDrivenModel noOverridenddModel in allModels)
                    {
                        if (joinedModels.ContainsValue(noOverridenddModel))
                        {
                            continue;
                        }

                        string thisJoin = string.IsNullOrEmpty(join.JoineeTableName) ? noOverridenddModel.SqlName : join.JoineeTableName;
                        // Join ON clauses are built as in the flat overload: [join table].[On]
                        // against JoineeTableName or the selected model's table.
                        builder.AppendFormat(" {0} [{1}] ON [{1}].[{2}]=[{3}].[id]", join.JoinType, join.TableName, join.On, thisJoin);
                    }
                }
            }

            foreach (string custom in defaultParams)
            {
                builder.Append(custom);
            }

            // A missing query becomes an empty group so the deleted filter can still be added to
            // it.
            if (query == null)
            {
                query = new DDQueryGroup();
            }

            if (!includeDeleted)
            {
                // To use
                string deletedColumn = null;
                if (model is IDataDrivenClientModel || string.Compare(model.SqlName, "document", true) == 0 || string.Compare(model.SqlName, "document_shortcut", true) == 0)
                {
                    deletedColumn = "deleted";
                }
                else
                {
                    IDataDrivenModel classModel = DDMdlCache.Instance.GetModel(model.ID);

                    foreach (IDataDrivenAttributeModel attrModel in classModel.AttributeModels)
                    {
                        if (EntityUtil.IsAttribute("deleted", attrModel, false) && !string.IsNullOrWhiteSpace(attrModel.SqlName))
                        {
                            deletedColumn = attrModel.SqlName;
                            break;
                        }
                    }
                }

                // The deleted filter goes into the top-level group's parameters, unless
                // FindParameter already finds a filter on that column.
                if (!string.IsNullOrWhiteSpace(deletedColumn) && query.FindParameter(deletedColumn).Count == 0)
                {
                    query.Parameters.Add(new DDQueryParameter(deletedColumn, false, " AND ", " = "));
                }
            }

            // if we have any parameters we need to tack the where on now!
            bool wherePlaced = false;
            // HasParameters decides whether WHERE is written before the join conditions and group
            // filters.
            if (query.HasParameters)
            {
                builder.Append(" WHERE ");
                wherePlaced = true;
            }

            SqlCommand command = new SqlCommand();

            // Add the left join model where and custom parameters from the query join
            // NOTE: the query parameters are assumed to refer to the overridden model in this case
            bool extraJoinCondition = false;
            if (joins != null && joins.Count != 0)
            {
                foreach (DDQueryJoin join in joins)
                {
                    if (string.IsNullOrEmpty(join.Where) && join.WhereParameter == null)
                    {
                        continue;
                    }

                    // MAKE SURE YOU HAVE A WHERE; if not hack it on!
                    if (!wherePlaced)
                    {
                        builder.Append(" WHERE");
                        wherePlaced = true;
                    }

                    if (!string.IsNullOrEmpty(join.Where))
                    {
                        // Join WHERE text is written straight after WHERE with no operator between
                        // joins, so when several joins carry Where text each must include its own
                        // connector.
                        builder.AppendFormat(" [{0}].{1}", join.TableName, join.Where);
                        extraJoinCondition = true;
                    }

                    if (join.WhereParameter != null)
                    {
                        command.Parameters.Add(join.WhereParameter);
                    }
                }
            }

            // The tick count seeds the counter that BuildWhere advances, so parameter names within
            // one query keep rising and do not collide.
            long start = DateTime.Now.Ticks;

            StringBuilder managlingBuilder = new StringBuilder();
            // Group filters are rendered into a separate buffer first, so the code can tell
            // whether anything was produced before deciding how to attach it.
            BuildWhere(managlingBuilder, query, model, command, ref start);
            bool wrapJoinCondition = extraJoinCondition && managlingBuilder.Length != 0;
            // Group filters are wrapped as AND (...) only when a join condition was written before
            // them, e.g. WHERE [t].x = 1 AND ((a = @a1001)). Without a join condition the result
            // is just WHERE (a = @a1001).
            builder.Append(string.Format("{0}{1}{2}", wrapJoinCondition ? " AND (" : string.Empty, managlingBuilder, wrapJoinCondition ? ")" : string.Empty));

            if (pageDetail != null)
            {
                using (SqlConnection connection = ConnectionManager.NewConnection)
                {
                    command.Connection = connection;
                    // The count closes the CTE around the same body and parameters and counts its
                    // rows.
                    command.CommandText = string.Format("{0}) SELECT DISTINCT COUNT(*) FROM _CTE_", builder.ToString());
                    command.Connection.Open();
                    pageDetail.TotalRows = (int)command.ExecuteScalar();
                    command.Connection.Close();
                }

                if (pageDetail.TotalOnly)
                {
                    return new DataDrivenPagedCollection<T>(new List<T>(), pageDetail);
                }
            }

            builder.Append(") SELECT * FROM _CTE_");
            // As in the flat overload, the page filter applies only when a ROW_NUMBER column was
            // generated.
            if (pageDetail != null && enablePaged)
            {
                builder.AppendFormat(" WHERE _PagedRowNumber_ BETWEEN {0} AND {1}",
                                    pageDetail.StartRowIndex + 1,
                                    pageDetail.StartRowIndex + pageDetail.MaxRows);
            }

            command.CommandText = builder.ToString();

            if (CMSConfigurationSettings.GetConfigBoolean("cms.debug.entity.queries", false))
            {
                StringBuilder builder2 = new StringBuilder();
                builder2.AppendFormat("{0} ", command.CommandText);
                foreach (SqlParameter parameter in command.Parameters)
                {
                    builder2.AppendFormat("{0} ", parameter.Value == null ? string.Empty : Convert.ToString(parameter.Value));
                }
                CMSLogger.Logger.Debug(builder2.ToString());
            }

            try
            {
                List<ConcurrentDictionary<string, object>> readings = new List<ConcurrentDictionary<string, object>>();

                long start2 = DateTime.Now.Ticks;

                using (SqlConnection connection = ConnectionManager.NewConnection)
                {
                    Dictionary<IDataDrivenModel, Dictionary<string, IDataDrivenAttributeModel>> fields = new Dictionary<IDataDrivenModel, Dictionary<string, IDataDrivenAttributeModel>>();
                    foreach (IDataDrivenModel ddModel in allModels)
                    {
                        fields[ddModel] = new Dictionary<string, IDataDrivenAttributeModel>(StringComparer.OrdinalIgnoreCase);
                        foreach (IDataDrivenAttributeModel attributeModel in ddModel.AttributeModels)
                        {
                            if (attributeModel.SqlClass == null || string.IsNullOrWhiteSpace(attributeModel.SqlName) ||
                                string.IsNullOrEmpty(attributeModel.SqlClass.ClassName) || !EntityUtil.IsAttribute(attributes, attributeModel, false))
                            {
                                continue;
                            }

                            fields[ddModel][string.Format("{0}.{1}", ddModel.SqlName, attributeModel.SqlName)] = attributeModel;
                        }
                    }

                    command.Connection = connection;
                    command.Connection.Open();
                    SqlDataReader reader = command.ExecuteReader();

                    while (reader.Read())
                    {
                        // We're allowing the possibility of retrieving duplicate columns from inherited tables (eg. uid from fsi and doci), but using the
                        // field of the model we are creating. Duplicate rows will be automatically discarded by the ConcurrentDictionary
                        // because we use "[ModelAlias].[fieldname]" to key.
                        // This just means we need to be careful in our queries on what we join on and what we want to return.
                        ConcurrentDictionary<string, object> ret = new ConcurrentDictionary<string, object>(StringComparer.OrdinalIgnoreCase);
                        foreach (IDataDrivenModel ddModel in allModels)
                        {
                            foreach (string modelName in fields[ddModel].Keys)
                            {
                                // In shallow mode, a column backed by a one-to-many type factory
                                // is not copied into the reading unless its attribute is in
                                // EntityUtil.MANDATORY_DEEPS, so that one-to-many value stays
                                // unloaded.
                                if (shallow && !EntityUtil.IsAttribute(EntityUtil.MANDATORY_DEEPS, fields[ddModel][modelName], false))
                                {
                                    IOneToManySqlTypeFactory oneToManySqlType = SqlTypeFactoryCache.Instance[fields[ddModel][modelName]] as IOneToManySqlTypeFactory;
                                    if (oneToManySqlType != null)
                                    {
                                        // Skip the column for shallow retrieval for onetomany attributes
                                        continue;
                                    }
                                }

                                ret[modelName] = reader[modelName];
                            }

                            foreach (string modelName in caseViewAttributes.Keys)
                            {
                                ret[modelName] = reader[modelName];
                            }
                        }

                        readings.Add(ret);
                    }

                    reader.Close();
                    command.Connection.Close();
                }

                if (readings.Count == 0)
                {
                    return new DataDrivenPagedCollection<T>();
                }

                CMSLogger.Logger.Debug(string.Format("{0} milliseconds to retrieve {1} {2} items from database",
                                    new TimeSpan(DateTime.Now.Ticks - start2).TotalMilliseconds,
                                    readings.Count, model.ID));

                ConcurrentBag<T> infos = new ConcurrentBag<T>();

                bool ownConcurrentDict = existing == null || existing.Count == 0;
                IDataDrivenAttributeModel accessControlListModel = EntityUtil.GetAttribute(KnownEntityAttributeRoles.ACL, model, false);
                bool attributeModelExists = accessControlListModel != null && accessControlListModel.SqlClass != null && !string.IsNullOrEmpty(accessControlListModel.SqlName);
                IUserInfo userInfo = null;
                if (attributeModelExists)
                {
                    // Retrieve user info object.
                    userInfo = UserDataSession.Instance.FindByPrimaryKey(UserLogonContextHelper.LogonContext.UserId);
                }

                long start3 = DateTime.Now.Ticks;

                foreach (ConcurrentDictionary<string, object> reading in readings)
                {
                    if (ownConcurrentDict)
                    {
                        existing = new ConcurrentDictionary<int, IInfo>();
                    }

                    int id = (int)reading[string.Format("{0}.id", model.SqlName)];
                    IDataDrivenInfo info = null;
                    if (existing.ContainsKey(id))
                    {
                        info = existing[id] as IDataDrivenInfo;
                    }
                    else
                    {
                        if (info == null)
                        {
                            // Unlike the flat overload, no Shallow flag is set on the created info
                            // here; shallow only changed which columns went into the reading.
                            info = DDMdlCache.Instance.MakeInstance(model, false);
                            if (info is ADataDrivenInfo)
                            {
                                (info as ADataDrivenInfo).Existing = existing;
                                (info as ADataDrivenInfo).RunFormattersOnInitialisation = !shallow || !runFormatters;
                            }

                            info.InfoReader = reading;

                            // Override the model with a query parameter explicitly stated model
                            if (dqOverrideModel != null)
                            {
                                // Create an object of the override model requested
                                IDataDrivenInfo overridenInfo = DDMdlCache.Instance.MakeInstance(dqOverrideModel, false);

                                // Then populate it with existing data
                                foreach (IDataDrivenAttribute existingAttribute in info.Attributes)
                                {
                                    IDataDrivenAttribute overridden = EntityUtil.GetAttribute(existingAttribute.Model.Name, overridenInfo);
                                    if (overridden != null)
                                    {
                                        overridden.Value = existingAttribute.Value;
                                    }
                                }
                                overridenInfo.InfoReader = reading;
                                info = overridenInfo;
                            }
                        }
                    }

                    if (info != null)
                    {
                        // and wipe out records for which the user does not have the correct permission
                        if (attributeModelExists && userInfo != null)
                        {
                            AccessControlList theAcl =
                                EntityUtil.GetAttributeValue<AccessControlList>(KnownEntityAttributeRoles.ACL, info, null);

                            if (theAcl == null || !AccessControlListController.HasPermission(userInfo, info.ModelId, theAcl, new string[] { "READ" }))
                            {
                                continue;
                            }
                        }

                        infos.Add((T)info);
                    }
                }

                CMSLogger.Logger.Debug(string.Format("{0} milliseconds to load {1} {2} objects",
                    new TimeSpan(DateTime.Now.Ticks - start3).TotalMilliseconds, infos.Count, model.ID));

                return new DataDrivenPagedCollection<T>(new List<T>(infos.ToArray()), pageDetail);
            }
            catch (Exception e)
            {
                // Same cleanup as the flat overload: log, close any open connection with close
                // errors ignored, then rethrow the original exception.
                CMSLogger.Logger.Error(e);

                if (command.Connection != null && command.Connection.State == ConnectionState.Open)
                {
                    try
                    {
                        command.Connection.Close();
                    }
                    catch (Exception)
                    {
                    } // suppress the error as it is masking the real error with connection is in an invalid state
                }

                throw e;
            }
        }

        /// <summary>
        /// Renders a query group into the shared builder recursively: child groups first, then the
        /// group's own parameters in one parenthesised run. The group's Op is written before that
        /// run only when earlier text exists, so the first rendered part never starts with an
        /// operator. A group with no parameters adds no text of its own, only what its children
        /// render, and the return value is the builder's text so far.
        /// </summary>
        private string BuildWhere(StringBuilder builder, DDQueryGroup group, IDataDrivenModel model, SqlCommand command, ref long mangled)
        {
            foreach (DDQueryGroup queryGroup in group.QueryGroups)
            {
                BuildWhere(builder, queryGroup, model, command, ref mangled);
            }

            if (group.Parameters.Count != 0)
            {
                // This is so Op (AND/OR) only goes in the second group
                // and not in the first
                if (builder.Length != 0)
                {
                    builder.Append(DDQueryOperators.SqlOperator(group.Op));
                }

                builder.Append("(");
                for (int i = 0; i < group.Parameters.Count; ++i)
                {
                    // This is to allow the query to execute as a logical ((a && b && c) || (x && y && z))
                    if (i != 0)
                    {
                        // Inside a run, every parameter after the first is prefixed by its own
                        // BoolOp, mapped to SQL by DDQueryOperators.
                        builder.Append(DDQueryOperators.SqlOperator(group.Parameters[i].BoolOp));
                    }

                    // The counter grows by i+1 per parameter and is passed by ref, so it keeps
                    // rising across groups. Starting from 1000, three parameters give 1001, 1003
                    // and 1006, one unique suffix per placeholder.
                    mangled = mangled + i + 1;
                    IDataDrivenAttributeModel attribute = EntityUtil.GetAttribute(group.Parameters[i].Column, model, false);
                    // Columns with no typed attribute are written through
                    // DDQueryOperators.SqlColumn and bound as @<counter>. The SqlDbType follows
                    // the value's runtime type: DateTime, int, decimal or long, with anything else
                    // sent as NVarChar.
                    if (attribute == null || attribute.SqlClass == null || string.IsNullOrEmpty(attribute.SqlClass.ClassName))
                    {
                        // An empty ComparisonOp writes the column expression alone, with no
                        // placeholder and no bound value, so that text stands as a complete
                        // condition.
                        builder.AppendFormat("{0}{1}{2}{3}",
                            DDQueryOperators.SqlColumn(group.Parameters[i].Column),
                            DDQueryOperators.SqlOperator(group.Parameters[i].ComparisonOp),
                            string.IsNullOrEmpty(group.Parameters[i].ComparisonOp) ? string.Empty : "@",
                            string.IsNullOrEmpty(group.Parameters[i].ComparisonOp) ? string.Empty : Convert.ToString(mangled));

                        SqlDbType sqlType = SqlDbType.NVarChar;

                        if (group.Parameters[i].Value is DateTime)
                        {
                            sqlType = SqlDbType.DateTime;
                        }
                        else if (group.Parameters[i].Value is int)
                        {
                            sqlType = SqlDbType.Int;
                        }
                        else if (group.Parameters[i].Value is decimal)
                        {
                            sqlType = SqlDbType.Decimal;
                        }
                        else if (group.Parameters[i].Value is long)
                        {
                            sqlType = SqlDbType.BigInt;
                        }

                        if (!string.IsNullOrEmpty(group.Parameters[i].ComparisonOp))
                        {
                            SqlParameter sqlParameter = command.Parameters.Add(string.Format("@{0}", mangled), sqlType);
                            sqlParameter.Value = group.Parameters[i].Value;
                        }
                    }
                    else
                    {
                        // Typed attributes are qualified with the first base table whose attribute
                        // list holds them, and bound through the attribute's type factory under
                        // @<SqlName><counter>.
                        string sqlModelName = model.SqlName;

                        foreach (string id in model.ModelAttributeTable.Keys)
                        {
                            IDataDrivenModel dqOverrideModel2 = DDMdlCache.Instance.GetModel(id);
                            if (dqOverrideModel2 == null || string.IsNullOrWhiteSpace(dqOverrideModel2.SqlName))
                            {
                                continue;
                            }

                            if (model.ModelAttributeTable[id].Contains(attribute.Name))
                            {
                                sqlModelName = dqOverrideModel2.SqlName;
                                break;
                            }
                        }
                        builder.AppendFormat("[{0}].[{1}]", sqlModelName, attribute.SqlName);
                        // No ' in ' special case here: every typed comparison binds a single
                        // parameter.
                        builder.Append(DDQueryOperators.SqlOperator(group.Parameters[i].ComparisonOp));
                        builder.AppendFormat("@{0}{1}", attribute.SqlName, mangled);
                        ISqlTypeFactory factory = SqlTypeFactoryCache.Instance[attribute];
                        if (factory != null)
                        {
                            IDataDrivenAttribute ddAttr = new DataDrivenAttribute(model.ID, attribute);
                            ddAttr.Value = group.Parameters[i].Value;
                            SqlParameter sqlParam = factory.ToSqlParameter(ddAttr);
                            sqlParam.ParameterName = string.Format("@{0}{1}", attribute.SqlName, mangled);
                            command.Parameters.Add(sqlParam);
                        }
                    }
                }

                builder.Append(")");
            }

            return builder.ToString();
        }

        private static string AddQueryValue(SqlCommand command, object value)
        {
            string name = string.Format("@dqp{0}", command.Parameters.Count);
            command.Parameters.AddWithValue(name, value ?? DBNull.Value);
            return name;
        }

        /// <summary>
        /// Escapes a name for use inside square brackets by doubling each closing bracket, so a]b
        /// becomes a]]b; callers add the surrounding brackets. Null gives an empty string.
        /// </summary>
        private static string QuoteIdentifier(string name)
        {
            return name == null ? string.Empty : name.Replace("]", "]]");
        }

        /// <summary>
        /// Replaces all descriptor rows for the entity with the given list. Stored rows named after
        /// a model attribute that is null or missing on the info are kept, by appending them to the
        /// caller's list. The delete and the inserts share one transaction, and any error is logged
        /// and swallowed, so callers get no failure signal.
        /// </summary>
        public void SaveDescriptorAttributes(IDataDrivenInfo info, List<IDataDrivenEntityDescriptorAttribute> attributes)
        {
            DataDrivenLogUtil.Debug("DataDrivenEntityPersistence SaveDescriptorAttributes", info.ID, string.Empty);

            try
            {
                // get all the blanks
                Dictionary<string, IDataDrivenAttributeModel> blanks = new Dictionary<string, IDataDrivenAttributeModel>(StringComparer.OrdinalIgnoreCase);
                // An attribute counts as blank when the info lacks it or its value is null.
                foreach (IDataDrivenAttributeModel ddModel in DDMdlCache.Instance.GetModel(info.ModelId).AttributeModels)
                {
                    IDataDrivenAttribute ddAttr = EntityUtil.GetAttribute(ddModel.Name, info);
                    if (ddAttr == null || ddAttr.Value == null)
                    {
                        blanks[ddModel.Name] = ddModel;
                    }
                }

                // if there are some, get the sticky ones
                if (blanks.Count != 0)
                {
                    // Only stored descriptors named after blank attributes survive. A value set on
                    // the info replaces the stored descriptor, while an unset one keeps its
                    // earlier descriptor.
                    foreach (IDataDrivenEntityDescriptorAttribute attr in this.FindDescriptorAttributes(info.ID))
                    {
                        if (blanks.ContainsKey(attr.Name))
                        {
                            attributes.Add(attr);
                        }
                    }
                }

                using (SqlConnection connection = ConnectionManager.NewConnection)
                {
                    using (
                        SqlCommand command = new SqlCommand(
                            string.Format("DELETE FROM {0} WHERE id={1}", DESCRIPTOR_TABLE, info.ID),
                            connection))
                    {
                        command.Connection.Open();
                        // If anything throws before Commit, the transaction is never committed and
                        // disposing the connection rolls it back, so the old rows remain.
                        command.Transaction = command.Connection.BeginTransaction();
                        command.ExecuteNonQuery();

                        // The integer entity id is formatted into the text, and the four
                        // descriptor values are parameters whose values change on each pass of the
                        // loop.
                        command.CommandText = string.Format(
                            "INSERT INTO {0} ([id], [name], [role], [value], [summarydisplay]) VALUES ({1}, @name, @role, @value, @summarydisplay)", DESCRIPTOR_TABLE, info.ID);
                        // Parameters are created once with placeholder values, at sizes matching
                        // the NVarChar(500) and bit columns of the table.
                        command.Parameters.Add("@name", SqlDbType.NVarChar, 500).Value = string.Empty;
                        command.Parameters.Add("@role", SqlDbType.NVarChar, 500).Value = string.Empty;
                        command.Parameters.Add("@value", SqlDbType.NVarChar, 500).Value = string.Empty;
                        command.Parameters.Add("@summarydisplay", SqlDbType.Bit).Value = false;
                        foreach (IDataDrivenEntityDescriptorAttribute attr in attributes)
                        {
                            command.Parameters["@name"].Value = attr.Name;
                            command.Parameters["@role"].Value = attr.Role;
                            command.Parameters["@value"].Value = attr.Value;
                            command.Parameters["@summarydisplay"].Value = attr.SummaryDisplay;
                            command.ExecuteNonQuery();
                        }

                        command.Transaction.Commit();

                        command.Connection.Close();
                    }
                }
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
            }
        }

        /// <summary>
        /// Loads descriptor rows for many entities in one query, grouped by id. Ids are
        /// de-duplicated and written inline as integers, so [5, 5, 7] gives IN (5,7). An empty list
        /// returns an empty dictionary without a query, and ids with no rows are absent from the
        /// result.
        /// </summary>
        public Dictionary<int, List<IDataDrivenEntityDescriptorAttribute>> FindDescriptorAttributes(List<int> entityIds)
        {
            Dictionary<int, List<IDataDrivenEntityDescriptorAttribute>> ids = new Dictionary<int, List<IDataDrivenEntityDescriptorAttribute>>();
            if (entityIds.Count == 0)
            {
                return ids;
            }

            StringBuilder builder = new StringBuilder();
            // DISTINCT over all columns collapses rows that are identical in every column.
            builder.AppendFormat("SELECT DISTINCT * FROM {0} WHERE [id] IN (", DESCRIPTOR_TABLE);
            string commaSeparatedIds = string.Join<int>(",", entityIds.Distinct());
            builder.AppendFormat("{0}) ORDER BY [id]", commaSeparatedIds.ToString());
            DataDrivenLogUtil.Debug(string.Format("DataDrivenEntityPersistence FindDescriptorAttributes {0}", builder.ToString()));

            using (SqlConnection connection = ConnectionManager.NewConnection)
            {
                using (SqlCommand command = new SqlCommand(builder.ToString(), connection))
                {
                    command.Connection.Open();
                    SqlDataReader reader = command.ExecuteReader();

                    while (reader.Read())
                    {
                        DataDrivenEntityDescriptorAttribute attribute = new DataDrivenEntityDescriptorAttribute();

                        int id = (int)reader["id"];
                        if (!ids.ContainsKey(id))
                        {
                            ids[id] = new List<IDataDrivenEntityDescriptorAttribute>();
                        }

                        attribute.Name = (string)reader["name"];
                        attribute.Role = (string)reader["role"];
                        attribute.Value = (string)reader["value"];
                        attribute.SummaryDisplay = (bool)reader["summarydisplay"];
                        ids[id].Add(attribute);
                    }

                    reader.Close();
                    command.Connection.Close();
                }
            }
            return ids;
        }

        /// <summary>
        /// Single-id form of the batch lookup; an id with no rows gives an empty list, never null.
        /// </summary>
        public List<IDataDrivenEntityDescriptorAttribute> FindDescriptorAttributes(int entityId)
        {
            Dictionary<int, List<IDataDrivenEntityDescriptorAttribute>> descriptors = Instance.FindDescriptorAttributes(new List<int> { entityId });
            return descriptors.Count == 0 || !descriptors.ContainsKey(entityId)
                ? new List<IDataDrivenEntityDescriptorAttribute>() : descriptors[entityId];
        }

        /// <summary>
        /// Deletes every descriptor row for the id. Errors are logged and swallowed.
        /// </summary>
        public void ClearDescriptorAttributes(int id)
        {
            DataDrivenLogUtil.Debug("DataDrivenEntityPersistence ClearDescriptorAttributes", id, string.Empty);

            try
            {
                using (SqlConnection connection = ConnectionManager.NewConnection)
                {
                    using (SqlCommand command = new SqlCommand(
                        string.Format(
                            "DELETE FROM {0} WHERE id={1}",
                            DESCRIPTOR_TABLE,
                            id),
                        connection))
                    {
                        command.Connection.Open();
                        command.ExecuteNonQuery();
                        command.Connection.Close();
                    }
                }
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
            }
        }

        /// <summary>
        /// Stamps the user and date audit roles on the info, then writes an audit row for each
        /// dirty attribute flagged audit. persisted=false (create) adds created-by and created-date
        /// to the modified roles that are always stamped. Every stamp shares one UTC timestamp, and
        /// the user comes from userId when given, otherwise from the logon context.
        /// </summary>
        private void SetAuditAttributes(ref IDataDrivenInfo info, bool persisted, int? userId = null)
        {
            List<string> auditUserAttrs = new List<string>() { KnownEntityAttributeRoles.MODIFIED_BY };
            List<string> auditDateAttrs = new List<string>() { KnownEntityAttributeRoles.MODIFIED_DATE };

            if (!persisted)
            {
                auditUserAttrs.Add(KnownEntityAttributeRoles.CREATED_BY);
                auditDateAttrs.Add(KnownEntityAttributeRoles.CREATED_DATE);
            }

            IUserInfo userInfo = UserDataSession.Instance.FindByPrimaryKey(userId.HasValue ? userId.Value : UserLogonContextHelper.LogonContext.UserId);

            // user audit
            foreach (string role in auditUserAttrs)
            {
                // Roles the entity does not define are skipped.
                IDataDrivenAttribute attribute = EntityUtil.GetAttribute(role, info);
                if (attribute != null)
                {
                    attribute.Value = userInfo;
                }
            }

            // date audit
            DateTime when = DateTimeUtil.CurrentUtcTime;
            foreach (string role in auditDateAttrs)
            {
                IDataDrivenAttribute attribute = EntityUtil.GetAttribute(role, info);
                if (attribute != null)
                {
                    attribute.Value = when;
                }
            }

            // Check for dirty audited columns           
            foreach (IDataDrivenAttribute ddAttr in info.Attributes)
            {
                // Audit rows are written on a new connection per attribute, before the caller runs
                // its entity commands, so they are committed independently of those commands.
                if (ddAttr.IsDirty && ddAttr.Model.Attributes.GetBoolean("audit", false))
                {
                    // This will write the audit record to audit_{string|int|money|datetime}
                    this.AuditAttribute(info, ddAttr, when, userInfo);
                }
            }
        }

        /// <summary>
        /// Inserts one audit row into the table EntityUtil.AuditTable picks for the model and
        /// attribute. A fresh UID, the entity id, the user id and the date as a decimal are written
        /// inline, while model id, attribute name and value are bound as parameters. Failures are
        /// logged and swallowed, so the entity write goes ahead either way.
        /// </summary>
        private void AuditAttribute(IDataDrivenInfo info, IDataDrivenAttribute attribute, DateTime date, IUserInfo userInfo)
        {
            try
            {
                using (SqlConnection connection = ConnectionManager.NewConnection)
                {
                    using (SqlCommand command = new SqlCommand(string.Empty, connection))
                    {
                        command.CommandText = string.Format("INSERT INTO [{0}] ([id], [info_id_fk], [model_id], [attribute_name], [user_id_fk], [date], [comment], [value])" +
                            " VALUES ({1}, {2}, @modelid, @attributename, {3}, {4}, '', @value)", EntityUtil.AuditTable(info.Model, attribute.Model),
                            UidGenerater.Instance.Next, info.ID, userInfo.ID, DateTimeUtil.ToDecimal(date));

                        command.Parameters.Add("@modelid", SqlDbType.NVarChar, 500).Value = info.Model.ID;
                        command.Parameters.Add("@attributename", SqlDbType.NVarChar, 500).Value = attribute.Model.Name;

                        // Strings and one-to-many collections are stored as text capped at 2500
                        // characters: a 3000-character value keeps only its first 2500. Other
                        // values go through the attribute's type factory.
                        if (attribute.Value is OneToManyCollection || attribute.Value is string)
                        {
                            string str = attribute.Value.ToString();
                            str = str.Length > 2500 ? str.Substring(0, 2500) : str;
                            command.Parameters.Add("@value", SqlDbType.NVarChar, 2500).Value = str;
                        }
                        else
                        {
                            SqlParameter value = SqlTypeFactoryCache.Instance[attribute.Model].ToSqlParameter(attribute);
                            value.ParameterName = "@value";
                            command.Parameters.Add(value);

                        }

                        command.Connection.Open();
                        command.ExecuteNonQuery();
                        command.Connection.Close();
                    }
                }
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
            }
        }

        /// <summary>
        /// Returns the audit trail for one attribute of one entity, in ascending audit id order and
        /// numbered 1, 2, 3… in that order. An unknown model, an unmapped or non-audited attribute,
        /// or any database error gives an empty list.
        /// </summary>
        public List<IDataDrivenAttributeAudit> GetAudits(string modelId, string attributeName, int infoId)
        {
            try
            {
                IDataDrivenModel model = DDMdlCache.Instance.GetModel(modelId);
                if (model == null || string.IsNullOrWhiteSpace(model.SqlName))
                {
                    return new List<IDataDrivenAttributeAudit>();

                }

                IDataDrivenAttributeModel attribute = EntityUtil.GetAttribute(attributeName, model, false);
                if (attribute == null || string.IsNullOrWhiteSpace(attribute.SqlName) || !attribute.Attributes.GetBoolean("audit", false))
                {
                    return new List<IDataDrivenAttributeAudit>();
                }

                ISqlTypeFactory factory = SqlTypeFactoryCache.Instance[attribute];
                // One-to-many attributes are recognised by their factory's default value being a
                // OneToManyCollection. Their stored text is returned as read, while other values
                // are converted back through the factory.
                bool otmFactory = factory is ISqlTypeFactoryEx && (factory as ISqlTypeFactoryEx).ToDefaultValue(string.Empty) is OneToManyCollection;

                string auditTableName = EntityUtil.AuditTable(model, attribute);

                using (SqlConnection connection = ConnectionManager.NewConnection)
                {
                    using (SqlCommand command = new SqlCommand(string.Format("select * from [{0}] where [info_id_fk]={1} and [attribute_name]=@attributename order by id asc",
                        auditTableName, infoId), connection))
                    {
                        command.Parameters.Add("@attributename", SqlDbType.NVarChar, 500).Value = attributeName;

                        command.Connection.Open();
                        SqlDataReader reader = command.ExecuteReader();

                        List<IDataDrivenAttributeAudit> audits = new List<IDataDrivenAttributeAudit>();
                        int ctr = 1;
                        while (reader.Read())
                        {
                            object value = reader["value"];
                            value = otmFactory ? value : factory.FromSqlObject(value, new ConcurrentDictionary<int, IInfo>());
                            // Each row looks up its user by id, so there is one user lookup per
                            // audit row.
                            audits.Add(new DataDrivenAttributeAudit((int)reader["id"], infoId, modelId, attribute.Name,
                                                                    UserDataSession.Instance.FindByPrimaryKey((int)reader["user_id_fk"]),
                                                                    ctr++,
                                                                    DateTimeUtil.ToDateTime((decimal)reader["date"]),
                                                                    (string)reader["comment"], value));
                        }

                        reader.Close();
                        command.Connection.Close();

                        return audits;
                    }
                }
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
                return new List<IDataDrivenAttributeAudit>();
            }
        }

        /// <summary>
        /// Overwrites the stored value of every audit row for one attribute of one entity. Audit
        /// string tables get the redaction text, with null turned into empty, and other audit
        /// tables get the column default through the DEFAULT keyword. A missing model or attribute
        /// ends the call quietly, and errors are logged and swallowed.
        /// </summary>
        public void RedactAudits(string modelId, string attributeName, int infoId, string redactedString)
        {
            try
            {
                IDataDrivenModel model = DDMdlCache.Instance.GetModel(modelId);
                if (model == null || string.IsNullOrWhiteSpace(model.SqlName))
                {
                    return;
                }

                IDataDrivenAttributeModel attribute = EntityUtil.GetAttribute(attributeName, model, false);
                if (attribute == null || string.IsNullOrWhiteSpace(attribute.SqlName))
                {
                    // For clients, an attribute not found on the client model is looked up on the
                    // model of the first entry of the Client Name one-to-many. The audit rows of
                    // that entry's id are then redacted instead.
                    if (modelId == "oe.client")
                    {
                        // If this is a client, we need to find the client name attribute
                        IClientInfo client = ClientMgmtSession.Session.GetClientByID(infoId);

                        OneToManyCollection otm = client["Client Name"].Value as OneToManyCollection;

                        IDataDrivenOneToManyInfo otmInfo = otm[0];
                        if (otmInfo != null)
                        {
                            model = otmInfo.Model;
                            attribute = EntityUtil.GetAttribute(attributeName, model, false);
                            infoId = otmInfo.ID;
                        }

                        if (attribute == null || string.IsNullOrWhiteSpace(attribute.SqlName))
                        {
                            return;
                        }
                    }
                    else
                    {
                        return;
                    }
                }

                string auditTableName = EntityUtil.AuditTable(model, attribute);
                bool redactString = auditTableName.ToLower() == "audit_string";
                // valueToSet is either the @redacted placeholder or the SQL keyword default. Only
                // the table name, this choice and the integer id are formatted into the statement.
                string valueToSet = redactString ? "@redacted" : "default";

                using (SqlConnection connection = ConnectionManager.NewConnection)
                {
                    string sql = string.Format("UPDATE [{0}] set value = {1} where [info_id_fk]={2} and [attribute_name]=@attributename",
                        auditTableName, valueToSet, infoId);
                    using (SqlCommand command = new SqlCommand(sql, connection))
                    {
                        command.Parameters.Add("@attributename", SqlDbType.NVarChar, 500).Value = (object)attributeName ?? DBNull.Value;
                        if (redactString)
                        {
                            command.Parameters.Add("@redacted", SqlDbType.NVarChar, 2500).Value = redactedString ?? string.Empty;
                        }

                        command.Connection.Open();
                        command.ExecuteNonQuery();
                        command.Connection.Close();
                    }
                }
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
            }
        }

        /// <summary>
        /// Changes only the comment of one audit row, found by its id in the attribute's audit
        /// table. Returns false when the model, mapped attribute or audit flag is missing, or when
        /// the update throws. True means the statement ran, even if no row matched.
        /// </summary>
        public bool UpdateAudit(IDataDrivenAttributeAudit audit)
        {
            IDataDrivenModel model = DDMdlCache.Instance.GetModel(audit.ModelId);
            if (model == null || string.IsNullOrWhiteSpace(model.SqlName))
            {
                return false;
            }

            IDataDrivenAttributeModel attribute = EntityUtil.GetAttribute(audit.AttributeName, model, false);
            if (attribute == null || string.IsNullOrWhiteSpace(attribute.SqlName) || !attribute.Attributes.GetBoolean("audit", false))
            {
                return false;
            }

            try
            {
                using (SqlConnection connection = ConnectionManager.NewConnection)
                {
                    using (SqlCommand command = new SqlCommand(string.Empty, connection))
                    {
                        command.CommandText = string.Format("UPDATE [{0}] SET [comment]=@comment WHERE id={1}", EntityUtil.AuditTable(model, attribute), audit.ID);
                        command.Parameters.Add("@comment", SqlDbType.NVarChar, 2500).Value = audit.Comment;
                        command.Connection.Open();
                        command.ExecuteNonQuery();
                        command.Connection.Close();
                    }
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
        /// Creates the descriptor table when sysobjects has no object of that name. It then makes
        /// sure idx&lt;column&gt; indexes exist for id, name, role and value, and for every
        /// summarydisplay-flagged mapped column of the ENTITY model's table. Failed index creations
        /// are logged as warnings, other database errors propagate, and the method otherwise
        /// returns true.
        /// </summary>
        private bool ValidateDescriptorDatabase()
        {
            using (SqlConnection connection = ConnectionManager.NewConnection)
            {
                using (SqlCommand command = new SqlCommand(string.Empty, connection))
                {
                    command.CommandText = string.Format("select * from [sysobjects] where name='{0}'", DESCRIPTOR_TABLE);
                    connection.Open();

                    SqlDataReader reader = command.ExecuteReader();
                    // Any matching row means the table exists. The reader is closed before the
                    // command is reused, since the connection runs one open reader at a time.
                    bool exists = reader.Read();
                    reader.Close();

                    if (!exists)
                    {
                        command.CommandText =
                            string.Format(
                                "CREATE TABLE [{0}]([id] int not null, [name] [NVarChar](500) not null, [role] [NVarChar](500) not null, [value] [NVarChar](500) not null, [summarydisplay] bit not null)",
                                DESCRIPTOR_TABLE);
                        command.ExecuteNonQuery();
                    }

                    // need to make sure the indexes exists
                    List<string> attrs = new List<string>() { "id", "name", "role", "value" };

                    // Existing indexes are matched by lowercasing their name and stripping a
                    // leading idx, so IDXRole becomes role and checks off the role column.
                    command.CommandText = string.Format("select * from sys.indexes where object_id = (select object_id from sys.objects where name = '{0}')", DESCRIPTOR_TABLE);
                    reader = command.ExecuteReader();

                    List<string> dummy = new List<string>();
                    while (reader.Read())
                    {
                        // A heap has a sys.indexes row with a null name; such rows are skipped.
                        if (reader["name"] is DBNull)
                        {
                            continue;
                        }


                        string attr = (reader["name"] as string).ToLower();

                        if (attr.StartsWith("idx", StringComparison.CurrentCultureIgnoreCase))
                        {
                            attr = attr.Substring(3, attr.Length - 3);
                        }

                        // Columns that already have an index are removed, leaving only those that
                        // still need one.
                        if (attrs.Contains(attr))
                        {
                            attrs.Remove(attr);
                        }
                    }

                    reader.Close();

                    foreach (string attr in attrs)
                    {
                        // Each index is created on its own, so one failure is logged as a warning
                        // and the remaining columns still get their indexes.
                        try
                        {
                            command.CommandText = string.Format("CREATE INDEX idx{0} ON {1} ({0})",
                                attr, DESCRIPTOR_TABLE);
                            command.ExecuteNonQuery();
                        }
                        catch (Exception e)
                        {
                            CMSLogger.Logger.Warn(e);
                        }
                    }

                    // Do the same for the ddie_entity table
                    IDataDrivenModel model = DDMdlCache.Instance.GetModel(KnownDataDrivenEntities.ENTITY);
                    if (model != null)
                    {
                        attrs = new List<string>();
                        // Only summarydisplay-flagged attributes with a SQL class and a column get
                        // an index on the entity table.
                        foreach (IDataDrivenAttributeModel attr in model.AttributeModels)
                        {
                            if (!attr.Attributes.GetBoolean("summarydisplay", false) || attr.SqlClass == null ||
                                string.IsNullOrWhiteSpace(attr.SqlClass.ClassName) || string.IsNullOrWhiteSpace(attr.SqlName))
                            {
                                continue;
                            }

                            attrs.Add(attr.SqlName);
                        }

                        command.CommandText = string.Format("select * from sys.indexes where object_id = (select object_id from sys.objects where name = '{0}')", model.SqlName);
                        reader = command.ExecuteReader();

                        dummy = new List<string>();
                        while (reader.Read())
                        {
                            if (reader["name"] is DBNull)
                            {
                                continue;
                            }


                            string attr = (reader["name"] as string).ToLower();

                            if (attr.StartsWith("idx", StringComparison.CurrentCultureIgnoreCase))
                            {
                                attr = attr.Substring(3, attr.Length - 3);
                            }

                            if (attrs.Contains(attr))
                            {
                                attrs.Remove(attr);
                            }
                        }

                        reader.Close();

                        foreach (string attr in attrs)
                        {
                            try
                            {
                                command.CommandText = string.Format("CREATE INDEX idx{0} ON {1} ({0})",
                                    attr,
                                    model.SqlName);
                                command.ExecuteNonQuery();
                            }
                            catch (Exception e)
                            {
                                CMSLogger.Logger.Warn(e);
                            }
                        }
                    }

                    command.Connection.Close();
                }
            }

            return true;
        }

        #endregion Business Logic: Transactions
    }
}

/*
 * Stores and loads timesheet records in a table whose columns come from the "timesheet"
 * data-driven model, through one shared instance. Construction subscribes that instance to case
 * deletions, builds SQL text from the model and then runs the inherited database validation.
 * Create, Update and Delete pass the info object's own command lists to the inherited
 * ExecuteCommands. The finders build a SELECT from the model's attributes, copy each row into a
 * case-insensitive dictionary keyed "table.column", and then turn those rows into timesheet
 * objects in parallel, dropping any whose case is missing or invalid.
 */
using CMS.Business.DataDriven;
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using System.Threading.Tasks;
using CMS.Business.Util;
using CMS.Business.Case;
using CMS.Cache;
using CMS.Data;

namespace CMS.Business.DataDriven.Timesheet
{
    /// <summary>
    /// Implements ICaseDeleteCallback so that a case's timesheets are purged when it is deleted;
    /// the constructor is private, so the only instance is the one behind Instance.
    /// </summary>
    internal class TimesheetDataDrivenPersistence : ADataDrivenPersistence, ICaseDeleteCallback
    {
        /// <summary>
        /// Initialized when the type is first used, so the constructor's subscription, SQL
        /// preparation and validation run before Instance first returns.
        /// </summary>
        private static TimesheetDataDrivenPersistence instance = new TimesheetDataDrivenPersistence();

        /// <summary>
        /// True while a query holds its connection open.
        /// </summary>
        private bool CONNECTION_OPEN;

        public static TimesheetDataDrivenPersistence Instance {
            get {
                return instance;
            }
        }

        /// <summary>
        /// Describes the single table: it is created with only the id column, and each audit column
        /// carries the ALTER TABLE statement that adds it, with created and modified as
        /// decimal(18,0) defaulting to 0 and createdbyuser as int defaulting to -1. Model attribute
        /// columns are not listed here.
        /// </summary>
        protected override List<TableDescriptor> GetTableDescriptors() {
            List<TableDescriptor.ColumnDescriptor> columns = new List<TableDescriptor.ColumnDescriptor>();
            columns.Add(new TableDescriptor.ColumnDescriptor("created", "ALTER TABLE [ddtimesheet] ADD [created] decimal (18, 0) not null default(0)", "2011.1"));
            columns.Add(new TableDescriptor.ColumnDescriptor("modified", "ALTER TABLE [ddtimesheet] ADD [modified] decimal (18, 0) not null default(0)", "2011.1"));
            columns.Add(new TableDescriptor.ColumnDescriptor("createdbyuser", "ALTER TABLE [ddtimesheet] ADD [createdbyuser] int not null default(-1)", "2011.1"));
            TableDescriptor table = new TableDescriptor("DDTIMESHEET", "CREATE TABLE [dbo].[ddtimesheet]([id] [int] NOT NULL)", columns);
            List<TableDescriptor> tables = new List<TableDescriptor>();
            tables.Add(table);
            return tables;
        }

        /// <summary>
        /// The order matters: the subscription comes first, PrepareSqlCommands needs the timesheet
        /// model from DDMdlCache, and the inherited ValidateDatabase runs last.
        /// </summary>
        private TimesheetDataDrivenPersistence() : base() {
            CaseDeleteHook.Instance.Subscribe(this);
            PrepareSqlCommands();
            ValidateDatabase();
        }

        #region Sql Commands

        /// <summary>
        /// Both texts are set by PrepareSqlCommands and stay empty if the model is missing or if
        /// preparation throws before they are assigned.
        /// </summary>
        string _findByDateRangeCommandText = string.Empty;
        string _findByDateRangeAndStatusCommandText = string.Empty;

        private void PrepareSqlCommands() {
            try {
                // A missing model is only logged; the method returns and both command texts stay
                // empty.
                IDataDrivenModel model = DDMdlCache.Instance.GetModel("timesheet");
                if (model == null) {
                    CMSLogger.Logger.Error("TimesheetDataDrivenPersistence: It was not possible to get the Timesheet model timesheet");
                    return;
                }
                // Each role is mapped through AttributeRoles to an attribute model and then to its
                // column name; any failure in these lookups lands in the catch below and is only
                // logged.
                string userAttribute = model.GetAttributeModel(model.AttributeRoles[TimesheetAttributeRoles.USER]).SqlName;
                string startDateAttribute = model.GetAttributeModel(model.AttributeRoles[TimesheetAttributeRoles.START_DATE]).SqlName;
                string endDateAttribute = model.GetAttributeModel(model.AttributeRoles[TimesheetAttributeRoles.END_DATE]).SqlName;
                string confirmedAttribute = model.GetAttributeModel(model.AttributeRoles[TimesheetAttributeRoles.CONFIRMED]).SqlName;

                // With user column u, start s and end e the result reads "SELECT * FROM <table>
                // WHERE u = @userID AND (( s >= @startDate AND s <= @endDate) OR ( e >= @startDate
                // AND e <= @endDate))", so a row matches when its start or its end falls inside
                // the range.
                StringBuilder sqlCommand = new StringBuilder();
                sqlCommand.Append("SELECT * FROM ");
                sqlCommand.Append(model.SqlName);
                sqlCommand.Append(" WHERE ");
                sqlCommand.Append(userAttribute);
                sqlCommand.Append(" = @userID  AND ");
                sqlCommand.Append(" (( ");
                sqlCommand.Append(startDateAttribute);
                sqlCommand.Append("  >= @startDate AND ");
                sqlCommand.Append(startDateAttribute);
                sqlCommand.Append("  <= @endDate) ");
                sqlCommand.Append(" OR ( ");
                sqlCommand.Append(endDateAttribute);
                sqlCommand.Append(" >= @startDate AND ");
                sqlCommand.Append(endDateAttribute);
                sqlCommand.Append("  <= @endDate)) ");
                _findByDateRangeCommandText = sqlCommand.ToString();

                // Same text as above with "c = @confirmed AND" inserted after the user test, where
                // c is the CONFIRMED column.
                sqlCommand = new StringBuilder();
                sqlCommand.Append("SELECT * FROM ");
                sqlCommand.Append(model.SqlName);
                sqlCommand.Append(" WHERE ");
                sqlCommand.Append(userAttribute);
                sqlCommand.Append(" = @userID  AND ");
                sqlCommand.Append(confirmedAttribute);
                sqlCommand.Append(" = @confirmed AND ");
                sqlCommand.Append(" (( ");
                sqlCommand.Append(startDateAttribute);
                sqlCommand.Append("  >= @startDate AND ");
                sqlCommand.Append(startDateAttribute);
                sqlCommand.Append("  <= @endDate) ");
                sqlCommand.Append(" OR ( ");
                sqlCommand.Append(endDateAttribute);
                sqlCommand.Append(" >= @startDate AND ");
                sqlCommand.Append(endDateAttribute);
                sqlCommand.Append("  <= @endDate)) ");
                _findByDateRangeAndStatusCommandText = sqlCommand.ToString();
            }
            catch (Exception ex) {
                CMSLogger.Logger.Error("TimesheetDataDrivenPersistence: Failed to prepare Sql statements", ex);
            }
        }

        #endregion Sql Commands

        /// <summary>
        /// Callback registered with CaseDeleteHook in the constructor; it deletes every timesheet
        /// whose CASE attribute equals caseID, and any exception is logged here rather than passed
        /// back to the hook.
        /// </summary>
        public void OnDelete(int caseID) {
            try {
                PurgeAll(new DDQueryParameter[] { new DDQueryParameter(TimesheetAttributeRoles.CASE, caseID, " AND ", " = ") });
            }
            catch (Exception e) {
                CMSLogger.Logger.Error(e);
            }
        }

        /// <summary>
        /// The ref parameter lets the caller see the id assigned here. Null input is logged and
        /// raises ArgumentNullException; other failures are logged and rethrown, so the method
        /// returns true or throws.
        /// </summary>
        public bool Create(ref ITimesheetInfo timesheetInfo) {
            if (timesheetInfo == null) {
                CMSLogger.Logger.Error("Create : timesheetInfo cannot be null;");
                throw new ArgumentNullException();
            }
            
            try {
                // Only an object still holding InfoBase.INVALID_ID gets a fresh id from
                // UidGenerater; an id the caller already set is kept.
                if (timesheetInfo.ID == InfoBase.INVALID_ID) timesheetInfo.ID = UidGenerater.Instance.GetUid();
                
                // The insert statements come from the info object itself; this class only supplies
                // their execution through the base class.
                ExecuteCommands(timesheetInfo, timesheetInfo.InsertCommands);                
                               
            }
            catch (Exception exception) {
                CMSLogger.Logger.Error("Failed to create dd timesheet in database", exception);
                throw exception;
            }

            return true;
        }

        /// <summary>
        /// Returns true or throws; an exception from the delete commands is logged before it is
        /// rethrown.
        /// </summary>
        public bool Delete(ITimesheetInfo timesheetInfo) {
            try {
                ExecuteCommands(timesheetInfo, timesheetInfo.DeleteCommands);
            }
            catch (Exception exception) {
                CMSLogger.Logger.Error("Failed to delete dd timesheet", exception);
                throw exception;
            }

            return true;
        }

        /// <summary>
        /// The ref parameter is not reassigned here; like Delete, this returns true or throws after
        /// logging.
        /// </summary>
        public bool Update(ref ITimesheetInfo timesheetInfo) {
            try {
                ExecuteCommands(timesheetInfo, timesheetInfo.UpdateCommands);
            }
            catch (Exception exception) {
                CMSLogger.Logger.Error("Failed to update dd timesheet", exception);
                throw exception;
            }

            return true;
        }

        /// <summary>
        /// Note the argument order: userID comes first here but last in FindByDateRange.
        /// </summary>
        public ArrayList FindAll(int userID, DateTime start, DateTime end) {
            return FindByDateRange(start, end, userID);
        }

        public ArrayList FindAll(int userID, bool state, DateTime start, DateTime end) {
            return FindByDateRange(start, end, userID, state);
        }

        /// <summary>
        /// For one parameter the WHERE clause becomes "&lt;caseColumn&gt; = @&lt;caseColumn&gt;",
        /// and the case id is bound through the attribute's SQL type factory.
        /// </summary>
        public ArrayList FindAll(int caseID) {
            return FindAll(new DDQueryParameter[] { new DDQueryParameter(TimesheetAttributeRoles.CASE, caseID, " AND ", " = ") });
        }

        /// <summary>
        /// Two conditions joined by " AND "; FindAll ignores the BoolOp of the first parameter.
        /// </summary>
        public ArrayList FindAll(int caseID, bool state) {
            return FindAll(new DDQueryParameter[] { new DDQueryParameter(TimesheetAttributeRoles.CASE, caseID, " AND ", " = "),
                new DDQueryParameter(TimesheetAttributeRoles.CONFIRMED, state, " AND ", " = ") });
        }

        /// <summary>
        /// Builds the SELECT fresh on each call from the current model, so the column list follows
        /// the model rather than a fixed schema. An empty list comes back when the model is
        /// missing.
        /// </summary>
        private ArrayList FindByDateRange(DateTime startDate, DateTime endDate, int userId) {
            CONNECTION_OPEN = true;
            IDataDrivenModel model = DDMdlCache.Instance.GetModel("timesheet");
            if (model == null) {
                CMSLogger.Logger.Error("It was not possible to get the Model timesheet");
                return new ArrayList(0);
            }

            List<string> processedAttributes = new List<string>();
            List<IDataDrivenModel> oneToOneModels = new List<IDataDrivenModel>();
            // An attribute flagged ONE_TO_ONE whose SqlClass names a MODEL lets
            // EntityUtil.AddOneToOneJoin add the related model to oneToOneModels;
            // processedAttributes is shared across these calls.
            foreach (IDataDrivenAttributeModel am in model.AttributeModels) {
                if (am.Attributes.GetBoolean(OneToManyConstants.ONE_TO_ONE, false) && am.SqlClass != null
                    && am.SqlClass.Attributes.ContainsKey(OneToManyConstants.MODEL)) {
                    EntityUtil.AddOneToOneJoin(model, am, ref oneToOneModels, ref processedAttributes);
                }
            }

            // The main model comes first and related models follow; this order drives both the
            // select list and the row copy below.
            List<IDataDrivenModel> allModels = new List<IDataDrivenModel>() { model };
            allModels.AddRange(oneToOneModels);

            StringBuilder cmd = new StringBuilder();
            cmd.Append("SELECT ");
            // The audit columns get the same 'table.column' alias form as attribute columns, so
            // the reader loop looks up every value with one key form. These three lead the list
            // and each ends with a comma, so the first attribute column needs none.
            cmd.AppendFormat(" {0}.createdbyuser as '{0}.createdbyuser', ", model.SqlName);
            cmd.AppendFormat(" {0}.created as '{0}.created', ", model.SqlName);
            cmd.AppendFormat(" {0}.modified as '{0}.modified', ", model.SqlName);
            // first stays true until a named column is written, so commas go only between
            // attribute columns; with table t and columns a and b this yields "[t].[a] as 't.a',
            // [t].[b] as 't.b'". Attributes with no SqlName are skipped.
            bool first = true;
            foreach (IDataDrivenModel m in allModels) {
                foreach (IDataDrivenAttributeModel am in m.AttributeModels) {
                    if (string.IsNullOrEmpty(am.SqlName)) continue;
                    if (!first) {
                        cmd.AppendFormat(", ");
                    }
                    first = false;
                    cmd.AppendFormat("[{0}].[{1}] as '{0}.{1}'", m.SqlName, am.SqlName);
                }
            }

            // These role lookups repeat the ones in PrepareSqlCommands against the model fetched
            // for this call.
            string userAttribute = model.GetAttributeModel(model.AttributeRoles[TimesheetAttributeRoles.USER]).SqlName;
            string startDateAttribute = model.GetAttributeModel(model.AttributeRoles[TimesheetAttributeRoles.START_DATE]).SqlName;
            string endDateAttribute = model.GetAttributeModel(model.AttributeRoles[TimesheetAttributeRoles.END_DATE]).SqlName;
            string confirmedAttribute = model.GetAttributeModel(model.AttributeRoles[TimesheetAttributeRoles.CONFIRMED]).SqlName;

            cmd.Append(" FROM ");
            cmd.Append(model.SqlName);
            cmd.Append(" WHERE ");
            cmd.Append(userAttribute);
            cmd.Append(" = @userID  AND ");
            cmd.Append(" (( ");
            cmd.Append(startDateAttribute);
            cmd.Append("  >= @startDate AND ");
            cmd.Append(startDateAttribute);
            cmd.Append("  <= @endDate) ");
            cmd.Append(" OR ( ");
            cmd.Append(endDateAttribute);
            cmd.Append(" >= @startDate AND ");
            cmd.Append(endDateAttribute);
            cmd.Append("  <= @endDate)) ");

            // Dates are compared as DateTime.Ticks and both ends are inclusive. With tick values,
            // a timesheet from 10 to 20 queried over 15 to 25 matches through its end; queried
            // over 12 to 18, neither its start nor its end falls inside, so it is not returned.
            SqlCommand c = new SqlCommand(cmd.ToString());
            c.Parameters.AddWithValue("@userID", userId);
            c.Parameters.AddWithValue("@startDate", startDate.Ticks);
            c.Parameters.AddWithValue("@endDate", endDate.Ticks);
            // This overload takes its connection from ConnectionManager.NewConnection, while the
            // other finders call MakeSqlConnection.
            c.Connection = ConnectionManager.NewConnection;
            
            ArrayList list = new ArrayList();
            // Every row is copied out in full before any object is built, so the reader and
            // connection are closed before the parallel step.
            List<ConcurrentDictionary<string, object>> infoFields = new List<ConcurrentDictionary<string, object>>();
            c.Connection.Open();
            SqlDataReader reader = c.ExecuteReader();
            while (reader.Read()) {
                // Keys compare ignoring case, so lookups by "table.column" do not depend on how
                // the names are cased.
                ConcurrentDictionary<string, object> item = new ConcurrentDictionary<string, object>(StringComparer.OrdinalIgnoreCase);
                foreach (IDataDrivenModel m in allModels) {
                    foreach (IDataDrivenAttributeModel am in m.AttributeModels) {
                        // Only attributes with a SqlClass, a non-blank SqlName and a class name
                        // are copied; other selected columns are read by the query but left out of
                        // the dictionary.
                        if (am.SqlClass == null || string.IsNullOrWhiteSpace(am.SqlName) || string.IsNullOrEmpty(am.SqlClass.ClassName)) continue;
                        string key = string.Format("{0}.{1}", m.SqlName, am.SqlName);
                        item[key] = reader[key];
                    }
                }
                // The audit values are stored under the same alias keys used in the select list.
                item[model.SqlName + ".createdbyuser"] = reader[model.SqlName + ".createdbyuser"];
                item[model.SqlName + ".created"] = reader[model.SqlName + ".created"];
                item[model.SqlName + ".modified"] = reader[model.SqlName + ".modified"];
                infoFields.Add(item);
            }

            reader.Close();
            c.Connection.Close();
            CONNECTION_OPEN = false;
            // Parallel.ForEach and ConcurrentBag do not keep row order, so the returned list is in
            // no particular order.
            ConcurrentBag<ITimesheetInfo> bag = new ConcurrentBag<ITimesheetInfo>();
            Parallel.ForEach(infoFields, dbItem => {
                // Each row gets a new instance from the model cache, and the row dictionary is
                // handed to it through InfoReader.
                ITimesheetInfo timesheet = DDMdlCache.Instance.MakeInstance(model, false) as ITimesheetInfo;
                timesheet.InfoReader = dbItem;
                // Timesheets whose Case is null or holds CaseInfo.INVALID_CASE_ID are dropped, so
                // the list can be shorter than the row count.
                if (timesheet.Case == null || timesheet.Case.ID == CaseInfo.INVALID_CASE_ID) return;
                bag.Add(timesheet);
            });
            list.AddRange(bag.ToArray());
            CONNECTION_OPEN = false;
            return list;
        }

        /// <summary>
        /// Works like the overload above, but it also requires the CONFIRMED column to equal
        /// confirmed and gets its connection from
        /// ConnectionManager.GetInstance().MakeSqlConnection().
        /// </summary>
        private ArrayList FindByDateRange(DateTime startDate, DateTime endDate, int userId, bool confirmed) {
            CONNECTION_OPEN = true;
            IDataDrivenModel model = DDMdlCache.Instance.GetModel("timesheet");
            if (model == null) {
                CMSLogger.Logger.Error("It was not possible to get the Model timesheet");
                return new ArrayList(0);
            }

            List<string> processedAttributes = new List<string>();
            List<IDataDrivenModel> oneToOneModels = new List<IDataDrivenModel>();
            foreach (IDataDrivenAttributeModel am in model.AttributeModels) {
                if (am.Attributes.GetBoolean(OneToManyConstants.ONE_TO_ONE, false) && am.SqlClass != null
                    && am.SqlClass.Attributes.ContainsKey(OneToManyConstants.MODEL)) {
                    EntityUtil.AddOneToOneJoin(model, am, ref oneToOneModels, ref processedAttributes);
                }
            }

            List<IDataDrivenModel> allModels = new List<IDataDrivenModel>() { model };
            allModels.AddRange(oneToOneModels);


            StringBuilder cmd = new StringBuilder();
            cmd.Append("SELECT ");
            cmd.AppendFormat(" {0}.createdbyuser as '{0}.createdbyuser', ", model.SqlName);
            cmd.AppendFormat(" {0}.created as '{0}.created', ", model.SqlName);
            cmd.AppendFormat(" {0}.modified as '{0}.modified', ", model.SqlName);
            bool first = true;
            foreach (IDataDrivenModel m in allModels) {
                foreach (IDataDrivenAttributeModel am in m.AttributeModels) {
                    if (string.IsNullOrEmpty(am.SqlName)) continue;
                    if (!first) {
                        cmd.AppendFormat(", ");
                    }
                    first = false;

                    cmd.AppendFormat("[{0}].[{1}] as '{0}.{1}'", m.SqlName, am.SqlName);
                }
            }

            string userAttribute = model.GetAttributeModel(model.AttributeRoles[TimesheetAttributeRoles.USER]).SqlName;
            string startDateAttribute = model.GetAttributeModel(model.AttributeRoles[TimesheetAttributeRoles.START_DATE]).SqlName;
            string endDateAttribute = model.GetAttributeModel(model.AttributeRoles[TimesheetAttributeRoles.END_DATE]).SqlName;
            string confirmedAttribute = model.GetAttributeModel(model.AttributeRoles[TimesheetAttributeRoles.CONFIRMED]).SqlName;

            cmd.Append(" FROM ");
            cmd.Append(model.SqlName);
            cmd.Append(" WHERE ");
            cmd.Append(userAttribute);
            cmd.Append(" = @userID  AND ");
            cmd.Append(confirmedAttribute);
            cmd.Append(" = @confirmed AND ");
            cmd.Append(" (( ");
            cmd.Append(startDateAttribute);
            cmd.Append("  >= @startDate AND ");
            cmd.Append(startDateAttribute);
            cmd.Append("  <= @endDate) ");
            cmd.Append(" OR ( ");
            cmd.Append(endDateAttribute);
            cmd.Append(" >= @startDate AND ");
            cmd.Append(endDateAttribute);
            cmd.Append("  <= @endDate)) ");
            SqlCommand c = new SqlCommand(cmd.ToString());
            c.Parameters.AddWithValue("@userID", userId);
            // AddWithValue infers the SQL type from the CLR bool, so the value is sent as a bit.
            c.Parameters.AddWithValue("@confirmed", confirmed);
            c.Parameters.AddWithValue("@startDate", startDate.Ticks);
            c.Parameters.AddWithValue("@endDate", endDate.Ticks);
            c.Connection = ConnectionManager.GetInstance().MakeSqlConnection();
            c.Connection.Open();
            ArrayList list = new ArrayList();
            SqlDataReader reader = c.ExecuteReader();
            List<ConcurrentDictionary<string, object>> infoFields = new List<ConcurrentDictionary<string, object>>();
            while (reader.Read()) {
                ConcurrentDictionary<string, object> item = new ConcurrentDictionary<string, object>(StringComparer.OrdinalIgnoreCase);
                foreach (IDataDrivenModel m in allModels) {
                    foreach (IDataDrivenAttributeModel am in m.AttributeModels) {
                        if (am.SqlClass == null || string.IsNullOrWhiteSpace(am.SqlName) || string.IsNullOrEmpty(am.SqlClass.ClassName)) continue;
                        string key = string.Format("{0}.{1}", m.SqlName, am.SqlName);
                        item[key] = reader[key];
                    }
                }
                item[model.SqlName + ".createdbyuser"] = reader[model.SqlName + ".createdbyuser"];
                item[model.SqlName + ".created"] = reader[model.SqlName + ".created"];
                item[model.SqlName + ".modified"] = reader[model.SqlName + ".modified"];
                infoFields.Add(item);
            }
            reader.Close();
            c.Connection.Close();
            CONNECTION_OPEN = false;
            ConcurrentBag<ITimesheetInfo> bag = new ConcurrentBag<ITimesheetInfo>();
            Parallel.ForEach(infoFields, dbItem => {
                ITimesheetInfo timesheet = DDMdlCache.Instance.MakeInstance(model, false) as ITimesheetInfo;
                timesheet.InfoReader = dbItem;
                if (timesheet.Case == null || timesheet.Case.ID == CaseInfo.INVALID_CASE_ID) return;
                bag.Add(timesheet);
            });
            list.AddRange(bag.ToArray());
            return list;
        }

        /// <summary>
        /// The WHERE clause is built from parameters, each naming a column that
        /// EntityUtil.GetAttribute resolves on the model. An empty list is returned without
        /// touching the database when any parameter cannot be resolved or has no SQL type factory.
        /// A database failure is logged, the connection is closed if it is open, and the exception
        /// is rethrown.
        /// </summary>
        public ArrayList FindAll(DDQueryParameter[] parameters) {
            CONNECTION_OPEN = true;
            IDataDrivenModel model = DDMdlCache.Instance.GetModel("timesheet");
            if (model == null) {
                CMSLogger.Logger.Error("It was not possible to get the Model timesheet");
                return new ArrayList(0);
            }

            List<string> processedAttributes = new List<string>();
            List<IDataDrivenModel> oneToOneModels = new List<IDataDrivenModel>();
            foreach (IDataDrivenAttributeModel am in model.AttributeModels) {
                if (am.Attributes.GetBoolean(OneToManyConstants.ONE_TO_ONE, false) && am.SqlClass != null
                    && am.SqlClass.Attributes.ContainsKey(OneToManyConstants.MODEL)) {
                    EntityUtil.AddOneToOneJoin(model, am, ref oneToOneModels, ref processedAttributes);
                }
            }
            List<IDataDrivenModel> allModels = new List<IDataDrivenModel>() { model };
            allModels.AddRange(oneToOneModels);

            StringBuilder cmd = new StringBuilder();
            cmd.Append("SELECT ");

            // Here modified ends without a comma and each attribute column is preceded by ", "
            // instead, which gives the same list without a first flag.
            cmd.AppendFormat(" {0}.createdbyuser as '{0}.createdbyuser', ", model.SqlName);
            cmd.AppendFormat(" {0}.created as '{0}.created', ", model.SqlName);
            cmd.AppendFormat(" {0}.modified as '{0}.modified' ", model.SqlName);

            foreach (IDataDrivenModel m in allModels) {
                foreach (IDataDrivenAttributeModel am in m.AttributeModels) {
                    if (string.IsNullOrEmpty(am.SqlName)) continue;
                    cmd.AppendFormat(", ");
                    cmd.AppendFormat("[{0}].[{1}] as '{0}.{1}'", m.SqlName, am.SqlName);
                }
            }


            cmd.Append(" FROM ");
            cmd.Append(model.SqlName);
            cmd.Append(" WHERE ");

            SqlCommand c = new SqlCommand();
            // With CASE and CONFIRMED parameters, both using " AND " and " = ", the loop appends
            // "<caseCol> = @<caseCol> AND <confCol> = @<confCol>"; BoolOp is written only before
            // the second and later terms.
            for (int i = 0; i < parameters.Length; i++) {
                if (i != 0) {
                    cmd.Append(parameters[i].BoolOp);
                }

                IDataDrivenAttributeModel am = EntityUtil.GetAttribute(parameters[i].Column, model, false);
                if (am == null || am.SqlClass == null || string.IsNullOrWhiteSpace(am.SqlName) || string.IsNullOrEmpty(am.SqlClass.ClassName))
                    return new ArrayList(0);

                cmd.Append(am.SqlName);
                cmd.Append(parameters[i].ComparisonOp);
                cmd.Append("@");
                cmd.Append(am.SqlName);

                // The attribute's factory turns the value into a SqlParameter, so the parameter
                // type follows the attribute's SQL type rather than being inferred from the CLR
                // value.
                ISqlTypeFactory factory = SqlTypeFactoryCache.Instance[am];
                if (factory == null) return new ArrayList(0);

                // The value is wrapped in a DataDrivenAttribute for this model so the factory
                // receives it together with its attribute model.
                IDataDrivenAttribute attr = new DataDrivenAttribute(model.ID, am);
                attr.Value = parameters[i].Value;
                SqlParameter parameter = factory.ToSqlParameter(attr);
                c.Parameters.Add(parameter);
            }

            // The text is assigned only after the loop, which can still return early before any
            // connection is made.
            c.CommandText = cmd.ToString();
            try {
                c.Connection = ConnectionManager.GetInstance().MakeSqlConnection();
                c.Connection.Open();
                ArrayList list = new ArrayList();

                SqlDataReader reader = c.ExecuteReader();
                List<ConcurrentDictionary<string, object>> infoFields = new List<ConcurrentDictionary<string, object>>();
                while (reader.Read()) {
                    ConcurrentDictionary<string, object> item = new ConcurrentDictionary<string, object>(StringComparer.OrdinalIgnoreCase);
                    foreach (IDataDrivenModel m in allModels) {
                        foreach (IDataDrivenAttributeModel am in m.AttributeModels) {
                            if (am.SqlClass == null || string.IsNullOrWhiteSpace(am.SqlName) || string.IsNullOrEmpty(am.SqlClass.ClassName)) continue;
                            string key = string.Format("{0}.{1}", m.SqlName, am.SqlName);
                            item[key] = reader[key];
                        }
                    }
                    item[model.SqlName + ".createdbyuser"] = reader[model.SqlName + ".createdbyuser"];
                    item[model.SqlName + ".created"] = reader[model.SqlName + ".created"];
                    item[model.SqlName + ".modified"] = reader[model.SqlName + ".modified"];
                    infoFields.Add(item);
                }
                reader.Close();
                c.Connection.Close();
                CONNECTION_OPEN = false;
                ConcurrentBag<ITimesheetInfo> bag = new ConcurrentBag<ITimesheetInfo>();
                Parallel.ForEach(infoFields, dbItem => {
                    ITimesheetInfo timesheet = DDMdlCache.Instance.MakeInstance(model, false) as ITimesheetInfo;
                    timesheet.InfoReader = dbItem;
                    if (timesheet.Case == null || timesheet.Case.ID == CaseInfo.INVALID_CASE_ID) return;
                    bag.Add(timesheet);
                });
                list.AddRange(bag.ToArray());

                return list;
            }
            catch (Exception e) {
                CMSLogger.Logger.Error(e);
                // The connection is closed only if it is open, and any error from closing is
                // ignored so the original exception is the one rethrown.
                if (c.Connection != null && c.Connection.State == ConnectionState.Open) {
                    try {
                        c.Connection.Close();
                    }
                    catch (Exception) { }
                }
                throw e;
            }
        }

        /// <summary>
        /// Builds a DELETE whose WHERE clause is formed the same way as in FindAll. It returns
        /// false without touching the database when the model, an attribute or a factory is
        /// missing. It returns true once the delete runs, even if no rows matched, and logs and
        /// rethrows database errors.
        /// </summary>
        public bool PurgeAll(DDQueryParameter[] parameters) {
            IDataDrivenModel model = DDMdlCache.Instance.GetModel("timesheet");
            if (model == null) {
                CMSLogger.Logger.Error("It was not possible to get the Model timesheet");
                return false;
            }

            StringBuilder cmd = new StringBuilder();
            cmd.Append("DELETE FROM ");
            cmd.Append(model.SqlName);
            cmd.Append(" WHERE ");

            SqlCommand c = new SqlCommand();
            for (int i = 0; i < parameters.Length; i++) {
                if (i != 0) {
                    cmd.Append(parameters[i].BoolOp);
                }

                IDataDrivenAttributeModel am = EntityUtil.GetAttribute(parameters[i].Column, model, false);
                // The term is named after the column's SqlName, and the parameter built by the
                // factory for the same attribute supplies its value.
                if (am == null || am.SqlClass == null || string.IsNullOrWhiteSpace(am.SqlName) || string.IsNullOrEmpty(am.SqlClass.ClassName)) 
                    return false;

                cmd.Append(am.SqlName);
                cmd.Append(parameters[i].ComparisonOp);
                cmd.Append("@");
                cmd.Append(am.SqlName);

                ISqlTypeFactory factory = SqlTypeFactoryCache.Instance[am];
                if (factory == null) return false;

                IDataDrivenAttribute attr = new DataDrivenAttribute(model.ID, am);
                attr.Value = parameters[i].Value;
                SqlParameter parameter = factory.ToSqlParameter(attr);
                c.Parameters.Add(parameter);
            }

            c.CommandText = cmd.ToString();
            try {
                c.Connection = ConnectionManager.GetInstance().MakeSqlConnection();
                c.Connection.Open();
                // The number of deleted rows is only written to the debug log together with the
                // command text; callers see just true.
                int resultCount = c.ExecuteNonQuery();
                CMSLogger.Logger.Debug(resultCount.ToString() + " Timesheets deleted for [" + c.CommandText + "]");
                c.Connection.Close();
                return true;
            }
            catch (Exception e) {
                CMSLogger.Logger.Error(e);
                if (c.Connection != null && c.Connection.State == ConnectionState.Open) {
                    try {
                        c.Connection.Close();
                    }
                    catch (Exception) { }
                }
                throw e;
            }
        }
    }
}

/*
 * Runs a one-time database upgrade that rewrites stored local date-time values as UTC. The upgrade
 * only runs when a configuration switch is on. Upgrade first makes sure primary keys and an index
 * exist on several audit and history tables, and it stops if any of those steps fails. It then
 * calls DatabaseColumnUpdater.UpdateColumns twice with UTCDateConversion as the per-value
 * converter. The first call gets a fixed list of "Table.column" names. The second gets the date
 * columns found by reading the data-driven schema files. A failure in either pass is logged and
 * does not stop the other.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using CMS.Business.Util;
using CMS.Business.DataDriven.Schema;
using CMS.Business.DataDriven;
using CMS.Business.Exceptions;
using CMS.Data;
using CMS.Config;

namespace CMS.Business.Process
{
	/// <summary>
	/// Registered as an IUpgrade and reached through the Instance singleton.
	/// </summary>
	public class TimezoneOffsetUpdater : IUpgrade
	{
        /// <summary>
        /// Single shared instance, created when the type is first initialized.
        /// </summary>
        public static TimezoneOffsetUpdater Instance
		{
			get { return _instance; }
		}

        public string Name
		{
			get { return "Timezone database correction updater"; }
		}

        public void Upgrade()
		{
			// The switch defaults to false, so nothing happens unless cms.timezoneupdate.enabled
			// is set to true.
			if ( !CMSConfigurationSettings.GetConfigBoolean( "cms.timezoneupdate.enabled", false ) )
				return;

            // Keys and indexes are created before any conversion. A false result from any of the
            // four creation steps skips both conversion passes.
            if (!CreateTimezoneRequiredIndexes())
            {
                CMSLogger.Logger.Error("Could not create all database indexes for required UTC update performance. Skipping UTC update.");
                return;
            }

            if (CMSLogger.Logger.IsDebugEnabled)
            {
                CMSLogger.Logger.Debug(Name + " started at " + DateTime.Now.ToLongTimeString() + ".");
            }

            // Retry limit handed to the column updater; it defaults to 3 when not configured.
            int maximumAttempts = CMSConfigurationSettings.GetConfigInt("cms.timezoneupdate.maximum.attempts", 3);

            // The static array is copied into a List because UpdateColumns takes a List<string>.
            List<string> databaseColumns = new List<string>();
            databaseColumns.AddRange(databaseColumnsToUpdate);

            try
            {
                // Both passes use the same converter, audit table name and attempt limit. They
                // differ only in the columns they are given.
                DatabaseColumnUpdater.UpdateColumns(databaseColumns, UTCDateConversion, "utc_database_update_audit", maximumAttempts);
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error("(timezone updater) Failed to update standard columns: " + e);
            }

            // This runs even if the standard pass threw. If schema loading fails, the list is
            // empty or partial rather than null.
            List<string> dataDrivenCaseFields = GetDataDrivenCaseDateColumns();

            try
            {
                DatabaseColumnUpdater.UpdateColumns(dataDrivenCaseFields, UTCDateConversion, "utc_database_update_audit", maximumAttempts);
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error("(timezone updater) Failed to update data driven columns: " + e);
            }           

            if (CMSLogger.Logger.IsDebugEnabled)
            {
                CMSLogger.Logger.Debug(Name + " completed at " + DateTime.Now.ToLongTimeString() + ".");
            }
		}

        /// <summary>
        /// Collects "ModelSqlName.AttributeSqlName" entries for data-driven attributes whose SQL
        /// class uses a DateTime type factory. For example, model SqlName "X" with attribute
        /// SqlName "due" gives "X.due". Any exception is logged, and the entries gathered up to
        /// that point are returned.
        /// </summary>
        private List<string> GetDataDrivenCaseDateColumns()
        {
            List<string> dataDrivenCaseFields = new List<string>();

            try
            {
                List<IDataDrivenModel> userDefinedModels = GetDDModels();

                foreach (IDataDrivenModel IddModel in userDefinedModels)
                {
                    List<IDataDrivenAttributeModel> attributeModels = IddModel.AttributeModels;

                    foreach (IDataDrivenAttributeModel attributeModel in attributeModels)
                    {
                        // All attribute values of the attribute's SqlClass are joined into one
                        // string, and the test below is a substring match on that combined text.
                        StringBuilder sb = new StringBuilder();

                        // Attributes without an SqlClass leave the builder empty and are never
                        // selected.
                        if (attributeModel.SqlClass != null)
                        {
                            foreach (DictionaryEntry de in attributeModel.SqlClass.Attributes)
                            {
                                sb.Append(de.Value);
                            }
                        }

                        if (sb.ToString().Contains("DateTimeSqlTypeFactory") || sb.ToString().Contains("SmallDateTimeSqlTypeFactory"))
                        {
                            dataDrivenCaseFields.Add(IddModel.SqlName + "." + attributeModel.SqlName);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error("Unable to retrieve Data Driven Models : " + e);
            }

            return dataDrivenCaseFields;
        }

        /// <summary>
        /// Loads every model from all "*.schema.xml" files under the configured cms.dd.schema.root
        /// directory, including subdirectories. A file that fails to parse is logged and skipped,
        /// so the other schemas still load.
        /// </summary>
        private List<IDataDrivenModel> GetDDModels()
        {
            List<IDataDrivenModel> iddModels = new List<IDataDrivenModel>();
            string sPath = CMSConfigurationSettings.AppSettings["cms.dd.schema.root"];
            DirectoryInfo root = new DirectoryInfo(sPath);

            if (root == null)
            {
                CMSLogger.Logger.Error("Failed to find dd schema directory.");
                throw new CMSException("Failed to load schemas");
            }

            FileInfo[] schemaList = root.GetFiles("*.schema.xml", SearchOption.AllDirectories);

            foreach (FileInfo schemaFile in schemaList)
            {
                try
                {
                    ArrayList list = XMLSchemaReader.Instance.ReadSchema(schemaFile);

                    // ReadSchema returns an untyped ArrayList; each element is cast to
                    // IDataDrivenModel here.
                    foreach (IDataDrivenModel model in list)
                    {
                        iddModels.Add(model);
                    }
                }
                catch (Exception e)
                {
                    CMSLogger.Logger.Error("Failed to load schema - " + schemaFile, e);
                }
            }

            return iddModels;
        }

        /// <summary>
        /// Converts one stored date value and returns it in the same form it arrived in. A decimal
        /// comes back as a decimal and a DateTime as a DateTime. The ticks are reinterpreted as
        /// Local kind before conversion. Values equal to DateTimeUtil.MIN_VALUE or MAX_VALUE are
        /// returned unchanged. So is any value at exactly midnight (00:00:00 has Date == itself),
        /// while a value at 14:30 on the same day is converted.
        /// </summary>
        private static object UTCDateConversion(object data)
        {
            try
            {
                if (data is decimal)
                {
                    // The decimal is decoded with DateTimeUtil.ToDateTime and re-encoded with
                    // ToDecimal, so the caller gets back the stored decimal form.
                    DateTime dt = new DateTime(DateTimeUtil.ToDateTime((decimal)data).Ticks, DateTimeKind.Local);

                    if (dt == DateTimeUtil.MIN_VALUE || dt == DateTimeUtil.MAX_VALUE)
                        return DateTimeUtil.ToDecimal(dt);

                    if (dt.Date == dt)
                        return DateTimeUtil.ToDecimal(dt);

                    dt = DateTimeUtil.ToUtcDT(dt);

                    dt = DateTimeUtil.ToUtcDT(dt);

                    return DateTimeUtil.ToDecimal(dt);
                }
                else if (data is DateTime)
                {
                    DateTime dt = new DateTime(((DateTime)data).Ticks, DateTimeKind.Local);

                    if (dt == DateTimeUtil.MIN_VALUE || dt == DateTimeUtil.MAX_VALUE)
                        return dt;

                    if (dt.Date == dt)
                        return dt;

                    dt = DateTimeUtil.ToUtcDT(dt);

                    dt = DateTimeUtil.ToUtcDT(dt);

                    return dt;
                }
                else
                {
                    // Any other type is logged and mapped to null.
                    CMSLogger.Logger.Error("Received data which was not a decimal. " + data.ToString() + " is of type " + data.GetType());
                    return null;
                }
            }
            catch (Exception e)
            {
                // A conversion failure also yields null instead of propagating.
                CMSLogger.Logger.Error("Failed to perform convertion for " + data.ToString() + " : " + e.StackTrace);
                return null;
            }
        }

        /// <summary>
        /// Runs all four steps even after one fails, because each result is only ANDed into
        /// success. Every missing key or index is attempted, and the method returns false if any
        /// step failed.
        /// </summary>
        private static bool CreateTimezoneRequiredIndexes()
        {
            bool success = true;

            PrintDebugMessages("Creating Document_Version Primary Key - This may take a while.");
            if (!AddDocumentVersionPK()) success = false;

            PrintDebugMessages("Creating Document_Audit Primary Key Column - This may take a while.");
            if (!CreateDocumentAuditPkColumn()) success = false;

            PrintDebugMessages("Creating Case_History Primary Key - This may take a while.");
            if (!CreateCaseHistoryPK()) success = false;

            PrintDebugMessages("Creating Client_History Index - This may take a while.");
            if (!CreateClientHistoryIndex()) success = false;

            return success;
        }

        private static void PrintDebugMessages(string message)
        {
            if (CMSLogger.Logger.IsDebugEnabled)
            {
                CMSLogger.Logger.Debug(message);
            }
        }

        /// <summary>
        /// A missing DOCUMENT_VERSION table counts as success. If the table has no primary key,
        /// rows whose id is repeated are each given a fresh id, and then a primary key is added on
        /// id.
        /// </summary>
        private static bool AddDocumentVersionPK()
        {
            if (!SqlUtil.VerifyTableExists("DOCUMENT_VERSION"))
            {
                return true;
            }

            List<ArrayList> SQLUpdates = new List<ArrayList>();

            if (!SqlUtil.VerifyPrimaryKeyExists("DOCUMENT_VERSION"))
            {
                using (SqlConnection conn = ConnectionManager.GetInstance().MakeSqlConnection())
                {
                    try
                    {
                        conn.Open();

                        StringBuilder selectSql = new StringBuilder();
                        selectSql.AppendLine("SELECT id, document_id_fk, version, timestamp ");
                        selectSql.AppendLine("FROM Document_Version ");
                        selectSql.AppendLine("WHERE id IN( ");
                        selectSql.AppendLine("SELECT id ");
                        selectSql.AppendLine("FROM Document_Version ");
                        selectSql.AppendLine("GROUP BY id ");
                        // This returns every row of a duplicated id, not just the extras. If id 7
                        // appears on two rows, both rows are returned and both get new ids.
                        selectSql.AppendLine("HAVING COUNT(*) > 1)");

                        using (SqlCommand selectCommand = new SqlCommand(selectSql.ToString(), conn))
                        {
                            // All duplicates are read into memory first, because the same
                            // connection is reused for the updates and cannot run them while this
                            // reader is open.
                            SqlDataReader reader = selectCommand.ExecuteReader();

                            while (reader.Read())
                            {
                                ArrayList row = new ArrayList();
                                row.Add((Int32)reader["id"]);
                                row.Add((Int32)reader["document_id_fk"]);
                                row.Add((Int32)reader["version"]);
                                row.Add((decimal)reader["timestamp"]);
                                // The replacement id is drawn at read time and kept at index 4 of
                                // the row.
                                row.Add(UidGenerater.Instance.Next);

                                SQLUpdates.Add(row);
                            }

                            reader.Close();
                        }

                        try
                        {
                            foreach (ArrayList row in SQLUpdates)
                            {
                                using (SqlCommand updateCommand = new SqlCommand(null, conn))
                                {
                                    StringBuilder updateSql = new StringBuilder();
                                    updateSql.AppendLine("UPDATE Document_Version");
                                    updateSql.AppendLine("SET id=@uid");
                                    // Matching on id, document, version and timestamp targets one
                                    // specific row among those sharing the id.
                                    updateSql.AppendLine("WHERE id=@id AND ");
                                    updateSql.AppendLine("document_id_fk=@document_id_fk AND ");
                                    updateSql.AppendLine("version=@version AND ");
                                    updateSql.AppendLine("timestamp=@timestamp");

                                    updateCommand.CommandText = updateSql.ToString();

                                    updateCommand.Parameters.Add("@uid",              SqlDbType.Int    ).Value = row[4];
                                    updateCommand.Parameters.Add("@id",               SqlDbType.Int    ).Value = row[0];
                                    updateCommand.Parameters.Add("@document_id_fk",   SqlDbType.Int    ).Value = row[1];
                                    updateCommand.Parameters.Add("@version",          SqlDbType.Int    ).Value = row[2];
                                    updateCommand.Parameters.Add("@timestamp",        SqlDbType.Decimal).Value = row[3];

                                    int rowsAffected = updateCommand.ExecuteNonQuery();

                                    // Zero matches, or more than one (rows identical in all four
                                    // columns), throws. The catch below logs it and skips the
                                    // remaining updates.
                                    if (rowsAffected != 1)
                                    {
                                        string error = string.Format("Failed to set new id [{0}].  SQL Update command: [{1}]", row[4], updateSql);
                                        CMSLogger.Logger.Error(error);

                                        throw new CreateException(error);
                                    }
                                }
                            }
                        }
                        catch (Exception)
                        {
                            CMSLogger.Logger.Debug("Failed to update duplicates rows in table 'DOCUMENT_VERSION'");
                        }
                    }
                    catch (Exception)
                    {
                        CMSLogger.Logger.Debug("Failed to identify duplicates rows in table 'DOCUMENT_VERSION'");
                    }
                    finally
                    {
                        conn.Close();
                    }
                }

                // The key is still attempted after update failures. Only an exception from
                // AddPrimaryKey makes this method return false; its return value is not checked.
                try
                {
                    SqlUtil.AddPrimaryKey("DOCUMENT_VERSION", new string[] {"id"});
                }
                catch (Exception)
                {
                    CMSLogger.Logger.Debug("Failed to add primary key 'id' in table 'DOCUMENT_VERSION'");
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Creates index IX_DOCUMENT_ID_FK on DOCUMENT_AUDIT.document_id_fk when no index of that
        /// name is found.
        /// </summary>
        private static bool CreateDocumentAuditIndex()
        {
            if (!SqlUtil.VerifyIndexExists("IX_DOCUMENT_ID_FK"))
            {
                return SqlUtil.CreateIndex("DOCUMENT_AUDIT", "IX_DOCUMENT_ID_FK", "document_id_fk", SqlUtil.INDEX_TYPE.NON_CLUSTERED, false);
            }

            return true;
        }

        /// <summary>
        /// Adds a primary key on Case_History.id if the table has none, and returns AddPrimaryKey's
        /// result.
        /// </summary>
        private static bool CreateCaseHistoryPK()
        {
            if (!SqlUtil.VerifyPrimaryKeyExists("Case_History"))
            {
                return SqlUtil.AddPrimaryKey("Case_History", new string[] { "id" });
            }

            return true;
        }

        /// <summary>
        /// Creates the client-id index on CLIENT_HISTORY when an index with that name is not found.
        /// </summary>
        private static bool CreateClientHistoryIndex()
        {
            if (!SqlUtil.VerifyIndexExists("IX-CLIENT_HISTORY-CLIENTID-NC-NU"))
            {
                return SqlUtil.CreateIndex("CLIENT_HISTORY", "IX-CLIENT_HISTORY-CLIENTID-NC-NU", "clientid", SqlUtil.INDEX_TYPE.NON_CLUSTERED, false);
            }

            return true;
        }

        /// <summary>
        /// Ensures document_audit has an identity column auto_id that serves as its primary key. A
        /// missing table, or an auto_id column already present, counts as success. The column check
        /// and the ALTER share one connection, which is opened, closed, then opened again. Any
        /// error during the check returns false.
        /// </summary>
        private static bool CreateDocumentAuditPkColumn()
        {
            string column = "auto_id";
            string table = "document_audit"; 

            if (!SqlUtil.VerifyTableExists(table) || string.IsNullOrEmpty(table) || column == null)
            {
                return true;
            }

            string sqlCommand = "ALTER TABLE document_audit ADD auto_id INT NOT NULL IDENTITY";

            SqlConnection conn = ConnectionManager.GetInstance().MakeSqlConnection();

            if (conn == null)
            {
                CMSLogger.Logger.Warn("Unable to get an SQL connection. Unable to validate database");
                return false;
            }

            SqlDataReader reader = null;

            try
            {

                conn.Open();

                // sp_columns lists the table's columns, and each COLUMN_NAME is compared below.
                SqlCommand sqlColumnReader = new SqlCommand("sp_columns " + table, conn);

                reader = sqlColumnReader.ExecuteReader();

                while (reader.Read())
                {
                    // The comparison ignores case, so a column named "AUTO_ID" also counts as
                    // present.
                    if (column.ToLower().Equals((reader["COLUMN_NAME"] as string).ToLower()))
                    {
                        return true;
                    }
                }

            }
            catch (Exception)
            {
                return false;
            }
            finally
            {
                if (reader != null && !reader.IsClosed)
                {
                    reader.Close();
                }
                if (conn != null && conn.State == ConnectionState.Open)
                {
                    conn.Close();
                }
            }            

            bool success = true;

            // Uses the same connection that the finally block above closed; it is reopened inside
            // the try.
            SqlCommand command = new SqlCommand(sqlCommand, conn);

            try
            {
                conn.Open();

                // NOTE - The command timeout might need to be relaxed if this is an 
                //		  highly accessed column with a lot of table binding records
                int timeoutSeconds = CMSConfigurationSettings.GetConfigInt("cms.sql.altercommand.timeout.seconds", 6000);

                // This timeout applies only to the ALTER command, which can run long on a large
                // table.
                command.CommandTimeout = timeoutSeconds;

                // The start time is kept only for the debug log of elapsed time.
                DateTime timerStart = DateTimeUtil.CurrentLocalTime;

                command.ExecuteNonQuery();

                CMSLogger.Logger.Info("Column '" + column + "', has been added to table '" + table + "' with SQL command - " + command.CommandText);

                if (CMSLogger.Logger.IsDebugEnabled)
                {
                    CMSLogger.Logger.Debug("Adding the column auto_id to table document_audit took " + new TimeSpan(DateTimeUtil.CurrentLocalTime.Ticks - timerStart.Ticks) + " to complete.");
                }
            }
            catch (SqlException e)
            {
                CMSLogger.Logger.Error("Failed to add column '" + column + "' to table '" + table + "' with SQL command - " + command.CommandText, e);
                success = false;
            }
            finally
            {
                conn.Close();
            }

            // The primary key is added only when the column was created in this call.
            if (success)
            {
                success = SqlUtil.AddPrimaryKey("document_audit", new string[] {"auto_id"});
            }

            return success;
        }

        private static TimezoneOffsetUpdater _instance = new TimezoneOffsetUpdater();

        /// <summary>
        /// Each entry is "Table.column", the same form GetDataDrivenCaseDateColumns builds, and
        /// both lists go to UpdateColumns.
        /// </summary>
        static string [] databaseColumnsToUpdate = {
                                                       "booklet_audit.timestamp",
                                                       "CallLog.whencreated",
                                                       "Contact.modifydate",
                                                       "Contact.createdate",
                                                       "DDTimeSheet.startdate",
                                                       "DDTimeSheet.enddate",
                                                       "DiaryEntry.StartDate",
                                                       "DiaryEntry.EndDate",
                                                       "DiaryEntry.CreateDate",
                                                       "DiaryEntry.ModifyDate",
                                                       "Reminder.ReminderDate",
                                                       "Reminder.CreateDate",
                                                       "Reminder.ModifyDate",
                                                       "Cases.casedate",
                                                       "Dictation.created",
                                                       "Dictation_History.operationtimestamp",
                                                       "Document.created",
                                                       "Document.modified",
                                                       "Scan.created",
                                                       "FollowUp.duedate",
                                                       "InternalEmail.emaildate",
                                                       "Contact_History.operationtimestamp",
                                                       "Document_Version.timestamp",
                                                       "Document_Audit.timestamp",
                                                       "Case_History.operationtimestamp",
                                                       "Client_History.operationtimestamp",
                                                   };
	}
}

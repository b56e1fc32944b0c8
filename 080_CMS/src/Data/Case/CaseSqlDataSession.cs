/*
 * Stores case records in the cases table of a SQL Server database and reads them back as case
 * objects. Each write (create, update, soft delete, close, reopen, storage or undertaking change)
 * builds one parameterized command on a new connection, then opens, runs and closes it. On failure
 * it logs, closes the connection if it is still open, and rethrows. Most reads run a SELECT over
 * cases and pass the reader to MakeCases, which builds one GenericCaseInfo per row and takes each
 * model id from the data-driven model cache. GetStorageSize takes the storage width from the same
 * cache, while CreateCaseReport and the permanent-delete methods assemble SQL text from supplied
 * table and column names.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Text;

using CMS.Business.Case;
using CMS.Business.DataDriven;
using CMS.Business.DataDriven.Case;
using CMS.Business.User;
using CMS.Business.Util;
using CMS.DD.Case.Report.Shared;
using CMS.Util;

namespace CMS.Data.Case
{
    /// <summary>
    /// Has no instance fields, so each method works only through its arguments, the connection
    /// manager, SqlUtil, ExecutionSpace and the data-driven model cache.
    /// </summary>
    public class CaseSqlDataSession
        : ASqlDataTier,
        ICaseDataSession
    {
        private const string TABLE_NAME = "CASES";
        public static readonly int NAME_LENGTH = 250;

        //----------
        // Ctor
        //----------
        public CaseSqlDataSession() { }

        /// <summary>
        /// Returns an empty list, so this session hands the base data tier no table descriptors.
        /// </summary>
        protected override List<TableDescriptor> GetTableDescriptors()
        {
            var descriptions = new List<TableDescriptor>();
            return descriptions;
        }

        /// <summary>
        /// Builds one SELECT statement as text from the query description, runs it, and returns
        /// every row as a list of objects in column order. The statement has the form SELECT
        /// columns FROM table joins WHERE column operator value extra-clauses ORDER BY clause.
        /// Every part is appended exactly as supplied, so each must already be a complete SQL
        /// fragment with any quoting it needs.
        /// </summary>
        public ICaseReportQueryResult CreateCaseReport(ICaseReportDataQuery dataQuery)
        {
            ICaseReportQueryResult result = new CaseReportQueryResult();
            var sql = new StringBuilder();
            sql.Append("SELECT ");
            // Each column map becomes table.column, and entries are separated by commas with none
            // after the last.
            foreach (var column in dataQuery.ColumnNames)
            {
                // A joint column names several columns of one table and joins them with + into a
                // single output expression. For example, table C with Columns [First, Last]
                // produces C.First+C.Last.
                if (column is CaseReportDataTableJointColumnMap)
                {
                    var jointColumn = column as CaseReportDataTableJointColumnMap;
                    foreach (var columnName in jointColumn.Columns)
                    {
                        sql.Append(column.TableName);
                        sql.Append(".");
                        sql.Append(columnName);
                        // IndexOf returns the first equal entry, so this last-position test
                        // assumes the names in one joint column are distinct. For two columns,
                        // index 0 gets a + after it and index 1 does not.
                        if (jointColumn.Columns.IndexOf(columnName) != jointColumn.Columns.Count - 1)
                        {
                            sql.Append("+");
                        }
                    }
                }
                else
                {
                    sql.Append(column.TableName);
                    sql.Append(".");
                    sql.Append(column.ColumnName);
                }
                // The same first-match rule applies to the column maps themselves: a comma follows
                // each entry whose first index is not the final position.
                if (dataQuery.ColumnNames.IndexOf(column) != dataQuery.ColumnNames.Count - 1)
                {
                    sql.Append(",");
                }
            }
            sql.Append(" FROM ");
            sql.Append(dataQuery.TableName);
            // Each join appends " <JoinType> JOIN FromTable ON FromTable.FromColumn =
            // To.ToColumn", so the ON clause names the joined table first. JoinType is inserted as
            // text, for example LEFT or INNER.
            if (dataQuery.Joins.Count > 0)
            {
                foreach (var join in dataQuery.Joins)
                {
                    sql.Append(" ");
                    sql.Append(join.JoinType);
                    sql.Append(" JOIN ");
                    sql.Append(join.FromTable);
                    sql.Append(" ON ");
                    sql.Append(join.FromTable);
                    sql.Append(".");
                    sql.Append(join.FromColumn);
                    sql.Append(" = ");
                    sql.Append(join.To);
                    sql.Append(".");
                    sql.Append(join.ToColumn);
                }
            }
            // WHERE is always emitted. It combines the query column, the operator enum's
            // description text from EnumUtil.GetDescription, and only the first entry of
            // QueryValues. An empty QueryValues throws on indexing before any SQL runs.
            sql.Append(" WHERE ");
            sql.Append(dataQuery.QueryColumnName);
            sql.Append(EnumUtil.GetDescription(dataQuery.QueryParamOperator));
            sql.Append(dataQuery.QueryValues[0]);
            // Extra clauses are appended with no separator, so each must bring its own leading
            // space and connective such as " AND x=1".
            foreach (var clause in dataQuery.AdditionalWhereClauses)
            {
                sql.Append(clause);
            }
            // ORDER BY is always emitted, so OrderByClause must be non-empty for the statement to
            // be valid.
            sql.Append(" ORDER BY ");
            sql.Append(dataQuery.OrderByClause);
            // Gets its connection from MakeSqlConnection on the connection manager instance,
            // unlike the NewConnection property used by most other methods; the using block
            // disposes it.
            using (var conn = ConnectionManager.GetInstance().MakeSqlConnection())
            {
                conn.Open();
                using (var command = new SqlCommand(sql.ToString(), conn))
                {
                    // Rows come back in the order set by ORDER BY, and each becomes one list whose
                    // length is the reader's FieldCount.
                    var queryResults = command.ExecuteReader();
                    while (queryResults.Read())
                    {
                        var row = new List<object>();
                        for (int i = 0; i < queryResults.FieldCount; i++)
                        {
                            // FreeTextColumns maps a zero-based output position to a fixed value
                            // that replaces whatever the database returned there. For example,
                            // with {1: "N/A"} and a database row (5, "x", 7), the stored row is
                            // (5, "N/A", 7).
                            if (dataQuery.FreeTextColumns.ContainsKey(i))
                            {
                                row.Add(dataQuery.FreeTextColumns[i]);
                            }
                            else
                            {
                                row.Add(queryResults[i]);
                            }
                        }
                        result.Rows.Add(row);
                    }
                }
            }
            return result;
        }

        //----------
        // Creation
        //----------
        public ICaseInfo Create(ICaseInfo caseInfo, IUserInfo userInfo)
        {
            // Inserts a new row using the id already set on caseInfo, so the caller must assign
            // that id first, and returns the same object it was given. Any failure is logged with
            // the id and name, then rethrown.
            if (CMSLogger.Logger.IsDebugEnabled)
            {
                CMSLogger.Logger.DebugFormat("Creating the Case {0}:{1}:{2}:{3}", caseInfo.ID,
                    caseInfo.Name, caseInfo.Category, caseInfo.Instance);
            }
            using (ConnectionManager.NewConnection)
            {
                using (var command = new SqlCommand(null, ConnectionManager.NewConnection))
                {
                    // The deleted column is written as the literal 0, so every new case starts out
                    // not deleted. courtid is always set to -1, regardless of caseInfo.
                    command.CommandText = "INSERT INTO [cases] ([id], [clientid], [courtid], [name], [reference], [category], " +
                        "[instance], [closed], [casedate], [undertaking], [storage], [created], [modified], [deleted]) " +
                        "VALUES " +
                        "(@id, @clientid, @courtid, @name, @reference, @category, @instance, @closed, @casedate, @undertaking, @storage, @created, @modified, 0)";
                    
                    command.Parameters.Add("@id", SqlDbType.Int).Value = caseInfo.ID;
                    command.Parameters.Add("@clientid", SqlDbType.Int).Value = caseInfo.ClientId;
                    command.Parameters.Add("@courtid", SqlDbType.Int).Value = -1;
                    command.Parameters.Add("@name", SqlDbType.NVarChar, CaseSqlDataSession.NAME_LENGTH).Value = caseInfo.Name;
                    command.Parameters.Add("@reference", SqlDbType.NVarChar, 100).Value = caseInfo.Reference;
                    command.Parameters.Add("@category", SqlDbType.NVarChar, 250).Value = caseInfo.Category;
                    command.Parameters.Add("@instance", SqlDbType.NVarChar, 250).Value = caseInfo.Instance;
                    command.Parameters.Add("@closed", SqlDbType.Bit).Value = caseInfo.Closed;
                    // A case date earlier than DateTimeUtil.MIN_VALUE is replaced by that minimum.
                    // Any other date loses its time of day, so a case dated at 14:30 is stored at
                    // midnight of the same day.
                    command.Parameters.Add("@casedate", SqlDbType.DateTime).Value = caseInfo.CaseDate < DateTimeUtil.MIN_VALUE ? DateTimeUtil.MIN_VALUE : caseInfo.CaseDate.Date;
                    command.Parameters.Add("@undertaking", SqlDbType.Int).Value = (int)caseInfo.Undertaking;
                    // The storage parameter width comes from the CASE data-driven model, or 150
                    // when the model gives none; see GetStorageSize.
                    command.Parameters.Add("@storage", SqlDbType.NVarChar, GetStorageSize()).Value = caseInfo.Storage;
                    // Created and modified are stored as decimals produced by
                    // DateTimeUtil.ToDecimal; MakeCases turns them back into dates with
                    // DateTimeUtil.ToDateTime.
                    command.Parameters.Add("@created", SqlDbType.Decimal, 18).Value = DateTimeUtil.ToDecimal(caseInfo.CreatedDate);
                    command.Parameters.Add("@modified", SqlDbType.Decimal, 18).Value = DateTimeUtil.ToDecimal(caseInfo.ModifiedDate);


                    // Opening, running and closing all sit inside the try, so a failure at any of
                    // these steps takes the same log-and-rethrow path.
                    try
                    {
                        command.Connection.Open();
                        command.ExecuteNonQuery();
                        command.Connection.Close();

                        if (CMSLogger.Logger.IsDebugEnabled)
                        {
                            CMSLogger.Logger.DebugFormat("Case {0} successfully Created.", caseInfo.ID);
                        }
                        return caseInfo;
                    }
                    catch (Exception e)
                    {
                        CMSLogger.Logger.Error(string.Format("Creating the Case {0}:{1}", caseInfo.ID, caseInfo.Name), e);
                        // Closes the connection only if it is still open, and swallows any error
                        // from Close so that the original exception is the one that propagates.
                        if (command != null && command.Connection != null && command.Connection.State == ConnectionState.Open)
                        {
                            try { command.Connection.Close(); }
                            catch (Exception) {/* Fail silently on Close */}
                        }
                        // A bare throw rethrows the original exception with its stack trace
                        // intact.
                        throw;
                    }
                }
            }
        }

        /// <summary>
        /// Overwrites the editable columns of the row whose id is caseInfo.ID; undertaking,
        /// created, courtid and deleted keep their stored values. A null caseInfo is logged and
        /// ignored without an exception. An invalid ClientId is only logged, and the update still
        /// runs with that value. The ref parameter is never reassigned.
        /// </summary>
        public void Update(ref ICaseInfo caseInfo)
        {
            if (null == caseInfo) { CMSLogger.Logger.Error("Case cannot be null"); return; }
            if (caseInfo.ClientId == InfoBase.INVALID_ID)
            {
                CMSLogger.Logger.Error("caseInfo.Client.ID cannot be invalid");
            }

            if (CMSLogger.Logger.IsDebugEnabled)
            {
                CMSLogger.Logger.DebugFormat("Updating the Case {0}:{1}:{2}:{3}", caseInfo.ID,
                    caseInfo.Name, caseInfo.Category, caseInfo.Instance);
            }
            using (var conn = ConnectionManager.NewConnection)
            {
                using (var command = new SqlCommand(null, conn))
                {
                    // The number of affected rows is not checked, so an id with no matching row
                    // updates nothing and raises no error.
                    command.CommandText = "UPDATE [cases] SET [name]=@name, [reference]=@reference, [casedate]=@casedate, " +
                        "[clientid]=@clientid, [category]=@category, [instance]=@instance, [storage]=@storage, " +
                        "[modified]=@modified, [closed]=@closed WHERE [id]=@id";

                    command.Parameters.Add("@name", SqlDbType.NVarChar, CaseSqlDataSession.NAME_LENGTH).Value = caseInfo.Name;
                    command.Parameters.Add("@reference", SqlDbType.NVarChar, 100).Value = caseInfo.Reference;
                    var param = command.Parameters.Add("@casedate", SqlDbType.DateTime);
                    // Uses the same clamping as Create: dates below MIN_VALUE become MIN_VALUE,
                    // and any other date keeps only its date part.
                    param.Value = caseInfo.CaseDate < DateTimeUtil.MIN_VALUE ? DateTimeUtil.MIN_VALUE : caseInfo.CaseDate.Date;
                    command.Parameters.Add("@clientid", SqlDbType.Int).Value = caseInfo.ClientId;
                    command.Parameters.Add("@category", SqlDbType.NVarChar, 250).Value = caseInfo.Category;
                    command.Parameters.Add("@instance", SqlDbType.NVarChar, 250).Value = caseInfo.Instance;
                    command.Parameters.Add("@storage", SqlDbType.NVarChar, GetStorageSize()).Value = caseInfo.Storage;
                    command.Parameters.Add("@id", SqlDbType.Int).Value = caseInfo.ID;
                    // Only modified is refreshed from caseInfo; the stored created value is left
                    // alone.
                    command.Parameters.Add("@modified", SqlDbType.Decimal, 18).Value = DateTimeUtil.ToDecimal(caseInfo.ModifiedDate);
                    command.Parameters.Add("@closed", SqlDbType.Bit).Value = caseInfo.Closed;


                    try
                    {
                        command.Connection.Open();
                        command.ExecuteNonQuery();
                        command.Connection.Close();

                        if (CMSLogger.Logger.IsDebugEnabled)
                        {
                            CMSLogger.Logger.DebugFormat("Case {0} successfully Updated.", caseInfo.ID);
                        }
                    }
                    catch (Exception e)
                    {
                        CMSLogger.Logger.Error(string.Format("Updating the Case {0}", caseInfo.ID), e);
                        if (command != null && command.Connection != null && command.Connection.State == ConnectionState.Open)
                        {
                            try { command.Connection.Close(); }
                            catch (Exception) {/* Fail silently on Close */}
                        }
                        throw;
                    }
                }
            }
        }

        /// <summary>
        /// Soft delete: sets deleted to 1 and keeps the row. Afterwards FindByPrimaryKey returns
        /// the row only when includeDeleted is true, and FindCaseContactIDs can still list its id
        /// because it does not filter on deleted.
        /// </summary>
        public void Delete(int caseId)
        {
            if (CMSLogger.Logger.IsDebugEnabled)
            {
                CMSLogger.Logger.DebugFormat("Deleting the Case {0}", caseId);
            }
            using (var conn = ConnectionManager.NewConnection)
            {
                // Parameters are added inside the try, so a failure there is logged and rethrown
                // just like a database error.
                using (var command = new SqlCommand("UPDATE [cases] SET [deleted]=1 WHERE [id]=@id", conn))
                {
                    try
                    {
                        command.Parameters.Add("@id", SqlDbType.Int).Value = caseId;
                        command.Connection.Open();
                        command.ExecuteNonQuery();
                        command.Connection.Close();
                        
                        // This success message is written through Debug without the IsDebugEnabled
                        // check that guards the entry message.
                        CMSLogger.Logger.Debug("Case successfully Deleted.");
                    }
                    catch (Exception e)
                    {
                        CMSLogger.Logger.Error(string.Format("Deleting the Case {0}", caseId), e);
                        if (command != null && command.Connection != null && command.Connection.State == ConnectionState.Open)
                        {
                            try { command.Connection.Close(); }
                            catch (Exception) {/* Fail silently on Close */}
                        }
                        throw;
                    }
                }
            }
        }

        /// <summary>
        /// For each named table, blanks every text column of the case's rows instead of removing
        /// them, with one UPDATE per table on its own connection. Tables that have no text columns
        /// are skipped. A failure on one table is logged and rethrown, so later tables are not
        /// processed and earlier tables stay wiped. A table named cases, in any letter case, gets
        /// the fixed statement keyed on id.
        /// </summary>
        public void PermanentlyDeleteJalravelRows(int caseId, string[] tables)
        {
            foreach (var table in tables)
            {
                if (CMSLogger.Logger.IsDebugEnabled)
                    CMSLogger.Logger.DebugFormat("Permanently wiping text data for the Case {0} from Jalravel table {1}", 
                        caseId, table);

                // SqlUtil.GetTextColumnsFromTable supplies the columns that will be set to the
                // empty string; an empty result means there is nothing to wipe in this table.
                List<string> columns = SqlUtil.GetTextColumnsFromTable(table);
                if (columns.Count > 0)
                {
                    // Passing true for jalravel makes the WHERE clause match on the caseid column.
                    string updateStatement = CreateDeleteUpdateCommand(caseId, table, columns, true);

                    using (var conn = ConnectionManager.NewConnection)
                    {
                        using (var command = new SqlCommand(updateStatement, conn))
                        {
                            try
                            {
                                command.Connection.Open();
                                command.ExecuteNonQuery();
                                command.Connection.Close();

                                CMSLogger.Logger.Debug(string.Format(
                                    "Text data for case {0} successfully wiped from Jalravel {1} table.", caseId, table));
                            }
                            catch (Exception e)
                            {
                                CMSLogger.Logger.Error(string.Format(
                                    "Error try to wipe text data for the Case {0} from {1} table", caseId, table), e);
                                if (command != null && command.Connection != null && command.Connection.State == ConnectionState.Open)
                                {
                                    try { command.Connection.Close(); }
                                    catch (Exception) {/* Fail silently on Close */}
                                }
                                throw;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds UPDATE text that sets every listed column to the empty string for one case. If
        /// the table is not cases, the WHERE column is caseid when jalravel is true and matterid
        /// when it is false. For example, table notes, columns [body, title], caseId 7 and jalravel
        /// true give UPDATE [notes] SET [body]='', [title]='' WHERE [caseid]=7. caseId is formatted
        /// as a bare number.
        /// </summary>
        private string CreateDeleteUpdateCommand(long caseId, string table, List<string> columns, bool jalravel)
        {
            // The table name is lowercased before comparison, so CASES and Cases also take this
            // branch. This branch always blanks name, category, instance and storage by id,
            // ignoring both columns and jalravel.
            if(table.ToLower() == "cases") return string.Format("UPDATE [cases] SET [name]='', [category]='', [instance]='', [storage]='' WHERE [id]={0}", caseId);

            bool first = true;
            var sb = new StringBuilder("UPDATE [" + table + "] SET");
            foreach (var column in columns)
            {
                // The first flag leaves out the comma before the first assignment. An empty
                // columns list would leave the text ending at SET, which both callers avoid by
                // checking Count first.
                sb.Append(string.Format("{0} [{1}]=''", first?"":",", column));
                first = false;
            }
            if (jalravel) sb.Append(string.Format(" WHERE [caseid]={0}", caseId));
            else sb.Append(string.Format(" WHERE [matterid]={0}", caseId));
            return sb.ToString();
        }

        /// <summary>
        /// Looks up the EvlaLin case id linked to this case through ExecutionSpace, and when one
        /// exists, blanks the text columns of its Matter row in the database named by
        /// ExecutionSpace.AccountsDbConnectionString. A linked id of 0 ends the method without
        /// changes. The UPDATE text is built here but run by DeleteEvlaLinMatterInfo, so this
        /// method opens no connection itself.
        /// </summary>
        public void PermanentlyDeleteEvlaLinRows(int caseId)
        {
            if (CMSLogger.Logger.IsDebugEnabled)
                CMSLogger.Logger.DebugFormat("Retrieve EvlaLin case id for Jalravel Case {0}", caseId);

            ExecutionSpace es = new ExecutionSpace();
            long evlaLinCaseId = es.GetEvlaLinCaseId(caseId);
            if (evlaLinCaseId == 0) return;

            string table = "Matter";
            // Text columns are read through the accounts connection string, not through
            // ConnectionManager.
            List<string> columns = SqlUtil.GetTextColumnsFromTable(table, ExecutionSpace.AccountsDbConnectionString);
            if (columns.Count > 0)
            {
                // Passing false for jalravel makes the WHERE clause match matterid against the
                // linked EvlaLin id, not against caseId.
                string updateStatement = CreateDeleteUpdateCommand(evlaLinCaseId, table, columns, false);
                es.DeleteEvlaLinMatterInfo(evlaLinCaseId, updateStatement);
            }
        }

        /// <summary>
        /// Writes only the storage column for caseInfo.ID; the closed flag and all other columns
        /// are untouched. A null caseInfo is logged and ignored without an exception.
        /// </summary>
        public void UpdateClosedCase(ref ICaseInfo caseInfo)
        {
            if (null == caseInfo) { CMSLogger.Logger.Error("CaseInfo cannot be null"); return; }

            if (CMSLogger.Logger.IsDebugEnabled)
            {
                CMSLogger.Logger.DebugFormat("Updating the Closed Case {0}:{1}:{2}:{3}", caseInfo.ID,
                    caseInfo.Name, caseInfo.Category, caseInfo.Instance);
            }
            using (var conn = ConnectionManager.NewConnection)
            {
                using (var command = new SqlCommand("UPDATE [cases] SET [storage]=@storage WHERE [id]=@id", conn))
                {
                    command.Parameters.Add("@storage", SqlDbType.NVarChar, GetStorageSize()).Value = caseInfo.Storage;
                    command.Parameters.Add("@id", SqlDbType.Int).Value = caseInfo.ID;


                    try
                    {
                        command.Connection.Open();
                        command.ExecuteNonQuery();
                        command.Connection.Close();

                        if (CMSLogger.Logger.IsDebugEnabled)
                        {
                            CMSLogger.Logger.DebugFormat("Closed Case {0} successfully Updated.", caseInfo.ID);
                        }
                    }
                    catch (Exception e)
                    {
                        CMSLogger.Logger.Error(string.Format("Updating the Closed Case {0}", caseInfo.ID), e);
                        if (command != null && command.Connection != null && command.Connection.State == ConnectionState.Open)
                        {
                            try { command.Connection.Close(); }
                            catch (Exception) {/* Fail silently on Close */}
                        }
                        throw;
                    }
                }
            }
        }

        /// <summary>
        /// Stores the enum's integer value in the undertaking column. Returns true once the command
        /// has run, even if no row matched. It never returns false, because failures are rethrown.
        /// </summary>
        public bool UpdateUndertaking(int caseId, Undertakings undertaking)
        {
            if (CMSLogger.Logger.IsDebugEnabled)
            {
                CMSLogger.Logger.DebugFormat("Updating the Undertaking for Case {0} to {1}", caseId, undertaking);
            }
            using (var conn = ConnectionManager.NewConnection)
            {
                using (var command = new SqlCommand("UPDATE [cases] SET [undertaking]=@undertaking WHERE [id]=@id", conn))
                {
                    command.Parameters.Add("@undertaking", SqlDbType.Int, 150).Value = (int)undertaking;
                    command.Parameters.Add("@id", SqlDbType.Int).Value = caseId;


                    try
                    {
                        command.Connection.Open();
                        command.ExecuteNonQuery();
                        command.Connection.Close();

                        if (CMSLogger.Logger.IsDebugEnabled)
                        {
                            CMSLogger.Logger.DebugFormat("Undertaking for {0} successfully Updated.", caseId);
                        }
                        return true;
                    }
                    catch (Exception e)
                    {
                        CMSLogger.Logger.Error(string.Format("Updating Undetaking for Case {0}", caseId), e);
                        if (command != null && command.Connection != null && command.Connection.State == ConnectionState.Open)
                        {
                            try { command.Connection.Close(); }
                            catch (Exception) {/* Fail silently on Close */}
                        }
                        throw;
                    }
                }
            }
        }

        /// <summary>
        /// Returns the SQL width for the storage parameter, taken from the Storage attribute of the
        /// CASE data-driven model. Returns 150 when the model or the attribute is missing, or when
        /// SqlSize is null or empty. For example, SqlSize "500" gives 500.
        /// </summary>
        private int GetStorageSize()
        {
            var model = DDMdlCache.Instance.GetModelById(KnownDataDrivenEntities.CASE);

            if (model == null)
            {
                return 150;
            }

            var att = EntityUtil.GetAttribute("Storage", model, false);
            if (att == null ||
                String.IsNullOrEmpty( att.SqlSize))
            {
                return 150;
            }

            int size = 150;
            // If SqlSize is present but not an integer, TryParse sets size to 0 and overwrites the
            // initial 150, so the method returns 0; for example, "abc" gives 0.
            int.TryParse(att.SqlSize, out size);

            return size;
        }
        //-------------
        // Change State
        //-------------
        public void Close(int caseId, string storageLocation = "")
        {
            // Sets closed to 1 and replaces storage with storageLocation in one statement. Without
            // a location, storage becomes the empty string and any earlier value is lost.
            if (CMSLogger.Logger.IsDebugEnabled)
            {
                CMSLogger.Logger.DebugFormat("Closing the Case {0}", caseId);
            }
            using (var conn = ConnectionManager.NewConnection)
            {
                using (var command = new SqlCommand("UPDATE [cases] SET [closed]=1, [storage]=@storageLocation WHERE [id]=@id", conn))
                {
                    try
                    {
                        // No size is given here, so the parameter size is inferred from the
                        // storageLocation value.
                        command.Parameters.Add("@storageLocation", SqlDbType.NVarChar).Value = storageLocation;
                        command.Parameters.Add("@id", SqlDbType.Int).Value = caseId;
                        command.Connection.Open();
                        command.ExecuteNonQuery();
                        command.Connection.Close();

                        CMSLogger.Logger.Debug("Case successfully Closed.");
                    }
                    catch (Exception e)
                    {
                        CMSLogger.Logger.Error(string.Format("Closing the Case {0}", caseId), e);
                        if (command != null && command.Connection != null && command.Connection.State == ConnectionState.Open)
                        {
                            try { command.Connection.Close(); }
                            catch (Exception) {/* Fail silently on Close */}
                        }
                        throw;
                    }
                }
            }
        }

        /// <summary>
        /// Clears the closed flag only. Storage written by Close is kept, and the statement does
        /// not check deleted, so a soft-deleted case is reopened as well.
        /// </summary>
        public void Reopen(int caseId)
        {
            if (CMSLogger.Logger.IsDebugEnabled)
            {
                CMSLogger.Logger.DebugFormat("Reopening the Case {0}", caseId);
            }
            using (var conn = ConnectionManager.NewConnection)
            {
                using (var command = new SqlCommand("UPDATE [cases] SET [closed]=0 WHERE [id]=@id", conn))
                {
                    try
                    {
                        command.Parameters.Add("@id", SqlDbType.Int).Value = caseId;
                        command.Connection.Open();
                        command.ExecuteNonQuery();
                        command.Connection.Close();

                        CMSLogger.Logger.Debug("Case successfully Reopened.");
                    }
                    catch (Exception e)
                    {
                        CMSLogger.Logger.Error(string.Format("Reopening the Case {0}", caseId), e);
                        if (command != null && command.Connection != null && command.Connection.State == ConnectionState.Open)
                        {
                            try { command.Connection.Close(); }
                            catch (Exception) {/* Fail silently on Close */}
                        }
                        throw;
                    }
                }
            }
        }

        //-----------
        // Fetch
        //-----------
        public int GetCaseCount(int clientId)
        {
            // Counts the client's cases that are neither closed nor deleted. The result line is
            // logged through Debug without the IsDebugEnabled check.
            if (CMSLogger.Logger.IsDebugEnabled)
            {
                CMSLogger.Logger.DebugFormat("Get Case Count for {0}", clientId);
            }
            using (var conn = ConnectionManager.NewConnection)
            {
                using (var command = new SqlCommand("SELECT COUNT(*) FROM [cases] WHERE [clientid]=@clientid AND [cases].[closed]=0 AND [cases].[deleted]=0", conn))
                {
                    try
                    {
                        command.Parameters.Add("@clientid", SqlDbType.Int).Value = clientId;
                        command.Connection.Open();
                        var reader = command.ExecuteReader();
                        // COUNT(*) returns a single row, so the fallback of 0 applies only if Read
                        // finds no row. Convert.ToInt32 unboxes whatever numeric value the driver
                        // returns.
                        var count = reader.Read() ? Convert.ToInt32(reader.GetValue(0)) : 0;
                        reader.Close();
                        command.Connection.Close();

                        CMSLogger.Logger.Debug(string.Format("{0} Active Cases found for {1}", count, clientId));
                        return count;
                    }
                    catch (Exception e)
                    {
                        CMSLogger.Logger.Error(string.Format("Getting Case count for {0}", clientId), e);
                        if (command != null && command.Connection != null && command.Connection.State == ConnectionState.Open)
                        {
                            try { command.Connection.Close(); }
                            catch (Exception) {/* Fail silently on Close */}
                        }
                        throw;
                    }
                }
            }
        }

        /// <summary>
        /// Returns the case with this id, or null when no row matches. Deleted rows count only when
        /// includeDeleted is true, and closed cases are returned either way. The first object built
        /// by MakeCases is returned through an as cast to CaseInfo, so an object that is not a
        /// CaseInfo also comes back as null.
        /// </summary>
        public CaseInfo FindByPrimaryKey(int caseId, bool includeDeleted = false)
        {
            if (CMSLogger.Logger.IsDebugEnabled)
            {
                CMSLogger.Logger.DebugFormat("Finding for {0}", caseId);
            }
            using (var conn = ConnectionManager.NewConnection)
            {
                // The command is created without a connection so that the deleted filter can be
                // appended to its text first. The connection is attached before the using block
                // begins.
                var command = new SqlCommand("SELECT * FROM [cases] WHERE [cases].[id]=@id");
                if(!includeDeleted) command.CommandText += " AND [cases].[deleted]=0";
                command.Connection = conn;
                using (command)
                {
                    try
                    {
                        command.Parameters.Add("@id", SqlDbType.Int).Value = caseId;
                        command.Connection.Open();
                        var reader = command.ExecuteReader();
                        var cases = MakeCases(reader);
                        reader.Close();
                        command.Connection.Close();

                        if (cases.Count == 0)
                        {
                            CMSLogger.Logger.WarnFormat("No Case Details found for Case {0}", caseId);
                            return null;
                        }
                        return cases[0] as CaseInfo;
                    }
                    catch (Exception e)
                    {
                        CMSLogger.Logger.Error(string.Format("Finding {0}", caseId), e);
                        if (command != null && command.Connection != null && command.Connection.State == ConnectionState.Open)
                        {
                            try { command.Connection.Close(); }
                            catch (Exception) {/* Fail silently on Close */}
                        }
                        throw;
                    }
                }
            }
        }

        /// <summary>
        /// Returns the client's cases that are neither closed nor deleted, as an ArrayList of
        /// GenericCaseInfo from MakeCases; a client with no such cases gives an empty list.
        /// </summary>
        public ArrayList FindByClientID(int clientId)
        {
            if (CMSLogger.Logger.IsDebugEnabled)
            {
                CMSLogger.Logger.DebugFormat("Finding for Client {0}", clientId);
            }
            using (var conn = ConnectionManager.NewConnection)
            {
                using (var command = new SqlCommand("SELECT * FROM [cases] WHERE [clientid]=@clientid AND [cases].[closed]=0 AND [cases].[deleted]=0", conn))
                {
                    try
                    {
                        command.Parameters.Add("@clientid", SqlDbType.Int).Value = clientId;
                        command.Connection.Open();
                        var reader = command.ExecuteReader();
                        var cases = MakeCases(reader);
                        reader.Close();
                        command.Connection.Close();

                        return cases;
                    }
                    catch (Exception e)
                    {
                        CMSLogger.Logger.Error(string.Format("Finding for Client {0}", clientId), e);
                        if (command != null && command.Connection != null && command.Connection.State == ConnectionState.Open)
                        {
                            try { command.Connection.Close(); }
                            catch (Exception) {/* Fail silently on Close */}
                        }
                        throw;
                    }
                }
            }
        }

        /// <summary>
        /// Substring search: name is wrapped as %name% for LIKE, so "mit" matches "Smithson", with
        /// case sensitivity set by the column collation. A % or _ inside name acts as a wildcard.
        /// The NAME_LENGTH limit applies after the two % signs are added. Only cases that are
        /// neither closed nor deleted are returned.
        /// </summary>
        public ArrayList FindByName(string name)
        {
            if (CMSLogger.Logger.IsDebugEnabled)
            {
                CMSLogger.Logger.DebugFormat("Finding by name '{0}'", name);
            }
            using (var conn = ConnectionManager.NewConnection)
            {
                using (var command = new SqlCommand("SELECT * FROM [cases] WHERE [cases].[name] like @name AND [cases].[closed]=0 AND [cases].[deleted]=0", conn))
                {
                    try
                    {
                        command.Parameters.Add("@name", SqlDbType.NVarChar, CaseSqlDataSession.NAME_LENGTH).Value = string.Format("%{0}%", name);
                        command.Connection.Open();
                        var reader = command.ExecuteReader();
                        var cases = MakeCases(reader);
                        reader.Close();
                        command.Connection.Close();

                        return cases;
                    }
                    catch (Exception e)
                    {
                        CMSLogger.Logger.Error(string.Format("Finding by name {0}", name), e);
                        if (command != null && command.Connection != null && command.Connection.State == ConnectionState.Open)
                        {
                            try { command.Connection.Close(); }
                            catch (Exception) {/* Fail silently on Close */}
                        }
                        throw;
                    }
                }
            }
        }

        /// <summary>
        /// Returns every case that is neither closed nor deleted; closed and deleted rows are
        /// excluded.
        /// </summary>
        public ArrayList FindAll()
        {
            if (CMSLogger.Logger.IsDebugEnabled)
            {
                CMSLogger.Logger.DebugFormat("Finding All");
            }
            using (var conn = ConnectionManager.NewConnection)
            {
                using (var command = new SqlCommand("SELECT * FROM [cases] WHERE [cases].[closed]=0 AND [cases].[deleted]=0", conn))
                {
                    try
                    {
                        command.Connection.Open();
                        var reader = command.ExecuteReader();
                        var cases = MakeCases(reader);
                        reader.Close();
                        command.Connection.Close();

                        return cases;
                    }
                    catch (Exception e)
                    {
                        CMSLogger.Logger.Error("Finding All", e);
                        if (command != null && command.Connection != null && command.Connection.State == ConnectionState.Open)
                        {
                            try { command.Connection.Close(); }
                            catch (Exception) {/* Fail silently on Close */}
                        }
                        throw;
                    }
                }
            }
        }

        /// <summary>
        /// Selects cases that are neither closed nor deleted and whose casedate is on or before
        /// beforeDate. Each one is reduced to a descriptor of model id, id, client id, name,
        /// reference and closed flag. Stored dates carry no time of day, so a beforeDate at noon
        /// includes cases dated that same day.
        /// </summary>
        public List<ICaseInfoDescriptor> FindCasesBefore(DateTime beforeDate)
        {
            if (CMSLogger.Logger.IsDebugEnabled)
            {
                CMSLogger.Logger.DebugFormat("Finding Cases before {0}", beforeDate);
            }
            using (var conn = ConnectionManager.NewConnection)
            {
                using (var command = new SqlCommand("SELECT * FROM [cases] WHERE [casedate]<=@casedate AND [cases].[closed]=0 AND [cases].[deleted]=0", conn))
                {
                    try
                    {
                        command.Parameters.Add("@casedate", SqlDbType.DateTime).Value = beforeDate;
                        command.Connection.Open();
                        var reader = command.ExecuteReader();
                        var cases = MakeCases(reader);
                        reader.Close();
                        command.Connection.Close();

                        List<ICaseInfoDescriptor> casesToBeClosed = new List<ICaseInfoDescriptor>();
                        foreach (ICaseInfo c in cases)
                        {
                            casesToBeClosed.Add(new CaseInfoDescriptor
                                (c.ModelId, c.ID, c.ClientId, c.Name, c.Reference, c.Closed));
                        }
                        return casesToBeClosed;
                    }
                    catch (Exception e)
                    {
                        CMSLogger.Logger.Error(string.Format("Finding Cases before {0}", beforeDate), e);
                        if (command != null && command.Connection != null && command.Connection.State == ConnectionState.Open)
                        {
                            try { command.Connection.Close(); }
                            catch (Exception) {/* Fail silently on Close */}
                        }
                        throw;
                    }
                }
            }
        }

        /// <summary>
        /// Returns the ids of non-deleted cases that have a Created entry in case_history with a
        /// timestamp strictly after afterDate, comparing the decimal form from
        /// DateTimeUtil.ToDecimal. Closed cases are included. A case with several matching history
        /// rows appears once per row.
        /// </summary>
        public ArrayList FindCaseIDsAfter(DateTime afterDate)
        {
            if (CMSLogger.Logger.IsDebugEnabled)
            {
                CMSLogger.Logger.DebugFormat("Finding Cases after {0}", afterDate);
            }
            using (var conn = ConnectionManager.NewConnection)
            {
                using (var command = new SqlCommand("SELECT caseid FROM [case_history] INNER JOIN [cases] ON [case_history].[caseid]=[cases].[id] WHERE [case_history].[operationtype]='Created' AND [case_history].[operationtimestamp]>@timestamp AND [cases].[deleted]=0", conn))
                {
                    try
                    {
                        command.Parameters.Add("@timestamp", SqlDbType.Decimal).Value = DateTimeUtil.ToDecimal(afterDate);
                        // Precision 18 and scale 0 send the timestamp as a whole number of up to
                        // 18 digits.
                        command.Parameters[0].Precision = 18; command.Parameters[0].Scale = 0;
                        command.Connection.Open();
                        var reader = command.ExecuteReader();
                        var lst = new ArrayList();
                        while (reader.Read())
                        {
                            lst.Add(reader["caseid"]);
                        }
                        reader.Close();
                        command.Connection.Close();

                        return lst;
                    }
                    catch (Exception e)
                    {
                        CMSLogger.Logger.Error(string.Format("Finding Cases after {0}", afterDate), e);
                        if (command != null && command.Connection != null && command.Connection.State == ConnectionState.Open)
                        {
                            try { command.Connection.Close(); }
                            catch (Exception) {/* Fail silently on Close */}
                        }
                        throw;
                    }
                }
            }
        }

        /// <summary>
        /// Returns the ids of cases listed in case_contact, with no filter on closed or deleted.
        /// Each case appears at most once, because the outer query reads cases rather than
        /// case_contact.
        /// </summary>
        public ArrayList FindCaseContactIDs()
        {
            if (CMSLogger.Logger.IsDebugEnabled)
            {
                CMSLogger.Logger.Debug("Finding Case Contact IDs");
            }
            using (var conn = ConnectionManager.NewConnection)
            {
                using (var command = new SqlCommand("SELECT [id] FROM [cases] WHERE [id] IN (SELECT [caseid] FROM [case_contact])", conn))
                {
                    try
                    {
                        command.Connection.Open();
                        var reader = command.ExecuteReader();
                        var lst = new ArrayList();
                        while (reader.Read())
                        {
                            lst.Add(reader["id"]);
                        }
                        reader.Close();
                        command.Connection.Close();

                        return lst;
                    }
                    catch (Exception e)
                    {
                        CMSLogger.Logger.Error("Finding Cases with Contacts", e);
                        if (command != null && command.Connection != null && command.Connection.State == ConnectionState.Open)
                        {
                            try { command.Connection.Close(); }
                            catch (Exception) {/* Fail silently on Close */}
                        }
                        throw;
                    }
                }
            }
        }

        /// <summary>
        /// Returns a descriptor for a non-deleted case with this reference, or null when none
        /// exists; closed cases are included. top(1) has no ORDER BY, so the server picks which of
        /// several matches is returned. A null reference is searched as the empty string. The
        /// descriptor's model id is empty, and its reference is the argument rather than the stored
        /// value.
        /// </summary>
        public ICaseInfoDescriptor GetCaseByReference(string reference)
        {
            string sql =
                "SELECT top(1) [ID], [CLIENTID], [NAME], [CLOSED] FROM [CASES] WHERE [reference]=@reference AND [deleted]=0";

            // Opens a connection from MakeSqlConnection before creating the command. There is no
            // try/catch here, so errors reach the caller without being logged.
            using (var conn = ConnectionManager.GetInstance().MakeSqlConnection())
            {
                conn.Open();

                using (var cmd = new SqlCommand(sql, conn))
                {
                    cmd.Parameters.Add("@reference", SqlDbType.NVarChar, 100).Value = reference ?? string.Empty;
                    var reader = cmd.ExecuteReader();
                    CaseInfoDescriptor result = null;

                    if (reader.Read())
                    {
                        result = new CaseInfoDescriptor("", (int)reader["ID"], (int)reader["CLIENTID"], 
                            (string)reader["NAME"], reference, (bool)reader["CLOSED"]);
                    }
                    reader.Close();

                    return result;
                }
            }
        }

        /// <summary>
        /// Reads every remaining row of reader into a GenericCaseInfo and returns them in read
        /// order; the caller still owns the reader and closes it. Columns are read by name and cast
        /// directly, so the reader must return the cases columns, as SELECT * does. A NULL name,
        /// reference or storage fails its string cast.
        /// </summary>
        public static ArrayList MakeCases(SqlDataReader reader)
        {
            var start = DateTimeUtil.CurrentUtcTime.Ticks;
            var lst = new ArrayList();
            while (reader.Read())
            {
                var id = (int)reader["id"];
                var clientid = (int)reader["clientid"];
                // The as cast turns a NULL category or instance into null instead of throwing.
                var category = reader["category"] as string;
                var instance = reader["instance"] as string;
                // The model is found by the row's category and instance; when none matches,
                // GenericCaseInfo.MODEL_ID is used as the model id.
                var dataDrivenModel = DDMdlCache.Instance.GetModelByCategoryAndInstance(category, instance);
                var modelId = dataDrivenModel == null ? GenericCaseInfo.MODEL_ID : dataDrivenModel.ID;
                var details = new GenericCaseInfo(id, clientid, (string)reader["name"],
                    (string)reader["reference"], DateTimeUtil.AsUtcDt((DateTime)reader["casedate"]), category,
                    instance, modelId);
                details.Undertaking = (Undertakings)reader["undertaking"];
                details.Closed = (bool)reader["closed"];
                details.Storage = (string)reader["storage"];
                // Created and modified are stored as decimals; ToDateTime converts each back to a
                // date, and AsUtcDt marks it as UTC, as it does for casedate.
                details.CreatedDate = DateTimeUtil.AsUtcDt(DateTimeUtil.ToDateTime((decimal)reader["created"]));
                details.ModifiedDate = DateTimeUtil.AsUtcDt(DateTimeUtil.ToDateTime((decimal)reader["modified"]));

                lst.Add(details);
            }
            // The time spent converting is measured in ticks from start and logged only when debug
            // logging is enabled.
            if (CMSLogger.Logger.IsDebugEnabled)
            {
                var sb = new StringBuilder();
                sb.Append("MakeCases:Converted ");
                sb.Append(lst.Count);
                sb.Append(" objects in ");
                sb.Append(new TimeSpan(DateTimeUtil.CurrentUtcTime.Ticks - start).ToString());
                CMSLogger.Logger.Debug(sb.ToString());
            }
            return lst;
        }

        /// <summary>
        /// Runs after the base upgrade and returns false, making no changes, if that upgrade fails.
        /// When the cases table exists, it widens instance and category to NVarChar(250) if either
        /// is shorter. It adds a non-null deleted bit column with default 0 if that column is
        /// missing, so existing rows read as not deleted. Each step checks first, so a second run
        /// changes nothing.
        /// </summary>
        protected override bool PerformDbUpgrade()
        {
            const string CASES_TABLE_NAME = "cases";
            const string INSTANCE_COLUMN_NAME = "instance";
            const string CATEGORY_COLUMN_NAME = "category";
            const string DELETED_COLUMN_NAME = "deleted";

            if (!base.PerformDbUpgrade())
            {
                return false;
            }

            using (var conn = ConnectionManager.NewConnection)
            {
                conn.Open();
                // A missing cases table is left alone, and the method still returns true.
                if (SqlUtil.VerifyTableExists(CASES_TABLE_NAME))
                {
                    if (SqlUtil.VerifyColumnExists(CASES_TABLE_NAME, INSTANCE_COLUMN_NAME)
                        && SqlUtil.ColumnLength(CASES_TABLE_NAME, INSTANCE_COLUMN_NAME) < 250)
                    {
                        using (var command = new SqlCommand("alter table [cases] alter column [instance] [NVarChar](250)", conn))
                        {
                            command.ExecuteNonQuery();
                        }
                    }
                    if (SqlUtil.VerifyColumnExists(CASES_TABLE_NAME, CATEGORY_COLUMN_NAME)
                        && SqlUtil.ColumnLength(CASES_TABLE_NAME, CATEGORY_COLUMN_NAME) < 250)
                    {
                        using (var command = new SqlCommand("alter table [cases] alter column [category] [NVarChar](250)", conn))
                        {
                            command.ExecuteNonQuery();
                        }
                    }
                    if (!SqlUtil.VerifyColumnExists(CASES_TABLE_NAME, DELETED_COLUMN_NAME))
                    {
                        using (var command = new SqlCommand("ALTER TABLE [cases] ADD [deleted] bit not null default(0)", conn))
                        {
                            command.ExecuteNonQuery();
                        }
                    }
                }
            }
            return true;
        }

        //-----------
        // Fetch
        //-----------
        public ArrayList FindAllCasesForModels(List<IDataDrivenCaseModel> modelList)
        {
            // Runs one query per model and gathers the cases whose category and instance equal the
            // model's and that are neither closed nor deleted. A null category or instance on a
            // model is matched as the empty string. If two models share category and instance,
            // their cases are added twice.
            if (CMSLogger.Logger.IsDebugEnabled)
            {
                CMSLogger.Logger.DebugFormat("Finding Cases for Models");
            }
            using (var conn = ConnectionManager.NewConnection)
            {
                ArrayList cases = new ArrayList();
                foreach (var model in modelList)
                {
                    using (var command = new SqlCommand("SELECT * FROM [cases] WHERE [cases].[category]=@category" +
                        " AND [cases].[instance]=@instance" +
                        " AND [cases].[deleted] = 0" +
                        " AND [cases].[closed] = 0", conn))
                    {
                        command.Parameters.Add("@category", SqlDbType.NVarChar, 250).Value = model.Category ?? string.Empty;
                        command.Parameters.Add("@instance", SqlDbType.NVarChar, 250).Value = model.Instance ?? string.Empty;
                        try
                        {
                            // The shared connection is opened for each model and closed once its
                            // rows are read, so the next iteration can open it again.
                            command.Connection.Open();
                            var reader = command.ExecuteReader();
                            cases.AddRange(MakeCases(reader));
                            reader.Close();
                            command.Connection.Close();
                        }
                        catch (Exception e)
                        {
                            CMSLogger.Logger.Error("Finding All", e);
                            // If Close itself throws during failure handling, the method returns
                            // the cases gathered so far instead of rethrowing. Otherwise the error
                            // is rethrown and the partial results are discarded.
                            if (command != null && command.Connection != null && command.Connection.State == ConnectionState.Open)
                            {
                                try { command.Connection.Close(); }
                                catch (Exception)
                                {
                                    /* Fail silently on Close */
                                    return cases;
                                }
                            }
                            throw;
                        }
                    }
                }
                return cases;
            }
        }
    }
}

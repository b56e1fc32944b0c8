/*
 * Reads, writes and deletes rows of the SQL Server case_history table and maps them to
 * CaseHistoryInfo objects. Creating an instance first checks the table's schema and upgrades it in
 * place. It adds a casenoteex column and copies casenote into it, adds an id column and fills it
 * from UidGenerater, then makes sure a primary key on id and a non-clustered index on caseid
 * exist. Apart from FindByHistoryIds with an empty list, each data method takes its own connection
 * from ConnectionManager, runs one statement and closes it. The finders hand their open reader to
 * MakeCaseHistory, which builds the objects and looks up each row's user through UserDataSession.
 */
namespace CMS.Data.Case
{
    using CMS.Business;
    using CMS.Business.Case;
    using CMS.Business.DataDriven;
    using CMS.Business.DataDriven.Case;
    using CMS.Business.Exceptions;
    using CMS.Business.User;
    using CMS.Business.Util;
    using CMS.Data.User;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.SqlClient;
    using System.Text;

    /// <summary>
    /// CaseHistorySqlDataSession
    /// </summary>
    /// <remarks>
    /// Level(1) Low level client data session to read, write, modify and remove
    /// data from the CMS Database.
    /// </remarks>
    public class CaseHistorySqlDataSession : ICaseHistoryDataSession
    {
        /// <summary>
        /// Name of the non-clustered index on case_history.caseid. ValidateDatabase checks for an
        /// index with this name and creates it if none is found, so renaming it makes the next
        /// start build a second index under the new name.
        /// </summary>
        internal const string CASEID_INDEX_NAME = "IX-CASE_HISTORY-CASEID-NC-NU";

        /// <summary>
        /// Creates a new instance of the <see cref="CaseHistorySqlDataSession"/> class.
        /// </summary>
        public CaseHistorySqlDataSession()
        {
            // Schema validation runs on every construction. A false result is only logged and the
            // instance is still returned usable. An exception thrown outside ValidateDatabase's
            // try blocks, such as from opening the connection, adding casenoteex or creating the
            // index, propagates out of this constructor.
            if (!ValidateDatabase())
            {
                CMSLogger.Logger.Error("The database is out of sync and connection be automatically upgraded.");
            }
        }

        /// <summary>
        /// This method validates that the database is in line with the compiled code built.
        /// </summary>
        private bool ValidateDatabase()
        {
            // Find a connection to use
            using (var _connection = ConnectionManager.NewConnection)
            {
                _connection.Open();
                // Only whether a row comes back matters. Any sysobjects entry named case_history
                // counts as the table being present, whatever its type.
                var _command = new SqlCommand("SELECT * FROM sysobjects WHERE name='case_history'", _connection);
                var _reader = _command.ExecuteReader();
                // A single Read is enough to know whether at least one row matched. The reader is
                // closed right after because, by default, SqlClient lets a connection run only one
                // open reader, and further commands on this connection follow.
                var _exists = _reader.Read();

                _reader.Close();

                // Check to see if the table exists, if it doesn't another server must be using this database.
                if (!_exists)
                {
                    // When the table is missing, the method stops here with false. Nothing is
                    // created, and the constructor only logs the result.
                    _connection.Close();
                    return false;
                }

                // Get all the columns
                _command = new SqlCommand("sp_columns case_history", _connection);
                // sp_columns returns one row per column of the table, and result ordinal 3 is
                // COLUMN_NAME in its standard result set.
                _reader = _command.ExecuteReader();
                ArrayList _columns = new ArrayList();
                while (_reader.Read())
                {
                    // Names are lowercased here, so the later exact comparison with "id" matches
                    // whatever casing the column was created with, for example "ID" becomes "id".
                    _columns.Add(_reader.GetString(3).ToLower());
                }
                _reader.Close();

                // Both flags are set in one pass over the names, and the loop stops early once
                // both are found.
                var _casenoteFound = false;
                var _casenoteexFound = false;
                foreach (string _columnName in _columns)
                {
                    if (string.Compare(_columnName, "casenote", true) == 0)
                    {
                        _casenoteFound = true;
                    }

                    if (string.Compare(_columnName, "casenoteex", true) == 0)
                    {
                        _casenoteexFound = true;
                    }

                    if (_casenoteFound && _casenoteexFound)
                    {
                        break;
                    }
                }

                // When casenoteex is absent, it is added as NVARCHAR(max), so every existing row
                // gets NULL in it. Old note text is then copied only if a casenote column exists.
                // Adding must come before the copy, or the UPDATE would reference an unknown
                // column.
                if (!_casenoteexFound)
                {
                    var _command2 = new SqlCommand(null, _connection);
                    _command2.CommandText = "alter table [case_history] add [casenoteex] [NVarChar](max)";
                    _command2.ExecuteNonQuery();

                    if (_casenoteFound)
                    {
                        // Copies every row's old note into the new column in a single statement.
                        // Create, Update and MakeCaseHistory only use casenoteex, so this keeps
                        // earlier notes visible.
                        _command2.CommandText = "update [case_history] set [casenoteex]=[casenote]";
                        _command2.ExecuteNonQuery();
                    }
                }

                // Do we need to update?
                var _update = false;
                // _update ends up true when an id column already exists, so true here means the id
                // upgrade below is skipped.
                foreach (string _columnName in _columns)
                {
                    if (_columnName == "id")
                    {
                        _update = true;
                        break;
                    }
                }

                if (!_update)
                {
                    try
                    {
                        // Add the column
                        var _command2 = new SqlCommand("ALTER TABLE [case_history] ADD [id] int NOT NULL DEFAULT('-1')", _connection);
                        // Adding a NOT NULL column with a default makes SQL Server fill every
                        // existing row with -1. Each row then holds a value until the loop below
                        // replaces it.
                        _command2.ExecuteNonQuery();

                        // Update all the rows
                        var _command3 = new SqlCommand("SELECT * FROM [case_history]", _connection);
                        // All rows are buffered in memory first. The reader has to be closed
                        // before the per-row UPDATE commands can run on the same connection.
                        var _rows = new ArrayList();
                        var _reader2 = _command3.ExecuteReader();
                        while (_reader2.Read())
                        {
                            // Each row gets a fresh id from UidGenerater. The other four values
                            // are kept only to find the row again. The element order must match
                            // the parameter order used at the SET and WHERE below (id,
                            // operationtype, caseid, userid, operationtimestamp).
                            _rows.Add(new object[] { UidGenerater.Instance.Next, _reader2["operationtype"], _reader2["caseid"], _reader2["userid"], _reader2["operationtimestamp"] });
                        }
                        _reader2.Close();
                        var _command4 = new SqlCommand(null, _connection);
                        // A row is located by the combination of operationtype, caseid, userid and
                        // timestamp. If two rows share all four, each pass updates both, so they
                        // end up with the same id, namely the last one generated for them.
                        _command4.CommandText = "UPDATE [case_history] SET [id]=@id WHERE [operationtype]=@operationtype AND [caseid]=@caseid AND [userid]=@userid AND [operationtimestamp]=@operationtimestamp";
                        // The parameters are created once with placeholder values that fix their
                        // types and sizes. The loop only swaps values by position, so adding or
                        // reordering a parameter changes which array element fills it.
                        _command4.Parameters.Add("@id", SqlDbType.Int).Value = InfoBase.INVALID_ID;
                        _command4.Parameters.Add("@operationtype", SqlDbType.NVarChar, 50).Value = string.Empty;
                        _command4.Parameters.Add("@caseid", SqlDbType.Int).Value = CaseInfo.INVALID_CASE_ID;
                        _command4.Parameters.Add("@userid", SqlDbType.Int).Value = -1;
                        _command4.Parameters.Add("@operationtimestamp", SqlDbType.Decimal, 18).Value = decimal.Zero;
                        // Runs one UPDATE round trip per existing row. For a table of n rows, that
                        // is n statements during construction.
                        foreach (object[] _row in _rows)
                        {
                            _command4.Parameters[0].Value = _row[0];
                            _command4.Parameters[1].Value = _row[1];
                            _command4.Parameters[2].Value = _row[2];
                            _command4.Parameters[3].Value = _row[3];
                            _command4.Parameters[4].Value = _row[4];
                            _command4.ExecuteNonQuery();
                        }
                    }
                    catch (Exception _ex)
                    {
                        // Any failure in the id upgrade is logged and ends validation with false.
                        // No transaction wraps these steps, so the id column may already exist
                        // with only some rows renumbered.
                        CMSLogger.Logger.Error("ERROR While attempting to upgrade the Case History Table.", _ex);
                        _connection.Close();
                        return false;
                    }
                }

                // The connection is closed before the key and index steps. Those SqlUtil calls
                // take only table, index and column names, not this connection.
                _connection.Close();
                try
                {
                    // The primary key on id is added only when the table has none. A failure while
                    // checking or adding it is logged and returns false.
                    if (!SqlUtil.VerifyPrimaryKeyExists("Case_History"))
                    {
                        SqlUtil.AddPrimaryKey("Case_History", new string[] { "id" });
                    }
                }
                catch (Exception _muddy)
                {
                    CMSLogger.Logger.Error("ERROR While attempting to set primary key for Case History Table.", _muddy);
                    return false;
                }

                // The caseid index is created only when no index with CASEID_INDEX_NAME exists.
                // This call sits outside any try, so its exceptions reach the constructor.
                if (!SqlUtil.VerifyIndexExists(CASEID_INDEX_NAME))
                {
                    SqlUtil.CreateIndex("CASE_HISTORY", CASEID_INDEX_NAME, "caseid", SqlUtil.INDEX_TYPE.NONCLUSTERED, false);
                }

                // True is reached only when the table existed, the id upgrade did not fail and the
                // primary-key step did not throw.
                return true;
            }
        }

        #region ICaseHistoryDataSession Members

        /// <summary>
        /// Find the case history information for the specified id.
        /// </summary>
        /// <param name="historyId"></param>
        public ICaseHistoryInfo FindByHistoryId(int historyId)
        {
            // The id is formatted straight into the SQL text, for example 42 gives "SELECT * FROM
            // [case_history] WHERE [id]=42". Unlike FindByCaseID, there is no catch here, so
            // database errors reach the caller unwrapped.
            using (SqlConnection _connection = ConnectionManager.NewConnection)
            {
                using (SqlCommand _command = new SqlCommand(string.Empty, _connection))
                {
                    _command.CommandText = string.Format("SELECT * FROM [case_history] WHERE [id]={0}", historyId);
                    _command.Connection.Open();
                    SqlDataReader _reader = _command.ExecuteReader();
                    ArrayList _list = MakeCaseHistory(_reader);

                    _reader.Close();
                    _command.Connection.Close();

                    // Returns null when no row matches. Otherwise it returns the first mapped row,
                    // which is the only one once id is the primary key.
                    return (_list.Count > 0) ? _list[0] as ICaseHistoryInfo : null;
                }
            }
        }

        /// <summary>
        /// Gets timestamp of records for a specific Case ID.
        /// </summary>
        /// <param name="infoDes"></param>
        /// <returns></returns>
        public Dictionary<int, DateTime> GetCaseHistoryActivities(IDDInfoDescriptor infoDes)
        {
            // Maps each history id of the case infoDes.ID to its timestamp. It reads two columns
            // directly instead of calling MakeCaseHistory, so no user lookups are done.
            var dict = new Dictionary<int, DateTime>();

            using (var _connection = ConnectionManager.NewConnection)
            {
                using (var _command = new SqlCommand(string.Empty, _connection))
                {
                    _command.CommandText = string.Format("select [id], [operationtimestamp] from [case_history] where [caseid]={0}", infoDes.ID);
                    _command.Connection.Open();
                    var _reader = _command.ExecuteReader();

                    // Writing through the indexer means a repeated id would overwrite its earlier
                    // entry instead of throwing.
                    while (_reader.Read())
                    {
                        // Converts the timestamp to UTC time.
                        dict[(int)_reader["id"]] = DateTimeUtil.AsKind(DateTimeUtil.ToDateTime((decimal)_reader["operationtimestamp"]), DateTimeKind.Utc);
                    }

                    _reader.Close();
                    _command.Connection.Close();
                }
            }

            return dict;
        }

        /// <summary>
        /// Find a list of Case History(s) by the id's specified.
        /// </summary>
        /// <param name="historyIds">A list of ID's for the requested Case's history.</param>
        /// <returns>A list of Case History's based on the ID numbers in the parameter.</returns>
        public List<ICaseHistoryInfo> FindByHistoryIds(List<int> historyIds)
        {
            // An empty list returns at once. This avoids opening a connection and avoids building
            // "IN ()", which SQL Server rejects as a syntax error.
            if (historyIds.Count == 0)
            {
                return new List<ICaseHistoryInfo>(0);
            }

            using (SqlConnection _connection = ConnectionManager.NewConnection)
            {
                using (SqlCommand _command = new SqlCommand(string.Empty, _connection))
                {
                    StringBuilder _strBuilder = new StringBuilder();
                    // Builds a comma list of the ids, for example [3, 7, 12] gives "3,7,12" and so
                    // "WHERE [id] IN (3,7,12)". A repeated id still returns its row once, and
                    // results come back in server order, not input order.
                    foreach (int _historyId in historyIds)
                    {
                        if (_strBuilder.Length > 0)
                        {
                            _strBuilder.Append(",");
                        }
                        _strBuilder.Append(_historyId);
                    }
                    _command.CommandText = string.Format("SELECT * FROM [case_history] WHERE [id] IN ({0})", _strBuilder);
                    _command.Connection.Open();
                    SqlDataReader _reader = _command.ExecuteReader();

                    List<ICaseHistoryInfo> _record = new List<ICaseHistoryInfo>();
                    // Copies the untyped ArrayList from MakeCaseHistory into the typed list that
                    // the interface returns.
                    foreach (ICaseHistoryInfo _info in MakeCaseHistory(_reader))
                    {
                        _record.Add(_info);
                    }

                    _reader.Close();
                    _command.Connection.Close();

                    return _record;
                }
            }
        }

        /// <summary>
        /// Create a CaseHistory instance from the specified database.
        /// </summary>
        /// <param name="historyInfo"></param>
        public int Create(CaseHistoryInfo historyInfo)
        {
            try
            {
                using (SqlConnection _connection = ConnectionManager.NewConnection)
                {
                    using (SqlCommand _command = new SqlCommand(string.Empty, _connection))
                    {
                        // Any ID the caller set is replaced with a fresh UidGenerater value. The
                        // caller's object is changed in place, and the same value is returned. If
                        // the insert then fails, the object keeps the new ID anyway.
                        historyInfo.ID = UidGenerater.Instance.Next;
                        _command.CommandText = "INSERT INTO [case_history] ([id], [caseid], [userid], [operationtype], [operationtimestamp], [casenoteex]) VALUES (@id, @caseid, @userid, @operationtype, @operationtimestamp, @casenoteex)";
                        _command.Parameters.Add("@id", SqlDbType.Int).Value = historyInfo.ID;
                        _command.Parameters.Add("@caseid", SqlDbType.Int).Value = historyInfo.CaseId;
                        // historyInfo.User must be set. A null User throws before any SQL runs,
                        // and that error is rethrown by the general catch as a CreateException.
                        _command.Parameters.Add("@userid", SqlDbType.Int).Value = historyInfo.User.ID;
                        _command.Parameters.Add("@operationtype", SqlDbType.NVarChar, 50).Value = historyInfo.Action;
                        // The timestamp is stored as a decimal(18) made by DateTimeUtil.ToDecimal.
                        // MakeCaseHistory reverses it with DateTimeUtil.ToDateTime, and the
                        // date-range finders compare values made by the same function.
                        _command.Parameters.Add("@operationtimestamp", SqlDbType.Decimal, 18).Value = DateTimeUtil.ToDecimal(historyInfo.Timestamp);
                        // A size of -1 tells SqlClient the parameter is NVARCHAR(max), matching
                        // the column added in ValidateDatabase.
                        _command.Parameters.Add("@casenoteex", SqlDbType.NVarChar, -1).Value = historyInfo.Notes;
                        _command.Connection.Open();
                        _command.ExecuteNonQuery();
                        _command.Connection.Close();
                        CMSLogger.Logger.Debug("Case History successfully Created.");

                        return historyInfo.ID;
                    }
                }
            }
            catch (ApplicationException ae)
            {
                CMSLogger.Logger.Error(string.Format("LOCK Problem Encountered for at {0}", ae.StackTrace), ae);
                throw new CreateException("Failed to create the Case History instance due to: " + ae);
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error("Creating the Case History " + historyInfo.ToString(), e);
                throw new CreateException("Failed to create the Case History instance due to: " + e);
            }
        }

        /// <summary>
        /// Update the case history instance in the database to be the same as the specified instance.
        /// </summary>
        /// <param name="historyInfo">The specified instance which contains to updated Case Information.</param>
        public void Update(CaseHistoryInfo historyInfo)
        {
            try
            {
                using (SqlConnection _connection = ConnectionManager.NewConnection)
                {
                    using (SqlCommand _command = new SqlCommand(string.Empty, _connection))
                    {
                        // Every stored field except caseid is rewritten, and the row is chosen by
                        // id. If no row has that id, nothing changes and no error is raised,
                        // because the affected-row count is ignored.
                        _command.CommandText = "UPDATE [case_history] SET [casenoteex]=@casenoteex, [operationtype]=@operationtype, [userid]=@userid, [operationtimestamp]=@operationtimestamp WHERE [id]=@id";
                        _command.Parameters.Add("@casenoteex", SqlDbType.NVarChar, -1).Value = historyInfo.Notes;
                        _command.Parameters.Add("@operationtype", SqlDbType.NVarChar, 50).Value = historyInfo.Action;
                        _command.Parameters.Add("@userid", SqlDbType.Int).Value = historyInfo.User.ID;
                        _command.Parameters.Add("@operationtimestamp", SqlDbType.Decimal, 18).Value = DateTimeUtil.ToDecimal(historyInfo.Timestamp);
                        // SqlClient binds parameters by name, so adding @id last does not matter
                        // to the statement.
                        _command.Parameters.Add("@id", SqlDbType.Int).Value = historyInfo.ID;
                        _command.Connection.Open();
                        _command.ExecuteNonQuery();
                        _command.Connection.Close();
                    }
                }
            }
            catch (ApplicationException ae)
            {
                CMSLogger.Logger.Error(string.Format("LOCK Problem Encountered for at {0}", ae.StackTrace), ae);
                throw new UpdateException("Failed to Update the Case History instance due to: " + ae);
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error("Updating the Case History " + historyInfo.ToString(), e);
                throw new UpdateException("Failed to Update the Case History instance due to: " + e);
            }
        }

        /// <summary>
        /// Delete an instance of Case History from the database specified by a given instance.
        /// </summary>
        /// <param name="noteInfo">The instance of Case History that is to be deleted from the database.</param>
        public void Delete(CaseHistoryInfo noteInfo)
        {
            try
            {
                using (SqlConnection _connection = ConnectionManager.NewConnection)
                {
                    using (SqlCommand _command = new SqlCommand(string.Empty, _connection))
                    {
                        // Only noteInfo.ID is used. A non-existent id deletes nothing and raises
                        // no error.
                        _command.CommandText = string.Format("DELETE FROM [case_history] WHERE [id]={0}", noteInfo.ID);
                        _command.Connection.Open();
                        _command.ExecuteNonQuery();
                        _command.Connection.Close();
                    }
                }
            }
            catch (ApplicationException ae)
            {
                CMSLogger.Logger.Error(string.Format("LOCK Problem Encountered for at {0}", ae.StackTrace), ae);
                throw new DeleteException("Failed to delete the Case History due to: " + ae);
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error("Deleting the Case History " + noteInfo.ToString(), e);
                throw new DeleteException("Failed to delete the Case History due to: " + e);
            }
        }

        /// <summary>
        /// Delete the instances of Case History attached to the given case from the database.
        /// </summary>
        /// <param name="caseInfo">The instance of Case for which all Case History instances are to be deleted.</param>
        public void Delete(ICaseInfo caseInfo)
        {
            try
            {
                using (SqlConnection _connection = ConnectionManager.NewConnection)
                {
                    using (SqlCommand _command = new SqlCommand(string.Empty, _connection))
                    {
                        // Removes every history row of the case in one statement, matched on
                        // caseid, the column indexed in ValidateDatabase.
                        _command.CommandText = string.Format("DELETE FROM [case_history] WHERE [caseid]={0}", caseInfo.ID);
                        _command.Connection.Open();
                        _command.ExecuteNonQuery();
                        _command.Connection.Close();
                    }
                }
            }
            catch (ApplicationException ae)
            {
                CMSLogger.Logger.Error(string.Format("LOCK Problem Encountered for at {0}", ae.StackTrace), ae);
                throw new DeleteException("Failed to delete the Case History due to: " + ae);
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error("Deleting the Case History for Case " + caseInfo.ID.ToString(), e);
                throw new DeleteException("Failed to delete the Case History due to: " + e);
            }
        }

        /// <summary>
        /// Delete the instances of Case History attached to the given user from the database.
        /// </summary>
        /// <param name="userInfo">The instance of User for which all Case History instances are to be deleted.</param>
        public void Delete(IUserInfo userInfo)
        {
            try
            {
                using (SqlConnection _connection = ConnectionManager.NewConnection)
                {
                    using (SqlCommand _command = new SqlCommand(string.Empty, _connection))
                    {
                        // Removes every history row recorded for the user, whatever case it
                        // belongs to.
                        _command.CommandText = string.Format("DELETE FROM [case_history] WHERE [userid]={0}", userInfo.ID);
                        _command.Connection.Open();
                        _command.ExecuteNonQuery();
                        _command.Connection.Close();
                    }
                }
            }
            catch (ApplicationException ae)
            {
                CMSLogger.Logger.Error(string.Format("LOCK Problem Encountered for at {0}", ae.StackTrace), ae);
                throw new DeleteException("Failed to delete the Case History due to: " + ae);
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error("Deleting the Case History for User " + userInfo.ToString(), e);
                throw new DeleteException("Failed to delete the Case History due to: " + e);
            }
        }

        /// <summary>
        /// Find the instances of CaseHistory by case ID.
        /// </summary>
        /// <param name="caseID">The case ID of Case.</param>
        /// <returns>The instances of CaseHistory which match the given caseID.</returns>
        public ArrayList FindByCaseID(int caseID)
        {
            try
            {
                using (SqlConnection _connection = ConnectionManager.NewConnection)
                {
                    using (SqlCommand _command = new SqlCommand(string.Empty, _connection))
                    {
                        // Returns every history row of the case, with no ordering given. An empty
                        // ArrayList, not null, is returned when there are none.
                        _command.CommandText = string.Format("SELECT * FROM [case_history] WHERE [caseid]={0}", caseID);
                        _command.Connection.Open();
                        SqlDataReader _reader = _command.ExecuteReader();
                        // MakeCaseHistory makes one user lookup per row while this reader is still
                        // open, so the time taken grows with the case's row count.
                        ArrayList _record = MakeCaseHistory(_reader);
                        _reader.Close();
                        _command.Connection.Close();

                        return _record;
                    }
                }
            }
            catch (ApplicationException ae)
            {
                CMSLogger.Logger.Error(string.Format("LOCK Problem Encountered for at {0}", ae.StackTrace), ae);
                throw new FindException("Failed to find the Case History for Case " + caseID.ToString() + " due to " + ae);
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error("Querying for Case History for Case " + caseID.ToString(), e);
                throw new FindException("Failed to find the Case History for Case " + caseID.ToString() + " due to " + e);
            }
        }

        /// <summary>
        /// Find the instances of CaseHistory by user ID.
        /// </summary>
        /// <param name="userID">The user ID of User.</param>
        /// <returns>The instances of CaseHistory which match the given userID.</returns>
        public ArrayList FindByUserID(int userID)
        {
            try
            {
                using (SqlConnection _connection = ConnectionManager.NewConnection)
                {
                    using (SqlCommand _command = new SqlCommand(string.Empty, _connection))
                    {
                        // The userid filter is formatted into the SQL text. Unlike the date bounds
                        // in the overload below, it is not a parameter.
                        _command.CommandText = string.Format("SELECT * FROM [case_history] WHERE [userid]={0}", userID);
                        _command.Connection.Open();
                        SqlDataReader _reader = _command.ExecuteReader();
                        ArrayList _record = MakeCaseHistory(_reader);
                        _reader.Close();
                        _command.Connection.Close();

                        return _record;
                    }
                }
            }
            catch (ApplicationException ae)
            {
                CMSLogger.Logger.Error(string.Format("LOCK Problem Encountered for at {0}", ae.StackTrace), ae);
                throw new FindException("Failed to find the Case History for User " + userID.ToString() + " due to " + ae);
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error("Querying for Case History for User " + userID.ToString(), e);
                throw new FindException("Failed to find the Case History for User " + userID.ToString() + " due to " + e);
            }
        }

        /// <summary>
        /// Find the instances of CaseHistory by user ID and dates.
        /// </summary>
        /// <param name="userID">The user ID of User.</param>
        /// <param name="from">The starting date for which records are desired.</param>
        /// <param name="to">The ending data for which records are desired.</param>
        /// <returns>The instances of CaseHistory which match the given userID.</returns>
        public ArrayList FindByUserID(int userID, DateTime from, DateTime to)
        {
            try
            {
                using (SqlConnection _connection = ConnectionManager.NewConnection)
                {
                    using (SqlCommand _command = new SqlCommand(string.Empty, _connection))
                    {
                        // Both bounds are inclusive, and both are converted the same way as stored
                        // timestamps. If from is later than to, the result is simply empty.
                        _command.CommandText = string.Format("SELECT * FROM [case_history] WHERE [userid]={0} AND [operationtimestamp]>=@from AND [operationtimestamp]<=@to", userID);
                        _command.Parameters.Add("@from", SqlDbType.Decimal, 18).Value = DateTimeUtil.ToDecimal(from);
                        _command.Parameters.Add("@to", SqlDbType.Decimal, 18).Value = DateTimeUtil.ToDecimal(to);
                        _command.Connection.Open();
                        SqlDataReader _reader = _command.ExecuteReader();
                        ArrayList _record = MakeCaseHistory(_reader);
                        _reader.Close();
                        _command.Connection.Close();

                        return _record;
                    }
                }
            }
            catch (ApplicationException ae)
            {
                CMSLogger.Logger.Error(string.Format("LOCK Problem Encountered for at {0}", ae.StackTrace), ae);
                throw new FindException("Failed to find the Case History for User " + userID.ToString() + " due to " + ae);
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error("Querying for Case History for User between dates " + userID.ToString(), e);
                throw new FindException("Failed to find the Case History for User " + userID.ToString() + " due to " + e);
            }
        }

        /// <summary>
        /// Find the instances of CaseHistory by the given dates.
        /// </summary>
        /// <param name="from">The starting date for which records are desired.</param>
        /// <param name="to">The ending data for which records are desired.</param>
        /// <returns>The instances of CaseHistory which match the given dates.</returns>
        public ArrayList FindByDate(DateTime from, DateTime to)
        {
            try
            {
                using (SqlConnection _connection = ConnectionManager.NewConnection)
                {
                    using (SqlCommand _command = new SqlCommand(string.Empty, _connection))
                    {
                        // Same inclusive range as the user overload, but over all users. A wide
                        // range loads every matching row, plus one user lookup per row.
                        _command.CommandText = "SELECT * FROM [case_history] WHERE [operationtimestamp]>=@from AND [operationtimestamp]<=@to";
                        _command.Parameters.Add("@from", SqlDbType.Decimal, 18).Value = DateTimeUtil.ToDecimal(from);
                        _command.Parameters.Add("@to", SqlDbType.Decimal, 18).Value = DateTimeUtil.ToDecimal(to);
                        _command.Connection.Open();
                        SqlDataReader _reader = _command.ExecuteReader();
                        ArrayList _record = MakeCaseHistory(_reader);
                        _reader.Close();
                        _command.Connection.Close();

                        return _record;
                    }
                }
            }
            catch (ApplicationException ae)
            {
                CMSLogger.Logger.Error(string.Format("LOCK Problem Encountered for at {0}", ae.StackTrace), ae);
                throw new FindException("Failed to find the Case History between dates due to " + ae);
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error("Querying for Case History between dates ", e);
                throw new FindException("Failed to find the Case History between dates due to " + e);
            }
        }

        /// <summary>
        /// Find the instances of CaseHistory by the given dates.
        /// </summary>
        /// <param name="from">The starting date for which records are desired.</param>
        /// <param name="operationType">The operation type of histories to examine.</param>
        /// <returns>The instances of CaseHistory which match the given dates.</returns>
        public ArrayList FindOperationAfterDate(DateTime from, string operationType)
        {
            try
            {
                using (SqlConnection _connection = ConnectionManager.NewConnection)
                {
                    using (SqlCommand _command = new SqlCommand(string.Empty, _connection))
                    {
                        // Only a lower bound is applied, and operationtype must equal the given
                        // string. For example, passing a start date and one action name returns
                        // every later row with that action.
                        _command.CommandText = "SELECT * FROM [case_history] WHERE [operationtimestamp]>=@from AND [operationtype]=@operationtype";
                        _command.Parameters.Add("@from", SqlDbType.Decimal, 18).Value = DateTimeUtil.ToDecimal(from);
                        _command.Parameters.Add("@operationtype", SqlDbType.NVarChar, 50).Value = operationType;
                        _command.Connection.Open();
                        SqlDataReader _reader = _command.ExecuteReader();
                        ArrayList _record = MakeCaseHistory(_reader);
                        _reader.Close();
                        _command.Connection.Close();

                        return _record;
                    }
                }
            }
            catch (ApplicationException ae)
            {
                CMSLogger.Logger.Error(string.Format("LOCK Problem Encountered for at {0}", ae.StackTrace), ae);
                throw new FindException("Failed to find the Case History for operation type after specified date " + ae);
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error("Querying for Case History for operation type after specified date", e);
                throw new FindException("Failed to find the Case History for operation type after specified date " + e);
            }
        }

        /// <summary>
        /// Makes an collection of Case Histories
        /// </summary>
        /// <param name="reader">The <see cref="SqlDataReader"/> that houses the results of the SQL query.</param>
        /// <returns>An <see cref="ArrayList"/> of Case Histories</returns>
        protected ArrayList MakeCaseHistory(SqlDataReader reader)
        {
            // Used to determine performance of the makeCaseHistory function (used in debugging only).
            long _time = System.DateTime.Now.Ticks;

            // Array to return
            ArrayList _records = new ArrayList();

            // Loop through
            while (reader.Read())
            {
                // The constructor is given the current time, but Timestamp is overwritten from the
                // stored value a few lines down, so the result shows the recorded time.
                CaseHistoryInfo _item = new CaseHistoryInfo((string)reader["operationtype"], DateTime.Now);
                // The direct casts require id, caseid, userid and operationtimestamp to be
                // non-NULL. A NULL there would make the cast throw, and the calling finder would
                // wrap that error.
                _item.ID = (int)reader["id"];
                _item.CaseId = (int)reader["caseid"];
                // One UserDataSession lookup is made for each row, so mapping n rows makes n
                // separate user lookups.
                _item.User = UserDataSession.Instance.FindByPrimaryKey((int)reader["userid"]);
                _item.Timestamp = DateTimeUtil.ToDateTime((decimal)reader["operationtimestamp"]);
                // A row whose casenoteex is NULL, such as a row that existed before the column was
                // added when no casenote column was there to copy from, is read as an empty note.
                _item.Notes = reader["casenoteex"] as string ?? string.Empty;

                // Add the sample to the list
                _records.Add(_item);
            }

            // Return the records
            if (CMSLogger.Logger.IsDebugEnabled)
            {
                // The timing line is built only when debug logging is on. The elapsed time covers
                // reading and all user lookups, for example "MakeCaseHistory:Converted 12 objects
                // in 00:00:00.2500000" for 12 rows in a quarter second.
                StringBuilder _strBuilder = new StringBuilder();
                _strBuilder.Append("MakeCaseHistory:Converted ");
                _strBuilder.Append(_records.Count);
                _strBuilder.Append(" objects in ");
                _strBuilder.Append(new TimeSpan(System.DateTime.Now.Ticks - _time).ToString());
                CMSLogger.Logger.Debug(_strBuilder.ToString());
            }

            // The reader is not closed here. Each caller closes it after this returns.
            return _records;
        }


        #endregion
    }
}

/*
 * Keeps the case-to-template-user links from the casetemplateuser table in an in-memory Hashtable
 * and writes changes through to the table. The single instance is built when the type is first
 * used: it checks for or creates the table, prepares four commands that share one SqlConnection,
 * and loads every row into the cache. Create and Delete update the table and then the cache under
 * the writer lock. FindCaseTemplateUsers answers only from the cache under a reader lock, so reads
 * never touch the database after priming.
 */
using CMS.Business.Case;
using CMS.Business.Util;
using CMS.Data.User;
using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using System.Threading;

namespace CMS.Data.Case
{
    public class TemplateUserDataSession
    {
        private static TemplateUserDataSession instance = new TemplateUserDataSession();

        public static TemplateUserDataSession Instance
        {
            get
            {
                return (instance);
            }
        }

        /// <summary>
        /// Shared empty list returned for any case with no cached entry; every such caller receives
        /// this same instance.
        /// </summary>
        public static ArrayList NO_TEAM = new ArrayList(0);

        /// <summary>
        /// All four commands are bound to the one connection made in CreatePreparedStatements. Each
        /// use opens and closes it, and every such use happens while the writer lock is held.
        /// </summary>
        private SqlCommand insertCommand = null;
        private SqlCommand deleteForCaseCommand = null;
        private SqlCommand findAllCommand = null;
        private SqlCommand findAllForCaseCommand = null;

        /// <summary>
        /// Guards cache and the shared connection: Create, Delete and PrimeCache take the writer
        /// lock and FindCaseTemplateUsers the reader lock. A timeout of -1 means each waits without
        /// limit.
        /// </summary>
        private ReaderWriterLock rwLock = null;
        /// <summary>
        /// Maps a case id to an ArrayList of what UserDataSession.Instance.FindByPrimaryKey returns
        /// for its user ids, one entry per row, so duplicate rows give duplicate entries.
        /// </summary>
        private Hashtable cache = null;

        private TemplateUserDataSession()
        {
            // When validation fails the constructor stops here and leaves the commands unset.
            rwLock = new ReaderWriterLock();
            cache = new Hashtable();
            if (!ValidateDatabase())
            {
                CMSLogger.Logger.Error("The database is out of sync and connection be automatically upgraded.");
                return;
            }

            CreatePreparedStatements();

            // Priming reads through findAllCommand, so it has to follow CreatePreparedStatements.
            PrimeCache();
        }

        /// <summary>
        /// Returns true when a casetemplateuser object is found in sysobjects; if none is found, it
        /// creates the table and checks again. It returns false for a missing connection, a failed
        /// query or a table that still does not show after creation. The finally block closes the
        /// connection if it is still open.
        /// </summary>
        private bool ValidateDatabase()
        {
            SqlConnection conn = ConnectionManager.GetInstance().MakeSqlConnection();
            if (conn == null)
            {
                return (false);
            }

            try
            {
                conn.Open();

                SqlCommand checkTableCommand = new SqlCommand(null, conn);
                checkTableCommand.CommandText = "SELECT * FROM sysobjects WHERE name='casetemplateuser'";

                SqlDataReader reader = checkTableCommand.ExecuteReader();
                bool bExists = reader.Read();

                reader.Close();

                if (bExists)
                {
                    return (true);
                }

                SqlCommand createTableCommand = new SqlCommand(null, conn);
                createTableCommand.CommandText = "CREATE TABLE CASETEMPLATEUSER(caseid int not null, userid int not null)";
                createTableCommand.ExecuteNonQuery();

                reader = checkTableCommand.ExecuteReader();
                bExists = reader.Read();
                reader.Close();
                conn.Close();

                return (bExists);
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
                return (false);
            }
            finally
            {
                if (conn.State == ConnectionState.Open)
                {
                    conn.Close();
                }
            }
        }

        /// <summary>
        /// Builds the insert, delete and two select commands on one connection, which is opened and
        /// closed again here; the commands keep it for later calls. The placeholder parameter
        /// values are overwritten before each use, and a null connection leaves all commands unset.
        /// </summary>
        private void CreatePreparedStatements()
        {
            SqlConnection conn = ConnectionManager.GetInstance().MakeSqlConnection();
            if (conn == null)
            {
                return;
            }

            conn.Open();

            insertCommand = new SqlCommand(null, conn);
            insertCommand.CommandText = "INSERT INTO casetemplateuser (caseid, userid) VALUES (@caseid, @userid)";
            insertCommand.Parameters.Add("@caseid", SqlDbType.Int).Value = CaseInfo.INVALID_CASE_ID;
            insertCommand.Parameters.Add("@userid", SqlDbType.Int).Value = -1;

            deleteForCaseCommand = new SqlCommand(null, conn);
            deleteForCaseCommand.CommandText = "DELETE FROM casetemplateuser WHERE caseid=@caseid";
            deleteForCaseCommand.Parameters.Add("@caseid", SqlDbType.Int).Value = CaseInfo.INVALID_CASE_ID;

            findAllForCaseCommand = new SqlCommand(null, conn);
            findAllForCaseCommand.CommandText = "SELECT * FROM casetemplateuser WHERE caseid=@caseid";

            findAllCommand = new SqlCommand(null, conn);
            findAllCommand.CommandText = "SELECT * FROM casetemplateuser";

            conn.Close();
        }

        /// <summary>
        /// Rebuilds the cache from every row of casetemplateuser. The Hashtable is replaced before
        /// the lock is taken. If a failure occurs part-way through, the rows read so far stay
        /// cached, the error is logged and the connection is closed.
        /// </summary>
        private void PrimeCache()
        {
            cache = new Hashtable();

            try
            {
                //  Note: lock early to allow updates to complete before priming the cache.
                rwLock.AcquireWriterLock(-1);

                findAllCommand.Connection.Open();
                SqlDataReader reader = findAllCommand.ExecuteReader();
                while (reader.Read())
                {
                    int caseId = (int)reader["caseid"];
                    int userId = (int)reader["userid"];

                    ArrayList teamMembers = cache[caseId] as ArrayList;
                    if (teamMembers == null)
                    {
                        teamMembers = new ArrayList();
                        cache[caseId] = teamMembers;
                    }

                    teamMembers.Add(UserDataSession.Instance.FindByPrimaryKey(userId));
                }

                reader.Close();
                findAllCommand.Connection.Close();
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
                if (findAllCommand.Connection.State == ConnectionState.Open)
                {
                    try
                    {
                        findAllCommand.Connection.Close();
                    }
                    catch (Exception) { }
                }
            }
            finally
            {
                //  Priming Complete: release lock.
                rwLock.ReleaseWriterLock();
            }
        }

        /// <summary>
        /// Inserts one case/user row, then appends the user to that case's cached list, creating
        /// the list on first use. For example, Create(7, 3) then Create(7, 5) leaves cache[7]
        /// holding the users for 3 and 5 in that order. It returns false when the insert throws or
        /// ExecuteNonQuery reports -1; in both cases the cache is unchanged and the finally block
        /// closes the connection and releases the lock.
        /// </summary>
        public bool Create(int caseID, int userID)
        {
            try
            {
                rwLock.AcquireWriterLock(-1);

                insertCommand.Connection.Open();

                insertCommand.Parameters[0].Value = caseID;
                insertCommand.Parameters[1].Value = userID;

                if (insertCommand.ExecuteNonQuery() == -1)
                {
                    CMSLogger.Logger.Error("Failed to persist the Case Template User Information");
                    return (false);
                }

                insertCommand.Connection.Close();

                ArrayList teamMembers = cache[caseID] as ArrayList;
                if (teamMembers == null)
                {
                    teamMembers = new ArrayList();
                    cache[caseID] = teamMembers;
                }

                teamMembers.Add(UserDataSession.Instance.FindByPrimaryKey(userID));

                return (true);
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
                return (false);
            }
            finally
            {
                if (insertCommand != null && insertCommand.Connection.State == ConnectionState.Open)
                {
                    try
                    {
                        insertCommand.Connection.Close();
                    }
                    catch (Exception) { }
                }
                rwLock.ReleaseWriterLock();
            }
        }

        /// <summary>
        /// Deletes every row for the case and then drops its cache entry; Hashtable.Remove ignores
        /// a key that is not present. A delete matching zero rows returns 0, not -1, so it still
        /// counts as success.
        /// </summary>
        public bool Delete(int caseID)
        {
            try
            {
                rwLock.AcquireWriterLock(-1);

                deleteForCaseCommand.Connection.Open();

                deleteForCaseCommand.Parameters[0].Value = caseID;

                if (deleteForCaseCommand.ExecuteNonQuery() == -1)
                {
                    CMSLogger.Logger.Error("Failed to delete the persisted the Case Template User Information");
                    return (false);
                }

                deleteForCaseCommand.Connection.Close();

                cache.Remove(caseID);

                return (true);
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);

                if (deleteForCaseCommand != null && deleteForCaseCommand.Connection.State == ConnectionState.Open)
                {
                    try
                    {
                        deleteForCaseCommand.Connection.Close();
                    }
                    catch (Exception) { }
                }

                return (false);
            }
            finally
            {
                rwLock.ReleaseWriterLock();
            }
        }

        /// <summary>
        /// Reads only from the cache. It returns NO_TEAM for an unknown case, the cached list
        /// itself (not a copy) for a known one, and null if an exception is caught.
        /// </summary>
        public ArrayList FindCaseTemplateUsers(int caseID)
        {
            try
            {
                rwLock.AcquireReaderLock(-1);

                if (!cache.ContainsKey(caseID))
                {
                    return (NO_TEAM);
                }

                return (cache[caseID] as ArrayList);
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);

                return (null);
            }
            finally
            {
                rwLock.ReleaseReaderLock();
            }
        }
    }
}

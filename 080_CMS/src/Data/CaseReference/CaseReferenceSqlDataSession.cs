/*
 * Hands out increasing case reference numbers backed by the casereference table. The constructor
 * loads the stored value once. Each NextCaseReference read then increments the in-memory counter
 * under a writer lock and writes the new value back, updating the row or inserting one when none
 * exists. The database is written but never re-read, so the in-memory counter decides the next
 * number for this object.
 */
using System;
using System.Threading;
using CMS.Business.Util;
using System.Data.SqlClient;
using CMS.Data;

namespace CMS.Data.CaseReference
{
    /// <summary>
    /// Summary description for CaseReferenceSqlDataSession.
    /// </summary>
    public class CaseReferenceSqlDataSession : ICaseReferenceDataSession
    {

        protected SqlCommand updateCommand = null;

        /// <summary>
        /// Last number handed out; it stays -1 when the table had no row, so the first reference
        /// issued is then -1 + 1 = 0.
        /// </summary>
        private int currentCaseReferenceID = -1;

        private ReaderWriterLock rwLock = new ReaderWriterLock();

        public CaseReferenceSqlDataSession()
        {
            using (SqlConnection conn = ConnectionManager.NewConnection)
            {
                using (SqlCommand cmd = new SqlCommand("SELECT [casereferenceid] FROM [casereference]", ConnectionManager.NewConnection))
                {
                    cmd.Connection.Open();
                    SqlDataReader reader = cmd.ExecuteReader();
                    // Takes casereferenceid from the first row returned only; an empty table
                    // leaves the counter at -1.
                    currentCaseReferenceID = reader.Read() ? (int)reader["casereferenceid"] : -1;
                    reader.Close();
                    cmd.Connection.Close();
                }
            }
        }

        #region ICaseReferenceDataSession Members

        public int NextCaseReference
        {
            get
            {
                try
                {
                    // Waits up to 360000 ms (six minutes) for exclusive access. A timeout raises
                    // ApplicationException, which is caught below and returns -1 before the
                    // counter is changed.
                    rwLock.AcquireWriterLock(360000);
                    currentCaseReferenceID = currentCaseReferenceID + 1;
                    int retValue = currentCaseReferenceID;

                    using (SqlConnection conn = ConnectionManager.NewConnection)
                    {
                        // UPDATE sets every row; if there were none, @@ROWCOUNT is 0 and the
                        // INSERT creates a row, so the table holds the latest issued value either
                        // way.
                        using (SqlCommand cmd = new SqlCommand(String.Format("UPDATE casereference SET casereferenceid={0}; IF @@ROWCOUNT = 0 INSERT INTO casereference (casereferenceid) VALUES (@casereferenceid);", retValue), conn))
                        {
                            cmd.Parameters.AddWithValue("@casereferenceid", retValue);
                            cmd.Connection.Open();
                            cmd.ExecuteNonQuery();
                            cmd.Connection.Close();
                        }
                    }
                    return retValue;
                }
                catch (System.ApplicationException e)
                {
                    CMSLogger.Logger.Error(string.Format("LOCK Problem Encountered for at {0}", e.StackTrace), e);
                    // -1 tells callers no number was issued. SQL errors are not caught here and
                    // propagate; the in-memory counter keeps its incremented value.
                    return -1;
                }
                finally
                {
                    // The check is needed because the finally block also runs after an acquisition
                    // timeout, when no lock is held.
                    if (rwLock.IsWriterLockHeld)
                    {
                        rwLock.ReleaseWriterLock();
                    }
                }
            }
        }
        #endregion
    }

}

/*
 * Reads and permanently removes cases whose row in the cases table carries the deleted flag. The
 * constructor builds two commands on one connection, opening it only while they are set up. Each
 * public method locks that connection, opens it, runs its statements and closes it again; on any
 * failure it logs, closes the connection if it is still open and throws the module's own exception
 * type. FindAll turns rows into GenericCaseInfo objects through MakeCases. Delete removes the case
 * from the cases table and from the per-model table whose name the caller passes in.
 */
using System;
using System.Text;
using System.Data;
using System.Data.SqlClient;
using System.Collections;
using CMS.Business.DataDriven;
using CMS.Business.Util;
using CMS.Business.Exceptions;
using CMS.Business.Case;

namespace CMS.Data.DeletedCase
{
    /// <summary>
    /// Summary description for DeletedCaseSqlDataSession.
    /// </summary>
    public class DeletedCaseSqlDataSession : IDeletedCaseDataSession
    {
        #region Methods

        /// <summary>
        /// Default constructor
        /// </summary>
        public DeletedCaseSqlDataSession()
        {
            this.uidGenerater = UidGenerater.Instance;

            // open connection
            this.dbConnection = ConnectionManager.GetInstance().MakeSqlConnection();
            // The connection is open only while the commands are built and is closed again at the
            // end of the constructor; Delete and FindAll reopen it for their own work.
            this.dbConnection.Open();

            // setup remove command
            this.deleteCommand = new SqlCommand(null, this.dbConnection);
            this.deleteCommand.CommandText = "DELETE FROM cases WHERE id=@id";
            // The value 0 only gives the parameter a starting value; Delete overwrites
            // Parameters[0] with the real id before every run.
            this.deleteCommand.Parameters.Add("@id", SqlDbType.Int).Value = 0;

            // setup find all command
            this.findAllCommand = new SqlCommand(null, this.dbConnection);
            // Only rows with the deleted flag set are read, so a case that was never marked
            // deleted is never returned here.
            this.findAllCommand.CommandText = "SELECT * FROM cases where deleted=1";

            // close connection
            this.dbConnection.Close();
        }

        /// <summary>
        /// Delete a specific case in the database
        /// </summary>
        /// <param name="id">id of the case</param>
        /// <param name="sqlTableName">dedicated table name of the case</param>
        public void Delete(int id, string sqlTableName)
        {
            // Both public methods lock the same connection object, so calls on one instance run
            // one at a time and never share the connection or the command parameters mid-use.
            lock (this.dbConnection)
            {
                try
                {
                    if (CMSLogger.Logger.IsDebugEnabled)
                    {
                        StringBuilder debug = new StringBuilder();
                        debug.Append("Deleting the Case ");
                        debug.Append(id);

                        CMS.Business.Util.CMSLogger.Logger.Debug(debug.ToString());
                    }

                    // Both deletes run on the same open connection with no transaction around
                    // them, so if the second statement throws, the cases row is already gone when
                    // DeleteException is raised.
                    this.dbConnection.Open();
                    this.deleteCommand.Parameters[0].Value = id;
                    this.deleteCommand.ExecuteNonQuery();

                    SqlCommand deleteDataCmd = new SqlCommand(null, this.dbConnection);
                    // A table name cannot be passed as a SQL parameter, so it is put into the text
                    // after QuoteIdentifier wraps it in brackets, e.g. case_x becomes [case_x];
                    // the id still goes through @id.
                    deleteDataCmd.CommandText = string.Format("DELETE FROM {0} where id=@id", new SqlCommandBuilder().QuoteIdentifier(sqlTableName));
                    deleteDataCmd.Parameters.Add("@id", SqlDbType.Int).Value = 0;
                    deleteDataCmd.Parameters[0].Value = id;
                    deleteDataCmd.ExecuteNonQuery();
                    
                    this.dbConnection.Close();

                    CMSLogger.Logger.Debug("Case Permanently Deleted");
                }
                catch (Exception ex)
                {
                    CMSLogger.Logger.Error("Permanently Deleting the Case " + id.ToString(), ex);
                    // The failure may come before Open succeeded or after Close, so the connection
                    // is closed only when it is still open.
                    if (this.dbConnection.State == ConnectionState.Open)
                    {
                        this.dbConnection.Close();
                    }
                    throw new DeleteException("Failed to permanently delete the Case " + id.ToString() + " due to: " + ex.ToString());
                }
            }
        }

        /// <summary>
        /// Find all the deleted Cases in the database
        /// </summary>
        /// <returns>The found cases</returns>
        public ArrayList FindAll()
        {
            lock (this.dbConnection)
            {
                try
                {
                    if (CMSLogger.Logger.IsDebugEnabled)
                    {
                        CMSLogger.Logger.Debug("Querying for all deleted Case information");
                    }

                    this.dbConnection.Open();
                    // MakeCases reads the reader to the end before it is closed, and the reader is
                    // closed before the connection.
                    SqlDataReader rdr = this.findAllCommand.ExecuteReader();

                    ArrayList cases = this.MakeCases(rdr);

                    rdr.Close();
                    this.dbConnection.Close();

                    if (CMS.Business.Util.CMSLogger.Logger.IsDebugEnabled)
                    {
                        StringBuilder debug = new StringBuilder();
                        debug.Append(cases.Count);
                        debug.Append(" deleted Cases found");
                        CMS.Business.Util.CMSLogger.Logger.Debug(debug.ToString());
                    }

                    return cases;
                }
                catch (Exception ex)
                {
                    CMSLogger.Logger.Error("Querying for all deleted Case information", ex);
                    if (this.dbConnection.State == ConnectionState.Open)
                    {
                        this.dbConnection.Close();
                    }
                    throw new FindException("Failed to find all DeletedCases due to " + ex.ToString());
                }
            }
        }

        /// <summary>
        /// Convert a dataReader to a collection of Cases
        /// </summary>
        /// <param name="reader">data reader containing Case data</param>
        /// <returns>collection of Cases</returns>
        private ArrayList MakeCases(SqlDataReader reader)
        {
            long start = DateTimeUtil.CurrentUtcTime.Ticks;
            ArrayList cases = new ArrayList();
            while (reader.Read())
            {
                // These are direct casts, so a NULL in id, clientid, name, reference, casedate,
                // closed, storage, created or modified throws, and FindAll turns that into a
                // FindException; category and instance use as, so NULL there gives null.
                int id = (int)reader["id"];
                int clientID = (int)reader["clientid"];
                string category = reader["category"] as string;
                string instance = reader["instance"] as string;

                CMS.Business.DataDriven.IDataDrivenModel model = CMS.Business.DataDriven.DDMdlCache.Instance.GetModelByCategoryAndInstance(category, instance);
                // When no model matches the category and instance pair, the case gets the generic
                // model id so it can still be built and listed.
                string modelId = (model == null) ? GenericCaseInfo.MODEL_ID : model.ID;

                GenericCaseInfo caseInfo = new GenericCaseInfo(
                    id,
                    clientID,
                    (string)reader["name"],
                    (string)reader["reference"],
                    DateTimeUtil.AsUtcDt((DateTime)reader["casedate"]),
                    category,
                    instance,
                    modelId);

                caseInfo.Undertaking = (CMS.Business.Case.Undertakings)reader["undertaking"];
                caseInfo.Closed = (bool)reader["closed"];
                caseInfo.Storage = (string)reader["storage"];
                // created and modified are stored as decimals, converted by
                // DateTimeUtil.ToDateTime and then marked as UTC.
                caseInfo.CreatedDate = DateTimeUtil.AsUtcDt(DateTimeUtil.ToDateTime((decimal)reader["created"]));
                caseInfo.ModifiedDate = DateTimeUtil.AsUtcDt(DateTimeUtil.ToDateTime((decimal)reader["modified"]));

                cases.Add(caseInfo);
            }

            if (CMSLogger.Logger.IsDebugEnabled)
            {
                StringBuilder debug = new StringBuilder();
                debug.Append("MakeCases:Converted ");
                debug.Append(cases.Count);
                debug.Append(" objects in ");
                // The elapsed value is the tick difference shown as a TimeSpan, e.g. 10,000,000
                // ticks prints as 00:00:01.
                debug.Append(new TimeSpan(DateTimeUtil.CurrentUtcTime.Ticks - start).ToString());
                CMSLogger.Logger.Debug(debug.ToString());
            }
            return cases;
        }

        #endregion Methods

        #region Attributes

        /// <summary>
        /// Used for database connection.
        /// </summary>
        protected SqlConnection dbConnection = null;

        /// <summary>
        /// Generate unique id.
        /// </summary>
        protected UidGenerater uidGenerater = null;

        /// <summary>
        /// Data Access method to remove an item
        /// </summary>
        protected SqlCommand deleteCommand = null;

        /// <summary>
        /// Data Access method to find all items
        /// </summary>
        protected SqlCommand findAllCommand = null;

        #endregion Attributes
    }
}

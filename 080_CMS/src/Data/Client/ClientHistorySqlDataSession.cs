/*
 * Reads and writes rows of the client_history table, each pairing a client id, a user id, an
 * operation text and a timestamp stored as an 18-digit decimal. The finders build a query on a new
 * connection and pass the reader to MakeClientHistory, which turns each row into a
 * ClientHistoryInfo; Create and the two Delete overloads each run a single statement. The
 * interface methods log failures and rethrow them as CreateException, DeleteException or
 * FindException. GetTableDescriptors describes the table's schema to the ASqlDataTier base, and
 * OnPostTableVerify then adjusts the column size, primary key and clientid index of an existing
 * table.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using CMS.Business.Client;
using CMS.Business.DataDriven;
using CMS.Business.Util;
using CMS.Business.Exceptions;
using CMS.Business.User;

namespace CMS.Data.Client
{
	/// <summary>
	/// Summary description for ClientHistorySqlDataSession.
	/// </summary>
	public class ClientHistorySqlDataSession : ASqlDataTier, IClientHistoryDataSession
	{
        /// <summary>
        /// Name of the nonclustered index on clientid that OnPostTableVerify creates when it is
        /// absent.
        /// </summary>
        private string CLIENTID_INDEX_NAME = "IX-CLIENT_HISTORY-CLIENTID-NC-NU";

        public ClientHistorySqlDataSession()
        {
        }

        /// <summary>
        /// Returns the first mapped row for the auto_id, or null when no row matches; auto_id is
        /// the table's identity and primary key column, so at most one row is expected.
        /// </summary>
        public IClientHistoryInfo FindByHistoryId(int historyId)
        {
            String sql = string.Format("SELECT * FROM client_history WHERE auto_id={0}", historyId);
            using (SqlConnection conn = ConnectionManager.NewConnection)
            using (SqlCommand cmd = new SqlCommand(sql, conn))
            {
                cmd.Connection.Open();
                SqlDataReader reader = cmd.ExecuteReader();

                ArrayList list = MakeClientHistory(reader);
                reader.Close();
                cmd.Connection.Close();

                if (list.Count > 0)
                    return list[0] as IClientHistoryInfo;

                return null;
            }
        }

        /// <summary>
        /// Maps each history row id of the client given by infoDes.ID to its operation time,
        /// decoded from the stored decimal and marked as UTC. Unlike the interface finders, this
        /// method does not wrap exceptions.
        /// </summary>
        public Dictionary<int, DateTime> GetClientHistoryActivities(IDDInfoDescriptor infoDes)
        {
            var result = new Dictionary<int, DateTime>();
            using (var conn = ConnectionManager.NewConnection)
            using (var cmd = new SqlCommand(string.Empty, conn))
            {
                cmd.CommandText = string.Format("select [auto_id], [operationtimestamp] from [client_history] where [clientid]={0}",
                    infoDes.ID);
                cmd.Connection.Open();
                var reader = cmd.ExecuteReader();
                // Uses indexer assignment rather than Add, so a repeated auto_id overwrites the
                // earlier entry instead of throwing.
                while (reader.Read())
                    result[(int)reader["auto_id"]] =
                        DateTimeUtil.AsKind(DateTimeUtil.ToDateTime((decimal)reader["operationtimestamp"]), DateTimeKind.Utc);
                reader.Close();
                cmd.Connection.Close();
            }

            return result;
        }

        /// <summary>
        /// Loads all rows whose auto_id is in the list. The early return avoids building an empty
        /// IN () clause, which SQL Server rejects. Results follow the reader's order, not the order
        /// of historyIds, and ids with no row are simply absent.
        /// </summary>
        public List<IClientHistoryInfo> FindByHistoryIds(List<int> historyIds)
        {
            if (historyIds.Count == 0)
                return new List<IClientHistoryInfo>(0);

            using (var conn = ConnectionManager.NewConnection)
            using (var cmd = new SqlCommand(string.Empty, conn))
            {
                var sb = new StringBuilder();
                // Joins the ids with commas, e.g. [3, 7, 9] becomes 3,7,9 inside the IN list.
                foreach (var id in historyIds)
                {
                    if (sb.Length != 0)
                        sb.Append(",");
                    sb.Append(id);
                }

                cmd.CommandText = string.Format("SELECT * FROM [client_history] WHERE [auto_id] IN ({0})", sb);
                cmd.Connection.Open();
                var reader = cmd.ExecuteReader();
                var result = new List<IClientHistoryInfo>();
                foreach (IClientHistoryInfo clientHistory in MakeClientHistory(reader))
                    result.Add(clientHistory);
                reader.Close();
                cmd.Connection.Close();

                return result;
            }
        }

		#region IClientHistoryDataSession Members

		/// <summary>
		/// Inserts one history row; the database assigns auto_id, and that value is not read back
		/// into clientHistory.
		/// </summary>
		public void Create(IClientHistoryInfo clientHistory)
		{
            // Both checks reject records with no owning client or user before any connection
            // opens; they throw ArgumentException outside the try, so it is not wrapped in
            // CreateException.
            if (clientHistory.ClientId == InfoBase.INVALID_ID)
            {
                throw new ArgumentException("Cannot persist IClientHistoryInfo. Client is null");
            }
            if (clientHistory.UserId == -1)
            {
                throw new ArgumentException("Cannot persist IClientHistoryInfo. User is not set");
            }

			try
			{
			    CMSLogger.Logger.Debug(string.Format("Creating Client History {0}", clientHistory));
			    using (var conn = ConnectionManager.NewConnection)
				using (var cmd = new SqlCommand(string.Empty, conn))
				{
					// ACHTUNG : this is an atomic operation, don' t break this statement.
					cmd.CommandText = "INSERT INTO [client_history] ([clientid], [userid], [operationtype], [operationtimestamp]) " +
						"VALUES (@clientid, @userid, @operationtype, @operationtimestamp)";
											
					// Values are passed as typed parameters here, whereas the delete and find
					// statements format ids into the SQL text.
					cmd.Parameters.Add("@clientid", SqlDbType.Int).Value = clientHistory.ClientId;
					cmd.Parameters.Add("@userid", SqlDbType.Int).Value = clientHistory.UserId;
					// Action text longer than 200 characters is cut to its first 199, e.g. a
					// 250-character action stores 199 characters. A null Action throws here and is
					// reported as CreateException.
					cmd.Parameters.Add("@operationtype", SqlDbType.NVarChar, 200).Value = ((clientHistory.Action.Length > 200) ? clientHistory.Action.Substring(0, 199) : clientHistory.Action) ;
					// Encoded with DateTimeUtil.ToDecimal, the same encoding that
					// MakeClientHistory decodes and the date-range finder compares against.
					cmd.Parameters.Add("@operationtimestamp", SqlDbType.Decimal, 18).Value = DateTimeUtil.ToDecimal(clientHistory.Timestamp);
					cmd.Connection.Open();
					cmd.ExecuteNonQuery();
					cmd.Connection.Close();
				}
			}
			catch (System.ApplicationException e)
			{
                // ApplicationException gets its own log message; both branches wrap the failure in
                // CreateException carrying the full exception text.
                CMSLogger.Logger.Error(string.Format("LOCK Problem Encountered for at {0}", e.StackTrace), e);

                throw new CreateException("Failed to create the Client History instance due to: " + e.ToString());
			}
			catch (Exception e)
			{
                CMSLogger.Logger.Error("Creating the Client History " + clientHistory.ToString(), e);

				throw new CreateException("Failed to create the Client History instance due to: " + e.ToString());
			}
		}

		/// <summary>
		/// Removes every history row of the given client; when the client has no rows, nothing is
		/// deleted and no error is raised.
		/// </summary>
		public void Delete(IClientInfo clientInfo)
		{
			try
			{
                CMSLogger.Logger.Debug(string.Format("Deleting Client History for Client {0}", clientInfo.ID));
			    using (var conn = ConnectionManager.NewConnection)
				{
					// ACHTUNG : this is an atomic operation, don' t break this statement.
					using (var cmd = new SqlCommand(string.Format("DELETE FROM [client_history] WHERE [clientid]={0}",
					    clientInfo.ID), conn))
					{
						cmd.Connection.Open();
						cmd.ExecuteNonQuery();
						cmd.Connection.Close();
					}
				}
			}
			catch (System.ApplicationException e)
			{
                CMSLogger.Logger.Error(string.Format("LOCK Problem Encountered for at {0}", e.StackTrace), e);

                throw new DeleteException("Failed to delete the Client History due to: " + e.ToString());
			}
			catch (Exception e)
			{
                CMSLogger.Logger.Error("Deleting the Client History for Client " + clientInfo.ID.ToString(), e);

				throw new DeleteException("Failed to delete the Client History due to: " + e.ToString());
			}
		}

		/// <summary>
		/// Works like the client overload but removes every row recorded by the given user, across
		/// all clients.
		/// </summary>
		public void Delete(IUserInfo userInfo)
		{
			try
			{
                CMSLogger.Logger.Debug(string.Format("Deleting Client History for User {0}", userInfo.ID));
			    using (var conn = ConnectionManager.NewConnection)
				{
					// ACHTUNG : this is an atomic operation, don' t break this statement.
                    using (var cmd = new SqlCommand(string.Format("DELETE FROM [client_history] WHERE [userid]={0}",
						userInfo.ID), conn))
					{
						cmd.Connection.Open();
						cmd.ExecuteNonQuery();
						cmd.Connection.Close();
					}
				}
			}
			catch (System.ApplicationException e)
			{
                CMSLogger.Logger.Error(string.Format("LOCK Problem Encountered for at {0}", e.StackTrace), e);

                throw new DeleteException("Failed to delete the Client History due to: " + e.ToString());
			}
			catch (Exception e)
			{
                CMSLogger.Logger.Error("Deleting the Client History for User " + userInfo.ToString(), e);

				throw new DeleteException("Failed to delete the Client History due to: " + e.ToString());
			}
		}

		/// <summary>
		/// Returns an ArrayList of IClientHistoryInfo for the client, which is empty when the
		/// client has no history; this filter matches the clientid index that OnPostTableVerify
		/// ensures.
		/// </summary>
		public ArrayList FindByClientID(int clientID)
		{
			try
			{
                CMSLogger.Logger.Debug(string.Format("Querying for Client History for {0}", clientID));
                using (var conn = ConnectionManager.NewConnection)
                {
                    using (
                        var cmd =
                            new SqlCommand(
                                string.Format("SELECT * FROM [client_history] WHERE [clientid]={0}", clientID), conn)
                        )
                    {
                        cmd.Connection.Open();
                        SqlDataReader reader = cmd.ExecuteReader();

                        ArrayList list = MakeClientHistory(reader);
                        reader.Close();
                        cmd.Connection.Close();
                        
                        return list;
                    }
                }
            }
			catch (System.ApplicationException e)
			{
                CMSLogger.Logger.Error(string.Format("LOCK Problem Encountered for at {0}", e.StackTrace), e);

                throw new FindException("Failed to find the Client History for Client " + clientID.ToString() + " due to " + e.ToString());
			}
			catch (Exception e)
			{
                CMSLogger.Logger.Error("Querying for Client History for Client " + clientID.ToString(),e);

				throw new FindException("Failed to find the Client History for Client " + clientID.ToString() + " due to " + e.ToString());
			}
		}

		/// <summary>
		/// Filters on userid only, returning every row the user recorded, whatever the client.
		/// </summary>
		public ArrayList FindByUserID(int userID)
		{
			try
			{
                CMSLogger.Logger.Debug(string.Format("Querying for Client History for User {0}", userID));
			    using (var conn = ConnectionManager.NewConnection)
			    {
			        using (
			            var cmd =
			                new SqlCommand(
			                    string.Format("SELECT * FROM [client_history] WHERE [userid]={0}", userID),
			                    conn))
			        {
			            cmd.Connection.Open();
			            SqlDataReader reader = cmd.ExecuteReader();

			            ArrayList list = MakeClientHistory(reader);
			            reader.Close();
			            cmd.Connection.Close();
                        
			            return list;
			        }
			    }
			}
			catch (System.ApplicationException e)
			{
                CMSLogger.Logger.Error(string.Format("LOCK Problem Encountered for at {0}", e.StackTrace), e);

                throw new FindException("Failed to find the Client History for User " + userID.ToString()  + " due to " + e.ToString());
			}
			catch (Exception e)
			{
                CMSLogger.Logger.Error("Querying for Client History for User " + userID.ToString(), e);

				throw new FindException("Failed to find the Client History for User " + userID.ToString() +  " due to " + e.ToString());
			}
        }

        /// <summary>
        /// Bounds are the dates of from and to at midnight, compared inclusively, so a from of
        /// 14:00 on one day starts at 00:00 of that day, and rows after 00:00 on the to day are
        /// excluded.
        /// </summary>
        public ArrayList FindByUserID(int userID, DateTime from, DateTime to)
        {
            try
            {
                // Only the date parts are logged, matching the bounds actually queried.
                CMSLogger.Logger.Debug(string.Format("Querying for the Client History for User {0} between {1} to {2}", userID, from.Date.ToShortDateString(), to.Date.ToShortDateString()));
                using (var conn = ConnectionManager.NewConnection)
                using (var cmd = new SqlCommand(string.Empty, conn))
                {
                    cmd.CommandText = "SELECT * FROM [client_history] WHERE [userid]=@userid AND [operationtimestamp]>=@from AND [operationtimestamp]<=@to";
                    cmd.Parameters.Add("@userid", SqlDbType.Int).Value = userID;
                    cmd.Parameters.Add("@from", SqlDbType.Decimal, 18).Value = DateTimeUtil.ToDecimal(from.Date);
                    cmd.Parameters.Add("@to", SqlDbType.Decimal, 18).Value = DateTimeUtil.ToDecimal(to.Date);
                    cmd.Connection.Open();
                    SqlDataReader reader = cmd.ExecuteReader();

                    ArrayList list = MakeClientHistory(reader);
                    reader.Close();
                    cmd.Connection.Close();

                    return list;
                }
            }
            catch (System.ApplicationException e)
            {
                CMSLogger.Logger.Error(string.Format("LOCK Problem Encountered for at {0}", e.StackTrace), e);

                throw new FindException("Failed to find the Client History for User " + userID.ToString() + " due to " + e.ToString());
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error("Querying for Client History for User between dates " + userID.ToString(), e);

                throw new FindException("Failed to find the Client History for User " + userID.ToString() + " due to " + e.ToString());
            }
        }

        #endregion

        /// <summary>
        /// Converts each remaining reader row into a ClientHistoryInfo and returns them in read
        /// order. It reads until the reader is exhausted but does not close it; callers do that.
        /// </summary>
        protected ArrayList MakeClientHistory(SqlDataReader reader)
		{
			long stopwatch = DateTime.Now.Ticks;
            var list = new ArrayList();
				
				while (reader.Read())
				{
					// The DateTime.Now passed to the constructor is replaced below by the stored
					// timestamp.
					IClientHistoryInfo clientHistory = new ClientHistoryInfo(
						(string) reader["operationtype"], DateTime.Now
						);
					clientHistory.ID		= (int)reader["auto_id"];
					clientHistory.ClientId			= (int)reader["clientid"];
					clientHistory.UserId			= (int)reader["userid"];
					// Decoded with DateTimeUtil.ToDateTime and left without the UTC marking that
					// GetClientHistoryActivities applies.
					clientHistory.Timestamp		=  DateTimeUtil.ToDateTime((decimal)reader["operationtimestamp"]);
					
					list.Add(clientHistory);
				}

            if (CMSLogger.Logger.IsDebugEnabled)
            {
                StringBuilder sb = new StringBuilder();
                sb.Append("MakeClientHistory:Converted ");
                sb.Append(list.Count);
                sb.Append(" objects in ");
                // Elapsed wall-clock time in ticks, e.g. 1,500,000 ticks print as
                // 00:00:00.1500000; this is built only when debug logging is on.
                sb.Append(new System.TimeSpan(DateTime.Now.Ticks - stopwatch).ToString());
                CMSLogger.Logger.Debug(sb.ToString());
            }

			return list;

		}

        /// <summary>
        /// Gives the base class one table to verify: the CREATE statement used when client_history
        /// is missing, an auto_id column with the ALTER statement that adds it to tables lacking
        /// it, and OnPostTableVerify as the step to run afterwards.
        /// </summary>
        protected override List<TableDescriptor> GetTableDescriptors()
        {

            TableDescriptor.ColumnDescriptor newColumn =
                new TableDescriptor.ColumnDescriptor("auto_id", "ALTER TABLE client_history ADD auto_id INT NOT NULL IDENTITY", "2010.1.0.0", null, null);
            
            TableDescriptor tableDescriptor =
                new TableDescriptor("client_history",
                    @"CREATE TABLE [dbo].[CLIENT_HISTORY](
	            [clientid] [int] NOT NULL,
	            [userid] [int] NOT NULL,
	            [operationtype] [nvarchar](200) COLLATE Latin1_General_CI_AS NOT NULL,
	            [operationtimestamp] [decimal](18, 0) NOT NULL,
	            [auto_id] [int] IDENTITY(1,1) NOT NULL,
             CONSTRAINT [PK__CLIENT_HISTORY__auto_id] PRIMARY KEY CLUSTERED 
            (
	            [auto_id] ASC
            )WITH (IGNORE_DUP_KEY = OFF) ON [PRIMARY]
            ) ON [PRIMARY]",
                    new List<TableDescriptor.ColumnDescriptor> {  newColumn }, OnPostTableVerify);
            
            return new List<TableDescriptor> {  tableDescriptor };
        }

        /// <summary>
        /// Runs after the table check. It widens operationtype to 200, then adds the auto_id
        /// primary key and the clientid index only when they are missing, so repeated runs create
        /// no duplicate key or index.
        /// </summary>
        private void OnPostTableVerify()
        {
            // Runs on every verification without an existence check, unlike the key and index
            // steps below.
            AlterColumnSize("CLIENT_HISTORY", "operationtype", 200);
            if (!VerifyPrimaryKeyExists("client_history"))
            {
                AddPrimaryKey("client_history", new[] { "auto_id" });
            }
            if (!VerifyIndexExists(CLIENTID_INDEX_NAME))
            {
                CreateIndex("CLIENT_HISTORY", CLIENTID_INDEX_NAME, "clientid", SqlUtil.INDEX_TYPE.NONCLUSTERED, false);
            }
        }

    }
}

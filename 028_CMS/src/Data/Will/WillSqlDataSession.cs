/*
 * Stores wills in the will table through six commands built once in the constructor and reused on
 * every call. Each method locks the shared connection, opens it, fills the matching command's
 * parameters by index, runs it and closes the connection. On failure the method logs, closes the
 * connection if it is still open and rethrows the error wrapped in one of the module's exception
 * types. Create takes a new id from the uid generator and writes it back through the ref
 * parameter. All three finders turn rows into WillInfo objects through MakeWills.
 */
using System;
using System.Text;
using System.Data;
using System.Data.SqlClient;
using System.Collections;
using CMS.Business.Will;
using CMS.Business.Util;
using CMS.Business.Exceptions;
using CMS.Data;

namespace CMS.Data.Will
{
	/// <summary>
	/// Summary description for WillDataSession.
	/// </summary>
	public class WillSqlDataSession : IWillDataSession
	{
		#region Methods

        /// <summary>
		/// Default construct
		/// </summary>
        public WillSqlDataSession()
		{
			// The generator supplies the ids Create assigns, so new ids come from code and not
			// from the database.
			this.uidGenerater = UidGenerater.Instance;
		
			// open connection
			dbConnection = ConnectionManager.GetInstance().MakeSqlConnection();
			// The connection is open only while the commands are built and is closed at the end of
			// the constructor; every method reopens it for its own work.
			dbConnection.Open();

			// setup insert command
			insertCommand = new SqlCommand(null, dbConnection);	
			// The column list, the order of the Parameters.Add calls below and the indexes 0 to 8
			// used in Create must stay in step; adding or moving a column means changing all
			// three.
			insertCommand.CommandText = "INSERT INTO " + 
				"will  " +
				"(id, clientid, name, signaturedate, custodian, probatedate, notes, storage, " + 
				"documentname) VALUES " + 
				"(@id, @clientid, @name, @signaturedate, @custodian, @probatedate, @notes, @storage, " +
				"@documentname)";
			
			// These values are only starting values; Create overwrites every parameter before each
			// insert. For string parameters the declared size caps how many characters are sent,
			// e.g. a 60-character name is cut to the first 50.
			insertCommand.Parameters.Add("@id",							SqlDbType.Int			).Value = WillInfo.INVALID_WILL_ID;
			insertCommand.Parameters.Add("@clientid",					SqlDbType.Int			).Value = InfoBase.INVALID_ID;			
			insertCommand.Parameters.Add("@name",						SqlDbType.NVarChar,	50	).Value =  "";
			insertCommand.Parameters.Add("@signaturedate",				SqlDbType.DateTime		).Value = DateTime.Now;
			insertCommand.Parameters.Add("@custodian",					SqlDbType.NVarChar,	100	).Value =  "";
			insertCommand.Parameters.Add("@probatedate",				SqlDbType.DateTime		).Value = DateTime.Now;
			insertCommand.Parameters.Add("@notes",						SqlDbType.NVarChar,	250	).Value =  "";
			insertCommand.Parameters.Add("@storage",					SqlDbType.NVarChar,	150	).Value =  "";
			insertCommand.Parameters.Add("@documentname",				SqlDbType.NVarChar,	150	).Value =  "";

			// setup update command
			updateCommand = new SqlCommand(null, dbConnection);	
			// In this command @id is added last, so Update sets it at index 7, unlike the insert
			// where it sits at index 0.
			updateCommand.CommandText = "UPDATE will SET " + 
				"name=@name, signaturedate=@signaturedate, custodian=@custodian, probatedate=@probatedate, notes=@notes, storage=@storage, " +
				"documentname=@documentname " +
				"WHERE id=@id";
			
			updateCommand.Parameters.Add("@name",						SqlDbType.NVarChar,	50	).Value =  "";
			updateCommand.Parameters.Add("@signaturedate",				SqlDbType.DateTime		).Value = DateTime.Now;
			updateCommand.Parameters.Add("@custodian",					SqlDbType.NVarChar,	100	).Value =  "";
			updateCommand.Parameters.Add("@probatedate",				SqlDbType.DateTime		).Value = DateTime.Now;
			updateCommand.Parameters.Add("@notes",						SqlDbType.NVarChar,	250	).Value =  "";
			updateCommand.Parameters.Add("@storage",					SqlDbType.NVarChar,	150	).Value =  "";
			updateCommand.Parameters.Add("@documentname",				SqlDbType.NVarChar,	150	).Value =  "";

			// @id is added after the seven SET values to match the index used in Update.
			updateCommand.Parameters.Add("@id",							SqlDbType.Int			).Value = WillInfo.INVALID_WILL_ID;

			// setup delete command
			deleteCommand = new SqlCommand(null, dbConnection);	
			deleteCommand.CommandText = "DELETE FROM " +
				"will WHERE id=@id";

			deleteCommand.Parameters.Add("@id",							SqlDbType.Int			).Value = 0;
			
			// setup find by client id command
			findByClientIDCommand = new SqlCommand(null, dbConnection);
			findByClientIDCommand.CommandText = "SELECT * FROM " + "will" + " WHERE " + "clientid=@clientid";
			findByClientIDCommand.Parameters.Add("@clientid",			SqlDbType.Int			).Value = 0;
			
			// setup find by primary key command, 
			findByPrimaryKeyCommand = new SqlCommand(null, dbConnection);
			findByPrimaryKeyCommand.CommandText = "SELECT * FROM " + "will" + " WHERE " + "id=@id";
			findByPrimaryKeyCommand.Parameters.Add("@id",						SqlDbType.Int ).Value = 0;
			
			// setup find all command
			findAllCommand = new SqlCommand(null, dbConnection);
			findAllCommand.CommandText = "SELECT * FROM " + "will";
					
			// close connection
			dbConnection.Close();
		}

		/// <summary>
		/// Create a new Will
		/// </summary>
		/// <param name="willInfo">ref param containing new info about the Will</param>
		public void Create(ref WillInfo willInfo)		 		
		{
			// The lock on the shared connection makes calls on one instance run one at a time,
			// since the commands and their parameter values are shared state.
			lock (dbConnection)
			{   
				try	
				{
                    if (CMSLogger.Logger.IsDebugEnabled)
					{
						StringBuilder debug = new StringBuilder();
						debug.Append("Creating the Will");
						debug.Append(willInfo.Name);
						
						CMS.Business.Util.CMSLogger.Logger.Debug(debug.ToString());
					}
					// The id is assigned after the connection opens but before the insert runs, so
					// a failed insert still leaves the new id in the caller's willInfo.
					dbConnection.Open();
					
					// assign a new Will ID
					willInfo.ID = this.uidGenerater.GetUid();
					
					// assign the instantiated object's parameters to the prepared statements
					insertCommand.Parameters[0].Value = willInfo.ID;
					insertCommand.Parameters[1].Value = willInfo.ClientID;
					insertCommand.Parameters[2].Value = willInfo.Name;
					// Only the date part is written, so a signature time of 14:30 is stored as
					// 00:00 of the same day; the probate date below is handled the same way.
					insertCommand.Parameters[3].Value = willInfo.SignatureDate.Date;
					insertCommand.Parameters[4].Value = willInfo.Custodian;
					insertCommand.Parameters[5].Value = willInfo.ProbateDate.Date;
					insertCommand.Parameters[6].Value = willInfo.Notes;
					insertCommand.Parameters[7].Value = willInfo.Storage;	
					insertCommand.Parameters[8].Value = willInfo.DocumentName;

					// do it
					insertCommand.ExecuteNonQuery();
					
					dbConnection.Close();
					
					CMSLogger.Logger.Debug("Will Created");
				}
				catch (Exception ex)
				{
					// willInfo.ID already holds the generated id here, so this message and the
					// caller's object show an id that was never stored.
					CMSLogger.Logger.Error("Creating the Will " + willInfo.Name, ex);
                    if (dbConnection.State == ConnectionState.Open)
					{
						dbConnection.Close();
					}
					// The original exception text, including any SqlException detail, is copied
					// into the message of the thrown CreateException.
					throw new CreateException("Failed to create the Will due to: " + ex.ToString());
				}
			}
		}

		/// <summary>
		/// Update the Will
		/// </summary>
		/// <param name="willinfo">ref param containing info about the Will</param>
		public void Update(ref WillInfo willInfo)		 		
		{
			lock (dbConnection)
			{   
				try	
				{
                    if (CMSLogger.Logger.IsDebugEnabled)
					{
						StringBuilder debug = new StringBuilder();
						debug.Append("Updating the Will");
						debug.Append(willInfo.ID);
						debug.Append(":");
						debug.Append(willInfo.Name);
						
						CMS.Business.Util.CMSLogger.Logger.Debug(debug.ToString());
					}

					dbConnection.Open();
					
					// The indexes follow the order in which the update parameters were added, with
					// the id last at index 7.
					updateCommand.Parameters[0].Value = willInfo.Name;
					updateCommand.Parameters[1].Value = willInfo.SignatureDate.Date;
					updateCommand.Parameters[2].Value = willInfo.Custodian;
					updateCommand.Parameters[3].Value = willInfo.ProbateDate.Date;
					updateCommand.Parameters[4].Value = willInfo.Notes;
					updateCommand.Parameters[5].Value = willInfo.Storage;
					updateCommand.Parameters[6].Value = willInfo.DocumentName;
					updateCommand.Parameters[7].Value = willInfo.ID;

					// If no row has this id the update affects zero rows and returns with no
					// error.
					updateCommand.ExecuteNonQuery();
					dbConnection.Close();

					CMSLogger.Logger.Debug("Will Updated");
				}
				catch (Exception ex)
				{
					CMSLogger.Logger.Error("Updating the Will " + willInfo.ID.ToString() + ":" + willInfo.Name, ex);
                    if (dbConnection.State == ConnectionState.Open)
					{
						dbConnection.Close();
					}
					// Callers catching a failed update receive a CreateException, the same type
					// Create throws.
					throw new CreateException("Failed to update the Will due to: " + ex.ToString());
				}
			}
		}

		/// <summary>
		/// Delete a Will
		/// </summary>
		/// <param name="id">primary key for the Will to delete</param>
		public void Delete(int id)		 		
		{
			lock (dbConnection)
			{   
				try	
				{
                    if (CMSLogger.Logger.IsDebugEnabled)
					{
						StringBuilder debug = new StringBuilder();
						debug.Append("Deleting the Will ");
						debug.Append(id);
						
						CMS.Business.Util.CMSLogger.Logger.Debug(debug.ToString());
					}
					dbConnection.Open();
					deleteCommand.Parameters[0].Value = id;
					// Deleting an id with no row affects zero rows and returns normally, so a
					// missing will is not reported.
					deleteCommand.ExecuteNonQuery();
					dbConnection.Close();
					CMSLogger.Logger.Debug("Will Deleted");
				}
				catch (Exception ex)
				{
					CMSLogger.Logger.Error("Deleting the Will " + id.ToString(), ex);
                    if (dbConnection.State == ConnectionState.Open)
					{
						dbConnection.Close();
					}
					throw new DeleteException("Failed to delete the Will " + id.ToString() + " due to: " + ex.ToString());
				}
			}
		}

		/// <summary>
		/// Find a Will using its primary key
		/// </summary>
		/// <param name="willID">primary key</param>
		/// <returns>the Will if found, null otherwise</returns>
		public WillInfo FindWillByPrimaryKey(int willID)
		{
			lock (dbConnection)
			{   
				try	
				{
                    if (CMSLogger.Logger.IsDebugEnabled)
					{
						StringBuilder debug = new StringBuilder();
						debug.Append("Querying for Will information for ");
						debug.Append(willID);
						CMS.Business.Util.CMSLogger.Logger.Debug(debug.ToString());
					}
					dbConnection.Open();
					findByPrimaryKeyCommand.Parameters[0].Value = willID;
					SqlDataReader rdr = findByPrimaryKeyCommand.ExecuteReader();
					
					ArrayList wills = MakeWills(rdr);

					rdr.Close();				
					dbConnection.Close();
					
					// Zero rows gives null after a warning; otherwise the first converted row is
					// returned.
					if (wills.Count == 0)
					{
						CMSLogger.Logger.Warn("No Will Infomation found for " + willID.ToString());
						return null;
					}
					else
					{
						// Only the first row is used, even if the query returns more than one.
						return (WillInfo) wills[0];
					}
				}
				catch (Exception ex)
				{
					CMSLogger.Logger.Error("Querying Will Information for " + willID.ToString(), ex);
					if (dbConnection.State == ConnectionState.Open)
					{
						dbConnection.Close();
					}
					throw new FindException("Failed to find the Will for key " + willID.ToString() + " due to " + ex.ToString());
				}
			}
		}

		/// <summary>
		/// Find Wills associated with this Client
		/// </summary>
		/// <param name="clientID">primary key of the Client</param>
		/// <returns>collection of Will objects</returns>
		public ArrayList FindWillsByClientID(int clientID)		 		
		{	
			lock (dbConnection)
			{   
				try	
				{
                    if (CMSLogger.Logger.IsDebugEnabled)
					{
						StringBuilder debug = new StringBuilder();
						debug.Append("Querying for Will information for Client ");
						debug.Append(clientID);
						CMSLogger.Logger.Debug(debug.ToString());
					}
					dbConnection.Open();
					findByClientIDCommand.Parameters[0].Value = clientID;
					SqlDataReader rdr = findByClientIDCommand.ExecuteReader();
					
					// When the client has no wills this is an empty list, not null.
					ArrayList wills = MakeWills(rdr);

					rdr.Close();				
					dbConnection.Close();
					
					if (CMSLogger.Logger.IsDebugEnabled)
					{
						StringBuilder debug = new StringBuilder();
						debug.Append(wills.Count);
						debug.Append(" Wills found");
						CMS.Business.Util.CMSLogger.Logger.Debug(debug.ToString());
					}
					return wills;
				}
				catch (Exception ex)
				{
					CMSLogger.Logger.Error("Querying for Will information for Client " + clientID.ToString(), ex);
					if (dbConnection.State == ConnectionState.Open)
					{
						dbConnection.Close();
					}
					throw new FindException("Failed to find the Wills for Client " + clientID.ToString() + " due to " + ex.ToString());
				}
			}
		}
		
		/// <summary>
		/// Find all Wills
		/// </summary>
		/// <returns>collection of Will objects</returns>
		public ArrayList FindAll()			 		
		{	
			lock (dbConnection)
			{   
				try	
				{
                    if (CMSLogger.Logger.IsDebugEnabled)
					{
						CMSLogger.Logger.Debug("Querying for all Will information");
					}
					dbConnection.Open();
					// Every row of the will table is read and converted, with no filter.
					SqlDataReader rdr = findAllCommand.ExecuteReader();
					
					ArrayList wills = MakeWills(rdr);

					rdr.Close();				
					dbConnection.Close();
					
					if (CMSLogger.Logger.IsDebugEnabled)
					{
						StringBuilder debug = new StringBuilder();
						debug.Append(wills.Count);
						debug.Append(" Wills found");
						CMS.Business.Util.CMSLogger.Logger.Debug(debug.ToString());
					}
					return wills;
				}
				catch (Exception ex)
				{
					CMSLogger.Logger.Error("Querying for all Will information", ex);
					if (dbConnection.State == ConnectionState.Open)
					{
						dbConnection.Close();
					}
					throw new FindException("Failed to find all Wills due to " + ex.ToString());
				}
			}
		}
		/// <summary>
		/// Convert a dataReader to a collection of Wills
		/// </summary>
		/// <param name="reader">data reader containing Will data</param>
		/// <returns>collection of Wills</returns>
		protected ArrayList MakeWills(SqlDataReader reader)
		{
			// Local clock ticks are taken here only to time the conversion for the debug message.
			long start = DateTime.Now.Ticks;
			ArrayList wills = new ArrayList();						
			while (reader.Read())
			{
				// Each column is cast directly, so a NULL in any of them throws and the calling
				// finder wraps it in a FindException; the dates are passed on as read, with no UTC
				// conversion.
				WillInfo willInfo = new WillInfo(
					(int) reader["id"], 
					(int) reader["clientid"], 
					(string) reader["name"],					
					(DateTime) reader["signaturedate"],
					(string) reader["custodian"],
					(DateTime) reader["probatedate"],
					(string) reader["notes"],
					(string) reader["storage"],	
					(string) reader["documentname"]
                    );

				wills.Add(willInfo);
			}
			
            if (CMSLogger.Logger.IsDebugEnabled)
			{
				StringBuilder debug = new StringBuilder();
				debug.Append("MakeWills:Converted ");
				debug.Append(wills.Count);
				debug.Append(" objects in ");
				// The tick difference is shown as a TimeSpan, e.g. 5,000,000 ticks prints as
				// 00:00:00.5000000.
				debug.Append(new TimeSpan(DateTime.Now.Ticks - start).ToString());
				CMS.Business.Util.CMSLogger.Logger.Debug(debug.ToString());
			}
			return wills;
		}
		#endregion
		
		#region Attributes
		
		/// <summary>
		/// DB connection
		/// </summary>
        protected SqlConnection dbConnection = null;
		
		/// <summary>
		/// Generates UIDs
		/// </summary>
        protected UidGenerater uidGenerater = null;
		
		/// <summary>
		/// Data Access mehtod to create a new Will
		/// </summary>
        protected SqlCommand insertCommand = null;
		
		/// <summary>
		/// Data Access mehtod to update Will
		/// </summary>
        protected SqlCommand updateCommand = null;

		/// <summary>
		/// Data Access mehtod to delete a Will
		/// </summary>
        protected SqlCommand deleteCommand = null;

		/// <summary>
		/// Data Access mehtod to find a Will by its client
		/// </summary>
        protected SqlCommand findByClientIDCommand = null;
		
		/// <summary>
		/// Data Access mehtod to find a Will by its primary key
		/// </summary>
        protected SqlCommand findByPrimaryKeyCommand = null;
		
		/// <summary>
		/// Data Access mehtod to find all Wills
		/// </summary>
        protected SqlCommand findAllCommand = null;
		
		#endregion
	}
}

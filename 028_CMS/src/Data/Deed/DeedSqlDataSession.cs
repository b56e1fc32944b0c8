/*
 * Stores DeedInfo records in the deed table through one SqlConnection and a set of parameterised
 * SqlCommands that the constructor prepares once. Each public method locks the connection, opens
 * it, copies values into the prepared command's parameters by index, executes, and closes it
 * again. The connection is therefore open only during a single call, and within one instance the
 * shared commands are never used by two threads at once. Reads go through MakeDeeds, which turns
 * every row into a DeedInfo. On failure the error is logged, the connection is closed if it is
 * still open, and the error is rethrown as CreateException, DeleteException or FindException with
 * the original text included.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using System.Collections;

using CMS.Business;
using CMS.Business.Deed;
using CMS.Business.Exceptions;
using CMS.Business.Util;
using CMS.Data.Deed;

namespace CMS.Data.Deed
{
    public class DeedSqlDataSession : IDeedDataSession
    {

        /// <summary>
        /// Shared by every command and also used as the lock object; it stays closed between calls.
        /// </summary>
        protected SqlConnection dbConnection = null;
        /// <summary>
        /// Supplies the new deed IDs assigned in Create.
        /// </summary>
        protected UidGenerater uidGenerater = null;

        /// <summary>
        /// These prepared commands are reused on every call and only their parameter values change,
        /// which is why every use happens under the lock.
        /// </summary>
        protected SqlCommand insertCommand = null;
        protected SqlCommand updateCommand = null;
        protected SqlCommand deleteCommand = null;
        protected SqlCommand findByClientIDCommand = null;
        protected SqlCommand findAllCommand = null;
        protected SqlCommand findByPrimaryKeyCommand = null;

        public DeedSqlDataSession()
        {
            uidGenerater = UidGenerater.Instance;
            // Obtained once per instance from ConnectionManager; the constructor closes it again
            // at the end.
            dbConnection = ConnectionManager.GetInstance().MakeSqlConnection();
            dbConnection.Open();

            insertCommand = new SqlCommand(null, this.dbConnection);
            insertCommand.CommandText = "INSERT INTO deed" +
                " (id, clientid, name, instructiondate, registrationdate, transferorname, lodgmentdate, stampduty, registrationfees, notes, documentdisposal, storage, documentname)" +
                " VALUES (@id, @clientid, @name, @instructiondate, @registrationdate, @transferorname, @lodgmentdate, @stampduty, @registrationfees, @notes, @documentdisposal, @storage, @documentname)";
            // Later code addresses these parameters by position, so the order of these Add calls
            // defines indexes 0 to 12 as used in Create. The values set here are placeholders that
            // are overwritten before each execute.
            insertCommand.Parameters.Add("@id", SqlDbType.Int).Value = DeedInfo.INVALID_DEED_ID;
            insertCommand.Parameters.Add("@clientid", SqlDbType.Int).Value = InfoBase.INVALID_ID;
            insertCommand.Parameters.Add("@name", SqlDbType.NVarChar, 50).Value = "";
            insertCommand.Parameters.Add("@instructiondate", SqlDbType.DateTime).Value = DateTime.Now;
            insertCommand.Parameters.Add("@registrationdate", SqlDbType.DateTime).Value = DateTime.Now;
            insertCommand.Parameters.Add("@transferorname", SqlDbType.NVarChar, 100).Value = "";
            insertCommand.Parameters.Add("@lodgmentdate", SqlDbType.DateTime).Value = DateTime.Now;
            insertCommand.Parameters.Add("@stampduty", SqlDbType.NVarChar, 50).Value = "";
            insertCommand.Parameters.Add("@registrationfees", SqlDbType.NVarChar, 50).Value = "";
            insertCommand.Parameters.Add("@notes", SqlDbType.NVarChar, 250).Value = "";
            insertCommand.Parameters.Add("@documentdisposal", SqlDbType.NVarChar, 150).Value = "";
            insertCommand.Parameters.Add("@storage", SqlDbType.NVarChar, 150).Value = "";
            insertCommand.Parameters.Add("@documentname", SqlDbType.NVarChar, 150).Value = "";

            updateCommand = new SqlCommand(null, this.dbConnection);
            // ClientID is not in the SET list, so an update never moves a deed to another client.
            updateCommand.CommandText = "UPDATE deed SET " +
                "name=@name," +
                "instructiondate=@instructiondate," +
                "registrationdate=@registrationdate," +
                "transferorname=@transferorname," +
                "lodgmentdate=@lodgmentdate," +
                "stampduty=@stampduty," +
                "registrationfees=@registrationfees," +
                "notes=@notes," +
                "documentdisposal=@documentdisposal," +
                "storage=@storage," +
                "documentname=@documentname" +
                " WHERE id=@id";
            // This list starts with @name and ends with @id, so in Update @id is index 11, whereas
            // in the insert it is index 0.
            updateCommand.Parameters.Add("@name", SqlDbType.NVarChar, 50).Value = "";
            updateCommand.Parameters.Add("@instructiondate", SqlDbType.DateTime).Value = DateTime.Now;
            updateCommand.Parameters.Add("@registrationdate", SqlDbType.DateTime).Value = DateTime.Now;
            updateCommand.Parameters.Add("@transferorname", SqlDbType.NVarChar, 100).Value = "";
            updateCommand.Parameters.Add("@lodgmentdate", SqlDbType.DateTime).Value = DateTime.Now;
            updateCommand.Parameters.Add("@stampduty", SqlDbType.NVarChar, 50).Value = "";
            updateCommand.Parameters.Add("@registrationfees", SqlDbType.NVarChar, 50).Value = "";
            updateCommand.Parameters.Add("@notes", SqlDbType.NVarChar, 250).Value = "";
            updateCommand.Parameters.Add("@documentdisposal", SqlDbType.NVarChar, 150).Value = "";
            updateCommand.Parameters.Add("@storage", SqlDbType.NVarChar, 150).Value = "";
            updateCommand.Parameters.Add("@documentname", SqlDbType.NVarChar, 150).Value = "";
            updateCommand.Parameters.Add("@id", SqlDbType.Int).Value = DeedInfo.INVALID_DEED_ID;

            deleteCommand = new SqlCommand(null, this.dbConnection);
            deleteCommand.CommandText = "DELETE FROM deed WHERE id=@id";
            deleteCommand.Parameters.Add("@id", SqlDbType.Int).Value = 0;

            findByClientIDCommand = new SqlCommand(null, this.dbConnection);
            findByClientIDCommand.CommandText = "SELECT * FROM deed WHERE clientid=@clientid";
            findByClientIDCommand.Parameters.Add("@clientid", SqlDbType.Int).Value = 0;

            findByPrimaryKeyCommand = new SqlCommand(null, this.dbConnection);
            findByPrimaryKeyCommand.CommandText = "SELECT * FROM deed WHERE id=@id";
            findByPrimaryKeyCommand.Parameters.Add("@id", SqlDbType.Int).Value = 0;

            findAllCommand = new SqlCommand(null, this.dbConnection);
            // Takes no parameters, so FindAll sets nothing before executing it.
            findAllCommand.CommandText = "SELECT * FROM deed";

            // Left closed here; each method opens the connection itself and closes it before
            // returning.
            dbConnection.Close();
        }


        public void Create(ref DeedInfo deedInfo)
        {
            // Locking on the connection makes all methods of this instance take turns with the
            // shared connection and command parameters.
            lock (dbConnection)
            {
                try
                {
                    // The message is built only when debug logging is on, so no string work is
                    // done otherwise.
                    if (CMSLogger.Logger.IsDebugEnabled)
                    {
                        StringBuilder log = new StringBuilder();
                        log.Append("Creating the Deed");
                        log.Append(deedInfo.Name);
                        CMSLogger.Logger.Debug(log.ToString());
                    }

                    dbConnection.Open();
                    // The new ID comes from the UID generator, not from the database, and is
                    // written into the caller's DeedInfo before the insert; if the insert then
                    // fails, the object keeps that ID.
                    deedInfo.ID = uidGenerater.GetUid();

                    insertCommand.Parameters[0].Value = deedInfo.ID;
                    insertCommand.Parameters[1].Value = deedInfo.ClientID;
                    insertCommand.Parameters[2].Value = deedInfo.Name;
                    // Only the date part is stored: a time of 14:35 becomes midnight of the same
                    // day. Update applies the same truncation to all three dates.
                    insertCommand.Parameters[3].Value = deedInfo.InstructionDate.Date;
                    insertCommand.Parameters[4].Value = deedInfo.RegistrationDate.Date;
                    insertCommand.Parameters[5].Value = deedInfo.TransferorName;
                    insertCommand.Parameters[6].Value = deedInfo.LodgmentDate.Date;
                    insertCommand.Parameters[7].Value = deedInfo.StampDuty;
                    insertCommand.Parameters[8].Value = deedInfo.RegistrationFees;
                    insertCommand.Parameters[9].Value = deedInfo.Notes;
                    insertCommand.Parameters[10].Value = deedInfo.DocumentDisposal;
                    insertCommand.Parameters[11].Value = deedInfo.Storage;
                    insertCommand.Parameters[12].Value = deedInfo.DocumentName;
                    insertCommand.ExecuteNonQuery();
                    dbConnection.Close();
                    CMSLogger.Logger.Debug("Deed Created");
                }
                catch (Exception e)
                {
                    CMSLogger.Logger.Error("Creating the Deed " + deedInfo.Name, e);

                    // The failure may happen before Open or after it, so Close runs only when the
                    // connection is actually open.
                    if (dbConnection.State == ConnectionState.Open)
                    {
                        dbConnection.Close();
                    }

                    // The inner exception text is included in the message of the new exception.
                    throw new CreateException("Failed to create the Deed due to: " + e.ToString());
                }
            }
        }

        public void Update(ref DeedInfo deedInfo)
        {
            lock (dbConnection)
            {
                try
                {
                    if (CMSLogger.Logger.IsDebugEnabled)
                    {
                        StringBuilder log = new StringBuilder();
                        log.Append("Updating the Deed");
                        log.Append(deedInfo.ID);
                        log.Append(":");
                        log.Append(deedInfo.Name);
                        CMSLogger.Logger.Debug(log.ToString());
                    }
                    dbConnection.Open();

                    updateCommand.Parameters[0].Value = deedInfo.Name;
                    updateCommand.Parameters[1].Value = deedInfo.InstructionDate.Date;
                    updateCommand.Parameters[2].Value = deedInfo.RegistrationDate.Date;
                    updateCommand.Parameters[3].Value = deedInfo.TransferorName;
                    updateCommand.Parameters[4].Value = deedInfo.LodgmentDate.Date;
                    updateCommand.Parameters[5].Value = deedInfo.StampDuty;
                    updateCommand.Parameters[6].Value = deedInfo.RegistrationFees;
                    updateCommand.Parameters[7].Value = deedInfo.Notes;
                    updateCommand.Parameters[8].Value = deedInfo.DocumentDisposal;
                    updateCommand.Parameters[9].Value = deedInfo.Storage;
                    updateCommand.Parameters[10].Value = deedInfo.DocumentName;
                    // Index 11 is @id, which selects the row; an ID that matches no row updates
                    // nothing and raises no error.
                    updateCommand.Parameters[11].Value = deedInfo.ID;
                    updateCommand.ExecuteNonQuery();
                    dbConnection.Close();
                    CMSLogger.Logger.Debug("Deed Updated");
                }
                catch (Exception e)
                {
                    CMSLogger.Logger.Error("Updating the Deed " + deedInfo.ID.ToString() +
                        ":" + deedInfo.Name, e);

                    if (dbConnection.State == ConnectionState.Open)
                    {
                        dbConnection.Close();
                    }

                    // Update failures are also reported as CreateException, so callers catching by
                    // type see the same exception as for Create.
                    throw new CreateException("Failed to update the Deed due to: " +
                        e.ToString());

                }
            }
        }

        public void Delete(int id)
        {
            lock (dbConnection)
            {
                try
                {
                    if (CMSLogger.Logger.IsDebugEnabled)
                    {
                        StringBuilder log = new StringBuilder();
                        log.Append("Deleting the Deed ");
                        log.Append(id);
                        CMSLogger.Logger.Debug(log.ToString());
                    }

                    dbConnection.Open();

                    deleteCommand.Parameters[0].Value = id;
                    // Deleting an ID that has no row affects zero rows and is not treated as an
                    // error.
                    deleteCommand.ExecuteNonQuery();

                    dbConnection.Close();
                    CMSLogger.Logger.Debug("Deed Deleted");
                }
                catch (Exception e)
                {
                    CMSLogger.Logger.Error("Deleting the Deed " + id.ToString(), e);

                    if (dbConnection.State == ConnectionState.Open)
                        dbConnection.Close();

                    throw new DeleteException("Failed to delete the Deed " +
                         id.ToString() + " due to: " + e.ToString());

                }
            }
        }

        public DeedInfo FindDeedByPrimaryKey(int deedID)
        {
            lock (dbConnection)
            {
                try
                {
                    if (CMSLogger.Logger.IsDebugEnabled)
                    {
                        StringBuilder log = new StringBuilder();
                        log.Append("Querying for Deed information for ");
                        log.Append(deedID);
                        CMSLogger.Logger.Debug(log.ToString());
                    }

                    dbConnection.Open();

                    findByPrimaryKeyCommand.Parameters[0].Value = deedID;
                    SqlDataReader reader = findByPrimaryKeyCommand.ExecuteReader();

                    // All rows are copied into the list before the reader and the connection are
                    // closed, so the returned objects do not depend on either.
                    ArrayList deeds = MakeDeeds(reader);
                    reader.Close();
                    dbConnection.Close();

                    // A missing key returns null with a warning instead of throwing; if several
                    // rows were to match, the first one read is returned.
                    if (deeds.Count == 0)
                    {
                        CMSLogger.Logger.Warn("No Deed Infomation found for " + deedID.ToString());
                        return null;
                    }
                    else
                    {
                        return (DeedInfo)deeds[0];
                    }
                }
                catch (Exception e)
                {
                    CMSLogger.Logger.Error("Querying Deed Information for " + deedID.ToString(), e);

                    if (dbConnection.State == ConnectionState.Open)
                        dbConnection.Close();

                    throw new FindException("Failed to find the Deed for key " + deedID.ToString() +
                        " due to " + e.ToString());
                }
            }
        }

        public ArrayList FindDeedsByClientID(int clientID)
        {
            lock (dbConnection)
            {
                try
                {
                    if (CMSLogger.Logger.IsDebugEnabled)
                    {
                        StringBuilder log = new StringBuilder();
                        log.Append("Querying for Deed information for Client ");
                        log.Append(clientID);
                        CMSLogger.Logger.Debug(log.ToString());
                    }

                    dbConnection.Open();

                    findByClientIDCommand.Parameters[0].Value = clientID;
                    SqlDataReader reader = findByClientIDCommand.ExecuteReader();

                    // An unknown client yields an empty list, not null.
                    ArrayList deeds = MakeDeeds(reader);
                    reader.Close();
                    dbConnection.Close();

                    if (CMSLogger.Logger.IsDebugEnabled)
                    {
                        StringBuilder log = new StringBuilder();
                        log.Append(deeds.Count);
                        log.Append(" Deeds found");
                        CMSLogger.Logger.Debug(log.ToString());
                    }

                    return deeds;
                }
                catch (Exception e)
                {
                    CMSLogger.Logger.Error("Querying for Deed information for Client " +
                        clientID.ToString(), e);

                    if (dbConnection.State == ConnectionState.Open)
                        dbConnection.Close();

                    throw new FindException("Failed to find the Deeds for Client " +
                        clientID.ToString() + " due to " + e.ToString());
                }
            }
        }

        public ArrayList FindAll()
        {
            lock (dbConnection)
            {
                try
                {
                    if (CMSLogger.Logger.IsDebugEnabled)
                    {
                        CMSLogger.Logger.Debug("Querying for all Deed information");
                    }

                    dbConnection.Open();

                    // Reads the whole table in one pass; the result can be empty but never null.
                    SqlDataReader reader = findAllCommand.ExecuteReader();

                    ArrayList deeds = MakeDeeds(reader);
                    reader.Close();
                    dbConnection.Close();

                    if (CMSLogger.Logger.IsDebugEnabled)
                    {
                        StringBuilder log = new StringBuilder();
                        log.Append(deeds.Count);
                        log.Append(" Deeds found");
                        CMSLogger.Logger.Debug(log.ToString());
                    }

                    return deeds;

                }
                catch (Exception e)
                {
                    CMSLogger.Logger.Error("Querying for all Deed information", e);

                    if (dbConnection.State == ConnectionState.Open)
                    {
                        dbConnection.Close();
                    }

                    throw new FindException("Failed to find all Deeds due to " +
                        e.ToString());
                }
            }
        }

        /// <summary>
        /// Each column is cast directly to its CLR type, so a NULL value in any column fails the
        /// cast; in the Find methods that failure becomes a FindException.
        /// </summary>
        protected ArrayList MakeDeeds(SqlDataReader reader)
        {
            // Ticks are 100-nanosecond units; the difference is turned into a TimeSpan below for
            // the debug log only.
            long startTime = System.DateTime.Now.Ticks;

            ArrayList deeds = new ArrayList();
            // Stops at the end of the result set; an empty result yields an empty list.
            while (reader.Read())
            {
                // Columns are read by name, so their position in the SELECT * result does not
                // matter, only that every named column exists.
                DeedInfo deed = new DeedInfo(
                    (int)reader["id"],
                    (int)reader["clientid"],
                    (string)reader["name"],
                    (DateTime)reader["instructiondate"],
                    (DateTime)reader["registrationdate"],
                    (string)reader["transferorname"],
                    (DateTime)reader["lodgmentdate"],
                    (string)reader["stampduty"],
                    (string)reader["registrationfees"],
                    (string)reader["notes"],
                    (string)reader["documentdisposal"],
                    (string)reader["storage"],
                    (string)reader["documentname"]);

                deeds.Add(deed);
            }

            if (CMSLogger.Logger.IsDebugEnabled)
            {
                StringBuilder log = new StringBuilder();
                log.Append("MakeDeeds:Converted ");
                log.Append(deeds.Count);
                log.Append(" objects in ");
                log.Append(new TimeSpan(System.DateTime.Now.Ticks - startTime).ToString());
                CMSLogger.Logger.Debug(log.ToString());
            }

            return deeds;
        }
    }
}

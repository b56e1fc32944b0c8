/*
 * Stores and reads person records in the SQL Server [person] table through parameterized ADO.NET
 * commands. Each public method opens its own connection from ConnectionManager, runs one statement
 * and closes the connection, and the using blocks dispose the connection and command even when a
 * call throws. Both find methods share MakePeople, which turns each reader row into a PersonInfo.
 * Any failure is logged and rethrown as a CreateException, DeleteException, UpdateException or
 * FindException whose message embeds the original exception text.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using System.Text;

using CMS.Business.Util;
using CMS.Business.Exceptions;

namespace CMS.Data.Person
{
    public class PersonSqlDataSession : IPersonDataSession
    {
        public PersonSqlDataSession()
        {
        }

        public CMS.Business.Person.PersonInfo Create(CMS.Business.Person.PersonInfo person)
        {
            try
            {
                // The ID comes from the shared UidGenerater, not from the database, and is written
                // into the caller's object before the insert runs, so after a failure the object
                // still carries the new ID.
                person.ID = UidGenerater.Instance.Next;
                using (SqlConnection conn = ConnectionManager.NewConnection)
                {
                    using (SqlCommand cmd = new SqlCommand(string.Empty, conn))
                    {
                        cmd.CommandText = "INSERT INTO [person] ([id], [reference], [title], [name], [address1], [address2], [address3], [address4], [address5], [phone], [migrated]) VALUES (@id, @reference, @title, @name, @address1, @address2, @address3, @address4, @address5, @phone, @migrated)";

                        // Values are bound as typed parameters by name; the NVarChar sizes (20 for
                        // reference, 10 for title, 100 for name, 50 for the address lines and
                        // phone) set each parameter's declared length.
                        cmd.Parameters.Add("@id", SqlDbType.Int).Value = person.ID;
                        cmd.Parameters.Add("@reference", SqlDbType.NVarChar, 20).Value = person.Reference;
                        cmd.Parameters.Add("@title", SqlDbType.NVarChar, 10).Value = person.Title;
                        cmd.Parameters.Add("@name", SqlDbType.NVarChar, 100).Value = person.Name;
                        cmd.Parameters.Add("@address1", SqlDbType.NVarChar, 50).Value = person.Address1;
                        cmd.Parameters.Add("@address2", SqlDbType.NVarChar, 50).Value = person.Address2;
                        cmd.Parameters.Add("@address3", SqlDbType.NVarChar, 50).Value = person.Address3;
                        cmd.Parameters.Add("@address4", SqlDbType.NVarChar, 50).Value = person.Address4;
                        cmd.Parameters.Add("@address5", SqlDbType.NVarChar, 50).Value = person.Address5;
                        cmd.Parameters.Add("@phone", SqlDbType.NVarChar, 50).Value = person.Phone;
                        // Migrated is sent as a Bit, so true is stored as 1 and false as 0.
                        cmd.Parameters.Add("@migrated", SqlDbType.Bit).Value = person.Migrated;

                        cmd.Connection.Open();
                        cmd.ExecuteNonQuery();
                        // The connection is closed explicitly on success; if an exception is
                        // thrown, the using block still disposes it.
                        cmd.Connection.Close();
                    }
                }

                // Returns the same instance that was passed in, now carrying its generated ID.
                return person;
            }
            catch (Exception eError)
            {
                // This failure is logged at Debug level, while the other methods use Error. The
                // wrapper keeps the original exception only as ToString text, including its stack
                // trace.
                CMSLogger.Logger.Debug("Creating the Person " + person.ToString(), eError);
                throw new CreateException("Failed to create the Person due to: " + eError.ToString());
            }
        }

        public void Delete(int personID)
        {
            try
            {
                using (SqlConnection conn = ConnectionManager.NewConnection)
                {
                    using (SqlCommand cmd = new SqlCommand(string.Empty, conn))
                    {
                        cmd.CommandText = "DELETE FROM [person] where [id]=@id";
                        cmd.Parameters.Add("@id", SqlDbType.Int).Value = personID;

                        cmd.Connection.Open();
                        // The affected-row count is ignored, so deleting an ID that has no row
                        // completes without error.
                        cmd.ExecuteNonQuery();
                        cmd.Connection.Close();
                    }
                }
            }
            catch (Exception eError)
            {
                CMSLogger.Logger.Error("Deleting the Person " + personID.ToString(), eError);
                throw new DeleteException("Failed to delete the Person " + personID.ToString() + " due to: " + eError.ToString());
            }
        }


        public void Update(CMS.Business.Person.PersonInfo person)
        {
            // Checked before the try so that person is non-null when the catch block reads
            // person.ID.
            if (person == null)
                throw new UpdateException("A valid person must be supplied.");

            try
            {
                using (SqlConnection conn = ConnectionManager.NewConnection)
                {
                    using (SqlCommand cmd = new SqlCommand(string.Empty, conn))
                    {
                        cmd.CommandText = "UPDATE person SET [reference]=@reference, [title]=@title, [name]=@name, [address1]=@address1, [address2]=@address2, [address3]=@address3, [address4]=@address4, [address5]=@address5, [phone]=@phone, [migrated]=@migrated WHERE [id]=@id";

                        cmd.Parameters.Add("@reference", SqlDbType.NVarChar, 20).Value = person.Reference;
                        cmd.Parameters.Add("@title", SqlDbType.NVarChar, 10).Value = person.Title;
                        cmd.Parameters.Add("@name", SqlDbType.NVarChar, 100).Value = person.Name;
                        cmd.Parameters.Add("@address1", SqlDbType.NVarChar, 50).Value = person.Address1;
                        cmd.Parameters.Add("@address2", SqlDbType.NVarChar, 50).Value = person.Address2;
                        cmd.Parameters.Add("@address3", SqlDbType.NVarChar, 50).Value = person.Address3;
                        cmd.Parameters.Add("@address4", SqlDbType.NVarChar, 50).Value = person.Address4;
                        cmd.Parameters.Add("@address5", SqlDbType.NVarChar, 50).Value = person.Address5;
                        cmd.Parameters.Add("@phone", SqlDbType.NVarChar, 50).Value = person.Phone;
                        cmd.Parameters.Add("@migrated", SqlDbType.Bit).Value = person.Migrated;
                        // @id is added last here, but SqlClient binds parameters by name, so their
                        // order does not matter.
                        cmd.Parameters.Add("@id", SqlDbType.Int).Value = person.ID;

                        cmd.Connection.Open();
                        // As with Delete, an ID that matches no row raises no error.
                        cmd.ExecuteNonQuery();
                        cmd.Connection.Close();
                    }
                }
            }
            catch (Exception eError)
            {
                CMSLogger.Logger.Error("Updating Person " + person.ID.ToString(), eError);
                throw new UpdateException("Failed to update the Person " + person.ID.ToString() + " due to: " + eError.ToString());
            }
        }

        public CMS.Business.Person.PersonInfo FindByPrimaryKey(int id)
        {
            try
            {
                using (SqlConnection conn = ConnectionManager.NewConnection)
                {
                    using (SqlCommand cmd = new SqlCommand(string.Empty, conn))
                    {
                        cmd.CommandText = "SELECT * FROM [person] WHERE [id]=@id";
                        cmd.Parameters.Add("@id", SqlDbType.Int).Value = id;

                        cmd.Connection.Open();
                        // SELECT * reads every column. MakePeople picks columns by name, so their
                        // order in the table does not matter.
                        SqlDataReader reader = cmd.ExecuteReader();

                        ArrayList people = this.MakePeople(reader);

                        reader.Close();
                        cmd.Connection.Close();

                        // No matching row gives null rather than an exception; if several rows
                        // came back, only the first would be returned.
                        return (people.Count == 0) ? null : people[0] as CMS.Business.Person.PersonInfo;
                    }
                }
            }
            catch (Exception eError)
            {
                CMSLogger.Logger.Error("Querying for Person information for " + id.ToString(), eError);
                throw new FindException("Failed to find the person " + id.ToString() + " due to: " + eError.ToString());
            }
        }

        public ArrayList FindAll()
        {
            try
            {
                using (SqlConnection conn = ConnectionManager.NewConnection)
                {
                    using (SqlCommand cmd = new SqlCommand(string.Empty, conn))
                    {
                        cmd.CommandText = "SELECT * FROM [person]";

                        cmd.Connection.Open();
                        SqlDataReader reader = cmd.ExecuteReader();
                        ArrayList people = this.MakePeople(reader);

                        reader.Close();
                        cmd.Connection.Close();

                        // An empty table yields an empty list, not null.
                        return people;
                    }
                }
            }
            catch (Exception eError)
            {
                CMSLogger.Logger.Error("Querying for All Person information", eError);
                throw new FindException("Failed to find all people due to: " + eError.ToString());
            }
        }

        /// <summary>
        /// Reads the reader to its end and builds one PersonInfo per row; the caller closes the
        /// reader afterwards. Each column is cast directly, so a NULL (DBNull) value or a different
        /// column type throws InvalidCastException, which the calling find method wraps in a
        /// FindException.
        /// </summary>
        protected ArrayList MakePeople(SqlDataReader reader)
        {
            // This start time is used only for the debug timing message below.
            long datestart = DateTime.Now.Ticks;

            ArrayList people = new ArrayList();

            while (reader.Read())
            {
                CMS.Business.Person.PersonInfo person = new CMS.Business.Person.PersonInfo(
                    (int)reader["id"],
                    (string)reader["reference"],
                    (string)reader["title"],
                    (string)reader["name"],
                    (string)reader["address1"],
                    (string)reader["address2"],
                    (string)reader["address3"],
                    (string)reader["address4"],
                    (string)reader["address5"],
                    (string)reader["phone"]);

                // Migrated is not a constructor argument, so it is set after construction.
                person.Migrated = (bool)reader["migrated"];

                people.Add(person);
            }
            
            // The message is built only when debug logging is on; for example, an elapsed
            // 15,000,000 ticks prints as 00:00:01.5000000.
            if (CMSLogger.Logger.IsDebugEnabled)
            {
                StringBuilder sb = new StringBuilder();
                sb.Append("MakePeople:Converted ");
                sb.Append(people.Count);
                sb.Append(" objects in ");
                sb.Append(new TimeSpan(DateTime.Now.Ticks - datestart).ToString());
                CMSLogger.Logger.Debug(sb.ToString());
            }

            return people;
        }
    }
}

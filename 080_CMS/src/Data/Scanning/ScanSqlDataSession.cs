using System;
using System.Data.SqlClient;
using System.Collections;
using System.Collections.Generic;
using CMS.Business;
using CMS.Business.Scanning;
using CMS.Business.Util;
using CMS.Business.Exceptions;

namespace CMS.Data.Scanning
{
    /// <summary>
    /// Data tier functionality for dealing with <see cref="CMS.Business.Scanning.ScanInfo"/> objects.
    /// </summary>
    public class ScanSqlDataSession : ASqlDataTier, IScanDataSession
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="ScanSqlDataSession"/> class.
        /// </summary>
        public ScanSqlDataSession() { }

        #endregion

        #region ASqlDataTier implementation

        /// <summary>
        /// Validate we can access the database, and is the correct version.
        /// </summary>
        /// <returns>True if ok to continue.</returns>
        /// <exception cref="CMS.Business.Exceptions.DatabaseSchemaException">Database schema not recognised.</exception>
        protected override bool ValidateDatabase()
        {
            // Base validation runs first; if it throws, the name column is never checked or
            // widened.
            base.ValidateDatabase();

            // Widening is done on every validation pass; once the column is 200 wide the check
            // finds nothing to do.
            CheckNameColumnLength();

            return true;
        }

        /// <summary>
        /// Check the length of the name column in the database table to see if it needs to be enlarged
        /// in order to accommodate longer company names that we are now enforcing
        /// </summary>
        private void CheckNameColumnLength()
        {
            // Must stay equal to the NVarChar(200) width in GetTableDescriptors and to the 200
            // size on the @name parameters in Create and Update.
            int requiredLength = 200;
            // Stays 0 when no matching column row is returned, which makes the ALTER below run.
            int actualLength = 0;
            using (SqlConnection connection = ConnectionManager.GetInstance().MakeSqlConnection())
            {
                connection.Open();
                // First, find out existing column length
                using (SqlCommand command = new SqlCommand(null, connection))
                {
                    // Both names are fixed literals here; GetColumnDatatypeLengthSql puts them
                    // straight into the SQL text, so only constants may be passed.
                    command.CommandText = GetColumnDatatypeLengthSql("scan", "name");
                    using (SqlDataReader reader = command.ExecuteReader())
                    {
                        if (reader.Read())
                        {
                            // character_maximum_length counts characters, not bytes, so an
                            // NVarChar(100) column reads as 100 and is compared directly with
                            // requiredLength.
                            actualLength = (int)reader["maxlength"];
                        }
                        reader.Close();
                    }
                }
                // If necessary, increase size of the column
                if (actualLength < requiredLength)
                {
                    using (SqlCommand command = new SqlCommand(null, connection))
                    {
                        // Only reached when the column is narrower than required, for example 100
                        // < 200, so an already wide enough column is left unchanged.
                        command.CommandText = "ALTER TABLE [scan] ALTER COLUMN [name] NVarChar(" + requiredLength.ToString() + ")";
                        command.ExecuteNonQuery();
                    }
                }
                connection.Close();
            }
        }

        /// <summary>
        /// Gets the sql statement that can be used to find the size of a char/varchar column in
        /// a table
        /// </summary>
        /// <param name="tablename"></param>
        /// <param name="columnname"></param>
        /// <returns></returns>
        private string GetColumnDatatypeLengthSql(string tablename, string columnname)
        {
            // TABLE_NAME and COLUMN_NAME are matched without a schema filter, so a same-named
            // table in another schema would also match; only the first row read is used.
            string sql = string.Format("SELECT character_maximum_length as 'maxlength' FROM information_schema.columns " +
                "WHERE TABLE_NAME='{0}' AND COLUMN_NAME = '{1}'", tablename, columnname);
            return sql;
        }
        #endregion

        #region IScanDataSession Members

        /// <summary>
        /// Permanently persist the given <see cref="ScanInfo"/> object.
        /// </summary>
        /// <exception cref="CreateException">Thrown if the object cannot be created.</exception>
        /// <exception cref="CreateException">
        /// Thrown if the object is already persisted.
        /// </exception>
        /// <param name="scanInfo"></param>
        public void Create(ref ScanInfo scanInfo)
        {
            try
            {
                // The ID is assigned before the insert and stays on the caller's object even if
                // the insert fails.
                scanInfo.ID = UidGenerater.Instance.Next;
                using (SqlConnection scanConnection = ConnectionManager.NewConnection)
                {
                    using (SqlCommand scanCommand = new SqlCommand(string.Empty, scanConnection))
                    {
                        // [deleted] is not supplied, so new rows take the column default of 0 and
                        // show up in the non-deleted finders.
                        scanCommand.CommandText = @"INSERT INTO [scan] ([id], [name], [creatorid], [userid], [created]) VALUES (@id, @name, @creatorid, @userid, @created)";
                        scanCommand.Parameters.Add("@id", System.Data.SqlDbType.Int).Value = scanInfo.ID;
                        // With an explicit size of 200, SqlClient sends at most 200 characters of
                        // the name, in step with the column width.
                        scanCommand.Parameters.Add("@name", System.Data.SqlDbType.NVarChar, 200).Value = scanInfo.Name;
                        // Only the IDs of Creator and User are stored; both objects must be
                        // non-null here.
                        scanCommand.Parameters.Add("@creatorid", System.Data.SqlDbType.Int).Value = scanInfo.Creator.ID;
                        scanCommand.Parameters.Add("@userid", System.Data.SqlDbType.Int).Value = scanInfo.User.ID;
                        // MakeScans reads this back through DateTimeUtil.AsUtcDt, so the stored
                        // value has to be in the form that conversion expects.
                        scanCommand.Parameters.Add("@created", System.Data.SqlDbType.DateTime).Value = scanInfo.Created;

                        scanCommand.Connection.Open();
                        scanCommand.ExecuteNonQuery();
                        scanCommand.Connection.Close();
                    }
                }
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error("Creating the scan " + scanInfo.Name + " for creator " + scanInfo.Creator.Name, ex);
                // The full exception text, including the stack trace, goes into the message of the
                // wrapped exception.
                throw new CreateException("Failed to create the scan due to: " + ex.ToString());
            }
        }

        /// <summary>
        /// Permanently persist any changes of the given <see cref="ScanInfo"/> object.
        /// </summary>
        /// <exception cref="UpdateException">Thrown if the object cannot be updated.</exception>
        /// <exception cref="UpdateException">
        /// Thrown if the object cannot be found.
        /// </exception>
        /// <param name="scanInfo"></param>
        public void Update(ref ScanInfo scanInfo)
        {
            try
            {
                using (SqlConnection scanConnection = ConnectionManager.NewConnection)
                {
                    using (SqlCommand scanCommand = new SqlCommand(string.Empty, scanConnection))
                    {
                        // creatorid and created are not updated, so the creator and creation time
                        // of a scan stay as first inserted.
                        scanCommand.CommandText = @"UPDATE [scan] SET [userid]=@userid, [name]=@name WHERE [id]=@id";
                        scanCommand.Parameters.Add("@userid", System.Data.SqlDbType.Int).Value = scanInfo.User.ID;
                        scanCommand.Parameters.Add("@name", System.Data.SqlDbType.NVarChar, 200).Value = scanInfo.Name;
                        scanCommand.Parameters.Add("@id", System.Data.SqlDbType.Int).Value = scanInfo.ID;

                        scanCommand.Connection.Open();
                        scanCommand.ExecuteNonQuery();
                        scanCommand.Connection.Close();
                    }
                }
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(
                    "Updating the scan " + scanInfo.Name + " for creator " + scanInfo.Creator.Name,
                    ex
                    );
                throw new UpdateException("Failed to update the scan due to: " + ex.ToString());
            }
        }

        /// <summary>
        /// Restore a previously deleted scan.
        /// </summary>
        /// <exception cref="DeleteException">
        /// Thrown if the object cannot be restored.
        /// </exception>
        /// <param name="scanInfo">The object to restore.</param>
        public void RestoreDeletedScan(ScanInfo scanInfo)
        {
            try
            {
                using (SqlConnection scanConnection = ConnectionManager.NewConnection)
                {
                    using (SqlCommand scanCommand = new SqlCommand(string.Empty, scanConnection))
                    {
                        // Restoring clears the soft-delete flag only; the row then shows up again
                        // in FindByPrimaryKey, FindByCreatorID, FindByUserID and FindAll.
                        scanCommand.CommandText = @"UPDATE scan set deleted=0 where id=@id";
                        scanCommand.Parameters.Add("@id", System.Data.SqlDbType.Int).Value = scanInfo.ID;

                        scanCommand.Connection.Open();
                        scanCommand.ExecuteNonQuery();
                        scanCommand.Connection.Close();
                    }
                }
            }
            catch (Exception ex)
            {
                //Log the exception
                CMSLogger.Logger.Error("Restoring the scan " + scanInfo.ID.ToString(), ex);
                // A failed restore is reported as a DeleteException, not as an UpdateException.
                throw new DeleteException("Failed to restore the scan " + scanInfo.ID.ToString() + " due to: " + ex.ToString());
            }
        }

        /// <summary>
        /// Mark the supplied object as deleted.
        /// </summary>
        /// <exception cref="DeleteException">
        /// Thrown if the object cannot be deleted.
        /// </exception>
        /// <param name="scanInfo">The object to delete.</param>
        public void Delete(ref ScanInfo scanInfo)
        {
            try
            {
                using (SqlConnection scanConnection = ConnectionManager.NewConnection)
                {
                    using (SqlCommand scanCommand = new SqlCommand(string.Empty, scanConnection))
                    {
                        // Soft delete: the row is kept and only hidden from the finders that
                        // filter on deleted=0; RestoreDeletedScan sets it back.
                        scanCommand.CommandText = @"UPDATE scan set deleted=1 where id=@id";
                        scanCommand.Parameters.Add("@id", System.Data.SqlDbType.Int).Value = scanInfo.ID;

                        scanCommand.Connection.Open();
                        scanCommand.ExecuteNonQuery();
                        scanCommand.Connection.Close();
                    }
                }
            }
            catch (Exception ex)
            {
                //Log the exception
                CMSLogger.Logger.Error("Deleting the scan " + scanInfo.ID.ToString(), ex);
                throw new DeleteException("Failed to delete the scan " + scanInfo.ID.ToString() + " due to: " + ex.ToString());
            }
        }

        /// <summary>
        /// Remove the permanent instance for the supplied object.
        /// </summary>
        /// <exception cref="DeleteException">
        /// Thrown if the object cannot be deleted.
        /// </exception>
        /// <param name="scanInfo">The object to delete.</param>
        public void PermanentlyDelete(ref ScanInfo scanInfo)
        {
            try
            {
                using (SqlConnection scanConnection = ConnectionManager.NewConnection)
                {
                    using (SqlCommand scanCommand = new SqlCommand(string.Empty, scanConnection))
                    {
                        // Removes the row whatever its deleted flag is, so a soft-deleted scan can
                        // also be purged and can no longer be restored.
                        scanCommand.CommandText = @"DELETE FROM scan where id=@id";
                        scanCommand.Parameters.Add("@id", System.Data.SqlDbType.Int).Value = scanInfo.ID;

                        scanCommand.Connection.Open();
                        scanCommand.ExecuteNonQuery();
                        scanCommand.Connection.Close();
                    }
                }
            }
            catch (Exception ex)
            {
                //Log the exception
                CMSLogger.Logger.Error("Deleting the scan " + scanInfo.ID.ToString(), ex);
                throw new DeleteException("Failed to delete the scan " + scanInfo.ID.ToString() + " due to: " + ex.ToString());
            }
        }

        /// <summary>
        /// Find a <see cref="ScanInfo"/> object via the primary key, i.e. the ID.
        /// </summary>
        /// <exception cref="FindException">
        /// Thrown if the lookup fails.
        /// </exception>
        /// <param name="id">The primary key.</param>
        /// <returns>An instance of <see cref="ScanInfo"/>, or null if none is found.</returns>
        public ScanInfo FindByPrimaryKey(int id)
        {
            try
            {
                using (SqlConnection scanConnection = ConnectionManager.NewConnection)
                {
                    using (SqlCommand scanCommand = new SqlCommand(string.Empty, scanConnection))
                    {
                        // Soft-deleted rows are excluded, so looking up the ID of a deleted scan
                        // returns null as if it did not exist.
                        scanCommand.CommandText = @"SELECT * FROM scan WHERE id=@id and deleted=0";
                        scanCommand.Parameters.Add("@id", System.Data.SqlDbType.Int).Value = id;

                        scanCommand.Connection.Open();
                        // The reader is closed explicitly below; if MakeScans throws, disposing
                        // the connection at the end of the using block closes it.
                        SqlDataReader reader = scanCommand.ExecuteReader();

                        ArrayList scans = MakeScans(reader);

                        reader.Close();
                        scanCommand.Connection.Close();

                        // id is the primary key, so at most one row comes back.
                        return scans.Count == 0 ? null : scans[0] as ScanInfo;
                    }
                }
            }
            catch (Exception ex)
            {
                //Log the exception
                CMSLogger.Logger.Error("Querying for details of scan " + id.ToString(), ex);
                throw new FindException("Failed to find the scan " + id.ToString() + " due to: " + ex.ToString());
            }
        }

        /// <summary>
        /// Find the scan for a given <see cref="Staff"/> member.
        /// </summary>
        /// <exception cref="FindException">
        /// Thrown if the lookup fails.
        /// </exception>
        /// <param name="creatorID">The id of the <see cref="Staff"/> member.</param>
        /// <returns>An <see cref="ArrayList"/> of <see cref="ScanInfo"/> objects.</returns>
        public ArrayList FindByCreatorID(int creatorID)
        {
            try
            {
                using (SqlConnection scanConnection = ConnectionManager.NewConnection)
                {
                    using (SqlCommand scanCommand = new SqlCommand(string.Empty, scanConnection))
                    {
                        // Returns an empty list, not null, when the creator has no non-deleted
                        // scans.
                        scanCommand.CommandText = @"SELECT * FROM scan WHERE creatorid=@creatorid and deleted=0";
                        scanCommand.Parameters.Add("@creatorid", System.Data.SqlDbType.Int).Value = creatorID;

                        scanCommand.Connection.Open();
                        SqlDataReader reader = scanCommand.ExecuteReader();

                        ArrayList scans = MakeScans(reader);

                        reader.Close();
                        scanCommand.Connection.Close();

                        return scans;
                    }
                }
            }
            catch (Exception ex)
            {
                //Log the exception
                CMSLogger.Logger.Error("Querying for details of scans for creator " + creatorID.ToString(), ex);
                throw new FindException("Failed to find the scans for creator " + creatorID.ToString() + " due to: " + ex.ToString());
            }
        }

        /// <summary>
        /// Find the scan for a given <see cref="Staff"/> member.
        /// </summary>
        /// <exception cref="FindException">
        /// Thrown if the lookup fails.
        /// </exception>
        /// <param name="userID">The id of the <see cref="Staff"/> member.</param>
        /// <returns>An <see cref="ArrayList"/> of <see cref="ScanInfo"/> objects.</returns>
        public ArrayList FindByUserID(int userID)
        {
            try
            {
                using (SqlConnection scanConnection = ConnectionManager.NewConnection)
                {
                    using (SqlCommand scanCommand = new SqlCommand(string.Empty, scanConnection))
                    {
                        // Filters on userid, not creatorid, so a scan can be listed for a user
                        // other than the one who created it.
                        scanCommand.CommandText = @"SELECT * FROM scan WHERE userid=@userid and deleted=0";
                        scanCommand.Parameters.Add("@userid", System.Data.SqlDbType.Int).Value = userID;

                        scanCommand.Connection.Open();
                        SqlDataReader reader = scanCommand.ExecuteReader();

                        ArrayList scans = MakeScans(reader);

                        reader.Close();
                        scanCommand.Connection.Close();

                        return scans;
                    }
                }
            }
            catch (Exception ex)
            {
                //Log the exception
                CMSLogger.Logger.Error("Querying for details of scans for user " + userID.ToString(), ex);
                throw new FindException("Failed to find the scans for user " + userID.ToString() + " due to: " + ex.ToString());
            }
        }

        /// <summary>
        /// Find the deleted scans for a given <see cref="Staff"/> member.
        /// </summary>
        /// <param name="userID">The id of the <see cref="Staff"/> member.</param>
        /// <returns>An <see cref="ArrayList"/> of <see cref="ScanInfo"/> objects.</returns>
        public ArrayList FindDeletedByUserID(int userID)
        {
            try
            {
                using (SqlConnection scanConnection = ConnectionManager.NewConnection)
                {
                    using (SqlCommand scanCommand = new SqlCommand(string.Empty, scanConnection))
                    {
                        // The only finder that returns soft-deleted rows; it is the source for
                        // scans that RestoreDeletedScan can bring back.
                        scanCommand.CommandText = @"SELECT * FROM scan WHERE userid=@userid and deleted=1";
                        scanCommand.Parameters.Add("@userid", System.Data.SqlDbType.Int).Value = userID;

                        scanCommand.Connection.Open();
                        SqlDataReader reader = scanCommand.ExecuteReader();

                        ArrayList scans = MakeScans(reader);

                        reader.Close();
                        scanCommand.Connection.Close();

                        return scans;
                    }
                }
            }
            catch (Exception ex)
            {
                //Log the exception
                CMSLogger.Logger.Error("Querying for details of scans for user " + userID.ToString(), ex);
                throw new FindException("Failed to find the scans for user " + userID.ToString() + " due to: " + ex.ToString());
            }
        }

        /// <summary>
        /// Find all the <see cref="ScanInfo"/> objects.
        /// </summary>
        /// <returns>An <see cref="ArrayList"/> of <see cref="ScanInfo"/> objects.</returns>
        public ArrayList FindAll()
        {
            try
            {
                using (SqlConnection scanConnection = ConnectionManager.NewConnection)
                {
                    using (SqlCommand scanCommand = new SqlCommand(string.Empty, scanConnection))
                    {
                        // All non-deleted scans of every user and creator are loaded at once.
                        scanCommand.CommandText = @"SELECT * FROM scan where deleted=0";

                        scanCommand.Connection.Open();
                        SqlDataReader reader = scanCommand.ExecuteReader();

                        ArrayList scans = MakeScans(reader);

                        reader.Close();
                        scanCommand.Connection.Close();

                        return scans;
                    }
                }
            }
            catch (Exception ex)
            {
                //Log the exception
                CMSLogger.Logger.Error("Querying for details on all scans", ex);
                throw new FindException("Failed to find all scans due to: " + ex.ToString());
            }
        }

        #endregion

        #region Other methods

        /// <summary>
        /// Create <see cref="ArrayList"/> of <see cref="ScanInfo"/> objects from
        /// a <see cref="SqlDataReader"/>.
        /// </summary>
        /// <param name="reader">The <see cref="SqlDataReader"/> to read from.</param>
        /// <returns>An <see cref="ArrayList"/> of <see cref="ScanInfo"/> objects</returns>
        public static ArrayList MakeScans(SqlDataReader reader)
        {
            ArrayList scans = new ArrayList();
            // Columns are read by name, so the column order that SELECT * returns does not matter,
            // and the deleted column is never read.
            while (reader.Read())
            {
                // The direct casts rely on the NOT NULL constraints in the table definition; a
                // DBNull value would throw InvalidCastException.
                ScanInfo scan = new ScanInfo(
                    (int)reader["id"],
                    (string)reader["name"]
                    );
                // Only the IDs of Creator and User are filled; their other details are not loaded
                // here.
                scan.Creator.ID = (int)reader["creatorid"];
                scan.User.ID = (int)reader["userid"];

                scan.Created = DateTimeUtil.AsUtcDt((DateTime)reader["created"]);

                scans.Add(scan);
            }

            return scans;
        }

        /// <summary>
        /// Describes the scan table: the CREATE statement for a new database plus the columns added
        /// to existing databases afterwards.
        /// </summary>
        protected override List<TableDescriptor> GetTableDescriptors()
        {
            List<TableDescriptor> descriptorList = new List<TableDescriptor>();

            // Records are not removed on delete, but instead marked as "deleted".
            List<TableDescriptor.ColumnDescriptor> deletedFlagColumnDescriptorlist = new List<TableDescriptor.ColumnDescriptor>();
            // default(0) marks every existing row as not deleted when the column is added, so they
            // still match the deleted=0 filters; not null keeps each row either 0 or 1.
            TableDescriptor.ColumnDescriptor deletedFlagColumnDescriptor = new TableDescriptor.ColumnDescriptor(
                "deleted",
                "alter table scan add deleted bit not null default(0)",
                "4.0",
                null,
                null);
            deletedFlagColumnDescriptorlist.Add(deletedFlagColumnDescriptor);

            // The NVarChar(200) width here must match requiredLength in CheckNameColumnLength and
            // the 200 size on the @name parameters.
            TableDescriptor scan = new TableDescriptor(
                "scan",
@"CREATE TABLE [dbo].[scan](
                        [id][int] NOT NULL,
                        [name][NVarChar](200) NOT NULL,
                        [creatorid][int] NOT NULL,
                        [userid][int] NOT NULL,
                        [created][datetime] NOT NULL,
                    PRIMARY KEY CLUSTERED
                    (
                        [id] ASC
                    )WITH(PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON[PRIMARY]
                    ) ON[PRIMARY]"
                , deletedFlagColumnDescriptorlist);

            descriptorList.Add(scan);

            return descriptorList;
        }

        #endregion
    }
}

/*
 * Records which documents were filed for a given info id and moniker, in the
 * OutlookAddInAlreadyFiled table. The single instance is created when the type is first used, and
 * its constructor makes sure the table exists. Find, Save and Purge each open their own connection
 * and use parameterized SQL. Save inserts one row with an id from UidGenerater, Find returns every
 * matching document id, and Purge removes all rows for a document.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Data;
using System.Text;

using CMS.Business.Util;
using CMS.Business;
using CMS.Business.DataDriven;
using CMS.Config;

namespace CMS.Data.OfficeAddIn
{
    /// <summary>
    /// OutlookAddInPersistence provides access to the
    /// OutlookAddInAlreadyFiled table
    /// </summary>
    class OutlookAddInPersistence
    {
        /// <summary>
        /// Kept private so that the static Instance is the only object, and table validation
        /// therefore runs once.
        /// </summary>
        private OutlookAddInPersistence()
        {
            // The result is ignored. A failed validation is only logged, and later calls then fail
            // at the SQL level.
            ValidateDatabase();
        }

        /// <summary>
        /// Makes sure that the required table exists, creating it if necessary.
        /// </summary>
        /// <returns>true if validation of database is successful</returns>
        private bool ValidateDatabase()
        {
            using (SqlConnection conn = ConnectionManager.NewConnection)
            {
                using (SqlCommand command = new SqlCommand(null, conn))
                {
                    try
                    {
                        // Matches any database object with this name, regardless of its type.
                        command.CommandText = "SELECT * FROM sysobjects WHERE [name]='OutlookAddInAlreadyFiled'";

                        command.Connection.Open();
                        SqlDataReader rdr = command.ExecuteReader();
                        bool found = rdr.Read();
                        rdr.Close();

                        // if table exists, then we're done
                        if (found)
                        {
                            command.Connection.Close();
                            return true;
                        }
                        
                        // else create the table...
                        StringBuilder sb = new StringBuilder();
                        // The table has no uniqueness on infoid and monikor, so saving the same
                        // pair twice creates two rows, and Find returns both document ids.
                        sb.Append("CREATE TABLE dbo.[OutlookAddInAlreadyFiled](");
                        sb.Append("[id] int not null primary key,");
                        sb.Append("[infoid] int not null,");
                        sb.Append("[documentid] int not null,");
                        sb.Append("[monikor] [NVarChar](max) not null)");

                        command.CommandText = sb.ToString();

                        command.ExecuteNonQuery();

                        command.Connection.Close();
                        return true;
                    }
                    catch (Exception exc)
                    {
                        CMSLogger.Logger.Error("While attempting to validate OutlookAddInAlreadyFiled table", exc);
                        return false;
                    }
                }
            }
        }
        
        /// <summary>
        /// Finds the documents filed for the given info id and moniker.
        /// </summary>
        /// <param name="infoId"></param>
        /// <param name="monikor"></param>
        /// <returns>documentId</returns>
        public List<int> Find(int infoId, string monikor)
        {
            using (SqlConnection conn = ConnectionManager.NewConnection)
            {
                using (SqlCommand command = new SqlCommand(null, conn))
                {
                    command.Connection.Open();

                    // An empty list is returned when no row matches.
                    command.CommandText =
                        "SELECT [documentid] "
                        + "FROM [OutlookAddInAlreadyFiled] "
                        + "WHERE [infoid]=@infoid AND [monikor]=@monikor";
                    command.Parameters.Add("@infoid", SqlDbType.Int).Value = infoId;
                    command.Parameters.Add("@monikor", SqlDbType.NVarChar).Value = monikor;
                    
                    SqlDataReader rdr = command.ExecuteReader();
                    var ret = new List<int>();
                    while (rdr.Read())
                    {
                        // The documentid column is declared int, so the direct cast holds.
                        ret.Add((int)rdr["documentid"]);
                    }
                    rdr.Close();

                    command.Connection.Close();
                    return ret;
                }
            }
        }
        
        /// <summary>
        /// Save OutlookAddInAlreadyFiled info.
        /// </summary>
        /// <param name="infoId">Information template id</param>
        /// <param name="documentId">DocumentId</param>
        /// <param name="monikor">Moniker of the filed item</param>
        public void Save(int infoId, int documentId, string monikor)
        {
            using (SqlConnection conn = ConnectionManager.NewConnection)
            {
                using (SqlCommand command = new SqlCommand(null, conn))
                {
                    command.Connection.Open();

                    command.CommandText =
                        "INSERT INTO [OutlookAddInAlreadyFiled] "
                        + "([id], [infoid], [documentid], [monikor]) "
                        + "VALUES (@id, @infoid, @documentid, @monikor)";
                    // The id column is a plain primary key with no identity, so the value must be
                    // supplied here from the generator.
                    command.Parameters.AddWithValue("@id", UidGenerater.Instance.Next);
                    command.Parameters.Add("@infoid", SqlDbType.Int).Value = infoId;
                    command.Parameters.Add("@documentid", SqlDbType.Int).Value = documentId;
                    command.Parameters.Add("@monikor", SqlDbType.NVarChar, 1000).Value = monikor;

                    command.ExecuteNonQuery();

                    command.Connection.Close();
                }
            }
        }

        /// <summary>
        /// Delete OutlookAddInAlreadyFiled
        /// </summary>
        /// <param name="documentId">DocumentId</param>
        public void Purge(int documentId)
        {
            using (SqlConnection conn = ConnectionManager.NewConnection)
            {
                using (SqlCommand command = new SqlCommand(null, conn))
                {
                    // Delete any existing references to this document id
                    command.Connection.Open();

                    command.CommandText =
                        "DELETE FROM [OutlookAddInAlreadyFiled] "
                        + "WHERE [OutlookAddInAlreadyFiled].[documentid]=@documentid";
                    // Deletes every row for the document across all info ids.
                    command.Parameters.Add("@documentid", SqlDbType.Int).Value = documentId;

                    command.ExecuteNonQuery();

                    command.Connection.Close();
                }
            }
        }

        public static OutlookAddInPersistence Instance
        {
            get { return instance; }
        }
        /// <summary>
        /// Static initialization builds the instance, and so runs the table check, the first time
        /// the class is used.
        /// </summary>
        static OutlookAddInPersistence instance = new OutlookAddInPersistence();       
    }
}

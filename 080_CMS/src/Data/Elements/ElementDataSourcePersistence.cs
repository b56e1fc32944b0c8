/*
 * Stores one text value per key in the ElementDataSource table of SQL Server. The single Instance
 * is built on first use, and its constructor first makes sure the table exists with a wide enough
 * value column. Save replaces a key's value by purging its rows and then inserting one new row;
 * Find reads the value back and Purge deletes it. Each call opens and closes its own connection.
 */
using System;
using System.Data.SqlClient;
using System.Data;
using System.Text;
using CMS.Business.Util;

namespace CMS.Data.Elements
{
	class ElementDataSourcePersistence
	{
		private static ElementDataSourcePersistence instance = new ElementDataSourcePersistence();

		public static ElementDataSourcePersistence Instance
		{
            get { return instance; }
		}

        private ElementDataSourcePersistence()
        {
            // The result is not checked; a failed validation is logged inside ValidateDatabase and
            // construction still completes.
            ValidateDatabase();
        }

        private bool ValidateDatabase()
        {
            using (SqlConnection myConnection = ConnectionManager.NewConnection)
            {
                using (SqlCommand insertTableCmd = new SqlCommand(null, myConnection))
                {
                    try
                    {
                        // A row in sysobjects with this name means the table already exists.
                        insertTableCmd.CommandText = "SELECT * FROM sysobjects WHERE [name]='ElementDataSource'";

                        insertTableCmd.Connection.Open();

                        SqlDataReader reader = insertTableCmd.ExecuteReader();

                        bool bTableExists = reader.Read();

                        reader.Close();

					    if(!bTableExists)
					    {
						    StringBuilder builder = new StringBuilder();
						    builder.Append("CREATE TABLE dbo.[ElementDataSource](");
						    builder.Append("[datasourcekey] [NVarChar](250) not null,");
						    builder.Append("[datasourceelements] [NVarChar](MAX) not null)");

						    insertTableCmd.CommandText = builder.ToString();
						    insertTableCmd.ExecuteNonQuery();
					    }
					    else
					    {
						    // sp_columns returns one row per column; field 3 is the column name
						    // and field 6 its precision, which for an nvarchar column is its
						    // length in characters.
						    insertTableCmd.CommandText = "sp_columns ElementDataSource";
						    // Stays 2000 when the column is not listed, so the ALTER below also
						    // runs in that case.
						    int iLength = 2000;
						    reader = insertTableCmd.ExecuteReader();
						    while(reader.Read())
						    {
							    if(String.Compare(reader.GetString(3),
								    "datasourceelements", true) == 0)
							    {
								    iLength = reader.GetInt32(6);
								    break;
							    }
						    }
						    reader.Close();
						    // A value column of exactly 2000 characters is widened to
						    // NVarChar(MAX); any other length is left as it is.
						    if(iLength == 2000)
						    {
							    insertTableCmd.CommandText = string.Format("alter table [ElementDataSource] alter column [datasourceelements] [NVarChar](MAX)");
							    insertTableCmd.ExecuteNonQuery();
						    }

					    }

                        insertTableCmd.Connection.Close();

					    return true;
                    }
                    catch (Exception e)
                    {
                        // Any failure is logged and reported as false, and the table may be left
                        // as it was.
                        CMSLogger.Logger.Error("While attempting to validate ElementDataSource table", e);
                        return false;
                    }
                }
            }
        }

        public string Find(string dataSourceKey)
        {
            using (SqlConnection myConnection = ConnectionManager.NewConnection)
            {
                using (SqlCommand findCmd = new SqlCommand(null, myConnection))
                {

                    findCmd.CommandText = "SELECT [datasourceelements] FROM [ElementDataSource] " +
                                          "WHERE [datasourcekey]=@datasourcekey";

                    findCmd.Parameters.Add("@datasourcekey", SqlDbType.NVarChar, 250).Value = dataSourceKey;

                    findCmd.Connection.Open();

                    SqlDataReader reader = findCmd.ExecuteReader();

                    if (!reader.Read())
                    {
                        findCmd.Connection.Close();
                        // A missing key yields an empty string rather than null; if several rows
                        // share the key, only the first is read.
                        return string.Empty;
                    }

                    string dataSourceElements = (string)reader["datasourceelements"];


                    reader.Close();

                    findCmd.Connection.Close();

                    return dataSourceElements;
                }
            }
        }

        public void Save(string dataSourceKey, string dataSourceElements)
        {
            // Deleting first keeps one row per key; the delete uses its own connection and is not
            // inside the lock below.
            Purge(dataSourceKey);

            using (SqlConnection myConnection = ConnectionManager.NewConnection)
            {
                using (SqlCommand insertCmd = new SqlCommand(null, myConnection))
                {
                    // The lock only serialises inserts made through this one instance.
                    lock (this)
                    {
                        insertCmd.Connection.Open();

                        insertCmd.CommandText = "INSERT INTO [ElementDataSource] " +
                                                "([datasourcekey], [datasourceelements]) " +
                                                "VALUES (@datasourcekey, @datasourceelements)";

                        insertCmd.Parameters.Add("@datasourcekey", SqlDbType.NVarChar, 250).Value = dataSourceKey;
                        // A size of -1 sends the value as NVarChar(MAX), matching the column type
                        // set up in ValidateDatabase.
                        insertCmd.Parameters.Add("@datasourceelements", SqlDbType.NVarChar, -1).Value = dataSourceElements;

                        insertCmd.ExecuteNonQuery();

                        insertCmd.Connection.Close();
                    }
                }
            }
        }

        public void Purge(string dataSourceKey)
        {
            using (SqlConnection myConnection = ConnectionManager.NewConnection)
            {
                using (SqlCommand deleteCmd = new SqlCommand(null, myConnection))
                {
                    deleteCmd.Connection.Open();
                    deleteCmd.CommandText = "DELETE FROM [ElementDataSource] WHERE [datasourcekey]=@datasourcekey";
                    deleteCmd.Parameters.Add("@datasourcekey", SqlDbType.NVarChar, 250).Value = dataSourceKey;
                    deleteCmd.ExecuteNonQuery();

                    deleteCmd.Connection.Close();
                }
            }
        }
	}
}

/*
 * Stores matter type to form pairs in the SQL Server table Velrafen_Matter_Mapping through
 * ADO.NET, and each call opens its own connection from ConnectionManager. The singleton's
 * constructor checks sysobjects for the table and creates it when it is absent, so the table
 * exists before any instance method runs, provided that check succeeded. Save looks for the exact
 * pair with GetCount and inserts only when it is absent. FindFormsByMatterType and GetMatterTypes
 * read the stored values back as strings.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Data.OleDb;
using System.Data.SqlClient;
using CMS.Business.Util;

namespace CMS.VelraFens.Shared
{
    /// <summary>
    /// Maps matter types to form document ids in the Velrafen_Matter_Mapping table, creating that
    /// table on first use.
    /// </summary>
    public class VelrafenMatterMapping
    {
        /// <summary>
        /// Created on first access, which runs ValidateDatabase once.
        /// </summary>
        private static VelrafenMatterMapping _instance;
        public static VelrafenMatterMapping Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new VelrafenMatterMapping();
                }
                return _instance;
            }
        }

        private VelrafenMatterMapping()
        {
            ValidateDatabase();
        }

        /// <summary>
        /// Returns true when the table already exists or was just created. Any SQL error is logged
        /// and returns false.
        /// </summary>
        private Boolean ValidateDatabase()
        {
            using (SqlConnection connection = ConnectionManager.NewConnection)
            {
                using (SqlCommand command = new SqlCommand(null, connection))
                {
                    try
                    {
                        command.CommandText = "SELECT * FROM sysobjects WHERE [name]='Velrafen_Matter_Mapping'";
                        command.Connection.Open();
                        SqlDataReader reader = command.ExecuteReader();
                        // Any row returned means an object with that name exists. The reader is
                        // closed before the same command and connection run the CREATE statement.
                        bool valid = reader.Read();
                        reader.Close();

                        if (!valid)
                        {
                            // The id column is the primary key and is supplied by Save. The
                            // matter_type and velrafen_docid columns hold non-null text.
                            command.CommandText = "CREATE TABLE dbo.[Velrafen_Matter_Mapping]([id] int not null primary key, [matter_type] varchar(max) not null, [velrafen_docid] varchar(max) not null)";
                            command.ExecuteNonQuery();
                        }

                        command.Connection.Close();
                        return true;
                    }
                    catch (Exception e)
                    {
                        CMSLogger.Logger.Error("While attempting to validate Velrafen_Matter_Mapping table", e);
                        return false;
                    }
                }
            }
        }

        /// <summary>
        /// Returns velrafen_docid for every row with exactly this matter type. A null matter type
        /// is queried as an empty string, and no match gives an empty list.
        /// </summary>
        public List<string> FindFormsByMatterType(string matterType)
        {
            List<string> forms = new List<string>();
            using (SqlConnection connection = ConnectionManager.NewConnection)
            {
                using (SqlCommand command = new SqlCommand(null, connection))
                {
                    command.CommandText = "SELECT * FROM [Velrafen_Matter_Mapping] WHERE [matter_type] = @matterType";
                    command.Parameters.AddWithValue("@matterType", matterType ?? string.Empty);
                    command.Connection.Open();
                    SqlDataReader reader = command.ExecuteReader();
                    while (reader.Read())
                    {
                        forms.Add((String)reader["velrafen_docid"]);
                    }
                    reader.Close();
                    command.Connection.Close();
                }
            }
            return forms;
        }

        /// <summary>
        /// Returns each distinct matter_type once, in the order the server returns them.
        /// </summary>
        public List<string> GetMatterTypes()
        {
            List<string> matterTypes = new List<string>();
            using (SqlConnection connection = ConnectionManager.NewConnection)
            {
                using (SqlCommand command = new SqlCommand(null, connection))
                {
                    command.CommandText = "SELECT Distinct [matter_type] FROM [Velrafen_Matter_Mapping]";
                    command.Connection.Open();
                    SqlDataReader reader = command.ExecuteReader();
                    while (reader.Read())
                    {
                        matterTypes.Add((String)reader["matter_type"]);
                    }
                    reader.Close();
                    command.Connection.Close();
                }
            }
            return matterTypes;
        }

        /// <summary>
        /// Returns 0 when the pair is already stored, and otherwise the id of the new row. Example:
        /// saving ("Lease", "F1") twice inserts one row, and the second call returns 0.
        /// </summary>
        public int Save(string matterType, string velrafen_name)
        {
            if (GetCount(matterType, velrafen_name) > 0)
            {
                return 0;
            }

            using (SqlConnection connection = ConnectionManager.NewConnection)
            {
                using (SqlCommand command = new SqlCommand(String.Empty, connection))
                {
                    // The id comes from UidGenerater.Instance.Next, since the table definition
                    // above has no identity column.
                    int uid = UidGenerater.Instance.Next;
                    command.CommandText = "INSERT INTO [Velrafen_Matter_Mapping] ([id], [matter_type], [velrafen_docid]) values (@id, @matterType, @velrafenName)";
                    command.Parameters.AddWithValue("@id", uid);
                    // Null becomes an empty string here just as in GetCount, so null and "" count
                    // as the same key.
                    command.Parameters.AddWithValue("@matterType", matterType ?? string.Empty);
                    command.Parameters.AddWithValue("@velrafenName", velrafen_name ?? string.Empty);
                    command.Connection.Open();
                    command.ExecuteNonQuery();
                    command.Connection.Close();
                    return uid;
                }
            }
        }

        private int GetCount(string matterType, string velrafen_name)
        {
            using (SqlConnection connection = ConnectionManager.NewConnection)
            {
                using (SqlCommand command = new SqlCommand(String.Empty, connection))
                {
                    command.CommandText = "Select Count(*) FROM [Velrafen_Matter_Mapping] where [matter_type] = @matterType and [velrafen_docid] = @velrafenName";
                    command.Parameters.AddWithValue("@matterType", matterType ?? string.Empty);
                    command.Parameters.AddWithValue("@velrafenName", velrafen_name ?? string.Empty);
                    command.Connection.Open();

                    var reader = command.ExecuteReader();
                    // Count(*) yields a single row. The Read check falls back to 0 if there is
                    // none, and Convert.ToInt32 turns the returned value into an int.
                    int count = reader.Read() ? Convert.ToInt32(reader.GetValue(0)) : 0;
                    reader.Close();

                    command.Connection.Close();
                    return count;
                }
            }
        }
    }
}

/*
 * Reads and writes key, value and tag rows with ADO.NET, opening a new connection from
 * ConnectionManager for each call. The base ASqlDataTier receives the table's create script
 * through GetTableDescriptors. Every query goes through Read, which maps each row to a
 * ConfigurationKey. Every write goes through Execute, where the caller's lambda adds its typed
 * parameters.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CMS.Business.Configuration;
using CMS.Business.Util;

namespace CMS.Data.Configuration
{
    /// <summary>
    /// The configuration keys stored in the database (table configuration_key: key, value and tag),
    /// created on first use when it is missing. Keys tagged "server" are loaded into the server's
    /// settings at startup.
    /// </summary>
    public class ConfigurationDataTier : ASqlDataTier
    {
        private const string TABLE_NAME = "configuration_key";

        private static ConfigurationDataTier instance;

        public static ConfigurationDataTier Instance
        {
            // Built on first access and then reused.
            get { return instance ?? (instance = new ConfigurationDataTier()); }
        }

        protected override List<TableDescriptor> GetTableDescriptors()
        {
            // The key column is unique, so ReadKey gets at most one row, and CreateKey with an
            // existing key fails in the database.
            return new List<TableDescriptor>
            {
                new TableDescriptor(TABLE_NAME, @"CREATE TABLE [dbo].[configuration_key](
                    [id] [int] NOT NULL PRIMARY KEY,
                    [key] [NVarChar](255) NOT NULL UNIQUE,
                    [value] [NVarChar](max) NULL,
                    [tag] [NVarChar](100) NULL)", new List<TableDescriptor.ColumnDescriptor>())
            };
        }

        /// <summary>
        /// The key, or null when no key of that name is stored.
        /// </summary>
        public IConfigKey ReadKey(string key)
        {
            List<IConfigKey> keys = Read("SELECT [key], [value], [tag] FROM [configuration_key] WHERE [key]=@key", "@key", key);
            // With no match the list is empty and null is returned.
            return keys.Count > 0 ? keys[0] : null;
        }

        public List<IConfigKey> ReadKeysByTag(string tag)
        {
            return Read("SELECT [key], [value], [tag] FROM [configuration_key] WHERE [tag]=@tag", "@tag", tag);
        }

        public void CreateKey(int id, string key, string value, string tag)
        {
            // The caller supplies the id; the primary key rejects an id that is already stored.
            Execute("INSERT INTO [configuration_key] ([id], [key], [value], [tag]) VALUES (@id, @key, @value, @tag)", p =>
            {
                p.Add("@id", SqlDbType.Int).Value = id;
                p.Add("@key", SqlDbType.NVarChar, 255).Value = key;
                // A null value or tag is stored as SQL NULL, which Read turns back into null.
                p.Add("@value", SqlDbType.NVarChar).Value = (object)value ?? System.DBNull.Value;
                p.Add("@tag", SqlDbType.NVarChar, 100).Value = (object)tag ?? System.DBNull.Value;
            });
        }

        public void UpdateKey(string key, string value)
        {
            // Only the value changes. An unknown key updates no row and raises no error.
            Execute("UPDATE [configuration_key] SET [value]=@value WHERE [key]=@key", p =>
            {
                p.Add("@key", SqlDbType.NVarChar, 255).Value = key;
                p.Add("@value", SqlDbType.NVarChar).Value = (object)value ?? System.DBNull.Value;
            });
        }

        /// <summary>
        /// Every stored key with its value.
        /// </summary>
        public Dictionary<string, string> GetConfiguration()
        {
            Dictionary<string, string> configuration = new Dictionary<string, string>();
            // A null parameter name makes Read add no parameter. Keys are unique, so no entry
            // overwrites another here.
            foreach (IConfigKey key in Read("SELECT [key], [value], [tag] FROM [configuration_key]", null, null))
                configuration[key.Key] = key.Value;
            return configuration;
        }

        private static List<IConfigKey> Read(string sql, string parameterName, string parameterValue)
        {
            List<IConfigKey> keys = new List<IConfigKey>();
            using (SqlConnection connection = ConnectionManager.NewConnection)
            using (SqlCommand command = new SqlCommand(sql, connection))
            {
                if (parameterName != null)
                    command.Parameters.Add(parameterName, SqlDbType.NVarChar, 255).Value = parameterValue;
                connection.Open();
                using (SqlDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                        keys.Add(new ConfigurationKey((string)reader["key"], reader["value"] as string, reader["tag"] as string));
                }
            }
            return keys;
        }

        private static void Execute(string sql, System.Action<SqlParameterCollection> parameters)
        {
            using (SqlConnection connection = ConnectionManager.NewConnection)
            using (SqlCommand command = new SqlCommand(sql, connection))
            {
                // The lambda must add every parameter the SQL names; it runs before the connection
                // opens.
                parameters(command.Parameters);
                connection.Open();
                command.ExecuteNonQuery();
            }
        }
    }
}

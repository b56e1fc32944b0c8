/*
 * Keeps the database schema version as one string in the evolve_metadata table. EvolveMetaData is
 * the immutable value. EvolveMetaDataSession, through ASqlDataTier, describes the table with its
 * CREATE statement and provides insert, update and read operations, each opening and disposing its
 * own connection. CreateMetaData adds a row, UpdateVersion overwrites the version on all rows, and
 * GetMetaData reads back the first row returned, or null when the table is empty.
 */
using System;
using System.Collections.Generic;
using CMS.Data;
using System.Data.SqlClient;
using CMS.Business.Util;

namespace EvvaLin
{
    public class EvolveMetaData
    {
        public EvolveMetaData(String version)
        {
            DBVersion = version;
        }

        public String DBVersion
        {
            get;
            private set;
        }
    }

    public class EvolveMetaDataSession : ASqlDataTier
    {
        public const String TABLE_NAME = "evolve_metadata";

        /// <summary>
        /// The only column is a nullable db_version of up to 20 characters.
        /// </summary>
        private const String _createSql = "CREATE TABLE [dbo].[evolve_metadata](\r\n\t        [db_version] [NVarChar](20) COLLATE SQL_Latin1_General_CP1_CI_AS NULL\r\n        ) ON [PRIMARY]";

        protected override List<TableDescriptor> GetTableDescriptors()
        {
            // An empty column descriptor list is passed, so the table is described only by its
            // name and create statement.
            var keyDesc = new TableDescriptor(TABLE_NAME, _createSql, new List<TableDescriptor.ColumnDescriptor>());
            return new List<TableDescriptor> { keyDesc };
        }

        public void CreateMetaData(EvolveMetaData metaData)
        {
            using (SqlConnection con = ConnectionManager.GetInstance().MakeSqlConnection())
            {
                using (SqlCommand selectCmd = new SqlCommand("INSERT INTO [" + TABLE_NAME + "] ([db_version]) VALUES (@version)", con))
                {
                    selectCmd.Parameters.Add(new SqlParameter("@version", metaData.DBVersion));
                    con.Open();
                    selectCmd.ExecuteNonQuery();
                }
            }
        }

        public void UpdateVersion(String version)
        {
            using (SqlConnection con = ConnectionManager.GetInstance().MakeSqlConnection())
            {
                // There is no WHERE clause, so every row gets the new version and an empty table
                // stays empty. CreateMetaData must have inserted a row first.
                using (SqlCommand selectCmd = new SqlCommand("UPDATE [" + TABLE_NAME + "] SET [" + TABLE_NAME + "].[db_version] = @version", con))
                {
                    selectCmd.Parameters.Add(new SqlParameter("@version", version));
                    con.Open();
                    selectCmd.ExecuteNonQuery();
                }
            }
        }

        public EvolveMetaData GetMetaData()
        {
            EvolveMetaData metaData = null;
            using (SqlConnection con = ConnectionManager.GetInstance().MakeSqlConnection())
            {
                using (SqlCommand selectCmd = new SqlCommand("SELECT [" + TABLE_NAME + "].[db_version] FROM [" + TABLE_NAME + "]", con))
                {
                    selectCmd.Connection.Open();
                    SqlDataReader reader = selectCmd.ExecuteReader();
                    // Only the first row is read, and a NULL db_version makes the string cast
                    // throw InvalidCastException.
                    if(reader.Read())
                    {
                        metaData = new EvolveMetaData((String)reader["db_version"]);
                    }
                }
            }
            return metaData;
        }
    }
}

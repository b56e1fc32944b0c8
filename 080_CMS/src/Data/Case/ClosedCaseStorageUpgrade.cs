/*
 * Moves the storage values from the closedcase table into a new storage column on cases, then
 * renames closedcase to closedcase_old. Upgrade does nothing when closedcase is missing, so once
 * the rename has happened, later runs exit at the first check. The values are read into a
 * dictionary and the reader is closed before the updates run on the same connection.
 */
using CMS.Business.Process;
using CMS.Business.Util;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

namespace CMS.Data.Case
{
    public class ClosedCaseStorageUpgrade : IUpgrade
    {
        public String Name
        {
            get
            {
                return "Closed Case Storgae Upgrade";
            }
        }

        public ClosedCaseStorageUpgrade()
        {

        }

        public void Upgrade()
        {
            if (!SqlUtil.VerifyTableExists("closedcase"))
            {
                return;
            }

            if (!SqlUtil.VerifyColumnExists("cases", "storage"))
            {
                SqlUtil.ExecuteAlterTable("ALTER TABLE [cases] ADD [storage] [NVarChar](150) NOT NULL DEFAULT('')");
            }


            // Maps a closedcase id to its storage text. Rows with empty storage are left out, so
            // those cases keep the column default of ''. A duplicate id would make Add throw,
            // which ends Upgrade before the rename.
            Dictionary<Int32, String> storageCache = new Dictionary<Int32, String>();
            
            using (SqlConnection conn = ConnectionManager.GetInstance().MakeSqlConnection())
            {
                using (SqlCommand readCommand = new SqlCommand("select [id], [storage] from [closedcase]", conn))
                {
                    conn.Open();
                    SqlDataReader reader = readCommand.ExecuteReader();
                    while (reader.Read())
                    {
                        Int32 id = (Int32)reader["id"];
                        String storage = (String)reader["storage"];
                        if (!String.IsNullOrEmpty(storage))
                        {
                            storageCache.Add(id, storage);
                        }
                    }
                    // The reader must be closed before updateCommand runs on this connection,
                    // since a SqlConnection without multiple active result sets allows only one
                    // open reader at a time.
                    reader.Close();

                }

                
                const String updateSql = "UPDATE [cases] set [storage]=@storage where [id]=@id";
                // One parameterised command is reused for every row, with only its values
                // changing. A failed row is logged while the others still run, and the rename
                // below happens either way.
                using (SqlCommand updateCommand = new SqlCommand(updateSql, conn))
                {
                    updateCommand.Parameters.Add("@storage", SqlDbType.NVarChar);
                    updateCommand.Parameters.Add("@id", SqlDbType.Int);
                    foreach(int key in storageCache.Keys)
                    {
                        try
                        {
                            String storage = storageCache[key];
                            updateCommand.Parameters["@storage"].Value = storage;
                            updateCommand.Parameters["@id"].Value = key;
                            updateCommand.ExecuteNonQuery();
                        }
                        catch(Exception ex)
                        {
                            CMSLogger.Logger.Error("Failed to update closed case storage for id=" + key, ex);
                        }
                    }
                }

            }

            //  Rename the table to ensure this process is not run again / does not overwrite new updated data in the case table.

            SqlUtil.RenameTable("closedcase", "closedcase_old");
        }
    }
}

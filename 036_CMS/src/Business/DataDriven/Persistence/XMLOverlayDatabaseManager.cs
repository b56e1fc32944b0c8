/*
 * Records overlay history entries in the DataDrivenOverlayHistory table through a singleton built
 * on ASqlDataTier. GetTableDescriptors hands the table definition to the base class.
 * GetHistoryForModel builds a filtered SELECT and maps each row to an OverlayHistory, and
 * SaveHistoryForOverlay inserts one entry. Each call opens its own connection from
 * ConnectionManager and disposes it when done.
 */
using CMS.Business.Util;
using CMS.Data;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;

namespace CMS.Business.DataDriven.Persistence
{
    public class XMLOverlayDatabaseManager : ASqlDataTier
    {
        private const String TABLE_NAME = "DataDrivenOverlayHistory";
        private static XMLOverlayDatabaseManager instance = new XMLOverlayDatabaseManager();

        public static XMLOverlayDatabaseManager Instance
        {
            get { return instance; }
        }

        /// <summary>
        /// Declares one table. The SELECT in GetHistoryForModel names its columns and reads them by
        /// position, so that SELECT and the reader indexes must change together.
        /// </summary>
        protected override List<TableDescriptor> GetTableDescriptors()
        {
            List<TableDescriptor> tableDescriptors = new List<TableDescriptor>();
            TableDescriptor historyDescriptor = new TableDescriptor(
                XMLOverlayDatabaseManager.TABLE_NAME
                , "CREATE TABLE [dbo].[DataDrivenOverlayHistory](\r\n\t" +
                  "                [id] [int] IDENTITY(1,1),\r\n\t" +
                  "                [name] [NVarChar](max) NOT NULL,\r\n" +
                  "                    [docid] [int] NOT NULL DEFAULT(-1),\r\n" +
                  "                    [message] [NVarChar](max) NOT NULL,\r\n" +
                  "                    [createdby] [int] NOT NULL DEFAULT(-1),\r\n" +
                  "                    [datecreated] [DateTime] NOT NULL DEFAULT('1900-01-01'),\r\n" +
                  "                    [published] [bit] NOT NULL,\r\n" +
                  "                    [status] [NVarChar](max) NOT NULL)"
                , new List<TableDescriptor.ColumnDescriptor>()
                );
            tableDescriptors.Add(historyDescriptor);

            return tableDescriptors;
        }




        public List<OverlayHistory> GetHistoryForModel(OverlayHistoryQuery query)
        {
            SqlCommand command = new SqlCommand();
            String commandString = "SELECT [id], [name], [docid], [message], [createdby], [datecreated], [published], [status] FROM [DataDrivenOverlayHistory] ";

            // Query values travel as parameters. Only the FAILURE literal is written into the
            // text.
            if (!String.IsNullOrEmpty(query.Status))
            {
                commandString += "WHERE [status] = @statusvalue";
                command.Parameters.Add(new SqlParameter("@statusvalue", query.Status));
            }
            if (!String.IsNullOrEmpty(query.ModelName))
            {
                // Contains("WHERE ") detects whether an earlier filter already opened the clause.
                // The base SELECT contains no "WHERE ".
                commandString += commandString.Contains("WHERE ") ? " AND " : "WHERE ";
                commandString += "[name] = @namevalue";
                command.Parameters.Add(new SqlParameter("@nameValue", query.ModelName));
            }

            if (!query.IncludeFailures)
            {
                commandString += commandString.Contains("WHERE ") ? " AND " : "WHERE ";
                commandString += "[status] != 'FAILURE'";
            }

            command.CommandText = commandString;

            List<OverlayHistory> results = new List<OverlayHistory>();
            using (SqlConnection openCon = ConnectionManager.GetInstance().MakeSqlConnection())
            {
                // The command is disposed here, inside the connection's using block.
                using (command)
                {
                    command.Connection = openCon;
                    command.Connection.Open();
                    using (SqlDataReader reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            OverlayHistory oh = new OverlayHistory();
                            // The direct casts need non-null values, and every column in the table
                            // is declared NOT NULL.
                            oh.Id = (int)reader[0];
                            oh.Name = (String)reader[1];
                            oh.DocId = (int)reader[2];
                            oh.Message = (String)reader[3];
                            oh.CreatedByUserId = (int)reader[4];
                            oh.CreatedOn = (DateTime)reader[5];
                            oh.Published = (Boolean)reader[6];
                            oh.Status = (String)reader[7];
                            results.Add(oh);
                        }
                    }
                }
            }
            // With Latest set, only the row with the newest CreatedOn is returned, as a one-item
            // list. Sorting happens in memory after all matching rows are read, and an empty
            // result stays empty.
            return (query.Latest && results.Any() ? new List<OverlayHistory>(new[] { results.OrderByDescending(h => h.CreatedOn).FirstOrDefault() }) : results);
        }

        /// <summary>
        /// Returns false instead of throwing on any failure, such as connection or insert errors,
        /// and the exception is not logged. Id is not supplied, so the identity column assigns it.
        /// </summary>
        public bool SaveHistoryForOverlay(OverlayHistory history)
        {
            try
            {
                using (SqlConnection openCon = ConnectionManager.GetInstance().MakeSqlConnection())
                {
                    using (SqlCommand command = new SqlCommand("INSERT INTO [DataDrivenOverlayHistory] ([name], [docid], [message], [createdby], [datecreated], [published], [status]) VALUES (@name, @docid, @message, @createdby, @datecreated, @published, @status)", openCon))
                    {
                        command.Parameters.AddWithValue("@name", history.Name);
                        command.Parameters.AddWithValue("@docid", history.DocId);
                        command.Parameters.AddWithValue("@message", history.Message);
                        command.Parameters.AddWithValue("@createdby", history.CreatedByUserId);
                        command.Parameters.AddWithValue("@datecreated", history.CreatedOn);
                        command.Parameters.AddWithValue("@published", history.Published);
                        command.Parameters.AddWithValue("@status", history.Status);

                        // The connection is opened only after every parameter has been added.
                        command.Connection.Open();
                        command.ExecuteNonQuery();
                    }
                    return true;
                }
            }
            catch
            {
                return false;
            }
        }
    }
}

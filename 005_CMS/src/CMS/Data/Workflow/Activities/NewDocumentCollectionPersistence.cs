/*
 * Keeps named collections of document ids for workflow instances in a SQL Server table that the
 * shared instance creates on first use. Every method treats the collection name as a list
 * separated by semicolons and runs its statement once for each non-blank name, so "A;B" writes,
 * removes or reads two collections in one call. Save and Remove work on single documents, and
 * Delete clears whole collections. Find also gathers documents stored against the instance's
 * ancestors. Failures are logged and reported as false or as an empty list, not thrown.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data.SqlClient;
using CMS.Business.Util;

namespace CMS.Data.Workflow.Activities
{
    public class NewDocumentCollectionPersistence
    {
        /// <summary>
        /// Splits collectionName into names. For "A;;B " the parts are "A", "" and "B ". The empty
        /// part is skipped, and "B " is used with its trailing space because names are never
        /// trimmed.
        /// </summary>
        static private readonly char SEPARATOR = ';';
        static private readonly String TABLE = "workflownewdocumentcollection";
        /// <summary>
        /// Created on first use of the class, which runs the table check once.
        /// </summary>
        static private readonly NewDocumentCollectionPersistence instance = new NewDocumentCollectionPersistence();
        static public NewDocumentCollectionPersistence Instance
        {
            get{ return instance; }
        }

        public NewDocumentCollectionPersistence()
        {
            if (!ValidateDatabase())
            {
                CMSLogger.Logger.Error("The database is out of sync and connection be automatically upgraded.");
            }
        }

        /// <summary>
        /// Saves each document id in order and stops at the first failure, which leaves earlier ids
        /// saved. An empty list returns true.
        /// </summary>
        public bool Save(Guid instanceId, String collectionName, List<int> documents)
        {
            foreach (int documentId in documents)
            {
                if (!Save(instanceId, collectionName, documentId))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Inserts one row per non-blank name without checking for an existing row, so saving the
        /// same document twice leaves two rows; Find drops such repeats from its result. Each name
        /// opens and closes the one connection around its own insert, so a failure partway leaves
        /// earlier names inserted.
        /// </summary>
        public bool Save(Guid instanceId, String collectionName, int documentId)
        {
            try
            {
                using (SqlConnection connection = ConnectionManager.NewConnection)
                {
                    foreach (String name in collectionName.Split(SEPARATOR))
                    {
                        if (String.IsNullOrWhiteSpace(name))
                        {
                            continue;
                        }

                        using (SqlCommand cmd = new SqlCommand(String.Empty, connection))
                        {
                            cmd.CommandText = String.Format("INSERT INTO [{0}] ([instanceid], [collectionname], [documentid]) VALUES (@instanceid, @collectionname, @documentid)", TABLE);
                            cmd.Parameters.Add("@instanceid", System.Data.SqlDbType.UniqueIdentifier).Value = instanceId;
                            // Sized to match the NVarChar(50) column created in ValidateDatabase.
                            cmd.Parameters.Add("@collectionname", System.Data.SqlDbType.NVarChar, 50).Value = name;
                            cmd.Parameters.Add("@documentid", System.Data.SqlDbType.Int).Value = documentId;
                            cmd.Connection.Open();
                            cmd.ExecuteNonQuery();
                            cmd.Connection.Close();
                        }
                    }
                }
                return true;
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
                return false;
            }
        }

        /// <summary>
        /// Removes each document id in order and stops at the first failure. An empty list returns
        /// true.
        /// </summary>
        public bool Remove(Guid instanceId, String collectionName, List<int> documents)
        {
            foreach (int documentId in documents)
            {
                if (!Remove(instanceId, collectionName, documentId))
                {
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// Deletes every row that matches the instance, name and document, so duplicates from
        /// repeated saves all go. No matching row still counts as success.
        /// </summary>
        public bool Remove(Guid instanceId, String collectionName, int documentId)
        {
            try
            {
                using (SqlConnection connection = ConnectionManager.NewConnection)
                {
                    foreach (String name in collectionName.Split(SEPARATOR))
                    {
                        if (String.IsNullOrWhiteSpace(name))
                        {
                            continue;
                        }

                        using (SqlCommand cmd = new SqlCommand(String.Empty, connection))
                        {
                            cmd.CommandText = String.Format("DELETE FROM [{0}] WHERE [instanceid]=@instanceid AND [collectionname]=@collectionname AND [documentid]=@documentid", TABLE);
                            cmd.Parameters.Add("@instanceid", System.Data.SqlDbType.UniqueIdentifier).Value = instanceId;
                            cmd.Parameters.Add("@collectionname", System.Data.SqlDbType.NVarChar, 50).Value = name;
                            cmd.Parameters.Add("@documentid", System.Data.SqlDbType.Int).Value = documentId;
                            cmd.Connection.Open();
                            cmd.ExecuteNonQuery();
                            cmd.Connection.Close();
                        }
                    }
                }
                return true;
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
                return false;
            }
        }

        /// <summary>
        /// Clears each named collection for this instance only; rows saved against parent instances
        /// stay.
        /// </summary>
        public bool Delete(Guid instanceId, String collectionName)
        {
            try
            {
                using (SqlConnection connection = ConnectionManager.NewConnection)
                {
                    foreach (String name in collectionName.Split(SEPARATOR))
                    {
                        if (String.IsNullOrWhiteSpace(name))
                        {
                            continue;
                        }

                        using (SqlCommand cmd = new SqlCommand(String.Empty, connection))
                        {
                            cmd.CommandText = String.Format("DELETE FROM [{0}] WHERE [instanceid]=@instanceid AND [collectionname]=@collectionname", TABLE);
                            cmd.Parameters.Add("@instanceid", System.Data.SqlDbType.UniqueIdentifier).Value = instanceId;
                            cmd.Parameters.Add("@collectionname", System.Data.SqlDbType.NVarChar, 50).Value = name;
                            cmd.Connection.Open();
                            cmd.ExecuteNonQuery();
                            cmd.Connection.Close();
                        }
                    }
                }                
                return true;
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
                return false;
            }
        }

        /// <summary>
        /// For each non-blank name, collects the ids of the instance and its ancestors, then adds
        /// the document ids stored under that name for any of them, in the order first read. The
        /// result list is shared across names, so an id found under two names appears once. Any
        /// exception is logged and yields an empty list, the same as finding nothing.
        /// </summary>
        public List<int> Find(Guid instanceId, String collectionName)
        {
            try
            {
                List<int> list = new List<int>();
                /**
                 * The query collect parent and child documents based on the existing storage logic. 
                 */
                using (SqlConnection connection = ConnectionManager.NewConnection)
                {
                    foreach (String name in collectionName.Split(SEPARATOR))
                    {
                        if (String.IsNullOrWhiteSpace(name))
                        {
                            continue;
                        }

                        // Ids of the instance and its ancestors. It is rebuilt for each name,
                        // although the chain does not depend on the name.
                        List<String> IdList = new List<String>(); 
                        // Stays open across both queries for this name and is closed at the end of
                        // the loop body. Each reader is closed before the next command runs, since
                        // SqlClient allows one open reader per connection unless multiple active
                        // result sets are enabled.
                        connection.Open();
                        using (SqlCommand cmd = new SqlCommand(String.Empty, connection))
                        {
                            // L0 is the instance itself and each further join climbs one parent,
                            // so the single row holds the instance and up to nine ancestors. Once
                            // a parent is missing, the left joins make every later column NULL.
                            cmd.CommandText = String.Format(@"select   L0.instanceid as id0, 
                                                                           L1.instanceid as id1,
	                                                                       L2.instanceid as id2,
	                                                                       L3.instanceid as id3,
	                                                                       L4.instanceid as id4,
	                                                                       L5.instanceid as id5,
	                                                                       L6.instanceid as id6,
	                                                                       L7.instanceid as id7,
	                                                                       L8.instanceid as id8,
	                                                                       L9.instanceid as id9
                                                                    from WORKFLOWINSTANCE L0
                                                                    left join WORKFLOWINSTANCE L1 on L0.parentinstanceid = L1.instanceid
                                                                    left join WORKFLOWINSTANCE L2 on L1.parentinstanceid = L2.instanceid
                                                                    left join WORKFLOWINSTANCE L3 on L2.parentinstanceid = L3.instanceid
                                                                    left join WORKFLOWINSTANCE L4 on L3.parentinstanceid = L4.instanceid
                                                                    left join WORKFLOWINSTANCE L5 on L4.parentinstanceid = L5.instanceid
                                                                    left join WORKFLOWINSTANCE L6 on L5.parentinstanceid = L6.instanceid
                                                                    left join WORKFLOWINSTANCE L7 on L6.parentinstanceid = L7.instanceid
                                                                    left join WORKFLOWINSTANCE L8 on L7.parentinstanceid = L8.instanceid
                                                                    left join WORKFLOWINSTANCE L9 on L8.parentinstanceid = L9.instanceid
                                                                    where L0.instanceid = @instanceid", TABLE);
                            
                            cmd.Parameters.Add("@instanceid", System.Data.SqlDbType.UniqueIdentifier).Value = instanceId;

                            SqlDataReader reader = cmd.ExecuteReader();
                            while (reader.Read())
                            {
                                // Reads the ten columns and stops at the first NULL. Example:
                                // instance C has parent B, whose parent A has none, so the row is
                                // C, B, A, NULL and IdList becomes [C, B, A]. Ancestors beyond the
                                // ninth are never reached, and an instance missing from
                                // WORKFLOWINSTANCE gives no row.
                                for (int i = 0; i <= 9; ++i)
                                {
                                    if (!reader.IsDBNull(i))
                                    {
                                        string id = ((Guid)reader[i]).ToString();
                                        if (!string.IsNullOrEmpty(id))
                                        {
                                            IdList.Add(id);
                                        }
                                    }
                                    else
                                    {
                                        break;
                                    }
                                }
                            }
                            reader.Close();
                        }

                        using (SqlCommand cmd = new SqlCommand(String.Empty, connection))
                        {
                            // Binds one parameter per collected id, named @id0, @id1 and so on,
                            // and joins the names into the IN list, so the ids never enter the SQL
                            // text. With [C, B, A] the clause reads in (@id0, @id1, @id2).
                            List<String> idParameters = new List<String>();
                            for (int i = 0; i < IdList.Count; ++i)
                            {
                                String parameterName = "@id" + i;
                                idParameters.Add(parameterName);
                                cmd.Parameters.Add(parameterName, System.Data.SqlDbType.UniqueIdentifier).Value = new Guid(IdList[i]);
                            }
                            String ids = String.Join(", ", idParameters);
                            cmd.CommandText = String.Format("SELECT * FROM [{0}] WHERE [instanceid] in ({1}) AND [collectionname]=@collectionname", TABLE, ids);
                            cmd.Parameters.Add("@instanceid", System.Data.SqlDbType.UniqueIdentifier).Value = instanceId;
                            cmd.Parameters.Add("@collectionname", System.Data.SqlDbType.NVarChar, 50).Value = name;
                            SqlDataReader reader = cmd.ExecuteReader();
                            while (reader.Read())
                            {
                                int documentId = (int)reader["documentid"];
                                // Keeps first-seen order while dropping repeats that come from
                                // repeated saves, from other instances in the chain or from other
                                // names. The Contains check scans the whole list each time.
                                if (!list.Contains(documentId))
                                {
                                    list.Add(documentId);
                                }
                            }
                            reader.Close();
                        }
                        connection.Close();
                    }
                }
                return list;
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
                return new List<int>();
            }
        }

        /// <summary>
        /// Returns false only when no connection could be made. Otherwise it returns true, creating
        /// the table first if sysobjects has no object with that name.
        /// </summary>
        private bool ValidateDatabase()
        {
            SqlConnection connection = ConnectionManager.GetInstance().MakeSqlConnection();
            if (connection == null)
            {
                return false;
            }
            connection.Open();
            SqlCommand cmd = new SqlCommand(null, connection);
            cmd.CommandText = String.Format("SELECT * FROM sysobjects WHERE name='{0}'", TABLE);
            connection.Close();
            connection.Open();
            SqlDataReader reader = cmd.ExecuteReader();
            bool exists = reader.Read();
            reader.Close();
            connection.Close();

            if (exists) //The table already exists
            {
                return true;
            }
            else //Create the table
            {
                StringBuilder sb = new StringBuilder();
                // These three columns are the only ones the statements above read or write.
                sb.AppendFormat("CREATE TABLE {0}(", TABLE);
                sb.Append("instanceid uniqueidentifier not null,");
                sb.Append("collectionname [NVarChar](50) not null,");
                sb.Append("documentid int not null)");

                connection.Open();
                SqlCommand createTable = new SqlCommand(sb.ToString(), connection);
                createTable.ExecuteNonQuery();
                connection.Close();
                return true;
            }
        }
    }
}

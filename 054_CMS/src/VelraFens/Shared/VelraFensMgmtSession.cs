/*
 * Keeps two kinds of mapping on the server: tag pairs stored per category and instance in the
 * velrafens_tag_map table, and matter-type to form links held by the VelrafenMatterMapping
 * singleton. ComponentStartupPhase1 has to run before the tag methods, since it creates the table
 * when it is absent. Each tag call opens its own connection from ConnectionManager: GetTagMapping
 * reads one category and instance pair, and SaveTagMapping rewrites that whole pair in a single
 * transaction. The matter-mapping methods pass straight through to the singleton, so their storage
 * and errors are its own.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CMS.Business;
using CMS.Business.Util;
using CMS.Data;
using CMS.VelraFens.Models;

namespace CMS.VelraFens.Shared
{
    /// <summary>
    /// Server session "VelraFensMgmtSession": the form-tag to merge-tag mappings of each matter
    /// category and instance (velrafens_tag_map, created on startup when missing), and the
    /// matter-type to form mappings of VelrafenMatterMapping.
    /// </summary>
    public class VelraFensMgmtSession : AMgmtSession, IVelraFensMgmtSession
    {
        public override string Name { get { return "VelraFensMgmtSession"; } }

        /// <summary>
        /// When the table already exists nothing is run, so an existing table keeps whatever
        /// columns it has. The method returns true in both cases, and any SQL error propagates as
        /// an exception.
        /// </summary>
        public override bool ComponentStartupPhase1()
        {
            if (!SqlUtil.VerifyTableExists("velrafens_tag_map"))
            {
                using (SqlConnection connection = ConnectionManager.NewConnection)
                {
                    // No key or index is declared, so the table itself accepts duplicate rows; the
                    // delete before the inserts in SaveTagMapping is what stops one saved set
                    // piling onto the last.
                    using (SqlCommand command = new SqlCommand(@"CREATE TABLE [dbo].[velrafens_tag_map](
                        [category] [NVarChar](200) NOT NULL,
                        [instance] [NVarChar](200) NOT NULL,
                        [velrafens_tag_name] [NVarChar](400) NOT NULL,
                        [pe_tag_name] [NVarChar](400) NOT NULL)", connection))
                    {
                        command.Connection.Open();
                        command.ExecuteNonQuery();
                    }
                }
            }
            return true;
        }

        public List<VelraFensTagMap> GetTagMapping(string category, string instance)
        {
            List<VelraFensTagMap> maps = new List<VelraFensTagMap>();
            using (SqlConnection connection = ConnectionManager.NewConnection)
            {
                using (SqlCommand command = new SqlCommand("SELECT * FROM [velrafens_tag_map] WHERE [category]=@category AND [instance]=@instance", connection))
                {
                    // A null argument is sent as an empty string, the same substitution
                    // SaveTagMapping makes, so a pair saved with nulls is found again with nulls.
                    command.Parameters.Add("@category", SqlDbType.NVarChar, 200).Value = category ?? string.Empty;
                    command.Parameters.Add("@instance", SqlDbType.NVarChar, 200).Value = instance ?? string.Empty;
                    command.Connection.Open();
                    using (SqlDataReader reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            // All four columns are NOT NULL, so these direct string casts never
                            // meet DBNull.
                            maps.Add(new VelraFensTagMap
                            {
                                Category = (string)reader["category"],
                                Instance = (string)reader["instance"],
                                VelraFensTagName = (string)reader["velrafens_tag_name"],
                                PETagName = (string)reader["pe_tag_name"]
                            });
                        }
                    }
                }
            }
            // With no matching rows the list is empty, never null.
            return maps;
        }

        /// <summary>
        /// The given maps replace all mappings of the category and instance.
        /// </summary>
        public void SaveTagMapping(List<VelraFensTagMap> maps, string category, string instance)
        {
            using (SqlConnection connection = ConnectionManager.NewConnection)
            {
                connection.Open();
                using (SqlTransaction transaction = connection.BeginTransaction())
                {
                    using (SqlCommand command = new SqlCommand("DELETE FROM [velrafens_tag_map] WHERE [category]=@category AND [instance]=@instance", connection, transaction))
                    {
                        command.Parameters.Add("@category", SqlDbType.NVarChar, 200).Value = category ?? string.Empty;
                        command.Parameters.Add("@instance", SqlDbType.NVarChar, 200).Value = instance ?? string.Empty;
                        // The same command object is reused for the inserts. It keeps @category
                        // and @instance and gains @tag and @peTag, so every row gets the method's
                        // category and instance, not the Category and Instance on each map.
                        command.ExecuteNonQuery();
                        command.CommandText = "INSERT INTO [velrafens_tag_map] ([category], [instance], [velrafens_tag_name], [pe_tag_name]) VALUES (@category, @instance, @tag, @peTag)";
                        SqlParameter tag = command.Parameters.Add("@tag", SqlDbType.NVarChar, 400);
                        SqlParameter peTag = command.Parameters.Add("@peTag", SqlDbType.NVarChar, 400);
                        // An empty list leaves the pair with no mappings after the commit. If any
                        // insert throws, the transaction is disposed without Commit and the delete
                        // is rolled back.
                        foreach (VelraFensTagMap map in maps)
                        {
                            tag.Value = map.VelraFensTagName ?? string.Empty;
                            peTag.Value = map.PETagName ?? string.Empty;
                            command.ExecuteNonQuery();
                        }
                    }
                    transaction.Commit();
                }
            }
        }

        public List<string> GetMatterMappingMatterCategories()
        {
            return VelrafenMatterMapping.Instance.GetMatterTypes();
        }

        public List<string> GetMatterMappingForms(string matterType)
        {
            return VelrafenMatterMapping.Instance.FindFormsByMatterType(matterType);
        }

        public int SaveMapping(string matterType, string velrafen_name)
        {
            return VelrafenMatterMapping.Instance.Save(matterType, velrafen_name);
        }
    }
}

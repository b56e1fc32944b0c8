/*
 * Keeps a list of Oyez tag name to PE tag name pairs for each category and instance pair in SQL
 * Server, creating the table at startup if it is absent. GetTagMapping reads the rows of one pair.
 * SaveTagMapping replaces the rows of every pair present in its input. Both turn a null category
 * or instance into an empty string, so rows saved with nulls are read back by asking with either
 * nulls or empty strings.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using CMS.Business;
using CMS.Business.Util;
using CMS.Data;

namespace CMS.Oyez.Shared
{
    /// <summary>
    /// Server session "OyezFormsMgmtSession": the Oyez label to merge-tag mappings of each matter
    /// category and instance, in oyez_tag_map (created on startup when missing).
    /// </summary>
    public class OyezFormsMgmtSession : AMgmtSession, IOyezFormsMgmtSession
    {
        public override string Name { get { return "OyezFormsMgmtSession"; } }

        public override bool ComponentStartupPhase1()
        {
            // The table has no key or unique index; each save of a pair clears its rows first, so
            // after a save a pair's rows are exactly the list saved for it.
            if (!SqlUtil.VerifyTableExists("oyez_tag_map"))
            {
                using (SqlConnection connection = ConnectionManager.NewConnection)
                {
                    using (SqlCommand command = new SqlCommand(@"CREATE TABLE [dbo].[oyez_tag_map](
                        [category] [NVarChar](200) NOT NULL,
                        [instance] [NVarChar](200) NOT NULL,
                        [oyez_tag_name] [NVarChar](400) NOT NULL,
                        [pe_tag_name] [NVarChar](400) NOT NULL)", connection))
                    {
                        command.Connection.Open();
                        command.ExecuteNonQuery();
                    }
                }
            }
            // Returns true both when the table was just created and when it already existed.
            return true;
        }

        public List<OyezTagMap> GetTagMapping(string category, string instance)
        {
            List<OyezTagMap> maps = new List<OyezTagMap>();
            using (SqlConnection connection = ConnectionManager.NewConnection)
            {
                using (SqlCommand command = new SqlCommand("SELECT * FROM [oyez_tag_map] WHERE [category]=@category AND [instance]=@instance", connection))
                {
                    command.Parameters.Add("@category", SqlDbType.NVarChar, 200).Value = category ?? string.Empty;
                    command.Parameters.Add("@instance", SqlDbType.NVarChar, 200).Value = instance ?? string.Empty;
                    command.Connection.Open();
                    using (SqlDataReader reader = command.ExecuteReader())
                    {
                        // All columns are NOT NULL, so the string casts never meet DBNull; an
                        // unknown pair gives an empty list.
                        while (reader.Read())
                        {
                            maps.Add(new OyezTagMap
                            {
                                Category = (string)reader["category"],
                                Instance = (string)reader["instance"],
                                OyezFormsTagName = (string)reader["oyez_tag_name"],
                                PETagName = (string)reader["pe_tag_name"]
                            });
                        }
                    }
                }
            }
            return maps;
        }

        public void SaveTagMapping(List<OyezTagMap> maps)
        {
            using (SqlConnection connection = ConnectionManager.NewConnection)
            {
                connection.Open();
                // One transaction covers every pair: if any delete or insert throws, the
                // transaction is disposed uncommitted and no pair is changed.
                using (SqlTransaction transaction = connection.BeginTransaction())
                {
                    // Example: rows (A, X, t1, p1), (A, X, t2, p2) and (null, Y, t3, p3) form the
                    // groups (A, X) and ("", Y), and each group's old rows are deleted before its
                    // new ones are inserted. Pairs absent from the list keep their rows, and an
                    // empty list changes nothing.
                    foreach (var matterType in maps.GroupBy(m => new { Category = m.Category ?? string.Empty, Instance = m.Instance ?? string.Empty }))
                    {
                        using (SqlCommand command = new SqlCommand("DELETE FROM [oyez_tag_map] WHERE [category]=@category AND [instance]=@instance", connection, transaction))
                        {
                            command.Parameters.Add("@category", SqlDbType.NVarChar, 200).Value = matterType.Key.Category;
                            command.Parameters.Add("@instance", SqlDbType.NVarChar, 200).Value = matterType.Key.Instance;
                            command.ExecuteNonQuery();
                            // The same command is reused: @category and @instance keep the group's
                            // values, and only the two tag parameters change per row.
                            command.CommandText = "INSERT INTO [oyez_tag_map] ([category], [instance], [oyez_tag_name], [pe_tag_name]) VALUES (@category, @instance, @tag, @peTag)";
                            SqlParameter tag = command.Parameters.Add("@tag", SqlDbType.NVarChar, 400);
                            SqlParameter peTag = command.Parameters.Add("@peTag", SqlDbType.NVarChar, 400);
                            foreach (OyezTagMap map in matterType)
                            {
                                tag.Value = map.OyezFormsTagName ?? string.Empty;
                                peTag.Value = map.PETagName ?? string.Empty;
                                command.ExecuteNonQuery();
                            }
                        }
                    }
                    transaction.Commit();
                }
            }
        }
    }
}

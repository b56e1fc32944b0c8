/*
 * Converts every varchar column in the SQL Server database's user tables to nvarchar, then records
 * completion in a configuration key so the work runs only once. It first reads each column's
 * length, nullability and default constraint into a stack of UpgradeDescriptor. It then maps each
 * column to the non-primary-key indexes that use it and notes which columns belong to a primary
 * key. Each column is popped in turn: its indexes are dropped after their definitions are
 * captured, its default is dropped, its type is altered, and the default is added back. The
 * captured indexes are created again after all columns are done, and failures are collected into a
 * log file instead of stopping the run.
 */
using CMS.Business.Configuration;
using CMS.Business.Process;
using CMS.Business.Util;
using CMS.Data.Configuration;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;

namespace CMS.Upgrade.Plugins
{
    public class NVarCharUpgrade : IUpgrade
    {
        public string Name => "VarChar to NVarChar DB Upgrade";

        /// <summary>
        /// Configuration key whose value "True" marks the upgrade as done. It is checked on entry
        /// and set at the end, even if some columns failed.
        /// </summary>
        public string KEY => "cms.nvarcharupgrade.completed";

        public void Upgrade()
        {
            // The run is skipped only when the key exists and holds exactly bool.TrueString
            // ("True"). A key with any other value lets the upgrade run again, and at the end that
            // key is updated rather than created.
            IConfigKey ck = ConfigurationDataTier.Instance.ReadKey(KEY);
            if (ck != null && ck.Value == bool.TrueString)
            {
                return;
            }
            CMSLogger.Logger.Warn("Upgrading database to nvarchar");
            // The stack returns items last-in first-out, so columns are processed in the reverse
            // of the order the query returned them.
            var list = new ConcurrentStack<UpgradeDescriptor>();
            // Selects varchar columns by type name in tables not shipped with SQL Server. The LEFT
            // JOIN keeps columns that have no default, and for those default_name comes back as
            // NULL.
            string sqlGetColumns = @"SELECT t.NAME                                 AS table_name,
       c.NAME                                 AS column_name,
       tp.NAME                                AS data_type,
       c.max_length,
       c.default_object_id                    AS default_id,
       so.NAME                                AS default_name,
       Object_definition(c.default_object_id) AS default_value,
       c.is_nullable                          AS is_nullable
FROM   sys.tables AS t
       INNER JOIN sys.columns c
               ON t.object_id = c.object_id
       INNER JOIN sys.types tp
               ON tp.user_type_id = c.user_type_id
       LEFT JOIN sys.objects so
              ON so.object_id = c.default_object_id
                 AND c.default_object_id > 0
WHERE  tp.NAME = 'varchar'
       AND t.is_ms_shipped = 0 ";

            using (SqlConnection connection = ConnectionManager.GetInstance().MakeSqlConnection())
            {
                connection.Open();

                using (SqlCommand command = new SqlCommand(sqlGetColumns, connection))
                {
                    SqlDataReader reader = command.ExecuteReader();
                    while (reader.Read())
                    {
                        // Each row is read inside its own try, so a row whose casts fail is logged
                        // and left out of the list, and that column is never converted.
                        try
                        {
                            // Default value and name are read only when default_id > 0. Otherwise
                            // they are DBNull from the LEFT JOIN, and casting them to string would
                            // throw.
                            list.Push(new UpgradeDescriptor
                            {
                                ColumnName = (string)reader["column_name"],
                                TableName = (string)reader["table_name"],
                                DefaultId = (int)reader["default_id"],
                                DefaultValue = (int)reader["default_id"] > 0 ? (string)reader["default_value"] : string.Empty,
                                DefaultName = (int)reader["default_id"] > 0 ? (string)reader["default_name"] : string.Empty,
                                MaxLength = (short)reader["max_length"],
                                IsNullable = (bool)reader["is_nullable"]
                            });
                        }
                        catch (Exception ex)
                        {
                            CMSLogger.Logger.Error(ex);
                        }
                    }
                }

                connection.Close();
            }

            // An empty list returns before the configuration key is written, so the column query
            // runs again on the next start.
            if (list.Count > 0) CMSLogger.Logger.Warn($"Found {list.Count} columns to upgrade. ***** WARNING - THIS PROCESS WILL TAKE TIME TO COMPLETE *****");
            else
            {
                CMSLogger.Logger.Warn("No upgrades found.");
                return;
            }

            // indexes maps a column key "[table].[column]" to the "[table].[index]" names of the
            // non-primary-key indexes on it. pkIndexes holds the column keys that appear in any
            // primary key. Both use the same format as UpgradeDescriptor.Key so the lookups match.
            var indexes = new Dictionary<string, List<string>>();
            var pkIndexes = new HashSet<string>();
            // Matched case-insensitively. Columns in these tables are counted in the progress log
            // but never altered.
            var ignoreTables = new HashSet<string>(
                new[] { "CompetitorMap", "utc_database_update_audit", "document_audit" },
                StringComparer.OrdinalIgnoreCase);

            //find all indexes
            string sqlGetIndexes = @"SELECT i.NAME AS index_name,
       column_name,
       table_name,
       i.is_primary_key AS index_is_primary
FROM   [sys].[index_columns] ic
       INNER JOIN [sys].[columns] c
               ON ic.[object_id] = c.[object_id]
                  AND ic.[column_id] = c.[column_id]
       INNER JOIN [sys].[indexes] i
               ON i.[object_id] = ic.[object_id]
                  AND i.[index_id] = ic.[index_id]
       INNER JOIN (SELECT t.NAME                                 AS table_name,
                          c.NAME                                 AS column_name,
                          tp.NAME                                AS data_type,
                          c.max_length,
                          c.default_object_id                    AS default_id,
                          so.NAME                                AS default_name
                          ,
Object_definition(c.default_object_id) AS default_value,
c.is_nullable                          AS is_nullable
FROM   sys.tables AS t
INNER JOIN sys.columns c
        ON t.object_id = c.object_id
INNER JOIN sys.types tp
        ON tp.user_type_id = c.user_type_id
LEFT JOIN sys.objects so
       ON so.object_id = c.default_object_id
          AND c.default_object_id > 0
WHERE  tp.NAME = 'varchar'
AND t.is_ms_shipped = 0) AS column_lookup
ON column_lookup.column_name = c.NAME
AND ic.[object_id] = Object_id(column_lookup.table_name)";

            // The index query repeats the varchar column lookup and matches each table through
            // Object_id(table_name), so only indexes that touch a column being converted are
            // returned.
            using (SqlConnection connection = ConnectionManager.GetInstance().MakeSqlConnection())
            {
                connection.Open();

                using (SqlCommand command = new SqlCommand(sqlGetIndexes, connection))
                {
                    SqlDataReader reader = command.ExecuteReader();
                    while (reader.Read())
                    {
                        try
                        {
                            // The index string is used as is, both in DROP INDEX [table].[index]
                            // and as the @index parameter compared against the same bracketed form
                            // in sqlGetIndex.
                            var key = $"[{reader["table_name"]}].[{reader["column_name"]}]";
                            var index = $"[{reader["table_name"]}].[{reader["index_name"]}]";
                            // A column in a primary-key index is only recorded, and the main loop
                            // then skips it entirely, so its type stays varchar.
                            if (!(bool)reader["index_is_primary"])
                            {
                                if (indexes.ContainsKey(key))
                                    indexes[key].Add(index);
                                else
                                    indexes[key] = new List<string> { index };
                            }
                            else
                            {
                                pkIndexes.Add(key);
                            }
                        }
                        catch (Exception ex)
                        {
                            CMSLogger.Logger.Error(ex);
                        }
                    }
                }
                connection.Close();
            }

            // An index's definition: its kind, its key and included columns in order, and its filter.
            string sqlGetIndex = @"SELECT i.NAME AS index_name,
       i.is_unique,
       i.type_desc,
       i.filter_definition,
       c.NAME AS column_name,
       ic.is_descending_key,
       ic.is_included_column
FROM   [sys].[indexes] i
       INNER JOIN [sys].[index_columns] ic
               ON ic.[object_id] = i.[object_id]
                  AND ic.[index_id] = i.[index_id]
       INNER JOIN [sys].[columns] c
               ON c.[object_id] = ic.[object_id]
                  AND c.[column_id] = ic.[column_id]
WHERE  '[' + Object_name(i.[object_id]) + '].[' + i.NAME + ']' = @index
ORDER  BY ic.key_ordinal,
          ic.index_column_id";

            // droppedIndexes stops an index that spans several converted columns from being
            // dropped or queued twice. createIndexes holds the CREATE statements to run after
            // every column is done.
            var fails = new List<string>();
            var droppedIndexes = new HashSet<string>();
            var createIndexes = new List<string>();
            // count goes up on every path, whether skipped or changed, so the log shows each
            // column's position out of total. A column that later fails has still been counted.
            var count = 1;
            var total = list.Count;
            while (list.Count > 0)
            {
                list.TryPop(out var c);
                try
                {
                    if (ignoreTables.Contains(c.TableName))
                    {
                        CMSLogger.Logger.Info($"Not updating column {c.Key} ({count++} of {total}) - is a part of unnecessary table");
                        continue;
                    }

                    if (pkIndexes.Contains(c.Key))
                    {
                        CMSLogger.Logger.Info($"Not updating column {c.Key} ({count++} of {total}) - is a part of pk index");
                        continue;
                    }

                    CMSLogger.Logger.Info($"Changing column {c.Key} ({count++} of {total})");

                    //remove any indexes that reference this column
                    if (indexes.ContainsKey(c.Key))
                    {
                        // SQL Server refuses ALTER COLUMN while an index depends on the column, so
                        // each such index is dropped first. Its definition is read before the drop,
                        // and it is created again once every column has been converted.
                        foreach (string index in indexes[c.Key])
                        {
                            // This index was already dropped while handling an earlier column, and
                            // its CREATE statement is already queued.
                            if (droppedIndexes.Contains(index))
                                continue;
                            string sqlDropIndex = $"DROP INDEX {index}";
                            CMSLogger.Logger.Info($"Dropping index {index} - {sqlDropIndex}");
                            using (SqlConnection cn = ConnectionManager.GetInstance().MakeSqlConnection())
                            {
                                cn.Open();
                                // The definition is rebuilt from one row per index column. Key
                                // columns are appended in key order with " DESC" where descending,
                                // and included columns go to a separate list. For example, keys A
                                // ascending and B descending with C included give keys "[A], [B]
                                // DESC" and included "[C]".
                                string sqlCreateIndex = null, keys = null, included = null, filter = null;
                                using (SqlCommand cmd = new SqlCommand(sqlGetIndex, cn))
                                {
                                    cmd.Parameters.AddWithValue("@index", index);
                                    using (SqlDataReader reader = cmd.ExecuteReader())
                                    {
                                        while (reader.Read())
                                        {
                                            string column = $"[{reader["column_name"]}]";
                                            if ((bool)reader["is_included_column"])
                                                included = included == null ? column : $"{included}, {column}";
                                            else
                                                keys = (keys == null ? column : $"{keys}, {column}") + ((bool)reader["is_descending_key"] ? " DESC" : string.Empty);
                                            // The statement head and filter are the same on every
                                            // row, so the last row's values are kept. A type_desc
                                            // of NONCLUSTERED gives "CREATE NONCLUSTERED INDEX
                                            // [IX] ON [T]". An unfiltered index has a NULL
                                            // filter_definition, which "as string" turns into
                                            // null, and then no WHERE clause is added.
                                            sqlCreateIndex = $"CREATE {((bool)reader["is_unique"] ? "UNIQUE " : string.Empty)}{reader["type_desc"]} INDEX [{reader["index_name"]}] ON [{c.TableName}]";
                                            filter = reader["filter_definition"] as string;
                                        }
                                    }
                                }
                                // The drop runs only after the definition reader is disposed,
                                // because both commands share this connection.
                                using (SqlCommand cmd = new SqlCommand(sqlDropIndex, cn))
                                {
                                    cmd.ExecuteNonQuery();
                                }
                                droppedIndexes.Add(index);
                                // For example: "CREATE NONCLUSTERED INDEX [IX] ON [T] ([A], [B]
                                // DESC) INCLUDE ([C]);".
                                createIndexes.Add($"{sqlCreateIndex} ({keys})" + (included == null ? string.Empty : $" INCLUDE ({included})") + (filter == null ? string.Empty : $" WHERE {filter}") + ";");
                                cn.Close();
                            }
                        }
                        CMSLogger.Logger.Info("Indexes dropped");
                    }

                    //drop existing default constraint.
                    if (c.DefaultId > 0)
                    {
                        // The default is dropped before ALTER COLUMN and added back afterward from
                        // its saved definition text.
                        string sqlDropDefault = $"ALTER TABLE [{c.TableName}] DROP CONSTRAINT [{c.DefaultName}];";
                        CMSLogger.Logger.Info($"Dropping constraint {sqlDropDefault}");
                        using (SqlConnection cn = ConnectionManager.GetInstance().MakeSqlConnection())
                        {
                            cn.Open();
                            using (SqlCommand cmd = new SqlCommand(sqlDropDefault, cn))
                            {
                                cmd.ExecuteNonQuery();
                            }
                            cn.Close();
                        }
                        CMSLogger.Logger.Info("Constraint dropped");
                    }

                    //type change
                    string length = (c.MaxLength != -1 && c.MaxLength <= 4000 ? c.MaxLength.ToString() : "max");
                    string sqlUpdateType = $"ALTER TABLE [{c.TableName}] ALTER COLUMN [{c.ColumnName}] [NVARCHAR]({length})";
                    // Nullability is stated explicitly so ALTER COLUMN keeps the column's current
                    // setting instead of falling back to a session default.
                    if (c.IsNullable)
                        sqlUpdateType += " NULL";
                    else
                        sqlUpdateType += " NOT NULL";
                    sqlUpdateType += ";";
                    CMSLogger.Logger.Info($"Updating data type {sqlUpdateType}");
                    using (SqlConnection cn = ConnectionManager.GetInstance().MakeSqlConnection())
                    {
                        cn.Open();
                        // 300 seconds replaces the 30-second default command timeout, since the
                        // ALTER converts every existing row of the table.
                        using (SqlCommand cmd = new SqlCommand(sqlUpdateType, cn) { CommandTimeout = 300 })
                        {
                            cmd.ExecuteNonQuery();
                        }
                        cn.Close();
                    }
                    CMSLogger.Logger.Info("Datatype updated");

                    //re-add default constraint
                    if (c.DefaultId > 0)
                    {
                        // DefaultValue is the Object_definition text, such as "('')", inserted
                        // unchanged. Because ADD DEFAULT is given no name, SQL Server generates
                        // one, so the original constraint name is not kept.
                        string sqlAddDefault = $"ALTER TABLE [{c.TableName}] ADD DEFAULT {c.DefaultValue} FOR [{c.ColumnName}];";
                        CMSLogger.Logger.Info($"Adding constraint {sqlAddDefault}");
                        using (SqlConnection cn = ConnectionManager.GetInstance().MakeSqlConnection())
                        {
                            cn.Open();
                            using (SqlCommand cmd = new SqlCommand(sqlAddDefault, cn))
                            {
                                cmd.ExecuteNonQuery();
                            }
                            cn.Close();
                        }
                        CMSLogger.Logger.Info("Constraint added");
                    }
                }
                catch (Exception ex)
                {
                    // A failure at any step leaves the column as far as it got. For example, if
                    // the ALTER fails after the default was dropped, the default is not added
                    // back. Indexes already dropped for the column are still queued and are
                    // recreated below.
                    string failmsg = $"Failed to update {c.Key}: ({ex})";
                    CMSLogger.Logger.Error("*** NVarChar updater - " + failmsg + " - skipping column. Please review.");
                    fails.Add(failmsg);
                }
            }

            // The dropped indexes are created again as they were, now that their columns are converted.
            foreach (string sqlCreateIndex in createIndexes)
            {
                // Each index is created on its own connection. A failure is logged and added to
                // fails, and the loop moves on to the next statement.
                try
                {
                    CMSLogger.Logger.Info($"Creating index again {sqlCreateIndex}");
                    using (SqlConnection cn = ConnectionManager.GetInstance().MakeSqlConnection())
                    {
                        cn.Open();
                        using (SqlCommand cmd = new SqlCommand(sqlCreateIndex, cn) { CommandTimeout = 300 })
                        {
                            cmd.ExecuteNonQuery();
                        }
                        cn.Close();
                    }
                }
                catch (Exception ex)
                {
                    string failmsg = $"Failed to create index again {sqlCreateIndex}: ({ex})";
                    CMSLogger.Logger.Error("*** NVarChar updater - " + failmsg + " - Please review.");
                    fails.Add(failmsg);
                }
            }

            // The key is written whether or not anything failed, so later starts skip the upgrade.
            // Failed columns are recorded only in the log and the file below.
            if (ck == null)
            {
                ConfigurationDataTier.Instance.CreateKey(UidGenerater.Instance.Next, KEY, bool.TrueString, "server");
            }
            else
            {
                ConfigurationDataTier.Instance.UpdateKey(KEY, bool.TrueString);
            }

            if (fails.Count > 0)
                File.WriteAllText($@"..\nvupgrade_{DateTime.Now.Ticks}.log", string.Join(Environment.NewLine, fails));
        }
    }

    /// <summary>
    /// Metadata for one varchar column, taken from a row of the first query and used to build the
    /// DROP, ALTER and ADD statements.
    /// </summary>
    internal class UpgradeDescriptor
    {
        public string TableName { get; set; }
        public string ColumnName { get; set; }
        public short MaxLength { get; set; }
        public string DefaultValue { get; set; }
        public int DefaultId { get; set; }
        public string DefaultName { get; set; }
        public bool IsNullable { get; set; }

        /// <summary>
        /// Uses the same "[table].[column]" format as the keys of indexes and pkIndexes, so it can
        /// be looked up in both.
        /// </summary>
        public string Key => $"[{TableName}].[{ColumnName}]";
    }
}

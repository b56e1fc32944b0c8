// Stand-in for SQL Server (a host program that is not here and is not rebuilt): the catalog views that T-SQL looks
// tables, columns and indexes up in (sysobjects, sys.objects/tables/types/columns/indexes, INFORMATION_SCHEMA.TABLES/
// COLUMNS/TABLE_CONSTRAINTS/KEY_COLUMN_USAGE/ROUTINES), answered from SQLite's own catalog.
// Each is a temporary table of the connection, with SQL Server's column types and case-insensitive names, filled again from sqlite_master and
// the table_info and index_list pragmas before a statement that names it runs. Object ids are sqlite_master's rowids.
using System;
using System.Collections.Generic;
using System.Linq;

namespace SqlServer
{
    internal static class Catalog
    {
        // A column's type name without its size and brackets, and its size (characters, or 1073741823 for max).
        private const string TypeName = "lower(trim(replace(replace(substr(c.type, 1, instr(c.type || '(', '(') - 1), '[', ''), ']', '')))";
        private const string Size = "(CASE WHEN instr(c.type, '(') > 0 THEN CAST(substr(c.type, instr(c.type, '(') + 1) AS INTEGER) END)";
        private const string Columns = "FROM sqlite_master m JOIN pragma_table_info(m.name) c WHERE m.type = 'table' AND m.name NOT LIKE 'sqlite%'";
        private const string Indexes = "FROM sqlite_master m JOIN pragma_index_list(m.name) i";
        // A table's primary key: SQLite's own, or the unique index that a later ADD PRIMARY KEY made (TSql.AlterTable).
        private const string PrimaryKey = "(i.origin = 'pk' OR (i.\"unique\" AND i.name LIKE 'PK%'))";
        // A table whose key is its rowid (an INTEGER PRIMARY KEY, not an IDENTITY column alone, TSql.CreateTable).
        private const string RowidKey = "NOT EXISTS (SELECT 1 FROM pragma_index_list(m.name) WHERE origin = 'pk' OR name LIKE 'PK%') AND m.sql NOT LIKE '%CONSTRAINT [IDENTITY] PRIMARY KEY%'";
        private const string UserTables = " WHERE m.type = 'table' AND m.name NOT LIKE 'sqlite%'";

        /// <summary>SQL Server's system types and their ids.</summary>
        private static readonly string Types = string.Join(", ", new[]
        {
            "('bigint', 127)", "('binary', 173)", "('bit', 104)", "('char', 175)", "('date', 40)", "('datetime', 61)", "('datetime2', 42)",
            "('decimal', 106)", "('float', 62)", "('image', 34)", "('int', 56)", "('money', 60)", "('nchar', 239)", "('ntext', 99)",
            "('numeric', 108)", "('nvarchar', 231)", "('real', 59)", "('smalldatetime', 58)", "('smallint', 52)", "('text', 35)",
            "('time', 41)", "('timestamp', 189)", "('tinyint', 48)", "('uniqueidentifier', 36)", "('varbinary', 165)", "('varchar', 167)", "('xml', 241)"
        });

        /// <summary>Each view: its name, its columns with SQL Server's types, and the SELECT that fills it.</summary>
        private static readonly string[][] Views =
        {
            new[] { "sysobjects", "name nvarchar(128) COLLATE NOCASE, id int, xtype nvarchar(2) COLLATE NOCASE, type nvarchar(2) COLLATE NOCASE, uid smallint",
                "SELECT name, rowid, CASE type WHEN 'table' THEN 'U' ELSE 'V' END, CASE type WHEN 'table' THEN 'U' ELSE 'V' END, 1 FROM sqlite_master WHERE type IN ('table', 'view') AND name NOT LIKE 'sqlite%'" },
            new[] { "sys_objects", "name nvarchar(128) COLLATE NOCASE, object_id int, type nvarchar(2) COLLATE NOCASE, type_desc nvarchar(60) COLLATE NOCASE, is_ms_shipped bit, parent_object_id int",
                "SELECT name, rowid, CASE type WHEN 'table' THEN 'U' ELSE 'V' END, CASE type WHEN 'table' THEN 'USER_TABLE' ELSE 'VIEW' END, 0, 0 FROM sqlite_master WHERE type IN ('table', 'view') AND name NOT LIKE 'sqlite%'" },
            new[] { "sys_tables", "name nvarchar(128) COLLATE NOCASE, object_id int, is_ms_shipped bit",
                "SELECT name, rowid, 0 FROM sqlite_master WHERE type = 'table' AND name NOT LIKE 'sqlite%'" },
            new[] { "sys_types", "name nvarchar(128) COLLATE NOCASE, user_type_id int, system_type_id tinyint",
                "SELECT column1, column2, column2 FROM (VALUES " + Types + ")" },
            new[] { "sys_columns", "object_id int, name nvarchar(128) COLLATE NOCASE, column_id int, max_length smallint, precision tinyint, scale tinyint, is_nullable bit, default_object_id int, user_type_id int, system_type_id tinyint",
                "SELECT m.rowid, c.name, c.cid + 1, CASE WHEN " + Size + " >= 1073741823 THEN -1 WHEN " + TypeName + " IN ('nvarchar', 'nchar') THEN 2 * " + Size +
                " WHEN " + Size + " IS NOT NULL THEN " + Size + " WHEN " + TypeName + " IN ('bigint', 'datetime', 'float', 'money') THEN 8 WHEN " + TypeName + " = 'uniqueidentifier' THEN 16" +
                " WHEN " + TypeName + " IN ('int', 'integer', 'real') THEN 4 WHEN " + TypeName + " = 'smallint' THEN 2 ELSE 1 END, 0, 0, 1 - c.\"notnull\", 0," +
                " ifnull((SELECT column2 FROM (VALUES " + Types + ") WHERE column1 = " + TypeName + "), 56), ifnull((SELECT column2 FROM (VALUES " + Types + ") WHERE column1 = " + TypeName + "), 56) " + Columns },
            new[] { "sys_indexes", "name nvarchar(128) COLLATE NOCASE, object_id int, index_id int, type tinyint, is_unique bit, is_primary_key bit",
                "SELECT i.name, m.rowid, i.seq + 1, 2, i.\"unique\", " + PrimaryKey + " " + Indexes + UserTables },
            new[] { "information_schema_tables", "TABLE_CATALOG nvarchar(128) COLLATE NOCASE, TABLE_SCHEMA nvarchar(128) COLLATE NOCASE, TABLE_NAME nvarchar(128) COLLATE NOCASE, TABLE_TYPE nvarchar(10) COLLATE NOCASE",
                "SELECT 'CMS', 'dbo', name, CASE type WHEN 'table' THEN 'BASE TABLE' ELSE 'VIEW' END FROM sqlite_master WHERE type IN ('table', 'view') AND name NOT LIKE 'sqlite%'" },
            new[] { "information_schema_columns", "TABLE_CATALOG nvarchar(128) COLLATE NOCASE, TABLE_SCHEMA nvarchar(128) COLLATE NOCASE, TABLE_NAME nvarchar(128) COLLATE NOCASE, COLUMN_NAME nvarchar(128) COLLATE NOCASE, ORDINAL_POSITION int, COLUMN_DEFAULT nvarchar(4000) COLLATE NOCASE, IS_NULLABLE nvarchar(3) COLLATE NOCASE, DATA_TYPE nvarchar(128) COLLATE NOCASE, CHARACTER_MAXIMUM_LENGTH int",
                "SELECT 'CMS', 'dbo', m.name, c.name, c.cid + 1, c.dflt_value, CASE c.\"notnull\" WHEN 1 THEN 'NO' ELSE 'YES' END, " + TypeName + ", CASE WHEN " + Size + " >= 1073741823 THEN -1 ELSE " + Size + " END " + Columns },
            new[] { "information_schema_table_constraints", "CONSTRAINT_NAME nvarchar(128) COLLATE NOCASE, TABLE_NAME nvarchar(128) COLLATE NOCASE, CONSTRAINT_TYPE nvarchar(11) COLLATE NOCASE",
                "SELECT i.name, m.name, CASE WHEN " + PrimaryKey + " THEN 'PRIMARY KEY' ELSE 'UNIQUE' END " + Indexes + UserTables + " AND (i.origin IN ('pk', 'u') OR " + PrimaryKey + ")" +
                " UNION ALL SELECT 'PK_' || m.name, m.name, 'PRIMARY KEY' " + Columns + " AND c.pk = 1 AND " + RowidKey },
            new[] { "information_schema_key_column_usage", "CONSTRAINT_NAME nvarchar(128) COLLATE NOCASE, TABLE_NAME nvarchar(128) COLLATE NOCASE, COLUMN_NAME nvarchar(128) COLLATE NOCASE, ORDINAL_POSITION int",
                "SELECT i.name, m.name, k.name, k.seqno + 1 " + Indexes + " JOIN pragma_index_info(i.name) k" + UserTables + " AND (i.origin IN ('pk', 'u') OR " + PrimaryKey + ")" +
                " UNION ALL SELECT 'PK_' || m.name, m.name, c.name, 1 " + Columns + " AND c.pk = 1 AND " + RowidKey },
            new[] { "information_schema_routines", "ROUTINE_NAME nvarchar(128) COLLATE NOCASE, ROUTINE_TYPE nvarchar(20) COLLATE NOCASE",
                "SELECT NULL, NULL WHERE 0" },
        };

        /// <summary>The temporary tables, created when a connection opens.</summary>
        public static IEnumerable<string> Create()
        {
            return Views.Select(v => "CREATE TEMP TABLE " + v[0] + " (" + v[1] + ")");
        }

        /// <summary>The statements that fill again the views that a statement names (all where it names one).</summary>
        public static IEnumerable<string> Refresh(string statement)
        {
            string lower = statement.ToLowerInvariant();
            if (!Views.Any(v => lower.Contains(v[0])))
                return Enumerable.Empty<string>();
            return Views.SelectMany(v => new[] { "DELETE FROM temp." + v[0], "INSERT INTO temp." + v[0] + " " + v[2] });
        }
    }
}

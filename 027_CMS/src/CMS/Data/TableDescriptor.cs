/*
 * Describes a table that ASqlDataTier checks at startup: its name, the CREATE statement used when
 * it is missing, the columns to add when missing and an optional hook run after its columns
 * validate. Each ColumnDescriptor carries a column name, the ALTER statement that adds it, a
 * version used only in log messages and optional hooks called around that ALTER. Everything is
 * fixed at construction except the table hook property and the public column hook fields.
 */
using System;
using System.Collections.Generic;

namespace CMS.Data
{
    /// <summary>
    /// Defines a database table and the columns it contains.
    /// </summary>
    public class TableDescriptor
    {
        private string tableName = null;
        /// <summary>
        /// The name of the table.
        /// </summary>
        public string Tablename
        {
            get { return tableName; }
        }
        
        /// <summary>
        /// Executed as-is by ASqlDataTier.CreateTable when the table is missing; a null value makes
        /// CreateTable throw ArgumentException.
        /// </summary>
        private string createTableSql = null;
        /// <summary>
        /// The sql to execute to create the table.  This should be complete and tested prior to using.
        /// This logic is intended to add missing columns to a table and not upgrade tables or column datatypes etc.
        /// </summary>
        public string CreateTableSql
        {
            get { return createTableSql; }
        }

        /// <summary>
        /// Each entry is compared by name, ignoring case, against the table's existing columns; a
        /// null list makes column validation succeed without any check.
        /// </summary>
        private List<ColumnDescriptor> columns = null;
        /// <summary>
        /// The list of column attributes associated with this table.
        /// </summary>
        public List<ColumnDescriptor> TableColumns
        {
            get { return columns; }
        }

        /// <summary>
        /// A method delegate called after table validation
        /// </summary>
        public PostTableVerifyHookMethod PostTableVerifyHook
        {
            // Called by ASqlDataTier.ValidateDatabase only after the table's columns validated;
            // null means no hook runs.
            get { return _postTableVerifyHook; } set { _postTableVerifyHook = value; }
        }
        private PostTableVerifyHookMethod _postTableVerifyHook = null;

        /// <summary>
        /// Chains to the three-argument constructor and then stores the hook.
        /// </summary>
        public TableDescriptor(string tableName, string createTableSql, List<ColumnDescriptor> columns, PostTableVerifyHookMethod postTableVerifyHook)
            : this(tableName, createTableSql, columns)
        {
            _postTableVerifyHook = postTableVerifyHook;
        }

        /// <summary>
        /// Creates a TableDescriptor instance.
        /// </summary>
        /// <param name="tableName">The name of the table.</param>
        /// <param name="createTableSql">A fully valid create table sql statement.</param>
        /// <param name="columns">A list of ColumnDescriptor instances.</param>
        public TableDescriptor(string tableName, string createTableSql, List<ColumnDescriptor> columns)
        {
            this.tableName = tableName;
            this.createTableSql = createTableSql;
            this.columns = columns;
        }

        /// <summary>
        /// Describes a database table column.
        /// </summary>
        public class ColumnDescriptor 
        {
            public delegate void _PreColumnCreateHook();
            public delegate void _PostColumnCreateHook();

            /// <summary>
            /// Matched against the existing columns without regard to case, so it must not be null.
            /// </summary>
            private string columnName = null;
            public string ColumnName
            {
                get { return columnName; }
            }
            /// <summary>
            /// Run only when the column is missing; the column list is not read again afterwards to
            /// confirm it.
            /// </summary>
            private string createColumnSql = null;
            /// <summary>
            /// The sql to execute to create the column.  This should be complete and tested prior to using.
            /// This logic is intended to add missing columns to a table and not upgrade tables or column datatypes etc.
            /// </summary>
            public string CreateColumnSql
            {
                get { return createColumnSql; }
            }

            private string versionAdded = null;
            /// <summary>
            /// The version of the application this column was first added to the application.  This is only used for 
            /// logging purposes.
            /// </summary>
            public string VersionAdded
            {
                get { return versionAdded; }
            }

            /// <summary>
            /// Invoked by ASqlDataTier.ValidateAndCreateColumns: the pre-hook before the ALTER runs
            /// and the post-hook after it, even when the ALTER fails.
            /// </summary>
            public _PostColumnCreateHook postColumnCreateHook = null;
            public _PreColumnCreateHook preColumnCreateHook = null;

            /// <summary>
            /// Creates a ColumnDescriptor with the specified parameters.
            /// </summary>
            public ColumnDescriptor(string columnName, string alterColumnSql, string versionAdded, _PreColumnCreateHook preColumnCreateHook = null, _PostColumnCreateHook postColumnCreateHook = null)
            {
                // The alterColumnSql argument is stored as CreateColumnSql. Both hooks default to
                // null, so columns without extra setup can leave them out.
                this.columnName = columnName;
                this.createColumnSql = alterColumnSql;
                this.versionAdded = versionAdded;
                if (preColumnCreateHook != null)
                {
                    // Wrapping in a new delegate of the same type keeps the same target methods,
                    // so later changes to the caller's variable do not affect it.
                    this.preColumnCreateHook = new _PreColumnCreateHook(preColumnCreateHook);
                }

                if (postColumnCreateHook != null)
                {
                    this.postColumnCreateHook = new _PostColumnCreateHook(postColumnCreateHook);
                }
            }
        }

        /// <summary>
        /// Delegate definitions
        /// </summary>
        public delegate void PostTableVerifyHookMethod();
    }
}

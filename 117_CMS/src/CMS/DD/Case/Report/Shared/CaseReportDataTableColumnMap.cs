/*
 * Maps report data to table columns. The base type pairs one table with one column. The joint
 * variant pairs one table with a list of columns and leaves the inherited ColumnName empty.
 */
using System;
using System.Collections.Generic;
using CMS.Business.Util;
using CMS.Business.DataDriven;

namespace CMS.DD.Case.Report.Shared
{
    public class CaseReportDataTableJointColumnMap : CaseReportDataTableColumnMap, ICaseReportDataTableColumnMap
    {
        public List<String> Columns
        {
            get
            {
                return this._columns;
            }
            set
            {
                this._columns = value;
            }
        }
        private List<String> _columns = new List<String>();

        /// <summary>
        /// The base parameterless constructor runs first, so ColumnName stays empty. The caller's
        /// list reference is stored as is, so later changes by the caller show through Columns, and
        /// a null list is stored as null.
        /// </summary>
        public CaseReportDataTableJointColumnMap(String tableName, List<String> columns)
        {
            base.TableName = tableName;
            this._columns = columns;
        }
    }

    public class CaseReportDataTableColumnMap : ICaseReportDataTableColumnMap
    {
        public String TableName
        {
            get
            {
                return this._tableName;
            }
            set
            {
                this._tableName = value;
            }
        }

        public String ColumnName
        {
            get
            {
                return this._columnName;
            }
            set
            {
                this._columnName = value;
            }
        }
        private String _tableName = String.Empty;
        private String _columnName = String.Empty;

        public CaseReportDataTableColumnMap()
        {

        }

        public CaseReportDataTableColumnMap(String tableName, String columnName)
        {
            this._tableName = tableName;
            this._columnName = columnName;
        }
    }
}

/*
 * Mutable description of one data query behind a case report. It holds a table, column mappings,
 * joins, extra where clauses, an ordering clause, free-text columns, and a single column test made
 * of a column name, an operator and values. It holds data only and runs no query itself. Unlike
 * most report types here, it is not marked Serializable.
 */
using System;
using System.Collections.Generic;
using CMS.Config;
using CMS.Business.Util;
using CMS.Business.DataDriven;
using CMS.Cache;
using System.Xml.Xsl;

namespace CMS.DD.Case.Report.Shared
{
    public class CaseReportDataQuery : ICaseReportDataQuery
    {
        public String OrderByClause
        {
            get
            {
                return this._orderByClause;
            }
            set
            {
                this._orderByClause = value;
            }
        }

        /// <summary>
        /// The dictionary starts empty rather than null, so callers can add entries without
        /// creating it first.
        /// </summary>
        public Dictionary<int, string> FreeTextColumns
        {
            get
            {
                return this._freeTextColumns;
            }
            set
            {
                this._freeTextColumns = value;
            }
        }

        public List<String> AdditionalWhereClauses
        {
            get
            {
                return this._additionalWhereClauses;
            }
            set
            {
                this._additionalWhereClauses = value;
            }
        }

        public List<ICaseReportDataQueryJoin> Joins
        {
            get
            {
                return this._joins;
            }
            set
            {
                this._joins = value;
            }
        }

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

        public List<ICaseReportDataTableColumnMap> ColumnNames
        {
            get
            {
                return this._columnNames;
            }
            set
            {
                this._columnNames = value;
            }
        }

        public String QueryColumnName
        {
            get
            {
                return this._queryColumnName;
            }
            set
            {
                this._queryColumnName = value;
            }
        }

        public CaseReportQueryParamOperator QueryParamOperator
        {
            get
            {
                return this._paramOp;
            }
            set
            {
                this._paramOp = value;
            }
        }

        public List<String> QueryValues
        {
            get
            {
                return this._queryValues;
            }
            set
            {
                this._queryValues = value;
            }
        }

        private String _orderByClause = String.Empty;
        private Dictionary<int, String> _freeTextColumns = new Dictionary<int, string>();
        private List<String> _additionalWhereClauses = new List<String>();
        /// <summary>
        /// Joins, ColumnNames and QueryValues start null, unlike the clause and free-text
        /// collections. A reader must assign them or check for null before iterating.
        /// </summary>
        private List<ICaseReportDataQueryJoin> _joins = null;
        private String _tableName = String.Empty;
        private List<ICaseReportDataTableColumnMap> _columnNames = null;
        private String _queryColumnName = String.Empty;
        /// <summary>
        /// Never initialised, so it holds the enum's zero member until assigned.
        /// </summary>
        private CaseReportQueryParamOperator _paramOp;
        private List<String> _queryValues = null;
    }
}

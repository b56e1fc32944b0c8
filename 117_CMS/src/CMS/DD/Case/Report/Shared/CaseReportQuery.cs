/*
 * Serializable request for a case report. It names the attributes to show, the output format, a
 * category and instance, one query parameter, joins, extra where clauses and an ordering clause.
 * Joins and where clauses start as empty lists. AttributeNames starts null unless the two-argument
 * constructor supplies it, and Param stays null until assigned.
 */
using System;
using System.Collections.Generic;
using CMS.Business.Util;

namespace CMS.DD.Case.Report.Shared
{
    [Serializable]
    public class CaseReportQuery : ICaseReportQuery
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

        public ICaseReportQueryParameter Param
        {
            get
            {
                return _param;
            }
            set
            {
                _param = value;
            }
        }

        public String Category
        {
            get
            {
                return this._category;
            }
            set
            {
                this._category = value;
            }
        }

        public String Instance
        {
            get
            {
                return this._instance;
            }
            set
            {
                this._instance = value;
            }
        }

        public List<ICaseReportAttribute> AttributeNames
        {
            get
            {
                return this._attributeNames;
            }
            set
            {
                this._attributeNames = value;
            }
        }

        public CaseReportFormat Format
        {
            get
            {
                return _format;
            }
            set
            {
                _format = value;
            }
        }
        private String _orderByClause = String.Empty;
        private List<ICaseReportDataQueryJoin> _joins = new List<ICaseReportDataQueryJoin>();
        private List<String> _additionalWhereClauses = new List<string>();
        private ICaseReportQueryParameter _param = null;
        private String _category = String.Empty;
        private String _instance = String.Empty;
        /// <summary>
        /// A query built with the parameterless constructor has no attribute list, so readers must
        /// check for null before iterating.
        /// </summary>
        private List<ICaseReportAttribute> _attributeNames = null;
        /// <summary>
        /// Stays EXCEL when the parameterless constructor is used.
        /// </summary>
        private CaseReportFormat _format = CaseReportFormat.EXCEL;


        public CaseReportQuery()
        {

        }

        /// <summary>
        /// Stores the caller's list reference itself, so later edits by the caller change this
        /// query's attributes.
        /// </summary>
        public CaseReportQuery(List<ICaseReportAttribute> attributeNames, CaseReportFormat format)
        {
            this._attributeNames = attributeNames;
            this._format = format;
        }
    }
}

/*
 * Serializable description of one join between two tables: a source table and column, a target
 * table and column, and the join type as free text. Every field starts as an empty string.
 */
using System;
using CMS.Business.Util;
using CMS.Business.DataDriven;

namespace CMS.DD.Case.Report.Shared
{
    [Serializable]
    public class CaseReportDataQueryJoin : ICaseReportDataQueryJoin
    {
        public String JoinType
        {
            get
            {
                return this._joinType;
            }
            set
            {
                this._joinType = value;
            }
        }

        public String FromTable
        {
            get
            {
                return this._fromTable;
            }
            set
            {
                this._fromTable = value;
            }
        }

        public String FromColumn
        {
            get
            {
                return this._fromColumn;
            }
            set
            {
                this._fromColumn = value;
            }
        }

        /// <summary>
        /// The target table is exposed as To, not ToTable, though it wraps _toTable.
        /// </summary>
        public String To
        {
            get
            {
                return this._toTable;
            }
            set
            {
                this._toTable = value;
            }
        }

        public String ToColumn
        {
            get
            {
                return this._toColumn;
            }
            set
            {
                this._toColumn = value;
            }
        }
        private String _joinType = String.Empty;
        private String _fromTable = String.Empty;
        private String _fromColumn = String.Empty;
        private String _toTable = String.Empty;
        private String _toColumn = String.Empty;

        public CaseReportDataQueryJoin()
        {

        }

        /// <summary>
        /// The join type comes last. For example, ("Case", "ID", "Client", "CaseID", "LEFT") stores
        /// a join from Case.ID to Client.CaseID with type "LEFT".
        /// </summary>
        public CaseReportDataQueryJoin(String fromTable, String fromColumn, String toTable, String toColumn, String joinType)
        {
            this._fromTable = fromTable;
            this._fromColumn = fromColumn;
            this._toTable = toTable;
            this._toColumn = toColumn;
            this._joinType = joinType;
        }
    }
}

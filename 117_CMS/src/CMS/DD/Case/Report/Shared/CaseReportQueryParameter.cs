/*
 * Serializable single condition for a report query: an attribute name, a comparison operator
 * defaulting to EQUALS, and a list of values.
 */
using System;
using System.Collections.Generic;

namespace CMS.DD.Case.Report.Shared
{
    [Serializable]
    public class CaseReportQueryParameter : ICaseReportQueryParameter
    {
        public List<String> Values
        {
            get
            {
                return this._values;
            }
            set
            {
                this._values = value;
            }
        }

        public String AttributeName
        {
            get
            {
                return this._attrName;
            }
            set
            {
                this._attrName = value;
            }
        }

        public CaseReportQueryParamOperator Operator
        {
            get
            {
                return this._operator;
            }
            set
            {
                this._operator = value;
            }
        }
        /// <summary>
        /// Starts null, so a parameter with no values assigned has a null list rather than an empty
        /// one.
        /// </summary>
        private List<String> _values;
        private String _attrName = String.Empty;
        private CaseReportQueryParamOperator _operator = CaseReportQueryParamOperator.EQUALS;

        public CaseReportQueryParameter()
        {
        }
    }
}

/*
 * Report attribute that also carries a date format string. The format has no setter, so it is
 * fixed at construction and read-only afterwards.
 */
using System;
using CMS.Business.Util;

namespace CMS.DD.Case.Report.Shared
{
    [Serializable]
    public class CaseReportDateAttribute : CaseReportAttribute
    {
        public String DateFormat
        {
            get
            {
                return this._dateFormat;
            }
        }
        private String _dateFormat = String.Empty;

        public CaseReportDateAttribute(String attributeName, CaseReportAttributeLinkType linkType, String displayName, String dateFormat)
            : base(attributeName, linkType, displayName)
        {
            this._dateFormat = dateFormat;
        }
    }
}

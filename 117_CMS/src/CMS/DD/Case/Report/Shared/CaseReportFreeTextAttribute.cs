/*
 * Report attribute that also carries a free-text string, settable after construction.
 */
using System;
using CMS.Business.Util;

namespace CMS.DD.Case.Report.Shared
{
    [Serializable]
    public class CaseReportFreeTextAttribute : CaseReportAttribute, ICaseReportAttribute
    {
        public String FreeText
        {
            get
            {
                return this._freeText;
            }
            set
            {
                this._freeText = value;
            }
        }
        private String _freeText = String.Empty;
        public CaseReportFreeTextAttribute()
        {

        }

        public CaseReportFreeTextAttribute(String attributeName, CaseReportAttributeLinkType linkType, String freeText)
        {
            // One name fills both DisplayName and AttributeName; for example, "Notes" sets both to
            // "Notes". The base parameterless constructor has already run.
            this.DisplayName = this.AttributeName = attributeName;
            this.LinkType = linkType;
            this._freeText = freeText;
        }
    }
}

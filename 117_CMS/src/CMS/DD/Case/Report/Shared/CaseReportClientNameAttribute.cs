/*
 * Report attribute that also records how a client name is split. The split type has no setter, so
 * it is fixed at construction; the other fields come from the base constructor.
 */
using System;
using CMS.Business.Util;

namespace CMS.DD.Case.Report.Shared
{
    [Serializable]
    public class CaseReportClientNameAttribute : CaseReportAttribute
    {
        public CaseReportClientNameSplitType ClientNameType
        {
            get
            {
                return this._clientNameType;
            }
        }
        private CaseReportClientNameSplitType _clientNameType = CaseReportClientNameSplitType.SINGLE;

        public CaseReportClientNameAttribute(String attributeName, CaseReportAttributeLinkType linkType, String displayName, CaseReportClientNameSplitType clientNameType)
            : base(attributeName, linkType, displayName)
        {
            this._clientNameType = clientNameType;
        }
    }
}

/*
 * Serializable description of one report column: the attribute it reads, the name it is shown
 * under, and how the attribute is linked. The date, client-name and free-text variants extend it
 * through the three-argument constructor or the property setters.
 */
using System;
using CMS.Business.Util;

namespace CMS.DD.Case.Report.Shared
{
    [Serializable]
    public class CaseReportAttribute : ICaseReportAttribute
    {
        public String DisplayName
        {
            get
            {
                return this._displayName;
            }
            set
            {
                this._displayName = value;
            }
        }

        public String AttributeName
        {
            get
            {
                return this._attributeName;
            }
            set
            {
                this._attributeName = value;
            }
        }

        public CaseReportAttributeLinkType LinkType
        {
            get
            {
                return this._linkType;
            }
            set
            {
                this._linkType = value;
            }
        }
        private String _displayName = String.Empty;
        private String _attributeName = String.Empty;
        /// <summary>
        /// The parameterless constructor keeps this default, so an attribute built that way is
        /// linked as CASE_DATA_DRIVEN until LinkType is set.
        /// </summary>
        private CaseReportAttributeLinkType _linkType = CaseReportAttributeLinkType.CASE_DATA_DRIVEN;


        public CaseReportAttribute()
        {
            
        }

        public CaseReportAttribute(String attributeName, CaseReportAttributeLinkType linkType, String displayName)
        {
            this._attributeName = attributeName;
            this._linkType = linkType;
            this._displayName = displayName;
        }
    }
}

/*
 * Defines the key of a document filter setting and its default, the filter-off value.
 */
namespace CMS.Ui.Risk
{
    public static class MDConstants
    {
        public const string MD_FILTER_OFF = "Off";

        public const string CMS_RISK_MON_DOC_FILTER = "cms.risk.mon.doc.filter";
        public const string CMS_RISK_MON_DOC_FILTER_DEFAULT = MD_FILTER_OFF;
    }
}

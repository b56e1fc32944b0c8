using CMS.Security;

namespace CMS.Business.DataDriven
{
    /// <summary>WatchedDocumentDDModelConstants
    /// 
    /// </summary>
    public static class WatchedDocumentDDModelConstants
    {
        /// <summary>MODEL_ROLE
        /// 
        /// </summary>
        public const string MODEL_ROLE = "Document";

        /// <summary>SESSION_NAME
        /// 
        /// </summary>
        public const string SESSION_NAME = "WatchedDocumentDataDrivenMgmtSession";
    }
}

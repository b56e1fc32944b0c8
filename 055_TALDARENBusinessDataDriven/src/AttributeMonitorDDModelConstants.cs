using CMS.Security;

namespace CMS.Business.DataDriven
{
    /// <summary>AttributeMonitorDDModelConstants
    /// 
    /// </summary>
    public static class AttributeMonitorDDModelConstants
    {
        /// <summary>MODEL_ROLE
        /// 
        /// </summary>
        public const string MODEL_ROLE = "attributemonitor";

        /// <summary>SESSION_NAME
        /// 
        /// </summary>
        public const string SESSION_NAME = "AttributeMonitorDataDrivenMgmtSession";
    }
}

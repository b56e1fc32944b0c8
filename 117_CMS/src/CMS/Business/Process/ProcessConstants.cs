namespace CMS.Business.Process {
    /// <summary>
    /// Holds the process constants.
    /// </summary>
    public static class ProcessConstants {

        /// <summary>
        /// Session names used to reach the process management services.
        /// </summary>
        public static readonly string DOC_SERVER_PROCESS_MGMT_SESISON = "DocServerProcessMgmtSession";

        public static readonly string MASTER_PROCESS_MGT_SESSION = "MasterProcessMgmtSession";

        /// <summary>
        /// Doc Server (document server) site process session name.
        /// Replace the placeholder {0} with the appropriate doc server id.
        /// </summary>
        public static readonly string DOC_SITE_PROCESS_MGMT_SESSION = "DocSite{0}ProcessMgmtSession";

        public static readonly string CMS_SERVER_PROCESS_MGMT_SESSION = "CMSServerProcessMgmtSession";
    }
}

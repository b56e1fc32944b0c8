namespace CMS.DueDiligence.Shared.DataTypes
{
    using System;

    /// <summary>
    /// Serializable so the counts can be cached or passed between layers.
    /// </summary>
    [Serializable]
    public class DueDiligenceDashboardNumbers
    {
        /// <summary>
        /// Total clients with outstanding CDD
        /// </summary>
        public int TotalClientsWithOutstandingCDD { get; set; }

        /// <summary>
        /// Total clients without CDD level
        /// </summary>
        public int TotalClientsWithoutCDDLevel { get; set; }

        /// <summary>
        /// Total clients with expired CDD
        /// </summary>
        public int TotalClientsWithExpiredCCD { get; set; }
    }
}

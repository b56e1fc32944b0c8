namespace CMS.DueDiligence.Shared
{
    using System;

    /// <summary>
    /// Class to hold CDD Info for a client.
    /// </summary>
    [Serializable]
    public partial class DueDiligenceCacheData
    {
        /// <summary>
        /// Risk Level Code
        /// </summary>
        public string RiskLevel { get; set; }

        /// <summary>
        /// Verification Type Code
        /// </summary>
        public string VerificiationType { get; set; }

        /// <summary>
        /// Expiry Date
        /// </summary>
        public DateTime Expiry { get; set; }
    }
}

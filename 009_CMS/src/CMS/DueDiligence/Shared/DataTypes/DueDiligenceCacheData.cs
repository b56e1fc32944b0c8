using System;

namespace CMS.DueDiligence.Shared.DataTypes
{
    /// <summary>
    /// Holds the expiry, DueDiligenceCache.
    /// </summary>
    [Serializable]
    public class DueDiligenceCacheData
    {
        public DateTime Expires { get; set; }

        /// <summary>
        /// Level string kept next to its expiry time.
        /// </summary>
        public string VoiLevel { get; set; }
    }
}

using System;

namespace CMS.DueDiligence.Shared
{
    /// <summary>
    /// Holds the expiry, DueDiligenceCache (the rest of the class is in ../DueDiligenceCacheData.cs).
    /// </summary>
    public partial class DueDiligenceCacheData
    {
        public DateTime Expires { get; set; }

        /// <summary>
        /// Level string kept next to its expiry time.
        /// </summary>
        public string VoiLevel { get; set; }
    }
}

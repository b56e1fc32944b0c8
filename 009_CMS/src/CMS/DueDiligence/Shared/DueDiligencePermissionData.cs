using System;

namespace CMS.DueDiligence.Shared
{
    /// <summary>
    ///     Class to hold permission data.
    /// </summary>
    [Serializable]
    public class DueDiligencePermissionData
    {
        /// <summary>
        /// property for cdd level and outcome permission 
        /// </summary>
        public bool VerifyCDDLevelAndCDDOutcome { get; set; }
    }
}

using System.ComponentModel;

namespace DueDiligence.Jalravel.Interface.DataTypes
{
    /// <summary>
    /// The Assessment level - that is what CDD level the case is within
    /// </summary>
    public enum TCDDLevel
    {
        /// <summary>
        /// Numbering differs from AmlAssessmentLevels; NonCaptured is last here, value 3.
        /// </summary>
        [Description("Simplified")]
        Simplified,
        [Description("Standard")]
        Standard,
        [Description("Enhanced")]
        Enhanced,
        [Description("Non-captured")]
        NonCaptured
    }
}

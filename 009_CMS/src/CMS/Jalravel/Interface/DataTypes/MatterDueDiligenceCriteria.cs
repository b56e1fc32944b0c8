using System;

namespace CMS.Jalravel.Interface.DataTypes
{
    /// <summary>
    /// Serializable so the criteria can travel across serialization boundaries; a null nullable
    /// field applies no filter.
    /// </summary>
    [Serializable]
    public class MatterDueDiligenceCriteria
    {
        /// <summary>
        /// Gets or sets the start date for search
        /// </summary>
        public DateTime? startDate { get; set; }

        /// <summary>
        /// Gets or sets the end date for search
        /// </summary>
        public DateTime? endDate { get; set; }

        public string AMLStatus { get; set; }

        public bool? AMLStatusVerified { get; set; }

        public string AMLAssessmentLevel { get; set; }

        /// <summary>
        /// A null value leaves verification of the assessment level unfiltered, unlike false.
        /// </summary>
        public bool? AMLAssmtLevelVer { get; set; }
    }
}

/*
 * Serializable record that pairs an assessment type and an AML assessment level with a name
 * string.
 */
namespace CMS.DueDiligence.Shared.DataTypes
{
    using System;

    [Serializable]
    public class AMLCustomAssessmentLevelName
    {
        public AssessmentType LevelType { get; set; }

        public AmlAssessmentLevels Level { get; set; }

        public string LevelName { get; set; }

    }
}

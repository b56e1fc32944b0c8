/*
 * Serializable pairing of a category instance string with an AML assessment level; the constructor
 * sets both, and the public setters still allow later change.
 */
namespace CMS.DueDiligence.Shared.DataTypes
{
    using System;

    [Serializable]
    public class AMLDefaultAssessmentLevel
    {
        public AMLDefaultAssessmentLevel(string categoryinstance, AmlAssessmentLevels assessmentlevel)
        {
            this.CategoryInstance = categoryinstance;
            this.AssessmentLevel = assessmentlevel;
        }

        public string CategoryInstance { get; set; }

        public AmlAssessmentLevels AssessmentLevel { get; set; }
    }
}

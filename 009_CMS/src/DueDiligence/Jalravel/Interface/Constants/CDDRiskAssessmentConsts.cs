/*
 * String values for CDD risk assessment levels (Standard, Increased and High); Non-captured,
 * Undefined and No Default share their text with CDDLevelConsts.
 */
namespace DueDiligence.Jalravel.Interface.Constants
{
    public class CDDRiskAssessmentConsts
    {
        public const string NonCaptured = "Non-captured";
        public const string Standard = "Standard";
        public const string Increased = "Increased";
        public const string High = "High";
        public const string Undefined = "Undefined";
        public const string NoDefault = "No Default";
    }
}

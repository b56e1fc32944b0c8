/*
 * String values for CDD levels (Non-captured, Simplified, Standard and Enhanced), together with
 * Undefined and No Default.
 */
namespace DueDiligence.Jalravel.Interface.Constants
{
    public class CDDLevelConsts
    {
        public const string NonCaptured = "Non-captured";
        public const string Simplified = "Simplified";
        public const string Standard = "Standard";
        public const string Enhanced = "Enhanced";
        public const string Undefined = "Undefined";
        public const string NoDefault = "No Default";
    }
}

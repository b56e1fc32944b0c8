/*
 * String values for CDD outcomes; Completed holds "Complete", the same text as
 * VOIStatus.COMPLETED.
 */
namespace DueDiligence.Jalravel.Interface.Constants
{
    public class CDDOutcomeConsts
    {
        public const string Completed = "Complete";
        public const string Delayed = "Delayed";
        public const string Incomplete = "Incomplete";
        public const string NonCaptured = "Non-captured";
    }
}

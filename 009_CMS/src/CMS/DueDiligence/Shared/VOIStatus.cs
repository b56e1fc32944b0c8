namespace CMS.DueDiligence.Shared
{
    public class VOIStatus
    {
        /// <summary>
        /// VOI Status value Completed
        /// </summary>
        public const string COMPLETED = "Complete";

        /// <summary>
        /// VOI Status value Not Completed
        /// </summary>
        public const string NOT_COMPLETED = "Incomplete";
    }
}

namespace CMS.DueDiligence.Shared
{
    public class PEPStatus
    {
        /// <summary>
        /// PEP status value Done
        /// </summary>
        public const string DONE = "Done";

        /// <summary>
        /// PEP status value Not Evaluated
        /// </summary>
        public const string NOT_EVALUATED = "Not Evaluated";
    }
}

namespace CMS.DueDiligence.Shared
{
    public class SessionNames
    {
        /// <summary>
        /// DueDiligence MgmtSession Name
        /// </summary>
        public const string DueDiligenceMgmtSessionName = "DueDiligenceMgmtSession";
    }
}

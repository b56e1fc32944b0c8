namespace CMS.DD.Case.Report.Shared
{
    public enum CaseReportAttributeLinkType
    {
        /// <summary>
        /// A connection to plain data models (Not data driven)
        /// </summary>
        CASE_GENERIC,
        /// <summary>
        /// The remaining links cover data driven case attributes, case history, client, contact and
        /// free text.
        /// </summary>
        CASE_DATA_DRIVEN,
        CASE_HISTORY,
        CLIENT,
        CONTACT,
        FREE_TEXT
    }
}

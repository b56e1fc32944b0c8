/*
 * One report column: its display name, its attribute name, and the kind of source it links to.
 */
namespace CMS.DD.Case.Report.Shared
{
    public interface ICaseReportAttribute
    {
        string DisplayName { get; set; }
        string AttributeName { get; set; }
        CaseReportAttributeLinkType LinkType { get; set; }
    }
}

/*
 * Catalogue of report definitions keyed by report name and variation ID. It creates typed report
 * instances, runs reports through an IReportController, and registers reports from a prototype or
 * a type. It moves definitions between local and server copies by publishing, reverting,
 * downloading and unpublishing. CustomiseReport hands the edited report back through a callback.
 */
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;

namespace LANBEREX.SmartClient.Infrastructure.Interface.Services
{
    /// <summary>
    /// Callback that receives the report once customisation finishes.
    /// </summary>
    public delegate void CustomisationCompleteDelegate(object customisedReport);

    public interface IReportRegistryService
    {
        TReport CreateReport<TReport>(string reportName);
        TReport CreateReport<TReport>(string reportName, string variationId);
        TReport CreateReport<TReport>(string reportName, ReportContext context);
        IReportController RunReport(string reportName, ReportContext context);

        bool ContainsReport(string reportName, string variationId);
        ReportInfo[] FindReports();
        ReportInfo[] FindReports(string reportName);

        void RegisterReport(ReportInfo reportInfo, object prototype);
        void RegisterReport<TReport>(ReportInfo reportInfo);
        void UnregisterReport(string reportName, string variationId);

        void PublishReport(string reportName, string variationId, string displayName, object template);
        void RevertReport(string reportName);
        void UpdateServerReports();
        void DownloadReport(string reportName, string variationId);
        void UnpublishReport(string reportName, string variationId);

        void CustomiseReport(object report, CustomisationCompleteDelegate onComplete);
    }
}

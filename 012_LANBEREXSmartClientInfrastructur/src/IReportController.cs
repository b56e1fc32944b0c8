/*
 * Controller for one report, driven through a shared ReportContext. It exposes steps to get a
 * variation ID, construct the report, prepare criteria, execute under a CancellationToken and
 * display the result. PrepareCriteria returns a bool.
 */
using System.Threading;

using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;


namespace LANBEREX.SmartClient.Infrastructure.Interface
{
    public interface IReportController
    {
        object ParameterView { get; }

		string GetVariationID(ReportContext context);

        void ConstructReport(ReportContext context);

        object Report { get; }

        bool PrepareCriteria(ReportContext context);
        void Execute(ReportContext context, CancellationToken token);

        void DisplayReport(ReportContext context);

        ReportInfo ReportInfo { get; set; }
    }
}

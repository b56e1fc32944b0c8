/*
 * Builds the interest calculation report for a trust interest transfer, then either hands it to
 * the caller or opens a print preview. The printing and report registry services are injected by
 * the CompositeUI container, so both must be set before PrintTransferList runs.
 */
using System.Collections.Generic;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Interface.Services;
using SelbeRa.SmartClient.Accounting.Report.Reports;
using LANBEREX.SmartClient.Infrastructure.CABDevExpress;
using DevExpress.XtraReports.UI;
using Microsoft.Practices.CompositeUI;

namespace IxmeVex.Accounting.Ireland.Client.Controllers
{
    public class TrustInterestTransferController : WorkItemController
    {
        #region Service Dependency

        [ServiceDependency]
        public IPrintingService PrintingService { get; set; }

        [ServiceDependency]
        public IReportRegistryService ReportRegistryService { get; set; }

        #endregion Service Dependency

        public void PrintTransferList(InterestCalculationReportData reportData, IList<XtraReport> output = null)
        {
            var context = new ReportContext();
            // The division reaches the report through the context's state, keyed by name, because
            // the report is created from this context.
            context.State["DivisionID"] = reportData.DivisionID;

            var report = ReportRegistryService.CreateReport<InterestCalculationReport>("report://Accounting/InterestCalculationReport", context);
            report.SetData(reportData);
            report.CreateDocument();

            // When a list is supplied, the finished report is collected for the caller and no
            // preview opens.
            if (output != null)
            {
                output.Add(report);
                return;
            }

            PrintingService.ShowPrintPreview(SelbeRa.Accounting.Resources.UIResources.InterestTrustTransfer, report);
        }
    }
}

/*
 * Reuses the GST report controller but swaps its parameter view for a GST supply list parameter
 * view, created through the work item's smart parts collection.
 */
using LANBEREX.SmartClient.BusinessCore.Views;
using SelbeRa.SmartClient.Accounting.Report.Controllers;
using SelbeRa.SmartClient.Accounting.Report.Views;
using Microsoft.Practices.CompositeUI.Collections;

namespace IxmeVex.Accounting.Ireland.Client.Reports.Controllers
{
    public class ConsolidatedTaxReportController : GSTReportController
    {
        protected override ReportParameterView ConstructParameterView()
        {
            return WorkItem.SmartParts.AddNew<GSTSupplyListReportParameterView>();
        }
    }
}

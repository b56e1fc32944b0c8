/*
 * Runs the outsourced aged-disbursements report through the XtraReportController steps. It creates
 * a parameter view, captures criteria from it, fetches three data sets from the accounting
 * services, and passes them to the report to render. The steps share state through fields.
 * PrepareCriteria must succeed before Execute, which reads parameter. ConstructReport and Execute
 * must both run before DisplayReport.
 */
using System.Threading;

using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.SmartClient.Accounting;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Library.UI;
using LANBEREX.WebService.ServiceContracts;
using LANBEREX.WebService.ServiceContracts.DataTypes.Accounting;

using SelbeRa.SmartClient.Accounting.Report;
using Microsoft.Practices.CompositeUI;
using IxmeVex.Accounting.Ireland.Interface.Services;
using System.Collections.Generic;

namespace IxmeVex.Accounting.Ireland.Client.Reports
{
    public class OutsourceAgedDisbursementsReportController : XtraReportController
    {
        private AgedDisbursementsReportParameterView _view;
        private OutsourceAgedDisbursementsReport _report;

        [ServiceDependency] public IEntityTranslatorService EntityTranslatorService { get; set; }
        [ServiceDependency] public IAccountingService AccountingService { get; set; }
        [ServiceDependency] public IIrishAccountingService IrishAccountingService { get; set; }

        private LANBEREX.WebService.ServiceContracts.Accounting.DataTypes.Reporting.AgedDisbursementsReportData reportData;
        private UIAgedDisbursementReportCriteria parameter;
        private MattersSummaryReportData matterSummaryData;
        private Dictionary<long, string> supplierRefs;

        /// <summary>
        /// Created lazily and added to the WorkItem's smart parts, so the same view instance is
        /// reused on later calls.
        /// </summary>
        public override object ParameterView
        {
            get
            {
                if (_view == null)
                    _view = WorkItem.SmartParts.AddNew<AgedDisbursementsReportParameterView>();

                return _view;
            }
        }

        public override void ConstructReport(ReportContext context)
        {
            _report = ConstructReport<OutsourceAgedDisbursementsReport>(ReportInfo.ReportName);
        }

        /// <summary>
        /// Returns false when the view was never requested or fails validation, and parameter is
        /// then left as it was.
        /// </summary>
        public override bool PrepareCriteria(ReportContext context)
        {
            if (_view != null && _view.ValidateChildren())
            {
                parameter = _view.GetCriteria();
                return true;
            }

            return false;
        }

        public override void Execute(ReportContext context, CancellationToken token)
        {
            this.supplierRefs = IrishAccountingService.GetDisbursementSupplierReferences();
            // Leaving the start open and ending at BalanceAsAt asks for matter balances over all
            // activity up to the report date.
            var clientBalanceRepCri = new MattersReportCriteria();
            clientBalanceRepCri.ActivityPeriodStart = null;
            clientBalanceRepCri.ActivityPeriodEnd = parameter.SearchCriteria.BalanceAsAt;
            this.matterSummaryData = AccountingService.GetMattersSummaryReport(clientBalanceRepCri);

            reportData = AccountingService.GetAgedDisbursementsReport(parameter.SearchCriteria);
        }

        public override void DisplayReport(ReportContext context)
        {
            // Passes the report data, the matter summary and the supplier references as three
            // separate inputs.
            _report.SetData(reportData, matterSummaryData, this.supplierRefs);
            _report.CreateDocument();
        }

        public override object Report
        {
            get { return _report; }
        }
    }
}

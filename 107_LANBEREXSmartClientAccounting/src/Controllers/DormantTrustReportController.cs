/*
 * Runs the dormant trust ledger report in the XtraReportController stages. It creates a parameter
 * view on demand and reads validated criteria from it. It then loads trust ledger data from the
 * accounting service and renders it. Private fields carry the criteria, data and report between
 * calls. So PrepareCriteria must succeed before Execute, and ConstructReport and Execute must
 * precede DisplayReport.
 */
using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.Accounting.BusinessEntities.Reports;
using LANBEREX.SmartClient.Accounting.Interface.Services;
using LANBEREX.SmartClient.Accounting.Reports;
using LANBEREX.SmartClient.Accounting.Report.Views;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Library.UI;
using LANBEREX.WebService.ServiceContracts;
using LANBEREX.WebService.ServiceContracts.DataTypes;
using Microsoft.Practices.CompositeUI;
using LANBEREX.WebService.ServiceContracts.DataTypes.Reports;
using System.Threading;

namespace LANBEREX.SmartClient.Accounting.Controllers
{
    public class DormantTrustReportController : XtraReportController
    {
        private DormantTrustReportParameterView _view;

        public override object ParameterView
        {
            get
            {
                if (_view == null)
                {
                    // Cached after first creation so PrepareCriteria reads the same view the user
                    // filled in.
                    _view = this.WorkItem.SmartParts.AddNew<DormantTrustReportParameterView>();
                }
                return _view;
            }
        }

        public override void ConstructReport(ReportContext context)
        {
            // Loads the report from a fixed URI rather than from ReportInfo.ReportName.
            _report = ConstructReport<DormantTrustLedgersReport>("report://Accounting/Report/DormantTrustLedgersReport");
        }

        public override object Report
        {
            get
            {
                return _report;
            }
        }

        public override bool PrepareCriteria(ReportContext context)
        {
            // A view never requested or failing validation yields false and leaves _criteria
            // unchanged.
            if (_view != null && _view.ValidateChildren())
            {
                _criteria = _view.GetCriteria();
                return true;
            }
            return false;
        }

        public override void Execute(ReportContext context, CancellationToken cancellationToken)
        {
            _reportData = this.AccountingService.GetTrustLedgerReport(_criteria);
        }

        public override void DisplayReport(ReportContext context)
        {
            // Grouping comes from the criteria and is set before the data. The raw ledger data is
            // wrapped in FormattedTrustLedgersReportData for binding.
            _report.Grouping = this._criteria.Grouping;
            _report.SetData(new FormattedTrustLedgersReportData(_reportData));
            _report.CreateDocument();
        }

        private DormantTrustLedgersReport _report;

        private TrustLedgersReportData _reportData;

        private LANBEREX.WebService.ServiceContracts.DataTypes.Reports.TrustLedgersReportCriteria _criteria;

        [ServiceDependency]
        public IEntityTranslatorService EntityTranslatorService { get; set; }

        [ServiceDependency]
        public IAccountingService AccountingService { get; set; }
    }
}

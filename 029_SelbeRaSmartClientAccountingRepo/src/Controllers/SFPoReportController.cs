/*
 * Runs the SFPo report. PrepareCriteria copies validated criteria from the parameter view, and
 * Execute fetches the report data from the accounting service with them. DisplayReport binds that
 * data to the report made by ConstructReport and renders it. The fields carry state between these
 * steps, so they must run in that order.
 */
using LANBEREX.SmartClient.Infrastructure.Library.UI;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.WebService.ServiceContracts;
using LANBEREX.Infrastructure.Interface.Services;
using SelbeRa.SmartClient.Accounting.Report.Views;
using SelbeRa.SmartClient.Accounting.Report.Reports;
using Microsoft.Practices.CompositeUI;
using LANBEREX.WebService.ServiceContracts.Accounting.DataTypes.Reporting;

namespace SelbeRa.SmartClient.Accounting.Report.Controllers
{
    public class SFPoReportController : XtraReportController
    {
        private SFPoReportParameterView _view;
        private SFPoReport _report = null;
        private SFPoReportCriteria _criteria = null;
        private SFPoReportData _reportData = null;

        [ServiceDependency]
        public IEntityTranslatorService EntityTranslatorService { get; set; }

        [ServiceDependency]
        public IAccountingService AccountingService { get; set; }

        public override object ParameterView
        {
            get
            {
                // Created and registered with the work item's smart parts on first access only.
                if (_view == null)
                {
                    _view = WorkItem.SmartParts.AddNew<SFPoReportParameterView>();
                }
                return _view;
            }
        }

        public override void ConstructReport(ReportContext context)
        {
            _report = ConstructReport<SFPoReport>(ReportInfo.ReportName);
        }

        public override bool PrepareCriteria(ReportContext context)
        {
            // Returns false when the view was never requested or fails validation, and _criteria
            // then keeps its earlier value.
            if (_view != null && _view.ValidateChildren())
            {
                _criteria = _view.GetCriteria();
                return true;
            }
            return false;
        }

        public override void Execute(ReportContext context, System.Threading.CancellationToken cancellationToken)
        {   
            // The context and cancellation token are not used, so the service call runs to
            // completion.
            _reportData = AccountingService.GetSFPoReport(_criteria);
        }

        public override void DisplayReport(ReportContext context)
        {
            // Needs Execute to have run first; otherwise _reportData still holds null or an
            // earlier result.
            _report.SetData(_reportData);
            _report.CreateDocument();
        }

        public override object Report
        {
            get { return _report; }
        }
    }
}

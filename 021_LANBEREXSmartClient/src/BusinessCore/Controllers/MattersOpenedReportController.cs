/*
 * Runs the matters opened report through the controller steps. Criteria come from a lazily created
 * parameter view, data comes from the accounting service, and DisplayReport applies the criteria's
 * grouping before binding data and building the document. Values pass between steps only in the
 * private fields. This gives the order PrepareCriteria, then Execute, then DisplayReport, with
 * ConstructReport done before display.
 */
using System.Linq;
using LANBEREX.SmartClient.BusinessCore.Constants;
using LANBEREX.SmartClient.BusinessCore.Reports;
using LANBEREX.WebService.ServiceContracts;
using LANBEREX.SmartClient.BusinessCore.Views;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Library.UI;
using Microsoft.Practices.CompositeUI;
using LANBEREX.WebService.ServiceContracts.DataTypes.Reports;

namespace LANBEREX.SmartClient.BusinessCore.Controllers
{
    public class MattersOpenedReportController : XtraReportController
    {
        private MattersOpenedReportParameterView _view;
        private MattersOpenedReport _report;

        private MattersOpenedReportCriteria _criteria;
        private MattersOpenedReportData _reportData;

        [ServiceDependency]
        public IAccountingService AccountingService { get; set; }

        public override object ParameterView
        {
            get
            {
                // Built once and registered with the work item's smart parts; later calls reuse
                // it.
                if (_view == null)
                {
                    _view = WorkItem.SmartParts.AddNew<MattersOpenedReportParameterView>();
                }
                return _view;
            }
        }

        public override void ConstructReport(ReportContext context)
        {
            _report = ConstructReport<MattersOpenedReport>("report://SelbeRa/BusinessCore/MattersOpenedReport", context);
        }

        public override bool PrepareCriteria(ReportContext context)
        {
            // Fails without touching _criteria when no view exists yet or validation rejects an
            // input.
            if (_view != null && _view.ValidateChildren())
            {
                _criteria = _view.GetCriteria();
                return true;
            }
            return false;
        }

        public override void Execute(ReportContext context, System.Threading.CancellationToken cancellationToken)
        {
            // Data comes from the accounting service, not the business core service that the other
            // report controllers here use.
            _reportData =AccountingService.GetNewMatterOpenedReportData(_criteria);
        }

        public override void DisplayReport(ReportContext context)
        {
            // Grouping is set before data binding and document creation, so the generated pages
            // use the requested grouping.
            _report.SetGrouping(_criteria.GroupBy);
            _report.SetData(_reportData);
            _report.CreateDocument();
        }

        public override object Report
        {
            get { return _report; }
        }
    }
}

/*
 * Runs the matter list report through the controller steps. The parameter view supplies criteria,
 * Execute fetches data from the business core service, and DisplayReport binds that data and the
 * chosen grouping to the report. The steps share state only through the private fields.
 * PrepareCriteria must succeed before Execute, and both ConstructReport and Execute must have run
 * before DisplayReport.
 */
using LANBEREX.SmartClient.Infrastructure.Library.UI;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.SmartClient.BusinessCore.Views;
using LANBEREX.SmartClient.BusinessCore.Reports;
using LANBEREX.WebService.ServiceContracts;
using LANBEREX.WebService.ServiceContracts.DataTypes.Reports;
using Microsoft.Practices.CompositeUI;

namespace LANBEREX.SmartClient.BusinessCore.Controllers
{
    public class MatterListReportController : XtraReportController
    {
        MatterListReportParameterView _view;
        MatterListReport _report;

        MatterListReportCriteria _criteria;
        MatterListReportData _reportData;

        [ServiceDependency]
        public IBusinessCoreService BusinessCoreService { get; set; }
        [ServiceDependency]
        public WorkItem WorkItem { get; set; }

        public override object ParameterView
        {
            get
            {
                // Created on first access and added to the work item's smart parts, so every later
                // call returns the same view instance.
                if (_view == null)
                {
                    _view = WorkItem.SmartParts.AddNew<MatterListReportParameterView>();
                }
                return _view;
            }
        }

        public override void ConstructReport(ReportContext context)
        {
            _report = ConstructReport<MatterListReport>("report://SelbeRa/BusinessCore/MatterListReport", context);
        }

        public override bool PrepareCriteria(ReportContext context)
        {
            // Returns false if the view was never requested or a child control fails validation;
            // _criteria then keeps its earlier value.
            if (_view != null && _view.ValidateChildren())
            {
                _criteria = _view.GetCriteria();
                return true;
            }
            return false;
        }

        public override void Execute(ReportContext context, System.Threading.CancellationToken cancellationToken)
        {
            _reportData = BusinessCoreService.GetMatterListReportData(_criteria);
        }

        public override void DisplayReport(ReportContext context)
        {
            // Grouping is read from the same criteria that produced the data, so the layout
            // matches the query that was run.
            _report.Grouping = _criteria.Grouping;
            _report.SetData(_reportData);
            _report.CreateDocument();
        }

        public override object Report
        {
            get { return _report; }
        }
    }
}

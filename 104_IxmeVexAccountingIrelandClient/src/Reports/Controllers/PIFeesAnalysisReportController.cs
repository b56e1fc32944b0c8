/*
 * Runs the professional indemnity fees analysis in steps that share state through four fields.
 * PrepareCriteria takes criteria from the parameter view, which is created on first read, and
 * Execute fetches data for those criteria from the injected Irish accounting service.
 * DisplayReport then fills the report made by ConstructReport and builds its document.
 * DisplayReport needs ConstructReport and Execute to have run, and Execute needs a successful
 * PrepareCriteria.
 */
using System.Threading;
using IxmeVex.Accounting.Ireland.Client.Views;
using IxmeVex.Accounting.Ireland.Interface.DataTypes;
using IxmeVex.Accounting.Ireland.Interface.Services;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Library.UI;
using Microsoft.Practices.CompositeUI;

namespace IxmeVex.Accounting.Ireland.Client.Reports.Controllers
{
    /// <summary>
    /// Drives the professional indemnity insurance fees analysis: the criteria from its parameter view, the
    /// data from the Irish accounting service, then the report.
    /// </summary>
    public class PIFeesAnalysisReportController : XtraReportController
    {
        private PIFeesAnalysisReportParameterView _view;
        private PIFeesAnalysisReport _report;
        private PIFeesAnalysisReportCriteria _criteria;
        private PIFeesAnalysisReportData _data;

        [ServiceDependency]
        public IIrishAccountingService IrishAccountingService { get; set; }

        public override object ParameterView
        {
            // Created on the first read and added to the WorkItem's smart parts; later reads
            // return the same view.
            get { return _view ?? (_view = WorkItem.SmartParts.AddNew<PIFeesAnalysisReportParameterView>()); }
        }

        public override object Report
        {
            get { return _report; }
        }

        public override void ConstructReport(ReportContext context)
        {
            _report = ConstructReport<PIFeesAnalysisReport>(ReportInfo.ReportName);
        }

        public override bool PrepareCriteria(ReportContext context)
        {
            // Returns false when the view was never created or a control fails validation, and
            // _criteria then keeps whatever it held before.
            if (_view != null && _view.ValidateChildren())
            {
                _criteria = _view.GetCriteria();
                return true;
            }
            return false;
        }

        public override void Execute(ReportContext context, CancellationToken cancellationToken)
        {
            _data = IrishAccountingService.GetPIFeesAnalysisReport(_criteria);
        }

        public override void DisplayReport(ReportContext context)
        {
            // The report receives the criteria it was fetched with as well as the data.
            _report.SetData(_data, _criteria);
            _report.CreateDocument();
        }
    }
}

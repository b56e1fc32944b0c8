/*
 * Runs a report in stages, with fields carrying state from one stage to the next. The parameter
 * view is created on first request, and the report object is built separately. PrepareCriteria
 * reads validated criteria from the view, Execute fetches data for those criteria from the Irish
 * accounting service, and DisplayReport binds that data and renders the document. The code relies
 * on PrepareCriteria running before Execute, and Execute before DisplayReport.
 */
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using System.Threading;
using LANBEREX.SmartClient.Infrastructure.Library.UI;
using LANBEREX.WebService.ServiceContracts;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.CompositeUI.Collections;
using LANBEREX.Accounting.Interface.DataTypes;
using LANBEREX.Infrastructure.Interface.Services;
using IxmeVex.Accounting.Ireland.Interface.DataTypes;
using IxmeVex.Accounting.Ireland.Interface.Services;

namespace IxmeVex.Accounting.Ireland.Client.Reports
{
    public class TimeNoMovementReportController : XtraReportController
    {
        private TimeNoMovementReportParameterView _view;
        private TimeNoMovementReport _report;
        private TimeNoMovementReportData _data;
        private TimeNoMovementReportCriteria _criteria;

        public override object ParameterView
        {
            get
            {
                // Created once, so every later read returns the same view and keeps the user's
                // entries.
                if (_view == null)
                {
                    _view = WorkItem.SmartParts.AddNew<TimeNoMovementReportParameterView>();
                }
                return _view;
            }
        }

        public override void ConstructReport(ReportContext context)
        {
            _report = ConstructReport<TimeNoMovementReport>(ReportInfo.ReportName);
        }

        public override bool PrepareCriteria(ReportContext context)
        {
            // Returns false if the view was never requested or fails validation, and then the
            // previous criteria stay in place.
            if (_view != null && _view.ValidateChildren())
            {
                _criteria = _view.GetCriteria();
                return true;
            }
            return false;
        }

        public override void DisplayReport(ReportContext context)
        {
            // Binds whatever Execute last stored, which is null if Execute has not run.
            _report.SetData(_data);
            _report.CreateDocument();
        }

        public override void Execute(ReportContext context, CancellationToken cancellationToken)
        {
            _data = IrishAccountingService.GetTimeNoMovementReport(_criteria);
        }

        public override object Report
        {
            get { return _report; }
        }

        [ServiceDependency]
        public IEntityTranslatorService EntityTranslatorService { get; set; }

        [ServiceDependency]
        public IAccountingService AccountingService { get; set; }

        [ServiceDependency]
        public IIrishAccountingService IrishAccountingService { get; set; }
    }
}

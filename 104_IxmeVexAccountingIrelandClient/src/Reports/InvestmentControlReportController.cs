/*
 * Fetches controlled monies control report data for criteria taken from a lazily created parameter
 * view, validating the criteria before storing them.
 */
using Microsoft.Practices.CompositeUI;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using IxmeVex.Accounting.Ireland.Client.Views;
using IxmeVex.Accounting.Ireland.Interface.DataTypes;

namespace IxmeVex.Accounting.Ireland.Client.Reports
{
    public class InvestmentControlReportController : OfficeClientReportController
    {
        private ControlReportCriteria criteria;
        private ControlledMoniesControlReportParameterView _view;

        public override object ParameterView
        {
            get
            {
                if (_view == null)
                {
                    // Added to the work item's smart parts only on the first read.
                    _view = WorkItem.SmartParts.AddNew<ControlledMoniesControlReportParameterView>();
                }

                return _view;
            }
        }

        protected override bool OnPrepareCriteria(ReportContext context)
        {
            // Needs _view to have been created by ParameterView first; on false, criteria keeps
            // its earlier value.
            if (_view.ValidateChildren())
            {
                criteria = _view.GetCriteria();
                return true;
            }

            return false;
        }

        protected override void OnExecute(out string reportTitle, out ControlReportData reportData)
        {
            // The title is fixed here; the base controller stores it and hands it to the report in
            // DisplayReport.
            reportTitle = "Controlled Monies Control Report";
            reportData = IrishAccountingService.GetControlledMoniesControlReportData(criteria);
        }
    }
}

/*
 * Produces the office control report: validated criteria from a lazily created parameter view are
 * stored in a field and passed to the Irish accounting service when the base controller calls
 * OnExecute. PrepareCriteria must succeed before Execute, since OnExecute uses whatever criteria
 * the field holds, which is null if no validation has passed yet.
 */
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Interface.Services;
using LANBEREX.SmartClient.Infrastructure.Library.UI;
using IxmeVex.Accounting.Ireland.Interface.DataTypes;
using IxmeVex.Accounting.Ireland.Interface.Services;
using IxmeVex.Accounting.Ireland.Client.Views;
using LANBEREX.Infrastructure.Interface.DataTypes;

namespace IxmeVex.Accounting.Ireland.Client.Reports
{
    public class OfficeControlReportController : OfficeClientReportController
    {
        private OfficeControlReportParameterView _view;
        private ControlReportCriteria criteria;

        public override object ParameterView
        {
            get
            {
                if (_view == null)
                {
                    // Created on first read and kept, so the same view and its entered values are
                    // reused on later runs.
                    _view = WorkItem.SmartParts.AddNew<OfficeControlReportParameterView>();
                }

                return _view;
            }
        }

        protected override void OnExecute(out string reportTitle, out ControlReportData reportData)
        {
            reportTitle = "Office Control Report";
            reportData = IrishAccountingService.GetOfficeControlReportData(criteria);
        }

        protected override bool OnPrepareCriteria(ReportContext context)
        {
            if (_view.ValidateChildren())
            {
                criteria = _view.GetCriteria();
                return true;
            }

            return false;
        }
    }
}

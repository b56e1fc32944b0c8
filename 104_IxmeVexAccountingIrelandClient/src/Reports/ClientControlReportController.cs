/*
 * Builds client control report data from criteria entered in a lazily created parameter view,
 * using the Irish accounting service. OnPrepareCriteria stores validated criteria in a field that
 * OnExecute later reads, so a successful OnPrepareCriteria must come first.
 */
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Interface.Services;
using LANBEREX.SmartClient.Infrastructure.Library.UI;
using IxmeVex.Accounting.Ireland.Interface.DataTypes;
using IxmeVex.Accounting.Ireland.Interface.Services;
using Microsoft.Practices.CompositeUI;
using IxmeVex.Accounting.Ireland.Client.Views;
using LANBEREX.Infrastructure.Interface.DataTypes;

namespace IxmeVex.Accounting.Ireland.Client.Reports
{
    public class ClientControlReportController : OfficeClientReportController
    {
        private ClientControlReportParameterView _view;
        private ControlReportCriteria criteria;

        public override object ParameterView
        {
            get
            {
                // Created once on first read and added to the work item's smart parts; later reads
                // return the same view.
                if (_view == null)
                {
                    _view = WorkItem.SmartParts.AddNew<ClientControlReportParameterView>();
                }

                return _view;
            }
        }

        protected override void OnExecute(out string reportTitle, out ControlReportData reportData)
        {
            reportTitle = "Client Control Report";
            reportData = IrishAccountingService.GetClientControlReportData(criteria);
        }

        protected override bool OnPrepareCriteria(ReportContext context)
        {
            // Uses _view directly, so ParameterView must be read before this call or it throws a
            // NullReferenceException.
            if (_view.ValidateChildren())
            {
                criteria = _view.GetCriteria();
                return true;
            }

            return false;
        }
    }
}

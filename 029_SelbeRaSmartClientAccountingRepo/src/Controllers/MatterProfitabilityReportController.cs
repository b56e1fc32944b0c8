/*
 * Runs the matter profitability report. The lazily created parameter view supplies criteria,
 * Execute fetches the matching data from the accounting service, and DisplayReport configures
 * grouping and the detail breakdown before binding the data. All hand-off between the steps goes
 * through the criteria and data fields, so PrepareCriteria must succeed and Execute must run
 * before DisplayReport.
 */
using LANBEREX.SmartClient.Accounting.Reports;
using LANBEREX.SmartClient.Accounting.Views;
using LANBEREX.SmartClient.Infrastructure.Library.UI;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.WebService.ServiceContracts;
using LANBEREX.WebService.ServiceContracts.Accounting.DataTypes.Reporting;
using SelbeRa.SmartClient.Accounting.Report.Views;
using System.Linq;
using System.Threading;
using Microsoft.Practices.CompositeUI;
using DevExpress.Data;
using LANBEREX.Infrastructure.Interface.Services;

namespace SelbeRa.SmartClient.Accounting.Report.Controllers
{
    public class MatterProfitabilityReportController : XtraReportController
    {
        [ServiceDependency]
        public IEntityTranslatorService EntityTranslatorService { get; set; }
        [ServiceDependency]
        public IAccountingService AccountingService { get; set; }
        MatterProfitabilityReportParameterView _view = null;
        MatterProfitabilityReport _report;
        MatterProfitabilityReportCriteria criteria;
        MatterProfitabilityReportData data;

        public override object ParameterView
        {
            get
            {
                if (_view == null)
                {
                    _view = WorkItem.SmartParts.AddNew<MatterProfitabilityReportParameterView>();
                }
                return _view;
            }
        }

        public override void ConstructReport(ReportContext context)
        {
            _report = ConstructReport<MatterProfitabilityReport>(ReportInfo.ReportName);
          
        }

        /// <summary>
        /// Fails without touching the stored criteria when the view has not been created or does
        /// not validate.
        /// </summary>
        public override bool PrepareCriteria(ReportContext context)
        {
            if (_view != null && _view.ValidateChildren())
            {
                this.criteria = _view.GetCriteria();
                return true;
            }
            return false;
        }

        public override void DisplayReport(ReportContext context)
        {
            // Grouping and the breakdown flag are both set before SetData and both come from the
            // criteria stored by PrepareCriteria. ShowDetails follows the ShowBreakDown choice.
            this._report.SetGrouping(criteria.GroupBy);
            this._report.ShowDetails = criteria.ShowBreakDown;
            this._report.SetData(data);
        }

        public override void Execute(ReportContext context, CancellationToken cancellationToken)
        {
            data = AccountingService.GetMatterProfitabilityReport(criteria);
        }

        public override object Report
        {
            get
            {
                return _report;
            }
        }
    }
}

/*
 * Runs the matter category performance report through the same field-based steps as the other
 * report controllers. The view supplies criteria, Execute fetches data from the accounting service
 * and trims it, and DisplayReport applies grouping and binds the data. Unlike the others, it
 * builds the report from a fixed report address instead of ReportInfo.ReportName.
 */
using LANBEREX.Accounting.Interface.DataTypes;
using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.SmartClient.Accounting.Views;
using LANBEREX.SmartClient.BusinessCore;
using LANBEREX.SmartClient.Infrastructure.Library.UI;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using SelbeRa.SmartClient.Accounting.Report.Reports;
using SelbeRa.SmartClient.Accounting.Report.Views;
using Microsoft.Practices.CompositeUI;
using System.Linq;
using System.Threading;

namespace SelbeRa.SmartClient.Accounting.Report.Controllers
{
    public class MatterCategoryPerformanceReportController : XtraReportController
    {
        [ServiceDependency]
        public IEntityTranslatorService EntityTranslatorService { get; set; }
        [ServiceDependency]
        public LANBEREX.WebService.ServiceContracts.IAccountingService AccountingService { get; set; }
        MatterCategoryPerformanceReportParameterView _view = null;
        MatterCategoryPerformanceReport _report;
        MatterCategoryPerformanceReportData data;
        MatterCategoryPerformanceReportCriteria criteria;

        public override object ParameterView
        {
            get
            {
                if (_view == null)
                {
                    _view = WorkItem.SmartParts.AddNew<MatterCategoryPerformanceReportParameterView>();
                }
                return _view;
            }
        }

        public override void ConstructReport(ReportContext context)
        {
            _report = this.ConstructReport<MatterCategoryPerformanceReport>("report://Accounting/MatterCategoryPerformanceReport");          
        }

        /// <summary>
        /// Returns false and keeps any earlier criteria when the view is missing or invalid.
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

        public override void Execute(ReportContext context, CancellationToken cancellationToken)
        {
            data = AccountingService.GetMatterCategoryPerformanceReport(criteria);
            // Keeps a row if any one of chargeable amount, debtors, fees or unbilled amount is
            // non-zero. A row with all four at zero is dropped, while one with only 5 unbilled
            // stays. The filtered list replaces Rows on the returned service object itself.
            data.Rows = data.Rows.Where(r => r.ChargeableAmount != decimal.Zero || r.Debtors != decimal.Zero
                 || r.Fees != decimal.Zero || r.UnbilledAmount != decimal.Zero).ToList();
        }

        public override void DisplayReport(ReportContext context)
        {
            // Grouping is applied before the data is bound. Both calls read fields set earlier by
            // PrepareCriteria and Execute.
            _report.SetGrouping(criteria.GroupBy);
            _report.SetData(data);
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

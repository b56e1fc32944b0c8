/*
 * Runs the fee earner fee review report. The lazily created parameter view supplies validated
 * criteria, Execute fetches the review data for them, and DisplayReport sets the monthly breakdown
 * and period type options from the criteria before binding the data wrapped in
 * UIFeeEarnerFeeReviewReportData. PrepareCriteria must succeed before Execute and DisplayReport,
 * because both use criteria.
 */
using System.Windows.Forms;
using LANBEREX.Infrastructure.Interface.Services;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.Collections;
using LANBEREX.Accounting.Interface.DataTypes;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Library.UI;
using LANBEREX.WebService.ServiceContracts;

namespace SelbeRa.SmartClient.Accounting.Report.Controllers
{
    public class FeeEarnerFeeReviewReportController : XtraReportController
    {
        #region Data Members
        private FeeEarnerFeeReviewReportParameterView _view;
        private SelbeRa.SmartClient.Accounting.Report.Reports.FeeEarnerFeeReviewReport _report;

        private FeeEarnerFeeReviewReportData data;
        private FeeEarnerFeeReviewReportCriteria criteria;
        
        #endregion
        #region Properties

        [ServiceDependency]
        public IEntityTranslatorService EntityTranslatorService { get; set; }

        [ServiceDependency]
        public IAccountingService AccountingService { get; set; }

        /// <summary>
        /// Created once through the work item on the first read and reused after that, so entered
        /// values are kept between runs.
        /// </summary>
        public override object ParameterView
        {
            get
            {
                if (null == _view)
                {
                    _view = WorkItem.SmartParts.AddNew<FeeEarnerFeeReviewReportParameterView>();
                }
                return _view;
            }
        }
        #endregion
        
        #region Methods
        
        public override void ConstructReport(ReportContext context)
        {
            _report = ConstructReport<SelbeRa.SmartClient.Accounting.Report.Reports.FeeEarnerFeeReviewReport>(ReportInfo.ReportName);
        }

        public override bool PrepareCriteria(ReportContext context)
        {
            // Returns false when the view was never created or when validation fails; the previous
            // criteria are then left in place.
            if (_view != null)
            {
                if (_view.ValidateChildren())
                {
                    criteria = _view.GetCriteria();
                    return true;
                }
            }
            return false;
        }

        public override void DisplayReport(ReportContext context)
        {
            // Both options come from the same criteria used for the fetch, so the layout matches
            // how the data was requested.
            _report.ViewMonthlyBreakdown = criteria.CalculateMonthlyBreakdown;
            _report.PeriodType = criteria.PeriodType;
            // The raw service data is wrapped in a UI data object before it reaches the report.
            _report.SetData( new SelbeRa.SmartClient.Accounting.Report.Reports.UIFeeEarnerFeeReviewReportData( data ) );
        }

        public override void Execute(ReportContext context, System.Threading.CancellationToken cancellationToken)
        {
            // Replaces the previous run's data with the service result for the current criteria.
            data = AccountingService.GetFeeEarnerFeeReviewReport(criteria);
        }

        public override object Report
        {
            get { return _report; }
        }

        #endregion
    }
}

/*
 * Produces the fee earner review report from fee earner summary data: the criteria and data fields
 * use summary types, and Execute calls the summary service operation. ParameterView creates the
 * criteria form once, and PrepareCriteria stores validated criteria from it. Execute fetches
 * summary data with those criteria, and DisplayReport wraps that data for the review report. The
 * criteria and data fields pass state between these steps, so the steps must run in that order.
 */
using System.Threading;
using System.Windows.Forms;

using DevExpress.XtraReports.UI;
using Microsoft.Practices.CompositeUI;

using LANBEREX.SmartClient.BusinessCore;
using LANBEREX.SmartClient.Infrastructure.Library.UI;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.Accounting.Interface.DataTypes;
using LANBEREX.Accounting.Interface.Constants;

using LANBEREX.WebService.ServiceContracts;
using SelbeRa.SmartClient.Accounting.Report.Reports;


namespace SelbeRa.SmartClient.Accounting.Report.Controllers
{
    public class FeeEarnerReviewReportController : XtraReportController
    {
        private FeeEarnerReviewReportParameterView _view;
        private FeeEarnerReviewReport _report;
        /// <summary>
        /// Summary types are used here because the data comes from GetFeeEarnerSummaryReport, not
        /// from an operation specific to the review report.
        /// </summary>
        private FeeEarnerSummaryReportCriteria criteria;
        private FeeEarnerSummaryReportData data;

        public override object ParameterView
        {
            get 
            {
                // Created and registered with the work item only on the first read; later reads
                // return the same instance.
                if (_view == null)
                {
                    _view = this.WorkItem.SmartParts.AddNew<FeeEarnerReviewReportParameterView>();
                }  
                return _view; 
            }
        }


        public override void ConstructReport(ReportContext context)
        {
            _report = this.ConstructReport<FeeEarnerReviewReport>(this.ReportInfo.ReportName);
        }

        public override bool PrepareCriteria(ReportContext context)
        {
            // A form that was never created, or that fails child validation, yields false and
            // keeps the old criteria.
            if ( _view != null && _view.ValidateChildren() )
            {
                this.criteria = _view.GetCriteria();
                return true;
            }

            return false;
        }

        public override void DisplayReport(ReportContext context)
        {
            // The raw summary result is wrapped in a UI data object each time the report is
            // displayed, so the wrapper always reflects the latest Execute result.
            _report.SetData(new UIFeeEarnerReviewReportData(this.data));
        }

        #region Web Service Execution

        public override void Execute(ReportContext context, CancellationToken cancellationToken)
        {
           // Each call replaces the stored result with a fresh service call using the current
           // criteria.
           this.data = this.AccountingService.GetFeeEarnerSummaryReport(criteria);
        }
        #endregion

        #region IReportController

        public override object Report
        {
            get { return _report; }
        }

        #endregion

        #region web service access
        [ServiceDependency]
        public IEntityTranslatorService EntityTranslatorService { get; set; }

        [ServiceDependency]
        public IAccountingService AccountingService { get; set; }

        #endregion

    }
}

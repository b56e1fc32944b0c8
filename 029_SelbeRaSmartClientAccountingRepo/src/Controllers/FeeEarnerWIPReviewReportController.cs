/*
 * Produces the fee earner WIP review report. ParameterView creates the criteria form on first
 * read, and ConstructReport builds the report. PrepareCriteria stores validated criteria, and
 * Execute fetches WIP review data from the accounting service with them. DisplayReport wraps that
 * data in a UI data object for the report. The criteria and data fields carry results from one
 * step to the next, so each step expects the earlier ones to have filled them.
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
    public class FeeEarnerWIPReviewReportController : XtraReportController
    {
        private FeeEarnerWIPReviewReportParameterView _view;
        private FeeEarnerWIPReviewReport _report;
        private FeeEarnerWIPReviewReportCriteria criteria;
        private FeeEarnerWIPReviewReportData data;

        public override object ParameterView
        {
            get 
            {
                if (_view == null)
                {
                    // Created once and added to the work item's smart parts; all later reads share
                    // this instance.
                    _view = this.WorkItem.SmartParts.AddNew<FeeEarnerWIPReviewReportParameterView>();
                }  
                return _view; 
            }
        }

        public override void ConstructReport(ReportContext context)
        {
            _report = this.ConstructReport<FeeEarnerWIPReviewReport>(this.ReportInfo.ReportName);
        }

        public override bool PrepareCriteria(ReportContext context)
        {
            // Returns false without changing the criteria when the form does not exist or a child
            // control fails validation.
            if ( _view != null && _view.ValidateChildren() )
            {
                this.criteria = _view.GetCriteria();
                return true;
            }

            return false;
        }

        public override void DisplayReport(ReportContext context)
        {
            // The WIP review result is wrapped for the report at display time; if Execute has not
            // run, the wrapper is built around a null result.
            _report.SetData(new UIFeeEarnerWIPReviewReportData(this.data));
        }

        #region Web Service Execution

        public override void Execute(ReportContext context, CancellationToken cancellationToken)
        {
           // Uses whatever criteria PrepareCriteria last stored, and overwrites any earlier data.
           this.data = this.AccountingService.GetFeeEarnerWIPReviewReport(criteria);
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

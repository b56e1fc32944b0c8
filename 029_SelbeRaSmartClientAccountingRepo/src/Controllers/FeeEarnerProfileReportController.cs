/*
 * Builds the fee earner profile report in a fixed sequence of steps on one controller instance.
 * ParameterView creates the criteria form when first read. ConstructReport builds the report
 * object, and PrepareCriteria copies validated form input into the criteria field. Execute fetches
 * report data from the accounting service using those criteria, and DisplayReport hands that data
 * to the report. The fields carry state from each step to the next, so each step relies on the one
 * before it having run.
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

using LANBEREX.WebService.ServiceContracts;
using SelbeRa.SmartClient.Accounting.Report.Reports;

namespace SelbeRa.SmartClient.Accounting.Report.Controllers
{
    public class FeeEarnerProfileReportController : XtraReportController
    {
        private FeeEarnerProfileReportParameterView _view;
        private FeeEarnerProfileReport _report;
        private FeeEarnerProfileReportCriteria criteria;
        private FeeEarnerProfileReportData data;

        public override object ParameterView
        {
            get 
            {
                // The form is created once and registered with the work item's smart parts, so
                // every later read and step works with the same form.
                if (_view == null)
                {
                    _view = this.WorkItem.SmartParts.AddNew<FeeEarnerProfileReportParameterView>();
                }  
                return _view; 
            }
        }

        public override void ConstructReport(ReportContext context)
        {
            _report = this.ConstructReport<FeeEarnerProfileReport>(this.ReportInfo.ReportName);
        }

        public override bool PrepareCriteria(ReportContext context)
        {
            // If the form was never created or any child control fails validation, this returns
            // false and leaves the previous criteria in place.
            if ( _view != null && _view.ValidateChildren() )
            {
                this.criteria = _view.GetCriteria();
                return true;
            }

            return false;
        }

        public override void DisplayReport(ReportContext context)
        {
            // Passes the service result to the report unchanged; it is null if Execute has not run
            // yet.
            _report.SetData(data);
        }

        #region Web Service Execution

        public override void Execute(ReportContext context, CancellationToken cancellationToken)
        {
            // Replaces any earlier result, so the report only ever shows data from the latest
            // fetch with the criteria PrepareCriteria last stored.
            this.data = this.AccountingService.GetFeeEarnerProfileReport(criteria);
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

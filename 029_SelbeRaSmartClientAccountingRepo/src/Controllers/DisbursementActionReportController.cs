/*
 * Runs the disbursement action report. The parameter view supplies validated criteria, Execute
 * fetches disbursement data from the accounting service with them, and DisplayReport gives
 * criteria and data to the report and builds its document. ParameterView must be read before
 * PrepareCriteria can succeed, and Execute uses whatever criteria the last successful
 * PrepareCriteria stored.
 */
using System.Linq;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.Collections;
using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Library.UI;
using LANBEREX.WebService.ServiceContracts;
using LANBEREX.WebService.ServiceContracts.Accounting.DataTypes.Reporting;
using LANBEREX.WebService.ServiceContracts.DataTypes.Accounting.Reports;
using SelbeRa.SmartClient.Accounting.Report.Reports;
using SelbeRa.SmartClient.Accounting.Report.Views;

namespace SelbeRa.SmartClient.Accounting.Report.Controllers
{
    /// <summary>This is the controller for the disbursements action report.</summary>
    public class DisbursementActionReportController : XtraReportController
    {
        #region Data Members
        private DisbursementActionReportParameterView _view;
        private DisbursementActionReport _report;

        //The data returned by the core service and consumed by the report.
        private DisbursementsReportData _reportData;

        //The criteria, taken from the view, which is sent to the core service for the data.
        private DisbursementsReportCriteria _criteria;
        #endregion

        #region Properties

        [ServiceDependency]
        public IEntityTranslatorService EntityTranslatorService { get; set; }

        [ServiceDependency]
        public IAccountingService AccountingService { get; set; }

        /// <summary>
        /// Created through the work item on the first read only, so later reads return the same
        /// view with the values the user entered.
        /// </summary>
        public override object ParameterView
        {
            get
            {
                if (null == _view)
                {
                    _view = WorkItem.SmartParts.AddNew<DisbursementActionReportParameterView>();
                }
                return _view;
            }
        }
        #endregion

        #region Methods
        public override void ConstructReport(ReportContext context)
        {
            _report = ConstructReport<DisbursementActionReport>(ReportInfo.ReportName);
        }

        public override bool PrepareCriteria(ReportContext context)
        {
            // Returns false when the view was never created or when any child control fails
            // validation; in both cases the criteria from an earlier run stay as they were.
            if (null != _view && _view.ValidateChildren())
            {
                _criteria = _view.GetCriteria();
                return true;
            }
            return false;
        }

        public override void DisplayReport(ReportContext context)
        {
            // Criteria and data both go to the report, and CreateDocument comes after SetData so
            // the document is built from this run's values.
            _report.SetData(_criteria, _reportData);
            _report.CreateDocument();
        }

        public override void Execute(ReportContext context, System.Threading.CancellationToken cancellationToken)
        {
            // Replaces any data from a previous run with the service result for the current
            // criteria.
            _reportData = AccountingService.GetDisbursementsReport(_criteria);
        }

        public override object Report
        {
            get { return _report; }
        }
        #endregion
    }
}

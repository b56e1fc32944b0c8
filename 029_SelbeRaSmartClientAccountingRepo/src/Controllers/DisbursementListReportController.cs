/*
 * Runs the disbursement list report with the same flow as the action report controller. A lazily
 * created parameter view gives validated criteria, Execute calls GetDisbursementsReport with them,
 * and DisplayReport binds criteria and data to a DisbursementListReport and builds it.
 * PrepareCriteria must succeed before Execute, or the service receives null or stale criteria.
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
    /// <summary>This is the controller for the disbursements list report.</summary>
    public class DisbursementListReportController : XtraReportController
    {
        #region Data Members
        private DisbursementListReportParameterView _view;
        private DisbursementListReport _report;

        //The data returned by the core service and consumed by the report.
        private DisbursementsReportData reportData;

        //The criteria, taken from the view, which is sent to the core service for the data.
        private DisbursementsReportCriteria criteria;
        #endregion

        #region Properties

        [ServiceDependency]
        public IEntityTranslatorService EntityTranslatorService { get; set; }

        [ServiceDependency]
        public IAccountingService AccountingService { get; set; }

        /// <summary>
        /// The view is added to the work item on the first read only; later reads reuse it, so
        /// values entered earlier are kept.
        /// </summary>
        public override object ParameterView
        {
            get
            {
                if (null == _view)
                {
                    _view = WorkItem.SmartParts.AddNew<DisbursementListReportParameterView>();
                }
                return _view;
            }
        }
        #endregion

        #region Methods
        public override void ConstructReport(ReportContext context)
        {
            _report = ConstructReport<DisbursementListReport>(ReportInfo.ReportName);
        }

        public override bool PrepareCriteria(ReportContext context)
        {
            // The null check means calling PrepareCriteria before ParameterView simply returns
            // false; a failed validation also returns false and keeps the older criteria.
            if (null != _view && _view.ValidateChildren())
            {
                criteria = _view.GetCriteria();
                return true;
            }
            return false;
        }

        public override void DisplayReport(ReportContext context)
        {
            // SetData must come before CreateDocument, or the document would be built without this
            // run's criteria and data.
            _report.SetData(criteria, reportData);
            _report.CreateDocument();
        }

        public override void Execute(ReportContext context, System.Threading.CancellationToken cancellationToken)
        {
            // Uses the criteria stored by PrepareCriteria; the result is held until DisplayReport
            // binds it.
            reportData = AccountingService.GetDisbursementsReport(criteria);
        }

        public override object Report
        {
            get { return _report; }
        }
        #endregion
    }

}

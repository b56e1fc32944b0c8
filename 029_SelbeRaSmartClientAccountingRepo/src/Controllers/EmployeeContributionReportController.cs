/*
 * Runs the employee contribution report on a FeeEarnerWIPReport layout. Criteria come from the
 * parameter view, Execute sends them to GetEmployeeWIPReport, and DisplayReport binds criteria and
 * result to the report before building its document. ParameterView has to be read before
 * PrepareCriteria, because that method uses the view without a null check.
 */
using System.Linq;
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
    /// <summary>This is the controller for the employee contribution report.</summary>
    public class EmployeeContributionReportController : XtraReportController
    {
        #region Data Members
        private EmployeeContributionReportParamView _view;
        private FeeEarnerWIPReport _report;

        //The criteria, taken from the view, which is sent to the core service for the data.
        private EmployeeWIPReportCriteria criteria;

        // The data
        private EmployeeWIPReportData data;

        #endregion

        #region Properties

        [ServiceDependency]
        public IEntityTranslatorService EntityTranslatorService { get; set; }

        [ServiceDependency]
        public IAccountingService AccountingService { get; set; }

        /// <summary>
        /// Created once through the work item and reused on later reads, so the entered values are
        /// kept between runs.
        /// </summary>
        public override object ParameterView
        {
            get
            {
                if (null == _view)
                {
                    _view = WorkItem.SmartParts.AddNew<EmployeeContributionReportParamView>();
                }
                return _view;
            }
        }
        #endregion

        #region Methods
        public override void ConstructReport(ReportContext context)
        {
            _report = ConstructReport<FeeEarnerWIPReport>(ReportInfo.ReportName);
        }

        public override bool PrepareCriteria(ReportContext context)
        {
            // There is no null check on _view here, so a NullReferenceException is thrown if
            // ParameterView was never read; failed validation returns false and keeps the old
            // criteria.
            if ( _view.ValidateChildren() )
            {
                criteria = _view.GetCriteria();
                return true;
            }
            return false;
        }

        public override void Execute(ReportContext context, System.Threading.CancellationToken cancellationToken)
        {
            // Fetches the report data for the criteria stored by the last successful
            // PrepareCriteria.
            data = AccountingService.GetEmployeeWIPReport(criteria);
        }

        public override object Report
        {
            get { return _report; }
        }

        public override void DisplayReport(ReportContext context)
        {
            // The data is set first so that CreateDocument builds the pages from this run's
            // criteria and result.
            _report.SetData(criteria, data);
            _report.CreateDocument();
        }

        #endregion
    }

}

using System.Threading;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Library.UI;
using LANBEREX.WebService.ServiceContracts;
using SelbeRa.SmartClient.Accounting.Report.Reports;
using SelbeRa.SmartClient.Accounting.Report.Views;
using Microsoft.Practices.CompositeUI;
using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.WebService.ServiceContracts.Accounting.DataTypes.Reporting;

namespace SelbeRa.SmartClient.Accounting.Report.Controllers
{
    /// <summary>
    /// Aged Disbursements Report Controller
    /// </summary>
    public class AgedDisbursementsReportController : XtraReportController
    {
        #region Private Fields

        AgedDisbursementsReportParameterView _view;
        AgedDisbursementsReport _report;
        AgedDisbursementsReportData reportData;
        UIAgedDisbursementReportCriteria parameter;

        #endregion

        #region Public Services

        /// <summary>
        /// Gets or sets the entity translator service.
        /// </summary>
        /// <value>
        /// The entity translator service.
        /// </value>
        [ServiceDependency]
        public IEntityTranslatorService EntityTranslatorService { get; set; }

        /// <summary>
        /// Gets or sets the accounting service.
        /// </summary>
        /// <value>
        /// The accounting service.
        /// </value>
        [ServiceDependency]
        public IAccountingService AccountingService { get; set; }

        #endregion

        #region Public Methods and Properties

        /// <summary>
        /// Gets the parameter view.
        /// </summary>
        /// <value>
        /// The parameter view.
        /// </value>
        public override object ParameterView
        {
            get
            {
                if (_view == null)
                {
                    // Built once and added to the work item's smart parts; later reads reuse it.
                    _view = WorkItem.SmartParts.AddNew<AgedDisbursementsReportParameterView>();
                }
                return _view;
            }
        }

        /// <summary>
        /// Constructs the report.
        /// </summary>
        /// <param name="context">The context.</param>
        public override void ConstructReport(ReportContext context)
        {
            _report = base.ConstructReport<AgedDisbursementsReport>(ReportInfo.ReportName);
        }

        /// <summary>
        /// Prepares the criteria.
        /// </summary>
        public override bool PrepareCriteria(ReportContext context)
        {
            // Without a view or with failed validation, this returns false and keeps the old
            // parameter.
            if (_view != null && _view.ValidateChildren())
            {
                parameter = _view.GetCriteria();
                return true;
            }
            return false;
        }

        /// <summary>
        /// Executes the controller
        /// </summary>
        /// <param name="context"></param>
        /// <param name="token">Cancellation</param>
        public override void Execute(ReportContext context, CancellationToken token)
        {
            // Relies on PrepareCriteria having just set parameter; if it never has, parameter is
            // null here.
            reportData = AccountingService.GetAgedDisbursementsReport(parameter.SearchCriteria);
        }

        /// <summary>
        /// Displays the instantiated report.
        /// </summary>
        /// <param name="context"></param>
        public override void DisplayReport(ReportContext context)
        {
            // Grouping, data and age ranges must all be set before CreateDocument lays out the
            // document.
            _report.Grouping = parameter.Grouping;
            _report.SetData(reportData);
            _report.SetAgeRanges(parameter.SearchCriteria.AgeRanges, parameter.SearchCriteria.BalanceAsAt);
            _report.CreateDocument();
        }

        /// <summary>
        /// Gets the report.
        /// </summary>
        /// <value>
        /// The report.
        /// </value>
        public override object Report
        {
            get
            {
                return _report;
            }
        }

        #endregion
    }
}

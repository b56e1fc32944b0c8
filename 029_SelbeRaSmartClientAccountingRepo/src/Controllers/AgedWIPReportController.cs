using System.Threading;
using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Library.UI;
using LANBEREX.WebService.ServiceContracts;
using LANBEREX.WebService.ServiceContracts.Accounting.DataTypes.Reporting;
using SelbeRa.SmartClient.Accounting.Report.Reports;
using SelbeRa.SmartClient.Accounting.Report.Views;
using Microsoft.Practices.CompositeUI;

namespace SelbeRa.SmartClient.Accounting.Report.Controllers
{
    /// <summary>
    /// AgedWIPReportController
    /// </summary>
    public class AgedWIPReportController : XtraReportController
    {
        #region Private Fields

        AgedWIPReportParameterView _view;
        AgedWIPReport _report;
        AgedWIPReportData _reportData;
        UIAgedWIPReportCriteria _parameter;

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
                    // Created once on first access and registered with the work item.
                    _view = WorkItem.SmartParts.AddNew<AgedWIPReportParameterView>();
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
            _report = base.ConstructReport<AgedWIPReport>(ReportInfo.ReportName);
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

        /// <summary>
        /// Prepares the criteria.
        /// </summary>
        public override bool PrepareCriteria(ReportContext context)
        {
            // A missing view or failed validation returns false, so Execute should not run.
            if (_view != null && _view.ValidateChildren())
            {
                _parameter = _view.GetCriteria();
                return true;
            }
            return false;
        }

        /// <summary>
        /// Executes the controller
        /// </summary>
        /// <param name="context"></param>
        /// <param name="cancellationToken">The cancellation token.</param>
        public override void Execute(ReportContext context, CancellationToken cancellationToken)
        {
            // Only the search criteria reach the service; the grouping is applied on the client.
            _reportData = AccountingService.GetAgedWIPReport(_parameter.SearchCriteria);
        }

        /// <summary>
        /// Displays the instantiated report.
        /// </summary>
        /// <param name="context"></param>
        public override void DisplayReport(ReportContext context)
        {
            // Set grouping, data and age ranges first; CreateDocument must come last so they take
            // effect.
            _report.Grouping = _parameter.Grouping;

            _report.SetData(_reportData);

            _report.SetAgeRanges(_parameter.SearchCriteria.AgeRanges, _parameter.SearchCriteria.BalanceAsAt);
            
            _report.CreateDocument();
        }

        #endregion
    }
}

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
    /// Aged Cost Recoveries Report Controller
    /// </summary>
    public class AgedCostRecoveriesReportController : XtraReportController
    {
        #region Private Fields

        AgedCostRecoveriesReportParameterView _view;
        AgedCostRecoveriesReport _report;
        AgedWIPReportData _reportData;
        UIAgedCostRecoveriesReportCriteria _parameter;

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
                    // The view is created once and registered with the work item, so later reads
                    // reuse the same criteria screen.
                    _view = WorkItem.SmartParts.AddNew<AgedCostRecoveriesReportParameterView>();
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
            _report = base.ConstructReport<AgedCostRecoveriesReport>(ReportInfo.ReportName);
        }

        /// <summary>
        /// Returns null until ConstructReport has run.
        /// </summary>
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
            // Returns false without a view or with failed validation, which leaves the previous
            // _parameter in place.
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
            // Cost recoveries are fetched through the aged WIP service call and its data type,
            // using the cost recoveries search criteria.
            _reportData = AccountingService.GetAgedWIPReport(_parameter.SearchCriteria);
        }

        /// <summary>
        /// Displays the instantiated report.
        /// </summary>
        /// <param name="context"></param>
        public override void DisplayReport(ReportContext context)
        {
            // Grouping is applied before the data is bound so the document groups rows as the user
            // chose.
            _report.Grouping = _parameter.Grouping;

            _report.SetData(_reportData);

            // The age ranges and balance date come from the user's criteria, not from the returned
            // data as in the aged billing report.
            _report.SetAgeRanges(_parameter.SearchCriteria.AgeRanges, _parameter.SearchCriteria.BalanceAsAt);

            // The document is built last, once grouping, data and age ranges are set.
            _report.CreateDocument();
        }

        #endregion Public Methods and Properties
    }
}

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
    /// Account Chart Report Controller
    /// </summary>
    public class AccountChartReportController : XtraReportController
    {
        #region Private Fields

        /// <summary>
        /// Fields stay null until the view, construct, prepare and execute steps each run once.
        /// </summary>
        AccountChartReportParameterView _view;
        AccountChartReport _report;
        SFPoReportCriteria _criteria;
        SFPoReportData _data;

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
                // Creates the parameter view lazily and registers it as a smart part of this work
                // item, so repeated gets return the same view.
                if (_view == null)
                {
                    _view = WorkItem.SmartParts.AddNew<AccountChartReportParameterView>();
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
            _report = base.ConstructReport<AccountChartReport>(ReportInfo.ReportName);
        }

        /// <summary>
        /// Prepares the criteria.
        /// </summary>
        public override bool PrepareCriteria(ReportContext context)
        {
            // This assumes the parameter view getter has already run; unlike the other
            // controllers, there is no null check on _view here.
            if (_view.ValidateChildren())
            {
                // The criteria are only taken once every control has passed validation, so Execute
                // never sees criteria that failed validation.
                _criteria = _view.GetCriteria();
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
            // Runs after PrepareCriteria has returned true; if it did not, _criteria is still null
            // or left over from an earlier run.
            _data = AccountingService.GetSFPoReport(_criteria);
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
        /// Displays the instantiated report.
        /// </summary>
        /// <param name="context"></param>
        public override void DisplayReport(ReportContext context)
        {
            // Only hands the data to the report; unlike the aged reports, this controller never
            // calls CreateDocument here.
            _report.SetData(_data);
        }

        #endregion
    }
}

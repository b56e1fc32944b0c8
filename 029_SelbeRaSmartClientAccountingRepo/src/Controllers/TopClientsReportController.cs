using LANBEREX.Accounting.Interface.DataTypes;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Interface.Services;
using LANBEREX.SmartClient.Infrastructure.Library.UI;
using LANBEREX.WebService.ServiceContracts;
using Microsoft.Practices.CompositeUI;
using SelbeRa.SmartClient.Accounting.Report.Reports;
using LANBEREX.Infrastructure.Interface.Services;

namespace SelbeRa.SmartClient.Accounting.Report.Controllers
{
    /// <summary>
    /// Controller for executing the Top Clients report.
    /// </summary>
    public class TopClientsReportController : XtraReportController
    {
        #region Private Fields

        private TopClientsReportParameterView _view;
        private TopClientsReport _report;

        private TopClientsReportData _reportData;
        private TopClientsReportCriteria _criteria;

        #endregion

        #region Service Dependencies

        /// <summary>
        /// Gets or sets the entity translator service.
        /// </summary>
        [ServiceDependency]
        public IEntityTranslatorService EntityTranslatorService { get; set; }

        /// <summary>
        /// Gets or sets the accounting service.
        /// </summary>
        [ServiceDependency]
        public IAccountingService AccountingService { get; set; }
        #endregion

        /// <summary>
        /// Gets the report parameter view.
        /// </summary>
        public override object ParameterView
        {
            get
            {
                // The view is created lazily on first access and reused for every later run of the
                // report.
                if (_view == null)
                    _view = WorkItem.SmartParts.AddNew<TopClientsReportParameterView>();

                return _view;
            }
        }

        #region ConstructReport

        /// <summary>
        /// Prepares any services needed to generate the report.
        /// </summary>
        /// <param name="context">The context for the report.</param>
        public override void ConstructReport(ReportContext context)
        {
            // Builds the XtraReport instance by report name. This must run before DisplayReport,
            // which sets properties on _report.
            _report = ConstructReport<TopClientsReport>(ReportInfo.ReportName);
        }

        #endregion

        #region PrepareCriteria

        /// <summary>
        /// Prepares any criteria needed to fetch the report data.
        /// </summary>
        /// <param name="context">The context for the report.</param>
        public override bool PrepareCriteria(ReportContext context)
        {
            // Criteria are only captured when the view exists and its validation passes. Returning
            // false stops the run before Execute.
            if ((_view != null) && _view.ValidateChildren())
            {
                _criteria = _view.GetCriteria();
                return true;
            }
            return false;
        }

        #endregion

        #region Execute

        /// <summary>
        /// Fetches the report data.
        /// </summary>
        public override void Execute(ReportContext context, System.Threading.CancellationToken token)
        {
            _reportData = AccountingService.GetTopClientsReport(_criteria);
        }

        #endregion

        #region DisplayReport

        /// <summary>
        /// Displays the Top Clients report.
        /// </summary>
        /// <param name="context">The context for the report.</param>
        public override void DisplayReport(ReportContext context)
        {
            // Sorting and grouping are set before SetData and CreateDocument, so the document is
            // generated with them.
            _report.Sorting = _criteria.Sorting;
            _report.Grouping = _criteria.Grouping;
            _report.SetData(_reportData);
            _report.CreateDocument();
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets a reference to the report itself.
        /// </summary>
        public override object Report
        {
            get { return _report; }
        }

        #endregion
    }
}

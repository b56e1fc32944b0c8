using LANBEREX.Accounting.Interface.DataTypes;
using SelbeRa.SmartClient.Accounting.Report.Views;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Interface.Services;
using LANBEREX.SmartClient.Infrastructure.Library.UI;
using LANBEREX.WebService.ServiceContracts;
using LANBEREX.WebService.ServiceContracts.Accounting.DataTypes;
using LANBEREX.WebService.ServiceContracts.Accounting.DataTypes.Reporting;
using Microsoft.Practices.CompositeUI;
using SelbeRa.SmartClient.Accounting.Report.Reports;
using LANBEREX.Infrastructure.Interface.Services;

namespace SelbeRa.SmartClient.Accounting.Report.Controllers
{
    /// <summary>
    /// Controller for the WIP report, which can optionally include a detailed listing and is
    /// grouped by the selected mode.
    /// </summary>
    public class WIPReportController : XtraReportController
    {
        #region Private Fields

        private WIPReportParameterView _view;
        private WIPReport _report;

        private WIPReportCriteria _criteria;
        private WIPReportData _reportData;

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
                // The view is created once on first access and reused on later runs.
                if (_view == null)
                    _view = WorkItem.SmartParts.AddNew<WIPReportParameterView>();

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
            _report = ConstructReport<WIPReport>(ReportInfo.ReportName);
        }

        #endregion

        #region PrepareCriteria

        /// <summary>
        /// Prepares any criteria needed to fetch the report data.
        /// </summary>
        /// <param name="context">The context for the report.</param>
        public override bool PrepareCriteria(ReportContext context)
        {
            // Criteria are captured only when the view is valid. Returning false prevents Execute
            // from running.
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
        public override void Execute(ReportContext context, System.Threading.CancellationToken cancellationToken)
        {            
            _reportData = AccountingService.GetWIPReport(_criteria);
        }

        #endregion

        #region DisplayReport

        /// <summary>
        /// Displays the WIP report.
        /// </summary>
        /// <param name="context">The context for the report.</param>
        public override void DisplayReport(ReportContext context)
        {
            // Layout options are set before SetData and CreateDocument so that the generated
            // document uses them.
            _report.ShowDetailedListing = _criteria.IncludeDetailedListing;
            _report.Grouping = _criteria.GroupMode;
            _report.SetData(_criteria, _reportData);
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

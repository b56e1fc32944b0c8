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
    /// AgedCreditorsReportController
    /// </summary>
    public class AgedCreditorsReportController : XtraReportController
    {
        #region Private Fields

        /// <summary>
        /// _criteria is set by PrepareCriteria and _reportData by Execute; DisplayReport depends on
        /// both.
        /// </summary>
        AgedCreditorsReportParameterView _view;
        AgedCreditorsReport _report;
        AgedCreditorsReportCriteria _criteria;
        AgedCreditorsReportData _reportData;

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
                    // Built once and registered with the work item's smart parts on first access.
                    _view = WorkItem.SmartParts.AddNew<AgedCreditorsReportParameterView>();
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
            _report = base.ConstructReport<AgedCreditorsReport>(ReportInfo.ReportName);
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
            // There is no null check on _view, so the parameter view getter must be read before
            // this method is called.
            if (_view.ValidateChildren())
            {
                _criteria = _view.GetCriteria();

                return true;
            }
            return false;
        }

        /// <summary>
        /// Displays the instantiated report.
        /// </summary>
        /// <param name="context"></param>
        public override void DisplayReport(ReportContext context)
        {
            // The ageing grouping flag from the criteria goes straight to SetData; no
            // CreateDocument call follows here.
            _report.SetData(_reportData, _criteria.GroupByAgeing);
        }

        /// <summary>
        /// Executes the controller
        /// </summary>
        /// <param name="context"></param>
        /// <param name="cancellationToken">The cancellation token.</param>
        public override void Execute(ReportContext context, CancellationToken cancellationToken)
        {
            // Execute runs between PrepareCriteria and DisplayReport even though it appears after
            // DisplayReport in this file.
            _reportData = AccountingService.GetAgedCreditorsReport(_criteria);
        }
        #endregion
    }
}

using System.Linq;
using System.Threading;
using System.Windows.Forms;
using LANBEREX.Accounting.Interface.DataTypes;
using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Library.UI;
using LANBEREX.WebService.ServiceContracts;
using SelbeRa.SmartClient.Accounting.Report.Reports;
using SelbeRa.SmartClient.Accounting.Report.ReportParameterEntities;
using SelbeRa.SmartClient.Accounting.Report.Views;
using Microsoft.Practices.CompositeUI;

namespace SelbeRa.SmartClient.Accounting.Report.Controllers
{
    /// <summary>
    /// AgedBillingReportController
    /// </summary>
    public class AgedBillingReportController : XtraReportController
    {
        #region Private Fields

        AgedBillingReportParameterView _view;
        AgedBillingReport _report;
        AgedBillingReportData _reportData;
        AgedBillingReportParameter _parameter;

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
                // The view is built once per controller and added to the work item's smart parts,
                // so the criteria a user entered survive repeated access.
                if (_view == null)
                {
                    _view = WorkItem.SmartParts.AddNew<AgedBillingReportParameterView>();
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
            _report = base.ConstructReport<AgedBillingReport>(ReportInfo.ReportName);
        }

        /// <summary>
        /// Prepares the criteria.
        /// </summary>
        public override bool PrepareCriteria(ReportContext context)
        {
            // Returns false when the view has never been created, so the report cannot run before
            // its parameter screen exists.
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
        /// <param name="token">Cancellation</param>
        public override void Execute(ReportContext context, CancellationToken token)
        {
            // Only the search criteria go to the service; the grouping stays on the client and is
            // applied when the report is displayed.
            _reportData = AccountingService.GetAgedBillingReport(_parameter.SearchCriteria);
        }

        /// <summary>
        /// Displays the instantiated report.
        /// </summary>
        /// <param name="context"></param>
        public override void DisplayReport(ReportContext context)
        {
            // Grouping must be set before SetData and CreateDocument so the document is laid out
            // with the chosen grouping.
            _report.Grouping = _parameter.Grouping;
            
            _report.SetData(_reportData);

            // The age ranges come from the service data; when none are returned, the report keeps
            // whatever ranges it already has.
            if (_reportData.AgeRanges != null)
            {
                _report.SetAgeRanges(_reportData.AgeRanges.ToList(), _reportData.BalanceAsAt);    
            }

            // CreateDocument runs last, after grouping, data and age ranges are in place; building
            // it earlier would leave those settings out.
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

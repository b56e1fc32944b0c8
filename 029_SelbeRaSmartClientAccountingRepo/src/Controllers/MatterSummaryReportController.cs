/*
 * Runs the matter summary report and, when a global configuration flag is on, reshapes it into a
 * combined-balance view. PrepareCriteria stores the view's criteria, and Execute fetches matter
 * summaries from the accounting service. DisplayReport wraps them in UIMatterSummaryReportData,
 * optionally edits the layout and amounts, then binds the data. The configuration flag is read
 * from the configuration service on each display.
 */
using LANBEREX.SmartClient.Accounting.Views;
using LANBEREX.SmartClient.BusinessCore;
using LANBEREX.SmartClient.Infrastructure.Library.UI;
using LANBEREX.WebService.ServiceContracts.DataTypes.Accounting;
using LANBEREX.WebService.ServiceContracts.DataTypes;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using System.Threading;
using DevExpress.XtraReports.UI;
using SelbeRa.SmartClient.Accounting.Report.Reports;
using SelbeRa.SmartClient.Accounting.Report.Views;
using Microsoft.Practices.CompositeUI;
using LANBEREX.WebService.ServiceContracts;
using LANBEREX.SmartClient.Infrastructure.Interface.Services;
using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.SmartClient.Accounting.BusinessEntities;

namespace SelbeRa.SmartClient.Accounting.Report.Controllers
{
    public class MatterSummaryReportController : XtraReportController
    {
        [ServiceDependency]
        public LANBEREX.WebService.ServiceContracts.IConfigurationService ConfigurationService { get; set; }
        [ServiceDependency]
        public IEntityTranslatorService EntityTranslatorService { get; set; }
        [ServiceDependency]
        public IAccountingService AccountingService { get; set; }

        private MatterSummaryReportParameterView _view = null;
        private MatterSummaryReport _report;

        LANBEREX.WebService.ServiceContracts.DataTypes.Accounting.MattersReportCriteria criteria;
        LANBEREX.WebService.ServiceContracts.DataTypes.Accounting.MattersSummaryReportData data;
        private decimal combinedBalanceValue;
        private UIMatterSummaryReportData summaryReportData;
        public override object ParameterView
        {
            get
            {
                if (_view == null)
                    _view = WorkItem.SmartParts.AddNew<MatterSummaryReportParameterView>();
                return _view;
            }
        }

        public override void ConstructReport(ReportContext context)
        {
            _report = this.ConstructReport<MatterSummaryReport>(this.ReportInfo.ReportName);
        }

        /// <summary>
        /// This does not check _view for null, so ParameterView must have been read before it is
        /// called.
        /// </summary>
        public override bool PrepareCriteria(ReportContext context)
        {
            if (_view.ValidateChildren())
            {
                criteria = _view.GetCriteria();
                return true;
            }
            return false;
        }

        public override void DisplayReport(ReportContext context)
        {
            // The wrapper must exist before ShowCombinedBalance runs, because that method takes
            // its loop count from summaryReportData.MatterSummaries.
            summaryReportData = new UIMatterSummaryReportData(data);
            if (CombinedLedgerViewConfig)
                ShowCombinedBalance();
            _report.SetData(criteria, summaryReportData );
        }

        public override void Execute(ReportContext context, CancellationToken cancellationToken)
        {
            data = this.AccountingService.GetMattersSummaryReport(criteria);
        }

        public override object Report
        {
            get
            {
                return _report;
            }
        }

        /// <summary>
        /// Drops one cell from each of three table rows in the report layout and renames a header
        /// cell to Combined Balance. It then folds each matter's debtor balance into its unbilled
        /// fees amount, adding value and tax separately. For example, unbilled fees of 1000 with
        /// tax 100 plus a debtor balance of 500 with tax 50 becomes 1500 with tax 150.
        /// </summary>
        private void ShowCombinedBalance()
        {
            (_report.FindControl("xrTableRow6", true) as XRTableRow).Cells.Remove(_report.FindControl("xrTableCell16", true) as XRTableCell);
            (_report.FindControl("xrTableRow1", true) as XRTableRow).Cells.Remove(_report.FindControl("xrTableCell12", true) as XRTableCell);
            (_report.FindControl("xrTableRow2", true) as XRTableRow).Cells.Remove(_report.FindControl("xrTableCell13", true) as XRTableCell);
            (_report.FindControl("xrTableCell38", true) as XRTableCell).Text = "Combined Balance";
            // Counts over summaryReportData.MatterSummaries while indexing data.Matters, so the
            // two lists must have the same length and order.
            for (int i = 0; i < summaryReportData.MatterSummaries.Count; i++)
            {
                decimal val1 = data.Matters[i].SummaryAmounts[SummaryAmountType.UnbilledFees].Value;
                decimal tax1 = data.Matters[i].SummaryAmounts[SummaryAmountType.UnbilledFees].Tax;
                decimal val2 = data.Matters[i].SummaryAmounts[SummaryAmountType.DebtorBalance].Value;
                decimal tax2 = data.Matters[i].SummaryAmounts[SummaryAmountType.DebtorBalance].Tax;
                data.Matters[i].SummaryAmounts[SummaryAmountType.UnbilledFees] = new LANBEREX.Infrastructure.Domain.DataTypes.Amount(val1 + val2, tax1 + tax2);
                
            }
        }

        /// <summary>
        /// Read fresh from the global scope on every access. A missing setting means false.
        /// Otherwise ConfigData goes through bool.Parse, which accepts true or false in any letter
        /// case and throws on any other text.
        /// </summary>
        private bool CombinedLedgerViewConfig
        {
            get
            {
                var configSetting = ConfigurationService.GetConfig(LANBEREX.Infrastructure.Domain.Constants.ConfigScopeType.Global,
                                                             "config://SelbeRa/Accounting/CombinedLedgerViewConfig"
                                                             , "Global", null);

                if (configSetting == null)
                    return false;

                return bool.Parse(configSetting.ConfigData);
            }
        }
    }
}

/*
 * Produces the trust ledger summary report. Criteria come from a parameter view that is created on
 * first access. Execute picks one of two accounting service queries based on a global
 * configuration flag. DisplayReport wraps the data for formatting, relabels two column headers
 * when the combined view is on, and renders the document. When a start page is set, it then
 * records the last page number in a number sequence for the journal. ConstructReport and Execute
 * must run before DisplayReport, which reads _report and _reportData.
 */
using System.Threading;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.WebService.ServiceContracts;
using LANBEREX.WebService.ServiceContracts.DataTypes;
using LANBEREX.WebService.ServiceContracts.DataTypes.Reports;
using Microsoft.Practices.CompositeUI;
using LANBEREX.SmartClient.Infrastructure.Library.UI;
using LANBEREX.SmartClient.Accounting.Views.Reports;
using LANBEREX.SmartClient.Accounting.Reports;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.Accounting.BusinessEntities.Reports;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Domain.Constants;
using LANBEREX.Infrastructure.Interface.Services;
using DevExpress.XtraReports.UI;

namespace LANBEREX.SmartClient.Accounting.Controllers
{
    public class TrustLedgersReportController : XtraReportController
    {
        private TrustLedgersReportParameterView _view;
        private TrustLedgersReport _report;
        private TrustLedgersReportData _reportData;
        private TrustLedgersReportCriteria _criteria;

        [ServiceDependency]
        public IConfigurationService ConfigurationService { get; set; }

        [ServiceDependency]
        public IEntityTranslatorService EntityTranslatorService { get; set; }

        [ServiceDependency]
        public IBusinessCoreService BusinessCoreService { get; set; }

        [ServiceDependency]
        public IAccountingService AccountingService { get; set; }

        public override object ParameterView
        {
            get
            {
                return _view ?? (_view = WorkItem.SmartParts.AddNew<TrustLedgersReportParameterView>());
            }
        }

        public override void ConstructReport(ReportContext context)
        {
            _report = base.ConstructReport<TrustLedgersReport>("Trust Ledger Summary");
        }

        public override object Report
        {
            get
            {
                return _report;
            }
        }

        public override bool PrepareCriteria(ReportContext context)
        {
            if (_view != null && _view.ValidateChildren())
            {
                _criteria = _view.GetCriteria();
                return true;
            }
            return false;
        }


        public override void Execute(ReportContext context, CancellationToken cancellationToken)
        {
            // The configuration flag is read from the configuration service on each access, so
            // Execute and DisplayReport each fetch it separately.
            if (CombinedLedgerViewConfig)
            {
                _reportData = AccountingService.GetCombinedBalanceLedgerReport(_criteria);
            }
            else
            {
                _reportData = AccountingService.GetTrustLedgerReport(_criteria);
            }
        }

        public override void DisplayReport(ReportContext context)
        {
            var formattedData = new FormattedTrustLedgersReportData(_reportData);
            formattedData.StartPage = _criteria.StartPage;

            // Two header cells are found by control name, searching nested controls, and
            // relabelled so the column matches the combined balance data loaded in Execute.
            if (CombinedLedgerViewConfig)
            {
                ((XRTableCell)this._report.FindControl("xrTableCell60", true))
                    .Text = "Combined Balance";

                ((XRTableCell)this._report.FindControl("xrTableCell8", true))
                    .Text = "Combined Balance";
            }

            // Grouping and data are applied before CreateDocument, which builds the pages from
            // them.
            _report.Grouping = _criteria.Grouping;
            _report.SetData(formattedData);
            _report.CreateDocument();

            // The sequence is named by the criteria's JournalID, so each journal keeps its own
            // counter. For example, a start page of 3 and 4 generated pages store 4 + 3 - 1 = 6.
            if (_criteria.StartPage.HasValue == true)
            {
                var sequenceName = string.Format("sequence://TrustTrialBalanceReportStartPage/Journal[{0}]", _criteria.JournalID);
                var numberSequence = BusinessCoreService.GetNumberSequenceByName(sequenceName);
                var nextPage = this._report.Pages.Count + _criteria.StartPage.Value - 1;

                numberSequence.Value = nextPage;
                BusinessCoreService.SaveNumberSequence(numberSequence);
            }
        }

        /// <summary>
        /// Returns false when the global setting is absent. Otherwise the setting's ConfigData is
        /// passed to bool.Parse, which accepts "true" or "false" in any letter case and throws
        /// FormatException for any other text.
        /// </summary>
        bool CombinedLedgerViewConfig
        {

            get
            {
                var value = default(bool);

                var configValue = ConfigurationService.GetConfig(ConfigScopeType.Global, "config://SelbeRa/Accounting/CombinedLedgerViewConfig", "Global", null);

                if (configValue == null)
                    return value;
                else
                    return bool.Parse(configValue.ConfigData);
            }
        }
    }
}

/*
 * Produces a Trial Balance report from criteria taken from a parameter view and account summaries
 * from the accounting service. Execute joins each summary with journal, cost centre and division
 * names fetched in the same call, so the report receives readable names instead of IDs. The steps
 * rely on order: ParameterView must have created the view before PrepareCriteria can fill the
 * criteria, Execute reads those criteria, and DisplayReport needs both the criteria and the
 * assembled data.
 */
using System.Linq;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Interface.Services;
using LANBEREX.SmartClient.Infrastructure.Library.UI;
using LANBEREX.WebService.ServiceContracts;
using LANBEREX.WebService.ServiceContracts.Accounting.DataTypes.Reporting;
using Microsoft.Practices.CompositeUI;
using SelbeRa.SmartClient.Accounting.Report.Reports;
using System;
using LANBEREX.Accounting.Interface.DataTypes;
using LANBEREX.Infrastructure.Interface.Services;
using GeneralLedgerReportParameter = LANBEREX.SmartClient.Accounting.Reports.GeneralLedgerReportParameter;

namespace SelbeRa.SmartClient.Accounting.Report.Controllers
{
    public class TrialBalanceReportController : XtraReportController
    {
        #region Private Fields

        private TrialBalanceReportParameterView _view;
        private TrialBalanceReport _report;

        /// <summary>
        /// Filled by PrepareCriteria. It supplies the ledger query, the date range, the journal
        /// filter, the cost centre and division names, and the grouping.
        /// </summary>
        private GeneralLedgerReportCriteria _criteria;
        /// <summary>
        /// Built by Execute from the summaries plus the lookup tables, then handed to the report by
        /// DisplayReport.
        /// </summary>
        private GeneralLedgerReportParameter _reportData;

        #endregion


        /// <summary>
        /// Gets the report parameter view.
        /// </summary>
        public override object ParameterView
        {
            get
            {
                if (_view == null)
                    _view = WorkItem.SmartParts.AddNew<TrialBalanceReportParameterView>();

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
            _report = ConstructReport<TrialBalanceReport>(ReportInfo.ReportName);
        }

        #endregion

        #region PrepareCriteria

        /// <summary>
        /// Prepares any criteria needed to fetch the report data.
        /// </summary>
        /// <param name="context">The context for the report.</param>
        public override bool PrepareCriteria(ReportContext context)
        {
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
            // The four service calls run in turn on every Execute, and three of them load complete
            // lookup lists.
            var acs=AccountingService.GetGeneralLedgerSummary(_criteria);
            // ToDictionary throws on a repeated key, so the journal, cost centre and division IDs
            // returned here must each be unique.
            var jou = AccountingService.FindJournals(null).ToDictionary(jj => jj.Journal.JournalID, jj => jj.Journal.JournalName);
            // Keys are widened to long? so they can be looked up directly with the summaries'
            // nullable IDs.
            var costCentres = AccountingService.FindCostCentres(new CostCentreCriteria()).ToDictionary(cc => (long?)cc.CostCenterID, cc => cc.Name);
            var _divisions = BusinessCoreService.FindDivisions(null).ToDictionary(dv => (long?)(dv.DivisionID), dv => dv.DivisionName);
            // Journal names are joined with ", " for journals whose IDs appear in the criteria, in
            // the lookup's enumeration order. An empty selection gives an empty string, and IDs
            // with no matching journal are left out.
            _reportData = new GeneralLedgerReportParameter()
			{
				AccountSummaries = acs.Select(acs1 =>
				{
					// A null ID is checked first because Dictionary throws on a null key, and an
					// ID missing from the lookup also becomes "Unspecified". With centres {5:
					// "Sydney"}, IDs 5, 7 and null give "Sydney", "Unspecified" and "Unspecified".
					var _acs = new FormattedAccountSummary(acs1);
					_acs.CostCentreName = acs1.CostCentreID == null ? "Unspecified" :
					(costCentres.ContainsKey(acs1.CostCentreID)) ? costCentres[acs1.CostCentreID] : "Unspecified";
					_acs.DivisionName = acs1.DivisionID == null ? "Unspecified" :
					(_divisions.ContainsKey(acs1.DivisionID)) ? _divisions[acs1.DivisionID] : "Unspecified";
					return _acs;
				}).ToList(),
				FromDate = _criteria.StartDate,
				ToDate = _criteria.EndDate,
                JournalName = String.Join(", ", jou.Where(jo => _criteria.JournalIDs.Contains(jo.Key)).Select(jj => jj.Value).ToArray()),
                CostCentresNames = _criteria.CostCentresNames,
                DivisionsNames = _criteria.DivisionsNames
			};
        }

        #endregion

        #region DisplayReport

        /// <summary>
        /// Displays the Trial Balance Report report.
        /// </summary>
        /// <param name="context">The context for the report.</param>
        public override void DisplayReport(ReportContext context)
        {
            // Grouping comes from the criteria captured in PrepareCriteria. CreateDocument then
            // builds the pages from the data bound on the line before.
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
        /// <summary>
        /// Gets or sets the business core service.
        /// </summary>
        [ServiceDependency]
        public IBusinessCoreService BusinessCoreService { get; set; }
        #endregion
    }
}

using System.Linq;
using System.Threading;
using LANBEREX.Accounting.Interface.DataTypes;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.Infrastructure.Library;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Library.UI;
using LANBEREX.WebService.ServiceContracts;
using LANBEREX.WebService.ServiceContracts.DataTypes.Accounting.Reports;
using SelbeRa.SmartClient.Accounting.Report.Reports;
using SelbeRa.SmartClient.Accounting.Report.ReportParameterEntities;
using SelbeRa.SmartClient.Accounting.Report.Views;
using Microsoft.Practices.CompositeUI;

namespace SelbeRa.SmartClient.Accounting.Report.Controllers
{
    /// <summary>
    /// Aged Debtors Report Controller
    /// </summary>
    public class AgedDebtorsReportController : XtraReportController
    {
        #region Private Fields

        AgedDebtorsReportParameterView _view;
        AgedDebtorsReport _report;
        AgedDebtorsReportParameter _parameter;
        AgedDebtorsReportData _reportData;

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
                    // Created on first access and added to the work item, so the same view and its
                    // entries are reused.
                    _view = WorkItem.SmartParts.AddNew<AgedDebtorsReportParameterView>();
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
            _report = base.ConstructReport<AgedDebtorsReport>(ReportInfo.ReportName);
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
            // False when the view was never shown or a control fails validation; in that case
            // _parameter keeps its previous value.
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
        /// <param name="cancellationToken"> </param>
        public override void Execute(ReportContext context, CancellationToken cancellationToken)
        {
            // Only the search criteria are sent; the display options stay on the client and are
            // applied in DisplayReport.
            _reportData = AccountingService.GetAgedDebtorsReport(_parameter.SearchCriteria);

            #region hotfix 1699. Set unbilled disbursement and unbilled fees  to 0 so that the "Grand Total" excludes them:
            // Rows are grouped by matter and, in every row but the first of each matter, trust
            // balance, unbilled fees and unbilled disbursements are zeroed. For example, a matter
            // with three rows keeps those totals on row one only, so the grand total counts each
            // matter once. The groups run in parallel; each one touches only its own rows.
            _reportData.Rows
                .GroupBy(r => r.MatterID)
                    .AsParallel()
                    .ForAll(gp =>
                                gp
                                    .Skip(1) // skip first row as inquireagedebtors only populate the totals at the first row. DO NOT SET FIRST ROW'S TOTAL TO 0.
                                    .ForEach(i => i.TrustBalance =
                                        i.UnbilledFees =
                                            i.UnbilledDisbursements = 0)

                             );
            #endregion
        }

        /// <summary>
        /// Displays the instantiated report.
        /// </summary>
        /// <param name="context"></param>
        public override void DisplayReport(ReportContext context)
        {
            // All three display options must be set before SetData and CreateDocument so the
            // layout takes them into account.
            _report.ShowInvoiceListing = _parameter.ShowInvoiceListing;

            _report.Grouping = _parameter.Grouping;

            _report.ShowComment = _parameter.ShowComment;

            _report.SetData(_reportData);

            // Debtors are aged against the debtors as-at date from the criteria, using the user's
            // age ranges.
            _report.SetAgeRanges(_parameter.SearchCriteria.AgeRanges, _parameter.SearchCriteria.DebtorsAsAt);

            // The document is generated last, once every setting and the data are in place.
            _report.CreateDocument();
        }        

        #endregion

        #region GroupByProperty Class

        /// <summary>
        /// An empty subclass of EnumInfo, apparently paired with GroupByProperty so its labels can
        /// be shown in the parameter screen.
        /// </summary>
        public class GroupByPropertyEnumInfo : EnumInfo
        {
        }

        /// <summary>
        /// The grouping choices for the aged debtors report; the parameter entity also refers to
        /// this nested type, so renaming or moving it affects both.
        /// </summary>
        public enum GroupByProperty
        {
            [EnumInfo("Acting Person, then by Client")]
            ActingPersonThenByClient,
            [EnumInfo("Acting Person, then by Matter")]
            ActingPersonThenByMatter,
            [EnumInfo("Client")]
            Client,
            [EnumInfo("Client Label, then by Client")]
            ClientLabelThenByClient,
            [EnumInfo("Department, then by Matter")]
            DepartmentThenByMatter,
            [EnumInfo("Invoice Age")]
            InvoiceAge,
            [EnumInfo("Responsible Person, then by Client")]
            ResponsiblePersonThenByClient,
            [EnumInfo("Responsible Person, then by Matter")]
            ResponsiblePersonThenByMatter
        }

        #endregion
    }
}

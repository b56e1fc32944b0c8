/*
 * Drives a ledger transfer report. The parameter view yields transaction report criteria, Execute
 * fetches the report data from the accounting service, and DisplayReport hands criteria and data
 * to the report and renders it. When a start page is given, DisplayReport then records the last
 * page number in a per-journal number sequence through the business core service. Fields carry
 * state between steps, so ParameterView, PrepareCriteria, ConstructReport and Execute must all
 * have run before DisplayReport.
 */
using LANBEREX.Infrastructure.Library;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.SmartClient.Infrastructure.Library.UI;
using LANBEREX.WebService.ServiceContracts;
using Microsoft.Practices.CompositeUI;
using IxmeVex.Infrastructure.Interface.DataTypes;
using LANBEREX.Accounting.Interface;
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.WebService.ServiceContracts.DataTypes;
using LANBEREX.WebService.ServiceContracts.Accounting.DataTypes;
using LANBEREX.SmartClient.Accounting.Views.Reports;
using LANBEREX.WebService.ServiceContracts.DataTypes.Accounting.Reports;
using IxmeVex.Infrastructure.Client.Interface.Services;
using LANBEREX.SmartClient.Accounting.Reports;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;

namespace LANBEREX.SmartClient.Accounting.Controllers
{
    public class LedgerTransferReportController : XtraReportController
    {
        #region Fields

        /// <summary>
        /// The parameter view
        /// </summary>
        private LedgerTransferReportParameterView _view;

        /// <summary>
        /// The report
        /// </summary>
        private LedgerTransferReport _report;

        /// <summary>
        /// The criteria
        /// </summary>
        private TransactionReportCriteria _criteria;

        /// <summary>
        /// The data
        /// </summary>
        private CashTransactionReportData _reportData;


        #endregion

        #region Private properties

        [ServiceDependency]
        public IEntityTranslatorService EntityTranslatorService { get; set; }

[ServiceDependency]
        public IBusinessCoreService BusinessCoreService { get; set; }
        [ServiceDependency]
        public IAccountingService AccountingService { get; set; }

        #endregion

        #region ReportController members

        /// <summary>
        /// Gets the parameter view.
        /// </summary>
        /// <value>The parameter view.</value>
        public override object ParameterView
        {
            get
            {
                // The view is created once in the WorkItem's SmartParts and reused, keeping the
                // criteria the user entered.
                if (this._view == null)
                {
                    this._view = this.WorkItem.SmartParts.AddNew<LedgerTransferReportParameterView>();
                }

                return this._view;
            }
        }

        /// <summary>
        /// Constructs the report.
        /// </summary>
        public override void ConstructReport(ReportContext context)
        {
            this._report = this.ConstructReport<LedgerTransferReport>(this.ReportInfo.ReportName);
        }

        /// <summary>
        /// Gets the report.
        /// </summary>
        /// <value>The report.</value>
        public override object Report
        {
            get { return this._report; }
        }

        /// <summary>
        /// Prepares the criteria.
        /// </summary>
        public override bool PrepareCriteria(ReportContext context)
        {
            // Fails when the view was never shown or validation fails, leaving any earlier
            // _criteria in place.
            if (this._view != null && this._view.ValidateChildren())
            {
                this._criteria = this._view.GetCriteria();

                return true;
            }

            return false;
        }

        /// <summary>
        /// Executes the specified context.
        /// </summary>
        public override void Execute(ReportContext context, System.Threading.CancellationToken cancellationToken)
        {
            // The entire result is loaded in one call and kept until DisplayReport.
            this._reportData = this.AccountingService.GetTransactionListReport(this._criteria);
        }

        /// <summary>
        /// Displays the report.
        /// </summary>
        public override void DisplayReport(ReportContext context)
        {
            // CreateDocument must run before the page count below is read, since Pages is only
            // filled by rendering.
            this._report.SetData(this._criteria, this._reportData);
            this._report.CreateDocument();
            // Without a start page, no sequence is read or saved.
            if (this._criteria.StartPage.HasValue)
            {
                // Each journal has its own sequence, its name built from the criteria's JournalID.
                var name = string.Format("sequence://LedgerTransferReportStartPage/Journal[{0}]", this._criteria.JournalID);
                var sequence = this.BusinessCoreService.GetNumberSequenceByName(name);
                // Stores the number of the last printed page: a 5-page report starting at page 10
                // saves 5 + 10 - 1 = 14.
                sequence.Value = this._report.Pages.Count + this._criteria.StartPage.Value - 1;
                this.BusinessCoreService.SaveNumberSequence(sequence);
            }
        }

        #endregion
    }
}

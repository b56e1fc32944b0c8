/*
 * Builds the bank reconciliation report: the parameter view supplies reconciliation criteria, the
 * accounting service finds the matching reconciliation, and its details are translated into a
 * formatted aggregate that the report is bound to. The methods share state through fields.
 * PrepareCriteria must run before Execute, which reads _criteria, and ConstructReport must run
 * before DisplayReport, which writes into _report. Execute also adds to each entry of the
 * aggregate the matter numbers found for its transaction, for the reconciled, unreconciled,
 * payments-in-doubt and receipts-in-doubt groups.
 */
using System.Linq;

using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.SmartClient.Accounting.Reports;
using LANBEREX.SmartClient.Accounting.Views.Reports;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Library.UI;
using LANBEREX.Infrastructure.Interface.Services;

using LANBEREX.WebService.ServiceContracts;
using LANBEREX.WebService.ServiceContracts.DataTypes.Accounting.Reports;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.Utility;
using DevExpress.XtraReports.UI;
using LANBEREX.SmartClient.Infrastructure.Library;
using System.Threading;

namespace LANBEREX.SmartClient.Accounting.Controllers
{
    public class BankReconciliationReportController : XtraReportController
    {
        #region report controllers

        private IAccountingService accountingService;

        /// <summary>
        /// Injected by the CompositeUI container when the controller is built up through a
        /// WorkItem; Execute makes every service call through it.
        /// </summary>
        [ServiceDependency]
        public IAccountingService AccountingService
        {
            get
            {
                return accountingService;
            }
            set
            {
                accountingService = value;
            }
        }

        #endregion

        #region field

        private IEntityTranslatorService entityTranslatorService;
        [ServiceDependency]
        public IEntityTranslatorService EntityTranslatorService
        {
            get { return this.entityTranslatorService; }
            set { this.entityTranslatorService = value; }
        }

        private BankReconciliationReportParameterView _view;
        private BankReconciliationReport _report;
        /// <summary>
        /// Result of the last Execute, or null when that run did not find exactly one
        /// reconciliation; DisplayReport binds the report only when it is set.
        /// </summary>
        private LANBEREX.SmartClient.Accounting.BusinessEntities.FormattedReconciliationAggregate _formattedRA;
        /// <summary>
        /// Captured by PrepareCriteria from the parameter view and passed unchanged to
        /// FindReconciliations.
        /// </summary>
        private LANBEREX.WebService.ServiceContracts.Accounting.DataTypes.ReconciliationCriteria _criteria;

        #endregion

        #region public properties

        public override object ParameterView
        {
            get
            {
                // Created lazily on first access and registered as a smart part of this WorkItem,
                // so later reads reuse the same view and the criteria entered in it.
                if (_view == null)
                    _view = WorkItem.SmartParts.AddNew<BankReconciliationReportParameterView>();
                return _view;
            }
        }

        #endregion

        #region public operations

        public override void ConstructReport(ReportContext context)
        {
            // The report URI selects the registered report definition; the instance is kept so
            // Report and DisplayReport work on the same object.
            _report = this.ConstructReport<BankReconciliationReport>("report://LANBEREX.SmartClient.Accounting/BankReconciliationReport");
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
            // Returns false both when ParameterView has not yet been read (no view exists) and
            // when a child control fails validation; in either case _criteria keeps its previous
            // value.
            if (_view != null)
            {
                if (!_view.ValidateChildren())
                    return false;

                _criteria = _view.GetCriteria();

                return true;
            }

            return false;
        }
        /// <summary>
        /// With zero or several matching reconciliations nothing is loaded, so _formattedRA is
        /// left null.
        /// </summary>
        public override void Execute(ReportContext context, CancellationToken cancellationToken)
        {
            // Cleared first so a run that does not find exactly one reconciliation cannot leave
            // the previous run's data for DisplayReport to bind.
            _formattedRA = null;

            //Invokes the FindReconciliations Accounting service
            var reconciliations = this.AccountingService.FindReconciliations(_criteria);

            //If only one(1) reconciliation found for the criterias
            if (reconciliations.Length == 1)
            {
                //Invokes the GetReconciliationDetails Accounting service
                var selectedRA = this.AccountingService.GetReconciliationDetails(reconciliations[0].ReconciliationID);

                //Translate the selecter reconciliation aggregate to formattedReconciliationAggregate
                _formattedRA = EntityTranslatorService.Translate<LANBEREX.SmartClient.Accounting.BusinessEntities.FormattedReconciliationAggregate>(selectedRA);

                //Gets the matter number for reconciled entries transactions
                var reconciledEntriesMatterNumbers = this.AccountingService.GetMatterNumbersForTransactions(_formattedRA.ReconciledEntries.Select(re => re.TransactionID).ToList());
                //Gets the matter number for un-reconciled entries transactions
                var unReconciledEntriesMatterNumbers = this.AccountingService.GetMatterNumbersForTransactions(_formattedRA.UnreconciledEntries.Select(ure => ure.TransactionID).ToList());
                //Gets the matter number for payments in-doubt transactions
                var paymentsInDoubtMatterNumbers = this.AccountingService.GetMatterNumbersForTransactions(_formattedRA.PaymentsInDoubt.Select(pi => pi.TransactionID).ToList());
                //Gets the matter number for receipts in-doubt transactions
                var receiptsInDoubtMatterNumbers = this.AccountingService.GetMatterNumbersForTransactions(_formattedRA.ReceiptsInDoubt.Select(ri => ri.TransactionID).ToList());

                // An entry whose transaction is not a key in the returned dictionary gets an empty
                // string rather than keeping an old value. For example, a transaction ID missing
                // from reconciledEntriesMatterNumbers shows blank matter numbers.
                _formattedRA.ReconciledEntries.ToList().ForEach(re => re.MatterNumbers = reconciledEntriesMatterNumbers.ContainsKey(re.TransactionID) ? reconciledEntriesMatterNumbers[re.TransactionID] : string.Empty);
                _formattedRA.UnreconciledEntries.ToList().ForEach(ure => ure.MatterNumbers = unReconciledEntriesMatterNumbers.ContainsKey(ure.TransactionID) ? unReconciledEntriesMatterNumbers[ure.TransactionID] : string.Empty);
                _formattedRA.PaymentsInDoubt.ToList().ForEach(pi => pi.MatterNumbers = paymentsInDoubtMatterNumbers.ContainsKey(pi.TransactionID) ? paymentsInDoubtMatterNumbers[pi.TransactionID] : string.Empty);
                _formattedRA.ReceiptsInDoubt.ToList().ForEach(ri => ri.MatterNumbers = receiptsInDoubtMatterNumbers.ContainsKey(ri.TransactionID) ? receiptsInDoubtMatterNumbers[ri.TransactionID] : string.Empty);
            }
        }
        public override void DisplayReport(ReportContext context)
        {
            // When Execute loaded nothing, the report is left as it is instead of being given null
            // data.
            if (_formattedRA != null)
            {
                _report.SetData(_formattedRA);
            }
        }

        #endregion
    }
}

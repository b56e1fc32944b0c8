/*
 * Drives a journal report through the report-controller steps. The parameter view supplies the
 * transaction criteria, Execute fetches the matching transactions and cost-centre names from the
 * accounting service, and DisplayReport turns them into formatted transactions and builds the
 * document. Each step leaves its result in a field for the next one. ParameterView must be read
 * before PrepareCriteria can succeed, PrepareCriteria must fill _criteria before Execute, and
 * ConstructReport and Execute must both run before DisplayReport. Accounts that no loaded journal
 * lists are looked up individually and kept in a per-controller cache.
 */
using System.Collections.Generic;
using System.Linq;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.SmartClient.Infrastructure.Library.UI;
using LANBEREX.WebService.ServiceContracts;
using Microsoft.Practices.CompositeUI;
using IxmeVex.Infrastructure.Interface.DataTypes;
using LANBEREX.Accounting.Interface;
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.Accounting.Interface.DataTypes;
using LANBEREX.WebService.ServiceContracts.DataTypes;
using LANBEREX.SmartClient.Accounting.Report.Views;
using LANBEREX.Infrastructure.Library;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.Accounting.Reports;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;

namespace LANBEREX.SmartClient.Accounting.Controllers
{
    public class JournalReportController : XtraReportController
    {
        #region Fields

        /// <summary>
        /// The parameter view
        /// </summary>
        private JournalReportParameterView _view;

        /// <summary>
        /// The report
        /// </summary>
        private JournalReport _report;

        /// <summary>
        /// The criteria
        /// </summary>
        private TransactionCriteria _criteria;

        /// <summary>
        /// The data
        /// </summary>
        private JournalTransactionsAggregate _data;

        /// <summary>
        /// The cost centres
        /// </summary>
        private IDictionary<long, string> _costCentres;

        #endregion

        #region Private properties

        [ServiceDependency]
        public IEntityTranslatorService EntityTranslatorService { get; set; }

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
                // The view is created once through the WorkItem's SmartParts, so later reads
                // return the same instance and the values entered in it.
                if (this._view == null)
                {
                    this._view = this.WorkItem.SmartParts.AddNew<JournalReportParameterView>();
                }

                return this._view;
            }
        }

        /// <summary>
        /// Constructs the report.
        /// </summary>
        public override void ConstructReport(ReportContext context)
        {
            this._report = this.ConstructReport<JournalReport>(this.ReportInfo.ReportName);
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
            // Returns false when the view was never created or fails validation, and _criteria is
            // then left unchanged.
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
            this._data = this.AccountingService.FindTransactions(this._criteria, new PageInfo());
            // ToDictionary throws if two cost centres share a CostCenterID; the map is used later
            // to fill each entry's CostCentreName.
            this._costCentres = this.AccountingService.FindCostCentres(new CostCentreCriteria()).ToDictionary(cc => cc.CostCenterID, cc => cc.Name);
        }

        /// <summary>
        /// Displays the report.
        /// </summary>
        public override void DisplayReport(ReportContext context)
        {
            var journals = new List<Journal>();
            // These translated journals serve two purposes: their JournalAccounts resolve each
            // entry's account, and their names form the report title.
            foreach (var ag in this._data.Journals)
            {
                journals.Add(this.EntityTranslatorService.Translate<Journal>(ag));
            }

            // Maps journal ID to name for every journal FindJournals returns, not only the
            // journals in the result, so transactions from any journal can be named.
            var journalDictionary = this.AccountingService.FindJournals(null).Select(ja => this.EntityTranslatorService.Translate<Journal>(ja)).ToDictionary(jj => (long?)jj.JournalID, jj => jj.JournalName);

            var transactions = this._data.Transactions.Select(ag => new FormattedTransaction(this.EntityTranslatorService.Translate<LANBEREX.Infrastructure.Domain.Transaction>(ag)))
                                      .ToList();

            transactions.ForEach(tr =>
            {
                // The indexer throws KeyNotFoundException if a transaction's JournalID is missing
                // from journalDictionary.
                tr.JournalName = journalDictionary[tr.JournalID];
                tr.MatterNumbers = string.Empty;
            });

            transactions.SelectMany(tx => tx.JournalEntries).ForEach(je =>
                            {
                                // Takes the first JournalAccount across all loaded journals whose
                                // AccountID matches, or null if none does.
                                var account = journals.SelectMany(j => j.JournalAccounts).Where(ja => ja.AccountID == je.AccountID).FirstOrDefault()?.Account;
                                if (account == null)
                                {
                                    // A FindAccounts result is cached even when it is null, so
                                    // each unknown account ID triggers at most one service call
                                    // for this controller's lifetime.
                                    if (!deletedAccountsCache.ContainsKey(je.AccountID))
                                    {
                                        deletedAccountsCache[je.AccountID] = AccountingService.FindAccounts(new WebService.ServiceContracts.Accounting.DataTypes.AccountSearchCriteria() 
                                        {
                                            AccountIDs = new[] { je.AccountID }
                                        }).FirstOrDefault();
                                    }
                                    account = deletedAccountsCache[je.AccountID];
                                }
                                // When neither the journals nor FindAccounts yield an account, the
                                // entry's Account stays null.
                                je.Account = account == null ? null : new FormattedAccount(account);
                                if (je.CostCentreID != null)
                                {
                                    string ccName;
                                    // An unknown cost-centre ID leaves CostCentreName unset rather
                                    // than failing.
                                    if (this._costCentres.TryGetValue(je.CostCentreID.Value, out ccName))
                                    {
                                        je.CostCentreName = ccName;
                                    }
                                }
                            });

            var journalName = new List<string>();
            foreach(var j in journals)
            {
                journalName.Add(j.JournalName);
            }

            // The header joins the journal names, e.g. "Sales, Purchases", and takes the date
            // range from the criteria's two entry-date bounds.
            this._report.SetData(
                new JournalReportParameter { JournalName = string.Join(", ", journalName.ToArray()), FromDate = this._criteria.EntryDateBound1, ToDate = this._criteria.EntryDateBound2 },
                transactions);
            // Rendering must follow SetData so the document reflects the data just supplied.
            this._report.CreateDocument();
        }

        #endregion
        // cache the deleted account data 
        private Dictionary<long, Account> deletedAccountsCache = new Dictionary<long, Account>();
    }
}

/*
 * Drives a matter search view. When the view is ready, the presenter gives it an empty tracking
 * list of selected matters. FindMatters turns the UI search criteria into a service query and runs
 * it on a background thread. On completion it hands the translated page of account summaries back
 * to the view, or reports an error. OpenMatter delegates to a catalogued action that edits a
 * single matter.
 */
using System;
using System.Linq;
using AutoMapper;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.Infrastructure.Library;
using LANBEREX.Infrastructure.Library.Threading;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.BusinessCore.Views.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.WebService.ServiceContracts.DataTypes;

namespace LANBEREX.SmartClient.Accounting.Views
{
    public class OfficeToTrustViewPresenter : BaseAccountingPresenter<OfficeToTrustView>
    {
        /// <summary>
        /// Replaced with a new empty list on each OnViewReady and handed to the view through
        /// OnUpdateData.
        /// </summary>
        private ItemTrackingList<UIMatterAccountSummary> _selectedMatters;

        public override void OnViewReady()
        {
            base.OnViewReady();
            _selectedMatters = new ItemTrackingList<UIMatterAccountSummary>();
            View.OnUpdateData(_selectedMatters);
        }

        public void FindMatters(FormattedAccountingDivision division, UIMatterSearchCriteria criteria,
                                bool showZeroBalance, PageInfo pageInfo)
        {
            var servCriteria = criteria.GetServiceCriteria();
            servCriteria.DivisionID = division.DivisionID;
            // When zero balances are hidden, a filter keeps only matters whose office ledger
            // entries of the listed type sum to more than zero. Each entry is rounded to two
            // decimals and debits are negated, so a 100.00 credit and a 40.00 debit give 60.00 and
            // pass, while equal amounts give 0 and are dropped.
            if (!showZeroBalance)
            {
                servCriteria.Expression =
                    "AccountingMatters.FirstOrDefault().OfficeLedger.LedgerEntries." +
                    string.Format("Where(EntryType == {0} OR EntryType == {1}).", (int)LANBEREX.Accounting.Interface.Constants.LedgerEntryType.CreditFunds, (int)LANBEREX.Accounting.Interface.Constants.LedgerEntryType.CreditFunds) +
                    "Sum(Math.Round((IsDebit ? -1 : 1) * Amount, 2)) > 0";
            }

            // Written by the background delegate and read by the result handler. It stays null if
            // the service call throws, and the handler treats that as the error case.
            PagedList<MatterAccountSummary> results = null;
            ExecuteAsync(
                // Do in background thread
                (args) =>
                {
                    results = AccountingService.FindMatterAccountSummaries(servCriteria, new[] { SummaryAmountType.CreditFunds, SummaryAmountType.TrustBalance, SummaryAmountType.ClearedTrustBalance }, pageInfo, false);
                },
                // Result handling
                (args) =>
                {
                    // A null result means the background call never assigned it, so the error
                    // carried in args is shown to the user and logged.
                    if (results == null)
                    {
                        ShowStatusMessage("Error occurred while searching for matters.", args.Error, StatusMessageType.Error);
                        Log.Error(args.Error);
                    }
                    else
                    {
                        // Each service summary is translated to its UI form while the paging
                        // information is kept. The page is then wrapped in a tracking list for the
                        // view.
                        var matterAccounts = new ItemTrackingList<UIMatterAccountSummary>(PagedListBuilder.Build(results,
                                                                                                                 (ms) =>
                                                                                                                 EntityTranslatorService.Translate
                                                                                                                     <UIMatterAccountSummary>(ms)));
                        View.OnUpdateSearch(matterAccounts);
                    }
                },
                // Exception handling
                null);
        }

        public void OpenMatter(long matterID)
        {
            // Runs the catalogued edit-matter action in this work item, passing the view and the
            // matter ID.
            ActionCatalog.Execute("O:BusinessCore.EditMatter", WorkItem, View, matterID);
        }
    }
}

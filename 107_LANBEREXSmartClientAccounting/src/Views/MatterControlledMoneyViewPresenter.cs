/*
 * Shows one matter's controlled money ledgers and their transactions in a view, and opens dialogs
 * and printouts for them. OnMatterChanged stores the current matter, and
 * LoadControlledMoneyLedgers uses its MatterID to fetch the ledger list. LoadTransactions
 * remembers a ledger and a date range, so ReloadTransactions can run the same query again and work
 * out running balances. The account and transaction dialogs each open in a new child WorkItem that
 * subscribes this presenter to a change topic, and each commit reloads the ledger list. A small
 * data contract holds the two grid layouts as bytes.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.Accounting.Interface.DataTypes;
using LANBEREX.Accounting.Interface.EventArgs;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.Infrastructure.Interface.Configuration;
using LANBEREX.Infrastructure.Interface.EventArgs;
using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.Infrastructure.Library;
using LANBEREX.Infrastructure.Library.DataTypes;
using LANBEREX.Infrastructure.Library.Threading;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.Accounting.Reports;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Interface.Services;
using LANBEREX.SmartClient.Infrastructure.Library.UI;
using LANBEREX.WebService.ServiceContracts;
using LANBEREX.WebService.ServiceContracts.DataTypes;

using SelbeRa.Accounting.Resources;
using SelbeRa.SmartClient.Accounting.Interface.BusinessEntities;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.CompositeUI.WinForms;

namespace LANBEREX.SmartClient.Accounting.Views
{
    /// <summary>
    /// Holds the loaded ledgers, the current transaction query and its results as fields, and the
    /// view reads them through UpdateData.
    /// </summary>
    public class MatterControlledMoneyViewPresenter : BaseAccountingPresenter<IMatterControlledMoneyView>
    {
        /// <summary>
        /// Set only by OnMatterChanged. CreateAccount and LoadControlledMoneyLedgers read its
        /// MatterID, so that event has to arrive before either is called.
        /// </summary>
        FormattedAccountingMatter accountingMatter;
        ItemTrackingList<FormattedControlledMoneyLedger> controlledMoneyLedgers;
        ItemTrackingList<FormattedLedgerEntry> ledgerEntries;
        /// <summary>
        /// These three fields are written together by LoadTransactions. ReloadTransactions and a
        /// successful reversal reuse them to repeat the same ledger and date query.
        /// </summary>
        FormattedControlledMoneyLedger selectedLedger;
        DateTime? minEntryDate;
        DateTime? maxEntryDate;
        /// <summary>
        /// Opening balance returned by the last transaction query. It is the starting value for
        /// CalculateRunningBalance.
        /// </summary>
        decimal _openingBalance;

        [ServiceDependency]
        public IStorageService StorageService { get; set; }

        protected override void OnViewSet()
        {
            base.OnViewSet();
            IList<UILabel> labels = null;
            // Each service Label is wrapped as a UILabel by the lambda, and the view gets them
            // with the account status values for its lookups.
            labels = new DecoratedItemTrackingList<Label, UILabel>(buildList(), entity => new UILabel(entity));
            View.UpdateLookUp(EnumUtils.ToBindingList<AccountStatusType, AccountStatusTypeInfo>(), labels);
        }

        List<Label> buildList()
        {
            // Asks only for enabled labels of the Transaction type.
            return AccountingService.FindLabels(new LabelCriteria { Type = (short)LANBEREX.Accounting.Interface.Constants.LabelType.Transaction, ShowEnabledOnly = true })
                .ToList();
        }

        [EventSubscription("Accounting.MatterEditAccountingMatterChanged")]
        public void OnMatterChanged(object sender, EventArgs<FormattedAccountingMatter> e)
        {
            accountingMatter = e.Data;
        }

        /// <summary>
        /// Walks the loaded entries by calendar day, with ties broken by CreatedOn, and subtracts
        /// each Balance from the running total, treating null as zero. For example, an opening
        /// balance of 100 and balances of 30 and then -20 give running balances of 70 and then 90.
        /// The sort affects only this calculation, not the list order.
        /// </summary>
        public void CalculateRunningBalance()
        {
            if (ledgerEntries == null) return;

            var balance = _openingBalance;
            foreach (FormattedLedgerEntry ledgerEntry in ledgerEntries.OrderBy(le => le.EntryDate.Date).ThenBy(le => le.CreatedOn))
            {
                balance -= ledgerEntry.Balance.GetValueOrDefault();
                ledgerEntry.RunningBalance = balance;
            }
        }

        public void CreateAccount(bool useExisting)
        {
            // The child WorkItem hangs off the root. Subscribing on that item sends its
            // ledger-changed events to OnControlledMoneyLedgerCommitted on the UI thread.
            WorkItem item = WorkItem.RootWorkItem.WorkItems.AddNew<WorkItem>();
            item.EventTopics["event://LANBEREX.Accounting/ControlledMoneyLedgerChanged"].AddSubscription(
                this, "OnControlledMoneyLedgerCommitted", item, ThreadOption.UserInterface);
            var view = item.SmartParts.AddNew<ControlledMoneyAccountEditView>();
            view.CreateAccount(accountingMatter.MatterID, useExisting);
            // The icon is built from a bitmap handle and is disposed once Show has returned.
            var largeIcon = Icon.FromHandle(IconResources.ControlledMoney_16.GetHicon());
            item.Workspaces["MainWorkspace"].Show(view, new RibbonWindowSmartPartInfo
            {
                Title = UIResources.ControlledMoniesNewAccount,
                Modal = true,
                Icon = largeIcon
            });
            largeIcon.Dispose();
        }

        /// <summary>
        /// Ignores what the event carries and reloads the whole ledger list.
        /// </summary>
        public void OnControlledMoneyLedgerCommitted(object sender, ChangedEventArgs<ControlledMoneyLedgerAggregate> e)
        {
            LoadControlledMoneyLedgers();
        }

        public void RecordTransaction(FormattedControlledMoneyLedger ledger)
        {
            var ledgerId = ledger.ControlledMoneyLedgerID;
            WorkItem item = WorkItem.RootWorkItem.WorkItems.AddNew<WorkItem>();
            item.EventTopics["event://LANBEREX.Accounting/ControlledMoneyTransactionChanged"].AddSubscription(
                this, "OnControlledMoneyTransactionCommitted", item, ThreadOption.UserInterface);
            // Same child-WorkItem setup as CreateAccount, but here the dialog is not marked modal.
            // CreateTransaction and Run are called after the window is shown.
            var view = item.SmartParts.AddNew<ControlledMoneyTransactionView>();
            var largeIcon = Icon.FromHandle(IconResources.ControlledMoney_16.GetHicon());
            item.Workspaces["MainWorkspace"].Show(view, new RibbonWindowSmartPartInfo
            {
                Title = UIResources.ControlledMoniesNewTransaction,
                Icon = largeIcon
            });
            view.CreateTransaction(ledgerId);
            item.Run();
            largeIcon.Dispose();
        }

        public void OnControlledMoneyTransactionCommitted(object sender, LedgerEntryCommittedEventArgs e)
        {
            LoadControlledMoneyLedgers();
        }

        public void LoadControlledMoneyLedgers()
        {
            ExecuteAsync(args =>
                             {
                                 // The first delegate translates each service aggregate into a
                                 // formatted ledger and then copies CurrentBalance across from the
                                 // aggregate. The second delegate gives the finished list to the
                                 // view.
                                 controlledMoneyLedgers = new ItemTrackingList<FormattedControlledMoneyLedger>(AccountingService.FindControlledMoneyLedgers(accountingMatter.MatterID)
                                     .Select(ag => new FormattedControlledMoneyLedger(EntityTranslatorService.Translate<ControlledMoneyLedger>(ag))
                                     {
                                         CurrentBalance = ag.CurrentBalance
                                     }).ToList());

                             }, args =>
                                    {
                                        View.UpdateData(controlledMoneyLedgers);
                                    });
        }

        public void ReverseTransaction(long transactionId)
        {
            // The reversal itself is run through the action catalog against the parent WorkItem.
            // On success, this presenter fires the transaction-changed topic in its own WorkItem
            // scope and reloads the current ledger's transactions.
            ActionCatalog.Execute("O:Accounting.ReverseTransaction", WorkItem.Parent,
                this, new ReverseTransactionActionTarget
                          {
                              TransactionID = transactionId,
                              OnSucceeded = transactionID =>
                                                {
                                                    WorkItem.EventTopics["event://LANBEREX.Accounting/ControlledMoneyTransactionChanged"].Fire(
                                                        this, LedgerEntryCommittedEventArgs.Empty, WorkItem, PublicationScope.WorkItem);
                                                    ReloadTransactions();
                                                }
                          });
        }

        public void LoadTransactions(FormattedControlledMoneyLedger selectedLedger, DateTime? minEntryDate, DateTime? maxEntryDate)
        {
            this.selectedLedger = selectedLedger;
            this.minEntryDate = minEntryDate;
            this.maxEntryDate = maxEntryDate;
            ReloadTransactions();
        }

        public void ReloadTransactions()
        {
            // Nothing to reload until LoadTransactions has picked a ledger.
            if (selectedLedger == null) return;
            ControlledMoneyLedgerTransactionsAggregate aggregate = null;
            ExecuteAsync(args =>
                             {
                                 aggregate = AccountingService.FindControlledMoneyTransactions(selectedLedger.ControlledMoneyLedgerID, minEntryDate, maxEntryDate);
                                 // Each entry is given its label IDs joined with commas, for
                                 // example labels 3 and 7 become "3,7".
                                 ledgerEntries = new ItemTrackingList<FormattedLedgerEntry>(aggregate.Transactions.Select(ag =>
                                 new FormattedLedgerEntry(EntityTranslatorService.Translate<LedgerEntry>(ag), string.Join(",", ag.TransactionLabels.Select(l => l.LabelID.ToString())))).ToList());
                                 // Points each aggregate's LedgerEntry.Transaction at the
                                 // Transaction in the same aggregate.
                                 aggregate.Transactions.ForEach(tx => tx.LedgerEntry.Transaction = tx.Transaction);
                                 _openingBalance = aggregate.OpeningBalance;

                             }, args =>
                             {
                                 // Running balances are filled in before the view is updated, so
                                 // the grid receives final values.
                                 CalculateRunningBalance();
                                 View.UpdateData(selectedLedger, ledgerEntries);
                             });
        }

        public void Reload()
        {
            LoadControlledMoneyLedgers();
        }

        /// <summary>
        /// Same dialog setup as CreateAccount, but it loads an existing ledger by ID and uses a tab
        /// page without an icon.
        /// </summary>
        public void EditAccount(FormattedControlledMoneyLedger selectedLedger)
        {
            WorkItem item = WorkItem.RootWorkItem.WorkItems.AddNew<WorkItem>();
            item.EventTopics["event://LANBEREX.Accounting/ControlledMoneyLedgerChanged"].AddSubscription(
                this, "OnControlledMoneyLedgerCommitted", item, ThreadOption.UserInterface);
            var view = item.SmartParts.AddNew<ControlledMoneyAccountEditView>();
            view.EditAccount(selectedLedger.ControlledMoneyLedgerID);
            item.Workspaces["MainWorkspace"].Show(view, new RibbonTabPageSmartPartInfo()
            {
                Title = UIResources.ControlledMoniesEditAccount,
                Modal = true
            });
        }

        public void PrintTransactionNote(FormattedLedgerEntry entry)
        {
            // Prints the record for the transaction that the entry's journal entry belongs to.
            ActionCatalog.Execute("O:Accounting.PrintControlledMoneyTransactionRecord", WorkItem, this, new PrintTransactionDocumentTarget { TransactionIDs = new long[] { entry.JournalEntry.TransactionID } });
        }

        /// <summary>
        /// Builds and previews a statement, calling the services directly rather than through
        /// ExecuteAsync. A null dateRange makes both period bounds null.
        /// </summary>
        public void PrintLedger(FormattedControlledMoneyLedger selectedLedger, Range<DateTime>? dateRange)
        {
            ReportContext registryState = new ReportContext();
            // DivisionID is added to the report context only when the matter is loaded. The
            // ClientID distribution argument is likewise left out when the matter is not loaded.
            if (selectedLedger.AccountingMatter.Matter != null)
            {
                registryState.State["DivisionID"] = selectedLedger.AccountingMatter.Matter.DivisionID;
            }
            var report = ReportRegistryService.CreateReport<ControlledMoneyLedgerReport>("Controlled Money Ledger", registryState);
            // The ledger is fetched again so that DateOpened and InitialInvestment, which the
            // report needs, can be copied from the aggregate.
            var aggregate = AccountingService.GetControlledMoneyLedger(selectedLedger.ControlledMoneyLedgerID);

            var ledger = new FormattedControlledMoneyLedger(EntityTranslatorService.Translate<ControlledMoneyLedger>(aggregate))
            {
                DateOpened = aggregate.DateOpened,
                InitialInvestment = aggregate.InitialInvestment
            };

            var transactions = AccountingService.FindControlledMoneyTransactions(selectedLedger.ControlledMoneyLedgerID, dateRange == null ? null : dateRange.Value.Min, dateRange == null ? null : dateRange.Value.Max);
            // Same Transaction backfill as in ReloadTransactions, done before the aggregates are
            // translated.
            transactions.Transactions.ForEach(tx => tx.LedgerEntry.Transaction = tx.Transaction);

            // Flattens every ledger entry of every transaction into one list sorted by EntryDate.
            // No running balance is computed here; the report gets the opening balance instead.
            var ledgerEntries = transactions.Transactions.SelectMany(ag => EntityTranslatorService.Translate<Transaction>(ag).LedgerEntries.Select(le => new FormattedLedgerEntry(le))).OrderBy(le => le.EntryDate).ToList();

            report.SetData(new ControlledMoneyLedgerReportData
            {
                Ledger = ledger,
                LedgerEntries = ledgerEntries,
                PeriodStart = dateRange == null ? null : dateRange.Value.Min,
                PeriodEnd = dateRange == null ? null : dateRange.Value.Max,
                OpeningBalance = transactions.OpeningBalance
            });
            GenericDistributableItem distributionRequest = new GenericDistributableItem
            {
                Distributable = report,
                DistributionArgs =
                {
                    {
                        "LANBEREX.SmartClient.Infrastructure.Module.Constants.DistributionItemArgKey.DistributableTitle",
                        String.Format("{0}-{1}-{2:yyyy-MM-dd}[{3}({4})]", selectedLedger.MatterNumber, UIResources.ControlledMoniesStatement, DateTime.Today,
                            selectedLedger.Account.AccountName, selectedLedger.Account.BankAccountNumber)
                    },
                    {"LANBEREX.SmartClient.Infrastructure.Module.Constants.DistributionItemArgKey.MatterID", selectedLedger.AccountingMatter.MatterID},
                    {"LANBEREX.SmartClient.Infrastructure.Module.Constants.DistributionItemArgKey.ShowNotification", true},
                    {
                        "LANBEREX.SmartClient.Infrastructure.Module.Constants.DistributionItemArgKey.DistributableItemType",
                        "LANBEREX.Accounting.Interface.Constants.DistributionItemTypes.ControlledMoneyStatement"
                    },
                    {
                        "LANBEREX.SmartClient.Infrastructure.Module.Constants.DistributionItemArgKey.DistributableItemTypeName",
                        "Statement"
                    },
                    {"LANBEREX.SmartClient.Infrastructure.Module.Constants.DistributionItemArgKey.Function", SMTPConfig.Functions.ControlledMoney},
                },
            };
            // ClientID is added to the distribution arguments only when the matter is loaded,
            // following the same rule as DivisionID above.
            if (selectedLedger.AccountingMatter.Matter != null)
                distributionRequest.DistributionArgs["LANBEREX.SmartClient.Infrastructure.Module.Constants.DistributionItemArgKey.ClientID"] = selectedLedger.AccountingMatter.Matter.ClientID;
            PrintingService.ShowPrintPreview(UIResources.ControlledMoniesLedger, distributionRequest);
        }

        public void UpdateTransactionLabel(FormattedLedgerEntry entry, long[] labelIDs)
        {
            AccountingService.UpdateTransactionLabels(entry.Transaction.TransactionID, labelIDs);
        }

        /// <summary>
        /// Returns without doing anything if the remote file does not exist. Otherwise it downloads
        /// the whole file into memory, writes it to a new temp folder and opens it.
        /// </summary>
        public void OpenAttachment(Uri remoteFilePath)
        {
            if (!StorageService.Exists(remoteFilePath))
                return;

            var fileInfo = StorageService.Download(new TransferRequest()
            {
                Location = remoteFilePath
            });

            // A GUID-named subfolder keeps files with the same name from different downloads from
            // overwriting each other.
            var folderPath = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(folderPath);
            var filePath = Path.Combine(folderPath, fileInfo.FileName);
            try
            {
                File.WriteAllBytes(filePath, fileInfo.Data);
            }
            catch (PathTooLongException)
            {
                // If the full path is too long, the file is written again under a short fixed name
                // that keeps the original extension.
                filePath = Path.Combine(folderPath, "attatchment" + Path.GetExtension(fileInfo.FileName));
                File.WriteAllBytes(filePath, fileInfo.Data);
            }

            // Opens the written file with the shell's default program for its extension.
            if (File.Exists(filePath))
                System.Diagnostics.Process.Start(filePath);
        }

    }

    /// <summary>
    /// Stores the layouts of the account grid and the ledger grid as raw bytes, serialized through
    /// the data contract members.
    /// </summary>
    [DataContract]
    internal class MatterControlledMoneyViewConfig : BaseConfig
    {
        [DataMember]
        public byte[] AccountViewLayout { get; set; }
        [DataMember]
        public byte[] LedgerViewLayout { get; set; }
    }
}

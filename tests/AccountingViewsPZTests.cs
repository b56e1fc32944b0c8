using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.Accounting.Interface.DataTypes;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Domain.DataTypes;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.Accounting.Views;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.WebService.ServiceContracts;
using LANBEREX.WebService.ServiceContracts.DataTypes;
using LANBEREX.Infrastructure.Library;
using LANBEREX.WebService.ServiceContracts.BusinessCore.DataTypes;
using LANBEREX.WebService.ServiceContracts.Accounting.DataTypes;
using LANBEREX.SmartClient.Infrastructure.Interface.Services;
using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.SmartClient.Accounting.Controllers;
using Microsoft.Practices.CompositeUI;
using Xunit;

namespace Program.Tests
{
    // 107 (the accounting module's views P to Z): the rules their presenters and entries apply.
    public class AccountingViewsPZTests
    {
        class Answering<T> : RealProxy
        {
            readonly Func<string, object[], object> answer;

            public Answering(Func<string, object[], object> answer) : base(typeof(T))
            {
                this.answer = answer;
            }

            public override IMessage Invoke(IMessage msg)
            {
                var call = (IMethodCallMessage)msg;
                return new ReturnMessage(answer(call.MethodName, call.InArgs), null, 0, call.LogicalCallContext, call);
            }
        }

        static FormattedTransaction TrustReceipt(long matterId, decimal amount)
        {
            var ledger = new Ledger();
            ledger.TrustAccountingMatters.Add(new AccountingMatter { MatterID = matterId, Matter = new Matter { MatterID = matterId } });
            var transaction = new Transaction
            {
                TransactionType = (short)TransactionType.Receipt,
                Journal = new Journal { JournalType = (short)JournalType.Trust },
            };
            transaction.LedgerEntries.Add(new LedgerEntry { IsDebit = false, Amount = amount, Ledger = ledger });
            return new FormattedTransaction(transaction);
        }

        static string[] ValidateReversal(FormattedTransaction transaction, decimal trustBalance)
        {
            // Presenters stand in a work item, as the program makes them: every presenter's async
            // task reports its status to the work item of the first presenter made in the process.
            var presenter = new TransactionViewPresenter { WorkItem = new WorkItem() };
            presenter.AccountingService = (IAccountingService)new Answering<IAccountingService>((name, args) =>
            {
                Assert.Equal("FindMatterAccountSummaries", name);
                var summary = new MatterAccountSummary { MatterID = 7, Matter = new MatterReportAggregate { MatterNumber = "M-7" } };
                summary.SummaryAmounts[SummaryAmountType.TrustBalance] = new Amount(trustBalance);
                summary.SummaryAmounts[SummaryAmountType.OfficeBalance] = new Amount(0m);
                return new PagedList<MatterAccountSummary>(new[] { summary }, 1, 0, int.MaxValue);
            }).GetTransparentProxy();
            return presenter.ValidateReversal(transaction);
        }

        [Fact]
        public void TransactionReversal_TrustReceiptMayNotLeaveTheMatterInDebit()
        {
            // Reversing a receipt of 500 into a matter that holds only 300 in trust puts it 200 in debit.
            var messages = ValidateReversal(TrustReceipt(7, 500m), -300m);
            Assert.Equal(new[] { "Reversing this receipt would leave matter M-7 in debit." }, messages);

            // With 800 held the reversal leaves it in credit: nothing to report.
            Assert.Empty(ValidateReversal(TrustReceipt(7, 500m), -800m));
        }

        [Fact]
        public void TrustToOfficeTarget_KeepsOnlyTheThreeTargetTypes()
        {
            var target = new UITrustToOfficeTarget();
            Assert.Equal(AllocationTargetTypes.MatterDisbursement, target.TargetType);

            target.TargetType = AllocationTargetTypes.Invoice;
            target.TargetType = AllocationTargetTypes.Purchase;
            Assert.Equal(AllocationTargetTypes.Invoice, target.TargetType);
        }

        static void SetField(object target, Type declaring, string name, object value)
        {
            declaring.GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(target, value);
        }

        static FormattedJournalEntry Entry(bool isDebit, decimal amount, DateTime date, bool reconciled = false)
        {
            var entry = new JournalEntry { IsDebit = isDebit, Amount = amount, Transaction = new Transaction { TransactionDate = date } };
            return new FormattedJournalEntry(entry) { IsReconciled = reconciled };
        }

        [Fact]
        public void Reconciliation_OutOfBalanceTotals()
        {
            var reconcileDate = new DateTime(2024, 3, 31);
            var presenter = new ReconcileActionViewPresenter { WorkItem = new WorkItem() };
            decimal[] shown = null;
            SetField(presenter, typeof(Presenter<IReconcileActionView>), "view", new Answering<IReconcileActionView>((name, args) =>
            {
                if (name == "UpdateCalculations")
                    shown = args.Cast<decimal>().ToArray();
                return null;
            }).GetTransparentProxy());
            var type = typeof(ReconcileActionViewPresenter);
            SetField(presenter, type, "reconcileDate", reconcileDate);
            SetField(presenter, type, "_reconciliationAggregate", new ReconciliationAggregate());
            SetField(presenter, type, "_reconciliation", new FormattedReconciliation(new Reconciliation { BankBalance = 1000m, BookBalance = 1250m }));
            // An unticked debit of 200 by the date is an uncleared deposit, an unticked credit of 50
            // after it an outstanding cheque; the ticked entry counts for nothing.
            SetField(presenter, type, "_journalEntries", new BindingList<FormattedJournalEntry>
            {
                Entry(true, 200m, reconcileDate.AddHours(15)),
                Entry(false, 50m, reconcileDate.AddDays(2)),
                Entry(false, 999m, reconcileDate, reconciled: true),
            });
            SetField(presenter, type, "_adjustmentEntries", new BindingList<UIReconciliationAdjustment>());
            SetField(presenter, type, "_unmatcheds", new List<BankFeedTransactionData>());

            // Statement 1000 + 200 uncleared + 50 outstanding = 1250, the book balance.
            Assert.Equal(0m, presenter.CalculateOutOfBalance());
            Assert.Equal(new[] { 1250m, 0m, 0m }, shown);

            // A debit adjustment of 30 and an unmatched feed payment of 10 put it 40 out.
            var adjustments = new BindingList<UIReconciliationAdjustment>
            {
                new UIReconciliationAdjustment(new ReconciliationAdjustment { AdjustmentType = ReconciliationAdjustmentType.Unallocated, IsDebit = true, Amount = 30m }, new Microsoft.Practices.CompositeUI.WorkItem()),
            };
            SetField(presenter, type, "_adjustmentEntries", adjustments);
            SetField(presenter, type, "_unmatcheds", new List<BankFeedTransactionData> { new BankFeedTransactionData { Type = TransactionType.Payment, Amount = 10m } });
            Assert.Equal(-40m, presenter.CalculateOutOfBalance());
            Assert.Equal(new[] { 1220m, -40m, 10m }, shown);
        }

        static T Proxy<T>(Func<string, object[], object> answer)
        {
            return (T)new Answering<T>(answer).GetTransparentProxy();
        }

        [Fact]
        public void PreBillTask_FindsTheMattersItsCriteriaAskFor()
        {
            MatterAccountingCriteria asked = null;
            var presenter = new PrintPreBillViewPresenter { WorkItem = new WorkItem() };
            presenter.AccountingService = Proxy<IAccountingService>((name, args) =>
            {
                var page = (PageInfo)args[3];
                asked = (MatterAccountingCriteria)args[1];
                var summaries = page.PageIndex == 0
                    ? new[] { new MatterAccountSummary { MatterID = 1 }, new MatterAccountSummary { MatterID = 2 } }
                    : new MatterAccountSummary[0];
                return new PagedList<MatterAccountSummary>(summaries, 2, page.PageIndex, page.PageSize);
            });
            // The business core knows matter 1 only.
            presenter.BusinessCoreService = Proxy<IBusinessCoreService>((name, args) => new MatterPagedList
            {
                Results = new PagedList<MatterSimpleAggregate>(new[] { new MatterSimpleAggregate() }, 1, 0, int.MaxValue)
            });
            presenter.EntityTranslatorService = Proxy<IEntityTranslatorService>((name, args) => new Matter { MatterID = 1, MatterNumber = "M-1", Client = new Client() });

            var criteria = SerializationUtils.GetString(new PrintPreBillFilterCriteria { MinWip = 500m, StartDate = new DateTime(2024, 1, 1) });
            var found = ((IBatchReportTaskPresenter)presenter).FindItems(criteria).Cast<UIMatterAccountSummary>().ToList();

            Assert.Equal(new long[] { 1 }, found.Select(m => m.MatterID).ToArray());
            Assert.Equal(500m, asked.MinWip);
            Assert.Equal(new DateTime(2024, 1, 1), asked.BillingPeriodStart);
        }
        [Fact]
        public void TrustLedgerTask_PrintsEachMatterForItsOwnPeriodWithoutAScreen()
        {
            LedgerEntryCriteria asked = null;
            // as the scheduled report registry makes it: no view, no search run
            var presenter = new PrintTrustLedgerViewPresenter { WorkItem = new WorkItem() };
            presenter.AccountingService = Proxy<IAccountingService>((name, args) =>
            {
                if (name == "FindLedgerEntries")
                {
                    asked = (LedgerEntryCriteria)args[0];
                    return new LedgerEntriesAggregate { Matter = new MatterSimpleAggregate(), LedgerSummary = new LedgerSummary(new Ledger(), 0m, 0m, 0m, 0m, null), LedgerEntries = new LedgerEntrySimpleAggregate[0] };
                }
                var page = (PageInfo)args[3];
                return new PagedList<MatterAccountSummary>(page.PageIndex == 0 ? new[] { new MatterAccountSummary { MatterID = 1 } } : new MatterAccountSummary[0], 1, page.PageIndex, page.PageSize);
            });
            presenter.BusinessCoreService = Proxy<IBusinessCoreService>((name, args) => new MatterPagedList
            {
                Results = new PagedList<MatterSimpleAggregate>(new[] { new MatterSimpleAggregate() }, 1, 0, int.MaxValue)
            });
            presenter.EntityTranslatorService = Proxy<IEntityTranslatorService>((name, args) => new Matter { MatterID = 1, MatterNumber = "M-1", Client = new Client() });
            presenter.ReportRegistryService = Proxy<IReportRegistryService>((name, args) => new LANBEREX.SmartClient.Accounting.Reports.TrustLedgerStatement());

            var criteria = SerializationUtils.GetString(new PrintTrustLedgerFilterCriteria
            {
                StatementPeriod = new LANBEREX.Infrastructure.Library.DataTypes.Range<DateTime?>(new DateTime(2024, 1, 1), new DateTime(2024, 6, 30)),
                BalanceAsAt = new DateTime(2024, 6, 30),
            });
            var task = (IBatchReportTaskPresenter)presenter;
            var item = task.FindItems(criteria).Single();
            task.Process(item);

            Assert.NotNull(item.Distributable);
            Assert.Equal(new DateTime(2024, 1, 1), asked.EntryDateBound1);
            Assert.Equal(new DateTime(2024, 6, 30), asked.EntryDateBound2);
        }

        [Fact]
        public void TrustAudit_AuditsTheNewestReconciliationOfTheTrustBankAccountForItsMonth()
        {
            var bank = new Account { AccountID = 11, AccountName = "Trust Bank" };
            var journal = new Journal { JournalID = 3, JournalName = "Trust", JournalType = (short)JournalType.Trust };
            var trust = new JournalAggregate
            {
                Journal = journal,
                OfficeAccountingDivisions = new AccountingDivision[0],
                TrustAccountingDivisions = new AccountingDivision[0],
                JournalAccounts = new List<JournalAccountAggregate>
                {
                    new JournalAccountAggregate { JournalAccount = new JournalAccount { AccountType = (short)AccountType.Cash }, Account = bank, Budgets = new List<AccountBudget>() },
                },
            };
            ReconciliationCriteria reconciliationsOf = null;
            long? detailsOf = null;
            LANBEREX.WebService.ServiceContracts.DataTypes.Accounting.Reports.CashbookReportCriteria cashbook = null;
            string sequence = null;
            var translators = new LANBEREX.Infrastructure.Library.Services.EntityTranslatorService();
            translators.RegisterEntityTranslator(new LANBEREX.Accounting.Library.EntityTranslators.JournalTranslator());
            translators.RegisterEntityTranslator((IEntityTranslator)Activator.CreateInstance(typeof(TrustAuditReportController).Assembly.GetType("LANBEREX.SmartClient.Accounting.EntityTranslators.FormattedReconciliationAggregateTranslator"), true));
            var workItem = new WorkItem();
            workItem.Services.Add<IEntityTranslatorService>(translators);
            workItem.Services.Add<IAccountingService>(Proxy<IAccountingService>((name, args) =>
            {
                switch (name)
                {
                    case "FindJournals":
                        Assert.Equal(JournalType.Trust, args[0]);
                        return new[] { trust };
                    case "FindReconciliations":
                        reconciliationsOf = (ReconciliationCriteria)args[0];
                        return new[]
                        {
                            new Reconciliation { ReconciliationID = 1, ReconciliationDate = new DateTime(2024, 2, 29) },
                            new Reconciliation { ReconciliationID = 2, ReconciliationDate = new DateTime(2024, 3, 31) },
                        };
                    case "GetReconciliationDetails":
                        detailsOf = (long)args[0];
                        return new ReconciliationAggregate
                        {
                            Account = bank,
                            Reconciliation = new Reconciliation { ReconciliationID = 2, JournalID = 3, AccountID = 11, ReconciliationDate = new DateTime(2024, 3, 31) },
                            ReconciledEntries = new JournalEntrySimpleAggregate[0],
                            UnreconciledEntries = new JournalEntrySimpleAggregate[0],
                            AdjustmentEntries = new AdjustmentEntryData[0],
                        };
                    case "GetCashbookReport":
                        cashbook = (LANBEREX.WebService.ServiceContracts.DataTypes.Accounting.Reports.CashbookReportCriteria)args[0];
                        return null;
                    case "FindAccountingDivisions":
                        return new AccountingDivisionAggregate[0];
                }
                return null;
            }));
            workItem.Services.Add<IBusinessCoreService>(Proxy<IBusinessCoreService>((name, args) =>
            {
                if (name != "PeekNextNumber")
                    return null;
                sequence = (string)args[0];
                return "12";
            }));
            workItem.Services.Add<IActionCatalogService>(Proxy<IActionCatalogService>((name, args) => null));
            workItem.Services.Add<IPrintingService>(Proxy<IPrintingService>((name, args) => null));
            workItem.Services.Add<IReportRegistryService>(Proxy<IReportRegistryService>((name, args) => null));
            var controller = workItem.Items.AddNew<TrustAuditReportController>();
            var view = (System.Windows.Forms.Control)controller.ParameterView;
            view.CreateControl();
            // The newest reconciliation of the journal's cash account is chosen; the audit runs from
            // the day after a month before it to its date, from the page the journal's sequence holds.
            controller.PrepareCriteria(new LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities.ReportContext());
            controller.Execute(new LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities.ReportContext(), System.Threading.CancellationToken.None);

            Assert.Equal(11L, reconciliationsOf.AccountID);
            Assert.Equal("sequence://TrustAuditReportStartPage/Journal[3]", sequence);
            Assert.Equal(2L, detailsOf);
            Assert.Equal(new DateTime(2024, 3, 1), cashbook.MinDate);
            Assert.Equal(new DateTime(2024, 3, 31), cashbook.MaxDate);
            Assert.Equal(11L, cashbook.AccountID);
            view.Dispose();
        }

        /// <summary>A trust journal with one bank (cash) account, 11, as the accounting service gives it.</summary>
        static JournalAggregate TrustJournal()
        {
            return new JournalAggregate
            {
                Journal = new Journal { JournalID = 3, JournalName = "Trust", JournalType = (short)JournalType.Trust },
                OfficeAccountingDivisions = new AccountingDivision[0],
                TrustAccountingDivisions = new AccountingDivision[0],
                JournalAccounts = new List<JournalAccountAggregate>
                {
                    new JournalAccountAggregate { JournalAccount = new JournalAccount { AccountType = (short)AccountType.Cash }, Account = new Account { AccountID = 11, AccountName = "Trust Bank" }, Budgets = new List<AccountBudget>() },
                },
            };
        }

        /// <summary>A work item with the services the accounting views ask for, the accounting service answering as given.</summary>
        static WorkItem AccountingWorkItem(Func<string, object[], object> accounting)
        {
            var translators = new LANBEREX.Infrastructure.Library.Services.EntityTranslatorService();
            translators.RegisterEntityTranslator(new LANBEREX.Accounting.Library.EntityTranslators.JournalTranslator());
            var workItem = new WorkItem();
            workItem.Services.Add<IEntityTranslatorService>(translators);
            workItem.Services.Add<IAccountingService>(Proxy<IAccountingService>(accounting));
            workItem.Services.Add<IBusinessCoreService>(Proxy<IBusinessCoreService>((name, args) => name == "FindNumberSequencesByName" ? new NumberSequence[0] : null));
            workItem.Services.Add<LANBEREX.SmartClient.Accounting.Interface.Services.IAccountingClientService>(Proxy<LANBEREX.SmartClient.Accounting.Interface.Services.IAccountingClientService>((name, args) => name == "GetAccountingConfig" ? new LANBEREX.Accounting.Interface.Configuration.AccountingConfig() : null));
            workItem.Services.Add<IActionCatalogService>(Proxy<IActionCatalogService>((name, args) => null));
            workItem.Services.Add<IReportRegistryService>(Proxy<IReportRegistryService>((name, args) => null));
            workItem.Services.Add<IPrintingService>(Proxy<IPrintingService>((name, args) => null));
            workItem.Services.Add<LANBEREX.SmartClient.BusinessCore.Interface.Services.IBusinessCoreClientService>(Proxy<LANBEREX.SmartClient.BusinessCore.Interface.Services.IBusinessCoreClientService>((name, args) => null));
            workItem.Services.Add<IxmeVex.Infrastructure.Interface.Services.IJobSchedulerService>(Proxy<IxmeVex.Infrastructure.Interface.Services.IJobSchedulerService>((name, args) => null));
            workItem.Services.Add<IConfigurationService>(Proxy<IConfigurationService>((name, args) => null));
            workItem.Services.Add<IMessageBoxService>(Proxy<IMessageBoxService>((name, args) => null));
            workItem.Services.Add<ISmartClientService>(Proxy<ISmartClientService>((name, args) => null));
            return workItem;
        }

        [Fact]
        public void PreparePayments_SearchTheChequesOfTheFirstTrustBankAccount()
        {
            object journalsOf = null;
            var searched = new List<PaymentSearchCriteria>();
            var workItem = AccountingWorkItem((name, args) =>
            {
                switch (name)
                {
                    case "FindJournals":
                        journalsOf = args[0];
                        return new[] { TrustJournal() };
                    case "FindPayments":
                        searched.Add((PaymentSearchCriteria)args[0]);
                        return new PaymentAggregate[0];
                }
                return null;
            });
            var view = workItem.SmartParts.AddNew<PreparePaymentView>();

            view.LoadData(JournalType.Trust);

            Assert.Equal(JournalType.Trust, journalsOf);
            // The first page, cheques, searches the journal's bank account as soon as it is shown.
            Assert.Equal(PaymentMethodType.ChequePayment, searched.Single().PaymentMethodType);
            Assert.Equal(11L, searched.Single().AccountID);
        }
    }
}

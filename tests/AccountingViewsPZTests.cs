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
            var presenter = new TransactionViewPresenter();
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
            var presenter = new ReconcileActionViewPresenter();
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
            var presenter = new PrintPreBillViewPresenter();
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
    }
}

using System;
using System.Linq;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.Accounting.Interface.DataTypes;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Domain.DataTypes;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.Accounting.Views;
using LANBEREX.WebService.ServiceContracts;
using LANBEREX.WebService.ServiceContracts.DataTypes;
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
    }
}

using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Threading;
using LANBEREX.Accounting.Interface.Configuration;
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.Accounting.Interface.DataTypes.Dashboard;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.SmartClient.Accounting;
using LANBEREX.SmartClient.Accounting.Controllers;
using LANBEREX.SmartClient.Accounting.Dashboards;
using LANBEREX.SmartClient.Accounting.Interface.Services;
using LANBEREX.SmartClient.Accounting.Reports;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.WebService.ServiceContracts;
using LANBEREX.WebService.ServiceContracts.DataTypes;
using Microsoft.Practices.CompositeUI;
using Xunit;

namespace Program.Tests
{
    // 107's module side: the report controllers its ribbon and matter screens run, the scheduled reports it registers,
    // a bank feed line's posting candidates and the account selector's keyword search.
    public class AccountingModuleSideTests
    {
        class Answering<T> : RealProxy
        {
            readonly Func<IMethodCallMessage, object> answer;

            public Answering(Func<IMethodCallMessage, object> answer) : base(typeof(T))
            {
                this.answer = answer;
            }

            public override IMessage Invoke(IMessage msg)
            {
                var call = (IMethodCallMessage)msg;
                return new ReturnMessage(answer(call), null, 0, call.LogicalCallContext, call);
            }

            public static T Of(Func<IMethodCallMessage, object> answer)
            {
                return (T)new Answering<T>(answer).GetTransparentProxy();
            }
        }

        static WorkItemEntry Entry(long id, WorkItemType type, BillingStatusType status)
        {
            return new WorkItemEntry { EntryID = id, WorkItemTypeID = (short)type, BillingStatus = (short)status };
        }

        [Fact]
        public void PreBillReport_BillableOnlyListsUnbilledAndDraftedFees()
        {
            var entries = new List<WorkItemEntry>
            {
                Entry(1, WorkItemType.TimedFee, BillingStatusType.Billable),
                Entry(2, WorkItemType.ItemisedFee, BillingStatusType.Drafted),
                Entry(3, WorkItemType.TimedFee, BillingStatusType.Billed),
                Entry(4, WorkItemType.TimedFee, BillingStatusType.WriteOff),
                Entry(5, WorkItemType.CostRecovery, BillingStatusType.Billable),
            };
            long[] askedForInvoiceItems = null;
            var clientService = Answering<IAccountingClientService>.Of(call =>
                call.MethodName == "FindTaxCodeDefinitions" ? (object)new List<TaxCodeDefinition>() : null);
            var workItem = new WorkItem();
            workItem.Items.Add(new AccountingConfig { MinutesPerUnit = 6 }, "WorkItemItemNames.AccountingConfig");
            workItem.Services.Add<IAccountingClientService>(clientService);

            var controller = new MatterAccountingReportController
            {
                WorkItem = workItem,
                AccountingClientService = clientService,
                EntityTranslatorService = Answering<IEntityTranslatorService>.Of(call => entries),
                AccountingService = Answering<IAccountingService>.Of(call =>
                {
                    switch (call.MethodName)
                    {
                        case "FindWorkItemEntries":
                            return new WorkItemEntryList();
                        case "FindInvoiceItemsByWorkItemEntryID":
                            askedForInvoiceItems = (long[])call.InArgs[0];
                            return askedForInvoiceItems.Select(id => new InvoiceItemSummary { WorkItemEntryID = id, InvoiceNumber = "INV-" + id, WrittenDown = 40m }).ToList();
                        default:
                            throw new InvalidOperationException(call.MethodName);
                    }
                }),
            };
            var criteria = new PrintMatterSummaryTarget { Matter = new FormattedMatter(new Matter { MatterID = 7 }), ShowFees = true, ShowBillableOnly = true };
            typeof(MatterAccountingReportController).GetField("_criteria", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(controller, criteria);

            controller.Execute(null, CancellationToken.None);

            var data = (MatterAccountingReportData)typeof(MatterAccountingReportController)
                .GetField("_reportData", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(controller);
            // Only the written-off entry's invoice is looked up.
            Assert.Equal(new long[] { 4 }, askedForInvoiceItems);
            // Billable only: the unbilled timed fee and the drafted itemised fee, the draft shown as such.
            Assert.Equal(new long[] { 1, 2 }, data.TimedEntries.Select(e => e.EntryID));
            Assert.Equal(new string[] { null, "Draft" }, data.TimedEntries.Select(e => e.InvoiceNumber));
            // The fee earner summary takes every fee, the written-off one with its invoice; never the cost recovery.
            Assert.Equal(new long[] { 1, 2, 3, 4 }, data.FeeEarnerSummaryTimeEntries.Select(e => e.EntryID));
            Assert.Equal("INV-4", data.FeeEarnerSummaryTimeEntries.Single(e => e.EntryID == 4).InvoiceNumber);
            Assert.Equal(40m, data.FeeEarnerSummaryTimeEntries.Single(e => e.EntryID == 4).WrittenDown);
        }

        [Fact]
        public void FirmSnapshot_GreenOnlyAboveBudgetAndNoTargetLineWithoutOne()
        {
            using (var widget = new FirmSnapshotWidget())
            {
                widget.SetData(new DashboardFirmSnapshotData
                {
                    BilledThisMonthActual = 20000m, BilledThisMonthBudget = 20000m,
                    BilledLastMonthActual = 25000m, BilledLastMonthBudget = 20000m,
                    CollectedThisMonthActual = 500m, CollectedThisMonthBudget = 0m,
                });
                Func<string, CardControl> card = name => (CardControl)typeof(FirmSnapshotWidget)
                    .GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(widget);

                // Meeting the budget exactly is not enough: red; above it green.
                Assert.Contains("darkred", card("billedThisMonthWidget").Line2);
                Assert.Contains("darkgreen", card("billedLastMonthWidget").Line2);
                Assert.StartsWith("<size=10><color=darkgray>Target: ", card("billedThisMonthWidget").Line3);
                // A zero budget shows no target line.
                Assert.Equal("", card("collectedThisMonthWidget").Line3);
            }
        }

        [Fact]
        public void ScheduledReports_EachPresenterUnderTheReportNameItsJobCarries()
        {
            var registered = new Dictionary<string, Type>();
            var registry = Answering<LANBEREX.SmartClient.Infrastructure.Interface.Services.IScheduledReportRegistry>.Of(call =>
            {
                registered[(string)call.Args[0]] = ((MethodInfo)call.MethodBase).GetGenericArguments()[0];
                return null;
            });
            typeof(LANBEREX.SmartClient.Accounting.ModuleController).GetMethod("RegisterScheduledReports", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(new LANBEREX.SmartClient.Accounting.ModuleController(), new object[] { registry });

            Assert.Equal(typeof(LANBEREX.SmartClient.Accounting.Views.PrintPreBillViewPresenter), registered["report://Accounting/MatterPreBillReport"]);
            Assert.Equal(typeof(LANBEREX.SmartClient.Accounting.Views.PrintControlledMoneyLedgerViewPresenter), registered["Controlled Money Ledger"]);
        }

        [Fact]
        public void BankFeedLine_OffersItsPostingCandidatesBeforeATargetIsChosen()
        {
            var candidate = new LANBEREX.Accounting.Interface.DataTypes.BankFeedAllocationTarget();
            var line = new UIBankFeedTransaction(new LANBEREX.Accounting.Interface.DataTypes.BankFeedTransactionData(), null)
            {
                NewPostingCandidates = new List<LANBEREX.Accounting.Interface.DataTypes.BankFeedAllocationTarget> { candidate },
                ConvertToUIAllocationTarget = c => new UIBankFeedAllocationTarget(c)
            };
            Assert.Same(candidate, line.GetNewPostingCandidatesBindingList().Single().Inner);

            // A target chosen by hand on a line with no candidates: an empty list.
            var bare = new UIBankFeedTransaction(new LANBEREX.Accounting.Interface.DataTypes.BankFeedTransactionData(), null)
            {
                NewPostingAllocationTarget = new UIBankFeedAllocationTarget(candidate)
            };
            Assert.Empty(bare.GetNewPostingCandidatesBindingList());
        }

        [Fact]
        public void AccountSelector_KeywordSearchKeepsToTheJournalLoadedBeforeItsListIsMade()
        {
            LANBEREX.WebService.ServiceContracts.Accounting.DataTypes.AccountSearchCriteria asked = null;
            var edit = new DevExpress.XtraEditors.ButtonEdit();
            var selector = new LANBEREX.SmartClient.Accounting.Views.AccountSelector(edit)
            {
                AccountingService = Answering<IAccountingService>.Of(call =>
                {
                    if (call.MethodName != "FindAccounts") return null;
                    asked = (LANBEREX.WebService.ServiceContracts.Accounting.DataTypes.AccountSearchCriteria)call.Args[0];
                    return new[] { new Account { AccountID = 5 } };
                })
            };
            selector.LoadAccounts(7);
            edit.EditValue = "Cash";

            Assert.Equal(7L, asked.JournalID);
            Assert.Equal(5L, ((LANBEREX.SmartClient.Accounting.BusinessEntities.FormattedAccount)edit.EditValue).AccountID);
        }
    }
}

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Windows.Forms;
using LANBEREX.Accounting.Interface.AccountingEvents;
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.Accounting.Interface.DataTypes;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.Accounting.Interface.Services;
using LANBEREX.SmartClient.Accounting.Views;
using LANBEREX.SmartClient.BusinessCore.Interface.Services;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.SmartClient.Infrastructure.Interface.Services;
using LANBEREX.WebService.ServiceContracts;
using LANBEREX.WebService.ServiceContracts.DataTypes;
using SelbeRa.SmartClient.Accounting.Interface.BusinessEntities;
using Microsoft.Practices.CompositeUI;
using Xunit;

namespace Program.Tests
{
    // 107's trust and purchase screens: trust payments, statutory transfers, paying purchases, the
    // purchases' opening balances and a client's account summary, each through its presenter as the
    // screen joins it.
    public class TrustPurchaseTests
    {
        private class Service<T> : RealProxy
        {
            private readonly Func<MethodInfo, object[], object> answer;

            private Service(Func<MethodInfo, object[], object> answer) : base(typeof(T))
            {
                this.answer = answer;
            }

            public static T Of(Func<MethodInfo, object[], object> answer = null)
            {
                return (T)new Service<T>(answer ?? ((m, a) => null)).GetTransparentProxy();
            }

            public override IMessage Invoke(IMessage message)
            {
                var call = (IMethodCallMessage)message;
                Type type = ((MethodInfo)call.MethodBase).ReturnType;
                // Unanswered calls give a type's default, lists and arrays empty.
                object result = answer((MethodInfo)call.MethodBase, call.Args)
                    ?? (type.IsValueType && type != typeof(void) ? Activator.CreateInstance(type)
                    : type.IsArray ? Array.CreateInstance(type.GetElementType(), 0)
                    : type.IsGenericType && type.IsAssignableFrom(typeof(List<>).MakeGenericType(type.GetGenericArguments()[0])) ? Activator.CreateInstance(typeof(List<>).MakeGenericType(type.GetGenericArguments()[0]))
                    : null);
                return new ReturnMessage(result, null, 0, call.LogicalCallContext, call);
            }
        }

        /// <summary>
        /// A work item with the services the accounting screens ask for: the accounting service answers
        /// as given, the translator hands back what <paramref name="translate"/> makes of a value, else
        /// a new object of the asked type.
        /// </summary>
        static WorkItem Root(Func<MethodInfo, object[], object> accounting, Func<Type, object, object> translate = null, Func<MethodInfo, object[], object> businessCore = null)
        {
            var root = new WorkItem();
            root.Services.Add<IAccountingService>(Service<IAccountingService>.Of(accounting));
            root.Services.Add<IEntityTranslatorService>(Service<IEntityTranslatorService>.Of((m, a) =>
                m.Name != "Translate" ? null : translate?.Invoke(m.ReturnType, a[0]) ?? Activator.CreateInstance(m.ReturnType)));
            root.Services.Add<IAccountingClientService>(Service<IAccountingClientService>.Of((m, a) =>
                m.Name == "GetAccountingConfig" ? new LANBEREX.Accounting.Interface.Configuration.AccountingConfig()
                : m.Name == "FindTaxCodeDefinitions" ? new List<TaxCodeDefinition>() : null));
            root.Services.Add<IBusinessCoreService>(Service<IBusinessCoreService>.Of());
            root.Services.Add<IReportRegistryService>(Service<IReportRegistryService>.Of());
            root.Services.Add<IPrintingService>(Service<IPrintingService>.Of());
            root.Services.Add<IActionCatalogService>(Service<IActionCatalogService>.Of());
            root.Services.Add<IBusinessCoreClientService>(Service<IBusinessCoreClientService>.Of(businessCore));
            root.Services.Add<IWorkspaceLocatorService>(Service<IWorkspaceLocatorService>.Of());
            root.Services.Add<IConfigurationService>(Service<IConfigurationService>.Of());
            root.Services.Add<IMessageBoxService>(Service<IMessageBoxService>.Of());
            root.Services.Add<IStorageService>(Service<IStorageService>.Of());
            root.Services.Add<ISmartClientService>(Service<ISmartClientService>.Of());
            root.Services.Add<IxmeVex.Infrastructure.Interface.Services.IJobSchedulerService>(Service<IxmeVex.Infrastructure.Interface.Services.IJobSchedulerService>.Of());
            return root;
        }

        static T Field<T>(object target, string name)
        {
            return (T)target.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(target);
        }

        /// <summary>A journal with a bank (cash) account 11 and a statutory deposit account 12.</summary>
        static Journal TrustJournal()
        {
            var journal = new Journal { JournalID = 3, JournalName = "Trust", JournalType = (short)JournalType.Trust };
            journal.JournalAccounts.Add(new JournalAccount { AccountType = (short)AccountType.Cash, AccountID = 11, Account = new Account { AccountID = 11, AccountName = "Trust Bank", BankAccountName = "Trust Bank Account" } });
            journal.JournalAccounts.Add(new JournalAccount { AccountType = (short)AccountType.StatutoryDeposit, AccountID = 12, Account = new Account { AccountID = 12, AccountName = "Statutory Deposit" } });
            return journal;
        }

        [Fact]
        public void TrustPayment_IsTheSumOfItsLinesAndStaysOpenUntilDeposited()
        {
            PaymentUpdate saved = null;
            var root = Root((m, a) =>
            {
                if (m.Name == "SaveTrustPaymentWithAttachments") saved = (PaymentUpdate)a[0];
                return m.Name == "SaveTrustPaymentWithAttachments" ? new TransactionAggregate() : null;
            });
            ItemTrackingList<FormattedAllocationTarget> lines = null;
            var presenter = root.Items.AddNew<TrustPaymentViewPresenter>();
            presenter.View = Service<ITrustPaymentView>.Of((m, a) =>
            {
                if (m.Name == "UpdateView" && a.Length == 2) lines = (ItemTrackingList<FormattedAllocationTarget>)a[1];
                return null;
            });

            var entry = presenter.CreatePayment();
            entry.Transaction.OtherEntityName = "Smith";
            lines.Add(new FormattedAllocationTarget { AllocationTargetType = AllocationTargetTypes.MatterJob, TaxCode = 1, TaxExclusive = true, EditAmount = 100m });
            lines.Add(new FormattedAllocationTarget { AllocationTargetType = AllocationTargetTypes.MatterJob, TaxCode = 1, TaxExclusive = true, EditAmount = 50m });
            presenter.Commit(new FormattedAccountingDivision(new AccountingDivision { DivisionID = 2 }), new FormattedJournal(TrustJournal()), new Account { AccountID = 11 }, null, "");

            Assert.Equal(150m, saved.Amount);
            Assert.Equal(2, saved.Allocations.Length);
            Assert.Equal(3L, saved.JournalID);
            Assert.Equal(11L, saved.CashAccountID);
            Assert.Null(saved.Attachments);
            Assert.Equal((short)PaymentStatusType.Unpaid, entry.Transaction.Payment.PaymentStatus);
            Assert.Equal((short)ReceiptStatusType.Unprocessed, entry.Transaction.Payment.ReceiptStatus);
        }

        [Fact]
        public void TrustPayment_AMatterWithNoTrustMoneyYetOffersNothingToPay()
        {
            var presenter = Root((m, a) => null).Items.AddNew<TrustPaymentViewPresenter>();
            presenter.AccountingClientServices = Service<IAccountingClientService>.Of((m, a) =>
                m.Name == "GetMatterSummary" ? new UIMatterAccountSummary() : null);
            var line = presenter.CreateAllocation();

            line.Target = new LANBEREX.SmartClient.BusinessCore.BusinessEntities.FormattedMatter(new Matter { MatterID = 7 });

            Assert.Equal(0m, line.TargetAccountBalance);
        }

        [Fact]
        public void TrustReceipt_ReplayedEventGivesItsMatterLinesBackTheirMatter()
        {
            var root = Root((m, a) => m.Name == "FindJournals" ? new JournalAggregate[0] : m.Name == "FindAccountingDivisions" ? new AccountingDivisionAggregate[0] : null,
                businessCore: (m, a) => m.Name == "GetMatterByID" ? new LANBEREX.SmartClient.BusinessCore.BusinessEntities.FormattedMatter(new Matter { MatterID = (long)a[0], MatterNumber = "M-" + a[0] }) : null);
            var lines = new List<FormattedAllocationTarget>();
            var presenter = root.Items.AddNew<TrustReceiptViewPresenter>();
            presenter.View = Service<ITrustReceiptView>.Of((m, a) =>
                m.Name == "CreateReceipt" ? new FormattedJournalEntry(new JournalEntry { Transaction = new Transaction { Payment = new Payment() } })
                : m.Name == "get_AllocationTargets" ? lines : (object)null);
            var saved = new TrustReceiptEvent
            {
                Description = "Deposit for settlement",
                EventInfo = new ReceiptEventData
                {
                    Amount = 500m,
                    OtherParty = "Smith",
                    PaymentInfo = new PaymentData(),
                    Allocations = new List<AllocationTarget>
                    {
                        new AllocationTarget { AllocationTargetType = AllocationTargetTypes.MatterJob, MatterID = 7, AmountApplied = 300m, TaxCode = 1 },
                        new AllocationTarget { AllocationTargetType = AllocationTargetTypes.MatterJob, MatterID = 8, AmountApplied = 200m, TaxCode = 1 },
                    },
                },
            };

            presenter.LoadEventData(saved);

            Assert.Equal(new long[] { 7, 8 }, lines.Select(l => ((LANBEREX.SmartClient.BusinessCore.BusinessEntities.FormattedMatter)l.Target).MatterID));
            Assert.Equal(new[] { 300m, 200m }, lines.Select(l => l.AmountApplied));
            // Accepted again, the receipt is the event it came from, still to be processed.
            var again = (TrustReceiptEvent)presenter.GetAccountingEvent(2, 3, new Account { AccountID = 11 });
            Assert.Equal(new long?[] { 7, 8 }, again.EventInfo.Allocations.Select(at => at.MatterID));
            Assert.Equal(500m, again.EventInfo.Amount);
            Assert.Equal("Smith", again.EventInfo.OtherParty);
        }

        [Fact]
        public void ControlledMoney_ReplayedEventKeepsItsReferenceMemoAndAuthoriser()
        {
            var presenter = Root((m, a) => null).Items.AddNew<ControlledMoneyTransactionViewPresenter>();
            presenter.View = Service<IControlledMoneyTransactionView>.Of();
            var saved = new ControlledMoneyTransactionEvent
            {
                Description = "Held for settlement",
                Memo = "Release on completion",
                EventInfo = new ControlledMoneyTransactionEventData { Amount = 250m, ReferenceNumber = "CM-7", AuthorisedBy = "J. Smith", PaymentInfo = new PaymentData() },
            };

            presenter.LoadEventData(saved);

            var again = (ControlledMoneyTransactionEvent)presenter.GetAccountingEvent(ControlledMoneyTransactionType.Deposit, null);
            Assert.Equal("CM-7", again.EventInfo.ReferenceNumber);
            Assert.Equal("Release on completion", again.Memo);
            Assert.Equal("J. Smith", again.EventInfo.AuthorisedBy);
            Assert.Equal(250m, again.EventInfo.Amount);
        }

        [Fact]
        public void StatutoryTransfer_DepositMovesTheAmountFromTheBankToTheStatutoryAccount()
        {
            object[] saved = null;
            var root = Root((m, a) =>
            {
                switch (m.Name)
                {
                    case "FindPaymentMethods":
                        return new List<PaymentMethod> { new PaymentMethod { PaymentMethodID = 4, PaymentMethodName = "In trust", PaymentMethodType = (short)PaymentMethodType.PaymentInTrust }, new PaymentMethod { PaymentMethodID = 5, PaymentMethodType = (short)PaymentMethodType.ChequePayment } };
                    case "FindJournals":
                        Assert.Equal(JournalType.Trust, a[0]);
                        return new[] { new JournalAggregate() };
                    case "GetAccount":
                        return new AccountSummary(new Account { AccountName = "Statutory Deposit" });
                    case "SaveTransaction":
                        saved = a;
                        return null;
                }
                return null;
            }, (type, value) => type == typeof(Journal) ? TrustJournal() : null);
            var view = root.SmartParts.AddNew<TrustStatutoryDepositView>();
            view.CreateControl();
            Assert.Single(Field<ComboBox>(view, "paymentMethodComboBox").Items);
            Field<TextBox>(view, "amountTextBox").Text = "250";

            view.Save();

            Assert.Equal(3L, saved[0]);
            Assert.Equal(250m, saved[4]);
            Assert.Equal(TransactionType.Deposit, saved[5]);
            Assert.Equal("Trust Bank Account", saved[9]);
            var entries = (JournalEntryData[])saved[12];
            Assert.Equal(AccountType.Cash, entries[0].AccountType);
            Assert.False(entries[0].IsDebit);
            Assert.Equal(12L, entries[1].AccountID);
            Assert.True(entries[1].IsDebit);
        }

        static FormattedDisbursementSet Purchase(long supplierId, long journalId, decimal balance)
        {
            return new FormattedDisbursementSet(new DisbursementSet { SupplierID = supplierId, JournalID = journalId, DivisionID = 2, SupplierRef = "INV" + balance })
            {
                Balance = balance,
                Supplier = new FormattedSupplier(new Supplier { SupplierID = supplierId }),
            };
        }

        [Fact]
        public void PayPurchases_PaysTheBalancesOfOneSuppliersPurchasesInOneJournal()
        {
            object[] paid = null;
            var root = Root((m, a) =>
            {
                if (m.Name == "FindAccountingDivisions") return new[] { new AccountingDivisionAggregate() };
                if (m.Name == "FindJournals") return new JournalAggregate[0];
                if (m.Name == "SavePurchasePayment") paid = a;
                return m.Name == "FindPaymentMethods" ? new List<PaymentMethod>() : null;
            }, (type, value) => type == typeof(Journal) ? TrustJournal() : type == typeof(AccountingDivision) ? new AccountingDivision { DivisionID = 2 } : null);
            var view = root.SmartParts.AddNew<PayDisbursementView>();

            view.LoadPurchases(new[] { Purchase(7, 3, 120m), Purchase(7, 3, 80.5m) });
            view.Save();

            Assert.Equal(200.5m, paid[5]);
            Assert.Equal(7L, paid[6]);
            Assert.Equal(new[] { 120m, 80.5m }, ((AllocationTarget[])paid[10]).Select(at => at.AmountApplied));
            // Purchases of two suppliers, or of two journals, are not paid together.
            Assert.Throws<ApplicationException>(() => view.LoadPurchases(new[] { Purchase(7, 3, 120m), Purchase(8, 3, 10m) }));
            Assert.Throws<ApplicationException>(() => view.LoadPurchases(new[] { Purchase(7, 3, 120m), Purchase(7, 4, 10m) }));
        }

        [Fact]
        public void OpeningBalances_AnInvalidEntryStopsTheWholeRun()
        {
            bool saved = false;
            var root = Root((m, a) => { saved |= m.Name == "SaveHistoricalPurchase"; return null; });
            var page = root.SmartParts.AddNew<PurchaseBalancesPageView>();
            page.CreateControl();
            Field<Button>(page, "addEntryButton").PerformClick();
            var entry = (UITransactionEntry)Field<BindingSource>(page, "entriesBindingSource").Current;
            entry.AllocationTarget = new FormattedSupplier(new Supplier { SupplierID = 7 });

            var error = Assert.Throws<ApplicationException>(() => page.Process(2, 3, new DateTime(2024, 6, 30)));
            Assert.StartsWith("Failed to process some or all of the entries.", error.Message);
            Assert.StartsWith("Balance cannot be zero", ((IDataErrorInfo)entry)["Balance"]);
            Assert.Equal("There must at least be 1 allocation", ((IDataErrorInfo)entry)["Allocation"]);
            Assert.False(saved);
        }

        [Fact]
        public void OpeningBalances_AnUnbilledDisbursementsTaxFollowsItsAmount()
        {
            var disbursement = new UIDisbursementEntry { TaxExclusive = true, TaxCode = 1, TaxExpression = (code, amount) => amount / 10 };
            disbursement.EditAmount = 100m;
            disbursement.EditAmount = 200m;

            Assert.Equal(20m, disbursement.Tax);
            Assert.Equal(220m, disbursement.Total);
        }

        [Fact]
        public void OpeningBalances_AQueuedMattersCreditsAndTrustBalanceAreSavedAsItsOpeningBalancesFromTheMattersTab()
        {
            var saved = new Dictionary<long, object[]>();
            var root = Root((m, a) =>
            {
                if (m.Name == "FindAccountingDivisions") return new[] { new AccountingDivisionAggregate() };
                if (m.Name == "FindJournals") return new[] { new JournalAggregate() };
                if (m.Name == "GetMatterAccountSummary") return new MatterAccountSummary();
                if (m.Name == "SaveHistoricalMatterBalances") saved[(long)a[0]] = a;
                return null;
            }, (type, value) => type == typeof(Journal) ? TrustJournal() : type == typeof(AccountingDivision) ? new AccountingDivision { DivisionID = 2 } : null);
            var view = root.SmartParts.AddNew<SetOpeningBalancesView>();
            var form = new Form();
            form.Controls.Add(view);
            form.Show();
            // the saves hand their results to the screen's thread, as the shell's synchronisation context does
            root.Items.Add(new WindowsFormsSynchronizationContext(), "item://LANBEREX.SmartClient.Infrastructure/SynchronizationContext");
            var page = Field<MatterBalancesPageView>(view, "matterBalancesPage");
            // two matters queued as their selector queues the matter picked, the first chosen again
            var matters = Field<BindingSource>(page, "mattersBindingSource");
            foreach (long id in new[] { 41L, 42L })
            {
                matters.Position = matters.Add(new UIMatterAccountSummary(new MatterAccountSummary(), new LANBEREX.SmartClient.BusinessCore.BusinessEntities.FormattedMatter(new Matter { MatterID = id, MatterNumber = "M" + id })
                    { Client = new LANBEREX.SmartClient.BusinessCore.BusinessEntities.FormattedClient(new Client { Entity = new Entity { LastName = "Bloggs" } }) }));
            }
            matters.Position = 0;
            Field<NumericUpDown>(page, "unappliedCreditsEdit").Value = 25m;
            Field<NumericUpDown>(page, "trustBalanceEdit").Value = 1500m;
            Field<DateTimePicker>(view, "balanceDatePicker").Value = new DateTime(2024, 6, 30);

            Field<Button>(view, "processButton").PerformClick();
            for (int waited = 0; matters.Count > 0 && waited < 100; waited++)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(50);
            }
            form.Close();

            Assert.Equal(new object[] { new DateTime(2024, 6, 30), 25m, 1500m }, new[] { saved[41][1], saved[41][4], saved[41][5] });
            Assert.Empty((AccountingEvent[])saved[41][2]);
            Assert.Equal(new object[] { 0m, 0m }, new[] { saved[42][4], saved[42][5] });
            Assert.Equal(0, matters.Count);
        }

        [Fact]
        public void AClientsSummaryAddsEveryMattersAmountsAndTotalOwingSumsThem()
        {
            // Two matters: the first has 100 of unbilled fees, the second no amounts at all.
            var fees = new MatterAccountSummary();
            fees.SummaryAmounts[SummaryAmountType.UnbilledFees] = new LANBEREX.Infrastructure.Domain.DataTypes.Amount(100m);
            var root = Root((m, a) => m.Name == "FindMatterAccountSummaries"
                ? new PagedList<MatterAccountSummary>(new[] { fees, new MatterAccountSummary() }, 2, 0, int.MaxValue)
                : m.ReturnType.IsGenericType ? Activator.CreateInstance(m.ReturnType.IsInterface ? typeof(List<>).MakeGenericType(m.ReturnType.GetGenericArguments()) : m.ReturnType) : null,
                (type, value) => type == typeof(Matter) ? new Matter { Client = new Client() } : null);
            IList<AmountSummaryItem> shown = null;
            var loaded = new System.Threading.ManualResetEventSlim();
            var presenter = root.Items.AddNew<ClientAccountingViewPresenter>();
            presenter.View = Service<IClientAccountingView>.Of((m, a) =>
            {
                if (m.Name == "OnUpdateData") { shown = (IList<AmountSummaryItem>)a[0]; loaded.Set(); }
                return null;
            });
            presenter.OnClientEditClientChanged(this, new LANBEREX.Infrastructure.Interface.EventArgs.EventArgs<LANBEREX.SmartClient.BusinessCore.BusinessEntities.FormattedClient>(new LANBEREX.SmartClient.BusinessCore.BusinessEntities.FormattedClient(new Client { ClientID = 4 })));

            presenter.LoadClientSummary();

            Assert.True(loaded.Wait(10000));
            Assert.Equal(100m, shown.Single(i => i.Name == "Unbilled Fees").ValueAmount);
            Assert.Equal(100m, shown.Single(i => i.Name == "Total Owing").ValueAmount);
        }

        [Fact]
        public void APurchaseRequisitionSavedWithNoPaymentStillUpdatesItsScreen()
        {
            // A matter disbursement purchase is sent, and comes back, with no payment.
            var root = Root((m, a) => m.Name == "SaveChequeRequisition"
                ? new LANBEREX.WebService.ServiceContracts.Accounting.DataTypes.ChequeRequisitionAggregate { ChequeRequisition = new ChequeRequisition() } : null);
            var saved = false;
            var presenter = root.Items.AddNew<ChequeRequisitionEditViewPresenter>();
            presenter.View = Service<IChequeRequisitionEditView>.Of((m, a) => { saved |= m.Name == "SaveUpdatedRequisitionView"; return null; });
            presenter.CreateNew(null, ChequeRequisitionType.MatterDisbursementPurchase);
            var requisition = (SelbeRa.SmartClient.Accounting.Interface.BusinessEntities.UIChequeRequisition)typeof(ChequeRequisitionEditViewPresenter)
                .GetField("chequeRequisition", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(presenter);
            requisition.TargetDivisionID = 3;
            requisition.Amount = 50m;

            presenter.CommitRequisition(null);

            Assert.True(saved);
        }
    }
}

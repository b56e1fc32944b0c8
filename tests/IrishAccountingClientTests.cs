using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Threading;
using DevExpress.XtraReports.UI;
using IxmeVex.Accounting.Ireland.Client.Reports;
using IxmeVex.Accounting.Ireland.Interface.DataTypes;
using IxmeVex.Accounting.Ireland.Interface.Services;
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Domain.DataTypes;
using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.Accounting.Interface.Services;
using LANBEREX.SmartClient.Infrastructure.Interface.Services;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.WebService.ServiceContracts;
using LANBEREX.WebService.ServiceContracts.Accounting.DataTypes.Reporting;
using LANBEREX.WebService.ServiceContracts.DataTypes;
using LANBEREX.WebService.ServiceContracts.DataTypes.Accounting;
using LANBEREX.WebService.ServiceContracts.DataTypes.Accounting.Reports;
using Microsoft.Practices.CompositeUI;
using Xunit;

namespace Program.Tests
{
    // 104: the Irish accounting client's report jobs, each run from its parameter view through its controller to the
    // accounting services (stood in for by the calls' answers) and the report's lines.
    public class IrishAccountingClientTests
    {
        // Answers a service's calls by the method's name; every call is noted.
        private class Service<T> : RealProxy
        {
            private readonly Func<string, object[], object> answer;

            private Service(Func<string, object[], object> answer) : base(typeof(T))
            {
                this.answer = answer;
            }

            public static T Answering(Func<string, object[], object> answer)
            {
                return (T)new Service<T>(answer).GetTransparentProxy();
            }

            public override IMessage Invoke(IMessage msg)
            {
                var call = (IMethodCallMessage)msg;
                return new ReturnMessage(answer(call.MethodName, call.InArgs), null, 0, call.LogicalCallContext, call);
            }
        }

        private static object Field(object owner, string name)
        {
            var type = owner.GetType();
            while (type.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic) == null)
                type = type.BaseType;
            return type.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner);
        }

        private static void Set(object view, string editor, string member, object value)
        {
            object control = Field(view, editor);
            control.GetType().GetProperty(member).SetValue(control, value);
        }

        private static void Load(object view)
        {
            view.GetType().GetMethod("OnLoad", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(view, new object[] { EventArgs.Empty });
        }

        // The services every report controller and parameter view takes, answering nothing.
        private static WorkItem ReportWorkItem(Func<string, object[], object> businessCore = null)
        {
            var workItem = new WorkItem();
            workItem.Services.Add<IReportRegistryService>(Service<IReportRegistryService>.Answering((name, args) => null));
            workItem.Services.Add<IAccountingClientService>(Service<IAccountingClientService>.Answering((name, args) => null));
            workItem.Services.Add<IBusinessCoreService>(Service<IBusinessCoreService>.Answering(businessCore ?? ((name, args) => null)));
            return workItem;
        }

        private static IEnumerable<string> Lines(object report)
        {
            return ((XtraReport)report).Pages.SelectMany(p => p.Lines);
        }

        // A control report's controller on a work item whose accounting service offers one journal of each kind asked
        // for and whose Irish service answers the client control report with the given data.
        private static ClientControlReportController ClientControlReport(List<string> asked, Func<ControlReportCriteria, ControlReportData> answer)
        {
            var workItem = ReportWorkItem();
            workItem.Services.Add<IAccountingService>(Service<IAccountingService>.Answering((name, args) =>
            {
                asked.Add(name + " " + args[0]);
                return new[] { new JournalAggregate { Journal = new Journal { JournalID = 7, JournalName = "Client Account" } } };
            }));
            workItem.Services.Add<IIrishAccountingService>(Service<IIrishAccountingService>.Answering((name, args) =>
            {
                asked.Add(name);
                return answer((ControlReportCriteria)args[0]);
            }));
            workItem.Services.Add<IEntityTranslatorService>(Service<IEntityTranslatorService>.Answering((name, args) => null));
            var controller = workItem.Items.AddNew<ClientControlReportController>();
            controller.ReportInfo = new ReportInfo("report://Accounting/Ireland/ClientControlReport");
            return controller;
        }

        [Fact]
        public void TheClientControlReportAsksForTheTrustJournalsPeriodAndListsItsTransactions()
        {
            var asked = new List<string>();
            ControlReportCriteria criteria = null;
            var controller = ClientControlReport(asked, c =>
            {
                criteria = c;
                return new ControlReportData
                {
                    OpeningBalance = 100m,
                    ClosingBalance = 350m,
                    Transactions = new List<ControlReportDataRow> { new ControlReportDataRow { Reference = "R-1187", Description = "Deposit on 4 Main St", Delta = 250m } },
                };
            });
            var context = new ReportContext();

            controller.ConstructReport(context);
            var view = controller.ParameterView;
            Load(view);
            Set(view, "startDateEdit", "DateTime", new DateTime(2024, 1, 1));
            Set(view, "endDateEdit", "DateTime", new DateTime(2024, 1, 31));
            Assert.True(controller.PrepareCriteria(context));
            controller.Execute(context, CancellationToken.None);
            controller.DisplayReport(context);

            Assert.Equal(new[] { "FindJournals Trust", "GetClientControlReportData" }, asked);
            Assert.Equal(7, criteria.JournalID);
            Assert.Equal(new DateTime(2024, 1, 1), criteria.DateRange.Value.Min);
            Assert.Equal(new DateTime(2024, 1, 31), criteria.DateRange.Value.Max);
            Assert.Contains(Lines(controller.Report), line => line.Contains("Client Control Report"));
            Assert.Contains(Lines(controller.Report), line => line.Contains("R-1187") && line.Contains("Deposit on 4 Main St"));
        }

        [Fact]
        public void AControlReportsPeriodThatEndsBeforeItStartsIsRefused()
        {
            var asked = new List<string>();
            var controller = ClientControlReport(asked, c => null);

            controller.ConstructReport(new ReportContext());
            var view = controller.ParameterView;
            Load(view);
            Set(view, "startDateEdit", "DateTime", new DateTime(2024, 2, 1));
            Set(view, "endDateEdit", "DateTime", new DateTime(2024, 1, 31));

            Assert.False(controller.PrepareCriteria(new ReportContext()));
        }

        [Fact]
        public void TheMatterListingUnderTheCombinedLedgerViewDropsTheControlBalanceAndListsTrustPlusOffice()
        {
            IrishMattersReportCriteria asked = null;
            var matter = new MatterAccountSummary
            {
                MatterID = 42,
                Matter = new MatterReportAggregate { MatterID = 42, MatterTitle = "Sale of 4 Main St" },
                SummaryAmounts = new Dictionary<SummaryAmountType, Amount> { { SummaryAmountType.TrustBalance, new Amount(300m) }, { SummaryAmountType.OfficeBalance, new Amount(200m) } },
            };
            var workItem = ReportWorkItem();
            workItem.Services.Add<IIrishAccountingService>(Service<IIrishAccountingService>.Answering((name, args) =>
            {
                switch (name)
                {
                    case "GetLastMatterOfficeLedgerDates": return new Dictionary<long, DateTime?>();
                    case "GetLastMatterWorkItemDates": return new Dictionary<long, DateTime>();
                    case "GetUnbilledDisbursements": return new Dictionary<long, IxmeVex.Accounting.Ireland.Client.Reports.UnbilledDisbursements>();
                    case "GetMattersSummaryReport":
                        asked = (IrishMattersReportCriteria)args[0];
                        return new MattersSummaryReportData { Matters = new List<MatterAccountSummary> { matter } };
                }
                return null;
            }));
            workItem.Services.Add<IAccountingService>(Service<IAccountingService>.Answering((name, args) => new AgedWIPReportData { Rows = new List<AgedWIPReportDataRow>() }));
            workItem.Services.Add<IEntityTranslatorService>(Service<IEntityTranslatorService>.Answering((name, args) => new UIMatterAccountSummary((MatterAccountSummary)args[0])));
            workItem.Services.Add<IConfigurationService>(Service<IConfigurationService>.Answering((name, args) =>
                (string)args[1] == "config://SelbeRa/Accounting/CombinedLedgerViewConfig" ? new ConfigurationSetting { ConfigData = "True" } : null));
            var controller = workItem.Items.AddNew<OutsourceMatterListingReportController>();
            controller.ReportInfo = new ReportInfo("report://Accounting/Ireland/OutsourceMatterListingReport");
            var context = new ReportContext();

            controller.ConstructReport(context);
            var view = controller.ParameterView;
            Set(view, "balanceAsAtCheckEdit", "Checked", true);
            Set(view, "balancesAsAtDateEdit", "DateTime", new DateTime(2024, 6, 30));
            Set(view, "clientBalanceCheckEdit", "Checked", true);
            Set(view, "textClientBalanceOver", "EditValue", 1000m);
            ((System.Windows.Forms.ComboBox)Field(view, "cboClientBalComparison")).SelectedIndex = 2;
            Assert.True(controller.PrepareCriteria(context));
            controller.Execute(context, CancellationToken.None);
            controller.DisplayReport(context);

            Assert.Equal(new DateTime(2024, 6, 30), asked.ActivityPeriodEnd);
            Assert.Equal(1000m, asked.ClientBalanceOver);
            Assert.Equal(IrishMattersReportCriteriaComparison.NotEqualTo, asked.ClientBalanceComparison);
            Assert.Null(asked.DebtorBalanceOver);
            var report = (XtraReport)controller.Report;
            Assert.Null(report.FindControl("xrTableCell12", true));
            Assert.Equal("Combined Balance", report.FindControl("xrTableCell38", true).Text);
            Assert.Contains(Lines(report), line => line.Contains("Sale of 4 Main St") && line.Contains("500"));
        }

        [Fact]
        public void TheClientDebitBalancesReportAsksForTheMattersWithADebitTrustBalance()
        {
            IrishMattersReportCriteria asked = null;
            var workItem = ReportWorkItem((name, args) => name == "FindDivisions" ? new Division[0] : name == "FindPropertyValues" ? (object)new PropertyValueAggregate[0] : null);
            workItem.Services.Add<IIrishAccountingService>(Service<IIrishAccountingService>.Answering((name, args) =>
            {
                switch (name)
                {
                    case "GetLastMatterOfficeLedgerDates": return new Dictionary<long, DateTime?>();
                    case "GetLastMatterWorkItemDates": return new Dictionary<long, DateTime>();
                    case "GetMattersSummaryReport":
                        asked = (IrishMattersReportCriteria)args[0];
                        return new MattersSummaryReportData { Matters = new List<MatterAccountSummary>() };
                }
                return null;
            }));
            workItem.Services.Add<IAccountingService>(Service<IAccountingService>.Answering((name, args) =>
                name == "FindLabels" ? new List<Label>() : new AgedWIPReportData { Rows = new List<AgedWIPReportDataRow>() }));
            workItem.Services.Add<IEntityTranslatorService>(Service<IEntityTranslatorService>.Answering((name, args) => new Property()));
            workItem.Services.Add<ISmartClientService>(Service<ISmartClientService>.Answering((name, args) => null));
            workItem.Services.Add<LANBEREX.SmartClient.BusinessCore.Interface.Services.IBusinessCoreClientService>(Service<LANBEREX.SmartClient.BusinessCore.Interface.Services.IBusinessCoreClientService>.Answering((name, args) => null));
            var controller = workItem.Items.AddNew<OutsourceClientDebitBalancesReport>();
            controller.ReportInfo = new ReportInfo("report://Accounting/Ireland/ClientDebitBalancesReport");
            var context = new ReportContext();

            controller.ConstructReport(context);
            var view = controller.ParameterView;
            Load(view);
            Assert.True(controller.PrepareCriteria(context));
            controller.Execute(context, CancellationToken.None);

            Assert.Equal(MatterCharacteristics.HasDebitTrustBalance, asked.Characteristics);
        }

        [Fact]
        public void ThePIFeesAnalysisAsksForThePeriodAndTheGroupingChosenByItsNameAndListsEachGroup()
        {
            PIFeesAnalysisReportCriteria asked = null;
            var workItem = ReportWorkItem((name, args) => new Division[0]);
            workItem.Services.Add<IAccountingService>(Service<IAccountingService>.Answering((name, args) => new JournalAggregate[0]));
            workItem.Services.Add<IEntityTranslatorService>(Service<IEntityTranslatorService>.Answering((name, args) => null));
            workItem.Services.Add<IIrishAccountingService>(Service<IIrishAccountingService>.Answering((name, args) =>
            {
                asked = (PIFeesAnalysisReportCriteria)args[0];
                return new PIFeesAnalysisReportData
                {
                    Period = asked.Period,
                    Rows = new List<PIFeesAnalysisReportDataRow> { new PIFeesAnalysisReportDataRow { MatterCategory = "Personal Injury", NumOfMatters = 12, Fees = 48000m } },
                };
            }));
            var controller = workItem.Items.AddNew<IxmeVex.Accounting.Ireland.Client.Reports.Controllers.PIFeesAnalysisReportController>();
            controller.ReportInfo = new ReportInfo("report://Accounting/Ireland/PIFeesAnalysisReport");
            var context = new ReportContext();

            controller.ConstructReport(context);
            var view = controller.ParameterView;
            Load(view);
            Set(view, "invoiceDateFromDateEdit", "DateTime", new DateTime(2024, 1, 1));
            Set(view, "invoiceDateToDateEdit", "DateTime", new DateTime(2024, 12, 31));
            Set(view, "groupByComboBoxEdit", "SelectedIndex", 1);
            Assert.True(controller.PrepareCriteria(context));
            controller.Execute(context, CancellationToken.None);
            controller.DisplayReport(context);

            Assert.Equal(PIFeesAnalysisReportGroupByType.WorkType, asked.GroupByType);
            Assert.Equal(new DateTime(2024, 1, 1), asked.Period.Min);
            Assert.Equal(new DateTime(2024, 12, 31), asked.Period.Max);
            Assert.Null(asked.DivisionID);
            Assert.Contains(Lines(controller.Report), line => line.Contains("Personal Injury") && line.Contains("48000"));
        }

        [Fact]
        public void TheThirdPartyReturnAsksForTheChosenDivisionAndPeriodAndListsEachPayment()
        {
            ThirdPartyReturnReportCriteria asked = null;
            var workItem = ReportWorkItem();
            workItem.Services.Add<IAccountingService>(Service<IAccountingService>.Answering((name, args) => null));
            workItem.Services.Add<IEntityTranslatorService>(Service<IEntityTranslatorService>.Answering((name, args) => null));
            workItem.Services.Add<IIrishAccountingService>(Service<IIrishAccountingService>.Answering((name, args) =>
            {
                asked = (ThirdPartyReturnReportCriteria)args[0];
                return new ThirdPartyReturnReportData
                {
                    Period = asked.Period,
                    Division = "Dublin",
                    Rows = new List<ThirdPartyReturnReportRow> { new ThirdPartyReturnReportRow { EntityName = "Byrne Engineering", TaxFileNumber = "IE6388047V", Amount = 1250m } },
                };
            }));
            var controller = workItem.Items.AddNew<IxmeVex.Accounting.Ireland.Client.Reports.Controllers.ThirdPartyReturnReportController>();
            controller.ReportInfo = new ReportInfo("report://Accounting/Ireland/ThirdPartyReturnReport");
            var context = new ReportContext();

            controller.ConstructReport(context);
            var view = controller.ParameterView;
            Set(view, "divisionLookUpEdit", "EditValue", new Division { DivisionID = 3 });
            Set(view, "invoiceDateFromDateEdit", "DateTime", new DateTime(2024, 1, 1));
            Set(view, "invoiceDateToDateEdit", "DateTime", new DateTime(2024, 12, 31));
            Assert.True(controller.PrepareCriteria(context));
            controller.Execute(context, CancellationToken.None);
            controller.DisplayReport(context);

            Assert.Equal(3, asked.DivisionID);
            Assert.Equal(new DateTime(2024, 12, 31), asked.Period.Max);
            Assert.Null(asked.EntityID);
            Assert.Contains(Lines(controller.Report), line => line.Contains("Byrne Engineering") && line.Contains("IE6388047V"));
        }

        [Fact]
        public void TheVATReportRefusesACashBasisRunAndOnAccrualTotalsEachCodesOutputsAndInputs()
        {
            var asked = new List<IxmeVex.Accounting.Ireland.Interface.OutsourceGSTReportingCriteria>();
            var workItem = ReportWorkItem();
            workItem.Services.Add<IAccountingService>(Service<IAccountingService>.Answering((name, args) => null));
            workItem.Services.Add<IEntityTranslatorService>(Service<IEntityTranslatorService>.Answering((name, args) => null));
            workItem.Services.Add<IIrishAccountingService>(Service<IIrishAccountingService>.Answering((name, args) =>
            {
                asked.Add((IxmeVex.Accounting.Ireland.Interface.OutsourceGSTReportingCriteria)args[0]);
                return new IxmeVex.Accounting.Ireland.Interface.OutsourceConsolidatedTaxReportData
                {
                    Entries = new List<IxmeVex.Accounting.Ireland.Interface.OutsourceConsolidatedTaxReportDataRow>
                    {
                        new IxmeVex.Accounting.Ireland.Interface.OutsourceConsolidatedTaxReportDataRow { ReferenceNumber = "INV-77", TaxCodeName = "S", TaxCodeDisplayName = "Standard", SupplyAmount = 1000m, TaxCollected = 230m, IsSupply = true },
                        new IxmeVex.Accounting.Ireland.Interface.OutsourceConsolidatedTaxReportDataRow { ReferenceNumber = "PUR-12", TaxCodeName = "S", TaxCodeDisplayName = "Standard", AcquisitionAmount = 400m, TaxPaid = 92m },
                    },
                };
            }));
            var controller = workItem.Items.AddNew<VATReportController>();
            controller.ReportInfo = new ReportInfo("report://Accounting/Ireland/VATReport");
            var context = new ReportContext();

            controller.ConstructReport(context);
            var view = controller.ParameterView;
            Set(view, "lookUpEdit1", "EditValue", new FormattedJournal(new Journal { JournalID = 5, JournalName = "Office" }));
            Set(view, "reportMethodComboBoxEdit", "SelectedIndex", 1);
            Assert.True(controller.PrepareCriteria(context));
            Assert.Equal("This report supports Accrual Basis only", Assert.Throws<Exception>(() => controller.Execute(context, CancellationToken.None)).Message);
            Assert.Empty(asked);

            Set(view, "reportMethodComboBoxEdit", "SelectedIndex", 0);
            Assert.True(controller.PrepareCriteria(context));
            controller.Execute(context, CancellationToken.None);
            controller.DisplayReport(context);

            Assert.Equal(5, asked.Single().JournalID);
            Assert.True(asked.Single().AccrualBasis);
            var lines = Lines(controller.Report).ToList();
            Assert.Contains(lines, line => line.Contains("Outputs Standard taxable: 1000") && line.Contains("VAT: 230"));
            Assert.Contains(lines, line => line.Contains("Inputs Standard taxable: 400") && line.Contains("VAT: 92"));
            Assert.Contains(lines, line => line.Contains("INV-77"));
        }

        [Fact]
        public void TheAgedCreditorsReportTakesTheTickedAsAtDateAndAsksForItsData()
        {
            AgedCreditorsReportCriteria asked = null;
            var workItem = ReportWorkItem();
            workItem.Services.Add<IEntityTranslatorService>(Service<IEntityTranslatorService>.Answering((name, args) => null));
            workItem.Services.Add<LANBEREX.SmartClient.BusinessCore.Interface.Services.IBusinessCoreClientService>(Service<LANBEREX.SmartClient.BusinessCore.Interface.Services.IBusinessCoreClientService>.Answering((name, args) => null));
            workItem.Services.Add<IAccountingService>(Service<IAccountingService>.Answering((name, args) =>
            {
                asked = (AgedCreditorsReportCriteria)args[0];
                return new AgedCreditorsReportData();
            }));
            var controller = workItem.Items.AddNew<OutsourceAgedCreditorsReportController>();
            var context = new ReportContext();

            var view = controller.ParameterView;
            Set(view, "creditorsAsAtCheckEdit", "Checked", true);
            Set(view, "creditorsAsAtDateEdit", "DateTime", new DateTime(2024, 6, 30));
            Assert.True(controller.PrepareCriteria(context));
            controller.Execute(context, CancellationToken.None);

            Assert.Equal(new DateTime(2024, 6, 30), asked.CreditorsAsAt);
            Assert.Null(asked.JournalID);
        }

        [Fact]
        public void TheAuditTrailOverSeveralJournalsNamesEachEntrysAccountFromTheJournalsThatHoldIt()
        {
            var office = new Journal { JournalID = 1, JournalName = "Office" };
            office.JournalAccounts.Add(new JournalAccount { AccountID = 10, Account = new Account { AccountID = 10, AccountName = "Fees" } });
            var client = new Journal { JournalID = 2, JournalName = "Client" };
            client.JournalAccounts.Add(new JournalAccount { AccountID = 20, Account = new Account { AccountID = 20, AccountName = "Client Bank" } });
            var transactions = new[] { new Transaction { JournalID = 1, ReferenceNumber = "R-1" }, new Transaction { JournalID = 2, ReferenceNumber = "R-2" } };
            transactions[0].JournalEntries.Add(new JournalEntry { AccountID = 10, Amount = 40m });
            transactions[1].JournalEntries.Add(new JournalEntry { AccountID = 20, Amount = 75m });
            var workItem = ReportWorkItem();
            workItem.Services.Add<IIrishAccountingService>(Service<IIrishAccountingService>.Answering((name, args) => null));
            workItem.Services.Add<IEntityTranslatorService>(Service<IEntityTranslatorService>.Answering((name, args) =>
                args[0] is JournalAggregate ? (object)((JournalAggregate)args[0]).Journal : ((TransactionSimpleAggregate)args[0]).Transaction));
            workItem.Services.Add<IAccountingService>(Service<IAccountingService>.Answering((name, args) => name == "FindCostCentres" ? new List<CostCentre>() : (object)new JournalTransactionsAggregate
            {
                Journals = new List<JournalAggregate> { new JournalAggregate { Journal = office }, new JournalAggregate { Journal = client } },
                Transactions = new LANBEREX.Infrastructure.Interface.PagedList<TransactionSimpleAggregate>(transactions.Select(t => new TransactionSimpleAggregate { Transaction = t }), 2, 0, 0),
            }));
            var controller = workItem.Items.AddNew<OutsourceAuditTrailReportController>();
            controller.ReportInfo = new ReportInfo("report://Accounting/Ireland/AuditTrailReport");
            var context = new ReportContext();

            controller.ConstructReport(context);
            Assert.NotNull(controller.ParameterView);
            Assert.True(controller.PrepareCriteria(context));
            controller.Execute(context, CancellationToken.None);
            controller.DisplayReport(context);

            var entries = ((IEnumerable<FormattedTransaction>)((XtraReport)controller.Report).DataSource).SelectMany(t => t.JournalEntries);
            Assert.Equal(new[] { "Fees", "Client Bank" }, entries.Select(e => e.AccountName));
        }

        private static MatterAccountSummary Matter(long id, string number, string category, decimal trust)
        {
            return new MatterAccountSummary
            {
                MatterID = id,
                Matter = new MatterReportAggregate { MatterID = id, MatterNumber = number, MatterCategory = category },
                SummaryAmounts = new Dictionary<SummaryAmountType, Amount> { { SummaryAmountType.TrustBalance, new Amount(trust) } },
            };
        }

        [Fact]
        public void TheAnticipatedDisbursementsReportAsksForTheTickedPeriodAndListsEachItemWithItsMattersClientBalance()
        {
            MattersReportCriteria summaryAsked = null;
            DisbursementsReportCriteria asked = null;
            var workItem = ReportWorkItem();
            workItem.Services.Add<IEntityTranslatorService>(Service<IEntityTranslatorService>.Answering((name, args) => null));
            workItem.Services.Add<IIrishAccountingService>(Service<IIrishAccountingService>.Answering((name, args) => null));
            workItem.Services.Add<IAccountingService>(Service<IAccountingService>.Answering((name, args) =>
            {
                if (name == "GetMattersSummaryReport")
                {
                    summaryAsked = (MattersReportCriteria)args[0];
                    return new MattersSummaryReportData { Matters = new List<MatterAccountSummary> { Matter(42, "M-0042", "Probate", 300m) } };
                }
                asked = (DisbursementsReportCriteria)args[0];
                var purchase = new DisbursementData();
                purchase.Items.Add(new DisbursementItemData { MatterNumber = "M-0042", Description = "Counsel's opinion", Amount = 750m });
                return new DisbursementsReportData { Purchases = new[] { purchase } };
            }));
            var controller = workItem.Items.AddNew<AnticipatedDisbursementsReportController>();
            controller.ReportInfo = new ReportInfo("report://Accounting/Ireland/AnticipatedDisbursementsReport");
            var context = new ReportContext();

            controller.ConstructReport(context);
            var view = controller.ParameterView;
            Set(view, "dateRangeCheckEdit", "Checked", true);
            Set(view, "startDateEdit", "DateTime", new DateTime(2024, 3, 1));
            Set(view, "endDateEdit", "DateTime", new DateTime(2024, 3, 31));
            Assert.True(controller.PrepareCriteria(context));
            controller.Execute(context, CancellationToken.None);
            controller.DisplayReport(context);

            Assert.Equal(new DateTime(2024, 3, 1), asked.PeriodStart);
            Assert.Equal(new DateTime(2024, 3, 31), summaryAsked.ActivityPeriodEnd);
            Assert.Null(asked.SupplierID);
            Assert.Contains(Lines(controller.Report), line => line.Contains("Counsel's opinion") && line.Contains("Probate") && line.Contains("300"));
        }

        [Fact]
        public void TheSystemVerificationReportComparesTheLedgersAtTheChosenDateAndListsEachFigureBesideItsAgedOne()
        {
            IrishMattersReportCriteria asked = null;
            var workItem = ReportWorkItem();
            workItem.Services.Add<IEntityTranslatorService>(Service<IEntityTranslatorService>.Answering((name, args) => null));
            workItem.Services.Add<IAccountingService>(Service<IAccountingService>.Answering((name, args) => null));
            workItem.Services.Add<IIrishAccountingService>(Service<IIrishAccountingService>.Answering((name, args) =>
            {
                asked = (IrishMattersReportCriteria)args[0];
                return new SystemVerificationReportData { DebtorsNominal = 15250m, DebtorsAged = 15175m };
            }));
            var controller = workItem.Items.AddNew<SystemVerificationReportController>();
            controller.ReportInfo = new ReportInfo("report://Accounting/Ireland/SystemVerificationReport");
            var context = new ReportContext();

            controller.ConstructReport(context);
            var view = controller.ParameterView;
            Set(view, "asAtDateEdit", "DateTime", new DateTime(2024, 6, 30));
            Assert.True(controller.PrepareCriteria(context));
            controller.Execute(context, CancellationToken.None);
            controller.DisplayReport(context);

            Assert.Equal(new DateTime(2024, 6, 30), asked.ActivityPeriodEnd);
            Assert.Contains(Lines(controller.Report), line => line.Contains("System Verification Report"));
            Assert.Contains(Lines(controller.Report), line => line.Contains("15250") && line.Contains("15175"));
        }
    }
}

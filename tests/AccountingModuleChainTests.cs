/*
 * Drives the accounting module's views and settings pages through a root work item whose services
 * are all RealProxy doubles. Each test lets the work item create the view, so its presenter takes
 * the doubles from the work item's services; the test then edits the view's private controls
 * through reflection and triggers its action. The accounting double's single callback does two
 * jobs: it answers lookups by method name, and it captures the argument of the save call. The
 * assertions therefore check exactly what the view sent. Root must be built before
 * SmartParts.AddNew so the services exist when the view asks for them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.Accounting.Interface.DataTypes;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.Accounting.Interface.Services;
using LANBEREX.SmartClient.Accounting.Views;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.SmartClient.BusinessCore.Interface.Services;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.SmartClient.Infrastructure.Interface.Services;
using LANBEREX.WebService.ServiceContracts;
using LANBEREX.WebService.ServiceContracts.DataTypes;
using Microsoft.Practices.CompositeUI;
using Xunit;

namespace Program.Tests
{
    // 107's module side: the views its module and actions open by name, on the services they call.
    public class AccountingModuleChainTests
    {
        /// <summary>
        /// Stands in for interface T: every call on the transparent proxy reaches Invoke, which
        /// hands the called method and its arguments to one callback.
        /// </summary>
        private class Service<T> : RealProxy
        {
            /// <summary>
            /// A null from the callback means no answer; Invoke turns it into the return type's
            /// default.
            /// </summary>
            private readonly Func<MethodInfo, object[], object> answer;

            private Service(Func<MethodInfo, object[], object> answer) : base(typeof(T))
            {
                this.answer = answer;
            }

            /// <summary>
            /// With no callback every call answers null, so methods returning a value get 0 or
            /// false and the others get null. The cast to T holds because the proxy was built for
            /// typeof(T).
            /// </summary>
            public static T Of(Func<MethodInfo, object[], object> answer = null)
            {
                return (T)new Service<T>(answer ?? ((m, a) => null)).GetTransparentProxy();
            }

            public override IMessage Invoke(IMessage message)
            {
                var call = (IMethodCallMessage)message;
                Type type = ((MethodInfo)call.MethodBase).ReturnType;
                // A value type other than void is filled by Activator.CreateInstance, so a bool
                // method the callback ignores yields false rather than a null that cannot be
                // unboxed. A void method keeps null.
                object result = answer((MethodInfo)call.MethodBase, call.Args)
                    ?? (type.IsValueType && type != typeof(void) ? Activator.CreateInstance(type) : null);
                // The reply carries no out arguments (null with a count of 0), so ref and out
                // parameters are left as the caller passed them.
                return new ReturnMessage(result, null, 0, call.LogicalCallContext, call);
            }
        }

        /// <summary>A work item with the accounting service given and the other services the views' presenters ask for.</summary>
        private static WorkItem Root(Func<MethodInfo, object[], object> accounting)
        {
            var root = new WorkItem();
            root.Services.Add<IAccountingService>(Service<IAccountingService>.Of(accounting));
            // Maps a TransactionAggregate to a new Transaction and a JournalAggregate to its
            // Journal; anything else gives null. a[0] assumes every translator call has at least
            // one argument.
            root.Services.Add<IEntityTranslatorService>(Service<IEntityTranslatorService>.Of((m, a) => a[0] is TransactionAggregate ? new Transaction() : (object)(a[0] as JournalAggregate)?.Journal));
            root.Services.Add<IConfigurationService>(Service<IConfigurationService>.Of());
            root.Services.Add<IBusinessCoreService>(Service<IBusinessCoreService>.Of());
            // GetAccountingConfig answers an empty config, so presenters reading settings at load
            // get an object rather than null.
            root.Services.Add<IAccountingClientService>(Service<IAccountingClientService>.Of((m, a) => m.Name == "GetAccountingConfig" ? new LANBEREX.Accounting.Interface.Configuration.AccountingConfig() : null));
            root.Services.Add<IReportRegistryService>(Service<IReportRegistryService>.Of());
            root.Services.Add<IPrintingService>(Service<IPrintingService>.Of());
            root.Services.Add<IMessageBoxService>(Service<IMessageBoxService>.Of());
            root.Services.Add<IActionCatalogService>(Service<IActionCatalogService>.Of());
            // The workspace locator is the real library service, created by the work item, not a
            // proxy.
            root.Services.AddNew<LANBEREX.SmartClient.Infrastructure.Library.Services.WorkspaceLocatorService, IWorkspaceLocatorService>();
            root.Services.Add<IBusinessCoreClientService>(Service<IBusinessCoreClientService>.Of());
            root.Services.Add<IxmeVex.Infrastructure.Interface.Services.IJobSchedulerService>(Service<IxmeVex.Infrastructure.Interface.Services.IJobSchedulerService>.Of());
            // FindRecentlyUsed answers an empty array of its return type's first generic argument;
            // for a return type of IList<X> that is X[0], which the array's generic interfaces let
            // the proxy return.
            root.Services.Add<ISmartClientService>(Service<ISmartClientService>.Of((m, a) => m.Name == "FindRecentlyUsed" ? Array.CreateInstance(m.ReturnType.GetGenericArguments()[0], 0) : null));
            return root;
        }

        /// <summary>
        /// Reads a private instance field by name. With these flags GetField finds only fields
        /// declared on the runtime type itself, not private ones of its base classes. A wrong name
        /// makes GetValue throw NullReferenceException.
        /// </summary>
        private static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner);
        }

        [Fact]
        public void TheMatterTransferSendsTheChosenJournalTheDateAndTheMattersFromAndToWithTheirAmounts()
        {
            // Stays null unless the Transfer click reaches SaveInterMatterTransfer, in which case
            // the assertions below fail on it.
            LedgerTransferAggregate sent = null;
            var journal = new Journal { JournalID = 12, JournalName = "Trust", JournalType = (short)JournalType.Trust };
            WorkItem root = Root((m, a) =>
            {
                // Only one journal is offered, so the view's journal can only be JournalID 12.
                if (m.Name == "FindJournals") return new[] { new JournalAggregate { Journal = journal } };
                if (m.Name != "SaveInterMatterTransfer") return null;
                sent = (LedgerTransferAggregate)a[0];
                // A non-null aggregate lets the save path go on; the translator double turns it
                // into a Transaction.
                return new TransactionAggregate();
            });
            var view = root.SmartParts.AddNew<MatterTransferView>();
            view.SetJournalType(JournalType.Trust);
            using (var form = new Form())
            {
                form.Controls.Add(view);
                // Showing the form creates the view's controls, so the grid bindings, the totals
                // label and the button click act as they do on screen.
                form.Show();
                // The grids are bound to binding lists, so adding to them is what the view sees as
                // the user's entries.
                var from = (BindingList<MatterAllocationTarget>)Field<GridControl>(view, "sourceGridControl").DataSource;
                var to = (BindingList<MatterAllocationTarget>)Field<GridControl>(view, "targetGridControl").DataSource;
                // One source of 150 is split over two targets of 100 and 50, so both sides total
                // 150.
                from.Add(new MatterAllocationTarget(new FormattedMatter(new Matter { MatterID = 7 })) { EditAmount = 150m });
                to.Add(new MatterAllocationTarget(new FormattedMatter(new Matter { MatterID = 8 })) { EditAmount = 100m });
                to.Add(new MatterAllocationTarget(new FormattedMatter(new Matter { MatterID = 9 })) { EditAmount = 50m });
                Field<TextEdit>(view, "descriptionTextEdit").Text = "Costs moved";
                Field<DateEdit>(view, "entryDateEdit").DateTime = new DateTime(2026, 3, 31);
                // The label follows the lists: from 150, to 100 + 50 = 150, both shown to two
                // decimals.
                Assert.Equal("Total from: 150.00   Total to: 150.00", Field<LabelControl>(view, "totalsLabel").Text);
                view.Controls.OfType<SimpleButton>().Single(b => b.Text == "Transfer").PerformClick();
            }

            // The form is disposed by now; the captured aggregate holds what the click sent.
            Assert.Equal(12, sent.JournalID);
            Assert.Equal("Costs moved", sent.Description);
            Assert.Equal(new DateTime(2026, 3, 31), sent.EntryDate.Date);
            // Source matters are compared by ID only and targets by AmountApplied, whose 100 and
            // 50 come from EditAmount in list order.
            Assert.Equal(new long?[] { 7 }, sent.SourceMatters.Select(s => s.MatterID));
            Assert.Equal(new[] { 100m, 50m }, sent.TargetMatters.Select(t => t.AmountApplied));
        }

        [Fact]
        public void TheDashboardsProfitAndLossPartShowsTheOfficeJournalsFiguresSinceTheFinancialYearsStart()
        {
            // Captures the criteria the part sends to GetProfitLossStatementReport.
            LANBEREX.WebService.ServiceContracts.Accounting.DataTypes.Reporting.ProfitLossStatementReportCriteria asked = null;
            // Builds a one-row summary list for an account ID and period amount.
            var rows = new Func<long?, decimal, List<GLAccountSummaryData>>((account, amount) => new List<GLAccountSummaryData> { new GLAccountSummaryData { AccountID = account, PeriodAmount = amount } });
            WorkItem root = Root((m, a) =>
            {
                switch (m.Name)
                {
                    // The expected start computed below uses only the month and day of
                    // FinancialYearStart.
                    case "GetAccountingConfig": return new LANBEREX.Accounting.Interface.Configuration.AccountingConfig { FinancialYearStart = new DateTime(2000, 7, 1) };
                    // Journals are offered only for the office type, so JournalIDs can hold only
                    // 11.
                    case "FindJournals": return a[0] as JournalType? == JournalType.Office ? new[] { new JournalAggregate { Journal = new Journal { JournalID = 11 } } } : null;
                    case "GetProfitLossStatementReport":
                        asked = (LANBEREX.WebService.ServiceContracts.Accounting.DataTypes.Reporting.ProfitLossStatementReportCriteria)a[0];
                        return new LANBEREX.WebService.ServiceContracts.Accounting.DataTypes.Reporting.ProfitLossStatementDataSet
                        {
                            DataSets = new[] { new LANBEREX.WebService.ServiceContracts.Accounting.DataTypes.Reporting.ProfitLossStatementData
                            {
                                // Revenue 1000 on account 1 and expenses -400 on account 2; the
                                // other sections carry a single zero row.
                                Revenue = rows(1, 1000m), CostOfSales = rows(null, 0m), Expenses = rows(2, -400m), OtherRevenue = rows(null, 0m), OtherExpenses = rows(null, 0m)
                            } }
                        };
                }
                return null;
            });
            var dashboard = root.SmartParts.AddNew<DashboardView>();
            var part = root.SmartParts.AddNew<LANBEREX.SmartClient.Accounting.Dashboards.ProfitLossDashboardPart>();
            // Registering the part with the dashboard makes it load, so the report request has
            // been captured by the next line.
            dashboard.RegisterPart(part);

            // The expected start is 1 July of this year when today's month is July or later,
            // otherwise of last year; in March, for example, it falls in the previous year.
            var start = new DateTime(DateTime.Today.Month >= 7 ? DateTime.Today.Year : DateTime.Today.Year - 1, 7, 1);
            Assert.Equal(new long[] { 11 }, asked.JournalIDs);
            Assert.Equal(start, asked.PeriodStart);
            Assert.Equal(DateTime.Today, asked.PeriodEnd);
            string shown = part.Controls.OfType<System.Windows.Forms.Label>().Single().Text;
            Assert.Contains(string.Format("Revenue: {0:N2}", 1000m), shown);
            Assert.Contains(string.Format("Expenses: {0:N2}", -400m), shown);
            // The net profit of 600 is revenue 1000 plus expenses -400, so expenses enter signed.
            Assert.Contains(string.Format("Net profit: {0:N2}", 600m), shown);
        }

        [Fact]
        public void TheTrustSettingsPageSavesTheTrustRulesInTheAccountingConfiguration()
        {
            // UnitsPerDay 48 is not on the trust page; it must survive the save unchanged.
            var stored = new LANBEREX.Accounting.Interface.Configuration.AccountingConfig { PreventOverdrawnTrustAccount = true, UnitsPerDay = 48 };
            LANBEREX.Accounting.Interface.Configuration.AccountingConfig saved = null;
            // The page loads from the accounting service's GetAccountingConfig, because the client
            // double that replaces Root's answers null to it.
            WorkItem root = Root((m, a) => m.Name == "GetAccountingConfig" ? stored : null);
            // Root's client double is removed first so the capturing one takes its place.
            root.Services.Remove<IAccountingClientService>();
            root.Services.Add<IAccountingClientService>(Service<IAccountingClientService>.Of((m, a) =>
            {
                if (m.Name == "SaveAccountingConfig") saved = (LANBEREX.Accounting.Interface.Configuration.AccountingConfig)a[0];
                return null;
            }));
            var page = root.SmartParts.AddNew<AccountingTrustConfigView>();
            // Loading must come before the controls are read, or the check box would not reflect
            // the stored config.
            page.LoadSettings();
            Assert.True(Field<CheckEdit>(page, "preventOverdrawnTrustCheckEdit").Checked);
            Field<CheckEdit>(page, "preventOverdrawnTrustCheckEdit").Checked = false;
            Field<CheckEdit>(page, "receiptUnpaidDisbursementCheckEdit").Checked = true;

            Assert.True(page.Commit());
            Assert.False(saved.PreventOverdrawnTrustAccount);
            Assert.True(saved.AllowReceiptOfUnpaidDisbursementFromTrust);
            // 48 coming back shows the page saves the loaded config with its edits, not a fresh
            // one.
            Assert.Equal(48, saved.UnitsPerDay);
        }

        [Fact]
        public void TheDivisionsSettingsPageSavesEachDivisionsAccountingWithItsDivision()
        {
            AccountingDivision[] saved = null;
            WorkItem root = Root((m, a) =>
            {
                // One accounting division with office journal 11, paired with its Division named
                // Sydney.
                if (m.Name == "FindAccountingDivisions") return new[] { new AccountingDivisionAggregate { AccountingDivision = new AccountingDivision { DivisionID = 3, OfficeJournalID = 11 }, Division = new Division { DivisionID = 3, DivisionName = "Sydney" } } };
                if (m.Name == "SaveAccountingDivisions") saved = (AccountingDivision[])a[0];
                return null;
            });
            var page = root.SmartParts.AddNew<AccountingDivisionConfigView>();
            page.LoadSettings();
            // The grid is bound to the array itself, so editing an item edits what Commit later
            // saves.
            var divisions = (AccountingDivision[])Field<GridControl>(page, "divisionGridControl").DataSource;
            Assert.Equal("Sydney", divisions[0].Division.DivisionName);
            divisions[0].InvoiceFooter = "Trust account details on request";

            Assert.True(page.Commit());
            // Exactly one division is saved, and it keeps the office journal it was loaded with.
            Assert.Equal(11, saved.Single().OfficeJournalID);
            Assert.Equal("Trust account details on request", saved.Single().InvoiceFooter);
        }

        [Fact]
        public void TheAutoTextSettingsPageSavesTheEditedTextsAndDeletesTheRemovedOnes()
        {
            IList<AutoText> saved = null;
            long[] deleted = null;
            WorkItem root = Root((m, a) =>
            {
                // Two stored texts, IDs 1 and 2.
                if (m.Name == "FindAutoText") return new List<AutoText> { new AutoText { AutoTextID = 1, Shortcut = "rf" }, new AutoText { AutoTextID = 2, Shortcut = "pd" } };
                // The first argument is the texts to keep; the second is the IDs to delete.
                if (m.Name == "SaveAutoText") { saved = (IList<AutoText>)a[0]; deleted = (long[])a[1]; }
                return null;
            });
            var page = root.SmartParts.AddNew<AutoTextConfigView>();
            page.LoadSettings();
            var texts = (BindingList<AutoText>)Field<GridControl>(page, "autoTextGridControl").DataSource;
            texts[0].Description = "Receipt of funds";
            // Removes stored ID 2 and adds a text with no ID.
            texts.RemoveAt(1);
            texts.Add(new AutoText { Shortcut = "tt" });

            Assert.True(page.Commit());
            Assert.Equal(new[] { "rf", "tt" }, saved.Select(t => t.Shortcut));
            Assert.Equal("Receipt of funds", saved[0].Description);
            // Only stored ID 2 is deleted; the added text is saved, not deleted.
            Assert.Equal(new long[] { 2 }, deleted);
        }
    }
}

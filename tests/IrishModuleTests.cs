using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Threading;
using DevExpress.XtraReports.UI;
using IxmeVex.Accounting.Ireland.Client.Reports;
using IxmeVex.Accounting.Ireland.Interface;
using IxmeVex.Accounting.Ireland.Interface.DataTypes;
using IxmeVex.Accounting.Ireland.Interface.Services;
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Domain.DataTypes;
using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.SmartClient.Accounting.Interface.Services;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Interface.Services;
using LANBEREX.WebService.ServiceContracts;
using LANBEREX.WebService.ServiceContracts.DataTypes;
using Microsoft.Practices.CompositeUI;
using Xunit;

namespace Program.Tests
{
    // 104 and 106: the Irish accounting client's outsource invoice issued report, run from its parameter view through
    // its controller to the accounting services (stood in for by the calls' answers) and the report's lines.
    public class IrishModuleTests
    {
        // Answers a service's calls by the method's name (an empty array where it gives none); every call is noted.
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
                Type type = ((MethodInfo)call.MethodBase).ReturnType;
                object result = answer(call.MethodName, call.InArgs) ?? (type.IsArray ? Array.CreateInstance(type.GetElementType(), 0)
                    : type.IsInterface && type.IsGenericType && type.GetGenericArguments()[0].MakeArrayType().GetInterfaces().Contains(type) ? Array.CreateInstance(type.GetGenericArguments()[0], 0) : null);
                return new ReturnMessage(result, null, 0, call.LogicalCallContext, call);
            }
        }

        private static object Field(object view, string name)
        {
            return view.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(view);
        }

        private static void Set(object view, string editor, string member, object value)
        {
            object control = Field(view, editor);
            control.GetType().GetProperty(member).SetValue(control, value);
        }

        private static IrishInvoiceLedgerReportRow Invoice(string number, string matter, long actingPersonId, bool reversal, params FeeEarnerInvoiceComponent[] components)
        {
            return new IrishInvoiceLedgerReportRow
            {
                InvoiceNumber = number, MatterNumber = matter, ClientID = 3, ClientName = "Murphy", InvoiceDate = new DateTime(2024, 2, 9),
                ActingPersonID = actingPersonId, IsReversal = reversal, Components = components.ToList(),
            };
        }

        [Fact]
        public void TheOutsourceInvoiceIssuedReportAsksForTheSalesOfThePeriodAndListsTheDepartmentsItemsWithTheirFeesAndVat()
        {
            IrishInvoiceLedgerReportCriteria asked = null;
            var data = new IrishInvoiceLedgerReportData
            {
                PeriodStart = new DateTime(2024, 1, 1),
                PeriodEnd = new DateTime(2024, 3, 31),
                Rows = new List<IrishInvoiceLedgerReportRow>
                {
                    Invoice("INV-0107", "M-0042", 11, false,
                        new FeeEarnerInvoiceComponent { InvoiceItemType = InvoiceItemType.Fee, Amount = new Amount(100m, 23m) },
                        new FeeEarnerInvoiceComponent { InvoiceItemType = InvoiceItemType.OutsourceInvoice, Amount = new Amount(50m, 0m) }),
                    Invoice("INV-0108", "M-0042", 11, true,
                        new FeeEarnerInvoiceComponent { InvoiceItemType = InvoiceItemType.Fee, Amount = new Amount(40m, 9.2m) }),
                    Invoice("INV-0109", "M-0077", 12, false,
                        new FeeEarnerInvoiceComponent { InvoiceItemType = InvoiceItemType.Fee, Amount = new Amount(900m, 207m) }),
                },
            };
            var workItem = new WorkItem();
            workItem.Services.Add<IIrishAccountingService>(Service<IIrishAccountingService>.Answering((name, args) =>
            {
                switch (name)
                {
                    case "GetInvoiceLedgerReport": asked = (IrishInvoiceLedgerReportCriteria)args[0]; return data;
                    case "GetEmployeeNameMapping": return new Dictionary<long, string> { { 11, "A. Byrne" }, { 12, "C. Walsh" } };
                    case "GetEmployeeDepartmentMapping": return new Dictionary<long, string> { { 11, "Conveyancing" }, { 12, "Probate" } };
                    case "GetClientLabels": return new Dictionary<long, string>();
                    default: return new IrishJournalEntrySummaryReportData { Rows = new List<IrishJournalEntrySummaryReportDataRow>() };
                }
            }));
            workItem.Services.Add<IAccountingService>(Service<IAccountingService>.Answering((name, args) => new[] { new Account { AccountID = 5 } }));
            workItem.Services.Add<IBusinessCoreService>(Service<IBusinessCoreService>.Answering((name, args) => null));
            workItem.Services.Add<IAccountingClientService>(Service<IAccountingClientService>.Answering((name, args) => null));
            workItem.Services.Add<IEntityTranslatorService>(Service<IEntityTranslatorService>.Answering((name, args) => null));
            workItem.Services.Add<IReportRegistryService>(Service<IReportRegistryService>.Answering((name, args) => null));
            var controller = workItem.Items.AddNew<OutsourceInvoiceIssuedReportController>();
            controller.ReportInfo = new ReportInfo("report://Accounting/Ireland/OutsourceInvoiceIssuedReport");
            var context = new ReportContext();

            controller.ConstructReport(context);
            var view = controller.ParameterView;
            Set(view, "invoiceDateFromDateEdit", "DateTime", data.PeriodStart);
            Set(view, "invoiceDateToDateEdit", "DateTime", data.PeriodEnd);
            Set(view, "departmentCheckEdit", "Checked", true);
            Set(view, "departmentComboBoxEdit", "EditValue", "Conveyancing");
            Set(view, "groupByComboBoxEdit", "SelectedIndex", 0);
            Assert.True(controller.PrepareCriteria(context));
            controller.Execute(context, CancellationToken.None);
            controller.DisplayReport(context);

            Assert.Equal(new[] { TransactionType.Sale }, asked.TransactionTypes);
            Assert.Equal(data.PeriodStart, asked.Period.Min);
            Assert.Equal("Conveyancing", asked.Department);
            var lines = ((XtraReport)controller.Report).Pages.SelectMany(p => p.Lines).ToList();
            Assert.Contains(lines, line => line.Contains("INV-0107  Murphy  M-0042  A. Byrne  Conveyancing  100  0.0  0.0  23  123.0"));
            Assert.Contains(lines, line => line.Contains("INV-0107  Murphy  M-0042  A. Byrne  Conveyancing  0.0  50  0.0  0  50.0"));
            Assert.Contains(lines, line => line.Contains("INV-0108") && line.EndsWith("-40.0  0.00  0.00  -9.20  -49.20"));
            Assert.DoesNotContain(lines, line => line.Contains("INV-0109"));
        }

        [Fact]
        public void TheInvoiceAllocationReportAsksForTheMattersTickedInvoicesAndListsEachFeeEarnersShare()
        {
            InvoiceAllocationReportCriteria asked = null;
            var matter = new LANBEREX.SmartClient.BusinessCore.BusinessEntities.FormattedMatter(new Matter { MatterID = 42, MatterNumber = "M-0042" });
            var invoices = new[] { "INV-0107", "INV-0108" }.Select(n => new InvoiceSummary { Invoice = new Invoice { InvoiceNumber = n } }).ToList();
            var workItem = new WorkItem();
            workItem.Services.Add<IAccountingService>(Service<IAccountingService>.Answering((name, args) =>
                name == "FindInvoicesByMatter" && (long)args[0] == 42 ? new LANBEREX.Infrastructure.Interface.PagedList<InvoiceSummary>(invoices, 2, 0, 10) : null));
            workItem.Services.Add<IIrishAccountingService>(Service<IIrishAccountingService>.Answering((name, args) =>
            {
                asked = (InvoiceAllocationReportCriteria)args[0];
                return new InvoiceAllocationBreakdownReportData
                {
                    MatterNumber = "M-0042",
                    Rows = new List<InvoiceAllocationBreakdownReportDataRow>
                    {
                        new InvoiceAllocationBreakdownReportDataRow
                        {
                            InvoiceNumber = "INV-0108", InvoiceStatus = "Issued",
                            FeeEarnerRows = new List<InvoiceAllocationBreakdownFeeEarnerReportDataRow>
                            {
                                new InvoiceAllocationBreakdownFeeEarnerReportDataRow { FeeEarnerName = "A. Byrne", Amount = 300m, Discount = 30m, AfterDiscount = 270m },
                                new InvoiceAllocationBreakdownFeeEarnerReportDataRow { FeeEarnerName = "C. Walsh", Amount = 100m, Discount = 10m, AfterDiscount = 90m },
                            },
                        },
                    },
                };
            }));
            workItem.Services.Add<IReportRegistryService>(Service<IReportRegistryService>.Answering((name, args) => null));
            var controller = workItem.Items.AddNew<InvoiceAllocationReportController>();
            controller.ReportInfo = new ReportInfo("report://Accounting/Ireland/InvoicesAllocationReport");
            var context = new ReportContext();

            controller.ConstructReport(context);
            var view = controller.ParameterView;
            Assert.False(controller.PrepareCriteria(context));
            Set(view, "matterButtonEdit", "EditValue", matter);
            ((DevExpress.XtraEditors.CheckedListBoxControl)Field(view, "invoicesListBox")).Items[0].CheckState = System.Windows.Forms.CheckState.Unchecked;
            Assert.True(controller.PrepareCriteria(context));
            controller.Execute(context, CancellationToken.None);
            controller.DisplayReport(context);

            Assert.Equal(42, asked.MatterID);
            Assert.Equal(new[] { "INV-0108" }, asked.Invoices.Select(i => i.Invoice.InvoiceNumber));
            var lines = ((XtraReport)controller.Report).Pages.SelectMany(p => p.Lines).ToList();
            Assert.Contains(lines, line => line.Contains("INV-0108") && line.Contains("A. Byrne") && line.EndsWith("300  30  270"));
            Assert.Contains(lines, line => line.Contains("INV-0108") && line.Contains("C. Walsh") && line.EndsWith("100  10  90"));
        }

        // Runs the job as a user who holds every right.
        private static T AsAdmin<T>(Func<T> job)
        {
            var signedIn = Thread.CurrentPrincipal;
            var admin = new LANBEREX.Infrastructure.Domain.User { UserID = 1, UserName = LANBEREX.Infrastructure.Security.BDIdentity.DefaultAdminUserName, SecurityGuid = Guid.NewGuid() };
            Thread.CurrentPrincipal = new LANBEREX.Infrastructure.Security.BDPrincipal(new LANBEREX.Infrastructure.Security.BDIdentity(new Employee { EmployeeID = 1 }, admin, new Group[0], new LANBEREX.Infrastructure.Interface.PermissionStore()),
                new LANBEREX.Infrastructure.Security.BDSecurityToken(Guid.NewGuid()), new Role[0], new List<System.Security.IPermission>());
            try
            {
                return job();
            }
            finally
            {
                Thread.CurrentPrincipal = signedIn;
            }
        }

        // A work item with the Irish module's configuration, the firm's accounting configuration and journals, and the
        // shell's other services, answering nothing.
        private static WorkItem WithServices(bool barristerMode, params JournalAggregate[] journals)
        {
            var translators = new LANBEREX.Infrastructure.Library.Services.EntityTranslatorService();
            translators.RegisterEntityTranslator(new LANBEREX.Accounting.Library.EntityTranslators.JournalTranslator());
            var workItem = new WorkItem();
            workItem.Services.Add<IIrishAccountingService>(Service<IIrishAccountingService>.Answering((name, args) =>
                name == "GetModuleConfig" ? new IrelandAccountingConfig { EnableBarristerMode = barristerMode } : null));
            workItem.Services.Add<IAccountingClientService>(Service<IAccountingClientService>.Answering((name, args) =>
                name == "GetAccountingConfig" ? new LANBEREX.Accounting.Interface.Configuration.AccountingConfig() : null));
            workItem.Services.Add<IAccountingService>(Service<IAccountingService>.Answering((name, args) =>
                name == "GetAccountingConfig" ? new LANBEREX.Accounting.Interface.Configuration.AccountingConfig() : name == "FindJournals" ? journals : (object)null));
            workItem.Services.Add<IEntityTranslatorService>(translators);
            foreach (Type service in new[] { typeof(IConfigurationService), typeof(IActionCatalogService), typeof(IBusinessCoreService),
                typeof(LANBEREX.SmartClient.BusinessCore.Interface.Services.IBusinessCoreClientService), typeof(IReportRegistryService), typeof(IPrintingService),
                typeof(IxmeVex.Infrastructure.Interface.Services.IJobSchedulerService), typeof(LANBEREX.SmartClient.Infrastructure.Interface.IMessageBoxService), typeof(ISmartClientService), typeof(IStorageService), typeof(IWorkspaceLocatorService) })
                workItem.Services.Add(service, typeof(Service<>).MakeGenericType(service).GetMethod("Answering").Invoke(null, new object[] { (Func<string, object[], object>)((name, args) => null) }));
            return workItem;
        }

        // A matter's accounting tabs as the module controllers open them (a work item under the matter's, on its
        // workspace, with the module's accounting client service), for a user who holds every right; gives the
        // tabs' titles and placeholders.
        private static List<KeyValuePair<string, object>> MatterTabs(Func<Microsoft.Practices.CompositeUI.SmartParts.IWorkspace, WorkItem> open, bool barristerMode)
        {
            return AsAdmin(() =>
            {
                var matterWorkItem = WithServices(barristerMode);
                var workspace = new LANBEREX.SmartClient.Infrastructure.CABDevExpress.Workspaces.XtraTabWorkspace();
                var accounting = open(workspace);
                matterWorkItem.WorkItems.Add(accounting);
                accounting.Run();
                return workspace.TabPages.Cast<DevExpress.XtraTab.XtraTabPage>()
                    .Select(page => new KeyValuePair<string, object>(page.Text, Field(page.Controls[0], "typeToBuild"))).ToList();
            });
        }

        [Fact]
        public void AMattersAccountingTabsAreItsSummaryTimeDisbursementsInvoicesRequisitionsLedgersAndControlledMonies()
        {
            var tabs = MatterTabs(workspace => new IxmeVex.Accounting.Client.WorkItems.AccountingMatterWorkItem(workspace), false);

            Assert.Equal(new object[] { typeof(IxmeVex.Accounting.Client.Views.MatterCoverView), typeof(LANBEREX.SmartClient.Accounting.Views.WorkItemEntryListView),
                typeof(LANBEREX.SmartClient.Accounting.Views.MatterDisbursementView), typeof(LANBEREX.SmartClient.Accounting.Views.MatterBillingPlanView),
                typeof(LANBEREX.SmartClient.Accounting.Views.InvoiceListView), typeof(LANBEREX.SmartClient.Accounting.Views.ChequeRequisitionListView),
                typeof(LANBEREX.SmartClient.Accounting.Views.MatterOfficeLedgerView), typeof(LANBEREX.SmartClient.Accounting.Views.MatterOfficeLedgerView),
                typeof(LANBEREX.SmartClient.Accounting.Views.MatterControlledMoneyView) }, tabs.Select(t => t.Value));
        }

        [Fact]
        public void AnIrishMattersInvoicesTabIsTheBarristersListInBarristerModeBesideItsFinancialsAndConsolidatedLedger()
        {
            var tabs = MatterTabs(workspace => new IxmeVex.Accounting.Ireland.Client.WorkItems.AccountingMatterWorkItem(workspace), true);

            Assert.Equal(new[] { "Financials", "Matter Ledger", "Work Items", "Disbursements", "Invoices", "Billing Plan", "Credit Notes", "Requisitions" },
                tabs.Select(t => t.Key).Take(8));
            Assert.Equal(typeof(IxmeVex.Accounting.Ireland.Client.Views.MatterCoverView), tabs[0].Value);
            Assert.Equal(typeof(IxmeVex.Accounting.Ireland.Client.Views.BarristerInvoiceListView), tabs[4].Value);
            Assert.Equal(typeof(LANBEREX.SmartClient.Accounting.Views.InvoiceListView), MatterTabs(workspace => new IxmeVex.Accounting.Ireland.Client.WorkItems.AccountingMatterWorkItem(workspace), false)[4].Value);
        }
    

        [Fact]
        public void TheDirectorySearchKeepsTheEntitiesTheServerGivesBackAndThoseNotMappedAndTheEmployeesTheUserMaySee()
        {
            var workItem = new WorkItem();
            workItem.Services.Add<IxmeVex.Jalravel.Interface.Services.IIntegrationService>(Service<IxmeVex.Jalravel.Interface.Services.IIntegrationService>.Answering((name, args) =>
                (string)args[0] == "Entity" ? new Dictionary<int, long> { { 5, 50 }, { 9, 90 } } : new Dictionary<int, long> { { 1, 10 }, { 2, 20 } }));
            workItem.Services.Add<IBusinessCoreService>(Service<IBusinessCoreService>.Answering((name, args) => name == "GetEntitiesByID"
                ? new List<EntityAggregate> { new EntityAggregate { Entity = new Entity { EntityID = 90 } } }
                : new EmployeeAggregate { Employee = new Employee { EmployeeID = (long)args[0] } }));
            workItem.Services.Add<IProfileService>(Service<IProfileService>.Answering((name, args) => (long)args[0] == 20));
            workItem.Services.Add<IxmeVex.Infrastructure.Client.Interface.INotificationClientService>(Service<IxmeVex.Infrastructure.Client.Interface.INotificationClientService>.Answering((name, args) => null));
            workItem.Services.Add<IxmeVex.Infrastructure.Client.Interface.Services.IJobSchedulerUIService>(Service<IxmeVex.Infrastructure.Client.Interface.Services.IJobSchedulerUIService>.Answering((name, args) => null));
            var controller = workItem.WorkItems.AddNew<LANBEREX.SmartClient.Infrastructure.Interface.ControlledWorkItem<IxmeVex.Accounting.Ireland.Client.ModuleController>>().Controller;

            Assert.Equal(new[] { 5, 7, 9 }, controller.GetAllowedEntities(new List<int> { 5, 7, 9 }));
            CMS.Config.CMSConfigurationSettings.AppSettings["cms.security.check.entities.enabled"] = "true";
            try
            {
                Assert.Equal(new[] { 9, 7 }, controller.GetAllowedEntities(new List<int> { 5, 7, 9 }));
            }
            finally
            {
                CMS.Config.CMSConfigurationSettings.AppSettings["cms.security.check.entities.enabled"] = "";
            }
            Assert.Equal(new[] { 2 }, controller.GetAllowedEmployees(new List<int> { 1, 2, 3 }));
        }
    

        [Fact]
        public void TheInterestPresenterTheContainerBuildsAsksTheIrishServiceForTheMattersNegativeInterestPosted()
        {
            var posted = new List<WorkItemEntry> { new WorkItemEntry() };
            var workItem = WithServices(false).WorkItems.AddNew<WorkItem>();
            workItem.Services.Add<IIrishAccountingService>(Service<IIrishAccountingService>.Answering((name, args) => name == "GetCostRecoveryWorkItemEntries" ? posted : null));
            var presenter = workItem.Items.AddNew<IxmeVex.Accounting.Ireland.Client.Views.Interest.InterestCalculationViewPresenter>();

            Assert.Same(posted, presenter.GetType().GetMethod("NegativeInterestPosted", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(presenter, new object[] { 42, null, null }));
        }

        [Fact]
        public void InBarristerModeRecordingAnOfficeReceiptOpensTheBarristersReceiptInTheMainWorkspace()
        {
            var shown = AsAdmin(() =>
            {
                // the firm's office journal
                var root = WithServices(true, new JournalAggregate { Journal = new Journal { JournalID = 3, JournalName = "Office", JournalType = (short)JournalType.Office },
                    OfficeAccountingDivisions = new AccountingDivision[0], TrustAccountingDivisions = new AccountingDivision[0], JournalAccounts = new List<JournalAccountAggregate>() });
                var main = new LANBEREX.SmartClient.Infrastructure.CABDevExpress.Workspaces.XtraTabWorkspace();
                root.Workspaces.Add(main, "MainWorkspace");
                root.UIExtensionSites.RegisterSite("ContextualMainMenu", new LANBEREX.SmartClient.Infrastructure.CABDevExpress.UIElements.RibbonPageCollectionUIAdapter(new DevExpress.XtraBars.Ribbon.RibbonControl().Pages));
                using (var shell = new System.Windows.Forms.Form())
                {
                    // the shell's main workspace, in its window
                    shell.Controls.Add(main);
                    shell.Show();
                    root.Items.AddNew<IxmeVex.Accounting.Ireland.Client.BarristerModuleActions>().RecordOfficeReceipt(null, null);
                    return main.SmartParts.Cast<object>().Select(part => part.GetType()).ToList();
                }
            });

            Assert.Equal(new[] { typeof(IxmeVex.Accounting.Ireland.Client.Views.BarristerOfficeReceiptView) }, shown);
        }
    }
}

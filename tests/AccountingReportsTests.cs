using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Threading;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Security;
using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Interface.Services;
using LANBEREX.SmartClient.Infrastructure.Library;
using LANBEREX.SmartClient.Infrastructure.Module.Services;
using LANBEREX.WebService.ServiceContracts;
using LANBEREX.WebService.ServiceContracts.Accounting.DataTypes.Reporting;
using LANBEREX.WebService.ServiceContracts.DataTypes;
using LANBEREX.WebService.ServiceContracts.DataTypes.Accounting.Reports;
using Microsoft.Practices.CompositeUI;
using SelbeRa.SmartClient.Accounting.Report;
using SelbeRa.SmartClient.Accounting.Report.Reports;
using Xunit;

namespace Program.Tests
{
    // 029 (the accounting reports module), loaded by the shell from its catalog: its reports are registered, and a
    // report runs from its entry in the registry through its controller and parameter view to the accounting service.
    public class AccountingReportsTests
    {
        /// <summary>A service of the application server as a test answers it (method and arguments); unanswered calls give empty results.</summary>
        private class Fake<T> : RealProxy
        {
            private readonly Func<MethodInfo, object[], object> answer;

            private Fake(Func<MethodInfo, object[], object> answer) : base(typeof(T))
            {
                this.answer = answer;
            }

            public static T Of(Func<MethodInfo, object[], object> answer = null)
            {
                return (T)new Fake<T>(answer ?? ((m, a) => null)).GetTransparentProxy();
            }

            public override IMessage Invoke(IMessage message)
            {
                var call = (IMethodCallMessage)message;
                Type type = ((MethodInfo)call.MethodBase).ReturnType;
                object result = answer((MethodInfo)call.MethodBase, call.Args)
                    ?? (type.IsArray ? Array.CreateInstance(type.GetElementType(), 0)
                        : type.IsInterface && type.IsGenericType ? Array.CreateInstance(type.GetGenericArguments()[0], 0)
                        : type.IsValueType && type != typeof(void) ? Activator.CreateInstance(type) : null);
                return new ReturnMessage(result, null, 0, call.LogicalCallContext, call);
            }
        }

        /// <summary>The shell as 014 makes it, with a catalog of 029 alone, running a test in place of its message loop.</summary>
        private class Shell : SmartClientApplication<WorkItem, Form>
        {
            public string Catalog;
            public Action<WorkItem> BeforeModules;
            public Action<WorkItem> Job;

            protected override void AddServices()
            {
                base.AddServices();
                ((Microsoft.Practices.CompositeUI.Services.FileCatalogModuleEnumerator)RootWorkItem.Services.Get<Microsoft.Practices.CompositeUI.Services.IModuleEnumerator>()).CatalogFilePath = Catalog;
            }

            protected override void AfterShellCreated()
            {
                base.AfterShellCreated();
                BeforeModules(RootWorkItem);
            }

            protected override void Start()
            {
                Job(RootWorkItem);
            }
        }

        /// <summary>The journal of an aggregate, as the accounting module's translator gives it.</summary>
        private class JournalTranslator : IEntityTranslator
        {
            public bool CanTranslate(Type targetType, Type sourceType) { return targetType == typeof(Journal) && sourceType == typeof(JournalAggregate); }
            public bool CanTranslate<TTarget, TSource>() { return CanTranslate(typeof(TTarget), typeof(TSource)); }
            public object Translate(IEntityTranslatorService service, Type targetType, object source) { return ((JournalAggregate)source).Journal; }
            public TTarget Translate<TTarget>(IEntityTranslatorService service, object source) { return (TTarget)Translate(service, typeof(TTarget), source); }
        }

        private static readonly JournalAggregate Office = new JournalAggregate { Journal = new Journal { JournalID = 5, JournalName = "Office" } };

        /// <summary>Loads 029 into the shell with the accounting service answering as given, and runs the job.</summary>
        private static void WithModule(Func<MethodInfo, object[], object> accounting, Action<IReportRegistryService> job)
        {
            string catalog = Path.GetTempFileName();
            File.WriteAllText(catalog, "<SolutionProfile><Modules><ModuleInfo AssemblyFile=\"029_SelbeRaSmartClientAccountingRepo.dll\" /></Modules></SolutionProfile>");
            var shell = new Shell
            {
                Catalog = catalog,
                BeforeModules = root =>
                {
                    root.Services.Add<IAccountingService>(Fake<IAccountingService>.Of((m, a) => m.Name == "FindJournals" ? new[] { Office } : accounting(m, a)));
                    root.Services.Add<IBusinessCoreService>(Fake<IBusinessCoreService>.Of());
                    root.Services.Add<IConfigurationService>(Fake<IConfigurationService>.Of());
                    root.Services.Add<ISmartClientService>(Fake<ISmartClientService>.Of());
                    root.Services.Add<LANBEREX.SmartClient.BusinessCore.Interface.Services.IBusinessCoreClientService>(Fake<LANBEREX.SmartClient.BusinessCore.Interface.Services.IBusinessCoreClientService>.Of());
                    root.Services.Add<IReportService>(Fake<IReportService>.Of());
                    root.Services.Get<IEntityTranslatorService>().RegisterEntityTranslator(new JournalTranslator());
                    root.Services.AddNew<XtraReportRegistryService, IReportRegistryService>();
                },
                Job = root => job(root.Services.Get<IReportRegistryService>())
            };
            var signedIn = Thread.CurrentPrincipal;
            var user = new User { UserID = 7, UserName = "admin", SecurityGuid = Guid.NewGuid() };
            Thread.CurrentPrincipal = new BDPrincipal(new BDIdentity(user, new Group[0], new LANBEREX.Infrastructure.Interface.PermissionStore()),
                new BDSecurityToken(Guid.NewGuid()), new Role[0], new List<System.Security.IPermission>());
            try
            {
                shell.Run();
            }
            finally
            {
                Thread.CurrentPrincipal = signedIn;
                File.Delete(catalog);
            }
        }

        private static IReportController Prepared(IReportRegistryService registry, string report, Action<Control> choose = null)
        {
            IReportController controller = registry.RunReport(report, new ReportContext());
            var view = (Control)controller.ParameterView;
            view.CreateControl();
            choose?.Invoke(view);
            return controller;
        }

        private static T Editor<T>(Control view, string name) where T : Control
        {
            return (T)view.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(view);
        }

        [Fact]
        public void TheTrialBalanceRunsFromItsEntryThroughItsViewToTheLedgerSummary()
        {
            GeneralLedgerReportCriteria asked = null;
            string[] lines = null;
            ReportInfo entry = null;
            WithModule((m, a) =>
            {
                if (m.Name != "GetGeneralLedgerSummary")
                    return null;
                asked = (GeneralLedgerReportCriteria)a[0];
                return new[] { new AccountSummary(new Account { AccountID = 1, AccountName = "Bank", AccountCode = "1000" }) { JournalID = 5 } };
            }, registry =>
            {
                entry = registry.FindReports("report://Accounting/Report/TrialBalanceReport").Single();
                IReportController controller = Prepared(registry, entry.ReportName);
                var context = new ReportContext();
                Assert.True(controller.PrepareCriteria(context));
                controller.Execute(context, CancellationToken.None);
                controller.DisplayReport(context);
                lines = ((TrialBalanceReport)controller.Report).Pages.SelectMany(p => p.Lines).ToArray();
            });

            Assert.Equal("Trial Balance Report", entry.DisplayName);
            Assert.Equal(new[] { "Office" }, entry.Categories);
            Assert.Equal(new long[] { 5 }, asked.JournalIDs);
            Assert.Equal(DateTime.Today, asked.EndDate);
            Assert.Contains(lines, l => l.Contains("Journals: Office"));
            Assert.Contains(lines, l => l.Contains("Bank") && l.Contains("1000") && l.Contains("Unspecified"));
        }

        [Fact]
        public void TheTrialBalanceDoesNotRunForAPeriodThatEndsBeforeItStarts()
        {
            bool fetched = false;
            string error = null;
            WithModule((m, a) => { fetched |= m.Name == "GetGeneralLedgerSummary"; return null; }, registry =>
            {
                Control view = null;
                IReportController controller = Prepared(registry, "report://Accounting/Report/TrialBalanceReport", v =>
                {
                    view = v;
                    Editor<DateEdit>(v, "startDateEdit").DateTime = DateTime.Today.AddDays(1);
                });
                Assert.False(controller.PrepareCriteria(new ReportContext()));
                var errors = (DevExpress.XtraEditors.DXErrorProvider.DXErrorProvider)typeof(LANBEREX.SmartClient.Infrastructure.Library.Views.BaseView)
                    .GetField("ErrorProvider", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(view);
                error = errors.GetError(Editor<DateEdit>(view, "startDateEdit"));
            });

            Assert.False(fetched);
            Assert.Equal("Start Date must be earlier than End Date.", error);
        }

        [Fact]
        public void TheBalanceSheetsComparisonThisTimeLastYearFollowsAPointInTimeChosenAfterIt()
        {
            SFPoReportCriteria asked = null;
            WithModule((m, a) => m.Name == "GetAccountingConfig" ? new LANBEREX.Accounting.Interface.Configuration.AccountingConfig { FinancialYearStart = new DateTime(2000, 7, 1) } : null, registry =>
            {
                IReportController controller = Prepared(registry, "report://Accounting/BalanceSheetReport", v =>
                {
                    Func<ComboBoxEdit, LANBEREX.Accounting.Interface.DataTypes.GLReportPointInTimeType, object> item = (combo, type) => combo.Properties.Items.Cast<LANBEREX.Accounting.Interface.DataTypes.GLReportPointInTimeTypeInfo>()
                        .Single(i => (LANBEREX.Accounting.Interface.DataTypes.GLReportPointInTimeType)i.InternalValue == type);
                    Editor<CheckEdit>(v, "secondPeriodCheckEdit").Checked = true;
                    var second = Editor<ComboBoxEdit>(v, "secondRangeComboBoxEdit");
                    second.EditValue = item(second, LANBEREX.Accounting.Interface.DataTypes.GLReportPointInTimeType.ThisTimeLastYear);
                    var first = Editor<ComboBoxEdit>(v, "firstRangeComboBoxEdit");
                    first.EditValue = item(first, LANBEREX.Accounting.Interface.DataTypes.GLReportPointInTimeType.ThisTimeLastMonth);
                });
                Assert.True(controller.PrepareCriteria(new ReportContext()));
                asked = ((SelbeRa.SmartClient.Accounting.Report.Views.BalanceSheetReportParameterView)controller.ParameterView).GetCriteria();
            });

            Assert.Equal(DateTime.Today.AddMonths(-1), asked.PointInTime.DateTime);
            Assert.Equal(DateTime.Today.AddMonths(-1).AddYears(-1), asked.ComparisonPointInTime);
        }
    }
}

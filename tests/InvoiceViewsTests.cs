using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Threading;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.Infrastructure.Security;
using LANBEREX.SmartClient.Accounting;
using LANBEREX.SmartClient.Accounting.Interface.Services;
using LANBEREX.SmartClient.BusinessCore.Interface.Services;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.SmartClient.Infrastructure.Interface.Services;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.Accounting.Constants;
using LANBEREX.SmartClient.Accounting.Controllers;
using LANBEREX.SmartClient.Accounting.Views;
using LANBEREX.SmartClient.Accounting.WorkItems;
using LANBEREX.WebService.ServiceContracts;
using LANBEREX.WebService.ServiceContracts.DataTypes;
using InvoiceSearchCriteria = LANBEREX.WebService.ServiceContracts.DataTypes.InvoiceSearchCriteria;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;
using LANBEREX.Infrastructure.Interface.EventArgs;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using Xunit;

namespace Program.Tests
{
    // 107's invoice views: the invoice picker, the invoice list, the issue-invoice wizard.
    public class InvoiceViewsTests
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
                object result = answer((MethodInfo)call.MethodBase, call.Args)
                    ?? (type.IsValueType && type != typeof(void) ? Activator.CreateInstance(type) : null)
                    ?? (type.IsGenericType && typeof(System.Collections.IEnumerable).IsAssignableFrom(type) // an empty list where the service finds none
                        ? Activator.CreateInstance(type.IsInterface ? typeof(List<>).MakeGenericType(type.GetGenericArguments()[0]) : type) : null)
                    ?? (type.IsArray ? Array.CreateInstance(type.GetElementType(), 0) : null);
                return new ReturnMessage(result, null, 0, call.LogicalCallContext, call);
            }
        }

        [Fact]
        public void TypedTextThatFindsOneIssuedInvoiceBecomesThePickersValue()
        {
            InvoiceSearchCriteria searched = null;
            var root = new WorkItem();
            root.Services.Add<IAccountingService>(Service<IAccountingService>.Of((m, a) =>
            {
                if (m.Name != "FindInvoicesByCriteria") return null;
                searched = (InvoiceSearchCriteria)a[0];
                return new PagedList<InvoiceSummary>(new[] { new InvoiceSummary { Invoice = new Invoice { InvoiceID = 7, InvoiceNumber = "INV-7" } } }, 1, 0, 200);
            }));
            root.Services.Add<IEntityTranslatorService>(Service<IEntityTranslatorService>.Of((m, a) => new FormattedInvoice(((InvoiceSummary)a[0]).Invoice)));
            var edit = new ButtonEdit();
            var selector = new InvoiceSelector(edit) { WorkItem = root };
            root.Items.Add(selector);

            edit.EditValue = "INV-7";

            Assert.Equal(7L, ((FormattedInvoice)edit.EditValue).InvoiceID);
            Assert.Equal("INV-7", searched.QuickSearchText);
            Assert.Equal(new[] { InvoiceStatusType.Issued }, searched.InvoiceStatus);
        }

        private static WorkItem Root(Func<MethodInfo, object[], object> accounting)
        {
            var root = new WorkItem();
            root.Services.Add<IAccountingService>(Service<IAccountingService>.Of(accounting));
            root.Services.Add<IBusinessCoreService>(Service<IBusinessCoreService>.Of(accounting));
            root.Services.Add<IAccountingClientService>(Service<IAccountingClientService>.Of((m, a) => m.Name == "GetAccountingConfig" ? new LANBEREX.Accounting.Interface.Configuration.AccountingConfig() : null));
            root.Services.Add<IReportRegistryService>(Service<IReportRegistryService>.Of());
            root.Services.Add<IPrintingService>(Service<IPrintingService>.Of());
            root.Services.Add<IActionCatalogService>(Service<IActionCatalogService>.Of());
            root.Services.Add<IBusinessCoreClientService>(Service<IBusinessCoreClientService>.Of());
            root.Services.Add<IWorkspaceLocatorService>(Service<IWorkspaceLocatorService>.Of());
            root.Services.Add<IConfigurationService>(Service<IConfigurationService>.Of());
            root.Services.Add<IEntityTranslatorService>(Service<IEntityTranslatorService>.Of());
            root.Services.Add<IMessageBoxService>(Service<IMessageBoxService>.Of());
            root.Services.Add<IStorageService>(Service<IStorageService>.Of());
            root.Services.Add<ISmartClientService>(Service<ISmartClientService>.Of());
            root.Services.Add<IProfileService>(Service<IProfileService>.Of());
            root.Services.Add<IxmeVex.Infrastructure.Interface.Services.IJobSchedulerService>(Service<IxmeVex.Infrastructure.Interface.Services.IJobSchedulerService>.Of());
            return root;
        }

        private static object Field(object owner, string name)
        {
            return owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner);
        }

        [Fact]
        public void ADraftTheApprovalStreamClaimsIsSentForApprovalNotFinalised()
        {
            var signedIn = Thread.CurrentPrincipal;
            var admin = new User { UserID = 1, UserName = BDIdentity.DefaultAdminUserName, SecurityGuid = Guid.NewGuid() };
            Thread.CurrentPrincipal = new BDPrincipal(new BDIdentity(new Employee { EmployeeID = 1 }, admin, new Group[0], new PermissionStore()),
                new BDSecurityToken(Guid.NewGuid()), new Role[0], new List<System.Security.IPermission>());
            try
            {
                var root = Root((m, a) => m.Name == "InvoicesSubjectToApprovalStreamStep" ? new List<long>((List<long>)a[0]) : null);
                var view = root.SmartParts.AddNew<InvoiceListView>();
                var draft = new FormattedInvoice(new Invoice { InvoiceID = 3, MatterID = 9, Status = (short)InvoiceStatusType.Draft });
                ((IInvoiceListView)view).UpdateView(new PagedList<FormattedInvoice>(new[] { draft }, 1, 0, 200), null);

                var grid = (DevExpress.XtraGrid.Views.Grid.GridView)Field(view, "invoiceDataGridView");
                grid.SelectRow(grid.GetRowHandle(0));

                Assert.False(((BarItem)Field(view, "finaliseInvoiceBarButtonItem")).Enabled);
                Assert.True(((BarItem)Field(view, "seekApprovalBarButtonItem")).Enabled);
                Assert.True(((BarItem)Field(view, "cancelInvoiceBarButtonItem")).Enabled);
                Assert.False(((BarItem)Field(view, "payInvoiceBarButtonItem")).Enabled);
            }
            finally
            {
                Thread.CurrentPrincipal = signedIn;
            }
        }

        [Fact]
        public void TheInvoiceListOpenedBeforeAnySearchLoadsAndLaterSearchesStillRun()
        {
            int searches = 0;
            var root = Root((m, a) =>
            {
                if (m.Name != "FindInvoicesByCriteria") return null;
                searches++;
                return new PagedList<InvoiceSummary>(new InvoiceSummary[0], 0, 0, 200);
            });
            var presenter = root.SmartParts.AddNew<InvoiceListView>().Presenter;

            // The default list, as the management list asks for it when it opens, before any search was made.
            Assert.True(presenter.LoadDefaultData(new PageInfo(0, 200)).Wait(5000));
            Assert.True(presenter.FindBySearchCriteria(new LANBEREX.SmartClient.Accounting.Views.InvoiceSearchCriteria { Keyword = "Smith" }, new PageInfo(0, 200)).Wait(5000));

            Assert.Equal(2, searches);
        }

        [Fact]
        public void ASupercededInvoicesNotificationIsDismissedADayAfterItsLastChange()
        {
            var superceded = new Invoice { Status = (short)InvoiceStatusType.Superceded, LastUpdatedOn = DateTime.UtcNow.AddDays(-2) };
            var draft = new Invoice { Status = (short)InvoiceStatusType.Draft, LastUpdatedOn = DateTime.UtcNow.AddDays(-2) };

            Assert.True(new InvoiceNotificationUIController(new InvoiceSummary { Invoice = superceded }).ShouldDismiss);
            Assert.False(new InvoiceNotificationUIController(new InvoiceSummary { Invoice = draft }).ShouldDismiss);
        }

        [Fact]
        public void AdjustingAnEmployeesFeesToHalfSharesTheCutInProportionToEachFee()
        {
            var root = Root((m, a) => null);
            var presenter = root.WorkItems.AddNew<IssueInvoiceWorkItem>().Items.AddNew<AdjustInvoiceViewPresenter>();
            try
            {
                var invoice = new FormattedInvoice(new Invoice());
                var small = new FormattedInvoiceItem(invoice, new InvoiceItem { ItemType = (short)InvoiceItemType.Fee, UnitPrice = 100 });
                var large = new FormattedInvoiceItem(invoice, new InvoiceItem { ItemType = (short)InvoiceItemType.Fee, UnitPrice = 300 });
                invoice.RootInvoiceItems.Add(small);
                invoice.RootInvoiceItems.Add(large);

                presenter.AdjustTotal(invoice, new AdjustmentInstruction { AdjustByEmployee = true, AdjustByRatio = 0.5m });

                Assert.Equal(50m, small.EditLineTotal);
                Assert.Equal(150m, large.EditLineTotal);
            }
            finally
            {
                presenter.Dispose();
            }
        }

        [Fact]
        public void EditingAnInvoiceInPlaceRunsTheWizardOnTheAdjustmentPageAlone()
        {
            var root = Root((m, a) => null);
            root.Workspaces.Add(new LANBEREX.SmartClient.Infrastructure.CABDevExpress.Workspaces.XtraTabWorkspace(), "MainWorkspace");
            root.Services.Add<IDistributionService>(Service<IDistributionService>.Of());
            var draft = new FormattedInvoice(new Invoice { InvoiceID = 3, MatterID = 9, Matter = new Matter { MatterID = 9, Client = new Client { ClientID = 4 } } });
            var wizard = new IssueInvoiceWorkItem(new[] { draft }, InvoiceAction.Edit, false, null, true);
            root.WorkItems.Add(wizard);
            System.Windows.Forms.Control page = null;
            try
            {
                wizard.Run();

                var target = Assert.Single(wizard.TargetInvoices);
                Assert.Same(draft, target.PrototypeInvoice);
                Assert.True(target.InPlaceEdit);
                Assert.Equal(InvoiceProcessStatusTypes.PendingCreation, target.InvoiceProcessStatus);
                var view = Assert.Single(wizard.SmartParts.FindByType<IssueInvoiceView>());
                page = Assert.IsType<AdjustInvoiceView>(Assert.Single((List<LANBEREX.SmartClient.Infrastructure.Library.UI.IWizardPage>)Field(view, "sequence")));
            }
            finally
            {
                // The adjustment's presenter runs a preparation thread until it is disposed.
                page?.Dispose();
            }
        }

        [Fact]
        public void AnEmployeesBudgetMonthsAreSavedUnderTheChosenBudgetType()
        {
            IList<EmployeeBudgetAggregate> saved = null;
            var root = Root((m, a) =>
            {
                if (m.Name == "GetAccountingConfig") return new LANBEREX.Accounting.Interface.Configuration.AccountingConfig();
                if (m.Name == "FindMattersByCriteriaSet") return new LANBEREX.WebService.ServiceContracts.BusinessCore.DataTypes.MatterPagedList { Results = new PagedList<MatterSimpleAggregate>() };
                if (m.Name == "SaveAccountingEmployee") saved = (IList<EmployeeBudgetAggregate>)a[1];
                return null;
            });
            var view = root.SmartParts.AddNew<EmployeeBillingView>();
            view.CreateControl();
            var employee = new FormattedEmployee(new Employee { EmployeeID = 5 });
            root.EventTopics["BusinessCore.EmployeeEditEmployeeChanged"].Fire(this, new EventArgs<FormattedEmployee>(employee), null, PublicationScope.Global);
            view.OnPageActivate();
            // The billing grades load in the background and come back through the UI thread.
            for (var tries = 0; tries < 500 && Field(Field(view, "_billingGradeEditView"), "employeeBillingGrades") == null; tries++)
            {
                Thread.Sleep(10);
            }

            view.Commit();
            root.EventTopics["BusinessCore.EmployeeEditEmployeeCommitted"].Fire(this, new EventArgs<FormattedEmployee>(employee), null, PublicationScope.Global);

            // The budget editor fills the twelve months of the financial year for the first budget type.
            Assert.Equal(12, saved.Count);
            Assert.All(saved, b => Assert.Equal((short)FeeEarnerBudgetType.ChargeableTarget, b.EmployeeBudget.BudgetType));
        }

        [Fact]
        public void AReplacedSignatureIsDeletedOnlyOnceTheEmployeeIsSaved()
        {
            var deleted = new List<string>();
            var root = Root((m, a) => m.Name == "GetAccountingConfig" ? new LANBEREX.Accounting.Interface.Configuration.AccountingConfig()
                : m.Name == "FindMattersByCriteriaSet" ? new LANBEREX.WebService.ServiceContracts.BusinessCore.DataTypes.MatterPagedList { Results = new PagedList<MatterSimpleAggregate>() } : (object)null);
            root.Services.Remove<IStorageService>();
            root.Services.Add<IStorageService>(Service<IStorageService>.Of((m, a) =>
            {
                if (m.Name == "Delete") deleted.Add(((Uri)a[0]).OriginalString);
                return m.Name == "Upload" ? new TransferRequest { Location = new Uri("evlalin:///EmployeeSignature/new.png") } : null;
            }));
            var view = root.SmartParts.AddNew<EmployeeBillingView>();
            view.CreateControl();
            var employee = new FormattedEmployee(new Employee { EmployeeID = 5, StorageID = "evlalin:///EmployeeSignature/old.png" });
            root.EventTopics["BusinessCore.EmployeeEditEmployeeChanged"].Fire(this, new EventArgs<FormattedEmployee>(employee), null, PublicationScope.Global);
            view.OnPageActivate();
            for (var tries = 0; tries < 500 && Field(Field(view, "_billingGradeEditView"), "employeeBillingGrades") == null; tries++)
            {
                Thread.Sleep(10);
            }
            // A new signature picked on the page.
            var png = new System.IO.MemoryStream();
            new System.Drawing.Bitmap(2, 2).Save(png, System.Drawing.Imaging.ImageFormat.Png);
            view.GetType().GetField("signatureImage", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(view, System.Drawing.Image.FromStream(png));
            ((ButtonEdit)Field(view, "signatureButtonEdit")).Text = "new.png";

            view.Commit();

            // The employee is not saved yet and still points at the old signature.
            Assert.Empty(deleted);
            root.EventTopics["BusinessCore.EmployeeEditEmployeeCommitted"].Fire(this, new EventArgs<FormattedEmployee>(employee), null, PublicationScope.Global);
            Assert.Equal("evlalin:///EmployeeSignature/new.png", employee.StorageID);
            Assert.Equal(new[] { "evlalin:///EmployeeSignature/old.png" }, deleted);
        }
    }
}

/*
 * Runs the purchase list, its picker and the open-purchase path on real views inside a CompositeUI
 * work item tree. Screen builds a root work item whose services are RealProxy objects from
 * Service<T>, and it routes IAccountingService calls by method name to a lambda given by each
 * test. The lambdas record the search criteria sent and return purchases built by Purchase.
 * SignedIn wraps each view's lifetime in a signed-in principal, and Field reaches private controls
 * so the tests can read grids and press buttons as a user would.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Threading;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraGrid.Views.Grid;
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.Infrastructure.Library.Services;
using LANBEREX.Infrastructure.Security;
using LANBEREX.SmartClient.Accounting.Interface.Services;
using LANBEREX.SmartClient.Accounting.Views;
using LANBEREX.SmartClient.BusinessCore.Interface.Services;
using LANBEREX.SmartClient.Infrastructure.CABDevExpress.UIElements;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.SmartClient.Infrastructure.Interface.Services;
using LANBEREX.WebService.ServiceContracts;
using LANBEREX.WebService.ServiceContracts.Accounting.DataTypes;
using LANBEREX.WebService.ServiceContracts.DataTypes;
using Microsoft.Practices.CompositeUI;
using SelbeRa.SmartClient.Accounting.Interface.BusinessEntities;
using Xunit;

namespace Program.Tests
{
    // 107's purchase list, its selector and the office work item controller that opens a purchase or a payment.
    public class PurchaseListTests
    {
        /// <summary>
        /// Creates a transparent proxy that implements interface T. Every call on it arrives at
        /// Invoke, so this one class can answer any service interface without implementing its
        /// members.
        /// </summary>
        private class Service<T> : RealProxy
        {
            private readonly Func<string, object[], object> answer;

            private Service(Func<string, object[], object> answer) : base(typeof(T))
            {
                this.answer = answer;
            }

            /// <summary>Answers as given, else an empty array for an array, a default for a value.</summary>
            public static T Of(Func<string, object[], object> answer = null)
            {
                // When no answer is given, every call returns null, which leaves the result to
                // Invoke's fallbacks.
                return (T)new Service<T>(answer ?? ((m, a) => null)).GetTransparentProxy();
            }

            public override IMessage Invoke(IMessage message)
            {
                var call = (IMethodCallMessage)message;
                Type type = ((MethodInfo)call.MethodBase).ReturnType;
                // The answer receives only the method name and arguments, so overloads sharing a
                // name share one answer.
                object result = answer(call.MethodName, call.Args);
                // A null result for an array return type becomes an empty array, so callers can
                // iterate over it without a null check.
                if (result == null && type.IsArray)
                    result = Array.CreateInstance(type.GetElementType(), 0);
                // A generic interface return type gets an empty array of its first type argument
                // when that array type implements the interface. For example, IEnumerable<int>
                // gets new int[0]. A dictionary interface fails this check and stays null.
                if (result == null && type.IsGenericType && type.IsInterface && type.GetGenericArguments()[0].MakeArrayType().GetInterfaces().Contains(type))
                    result = Array.CreateInstance(type.GetGenericArguments()[0], 0);
                // A null result for a value type becomes the type's default. Void is excluded
                // because no instance of it can be created.
                if (result == null && type.IsValueType && type != typeof(void))
                    result = Activator.CreateInstance(type);
                return new ReturnMessage(result, null, 0, call.LogicalCallContext, call);
            }
        }

        /// <summary>
        /// A screen's work item under a root with the services the accounting screens ask for, the purchase
        /// translators the accounting module registers, and the contextual ribbon site its workspace gives it.
        /// </summary>
        private static WorkItem Screen(Func<string, object[], object> accounting, System.Windows.Forms.Form shell = null)
        {
            // Services are added to the root, so the child returned at the end, and any work item
            // the views create under it, find them by looking up the parent chain.
            var root = new WorkItem();
            // The translators here are real ones, so the server's DisbursementSetSummary records
            // can become the FormattedDisbursementSet rows that the grid asserts cast to.
            var translators = new EntityTranslatorService();
            translators.RegisterEntityTranslator(new LANBEREX.Accounting.Library.EntityTranslators.DisbursementTranslator());
            translators.RegisterEntityTranslator(new LANBEREX.SmartClient.Accounting.EntityTranslators.FormattedDisbursementSetTranslator());
            root.Services.Add<IEntityTranslatorService>(translators);
            root.Services.Add<IAccountingService>(Service<IAccountingService>.Of(accounting));
            root.Services.Add<IBusinessCoreService>(Service<IBusinessCoreService>.Of());
            // GetAccountingConfig returns a real config object; every other client-service call
            // falls back to the proxy's defaults.
            root.Services.Add<IAccountingClientService>(Service<IAccountingClientService>.Of((m, a) => m == "GetAccountingConfig" ? new LANBEREX.Accounting.Interface.Configuration.AccountingConfig() : null));
            root.Services.Add<IBusinessCoreClientService>(Service<IBusinessCoreClientService>.Of());
            root.Services.Add<IActionCatalogService>(Service<IActionCatalogService>.Of());
            root.Services.Add<IConfigurationService>(Service<IConfigurationService>.Of());
            root.Services.Add<IMessageBoxService>(Service<IMessageBoxService>.Of());
            root.Services.Add<IStorageService>(Service<IStorageService>.Of());
            root.Services.Add<ISmartClientService>(Service<ISmartClientService>.Of());
            root.Services.Add<IReportRegistryService>(Service<IReportRegistryService>.Of());
            root.Services.Add<IPrintingService>(Service<IPrintingService>.Of());
            root.Services.Add<IWorkspaceLocatorService>(Service<IWorkspaceLocatorService>.Of());
            root.Services.Add<IxmeVex.Infrastructure.Interface.Services.IJobSchedulerService>(Service<IxmeVex.Infrastructure.Interface.Services.IJobSchedulerService>.Of());
            // Registers ContextualMainMenu over a ribbon's page collection, which gives views that
            // add ribbon items a site to add them to.
            root.UIExtensionSites.RegisterSite("ContextualMainMenu", new RibbonPageCollectionUIAdapter(new RibbonControl().Pages));
            // Only the open-purchase test passes a shell, because that test expects the opened
            // purchase view inside MainWorkspace.
            if (shell != null)
            {
                // the shell's main workspace, in its window
                var main = new LANBEREX.SmartClient.Infrastructure.CABDevExpress.Workspaces.XtraTabWorkspace();
                shell.Controls.Add(main);
                root.Workspaces.Add(main, "MainWorkspace");
            }
            // The tests treat this child work item as the screen; RootWorkItem from it reaches the
            // root's services and workspaces.
            return root.WorkItems.AddNew<WorkItem>();
        }

        /// <summary>
        /// Builds one server summary with the given id, supplier, balance and items, and a
        /// reference of INV plus the id, so purchase 3 is INV3. The set's status is Paid, so the
        /// Unpaid filter is checked on the criteria sent to the server, not on the rows returned.
        /// </summary>
        private static DisbursementSetSummary Purchase(long id, long supplierId, decimal balance, params Disbursement[] items)
        {
            var purchase = new DisbursementSet { DisbursementSetID = id, SupplierID = supplierId, SupplierRef = "INV" + id, PaymentStatus = (short)PaymentStatusType.Paid, EntryDate = new DateTime(2024, 6, 3), DueDate = new DateTime(2024, 7, 3) };
            purchase.Disbursements.Assign(items);
            return new DisbursementSetSummary { DisbursementSet = purchase, Balance = balance };
        }

        private static void SignedIn(Action job)
        {
            // The caller's principal is saved here and restored in finally, so the signed-in user
            // cannot carry over to later tests on the same thread.
            var signedIn = Thread.CurrentPrincipal;
            var user = new User { UserID = 7, UserName = "clerk", SecurityGuid = Guid.NewGuid() };
            Thread.CurrentPrincipal = new BDPrincipal(new BDIdentity(user, new Group[0], new PermissionStore()),
                new BDSecurityToken(Guid.NewGuid()), new Role[0], new List<System.Security.IPermission>());
            try
            {
                job();
            }
            finally
            {
                Thread.CurrentPrincipal = signedIn;
            }
        }

        private static T Field<T>(object target, string name)
        {
            // Reads a private instance field declared on the object's own type. A misspelt name
            // makes GetField return null, which fails here with a NullReferenceException.
            return (T)target.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(target);
        }

        [Fact]
        public void ThePurchaseListShowsThePurchasesAwaitingPaymentFromTheServer()
        {
            var asked = new List<LANBEREX.WebService.ServiceContracts.DataTypes.DisbursementSearchCriteria>();
            var screen = Screen((m, a) =>
            {
                // Only FindPurchasesByCriteria is answered. Each criteria object is recorded so
                // the asserts can check every request, including the one sent after
                // SetContextSupplier.
                if (m != "FindPurchasesByCriteria") return null;
                asked.Add((LANBEREX.WebService.ServiceContracts.DataTypes.DisbursementSearchCriteria)a[0]);
                // Filters on the latest criteria: with no SupplierID both purchases come back, and
                // with SupplierID 8 only purchase 4 does.
                var found = new[] { Purchase(3, 7, 120m), Purchase(4, 8, 80.5m) }.Where(p => asked.Last().SupplierID == null || p.DisbursementSet.SupplierID == asked.Last().SupplierID).ToArray();
                return new PagedList<DisbursementSetSummary>(found, found.Length, 0, 200);
            });
            SignedIn(() =>
            {
                var view = screen.SmartParts.AddNew<PurchaseListView>();
                // The grid is read right after this call, so the first search must already have
                // run by the time CreateControl returns.
                view.CreateControl();

                var grid = Field<GridView>(view, "disbursementGridView");
                Assert.Equal(2, grid.RowCount);
                var first = (FormattedDisbursementSet)grid.GetRow(0);
                Assert.Equal(3L, first.DisbursementSetID);
                Assert.Equal(120m, first.Balance);
                // Every request, both the first load and the supplier filter, must ask only for
                // Unpaid purchases.
                Assert.All(asked, c => Assert.Equal(new[] { PaymentStatusType.Unpaid }, c.PaymentStatus));
                // The first row must be selected after loading, without any click.
                Assert.Same(first, view.SelectedDisbursement);

                // Kept to one supplier, the list asks the server for that supplier's purchases alone.
                view.SetContextSupplier(8);
                // After SetContextSupplier(8), the grid must hold exactly one row, purchase 4, and
                // the last request must carry supplier 8.
                Assert.Equal(4L, ((FormattedDisbursementSet)Assert.Single(Enumerable.Range(0, grid.RowCount).Select(grid.GetRow))).DisbursementSetID);
                Assert.Equal(8L, asked.Last().SupplierID);
                view.Dispose();
            });
        }

        [Fact]
        public void APaidPurchaseWithABilledItemOpensFromTheListReadOnlyInTheMainWorkspace()
        {
            // Holds the id that GetPurchaseByID receives; it stays 0 if the view never loads a
            // purchase.
            long asked = 0;
            SignedIn(() =>
            {
                using (var shell = new System.Windows.Forms.Form())
                {
                    var screen = Screen((m, a) =>
                    {
                        if (m == "FindPurchasesByCriteria")
                            return new PagedList<DisbursementSetSummary>(new[] { Purchase(3, 7, 0m, new Disbursement { BillingStatus = (short)BillingStatusType.Billed }) }, 1, 0, 200);
                        if (m != "GetPurchaseByID") return null;
                        asked = (long)a[0];
                        // The aggregate carries an empty ledger entry array rather than null.
                        return new DisbursementSetAggregate { DisbursementSet = Purchase(3, 7, 0m).DisbursementSet, LedgerEntries = new LedgerEntryTransactionAggregate[0] };
                    }, shell);
                    var list = screen.SmartParts.AddNew<PurchaseListView>();
                    list.CreateControl();
                    // The shell is shown before the click, so the main workspace has a live window
                    // to host the opened view.
                    shell.Show();

                    // PerformClick runs the open button's handler as a user click would, acting on
                    // the first row, which is selected on load.
                    Field<DevExpress.XtraBars.BarButtonItem>(list, "openDisbursementBarButtonItem").PerformClick();

                    // The office work item controller opened the purchase screen on purchase 3, with nothing to edit.
                    var view = screen.RootWorkItem.WorkItems.FindByType<ControlledWorkItem<LANBEREX.SmartClient.Accounting.Controllers.OfficeWorkItemController>>().Single().SmartParts.FindByType<RecordPurchaseView>().Single();
                    Assert.Contains(view, screen.RootWorkItem.Workspaces["MainWorkspace"].SmartParts.Cast<object>());
                    Assert.Equal(3L, asked);
                    // A disabled details group is what shows that nothing can be edited.
                    Assert.False(Field<DevExpress.XtraEditors.GroupControl>(view, "purchaseDetailsGroupControl").Enabled);
                }
            });
        }

        [Fact]
        public void ThePurchasePickerOffersThePurchasesAwaitingPaymentAndGivesBackTheOneChosen()
        {
            var asked = new List<LANBEREX.WebService.ServiceContracts.DataTypes.DisbursementSearchCriteria>();
            var screen = Screen((m, a) =>
            {
                if (m != "FindPurchasesByCriteria") return null;
                asked.Add((LANBEREX.WebService.ServiceContracts.DataTypes.DisbursementSearchCriteria)a[0]);
                return new PagedList<DisbursementSetSummary>(new[] { Purchase(3, 7, 120m), Purchase(4, 8, 80.5m) }, 2, 0, 200);
            });
            SignedIn(() =>
            {
                using (var shell = new System.Windows.Forms.Form())
                {
                    // the shell's docking workspace, where pickers float
                    screen.Workspaces.Add(new LANBEREX.SmartClient.Infrastructure.Library.UI.DockingWorkspace(new DevExpress.XtraBars.Docking.DockManager(shell)), "MultitaskingContextWorkspace");
                    shell.Show();
                    // as the office payment puts it on its purchase column
                    var picker = new PurchaseSelector(new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit());
                    // Adding the picker to the work item gives it the services and the workspace
                    // it looks up.
                    screen.Items.Add(picker);
                    object chosen = null;
                    // Captures the committed selection; it stays null if no row is committed.
                    picker.ItemSelectionCommitted += (s, e) => chosen = e.SelectedItem;

                    picker.Show();
                    var list = (PurchaseListView)picker.DisbursementListView;
                    // the picker floats in a window of its own, closed with the test
                    using (list.FindForm())
                    {
                        var grid = Field<GridView>(list, "selectorGridView");
                        // Row handle 1 is the second purchase in server order, id 4.
                        grid.FocusedRowHandle = 1;
                        // RaiseDoubleClick is non-public on BaseView, so reflection raises the
                        // grid's double-click. The test expects that to commit the focused row.
                        typeof(DevExpress.XtraGrid.Views.Base.BaseView).GetMethod("RaiseDoubleClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(grid, new object[] { EventArgs.Empty });
                    }

                    Assert.Equal(4L, Assert.IsType<FormattedDisbursementSet>(chosen).DisbursementSetID);
                    Assert.All(asked, c => Assert.Equal(new[] { PaymentStatusType.Unpaid }, c.PaymentStatus));
                }
            });
        }
    }
}

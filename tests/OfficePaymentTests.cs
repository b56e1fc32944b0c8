using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Threading;
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.Accounting.Interface.DataTypes;
using LANBEREX.Accounting.Library.Expressions;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.Infrastructure.Security;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.Accounting.Interface.Services;
using LANBEREX.SmartClient.Accounting.Views;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.SmartClient.BusinessCore.Interface.Services;
using LANBEREX.SmartClient.Infrastructure.CABDevExpress.UIElements;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.SmartClient.Infrastructure.Library.UI;
using LANBEREX.SmartClient.Infrastructure.Interface.Services;
using LANBEREX.WebService.ServiceContracts;
using LANBEREX.WebService.ServiceContracts.DataTypes;
using SelbeRa.SmartClient.Accounting.Interface.BusinessEntities;
using Microsoft.Practices.CompositeUI;
using Xunit;

namespace Program.Tests
{
    // 107's office payment screen: a payment entered in the view and saved through its presenter.
    public class OfficePaymentTests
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

            /// <summary>Answers as given, else a value's default, an empty array or list.</summary>
            public override IMessage Invoke(IMessage message)
            {
                var call = (IMethodCallMessage)message;
                Type type = ((MethodInfo)call.MethodBase).ReturnType;
                object result = answer((MethodInfo)call.MethodBase, call.Args)
                    ?? (type.IsValueType && type != typeof(void) ? Activator.CreateInstance(type)
                    : type.IsArray ? Array.CreateInstance(type.GetElementType(), 0)
                    : type.IsGenericType && type.IsAssignableFrom(typeof(List<>).MakeGenericType(type.GetGenericArguments()[0])) ? Activator.CreateInstance(typeof(List<>).MakeGenericType(type.GetGenericArguments()[0]))
                    : null);
                return new ReturnMessage(result, null, 0, call.LogicalCallContext, call);
            }
        }

        static T Field<T>(object target, string name)
        {
            return (T)target.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(target);
        }

        [Fact]
        public void OfficePayment_PaysTheSuppliersUnpaidPurchaseWithTheAmountEntered()
        {
            PaymentUpdate saved = null;
            var journal = new Journal { JournalID = 3, JournalName = "Office", JournalType = (short)JournalType.Office };
            journal.JournalAccounts.Add(new JournalAccount { AccountType = (short)AccountType.Cash, AccountID = 11, Account = new Account { AccountID = 11, AccountName = "Office Bank" } });
            var purchase = new FormattedDisbursementSet(new DisbursementSet { DisbursementSetID = 40, SupplierID = 7, JournalID = 3 });
            var root = new WorkItem();
            root.Services.Add<IAccountingService>(Service<IAccountingService>.Of((m, a) =>
            {
                switch (m.Name)
                {
                    case "FindJournals": return new[] { new JournalAggregate() };
                    case "FindAccountingDivisions": return new[] { new AccountingDivisionAggregate() };
                    case "FindPaymentMethods": return new List<PaymentMethod> { new PaymentMethod { PaymentMethodID = 9, PaymentMethodName = "Other", PaymentMethodType = (short)PaymentMethodType.OtherPayment } };
                    case "FindSuppliersByCriteria": return new PagedList<SupplierAggregate>(new[] { new SupplierAggregate() }, 1, 0, 1);
                    case "FindPurchasesByCriteria":
                        Assert.Equal(3L, ((LANBEREX.WebService.ServiceContracts.DataTypes.DisbursementSearchCriteria)a[0]).JournalID);
                        return new PagedList<LANBEREX.WebService.ServiceContracts.Accounting.DataTypes.DisbursementSetSummary>(new[] { new LANBEREX.WebService.ServiceContracts.Accounting.DataTypes.DisbursementSetSummary() }, 1, 0, 1);
                    case "SaveOfficePaymentWithAttachments": saved = (PaymentUpdate)a[0]; return 1L;
                    case "GetTransactionDetails": return new TransactionAggregate();
                }
                return null;
            }));
            root.Services.Add<IEntityTranslatorService>(Service<IEntityTranslatorService>.Of((m, a) =>
                m.Name != "Translate" ? null
                : m.ReturnType == typeof(Journal) ? journal
                : m.ReturnType == typeof(AccountingDivision) ? new AccountingDivision { DivisionID = 2, OfficeJournalID = 3 }
                : m.ReturnType == typeof(Supplier) ? new Supplier { SupplierID = 7, EntityID = 5 }
                : m.ReturnType == typeof(FormattedDisbursementSet) ? purchase
                : Activator.CreateInstance(m.ReturnType)));
            root.Services.Add<IAccountingClientService>(Service<IAccountingClientService>.Of((m, a) =>
                m.Name == "GetAccountingConfig" ? new LANBEREX.Accounting.Interface.Configuration.AccountingConfig() : null));
            foreach (var service in new[] { typeof(IBusinessCoreService), typeof(IReportRegistryService), typeof(IPrintingService), typeof(IActionCatalogService), typeof(IBusinessCoreClientService), typeof(IWorkspaceLocatorService), typeof(IConfigurationService), typeof(IMessageBoxService), typeof(IStorageService), typeof(ISmartClientService), typeof(IxmeVex.Infrastructure.Interface.Services.IJobSchedulerService) })
                root.Services.Add(service, typeof(Service<>).MakeGenericType(service).GetMethod("Of").Invoke(null, new object[] { null }));
            root.UIExtensionSites.RegisterSite("ContextualMainMenu", new RibbonPageCollectionUIAdapter(new DevExpress.XtraBars.Ribbon.RibbonControl().Pages));

            // the signed-in user, whose screen settings are saved as the view closes
            var signedIn = Thread.CurrentPrincipal;
            Thread.CurrentPrincipal = new BDPrincipal(new BDIdentity(new User { UserID = 7, UserName = "clerk", SecurityGuid = Guid.NewGuid() }, new Group[0], new PermissionStore()),
                new BDSecurityToken(Guid.NewGuid()), new Role[0], new List<System.Security.IPermission>());
            try
            {
                // as the office work item controller opens a new payment
                var view = root.SmartParts.AddNew<OfficePaymentView>();
                view.CreateControl();
                view.CreateTransaction((Payment)null);
                // the payee is a supplier: its unpaid purchase in the journal becomes the line, the amount entered pays it
                var payee = Field<LANBEREX.SmartClient.BusinessCore.Views.EntitySelector>(view, "entitySelector");
                typeof(ItemSelector<FormattedEntity>).GetMethod("CommitItemSelection", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(payee, new object[] { new FormattedEntity(new Entity { EntityID = 5, FullName = "Jo Supplies" }) });
                var amount = Field<DevExpress.XtraEditors.TextEdit>(view, "amountTextEdit");
                amount.Text = "120";
                amount.DoValidate();
                Field<DevExpress.XtraBars.BarButtonItem>(view, "saveBarButtonItem").PerformClick();
            }
            finally
            {
                Thread.CurrentPrincipal = signedIn;
            }

            Assert.NotNull(saved);
            Assert.Equal(120m, saved.Amount);
            Assert.Equal(3L, saved.JournalID);
            Assert.Equal(11L, saved.CashAccountID);
            Assert.Equal(5L, saved.OtherEntityID);
            Assert.Equal("Jo Supplies", saved.OtherEntityName);
            var line = Assert.Single(saved.Allocations);
            Assert.Equal(AllocationTargetTypes.DisbursementSet, line.AllocationTargetType);
            Assert.Equal(40L, line.DisbursementSetID);
            Assert.Equal(120m, line.AmountApplied);
        }

        [Fact]
        public void OfficePayment_DisbursementsPickedTogetherGiveTheLineTheyReplaceTheirDivisionAndCostCentre()
        {
            var root = new WorkItem();
            root.Services.Add<IAccountingService>(Service<IAccountingService>.Of((m, a) =>
                m.Name == "FindJournals" ? new[] { new JournalAggregate() }
                : m.Name == "FindAccountingDivisions" ? new[] { new AccountingDivisionAggregate() }
                : m.Name == "FindCostCentres" ? new List<CostCentre> { new CostCentre { CostCenterID = 6 } } : (object)null));
            root.Services.Add<IEntityTranslatorService>(Service<IEntityTranslatorService>.Of((m, a) => m.Name == "Translate" ? Activator.CreateInstance(m.ReturnType) : null));
            root.Services.Add<IAccountingClientService>(Service<IAccountingClientService>.Of((m, a) =>
                m.Name == "GetAccountingConfig" ? new LANBEREX.Accounting.Interface.Configuration.AccountingConfig() : null));
            foreach (var service in new[] { typeof(IBusinessCoreService), typeof(IReportRegistryService), typeof(IPrintingService), typeof(IActionCatalogService), typeof(IBusinessCoreClientService), typeof(IWorkspaceLocatorService), typeof(IConfigurationService), typeof(IMessageBoxService), typeof(IStorageService), typeof(ISmartClientService), typeof(IxmeVex.Infrastructure.Interface.Services.IJobSchedulerService) })
                root.Services.Add(service, typeof(Service<>).MakeGenericType(service).GetMethod("Of").Invoke(null, new object[] { null }));
            root.UIExtensionSites.RegisterSite("ContextualMainMenu", new RibbonPageCollectionUIAdapter(new DevExpress.XtraBars.Ribbon.RibbonControl().Pages));
            var view = root.SmartParts.AddNew<OfficePaymentView>();
            view.CreateControl();
            view.CreateTransaction((Payment)null);
            var line = view.NewAllocation();
            line.AllocationTargetType = AllocationTargetTypes.ExistingDisbursement;
            Field<DevExpress.XtraGrid.Views.Grid.GridView>(view, "allocationGridView").FocusedRowHandle = 0;

            // two of the matter's disbursements picked at once in the disbursement selector
            typeof(OfficePaymentView).GetMethod("disbursementSelector_MultipleSelectionsCommitted", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(view, new object[] { null, new SelectEventArgs(new object[] {
                new FormattedDisbursement(new Disbursement { DisbursementID = 4, Amount = 100m, DivisionID = 2, CostCentreID = 6 }),
                new FormattedDisbursement(new Disbursement { DisbursementID = 5, Amount = 50m, DivisionID = 2, CostCentreID = 6 }) }) });

            Assert.Equal(4L, line.Inner.DisbursementID);
            Assert.Equal(2L, line.DivisionID);
            Assert.Equal(6L, line.CostCentre.CostCenterID);
        }

        [Fact]
        public void OfficePayment_ALineForAnExistingDisbursementCarriesItsTax()
        {
            var definitions = new[] { new TaxCodeDefinition { TaxCodeDefinitionID = 2, TaxRate = 0.1m } };
            var line = new FormattedAllocationTarget
            {
                TaxExpression = AccountingExpressions.Tax(definitions),
                TaxComponentExpression = AccountingExpressions.TaxComponent(definitions)
            };
            line.AllocationTargetType = AllocationTargetTypes.ExistingDisbursement;

            // a disbursement of 100 and 10 tax, picked as the line's target: 110 is applied, 10 of it tax
            line.Target = new FormattedDisbursement(new Disbursement { DisbursementID = 4, Amount = 100m, Tax = 10m, TaxCode = 2 });
            Assert.Equal(110m, line.EditAmount);
            Assert.Equal(10m, line.Tax);
            Assert.Equal(100m, line.AmountApplied);
        }
    }
}

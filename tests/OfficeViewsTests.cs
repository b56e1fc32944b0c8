/*
 * Tests two office presenters without their WinForms views. The WorkItem creates each presenter
 * from the services Accounting registers, and the test gives it a proxy as its view. The receipt
 * test captures the invoice search and reads the allocation list the proxy view hands back. The
 * lodgement test captures the update passed to its save callback. Each presenter call returns a
 * value or is blocked on with Wait, so the assertions run only after it finishes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using LANBEREX.Accounting.Interface.Configuration;
using LANBEREX.Accounting.Interface.DataTypes;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.SmartClient.Accounting.Interface.Services;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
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
    // 107's office money views: the office receipt, the bank deposit preparation.
    public class OfficeViewsTests
    {
        private class Service<T> : RealProxy
        {
            private readonly Func<string, object[], object> answer;

            private Service(Func<string, object[], object> answer) : base(typeof(T))
            {
                this.answer = answer;
            }

            /// <summary>Answers as given, else an empty list for a list, a default for a value.</summary>
            public static T Of(Func<string, object[], object> answer = null)
            {
                return (T)new Service<T>(answer ?? ((m, a) => null)).GetTransparentProxy();
            }

            public override IMessage Invoke(IMessage message)
            {
                var call = (IMethodCallMessage)message;
                Type type = ((MethodInfo)call.MethodBase).ReturnType;
                object result = answer(call.MethodName, call.Args);
                if (result == null && type.IsArray)
                    result = Array.CreateInstance(type.GetElementType(), 0);
                // A null answer for a generic interface that an array of its element type
                // implements, such as IEnumerable<X> or IList<X>, gets an empty X[]. That array
                // cannot be added to. A List<X> return type is a class, so it still gets null.
                if (result == null && type.IsGenericType && type.IsInterface && type.GetGenericArguments()[0].MakeArrayType().GetInterfaces().Contains(type))
                    result = Array.CreateInstance(type.GetGenericArguments()[0], 0);
                // The value type default is checked last, and void is excluded because it cannot
                // be instantiated.
                if (result == null && type.IsValueType && type != typeof(void))
                    result = Activator.CreateInstance(type);
                return new ReturnMessage(result, null, 0, call.LogicalCallContext, call);
            }
        }

        /// <summary>
        /// The accounting service answers through the given function, and every other service, the
        /// translator included, answers with fallbacks.
        /// </summary>
        private static WorkItem Accounting(Func<string, object[], object> accounting)
        {
            var root = new WorkItem();
            root.Services.Add<IAccountingService>(Service<IAccountingService>.Of(accounting));
            root.Services.Add<IBusinessCoreService>(Service<IBusinessCoreService>.Of());
            root.Services.Add<IAccountingClientService>(Service<IAccountingClientService>.Of((m, a) => m == "GetAccountingConfig" ? new AccountingConfig() : null));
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
            root.Services.Add<IxmeVex.Infrastructure.Interface.Services.IJobSchedulerService>(Service<IxmeVex.Infrastructure.Interface.Services.IJobSchedulerService>.Of());
            return root;
        }

        [Fact]
        public void AReceiptForAMatterWithNoOpenInvoiceGoesToItsFeesFromItsClient()
        {
            LANBEREX.WebService.ServiceContracts.DataTypes.InvoiceSearchCriteria asked = null;
            var root = Accounting((m, a) =>
            {
                if (m == "GetAccountingConfig") return new AccountingConfig();
                if (m != "FindInvoicesByCriteria") return null;
                asked = (LANBEREX.WebService.ServiceContracts.DataTypes.InvoiceSearchCriteria)a[0];
                // An empty page of invoices makes LoadInvoices return 0 and add the unbilled-fees
                // row.
                return new PagedList<InvoiceSummary>(new InvoiceSummary[0], 0, 0, 10);
            });
            var allocations = new List<FormattedAllocationTarget>();
            // Answers the AllocationTargets property getter with the test's list, so rows the
            // presenter adds land in allocations.
            var view = Service<IOfficeReceiptView>.Of((m, a) => m == "get_AllocationTargets" ? allocations : null);
            var presenter = root.Items.AddNew<OfficeReceiptViewPresenter>();
            presenter.View = view;
            // Keeps the receipt LoadData returns, so the payee name written to it can be checked
            // below.
            var receipt = presenter.LoadData(new FormattedJournalEntry(new JournalEntry { Transaction = new Transaction() }));
            var matter = new FormattedMatter(new Matter { MatterID = 7, Client = new Client { Entity = new Entity { FirstName = "Jo", LastName = "Client" } } });

            // as the receipt view loads a matter's open invoices
            Assert.Equal(0, presenter.LoadInvoices(matter));

            Assert.Equal(7L, asked.MatterID);
            var row = Assert.Single(allocations);
            Assert.Equal(AllocationTargetTypes.UnbilledFees, row.AllocationTargetType);
            Assert.Same(matter, row.Target);
            Assert.Equal(1L, row.TaxCode);
            // The receipt's other entity name becomes the full name of the matter's client.
            Assert.Equal(matter.Client.FullName, receipt.Transaction.OtherEntityName);
        }
    
        [Fact]
        public void ANewLodgementSavedForItsCallerIsCreatedWithTheCashMethod()
        {
            // The cash method, ID 4, is listed after a cheque method, ID 2, so choosing it depends
            // on its type rather than its position.
            var cash = new PaymentMethod { PaymentMethodID = 4, PaymentMethodType = (short)LANBEREX.Accounting.Interface.Constants.PaymentMethodType.CashPayment };
            var root = Accounting((m, a) => m == "FindPaymentMethods"
                ? new List<PaymentMethod> { new PaymentMethod { PaymentMethodID = 2, PaymentMethodType = (short)LANBEREX.Accounting.Interface.Constants.PaymentMethodType.ChequePayment }, cash }
                : null);
            var presenter = root.Items.AddNew<LodgementEditViewPresenter>();
            // Every view member answers with a fallback.
            presenter.View = Service<ILodgementEditView>.Of();
            presenter.OnViewReady();
            LodgementUpdate saved = null;

            // a caller that saves the lodgement itself gets it back to save
            presenter.CreateNew(null, update => saved = update).Wait();
            // Commit is also blocked on, so saved has been set by the time the assertions run.
            presenter.Commit().Wait();

            Assert.Equal(LodgementUpdateType.Create, saved.Action);
            Assert.Equal(4L, saved.Payment.PaymentMethodID);
        }
    }
}

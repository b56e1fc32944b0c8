using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using LANBEREX.Accounting.Interface.DataTypes;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface;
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
    // 107's purchase screen (RecordPurchaseView and its presenter), run as the program opens it.
    public class PurchaseViewsTests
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

        static T Field<T>(object target, string name)
        {
            return (T)target.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(target);
        }

        /// <summary>
        /// The accounting screens' services: one office journal 3, one division 2 whose office journal it is,
        /// supplier 7; the accounting service answers as given.
        /// </summary>
        static WorkItem Root(Func<MethodInfo, object[], object> accounting)
        {
            var root = new WorkItem();
            root.Services.Add<IAccountingService>(Service<IAccountingService>.Of((m, a) =>
                m.Name == "FindJournals" ? new[] { new JournalAggregate { Journal = new Journal { IsDefault = true } } }
                : m.Name == "FindAccountingDivisions" ? new[] { new AccountingDivisionAggregate() }
                : accounting(m, a)));
            root.Services.Add<IEntityTranslatorService>(Service<IEntityTranslatorService>.Of((m, a) =>
                m.Name != "Translate" ? null
                : m.ReturnType == typeof(Journal) ? new Journal { JournalID = 3, JournalName = "Office", JournalType = (short)LANBEREX.Accounting.Interface.Constants.JournalType.Office }
                : m.ReturnType == typeof(AccountingDivision) ? new AccountingDivision { DivisionID = 2, OfficeJournalID = 3 }
                : Activator.CreateInstance(m.ReturnType)));
            root.Services.Add<IAccountingClientService>(Service<IAccountingClientService>.Of((m, a) =>
                m.Name == "GetAccountingConfig" ? new LANBEREX.Accounting.Interface.Configuration.AccountingConfig()
                : m.Name == "GetSupplierByID" ? new FormattedSupplier(new Supplier { SupplierID = (long)a[0], EntityID = 70, Entity = new Entity { EntityID = 70, PreferredName = "Acme" } })
                : null));
            root.Services.Add<IBusinessCoreService>(Service<IBusinessCoreService>.Of());
            root.Services.Add<IReportRegistryService>(Service<IReportRegistryService>.Of());
            root.Services.Add<IPrintingService>(Service<IPrintingService>.Of());
            root.Services.Add<IActionCatalogService>(Service<IActionCatalogService>.Of());
            root.Services.Add<IBusinessCoreClientService>(Service<IBusinessCoreClientService>.Of());
            root.Services.Add<IWorkspaceLocatorService>(Service<IWorkspaceLocatorService>.Of());
            root.Services.Add<IConfigurationService>(Service<IConfigurationService>.Of());
            root.Services.Add<IMessageBoxService>(Service<IMessageBoxService>.Of());
            root.Services.Add<IStorageService>(Service<IStorageService>.Of());
            root.Services.Add<ISmartClientService>(Service<ISmartClientService>.Of());
            root.Services.Add<IxmeVex.Infrastructure.Interface.Services.IJobSchedulerService>(Service<IxmeVex.Infrastructure.Interface.Services.IJobSchedulerService>.Of());
            root.UIExtensionSites.RegisterSite("ContextualMainMenu", new LANBEREX.SmartClient.Infrastructure.CABDevExpress.UIElements.RibbonPageCollectionUIAdapter(new DevExpress.XtraBars.Ribbon.RibbonControl().Pages));
            return root;
        }

        /// <summary>The purchase screen as the office work item opens it: shown in a window, its view config applied.</summary>
        static RecordPurchaseView Open(WorkItem root)
        {
            var view = root.SmartParts.AddNew<RecordPurchaseView>();
            view.ApplyConfig(null);
            new System.Windows.Forms.Form { Controls = { view } }.Show();
            return view;
        }

        /// <summary>A line to office account 11 for 110, and 110 entered as the total.</summary>
        static void AddOfficeLine(RecordPurchaseView view)
        {
            var line = view.NewAllocation();
            line.AllocationTargetType = AllocationTargetTypes.OfficeDisbursement;
            line.Account = new FormattedAccount(new Account { AccountID = 11, AccountName = "Stationery" });
            line.Description = "Paper";
            line.EditAmount = 110m;
            Field<DevExpress.XtraEditors.TextEdit>(view, "amountTextBox").Text = "110";
        }

        [Fact]
        public void RecordPurchase_SavesTheSuppliersInvoiceWithItsLinesInTheDivisionsOfficeJournal()
        {
            object[] saved = null;
            var root = Root((m, a) =>
            {
                if (m.Name == "SavePurchase") { saved = a; return 42L; }
                return m.Name == "FindPurchasesByCriteria" ? new PagedList<LANBEREX.WebService.ServiceContracts.Accounting.DataTypes.DisbursementSetSummary>(new LANBEREX.WebService.ServiceContracts.Accounting.DataTypes.DisbursementSetSummary[0], 0, 0, 1) : null;
            });
            var view = Open(root);
            long committed = 0;
            view.TransactionCommitted += (s, e) => committed = e.Data;

            // as a paid cheque requisition becomes a purchase: the supplier's invoice, then its line
            view.CreatePurchase(null);
            view.SetPurchaseProperties(7, "Acme", null, DateTime.Today.AddDays(30), "INV1", "Stationery", DateTime.Today, 110m);
            AddOfficeLine(view);
            Field<DevExpress.XtraBars.BarButtonItem>(view, "saveBarButtonItem").PerformClick();

            Assert.NotNull(saved);
            Assert.Equal(2L, saved[0]);
            Assert.Equal(3L, saved[1]);
            var purchase = (DisbursementSet)saved[2];
            Assert.Equal(7L, purchase.SupplierID);
            Assert.Equal("INV1", purchase.SupplierRef);
            var disbursement = Assert.Single((Disbursement[])saved[3]);
            Assert.Equal(11L, disbursement.AccountID);
            Assert.Equal(110m, disbursement.Amount + (disbursement.Tax ?? 0));
            Assert.Equal(42L, committed);
        }

        [Fact]
        public void SupplierCreditNote_IsRecordedAsADebitNoteWithoutADueDateOrInvoiceNumber()
        {
            object[] recorded = null;
            var root = Root((m, a) =>
            {
                if (m.Name != "RecordDebitNoteFromSupplier") return null;
                recorded = a;
                return new TransactionAggregate { Transaction = new Transaction { TransactionID = 43 } };
            });
            var view = Open(root);
            var supplier = new FormattedSupplier(new Supplier { SupplierID = 7, EntityID = 70, Entity = new Entity { EntityID = 70, PreferredName = "Acme" } });

            view.CreateCreditNote(supplier);
            // the supplier as its picker sets it
            Field<DevExpress.XtraEditors.ButtonEdit>(view, "supplierButtonEdit").EditValue = supplier;
            AddOfficeLine(view);
            Field<DevExpress.XtraBars.BarButtonItem>(view, "saveBarButtonItem").PerformClick();

            Assert.NotNull(recorded);
            Assert.Equal(new object[] { 7L, 3L, 2L }, new[] { recorded[1], recorded[2], recorded[3] });
            var target = Assert.Single((AllocationTarget[])recorded[5]);
            Assert.Equal(AllocationTargetTypes.OfficeDisbursement, target.AllocationTargetType);
            Assert.Equal(11L, target.AccountID);
        }
    }
}

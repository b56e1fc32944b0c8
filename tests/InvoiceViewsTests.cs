using System;
using System.Reflection;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using DevExpress.XtraEditors;
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.Accounting.Views;
using LANBEREX.WebService.ServiceContracts;
using LANBEREX.WebService.ServiceContracts.DataTypes;
using InvoiceSearchCriteria = LANBEREX.WebService.ServiceContracts.DataTypes.InvoiceSearchCriteria;
using Microsoft.Practices.CompositeUI;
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
                    ?? (type.IsValueType && type != typeof(void) ? Activator.CreateInstance(type) : null);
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
    }
}

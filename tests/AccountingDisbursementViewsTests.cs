/*
 * Drives the write-off disbursement view through a CompositeUI work item in which every service is
 * a proxy, then checks the arguments the view passes to the accounting service's
 * WriteOffDisbursement. Service<T> turns each interface call into a call to a lambda, so the test
 * can record arguments and answer only the calls it cares about. The view is built from the work
 * item's services, loaded with a disbursement, given a reason in its text box and told to write
 * off.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Windows.Forms;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.Accounting.Interface.Services;
using LANBEREX.SmartClient.Accounting.Views;
using LANBEREX.SmartClient.BusinessCore.Interface.Services;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.SmartClient.Infrastructure.Interface.Services;
using LANBEREX.WebService.ServiceContracts;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.Services;
using Xunit;

namespace Program.Tests
{
    // 107's matter disbursement list: writing off a disbursement.
    public class AccountingDisbursementViewsTests
    {
        /// <summary>
        /// Stands in for interface T: the transparent proxy routes every call to Invoke, which
        /// hands the called method and its arguments to the answer lambda.
        /// </summary>
        private class Service<T> : RealProxy
        {
            private readonly Func<MethodInfo, object[], object> answer;

            private Service(Func<MethodInfo, object[], object> answer) : base(typeof(T))
            {
                this.answer = answer;
            }

            public static T Of(Func<MethodInfo, object[], object> answer = null)
            {
                // With no answer given, every call answers null, which Invoke then turns into a
                // default value where the return type needs one.
                return (T)new Service<T>(answer ?? ((m, a) => null)).GetTransparentProxy();
            }

            public override IMessage Invoke(IMessage message)
            {
                var call = (IMethodCallMessage)message;
                // A null answer for a value-type return such as bool or long becomes that type's
                // default (false, 0), because a value type cannot hold null; void and reference
                // returns stay null.
                Type type = ((MethodInfo)call.MethodBase).ReturnType;
                object result = answer((MethodInfo)call.MethodBase, call.Args)
                    ?? (type.IsValueType && type != typeof(void) ? Activator.CreateInstance(type) : null);
                // Returns the result with no out arguments, under the caller's logical call
                // context.
                return new ReturnMessage(result, null, 0, call.LogicalCallContext, call);
            }
        }

        [Fact]
        public void WriteOffSendsTheDisbursementTheDateAndTheReason()
        {
            // Stays null unless the view calls WriteOffDisbursement, so the first assert catches a
            // missing call.
            object[] writtenOff = null;
            var root = new WorkItem();
            // Records the arguments of WriteOffDisbursement and answers every call with null, so
            // value-type returns get their defaults.
            root.Services.Add<IAccountingService>(Service<IAccountingService>.Of((m, a) =>
            {
                if (m.Name == "WriteOffDisbursement") writtenOff = a;
                return null;
            }));
            root.Services.Add<IBusinessCoreService>(Service<IBusinessCoreService>.Of());
            // GetAccountingConfig is the one call answered with a real object, a new
            // AccountingConfig, instead of null.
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
            root.Services.Add<IxmeVex.Infrastructure.Interface.Services.IJobSchedulerService>(Service<IxmeVex.Infrastructure.Interface.Services.IJobSchedulerService>.Of());

            // AddNew builds the view inside the work item, so it receives the proxies registered
            // above.
            var view = root.SmartParts.AddNew<WriteOffDisbursementView>();
            view.LoadData(new FormattedDisbursement(new Disbursement { DisbursementID = 5 }));
            // Single throws unless the view holds exactly one direct TextBox, and that box takes
            // the reason.
            view.Controls.OfType<TextBox>().Single().Text = "not recoverable";
            view.WriteOff();

            Assert.NotNull(writtenOff);
            // The arguments are checked by position: the date first, then the disbursement ID as a
            // long, then the reason.
            Assert.Equal(DateTime.Today, (DateTime)writtenOff[0]);
            Assert.Equal(5L, (long)writtenOff[1]);
            Assert.Equal("not recoverable", (string)writtenOff[2]);
        }
    }
}

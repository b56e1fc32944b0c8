/*
 * Opens the matter's office ledger tab in a bare work item and reads which ledger entry kinds its
 * filter ticks. OfficeLedgerFilter adds proxied services and fires the matter-changed topic
 * whenever a smart part is added. It lets a placeholder create the view on Activate with its
 * context set to the office ledger, then reads the private filter combo's checked items. The
 * setting passed in is what GetConfig returns. The view settings cache is cleared afterwards, so
 * each call reads that setting anew.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Runtime.Serialization;
using System.Threading;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface.EventArgs;
using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.Infrastructure.Security;
using LANBEREX.SmartClient.Accounting.Views;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.SmartClient.BusinessCore.Interface.Services;
using LANBEREX.SmartClient.Accounting.Interface.Services;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.SmartClient.Infrastructure.Interface.Services;
using LANBEREX.SmartClient.Infrastructure.Library.UI.Workspaces;
using LANBEREX.WebService.ServiceContracts;
using LANBEREX.WebService.ServiceContracts.DataTypes;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;
using Xunit;

namespace Program.Tests
{
    // 107's views A to O: the matter's office ledger tab, opened as the matter's work item opens it.
    public class AccountingViewsMoreTests
    {
        /// <summary>
        /// Unanswered calls give a value type's zero value or null; unlike Fake&lt;T&gt;, there are
        /// no empty arrays, so an unanswered list method returns null.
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
                // With no answer, every call returns null before the default is applied.
                return (T)new Service<T>(answer ?? ((m, a) => null)).GetTransparentProxy();
            }

            public override IMessage Invoke(IMessage message)
            {
                var call = (IMethodCallMessage)message;
                Type type = ((MethodInfo)call.MethodBase).ReturnType;
                // A null answer becomes the zero value of a struct return type such as bool or
                // long, and null for reference types and void.
                object result = answer((MethodInfo)call.MethodBase, call.Args)
                    ?? (type.IsValueType && type != typeof(void) ? Activator.CreateInstance(type) : null);
                return new ReturnMessage(result, null, 0, call.LogicalCallContext, call);
            }
        }

        /// <summary>The office ledger tab of matter 7 (division 3) as its placeholder builds it; the ledger kinds its filter ticks.</summary>
        private static LedgerEntryType[] OfficeLedgerFilter(ConfigurationSetting saved)
        {
            // Division 3 is the one FindAccountingDivisions returns, with office journal 11 and
            // trust journal 12.
            var matter = new FormattedMatter(new Matter { MatterID = 7, DivisionID = 3 });
            var root = new WorkItem();
            root.Services.Add<IAccountingService>(Service<IAccountingService>.Of((m, a) => m.Name == "FindAccountingDivisions"
                ? new[] { new AccountingDivisionAggregate { AccountingDivision = new AccountingDivision { DivisionID = 3, OfficeJournalID = 11, TrustJournalID = 12 } } }
                : null));
            // Every translation returns the division inside an AccountingDivisionAggregate
            // argument, and null for any other source.
            root.Services.Add<IEntityTranslatorService>(Service<IEntityTranslatorService>.Of((m, a) => (a[0] as AccountingDivisionAggregate)?.AccountingDivision));
            // Null for the saved setting means the user has saved nothing for this view.
            root.Services.Add<IConfigurationService>(Service<IConfigurationService>.Of((m, a) => m.Name == "GetConfig" ? saved : null));
            root.Services.Add<IBusinessCoreService>(Service<IBusinessCoreService>.Of());
            root.Services.Add<IAccountingClientService>(Service<IAccountingClientService>.Of((m, a) => m.Name == "GetAccountingConfig" ? new LANBEREX.Accounting.Interface.Configuration.AccountingConfig() : null));
            root.Services.Add<IReportRegistryService>(Service<IReportRegistryService>.Of());
            root.Services.Add<IPrintingService>(Service<IPrintingService>.Of());
            root.Services.Add<IMessageBoxService>(Service<IMessageBoxService>.Of());
            root.Services.Add<IStorageService>(Service<IStorageService>.Of());
            root.Services.Add<IActionCatalogService>(Service<IActionCatalogService>.Of());
            root.Services.Add<IBusinessCoreClientService>(Service<IBusinessCoreClientService>.Of());
            root.Services.Add<ISmartClientService>(Service<ISmartClientService>.Of());
            root.Services.Add<IxmeVex.Infrastructure.Interface.Services.IJobSchedulerService>(Service<IxmeVex.Infrastructure.Interface.Services.IJobSchedulerService>.Of());
            // The matter's work item hands its matter to each view added to it.
            root.SmartParts.Added += (s, e) => root.EventTopics["BusinessCore.MatterEditMatterChanged"].Fire(root, new EventArgs<FormattedMatter>(matter), root, PublicationScope.Descendants);

            // The placeholder creates its MatterOfficeLedgerView only when activated.
            var placeholder = new DemandAddPlaceholderControl(typeof(MatterOfficeLedgerView));
            // Adding the placeholder raises SmartParts.Added, which fires the matter-changed topic
            // to the work item's descendants.
            root.SmartParts.Add(placeholder);
            // Sets the office ledger context when the placeholder creates the view, before the
            // filter is read.
            placeholder.DemandActivated += (s, e) => ((MatterOfficeLedgerView)e.Data).SetContextMode(LedgerType.Office);
            // Activate returns the created view as object, hence the cast.
            var view = (MatterOfficeLedgerView)placeholder.Activate();
            try
            {
                // Creating the placeholder's control creates the view's controls, the filter among
                // them.
                placeholder.CreateControl();
                var filter = (CheckedComboBoxEdit)typeof(MatterOfficeLedgerView).GetField("filterComboBox", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(view);
                // Keeps only the checked items and sorts them by enum value, so the result is in
                // LedgerEntryType order whatever order the combo lists them in.
                return filter.Properties.GetItems().Cast<CheckedListBoxItem>().Where(i => i.CheckState == CheckState.Checked).Select(i => (LedgerEntryType)i.Value).OrderBy(k => k).ToArray();
            }
            finally
            {
                // Disposed even when reading the filter throws.
                placeholder.Dispose();
                // The views' settings are cached for the process once read or saved: this test's are dropped.
                var cache = (System.Collections.IDictionary)typeof(LANBEREX.SmartClient.Infrastructure.Library.Views.BaseView).GetField("configSettings", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
                // The cache is keyed by the config type, found by name from the view's assembly.
                // Without this removal, the second call would get the first call's settings
                // instead of reading the setting it is given.
                cache.Remove(view.GetType().Assembly.GetType("LANBEREX.SmartClient.Accounting.Views.MatterLedgerViewConfig"));
            }
        }

        [Fact]
        public void TheOfficeLedgerTabFirstFiltersEveryEntryKindThenTheKindsTheUserSaved()
        {
            // The view opens under user 7; the previous principal is put back in the finally.
            var signedIn = Thread.CurrentPrincipal;
            var user = new User { UserID = 7, UserName = "clerk", SecurityGuid = Guid.NewGuid() };
            Thread.CurrentPrincipal = new BDPrincipal(new BDIdentity(user, new Group[0], new LANBEREX.Infrastructure.Interface.PermissionStore()),
                new BDSecurityToken(Guid.NewGuid()), new Role[0], new List<System.Security.IPermission>());
            try
            {
                // Nothing saved: every kind the view's own combined filter (31) holds.
                Assert.Equal(new[] { LedgerEntryType.Invoicing, LedgerEntryType.CreditFunds, LedgerEntryType.Disbursement, LedgerEntryType.General, LedgerEntryType.CreditNote },
                    OfficeLedgerFilter(null));

                // The user's saved settings ticked disbursements and credit notes only.
                var type = typeof(MatterOfficeLedgerView).Assembly.GetType("LANBEREX.SmartClient.Accounting.Views.MatterLedgerViewConfig");
                // MatterLedgerViewConfig is looked up by name in the view's assembly and created
                // by reflection.
                var config = Activator.CreateInstance(type);
                // OfficeLedgerEntryType holds the ticked kinds as an array.
                type.GetProperty("OfficeLedgerEntryType").SetValue(config, new[] { LedgerEntryType.Disbursement, LedgerEntryType.CreditNote });
                var text = new StringWriter();
                // The config is serialized to XML text with DataContractSerializer, and that text
                // becomes the saved setting's ConfigData.
                using (var writer = System.Xml.XmlWriter.Create(text))
                    new DataContractSerializer(type).WriteObject(writer, config);
                // Kinds missing from the saved array come back unticked, leaving the two saved
                // kinds in enum order.
                Assert.Equal(new[] { LedgerEntryType.Disbursement, LedgerEntryType.CreditNote },
                    OfficeLedgerFilter(new ConfigurationSetting { ConfigData = text.ToString() }));
            }
            finally
            {
                Thread.CurrentPrincipal = signedIn;
            }
        }
    }
}

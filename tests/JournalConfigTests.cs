/*
 * Drives the journal configuration view end to end on a real shown form. Every service it asks for
 * comes from a WorkItem, most of them as transparent proxies that answer by method name. Root
 * builds that WorkItem. Shown adds the view to a form and pumps the message loop until its lists
 * have loaded. The tests then press buttons by caption and read the view's private binding sources
 * by reflection. The accounting proxy's SaveJournal case records what reaches the service and sets
 * an event, and the assertions wait on that event before checking it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Threading;
using System.Windows.Forms;
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.Accounting.Library;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.Accounting.Interface.Services;
using LANBEREX.SmartClient.Accounting.Views;
using LANBEREX.SmartClient.BusinessCore.Interface.Services;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.SmartClient.Infrastructure.Interface.Services;
using LANBEREX.WebService.ServiceContracts;
using LANBEREX.WebService.ServiceContracts.DataTypes;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.CompositeUI.WinForms;
using Xunit;

namespace Program.Tests
{
    // 107's Manage Journals: a journal's account roles (060's JournalUtils) mapped and saved through its view.
    public class JournalConfigTests
    {
        /// <summary>
        /// Stands in for any interface T. Every call through the transparent proxy lands in Invoke,
        /// which asks the answer function with the method's name and arguments.
        /// </summary>
        private class Service<T> : RealProxy
        {
            private readonly Func<string, object[], object> answer;

            private Service(Func<string, object[], object> answer) : base(typeof(T))
            {
                this.answer = answer;
            }

            /// <summary>
            /// With no answer function every call gets Invoke's fallback, so a service that only
            /// needs to exist is built as Service&lt;X&gt;.Of().
            /// </summary>
            public static T Of(Func<string, object[], object> answer = null)
            {
                return (T)new Service<T>(answer ?? ((m, a) => null)).GetTransparentProxy();
            }

            public override IMessage Invoke(IMessage message)
            {
                var call = (IMethodCallMessage)message;
                // The declared return type decides the fallback when the answer is null: an empty
                // array for an array type, a default instance for a value type, and null for any
                // other type. For example, an unanswered bool method returns false and an
                // unanswered long method returns 0. Void is excluded because Activator cannot
                // create an instance of it.
                Type type = ((MethodInfo)call.MethodBase).ReturnType;
                object result = answer(call.MethodName, call.Args)
                    ?? (type.IsArray ? Array.CreateInstance(type.GetElementType(), 0) : type.IsValueType && type != typeof(void) ? Activator.CreateInstance(type) : null);
                // The reply carries no out arguments and no exception, so every proxied call
                // completes normally.
                return new ReturnMessage(result, null, 0, call.LogicalCallContext, call);
            }
        }

        /// <summary>
        /// Builds a fresh aggregate on each call, so edits the view makes to one copy never change
        /// what a later FindJournals or GetJournal returns. Journal 5 holds account 11 in the
        /// receivable role and account 12 in the Standard role, both in category 1, the only
        /// category FindAccountCategories lists.
        /// </summary>
        private static JournalAggregate GeneralJournal()
        {
            // Each entry pairs the journal's link row, which holds the role as a short, with the
            // account it points to.
            Func<long, string, AccountType, JournalAccountAggregate> account = (id, name, role) => new JournalAccountAggregate
            {
                JournalAccount = new JournalAccount { JournalID = 5, AccountID = id, AccountType = (short)role },
                Account = new Account { AccountID = id, AccountName = name, AccountCategoryID = 1 },
                Budgets = new List<AccountBudget>()
            };
            return new JournalAggregate
            {
                Journal = new Journal { JournalID = 5, JournalName = "General", JournalType = (short)JournalType.General },
                OfficeAccountingDivisions = new AccountingDivision[0],
                TrustAccountingDivisions = new AccountingDivision[0],
                JournalAccounts = new List<JournalAccountAggregate> { account(11, "Debtors", AccountType.AccountsReceivable), account(12, "Creditors", AccountType.Standard) }
            };
        }

        private static T Field<T>(object owner, string name)
        {
            // GetField returns null for a name that does not exist, so a renamed field shows up
            // here as a NullReferenceException.
            return (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner);
        }

        /// <summary>The journal configuration's services, the accounting service answering as given.</summary>
        private static WorkItem Root(Func<string, object[], object> accounting)
        {
            // Unlike the proxied services, the translator service is real and has the journal
            // translator registered, so journal aggregates are converted by actual translation
            // code.
            var translators = new LANBEREX.Infrastructure.Library.Services.EntityTranslatorService();
            translators.RegisterEntityTranslator(new LANBEREX.Accounting.Library.EntityTranslators.JournalTranslator());
            var root = new WorkItem();
            root.Services.Add<IEntityTranslatorService>(translators);
            root.Services.Add<IAccountingService>(Service<IAccountingService>.Of(accounting));
            // GetNumberSequenceByName answers with a sequence carrying the name it was asked for.
            // Every other business core call gets the fallback.
            root.Services.Add<IBusinessCoreService>(Service<IBusinessCoreService>.Of((m, a) => m == "GetNumberSequenceByName" ? new NumberSequence { SequenceName = (string)a[0] } : null));
            // GetAccountingConfig gets a default configuration object instead of null.
            root.Services.Add<IAccountingClientService>(Service<IAccountingClientService>.Of((m, a) => m == "GetAccountingConfig" ? new LANBEREX.Accounting.Interface.Configuration.AccountingConfig() : null));
            // These services only need to be present: each call gets Invoke's fallback.
            root.Services.Add<IConfigurationService>(Service<IConfigurationService>.Of());
            root.Services.Add<IMessageBoxService>(Service<IMessageBoxService>.Of());
            root.Services.Add<IReportRegistryService>(Service<IReportRegistryService>.Of());
            root.Services.Add<IPrintingService>(Service<IPrintingService>.Of());
            root.Services.Add<IActionCatalogService>(Service<IActionCatalogService>.Of());
            root.Services.Add<IBusinessCoreClientService>(Service<IBusinessCoreClientService>.Of());
            root.Services.Add<IxmeVex.Infrastructure.Interface.Services.IJobSchedulerService>(Service<IxmeVex.Infrastructure.Interface.Services.IJobSchedulerService>.Of());
            root.Services.Add<ISmartClientService>(Service<ISmartClientService>.Of());
            return root;
        }

        /// <summary>The journal configuration's view on a shown form, once it has loaded its journals.</summary>
        private static JournalConfigView Shown(WorkItem root)
        {
            // AddNew builds the view through the WorkItem, so its dependencies come from the
            // services Root registered.
            var view = root.SmartParts.AddNew<JournalConfigView>();
            // the form stays open: the presenter reloads the saved journal into the view after the save
            var form = new Form { Width = 1000, Height = 700 };
            view.Dock = DockStyle.Fill;
            form.Controls.Add(view);
            form.Show();
            var sequences = Field<BindingSource>(view, "sequencesBindingSource");
            // Polls at most 100 times at 100 ms intervals, about ten seconds. Each pass runs
            // Application.DoEvents so messages posted to this thread can run. If no sequences
            // arrive, the loop still ends and the later assertions fail.
            for (var waited = 0; sequences.Count == 0 && waited < 100; waited++)
            {
                Application.DoEvents();
                Thread.Sleep(100);
            }
            return view;
        }

        private static void Click(JournalConfigView view, string button)
        {
            // The buttons sit in the view's single FlowLayoutPanel. Single throws when no button,
            // or more than one, carries the caption.
            view.Controls.OfType<FlowLayoutPanel>().Single().Controls.OfType<Button>().Single(b => b.Text == button).PerformClick();
        }

        /// <summary>The modal windows, as the shell's window workspace shows them: the new journal's window is named, typed and kept.</summary>
        private class ModalWindows : Workspace<Control, WindowSmartPartInfo>
        {
            /// <summary>
            /// Instead of a modal dialog, shows the smart part on a plain form, enters the name and
            /// type, and presses OK. Showing therefore returns only after OK has been handled, and
            /// the add-journal step continues without user input.
            /// </summary>
            protected override void OnShow(Control smartPart, WindowSmartPartInfo smartPartInfo)
            {
                var window = new Form();
                window.Controls.Add(smartPart);
                window.Show();
                Field<TextBox>(smartPart, "nameTextBox").Text = "Credit Control";
                Field<ComboBox>(smartPart, "typeComboBox").SelectedItem = JournalType.CreditControl;
                smartPart.Controls.OfType<Button>().Single(b => b.Text == "OK").PerformClick();
            }

            /// <summary>
            /// The other workspace hooks do nothing.
            /// </summary>
            protected override void OnActivate(Control smartPart) { }

            protected override void OnApplySmartPartInfo(Control smartPart, WindowSmartPartInfo smartPartInfo) { }

            protected override void OnHide(Control smartPart) { }

            protected override void OnClose(Control smartPart) { }
        }

        [Fact]
        public void AGeneralJournalsRoleTakesTheChosenAccountAndIsSavedUnderThatRole()
        {
            // Written by whichever thread calls SaveJournal and read only after done has been
            // signalled.
            JournalAccountAggregate[] saved = null;
            var done = new ManualResetEventSlim();
            var root = Root((m, a) =>
            {
                switch (m)
                {
                    case "FindJournals": return new[] { GeneralJournal() };
                    case "GetJournal": return GeneralJournal();
                    case "FindAccountCategories": return new[] { new AccountCategory { AccountCategoryID = 1, CategoryName = "Assets" } };
                    case "SaveJournal":
                        // The second argument is the journal's account links, the data the role
                        // check below reads.
                        saved = (JournalAccountAggregate[])a[1];
                        done.Set();
                        // Returns the same ID, 5, that GeneralJournal carries.
                        return 5L;
                }
                return null;
            });
            var view = Shown(root);
            var roles = Field<BindingSource>(view, "mappingBindingSource");
            var accounts = Field<BindingSource>(view, "accountsBindingSource");

            // the general journal's roles, the receivable one already mapped to the debtors' account
            var mapping = roles.Cast<UIAccountTypeMap>().ToList();
            // Assert.Equal compares sequences in order, so the view must list the general
            // journal's roles in the same order as JournalUtils' mapping.
            Assert.Equal(JournalUtils.GetAccountTypeMapping(JournalType.General, null).Select(m => m.Type), mapping.Select(m => m.AccountType));
            Assert.Equal(11L, mapping.Single(m => m.AccountType == AccountType.AccountsReceivable).AssignedAccount.AccountID);

            // The payable role and account 12 are chosen by setting binding source positions. The
            // account list can hold nodes with no Account, which is why the filter checks for
            // null.
            roles.Position = mapping.FindIndex(m => m.AccountType == AccountType.AccountsPayable);
            accounts.Position = accounts.Cast<AccountListNode>().ToList().FindIndex(n => n.Account != null && n.Account.AccountID == 12);
            Click(view, "Assign to Role");
            Click(view, "Save");
            // Waits at most ten seconds for SaveJournal to be called.
            Assert.True(done.Wait(10000));

            // The sort makes the check independent of save order. Account 12 moves from Standard
            // to AccountsPayable, and account 11 keeps its receivable role.
            Assert.Equal(new[] { "11 AccountsReceivable", "12 AccountsPayable" },
                saved.Select(s => s.JournalAccount.AccountID + " " + (AccountType)s.JournalAccount.AccountType).OrderBy(s => s));
        }

        [Fact]
        public void AnAddedJournalIsBuiltFromTheStandardTemplateWithItsTypesRolesAndSavedUnderItsName()
        {
            // Locked on each add, because saves are not guaranteed to arrive on the test's thread.
            var saved = new List<Journal>();
            var done = new ManualResetEventSlim();
            var root = Root((m, a) =>
            {
                switch (m)
                {
                    case "FindJournals": return new[] { GeneralJournal() };
                    case "GetJournal": return GeneralJournal();
                    case "FindAccountCategories": return new[] { new AccountCategory { AccountCategoryID = 1, CategoryName = "Assets" } };
                    case "SaveJournal":
                        lock (saved)
                        {
                            saved.Add((Journal)a[0]);
                            // Two saves are expected, the added journal and the general journal,
                            // and done is set only after the second one.
                            if (saved.Count == 2) done.Set();
                        }
                        return 5L;
                }
                return null;
            });
            // The add-journal dialog is shown in the workspace named ModalWindows, so registering
            // it lets OnShow fill in and confirm the dialog.
            root.Workspaces.Add(new ModalWindows(), "ModalWindows");
            var view = Shown(root);

            // Runs ModalWindows.OnShow, which enters "Credit Control" and its type before OK is
            // pressed.
            Click(view, "Add Journal");
            // The role list now holds the credit control journal's roles, in JournalUtils' order.
            Assert.Equal(JournalUtils.GetAccountTypeMapping(JournalType.CreditControl, null).Select(m => m.Type),
                Field<BindingSource>(view, "mappingBindingSource").Cast<UIAccountTypeMap>().Select(m => m.AccountType));
            // the general journal chosen again before the save (the reload, which does not wait for the saves, lists it alone)
            Field<BindingSource>(view, "journalsBindingSource").Position = 0;
            Click(view, "Save");
            Assert.True(done.Wait(10000));

            // Single also checks that exactly one save carries the new name.
            var added = saved.Single(j => j.JournalName == "Credit Control");
            Assert.Equal((short)JournalType.CreditControl, added.JournalType);
        }
    }
}

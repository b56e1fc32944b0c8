/*
 * Drives the bank import screen through its presenter against proxied services. A QIF file is read
 * into two statement lines. The bank feed service matches one of them to journal entry 500 and
 * leaves the other to be posted, and one click of the import button saves both. Every service is a
 * RealProxy answering by method name. The bank feed proxy records what is saved and holds the
 * unmatched-entries save on an event, so a second click can arrive while the first import is still
 * running. The test then checks that only one save was made and that the button came back enabled.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Windows.Forms;
using DevExpress.XtraBars;
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.Accounting.Interface.DataTypes;
using LANBEREX.Accounting.Interface.Services;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.Infrastructure.Interface.DataTypes;
using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.Infrastructure.Library;
using LANBEREX.SmartClient.Accounting;
using LANBEREX.SmartClient.Accounting.Interface.Services;
using LANBEREX.SmartClient.Accounting.Services;
using LANBEREX.SmartClient.Accounting.Views;
using LANBEREX.SmartClient.BusinessCore.Interface.Services;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.SmartClient.Infrastructure.Interface.Services;
using LANBEREX.WebService.ServiceContracts;
using LANBEREX.WebService.ServiceContracts.DataTypes;
using Microsoft.Practices.CompositeUI;
using Xunit;

namespace Program.Tests
{
    // 107's bank transaction import: a statement's lines matched against the cashbook and imported.
    public class BankImportTests
    {
        /// <summary>A service as an interface proxy: answer gets the method and its arguments (filling out ones).</summary>
        private class Service<T> : RealProxy
        {
            /// <summary>
            /// Gets the called method's name and its argument array. The same array goes back in
            /// the ReturnMessage, so values the answer writes into it reach the caller as out
            /// parameters.
            /// </summary>
            private readonly Func<string, object[], object> answer;

            private Service(Func<string, object[], object> answer) : base(typeof(T)) { this.answer = answer; }

            public static T Of(Func<string, object[], object> answer = null)
            {
                // With no answer given, every call falls through to the defaults in Invoke.
                return (T)new Service<T>(answer ?? ((m, a) => null)).GetTransparentProxy();
            }

            public override IMessage Invoke(IMessage message)
            {
                var call = (IMethodCallMessage)message;
                object[] args = call.Args;
                Type type = ((MethodInfo)call.MethodBase).ReturnType;
                // When the answer gives null, the return type chooses the result: an empty array
                // for array types, the default value for value types other than void, else null. A
                // call returning JournalAggregate[] gets a zero-length array, and one returning
                // int gets 0.
                object result = answer(call.MethodName, args)
                    ?? (type.IsArray ? Array.CreateInstance(type.GetElementType(), 0) : type.IsValueType && type != typeof(void) ? Activator.CreateInstance(type) : null);
                // All arguments are passed as out arguments, which is how the values written into
                // a[1]..a[3] come back to the caller.
                return new ReturnMessage(result, args, args.Length, call.LogicalCallContext, call);
            }
        }

        [Fact]
        public void AStatementLineFoundInTheCashbookIsMatchedAndTheRestLeftForIt()
        {
            var journal = new Journal { JournalID = 1, JournalName = "Office", JournalType = (short)JournalType.Office };
            journal.JournalAccounts.Add(new JournalAccount { AccountType = (short)AccountType.Cash, AccountID = 10, Account = new Account { AccountID = 10, AccountName = "Bank" } });
            var eft = new PaymentMethod { PaymentMethodID = 3, PaymentMethodType = (short)PaymentMethodType.EFTPayment };
            // The reader assigns the transaction IDs, so the rent line's ID is only known once the
            // lines reach FindCashbookMatches.
            Guid rent = Guid.Empty;
            IList<BankFeedTransactionPosting> posted = null;
            var unmatched = new Dictionary<BankFeedTransactionData, long?>();
            int postings = 0;
            // Unset at first: SaveUnmatchedBankFeedEntries blocks on it, for up to 5 seconds,
            // until the second click has been tried.
            var saving = new System.Threading.ManualResetEventSlim();
            var root = new WorkItem();
            root.Services.Add<IAccountingService>(Service<IAccountingService>.Of((m, a) =>
                m == "FindJournals" ? new[] { new JournalAggregate { Journal = journal } }
                : m == "GetJournal" ? new JournalAggregate { Journal = journal }
                : m == "FindPaymentMethods" ? new List<PaymentMethod> { eft }
                : m == "FindJournalEntries" ? new AccountJournalEntriesAggregate { JournalEntries = new PagedList<JournalEntryAggregate>(((TransactionCriteria)a[1]).JournalEntryIDs
                    .Select(id => new JournalEntryAggregate { JournalEntry = new JournalEntry { JournalEntryID = id, Transaction = new Transaction() } }).ToList(), 0, 0, 10) }
                : null));
            root.Services.Add<IBankFeedService>(Service<IBankFeedService>.Of((m, a) =>
            {
                var lines = a[0] as IList<BankFeedTransactionData>;
                if (m == "FindCashbookMatches")
                {
                    // the server's answer: every line is the office bank account's; the rent paid is entry 500
                    rent = lines.Single(t => t.Amount == 1250.50m).BankTransactionID;
                    // The out values: every line is placed on journal 1, account 10. The rent line
                    // has an existing match to entry 500 at confidence 90. There are no
                    // new-posting matches.
                    a[1] = lines.Select(t => new BankFeedJournalSpec { BankTransactionID = t.BankTransactionID, JournalID = 1, AccountID = 10 }).ToList();
                    a[2] = new List<BankFeedExistingMatch> { new BankFeedExistingMatch { BankTransactionID = rent, JournalEntries = new[] { new BankFeedMatchedJournalEntry { JournalEntryID = 500, Confidence = 90 } } } };
                    a[3] = new List<BankFeedNewPostingMatch>();
                }
                if (m == "SaveUnmatchedBankFeedEntries")
                {
                    saving.Wait(5000);
                    // The entries are copied, so the test can read what was saved after the call
                    // returns.
                    foreach (var entry in (Dictionary<BankFeedTransactionData, long?>)a[0]) unmatched[entry.Key] = entry.Value;
                }
                // Counts the saves. A second import getting through would make this 2.
                if (m == "SaveCashbookMatches") { posted = (IList<BankFeedTransactionPosting>)a[0]; postings++; }
                return m == "SaveCashbookMatches" ? new List<BankFeedTransactionPostingResult>() : null;
            }));
            root.Services.Add<IEntityTranslatorService>(Service<IEntityTranslatorService>.Of((m, a) =>
                (object)(a[0] as JournalAggregate)?.Journal ?? (a[0] as JournalEntryAggregate)?.JournalEntry));
            // The remaining services get proxies with no answers. Of is built through
            // MakeGenericType because the interface type is only known at run time, and null is
            // passed as its optional answer.
            foreach (var service in new[] { typeof(IBusinessCoreService), typeof(IBusinessCoreClientService), typeof(IActionCatalogService), typeof(IReportRegistryService), typeof(IPrintingService),
                typeof(IConfigurationService), typeof(IMessageBoxService), typeof(IWorkspaceLocatorService), typeof(ISmartClientService),
                typeof(IxmeVex.Infrastructure.Interface.Services.IJobSchedulerService), typeof(IStorageService) })
                root.Services.Add(service, typeof(Service<>).MakeGenericType(service).GetMethod("Of").Invoke(null, new object[] { null }));
            root.Services.Add<IAccountingClientService>(Service<IAccountingClientService>.Of((m, a) => m == "GetAccountingConfig" ? new LANBEREX.Accounting.Interface.Configuration.AccountingConfig() : null));
            // The transaction reader service is the real one, built by the container.
            root.Services.AddNew<BankTransactionReaderService>();

            var view = root.SmartParts.AddNew<ImportBankTransactionsView>();
            // Adding the view builds its presenter along with it, and the presenter is taken from
            // the work item's items.
            var presenter = root.Items.FindByType<ImportBankTransactionsViewPresenter>().Single();
            presenter.LoadJournals(JournalType.Office).Wait();
            // the statement, as the file-based reader reads it with the QIF reader the user chose
            string file = System.IO.Path.GetTempFileName();
            // Two QIF records, each ended by "^": a payment of 1,250.50 to the landlord with a
            // memo, and 500.00 from a client.
            System.IO.File.WriteAllText(file, "!Type:Bank\nD03/05/2024\nT-1,250.50\nPLandlord\nMOffice rent\n^\nD03/06/2024\nT500.00\nPClient A\n^\n");
            var qif = new QIFTxFileReader();
            root.Items.Add(qif);
            // The reader takes its settings as a serialized config string that names the QIF
            // reader by ID. The from-date falls before both records, so neither is filtered out.
            var statement = new FileBasedBankTransactionReader { WorkItem = root }.GetTransactions(SerializationUtils.GetString(
                new FileBasedBankTransactionConfig { ReaderID = qif.Id, FilePath = file, FromDate = new DateTime(2024, 1, 1) })).ToList();
            System.IO.File.Delete(file);

            presenter.FindMatchesAsync(statement, false).Wait();
            // The view gives no other access to its lines, so its private binding source is read
            // through reflection.
            var lines = ((IEnumerable<UIBankFeedTransaction>)((BindingSource)view.GetType().GetField("bankBindingSource", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(view)).DataSource).ToList();
            var paid = lines.Single(t => t.BankTransactionID == rent);
            var received = lines.Single(t => t.BankTransactionID != rent);
            Assert.Equal(BankPostingAction.Matched, paid.PostingMethod);
            Assert.Equal(500L, paid.MatchedJournalEntryID);
            // a credit no entry matches is left for the cashbook, with its lodgement ready, cleared by the bank
            Assert.Equal(BankPostingAction.Post, received.PostingMethod);
            Assert.Equal(LodgementUpdateType.Clear, received.LodgementUpdate.Action);
            // 3 is the EFT method, the only payment method that FindPaymentMethods offers.
            Assert.Equal(3L, received.LodgementUpdate.Payment.PaymentMethodID);

            var import = (BarButtonItem)view.GetType().GetField("importBarButton", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(view);
            Assert.True(import.Enabled);
            import.PerformClick();
            // Clicked again while the first import still saves, which a disabled button does not take.
            if (import.Enabled) import.PerformClick();
            // Lets the held save finish, after the second click has either been refused or taken.
            saving.Set();
            // Pumps messages for up to about 5 seconds until the postings are saved. The second
            // loop gives the import's remaining work on the UI thread, such as re-enabling the
            // button, time to run.
            for (int i = 0; i < 500 && posted == null; i++) { Application.DoEvents(); System.Threading.Thread.Sleep(10); }
            for (int i = 0; i < 50; i++) { Application.DoEvents(); System.Threading.Thread.Sleep(10); }

            Assert.Equal(1, postings);
            Assert.True(import.Enabled);

            // The unmatched credit is saved with no entry, and the rent line with its matched
            // entry 500.
            Assert.Null(unmatched.Single(u => u.Key.BankTransactionID != rent).Value);
            Assert.Equal(500L, unmatched.Single(u => u.Key.BankTransactionID == rent).Value);
            Assert.Equal(500L, posted.Single(p => p.BankTransaction.BankTransactionID == rent).JournalEntryID);
            Assert.Null(posted.Single(p => p.BankTransaction.BankTransactionID != rent).JournalEntryID);
        }
    }
}

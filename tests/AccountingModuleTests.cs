/*
 * Exercises the module's non-view parts directly: the ABA payment exporter, the file-based bank
 * reader with a QIF reader, the scheduled job UI handler, the task type formatter and the invoice
 * approval condition check. Service dependencies are ServiceDouble proxies keyed by method name,
 * so any call a test did not plan for throws NotSupportedException. The bank reader finds its file
 * reader among the work item's items by Id. The job handler raises its action through a real
 * ActionCatalogService whose registered handler captures the targets.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using LANBEREX.Accounting.Interface.Configuration;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Library;
using LANBEREX.SmartClient.Accounting.Formatters;
using LANBEREX.SmartClient.Accounting.ScheduledJobs;
using LANBEREX.SmartClient.Accounting.Views;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Interface.Services;
using LANBEREX.SmartClient.Infrastructure.Library.Services;
using LANBEREX.Infrastructure.Interface.DataTypes;
using IxmeVex.Infrastructure.Interface.Services;
using Microsoft.Practices.CompositeUI;
using LANBEREX.SmartClient.Accounting;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.Accounting.Controllers;
using LANBEREX.SmartClient.Accounting.Interface.Services;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.WebService.ServiceContracts.DataTypes;
using SelbeRa.SmartClient.Accounting.Interface;
using Xunit;

namespace Program.Tests
{
    // 107 (the accounting module): the ABA payment file as the prepare-payments screen exports it, and a bank
    // statement read through the file-based reader by the file reader the user chose, a recurring office payment
    // run by the scheduler, the task type names the time entries show, and an invoice approval step's condition.
    public class AccountingModuleTests
    {
        /// <summary>A service of the module's as an interface proxy: the named methods answer, the others throw.</summary>
        private class ServiceDouble<T> : RealProxy
        {
            /// <summary>
            /// Answers are keyed by method name only, so overloads of one name share an answer.
            /// </summary>
            private readonly Dictionary<string, Func<object[], object>> answers;

            public ServiceDouble(Dictionary<string, Func<object[], object>> answers) : base(typeof(T))
            {
                this.answers = answers;
            }

            public T Service { get { return (T)GetTransparentProxy(); } }

            public override IMessage Invoke(IMessage msg)
            {
                var call = (IMethodCallMessage)msg;
                Func<object[], object> answer;
                if (!answers.TryGetValue(call.MethodName, out answer))
                    return new ReturnMessage(new NotSupportedException(call.MethodName), call);
                return new ReturnMessage(answer(call.Args), null, 0, call.LogicalCallContext, call);
            }
        }

        /// <summary>
        /// selfBalancing sets UseSelfBalancingABAFiles; every message box records its text and
        /// answers OK.
        /// </summary>
        private static ABAFileExporter Exporter(bool selfBalancing, List<string> messages)
        {
            return new ABAFileExporter
            {
                AccountingClientService = new ServiceDouble<IAccountingClientService>(new Dictionary<string, Func<object[], object>>
                {
                    { "GetAccountingConfig", a => new AccountingConfig { UseSelfBalancingABAFiles = selfBalancing } }
                }).Service,
                MessageBoxService = new ServiceDouble<IMessageBoxService>(new Dictionary<string, Func<object[], object>>
                {
                    { "Show", a => { messages.Add((string)a[0]); return System.Windows.Forms.DialogResult.OK; } }
                }).Service
            };
        }

        private static BankExportArgs Args(params FormattedPayment[] payments)
        {
            // The user ID and account number contain spaces and the BSB a dash; the descriptor
            // expects "123456" and the payment lines "062-000 12345678".
            var account = new Account
            {
                AccountName = "Trust Account", ABAFinancialInstitution = "WBC", ABAUserPreferredSpecification = "Firm",
                ABAUserID = "123 456", BankBSB = "062-000", BankAccountNumber = "1234 5678", BankAccountName = "Firm Trust"
            };
            return new BankExportArgs
            {
                AccountSummary = new FormattedAccountSummary(new AccountSummary(account)),
                ProcessDate = new DateTime(2024, 3, 5),
                BatchDescription = "Supplier payments",
                SelectedPayments = payments
            };
        }

        private static FormattedPayment Payment(string bsb, decimal amount)
        {
            // Every payment shares the same account details; only the BSB and amount vary.
            return new FormattedPayment { BSBCode = bsb, AccountNumber = "99887766", AccountName = "Supplier", EFTReference = "INV1", Amount = amount };
        }

        [Fact]
        public void AbaExport_WritesSelfBalancedBatch()
        {
            var messages = new List<string>();
            // "083 004" and "083-004" both come out as "083-004". The amounts of 12.345 and 10 are
            // written as 1234 and 1000 cents.
            string file = Exporter(true, messages).GetExportData(Args(Payment("083 004", 12.345m), Payment("083-004", 10m)));

            Assert.Empty(messages);
            // Records are CRLF-separated: a descriptor, two payments, the balancing debit and the
            // summary, each exactly 120 characters.
            string[] lines = file.Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
            Assert.Equal(5, lines.Length);
            Assert.All(lines, l => Assert.Equal(120, l.Length));
            // descriptor: reel 01, bank, user name, user id, description cut to 12, date ddMMyy
            Assert.Equal("0", lines[0].Substring(0, 1));
            Assert.Equal("01WBC", lines[0].Substring(18, 5));
            // "Supplier payments" is cut to its first 12 characters, "Supplier pay", and the
            // spaces in the user ID are dropped.
            Assert.Equal("123456Supplier pay050324", lines[0].Substring(56, 24));
            // a payment: BSB with its dash, account, code 50, amount in cents, then the firm's account
            Assert.Equal("1083-004 99887766 500000001234Supplier", lines[1].Substring(0, 38));
            Assert.Equal("062-000 12345678", lines[1].Substring(80, 16));
            Assert.Equal("0000001000", lines[2].Substring(20, 10));
            // the balancing debit (code 13) for the total, rounded once
            Assert.Equal("130000002234", lines[3].Substring(18, 12));
            // summary: net 0, credits and debits equal, three records
            Assert.Equal("7999-999", lines[4].Substring(0, 8));
            // The net total is zero, and both the credit and the debit totals are 2234 cents,
            // matching the balancing record.
            Assert.Equal("000000000000000022340000002234", lines[4].Substring(20, 30));
            // The count of 3 is two payments plus the balancing debit.
            Assert.Equal("000003", lines[4].Substring(74, 6));
        }

        [Fact]
        public void AbaExport_RefusesPaymentWithoutBsb()
        {
            var messages = new List<string>();
            // Self-balancing is off, and the second payment has an empty BSB.
            string file = Exporter(false, messages).GetExportData(Args(Payment("083 004", 5m), Payment("", 7m)));

            // One bad payment refuses the whole file: null back and a single message.
            Assert.Null(file);
            Assert.Single(messages);
            Assert.Contains("BSB Code is not specified for payment", messages[0]);
        }
        [Fact]
        public void BankImport_ReadsQifStatementThroughChosenReader()
        {
            string file = System.IO.Path.GetTempFileName();
            // Three QIF records ended by ^: a payment of -1,250.50 with payee, memo and number; a
            // receipt in the short D3/1'24 form; and a February line before the chosen start.
            // Dates are read month first, so 03/05/2024 is the fifth of March.
            System.IO.File.WriteAllText(file, "!Type:Bank\nD03/05/2024\nT-1,250.50\nPAcme Supplies\nMOffice rent\nN1001\n^\n"
                + "D3/1'24\nT500.00\nPClient A\n^\nD02/01/2024\nT10\n^\n");
            var workItem = new WorkItem();
            var qif = new QIFTxFileReader();
            // The reader is found by its Id among the work item's items, so it must be added
            // before GetTransactions.
            workItem.Items.Add(qif);
            var reader = new FileBasedBankTransactionReader { WorkItem = workItem };
            try
            {
                // The config travels as a serialized string, the form GetTransactions takes.
                var read = reader.GetTransactions(SerializationUtils.GetString(new FileBasedBankTransactionConfig
                {
                    ReaderID = qif.Id, FilePath = file, FromDate = new DateTime(2024, 2, 15)
                })).ToList();

                // the statement's February line is before the chosen date
                Assert.Equal(2, read.Count);
                Assert.Equal(new DateTime(2024, 3, 5), read[0].Date);
                // A negative T amount is returned as a positive amount with the Payment type.
                Assert.Equal(1250.50m, read[0].Amount);
                Assert.Equal(LANBEREX.Accounting.Interface.Constants.TransactionType.Payment, read[0].Type);
                Assert.Equal("Acme Supplies", read[0].OtherEntityName);
                Assert.Equal("1001", read[0].Reference);
                Assert.Equal("Office rent", read[0].Description);
                Assert.Equal(new DateTime(2024, 3, 1), read[1].Date);
                Assert.Equal(LANBEREX.Accounting.Interface.Constants.TransactionType.Receipt, read[1].Type);
                // The second record has a payee but no memo, and its payee is asserted as the
                // Description.
                Assert.Equal("Client A", read[1].Description);

                // a reader that is no longer registered
                Assert.Throws<ApplicationException>(() => reader.GetTransactions(SerializationUtils.GetString(
                    new FileBasedBankTransactionConfig { ReaderID = Guid.NewGuid(), FilePath = file })).ToList());
            }
            finally
            {
                // Deleted in finally, so the temp file goes even when an assertion fails.
                System.IO.File.Delete(file);
            }
        }
        [Fact]
        public void RecurringOfficePayment_OpensScheduleOrRecordsEntry()
        {
            var catalog = new ActionCatalogService();
            var targets = new List<RecordPaymentActionTarget>();
            // Registers the action the handler raises and captures each target it passes.
            catalog.RegisterActionImplementation("O:Accounting.RecordOfficePayment", (caller, target) => targets.Add((RecordPaymentActionTarget)target));
            var handler = new AccountingEventJobUIHandler { ActionCatalog = catalog, WorkItem = new WorkItem() };
            // JobName selects the office payment handling; JobData is JSON carrying the user ID.
            var job = new ScheduledJobData { ScheduledJobID = Guid.NewGuid(), JobName = "OfficePayment", JobData = "{\"UserID\":5}" };

            // modifying the schedule opens the payment screen on the saved job
            handler.Modify(new UIScheduledJob { ScheduledJobID = job.ScheduledJobID, JobName = job.JobName, JobData = job.JobData });
            Assert.Equal(job.ScheduledJobID, targets[0].ScheduledJobID);

            // a run records an actual payment and tells the scheduler how it ended
            var results = new List<JobExecutionResult>();
            // A run raises the same action without a ScheduledJobID, so an actual payment is
            // recorded; OnCompleted collects the results.
            handler.Execute(new UIJobExecutionContext(job, "fire", null, null, null, false, 0, null, null) { OnCompleted = results.Add });
            Assert.Null(targets[1].ScheduledJobID);
            // Calling the target's OnFailed callback is what reports the run as failed to the
            // scheduler.
            targets[1].OnFailed(null, new InvalidOperationException());
            Assert.False(results.Single().Succeeded);

            // a job the handler does not know runs nothing
            job.JobName = "Unknown";
            // With an unknown job name no action is raised, so the count stays at 2.
            handler.Execute(new UIJobExecutionContext(job, "fire", null, null, null, false, 0, null, null) { OnCompleted = results.Add });
            Assert.Equal(2, targets.Count);
        }

        [Fact]
        public void TaskTypeFormatter_NamesWithShortcut()
        {
            // The lookup service is set through the formatter's moduleService field.
            var formatter = new TaskTypeFormatter
            {
                moduleService = new ServiceDouble<IAccountingClientService>(new Dictionary<string, Func<object[], object>>
                {
                    { "GetTaskTypeByID", a => (long)a[0] == 7 ? new FormattedTaskType(new TaskType { TaskTypeName = "Drafting", Shortcut = "DR" }) : null }
                }).Service
            };

            // GetFormat returns the formatter itself for TaskType and null for other types.
            Assert.Same(formatter, formatter.GetFormat(typeof(TaskType)));
            Assert.Null(formatter.GetFormat(typeof(string)));
            // A long ID is looked up and shown as name and shortcut in brackets. A
            // FormattedTaskType with no shortcut shows only its name. A string gives null even
            // when it holds "7".
            Assert.Equal("Drafting (DR)", formatter.Format(null, 7L, formatter));
            Assert.Equal("Perusal", formatter.Format(null, new FormattedTaskType(new TaskType { TaskTypeName = "Perusal" }), formatter));
            Assert.Null(formatter.Format(null, "7", formatter));
        }
        [Fact]
        public void InvoiceApprovalCondition_ParsedOverTheInvoice()
        {
            var controller = new InvoiceApprovalUIController();
            string error;

            // Identifiers must be invoice property names; && and string literals are accepted.
            Assert.True(controller.ValidateCondition("InvoiceTotalAmount > 5000 && DepartmentOfActingPerson == \"Litigation\"", out error));
            Assert.Null(error);
            // a name the invoice does not have, and an expression that is no condition
            Assert.False(controller.ValidateCondition("InvoiceTotal > 5000", out error));
            Assert.NotNull(error);
            // An arithmetic expression is not a condition, so validation fails.
            Assert.False(controller.ValidateCondition("FeesTotal + 1", out error));
        }
    }
}

using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Threading;
using DevExpress.XtraReports.UI;
using IxmeVex.Accounting.Ireland.Client.Reports;
using IxmeVex.Accounting.Ireland.Interface;
using IxmeVex.Accounting.Ireland.Interface.Services;
using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.SmartClient.Accounting.Interface.Services;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Interface.Services;
using LANBEREX.WebService.ServiceContracts;
using Microsoft.Practices.CompositeUI;
using System.IO;
using System.Linq;
using Aspose.Cells;
using IxmeVex.Accounting.Ireland.Client;
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.Accounting.Interface.DataTypes;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.WebService.ServiceContracts.DataTypes;
using SelbeRa.SmartClient.Accounting.Interface;
using Xunit;

namespace Program.Tests
{
    // 104: the Irish accounting client's bank files (AIB and HSBC statement readers, the HSBC BACS payment file) and a
    // report's run from its parameter view through its controller to the Irish accounting service and its rows.
    public class AccountingIrelandTests
    {
        private static string TempFile(string extension)
        {
            return Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + extension);
        }

        [Fact]
        public void AnAibStatementGivesItsTwelveFieldLinesAsDepositsAndWithdrawals()
        {
            var file = TempFile(".csv");
            File.WriteAllLines(file, new[]
            {
                "Account / IBAN,Currency,Amount,Code,Type,Date,Description,Narrative,Reference,BIC,Source,Destination",
                "IE29AIBK93115212345678,EUR,-150.25,TR,Debit,2024-03-05,Rent,Mar rent,R1,AIBKIE2D ,Murphy Solicitors,Landlord Ltd",
                "IE29AIBK93115212345678,EUR,1000.00,TR,Credit,2024-03-06,Fees,Inv 12,R2,BOFIIE2D,Client Co,Murphy Solicitors",
                "IE29AIBK93115212345678,EUR,5.00,TR,Credit,2024-03-07,Short line",
            });
            try
            {
                var rows = new AibTxFileReader().GetTransactions(new BankFeedGetTransactionsArgs { FilePath = file }).ToList();
                Assert.Equal(2, rows.Count);
                Assert.Equal(TransactionType.Payment, rows[0].Type);
                Assert.Equal(150.25m, rows[0].Amount);
                Assert.Equal("R1", rows[0].Reference);
                Assert.Equal("Murphy Solicitors", rows[0].OtherEntityName);
                Assert.Equal(new DateTime(2024, 3, 5), rows[0].Date);
                Assert.Equal(TransactionType.Receipt, rows[1].Type);
                Assert.Equal(1000m, rows[1].Amount);
                Assert.Equal("Murphy Solicitors", rows[1].OtherEntityName);

                File.WriteAllLines(file, new[] { "IE29,EUR,abc,TR,Debit,2024-03-05,d,n,r,b,s,t" });
                Assert.Throws<FormatException>(() => new AibTxFileReader().GetTransactions(new BankFeedGetTransactionsArgs { FilePath = file }).ToList());
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void AnHsbcStatementGivesACreditRowAsADepositAndADebitRowAsAWithdrawal()
        {
            var file = TempFile(".xlsx");
            var book = new Workbook();
            var cells = book.Worksheets[0].Cells;
            cells[0, 0].PutValue("Account name");
            object[][] rows =
            {
                new object[] { "401234-12345678", "REF1", "Narrative one", "Client Co", "CR", new DateTime(2024, 4, 2), 250.5, null },
                new object[] { "401234-87654321", "REF2", "Narrative two", "Supplier Ltd", "DR", new DateTime(2024, 4, 3), null, 75 },
            };
            for (int r = 0; r < rows.Length; r++)
            {
                cells[r + 1, 0].PutValue("Client account");
                cells[r + 1, 1].PutValue(rows[r][0]);
                for (int c = 1; c < rows[r].Length; c++)
                {
                    cells[r + 1, 16 + c].PutValue(rows[r][c]);
                }
            }
            book.Save(file);
            try
            {
                var read = new HsbcTxFileReader().GetTransactions(new BankFeedGetTransactionsArgs { FilePath = file }).ToList();
                Assert.Equal(2, read.Count);
                Assert.Equal("401234", read[0].BankCode);
                Assert.Equal("12345678", read[0].AccountNumber);
                Assert.Equal(TransactionType.Receipt, read[0].Type);
                Assert.Equal(250.5m, read[0].Amount);
                Assert.Equal("REF1", read[0].Reference);
                Assert.Equal("Client Co", read[0].OtherEntityName);
                Assert.Equal(new DateTime(2024, 4, 2), read[0].Date);
                Assert.Equal(TransactionType.Payment, read[1].Type);
                Assert.Equal(75m, read[1].Amount);
                Assert.Equal("87654321", read[1].AccountNumber);
            }
            finally
            {
                File.Delete(file);
            }
        }

        private static BankExportArgs BacsArgs(string debitSortCode, params FormattedPayment[] payments)
        {
            var account = new Account { AccountName = "Client Account", BankBSB = debitSortCode, BankAccountNumber = "11223344" };
            return new BankExportArgs
            {
                AccountSummary = new FormattedAccountSummary(new AccountSummary(account)),
                BatchDescription = "MARCH PAY",
                SelectedPayments = payments.ToList(),
            };
        }

        private static FormattedPayment Payment(string sortCode, string accountNumber, decimal amount)
        {
            return new FormattedPayment
            {
                BSBCode = sortCode, AccountNumber = accountNumber, Amount = amount, EFTReference = "INV-77", AccountName = "Landlord Ltd",
                Transaction = new Transaction { OtherEntityName = "Landlord" },
            };
        }

        [Fact]
        public void ABacsFileHoldsOneLinePerPaymentAContraAndBalancedTrailer()
        {
            var lines = new HsbcBacsFileExporter()
                .GetExportData(BacsArgs("40-12-34", Payment("20-00-00", "55667788", 12.34m), Payment("200001", "55667799", 100m)))
                .Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);

            Assert.Equal(new[] { "VOL1", "HDR1", "HDR2", "UHL1" }, lines.Take(4).Select(l => l.Substring(0, 4)));
            Assert.Equal("200000" + "55667788" + "0" + "99" + "401234" + "11223344" + "    " + "00000001234"
                         + "Landlord          " + "INV-77            " + "Landlord Ltd      ", lines[4]);
            Assert.StartsWith("20000155667799099", lines[5]);
            Assert.Equal("401234" + "11223344" + "0" + "17" + "401234" + "11223344" + "    " + "00000011234"
                         + "MARCH PAY         " + "CONTRA            " + "Client Account    ", lines[6]);
            Assert.Equal(new[] { "EOF1", "EOF2" }, lines.Skip(7).Take(2).Select(l => l.Substring(0, 4)));
            Assert.Equal("UTL1" + "0000000011234" + "0000000011234" + "0000002" + "0000002", lines[9].TrimEnd());
            Assert.Equal(10, lines.Length);
        }

        [Fact]
        public void ABacsFileIsRefusedForABadDebitSortCodeOrPaymentAccountOrAnAmountOverTheMaximum()
        {
            var exporter = new HsbcBacsFileExporter();
            Assert.Equal("Invalid Sort Code for debit account",
                Assert.Throws<Exception>(() => exporter.GetExportData(BacsArgs("40-12", Payment("200000", "55667788", 1m)))).Message);
            Assert.Equal("Invalid Account Number for payment",
                Assert.Throws<Exception>(() => exporter.GetExportData(BacsArgs("401234", Payment("200000", "5566", 1m)))).Message);
            Assert.Equal("Payment exceeds maximum amount for payment",
                Assert.Throws<Exception>(() => exporter.GetExportData(BacsArgs("401234", Payment("200000", "55667788", 20000000.01m)))).Message);
        }

        // Answers a service's calls by the method's name; any other call fails.
        private class Service<T> : RealProxy
        {
            private readonly Func<string, object[], object> answer;

            private Service(Func<string, object[], object> answer) : base(typeof(T))
            {
                this.answer = answer;
            }

            public static T Answering(Func<string, object[], object> answer)
            {
                return (T)new Service<T>(answer).GetTransparentProxy();
            }

            public override IMessage Invoke(IMessage msg)
            {
                var call = (IMethodCallMessage)msg;
                return new ReturnMessage(answer(call.MethodName, call.InArgs), null, 0, call.LogicalCallContext, call);
            }
        }

        private static void Set(object view, string editor, string member, object value)
        {
            object control = view.GetType().GetField(editor, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(view);
            control.GetType().GetProperty(member).SetValue(control, value);
        }

        [Fact]
        public void TheNewMattersOpenedReportAsksForTheTickedFiltersAndListsTheMattersItGetsBack()
        {
            NewMattersOpenedReportCritera asked = null;
            var data = new NewMattersOpenedReportData
            {
                From = new DateTime(2024, 1, 1),
                To = new DateTime(2024, 3, 31),
                Rows = new List<NewMattersOpenedReportDataRow>
                {
                    new NewMattersOpenedReportDataRow { Number = 1, ClientName = "Murphy", MatterNumber = "M-0042", MatterName = "Sale of 4 Main St", DateOpened = new DateTime(2024, 2, 9) },
                },
            };
            var workItem = new WorkItem();
            workItem.Services.Add<IIrishAccountingService>(Service<IIrishAccountingService>.Answering((name, args) =>
            {
                asked = (NewMattersOpenedReportCritera)args[0];
                return name == "GetNewMattersOpenedReport" ? data : null;
            }));
            workItem.Services.Add<IAccountingService>(Service<IAccountingService>.Answering((name, args) => null));
            workItem.Services.Add<IBusinessCoreService>(Service<IBusinessCoreService>.Answering((name, args) => null));
            workItem.Services.Add<IAccountingClientService>(Service<IAccountingClientService>.Answering((name, args) => null));
            workItem.Services.Add<IEntityTranslatorService>(Service<IEntityTranslatorService>.Answering((name, args) => null));
            workItem.Services.Add<IReportRegistryService>(Service<IReportRegistryService>.Answering((name, args) => null));
            var controller = workItem.Items.AddNew<NewMattersOpenedReportController>();
            controller.ReportInfo = new ReportInfo("report://Accounting/Ireland/NewMattersOpenedReport");
            var context = new ReportContext();

            controller.ConstructReport(context);
            var view = controller.ParameterView;
            Set(view, "invoiceDateFromDateEdit", "DateTime", data.From);
            Set(view, "invoiceDateToDateEdit", "DateTime", data.To);
            Set(view, "departmentCheckEdit", "Checked", true);
            Set(view, "departmentComboBoxEdit", "EditValue", "Conveyancing");
            Set(view, "clientCheckEdit", "Checked", true);
            Set(view, "categoryLookUpEdit", "EditValue", new SqlVariant { StringValue = "Probate" });
            Assert.True(controller.PrepareCriteria(context));
            controller.Execute(context, CancellationToken.None);
            controller.DisplayReport(context);

            Assert.Equal(data.From, asked.From);
            Assert.Equal(data.To, asked.To);
            Assert.Equal("Conveyancing", asked.Department);
            Assert.Null(asked.ClientID);
            Assert.Null(asked.Worktype);
            Assert.Contains(((XtraReport)controller.Report).Pages.SelectMany(p => p.Lines), line => line.Contains("M-0042") && line.Contains("Sale of 4 Main St"));
        }
    }
}

/*
 * Builds the text of an ABA bank file for a batch of payments from one firm account: a descriptor
 * record, one detail record per payment, an optional self-balancing record, and a summary record,
 * each ending in CRLF. Fixed-width fields come from composite format strings whose alignment pads
 * but never shortens, so text values are cut with Truncate first. Missing BSB or account details
 * on the firm account or on a payment stop the export with an error dialog and a null result.
 * Whether the balancing record is written comes from the accounting config read during each
 * export.
 */
using System.Text;
using LANBEREX.Infrastructure.Library;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.Accounting.Interface.Resources;
using Microsoft.Practices.CompositeUI;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using SelbeRa.SmartClient.Accounting.Interface;
using LANBEREX.SmartClient.Accounting.Interface.Services;
using LANBEREX.Accounting.Interface.Configuration;
using LANBEREX.WebService.ServiceContracts;
using System;

namespace LANBEREX.SmartClient.Accounting
{
    /// <summary>
    /// GetExportData relies on the injected AccountingClientService and MessageBoxService, so both
    /// must be set before it is called.
    /// </summary>
    public class ABAFileExporter : IBankTransactionFileExporter
    {
        [ServiceDependency]
        public IAccountingService AccountingService { get; set; }

        [ServiceDependency]
        public IAccountingClientService AccountingClientService { get; set; }

        [ServiceDependency]
        public IMessageBoxService MessageBoxService { get; set; }

        #region IBankTransactionFileExporter Members

        public Guid Id { get { return new Guid("357ee49e-ac20-497d-a250-2f1436073abc"); } }
        public string Name { get { return "ABA File"; } }
        public string Description { get { return "Australian Banking Association (ABA) File"; } }

        public string Template
        {
            // The first argument must accept yyyyMMdd formatting and is written in brackets; the
            // second is inserted between the first two hyphens unformatted.
            get { return "[{0:yyyyMMdd}]-{1}-Payments-ABA.aba"; }
        }

        public string DefaultExtension { get { return ".aba"; } }

        public string GetExportData(BankExportArgs args)
        {
            StringBuilder file = new StringBuilder();

            #region Descriptor Record
            string TransactionDescriptor = "0";
            string FormatSpace = " ";
            int ReelSequence = 1;
            // A missing institution becomes an empty string, which the width-3 field then pads
            // with spaces.
            string ABABankInstitution = (args.AccountSummary.Account.ABAFinancialInstitution ?? "").Truncate(3);
            string SpecifiedPrefferedName = (args.AccountSummary.Account.ABAUserPreferredSpecification ?? "").Truncate(26);
            int UserID;
            // Spaces are stripped before parsing, so "12 345" gives 12345 and prints as "012345"
            // through D6; a value that fails to parse leaves UserID at 0, printed as "000000".
            int.TryParse((args.AccountSummary.Account.ABAUserID ?? "").Replace(" ", ""), out UserID);
            string BatchDescription = args.BatchDescription.Truncate(12);

            // Reel sequence 1 prints as "01" through D2, the single-space FormatSpace is padded
            // out to 17, 7 or 40 characters, text fields with a negative width are left-aligned,
            // and the process date is written as ddMMyy.
            string descriptor = "{0,1}{1,17}{2:D2}{3,3}{4,7}{5,-26}{6:D6}{7,-12}{8,6:ddMMyy}{9,40}\r\n";

            file.AppendFormat(descriptor, TransactionDescriptor, FormatSpace,
                ReelSequence, ABABankInstitution, FormatSpace, SpecifiedPrefferedName, UserID, BatchDescription, args.ProcessDate, FormatSpace);
            #endregion

            #region Payment and Batch Control Data
            // Running totals in cents; totalDebit stays 0 unless the self-balancing record is
            // written.
            int totalCredit = 0;
            int totalDebit = 0;

            // Amounts are zero-padded to 10 digits and tax to 8, names and references are
            // left-aligned, and BSBs are right-aligned in 7 characters to fit the "nnn-nnn" form.
            string PaymentAndBatchTransactionRecord = "{0,1}{1,7}{2,9}{3,1}{4,2}{5:D10}{6,-32}{7,-18}{8,7}{9,9}{10,-16}{11:D8}\r\n";

            TransactionDescriptor = "1";
            int TransactionTaxAmount = 0;
            string TransactionIndicator = " "; // always blank for ABA

            var BalanceAccount = AccountingClientService.GetAccountingConfig().UseSelfBalancingABAFiles;
            var validationErrors = new List<string>();

            // Both firm-account checks run before any payment is looked at, so the user sees every
            // account problem in one dialog.
            if (string.IsNullOrWhiteSpace(args.AccountSummary.Account.BankBSB) || args.AccountSummary.Account.BankBSB.Length < 4)
            {
                validationErrors.Add("BSB Code is not specified for firm account " + args.AccountSummary.Account.AccountName);
            }

            if (string.IsNullOrWhiteSpace(args.AccountSummary.Account.BankAccountNumber))
            {
                validationErrors.Add("Account number is not specified for firm account " + args.AccountSummary.Account.AccountName);
            }

            if (validationErrors.Count > 0)
            {
                MessageBoxService.Show(string.Join(Environment.NewLine, validationErrors), "ABA Export", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return null;
            }

            // Payments are checked one at a time; the first invalid payment ends the export with
            // null, discarding the records already appended for earlier payments.
            foreach (FormattedPayment payment in args.SelectedPayments)
            {
                List<string> paymentValidationErrors = new List<string>();

                if (string.IsNullOrEmpty(payment.BSBCode) || payment.BSBCode.Length < 4)
                {
                    paymentValidationErrors.Add(string.Format("BSB Code is not specified for payment {0} to {1}", payment.Reference, payment.OtherEntityName));
                }

                if (string.IsNullOrEmpty(payment.AccountNumber))
                {
                    paymentValidationErrors.Add(string.Format("Account number is not specified for payment {0} to {1}", payment.Reference, payment.OtherEntityName));
                }

                if (paymentValidationErrors.Count > 0)
                {
                    MessageBoxService.Show(string.Join(Environment.NewLine, paymentValidationErrors), "ABA Export", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return null;
                }

                // Spaces and hyphens are removed and a hyphen is put after the third digit, so
                // "123 456" and "123456" both become "123-456".
                string PaymentBSB = (payment.BSBCode ?? "").Replace(" ", "").Replace("-", "").Insert(3, "-");
                string PaymentAccountNumber = payment.AccountNumber.Truncate(9);
                string PaymentTransactionCode = "50"; // 50 = External Credit
                // Dollars become cents with Decimal.Round's default to-even rounding: 12.345
                // becomes 1234.5, rounds to 1234, and prints as "0000001234".
                int PaymentAmount = (int)decimal.Round(payment.Amount * 100);
                string PaymentAccountName = payment.AccountName.Truncate(32);
                string PaymentReference = (payment.EFTReference ?? "").Truncate(18);

                // These firm-account values don't depend on the payment; they fill the last three
                // text fields of every detail record.
                string AccountBSB = (args.AccountSummary.Account.BankBSB ?? "").Replace(" ", "").Replace("-", "").Insert(3, "-");
                string AccountAccountNumber = args.AccountSummary.Account.BankAccountNumber.Replace(" ", "").Truncate(9);
                string AccountAccountName = args.AccountSummary.Account.BankAccountName.Truncate(16);

                totalCredit += PaymentAmount;

                file.AppendFormat(PaymentAndBatchTransactionRecord, TransactionDescriptor, PaymentBSB,
                    PaymentAccountNumber, TransactionIndicator, PaymentTransactionCode, PaymentAmount, PaymentAccountName,
                    PaymentReference, AccountBSB, AccountAccountNumber, AccountAccountName, TransactionTaxAmount);
            }

            // With self-balancing on, one extra detail record against the firm account itself
            // carries the batch total, with transaction code "13" in place of the payments' "50".
            if (BalanceAccount)
            {
                var TransactionTitle = args.AccountSummary.Account.BankBSB.Replace(" ", "").Replace("-", "").Insert(3, "-");
                var AccountNumber = args.AccountSummary.Account.BankAccountNumber.Replace(" ", "").Truncate(9);
                var AccountName = args.AccountSummary.Account.AccountName.Truncate(32);
                var AccountReference = args.AccountSummary.Account.BankAccountName.Truncate(18);
                var AccountTitle = args.AccountSummary.Account.BankAccountName.Truncate(16);
                // The total is taken over all selected payment amounts, e.g. payments of 10.00 and
                // 25.50 give 3550 cents.
                var Amount = (int)decimal.Round(args.SelectedPayments.Sum(se => se.Amount) * 100);

                file.AppendFormat(PaymentAndBatchTransactionRecord, TransactionDescriptor, TransactionTitle,
                    AccountNumber, TransactionIndicator, "13", Amount, AccountName, AccountReference,
                    TransactionTitle, AccountNumber, AccountTitle, TransactionTaxAmount);

                /* Handle Self Balancing Accounts
                 * Self balancing accounts have their amounts corrected so a receiving transaction of Amount == withdrawing transaction Amount
                 */
                totalDebit = Amount;
            }
            #endregion

            #region Summary Record
            // Holds the fixed "999-999" BSB, then the net, credit and debit totals as 10-digit
            // cent values and a 6-digit record count.
            string SummaryRecord = "{0,1}{1,7}{2,12}{3:D10}{4:D10}{5:D10}{6,24}{7:D6}{8,40}\r\n";
            TransactionDescriptor = "7";
            string TransactionTitle2 = "999-999";
            // The net is an absolute difference, so without balancing it equals the credit total;
            // credits of 3550 and debits of 3550 would give "0000000000".
            int UserNetTotalAmount = Math.Abs(totalCredit - totalDebit);
            int BatchTotalCredits = totalCredit;
            int BatchTotalDebits = totalDebit;
            // Counts detail records only: 3 payments with balancing on gives 4, printed as
            // "000004".
            int BatchEntryCount = (args.SelectedPayments.Count + (BalanceAccount ? 1 : 0));

            file.AppendFormat(SummaryRecord, TransactionDescriptor, TransactionTitle2, FormatSpace,
                UserNetTotalAmount, BatchTotalCredits, BatchTotalDebits, FormatSpace,
                BatchEntryCount, FormatSpace);
            #endregion

            // The validation branches above are the only paths that return null.
            return file.ToString();
        }
        #endregion
    }
}

/*
 * Reads an HSBC export from the first worksheet of a spreadsheet opened with Aspose.Cells and
 * yields a bank feed transaction for each row the loop visits. The only rows skipped are those
 * whose first cell reads "Account name". Cells are read by fixed column index, and a cell that
 * does not hold the expected type falls back to an empty string, zero or DateTime.MinValue.
 * Because the method is an iterator, the licence is set and the workbook loaded only once
 * enumeration begins.
 */
namespace IxmeVex.Accounting.Ireland.Client
{
    using System;
    using System.Collections.Generic;
    using System.Text.RegularExpressions;
    using Aspose.Cells;
    using LANBEREX.Accounting.Interface;
    using LANBEREX.Accounting.Interface.DataTypes;
    using LANBEREX.Accounting.Interface.Services;
    using CMS.Business.Util;

    public class HsbcTxFileReader : IBankTransactionFileReader
    {
        public Guid Id =>
            new Guid("ed3c91e1-e147-4396-a907-b501eac3a1b1");

        public string Name =>
            "HSBC";

        public string Description =>
            "HSBC File Reader";

        public string Country =>
            "GB";

        public bool HasAccountCodes =>
            false;

        public FileReaderVariable[] Variables
            => null;

        public IEnumerable<BankFeedTransactionData> GetTransactions(BankFeedGetTransactionsArgs args)
        {
            // The Aspose licence is applied before the workbook is opened.
            AsposeLicenceHelper.SetLicences();
            Workbook workbook = new Workbook(args.FilePath);
            Worksheet sheet = workbook.Worksheets[0];
            // Captures the digit runs on either side of the first hyphen that can match. For
            // example, "Paid 123456-12345678" gives sortCode "123456" and accountNumber
            // "12345678". Text with no hyphen gives empty strings for both.
            var accountNumberRegex = new Regex("((?<sortCode>\\d*))-((?<accountNumber>\\d*))");
            for (int i = 0; i <= sheet.Cells.Rows.Count - 1; i++)
            {
                // Other rows, blank ones included, are turned into transactions with whatever
                // defaults their cells produce.
                if (sheet.Cells[i, 0].Value as string == "Account name")
                {
                    continue;
                }

                string description = sheet.Cells[i, 1].Value is string ? (string)sheet.Cells[i, 1].Value : string.Empty;
                string accountNumber = accountNumberRegex.Match(description).Groups["accountNumber"].ToString();
                string sortCode = accountNumberRegex.Match(description).Groups["sortCode"].ToString();
                if (sheet.Cells[i, 6].Value is string)
                {
                    string name = (string)sheet.Cells[i, 6].Value;
                }

                // Column 17 fills both Reference and PaymentReference below.
                string reference = sheet.Cells[i, 17].Value is string ? ((string)sheet.Cells[i, 17].Value).Trim() : "";
                string narrative = sheet.Cells[i, 18].Value is string ? (string)sheet.Cells[i, 18].Value : "";
                string destinationName = sheet.Cells[i, 19].Value is string ? ((string)sheet.Cells[i, 19].Value).Trim() : "";
                string transactionType = sheet.Cells[i, 20].Value is string ? ((string)sheet.Cells[i, 20].Value).Trim() : "";
                // A cell that is not read as a DateTime gives DateTime.MinValue, so no exception
                // is thrown for a bad date.
                DateTime date = sheet.Cells[i, 21].Value is DateTime ? (DateTime)sheet.Cells[i, 21].Value : DateTime.MinValue;
                decimal creditAmount = 0;
                // A numeric cell may come back as a double or an int. Both are turned into text
                // and parsed as decimal with the current culture, and any other type leaves the
                // amount at 0.
                if (sheet.Cells[i, 22].Value is double)
                {
                    creditAmount = Math.Abs(ToDecimal(((double)sheet.Cells[i, 22].Value).ToString()));
                }
                else if (sheet.Cells[i, 22].Value is int)
                {
                    creditAmount = Math.Abs(ToDecimal(((int)sheet.Cells[i, 22].Value).ToString()));
                }

                decimal debitAmount = 0;
                if (sheet.Cells[i, 23].Value is double)
                {
                    debitAmount = Math.Abs(ToDecimal(((double)sheet.Cells[i, 23].Value).ToString()));
                }
                else if (sheet.Cells[i, 23].Value is int)
                {
                    debitAmount = Math.Abs(ToDecimal(((int)sheet.Cells[i, 23].Value).ToString()));
                }

                // A non-zero credit makes a Receipt for the credit amount. Otherwise the row is a
                // Payment for the debit amount. A row with neither becomes a Payment of 0.
                var data = new BankFeedTransactionData
                {
                    AccountNumber = accountNumber,
                    BankCode = sortCode,
                    Amount = Math.Abs(creditAmount == decimal.Zero ? debitAmount : creditAmount),
                    BankTransactionID = Guid.NewGuid(),
                    BankTransactionType = transactionType,
                    Reference = reference,
                    Date = date,
                    Description = narrative,
                    Type = creditAmount == decimal.Zero ? LANBEREX.Accounting.Interface.Constants.TransactionType.Payment : LANBEREX.Accounting.Interface.Constants.TransactionType.Receipt,
                    PaymentMethodType = LANBEREX.Accounting.Interface.Constants.PaymentMethodType.EFTPayment,
                    PaymentReference = reference,
                    OtherEntityName = destinationName
                };
                yield return data;
            }
        }

        /// <summary>
        /// Trims the text before parsing. Text that is not a number throws.
        /// </summary>
        private static decimal ToDecimal(string value)
        {
            return Decimal.Parse(value.Trim());
        }
    }
}

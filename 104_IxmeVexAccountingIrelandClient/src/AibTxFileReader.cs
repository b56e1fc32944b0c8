/*
 * Reads an AIB bank export as comma-separated text and turns each data row into a bank feed
 * transaction. GetTransactions is an iterator, so the file is opened only when the caller starts
 * enumerating. The StreamReader is closed when enumeration finishes or the enumerator is disposed.
 * Rows are read one at a time: the header row is skipped, and only rows with exactly twelve fields
 * produce a transaction. The direction of each transaction comes from the type column, while the
 * amount is always stored as a positive value.
 */
namespace IxmeVex.Accounting.Ireland.Client
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using LANBEREX.Accounting.Interface;
    using LANBEREX.Accounting.Interface.DataTypes;
    using LANBEREX.Accounting.Interface.Services;
    public class AibTxFileReader : IBankTransactionFileReader
    {
        /// <summary>
        /// A fixed Guid, so this reader keeps the same identity across runs.
        /// </summary>
        public Guid Id =>
            new Guid("7b7528ee-7d66-4879-8019-63030a8cef58");

        public string Name =>
            "AIB";

        public string Description =>
            "AIB File Reader";

        public string Country =>
            "IE";

        public bool HasAccountCodes =>
            false;

        public FileReaderVariable[] Variables
            => null;

        /// <summary>
        /// Rows are yielded lazily in file order, and each one gets a fresh BankTransactionID.
        /// </summary>
        public IEnumerable<BankFeedTransactionData> GetTransactions(BankFeedGetTransactionsArgs args)
        {
            string filePath = args.FilePath;
            DateTime? fromdt = args.FromDate;
            using (StreamReader sr = new StreamReader(filePath))
            {
                string line;
                while ((line = sr.ReadLine()) != null)
                {
                    // The line is split on every comma with no handling of quotes. A field that
                    // contains a comma therefore pushes the row above twelve pieces, and the row
                    // is left out.
                    var data = line.Split(',').ToList();
                    if (data.Count <= 0)
                    {
                        continue;
                    }

                    // The header row is recognised by its first cell after trimming.
                    if (data[0].Trim() == "Account / IBAN")
                    {
                        continue;
                    }

                    // Rows with any other field count, including blank lines (which split into one
                    // empty field), produce no transaction.
                    if (data.Count == 12)
                    {
                        string accountNumber = data[0];
                        string currency = data[1];
                        string amount = data[2];
                        string transactionCode = data[3];
                        string transactionType = data[4];
                        string date = data[5];
                        string description = data[6];
                        string narrative = data[7];
                        string reference = data[8];
                        string bic = data[9];
                        string sourceName = data[10];
                        string destinationName = data[11];
                        // A "Debit" type, after trimming, becomes a Payment named after the
                        // source. Any other value becomes a Receipt named after the destination.
                        // Amount is made positive, so "-25.00" is stored as 25.00. Date and amount
                        // are parsed with the current culture, and a bad value throws during
                        // enumeration.
                        BankFeedTransactionData bankFeedTransactionData = new BankFeedTransactionData
                        {
                            AccountNumber = accountNumber,
                            Amount = Math.Abs(ToDecimal(amount)),
                            BankTransactionID = Guid.NewGuid(),
                            Reference = reference.Trim(),
                            Date = DateTime.Parse(date),
                            Description = description,
                            Type = transactionType.Trim() == "Debit" ? LANBEREX.Accounting.Interface.Constants.TransactionType.Payment : LANBEREX.Accounting.Interface.Constants.TransactionType.Receipt,
                            PaymentMethodType = LANBEREX.Accounting.Interface.Constants.PaymentMethodType.EFTPayment,
                            PaymentReference = bic.Trim(),
                            OtherEntityName = transactionType.Trim() == "Debit" ? sourceName : destinationName
                        };
                        yield return bankFeedTransactionData;
                    }
                }
            }
        }

        /// <summary>
        /// Trims the text before parsing, so " 12.50 " gives 12.50. Empty or non-numeric text
        /// throws a FormatException.
        /// </summary>
        private static decimal ToDecimal(string value)
        {
            return Decimal.Parse(value.Trim());
        }

    }
}

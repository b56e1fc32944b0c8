namespace LANBEREX.SmartClient.Accounting
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using LANBEREX.Accounting.Interface.DataTypes;
    using LANBEREX.Accounting.Interface.Services;

    /// <summary>
    /// Reads a bank statement in the Quicken Interchange Format (QIF): after the "!Type:" header,
    /// each transaction is a group of lines, one field each, keyed by their first character
    /// (D date, T or U amount, P payee, M memo, N number), and ended by a line "^". A negative
    /// amount is a withdrawal; transactions before the chosen date are skipped.
    /// </summary>
    public class QIFTxFileReader : IBankTransactionFileReader
    {
        private static readonly string[] DateFormats = { "M/d/yyyy", "M/d/yy", "M-d-yyyy", "M-d-yy", "yyyy-MM-dd" };

        public Guid Id => new Guid("2a6f3f5e-8d2b-4f0b-9a57-0c1d6e4b3a91");

        public string Name => "QIF";

        public string Description => "Quicken Interchange Format (QIF) File Reader";

        public string Country => null;

        public bool HasAccountCodes => false;

        public FileReaderVariable[] Variables => null;

        public IEnumerable<BankFeedTransactionData> GetTransactions(BankFeedGetTransactionsArgs args)
        {
            using (var reader = new StreamReader(args.FilePath))
            {
                var fields = new Dictionary<char, string>();
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    line = line.Trim();
                    if (line.Length == 0 || line.StartsWith("!"))
                        continue;
                    if (line[0] != '^')
                    {
                        // The first of a repeated field (such as a split's lines) is kept.
                        if (!fields.ContainsKey(line[0]))
                            fields[line[0]] = line.Substring(1).Trim();
                        continue;
                    }
                    var transaction = ToTransaction(fields);
                    fields.Clear();
                    if (transaction != null && (!args.FromDate.HasValue || transaction.Date >= args.FromDate.Value))
                        yield return transaction;
                }
            }
        }

        private static BankFeedTransactionData ToTransaction(Dictionary<char, string> fields)
        {
            string date, amount;
            if (!fields.TryGetValue('D', out date) || !(fields.TryGetValue('T', out amount) || fields.TryGetValue('U', out amount)))
                return null;
            decimal value = decimal.Parse(amount.Replace(",", ""), NumberStyles.Number, CultureInfo.InvariantCulture);
            string payee, memo, number;
            fields.TryGetValue('P', out payee);
            fields.TryGetValue('M', out memo);
            fields.TryGetValue('N', out number);
            return new BankFeedTransactionData
            {
                BankTransactionID = Guid.NewGuid(),
                // Quicken writes a year after 1999 as M/d'yy.
                Date = DateTime.ParseExact(date.Replace('\'', '/').Replace(" ", ""), DateFormats, CultureInfo.InvariantCulture, DateTimeStyles.None),
                Amount = Math.Abs(value),
                Type = value < 0 ? LANBEREX.Accounting.Interface.Constants.TransactionType.Payment : LANBEREX.Accounting.Interface.Constants.TransactionType.Receipt,
                PaymentMethodType = LANBEREX.Accounting.Interface.Constants.PaymentMethodType.EFTPayment,
                Reference = number,
                PaymentReference = number,
                OtherEntityName = payee,
                Description = memo ?? payee
            };
        }
    }
}

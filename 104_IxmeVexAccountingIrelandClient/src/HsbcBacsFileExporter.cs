/*
 * Builds an HSBC BACS payment file as fixed-width text. The file has a VOL1 label, then HDR1, HDR2
 * and UHL1 headers, then one line per selected payment. After those come a contra line that debits
 * the paying account for the batch total, the EOF1 and EOF2 trailers, and a UTL1 totals line.
 * GetExportData checks the paying account's sort code and account number, and any payment that
 * fails its own checks ends the export with an exception. Header dates use ProcessingDate, which
 * moves forward to the next working day, while the serial and creation fields use today. Fields
 * are padded with spaces or zeros, and amounts are written in pence.
 */
namespace IxmeVex.Accounting.Ireland.Client
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Text;
    using System.Text.RegularExpressions;
    using LANBEREX.SmartClient.Accounting.BusinessEntities;
    using SelbeRa.SmartClient.Accounting.Interface;

    public class HsbcBacsFileExporter : IBankTransactionFileExporter
    {
        /// <summary>
        /// 20,000,000 × 100 = 2,000,000,000 pence, which still fits the int cast used when a
        /// payment amount is written.
        /// </summary>
        private static readonly decimal MaximumPayment = 20000000;

        /// <summary>
        /// Both lengths are counted after every non-digit is removed, so "12-34-56" counts as six
        /// digits.
        /// </summary>
        private const int AccountNumberLength = 8;
        private const int SortCodeLength = 6;

        /// <summary>
        /// A new Guid is created on every read, so two reads never return the same value.
        /// </summary>
        public Guid Id => Guid.NewGuid();

        public string Name => "HSBC BACS File";

        public string Description => "BACS File";

        /// <summary>
        /// {0} takes a date written as yyyyMMdd and {1} takes a second value.
        /// </summary>
        public string Template => "[{0:yyyyMMdd}]-{1}-Payments-BACS.txt";

        public string DefaultExtension => ".txt";

        public string GetExportData(BankExportArgs args)
        {
            // The header lines are built before validation. If a check throws, none of the text is
            // returned, because it leaves only through the final ToString.
            var sb = new StringBuilder();
            sb.AppendLine(VOL());
            sb.AppendLine(HDR1());
            sb.AppendLine(HDR2());
            sb.AppendLine(UHL1(true));

            var selectedPayments = args.SelectedPayments as List<FormattedPayment>;
            string payLabel = args.BatchDescription;
            DateTime processingDate = ProcessingDate();
            FormattedAccountSummary debitAccount = args.AccountSummary;
            // The paying sort code must reduce to exactly six digits. A null summary, a null
            // account, a null sort code or any other length throws.
            if (debitAccount == null || debitAccount.Account?.BankBSB == null || Regex.Replace(debitAccount?.Account?.BankBSB, "[^0-9]", "").Length != SortCodeLength)
            {
                throw new Exception("Invalid Sort Code for debit account");
            }

            if (debitAccount == null || debitAccount.Account?.BankAccountNumber == null || Regex.Replace(debitAccount?.Account?.BankAccountNumber, "[^0-9]", "").Length != AccountNumberLength)
            {
                throw new Exception("Invalid Account Number for debit account");
            }

            // Payments are formatted in list order, and the first invalid one stops the export.
            foreach (var payment in selectedPayments)
            {
                try
                {
                    string paymentLine = CreatePaymentLine(debitAccount, payment, processingDate);
                    sb.AppendLine(paymentLine);
                }
                catch (Exception e)
                {
                    throw e;
                }
            }

            // Credits and debits come from the same list and the same amounts, so the two sides
            // always match. For example, payments of 10.00 and 5.50 give 15.50 and a count of 2 on
            // each side.
            decimal totalCredits = 0;
            decimal totalDebits = 0;
            int numberOfCredits = 0;
            int numberOfDebits = 0;
            foreach (FormattedPayment payment in args.SelectedPayments)
            {
                numberOfCredits++;
                numberOfDebits++;
                totalCredits += payment.Amount;
                totalDebits += payment.Amount;
            }

            // The contra line comes after every payment line and carries the batch total against
            // the paying account.
            sb.AppendLine(ContraLine(debitAccount, totalDebits, payLabel));

            sb.AppendLine(EOF1());
            sb.AppendLine(EOF2());

            sb.AppendLine(UTL1(numberOfDebits, numberOfCredits, totalDebits, totalCredits));

            return sb.ToString();
        }

        /// <summary>
        /// Builds a 100-character record. The fields are: destination sort code (6) and account
        /// (8), "0", code "99", paying sort code (6) and account (8), four spaces, an 11-digit
        /// amount in pence, then three 18-character fields from OtherEntityName, EFTReference and
        /// AccountName.
        /// </summary>
        private string CreatePaymentLine(FormattedAccountSummary debitAccount, FormattedPayment payment, DateTime processingDate)
        {
            // A null payment throws here too. The payee's sort code and account number follow the
            // same digit-count rule as the paying account.
            if (payment == null || payment.BSBCode == null || Regex.Replace(payment.BSBCode, "[^0-9]", "").Length != SortCodeLength)
            {
                throw new Exception("Invalid Sort Code for payment");
            }

            if (payment.AccountNumber == null || Regex.Replace(payment.AccountNumber, "[^0-9]", "").Length != AccountNumberLength)
            {
                throw new Exception("Invalid Account Number for payment");
            }

            if (payment.Amount > MaximumPayment)
            {
                throw new Exception("Payment exceeds maximum amount for payment");
            }

            string transactionCodeForDestination = "99";
            string accountServiceReference = emptyStringGenerator(4);

            string sortCode1 = string.Empty;

            // Substring cannot fail here, because the check above guarantees exactly six digits
            // remain.
            string sortCode = Regex.Replace(payment.BSBCode, "[^0-9]", "").Substring(0, SortCodeLength);
            string paymentRecord = sortCode1 + sortCode;
            string accountNumber = Regex.Replace(payment.AccountNumber, "[^0-9]", "")
                .Substring(0, AccountNumberLength);
            paymentRecord = paymentRecord + accountNumber;
            string indicator = "0";
            paymentRecord = paymentRecord + indicator;
            paymentRecord = paymentRecord + transactionCodeForDestination;

            string sortCodeDebited =
                Regex.Replace(debitAccount.Account.BankBSB, "[^0-9]", "").Substring(0, SortCodeLength);
            string accountDebited = Regex.Replace(debitAccount.Account.BankAccountNumber, "[^0-9]", "").Substring(0, AccountNumberLength);
            paymentRecord = paymentRecord + sortCodeDebited;
            paymentRecord = paymentRecord + accountDebited;

            paymentRecord = paymentRecord + accountServiceReference;

            // 1234.56 becomes 123456 and is written as "00000123456". Fractions of a penny are cut
            // off, so 1.999 becomes 199.
            string amount = ((int)(payment.Amount * 100)).ToString().PadLeft(11, '0').Substring(0, 11);
            paymentRecord = paymentRecord + amount;

            // Null gives 18 spaces. Longer text keeps its first 18 characters, and shorter text is
            // padded on the right.
            string description = payment.OtherEntityName == null ? emptyStringGenerator(18) : payment.OtherEntityName.PadRight(18).Substring(0, 18);
            paymentRecord = paymentRecord + description;

            string reference = payment.EFTReference == null ? emptyStringGenerator(18) : payment.EFTReference.PadRight(18).Substring(0, 18);
            paymentRecord = paymentRecord + reference;

            string additionalReference = payment.AccountName == null ? emptyStringGenerator(18) : payment.AccountName.PadRight(18).Substring(0, 18);
            paymentRecord = paymentRecord + additionalReference;
            return paymentRecord;
        }

        private static string emptyStringGenerator(int size)
        {
            return new string(' ', size);
        }

        /// <summary>
        /// Gives an 80-character label: "VOL1", a six-digit serial from today, 21 spaces, "HSBC",
        /// 44 spaces and "1".
        /// </summary>
        public static string VOL()
        {
            string vol = "VOL1";
            vol = vol + VolSerialNumber();
            vol = vol + emptyStringGenerator(1);
            vol = vol + emptyStringGenerator(20);
            vol = vol + "HSBC";
            vol = vol + emptyStringGenerator(2);
            vol = vol + emptyStringGenerator(14);
            vol = vol + emptyStringGenerator(28);
            vol = vol + "1";
            return vol;
        }

        /// <summary>
        /// "HDR1" (4) + Level1Content (49) + a space + "000000" + 20 spaces gives 80 characters.
        /// </summary>
        public static string HDR1()
        {
            string hdr1 = "HDR1";
            hdr1 = hdr1 + Level1Content();
            hdr1 = hdr1 + emptyStringGenerator(1);
            hdr1 = hdr1 + "000000";
            hdr1 = hdr1 + emptyStringGenerator(13);
            hdr1 = hdr1 + emptyStringGenerator(7);

            return hdr1;
        }

        /// <summary>
        /// "HDR2" plus the 76 characters of Level2Content gives 80.
        /// </summary>
        public static string HDR2()
        {
            string hdr2 = "HDR2";
            hdr2 = hdr2 + Level2Content();
            return hdr2;
        }

        /// <summary>
        /// GetExportData passes true, which selects "1 DAILY  ". The date uses the last two digits
        /// of the processing year and a three-digit day of year, so day 5 is written as "005". The
        /// whole line is 80 characters.
        /// </summary>
        public static string UHL1(bool singleProcessingDayFile)
        {
            DateTime processingDate = ProcessingDate();
            string chargeIndicator = singleProcessingDayFile ? "1 DAILY  " : "4 MULTI  ";
            string serviceNumber = "001";
            string recipientUserNumber = "0123456789";
            string uhl1 = "UHL1";
            uhl1 = uhl1 + emptyStringGenerator(1);
            uhl1 = uhl1 + ProcessingDate().Year.ToString().Substring(2);
            uhl1 = uhl1 + processingDate.DayOfYear.ToString("000");
            uhl1 = uhl1 + recipientUserNumber;
            uhl1 = uhl1 + "00";
            uhl1 = uhl1 + CountryCode();
            uhl1 = uhl1 + chargeIndicator;
            uhl1 = uhl1 + serviceNumber;
            uhl1 = uhl1 + emptyStringGenerator(7);
            uhl1 = uhl1 + emptyStringGenerator(7);
            uhl1 = uhl1 + emptyStringGenerator(26);
            return uhl1;
        }

        /// <summary>
        /// Uses the same 100-character layout as a payment line. Here the paying account is both
        /// destination and origin, the code is "17", and the amount is the batch total. The
        /// remaining fields are the batch description, "CONTRA" padded to 18, and the account name.
        /// </summary>
        private string ContraLine(FormattedAccountSummary debitAccount, decimal totalDebits, string batchDescription)
        {
            string contraRecord = string.Empty;

            string sortCode = Regex.Replace(debitAccount.Account.BankBSB, "[^0-9]", "").Substring(0, SortCodeLength);
            contraRecord = contraRecord + sortCode;
            string accountNumber = Regex.Replace(debitAccount.Account.BankAccountNumber, "[^0-9]", "").Substring(0, AccountNumberLength);
            contraRecord = contraRecord + accountNumber;

            string indicator = "0";
            contraRecord = contraRecord + indicator;

            string transactionCode = "17";
            contraRecord = contraRecord + transactionCode;

            contraRecord = contraRecord + sortCode;
            contraRecord = contraRecord + accountNumber;

            string accountServiceReference = emptyStringGenerator(4);
            contraRecord = contraRecord + accountServiceReference;

            string amount = ((int)(totalDebits * 100)).ToString().PadLeft(11, '0').Substring(0, 11);
            contraRecord = contraRecord + amount;

            // A null or empty batch description becomes 18 spaces.
            string batchDesription = string.IsNullOrEmpty(batchDescription) ? emptyStringGenerator(18) : batchDescription.PadRight(18).Substring(0, 18);
            contraRecord = contraRecord + batchDesription;

            string fill = "CONTRA" + emptyStringGenerator(12);
            contraRecord = contraRecord + fill;

            string accountName = debitAccount.AccountName == null ? emptyStringGenerator(18) : debitAccount.AccountName.PadRight(18).Substring(0, 18);
            contraRecord = contraRecord + accountName;
            return contraRecord;
        }


        /// <summary>
        /// Starts from "000826" and switches on the current culture's two-letter ISO language name.
        /// The value changes only when that name equals one of the listed cases.
        /// </summary>
        private static string CountryCode()
        {
            string ukCountryCode = "000826";

            switch (CultureInfo.CurrentCulture.TwoLetterISOLanguageName)
            {
                case "IE":
                    ukCountryCode = "000372";
                    break;
                case "NZ":
                    ukCountryCode = "000554";
                    break;
                case "AU":
                    ukCountryCode = "000036";
                    break;
                default:
                    break;
            }

            return ukCountryCode;
        }

        /// <summary>
        /// Tomorrow, pushed to Monday if it lands on a weekend. Run on a Friday, it gives Saturday
        /// + 2 = Monday. Run on a Saturday, it gives Sunday + 1 = Monday. The time of day is kept
        /// from DateTime.Now.
        /// </summary>
        private static DateTime ProcessingDate()
        {
            DateTime processingDate = DateTime.Now;
            processingDate = processingDate.AddDays(1);
            if (processingDate.DayOfWeek == DayOfWeek.Saturday)
            {
                processingDate = processingDate.AddDays(2);
            }

            if (processingDate.DayOfWeek == DayOfWeek.Sunday)
            {
                processingDate = processingDate.AddDays(1);
            }

            return processingDate;
        }

        /// <summary>
        /// Returns 49 characters. The creation year and day come from today, but the expiry is the
        /// processing date plus seven days, with its year taken from that date. The serial uses
        /// VolSerialNumber, so it matches VOL1 when both are built on the same day.
        /// </summary>
        private static string Level1Content()
        {
            DateTime creationDate = ProcessingDate();
            DateTime expiryDate = creationDate.AddDays(7);

            string accessibility = "A";
            string blockLength = emptyStringGenerator(6);
            string recordFormat = "S";
            string recordLength = emptyStringGenerator(2);
            string density = "1";
            string jobIdentifier = emptyStringGenerator(6);
            string serialNumber = VolSerialNumber();
            string fileSerialNumber = "00010001";
            string generationNo = emptyStringGenerator(4);
            string versionNo = emptyStringGenerator(2);
            string creationYear = DateTime.Now.Year.ToString().Substring(2);
            string creationDayOfYear = DateTime.Now.DayOfYear.ToString("000");
            string centuryCode = emptyStringGenerator(1);
            string blank = emptyStringGenerator(1);
            string expirtYear = expiryDate.Year.ToString().Substring(2);
            string expiryDayOfYear = expiryDate.DayOfYear.ToString("000");
            return accessibility + blockLength
                   + recordFormat + recordLength + density + jobIdentifier + serialNumber
                   + fileSerialNumber + generationNo + versionNo + blank
                   + creationYear + creationDayOfYear + centuryCode + expirtYear
                   + expiryDayOfYear;
        }

        /// <summary>
        /// Six digits: a two-digit year, month and day from the local clock.
        /// </summary>
        private static string VolSerialNumber()
        {
            string serializeNumber = DateTime.Now.Year.ToString().Substring(2) + DateTime.Now.Month.ToString("00") +
                                     DateTime.Now.Day.ToString("00");

            return serializeNumber;
        }

        private static string Level2Content()
        {
            // The flag is a local constant true, so "00100" is always chosen and the content is
            // always 76 characters.
            bool useMirco = true;
            string micrOrIpsChar = useMirco ? "00100" : "00106";

            string level2Content = "F02" + "000" + micrOrIpsChar;
            level2Content = level2Content + emptyStringGenerator(35);
            level2Content = level2Content + "00";
            level2Content = level2Content + emptyStringGenerator(28);
            return level2Content;
        }

        /// <summary>
        /// Totals are written in pence, as the payment and contra lines are.
        /// </summary>
        public static string UTL1(int numberOfDebits, int numberOfCredits, decimal totalDebits, decimal totalCredits)
        {
            // Each fraction of a penny is cut off by the long cast, so 15.5 is written as
            // "0000000001550". The counts take seven digits, and the line is 80 characters.
            string utl1 = "UTL1";
            utl1 = utl1 + ((long)(totalDebits * 100)).ToString("0000000000000");
            utl1 = utl1 + ((long)(totalCredits * 100)).ToString("0000000000000");
            utl1 = utl1 + numberOfDebits.ToString("0000000");
            utl1 = utl1 + numberOfCredits.ToString("0000000");
            utl1 = utl1 + emptyStringGenerator(10);
            utl1 = utl1 + emptyStringGenerator(26);
            return utl1;
        }

        /// <summary>
        /// Matches HDR1 except that six spaces replace "000000". Level1Content is called again
        /// here, so its dates are worked out afresh.
        /// </summary>
        public static string EOF1()
        {
            string hdr1 = "EOF1";
            hdr1 = hdr1 + Level1Content();
            hdr1 = hdr1 + emptyStringGenerator(1);
            hdr1 = hdr1 + emptyStringGenerator(6);
            hdr1 = hdr1 + emptyStringGenerator(13);
            hdr1 = hdr1 + emptyStringGenerator(7);

            return hdr1;
        }

        /// <summary>
        /// Uses the same content as HDR2 under the "EOF2" label.
        /// </summary>
        public static string EOF2()
        {
            string hdr2 = "EOF2";
            hdr2 = hdr2 + Level2Content();
            return hdr2;
        }
    }
}

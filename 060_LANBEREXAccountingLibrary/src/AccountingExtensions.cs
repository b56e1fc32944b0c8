/*
 * Extension methods over the accounting domain model: walking category parent chains, reading a
 * matter's billable flag, building payment descriptions, finding or creating journal accounts by
 * role, summing Amount values and finding a financial-year start. The methods are stateless and
 * work only on the objects passed in. GetOrCreateAccount is the one method that changes them: it
 * adds a new link to both the journal's and the new account's JournalAccounts collections. Payment
 * type codes are stored as shorts and compared against PaymentMethodType values cast to short.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.Accounting.Interface.Exceptions;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.Infrastructure.Domain.DataTypes;

namespace LANBEREX.Accounting.Library
{
    public static class AccountCategoryExtensions
    {
        /// <summary>
        /// Walks up from the given category through ParentCategory and returns true if the category
        /// itself or any ancestor has the id; a null category returns false. Example: for a
        /// category 5 whose parent is 2, BelongsTo(2) and BelongsTo(5) are true and BelongsTo(7) is
        /// false.
        /// </summary>
        public static bool BelongsTo(this AccountCategory category, long categoryId)
        {
            while (category != null)
            {
                if (category.AccountCategoryID == categoryId)
                {
                    return true;
                }

                category = category.ParentCategory;
            }

            return false;
        }
    }

    public static class AccountExtensions
    {
        public static bool BelongsTo(this Account account, long categoryId)
        {
            // A null AccountCategory gives false, because the category extension treats null as
            // "no match"; the account itself must not be null.
            return account.AccountCategory.BelongsTo(categoryId);
        }

        /// <summary>
        /// Returns the root of the account's category chain, or the category itself if it has no
        /// parent; account.AccountCategory must be non-null.
        /// </summary>
        public static AccountCategory GetPrimaryCategory(this Account account)
        {
            var category = account.AccountCategory;
            
            while (category.ParentCategory != null)
            {
                category = category.ParentCategory;
            }

            return category;
        }
    }

    public static class MatterExtensions
    {
        /// <summary>
        /// If a matter has several values for the property, FirstOrDefault uses the first one in
        /// enumeration order.
        /// </summary>
        public static bool IsBillable(this Matter matter)
        {
            // Reads property 2001, the matter's non-billable flag (Constants.MatterNonBillable).
            var value = matter.MatterPropertyValues.Where(mpv => mpv.PropertyID == MatterPropertyID.MatterNonBillable)
                .Select(mpv => mpv.PropertyValue.BooleanValue).FirstOrDefault();

            // A missing property or null value counts as billable; only an explicit true makes
            // the matter non-billable.
            return !value ?? true;
        }
    }

    public static class PaymentExtensions
    {
        /// <summary>
        /// Expression-tree form, so a LINQ provider can translate it inside queries. It differs
        /// from GetShortSummary: it uses PaymentMethodName, not the enum display name, and the
        /// first non-null of cheque number, EFT reference, card type and memo. Only that reference
        /// part is trimmed, so a payment with no method and cheque "123" yields " 123".
        /// </summary>
        public static System.Linq.Expressions.Expression<Func<Payment, string>> ShortSummaryExpression()
        {
            return pm => pm == null ? "" : (pm.PaymentMethod == null ? "" : pm.PaymentMethod.PaymentMethodName) + " " +
                (pm.ChequeNumber ?? pm.EFTReference ?? pm.CreditCardType ?? pm.Memo ?? "").Trim();
        }

        public static string GetShortSummary(this Payment payment)
        {
            // Stays null when the payment has no method; cash and any other unlisted types get
            // only the method's display name.
            string summary = null;
            if (payment.PaymentMethod != null)
            {
                summary = EnumUtils.GetDisplayName((PaymentMethodType)payment.PaymentMethod.PaymentMethodType);
                if (payment.PaymentMethod.PaymentMethodType == (short)PaymentMethodType.ChequePayment)
                {
                    // A null ChequeNumber concatenates as empty text, and the cheque type's
                    // display name is added only when ChequeType has a value.
                    summary += " " + payment.ChequeNumber + (payment.ChequeType.HasValue ? " " + EnumUtils.GetDisplayName(
                        (ChequeType)payment.ChequeType.Value) : string.Empty);
                }
                else if (payment.PaymentMethod.PaymentMethodType == (short)PaymentMethodType.EFTPayment)
                {
                    summary += " " + payment.EFTNumber + (string.IsNullOrWhiteSpace(payment.EFTReference) ? ""
                        : (" (" + payment.EFTReference + ")"));
                }
                else if (payment.PaymentMethod.PaymentMethodType == (short)PaymentMethodType.IFTPayment)
                {
                    summary += " " + payment.IFTReference;
                }
                else if (payment.PaymentMethod.PaymentMethodType == (short)PaymentMethodType.CreditCard)
                {
                    summary += " " + payment.CreditCardType;
                }
            }
            return summary;
        }

        /// <summary>
        /// Builds "&lt;method display name&gt; - &lt;details&gt;", adds the memo on a new line if
        /// present, then trims the whole result, so a payment with no method returns only its memo,
        /// or "".
        /// </summary>
        public static string GetLongSummary(this Payment payment)
        {
            var line = "";
            if (payment.PaymentMethod != null)
            {
                line = string.Concat(EnumUtils.GetDisplayName((PaymentMethodType)payment.PaymentMethod.PaymentMethodType), " - ");
                if (payment.PaymentMethod.PaymentMethodType == (short)PaymentMethodType.ChequePayment)
                {
                    line += string.Format("#: {0}; Type: {1}", payment.ChequeNumber, payment.ChequeType.HasValue ? 
                            EnumUtils.GetDisplayName((ChequeType)payment.ChequeType.Value) : "");
                }
                else if (payment.PaymentMethod.PaymentMethodType == (short)PaymentMethodType.EFTPayment)
                {
                    // Each optional field adds its own prefix, such as "#", "; " or parentheses,
                    // only when it is not blank, but the literal separators in the format string
                    // are always emitted.
                    line += string.Format("{0}({1}) {2}; {3}; {4}{5}{6}", 
                        string.IsNullOrWhiteSpace(payment.EFTNumber) ? "" : "#" + payment.EFTNumber + "; ",
                        string.IsNullOrWhiteSpace(payment.BSBCode) ? "" : "(" + payment.BSBCode + ")",
                        string.IsNullOrWhiteSpace(payment.AccountNumber) ? "" : " " + payment.AccountNumber,
                        string.IsNullOrWhiteSpace(payment.AccountName) ? "" : "; " + payment.AccountName,
                        string.IsNullOrWhiteSpace(payment.EFTReference) ? "" : "; " + payment.EFTReference,
                        string.IsNullOrWhiteSpace(payment.EFTBankReference) ? "" : "; " + payment.EFTBankReference,
                        string.IsNullOrWhiteSpace(payment.EFTPurposeCode) ? "" : "; " + payment.EFTPurposeCode);
                }
                else if (payment.PaymentMethod.PaymentMethodType == (short)PaymentMethodType.IFTPayment)
                {
                    // Trimming here removes the leading space left by the format when there is no
                    // SWIFT code.
                    line += string.Format("{0} {1}{2}{3}", 
                        string.IsNullOrWhiteSpace(payment.SWIFTCode) ? "" : "(" + payment.SWIFTCode + ")",
                        string.IsNullOrWhiteSpace(payment.AccountNumber) ? "" : " " + payment.AccountNumber,
                        string.IsNullOrWhiteSpace(payment.IFTReference) ? "" : "; " + payment.IFTReference,
                        string.IsNullOrWhiteSpace(payment.ForeignBank) ? "" : "; " + payment.ForeignBank).Trim();
                }
                else if (payment.PaymentMethod.PaymentMethodType == (short)PaymentMethodType.CreditCard)
                {
                    // Only the last four card digits are shown, through HideNumber, and the expiry
                    // is printed as year-month, or empty when absent.
                    line += string.Format("Type: {0}; Card #: {1}; Card Name: {2}; Expires: {3}",
                        payment.CreditCardType, HideNumber(payment.CreditCardNumber), payment.CreditCardName, 
                        payment.CreditCardExpiry.HasValue ? payment.CreditCardExpiry.Value.ToString("yyyy-MM") : "");
                }
                else if (payment.PaymentMethod.PaymentMethodType == (short)PaymentMethodType.CashPayment)
                {
                    // Missing note or coin amounts print as 0; n2 gives two decimals with group
                    // separators.
                    line += String.Format("In Notes: {0:n2}; In Coins: {1:n2}", payment.CashNotes ?? 0, payment.CashCoins ?? 0);
                }
            }

            if (!String.IsNullOrEmpty(payment.Memo))
            {
                line += Environment.NewLine + payment.Memo;
            }

            // Trim also drops the trailing space of the " - " separator when a type adds no
            // details, giving e.g. "Cash -" style output.
            return line.Trim();
        }

        /// <summary>
        /// Keeps the last four characters and left-pads them with '*' to seven characters:
        /// "4111111111111111" becomes "***1111". Values of four characters or fewer, null and empty
        /// are returned unchanged.
        /// </summary>
        static string HideNumber(string number)
        {
            if (!string.IsNullOrEmpty(number) && number.Length > 4)
            {
                number = number.Substring(number.Length - 4).PadLeft(7, '*');
            }
            return number;
        }
    }

    public static class JournalExtensions
    {
        // a journal may have more than one account of the role, e.g. expense account
        public static Account GetAccount(this Journal journal, AccountType accountRole)
        {
            // Returns the first JournalAccount with this role in collection order, or null when
            // none matches.
            return journal.JournalAccounts.Where(ja => ja.AccountType == (Int16)accountRole)
                .Select(ja => ja.Account).FirstOrDefault();
        }

        /// <summary>
        /// A null employeeId or accountingDivisionId means "any", so with both null only the role
        /// is matched. With no match, the result is the default of AccountID.
        /// </summary>
        public static long? GetAccountID(this Journal journal, AccountType accountType,
            long? employeeId = null, long? accountingDivisionId = null)
        {
            return journal.JournalAccounts.Where(ja => ja.AccountType == (Int16)accountType &&
                (employeeId == null || ja.EmployeeID == employeeId) && (accountingDivisionId == null ||
                ja.AccountingDivisionID == accountingDivisionId)).Select(ja => ja.AccountID).FirstOrDefault();
        }

        public static Account[] GetAccounts(this Journal journal, AccountType accountRole)
        {
            return journal.JournalAccounts.Where(ja => ja.AccountType == (Int16)accountRole)
                .Select(ja => ja.Account).ToArray();
        }

        /// <summary>
        /// Unlike the role-based overload, a missing account is an error here: it raises the
        /// AccountNotFound fault carrying the requested id.
        /// </summary>
        public static Account GetAccount(this Journal journal, long accountId)
        {
            var account = journal.JournalAccounts.Where(ja => ja.AccountID == accountId).Select(ja => ja.Account)
                .FirstOrDefault();

            if (account == null)
            {
                throw FaultUtils.CreateFaultException(new AccountingFault(AccountingErrorCode.AccountNotFound, accountId));
            }
            return account;
        }

        public static Account GetOrCreateAccount(this Journal journal, AccountType accountType, 
            long categoryId, string accountName, long? otherJournalId = null)
        {
            // A link matches on role, and also on OtherJournalID when otherJournalId is given.
            // Without otherJournalId, any link with the role matches, whatever its OtherJournalID.
            var account = journal.JournalAccounts.Where(ja =>
                    {
                        if (ja.AccountType == (Int16)accountType)
                        {
                            return otherJournalId.HasValue ? otherJournalId == ja.OtherJournalID : true;
                        }
                        return false;
                    }).Select(ja => ja.Account).FirstOrDefault();
            
            
            if (account == null)
            {
                // The new Account has only its category id and name set. The link is added to both
                // the journal's and the account's JournalAccounts so both navigation sides agree
                // before the objects are saved.
                var ja = new JournalAccount() {
                    Account = account = new Account() {
                        AccountCategoryID = categoryId,
                        AccountName = accountName
                    },
                    AccountType = (Int16)accountType,
                    OtherJournalID = otherJournalId,
                };
                journal.JournalAccounts.Add(ja);
                account.JournalAccounts.Add(ja);
            }

            return account;
        }

        /// <summary>
        /// Same role/employee/division filter as the Journal overloads, but over any JournalAccount
        /// sequence, returning the Account of the first match or null.
        /// </summary>
        public static Account GetAccount(this IEnumerable<JournalAccount> journalAccounts, 
            AccountType accountType, long? employeeId = null, long? accountingDivisionId = null)
        {
            return journalAccounts.Where(ja => ja.AccountType == (short)accountType
                && (employeeId == null || ja.EmployeeID == employeeId)
                && (accountingDivisionId == null || ja.AccountingDivisionID == accountingDivisionId))
                .Select(ja => ja.Account).FirstOrDefault();
        }

        /// <summary>
        /// Same filter as above, returning AccountID; here employeeId and accountingDivisionId have
        /// no defaults, so callers pass null explicitly for "any".
        /// </summary>
        public static long? GetAccountID(this IEnumerable<JournalAccount> journalAccounts, AccountType accountType,
            long? employeeId, long? accountingDivisionId)
        {
            return journalAccounts.Where(ja => ja.AccountType == (short)accountType
                && (employeeId == null || ja.EmployeeID == employeeId)
                && (accountingDivisionId == null || ja.AccountingDivisionID == accountingDivisionId))
                .Select(ja => ja.AccountID).FirstOrDefault();
        }
    }

    public static class CollectionExtensions
    {
        /// <summary>
        /// Adds the selected Amounts with Amount's + operator, starting from Amount(0), so an empty
        /// source yields a zero Amount.
        /// </summary>
        public static Amount Sum<TSource>(this IEnumerable<TSource> source, Func<TSource, Amount> selector)
        {
            var amount = new Amount(0);
            foreach (TSource element in source)
            { 
                amount += selector(element);
            }
            return amount;
        }
    }

    public static class DateTimeExtension
    {
        /// <summary>
        /// Returns local midnight on the most recent year-start on or before the instance's date.
        /// With a July 1 start, a mid-March date gives July 1 of the previous year, while July 1
        /// itself gives the same year. The month and day must form a valid date in the chosen year.
        /// </summary>
        public static DateTime GetYearStart(this DateTime instance, int yearStartMonth, int yearStartDay)
        {
            if (instance.Month > yearStartMonth || (instance.Month == yearStartMonth && instance.Day >= yearStartDay))
            {
                return new DateTime(instance.Year, yearStartMonth, yearStartDay, 0, 0, 0, DateTimeKind.Local);
            }
            else
            {
                return new DateTime(instance.Year - 1, yearStartMonth, yearStartDay, 0, 0, 0, DateTimeKind.Local);
            }
        }
    }
}

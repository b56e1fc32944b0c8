/*
 * Provides entry points for building a journal from XML and for listing the account roles a
 * journal type needs. MakeJournal creates a new journal with four GUID-suffixed sequence names
 * when none is given, then hands it to JournalBuilder to fill in categories and accounts through
 * the shared context. GetAccountTypeMapping returns a fixed list of account types for General and
 * CreditControl journals. Each type is paired with the account the given journal holds for it, or
 * with null when no journal is supplied, and any other journal type gets an empty list.
 */
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.Accounting.Interface.DataTypes;
using LANBEREX.Infrastructure.Domain;
using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace LANBEREX.Accounting.Library
{
    public static class JournalUtils
    {
        /// <summary>
        /// The same journal instance is returned whether it was passed in or created here.
        /// </summary>
        public static Journal MakeJournal(Journal journal, XElement journalElem, JournalBuilder.JournalBuilderContext context)
        {
            if (journal == null)
            {
                // Unlike JournalBuilder.MakeJournal, this path sets no JournalID from the XML.
                journal = new Journal()
                {
                    JournalName = journalElem.Attribute("Name").Value
                };

                journal.JournalName = journalElem.Attribute("Name").Value;
                journal.JournalType = (short)(JournalType)Enum.Parse(typeof(JournalType), journalElem.Attribute("JournalType").Value);
                journal.ReceiptSequenceName = "sequence://Accounting/" + journal.JournalType.ToString() + "/Receipt/" + Guid.NewGuid().ToString();
                journal.PaymentSequenceName = "sequence://Accounting/" + journal.JournalType.ToString() + "/Payment/" + Guid.NewGuid().ToString();
                // Ledger-transfer and transaction sequence names are only set here, in addition to
                // the receipt and payment names JournalBuilder also creates.
                journal.LedgerTransferSequenceName = "sequence://Accounting/" + journal.JournalType.ToString() + "/LedgerTransfer/" + Guid.NewGuid().ToString();
                journal.TransactionSequenceName = "sequence://Accounting/" + journal.JournalType.ToString() + "/Transaction/" + Guid.NewGuid().ToString();
            }

            // Because the journal is non-null by now, the builder skips its own creation branch
            // and only builds accounts, so the sequence names set above are kept.
            JournalBuilder ds = new JournalBuilder(context);
            // The return value is not needed, since the builder fills in the same journal object
            // it was given.
            ds.MakeJournal(journal, journalElem);

            return journal;
        }

        /// <summary>
        /// Passing a null journal gives the required account types with no account IDs, which is
        /// useful before a journal exists.
        /// </summary>
        public static IList<AccountTypeMap> GetAccountTypeMapping(JournalType journalType, Journal journal)
        {
            if (journalType == JournalType.General)
            {
                // General journals map 23 account types.
                return new[] {
                    new AccountTypeMap(AccountType.AccountsReceivable, journal == null ? null : journal.GetAccountID(AccountType.AccountsReceivable)),
                    new AccountTypeMap(AccountType.AccountsPayable, journal == null ? null : journal.GetAccountID(AccountType.AccountsPayable)),
                    new AccountTypeMap(AccountType.PMTControlAccountID, journal == null ? null : journal.GetAccountID(AccountType.PMTControlAccountID)),
                    new AccountTypeMap(AccountType.FinanceCTRAccountID, journal == null ? null : journal.GetAccountID(AccountType.FinanceCTRAccountID)),
                    new AccountTypeMap(AccountType.LedgerTransferAccountID, journal == null ? null : journal.GetAccountID(AccountType.LedgerTransferAccountID)),
                    new AccountTypeMap(AccountType.IntraTransferAccountID, journal == null ? null : journal.GetAccountID(AccountType.IntraTransferAccountID)),
                    new AccountTypeMap(AccountType.TaxInclusiveCashAccountID, journal == null ? null : journal.GetAccountID(AccountType.TaxInclusiveCashAccountID)),
                    new AccountTypeMap(AccountType.InterJournalTransfer, journal == null ? null : journal.GetAccountID(AccountType.InterJournalTransfer)),
                    new AccountTypeMap(AccountType.PettyCashAccountID, journal == null ? null : journal.GetAccountID(AccountType.PettyCashAccountID)),
                    new AccountTypeMap(AccountType.DirectCreditAccountID, journal == null ? null : journal.GetAccountID(AccountType.DirectCreditAccountID)),
                    new AccountTypeMap(AccountType.RoundingAccountID, journal == null ? null : journal.GetAccountID(AccountType.RoundingAccountID)),
                    new AccountTypeMap(AccountType.StaffClaimsAccountID, journal == null ? null : journal.GetAccountID(AccountType.StaffClaimsAccountID)),
                    new AccountTypeMap(AccountType.GSTControlAccountID, journal == null ? null : journal.GetAccountID(AccountType.GSTControlAccountID)),
                    new AccountTypeMap(AccountType.TaxOnlyCashAccountID, journal == null ? null : journal.GetAccountID(AccountType.TaxOnlyCashAccountID)),
                    new AccountTypeMap(AccountType.PurchaseClearingAccountID, journal == null ? null : journal.GetAccountID(AccountType.PurchaseClearingAccountID)),
                    new AccountTypeMap(AccountType.SaleClearingAccountID, journal == null ? null : journal.GetAccountID(AccountType.SaleClearingAccountID)),
                    new AccountTypeMap(AccountType.MiscellaneousReceiptAccountID, journal == null ? null : journal.GetAccountID(AccountType.MiscellaneousReceiptAccountID)),
                    new AccountTypeMap(AccountType.SaleBadDebtAccountID, journal == null ? null : journal.GetAccountID(AccountType.SaleBadDebtAccountID)),
                    new AccountTypeMap(AccountType.PurchaseBadDebtAccountID, journal == null ? null : journal.GetAccountID(AccountType.PurchaseBadDebtAccountID)),
                    new AccountTypeMap(AccountType.RealCreditorAccountID, journal == null ? null : journal.GetAccountID(AccountType.RealCreditorAccountID)),
                    new AccountTypeMap(AccountType.RCTControlAccountID, journal == null ? null : journal.GetAccountID(AccountType.RCTControlAccountID)),
                    new AccountTypeMap(AccountType.OnlinePaymentControlAccountID, journal == null ? null : journal.GetAccountID(AccountType.OnlinePaymentControlAccountID)),
                    new AccountTypeMap(AccountType.OnlinePaymentClearingAccountID, journal == null ? null : journal.GetAccountID(AccountType.OnlinePaymentClearingAccountID)),
                };
            }
            else if (journalType == JournalType.CreditControl)
            {
                // CreditControl journals map 4 types, two of which (LedgerTransferAccountID and
                // RCTControlAccountID) also appear in the General list; any other journal type
                // gets an empty array rather than null.
                return new[] {
                    new AccountTypeMap(AccountType.LedgerTransferAccountID, journal == null ? null : journal.GetAccountID(AccountType.LedgerTransferAccountID)),
                    new AccountTypeMap(AccountType.RealDebtorAccountID, journal == null ? null : journal.GetAccountID(AccountType.RealDebtorAccountID)),
                    new AccountTypeMap(AccountType.CommonControlAccountID, journal == null ? null : journal.GetAccountID(AccountType.CommonControlAccountID)),
                    new AccountTypeMap(AccountType.RCTControlAccountID, journal == null ? null : journal.GetAccountID(AccountType.RCTControlAccountID)),
                };
            }
            else
                return new AccountTypeMap[] { };
        }
    }
}

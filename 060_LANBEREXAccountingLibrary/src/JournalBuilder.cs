/*
 * Builds an in-memory journal and its chart of accounts from an XML description. MakeJournal
 * creates the journal if needed and hands the root element to MakeAccounts. MakeAccounts walks
 * nested AccountCategory elements recursively and passes each Account element to MakeAccount.
 * Categories and accounts are written into dictionaries held by a shared JournalBuilderContext, so
 * reusing one context across several journal elements lets them share categories and see each
 * other's account codes.
 */
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.Infrastructure.Domain;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace LANBEREX.Accounting.Library
{
    public class JournalBuilder
    {
        /// <summary>
        /// Shared, mutable state: the category map, account list and custom-ID counter in it are
        /// read and updated by every build that uses this context.
        /// </summary>
        private JournalBuilderContext context;

        public JournalBuilder(JournalBuilderContext context)
        {
            this.context = context;
        }

        public Journal MakeJournal(Journal journal, XElement journalElem)
        {
            if (journal == null)
            {
                // A journal is only created here when the caller passes null; a journal passed in
                // keeps its identity and names, and only its accounts are added or updated.
                journal = new Journal()
                {
                    JournalID = long.Parse(journalElem.Attribute("JournalID").Value)
                };

                journal.JournalName = journalElem.Attribute("Name").Value;
                // Enum.Parse takes the enum member name from the JournalType attribute and throws
                // for an unknown name.
                journal.JournalType = (short)(JournalType)Enum.Parse(typeof(JournalType), journalElem.Attribute("JournalType").Value);
                // The GUID suffix gives each newly created journal its own receipt and payment
                // sequence names, even when two journals share a type.
                journal.ReceiptSequenceName = "sequence://Accounting/" + journal.JournalType.ToString() + "/Receipt/" + Guid.NewGuid().ToString();
                journal.PaymentSequenceName = "sequence://Accounting/" + journal.JournalType.ToString() + "/Payment/" + Guid.NewGuid().ToString();
            }

            // A null parent means accounts placed directly under the journal element get no
            // category.
            MakeAccounts(journal, null, journalElem);

            return journal;
        }

        /// <summary>
        /// Recursion handles arbitrary category depth; accounts found directly under an element are
        /// attached to that element's resolved category.
        /// </summary>
        private void MakeAccounts(Journal journal, AccountCategory parentCategory, XElement element)
        {
            var accountCategories = context.AccountCategories;

            foreach (XElement aCategoryElem in element.Elements("AccountCategory"))
            {
                var categoryName = aCategoryElem.Attribute("Name").Value;
                // Without a Code attribute, the category takes the next value of the shared
                // counter, and the counter advances even if an existing category with the same
                // name is reused below.
                var categoryCode = aCategoryElem.Attribute("Code") == null ? ++context.LastCustomCategoryID : (int)(AccountCategoryIDs)Enum.Parse(typeof(AccountCategoryIDs), aCategoryElem.Attribute("Code").Value);
                var ac = accountCategories.ContainsKey(categoryCode) ? accountCategories[categoryCode] : null;

                if (ac == null)
                {
                    // Lookup order is by ID first, then by name, so a named category already in
                    // the context is reused rather than duplicated.
                    ac = accountCategories.Values.FirstOrDefault(ac2 => ac2.CategoryName == categoryName);
                }

                if (ac == null)
                {
                    var newAC = new AccountCategory()
                    {
                        AccountCategoryID = categoryCode,
                        CategoryName = categoryName,
                        ParentCategory = parentCategory,
                        ParentCategoryID = parentCategory == null ? null : parentCategory.AccountCategoryID
                    };

                    ac = newAC;
                    // Storing the new category in the shared map lets later siblings and later
                    // journals find it by ID or name.
                    accountCategories[categoryCode] = ac;
                }

                MakeAccounts(journal, ac, aCategoryElem);
            }

            foreach (XElement accountElem in element.Elements("Account"))
            {
                MakeAccount(journal, parentCategory, accountElem);
            }
        }

        private void MakeAccount(Journal journal, AccountCategory parentCategory, XElement accountElem)
        {
            // Every failure message carries the element's path so the faulty XML node can be
            // located.
            if (accountElem.Attribute("Type") == null)
            {
                throw new ApplicationException(String.Format("Specify @Type for '{0}'", GetPath(accountElem)));
            }

            AccountType at;
            try
            {
                at = (AccountType)Enum.Parse(typeof(AccountType), accountElem.Attribute("Type").Value);
            }
            catch
            {
                throw new ApplicationException(String.Format("Specify a valid value for @Type for '{0}'", GetPath(accountElem)));
            }

            string accountCode = accountElem.Attribute("AccountCode") == null ? null : accountElem.Attribute("AccountCode").Value;
            if (accountElem.Attribute("Name") == null || String.IsNullOrEmpty(accountElem.Attribute("Name").Value))
            {
                throw new ApplicationException(String.Format("Specify @Name for '{0}'", GetPath(accountElem)));
            }
            string accountName = accountElem.Attribute("Name").Value;

            // Tax code
            var taxCode = "N-T";
            
            // Is control account
            var isControl = false;
            if (accountElem.Attribute("IsControl") != null)
            {
                isControl = Boolean.Parse(accountElem.Attribute("IsControl").Value);
            }

            // The tax definition ID comes from the TaxCode attribute looked up in the context map;
            // with no attribute or no match it becomes 1.
            var taxCodeDefinitionID = (long?)null;
            if (accountElem.Attribute("TaxCode") != null)
            {
                taxCode = accountElem.Attribute("TaxCode").Value;
                taxCodeDefinitionID = context.TaxCodeDefinitions.ContainsKey(taxCode) ? context.TaxCodeDefinitions[taxCode] : null;
                if (taxCodeDefinitionID.HasValue)
                {
                    taxCode = "N-T";
                }
            }

            if (!taxCodeDefinitionID.HasValue)
            {
                taxCodeDefinitionID = 1;
            }

            // Existing accounts are matched only by code, so an account with no AccountCode always
            // creates a new JournalAccount.
            var journalAccount = journal.JournalAccounts.FirstOrDefault(ja => accountCode != null && ja.Account.AccountCode == accountCode);
            if (journalAccount == null)
            {
                journalAccount = new JournalAccount();
                journalAccount.Account = new Account();
                journal.JournalAccounts.Add(journalAccount);
            }
            if (parentCategory != null)
            {
                journalAccount.Account.AccountCategoryID = parentCategory.AccountCategoryID;
            }
            journalAccount.Account.AccountCategory = parentCategory;
            journalAccount.Account.AccountCode = accountCode;
            journalAccount.Account.AccountName = accountName;
            journalAccount.AccountType = (short)at;
            journalAccount.TaxCodeDefinitionID = taxCodeDefinitionID;
            journalAccount.IsControl = isControl;

            if (accountCode != null && context.AccountList.Values.Any(a => a != journalAccount.Account && a.AccountCode == accountCode))
            {
                throw new ApplicationException(String.Format("Duplicate Account Code '{0}'", accountCode));
            }

            // A missing AccountID attribute makes Attribute return null, so reading Value throws;
            // a repeated AccountID overwrites the earlier entry.
            var accountID = accountElem.Attribute("AccountID").Value;
            context.AccountList[accountID] = journalAccount.Account;
        }

        private string GetPath(XElement element)
        {
            // AncestorsAndSelf yields the element first, so Reverse puts the root first; for an
            // Account with Type="X" and Name="Cash" under Journal/AccountCategory this gives
            // "Journal/AccountCategory/Account[X, Cash]".
            return String.Join("/", element.AncestorsAndSelf().Select(xe => xe.Name.LocalName).Reverse().ToArray()) + "[" + String.Join(", ", element.Attributes().Select(at => at.Value).ToArray()) + "]";
        }

        /// <summary>
        /// All four members have to be set before building, because the builder reads the
        /// dictionaries without null checks.
        /// </summary>
        public class JournalBuilderContext
        {
            public IDictionary<String, long> TaxCodeDefinitions { get; set; }

            public IDictionary<String, Account> AccountList { get; set; }

            public IDictionary<long, AccountCategory> AccountCategories { get; set; }

            /// <summary>
            /// Seed this with the highest custom category ID already in use; each code-less
            /// category pre-increments it.
            /// </summary>
            public long LastCustomCategoryID { get; set; }
        }
    }
}

/*
 * Wraps an account, a journal's account or an account category as one list row, so accounts and
 * categories can share one list or tree. Each constructor fills the matching properties and passes
 * the wrapped objects' PropertyChanged events on through this node, keeping the original sender.
 * UniqueID and ParentCategoryID give each node a key and a parent key. The other getters read a
 * display value from whichever object is wrapped.
 */
using SelbeRa.Accounting;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.WebService.ServiceContracts.DataTypes;

namespace LANBEREX.SmartClient.Accounting.Views
{
    public class AccountListNode : System.ComponentModel.INotifyPropertyChanged
    {
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        public AccountListNode(FormattedAccount account)
        {
            this.Account = account;
            this.Account.PropertyChanged += (s, e) => { if (this.PropertyChanged != null) this.PropertyChanged(s, e); };
        }

        public AccountListNode(FormattedJournalAccount journalAccount)
        {
            // The account is taken from the journal account, so UniqueID and the Account-based
            // getters treat this node as an account. Events from both objects are passed on.
            this.Account = journalAccount.Account;
            this.JournalAccount = journalAccount;
            this.Account.PropertyChanged += (s, e) => { if (this.PropertyChanged != null) this.PropertyChanged(s, e); };
            this.JournalAccount.PropertyChanged += (s, e) => { if (this.PropertyChanged != null) this.PropertyChanged(s, e); };
        }

        public AccountListNode(AccountCategory category)
        {
            this.Category = category;
            this.Category.PropertyChanged += (s, e) => { if (this.PropertyChanged != null) this.PropertyChanged(s, e); };
        }

        public FormattedAccount Account { get; private set; }
        public FormattedJournalAccount JournalAccount { get; private set; }
        public AccountCategory Category { get; private set; }

        public long UniqueID
        {
            get
            {
                if (this.Account != null)
                {
                    // Account IDs are made negative: AccountID 42 gives -42, while category 42
                    // gives 42, so the two kinds of node do not clash. An account with ID 0 falls
                    // back to the node's hash code.
                    return -1 * ((this.Account.AccountID == 0L ? this.GetHashCode() : this.Account.AccountID) % int.MaxValue);
                }
                else if (this.Category != null)
                {
                    // A category ID of -1 falls back to the hash code. Otherwise the category
                    // keeps its own positive ID.
                    return ((this.Category.AccountCategoryID == -1 ? this.GetHashCode() : this.Category.AccountCategoryID) % int.MaxValue);
                }
                else
                {
                    return int.MaxValue + this.GetHashCode();
                }

            }
        }

        public long? ParentCategoryID
        {
            get
            {
                if (this.Account != null)
                {
                    // An account's parent is its category's ID, which is the number that
                    // category's node returns as UniqueID when the ID is below int.MaxValue.
                    return this.Account.AccountCategoryID;
                }
                else if (this.Category != null)
                {
                    return this.Category.ParentCategoryID;
                }
                else
                {
                    return null;
                }

            }
        }

        public string Name
        {
            get
            {
                return this.Account != null ? this.Account.AccountName :
                         (this.Category != null ? this.Category.CategoryName : null);
            }
        }

        public string JournalName
        {
            get
            {
                // Only the FormattedJournalAccount constructor sets JournalAccount, so this getter
                // is for nodes built that way.
                return this.JournalAccount.JournalName;
            }
        }

        public string AccountCode
        {
            get
            {
                return this.Account != null ? this.Account.AccountCode : null;
            }
        }

        public string Notes
        {
            get
            {
                return this.Account != null ? this.Account.Notes : null;
            }
        }


        /// <summary>
        /// 0 for account nodes, 1 for category nodes.
        /// </summary>
        public int ImageIndex { get { return this.Account != null ? 0 : 1; } }
    }
}

/*
 * Presents an Account for display and selection. It builds a readable name from the account name
 * and code, bases equality and hashing on the account ID, and sorts accounts by that display name.
 * A new, unsaved account (ID 0) falls back to reference equality and the base hash.
 */
using System;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.WebService.ServiceContracts.DataTypes;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;


namespace LANBEREX.SmartClient.Accounting.BusinessEntities
{
    public class FormattedAccount : AccountDecorator, IComparable
    {
        public FormattedAccount() : base(new Account()) { }

        /// <summary>
        /// Wrapping an existing account marks it editable; the parameterless constructor leaves
        /// Editable as the base sets it.
        /// </summary>
        public FormattedAccount(Account inner)
            : base(inner)
        {
            base.Editable = true;
        }

        public virtual String AccountCategoryName
        {
            get { return AccountCategoryID.GetDisplayName(); }
        }

        public virtual String DisplayName
        {
            get
            {
                // The code is appended only when it is present, so name Cash with code 100 gives
                // "Cash (100)". A null name concatenates as empty, so the result is never null.
                return this.AccountName + (!string.IsNullOrEmpty(this.AccountCode) ? " (" + AccountCode + ")" : "");
            }
        }

        public override bool Equals(object obj)
        {
            FormattedAccount other = obj as FormattedAccount;
            if (other == null)
                return false;
            if (this.AccountID != 0)
                return (this.AccountID == other.AccountID);
            else
                return this == other;
        }

        public override int GetHashCode()
        {
            int code;
            if (base.Inner.AccountID != 0)
            {
                // The modulo keeps the ID within int range before the cast, so int.MaxValue + 5
                // hashes to 5.
                code = (int)(base.Inner.AccountID % int.MaxValue);
                return code;
            }
            else
                return base.GetHashCode();
        }

        public override string ToString()
        {
            return this.DisplayName;
        }

        #region IComparable Members

        public int CompareTo(object obj)
        {
            // A null argument sorts before any account.
            if (obj == null)
                return 1;

            int result;
            FormattedAccount other = obj as FormattedAccount;
            if (other == null)
            {
                try
                {
                    result = this.DisplayName.CompareTo(obj.ToString());
                }
                catch
                {
                    // If comparing against the other object's ToString fails, this account sorts
                    // first instead of throwing.
                    result = -1;
                }
            }
            else
            {
                return this.DisplayName.CompareTo(other.DisplayName);
            }
            return result;
        }

        #endregion

        public bool IsSelected { get; set; }
    }
}

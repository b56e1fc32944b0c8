/*
 * Holds an account category and places it in a tree through ParentCategoryID, ChildCategories and
 * ParentCategory; it also lists the accounts in the category. Initialise runs on construction and
 * before deserialization, creating empty Accounts and ChildCategories sets.
 */
using System;
using Unity;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;
using LANBEREX.Infrastructure.Interface;

namespace LANBEREX.Infrastructure.Domain
{
    [DataContract]
    public class AccountCategory : EntityBase
    {
        public AccountCategory()
        {
            Initialise();
        }

        [OnDeserializing]
        private void OnDeserializing(StreamingContext sc)
        {
            Initialise();
        }

        private void Initialise()
        {
            Accounts = new ObservableSet<Account>();
            ChildCategories = new ObservableSet<AccountCategory>();
        }


        [DataMember] public long AccountCategoryID {get; set;}
        /// <summary>
        /// Nullable, so a category may have no parent ID.
        /// </summary>
        [DataMember] public long? ParentCategoryID {get; set;}
        [DataMember] public string CategoryName {get; set;}
        [DataMember] public byte[] Timestamp {get; set;}
        [DataMember] public DateTime CreatedOn {get; set;}
        [DataMember] public String CreatedBy {get; set;}
        [DataMember] public DateTime LastUpdatedOn {get; set;}
        [DataMember] public String LastUpdatedBy {get; set;}
        [DataMember] public Guid UniqueID {get; set;}
        /// <summary>
        /// Accounts and ChildCategories are serialized, but neither ParentCategory nor
        /// Account.AccountCategory is. A serialized category therefore carries its accounts and
        /// descendant categories, and no reference leads back up the tree.
        /// </summary>
        [DataMember] public virtual ObservableSet<Account> Accounts { get; set; }
        [DataMember] public virtual ObservableSet<AccountCategory> ChildCategories { get; set; }
        public virtual AccountCategory ParentCategory { get; set; }
	}
}

/*
 * Wraps an AccountCategory entity so its fields and links can be edited through properties that
 * raise change notices. Getters read the wrapped Inner object. Setters act only on a different
 * value: NotifyPropertyChanging, the write to Inner, then NotifyPropertyChanged. The scalar fields
 * are DataMembers. The Accounts and ChildCategories sets and the ParentCategory reference are not
 * DataMembers, and setting ParentCategory also rewrites ParentCategoryID.
 */
using System;
using LANBEREX.Infrastructure.Domain;
using System.Runtime.Serialization;
using System.ComponentModel;
using System.Xml.Serialization;

namespace LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities
{ 
    /// <summary>
    /// DataContractSerializer writes only the DataMember scalars, so the parent link travels only
    /// as ParentCategoryID, and the child and account sets are not written at all.
    /// </summary>
    [DataContract()]
    public class AccountCategoryDecorator : Decorator<AccountCategory>, INotifyPropertyChanging, INotifyPropertyChanged, IEditableObject
    {
        /// <summary>
        /// Every property forwards to this inner entity, so the decorator holds no separate copy
        /// that could drift from it.
        /// </summary>
        public AccountCategoryDecorator(AccountCategory inner)
                : base(inner)
        {}
        
        [DataMember()]
        [System.Xml.Serialization.XmlIgnore()]
        public virtual long AccountCategoryID
        {
            get
            {
                return Inner.AccountCategoryID;
            }
            set
            {
                if (Inner.AccountCategoryID != value)
                {
                    NotifyPropertyChanging("AccountCategoryID");
                    Inner.AccountCategoryID = value;
                    NotifyPropertyChanged("AccountCategoryID");
                }
            }
        }
        
        [DataMember()]
        [System.Xml.Serialization.XmlIgnore()]
        public virtual System.Nullable<long> ParentCategoryID
        {
            get
            {
                return Inner.ParentCategoryID;
            }
            set
            {
                // Lifted nullable comparison: null against null is equal. A root category whose
                // parent ID is already null gets no notice when null is set again.
                if (!((Inner.ParentCategoryID == value)))
                {
                    NotifyPropertyChanging("ParentCategoryID");
                    Inner.ParentCategoryID = value;
                    // Only ParentCategoryID is changed here; the ParentCategory reference on Inner
                    // is not touched by this setter.
                    NotifyPropertyChanged("ParentCategoryID");
                }
            }
        }
        
        [DataMember()]
        [System.Xml.Serialization.XmlIgnore()]
        public virtual string CategoryName
        {
            get
            {
                return Inner.CategoryName;
            }
            set
            {
                // String inequality compares text, so the same name in a new instance is ignored.
                if (Inner.CategoryName != value)
                {
                    NotifyPropertyChanging("CategoryName");
                    Inner.CategoryName = value;
                    NotifyPropertyChanged("CategoryName");
                }
            }
        }
        
        [DataMember()]
        [System.Xml.Serialization.XmlIgnore()]
        public virtual byte[] Timestamp
        {
            get
            {
                return Inner.Timestamp;
            }
            set
            {
                // Reference comparison: a new array with equal bytes is still announced as a
                // change.
                if (Inner.Timestamp != value)
                {
                    NotifyPropertyChanging("Timestamp");
                    Inner.Timestamp = value;
                    NotifyPropertyChanged("Timestamp");
                }
            }
        }
        
        [DataMember()]
        [System.Xml.Serialization.XmlIgnore()]
        public virtual System.DateTime CreatedOn
        {
            get
            {
                return Inner.CreatedOn;
            }
            set
            {
                if (Inner.CreatedOn != value)
                {
                    NotifyPropertyChanging("CreatedOn");
                    Inner.CreatedOn = value;
                    NotifyPropertyChanged("CreatedOn");
                }
            }
        }
        
        [DataMember()]
        [System.Xml.Serialization.XmlIgnore()]
        public virtual string CreatedBy
        {
            get
            {
                return Inner.CreatedBy;
            }
            set
            {
                if (Inner.CreatedBy != value)
                {
                    NotifyPropertyChanging("CreatedBy");
                    Inner.CreatedBy = value;
                    NotifyPropertyChanged("CreatedBy");
                }
            }
        }
        
        [DataMember()]
        [System.Xml.Serialization.XmlIgnore()]
        public virtual System.DateTime LastUpdatedOn
        {
            get
            {
                return Inner.LastUpdatedOn;
            }
            set
            {
                if (Inner.LastUpdatedOn != value)
                {
                    NotifyPropertyChanging("LastUpdatedOn");
                    Inner.LastUpdatedOn = value;
                    NotifyPropertyChanged("LastUpdatedOn");
                }
            }
        }
        
        [DataMember()]
        [System.Xml.Serialization.XmlIgnore()]
        public virtual string LastUpdatedBy
        {
            get
            {
                return Inner.LastUpdatedBy;
            }
            set
            {
                if (Inner.LastUpdatedBy != value)
                {
                    NotifyPropertyChanging("LastUpdatedBy");
                    Inner.LastUpdatedBy = value;
                    NotifyPropertyChanged("LastUpdatedBy");
                }
            }
        }

        [DataMember()]
        [System.Xml.Serialization.XmlIgnore()]
        public virtual System.Guid UniqueID
        {
            get
            {
                return Inner.UniqueID;
            }
            set
            {
                if (Inner.UniqueID != value)
                {
                    NotifyPropertyChanging("UniqueID");
                    Inner.UniqueID = value;
                    NotifyPropertyChanged("UniqueID");
                }
            }
        }  
    
        [System.Xml.Serialization.XmlIgnore()]
        public virtual ObservableSet<Account> Accounts
        {
            get
            {
               return Inner.Accounts;
            }
            set
            {
                // Replacing the set instance is the only change this setter sees; edits to items
                // inside the set do not come through here.
                if (Inner.Accounts != value)
                {
                    NotifyPropertyChanging("Accounts");
                    Inner.Accounts = value;
                    NotifyPropertyChanged("Accounts");
                }
            }
        }  
    
        [System.Xml.Serialization.XmlIgnore()]
        public virtual ObservableSet<AccountCategory> ChildCategories
        {
            get
            {
               return Inner.ChildCategories;
            }
            set
            {
                // The sets on either side are compared by reference, so assigning the same set
                // object again does nothing.
                if (Inner.ChildCategories != value)
                {
                    NotifyPropertyChanging("ChildCategories");
                    Inner.ChildCategories = value;
                    NotifyPropertyChanged("ChildCategories");
                }
            }
        }  
    
        [System.Xml.Serialization.XmlIgnore()]
        public virtual AccountCategory ParentCategory
        {
            get
            {
               return Inner.ParentCategory;
            }
            set
            {
                // The same parent reference assigned again leaves both the reference and the key
                // untouched.
                if (Inner.ParentCategory != value)
                {
                    NotifyPropertyChanging("ParentCategory");
                    Inner.ParentCategory = value;
                    // Keeps the key in step with the link: a parent whose AccountCategoryID is 7
                    // sets ParentCategoryID to 7, and null sets it to null. The key is written
                    // directly on Inner, so only "ParentCategory" is announced, not
                    // "ParentCategoryID".
                    Inner.ParentCategoryID = value == null ? null : value.AccountCategoryID;
                    NotifyPropertyChanged("ParentCategory");
                }
            }
        }
    }
}

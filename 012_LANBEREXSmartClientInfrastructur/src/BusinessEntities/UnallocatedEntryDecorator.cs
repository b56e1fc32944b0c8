/*
 * Wraps an unallocated-entry domain object so that callers edit it through properties that forward
 * each read and write to the wrapped Inner instance. Every setter compares the incoming value with
 * Inner's current one. Only when they differ does it call NotifyPropertyChanging, store the value,
 * then call NotifyPropertyChanged. The four object-valued properties at the end also write the
 * matching ID on Inner, so the object and its key move together. XmlIgnore keeps every property
 * out of XML serialization, while DataMember puts only the scalar ones into the data contract.
 */
using System;
using System.Xml.Serialization;
using System.Runtime.Serialization;
using LANBEREX.Infrastructure.Domain;

using System.ComponentModel;
using LANBEREX.Infrastructure.Interface;

namespace LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities
{
    /// <summary>
    /// Under DataContract, serialization is opt-in: only members tagged DataMember are written. The
    /// CashAccount, Lodgement, Reconciliation and Transaction properties lack the tag, so only
    /// their IDs travel.
    /// </summary>
    [DataContract]
	public class UnallocatedEntryDecorator : Decorator<LANBEREX.Infrastructure.Domain.UnallocatedEntry>, INotifyPropertyChanging, INotifyPropertyChanged, IEditableObject
	{

		/// <summary>
		/// The domain object goes to the base and is reached afterwards only as Inner. None of the
		/// properties here keeps a value of its own, so a change made straight on the domain object
		/// shows through the getters but raises no notification from this class.
		/// </summary>
		public UnallocatedEntryDecorator(LANBEREX.Infrastructure.Domain.UnallocatedEntry inner)
			:base(inner)
		{
        }
		[DataMember]
		[XmlIgnore()]
		public virtual long UnallocatedEntryID
		{
			get
			{
				return Inner.UnallocatedEntryID;
			}
			set

			{
	            // Assigning the value already stored is a no-op, and neither notification fires.
	            // Every scalar setter in this class repeats this guard with its own property name.
	            if (Inner.UnallocatedEntryID != value)
	            {
    	            // The Changing call comes while Inner still holds the old value, and the
    	            // Changed call comes after the write. Anything run from the first therefore
    	            // still reads the old value through the getter.
    	            NotifyPropertyChanging("UnallocatedEntryID");
        	        Inner.UnallocatedEntryID = value;
		            NotifyPropertyChanged("UnallocatedEntryID");
				}

			}
		}
		[DataMember]
		[XmlIgnore()]
		public virtual long JournalID
		{
			get
			{
				return Inner.JournalID;
			}
			set

			{
	            if (Inner.JournalID != value)
	            {
    	            NotifyPropertyChanging("JournalID");
        	        Inner.JournalID = value;
		            NotifyPropertyChanged("JournalID");
				}

			}
		}
		[DataMember]
		[XmlIgnore()]
		public virtual long CashAccountID
		{
			get
			{
				return Inner.CashAccountID;
			}
			set

			{
	            // Setting the ID here leaves Inner.CashAccount as it was. Only the CashAccount
	            // setter below updates both the object and the ID.
	            if (Inner.CashAccountID != value)
	            {
    	            NotifyPropertyChanging("CashAccountID");
        	        Inner.CashAccountID = value;
		            NotifyPropertyChanged("CashAccountID");
				}

			}
		}
		[DataMember]
		[XmlIgnore()]
		public virtual System.DateTime OriginalDate
		{
			get
			{
				return Inner.OriginalDate;
			}
			set

			{
	            if (Inner.OriginalDate != value)
	            {
    	            NotifyPropertyChanging("OriginalDate");
        	        Inner.OriginalDate = value;
		            NotifyPropertyChanged("OriginalDate");
				}

			}
		}
		[DataMember]
		[XmlIgnore()]
		public virtual Nullable<long> ReconciliationID
		{
			get
			{
				return Inner.ReconciliationID;
			}
			set

			{
	            // The comparison on Nullable<long> is lifted. Null against null counts as equal
	            // and skips the update, while null to 7 or 7 to null counts as a change and
	            // notifies.
	            if (Inner.ReconciliationID != value)
	            {
    	            NotifyPropertyChanging("ReconciliationID");
        	        Inner.ReconciliationID = value;
		            NotifyPropertyChanged("ReconciliationID");
				}

			}
		}
		[DataMember]
		[XmlIgnore()]
		public virtual bool IsDebit
		{
			get
			{
				return Inner.IsDebit;
			}
			set

			{
	            if (Inner.IsDebit != value)
	            {
    	            NotifyPropertyChanging("IsDebit");
        	        Inner.IsDebit = value;
		            NotifyPropertyChanged("IsDebit");
				}

			}
		}
		[DataMember]
		[XmlIgnore()]
		public virtual decimal Amount
		{
			get
			{
				return Inner.Amount;
			}
			set

			{
	            if (Inner.Amount != value)
	            {
    	            NotifyPropertyChanging("Amount");
        	        Inner.Amount = value;
		            NotifyPropertyChanged("Amount");
				}

			}
		}
		[DataMember]
		[XmlIgnore()]
		public virtual System.Guid AuditID
		{
			get
			{
				return Inner.AuditID;
			}
			set

			{
	            if (Inner.AuditID != value)
	            {
    	            NotifyPropertyChanging("AuditID");
        	        Inner.AuditID = value;
		            NotifyPropertyChanged("AuditID");
				}

			}
		}
		[DataMember]
		[XmlIgnore()]
		public virtual byte[] Timestamp
		{
			get
			{
				return Inner.Timestamp;
			}
			set

			{
	            // Arrays compare by reference. A new array holding the same bytes still counts as
	            // a change and raises both notifications. Editing elements of the array returned
	            // by the getter bypasses this setter and raises none.
	            if (Inner.Timestamp != value)
	            {
    	            NotifyPropertyChanging("Timestamp");
        	        Inner.Timestamp = value;
		            NotifyPropertyChanged("Timestamp");
				}

			}
		}
		[DataMember]
		[XmlIgnore()]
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
		[DataMember]
		[XmlIgnore()]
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
		[DataMember]
		[XmlIgnore()]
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
		[DataMember]
		[XmlIgnore()]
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
		[DataMember]
		[XmlIgnore()]
		public virtual string Memo
		{
			get
			{
				return Inner.Memo;
			}
			set

			{
	            // String inequality compares content, so a different instance with the same text
	            // is ignored. Null and an empty string count as different values.
	            if (Inner.Memo != value)
	            {
    	            NotifyPropertyChanging("Memo");
        	        Inner.Memo = value;
		            NotifyPropertyChanged("Memo");
				}

			}
		}
		[DataMember]
		[XmlIgnore()]
		public virtual Nullable<long> TransactionID
		{
			get
			{
				return Inner.TransactionID;
			}
			set

			{
	            if (Inner.TransactionID != value)
	            {
    	            NotifyPropertyChanging("TransactionID");
        	        Inner.TransactionID = value;
		            NotifyPropertyChanged("TransactionID");
				}

			}
		}
		[DataMember]
		[XmlIgnore()]
		public virtual Nullable<long> LodgementID
		{
			get
			{
				return Inner.LodgementID;
			}
			set

			{
	            if (Inner.LodgementID != value)
	            {
    	            NotifyPropertyChanging("LodgementID");
        	        Inner.LodgementID = value;
		            NotifyPropertyChanged("LodgementID");
				}

			}
		}
		[DataMember]
		[XmlIgnore()]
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
		[DataMember]
		[XmlIgnore()]
		public virtual bool IsDeleted
		{
			get
			{
				return Inner.IsDeleted;
			}
			set

			{
	            if (Inner.IsDeleted != value)
	            {
    	            NotifyPropertyChanging("IsDeleted");
        	        Inner.IsDeleted = value;
		            NotifyPropertyChanged("IsDeleted");
				}

			}
		}
		[XmlIgnore()]
		public virtual LANBEREX.Infrastructure.Domain.Account CashAccount
		{
			get
			{
				return Inner.CashAccount;
			}
			set

			{
	            if (Inner.CashAccount != value)
	            {
    	            NotifyPropertyChanging("CashAccount");
        	        Inner.CashAccount = value;

					// The ID is written straight to Inner rather than through the CashAccountID
					// property, so the notifications carry only the name CashAccount. Null maps to
					// 0 because the ID is a non-nullable long. An account whose AccountID is 42
					// sets the ID to 42, and null sets it to 0.
					Inner.CashAccountID = value == null ? 0 : value.AccountID;
		            NotifyPropertyChanged("CashAccount");
				}

			}
		}
		[XmlIgnore()]
		public virtual LANBEREX.Infrastructure.Domain.Lodgement Lodgement
		{
			get
			{
				return Inner.Lodgement;
			}
			set

			{
	            if (Inner.Lodgement != value)
	            {
    	            NotifyPropertyChanging("Lodgement");
        	        Inner.Lodgement = value;

					// The lodgement key is nullable, so clearing the object clears the ID to null
					// rather than to 0. As with CashAccount, the ID changes without a notification
					// under its own name.
					Inner.LodgementID = value == null ? null : value.LodgementID;
		            NotifyPropertyChanged("Lodgement");
				}

			}
		}
		[XmlIgnore()]
		public virtual LANBEREX.Infrastructure.Domain.Reconciliation Reconciliation
		{
			get
			{
				return Inner.Reconciliation;
			}
			set

			{
	            if (Inner.Reconciliation != value)
	            {
    	            NotifyPropertyChanging("Reconciliation");
        	        Inner.Reconciliation = value;

					// A reconciliation whose ReconciliationID is 7 sets the ID to 7, and null
					// clears it to null.
					Inner.ReconciliationID = value == null ? null : value.ReconciliationID;
		            NotifyPropertyChanged("Reconciliation");
				}

			}
		}
		[XmlIgnore()]
		public virtual LANBEREX.Infrastructure.Domain.Transaction Transaction
		{
			get
			{
				return Inner.Transaction;
			}
			set

			{
	            if (Inner.Transaction != value)
	            {
    	            NotifyPropertyChanging("Transaction");
        	        Inner.Transaction = value;

					// TransactionID is kept tied to the assigned transaction. The ID's change is
					// reported only under the name Transaction.
					Inner.TransactionID = value == null ? null : value.TransactionID;
		            NotifyPropertyChanged("Transaction");
				}

			}
		}
	}
}

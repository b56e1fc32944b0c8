/*
 * Wraps a Journal so that reads come from the wrapped object held as Inner. Each write that
 * changes a value is passed to Inner between a NotifyPropertyChanging call and a
 * NotifyPropertyChanged call, and every member uses the same shape: compare, notify, assign,
 * notify. The scalar columns, including the several sequence-name strings, the closing date and
 * the two flags, are marked DataMember and XmlIgnore. The eight ObservableSet collections carry
 * only XmlIgnore, so data-contract serialization of the wrapper leaves them out. Unlike the
 * invoice wrappers, no setter here changes a second field.
 */
namespace LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities
{
    using System;
    using System.ComponentModel;
    using System.Runtime.Serialization;
    using LANBEREX.Infrastructure.Domain;
    using LANBEREX.WebService.ServiceContracts;
    using System.Diagnostics.CodeAnalysis;
    using System.ServiceModel;
    using System.Xml.Serialization;
    using System.Security;

	///<summary>
	/// The Decorator for Journal.
	///</summary>
	///<remarks>
	/// Journal Decorator
	/// </remarks>
	[DataContract]
    public class JournalDecorator : Decorator<Journal>, INotifyPropertyChanging, INotifyPropertyChanged, IEditableObject
    {
		/// <summary>
        /// Initializes a new instance of the <see cref= "JournalDecorator" /> class.
        /// </summary>
		/// <param name="inner">The journal.</param>
		public JournalDecorator(Journal inner) : base (inner)
        {
                
        }

		/// <summary>
		/// The value is stored as given with no range check, so 0 or a negative ID passes through.
		/// </summary>
		[DataMember]
		[XmlIgnore]
        public virtual long JournalID
        {
			get
			{
				return Inner.JournalID;
			}
			set
			{
				// Longs compare by value, so assigning the current ID again leaves Inner alone and
				// makes neither notification call.
				if (Inner.JournalID != value)
                {
                    // The changing call comes before the write, so whatever it triggers still sees
                    // the old JournalID; the changed call comes after, so whatever it triggers
                    // sees the new one.
                    NotifyPropertyChanging("JournalID");
					Inner.JournalID = value;
                    NotifyPropertyChanged("JournalID");
                }
			}
        }

		[DataMember]
		[XmlIgnore]
        public virtual System.String JournalName
        {
			get
			{
				return Inner.JournalName;
			}
			set
			{
				// Strings compare by content, so replacing a name with an equal string raises
				// nothing; null and the empty string count as different, so going from one to the
				// other notifies.
				if (Inner.JournalName != value)
                {
                    NotifyPropertyChanging("JournalName");
					Inner.JournalName = value;
                    NotifyPropertyChanged("JournalName");
                }
			}
        }

		[DataMember]
		[XmlIgnore]
        public virtual System.Int16 JournalType
        {
			get
			{
				return Inner.JournalType;
			}
			set
			{
				// The 16-bit value is stored without a range check, so any short is accepted and
				// compared by value.
				if (Inner.JournalType != value)
                {
                    NotifyPropertyChanging("JournalType");
					Inner.JournalType = value;
                    NotifyPropertyChanged("JournalType");
                }
			}
        }

		[DataMember]
		[XmlIgnore]
        public virtual System.Byte[] Timestamp
        {
			get
			{
				return Inner.Timestamp;
			}
			set
			{
				// Byte arrays compare by reference here, so a new array with identical bytes still
				// notifies, while changing bytes inside the stored array never runs this setter.
				if (Inner.Timestamp != value)
                {
                    NotifyPropertyChanging("Timestamp");
					Inner.Timestamp = value;
                    NotifyPropertyChanged("Timestamp");
                }
			}
        }

		[DataMember]
		[XmlIgnore]
        public virtual System.DateTime CreatedOn
        {
			get
			{
				return Inner.CreatedOn;
			}
			set
			{
				// DateTime equality compares ticks only, so a value that differs only in Kind is
				// treated as unchanged and raises nothing.
				if (Inner.CreatedOn != value)
                {
                    NotifyPropertyChanging("CreatedOn");
					Inner.CreatedOn = value;
                    NotifyPropertyChanged("CreatedOn");
                }
			}
        }

		[DataMember]
		[XmlIgnore]
        public virtual System.String CreatedBy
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
		[XmlIgnore]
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
		[XmlIgnore]
        public virtual System.String LastUpdatedBy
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
		[XmlIgnore]
        public virtual System.String ReceiptSequenceName
        {
			get
			{
				return Inner.ReceiptSequenceName;
			}
			set
			{
				// Each sequence-name property is an independent string on Inner, so setting one
				// never touches the others, and it compares by content as JournalName does.
				if (Inner.ReceiptSequenceName != value)
                {
                    NotifyPropertyChanging("ReceiptSequenceName");
					Inner.ReceiptSequenceName = value;
                    NotifyPropertyChanged("ReceiptSequenceName");
                }
			}
        }

		[DataMember]
		[XmlIgnore]
        public virtual System.String PaymentSequenceName
        {
			get
			{
				return Inner.PaymentSequenceName;
			}
			set
			{
				if (Inner.PaymentSequenceName != value)
                {
                    NotifyPropertyChanging("PaymentSequenceName");
					Inner.PaymentSequenceName = value;
                    NotifyPropertyChanged("PaymentSequenceName");
                }
			}
        }

		[DataMember]
		[XmlIgnore]
        public virtual System.Nullable<System.DateTime> LastClosedOn
        {
			get
			{
				return Inner.LastClosedOn;
			}
			set
			{
				// Going from null to any date, or from a date back to null, counts as a change;
				// null over null, or the same date twice, does not.
				if (Inner.LastClosedOn != value)
                {
                    NotifyPropertyChanging("LastClosedOn");
					Inner.LastClosedOn = value;
                    NotifyPropertyChanged("LastClosedOn");
                }
			}
        }

		[DataMember]
		[XmlIgnore]
        public virtual System.String LedgerTransferSequenceName
        {
			get
			{
				return Inner.LedgerTransferSequenceName;
			}
			set
			{
				if (Inner.LedgerTransferSequenceName != value)
                {
                    NotifyPropertyChanging("LedgerTransferSequenceName");
					Inner.LedgerTransferSequenceName = value;
                    NotifyPropertyChanged("LedgerTransferSequenceName");
                }
			}
        }

		[DataMember]
		[XmlIgnore]
        public virtual System.String TransactionSequenceName
        {
			get
			{
				return Inner.TransactionSequenceName;
			}
			set
			{
				if (Inner.TransactionSequenceName != value)
                {
                    NotifyPropertyChanging("TransactionSequenceName");
					Inner.TransactionSequenceName = value;
                    NotifyPropertyChanged("TransactionSequenceName");
                }
			}
        }

		/// <summary>
		/// Only this journal's own flag on Inner changes; this setter does nothing to the flag on
		/// any other journal.
		/// </summary>
		[DataMember]
		[XmlIgnore]
        public virtual System.Boolean IsDefault
        {
			get
			{
				return Inner.IsDefault;
			}
			set
			{
				// Booleans compare by value, so setting false to true notifies and repeating true
				// does not.
				if (Inner.IsDefault != value)
                {
                    NotifyPropertyChanging("IsDefault");
					Inner.IsDefault = value;
                    NotifyPropertyChanged("IsDefault");
                }
			}
        }

		/// <summary>
		/// Guids compare by value, so assigning a separate Guid with the same value does nothing.
		/// </summary>
		[DataMember]
		[XmlIgnore]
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
		[XmlIgnore]
        public virtual System.String DepositSequenceName
        {
			get
			{
				return Inner.DepositSequenceName;
			}
			set
			{
				if (Inner.DepositSequenceName != value)
                {
                    NotifyPropertyChanging("DepositSequenceName");
					Inner.DepositSequenceName = value;
                    NotifyPropertyChanged("DepositSequenceName");
                }
			}
        }

		[DataMember]
		[XmlIgnore]
        public virtual System.Boolean IsDeleted
        {
			get
			{
				return Inner.IsDeleted;
			}
			set
			{
				// Only flips the flag on Inner; this setter neither removes the journal nor
				// touches its collections.
				if (Inner.IsDeleted != value)
                {
                    NotifyPropertyChanging("IsDeleted");
					Inner.IsDeleted = value;
                    NotifyPropertyChanged("IsDeleted");
                }
			}
        }

		/// <summary>
		/// The CMA-prefixed sequence names are strings separate from ReceiptSequenceName and
		/// PaymentSequenceName, and each is set and notified on its own.
		/// </summary>
		[DataMember]
		[XmlIgnore]
        public virtual System.String CMAReceiptSequenceName
        {
			get
			{
				return Inner.CMAReceiptSequenceName;
			}
			set
			{
				if (Inner.CMAReceiptSequenceName != value)
                {
                    NotifyPropertyChanging("CMAReceiptSequenceName");
					Inner.CMAReceiptSequenceName = value;
                    NotifyPropertyChanged("CMAReceiptSequenceName");
                }
			}
        }

		[DataMember]
		[XmlIgnore]
        public virtual System.String CMAPaymentSequenceName
        {
			get
			{
				return Inner.CMAPaymentSequenceName;
			}
			set
			{
				if (Inner.CMAPaymentSequenceName != value)
                {
                    NotifyPropertyChanging("CMAPaymentSequenceName");
					Inner.CMAPaymentSequenceName = value;
                    NotifyPropertyChanged("CMAPaymentSequenceName");
                }
			}
        }

		/// <summary>
		/// Carries only XmlIgnore, so this set is left out of data-contract serialization of the
		/// wrapper, as are the other collections below.
		/// </summary>
		[XmlIgnore]
        public virtual ObservableSet<DisbursementSet> DisbursementSets
        {
            get
            {
                return Inner.DisbursementSets;
            }
            set
            {
				// This setter runs only when a set object is assigned; adding or removing items
				// inside the existing set never passes through it or these notification calls.
				if (Inner.DisbursementSets != value)
                {
                    NotifyPropertyChanging("DisbursementSets");
					Inner.DisbursementSets = value;
                    NotifyPropertyChanged("DisbursementSets");
                }
            }
        }

		[XmlIgnore]
        public virtual ObservableSet<JournalAccount> JournalAccounts
        {
            get
            {
                return Inner.JournalAccounts;
            }
            set
            {
				if (Inner.JournalAccounts != value)
                {
                    NotifyPropertyChanging("JournalAccounts");
					Inner.JournalAccounts = value;
                    NotifyPropertyChanged("JournalAccounts");
                }
            }
        }

		/// <summary>
		/// A second JournalAccount set, separate from JournalAccounts on Inner; replacing it leaves
		/// JournalAccounts unchanged and notifies under its own name.
		/// </summary>
		[XmlIgnore]
        public virtual ObservableSet<JournalAccount> JournalAccounts1
        {
            get
            {
                return Inner.JournalAccounts1;
            }
            set
            {
				if (Inner.JournalAccounts1 != value)
                {
                    NotifyPropertyChanging("JournalAccounts1");
					Inner.JournalAccounts1 = value;
                    NotifyPropertyChanged("JournalAccounts1");
                }
            }
        }

		[XmlIgnore]
        public virtual ObservableSet<Lodgement> Lodgements
        {
            get
            {
                return Inner.Lodgements;
            }
            set
            {
				// Replacing the set swaps what Inner holds, and this code neither clears nor
				// alters the previous set.
				if (Inner.Lodgements != value)
                {
                    NotifyPropertyChanging("Lodgements");
					Inner.Lodgements = value;
                    NotifyPropertyChanged("Lodgements");
                }
            }
        }

		/// <summary>
		/// Holds the same element type as TrustAccountingDivisions but is a separate set on Inner
		/// with its own notification name.
		/// </summary>
		[XmlIgnore]
        public virtual ObservableSet<AccountingDivision> OfficeAccountingDivisions
        {
            get
            {
                return Inner.OfficeAccountingDivisions;
            }
            set
            {
				if (Inner.OfficeAccountingDivisions != value)
                {
                    NotifyPropertyChanging("OfficeAccountingDivisions");
					Inner.OfficeAccountingDivisions = value;
                    NotifyPropertyChanged("OfficeAccountingDivisions");
                }
            }
        }

		[XmlIgnore]
        public virtual ObservableSet<Reconciliation> Reconciliations
        {
            get
            {
                return Inner.Reconciliations;
            }
            set
            {
				if (Inner.Reconciliations != value)
                {
                    NotifyPropertyChanging("Reconciliations");
					Inner.Reconciliations = value;
                    NotifyPropertyChanged("Reconciliations");
                }
            }
        }

		[XmlIgnore]
        public virtual ObservableSet<Transaction> Transactions
        {
            get
            {
                return Inner.Transactions;
            }
            set
            {
				// Assigning null is accepted and stored on Inner, after which this getter returns
				// null.
				if (Inner.Transactions != value)
                {
                    NotifyPropertyChanging("Transactions");
					Inner.Transactions = value;
                    NotifyPropertyChanged("Transactions");
                }
            }
        }

		[XmlIgnore]
        public virtual ObservableSet<AccountingDivision> TrustAccountingDivisions
        {
            get
            {
                return Inner.TrustAccountingDivisions;
            }
            set
            {
				// The notification names are string literals that match the property names, so
				// renaming a property means updating both strings as well.
				if (Inner.TrustAccountingDivisions != value)
                {
                    NotifyPropertyChanging("TrustAccountingDivisions");
					Inner.TrustAccountingDivisions = value;
                    NotifyPropertyChanged("TrustAccountingDivisions");
                }
            }
        }
    }
}

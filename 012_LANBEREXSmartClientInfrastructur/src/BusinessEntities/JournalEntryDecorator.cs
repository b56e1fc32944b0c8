/*
 * Wraps a JournalEntry domain object and exposes its fields as properties that read from and write
 * to the wrapped Inner instance. Each real change raises a changing event before the write and a
 * changed event after it. An equality check drops unchanged assignments, so no events fire for
 * them. The setters for related objects (account, cost centre, division, reconciliation and
 * transaction) also copy the related object's key into the matching ID field on Inner, while the
 * LedgerEntries setter only swaps the collection. Only scalar values carry DataMember, so related
 * objects and the ledger collection are left out of data-contract serialization.
 */
using System;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using DevExpress.XtraPrinting;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Common.Logging;
using DevExpress.Utils;
using LANBEREX.Infrastructure.Interface;
using DevExpress.XtraBars.Docking2010;
using DevExpress.XtraBars.Docking2010.Views.Tabbed;
using DevExpress.XtraBars.Docking2010.Views;
using DevExpress.XtraBars.Docking2010.Views.WindowsUI;
using System.Runtime.Serialization;

//___________________________________________________________
//
// Template: BusinessEntities.Decorator%20for%20Winform.DesignPattern.cst
//
// Generation Date: 2/27/2021 3:38:04 PM
//___________________________________________________________

namespace LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities
{
    #region Skeleton

    /// <summary>
    /// Mapping on "JournalEntry" entity in the Infrastructure data service. 
    /// </summary>
	[DataContract]
	public class JournalEntryDecorator  : Decorator< LANBEREX.Infrastructure.Domain.JournalEntry>
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public JournalEntryDecorator( LANBEREX.Infrastructure.Domain.JournalEntry inner) : base(inner)
		{ }

		#region Properties 

	// JournalEntryID

		/// <summary> 
		/// </summary>
		[DataMember]
		[System.Xml.Serialization.XmlIgnore()]
		public virtual System.Int64 JournalEntryID
		{
			get
			{
				// Reads always reach through to Inner; the decorator holds no cached copy.
				return Inner.JournalEntryID;
			}
			set
			{
				// Assigning the key it already holds is a no-op, so rebinding the same row raises
				// no events.
				if (Inner.JournalEntryID != value)  
				{ 
					NotifyPropertyChanging("JournalEntryID");
					Inner.JournalEntryID = value;
					NotifyPropertyChanged("JournalEntryID");
				}
			}
		}

		// AccountID

		/// <summary> 
		/// </summary>
		[DataMember]
		[System.Xml.Serialization.XmlIgnore()]
		public virtual System.Int64 AccountID
		{
			get
			{
				return Inner.AccountID;
			}
			set
			{
				// Writing AccountID here does not update Account; only the Account setter keeps
				// the pair in step.
				if (Inner.AccountID != value)  
				{ 
					NotifyPropertyChanging("AccountID");
					Inner.AccountID = value;
					NotifyPropertyChanged("AccountID");
				}
			}
		}

		// ReconciliationID

		/// <summary> 
		/// </summary>
		[DataMember]
		[System.Xml.Serialization.XmlIgnore()]
		public virtual System.Int64? ReconciliationID
		{
			get
			{
				return Inner.ReconciliationID;
			}
			set
			{
				// The nullable comparison is lifted: null to null is unchanged, while null to 7 or
				// 7 to null is a change that notifies.
				if (Inner.ReconciliationID != value)  
				{ 
					NotifyPropertyChanging("ReconciliationID");
					Inner.ReconciliationID = value;
					NotifyPropertyChanged("ReconciliationID");
				}
			}
		}

		// TransactionID

		/// <summary> 
		/// </summary>
		[DataMember]
		[System.Xml.Serialization.XmlIgnore()]
		public virtual System.Int64 TransactionID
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

		// IsDebit

		/// <summary> 
		/// </summary>
		[DataMember]
		[System.Xml.Serialization.XmlIgnore()]
		public virtual System.Boolean IsDebit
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

		// Amount

		/// <summary> 
		/// </summary>
		[DataMember]
		[System.Xml.Serialization.XmlIgnore()]
		public virtual System.Decimal Amount
		{
			get
			{
				return Inner.Amount;
			}
			set
			{
				// Decimal equality ignores scale. If Amount holds 10.5 and 10.50 is assigned, the
				// two compare equal, nothing is written, and Inner keeps 10.5 with its original
				// scale.
				if (Inner.Amount != value)  
				{ 
					NotifyPropertyChanging("Amount");
					Inner.Amount = value;
					NotifyPropertyChanged("Amount");
				}
			}
		}

		// TaxCode

		/// <summary> 
		/// </summary>
		[DataMember]
		[System.Xml.Serialization.XmlIgnore()]
		public virtual System.Int64 TaxCode
		{
			get
			{
				return Inner.TaxCode;
			}
			set
			{
				if (Inner.TaxCode != value)  
				{ 
					NotifyPropertyChanging("TaxCode");
					Inner.TaxCode = value;
					NotifyPropertyChanged("TaxCode");
				}
			}
		}

		// Tax

		/// <summary> 
		/// </summary>
		[DataMember]
		[System.Xml.Serialization.XmlIgnore()]
		public virtual System.Decimal Tax
		{
			get
			{
				return Inner.Tax;
			}
			set
			{
				// The same decimal rule as Amount applies: 0 and 0.00 compare equal, so no event
				// fires and the stored scale stays.
				if (Inner.Tax != value)  
				{ 
					NotifyPropertyChanging("Tax");
					Inner.Tax = value;
					NotifyPropertyChanged("Tax");
				}
			}
		}

		// IsAdjustment

		/// <summary> 
		/// </summary>
		[DataMember]
		[System.Xml.Serialization.XmlIgnore()]
		public virtual System.Boolean IsAdjustment
		{
			get
			{
				return Inner.IsAdjustment;
			}
			set
			{
				if (Inner.IsAdjustment != value)  
				{ 
					NotifyPropertyChanging("IsAdjustment");
					Inner.IsAdjustment = value;
					NotifyPropertyChanged("IsAdjustment");
				}
			}
		}

		// AuditID

		/// <summary> 
		/// </summary>
		[DataMember]
		[System.Xml.Serialization.XmlIgnore()]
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

		// Timestamp

		/// <summary> 
		/// </summary>
		[DataMember]
		[System.Xml.Serialization.XmlIgnore()]
		public virtual System.Byte[] Timestamp
		{
			get
			{
				return Inner.Timestamp;
			}
			set
			{
				// Arrays compare by reference. A new array with identical bytes therefore still
				// counts as a change and raises both events, while changing the stored array's
				// bytes in place raises none.
				if (Inner.Timestamp != value)  
				{ 
					NotifyPropertyChanging("Timestamp");
					Inner.Timestamp = value;
					NotifyPropertyChanged("Timestamp");
				}
			}
		}

		// CreatedOn

		/// <summary> 
		/// </summary>
		[DataMember]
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

		// CreatedBy

		/// <summary> 
		/// </summary>
		[DataMember]
		[System.Xml.Serialization.XmlIgnore()]
		public virtual System.String CreatedBy
		{
			get
			{
				return Inner.CreatedBy;
			}
			set
			{
				// String != compares contents, so only a real text difference, including null
				// versus empty, triggers the events.
				if (Inner.CreatedBy != value)  
				{ 
					NotifyPropertyChanging("CreatedBy");
					Inner.CreatedBy = value;
					NotifyPropertyChanged("CreatedBy");
				}
			}
		}

		// LastUpdatedOn

		/// <summary> 
		/// </summary>
		[DataMember]
		[System.Xml.Serialization.XmlIgnore()]
		public virtual System.DateTime LastUpdatedOn
		{
			get
			{
				return Inner.LastUpdatedOn;
			}
			set
			{
				// DateTime equality compares ticks only; a value that differs just in Kind is
				// treated as unchanged.
				if (Inner.LastUpdatedOn != value)  
				{ 
					NotifyPropertyChanging("LastUpdatedOn");
					Inner.LastUpdatedOn = value;
					NotifyPropertyChanged("LastUpdatedOn");
				}
			}
		}

		// LastUpdatedBy

		/// <summary> 
		/// </summary>
		[DataMember]
		[System.Xml.Serialization.XmlIgnore()]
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

		// IsReversal

		/// <summary> 
		/// </summary>
		[DataMember]
		[System.Xml.Serialization.XmlIgnore()]
		public virtual System.Boolean IsReversal
		{
			get
			{
				return Inner.IsReversal;
			}
			set
			{
				if (Inner.IsReversal != value)  
				{ 
					NotifyPropertyChanging("IsReversal");
					Inner.IsReversal = value;
					NotifyPropertyChanged("IsReversal");
				}
			}
		}

		// Memo

		/// <summary> 
		/// </summary>
		[DataMember]
		[System.Xml.Serialization.XmlIgnore()]
		public virtual System.String Memo
		{
			get
			{
				return Inner.Memo;
			}
			set
			{
				// Memo follows the same string rule: replacing null with an empty string is a
				// change and notifies.
				if (Inner.Memo != value)  
				{ 
					NotifyPropertyChanging("Memo");
					Inner.Memo = value;
					NotifyPropertyChanged("Memo");
				}
			}
		}

		// CostCentreID

		/// <summary> 
		/// </summary>
		[DataMember]
		[System.Xml.Serialization.XmlIgnore()]
		public virtual System.Int64? CostCentreID
		{
			get
			{
				return Inner.CostCentreID;
			}
			set
			{
				if (Inner.CostCentreID != value)  
				{ 
					NotifyPropertyChanging("CostCentreID");
					Inner.CostCentreID = value;
					NotifyPropertyChanged("CostCentreID");
				}
			}
		}

		// UniqueID

		/// <summary> 
		/// </summary>
		[DataMember]
		[System.Xml.Serialization.XmlIgnore()]
		public virtual System.Guid UniqueID
		{
			get
			{
				return Inner.UniqueID;
			}
			set
			{
				// Guid compares by value, so reassigning an equal Guid is ignored.
				if (Inner.UniqueID != value)  
				{ 
					NotifyPropertyChanging("UniqueID");
					Inner.UniqueID = value;
					NotifyPropertyChanged("UniqueID");
				}
			}
		}

		// IsMatched

		/// <summary> 
		/// </summary>
		[DataMember]
		[System.Xml.Serialization.XmlIgnore()]
		public virtual System.Boolean IsMatched
		{
			get
			{
				return Inner.IsMatched;
			}
			set
			{
				if (Inner.IsMatched != value)  
				{ 
					NotifyPropertyChanging("IsMatched");
					Inner.IsMatched = value;
					NotifyPropertyChanged("IsMatched");
				}
			}
		}

		// DivisionID

		/// <summary> 
		/// </summary>
		[DataMember]
		[System.Xml.Serialization.XmlIgnore()]
		public virtual System.Int64? DivisionID
		{
			get
			{
				return Inner.DivisionID;
			}
			set
			{
				if (Inner.DivisionID != value)  
				{ 
					NotifyPropertyChanging("DivisionID");
					Inner.DivisionID = value;
					NotifyPropertyChanged("DivisionID");
				}
			}
		}

		// Account

		/// <summary> 
		/// </summary>
		[System.Xml.Serialization.XmlIgnore()]
		public virtual LANBEREX.Infrastructure.Domain.Account Account
		{
			get
			{
				return Inner.Account;
			}
			set
			{
				if (Inner.Account != value)  
				{ 
					// Changing fires while Inner still holds the old account, and Changed fires
					// only after both the reference and its key are updated.
					NotifyPropertyChanging("Account");
					Inner.Account = value;
					// The key goes straight into Inner, so no AccountID event fires. AccountID is
					// not nullable, so clearing the account stores 0.
					Inner.AccountID = value == null ? 0 : value.AccountID;
					NotifyPropertyChanged("Account");
				}
			}
		}

		// CostCentre

		/// <summary> 
		/// </summary>
		[System.Xml.Serialization.XmlIgnore()]
		public virtual LANBEREX.Infrastructure.Domain.CostCentre CostCentre
		{
			get
			{
				return Inner.CostCentre;
			}
			set
			{
				if (Inner.CostCentre != value)  
				{ 
					NotifyPropertyChanging("CostCentre");
					Inner.CostCentre = value;
					// The key is read from the cost centre's CostCenterID member and stored in
					// CostCentreID; clearing the reference stores null.
					Inner.CostCentreID = value == null ? default(long?) : value.CostCenterID;
					NotifyPropertyChanged("CostCentre");
				}
			}
		}

		// Division

		/// <summary> 
		/// </summary>
		[System.Xml.Serialization.XmlIgnore()]
		public virtual LANBEREX.Infrastructure.Domain.Division Division
		{
			get
			{
				return Inner.Division;
			}
			set
			{
				if (Inner.Division != value)  
				{ 
					NotifyPropertyChanging("Division");
					Inner.Division = value;
					// The nullable DivisionID follows the Division reference and becomes null when
					// the reference is cleared.
					Inner.DivisionID = value == null ? default(long?) : value.DivisionID;
					NotifyPropertyChanged("Division");
				}
			}
		}

		// LedgerEntries

		/// <summary> 
		/// </summary>
		[System.Xml.Serialization.XmlIgnore()]
		public virtual LANBEREX.Infrastructure.Domain.ObservableSet<LANBEREX.Infrastructure.Domain.LedgerEntry> LedgerEntries
		{
			get
			{
				return Inner.LedgerEntries;
			}
			set
			{
				// Only replacing the whole collection passes through here, and that is compared by
				// reference; adding to or removing from the existing set goes through the set
				// itself. No key is synced because the collection has none.
				if (Inner.LedgerEntries != value)  
				{ 
					NotifyPropertyChanging("LedgerEntries");
					Inner.LedgerEntries = value;
					NotifyPropertyChanged("LedgerEntries");
				}
			}
		}

		// Reconciliation

		/// <summary> 
		/// </summary>
		[System.Xml.Serialization.XmlIgnore()]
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
					// ReconciliationID is nullable, so detaching the reconciliation stores null.
					Inner.ReconciliationID = value == null ? default(long?) : value.ReconciliationID;
					NotifyPropertyChanged("Reconciliation");
				}
			}
		}

		// Transaction

		/// <summary> 
		/// </summary>
		[System.Xml.Serialization.XmlIgnore()]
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
					// TransactionID is not nullable, so Transaction = null stores 0; setting
					// TransactionID alone does not change this reference.
					Inner.TransactionID = value == null ? 0 : value.TransactionID;
					NotifyPropertyChanged("Transaction");
				}
			}
		}
	#endregion
		#endregion
	}
}

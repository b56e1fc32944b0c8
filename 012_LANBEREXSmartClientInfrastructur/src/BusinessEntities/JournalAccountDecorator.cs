/*
 * Wraps a JournalAccount domain object so that every property read and write goes straight to the
 * wrapped instance held in Inner, which the base Decorator supplies. Each setter does nothing when
 * the new value equals the current one. Otherwise it raises NotifyPropertyChanging, writes the
 * value into Inner and then raises NotifyPropertyChanged, so listeners of the first event still
 * see the old value. Setters for related objects also copy that object's key into the matching ID
 * field on Inner, which keeps the key and the reference in step. Only the scalar properties carry
 * DataMember, so data-contract serialization carries keys but not related objects.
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
    /// Mapping on "JournalAccount" entity in the Infrastructure data service. 
    /// </summary>
	[DataContract]
	public class JournalAccountDecorator  : Decorator< LANBEREX.Infrastructure.Domain.JournalAccount>
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public JournalAccountDecorator( LANBEREX.Infrastructure.Domain.JournalAccount inner) : base(inner)
		{ }

		#region Properties 

	// JournalAccountID

		/// <summary> 
		/// </summary>
		[DataMember]
		[System.Xml.Serialization.XmlIgnore()]
		public virtual System.Int64 JournalAccountID
		{
			get
			{
				// No local copy is kept; the value always comes from Inner, so a change made on
				// the wrapped object directly shows up here without any event from this decorator.
				return Inner.JournalAccountID;
			}
			set
			{
				// The equality guard stops redundant notifications: assigning the value already
				// stored returns without raising either event.
				if (Inner.JournalAccountID != value)  
				{ 
					// Changing must be raised before the write and Changed after it; swapping them
					// would let listeners of the first event read the new value.
					NotifyPropertyChanging("JournalAccountID");
					Inner.JournalAccountID = value;
					NotifyPropertyChanged("JournalAccountID");
				}
			}
		}

		// JournalID

		/// <summary> 
		/// </summary>
		[DataMember]
		[System.Xml.Serialization.XmlIgnore()]
		public virtual System.Int64 JournalID
		{
			get
			{
				return Inner.JournalID;
			}
			set
			{
				// Setting the key directly leaves Journal untouched, so the key and the reference
				// can disagree until Journal is assigned again.
				if (Inner.JournalID != value)  
				{ 
					NotifyPropertyChanging("JournalID");
					Inner.JournalID = value;
					NotifyPropertyChanged("JournalID");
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
				if (Inner.AccountID != value)  
				{ 
					NotifyPropertyChanging("AccountID");
					Inner.AccountID = value;
					NotifyPropertyChanged("AccountID");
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
				// String != compares contents, so an equal string built elsewhere raises no
				// events, while null and empty count as different values and switching between
				// them does notify.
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
				// DateTime equality compares ticks only, so assigning the same instant with a
				// different Kind is treated as unchanged and nothing is written.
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

		// AccountType

		/// <summary> 
		/// </summary>
		[DataMember]
		[System.Xml.Serialization.XmlIgnore()]
		public virtual System.Int16 AccountType
		{
			get
			{
				return Inner.AccountType;
			}
			set
			{
				if (Inner.AccountType != value)  
				{ 
					NotifyPropertyChanging("AccountType");
					Inner.AccountType = value;
					NotifyPropertyChanged("AccountType");
				}
			}
		}

		// TaxCodeDefinitionID

		/// <summary> 
		/// </summary>
		[DataMember]
		[System.Xml.Serialization.XmlIgnore()]
		public virtual System.Int64? TaxCodeDefinitionID
		{
			get
			{
				return Inner.TaxCodeDefinitionID;
			}
			set
			{
				// The comparison on the nullable key is lifted: null to null counts as unchanged,
				// while null to 5 or 5 to null counts as a change.
				if (Inner.TaxCodeDefinitionID != value)  
				{ 
					NotifyPropertyChanging("TaxCodeDefinitionID");
					Inner.TaxCodeDefinitionID = value;
					NotifyPropertyChanged("TaxCodeDefinitionID");
				}
			}
		}

		// IsControl

		/// <summary> 
		/// </summary>
		[DataMember]
		[System.Xml.Serialization.XmlIgnore()]
		public virtual System.Boolean IsControl
		{
			get
			{
				return Inner.IsControl;
			}
			set
			{
				if (Inner.IsControl != value)  
				{ 
					NotifyPropertyChanging("IsControl");
					Inner.IsControl = value;
					NotifyPropertyChanged("IsControl");
				}
			}
		}

		// OtherJournalID

		/// <summary> 
		/// </summary>
		[DataMember]
		[System.Xml.Serialization.XmlIgnore()]
		public virtual System.Int64? OtherJournalID
		{
			get
			{
				return Inner.OtherJournalID;
			}
			set
			{
				if (Inner.OtherJournalID != value)  
				{ 
					NotifyPropertyChanging("OtherJournalID");
					Inner.OtherJournalID = value;
					NotifyPropertyChanged("OtherJournalID");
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
				// Guid compares by value, so an equal Guid parsed from elsewhere raises no events.
				if (Inner.UniqueID != value)  
				{ 
					NotifyPropertyChanging("UniqueID");
					Inner.UniqueID = value;
					NotifyPropertyChanged("UniqueID");
				}
			}
		}

		// EmployeeID

		/// <summary> 
		/// </summary>
		[DataMember]
		[System.Xml.Serialization.XmlIgnore()]
		public virtual System.Int64? EmployeeID
		{
			get
			{
				return Inner.EmployeeID;
			}
			set
			{
				if (Inner.EmployeeID != value)  
				{ 
					NotifyPropertyChanging("EmployeeID");
					Inner.EmployeeID = value;
					NotifyPropertyChanged("EmployeeID");
				}
			}
		}

		// SupplierID

		/// <summary> 
		/// </summary>
		[DataMember]
		[System.Xml.Serialization.XmlIgnore()]
		public virtual System.Int64? SupplierID
		{
			get
			{
				return Inner.SupplierID;
			}
			set
			{
				if (Inner.SupplierID != value)  
				{ 
					NotifyPropertyChanging("SupplierID");
					Inner.SupplierID = value;
					NotifyPropertyChanged("SupplierID");
				}
			}
		}

		// AccountingDivisionID

		/// <summary> 
		/// </summary>
		[DataMember]
		[System.Xml.Serialization.XmlIgnore()]
		public virtual System.Int64? AccountingDivisionID
		{
			get
			{
				return Inner.AccountingDivisionID;
			}
			set
			{
				if (Inner.AccountingDivisionID != value)  
				{ 
					NotifyPropertyChanging("AccountingDivisionID");
					Inner.AccountingDivisionID = value;
					NotifyPropertyChanged("AccountingDivisionID");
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
				// Whether a different instance for the same account counts as a change depends on
				// how Account defines !=; under plain reference comparison a fresh copy of the
				// same record still notifies.
				if (Inner.Account != value)  
				{ 
					NotifyPropertyChanging("Account");
					Inner.Account = value;
					// The key is written to Inner directly rather than through AccountID, so no
					// AccountID events fire and listeners that watch the key must also watch
					// Account. Clearing the reference stores 0 because the key is not nullable;
					// for example, Account = null leaves AccountID at 0.
					Inner.AccountID = value == null ? 0 : value.AccountID;
					NotifyPropertyChanged("Account");
				}
			}
		}

		// AccountingDivision

		/// <summary> 
		/// </summary>
		[System.Xml.Serialization.XmlIgnore()]
		public virtual LANBEREX.Infrastructure.Domain.AccountingDivision AccountingDivision
		{
			get
			{
				return Inner.AccountingDivision;
			}
			set
			{
				if (Inner.AccountingDivision != value)  
				{ 
					NotifyPropertyChanging("AccountingDivision");
					Inner.AccountingDivision = value;
					// AccountingDivisionID is nullable, so clearing the reference stores null
					// rather than 0, unlike Account and Journal.
					Inner.AccountingDivisionID = value == null ? default(long?) : value.AccountingDivisionID;
					NotifyPropertyChanged("AccountingDivision");
				}
			}
		}

		// Employee

		/// <summary> 
		/// </summary>
		[System.Xml.Serialization.XmlIgnore()]
		public virtual LANBEREX.Infrastructure.Domain.Employee Employee
		{
			get
			{
				return Inner.Employee;
			}
			set
			{
				if (Inner.Employee != value)  
				{ 
					NotifyPropertyChanging("Employee");
					Inner.Employee = value;
					// The same pattern as AccountingDivision: the Employee key follows the
					// reference, and it becomes null when the reference is cleared.
					Inner.EmployeeID = value == null ? default(long?) : value.EmployeeID;
					NotifyPropertyChanged("Employee");
				}
			}
		}

		// Journal

		/// <summary> 
		/// </summary>
		[System.Xml.Serialization.XmlIgnore()]
		public virtual LANBEREX.Infrastructure.Domain.Journal Journal
		{
			get
			{
				return Inner.Journal;
			}
			set
			{
				if (Inner.Journal != value)  
				{ 
					NotifyPropertyChanging("Journal");
					Inner.Journal = value;
					// JournalID is not nullable, so Journal = null stores 0 in the key.
					Inner.JournalID = value == null ? 0 : value.JournalID;
					NotifyPropertyChanged("Journal");
				}
			}
		}

		// Journal1

		/// <summary> 
		/// </summary>
		[System.Xml.Serialization.XmlIgnore()]
		public virtual LANBEREX.Infrastructure.Domain.Journal Journal1
		{
			get
			{
				return Inner.Journal1;
			}
			set
			{
				if (Inner.Journal1 != value)  
				{ 
					NotifyPropertyChanging("Journal1");
					Inner.Journal1 = value;
					// Journal1 is backed by the OtherJournalID key, not JournalID, so this setter
					// and the Journal setter write different fields even though both hold a
					// Journal.
					Inner.OtherJournalID = value == null ? default(long?) : value.JournalID;
					NotifyPropertyChanged("Journal1");
				}
			}
		}

		// Supplier

		/// <summary> 
		/// </summary>
		[System.Xml.Serialization.XmlIgnore()]
		public virtual LANBEREX.Infrastructure.Domain.Supplier Supplier
		{
			get
			{
				return Inner.Supplier;
			}
			set
			{
				if (Inner.Supplier != value)  
				{ 
					NotifyPropertyChanging("Supplier");
					Inner.Supplier = value;
					// The Supplier key follows the reference and becomes null when the reference
					// is cleared; only this setter keeps the two in step.
					Inner.SupplierID = value == null ? default(long?) : value.SupplierID;
					NotifyPropertyChanged("Supplier");
				}
			}
		}

		// TaxCodeDefinition

		/// <summary> 
		/// </summary>
		[System.Xml.Serialization.XmlIgnore()]
		public virtual LANBEREX.Infrastructure.Domain.TaxCodeDefinition TaxCodeDefinition
		{
			get
			{
				return Inner.TaxCodeDefinition;
			}
			set
			{
				if (Inner.TaxCodeDefinition != value)  
				{ 
					NotifyPropertyChanging("TaxCodeDefinition");
					Inner.TaxCodeDefinition = value;
					// The TaxCodeDefinition key is synced in the same way, and null stays null
					// rather than 0.
					Inner.TaxCodeDefinitionID = value == null ? default(long?) : value.TaxCodeDefinitionID;
					NotifyPropertyChanged("TaxCodeDefinition");
				}
			}
		}
	#endregion
		#endregion
	}
}

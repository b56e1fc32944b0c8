/*
 * Wraps a TransitCheque entity so that each of its stored fields can be read and written through a
 * property that raises change notifications. Every primitive setter follows one pattern: compare
 * with the wrapped value, and only if it differs raise "changing", write through to Inner, then
 * raise "changed". The navigation setters also copy the related entity's key into the matching ID
 * field of the wrapped object, so the object and its key stay in step. The last few properties are
 * computed from related entities and date fields for display and hold no state of their own. All
 * data lives in the wrapped Inner object, so anything else holding that same entity sees every
 * write made here.
 */
using System;
using System.ComponentModel;

using System.Runtime.Serialization;
using System.Xml.Serialization;

using LANBEREX.Infrastructure.Domain;

namespace LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities
{
	/// <summary>
	/// Only members marked DataMember take part in data contract serialization. The navigation
	/// properties further down lack that mark, so related entities are not carried along when this
	/// decorator is serialized that way.
	/// </summary>
	[DataContract]
	public class TransitChequeDecorator : Decorator<TransitCheque>, INotifyPropertyChanging, INotifyPropertyChanged, IEditableObject
	{
		#region Primitive Properties

		/// <summary>
		/// Every field below is both a DataMember and XmlIgnore, so it appears in data contract
		/// output but is skipped by XmlSerializer.
		/// </summary>
		[DataMember]
		[XmlIgnore]
		virtual public Int64 DocumentID
		{
			get { return Inner.DocumentID; }
			set 
			{
				// The guard makes a repeated assignment silent: setting the same value raises no
				// events and leaves Inner untouched. Each setter below relies on the same check.
				if (Inner.DocumentID != value)
				{
					// The order is fixed. "Changing" is raised while Inner still holds the old
					// value and "changed" after the new one is stored, so handlers can read the
					// before and after states from this object.
					NotifyPropertyChanging("DocumentID");
					Inner.DocumentID = value;
					NotifyPropertyChanged("DocumentID");
				}
			}
		}

		[DataMember]
		[XmlIgnore]
		virtual public System.Guid DocumentGuid
		{
			get { return Inner.DocumentGuid; }
			set 
			{
				if (Inner.DocumentGuid != value)
				{
					NotifyPropertyChanging("DocumentGuid");
					Inner.DocumentGuid = value;
					NotifyPropertyChanged("DocumentGuid");
				}
			}
		}

		/// <summary>
		/// For Int64? the != operator treats null and a number as different and two nulls as equal.
		/// Clearing an already null MatterID therefore raises nothing, while setting null to 0
		/// raises both events.
		/// </summary>
		[DataMember]
		[XmlIgnore]
		virtual public Int64? MatterID
		{
			get { return Inner.MatterID; }
			set 
			{
				if (Inner.MatterID != value)
				{
					NotifyPropertyChanging("MatterID");
					Inner.MatterID = value;
					NotifyPropertyChanged("MatterID");
				}
			}
		}

		[DataMember]
		[XmlIgnore]
		virtual public Int64? ClientID
		{
			get { return Inner.ClientID; }
			set 
			{
				if (Inner.ClientID != value)
				{
					NotifyPropertyChanging("ClientID");
					Inner.ClientID = value;
					NotifyPropertyChanged("ClientID");
				}
			}
		}

		/// <summary>
		/// String != compares contents, not references, so assigning an equal string built
		/// elsewhere raises no events. Null and "" count as different values.
		/// </summary>
		[DataMember]
		[XmlIgnore]
		virtual public string DocumentName
		{
			get { return Inner.DocumentName; }
			set 
			{
				if (Inner.DocumentName != value)
				{
					NotifyPropertyChanging("DocumentName");
					Inner.DocumentName = value;
					NotifyPropertyChanged("DocumentName");
				}
			}
		}

		[DataMember]
		[XmlIgnore]
		virtual public string Description
		{
			get { return Inner.Description; }
			set 
			{
				if (Inner.Description != value)
				{
					NotifyPropertyChanging("Description");
					Inner.Description = value;
					NotifyPropertyChanged("Description");
				}
			}
		}

		[DataMember]
		[XmlIgnore]
		virtual public string DocumentType
		{
			get { return Inner.DocumentType; }
			set 
			{
				if (Inner.DocumentType != value)
				{
					NotifyPropertyChanging("DocumentType");
					Inner.DocumentType = value;
					NotifyPropertyChanged("DocumentType");
				}
			}
		}

		[DataMember]
		[XmlIgnore]
		virtual public bool IsDeleted
		{
			get { return Inner.IsDeleted; }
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

		[DataMember]
		[XmlIgnore]
		virtual public byte[] Timestamp
		{
			get { return Inner.Timestamp; }
			set 
			{
				// For a byte array, != compares references. A new array with the same bytes still
				// counts as a change and fires both events, while changing bytes inside the
				// current array fires neither.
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
		virtual public System.DateTime CreatedOn
		{
			get { return Inner.CreatedOn; }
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
		[XmlIgnore]
		virtual public string CreatedBy
		{
			get { return Inner.CreatedBy; }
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
		virtual public System.DateTime LastUpdatedOn
		{
			get { return Inner.LastUpdatedOn; }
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
		virtual public string LastUpdatedBy
		{
			get { return Inner.LastUpdatedBy; }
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
		virtual public string Location
		{
			get { return Inner.Location; }
			set 
			{
				if (Inner.Location != value)
				{
					NotifyPropertyChanging("Location");
					Inner.Location = value;
					NotifyPropertyChanged("Location");
				}
			}
		}

		[DataMember]
		[XmlIgnore]
		virtual public System.Guid UniqueID
		{
			get { return Inner.UniqueID; }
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
		virtual public System.Guid? NumberSequenceID
		{
			get { return Inner.NumberSequenceID; }
			set 
			{
				if (Inner.NumberSequenceID != value)
				{
					NotifyPropertyChanging("NumberSequenceID");
					Inner.NumberSequenceID = value;
					NotifyPropertyChanged("NumberSequenceID");
				}
			}
		}

		[DataMember]
		[XmlIgnore]
		virtual public string Notes
		{
			get { return Inner.Notes; }
			set 
			{
				if (Inner.Notes != value)
				{
					NotifyPropertyChanging("Notes");
					Inner.Notes = value;
					NotifyPropertyChanged("Notes");
				}
			}
		}

		[DataMember]
		[XmlIgnore]
		virtual public string ReceivedFrom
		{
			get { return Inner.ReceivedFrom; }
			set 
			{
				if (Inner.ReceivedFrom != value)
				{
					NotifyPropertyChanging("ReceivedFrom");
					Inner.ReceivedFrom = value;
					NotifyPropertyChanged("ReceivedFrom");
				}
			}
		}

		[DataMember]
		[XmlIgnore]
		virtual public System.DateTime? ReceivedOn
		{
			get { return Inner.ReceivedOn; }
			set 
			{
				if (Inner.ReceivedOn != value)
				{
					NotifyPropertyChanging("ReceivedOn");
					Inner.ReceivedOn = value;
					NotifyPropertyChanged("ReceivedOn");
				}
			}
		}

		[DataMember]
		[XmlIgnore]
		virtual public System.DateTime? SentOutOn
		{
			get { return Inner.SentOutOn; }
			set 
			{
				if (Inner.SentOutOn != value)
				{
					NotifyPropertyChanging("SentOutOn");
					Inner.SentOutOn = value;
					NotifyPropertyChanged("SentOutOn");
				}
			}
		}

		[DataMember]
		[XmlIgnore]
		virtual public System.DateTime? DocumentDate
		{
			get { return Inner.DocumentDate; }
			set 
			{
				if (Inner.DocumentDate != value)
				{
					NotifyPropertyChanging("DocumentDate");
					Inner.DocumentDate = value;
					NotifyPropertyChanged("DocumentDate");
				}
			}
		}

		[DataMember]
		[XmlIgnore]
		virtual public string SentOutTo
		{
			get { return Inner.SentOutTo; }
			set 
			{
				if (Inner.SentOutTo != value)
				{
					NotifyPropertyChanging("SentOutTo");
					Inner.SentOutTo = value;
					NotifyPropertyChanged("SentOutTo");
				}
			}
		}

		[DataMember]
		[XmlIgnore]
		virtual public Int64? SentOutToID
		{
			get { return Inner.SentOutToID; }
			set 
			{
				if (Inner.SentOutToID != value)
				{
					NotifyPropertyChanging("SentOutToID");
					Inner.SentOutToID = value;
					NotifyPropertyChanged("SentOutToID");
				}
			}
		}

		[DataMember]
		[XmlIgnore]
		virtual public string SentToAddress
		{
			get { return Inner.SentToAddress; }
			set 
			{
				if (Inner.SentToAddress != value)
				{
					NotifyPropertyChanging("SentToAddress");
					Inner.SentToAddress = value;
					NotifyPropertyChanged("SentToAddress");
				}
			}
		}

		[DataMember]
		[XmlIgnore]
		virtual public string Memo
		{
			get { return Inner.Memo; }
			set 
			{
				if (Inner.Memo != value)
				{
					NotifyPropertyChanging("Memo");
					Inner.Memo = value;
					NotifyPropertyChanged("Memo");
				}
			}
		}

		[DataMember]
		[XmlIgnore]
		virtual public string DeedNumber
		{
			get { return Inner.DeedNumber; }
			set 
			{
				if (Inner.DeedNumber != value)
				{
					NotifyPropertyChanging("DeedNumber");
					Inner.DeedNumber = value;
					NotifyPropertyChanged("DeedNumber");
				}
			}
		}

		[DataMember]
		[XmlIgnore]
		virtual public System.DateTime? ReviewedOn
		{
			get { return Inner.ReviewedOn; }
			set 
			{
				if (Inner.ReviewedOn != value)
				{
					NotifyPropertyChanging("ReviewedOn");
					Inner.ReviewedOn = value;
					NotifyPropertyChanged("ReviewedOn");
				}
			}
		}

		[DataMember]
		[XmlIgnore]
		virtual public string ReviewedBy
		{
			get { return Inner.ReviewedBy; }
			set 
			{
				if (Inner.ReviewedBy != value)
				{
					NotifyPropertyChanging("ReviewedBy");
					Inner.ReviewedBy = value;
					NotifyPropertyChanged("ReviewedBy");
				}
			}
		}

		/// <summary>
		/// PacketID is a non-nullable Int64, which is why the DocumentPacket setter writes 0 rather
		/// than null when the packet is cleared.
		/// </summary>
		[DataMember]
		[XmlIgnore]
		virtual public Int64 PacketID
		{
			get { return Inner.PacketID; }
			set 
			{
				if (Inner.PacketID != value)
				{
					NotifyPropertyChanging("PacketID");
					Inner.PacketID = value;
					NotifyPropertyChanged("PacketID");
				}
			}
		}

		[DataMember]
		[XmlIgnore]
		virtual public bool SentOutPerm
		{
			get { return Inner.SentOutPerm; }
			set 
			{
				if (Inner.SentOutPerm != value)
				{
					NotifyPropertyChanging("SentOutPerm");
					Inner.SentOutPerm = value;
					NotifyPropertyChanged("SentOutPerm");
				}
			}
		}

		[DataMember]
		[XmlIgnore]
		virtual public System.DateTime? CheckOutOn
		{
			get { return Inner.CheckOutOn; }
			set 
			{
				if (Inner.CheckOutOn != value)
				{
					NotifyPropertyChanging("CheckOutOn");
					Inner.CheckOutOn = value;
					NotifyPropertyChanged("CheckOutOn");
				}
			}
		}

		/// <summary>
		/// Besides this setter, the Employee setter writes CheckOutBy directly on Inner, and in
		/// that case no "CheckOutBy" event is raised.
		/// </summary>
		[DataMember]
		[XmlIgnore]
		virtual public Int64? CheckOutBy
		{
			get { return Inner.CheckOutBy; }
			set 
			{
				if (Inner.CheckOutBy != value)
				{
					NotifyPropertyChanging("CheckOutBy");
					Inner.CheckOutBy = value;
					NotifyPropertyChanged("CheckOutBy");
				}
			}
		}

		[DataMember]
		[XmlIgnore]
		virtual public Int64? DivisionID
		{
			get { return Inner.DivisionID; }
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

		/// <summary>
		/// Nullable short comparison works like the other nullable fields: 3 against null differs,
		/// null against null does not.
		/// </summary>
		[DataMember]
		[XmlIgnore]
		virtual public System.Nullable<short> DeedStatus
		{
			get { return Inner.DeedStatus; }
			set 
			{
				if (Inner.DeedStatus != value)
				{
					NotifyPropertyChanging("DeedStatus");
					Inner.DeedStatus = value;
					NotifyPropertyChanged("DeedStatus");
				}
			}
		}

		[DataMember]
		[XmlIgnore]
		virtual public System.DateTime? CheckInOn
		{
			get { return Inner.CheckInOn; }
			set 
			{
				if (Inner.CheckInOn != value)
				{
					NotifyPropertyChanging("CheckInOn");
					Inner.CheckInOn = value;
					NotifyPropertyChanged("CheckInOn");
				}
			}
		}

		[DataMember]
		[XmlIgnore]
		virtual public System.Nullable<long> CheckInBy
		{
			get { return Inner.CheckInBy; }
			set 
			{
				if (Inner.CheckInBy != value)
				{
					NotifyPropertyChanging("CheckInBy");
					Inner.CheckInBy = value;
					NotifyPropertyChanged("CheckInBy");
				}
			}
		}

		[DataMember]
		[XmlIgnore]
		virtual public string StorageID
		{
			get { return Inner.StorageID; }
			set 
			{
				if (Inner.StorageID != value)
				{
					NotifyPropertyChanging("StorageID");
					Inner.StorageID = value;
					NotifyPropertyChanged("StorageID");
				}
			}
		}

		[DataMember]
		[XmlIgnore]
		virtual public System.DateTime? ChequeDate
		{
			get { return Inner.ChequeDate; }
			set 
			{
				if (Inner.ChequeDate != value)
				{
					NotifyPropertyChanging("ChequeDate");
					Inner.ChequeDate = value;
					NotifyPropertyChanged("ChequeDate");
				}
			}
		}

		[DataMember]
		[XmlIgnore]
		virtual public string ChequeNumber
		{
			get { return Inner.ChequeNumber; }
			set 
			{
				if (Inner.ChequeNumber != value)
				{
					NotifyPropertyChanging("ChequeNumber");
					Inner.ChequeNumber = value;
					NotifyPropertyChanged("ChequeNumber");
				}
			}
		}

		[DataMember]
		[XmlIgnore]
		virtual public string PaidTo
		{
			get { return Inner.PaidTo; }
			set 
			{
				if (Inner.PaidTo != value)
				{
					NotifyPropertyChanging("PaidTo");
					Inner.PaidTo = value;
					NotifyPropertyChanged("PaidTo");
				}
			}
		}

		[DataMember]
		[XmlIgnore]
		virtual public string PaidFrom
		{
			get { return Inner.PaidFrom; }
			set 
			{
				if (Inner.PaidFrom != value)
				{
					NotifyPropertyChanging("PaidFrom");
					Inner.PaidFrom = value;
					NotifyPropertyChanged("PaidFrom");
				}
			}
		}

		[DataMember]
		[XmlIgnore]
		virtual public string BSBCode
		{
			get { return Inner.BSBCode; }
			set 
			{
				if (Inner.BSBCode != value)
				{
					NotifyPropertyChanging("BSBCode");
					Inner.BSBCode = value;
					NotifyPropertyChanged("BSBCode");
				}
			}
		}

		/// <summary>
		/// Decimal equality ignores trailing zeros, so setting 10.50 while 10.5 is stored raises no
		/// events. Going from null to 0 does raise them.
		/// </summary>
		[DataMember]
		[XmlIgnore]
		virtual public decimal? Amount
		{
			get { return Inner.Amount; }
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
		[XmlIgnore]
		virtual public string ChequeMemo
		{
			get { return Inner.ChequeMemo; }
			set 
			{
				if (Inner.ChequeMemo != value)
				{
					NotifyPropertyChanging("ChequeMemo");
					Inner.ChequeMemo = value;
					NotifyPropertyChanged("ChequeMemo");
				}
			}
		}

		[DataMember]
		[XmlIgnore]
		virtual public string BankName
		{
			get { return Inner.BankName; }
			set 
			{
				if (Inner.BankName != value)
				{
					NotifyPropertyChanging("BankName");
					Inner.BankName = value;
					NotifyPropertyChanged("BankName");
				}
			}
		}

		[DataMember]
		[XmlIgnore]
		virtual public string AccountNumber
		{
			get { return Inner.AccountNumber; }
			set 
			{
				if (Inner.AccountNumber != value)
				{
					NotifyPropertyChanging("AccountNumber");
					Inner.AccountNumber = value;
					NotifyPropertyChanged("AccountNumber");
				}
			}
		}
		#endregion

		#region Navigation Properties

		/// <summary>
		/// Navigation properties are excluded from both serializers: they are XmlIgnore and not
		/// DataMember.
		/// </summary>
		[XmlIgnore]
		virtual public Client Client
		{
			get { return Inner.Client; }
			set 
			{
				if (Inner.Client != value)
				{
					NotifyPropertyChanging("Client");
					Inner.Client = value;
					// The key is written straight to Inner, not through the ClientID property, so
					// only "Client" is announced. Listeners bound to ClientID get no event. A null
					// client clears the key to null.
					Inner.ClientID = value == null ? null : value.ClientID;
					NotifyPropertyChanged("Client");
				}
			}
		}

		[XmlIgnore]
		virtual public Matter Matter
		{
			get { return Inner.Matter; }
			set 
			{
				if (Inner.Matter != value)
				{
					NotifyPropertyChanging("Matter");
					Inner.Matter = value;
					// As with Client, MatterID follows the assigned matter without a "MatterID"
					// notification of its own. Null clears it.
					Inner.MatterID = value == null ? null : value.MatterID;
					NotifyPropertyChanged("Matter");
				}
			}
		}

		[XmlIgnore]
		virtual public DocumentPacket DocumentPacket
		{
			get { return Inner.DocumentPacket; }
			set 
			{
				if (Inner.DocumentPacket != value)
				{
					NotifyPropertyChanging("DocumentPacket");
					Inner.DocumentPacket = value;
					// Clearing the packet stores 0L because PacketID cannot be null. For example,
					// setting DocumentPacket to null leaves PacketID at 0, with only
					// "DocumentPacket" announced.
					Inner.PacketID = value == null ? 0L : value.PacketID;
					NotifyPropertyChanged("DocumentPacket");
				}
			}
		}

		[XmlIgnore]
		virtual public Employee Employee
		{
			get { return Inner.Employee; }
			set 
			{
				if (Inner.Employee != value)
				{
					NotifyPropertyChanging("Employee");
					Inner.Employee = value;
					// Assigning an employee records that employee's EmployeeID as CheckOutBy. Null
					// clears it. CheckOutOn is not touched here, so IsCheckedOut does not change
					// when the employee is set.
					Inner.CheckOutBy = value == null ? null : value.EmployeeID;
					NotifyPropertyChanged("Employee");
				}
			}
		}
		#endregion
		/// <summary>
		/// The wrapped entity is handed to the base class, and every property here reads and writes
		/// it as Inner. The decorator keeps no copy of any field.
		/// </summary>
		public TransitChequeDecorator(TransitCheque inner) 
			: base(inner)
		{}

		/// <summary>
		/// What the transit money register shows of the cheque: its client's and matter's names,
		/// whether it has been sent out and whether it is checked out.
		/// </summary>
		virtual public string ClientName
		{
			// Yields null when there is no client or the client has no Entity, so callers get null
			// rather than an exception. Otherwise it returns the entity's FullName.
			get { return Inner.Client == null || Inner.Client.Entity == null ? null : Inner.Client.Entity.FullName; }
		}

		virtual public string MatterDetails
		{
			// Null when no matter is attached. Otherwise it returns the matter's own Details text
			// unchanged.
			get { return Inner.Matter == null ? null : Inner.Matter.Details; }
		}

		virtual public bool IsDispatched
		{
			// Dispatched means only that SentOutOn has a value. SentOutPerm and SentOutTo play no
			// part here.
			get { return SentOutOn.HasValue; }
			// Only false has an effect: it clears SentOutOn through the decorator's own property,
			// so "SentOutOn" changing and changed events fire if a date was set. Setting true does
			// nothing, so marking a cheque dispatched means assigning SentOutOn. No "IsDispatched"
			// event is raised either way.
			set { if (!value) SentOutOn = null; }
		}

		virtual public bool IsCheckedOut
		{
			// Read-only and based only on CheckOutOn. Setting the Employee or CheckOutBy does not
			// make it true, and no "IsCheckedOut" notification is raised when CheckOutOn changes.
			get { return CheckOutOn.HasValue; }
		}

	}
}

/*
 * Wraps a PaperDocument so that every read and write of its fields goes through the wrapped
 * instance, reached via Inner. Each setter first checks whether the value differs, then calls
 * NotifyPropertyChanging, writes the field on Inner, and finally calls NotifyPropertyChanged with
 * the same property name. The four reference properties at the end (Client, Matter,
 * DocumentPacket, Employee) also copy the referenced object's key into a matching ID field on
 * Inner. Serialization attributes expose the scalar fields to data-contract serializers and hide
 * every property from XmlSerializer.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Xml.Serialization;

using LANBEREX.Infrastructure.Domain;

namespace LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities
{
	/// <summary>
	/// DataContract makes serializers include only members marked DataMember, so the four reference
	/// properties near the end are left out. Only their ID fields travel.
	/// </summary>
	[DataContract]
	public class PaperDocumentDecorator : Decorator<PaperDocument>, INotifyPropertyChanging, INotifyPropertyChanged, IEditableObject
	{
		/// <summary>
		/// Every property reads and writes through Inner, and the class declares no fields of its
		/// own. Changes made to the wrapped PaperDocument by other code therefore show up here
		/// immediately, without any notification.
		/// </summary>
		public PaperDocumentDecorator ( PaperDocument inner )
            : base ( inner )
		{
		}
		[DataMember]
		[XmlIgnore]
		public virtual long DocumentID
		{
			get { return Inner.DocumentID; }
			set
			{
				// Assigning the value the document already has, for example 42 over 42, skips both
				// notification calls and the write.
				if (Inner.DocumentID != value)
				{
					// Changing is called before the write so that anything it runs can still read
					// the old value through the getter. Changed comes after the write, so what it
					// runs sees the new value.
					NotifyPropertyChanging ( "DocumentID" );
					Inner.DocumentID = value;
					NotifyPropertyChanged ( "DocumentID" );
				}
			}
		}
		[DataMember]
		[XmlIgnore]
		public virtual System.Guid DocumentGuid
		{
			get { return Inner.DocumentGuid; }
			set
			{
				// Guid is a value type, so the check compares the 128-bit values themselves, not
				// object identity.
				if (Inner.DocumentGuid != value)
				{
					NotifyPropertyChanging ( "DocumentGuid" );
					Inner.DocumentGuid = value;
					NotifyPropertyChanged ( "DocumentGuid" );
				}
			}
		}
		[DataMember]
		[XmlIgnore]
		public virtual long? MatterID
		{
			get { return Inner.MatterID; }
			set
			{
				// For long? the check treats null and any number as different: going from null to
				// 5 notifies, while null to null or 5 to 5 does not.
				if (Inner.MatterID != value)
				{
					NotifyPropertyChanging ( "MatterID" );
					Inner.MatterID = value;
					NotifyPropertyChanged ( "MatterID" );
				}
			}
		}
		[DataMember]
		[XmlIgnore]
		public virtual long? ClientID
		{
			get { return Inner.ClientID; }
			set
			{
				if (Inner.ClientID != value)
				{
					NotifyPropertyChanging ( "ClientID" );
					Inner.ClientID = value;
					NotifyPropertyChanged ( "ClientID" );
				}
			}
		}
		[DataMember]
		[XmlIgnore]
		public virtual string DocumentName
		{
			get { return Inner.DocumentName; }
			set
			{
				// String != compares contents, so assigning an equal string built elsewhere counts
				// as no change and raises nothing.
				if (Inner.DocumentName != value)
				{
					NotifyPropertyChanging ( "DocumentName" );
					Inner.DocumentName = value;
					NotifyPropertyChanged ( "DocumentName" );
				}
			}
		}
		[DataMember]
		[XmlIgnore]
		public virtual string Description
		{
			get { return Inner.Description; }
			set
			{
				if (Inner.Description != value)
				{
					NotifyPropertyChanging ( "Description" );
					Inner.Description = value;
					NotifyPropertyChanged ( "Description" );
				}
			}
		}
		[DataMember]
		[XmlIgnore]
		public virtual string DocumentType
		{
			get { return Inner.DocumentType; }
			set
			{
				if (Inner.DocumentType != value)
				{
					NotifyPropertyChanging ( "DocumentType" );
					Inner.DocumentType = value;
					NotifyPropertyChanged ( "DocumentType" );
				}
			}
		}
		[DataMember]
		[XmlIgnore]
		public virtual bool IsDeleted
		{
			get { return Inner.IsDeleted; }
			set
			{
				if (Inner.IsDeleted != value)
				{
					NotifyPropertyChanging ( "IsDeleted" );
					Inner.IsDeleted = value;
					NotifyPropertyChanged ( "IsDeleted" );
				}
			}
		}
		[DataMember]
		[XmlIgnore]
		public virtual byte[] Timestamp
		{
			get { return Inner.Timestamp; }
			set
			{
				// On byte[], != compares references: a new array with identical bytes still counts
				// as a change and notifies. Editing the existing array's bytes in place never
				// reaches this setter.
				if (Inner.Timestamp != value)
				{
					NotifyPropertyChanging ( "Timestamp" );
					Inner.Timestamp = value;
					NotifyPropertyChanged ( "Timestamp" );
				}
			}
		}
		[DataMember]
		[XmlIgnore]
		public virtual System.DateTime CreatedOn
		{
			get { return Inner.CreatedOn; }
			set
			{
				// DateTime equality compares ticks only, so the same instant with a different Kind
				// is treated as unchanged.
				if (Inner.CreatedOn != value)
				{
					NotifyPropertyChanging ( "CreatedOn" );
					Inner.CreatedOn = value;
					NotifyPropertyChanged ( "CreatedOn" );
				}
			}
		}
		[DataMember]
		[XmlIgnore]
		public virtual string CreatedBy
		{
			get { return Inner.CreatedBy; }
			set
			{
				if (Inner.CreatedBy != value)
				{
					NotifyPropertyChanging ( "CreatedBy" );
					Inner.CreatedBy = value;
					NotifyPropertyChanged ( "CreatedBy" );
				}
			}
		}
		[DataMember]
		[XmlIgnore]
		public virtual System.DateTime LastUpdatedOn
		{
			get { return Inner.LastUpdatedOn; }
			set
			{
				if (Inner.LastUpdatedOn != value)
				{
					NotifyPropertyChanging ( "LastUpdatedOn" );
					Inner.LastUpdatedOn = value;
					NotifyPropertyChanged ( "LastUpdatedOn" );
				}
			}
		}
		[DataMember]
		[XmlIgnore]
		public virtual string LastUpdatedBy
		{
			get { return Inner.LastUpdatedBy; }
			set
			{
				if (Inner.LastUpdatedBy != value)
				{
					NotifyPropertyChanging ( "LastUpdatedBy" );
					Inner.LastUpdatedBy = value;
					NotifyPropertyChanged ( "LastUpdatedBy" );
				}
			}
		}
		[DataMember]
		[XmlIgnore]
		public virtual string Location
		{
			get { return Inner.Location; }
			set
			{
				if (Inner.Location != value)
				{
					NotifyPropertyChanging ( "Location" );
					Inner.Location = value;
					NotifyPropertyChanged ( "Location" );
				}
			}
		}
		[DataMember]
		[XmlIgnore]
		public virtual System.Guid UniqueID
		{
			get { return Inner.UniqueID; }
			set
			{
				if (Inner.UniqueID != value)
				{
					NotifyPropertyChanging ( "UniqueID" );
					Inner.UniqueID = value;
					NotifyPropertyChanged ( "UniqueID" );
				}
			}
		}
		[DataMember]
		[XmlIgnore]
		public virtual System.Guid? NumberSequenceID
		{
			get { return Inner.NumberSequenceID; }
			set
			{
				if (Inner.NumberSequenceID != value)
				{
					NotifyPropertyChanging ( "NumberSequenceID" );
					Inner.NumberSequenceID = value;
					NotifyPropertyChanged ( "NumberSequenceID" );
				}
			}
		}
		[DataMember]
		[XmlIgnore]
		public virtual string Notes
		{
			get { return Inner.Notes; }
			set
			{
				if (Inner.Notes != value)
				{
					NotifyPropertyChanging ( "Notes" );
					Inner.Notes = value;
					NotifyPropertyChanged ( "Notes" );
				}
			}
		}
		
		[DataMember]
		[XmlIgnore]
		public virtual string ReceivedFrom 
		{
			get { return Inner.ReceivedFrom ; }
			set
			{
				if (Inner.ReceivedFrom  != value)
				{
					// The name strings are plain literals that the compiler does not check.
					// Renaming a property means editing both strings in its setter, or listeners
					// will get a name that no longer matches.
					NotifyPropertyChanging ( "ReceivedFrom" );
					Inner.ReceivedFrom  = value;
					NotifyPropertyChanged ( "ReceivedFrom" );
				}
			}
		}

		[DataMember]
		[XmlIgnore]
		public virtual System.DateTime? ReceivedOn 
		{
			get { return Inner.ReceivedOn ; }
			set
			{
				if (Inner.ReceivedOn  != value)
				{
					NotifyPropertyChanging ( "ReceivedOn" );
					Inner.ReceivedOn  = value;
					NotifyPropertyChanged ( "ReceivedOn" );
				}
			}
		}

		[DataMember]
		[XmlIgnore]
		public virtual System.DateTime? SentOutOn 
		{
			get { return Inner.SentOutOn ; }
			set
			{
				if (Inner.SentOutOn  != value)
				{
					NotifyPropertyChanging ( "SentOutOn" );
					Inner.SentOutOn  = value;
					NotifyPropertyChanged ( "SentOutOn" );
				}
			}
		}

		[DataMember]
		[XmlIgnore]
		public virtual System.DateTime? DocumentDate 
		{
			get { return Inner.DocumentDate ; }
			set
			{
				if (Inner.DocumentDate  != value)
				{
					NotifyPropertyChanging ( "DocumentDate" );
					Inner.DocumentDate  = value;
					NotifyPropertyChanged ( "DocumentDate" );
				}
			}
		}

		[DataMember]
		[XmlIgnore]
		public virtual string SentOutTo 
		{
			get { return Inner.SentOutTo ; }
			set
			{
				// SentOutTo and SentOutToID are stored separately; setting either one leaves the
				// other untouched.
				if (Inner.SentOutTo  != value)
				{
					NotifyPropertyChanging ( "SentOutTo" );
					Inner.SentOutTo  = value;
					NotifyPropertyChanged ( "SentOutTo" );
				}
			}
		}

		[DataMember]
		[XmlIgnore]
		public virtual long? SentOutToID 
		{
			get { return Inner.SentOutToID ; }
			set
			{
				if (Inner.SentOutToID  != value)
				{
					NotifyPropertyChanging ( "SentOutToID" );
					Inner.SentOutToID  = value;
					NotifyPropertyChanged ( "SentOutToID" );
				}
			}
		}

		[DataMember]
		[XmlIgnore]
		public virtual string SentToAddress 
		{
			get { return Inner.SentToAddress ; }
			set
			{
				if (Inner.SentToAddress  != value)
				{
					NotifyPropertyChanging ( "SentToAddress" );
					Inner.SentToAddress  = value;
					NotifyPropertyChanged ( "SentToAddress" );
				}
			}
		}

		[DataMember]
		[XmlIgnore]
		public virtual string Memo 
		{
			get { return Inner.Memo ; }
			set
			{
				if (Inner.Memo  != value)
				{
					NotifyPropertyChanging ( "Memo" );
					Inner.Memo  = value;
					NotifyPropertyChanged ( "Memo" );
				}
			}
		}

		[DataMember]
		[XmlIgnore]
		public virtual string DeedNumber 
		{
			get { return Inner.DeedNumber ; }
			set
			{
				if (Inner.DeedNumber  != value)
				{
					NotifyPropertyChanging ( "DeedNumber" );
					Inner.DeedNumber  = value;
					NotifyPropertyChanged ( "DeedNumber" );
				}
			}
		}

		[DataMember]
		[XmlIgnore]
		public virtual System.DateTime? ReviewedOn 
		{
			get { return Inner.ReviewedOn ; }
			set
			{
				if (Inner.ReviewedOn  != value)
				{
					NotifyPropertyChanging ( "ReviewedOn" );
					Inner.ReviewedOn  = value;
					NotifyPropertyChanged ( "ReviewedOn" );
				}
			}
		}

		[DataMember]
		[XmlIgnore]
		public virtual string ReviewedBy 
		{
			get { return Inner.ReviewedBy ; }
			set
			{
				if (Inner.ReviewedBy  != value)
				{
					NotifyPropertyChanging ( "ReviewedBy" );
					Inner.ReviewedBy  = value;
					NotifyPropertyChanged ( "ReviewedBy" );
				}
			}
		}

		[DataMember]
		[XmlIgnore]
		public virtual long PacketID 
		{
			get { return Inner.PacketID ; }
			set
			{
				// PacketID is a non-nullable long, so "no packet" is stored as 0 here, which is
				// what the DocumentPacket setter writes for null.
				if (Inner.PacketID  != value)
				{
					NotifyPropertyChanging ( "PacketID" );
					Inner.PacketID  = value;
					NotifyPropertyChanged ( "PacketID" );
				}
			}
		}

		[DataMember]
		[XmlIgnore]
		public virtual bool SentOutPerm 
		{
			get { return Inner.SentOutPerm ; }
			set
			{
				if (Inner.SentOutPerm  != value)
				{
					NotifyPropertyChanging ( "SentOutPerm" );
					Inner.SentOutPerm  = value;
					NotifyPropertyChanged ( "SentOutPerm" );
				}
			}
		}

		[DataMember]
		[XmlIgnore]
		public virtual System.DateTime? CheckOutOn 
		{
			get { return Inner.CheckOutOn ; }
			set
			{
				if (Inner.CheckOutOn  != value)
				{
					NotifyPropertyChanging ( "CheckOutOn" );
					Inner.CheckOutOn  = value;
					NotifyPropertyChanged ( "CheckOutOn" );
				}
			}
		}

		[DataMember]
		[XmlIgnore]
		public virtual long? CheckOutBy 
		{
			get { return Inner.CheckOutBy ; }
			set
			{
				if (Inner.CheckOutBy  != value)
				{
					NotifyPropertyChanging ( "CheckOutBy" );
					Inner.CheckOutBy  = value;
					NotifyPropertyChanged ( "CheckOutBy" );
				}
			}
		}

		[DataMember]
		[XmlIgnore]
		public virtual long? DivisionID 
		{
			get { return Inner.DivisionID ; }
			set
			{
				if (Inner.DivisionID  != value)
				{
					NotifyPropertyChanging ( "DivisionID" );
					Inner.DivisionID  = value;
					NotifyPropertyChanged ( "DivisionID" );
				}
			}
		}

		[DataMember]
		[XmlIgnore]
		public virtual short? DeedStatus 
		{
			get { return Inner.DeedStatus ; }
			set
			{
				if (Inner.DeedStatus  != value)
				{
					NotifyPropertyChanging ( "DeedStatus" );
					Inner.DeedStatus  = value;
					NotifyPropertyChanged ( "DeedStatus" );
				}
			}
		}

		[DataMember]
		[XmlIgnore]
		public virtual System.DateTime? CheckInOn 
		{
			get { return Inner.CheckInOn ; }
			set
			{
				if (Inner.CheckInOn  != value)
				{
					NotifyPropertyChanging ( "CheckInOn" );
					Inner.CheckInOn  = value;
					NotifyPropertyChanged ( "CheckInOn" );
				}
			}
		}

		[DataMember]
		[XmlIgnore]
		public virtual long? CheckInBy 
		{
			get { return Inner.CheckInBy ; }
			set
			{
				if (Inner.CheckInBy  != value)
				{
					NotifyPropertyChanging ( "CheckInBy" );
					Inner.CheckInBy  = value;
					NotifyPropertyChanged ( "CheckInBy" );
				}
			}
		}

		[DataMember]
		[XmlIgnore]
		public virtual string StorageID 
		{
			get { return Inner.StorageID ; }
			set
			{
				if (Inner.StorageID  != value)
				{
					NotifyPropertyChanging ( "StorageID" );
					Inner.StorageID  = value;
					NotifyPropertyChanged ( "StorageID" );
				}
			}
		}

		/// <summary>
		/// This property has no DataMember attribute, so it is not serialized. ClientID carries the
		/// link instead.
		/// </summary>
		[XmlIgnore]
		public virtual Client Client
		{
			get { return Inner.Client; }
			set
			{
				if (Inner.Client != value)
				{
					NotifyPropertyChanging ( "Client" );
					Inner.Client = value;
					// ClientID is written straight on Inner, not through the ClientID property, so
					// only "Client" is announced. Setting a Client whose ClientID is 12 makes
					// ClientID 12; setting null makes it null.
					Inner.ClientID = value == null ? null : value.ClientID;
					NotifyPropertyChanged ( "Client" );
				}
			}

		}

		[XmlIgnore]
		public virtual Matter Matter
		{
			get { return Inner.Matter; }
			set
			{
				if (Inner.Matter != value)
				{
					NotifyPropertyChanging ( "Matter" );
					Inner.Matter = value;
					// As with Client, MatterID follows the assigned Matter's key, or null, without
					// a separate "MatterID" notification.
					Inner.MatterID = value == null ? null : value.MatterID;
					NotifyPropertyChanged ( "Matter" );
				}
			}

		}

		[XmlIgnore]
		public virtual DocumentPacket DocumentPacket
		{
			get { return Inner.DocumentPacket; }
			set
			{
				if (Inner.DocumentPacket != value)
				{
					NotifyPropertyChanging ( "DocumentPacket" );
					Inner.DocumentPacket = value;
					// Because PacketID cannot be null, clearing the packet stores 0. A packet with
					// PacketID 9 stores 9.
					Inner.PacketID = value == null ? 0 : value.PacketID;
					NotifyPropertyChanged ( "DocumentPacket" );
				}
			}

		}

		[XmlIgnore]
		public virtual Employee Employee
		{
			get { return Inner.Employee; }
			set
			{
				if (Inner.Employee != value)
				{
					NotifyPropertyChanging ( "Employee" );
					Inner.Employee = value;
					// The employee's key goes into CheckOutBy, not into an employee ID field.
					// Assigning an Employee with EmployeeID 7 sets CheckOutBy to 7, and null
					// clears it. CheckInBy is left unchanged.
					Inner.CheckOutBy = value == null ? null : value.EmployeeID;
					NotifyPropertyChanged ( "Employee" );
					
				}
			}

		}


	}
}

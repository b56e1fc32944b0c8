/*
 * Wraps an EmployeeClient, the link between an employee and a client with an association type, and
 * forwards each property to the wrapped Inner object. Every setter compares before writing, so
 * only real changes raise NotifyPropertyChanging before the write and NotifyPropertyChanged after
 * it. The three object-valued properties, AssociationType, Client and Employee, also write the
 * related object's key into the matching ID on Inner. Because those objects are not data members,
 * only the IDs are serialized.
 */
using System;
using System.Xml.Serialization;
using System.ComponentModel;
using System.Runtime.Serialization;
using LANBEREX.Infrastructure.Domain;

namespace LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities
{
	/// <summary>
	/// Data-contract serialization picks up only DataMember properties, so the AssociationType,
	/// Client and Employee objects stay out of it. XmlIgnore on every member keeps XmlSerializer
	/// from writing any of them.
	/// </summary>
	[DataContract]
	public class EmployeeClientDecorator : Decorator<EmployeeClient>, INotifyPropertyChanging, INotifyPropertyChanged, IEditableObject
	{

		/// <summary>
		/// Reads and writes below go through the base class's Inner; nothing is copied here.
		/// </summary>
		public EmployeeClientDecorator(EmployeeClient inner) : base (inner){}
		
		[DataMember, XmlIgnore]
		public virtual Int64 EmployeeClientID
		{
			get { return Inner.EmployeeClientID; }
			set
			{
				// Equal values are ignored, so setting an ID to the number it already holds raises
				// no notifications.
				if (Inner.EmployeeClientID != value)
				{
					// The Changing call comes before the write so listeners can still read the old
					// value; the Changed call comes after so they read the new one.
					NotifyPropertyChanging("EmployeeClientID");
					Inner.EmployeeClientID = value;
					NotifyPropertyChanged("EmployeeClientID");
				}
			}
		}
		
		[DataMember, XmlIgnore]
		public virtual Int64 ClientID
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
		
		[DataMember, XmlIgnore]
		public virtual Int64 EmployeeID
		{
			get { return Inner.EmployeeID; }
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
		
		[DataMember, XmlIgnore]
		public virtual Int64 AssociationTypeID
		{
			get { return Inner.AssociationTypeID; }
			set
			{
				if (Inner.AssociationTypeID != value)
				{
					NotifyPropertyChanging("AssociationTypeID");
					Inner.AssociationTypeID = value;
					NotifyPropertyChanged("AssociationTypeID");
				}
			}
		}
		
		[DataMember, XmlIgnore]
		public virtual Byte[] Timestamp
		{
			get { return Inner.Timestamp; }
			set
			{
				// Byte arrays are compared by reference, so a fresh array with the same bytes is
				// treated as a change.
				if (Inner.Timestamp != value)
				{
					NotifyPropertyChanging("Timestamp");
					Inner.Timestamp = value;
					NotifyPropertyChanged("Timestamp");
				}
			}
		}
		
		[DataMember, XmlIgnore]
		public virtual DateTime CreatedOn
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
		
		[DataMember, XmlIgnore]
		public virtual String CreatedBy
		{
			get { return Inner.CreatedBy; }
			set
			{
				// Strings compare by content, so an equal string raises nothing.
				if (Inner.CreatedBy != value)
				{
					NotifyPropertyChanging("CreatedBy");
					Inner.CreatedBy = value;
					NotifyPropertyChanged("CreatedBy");
				}
			}
		}
		
		[DataMember, XmlIgnore]
		public virtual DateTime LastUpdatedOn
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
		
		[DataMember, XmlIgnore]
		public virtual String LastUpdatedBy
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
		
		[DataMember, XmlIgnore]
		public virtual Guid UniqueID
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
		
		[XmlIgnore]
		public virtual AssociationType AssociationType
		{
			get { return Inner.AssociationType; }
			set
			{
				if (Inner.AssociationType != value)
				{
					NotifyPropertyChanging("AssociationType");
					Inner.AssociationType = value;
					// Null stores 0. An AssociationType whose AssociationTypeID is 3 stores 3.
					// Only AssociationType is announced, not AssociationTypeID.
					Inner.AssociationTypeID = value == null ? 0 : value.AssociationTypeID;
					NotifyPropertyChanged("AssociationType");
				}
			}
		}
		
		[XmlIgnore]
		public virtual Client Client
		{
			get { return Inner.Client; }
			set
			{
				if (Inner.Client != value)
				{
					NotifyPropertyChanging("Client");
					Inner.Client = value;
					// Same pattern: ClientID follows the assigned client, or becomes 0 for null,
					// without a ClientID notification.
					Inner.ClientID = value == null ? 0 : value.ClientID;
					NotifyPropertyChanged("Client");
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
					NotifyPropertyChanging("Employee");
					Inner.Employee = value;
					// EmployeeID is likewise taken from the employee, or 0 for null, and is
					// written to Inner without its own notification.
					Inner.EmployeeID = value == null ? 0 : value.EmployeeID;
					NotifyPropertyChanged("Employee");
				}
			}
		}
	}
}

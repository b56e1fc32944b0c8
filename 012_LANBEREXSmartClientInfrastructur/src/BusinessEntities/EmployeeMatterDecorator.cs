/*
 * Wraps an EmployeeMatter, which links an employee to a matter under an association type, and
 * exposes its fields as pass-through properties on the wrapped Inner object. Setters raise
 * NotifyPropertyChanging, write Inner and raise NotifyPropertyChanged, but only when the new value
 * differs from the current one. The AssociationType, Employee and Matter setters also overwrite
 * the matching ID on Inner from the assigned object, or with 0 for null. The object-valued
 * properties carry no DataMember, so only the IDs take part in data-contract serialization.
 */
using System;
using System.Xml.Serialization;
using System.ComponentModel;
using System.Runtime.Serialization;
using LANBEREX.Infrastructure.Domain;

namespace LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities
{
	/// <summary>
	/// With DataContract, members lacking DataMember are skipped, so the three related objects are
	/// not serialized while their IDs are. XmlIgnore removes every property from XmlSerializer
	/// output.
	/// </summary>
	[DataContract]
	public class EmployeeMatterDecorator : Decorator<EmployeeMatter>, INotifyPropertyChanging, INotifyPropertyChanged, IEditableObject
	{

		/// <summary>
		/// No state is copied here; every property goes through the base class's Inner.
		/// </summary>
		public EmployeeMatterDecorator(EmployeeMatter inner) : base (inner){}
		
		[DataMember, XmlIgnore]
		public virtual Int64 EmployeeMatterID
		{
			get { return Inner.EmployeeMatterID; }
			set
			{
				// A value equal to the current one is ignored, so no notifications are raised.
				if (Inner.EmployeeMatterID != value)
				{
					// Raising Changing before the write lets handlers see the outgoing value;
					// Changed after it lets them read the incoming one.
					NotifyPropertyChanging("EmployeeMatterID");
					Inner.EmployeeMatterID = value;
					NotifyPropertyChanged("EmployeeMatterID");
				}
			}
		}
		
		[DataMember, XmlIgnore]
		public virtual Int64 MatterID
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
				// Byte[] != is a reference comparison, so a different array holding the same bytes
				// still raises both events.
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
				// String comparison is by content here, so assigning an equal string is a no-op.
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
					// Null gives 0. Otherwise the AssociationTypeID of the assigned object is
					// stored, for example 4. Only the AssociationType change is announced.
					Inner.AssociationTypeID = value == null ? 0 : value.AssociationTypeID;
					NotifyPropertyChanged("AssociationType");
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
					// EmployeeID follows the assigned employee, or 0 for null, with no separate
					// EmployeeID notification.
					Inner.EmployeeID = value == null ? 0 : value.EmployeeID;
					NotifyPropertyChanged("Employee");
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
					NotifyPropertyChanging("Matter");
					Inner.Matter = value;
					// MatterID is updated the same way, so a matter with MatterID 21 leaves 21 on
					// Inner and null leaves 0, and no MatterID notification is raised.
					Inner.MatterID = value == null ? 0 : value.MatterID;
					NotifyPropertyChanged("Matter");
				}
			}
		}
	}
}

/*
 * Wraps an EmployeePropertyValue so that each field is read and written through Inner. A setter
 * raises NotifyPropertyChanging and NotifyPropertyChanged around the write only when the value
 * actually changes. The Employee and Property navigation setters also copy the related entity's
 * key into EmployeeID or PropertyID on Inner. Because those keys are non-nullable, 0 stands in
 * when the entity is cleared.
 */
#region

using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using LANBEREX.Infrastructure.Domain;

#endregion

namespace LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities
{
	[DataContract]
	public class EmployeePropertyValueDecorator : Decorator<EmployeePropertyValue>
	{
		#region Constructor
        public EmployeePropertyValueDecorator(EmployeePropertyValue inner) : base(inner) { }
		#endregion
		// Scalar properties


		[DataMember]
		[XmlIgnore]
		public virtual long EmployeePropertyID 
		{
			get { return Inner.EmployeePropertyID; }
			set
			{
				if(Inner.EmployeePropertyID != value)
				{
					NotifyPropertyChanging( "EmployeePropertyID" );
					Inner.EmployeePropertyID = value;
					NotifyPropertyChanged( "EmployeePropertyID" );
				}
			}
		}

		[DataMember]
		[XmlIgnore]
		public virtual long EmployeeID 
		{
			get { return Inner.EmployeeID; }
			set
			{
				if(Inner.EmployeeID != value)
				{
					NotifyPropertyChanging( "EmployeeID" );
					Inner.EmployeeID = value;
					NotifyPropertyChanged( "EmployeeID" );
				}
			}
		}

		[DataMember]
		[XmlIgnore]
		public virtual long PropertyID 
		{
			get { return Inner.PropertyID; }
			set
			{
				if(Inner.PropertyID != value)
				{
					NotifyPropertyChanging( "PropertyID" );
					Inner.PropertyID = value;
					NotifyPropertyChanged( "PropertyID" );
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
				if(Inner.Timestamp != value)
				{
					NotifyPropertyChanging( "Timestamp" );
					Inner.Timestamp = value;
					NotifyPropertyChanged( "Timestamp" );
				}
			}
		}

		[DataMember]
		[XmlIgnore]
		public virtual DateTime CreatedOn 
		{
			get { return Inner.CreatedOn; }
			set
			{
				if(Inner.CreatedOn != value)
				{
					NotifyPropertyChanging( "CreatedOn" );
					Inner.CreatedOn = value;
					NotifyPropertyChanged( "CreatedOn" );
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
				if(Inner.CreatedBy != value)
				{
					NotifyPropertyChanging( "CreatedBy" );
					Inner.CreatedBy = value;
					NotifyPropertyChanged( "CreatedBy" );
				}
			}
		}

		[DataMember]
		[XmlIgnore]
		public virtual DateTime LastUpdatedOn 
		{
			get { return Inner.LastUpdatedOn; }
			set
			{
				if(Inner.LastUpdatedOn != value)
				{
					NotifyPropertyChanging( "LastUpdatedOn" );
					Inner.LastUpdatedOn = value;
					NotifyPropertyChanged( "LastUpdatedOn" );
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
				if(Inner.LastUpdatedBy != value)
				{
					NotifyPropertyChanging( "LastUpdatedBy" );
					Inner.LastUpdatedBy = value;
					NotifyPropertyChanged( "LastUpdatedBy" );
				}
			}
		}

		[DataMember]
		[XmlIgnore]
		public virtual Guid UniqueID 
		{
			get { return Inner.UniqueID; }
			set
			{
				if(Inner.UniqueID != value)
				{
					NotifyPropertyChanging( "UniqueID" );
					Inner.UniqueID = value;
					NotifyPropertyChanged( "UniqueID" );
				}
			}
		}

		/// <summary>
		/// This is the only scalar with neither DataMember nor XmlIgnore. Data-contract
		/// serialization therefore skips it, while XmlSerializer does not exclude it by attribute.
		/// </summary>
		public virtual SqlVariant PropertyValue 
		{
			get { return Inner.PropertyValue; }
			set
			{
				if(Inner.PropertyValue != value)
				{
					NotifyPropertyChanging( "PropertyValue" );
					Inner.PropertyValue = value;
					NotifyPropertyChanged( "PropertyValue" );
				}
			}
		}

		// Navigation properties

		[XmlIgnore]
        public virtual Employee Employee
		{
			get { return Inner.Employee; }
			set
			{
				if(Inner.Employee != value)
				{
					NotifyPropertyChanging( "Employee" );
					Inner.Employee = value;
					// EmployeeID is a plain long, so clearing Employee sets it to 0 rather than
					// null. Assigning an Employee whose EmployeeID is 40 stores 40. The ID is
					// written on Inner directly, so no EmployeeID notification is raised.
					Inner.EmployeeID = ( value == null ) ? 0 : value.EmployeeID;
					NotifyPropertyChanged( "Employee" );
				}
			}
		}
		
		[XmlIgnore]
        public virtual Property Property
		{
			get { return Inner.Property; }
			set
			{
				if(Inner.Property != value)
				{
					NotifyPropertyChanging( "Property" );
					Inner.Property = value;
					// This follows the same rule as Employee. A null Property leaves PropertyID at
					// 0, and otherwise it copies value.PropertyID. Only the Property change is
					// announced.
					Inner.PropertyID = ( value == null ) ? 0 : value.PropertyID;
					NotifyPropertyChanged( "Property" );
				}
			}
		}
	}
}

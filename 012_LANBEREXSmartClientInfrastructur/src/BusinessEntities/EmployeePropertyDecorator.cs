/*
 * Wraps an EmployeeProperty and exposes each of its fields as a virtual property that reads and
 * writes straight through to Inner. Every setter first checks whether the new value differs from
 * what Inner holds, and does nothing if it is the same. When it differs, the setter calls
 * NotifyPropertyChanging, writes to Inner, then calls NotifyPropertyChanged. The scalar members
 * map one to one onto Inner. The ParentProperty and WorkflowDefinition setters also overwrite the
 * matching foreign-key ID on Inner.
 */
#region

using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using LANBEREX.Infrastructure.Domain;

#endregion

namespace LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities
{
	/// <summary>
	/// Only the DataMember scalars are included in data-contract serialization; the navigation
	/// properties have no DataMember, so they are left out. XmlIgnore on every member means
	/// XmlSerializer writes none of these properties.
	/// </summary>
	[DataContract]
	public class EmployeePropertyDecorator : Decorator<EmployeeProperty>
	{
		#region Constructor
        /// <summary>
        /// No state is kept here. Every getter and setter goes through the inner entity handed to
        /// the base class, so changes made on the decorator are visible to anyone holding that
        /// inner object, and the reverse.
        /// </summary>
        public EmployeePropertyDecorator(EmployeeProperty inner) : base(inner) { }
		#endregion
		// Scalar properties


		[DataMember]
		[XmlIgnore]
		public virtual long PropertyID 
		{
			get { return Inner.PropertyID; }
			set
			{
				// The equality guard stops redundant notifications. Assigning the current value
				// again, for example 5 when PropertyID is already 5, leaves Inner untouched and
				// raises no events.
				if(Inner.PropertyID != value)
				{
					// Changing is raised while Inner still holds the old value. Changed is raised
					// only after the write, so listeners on each side see the before and after
					// states.
					NotifyPropertyChanging( "PropertyID" );
					Inner.PropertyID = value;
					NotifyPropertyChanged( "PropertyID" );
				}
			}
		}

		[DataMember]
		[XmlIgnore]
		public virtual string PropertyName 
		{
			get { return Inner.PropertyName; }
			set
			{
				if(Inner.PropertyName != value)
				{
					NotifyPropertyChanging( "PropertyName" );
					Inner.PropertyName = value;
					NotifyPropertyChanged( "PropertyName" );
				}
			}
		}

		[DataMember]
		[XmlIgnore]
		public virtual Nullable<long> ParentPropertyID 
		{
			get { return Inner.ParentPropertyID; }
			set
			{
				// This is a lifted nullable comparison. null against null counts as equal and is
				// skipped, while null against 7 counts as a change.
				if(Inner.ParentPropertyID != value)
				{
					NotifyPropertyChanging( "ParentPropertyID" );
					Inner.ParentPropertyID = value;
					NotifyPropertyChanged( "ParentPropertyID" );
				}
			}
		}

		[DataMember]
		[XmlIgnore]
		public virtual short DataType 
		{
			get { return Inner.DataType; }
			set
			{
				if(Inner.DataType != value)
				{
					NotifyPropertyChanging( "DataType" );
					Inner.DataType = value;
					NotifyPropertyChanged( "DataType" );
				}
			}
		}

		[DataMember]
		[XmlIgnore]
		public virtual bool IsLookUp 
		{
			get { return Inner.IsLookUp; }
			set
			{
				if(Inner.IsLookUp != value)
				{
					NotifyPropertyChanging( "IsLookUp" );
					Inner.IsLookUp = value;
					NotifyPropertyChanged( "IsLookUp" );
				}
			}
		}

		[DataMember]
		[XmlIgnore]
		public virtual string PropertyDisplayName 
		{
			get { return Inner.PropertyDisplayName; }
			set
			{
				if(Inner.PropertyDisplayName != value)
				{
					NotifyPropertyChanging( "PropertyDisplayName" );
					Inner.PropertyDisplayName = value;
					NotifyPropertyChanged( "PropertyDisplayName" );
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
				if(Inner.Description != value)
				{
					NotifyPropertyChanging( "Description" );
					Inner.Description = value;
					NotifyPropertyChanged( "Description" );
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
				// Arrays compare by reference here. A new byte array with the same contents as the
				// current one still counts as a change and raises both notifications.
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
				// DateTime inequality compares ticks only. A value that differs from the stored
				// one only in Kind (local vs UTC) is treated as unchanged and is not written.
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
		public virtual bool IsSystem 
		{
			get { return Inner.IsSystem; }
			set
			{
				if(Inner.IsSystem != value)
				{
					NotifyPropertyChanging( "IsSystem" );
					Inner.IsSystem = value;
					NotifyPropertyChanged( "IsSystem" );
				}
			}
		}

		[DataMember]
		[XmlIgnore]
		public virtual bool IsReadOnly 
		{
			get { return Inner.IsReadOnly; }
			set
			{
				if(Inner.IsReadOnly != value)
				{
					NotifyPropertyChanging( "IsReadOnly" );
					Inner.IsReadOnly = value;
					NotifyPropertyChanged( "IsReadOnly" );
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

		[DataMember]
		[XmlIgnore]
		public virtual Nullable<long> WorkflowDefinitionID 
		{
			get { return Inner.WorkflowDefinitionID; }
			set
			{
				if(Inner.WorkflowDefinitionID != value)
				{
					NotifyPropertyChanging( "WorkflowDefinitionID" );
					Inner.WorkflowDefinitionID = value;
					NotifyPropertyChanged( "WorkflowDefinitionID" );
				}
			}
		}

		// Navigation properties

		
		[XmlIgnore]
        public virtual ObservableSet<ClientPropertyValue> ClientPropertyValues
		{
			get { return Inner.ClientPropertyValues; }
			set
			{
				// This covers replacing the whole set only. Adding or removing items inside the
				// existing set does not pass through this setter.
				if(Inner.ClientPropertyValues != value)
				{
					NotifyPropertyChanging( "ClientPropertyValues" );
					Inner.ClientPropertyValues = value;
					NotifyPropertyChanged( "ClientPropertyValues" );
				}
			}
		}
		
		[XmlIgnore]
        public virtual ObservableSet<EmployeePropertyValue> EmployeePropertyValues
		{
			get { return Inner.EmployeePropertyValues; }
			set
			{
				if(Inner.EmployeePropertyValues != value)
				{
					NotifyPropertyChanging( "EmployeePropertyValues" );
					Inner.EmployeePropertyValues = value;
					NotifyPropertyChanged( "EmployeePropertyValues" );
				}
			}
		}
		
		[XmlIgnore]
        public virtual ObservableSet<MatterPropertyValue> MatterPropertyValues
		{
			get { return Inner.MatterPropertyValues; }
			set
			{
				if(Inner.MatterPropertyValues != value)
				{
					NotifyPropertyChanging( "MatterPropertyValues" );
					Inner.MatterPropertyValues = value;
					NotifyPropertyChanged( "MatterPropertyValues" );
				}
			}
		}
		
		[XmlIgnore]
        public virtual Property ParentProperty
		{
			get { return Inner.ParentProperty; }
			set
			{
				if(Inner.ParentProperty != value)
				{
					NotifyPropertyChanging( "ParentProperty" );
					Inner.ParentProperty = value;
					// The foreign key is written directly on Inner, not through the
					// ParentPropertyID setter, so no ParentPropertyID notification is raised.
					// Assigning null clears the ID to null. Assigning a Property whose PropertyID
					// is 12 stores 12.
					Inner.ParentPropertyID = ( value == null ) ? null : value.PropertyID;
					NotifyPropertyChanged( "ParentProperty" );
				}
			}
		}
		
		[XmlIgnore]
        public virtual ObservableSet<Property> Properties
		{
			get { return Inner.Properties; }
			set
			{
				if(Inner.Properties != value)
				{
					NotifyPropertyChanging( "Properties" );
					Inner.Properties = value;
					NotifyPropertyChanged( "Properties" );
				}
			}
		}
		
		[XmlIgnore]
        public virtual ObservableSet<PropertyValue> PropertyValues
		{
			get { return Inner.PropertyValues; }
			set
			{
				if(Inner.PropertyValues != value)
				{
					NotifyPropertyChanging( "PropertyValues" );
					Inner.PropertyValues = value;
					NotifyPropertyChanged( "PropertyValues" );
				}
			}
		}
		
		[XmlIgnore]
        public virtual ObservableSet<SupplierPropertyValue> SupplierPropertyValues
		{
			get { return Inner.SupplierPropertyValues; }
			set
			{
				if(Inner.SupplierPropertyValues != value)
				{
					NotifyPropertyChanging( "SupplierPropertyValues" );
					Inner.SupplierPropertyValues = value;
					NotifyPropertyChanged( "SupplierPropertyValues" );
				}
			}
		}
		
		[XmlIgnore]
        public virtual WorkflowDefinition WorkflowDefinition
		{
			get { return Inner.WorkflowDefinition; }
			set
			{
				if(Inner.WorkflowDefinition != value)
				{
					NotifyPropertyChanging( "WorkflowDefinition" );
					Inner.WorkflowDefinition = value;
					// This keeps WorkflowDefinitionID in step with the assigned entity in the same
					// way. null clears the nullable ID, and no separate ID notification fires.
					Inner.WorkflowDefinitionID = ( value == null ) ? null : value.WorkflowDefinitionID;
					NotifyPropertyChanged( "WorkflowDefinition" );
				}
			}
		}
	}
}

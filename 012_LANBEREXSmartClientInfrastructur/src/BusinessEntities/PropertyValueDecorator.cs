/*
 * Wraps a PropertyValue domain entity for client binding. Every property reads straight from
 * Inner. On set, each property ignores a value equal to the current one; otherwise it calls
 * NotifyPropertyChanging, writes Inner, then calls NotifyPropertyChanged, both under the
 * property's own name. The scalar columns are data-contract members that are hidden from XML
 * serialization, while Value and the navigation members (parent, Property, child PropertyValues)
 * are left out of the data contract. The navigation setters also copy the related entity's key
 * into the matching ID so the two stay aligned, but setting an ID alone leaves the navigation
 * reference untouched.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel;
using System.Xml.Serialization;
using System.Runtime.Serialization;

using LANBEREX.Infrastructure.Domain;

namespace LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities
{
    /// <summary>
    /// DataContractSerializer writes only the members tagged DataMember below, and the XmlIgnore on
    /// those same members keeps them out of XmlSerializer output.
    /// </summary>
    [DataContract()]
    public class PropertyValueDecorator : Decorator<PropertyValue>, INotifyPropertyChanging, INotifyPropertyChanged, IEditableObject  
    {
        /// <summary>
        /// All state lives in the wrapped entity handed to the base class. Every property below
        /// reads and writes this.Inner and the decorator stores no values of its own, so changes
        /// made directly on the inner PropertyValue show up here but raise no notification from
        /// this decorator.
        /// </summary>
        public PropertyValueDecorator(PropertyValue inner) : base(inner){ }

        /// <summary>
        /// Each scalar setter follows one pattern: return when the new value equals Inner's,
        /// otherwise call NotifyPropertyChanging, write Inner, then call NotifyPropertyChanged with
        /// the same name string. Assigning the current value again therefore raises nothing, and
        /// renaming a property means updating both string literals.
        /// </summary>
        [DataMember()]
        [XmlIgnore()]
		public virtual System.Int64 PropertyValueID
        {
            get { return this.Inner.PropertyValueID; }
            set
            {
                if (Inner.PropertyValueID != value)
                {
                    NotifyPropertyChanging("PropertyValueID");
                    Inner.PropertyValueID = value;
                    NotifyPropertyChanged("PropertyValueID");
                }
            }
        }

        [DataMember()]
        [XmlIgnore()]
		public virtual System.Int64 PropertyID
        {
            get { return this.Inner.PropertyID; }
            set
            {
                if (Inner.PropertyID != value)
                {
                    NotifyPropertyChanging("PropertyID");
                    Inner.PropertyID = value;
                    NotifyPropertyChanged("PropertyID");
                }
            }
        }

        /// <summary>
        /// Setting this ID alone leaves ParentPropertyValue as it was. The lifted != on
        /// Nullable&lt;long&gt; treats two nulls as equal, and a null against any number as a
        /// change.
        /// </summary>
        [DataMember()]
        [XmlIgnore()]
		public virtual Nullable<System.Int64> ParentPropertyValueID
        {
            get { return this.Inner.ParentPropertyValueID; }
            set
            {
                if (Inner.ParentPropertyValueID != value)
                {
                    NotifyPropertyChanging("ParentPropertyValueID");
                    Inner.ParentPropertyValueID = value;
                    NotifyPropertyChanged("ParentPropertyValueID");
                }
            }
        }

        /// <summary>
        /// String != compares contents, so assigning an equal string built elsewhere is not a
        /// change, while null and the empty string count as different values.
        /// </summary>
        [DataMember()]
        [XmlIgnore()]
		public virtual System.String Name
        {
            get { return this.Inner.Name; }
            set
            {
                if (Inner.Name != value)
                {
                    NotifyPropertyChanging("Name");
                    Inner.Name = value;
                    NotifyPropertyChanged("Name");
                }
            }
        }

        [DataMember()]
        [XmlIgnore()]
		public virtual System.String Description
        {
            get { return this.Inner.Description; }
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

        /// <summary>
        /// For a byte array != compares references, so assigning a fresh array holding the same
        /// bytes still counts as a change and notifies.
        /// </summary>
        [DataMember()]
        [XmlIgnore()]
		public virtual System.Byte[] Timestamp
        {
            get { return this.Inner.Timestamp; }
            set
            {
                if (Inner.Timestamp != value)
                {
                    NotifyPropertyChanging("Timestamp");
                    Inner.Timestamp = value;
                    NotifyPropertyChanged("Timestamp");
                }
            }
        }

        [DataMember()]
        [XmlIgnore()]
		public virtual System.DateTime CreatedOn
        {
            get { return this.Inner.CreatedOn; }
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

        [DataMember()]
        [XmlIgnore()]
		public virtual System.String CreatedBy
        {
            get { return this.Inner.CreatedBy; }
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

        [DataMember()]
        [XmlIgnore()]
		public virtual System.DateTime LastUpdatedOn
        {
            get { return this.Inner.LastUpdatedOn; }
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

        [DataMember()]
        [XmlIgnore()]
		public virtual System.String LastUpdatedBy
        {
            get { return this.Inner.LastUpdatedBy; }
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

        [DataMember()]
        [XmlIgnore()]
		public virtual System.Boolean IsSystem
        {
            get { return this.Inner.IsSystem; }
            set
            {
                if (Inner.IsSystem != value)
                {
                    NotifyPropertyChanging("IsSystem");
                    Inner.IsSystem = value;
                    NotifyPropertyChanged("IsSystem");
                }
            }
        }

        [DataMember()]
        [XmlIgnore()]
		public virtual System.Guid UniqueID
        {
            get { return this.Inner.UniqueID; }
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
		
        /// <summary>
        /// Value carries neither DataMember nor XmlIgnore, so DataContractSerializer leaves it out,
        /// and it is the only member here that XmlSerializer is not told to skip. Its change check
        /// uses != on SqlVariant, with whatever equality that type defines.
        /// </summary>
        public virtual LANBEREX.Infrastructure.Domain.SqlVariant Value
        {
            get
            {
                return this.Inner.Value;
            }
            set
            {
                if (Inner.Value != value)
                {
                    NotifyPropertyChanging("Value");
                    Inner.Value = value;
                    NotifyPropertyChanged("Value");
                }
            }
        }
        
        /// <summary>
        /// Besides replacing the reference, this setter copies the parent's key into
        /// Inner.ParentPropertyValueID. For example, a parent whose PropertyValueID is 42 leaves
        /// ParentPropertyValueID at 42, and null clears it to null.
        /// </summary>
        [XmlIgnore()]
        public virtual LANBEREX.Infrastructure.Domain.PropertyValue ParentPropertyValue
        {
            get
            {
                return this.Inner.ParentPropertyValue;
            }
            set
            {
                if (Inner.ParentPropertyValue != value)
                {
                    NotifyPropertyChanging("ParentPropertyValue");
                    Inner.ParentPropertyValue = value;
                    // Written on Inner directly rather than through the ParentPropertyValueID
                    // property, so only ParentPropertyValue notifications are raised, not
                    // ParentPropertyValueID ones.
                    Inner.ParentPropertyValueID = value == null ? null : value.PropertyValueID;
                    NotifyPropertyChanged("ParentPropertyValue");
                }
            }
        }
        
        /// <summary>
        /// Works like the parent setter, but for a non-nullable key: a null Property sets
        /// PropertyID to default(long), which is 0, rather than clearing it.
        /// </summary>
        [XmlIgnore()]
        public virtual LANBEREX.Infrastructure.Domain.Property Property
        {
            get
            {
                return this.Inner.Property;
            }
            set
            {
                if (Inner.Property != value)
                {
                    NotifyPropertyChanging("Property");
                    Inner.Property = value;
                    // Bypasses the PropertyID setter, so listeners bound to PropertyID get no
                    // notification when the Property reference changes.
                    Inner.PropertyID = value == null ? default(System.Int64) : value.PropertyID;
                    NotifyPropertyChanged("Property");
                }
            }
        }
        
        /// <summary>
        /// Only replacing the whole set goes through this setter and notifies; adding to or
        /// removing from the returned ObservableSet does not touch this decorator. Not a data
        /// member, so child values do not travel with the data contract.
        /// </summary>
        [XmlIgnore()]
        public virtual ObservableSet<LANBEREX.Infrastructure.Domain.PropertyValue> PropertyValues
        {
            get
            {
                return this.Inner.PropertyValues;
            }
            set
            {
                if (Inner.PropertyValues != value)
                {
                    NotifyPropertyChanging("PropertyValues");
                    Inner.PropertyValues = value;
                    NotifyPropertyChanged("PropertyValues");
                }
            }
        }
    }
}

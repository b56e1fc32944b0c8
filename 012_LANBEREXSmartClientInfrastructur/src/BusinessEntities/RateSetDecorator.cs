/*
 * Wraps a RateSet domain entity for client binding. Properties read from Inner, and each setter
 * ignores an equal value; otherwise it calls NotifyPropertyChanging, writes Inner and calls
 * NotifyPropertyChanged with the property's name. The scalar columns are data-contract members
 * kept out of XML serialization, while the RateDefinitions collection is left out of the contract.
 * The set holds no key to other entities; RateDefinitionDecorator links a definition to a set by
 * copying the set's RateSetID.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel;
using System.Xml.Serialization;
using System.Runtime.Serialization;

using LANBEREX.Infrastructure.Domain;

namespace LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities
{
    [DataContract()]
    public class RateSetDecorator : Decorator<RateSet>, INotifyPropertyChanging, INotifyPropertyChanged, IEditableObject  
    {
        /// <summary>
        /// All reads and writes go through the wrapped RateSet passed to the base, and the
        /// decorator keeps no copy of its values.
        /// </summary>
        public RateSetDecorator(RateSet inner) : base(inner){ }

        /// <summary>
        /// This key is what RateDefinitionDecorator copies into a definition's RateSetID when a set
        /// is assigned. Changing it here does not update definitions that already hold the old
        /// value.
        /// </summary>
        [DataMember()]
        [XmlIgnore()]
		public virtual System.Int64 RateSetID
        {
            get { return this.Inner.RateSetID; }
            set
            {
                if (Inner.RateSetID != value)
                {
                    NotifyPropertyChanging("RateSetID");
                    Inner.RateSetID = value;
                    NotifyPropertyChanged("RateSetID");
                }
            }
        }

        /// <summary>
        /// Enabled and IsDeleted are separate flags, and each setter touches only its own value, so
        /// a set can be disabled without being deleted and the other way round.
        /// </summary>
        [DataMember()]
        [XmlIgnore()]
		public virtual System.Boolean Enabled
        {
            get { return this.Inner.Enabled; }
            set
            {
                if (Inner.Enabled != value)
                {
                    NotifyPropertyChanging("Enabled");
                    Inner.Enabled = value;
                    NotifyPropertyChanged("Enabled");
                }
            }
        }

        /// <summary>
        /// String != compares contents, so an equal name built elsewhere raises nothing, while null
        /// and the empty string count as different.
        /// </summary>
        [DataMember()]
        [XmlIgnore()]
		public virtual System.String SetName
        {
            get { return this.Inner.SetName; }
            set
            {
                if (Inner.SetName != value)
                {
                    NotifyPropertyChanging("SetName");
                    Inner.SetName = value;
                    NotifyPropertyChanged("SetName");
                }
            }
        }

        [DataMember()]
        [XmlIgnore()]
		public virtual System.Boolean IsDeleted
        {
            get { return this.Inner.IsDeleted; }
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

        /// <summary>
        /// The check compares array references, so a new array with identical bytes notifies, while
        /// bytes changed inside the stored array never reach this setter.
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
        /// Replacing the collection notifies, but items added to or removed from the returned
        /// ObservableSet bypass this setter and raise nothing from the decorator. The collection is
        /// not a data member, so definitions do not travel with a serialized set.
        /// </summary>
        [XmlIgnore()]
        public virtual ObservableSet<LANBEREX.Infrastructure.Domain.RateDefinition> RateDefinitions
        {
            get
            {
                return this.Inner.RateDefinitions;
            }
            set
            {
                if (Inner.RateDefinitions != value)
                {
                    NotifyPropertyChanging("RateDefinitions");
                    Inner.RateDefinitions = value;
                    NotifyPropertyChanged("RateDefinitions");
                }
            }
        }
    }
}

/*
 * Wraps a MatterLabel so that its key columns, audit columns and its Label and Matter references
 * are read and written through Inner, with no copy held here. Each setter does nothing when the
 * value is unchanged. Otherwise it calls NotifyPropertyChanging, writes the inner entity and then
 * calls NotifyPropertyChanged, passing the property's name as a string literal both times, so
 * renaming a property means changing that literal too. The scalar members carry DataMember and the
 * two references do not. Every member carries XmlIgnore, so XmlSerializer skips them all.
 */
using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using LANBEREX.Infrastructure.Domain;

namespace LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities
{
    [DataContract]
    public class MatterLabelDecorator : Decorator<MatterLabel>
    {
        
        /// <summary>
        /// The caller's MatterLabel goes to the base constructor unchanged, and all reads and
        /// writes below go through Inner.
        /// </summary>
        public MatterLabelDecorator(MatterLabel inner) : base(inner)
        {
        }

        [DataMember]
        [XmlIgnore]
        public virtual long MatterLabelID
        {
            get => Inner.MatterLabelID;
            set
            {
                // Assigning the value already held returns without either notify call. For
                // example, setting MatterLabelID to 3 when it is 3 changes nothing.
                if (Inner.MatterLabelID != value)
                {
                    NotifyPropertyChanging("MatterLabelID");
                    Inner.MatterLabelID = value;
                    NotifyPropertyChanged("MatterLabelID");
                }
            }
        }
        
        [DataMember]
        [XmlIgnore]
        public virtual long LabelID
        {
            get => Inner.LabelID;
            // Setting LabelID alone does not touch the Label reference, so the two may then
            // disagree until Label is assigned again.
            set
            {
                if (Inner.LabelID != value)
                {
                    NotifyPropertyChanging("LabelID");
                    Inner.LabelID = value;
                    NotifyPropertyChanged("LabelID");
                }
            }
        }
        
        [DataMember]
        [XmlIgnore]
        public virtual long MatterID
        {
            get => Inner.MatterID;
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
        public virtual byte[] Timestamp
        {
            get => Inner.Timestamp;
            set
            {
                // Arrays compare by reference here, so passing a new array with identical contents
                // still fires both calls, and changes made inside the existing array bypass the
                // setter.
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
        public virtual DateTime CreatedOn
        {
            get => Inner.CreatedOn;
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
        public virtual string CreatedBy
        {
            get => Inner.CreatedBy;
            set
            {
                // String != compares the text, so a different string instance with the same
                // characters is not a change, while null and an empty string do count as
                // different.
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
        public virtual DateTime LastUpdatedOn
        {
            get => Inner.LastUpdatedOn;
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
        public virtual string LastUpdatedBy
        {
            get => Inner.LastUpdatedBy;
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
        public virtual Guid UniqueID
        {
            get => Inner.UniqueID;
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
        public virtual Label Label
        {
            get => Inner.Label;
            set
            {
                if (Inner.Label != value)
                {
                    NotifyPropertyChanging("Label");
                    Inner.Label = value;
                    // The key is copied from the new Label straight into Inner, skipping the
                    // LabelID setter, so only the name Label reaches the notify calls. A Label
                    // whose LabelID is 9 gives LabelID 9, and null gives 0.
                    Inner.LabelID = value == null ? 0 : value.LabelID;
                    NotifyPropertyChanged("Label");
                }
            }
        }
        
        [XmlIgnore]
        public virtual Matter Matter
        {
            get => Inner.Matter;
            set
            {
                if (Inner.Matter != value)
                {
                    NotifyPropertyChanging("Matter");
                    Inner.Matter = value;
                    // This follows the same pattern for Matter. A Matter with MatterID 5 sets
                    // MatterID to 5, and null resets it to 0.
                    Inner.MatterID = value == null ? 0 : value.MatterID;
                    NotifyPropertyChanged("Matter");
                }
            }
        }

    }
}

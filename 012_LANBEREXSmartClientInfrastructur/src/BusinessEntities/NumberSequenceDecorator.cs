/*
 * Wraps a NumberSequence and passes its Format and Value through properties that raise changing
 * and changed notifications around each write, so bound controls see edits made through the
 * wrapper. A write equal to the current value changes nothing and raises no event. Both properties
 * are data contract members but are left out of XML serialization.
 */
namespace LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities
{
    using System;
    using System.ComponentModel;
    using System.Runtime.Serialization;
    using System.Xml.Serialization;
    using LANBEREX.Infrastructure.Domain;

    /// <summary>
    /// Exposes a NumberSequence (its format and last number used) through change-notifying
    /// properties for binding.
    /// </summary>
    [DataContract]
    public class NumberSequenceDecorator : Decorator<NumberSequence>, INotifyPropertyChanging, INotifyPropertyChanged, IEditableObject
    {
        public NumberSequenceDecorator(NumberSequence inner) : base(inner){}

        [DataMember]
        [XmlIgnore]
        public virtual System.String Format
        {
            get
            {
                return Inner.Format;
            }
            set
            {
                // The string comparison is ordinal, so a change in letter case alone counts as a
                // change.
                if (Inner.Format != value)
                {
                    NotifyPropertyChanging("Format");
                    Inner.Format = value;
                    NotifyPropertyChanged("Format");
                }
            }
        }

        [DataMember]
        [XmlIgnore]
        public virtual System.Int64 Value
        {
            get
            {
                return Inner.Value;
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
    }
}

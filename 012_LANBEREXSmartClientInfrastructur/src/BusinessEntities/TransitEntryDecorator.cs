namespace LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities
{
    using System;
    using System.ComponentModel;
    using System.Runtime.Serialization;
    using System.Xml.Serialization;
    using LANBEREX.Infrastructure.Domain;

    /// <summary>
    /// Exposes a TransitEntry (an amount of a matter's transit money register, when and by whom it
    /// was entered) for binding.
    /// </summary>
    [DataContract]
    public class TransitEntryDecorator : Decorator<TransitEntry>, INotifyPropertyChanging, INotifyPropertyChanged, IEditableObject
    {
        public TransitEntryDecorator(TransitEntry inner) : base(inner){}

        [DataMember]
        [XmlIgnore]
        public virtual System.Decimal Amount
        {
            get { return Inner.Amount; }
        }

        [DataMember]
        [XmlIgnore]
        public virtual System.DateTime CreatedOn
        {
            get { return Inner.CreatedOn; }
        }

        [DataMember]
        [XmlIgnore]
        public virtual System.String CreatedBy
        {
            get { return Inner.CreatedBy; }
        }
    }
}

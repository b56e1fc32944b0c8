/*
 * Wraps a domain ClientLabel so that each read goes straight to the wrapped object and each write
 * that changes a value is bracketed by change notifications. Setters compare the incoming value
 * with the one stored on Inner and return silently when the two are equal. Otherwise
 * NotifyPropertyChanging runs, Inner is written, then NotifyPropertyChanged runs. The decorator
 * keeps no copy of the values, so changes made directly on the wrapped ClientLabel show up in the
 * getters but raise no events here. Assigning the Client or Label navigation property also
 * rewrites the matching foreign-key ID on Inner.
 */
using System;
using System.Runtime.Serialization;

namespace LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities
{
    //Decorator class for Entity "IClientLabel"
    [DataContract]
    public class ClientLabelDecorator : Decorator<LANBEREX.Infrastructure.Domain.ClientLabel>,
        System.ComponentModel.IEditableObject,
        System.ComponentModel.INotifyPropertyChanging
    {
        #region Constructors

        /// <summary>
        /// Only hands the wrapped entity to the base Decorator. Every property below reads and
        /// writes through Inner and stores nothing itself.
        /// </summary>
        public ClientLabelDecorator(LANBEREX.Infrastructure.Domain.ClientLabel inner)
            : base(inner) { }

        #endregion

        #region Domain Property Decoration Methods

        #region Normal Properties

        /// <summary>
        /// Each scalar property carries DataMember, so data-contract serialization includes it, and
        /// XmlIgnore, so XmlSerializer skips it.
        /// </summary>
        [DataMember]
        [System.Xml.Serialization.XmlIgnore]
        public virtual long ClientLabelID
        {
            get { return Inner.ClientLabelID; }
            set
            {
                // An equal value ends here without any event. Changing is raised while the getter
                // still returns the old value, and Changed only after Inner holds the new one, so
                // listeners can compare the before and after states.
                if (Inner.ClientLabelID != value)
                {
                    NotifyPropertyChanging("ClientLabelID");
                    Inner.ClientLabelID = value;
                    NotifyPropertyChanged("ClientLabelID");
                }
            }
        }

        [DataMember]
        [System.Xml.Serialization.XmlIgnore]
        public virtual long LabelID
        {
            get { return Inner.LabelID; }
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
        [System.Xml.Serialization.XmlIgnore]
        public virtual long ClientID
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

        /// <summary>
        /// For byte[], the != operator compares array references, not contents. Assigning a new
        /// array with the same bytes therefore still counts as a change and raises both
        /// notifications.
        /// </summary>
        [DataMember]
        [System.Xml.Serialization.XmlIgnore]
        public virtual byte[] Timestamp
        {
            get { return Inner.Timestamp; }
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

        /// <summary>
        /// DateTime equality compares ticks only, so a value that differs only in Kind is treated
        /// as unchanged and is not written.
        /// </summary>
        [DataMember]
        [System.Xml.Serialization.XmlIgnore]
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

        /// <summary>
        /// String != compares characters, so an equal string from another instance is not written.
        /// Null and the empty string differ, so switching between them counts as a change.
        /// </summary>
        [DataMember]
        [System.Xml.Serialization.XmlIgnore]
        public virtual string CreatedBy
        {
            get { return Inner.CreatedBy; }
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

        [DataMember]
        [System.Xml.Serialization.XmlIgnore]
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

        [DataMember]
        [System.Xml.Serialization.XmlIgnore]
        public virtual string LastUpdatedBy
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

        [DataMember]
        [System.Xml.Serialization.XmlIgnore]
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

		#endregion

		#region Navigation Properties

        /// <summary>
        /// Has no DataMember, so data-contract serialization leaves the related Client out and only
        /// ClientID travels.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public virtual LANBEREX.Infrastructure.Domain.Client Client
        {
            get { return Inner.Client; }
            set
            {
                if (Inner.Client != value)
                {
                    NotifyPropertyChanging("Client");
                    Inner.Client = value;
                    // Keeps the foreign key in step with the reference: a Client whose ClientID is
                    // 42 writes 42, and null writes 0. This write happens between the two Client
                    // notifications and raises no ClientID event of its own.
                    Inner.ClientID = (value == null ? 0 : value.ClientID);
                    NotifyPropertyChanged("Client");
                }
            }
        }

        [System.Xml.Serialization.XmlIgnore]
        public virtual LANBEREX.Infrastructure.Domain.Label Label
        {
            get { return Inner.Label; }
            set
            {
                if (Inner.Label != value)
                {
                    NotifyPropertyChanging("Label");
                    Inner.Label = value;
                    // Applies the same sync to the label key: null resets LabelID to 0, otherwise
                    // value.LabelID is copied. Events are raised only under the name Label.
                    Inner.LabelID = (value == null ? 0 : value.LabelID);
                    NotifyPropertyChanged("Label");
                }
            }
        }

		#endregion

		#endregion
	}
}

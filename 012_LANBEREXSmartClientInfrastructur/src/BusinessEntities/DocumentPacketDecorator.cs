/*
 * Wraps a DocumentPacket so that its fields can be bound and edited through the Decorator base,
 * and keeps no state apart from Inner. Each setter raises a changing notice, writes the new value
 * to Inner, then raises a changed notice, and it skips all three steps when the value compares
 * equal. The Client and Matter setters also copy the referenced object's ID into the packet's
 * ClientID or MatterID. The PaperDocuments setter swaps the whole collection, and only that swap
 * is reported here; items added to or removed from the set are not.
 */
#region

using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;

using LANBEREX.Infrastructure.Domain;

using Microsoft.Practices.CompositeUI;

#endregion

namespace LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities
{
    /// <summary>
    /// Only members marked DataMember take part in data-contract serialization. That covers the
    /// scalar properties, but not Client, Matter or PaperDocuments, which are marked XmlIgnore and
    /// nothing else.
    /// </summary>
    [DataContract]
    public class DocumentPacketDecorator : Decorator<DocumentPacket>
    {
        #region Constructors

        /// <summary>
        /// Every property below reads and writes through the DocumentPacket given here, and nothing
        /// is copied out of it. A change made directly on the packet is visible at once through
        /// this wrapper, but it raises no notice.
        /// </summary>
        public DocumentPacketDecorator(DocumentPacket inner)
            : base(inner)
        { }

        #endregion

        #region Properties

        [DataMember, XmlIgnore]
        public virtual long PacketID
        {
            get { return Inner.PacketID; }
            set
            {
                // Value comparison on long: writing the same PacketID again raises nothing and
                // leaves Inner untouched.
                if (Inner.PacketID != value)
                {
                    NotifyPropertyChanging("PacketID");
                    Inner.PacketID = value;
                    NotifyPropertyChanged("PacketID");
                }
            }
        }

        [DataMember, XmlIgnore]
        public virtual string PacketNumber
        {
            get { return Inner.PacketNumber; }
            set
            {
                // String comparison looks at contents, and is ordinal and case-sensitive. Writing
                // "P-1" over "P-1" is ignored, while "p-1" over "P-1" counts as a change.
                if (Inner.PacketNumber != value)
                {
                    NotifyPropertyChanging("PacketNumber");
                    Inner.PacketNumber = value;
                    NotifyPropertyChanged("PacketNumber");
                }
            }
        }

        [DataMember, XmlIgnore]
        public virtual long? MatterID
        {
            get { return Inner.MatterID; }
            set
            {
                // Lifted comparison on long?: null against null is equal, so clearing an already
                // empty MatterID raises no notices.
                if (Inner.MatterID != value)
                {
                    NotifyPropertyChanging("MatterID");
                    Inner.MatterID = value;
                    NotifyPropertyChanged("MatterID");
                }
            }
        }

        [DataMember, XmlIgnore]
        public virtual long? ClientID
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
        public virtual Boolean IsDeleted
        {
            get { return Inner.IsDeleted; }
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

        [DataMember, XmlIgnore]
        public virtual Byte[] Timestamp
        {
            get { return Inner.Timestamp; }
            set
            {
                // This compares array references, not bytes. A new Timestamp array with identical
                // contents is still written and still raises both notices.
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
                // DateTime equality uses ticks and ignores Kind. A Utc value with the same ticks
                // as the stored Local value is treated as unchanged and is not stored.
                if (Inner.CreatedOn != value)
                {
                    NotifyPropertyChanging("CreatedOn");
                    Inner.CreatedOn = value;
                    NotifyPropertyChanged("CreatedOn");
                }
            }
        }

        [DataMember, XmlIgnore]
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

        [DataMember, XmlIgnore]
        public virtual string PacketLocation
        {
            get { return Inner.PacketLocation; }
            set
            {
                if (Inner.PacketLocation != value)
                {
                    NotifyPropertyChanging("PacketLocation");
                    Inner.PacketLocation = value;
                    NotifyPropertyChanged("PacketLocation");
                }
            }
        }

        [DataMember, XmlIgnore]
        public virtual string PacketName
        {
            get { return Inner.PacketName; }
            set
            {
                if (Inner.PacketName != value)
                {
                    NotifyPropertyChanging("PacketName");
                    Inner.PacketName = value;
                    NotifyPropertyChanged("PacketName");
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

        [DataMember, XmlIgnore]
        public virtual Guid? NumberSequenceID
        {
            get { return Inner.NumberSequenceID; }
            set
            {
                if (Inner.NumberSequenceID != value)
                {
                    NotifyPropertyChanging("NumberSequenceID");
                    Inner.NumberSequenceID = value;
                    NotifyPropertyChanged("NumberSequenceID");
                }
            }
        }

        [DataMember, XmlIgnore]
        public virtual string Notes
        {
            get { return Inner.Notes; }
            set
            {
                if (Inner.Notes != value)
                {
                    NotifyPropertyChanging("Notes");
                    Inner.Notes = value;
                    NotifyPropertyChanged("Notes");
                }
            }
        }

        #endregion

        [XmlIgnore]
        public virtual Client Client
        {
            get { return Inner.Client; }
            set
            {
                // Reference comparison: the setter runs whenever a different Client object is
                // assigned, even one with the same ClientID.
                if (!ReferenceEquals(Inner.Client, value))
                {
                    NotifyPropertyChanging("Client");
                    Inner.Client = value;
                    // This sets Inner.ClientID directly instead of going through the ClientID
                    // property above. The only notices raised are the "Client" pair. For example,
                    // assigning a Client with ClientID 42 stores 42, and assigning null stores
                    // null.
                    Inner.ClientID = value == null ? null : value.ClientID;
                    NotifyPropertyChanged("Client");
                }
            }
        }

        [XmlIgnore]
        public virtual Matter Matter
        {
            get { return Inner.Matter; }
            set
            {
                if (!ReferenceEquals(Inner.Matter, value))
                {
                    NotifyPropertyChanging("Matter");
                    Inner.Matter = value;
                    // As with ClientID, MatterID is written straight to Inner, so no "MatterID"
                    // notice is raised alongside the "Matter" ones.
                    Inner.MatterID = value == null ? null : value.MatterID;
                    NotifyPropertyChanged("Matter");
                }
            }
        }

        /// <summary>
        /// Because it has no DataMember, the collection is not serialized, and XmlIgnore keeps it
        /// out of XML serialization too.
        /// </summary>
        [XmlIgnore]
        public virtual ObservableSet<PaperDocument> PaperDocuments
        {
            get { return Inner.PaperDocuments; }
            set
            {
                // Only a different set instance triggers the notices. Adding or removing
                // PaperDocument items inside the current set goes through the set itself and does
                // not pass through this setter.
                if (!ReferenceEquals(Inner.PaperDocuments, value))
                {
                    NotifyPropertyChanging("PaperDocuments");
                    Inner.PaperDocuments = value;
                    // The changed notice follows the swap, so listeners that read PaperDocuments
                    // in response get the new set.
                    NotifyPropertyChanged("PaperDocuments");
                }
            }
        }
    }
}

/*
 * Wraps a Document so that each of its fields can be read and written through the Decorator base,
 * with Inner as the only state the wrapper touches. Every getter reads straight from Inner. Every
 * setter compares the new value with the current one and, only when they differ, calls
 * NotifyPropertyChanging, writes to Inner, then calls NotifyPropertyChanged. Writes made to the
 * Document directly, not through this wrapper, go past these notices. The Client and Matter
 * setters also write the matching ID field on Inner, so the reference and its ID stay in step.
 */
#region

using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Xml.Serialization;

using LANBEREX.Infrastructure.Domain;

using Microsoft.Practices.CompositeUI;

#endregion

namespace LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities
{
    /// <summary>
    /// Under DataContract only members marked DataMember are serialized by the data-contract
    /// serializer. The scalar properties below carry DataMember and XmlIgnore, so they go out that
    /// way but not through XmlSerializer. Client and Matter carry XmlIgnore alone and are left out
    /// of both.
    /// </summary>
    [DataContract]
    public class DocumentDecorator : Decorator<Document>
    {
        #region Constructors

        /// <summary>
        /// The wrapper declares no fields of its own. Every property reads and writes the Document
        /// passed in here, so this wrapper and any other holder of the same Document share one
        /// state.
        /// </summary>
        public DocumentDecorator(Document inner)
            : base(inner)
        { }

        #endregion

        #region Properties

        [DataMember, XmlIgnore]
        public virtual long DocumentID
        {
            get { return Inner.DocumentID; }
            set
            {
                // Comparing values stops a repeat assignment from raising notices. For example,
                // writing 7 over 7 does nothing, while writing 8 over 7 raises both notices around
                // the write.
                if (Inner.DocumentID != value)
                {
                    // The changing notice goes out while Inner still holds the old value, and the
                    // changed notice follows the write. Listeners therefore see the before state
                    // and then the after state; if the order were swapped, they would see the new
                    // value twice.
                    NotifyPropertyChanging("DocumentID");
                    Inner.DocumentID = value;
                    NotifyPropertyChanged("DocumentID");
                }
            }
        }

        [DataMember, XmlIgnore]
        public virtual Guid DocumentGuid
        {
            get { return Inner.DocumentGuid; }
            set
            {
                if (Inner.DocumentGuid != value)
                {
                    NotifyPropertyChanging("DocumentGuid");
                    Inner.DocumentGuid = value;
                    NotifyPropertyChanged("DocumentGuid");
                }
            }
        }

        [DataMember, XmlIgnore]
        public virtual long? MatterID
        {
            get { return Inner.MatterID; }
            set
            {
                // A long? uses the lifted != operator. Null over null counts as equal and raises
                // nothing, while null over 5 or 5 over null counts as a change.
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
        public virtual string DocumentName
        {
            get { return Inner.DocumentName; }
            set
            {
                // String != compares contents ordinally and case-sensitively. An equal string held
                // in a different instance is treated as unchanged, but "abc" over "ABC" raises
                // both notices.
                if (Inner.DocumentName != value)
                {
                    NotifyPropertyChanging("DocumentName");
                    Inner.DocumentName = value;
                    NotifyPropertyChanged("DocumentName");
                }
            }
        }

        [DataMember, XmlIgnore]
        public virtual string Description
        {
            get { return Inner.Description; }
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

        [DataMember, XmlIgnore]
        public virtual String DocumentType
        {
            get { return Inner.DocumentType; }
            set
            {
                if (Inner.DocumentType != value)
                {
                    NotifyPropertyChanging("DocumentType");
                    Inner.DocumentType = value;
                    NotifyPropertyChanged("DocumentType");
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
                // Byte arrays are compared by reference here. Assigning a new array with the same
                // bytes still counts as a change and raises both notices.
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
                // DateTime != compares ticks only. A value that differs from the current one in
                // Kind alone is treated as unchanged and is not written.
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
        public virtual string Location
        {
            get { return Inner.Location; }
            set
            {
                if (Inner.Location != value)
                {
                    NotifyPropertyChanging("Location");
                    Inner.Location = value;
                    NotifyPropertyChanged("Location");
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

        /// <summary>
        /// This property has no DataMember, so the reference is not serialized. Only the ClientID
        /// scalar travels, which is why the setter copies the ID across.
        /// </summary>
        [XmlIgnore]
        public virtual Client Client
        {
            get { return Inner.Client; }
            set
            {
                // The references are compared, not their contents. A different Client object that
                // carries the same ID still raises notices and rewrites ClientID.
                if (!ReferenceEquals(Inner.Client, value))
                {
                    NotifyPropertyChanging("Client");
                    Inner.Client = value;
                    // This writes Inner.ClientID directly rather than through the ClientID
                    // property, so only the "Client" notices are raised and none for "ClientID".
                    // For example, a Client whose ClientID is 42 leaves Inner.ClientID at 42, and
                    // null clears it to null.
                    Inner.ClientID = value == null ? null : value.ClientID;
                    NotifyPropertyChanged("Client");
                }
            }
        }

        /// <summary>
        /// Not serialized, like Client. Its setter pairs the reference with MatterID in the same
        /// way.
        /// </summary>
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
                    // As with ClientID above, MatterID changes without a "MatterID" notice, and a
                    // null Matter sets MatterID to null.
                    Inner.MatterID = value == null ? null : value.MatterID;
                    NotifyPropertyChanged("Matter");
                }
            }
        }
    }
}

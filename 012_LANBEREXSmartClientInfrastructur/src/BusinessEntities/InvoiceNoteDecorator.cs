/*
 * Wraps an InvoiceNote so that reads come from the wrapped object held as Inner and writes go to
 * it only when the value differs. Each write sits between a NotifyPropertyChanging call and a
 * NotifyPropertyChanged call. Scalar columns are marked for data-contract serialization and hidden
 * from XmlSerializer, while the Invoice reference is hidden from both. Unlike the invoice label
 * wrapper, the invoice key here is nullable, so detaching the invoice sets the key to null rather
 * than to zero.
 */
namespace LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities
{
    using System;
    using System.ComponentModel;
    using System.Runtime.Serialization;
    using LANBEREX.Infrastructure.Domain;
    using LANBEREX.WebService.ServiceContracts;
    using System.Diagnostics.CodeAnalysis;
    using System.ServiceModel;
    using System.Xml.Serialization;
    using System.Security;

	///<summary>
	/// The Decorator for Invoice Note.
	///</summary>
	///<remarks>
	/// Invoice Note Decorator
	/// </remarks>
	[DataContract]
    public class InvoiceNoteDecorator : Decorator<InvoiceNote>, INotifyPropertyChanging, INotifyPropertyChanged, IEditableObject
    {
		/// <summary>
        /// Initializes a new instance of the <see cref= "InvoiceNoteDecorator" /> class.
        /// </summary>
		/// <param name="inner">The invoice note.</param>
		public InvoiceNoteDecorator(InvoiceNote inner) : base (inner)
        {
                
        }

		[DataMember]
		[XmlIgnore]
        public virtual long NoteID
        {
			get
			{
				return Inner.NoteID;
			}
			set
			{
				if (Inner.NoteID != value)
                {
                    NotifyPropertyChanging("NoteID");
					Inner.NoteID = value;
                    NotifyPropertyChanged("NoteID");
                }
			}
        }

		/// <summary>
		/// The key is nullable, and null and 0 are distinct values, so moving from null to 0 counts
		/// as a change and notifies.
		/// </summary>
		[DataMember]
		[XmlIgnore]
        public virtual System.Nullable<System.Int64> InvoiceID
        {
			get
			{
				return Inner.InvoiceID;
			}
			set
			{
				// The lifted != treats two nulls as equal and treats null versus any number as
				// different, so clearing a key that is already empty raises nothing.
				if (Inner.InvoiceID != value)
                {
                    NotifyPropertyChanging("InvoiceID");
					Inner.InvoiceID = value;
                    NotifyPropertyChanged("InvoiceID");
                }
			}
        }

		[DataMember]
		[XmlIgnore]
        public virtual System.String Note
        {
			get
			{
				return Inner.Note;
			}
			set
			{
				// Strings compare by content, so assigning an equal but separate string does
				// nothing; null and the empty string are different values, so switching between
				// them notifies.
				if (Inner.Note != value)
                {
                    NotifyPropertyChanging("Note");
					Inner.Note = value;
                    NotifyPropertyChanged("Note");
                }
			}
        }

		[DataMember]
		[XmlIgnore]
        public virtual System.Byte[] Timestamp
        {
			get
			{
				return Inner.Timestamp;
			}
			set
			{
				// Byte arrays compare by reference, so a new array holding the same bytes still
				// notifies.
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
        public virtual System.DateTime CreatedOn
        {
			get
			{
				return Inner.CreatedOn;
			}
			set
			{
				// DateTime equality looks at ticks only, so a value that differs from the stored
				// one only in Kind is treated as unchanged.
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
        public virtual System.String CreatedBy
        {
			get
			{
				return Inner.CreatedBy;
			}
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
		[XmlIgnore]
        public virtual System.DateTime LastUpdatedOn
        {
			get
			{
				return Inner.LastUpdatedOn;
			}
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
        public virtual System.String LastUpdatedBy
        {
			get
			{
				return Inner.LastUpdatedBy;
			}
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
        public virtual System.Guid UniqueID
        {
			get
			{
				return Inner.UniqueID;
			}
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
		/// Carries no DataMember, so data-contract serialization of the wrapper leaves this
		/// reference out and keeps only InvoiceID.
		/// </summary>
		[XmlIgnore]
        public virtual Invoice Invoice
        {
            get
            {
                return Inner.Invoice;
            }
            set
            {
				if (Inner.Invoice != value)
                {
                    NotifyPropertyChanging("Invoice");
					Inner.Invoice = value;
					// Written straight to Inner, so InvoiceID gets no notification of its own.
					// Null gives a null key, and an Invoice whose InvoiceID is 7 gives 7; the key
					// is copied once, at assignment.
					Inner.InvoiceID =value == null ? null : value.InvoiceID;
                    NotifyPropertyChanged("Invoice");
                }
            }
        }
    }
}

/*
 * Wraps an InvoiceLabel so that each property read comes from the wrapped object held as Inner,
 * and each write goes to Inner only when the value differs. Each write sits between a
 * NotifyPropertyChanging call and a NotifyPropertyChanged call. The scalar columns are marked for
 * data-contract serialization and hidden from XmlSerializer, while the Invoice and Label
 * references are hidden from both. Setting either reference also overwrites the matching key on
 * Inner.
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
	/// The Decorator for Invoice Label.
	///</summary>
	///<remarks>
	/// Invoice Label Decorator
	/// </remarks>
	[DataContract]
    public class InvoiceLabelDecorator : Decorator<InvoiceLabel>, INotifyPropertyChanging, INotifyPropertyChanged, IEditableObject
    {
		/// <summary>
        /// Initializes a new instance of the <see cref= "InvoiceLabelDecorator" /> class.
        /// </summary>
		/// <param name="inner">The invoice label.</param>
		public InvoiceLabelDecorator(InvoiceLabel inner) : base (inner)
        {
                
        }

		/// <summary>
		/// Marked DataMember so the data-contract serializer writes it, and XmlIgnore so
		/// XmlSerializer skips it; every scalar property below repeats this pair.
		/// </summary>
		[DataMember]
		[XmlIgnore]
        public virtual long InvoiceLabelID
        {
			get
			{
				return Inner.InvoiceLabelID;
			}
			set
			{
				// Equal values leave Inner untouched and make neither notification call; setting 5
				// over 5 does nothing, while setting 5 over 6 runs both calls.
				if (Inner.InvoiceLabelID != value)
                {
                    // The changing call runs while Inner still holds the old value and the changed
                    // call runs after the write, so whatever each call triggers sees the old and
                    // then the new state.
                    NotifyPropertyChanging("InvoiceLabelID");
					Inner.InvoiceLabelID = value;
                    NotifyPropertyChanged("InvoiceLabelID");
                }
			}
        }

		[DataMember]
		[XmlIgnore]
        public virtual long LabelID
        {
			get
			{
				return Inner.LabelID;
			}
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
        public virtual long InvoiceID
        {
			get
			{
				return Inner.InvoiceID;
			}
			set
			{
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
        public virtual System.Byte[] Timestamp
        {
			get
			{
				return Inner.Timestamp;
			}
			set
			{
				// Byte arrays compare by reference here, so a new array with identical bytes still
				// counts as a change and notifies, while editing the stored array in place never
				// reaches this setter.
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
				// DateTime equality compares ticks only, so a value that differs from the stored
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
		/// Without DataMember this reference is left out of data-contract serialization, and the
		/// link is carried by InvoiceID instead.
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
					// Copies the key onto Inner directly rather than through the InvoiceID
					// property, so only the Invoice notification is raised. Assigning null stores
					// 0, and an Invoice whose InvoiceID is 42 stores 42. The key is copied once,
					// so a later change to that Invoice's ID does not show up here.
					Inner.InvoiceID =value == null ? 0 : value.InvoiceID;
                    NotifyPropertyChanged("Invoice");
                }
            }
        }

		[XmlIgnore]
        public virtual Label Label
        {
            get
            {
                return Inner.Label;
            }
            set
            {
				if (Inner.Label != value)
                {
                    NotifyPropertyChanging("Label");
					Inner.Label = value;
					// Same key sync as for Invoice: null sets LabelID to 0, and any other label
					// sets it to the label's own LabelID, with no separate LabelID notification.
					Inner.LabelID =value == null ? 0 : value.LabelID;
                    NotifyPropertyChanged("Label");
                }
            }
        }
    }
}

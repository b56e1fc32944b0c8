/*
 * Holds a credit note against an invoice: InvoiceID, an InvoiceNumber string stored beside it, a
 * Description, an Amount and audit fields. The Invoice navigation property is not a [DataMember],
 * so after data contract deserialization only InvoiceID and InvoiceNumber identify the invoice.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;
using SelbeRa.BusinessCore.Resources;

namespace LANBEREX.Infrastructure.Domain
{
    [DataContract]
	public class CreditNote : EntityBase{

		public CreditNote()
        {
            Initialise();
		}

		#region OnDeserializing

		[OnDeserializing]
		private  void OnDeserializing(StreamingContext sc) {
			Initialise();
		}

		#endregion

		private void Initialise()
        {
		}

		#region POCO Support
		#region CreditNoteID

		[DataMember]
		public long CreditNoteID {
			get; set;
		}
		#endregion
		#region InvoiceID

		/// <summary>
		/// Non-nullable, so every credit note refers to an invoice; InvoiceNumber is stored as
		/// separate text and is not read from Invoice.
		/// </summary>
		[DataMember]
		public long InvoiceID {
			get; set;
		}
		#endregion
		#region InvoiceNumber

		[DataMember]
		public string InvoiceNumber {
			get; set;
		}
		#endregion
		#region Timestamp

		[DataMember]
		public byte[] Timestamp {
			get; set;
		}
		#endregion
		#region CreatedOn

		[DataMember]
		public DateTime CreatedOn {
			get; set;
		}
		#endregion
		#region CreatedBy

		[DataMember]
		public string CreatedBy {
			get; set;
		}
		#endregion
		#region LastUpdatedOn

		[DataMember]
		public DateTime LastUpdatedOn {
			get; set;
		}
		#endregion
		#region LastUpdatedBy

		[DataMember]
		public string LastUpdatedBy {
			get; set;
		}
		#endregion
		#region UniqueID

		[DataMember]
		public Guid UniqueID {
			get; set;
		}
		#endregion
		#region Description

		[DataMember]
		public string Description {
			get; set;
		}
		#endregion
		#region Amount

		/// <summary>
		/// This class puts no sign or range rule on Amount.
		/// </summary>
		[DataMember]
		public decimal Amount {
			get; set;
		}
		#endregion

		public virtual Invoice Invoice {
			get; set;
		}

		#endregion

	}

}

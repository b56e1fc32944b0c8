/*
 * Data contract for a link record that joins one DepositSlip to one Payment by their IDs, with
 * audit fields and a Guid. Initialise is empty, so construction and deserialization leave every
 * member at its default.
 */
using System;
using System.Runtime.Serialization;

namespace LANBEREX.Infrastructure.Domain
{




	[DataContract]
	public class DepositSlipPayment : EntityBase
	{
		public DepositSlipPayment()
		{
			Initialise();
		}


		[OnDeserializing]
		private void OnDeserializing(StreamingContext sc)
		{
			Initialise();
		}


		private void Initialise()
		{

		}


		[DataMember]
		public long DepositSlipPaymentID { get; set; }


		[DataMember]
		public long DepositSlipID { get; set; }


		[DataMember]
		public long PaymentID { get; set; }
		[DataMember]
		public byte[] Timestamp { get; set; }
		[DataMember]
		public DateTime CreatedOn { get; set; }
		[DataMember]
		public string CreatedBy { get; set; }
		[DataMember]
		public DateTime LastUpdatedOn { get; set; }
		[DataMember]
		public string LastUpdatedBy { get; set; }

		[DataMember]
		public Guid UniqueID { get; set; }
		/// <summary>
		/// The DepositSlip and Payment references have no DataMember attribute, so only the
		/// DepositSlipID and PaymentID keys survive serialization.
		/// </summary>
		public virtual DepositSlip DepositSlip { get; set; }
		public virtual Payment Payment { get; set; }
	}
}

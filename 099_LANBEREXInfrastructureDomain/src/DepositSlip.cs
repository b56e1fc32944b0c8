/*
 * Data contract for a deposit slip that holds the account, deposit number, memo, date, linked
 * transaction ID and audit fields, plus a set of DepositSlipPayment links. Both the constructor
 * and the OnDeserializing hook run Initialise, so a slip's payment set starts out empty rather
 * than null.
 */
using System;
using System.Runtime.Serialization;

namespace LANBEREX.Infrastructure.Domain
{




	[DataContract]
	public class DepositSlip : EntityBase
	{
		public DepositSlip()
		{
			Initialise();
		}


		/// <summary>
		/// DataContractSerializer creates objects without running their constructors, so this hook
		/// gives a deserialized slip its empty payment set before its members are read.
		/// </summary>
		[OnDeserializing]
		private void OnDeserializing(StreamingContext sc)
		{
			Initialise();
		}


		private void Initialise()
		{
			DepositSlipPayments = new ObservableSet<DepositSlipPayment>();
		}


		[DataMember]
		public long DepositSlipID { get; set; }


		[DataMember]
		public long AccountID { get; set; }


		[DataMember]
		public string DepositNumber { get; set; }


		[DataMember]
		public string Memo { get; set; }


		[DataMember]
		public DateTime DepositDate { get; set; }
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
		public long TransactionID { get; set; }

		[DataMember]
		public Guid UniqueID { get; set; }
		public virtual Account Account { get; set; }
		[DataMember]
		public virtual ObservableSet<DepositSlipPayment> DepositSlipPayments { get; set; }
		public virtual Transaction Transaction { get; set; }
	}
}

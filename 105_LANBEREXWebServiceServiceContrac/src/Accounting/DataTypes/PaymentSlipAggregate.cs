/*
 * Groups a payment slip with its account and the payment aggregates it contains. The Payments
 * array can be null or empty.
 */
using System.Runtime.Serialization;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.WebService.ServiceContracts.DataTypes;

namespace LANBEREX.WebService.ServiceContracts.Accounting.DataTypes
{
	[ DataContract]
	public class PaymentSlipAggregate
	{
		[DataMember]
		public PaymentSlip PaymentSlip { get; set; }

		[DataMember]
		public Account Account { get; set; }

		[DataMember]
		public PaymentAggregate[] Payments { get; set; }
	}
}

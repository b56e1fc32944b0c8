/*
 * Holds the options for producing a prototype invoice: an optional billing period and two flags.
 */
using System;
using System.Runtime.Serialization;

namespace LANBEREX.WebService.ServiceContracts.Accounting.DataTypes
{
	/// <summary>
	/// This explicit XML namespace replaces the default one derived from the CLR namespace. Clients
	/// must therefore use it for this type, unlike the other contracts in this folder that rely on
	/// the default.
	/// </summary>
	[DataContract(Namespace="http://schema.vendor.example/legal/datacontracts/")]
	public class PrototypeInvoiceCriteria
	{
		[DataMember]
		public DateTime? BillingPeriodStart { get; set; }

		[DataMember]
		public DateTime? BillingPeriodEnd { get; set; }

		[DataMember]
		public bool CreateBlankInvoice { get; set; }

		[DataMember]
		public bool CreateDisbursementOnlyInvoice { get; set; }
	}
}

/*
 * Data-contract-serializable settings holding the pay disbursement view's saved layout as raw
 * bytes.
 */
using LANBEREX.Infrastructure.Interface.Configuration;
using System.Runtime.Serialization;

namespace LANBEREX.SmartClient.Accounting.Views
{
	[DataContractAttribute]
	internal class PayDisbursementViewConfig : BaseConfig
	{
		public PayDisbursementViewConfig()
		{
		}

		/// <summary>
		/// Stays null until a layout is assigned.
		/// </summary>
		[DataMember]
		public byte[] PayDisbursementViewLayout { get; set; }
	}
}

using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.Infrastructure.Domain;
using System.Runtime.Serialization;

namespace LANBEREX.Accounting.Interface.AccountingEvents
{

    /* Usage Guide:

        1.  Write off sale

        [Create Sale]    //creates as and ar
        [Write off sale] //this event
    */

	public class WriteOffSalesEvent : AccountingEvent<WriteOffSalesEventData>
	{
		/// <summary>
		/// Runs after a sale, which creates both entries that this event then writes off.
		/// </summary>
		public WriteOffSalesEvent() : base(AccountingEventType.WriteOffSale)
		{ }
	}

	[DataContract]
	public class WriteOffSalesEventData
	{
		/// <summary>
		/// Invoice whose unpaid balance is reduced.
		/// </summary>
		[DataMember]
		public long InvoiceID { get; set; }

        /// <summary>
        /// This is the amount of the unpaid balance to be written off.
        /// Always to be handled as positive/debit
        /// </summary>
		[DataMember]
		public decimal Amount { get; set; }
	}
}

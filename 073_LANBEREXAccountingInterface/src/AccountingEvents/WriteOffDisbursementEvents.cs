using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.Infrastructure.Domain;
using System.Runtime.Serialization;

namespace LANBEREX.Accounting.Interface.AccountingEvents
{

    /* Usage Guide:

        1. Write off a disbursement

        [Add Disbursement Task]                         //creates ad
        [Finalise Invoice containing Disbursement Item] //issues ad
        [Post Receipt against Ad]                       //creates ar
        [Write off Disbursement]                        //this event
    */

	public class WriteOffDisbursementEvent : AccountingEvent<WriteOffDisbursementEventData>
	{
		/// <summary>
		/// Runs only as the last step, once a receipt exists against the issued disbursement.
		/// </summary>
		public WriteOffDisbursementEvent()
			: base(AccountingEventType.WriteOffDisbursement)
		{}
	}

	/// <summary>
	/// Identifies by ID the disbursement whose remaining balance is written off.
	/// </summary>
	[DataContract]
	public class WriteOffDisbursementEventData
	{
		[DataMember]
		public long DisbursementID { get; set; }
	}
}

/*
 * Returns the outcome of saving a disbursement: the ID of the disbursement that was saved, plus a
 * list of rows for any new disbursements, each linked to a ledger entry.
 */
using System.Collections.Generic;
using LANBEREX.Infrastructure.Domain;
using System.Runtime.Serialization;

namespace LANBEREX.WebService.ServiceContracts.Accounting.DataTypes
{
	[DataContract]
	public class SaveDisbursementResult
	{
		[DataMember]
		public long DisbursementID { get; set; }

        /// <summary>
        /// Each row pairs a disbursement ID with a ledger entry ID. The list can be null or empty.
        /// </summary>
        [DataMember]
		public IList<SaveDisbursementResultRow> NewDisbursements { get; set; }
	}

    [DataContract]
    public class SaveDisbursementResultRow
    {
        [DataMember]
        public long DisbursementID { get; set; }

        [DataMember]
        public long LedgerEntryID { get; set; }
    }
}

/*
 * Collects the filters for a journal search: explicit journal IDs, an account and a linked
 * journal. The journal type comes both as a single enum and as an array of raw Int16 codes, and a
 * flag sits alongside.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using LANBEREX.Accounting.Interface.Constants;

namespace LANBEREX.WebService.ServiceContracts.Accounting.DataTypes
{
	[DataContract]
	public class JournalSearchCriteria
	{
		[DataMember]
		public IList<Int64> JournalIDs { get; set; }

		[DataMember]
		public JournalType? JournalType { get; set; }

		[DataMember]
		public Int16[] JournalTypes { get; set; }

		[DataMember]
		public Int64? AccountID { get; set; }

		[DataMember]
		public Int64? LinkedJournal { get; set; }

		[DataMember]
		public Boolean AllowCMAAccounts { get; set; }
	}
}

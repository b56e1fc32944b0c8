/*
 * Pairs one accounting event with the IDs of records that relate to it, held as lists of
 * transaction, ledger entry and secondary event IDs.
 */
using System;
using System.Runtime.Serialization;
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.Accounting.Interface.DataTypes;
using LANBEREX.Infrastructure.Domain;
using System.Collections.Generic;

namespace LANBEREX.WebService.ServiceContracts.Accounting.DataTypes
{
	[DataContract]
	public class AccountingEventAggregate
	{
		[DataMember]
		public AccountingEvent AccountingEvent { get; set; }

		/// <summary>
		/// All transactions created by this
		/// </summary>
		[DataMember]
		public IList<Int64> TransactionIDs { get; set; }

        /// <summary>
        /// Ledgers created by this
        /// </summary>
        [DataMember]
        public IList<Int64> LedgerEntryIDs { get; set; }

        /// <summary>
        /// Holds plain IDs only, with no event objects, and stays null unless it is set.
        /// </summary>
        [DataMember]
		public IList<Int64> SecondaryEventIDs { get; set; }
	}
}

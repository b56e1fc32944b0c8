/*
 * Ties an accounting matter, a ledger and an account together in one record, with a LedgerStatus
 * code, an AccountType string and audit fields. All three IDs are non-nullable, so each record
 * names one of each. The Account, AccountingMatter and Ledger navigation properties have no
 * [DataMember] and stay null after data contract deserialization, because Initialise does not set
 * them.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;
using SelbeRa.BusinessCore.Resources;

namespace LANBEREX.Infrastructure.Domain
{
    [DataContract]
	public class ControlledMoneyLedger : EntityBase{

		public ControlledMoneyLedger()
        {
            Initialise();
		}

		#region OnDeserializing

		[OnDeserializing]
		private  void OnDeserializing(StreamingContext sc) {
			Initialise();
		}

		#endregion

		private void Initialise()
        {
		}

		#region POCO Support
		#region ControlledMoneyLedgerID

		[DataMember]
		public long ControlledMoneyLedgerID {
			get; set;
		}
		#endregion
		#region AccountingMatterID

		[DataMember]
		public long AccountingMatterID {
			get; set;
		}
		#endregion
		#region LedgerID

		[DataMember]
		public long LedgerID {
			get; set;
		}
		#endregion
		#region Timestamp

		[DataMember]
		public byte[] Timestamp {
			get; set;
		}
		#endregion
		#region CreatedOn

		[DataMember]
		public DateTime CreatedOn {
			get; set;
		}
		#endregion
		#region CreatedBy

		[DataMember]
		public string CreatedBy {
			get; set;
		}
		#endregion
		#region LastUpdatedOn

		[DataMember]
		public DateTime LastUpdatedOn {
			get; set;
		}
		#endregion
		#region LastUpdatedBy

		[DataMember]
		public string LastUpdatedBy {
			get; set;
		}
		#endregion
		#region LedgerStatus

		/// <summary>
		/// LedgerStatus is a raw short; its values are not defined in this class.
		/// </summary>
		[DataMember]
		public short LedgerStatus {
			get; set;
		}
		#endregion
		#region AccountID

		[DataMember]
		public long AccountID {
			get; set;
		}
		#endregion
		#region AccountType

		/// <summary>
		/// AccountType is stored as text next to AccountID and is not derived from the Account
		/// navigation property.
		/// </summary>
		[DataMember]
		public string AccountType {
			get; set;
		}
		#endregion
		#region UniqueID

		[DataMember]
		public Guid UniqueID {
			get; set;
		}
		#endregion

		public virtual Account Account {
			get; set;
		}

		public virtual AccountingMatter AccountingMatter {
			get; set;
		}

		public virtual Ledger Ledger {
			get; set;
		}
		#endregion

	}

}

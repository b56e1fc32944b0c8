/*
 * Holds a cost centre with a name, description, an optional ACLGuid, an IsDeleted flag and audit
 * fields, plus five sets of related clients, accounting matters, disbursements, employees and
 * journal entries. All five sets are [DataMember]s, so they are serialized with the object.
 * Initialise runs from the constructor and before deserialization, so every set starts non-null
 * whether the object was built in code or read in.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;
using SelbeRa.BusinessCore.Resources;

namespace LANBEREX.Infrastructure.Domain
{
    [DataContract]
	public class CostCentre : EntityBase{

		public CostCentre()
        {
            Initialise();
		}

		#region OnDeserializing

		[OnDeserializing]
		private  void OnDeserializing(StreamingContext sc) {
			Initialise();
		}

		#endregion

		/// <summary>
		/// Because this runs on both paths, a payload that omits a set still leaves an empty set in
		/// place instead of null.
		/// </summary>
		private void Initialise()
        {
            // Initialise creates these five sets.
            Clients = new ObservableSet<Client>();
            AccountingMatters = new ObservableSet<AccountingMatter>();
            Disbursements = new ObservableSet<Disbursement>();
            Employees = new ObservableSet<Employee>();
            JournalEntries = new ObservableSet<JournalEntry>();
		}

		#region POCO Support
		#region CostCenterID

		[DataMember]
		public long CostCenterID {
			get; set;
		}
		#endregion
		#region Name

		[DataMember]
		public string Name {
			get; set;
		}
		#endregion
		#region Description

		[DataMember]
		public string Description {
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
		#region Timestamp

		[DataMember]
		public byte[] Timestamp {
			get; set;
		}
		#endregion
		#region ACLGuid

		/// <summary>
		/// Nullable, so null means no ACLGuid is assigned.
		/// </summary>
		[DataMember]
		public Guid? ACLGuid {
			get; set;
		}
		#endregion
		#region IsDeleted

		/// <summary>
		/// Nothing in this class acts on IsDeleted; it is only a stored flag.
		/// </summary>
		[DataMember]
		public bool IsDeleted {
			get; set;
		}
		#endregion
		#region UniqueID

		[DataMember]
		public Guid UniqueID {
			get; set;
		}
		#endregion

		[DataMember]
		public virtual ObservableSet<Client> Clients {
			get; set;
		}

		[DataMember]
		public virtual ObservableSet<AccountingMatter> AccountingMatters {
			get; set;
		}

		[DataMember]
		public virtual ObservableSet<Disbursement> Disbursements {
			get; set;
		}

		[DataMember]
		public virtual ObservableSet<Employee> Employees {
			get; set;
		}

		[DataMember]
		public virtual ObservableSet<JournalEntry> JournalEntries {
			get; set;
		}
		#endregion

	}

}

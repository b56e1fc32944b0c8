/*
 * Holds a debtor plan: a named set of stages that can be enabled or disabled, with IsDeleted and
 * InterestApplicable flags and audit fields. DebtorPlanStages is a [DataMember] and is serialized
 * with the plan, but Invoices, Clients and AccountingMatters are not, so data contract
 * serialization drops them. Initialise runs on construction and before deserialization, so all
 * four sets are non-null either way.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;
using SelbeRa.BusinessCore.Resources;

namespace LANBEREX.Infrastructure.Domain
{
    [DataContract]
	public class DebtorPlan : EntityBase{

		public DebtorPlan()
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
		/// After deserialization, Invoices, Clients and AccountingMatters keep the empty sets made
		/// here, because the serializer never writes them.
		/// </summary>
		private void Initialise()
        {
            // DebtorPlanStages, Invoices, Clients and AccountingMatters are created here.
            DebtorPlanStages = new ObservableSet<DebtorPlanStage>();
            Invoices = new ObservableSet<Invoice>();
            Clients = new ObservableSet<Client>();
            AccountingMatters = new ObservableSet<AccountingMatter>();
		}

		#region POCO Support
		#region DebtorPlanID

		[DataMember]
		public long DebtorPlanID {
			get; set;
		}
		#endregion
		#region Enabled

		/// <summary>
		/// Enabled and IsDeleted are independent flags; nothing here clears Enabled when IsDeleted
		/// is set.
		/// </summary>
		[DataMember]
		public bool Enabled {
			get; set;
		}
		#endregion
		#region PlanName

		[DataMember]
		public string PlanName {
			get; set;
		}
		#endregion
		#region IsDeleted

		[DataMember]
		public bool IsDeleted {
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
		#region UniqueID

		[DataMember]
		public Guid UniqueID {
			get; set;
		}
		#endregion
        #region InterestApplicable

		[DataMember]
		public bool InterestApplicable {
			get; set;
		}

		/// <summary>
		/// Each DebtorPlanStage also has its own DebtorPlanID and DebtorPlan back-reference, and
		/// nothing in this class assigns them.
		/// </summary>
		[DataMember]
		public virtual ObservableSet<DebtorPlanStage> DebtorPlanStages {
			get; set;
		}
		#endregion

		#region Relationship Properties

		public virtual ObservableSet<Invoice> Invoices {
			get; set;
		}

		public virtual ObservableSet<Client> Clients {
			get; set;
		}

		public virtual ObservableSet<AccountingMatter> AccountingMatters {
			get; set;
		}
		#endregion
		#endregion

	}

}

/*
 * Holds one stage of a debtor plan: a StageName, an OverdueDays count, a TemplateID string, a
 * GenerateNotice flag and a BasedOnSentDate flag, with audit fields. The DebtorPlan back-reference
 * is not a [DataMember], so a deserialized stage keeps only DebtorPlanID.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;
using SelbeRa.BusinessCore.Resources;

namespace LANBEREX.Infrastructure.Domain
{
    [DataContract]
	public class DebtorPlanStage : EntityBase{

		public DebtorPlanStage()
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
		#region DebtorPlanStageID

		[DataMember]
		public long DebtorPlanStageID {
			get; set;
		}
		#endregion
		#region DebtorPlanID

		[DataMember]
		public long DebtorPlanID {
			get; set;
		}
		#endregion
		#region StageName

		[DataMember]
		public string StageName {
			get; set;
		}
		#endregion
		#region OverdueDays

		/// <summary>
		/// An int with no range check here, so zero or negative day counts are accepted.
		/// </summary>
		[DataMember]
		public int OverdueDays {
			get; set;
		}
		#endregion
		#region TemplateID

		/// <summary>
		/// TemplateID is a string, not a numeric key, and this class only stores it.
		/// </summary>
		[DataMember]
		public string TemplateID {
			get; set;
		}
		#endregion
		#region GenerateNotice

		[DataMember]
		public bool GenerateNotice {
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
		#region BasedOnSentDate

		/// <summary>
		/// BasedOnSentDate is a separate flag; this class does not use it or OverdueDays to work
		/// out any date.
		/// </summary>
		[DataMember]
		public bool BasedOnSentDate {
			get; set;
		}
		#endregion

		#region Relationship Properties

		public virtual DebtorPlan DebtorPlan {
			get; set;
		}
		#endregion
		#endregion

	}

}

/*
 * Joins a matter to a budget through MatterID and BudgetID, with audit columns and a UniqueID. The
 * referenced AccountBudget and Matter objects are not data members, so they are not serialized.
 * Initialise is empty, so both construction paths leave every member at its default.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using System.Linq.Expressions;

namespace LANBEREX.Infrastructure.Domain
{
	[DataContract]
	public class MatterBudget : EntityBase
	{
		public MatterBudget()
		{
			Initialise();
		}

		[OnDeserializing]
		private void OnDeserializing(StreamingContext sc)
		{
			Initialise();
		}

		private void Initialise()
		{
		}

		[DataMember]
		public long MatterBudgetID { get; set; }

		[DataMember]
		public long MatterID { get; set; }

		[DataMember]
		public long BudgetID { get; set; }

		[DataMember]
		public byte[] Timestamp { get; set; }

		[DataMember]
		public DateTime CreatedOn { get; set; }

		[DataMember]
		public string CreatedBy { get; set; }

		[DataMember]
		public DateTime LastUpdatedOn { get; set; }

		[DataMember]
		public string LastUpdatedBy { get; set; }

		[DataMember]
		public Guid UniqueID { get; set; }

		public virtual AccountBudget AccountBudget { get; set; }

		public virtual Matter Matter { get; set; }
	}
}

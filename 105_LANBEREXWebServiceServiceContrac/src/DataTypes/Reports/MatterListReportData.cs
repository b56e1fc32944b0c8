/*
 * Shapes the matter list report as an array of matter rows plus the criteria that produced them.
 * Each row gives a matter's client, category, billing contact and address, division, instruction
 * date, status and comments, with responsible and acting people and their initials, mostly as
 * strings. The criteria extend the shared matter search type with extra text filters, a period and
 * a grouping.
 */
using System;
using System.Runtime.Serialization;

namespace LANBEREX.WebService.ServiceContracts.DataTypes.Reports
{
	/// <summary>
	/// Report for data on open/closed matters
	/// </summary>
	[DataContract]
	public class MatterListReportData
	{
        /// <summary>
        /// Each matter details
        /// </summary>
        [DataMember]
		public MatterListReportRow[] Matters { get; set; }

		[DataMember]
		public MatterListReportCriteria Criteria { get; set; }

		public MatterListReportData() { }
	}

	[DataContract]
	public class MatterListReportRow
	{
		[DataMember]
		public Int64 MatterID { get; set;  }

		[DataMember]
		public Int64 ClientID { get; set;  }

		[DataMember]
		public String MatterNumber { get; set;  }

		[DataMember]
		public String ClientName { get; set;  }

		[DataMember]
		public String MatterDetails { get; set; }

		[DataMember]
		public String MatterCategory { get; set; }

		[DataMember]
		public String BillingContact { get; set;  }

		[DataMember]
		public String BillingAddress { get; set;  }

		[DataMember]
		public String DivisionName { get; set;  }

		[DataMember]
		public DateTime? InstructionDate { get; set; }

		[DataMember]
		public String MatterStatus { get; set;  }

		[DataMember]
		public String Comments { get; set;  }

		[DataMember]
		public String ResponsiblePerson { get; set;  }

		[DataMember]
		public String ResponsiblePersonInitials { get; set;  }

		[DataMember]
		public String ActingPerson { get; set; }

		[DataMember]
		public String ActingPersonInitials { get; set; }

		public MatterListReportRow() { }
	}

	/// <summary>
	/// Adds to the inherited matter search fields. DivisionName and the three employee fields are
	/// names held as strings, not IDs, and the display statuses and categories each arrive as one
	/// string.
	/// </summary>
	[DataContract]
	public class MatterListReportCriteria : LANBEREX.BusinessCore.Interface.DataTypes.MatterSearchCriteria
	{
		[DataMember]
		public Boolean IncludeMatterComments { get; set; }

		[DataMember]
		public String DivisionName { get; set; }

		[DataMember]
		public String ResponsibleEmployee { get; set; }

		[DataMember]
		public String ActingEmployee { get; set; }

		[DataMember]
		public String AssistingEmployee { get; set; }

		[DataMember]
		public String MatterDisplayStatuses { get; set; } 

		[DataMember]
		public String MatterDisplayCategories { get; set; } 

		/// <summary>
		/// PeriodStart and PeriodEnd are both nullable, so either one may be null independently of
		/// the other.
		/// </summary>
		[DataMember]
		public DateTime? PeriodStart { get; set; }

		[DataMember]
		public DateTime? PeriodEnd { get; set; }

		[DataMember]
		public MatterListReportGrouping Grouping { get; set; }
	}

	/// <summary>
	/// An empty subclass of the infrastructure EnumInfo type that adds only a parameterless
	/// constructor and has no DataContract mark.
	/// </summary>
	public class MatterListReportGroupingInfo : LANBEREX.Infrastructure.Interface.EnumInfo
	{
		public MatterListReportGroupingInfo()
		{
		}
	}
}

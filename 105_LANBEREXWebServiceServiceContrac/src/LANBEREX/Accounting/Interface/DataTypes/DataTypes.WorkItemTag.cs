/*
 * Data contracts for filtering work item tags, and for returning a tag together with its employee
 * and an active flag.
 */
using System;
using System.Data.Entity;
using System.Runtime.Serialization;
using LANBEREX.Infrastructure.Domain;

namespace LANBEREX.Accounting.Interface.DataTypes
{
	[DataContract]
	public class WorkItemTagCriteria
	{
		[DataMember]
		public long WorkItemTagID { get; set; }

		/// <summary>
		/// Nullable, so besides true and false the value can be left absent.
		/// </summary>
		[DataMember]
		public Nullable<bool> IsAvailable { get; set; }

        [DataMember]
        public Nullable<bool> IsActive { get; set; }

        [DataMember]
        public long EmployeeID { get; set; }
	}

	[DataContract]
	public class WorkItemTagAggregate
	{
        [DataMember]
		public WorkItemTag WorkItemTag { get; set; }

        [DataMember]
        public Employee Employee { get; set; }

		[DataMember]
		public bool IsActive { get; set; }
	}
}

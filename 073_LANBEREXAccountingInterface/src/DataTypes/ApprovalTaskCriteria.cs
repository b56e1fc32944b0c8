/*
 * Filters approval tasks by task and job IDs, by requested, decided and assigned periods, and by a
 * required-before date. It also filters by approver, requesters, assignees, group, role, statuses,
 * subjects and approval group SIDs. Every filter is nullable, an array or a list, except the three
 * booleans and CurrentUserID.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.Infrastructure.Library.DataTypes;

namespace LANBEREX.Accounting.Interface.DataTypes
{
	[DataContract]
	public class ApprovalTaskCriteria
	{
		[DataMember]
		public bool ShowAllTasks { get; set; }

		[DataMember]
		public bool ShowDecided { get; set; }

		[DataMember]
		public IList<long> ApprovalTaskIDs { get; set; }

		/// <summary>
		/// RequestedPeriod is a range over nullable dates, unlike the decided and assigned periods,
		/// whose ranges use plain dates.
		/// </summary>
		[DataMember]
		public Range<DateTime?>? RequestedPeriod { get; set; }

		[DataMember]
		public Range<DateTime>? DecidedPeriod { get; set; }

		[DataMember]
		public Range<DateTime>? AssignedPeriod { get; set; }

		[DataMember]
		public DateTime? RequiredBefore { get; set; }

		[DataMember]
		public long? ApproverID { get; set; }

		[DataMember]
		public long[] RequesterIDs { get; set; }

		[DataMember]
		public long[] AssigneeIDs { get; set; }

		[DataMember]
		public long? AssigneeGroupID { get; set; }

		[DataMember]
		public long? AssigneeRoleID { get; set; }

		[DataMember]
		public IList<ApprovalStatus> ApprovalStatuses { get; set; }

		[DataMember]
		public long? ApprovalJobID { get; set; }

		[DataMember]
		public string[] SubjectType { get; set; }

		[DataMember]
		public long? SubjectID { get; set; }

		[DataMember]
		public long[] SubjectIDs { get; set; }

		[DataMember]
		public bool CanApprove { get; set; }

		[DataMember]
		public long CurrentUserID { get; set; }

		[DataMember]
		public IList<Guid> ApprovalGroupSIDs { get; set; }
	}
}

/*
 * Selects approval jobs either by job ID or by subject ID and subject type. Each constructor sets
 * only its own members and leaves the others null. The private setters stop callers from changing
 * them after construction.
 */
using System.Runtime.Serialization;

namespace LANBEREX.Accounting.Interface.DataTypes
{
	[DataContract]
	public class ApprovalJobCriteria
	{		
		public ApprovalJobCriteria(long? approvalJobID)
		{
			ApprovalJobID = approvalJobID;
		}

		public ApprovalJobCriteria(long? subjectID, string subjectType)
		{
			SubjectID = subjectID;
			SubjectType = subjectType;
		}

		[DataMember]
		public long? ApprovalJobID { get; private set; }

		[DataMember]
		public long? SubjectID { get; private set; }

		[DataMember]
		public string SubjectType { get; private set; }
	}
}

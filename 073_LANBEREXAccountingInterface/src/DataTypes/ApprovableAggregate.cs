/*
 * Binds an approvable item to the ID of its subject. The only constructor sets both members, and
 * there is no parameterless constructor.
 */
using System.Runtime.Serialization;
using LANBEREX.Infrastructure.Domain.DataTypes;

namespace LANBEREX.Accounting.Interface.DataTypes
{
	[DataContract]
	public class ApprovableAggregate
	{
		public ApprovableAggregate(long subjectID, IApprovable approvable)
		{
			SubjectID = subjectID;
			Approvable = approvable;
		}

		[DataMember]
		public long SubjectID { get; set; }

		[DataMember]
		public IApprovable Approvable { get; set; }
	}
}

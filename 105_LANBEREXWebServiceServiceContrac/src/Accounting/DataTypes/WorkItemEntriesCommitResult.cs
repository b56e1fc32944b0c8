using System.Runtime.Serialization;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Accounting.Interface.Exceptions;

namespace LANBEREX.WebService.ServiceContracts.Accounting.DataTypes
{
	/// <summary>
	/// Result of committing work item entries
	/// </summary>
	[DataContract]
	public class WorkItemEntriesCommitResult
	{
		/// <summary>
		/// The committed work item entries
		/// </summary>
		[DataMember]
		public WorkItemEntry[] WorkItemEntries
		{
			get;
			set;
		}

		/// <summary>
		/// Work item entries who committed to time tracking failed
		/// </summary>
		[DataMember]
		public WorkItemEntryFault[] Exceptions
		{
			get;
			set;
		}
	}
}

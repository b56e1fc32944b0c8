/*
 * Describes a queued fact processing task: its date, an optional earliest run time, the data set
 * name, state text, and reprocess and immediate flags. ProcessQueueEventName supplies fixed event
 * name strings.
 */
using System;
using System.Runtime.Serialization;

namespace LANBEREX.Accounting.Interface.Services
{
	[DataContract]
	public class FactProcessTaskInfo
	{
		[DataMember]
		public DateTime Date { get; set; }

		[DataMember]
		public DateTime? ExecuteAfter { get; set; }

		[DataMember]
		public string DataSetName { get; set; }

		[DataMember]
		public string State { get; set; }

		[DataMember]
		public bool MarkForReprocess { get; set; }

		[DataMember]
		public bool Immediate { get; set; }
	}

	public class ProcessQueueEventName
	{
		/// <summary>
		/// These are const, so their values are copied into each assembly that uses them when it
		/// compiles; after changing one, those assemblies must be rebuilt to see the new value.
		/// </summary>
		public const string Reprocess = "Reprocess";
		public const string Process = "Process";
		public const string Processing = "Processing";
		public const string Completed = "Completed";
		public const string Failed = "Failed";
	}
}

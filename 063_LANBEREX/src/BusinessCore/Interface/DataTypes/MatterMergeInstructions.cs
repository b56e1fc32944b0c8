using System;
using System.Collections.Generic;
using System.Runtime.Serialization;


namespace LANBEREX.BusinessCore.Interface.DataTypes
{
	/// <summary>
	/// Instructions for merging two matters into one
	/// </summary>
	[DataContract]
	public class MatterMergeInstructions
	{
		#region Class Data
		/// <summary>
		/// ID of the matter that will be deleted
		/// </summary>
		[DataMember]
		public long MergeFromMatterID { get; set; }

		/// <summary>
		/// ID of the matter that will survive the merge
		/// </summary>
		[DataMember]
		public long MergeIntoMatterID { get; set; }

		/// <summary>
		/// A collection of arbitrary parameters included in the merge request event.
		/// </summary>
		[DataMember]
		public IDictionary<string, byte[]> Parameters { get; set; }

		/// <summary>
		/// ID of the event raised by this service operation.
		/// </summary>
		/// <remarks>
		/// May be null if no event was raised.
		/// </remarks>
		[DataMember]
		public Guid? EventID { get; set; }
		#endregion
	}
}

/*
 * Data contract carrying one billing grade's ID, name, effective-from date and deleted flag.
 */
using System;
using System.Runtime.Serialization;


namespace LANBEREX.BusinessCore.Interface.DataTypes
{
	/// <summary>
	/// Aggregate class for billing grades
	/// </summary>
	[DataContract]
	public class BillingGradeAggregate
	{
		#region Data members
		[DataMember]
		public long ID { get; set; }
		[DataMember]
		public string Name { get; set; }
		[DataMember]
		public DateTime EffectiveFrom { get; set; }
		/// <summary>
		/// Deletion is a flag, so the grade record itself is still carried.
		/// </summary>
		[DataMember]
		public bool IsDeleted { get; set; }
		#endregion
	}
}

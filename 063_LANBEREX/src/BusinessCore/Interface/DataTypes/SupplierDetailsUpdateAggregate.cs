using System;
using LANBEREX.Infrastructure.Domain;
using System.Runtime.Serialization;

namespace LANBEREX.BusinessCore.Interface.DataTypes
{
	/// <summary>
	/// Data type for updating supplier details
	/// </summary>
	[DataContract]
	public class SupplierDetailsUpdateAggregate
	{
		/// <summary>
		/// Supplier retrieved
		/// </summary>
		[DataMember]
		public Supplier supplier { get; set; }
		/// <summary>
		/// Date of the event
		/// </summary>
		[DataMember]
		public Nullable<DateTime> EventDate { get; set; }
		/// <summary>
		/// Action type e.g. Created, Modified
		/// </summary>
		[DataMember]
		public string ActionType { get; set; }
		/// <summary>
		/// Notes for the supplier
		/// </summary>
		[DataMember]
		public string Notes { get; set; }
		/// <summary>
		/// Further comments
		/// </summary>
		[DataMember]
		public string Activity { get; set; }
	}
}

using System;
using LANBEREX.Infrastructure.Domain;
using System.Runtime.Serialization;

namespace LANBEREX.BusinessCore.Interface.DataTypes
{
	/// <summary>
	/// Data type for creating a Safe Custody Packet
	/// </summary>
	[DataContract]
	public class SafeCustodyUpdateAggregate
	{
		/// <summary>
		/// Paper Document created
		/// </summary>
		[DataMember]
		public PaperDocument Document { get; set; }
		/// <summary>
		/// Date the packet was checked in
		/// </summary>
		[DataMember]
		public Nullable<DateTime> EventDate { get; set; }
		/// <summary>
		/// Document Status e.g. Created, Modified
		/// </summary>
		[DataMember]
		public string ActionType { get; set; }
		/// <summary>
		/// Employee responsible e.g. Solicitor in charge
		/// </summary>
		[DataMember]
		public Nullable<long> EmployeeID { get; set; }
		/// <summary>
		/// Notes for packet/document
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

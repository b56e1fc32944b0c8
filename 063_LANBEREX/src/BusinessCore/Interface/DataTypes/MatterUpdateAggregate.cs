using System;
using System.Collections.Generic;

using LANBEREX.BusinessCore.Interface.Constants;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface.DataTypes;
using System.Runtime.Serialization;

namespace LANBEREX.BusinessCore.Interface.DataTypes
{
	/// <summary>
	/// Aggregate containing data to update a matter
	/// </summary>
	[DataContract]
	public class MatterUpdateAggregate
	{
		#region Class Data
		/// <summary>
		/// The summary of a matter
		/// </summary>
		[DataMember]
		public Matter Matter { get; set; }

		/// <summary>
		/// List of employees
		/// </summary>
		[DataMember]
		public IList<EmployeeMatterUpdateAggregate> Employees { get; set; }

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

	/// <summary>
	/// Aggregate containing minimal data to update a matter
	/// </summary>
	[DataContract]
	public class MatterUpdateSimpleAggregate
	{
		#region Class Data
		/// <summary>
		/// ID of the matter
		/// </summary>
		[DataMember]
		public long MatterID { get; set; }

		/// <summary>
		/// GUID to allow ACL change
		/// </summary>
		[DataMember]
		public Guid? ACLGuid { get; set; }
		#endregion
	}

	/// <summary>
	/// Aggregate containing data to update matter info
	/// </summary>
	[DataContract]
	public class MatterDataUpdateAggregate
	{
		#region Class Data
		/// <summary>
		/// ID of matter to update
		/// </summary>
		[DataMember]
		public long MatterID { get; set; }

		/// <summary>
		/// IDs of labels the matter will be updated with
		/// </summary>
		[DataMember]
		public long[] LabelIDs { get; set; }
		#endregion
	}

	/// <summary>
	/// Aggregate containing a matter employee
	/// </summary>
	[DataContract]
	public class EmployeeMatterUpdateAggregate
	{
		#region Class Data
		/// <summary>
		/// The ID of the employee
		/// </summary>
		[DataMember]
		public long EmployeeID { get; set; }

		/// <summary>
		/// The association type ID of the employee
		/// </summary>
		[DataMember]
		public long AssociationTypeID { get; set; }
		#endregion
	}
}

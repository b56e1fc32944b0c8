using LANBEREX.Infrastructure.Domain;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace LANBEREX.Accounting.Interface.Constants
{
	/// <summary>
	/// Defines the filtering criteria for retrieving <see cref="RateExpression"/>s.
	/// </summary>
	[DataContract]
	public class BillingRateExpressionCriteria
	{
		#region Properties

		#region Event

		/// <summary>
		/// Every ID filter is nullable; null leaves that dimension unconstrained.
		/// </summary>
		[DataMember]
		public long? TaskTypeID { get; set; }

		#endregion

		#region General

		[DataMember]
		public long? BillingGradeID { get; set; }

		[DataMember]
		public long? MatterID { get; set; }

		[DataMember]
		public long? MatterRateSetID { get; set; }

		[DataMember]
		public long? ClientID { get; set; }

		[DataMember]
		public long? ClientRateSetID { get; set; }

		[DataMember]
		public long? EmployeeID { get; set; }

		[DataMember]
		public long? EmployeeRateSetID { get; set; }

		/// <summary>
		/// String filters are matched as given. No trimming happens in this type.
		/// </summary>
		[DataMember]
		public string JobTitle { get; set; }

		[DataMember]
		public string MatterCategory { get; set; }

		#endregion

		#region Operational

		/// <summary>
		/// The type of entry wherein the rate is required past this point
		/// </summary>
		[DataMember]
		public short? EntryTypeID { get; set; }

		/// <summary>
		/// Used for retrieving a point in time <see cref="RateExpression"/>.
		/// </summary>
		[DataMember]
		public DateTime? Time { get; set; }

		/// <summary>
		/// Not nullable, so it is always sent; a value of 0 is indistinguishable from not set.
		/// </summary>
		[DataMember]
		public long DefaultRateSetID { get; set; }

		#endregion

		/// <summary>
		/// An interface-typed member. The DataContract serialiser needs a known concrete list type
		/// to round-trip it.
		/// </summary>
		[DataMember]
		public System.Collections.Generic.IList<RateDefinition> RateDefinitions { get; set; }

		/// <summary>
		/// Indicates whether to retrieve a <see cref="RateExpression"/>.<see cref="RateExpression.Rate"/>
		/// </summary>
		[DataMember]
		public bool GetBillingRate { get; set; }

		/// <summary>
		/// Task Type Rates should be given a higher priority over other rates. Callers not looking for Task Type Rates should 
		/// leave this value as false. If this property is set to 'true' and no rate was found prioritising task type rates, resolution
		/// will run again without prioritising task type rates.
		/// </summary>
		[DataMember]
		public bool PrioritiseTaskTypeRates { get; set; }

		#endregion
	}
}

/*
 * Data contract holding the filters for a matter search: text, client, matter numbers, categories,
 * employees, statuses, open period, labels and sort order. Nullable value types let a caller leave
 * a filter unset, as distinct from zero.
 */
using System;
using System.Xml.Linq;

using  System.Collections.Generic;
using LANBEREX.BusinessCore.Interface.Constants;
using LANBEREX.Infrastructure.Interface.DataTypes;
using LANBEREX.Infrastructure.Library.DataTypes;
using System.Runtime.Serialization;
using Range=LANBEREX.Infrastructure.Library.DataTypes.Range;

namespace LANBEREX.BusinessCore.Interface.DataTypes
{
	/// <summary>
	/// Defines the criteria used to search for matters
	/// </summary>
	[DataContract]
	public class MatterSearchCriteria
	{
		#region Class data
		[DataMember]
		public string Keywords { get; set; }
		[DataMember]
		public string ClientName { get; set; }
		/// <summary>
		/// Nullable, so an unset client ID is distinguishable from ID zero; ClientName is a
		/// separate text filter.
		/// </summary>
		[DataMember]
		public long? ClientID { get; set; }
		[DataMember]
		public string MatterNumber { get; set; }
		/// <summary>
		/// Defines a range of matter numbers to search for. 
		/// For example "ABC12300" to "ABC12399"
		/// </summary>
		[DataMember]
		public Range<string>? MatterNumberRange { get; set; }
		[DataMember]
		public string[] MatterCategories { get; set; }
		[DataMember]
		public string MatterType { get; set; }
		/// <summary>
		/// Several IDs as an array, alongside the single MatterID below.
		/// </summary>
		[DataMember]
		public long[] MatterIDs { get; set; }
		[DataMember]
		public long? MatterID { get; set; }
		[DataMember]
		public long? DivisionID { get; set; }
		[DataMember]
		public long? EmployeeID { get; set; }
		[DataMember]
		public long? ResponsibleEmployeeID { get; set; }
		[DataMember]
		public long? ActingEmployeeID { get; set; }
		[DataMember]
		public long? AssistingEmployeeID { get; set; }
		[DataMember]
		public MatterStatusType[] MatterStatuses { get; set; }
		/// <summary>
		/// Both the range and its bounds are nullable, so the whole period or either end can be
		/// absent.
		/// </summary>
		[DataMember]
		public Range<DateTime?>? OpenPeriod { get; set; }
		[DataMember]
		public bool ShowDeleted { get; set; }
		[DataMember]
		public string Expression { get; set; }
		/// <summary>
		/// An XML query carried alongside the string Expression.
		/// </summary>
		[DataMember]
		public XElement SummaryQuery { get; set; }
		[DataMember]
		public long? BillingEntityID { get; set; }
		[DataMember]
		public IList<long>ClientLabelIDs { get; set; }
		[DataMember]
		public string ClientCreditRating { get; set; }
		[DataMember]
		public long[] IncludedMatterLabelIds { get; set; }
		/// <summary>
		/// Pairs with IncludedMatterLabelIds, choosing All or Any for those IDs.
		/// </summary>
		[DataMember]
		public SelectionCombinationOperator? IncludedMatterLabelsOperator { get; set; }
		[DataMember]
		public long[] ExcludedMatterLabelIds { get; set; }
		/// <summary>
		/// Pairs with ExcludedMatterLabelIds in the same way.
		/// </summary>
		[DataMember]
		public SelectionCombinationOperator? ExcludedMatterLabelsOperator { get; set; }
		#endregion

		/// <summary>
		/// Has no DataMember attribute, so the data contract serializer does not send it.
		/// </summary>
		public IList<SortSpec> SortSpecs { get; set; } 

	}
}

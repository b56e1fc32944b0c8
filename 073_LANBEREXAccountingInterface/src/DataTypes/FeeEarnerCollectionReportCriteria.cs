#region Using Directives

using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.Infrastructure.Library.DataTypes;
using System.Runtime.Serialization;

#endregion

namespace LANBEREX.Accounting.Interface.DataTypes
{
    /// <summary>
    /// Models the report criteria for the Fee earner collection report.
    /// </summary>
    /// <remarks>
    /// In naming the criteria members use the ending "Id"/"Ids" rather than "ID"/"IDS" so that the SOAP serialization
    /// properly handles the code generation.
    /// </remarks>
    [DataContract]
    public class FeeEarnerCollectionReportCriteria : FeeEarnerWIPBillingCollectionReportCriteria
    {
        /// <summary>
        ///Gets or sets how to group the data in the report
        /// </summary>
        [DataMember]
        public FeeEarnerCollectionReportGrouping DisplayGroupBy { get; set; }
    }

    /// <summary>
    /// Provides the additional information about a FeeEarnerCollectionReportGrouping.
    /// </summary>
    public class FeeEarnerCollectionReportGroupingInfo : EnumInfo
    {
        /// <summary>The value as its enum, as the report views compare it (the base holds it as an object).</summary>
        public new FeeEarnerCollectionReportGrouping InternalValue
        {
            get { return (FeeEarnerCollectionReportGrouping)base.InternalValue; }
            set { base.InternalValue = value; }
        }


    }
}

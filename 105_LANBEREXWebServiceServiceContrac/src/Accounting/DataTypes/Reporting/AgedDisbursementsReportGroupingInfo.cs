using LANBEREX.Infrastructure.Interface;

namespace LANBEREX.WebService.ServiceContracts.Accounting.DataTypes.Reporting
{
    /// <summary>
    /// Display metadata for an AgedDisbursementsReportGrouping value. It adds nothing to EnumInfo.
    /// </summary>
    public class AgedDisbursementsReportGroupingInfo : EnumInfo
    {
        /// <summary>The value as its enum, as the report views compare it (the base holds it as an object).</summary>
        public new AgedDisbursementsReportGrouping InternalValue
        {
            get { return (AgedDisbursementsReportGrouping)base.InternalValue; }
            set { base.InternalValue = value; }
        }

    }
}

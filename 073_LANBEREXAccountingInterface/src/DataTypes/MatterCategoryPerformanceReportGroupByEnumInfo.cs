using LANBEREX.Infrastructure.Interface;

namespace LANBEREX.Accounting.Interface.DataTypes
{
	/// <summary>
	/// Empty subclass of EnumInfo; any behaviour comes from the base type.
	/// </summary>
	public class MatterCategoryPerformanceReportGroupByEnumInfo : EnumInfo
	{
		/// <summary>The value as its enum, as the report views compare it (the base holds it as an object).</summary>
		public new MatterCategoryPerformanceReportGroupBy InternalValue
		{
			get { return (MatterCategoryPerformanceReportGroupBy)base.InternalValue; }
			set { base.InternalValue = value; }
		}

		public MatterCategoryPerformanceReportGroupByEnumInfo()
		{
		}
	}
}

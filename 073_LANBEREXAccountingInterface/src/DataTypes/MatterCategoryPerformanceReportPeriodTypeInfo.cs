using LANBEREX.Infrastructure.Interface;

namespace LANBEREX.Accounting.Interface.DataTypes
{
	/// <summary>
	/// Empty subclass of EnumInfo; any behaviour comes from the base type.
	/// </summary>
	public class MatterCategoryPerformanceReportPeriodTypeInfo : EnumInfo
	{
		/// <summary>The value as its enum, as the report views compare it (the base holds it as an object).</summary>
		public new MatterCategoryPerformanceReportPeriodType InternalValue
		{
			get { return (MatterCategoryPerformanceReportPeriodType)base.InternalValue; }
			set { base.InternalValue = value; }
		}

		public MatterCategoryPerformanceReportPeriodTypeInfo()
		{
		}
	}
}

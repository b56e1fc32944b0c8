namespace LANBEREX.Accounting.Interface.DataTypes.Dashboard
{
    /// <summary>
    /// Represents the dashboard fee analysis grouping.
    /// </summary>
    public enum DashboardFeeAnalysisGrouping
    {
        /// <summary>
        /// Firm-wide fee analysis.
        /// </summary>
        Firm,
        /// <summary>
        /// Grouped by department.
        /// </summary>
        Department,
        /// <summary>
        /// Personal fee analysis.
        /// </summary>
        Personal,
    }
}

namespace SelbeRa.SmartClient.Accounting.Report.Constants
{
    /// <summary>
    /// String constant names for all the ReportCategories in this environment.
    /// </summary>
    public class ReportCategoryNames : LANBEREX.SmartClient.Accounting.Constants.ReportCategoryNames
    {
    }
}

namespace SelbeRa.SmartClient.Accounting.Report.Constants
{
    /// <summary>The employees' property ids that the report views look up, as the business core declares them.</summary>
    public class EmployeePropertyID : LANBEREX.BusinessCore.Interface.Constants.EmployeePropertyID
    {
    }
}

using Microsoft.Practices.CompositeUI.SmartParts;

namespace SelbeRa.SmartClient.Accounting.Report.Views
{
    /// <summary>The tax acquisitions list's parameters: the same journal, basis and period as the supplies list's.</summary>
    [SmartPart]
    public class GSTAcquisitionListReportParameterView : GSTSupplyListReportParameterView
    {
    }
}

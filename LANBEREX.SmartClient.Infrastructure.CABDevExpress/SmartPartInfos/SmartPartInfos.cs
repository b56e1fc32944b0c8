using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.CompositeUI.WinForms;

namespace LANBEREX.SmartClient.Infrastructure.CABDevExpress.SmartPartInfos
{
    /// <summary>How an XtraTabWorkspace shows a SmartPart: a tab page with the title.</summary>
    public class XtraTabSmartPartInfo : SmartPartInfo
    {
    }

    /// <summary>How an XtraNavBarWorkspace shows a SmartPart: a group with the title.</summary>
    public class XtraNavBarGroupSmartPartInfo : SmartPartInfo
    {
    }

    /// <summary>How a window workspace shows a SmartPart in a DevExpress window.</summary>
    public class XtraWindowSmartPartInfo : WindowSmartPartInfo
    {
    }
}

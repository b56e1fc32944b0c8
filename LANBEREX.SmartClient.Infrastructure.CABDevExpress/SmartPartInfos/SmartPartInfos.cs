using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.CompositeUI.WinForms;

namespace LANBEREX.SmartClient.Infrastructure.CABDevExpress.SmartPartInfos
{
    /// <summary>How an XtraTabWorkspace shows a SmartPart: a tab page with the title and image, at the end or the
    /// beginning, shown or hidden, brought to the front when shown or not.</summary>
    public class XtraTabSmartPartInfo : SmartPartInfo
    {
        public System.Drawing.Image Image { get; set; }
        public bool ActivateTab { get; set; } = true;
        public bool PageVisible { get; set; } = true;
        public TabPosition Position { get; set; } = TabPosition.End;
        /// <summary>The page's place among the pages shown before it; none: by Position.</summary>
        public int? TabIndex { get; set; }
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

using System.Drawing;
using DevExpress.XtraBars.Docking;
using Microsoft.Practices.CompositeUI.SmartParts;

namespace LANBEREX.SmartClient.Infrastructure.Library.UI
{
    /// <summary>How a DockingWorkspace shows a SmartPart: the dock panel's side, size, caption image and options.</summary>
    public class DockingSmartPartInfo : SmartPartInfo
    {
        public DockingSmartPartInfo()
        {
            DockingStyle = DockingStyle.Left;
            Visiblity = DockVisibility.Visible;
            AllowDockBottom = AllowDockFill = AllowDockLeft = AllowDockRight = AllowDockTop = AllowFloating = true;
            ShowCloseButton = ShowAutoHideButton = FloatOnDblClick = true;
        }

        public DockingSmartPartInfo(string title, DockingStyle dockingStyle)
            : this()
        {
            Title = title;
            DockingStyle = dockingStyle;
        }

        public DockingStyle DockingStyle { get; set; }

        public DockVisibility Visiblity { get; set; }

        public int Width { get; set; }

        public int Height { get; set; }

        public Image Glyph { get; set; }

        public bool AllowDockBottom { get; set; }

        public bool AllowDockFill { get; set; }

        public bool AllowDockLeft { get; set; }

        public bool AllowDockRight { get; set; }

        public bool AllowDockTop { get; set; }

        public bool AllowFloating { get; set; }

        public bool FloatOnDblClick { get; set; }

        public bool ShowAutoHideButton { get; set; }

        public bool ShowCloseButton { get; set; }

        /// <summary>Called when the user closes the panel; it may cancel.</summary>
        public DockPanelCancelEventHandler ClosingEventHandler { get; set; }

        /// <summary>Whether the panel's place and size are kept for the next start, under LayoutKey.</summary>
        public bool PersistLayout { get; set; }

        public string LayoutKey { get; set; }
    }
}

// Stand-in for the Composite UI Application Block (CAB), Windows Forms part: how window and tab workspaces show a SmartPart.
using System.Drawing;
using Microsoft.Practices.CompositeUI.SmartParts;

namespace Microsoft.Practices.CompositeUI.WinForms
{
    public class WindowSmartPartInfo : SmartPartInfo
    {
        public WindowSmartPartInfo()
        {
            ControlBox = true;
            MaximizeBox = true;
            MinimizeBox = true;
        }

        public bool Modal { get; set; }

        public Icon Icon { get; set; }

        public int Width { get; set; }

        public int Height { get; set; }

        public Point Location { get; set; }

        public bool ControlBox { get; set; }

        public bool MaximizeBox { get; set; }

        public bool MinimizeBox { get; set; }
    }

    public enum TabPosition
    {
        Beginning,
        End
    }

    public class TabSmartPartInfo : SmartPartInfo
    {
        public TabSmartPartInfo()
        {
            ActivateTab = true;
            Position = TabPosition.End;
        }

        public bool ActivateTab { get; set; }

        public TabPosition Position { get; set; }
    }
}

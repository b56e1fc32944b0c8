// Stand-in for DevExpress (DevExpress.Utils.Win, DevExpress.Utils.Controls and namespaces the program's
// code imports): popup settings and interfaces.
using System.Windows.Forms;

namespace DevExpress.Utils.Win
{
    public enum PopupToolWindowAnchor { Default, Manual, Top, Bottom, Left, Right, TopLeft, TopRight, BottomLeft, BottomRight, Center }
    public enum PopupToolWindowAnimation { Slide, Fade }

    /// <summary>Implemented by editors whose popup is a window of its own.</summary>
    public interface IPopupControl
    {
        Control PopupWindow { get; }
    }
}

namespace DevExpress.Utils.Controls
{
    public enum ExpandButtonMode { Normal, Inverted }
}

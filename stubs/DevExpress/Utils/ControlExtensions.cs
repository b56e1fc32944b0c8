// Stand-in for DevExpress (DevExpress.Utils.Extensions): adding a child control.
using System.Windows.Forms;

namespace DevExpress.Utils.Extensions
{
    public static class ControlExtensions
    {
        public static void AddControl(this Control parent, Control control)
        {
            parent.Controls.Add(control);
        }
    }
}

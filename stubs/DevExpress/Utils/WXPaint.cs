// Stand-in for DevExpress: the XP theme painter's one flag the program reads.
using System.Windows.Forms;

namespace DevExpress.Utils.WXPaint
{
    public static class Painter
    {
        /// <summary>Whether the system draws themed controls.</summary>
        public static bool ThemesEnabled { get { return Application.RenderWithVisualStyles; } }
    }
}

using System.Windows.Forms;

namespace CMS.Ui.Forms
{
    /// <summary>
    /// The base of the client's composite panels (the data-driven controls, a bar button's control):
    /// a user control scaled by its font, as the designers lay them out.
    /// </summary>
    public class CMSPanel : UserControl
    {
        public CMSPanel()
        {
            AutoScaleMode = AutoScaleMode.Font;
        }
    }
}

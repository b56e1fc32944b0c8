using System.Drawing;
using System.Windows.Forms;

namespace CMS.Ui.Forms
{
    /// <summary>
    /// The side bar that a bar button paints itself on: the buttons' height, the bar's font and the
    /// light and dark ends of the gradients of a normal, hovered and selected button.
    /// </summary>
    public class CMSBar : Control
    {
        public CMSBar()
        {
            ButtonHeight = 32;
            GradientButtonNormalLight = Color.FromArgb(227, 239, 255);
            GradientButtonNormalDark = Color.FromArgb(123, 164, 224);
            GradientButtonHoverLight = Color.FromArgb(255, 255, 220);
            GradientButtonHoverDark = Color.FromArgb(247, 192, 91);
            GradientButtonSelectedLight = Color.FromArgb(252, 225, 159);
            GradientButtonSelectedDark = Color.FromArgb(238, 152, 52);
        }

        public int ButtonHeight { get; set; }

        public Color GradientButtonNormalLight { get; set; }

        public Color GradientButtonNormalDark { get; set; }

        public Color GradientButtonHoverLight { get; set; }

        public Color GradientButtonHoverDark { get; set; }

        public Color GradientButtonSelectedLight { get; set; }

        public Color GradientButtonSelectedDark { get; set; }
    }
}

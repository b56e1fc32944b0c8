using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace CMS.Ui.Workflow
{
    /// <summary>
    /// The start marker at the left of the workflow designer's row of steps.
    /// </summary>
    public class StartControl : UserControl
    {
    }

    /// <summary>
    /// The end marker at the right of the workflow designer's row; a new step takes its place.
    /// </summary>
    public class EndControl : UserControl
    {
    }

    /// <summary>
    /// The arrow between two steps of the workflow designer; its text (the duration of the step
    /// before it) is drawn on it.
    /// </summary>
    public class ArrowControl : UserControl
    {
        [Browsable(true)]
        public override string Text
        {
            get { return base.Text; }
            set { base.Text = value; Invalidate(); }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            TextRenderer.DrawText(e.Graphics, Text, Font, ClientRectangle, ForeColor, TextFormatFlags.HorizontalCenter | TextFormatFlags.Top);
        }
    }

    /// <summary>
    /// Holds the look of a selected step: its background image is the one a selected step shows.
    /// </summary>
    public class ActivitySelectedControl : UserControl
    {
        public ActivitySelectedControl()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ActivitySelectedControl));
            BackgroundImage = (Image)resources.GetObject("$this.BackgroundImage");
        }
    }
}

/*
 * Stacks four auto-sized labels top to bottom in a non-wrapping flow panel. The Line properties
 * pass their strings straight to the labels, which render the markup.
 */
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace LANBEREX.SmartClient.Accounting.Dashboards
{
    /// <summary>
    /// A dashboard card: an optional caption over three lines of text, each in DevExpress's HTML markup
    /// (<c>&lt;size=13&gt;</c>, <c>&lt;color=darkgreen&gt;</c>).
    /// </summary>
    public class CardControl : UserControl
    {
        private readonly LabelControl captionLabel = NewLabel();
        private readonly LabelControl line1Label = NewLabel();
        private readonly LabelControl line2Label = NewLabel();
        private readonly LabelControl line3Label = NewLabel();

        public CardControl()
        {
            // The caption starts bold and hidden, and the Caption setter shows it only for
            // non-empty text, so an empty or null caption leaves the three lines at the top.
            captionLabel.Font = new Font(captionLabel.Font, FontStyle.Bold);
            captionLabel.Visible = false;
            var layout = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown, WrapContents = false };
            layout.Controls.AddRange(new Control[] { captionLabel, line1Label, line2Label, line3Label });
            Controls.Add(layout);
        }

        public string Caption
        {
            get { return captionLabel.Text; }
            set { captionLabel.Text = value; captionLabel.Visible = !string.IsNullOrEmpty(value); }
        }

        public string Line1 { get { return line1Label.Text; } set { line1Label.Text = value; } }

        public string Line2 { get { return line2Label.Text; } set { line2Label.Text = value; } }

        public string Line3 { get { return line3Label.Text; } set { line3Label.Text = value; } }

        public decimal ActualValue { get; set; }

        public string FormatString { get; set; }

        private static LabelControl NewLabel()
        {
            // AllowHtmlString makes the size and color tags format the text instead of printing
            // literally.
            return new LabelControl { AllowHtmlString = true, AutoSize = true };
        }
    }
}

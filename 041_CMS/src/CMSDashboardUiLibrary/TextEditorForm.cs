using System.Windows.Forms;

namespace CMSDashboardUiLibrary
{
    /// <summary>
    /// A plain text editor window (the hyperlinks widget makes one when a link is clicked).
    /// </summary>
    public class TextEditorForm : Form
    {
        private readonly TextBox textBox = new TextBox { Multiline = true, Dock = DockStyle.Fill, ScrollBars = ScrollBars.Both };

        public TextEditorForm()
        {
            this.Controls.Add(this.textBox);
        }
    }
}

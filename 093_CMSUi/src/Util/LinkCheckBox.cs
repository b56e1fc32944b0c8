using System.Windows.Forms;

namespace CMS.Ui.Util
{
    /// <summary>
    /// A check box with its text as a link beside it: the summary page's rows, whose item is the Tag of this control
    /// (the parent of both the check box and the link that raise the events).
    /// </summary>
    public class LinkCheckBox : UserControl
    {
        public LinkCheckBox()
        {
            CheckBox = new CheckBox { AutoSize = true, Dock = DockStyle.Left };
            LinkLabel = new LinkLabel { AutoSize = true, Dock = DockStyle.Left };
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
            Controls.Add(LinkLabel);
            Controls.Add(CheckBox);
        }

        public CheckBox CheckBox { get; private set; }

        public LinkLabel LinkLabel { get; private set; }

        public override string Text
        {
            get { return LinkLabel.Text; }
            set { LinkLabel.Text = value; }
        }
    }
}

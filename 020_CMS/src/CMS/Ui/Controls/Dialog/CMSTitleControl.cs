using System.Windows.Forms;

namespace CMS.Ui.Controls.Dialog
{
    public partial class CMSTitleControl : UserControl
    {
        public CMSTitleControl()
        {
            InitializeComponent();
            // Runs after InitializeComponent so the labels and the logo already exist.
            CustomInitializeComponent();
        }

        /// <summary>
        /// Gets or sets the title text.
        /// </summary>
        public string Title
        {
            get
            {
                return titleLabel.Text;
            }
            set
            {
                titleLabel.Text = value;
            }
        }

        /// <summary>
        /// Gets or sets the description text.
        /// </summary>
        public string Description
        {
            get
            {
                return descriptionLabel.Text;
            }
            set
            {
                descriptionLabel.Text = value;
            }
        }

        /// <summary>
        /// Shows or hides the logo and resizes the description to match.
        /// </summary>
        public bool ShowImage
        {
            get
            {
                return logoPictureBox.Visible;
            }
            set
            {
                logoPictureBox.Visible = value;
                if (value)
                {
                    // The 16 px leaves 8 px on each side of the label. With the default sizes, 452
                    // - 71 - 16 gives 365. Later resizing relies on the label's left and right
                    // anchors.
                    descriptionLabel.Width = this.Width - logoPictureBox.Width - 16;
                }
                else
                {
                    descriptionLabel.Width = this.Width - 16;
                }
            }
        }

        private void CustomInitializeComponent()
        {
        }
    }
}

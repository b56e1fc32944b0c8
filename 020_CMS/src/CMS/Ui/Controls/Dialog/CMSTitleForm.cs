using System.Windows.Forms;

namespace CMS.Ui.Controls.Dialog
{
    public partial class CMSTitleForm : CMS.Ui.Forms.CMSForm
    {
        public CMSTitleForm()
        {
            InitializeComponent();
            // Runs after InitializeComponent so the title, button and content panels already
            // exist.
            CustomInitializeComponent();
        }

        /// <summary>
        /// Panel hosting the dialog content.
        /// </summary>
        public Panel ContentPanel
        {
            // Fills the space between the title control docked at the top and the button control
            // docked at the bottom.
            get
            {
                return dialogPanel;
            }
        }

        /// <summary>
        /// The title area of the dialog.
        /// </summary>
        public CMSTitleControl TitleControl
        {
            get
            {
                return titlePanel;
            }
        }

        /// <summary>
        /// The button area of the dialog.
        /// </summary>
        public CMSButtonControl ButtonControl
        {
            get
            {
                return buttonControl;
            }
        }

        private void CustomInitializeComponent()
        {
        }
    }
}

/*
 * Builds an empty user control whose only child is an untitled DevExpress group box docked to fill
 * it.
 */
using System.Windows.Forms;
using DevExpress.XtraEditors;


namespace CMS.Settlement.Client.Views
{
    public partial class BlankControlPanel : UserControl
    {
        // --------------------------------------------------------------------
        /// <summary>
        /// Constructor
        /// </summary>
        public BlankControlPanel()
        {
            InitializeComponent();
        }
    }
}

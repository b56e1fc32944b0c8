/*
 * Internal class whose only state is a component container, which InitializeComponent allocates.
 */
namespace CMS.Ui.Controls.Combo
{
    internal class CMSComboTreeView
    {
        private System.ComponentModel.IContainer components = null;

        public CMSComboTreeView()
        {
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }
    }
}

/*
 * Tree nodes implementing this receive a list view's selected items when they are dropped.
 */
using System.Windows.Forms;

namespace CMS.Ui.Scanning.Wizard.TreeView
{
    public interface DroppableTreeNode
    {
        void DoDrop(ListView.SelectedListViewItemCollection itemCollection);
    }
}

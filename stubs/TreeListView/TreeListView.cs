// Stand-in for the TreeListView control (System.Windows.Forms.TreeListView, an outside tree-list control that no
// registry serves): a list view whose subclasses hear, through OnAfterExpand and OnAfterCollapse, when one of its rows
// is opened or closed.
namespace System.Windows.Forms
{
    public class TreeListViewEventArgs : EventArgs
    {
    }

    public delegate void TreeListViewEventHandler(object sender, TreeListViewEventArgs e);

    public class TreeListView : ListView
    {
        public event TreeListViewEventHandler AfterExpand;

        public event TreeListViewEventHandler AfterCollapse;

        protected virtual void OnAfterExpand(TreeListViewEventArgs e)
        {
            AfterExpand?.Invoke(this, e);
        }

        protected virtual void OnAfterCollapse(TreeListViewEventArgs e)
        {
            AfterCollapse?.Invoke(this, e);
        }
    }
}

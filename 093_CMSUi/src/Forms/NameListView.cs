using System.Windows.Forms;

namespace CMS.Ui.Forms
{
    /// <summary>
    /// A list of names (document names, user roles ...): one column, as wide as the list, that shows
    /// each item's text.
    /// </summary>
    public class NameListView : BaseListView
    {
        private ColumnHeader nameColumnHeader = new ColumnHeader();

        public NameListView()
        {
            nameColumnHeader.Text = "Name";
            Columns.Add(nameColumnHeader);
            View = View.Details;
            HeaderStyle = ColumnHeaderStyle.None;
        }

        protected override void OnResize(System.EventArgs e)
        {
            base.OnResize(e);
            nameColumnHeader.Width = ClientSize.Width;
        }
    }
}

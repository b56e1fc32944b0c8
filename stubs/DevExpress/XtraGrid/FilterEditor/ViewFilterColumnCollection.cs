// Stand-in for DevExpress (DevExpress.XtraGrid.FilterEditor): the filter columns of a grid view (a field,
// caption and type per column), as a filter control offers them.
using DevExpress.XtraEditors.Filtering;
using DevExpress.XtraGrid.Views.Base;

namespace DevExpress.XtraGrid.FilterEditor
{
    public class ViewFilterColumnCollection : FilterColumnCollection
    {
        public ViewFilterColumnCollection(ColumnView view)
        {
            foreach (var column in view.Columns)
                Add(new FilterColumn(column.FieldName, column.GetCaption(), column.ColumnType));
        }
    }
}

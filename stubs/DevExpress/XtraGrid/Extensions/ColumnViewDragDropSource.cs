// Stand-in for DevExpress (DevExpress.XtraGrid.Extensions, drag-and-drop of grid rows): a drag-and-drop
// behavior attached to a grid view lets its rows be dragged within the grid control. While rows are
// dragged over a view that has the behavior, DragOver is raised with the rows, the target view and the
// insert position (before or after the row under the mouse); on the drop, DragDrop.
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils.DragDrop;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

namespace DevExpress.XtraGrid.Extensions
{
    /// <summary>The drag source of grid views: attached to a view, it lets the view drag its selected rows.</summary>
    public class ColumnViewDragDropSource : DragDropBehavior
    {
        protected ColumnViewDragDropSource() { }
        protected internal override void OnAttach() { base.OnAttach(); (Target as GridView)?.AttachDragDrop(this); }
        protected internal override void OnDetach() { (Target as GridView)?.AttachDragDrop(null); base.OnDetach(); }
    }
}

namespace DevExpress.XtraGrid.Views.Grid
{
    using DevExpress.XtraGrid.Extensions;

    public class DragOverGridEventArgs : DragOverEventArgs
    {
        public DragOverGridEventArgs(GridView source, GridView target, int[] rows, DragDropActions action, GridHitInfo hitInfo)
            : base(source, target, rows, action)
        {
            HitInfo = hitInfo;
        }
        public GridHitInfo HitInfo { get; private set; }
        public static DragOverGridEventArgs GetDragOverGridEventArgs(DragOverEventArgs e) { return e as DragOverGridEventArgs; }
    }

    public class DragDropGridEventArgs : DragDropEventArgs
    {
        public DragDropGridEventArgs(GridView source, GridView target, int[] rows, DragDropActions action, InsertType insertType, GridHitInfo hitInfo)
            : base(source, target, rows, action)
        {
            InsertType = insertType; HitInfo = hitInfo;
        }
        public GridHitInfo HitInfo { get; private set; }
        public static DragDropGridEventArgs GetDragDropGridEventArgs(DragDropEventArgs e) { return e as DragDropGridEventArgs; }
    }

    public partial class GridView
    {
        ColumnViewDragDropSource dragDropSource;
        int[] draggedRows;
        bool rowDragStarted;
        Point rowDragStart;
        DragOverGridEventArgs lastDragOver;

        internal void AttachDragDrop(ColumnViewDragDropSource source) { dragDropSource = source; }

        /// <summary>A row press in a view with a drag source may start dragging its selected rows.</summary>
        bool BeginRowDrag(GridHitInfo hit, Point point)
        {
            if (dragDropSource == null || !dragDropSource.AllowDrag || !hit.InDataRow || IsEditing) return false;
            draggedRows = IsRowSelected(hit.RowHandle) ? GetSelectedRows() : new[] { hit.RowHandle };
            rowDragStart = point;
            rowDragStarted = false;
            return true;
        }

        bool DragRowsTo(Point point)
        {
            if (draggedRows == null) return false;
            if (!rowDragStarted)
            {
                if (Math.Abs(point.X - rowDragStart.X) < SystemInformation.DragSize.Width && Math.Abs(point.Y - rowDragStart.Y) < SystemInformation.DragSize.Height) return true;
                rowDragStarted = true;
            }
            var target = (GridControl?.GetViewAt(point) as GridView) ?? this;
            lastDragOver = target.RaiseRowDragOver(this, draggedRows, point);
            if (GridControl != null) GridControl.Cursor = lastDragOver == null || lastDragOver.Action == DragDropActions.None ? Cursors.No : (lastDragOver.Cursor ?? Cursors.Default);
            return true;
        }

        bool DropRows(Point point)
        {
            if (draggedRows == null) return false;
            var rows = draggedRows;
            bool started = rowDragStarted;
            var over = lastDragOver;
            draggedRows = null;
            rowDragStarted = false;
            lastDragOver = null;
            if (GridControl != null) GridControl.Cursor = Cursors.Default;
            if (!started) return false;
            var target = over?.Target as GridView;
            if (target == null || over.Action == DragDropActions.None || target.dragDropSource == null || !target.dragDropSource.AllowDrop) return true;
            target.dragDropSource.RaiseDragDrop(new DragDropGridEventArgs(this, target, rows, over.Action, over.InsertType, over.HitInfo));
            return true;
        }

        /// <summary>Raises DragOver on this view's behavior for rows dragged from the source; null when the view takes no drops.</summary>
        DragOverGridEventArgs RaiseRowDragOver(GridView source, int[] rows, Point point)
        {
            if (dragDropSource == null || !dragDropSource.AllowDrop) return null;
            var hit = CalcHitInfo(point);
            var action = hit.InRow || hit.HitTest == GridHitTest.EmptyRow ? DragDropActions.Move : DragDropActions.None;
            var e = new DragOverGridEventArgs(source, this, rows, action, hit) { Location = point };
            if (hit.RowInfo != null)
            {
                var bounds = hit.RowInfo.DataBounds;
                e.InsertType = point.Y < bounds.Y + bounds.Height / 2 ? InsertType.Before : InsertType.After;
                e.InsertIndicatorLocation = e.InsertType == InsertType.Before ? bounds.Y : bounds.Bottom;
            }
            else if (hit.HitTest == GridHitTest.EmptyRow && RowCount > 0) e.InsertType = InsertType.After;
            if (source == this && rows.Contains(hit.RowHandle)) e.Action = DragDropActions.None;
            dragDropSource.RaiseDragOver(e);
            return e;
        }
    }
}

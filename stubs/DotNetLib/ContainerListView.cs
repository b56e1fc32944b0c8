// Stand-in for DotNetLib.Windows.Forms.ContainerListView (no package served): a list with columns whose
// rows form a tree, drawn on a WinForms Control. It shows the column headers, the expanded rows with
// their images, texts and sub-item texts; a click on +/- expands or collapses a row, a click on a row
// selects it (Ctrl adds to the selection when AllowMultiSelect is set), a click on a header sorts by that
// column, and a right click raises the context menu notifications.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace DotNetLib.Windows.Forms
{
    public class ContainerListView : Control
    {
        private const int RowHeight = 18;
        private const int Indent = 16;

        private readonly VScrollBar _verScrollBar = new VScrollBar();
        private readonly ContainerListViewSelectedItemCollection _selectedItems = new ContainerListViewSelectedItemCollection();
        private readonly List<ContainerListViewColumnHeader> _sortColumns = new List<ContainerListViewColumnHeader>();
        private int _updateCount;
        private ContainerListViewItem _focusedItem;
        private ContainerListViewItem _mouseDownItem;
        private Point _mouseDownPoint;

        public ContainerListView()
        {
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.Selectable, true);
            BackColor = SystemColors.Window;
            Columns = new ContainerListViewColumnHeaderCollection(this);
            Items = new ContainerListViewItemCollection(this, null);
            HeaderHeight = 20;
            ItemSelectedColor = SystemColors.Highlight;
            _verScrollBar.Dock = DockStyle.Right;
            _verScrollBar.SmallChange = RowHeight;
            _verScrollBar.Scroll += delegate { Invalidate(); };
            Controls.Add(_verScrollBar);
        }

        public event EventHandler SelectedItemsChanged;

        /// <summary>Raised when the mouse drags a row with its left button down.</summary>
        public event ItemDragEventHandler ItemDrag;

        /// <summary>Raised after a click on a column header has sorted the list by that column.</summary>
        public event ContainerListViewEventHandler ColumnClick;

        public ContainerListViewColumnHeaderCollection Columns { get; private set; }

        public ContainerListViewItemCollection Items { get; private set; }

        public ContainerListViewSelectedItemCollection SelectedItems
        {
            get { return _selectedItems; }
        }

        public ImageList SmallImageList { get; set; }

        public bool AllowMultiSelect { get; set; }

        public bool ShowRootTreeLines { get; set; }

        public bool ShowTreeLines { get; set; }

        public bool ShowPlusMinus { get; set; }

        public bool HideSelection { get; set; }

        /// <summary>Whether a line is drawn under each row.</summary>
        public bool GridLines { get; set; }

        /// <summary>Rows are always selected across all their columns.</summary>
        public bool FullRowSelect { get; set; }

        public Color ItemSelectedColor { get; set; }

        /// <summary>Colour of the lines drawn under the rows when GridLines is set.</summary>
        public Color GridLineColor { get; set; }

        public bool AllowColumnReorder { get; set; }

        public bool CaptureFocusClick { get; set; }

        public bool ColumnTracking { get; set; }

        public bool HoverSelection { get; set; }

        public ColumnHeaderStyle HeaderStyle { get; set; }

        public Color ItemTrackingColor { get; set; }

        public Color ColumnTrackingColor { get; set; }

        public Color ColumnSortColor { get; set; }

        /// <summary>Shown on a right click on the column headers.</summary>
        public ContextMenuStrip HeaderContextMenu { get; set; }

        /// <summary>The item the keyboard moves from; drawn with a focus frame.</summary>
        public ContainerListViewItem FocusedItem
        {
            get { return _focusedItem; }
            set { _focusedItem = value; Invalidate(); }
        }

        public int HeaderHeight { get; set; }

        /// <summary>The vertical scroll bar; its Value is the scroll offset of the rows in pixels.</summary>
        public VScrollBar VerScrollBar
        {
            get { return _verScrollBar; }
        }

        /// <summary>The columns the list is sorted by, the main one first.</summary>
        public ContainerListViewColumnHeader[] SortColumns
        {
            get { return _sortColumns.ToArray(); }
        }

        public void BeginUpdate()
        {
            _updateCount++;
        }

        public void EndUpdate()
        {
            if (_updateCount > 0 && --_updateCount == 0)
            {
                Invalidate();
            }
        }

        /// <summary>The row at a vertical offset into the rows (below the header, scrolling included).</summary>
        public ContainerListViewItem GetItemAt(int y)
        {
            List<ContainerListViewItem> rows = VisibleRows();
            int index = y / RowHeight;
            return y >= 0 && index < rows.Count ? rows[index] : null;
        }

        /// <summary>Expands the item's parents and scrolls the rows so that the item is shown.</summary>
        public void EnsureVisible(ContainerListViewItem item)
        {
            for (ContainerListViewItem parent = item.ParentItem; parent != null; parent = parent.ParentItem)
            {
                parent.Expand();
            }

            UpdateScrollBar();
            int top = VisibleRows().IndexOf(item) * RowHeight;
            int view = Math.Max(1, ClientSize.Height - HeaderHeight);
            if (top < 0 || !_verScrollBar.Visible)
            {
                return;
            }

            if (top < _verScrollBar.Value)
            {
                _verScrollBar.Value = top;
            }
            else if (top + RowHeight > _verScrollBar.Value + view)
            {
                _verScrollBar.Value = Math.Min(Math.Max(0, _verScrollBar.Maximum - _verScrollBar.LargeChange + 1), top + RowHeight - view);
            }

            base.Invalidate();
        }

        /// <summary>Sorts the rows by a column's text, the children of each row too when recursive.</summary>
        public void Sort(int column, SortOrder order, bool recursive)
        {
            if (column < 0 || column >= Columns.Count)
            {
                return;
            }

            foreach (ContainerListViewColumnHeader header in Columns)
            {
                header.SortOrder = SortOrder.None;
            }

            ContainerListViewColumnHeader sortColumn = Columns[column];
            sortColumn.SortOrder = order;
            _sortColumns.Clear();
            _sortColumns.Add(sortColumn);
            IComparer comparer = sortColumn.CustomSortComparer != null
                ? new SubItemComparer(column, sortColumn.CustomSortComparer)
                : new TextComparer(column, order);
            SortItems(Items, comparer, recursive);
            Invalidate();
        }

        public new void Invalidate()
        {
            if (_updateCount == 0)
            {
                UpdateScrollBar();
                base.Invalidate();
            }
        }

        internal void OnItemSelectionChanged(ContainerListViewItem item)
        {
            _selectedItems.Set(item, item.Selected);
            Invalidate();
            EventHandler handler = SelectedItemsChanged;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        protected virtual void OnItemDrag(ItemDragEventArgs e)
        {
            ItemDragEventHandler handler = ItemDrag;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        /// <summary>Called on a right click away from any row.</summary>
        protected virtual void OnPopContextMenu(ContainerListViewEventArgs e)
        {
        }

        /// <summary>Called on a right click on a row.</summary>
        protected virtual void OnPopItemContextMenu(ContainerListViewEventArgs e)
        {
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            List<ContainerListViewColumnHeader> columns = ShownColumns();
            int x = 0;
            foreach (ContainerListViewColumnHeader column in columns)
            {
                Rectangle header = new Rectangle(x, 0, column.Width, HeaderHeight);
                ControlPaint.DrawButton(g, header, ButtonState.Normal);
                string arrow = column.SortOrder == SortOrder.Ascending ? " \u25B2" : column.SortOrder == SortOrder.Descending ? " \u25BC" : string.Empty;
                TextRenderer.DrawText(g, column.Text + arrow, Font, header, ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
                x += column.Width;
            }

            int y = HeaderHeight - _verScrollBar.Value;
            foreach (ContainerListViewItem item in VisibleRows())
            {
                if (y + RowHeight > HeaderHeight && y < ClientSize.Height)
                {
                    DrawRow(g, item, columns, y);
                }

                y += RowHeight;
            }

            base.OnPaint(e);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            Focus();
            base.OnMouseDown(e);
            if (e.Y < HeaderHeight)
            {
                ContainerListViewColumnHeader column = ColumnAt(e.X);
                if (e.Button == MouseButtons.Right && HeaderContextMenu != null)
                {
                    HeaderContextMenu.Show(this, e.Location);
                }
                else if (column != null && e.Button == MouseButtons.Left)
                {
                    SortOrder order = column.SortOrder == SortOrder.None ? column.DefaultSortOrder
                        : column.SortOrder == SortOrder.Ascending ? SortOrder.Descending : SortOrder.Ascending;
                    Sort(column.Index, order, true);
                    ContainerListViewEventHandler handler = ColumnClick;
                    if (handler != null)
                    {
                        handler(this, new ContainerListViewEventArgs(null, column, e.Location));
                    }
                }

                return;
            }

            ContainerListViewItem item = GetItemAt(e.Y - HeaderHeight + _verScrollBar.Value);
            _mouseDownItem = e.Button == MouseButtons.Left ? item : null;
            _mouseDownPoint = e.Location;
            if (e.Button == MouseButtons.Right)
            {
                ContainerListViewEventArgs args = new ContainerListViewEventArgs(item, ColumnAt(e.X), e.Location);
                if (item != null)
                {
                    Select(item, false);
                    OnPopItemContextMenu(args);
                }
                else
                {
                    OnPopContextMenu(args);
                }

                return;
            }

            if (item == null)
            {
                return;
            }

            int plusMinusLeft = item.Level * Indent;
            if (item.HasChildren && e.X >= plusMinusLeft && e.X < plusMinusLeft + Indent)
            {
                if (item.Expanded)
                {
                    item.Collapse();
                }
                else
                {
                    item.Expand();
                }

                return;
            }

            Select(item, AllowMultiSelect && (ModifierKeys & Keys.Control) != 0);
            FocusedItem = item;
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            Size drag = SystemInformation.DragSize;
            if (_mouseDownItem != null && e.Button == MouseButtons.Left
                && (Math.Abs(e.X - _mouseDownPoint.X) > drag.Width / 2 || Math.Abs(e.Y - _mouseDownPoint.Y) > drag.Height / 2))
            {
                ContainerListViewItem item = _mouseDownItem;
                _mouseDownItem = null;
                OnItemDrag(new ItemDragEventArgs(MouseButtons.Left, item));
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            _mouseDownItem = null;
            base.OnMouseUp(e);
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            int value = _verScrollBar.Value - Math.Sign(e.Delta) * RowHeight * 3;
            _verScrollBar.Value = Math.Max(_verScrollBar.Minimum, Math.Min(Math.Max(0, _verScrollBar.Maximum - _verScrollBar.LargeChange + 1), value));
            base.Invalidate();
            base.OnMouseWheel(e);
        }

        private void Select(ContainerListViewItem item, bool add)
        {
            // An item that may not join a multiple selection is selected alone.
            add = add && item.IsMultiSelectable;
            if (!add)
            {
                foreach (ContainerListViewItem selected in new ArrayList(_selectedItems))
                {
                    if (selected != item)
                    {
                        selected.Selected = false;
                    }
                }
            }

            item.Selected = !add || !item.Selected;
        }

        private void DrawRow(Graphics g, ContainerListViewItem item, List<ContainerListViewColumnHeader> columns, int y)
        {
            bool selected = item.Selected && (Focused || !HideSelection);
            if (selected)
            {
                using (Brush brush = new SolidBrush(ItemSelectedColor))
                {
                    g.FillRectangle(brush, 0, y, ClientSize.Width, RowHeight);
                }
            }
            else if (!item.BackColor.IsEmpty)
            {
                using (Brush brush = new SolidBrush(item.BackColor))
                {
                    g.FillRectangle(brush, 0, y, ClientSize.Width, RowHeight);
                }
            }

            if (GridLines)
            {
                using (Pen pen = new Pen(GridLineColor.IsEmpty ? SystemColors.ControlLight : GridLineColor))
                {
                    g.DrawLine(pen, 0, y + RowHeight - 1, ClientSize.Width, y + RowHeight - 1);
                }
            }

            Color textColor = selected ? SystemColors.HighlightText : ForeColor;
            int x = 0;
            foreach (ContainerListViewColumnHeader column in columns)
            {
                int index = column.Index;
                Rectangle cell = new Rectangle(x, y, column.Width, RowHeight);
                if (index == 0)
                {
                    int left = x + item.Level * Indent;
                    if (item.HasChildren && ShowPlusMinus)
                    {
                        TextRenderer.DrawText(g, item.Expanded ? "-" : "+", Font, new Rectangle(left, y, Indent, RowHeight), textColor);
                    }

                    left += Indent;
                    int imageIndex = selected && item.SelectedImageIndex >= 0 ? item.SelectedImageIndex : item.ImageIndex;
                    if (SmallImageList != null && imageIndex >= 0 && imageIndex < SmallImageList.Images.Count)
                    {
                        SmallImageList.Draw(g, left, y + (RowHeight - SmallImageList.ImageSize.Height) / 2, imageIndex);
                        left += SmallImageList.ImageSize.Width + 2;
                    }

                    cell = new Rectangle(left, y, Math.Max(0, x + column.Width - left), RowHeight);
                }

                Color cellColor = !selected && index < item.SubItems.Count && !item.SubItems[index].ForeColor.IsEmpty ? item.SubItems[index].ForeColor : textColor;
                TextRenderer.DrawText(g, CellText(item, index), Font, cell, cellColor, TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
                x += column.Width;
            }

            if (item == _focusedItem && Focused)
            {
                ControlPaint.DrawFocusRectangle(g, new Rectangle(0, y, ClientSize.Width - (_verScrollBar.Visible ? _verScrollBar.Width : 0), RowHeight));
            }
        }

        private ContainerListViewColumnHeader ColumnAt(int x)
        {
            int left = 0;
            foreach (ContainerListViewColumnHeader column in ShownColumns())
            {
                if (x >= left && x < left + column.Width)
                {
                    return column;
                }

                left += column.Width;
            }

            return null;
        }

        private List<ContainerListViewColumnHeader> ShownColumns()
        {
            List<ContainerListViewColumnHeader> columns = new List<ContainerListViewColumnHeader>();
            foreach (ContainerListViewColumnHeader column in Columns)
            {
                if (column.Visible)
                {
                    columns.Add(column);
                }
            }

            columns.Sort(delegate(ContainerListViewColumnHeader a, ContainerListViewColumnHeader b) { return a.DisplayIndex.CompareTo(b.DisplayIndex); });
            return columns;
        }

        private List<ContainerListViewItem> VisibleRows()
        {
            List<ContainerListViewItem> rows = new List<ContainerListViewItem>();
            AddRows(Items, rows);
            return rows;
        }

        private static void AddRows(ContainerListViewItemCollection items, List<ContainerListViewItem> rows)
        {
            foreach (ContainerListViewItem item in items)
            {
                rows.Add(item);
                if (item.Expanded)
                {
                    AddRows(item.Items, rows);
                }
            }
        }

        private void UpdateScrollBar()
        {
            int content = VisibleRows().Count * RowHeight;
            int view = Math.Max(1, ClientSize.Height - HeaderHeight);
            _verScrollBar.LargeChange = view;
            _verScrollBar.Maximum = Math.Max(0, content - 1);
            _verScrollBar.Visible = content > view;
            if (_verScrollBar.Value > Math.Max(0, content - view))
            {
                _verScrollBar.Value = Math.Max(0, content - view);
            }
        }

        private static void SortItems(ContainerListViewItemCollection items, IComparer comparer, bool recursive)
        {
            items.Sort(comparer);
            if (recursive)
            {
                foreach (ContainerListViewItem item in items)
                {
                    SortItems(item.Items, comparer, true);
                }
            }
        }

        // Sub-item i holds the text of column i; column 0 falls back to the item's own Text.
        private static string CellText(ContainerListViewItem item, int column)
        {
            string text = column < item.SubItems.Count ? item.SubItems[column].Text : null;
            return !string.IsNullOrEmpty(text) ? text : column == 0 ? item.Text : string.Empty;
        }

        // Hands the sort column's sub-items of two rows to the column's own comparer.
        private class SubItemComparer : IComparer
        {
            private readonly int _column;
            private readonly IComparer _comparer;

            public SubItemComparer(int column, IComparer comparer)
            {
                _column = column;
                _comparer = comparer;
            }

            public int Compare(object x, object y)
            {
                return _comparer.Compare(SubItem((ContainerListViewItem)x), SubItem((ContainerListViewItem)y));
            }

            private ContainerListViewSubItem SubItem(ContainerListViewItem item)
            {
                return _column < item.SubItems.Count ? item.SubItems[_column] : null;
            }
        }

        private class TextComparer : IComparer
        {
            private readonly int _column;
            private readonly int _sign;

            public TextComparer(int column, SortOrder order)
            {
                _column = column;
                _sign = order == SortOrder.Descending ? -1 : 1;
            }

            public int Compare(object x, object y)
            {
                return _sign * string.Compare(CellText((ContainerListViewItem)x, _column), CellText((ContainerListViewItem)y, _column), StringComparison.CurrentCultureIgnoreCase);
            }
        }
    }
}

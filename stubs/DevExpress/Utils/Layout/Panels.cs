// Stand-in for DevExpress (DevExpress.Utils.Layout): panels that stack or table their children, on the
// WinForms FlowLayoutPanel and TableLayoutPanel.
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Forms;

namespace DevExpress.Utils.Layout
{
    public enum StackPanelDirection { LeftToRight, RightToLeft, TopDown, BottomUp }
    public enum TablePanelEntityStyle { Absolute, Relative, AutoSize }

    public class StackPanel : FlowLayoutPanel, ISupportInitialize
    {
        StackPanelDirection layoutDirection;

        public StackPanel() { WrapContents = false; }

        public StackPanelDirection LayoutDirection
        {
            get { return layoutDirection; }
            set
            {
                layoutDirection = value;
                FlowDirection = value == StackPanelDirection.RightToLeft ? FlowDirection.RightToLeft
                    : value == StackPanelDirection.TopDown ? FlowDirection.TopDown
                    : value == StackPanelDirection.BottomUp ? FlowDirection.BottomUp : FlowDirection.LeftToRight;
            }
        }

        public void BeginInit() { }
        public void EndInit() { }
    }

    public abstract class TablePanelEntity
    {
        protected TablePanelEntity(TablePanelEntityStyle style, float size) { Style = style; Size = size; }
        public TablePanelEntityStyle Style { get; set; }
        /// <summary>
        /// Changing Size or Style on a column or row already in the collection does not reapply the
        /// WinForms styles here; only adding or removing entries does. DevExpress relays the table
        /// out on such changes.
        /// </summary>
        public float Size { get; set; }
        /// <summary>
        /// ApplyColumns and ApplyRows never read this value, so a hidden column or row still takes
        /// its space. In DevExpress, a column or row that is not visible collapses.
        /// </summary>
        public bool Visible { get; set; } = true;
        internal SizeType SizeType { get { return Style == TablePanelEntityStyle.Absolute ? SizeType.Absolute : Style == TablePanelEntityStyle.Relative ? SizeType.Percent : SizeType.AutoSize; } }
    }

    public class TablePanelColumn : TablePanelEntity
    {
        public TablePanelColumn() : base(TablePanelEntityStyle.Relative, 1) { }
        public TablePanelColumn(TablePanelEntityStyle style, float width) : base(style, width) { }
    }

    public class TablePanelRow : TablePanelEntity
    {
        public TablePanelRow() : base(TablePanelEntityStyle.Absolute, 26) { }
        public TablePanelRow(TablePanelEntityStyle style, float height) : base(style, height) { }
    }

    public class TablePanelEntityCollection<T> : Collection<T> where T : TablePanelEntity
    {
        readonly System.Action changed;
        internal TablePanelEntityCollection(System.Action changed) { this.changed = changed; }
        public void AddRange(T[] items) { foreach (var item in items) base.Add(item); changed(); }
        protected override void InsertItem(int index, T item) { base.InsertItem(index, item); changed(); }
        protected override void RemoveItem(int index) { base.RemoveItem(index); changed(); }
    }

    /// <summary>A table of columns and rows, sized absolutely or relatively.</summary>
    public class TablePanel : TableLayoutPanel, ISupportInitialize
    {
        readonly TablePanelEntityCollection<TablePanelColumn> columns;
        readonly TablePanelEntityCollection<TablePanelRow> rows;

        public TablePanel()
        {
            columns = new TablePanelEntityCollection<TablePanelColumn>(ApplyColumns);
            rows = new TablePanelEntityCollection<TablePanelRow>(ApplyRows);
        }

        public new TablePanelEntityCollection<TablePanelColumn> Columns { get { return columns; } }
        public new TablePanelEntityCollection<TablePanelRow> Rows { get { return rows; } }

        void ApplyColumns()
        {
            ColumnStyles.Clear();
            ColumnCount = columns.Count;
            foreach (var column in columns) ColumnStyles.Add(new ColumnStyle(column.SizeType, column.Size));
        }

        void ApplyRows()
        {
            RowStyles.Clear();
            RowCount = rows.Count;
            foreach (var row in rows) RowStyles.Add(new RowStyle(row.SizeType, row.Size));
        }

        public void BeginInit() { }
        public void EndInit() { }
    }
}

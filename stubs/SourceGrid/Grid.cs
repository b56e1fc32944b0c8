// Stand-in for SourceGrid (no package served): the grid control, drawn on a WinForms Control. It shows its
// cells in rows and columns (the fixed rows as headers); a click on a check box cell toggles it and raises
// the cell editor's Validated event.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using SourceGrid.Cells;
using CheckBox = SourceGrid.Cells.CheckBox;

namespace SourceGrid
{
    [Flags]
    public enum AutoSizeMode
    {
        None = 0,
        EnableAutoSize = 1,
        EnableStretch = 2,
    }

    public class ColumnInfo
    {
        private int _width = 80;

        internal ColumnInfo(Grid grid)
        {
            Grid = grid;
        }

        public int Width
        {
            get { return _width; }
            set { _width = Math.Max(0, value); Grid.Invalidate(); }
        }

        public AutoSizeMode AutoSizeMode { get; set; }

        internal Grid Grid { get; private set; }
    }

    public class RowInfo
    {
        internal RowInfo()
        {
            Height = 20;
        }

        public int Height { get; set; }
    }

    public class RowInfoCollection
    {
        private readonly Grid _grid;

        internal RowInfoCollection(Grid grid)
        {
            _grid = grid;
        }

        public int Count
        {
            get { return _grid.RowList.Count; }
        }

        public void Insert(int index)
        {
            _grid.InsertRow(index);
        }
    }

    public class ColumnInfoCollection
    {
        private readonly Grid _grid;

        internal ColumnInfoCollection(Grid grid)
        {
            _grid = grid;
        }

        public ColumnInfo this[int index]
        {
            get { return _grid.ColumnList[index]; }
        }

        public void Insert(int index)
        {
            _grid.InsertColumn(index);
        }
    }

    public class Grid : Control
    {
        internal readonly List<RowInfo> RowList = new List<RowInfo>();
        internal readonly List<ColumnInfo> ColumnList = new List<ColumnInfo>();
        private readonly List<List<ICell>> _cells = new List<List<ICell>>();

        public Grid()
        {
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.ResizeRedraw, true);
            BackColor = SystemColors.Window;
            Rows = new RowInfoCollection(this);
            Columns = new ColumnInfoCollection(this);
        }

        public RowInfoCollection Rows { get; private set; }

        public ColumnInfoCollection Columns { get; private set; }

        /// <summary>Number of rows at the top drawn as headers.</summary>
        public int FixedRows { get; set; }

        public ICell this[int row, int column]
        {
            get
            {
                return _cells[row][column];
            }
            set
            {
                _cells[row][column] = value;
                Invalidate();
            }
        }

        /// <summary>Sets the number of rows and columns, adding empty ones or dropping the last ones.</summary>
        public void Redim(int rows, int columns)
        {
            while (RowList.Count > rows)
            {
                RowList.RemoveAt(RowList.Count - 1);
                _cells.RemoveAt(_cells.Count - 1);
            }

            while (RowList.Count < rows)
            {
                InsertRow(RowList.Count);
            }

            while (ColumnList.Count > columns)
            {
                ColumnList.RemoveAt(ColumnList.Count - 1);
                foreach (List<ICell> row in _cells)
                {
                    row.RemoveAt(row.Count - 1);
                }
            }

            while (ColumnList.Count < columns)
            {
                InsertColumn(ColumnList.Count);
            }

            Invalidate();
        }

        internal void InsertRow(int index)
        {
            RowList.Insert(index, new RowInfo());
            _cells.Insert(index, new List<ICell>(new ICell[ColumnList.Count]));
            Invalidate();
        }

        internal void InsertColumn(int index)
        {
            ColumnList.Insert(index, new ColumnInfo(this));
            foreach (List<ICell> row in _cells)
            {
                row.Insert(index, null);
            }

            Invalidate();
        }

        /// <summary>
        /// Cells are always drawn from the control's top-left corner, with no scrolling.
        /// SourceGrid's grid scrolls when its rows or columns overflow it, but here rows past the
        /// bottom edge and columns past the right edge just go undrawn.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            int[] widths = ColumnWidths();
            int y = 0;
            for (int r = 0; r < RowList.Count; r++)
            {
                int x = 0;
                for (int c = 0; c < ColumnList.Count; c++)
                {
                    Rectangle bounds = new Rectangle(x, y, widths[c], RowList[r].Height);
                    DrawCell(e.Graphics, _cells[r][c], bounds, r < FixedRows);
                    x += widths[c];
                }

                y += RowList[r].Height;
            }

            base.OnPaint(e);
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            int row = -1;
            for (int r = 0, y = 0; r < RowList.Count; y += RowList[r].Height, r++)
            {
                if (e.Y >= y && e.Y < y + RowList[r].Height)
                {
                    row = r;
                }
            }

            int column = -1;
            int[] widths = ColumnWidths();
            for (int c = 0, x = 0; c < widths.Length; x += widths[c], c++)
            {
                if (e.X >= x && e.X < x + widths[c])
                {
                    column = c;
                }
            }

            if (row < FixedRows || column < 0)
            {
                return;
            }

            CheckBox checkBox = _cells[row][column] as CheckBox;
            if (checkBox != null)
            {
                checkBox.Value = !(checkBox.Value is bool && (bool)checkBox.Value);
                Invalidate();
                checkBox.Editor.OnValidated(this);
            }
        }

        // Stretchable columns share out the width left over by the others.
        private int[] ColumnWidths()
        {
            // In this stub, stretchable columns take the spare width on every paint and every
            // click. SourceGrid stretches them only when asked, for example through
            // Columns.StretchToFit or AutoStretchColumnsToFitWidth. Example: a client width of 300
            // and columns of 80, 80 (stretch) and 80 (stretch) leave 60 spare, so each stretchable
            // column is drawn 110 wide.
            int[] widths = new int[ColumnList.Count];
            int total = 0;
            int stretchable = 0;
            for (int c = 0; c < widths.Length; c++)
            {
                widths[c] = ColumnList[c].Width;
                total += widths[c];
                if ((ColumnList[c].AutoSizeMode & AutoSizeMode.EnableStretch) != 0)
                {
                    stretchable++;
                }
            }

            int spare = ClientSize.Width - total;
            if (spare > 0 && stretchable > 0)
            {
                for (int c = 0; c < widths.Length; c++)
                {
                    if ((ColumnList[c].AutoSizeMode & AutoSizeMode.EnableStretch) != 0)
                    {
                        widths[c] += spare / stretchable;
                    }
                }
            }

            return widths;
        }

        private void DrawCell(Graphics g, ICell cell, Rectangle bounds, bool fixedRow)
        {
            bool header = fixedRow || (cell != null && cell.View != null && cell.View.Header);
            if (header)
            {
                ControlPaint.DrawButton(g, bounds, ButtonState.Normal);
            }
            else
            {
                g.DrawRectangle(SystemPens.ControlLight, bounds);
            }

            if (cell is CheckBox)
            {
                Rectangle box = new Rectangle(bounds.X + (bounds.Width - 13) / 2, bounds.Y + (bounds.Height - 13) / 2, 13, 13);
                bool isChecked = cell.Value is bool && (bool)cell.Value;
                ControlPaint.DrawCheckBox(g, box, (isChecked ? ButtonState.Checked : ButtonState.Normal) | (Enabled ? 0 : ButtonState.Inactive));
            }
            else if (cell != null && cell.Value != null)
            {
                TextRenderer.DrawText(g, cell.Value.ToString(), Font, bounds, Enabled ? ForeColor : SystemColors.GrayText, TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
            }
        }
    }
}

// Stand-in for SourceGrid (no package served): the cells the security form puts in its grid - text cells,
// column headers and check boxes - with the editor event raised when a check box is changed.
using System;

namespace SourceGrid
{
    public class CellContextEventArgs : EventArgs
    {
    }

    public delegate void CellContextEventHandler(object sender, CellContextEventArgs e);
}

namespace SourceGrid.Cells.Views
{
    /// <summary>How a cell is drawn.</summary>
    public interface IView
    {
        bool Header { get; }
    }

    public class Cell : IView
    {
        public static readonly Cell Default = new Cell();

        public virtual bool Header
        {
            get { return false; }
        }
    }

    public class ColumnHeader : Cell
    {
        public static new readonly ColumnHeader Default = new ColumnHeader();

        public override bool Header
        {
            get { return true; }
        }
    }
}

namespace SourceGrid.Cells.Editors
{
    /// <summary>Edits a cell's value; Validated is raised once a change is committed.</summary>
    public class EditorBase
    {
        public event CellContextEventHandler Validated;

        internal void OnValidated(object sender)
        {
            CellContextEventHandler handler = Validated;
            if (handler != null)
            {
                handler(sender, new CellContextEventArgs());
            }
        }
    }
}

namespace SourceGrid.Cells
{
    using SourceGrid.Cells.Editors;
    using SourceGrid.Cells.Views;

    public interface ICell
    {
        object Value { get; set; }

        object Tag { get; set; }

        IView View { get; set; }

        EditorBase Editor { get; }
    }

    public class Cell : ICell
    {
        public Cell()
            : this(null)
        {
        }

        public Cell(object value)
        {
            Value = value;
            View = Views.Cell.Default;
        }

        public object Value { get; set; }

        public object Tag { get; set; }

        public IView View { get; set; }

        public EditorBase Editor { get; protected set; }
    }

    public class ColumnHeader : Cell
    {
        public ColumnHeader(string caption)
            : base(caption)
        {
            View = Views.ColumnHeader.Default;
        }
    }

    /// <summary>A check box cell: its Value is a bool, toggled by a click.</summary>
    public class CheckBox : Cell
    {
        public CheckBox()
            : base(false)
        {
            Editor = new EditorBase();
        }
    }
}

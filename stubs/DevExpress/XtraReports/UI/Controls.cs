// Stand-in for DevExpress (DevExpress.XtraReports.UI): labels, tables (rows and cells), lines, page info,
// sub-reports, rich text and summaries. They keep what the code sets; tables hold their rows and rows
// their cells as child controls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace DevExpress.XtraReports.UI
{
    public enum SummaryRunning { None, Group, Page, Report }

    /// <summary>Makes a label print the sum of its bound values over a group or the report.</summary>
    public class XRSummary
    {
        public SummaryRunning Running { get; set; }
        public bool IgnoreNullValues { get; set; }
        public string FormatString { get; set; }
    }

    public class XRLabel : XRControl
    {
        public XRSummary Summary { get; set; }
    }

    public class XRLine : XRControl { }

    public class XRPageInfo : XRControl
    {
        public XtraPrinting.PageInfo PageInfo { get; set; } = XtraPrinting.PageInfo.NumberOfTotal;
        /// <summary>A composite format for the printed value, e.g. "Page {0} of {1}".</summary>
        public string Format { get; set; }
    }

    public class XRSubreport : XRControl
    {
        /// <summary>The report printed in this control's place.</summary>
        public XtraReport ReportSource { get; set; }
    }

    public class XRRichText : XRControl
    {
        /// <summary>The RTF content; its plain text is what prints.</summary>
        public string SerializableRtfString { get; set; }
    }

    public class XRTable : XRControl
    {
        readonly XRTableRowCollection rows;

        public XRTable() { rows = new XRTableRowCollection(Controls); }

        public XRTableRowCollection Rows { get { return rows; } }

        /// <summary>The table is as high as its rows together.</summary>
        public override float HeightF
        {
            get { return rows.Count == 0 ? base.HeightF : rows.Sum(r => r.HeightF); }
            set { base.HeightF = value; }
        }

        /// <summary>Inserts a new row with as many cells as the given row, just below it.</summary>
        public XRTableRow InsertRowBelow(XRTableRow baseRow)
        {
            var row = new XRTableRow();
            foreach (XRTableCell cell in baseRow.Cells) row.Cells.Add(new XRTableCell { WidthF = cell.WidthF });
            rows.Insert(rows.IndexOf(baseRow) + 1, row);
            return row;
        }
    }

    public class XRTableRow : XRControl
    {
        readonly XRTableCellCollection cells;

        public XRTableRow() { cells = new XRTableCellCollection(Controls); }

        public XRTableCellCollection Cells { get { return cells; } }
        public double Weight { get; set; } = 1;
    }

    public class XRTableCell : XRLabel
    {
        public double Weight { get; set; } = 1;
    }

    /// <summary>Typed view of a table's child controls.</summary>
    public class XRTableRowCollection : IEnumerable<XRTableRow>
    {
        readonly XRControlCollection controls;
        internal XRTableRowCollection(XRControlCollection controls) { this.controls = controls; }

        public int Count { get { return controls.Count; } }
        public XRTableRow this[int index] { get { return (XRTableRow)controls[index]; } }
        public void Add(XRTableRow row) { controls.Add(row); }
        public void AddRange(XRTableRow[] rows) { controls.AddRange(rows); }
        public void Insert(int index, XRTableRow row) { controls.Insert(index, row); }
        public int IndexOf(XRTableRow row) { return controls.IndexOf(row); }
        public IEnumerator<XRTableRow> GetEnumerator() { return controls.Cast<XRTableRow>().GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    /// <summary>Typed view of a row's child controls.</summary>
    public class XRTableCellCollection : IEnumerable<XRTableCell>
    {
        readonly XRControlCollection controls;
        internal XRTableCellCollection(XRControlCollection controls) { this.controls = controls; }

        public int Count { get { return controls.Count; } }
        public XRTableCell this[int index] { get { return (XRTableCell)controls[index]; } }
        public void Add(XRTableCell cell) { controls.Add(cell); }
        public void AddRange(XRTableCell[] cells) { controls.AddRange(cells); }
        public void Remove(XRTableCell cell) { controls.Remove(cell); }
        public IEnumerator<XRTableCell> GetEnumerator() { return controls.Cast<XRTableCell>().GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    public enum FieldType { None, String, DateTime, TimeSpan, Byte, Int16, Int32, Float, Double, Decimal, Boolean, Guid }

    /// <summary>A field computed from an expression over the data (kept; bindings to it print nothing).</summary>
    public class CalculatedField : Component
    {
        public string Name { get; set; }
        public string DataMember { get; set; }
        public string Expression { get; set; }
        public FieldType FieldType { get; set; }
    }

    public class CalculatedFieldCollection : List<CalculatedField> { }
}

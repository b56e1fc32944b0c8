// Stand-in for DevExpress (DevExpress.XtraGrid): column (footer) and group summaries, and conditional
// format rules. The view computes the summaries over its rows and shows them in the footer and the
// group rows; format rules colour the cells they match.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using DevExpress.Data;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;

namespace DevExpress.XtraGrid
{
    public class GridSummaryItem
    {
        public GridSummaryItem() { }
        public GridSummaryItem(SummaryItemType summaryType, string fieldName, string displayFormat)
        {
            SummaryType = summaryType; FieldName = fieldName ?? string.Empty; DisplayFormat = displayFormat ?? string.Empty;
        }

        public SummaryItemType SummaryType { get; set; } = SummaryItemType.None;
        public string FieldName { get; set; } = string.Empty;
        /// <summary>A composite format for the value, e.g. "{0:n2}" or "Count = {0}".</summary>
        public string DisplayFormat { get; set; } = string.Empty;
        public object Tag { get; set; }

        /// <summary>The summary of the values: sum, count, min, max or average; null when it has none.</summary>
        internal object Calculate(IEnumerable<object> values)
        {
            var list = values.Where(v => v != null && !(v is DBNull)).ToList();
            switch (SummaryType)
            {
                case SummaryItemType.Count: return list.Count;
                case SummaryItemType.Sum: return list.Count == 0 ? 0m : list.Sum(v => ToDecimal(v));
                case SummaryItemType.Average: return list.Count == 0 ? null : list.Average(v => ToDecimal(v));
                case SummaryItemType.Min: return list.Count == 0 ? null : list.OrderBy(v => v, ValueComparer.Default).First();
                case SummaryItemType.Max: return list.Count == 0 ? null : list.OrderBy(v => v, ValueComparer.Default).Last();
            }
            return null;
        }

        static decimal ToDecimal(object value)
        {
            try { return Convert.ToDecimal(value); }
            catch (Exception e) when (e is FormatException || e is InvalidCastException || e is OverflowException) { return 0m; }
        }

        /// <summary>The value as the display format shows it.</summary>
        public string GetDisplayText(object value)
        {
            if (value == null) return string.Empty;
            if (DisplayFormat.Length == 0) return Convert.ToString(value);
            try { return DisplayFormat.Contains("{") ? string.Format(DisplayFormat, value) : string.Format("{0:" + DisplayFormat + "}", value); }
            catch (FormatException) { return Convert.ToString(value); }
        }
    }

    public class GridColumnSummaryItem : GridSummaryItem
    {
        public GridColumnSummaryItem() { }
        public GridColumnSummaryItem(SummaryItemType summaryType) : base(summaryType, string.Empty, string.Empty) { }
        public GridColumnSummaryItem(SummaryItemType summaryType, string fieldName, string displayFormat) : base(summaryType, fieldName, displayFormat) { }
        public GridColumnSummaryItem(SummaryItemType summaryType, string fieldName, string displayFormat, object tag) : base(summaryType, fieldName, displayFormat) { Tag = tag; }
    }

    public class GridGroupSummaryItem : GridSummaryItem
    {
        public GridGroupSummaryItem() { }
        public GridGroupSummaryItem(SummaryItemType summaryType, string fieldName, GridColumn showInGroupColumnFooter, string displayFormat)
            : base(summaryType, fieldName, displayFormat)
        {
            ShowInGroupColumnFooter = showInGroupColumnFooter;
        }
        public GridColumn ShowInGroupColumnFooter { get; set; }
    }

    /// <summary>The summaries of one column, shown in the footer under it.</summary>
    public class GridColumnSummaryItemCollection : Collection<GridColumnSummaryItem>
    {
        readonly GridColumn column;
        internal GridColumnSummaryItemCollection(GridColumn column) { this.column = column; }
        public void AddRange(GridSummaryItem[] items)
        {
            foreach (var item in items)
                Add(item as GridColumnSummaryItem ?? new GridColumnSummaryItem(item.SummaryType, item.FieldName, item.DisplayFormat, item.Tag));
        }
        public GridColumnSummaryItem Add(SummaryItemType type, string fieldName, string displayFormat)
        {
            var item = new GridColumnSummaryItem(type, fieldName, displayFormat);
            Add(item);
            return item;
        }
        protected override void InsertItem(int index, GridColumnSummaryItem item)
        {
            if (string.IsNullOrEmpty(item.FieldName)) item.FieldName = column.FieldName;
            base.InsertItem(index, item);
            column.View?.Invalidate();
        }
    }

    /// <summary>The summaries shown in the group rows.</summary>
    public class GridGroupSummaryItemCollection : Collection<GridGroupSummaryItem>
    {
        public void AddRange(GridSummaryItem[] items)
        {
            foreach (var item in items)
                Add(item as GridGroupSummaryItem ?? new GridGroupSummaryItem(item.SummaryType, item.FieldName, null, item.DisplayFormat));
        }
        public GridGroupSummaryItem Add(SummaryItemType type, string fieldName, GridColumn showInColumn, string displayFormat)
        {
            var item = new GridGroupSummaryItem(type, fieldName, showInColumn, displayFormat);
            Add(item);
            return item;
        }
    }

    /// <summary>A rule that gives the cells of a column (or of the column it applies to) an appearance.</summary>
    public class GridFormatRule
    {
        public string Name { get; set; }
        public GridColumn Column { get; set; }
        public GridColumn ColumnApplyTo { get; set; }
        public FormatConditionRuleBase Rule { get; set; }
        public bool ApplyToRow { get; set; }
        public bool Enabled { get; set; } = true;
        public object Tag { get; set; }
    }

    public class GridFormatRuleCollection : Collection<GridFormatRule>
    {
        public void AddRange(GridFormatRule[] rules) { foreach (var rule in rules) Add(rule); }
    }

    /// <summary>Orders values: nulls first, numbers by value, strings without regard to case, else by IComparable.</summary>
    internal class ValueComparer : IComparer<object>, IComparer
    {
        public static readonly ValueComparer Default = new ValueComparer();

        public int Compare(object x, object y)
        {
            bool xNull = x == null || x is DBNull, yNull = y == null || y is DBNull;
            if (xNull || yNull) return xNull == yNull ? 0 : xNull ? -1 : 1;
            if (DevExpress.Utils.FormatInfo.IsNumber(x) && DevExpress.Utils.FormatInfo.IsNumber(y)) return Convert.ToDecimal(x).CompareTo(Convert.ToDecimal(y));
            if (x is string && y is string) return string.Compare((string)x, (string)y, StringComparison.CurrentCultureIgnoreCase);
            if (x.GetType() == y.GetType() && x is IComparable) return ((IComparable)x).CompareTo(y);
            if (x is IComparable)
            {
                try { return ((IComparable)x).CompareTo(y); }
                catch (ArgumentException) { }
            }
            return string.Compare(Convert.ToString(x), Convert.ToString(y), StringComparison.CurrentCultureIgnoreCase);
        }
    }
}

/*
 * Helpers for report snap-ins that shape lists of report rows. SetTotals appends a bold row of
 * per-column sums, and SetRowIndexes sorts the rows and puts a running "#" cell in front of each.
 * ToReportRow builds one row from a data-driven info object for a chosen list of columns, looking
 * up each attribute for the logged-on user. If SetTotals runs before SetRowIndexes, the totals row
 * is sorted and numbered along with the data rows.
 */
using System;
using System.Collections.Generic;

namespace CMS.Ui.Reports.SnapIn
{
    /// <summary>
    /// Base Class of ReorSnapIns should not have attributes
    /// </summary>
    public abstract class AReportBase
    {
        #region protected
        /// <summary>
        /// Only cells whose title is in columns are summed, and empty-string values are skipped.
        /// For example, int cells 2 and 3 under "Qty" give a total of 5.
        /// </summary>
        protected void SetTotals(ref List<CMS.Business.Reports.IReportRow> rows, List<string> columns)
        {

            // An empty list gets no totals row, and returning here also protects the later read of
            // rows[0].
            if (rows.Count == 0)
            {
                return;
            }

            Dictionary<string, object> totalrows = new Dictionary<string, object>();

            foreach (CMS.Business.Reports.ReportRow row in rows)
            {
                foreach (CMS.Business.Reports.ReportCell cell in row.Cells)
                {
                    if (columns.Contains(cell.Title) && !(cell.Value is string && ((string)cell.Value).Length == 0))
                    {
                        if (!totalrows.ContainsKey(cell.Title))
                        {
                            // The first counted value of a column sets the type of its running
                            // total. Types not listed here are totalled as decimal.
                            if (cell.Value is decimal)
                            {
                                totalrows[cell.Title] = decimal.Zero;
                            }
                            else if (cell.Value is int)
                            {
                                totalrows[cell.Title] = 0;
                            }
                            else if (cell.Value is long)
                            {
                                totalrows[cell.Title] = (long)0;
                            }
                            else if (cell.Value is double)
                            {
                                totalrows[cell.Title] = 0.0;
                            }
                            else
                            {
                                totalrows[cell.Title] = decimal.Zero;
                            }
                        }


                        if (cell.Value is int)
                        {
                            int value = (int)totalrows[cell.Title];
                            value += Convert.ToInt32(cell.Value);
                            totalrows[cell.Title] = value;
                        }
                        else if (cell.Value is long)
                        {
                            long value = (long)totalrows[cell.Title];
                            value += Convert.ToInt64(cell.Value);
                            totalrows[cell.Title] = value;
                        }
                        else if (cell.Value is double)
                        {
                            double value = (double)totalrows[cell.Title];
                            value += (double)cell.Value;
                            totalrows[cell.Title] = value;
                        }
                        else
                        {
                            // This branch also handles decimals and any other type, using
                            // Convert.ToDecimal.
                            decimal value = (decimal)totalrows[cell.Title];
                            value += Convert.ToDecimal(cell.Value);
                            totalrows[cell.Title] = value;
                        }
                    }
                }
            }

            CMS.Business.Reports.IReportRow r = new CMS.Business.Reports.ReportRow();

            CMS.Business.Reports.IReportRow row0 = rows[0];
            foreach (CMS.Business.Reports.ReportCell cell in row0.Cells)
            {
                // Columns with no total get an empty string, so the totals row keeps the first
                // row's cell order, titles and widths.
                object v = totalrows.ContainsKey(cell.Title) ? totalrows[cell.Title] : string.Empty;
                CMS.Business.Reports.ReportCell total = new CMS.Business.Reports.ReportCell(cell.Title, string.Empty, cell.Title, v, cell.Width);
                total.Bold = true;
                r.Cells.Add(total);
            }
            // The totals row goes at the end of the same list object the caller passed in.
            rows.Add(r);

        }
        /// <summary>
        /// Orders dates from earliest to latest by delegating to DateTime.CompareTo.
        /// </summary>
        protected class MonthComparer : IComparer<DateTime>
        {
            public int Compare(DateTime x, DateTime y)
            {
                return x.CompareTo(y);
            }
        }

        /// <summary>
        /// Sorts with ReportRowComparer, then builds new rows that start with a "#" cell numbered
        /// from 1 and reuse the original cell objects. Three rows get the numbers 1, 2 and 3.
        /// </summary>
        protected void SetRowIndexes(ref List<CMS.Business.Reports.IReportRow> rows)
        {
            rows.Sort(new CMS.Business.Reports.ReportRowComparer());
            List<CMS.Business.Reports.IReportRow> temp = new List<CMS.Business.Reports.IReportRow>();
            for (int i = 0; i < rows.Count; i++)
            {
                CMS.Business.Reports.ReportRow r = new CMS.Business.Reports.ReportRow();
                r.Cells.Add(new CMS.Business.Reports.ReportCell("#", string.Empty, "#", i + 1,
                    CMS.Business.Reports.ReportCell.NUMBER_WIDTH));
                foreach (CMS.Business.Reports.ReportCell reportrow in rows[i].Cells)
                {
                    r.Cells.Add(reportrow);
                }
                temp.Add(r);
            }
            // The ref parameter is reassigned because the numbered rows live in a new list; the
            // caller's variable then points to that list.
            rows = temp;
        }
        #endregion
        /// <summary>
        /// Each column becomes one cell of width 100. A column with no attribute gets a placeholder
        /// cell named after the column, and a null attribute value becomes an empty string.
        /// </summary>
        protected CMS.Business.Reports.ReportRow ToReportRow(CMS.Business.DataDriven.IDataDrivenInfo info, List<string> columns)
        {
            var row = new CMS.Business.Reports.ReportRow();
            foreach (string col in columns)
            {
                CMS.Business.DataDriven.IDataDrivenAttribute attribute = CMS.Business.Reports.ReportsUtil.Instance.GetAttribute(col, info, CMS.Ui.Util.Authentication.Instance.LoggedOnUser);
                if (attribute == null)
                {
                    row.Cells.Add(new CMS.Business.Reports.ReportCell(col, string.Empty, col, string.Empty, 100));
                }
                else
                {
                    row.Cells.Add(new CMS.Business.Reports.ReportCell(attribute.Model.Name, string.Empty, attribute.Model.Name, attribute.Value != null ? attribute.Value : string.Empty, 100));
                }
            }
            return row;
        }
    }
}

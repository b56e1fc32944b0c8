// Stand-in for DevExpress (DevExpress.XtraReports.UI): builds a report's document as pages of text lines.
// The bands print in their order for each row of the report's data (group headers where their fields'
// values change, the detail band, detail report bands over their rows, group footers); a control prints
// its text, or the value its Text binding names in the current row, formatted with the binding's format
// string; a summary prints the sum (or count, average, minimum, maximum) over its group or the report.
// Layout, fonts, borders and images are not rendered.
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using DevExpress.XtraPrinting;

namespace DevExpress.XtraReports.UI
{
    internal sealed class ReportDocumentBuilder
    {
        /// <summary>
        /// Every page here holds a fixed 66 text lines, less the header and footer lines but never
        /// under 10 for the body; DevExpress breaks pages by band heights against the page's paper
        /// size and margins.
        /// </summary>
        const int LinesPerPage = 66;
        const string PageBreakMark = "\f", PageMark = "\u0001P\u0001", PageCountMark = "\u0001C\u0001";

        /// <summary>The data a band prints from: its data member path, current row and the rows of its group.</summary>
        sealed class Scope
        {
            public string Member;
            public object Row;
            public IList<object> Rows;
        }

        readonly List<Scope> scopes = new List<Scope>();
        readonly List<string> body = new List<string>();
        // The rows of the reports and detail reports being printed, innermost last (what report summaries add up).
        readonly Stack<IList<object>> reportRows = new Stack<IList<object>>();

        public static List<Page> Build(XtraReport report)
        {
            var builder = new ReportDocumentBuilder();
            var rows = RowsOf(report.DataSource, report.DataMember ?? string.Empty);
            builder.scopes.Add(new Scope { Member = report.DataMember ?? string.Empty, Row = rows.FirstOrDefault(), Rows = rows });
            // The page header and footer lines are worked out once, from the report's first row,
            // and repeated on every page, with only the page number marks swapped in; DevExpress
            // prints these bands anew on each page.
            var header = builder.LinesOf(report.Bands[BandKind.TopMargin]).Concat(builder.LinesOf(report.Bands[BandKind.PageHeader])).ToList();
            var footer = builder.LinesOf(report.Bands[BandKind.PageFooter]).Concat(builder.LinesOf(report.Bands[BandKind.BottomMargin])).ToList();
            builder.PrintReport(report, rows);
            return Paginate(header, builder.body, footer);
        }

        /// <summary>The lines of a report printed inside another (a sub-report): its report header, rows and footer.</summary>
        static IEnumerable<string> BodyOf(XtraReport report)
        {
            var builder = new ReportDocumentBuilder();
            var rows = RowsOf(report.DataSource, report.DataMember ?? string.Empty);
            builder.scopes.Add(new Scope { Member = report.DataMember ?? string.Empty, Row = rows.FirstOrDefault(), Rows = rows });
            builder.PrintReport(report, rows);
            return builder.body.Where(line => line != PageBreakMark);
        }

        void PrintReport(XtraReport report, IList<object> rows) { PrintRows(report, rows); }

        /// <summary>Prints the bands of a report or detail report band: its header, the bands for each row, its footer.</summary>
        void PrintRows(XtraReportBase owner, IList<object> rows)
        {
            if (rows.Count == 0 && !owner.ReportPrintOptions.PrintOnEmptyDataSource) return;
            reportRows.Push(rows);
            string ownerMember = scopes[scopes.Count - 1].Member;
            PrintInScope(owner.Bands[BandKind.ReportHeader], ownerMember, rows.FirstOrDefault(), rows);
            PrintEachRow(owner, rows);
            PrintInScope(owner.Bands[BandKind.ReportFooter], ownerMember, rows.LastOrDefault(), rows);
            reportRows.Pop();
        }

        void PrintEachRow(XtraReportBase owner, IList<object> rows)
        {
            var headers = owner.Bands.OfType<GroupHeaderBand>().OrderByDescending(h => h.Level).ToList();
            var footers = owner.Bands.OfType<GroupFooterBand>().ToList();
            var detail = owner.Bands[BandKind.Detail] as DetailBand;
            var detailReports = owner.Bands.OfType<DetailReportBand>().Where(b => b.Visible).OrderBy(b => b.Level).ToList();
            var scope = scopes[scopes.Count - 1];
            string member = scope.Member;

            var sortFields = headers.SelectMany(h => h.GroupFields).Concat(detail == null ? Enumerable.Empty<GroupField>() : detail.SortFields).ToList();
            rows = Sort(rows, sortFields, member);

            var starts = new int[headers.Count];
            for (int i = 0; i < rows.Count; i++)
            {
                int changed = i == 0 ? 0 : FirstChangedGroup(headers, rows[i - 1], rows[i], member);
                if (i > 0)
                    for (int g = headers.Count - 1; g >= changed; g--) CloseGroup(headers[g], footers, rows, starts[g], i);
                for (int g = changed; g < headers.Count; g++)
                {
                    starts[g] = i;
                    PrintInScope(headers[g], member, rows[i], rows);
                }
                PrintInScope(detail, member, rows[i], rows);
                foreach (var detailReport in detailReports)
                {
                    var inner = new Scope { Member = ChildMember(member, detailReport), Row = rows[i], Rows = rows };
                    scopes.Add(inner);
                    var childRows = ChildRows(detailReport, member, rows[i]);
                    inner.Row = childRows.FirstOrDefault();
                    inner.Rows = childRows;
                    PrintBandBreaks(detailReport, () => PrintRows(detailReport, childRows));
                    scopes.RemoveAt(scopes.Count - 1);
                }
            }
            for (int g = headers.Count - 1; g >= 0; g--) CloseGroup(headers[g], footers, rows, rows.Count == 0 ? 0 : starts[g], rows.Count);
            foreach (var footer in footers.Where(f => headers.All(h => h.Level != f.Level)))
                PrintInScope(footer, member, rows.LastOrDefault(), rows);
        }

        void CloseGroup(GroupHeaderBand header, List<GroupFooterBand> footers, IList<object> rows, int start, int end)
        {
            var groupRows = rows.Skip(start).Take(end - start).ToList();
            foreach (var footer in footers.Where(f => f.Level == header.Level))
                PrintInScope(footer, scopes[scopes.Count - 1].Member, groupRows.LastOrDefault(), groupRows);
        }

        void PrintInScope(Band band, string member, object row, IList<object> rows)
        {
            if (band == null) return;
            scopes.Add(new Scope { Member = member, Row = row, Rows = rows });
            Print(band);
            scopes.RemoveAt(scopes.Count - 1);
        }

        void Print(Band band)
        {
            if (band == null || !band.Visible) return;
            PrintBandBreaks(band, () => body.AddRange(LinesOf(band)));
        }

        void PrintBandBreaks(Band band, Action print)
        {
            if (band.PageBreak == PageBreak.BeforeBand) body.Add(PageBreakMark);
            print();
            if (band.PageBreak == PageBreak.AfterBand) body.Add(PageBreakMark);
        }

        /// <summary>A band's controls, top to bottom: controls side by side share a line, tables print a line a row.</summary>
        List<string> LinesOf(Band band)
        {
            var lines = new List<string>();
            if (band == null || !band.Visible) return lines;
            var line = new List<string>();
            float lineTop = float.NaN;
            Action flush = () => { if (line.Count > 0) lines.Add(string.Join("  ", line)); line.Clear(); };
            // Only each control's own Visible setting counts here; the formatting rules, which in
            // DevExpress can hide a control wherever their condition holds, are not applied.
            foreach (var control in band.Controls.Where(c => c.Visible).OrderBy(c => c.TopF).ThenBy(c => c.LeftF))
            {
                if (control is XRTable || control is XRSubreport || control is XRChart)
                {
                    flush();
                    lines.AddRange(BlockOf(control));
                    continue;
                }
                if (control.TopF != lineTop) flush();
                lineTop = control.TopF;
                string text = TextOf(control);
                if (!string.IsNullOrEmpty(text)) line.AddRange(text.Replace("\r", string.Empty).Split('\n'));
            }
            flush();
            return lines;
        }

        IEnumerable<string> BlockOf(XRControl control)
        {
            var table = control as XRTable;
            if (table != null)
                return table.Rows.Where(r => r.Visible)
                    .Select(r => string.Join("  ", r.Cells.Where(c => c.Visible).Select(TextOf).Select(t => t.Replace("\r", string.Empty).Replace('\n', ' '))))
                    .Where(l => l.Trim().Length > 0).ToList();
            var subreport = control as XRSubreport;
            if (subreport != null) return subreport.ReportSource == null ? Enumerable.Empty<string>() : BodyOf(subreport.ReportSource);
            return ((XRChart)control).PrintLines();
        }

        string TextOf(XRControl control)
        {
            var pageInfo = control as XRPageInfo;
            if (pageInfo != null) return PageInfoText(pageInfo);
            var binding = control.DataBindings["Text"] ?? control.DataBindings["Rtf"];
            var label = control as XRLabel;
            if (binding != null && label != null && label.Summary != null && label.Summary.Running != SummaryRunning.None)
                return Format(Summarize(label.Summary, binding), string.IsNullOrEmpty(label.Summary.FormatString) ? binding.FormatString : label.Summary.FormatString);
            if (binding != null)
            {
                object value;
                return Resolve(binding.DataMember, scopes.Count - 1, out value) ? Format(value, binding.FormatString) : string.Empty;
            }
            var richText = control as XRRichText;
            if (richText != null && !string.IsNullOrEmpty(richText.SerializableRtfString)) return PlainText(richText.SerializableRtfString);
            return control.Text;
        }

        static string PageInfoText(XRPageInfo pageInfo)
        {
            switch (pageInfo.PageInfo)
            {
                case XtraPrinting.PageInfo.DateTime: return Format(DateTime.Now, pageInfo.Format);
                case XtraPrinting.PageInfo.Number: return Format(PageMark, pageInfo.Format);
                case XtraPrinting.PageInfo.NumberOfTotal:
                    return string.Format(string.IsNullOrEmpty(pageInfo.Format) ? "{0} / {1}" : pageInfo.Format, PageMark, PageCountMark);
                // Other kinds, such as Roman page numbers or the user name, print the control's
                // own text in this stub instead of the value DevExpress fills in.
                default: return pageInfo.Text;
            }
        }

        object Summarize(XRSummary summary, XRBinding binding)
        {
            var rows = summary.Running == SummaryRunning.Report ? reportRows.Peek() : scopes[scopes.Count - 1].Rows;
            var values = new List<object>();
            foreach (var row in rows)
            {
                scopes.Add(new Scope { Member = scopes[scopes.Count - 1].Member, Row = row, Rows = rows });
                object value;
                if (Resolve(binding.DataMember, scopes.Count - 1, out value) && value != null && value != DBNull.Value) values.Add(value);
                scopes.RemoveAt(scopes.Count - 1);
            }
            // This stub always adds the values up, and a value that does not parse as a number
            // adds 0; in DevExpress an XRSummary applies its chosen function, such as count,
            // average, minimum or maximum.
            return values.Sum(v => { decimal d; return decimal.TryParse(Convert.ToString(v, CultureInfo.InvariantCulture), NumberStyles.Any, CultureInfo.InvariantCulture, out d) ? d : 0m; });
        }

        /// <summary>Finds a data member: relative to the innermost band whose data member it starts with, else from the report's row.</summary>
        bool Resolve(string path, int scopeIndex, out object value)
        {
            value = null;
            if (string.IsNullOrEmpty(path)) return false;
            for (int i = scopeIndex; i >= 0; i--)
            {
                var scope = scopes[i];
                if (scope.Member.Length > 0 && path.StartsWith(scope.Member + ".", StringComparison.Ordinal))
                    return DataPath.ValueOf(scope.Row, path.Substring(scope.Member.Length + 1), out value);
                if (DataPath.ValueOf(scope.Row, path, out value)) return true;
            }
            return false;
        }

        static string ChildMember(string parentMember, DetailReportBand band)
        {
            return string.IsNullOrEmpty(band.DataMember) ? parentMember : band.DataMember;
        }

        /// <summary>A detail report band's rows: its data member of the current row, else its own data source's list.</summary>
        static IList<object> ChildRows(DetailReportBand band, string parentMember, object parentRow)
        {
            string member = band.DataMember ?? string.Empty;
            if (member.Length == 0) return band.DataSource == null ? new List<object> { parentRow } : RowsOf(band.DataSource, member);
            string relative = parentMember.Length > 0 && member.StartsWith(parentMember + ".", StringComparison.Ordinal) ? member.Substring(parentMember.Length + 1) : member;
            object value;
            if (parentRow != null && DataPath.ValueOf(parentRow, relative, out value)) return DataPath.ListOf(value);
            return band.DataSource == null ? new List<object>() : RowsOf(band.DataSource, member);
        }

        static IList<object> RowsOf(object source, string member)
        {
            if (source == null) return new List<object> { null };
            var dataSet = source as DataSet;
            if (dataSet != null)
            {
                string table = member.Split('.')[0];
                if (!dataSet.Tables.Contains(table)) return new List<object>();
                source = dataSet.Tables[table].DefaultView;
                member = member.Length > table.Length ? member.Substring(table.Length + 1) : string.Empty;
            }
            var list = DataPath.ListOf(source);
            if (member.Length == 0) return list;
            object value;
            return list.Count > 0 && DataPath.ValueOf(list[0], member, out value) ? DataPath.ListOf(value) : new List<object>();
        }

        static IList<object> Sort(IList<object> rows, List<GroupField> fields, string member)
        {
            fields = fields.Where(f => f.SortOrder != XRColumnSortOrder.None && !string.IsNullOrEmpty(f.FieldName)).ToList();
            if (fields.Count == 0 || rows.Count < 2) return rows;
            IOrderedEnumerable<object> sorted = null;
            foreach (var field in fields)
            {
                var f = field;
                Func<object, object> key = row => FieldValue(row, f.FieldName, member);
                if (sorted == null)
                    sorted = f.SortOrder == XRColumnSortOrder.Descending ? rows.OrderByDescending(key, ValueComparer.Instance) : rows.OrderBy(key, ValueComparer.Instance);
                else
                    sorted = f.SortOrder == XRColumnSortOrder.Descending ? sorted.ThenByDescending(key, ValueComparer.Instance) : sorted.ThenBy(key, ValueComparer.Instance);
            }
            return sorted.ToList();
        }

        static int FirstChangedGroup(List<GroupHeaderBand> headers, object previous, object row, string member)
        {
            for (int g = 0; g < headers.Count; g++)
                if (headers[g].GroupFields.Any(f => !Equals(FieldValue(previous, f.FieldName, member), FieldValue(row, f.FieldName, member)))) return g;
            return headers.Count;
        }

        static object FieldValue(object row, string field, string member)
        {
            if (member.Length > 0 && field.StartsWith(member + ".", StringComparison.Ordinal)) field = field.Substring(member.Length + 1);
            object value;
            return DataPath.ValueOf(row, field, out value) ? value : null;
        }

        sealed class ValueComparer : IComparer<object>
        {
            public static readonly ValueComparer Instance = new ValueComparer();
            public int Compare(object x, object y)
            {
                if (x == null || y == null) return x == null ? (y == null ? 0 : -1) : 1;
                if (x.GetType() == y.GetType() && x is IComparable) return ((IComparable)x).CompareTo(y);
                return string.Compare(x.ToString(), y.ToString(), StringComparison.CurrentCulture);
            }
        }

        static string Format(object value, string formatString)
        {
            if (value == null) return string.Empty;
            if (string.IsNullOrEmpty(formatString)) return Convert.ToString(value, CultureInfo.CurrentCulture);
            try { return string.Format(CultureInfo.CurrentCulture, formatString, value); }
            catch (FormatException) { return Convert.ToString(value, CultureInfo.CurrentCulture); }
        }

        /// <summary>The text of RTF content: control words, groups of destinations and braces removed.</summary>
        static string PlainText(string rtf)
        {
            string text = Regex.Replace(rtf, @"\{\\\*[^{}]*\}|\{\\(fonttbl|colortbl|stylesheet|info)[^{}]*(\{[^{}]*\}[^{}]*)*\}", string.Empty);
            text = Regex.Replace(text, @"\\par[d]?\b ?", "\n");
            text = Regex.Replace(text, @"\\'([0-9a-fA-F]{2})", m => ((char)Convert.ToInt32(m.Groups[1].Value, 16)).ToString());
            text = Regex.Replace(text, @"\\[a-zA-Z]+-?\d* ?|[{}]", string.Empty);
            return text.Trim();
        }

        static List<Page> Paginate(List<string> header, List<string> body, List<string> footer)
        {
            int room = Math.Max(10, LinesPerPage - header.Count - footer.Count);
            var chunks = new List<List<string>> { new List<string>() };
            foreach (var line in body)
            {
                var chunk = chunks[chunks.Count - 1];
                if (line == PageBreakMark) { if (chunk.Count > 0) chunks.Add(new List<string>()); continue; }
                if (chunk.Count == room) { chunk = new List<string>(); chunks.Add(chunk); }
                chunk.Add(line);
            }
            if (chunks.Count > 1 && chunks[chunks.Count - 1].Count == 0) chunks.RemoveAt(chunks.Count - 1);
            var pages = new List<Page>();
            for (int i = 0; i < chunks.Count; i++)
            {
                string number = (i + 1).ToString(CultureInfo.CurrentCulture), count = chunks.Count.ToString(CultureInfo.CurrentCulture);
                var lines = header.Concat(chunks[i]).Concat(footer).Select(l => l.Replace(PageMark, number).Replace(PageCountMark, count));
                pages.Add(new Page(lines));
            }
            return pages;
        }
    }
}

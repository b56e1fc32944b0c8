/*
 * Builds a DevExpress report from IReportInfo column and chart definitions and lists of
 * IReportRow, placing a table of formatted cells and any configured charts in the detail band.
 * Report should be set before Data, because Data reads its columns, charts and name. Data then
 * takes one of three routes: in multi-report mode AddData appends a titled table and charts below
 * earlier content; in large-report mode the rows are only stored for LargeDataSet; otherwise the
 * designer table reportTable is filled and the charts follow it. Both table builders share the
 * Font, ToAlignment and ToString helpers and the ToCountSeries and ToValueSeries chart helpers,
 * and lastControlBottom carries the vertical position so that each new control is stacked below
 * the previous one. Exceptions raised while building are logged through CMSLogger and not
 * rethrown, so a partly built report can remain.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

using DevExpress.XtraReports;
using DevExpress.XtraReports.UI;

using CMS.Config;
using CMS.Business.Util;
using CMS.Business.Reports;

namespace CMS.Ui.Reports.Forms
{
    /// <summary>
    /// A generic report built from report rows and charts.
    /// </summary>
    public class GenericReport : XtraReport
    {
        /// <summary>
        /// Starting width of every column in AddData; measuring the header words and the cell text
        /// can only widen a column beyond it.
        /// </summary>
        private static readonly int WIDTH_DEFAULT = 100;

        /// <summary>
        /// Vertical gap left above each label, table and chart that is placed at lastControlBottom.
        /// </summary>
        private static readonly int SPACING_DEFAULT = 10;

        /// <summary>
        /// The height by which the header row's font increases.
        /// </summary>
        private static readonly float HEADER_FONT_INCREASE = 2.0f;

        /// <summary>
        /// The number of hours in a day.
        /// </summary>
        private static readonly int HOURS = 24;

        /// <summary>
        /// The number of minutes in a day.
        /// </summary>
        private static readonly int MINUTES = 1440;

        #region Fields

        /// <summary>
        /// Holds the column definitions, chart definitions, name and orientation. Both the Data
        /// table path and AddData dereference it, so it has to be assigned through Report before
        /// Data is set.
        /// </summary>
        private IReportInfo reportInfo = null;

        /// <summary>
        /// When true, each Data assignment is routed to AddData, which appends a new block instead
        /// of filling reportTable. It can be set through the bool constructor or the MultiReport
        /// property.
        /// </summary>
        private bool multiReport = false;

        /// <summary>
        /// Y coordinate of the bottom of the last control added to the detail band. Each new label,
        /// table or chart is placed SPACING_DEFAULT below it and then moves it further down.
        /// Because the value persists between AddData calls, successive multi-report blocks stack
        /// vertically.
        /// </summary>
        private int lastControlBottom = 0;

        /// <summary>
        /// Checked by the Data setter only when multiReport is false; it selects storing the rows
        /// instead of building controls.
        /// </summary>
        private bool largeReport = false;

        /// <summary>
        /// Band that holds reportTable and every label, table and chart added at runtime.
        /// </summary>
        private DevExpress.XtraReports.UI.DetailBand detail;

        /// <summary>
        /// Header band that holds reportTitle; RepeatEveryPage is false in InitializeComponent.
        /// </summary>
        private DevExpress.XtraReports.UI.GroupHeaderBand pageHeader;

        /// <summary>
        /// Footer band that holds bottomTitle, the text composed by FilterText.
        /// </summary>
        private DevExpress.XtraReports.UI.PageFooterBand pageFooter;

        /// <summary>
        /// Title label whose text is exposed by Title; the Data setter widens it to reportTable's
        /// width when the table is wider.
        /// </summary>
        private DevExpress.XtraReports.UI.XRLabel reportTitle;

        /// <summary>
        /// Designer table that is filled only on the single-report path of the Data setter.
        /// </summary>
        private DevExpress.XtraReports.UI.XRTable reportTable;

        /// <summary>
        /// Footer label that FilterText writes to and reads from.
        /// </summary>
        private DevExpress.XtraReports.UI.XRLabel bottomTitle;

        private DevExpress.XtraReports.UI.XRLabel filterLabel;

        /// <summary>
        /// Row list kept as passed when LargeReport is set; it stays null until Data is assigned in
        /// that mode.
        /// </summary>
        private List<IReportRow> largeDataSet = null;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #endregion

        #region XtraReport

        /// <summary>
        /// Different behaviour is required when producing huge reports
        /// so rather than adding to the Rows directly data is held in LargeDataSet
        /// which will be made available to GenericXlsExportOptions so they are output
        /// in the Excel file.
        /// </summary>
        public bool LargeReport
        {
            // Read by the Data setter at the moment of assignment, so it must be set before Data;
            // a true MultiReport takes precedence over it.
            get { return largeReport; }
            set { largeReport = value; }
        }

        /// <summary>
        /// Gets the data held when producing a large report.
        /// </summary>
        public List<IReportRow> LargeDataSet
        {
            // Returns the list reference that was assigned, not a copy; it is null unless Data was
            // set with LargeReport true and MultiReport false.
            get { return largeDataSet; }
        }

        /// <summary>
        /// Gets or sets the title of the report.
        /// </summary>
        public string Title
        {
            // Writes straight to the header label. FilterText reads this text when composing the
            // footer, so Title has to be set first for the title to appear there.
            set { reportTitle.Text = value; }
            get { return reportTitle.Text; }
        }

        /// <summary>
        /// Gets or sets the bottom title of the report.
        /// </summary>
        public string FilterText
        {
            // Returns the composed footer sentence, not the value that was last passed to the
            // setter.
            get { return bottomTitle.Text; }
            set
            {
                // A null or empty value leaves the existing footer text as it is.
                if (string.IsNullOrEmpty(value))
                    return;

                // When the configuration flag reads false, the footer is not changed at all.
                if (!CMSConfigurationSettings.GetConfigBoolean("cms.reports.filtertext.enabled", true))
                    return;

                // With Title "Sales" and value "Region = North" the footer reads "Sales using
                // Region = North"; with a blank or whitespace title it reads "Using Region =
                // North".
                bottomTitle.Text = !string.IsNullOrWhiteSpace(reportTitle.Text) ? string.Format("{0} using {1}", reportTitle.Text, value) : string.Format("Using {0}", value);
            }
        }

        /// <summary>
        /// True if the report will be added to a multi-report;
        /// that is, a report constructed of several ReportTables or
        /// ReportCharts.
        /// </summary>
        public bool MultiReport
        {
            get
            {
                return multiReport;
            }
            set
            {
                // Affects only later Data assignments; content that has already been built is left
                // as it is.
                multiReport = value;
            }
        }

        /// <summary>
        /// The ReportInfo that defines and will hold the ReportRows.
        /// </summary>
        public IReportInfo Report
        {
            get
            {
                return reportInfo;
            }
            set
            {
                // The field is assigned before Landscape is read, so a null value stores null and
                // then throws a NullReferenceException on the next line.
                reportInfo = value;
                // Overrides the Landscape = true default that is set in InitializeComponent.
                Landscape = reportInfo.Landscape;
            }
        }

        /// <summary>
        /// Sets the data of the report.
        /// </summary>
        public List<IReportRow> Data
        {
            // Write-only entry point that builds the report content. The checks run in order:
            // multi-report first, then large-report, then the single-table build.
            set
            {
                try
                {
                    // In multi-report mode every assignment appends another block through AddData
                    // instead of replacing content.
                    if (multiReport)
                    {
                        AddData(value);
                    }
                    else if (largeReport)
                    {
                        // Only stores the reference: no table rows and no charts are created on
                        // this path.
                        largeDataSet = value;
                    }
                    else
                    {
                        // White background and a light grey border are applied to the header
                        // cells; the border colour is also applied to the data cells.
                        Color backColor = Color.White;
                        Color borderColor = Color.FromArgb(230, 225, 225);

                        // Used to add rows...
                        XRTableRow tableRow = new XRTableRow();

                        // Contains just the rows to be added to the report (excluding the headers)...
                        List<XRTableRow> tableRows = new List<XRTableRow>();

                        // Holds the width by which the column should increase
                        // in the current report.
                        Dictionary<int, int> visitedColumnAdditions = new Dictionary<int, int>();

                        if (HiddenCellCount(reportInfo) != reportInfo.Columns.Count + 1) // +1 for the # column which has to exist even if not wanted
                        {
                            // Add the number column
                            ReportCell reportCell = new ReportCell(string.Empty,
                                                                   string.Empty,
                                                                   "#",
                                                                   string.Empty,
                                                                   ReportCell.NUMBER_WIDTH);

                            XRTableCell tableCell = new XRTableCell();

                            // visitedColumnAdditions is keyed by display position: 0 is the "#"
                            // column and sorted column i sits at i + 1. Its widths later set both
                            // the table width and every cell width in that position.
                            visitedColumnAdditions[0] = reportCell.Width;

                            reportCell.Bold = true;
                            // Font turns the cell's style flags into a System.Drawing.Font; Bold
                            // was set just above, so header cells are bold.
                            tableCell.Font = Font(reportCell);
                            tableCell.Multiline = true;
                            // Title is a string, so this resolves to the private ToString(object)
                            // overload, which returns it unchanged, or an empty string for null.
                            tableCell.Text = ToString(reportCell.Title);
                            tableCell.CanShrink = tableCell.CanGrow = tableCell.WordWrap = true;
                            tableCell.BackColor = backColor;
                            tableCell.BorderColor = borderColor;
                            tableCell.StylePriority.UseBorderColor = tableCell.StylePriority.UseBackColor = false;

                            tableRow.Cells.Add(tableCell);

                            // Get a list of the visible columns in the order
                            // that they should be displayed...
                            List<IReportColumn> columns = new List<IReportColumn>();

                            // Hidden columns get no header cell and no lookup entry.
                            foreach (IReportColumn column in reportInfo.Columns)
                            {
                                if (column.IsHidden) continue;

                                columns.Add(column);
                            }

                            // ReportColumnComparer fixes the display order; data cells are placed
                            // by title through positionLookup, so they follow this order and not
                            // their order within each row.
                            columns.Sort(new ReportColumnComparer());

                            // We need a lookup so that clumns can be added to rows
                            // correctly, following any sort...
                            Dictionary<string, int> positionLookup = new Dictionary<string, int>();

                            // Maps a cell Title to its display index. Every visible data cell's
                            // Title must match a visible column Title or "#"; otherwise the
                            // indexer throws KeyNotFoundException and the outer catch stops the
                            // build. With duplicate titles the later column overwrites the earlier
                            // entry.
                            positionLookup["#"] = 0;

                            // Now add the columns to the table...
                            // Do not use the foreach construct as we
                            // no longer use composite keys so the number column
                            // cannot be added properly - it relates to the index
                            // of the row...
                            for (int columnIndex = 0; columnIndex < columns.Count; columnIndex++)
                            {
                                // The header cell takes the column's attribute, title and
                                // configured width.
                                reportCell = new ReportCell(columns[columnIndex].Attribute,
                                                            string.Empty,
                                                            columns[columnIndex].Title,
                                                            string.Empty,
                                                            columns[columnIndex].Width);

                                tableCell = new XRTableCell();

                                visitedColumnAdditions[columnIndex + 1] = reportCell.Width;

                                reportCell.Bold = true;
                                tableCell.Font = Font(reportCell);
                                tableCell.Multiline = true;
                                tableCell.Text = ToString(reportCell.Title);
                                tableCell.CanShrink = tableCell.CanGrow = tableCell.WordWrap = true;
                                tableCell.BackColor = backColor;
                                tableCell.BorderColor = borderColor;
                                tableCell.StylePriority.UseBorderColor = tableCell.StylePriority.UseBackColor = false;

                                tableRow.Cells.Add(tableCell);

                                // Records the display position that data cells carrying this title
                                // will be written to.
                                positionLookup[columns[columnIndex].Title] = columnIndex + 1;
                            }

                            // The header row is placed first in tableRows, so it becomes the
                            // table's first row.
                            tableRows.Add(tableRow);

                            // Now add the rows...
                            for (int rowIndex = 0; rowIndex < value.Count; rowIndex++)
                            {
                                // A fresh row is created for each data row; its cells are filled
                                // by display position below.
                                tableRow = new XRTableRow();

                                // Every row is given as many empty cells as the first data row
                                // has, hidden ones included, so each index from positionLookup
                                // must be smaller than that count.
                                foreach (IReportCell cell in value[0].Cells)
                                {
                                    tableRow.Cells.Add(new XRTableCell());
                                }

                                // Print each report cell form the row...
                                for (int cellIndex = 0; cellIndex < value[rowIndex].Cells.Count; cellIndex++)
                                {
                                    IReportCell datumCell = value[rowIndex].Cells[cellIndex];

                                    // Hidden cells are skipped, which leaves their placeholder
                                    // cell blank.
                                    if (datumCell.IsHidden) continue;

                                    tableRow.Cells[positionLookup[datumCell.Title]].BorderColor = borderColor;
                                    tableRow.Cells[positionLookup[datumCell.Title]].TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
                                    // Multiline set to true means ToString gets { bla = 3, yada = 3, ohno = 4 }
                                    tableRow.Cells[positionLookup[datumCell.Title]].Multiline = true;
                                    // This is the format-aware IReportCell overload, so dates,
                                    // currency, percentages and other formats are rendered
                                    // according to the cell's Format.
                                    tableRow.Cells[positionLookup[datumCell.Title]].Text = ToString(datumCell);
                                    tableRow.Cells[positionLookup[datumCell.Title]].WordWrap = true;
                                    tableRow.Cells[positionLookup[datumCell.Title]].CanGrow = true;
                                    tableRow.Cells[positionLookup[datumCell.Title]].CanShrink = true;
                                    // The data cell takes the width that was recorded for its
                                    // column in the header pass.
                                    tableRow.Cells[positionLookup[datumCell.Title]].WidthF = visitedColumnAdditions[positionLookup[datumCell.Title]];
                                    tableRow.Cells[positionLookup[datumCell.Title]].Font = Font(datumCell);
                                    // Replaces the MiddleLeft set above with an alignment chosen
                                    // from the cell's Format or value type.
                                    tableRow.Cells[positionLookup[datumCell.Title]].TextAlignment = ToAlignment(datumCell);
                                    tableRow.Cells[positionLookup[datumCell.Title]].ForeColor = datumCell.ForeColor;
                                    tableRow.Cells[positionLookup[datumCell.Title]].BackColor = datumCell.BackColor;
                                }

                                tableRows.Add(tableRow);
                            }

                            // Set the width of the reportTable
                            reportTable.Width = 2;
                            // The table width is 2 plus the sum of all recorded widths; for
                            // example, widths of 30, 100 and 150 give 282.
                            foreach (int columnAddition in visitedColumnAdditions.Values)
                            {
                                reportTable.Width += columnAddition;
                            }

                            // The title is only ever widened to match the table, never narrowed.
                            if (reportTable.Width > reportTitle.Width)
                                reportTitle.Width = reportTable.Width;

                            // Adjust column widths to match the header, if necessary
                            foreach (int column in visitedColumnAdditions.Keys)
                            {
                                foreach (XRTableRow row in tableRows)
                                {
                                    // Applies each column's width to that position in every row,
                                    // header included, so every row needs a cell at each recorded
                                    // position.
                                    row.Cells[column].Width = visitedColumnAdditions[column];
                                }
                            }

                            // All rows are added in one call after their widths have been set.
                            reportTable.Rows.AddRange(tableRows.ToArray());
                        }

                        // The return is inside the try block; without chart definitions the table
                        // is the only content.
                        if (reportInfo == null || reportInfo.Charts.Count == 0) return;

                        // reportTable sits at y = 0, so its height marks where the first chart
                        // starts.
                        lastControlBottom = reportTable.Size.Height;

                        foreach (IReportChart reportChart in reportInfo.Charts)
                        {
                            XRChart chart = new XRChart();

                            // Each chart is placed SPACING_DEFAULT below the previous control.
                            chart.Location = new Point(0, lastControlBottom + SPACING_DEFAULT);
                            chart.Legend.AlignmentHorizontal = DevExpress.XtraCharts.LegendAlignmentHorizontal.Right;
                            // Every chart uses a fixed size of 700 by 400.
                            chart.Size = new System.Drawing.Size(700, 400);

                            DevExpress.XtraCharts.ChartTitle chartTitle = new DevExpress.XtraCharts.ChartTitle();

                            chartTitle.Text = reportChart.Title;
                            chartTitle.Alignment = StringAlignment.Near;

                            chart.Titles.Add(chartTitle);
                            // Paired with EndInit below; the diagram, axes and series are
                            // configured between the two calls.
                            chart.BeginInit();

                            DevExpress.XtraCharts.XYDiagram diagram = new DevExpress.XtraCharts.XYDiagram();

                            chart.Diagram = diagram;
                            chart.Legend.Visibility = DevExpress.Utils.DefaultBoolean.True;

                            // There will be 1 or many columns...
                            // n columns req n series + ie count service

                            if (reportChart.Columns.Count == 1)
                            {
                                // With a single column, the chart counts how often each distinct
                                // value of that column occurs: the X axis shows the values and the
                                // Y axis shows their counts.
                                diagram.AxisX.Title.Text = reportChart.Columns[0].Title;
                                diagram.AxisX.Title.Visibility = DevExpress.Utils.DefaultBoolean.True;
                                diagram.AxisX.Label.Angle = 45;
                                diagram.AxisX.Label.EnableAntialiasing = DevExpress.Utils.DefaultBoolean.True;
                                diagram.AxisX.Range.SideMarginsEnabled = true;
                                diagram.AxisY.Title.Text = "Count";
                                diagram.AxisY.Title.Visible = true;
                                diagram.AxisY.Range.SideMarginsEnabled = true;

                                // ToCountSeries receives lastControlBottom by reference; when it
                                // cannot find the column it adds an error label, moves the
                                // position to the label's bottom and returns null, so the chart is
                                // added with no series.
                                DevExpress.XtraCharts.Series series = ToCountSeries(reportChart, reportChart.Columns[0], value, ref lastControlBottom);

                                if (series != null)
                                    chart.Series.Add(series);
                            }
                            else
                            {
                                // With several columns, each non-total row becomes its own series,
                                // with one point per chart column that it can match.
                                diagram.AxisX.Title.Text = "Attributes";
                                diagram.AxisX.Title.Visible = true;
                                diagram.AxisX.Label.Angle = 45;
                                diagram.AxisX.Label.EnableAntialiasing = DevExpress.Utils.DefaultBoolean.True;
                                diagram.AxisX.Range.SideMarginsEnabled = true;
                                diagram.AxisY.Title.Text = "Quantity";
                                diagram.AxisY.Title.Visible = true;
                                diagram.AxisY.Range.SideMarginsEnabled = true;

                                foreach (IReportRow reportRow in value)
                                {
                                    // Total rows are left out so that they do not appear as a
                                    // series next to the rows they sum.
                                    if (reportRow.IsTotal)
                                        continue;

                                    DevExpress.XtraCharts.Series series = ToValueSeries(reportChart, reportRow, value, ref lastControlBottom);

                                    if (series != null)
                                        chart.Series.Add(series);
                                }
                            }

                            chart.EndInit();

                            // The chart is added even if none of its series could be built.
                            detail.Controls.Add(chart);

                            // The next chart starts below this one.
                            lastControlBottom = chart.Location.Y + chart.Height;
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Controls that were added before the failure stay in the report.
                    CMSLogger.Logger.Error(ex);
                }
            }
        }
        #endregion

        #region Constructors

        /// <summary>
        /// Default constructor
        /// </summary>
        public GenericReport()
            : base()
        {
            // The designer setup must run first, because it creates the bands and labels that
            // every other member dereferences.
            InitializeComponent();
            // Applies A4 paper and the margins after the designer defaults, so these values win.
            CustomInitializeComponent();
        }

        /// <summary>
        /// Constructor the specifies that the report will be added to
        /// a multi-report; that is, a report constructed of several ReportTables
        /// or ReportCharts.
        /// </summary>
        public GenericReport(bool multiReport)
            : this()
        {
            // Runs after this() has already performed the full initialisation, so only the mode
            // flag changes.
            this.multiReport = multiReport;
        }

        /// <summary>
        /// Sets A4 paper with margins of 50 on every side.
        /// </summary>
        private void CustomInitializeComponent()
        {
            PaperKind = System.Drawing.Printing.PaperKind.A4;
            Margins.Left = 50;
            Margins.Right = 50;
            Margins.Top = 50;
            Margins.Bottom = 50;
        }

        /// <summary>
        /// Appends one self-contained block for a data set: a title label with reportInfo.Name, a
        /// table built from the rows, and then every chart defined in reportInfo. Unlike the
        /// single-report path there is no column sort and no positionLookup: cells are placed by
        /// their index within each row, and the first row's cell titles become the headers. Null or
        /// empty data adds nothing.
        /// </summary>
        private void AddData(List<IReportRow> data)
        {
            if (data == null || data.Count == 0)
                return;

            Color backColor = Color.White;
            Color borderColor = Color.FromArgb(230, 225, 225);

            try
            {
                // Used to add rows...
                XRTableRow tableRow = new XRTableRow();

                // Create the title label...
                XRLabel label = new XRLabel();

                label.Name = "label";
                // A larger font than the main title's Arial 12 is used, so each block's heading
                // stands out.
                label.Font = new Font("Tahoma", 18);
                label.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
                label.Size = new Size(625, 40);
                label.StylePriority.UseFont = false;
                label.StylePriority.UseTextAlignment = true;
                // Reads the shared reportInfo, so Report must be set; with a null reportInfo this
                // throws and the exception is logged by the catch below.
                label.Text = reportInfo.Name;
                label.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
                label.Location = new Point(0, lastControlBottom + SPACING_DEFAULT);
                label.BorderColor = borderColor;

                detail.Controls.Add(label);

                // Moves the stacking position below the new heading so that the table or chart
                // follows it.
                lastControlBottom = label.Location.Y + label.Height;

                // The table is built unless every cell after the first is hidden, because the
                // first cell always adds to the count. Cells [#, Name hidden, Age hidden] give 3
                // of 3, so no table is built; cells [#, Name, Age hidden] give 2 of 3, so a table
                // is built.
                if (HiddenCellCount(data[0]) != data[0].Cells.Count)
                {
                    XRTable table = new XRTable();

                    table.Location = new Point(0, lastControlBottom + SPACING_DEFAULT);

                    detail.Controls.Add(table);

                    // The empty header row is added first; its cells are filled in the loop below
                    // and later rows are inserted beneath it.
                    table.Rows.Add(tableRow);

                    // Keyed by the cell's index within the row, not by display position; hidden
                    // indexes get no entry.
                    Dictionary<int, int> columnWidths = new Dictionary<int, int>();

                    // The first data row supplies the header titles and also appears again as an
                    // ordinary data row below.
                    IReportRow headerRow = data[0];

                    for (int i = 0; i < headerRow.Cells.Count; i++)
                    {
                        if (headerRow.Cells[i].IsHidden)
                            continue;

                        XRTableCell tableCell = new XRTableCell();

                        // The header font is produced by temporarily raising the size by 2 and
                        // clearing Bold, then restoring both values, so the shared cell object
                        // still renders normally when row 0 is written as data. For example, a 9pt
                        // bold cell gives an 11pt regular header.
                        headerRow.Cells[i].FontSize += HEADER_FONT_INCREASE;
                        bool bold = headerRow.Cells[i].Bold;
                        headerRow.Cells[i].Bold = false;
                        tableCell.Font = Font(headerRow.Cells[i]);
                        headerRow.Cells[i].Bold = bold;
                        headerRow.Cells[i].FontSize -= HEADER_FONT_INCREASE;
                        tableCell.Text = headerRow.Cells[i].Title;
                        tableCell.WordWrap = true;

                        // Width may need tweaking
                        columnWidths[i] = WIDTH_DEFAULT;

                        // The header wraps at spaces, so only its widest word has to fit: for
                        // "Total Amount", "Total" and "Amount" are each measured, and the column
                        // keeps 100 unless one of them is wider.
                        string[] subAttributes = headerRow.Cells[i].Title.Split(' ');

                        foreach (string s in subAttributes)
                        {
                            int width = GetWidth(s, tableCell.Font);
                            if (columnWidths[i] < width)
                                columnWidths[i] = width;
                        }
                        tableCell.BackColor = backColor;
                        tableCell.BorderColor = borderColor;
                        tableCell.StylePriority.UseBackColor = tableCell.StylePriority.UseBorderColor = false;

                        tableRow.Cells.Add(tableCell);
                    }

                    // Each row, row 0 included, is inserted below the previously inserted one, so
                    // the data keeps its list order after the header.
                    for (int rowIndex = 0; rowIndex < data.Count; rowIndex++)
                    {
                        tableRow = table.InsertRowBelow(tableRow);

                        for (int cellIndex = 0; cellIndex < data[rowIndex].Cells.Count; cellIndex++)
                        {
                            IReportCell reportCell = data[rowIndex].Cells[cellIndex];

                            if (reportCell.IsHidden) continue;

                            tableRow.Cells[cellIndex].BorderColor = borderColor;
                            tableRow.Cells[cellIndex].TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
                            tableRow.Cells[cellIndex].Text = ToString(reportCell);
                            // Data cells do not wrap, which is why the column is widened to the
                            // full measured text below.
                            tableRow.Cells[cellIndex].WordWrap = false;
                            tableRow.Cells[cellIndex].Font = Font(reportCell);
                            tableRow.Cells[cellIndex].TextAlignment = ToAlignment(reportCell);
                            tableRow.Cells[cellIndex].ForeColor = reportCell.ForeColor;
                            tableRow.Cells[cellIndex].BackColor = reportCell.BackColor;

                            // Widens the column to the measured width of the formatted text in
                            // this cell's font, padding included.
                            int width = GetWidth(tableRow.Cells[cellIndex]);
                            if (columnWidths[cellIndex] < width)
                                columnWidths[cellIndex] = width;
                        }
                    }

                    // Set the width of the table
                    table.Width = 2;
                    // The table width is 2 plus the sum of the final column widths.
                    foreach (int width in columnWidths.Values)
                    {
                        table.Width += width;
                    }

                    if (table.Width > table.Width)
                        table.Width = table.Width;

                    // Adjust column widths to match the header, if necessary
                    foreach (int column in columnWidths.Keys)
                    {
                        foreach (XRTableRow row in table.Rows)
                        {
                            // Applies the final width to every row, header included.
                            row.Cells[column].Width = columnWidths[column];
                        }
                    }

                    // The next control in this block, or the next block, starts below this table.
                    lastControlBottom = table.Location.Y + table.Height;
                }

                // The same chart definitions in reportInfo are drawn again for every data set
                // added through AddData.
                if (reportInfo == null || reportInfo.Charts.Count == 0) return;

                // Charts!
                foreach (IReportChart reportChart in reportInfo.Charts)
                {
                    XRChart chart = new XRChart();

                    // Charts stack below the table or heading of this block, as on the
                    // single-report path.
                    chart.Location = new Point(0, lastControlBottom + SPACING_DEFAULT);
                    chart.Legend.AlignmentHorizontal = DevExpress.XtraCharts.LegendAlignmentHorizontal.Right;
                    chart.Size = new System.Drawing.Size(700, 400);

                    DevExpress.XtraCharts.ChartTitle chartTitle = new DevExpress.XtraCharts.ChartTitle();

                    chartTitle.Text = reportChart.Title;
                    chartTitle.Alignment = StringAlignment.Near;

                    chart.Titles.Add(chartTitle);
                    chart.BeginInit();

                    DevExpress.XtraCharts.XYDiagram diagram = new DevExpress.XtraCharts.XYDiagram();

                    chart.Diagram = diagram;
                    chart.Legend.Visible = true;

                    // There will be 1 or many columns...
                    // n columns req n series + ie count service

                    if (reportChart.Columns.Count == 1)
                    {
                        diagram.AxisX.Title.Text = reportChart.Columns[0].Title;
                        diagram.AxisX.Title.Visible = true;
                        diagram.AxisX.Label.Angle = 45;
                        diagram.AxisX.Label.EnableAntialiasing = DevExpress.Utils.DefaultBoolean.True;
                        diagram.AxisX.Range.SideMarginsEnabled = true;
                        diagram.AxisY.Title.Text = "Count";
                        diagram.AxisY.Title.Visible = true;
                        diagram.AxisY.Range.SideMarginsEnabled = true;

                        // The counts are taken from this block's data only.
                        DevExpress.XtraCharts.Series series = ToCountSeries(reportChart, reportChart.Columns[0], data, ref lastControlBottom);

                        if (series != null)
                            chart.Series.Add(series);
                    }
                    else
                    {
                        diagram.AxisX.Title.Text = "Attributes";
                        diagram.AxisX.Title.Visible = true;
                        diagram.AxisX.Label.Angle = 45;
                        diagram.AxisX.Label.EnableAntialiasing = DevExpress.Utils.DefaultBoolean.True;
                        diagram.AxisX.Range.SideMarginsEnabled = true;
                        diagram.AxisY.Title.Text = "Quantity";
                        diagram.AxisY.Title.Visible = true;
                        diagram.AxisY.Range.SideMarginsEnabled = true;

                        foreach (IReportRow reportRow in data)
                        {
                            // Total rows are left out of the value series.
                            if (reportRow.IsTotal)
                                continue;

                            DevExpress.XtraCharts.Series series = ToValueSeries(reportChart, reportRow, data, ref lastControlBottom);

                            if (series != null)
                                chart.Series.Add(series);
                        }
                    }

                    chart.EndInit();

                    detail.Controls.Add(chart);

                    // Moves the stacking position below the chart for any following chart or
                    // block.
                    lastControlBottom = chart.Location.Y + chart.Height;
                }
            }
            catch (Exception ex)
            {
                // Content added before the failure stays in place.
                CMSLogger.Logger.Error(ex);
            }
        }

        /// <summary>
        /// Counts the hidden cells of a row and also counts the first cell whatever its state; a
        /// null row gives 0. AddData compares the result with the cell count to decide whether to
        /// build a table.
        /// </summary>
        private int HiddenCellCount(IReportRow reportRow)
        {
            int count = 0;

            if (reportRow == null) return count;

            // First cell '#' is always visible
            for (int i = 0; i < reportRow.Cells.Count; i++)
            {
                IReportCell cell = reportRow.Cells[i];

                // ?: binds more loosely than ||, so this reads (IsHidden || i == 0) ? 1 : 0.
                count +=
                    cell.IsHidden
                    || i == 0 ? 1 : 0;
            }

            return count;
        }

        /// <summary>
        /// Counts the hidden columns and also counts column 0 when there are at least two columns;
        /// a null reportInfo gives 0. For example, a single visible column gives 0, and three
        /// columns with the third hidden give 2.
        /// </summary>
        private int HiddenCellCount(IReportInfo reportInfo)
        {
            int count = 0;

            if (reportInfo == null) return count;

            // First column '#' is always visible unless it is the only visible column
            for (int i = 0; i < reportInfo.Columns.Count; i++)
            {
                count +=
                    reportInfo.Columns[i].IsHidden
                    || (i == 0 && reportInfo.Columns.Count > 1) ? 1 : 0;
            }

            return count;
        }

        /// <summary>
        /// Converts a report chart to a count series.
        /// </summary>
        /// <param name="chart"></param>
        /// <returns>the Series</returns>
        private DevExpress.XtraCharts.Series ToCountSeries(IReportChart chart, IReportColumn column,
            List<IReportRow> rows, ref int lastControlBottom)
        {
            // Finds the chart column's position by comparing each cell Title of the first row with
            // the column's ToString result; the first match wins. rows must not be empty, because
            // rows[0] is read before any check.
            int columnIndex = 0;
            // Can be > 0 for reports in two parts...
            for (; columnIndex < rows[0].Cells.Count; columnIndex++)
            {
                if (rows[0].Cells[columnIndex].Title == column.ToString())
                    break;
            }

            // When the scan runs past the last cell, no title matched.
            if (columnIndex == rows[0].Cells.Count) // Not found!
            {
                // The error label is added without a Location of its own, and lastControlBottom is
                // then moved to its bottom.
                XRLabel label = new XRLabel();

                label.BackColor = Color.Red;
                label.ForeColor = Color.White;
                label.Text = string.Format("Failed to identify the chart column {0}. Please review the report definition.", chart.Title);

                detail.Controls.Add(label);

                lastControlBottom = label.Location.Y + label.Height;

                // The caller checks for null and adds no series, so the chart is still shown but
                // empty.
                return null;    // Resume on error, next row etc
            }

            // The approach adopted is to create list of unique values and
            // the cells with that value and the number of times it occurred
            // e.g. Male: 123, Female: 12, Unspecified: 1
            // This list is then converted, removing non-counting cells (e.g. hidden columns), into
            // into series with SeriesPoints with the value and the count.
            // NOTE In this case the index of the columns correspond with
            // the index of the cells of a row...
            try
            {
                DevExpress.XtraCharts.Series series = new DevExpress.XtraCharts.Series();
                DevExpress.XtraCharts.SeriesViewBase seriesView = null;

                // Pie charts start at 90 degrees and allow slices to be pulled out at runtime; Bar
                // and the default both colour each point separately; Line uses a plain line view.
                switch (chart.Format)
                {
                    case ChartFormat.Pie:
                        seriesView = new DevExpress.XtraCharts.PieSeriesView();
                        (seriesView as DevExpress.XtraCharts.PieSeriesView).Rotation = 90;
                        (seriesView as DevExpress.XtraCharts.PieSeriesView).RuntimeExploding = true;
                        break;
                    case ChartFormat.Bar:
                        seriesView = new DevExpress.XtraCharts.SideBySideBarSeriesView();
                        (seriesView as DevExpress.XtraCharts.SideBySideBarSeriesView).ColorEach = true;
                        break;
                    case ChartFormat.Line:
                        seriesView = new DevExpress.XtraCharts.LineSeriesView();
                        break;
                    default:
                        seriesView = new DevExpress.XtraCharts.SideBySideBarSeriesView();
                        (seriesView as DevExpress.XtraCharts.SideBySideBarSeriesView).ColorEach = true;
                        break;
                }

                series.View = seriesView;
                series.PointOptions.PointView = DevExpress.XtraCharts.PointView.ArgumentAndValues;

                // Groups the rows by their raw cell Value and counts the occurrences; values Male,
                // Female, Male give Male with 2 and Female with 1.
                Dictionary<object, PieChartElement> pieChartElements = new Dictionary<object, PieChartElement>();

                foreach (IReportRow row in rows)
                {
                    // Total rows are skipped so that they are not counted as a category.
                    if (row.IsTotal) continue;

                    if (pieChartElements.ContainsKey(row.Cells[columnIndex].Value))
                    {
                        pieChartElements[row.Cells[columnIndex].Value].Count++;
                    }
                    else
                    {
                        // The first cell seen for a value is kept so that the point label uses
                        // that cell's Format.
                        pieChartElements[row.Cells[columnIndex].Value] = new PieChartElement(row.Cells[columnIndex]);
                    }
                }

                foreach (object key in pieChartElements.Keys)
                {
                    // Values that format to an empty string, such as the minimum date, are
                    // labelled "Undefined".
                    string displayValue = ToString(pieChartElements[key].FirstCell);

                    // Possibly an undefined case - although this may be excluded...
                    if (string.IsNullOrEmpty(displayValue))
                        displayValue = "Undefined";

                    // Each point's argument is the display text and its value is the count; two
                    // distinct raw values that format to the same text produce two separate
                    // points.
                    series.Points.Add(new DevExpress.XtraCharts.SeriesPoint(displayValue, pieChartElements[key].Count));
                }

                return series;
            }
            catch (Exception ex)
            {
                // Any failure while grouping or building points drops the whole series.
                CMSLogger.Logger.Error(ex);

                return null;
            }
        }

        /// <summary>
        /// Converts a report row to a value series.
        /// </summary>
        /// <param name="chart"></param>
        /// <param name="row">The row from which to obtain the data</param>
        /// <param name="rows">The rows of the report</param>
        /// <returns>the Series</returns>
        private DevExpress.XtraCharts.Series ToValueSeries(IReportChart chart, IReportRow row,
            List<IReportRow> rows, ref int lastControlBottom)
        {
            // Builds one series for a single row, named after the row's first cell value, for
            // example "# 3".
            DevExpress.XtraCharts.Series series = new DevExpress.XtraCharts.Series();

            series.Name = string.Format("# {0}", row.Cells[0].Value);
            series.PointOptions.PointView = DevExpress.XtraCharts.PointView.ArgumentAndValues;
            // Point values are shown in fixed-point notation.
            series.PointOptions.ValueNumericOptions.Format = DevExpress.XtraCharts.NumericFormat.FixedPoint;

            DevExpress.XtraCharts.SeriesViewBase seriesView = null;

            switch (chart.Format)
            {
                case ChartFormat.Pie:
                    seriesView = new DevExpress.XtraCharts.PieSeriesView();
                    (seriesView as DevExpress.XtraCharts.PieSeriesView).Rotation = 90;
                    (seriesView as DevExpress.XtraCharts.PieSeriesView).RuntimeExploding = true;
                    break;
                case ChartFormat.Bar:
                    // Bar colours the series as a whole, while the default branch colours each
                    // point separately.
                    seriesView = new DevExpress.XtraCharts.SideBySideBarSeriesView();
                    break;
                case ChartFormat.Line:
                    seriesView = new DevExpress.XtraCharts.LineSeriesView();
                    break;
                default:
                    seriesView = new DevExpress.XtraCharts.SideBySideBarSeriesView();
                    (seriesView as DevExpress.XtraCharts.SideBySideBarSeriesView).ColorEach = true;
                    break;
            }

            series.View = seriesView;

            // Find the pos of columns
            foreach (IReportColumn column in chart.Columns)
            {
                int columnIndex = 0;
                for (; columnIndex < rows[0].Cells.Count; columnIndex++)
                {
                    if (rows[0].Cells[columnIndex].Title == column.ToString())
                        break;
                }

                if (columnIndex == rows[0].Cells.Count) // Not found!
                {
                    // Unlike ToCountSeries, an unmatched column is skipped without showing a
                    // label, and the remaining columns still produce points.
                    continue;    // Resume on error, next row etc
                }

                try
                {
                    // The argument is the cell title and the value is the raw cell Value; an
                    // exception for any point discards the whole series for this row.
                    series.Points.Add(new DevExpress.XtraCharts.SeriesPoint(row.Cells[columnIndex].Title, new object[] { row.Cells[columnIndex].Value }));
                }
                catch (Exception ex)
                {
                    CMSLogger.Logger.Error(ex);
                    return null;
                }
            }

            return series;
        }

        private int GetWidth(XRTableCell cell)
        {
            // Measures the cell's current text in its own font, so Text and Font must be set
            // before calling this.
            return GetWidth(cell.Text, cell.Font);
        }

        /// <summary>
        /// Measures the width of the text in the given font, with a little padding.
        /// </summary>
        int GetWidth(string text, Font font)
        {
            // A trailing "p" is added before measuring as padding, so "Age" is measured as "Agep";
            // TextRenderer returns the width in pixels.
            return TextRenderer.MeasureText(string.Format("{0}p", text), font).Width;
        }

        /// <summary>
        /// Generates a System.Drawing.Font given an IReportCell.
        /// </summary>
        /// <param name="cell">The IReportCell.</param>
        /// <returns>The System.Drawing.Font.</returns>
        public Font Font(IReportCell cell)
        {
            // The style starts as Regular and each flag set on the cell ORs in its style, so a
            // bold italic cell gives Bold | Italic.
            FontStyle fontStyle = FontStyle.Regular;

            if (cell.Bold)
                fontStyle |= FontStyle.Bold;

            if (cell.Italic)
                fontStyle |= FontStyle.Italic;

            if (cell.Underline)
                fontStyle |= FontStyle.Underline;

            if (cell.StrikeOut)
                fontStyle |= FontStyle.Strikeout;

            // A new Font is created on each call from the cell's family name and size.
            return new Font(cell.FontFamily, cell.FontSize, fontStyle);
        }

        private DevExpress.XtraPrinting.TextAlignment ToAlignment(IReportCell cell)
        {
            // MiddleLeft is the fallback for formats not listed below, such as MonthlyCost, and
            // for Auto cells whose value is null.
            ContentAlignment align = ContentAlignment.MiddleLeft;

            // An explicit Format decides the alignment on its own; only Auto looks at the runtime
            // type of the value.
            if (cell.Format != ColumnFormat.Auto)
            {
                switch (cell.Format)
                {
                    case ColumnFormat.DateTime:
                    case ColumnFormat.Currency:
                    case ColumnFormat.Date:
                    case ColumnFormat.ShortPeriod:
                    case ColumnFormat.HoursToMinutes:
                    case ColumnFormat.MinutesToHours:
                    case ColumnFormat.Number:
                    case ColumnFormat.Percentage:
                    case ColumnFormat.YearlyCost:
                    case ColumnFormat.Mixed:
                        // Numeric, monetary, date, period and mixed formats are right-aligned.
                        align = ContentAlignment.MiddleRight;
                        break;
                    case ColumnFormat.Text:
                        align = ContentAlignment.MiddleLeft;
                        break;
                    case ColumnFormat.YesNo:
                    case ColumnFormat.TrueFalse:
                        // Yes/No and True/False values are centred.
                        align = ContentAlignment.MiddleCenter;
                        break;
                }
            }
            else if (cell.Value != null)
            {
                // Every built-in integer and floating-point type except byte and sbyte is
                // right-aligned.
                if (cell.Value is double || cell.Value is decimal ||
                    cell.Value is short  || cell.Value is int     ||
                    cell.Value is long   || cell.Value is float   ||
                    cell.Value is ushort || cell.Value is uint    ||
                    cell.Value is ulong)
                {
                    align = ContentAlignment.MiddleRight;
                }
                else if (cell.Value is DateTime)
                {
                    align = ContentAlignment.MiddleCenter;
                }
                else
                {
                    align = ContentAlignment.MiddleLeft;
                }
            }

            // Converts by enum name, which works because MiddleLeft, MiddleRight and MiddleCenter
            // exist under the same names in both enums; Enum.Parse throws for a name that is
            // missing from the target.
            return (DevExpress.XtraPrinting.TextAlignment)Enum.Parse(typeof(DevExpress.XtraPrinting.TextAlignment), align.ToString());
        }

        /// <summary>
        /// Converts a ReportCell to its string representation.
        /// </summary>
        /// <param name="cell"></param>
        /// <returns></returns>
        public string ToString(IReportCell cell)
        {
            // A null cell or a null value renders as an empty string whatever the Format.
            if (cell == null || cell.Value == null) return string.Empty;

            string value = string.Empty;

            switch (cell.Format)
            {
                case ColumnFormat.Auto:
                    if (cell.Value is DateTime)
                    {
                        DateTime dt = (DateTime)cell.Value;

                        // A DateTime with a time part is treated as UTC and converted to local
                        // time, while a pure date at midnight is left unchanged; if the conversion
                        // throws, the unconverted value is used.
                        if (dt.TimeOfDay != TimeSpan.Zero)
                        {
                            try
                            {
                                // Convert from UTC → local time
                                dt = DateTimeUtil.ToLocalDt(DateTimeUtil.AsUtcDt(dt));
                            }
                            catch (Exception)
                            {
                                // ignored
                            }
                        }

                        // DateTimeUtil.MIN_VALUE is shown as an empty string instead of a date.
                        value = dt.Equals(DateTimeUtil.MIN_VALUE) ? string.Empty : DateTimeUtil.ToString(dt, false);
                    }
                    else if (cell.Value is decimal)
                    {
                        // Auto decimals are shown as currency with two decimals in the current
                        // culture.
                        value = string.Format("{0:c2}", cell.Value);
                    }
                    else
                    {
                        value = ToString(cell.Value);
                    }
                    break;
                case ColumnFormat.Currency:
                    // Any value is passed to the c2 currency format; a string value ignores the
                    // format and appears unchanged.
                    value = string.Format("{0:c2}", cell.Value);
                    break;
                case ColumnFormat.Date:
                    if (cell.Value is DateTime)
                    {
                        // Only the date part is shown, without UTC conversion; a non-DateTime
                        // value gives an empty string.
                        value = ((DateTime)cell.Value).Equals(DateTimeUtil.MIN_VALUE) ? string.Empty : DateTimeUtil.ToString(((DateTime)cell.Value).Date, false);
                    }
                    break;
                case ColumnFormat.ShortPeriod:
                    if (cell.Value is DateTime)
                    {
                        DateTime dt = (DateTime)cell.Value;

                        if (dt.TimeOfDay != TimeSpan.Zero)
                        {
                            // Convert from UTC → local time
                            dt = DateTimeUtil.ToLocalDt(DateTimeUtil.AsUtcDt(dt));
                        }

                        // Returns directly, and there is no try around the conversion here, so a
                        // conversion exception leaves this method.
                        return dt.Equals(DateTimeUtil.MIN_VALUE) ? string.Empty : DateTimeUtil.ToString(dt, false);
                    }
                    break;
                case ColumnFormat.MinutesToHours:
                    if (cell.Value is decimal || cell.Value is double)
                    {
                        // The decimal or double value is multiplied by HOURS (24) and rounded to
                        // two places, so 1.5 gives 36; any other type gives an empty string.
                        value = Math.Round(Convert.ToDecimal(cell.Value) * HOURS, 2).ToString();
                    }
                    break;
                case ColumnFormat.HoursToMinutes:
                    if (cell.Value is decimal || cell.Value is double)
                    {
                        // The value is multiplied by MINUTES (1440), so 0.5 gives 720; any other
                        // type gives an empty string.
                        value = Math.Round(Convert.ToDecimal(cell.Value) * MINUTES, 2).ToString();
                    }
                    break;
                case ColumnFormat.Number:
                    if (cell.Value is decimal || cell.Value is double)
                    {
                        // Rounds to two places, so 3.14159 gives 3.14; integer values are not
                        // matched and give an empty string.
                        value = Math.Round(Convert.ToDecimal(cell.Value), 2).ToString();
                    }
                    break;
                case ColumnFormat.MonthlyCost:
                    if (cell.Value is decimal || cell.Value is double)
                    {
                        // The value is divided by 31 and rounded to two places, so 310 gives 10.
                        value = Math.Round(Convert.ToDecimal(cell.Value) / 31, 2).ToString();
                    }
                    break;
                case ColumnFormat.YearlyCost:
                    if (cell.Value is decimal || cell.Value is double)
                    {
                        // The value is divided by 365 and rounded to two places, so 730 gives 2.
                        value = Math.Round(Convert.ToDecimal(cell.Value) / 365, 2).ToString();
                    }
                    break;
                case ColumnFormat.YesNo:
                    if (cell.Value is bool)
                    {
                        // Non-bool values give an empty string for YesNo, as they do for TrueFalse
                        // below.
                        value = (bool)cell.Value ? "Yes" : "No";
                    }
                    break;
                case ColumnFormat.TrueFalse:
                    if (cell.Value is bool)
                    {
                        value = (bool)cell.Value ? "True" : "False";
                    }
                    break;
                case ColumnFormat.Percentage:
                    try
                    {
                        // The fraction is multiplied by 100, rounded to two places and the sign
                        // dropped, so -0.1234 gives "12.34%". Values that cannot be converted to
                        // decimal fall back to plain text.
                        value = string.Format("{0}%", Math.Abs(Math.Round(Convert.ToDecimal(cell.Value) * 100, 2)));
                    }
                    catch (Exception)
                    {
                        value = ToString(cell.Value);
                    }
                    break;
                default:
                    // Formats without a case of their own, such as Text, Mixed and DateTime, use
                    // the plain rendering.
                    value = ToString(cell.Value);
                    break;
            }

            return value;
        }

        /// <summary>
        /// Joins the items of a collection with ", " and skips null items, so [1, null, 2] gives
        /// "1, 2". An empty or all-null collection falls back to the collection's own ToString. Any
        /// other object, strings included, uses its own ToString.
        /// </summary>
        private string ToString(object obj)
        {
            if (obj == null) return string.Empty;

            if (obj is ICollection)
            {
                StringBuilder sb = new StringBuilder();

                foreach (object o in (obj as ICollection))
                {
                    if (o == null) continue;

                    if (sb.Length != 0)
                    {
                        sb.Append(", ");
                    }

                    sb.Append(o);
                }

                if (sb.Length != 0)
                    return sb.ToString().Replace("\n", Environment.NewLine).Replace("\n\r", Environment.NewLine);

                return obj.ToString().Replace("\n", Environment.NewLine).Replace("\n\r", Environment.NewLine);
            }

            return obj.ToString();
        }

        /// <summary>
        /// Grouping record used by ToCountSeries: it keeps the first cell that carried a value, for
        /// display formatting, and the number of rows that carried that value.
        /// </summary>
        private class PieChartElement
        {
            public PieChartElement() { }

            public PieChartElement(IReportCell firstCell)
            {
                this.firstCell = firstCell;
                // The count starts at 1 because an element is only created on the first occurrence
                // of its value.
                count = 1;
            }

            public IReportCell FirstCell
            {
                get
                {
                    return firstCell;
                }
                set
                {
                    firstCell = value;
                }
            }

            public int Count
            {
                get
                {
                    return count;
                }
                set
                {
                    count = value;
                }
            }

            IReportCell firstCell = null;

            int count = 0;
        }
        #endregion

        #region Destructors

        /// <summary>
        /// Dispose. A weird VS designer thing.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components is only disposed when it was created; it is null unless something assigns
            // it.
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            // The base class disposes the bands and controls that belong to the report.
            base.Dispose(disposing);
        }

        #endregion

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            detail = new DevExpress.XtraReports.UI.DetailBand();
            reportTitle = new DevExpress.XtraReports.UI.XRLabel();
            bottomTitle = new DevExpress.XtraReports.UI.XRLabel();
            filterLabel = new DevExpress.XtraReports.UI.XRLabel();
            pageHeader = new DevExpress.XtraReports.UI.GroupHeaderBand();
            pageFooter = new DevExpress.XtraReports.UI.PageFooterBand();
            reportTable = new DevExpress.XtraReports.UI.XRTable();

            ((System.ComponentModel.ISupportInitialize)(this.reportTable)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            // 
            // Detail
            // 
            detail.Borders = DevExpress.XtraPrinting.BorderSide.All;
            detail.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.reportTable});
            detail.Font = new Font("Arial", 9F);
            detail.Name = "Detail";
            detail.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 1, 0, 100F);
            detail.StylePriority.UseBorders = false;
            detail.StylePriority.UseFont = false;
            detail.StylePriority.UsePadding = false;
            detail.StylePriority.UseTextAlignment = false;
            detail.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // reportTitle
            // 
            reportTitle.Font = new System.Drawing.Font("Arial", 12F);
            reportTitle.Location = new System.Drawing.Point(0, 0);
            reportTitle.Name = "reportTitle";
            reportTitle.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            reportTitle.Size = new System.Drawing.Size(625, 40);
            reportTitle.StylePriority.UseFont = false;
            reportTitle.StylePriority.UseTextAlignment = true;
            reportTitle.Text = "ReportHeader";
            reportTitle.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // bottomTitle
            // 
            bottomTitle.Font = new Font("Arial", 5F);
            bottomTitle.ForeColor = Color.Gray;
            bottomTitle.Location = new Point(0, 0);
            bottomTitle.Name = "bottomTitle";
            bottomTitle.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            bottomTitle.Size = new Size(625, 23);
            bottomTitle.StylePriority.UseFont = false;
            bottomTitle.StylePriority.UseTextAlignment = true;
            bottomTitle.Text = "";
            bottomTitle.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // PageHeader
            // 
            pageHeader.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.reportTitle});
            pageHeader.Height = 40;
            pageHeader.RepeatEveryPage = false;
            pageHeader.Name = "PageHeader";
            pageHeader.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            pageHeader.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // PageFooter
            // 
            pageFooter.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.bottomTitle});
            pageFooter.Height = 23;
            pageFooter.Name = "PageFooter";
            pageFooter.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            pageFooter.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // reportTable
            // 
            reportTable.Location = new Point(0, 0);
            reportTable.Name = "reportTable";
            reportTable.Size = new Size(625, 33);
            // 
            // GenericReport
            // 
            this.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {
            this.detail,
            this.pageHeader,
            this.pageFooter});
            this.Version = "8.3";
            Landscape = true;

            ((System.ComponentModel.ISupportInitialize)(this.reportTable)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();

        }
        #endregion
    }
}

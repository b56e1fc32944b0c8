/*
 * Builds a printable report from the visible columns and rows of a data-driven grid when this menu
 * item is clicked. OnClick shows a wait cursor and calls GetResultsReport, which returns the
 * column definitions and fills one report row per distinct record ID. OnClick then passes both to
 * the shared report UI factory. Any exception is logged and shown in a message box.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using CMS.Business.Domain;
using CMS.Business.Reports;
using CMS.Business.Util;
using CMS.Ui.DataDriven.Forms;

namespace CMS.Ui.Forms.DataDriven.BDM
{
    public class PrintMenuCommand : CMS.Ui.MenuCommands.CMSMenuCommand
    {
        private DataDrivenGridView gridView = null;

        public PrintMenuCommand(DataDrivenGridView gridView) : base()
        {
            this.gridView = gridView;
            this.Text = "Print...";
        }

        /// <summary>
        /// The wait cursor is reset in finally so it is not left showing after a failure, and
        /// failures are shown to the user and logged rather than rethrown.
        /// </summary>
        protected override void OnClick(EventArgs e)
        {
            try
            {
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

                List<IReportRow> rows = new List<IReportRow>();
                ReportInfo report = GetResultsReport(out rows);

                ReportsUtil.Instance.ReportUiFactory.ShowReport(report, rows, "Prospect Report");
            }
            catch (Exception ex)
            {
                MessageBox.Show("Failed to generate the Print View", DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                CMSLogger.Logger.Error(ex);
            }
            finally
            {
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            }
        }

        /// <summary>
        /// Returns null and no rows when the grid is missing or empty. Otherwise it adds one report
        /// column per visible grid column, in VisibleColumns order, keyed by field name and using
        /// the grid column's width and caption.
        /// </summary>
        private ReportInfo GetResultsReport(out List<IReportRow> rows)
        {
            rows = new List<IReportRow>();

            ReportInfo report = new ReportInfo();

            List<string> columns = new List<string>();

            int defaultIndex = -1;
            if (this.gridView == null || this.gridView.Rows.Count == 0)
            {
                return null;
            }

            foreach (DevExpress.XtraGrid.Columns.GridColumn column in this.gridView.View.VisibleColumns)
            {
                ReportColumn reportColumn = new ReportColumn(column.FieldName, column.VisibleIndex);
                reportColumn.Width = column.Width;
                reportColumn.Title = column.Caption;

                if (!(reportColumn.Index < defaultIndex))
                {
                    defaultIndex = reportColumn.Index + 1;
                }

                report.Columns.Add(reportColumn);

                columns.Add(column.Name);
            }

            IReportColumn addedByNameColumn = null, addedOnColumn = null;

            Dictionary<int, DataDrivenGridView.DataDrivenInfoGridRow> gridRows = new Dictionary<int, DataDrivenGridView.DataDrivenInfoGridRow>();

            // Rows are keyed by record ID, so grid rows that share an ID collapse into the last
            // one and print only once.
            foreach (DataDrivenGridView.DataDrivenInfoGridRow gridRow in gridView.Rows)
            {
                gridRows[gridRow.Info.ID] = gridRow;
            }

            int counter = 1;

            foreach (DataDrivenGridView.DataDrivenInfoGridRow gridRow in gridRows.Values)
            {
                ReportRow row = new ReportRow();
                row.ID = gridRow.Info.ID;
                // The leading row-number cell has width 30, so three distinct records print as 1,
                // 2 and 3.
                row.Cells.Add(new ReportCell(string.Empty, string.Empty, "#", counter, 30));
                rows.Add(row);

                foreach (IReportColumn reportColumn in report.Columns)
                {
                    if (reportColumn == addedByNameColumn || reportColumn == addedOnColumn)
                    {
                        continue;
                    }

                    // Each value is read by field name and converted with Convert.ToString, which
                    // gives an empty string for a null value.
                    row.Cells.Add(new ReportCell(reportColumn.Attribute, string.Empty, reportColumn.Title, Convert.ToString(gridRow.GetFieldValue(reportColumn.Attribute)), reportColumn.Width));
                }

                counter++;
            }

            return report;
        }
    }
}

/*
 * Builds a landscape PDF report from the conflict-check tree and opens it. In detailed mode,
 * OnClick first copies the top-level nodes and starts a worker thread that walks them under a
 * modal ProgressWindow. The thread sends each context load back to the form's thread with Invoke.
 * The canceled field is shared between the two threads and tells OnClick to stop without producing
 * a report. The report then adds a header table with creation time, search text and user. A
 * results table follows, with one row per top-level node and, in detailed mode, one row per
 * grandchild under its child node.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Aspose.Pdf;
using CMS.Business.DataDriven;
using CMS.Business.Doc;
using CMS.Business.Util;
using CMS.Ui.DataDriven.Render;
using CMS.Ui.Forms.Doc;
using CMS.Ui.MenuCommands;
using CMS.Ui.Reporting;
using CMS.Ui.Util;
using DevExpress.XtraTreeList.Nodes;

namespace CMS.Ui.Conflict.MenuCommands
{
    public class PrintConflictResults : CMSMenuCommand
    {
        private ConflictCheckForm form = null;
        private bool detailed = false;
        /// <summary>
        /// Written by the worker thread when the progress window aborts, and read by OnClick after
        /// ShowDialog returns.
        /// </summary>
        private bool canceled = false;

        public PrintConflictResults(ConflictCheckForm form, bool detailed = false)
        {
            Text = detailed ? "Print Detailed" : "Print";
            this.form = form;
            this.detailed = detailed;
            // The command is disabled when the tree has no top-level nodes at construction time.
            this.Enabled = form.TreeList.Nodes.Count != 0;
        }

        /// <summary>
        /// Runs on the worker thread, and data is the object array {window, node list} built in
        /// OnClick.
        /// </summary>
        private void _OnLoadEntityContext(object data)
        {
            ProgressWindow window = (data as object[])[0] as ProgressWindow;
            List<TreeListNode> entities = (data as object[])[1] as List<TreeListNode>;
            if (window == null
                || window.IsAborting
                || window.IsDisposed)
                return;

            window.SetText("Resolving Conflicts");
            // The range is 0 to Count and StepTo(i) runs before each node is handled, so with 3
            // nodes the steps shown are 0, 1 and 2.
            window.Begin(0, entities.Count);
            for (int i = 0; i < entities.Count; i++)
            {
                window.StepTo(i);
                if (window.IsAborting)
                {
                    window.End();
                    canceled = true;
                    return;
                }
                window.SetText(string.Format("Resolving {0}", entities[i].GetDisplayText(0)));
                // Control.Invoke runs the load on the form's UI thread and blocks until it
                // finishes, because tree nodes must be changed on the thread that owns the form.
                form.Invoke(new Action<TreeListNode>(ThreadSafeLoadEntityContext), entities[i]);
            }
            window.End();
        }
        protected void ThreadSafeLoadEntityContext(TreeListNode entityNode)
        {
            form.OnLoadEntityContext(this, new DevExpress.XtraTreeList.BeforeExpandEventArgs(entityNode));
        }

        protected override void OnClick(EventArgs e)
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;

                if (detailed)
                {
                    List<TreeListNode> entities = new List<TreeListNode>();
                    // Copying the nodes into a list means the worker thread never enumerates the
                    // TreeList collection itself.
                    foreach (TreeListNode entityNode in form.TreeList.Nodes)
                        entities.Add(entityNode);

                    ProgressWindow window = new ProgressWindow();
                    window.DialogResult = DialogResult.None;
                    window.StartPosition = FormStartPosition.CenterScreen;
                    window.CanCancel = false;
                    window.Text = "Resolving Conflicts";

                    // The thread starts before ShowDialog, and the modal dialog's message loop is
                    // what lets the worker's Invoke calls run on the UI thread while OnClick
                    // waits.
                    Thread loadThread = new Thread(_OnLoadEntityContext);
                    loadThread.Start(new object[] { window, entities });
                    window.ShowDialog();
                    if (canceled) return;
                }

                Aspose.Pdf.Document doc = new Aspose.Pdf.Document();
                doc.PageInfo.Margin.Left = 50;
                doc.PageInfo.Margin.Right = 50;
                doc.PageInfo.IsLandscape = true;

                Page page = doc.Pages.Add();
                page.PageInfo.Margin.Left = AsposeReportingHelper.Instance.BorderMargin;
                page.PageInfo.Margin.Top = AsposeReportingHelper.Instance.BorderMargin;
                page.PageInfo.Margin.Bottom = AsposeReportingHelper.Instance.BorderMargin;
                page.PageInfo.Margin.Right = AsposeReportingHelper.Instance.BorderMargin;

                // "$p" and "$P" are Aspose placeholders for the current page number and the total
                // page count.
                TextStamp stamp = new TextStamp("page $p of $P", AsposeReportingHelper.Instance.CellText);
                stamp.TopMargin = 12;
                stamp.LeftMargin = 300;
                page.AddStamp(stamp);

                // Header information...
                Table table = new Table();
                // Widths are in points: 225 + 505 = 730, which matches the results table's 300 +
                // 110 + 320 = 730.
                table.ColumnWidths = "225 505";
                AsposeTableHelper.SetDefaultCellSettings(table);
                page.Paragraphs.Add(table);
                Row row = new Row();
                table.Rows.Add(row);
                Cell cell = row.Cells.Add("Conflict Check Report", AsposeReportingHelper.Instance.CaptionText);
                cell.BackgroundColor = AsposeReportingHelper.Instance.BorderColor;
                cell = row.Cells.Add(string.Empty, AsposeReportingHelper.Instance.CaptionText);
                // The date and the time are formatted with separate patterns and joined with " :
                // ".
                string[][] rows = new string[][]
                {
                    new string[] { "Report Created", DateTime.Now.ToString(DateTimeUtil.GetCustomFormat(CMSDateTimePattern.DateTime1)) + " : " + DateTime.Now.ToString(DateTimeUtil.GetCustomFormat(CMSDateTimePattern.Time)) },
                    new string[] { "Search Text", form.SearchText },
                    new string[] { "User", Authentication.Instance.LoggedOnUser.FriendlyName }
                };
                foreach (string[] columns in rows)
                {
                    Row r = new Row();
                    table.Rows.Add(r);
                    r.Cells.Add(columns[0], AsposeReportingHelper.Instance.CellText);
                    r.Cells.Add(columns[1], AsposeReportingHelper.Instance.CellText);
                }

                // Real results
                Table subTable = new Table();
                page.Paragraphs.Add(subTable);
                subTable.Margin.Top = 5;
                subTable.ColumnWidths = "300 110 320";
                AsposeTableHelper.SetDefaultCellSettings(subTable);
                Row resultRow = subTable.Rows.Add();
                List<string> colNames = new List<string>();
                colNames.Add("Matches");
                // In non-detailed mode the table keeps three columns with blank headers, so the
                // column widths still line up.
                colNames.Add(detailed ? "Type" : string.Empty);
                colNames.Add(detailed ? "Where" : string.Empty);
                foreach (string name in colNames)
                {
                    Cell innerCell = resultRow.Cells.Add(name, AsposeReportingHelper.Instance.HeaderText);
                    innerCell.BackgroundColor = AsposeReportingHelper.Instance.BorderColor;
                }

                foreach (TreeListNode entityNode in form.TreeList.Nodes)
                {
                    Row r = subTable.Rows.Add();
                    // Each top-level node becomes a shaded title row, filled out to three cells
                    // with two empty ones.
                    Cell titlecell = r.Cells.Add(entityNode.GetDisplayText(0), AsposeReportingHelper.Instance.HeaderText);
                    titlecell.BackgroundColor = AsposeReportingHelper.Instance.BorderColor;
                    r.Cells.Add(string.Empty);
                    r.Cells.Add(string.Empty);

                    if (detailed)
                    {
                        // Child nodes are attribute names and their children are matched values:
                        // each row shows the value's column 0 text, then the name node's text as
                        // Type, then the value's column 1 text as Where.
                        foreach (TreeListNode nameNode in entityNode.Nodes)
                        {
                            foreach (TreeListNode valueNode in nameNode.Nodes)
                            {
                                Row resultRow2 = subTable.Rows.Add();
                                resultRow2.Cells.Add(valueNode.GetDisplayText(0));
                                resultRow2.Cells.Add(nameNode.GetDisplayText(0));
                                resultRow2.Cells.Add(valueNode.GetDisplayText(1));
                            }
                        }
                    }
                }

                // Save the pdf somewhere...
                string tempFile = FileSystemLayer.GetTempDocumentName("Conflict Check Results", ".pdf");
                doc.Save(tempFile);
                // The log entry names this class and method together with the temp file path
                // before the file is opened.
                CMSLogger.Logger.Debug(MethodBase.GetCurrentMethod().ReflectedType.Name + "." + MethodBase.GetCurrentMethod().Name + " - Created temp file '" + tempFile + "'");
                DocumentOpenHelper.OpenDocument(tempFile);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }
    }
}

/*
 * Builds a landscape PDF report of the selected internal mails and opens it. OnClick lays out one
 * page with a page-number stamp and a header table. The header holds a title, the creation date
 * and time, and the logged-on user. A main table follows, with one heading row and one row per
 * mail. The file is saved under a temporary document name, logged at debug level and opened
 * through the document helper; the wait cursor is shown while this runs.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using CMS.Ui.Archive.Beta.MenuCommands;
using CMS.Ui.Forms.Doc;
using CMS.Ui.Util;
using CMS.Ui.Images;
using CMS.Ui.Reporting;
using CMS.Business.Doc;
using CMS.Business.Domain;
using CMS.Business.Util;
using CMS.Business.InternalEmail;
using CMS.Business.User;
using Aspose.Pdf;

namespace CMS.Ui.Controls.InternalEmail.MenuCommands
{
    public class PrintInternalEmailMenuCommand : ExplorerMenuCommand
    {
        private System.Collections.Generic.List<CMS.Business.InternalEmail.InternalEmailInfo> internalEmails = null;

        public PrintInternalEmailMenuCommand(System.Collections.Generic.List<CMS.Business.InternalEmail.InternalEmailInfo> internalEmails)
		{
            this.internalEmails = internalEmails;

            this.Text = "Print Internal Mail...";
            this.ImageIndex = CMSImageList.Instance.Print;
        }

        public override CMS.Ui.Archive.ExplorerContextState ContextMenuCommandState
        {
            set
            {
                // Unlike the other mail commands, this ignores the context state and enables
                // itself whenever the list holds at least one mail.
                this.Enabled = this.internalEmails.Count > 0;
            }
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            if (internalEmails.Count == 0)
                return;

            Cursor.Current = Cursors.WaitCursor;
            Aspose.Pdf.Document doc = new Aspose.Pdf.Document();
            doc.PageInfo.IsLandscape = true;
            // Document-level side margins of 50 are set here, while the page below sets all four
            // of its margins to the shared border margin.
            doc.PageInfo.Margin.Left = 50;
            doc.PageInfo.Margin.Right = 50;
            Page page = doc.Pages.Add();
            page.PageInfo.Margin.Left = AsposeReportingHelper.Instance.BorderMargin;
            page.PageInfo.Margin.Top = AsposeReportingHelper.Instance.BorderMargin;
            page.PageInfo.Margin.Bottom = AsposeReportingHelper.Instance.BorderMargin;
            page.PageInfo.Margin.Right = AsposeReportingHelper.Instance.BorderMargin;

            // The PDF library fills "$p" and "$P" with the current page number and the total page
            // count, e.g. "page 2 of 3".
            TextStamp pageNoStamp = new TextStamp("page $p of $P", AsposeReportingHelper.Instance.CellText);
            pageNoStamp.TopMargin = 12;
            pageNoStamp.LeftMargin = 300;
            page.AddStamp(pageNoStamp);

            // create the header table
            Table tabHeader = new Table();
            // Two columns of 225 and 505 add up to 730, the same total as the main table's seven
            // columns (60+60+120+60+60+60+310 = 730), so both tables share one width.
            tabHeader.ColumnWidths = "225 505";
            tabHeader.DefaultCellBorder = AsposeReportingHelper.Instance.Border;
            tabHeader.DefaultCellTextState = AsposeReportingHelper.Instance.CellText;
            tabHeader.DefaultCellPadding = AsposeReportingHelper.Instance.DefaultCellPadding;
            page.Paragraphs.Add(tabHeader);

            // header title
            Row row = new Row();
            tabHeader.Rows.Add(row);
            Cell cell = row.Cells.Add("Internal Mails", AsposeReportingHelper.Instance.CaptionText);
            cell.BackgroundColor = AsposeReportingHelper.Instance.BorderColor;
            // An empty second cell gives the title row the same two cells as the info rows added
            // below.
            cell = row.Cells.Add(string.Empty, AsposeReportingHelper.Instance.CaptionText);

            //header info
            string[][] headerData ={
                                       new string[]{"Report created on the ", DateTime.Now.ToString(DateTimeUtil.GetCustomFormat(CMSDateTimePattern.ddddddMMMMyyyy)) + " : " + 
    						                        					DateTime.Now.ToString(DateTimeUtil.GetCustomFormat(CMSDateTimePattern.hhmm))},
                                       new string[]{"User", Authentication.Instance.LoggedOnUser.FriendlyName}
                                   };

            foreach (string[] headerEntry in headerData)
            {
                Row entryRow = new Row();
                tabHeader.Rows.Add(entryRow);
                entryRow.Cells.Add(headerEntry[0], AsposeReportingHelper.Instance.CellText);
                entryRow.Cells.Add(headerEntry[1], AsposeReportingHelper.Instance.CellText);
            }

            //  create the main table
            Table table = new Table();
            page.Paragraphs.Add(table);
            table.Margin.Top = 5;
            table.ColumnWidths = "60 60 120 60 60 60 310";
            AsposeTableHelper.SetDefaultCellSettings(table);

            // Create headings row
            Row headerRow = table.Rows.Add();
            // The seven headings match the seven column widths; the second heading uses the
            // domain's singular case term. Each data row adds its cells in this same order.
            string[] headers = new string[]{"Client", DomainManager.Instance.CaseSingular, "Document","Sent", "From", "To", "Comment"};
            foreach (string header in headers)
            {
                Cell tempCell = headerRow.Cells.Add(header, AsposeReportingHelper.Instance.HeaderText);
                tempCell.BackgroundColor = AsposeReportingHelper.Instance.BorderColor;
            }

            foreach (InternalEmailInfo email in this.internalEmails)
            {
                string clientName = email.FsIdName;
                string matterName = email.InfoIdName;
                string documentName = email.Name;
                // Only the date is printed, converted to local time and formatted with a
                // day-month-year pattern; no time of day is shown.
                string sentDate = DateTimeUtil.ToLocalDt(email.Day).ToString(DateTimeUtil.GetCustomFormat(CMSDateTimePattern.ddMMMyyyy)); 
                IUserInfo fromUser = BusinessAdapter.Instance.User.GetUserByID(email.FromId);
                // A sender or recipient with no matching user leaves the cell empty rather than
                // showing a placeholder.
                string fromUserName = fromUser != null ? fromUser.FriendlyName : string.Empty;
                IUserInfo toUser = BusinessAdapter.Instance.User.GetUserByID(email.ToId);
                string toUserName = toUser != null ? toUser.FriendlyName : string.Empty;
                string comment = email.Memo;

                Row emailRow = table.Rows.Add();
                emailRow.Cells.Add(clientName, AsposeReportingHelper.Instance.CellText);
                emailRow.Cells.Add(matterName, AsposeReportingHelper.Instance.CellText);
		        emailRow.Cells.Add(documentName, AsposeReportingHelper.Instance.CellText);
		        emailRow.Cells.Add(sentDate, AsposeReportingHelper.Instance.CellText);
                emailRow.Cells.Add(fromUserName, AsposeReportingHelper.Instance.CellText);
                emailRow.Cells.Add(toUserName, AsposeReportingHelper.Instance.CellText);
                emailRow.Cells.Add(comment, AsposeReportingHelper.Instance.CellText);
            }

            //  save the file
            string saveAs = FileSystemLayer.GetTempDocumentName("Internal Mail Report - " + DateTime.Now.ToString(DateTimeUtil.GetCustomFormat(CMSDateTimePattern.ddddddMMMMyyyy)), ".pdf");
            doc.Save(saveAs);
            CMSLogger.Logger.Debug(MethodBase.GetCurrentMethod().ReflectedType.Name + "." + MethodBase.GetCurrentMethod().Name +
                " - Created temp file '" + saveAs + "'");

            // The save has finished before this call, so the viewer is handed a complete file.
            DocumentOpenHelper.OpenDocument(saveAs);
            Cursor.Current = Cursors.Default;
        }
    }
}

/*
 * Builds a landscape PDF report of a document's audit history with Aspose.Pdf and opens it.
 * OnClick adds one page with a page-number stamp and a two-column header table. That table holds
 * the report title and document name, the generation date and time, and the current user. A
 * five-column table follows, with one row per audit entry in the order of the list given to the
 * constructor. The PDF is saved under a temporary name and opened through DocumentOpenHelper; any
 * exception is only logged, so no report appears.
 */
using System;
using CMS.Ui.MenuCommands;
using CMS.Business.Doc;
using System.Collections.Generic;
using CMS.Business.Doc.Audit;
using CMS.Ui.Reporting;
using Aspose.Pdf;
using CMS.Business.Util;
using CMS.Ui.Util;
using CMS.Business.Domain;
using CMS.Ui.Forms.Doc;
using CMS.Business.Localisation;
using CMS.Business.User;
using CMS.Ui.User;

namespace CMS.Ui.Archive
{
    public class PrintHistoryMenuCommand : CMSMenuCommand
    {
        #region Fields

        /// <summary>
        /// The list is held by reference and read only on click, so the report shows its contents
        /// at that moment.
        /// </summary>
        List<IDocumentAuditInfo> _auditInfos = null;
        IDocumentInfo _docInfo = null;

        #endregion

        #region Constructors

        public PrintHistoryMenuCommand(IDocumentInfo docInfo, List<IDocumentAuditInfo> auditInfos, string title) : base(title)
        {
            _auditInfos = auditInfos;
            _docInfo = docInfo;
        }


        #endregion

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);

            try
            {
                //create new pdf for report
                Aspose.Pdf.Document doc = new Aspose.Pdf.Document();
                doc.PageInfo.IsLandscape = true;

                //create new page in pdf
                Page page = doc.Pages.Add();
                page.PageInfo.Margin.Left = AsposeReportingHelper.Instance.BorderMargin;
                page.PageInfo.Margin.Top = AsposeReportingHelper.Instance.BorderMargin;
                page.PageInfo.Margin.Bottom = AsposeReportingHelper.Instance.BorderMargin;
                page.PageInfo.Margin.Right = AsposeReportingHelper.Instance.BorderMargin;
                page.PageInfo = new PageInfo { IsLandscape = true };

                // $p and $P are Aspose page-number placeholders for the current page and the page
                // count, so the stamp reads for example "page 2 of 5".
                TextStamp pageheaderstamp = new TextStamp("page $p of $P", AsposeReportingHelper.Instance.CellText);
                pageheaderstamp.TopMargin = 12;
                pageheaderstamp.LeftMargin = 300;
                page.AddStamp(pageheaderstamp);


                //report header 
                Table headerTable = new Table();
                // The two widths add to 660, the same total as the history table's five columns
                // below (60 + 80 + 100 + 60 + 360 = 660), so both tables line up.
                headerTable.ColumnWidths = "165 495";
                AsposeTableHelper.SetDefaultCellSettings(headerTable);
                page.Paragraphs.Add(headerTable);

                Row headerTopRow = new Row();
                headerTable.Rows.Add(headerTopRow);

                // create  new row and add texts
                Aspose.Pdf.Cell newRowCel = headerTopRow.Cells.Add("Document History", AsposeReportingHelper.Instance.CaptionText);
                newRowCel.BackgroundColor = AsposeReportingHelper.Instance.BorderColor;

                newRowCel = headerTopRow.Cells.Add(_docInfo.Name, AsposeReportingHelper.Instance.CaptionText);
                newRowCel.BackgroundColor = AsposeReportingHelper.Instance.BorderColor;

                //header
                string[][] headerKeyValues = new string[][]{
                    new string[] { "Report generation date",  DateTime.Now.ToString(DateTimeUtil.GetCustomFormat(CMSDateTimePattern.ShortDatePattern)) + " : "+  DateTime.Now.ToString(DateTimeUtil.GetCustomFormat(CMSDateTimePattern.LongTimePattern)) },
                    new string[] { "User",  Authentication.Instance.LoggedOnUser.FriendlyName }};

                foreach (string[] keyValue in headerKeyValues)
                {
                    Row tmpRow = new Row();
                    headerTable.Rows.Add(tmpRow);

                    tmpRow.Cells.Add(keyValue[0], AsposeReportingHelper.Instance.CellText);
                    tmpRow.Cells.Add(keyValue[1], AsposeReportingHelper.Instance.CellText);
                }

                #region investigations

                //create new table
                Table investigationsTable = new Table();
                page.Paragraphs.Add(investigationsTable);
                investigationsTable.Margin.Top = 5;

                investigationsTable.ColumnWidths = "60 80 100 60 360";
                AsposeTableHelper.SetDefaultCellSettings(investigationsTable);


                Row tmpHeaderRow = investigationsTable.Rows.Add();
                // These titles must stay in the same order as the five cells added for each audit
                // entry below.
                string[] headers = new string[] { "Date/Time", "Operation", "User", "Version", "Comment" };

                foreach (string value in headers)
                {
                    Aspose.Pdf.Cell newCell = tmpHeaderRow.Cells.Add(value, AsposeReportingHelper.Instance.HeaderText);
                    newCell.BackgroundColor = AsposeReportingHelper.Instance.BorderColor;
                }

               
                foreach (IDocumentAuditInfo item in _auditInfos)
                {
                    // Null entries are skipped so they add no empty row.
                    if (item == null) continue;

                    //now append rest of the info
                    Row tmpRow = investigationsTable.Rows.Add();
                    // The timestamp goes through DateTimeUtil.ToLocalDt and is printed with the
                    // default ToString format, not the custom patterns used in the header.
                    tmpRow.Cells.Add(DateTimeUtil.ToLocalDt(item.Timestamp).ToString(), AsposeReportingHelper.Instance.CellText);
                    tmpRow.Cells.Add(item.Action, AsposeReportingHelper.Instance.CellText);

                    string username = string.Empty;
                    // A failed user lookup is swallowed so one unknown user does not stop the
                    // report; the user cell is then left empty, as it is when the lookup returns
                    // null.
                    try
                    {
                        IUserInfo userinfo = UserSessionProxy.Instance.GetUserByID(item.UserId);
                        if (userinfo != null)
                            username = userinfo.FriendlyName;
                    }
                    catch (Exception)
                    {
                    }

                    tmpRow.Cells.Add(username , AsposeReportingHelper.Instance.CellText);
                    tmpRow.Cells.Add(item.Version, AsposeReportingHelper.Instance.CellText);
                    tmpRow.Cells.Add(item.Comment, AsposeReportingHelper.Instance.CellText);
                }

                #endregion

                //display in pdf
                string tempfile = FileSystemLayer.GetTempDocumentName("History Report - " + DateTime.Now.ToString(DateTimeUtil.GetCustomFormat(CMSDateTimePattern.ShortDatePattern)), ".pdf");
                doc.Save(tempfile);

                // Logged at debug level so the temporary report file can be located afterwards.
                CMSLogger.Logger.Debug(System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name + "." + System.Reflection.MethodBase.GetCurrentMethod().Name + " - Created temp file '" + tempfile + "'");
                DocumentOpenHelper.OpenDocument(tempfile);
            }
            catch (Exception e1)
            {
                CMSLogger.Logger.Error(e1);
            }
        }

    }
}

/*
 * Builds a landscape PDF of the follow-ups in a to-do panel and opens it. When the panel has no
 * follow-ups, a message box is shown and nothing is built. Otherwise the click builds a caption
 * table with the current date and user, then a six-column table with one row per activity. It then
 * saves the document under a temporary name, logs the path and opens the file. A wait cursor is
 * shown while this runs.
 */
using Aspose.Pdf;
using CMS.Business.Domain;
using CMS.Business.FollowUp;
using CMS.Business.Util;
using CMS.Ui.Case.Digest;
using CMS.Ui.Forms.Doc;
using CMS.Ui.MenuCommands;
using CMS.Ui.Reporting;
using CMS.Ui.Util;
using System;
using BusinessAdapter = CMS.Ui.Util.BusinessAdapter;
using CMS.Business.Doc;

namespace CMS.Ui.Diary.Beta.Features.MenuCommands
{
    public class PrintFollowUpMenuCommand : CMSMenuCommand
    {
        /// <summary>
        /// Set by the constructor. OnClick reads FollowUps, CurrentDate and DisplayUser from it.
        /// </summary>
        private ToDoFeatureFormPanel todoControl = null;
        public PrintFollowUpMenuCommand(ToDoFeatureFormPanel todoControl)
        {
            Text = "Print Preview";
            this.todoControl = todoControl;
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);

            // With an empty list only an information box appears, with the domain as its caption.
            if (todoControl.FollowUps.Length == 0)
            {
                System.Windows.Forms.MessageBox.Show("There are currently no Follow Ups in the view to be printed.",
                        DomainManager.Instance.Domain, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
            }
            else
            {
                // Reset to the default cursor at the end of this branch.
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                Aspose.Pdf.Document document = new Aspose.Pdf.Document();
                document.PageInfo.IsLandscape = true;
                Page page1 = document.Pages.Add();
                page1.PageInfo.Margin.Left = AsposeReportingHelper.Instance.BorderMargin;
                page1.PageInfo.Margin.Top = AsposeReportingHelper.Instance.BorderMargin;
                page1.PageInfo.Margin.Bottom = AsposeReportingHelper.Instance.BorderMargin;
                page1.PageInfo.Margin.Right = AsposeReportingHelper.Instance.BorderMargin;
                // In Aspose text stamps, $p and $P stand for the current page number and the total
                // page count; the stamp is added to the first page object.
                TextStamp _ts = new TextStamp("page $p of $P", AsposeReportingHelper.Instance.CellText);
                _ts.TopMargin = 12;
                _ts.LeftMargin = 300;
                page1.AddStamp(_ts);

                // Header
                Table header = new Table();
                // Widths in points: 165 + 495 = 660, the same total as the digest table below.
                header.ColumnWidths = "165 495";
                AsposeTableHelper.SetDefaultCellSettings(header);
                page1.Paragraphs.Add(header);
                Row headerRow = new Row();
                header.Rows.Add(headerRow);

                // The caption row has the label on the border colour and an empty second cell.
                Cell headerCell = headerRow.Cells.Add("Follow Up",
                    AsposeReportingHelper.Instance.CaptionText);
                headerCell.BackgroundColor = AsposeReportingHelper.Instance.BorderColor;
                headerCell = headerRow.Cells.Add(string.Empty,
                    AsposeReportingHelper.Instance.CaptionText);

                DateTime curr = todoControl.CurrentDate;
                // Each inner array is a label and a value, and it becomes one two-cell row.
                string[][] headerInfo = new string[][] {
                    new string[] {"Date", DateTimeUtil.ToString(curr, true)},
                    new string[] {"Users", todoControl.DisplayUser}
                };

                foreach (string[] header2 in headerInfo)
                {
                    Row row = new Row();
                    header.Rows.Add(row);
                    row.Cells.Add(header2[0], AsposeReportingHelper.Instance.CellText);
                    row.Cells.Add(header2[1], AsposeReportingHelper.Instance.CellText);                
                }

                // Digest
                Table t = new Table();
                page1.Paragraphs.Add(t);
                t.Margin.Top = 5;
                // 180 + 4×60 + 240 = 660 points across the six columns named next.
                t.ColumnWidths = "180 60 60 60 60 240";
                AsposeTableHelper.SetDefaultCellSettings(t);

                // Create header of table
                Row row1 = t.Rows.Add();
                // The six headings must stay in the same order as the six cells each activity row
                // adds below.
                string[] headerCollection = new string[] {"Description", "Category", "Date", "Follow Up", "User", "Comment"};
                foreach (string header2 in headerCollection)
                {
                    Cell cell1 = row1.Cells.Add(header2, 
                        AsposeReportingHelper.Instance.HeaderText);
                    cell1.BackgroundColor = AsposeReportingHelper.Instance.BorderColor;
                }

                foreach (ActivityInfo a in todoControl.FollowUps)
                {
                    string followUpDesc = string.Empty;
                    string followUpTxt = string.Empty;
                    System.Drawing.Color back = System.Drawing.Color.White;
                    System.Drawing.Color fore = System.Drawing.Color.Black;
                    // Activities whose Info is not an IFollowUpInfo get an empty follow-up cell,
                    // an empty comment and a white background.
                    IFollowUpInfo follow = a.Info as IFollowUpInfo;
                    if (follow != null)
                    {
                        // GetDetails fills the description and both colours by reference. Its
                        // description is replaced on the next line by the follow-up note, and only
                        // the back colour is used in the row.
                        FollowUpDisplayManager.Instance.GetDetails(follow, ref followUpDesc, ref back, ref fore);
                        followUpDesc = follow.FollowUpNote;
                        // A FollowUpType of None leaves the Follow Up column blank.
                        if (follow.FollowUp != FollowUpType.None)
                        {
                            followUpTxt = follow.FollowUp.ToString();
                        }
                    }

                    Row row = t.Rows.Add();
                    row.Cells.Add(a.Description, 
                        AsposeReportingHelper.Instance.CellText);
                    // The Category column shows the activity source's name.
                    row.Cells.Add(a.Source.Name, 
                        AsposeReportingHelper.Instance.CellText);
                    row.Cells.Add(DateTimeUtil.ToString(a.Timestamp, true), 
                        AsposeReportingHelper.Instance.CellText);
                    Cell cell = row.Cells.Add(followUpTxt, 
                        AsposeReportingHelper.Instance.HighlightText);
                    // Converts the System.Drawing colour returned by GetDetails into an Aspose
                    // colour.
                    cell.BackgroundColor = Aspose.Pdf.Color.FromRgb(back);
                    string s = string.Empty;
                    // The owner id is looked up as a user. If no user is found, the User cell
                    // stays empty.
                    var tmpUser = CMS.Ui.Util.BusinessAdapter.Instance.User.GetUserByID(a.OwnerId);
                    if (tmpUser != null)
                    {
                        s = tmpUser.FriendlyName;
                    }
                    row.Cells.Add(s, 
                        AsposeReportingHelper.Instance.CellText);
                    row.Cells.Add(followUpDesc, 
                        AsposeReportingHelper.Instance.CellText);
                }

                // Save pdf
                string file = FileSystemLayer.GetTempDocumentName("Follow Up Report - " + 
                    DateTime.Now.ToString(DateTimeUtil.GetCustomFormat(Business.Util.CMSDateTimePattern.yyyyMMdd)), ".pdf");
                // The temporary name combines "Follow Up Report - ", today's date in the yyyyMMdd
                // pattern and the .pdf extension.
                document.Save(file);

                // Logs the declaring class and method name, found by reflection, together with the
                // file path.
                CMSLogger.Logger.Debug(System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name + "." + System.Reflection.MethodBase.GetCurrentMethod().Name +
                       " - Created temp file '" + file + "'");
                DocumentOpenHelper.OpenDocument(file);

                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            }
        }
    }
}

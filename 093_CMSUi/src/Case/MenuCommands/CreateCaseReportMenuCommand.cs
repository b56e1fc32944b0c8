/*
 * Builds a case report as a PDF or an Excel file and opens it. Execute shows a form for the date
 * range, the users and the format, then hands those choices to CreateAsPdf or CreateAsExcel. Both
 * load the case's call logs, its two timesheet sets and per-user document counts through the same
 * private filters, then write a summary block, a per-user totals table and a chronological list of
 * entries. The two save paths share no state: each pulls the data, fills its own document, saves
 * it to a temp file and returns that path for Execute to open. Any failure in between is logged,
 * not shown, and no file opens.
 */
using Aspose.Pdf;
using CMS.Business.CallLog;
using CMS.Business.Case;
using CMS.Business.Client;
using CMS.Business.DataDriven;
using CMS.Business.Doc;
using CMS.Business.Domain;
using CMS.Business.Exceptions;
using CMS.Business.Timesheet;
using CMS.Business.User;
using CMS.Business.Util;
using CMS.Config;
using CMS.Ui.Case.MenuCommands;
using CMS.Ui.Forms.Doc;
using CMS.Ui.Images;
using CMS.Business.Localisation;
using CMS.Ui.Reporting;
using CMS.Ui.Util;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using Aspose.Cells;

namespace CMS.Ui.Case.MenuCommands
{
	/// <summary>
	/// Context-menu command that produces a time and activity report for the case held in
	/// CaseDescriptor.
	/// </summary>
	public class CreateCaseReportMenuCommand : CaseMenuCommand
	{
		/// <summary>
		/// Sets only the menu text, the icon and the case the report is for. The report itself is
		/// built later, in Execute.
		/// </summary>
		public CreateCaseReportMenuCommand(ICaseInfoDescriptor caseDes)
		{
			Text = Local.Instance.GetText(LocalTextValue.CreateReport);
			CaseDescriptor = caseDes;
			ImageIndex = CMSImageList.Instance.Timesheet;
		}

		/// <summary>
		/// Runs when the menu item is chosen. The dialog result picks the format and the range, and
		/// the chosen builder returns a temp file path that is passed to the document opener.
		/// </summary>
		public override void Execute(object sender, EventArgs e)
		{
			try
			{
				// The wait cursor is restored in the finally block on every exit path, including
				// the early returns for Cancel and for an empty path.
				Cursor.Current = Cursors.WaitCursor;
				{
					var startDate = new DateTime(0);
					var endDate = new DateTime(0);
					// The configuration flag is passed to the form's constructor and defaults to
					// false when the key is absent.
					var selectDate = new CMS.Ui.Forms.ShowTimeReportForm(CMSConfigurationSettings.GetConfigBoolean("cms.case.report.timerange", false));
                    selectDate.StartPosition = FormStartPosition.CenterParent;
                    // The PDF preference defaults to true. When it is set, the form's default
                    // save-as choice is set to 0 before the dialog is shown.
                    var saveAsPdf = CMSConfigurationSettings.GetConfigBoolean("cms.case.report.pdf", true);
					if (saveAsPdf)
					{
						selectDate.SetDefaultSaveAs = 0;
					}
					// Cancel ends the command before any data is loaded or any file is written.
					if (selectDate.ShowDialog() == DialogResult.Cancel)
					{
						return;
					}          
					// The start is widened to the start of its day and the end to the end of its
					// day. A single chosen day therefore covers every entry logged on it.
					startDate = selectDate.StartDate.AsLocalDt().StartOfDay();
					endDate = selectDate.EndDate.AsLocalDt().EndOfDay();
				    // Only the exact string "Pdf" selects the PDF builder. Any other SaveAs value
				    // produces the Excel file.
				    var tempFilePath = (selectDate.SaveAs == "Pdf") ? CreateAsPdf(startDate, endDate, selectDate.SelectedUsers) : CreateAsExcel(startDate, endDate, selectDate.SelectedUsers);
                    // No file is opened when the builder returns null or an empty path.
                    if (string.IsNullOrEmpty(tempFilePath))
                    {
                        return;
                    }
				    // The temp file is handed to the system's document opener. Nothing here
				    // deletes it afterwards.
				    DocumentOpenHelper.OpenDocument(tempFilePath);
				}
			}
			catch (Exception ex)
			{
				// Errors from loading data, a missing client, or saving are only logged, so the
				// user sees no report and no message.
				CMSLogger.Logger.Error(ex);
			}
			finally
			{
				// Runs after the early returns too, so the cursor never stays in the wait state.
				Cursor.Current = Cursors.Default;
			}
		}

	    /// <summary>
	    /// Builds a landscape A4 PDF with three tables in order: summary, per-user totals, then
	    /// time breakdown. It adds page-number stamps and returns the saved temp path.
	    /// </summary>
	    private string CreateAsPdf(DateTime startDate, DateTime endDate, List<IUserInfo> theseUsersOnly)
	    {
            //Create our PDF Document
            Aspose.Pdf.Document doc = new Aspose.Pdf.Document();
            // A missing case, or a case that is not a CaseInfo, yields null here. That null throws
            // at caseInfo.ClientId below and ends in Execute's catch.
            var caseInfo = BusinessAdapter.Instance.Case.GetCaseByCaseID(CaseDescriptor.ID) as CaseInfo;
            var calllogs = this.CallLogs(CaseDescriptor, startDate, endDate);
            // The same selected-user IDs filter both timesheet sets. An empty selection means
            // every user.
            var unconfirmedTimesheets = this.Timetracks(caseInfo, startDate, endDate, theseUsersOnly.Select(x => x.ID).ToList());
            var confirmedTimesheets = this.Timesheets(caseInfo, startDate, endDate, theseUsersOnly.Select(x => x.ID).ToList());
            // Document counts are keyed by user ID. Their values are summed for the "Total
            // Documents" line and reused per user in the totals table.
            var userDocEditCounts = BusinessAdapter.Instance.DocumentAudit.GetUserDocumentCounts(CaseDescriptor, startDate, endDate, theseUsersOnly);
            Page page = doc.Pages.Add();
	        page.PageInfo.Margin.Left = AsposeReportingHelper.Instance.BorderMargin;
	        page.PageInfo.Margin.Top = AsposeReportingHelper.Instance.BorderMargin;
	        page.PageInfo.Margin.Bottom = AsposeReportingHelper.Instance.BorderMargin;
	        page.PageInfo.Margin.Right = AsposeReportingHelper.Instance.BorderMargin;
            // Width and height are deliberately swapped to lay the A4 page out in landscape.
            page.PageInfo.Width = PageSize.A4.Height;
            page.PageInfo.Height = PageSize.A4.Width;
            //Create our main table.
            Table table = new Table();
            // Two columns, label then value. Every summary row below fills exactly two cells.
            table.ColumnWidths = "33% 67%";
            AsposeTableHelper.SetDefaultCellSettings(table);
            page.Paragraphs.Add(table);
            //Add the caption row.
            Aspose.Pdf.Row row = new Aspose.Pdf.Row();
            table.Rows.Add(row);
            // The title cell alone takes the border colour. The empty second cell keeps the
            // caption row at the table's two-column width.
            Aspose.Pdf.Cell cell = row.Cells.Add(CMS.Business.Domain.DomainManager.Instance.CaseSingular + " Report", AsposeReportingHelper.Instance.CaptionText);
            cell.BackgroundColor = AsposeReportingHelper.Instance.BorderColor;
            cell = row.Cells.Add(string.Empty, AsposeReportingHelper.Instance.CaptionText);
            // A case whose client cannot be found aborts the report with CMSException, which
            // Execute catches and logs.
            var client = BusinessAdapter.Instance.Client.GetClientDescriptor(caseInfo.ClientId);
            if (client == null)
            {
               throw new CMSException();
            }
            //Add a record telling them what they are looking at.
            string[] captions = new string[] { Local.Instance.GetText(LocalTextValue.Client),
                                               client.Name,
                                               CMS.Business.Domain.DomainManager.Instance.CaseSingular,
                                               string.Format("{0} : {1}",caseInfo.Name,caseInfo.Reference),
                                               "Report Date",
                                               DateTime.Now.ToString(DateTimeUtil.GetCustomFormat(CMSDateTimePattern.PrettyDate)) + " : " + DateTime.Now.ToString(DateTimeUtil.GetCustomFormat(CMSDateTimePattern.ShortTimePattern)),
                                               string.Empty,string.Empty,
                                               "User",
                                               Authentication.Instance.LoggedOnUser.FriendlyName,
                                               "Total Documents",
                                               userDocEditCounts.Values.Sum().ToString(),
                                               "Total Time Confirmed",
                                               this.TimesheetCount(confirmedTimesheets),
                                               "Total Calls",
                                               string.Empty };
            // Entries 6 and 7 start empty and are filled here. A start at or before the minimum
            // date means no range was chosen, so "N/A" is shown instead of dates.
            if (startDate > DateTimeUtil.MIN_VALUE)
            {
                captions[6] = "Date Range";
                captions[7] = startDate.ToString(DateTimeUtil.GetCustomFormat(CMSDateTimePattern.PrettyDate)) + " to " + endDate.ToString(DateTimeUtil.GetCustomFormat(CMSDateTimePattern.PrettyDate));
            }
            else
            {
                captions[6] = "Date Range";
                captions[7] = "N/A";
            }

            // Total call minutes come from every call log kept by the date filter. Users are not
            // filtered here, unlike the timesheets.
            var totalDuration = calllogs.Cast<CallLogInfo>().Sum(cl => cl.DurationMinutes);
            // For example, three calls of 5, 10 and 0 minutes give "3 (15 minutes)". If every
            // duration is 0, only "3" is shown.
            captions[15] = totalDuration > 0 ? $"{calllogs.Count} ({totalDuration} minutes)" : calllogs.Count.ToString();
            // The 16 captions are read as 8 label/value pairs. The bound Length - 1 stops at count
            // 14, so captions[count + 1] never goes past index 15.
            for (int count = 0; count < captions.Length - 1; count += 2)
            {
                    row = new Aspose.Pdf.Row();
                    table.Rows.Add(row);
                    row.Cells.Add(captions[count], AsposeReportingHelper.Instance.CellText);
                    row.Cells.Add(captions[count + 1], AsposeReportingHelper.Instance.CellText);
            }
            // Both tables are added to the same page's paragraphs after the summary table, in this
            // order. Layout then flows them onto further pages as needed.
            this.CreateInformationTable(caseInfo, unconfirmedTimesheets, confirmedTimesheets, userDocEditCounts, page);
            this.CreateTimeBreakDownTable(caseInfo, unconfirmedTimesheets, confirmedTimesheets, page);
            //Process our paragrpahs.
            doc.ProcessParagraphs();
            //Create our footer with page numbers.
			PageNumberStamp pageNumberStamp = new PageNumberStamp
			{
				Background = false,
				Format = "Page # of " + doc.Pages.Count,
				HorizontalAlignment = Aspose.Pdf.HorizontalAlignment.Left,
				VerticalAlignment = VerticalAlignment.Bottom,
				BottomMargin = 10,
				LeftMargin = 10
			};
			//Add stamp to all pages.
			foreach (Page docPage in doc.Pages)
            {
                // The stamp format is built after ProcessParagraphs has laid out the tables. That
                // makes Pages.Count the real total, and "#" is replaced with each page's own
                // number.
                docPage.AddStamp(pageNumberStamp);
            }
            // The file is written to a temp location with a .pdf extension, and its path is logged
            // at debug level.
            string tempFilePath = FileSystemLayer.GetTempDocumentName(".pdf");
            doc.Save(tempFilePath);
            CMSLogger.Logger.Debug(MethodInfo.GetCurrentMethod().ReflectedType.Name + "." +
                                   MethodInfo.GetCurrentMethod().Name +
                                   " - Created temp file '" + tempFilePath + "'");
            return tempFilePath;
		}

		/// <summary>
		/// Excel counterpart of CreateAsPdf. It loads the same data through the same filters and
		/// writes the summary, totals and breakdown onto the first worksheet, tracking the current
		/// row by hand.
		/// </summary>
		private string CreateAsExcel(DateTime startDate, DateTime endDate, List<IUserInfo> theseUsersOnly)
		{
			//Create our Excel Document
			Workbook doc = new Workbook();
			Worksheet worksheet = doc.Worksheets[0];
			var caseInfo = BusinessAdapter.Instance.Case.GetCaseByCaseID(CaseDescriptor.ID) as CaseInfo;
			var calllogs = this.CallLogs(CaseDescriptor, startDate, endDate);
			var unconfirmedTimesheets = this.Timetracks(caseInfo, startDate, endDate, theseUsersOnly.Select(x => x.ID).ToList());
			var confirmedTimesheets = this.Timesheets(caseInfo, startDate, endDate, theseUsersOnly.Select(x => x.ID).ToList());
			var userDocEditCounts = BusinessAdapter.Instance.DocumentAudit.GetUserDocumentCounts(CaseDescriptor, startDate, endDate, theseUsersOnly);
			// The title goes in the first cell of the sheet, before the summary pairs are written.
			Aspose.Cells.Cell cell = worksheet.Cells[0, 0];
			var style = cell.GetStyle();
			style.BackgroundColor = System.Drawing.Color.Gray;
			style.ForegroundColor = System.Drawing.Color.White;
			style.Font.IsBold = true;
			style.Font.Size = 12;
			// The case type's singular name is followed by " Report", the same title the PDF uses.
			cell.PutValue($"{CMS.Business.Domain.DomainManager.Instance.CaseSingular} Report");
			var client = BusinessAdapter.Instance.Client.GetClientDescriptor(caseInfo.ClientId);
			if (client == null)
			{
				throw new CMSException();
			}
			//Add a record telling them what they are looking at.
			string[] captions = new string[] { Local.Instance.GetText(LocalTextValue.Client),
				client.Name,
				CMS.Business.Domain.DomainManager.Instance.CaseSingular,
				$"{caseInfo.Name} : {caseInfo.Reference}",
				"Report Date",
				DateTime.Now.ToString(DateTimeUtil.GetCustomFormat(CMSDateTimePattern.PrettyDate)) + " : " + DateTime.Now.ToString(DateTimeUtil.GetCustomFormat(CMSDateTimePattern.ShortTimePattern)),
				string.Empty,string.Empty,
				"User",
				Authentication.Instance.LoggedOnUser.FriendlyName,
				"Total Documents",
				userDocEditCounts.Values.Sum().ToString(),
				"Total Time Confirmed",
				this.TimesheetCount(confirmedTimesheets),
				"Total Calls",
				string.Empty };
			// The same "Date Range" rule as the PDF: real dates only when a start after the
			// minimum was chosen.
			if (startDate > DateTimeUtil.MIN_VALUE)
			{
				captions[6] = "Date Range";
				captions[7] = startDate.ToString(DateTimeUtil.GetCustomFormat(CMSDateTimePattern.PrettyDate)) + " to " + endDate.ToString(DateTimeUtil.GetCustomFormat(CMSDateTimePattern.PrettyDate));
			}
			else
			{
				captions[6] = "Date Range";
				captions[7] = "N/A";
			}

			// For example, two calls of 12 and 0 minutes give "2 (12 minutes)".
			var totalDuration = calllogs.Cast<CallLogInfo>().Sum(cl => cl.DurationMinutes);
			captions[15] = totalDuration > 0 ? $"{calllogs.Count} ({totalDuration} minutes)" : calllogs.Count.ToString();
		    // Pairs sit two captions apart but go one row apart. Subtracting a counter that grows
		    // by one each pass turns count 0, 2, 4 … 14 into rows 0, 1, 2 … 7, with the label in
		    // column A and the value in column B.
		    var offset = 0;
            for (int count = 0; count < captions.Length - 1; count += 2)
			{
			    cell = worksheet.Cells[count - offset, 0];
                cell.PutValue(captions[count]);
			    cell = worksheet.Cells[count - offset, 1];
			    cell.PutValue(captions[count + 1]);
			    offset++;
			}
            // The summary uses rows 0 to 7, so the totals table header starts at row 10, leaving
            // rows 8 and 9 blank.
            var row = 10;
			this.CreateInformationTable(caseInfo, unconfirmedTimesheets, confirmedTimesheets, userDocEditCounts, worksheet, ref row);
		    // CreateInformationTable leaves row on its last written row. Adding one puts the
		    // breakdown header on the next row. If that table had no users and returned early, the
		    // header lands on row 11.
		    row = row + 1;
            this.CreateTimeBreakDownTable(caseInfo, unconfirmedTimesheets, confirmedTimesheets, worksheet, ref row);
			string tempFilePath = FileSystemLayer.GetTempDocumentName(".xls");
			// Columns are fitted only after all three blocks are written, so the widths match the
			// final content.
			worksheet.AutoFitColumns();
			doc.Save(tempFilePath);
			CMSLogger.Logger.Debug(MethodInfo.GetCurrentMethod().ReflectedType.Name + "." +
								   MethodInfo.GetCurrentMethod().Name +
								   " - Created temp file '" + tempFilePath + "'");
			return tempFilePath;
		}

        /// <summary>
        /// Excel version of the per-user totals table. It writes a header at the current row, then
        /// one row per known user. It advances the caller's row through ref, so on return row
        /// points at the last row written.
        /// </summary>
        private void CreateInformationTable(CaseInfo caseInfo, ArrayList unconfirmedTimesheets, ArrayList confirmedTimesheets, Dictionary<int, int> userDocumentEditCounts, Worksheet worksheet, ref int row)
        {
            // Holds one key per user to report, starting from the document counts. Users who only
            // have timesheets are added with a count of 0 below.
            var userDocof = new Hashtable();
		    foreach (var kvp in userDocumentEditCounts)
		    {
                userDocof[kvp.Key] = kvp.Value;
		    }
            //Timesheets
            var confirmTotals = new Hashtable();
            // Each entry's duration is rounded to the minute before it is added. The total is
            // therefore the sum of rounded entries, which can differ from rounding the raw sum.
            foreach (TimesheetInfo timesheet in confirmedTimesheets)
            {
                //Document Edit Counts
                if (!userDocof.ContainsKey(timesheet.User.ID))
                {
                    userDocof[timesheet.User.ID] = 0;
                }
                //Timesheets
                if (!confirmTotals.ContainsKey(timesheet.User.ID))
                {
                    confirmTotals[timesheet.User.ID] = TimeSpan.Zero;
                }
                TimeSpan time = (TimeSpan)confirmTotals[timesheet.User.ID];
                //Round to the nearst minute
                confirmTotals[timesheet.User.ID] = time.Add(timesheet.Duration.RoundToMinute());
            }
            //Unconfirmed Timesheets.
            var unconfirmTotals = new Hashtable();
            // The same accumulation as above, kept in a separate table so confirmed and
            // unconfirmed totals never mix.
            foreach (TimesheetInfo timesheet in unconfirmedTimesheets)
            {
                //Document Edit Counts
                if (!userDocof.ContainsKey(timesheet.User.ID))
                {
                    userDocof[timesheet.User.ID] = 0;
                }
                if (!unconfirmTotals.ContainsKey(timesheet.User.ID))
                {
                    unconfirmTotals[timesheet.User.ID] = TimeSpan.Zero;
                }
                TimeSpan time = (TimeSpan)unconfirmTotals[timesheet.User.ID];
                //Round to the nearst minute.
                unconfirmTotals[timesheet.User.ID] = time.Add(timesheet.Duration.RoundToMinute());
            }
            //No record yet created about this table.
            if (userDocof.Keys.Count == 0)
            {
                // With no documents and no timesheets there is nothing to report, so not even the
                // header is written and row is left unchanged.
                return;
            }
            //1 Row per user.
            int cell = 0;
            //Header.
            string[] headers = new string[] { "User", "Confirmed", "Unconfirmed", "Documents" };
            foreach (string header in headers)
            {
                // Header cells go across the current row, starting at column 0 and moving one
                // column per header.
                Aspose.Cells.Cell textcell = worksheet.Cells[row, cell++];
                var style = textcell.GetStyle();
                style.BackgroundColor = System.Drawing.Color.Gray;
                style.ForegroundColor = System.Drawing.Color.White;
                style.Font.IsBold = true;
                style.Font.Size = 12;
                textcell.PutValue(header);
            }


            //Users
            foreach (int userID in userDocof.Keys)
            {
                //We could have a document audit for them but the user doesn't exist anymore.
                IUserInfo user = BusinessAdapter.Instance.User.GetUserByID(userID);
                // A user with counts or timesheets who can no longer be loaded is skipped
                // entirely, without using up a row.
                if (user == null)
                {
                    continue;
                }
                // The column resets to 0 and the row advances before each user's four cells are
                // written. Rows follow the Hashtable's key order, not name order.
                cell = 0;
                row++;
                Aspose.Cells.Cell data = worksheet.Cells[row, cell++];
                data.PutValue(user.FriendlyName);
                //Confirmed Timesheets.
                if (confirmTotals.ContainsKey(userID))
                {
                    TimeSpan ct = (TimeSpan)confirmTotals[userID];
                    TimeSpan confirmed = ct.RoundToMinute();
                    // A confirmed total is shown even when it rounds to zero or less. Users with
                    // no confirmed entries get a literal "0 min".
                    worksheet.Cells[row,cell++].PutValue(confirmed.ToString(true));
                }
                else
                {
                    worksheet.Cells[row, cell++].PutValue("0 min");
                }
                //Unconfirmed timesheets.
                if (unconfirmTotals.ContainsKey(userID))
                {
                    TimeSpan ct = (TimeSpan)unconfirmTotals[userID];
                    TimeSpan unConfirmed = ct.RoundToMinute();
                    // Unconfirmed totals under one minute, including negative sums, are shown as
                    // "0 min" rather than formatted.
                    worksheet.Cells[row, cell++].PutValue(unConfirmed.TotalMinutes >= 1
                        ? unConfirmed.ToString(true)
                        : "0 min");
                }
                else
                {
                    worksheet.Cells[row, cell++].PutValue("0 min");
                }
                //Document Edits
                    worksheet.Cells[row, cell++].PutValue(userDocof[userID].ToString());
            }
        }

        /// <summary>
        /// Excel version of the breakdown. It merges both timesheet sets, sorts them by start time
        /// and writes one row per entry below a header at the current row.
        /// </summary>
        private void CreateTimeBreakDownTable(CaseInfo caseInfo, ArrayList timetracks, ArrayList timesheets, Worksheet worksheet, ref int row)
        {
            // The merged list is sorted in place. TimeComparer orders TimesheetInfo items by
            // StartDate, so confirmed and unconfirmed entries are interleaved chronologically.
            ArrayList timestats = new ArrayList();
            timestats.AddRange(timetracks);
            timestats.AddRange(timesheets);
            timestats.Sort(new TimeComparer());
            //Add header row.
            int cell = 0;
            string[] headers = new string[] { "User", "Subject", "Message", "Type", "Started", "Duration" };
            foreach (string header in headers)
            {
                //Background color
                Aspose.Cells.Cell textcell = worksheet.Cells[row, cell++];
                var style = textcell.GetStyle();
                style.BackgroundColor = System.Drawing.Color.Gray;
                style.ForegroundColor = System.Drawing.Color.White;
                style.Font.IsBold = true;
                style.Font.Size = 12;
                textcell.PutValue(header);
            }
            // Items that are not TimesheetInfo are skipped, because they cannot be read for the
            // columns below.
            foreach (object o in timestats)
            {
                //Check which type of datasource this is before casting to a timesheet.
                TimesheetInfo timeItem = o as TimesheetInfo;
                if (timeItem == null)
                {
                    continue;
                }
                //Row count.
                cell = 0;
                // The row is advanced before the duration check below. The Type text is chosen
                // from the Confirmed flag.
                row++;
                string type = !timeItem.Confirmed ? "Unconfirmed" : "Confirmed";
                // Unconfirmed entries with a negative duration are not written. Confirmed ones are
                // written whatever their duration.
                if (!timeItem.Confirmed && (timeItem.Duration.TotalMinutes < 0))
                {
                        continue;
                }
                // Cells are written in header order: user, subject, message, type, start,
                // duration.
                worksheet.Cells[row, cell++].PutValue(timeItem.User.FriendlyName);
                worksheet.Cells[row, cell++].PutValue(timeItem.Subject);
                worksheet.Cells[row, cell++].PutValue(timeItem.MessageBody);
                worksheet.Cells[row, cell++].PutValue(type);
                StringBuilder dateString = new StringBuilder();
                // The start time is converted to local time and shown as the pretty date plus the
                // long time, joined by a space.
                dateString.Append(timeItem.StartDate.ToLocalDt().ToString(DateTimeUtil.GetCustomFormat(CMSDateTimePattern.PrettyDate)));
                dateString.Append(" ");
                dateString.Append(timeItem.StartDate.ToLocalDt().ToString(DateTimeUtil.GetCustomFormat(CMSDateTimePattern.LongTimePattern)));
                worksheet.Cells[row, cell++].PutValue(dateString.ToString());
                // The duration is rounded to the minute before formatting, matching how the totals
                // were built.
                worksheet.Cells[row, cell++].PutValue(timeItem.Duration.RoundToMinute().ToString(true));
            }
        }



        /// <summary>
        /// PDF version of the per-user totals table. It uses the same accumulation rules as the
        /// Excel version and appends a four-column table to the page's paragraphs after the
        /// summary.
        /// </summary>
        private void CreateInformationTable(CaseInfo caseInfo, ArrayList unconfirmedTimesheets, ArrayList confirmedTimesheets, Dictionary<int,int> userDocumentEditCounts, Page page)
	    {
            //To keep track of our users and document edits.
            var userDocof = new Hashtable();
            // Every user with a document count gets a row, even one with no timesheets in the
            // range.
            foreach (var kvp in userDocumentEditCounts)
            {
                userDocof[kvp.Key] = kvp.Value;
            }
            //Timesheets
            var confirmTotals = new Hashtable();
	        // Confirmed totals per user. A user seen only here is added to userDocof with 0
	        // documents so they still get a row.
	        foreach (TimesheetInfo timesheet in confirmedTimesheets)
	        {
	            //Document Edit Counts
	            if (!userDocof.ContainsKey(timesheet.User.ID))
	            {
	                userDocof[timesheet.User.ID] = 0;
	            }
	            //Timesheets
	            if (!confirmTotals.ContainsKey(timesheet.User.ID))
	            {
	                confirmTotals[timesheet.User.ID] = TimeSpan.Zero;
	            }
	            TimeSpan time = (TimeSpan) confirmTotals[timesheet.User.ID];
                //Round to the nearst minute
	            confirmTotals[timesheet.User.ID] = time.Add(timesheet.Duration.RoundToMinute());
	        }
            //Unconfirmed Timesheets.
            var unconfirmTotals = new Hashtable();
            // Unconfirmed totals per user, with the same rounding per entry and the same
            // 0-document seeding.
            foreach (TimesheetInfo timesheet in unconfirmedTimesheets)
            {
                //Document Edit Counts
                if (!userDocof.ContainsKey(timesheet.User.ID))
                {
                    userDocof[timesheet.User.ID] = 0;
                }
                if (!unconfirmTotals.ContainsKey(timesheet.User.ID))
                {
                    unconfirmTotals[timesheet.User.ID] = TimeSpan.Zero;
                }
                TimeSpan time = (TimeSpan) unconfirmTotals[timesheet.User.ID];
                //Round to the nearst minute.
                unconfirmTotals[timesheet.User.ID] = time.Add(timesheet.Duration.RoundToMinute());
            }

            //No record yet created about this table.
            if (userDocof.Keys.Count == 0)
            {
                // No users means no table is added at all, so the breakdown table follows the
                // summary directly.
                return;
            }
	        //1 Row per user.
            //Create our table.
            Aspose.Pdf.Table table = new Aspose.Pdf.Table();
            // The table is attached to the page before it is configured. The 5-point top margin
            // separates it from the table above.
            page.Paragraphs.Add(table);
            table.Margin.Top = 5;
            // The user name takes the widest column. The three numeric columns share the rest
            // equally.
            table.ColumnWidths = "37% 21% 21% 21%";
            AsposeTableHelper.SetDefaultCellSettings(table);
            // The header row is added first, so it is the table's first row.
            Aspose.Pdf.Row row = table.Rows.Add();
            //Add header row.
            string[] Headers = new string[] { "User",
                                              "Confirmed",
                                              "Unconfirmed",
                                              "Documents"};
            foreach (string header in Headers)
            {
                Aspose.Pdf.Cell cell = row.Cells.Add(header, AsposeReportingHelper.Instance.HeaderText);
                //Background color
                cell.BackgroundColor = AsposeReportingHelper.Instance.BorderColor;
            }
            //Users
            foreach (int userID in userDocof.Keys)
            {
                //We could have a document audit for them but the user doesn't exist anymore.
                IUserInfo user = BusinessAdapter.Instance.User.GetUserByID(userID);
                // Users who no longer load are skipped, and no empty row is left for them.
                if (user == null)
                {
                    continue;
                }
                // One row per user, with cells in header order: name, confirmed, unconfirmed,
                // documents.
                row = table.Rows.Add();
                row.Cells.Add(user.FriendlyName, AsposeReportingHelper.Instance.CellText);
                //Confirmed Timesheets.
                if (confirmTotals.ContainsKey(userID))
                {
                    TimeSpan ct = (TimeSpan)confirmTotals[userID];
                    TimeSpan confirmed = ct.RoundToMinute();
                    row.Cells.Add(confirmed.ToString(true), AsposeReportingHelper.Instance.CellText);
                }
                else
                {
                    row.Cells.Add("0 min", AsposeReportingHelper.Instance.CellText);
                }
                //Unconfirmed timesheets.
                if (unconfirmTotals.ContainsKey(userID))
                {
                    TimeSpan ct = (TimeSpan)unconfirmTotals[userID];
                    TimeSpan unConfirmed = ct.RoundToMinute();
                    // As in the Excel version, an unconfirmed total under one minute, or negative,
                    // prints as "0 min".
                    row.Cells.Add(unConfirmed.TotalMinutes >= 1
                        ? unConfirmed.ToString(true)
                        : "0 min", AsposeReportingHelper.Instance.CellText);
                }
                else
                {
                    row.Cells.Add("0 min", AsposeReportingHelper.Instance.CellText);
                }
                //Document Edits
                row.Cells.Add(userDocof[userID].ToString(), AsposeReportingHelper.Instance.CellText);
            }
	        
	    }

        /// <summary>
        /// PDF version of the breakdown. It merges and sorts both timesheet sets and writes a
        /// six-column row per entry, marking each as Confirmed or Unconfirmed.
        /// </summary>
        private void CreateTimeBreakDownTable(CaseInfo caseInfo, ArrayList timetracks, ArrayList timesheets, Page page)
	    {
	        ArrayList timestats = new ArrayList();
            timestats.AddRange(timetracks);
            timestats.AddRange(timesheets);
            // Sorting by StartDate puts entries from both sets into one chronological sequence.
            timestats.Sort(new TimeComparer());
	        //Create our table.
	        Aspose.Pdf.Table table = new Aspose.Pdf.Table();
	        page.Paragraphs.Add(table);
	        table.Margin.Top = 5;
	        // The six widths add up to 100% and follow the header order below.
	        table.ColumnWidths = "12% 24% 27% 10% 15% 12%";
	        AsposeTableHelper.SetDefaultCellSettings(table);
	        // This is set after SetDefaultCellSettings, so the reporting helper's padding replaces
	        // whatever left padding the defaults applied.
	        table.DefaultCellPadding.Left = AsposeReportingHelper.Instance.CellPadding;
	        Aspose.Pdf.Row row = table.Rows.Add();
	        //Add header row.
	        string[] headers = new string[] { "User",
                                              "Subject",
                                              "Message",
                                              "Type",
                                              "Started",
                                              "Duration"};
	        foreach (string header in headers)
	        {
	            Aspose.Pdf.Cell cell = row.Cells.Add(header, AsposeReportingHelper.Instance.HeaderText);
	            //Background color
	            cell.BackgroundColor = AsposeReportingHelper.Instance.BorderColor;
	        }
            foreach (object o in timestats)
            {
                //Check which type of datasource this is before casting to a timesheet.
                TimesheetInfo timeItem = o as TimesheetInfo;
                if (timeItem == null)
                {
                    continue;
                }
                // The two branches write identical cells except for the Type text. Only the
                // unconfirmed branch drops entries with a negative duration.
                if (!timeItem.Confirmed)
                {
                    //Skip unconfirmed entries with a negative duration.
                    if (timeItem.Duration.TotalMinutes < 0)
                    {
                        continue;
                    }
                    // The start is shown in local time as the pretty date plus the long time, and
                    // the duration is rounded to the minute.
                    row = table.Rows.Add();
                    row.Cells.Add(timeItem.User.FriendlyName, AsposeReportingHelper.Instance.CellText);
                    row.Cells.Add(timeItem.Subject, AsposeReportingHelper.Instance.CellText);
                    row.Cells.Add(timeItem.MessageBody, AsposeReportingHelper.Instance.CellText);
                    Aspose.Pdf.Cell amountCell = row.Cells.Add("Unconfirmed", AsposeReportingHelper.Instance.CellText);
                    StringBuilder dateString = new StringBuilder();
                    dateString.Append(timeItem.StartDate.ToLocalDt().ToString(DateTimeUtil.GetCustomFormat(CMSDateTimePattern.PrettyDate)));
                    dateString.Append(" ");
                    dateString.Append(timeItem.StartDate.ToLocalDt().ToString(DateTimeUtil.GetCustomFormat(CMSDateTimePattern.LongTimePattern)));
                    row.Cells.Add(dateString.ToString(), AsposeReportingHelper.Instance.CellText);
                    row.Cells.Add(timeItem.Duration.RoundToMinute().ToString(true), AsposeReportingHelper.Instance.CellText);
                } // Determine if this is an unconfirmed time log and format it accordingly.
                else
                {
                    // Confirmed entries are always listed, including any with a zero or negative
                    // duration.
                    row = table.Rows.Add();
                    row.Cells.Add(timeItem.User.FriendlyName, AsposeReportingHelper.Instance.CellText);
                    row.Cells.Add(timeItem.Subject, AsposeReportingHelper.Instance.CellText);
                    row.Cells.Add(timeItem.MessageBody, AsposeReportingHelper.Instance.CellText);
                    Aspose.Pdf.Cell amountCell = row.Cells.Add("Confirmed", AsposeReportingHelper.Instance.CellText);
                    StringBuilder dateString = new StringBuilder();
                    dateString.Append(timeItem.StartDate.ToLocalDt().ToString(DateTimeUtil.GetCustomFormat(CMSDateTimePattern.PrettyDate)));
                    dateString.Append(" ");
                    dateString.Append(timeItem.StartDate.ToLocalDt().ToString(DateTimeUtil.GetCustomFormat(CMSDateTimePattern.LongTimePattern)));
                    row.Cells.Add(dateString.ToString(), AsposeReportingHelper.Instance.CellText);
                    row.Cells.Add(timeItem.Duration.RoundToMinute().ToString(true), AsposeReportingHelper.Instance.CellText);
                }
            }
	    }

        /// <summary>
        /// Returns the case's call logs, filtered to those whose local time falls within the range.
        /// If the range spans the whole minimum-to-maximum span, the full list is returned
        /// untouched.
        /// </summary>
        private ArrayList CallLogs(ICaseInfoDescriptor caseDes, DateTime startDate, DateTime endDate)
        {
            
            // All logs for the case are fetched first, and the filter is applied in memory.
            ArrayList allLogs = BusinessAdapter.Instance.CallLog.GetAllCallLogs(caseDes).GetAllAndRelease();
            // Both bounds must be at the extremes to skip filtering. A range open at only one end
            // still goes through the loop.
            if (startDate.Ticks <= DateTimeUtil.MIN_VALUE.Ticks && endDate.Ticks >= DateTimeUtil.MAX_VALUE.Ticks)
            {
                return allLogs;
            }
            else
            {
                ArrayList filteredLogs = new ArrayList();
                foreach (CallLogInfo log in allLogs)
                {
                    // The log time is converted to local time before comparing, because the bounds
                    // were built from local dates in Execute.
                    if (log.When.ToLocalDt().IsDateInRange(startDate, endDate))
                    {
                        filteredLogs.Add(log);
                    }
                }
                return filteredLogs;
            }
        }

        /// <summary>
        /// Fetches the case's timesheets with the false flag and keeps those for the selected users
        /// that overlap the range. Execute's callers pass the result on as the unconfirmed set.
        /// </summary>
        private ArrayList Timetracks(CaseInfo caseInfo, DateTime startDate, DateTime endDate, List<int> theseUsersOnly)
        {
            // The whole list is loaded, and the filtering below happens in memory.
            ArrayList timetracks = BusinessAdapter.Instance.Timesheet.GetAll(caseInfo, false).GetAllAndRelease();
            // No filtering happens only when no users are selected and the range is unbounded at
            // both ends.
            if (!theseUsersOnly.Any() && startDate.Ticks <= DateTimeUtil.MIN_VALUE.Ticks && endDate.Ticks >= DateTimeUtil.MAX_VALUE.Ticks)
            {
                return timetracks;
            }
            else
            {
                ArrayList times = new ArrayList();
                foreach (TimesheetInfo time in timetracks)
                {
                    // An entry is kept if its user is selected, or no users are selected, and its
                    // start or its end falls in the range. For example, an entry from 23:30 the
                    // day before the start until 00:30 on the start day is kept through its end
                    // time.
                    if ((theseUsersOnly.Count == 0 || (theseUsersOnly.Count > 0 && theseUsersOnly.Contains(time.User.ID))) && ((time.StartDate.ToLocalDt().IsDateInRange(startDate.ToLocalDt(), endDate.ToLocalDt())) || (time.EndDate.ToLocalDt().IsDateInRange(startDate.ToLocalDt(), endDate.ToLocalDt()))))
                    {
                        times.Add(time);
                    }
                }
                return times;
            }
        }

        /// <summary>
        /// Same filter as Timetracks, applied to the timesheets fetched with the true flag. These
        /// are passed on as the confirmed set.
        /// </summary>
        private ArrayList Timesheets(CaseInfo caseInfo, DateTime startDate, DateTime endDate, List<int> theseUsersOnly)
        {
            ArrayList timesheets = BusinessAdapter.Instance.Timesheet.GetAll(caseInfo, true).GetAllAndRelease();
            // Skipping the filter needs both an empty user selection and an unbounded range.
            if (theseUsersOnly.Count ==0 && startDate.Ticks <= DateTimeUtil.MIN_VALUE.Ticks && endDate.Ticks >= DateTimeUtil.MAX_VALUE.Ticks)
            {
                return timesheets;
            }
            else
            {
                ArrayList times = new ArrayList();
                foreach (TimesheetInfo time in timesheets)
                {
                    // The same user rule and start-or-end overlap rule as for the other set.
                    if ((theseUsersOnly.Count == 0 || (theseUsersOnly.Count > 0 && theseUsersOnly.Contains(time.User.ID))) && ((time.StartDate.ToLocalDt().IsDateInRange(startDate.ToLocalDt(), endDate.ToLocalDt())) || (time.EndDate.ToLocalDt().IsDateInRange(startDate.ToLocalDt(), endDate.ToLocalDt()))))
                    {
                        times.Add(time);
                    }
                }
                return times;
            }
        }

        /// <summary>
        /// Produces the "Total Time Confirmed" summary value by summing each entry's rounded
        /// duration and formatting the result.
        /// </summary>
        private string TimesheetCount(ArrayList timesheets)
        {
	        TimeSpan total = TimeSpan.Zero;
            foreach (TimesheetInfo timesheet in timesheets)
            {
                // Each duration is rounded before adding. For example, three entries that each
                // round up add three whole minutes, not the rounded raw sum.
                total = total.Add(timesheet.Duration.RoundToMinute());
            }
	        return total.ToString(true);
        }

        /// <summary>
        /// Same summation and formatting as TimesheetCount, applied to whatever list it is given.
        /// </summary>
        private string TimetrackCount(ArrayList timesheets)
        {
            TimeSpan total = TimeSpan.Zero;
            foreach (TimesheetInfo timesheet in timesheets)
            {
                total = total.Add(timesheet.Duration.RoundToMinute());
            }
            return total.ToString(true);
        }

        /// <summary>
        /// Orders timesheet entries by start time for the two breakdown tables.
        /// </summary>
        private class TimeComparer : IComparer
        {
            #region IComparer Members

            /// <summary>
            /// Compares by StartDate. Anything that is not a TimesheetInfo counts as equal, so it
            /// stays in no defined place after sorting.
            /// </summary>
            public int Compare(object x, object y)
            {
                TimesheetInfo a = x as TimesheetInfo;
                TimesheetInfo b = y as TimesheetInfo;
                // Returns 0 when either side is null or not a TimesheetInfo, so the comparison
                // never throws.
                if (a == null || b == null)
                {
                    return 0;
                }
                // DateTime comparison gives earlier starts a negative result, so entries sort from
                // oldest to newest.
                return a.StartDate.CompareTo(b.StartDate);
            }

            #endregion
        }
	}
}

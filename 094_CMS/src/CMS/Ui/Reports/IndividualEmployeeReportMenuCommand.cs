/*
 * Builds a one-user productivity workbook with Aspose.Cells, saves it as a temporary .xlsx file
 * and opens it. Invoke asks for a user and a date range through a dialog and stores them in the
 * userInfo, startDate and endDate fields. It then calls the four Populate methods in turn; each
 * one reads those fields, writes labels and counts into fixed rows of the first worksheet and
 * returns the last cell it filled. Invoke names that sheet "Statistics" and adds three chart
 * sheets. Their series are string references into that sheet, sized from the returned cells, so
 * moving a section's rows means changing both the Populate method and the matching chart range.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using Aspose.Cells;
using Aspose.Cells.Charts;
using CMS.Business.Case;
using CMS.Business.DataDriven.Case;
using CMS.Business.Dictation;
using CMS.Business.Doc;
using CMS.Business.Doc.Audit;
using CMS.Business.User;
using CMS.Business.Util;
using CMS.Documents.Legacy.UI;
using CMS.Ui.Forms.Doc;
using CMS.Ui.Util;

namespace CMS.Ui.Reports
{
	public class IndividualEmployeeReportMenuCommand : IReportSnapIn
	{
		public string Category
		{
			get	{ return "Productivity"; }
		}
		public string Title
		{
			get	{ return TITLE; }
		}

        public int Group
		{
			get { return 1;}
		}

		public int Importance
		{
			get { return 1; }
		}

		public string IconName
		{
			get { return String.Empty; }
		}
		/// <summary>
		/// Generates the Case Information section of the report
		/// </summary>
		/// <returns></returns>
		protected Cell PopulateCaseInformation (Worksheet sheet)
		{
			// History is read in pages of 100 until a page comes back empty, and every page is
			// appended to allList. The iterator is released only after the last page, and the
			// counting step then works over the combined list.
			CaseHistoryIterator iterator = BusinessAdapter.Instance.CaseHistory.GetCaseHistory(this.userInfo, this.startDate, this.endDate);
			ArrayList list = iterator.GetNext(100);
			ArrayList allList = new ArrayList();
			while (list.Count!=0)
            {
				allList.AddRange(list);
				list = iterator.GetNext(100);
            }
			iterator.Release();
			iterator = null;
			// defines the labels seperate from the content allowing for easy modifications.
			StringBuilder caseHistoryText = new StringBuilder();
			caseHistoryText.Append (Business.Domain.DomainManager.Instance.CaseSingular + " Interation for ");
			caseHistoryText.Append (this.startDate.ToLongDateString());
			caseHistoryText.Append (" to ");
			caseHistoryText.Append (this.endDate.ToLongDateString());
			sheet.Cells["A1"].Value = caseHistoryText.ToString();
			SetBold (sheet.Cells["A1"]);
			sheet.Cells["A2"].Value = "Operation Types";
			SetItalic (sheet.Cells["A2"]);
			// Column B holds the row labels for rows 4 to 8. PopulateCaseHistoryForUser writes the
			// matching counts into the same rows of the user's column, so these labels must stay
			// in the same order as the rows written there.
			sheet.Cells["B4"].Value = "Created";
			sheet.Cells["B5"].Value = "Modified";
			sheet.Cells["B6"].Value = "Deleted";
			sheet.Cells["B7"].Value = "Closed";
			sheet.Cells["B8"].Value = "Reopened";
			// this variable allows for the position of the cell when adding new sections to the report.
			return PopulateCaseHistoryForUser (sheet, this.userInfo, allList, 0);
		}
		
		/// <summary>
		/// Takes a User and a CaseHistory to populate a section of the report based on location relative to other sections.
		/// </summary>
		/// <param name="userInfo"></param>
		/// <param name="caseHistorys"></param>
		/// <param name="index"></param>
		/// <returns></returns>
		protected Cell PopulateCaseHistoryForUser (Worksheet sheet, IUserInfo userInfo, ArrayList caseHistorys, int index)
		{
			// Counts the user's case actions by type. The else-if chain adds each record to at
			// most one counter, and an action matching none of the five operations is ignored. The
			// user's name goes into row 3 and the counts into rows 4 to 8 of the column named by
			// EXCELMAP[index+3]. The row-8 cell is returned so that Invoke can size the chart
			// range.
			int created = 0;
			int modified = 0;
			int deleted = 0;
			int closed = 0;
			int reopened = 0;
			foreach (CaseHistoryInfo caseHistory in caseHistorys)
			{
				// Records belonging to any other user ID are skipped, so a list holding several
				// users' history still produces totals for this one user only.
				if (caseHistory.User.ID != userInfo.ID)
					continue;
				if (caseHistory.Action.Equals (CaseHistoryInfo.Operations.CREATED))
					created++;
				else if (caseHistory.Action.Equals (CaseHistoryInfo.Operations.MODIFIED))
					modified++;
				else if (caseHistory.Action.Equals (CaseHistoryInfo.Operations.DELETED))
					deleted++;
				else if (caseHistory.Action.Equals (CaseHistoryInfo.Operations.CLOSED))
					closed++;
				else if (caseHistory.Action.Equals (CaseHistoryInfo.Operations.REOPENED))
					reopened++;
			}
			// adds the data to the cells
			sheet.Cells[string.Format("{0}3", ExcelCellInfo.EXCELMAP[index+3])].Value = userInfo.FriendlyName;
			// Invoke's case chart reads the values from D4:D8 and the series name from D3. With
			// index 0, the column from EXCELMAP[3] therefore has to be D for the chart to show
			// these counts.
			sheet.Cells[string.Format("{0}4", ExcelCellInfo.EXCELMAP[index+3])].Value = created;
			sheet.Cells[string.Format("{0}5", ExcelCellInfo.EXCELMAP[index+3])].Value = modified;
			sheet.Cells[string.Format("{0}6", ExcelCellInfo.EXCELMAP[index+3])].Value = deleted;
			sheet.Cells[string.Format("{0}7", ExcelCellInfo.EXCELMAP[index+3])].Value = closed;
			sheet.Cells[string.Format("{0}8", ExcelCellInfo.EXCELMAP[index+3])].Value = reopened;
			// Aspose.Cells rows are zero-based, so this D8 cell has Row 7. Invoke adds 1 to that
			// and builds the range D4:D8.
			return sheet.Cells[string.Format("{0}8", ExcelCellInfo.EXCELMAP[index+3])];
		}
		
		/// <summary>
		/// Generates the Archive Information section of the report
		/// </summary>
		/// <returns></returns>
		protected Cell PopulateArchiveInformation (Worksheet sheet)
		{
			// Since the Do not need to go through and PopulateArchiveHistoryForUser iteratively then end dates will no longer be needed.
			List<IDocumentAuditInfo> list = BusinessAdapter.Instance.DocumentAudit.GetDocumentHistory (this.userInfo, this.startDate, this.endDate);
			// The audit history arrives as a single List and is used as returned, without the
			// paging loop the case section uses.
			StringBuilder archiveHistoryText = new StringBuilder();
			archiveHistoryText.Append ("Archive Interation for ");
			archiveHistoryText.Append (this.startDate.ToLongDateString());
			archiveHistoryText.Append (" to ");
			archiveHistoryText.Append (this.endDate.ToLongDateString());
			sheet.Cells["A11"].Value = archiveHistoryText.ToString();
			SetBold (sheet.Cells["A11"]);
			sheet.Cells["A12"].Value = "Operation Types";
			SetItalic (sheet.Cells["A12"]);
			// The labels in B14 to B27 must stay in step with the rows
			// PopulateArchiveHistoryForUser writes. B17 takes its text from the localisation
			// lookup instead of a literal.
			sheet.Cells["B14"].Value = "Created";
			sheet.Cells["B15"].Value = "Opened";
			sheet.Cells["B16"].Value = "Imported";
			sheet.Cells["B17"].Value = Business.Localisation.Local.Instance.GetText (200105); // Auto Generated
			sheet.Cells["B18"].Value = "Checked Out";
			sheet.Cells["B19"].Value = "Undone";
			sheet.Cells["B20"].Value = "Checked In";
			sheet.Cells["B21"].Value = "Moved";
			sheet.Cells["B22"].Value = "Renamed";
			sheet.Cells["B23"].Value = "Deleted";
			sheet.Cells["B24"].Value = "Emailed";
			sheet.Cells["B25"].Value = "Faxed";
			sheet.Cells["B26"].Value = "Printed";
			sheet.Cells["B27"].Value = "Effective Work Done";
			return PopulateArchiveHistoryForUser (sheet, this.userInfo, list, 0);
		}
		
		/// <summary>
		/// based on the Case History version.
		/// </summary>
		/// <param name="userInfo"></param>
		/// <param name="documentHistorys"></param>
		/// <param name="index"></param>
		/// <returns></returns>
		protected Cell PopulateArchiveHistoryForUser (Worksheet sheet, IUserInfo userInfo, List<IDocumentAuditInfo> documentHistorys, int index)
		{
			// Counts thirteen document action types for the user. It uses the same first-match
			// else-if chain and user-ID skip as the case version, so actions outside the list are
			// not counted anywhere.
			int created = 0;
			int opened = 0;
			int imported = 0;
			int autoGenerated = 0;
			int checkedOut = 0;
			int undone = 0;
			int checkedIn = 0;
			int moved = 0;
			int renamed = 0;
			int deleted = 0;
			int emailed = 0;
			int faxed = 0;
			int printed = 0;
			int effectiveWork;
			foreach (IDocumentAuditInfo documentHistory in documentHistorys)
			{
				if (documentHistory.UserId != userInfo.ID)
					continue;
				if (documentHistory.Action.Equals (DocumentHistoryInfo.Operations.CREATED))
					created++;
				else if (documentHistory.Action.Equals (DocumentHistoryInfo.Operations.OPENED))
					opened++;
				else if (documentHistory.Action.Equals (DocumentHistoryInfo.Operations.IMPORTED))
					imported++;
				else if (documentHistory.Action.Equals (DocumentHistoryInfo.Operations.AUTOGENERATED))
					autoGenerated++;
				else if (documentHistory.Action.Equals (DocumentHistoryInfo.Operations.CHECKEDOUT))
					checkedOut++;
				else if (documentHistory.Action.Equals (DocumentHistoryInfo.Operations.UNDONE))
					undone++;
				else if (documentHistory.Action.Equals (DocumentHistoryInfo.Operations.CHECKEDIN))
					checkedIn++;
				else if (documentHistory.Action.Equals (DocumentHistoryInfo.Operations.MOVED))
					moved++;
				else if (documentHistory.Action.Equals (DocumentHistoryInfo.Operations.RENAMED))
					renamed++;
				else if (documentHistory.Action.Equals (DocumentHistoryInfo.Operations.DELETED))
					deleted++;
				else if (documentHistory.Action.Equals (DocumentHistoryInfo.Operations.EMAIL))
					emailed++;
				else if (documentHistory.Action.Equals (DocumentHistoryInfo.Operations.FAXED))
					faxed++;
				else if (documentHistory.Action.Equals (DocumentHistoryInfo.Operations.PRINTED))
					printed++;
			}
			// calculates the effective work done
			effectiveWork = checkedIn - deleted - moved - renamed;
			// Effective work is check-ins minus deletions, moves and renames, with a floor of
			// zero. For example, 5 check-ins, 2 deletes, 1 move and 3 renames give 5 - 2 - 1 - 3 =
			// -1, which is written as 0.
			if(effectiveWork < 0)
            {
				effectiveWork = 0;
            }
			// The name goes into row 13 and the counts into rows 14 to 27. These rows line up with
			// the labels in B14 to B27 and with the archive chart's D13 name and D14:D27 range.
			sheet.Cells[string.Format("{0}13", ExcelCellInfo.EXCELMAP[index+3])].Value = userInfo.FriendlyName;
			sheet.Cells[string.Format("{0}14", ExcelCellInfo.EXCELMAP[index+3])].Value = created;
			sheet.Cells[string.Format("{0}15", ExcelCellInfo.EXCELMAP[index+3])].Value = opened;
			sheet.Cells[string.Format("{0}16", ExcelCellInfo.EXCELMAP[index+3])].Value = imported;
			sheet.Cells[string.Format("{0}17", ExcelCellInfo.EXCELMAP[index+3])].Value = autoGenerated;
			sheet.Cells[string.Format("{0}18", ExcelCellInfo.EXCELMAP[index+3])].Value = checkedOut;
			sheet.Cells[string.Format("{0}19", ExcelCellInfo.EXCELMAP[index+3])].Value = undone;
			sheet.Cells[string.Format("{0}20", ExcelCellInfo.EXCELMAP[index+3])].Value = checkedIn;
			sheet.Cells[string.Format("{0}21", ExcelCellInfo.EXCELMAP[index+3])].Value = moved;
			sheet.Cells[string.Format("{0}22", ExcelCellInfo.EXCELMAP[index+3])].Value = renamed;
			sheet.Cells[string.Format("{0}23", ExcelCellInfo.EXCELMAP[index+3])].Value = deleted;
			sheet.Cells[string.Format("{0}24", ExcelCellInfo.EXCELMAP[index+3])].Value = emailed;
			sheet.Cells[string.Format("{0}25", ExcelCellInfo.EXCELMAP[index+3])].Value = faxed;
			sheet.Cells[string.Format("{0}26", ExcelCellInfo.EXCELMAP[index+3])].Value = printed;
			sheet.Cells[string.Format("{0}27", ExcelCellInfo.EXCELMAP[index+3])].Value = effectiveWork;
			// This D27 cell has the zero-based Row 26, which Invoke turns into D14:D27. As a
			// result, the effective-work row is charted together with the action counts.
			return sheet.Cells[string.Format("{0}27", ExcelCellInfo.EXCELMAP[index+3])];
		}
		
		/// <summary>
		/// Calculates the Times Tracking section of the report
		/// </summary>
		/// <returns></returns>
		protected Cell PopulateTimeTrackInformation (Worksheet sheet)
		{
			ArrayList timeTrackings = CMS.Business.Util.IteratorUtil.GetAllAndRelease (BusinessAdapter.Instance.Timesheet.GetAll(this.userInfo, this.startDate, this.endDate));
			ArrayList caseIds = new ArrayList();
			long totalDurationTicks = 0;
			// Each entry adds its case ID to caseIds only if that ID is not already there. It also
			// adds its duration to a running tick total.
			foreach (Business.DataDriven.Timesheet.ITimesheetInfo timeTracking in timeTrackings)
			{
				// Because Contains keeps caseIds distinct, B32 shows the number of different cases
				// touched, not the number of entries. Three entries spread over two cases give 2.
				if (!caseIds.Contains(timeTracking.Case.ID))
					caseIds.Add(timeTracking.Case.ID);
				// Summing raw ticks in a long keeps one total. For example, entries of 1h30m and
				// 45m give 2h15m, which TimeTrackSummary prints as "2 hours 15 minutes ".
				totalDurationTicks += timeTracking.Duration.Ticks;
			}
			StringBuilder timeTrackSummaryText = new StringBuilder();
			timeTrackSummaryText.Append("Time Tracking Summary for ");
			timeTrackSummaryText.Append(this.startDate.ToLongDateString());
			timeTrackSummaryText.Append(" to ");
			timeTrackSummaryText.Append(this.endDate.ToLongDateString());
			sheet.Cells["A29"].Value = timeTrackSummaryText.ToString();
			SetBold (sheet.Cells["A29"]);
			sheet.Cells["A32"].Value = "Number of " + Business.Domain.DomainManager.Instance.CasePlural;
			sheet.Cells["B32"].Value = caseIds.Count;
			// TimeTrackSummary is used here only for formatting the total duration; its userInfo
			// field stays null.
			TimeTrackSummary summary = new TimeTrackSummary();
			summary.duration = new TimeSpan(totalDurationTicks);
			sheet.Cells["A34"].Value = "Total Duration (24 hours per day)";
			sheet.Cells["B34"].Value = summary.ToString();
			return sheet.Cells["B34"];
		}
		
		/// <summary>
		/// When compiling the data from the report it appears that any data that is not user related does not show up in the report thus the user Info is static and not changed during this section of the report.
		/// </summary>
		/// <returns></returns>
		protected Cell PopulateDictationInformation (Worksheet sheet)
		{
			// Writes the dictation heading and its labels into rows 37 to 43, the last fixed block
			// on the sheet. The per-user counts are then filled in by PopulateDictationForUser in
			// the column for index 0.
			StringBuilder dictationSummaryText = new StringBuilder();
			dictationSummaryText.Append("Dictation Summary for ");
			dictationSummaryText.Append(this.startDate.ToLongDateString());
			dictationSummaryText.Append(" to ");
			dictationSummaryText.Append(this.endDate.ToLongDateString());
			sheet.Cells["A37"].Value = dictationSummaryText.ToString();
			SetBold (sheet.Cells["A37"]);
			sheet.Cells["A38"].Value = "Operation Types";
			SetItalic (sheet.Cells["A38"]);
			sheet.Cells["B40"].Value = "Assigned";
			sheet.Cells["B41"].Value = "Modified";
			sheet.Cells["B42"].Value = "Completed";
			sheet.Cells["B43"].Value = "Deleted";
			return PopulateDictationForUser (sheet, this.userInfo, 0);
		}
		/// <summary>
		/// allows for easy setting of bold for subtitles.
		/// </summary>
		/// <param name="cell"></param>
		private void SetBold(Cell cell)
        {
			// The style is read, changed and written back with SetStyle. Only the bold flag is
			// altered, and the cell's other formatting stays as it was.
			Style myStyle = cell.GetStyle();
			myStyle.Font.IsBold = true;
			cell.SetStyle(myStyle);
		}
		
		/// <summary>
		/// allows for easy setting of italic for headers.
		/// </summary>
		/// <param name="cell"></param>
		private void SetItalic(Cell cell)
        {
			// Uses the same read, change and write-back pattern as SetBold, with the italic flag.
			Style myStyle = cell.GetStyle();
			myStyle.Font.IsItalic = true;
			cell.SetStyle(myStyle);
		}
		
		/// <summary>
		/// Dictation seems to be a bit odd. I have set it to call each another dictation for each user, to be consistant.
		/// </summary>
		/// <param name="userInfo"></param>
		/// <param name="index"></param>
		/// <returns></returns>
		protected Cell PopulateDictationForUser (Worksheet sheet, IUserInfo userInfo, int index)
		{
			// The history is requested for the given user. Unlike the case and archive counts,
			// there is no user check for each record, and operations outside the four switch cases
			// are left uncounted.
			ArrayList dictationHistory = CMS.Business.Util.IteratorUtil.GetAllAndRelease (BusinessAdapter.Instance.DictationHistory.GetDictationHistory(userInfo, this.startDate, this.endDate));
			int Assigned = 0;
			int Modified = 0;
			int Completed = 0;
			int Deleted = 0;
			foreach (DictationHistoryInfo history in dictationHistory)
			{
				switch (history.Operation)
				{
					case OperationType.Assigned: Assigned++; break;
					case OperationType.Modified: Modified++; break;
					case OperationType.Completed: Completed++; break;
					case OperationType.Deleted: Deleted++; break;
				}
			}
			// The name goes into row 39 and the four counts into rows 40 to 43. The dictation
			// chart reads D39 as its series name and builds D40:D43 from the returned D43 cell.
			sheet.Cells[string.Format("{0}39", ExcelCellInfo.EXCELMAP[index+3])].Value = userInfo.FriendlyName;
			sheet.Cells[string.Format("{0}40", ExcelCellInfo.EXCELMAP[index+3])].Value = Assigned;
			sheet.Cells[string.Format("{0}41", ExcelCellInfo.EXCELMAP[index+3])].Value = Modified;
			sheet.Cells[string.Format("{0}42", ExcelCellInfo.EXCELMAP[index+3])].Value = Completed;
			sheet.Cells[string.Format("{0}43", ExcelCellInfo.EXCELMAP[index+3])].Value = Deleted;
			return sheet.Cells[string.Format("{0}43", ExcelCellInfo.EXCELMAP[index+3])];
		}
		
		public bool IsSupported (IUserInfo userInfo)
		{
			// Both conditions must hold: the legacy-reports configuration flag, which falls back
			// to its default when not set, and the Administrator role on the asking user.
			return CMS.Config.CMSConfigurationSettings.GetConfigBoolean(CMSDocumentsLegacyUiLibraryConfigKeys.LEGACY_REPORTS_ENABLED, CMSDocumentsLegacyUiLibraryConfigKeys.LEGACY_REPORTS_ENABLED_DEFAULT) 
				&& userInfo.HasRole ("Administrator");
		}

		public bool Invoke (IUserInfo userInfo, CMS.Ui.Reports.Forms.ReportPreviewControl previewControl)
		{
			EmployeeAndDateDialog formDialog = new EmployeeAndDateDialog();
			// Cancel returns true without building a workbook. Any other dialog result goes on to
			// build the report.
			if (formDialog.ShowDialog() == DialogResult.Cancel)
				return true;
			// These fields must be set before the Populate calls, because each of those methods
			// reads the user and the date range from here.
			this.userInfo = formDialog.SelectedUser;
			this.startDate = formDialog.From;
			this.endDate = formDialog.To;
			// The licence is applied before the Workbook is created, so the workbook is built
			// under it.
			AsposeLicenceHelper.SetLicences();
			Workbook workbook = new Workbook();
			Worksheet currentWorksheet = workbook.Worksheets[0];
			// populate the worksheet with cellinformation
			Cell csCell = PopulateCaseInformation(currentWorksheet);
			Cell arCell = PopulateArchiveInformation (currentWorksheet);
			Cell trCell = PopulateTimeTrackInformation (currentWorksheet);
			Cell diCell = PopulateDictationInformation (currentWorksheet);
			// The chart series below point at cells through the literal sheet name "Statistics",
			// so this name and those strings must change together.
			currentWorksheet.Name = "Statistics";
			// Adds charts based off of positioning.
			Worksheet currentWorksheet2 = workbook.Worksheets.Add (Business.Domain.DomainManager.Instance.CaseSingular + " Charts");
			// The chart spans rows 3 to 31 and columns 1 to 15 of the new sheet. Aspose.Cells
			// takes the upper-left row and column first and the lower-right row and column after,
			// all zero-based.
			int idx = currentWorksheet2.Charts.Add(ChartType.Column, 3, 1, 31, 15);
			Chart chart = currentWorksheet2.Charts[idx];
			// csCell is D8 with the zero-based Row 7, so adding 1 gives D4:D8. Passing true reads
			// that range as a vertical series. D3, the user's name, becomes the series name, and
			// the column-B labels become the categories.
			chart.NSeries.Add (string.Format("Statistics!D4:D{0}", csCell.Row + 1), true);
			chart.NSeries[0].Name = "=Statistics!D3";
			chart.NSeries.CategoryData = string.Format("Statistics!B4:B{0}", csCell.Row + 1);
			chart.Title.IsVisible = false;
			Worksheet currentWorksheet3 = workbook.Worksheets.Add ("Archive Charts");
			idx = currentWorksheet3.Charts.Add(ChartType.Column, 3, 1, 31, 15);
			chart = currentWorksheet3.Charts[idx];
			// arCell is D27 with Row 26, which gives D14:D27. The series name is taken from D13.
			chart.NSeries.Add (string.Format("Statistics!D14:D{0}", arCell.Row + 1), true);
			chart.NSeries[0].Name = "=Statistics!D13";
			chart.NSeries.CategoryData = string.Format("Statistics!B14:B{0}", arCell.Row + 1);
			chart.Title.IsVisible = false;
			Worksheet currentWorksheet4 = workbook.Worksheets.Add ("Dictation Charts");
			idx = currentWorksheet4.Charts.Add(ChartType.Column, 3, 1, 31, 15);
			chart = currentWorksheet4.Charts[idx];
			// diCell is D43 with Row 42, which gives D40:D43. The series name is taken from D39.
			chart.NSeries.Add (string.Format("Statistics!D40:D{0}", diCell.Row + 1), true);
			chart.NSeries[0].Name = "=Statistics!D39";
			chart.NSeries.CategoryData = string.Format("Statistics!B40:B{0}", diCell.Row + 1);
			chart.Title.IsVisible = false;
			// saves the file and open the file for reading
			string xlsPath = FileSystemLayer.GetTempDocumentName(".xlsx");
			workbook.Save(xlsPath);
			CMSLogger.Logger.Debug (MethodBase.GetCurrentMethod().ReflectedType.Name + "." + MethodBase.GetCurrentMethod().Name + " - Created temp file '" + xlsPath + "'");
			DocumentOpenHelper.OpenDocument(xlsPath);
			return true;
		}

        /// <summary>
        /// These defaults apply only until Invoke replaces all three fields with the dialog's
        /// selections.
        /// </summary>
        private DateTime startDate = DateTime.MinValue;
		private DateTime endDate = DateTime.Now;
		private IUserInfo userInfo = null;
		private static String TITLE = "Individual Employee Report...";
		
		/// <summary>
		/// used to add the total down at the bottom of the report.
		/// </summary>
		public class TimeTrackSummary
		{
			/// <summary>
			/// Holds a duration purely so that it can be formatted. Only the duration field is read
			/// by ToString.
			/// </summary>
			public UserInfo userInfo = null;
			public TimeSpan duration = TimeSpan.Zero;
			public override string ToString()
			{
				// Prints only the non-zero parts, from days down to seconds, each followed by its
				// unit. For example, 1 day, 0 hours and 5 minutes gives "1 days 5 minutes ".
				// Milliseconds are never shown, so anything under one second, including zero,
				// gives "Zero".
				StringBuilder sb = new StringBuilder();
				if (duration.Days != 0)
				{
					sb.Append(duration.Days);
					sb.Append(" days ");
				}
				if (duration.Hours != 0)
				{
					sb.Append(duration.Hours);
					sb.Append(" hours ");
				}
				if (duration.Minutes != 0)
				{
					sb.Append(duration.Minutes); 
					sb.Append(" minutes ");
				}
				if (duration.Seconds != 0)
				{
					sb.Append(duration.Seconds); 
					sb.Append(" seconds");
				}
				if (sb.Length == 0)
				{
					sb.Append("Zero");
				}
				return sb.ToString();
			}
		}
	}
}

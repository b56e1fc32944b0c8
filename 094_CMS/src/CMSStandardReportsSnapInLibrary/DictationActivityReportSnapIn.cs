/*
 * Builds a dictation activity spreadsheet with Aspose.Cells after the user fills in
 * DictationActivityReportForm. Invoke fetches report data from the LegalReportsMgmtSession for the
 * chosen criteria. It then writes a Summary sheet with one row of totals per transcriber and a
 * Breakdown sheet with one row per dictation, both opening with the same block from InsertHeader.
 * The workbook is saved to a temporary .xlsx file and opened. Summed durations are written twice:
 * once as a date-time offset from a fixed base date for display, and once as a raw count of
 * seconds.
 */
using System;
using System.Linq;
using CMS.Ui.Reports;
using CMS.Legal.Reports;
using CMSIrelandLegalServerLibrary.Reporting;
using CMS.Ui.Forms.Doc;
using System.Reflection;
using CMS.Business.Util;
using CMS.Business.Dictation;
using CMS.Ui.Forms;
using System.Windows.Forms;
using Aspose.Cells;
using CMS.Business.Doc;
using CMS.Config;
using CMS.Documents.Legacy.UI;
using CMS.Business.User;


namespace CMSStandardReportsSnapInLibrary {
   public class DictationActivityReportSnapIn : IReportSnapIn {
      public string Category {
         get { return "Dictation"; }
      }

      public int Group {
         get { return 1; }
      }

      public string IconName {
         get { return string.Empty; }
      }

      public int Importance {
         get { return 1; }
      }

      public string Title {
         get { return "Dictation Activity Report"; }
      }

		private void SetHeader(Cell cell) {
			Style style = cell.GetStyle();

			style.Font.IsBold = true;
			cell.SetStyle(style);
		}

		/// <summary>
		/// Writes six label/value rows from row i downward in columns 0 and 1 and returns the next
		/// free row, so a caller starting at 0 gets 6 back. Trailing semicolons are trimmed from
		/// the list strings.
		/// </summary>
		private int InsertHeader(int i, Worksheet ws, DictationActivityReportData data, DictationActivityReportCriteria criteria) {
			ws.Cells[i, 0].Value = "Dictation Activity Report";
			SetHeader(ws.Cells[i, 0]);
			i++;

			ws.Cells[i, 0].Value = "From:";
			SetHeader(ws.Cells[i, 0]);
			ws.Cells[i, 1].Value = criteria.PeriodStart.ToShortDateString();
			i++;

			ws.Cells[i, 0].Value = "To:";
			SetHeader(ws.Cells[i, 0]);
			ws.Cells[i, 1].Value = criteria.PeriodEnd.ToShortDateString();
			i++;

			ws.Cells[i, 0].Value = "Transcribers:";
			SetHeader(ws.Cells[i, 0]);
			ws.Cells[i, 1].Value = data.Transcribers.TrimEnd(';');
			i++;

			ws.Cells[i, 0].Value = "Acting Persons:";
			SetHeader(ws.Cells[i, 0]);
			ws.Cells[i, 1].Value = data.ActingPersons.TrimEnd(';');
			i++;

			ws.Cells[i, 0].Value = "Departments:";
			SetHeader(ws.Cells[i, 0]);
			ws.Cells[i, 1].Value = data.Departments.TrimEnd(';');
			i++;

			return i;
		}

      public bool Invoke(IUserInfo userInfo, CMS.Ui.Reports.Forms.ReportPreviewControl previewControl) {
			var dlg = new DictationActivityReportForm();
         dlg.StartPosition = FormStartPosition.CenterScreen;

         // Invoke returns true whether the dialog is accepted or cancelled; a report is built only
         // on OK.
         if (dlg.ShowDialog() == DialogResult.OK) {
            DictationActivityReportCriteria criteria = dlg.Criteria;
            LegalReportsMgmtSession session = CMS.Business.Util.SessionResolver.Resolve<LegalReportsMgmtSession>("LegalReportsMgmtSession");

				DictationActivityReportData data = session.GetDictationActivityReport(criteria);

				var wb = new Workbook();
				var ws = wb.Worksheets[0];
				ws.Name = "Summary";
				int i = 0;

				i = InsertHeader(i, ws, data, criteria);

				int j = 0;
				foreach (var col in new string[] { "Handler", "Total Outstanding Actions", "Duration OS (Hr:min)", "Duration OS (secs)", "Total Completed", "Duration Com (Hr:min)", "Duration Com (secs)" }) {
					ws.Cells[i, j].Value = col;
					SetHeader(ws.Cells[i, j]);
					j++;
				}
				i++;

				// Rows are grouped by transcriber name, so each Summary row totals one handler. A
				// row counts as outstanding when its status is anything other than Complete.
				var groups = data.Rows.GroupBy(x => x.TranscriberName).ToDictionary(x => x.Key, x => x.ToList());
				// Durations become a point in time: the summed seconds are added to this base
				// date, so the hours and minutes sit in the time part. For example, 5400 seconds
				// gives 31 December 1899 01:30, while 90000 seconds passes a full day and gives 1
				// January 1900 01:00.
				DateTime baseDate = new DateTime(1899, 12, 31);

				foreach (var group in groups) {
					ws.Cells[i, 0].Value = group.Key;
					ws.Cells[i, 1].Value = group.Value.Where(x => x.Status != DictationStatus.Complete).Count();

					ws.Cells[i, 2].Value = baseDate.Add(new TimeSpan(0, 0, group.Value.Where(x => x.Status != DictationStatus.Complete).Sum(x => x.LengthSeconds)));
					SetTimeCellFormat(ws.Cells[i, 2]);

					ws.Cells[i, 3].Value = group.Value.Where(x => x.Status != DictationStatus.Complete).Sum(x => x.LengthSeconds);
					ws.Cells[i, 4].Value = group.Value.Where(x => x.Status == DictationStatus.Complete).Count();

					ws.Cells[i, 5].Value = baseDate.Add(new TimeSpan(0, 0, group.Value.Where(x => x.Status == DictationStatus.Complete).Sum(x => x.LengthSeconds)));
					SetTimeCellFormat(ws.Cells[i, 5]);

					ws.Cells[i, 6].Value = group.Value.Where(x => x.Status == DictationStatus.Complete).Sum(x => x.LengthSeconds);
					i++;
				}

				// Both counters are reset so the Breakdown sheet's header block and column titles
				// start again at row 0, column 0.
				i = 0;
				j = 0;

				var details = wb.Worksheets.Add("Breakdown");
				i = InsertHeader(i, details, data, criteria);

				foreach (var col in new string[] { "Handler", "Dictator", "Completed By", "Dictation Name", "Status", "Duration (Hr:min)", "Matter", "Reference", "Acting Person", "Department" }) {
					details.Cells[i, j].Value = col;
					SetHeader(details.Cells[i, j]);
					j++;
				}
				i++;

				foreach (DictationActivityReportDataRow row in data.Rows) {
					details.Cells[i, 0].Value = row.TranscriberName;
					details.Cells[i, 1].Value = row.DictatorName;
					details.Cells[i, 2].Value = row.CompletedByName;
					details.Cells[i, 3].Value = row.Name;
					details.Cells[i, 4].Value = row.Status.ToString();

					details.Cells[i, 5].Value = baseDate.Add(new TimeSpan(0, 0, row.LengthSeconds));
					SetTimeCellFormat(details.Cells[i, 5]);

					details.Cells[i, 6].Value = row.MatterName;
					details.Cells[i, 7].Value = row.MatterReference;
					details.Cells[i, 8].Value = row.ActingPerson;
					details.Cells[i, 9].Value = row.ActingPersonDepartment;
					i++;
				}

				// Column widths are fitted only after every row is written, so they match the
				// longest values.
				ws.AutoFitColumns();
				details.AutoFitColumns();

				String filename = FileSystemLayer.GetTempDocumentName(".xlsx");
				wb.Save(filename);
				CMSLogger.Logger.Debug(MethodBase.GetCurrentMethod().ReflectedType.Name + "." + MethodBase.GetCurrentMethod().Name + " - Created temp file '" + filename + "'");
				DocumentOpenHelper.OpenDocument(filename);
            return true;
         }

         return true;
      }

		/// <summary>
		/// Applies built-in number format 20 to a duration cell, writing the changed style back
		/// through SetStyle.
		/// </summary>
		private void SetTimeCellFormat(Cell cell) {
			Style style = cell.GetStyle();

			style.Number = 20;
			cell.SetStyle(style);
		}

      /// <summary>
      /// Availability comes only from the legacy reports configuration flag, falling back to its
      /// default; the user is not checked.
      /// </summary>
      public bool IsSupported(IUserInfo userInfo) {
			return CMSConfigurationSettings.GetConfigBoolean(CMSDocumentsLegacyUiLibraryConfigKeys.LEGACY_REPORTS_ENABLED, CMSDocumentsLegacyUiLibraryConfigKeys.LEGACY_REPORTS_ENABLED_DEFAULT);
		}
   }
}

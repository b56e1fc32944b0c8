/*
 * Builds an activity report from a list of ActivityInfo items and opens it as a PDF or Excel file.
 * On click, PrintData either passes the whole list under the "Pdf" key or, when the
 * "cms.case.activity.timerange" setting is on, shows a dialog seeded with the earliest and latest
 * timestamps and keeps only the items inside the chosen range, under the chosen format. Each key
 * is then sent to PrintToPdf or PrintToExcel. Both write a block of client, case, date and user
 * fields, a column header row and one row per activity, then save the result to a temp file and
 * open it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using CMS.Business.CallLog;
using CMS.Business.DataDriven;
using CMS.Business.DataDriven.Case;
using CMS.Business.Diary;
using CMS.Business.Doc;
using CMS.Business.Domain;
using CMS.Business.FollowUp;
using CMS.Business.Localisation;
using CMS.Business.Reminder;
using CMS.Business.Util;
using CMS.Config;
using CMS.Ui.Forms.Doc;
using CMS.Ui.MenuCommands;
using CMS.Ui.Reporting;
using CMS.Ui.User;
using CMS.Ui.Util;
using Aspose.Cells;
using Aspose.Pdf;
using Color = System.Drawing.Color;
using Cell = Aspose.Pdf.Cell;
using Row = Aspose.Pdf.Row;

namespace CMS.Ui.Case.Digest.MenuCommands
{
	/// <summary>
	/// Menu command bound to one list of activities and to the case or client descriptor they
	/// belong to.
	/// </summary>
	public class PrintActivityMenuCommand : CMSMenuCommand
	{
		/// <summary>
		/// Earliest timestamp in values, skipping items dated on or before DateTimeUtil.MIN_VALUE's
		/// date; yields DateTime.MaxValue when the list is empty or every item is skipped.
		/// </summary>
		private DateTime MinActivityDate
		{
			get
			{
				DateTime minValue = DateTime.MaxValue;
				foreach (ActivityInfo info in this.values)
				{
					if (info.Timestamp.Date > DateTimeUtil.MIN_VALUE.Date && info.Timestamp < minValue)
					{
						minValue = info.Timestamp;
					}
				}

				return minValue;
			}
		}

		/// <summary>
		/// Latest timestamp in values, skipping items dated on or after DateTimeUtil.MAX_VALUE's
		/// date; yields DateTime.MinValue when nothing qualifies.
		/// </summary>
		private DateTime MaxActivityDate
		{
			get
			{
				DateTime maxValue = DateTime.MinValue;
				foreach (ActivityInfo info in this.values)
				{
					if (info.Timestamp.Date < DateTimeUtil.MAX_VALUE.Date && info.Timestamp > maxValue)
					{
						maxValue = info.Timestamp;
					}
				}

				return maxValue;
			}
		}

		/// <summary>
		/// Maps a format name to the items to print, or returns null when the range dialog is
		/// cancelled; each read may show the dialog again.
		/// </summary>
		private Dictionary<string, List<ActivityInfo>> PrintData
		{
			get
			{
				Dictionary<string, List<ActivityInfo>> retval = new Dictionary<string, List<ActivityInfo>>();

				if (CMSConfigurationSettings.GetConfigBoolean("cms.case.activity.timerange", false))
				{
                    Forms.CaseDigestPrintPreviewDialog dialog = new Forms.CaseDigestPrintPreviewDialog();
					// Seeding the dialog with the min and max dates makes its initial range cover
					// every dated item.
					dialog.From = MinActivityDate;
					dialog.To = MaxActivityDate;
					if (dialog.ShowDialog() == DialogResult.Cancel)
					{
						return null;
					}

                    // In this branch the chosen format is the only key, so exactly one output kind
                    // is produced per click.
                    retval[dialog.Format] = new List<ActivityInfo>();
					foreach (ActivityInfo info in this.values)
					{
						// Both ends are inclusive to the tick: if To holds midnight of a day, an
						// item stamped 14:00 that day is left out.
						if (info.Timestamp.Ticks >= dialog.From.Ticks && info.Timestamp.Ticks <= dialog.To.Ticks)
						{
							retval[dialog.Format].Add(info);
						}
					}
				}
				else
				{
					// The map holds the same list object as values, so the in-place sort in
					// PrintToPdf also reorders this command's list.
					retval["Pdf"] = this.values;
				}

				return retval;
			}
		}

		/// <summary>
		/// Activities printed by this command, held by reference to the caller's list.
		/// </summary>
		private List<ActivityInfo> values = null;
		/// <summary>
		/// Case or client descriptor; decides the report title and which of the client and case
		/// rows get values.
		/// </summary>
		private IDDInfoDescriptor infoDes = null;

		/// <summary>
		/// printAll only chooses the menu text; the list passed in decides what is printed.
		/// </summary>
		public PrintActivityMenuCommand(List<ActivityInfo> values, IDDInfoDescriptor infoDes, bool printAll)
		{
			this.Text = printAll ? "Print All" : "Print Selected";
			this.infoDes = infoDes;
            this.values = values;
		}

		protected override void OnClick(EventArgs e)
		{
			base.OnClick(e);

			// Set before PrintData because reading it may open a dialog and then build the whole
			// report.
			Cursor.Current = Cursors.WaitCursor;

			Dictionary<string, List<ActivityInfo>> printValues = PrintData;

            // Call Cancelled
            if (printValues == null)
            {
                return;
            }

			if (printValues == null || printValues.Count == 0)
			{
				MessageBox.Show(
                     "There are no activites to be printed."
					, DomainManager.Instance.Domain
					, MessageBoxButtons.OK
					, MessageBoxIcon.Information);
                return;
			}

            // Keys are compared ignoring case, so the "Pdf" key from the non-dialog branch reaches
            // PrintToPdf; any other format name produces nothing.
            foreach (string format in printValues.Keys)
            {
                if(string.Compare(format, "pdf", true) == 0)
                {
                    PrintToPdf(printValues[format]);
                }
                else if (string.Compare(format, "excel", true) == 0)
                {
                    PrintToExcel(printValues[format]);
                }
            }


			Cursor.Current = Cursors.Default;
		}

		/// <summary>
		/// Lays out a landscape document with a page-number stamp, a two-column fields table and an
		/// activity table, then saves it under a temp name and opens it.
		/// </summary>
		private void PrintToPdf(List<ActivityInfo> printItems)
		{
			Aspose.Pdf.Document doc = new Aspose.Pdf.Document();
			doc.PageInfo.IsLandscape = true;
			Page p = doc.Pages.Add();
			p.PageInfo.Margin.Left = AsposeReportingHelper.Instance.BorderMargin;
			p.PageInfo.Margin.Top = AsposeReportingHelper.Instance.BorderMargin;
			p.PageInfo.Margin.Bottom = AsposeReportingHelper.Instance.BorderMargin;
			p.PageInfo.Margin.Right = AsposeReportingHelper.Instance.BorderMargin;

			// page of stamp
			TextStamp pageTX = new TextStamp("page $p of $P", AsposeReportingHelper.Instance.CellText);
			pageTX.TopMargin = 12;
			pageTX.LeftMargin = 300;
			p.AddStamp(pageTX);
											 
			// Fields Table
			Aspose.Pdf.Table fieldsTable = new Aspose.Pdf.Table();
			// 165 + 495 = 660 points, the same total width as the activity table's columns
			// (140+60+60+60+90+250).
			fieldsTable.ColumnWidths = "165 495";
			AsposeTableHelper.SetDefaultCellSettings(fieldsTable);
			p.Paragraphs.Add(fieldsTable);

			Row row = new Row();
			fieldsTable.Rows.Add(row);
			// For a case descriptor the title is the domain's singular case word plus " Activity";
			// otherwise it is localised text 200074 plus " Activity".
			string headerName = this.infoDes is ICaseInfoDescriptor ? string.Format("{0} Activity", DomainManager.Instance.CaseSingular) : string.Format("{0} Activity", Local.Instance.GetText(200074));
			Cell cell = row.Cells.Add(headerName, AsposeReportingHelper.Instance.CaptionText);
			cell.BackgroundColor = AsposeReportingHelper.Instance.BorderColor;

			// An empty second cell keeps the title row at the table's two columns.
			cell = row.Cells.Add(string.Empty, AsposeReportingHelper.Instance.CaptionText);

			// get the details for case and client
			string clientName = string.Empty;
			string caseName = string.Empty;
			string caseCaption = string.Empty;
			// For a case, the client name is looked up through the case's ClientId and left blank
			// if no client descriptor comes back; for a client, only the client row is filled; for
			// any other descriptor, both rows stay blank.
			if (this.infoDes is ICaseInfoDescriptor)
			{
				IClientInfoDescriptor _clientdes = BusinessAdapter.Instance.Client.GetClientDescriptor(((ICaseInfoDescriptor)this.infoDes).ClientId);
				if (_clientdes != null)
				{
					clientName = _clientdes.Name;
				}

				caseName = this.infoDes.Name;
				caseCaption = DomainManager.Instance.CaseSingular;
			}
			else if (this.infoDes is IClientInfoDescriptor)
			{
				clientName = this.infoDes.Name;
			}

			string[][] fieldData = new string[][]
					{
					new string[] {"Client", clientName},
					new string[] {caseCaption, caseName},
					new string[] {"Date", DateTime.Now.ToString(DateTimeUtil.GetCustomFormat(CMSDateTimePattern.ShortDatePattern)) + " : " + DateTime.Now.ToString(DateTimeUtil.GetCustomFormat(CMSDateTimePattern.LongTimePattern))},
					new string[] {"User", Authentication.Instance.LoggedOnUser.FriendlyName}
			};

			foreach (string[] pair in fieldData)
			{
				Row r = new Row();
				fieldsTable.Rows.Add(r);
				r.Cells.Add(pair[0], AsposeReportingHelper.Instance.CellText);
				r.Cells.Add(pair[1], AsposeReportingHelper.Instance.CellText);
			}

			// Activity Table
			Aspose.Pdf.Table activityTable = new Aspose.Pdf.Table();
			p.Paragraphs.Add(activityTable);
			activityTable.Margin.Top = 5;
			activityTable.ColumnWidths = "140 60 60 60 90 250";
			AsposeTableHelper.SetDefaultCellSettings(activityTable);

			// Header row
			Row hr = activityTable.Rows.Add();
			string[] headers = new string[] {
												"Description", "Category", "Date", "Follow Up", "User", "Comment", "Matter"
											};
			foreach (string header in headers)
			{
				Cell c = hr.Cells.Add(header, AsposeReportingHelper.Instance.HeaderText);
				c.BackgroundColor = AsposeReportingHelper.Instance.BorderColor;
			}

			// Sort the entire list
			printItems.Sort(new ActivityComparer());

			foreach (ActivityInfo info in printItems)
			{
				// A failing item is logged and the loop moves on; any cells already added for it
				// stay in the table.
				try
				{
					string strCategory = string.Empty;
					string strFollowupDes = string.Empty;
					System.Drawing.Color cellForegroundColor = System.Drawing.Color.White;
					System.Drawing.Color cellTextColor = System.Drawing.Color.Black;
					if (info.Info is IFollowUpInfo)
					{
						IFollowUpInfo followUp = info.Info as IFollowUpInfo;
						// GetDetails fills the category and colours by ref, but the category is
						// overwritten on the next line, and only the foreground colour is used
						// later, as the Follow Up cell background.
						FollowUpDisplayManager.Instance.GetDetails(followUp, ref strCategory, ref cellForegroundColor, ref cellTextColor);
						strCategory = followUp.FollowUpNote;
						// FollowUpType.None leaves the Follow Up column blank.
						if (followUp.FollowUp != FollowUpType.None)
						{
							strFollowupDes = followUp.FollowUp.ToString();
						}
					}

					// If the item is also one of these types, this text replaces the FollowUpNote
					// taken above.
					if (info.Info is ReminderInfo)
					{
						strCategory = ((ReminderInfo)info.Info).MessageBody;
					}
					else if (info.Info is CallLogInfo)
					{
						strCategory = ((CallLogInfo)info.Info).MessageBody;
					}
					else if (info.Info is DiaryEntryInfo)
					{
						strCategory = ((DiaryEntryInfo)info.Info).Text;
					}
					else if (info.Info is CaseHistoryInfo)
					{
						strCategory = ((CaseHistoryInfo)info.Info).Notes;
					}

					Row dr = activityTable.Rows.Add();
					dr.Cells.Add(info.Description, AsposeReportingHelper.Instance.CellText);
					// The "Category" column shows the source name; strCategory goes under
					// "Comment".
					dr.Cells.Add(info.Source.Name, AsposeReportingHelper.Instance.CellText);
					// Converted to local time, then formatted with "g", the current culture's
					// short date plus short time.
					dr.Cells.Add(DateTimeUtil.ToLocalDt(info.Timestamp).ToString("g"), AsposeReportingHelper.Instance.CellText);

					Cell priorityCell = dr.Cells.Add(strFollowupDes, AsposeReportingHelper.Instance.HighlightText);
					priorityCell.BackgroundColor = Aspose.Pdf.Color.FromRgb(cellForegroundColor);

					// An owner of INVALID_ID leaves the User cell blank instead of looking up a
					// user.
					dr.Cells.Add(info.OwnerId == InfoBase.INVALID_ID ? string.Empty : UserSessionProxy.Instance.GetUserByID(info.OwnerId).FriendlyName, AsposeReportingHelper.Instance.CellText);
					dr.Cells.Add(strCategory, AsposeReportingHelper.Instance.CellText);
				}
				catch (Exception ex)
				{
					CMSLogger.Logger.Error(ex);
				}
			}

			// Name is the domain, " - Activity Report - " and today's short date, with a .pdf
			// extension.
			string filename = FileSystemLayer.GetTempDocumentName(DomainManager.Instance.Domain + " - Activity Report - " + System.DateTime.Now.ToString(DateTimeUtil.GetCustomFormat(CMSDateTimePattern.ShortDatePattern)), ".pdf");
			doc.Save(filename);

			CMSLogger.Logger.Debug(MethodBase.GetCurrentMethod().ReflectedType.Name + "." + MethodBase.GetCurrentMethod().Name + " - Created temp file '" + filename + "'");
			DocumentOpenHelper.OpenDocument(filename);
		}

		/// <summary>
		/// Writes the same report into the first worksheet of a new workbook. Rows follow rowIndex:
		/// title at row 0, the four field rows at 1 to 4, a blank row at 5, headers at row 6, and
		/// data from row 7.
		/// </summary>
		private void PrintToExcel(List<ActivityInfo> printItems)
		{
			// Create a new Workbook and Worksheet
			Workbook workbook = new Workbook();
			Worksheet currWorksheet = workbook.Worksheets[0];

			// Headers
			Aspose.Cells.Cell cell = currWorksheet.Cells[0, 0];
			Aspose.Cells.Style cellStyle = cell.GetStyle();
			cellStyle.BackgroundColor = Color.Gray;
			cellStyle.ForegroundColor = Color.White;
			cellStyle.Font.IsBold = true;
			cellStyle.Font.Size = 12;
			string activityLogHeader = this.infoDes is ICaseInfoDescriptor ? string.Format("{0} Activity", DomainManager.Instance.CaseSingular) : string.Format("{0} Activity", Local.Instance.GetText(200074));
			cell.PutValue(activityLogHeader);

			// get the details for case and client
			string clientName = string.Empty;
			string caseName = string.Empty;
			string caseCaption = string.Empty;
			if (this.infoDes is ICaseInfoDescriptor)
			{
				IClientInfoDescriptor _clientdes = BusinessAdapter.Instance.Client.GetClientDescriptor(((ICaseInfoDescriptor)this.infoDes).ClientId);
				if (_clientdes != null)
				{
					clientName = _clientdes.Name;
				}

				caseName = this.infoDes.Name;
				caseCaption = DomainManager.Instance.CaseSingular;
			}
			else if (this.infoDes is IClientInfoDescriptor)
			{
				clientName = this.infoDes.Name;
			}

			string[][] fieldData = new string[][]
					{
					new string[] {"Client", clientName},
					new string[] {caseCaption, caseName},
					new string[] {"Date", DateTime.Now.ToString(DateTimeUtil.GetCustomFormat(CMSDateTimePattern.ShortDatePattern)) + " : " + DateTime.Now.ToString(DateTimeUtil.GetCustomFormat(CMSDateTimePattern.LongTimePattern))},
					new string[] {"User", Authentication.Instance.LoggedOnUser.FriendlyName}
			};
			// Row 0 already holds the title, so the field rows start at 1.
			int rowIndex = 1;
			for (int i = 0; i < fieldData.Length; i++)
			{
				string[] pair = fieldData[i];
				cell = currWorksheet.Cells[rowIndex, 0];
				cell.PutValue(pair[0]);
				cell = currWorksheet.Cells[rowIndex, 1];
				cell.PutValue(pair[1]);
				rowIndex++;
			}

			// Leave a single row space
			cell = currWorksheet.Cells[rowIndex++, 0];
			cell.PutValue(string.Empty);

			string[] headers = new string[] {
												"Description", "Category", "Date", "Follow Up", "User", "Comment", "Matter"
											};

			for (int i = 0; i < headers.Length; i++)
			{
				cell = currWorksheet.Cells[rowIndex, i];
				cellStyle = cell.GetStyle();
				cellStyle.BackgroundColor = Color.Gray;
				cellStyle.ForegroundColor = Color.White;
				cellStyle.Font.IsBold = true;
				cellStyle.Font.Size = 11;
				cell.PutValue(headers[i]);
			}

			rowIndex++;

			// Items are written in list order; unlike PrintToPdf, no sort is done here.
			foreach (ActivityInfo info in printItems)
			{
				try
				{
					string strCategory = string.Empty;
					string strFollowupDes = string.Empty;
					System.Drawing.Color cellForegroundColor = System.Drawing.Color.White;
					System.Drawing.Color cellTextColor = System.Drawing.Color.Black;
					if (info.Info is IFollowUpInfo)
					{
						IFollowUpInfo followUp = info.Info as IFollowUpInfo;
						FollowUpDisplayManager.Instance.GetDetails(followUp, ref strCategory, ref cellForegroundColor, ref cellTextColor);
						strCategory = followUp.FollowUpNote;
						if (followUp.FollowUp != FollowUpType.None)
						{
							strFollowupDes = followUp.FollowUp.ToString();
						}
					}

					if (info.Info is ReminderInfo)
					{
						strCategory = ((ReminderInfo)info.Info).MessageBody;
					}
					else if (info.Info is CallLogInfo)
					{
						strCategory = ((CallLogInfo)info.Info).MessageBody;
					}
					else if (info.Info is DiaryEntryInfo)
					{
						strCategory = ((DiaryEntryInfo)info.Info).Text;
					}
					else if (info.Info is CaseHistoryInfo)
					{
						strCategory = ((CaseHistoryInfo)info.Info).Notes;
					}

					// dataIndex walks the six columns left to right in the same order as the PDF
					// row.
					int dataIndex = 0;
					cell = currWorksheet.Cells[rowIndex, dataIndex++];
					cell.PutValue(info.Description);

					cell = currWorksheet.Cells[rowIndex, dataIndex++];
					cell.PutValue(info.Source.Name);

					cell = currWorksheet.Cells[rowIndex, dataIndex++];
					cell.PutValue(DateTimeUtil.ToLocalDt(info.Timestamp).ToString("g"));

					cell = currWorksheet.Cells[rowIndex, dataIndex++];
					cell.PutValue(strFollowupDes);
					cell.GetStyle().BackgroundColor = cellForegroundColor;

					cell = currWorksheet.Cells[rowIndex, dataIndex++];
					cell.PutValue(info.OwnerId == InfoBase.INVALID_ID ? string.Empty : UserSessionProxy.Instance.GetUserByID(info.OwnerId).FriendlyName);
					cell = currWorksheet.Cells[rowIndex, dataIndex++];
					cell.PutValue(strCategory);

					// rowIndex only advances after a whole row is written, so if an item fails
					// partway, the next item writes over the same row.
					rowIndex++;
				}
				catch (Exception ex)
				{
					CMSLogger.Logger.Error(ex);
				}
			}

			// Same naming as the PDF file, but with an .xls extension.
			string filename = FileSystemLayer.GetTempDocumentName(DomainManager.Instance.Domain + " - Activity Report - " + System.DateTime.Now.ToString(DateTimeUtil.GetCustomFormat(CMSDateTimePattern.ShortDatePattern)), ".xls");
			workbook.Save(filename);

			CMSLogger.Logger.Debug(MethodBase.GetCurrentMethod().ReflectedType.Name + "." + MethodBase.GetCurrentMethod().Name + " - Created temp file '" + filename + "'");
			DocumentOpenHelper.OpenDocument(filename);
		}
	}
}

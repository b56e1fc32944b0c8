/*
 * Report snap-in that asks for a last-activity date and an include-archive flag, fetches client
 * inactivity rows from the legal reports session and writes the matching rows to a temporary .xls
 * workbook, which is then opened. Invoke runs the dialog first, so cancelling it returns before
 * any data is fetched. CreateAsExcel does all the filtering and layout, and DisplayDate turns
 * placeholder minimum dates into blank cells.
 */
using System;
using System.Windows.Forms;
using CMS.Ui.Reports.SnapIn;
using CMS.Config;
using CMS.Ui.Util;
using System.Drawing;
using CMS.Business.Util;
using CMS.Business.Domain;
using CMS.Business.Doc;
using CMS.Ui.Forms.Doc;
using System.Reflection;
using Aspose.Cells;
using CMSIrelandLegalServerLibrary.Reporting;
using CMS.Legal.Reports;
using CMS.Business.User;
using CMS.Ui.Reports.Forms;
using CMSStandardReportsSnapInLibrary;
using CMS.Documents.Legacy.UI;

namespace CMS.Ui.Reports
{
	public class ClientInactivitySummaryReport : AReportBase, IReportSnapIn
	{
		public string Category { get { return "Client Reports";  } }

		public string Title { get { return "Client Inactivity Summary Report";  } }

		public int Group { get { return 0; } }

		public int Importance { get { return 1; }  }
		
		public string IconName { get { return string.Empty; } }
		
		public bool IsSupported(IUserInfo userInfo)
		{
			// Availability depends only on the legacy reports configuration flag; the user info is
			// not consulted.
			return  CMSConfigurationSettings.GetConfigBoolean(CMSDocumentsLegacyUiLibraryConfigKeys.LEGACY_REPORTS_ENABLED, CMSDocumentsLegacyUiLibraryConfigKeys.LEGACY_REPORTS_ENABLED_DEFAULT);
		}

		public bool Invoke(IUserInfo userInfo, ReportPreviewControl previewControl)
		{
			try
			{
                LegalReportsMgmtSession session = SessionResolver.Resolve<LegalReportsMgmtSession>("LegalReportsMgmtSession");
                
                bool oIncludeArchive = false;
                DateTime oLastActivityDate = DateTimeUtil.MIN_VALUE;

                using (InactivitySummaryReportForm form = new InactivitySummaryReportForm(true)) 
                {
                    form.StartPosition = FormStartPosition.CenterScreen;

                    // Cancelling counts as a successful invocation: true is returned and nothing
                    // is generated.
                    if (form.ShowDialog() != DialogResult.OK)
                        return true;

                    oIncludeArchive = form.IncludeArchive;
                    oLastActivityDate = form.LastActivityDate;
                }

                // The session call takes no filter arguments, so the date and closed-case choices
                // are applied row by row in CreateAsExcel, with the archive flag used as
                // includeClosed.
                ClientInactivityReportData result = session.GetClientInactivitySummaryReport();                
                CreateAsExcel(result, oIncludeArchive, oLastActivityDate);

                return true;
			}
			catch (Exception ex)
			{
                // Any failure, whether from the dialog, the data fetch or the workbook save, is
                // logged and reported to the caller as false.
                CMSLogger.Logger.Error(ex);
				return false;
			}
		}

		private string DisplayDate(DateTime date)
		{
			// Dates at or below DateTimeUtil.MIN_VALUE mark a missing value and are written as an
			// empty cell instead of a sentinel date.
			if (date <= DateTimeUtil.MIN_VALUE)
				return string.Empty;

			return date.ToShortDateString();

		}

		private void CreateAsExcel(ClientInactivityReportData data, bool includeClosed, DateTime lastActivityDate)
		{
			Workbook workbook = new Workbook();
			Worksheet sheet = workbook.Worksheets[0];

			
			// Write Header Information
			Cell cell = sheet.Cells[0, 0];

			// Add Title
			Style style = cell.GetStyle();
			style.Font.IsBold = true;

			cell.PutValue(string.Format("Client Inactivity Summary Report", DomainManager.Instance.CaseSingular));
			cell.SetStyle(style);

			// Each entry is a label/value pair written to columns 0 and 1 of rows 1 to 3, below
			// the bold title in row 0.
			string[][] headerInfo = new string[][]
			{
				new string[] {"Report Date", DateTime.Now.ToString(DateTimeUtil.GetCustomFormat(CMSDateTimePattern.D)) + " : " 
						+ DateTime.Now.ToString(DateTimeUtil.GetCustomFormat(CMSDateTimePattern.HH_MM_SS_24))},

				new string[] {"User", Authentication.Instance.LoggedOnUser.FriendlyName },

				new string[] {"Last Activity Date", lastActivityDate.ToShortDateString() }
			};
            
			for (int i =0; i < headerInfo.Length; i++)
			{
				string[] header = headerInfo[i];
	
				// 1st, Column
				cell = sheet.Cells[i+1, 0];
				cell.PutValue(header[0]);

				// 2nd, Column
				cell = sheet.Cells[i + 1, 1];
				cell.PutValue(header[1]);
			}
			
			
			// Write Data Header
			int row = 6;
			// Column headers go in row 6, leaving rows 4 and 5 empty, and because row is
			// incremented before each write the first data row is 7.
			int col = 0;

			string[] headers = new string[] {"Name", "Reference", "Last Modified Documents", "Last Modified Properties"};

			foreach (string header in headers)
			{
				cell = sheet.Cells[row, col++];
				
				// Set Style
				style = cell.GetStyle();
				style.BackgroundColor = Color.Gray;
				style.ForegroundColor = Color.White;
				style.Font.IsBold = true;
				style.Font.Size = 12;
				
				cell.PutValue(header);		

				cell.SetStyle(style);
			}
			
			// Write Data
			foreach (ClientInactivityReportRow rdr in data.Rows)
			{
				// Exclude Closed Cases
				if (!includeClosed && rdr.Closed)
					continue;

				// Exclude
				if (rdr.LastModifiedDocumentsDate.Date > lastActivityDate
					|| rdr.LastModifiedPropertiesDate.Date > lastActivityDate)
					continue;

				// Only rows that passed both filters reach this point: closed rows are dropped
				// unless includeClosed is set, and a row is dropped if either its documents date
				// or its properties date falls after lastActivityDate. With a cut-off of 10 March,
				// a row last touched on 1 March (documents) and 12 March (properties) is skipped,
				// because the property change counts as recent activity.
				col = 0;
				row++;

				sheet.Cells[row, col++].PutValue(rdr.ClientName);				
				sheet.Cells[row, col++].PutValue(rdr.Reference);
				sheet.Cells[row, col++].PutValue(DisplayDate(rdr.LastModifiedDocumentsDate));								
				sheet.Cells[row, col++].PutValue(DisplayDate(rdr.LastModifiedPropertiesDate));				
			}

			// Auto Fit
			sheet.AutoFitColumns();

			// The workbook is saved under a temporary document name and opened for the user
			// instead of being shown in the preview control.
			string filePath = FileSystemLayer.GetTempDocumentName(".xls");

			// Save to Temp File			
			workbook.Save(filePath);

			CMSLogger.Logger.Debug(MethodBase.GetCurrentMethod().ReflectedType.Name + "." + MethodBase.GetCurrentMethod().Name + " - Created temp file '" + filePath + "'");

			// Open Document						
			DocumentOpenHelper.OpenDocument(filePath);
		}
	}
}

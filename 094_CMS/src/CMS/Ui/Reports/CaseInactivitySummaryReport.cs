/*
 * Report snap-in that builds the case inactivity summary as an Excel workbook and opens it. Invoke
 * shows a filter dialog, then fetches every inactivity row from the legal reports session. It
 * passes those rows with the chosen filters to CreateAsExcel. CreateAsExcel filters the rows
 * locally, writes a title, a filter summary and a table, saves a temporary .xls file and opens it.
 * The IReportSnapIn properties supply the category, title and ordering values, and IsSupported
 * enables the report based on configuration.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using Aspose.Cells;

using CMS.Business.Doc;
using CMS.Legal.Reports;
using CMS.Business.Util;
using CMS.Business.User;
using CMS.Ui.Forms.Doc;
using CMS.Ui.Reports.SnapIn;
using CMS.Ui.Reports.Forms;
using CMS.Documents.Legacy.UI;
using CMS.Config;

namespace CMS.Ui.Reports
{
    public class CaseInactivitySummaryReport : AReportBase, IReportSnapIn
    {
        #region IReportSnapIn Members

        public string Category
        {
            get
            {
                return "Case Reports";
            }
        }

        public string Title
        {
            get
            {
                return "Case Inactivity Summary Report";
            }
        }

        public int Group
        {
            get
            {
                return 0;
            }
        }

        public int Importance
        {
            get
            {
                return 1;
            }
        }

        public string IconName
        {
            get
            {
                return String.Empty;
            }
        }

        /// <summary>
        /// Both switches must be on: the general legacy-reports flag, which has its own default,
        /// and this report's flag, which defaults to true when unset.
        /// </summary>
        public bool IsSupported( IUserInfo userInfo )
        {
            return
                // legacy reports are enabled in general
                CMSConfigurationSettings.GetConfigBoolean( CMSDocumentsLegacyUiLibraryConfigKeys.LEGACY_REPORTS_ENABLED,
                    CMSDocumentsLegacyUiLibraryConfigKeys.LEGACY_REPORTS_ENABLED_DEFAULT ) &&
                // and report is enabled
                CMSConfigurationSettings.GetConfigBoolean( "cms.legal.ireland.caseinactivity.report.enabled", true );
        }

        /// <summary>
        /// Returns true both after a report is produced and when the dialog is cancelled. False
        /// means an exception was thrown and logged.
        /// </summary>
        public bool Invoke( IUserInfo userInfo, ReportPreviewControl previewControl )
        {
            try
            {
                LegalReportsMgmtSession session = SessionResolver.Resolve<LegalReportsMgmtSession>( "LegalReportsMgmtSession" );

                bool includeArchive = false;
                DateTime lastActivityDate = DateTimeUtil.MIN_VALUE;
                List<IUserInfo> selectedFeeEarners = new List<IUserInfo>();

                using ( CMSStandardReportsSnapInLibrary.InactivitySummaryReportForm form =
                    new CMSStandardReportsSnapInLibrary.InactivitySummaryReportForm( false ) )
                {
                    form.StartPosition = FormStartPosition.CenterScreen;
                    // Cancelling returns before the session is queried, so no data is fetched.
                    if ( form.ShowDialog() != DialogResult.OK ) return true;

                    includeArchive = form.IncludeArchive;
                    lastActivityDate = form.LastActivityDate;
                    selectedFeeEarners = form.SelectedUsers;
                }

                // The session call takes no filters. Archive, activity-date and fee-earner
                // filtering all happen in CreateAsExcel.
                CMSIrelandLegalServerLibrary.Reporting.CaseInactivityReportData result = session.GetCaseInactivitySummaryReport();

                CreateAsExcel( result, includeArchive, lastActivityDate, selectedFeeEarners );

                return true;
            }
            catch ( Exception exception )
            {
                CMSLogger.Logger.Error( exception );
                return false;
            }
        }

        #endregion

        /// <summary>
        /// Dates at or below DateTimeUtil.MIN_VALUE produce an empty string. All other dates use
        /// the short date format.
        /// </summary>
        private string DisplayDate( DateTime date )
        {
            if ( date <= DateTimeUtil.MIN_VALUE )
            {
                return String.Empty;
            }
            return date.ToShortDateString();
        }

        private void CreateAsExcel( CMSIrelandLegalServerLibrary.Reporting.CaseInactivityReportData data, bool includeClosed, DateTime lastActivityDate, List<IUserInfo> selectedFeeEarners )
        {
            Workbook workbook = new Workbook();
            Worksheet sheet = workbook.Worksheets[0];

            Cell currentCell = sheet.Cells[0, 0];
            Style style = currentCell.GetStyle();
            style.Font.IsBold = true;

            currentCell.PutValue( String.Format( "Case Inactivity Summary Report" ) );
            currentCell.SetStyle( style );

            // Three label/value pairs go in rows 1 to 3, columns 0 and 1, under the bold title in
            // cell (0,0). An empty fee earner list gives an empty value cell.
            string[][] header = new string[][] {
					new string[] { "Report Date", DateTime.Now.ToString( DateTimeUtil.GetCustomFormat( CMS.Business.Util.CMSDateTimePattern.DateOnly ) ) + " : " + 
						DateTime.Now.ToString( DateTimeUtil.GetCustomFormat( CMS.Business.Util.CMSDateTimePattern.TimeOnly ) ) },
					new string[] { "Fee Earner(s)", String.Join( ", ", selectedFeeEarners.Select( x => x.FriendlyName ).ToArray() ) },
                    new string[] { "Last Activity Date", lastActivityDate.ToShortDateString() },
				};

            for ( int i = 0; i < header.Length; i++ )
            {
                string[] row = header[i];
                currentCell = sheet.Cells[i + 1, 0];
                currentCell.PutValue( row[0] );
                currentCell = sheet.Cells[i + 1, 1];
                currentCell.PutValue( row[1] );
            }

            // Column headers sit on row 6, which leaves rows 4 and 5 blank. Despite its name,
            // idxRow counts columns across a row.
            int idxCaseData = 6;
            int idxRow = 0;

            // Output the row headers

            string[] rowHeaders = { CMS.Business.Localisation.Local.Instance.GetText( 200074 ) + " Name", "Matter Name", "Reference", "Last Modified Documents", "Last Modified Properties", "Fee Earner", "Comment" };
            foreach ( string rowHeader in rowHeaders )
            {
                currentCell = sheet.Cells[idxCaseData, idxRow++];
                style = currentCell.GetStyle();
                style.BackgroundColor = System.Drawing.Color.Gray;
                style.ForegroundColor = System.Drawing.Color.White;
                style.Font.IsBold = true;
                style.Font.Size = 12;
                currentCell.PutValue( rowHeader );
                currentCell.SetStyle( style );
            }

            // Fee earner IDs are projected once so that each row's acting person can be checked
            // with Contains.
            List<int> selectedFeeEarnerIds = selectedFeeEarners.Select( x => x.ID ).ToList();

            // A row is written only if it passes all three filters. Closed cases need
            // includeClosed. A non-empty fee earner selection must contain the acting person. Both
            // last-modified dates, compared by date part, must be on or before lastActivityDate.
            // For example, with lastActivityDate on day D, documents modified on D-10 and
            // properties modified on D+1, the row is skipped.
            foreach ( CMSIrelandLegalServerLibrary.Reporting.CaseInactivityReportRow reportRow in data.Rows )
            {
                // if include closed is not selected and case is closed, don't show the iem
                if ( !includeClosed && reportRow.Closed )
                    continue;

                // if specific fee earners are selected, show only for those.
                if ( selectedFeeEarnerIds.Count > 0 && !selectedFeeEarnerIds.Contains( reportRow.ActingPersonID ) )
                    continue;

                // if the inactivity is less than the selected inactivity date, skip the entry.
                if ( reportRow.LastModifiedDocumentsDate.Date > lastActivityDate || reportRow.LastModifiedPropertiesDate.Date > lastActivityDate )
                    continue;

                // idxCaseData is incremented before writing, so the first kept case lands on row
                // 7, directly below the headers.
                idxRow = 0;
                idxCaseData++;

                sheet.Cells[idxCaseData, idxRow++].PutValue( reportRow.ClientName );
                sheet.Cells[idxCaseData, idxRow++].PutValue( reportRow.Name );
                sheet.Cells[idxCaseData, idxRow++].PutValue( reportRow.Reference );
                sheet.Cells[idxCaseData, idxRow++].PutValue( DisplayDate( reportRow.LastModifiedDocumentsDate ) );
                sheet.Cells[idxCaseData, idxRow++].PutValue( DisplayDate( reportRow.LastModifiedPropertiesDate ) );
                sheet.Cells[idxCaseData, idxRow++].PutValue( reportRow.ActingPerson );
                sheet.Cells[idxCaseData, idxRow++].PutValue( reportRow.Comment );
            }

            // Autofit the contents
            sheet.AutoFitColumns();

            // Save as temp name with .xls extension
            string tempFilename = FileSystemLayer.GetTempDocumentName( ".xls" );
            // The workbook is saved under a temporary .xls name from FileSystemLayer. The path is
            // logged and then passed to DocumentOpenHelper to open.
            workbook.Save( tempFilename );
            CMSLogger.Logger.Debug( System.Reflection.MethodInfo.GetCurrentMethod().ReflectedType.Name + "." + System.Reflection.MethodInfo.GetCurrentMethod().Name + " - Created temp file '" + tempFilename + "'" );
            DocumentOpenHelper.OpenDocument( tempFilename );
        }
    }
}

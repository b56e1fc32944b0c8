/*
 * Builds a landscape PDF audit report for a data-driven audit object, saves it to a temporary file
 * and returns that file's path. The page has equal margins and a header with the page count. A
 * two-column summary table comes first, with a title row and five label and value rows. Below it,
 * a four-column table has one row per attribute whose value is an audit question. The path is
 * logged before it is returned.
 */
using System;
using CMS.Business.Domain;
using CMS.Business.Util;
using CMS.Business.Doc;
using Aspose.Pdf;
using Aspose.Pdf.Text;
using CMS.Business.DataDriven;
using CMS.Ui.Util;
using CMS.Ui.Reporting;

namespace CMS.Business.Risk.Audit
{
    public class AuditReportGenerator
    {
        public static string GenerateReport(IDataDrivenInfo auditObj)
        {
            //Create instance of Pdf document
            Aspose.Pdf.Document pdfDocument = new Aspose.Pdf.Document();
			pdfDocument.PageInfo.IsLandscape = true;

            //Add page to sections of pdfDocument
            Page page = pdfDocument.Pages.Add();

			//Set borders
			page.PageInfo.Margin.Left = AsposeReportingHelper.Instance.BorderMargin;
			page.PageInfo.Margin.Top = AsposeReportingHelper.Instance.BorderMargin;
			page.PageInfo.Margin.Bottom = AsposeReportingHelper.Instance.BorderMargin;
            page.PageInfo.Margin.Right = AsposeReportingHelper.Instance.BorderMargin;

			//Create page numbers
			HeaderFooter pageHeader = new HeaderFooter();
			// Aspose replaces $p with the current page number and $P with the total page count, so
			// the second page of a three-page report reads "page 2 of 3".
			TextFragment pageNumbers = new TextFragment("page $p of $P");
			pageNumbers.TextState.ApplyChangesFrom(AsposeReportingHelper.Instance.CellText);
			pageHeader.Margin = new MarginInfo(300, 0, 0, 12);
			pageHeader.Paragraphs.Add(pageNumbers);
			page.Header = pageHeader;

            Table dmtslTable = new Table();
            // Widths are in points: 165 for the labels and 495 for the values, 660 in all.
            dmtslTable.ColumnWidths = "165 495";

			AsposeTableHelper.SetDefaultCellSettings(dmtslTable);

            page.Paragraphs.Add(dmtslTable);

            // Add a row to object

            Row row = new Row();
            dmtslTable.Rows.Add(row);
			// The title goes in the first cell and the second cell is left empty, so the title row
			// still has one cell per column.
			Cell cell = row.Cells.Add(DomainManager.Instance.Domain + " " + auditObj.Model.ModelName + " Report", AsposeReportingHelper.Instance.CaptionText);
            cell.BackgroundColor = AsposeReportingHelper.Instance.BorderColor;
			cell = row.Cells.Add(string.Empty, AsposeReportingHelper.Instance.CaptionText);

			// The clock is read once, so the Date row shows a single moment; the file name below
			// reads the clock again.
			DateTime now = DateTimeUtil.CurrentLocalTime;


			// Each of these roles must resolve to a non-null value, because ToString is called
			// outside any try block. An exception here stops the report before any file is saved.
			string[][] lines = new string[][]
                {
                    new string[]{"Audit Name", auditObj.GetAttributeForRole(KnownEntityAttributeRoles.NAME).ToString()},
                    new string[]{"Status", auditObj.GetAttributeForRole("status").ToString()},
                    new string[]{"Completed", auditObj.GetAttributeForRole("complete").ToString()},
                    new string[]{"Date", now.ToLongDateString() + " : " + now.ToString(DateTimeUtil.GetCustomFormat(CMSDateTimePattern.DateTimePattern_24Hour_12Sec))},
                    new string[]{"User", Authentication.Instance.LoggedOnUser.FriendlyName},
                };

			foreach (string[] cls in lines)
			{
				Row tablerow = new Row();
				dmtslTable.Rows.Add(tablerow);
				tablerow.Cells.Add(cls[0], AsposeReportingHelper.Instance.CellText);
				tablerow.Cells.Add(cls[1], AsposeReportingHelper.Instance.CellText);
			}

            Table auditTable = new Table();
            page.Paragraphs.Add(auditTable);
            auditTable.Margin.Top = 5;
            auditTable.ColumnWidths = "300 60 60 260";

            AsposeTableHelper.SetDefaultCellSettings(auditTable);
            
            Row auditRow = auditTable.Rows.Add();
			String[] auditColumns = new String[] { "Question", "Response", "Document", "Comment" };
			foreach (String auditColumn in auditColumns)
			{
				Cell auditCell = auditRow.Cells.Add(auditColumn, AsposeReportingHelper.Instance.HeaderText);
                auditCell.BackgroundColor = AsposeReportingHelper.Instance.BorderColor;
			}

            //create rows one per question
            foreach (IDataDrivenAttribute auditQuestionAttribute in auditObj.Attributes)
            {
                // Each question is handled in its own try block, so one failure is logged and the
                // loop goes on to the next. The row is added before its cells, so a failure
                // partway through leaves a partly filled row in the table.
                try
                {
                    //if the value is not an audit question skip this attribute
                    if (!(auditQuestionAttribute.Value is IRiskAuditQuestion)) 
						continue;

                    IRiskAuditQuestion auditQuestion = auditQuestionAttribute.Value as IRiskAuditQuestion;
                    if (auditQuestion == null) 
						continue;

                    Row tablerow = auditTable.Rows.Add();

					tablerow.Cells.Add(auditQuestionAttribute.Model.Name, AsposeReportingHelper.Instance.CellText);

					// A null or empty response is printed as a dash.
					tablerow.Cells.Add(string.IsNullOrEmpty(auditQuestion.Value) ? "-" : auditQuestion.Value, AsposeReportingHelper.Instance.CellText);

					// Only whether documents exist is shown: two monikers give "Yes" and none
					// gives "No".
					string docResult = auditQuestion.OidMonikers.Count > 0 ? "Yes" : "No";
					tablerow.Cells.Add(docResult, AsposeReportingHelper.Instance.CellText);

					tablerow.Cells.Add(auditQuestion.Comment, AsposeReportingHelper.Instance.CellText);


                }
                catch (Exception exe)
                {
                    CMSLogger.Logger.Error(exe);
                }
            }

            //create path to local temp file
            string pdfAuditFile = FileSystemLayer.GetTempDocumentName(DomainManager.Instance.Domain + " Audit Report - " + DateTimeUtil.CurrentLocalTime.ToLongDateString(), ".pdf");

            //Save output pdf document
            pdfDocument.Save(pdfAuditFile);

            // The class and method names are built through reflection and put in front of the temp
            // path in the log line.
            CMSLogger.Logger.Debug(System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name + "." + System.Reflection.MethodBase.GetCurrentMethod().Name + " - Created temp file '" + pdfAuditFile + "'");

            return pdfAuditFile;
        }

    }
}

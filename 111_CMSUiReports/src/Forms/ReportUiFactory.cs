using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;

using DevExpress.XtraPrinting;

using Aspose.Cells;

using CMS.Business.Notification;
using CMS.Ui.Notification;
using CMS.Business.Reports;
using CMS.Ui.Util;
using CMS.Business;
using CMS.Business.Exceptions;
using CMS.Ui.Forms;
using CMS.Security.Ui.Forms;
using CMS.Ui.Desktop;
using CMS.Business.Util;
using CMS.Business.Doc;

namespace CMS.Ui.Reports.Forms
{
	public class ReportUiFactory: IReportUiFactory
	{
		#region IReportUiFactory Members
		/// <summary>
		/// Gets a new report for the given category.
		/// </summary>
		/// <param name="category"></param>
		/// <returns>Report created</returns>
		public IReportInfo NewReport(string category)
		{
			try
			{
                IReportInfo reportInfo;

                //open a form to run a query
                ReportBuilderForm form = new ReportBuilderForm();

                reportInfo = new ReportInfo();
                reportInfo.Category = category;

                form.Report = reportInfo;
                form.StartPosition = FormStartPosition.CenterScreen;

                //if they hit the cancel button on the form exit
                if (form.ShowDialog() == DialogResult.Cancel)
                {
                    return null;
                }

                //save the report
                reportInfo = form.Report;
                if (!ReportsUtil.Instance.Session.Save(ref reportInfo))
                {
                    MessageBox.Show("It was not possible to save the report at this time."
                        , CMS.Business.Domain.DomainManager.Instance.Domain
                        , MessageBoxButtons.OK, MessageBoxIcon.Information);

                    return null;
                }

                EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(ReportConstants.NOTIFICATIONCLASS,
                     NotificationType.CREATE, reportInfo));
                return reportInfo;
			}
			catch (NotAuthorizedException)
			{
				MessageHelper.ShowNoAccessBox();
			}
			catch (Exception x)
			{
				CMSLogger.Logger.Error(x);
				MessageBox.Show("Failed to preform this action due to an unexpected error.", CMS.Business.Domain.DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}

			return null;
		}

		/// <summary>
		/// The user specified reports to select from.  That user selected report will be returned
		/// </summary>
		/// <param name="reports">List of Reports</param> 
		/// <returns>Selected Report Info</returns>
		public IReportInfo SelectReport(List<IReportInfo> reports)
		{
			ReportSelectionForm form = new ReportSelectionForm(reports, ReportSelectionForm.ReportTypes.None);

			form.StartPosition = FormStartPosition.CenterParent;

			return form.ShowDialog() == DialogResult.OK ? form.Report : null;
		}


	    /// <summary>
		/// The user specified reports to select from.  That user selected report will be returned
		/// along with the dialog result that was returned from the form.
		/// </summary>
		/// <param name="reports">List of Reports</param> 
		/// <returns>KeyValuePair of Dialog Result and Selected Report</returns>
        public KeyValuePair<DialogResult,IReportInfo> SelectReportAndDialogResult(List<IReportInfo> reports)
        {
            ReportSelectionForm form = new ReportSelectionForm(reports, ReportSelectionForm.ReportTypes.BulkArchive);

            form.StartPosition = FormStartPosition.CenterParent;

            DialogResult result = form.ShowDialog();

            return new KeyValuePair<DialogResult, IReportInfo>(result, result == DialogResult.OK ? form.Report : null);
        }

		/// <summary>
		/// Runs the specified report
		/// </summary>
		/// <param name="reportInfo">The report to run</param>
        /// <param name="includeDeleted">Flag indicating whether to include in the report set deleted items</param>
		/// <returns>List of Report Row's that caused by the running of the specified report</returns>
		public List<IReportRow> RunReport(IReportInfo reportInfo, bool includeDeleted = false)
		{
			List<IReportRow> results;

			return new ReportRunner().Run(reportInfo, out results, includeDeleted) == null ? null : results;
		}

		/// <summary>
		/// Shows the given report on the screen
		/// </summary>
		/// <param name="reportInfo">The report to display</param>
		/// <param name="rows"></param>
		/// <param name="title">The report title</param>
		public void ShowReport(IReportInfo reportInfo, List<IReportRow> rows, string title)
		{
			GenericReport report = new GenericReport();
			report.Title = title;
			report.FilterText = string.Empty; 
			report.Report = reportInfo;
			report.Data = rows;

			//create the control containing the report
            ReportPreviewControl reportViewer = new ReportPreviewControl();
            reportViewer.Dock = DockStyle.Fill;
            reportViewer.Report = report;

			//wrap it all up in a form
            CMSForm form = new CMSForm();
            form.Text = string.Format("{0} - {1}",
                        CMS.Business.Domain.DomainManager.Instance.Domain,
                        title);

            form.MdiParent = DesktopMdiParent.Instance.MdiParent;
            form.Controls.Add(reportViewer);
            form.Show();
		}

		/// <summary>
		/// Saves the given report to PDF
		/// </summary>
		/// <param name="reportInfo">The report to save</param>
		/// <param name="rows"></param>
		/// <param name="title">The report title</param>
		/// <returns>Temp PDF file name</returns>
        public string SaveReportToPDF(IReportInfo reportInfo, List<IReportRow> rows, string title)
		{
			string tempFile = FileSystemLayer.GetTempFileName(".pdf");

			GenericReport report = new GenericReport();
			report.Title = title;
			report.FilterText = string.Empty;
			report.Report = reportInfo;
			report.Data = rows;

			report.ExportToPdf(tempFile, null);

			CMSLogger.Logger.Debug(MethodBase.GetCurrentMethod().ReflectedType.Name + "." + MethodBase.GetCurrentMethod().Name + " - Created temp file '" + tempFile + "'");

			return tempFile;
		}

		/// <summary>
		/// Saves the given report to XLS (Excel 97 - 2003)
		/// </summary>
		/// <param name="reportInfo">The report to save</param>
		/// <param name="rows"></param>
		/// <param name="title">The report title</param>
		/// <returns>Temp XLS file name</returns>
        public string SaveReportToXLS(IReportInfo reportInfo, List<IReportRow> rows, string title)
		{
			GenericReport report = new GenericReport();

			report.Title = title;
			report.FilterText = string.Empty;
			report.Report = reportInfo;
			report.LargeReport = true;
			report.Data = rows;

			//Styles
			Style titleCellStyle = new Style();
            titleCellStyle.Font.Name = "Arial";
            titleCellStyle.Font.Size = 16;

            Style columnHeaderLabelCellStyle = new Style();
            columnHeaderLabelCellStyle.Font.Name = "Arial";
            columnHeaderLabelCellStyle.Font.IsBold = true;
            columnHeaderLabelCellStyle.Font.Size = 12;

            //Create the workbook
			Workbook xlsReport = new Workbook();

			//Create the worksheet
            Worksheet xlsWorksheet = xlsReport.Worksheets[0];

			//Create the report's title
            xlsWorksheet.Cells[0, 0].SetStyle(titleCellStyle);
            xlsWorksheet.Cells[0, 0].Value = report.Title;
			
			//create the column labels
			int columnIndex = 1;
            xlsWorksheet.Cells[1, 0].SetStyle(columnHeaderLabelCellStyle);
            xlsWorksheet.Cells[1, 0].Value = "#";
			for (int column = 0; column < report.Report.Columns.Count; column++)
			{
				if (report.Report.Columns[column].IsHidden)
				{
					//skip column if its supposed to be hidden
					continue;
				}
                xlsWorksheet.Cells[1, columnIndex].SetStyle(columnHeaderLabelCellStyle);
                xlsWorksheet.Cells[1, columnIndex].Value = report.Report.Columns[column].Title;
				//only set the width if a width is specified, otherwise use the default (preset) width
				if (report.Report.Columns[column].Width != 0)
				{
                    xlsWorksheet.Cells.SetColumnWidth(columnIndex, report.Report.Columns[column].Width / 4);
				}
				columnIndex++;                
			}
            xlsWorksheet.Cells.Merge(0, 0, 1, columnIndex);

			//cell styles we need
            Style normalText = new Style();
            normalText.Font.Name = "Arial";
            normalText.Font.Size = 12;
            normalText.IsTextWrapped = true;

            //Date Cells
            Style dateText = new Style();
            dateText.Font.Name = "Arial";
            dateText.Font.Size = 12;
            dateText.Number = 14;

			//add the data
			int row;
			for (row = 0; row < report.LargeDataSet.Count; row++)
			{
				// A row starts with its "#" cell, so it fills column 0; hidden cells take no column.
				int dataColumnIndex = 0;
				for (int column = 0; column < report.LargeDataSet[row].Cells.Count; column++)
				{
					if (report.LargeDataSet[row].Cells[column].IsHidden)
					{
						//skip column if its supposed to be hidden
						continue;
					}
					if (report.LargeDataSet[row].Cells[column].Value is DateTime)
					{
                        xlsWorksheet.Cells[row + 2, dataColumnIndex].SetStyle(dateText);
					}
					else
					{
                        xlsWorksheet.Cells[row + 2, dataColumnIndex].SetStyle(normalText);
					}
                    xlsWorksheet.Cells[row + 2, dataColumnIndex].Value = report.LargeDataSet[row].Cells[column].Value;
					dataColumnIndex++;
				}
			}

            //Add the Filter Text
            Style filterTextStyle = new Style();
            filterTextStyle.Font.Name = "Arial";
            filterTextStyle.Font.Size = 9;

            xlsWorksheet.Cells[row + 2, 0].Value = report.FilterText;
            xlsWorksheet.Cells.Merge(row + 2, 0, 1, columnIndex);
            xlsWorksheet.AutoFitColumn(0);

            //Save the workbook
			string tempFile = FileSystemLayer.GetTempFileName(".xls");
			xlsReport.Save(tempFile);

			CMSLogger.Logger.Debug(MethodBase.GetCurrentMethod().ReflectedType.Name + "." + MethodBase.GetCurrentMethod().Name + " - Created temp file '" + tempFile + "'");

			return tempFile;
		}

		#endregion
	}
}

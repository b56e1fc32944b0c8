/*
 * Builds the High Volume Matter Listing as an Excel workbook and opens it in the user's default
 * application. A report run calls PrepareCriteria first, which reads the parameter view into
 * criteria. Execute then fetches rows from the Irish accounting service into reportData.
 * DisplayReport lays those rows out with Aspose.Cells, saves the workbook to the temp folder and
 * launches it. The two fields carry state between these steps, so that order matters.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Aspose.Cells;
using LANBEREX.Accounting.Interface.DataTypes;
using LANBEREX.SmartClient.Infrastructure.Library.UI;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.Infrastructure.Library;
using LANBEREX.WebService.ServiceContracts;
using CMS.Business;
using CMS.Business.Doc;
using CMS.Business.Util;
using SelbeRa.SmartClient.Accounting.Interface;
using SelbeRa.SmartClient.Accounting.Report;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;
using DevExpress.Data.Linq.Helpers;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports;
using DevExpress.XtraReports.UI;
using IxmeVex.Accounting.Ireland.Client.Views;
using IxmeVex.Accounting.Ireland.Interface.DataTypes;
using IxmeVex.Accounting.Ireland.Interface.Services;


namespace IxmeVex.Accounting.Ireland.Client.Reports
{
	public class HighVolumeMatterListingReportController : XtraReportController

	{


		/// <summary>
		/// Created on the first read of ParameterView and reused after that.
		/// </summary>
		private MattersReportParameterView _view;

		/// <summary>
		/// Filled by Execute and consumed by DisplayReport.
		/// </summary>
		List<HighVolumeMatterSummaryReportData> reportData;
		/// <summary>
		/// Set only when view validation succeeds, and passed to the service in Execute.
		/// </summary>
		IrishMattersReportCriteria criteria;



		[ServiceDependency]
		public IIrishAccountingService IrishAccountingService { get; set; }

		[ServiceDependency]
		public IAccountingService AccountingService { get; set; }


		#region IReportController

		public override object ParameterView
		{
			get
			{
				// Lazy creation registers the view in the WorkItem once, so every later read
				// returns the same instance.
				if (_view == null)
				{
					_view = WorkItem.SmartParts.AddNew<MattersReportParameterView>();
					_view.SetSortingVisible(false);

				}
				return _view;
			}
		}

		public override void ConstructReport(LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities.ReportContext context)
		{
		}


		public override void DisplayReport(LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities.ReportContext context)
		{
			var outputLocation = PrepareReport(reportData);
			ExecuteOpen(outputLocation);

		}


		public override bool PrepareCriteria(LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities.ReportContext context)
		{
			// Depends on ParameterView having been read earlier, because _view is only created
			// there. If validation fails, the previous criteria are left as they were.
			if (_view.ValidateChildren())
			{
				criteria = _view.GetCriteria();
				return true;
			}
			return false;
		}

		/// <summary>
		/// The sheet is laid out as a bold 16pt title in row 0, a blank row 1, bold headings in row
		/// 2 and data from row 3. There are eleven columns, from matter reference through WIP.
		/// </summary>
		private String PrepareReport(List<HighVolumeMatterSummaryReportData> data)
		{
			// Open license file
			string location = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + @"\Aspose.Cells.lic" ;
			// The license file is read from the folder holding the executing assembly.
			Aspose.Cells.License license = new Aspose.Cells.License();
			license.SetLicense(location);

			Workbook workbook = new Workbook();
			Worksheet worksheet = workbook.Worksheets[0];
			Style style = worksheet.Cells[0, 0].GetStyle();
			style.Font.IsBold = true;
			style.Font.Size = 16;
			worksheet.Cells[0, 0].Value = "High Volume Matter Listing Report";
			worksheet.Cells[0, 0].SetStyle(style);

			Style headingStyle = worksheet.Cells[2, 0].GetStyle();
			headingStyle.Font.IsBold = true;
			worksheet.Cells[2, 0].Value = "Matter Reference";
			worksheet.Cells[2, 0].SetStyle(headingStyle);
			worksheet.Cells[2, 1].Value = "Client";
			worksheet.Cells[2, 1].SetStyle(headingStyle);
			worksheet.Cells[2, 2].Value = "Matter Description";
			worksheet.Cells[2, 2].SetStyle(headingStyle);
			worksheet.Cells[2, 3].Value = "Fee Earner";
			worksheet.Cells[2, 3].SetStyle(headingStyle);
			worksheet.Cells[2, 4].Value = "Debtor Value";
			worksheet.Cells[2, 4].SetStyle(headingStyle);
			worksheet.Cells[2, 5].Value = "Unbilled Disb";
			worksheet.Cells[2, 5].SetStyle(headingStyle);
			worksheet.Cells[2, 6].Value = "Matter Credits";
			worksheet.Cells[2, 6].SetStyle(headingStyle);
			worksheet.Cells[2, 7].Value = "Office Balance";
			worksheet.Cells[2, 7].SetStyle(headingStyle);
			worksheet.Cells[2, 8].Value = "Client Balance";
			worksheet.Cells[2, 8].SetStyle(headingStyle);
			worksheet.Cells[2, 9].Value = "Deposit Balance";
			worksheet.Cells[2, 9].SetStyle(headingStyle);
			worksheet.Cells[2, 10].Value = "WIP";
			worksheet.Cells[2, 10].SetStyle(headingStyle);

			// Each item fills one row, so three items occupy rows 3, 4 and 5 in the order the list
			// holds them.
			int currentRow = 3;
			foreach (var matterSummaryLine in data)
			{
				worksheet.Cells[currentRow, 0].Value = matterSummaryLine.MatterNumber;
				worksheet.Cells[currentRow, 1].Value = matterSummaryLine.ClientName;
				worksheet.Cells[currentRow, 2].Value = matterSummaryLine.Details;
				worksheet.Cells[currentRow, 3].Value = matterSummaryLine.ActingPerson;
				worksheet.Cells[currentRow, 4].Value = matterSummaryLine.DebtorBalance;
				worksheet.Cells[currentRow, 5].Value = matterSummaryLine.UnbilledDisbursements;
				worksheet.Cells[currentRow, 6].Value = matterSummaryLine.MatterCredits;
				worksheet.Cells[currentRow, 7].Value = matterSummaryLine.OfficeBalance;
				worksheet.Cells[currentRow, 8].Value = matterSummaryLine.ClientBalance;
				worksheet.Cells[currentRow, 9].Value = matterSummaryLine.DepositBalance;
				worksheet.Cells[currentRow, 10].Value = matterSummaryLine.WIPBilled;
				currentRow++;
			}

			worksheet.AutoFitColumns();
			worksheet.AutoFitRows();
			// After the full fit, column 0 is refitted against row 2 only, so its width follows
			// the heading text rather than the matter references.
			worksheet.AutoFitColumn(0, 2, 2);

			// Freezing at row 3 keeps the title and headings visible while scrolling through the
			// data.
			worksheet.FreezePanes(3, 0, 2, 10);


			//Save as Excel file
			DateTime now = DateTime.Now;
			// Date and time parts are not zero-padded, so 9:05 gives "9-5". Two runs within the
			// same minute produce the same path.
			String filename = String.Format("High Volume Matter Listing Report {0}-{1}-{2} {3}-{4}.xlsx", now.Day, now.Month, now.Year, now.Hour, now.Minute  );
			string filePath =  FileSystemLayer.CombinePaths(FileSystemLayer.GetTempPath(),filename);
			workbook.Save(filePath, Aspose.Cells.SaveFormat.Xlsx);

			return filePath;
		}

		public override void Execute(LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities.ReportContext context, CancellationToken cancellationToken)
		{
			reportData = IrishAccountingService.GetHighVolumeMatterListingReport(criteria);
		}

		/// <summary>
		/// UseShellExecute hands the file to whatever application is associated with its extension.
		/// A Win32Exception from the launch is swallowed and any other exception is rethrown. The
		/// method returns true in every case where it returns at all.
		/// </summary>
		private static bool ExecuteOpen(string docLocation)
		{
			var startInfo = new ProcessStartInfo();

			startInfo.UseShellExecute = true;

			startInfo.FileName = docLocation;

			try
			{
				String extension = Path.GetExtension(docLocation);
			}
			catch (Exception)
			{

			}
			try
			{
				Process.Start(startInfo);
			}
			catch (Win32Exception)
			{
			}
			catch (Exception)
			{
				throw;
			}



			return true;
		}

		#endregion




	}
}

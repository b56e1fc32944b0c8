/*
 * Renders a list of workflow instances as a landscape PDF report with Aspose.Pdf, saves it to a
 * temporary file and opens it. A heading table carries the title, the generation date and time,
 * the logged-on user and the caller-supplied report name. A data table follows with one row per
 * instance, in list order, under six headers. An empty list shows a message and creates no file.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using CMS.Business.Domain;
using CMS.Business.Util;
using CMS.Ui.Forms.Doc;
using CMS.Ui.MenuCommands;
using CMS.Ui.Reporting;
using CMS.Business.Doc;
using CMS.Ui.Util;
using Aspose.Pdf;
using Aspose.Pdf.Text;
using CMS.Business.Workflow;
using System.Diagnostics;
using System.Reflection;
using CMS.Ui.Images;
using CMS.Ui.Notification;
using CMS.Business.Notification;
using CMS.Business.Reminder;

namespace CMS.Ui.Workflow.MenuCommands
{
	public class WorkflowInstancePrintPreviewMenuCommand : CMSMenuCommand
	{
		private string reportName = string.Empty;
		private List<WorkflowInstanceInfo> instances = null;

		public WorkflowInstancePrintPreviewMenuCommand(string reportName, List<WorkflowInstanceInfo> instances)
		{
			this.Text = "Print...";
			this.ImageIndex = CMSImageList.Instance.Print;
			this.instances = instances;
			this.reportName = reportName;
		}

		protected override void OnClick(EventArgs e)
		{
			base.OnClick(e);

			if (instances.Count == 0)
			{
				MessageBox.Show("There are currently no Workflow Instances in the view to be printed.", DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				return;
			}

			Cursor.Current = Cursors.WaitCursor;

			Aspose.Pdf.Document document = new Aspose.Pdf.Document();
			document.PageInfo.IsLandscape = true;
			Aspose.Pdf.Page page = document.Pages.Add();
			page.PageInfo.Margin.Left = AsposeReportingHelper.Instance.BorderMargin;
			page.PageInfo.Margin.Top = AsposeReportingHelper.Instance.BorderMargin;
			page.PageInfo.Margin.Bottom = AsposeReportingHelper.Instance.BorderMargin;
			page.PageInfo.Margin.Right = AsposeReportingHelper.Instance.BorderMargin;

			#region Heading
			// Placed 12 points from the top and 300 from the left of the page.
			Aspose.Pdf.TextStamp stamp = new Aspose.Pdf.TextStamp("page $p of $P", AsposeReportingHelper.Instance.CellText);
			stamp.TopMargin = 12.0;
			stamp.LeftMargin = 300.0;
			page.AddStamp(stamp);
			Aspose.Pdf.Table headingTable = new Aspose.Pdf.Table();
			// Two columns of 165 and 495 points, 660 in all; the title cell gets the border colour
			// and its right-hand neighbour stays empty.
			headingTable.ColumnWidths = "165 495";
			AsposeTableHelper.SetDefaultCellSettings(headingTable);
			page.Paragraphs.Add(headingTable);
			Aspose.Pdf.Row heading = new Aspose.Pdf.Row();
			headingTable.Rows.Add(heading);
			Aspose.Pdf.Cell cell = heading.Cells.Add("Workflow Instance Report", AsposeReportingHelper.Instance.CaptionText);
			cell.BackgroundColor = AsposeReportingHelper.Instance.BorderColor;
			cell = heading.Cells.Add(string.Empty, AsposeReportingHelper.Instance.CaptionText);
			// Each pair becomes a two-cell row of label then value; the date row joins the
			// sortable date and the ISO time with " : ", taken from two separate DateTime.Now
			// reads.
			string[][] captions = new string[][] 
				{
					new string[] { "Report generation date:", DateTime.Now.ToString(DateTimeUtil.GetCustomFormat(CMSDateTimePattern.SortableDate)) + " : " + DateTime.Now.ToString(DateTimeUtil.GetCustomFormat(CMSDateTimePattern.ISOTime))},
					new string[] { "User:", Authentication.Instance.LoggedOnUser.FriendlyName },
					new string[] { "Report For:", reportName }
				};

			foreach (string[] caption in captions)
			{
				Aspose.Pdf.Row captionRow = new Aspose.Pdf.Row();
				headingTable.Rows.Add(captionRow);

				captionRow.Cells.Add(caption[0], AsposeReportingHelper.Instance.CellText);
				captionRow.Cells.Add(caption[1], AsposeReportingHelper.Instance.CellText);
			}
			#endregion

			Aspose.Pdf.Table table = new Aspose.Pdf.Table();
			page.Paragraphs.Add(table);
			table.Margin.Top = 5.0;
			// Six widths totalling 680 points, matched by position to the six headers; a new
			// column needs a width, a header and a cell in every row.
			table.ColumnWidths = "100 180 120 80 100 100";
			AsposeTableHelper.SetDefaultCellSettings(table);
			Aspose.Pdf.Row header = table.Rows.Add();
			string[] headers = { "Date", "Name", "Workflow", "User", "Team", "Status" };
			foreach (string h in headers)
			{
				Aspose.Pdf.Cell headerCell = header.Cells.Add(h, AsposeReportingHelper.Instance.HeaderText);
				headerCell.BackgroundColor = AsposeReportingHelper.Instance.BorderColor;
			}

			foreach (WorkflowInstanceInfo instance in instances)
			{
				Aspose.Pdf.Row row = table.Rows.Add();

				// Cells must follow header order: Date (converted to local time), Name from the
				// source object, Workflow from the instance name, User, Team and Status.
				row.Cells.Add(DateTimeUtil.ToString(DateTimeUtil.ToLocalDt(instance.Date), false), AsposeReportingHelper.Instance.CellText);
				row.Cells.Add(instance.SourceObject.Name, AsposeReportingHelper.Instance.CellText);
				row.Cells.Add(instance.Name, AsposeReportingHelper.Instance.CellText);
				row.Cells.Add(instance.InstanceOwner.FriendlyName, AsposeReportingHelper.Instance.CellText);
				row.Cells.Add(instance.Team, AsposeReportingHelper.Instance.CellText);
				row.Cells.Add(instance.State.ToString(), AsposeReportingHelper.Instance.CellText);
			}

			// Built from "Audit Log Report - " and today's sortable date, with a .pdf extension.
			string fileName = FileSystemLayer.GetTempDocumentName("Audit Log Report - " + DateTime.Now.ToString(DateTimeUtil.GetCustomFormat(CMSDateTimePattern.SortableDate)), ".pdf");
			document.Save(fileName);
			CMSLogger.Logger.Debug(MethodBase.GetCurrentMethod().ReflectedType.Name + "." + MethodBase.GetCurrentMethod().Name + " - Created temp file '" + fileName + "'");
			DocumentOpenHelper.OpenDocument(fileName);

			// Restored only after the viewer has been launched, so the wait cursor covers
			// building, saving and opening the file.
			Cursor.Current = Cursors.Default;
		}
	}
}

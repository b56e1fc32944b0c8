/*
 * Provides a menu item, labelled Print with or Print without Involvement, whose click passes that
 * choice to the control's PrintResults. OnClick2 builds a search-result report itself. It gathers
 * the distinct entities in the grid and fetches all their involvements in one call. It then lays
 * out a landscape Aspose PDF: a header table with creation time, search text and user, followed by
 * a table listing each entity and its involvements. The PDF is saved under a temporary name,
 * logged and opened, and the wait cursor is restored in the finally block.
 */
using System;
using System.Windows.Forms;
using CMS.Business.DataDriven;
using CMS.Ui.Util;
using CMS.Ui.DataDriven.Forms;
using CMS.Business.Util;
using CMS.Business.Domain;
using CMS.Business.Archive.Util;
using System.Collections.Generic;
using CMS.Ui.Reporting;
using CMS.Business.Doc;
using CMS.Ui.Forms.Doc;
using CMS.Business.Security.Shared;

namespace CMS.Ui.Forms.Entity
{
	public class PrintSearchResultsMenuCommand : MenuItem
	{
		EntityContextControl control = null;
		bool includeInvolvement = false;

		public PrintSearchResultsMenuCommand(EntityContextControl control, bool includeInvolvement)
		{
			this.Text = string.Format("Print {0} Involvement ", includeInvolvement ? "with" : "without");
			this.control = control;
			this.includeInvolvement = includeInvolvement;
		}

		protected override void OnClick(System.EventArgs e)
		{
			this.control.PrintResults(this.includeInvolvement);
		}
		protected void OnClick2(System.EventArgs e)
		{
			try
			{
				Cursor.Current = Cursors.WaitCursor;
				Dictionary<int, EntityGridRow> entities = new Dictionary<int, EntityGridRow>();
				// Keying by entity ID lists each entity once even when several grid rows show it;
				// the last such row wins.
				foreach (EntityGridRow row in control.DataSource)
				{
					entities[row.Entity.ID] = row;
				}

				Dictionary<int, List<EntityInvolvement>> involvements = null;

				// One call fetches the involvements of all listed entities as compressed
				// serialized bytes, which decompress into a map from entity ID to its
				// involvements.
				involvements = ZipUtil.DecompressSerialisedBytes<Dictionary<int, List<EntityInvolvement>>>(EntityUtil.Instance.Session.FindEntityInvolvement(new List<int>(entities.Keys)));

				Aspose.Pdf.Document document = null;
				Aspose.Pdf.Page page = null;

				document = new Aspose.Pdf.Document();
				document.PageInfo.IsLandscape = true;
				document.PageInfo.Margin.Left = 50;
				document.PageInfo.Margin.Right = 50;

				page = document.Pages.Add();
				page.PageInfo.Margin.Left = AsposeReportingHelper.Instance.BorderMargin;
				page.PageInfo.Margin.Top = AsposeReportingHelper.Instance.BorderMargin;
				page.PageInfo.Margin.Bottom = AsposeReportingHelper.Instance.BorderMargin;
				page.PageInfo.Margin.Right = AsposeReportingHelper.Instance.BorderMargin;

				// In Aspose text stamps, $p and $P are replaced with the current page number and
				// the total page count.
				Aspose.Pdf.TextStamp stamp = new Aspose.Pdf.TextStamp("page $p of $P", AsposeReportingHelper.Instance.CellText);
				stamp.TopMargin = 12;
				stamp.LeftMargin = 300;
				page.AddStamp(stamp);

				Aspose.Pdf.Table reportHeader = new Aspose.Pdf.Table();
				// Both tables span 730 points, 225 + 505 here and 300 + 110 + 320 below, so their
				// edges line up.
				reportHeader.ColumnWidths = "225 505";
				AsposeTableHelper.SetDefaultCellSettings(reportHeader);
				page.Paragraphs.Add(reportHeader);

				Aspose.Pdf.Row r = new Aspose.Pdf.Row();
				reportHeader.Rows.Add(r);
				Aspose.Pdf.Cell c = r.Cells.Add("Search Result Report", AsposeReportingHelper.Instance.CaptionText);
				c.BackgroundColor = AsposeReportingHelper.Instance.BorderColor;
				c = r.Cells.Add(string.Empty, AsposeReportingHelper.Instance.CaptionText);

				string[][] headers = new string[][] { 
					new string[] {"Report Created", DateTime.Now.ToString(DateTimeUtil.GetCustomFormat(CMSDateTimePattern.LongDatePattern))
						+ " : " + DateTime.Now.ToString(DateTimeUtil.GetCustomFormat(CMSDateTimePattern.ShortTimePattern))},
					new string[] {"Search Text", this.control.SearchText},
					new string[] {"User", Authentication.Instance.LoggedOnUser.FriendlyName}};

				foreach (string[] cells in headers)
				{
					Aspose.Pdf.Row row = new Aspose.Pdf.Row();
					reportHeader.Rows.Add(row);
					row.Cells.Add(cells[0], AsposeReportingHelper.Instance.CellText);
					row.Cells.Add(cells[1], AsposeReportingHelper.Instance.CellText);
				}

				Aspose.Pdf.Table table = new Aspose.Pdf.Table();
				page.Paragraphs.Add(table);
				table.Margin.Top = 5;
				table.ColumnWidths = "300 110 320";
				AsposeTableHelper.SetDefaultCellSettings(table);

				// Add table header
				Aspose.Pdf.Row row1 = table.Rows.Add();
				// The three titles match the three column widths set above.
				List<string> colWidths = new List<string>();
				colWidths.Add("Matches");
				colWidths.Add("Where");
				colWidths.Add("As");

				foreach (string header in colWidths)
				{
					Aspose.Pdf.Cell cell = row1.Cells.Add(header, AsposeReportingHelper.Instance.HeaderText);
					cell.BackgroundColor = AsposeReportingHelper.Instance.BorderColor;
				}

				foreach (EntityGridRow entityRow in entities.Values)
				{
					Aspose.Pdf.Row row = table.Rows.Add();
					// Each entity opens a shaded heading row; two empty cells fill out the three
					// columns.
					Aspose.Pdf.Cell cell = row.Cells.Add(entityRow.Entity.Name, AsposeReportingHelper.Instance.HeaderText);
					cell.BackgroundColor = AsposeReportingHelper.Instance.BorderColor;
					row.Cells.Add(string.Empty);
					row.Cells.Add(string.Empty);

					// Entities with no recorded involvement show only their heading row.
					if (!involvements.ContainsKey(entityRow.Entity.ID)) continue;

					foreach (EntityInvolvement involvement in involvements[entityRow.Entity.ID])
					{
						Aspose.Pdf.Row r1 = table.Rows.Add();
						IDataDrivenModel model = DDMdlCache.Instance.GetModel(involvement.ModelName);
						if (model == null) continue;

						// Case models are labelled with the domain's singular case term, and other
						// models with their own name.
						string type = (model is CMS.Business.DataDriven.Case.IDataDrivenCaseModel) ? CMS.Business.Domain.DomainManager.Instance.CaseSingular : model.ModelName;
						r1.Cells.Add(involvement.DisplayName);
						r1.Cells.Add(type);
						r1.Cells.Add(involvement.Decorator);
					}
				}
				// The report is written to a temporary file, logged and then opened.
				string filePath = FileSystemLayer.GetTempDocumentName("Search Results", ".pdf");
				document.Save(filePath);
				CMSLogger.Logger.Debug(System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name + "." + System.Reflection.MethodBase.GetCurrentMethod().Name + " - Created temp file '" + filePath + "'");
				DocumentOpenHelper.OpenDocument(filePath);
			}
			finally
			{
				Cursor.Current = Cursors.Default;
			}
		}
	}
}

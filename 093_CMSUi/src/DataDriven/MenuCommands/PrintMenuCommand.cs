using CMS.Business.DataDriven;
using CMS.Business.Reports;
using CMS.Ui.DataDriven.Forms;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using System.Collections.Generic;

namespace CMS.Ui.DataDriven.MenuCommands
{
	/// <summary>
	/// Will print the information in the grid.
	/// </summary>
	public class PrintMenuCommand: CMS.Ui.MenuCommands.CMSMenuCommand
	{
		/// <summary>
		/// Initializes a new instance of the PrintMenuCommand class.
		/// </summary>
		/// <param name="gridView">the gridView that should be affected by the operation.</param>
		public PrintMenuCommand(DataDrivenGridView gridView)
			:this(gridView, "Print View", string.Empty)
		{}

		/// <summary>
		/// The report title.
		/// </summary>
		private string reportTitle = string.Empty;

		/// <summary>
		/// The gridView that should be affected by the operation.
		/// </summary>
		private DataDrivenGridView gridView = null;

		/// <summary>
		/// Initializes a new instance of the PrintMenuCommand class.
		/// </summary>
		/// <param name="gridView">the gridView that should be affected by the operation.</param>
		/// <param name="caption">The text to display on the commands.</param>
		/// <param name="reportTitle">The reports title</param>
		public PrintMenuCommand(DataDrivenGridView gridView, string caption, string reportTitle)
		{
			this.Text = caption;
			this.gridView = gridView;
			this.reportTitle = reportTitle;
		}

		/// <summary>
		/// What to do when the command is clicked.
		/// </summary>
		protected override void OnClick(System.EventArgs e)
		{
			base.OnClick (e);
			CMS.Business.Reports.ReportInfo repInfo = new ReportInfo();
			List<string> cols = new List<string>();
			// Only visible columns go into the report, each keeping its VisibleIndex.
			foreach (GridColumn col in this.gridView.View.VisibleColumns)
			{
				CMS.Business.Reports.ReportColumn repCol = new ReportColumn(col.FieldName, col.VisibleIndex);
				repCol.Width = col.Width;
				repCol.Title = col.Caption;

				repInfo.Columns.Add(repCol);
				cols.Add(col.Name);
			}//foreach

			//Add each row.
			List<CMS.Business.Reports.IReportRow> rows = new List<CMS.Business.Reports.IReportRow>();
			List<IDataDrivenInfo> ddInfos = this.gridView.DataDrivenInfos;
			// Rows come from every item in the grid, not just the selected ones.
			for(int ddX = 0; ddX < ddInfos.Count; ddX++)
			{
				IDataDrivenInfo info = ddInfos[ddX];
				// Each row starts with a 1-based "#" cell of width 30; the third item gets 3.
				CMS.Business.Reports.ReportRow row = new ReportRow();
				row.ID = info.ID;

				//Add the index number.
				row.Cells.Add(new ReportCell(string.Empty, string.Empty, "#", ddX + 1, 30));

				// The row is added before its cells are filled. The list holds the same object, so
				// the cells added below still show in the report.
				rows.Add(row);

				//Add the data.
				foreach (CMS.Business.DataDriven.IDataDrivenAttribute att in info.Attributes)
				{
					// The first matching column wins, so each attribute yields at most one cell.
					// Cells follow the item's attribute order, not the column order.
					foreach (CMS.Business.Reports.IReportColumn repColumn in repInfo.Columns)
					{
						// Columns with no attribute never match and are skipped.
						if(string.IsNullOrEmpty(repColumn.Attribute))
						{
							continue;
						}
						else if(EntityUtil.IsAttribute(repColumn.Attribute, att, false))
						{
							row.Cells.Add(new ReportCell(repColumn.Attribute, string.Empty, repColumn.Title, att.Value, repColumn.Width));
							break;
						}
					}//foreach repColumn
				}//foreach att
				
			}//for ddX
			// With no items, nothing is shown and the user gets no message.
			if(rows.Count == 0)
			{
				return;
			}
			// The reportTitle is empty when the one-argument constructor was used.
			CMS.Business.Reports.ReportsUtil.Instance.ReportUiFactory.ShowReport(repInfo, rows, reportTitle);
		}
	}
}

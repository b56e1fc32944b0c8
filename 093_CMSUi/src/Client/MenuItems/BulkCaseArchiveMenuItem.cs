/*
 * Adds a "Bulk … Archive" menu command, using the domain's singular case term, whose visibility is
 * settled once in the constructor. It is shown only when the cached case models share a common
 * attribute model flagged as archived. On click, it gathers the reports whose known models are all
 * case models and lets the user pick one. It runs that report and opens the bulk archive form with
 * the resulting rows. If the report yields no rows, it falls back to a named bulk archiving report
 * or to a default four-column report.
 */
namespace CMS.Ui.Client.MenuItems
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Windows.Forms;

	using CMS.Config;
	using CMS.Ui.Client.TreeView.TreeNodes;
	using CMS.Ui.Forms;
	using CMS.Ui.Forms.Case;
	using CMS.Ui.Images;

	public class BulkCaseArchiveMenuItem : BaseClientMenuCommand
	{
		#region Constants
		#endregion

		#region Variables
		private BaseTreeView treeView = null;
		#endregion

		#region Properties
		#endregion

		#region Construction
		public BulkCaseArchiveMenuItem(BaseTreeView treeView)
		{
			this.treeView = treeView;
			this.Text = string.Format("Bulk {0} Archive", Business.Domain.DomainManager.Instance.CaseSingular);
			this.ImageIndex = CMSImageList.Instance.Case;

			// Only case models count here; with none in the cache the command stays hidden.
			List<CMS.Business.DataDriven.IDataDrivenModel> wbModels = new List<Business.DataDriven.IDataDrivenModel>();
			foreach (CMS.Business.DataDriven.IDataDrivenModel ddModel in CMS.Business.DataDriven.DDMdlCache.Instance.GetModels(true).Values)
			{
				if (ddModel is CMS.Business.DataDriven.Case.IDataDrivenCaseModel)
				{
					wbModels.Add(ddModel);
				}
			}

			#region Test For Case Models

			// No case models indicates user doesn't have permission
			if (wbModels.Count == 0)
			{
				base.Visible = false;
			}
			else
			{
				//see if there is an archived attribute in the common attributes
				List<string> availableModels = new List<string>();
				// Only attribute models common to all case models are checked. One qualifies when
				// its "common.archived.attribute" setting equals "True", ignoring case; a missing
				// value defaults to "False" and so does not qualify.
				foreach (CMS.Business.DataDriven.IDataDrivenAttributeModel ddAttrModel
					in CMS.Business.DataDriven.EntityUtil.CommonAttributeModels(wbModels))
				{
					if (ddAttrModel.Attributes.ContainsKey("common.archived.attribute")
						&& string.Compare(ddAttrModel.Attributes.GetString("common.archived.attribute", bool.FalseString),
						bool.TrueString, true) == 0)
					{
						availableModels.Add(ddAttrModel.Name);
					}
				}

				// Show only when an archived attribute is available
				if (availableModels.Count == 0)
				{
					// Hidden unless at least one common attribute model qualified above.
					base.Visible = false;
				}
				else
				{
					base.Visible = true;
				}
			}

			#endregion
		}
		#endregion
		#region Destruction
		#endregion
		#region Delegates
		#endregion

		#region Events
		#endregion

		#region Event Handlers
		/// <summary>Open the bulk archive form with the rows of a selected case report.</summary>
		/// <param name="e"></param>
		protected override void OnClick(EventArgs e)
		{
			List<CMS.Business.Reports.IReportInfo> reports = this.FindCaseReports();
			CMS.Business.Reports.IReportInfo reportInfo = null;
			// FindCaseReports never returns null, so this branch runs when no report qualifies; a
			// new report named after the singular case term is used instead.
			if (reports == null || reports.Count == 0)
			{
				// This is an unusual case
				reportInfo = CMS.Business.Reports.ReportsUtil.Instance.NewReport(CMS.Business.Domain.DomainManager.Instance.CaseSingular);
			}
			else
			{
				// The picker returns both the dialog result and the chosen report; any result
				// other than OK abandons the command before anything is run.
				KeyValuePair<DialogResult, CMS.Business.Reports.IReportInfo> result = CMS.Business.Reports.ReportsUtil.Instance.SelectReportAndDialogResult(reports);
				if (result.Key != DialogResult.OK) return;
				reportInfo = result.Value;
			}

			List<CMS.Business.Reports.IReportRow> rows = new List<Business.Reports.IReportRow>();
			if (reportInfo != null)
			{
				// If no report was obtained, rows stays an empty list, which leads to the fallback
				// below.
				rows = CMS.Business.Reports.ReportsUtil.Instance.RunReport(reportInfo, false);
			}

			BulkCaseArchiveForm form = new Forms.Case.BulkCaseArchiveForm();
			if (rows == null || rows.Count == 0)
			{
				// This is an unusual case
				reportInfo = reports.FirstOrDefault(a => a.Category.ToLower() == "bulk archiving reports" && a.Name.ToLower() == "bulk archiving");
				if (reportInfo == null)
				{
					// The default report has four columns, indexed 0 to 3: number, name, status
					// and debtor balance. Each column's attribute comes from a configuration key
					// with its own default, and the report is tied to the "GenericCase" model; the
					// form gets no rows in this case.
					CMS.Business.Reports.ReportInfo newReport = new CMS.Business.Reports.ReportInfo();
					newReport.Name = "Bulk Archiving";
					reportInfo = newReport;
					reportInfo.Columns.Add(new Business.Reports.ReportColumn() { Title = Business.Domain.DomainManager.Instance.CaseSingular + " Number", Attribute = CMSConfigurationSettings.GetConfigString("cms.bulk.archive.column.matterref", "Reference"), Index = 0 });
					reportInfo.Columns.Add(new Business.Reports.ReportColumn() { Title = Business.Domain.DomainManager.Instance.CaseSingular + " Name", Attribute = CMSConfigurationSettings.GetConfigString("cms.bulk.archive.column.mattername", "MatterName"), Index = 1 });
					reportInfo.Columns.Add(new Business.Reports.ReportColumn() { Title = Business.Domain.DomainManager.Instance.CaseSingular + " Status", Attribute = CMSConfigurationSettings.GetConfigString("cms.bulk.archive.column.matterstatus", "archive.status.attribute"), Index = 2 });
					reportInfo.Columns.Add(new Business.Reports.ReportColumn() { Title = "Debtor Balance", Attribute = CMSConfigurationSettings.GetConfigString("cms.bulk.archive.column.debtorbalance", "cms.bulk.archive.column.debtorbalance"), Index = 3 });
					reportInfo.ModelIds.Add("GenericCase");
				}
				form.Report = reportInfo;
			}
			else
			{
				form.Report = reportInfo;
				form.SetRows(rows);
			}

			form.MdiParent = Ui.Desktop.DesktopMdiParent.Instance.MdiParent;
			// The new form copies the window state of the active MDI child, or is maximized when
			// there is none.
			form.WindowState = Ui.Desktop.DesktopMdiParent.Instance.MdiParent.ActiveMdiChild != null ? Ui.Desktop.DesktopMdiParent.Instance.MdiParent.ActiveMdiChild.WindowState : System.Windows.Forms.FormWindowState.Maximized;
			form.Show();
		}

		private List<CMS.Business.Reports.IReportInfo> FindCaseReports()
		{
			List<CMS.Business.Reports.IReportInfo> reports = new List<Business.Reports.IReportInfo>();

			foreach (CMS.Business.Reports.IReportInfo report in CMS.Business.Reports.ReportsUtil.Instance.Session.GetAll())
			{
				// A report with no model IDs is excluded. IDs missing from the cache are skipped
				// rather than disqualifying, and any found model that is neither a case nor a
				// generic case model excludes the report. For example, IDs {A, B}, with A a case
				// model and B not cached, give an included report.
				bool result = report.ModelIds.Count != 0;
				foreach (string modelId in report.ModelIds)
				{
					CMS.Business.DataDriven.IDataDrivenModel model
						= CMS.Business.DataDriven.DDMdlCache.Instance.GetModel(modelId);
					if (model == null) { continue; }
					if (!(model is CMS.Business.DataDriven.Case.IDataDrivenCaseModel)
						&& !(model is CMS.Business.DataDriven.IGenericCaseDataDrivenModel))
					{
						result = false;
						break;
					}
				}
				if (result)
				{
					reports.Add(report);
				}
			}

			return reports;
		}
		#endregion
	}
}

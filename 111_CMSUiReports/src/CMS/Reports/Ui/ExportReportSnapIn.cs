/*
 * Adds an Export entry to the reports list that opens ExportReportCriteriaForm and passes the
 * recovered report XML and the chosen date range to the reports session for export. The resulting
 * spreadsheet is downloaded to a timestamped local file and opened.
 */
using System;
using System.Reflection;
using CMS.Business.Doc;
using CMS.Business.Doc.Transfer;
using CMS.Business.Reports;
using CMS.Business.Security.Shared;
using CMS.Business.User;
using CMS.Business.Util;
using CMS.Config;
using CMS.Ui.Forms;
using CMS.Ui.Forms.Doc;
using CMS.Business.Localisation;
using CMS.Ui.Reports;
using CMS.Ui.Reports.Forms;
using CMS.Ui.SnapIn;
using CMS.Ui.Util;
using log4net;

namespace CMS.Reports.Ui
{ 
	public class ExportReportSnapIn : IReportSnapIn
	{
		#region IReportSnapIn Members

		public string Category
		{
			get { return "Export"; }
		}

		public string Title
		{
			get { return "Export"; }
		}

		public int Group
		{
			get { return 1; }
		}

		public int Importance
		{
			get { return 2; }
		}

		public string IconName
		{
			get { return string.Empty; }
		}

		public bool IsSupported(IUserInfo userInfo)
		{
			return true;
		}

		public bool Invoke(IUserInfo userInfo, CMS.Ui.Reports.Forms.ReportPreviewControl previewControl)
		{
			try
			{
				System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

				var dlg = new ExportReportCriteriaForm();
                // Cancelling, or pressing OK without picking a file, ends the action quietly; the
                // finally block still restores the cursor on these early returns.
                if (dlg.ShowDialog() != System.Windows.Forms.DialogResult.OK)
				{
					return true;
				}

				if (String.IsNullOrEmpty(dlg.ReportXML))
				{
					return true;
				}

				IReportsMgmtSession session = SessionResolver.Resolve<IReportsMgmtSession>("ReportsMgmtSessionInterim");
				string xlsFile = FileSystemLayer.GetTempFileName();
				// The path returned here, not xlsFile, is the one handed to the download below.
				string tabularReportServerFile = session.Export(dlg.ReportXML, dlg.Start, dlg.End, xlsFile);

				String tabularReportClientFile = FileSystemLayer.GetTempDocumentName(string.Format("Custom Report {0:dd-MM-yyyy HH:mm}", DateTime.Now), ".xls");
				// The name carries the time only to the minute, so two exports in the same minute
				// share a name; any earlier file with that name is removed before the download
				// writes it.
				FileSystemLayer.DeleteIfExists(tabularReportClientFile);

				var transferClient = new FileTransferClient();
				transferClient.Download(tabularReportClientFile, tabularReportServerFile, null);
				CMSLogger.Logger.Debug(MethodInfo.GetCurrentMethod().ReflectedType.Name + "." + MethodInfo.GetCurrentMethod().Name + " - Created temp file '" + tabularReportClientFile + "'");

				DocumentOpenHelper.OpenDocument(tabularReportClientFile);
			}
			catch (Exception ex)
			{
				// Any failure shows a general warning titled with the current domain and logs the
				// exception; Invoke still returns true afterwards.
				System.Windows.Forms.MessageBox.Show("An errror occurred while generating the report", CMS.Business.Domain.DomainManager.Instance.Domain, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
				CMSLogger.Logger.Error(ex);
			}
			finally
			{
				System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
			}

			return true;
		}
		#endregion
	}
}

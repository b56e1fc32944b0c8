/*
 * A tool-tree entry that opens the reports window through ReportsForm.ShowInstance inside the
 * desktop's MDI parent. Creating it also installs a ReportUiFactory on ReportsUtil.Instance, so
 * that factory is in place as soon as the snap-in exists.
 */
using CMS.Business.Reports;
using CMS.Business.Security.Shared;
using CMS.Business.User;
using CMS.Business.Util;
using CMS.Config;
using CMS.Ui.Desktop;
using CMS.Ui.Forms;
using CMS.Business.Localisation;
using CMS.Ui.Reports.Forms;
using CMS.Ui.SnapIn;
using CMS.Ui.Util;
using log4net;
using System.Windows.Forms;

namespace CMS.Ui.Reports
{
	/// <summary>
	/// class <c>ReportsToolSnapIn</c> defines a Reports tool snap-in and it is registered to the
	/// tool tree.
	/// </summary>
	public class ReportsToolSnapIn : AToolSnapIn
	{
		#region Constructors

		public ReportsToolSnapIn()
		{
			ReportsUtil.Instance.ReportUiFactory = new ReportUiFactory();
		}
		#endregion Constructors

		public override string Title
		{
			get { return Local.Instance.GetText(1100005); }
		}
		
		public override int Group
		{
			get { return 1; }
		}
		
		public override int Importance
		{
			get { return 7; }
		}
		
		public override string IconName
		{
			get { return "Reports"; }
		}
		
		public override bool IsSupported(IUserInfo userInfo)
		{
			// Checks the logged-on user rather than the userInfo argument: READ permission on
			// Reports is required, and the cms.reports.view setting, true when absent, must also
			// allow it.
			return (RoleController.Instance.HasPermission("Reports", new string[] { "READ" }, Authentication.Instance.LoggedOnUser.ID) && CMSConfigurationSettings.GetConfigBoolean("cms.reports.view", true));
		}
		
		public override bool Invoke(IUserInfo userInfo, Form mdiParent)
		{
			try
			{
				Cursor.Current = Cursors.WaitCursor;
				// Uses the desktop MDI parent, not the mdiParent argument.
				ReportsForm.ShowInstance(DesktopMdiParent.Instance.MdiParent);
			}
			finally
			{
				Cursor.Current = Cursors.Default;
			}
			return true;
		}
	}
}

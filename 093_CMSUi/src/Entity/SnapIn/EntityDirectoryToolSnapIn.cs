/*
 * Adds a "Directory" tool entry that opens the shared entity search form as a maximized child of
 * the desktop's MDI parent window. Whether the entry is offered depends only on a configuration
 * flag.
 */
using System.Windows.Forms;

using CMS.Ui.Desktop;
using CMS.Ui.Forms.Entity;
using CMS.Ui.SnapIn;

using CMS.Business.DataDriven;
using CMS.Business.User;

namespace CMS.Ui.Entity.SnapIn
{
	public class EntityDirectoryToolSnapIn : AToolSnapIn
	{
		#region Constructors
		public EntityDirectoryToolSnapIn()
		{
		}
		#endregion

		#region AToolSnapIn members
		public override string Title => TITLE;
		public override int Group => 1;
		public override int Importance => 6;
		public override string IconName => "Entity";

		public override bool IsSupported(IUserInfo userInfo)
		{
			// The user is not consulted. The "cms.directory.display" setting alone decides, with
			// true passed as the fallback argument.
			return Config.CMSConfigurationSettings.GetConfigBoolean("cms.directory.display", true);
		}
		public override bool Invoke(IUserInfo userInfo, Form mdiParent)
		{
			try
			{
				Cursor.Current = Cursors.WaitCursor;

				// The form comes from a shared Instance, so repeated invocations reuse one window.
				// Its options are reset on every call, before any early return.
				EntitySearchForm oForm = EntitySearchForm.Instance;
				oForm.IsMultiSelect = true;
				// The conflict and prospect options appear only when the data-driven model cache
				// holds a model of that name.
				oForm.ShowConflict = DDMdlCache.Instance.GetModel("ConflictCheck") != null;
				oForm.ShowProspect = DDMdlCache.Instance.GetModel("Prospect") != null;
				// If the search form is already the active child, it is left as it is and the call
				// still reports success.
				if(DesktopMdiParent.Instance.MdiParent.ActiveMdiChild == oForm)
					return true;

				FormWindowState eFirstFormState = FormWindowState.Minimized;
				FormWindowState eLastFormState = FormWindowState.Maximized;
				if(DesktopMdiParent.Instance.MdiParent.ActiveMdiChild != null)
					eFirstFormState = eLastFormState = DesktopMdiParent.Instance.MdiParent.ActiveMdiChild.WindowState;
				oForm.MdiParent = DesktopMdiParent.Instance.MdiParent;
				oForm.WindowState = FormWindowState.Maximized;
				oForm.Show();
				oForm.BringToFront();
				return true;
			}
			finally
			{
				Cursor.Current = Cursors.Default;
			}
		}
		#endregion

		#region Fields
		private static string TITLE = "Directory";
		#endregion
	}
}

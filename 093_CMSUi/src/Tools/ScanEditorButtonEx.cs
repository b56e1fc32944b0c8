/*
 * Tool snap-in that opens the scan centre viewer for users with READ permission on Scans, unless
 * cms.scans.display is turned off (default true).
 */
namespace CMS.Ui.Tools
{
	using System.Windows.Forms;
	using CMS.Business.Security.Shared;
	using CMS.Config;
	using CMS.Ui.Scanning;
	using CMS.Ui.SnapIn;
	using CMS.Ui.Util;
	using CMS.Util;

	public class ScanEditorButtonEx : AToolSnapIn
	{
		#region constructor
		public ScanEditorButtonEx()
		{			
		}
		#endregion

		#region IToolSnapIn implementation
	
		public override string Title => "Scans";

		public override int Group => 1;

		public override int Importance => 5;

		public override string IconName => "Scans";
		
		public override bool IsSupported(CMS.Business.User.IUserInfo userInfo)
		{
			return (RoleController.Instance.HasPermission("Scans",new[] {"READ"},Authentication.Instance.LoggedOnUser.ID) && 
						CMSConfigurationSettings.GetConfigBoolean("cms.scans.display",true));
		}

		/// <summary>
		/// Always returns true; neither userInfo nor mdiParent is used.
		/// </summary>
		public override bool Invoke(CMS.Business.User.IUserInfo userInfo, Form mdiParent)
		{
			Cursor.Current = Cursors.WaitCursor;

			ScanCentreViewerEx.ShowInstance();

			Cursor.Current = Cursors.Default;

			return true;
		}
		#endregion		
	}
}

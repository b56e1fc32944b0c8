/*
 * Tool snap-in that opens the diary form. Its title is looked up by numeric id in the localisation
 * table, and it is offered whenever cms.diary.display is not turned off, with no permission check.
 */
namespace CMS.Ui.Tools
{
	using System.Windows.Forms;
	using CMS.Business.Security.Shared;
	using CMS.Config;
	using CMS.Ui.Diary.Beta;
	using CMS.Business.Localisation;
	using CMS.Ui.SnapIn;
	using CMS.Ui.Util;
	using CMS.Util;

	public class DiaryButton : AToolSnapIn
	{		
		#region constructor
		public DiaryButton()
		{			
		}
		#endregion

		#region IToolSnapIn implementation
	
		public override string Title => Local.Instance.GetText(200148);


		public override int Group => 1;

		public override int Importance => 2;

		public override string IconName => "Diary";

		public override bool IsSupported(CMS.Business.User.IUserInfo userInfo)
		{
			return CMSConfigurationSettings.GetConfigBoolean("cms.diary.display",true);
		}

		public override bool Invoke(CMS.Business.User.IUserInfo userInfo, Form mdiParent)
		{
			Cursor.Current = Cursors.WaitCursor;

			DiaryForm.ShowInstance();

			Cursor.Current = Cursors.Default;

			// Always reports success; neither argument is used.
			return true;
		}
		#endregion
	}
}

/*
 * Tool snap-in that opens the dictation viewer for users with READ permission on Dictation, unless
 * cms.dictation.display is off. Users in the Dictator role first see the dictation import dialog.
 */
namespace CMS.Ui.Tools
{
	using System.Windows.Forms;
	using CMS.Business.Security.Shared;
	using CMS.Config;
	using CMS.Ui.Desktop;
	using CMS.Ui.Dictation;
	using CMS.Ui.SnapIn;
	using CMS.Ui.Util;
	using CMS.Util;

	public class DictationButton : AToolSnapIn {
    #region constructor
    public DictationButton() {}
    #endregion

    #region IToolSnapIn implementation

    public override string Title => "Dictation";

    public override int Group => 1;

    public override int Importance => 3;

    public override string IconName => "Dictation";

    public override bool IsSupported(CMS.Business.User.IUserInfo userInfo) {
      return (RoleController.Instance.HasPermission("Dictation", new[] { "READ" }, Authentication.Instance.LoggedOnUser.ID) && CMSConfigurationSettings.GetConfigBoolean("cms.dictation.display", true));
    }

    public override bool Invoke(CMS.Business.User.IUserInfo userInfo, Form mdiParent) {
      if (Authentication.Instance.LoggedOnUser.HasRole("Dictator")) {
        // The import dialog is shown modally, so the viewer opens only after it closes.
        AssignDictations();
      }

      Cursor.Current = Cursors.WaitCursor;

      DictationViewer.ShowInstance();

      Cursor.Current = Cursors.Default;

      return true;
    }

    /// <summary>
    /// The cancel button is relabelled so that closing the dialog by it reads as going on to the
    /// viewer. If InitializeData returns false, the dialog is not shown at all.
    /// </summary>
    private void AssignDictations() {
      var diag = new DictationImportForm();
      ((Button)diag.CancelButton).Text = "Continue...";

      if (!diag.InitializeData()) {
        return;
      }

      diag.StartPosition = FormStartPosition.CenterParent;
      diag.ShowDialog(DesktopMdiParent.Instance.MdiParent);
    }
    #endregion
  }
}

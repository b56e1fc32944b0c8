/*
 * A toolbar snap-in that opens the forms designer. It is offered only to users that RoleController
 * grants the CREATE and UPDATE actions on "Forms Designer". Invoke reuses a DataDrivenDesignerForm
 * already open under the desktop MDI parent, or else creates one with its side bar shown. It then
 * attaches the form to that parent, maximises and shows it, and loads its preferences and copy
 * fields on every call. Title, Group, Importance and IconName are fixed values read by the
 * toolbar.
 */
using CMS.Ui.Forms.DataDriven.Forms;
using CMS.Ui.Desktop;
using CMS.Ui.SnapIn;
using System.Windows.Forms;
using CMS.Business.User;
using CMS.Business.Security.Shared;
using CMS.Business.Util;


namespace CMS.Ui.Forms.ToolBarButtons
{
  public class FormDesignerToolSnapIn : AToolSnapIn
  {
    public override string Title
    {
      get
      {
        return "Forms Designer";
      }
    }

    public override int Group
    {
      get
      {
        return 1;
      }
    }

    public override int Importance
    {
      get
      {
        return 9;
      }
    }

    public override string IconName
    {
      get
      {
        return "FormsEdit";
      }
    }

    public override bool IsSupported( IUserInfo userInfo )
    {
      return RoleController.Instance.HasPermission( "Forms Designer", new string[] { "CREATE", "UPDATE" }, userInfo.ID );
    }

    public override bool Invoke( IUserInfo userInfo, Form mdiParent )
    {
      Cursor.Current = Cursors.WaitCursor;

      DataDrivenDesignerForm ddf = null;
      // The whole child list is scanned without stopping, so if several designer forms are open,
      // the last one in MdiChildren is reused.
      foreach ( Form frmChild in DesktopMdiParent.Instance.MdiParent.MdiChildren )
      {
        if ( frmChild is DataDrivenDesignerForm )
        {
          ddf = frmChild as DataDrivenDesignerForm;
        }
      }

      // ShowSideBar is set only on a newly created form, so a reused form keeps its current side
      // bar setting.
      if ( ddf == null )
      {
        ddf = new DataDrivenDesignerForm();
        ddf.ShowSideBar = true;
      }

      FormWindowState oldChildState = FormWindowState.Minimized,
      oldState = FormWindowState.Maximized;

      if ( DesktopMdiParent.Instance.MdiParent.ActiveMdiChild != null )
      {
        oldState = oldChildState = DesktopMdiParent.Instance.MdiParent.ActiveMdiChild.WindowState;
      }

      // The parent is always DesktopMdiParent's form, not the mdiParent argument.
      ddf.MdiParent = DesktopMdiParent.Instance.MdiParent;
      ddf.WindowState = FormWindowState.Maximized;
      ddf.Show();
      // Preferences and copy fields are loaded after Show, and again each time an existing form is
      // reused.
      ddf.LoadPreferences();
      ddf.LoadCopyFields();
      ddf.BringToFront();
      Cursor.Current = Cursors.Default;

      return true;
    }
  }
}

/*
 * Registers the document libraries tool with the snap-in framework, supplying its localised title,
 * group, importance and icon name. The tool is offered only when the logged-on user has READ on
 * the Library feature and the libraries display setting is on; the setting defaults to true.
 * Invoking it shows the library form under the given MDI parent, with a wait cursor while the form
 * is opened.
 */
using System.Windows.Forms;
using CMS.Business.User;
using CMS.Ui.Util;
using CMS.Business.Security.Shared;
using CMS.Config;
using CMS.Ui.SnapIn;
using CMS.Ui.Archive.Forms;
using CMS.Business.Localisation;
using CMS.Business.Doc;

namespace CMS.Ui.Archive.SnapIn
{
    public class DocumentLibraryToolSnapIn : AToolSnapIn
    {
        public DocumentLibraryToolSnapIn()
        {
        }

        public override string Title
        {
            get { return Local.Instance.GetText(3240001); }
        }

        public override int Group
        {
            get { return 1; }
        }

        public override int Importance
        {
            get { return 6; }
        }
        
        public override string IconName
        {
            get { return "Libraries"; }
        }

        public override bool IsSupported(IUserInfo userInfo)
        {
            // The permission is checked for the logged-on user's ID, not for the userInfo
            // argument.
            if (!RoleController.Instance.HasPermission("Library", new string[] { "READ" }, Authentication.Instance.LoggedOnUser.ID))
            {
                return false;
            }

            // An absent setting counts as true, so the tool shows unless it is turned off.
            return CMSConfigurationSettings.GetConfigBoolean("cms.libraries.display", true);
        }

        public override bool Invoke(IUserInfo userInfo, Form mdiParent)
        {
            Cursor.Current = Cursors.WaitCursor;
            DocumentLibraryForm.ShowInstance(mdiParent);
            Cursor.Current = Cursors.Default;
            return true;
        }
    }
}

/*
 * Shows a modal error box, titled with the current domain, telling the user they lack permission.
 */
using CMS.Business.Domain;
using System.Windows.Forms;

namespace CMS.Security.Ui.Forms {
  public static class MessageHelper {
    public static void ShowNoAccessBox () {
      MessageBox.Show("You do not have permission to preform this action.", DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Error);
    }

  }


}

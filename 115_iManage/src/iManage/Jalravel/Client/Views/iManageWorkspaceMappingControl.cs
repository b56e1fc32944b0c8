/*
 * Shows and edits the iManage workspace mapping for one object, identified by an integer id. A
 * small controller resolves the iManage service from the session and passes every read and write
 * to it. The single button either applies the typed text or clears the stored mapping, depending
 * on what the service reports.
 */
using iManage.Jalravel.Interface;

using System;
using System.Windows.Forms;

namespace iManage.Jalravel.Client.Views
{
    /// <summary>
    /// Displays workspace details.
    /// </summary>
    public partial class iManageWorkspaceMappingControl : UserControl
    {
        private iManageWorkspaceMappingController controller;
        public iManageWorkspaceMappingControl(int ddObjectId)
        {
            InitializeComponent();
            controller = new iManageWorkspaceMappingController(ddObjectId);
            iManageIdEdit.Text = controller.GetiManageMap();
            applyClearButton.Text = string.IsNullOrEmpty(iManageIdEdit.Text) ? "Apply" : "Clear";
            // The button and the text box are enabled only when the role check for the logged-on
            // user succeeds.
            applyClearButton.Enabled = iManageIdEdit.Enabled = CMS.Business.Security.Shared.RoleController.Instance.HasPermission("Manually set or clear iManage Workspaces", new[] { "UPDATE", "READ", "UPDATE", "DELETE" }, CMS.Ui.Util.Authentication.Instance.LoggedOnUser.ID);
        }

        private void applyClearButton_Click(object sender, EventArgs e)
        {
            // Branches on the stored mapping, read again from the service, not on the text box or
            // the button label.
            if (controller.ObjectIsMapped())
            {
                controller.ClearMapping();
                iManageIdEdit.Text = string.Empty;
                applyClearButton.Text = "Apply";
            }
            else
            {
                controller.ApplyMapping(iManageIdEdit.Text.Trim());
                // Reloads the box from the service so it shows the value that was actually stored.
                iManageIdEdit.Text = controller.GetiManageMap();
                applyClearButton.Text = "Clear";
            }
        }
    }

    internal class iManageWorkspaceMappingController
    {
        private IiManageInterface iManageService = CMS.Business.Util.SessionResolver.Resolve<IiManageInterface>("iManageMgmtSession");
        private int objectId;
        public iManageWorkspaceMappingController(int objectId)
        {
            this.objectId = objectId;
        }

        internal string GetiManageMap()
        {
           return iManageService.LoadiManageWorkspaceMapping(objectId);
        }

        internal bool ObjectIsMapped()
        {
            return !string.IsNullOrEmpty(GetiManageMap());
        }

        internal void ClearMapping()
        {
            // Clearing saves an empty string, which ObjectIsMapped then treats as unmapped.
            ApplyMapping(string.Empty);
        }

        internal void ApplyMapping(string text)
        {
            iManageService.SaveiManageWorkspaceMapping(objectId, text);
        }
    }
}

using System;
using System.Windows.Forms;

using CMS.Ui.MenuCommands;
using CMS.Ui.Case.MenuCommands;

using CMS.Business.Util;
using CMS.Ui.Images;
using CMS.Business.Security.Shared;
using CMS.Business;
using CMS.Business.Configuration;

namespace CMS.Ui.Client.MenuItems
{
    /// <summary>
    /// Provides a mechanism for a user to raise a new client wizard.
    /// </summary>
    public class CreateClientMenuItem : CaseMenuCommand
    {
        /// <summary>
        /// Whether the client should be added to the user's 'My Clients' by default; defaults to false.
        /// </summary>
        public bool AddToMyClients
        {
            get
            {
                return this.addToMyClients;
            }
            set
            {
                this.addToMyClients = value;
            }
        }

        /// <summary>
        /// The current addToMyClients value.
        /// </summary>
        protected bool addToMyClients = false;

        /// <summary>
        /// Default constructor.
        /// </summary>
        public CreateClientMenuItem()
        {
            Text = string.Format("Create {0}...", CMS.Business.Localisation.Local.Instance.GetText(200074));

            IRemoteConfiguration remoteConfig = SessionResolver.Resolve(typeof(IRemoteConfiguration), ConfigurationMgmtSessionName.NAME) as IRemoteConfiguration;
            bool canCreate = remoteConfig.GetConfigBoolean("cms.allow.client.create", true);

            // Enabled only when the remote setting "cms.allow.client.create" (default true) allows
            // it and the user holds the CREATE permission on Clients; both are read once at
            // construction.
            Enabled = canCreate && RoleController.Instance.HasPermission("Clients", new string[] { "CREATE" }, CMS.Ui.Util.Authentication.Instance.LoggedOnUser.ID);
            ImageIndex = CMSImageList.Instance.CreateClient;
        }

        /// <summary>
        /// The on click event. Raises the client wizard.
        /// </summary>
        /// <param name="sender">The event source</param>
        /// <param name="e">The event data</param>
        public override void Execute(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;

            // If the check fails the method returns before the try, so the cursor is not reset
            // here.
            if (!iManageAllowed())
            {
                return;
            }

            try
            {
                ClientUiController.PreformCreate();
            }
            catch (Exception ex)
            {
                CMS.Business.Util.CMSLogger.Logger.Error(ex);
                System.Windows.Forms.MessageBox.Show("An unexpected problem occurred while attempting to create the new Client. Please try again and if the problem persists contact a member of technical support.", CMS.Business.Domain.DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }        
    }
}

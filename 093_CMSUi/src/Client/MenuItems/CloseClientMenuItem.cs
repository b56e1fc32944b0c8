/*
 * Provides the client menu commands that archive and reactivate a client by setting its Closed
 * flag and saving it through _StandardClientUpdateAction. Archiving is refused while the client's
 * case count is non-zero or any of its documents has an owner. Both commands ask for confirmation
 * before changing anything. A successful archive raises a CLIENT UPDATE notification. A successful
 * reactivation instead offers a dialog for adding the client to chosen users' client lists, and
 * each new link raises a MYCLIENT CREATE notification. Both commands are enabled only with UPDATE
 * permission on Clients.
 */
using System;
using System.Windows.Forms;
using CMS.Business.Client;
using CMS.Business.DataDriven;
using CMS.Business.Domain;
using CMS.Business.Notification;
using CMS.Business.Util;
using CMS.Ui.Images;
using CMS.Business.Localisation;
using CMS.Ui.Notification;
using CMS.Ui.Status;
using CMS.Ui.Util;
using CMS.Business.Security.Shared;

namespace CMS.Ui.Client.MenuItems
{
    public class CloseClientMenuItem : BaseClientMenuCommand
	{
		public CloseClientMenuItem(IClientInfoDescriptor clientInfoDes) : base(clientInfoDes)
		{
			this.Text = Local.Instance.GetText(LocalTextID.Client_Close);
			this.Enabled = RoleController.Instance.HasPermission("Clients", new string[] {"UPDATE"}, Authentication.Instance.LoggedOnUser.ID);
            this.ImageIndex = CMSImageList.Instance.ArchiveClient;
                // Visibility is read from the cms.archive.enabled configuration setting,
                // independently of the permission-based Enabled state.
                this.Visible = CMS.Config.CMSConfigurationSettings.GetConfigBoolean("cms.archive.enabled", true);
        }

        /// <summary>
        /// Gets the number of <see cref="CMS.Business.Doc.IDocumentInfo"/> objects
        /// belonging to the <see cref="IClientInfo"/> and are Checked Out.
        /// </summary>
        private int CheckedOutDocumentCount
        {
            get
            {
                // Each read queries the client's documents afresh and counts those whose Owner
                // differs from DocumentHelper.NO_OWNER_ID. For example, owners 5, NO_OWNER_ID and
                // 9 give 2. The ArrayList serves only to count.
                var docs = BusinessAdapter.Instance.Document.GetDocuments(this.clientInfoDes);
                var list = new System.Collections.ArrayList();
                foreach (var d in docs)
                {
                    if (d.Owner != Business.Doc.DocumentHelper.NO_OWNER_ID)
                    {
                        list.Add(d);
                    }
                }
                return list.Count;
            }
        }


        protected override void OnClick(EventArgs e)
        {
            // Any non-zero case count blocks archiving with an informational message showing the
            // count and the domain's singular case term. Nothing is changed.
            var openCases = BusinessAdapter.Instance.Case.GetCaseCount(this.clientInfoDes.ID);

            if (openCases != 0)
            {
                MessageBox.Show("The client " + this.clientInfoDes.Name + " cannot be archived due to the existence of " +
                                openCases.ToString() + " open " + DomainManager.Instance.CaseSingular + "(s).", DomainManager.Instance.Domain +
                                " - Client - Archive", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            //Check if the user owns all the documents.
            int checkOutCount = this.CheckedOutDocumentCount;
            // With 2 owned documents, the localised checked-out warning is shown with "2" inserted
            // and the click ends. The cursor is set back to default before returning.
            if (checkOutCount > 0)
            {
                MessageBox.Show(Local.Instance.GetText(LocalTextID.Message_ArchiveWithCheckedOutDocs, checkOutCount.ToString()), DomainManager.Instance.Domain,
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                Cursor.Current = Cursors.Default;
                return;
            }

            var message = $"Are you sure you want to archive the {Local.Instance.GetText(LocalTextID.Client)} " + this.clientInfoDes.Name + "?";
            var caption = DomainManager.Instance.Domain + $" - {Local.Instance.GetText(LocalTextID.Client)} - Archive";

            // Answering No leaves both the stored client and the descriptor untouched.
            if (MessageBox.Show(message, caption, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
            {
                return;
            }

            // The client is reloaded by id. Both the loaded record and this menu's descriptor are
            // marked Closed before the update action runs.
            var client = BusinessAdapter.Instance.Client.GetClientByID(this.clientInfoDes.ID);
            client.Closed = true;
            this.clientInfoDes.Closed = true;

            var action = new _StandardClientUpdateAction(client);
            // A failed update shows a warning and raises no notification. Success raises CLIENT
            // UPDATE carrying the descriptor.
            if (!action.Run())
            {
                var error = $"Failed to archive the {Local.Instance.GetText(LocalTextID.Client)}";
                var errorCaption = DomainManager.Instance.Domain + $" - {Local.Instance.GetText(LocalTextID.Client)} - Archive";
                MessageBox.Show(error, errorCaption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            else
            {
                EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(NotificationClass.CLIENT, NotificationType.UPDATE, this.clientInfoDes));
            }
        }
	}

    /// <summary>
    /// Reverses archiving by clearing Closed on the stored client and on the descriptor, then
    /// offering to add the client to users' lists. No image is set for this item.
    /// </summary>
    public class ReopenClientMenuItem : BaseClientMenuCommand
    {
        public ReopenClientMenuItem(IClientInfoDescriptor clientInfoDes) : base(clientInfoDes)
        {
            this.Text = $"Reactivate {Local.Instance.GetText(LocalTextID.Client)}...";
            this.Enabled = RoleController.Instance.HasPermission("Clients", new string[] { "UPDATE" }, Authentication.Instance.LoggedOnUser.ID);
        }


        protected override void OnClick(EventArgs e)
        {
            var message = $"Are you sure you want to reactivate the {Local.Instance.GetText(LocalTextID.Client)} " + this.clientInfoDes.Name + "?";
            var caption = DomainManager.Instance.Domain + $" - {Local.Instance.GetText(LocalTextID.Client)} - Reactivate";

            if (MessageBox.Show(message, caption, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
            {
                return;
            }
            // Loading, updating and the follow-up add-to-list dialog all sit inside this try. An
            // exception from any of them is logged and shown with the same message as a failed
            // update.
            try
            {
                var client = BusinessAdapter.Instance.Client.GetClientByID(this.clientInfoDes.ID);
                client.Closed = false;
                this.clientInfoDes.Closed = false;

                var action = new _StandardClientUpdateAction(client);
                if (!action.Run())
                {
                    var error = $"Failed to reactivate the {Local.Instance.GetText(LocalTextID.Client)}";
                    var errorCaption = DomainManager.Instance.Domain + $" - {Local.Instance.GetText(LocalTextID.Client)} - Reactivate";
                    MessageBox.Show(error, errorCaption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                else
                {
                    // Only a successful update leads to the add-to-list dialog. No CLIENT
                    // notification is raised on this path.
                    this.AddToMyClients(client);
                }
            }

            catch (Exception exception)
            {
                CMSLogger.Logger.Error(exception);

                var error = $"Failed to reactivate the {Local.Instance.GetText(LocalTextID.Client)}";
                var errorCaption = DomainManager.Instance.Domain + $" - {Local.Instance.GetText(LocalTextID.Client)} - Reactivate";
                MessageBox.Show(error, errorCaption, MessageBoxButtons.OK, MessageBoxIcon.Warning);

            }
        }

        /// <summary>
        /// Add the client to someone elses list - this is similar to that on the 
        /// Clients non UserClient control.
        /// </summary>
        /// <param name="clientInfo"></param>
        protected void AddToMyClients(IClientInfo clientInfo)
        {
            // Cancelling the dialog returns without changes. Otherwise each selected user is
            // handled separately.
            var dlg = new CMS.Ui.Util.ClientComboDialog();
            dlg.AcceptText = "&Finish";
            dlg.Title = $" - Add to My {Local.Instance.GetText(LocalTextID.Clients)}";

            if (dlg.ShowDialog() == DialogResult.Cancel)
            {
                return;
            }
            // For each user, the status bar names the client and that user. An existing
            // user-client relation is skipped silently. A failed Create shows a warning and moves
            // on, and a successful one raises MYCLIENT CREATE with the new relation. With three
            // users, one already linked, at most two relations are created.
            foreach (CMS.Business.User.IUserInfo userInfo in dlg.SelectedUsers)
            {
                CMSStatus.Instance.Text = "Adding " + clientInfo.Name + $" to My {Local.Instance.GetText(LocalTextID.Client)}s for " + userInfo.FriendlyName + "...";

                var info = new Business.Relations.UserClientRelationInfo(userInfo.ID, clientInfo.ID);
                if (BusinessAdapter.Instance.UserClient.Contains(info))
                {
                    //no need to report this anymore
                    continue;
                }
                else if (!BusinessAdapter.Instance.UserClient.Create(ref info, Authentication.Instance.LoggedOnUser))
                {
                    MessageBox.Show("Failed to add " + clientInfo.Name + $" to your My {Local.Instance.GetText(LocalTextID.Clients)}", $"CMS - Add to My {Local.Instance.GetText(LocalTextID.Client)}s - Error",
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    continue;
                }
                else
                {
                    EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(NotificationClass.MYCLIENT, NotificationType.CREATE, info));
                }
            }
        }

    }
}

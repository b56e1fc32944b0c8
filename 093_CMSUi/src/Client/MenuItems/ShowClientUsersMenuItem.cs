/*
 * Menu command that lists the users who have a client among their favourites. On click it reads
 * every user-client relation for the client's ID and resolves each relation's UserID to a user. If
 * there are no users it shows a message. Otherwise it hands the client name and user list to a
 * maximized child form of the desktop MDI parent.
 */
using System;
using System.Collections;
using System.Windows.Forms;

using CMS.Ui.MenuCommands;

using CMS.Business.Util;
using CMS.Business.DataDriven;
using CMS.Business.Relations;
using CMS.Ui.Client.Util;
using CMS.Ui.Util;
using CMS.Ui.Images;

namespace CMS.Ui.Client.MenuItems
{
    /// <summary>
    /// Shows the users who have the given client in their favourites.
    /// </summary>
    public class ShowClientUsersMenuItem : BaseClientMenuCommand
    {
        /// <summary>
        /// Constructor for the given client.
        /// </summary>
        /// <param name="clientInfoDes"></param>
        public ShowClientUsersMenuItem(IClientInfoDescriptor clientInfoDes) : base(clientInfoDes)
        {
            this.Text = CMS.Business.Localisation.Local.Instance.GetText(200083);
            this.ImageIndex = CMSImageList.Instance.User;
        }

        /// <summary>
        /// Lists the client's users in a form, or reports that there are none.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnClick(EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;

            // Collects every relation for the client ID into a list; the loop below casts each
            // entry to UserClientRelationInfo.
            ArrayList userClients = IteratorUtil.GetAllAndRelease( BusinessAdapter.Instance.UserClient.GetAllForClient(((IInfo)clientInfoDes).ID));
            // Sized to the relation count, since each relation adds exactly one user.
            ArrayList users = new ArrayList( userClients.Count );
            foreach (UserClientRelationInfo info in userClients)
            {
                users.Add( BusinessAdapter.Instance.User.GetUserByID( info.UserID) );
            }
            
            // One user is added per relation, so this is zero only when the client has no
            // relations at all.
            if (users.Count == 0)
            {
                MessageBox.Show(String.Format("'{0}' is currently not in anyone's Favorite view.", ((IDDInfoDescriptor) this.clientInfoDes).Name), CMS.Business.Domain.DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
            {
                ClientFeeEarnerForm feeEarnerForm = new ClientFeeEarnerForm();
                feeEarnerForm.ClientName = ((IDDInfoDescriptor)this.clientInfoDes).Name;
                feeEarnerForm.Users = users;
                // Setting MdiParent opens the form as a child window of the desktop's MDI parent,
                // and Maximized makes it fill that parent's client area.
                feeEarnerForm.MdiParent = CMS.Ui.Desktop.DesktopMdiParent.Instance.MdiParent ;
                feeEarnerForm.WindowState = FormWindowState.Maximized;
                feeEarnerForm.Show();
                
                Cursor.Current = Cursors.Default;
            }
        }
    }
}

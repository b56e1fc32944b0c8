/*
 * Removes one client from the "My" client list of one or more users. An administrator picks the
 * users in a ClientComboDialog; anyone else acts on their own list only.
 * RemoveClientFromMyClientsForUser asks each user to confirm, checks that the user-client relation
 * exists, deletes it and raises a local MYCLIENT DELETE notification when the delete succeeds. The
 * status bar is set to "Ready." however the click ends.
 */
using System;
using System.Linq;
using System.Windows.Forms;

//Application
using CMS.Business.Localisation;
using CMS.Ui.MenuCommands;
using CMS.Ui.Status;
using CMS.Ui.Images;
using CMS.Ui.Util;
using CMS.Ui.Notification;

using CMS.Business.Util;
using CMS.Business.DataDriven;
using CMS.Business.User;
using CMS.Business.Relations;
using CMS.Business.Notification;
using CMS.Business.Domain;

namespace CMS.Ui.Client.MenuItems
{
    public class RemoveFromMyClientsMenuItem : BaseClientMenuCommand
    {
        public RemoveFromMyClientsMenuItem(IClientInfoDescriptor clientInfoDes)
            : base(clientInfoDes)
        {
            Text = Local.Instance.GetText( 200086 );                                                        
            ImageIndex = CMSImageList.Instance.MyClient;
        }

        protected override void OnClick(EventArgs e)
        {
            try
            {
                //select user for administrator
                if (Authentication.Instance.LoggedOnUser.HasRole("Administrator"))
                {
                    // The dialog collects the users to act on; its title is built from the
                    // client's name and localised text.
                    ClientComboDialog clientDialog = new ClientComboDialog();
                    clientDialog.AcceptText = "&Finish";
                    clientDialog.Title = clientInfoDes.Name + " - Remove from My " + Local.Instance.GetText( 200215 );      
                  
                    // Cancelling the dialog removes nothing for anyone.
                    if (clientDialog.ShowDialog() == DialogResult.Cancel)
                    {
                        return;
                    }

                    // Each selected user gets a separate confirmation, so declining one skips only
                    // that user and the loop goes on.
                    foreach (IUserInfo userInfo in clientDialog.SelectedUsers)
                    {
                        RemoveClientFromMyClientsForUser(userInfo);
                    }
                }
                else
                {
                    IUserInfo userInfo = Authentication.Instance.LoggedOnUser;
                    RemoveClientFromMyClientsForUser(userInfo);
                }
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
            }
            finally
            {
                CMSStatus.Instance.Text = "Ready.";
            }
        }

        private void RemoveClientFromMyClientsForUser(IUserInfo userInfo)
        {
            // Answering No leaves this user's relation in place and returns before the status text
            // changes.
            if (MessageBox.Show( "Are you sure you want to remove the " + Local.Instance.GetText( 200074 ) + " "+ clientInfoDes.Name + " from "+ userInfo.FriendlyName +"'s " + Local.Instance.GetText( 200074 ) + "s?", DomainManager.Instance.Domain + " - Remove from My " + Local.Instance.GetText( 200215 ), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
            {
                return;
            }
            
            CMSStatus.Instance.Text = "Removing " + clientInfoDes.Name + " from My " + Local.Instance.GetText( 200215 ) + "...";

            // The relation is identified by the user ID paired with the client ID.
            UserClientRelationInfo userClientToRemove = new UserClientRelationInfo(userInfo.ID, clientInfoDes.ID);
            // If the user has no such relation, nothing is deleted and no message is shown; the
            // status text set above stays until the finally block resets it.
            if (!BusinessAdapter.Instance.UserClient.Contains(userClientToRemove))
            {
                return;
            }

            // The logged-on user is passed as the one doing the delete, even when acting for
            // another user.
            if (!BusinessAdapter.Instance.UserClient.Delete(userClientToRemove, Authentication.Instance.LoggedOnUser))
            {
                // A failed delete gets a warning box and raises no notification.
                MessageBox.Show( "Failed to remove the " + Local.Instance.GetText( 200074 ) + " " + clientInfoDes.Name + " from My " + Local.Instance.GetText( 200074 ) + "s.", DomainManager.Instance.Domain + " - Remove from My " + Local.Instance.GetText( 200074 )  + "s - Error", MessageBoxButtons.OK, MessageBoxIcon.Warning); 
            }
            else
            {
                // The delete is announced as a local MYCLIENT DELETE event carrying the removed
                // relation.
                EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(NotificationClass.MYCLIENT, NotificationType.DELETE, userClientToRemove));
            }
        }
    }
}

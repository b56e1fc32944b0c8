/*
 * Implements the client Delete menu command, enabled by the Clients DELETE permission. A click
 * runs a chain of checks and stops at the first that fails: the case list could not be loaded, the
 * client has any cases, a reachable workflow session reports running workflows from the client's
 * model, or the user does not own all of its documents. A confirmation follows, defaulting to No.
 * The command then closes the client's open document explorer and data-driven forms and notifies
 * each parent holding the client as an associate. Finally it deletes the client and raises CLIENT
 * DELETE.
 */
using System;
using System.Windows.Forms;
using CMS.Business.Case;
using CMS.Business.Client;
using CMS.Business.DataDriven;
using CMS.Business.Domain;
using CMS.Business.Security.Shared;
using CMS.Business.Util;
using CMS.Ui.Archive.Beta;
using CMS.Ui.DataDriven.Forms;
using CMS.Business.Localisation;
using CMS.Ui.Util;
using CMS.Business.Notification;
using CMS.Ui.Notification;

using CMS.Business.Workflow;
using CMS.Ui.Images;

namespace CMS.Ui.Client.MenuItems
{
    public class DeleteClientMenuItem : BaseClientMenuCommand
    {
        public DeleteClientMenuItem(IClientInfoDescriptor clientInfoDes)
            : base(clientInfoDes)
        {
            this.Text = Local.Instance.GetText(200081);
            this.Enabled=  RoleController.Instance.HasPermission("Clients", new string[] { "DELETE" }, Authentication.Instance.LoggedOnUser.ID);
            this.ImageIndex = CMSImageList.Instance.DeleteClient;
        }

        protected override void OnClick(EventArgs e)
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;

                var cases = BusinessAdapter.Instance.Case.GetCaseDescriptorsByClientID(this.clientInfoDes.ID);

                Cursor.Current = Cursors.Default;

                // A null list means the lookup failed. It is handled apart from an empty list and
                // aborts the delete.
                if (cases == null)
                {
                    var message = $"Failed to identify the number of {DomainManager.Instance.CasePlural} for this {Local.Instance.GetText(LocalTextID.Client)}, unable to continue with Delete.";
                    var title = $"{DomainManager.Instance.Domain} - {Local.Instance.GetText(LocalTextID.Client)} Delete Failure";
                    MessageBox.Show(message, title, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }



                if (cases.Count != 0)
                {
                    // One case gives "1 Case" and three give "3 Cases", the plural formed by
                    // appending "s" to the domain's singular term.
                    var message = $"'{this.clientInfoDes.Name}' cannot be Deleted due to {cases.Count} {DomainManager.Instance.CaseSingular}{(cases.Count== 1 ? string.Empty: "s")}.";
                    var title = $"{DomainManager.Instance.Domain} - {Local.Instance.GetText(LocalTextID.Client)} Delete";
                    MessageBox.Show(message, title, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }

              

           
                // The workflow check runs only when PingSession reports the workflow session.
                // Otherwise deletion proceeds without it.
                if (SessionResolver.PingSession("WorkflowFeatureSession"))
                {
                    //We have a session so we should check if we have an workflows. 
                    var instances = BusinessAdapter.Instance.Workflow.GetInstances(this.clientInfoDes.ID);
                    var count = 0;
                    foreach (WorkflowInstanceInfo instanceInfo in instances)
                    {
                        // An instance counts only when its source model id matches the client's,
                        // ignoring case, and it is Running. Two such instances give "There are
                        // currently 2 running Workflows."
                        if (string.Compare(instanceInfo.SourceObject.ModelId, this.clientInfoDes.ModelId, true) == 0 && instanceInfo.State == WorkflowInstanceState.Running)
                        {
                            count++;
                        }
                    }
                    if (count != 0)
                    {
                        MessageBox.Show(
                            $"Before this client can be deleted please ensure all Workflows have been completed. There {(count == 1 ? "is" : "are")} currently {count} running Workflow{(count==1? string.Empty : "s")}.",
                            DomainManager.Instance.Domain, MessageBoxButtons.OK,MessageBoxIcon.Error);
                        return;
                    }
                }

                if (!ClientUiController.UserOwnsAllDocuments(this.clientInfoDes))
                {
                    var message = $"In order to Delete this {Local.Instance.GetText(LocalTextID.Client)} you must first be the owner of all the contained documents." +
                                  "Please first Check-Out all documents before attempting to continue with the Delete. ";
                    MessageBox.Show(message, DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }

                var s = $"Are you sure you want to permanently delete the {Local.Instance.GetText(LocalTextID.Client)} '{this.clientInfoDes.Name}'?";
                var caption = $" - {Local.Instance.GetText(LocalTextID.Client)} Delete";

                // Button2 makes No the default button, so pressing Enter does not delete.
                if (MessageBox.Show(s, DomainManager.Instance.Domain + caption, MessageBoxButtons.YesNo,
                        MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) == DialogResult.No)
                {
                    return;
                }

                Cursor.Current = Cursors.WaitCursor;

                // Windows showing this client are closed before its data is removed.
                DocumentExplorerForm.CloseInstance(this.clientInfoDes.ID);
                DataDrivenForm.CloseInstance(this.clientInfoDes.ID);

                var client = BusinessAdapter.Instance.Client.GetClientByID(this.clientInfoDes.ID);

                // Parents that hold this client as an associate each get a CLIENT UPDATE before
                // the delete, using descriptors fetched while the client still exists.
                var associateParents = BusinessAdapter.Instance.Client.GetParentIDsWhereAssociate(this.clientInfoDes.ID);

                foreach (int parentClientId in associateParents)
                {
                    var associateParent = BusinessAdapter.Instance.Client.GetClientDescriptor(parentClientId);
                    EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(NotificationClass.CLIENT, NotificationType.UPDATE, associateParent));
                }


                BusinessAdapter.Instance.Client.DeleteClient(client, Authentication.Instance.LoggedOnUser);

                // The DELETE notification carries the menu's descriptor, since the stored client
                // is gone by now.
                EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(NotificationClass.CLIENT, NotificationType.DELETE, this.clientInfoDes));

                Cursor.Current = Cursors.Default;
            }
            catch (Exception ex)
            {
                // Any exception is logged and its message shown. The finally block resets the
                // cursor on every path, including the early returns.
                CMSLogger.Logger.Error(ex);

                Cursor.Current = Cursors.Default;


                MessageBox.Show(ex.Message, $"Delete {Local.Instance.GetText(LocalTextID.Client)} Error", MessageBoxButtons.OK, MessageBoxIcon.Error);

            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }

        }

    }
}

/*
 * Upgrades one case to another data-driven case model, started from a menu. The constructor ties
 * the command to a single case descriptor and sets its enabled state from the logged-on user's
 * permissions. Execute lets the user pick the target model and confirm the upgrade, closes this
 * case's booklet editor and document explorer, then asks the case management session to do the
 * upgrade. On success it raises a case UPDATE notification carrying the new descriptor. Each
 * failure is shown in a message box, and the finally block puts the cursor back.
 */
using CMS.Business.DataDriven;
using CMS.Business.DataDriven.Case;
using CMS.Business.Security.Shared;
using CMS.Ui.Images;
using CMS.Ui.MenuCommands;
using System;

namespace CMS.Ui.DataDriven.MenuCommands
{
    public class DataDrivenUpgradeMenuCommand : ADDCaseInstanceCommand
    {
        public DataDrivenUpgradeMenuCommand(ICaseInfoDescriptor caseDes)
            : base()
        {
            this.CaseDescriptor = caseDes;
            this.Text = global::CMS.Business.Localisation.Local.Instance.GetText(200087); //"&Upgrade";

            // The enabled state is worked out once, here, from the "Cases" DELETE permission, so a
            // later change in the user's rights only takes effect when the command is created
            // again.
            this.Enabled = RoleController.Instance.HasPermission("Cases", new string[] { "DELETE" },
                            Ui.Util.Authentication.Instance.LoggedOnUser.ID);

            this.ImageIndex = CMSImageList.Instance.CreateCase;
        }

        public override void Execute(object sender, EventArgs e)
        {
            try
            {
                // The wait cursor stays on through the dialogs and the upgrade call until the
                // finally block resets it.
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

                CMS.Ui.DataDriven.Upgrade.UpgradeCaseSelectorDialog selectorDialog = new Upgrade.UpgradeCaseSelectorDialog(this.CaseDescriptor, true);
                selectorDialog.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
                // Only Cancel stops here; any other dialog result goes on to the selected-model
                // check.
                if (selectorDialog.ShowDialog() == System.Windows.Forms.DialogResult.Cancel)
                { return; }
                IDataDrivenCaseModel selectedCaseModel = selectorDialog.SelectedCaseModel;
                // A null model means the dialog closed without a usable choice, so the user is
                // told and nothing changes.
                if (selectedCaseModel == null)
                {
                    System.Windows.Forms.MessageBox.Show("The " + Business.Domain.DomainManager.Instance.CaseSingular + " you are attempting to upgrade is invalid.", Business.Domain.DomainManager.Instance.Domain + " - Upgrade " + Business.Domain.DomainManager.Instance.CaseSingular, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                    return;
                }

                // Only an explicit No answer aborts; Yes goes on to the upgrade.
                if (System.Windows.Forms.MessageBox.Show("Are you sure you want to upgrade '" + this.CaseDescriptor.Name + "' to a " + selectedCaseModel.Category + " - " + selectedCaseModel.Instance + " " + Business.Domain.DomainManager.Instance.CaseSingular + "?", Business.Domain.DomainManager.Instance.Domain + " - Upgrade " + Business.Domain.DomainManager.Instance.CaseSingular, System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.No)
                { return; }

                // Both open views of this case are closed before the upgrade call, so neither
                // stays open on the case while it is replaced.
                CMS.Ui.Forms.Doc.Booklet.BookletEditor.CloseInstance(CaseDescriptor.ID);  // required
                Archive.Beta.DocumentExplorerForm.CloseInstance(CaseDescriptor.ID, false); // required!		

                global::CMS.Business.DataDriven.ICaseInfoDescriptor newDDCaseDescriptor = null;
                // A false return means the session refused the upgrade, and the out descriptor is
                // not used.
                if (Business.Case.DDCaseMgmtSession.Session.Upgrade(this.CaseDescriptor, selectedCaseModel, out newDDCaseDescriptor,
                    Ui.Util.Authentication.Instance.LoggedOnUser) == false)
                {
                    System.Windows.Forms.MessageBox.Show("The Upgrade was not successful at this time.", Business.Domain.DomainManager.Instance.Domain, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                    return;
                }
                // Even after a true return the out descriptor can still be null, which is reported
                // as a separate failure.
                if (newDDCaseDescriptor == null)
                {
                    System.Windows.Forms.MessageBox.Show("Failed to Upgrade the Case", Business.Domain.DomainManager.Instance.Domain + " - Upgrade Case", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                    return;
                }
                // Listeners get the new descriptor, not the old CaseDescriptor, so they refresh to
                // the upgraded case.
                Notification.EventSinkResponse.Instance.Respond(new Notification.LocalObjectEventArgs(Business.Notification.NotificationClass.CASE, Business.Notification.NotificationType.UPDATE, newDDCaseDescriptor));
            }
            catch (global::CMS.Business.Exceptions.AlreadyConvertedException cAEx)
            {
                // An already-converted case is logged and shown as information, not treated as an
                // error, and no notification is sent.
                global::CMS.Business.Util.CMSLogger.Logger.Error(cAEx);
                System.Windows.Forms.MessageBox.Show(string.Format("The {0} has already been converted to the requested type"
                    , global::CMS.Business.Domain.DomainManager.Instance.CaseSingular)
                    , global::CMS.Business.Domain.DomainManager.Instance.CaseSingular
                    , System.Windows.Forms.MessageBoxButtons.OK
                    , System.Windows.Forms.MessageBoxIcon.Information);
            }
            catch (Business.DataDriven.DataDrivenVersionException ddDrivenEx)
            {
                System.Windows.Forms.MessageBox.Show(string.Format("Failed to Upgrade the {0} due to {1}.", global::CMS.Business.Domain.DomainManager.Instance.CaseSingular, ddDrivenEx.Message),
                string.Format("{0} - Upgrade {1}", global::CMS.Business.Domain.DomainManager.Instance.Domain, global::CMS.Business.Domain.DomainManager.Instance.CaseSingular),
                System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                Business.Util.CMSLogger.Logger.Error(ddDrivenEx);

                // The version exception carries its own notification class, type and descriptor,
                // which are passed on so listeners can react to the failed upgrade.
                Notification.EventSinkResponse.Instance.Respond(new Notification.LocalObjectEventArgs(ddDrivenEx.NotificationClass, ddDrivenEx.NotificationType, ddDrivenEx.Desc));
            }
            catch (Exception ex)
            {
                // Any other exception is logged first and then shown with its message.
                Business.Util.CMSLogger.Logger.Error(ex);
                System.Windows.Forms.MessageBox.Show(string.Format("Failed to Upgrade the {0} due to {1}.", global::CMS.Business.Domain.DomainManager.Instance.CaseSingular, ex.Message),
                string.Format("{0} - Upgrade {1}", Business.Domain.DomainManager.Instance.Domain, global::CMS.Business.Domain.DomainManager.Instance.CaseSingular),
                System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
            }
            finally
            {
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            }
        }
    }
}

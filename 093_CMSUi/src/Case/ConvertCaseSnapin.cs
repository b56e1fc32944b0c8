/*
 * Adds a "Convert" tool entry for an open case and, when invoked, moves that case onto another
 * data-driven case model. IsSupported offers the entry only for open case descriptors and for
 * users holding UPDATE on the convert permission. Invoke then asks for the target model and a
 * confirmation, and closes editors bound to the case. It runs the upgrade through the data-driven
 * case session and announces the resulting descriptor as a case update.
 */
#region
using System;
using System.Windows.Forms;

using CMS.Ui.SnapIn;
using CMS.Business.DataDriven;
using CMS.Business.Domain;
using CMS.Business.DataDriven.Case;
using CMS.Ui.Util;
using CMS.Ui.Forms.Doc.Booklet;
using CMS.Ui.Archive.Beta;
using CMS.Business.Security.Shared;
using CMS.Config;
using CMS.Business.Case;
using CMS.Business.User;
using CMS.Business.Util;
using CMS.Ui.Notification;
using CMS.Business.Notification;
using CMS.Ui.DataDriven.Upgrade;

#endregion

namespace CMS.Ui.Case
{
    using DataDriven = CMS.Business.DataDriven;

	public class ConvertCaseSnapin : ISnapIn
	{
		#region ISnapIn Members

		public string Product
		{
			get
			{
				return "Tools";
			}
		}

		public string Title
		{
			get
			{
				// The menu text follows the domain's singular term for a case, so a domain whose
				// term is X shows "Convert X...".
				return string.Format("Convert {0}...", DomainManager.Instance.CaseSingular);
			}
		}

		public int Group
		{
			get
			{
				return 1;
			}
		}

		public int Importance
		{
			get
			{
				return 1;
			}
		}

		public string IconName
		{
			get
			{
				return "Case";
			}
		}

		public bool IsSupported(object obj, CMS.Business.User.IUserInfo userInfo)
		{
            // Rejects anything that is not a case descriptor, including null, before the next
            // check casts the object.
            if (!(obj is DataDriven.ICaseInfoDescriptor))
				return false;

            if ((obj as ICaseInfoDescriptor).Closed)
                return false;

			// Check the user permission
            if (userInfo == null || RoleController.Instance.HasPermission("Cases- Convert",
				new string[] {"UPDATE"}, userInfo.ID) == false)
				return false;

			return true;
		}

        /// <summary>
        /// Returns true on success and on every path the user backs out of: dialog cancel, no model
        /// selected, or declining the confirmation. On those paths msg stays empty. Returns false
        /// only when the upgrade fails or throws, with msg holding the reason. obj is read but
        /// never replaced.
        /// </summary>
        public bool Invoke(ref object obj, IUserInfo userInfo, out string msg)
        {
			try
			{
				System.Windows.Forms.Cursor.Current=System.Windows.Forms.Cursors.WaitCursor;

				msg = string.Empty;
				DataDriven.ICaseInfoDescriptor caseDes = obj as DataDriven.ICaseInfoDescriptor;


				// Select the destination model
				UpgradeCaseSelectorDialog dlg = new UpgradeCaseSelectorDialog(caseDes, true);
				dlg.Text = string.Format("{0} - Convert - {1}", DomainManager.Instance.Domain,
														 DomainManager.Instance.CaseSingular);
				dlg.AcceptButtonText = "Convert";
				dlg.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;

                // Cancelling is not an error, so the caller gets true with an empty msg.
                if (dlg.ShowDialog() == DialogResult.Cancel)
                    return true;

                IDataDrivenCaseModel newModel = dlg.SelectedCaseModel;
                if (newModel == null)
				{
					MessageBox.Show("The " + DomainManager.Instance.CaseSingular + " you are attempting to upgrade is invalid.",
						DomainManager.Instance.Domain + " - Upgrade " + DomainManager.Instance.CaseSingular,
						MessageBoxButtons.OK,
						MessageBoxIcon.Asterisk);

					return true;
				}

                // Are you sure we want to upgrade?
				if (MessageBox.Show("Information may be lost in the upgrade process. Are you sure you want to upgrade '" +
                    caseDes.Name + "' to a " + newModel.Category + " - " + newModel.Instance + " " + DomainManager.Instance.CaseSingular + "?",
					DomainManager.Instance.Domain + " - Upgrade " + DomainManager.Instance.CaseSingular,
					MessageBoxButtons.YesNo,
					MessageBoxIcon.Question) == DialogResult.No)
					return true;

				// CAS-2898 - beside of the caller form, we need to close also the opened document explorer/editors
				BookletEditor.CloseInstance (caseDes.ID);
				// Both windows are closed by the old case ID before the upgrade runs, so none
				// stays open on the descriptor being replaced.
				DocumentExplorerForm.CloseInstance (caseDes.ID, false);

                DataDriven.ICaseInfoDescriptor newCaseDes = null;
                // Success is reported apart from the new descriptor, and both are checked: a true
                // result with a null newCaseDes is still treated as a failure.
                if (DDCaseMgmtSession.Session.Upgrade(caseDes, newModel, out newCaseDes, Authentication.Instance.LoggedOnUser) == false)
                {
                    msg = "The Upgrade was not successful at this time.";
                    return false;
                }

                if (newCaseDes == null)
                {
                    msg = "Failed to Upgrade the Case";
                    return false;
                }

                // Listeners for case notifications learn of the converted case through this
                // CASE/UPDATE event carrying the new descriptor.
                EventSinkResponse.Instance.Respond(
                    new LocalObjectEventArgs(NotificationClass.CASE, NotificationType.UPDATE, newCaseDes));
            }
            catch (DataDriven.DataDrivenVersionException ex)
            {
                msg = string.Format("Failed to Upgrade the {0} due to {1}.", DomainManager.Instance.CaseSingular, ex.Message);
                Business.Util.CMSLogger.Logger.Error(msg, ex);
                // A version conflict carries its own notification class, type and descriptor, and
                // these are raised locally so listeners receive the event the exception describes.
                EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(ex.NotificationClass, ex.NotificationType, ex.Desc));
                return false;
            }
            catch (System.Exception ex)
            {
                msg = string.Format("Failed to Upgrade the {0} due to {1}.", DomainManager.Instance.CaseSingular, ex.Message);
                Business.Util.CMSLogger.Logger.Error(msg, ex);
                return false;
            }
			finally
			{
				// Restores the wait cursor set at the start on every exit, including the early
				// returns inside the try.
				System.Windows.Forms.Cursor.Current=System.Windows.Forms.Cursors.Default;
			}

			return true;
		}
		#endregion
	}
}

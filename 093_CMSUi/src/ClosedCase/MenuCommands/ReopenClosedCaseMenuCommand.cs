/*
 * Reactivates a closed case. The constructor enables the command from the "Cases- Reactivate" READ
 * permission. Execute refuses when the case has a parent that is still closed, then asks for
 * confirmation and reopens a freshly fetched descriptor. On success it closes the details form,
 * reloads the case, replaces CaseDescriptor and raises a CASE UPDATE notification. A failed reopen
 * shows message 200125; other exceptions are only logged.
 */
using System;
using System.Windows.Forms;
using CMS.Business.Util;

using CMS.Business.Case;
using CMS.Business.Domain;
using CMS.Business.Exceptions;
using CMS.Business.Localisation;
using CMS.Business.Notification;
using CMS.Business.Security.Shared;
using CMS.Business.DataDriven.Case;
using CMS.Ui.ClosedCase.Details;
using CMS.Ui.Images;
using CMS.Ui.Notification;
using CMS.Ui.Util;

namespace CMS.Ui.ClosedCase.MenuCommands
{
	/// <summary>
	/// Summary description for ReopenClosedCaseMenuCommand.
	/// </summary>
	public class ReopenClosedCaseMenuCommand : ClosedCaseMenuCommand
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="ReopenClosedCaseMenuCommand"/> class.
		/// </summary>
		/// <param name="closedCaseDes">The closedCaseDes</param>
		public ReopenClosedCaseMenuCommand(CMS.Business.DataDriven.ICaseInfoDescriptor closedCaseDes) : base(closedCaseDes)
		{
			Text = Local.Instance.GetText(200124, DomainManager.Instance.CaseSingular);
            // Evaluated once, for the user logged on when the command is built.
            Enabled = RoleController.Instance.HasPermission("Cases- Reactivate", new string[] { "READ" }, Authentication.Instance.LoggedOnUser.ID);
			ImageIndex = CMSImageList.Instance.CreateCase;
		}


		/// <summary>
		/// ReopenClosedCaseMenuCommand command.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		public override void Execute(object sender, EventArgs e)
		{
			// retrieve the parent case
			int parentId = BusinessAdapter.Instance.Relationship.GetParentId(caseDescriptor.ID);

			// INVALID_CASE_ID means there is no parent; a parent whose descriptor cannot be loaded
			// is also not checked, and reactivation continues.
			if (parentId != CaseInfo.INVALID_CASE_ID)
			{
				CMS.Business.DataDriven.ICaseInfoDescriptor parentDescriptor = BusinessAdapter.Instance.Case.GetCaseDescriptorById(parentId);
				if (parentDescriptor != null)
				{
					if (parentDescriptor.Closed)
					{
						MessageBox.Show("Failed to reactivate this " + DomainManager.Instance.CaseSingular + " as the parent of this case needs to be reactivated first. Please reactivate the parent before continuing.",
							DomainManager.Instance.Domain + " - Failed to reactivate " + DomainManager.Instance.CaseSingular, MessageBoxButtons.OK, MessageBoxIcon.Information);
						return;
					}
				}
			}

			// confirm operation
			if (MessageBox.Show("Are you sure you want to reactivate this " + DomainManager.Instance.CaseSingular + "?", DomainManager.Instance.Domain, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
			{
				// Declining returns before the try block, so nothing has changed and the cursor
				// was never set.
				return;
			}

			try
			{
				Cursor.Current = Cursors.WaitCursor;
				bool reopened = false;

				//We will need to refresh the descriptor
				CMS.Business.DataDriven.ICaseInfoDescriptor current_descriptor = BusinessAdapter.Instance.Case.GetCaseDescriptorById(caseDescriptor.ID);

				try
				{
					// A CMSException and a false result are handled the same way: message 200125
					// is shown and nothing after this runs.
					reopened = BusinessAdapter.Instance.Case.ReopenCase(current_descriptor, Authentication.Instance.LoggedOnUser);
				}
				catch (CMSException)
				{
					MessageBox.Show(Local.Instance.GetText(200125, DomainManager.Instance.CaseSingular), DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Information);
					return;
				}
				if (!reopened)
				{
					MessageBox.Show(Local.Instance.GetText(200125, DomainManager.Instance.CaseSingular), DomainManager.Instance.Domain,MessageBoxButtons.OK, MessageBoxIcon.Information);
					return;
				}

				// update details forms and notify in case they are already open
				ClosedCaseDetails matterForm = ClosedCaseDetails.GetInstance(current_descriptor);
				// The details form was built for the closed case; it is closed once reopening has
				// succeeded.
				matterForm.Close();

				CMS.Business.DataDriven.Case.IDataDrivenCaseInfo caseInfo = CMS.Business.Case.DDCaseMgmtSession.Session.GetCaseByCaseID(current_descriptor.ID) as CMS.Business.DataDriven.Case.IDataDrivenCaseInfo;
				// If the reopened case cannot be reloaded as data-driven, the user sees the
				// failure message even though the reopen itself succeeded.
				if (caseInfo == null)
				{
					MessageBox.Show(Local.Instance.GetText(200125, DomainManager.Instance.CaseSingular),
						DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Information);
					return;
				}
				// Replacing CaseDescriptor keeps this command and the notification below in step
				// with the reloaded case.
				CaseDescriptor = new CMS.Business.DataDriven.CaseInfoDescriptor(caseInfo);
				// notify
				EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(NotificationClass.CASE, NotificationType.UPDATE, CaseDescriptor));
			}
			catch (Exception ex)
			{
				// Unlike the reopen failures above, unexpected exceptions are logged without any
				// message to the user.
				CMSLogger.Logger.Error(ex);
			}
			finally
			{
				Cursor.Current = Cursors.Default;
			}
		}
	}
}

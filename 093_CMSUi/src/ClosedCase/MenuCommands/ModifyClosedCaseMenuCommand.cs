/*
 * Opens the closed-case wizard for a closed case. Execute first closes the case's details form,
 * then reloads the case by ID and shows the wizard as a maximized MDI child of the desktop. Any
 * failure is logged and message 200123 is shown.
 */
using System;
using System.Windows.Forms;

using CMS.Business.Case;
using CMS.Business.Localisation;
using CMS.Business.Domain;
using CMS.Business.Util;
using CMS.Business.DataDriven.Case;
using CMS.Ui.ClosedCase.Details;
using CMS.Ui.ClosedCase.Wizards;
using CMS.Ui.Desktop;
using CMS.Ui.Images;

namespace CMS.Ui.ClosedCase.MenuCommands
{
	/// <summary>
	/// Summary description for ModifyClosedCaseMenuCommand.
	/// </summary>
	public class ModifyClosedCaseMenuCommand : ClosedCaseMenuCommand
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="ModifyClosedCaseMenuCommand"/> class.
		/// </summary>
		/// <param name="closedCaseDes">The closedCaseDes</param>
		public ModifyClosedCaseMenuCommand(CMS.Business.DataDriven.ICaseInfoDescriptor closedCaseDes) : base(closedCaseDes)
		{
			Text = Local.Instance.GetText(200122, DomainManager.Instance.CaseSingular);
			ImageIndex = CMSImageList.Instance.ModifyCase;
		}


		/// <summary>
		/// Modify ClosedCase command.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		public override void Execute(object sender, EventArgs e)
		{
			try
			{
				Cursor.Current = Cursors.WaitCursor;
				// GetInstance returns the details form for this descriptor, and it is closed so
				// that it is not left open alongside the wizard.
				ClosedCaseDetails matterForm = ClosedCaseDetails.GetInstance(caseDescriptor);
				matterForm.Close();

				// The "as" cast gives null when the case is missing or not data-driven, and that
				// null is passed on to the wizard.
				IDataDrivenCaseInfo caseInfo = DDCaseMgmtSession.Session.GetCaseByCaseID(caseDescriptor.ID) as IDataDrivenCaseInfo;
				ClosedCaseWizard ccw = new ClosedCaseWizard(caseInfo);
				ccw.MdiParent = DesktopMdiParent.Instance.MdiParent;
				ccw.WindowState = FormWindowState.Maximized;
				ccw.Show();
				Cursor.Current = Cursors.Default;
			}
			catch (Exception ex)
			{
				CMSLogger.Logger.Error(ex);
				// Whatever failed, the user sees the same message, and the exception is only in
				// the log.
				MessageBox.Show(Local.Instance.GetText(200123, DomainManager.Instance.CaseSingular), DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Stop);
			}
			finally
			{
				Cursor.Current = Cursors.Default;
			}
		}
	}
}

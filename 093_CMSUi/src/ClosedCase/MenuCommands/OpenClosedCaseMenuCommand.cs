using System;
using CMS.Business.Domain;
using CMS.Business.Localisation;
using CMS.Ui.ClosedCase.Details;
using CMS.Ui.Desktop;
using CMS.Ui.Images;

namespace CMS.Ui.ClosedCase.MenuCommands
{
	/// <summary>
	/// Summary description for OpenClosedCaseMenuCommand.
	/// </summary>
	public class OpenClosedCaseMenuCommand : ClosedCaseMenuCommand
	{

		/// <summary>
		/// OpenClosedCaseMenuCommand.
		/// </summary>
		/// <param name="closedCaseDes">The closedCaseDes.</param>
		public OpenClosedCaseMenuCommand(CMS.Business.DataDriven.ICaseInfoDescriptor closedCaseDes) : base(closedCaseDes)
		{
			Text = Local.Instance.GetText(200120, DomainManager.Instance.CaseSingular);
			ImageIndex = CMSImageList.Instance.OpenCase;
		}


		/// <summary>
		/// OpenClosedCaseMenuCommand command.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		public override void Execute(object sender, EventArgs e)
		{
			//call the static method for opening, the management of if it is already
			//open, is handled in the static method.

			System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
			// GetInstance handles a form that is already open for this case, so repeated calls
			// reuse it instead of opening duplicates.
			ClosedCaseDetails form = ClosedCaseDetails.GetInstance(caseDescriptor);
			form.MdiParent = DesktopMdiParent.Instance.MdiParent;
			form.WindowState = System.Windows.Forms.FormWindowState.Maximized;
			form.Show();
			// The cursor is not reset in a finally block, so if showing the form throws, the wait
			// cursor stays until something else resets it.
			System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
		}
	}
}

/*
 * Carries the progress callback and the copied mail list from OnClick to the thread-pool worker.
 */
using System.Collections;
using CMS.Ui.Util;
using CMS.Ui.Notification;
using CMS.Business.Notification;
using CMS.Util;
using CMS.Business.Util;

namespace CMS.Ui.Controls.InternalEmail.MenuCommands
{
	public class DeleteState
	{
		public IProgressCallback	progress;
		public ArrayList			emails;

		public DeleteState()
		{
		}
	}
}

using CMS.Ui.MenuCommands;
using CMS.Ui.Images;

namespace CMS.Ui.Diary.Beta.Features.MenuCommands
{
	/// <summary>
	/// EmailCallLogMenuCommand is used to Email call logs.
	/// </summary>
	public class EmailCallLogMenuCommand : CMSMenuCommand
	{
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="callLogControl">CallLogListViewControl</param>
		public EmailCallLogMenuCommand(CallLogListViewControl callLogControl)
		{
			Text = "Email";
			ImageIndex = CMSImageList.Instance.Email;
			// This is a parent menu with no action of its own; its submenu offers emailing the
			// selected call logs or all of them.
			MenuCommands.Add(new EmailSelectedCallLogsMenuCommand(callLogControl));
			MenuCommands.Add(new EmailAllCallLogsMenuCommand(callLogControl));
		}
	}
}

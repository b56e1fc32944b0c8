using CMS.Ui.MenuCommands;
using CMS.Ui.Images;

namespace CMS.Ui.Diary.Beta.Features.MenuCommands
{
	/// <summary>
	/// PrintCallLogMenuCommand is used to print call logs.
	/// </summary>
	public class PrintCallLogMenuCommand : CMSMenuCommand
	{
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="callLogControl">CallLogListViewControl</param>
		public PrintCallLogMenuCommand(CallLogListViewControl callLogControl)
		{
			Text = "Print";
			ImageIndex = CMSImageList.Instance.Print;
			// This is a parent menu with no action of its own; its submenu offers printing the
			// selected call logs or all of them.
			MenuCommands.Add(new PrintSelectedCallLogsMenuCommand(callLogControl));
			MenuCommands.Add(new PrintAllCallLogsMenuCommand(callLogControl));
		}
	}
}

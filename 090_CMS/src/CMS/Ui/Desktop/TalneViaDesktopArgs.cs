/*
 * Holds the user name and session id parsed from command-line arguments; either stays null when
 * the argument is missing.
 */
using CMS.Business.User;

namespace CMS.Ui.Desktop
{
	public class TalneViaDesktopArgs
	{
		public string UserName { get; set; }
		public string SessionId { get; set; }

		public TalneViaDesktopArgs(){}
	}
}

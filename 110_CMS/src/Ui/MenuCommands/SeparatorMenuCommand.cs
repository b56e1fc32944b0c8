/*
 * A command whose text is "-", which PopupMenu turns into a separator.
 */
using System.Windows.Forms;

namespace CMS.Ui.MenuCommands
{
	public class SeparatorMenuCommand : CMSMenuCommand
	{
		public SeparatorMenuCommand() : base("-")
		{
		}
	}
}

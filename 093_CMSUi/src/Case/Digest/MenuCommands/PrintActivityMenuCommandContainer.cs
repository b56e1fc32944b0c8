/*
 * Builds a "Print.." submenu that always offers printing every activity and adds a "Print
 * Selected" entry only when the selected list is non-empty.
 */
using System.Collections.Generic;
using CMS.Business.DataDriven;
using CMS.Ui.MenuCommands;

namespace CMS.Ui.Case.Digest.MenuCommands
{
	public class PrintActivityMenuCommandContainer : CMSMenuCommand
	{
		public PrintActivityMenuCommandContainer(List<ActivityInfo> allValues, List<ActivityInfo> values, IDDInfoDescriptor infoDes)
		{
			this.Text = "Print..";

			this.MenuCommands.Add(new PrintActivityMenuCommand(allValues, infoDes, true));

			// An empty selection gets no entry, so the submenu then has a single item.
			if (values.Count > 0)
			{
				this.MenuCommands.Add(new PrintActivityMenuCommand(values, infoDes, false));
			}
		}
	}
}

/*
 * Context menu that rebuilds its items from MenuCommands each time it is shown. Separator commands
 * and items titled "-" become real ToolStripSeparators at every level, and the menu opens at the
 * mouse cursor.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using CMS.Ui.Images;
using System.Collections.Generic;

namespace CMS.Ui.MenuCommands
{
	public class PopupMenu : ContextMenuStrip
	{
		private CMSMenuCommandCollection menuCommands = new CMSMenuCommandCollection();

        public CMSMenuCommandCollection MenuCommands {
            get { return menuCommands; }
            set { menuCommands = value; }
        }

        public PopupMenu() : base()
		{
			ImageList = CMSImageList.Instance.Icons;
		}

		public void TrackPopup(Control control, Point point)
		{
			// Adding a command moves it into this strip, so the items are rebuilt from
			// MenuCommands on each call.
			Items.Clear();
			foreach (CMSMenuCommand menuCommand in menuCommands)
			{
                if (menuCommand is SeparatorMenuCommand || String.Compare(menuCommand.Text, "-") == 0)
				{
                    Items.Add(new ToolStripSeparator());
				}
				else
				{
					FixSeparatorMenuCommand(menuCommand.MenuCommands); // Fix the drop down items collection, remove separator menu commands.
					Items.Add(menuCommand); // Fix the static items, replace separator menu commands with menu separators
				}
            }

			Show (Cursor.Position);
		}

		#region THIS IS A BIT OF A FUDGE - CAN GO WHEN SEPARATOR MENU COMMAND COMMAND REMOVED
		private void FixSeparatorMenuCommand(ToolStripItemCollection menuCommands)
		{
			if (menuCommands.Count == 0) return;

			// Builds the replacement list first because the collection cannot be changed while it
			// is being enumerated; nested drop-downs are fixed recursively before their parent is
			// re-added.
			List<ToolStripItem> retMenuCommands = new List<ToolStripItem>();
			foreach (ToolStripItem menuCommand in menuCommands)
			{
                if (menuCommand is ToolStripSeparator || menuCommand is SeparatorMenuCommand || String.Compare(menuCommand.Text, "-") == 0)
				{
                    retMenuCommands.Add(new ToolStripSeparator());
				}
				else
				{
					if (menuCommand is ToolStripMenuItem)
					{
						FixSeparatorMenuCommand((menuCommand as ToolStripMenuItem).DropDownItems);
					}
					retMenuCommands.Add(menuCommand);
				}
			}
			// Clears the collection and re-adds the items in their original order, with separators
			// replaced.
			menuCommands.Clear();
			menuCommands.AddRange(retMenuCommands.ToArray());
		}

		#endregion
	}
}

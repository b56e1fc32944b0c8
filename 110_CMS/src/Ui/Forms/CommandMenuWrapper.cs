/*
 * Turns a list of commands into menu commands, keeping their order.
 */
using System;
using System.Collections.Generic;
using CMS.Ui.MenuCommands;
using CMS.Ui.Forms;

namespace CMS.Ui.Forms
{
    public static class CommandMenuWrapper
    {
        public static List<ICMSMenuCommand> Convert(List<ICommand> commandList)
        {
            List<ICMSMenuCommand> list = new List<ICMSMenuCommand>();

            foreach (ICommand command in commandList)
            {
                // Commands that already are menu commands are added unchanged; any other command
                // is wrapped in a new CommandMenuItem.
                if (command is CMSMenuCommand)
                {
                    list.Add(command as CMSMenuCommand);
                }
                else
                {
                    list.Add(new CommandMenuItem(command));
                }
            }

            return list;
        }

    }
}

/*
 * Adapts an ICommand into a menu item whose text is the command's Name and whose click runs
 * Execute.
 */
using System;
using System.Windows.Forms;
using CMS.Ui.MenuCommands;
using CMS.Business.Util;
using CMS.Business.Domain;

namespace CMS.Ui.Forms
{
    public class CommandMenuItem : CMSMenuCommand
    {
        private ICommand _command = null;

        public CommandMenuItem(ICommand command)
        {
            _command = command;
            Text = command.Name;
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);

            // A failing command is logged with its ID and reported in a stop dialog, so the
            // exception never leaves the click handler.
            try
            {
                _command.Execute();
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error("Failed to execute menu command - " + _command.ID, ex);
                MessageBox.Show("Failed to execute this command.", DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }
        }
    }

}

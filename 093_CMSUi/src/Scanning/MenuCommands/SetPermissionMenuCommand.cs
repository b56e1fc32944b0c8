/*
 * Hands permission setting for the first selected tree node to an IPermissionsMenuCommand plugin.
 * Any non-empty error string the plugin returns is shown in a message box.
 */
using System;
using System.Windows.Forms;
using CMS.Business.Domain;
using CMS.Business.Plugin;
using CMS.Ui.Forms.Entity;
using CMS.Ui.Scanning.TreeListView;

namespace CMS.Ui.Scanning.MenuCommands
{
	public class SetPermissionMenuCommand : BaseMenuCommandEx
	{
		public SetPermissionMenuCommand(ScanTreeListView innerTreeView):base(innerTreeView)
		{
			Text = "Permissions...";
		}

		protected override void OnClick(EventArgs e)
		{
			base.OnClick (e);
			PluginManager pm = new PluginManager();
			pm.InterfacePlugin = true;
			pm.PluginType = typeof(IPermissionsMenuCommand);
			// The plugin at index 0 is used, so when several are found only the first one runs.
			IPermissionsMenuCommand command = (IPermissionsMenuCommand)pm.GetPlugins()[0];
			string error = command.OnClick(innerTreeView.Selection[0], e);

			if(!String.IsNullOrEmpty(error))
                MessageBox.Show(error, DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
		}
	}
}

/*
 * Hands the "Permissions" menu click to a plugin. Each click creates a PluginManager for
 * IPermissionsMenuCommand interface plugins, takes the first one found, and passes it the
 * EntityContextControl and event args. Any non-empty string the plugin returns is shown to the
 * user as an information message.
 */
using System;
using System.Windows.Forms;

using CMS.Business.Plugin;
using CMS.Business.Domain;

namespace CMS.Ui.Forms.Entity
{
    public class PermissionsMenuCommand : MenuItem
    {
        EntityContextControl control = null;

        #region Constructors

        public PermissionsMenuCommand(EntityContextControl control)
        {
            this.Text = "Permissions";
            this.control = control;
        }

        #endregion

        #region Methods

        #region Protected

        protected override void OnClick(EventArgs e)
        {
            PluginManager pluginManager = new PluginManager();
            pluginManager.InterfacePlugin = true;
            pluginManager.PluginType = typeof(IPermissionsMenuCommand);
            // Only the first plugin returned is used; any others are ignored.
            IPermissionsMenuCommand permissionsMenuCommand = (IPermissionsMenuCommand)pluginManager.GetPlugins()[0];
            string result = permissionsMenuCommand.OnClick(control, e);
            if (!string.IsNullOrEmpty(result))
                MessageBox.Show(result, DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        #endregion

        #endregion
    }
}

/*
 * Builds a menu item that calls a delegate with arguments fixed at construction. Each click calls
 * it with the same argument array.
 */
using System;
using System.Windows.Forms;
using CMS.Ui.MenuCommands;
using CMS.Business.Domain;
using CMS.Business.Util;

namespace CMS.Ui.Forms
{
    /// <summary>
    /// Signature for the click callback, which receives the arguments stored in DelegateMenuItem.
    /// </summary>
    public delegate void OnMenuClick(params object[] args);

    public class DelegateMenuItem : CMSMenuCommand
    {
        private OnMenuClick _delegateMethod = null;
        private object[] _args;

        public DelegateMenuItem(string menuText, OnMenuClick delegateMethod, params object[] args)
        {
            _delegateMethod = delegateMethod;
            _args = args;
            Text = menuText;
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);

            try
            {
                // Errors from the callback are logged with the item text and shown in a stop
                // dialog instead of propagating.
                _delegateMethod.Invoke(_args);
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error("Failed to execute menu command - " + Text, ex);
                MessageBox.Show("Failed to execute command.", DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }
        }
    }

}

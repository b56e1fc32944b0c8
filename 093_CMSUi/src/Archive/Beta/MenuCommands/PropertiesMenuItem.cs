/*
 * Shows the properties dialog for the documents selected in the explorer. The command is enabled
 * only when the selection supports RETRIEVE with no extra roles.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using CMS.Ui.Doc.Controller;
using CMS.Ui.Forms.Doc;
using CMS.Business.Doc;
using CMS.Business.Util;
using CMS.Business.Security.Shared;
using CMS.Ui.Doc;
using CMS.Ui.Images;
using CMS.Business.DataDriven;
using CMS.Business.Domain;

namespace CMS.Ui.Archive.Beta.MenuCommands
{
    public class PropertiesMenuItem : ExplorerDocumentMenuCommand
    {
        /// <summary>
        /// Menu label shared by every instance.
        /// </summary>
        private static string MENU_TEXT = "Properties (Ctrl+Alt+P)...";
        public PropertiesMenuItem(List<InfoDocument> documents)
            : base(documents)
        {
            this.Text = MENU_TEXT;
            this.ImageIndex = CMSImageList.Instance.Open;
        }
        /// <summary>
        /// How should we act in the current context.
        /// </summary>
        public override ExplorerContextState ContextMenuCommandState
        {
            set
            {
                // Invalid disables the command; other states recompute Enabled from RETRIEVE
                // support.
                switch (value)
                {
                    case ExplorerContextState.Invalid:
                        this.Enabled = false;
                        return;
                }
                List<string> requiredRoles = new List<string>(0);
                this.Enabled = this.IsSupported(SecurityContextManager.SecurityAction.RETRIEVE, requiredRoles);
            }
        }
        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            try
            {
                // With no document infos the click does nothing.
                if (this.DocumentInfos == null)
                {
                    return;
                }
                // The infos are copied into a new list of IDataDrivenInfo for the dialog.
                DocumentPropertiesDialog.ShowDialog(new List<IDataDrivenInfo>(this.DocumentInfos));
            }
            catch (Exception ex)
            {
                // Errors are logged and shown as an information message instead of being rethrown.
                CMSLogger.Logger.Error(ex);
                System.Windows.Forms.MessageBox.Show("Failed to perform this document action at the time.", DomainManager.Instance.Domain, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
            }
        }
    }
}

/*
 * Builds a submenu for the selected documents that holds one child, a BriefMenuCommand. When the
 * context state is set, the cms.doc.menu.addto.enabled setting is read first. If it is false, the
 * submenu is disabled and the children never see the state.
 */
using System.Collections.Generic;
using CMS.Ui.Doc;
using Local = CMS.Business.Localisation.Local;
using CMS.Business.Security.Shared;
using CMS.Config;
using System.Windows.Forms;

namespace CMS.Ui.Archive.Beta.MenuCommands
{
    public class AddToOptionShortCutDocumentMenuCommand : ExplorerDocumentMenuCommand
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="documents"></param>
        public AddToOptionShortCutDocumentMenuCommand(List<InfoDocument> documents)
            : base(documents)
        {
            this.Text = Local.Instance.GetText(200146);
            
            this.MenuCommands.Add(new BriefMenuCommand(documents));
        }

       

        /// <summary>
        /// Sets the State of the ContextMenu
        /// </summary>
        public override ExplorerContextState ContextMenuCommandState
        {
            set
            {
                if (CMS.Config.CMSConfigurationSettings.GetConfigBoolean("cms.doc.menu.addto.enabled", true) == false)
                {
                    this.Enabled = false;
                    return;
                }

                // Once enabled, the submenu forwards the state unchanged, so each child applies
                // its own rules for its own Enabled value.
                this.Enabled = true;

                foreach (ExplorerMenuCommand menu in this.MenuCommands)
                {
                    menu.ContextMenuCommandState = value;
                }
            }
        }
    }
}

/*
 * Builds a submenu for the selected documents. It starts with fixed children for internal mail,
 * brief and single PDF, adds two children that depend on display settings, then adds any snap-ins
 * the SnapInManager returns for these documents. Its context-state setter acts as a gate. A false
 * cms.doc.menu.addto.enabled disables the submenu and stops there. Otherwise the submenu enables
 * itself and passes the state to every child, so each child's own checks decide whether it is
 * enabled.
 */
using System;
using System.Collections.Generic;
using CMS.Ui.Doc;
using CMS.Ui.Forms.Document.Forms;
using Local = CMS.Business.Localisation.Local;
using CMS.Business.Security.Shared;
using CMS.Config;

namespace CMS.Ui.Archive.Beta.MenuCommands
{
    public class AddToOptionsMenuCommand : ExplorerDocumentMenuCommand
    {

        public AddToOptionsMenuCommand(List<InfoDocument> documents)
            : base(documents)
        {
            this.Text = Local.Instance.GetText(200146);

            this.MenuCommands.Add(new InternalEmailMenuCommand(documents));
            this.MenuCommands.Add(new BriefMenuCommand(documents));

            // Both display settings default to true, so the undertaking and task entries appear
            // unless a setting turns them off. The settings are read only once, when the menu is
            // built.
            if (CMSConfigurationSettings.GetConfigBoolean("cms.doc.undertaking.display", true))
            {
                this.MenuCommands.Add(new UndertakingMenuCommand(documents));
            }

            if (CMSConfigurationSettings.GetConfigBoolean("cms.doc.task.display", true))
            {
                this.MenuCommands.Add(new CreateTaskMenuCommand(documents));
            }

            this.MenuCommands.Add(new MergePdfMenuCommand(documents));

            #region Custom Addin To Document Menu Options
            IEnumerable<CMS.Ui.SnapIn.IAddToDocumentSnapIn> 
                addToDocumentSnapIns = CMS.Ui.SnapIn.SnapInManager.Instance.AddToDocumentSnapIns(documents);

            foreach (CMS.Ui.SnapIn.IAddToDocumentSnapIn addToDocumentSnapIn in addToDocumentSnapIns)
            {
                try
                {
                    // A null snap-in is skipped. An exception from one snap-in is logged and
                    // skipped, so the other snap-ins and the built-in children still load.
                    if (addToDocumentSnapIn == null)
                    {
                        continue;
                    }
                    // The snap-in gets the document list before it joins the menu, so it already
                    // holds the documents when the context state is forwarded to it later.
                    addToDocumentSnapIn.SetDocuments(this.DocumentInfos);

                    this.MenuCommands.Add(addToDocumentSnapIn as CMS.Ui.MenuCommands.CMSMenuCommand);
                }
                catch (Exception ex)
                {
                    CMS.Business.Util.CMSLogger.Logger.Error(ex);
                }
            }
            #endregion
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

                this.Enabled = true;

                foreach (ExplorerMenuCommand menu in this.MenuCommands)
                {
                    menu.ContextMenuCommandState = value;
                }
            }
        }
    }
}

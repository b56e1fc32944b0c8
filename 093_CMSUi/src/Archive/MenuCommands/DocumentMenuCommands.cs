/*
 * Supplies a "Documents" entry to find menus: the client or case set on FindDocumentPlugin scopes
 * a FindDocumentsMenuCommand whose submenu holds eight search commands.
 */
using System;
using CMS.Ui.Plugin;
using CMS.Business.Plugin;

using CMS.Ui.MenuCommands;
using CMS.Business.DataDriven;

namespace CMS.Ui.Archive.MenuCommands
{
    /// <summary>
    /// Client and Case are write-only and must be set before Menu or SubMenus is read, since those
    /// build commands from them.
    /// </summary>
    public class FindDocumentPlugin : IFindPlugin, IPlugin
    {
        private IClientInfoDescriptor clientInfoDes = null;
        private ICaseInfoDescriptor caseInfoDes = null;

        #region IFindPlugin Members

        public IClientInfoDescriptor Client
        {
            set
            {
                this.clientInfoDes = value;
            }
        }

        public ICaseInfoDescriptor Case
        {
            set
            {
                this.caseInfoDes = value;
            }
        }

        public bool SupportsCase
        {
            get
            {
                return true;
            }
        }

        public CMSMenuCommand Menu
        {
            get
            {
                // A case takes precedence when both are set; with neither set, the client
                // constructor receives null.
                if (this.caseInfoDes == null)
                    return new FindDocumentsMenuCommand(this.clientInfoDes);
                else
                    return new FindDocumentsMenuCommand(this.caseInfoDes);
            }
        }

        public System.Windows.Forms.ToolStripItemCollection SubMenus
        {
            get
            {
                // Each read builds a new Menu, so the returned collection belongs to a fresh
                // command.
                return this.Menu.MenuCommands;
            }
        }

        public Type PluginInstance
        {
            get
            {
                // Returns the plugin's own type.
                return typeof(FindDocumentPlugin);
            }
        }

        public string DisplayName
        {
            get
            {
                return "Documents";
            }
        }
        #endregion

    }

    #region menu commands
    /// <summary>
    /// Find Menu Commands
    /// </summary>
    public class FindDocumentsMenuCommand : CMSMenuCommand
    {
        /// <summary>
        /// Both constructors add the same eight commands in the same order, differing only in
        /// whether each search is scoped to a client or a case.
        /// </summary>
        public FindDocumentsMenuCommand(IClientInfoDescriptor clientInfoDes)
        {
            this.Text = "Find Documents";
            this.MenuCommands.Add(new FindDocumentsByName(clientInfoDes));
            this.MenuCommands.Add(new FindDocumentsByUser(clientInfoDes));
            this.MenuCommands.Add(new FindDocumentsByStatus(clientInfoDes));            
            this.MenuCommands.Add(new FindDocumentsByContents(clientInfoDes));
            this.MenuCommands.Add(new FindDocumentsByCreateDate(clientInfoDes));
            this.MenuCommands.Add(new FindDocumentsByModifyDate(clientInfoDes));
            this.MenuCommands.Add(new FindDocumentsByUserAndDay(clientInfoDes));
            this.MenuCommands.Add( new FindDocumentsByTag(clientInfoDes));
        }

        public FindDocumentsMenuCommand(ICaseInfoDescriptor caseInfoDes)
        {
            this.Text = "Find Documents";
            this.MenuCommands.Add(new FindDocumentsByName(caseInfoDes));
            this.MenuCommands.Add(new FindDocumentsByUser(caseInfoDes));
            this.MenuCommands.Add(new FindDocumentsByStatus(caseInfoDes));            
            this.MenuCommands.Add(new FindDocumentsByContents(caseInfoDes));
            this.MenuCommands.Add(new FindDocumentsByCreateDate(caseInfoDes));
            this.MenuCommands.Add(new FindDocumentsByModifyDate(caseInfoDes));
            this.MenuCommands.Add(new FindDocumentsByUserAndDay(caseInfoDes));
            this.MenuCommands.Add(new FindDocumentsByTag(caseInfoDes));
        }
    }
    #endregion
}

/*
 * Holds a menu command that opens the booklet editor for a descriptor, and a singleton that builds
 * the Reports menu from report plugins. A click on the booklet command loads the descriptor's
 * booklets. When there are none, it asks whether to create one, shows the new-booklet dialog and
 * then reloads the list. It then opens the editor with that list. The reports manager creates its
 * root command and plugin manager in its constructor, then fills the root's children from each
 * plugin's Menu.
 */
using System;
using System.Windows.Forms;
using CMS.Ui.Forms;
using CMS.Ui.Images;
using CMS.Business.Util;
using CMS.Config;
using CMS.Ui.Desktop;
using CMS.Business.Localisation;
using CMS.Ui.Util;
using CMS.Ui.Case.MenuCommands;
using CMS.Ui.Notification;
using CMS.Business.Notification;
using CMS.Ui.Case.Digest;
using CMS.Business.Case;
using CMS.Business.Security;
using CMS.Ui.Archive.MenuCommands;
using CMS.Ui.FileSystem;

namespace CMS.Ui.MenuCommands{
	public class BookletEditorMenuCommand : CMSMenuCommand{
		private const string DEFAULT_TITLE = "Booklet";
		private string title = string.Empty;
        private CMS.Business.DataDriven.IDDInfoDescriptor infoDes = null;

        public BookletEditorMenuCommand(CMS.Business.DataDriven.IDDInfoDescriptor infoDes)
            : base()
        {
            this.infoDes = infoDes;
			// The title is the domain's compound-document name, and it is used only in the loading
			// status text.
			title = CMS.Business.Domain.DomainManager.Instance.CompoundDocument;
			
			Text = "Bundle Builder";
			ImageIndex = CMSImageList.Instance.BriefEditor;
			// Visibility comes from the cms.booklet.enabled setting, with true passed as the
			// default.
			Visible = CMSConfigurationSettings.GetConfigBoolean("cms.booklet.enabled", true);
		}
		protected override void OnClick(EventArgs e){
			try{
				Cursor.Current = Cursors.WaitCursor;
				// Whether the load finishes, is cancelled or throws, the finally block resets the
				// status to Ready. and restores the default cursor, because early returns also
				// pass through it.
				CMS.Ui.Status.CMSStatus.Instance.Text = string.Format("Loading the {0} for {1}...", title, infoDes.Name);
				CMS.Business.Booklet.IBookletMgmtSession bookletMgmt = CMS.Business.Booklet.BookletMgmtSessionSingleton.Instance;
                System.Collections.Generic.List<CMS.Business.Booklet.IBooklet> booklets = bookletMgmt.GetBooklets(infoDes.ID);
				// A null result and an empty list are both treated as having no booklets.
				if(booklets == null || booklets.Count == 0){
					//prompt the user to create the first one, or cancel
					if(MessageBox.Show("No " + CMS.Business.Domain.DomainManager.Instance.CompoundDocument + "s currently exist. Would you like to create one?", CMS.Business.Domain.DomainManager.Instance.Domain, 
						MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No) return;
					//prompt the user to setup the new booklet...
					Forms.Doc.Booklet.NewBookletDialog newBookletDialog = new CMS.Ui.Forms.Doc.Booklet.NewBookletDialog();
					newBookletDialog.InfoDes = this.infoDes;
					// The dialog is given the descriptor and shown modally over the desktop main
					// window.
					DialogResult result = newBookletDialog.ShowDialog(DesktopMdiParent.Instance.MdiParent);
					// Only Cancel aborts. Any other result reloads the list, which goes to the
					// editor as it comes back, even if it is still empty.
					if(result == DialogResult.Cancel) return;
					//reload the booklets....
					booklets = bookletMgmt.GetBooklets(infoDes.ID);
				}
				CMS.Ui.Forms.Doc.Booklet.BookletEditor booklet = CMS.Ui.Forms.Doc.Booklet.BookletEditor.ShowInstance(this.infoDes, booklets);
			}
			catch(Exception ex){
				// Any failure is logged and then shown to the user with the full exception text.
				CMSLogger.Logger.Error(ex);
				MessageBox.Show(
					"Failed to view the Booklet information." + ex.ToString(),
					CMS.Business.Domain.DomainManager.Instance.Domain + " - Booklet",
					MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			finally{
				Cursor.Current = Cursors.Default;
				CMS.Ui.Status.CMSStatus.Instance.Text = "Ready.";
			}
		}
	}

    public class ReportsMenuCommandManager
    {
        private static ReportsMenuCommandManager instance = new ReportsMenuCommandManager();
        public static ReportsMenuCommandManager Instance
        {
            get { return instance; }
        }

        protected ReportsMenuCommandManager()
        {
            // The root command must exist before UpdateMenuCommands runs, because that method
            // clears and refills the root's children.
            rootReportCommand = new CMSMenuCommand("&Reports");
            reportPluginMgr = new Plugin.ReportPluginManager();
            // Runs once, when the static instance is created, so the menu holds the plugins known
            // at that time.
            UpdateMenuCommands();
        }

        #region Public Method
        public CMSMenuCommand RootReportCommand
        {
            get { return this.rootReportCommand; }
        }
        #endregion

        #region Private Members
        private CMSMenuCommand rootReportCommand = null;
        private Plugin.ReportPluginManager reportPluginMgr = null;
        #endregion

        #region Protected Method
        protected void UpdateMenuCommands()
        {
            // Clearing first means a repeat call replaces the plugin menus rather than adding
            // duplicates, leaving one entry for each plugin in GetPlugins order.
            rootReportCommand.MenuCommands.Clear();
            foreach (Plugin.IReportPlugin plugin in reportPluginMgr.GetPlugins())
            {
                rootReportCommand.MenuCommands.Add(plugin.Menu);
            }
        }
        #endregion
    }
}

/*
 * Keeps a tab control of document library explorers in step with create, delete and update
 * notifications. OnUiEvent turns the event object into a descriptor, wrapping a bare
 * IDocumentLibraryInfo if needed. It then uses Invoke to run the matching handler on the tab
 * control's thread. Each handler changes the library's entry in
 * DocumentLibraryUtil.Instance.LibraryCache before it touches the tabs, and a tab is matched to
 * its library by the descriptor ID stored in the page's Tag. Add and update skip libraries that
 * fail the access check, and an update that fails it is handled as a delete.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.XtraTab;

using CMS.Business.DataDriven.Archive;
using CMS.Business.Notification;
using CMS.Ui.Notification;

using CMSLogger = CMS.Business.Util.CMSLogger;

namespace CMS.Ui.Archive.Forms
{
    public class DocumentLibraryEventSink : UiEventSink
    {
        /// <summary>
        /// Holds the library tabs that are added, renamed and removed, and is the Invoke target
        /// that puts every handler on its UI thread.
        /// </summary>
        private XtraTabControl tabControl = null;

        public DocumentLibraryEventSink(XtraTabControl tabControl, System.Threading.SynchronizationContext context) : base (context)
        {
            this.tabControl = tabControl;
        }

        public override void OnUiEvent(ObjectEventArgs e)
        {
            // Accepts either a ready descriptor or a raw info object; any other event object falls
            // through to the null check and is ignored.
            IDocumentLibraryInfoDescriptor des = e.EventObject as IDocumentLibraryInfoDescriptor;
            if (des == null)
            {
                if (e.EventObject is IDocumentLibraryInfo)
                    des = new DocumentLibraryInfoDescriptor(e.EventObject as IDocumentLibraryInfo);
            }
            
            if (des == null)
                return;

            // Invoke blocks this thread until the handler has run on the UI thread; event types
            // other than these three do nothing.
            if (e.EventType == NotificationType.CREATE)
            {
                tabControl.Invoke(new ThreadSafeMethod(ThreadSafeAddDocumentLibrary), new object[] { des });
            }
            else if (e.EventType == NotificationType.DELETE)
            {
                tabControl.Invoke(new ThreadSafeMethod(ThreadSafeDeleteDocumentLibrary), new object[] { des });
            }
            else if (e.EventType == NotificationType.UPDATE)
            {
                tabControl.Invoke(new ThreadSafeMethod(ThreadSafeUpdateDocumentLibrary), new object[] { des });
            }
        }
        /// <summary>
        /// Matches the three handlers so Invoke can pass the descriptor as their single object
        /// argument.
        /// </summary>
        private delegate void ThreadSafeMethod(object obj);
        protected void ThreadSafeAddDocumentLibrary(object obj)
        {
            IDocumentLibraryInfoDescriptor des = obj as IDocumentLibraryInfoDescriptor;
            if (des == null)
                return;

            // Fetches the library only when it is not cached yet; an entry that is already cached
            // is kept as is, unlike in the update handler.
            if (!DocumentLibraryUtil.Instance.LibraryCache.ContainsKey(des.ID))
            {
                DocumentLibraryUtil.Instance.LibraryCache[des.ID] = DocumentLibraryUtil.Instance.Session.FindByPrimaryKey(des.ID);
            }

            // Exclude personal libraries and libraries the current user isn't authorized to
            if (des.IsFeature || 
                Business.Security.Shared.SecurityContextManager.Instance.IsSupported(des,
                new DocumentLibraryUri(des),                
                CMS.Ui.Util.Authentication.Instance.LoggedOnUser,
                Business.Security.Shared.SecurityContextManager.SecurityAction.RETRIEVE, "Library") != Security.SecurityContext.Allow)
            {
                return;
            }

            // Duplicate guard: if any tab already carries a descriptor with this ID, no second tab
            // is created.
            foreach (XtraTabPage page in tabControl.TabPages)
            {
                IDocumentLibraryInfoDescriptor thisDes = page.Tag as IDocumentLibraryInfoDescriptor;
                if (thisDes != null && thisDes.ID == des.ID)
                    return;
            }

            XtraTabPage xtabpage = new XtraTabPage();
            xtabpage.Text = des.Name;
            xtabpage.Tag = des;

            DocumentLibraryExplorerControl control = new DocumentLibraryExplorerControl();
            control.Dock = DockStyle.Fill;
            control.InfoDes = des;
            xtabpage.Controls.Add(control);

            tabControl.TabPages.Add (xtabpage);
            control.LoadExplorer();
            control.LoadPreferences("documentExplorerList");
        }

        protected void ThreadSafeDeleteDocumentLibrary(object obj)
        {
            IDocumentLibraryInfoDescriptor des = obj as IDocumentLibraryInfoDescriptor;
            if (des == null)
                return;

            // The cache entry is dropped even when no tab shows this library.
            if (DocumentLibraryUtil.Instance.LibraryCache.ContainsKey(des.ID))
            {
                DocumentLibraryUtil.Instance.LibraryCache.Remove(des.ID);
            }

            foreach (XtraTabPage page in tabControl.TabPages)
            {
                IDocumentLibraryInfoDescriptor thisDes = page.Tag as IDocumentLibraryInfoDescriptor;
                if (thisDes == null)
                    continue;

                if (thisDes.ID != des.ID)
                    continue;

                // Closes every child that is a Beta.DocumentExplorerControl before its page leaves
                // the tab control.
                foreach (Control control in page.Controls)
                {
                    if (control is Beta.DocumentExplorerControl)
                        ((control as Beta.DocumentExplorerControl)).Close();
                }

                tabControl.TabPages.Remove(page);
                // Only the first matching page is removed, and the loop is left at once after
                // TabPages has changed.
                return;
            }
        }

        protected void ThreadSafeUpdateDocumentLibrary(object obj)
        {
            IDocumentLibraryInfoDescriptor des = obj as IDocumentLibraryInfoDescriptor;
            if (des == null)
                return;

            // Always fetches again and overwrites the cache, so owners and HasTags follow the
            // update.
            DocumentLibraryUtil.Instance.LibraryCache[des.ID] = DocumentLibraryUtil.Instance.Session.FindByPrimaryKey(des.ID);

            // Exclude personal libraries and libraries the current user isn't authorized to
            if (des.IsFeature || Business.Security.Shared.SecurityContextManager.Instance.IsSupported(des,
                new DocumentLibraryUri(des),
                CMS.Ui.Util.Authentication.Instance.LoggedOnUser,
                Business.Security.Shared.SecurityContextManager.SecurityAction.RETRIEVE, "Library") != Security.SecurityContext.Allow)
            {
                 // A library that now fails the check loses both its tab and the cache entry that
                 // was just refreshed.
                 ThreadSafeDeleteDocumentLibrary(obj);
                 return;
            }

            // If no tab matches, nothing happens; an update never creates a tab for a library that
            // has just become visible.
            foreach (XtraTabPage page in tabControl.TabPages)
            {
                IDocumentLibraryInfoDescriptor thisDes = page.Tag as IDocumentLibraryInfoDescriptor;
                if (thisDes == null)
                    continue;

                if (thisDes.ID != des.ID)
                    continue;

                page.Text = des.Name;
                page.Tag = des;

                // Only the first child of the page is checked for the explorer control.
                if (page.Controls.Count != 0 && page.Controls[0] is DocumentLibraryExplorerControl )
                    (page.Controls[0] as DocumentLibraryExplorerControl).InfoDes = des;

                return;
            }
        }

    }
}

/*
 * Builds a Windows submenu that lists the MDI child forms of the desktop's parent window. Each
 * listed item brings its form to the front. A trailing Close All item closes every child form that
 * is open when it is clicked.
 */
#region using

using System.Windows.Forms;
using CMS.Ui.Desktop;
using CMS.Ui.MenuCommands;

#endregion

namespace CMS.Ui.Forms {
    public class RecentlyUsedWindowsMenuCommand : CMSMenuCommand {

        public RecentlyUsedWindowsMenuCommand() {
            Text = "Windows...";
        }

        protected override void OnClick( System.EventArgs e ) {
            // The list is rebuilt from the current MdiChildren on each click, so windows that have
            // closed drop out.
            MenuCommands.Clear();
            //Populate with recent windows

            foreach ( Form childForm in DesktopMdiParent.Instance.MdiParent.MdiChildren ) {
                MenuCommands.Add( new RecentlyUsedWindowMenuCommand( childForm ) );
            }
            // With no child windows the menu stays empty and gets no separator or Close All item.
            if ( MenuCommands.Count == 0 ) { return; }

            MenuCommands.Add( new SeparatorMenuCommand() );
            MenuCommands.Add( new CloseAllRecentlyUsedWindowsMenuCommand() );
        }
    }

    public class RecentlyUsedWindowMenuCommand : CMSMenuCommand {
        private Form childForm = null;

        public RecentlyUsedWindowMenuCommand( Form usedWindow ) {
            Text = usedWindow.Text;
            childForm = usedWindow;
        }

        protected override void OnClick( System.EventArgs e ) {
            base.OnClick( e );
            childForm.BringToFront();
        }
    }

    public class CloseAllRecentlyUsedWindowsMenuCommand : CMSMenuCommand {

        public CloseAllRecentlyUsedWindowsMenuCommand() {
            Text = "Close All Windows";
        }

        protected override void OnClick( System.EventArgs e ) {
            base.OnClick( e );
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
            // This loops over the MdiChildren array fetched at this point; a form that cancels its
            // own closing stays open.
            foreach ( Form childForm in DesktopMdiParent.Instance.MdiParent.MdiChildren ) {
                childForm.Close();
            }
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
        }
    }
}

/*
 * Snap-in that opens the booklet editor for the shared user briefs matter. Invoke gets or creates
 * the matter and loads its booklets while a wait cursor and status text are shown. If there are no
 * booklets it offers to create one, and it then shows the editor. Any error is logged and reported
 * in a message box.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using CMS.Business.Booklet;
using CMS.Business.Client;
using CMS.Business.Domain;
using CMS.Business.User;
using CMS.Ui.Desktop;
using CMS.Ui.Forms.Doc.Booklet;
using CMS.Ui.SnapIn;
using CMS.Ui.Status;
using CMS.Business.Util;
using CMS.Business.DataDriven;
using CMS.Config;

namespace CMsDiscTribUiLibrary
{
    /// <summary>
    /// Snapin to display the user briefs for the current user.
    /// </summary>
    public class ShowUserBriefsSnapIn : ISnapIn
    {

        #region ISnapIn Members

        public int Group
        {
            get { return (int)SnapInGroups.PropertiesGroup; }
        }

        public string IconName
        {
            get { return string.Empty; }
        }

        public int Importance
        {
            get { return (int)SnapInImportance.Normal; }
        }

        public string Product
        {
            get { return "Multi File Briefs"; }
        }

        public string Title
        {
            get { return "Multi File Briefs"; }
        }

        public bool Invoke(ref object obj, CMS.Business.User.IUserInfo userInfo, out string msg)
        {
            try
            {
                // Get or create the user brief matter for the current user.
                ICaseInfoDescriptor matter = MultiMatterBriefHelper.GetOrCreateCase();

                // Get the current briefs for the matter
                Cursor.Current = Cursors.WaitCursor;
                CMSStatus.Instance.Text = String.Format("Loading the {0} for {1}...",
                    DomainManager.Instance.CompoundDocument, matter.Name);
                // The matter ID comes from MultiMatterBriefHelper, which looks the matter up by a
                // fixed reference and creates it only when it is not found.
                List<IBooklet> booklets = BookletMgmtSessionSingleton.Instance.GetBooklets(matter.ID);

                // With no booklets the user may create one. Answering No or cancelling the dialog
                // returns early, and the finally block still resets the cursor and status text.
                if (booklets == null || booklets.Count == 0)
                {
                    if (MessageBox.Show("No " + DomainManager.Instance.CompoundDocument + "s currently exist. Would you like to create one?",
                                        DomainManager.Instance.Domain,
                                        MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                    {
                        msg = string.Empty;
                        return true;
                    }

                    NewBookletDialog nbd = new NewBookletDialog();
                    nbd.InfoDes = matter;
                    DialogResult result = nbd.ShowDialog(DesktopMdiParent.Instance.MdiParent);
                    if (result == DialogResult.Cancel)
                    {
                        msg = string.Empty;
                        return true;
                    }

                    // Reload the booklets after the brief create dialog closes
                    booklets = BookletMgmtSessionSingleton.Instance.GetBooklets(matter.ID);
                }

                // Reached with the reloaded list after a create, or otherwise with the list from
                // the first fetch.
                BookletEditor.ShowInstance(matter, booklets);
            }
            catch (Exception e)
            {
                // Errors from the matter lookup or creation, the booklet fetch or the editor all
                // end here, and Invoke still returns true.
                CMSLogger.Logger.Error(e);
                MessageBox.Show("Failed to view the Booklet information." + e.ToString(),
                    DomainManager.Instance.Domain + " - Booklet", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                // Runs on every exit, including the early returns, so the wait cursor and the
                // loading text are always cleared.
                Cursor.Current = Cursors.Default;
                CMSStatus.Instance.Text = "Ready.";
            }

            msg = string.Empty;

            return true;
        }

        public bool IsSupported(object obj, CMS.Business.User.IUserInfo userInfo)
        {
            // obj is compared with the IClientInfo type object itself rather than tested as an
            // instance. The snap-in therefore applies only when the caller passes that Type at the
            // client level and the setting is on.
            return CMSConfigurationSettings.GetConfigBoolean("cms.multi.brief.enabled", false) &&
               (obj == typeof(IClientInfo)); // Added to the branch (client) level only
        }

        #endregion
    }
}

/*
 * Maps named UI commands to actions through CommandHandler attributes, each keyed by a command
 * string. Most handlers open a dialog or window, run a search command object, or call a static
 * helper. The handlers keep no state between calls. The search handlers each build a fresh command
 * object with no client or descriptor and trigger it as if clicked. Dialogs and child windows use
 * the desktop's MDI parent, DesktopMdiParent.Instance.MdiParent, as their owner or container.
 */
using CMS.Business.Domain;
using CMS.Business.Util;
using CMS.Ui.Archive.MenuCommands;
using CMS.Ui.Case.MenuCommands;
using CMS.Ui.Client.MenuItems;
using CMS.Ui.Desktop;
using CMS.Ui.Forms.AdminManagementForm;
using CMS.Ui.ProblemReport;
using CMS.Ui.SummaryPage;
using Microsoft.Practices.CompositeUI.Commands;
using System;
using System.Windows.Forms;

namespace CMS.EvlaLin.UI.JalravelUI
{
    /// <summary>
    /// Main entry to CommandHandlers specific to the Jalravel side of EvlaLin
    /// </summary>
    public class CommandHandlers
    {
        [CommandHandler("OnOpenTalneViaSettingsView")]
        public void OnOpenTalneViaSettingsView(object sender, EventArgs e)
        {
            // A modal options form owned by the MDI parent, so CenterParent centres it over the
            // main window.
            Form frm = new CMS.Ui.Options.Form.CMSOptionsForm();
            frm.StartPosition = FormStartPosition.CenterParent;
            frm.ShowDialog(DesktopMdiParent.Instance.MdiParent);
        }

        [CommandHandler("OnOpenAdminOptions")]
        public void OnOpenAdminOptionsView(object sender, EventArgs e)
        {
            // Each call builds a new form that hosts a CMSAdministrationControl filling its client
            // area.
            Form adminMgrForm = null;
            if (adminMgrForm == null)
            {
                adminMgrForm = new Form();
                adminMgrForm.Text = "Admin Management";
                CMSAdministrationControl adminMgrControl = new CMSAdministrationControl();
                adminMgrControl.Dock = DockStyle.Fill;
                adminMgrForm.Controls.Add(adminMgrControl);
            }

            if (DesktopMdiParent.Instance.MdiParent.ActiveMdiChild == adminMgrForm)
                return;
            // The new child takes the window state of the active MDI child. For example, if the
            // active child is Normal, both states become Normal. With no active child, the form is
            // shown Minimized and then switched to Maximized.
            FormWindowState oldState = FormWindowState.Minimized, newState = FormWindowState.Maximized;
            if (DesktopMdiParent.Instance.MdiParent.ActiveMdiChild != null)
                oldState = newState = DesktopMdiParent.Instance.MdiParent.ActiveMdiChild.WindowState;
            // The form must become an MDI child before it is shown so that it opens inside the
            // desktop window.
            adminMgrForm.MdiParent = DesktopMdiParent.Instance.MdiParent;
            adminMgrForm.WindowState = oldState;
            adminMgrForm.Show();
            adminMgrForm.BringToFront();
            // The final state is set after Show and BringToFront, so the form first appears in
            // oldState and then moves to newState.
            adminMgrForm.WindowState = newState;
        }

        /// <summary>
        /// Each case search creates its command with a null argument and runs it through
        /// PerformClick, so no client is preselected.
        /// </summary>
        [CommandHandler("OnPreformOEFindCasesByName")]
        public void OnPreformOEFindCasesByName(object sender, EventArgs e)
        {
            FindCasesByName op = new FindCasesByName(null);
            op.PerformClick();
        }

        [CommandHandler("OnPreformOEFindCasesByDate")]
        public void OnPreformOEFindCasesByDate(object sender, EventArgs e)
        {
            FindCasesByDate op = new FindCasesByDate(null);
            op.PerformClick();
        }

        [CommandHandler("OnPreformOEFindCasesByReference")]
        public void OnPreformOEFindCasesByReference(object sender, EventArgs e)
        {
            FindCasesByReference op = new FindCasesByReference(null);
            op.PerformClick();
        }

        [CommandHandler("OnPreformOEFindCasesByInactivity")]
        public void OnPreformOEFindCasesByInactivity(object sender, EventArgs e)
        {
            FindCasesByLastActivity op = new FindCasesByLastActivity(null);
            op.PerformClick();
        }

        [CommandHandler("OnPreformOEFindDocumentsByName")]
        public void OnPreformOEFindDocumentsByName(object sender, EventArgs e)
        {
            // The cast picks the constructor overload that takes IClientInfoDescriptor, passed as
            // null so the search is not tied to a client. The document search handlers below all
            // follow this pattern.
            FindDocumentsByName op = new FindDocumentsByName((CMS.Business.DataDriven.IClientInfoDescriptor)null);
            op.PerformClick();
        }

        [CommandHandler("OnPreformOEFindDocumentsByOwner")]
        public void OnPreformOEFindDocumentsByOwner(object sender, EventArgs e)
        {
            FindDocumentsByUser op = new FindDocumentsByUser((CMS.Business.DataDriven.IClientInfoDescriptor)null);
            op.PerformClick();
        }

        [CommandHandler("OnPreformOEFindDocumentsByStatus")]
        public void OnPreformOEFindDocumentsByStatus(object sender, EventArgs e)
        {
            FindDocumentsByStatus op = new FindDocumentsByStatus((CMS.Business.DataDriven.IClientInfoDescriptor)null);
            op.PerformClick();
        }

        [CommandHandler("OnPreformOEFindDocumentsByContents")]
        public void OnPreformOEFindDocumentsByContents(object sender, EventArgs e)
        {
            FindDocumentsByContents op = new FindDocumentsByContents((CMS.Business.DataDriven.IClientInfoDescriptor)null);
            op.PerformClick();
        }

        [CommandHandler("OnPreformOEFindDocumentsByCreateDate")]
        public void OnPreformOEFindDocumentsByCreateDate(object sender, EventArgs e)
        {
            FindDocumentsByCreateDate op = new FindDocumentsByCreateDate((CMS.Business.DataDriven.IClientInfoDescriptor)null);
            op.PerformClick();
        }

        [CommandHandler("OnPreformOEFindDocumentsModifyDate")]
        public void OnPreformOEFindDocumentsByModifyDate(object sender, EventArgs e)
        {
            FindDocumentsByModifyDate op = new FindDocumentsByModifyDate((CMS.Business.DataDriven.IClientInfoDescriptor)null);
            op.PerformClick();
        }

        [CommandHandler("OnPreformOEFindDocumentsByOwnerByDay")]
        public void OnPreformOEFindDocumentsByOwnerByDay(object sender, EventArgs e)
        {
            FindDocumentsByUserAndDay op = new FindDocumentsByUserAndDay((CMS.Business.DataDriven.IClientInfoDescriptor)null);
            op.PerformClick();
        }

        [CommandHandler("OnPreformOEFindDocumentsByFindByTag")]
        public void OnPreformOEFindDocumentsByFindByTag(object sender, EventArgs e)
        {
            FindDocumentsByTag op = new FindDocumentsByTag((CMS.Business.DataDriven.IClientInfoDescriptor)null);
            op.PerformClick();
        }

        [CommandHandler("OnPreformSubmitAProblemReport")]
        public void OnPreformSubmitAProblemReport(object sender, EventArgs e)
        {
            // Starts a problem report through the static creator and needs no sender data.
            ProblemReportCreator.CreateProblemReport();
        }

        [CommandHandler("OnPreformUserManual")]
        public void OnPreformUserManual(object sender, EventArgs e)
        {
            OnlineCMSDesktop.OnUserManualClick();
        }

        [CommandHandler("OnPreformAbout")]
        public void OnPreformAbout(object sender, EventArgs e)
        {
            // The configuration flag chooses which about box to show, and defaults to the CMS one
            // when the setting is missing. Both are shown modally with no owner.
            if (CMS.Config.CMSConfigurationSettings.GetConfigBoolean("cms.use.ausaboutbox", false))
            {
                IxmeVex.Jalravel.Ui.About.AboutBox peAboutBox = new IxmeVex.Jalravel.Ui.About.AboutBox();
                peAboutBox.StartPosition = FormStartPosition.CenterParent;
                peAboutBox.ShowDialog();
            }
            else
            {
                Form frm = new CMS.Ui.About.AboutBox();
                frm.StartPosition = FormStartPosition.CenterParent;
                frm.ShowDialog();
            }
        }

        [CommandHandler("CreateJalravelClient")]
        public void OnCreateJalravelClient(object sender, EventArgs e)
        {
            // The wait cursor stays on while the client is created, and the finally block restores
            // it even when creation throws.
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                ClientUiController.PreformCreate();
            }
            catch (Exception ex)
            {
                // The exception is logged, then an error box is shown with the current domain name
                // as its caption, so the command never fails silently.
                CMSLogger.Logger.Error(ex);
                MessageBox.Show(
                    "An unexpected problem occurred while attempting to create the new Client. "
                    + "Please try again and if the problem persists contact a member of technical support.",
                    DomainManager.Instance.Domain,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error
                );
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        [CommandHandler("OnOpenSummaryPage")]
        public void OnOpenSummaryPage(object sender, EventArgs e)
        {
            // Opens the summary page through the singleton controller and passes false.
            OESummaryPageController.Instance.OpenOESummaryPage(false);
        }

        [CommandHandler("OnRunReportPlugin")]
        public void OnRunReportPlugin(object sender, EventArgs e)
        {
        }
    }
}

/*
 * Opens the details window for a closed case as a maximized child of the desktop MDI parent. It
 * can optionally move that window to a given document. Failures are logged and shown in a
 * localized message box titled with the domain name instead of being thrown.
 */
using System;
using System.Windows.Forms;

using CMS.Business.Util;
using CMS.Business.DataDriven;
using CMS.Business.Search;
using CMS.Business;
using CMS.Ui.ClosedCase.Details;
using CMS.Business.Localisation;

namespace CMS.Ui
{
    public class ClosedObjectUiUtil
    {
        public static void OpenClosedCase(ICaseInfoDescriptor closedCaseInfo)
        {
            // Passing null skips document location.
            OpenClosedCase(closedCaseInfo, null);
        }

        public static void OpenClosedCase(ICaseInfoDescriptor closedCaseInfo, CMS.Business.Doc.IDocumentInfo documentInfo)
        {
            try
            {
                ClosedCaseDetails cvd = ClosedCaseDetails.GetInstance(closedCaseInfo);
                if (documentInfo != null)
                {
                    // Called before the window is shown, so it opens already positioned at the
                    // document.
                    cvd.LocateDocument(documentInfo);
                }
                cvd.MdiParent = Desktop.DesktopMdiParent.Instance.MdiParent;
                cvd.WindowState = FormWindowState.Maximized;
                cvd.Show();
                cvd.BringToFront();
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
                MessageBox.Show(Local.Instance.GetText(200121
                    , new[] { CMS.Business.Domain.DomainManager.Instance.CaseSingular })
                    , CMS.Business.Domain.DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }           
        }
    }
}
